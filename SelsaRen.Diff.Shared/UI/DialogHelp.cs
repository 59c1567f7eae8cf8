using System.Windows.Forms;

namespace SelsaRen.Diff.Shared.UI
{
    /// <summary>
    /// The file dialogs of the program.
    /// </summary>
    public static class DialogHelp
    {
        /// <summary>
        /// Asks for a file to save to; the chosen path, or an empty string when the user cancels.
        /// </summary>
        public static string ShowSaveFileDialog(string title, string filter, string fileName, string initialDirectory = null)
        {
            using (SaveFileDialog dialog = new SaveFileDialog())
            {
                return Show(dialog, title, filter, fileName, initialDirectory);
            }
        }

        /// <summary>
        /// Asks for a file to open; the chosen path, or an empty string when the user cancels.
        /// </summary>
        public static string ShowOpenFileDialog(string title, string filter, string fileName, string initialDirectory = null)
        {
            using (OpenFileDialog dialog = new OpenFileDialog { CheckFileExists = true })
            {
                return Show(dialog, title, filter, fileName, initialDirectory);
            }
        }

        /// <summary>
        /// Asks where to save the executable package; the path, or an empty string when the user cancels.
        /// </summary>
        public static string GetNETExeFileName(string fileName)
        {
            return ShowSaveFileDialog("Save executable", "Executable files (*.exe)|*.exe", fileName);
        }

        /// <summary>
        /// Asks where to save the C# solution; the path, or an empty string when the user cancels.
        /// </summary>
        public static string GetNETSolutionFileName(string fileName)
        {
            return ShowSaveFileDialog("Save C# solution", "Solution files (*.sln)|*.sln", fileName);
        }

        private static string Show(FileDialog dialog, string title, string filter, string fileName, string initialDirectory)
        {
            dialog.Title = title;
            dialog.Filter = filter;
            dialog.FileName = fileName;
            if (!string.IsNullOrEmpty(initialDirectory))
            {
                dialog.InitialDirectory = initialDirectory;
            }
            return dialog.ShowDialog() == DialogResult.OK ? dialog.FileName : string.Empty;
        }
    }
}
