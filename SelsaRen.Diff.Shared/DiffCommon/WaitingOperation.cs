/*
 * Shows the wait cursor on a form for the span of a using block. The constructor saves the form's
 * cursor and sets the wait cursor, and Dispose puts the saved cursor back. When there is no form,
 * such as a control not yet placed on one, nothing happens.
 */
using System;
using System.Windows.Forms;

namespace SelsaRen.Diff.Shared.DiffCommon
{
    /// <summary>
    /// Convenient class for Cursor processing.
    /// </summary>
    public class WaitingOperation : IDisposable
    {
        private readonly Form form;

        private readonly Cursor cursor;

        public WaitingOperation(Form form)
        {
            this.form = form;
            if (this.form != null)
            {
                cursor = this.form.Cursor;
                this.form.Cursor = Cursors.WaitCursor;
            }
        }

        public WaitingOperation(Control control)
            : this(control.FindForm())
        {
        }

        #region IDisposable Members

        /// <summary>
        /// Calling Dispose more than once just reassigns the saved cursor again.
        /// </summary>
        public void Dispose()
        {
            if (this.form != null)
            {
                this.form.Cursor = this.cursor;
            }
        }

        #endregion
    }
}
