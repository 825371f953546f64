/*
 * Offers the same session-lock calls as SQLiteMutex, but with a Monitor on a private object, so it
 * blocks only threads inside one process. The Lock property returns a new instance that has
 * already entered its own fresh object, and TryEnter creates the object on demand and tries to
 * enter it. Exit leaves the object and drops it, and Dispose leaves it only if it is still
 * present.
 */
using System;
using System.Threading;

namespace Cysaren.DataModel
{
    /// <summary>
    /// Equivalent workly only for one process. Doesn't need any global ressources.
    /// </summary>
    public sealed class SynchronizeSessionLockObject : ISynchronizeSession, IDisposable
    {
        /// <summary>
        /// Null until the private constructor or TryEnter creates it, and reset to null by Exit, so
        /// a later TryEnter starts with a fresh object.
        /// </summary>
        private object m_Mutex;
        private bool m_disposed;

        // ---------------------------------------------------------------------------------------
        public SynchronizeSessionLockObject()
        {
        }

        // ---------------------------------------------------------------------------------------
        private SynchronizeSessionLockObject(bool pObtainLock)
        {
            m_Mutex = new object();
            if (pObtainLock)
            {
                // Entered on the constructing thread; Exit or Dispose must run on that thread,
                // since Monitor.Exit throws for a thread that does not own the lock.
                Monitor.Enter(m_Mutex);
            }
        }

        public ISynchronizeSession Lock
        {
            get
            {
                // Obtain the lock on the mutex.
                return new SynchronizeSessionLockObject(true);
            }
        }

        // ---------------------------------------------------------------------------------------
        #region ISynchronizeSession Members

        public SafeEnteringCriticalSectionObject TryEnter(int pMillisecondsTimeout)
        {
            #pragma warning disable 612
            bool lockObtained = false;
            if (m_Mutex == null)
            {
                m_Mutex = new object();
            }
            // Returns false after pMillisecondsTimeout ms if another thread holds this object;
            // zero tries once without waiting.
            lockObtained = Monitor.TryEnter(m_Mutex, pMillisecondsTimeout);
            #pragma warning restore 612
            return new SafeEnteringCriticalSectionObject(this, lockObtained);
        }

        // ---------------------------------------------------------------------------------------
        public void Exit()
        {
            if (m_Mutex == null)
            {
                // Calling Exit twice, or before any enter, ends here because the first Exit
                // cleared the field.
                throw new InvalidOperationException("Exit should never be called when m_Mutex is null");
            }
            
            Monitor.Exit(m_Mutex);
            m_Mutex = null;
        }

        #endregion

        // ---------------------------------------------------------------------------------------
        ~SynchronizeSessionLockObject()
        {
            this.Dispose(false);
        }

        // ---------------------------------------------------------------------------------------
        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        // ---------------------------------------------------------------------------------------
        private void Dispose(bool pDisposing)
        {
            if (!m_disposed)
            {
                if (pDisposing)
                {
                    if (m_Mutex != null)
                    {
                        // Sanity check. Should never happen.
                        Monitor.Exit(m_Mutex);
                    }
                }
            }
            // Set outside the check, so a second Dispose does nothing either way.
            m_disposed = true;
        }

    }
}
