using System;
using System.Windows.Forms;

namespace SelsaRen.Common.UI
{
    /// <summary>
    /// Shows the wait cursor over a control while an operation runs (until disposed).
    /// </summary>
    public sealed class WaitingOperation : IDisposable
    {
        private readonly Control m_control;
        private readonly Cursor m_cursor;

        /// <summary>
        /// Shows the wait cursor over the control (the whole application when none is given).
        /// </summary>
        public WaitingOperation(Control control)
        {
            m_control = control;
            if (m_control != null)
            {
                m_cursor = m_control.Cursor;
                m_control.Cursor = Cursors.WaitCursor;
            }
            Cursor.Current = Cursors.WaitCursor;
        }

        /// <summary>
        /// Puts the cursor back.
        /// </summary>
        public void Dispose()
        {
            if (m_control != null && !m_control.IsDisposed)
            {
                m_control.Cursor = m_cursor;
            }
            Cursor.Current = Cursors.Default;
        }
    }
}
