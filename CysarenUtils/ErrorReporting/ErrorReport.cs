using System;
using System.Drawing;
using System.Globalization;
using System.Security;
using Cysaren.ErrorReporting.Contracts;
using Cysaren.Utils;
using Microsoft.Win32;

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
    /// Error reports: records errors under the product's registry key (<c>HKCU\Software\&lt;product&gt;\Errors</c>) and builds report details.
    /// </summary>
    public static class ErrorReport
    {
        private const int cMaximumEntries = 50;

        public static void WriteErrorToRegistry(string pMessage)
        {
            WriteErrorToRegistry(pMessage, null);
        }

        /// <summary>
        /// Records the message and the exception (with its inner exceptions) as a new value; the oldest values beyond 50 are removed.
        /// </summary>
        public static void WriteErrorToRegistry(string pMessage, Exception pException)
        {
            string vText = pMessage ?? string.Empty;
            if (pException != null)
                vText += Environment.NewLine + pException;
            System.Diagnostics.Trace.TraceError(vText);
            try
            {
                using (var vKey = Registry.CurrentUser.CreateSubKey(@"Software\" + ProductKey + @"\Errors"))
                {
                    string vName = DateTime.UtcNow.ToString("yyyyMMddHHmmssfffffff", CultureInfo.InvariantCulture);
                    vKey.SetValue(vName, vText, RegistryValueKind.String);
                    var vNames = vKey.GetValueNames();
                    Array.Sort(vNames, StringComparer.Ordinal);
                    for (int i = 0; i < vNames.Length - cMaximumEntries; i++)
                        vKey.DeleteValue(vNames[i], false);
                }
            }
            catch (UnauthorizedAccessException) { }
            catch (SecurityException) { }
            catch (System.IO.IOException) { }
        }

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

        private static string ProductKey
        {
            get
            {
                string vProduct = JamUtilsCore.CoreObject.ProductVarName;
                return string.IsNullOrEmpty(vProduct) ? "Cysaren" : vProduct;
            }
        }
    }
}
