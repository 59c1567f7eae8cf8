using System.Windows.Forms;
using DevExpress.XtraEditors;
using Microsoft.SqlServer.Management.UI.VSIntegration;

namespace SelsaRen.Diff.Ssms
{
    /// <summary>
    /// Message boxes of the add-in, owned by the studio's main window.
    /// </summary>
    internal static class Messages
    {
        /// <summary>
        /// Caption used when the caller gives none.
        /// </summary>
        private const string DEFAULT_CAPTION = "SelsaRen Diff";

        /// <summary>
        /// Shows a warning with the add-in's caption.
        /// </summary>
        /// <param name="text">Text of the warning.</param>
        public static void ShowWarning(string text)
        {
            ShowWarning(text, string.Empty);
        }

        /// <summary>
        /// Shows a warning.
        /// </summary>
        /// <param name="text">Text of the warning.</param>
        /// <param name="caption">Caption of the box; the add-in's caption when empty.</param>
        public static void ShowWarning(string text, string caption)
        {
            Show(text, caption, MessageBoxIcon.Warning);
        }

        /// <summary>
        /// Shows an information message.
        /// </summary>
        /// <param name="text">Text of the message.</param>
        /// <param name="caption">Caption of the box; the add-in's caption when empty.</param>
        public static void ShowMessage(string text, string caption)
        {
            Show(text, caption, MessageBoxIcon.Information);
        }

        private static void Show(string text, string caption, MessageBoxIcon icon)
        {
            XtraMessageBox.Show(ServiceCache.MainShellWindow, text,
                string.IsNullOrEmpty(caption) ? DEFAULT_CAPTION : caption, MessageBoxButtons.OK, icon);
        }
    }
}
