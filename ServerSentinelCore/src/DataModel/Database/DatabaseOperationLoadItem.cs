using System;
using System.Collections.Generic;
using System.Linq;
using Cysaren.DataModel.Service;
using NHibernate;
using NHibernate.Linq;

namespace Cysaren.DataModel.Database
{
    /// <summary>
    /// Load a ConfiguredObject from the database. The operation just loads the object itself - no
    /// data by association.
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public class DatabaseOperationLoadItem<T> where T : Interfaces.IIdentifiable
    {
        /// <summary>
        /// The item to load.
        /// </summary>
        private readonly T m_Item;

        /// <summary>
        /// Read only access on the m_Item instance.
        /// </summary>
        protected T Item 
        {
            get { return m_Item; }
        }

        /// <summary>
        /// Constructor: Sets up the operation instance. Use PerformOperation to perform the 
        /// operation.
        /// </summary>
        /// <param name="pItem"></param>
        public DatabaseOperationLoadItem(T pItem)
        {
            m_Item = pItem;
        }

        /// <summary>
        /// PerformOperation: performs the load operation.
        /// </summary>
        /// <returns></returns>
        public T PerformOperation()
        {
            T result = default(T);
            using (WatchConfig.Instance.SessionAccess.Lock)
            {
                using (ISession session = WatchConfig.Instance.SessionFactory.OpenSession())
                {
                    result = PerformOperation(session);
                }
            }
            return result;
        }

        /// <summary>
        /// Virtual method to perform the actual load. Sub-classes might overwrite this method.
        /// </summary>
        /// <param name="pSession"></param>
        /// <returns></returns>
        public virtual T PerformOperation(ISession pSession)
        {
            IList<T> result;
            using (var t = pSession.BeginTransaction(System.Data.IsolationLevel.ReadCommitted))
            {
                try
                {
                    IQueryable<T> query = pSession.Query<T>().Where(i => (i.Id == Item.Id));
                    T item = pSession.Get<T>(Item.Id);
                    NHibernate.NHibernateUtil.Initialize(item);
                    result = query.ToList();
                }
                catch (Exception)
                {
                    ServerSentinel.Model.ConfiguredObjects.Rollback(t);
                    throw;
                }
            }

            return result.FirstOrDefault();
        }
    }
}
