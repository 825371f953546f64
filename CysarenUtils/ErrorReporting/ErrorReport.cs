using System;
using System.Drawing;
using Cysaren.ErrorReporting.Contracts;
using Cysaren.Utils;

namespace Cysaren.ErrorReporting.Contracts
{
    /// <summary>
    /// An exception raised on purpose to test the error report.
    /// </summary>
    [Serializable]
    public class TestException : Exception
    {
        public TestException(string pMessage) : base(pMessage)
        {
        }
    }

    /// <summary>
    /// The details of a reported exception.
    /// </summary>
    [Serializable]
    public class ExceptionDetail
    {
        public DateTime Time { get; set; }
        public string Sender { get; set; }
        public string ExceptionType { get; set; }
        public string Message { get; set; }
        public string StackTrace { get; set; }
        public string Details { get; set; }
        public string Product { get; set; }
        public string Version { get; set; }

        /// <summary>
        /// Screenshot of the application when the error happened.
        /// </summary>
        [NonSerialized]
        private Bitmap m_Screenshot;

        public Bitmap Screenshot
        {
            get { return m_Screenshot; }
            set { m_Screenshot = value; }
        }
    }
}

namespace Cysaren.ErrorReporting
{
    /// <summary>
    /// Error reports: the details of an exception for the error report window.
    /// </summary>
    public static class ErrorReport
    {
        /// <summary>
        /// The details of an exception for the report window.
        /// </summary>
        public static ExceptionDetail CreateReport(object pSender, Exception pException)
        {
            if (pException == null)
                throw new ArgumentNullException("pException");
            var vCore = JamUtilsCore.CoreObject;
            return new ExceptionDetail
            {
                Time = DateTime.Now,
                Sender = pSender == null ? string.Empty : pSender.ToString(),
                ExceptionType = pException.GetType().FullName,
                Message = pException.Message,
                StackTrace = pException.StackTrace,
                Details = pException.ToString(),
                Product = vCore.Product,
                Version = vCore.Version == null ? null : vCore.Version.ToString(),
            };
        }
    }
}
