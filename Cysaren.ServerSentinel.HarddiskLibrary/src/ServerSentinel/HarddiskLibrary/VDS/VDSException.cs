/*
 * Defines the exception raised for disk-volume management failures. Each constructor that takes a
 * message writes it to an error logger registered under the VDSSensor type, while the empty and
 * deserialization constructors log nothing.
 */
using System;
using Cysaren.ServerSentinel.HarddiskLibrary.Sensors;
using log4net;
using System.Runtime.Serialization;

namespace Cysaren.ServerSentinel.HarddiskLibrary.VDS
{
    /// <summary>
    /// Exception class for general VDS management exceptions.
    /// </summary>
    /// <remarks>
    /// Desendancy tree:
    /// <para>Object -> Exception -> VDSException</para>
    /// </remarks>
    [Serializable]
    public class VDSException : Exception
    {
        /// <summary>
        /// the log4net logger.
        /// </summary>
        private static readonly ILog m_Logger = LogManager.GetLogger(typeof(VDSSensor));
        /// <summary>
        /// Logs nothing, since there is no message to record.
        /// </summary>
        public VDSException()
        { }
        public VDSException(string pMessage)
            : base(pMessage, null)
        {
            m_Logger.Error(pMessage);
        }
        public VDSException(string pMessage, Exception pInnerException)
            : base(pMessage, pInnerException)
        {
            m_Logger.Error(pMessage);
        }
        /// <summary>
        /// Restores state through the base class only, so a deserialized copy is not logged a
        /// second time.
        /// </summary>
        protected VDSException(SerializationInfo pInfo, StreamingContext pContext)
            : base(pInfo, pContext)
        {
        }
    }
}
