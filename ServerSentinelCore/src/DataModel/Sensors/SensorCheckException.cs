/*
 * Exception for failed sensor checks. Every constructor passes its message and inner exception on
 * to System.Exception.
 */
using System;
using System.Runtime.Serialization;

namespace Cysaren.DataModel.Sensors
{

    [Serializable]
    public class SensorCheckException: Exception
    {
        public SensorCheckException(string pMessage)
            : this(pMessage, null)
        {
        }

        /// <summary>
        /// The message becomes empty, not null.
        /// </summary>
        public SensorCheckException(Exception pInnerException)
            : this(string.Empty, pInnerException)
        {
        }

        public SensorCheckException(string pMessage, Exception pInnerException)
            : base(pMessage, pInnerException)
        {
        }


        public SensorCheckException()
        {
        }

        /// <summary>
        /// Lets the serializer rebuild the exception, as the Serializable attribute requires.
        /// </summary>
        protected SensorCheckException(SerializationInfo pInfo, StreamingContext pContext)
            : base(pInfo, pContext)
        {
        }
    }
}
