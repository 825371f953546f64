/*
 * Holds the outcome of a sensor check: a status, an optional message and an optional exception.
 * All shorter constructors chain into the three-argument one, so every default is filled in at one
 * place.
 */
using System;

namespace Cysaren.DataModel.Sensors
{
    public class CheckResult
    {
        private Exception m_Exception;
        private String m_Message;
        private SensorStatus m_Status;

        public Exception Exception
        {
            get
            {
                return m_Exception;
            }
            set
            {
                m_Exception = value;
            }
        }

        public String Message
        {
            get
            {
                return m_Message;
            }
            set
            {
                m_Message = value;
            }
        }

        public SensorStatus Status
        {
            get
            {
                return m_Status;
            }
            set
            {
                m_Status = value;
            }
        }

        /// <summary>
        /// With no arguments the status is OK, the message is String.Empty and there is no
        /// exception.
        /// </summary>
        public CheckResult ()
            : this ( SensorStatus.OK )
        {
        }

        /// <summary>
        /// When an exception is given without a status, the status defaults to WARNING.
        /// </summary>
        public CheckResult ( String pMessage, Exception pException )
            : this ( pMessage, pException, SensorStatus.WARNING )
        {
        }

        /// <summary>
        /// The message starts as String.Empty rather than null.
        /// </summary>
        public CheckResult ( SensorStatus pStatus )
            : this ( String.Empty, null, pStatus )
        {
        }

        public CheckResult ( String pMessage, SensorStatus pStatus )
            : this ( pMessage, null, pStatus )
        {
        }

        public CheckResult ( String pMessage, Exception pException, SensorStatus pStatus )
        {
            Message = pMessage;
            Exception = pException;
            Status = pStatus;
        }
    }
}
