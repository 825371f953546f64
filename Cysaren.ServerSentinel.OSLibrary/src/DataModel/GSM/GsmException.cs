/*
 * Adds no state of its own; every constructor simply forwards to Exception.
 */
using System;

namespace Cysaren.DataModel.GSM
{
    [Serializable]
    public class GsmException : Exception
    {
        public GsmException(string pMessage) : base(pMessage) { }
        public GsmException(string pMessage, Exception pInnerException) : base(pMessage, pInnerException) { }
        /// <summary>
        /// The runtime calls this constructor to rebuild the exception during deserialization,
        /// because the Serializable attribute alone does not supply it.
        /// </summary>
        protected GsmException(System.Runtime.Serialization.SerializationInfo pSerializationInfo, System.Runtime.Serialization.StreamingContext pStreamingContext) : base(pSerializationInfo, pStreamingContext) { }
    }
}
