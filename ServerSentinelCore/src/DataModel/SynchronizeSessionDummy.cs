/*
 * Offers the same session-lock calls with no locking at all: TryEnter always reports success, Exit
 * does nothing and Lock returns a fresh dummy at once. Code written against ISynchronizeSession
 * runs unchanged with it, but never waits.
 */
using System;

namespace Cysaren.DataModel
{
    public sealed class SynchronizeSessionDummy : ISynchronizeSession, IDisposable
    {
        private bool m_disposed;

        // ---------------------------------------------------------------------------------------
        public SynchronizeSessionDummy()
        {
        }

        // ---------------------------------------------------------------------------------------
        public ISynchronizeSession Lock
        {
            get
            {
                // Don't obtain the lock.
                return new SynchronizeSessionDummy();
            }
        }

        #region ISynchronizeSession Members

        public SafeEnteringCriticalSectionObject TryEnter(int pMillisecondsTimeout)
        {
            // Always true, so callers go straight on and may call Exit, which does nothing.
            return new SafeEnteringCriticalSectionObject(this, true);
        }

        // ---------------------------------------------------------------------------------------
        public void Exit()
        {
        }

        #endregion

        // ---------------------------------------------------------------------------------------
        ~SynchronizeSessionDummy()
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
            // Nothing is held, so disposing only sets the flag, and finalizing and disposing
            // behave the same.
            m_disposed = true;
        }
    }
}
