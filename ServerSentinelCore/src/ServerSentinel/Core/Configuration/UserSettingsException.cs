/*
 * Signals that user settings could not be handled, and offers the standard constructors for a
 * message, a wrapped cause, or neither.
 */
#region Using directives

using System;
using System.Runtime.Serialization;

#endregion

namespace Cysaren.ServerSentinel.Core.Configuration
{
    /// <summary>
    /// Description of UserSettingsException.
    /// </summary>
    [Serializable]
    public class UserSettingsException : Exception
    {
        public UserSettingsException(string pMessage, Exception pInnerException) : base(pMessage, pInnerException)
        {
        }

        public UserSettingsException() : base()
        {
        }
        
        public UserSettingsException(string pMessage) : base (pMessage)
        {
        }
        
        /// <summary>
        /// Lets instances be deserialized; the base class restores the message and inner exception.
        /// </summary>
        protected UserSettingsException(SerializationInfo pInfo, StreamingContext pContext) : base(pInfo, pContext)
        {
        }
    }
}
