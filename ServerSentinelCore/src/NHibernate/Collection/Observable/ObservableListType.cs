/*
 * Plugs ObservableCollection<T> into NHibernate as a custom collection type. New detached
 * instances are plain ObservableCollection<T> objects, and session-bound ones are
 * PersistentObservableList<T> wrappers. The remaining members handle the collection through
 * IList<T> or IEnumerable for lookup, enumeration and copying.
 */
namespace NHibernate.Collection.Observable
{
    using System.Collections;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using NHibernate.Engine;
    using NHibernate.Persister.Collection;

    public class ObservableListType<T> : NHibernate.UserTypes.IUserCollectionType
    {
        public bool Contains(object collection, object entity)
        {
            return ((IList<T>) collection).Contains((T) entity);
        }

        public IEnumerable GetElements(object collection)
        {
            return (IEnumerable) collection;
        }

        public object IndexOf(object collection, object entity)
        {
            return ((IList<T>) collection).IndexOf((T) entity);
        }

        public object Instantiate()
        {
            return new ObservableCollection<T>();
        }

        public object Instantiate(int anticipatedSize)
        {
            // anticipatedSize is ignored, so the collection always starts empty.
            return new ObservableCollection<T>();
        }

        public IPersistentCollection Instantiate(ISessionImplementor session, ICollectionPersister persister)
        {
            return new PersistentObservableList<T>(session);
        }

        /// <summary>
        /// Clears target, then appends each element of original in order, casting each one to T,
        /// and returns that same target object.
        /// </summary>
        public object ReplaceElements(object original, object target, ICollectionPersister persister, object owner, IDictionary copyCache, ISessionImplementor session)
        {
            var mResult = (IList<T>) target;
            mResult.Clear();

            foreach (object mElement in (IEnumerable) original)
            {
                mResult.Add((T) mElement);
            }

            return mResult;
        }

        public IPersistentCollection Wrap(ISessionImplementor session, object collection)
        {
            // The cast requires an ObservableCollection<T>; any other list type throws
            // InvalidCastException.
            return new PersistentObservableList<T>(session, (ObservableCollection<T>) collection);
        }
    }
}
