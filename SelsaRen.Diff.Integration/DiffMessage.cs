/*
 * Shows every message box of this add-in through DevExpress's XtraMessageBox, always with the
 * "SelsaRen Diff" caption. Each public helper fixes the icon (error, information, question or
 * warning) and sometimes default buttons, then calls ShowInternal, which does the real display.
 * Overloads without an owner forward a null owner to the owner-taking version.
 */
using DevExpress.XtraEditors;
using System;
using System.Windows.Forms;

namespace SelsaRen.Diff.Integration
{
    /// <summary>
    /// Central message boxes that all carry the same "SelsaRen Diff" caption.
    /// </summary>
    public class DiffMessage
    {
        /// <summary>
        /// Only ex.Message is shown, so the stack trace and any inner exception are not shown.
        /// </summary>
        public static DialogResult Exception(IWin32Window owner, Exception ex)
        {
            return ShowInternal(owner, ex.Message, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        public static DialogResult Info(string text)
        {
            return Info(null, text);
        }

        public static DialogResult Info(IWin32Window owner, string text)
        {
            return ShowInternal(owner, text, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        public static DialogResult Message(string text, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            return Message(null, text, buttons, icon);
        }

        public static DialogResult Message(IWin32Window owner, string text, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            return ShowInternal(owner, text, buttons, icon);
        }

        public static DialogResult MessageUAC(IWin32Window owner, string text, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            return ShowInternal(owner, text, buttons, icon, true);
        }

        /// <summary>
        /// The default buttons are Yes, No and Cancel, so callers must also handle
        /// DialogResult.Cancel, for example when the box is closed.
        /// </summary>
        public static DialogResult Question(string text, MessageBoxButtons buttons = MessageBoxButtons.YesNoCancel)
        {
            return Question(null, text, buttons);
        }

        public static DialogResult Question(IWin32Window owner, string text, MessageBoxButtons buttons = MessageBoxButtons.YesNoCancel)
        {
            return ShowInternal(owner, text, buttons, MessageBoxIcon.Question);
        }

        public static DialogResult ShowInternal(IWin32Window owner, string text, MessageBoxButtons buttons, MessageBoxIcon icon, bool checkUACNeeded = false)
        {
            // SmartTextWrap is a static XtraMessageBox setting, so setting it here before each
            // show also affects every later XtraMessageBox in the process.
            XtraMessageBox.SmartTextWrap = true;
            return XtraMessageBox.Show(owner, text, "SelsaRen Diff", buttons, icon);
        }

        /// <summary>
        /// The default is a single OK button, so the result is normally DialogResult.OK.
        /// </summary>
        public static DialogResult Warning(string text, MessageBoxButtons buttons = MessageBoxButtons.OK)
        {
            return Warning(null, text, buttons);
        }

        public static DialogResult Warning(IWin32Window owner, string text, MessageBoxButtons buttons = MessageBoxButtons.OK)
        {
            return ShowInternal(owner, text, buttons, MessageBoxIcon.Warning);
        }
    }
}
