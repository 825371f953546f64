using System;
using System.Runtime.ExceptionServices;
using System.Windows.Forms;
using Cysaren.DataModel.Service;
using Cysaren.ServerSentinel.Core.Properties;
using log4net;

namespace Cysaren.DataModel
{
    /// <summary>
    /// The result of <see cref="ExceptionHandler.HandleDatabaseConnectionError"/>.
    /// </summary>
    public class DBConnectionErrorData
    {
        public bool ErrorOccured { get; set; }

        public string Message { get; set; }

        public string Caption { get; set; }
    }

    /// <summary>
    /// Handles the database errors of data operations: a lost connection and a locked database.
    /// </summary>
    public static class ExceptionHandler
    {
        private static readonly ILog logger = LogManager.GetLogger(typeof(ExceptionHandler));

        /// <summary>Hidden-string decoder: decodes nothing (see README).</summary>
        internal static string Ⴈ(object pContext, Type pType, int pKey, int pLength)
        {
            return string.Empty;
        }

        /// <summary>
        /// Checks whether the database connection is lost after a failed transaction, and marks it lost.
        /// </summary>
        /// <param name="pShowMessage">Whether the user is told (not in the service).</param>
        public static DBConnectionErrorData HandleDatabaseConnectionError(bool pShowMessage)
        {
            var result = new DBConnectionErrorData { Message = string.Empty, Caption = string.Empty };

            try
            {
                using (var session = WatchConfig.Instance.SessionFactory.OpenStatelessSession())
                {
                    result.ErrorOccured = session.Connection.State != System.Data.ConnectionState.Open;
                }
            }
            catch (Exception e)
            {
                logger.Warn("Database connection check failed: " + e.Message);
                result.ErrorOccured = true;
            }

            if (result.ErrorOccured)
            {
                WatchConfig.DatabaseConnectionLostObject.ConnectionLost = true;
                result.Message = Resources.DatabaseConnectionLost;
                result.Caption = Resources.DatabaseConfigurationException;

                if (pShowMessage && !WatchConfig.IsService)
                {
                    MessageBox.Show(result.Message, result.Caption, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }

            return result;
        }

        /// <summary>
        /// Logs a failed write of <paramref name="pItem"/> to a locked (busy) database; any other exception is thrown on.
        /// </summary>
        public static void HandleDatabaseLockedException<T>(Exception pException, T pItem)
        {
            Exception inner = pException;
            while (inner != null)
            {
                string message = inner.Message ?? string.Empty;
                if (message.IndexOf("locked", StringComparison.OrdinalIgnoreCase) >= 0 || message.IndexOf("busy", StringComparison.OrdinalIgnoreCase) >= 0)
                {
                    logger.WarnFormat("The database is locked; {0} was not saved: {1}", pItem, message);
                    return;
                }

                inner = inner.InnerException;
            }

            ExceptionDispatchInfo.Capture(pException).Throw();
        }
    }
}
