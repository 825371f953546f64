/*
 * Gives failed event-log actions their own exception type, with the standard message and
 * inner-exception constructors plus the protected constructor that rebuilds an instance from
 * serialized data.
 */
using System;

namespace Cysaren.ServerSentinel.OSLibrary.Actions
{
	/// <summary>
	/// Summary description for EventLogException.
	/// </summary>
	[Serializable]
	public class EventLogException : System.Exception
	{
		public EventLogException() : base()
		{
		}

		public EventLogException(string pMessage) : base(pMessage)
		{
		}

		/// <summary>
		/// Keeps the wrapped failure as InnerException, so its type and stack trace stay available
		/// to whoever catches this one.
		/// </summary>
		public EventLogException(string pMessage, Exception pInnerException) : base(pMessage, pInnerException)
		{
		}

		/// <summary>
		/// The runtime calls this when deserializing; without it, a serialized instance could not
		/// be rebuilt, for example after crossing an AppDomain boundary.
		/// </summary>
		protected EventLogException(System.Runtime.Serialization.SerializationInfo pSerializationInfo, System.Runtime.Serialization.StreamingContext pStreamingContext) :
			base(pSerializationInfo, pStreamingContext)
		{
		}
	}
}
