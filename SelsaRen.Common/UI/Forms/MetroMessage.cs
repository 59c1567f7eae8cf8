using System;
using System.Windows.Forms;

namespace SelsaRen.Common.UI.Forms
{
    /// <summary>
    /// Shows a message box: owner, text, caption, buttons, icon and whether an elevation (UAC) hint is needed.
    /// </summary>
    public delegate DialogResult ShowInternalDelegate(IWin32Window owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, bool checkUACNeeded);

    /// <summary>
    /// The message boxes of the products: the one place that shows them.
    /// </summary>
    public class MetroMessageInternal
    {
        /// <summary>
        /// The text added when the action may need the program to run as administrator.
        /// </summary>
        public const string UacHint = "If the problem persists, run the application as administrator.";

        /// <summary>
        /// Shows a message box and returns the button the user chose. With <paramref name="checkUACNeeded"/>
        /// the box adds a hint about running as administrator.
        /// </summary>
        public static DialogResult ShowInternal(IWin32Window owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, bool checkUACNeeded = false)
        {
            if (checkUACNeeded)
            {
                text = (text ?? string.Empty) + Environment.NewLine + Environment.NewLine + UacHint;
            }
            if (owner == null)
            {
                return MessageBox.Show(text ?? string.Empty, caption ?? string.Empty, buttons, icon);
            }
            return MessageBox.Show(owner, text ?? string.Empty, caption ?? string.Empty, buttons, icon);
        }
    }

    /// <summary>
    /// Message boxes with the product's name as caption.
    /// </summary>
    public class MetroMessage : MetroMessageInternal
    {
        /// <summary>
        /// The caption: the product's name.
        /// </summary>
        public static string Caption
        {
            get { return Application.ProductName; }
        }

        /// <summary>Shows an exception's message.</summary>
        public static DialogResult Exception(Exception ex)
        {
            return Exception(null, ex);
        }

        /// <summary>Shows an exception's message.</summary>
        public static DialogResult Exception(IWin32Window owner, Exception ex)
        {
            return ShowInternal(owner, ex == null ? string.Empty : ex.Message, Caption, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        /// <summary>Shows an information.</summary>
        public static DialogResult Info(string text)
        {
            return Info(null, text);
        }

        /// <summary>Shows an information.</summary>
        public static DialogResult Info(IWin32Window owner, string text, MessageBoxButtons buttons = MessageBoxButtons.OK)
        {
            return ShowInternal(owner, text, Caption, buttons, MessageBoxIcon.Information);
        }

        /// <summary>Shows a message with the given buttons and icon.</summary>
        public static DialogResult Message(IWin32Window owner, string text, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            return ShowInternal(owner, text, Caption, buttons, icon);
        }

        /// <summary>Asks a question.</summary>
        public static DialogResult Question(string text, MessageBoxButtons buttons = MessageBoxButtons.YesNoCancel)
        {
            return Question(null, text, buttons);
        }

        /// <summary>Asks a question.</summary>
        public static DialogResult Question(IWin32Window owner, string text, MessageBoxButtons buttons = MessageBoxButtons.YesNoCancel)
        {
            return ShowInternal(owner, text, Caption, buttons, MessageBoxIcon.Question);
        }

        /// <summary>Shows a warning.</summary>
        public static DialogResult Warning(string text, MessageBoxButtons buttons = MessageBoxButtons.OK)
        {
            return Warning(null, text, buttons);
        }

        /// <summary>Shows a warning.</summary>
        public static DialogResult Warning(IWin32Window owner, string text, MessageBoxButtons buttons = MessageBoxButtons.OK)
        {
            return ShowInternal(owner, text, Caption, buttons, MessageBoxIcon.Warning);
        }
    }
}
