using System;
using Cysaren.DataModel.Service;
using log4net;
using NHibernate;

namespace Cysaren.DataModel.Database
{
    /// <summary>
    /// Save a ConfiguredObject to the database. The save-operation is restricted to the ConfiguredObject
    /// itself: in case the ConfiguredObject has associated data - loaded lazily - the data isn't saved by
    /// this operation.
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public partial class DatabaseOperationSaveItem<T> : DatabaseOperation where T: Interfaces.IIdentifiable
    {
        /// <summary>
        /// The item to save.
        /// </summary>
        private readonly T m_Item;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="pItem"></param>
        public DatabaseOperationSaveItem(T pItem)
        {
            m_Item = pItem;
        }

        // ReSharper disable CSharpWarnings::CS1591
        /// <summary>
        /// Implementation of the methods defined in the abstract base class.
        /// </summary>
        /// <param name="pSession"></param>
        /// <returns></returns>
        public override State PerformOperation(ISession pSession)
        {
            using (WatchConfig.Instance.SessionAccess.Lock)
            {
                using (ITransaction t = pSession.BeginTransaction(System.Data.IsolationLevel.ReadCommitted))
                {
                    try
                    {
                        pSession.SaveOrUpdate(m_Item);
                        t.Commit();
                    }
                    catch (Exception exc)
                    {
						if (logger.IsErrorEnabled)
						{
							logger.Error("DatabaseOperationSaveConfiguredObject.PerformOperation: Caught exception type " + exc.GetType().FullName + " message " + exc.Message);
						}
                        ServerSentinel.Model.ConfiguredObjects.Rollback(t);
                        throw;
                    }
                }
            }

            // Evict the item. Items managed elsewhere in the GUI have to be recreated. This indirectly
            // enforces that if there are numerous items in the database and the GUI just requests
            // a single item from the database, the other items just aren't loaded unless requested by the GUI.
            pSession.Evict(m_Item);
            return State.Completed;
        }

        // ReSharper restore CSharpWarnings::CS1591

        /// <summary>
        /// Static member for logging.
        /// </summary>
        private static readonly ILog logger = LogManager.GetLogger(typeof(DatabaseOperationSaveItem<T>));
    }
}
