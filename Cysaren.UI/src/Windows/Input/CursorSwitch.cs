/*
 * Swaps the application-wide WPF mouse cursor override for the lifetime of an object and is meant
 * for a using block. The constructor saves the current override and sets the new cursor, and
 * Dispose puts the saved one back.
 */
using System;
using System.Windows.Input;

namespace Cysaren.UI.Windows.Input
{
    /// <summary>
    /// Creates an instance and assigns a cursor for duration of the instance
    /// </summary>
    public class CursorSwitch : IDisposable
    {
        private readonly Cursor m_OldCursor;
        private bool m_disposed;

        public CursorSwitch() : this(Cursors.Wait)
        {
        }

        /// <param name="pCursorToSet">Cursor to assign</param>
        public CursorSwitch(Cursor pCursorToSet)
        {
            // Saving the previous override lets switches nest: an inner switch restores the outer
            // one's cursor, provided they are disposed in reverse order.
            m_OldCursor = Mouse.OverrideCursor;
            Mouse.OverrideCursor = pCursorToSet;
        }

        /// <summary>
        /// Used for finalizing unmanaged resources.
        /// </summary>
        ~CursorSwitch()
        {
            Dispose(false);
        }

        /// <summary>
        /// Disposes the unmanaged/managed objects by calling another funciton Dispose(bool).
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }


        //http://msdn.microsoft.com/en-us/library/b1yfkh5e(VS.80).aspx
        //simplify the methods so you only have to
        //override the Dispose(Boolean) and 
        //destructor finalizer implementations.
        /// <summary>
        /// Method for disposal, common for both finalizer and Dispose() method.
        /// </summary>
        /// <param name="disposing"></param>
        protected virtual void Dispose(bool disposing)
        {
            if (!m_disposed)
            {
                // Only an explicit Dispose restores the cursor; when the object is merely
                // finalized, the override stays set.
                if (disposing)
                {
                    Mouse.OverrideCursor = m_OldCursor;
                }
            }
            m_disposed = true;
        }
    }
}
