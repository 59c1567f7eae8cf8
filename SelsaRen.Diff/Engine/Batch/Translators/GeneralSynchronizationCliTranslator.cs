/*
 * Builds the general synchronization part of a command line, where each private property yields
 * either an empty string or a fragment starting with a space. GetBatchContent appends them in a
 * fixed order: encoding, synchronize-now with the Backup text, sync options, external pre and post
 * scripts, output elements and diff snapshot, then, only when the output action is Execute or
 * synchronize-now is on, fragments chosen by the diff source type of Cp.Database2. Backup is
 * shared state: OpenBackupSettings sets it from a dialog, and GetBatchContent fills it from
 * UI.Commons.Backup while it is still null.
 */
using System.Text;
using SelsaRen.Diff.Engine.Db;
using SelsaRen.Diff.Engine.Options;
using SelsaRen.Diff.UI;
using static SelsaRen.Diff.UI.Commons;
using SelsaRen.Diff.UI.Forms;

namespace SelsaRen.Diff.Engine.Batch.Translators
{
    /// <summary>
    /// Class used to translate general synchronization options
    /// </summary>
    public class GeneralSynchronizationCliTranslator : CliTranslator
    {
        /// <summary>
        /// Name of the Backup file
        /// </summary>
        public string Backup
        {
            // The value is appended right after /synchronize with no separator added; it stays
            // null until OpenBackupSettings or GetBatchContent assigns it.
            get;
            set;
        }

        /// <summary>
        /// Encoding in which synchronization scripts are saved
        /// </summary>
        public string Encoding => $@" /encoding:{GuiOptions.Instance.Encoding}";

        #region Overrides of CliTranslator

        /// <summary>
        /// Gets Batch content
        /// </summary>
        internal override string BatchContent => GetBatchContent();

        #endregion

        /// <summary>
        /// Gets SynchronizeNow part of Batch content
        /// </summary>
        internal string SynchronizeNow
        {
            // Empty unless synchronize-now is on; otherwise " /synchronize" followed directly by
            // Backup, and a null Backup adds nothing, leaving the bare switch.
            get
            {
                //Synchronize now is not enabled
                if (!BatchModelTranslator.Instance.IsSynchronizeNow)
                {
                    return string.Empty;
                }

                //Create synchronization switch and add backup if exists
                return $@" /synchronize{Backup}";
            }
        }

        /// <summary>
        /// Gets AdditionalScripts part of Batch content
        /// </summary>
        private string AdditionalScripts
        {

            // Only the External processing type emits a switch; every other type adds nothing.
            // With both scripts external the result is ' /prescript_file_path:"pre.sql"
            // /postscript_file_path:"post.sql"'.
            get
            {
                StringBuilder retValue = new StringBuilder();
                // Pre-processing Script
                ProcessingType proc = Cp.Options.PreProcessingScript.ProcessingScriptType;
                switch (proc)
                {
                    case ProcessingType.External:
                        retValue.Append(string.Format(" /prescript_file_path:\"{0}\"",
                            Cp.Options.PreProcessingScript.ProcessingFile));
                        break;
                }

                // Post-processing Script
                proc = Cp.Options.PostProcessingScript.ProcessingScriptType;
                switch (proc)
                {
                    case ProcessingType.External:
                        retValue.Append(string.Format(" /postscript_file_path:\"{0}\"",
                            Cp.Options.PostProcessingScript.ProcessingFile));
                        break;
                }
                return retValue.ToString();
            }
        }

        /// <summary>
        /// Gets BackupScriptFolder part of Batch content
        /// </summary>
        private string BackupScriptFolder => !RootDiffProject.SynchronizationWizardOptions.CopyScriptFolder
            ? string.Empty
            : $@" /backup_script_folder /backup_script_folder_path:""{RootDiffProject.SynchronizationWizardOptions.CopyScriptFolderDirectory}""";

        /// <summary>
        /// Gets DiffSnapshotSwitch part of Batch content
        /// </summary>
        private string DiffSnapshotSwitch => !CurrentProjectOptions.CreateDiffSnapshotPriorSync
            ? string.Empty
            : " /diff_snapshot:\"" +
            CurrentProjectOptions.DiffSnapshotFileName + "\"";

        /// <summary>
        /// Returns part of Batch content if database is diffSource AND rollback script SHOULD BE created
        /// </summary>
        private string RollbackScriptForDatabase => !CurrentProjectOptions.CreateRollbackScriptPriorSync
                    ? string.Empty
                    : $@" /create_rollback_script_before_sync /rollback_script_file_name:""{System.IO.Path.Combine(CurrentProjectOptions.RollbackScriptFilePath, CurrentProjectOptions.RollbackScriptFileName)}""";

        /// <summary>
        /// Gets ScriptFormat part of Batch content
        /// </summary>
        private string ScriptFormat
        {

            // Output-element codes follow the prefix: a, dt and l for enabled author, date-time
            // and legal headers, cmt unless comments are suppressed, ps unless print statements
            // are suppressed.
            get
            {
                string tempString = " /output_elements:";
                StringBuilder retVal = new StringBuilder(tempString);

                if (Cp.Options.ScriptHeader.UseAuthorHeader)
                {
                    retVal.Append(" a");
                }

                if (Cp.Options.ScriptHeader.UseDateTimeHeader)
                {
                    retVal.Append(" dt");
                }

                if (Cp.Options.ScriptHeader.UseLegalHeader)
                {
                    retVal.Append(" l");
                }

                if (!Cp.Options.SuppressComments)
                {
                    retVal.Append(" cmt");
                }

                if (!Cp.Options.SuppressPrintStatements)
                {
                    retVal.Append(" ps");
                }

                // No code added means the builder still equals the prefix, so n is appended and
                // the switch always carries a value.
                if (retVal.ToString() == tempString)
                {
                    retVal.Append(" n");
                }

                // Each code was added with a leading space; this removes only the one after the
                // colon, so author plus comments gives ' /output_elements:a cmt'. Doing it before
                // /author and /legal are appended leaves header text containing ': ' untouched.
                retVal.Replace(": ", ":");

                // Author and legal header text follow as separate quoted switches, only for
                // enabled headers.
                if (Cp.Options.ScriptHeader.UseAuthorHeader)
                {
                    retVal.Append(" /author:" + "\"" + Cp.Options.ScriptHeader.AuthorHeader + "\"");
                }

                if (Cp.Options.ScriptHeader.UseLegalHeader)
                {
                    retVal.Append(" /legal:" + "\"" + Cp.Options.ScriptHeader.LegalHeader + "\"");
                }

                return retVal.ToString();
            }
        }

        /// <summary>
        /// Gets SnapshotFilePath for database part of Batch content
        /// </summary>
        private string SnapshotFilePathForDatabase => !CurrentProjectOptions.CreateSnapshotPriorSync
            ? string.Empty
            : " /create_snapshot_before_sync /snapshot_file_name:\"" +
            System.IO.Path.Combine(CurrentProjectOptions.SnapshotFilePath, CurrentProjectOptions.SnapshotFileName) + "\"";

        /// <summary>
        /// Gets SnapshotFilePath for folder part of Batch content
        /// </summary>
        private string SnapshotFilePathForFolder
        {
            // Used for source-control and script-folder targets; empty unless scripts are backed
            // up before synchronization.
            get
            {
                if (!RootDiffProject.SynchronizationWizardOptions.BackupScriptsBeforeSynchronization)
                {
                    return "";
                }

                return
$@" /create_snapshot_before_sync /snapshot_file_name:""{RootDiffProject.SynchronizationWizardOptions.
    BackupScriptsSnapshotFilePath}""";
            }
        }

        /// <summary>
        /// Gets SourceControlSyncComments part of Batch content
        /// </summary>
        private string SourceControlSyncComments => $@" /sourcecontrol_sync_comments:""{RootDiffProject.SynchronizationWizardOptions.SourceControlComments}""";

        /// <summary>
        /// Gets SourceControlSyncLabel part of Batch content
        /// </summary>
        private string SourceControlSyncLabel
        {
            get
            {
                // A null, empty or whitespace label emits no switch, whereas
                // SourceControlSyncComments is always emitted, even with an empty comment.
                return string.IsNullOrWhiteSpace(RootDiffProject.SynchronizationWizardOptions.SourceControlLabelName) ? "" :
$@" /sourcecontrol_sync_label:""{RootDiffProject.SynchronizationWizardOptions.SourceControlLabelName}""";
            }
        }


        /// <summary>
        /// Gets SyncDirection part of Batch content
        /// </summary>
        private string SyncDirection
        {
            get
            {
                // ' dts' is the only sync option code, added when comparing from target to master.
                return Cp.ComparisonDirection == ComparisonDirection.FromTargetToMaster
                    ? " dts"
                    : string.Empty;
            }
        }

        /// <summary>
        /// Gets SyncOptions part of Batch content
        /// </summary>
        private string SyncOptions
        {
            get
            {
                StringBuilder retVal = new StringBuilder(" /sync_options:");
                retVal.Append(SyncDirection);
                // If nothing followed the prefix the whole switch is dropped; otherwise ': '
                // becomes ':', giving ' /sync_options:dts'.
                return retVal.ToString().CompareTo(" /sync_options:") == 0 ? string.Empty : retVal.Replace(": ", ":").ToString();
            }
        }

        /// <summary>
        /// Opens backup settings dialog
        /// </summary>
        internal void OpenBackupSettings()
        {
            // The dialog is disposed on exit, and Backup changes only on OK, so cancelling keeps
            // the previous value.
            using (SyncNowForBatchOptionsForm ef = new SyncNowForBatchOptionsForm())
            {
                if (ef.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    Backup = ef.Backup;
                }
            }
        }

        /// <summary>
        /// Gets Batch content
        /// </summary>
        /// <returns>Batch content</returns>
        private string GetBatchContent()
        {
            var batchContent = new StringBuilder();

            batchContent.Append(Encoding);
            // Backup must be filled before SynchronizeNow is read on the next lines, because that
            // property appends Backup; a value already set by OpenBackupSettings is kept.
            if (BatchModelTranslator.Instance.IsSynchronizeNow && Backup == null)
            {
                Backup = UI.Commons.Backup;
            }
            batchContent.Append(SynchronizeNow);
            // These four fragments are added whatever the output action or source type.
            var synchronizationOptions = SyncOptions + AdditionalScripts + ScriptFormat + DiffSnapshotSwitch;
            batchContent.Append(synchronizationOptions);

            // Snapshot, rollback, source-control and script-folder backup switches apply only when
            // the script is executed, either by the Execute output action or by synchronize-now.
            if (
                (RootDiffProject.SynchronizationWizardOptions.CurrentOutputAction == Common.SynchronizationWizardOptions.OutputAction.Execute) ||
                (BatchModelTranslator.Instance.IsSynchronizeNow)
            )
            {
                // A database source gets snapshot and rollback switches, source control gets
                // comments, label, folder snapshot and script-folder backup, a script folder gets
                // the last two; any other type adds nothing here.
                if (Cp.Database2.DatabaseInfo.DiffSourceType == DiffDataSourceType.Database)
                {
                    batchContent.Append(SnapshotFilePathForDatabase + RollbackScriptForDatabase);
                }
                else if (Cp.Database2.DatabaseInfo.DiffSourceType == DiffDataSourceType.SourceControl)
                {
                    batchContent.Append(SourceControlSyncComments + SourceControlSyncLabel + SnapshotFilePathForFolder + BackupScriptFolder);
                }
                else if (Cp.Database2.DatabaseInfo.DiffSourceType == DiffDataSourceType.ScriptFolder)
                {
                    batchContent.Append(SnapshotFilePathForFolder + BackupScriptFolder);
                }

                // This also fills Backup on the Execute path without synchronize-now; the string
                // returned is unaffected because SynchronizeNow was already appended.
                if (Backup == null)
                {
                    Backup = UI.Commons.Backup;
                }
            }

            return batchContent.ToString();
        }
    }
}
