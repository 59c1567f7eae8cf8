/*
 * Supplies the open-file dialog and the default file names used by the import and export code.
 * GetFileName builds an XtraOpenFileDialog, takes its filter from GetFilter for the requested
 * FileType, and returns the chosen path. The name templates put Commons.FormattedDate into fixed
 * prefixes and extensions.
 */
using System.Windows.Forms;
using SelsaRen.Common.UI;
using DevExpress.XtraEditors;

namespace SelsaRen.Diff.Shared.UI
{
    /// <summary>
    /// File factory
    /// </summary>
    public static class FileFactory
    {
        /// <summary>
        /// Each filter is a description and a pattern separated by '|'. The backup filter holds two
        /// such pairs, so that dialog also offers an all-files choice.
        /// </summary>
        internal const string SQL_SCRIPT_FILTER = "SQL script (*.sql)| *.sql";
        internal const string SNAPSHOT_FILTER = "SelsaRen database snapshots (*.axsnp)| *.axsnp";
        internal const string DIFF_SNAPSHOT_FILTER = "SelsaRen differential snapshots (*.axdsn)|*.axdsn";
        internal const string DB_BACKUP_FILTER = "Backup files (*.bak;*.trn)|*.bak;*.trn|All files(*.*)|*.*";

        internal static string GetFileName(FileType fileType, string initialDir = "", bool multiselect = false)
        {
            string fileName = string.Empty;
            // The dialog is disposed when the method returns. The result is an empty string when
            // the user cancels, and only FileName is read even when multiselect is on.
            using var openDialog = new XtraOpenFileDialog();
            openDialog.InitialDirectory = initialDir;
            openDialog.Filter = GetFilter(fileType);
            openDialog.Title = "Open file";
            openDialog.Multiselect = multiselect;
            if (openDialog.ShowDialog() == DialogResult.OK)
            {
                fileName = openDialog.FileName;
            }
            return fileName;
        }

        private static string GetFilter(FileType fileType)
        {
            // Any FileType not listed below falls through to an empty filter.
            string selectedFilter = string.Empty;

            switch (fileType)
            {
                case FileType.Backup:
                    selectedFilter = DB_BACKUP_FILTER;
                    break;

                case FileType.SQL:
                    selectedFilter = SQL_SCRIPT_FILTER;
                    break;

                case FileType.Snapshot:
                    selectedFilter = SNAPSHOT_FILTER;
                    break;

                case FileType.DifferentialSnapshot:
                    selectedFilter = DIFF_SNAPSHOT_FILTER;
                    break;
            }

            return selectedFilter;
        }

        internal static string SnapshotFileNameTemplateWithExtension => $"Snapshot_{Commons.FormattedDate}.axsnp";
        internal static string RollbackScriptFileNameTemplateWithExtension => $"Rollback_{Commons.FormattedDate}.sql";

        /// <summary>
        /// Reads the destination database of the current project each time it is evaluated, so it
        /// needs a current project with a destination set.
        /// </summary>
        internal static string ScriptFolderBackupName => $"{Commons.CurrentProject.DestinationDatabase.DatabaseInfo.DatasourceFileFriendlyName}_backup_{Commons.FormattedDate}";

        /// <summary>
        /// Get package name
        /// </summary>
        public static string PackageTemplate => $"Package_%Date%_%Time%";
    }
}
