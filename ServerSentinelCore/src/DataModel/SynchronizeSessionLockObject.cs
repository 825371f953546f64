/*
 * Offers the same session-lock calls as SQLiteMutex, but with a Monitor on a private object, so it
 * blocks only threads inside one process. The Lock property returns a new instance that has
 * already entered this instance's object, and TryEnter creates the object on demand and tries to
 * enter it. Exit leaves the object and keeps it, and Dispose leaves it only if the calling thread
 * still holds it.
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
        /// Null until the private constructor, Lock or TryEnter creates it; it is then kept, so
        /// every caller locks the same object.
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
                Interlocked.CompareExchange(ref m_Mutex, new object(), null);
                SynchronizeSessionLockObject lockObject = new SynchronizeSessionLockObject(false);
                lockObject.m_Mutex = m_Mutex;
                Monitor.Enter(lockObject.m_Mutex);
                return lockObject;
            }
        }

        // ---------------------------------------------------------------------------------------
        #region ISynchronizeSession Members

        public SafeEnteringCriticalSectionObject TryEnter(int pMillisecondsTimeout)
        {
            #pragma warning disable 612
            bool lockObtained = false;
            Interlocked.CompareExchange(ref m_Mutex, new object(), null);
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
                // Calling Exit before any enter ends here because the field is created on
                // the first enter.
                throw new InvalidOperationException("Exit should never be called when m_Mutex is null");
            }
            
            Monitor.Exit(m_Mutex);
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
                    if (m_Mutex != null && Monitor.IsEntered(m_Mutex))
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
