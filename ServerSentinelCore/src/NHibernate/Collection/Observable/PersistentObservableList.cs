/*
 * Extends NHibernate's persistent generic list so that each add, insert, remove, remove-at and
 * clear made through its own methods raises CollectionChanged after the base list has changed,
 * letting bound views follow a persisted collection.
 */
using System;
using System.Collections.Generic;
using NHibernate.Collection.Generic;
using NHibernate.Collection;
using NHibernate.Engine;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using NHibernate.Collection.Observable;
using Cysaren.DataModel;
using Cysaren.ServerSentinel.Core.Actions;

namespace NHibernate.Collection.Observable
{
    public class PersistentObservableList<T> : PersistentGenericList<T>, IList<T>, INotifyCollectionChanged
    {
        #region INotifyCollectionChanged Members
        public PersistentObservableList(ISessionImplementor session)
            : base(session)
        {
        }

        public PersistentObservableList(ISessionImplementor session, ObservableCollection<T> list)
            : base(session, list)
        {
        }

        /// <summary>
        /// These methods hide the base members, and because the class names IList&lt;T&gt; again,
        /// calls through that interface reach them too. The new item sits at the end, so a list of
        /// three reports index 3 after the add.
        /// </summary>
        public void Add(T item)
        {
            base.Add(item);
            OnCollectionChanged(NotifyCollectionChangedAction.Add, item, base.Count - 1);
        }

        public void Insert(int index, T item)
        {
            base.Insert(index, item);
            OnCollectionChanged(NotifyCollectionChangedAction.Add, item, index);
        }

        public bool Remove(T item)
        {
            int index = default(int);
            bool retVal = false;
            // The index must be found before removal while the item can still be located; the
            // event is raised only when the item was present.
            if (retVal = base.Contains(item))
            {
                index = IndexOf(item);
            }
            base.Remove(item);
            if (retVal)
            {
                OnCollectionChanged(NotifyCollectionChangedAction.Remove, item, index);
            }
            return retVal;
        }

        public void RemoveAt(int index)
        {
            // The item is read first because the slot holds a different element once the removal
            // is done.
            object item = this[index];
            base.RemoveAt(index);
            OnCollectionChanged(NotifyCollectionChangedAction.Remove, item, index);
        }

        public void Clear()
        {
            base.Clear();
            // A Reset notification carries no item and no position, hence null and -1.
            OnCollectionChanged(NotifyCollectionChangedAction.Reset, null, -1);
        }

        public event NotifyCollectionChangedEventHandler CollectionChanged;
        /// <summary>
        /// The event is raised only when a handler is attached.
        /// </summary>
        protected virtual void OnCollectionChanged(NotifyCollectionChangedAction action, object changedItem, int index)
        {
            if (CollectionChanged != null)
                CollectionChanged(this, new NotifyCollectionChangedEventArgs(action, changedItem, index));
        }
        #endregion
    }
}
