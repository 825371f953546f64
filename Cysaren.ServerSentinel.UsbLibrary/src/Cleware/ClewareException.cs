/*
 * Defines the error type for device failures, derived directly from Exception with no added
 * members. Each constructor only passes its arguments to the matching base constructor.
 */
using System;
using System.Runtime.Serialization;

namespace Cysaren.ServerSentinel.UsbLibrary.Cleware
{
    /// <summary>
    /// Together with the protected serialization constructor, this attribute lets the exception be
    /// serialized and then restored with its message and inner exception.
    /// </summary>
    [Serializable]
    public class ClewareException : Exception
    {
        /// <summary>
        /// <see cref="Exception()"/>
        /// </summary>
        public ClewareException() : base() { }

        /// <summary>
        /// <see cref="Exception(String)"/>
        /// </summary>
        public ClewareException(string pMessage) : base(pMessage) { }

        /// <summary>
        /// <see cref="Exception(String,Exception)"/>
        /// </summary>
        public ClewareException(string pMessage, Exception pInnerException) : base(pMessage, pInnerException) { }

        /// <summary>
        /// <see cref="Exception(SerializationInfo,StreamingContext)"/>
        /// </summary>
        protected ClewareException(SerializationInfo pInfo, StreamingContext pContext) : base(pInfo, pContext) { }
    }
}
