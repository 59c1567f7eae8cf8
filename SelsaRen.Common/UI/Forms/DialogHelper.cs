using System.Windows.Forms;

namespace SelsaRen.Common.UI.Forms
{
    /// <summary>
    /// File dialogs with an owner window.
    /// </summary>
    public static class DialogHelper
    {
        /// <summary>
        /// Asks for a file to save to, starting in <paramref name="initialDirectory"/>; the chosen path,
        /// or null when the user cancels.
        /// </summary>
        public static string ShowSaveFileDialog(IWin32Window owner, string title, string filter, string fileName, string initialDirectory)
        {
            using (SaveFileDialog dialog = new SaveFileDialog { Title = title, Filter = filter, FileName = fileName })
            {
                if (!string.IsNullOrEmpty(initialDirectory))
                {
                    dialog.InitialDirectory = initialDirectory;
                }
                return dialog.ShowDialog(owner) == DialogResult.OK ? dialog.FileName : null;
            }
        }
    }
}
