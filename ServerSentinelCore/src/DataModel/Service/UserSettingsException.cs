/*
 * Exception type that adds no fields: every constructor forwards to the matching Exception
 * constructor.
 */
using System;
using System.Runtime.Serialization;

namespace Cysaren.DataModel.Service {
    [Serializable]
    public class UserSettingsException : Exception {

        public UserSettingsException(String pMessage, Exception pInnerException)
            : base(pMessage, pInnerException) {
        }


        public UserSettingsException() {
        }

        public UserSettingsException(String pMessage)
            : base(pMessage) {
        }

        /// <summary>
        /// The formatter calls this constructor when it rebuilds the exception from serialized
        /// data; without it, serialized instances could not be restored.
        /// </summary>
        protected UserSettingsException(SerializationInfo pInfo, StreamingContext pContext)
            : base(pInfo, pContext) {
        }
    }
}
