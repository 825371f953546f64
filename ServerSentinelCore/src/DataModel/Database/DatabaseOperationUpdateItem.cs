using System;
using NHibernate;

namespace Cysaren.DataModel.Database
{
    /// <summary>
    /// Update an exiting item in the database. The database operation only takes care of the object itself - not of items associated with it.
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public class DatabaseOperationUpdateItem<T> : DatabaseOperation where T: Interfaces.IIdentifiable
    {
        /// <summary>
        /// The item to update.
        /// </summary>
        private readonly T m_Item;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="pItem"></param>
        public DatabaseOperationUpdateItem(T pItem)
        {
            m_Item = pItem;
        }

        // ReSharper disable CSharpWarnings::CS1591
        public override State PerformOperation(ISession pSession)
        {
            using (Service.WatchConfig.Instance.SessionAccess.Lock)
            {
                using (ITransaction t = pSession.BeginTransaction(System.Data.IsolationLevel.ReadCommitted))
                {
                    try
                    {
                        pSession.SaveOrUpdate(m_Item);
                        t.Commit();
                    }
                    catch (Exception)
                    {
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
    }
}
