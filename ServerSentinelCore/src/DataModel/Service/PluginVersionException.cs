/*
 * An exception type with no fields of its own; every constructor passes its arguments to the base
 * Exception unchanged.
 */
using System;
using System.Runtime.Serialization;

namespace Cysaren.DataModel.Service
{
	[Serializable]
	public class PluginVersionException : Exception
	{
		public PluginVersionException(string pMessage) : base(pMessage) { }

		public PluginVersionException() : base() { }
		/// <summary>
		/// The serializer calls this constructor when it rebuilds the exception; without it,
		/// deserialization fails at run time.
		/// </summary>
		protected PluginVersionException(SerializationInfo pInfo, StreamingContext pContext) : base(pInfo, pContext) { }
		public PluginVersionException(string pMessage, Exception pException) : base(pMessage, pException) { }
	}
}
