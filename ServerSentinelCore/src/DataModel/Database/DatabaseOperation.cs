using System;
using NHibernate;

namespace Cysaren.DataModel.Database
{
    /// <summary>
    /// Base class of all operations performed on a database session.
    /// </summary>
    public abstract class DatabaseOperation
    {
        protected DatabaseOperation()
        {
        }

        public abstract State PerformOperation(ISession pSession);

        public Action OperationCompleted
        {
            get;
            set;
        }
    }
}
