/*
 * A wizard page that lets the user choose what happens with a computed synchronization: build a
 * script to display or save, apply the changes to the destination now, or generate a C# solution
 * or executable. FillOutputActionTypes fills the action list from the destination's data source
 * type. CheckInterface then shows or hides the option groups for the chosen action key.
 * LoadOptions copies a SynchronizationWizardOptions into the controls, SaveOptions writes them
 * back, and CheckCorrectness validates before the wizard moves on. All of these read and sometimes
 * change the shared Commons.CurrentProject, and LoadOptions must run FillOutputActionTypes before
 * it selects a row.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using SelsaRen.Diff.Common;
using SelsaRen.Diff.Engine;
using SelsaRen.Diff.Engine.Batch.Translators;
using SelsaRen.Diff.Engine.Db;
using SelsaRen.Diff.Engine.Helper;
using SelsaRen.Diff.Engine.Options;
using SelsaRen.Diff.Engine.Sql;
using SelsaRen.Diff.Generate;
using SelsaRen.Diff.GUI.Forms;
using SelsaRen.Diff.Helpers;
using SelsaRen.Diff.Properties;
using SelsaRen.Common.SC;
using SelsaRen.Diff.UI.Forms;
using SelsaRen.Common.Editor;
using SelsaRen.Common.UI;
using SelsaRen.Common.UI.Forms;

namespace SelsaRen.Diff.UI.Controls.Synchronize
{
    class AxSyncProcessing : AxDiffUserControl
    {
        #region Constants

        /// <summary>
        /// These numbers are the Key values of the rows in cmbOutputActions, so EditValue holds one
        /// of them. Row positions differ from keys because only one of keys 2, 3 or 4 is ever
        /// added. For a script-folder destination the rows are 1, 3, 5, 6 at positions 0 to 3.
        /// </summary>
        internal enum OutputActionType
        {
            CreateSyncScript    = 1,
            SynchronizeNow      = 2,
            UpdateScriptFolder  = 3,
            UpdateFilesOnSourceControl = 4,
            CSharp              = 5,
            NetExecutable       = 6
        }

        #endregion

        #region Class members

        private string m_snapshotPath = Options.GetDefaultWorkingDirectory();
        /// <summary>
        /// Starting folder for the folder browser. The create-script browse button resets it to
        /// fileFolder, and after a pick it becomes the parent of the chosen folder.
        /// </summary>
        private string m_folder = Options.DefaultSyncScriptPath;
        private bool m_needBackupDatabasePreviousValue;
        /// <summary>
        /// Directory part of the saved script path, set by LoadOptions and empty when no path was
        /// saved.
        /// </summary>
        private string fileFolder;

        #endregion

        #region Events

        /// <summary>
        /// Raised, with no arguments, whenever axTransactionAndBackup reports an options change.
        /// </summary>
        public event OptionsChangedEvent BackupOptionsChanged;

        #endregion

        #region Constructors & destructors

        public AxSyncProcessing()
        {
            // InitUI changes buttons that InitializeComponent creates, so it has to run second.
            InitializeComponent();
            InitUI();

            axTransactionAndBackup.OptionsChanged += axTransactionAndBackup_OptionsChanged;
        }

        #endregion

        #region ui initialization

        private void InitUI()
        {
            // Both folder editors share one image, placed on button 0, the glyph button that the
            // designer adds.
            edtFolderCreateSyncScript.Properties.Buttons[0].ImageOptions.Image = edtSyncNowFolder.Properties.Buttons[0].ImageOptions.Image = ImageHelper.Instance[ImageHelper.Png16.FOLDER_OPEN];
            edtEditorType.Properties.Buttons[0].ImageOptions.Image = ImageHelper.Instance[ImageHelper.Png16.SETTINGS];
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Only the C# and executable actions depend on the edition; every other action is reported
        /// as supported.
        /// </summary>
        public bool IsSupportedOutputActionType(OutputActionType outputType)
        {
            if (!Core.IsProVersion &&
                (outputType == OutputActionType.CSharp || outputType == OutputActionType.NetExecutable))
                return false;

            return true;
        }

        /// <summary>
        /// Rebuilds the action list from the destination type, then selects the row that matches
        /// the current output action.
        /// </summary>
        public void FillOutputActionTypes()
        {
            var outputTypes = new Dictionary<int, string>();

            outputTypes.Clear();
            outputTypes.Add((int)OutputActionType.CreateSyncScript, ControlStrings.CreateSynchronizationScript);

            // An unsupported source type is written back to the project as Database, which changes
            // the project itself and not just this list.
            if (!Core.IsSupportedDatasourceType(Commons.CurrentProject.DestinationDatabase.DatabaseInfo.DiffSourceType))
            {
                Commons.CurrentProject.DestinationDatabase.DatabaseInfo.DiffSourceType = DiffDataSourceType.Database;
            }

            // Adds at most one of the three apply actions. A snapshot or backup destination gets
            // none, so the list is just create-script, C# and executable.
            if (Commons.CurrentProject.DestinationDatabase.DatabaseInfo.DiffSourceType == DiffDataSourceType.Database)
            {
                outputTypes.Add((int)OutputActionType.SynchronizeNow, ControlStrings.SynchronizeNow);
            }
            else if (Commons.CurrentProject.DestinationDatabase.DatabaseInfo.DiffSourceType == DiffDataSourceType.ScriptFolder)
            {
                outputTypes.Add((int)OutputActionType.UpdateScriptFolder, ControlStrings.UpdateScriptsInScriptFolder);
            }
            else if (Commons.CurrentProject.DestinationDatabase.DatabaseInfo.DiffSourceType == DiffDataSourceType.SourceControl)
            {
                outputTypes.Add((int)OutputActionType.UpdateFilesOnSourceControl, ControlStrings.UpdateFilesOnSourceControl);
            }

            // The C# and executable rows are listed in every edition; the selection handler moves
            // non-pro users back to row 0.
            outputTypes.Add((int)OutputActionType.CSharp, GuiStrings.CreateCSharpSolution);
            outputTypes.Add((int)OutputActionType.NetExecutable, GuiStrings.CreateExecutableInstaller);

            // A BindingSource over a Dictionary exposes KeyValuePair items, which is why the
            // display and value members are the strings "Value" and "Key".
            cmbOutputActions.Properties.DataSource = new BindingSource(outputTypes, null);
            cmbOutputActions.Properties.DisplayMember = "Value";
            cmbOutputActions.Properties.ValueMember = "Key";
            cmbOutputActions.Properties.PopulateColumns();
            cmbOutputActions.Properties.ForceInitialize();
            // Reads CurrentOutputAction, which still reflects the previous EditValue and radio
            // buttons, and casts it to int to use as a row position.
            cmbOutputActions.ItemIndex = (int)CurrentOutputAction;
            cmbOutputActions.Properties.UseDropDownRowsAsMaxCount = true;
        }

        /// <summary>
        /// Wired to EditValueChanged in InitializeComponent, so it runs on every change of the
        /// selected key, including changes made in code.
        /// </summary>
        private void cmbOutputActions_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!Core.IsProVersion &&
                (IsCSharpSolution || IsNetExecutable))
            {
                // Row 0 is always CreateSyncScript, because FillOutputActionTypes adds it first.
                cmbOutputActions.ItemIndex = 0;//create sync. script
                EditionNoticeForm.Show(this, IsCSharpSolution ? GuiStrings.CSharpSupportedInProVersion : GuiStrings.ExecutableSupportedInProEdition);
            }
            CheckInterface();
        }

        internal bool CheckLabel()
        {
            return axCommentsAndLabel.CheckLabel();
        }

        #endregion

        #region Properties

        /// <summary>
        /// Static, because it depends only on the project's destination type. It is false for
        /// unsupported, snapshot and backup destinations and true for the rest.
        /// </summary>
        internal static bool IsSyncPossible
        {
            get
            {
                if (!Core.IsSupportedDatasourceType(Commons.CurrentProject.DestinationDatabase.DatabaseInfo.DiffSourceType))
                {
                    return false;
                }

                var datasourceType = Commons.CurrentProject.DestinationDatabase.DatabaseInfo.DiffSourceType;
                if (datasourceType == DiffDataSourceType.Snapshot || datasourceType == DiffDataSourceType.Backup)
                    return false;

                return true;
            }
        }

        /// <summary>
        /// True only for source-control and script-folder destinations. CheckInterface uses it to
        /// hide the sync-now group, since these destinations have their own groups.
        /// </summary>
        internal bool IsPossibleOnlySync
        {
            get
            {
                DiffDataSourceType sourceType = Commons.CurrentProject.DestinationDatabase.DatabaseInfo.DiffSourceType;
                if (sourceType == DiffDataSourceType.SourceControl || sourceType == DiffDataSourceType.ScriptFolder)
                    return true;

                return false;
            }
        }

        /// <summary>
        /// Does nothing in the designer. Order matters here: the rows must exist before
        /// CurrentOutputAction selects one, and the file name must be set before ApplyCorrectExt
        /// adjusts it.
        /// </summary>
        public void LoadOptions(SynchronizationWizardOptions wi)
        {
            if (DesignMode) return;

            FillOutputActionTypes();

            CurrentOutputAction = wi.CurrentOutputAction;
            chkSaveToSyncNow.Checked = wi.SaveScript;

            String folder = wi.ScriptPath;
            String name2 = "";
            fileFolder = "";
            
            // With a path such as C:\out\sync.sql the name comes from FileInfo.Name ("sync.sql").
            // A path with no extension is treated as a folder, and the name is generated from the
            // "Synchronization script" export template.
            if (!string.IsNullOrEmpty(folder))
            {
                FileInfo fi = new FileInfo(folder);
                fileFolder = FileHelper.ExtractFilePath(wi.ScriptPath);
                if (string.IsNullOrEmpty(fi.Extension))
                {
                    TagsHelper.Instance.Template = GuiOptions.Instance.ExportTemplateMapper["Synchronization script"];
                    name2 = TagsHelper.Instance.GetSyncScriptName();
                }
                else
                {
                    name2 = fi.Name;
                }
            }

            // Chained assignment gives both editor pairs the same values; their TextChanged
            // handlers would copy them across anyway.
            edtFolderCreateSyncScript.Text =
            edtSyncNowFolder.Text = fileFolder;
            
            edtFileNameCreateSyncScript.Text =
            edtSyncNow.Text = name2;

            ApplyCorrectExt();
            chkRecompareAfterSync.Checked = (wi.AutoRecompare);
            axTransactionAndBackup.LoadOptions();
            axCommentsAndLabel.LoadOptions(wi);
            outputNet.LoadOptions(Commons.CurrentProject.Options);

            m_needBackupDatabasePreviousValue = NeedBackupDatabaseCurrent;

            // Script-folder and source-control destinations take their pre-sync settings from the
            // wizard options. All other destinations take them from the project options.
            if (Commons.CurrentProject.DestinationDatabase.DatabaseInfo.DiffSourceType == DiffDataSourceType.ScriptFolder ||
                Commons.CurrentProject.DestinationDatabase.DatabaseInfo.DiffSourceType == DiffDataSourceType.SourceControl)
            {
                axPreSyncOptionsDetailed1.LoadOptions(wi);
            }
            else
            {
                axPreSyncOptionsDetailed1.LoadOptions(Commons.CurrentProject.Options);
            }
        }

        /// <summary>
        /// Does not call FillOutputActionTypes, so it expects the list rows to be bound already.
        /// Display selects row 0 and checks rbtDisplay.
        /// </summary>
        public void LoadDefaultOptions()
        {
            CurrentOutputAction = SynchronizationWizardOptions.OutputAction.Display;
            chkSaveToSyncNow.Checked = false;

            edtFolderCreateSyncScript.Text = 
            edtSyncNowFolder.Text = string.Empty;

            axPreSyncOptionsDetailed1.LoadOptions(Commons.CurrentProject.Options);
            axTransactionAndBackup.LoadDefaultOptions();
            chkRecompareAfterSync.Checked = true;
        }

        /// <summary>
        /// Picks the file name from the group for the current action and forces a .sql extension
        /// when the name ends in .vbs or .sql or has no dot. "sync.vbs" and "sync" become
        /// "sync.sql", while "sync.txt" is left alone.
        /// </summary>
        private void ApplyCorrectExt()
        {
            var ext = ".sql";
            string name2;

            if (!IsSynchronizeNow)
                name2 = edtFileNameCreateSyncScript.Text;
            else
                name2 = edtSyncNow.Text;

            if (name2.EndsWith(".vbs", StringComparison.OrdinalIgnoreCase) ||
                name2.EndsWith(".sql", StringComparison.OrdinalIgnoreCase) ||
                !name2.Contains("."))
            {
                if (!name2.EndsWith(ext, StringComparison.OrdinalIgnoreCase))
                {
                    try
                    {
                        // Path.ChangeExtension returns an empty name unchanged. When the name
                        // holds characters it rejects, the exception is logged and the name is
                        // kept.
                        name2 = Path.ChangeExtension(name2, ext);
                    }
                    catch (ArgumentException exc)
                    {
                        SelsaRen.Common.Logging.Logger.Exception(exc);
                    }
                }
            }
        
            // Writes the result to both editors so the create-script and sync-now groups stay in
            // step.
            edtFileNameCreateSyncScript.Text =
            edtSyncNow.Text = name2;
        }

        /// <summary>
        /// Returns false with no message for an unsupported destination or for a pro-only action in
        /// another edition. Every other false result first shows the user a message.
        /// </summary>
        public bool CheckCorrectness()
        {
            bool saveScript = false;

            if (!Core.IsSupportedDatasourceType(Commons.CurrentProject.DestinationDatabase.DatabaseInfo.DiffSourceType))
            {
                return false;
            }

            if (!Core.IsProVersion)
            {
                if (IsCSharpSolution ||
                    IsNetExecutable)
                    return false;
            }
                

            string filePath;

            if (!IsSynchronizeNow)
            {
                #region create script validation
                // A file is needed only when the script is saved. Display mode skips every file
                // check below.
                if (rbtWrite.Checked)
                {
                    saveScript = true;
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

                    try
                    {
                        string ext = Path.GetExtension(edtFileNameCreateSyncScript.Text);
                        if (string.IsNullOrEmpty(ext))
                        {
                            // ChangeExtension inserts the dot, so "sync" becomes "sync.sql".
                            edtFileNameCreateSyncScript.Text = Path.ChangeExtension(edtFileNameCreateSyncScript.Text, "sql");
                        }
                    }
                    catch (ArgumentException exc)
                    {
                        SelsaRen.Common.Logging.Logger.Exception(exc);
                    }
                }

                // Built even in display mode; the file checks below use it only when saveScript is
                // true.
                filePath = edtFolderCreateSyncScript.Text + "\\" + edtFileNameCreateSyncScript.Text;
                #endregion
            }
            else
            {
                #region Synchronize now validation
                // For a script-folder destination with backup enabled, the backup path's directory
                // has to exist and be writable before syncing.
                if (Commons.CurrentProject.DestinationDatabase.DatabaseInfo.DiffSourceType ==
                    DiffDataSourceType.ScriptFolder &&
                    axPreSyncOptionsDetailed1.BackupScriptsBeforeSync)
                {
                    if (string.IsNullOrEmpty(axPreSyncOptionsDetailed1.BackupScriptsBeforeSyncFilePath))
                    {
                        MetroMessage.Info(this, GuiStrings.ChooseSnapshotPath);
                        return false;
                    }

                    string path = null;
                    try
                    {
                        // GetDirectoryName returns null for a root path, which the next check
                        // reports as inaccessible.
                        path = Path.GetDirectoryName(axPreSyncOptionsDetailed1.BackupScriptsBeforeSyncFilePath);
                    }
                    catch (Exception exc)
                    {
                        MetroMessage.Info(this, string.Format(CultureInfo.InvariantCulture,
                            GuiStrings.CannotCreateSnapshot, exc.Message));
                        return false;
                    }

                    if (path == null || !Prerequisite.IsFolderWriteable(path))
                    {
                        MetroMessage.Info(this, string.Format(CultureInfo.InvariantCulture,
                            GuiStrings.CannotCreateSnapshot, strings.CannotAccessToPath + axPreSyncOptionsDetailed1.BackupScriptsBeforeSyncFilePath));
                        return false;
                    }
                }

                if (chkSaveToSyncNow.Checked)
                {
                    saveScript = true;
                    if (string.IsNullOrEmpty(edtSyncNow.Text))
                    {
                        MetroMessage.Info(this, strings.ChooseFileNamePlease);
                        return false;
                    }
                }

                // The fixed name goes to edtFileNameCreateSyncScript, whose TextChanged handler
                // copies it into edtSyncNow, so the path built below includes the extension.
                try
                {
                    string ext = Path.GetExtension(edtSyncNow.Text);
                    if (string.IsNullOrEmpty(ext))
                    {
                        edtFileNameCreateSyncScript.Text = Path.ChangeExtension(edtSyncNow.Text, "sql");
                    }
                }
                catch (ArgumentException)
                {
                }

                filePath = edtSyncNowFolder.Text + "\\" + edtSyncNow.Text;

                #endregion
            }

            // Any save target is checked by really writing to it, not just by reading path syntax.
            if (saveScript)
            {
                
                if (string.IsNullOrEmpty(filePath))
                {
                    MetroMessage.Info(this, strings.ChooseFilePathPlease);
                    return false;
                }
                if (!Commons.IsPathValid(filePath))
                {
                    MetroMessage.Info(this, string.Format(GuiStrings.SynchronizationScriptFolderNotAvailable, filePath));
                    return false;
                }

                try
                {
                    var fi = new FileInfo(filePath);
                    // A missing root is an error. Otherwise the user is asked whether to create
                    // the folder. On No the folder stays missing, AppendAllText throws
                    // DirectoryNotFoundException, and the catch below returns false.
                    if (fi.Directory == null || !fi.Directory.Exists)
                    {
                        if (fi.Directory == null)
                        {
                            MetroMessage.Warning(this, string.Format(GuiStrings.SynchronizationScriptFolderNotAvailable, filePath), MessageBoxButtons.OK);
                            return false;
                        }
                        if (!fi.Directory.Root.Exists)
                        {
                            MetroMessage.Warning(this, string.Format(GuiStrings.SynchronizationScriptFolderNotAvailable, fi.DirectoryName), MessageBoxButtons.OK);
                            return false;
                        }

                        string message = string.Format(GuiStrings.DirectoryNotExist, fi.DirectoryName);
                        if (DialogResult.Yes == MetroMessage.Question(this, message, MessageBoxButtons.YesNo))
                        {
                            fi.Directory.Create();
                        }
                    }

                    // Appending an empty string opens the file, creating it if needed, and so
                    // proves write access without changing existing content. A file created only
                    // for this probe is deleted again.
                    bool exist = fi.Exists;
                    File.AppendAllText(fi.FullName, string.Empty);
                    if (!exist)
                    {
                        fi.Delete();
                    }
                    
                    return true;

                }
                catch (DirectoryNotFoundException exc)
                {
                    MetroMessage.Warning(this, string.Format(GuiStrings.SynchronizationScriptFolderNotAvailable, exc.Message), MessageBoxButtons.OK);
                    return false;
                }
                catch (Exception exc)
                {
                    MetroMessage.Warning(this, exc.Message, MessageBoxButtons.OK);
                    return false;
                }
            }
            else
            {
                return true;
            }

        }

        /// <summary>
        /// A C# or executable key wins first. Otherwise the radio buttons decide for script
        /// creation, and keys 2, 3 and 4 map to Execute. If no key is set and neither radio is
        /// checked, the result is Write.
        /// </summary>
        internal SynchronizationWizardOptions.OutputAction CurrentOutputAction
        {
            get
            {
                if (cmbOutputActions.EditValue != null &&
                    cmbOutputActions.EditValue != null)
                {
                    int val = Convert.ToInt32(cmbOutputActions.EditValue, CultureInfo.InvariantCulture);

                    if (val == (int)OutputActionType.CSharp)
                        return SynchronizationWizardOptions.OutputAction.CSharp;

                    if (val == (int)OutputActionType.NetExecutable)
                        return SynchronizationWizardOptions.OutputAction.NetExecutable;
                }

                if (!IsSynchronizeNow)
                {
                    if (rbtWrite.Checked)
                        return SynchronizationWizardOptions.OutputAction.Write;
                    if (rbtDisplay.Checked)
                        return SynchronizationWizardOptions.OutputAction.Display;
                }
                else
                {
                    return SynchronizationWizardOptions.OutputAction.Execute;
                }

                return SynchronizationWizardOptions.OutputAction.Write;
            }
            // Selects rows by position, except C# and executable, which are selected by key. The
            // positions depend on the row order built in FillOutputActionTypes.
            set
            {
                switch (value)
                {
                    // C# is selected by key, so its row is found whatever the list layout.
                    case SynchronizationWizardOptions.OutputAction.CSharp:
                        {
                            cmbOutputActions.EditValue = (int)OutputActionType.CSharp;
                            rbtDisplay.Checked = true;
                            break;
                        }
                    case SynchronizationWizardOptions.OutputAction.NetExecutable:
                        {
                            cmbOutputActions.EditValue = (int)OutputActionType.NetExecutable;
                            break;
                        }
                    // Display and Write both use row 0, the create-script row, and differ only in
                    // which radio button they check.
                    case SynchronizationWizardOptions.OutputAction.Display:
                    {
                        cmbOutputActions.ItemIndex = 0;
                        rbtDisplay.Checked = true;
                        break;
                    }
                    case SynchronizationWizardOptions.OutputAction.Write:
                    {
                        cmbOutputActions.ItemIndex = 0;
                        rbtWrite.Checked = true;
                        break;
                    }
                    // Execute and any other value select row 1, where FillOutputActionTypes puts
                    // the destination's apply action when it adds one.
                    default:
                    {
                        cmbOutputActions.ItemIndex = 1;
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Does nothing in the designer. The stored path joins folder and name with a backslash:
        /// "C:\out" and "sync.sql" give "C:\out\sync.sql", and an empty folder gives "\sync.sql".
        /// LoadOptions splits it again.
        /// </summary>
        public void SaveOptions(SynchronizationWizardOptions wi)
        {
            if (DesignMode) return;

            wi.CurrentOutputAction = CurrentOutputAction;

            if (!IsSynchronizeNow)
                wi.ScriptPath = edtFolderCreateSyncScript.Text + "\\" + edtFileNameCreateSyncScript.Text;
            else
                wi.ScriptPath = edtSyncNowFolder.Text + "\\" + edtSyncNow.Text;
      
            wi.SaveScript = chkSaveToSyncNow.Checked;
            wi.AutoRecompare = chkRecompareAfterSync.Checked;
            axTransactionAndBackup.SaveOptions();
            axCommentsAndLabel.SaveOptions(wi);
            // Pre-sync detailed options are saved only for script-folder destinations, while
            // LoadOptions also loads them for source control.
            if (Commons.CurrentProject.DestinationDatabase.DatabaseInfo.DiffSourceType ==
                DiffDataSourceType.ScriptFolder)
            {
                axPreSyncOptionsDetailed1.SaveOptions();
            }

            wi.OpenScriptFolderAfterSynchronization = chkOpenScriptFolder.Checked;
            outputNet.SaveOptions(Commons.CurrentProject.Options);
            // Stores the flag in the BatchModelTranslator singleton, so later batch translation
            // reads this page's last saved choice.
            BatchModelTranslator.Instance.IsSynchronizeNow = IsSynchronizeNow;
        }


        /// <summary>
        /// True only when an apply action is chosen, the destination is neither a script folder nor
        /// source control, and the isSQLAzure flag (based on DbVersion -110 or -120) is false.
        /// </summary>
        private bool NeedBackupDatabaseCurrent
        {
            get
            {
                IDiffDatabaseInfo info = Commons.CurrentProject.DestinationDatabase.DatabaseInfo;
                bool isScriptFolderOrSourceControl = 
                    info.DiffSourceType == DiffDataSourceType.ScriptFolder ||
                    info.DiffSourceType == DiffDataSourceType.SourceControl;

                bool isSQLAzure =  info.DiffSourceType == DiffDataSourceType.Database && 
                     Commons.CurrentProject.DestinationDatabase.DbVersion == -110
                        || Commons.CurrentProject.DestinationDatabase.DbVersion == -120;

                return !isScriptFolderOrSourceControl && !isSQLAzure && IsSynchronizeNow;
            }
        }

        /// <summary>
        /// Each Is* property below converts EditValue to int and compares it with one key, giving
        /// false when nothing is selected.
        /// </summary>
        internal bool IsNetExecutable
        {
            get 
            {
                if (cmbOutputActions.EditValue != null)
                {
                    int val = Convert.ToInt32(cmbOutputActions.EditValue, CultureInfo.InvariantCulture);

                    if (val == (int)OutputActionType.NetExecutable)
                        return true;
                }

                return false; 
            }
        }

        internal bool IsCSharpSolution
        {
            get
            {
                if (cmbOutputActions.EditValue != null)
                {
                    int val = Convert.ToInt32(cmbOutputActions.EditValue, CultureInfo.InvariantCulture);

                    if (val == (int)OutputActionType.CSharp)
                        return true;
                }

                return false;
            }
        }

        internal bool IsSynchronizeNow
        {
            get
            {
                if (cmbOutputActions.EditValue != null)
                {
                    int val = Convert.ToInt32(cmbOutputActions.EditValue, CultureInfo.InvariantCulture);

                    // Keys 2, 3 and 4 are the three ways of applying changes to the destination,
                    // so all of them count as synchronize now.
                    if (val == (int)OutputActionType.SynchronizeNow ||
                        val == (int)OutputActionType.UpdateFilesOnSourceControl ||
                        val == (int)OutputActionType.UpdateScriptFolder)
                        return true;
                }

                return false;
            }
        }

        private bool IsCreateSyncScript
        {
            get
            {
                if (cmbOutputActions.EditValue != null)
                {
                    int val = Convert.ToInt32(cmbOutputActions.EditValue, CultureInfo.InvariantCulture);

                    if (val == (int)OutputActionType.CreateSyncScript)
                        return true;
                }

                return false;
            }
        }

        private bool IsUpdateScriptFolder
        {
            get
            {
                if (cmbOutputActions.EditValue != null)
                {
                    int val = Convert.ToInt32(cmbOutputActions.EditValue, CultureInfo.InvariantCulture);

                    if (val == (int)OutputActionType.UpdateScriptFolder)
                        return true;
                }

                return false;
            }
        }

        private bool IsUpdateSourceControl
        {
            get
            {
                if (cmbOutputActions.EditValue != null)
                {
                    int val = Convert.ToInt32(cmbOutputActions.EditValue, CultureInfo.InvariantCulture);

                    if (val == (int)OutputActionType.UpdateFilesOnSourceControl)
                        return true;
                }

                return false;
            }
        }

        ///<summary>This make available those Controls' Visibility which are available now by current settings</summary>
        public void CheckInterface()
        {
            // If an apply action is still selected after the destination stopped allowing it, the
            // page falls back to create-script with display before any group is shown.
            if (IsSynchronizeNow && !IsSyncPossible)
            {
                cmbOutputActions.EditValue = (int)OutputActionType.CreateSyncScript;
                cmbOutputActions.ItemIndex = 0;
                rbtDisplay.Checked = true;
            }

            gbxCreateSyncScript.Visible = gbxCreateSyncScript.Enabled = IsCreateSyncScript;
            // Script-folder and source-control destinations use their own groups, so the database
            // sync-now group stays hidden for them.
            gbxSyncNow.Visible = gbxSyncNow.Enabled = !IsPossibleOnlySync && IsSynchronizeNow;
            gbxScriptFolder.Visible = gbxScriptFolder.Enabled = IsUpdateScriptFolder;
            gbxRecompareAfterSync.Visible = gbxRecompareAfterSync.Enabled = IsSynchronizeNow;
            
            CheckEditorAndTypeIt();

            // The && chain evaluates the cast to ISCConnectionInfo only when the destination type
            // is SourceControl.
            if (Commons.CurrentProject.DestinationDatabase.DatabaseInfo.DiffSourceType == DiffDataSourceType.SourceControl
                && !string.IsNullOrEmpty(((ISCConnectionInfo)Commons.CurrentProject.DestinationDatabase.DatabaseInfo).Label) 
                && IsSynchronizeNow)
            {
                axSyncLabel.Visible = true;
            }
            else
            {
                axSyncLabel.Visible = false;
            }
            IDiffDatabaseInfo info = Commons.CurrentProject.DestinationDatabase.DatabaseInfo;
            bool isSCorSF = info.DiffSourceType == DiffDataSourceType.ScriptFolder || info.DiffSourceType == DiffDataSourceType.SourceControl;
            bool isSQLAzure = info.DiffSourceType == DiffDataSourceType.Database && (Commons.CurrentProject.DestinationDatabase.DbVersion == -110 || Commons.CurrentProject.DestinationDatabase.DbVersion == -120);
            bool isAmazonRds = info.DiffSourceType == DiffDataSourceType.Database && Commons.CurrentProject.DestinationDatabase.IsAmazonRds;

            // Transaction and backup options appear only when changes are applied to a database
            // and neither the isSQLAzure nor the IsAmazonRds flag is set.
            axTransactionAndBackup.Visible = axTransactionAndBackup.Enabled = !isSCorSF && IsSynchronizeNow && !isSQLAzure && !isAmazonRds;
            axPreSyncOptions.Visible = axPreSyncOptions.Enabled = !isSCorSF && IsSynchronizeNow;

            axCommentsAndLabel.Visible = IsUpdateSourceControl;
            axCommentsAndLabel.IsLabelAvailable = ((ISCConnectionInfo)info).IsNative;

            // Passes CurrentOutputAction so the .NET output panel can set itself up for C# or
            // executable.
            if (IsNetExecutable || IsCSharpSolution)
            {
                outputNet.Enabled = outputNet.Visible = true;
                outputNet.CheckInterface(CurrentOutputAction);
                gbxRecompareAfterSync.Visible = gbxRecompareAfterSync.Enabled = false;
            }
            else
            {
                outputNet.Visible = outputNet.Enabled =false;
                // This assignment replaces the one above that used IsSynchronizeNow, so the
                // recompare group is shown for every non-.NET action.
                gbxRecompareAfterSync.Visible = gbxRecompareAfterSync.Enabled = true;
            }

            // WinForms docks controls in reverse z-order, so each BringToFront puts that
            // Top-docked control below the rest. Afterwards the order is transaction/backup, then
            // pre-sync options, then recompare at the bottom.
            if (gbxSyncNow.Visible)
            {
                axTransactionAndBackup.BringToFront();
                axPreSyncOptions.BringToFront();
                gbxRecompareAfterSync.BringToFront();
            }
        }

        /// <summary>
        /// Returns true when the folder has neither subfolders nor files. Returns false whenever
        /// the chosen action is not UpdateScriptFolder. DirectoryInfo throws if the folder does not
        /// exist.
        /// </summary>
        internal bool IsScriptFolderEmpty(string folder)
        {
            if (!IsUpdateScriptFolder)
                return false;

            var di = new DirectoryInfo(folder);

            DirectoryInfo[] dirs = di.GetDirectories();
            FileInfo[] files = di.GetFiles();

            return (dirs.Length < 1 && files.Length < 1);
        }
        #endregion

        #region event handlers

        /// <summary>
        /// Shared by both radio buttons and the save-copy checkbox; any change redraws the page.
        /// </summary>
        private void Ax_CheckedChanged(object sender, EventArgs e)
        {
            CheckInterface();
        }

        /// <summary>
        /// Returns the chosen folder, or null when the dialog is cancelled. The dialog is disposed
        /// in both cases.
        /// </summary>
        public string SelectDirectory(string dirPath)
        {
            using (var dialog = new DevExpress.XtraEditors.XtraFolderBrowserDialog())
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
        /// Forwards the child control's notification; with no subscribers nothing happens.
        /// </summary>
        private void axTransactionAndBackup_OptionsChanged()
        {
            if (BackupOptionsChanged != null)
                BackupOptionsChanged();
        }

        /// <summary>
        /// These four handlers mirror the folder and file-name editors between the two groups. Each
        /// copy fires the other editor's handler, which writes the same text straight back.
        /// </summary>
        private void edtFolderCreateSyncScript_TextChanged(object sender, EventArgs e)
        {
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

        private void edtFolderCreateSyncScript_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            // Browsing starts from the folder loaded with the options, not from the last folder
            // picked. Choosing C:\out\scripts then sets m_folder to C:\out.
            m_folder = fileFolder;
            string selectedFolder = SelectDirectory(m_folder);
            if (!string.IsNullOrEmpty(selectedFolder))
            {
                edtFolderCreateSyncScript.Text = selectedFolder;
                m_folder = Path.GetDirectoryName(selectedFolder);
            }
        }

        /// <summary>
        /// Shows the wait cursor while the options dialog is open. After OK the editor label and
        /// file extension are refreshed, and the cursor is restored after the dialog is disposed.
        /// </summary>
        private void edtEditorType_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            using (var optionsForm = new OptionsForm())
            {
                Cursor = Cursors.WaitCursor;
                if (optionsForm.ShowDialogInOutputStep(this) == DialogResult.OK)
                {
                    CheckEditorAndTypeIt();
                    ApplyCorrectExt();
                }
            }
            Cursor = Cursors.Default;

        }

        private void edtSyncNowFolder_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            // Unlike the create-script button, this starts from m_folder as it stands.
            string selectedFolder = SelectDirectory(m_folder);
            if (!string.IsNullOrEmpty(selectedFolder))
            {
                edtSyncNowFolder.Text = selectedFolder;
                m_folder = Path.GetDirectoryName(selectedFolder);
            }
        }

        #endregion

        /// <summary>
        /// Sets the read-only editor box to a fixed label for each known editor type. A type with
        /// no case keeps the previous text, which at first is the designer default.
        /// </summary>
        private void CheckEditorAndTypeIt()
        {
            switch (GuiOptions.Instance.CurrentEditorType)
            {
                case EditorType.Integrated:
                {
                    this.edtEditorType.Text = "Integrated editor";
                    break;
                }
                    
                case EditorType.External:
                {
                    this.edtEditorType.Text = "External editor";
                    break;
                }

                case EditorType.SSMS2005:
                {
                    this.edtEditorType.Text = "SQL Server Management Studio 2005";
                    break;
                }

                case EditorType.SSMS2008:
                {
                    this.edtEditorType.Text = "SQL Server Management Studio 2008";
                    break;
                }
                case EditorType.SSMS2012:
                {
                    this.edtEditorType.Text = "SQL Server Management Studio 2012";
                    break;
                }
                case EditorType.SSMS2014:
                {
                    this.edtEditorType.Text = "SQL Server Management Studio 2014";
                    break;
                }
                case EditorType.SSMS2016:
                {
                    this.edtEditorType.Text = "SQL Server Management Studio 2016";
                    break;
                }
                case EditorType.SSMS17:
                {
                    this.edtEditorType.Text = "SQL Server Management Studio 17";
                    break;
                }
                case EditorType.SSMS18:
                {
                    this.edtEditorType.Text = "SQL Server Management Studio 18";
                    break;
                }
            }
        }

        #region dispose

        protected override void Dispose(bool disposing)
        {
            if (disposing && (fu != null))
            {
                fu.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Component Designer generated code

        private DevExpress.XtraEditors.GroupControl gbxPage;
        private DevExpress.XtraEditors.GroupControl gbxCreateSyncScript;
        private DevExpress.XtraEditors.CheckEdit rbtWrite;
        private DevExpress.XtraEditors.CheckEdit rbtDisplay;
        private DevExpress.XtraEditors.ButtonEdit edtEditorType;
        private AxTransactionAndBackup axTransactionAndBackup;
        private DevExpress.XtraEditors.LabelControl lblSaveTo;
        private AxCommentsAndLabel axCommentsAndLabel;
        private DevExpress.XtraEditors.LookUpEdit cmbOutputActions;
        private DevExpress.XtraEditors.LabelControl lblActions;
        private DevExpress.XtraEditors.LabelControl lblFolder;
        private DevExpress.XtraEditors.ButtonEdit edtFolderCreateSyncScript;
        private DevExpress.XtraEditors.GroupControl gbxRecompareAfterSync;
        private DevExpress.XtraEditors.CheckEdit chkRecompareAfterSync;
        private DevExpress.XtraEditors.GroupControl gbxSyncNow;
        private DevExpress.XtraEditors.CheckEdit chkSaveToSyncNow;
        private DevExpress.XtraEditors.LabelControl lblFolder2;
        private DevExpress.XtraEditors.ButtonEdit edtSyncNowFolder;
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
        private axPreSyncOptionsDetailed axPreSyncOptionsDetailed1;

        /// <summary>
        /// Designer layout: every group is docked Top in gbxPage and stacks in reverse order of
        /// Controls.Add. rbtWrite and rbtDisplay share RadioGroupIndex 0, so checking one clears
        /// the other, and cmbOutputActions.EditValueChanged is wired to
        /// cmbOutputActions_SelectedIndexChanged.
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
            ((ISupportInitialize)(this.gbxPage)).BeginInit();
            this.gbxPage.SuspendLayout();
            ((ISupportInitialize)(this.gbxRecompareAfterSync)).BeginInit();
            this.gbxRecompareAfterSync.SuspendLayout();
            ((ISupportInitialize)(this.chkRecompareAfterSync.Properties)).BeginInit();
            ((ISupportInitialize)(this.gbxScriptFolder)).BeginInit();
            this.gbxScriptFolder.SuspendLayout();
            ((ISupportInitialize)(this.chkOpenScriptFolder.Properties)).BeginInit();
            ((ISupportInitialize)(this.gbxSyncNow)).BeginInit();
            this.gbxSyncNow.SuspendLayout();
            ((ISupportInitialize)(this.edtSyncNow.Properties)).BeginInit();
            ((ISupportInitialize)(this.chkSaveToSyncNow.Properties)).BeginInit();
            ((ISupportInitialize)(this.edtSyncNowFolder.Properties)).BeginInit();
            ((ISupportInitialize)(this.gbxCreateSyncScript)).BeginInit();
            this.gbxCreateSyncScript.SuspendLayout();
            ((ISupportInitialize)(this.edtFileNameCreateSyncScript.Properties)).BeginInit();
            ((ISupportInitialize)(this.edtFolderCreateSyncScript.Properties)).BeginInit();
            ((ISupportInitialize)(this.rbtWrite.Properties)).BeginInit();
            ((ISupportInitialize)(this.rbtDisplay.Properties)).BeginInit();
            ((ISupportInitialize)(this.edtEditorType.Properties)).BeginInit();
            this.tableLayoutPanel1.SuspendLayout();
            ((ISupportInitialize)(this.cmbOutputActions.Properties)).BeginInit();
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
            this.gbxPage.Dock = DockStyle.Fill;
            this.gbxPage.Location = new Point(0, 0);
            this.gbxPage.Name = "gbxPage";
            this.gbxPage.Padding = new Padding(0, 10, 10, 0);
            this.gbxPage.Size = new Size(598, 950);
            this.gbxPage.TabIndex = 0;
            // 
            // outputNet
            // 
            this.outputNet.Dock = DockStyle.Top;
            this.outputNet.Location = new Point(0, 697);
            this.outputNet.Name = "outputNet";
            this.outputNet.Size = new Size(588, 193);
            this.outputNet.TabIndex = 8;
            // 
            // gbxRecompareAfterSync
            // 
            this.gbxRecompareAfterSync.Appearance.BackColor = Color.Transparent;
            this.gbxRecompareAfterSync.Appearance.Options.UseBackColor = true;
            this.gbxRecompareAfterSync.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.gbxRecompareAfterSync.Controls.Add(this.chkRecompareAfterSync);
            this.gbxRecompareAfterSync.Dock = DockStyle.Top;
            this.gbxRecompareAfterSync.Location = new Point(0, 666);
            this.gbxRecompareAfterSync.Name = "gbxRecompareAfterSync";
            this.gbxRecompareAfterSync.Size = new Size(588, 31);
            this.gbxRecompareAfterSync.TabIndex = 7;
            this.gbxRecompareAfterSync.Visible = false;
            // 
            // chkRecompareAfterSync
            // 
            this.chkRecompareAfterSync.Location = new Point(5, 7);
            this.chkRecompareAfterSync.Name = "chkRecompareAfterSync";
            this.chkRecompareAfterSync.Properties.AutoWidth = true;
            this.chkRecompareAfterSync.Properties.Caption = "Recompare after synchronization";
            this.chkRecompareAfterSync.Size = new Size(181, 19);
            this.chkRecompareAfterSync.TabIndex = 2;
            // 
            // gbxScriptFolder
            // 
            this.gbxScriptFolder.Appearance.BackColor = Color.Transparent;
            this.gbxScriptFolder.Appearance.Options.UseBackColor = true;
            this.gbxScriptFolder.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.gbxScriptFolder.Controls.Add(this.chkOpenScriptFolder);
            this.gbxScriptFolder.Controls.Add(this.axPreSyncOptionsDetailed1);
            this.gbxScriptFolder.Dock = DockStyle.Top;
            this.gbxScriptFolder.Location = new Point(0, 563);
            this.gbxScriptFolder.Name = "gbxScriptFolder";
            this.gbxScriptFolder.Size = new Size(588, 103);
            this.gbxScriptFolder.TabIndex = 7;
            // 
            // chkOpenScriptFolder
            // 
            this.chkOpenScriptFolder.Location = new Point(6, 86);
            this.chkOpenScriptFolder.Margin = new Padding(14, 3, 3, 3);
            this.chkOpenScriptFolder.Name = "chkOpenScriptFolder";
            this.chkOpenScriptFolder.Properties.AutoWidth = true;
            this.chkOpenScriptFolder.Properties.Caption = "Open script folder after synchronization";
            this.chkOpenScriptFolder.Size = new Size(213, 19);
            this.chkOpenScriptFolder.TabIndex = 9;
            // 
            // axPreSyncOptionsDetailed1
            // 
            this.axPreSyncOptionsDetailed1.BackupScriptsBeforeSync = false;
            this.axPreSyncOptionsDetailed1.BackupScriptsBeforeSyncFilePath = null;
            this.axPreSyncOptionsDetailed1.Dock = DockStyle.Top;
            this.axPreSyncOptionsDetailed1.Location = new Point(0, 0);
            this.axPreSyncOptionsDetailed1.Margin = new Padding(0, 3, 3, 3);
            this.axPreSyncOptionsDetailed1.Name = "axPreSyncOptionsDetailed1";
            this.axPreSyncOptionsDetailed1.Size = new Size(588, 83);
            this.axPreSyncOptionsDetailed1.TabIndex = 2;
            // 
            // axCommentsAndLabel
            // 
            this.axCommentsAndLabel.Dock = DockStyle.Top;
            this.axCommentsAndLabel.Location = new Point(0, 398);
            this.axCommentsAndLabel.Name = "axCommentsAndLabel";
            this.axCommentsAndLabel.Padding = new Padding(3, 0, 0, 1);
            this.axCommentsAndLabel.Size = new Size(588, 165);
            this.axCommentsAndLabel.TabIndex = 6;
            // 
            // axPreSyncOptions
            // 
            this.axPreSyncOptions.AutoSize = true;
            this.axPreSyncOptions.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.axPreSyncOptions.Dock = DockStyle.Top;
            this.axPreSyncOptions.Location = new Point(0, 374);
            this.axPreSyncOptions.Name = "axPreSyncOptions";
            this.axPreSyncOptions.Padding = new Padding(3, 0, 0, 0);
            this.axPreSyncOptions.Size = new Size(588, 24);
            this.axPreSyncOptions.TabIndex = 6;
            // 
            // axTransactionAndBackup
            // 
            this.axTransactionAndBackup.Dock = DockStyle.Top;
            this.axTransactionAndBackup.Location = new Point(0, 289);
            this.axTransactionAndBackup.Name = "axTransactionAndBackup";
            this.axTransactionAndBackup.Size = new Size(588, 85);
            this.axTransactionAndBackup.TabIndex = 5;
            // 
            // gbxSyncNow
            // 
            this.gbxSyncNow.Appearance.BackColor = Color.Transparent;
            this.gbxSyncNow.Appearance.Options.UseBackColor = true;
            this.gbxSyncNow.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.gbxSyncNow.Controls.Add(this.lblFileName2);
            this.gbxSyncNow.Controls.Add(this.edtSyncNow);
            this.gbxSyncNow.Controls.Add(this.lblFolder2);
            this.gbxSyncNow.Controls.Add(this.chkSaveToSyncNow);
            this.gbxSyncNow.Controls.Add(this.edtSyncNowFolder);
            this.gbxSyncNow.Dock = DockStyle.Top;
            this.gbxSyncNow.Location = new Point(0, 196);
            this.gbxSyncNow.Name = "gbxSyncNow";
            this.gbxSyncNow.Size = new Size(588, 93);
            this.gbxSyncNow.TabIndex = 2;
            this.gbxSyncNow.Visible = false;
            // 
            // lblFileName2
            // 
            this.lblFileName2.Location = new Point(23, 64);
            this.lblFileName2.Name = "lblFileName2";
            this.lblFileName2.Size = new Size(49, 13);
            this.lblFileName2.TabIndex = 13;
            this.lblFileName2.Text = "File name:";
            // 
            // edtSyncNow
            // 
            this.edtSyncNow.Location = new Point(90, 61);
            this.edtSyncNow.Name = "edtSyncNow";
            this.edtSyncNow.Size = new Size(365, 20);
            this.edtSyncNow.TabIndex = 12;
            this.edtSyncNow.TextChanged += new EventHandler(this.edtSyncNow_TextChanged);
            // 
            // lblFolder2
            // 
            this.lblFolder2.Location = new Point(23, 36);
            this.lblFolder2.Name = "lblFolder2";
            this.lblFolder2.Size = new Size(34, 13);
            this.lblFolder2.TabIndex = 11;
            this.lblFolder2.Text = "Folder:";
            // 
            // chkSaveToSyncNow
            // 
            this.chkSaveToSyncNow.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.chkSaveToSyncNow.Location = new Point(5, 4);
            this.chkSaveToSyncNow.Name = "chkSaveToSyncNow";
            this.chkSaveToSyncNow.Properties.AutoWidth = true;
            this.chkSaveToSyncNow.Properties.Caption = "Save a copy of the synchronization script";
            this.chkSaveToSyncNow.Size = new Size(220, 19);
            this.chkSaveToSyncNow.TabIndex = 1;
            this.chkSaveToSyncNow.CheckedChanged += new EventHandler(this.Ax_CheckedChanged);
            // 
            // edtSyncNowFolder
            // 
            this.edtSyncNowFolder.Location = new Point(90, 33);
            this.edtSyncNowFolder.Name = "edtSyncNowFolder";
            this.edtSyncNowFolder.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
                new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Glyph)});
            this.edtSyncNowFolder.Size = new Size(365, 20);
            this.edtSyncNowFolder.TabIndex = 2;
            this.edtSyncNowFolder.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.edtSyncNowFolder_ButtonClick);
            this.edtSyncNowFolder.TextChanged += new EventHandler(this.edtSyncNowFolder_TextChanged);
            // 
            // gbxCreateSyncScript
            // 
            this.gbxCreateSyncScript.Appearance.BackColor = Color.Transparent;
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
            this.gbxCreateSyncScript.Dock = DockStyle.Top;
            this.gbxCreateSyncScript.Location = new Point(0, 47);
            this.gbxCreateSyncScript.Name = "gbxCreateSyncScript";
            this.gbxCreateSyncScript.Size = new Size(588, 149);
            this.gbxCreateSyncScript.TabIndex = 2;
            // 
            // lblFileName
            // 
            this.lblFileName.Location = new Point(23, 63);
            this.lblFileName.Name = "lblFileName";
            this.lblFileName.Size = new Size(49, 13);
            this.lblFileName.TabIndex = 10;
            this.lblFileName.Text = "File name:";
            // 
            // edtFileNameCreateSyncScript
            // 
            this.edtFileNameCreateSyncScript.Location = new Point(89, 60);
            this.edtFileNameCreateSyncScript.Name = "edtFileNameCreateSyncScript";
            this.edtFileNameCreateSyncScript.Size = new Size(366, 20);
            this.edtFileNameCreateSyncScript.TabIndex = 3;
            this.edtFileNameCreateSyncScript.TextChanged += new EventHandler(this.edtFileNameCreateSyncScript_TextChanged);
            // 
            // lblFolder
            // 
            this.lblFolder.Location = new Point(23, 35);
            this.lblFolder.Name = "lblFolder";
            this.lblFolder.Size = new Size(34, 13);
            this.lblFolder.TabIndex = 8;
            this.lblFolder.Text = "Folder:";
            // 
            // edtFolderCreateSyncScript
            // 
            this.edtFolderCreateSyncScript.Location = new Point(89, 32);
            this.edtFolderCreateSyncScript.Name = "edtFolderCreateSyncScript";
            this.edtFolderCreateSyncScript.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
                new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Glyph)});
            this.edtFolderCreateSyncScript.Size = new Size(366, 20);
            this.edtFolderCreateSyncScript.TabIndex = 2;
            this.edtFolderCreateSyncScript.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.edtFolderCreateSyncScript_ButtonClick);
            this.edtFolderCreateSyncScript.TextChanged += new EventHandler(this.edtFolderCreateSyncScript_TextChanged);
            // 
            // lblSaveTo
            // 
            this.lblSaveTo.Location = new Point(23, 123);
            this.lblSaveTo.Name = "lblSaveTo";
            this.lblSaveTo.Size = new Size(32, 13);
            this.lblSaveTo.TabIndex = 5;
            this.lblSaveTo.Text = "Editor:";
            // 
            // rbtWrite
            // 
            this.rbtWrite.Location = new Point(5, 3);
            this.rbtWrite.Name = "rbtWrite";
            this.rbtWrite.Properties.AutoWidth = true;
            this.rbtWrite.Properties.Caption = "Save script to a file:";
            this.rbtWrite.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
            this.rbtWrite.Properties.RadioGroupIndex = 0;
            this.rbtWrite.Size = new Size(118, 19);
            this.rbtWrite.TabIndex = 1;
            this.rbtWrite.TabStop = false;
            this.rbtWrite.CheckedChanged += new EventHandler(this.Ax_CheckedChanged);
            // 
            // rbtDisplay
            // 
            this.rbtDisplay.EditValue = true;
            this.rbtDisplay.Location = new Point(5, 92);
            this.rbtDisplay.Name = "rbtDisplay";
            this.rbtDisplay.Properties.AutoWidth = true;
            this.rbtDisplay.Properties.Caption = "Open the script in an editor:";
            this.rbtDisplay.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
            this.rbtDisplay.Properties.RadioGroupIndex = 0;
            this.rbtDisplay.Size = new Size(157, 19);
            this.rbtDisplay.TabIndex = 1;
            this.rbtDisplay.CheckedChanged += new EventHandler(this.Ax_CheckedChanged);
            // 
            // edtEditorType
            // 
            this.edtEditorType.EditValue = "SQL Server 2008 Management Studio";
            this.edtEditorType.Location = new Point(89, 120);
            this.edtEditorType.Name = "edtEditorType";
            this.edtEditorType.Properties.AllowFocused = false;
            this.edtEditorType.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
                new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Glyph)});
            this.edtEditorType.Properties.ReadOnly = true;
            this.edtEditorType.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.edtEditorType.Size = new Size(366, 20);
            this.edtEditorType.TabIndex = 2;
            this.edtEditorType.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.edtEditorType_ButtonClick);
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 3;
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle());
            this.tableLayoutPanel1.Controls.Add(this.axSyncLabel, 2, 0);
            this.tableLayoutPanel1.Controls.Add(this.lblActions, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.cmbOutputActions, 1, 0);
            this.tableLayoutPanel1.Dock = DockStyle.Top;
            this.tableLayoutPanel1.Location = new Point(0, 10);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 2;
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 16F));
            this.tableLayoutPanel1.Size = new Size(588, 37);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // axSyncLabel
            // 
            this.axSyncLabel.Cursor = Cursors.Default;
            this.axSyncLabel.Dock = DockStyle.Left;
            this.axSyncLabel.Location = new Point(287, 3);
            this.axSyncLabel.Name = "axSyncLabel";
            this.axSyncLabel.Size = new Size(16, 20);
            this.axSyncLabel.TabIndex = 7;
            this.axSyncLabel.TabStop = false;
            this.axSyncLabel.TooltipText = null;
            this.axSyncLabel.TooltipTitle = null;
            // 
            // lblActions
            // 
            this.lblActions.Dock = DockStyle.Fill;
            this.lblActions.Location = new Point(3, 3);
            this.lblActions.Name = "lblActions";
            this.lblActions.Size = new Size(39, 20);
            this.lblActions.TabIndex = 5;
            this.lblActions.Text = "Actions:";
            // 
            // cmbOutputActions
            // 
            this.cmbOutputActions.Location = new Point(48, 3);
            this.cmbOutputActions.Name = "cmbOutputActions";
            this.cmbOutputActions.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
                new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cmbOutputActions.Properties.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
                new DevExpress.XtraEditors.Controls.LookUpColumnInfo("Key", "Key", 20, DevExpress.Utils.FormatType.None, "", false, DevExpress.Utils.HorzAlignment.Default, DevExpress.Data.ColumnSortOrder.None, DevExpress.Utils.DefaultBoolean.Default),
                new DevExpress.XtraEditors.Controls.LookUpColumnInfo("Value", "Value")});
            this.cmbOutputActions.Properties.DropDownRows = 4;
            this.cmbOutputActions.Properties.NullText = "";
            this.cmbOutputActions.Properties.PopupFormMinSize = new Size(50, 0);
            this.cmbOutputActions.Properties.PopupSizeable = false;
            this.cmbOutputActions.Properties.ShowFooter = false;
            this.cmbOutputActions.Properties.ShowHeader = false;
            this.cmbOutputActions.Size = new Size(233, 20);
            this.cmbOutputActions.TabIndex = 0;
            this.cmbOutputActions.EditValueChanged += new EventHandler(this.cmbOutputActions_SelectedIndexChanged);
            // 
            // AxSyncProcessing
            // 
            this.AutoScaleDimensions = new SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.Controls.Add(this.gbxPage);
            this.Name = "AxSyncProcessing";
            this.Size = new Size(598, 950);
            ((ISupportInitialize)(this.gbxPage)).EndInit();
            this.gbxPage.ResumeLayout(false);
            this.gbxPage.PerformLayout();
            ((ISupportInitialize)(this.gbxRecompareAfterSync)).EndInit();
            this.gbxRecompareAfterSync.ResumeLayout(false);
            this.gbxRecompareAfterSync.PerformLayout();
            ((ISupportInitialize)(this.chkRecompareAfterSync.Properties)).EndInit();
            ((ISupportInitialize)(this.gbxScriptFolder)).EndInit();
            this.gbxScriptFolder.ResumeLayout(false);
            this.gbxScriptFolder.PerformLayout();
            ((ISupportInitialize)(this.chkOpenScriptFolder.Properties)).EndInit();
            ((ISupportInitialize)(this.gbxSyncNow)).EndInit();
            this.gbxSyncNow.ResumeLayout(false);
            this.gbxSyncNow.PerformLayout();
            ((ISupportInitialize)(this.edtSyncNow.Properties)).EndInit();
            ((ISupportInitialize)(this.chkSaveToSyncNow.Properties)).EndInit();
            ((ISupportInitialize)(this.edtSyncNowFolder.Properties)).EndInit();
            ((ISupportInitialize)(this.gbxCreateSyncScript)).EndInit();
            this.gbxCreateSyncScript.ResumeLayout(false);
            this.gbxCreateSyncScript.PerformLayout();
            ((ISupportInitialize)(this.edtFileNameCreateSyncScript.Properties)).EndInit();
            ((ISupportInitialize)(this.edtFolderCreateSyncScript.Properties)).EndInit();
            ((ISupportInitialize)(this.rbtWrite.Properties)).EndInit();
            ((ISupportInitialize)(this.rbtDisplay.Properties)).EndInit();
            ((ISupportInitialize)(this.edtEditorType.Properties)).EndInit();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            ((ISupportInitialize)(this.cmbOutputActions.Properties)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

    }
}
