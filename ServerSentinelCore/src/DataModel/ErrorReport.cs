using System;
using System.Globalization;
using Cysaren.ServerSentinel.Core.Configuration;
using log4net;
using Microsoft.Win32;

namespace Cysaren.DataModel
{
    /// <summary>
    /// Records an error in the log and in the error log key of the registry, where the GUI shows the last errors.
    /// </summary>
    public static class ErrorReport
    {
        private static readonly ILog logger = LogManager.GetLogger(typeof(ErrorReport));

        public static void WriteErrorToRegistry(string pMessage)
        {
            WriteErrorToRegistry(pMessage, null);
        }

        public static void WriteErrorToRegistry(string pMessage, Exception pException)
        {
            logger.Error(pMessage, pException);

            try
            {
                using (RegistryKey key = Registry.CurrentUser.CreateSubKey(ApplicationSettings.ErrorRegistryKey))
                {
                    string text = pException == null ? pMessage : pMessage + Environment.NewLine + pException;
                    key.SetValue(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture), text);
                }
            }
            catch (Exception e)
            {
                logger.Debug("The error could not be written to the registry: " + e.Message);
            }
        }
    }
}
