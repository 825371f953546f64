using System;
using System.Windows.Forms;

namespace Cysaren.Forms
{
    /// <summary>
    /// Shows the wait cursor from construction until <see cref="Dispose"/>, then restores the cursor
    /// it replaced: the application's cursor, or with a control given the cursor of that control.
    /// </summary>
    public sealed class CursorSwitch : IDisposable
    {
        private readonly Control m_Control;
        private readonly Cursor m_Previous;
        private bool m_Disposed;

        public CursorSwitch()
        {
            m_Previous = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;
        }

        public CursorSwitch(Control pControl)
        {
            m_Control = pControl;
            if (m_Control == null)
            {
                m_Previous = Cursor.Current;
                Cursor.Current = Cursors.WaitCursor;
                return;
            }
            m_Previous = m_Control.Cursor;
            m_Control.Cursor = Cursors.WaitCursor;
        }

        public void Dispose()
        {
            if (m_Disposed)
                return;
            m_Disposed = true;
            if (m_Control == null)
                Cursor.Current = m_Previous;
            else if (!m_Control.IsDisposed)
                m_Control.Cursor = m_Previous;
        }
    }
}
