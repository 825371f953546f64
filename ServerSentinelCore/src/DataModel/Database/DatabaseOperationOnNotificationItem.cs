using System;
using System.Globalization;
using Cysaren.DataModel.Management;
using log4net;
using NHibernate;

namespace Cysaren.DataModel.Database
{
    /// <summary>
    /// Operation on NotificationItem instances: add a NotificationItem to the database as long as the database
    /// contains less than cMaxNotificationItems number of NotificationItem rows.
    /// </summary>
    public class DatabaseOperationOnNotificationItem : DatabaseOperation
    {
        private const long cMaxNotificationItems = 256;

        private static readonly ILog logger = LogManager.GetLogger(typeof(DatabaseOperationOnNotificationItem));

        private readonly NotificationItem m_NotificationItem;

        public DatabaseOperationOnNotificationItem(NotificationItem pItem)
        {
            if (pItem == null)
            {
                throw new ArgumentNullException("pItem");
            }
            m_NotificationItem = pItem;
        }

        // ReSharper disable CSharpWarnings::CS1591
        /// <summary>
        /// Method saving pItem to the database unless the database already holds cMaxNotificationItems entries.
        /// </summary>
        /// <param name="pSession"></param>
        /// <returns></returns>
        public override State PerformOperation(ISession pSession)
        {
            Int64 count = cMaxNotificationItems;
            System.Data.IDbConnection connection = pSession.Connection;
            System.Data.IDbCommand command = connection.CreateCommand();
            try
            {
                command.CommandText = @"Select count(id) from NOTIFICATIONITEM";
                count = Int64.Parse(command.ExecuteScalar().ToString(), CultureInfo.CurrentCulture);
            }
            finally
            {
                if (command != null)
                {
                    command.Dispose();
                }
            }

            if (count < cMaxNotificationItems)
            {
			    using (ITransaction t = pSession.BeginTransaction(System.Data.IsolationLevel.ReadCommitted))
			    {
				    try
				    {
				  	    pSession.Save(m_NotificationItem);
					    t.Commit();
				    }
				    catch (ADOException aexc)
				    {
					    if (logger.IsErrorEnabled)
					    {
						    logger.Error("DatabaseOperationOnNotificationItem.PerformOperation: " + aexc.Message);
					    }
					    ServerSentinel.Model.ConfiguredObjects.Rollback(t);
					    throw;
				    }
			    }
            }
            return State.Completed;
        }

        // ReSharper restore CSharpWarnings::CS1591
    }
}
