using System;
using System.Runtime.Serialization;

namespace Cysaren.DataModel.Actions.Sms
{
    /// <summary>
    /// A failure of the communication with the GSM modem, as the SMS notification logs it.
    /// </summary>
    [Serializable]
    public class GsmCommunicationCustomException : Exception
    {
        public const string GeneratedExceptionMessageFormatString = "The communication with the GSM modem failed: {0}";

        public GsmCommunicationCustomException(string pMessage, Exception pInnerException)
            : base(pMessage, pInnerException)
        {
        }

        protected GsmCommunicationCustomException(SerializationInfo pInfo, StreamingContext pContext)
            : base(pInfo, pContext)
        {
        }
    }
}
