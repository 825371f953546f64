/*
 * Signals that a GSM modem is not connected; every constructor passes its message, inner exception
 * or serialized state unchanged to GsmException.
 */
using System;
using System.Runtime.Serialization;

using System.Security.Permissions;
using Cysaren.ServerSentinel.OSLibrary.Resources;

namespace Cysaren.DataModel.GSM
{
  [Serializable]
    public class GsmDeviceNotConnectedException : GsmException
    {
	public GsmDeviceNotConnectedException()
		: base(ActionWriteEventLog.Ⴍ(null,0,264546476)) { }

	public GsmDeviceNotConnectedException(string pMessage)
		: base(pMessage) { }

	public GsmDeviceNotConnectedException(string pMessage, Exception pInnerException)
		: base(pMessage, pInnerException) { }

	/// <summary>
	/// Deserialization constructor; this type adds no fields, so the base restores all state.
	/// </summary>
	protected GsmDeviceNotConnectedException(
		SerializationInfo pSerializationInfo,
		StreamingContext pStreamingContext)
		: base(pSerializationInfo, pStreamingContext) { }

    }
}
