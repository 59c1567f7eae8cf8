/*
 * Builds the output step of a synchronization wizard: an action lookup whose rows depend on the
 * destination data source type, and group boxes for script-file, run-now and script-folder
 * settings that CheckInterface shows or hides to match the selected action. LoadOptions fills the
 * lookup first, then copies a SynchronizationWizardOptions into the controls; SaveOptions copies
 * them back and also writes into GuiOptions, the project options and the batch translator. The
 * selected lookup value is the shared state: each Is... property reads cmbOutputActions.EditValue
 * again, and CurrentOutputAction converts between the lookup row plus the write/display radio pair
 * and the wizard's OutputAction enum. CheckCorrectness validates the chosen file path and shows a
 * message on the first failure it finds.
 */
#region Usings

using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using SelsaRen.Diff.Shared.Common;
using SelsaRen.Diff.Shared.DiffCommon;
using SelsaRen.Diff.Shared.Engine;
using SelsaRen.Diff.Shared.Engine.Batch.Translators;
using SelsaRen.Diff.Shared.Engine.Db;
using SelsaRen.Diff.Shared.Engine.Options;
using SelsaRen.Diff.Shared.Properties;
using SelsaRen.Diff.Shared.UI.Forms;
using SelsaRen.Diff.Shared.UI.Options;
using SelsaRen.Common.Editor;
using SelsaRen.Common.Logging;
using SelsaRen.Common.UI.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;

#endregion

namespace SelsaRen.Diff.Shared.UI.Controls.Synchronize
{
    /// <summary>
    /// Control for sync processing options
    /// </summary>
    public class AxSyncProcessing : AxDiffUserControl
    {
        #region Enums 

        /// <summary>
        /// The numeric values are the lookup's keys (FillOutputActionTypes casts them to int) and
        /// are what the Is... properties compare EditValue against, so renumbering them changes
        /// which row a stored value selects.
        /// </summary>
        public enum OutputActionType : int
        {
            CreateSyncScript = 1,
            SynchronizeNow = 2,
            UpdateScriptFolder = 3,
            UpdateFilesOnSourceControl = 4,
            /// <summary>
            /// CSharp and NetExecutable rows are listed for every edition, but
            /// IsSupportedOutputActionType, the selection handler and CheckCorrectness restrict
            /// them when Core.IsProVersion is false.
            /// </summary>
            CSharp = 5,
            NetExecutable = 6
        }

        #endregion

        #region Properties

        /// <summary>
        /// True for every action when Core.IsProVersion is set; otherwise true for every action
        /// except CSharp and NetExecutable. Example: without the pro edition, SynchronizeNow gives
        /// true and CSharp gives false.
        /// </summary>
        public bool IsSupportedOutputActionType(OutputActionType outputType)
        {
            return Core.IsProVersion || (outputType != OutputActionType.CSharp && outputType != OutputActionType.NetExecutable);
        }

        /// <summary>
        /// Fill output action types in combo box
        /// </summary>
        public virtual void FillOutputActionTypes()
        {
            // Keys are OutputActionType numbers and values are captions; the lookup displays Value
            // and stores Key as its EditValue.
            Dictionary<int, string> items = new Dictionary<int, string>();

            // Clear the items
            items.Clear();

            // Added first; elsewhere the code treats row 0 as this create-script row when it falls
            // back.
            items.Add((int)OutputActionType.CreateSyncScript, ControlStrings.CreateSynchronizationScript);

            // Side effect on the shared project: an unsupported destination type is rewritten to
            // Database, so afterwards the run-now row below is SynchronizeNow and later checks see
            // a database destination.
            if (!Core.IsSupportedDatasourceType(Commons.CurrentProject.DestinationDatabase.DatabaseInfo.DiffSourceType))
            {
                Commons.CurrentProject.DestinationDatabase.DatabaseInfo.DiffSourceType = DiffDataSourceType.Database;
            }

            // At most one destination-specific row is added: SynchronizeNow for a database,
            // UpdateScriptFolder for a script folder, UpdateFilesOnSourceControl for source
            // control. Any other type, such as Snapshot or Backup, gets none, leaving only the
            // create-script row and the two .NET rows.
            if (Commons.CurrentProject.DestinationDatabase.DatabaseInfo.DiffSourceType == DiffDataSourceType.Database)
            {
                items.Add((int)OutputActionType.SynchronizeNow, ControlStrings.SynchronizeNow);
            }
            else if ((Commons.CurrentProject.DestinationDatabase.DatabaseInfo.DiffSourceType == DiffDataSourceType.ScriptFolder))
            {
                items.Add((int)OutputActionType.UpdateScriptFolder, ControlStrings.UpdateScriptsInScriptFolder);
            }
            else if ((Commons.CurrentProject.DestinationDatabase.DatabaseInfo.DiffSourceType == DiffDataSourceType.SourceControl))
            {
                items.Add((int)OutputActionType.UpdateFilesOnSourceControl, ControlStrings.UpdateFilesOnSourceControl);
            }
           // The two .NET rows are always present; cmbOutputActions_SelectedIndexChanged resets a
           // non-pro selection of either one.
           items.Add((int)OutputActionType.CSharp, GuiStrings.CreateCSharpSolution);
           items.Add((int)OutputActionType.NetExecutable, GuiStrings.CreateExecutableInstaller);

            // Rebinding replaces the whole list, so this must run before CurrentOutputAction is
            // assigned; the setter selects rows by their action value.
            cmbOutputActions.Properties.DataSource = new BindingSource(items, null);
            cmbOutputActions.Properties.DisplayMember = "Value";
            cmbOutputActions.Properties.ValueMember = "Key";
            // Builds the lookup columns from the bound Key/Value pairs.
            cmbOutputActions.Properties.PopulateColumns();

            // ForceInitialize makes the new data source take effect now, so the self-assignment on
            // the next line can select a row in the rebuilt list.
            cmbOutputActions.Properties.ForceInitialize();
            // Re-applies the current action to the rebuilt list. Example: a previous
            // UpdateScriptFolder selection reads back as Execute, and the setter then picks row 1,
            // which is now whichever run-now row this destination received.
            CurrentOutputAction = CurrentOutputAction;
            // Treats DropDownRows, set to 4 in InitializeComponent, as an upper limit on the rows
            // the popup shows.
            cmbOutputActions.Properties.UseDropDownRowsAsMaxCount = true;
        }

        /// <summary>
        /// Display info on profession only features 
        /// </summary>
        private void cmbOutputActions_SelectedIndexChanged(object sender, EventArgs e)
        {
			  // Wired to EditValueChanged. Without the pro edition, choosing either .NET row moves
			  // the selection back to row 0 and shows an edition notice naming the feature.
			  if (!Core.IsProVersion)
			  {
				  if (IsCSharpSolution)
				  {
                      cmbOutputActions.ItemIndex = 0;
                      EditionNoticeForm.Show(this, GuiStrings.CSharpSupportedInProVersion);
				  }
				  else if (IsNetExecutable)
				  {
                      cmbOutputActions.ItemIndex = 0;
                      EditionNoticeForm.Show(this, GuiStrings.ExecutableSupportedInProEdition);
                  }
			  }
            // Runs for every change, so the visible sections always follow the current selection.
            CheckInterface();
        }

        /// <summary>
        /// Check label of comments and label section
        /// </summary>
        internal bool CheckLabel()
        {
            return axCommentsAndLabel.CheckLabel();
        }

        /// <summary>
        /// Return control associated with output action type
        /// </summary>
        protected LookUpEdit OutputActionsControl
        {
            get
            {
                return cmbOutputActions;
            }
        }

        /// <summary>
        /// Check is synchronization possible
        /// </summary>
        public virtual bool IsSyncPossible
        {
            get
            {
                // Check support
                if (!Core.IsSupportedDatasourceType(Commons.CurrentProject.DestinationDatabase.DatabaseInfo.DiffSourceType))
                {
                    return false;
                }

                DiffDataSourceType dt = Commons.CurrentProject.DestinationDatabase.DatabaseInfo.DiffSourceType;

                if (dt == DiffDataSourceType.Snapshot || dt == DiffDataSourceType.Backup)
                    return false;

                return true;
            }
        }

        public virtual bool IsPossibleOnlySync
        {
            get
            {
                // True for the two file-based destinations; CheckInterface keeps gbxSyncNow hidden
                // for them even when a run-now row is selected.
                DiffDataSourceType dt  = Commons.CurrentProject.DestinationDatabase.DatabaseInfo.DiffSourceType;
                if ((dt == DiffDataSourceType.SourceControl || dt == DiffDataSourceType.ScriptFolder))
                {
                    return true;
                }
                return false;
            }
        }

        public virtual bool IsDestinationScriptFolder
        {
            get
            {
                return (Commons.CurrentProject.DestinationDatabase.DatabaseInfo.DiffSourceType == DiffDataSourceType.ScriptFolder);
            }
        }

        public virtual bool IsDestinationSourceControl
        {
            get
            {
                return (Commons.CurrentProject.DestinationDatabase.DatabaseInfo.DiffSourceType == DiffDataSourceType.SourceControl);
            }
        }

        public virtual bool IsDestinationDatabase
        {
            get
            {
                return (Commons.CurrentProject.DestinationDatabase.DatabaseInfo.DiffSourceType == DiffDataSourceType.Database);
            }
        }

        protected virtual bool IsDestinationAzure
        {
            get
            {
                // A database destination whose DbVersion is one of two specific negative values;
                // NeedBackupDatabaseCurrent and CheckInterface exclude such destinations from the
                // transaction and backup section.
                return Commons.CurrentProject.DestinationDatabase.DatabaseInfo.DiffSourceType == DiffDataSourceType.Database &&
                (Commons.CurrentProject.DestinationDatabase.DbVersion == -110 || Commons.CurrentProject.DestinationDatabase.DbVersion == -120);
            }
        }

        public virtual bool IsDestinationDatasourceSupported
        {
            get
            {
                return Core.IsSupportedDatasourceType(Commons.CurrentProject.DestinationDatabase.DatabaseInfo.DiffSourceType);
            }
        }

        /// <summary>
        /// Returns true here; a derived control can return false to hide axTransactionAndBackup and
        /// skip its default-load and save calls. LoadOptions still calls its LoadOptions.
        /// </summary>
        protected virtual bool AllowTransactionAndBackupSection
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Returns true here; returning false in a derived control skips every load and save into
        /// axPreSyncOptionsDetailed1 and hides axPreSyncOptions.
        /// </summary>
        protected virtual bool AllowPreSyncOptionsSection
        {
            get
            {
                return true;
            }
        }

        #endregion

        /// <summary>
        /// Snapshot of NeedBackupDatabaseCurrent, taken at the end of LoadOptions.
        /// </summary>
        private bool m_needBackupDatabasePreviousValue = false;

        private string m_snapshotPath = SelsaRen.Diff.Shared.Engine.Options.Options.GetDefaultWorkingDirectory();

        /// <summary>
        /// Start folder for both folder-browse buttons; after each pick it becomes the parent of
        /// the chosen folder.
        /// </summary>
        private string m_folder = SelsaRen.Diff.Shared.Engine.Options.Options.DefaultSyncScriptPath;

        /// <summary>
        /// Event fired when backup options change
        /// </summary>
        public event SelsaRen.Diff.Shared.DiffCommon.OptionsChangedEvent BackupOptionsChanged;

        #region Constructor

        /// <summary>
        /// AxSyncProcessing constructor
        /// </summary>
        public AxSyncProcessing()
        {
            // InitializeComponent must run first: InitUI sets images on editor buttons that it
            // creates, and the handler below needs axTransactionAndBackup to exist.
            InitializeComponent();
            InitUI();
            axTransactionAndBackup.OptionsChanged += axTransactionAndBackup_OptionsChanged;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Init graphical components
        /// </summary>
        private void InitUI()
        {
            // Both folder editors share one folder-open icon; index 0 is the single glyph button
            // each editor receives in InitializeComponent.
            edtFolderCreateSyncScript.Properties.Buttons[0].ImageOptions.Image = edtSyncNowFolder.Properties.Buttons[0].ImageOptions.Image = ImageHelper.Instance[ImageHelper.Png16.FOLDER_OPEN];
            edtEditorType.Properties.Buttons[0].ImageOptions.Image = ImageHelper.Instance[ImageHelper.Png16.SETTINGS];
        }

        /// <summary>
        /// Load options into interface
        /// </summary>
        /// <param name="wi">Options from which to take options</param>
        public void LoadOptions(SynchronizationWizardOptions wi)
        {
            // Returns early in the designer, so nothing below touches the project or the global
            // options there.
            if (DesignMode)
            {
                return;
            }

            // The lookup must be filled before CurrentOutputAction is assigned, because the setter
            // selects rows by value and by row index.
            FillOutputActionTypes();

            CurrentOutputAction = wi.CurrentOutputAction;

            chkSaveToSyncNow.Checked = wi.SaveScript;

            string fullFilePath = wi.ScriptPath;
            string fileName = string.Empty;
            string folder = string.Empty;

            // A stored path without an extension keeps no file name of its own: the name comes
            // from the sync-script template. Example: "C:\out\sync.sql" keeps "sync.sql", while
            // "C:\out\sync" gets the template-generated name.
            if (!string.IsNullOrEmpty(fullFilePath))
            {
                FileInfo fi = new FileInfo(fullFilePath);
                folder = fi.DirectoryName;
                if (string.IsNullOrEmpty(fi.Extension))
                {
                    // TagsHelper is a shared instance, so its Template is switched to the
                    // sync-script template before GetSyncScriptName reads it.
                    TagsHelper.Instance.Template = GuiOptions.Instance.ExportTemplateMapper["Synchronization script"]; 
                    fileName = TagsHelper.Instance.GetSyncScriptName();
                }
                else
                {
                    fileName = fi.Name;
                }
            }

            folder = GuiOptions.Instance.DefaultExportPath;

            edtFolderCreateSyncScript.Text = edtSyncNowFolder.Text = folder;
            edtFileNameCreateSyncScript.Text = edtSyncNow.Text = fileName;
            // Normalizes the extension after the name is in place; this depends on the lookup
            // selection set above, because IsSynchronizeNow decides which editor is read.
            ApplyCorrectExt();

            chkRecompareAfterSync.Checked = wi.AutoRecompare;

            axTransactionAndBackup.LoadOptions();
            axCommentsAndLabel.LoadOptions(wi);
            outputNet.LoadOptions(Commons.CurrentProject.Options);
            // Taken only after the lookup and every sub-control are loaded, because it depends on
            // the selected action.
            m_needBackupDatabasePreviousValue = NeedBackupDatabaseCurrent;
            if (AllowPreSyncOptionsSection)
            {
                // File-based destinations load the pre-sync detail panel from the wizard options;
                // other destinations load it from the project options.
                if (IsDestinationScriptFolder || IsDestinationSourceControl)
                {
                    axPreSyncOptionsDetailed1.LoadOptions(wi);
                }
                else
                {                    
                    axPreSyncOptionsDetailed1.LoadOptions(Commons.CurrentProject.Options);
                }
            }
        }

        /// <summary>
        /// Load default options into interface
        /// </summary>
        public void LoadDefaultOptions()
        {
            // Display maps to the create-script row with the editor radio checked.
            CurrentOutputAction = SynchronizationWizardOptions.OutputAction.Display;

            chkSaveToSyncNow.Checked = false;
            edtFolderCreateSyncScript.Text = edtSyncNowFolder.Text = string.Empty;

            if (AllowPreSyncOptionsSection)
            {
                axPreSyncOptionsDetailed1.LoadOptions(Commons.CurrentProject.Options);
            }

            if (AllowTransactionAndBackupSection)
            {
                axTransactionAndBackup.LoadDefaultOptions();
            }

            // Recompare after synchronization defaults to on.
            chkRecompareAfterSync.Checked = true;
        }

        /// <summary>
        /// Control etension file for sql
        /// </summary>
        protected void ApplyCorrectExt()
        {
            string sqlext = ".sql";
            string name;
            // Reads whichever editor matches the selection and then writes the result to both
            // editors.
            if (!IsSynchronizeNow)
            {
                name = edtFileNameCreateSyncScript.Text;
            }
            else
            {
                name = edtSyncNow.Text;
            }

            // Name doesn't have ext
            if (name.EndsWith(".vbs", StringComparison.OrdinalIgnoreCase) ||
                name.EndsWith(".sql", StringComparison.OrdinalIgnoreCase) ||
                !(name.Contains(".")))
            {
                if (!name.EndsWith(sqlext, StringComparison.OrdinalIgnoreCase))
                {
                    try
                    {
                        name = System.IO.Path.ChangeExtension(name, sqlext);
                    }
                    catch (ArgumentException ae)
                    {
                        // Invalid path characters leave the name unchanged; the exception is only
                        // logged.
                        Logger.Exception(ae);
                        // Invalid chars in path
                    }
                }
            }
            edtFileNameCreateSyncScript.Text = edtSyncNow.Text = name;
        }

        /// <summary>
        /// Check correctness of data in textboxes
        /// </summary>
        /// <returns>Data correctness</returns>
        public bool CheckCorrectness()
        {
            // Becomes true only when a file will be written: the write radio in create-script
            // mode, or the save-copy box in run-now mode. Otherwise the path checks at the end are
            // skipped and the method returns true.
            bool isValidFile = false;

            // An unsupported destination fails here, and so does a .NET action without the pro
            // edition; neither case shows a message.
            if (!IsDestinationDatasourceSupported)
            {
                return false;
            }

            if (!Core.IsProVersion)
            {
                if (IsCSharpSolution || 
                    IsNetExecutable)
                {
                    return false;
                }
            }

            string filePath = string.Empty;
            if (!IsSynchronizeNow)
            {
                // Folder, name and name validity are checked only when writing to a file; the path
                // is built either way but is used only when isValidFile is set.
                if (rbtWrite.Checked)
                {
                    isValidFile = true;
                    if (string.IsNullOrEmpty(edtFolderCreateSyncScript.Text))
                    {
                        MetroMessage.Warning(this, GuiStrings.PleaseEnterSyncScriptFolder, MessageBoxButtons.OK);
                        return false;
                    }

                    if (string.IsNullOrEmpty(edtFileNameCreateSyncScript.Text))
                    {
                        MetroMessage.Info(this, strings.ChooseFileNamePlease);
                        return false;
                    }

                    if (!Commons.IsCorrectFileName(edtFileNameCreateSyncScript.Text))
                    {
                        MetroMessage.Info(this, strings.ChooseCorrectFileNamePlease);
                        return false;
                    }

                    // set file extension if is missing
                    try
                    {
                        string extension = Path.GetExtension(edtFileNameCreateSyncScript.Text);
                        if (string.IsNullOrEmpty(extension))
                        {
                            // ChangeExtension adds the dot itself. "sync" becomes "sync.sql", and
                            // so does "sync.", because GetExtension returns empty for a trailing
                            // dot.
                            edtFileNameCreateSyncScript.Text = Path.ChangeExtension(edtFileNameCreateSyncScript.Text, "sql");
                        }
                    }
                    catch (ArgumentException ae)
                    {
                        Logger.Exception(ae);
                        // Wrong characters. Save will fail and user will be notified
                        // User is notified with save messages. No need to notify again
                    }
                }

                // Plain concatenation, so a folder ending in the separator gives it doubled, which
                // FileInfo accepts.
                filePath = edtFolderCreateSyncScript.Text + Path.DirectorySeparatorChar + edtFileNameCreateSyncScript.Text;
            }
            else
            {   
                // if destination is script folder, need to check is snapshot path correct
                if (IsDestinationScriptFolder &&
                    axPreSyncOptionsDetailed1.BackupScriptsBeforeSync)
                {
                    // Applies when a script-folder destination backs up its scripts first: the
                    // backup path must be non-empty, must have a resolvable directory, and that
                    // directory must be writeable. Each failure shows its own message.
                    if (string.IsNullOrEmpty(axPreSyncOptionsDetailed1.BackupScriptsBeforeSyncFilePath))
                    {
                        MetroMessage.Info(this, GuiStrings.ChooseSnapshotPath);
                        return false;
                    }

                    string snapshotPath;
                    try
                    {
                        snapshotPath = System.IO.Path.GetDirectoryName(axPreSyncOptionsDetailed1.BackupScriptsBeforeSyncFilePath);
                    }
                    catch (Exception ex)
                    {
                        MetroMessage.Info(this,
                            string.Format(CultureInfo.InvariantCulture, GuiStrings.CannotCreateSnapshot, ex.Message));
                        return false;
                    }

                    // GetDirectoryName returns null for a root path such as "C:\", which is
                    // reported as an inaccessible path.
                    if (snapshotPath == null ||
                        !Prerequisite.IsFolderWriteable(snapshotPath))
                    {
                        MetroMessage.Info(this,
                            string.Format(CultureInfo.InvariantCulture, GuiStrings.CannotCreateSnapshot,
                                strings.CannotAccessToPath + axPreSyncOptionsDetailed1.BackupScriptsBeforeSyncFilePath));
                        return false;
                    }
                }

                // Only the save-copy box makes the path checks at the end run in run-now mode.
                if (chkSaveToSyncNow.Checked)
                {
                    isValidFile = true;
                    if (string.IsNullOrEmpty(edtSyncNow.Text))
                    {
                        MetroMessage.Info(this, strings.ChooseFileNamePlease);
                        return false;
                    }
                }

                // set file extension if is missing
                try
                {
                    string extension = Path.GetExtension(edtSyncNow.Text);
                    if (string.IsNullOrEmpty(extension))
                    {
                        // Writing the create-script editor also updates edtSyncNow through the
                        // mirror handlers, so the run-now name gets the extension too.
                        edtFileNameCreateSyncScript.Text = Path.ChangeExtension(edtSyncNow.Text, "sql");
                    }
                }
                catch (ArgumentException)
                {
                    // Wrong characters. Save will fail and user will be notified
                    // User is notified with save messages. No need to notify again
                }

                // Example: folder "C:\out" and name "sync.sql" give "C:\out\sync.sql"; an empty
                // folder gives "\sync.sql".
                filePath = edtSyncNowFolder.Text + Path.DirectorySeparatorChar + edtSyncNow.Text;
            }

            if (isValidFile)
            {
                if (string.IsNullOrEmpty(filePath))
                {
                    MetroMessage.Info(this, strings.ChooseFilePathPlease);
                    return false;
                }

                if (!(Commons.IsPathValid(filePath)))
                {
                    MetroMessage.Info(this, String.Format(GuiStrings.SynchronizationScriptFolderNotAvailable, filePath));
                    return false;
                }

                try
                {
                    // Directory is null only for a path with no parent. A missing directory on an
                    // existing root brings up a Yes/No prompt to create it.
                    FileInfo fi = new FileInfo(filePath);
                    if (fi.Directory == null || !fi.Directory.Exists)
                    {
                        if (fi.Directory == null)
                        {
                            MetroMessage.Warning(this,
                                                  String.Format(GuiStrings.SynchronizationScriptFolderNotAvailable,
                                                                filePath), MessageBoxButtons.OK);
                            return false;
                        }
                        // A missing root, such as a drive letter that does not exist, cannot be
                        // created, so it is reported instead of offered for creation.
                        if (!fi.Directory.Root.Exists)
                        {
                            MetroMessage.Warning(this,
                                                  String.Format(
                                                      GuiStrings.SynchronizationScriptFolderNotAvailable,
                                                      fi.DirectoryName),
                                                  MessageBoxButtons.OK);
                            return false;
                        }

                        // If the user answers No, the append below throws
                        // DirectoryNotFoundException and the method fails through the first catch.
                        string dirNotExist = String.Format(GuiStrings.DirectoryNotExist, fi.DirectoryName);

                        // Ask if the user wants to create the missing directory
                        if (DialogResult.Yes == MetroMessage.Question(this, dirNotExist, MessageBoxButtons.YesNo))
                            fi.Directory.Create();
                    }

                    // Whether the file existed is captured before the probe, because AppendAllText
                    // creates a missing file.
                    bool ex = fi.Exists;

                    // check if the file is created
                    File.AppendAllText(fi.FullName, string.Empty);

                    // delete the file if the file did not exist before
                    if (!ex)
                        fi.Delete();

                    // The file could be opened for appending. An existing file keeps its content,
                    // since only an empty string was appended.
                    return true;
                }
                catch (DirectoryNotFoundException ex)
                {
                    MetroMessage.Warning(this,
                                          String.Format(GuiStrings.SynchronizationScriptFolderNotAvailable, ex.Message),
                                          MessageBoxButtons.OK);
                    return false;
                }
                catch (Exception ex)
                {
                    // Any other failure, such as access being denied during the probe, shows the
                    // exception's message.
                    MetroMessage.Warning(this, ex.Message, MessageBoxButtons.OK);
                    return false;
                }
            }
            else
            {
                // Nothing will be written, so no path check is needed.
                return true;
            }
        }

        public SynchronizationWizardOptions.OutputAction CurrentOutputAction
        {
            get
            {
                // The two .NET rows map directly; every other row falls through to the radio pair
                // or to Execute.
                if (cmbOutputActions.EditValue != null && cmbOutputActions.EditValue != null)
                {
                    int dialog = Convert.ToInt32(cmbOutputActions.EditValue, CultureInfo.InvariantCulture);

                    if (dialog == (int)OutputActionType.CSharp)
                    {
                        return SynchronizationWizardOptions.OutputAction.CSharp;
                    }

                    if (dialog == (int)OutputActionType.NetExecutable)
                    {
                        return SynchronizationWizardOptions.OutputAction.NetExecutable;
                    }
                }

                // On the create-script row, the write radio gives Write and the display radio
                // gives Display. Any of the three destination-specific rows gives Execute. A null
                // EditValue also lands in the radio branch, because IsSynchronizeNow is then
                // false; with neither radio checked the result is Write.
                if (!IsSynchronizeNow)
                {
                    if (rbtWrite.Checked)
                        return SynchronizationWizardOptions.OutputAction.Write;
                    else if (rbtDisplay.Checked)
                        return SynchronizationWizardOptions.OutputAction.Display;
                }
                else
                {
                    return SynchronizationWizardOptions.OutputAction.Execute;
                }

                return SynchronizationWizardOptions.OutputAction.Write;
            }
            set
            {
                // Rows are selected by their OutputActionType value: the list from
                // FillOutputActionTypes has a synchronize row only for some destinations.
                switch (value)
                {
                    case SynchronizationWizardOptions.OutputAction.CSharp:
                        cmbOutputActions.EditValue = (int)OutputActionType.CSharp;
                        // The C# case also checks the display radio; the NetExecutable case leaves
                        // the radio pair as it was.
                        rbtDisplay.Checked = true;
                        break;
                    case SynchronizationWizardOptions.OutputAction.NetExecutable:
                        cmbOutputActions.EditValue = (int)OutputActionType.NetExecutable;
                        break;
                    case SynchronizationWizardOptions.OutputAction.Display:
                        cmbOutputActions.EditValue = (int)OutputActionType.CreateSyncScript;
                        rbtDisplay.Checked = true;
                        break;
                    case SynchronizationWizardOptions.OutputAction.Write:
                        cmbOutputActions.EditValue = (int)OutputActionType.CreateSyncScript;
                        rbtWrite.Checked = true;
                        break;
                    case SynchronizationWizardOptions.OutputAction.Execute:
                    // Any other value selects row 1, the destination-specific synchronize action,
                    // when the list has one (it follows the create-script row).
                    default:
                        // Example: for a database destination, Execute selects row 1, the
                        // SynchronizeNow row. For a Snapshot destination IsSyncPossible is false,
                        // so row 0, the create-script row, is chosen.
                        cmbOutputActions.ItemIndex = IsSyncPossible ? 1 : 0;
                        break;
                }
            }
        }

        /// <summary>
        /// Save data from textboxes in SynchronizationWizardOptions
        /// </summary>
        /// <param name="wi">SynchronizationWizardOptions to save</param>
        public void SaveOptions(SynchronizationWizardOptions wi)
        {
            if (DesignMode)
            {
                return;
            }

            wi.CurrentOutputAction = CurrentOutputAction;

            // The stored path comes from the editor pair that matches the selected action; the
            // mirror handlers keep both pairs holding the same text.
            if (!IsSynchronizeNow)
            {
                // With an empty folder the stored path becomes the separator followed by the name.
                wi.ScriptPath = edtFolderCreateSyncScript.Text + Path.DirectorySeparatorChar +
                edtFileNameCreateSyncScript.Text;
            }
            else
            {
                wi.ScriptPath = edtSyncNowFolder.Text + Path.DirectorySeparatorChar +
               edtSyncNow.Text;
            }

            // The save-copy flag is stored for every action, not only for run-now.
            wi.SaveScript = chkSaveToSyncNow.Checked;

            // save to gui options
            GuiOptions.Instance.IsAutoRecompare = wi.AutoRecompare = chkRecompareAfterSync.Checked;

            if (AllowTransactionAndBackupSection)
            {
                axTransactionAndBackup.SaveOptions();
            }


            axCommentsAndLabel.SaveOptions(wi);

            // Pre-sync details are saved only when the destination is a script folder.
            if (AllowPreSyncOptionsSection && IsDestinationScriptFolder)
            {
                axPreSyncOptionsDetailed1.SaveOptions();
            }

            // open synchronization script folder
            wi.OpenScriptFolderAfterSynchronization = chkOpenScriptFolder.Checked;

            // The .NET output settings go into the shared project options, not into wi.
            outputNet.SaveOptions(Commons.CurrentProject.Options);

            // setting IsSynchronizeNow to Translator
            BatchModelTranslator.Instance.IsSynchronizeNow = IsSynchronizeNow;
        }

        /// <summary>
        /// Check is backup database needed
        /// </summary>
        /// <returns>True if backup database needed, false otherwise</returns>
        private bool NeedBackupDatabaseCurrent
        {
            get
            {
                // True only for a run-now action against a plain database: file-based destinations
                // and the two DbVersion values of IsDestinationAzure are excluded.
                bool isDestinationScriptFolderOrSourceControl = (IsDestinationSourceControl || IsDestinationScriptFolder || IsDestinationAzure);
                return !isDestinationScriptFolderOrSourceControl && IsSynchronizeNow;
            }
        }

        /// <summary>
        /// Is net executable
        /// </summary>
        internal bool IsNetExecutable
        {
            get
            {
                // Each of these Is... properties converts EditValue to int and compares it with
                // one OutputActionType; a null EditValue means no row is selected and gives false.
                if (cmbOutputActions.EditValue != null)
                {
                    int dialog = Convert.ToInt32(cmbOutputActions.EditValue, CultureInfo.InvariantCulture);

                    if (dialog == (int)OutputActionType.NetExecutable)
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        /// <summary>
        /// Is C# solution
        /// </summary>
        internal bool IsCSharpSolution
        {
            get
            {
                if (cmbOutputActions.EditValue != null)
                {
                    int dialog = Convert.ToInt32(cmbOutputActions.EditValue, CultureInfo.InvariantCulture);

                    if (dialog == (int)OutputActionType.CSharp)
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        /// <summary>
        /// Is synchronize selected
        /// </summary>
        internal bool IsSynchronizeNow
        {
            get
            {
                if (cmbOutputActions.EditValue != null)
                {

                    int dialog = Convert.ToInt32(cmbOutputActions.EditValue, CultureInfo.InvariantCulture);

                    // All three destination-specific rows count as run-now, so this also covers
                    // updating a script folder or files on source control.
                    if (dialog == (int)OutputActionType.SynchronizeNow ||
                        dialog == (int)OutputActionType.UpdateFilesOnSourceControl ||
                        dialog == (int)OutputActionType.UpdateScriptFolder)
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        /// <summary>
        /// Check if CreateScript is chosen
        /// </summary>
        private bool IsCreateSyncScript
        {
            get
            {
                if (cmbOutputActions.EditValue != null)
                {
                    int dialog = Convert.ToInt32(cmbOutputActions.EditValue, CultureInfo.InvariantCulture);

                    if (dialog == (int)OutputActionType.CreateSyncScript)
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        /// <summary>
        /// Check if UpdateSchriptFolder is chosen
        /// </summary>
        private bool IsUpdateScriptFolder
        {
            get
            {
                if (cmbOutputActions.EditValue != null)
                {
                    int dialog = Convert.ToInt32(cmbOutputActions.EditValue, CultureInfo.InvariantCulture);

                    if (dialog == (int)OutputActionType.UpdateScriptFolder)
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        /// <summary>
        /// Check if UpdateFileOnSourceControl is chosen
        /// </summary>
        private bool IsUpdateSourceControl
        {
            get
            {
                if (cmbOutputActions.EditValue != null)
                {
                    int dialog = Convert.ToInt32(cmbOutputActions.EditValue, CultureInfo.InvariantCulture);

                    if (dialog == (int)OutputActionType.UpdateFilesOnSourceControl)
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        /// <summary>
        /// Check inteface for visibility and enabling/disabling components on it
        /// </summary>
        public void CheckInterface()
        {
            // A run-now selection that the destination cannot perform is forced back to
            // create-script with the editor radio, before any visibility is computed from the
            // selection.
            if (IsSynchronizeNow && !IsSyncPossible)
            {
                cmbOutputActions.EditValue = (int)OutputActionType.CreateSyncScript;
                rbtDisplay.Checked = true;
            }

            gbxCreateSyncScript.Visible = gbxCreateSyncScript.Enabled = IsCreateSyncScript;

            // The run-now file box appears only for a database run-now. The script-folder row
            // shows gbxScriptFolder instead, and the source-control row shows axCommentsAndLabel.
            gbxSyncNow.Visible = gbxSyncNow.Enabled = !IsPossibleOnlySync && IsSynchronizeNow;

            gbxScriptFolder.Visible = gbxScriptFolder.Enabled = IsUpdateScriptFolder;

            gbxRecompareAfterSync.Visible = gbxRecompareAfterSync.Enabled = IsSynchronizeNow;

            // Refreshes the editor caption from GuiOptions each time the layout is rechecked.
            CheckEditorAndTypeIt();

            // The label info tip appears only when running against source control and the
            // destination has a non-empty Label.
            if (IsDestinationSourceControl && !string.IsNullOrEmpty(Commons.CurrentProject.DestinationDatabase.DatabaseInfo.Label) && IsSynchronizeNow)
            {
                axSyncLabel.Visible = true;
            }
            else
            {
                axSyncLabel.Visible = false;
            }

            DiffDatabaseInfo dbInfo = Commons.CurrentProject.DestinationDatabase.DatabaseInfo;

            bool isDestinationScriptFolderOrSourceControl = (IsDestinationSourceControl || IsDestinationScriptFolder);
            bool isDestinationAzure = IsDestinationAzure;
            // IsAmazonRds is consulted only for database destinations.
            bool isDestinationRdsAmazoned = dbInfo.DiffSourceType == DiffDataSourceType.Database && Commons.CurrentProject.DestinationDatabase.IsAmazonRds;
            // Transaction and backup options need a run-now against a plain database that is
            // neither one of the IsDestinationAzure versions nor flagged IsAmazonRds, and the
            // section must be allowed.
            axTransactionAndBackup.Visible =
                axTransactionAndBackup.Enabled =
                !isDestinationScriptFolderOrSourceControl &&
                IsSynchronizeNow &&
                !isDestinationAzure &&
                !isDestinationRdsAmazoned &&
                AllowTransactionAndBackupSection;
            axPreSyncOptions.Visible =
                axPreSyncOptions.Enabled =
                !isDestinationScriptFolderOrSourceControl &&
                IsSynchronizeNow &&
                AllowPreSyncOptionsSection;

            axCommentsAndLabel.Visible = IsUpdateSourceControl;
            // Label entry is enabled from the destination's IsNative flag, while the section's
            // visibility depends only on the source-control row.
            axCommentsAndLabel.IsLabelAvailable = dbInfo.IsNative;
            
            // The .NET rows swap the recompare box for the outputNet panel, which receives the
            // resolved OutputAction so it can lay itself out.
            if (IsNetExecutable || IsCSharpSolution)
			{
				outputNet.Enabled = outputNet.Visible = true;
                outputNet.CheckInterface(this.CurrentOutputAction);
                gbxRecompareAfterSync.Visible = gbxRecompareAfterSync.Enabled = false;
   			}
			else
			{
				outputNet.Visible = outputNet.Enabled = false;
                gbxRecompareAfterSync.Visible = gbxRecompareAfterSync.Enabled = true;
			}
			
            // Every section is docked to the top, and docking follows z-order. Calling
            // BringToFront in this sequence leaves transaction/backup, pre-sync and recompare as
            // the last three sections, in that order.
            if (gbxSyncNow.Visible == true)
            {
                axTransactionAndBackup.BringToFront();
                axPreSyncOptions.BringToFront();
                gbxRecompareAfterSync.BringToFront();
            }
        }

        /// <summary>
        /// Check if folder is empty
        /// </summary>
        /// <param name="folder">Folder path</param>
        /// <returns>True if folder is empty, false otherwise</returns>
        internal bool IsScriptFolderEmpty(string folder)
        {
            // Returns false without touching the disk unless the script-folder row is selected. An
            // empty folder has no subdirectories and no files; a missing folder makes
            // GetDirectories throw DirectoryNotFoundException, which is not caught here.
            if (!IsUpdateScriptFolder)
                return false;

            DirectoryInfo di = new DirectoryInfo(folder);

            DirectoryInfo[] dirs = di.GetDirectories();

            FileInfo[] info = di.GetFiles();

            return ((dirs.Length < 1) && (info.Length < 1));
        }

        #region Event handlers

        private void Ax_CheckedChanged(object sender, EventArgs e)
        {
            // Shared by both radios and the save-copy box, so any toggle re-runs the layout.
            CheckInterface();
        }

        /// <summary>
        /// Select directory
        /// </summary>
        /// <param name="dirPath">Directory path</param>
        public string SelectDirectory(string dirPath)
        {
            // The dialog opens at dirPath and returns the chosen folder, or null when cancelled,
            // which the browse handlers ignore.
            using (DevExpress.XtraEditors.XtraFolderBrowserDialog dialog = new XtraFolderBrowserDialog())
            {
                dialog.SelectedPath = dirPath;
                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    return dialog.SelectedPath;
                }
            }

            return null;
        }

        /// <summary>
        /// Backup options changed happened
        /// </summary>
        void axTransactionAndBackup_OptionsChanged()
        {
            // Re-raises the child's OptionsChanged as BackupOptionsChanged, but only when
            // something has subscribed.
            if (BackupOptionsChanged != null)
            {
                BackupOptionsChanged();
            }
        }

        private void edtFolderCreateSyncScript_TextChanged(object sender, EventArgs e)
        {
            // These four handlers mirror the create-script and run-now editors into each other.
            // Setting an editor to the text it already holds raises no further change, which keeps
            // the mirroring from looping.
            edtSyncNowFolder.Text = edtFolderCreateSyncScript.Text;
        }

        private void edtFileNameCreateSyncScript_TextChanged(object sender, EventArgs e)
        {
            edtSyncNow.Text = edtFileNameCreateSyncScript.Text;
        }

        private void edtSyncNowFolder_TextChanged(object sender, EventArgs e)
        {
            edtFolderCreateSyncScript.Text = edtSyncNowFolder.Text;
        }

        private void edtSyncNow_TextChanged(object sender, EventArgs e)
        {
            edtFileNameCreateSyncScript.Text = edtSyncNow.Text;
        }

        protected virtual void edtFolderCreateSyncScript_ButtonClick(object sender, ButtonPressedEventArgs e)
        {
            string newSolutionFolder = SelectDirectory(m_folder);
            if (!String.IsNullOrEmpty(newSolutionFolder))
            {
                edtFolderCreateSyncScript.Text = newSolutionFolder;
                // Example: picking "C:\Scripts\Out" stores "C:\Scripts", so the next browse opens
                // one level up.
                m_folder = System.IO.Path.GetDirectoryName(newSolutionFolder);
            }
        }

        protected virtual void edtEditorType_ButtonClick(object sender, ButtonPressedEventArgs e)
        {
            using (OptionsForm of = new OptionsForm())
            {
                // The wait cursor stays on through the options dialog and the refresh, and is
                // reset after the dialog is disposed.
                Cursor = Cursors.WaitCursor;

                if (of.ShowDialogInOutputStep(this) == DialogResult.OK)
                {
                    // After OK, the caption and the script extension are refreshed, because the
                    // caption is built from GuiOptions.Instance.CurrentEditorType.
                    CheckEditorAndTypeIt();

                    ApplyCorrectExt();
                }
            }

            Cursor = Cursors.Default;
        }

        protected virtual void edtSyncNowFolder_ButtonClick(object sender, ButtonPressedEventArgs e)
        {
            string newSolutionFolder = SelectDirectory(m_folder);
            if (!String.IsNullOrEmpty(newSolutionFolder))
            {
                edtSyncNowFolder.Text = newSolutionFolder;
                m_folder = System.IO.Path.GetDirectoryName(newSolutionFolder);
            }
        }

        protected void CheckEditorAndTypeIt()
        {
            // An editor type without a case leaves the caption unchanged, which at first is the
            // designer's default text.
            switch  (GuiOptions.Instance.CurrentEditorType)
            {
                case EditorType.Integrated:
                    edtEditorType.Text = "Integrated editor";
                    break;
                case EditorType.External:
                    edtEditorType.Text = "External editor";
                    break;
                case EditorType.SSMS_2005:
                    edtEditorType.Text = "SQL Server Management Studio 2005";
                    break;
                case EditorType.SSMS_2008:
                    edtEditorType.Text = "SQL Server Management Studio 2008";
                    break;
                case EditorType.SSMS_2012:
                    edtEditorType.Text = "SQL Server Management Studio 2012";
                    break;
                case EditorType.SSMS_2014:
                    edtEditorType.Text = "SQL Server Management Studio 2014";
                    break;
                case EditorType.SSMS_2016:
                    edtEditorType.Text = "SQL Server Management Studio 2016";
                    break;
                case EditorType.SSMS_2017:
                    edtEditorType.Text = "SQL Server Management Studio 17";
                    break;
                case EditorType.SSMS_2019:
                    edtEditorType.Text = "SQL Server Management Studio 18";
                    break;                    
            }
        }
        #endregion

        #region Dispose

        /// <summary>
        /// Release of resources
        /// </summary>
        /// <param name="disposing">True to release both managed and unmanaged resources; false to release only unmanaged resources.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        #endregion

        #endregion

        #region Component Designer generated code

        private DevExpress.XtraEditors.GroupControl gbxPage;
        private DevExpress.XtraEditors.GroupControl gbxCreateSyncScript;
        /// <summary>
        /// rbtWrite and rbtDisplay share RadioGroupIndex 0, so checking one unchecks the other;
        /// CurrentOutputAction uses them to tell Write from Display.
        /// </summary>
        private DevExpress.XtraEditors.CheckEdit rbtWrite;
        private DevExpress.XtraEditors.CheckEdit rbtDisplay;
        private DevExpress.XtraEditors.ButtonEdit edtEditorType;
        private AxTransactionAndBackup axTransactionAndBackup;
        private DevExpress.XtraEditors.LabelControl lblSaveTo;
        private AxCommentsAndLabel axCommentsAndLabel;
        /// <summary>
        /// Source of every Is... property; its EditValue holds an OutputActionType number.
        /// </summary>
        private DevExpress.XtraEditors.LookUpEdit cmbOutputActions;
        private DevExpress.XtraEditors.LabelControl lblActions;
        private DevExpress.XtraEditors.LabelControl lblFolder;
        protected DevExpress.XtraEditors.ButtonEdit edtFolderCreateSyncScript;
        private DevExpress.XtraEditors.GroupControl gbxRecompareAfterSync;
        private DevExpress.XtraEditors.CheckEdit chkRecompareAfterSync;
        private DevExpress.XtraEditors.GroupControl gbxSyncNow;
        private DevExpress.XtraEditors.CheckEdit chkSaveToSyncNow;
        private DevExpress.XtraEditors.LabelControl lblFolder2;
        protected DevExpress.XtraEditors.ButtonEdit edtSyncNowFolder;
        private DevExpress.XtraEditors.GroupControl gbxScriptFolder;
        private DevExpress.XtraEditors.CheckEdit chkOpenScriptFolder;
        private DevExpress.XtraEditors.LabelControl lblFileName;
        private DevExpress.XtraEditors.TextEdit edtFileNameCreateSyncScript;
        private DevExpress.XtraEditors.LabelControl lblFileName2;
        private DevExpress.XtraEditors.TextEdit edtSyncNow;
        private axInfoTip axSyncLabel;
        private OutputNet outputNet;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private AxMoreSyncOptions axPreSyncOptions;
        /// <summary>
        /// Placed inside gbxScriptFolder, so it is visible only while the script-folder row is
        /// selected.
        /// </summary>
        private axPreSyncOptionsDetailed axPreSyncOptionsDetailed1;

        /// <summary>
        /// Required method for Designer support
        /// </summary>
        private void InitializeComponent()
        {
            this.gbxPage = new DevExpress.XtraEditors.GroupControl();
            this.outputNet = new OutputNet();
            this.gbxRecompareAfterSync = new DevExpress.XtraEditors.GroupControl();
            this.chkRecompareAfterSync = new DevExpress.XtraEditors.CheckEdit();
            this.gbxScriptFolder = new DevExpress.XtraEditors.GroupControl();
            this.chkOpenScriptFolder = new DevExpress.XtraEditors.CheckEdit();
            this.axPreSyncOptionsDetailed1 = new axPreSyncOptionsDetailed();
            this.axCommentsAndLabel = new AxCommentsAndLabel();
            this.axPreSyncOptions = new AxMoreSyncOptions();
            this.axTransactionAndBackup = new AxTransactionAndBackup();
            this.gbxSyncNow = new DevExpress.XtraEditors.GroupControl();
            this.lblFileName2 = new DevExpress.XtraEditors.LabelControl();
            this.edtSyncNow = new DevExpress.XtraEditors.TextEdit();
            this.lblFolder2 = new DevExpress.XtraEditors.LabelControl();
            this.chkSaveToSyncNow = new DevExpress.XtraEditors.CheckEdit();
            this.edtSyncNowFolder = new DevExpress.XtraEditors.ButtonEdit();
            this.gbxCreateSyncScript = new DevExpress.XtraEditors.GroupControl();
            this.lblFileName = new DevExpress.XtraEditors.LabelControl();
            this.edtFileNameCreateSyncScript = new DevExpress.XtraEditors.TextEdit();
            this.lblFolder = new DevExpress.XtraEditors.LabelControl();
            this.edtFolderCreateSyncScript = new DevExpress.XtraEditors.ButtonEdit();
            this.lblSaveTo = new DevExpress.XtraEditors.LabelControl();
            this.rbtWrite = new DevExpress.XtraEditors.CheckEdit();
            this.rbtDisplay = new DevExpress.XtraEditors.CheckEdit();
            this.edtEditorType = new DevExpress.XtraEditors.ButtonEdit();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.axSyncLabel = new axInfoTip();
            this.lblActions = new DevExpress.XtraEditors.LabelControl();
            this.cmbOutputActions = new DevExpress.XtraEditors.LookUpEdit();
            ((System.ComponentModel.ISupportInitialize)(this.gbxPage)).BeginInit();
            this.gbxPage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gbxRecompareAfterSync)).BeginInit();
            this.gbxRecompareAfterSync.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkRecompareAfterSync.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gbxScriptFolder)).BeginInit();
            this.gbxScriptFolder.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkOpenScriptFolder.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gbxSyncNow)).BeginInit();
            this.gbxSyncNow.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.edtSyncNow.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkSaveToSyncNow.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtSyncNowFolder.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gbxCreateSyncScript)).BeginInit();
            this.gbxCreateSyncScript.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.edtFileNameCreateSyncScript.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtFolderCreateSyncScript.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rbtWrite.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rbtDisplay.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtEditorType.Properties)).BeginInit();
            this.tableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cmbOutputActions.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // gbxPage
            // 
            this.gbxPage.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.gbxPage.Controls.Add(this.outputNet);
            this.gbxPage.Controls.Add(this.gbxRecompareAfterSync);
            this.gbxPage.Controls.Add(this.gbxScriptFolder);
            this.gbxPage.Controls.Add(this.axCommentsAndLabel);
            this.gbxPage.Controls.Add(this.axPreSyncOptions);
            this.gbxPage.Controls.Add(this.axTransactionAndBackup);
            this.gbxPage.Controls.Add(this.gbxSyncNow);
            this.gbxPage.Controls.Add(this.gbxCreateSyncScript);
            this.gbxPage.Controls.Add(this.tableLayoutPanel1);
            this.gbxPage.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbxPage.Location = new System.Drawing.Point(0, 0);
            this.gbxPage.Name = "gbxPage";
            this.gbxPage.Padding = new System.Windows.Forms.Padding(0, 10, 10, 0);
            this.gbxPage.Size = new System.Drawing.Size(598, 950);
            this.gbxPage.TabIndex = 0;
            // 
            // outputNet
            // 
            this.outputNet.Dock = System.Windows.Forms.DockStyle.Top;
            this.outputNet.Location = new System.Drawing.Point(0, 697);
            this.outputNet.Name = "outputNet";
            this.outputNet.Size = new System.Drawing.Size(588, 193);
            this.outputNet.TabIndex = 8;
            // 
            // gbxRecompareAfterSync
            // 
            this.gbxRecompareAfterSync.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.gbxRecompareAfterSync.Appearance.Options.UseBackColor = true;
            this.gbxRecompareAfterSync.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.gbxRecompareAfterSync.Controls.Add(this.chkRecompareAfterSync);
            this.gbxRecompareAfterSync.Dock = System.Windows.Forms.DockStyle.Top;
            this.gbxRecompareAfterSync.Location = new System.Drawing.Point(0, 666);
            this.gbxRecompareAfterSync.Name = "gbxRecompareAfterSync";
            this.gbxRecompareAfterSync.Size = new System.Drawing.Size(588, 31);
            this.gbxRecompareAfterSync.TabIndex = 7;
            this.gbxRecompareAfterSync.Visible = false;
            // 
            // chkRecompareAfterSync
            // 
            this.chkRecompareAfterSync.Location = new System.Drawing.Point(5, 7);
            this.chkRecompareAfterSync.Name = "chkRecompareAfterSync";
            this.chkRecompareAfterSync.Properties.AutoWidth = true;
            this.chkRecompareAfterSync.Properties.Caption = "Recompare after synchronization";
            this.chkRecompareAfterSync.Size = new System.Drawing.Size(181, 19);
            this.chkRecompareAfterSync.TabIndex = 2;
            // 
            // gbxScriptFolder
            // 
            this.gbxScriptFolder.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.gbxScriptFolder.Appearance.Options.UseBackColor = true;
            this.gbxScriptFolder.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.gbxScriptFolder.Controls.Add(this.chkOpenScriptFolder);
            this.gbxScriptFolder.Controls.Add(this.axPreSyncOptionsDetailed1);
            this.gbxScriptFolder.Dock = System.Windows.Forms.DockStyle.Top;
            this.gbxScriptFolder.Location = new System.Drawing.Point(0, 563);
            this.gbxScriptFolder.Name = "gbxScriptFolder";
            this.gbxScriptFolder.Size = new System.Drawing.Size(588, 103);
            this.gbxScriptFolder.TabIndex = 7;
            // 
            // chkOpenScriptFolder
            // 
            this.chkOpenScriptFolder.Location = new System.Drawing.Point(6, 86);
            this.chkOpenScriptFolder.Margin = new System.Windows.Forms.Padding(14, 3, 3, 3);
            this.chkOpenScriptFolder.Name = "chkOpenScriptFolder";
            this.chkOpenScriptFolder.Properties.AutoWidth = true;
            this.chkOpenScriptFolder.Properties.Caption = "Open script folder after synchronization";
            this.chkOpenScriptFolder.Size = new System.Drawing.Size(213, 19);
            this.chkOpenScriptFolder.TabIndex = 9;
            // 
            // axPreSyncOptionsDetailed1
            // 
            this.axPreSyncOptionsDetailed1.BackupScriptsBeforeSync = false;
            this.axPreSyncOptionsDetailed1.BackupScriptsBeforeSyncFilePath = null;
            this.axPreSyncOptionsDetailed1.Dock = System.Windows.Forms.DockStyle.Top;
            this.axPreSyncOptionsDetailed1.Location = new System.Drawing.Point(0, 0);
            this.axPreSyncOptionsDetailed1.Margin = new System.Windows.Forms.Padding(0, 3, 3, 3);
            this.axPreSyncOptionsDetailed1.Name = "axPreSyncOptionsDetailed1";
            this.axPreSyncOptionsDetailed1.Size = new System.Drawing.Size(588, 83);
            this.axPreSyncOptionsDetailed1.TabIndex = 2;
            // 
            // axCommentsAndLabel
            // 
            this.axCommentsAndLabel.Dock = System.Windows.Forms.DockStyle.Top;
            this.axCommentsAndLabel.Location = new System.Drawing.Point(0, 398);
            this.axCommentsAndLabel.Name = "axCommentsAndLabel";
            this.axCommentsAndLabel.Padding = new System.Windows.Forms.Padding(3, 0, 0, 1);
            this.axCommentsAndLabel.Size = new System.Drawing.Size(588, 165);
            this.axCommentsAndLabel.TabIndex = 6;
            // 
            // axPreSyncOptions
            // 
            this.axPreSyncOptions.AutoSize = true;
            this.axPreSyncOptions.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.axPreSyncOptions.Dock = System.Windows.Forms.DockStyle.Top;
            this.axPreSyncOptions.Location = new System.Drawing.Point(0, 374);
            this.axPreSyncOptions.Name = "axPreSyncOptions";
            this.axPreSyncOptions.Padding = new System.Windows.Forms.Padding(3, 0, 0, 0);
            this.axPreSyncOptions.Size = new System.Drawing.Size(588, 24);
            this.axPreSyncOptions.TabIndex = 6;
            // 
            // axTransactionAndBackup
            // 
            this.axTransactionAndBackup.Dock = System.Windows.Forms.DockStyle.Top;
            this.axTransactionAndBackup.Location = new System.Drawing.Point(0, 289);
            this.axTransactionAndBackup.Name = "axTransactionAndBackup";
            this.axTransactionAndBackup.Size = new System.Drawing.Size(588, 85);
            this.axTransactionAndBackup.TabIndex = 5;
            // 
            // gbxSyncNow
            // 
            this.gbxSyncNow.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.gbxSyncNow.Appearance.Options.UseBackColor = true;
            this.gbxSyncNow.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.gbxSyncNow.Controls.Add(this.lblFileName2);
            this.gbxSyncNow.Controls.Add(this.edtSyncNow);
            this.gbxSyncNow.Controls.Add(this.lblFolder2);
            this.gbxSyncNow.Controls.Add(this.chkSaveToSyncNow);
            this.gbxSyncNow.Controls.Add(this.edtSyncNowFolder);
            this.gbxSyncNow.Dock = System.Windows.Forms.DockStyle.Top;
            this.gbxSyncNow.Location = new System.Drawing.Point(0, 196);
            this.gbxSyncNow.Name = "gbxSyncNow";
            this.gbxSyncNow.Size = new System.Drawing.Size(588, 93);
            this.gbxSyncNow.TabIndex = 2;
            this.gbxSyncNow.Visible = false;
            // 
            // lblFileName2
            // 
            this.lblFileName2.Location = new System.Drawing.Point(23, 64);
            this.lblFileName2.Name = "lblFileName2";
            this.lblFileName2.Size = new System.Drawing.Size(49, 13);
            this.lblFileName2.TabIndex = 13;
            this.lblFileName2.Text = "File name:";
            // 
            // edtSyncNow
            // 
            this.edtSyncNow.Location = new System.Drawing.Point(90, 61);
            this.edtSyncNow.Name = "edtSyncNow";
            this.edtSyncNow.Size = new System.Drawing.Size(365, 20);
            this.edtSyncNow.TabIndex = 12;
            this.edtSyncNow.TextChanged += new System.EventHandler(this.edtSyncNow_TextChanged);
            // 
            // lblFolder2
            // 
            this.lblFolder2.Location = new System.Drawing.Point(23, 36);
            this.lblFolder2.Name = "lblFolder2";
            this.lblFolder2.Size = new System.Drawing.Size(34, 13);
            this.lblFolder2.TabIndex = 11;
            this.lblFolder2.Text = "Folder:";
            // 
            // chkSaveToSyncNow
            // 
            this.chkSaveToSyncNow.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.chkSaveToSyncNow.Location = new System.Drawing.Point(5, 4);
            this.chkSaveToSyncNow.Name = "chkSaveToSyncNow";
            this.chkSaveToSyncNow.Properties.AutoWidth = true;
            this.chkSaveToSyncNow.Properties.Caption = "Save a copy of the synchronization script";
            this.chkSaveToSyncNow.Size = new System.Drawing.Size(220, 19);
            this.chkSaveToSyncNow.TabIndex = 1;
            this.chkSaveToSyncNow.CheckedChanged += new System.EventHandler(this.Ax_CheckedChanged);
            // 
            // edtSyncNowFolder
            // 
            this.edtSyncNowFolder.Location = new System.Drawing.Point(90, 33);
            this.edtSyncNowFolder.Name = "edtSyncNowFolder";
            this.edtSyncNowFolder.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Glyph)});
            this.edtSyncNowFolder.Size = new System.Drawing.Size(365, 20);
            this.edtSyncNowFolder.TabIndex = 2;
            this.edtSyncNowFolder.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.edtSyncNowFolder_ButtonClick);
            this.edtSyncNowFolder.TextChanged += new System.EventHandler(this.edtSyncNowFolder_TextChanged);
            // 
            // gbxCreateSyncScript
            // 
            this.gbxCreateSyncScript.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.gbxCreateSyncScript.Appearance.Options.UseBackColor = true;
            this.gbxCreateSyncScript.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.gbxCreateSyncScript.Controls.Add(this.lblFileName);
            this.gbxCreateSyncScript.Controls.Add(this.edtFileNameCreateSyncScript);
            this.gbxCreateSyncScript.Controls.Add(this.lblFolder);
            this.gbxCreateSyncScript.Controls.Add(this.edtFolderCreateSyncScript);
            this.gbxCreateSyncScript.Controls.Add(this.lblSaveTo);
            this.gbxCreateSyncScript.Controls.Add(this.rbtWrite);
            this.gbxCreateSyncScript.Controls.Add(this.rbtDisplay);
            this.gbxCreateSyncScript.Controls.Add(this.edtEditorType);
            this.gbxCreateSyncScript.Dock = System.Windows.Forms.DockStyle.Top;
            this.gbxCreateSyncScript.Location = new System.Drawing.Point(0, 47);
            this.gbxCreateSyncScript.Name = "gbxCreateSyncScript";
            this.gbxCreateSyncScript.Size = new System.Drawing.Size(588, 149);
            this.gbxCreateSyncScript.TabIndex = 2;
            // 
            // lblFileName
            // 
            this.lblFileName.Location = new System.Drawing.Point(23, 63);
            this.lblFileName.Name = "lblFileName";
            this.lblFileName.Size = new System.Drawing.Size(49, 13);
            this.lblFileName.TabIndex = 10;
            this.lblFileName.Text = "File name:";
            // 
            // edtFileNameCreateSyncScript
            // 
            this.edtFileNameCreateSyncScript.Location = new System.Drawing.Point(89, 60);
            this.edtFileNameCreateSyncScript.Name = "edtFileNameCreateSyncScript";
            this.edtFileNameCreateSyncScript.Size = new System.Drawing.Size(366, 20);
            this.edtFileNameCreateSyncScript.TabIndex = 3;
            this.edtFileNameCreateSyncScript.TextChanged += new System.EventHandler(this.edtFileNameCreateSyncScript_TextChanged);
            // 
            // lblFolder
            // 
            this.lblFolder.Location = new System.Drawing.Point(23, 35);
            this.lblFolder.Name = "lblFolder";
            this.lblFolder.Size = new System.Drawing.Size(34, 13);
            this.lblFolder.TabIndex = 8;
            this.lblFolder.Text = "Folder:";
            // 
            // edtFolderCreateSyncScript
            // 
            this.edtFolderCreateSyncScript.Location = new System.Drawing.Point(89, 32);
            this.edtFolderCreateSyncScript.Name = "edtFolderCreateSyncScript";
            this.edtFolderCreateSyncScript.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Glyph)});
            this.edtFolderCreateSyncScript.Size = new System.Drawing.Size(366, 20);
            this.edtFolderCreateSyncScript.TabIndex = 2;
            this.edtFolderCreateSyncScript.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.edtFolderCreateSyncScript_ButtonClick);
            this.edtFolderCreateSyncScript.TextChanged += new System.EventHandler(this.edtFolderCreateSyncScript_TextChanged);
            // 
            // lblSaveTo
            // 
            this.lblSaveTo.Location = new System.Drawing.Point(23, 123);
            this.lblSaveTo.Name = "lblSaveTo";
            this.lblSaveTo.Size = new System.Drawing.Size(32, 13);
            this.lblSaveTo.TabIndex = 5;
            this.lblSaveTo.Text = "Editor:";
            // 
            // rbtWrite
            // 
            this.rbtWrite.Location = new System.Drawing.Point(5, 3);
            this.rbtWrite.Name = "rbtWrite";
            this.rbtWrite.Properties.AutoWidth = true;
            this.rbtWrite.Properties.Caption = "Save script to a file:";
            this.rbtWrite.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
            this.rbtWrite.Properties.RadioGroupIndex = 0;
            this.rbtWrite.Size = new System.Drawing.Size(118, 19);
            this.rbtWrite.TabIndex = 1;
            this.rbtWrite.TabStop = false;
            this.rbtWrite.CheckedChanged += new System.EventHandler(this.Ax_CheckedChanged);
            // 
            // rbtDisplay
            // 
            this.rbtDisplay.EditValue = true;
            this.rbtDisplay.Location = new System.Drawing.Point(5, 92);
            this.rbtDisplay.Name = "rbtDisplay";
            this.rbtDisplay.Properties.AutoWidth = true;
            this.rbtDisplay.Properties.Caption = "Open the script in an editor:";
            this.rbtDisplay.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
            this.rbtDisplay.Properties.RadioGroupIndex = 0;
            this.rbtDisplay.Size = new System.Drawing.Size(157, 19);
            this.rbtDisplay.TabIndex = 1;
            this.rbtDisplay.CheckedChanged += new System.EventHandler(this.Ax_CheckedChanged);
            // 
            // edtEditorType
            // 
            this.edtEditorType.EditValue = "SQL Server 2008 Management Studio";
            this.edtEditorType.Location = new System.Drawing.Point(89, 120);
            this.edtEditorType.Name = "edtEditorType";
            this.edtEditorType.Properties.AllowFocused = false;
            this.edtEditorType.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Glyph)});
            this.edtEditorType.Properties.ReadOnly = true;
            this.edtEditorType.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.edtEditorType.Size = new System.Drawing.Size(366, 20);
            this.edtEditorType.TabIndex = 2;
            this.edtEditorType.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.edtEditorType_ButtonClick);
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 3;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.Controls.Add(this.axSyncLabel, 2, 0);
            this.tableLayoutPanel1.Controls.Add(this.lblActions, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.cmbOutputActions, 1, 0);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 10);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 2;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 16F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(588, 37);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // axSyncLabel
            // 
            this.axSyncLabel.Cursor = System.Windows.Forms.Cursors.Default;
            this.axSyncLabel.Dock = System.Windows.Forms.DockStyle.Left;
            this.axSyncLabel.Location = new System.Drawing.Point(287, 3);
            this.axSyncLabel.Name = "axSyncLabel";
            this.axSyncLabel.Size = new System.Drawing.Size(16, 20);
            this.axSyncLabel.TabIndex = 7;
            this.axSyncLabel.TabStop = false;
            this.axSyncLabel.TooltipText = null;
            this.axSyncLabel.TooltipTitle = null;
            // 
            // lblActions
            // 
            this.lblActions.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblActions.Location = new System.Drawing.Point(3, 3);
            this.lblActions.Name = "lblActions";
            this.lblActions.Size = new System.Drawing.Size(39, 20);
            this.lblActions.TabIndex = 5;
            this.lblActions.Text = "Actions:";
            // 
            // cmbOutputActions
            // 
            this.cmbOutputActions.Location = new System.Drawing.Point(48, 3);
            this.cmbOutputActions.Name = "cmbOutputActions";
            this.cmbOutputActions.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cmbOutputActions.Properties.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("Key", "Key", 20, DevExpress.Utils.FormatType.None, "", false, DevExpress.Utils.HorzAlignment.Default, DevExpress.Data.ColumnSortOrder.None, DevExpress.Utils.DefaultBoolean.Default),
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("Value", "Value")});
            this.cmbOutputActions.Properties.DropDownRows = 4;
            this.cmbOutputActions.Properties.NullText = "";
            this.cmbOutputActions.Properties.PopupFormMinSize = new System.Drawing.Size(50, 0);
            this.cmbOutputActions.Properties.PopupSizeable = false;
            this.cmbOutputActions.Properties.ShowFooter = false;
            this.cmbOutputActions.Properties.ShowHeader = false;
            this.cmbOutputActions.Size = new System.Drawing.Size(233, 20);
            this.cmbOutputActions.TabIndex = 0;
            this.cmbOutputActions.EditValueChanged += new System.EventHandler(this.cmbOutputActions_SelectedIndexChanged);
            // 
            // AxSyncProcessing
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.gbxPage);
            this.Name = "AxSyncProcessing";
            this.Size = new System.Drawing.Size(598, 950);
            ((System.ComponentModel.ISupportInitialize)(this.gbxPage)).EndInit();
            this.gbxPage.ResumeLayout(false);
            this.gbxPage.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gbxRecompareAfterSync)).EndInit();
            this.gbxRecompareAfterSync.ResumeLayout(false);
            this.gbxRecompareAfterSync.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkRecompareAfterSync.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gbxScriptFolder)).EndInit();
            this.gbxScriptFolder.ResumeLayout(false);
            this.gbxScriptFolder.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkOpenScriptFolder.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gbxSyncNow)).EndInit();
            this.gbxSyncNow.ResumeLayout(false);
            this.gbxSyncNow.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.edtSyncNow.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkSaveToSyncNow.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtSyncNowFolder.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gbxCreateSyncScript)).EndInit();
            this.gbxCreateSyncScript.ResumeLayout(false);
            this.gbxCreateSyncScript.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.edtFileNameCreateSyncScript.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtFolderCreateSyncScript.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rbtWrite.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rbtDisplay.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtEditorType.Properties)).EndInit();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cmbOutputActions.Properties)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
