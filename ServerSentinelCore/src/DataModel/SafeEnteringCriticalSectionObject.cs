/*
 * Wraps a synchronization session and a flag recording whether its lock was obtained, so that a
 * using block releases the session when the work ends. The session is released only once: later
 * Dispose calls do nothing, and the finalizer never touches it.
 */
using System;

namespace Cysaren.DataModel
{
    /// <summary>
    /// A sealed class which encapsulates a ISynchronizeSession object for using keyword
    /// Motivation of this class is to check the returned value of LockObject.Entered property
    /// and act accordingly. To do that we need a IDisposable type.
    /// </summary>
    public sealed class SafeEnteringCriticalSectionObject : IDisposable
    {
            // Prevent object being disposed repeatedly.
            private Boolean m_disposed;

            private ISynchronizeSession LockObject { get; set; }

            public Boolean Entered { get; set; }

            /// <summary>
            /// Constructor
            /// </summary>
            public SafeEnteringCriticalSectionObject(ISynchronizeSession pLockObject, Boolean pEntered)
            {
                this.LockObject = pLockObject;
                this.Entered = pEntered;
            }

            /// <summary>
            /// Destructor.
            /// </summary>
            ~SafeEnteringCriticalSectionObject()
            {
                this.Dispose(false);
            }

            public void Dispose()
            {
                this.Dispose(true);
                // The session has been released, so the finalizer would have nothing left to do.
                GC.SuppressFinalize(this);
            }

            /// <summary>
            /// Allow multiple calls to this handlers. Docs: m_disposed indicates if this has * already been called once.
            /// </summary>
            private void Dispose(Boolean disposing)
            {
                if (!this.m_disposed)
                {
                    // The session is released only on an explicit Dispose, because during
                    // finalization it may already have been finalized itself.
                    if (disposing)
                    {
                        this.LockObject.Dispose();
                    }

                    // This is set on both paths, so a second call skips the release.
                    this.m_disposed = true;
                }
            }
    }
}
