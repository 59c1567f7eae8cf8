/*
 * Builds the command-line switch text for a batch's synchronization step from the project options,
 * the synchronization wizard options and the batch model's sync-now flag. Each private property
 * returns one fragment that starts with a space, or an empty string when its option is off.
 * GetBatchContent joins the fragments in a fixed order. Backup is the only state:
 * OpenBackupSettings fills it from a dialog, and GetBatchContent falls back to a shared default
 * while it is null.
 */
using System;
using System.Linq;
using System.Text;
using SelsaRen.Diff.Shared.Common;
using SelsaRen.Diff.Shared.Engine.Batch;
using SelsaRen.Diff.Shared.Engine.Db;
using static SelsaRen.Diff.Shared.UI.Commons;
using SelsaRen.Diff.Shared.UI.Forms;
using SelsaRen.Diff.Shared.UI.Options;
using SelsaRen.Common.Logging;
using Path = System.IO.Path;

namespace SelsaRen.Diff.Shared.Engine.Batch.Translators
{
    public class GeneralSynchronizationCliTranslator : CliTranslator
    {
        /// <summary>
        /// Text placed directly after /synchronize. Null means nothing has been chosen yet, and
        /// GetBatchContent then replaces it with UI.Commons.Backup.
        /// </summary>
        public string Backup { get; set; }

        public string Encoding => string.Format(
            " /encoding:{0}", GuiOptions.Instance.Encoding);

        internal override string BatchContent => GetBatchContent();

        internal string SynchronizeNow
        {
            get 
			{
				if (!BatchModelTranslator.Instance.IsSynchronizeNow)
				{
					return string.Empty;
				}
				
				// Backup follows /synchronize with no separator, so any space or extra switch must
				// come from Backup itself. A null Backup yields just " /synchronize".
				return string.Format(" /synchronize{0}", Backup);
            }
        }

        private string AdditionalScripts
        {
            get
            {
				StringBuilder additionalScripts = new StringBuilder();
                // Only an External pre-processing script adds a switch; None and Internal add
                // nothing. The file path is wrapped in quotes as it is given.
                if (!(new [] {Options.ProcessingType.None, Options.ProcessingType.Internal}).
                    Contains(Cp.Options.PreProcessingScript.ProcessingScriptType) && 
                    Cp.Options.PreProcessingScript.ProcessingScriptType == Options.ProcessingType.External)
				{		
					additionalScripts.Append(
						string.Format(" /prescript_file_path:\"{0}\"", Cp.Options.PreProcessingScript.ProcessingFile));
				}
				
				// The same rule applies to the post-processing script: only the External type
				// emits its quoted file path.
				if (!(new [] {Options.ProcessingType.None, Options.ProcessingType.Internal}).
                    Contains(Cp.Options.PostProcessingScript.ProcessingScriptType) && 
                    Cp.Options.PostProcessingScript.ProcessingScriptType == Options.ProcessingType.External)
				{		
					additionalScripts.Append(
						string.Format(" /postscript_file_path:\"{0}\"", Cp.Options.PostProcessingScript.ProcessingFile));
				}
						
				return additionalScripts.ToString();
			}
		}

		private string BackupScriptFolder
		{
			get
			{
				// The backup script folder switch and its quoted path appear only when the
				// wizard's copy-script-folder option is on.
				if (!RootDiffProject.SynchronizationWizardOptions.CopyScriptFolder)
				{
					return "";
				}
				
				return string.Format(
					" /backup_script_folder /backup_script_folder_path:\"{0}\"", 
                    RootDiffProject.SynchronizationWizardOptions.CopyScriptFolderDirectory);
			}
		}
		 
		private string DiffSnapshotSwitch
        {
            get
			{
				if (!CurrentProjectOptions.CreateDiffSnapshotPriorSync)
					return string.Empty;
			    
				return " /diff_snapshot:\"" + CurrentProjectOptions.DiffSnapshotFileName + "\"";                
            }
        }

		private string RollbackScriptForDatabase
		{
			get
			{
			    if (!CurrentProjectOptions.CreateRollbackScriptPriorSync)
					return "";
				
				return string.Format(
					" /create_rollback_script_before_sync /rollback_script_file_name:\"{0}\"", 
					Path.Combine(CurrentProjectOptions.RollbackScriptFilePath, 
						CurrentProjectOptions.RollbackScriptFileName));
			}
		}
		
		private string ScriptFormat
		{
			get
			{
				string switchName = " /output_elements:";
				StringBuilder content = new StringBuilder(switchName);
                if (Cp.Options.ScriptHeader.UseAuthorHeader)
                    content.Append(" a");
                
                if (Cp.Options.ScriptHeader.UseDateTimeHeader)
                    content.Append(" dt");

                if (Cp.Options.ScriptHeader.UseLegalHeader)
				    content.Append(" l");

                if (!Cp.Options.SuppressComments)
				    content.Append(" cmt");

                if (!Cp.Options.SuppressPrintStatements)
                    content.Append(" ps");

                // If no element was added, the switch would end at the colon, so " n" is appended
                // instead.
                if (content.ToString() == switchName)
				    content.Append(" n");
				
				// This removes the space after the colon left by the first element, so "
				// /output_elements: a cmt" becomes " /output_elements:a cmt". It runs before the
				// author and legal text is appended, so colons inside that text are left alone.
				content.Replace(": ", ":");

                // Author and legal values each get their own quoted switch, but only when the
                // matching header element is enabled.
                if (Cp.Options.ScriptHeader.UseAuthorHeader)
                    content.Append(" /author:\"" + Cp.Options.ScriptHeader.AuthorHeader + "\"");

                if (Cp.Options.ScriptHeader.UseLegalHeader)
				    content.Append(" /legal:\"" + Cp.Options.ScriptHeader.LegalHeader + "\"");
				    
				return content.ToString();
			}
		}
		
		private string SnapshotFilePathForDatabase
		{
		    get
			{
				if (!CurrentProjectOptions.CreateSnapshotPriorSync)
					return string.Empty;
			    
                return " /create_snapshot_before_sync /snapshot_file_name:\"" +
                       Path.Combine(CurrentProjectOptions.SnapshotFilePath, 
                           CurrentProjectOptions.SnapshotFileName) + "\"";
            }
        }
		
		private string SnapshotFilePathForFolder
		{
			get 
			{
				if (!RootDiffProject.SynchronizationWizardOptions.BackupScriptsBeforeSynchronization)
					return "";
				
				return string.Format(
					" /create_snapshot_before_sync /snapshot_file_name:\"{0}\"", 
                    RootDiffProject.SynchronizationWizardOptions.BackupScriptsSnapshotFilePath);
			}
		}
		
		private string SourceControlSyncComments
        {
            get
            {
                // Always emits the switch, even when the comments are empty, unlike the label
                // below, which is dropped when blank or whitespace.
                return string.Format(
                    " /sourcecontrol_sync_comments:\"{0}\"", 
                    RootDiffProject.SynchronizationWizardOptions.SourceControlComments);
            }
        }
		    
		private string SourceControlSyncLabel
        {
            get 
			{
				if (string.IsNullOrWhiteSpace(RootDiffProject.SynchronizationWizardOptions.SourceControlLabelName))
				{
					return "";
				}
				return string.Format(
					" /sourcecontrol_sync_label:\"{0}\"", 
					RootDiffProject.SynchronizationWizardOptions.SourceControlLabelName);
			}
		}

		private string SyncDirection
		{
			get
			{
				// Only the target-to-master direction adds an option code; every other direction
				// adds none.
				if (Cp.ComparisonDirection != ComparisonDirection.FromTargetToMaster)
					return string.Empty;

			    return " dts";
			}
        }		

        private string SyncOptions
        {
			get
			{				
				StringBuilder syncOptions = new StringBuilder(" /sync_options:");
				syncOptions.Append(SyncDirection);

				// With no codes the whole switch is omitted; otherwise the space after the colon
				// is removed, giving " /sync_options:dts".
				if (syncOptions.ToString().CompareTo(" /sync_options:") == 0)
					return string.Empty;

				return syncOptions.Replace(": ", ":").ToString();
            }
        }

		/// <summary>
		/// Shows the backup settings dialog modally and keeps its Backup only on OK. Cancelling
		/// leaves the previous value in place, including null.
		/// </summary>
		internal void OpenBackupSettings()
        {
            using (var settingsForm = new SyncNowForBatchOptionsForm())
            {
                if (settingsForm.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    Backup = settingsForm.Backup;
                }
            }
        }

        private string GetBatchContent()
        {
            StringBuilder content = new StringBuilder();
            content.Append(Encoding);
            // Backup has to be defaulted before SynchronizeNow is read, because that property
            // embeds it.
            if (Backup == null)
            {
                Backup = UI.Commons.Backup;
            }
            content.Append(SynchronizeNow);
            content.Append(SyncOptions);
			content.Append(AdditionalScripts);
            content.Append(ScriptFormat);			
            content.Append(DiffSnapshotSwitch);

            // Snapshot, rollback and source-control switches are added only when the sync will
            // actually run, through the wizard's Execute action or through sync-now. Other output
            // actions end after the diff snapshot switch.
            if (RootDiffProject.SynchronizationWizardOptions.CurrentOutputAction == SynchronizationWizardOptions.OutputAction.Execute || 
                BatchModelTranslator.Instance.IsSynchronizeNow)
            {
                // The switches depend on the second database's source type. A database gets
                // snapshot and rollback, source control gets comments, label, folder snapshot and
                // script folder backup, and a script folder gets only the last two. Any other type
                // adds nothing.
                if (Cp.Database2.DatabaseInfo.DiffSourceType == DiffDataSourceType.Database)
                {
                    content.Append(SnapshotFilePathForDatabase);
					content.Append(RollbackScriptForDatabase);
				}
                else if (Cp.Database2.DatabaseInfo.DiffSourceType == DiffDataSourceType.SourceControl)
                {
                    content.Append(SourceControlSyncComments);
                    content.Append(SourceControlSyncLabel);
                    content.Append(SnapshotFilePathForFolder);
                    content.Append(BackupScriptFolder);
                }
            else if (Cp.Database2.DatabaseInfo.DiffSourceType == DiffDataSourceType.ScriptFolder)
                {
                    content.Append(SnapshotFilePathForFolder);
                    content.Append(BackupScriptFolder);
                }
        }
			
			return content.ToString();
		}
	}
}
