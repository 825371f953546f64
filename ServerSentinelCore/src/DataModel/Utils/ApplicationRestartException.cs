/*
 * Every constructor forwards directly to the matching Exception constructor, and the type adds no
 * state of its own.
 */
using System;
using System.Runtime.Serialization;

namespace Cysaren.DataModel.Utils
{
	[Serializable]
	public class ApplicationRestartException : Exception
	{
		public ApplicationRestartException() { }
		public ApplicationRestartException( string pMessage ) : base( pMessage ) { }
		public ApplicationRestartException( string pMessage, Exception pException ) : base( pMessage, pException ) { }
		/// <summary>
		/// Serialization calls this to rebuild the exception, and with no extra fields the base
		/// class restores everything.
		/// </summary>
		protected ApplicationRestartException( SerializationInfo pInfo, StreamingContext pContext ) : base( pInfo, pContext ) { }
	}
}
