/*
 * Keeps a set of excluded items keyed by Id, with each operation locking the dictionary. Adding an
 * id already present is ignored and the first instance is kept. Removing an absent id throws
 * InvalidOperationException.
 */
using Cysaren.DataModel.Interfaces;
using System;
using System.Collections.Generic;

namespace Cysaren.DataModel
{
    public class Exclusion<T> where T : IIdentifiable
    {
        /// <summary>
        /// Mapping from id to instance for faster search
        /// </summary>
        private readonly Dictionary<long, T> m_ExclusionObjects = new Dictionary<long, T>();

        /// <summary>
        /// Subclasses get the same dictionary and must lock it as these methods do.
        /// </summary>
        protected Dictionary<long, T> ExclusionObjects
        {
            get { return m_ExclusionObjects; }
        }

        /// <summary>
        /// Matches by Id only, scanning the keys one by one; a null item would throw when its Id is
        /// read.
        /// </summary>
        public bool IsInExclusionList(T pItem)
        {
            lock (ExclusionObjects)
            {
                foreach (var id in ExclusionObjects.Keys)
                {
                    if (id == pItem.Id)
                        return true;
                }
            }
            return false;
        }

        public void AddToExclusionList(T pItem)
        {
            if (pItem == null)
                throw new ArgumentNullException(nameof(pItem));

            lock (ExclusionObjects)
            {
                if (!ExclusionObjects.ContainsKey(pItem.Id))
                    ExclusionObjects.Add(pItem.Id, pItem);
            }
        }

        public void RemoveFromExclusionList(T pItem)
        {
            if (pItem == null)
                throw new ArgumentNullException(nameof(pItem));

            bool removed;

            lock (ExclusionObjects)
            {
                // The result is captured inside the lock, and the exception is raised only after
                // the lock is released.
                removed = ExclusionObjects.Remove(pItem.Id);
            }

            if (!removed)
                throw new InvalidOperationException();
        }
    }
}
