/*
 * Defines an exception type whose constructors only pass their arguments to the matching Exception
 * constructor, adding no state.
 */
using System;
using System.Runtime.Serialization;

namespace Cysaren.DataModel.Service
{
    [Serializable]
    public class WatchConfigCreationException : Exception
    {
        public WatchConfigCreationException(string pMessage)
            : base(pMessage)
        {
        }

        public WatchConfigCreationException()
        {
        }

        public WatchConfigCreationException(string pMessage, Exception pException)
            : base(pMessage, pException)
        {
        }

        /// <summary>
        /// The runtime calls this when deserializing; the class adds no fields, so restoring the
        /// base state is enough.
        /// </summary>
        protected WatchConfigCreationException(SerializationInfo pInfo, StreamingContext pContext)
            : base(pInfo, pContext)
        {
        }
    }
}
