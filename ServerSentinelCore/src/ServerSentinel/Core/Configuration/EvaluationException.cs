/*
 * Defines a serializable error for evaluation failures; every constructor only forwards its
 * message, inner error or serialized state to the matching Exception constructor.
 */
using System;
using System.Runtime.Serialization;

using System.Security.Permissions;

namespace Cysaren.ServerSentinel.Core.Configuration
{
    [Serializable]
    public class EvaluationException : Exception
    {
        public EvaluationException(string pMessage, Exception pInnerException)
            : base(pMessage, pInnerException)
        {
        }

        public EvaluationException()
        {
        }
        public EvaluationException(string pMessage)
            : base(pMessage)
        {
        }
        /// <summary>
        /// The serializer calls this when it rebuilds the error on the receiving side, and the base
        /// constructor restores the message and inner error.
        /// </summary>
        protected EvaluationException(SerializationInfo pInfo, StreamingContext pContext)
            : base(pInfo, pContext)
        {
        }
    }
}
