/*
 * Exception type for a task that could not be started, with the usual message, inner-exception and
 * serialization constructors of Exception.
 */
using System;
using System.Runtime.Serialization;

namespace Cysaren.DataModel.Service
{
    /// <summary>
    /// Together with the protected serialization constructor, this lets the exception be serialized
    /// and rebuilt, for example across an app-domain boundary.
    /// </summary>
    [Serializable]
    public class SpawnTaskException : Exception
    {
        // ---------------------------------------------------------------------------------------
        public SpawnTaskException(string pMessage) : base(pMessage)
        {
        }

        // ---------------------------------------------------------------------------------------
        public SpawnTaskException()
        {
        }

        // ---------------------------------------------------------------------------------------
        public SpawnTaskException(string pMessage, Exception pException) : base(pMessage, pException)
        {
        }

        // ---------------------------------------------------------------------------------------
        protected SpawnTaskException(SerializationInfo pInfo, StreamingContext pContext) : base(pInfo, pContext)
        {
        }
    }
}
