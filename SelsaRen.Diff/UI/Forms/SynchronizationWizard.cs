/*
 * Drives a four-page modal wizard that turns the current comparison project's checked objects into
 * a synchronization script, then saves it, runs it, or applies it to a script-folder or
 * source-control destination. The constructor snapshots the project options and comparison
 * direction, and closing without a successful finish writes them back. Arriving on the
 * output-options page generates a temporary script behind a progress dialog and loads the
 * summaries. Next on the last page runs MakeFinish, which confirms, optionally snapshots, then
 * syncs files or copies the script. Option-change handlers set m_needGenerateScript and
 * m_needUpdateSummaries. An object-list change also drops the cached file actions and
 * source-control synchronizer.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.SqlClient;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Security.Permissions;
using System.Text;
using System.Windows.Forms;
using SelsaRen.Common.SC;
using SelsaRen.Common.SourceControl.Interfaces;
using SelsaRen.Common.UI;
using SelsaRen.Common.UI.Forms;
using SelsaRen.Common.Logging;
using SelsaRen.Diff.Common;
using SelsaRen.Diff.Engine.Helper;
using SelsaRen.Diff.Engine.Db;
using SelsaRen.Diff.Engine.Comments;
using SelsaRen.Diff.Engine.SourceControls;
using SelsaRen.Diff.UI.Controls;
using SelsaRen.Diff.UI.Controls.Synchronize;
using SelsaRen.Diff.UI.ProgressInfos;
using SelsaRen.Diff.Engine;
using SelsaRen.Diff.Properties;
using DevExpress.XtraBars.Navigation;
using DevExpress.XtraEditors;

namespace SelsaRen.Diff.UI.Forms
{
    /// <summary>
    /// Modal form. Callers open it through ShowWizard and, after an OK result, read SavedFile. The
    /// page order in tabWizard is the step order: direction, dependencies, output options, summary
    /// and warnings. Back and Next move by page index.
    /// </summary>
    internal class SynchronizationWizard : XtraForm
    {
        #region Delegates

        /// <summary>
        /// Delegate types handed to Control.Invoke, which needs a concrete delegate. Each one
        /// matches the method it wraps, so that method can run on the main form's thread when the
        /// calling code is not already on it.
        /// </summary>
        private delegate void SynchronizeFilesWithSourceControlDelegate(IProgressInfo pi);
        private delegate bool FindLockedFilesDelegate();
        private delegate void OnCreatingSnapshot();
        private delegate void OnCreatingRollbackScript();

        #endregion Delegates

        #region Fields

        /// <summary>
        /// XML snapshot of CP.Options taken in the constructor. RestoreOldOptions writes it back
        /// when the form closes without a successful finish.
        /// </summary>
        private string m_savedOptions;
        /// <summary>
        /// Comparison direction captured with m_savedOptions and restored together with it.
        /// </summary>
        private ComparisonDirection m_savedComparisonDirection;
        /// <summary>
        /// Progress dialog used by SynchronizeFiles while OnSyncScriptFolder writes to the folder
        /// or source control.
        /// </summary>
        private DiffProgressForm m_progressBarFormForSynchronizationToSC;
        /// <summary>
        /// Stays true until a finish path succeeds. While true, CanClose may ask the user to
        /// confirm leaving an unfinished synchronization.
        /// </summary>
        bool m_cancelAction = true;
        /// <summary>
        /// Set once LoadOptions has run. The object-list handler reloads the dependencies view only
        /// after this point.
        /// </summary>
        private bool m_loaded;

        private bool m_dirtyBeforeChanges;
        /// <summary>
        /// Cleared only when MakeFinish completes. While set, the FormClosing handler rolls the
        /// options back.
        /// </summary>
        bool m_optionsShouldBeRestored = true;
        /// <summary>
        /// Progress dialog shared by script generation and snapshot/rollback generation. Each run
        /// replaces it with a new instance.
        /// </summary>
        private DiffProgressForm m_progressBarFormForSync;
        /// <summary>
        /// Cached script-folder actions for folder and source-control destinations. Null means
        /// FileActions rebuilds them on the next read.
        /// </summary>
        private List<ScriptFolderAction> m_fileActions;
        /// <summary>
        /// Created lazily by FindLockedFiles or SynchronizeFilesWithSourceControl and reused by
        /// both. The object-list handler disposes it after undoing any check-outs.
        /// </summary>
        private ScSynchronizerBase m_scSynchronizer;
        /// <summary>
        /// Path reported through SavedFile. It is empty until MakeFinish reaches its save stage.
        /// </summary>
        string m_savedFile = string.Empty;
        /// <summary>
        /// Full path of the most recently generated temporary script. It is static, so every wizard
        /// instance sees the last value written.
        /// </summary>
        static string s_lastOutputFile = string.Empty;
        /// <summary>
        /// True when the summary page must be reloaded before the next locked-file report.
        /// LoadSummaries clears it and SetNeedGenerateScript sets it.
        /// </summary>
        bool m_needUpdateSummaries = true;
        /// <summary>
        /// True while the temporary script is stale. GenerateScriptInner clears it only after every
        /// step for the destination type has succeeded.
        /// </summary>
        bool m_needGenerateScript = true;

        private SimpleButton btnCancel;
        private SimpleButton btnNext;
        private SimpleButton btnBack;
        private SimpleButton btnSaveAsBatch;
        private GroupControl gbxTop;
        private PictureEdit pbxLogo;
        private GroupControl gbxStatus;
        private LabelControl lblDatasource1;
        private PictureEdit picDirection;
        private LabelControl lblCounts;
        private LabelControl lblDatasource2;
        private PictureEdit picDatasource1;
        private PictureEdit picDatasource2;
        private axSyncWizardSteps axSyncWizardSteps;
        private Panel pnlMain;
        private TableLayoutPanel tableLayoutPanel1;
        private LabelControl lblDescription;
        private axInfoTip axInfoTipSaveAsBatch;
        private TableLayoutPanel tlpBottomBar;
        private NavigationFrame tabWizard;
        private NavigationPage tabSyncDirection;
        private AxSyncDirectionOptions axSyncDirectionOptions;
        private NavigationPage tabDependencies;
        private NavigationPage tabOutputsOptions;
        private AxSyncProcessing axSyncProcessing;
        private NavigationPage tabSummaryAndWarnings;
        private AxSummaries axSummaries;
        private axDependenciesView axDependenciesView;
        #endregion

        #region Constructor / Destructor

        /// <summary>
        /// Sets up the controls, records the state to restore on cancel, and subscribes to the
        /// child controls' change events so that edits mark the script as stale.
        /// </summary>
        public SynchronizationWizard()
        {
            InitializeComponent();

            // Taken before any page can edit options, so a rollback returns to the state the
            // wizard was opened with.
            m_savedOptions = CP.Options.AsXmlString;
            m_savedComparisonDirection = CP.ComparisonDirection;

            // A backup-option change only marks the script stale. A general processing-option
            // change also marks the project dirty and refreshes the status strip.
            axSyncProcessing.BackupOptionsChanged += axSyncProcessing_BackupOptionsChanged;
            axSyncProcessing.OptionsChanged += axSyncProcessing_OptionsChanged;
            axDependenciesView.OptionsChanged += axDependencies_OptionsChanged;

            // Direction-page edits and changes to the selected object list are handled separately,
            // because only a list change discards the cached file actions and synchronizer.
            axSyncDirectionOptions.OptionsChanged += axSyncDirectionOptions_OptionsChanged;
            axSyncDirectionOptions.ObjectListChanged += axSyncDirectionOptions_ObjectListChanged;

            axInfoTipSaveAsBatch.CreateSuperTip(GuiStrings.SaveAutomationScript, GuiStrings.SaveAutomationScriptDesc);

            // Paints the status strip for the initially selected page. The structure is then
            // flagged to recompute object order and dependencies before the next script is built.
            UpdateStatusBar();
            (CP.Structure as StructureCatalog).NeedInvestigateOrderAndDependencies = true;
            ApplyUILanguage();
        }

        #endregion

        #region Properties

        /// <summary>
        /// After an OK result this is either the user-chosen ScriptPath or, when no save was
        /// chosen, the temporary script path itself.
        /// </summary>
        public String SavedFile
        {
            get
            {
                return m_savedFile;
            }
        }

        /// <summary>
        /// Adds one extended window-style bit to whatever the base form already requests when its
        /// window handle is created.
        /// </summary>
        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams cp = base.CreateParams;
                cp.ExStyle |= 0x02000000;
                return cp;
            }
        }

        /// <summary>
        /// Shortcut to the shared root project. It owns SynchronizationWizardOptions and the dirty
        /// flag.
        /// </summary>
        private static DiffProject RootDiffProject 
        { 
            get 
            { 
                return Commons.RootDiffProject; 
            } 
        }

        /// <summary>
        /// Shortcut to the shared current project. It holds the options, catalog, structure and
        /// both databases this wizard reads and changes.
        /// </summary>
        private static CoreProject CP 
        { 
            get 
            { 
                return Commons.CurrentProject; 
            } 
        }

        /// <summary>
        /// Built lazily, and only when the destination is source control or a script folder, from
        /// the destination info and the type-to-file-name map. For any other destination it returns
        /// null, and each later read repeats the type check because nothing is cached.
        /// </summary>
        internal List<ScriptFolderAction> FileActions
        {
            get
            {
                if (m_fileActions == null)
                {
                    DiffDataSourceType type = Commons.CurrentProject.DestinationDatabase.DatabaseInfo.DiffSourceType;
                    if (type == DiffDataSourceType.SourceControl
                        || type == DiffDataSourceType.ScriptFolder)
                    {
                        m_fileActions = CP.BuildScriptFolderActions(Commons.CurrentProject.DestinationDatabase.DatabaseInfo, CP.MapDbTypeToFileName2);
                    }
                }

                return m_fileActions;
            }
        }

        #endregion Properties

        #region Private & internal methods

        /// <summary>
        /// Sets the datasource label and image for specified datasource
        /// </summary>
        private void SetDataSource(bool source, IDiffDatabaseInfo dbi)
        {
            // When source is true, the first label and picture of the status strip show the source
            // side. Otherwise the second pair shows the destination side.
            PictureEdit pic = source ? picDatasource1 : picDatasource2;
            LabelControl lbl = source ? lblDatasource1 : lblDatasource2;

            switch (dbi.DiffSourceType)
            {
                case DiffDataSourceType.Backup:
                    // A backup without BackupInfo keeps whatever text the label already had and
                    // only gets the backup icon.
                    if (((IBackupDatasource)dbi).BackupInfo != null)
                    {
                        lbl.Text = dbi.DatasourceDisplayName;
                    }

                    pic.Image = ImageHelper.Instance[ImageHelper.Png16.DATABASE_BACKUP];
                    break;
                case DiffDataSourceType.Database:
                    // The display name is shortened to at most 40 characters for the label, as for
                    // snapshots and script folders.
                    lbl.Text = FileHelper.GetFilePathForMenu(dbi.DatasourceDisplayName, 40);
                    pic.Image = ImageHelper.Instance[ImageHelper.Png16.DATABASE];
                    break;
                case DiffDataSourceType.Snapshot:
                    lbl.Text = FileHelper.GetFilePathForMenu(dbi.DatasourceDisplayName, 40);
                    pic.Image = ImageHelper.Instance[ImageHelper.Png16.DATABASE_SNAPSHOT];
                    break;
                case DiffDataSourceType.SourceControl:
                    // Source-control sides show the server rather than a path.
                    lbl.Text = dbi.Server;
                    pic.Image = ImageHelper.Instance[ImageHelper.Png16.DATABASE_SC];
                    break;
                case DiffDataSourceType.ScriptFolder:
                    lbl.Text = FileHelper.GetFilePathForMenu(dbi.DatasourceDisplayName, 40);
                    pic.Image = ImageHelper.Instance[ImageHelper.Png16.FOLDER_CLOSED];
                    break;
                case DiffDataSourceType.Database | DiffDataSourceType.Snapshot:
                    break;
            }
        }

        /// <summary>
        /// Recomputes the status strip, header icon and direction icon from the selected page and
        /// the current project. It runs on every page change and option change.
        /// </summary>
        internal void UpdateStatusBar()
        {
            // The strip is hidden on the first page, where the direction is still being chosen.
            if (tabWizard.SelectedPage == tabSyncDirection)
            {
                gbxStatus.Visible = false;
            }
            else
            {
                gbxStatus.Visible = true;
            }

            // The dependencies page shows the number of dependent objects. The two later pages
            // show how many objects are checked for synchronization. On the first page the text is
            // left unchanged because the strip is hidden.
            if (tabWizard.SelectedPage == tabDependencies)
            {
                lblCounts.Text = ControlStrings.DependentObjectsColon + Commons.CurrentProject.Structure.DependentObjects.Length.ToString(CultureInfo.InvariantCulture);
            }
            else if (tabWizard.SelectedPage == tabOutputsOptions || tabWizard.SelectedPage == tabSummaryAndWarnings)
            {
                lblCounts.Text = ControlStrings.SelectedForSynchronizationColon + CP.Catalog.CountCheckedForSynchronize.ToString(CultureInfo.InvariantCulture);
            }

            if (tabWizard.SelectedPage == tabSyncDirection)
            {
                pbxLogo.Image = ImageHelper.Instance[ImageHelper.Png32.SWAP];
            }
            else if (tabWizard.SelectedPage == tabDependencies)
            {
                pbxLogo.Image = ImageHelper.Instance[ImageHelper.Png32.DEPENDENCIES];
            }
            else if (tabWizard.SelectedPage == tabSummaryAndWarnings)
            {
                pbxLogo.Image = ImageHelper.Instance[ImageHelper.Png32.SUMMARIES_AND_WARNINGS];
            }
            else if (tabWizard.SelectedPage == tabOutputsOptions)
            {
                pbxLogo.Image = ImageHelper.Instance[ImageHelper.Png32.EXPORT_TO_SCRIPT];
            }

            // Both sides are refreshed each time, because the direction page can swap which
            // database is source and which is destination.
            SetDataSource(true, CP.Database1.DatabaseInfo);
            SetDataSource(false, CP.Database2.DatabaseInfo);

            // One-way comparison shows the target icon. Every other direction shows the master
            // icon.
            if (CP.ComparisonDirection == ComparisonDirection.OneWay)
            {
                picDirection.Image = ImageHelper.Instance[ImageHelper.Png16.DIFF_TARGET];
            }
            else
            {
                picDirection.Image = ImageHelper.Instance[ImageHelper.Png16.DIFF_MASTER];
            }
        }

        /// <summary>
        /// Applies localized captions and tooltips. The tooltips double as the header description
        /// that SetCaption copies into lblDescription.
        /// </summary>
        protected void ApplyUILanguage()
        {
            Text = GuiStrings.SynchronizationWizard;
            tabSyncDirection.Text = GuiStrings.General;
            tabDependencies.Text = GuiStrings.Dependencies;
            tabOutputsOptions.Text = GuiStrings.OutputOptions;
            tabSummaryAndWarnings.Text = GuiStrings.ScriptResult;

            tabSyncDirection.ToolTip = GuiStrings.GeneralHeader;
            tabDependencies.ToolTip = GuiStrings.DependenciesHeader;
            tabOutputsOptions.ToolTip = GuiStrings.OutputOptionsHeader;
            tabSummaryAndWarnings.ToolTip = GuiStrings.ScriptResultHeader;

            btnBack.Text = GuiStrings.Back;
            btnNext.Text = GuiStrings.Next;
            btnCancel.Text = GuiStrings.Cancel;

            // The automation-script button starts hidden. Only ProcessCurrentStep shows it, on
            // arrival at the summary page, and Back hides it again.
            btnSaveAsBatch.Visible = false;
            axInfoTipSaveAsBatch.Visible = false;
        }

        /// <summary>
        /// Load options, show a wizard to the user, and update datasource information as needed.
        /// </summary>
        /// <param name="owner">Parent window. When passed, wizard's position relative to the parent.</param>
        public DialogResult ShowWizard(IWin32Window owner)
        {
            // The order matters. Tags take the current server and database names before the
            // controls load options. SetNeedGenerateScript then forces a fresh script on the first
            // visit to the output-options page, whatever state an earlier wizard left behind.
            UpdateTagsHelper();
            LoadOptions();
            SetNeedGenerateScript();
            CheckInterface();
            ApplyUILanguage();

            SetCaption();
            return ShowDialog(owner);
        }

        /// <summary>
        /// Kept as a single entry point for re-evaluating the UI after option changes. At present
        /// it only refreshes the status strip.
        /// </summary>
        private void CheckInterface()
        {
            UpdateStatusBar();
        }

        /// <summary>
        /// Updates the tags helper with values relevant for this synchronization.
        /// </summary>
        private void UpdateTagsHelper()
        {
            // Copies the package template name and both servers and databases into the shared tags
            // helper, so later text built from tags refers to this synchronization.
            TagsHelper.Instance.Template = CP.Options.Package.PackageAppName;
            TagsHelper.Instance.Server = CP.SourceDatabase.DatabaseInfo.ServerName;
            TagsHelper.Instance.Server2 = CP.DestinationDatabase.DatabaseInfo.ServerName;
            TagsHelper.Instance.Database = CP.SourceDatabase.DatabaseInfo.DatabaseName;
            TagsHelper.Instance.Database2 = CP.DestinationDatabase.DatabaseInfo.DatabaseName;
        }

        /// <summary>
        /// Set the label showing the selected tab and description.
        /// </summary>
        private void SetCaption()
        {
            // Makes Enter trigger Next on every page, including the last page where Next finishes
            // the wizard.
            AcceptButton = btnNext;

            Text = GuiStrings.SynchronizationWizard;
            lblDescription.Text = tabWizard.SelectedPage.ToolTip;

            // Back is hidden and disabled on the first page, where it has nowhere to go.
            btnBack.Enabled = btnBack.Visible = tabWizard.SelectedPage != tabSyncDirection;

            btnNext.Text = GuiStrings.Next;
            // Shrinks the auto-sized button back to its minimum before the caption changes, so its
            // width follows the new text rather than an earlier, longer one.
            btnNext.Size = btnNext.MinimumSize;
            if (tabWizard.SelectedPage == tabSummaryAndWarnings)
            {
                // On the last page the caption reflects the chosen output. Write and SaveToFile
                // show CreateScript, Execute shows Synchronize, and any other action shows Create.
                var outputAction = axSyncProcessing.CurrentOutputAction;
                switch (outputAction)
                {
                    case SynchronizationWizardOptions.OutputAction.Write:
                    case SynchronizationWizardOptions.OutputAction.SaveToFile:
                        btnNext.Text = GuiStrings.CreateScript;
                        break;
                    case SynchronizationWizardOptions.OutputAction.Execute:
                        btnNext.Text = GuiStrings.Synchronize;
                        break;
                    default:
                        btnNext.Text = GuiStrings.Create;
                        break;
                }
            }
            else
            {
                btnNext.Text = GuiStrings.Next;
            }
        }

        /// <summary>
        /// Loads the wizard options.
        /// </summary>
        public void LoadOptions()
        {
            // Loading values into the controls can fire their change events, which set IsDirty.
            // The prior dirty flag is captured here and put back afterwards, so opening the wizard
            // alone does not mark the project modified.
            bool dirty = RootDiffProject.IsDirty;

            axSyncDirectionOptions.LoadOptions();

            axSyncProcessing.LoadOptions(RootDiffProject.SynchronizationWizardOptions);

            m_loaded = true;
            RootDiffProject.IsDirty = dirty;
        }

        /// <summary>
        /// Saves the script options.
        /// </summary>
        /// <returns></returns>
        public bool SaveScriptOptions()
        {
            // Writes the direction page and the dependencies view back into the project. It always
            // returns true, so SaveOptions never stops at this step.
            axSyncDirectionOptions.SaveOptions();
            axDependenciesView.SaveOptions();

            return true;
        }

        /// <summary>
        /// Full save used by MakeFinish. Script options go first, then the output-processing
        /// settings into the root project's wizard options.
        /// </summary>
        private bool SaveOptions()
        {
            if (!SaveScriptOptions())
            {
                return false;
            }

            axSyncProcessing.SaveOptions(RootDiffProject.SynchronizationWizardOptions);

            return true;
        }

        /// <summary>
        /// Page 0 has no predecessor. Otherwise the steps indicator and frame move back one page
        /// and ProcessCurrentStep refreshes captions and status for it.
        /// </summary>
        private void btnBack_Click(object sender, EventArgs e)
        {
            int index = tabWizard.SelectedPageIndex;

            if (index == 0)
            {
                return;
            }

            UpdateAutomationScriptButtonVisibility(false);
            axSyncWizardSteps.SetCurrentStep(index - 1);
            tabWizard.SelectedPage = (NavigationPage)tabWizard.Pages[index - 1];
            ProcessCurrentStep();
        }

        /// <summary>
        /// Checks if a synchronization file already exists and, if yes, prompts the user what to do.
        ///	No reaction to a cancel answer by the user.
        /// </summary>
        /// <param name="fileName">Defines the name of the file to check for.</param>
        /// <returns>
        /// True: File does not exist - or user answered 'yes' to overwrite file.
        /// False: File exists and user answered 'no' to overwrite.
        /// </returns>
        private bool CheckSynchronizationFile(string fileName)
        {
            // Any answer other than Yes, including No and Cancel, returns false, so MakeFinish
            // stops without copying.
            if (File.Exists(fileName))
            {
                DialogResult result = MetroMessage.Question(
                    this,
                    string.Format(
                        CultureInfo.InvariantCulture,
                        GuiStrings.SynchronizationFileAlreadyExists,
                        fileName
                    ),
                    MessageBoxButtons.YesNoCancel
                );
                if (result != DialogResult.Yes)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// When regeneration is pending, GenerateScriptInner runs under a modal progress form and
        /// the result is true only if that form closes with OK. When nothing is pending it returns
        /// true at once, because the existing temporary script is still current.
        /// </summary>
        private bool GenerateScript()
        {
            bool ok;

            if (m_needGenerateScript)
            {
                // The progress info is told whether the destination is source control, since only
                // then does the work include the locked-file check.
                var progressInfo = new SynchronizationProgressInfo(Commons.CurrentProject.DestinationDatabase.DatabaseInfo.DiffSourceType == DiffDataSourceType.SourceControl);
                try
                {
                    m_progressBarFormForSync = new DiffProgressForm(progressInfo, true);
                    progressInfo.ProgressForm = m_progressBarFormForSync;
                    progressInfo.Project = CP;

                    progressInfo.OnStartWork += GenerateScriptInner;
                    ok = (DialogResult.OK == m_progressBarFormForSync.ShowDialog(this));
                }
                finally
                {
                    // The finally block detaches the project from the progress info even if the
                    // dialog throws.
                    progressInfo.Project = null;
                    progressInfo = null;
                }
            }
            else
            {
                return !m_needGenerateScript;
            }

            return ok;
        }

        /// <summary>
        /// Work run by the progress form. It returns true when m_needGenerateScript ends up false.
        /// Every failure leaves the flag true, so the next Next or Finish retries the whole
        /// sequence.
        /// </summary>
        private bool GenerateScriptInner()
        {
            if (m_needGenerateScript)
            {
                // Options from the direction and dependencies pages are written first, so the
                // generated script reflects what the user currently sees.
                if (!SaveScriptOptions())
                {
                    return false;
                }

                if (!Core.IsSupportedDatasourceType(Commons.CurrentProject.DestinationDatabase.DatabaseInfo.DiffSourceType))
                {
                    return false;
                }

                switch (Commons.CurrentProject.DestinationDatabase.DatabaseInfo.DiffSourceType)
                {
                    case DiffDataSourceType.SourceControl:
                    case DiffDataSourceType.ScriptFolder:
                        // For folder and source-control destinations the temporary script is
                        // generated first. Only on success are the file actions rebuilt from the
                        // new catalog state.
                        m_needGenerateScript = !OnGenTempScript();

                        if (!m_needGenerateScript)
                        {
                            m_fileActions = CP.BuildScriptFolderActions(Commons.CurrentProject.DestinationDatabase.DatabaseInfo, CP.MapDbTypeToFileName2);

                            if (Commons.CurrentProject.DestinationDatabase.DatabaseInfo.DiffSourceType == DiffDataSourceType.SourceControl)
                            {
                                // The lock check can show message boxes and talk to source
                                // control. It is run on the main form's thread through Invoke when
                                // called from elsewhere. If the check fails, the flag is set back
                                // to true even though the script was written.
                                if (MainForm.Instance.InvokeRequired)
                                {
                                    m_needGenerateScript = !(bool)MainForm.Instance.Invoke(new FindLockedFilesDelegate(FindLockedFiles));
                                }
                                else
                                {
                                    m_needGenerateScript = !FindLockedFiles();
                                }
                            }
                        }
                        break;
                    default:
                        m_needGenerateScript = !OnGenTempScript();
                        break;
                }
            }

            return !m_needGenerateScript;
        }

        /// <summary>
        /// Runs only when at least one pre-synchronization snapshot or rollback option is on. The
        /// dialog result is ignored, so MakeFinish carries on whether or not this step finished.
        /// </summary>
        private void GenerateSnapshotAndRollbackScript()
        {
            if (Commons.CurrentProjectOptions.CreateSnapshotPriorSync
                || Commons.CurrentProjectOptions.CreateDiffSnapshotPriorSync
                || Commons.CurrentProjectOptions.CreateRollbackScriptPriorSync)
            {
                var progressInfo = new GenerateSnapshotAndRollbackProgressInfo();

                try
                {
                    m_progressBarFormForSync = new DiffProgressForm(progressInfo, true);
                    progressInfo.ProgressForm = m_progressBarFormForSync;
                    progressInfo.Project = CP;

                    progressInfo.OnStartWork += ProcessSnapshotAndRollbackScript;
                    m_progressBarFormForSync.ShowDialog(this);
                }
                finally
                {
                    progressInfo.Project = null;
                    progressInfo = null;
                }
            }
        }

        /// <summary>
        /// Runs the enabled steps in a fixed order: snapshot, then diff snapshot, then rollback
        /// script. Each starts a progress stage with -1 as its count and then runs on the main
        /// form's thread.
        /// </summary>
        private void ProcessSnapshotAndRollbackScript()
        {
            // 1. Create snapshot
            if (Commons.CurrentProjectOptions.CreateSnapshotPriorSync)
            {
                CP.StageStart(ProgressStage.CreatingSnapshot, -1);

                if (MainForm.Instance.InvokeRequired)
                {
                    MainForm.Instance.Invoke(new OnCreatingSnapshot(PreSyncOptions.CreateSnapshot));
                }
                else
                {
                    PreSyncOptions.CreateSnapshot();
                }
            }

            // 2. Create diff snapshot
            if (Commons.CurrentProjectOptions.CreateDiffSnapshotPriorSync)
            {
                CP.StageStart(ProgressStage.CreatingDiffSnapshot, -1);

                if (MainForm.Instance.InvokeRequired)
                {
                    MainForm.Instance.Invoke(new OnCreatingSnapshot(PreSyncOptions.CreateDiffSnapshot));
                }
                else
                {
                    PreSyncOptions.CreateDiffSnapshot();
                }
            }

            // 3. Create rollback script
            if (Commons.CurrentProjectOptions.CreateRollbackScriptPriorSync)
            {
                CP.StageStart(ProgressStage.CreatingRollbackScript, -1);

                if (MainForm.Instance.InvokeRequired)
                {
                    MainForm.Instance.Invoke(new OnCreatingRollbackScript(PreSyncOptions.CreateRollbackScript));
                }
                else
                {
                    PreSyncOptions.CreateRollbackScript();
                }
            }
        }

        // May throw SelsaRen.Diff.Common.DiffApplicationException
        private ScSynchronizerBase CreateSCSync()
        {
            // Connects to the destination repository and wraps its root folder in a synchronizer
            // bound to the current FileActions. Any connection failure becomes a
            // DiffApplicationException here, after ConnectToSourceControl has already shown its
            // own message.
            ISCConnectionInfo connectInfo = Commons.CurrentProject.DestinationDatabase.DatabaseInfo;
            ISourceControlFolder root = ConnectToSourceControl();
            if (root == null)
            {
                throw new DiffApplicationException(ControlStrings.RootFolderIsInvalid);
            }
            // A root with no local path is mapped to the connection's working folder before files
            // are compared.
            if (string.IsNullOrEmpty(root.LocalPath))
            {
                root.SetLocalPath(connectInfo.WorkingFolder, true);
            }

            // For TFS the root folder's contents are fetched with Get before the synchronizer is
            // created.
            if (SelsaRen.Diff.Engine.SourceControls.SrcControl.Instance.IsTFS)
            {
                root.Get(true, true);
            }

            return new SCSynchronizer(root, FileActions);
        }

        /// <summary>
        /// Finds the locked files.
        /// </summary>
        /// <returns>Bool indicating if synchronization can proceed</returns>
        private bool FindLockedFiles()
        {
            string msg = string.Format(CultureInfo.InvariantCulture,
                strings.ConnectingToAt,
                Commons.CurrentProject.DestinationDatabase.DatabaseInfo.SourceControlType,
                Commons.CurrentProject.DestinationDatabase.DatabaseInfo.Server);

            // Starts the checking stage with one progress step for each file action.
            CP.StageStart(ProgressStage.CheckingFiles, FileActions.Count);

            // Get local file list for script recursively
            if (m_scSynchronizer == null)
            {
                // Creation failures end the check with false and add no warning, because the
                // failure was already reported to the user or the root folder was invalid.
                try
                {
                    m_scSynchronizer = CreateSCSync();
                }
                catch (SourceControlErrorException)
                {
                    return false;
                }
                catch (DiffApplicationException)
                {
                    return false;
                }
            }

            try
            {
                // Every action's warning, if any, is added to the project warnings. The method
                // still returns true, and MakeFinish later refuses to execute when any of them
                // marks a locked file.
                foreach (ScriptFolderAction fileAction in FileActions)
                {
                    var warning = m_scSynchronizer.GetWarning(fileAction);
                    if (warning != null)
                    {
                        Commons.CurrentProject.Warnings.Add(warning);
                    }
                    CP.UpdateProgress(
                        string.Format(
                            System.Globalization.CultureInfo.CurrentCulture, 
                            strings.Checking,
                            fileAction.FilePath
                        )
                    );
                }
                return true;
            }
            catch (SourceControlErrorException ex)
            {
                // A source-control failure during the scan becomes a high-priority warning that
                // carries the failing item and the server response, and the check returns false.
                Warning warning = new Warning(
                    0,
                    WarningPriority.High,
                    ex.Message,
                    ex.SourceControlItem,
                    ex.SourceControlResponse
                );
                Commons.CurrentProject.Warnings.Add(warning);
            }

            return false;
        }

        private ISourceControlFolder ConnectToSourceControl()
        {
            // Returns null on each failure, after showing a warning. This covers an unknown
            // source-control type, a failed connect, and a project path that cannot be found.
            var root = (ISourceControlFolder)null;

            ISCConnectionInfo connectInfo = Commons.CurrentProject.DestinationDatabase.DatabaseInfo;
            if (!SrcControl.Instance
                .SetActiveSourceControlImplementor(Commons.CurrentProject.DestinationDatabase.DatabaseInfo.SourceControlType))
            {
                MetroMessage.Warning(this, SrcControl.Instance.ErrorMessage, MessageBoxButtons.OK);
                return null;
            }

            SrcControl.Instance.SetConnectionString(connectInfo);
            SrcControl.Instance.SetWorkingFolder(connectInfo.WorkingFolder);
            if (!SrcControl.Instance.Connect())
            {
                MetroMessage.Warning(this, SrcControl.Instance.ErrorMessage, MessageBoxButtons.OK);
                return null;
            }

            // With an empty project path, root stays null. CreateSCSync then treats that as an
            // invalid root folder.
            if (connectInfo.ProjectPath.Length > 0)
            {
                root = SrcControl.Instance.FindRepositoryNodeWhenTreeDoesntExpanded(connectInfo.ProjectPath);
                if (root == null)
                {
                    MetroMessage.Warning(this, string.Format(CultureInfo.InvariantCulture,
                        strings.SourceControlProjectNotFound, connectInfo.ProjectPath), MessageBoxButtons.OK);
                    return null;
                }
            }
            return root;
        }

        private void SynchronizeFilesWithSourceControl(IProgressInfo pi)
        {
            // Reuses the synchronizer from the locked-file check when it exists, so check-outs
            // made there are not repeated.
            if (m_scSynchronizer == null)
            {
                m_scSynchronizer = CreateSCSync();
            }

            // Progress goes to the synchronizer only for this run and is cleared in finally.
            m_scSynchronizer.Progress = pi;
            try
            {
                // Off the UI thread, non-native destinations run Synchronize through Invoke on
                // this form, while native ones run directly. SyncFolder is passed as the callback
                // that writes the actual files.
                if (InvokeRequired)
                {
                    if (!CP.DestinationDatabase.DatabaseInfo.IsNative)
                    {
                        Invoke(new ScSynchronizerBase.SynchronizeDelegate(m_scSynchronizer.Synchronize),
                            RootDiffProject.SynchronizationWizardOptions.SourceControlComments,
                            RootDiffProject.SynchronizationWizardOptions.SourceControlLabelName,
                            new ScSynchronizerBase.OnGenerateScriptFolder(SyncFolder), FileActions);
                    }
                    else
                    {
                        m_scSynchronizer.Synchronize(RootDiffProject.SynchronizationWizardOptions.SourceControlComments,
                            RootDiffProject.SynchronizationWizardOptions.SourceControlLabelName,
                            new ScSynchronizerBase.OnGenerateScriptFolder(SyncFolder), FileActions);
                    }
                }
                else
                {
                    m_scSynchronizer.Synchronize(RootDiffProject.SynchronizationWizardOptions.SourceControlComments,
                        RootDiffProject.SynchronizationWizardOptions.SourceControlLabelName,
                        new ScSynchronizerBase.OnGenerateScriptFolder(SyncFolder), FileActions);
                }
            }
            finally
            {
                m_scSynchronizer.Progress = null;
            }
        }

        // Backups script folder before synchronization
        private static void BackupScriptsFolder(String snapshotFilePath)
        {
            // An empty or null snapshot path means no backup is taken.
            if (!String.IsNullOrEmpty(snapshotFilePath))
            {
                Core.CreateSnapshot(CP.DestinationDatabase.DatabaseInfo,
                    snapshotFilePath, null, CP.MapDbTypeToFileName2, false, null);
            }
        }

        // Synchronize actions list with script folder
        private void SyncFolder(List<ScriptFolderAction> actions, IProgressInfo pi)
        {
            // Turns off IncludeError for the folder write. OnSyncScriptFolder saves the previous
            // value and restores it in its finally block.
            Commons.CurrentProjectOptions.CommonGeneral.IncludeError = false;

            // The helper's second argument is false only for a source-control destination whose
            // type equals "mercurial", ignoring case. For example, "Mercurial" gives false, while
            // any script-folder destination gives true.
            ScriptFolderHelper sfh =
                new ScriptFolderHelper(actions,
                CP.DestinationDatabase.DatabaseInfo.DiffSourceType != DiffDataSourceType.SourceControl ||
                    !string.Equals(
                        CP.DestinationDatabase.DatabaseInfo.SourceControlType,
                        "mercurial",
                        StringComparison.InvariantCultureIgnoreCase
                    ),
                CP
            );

            // The read-only prompt applies to plain script folders only. Any answer but Yes throws
            // and aborts the folder write before anything is changed.
            if (CP.DestinationDatabase.DatabaseInfo.DiffSourceType != DiffDataSourceType.SourceControl)
            {
                if (sfh.DetectReadOnlyFiles())
                {
                    var msg = string.Format(
                        CultureInfo.InvariantCulture,
                        strings.SomeFilesInFolderAreReadOnlyOverwriteThem,
                        ((IScriptFolderDatasource)CP.DestinationDatabase.DatabaseInfo).LocalScriptPath);
                    if (DialogResult.Yes != MetroMessage.Question(
                        this,
                        msg,
                        MessageBoxButtons.YesNoCancel
                    ))
                    {
                        throw new DiffApplicationException(strings.FolderSynchronizationWasCancelledByUser);
                    }
                }
            }

            // Backup and copy happen only when the destination folder already has content. I/O and
            // access errors are shown, but the synchronization still goes ahead.
            try
            {
                if (!axSyncProcessing.IsScriptFolderEmpty(CP.DestinationDatabase.ScriptFolderInfo.FolderPath))
                {
                    if (RootDiffProject.SynchronizationWizardOptions.BackupScriptsBeforeSynchronization)
                    {
                        BackupScriptsFolder(RootDiffProject.SynchronizationWizardOptions.BackupScriptsSnapshotFilePath);
                    }
                    if (RootDiffProject.SynchronizationWizardOptions.CopyScriptFolder)
                    {
                        PreSyncOptions.CopyScriptsFolder(CP.DestinationDatabase.ScriptFolderInfo.FolderPath,
                            RootDiffProject.SynchronizationWizardOptions.CopyScriptFolderDirectory);
                    }
                }
            }
            catch (IOException e)
            {
                MetroMessage.Exception(this, e);
            }
            catch (UnauthorizedAccessException e)
            {
                MetroMessage.Exception(this, e);
            }

            /* test for read only and abort if found */
            sfh.TestFilesWritable();

            /* sync the files */
            sfh.SynchronizeFolder(CP.SynchronizeCompatibilityLevel, null);

            // Opens the folder with the shell's default handler once writing is done.
            if (RootDiffProject.SynchronizationWizardOptions.OpenScriptFolderAfterSynchronization)
            {
                System.Diagnostics.Process.Start(CP.DestinationDatabase.ScriptFolderInfo.FolderPath);
            }
        }

        // Sync the script folder from memory
        private bool OnSyncScriptFolder()
        {
            // Saves two options before changing them. Full-text indexes must not be scripted
            // inside tables while files are written, and the finally block restores both values
            // whatever happens.
            bool errorOption = Commons.CurrentProjectOptions.CommonGeneral.IncludeError;
            bool fullTextIndexInsideTableOption = Commons.CurrentProjectOptions.DontScriptFulltextIndexesInsideTable;
            Commons.CurrentProjectOptions.DontScriptFulltextIndexesInsideTable = false;

            try
            {
                // A script folder is written directly. Source control goes through the
                // synchronizer, which calls back into SyncFolder.
                if (Commons.CurrentProject.DestinationDatabase.DatabaseInfo.DiffSourceType == DiffDataSourceType.ScriptFolder)
                {
                    SyncFolder(FileActions, null);
                }
                if (Commons.CurrentProject.DestinationDatabase.DatabaseInfo.DiffSourceType == DiffDataSourceType.SourceControl)
                {
                    if (MainForm.Instance.InvokeRequired)
                    {
                        // No progress info is passed through Invoke, so the synchronizer runs
                        // without a progress target.
                        IProgressInfo pi = null;
                        MainForm.Instance.Invoke(new SynchronizeFilesWithSourceControlDelegate(SynchronizeFilesWithSourceControl), pi);
                    }
                    else
                    {
                        SynchronizeFilesWithSourceControl(null);
                    }
                }
            }
            catch (ApplicationException)
            {
                return false;
            }
            catch (SourceControlErrorException e)
            {
                MetroMessage.Exception(this, e);
                return false;
            }
            finally
            {
                Commons.CurrentProjectOptions.CommonGeneral.IncludeError = errorOption;
                Commons.CurrentProjectOptions.DontScriptFulltextIndexesInsideTable = fullTextIndexInsideTableOption;
            }

            return true;
        }

        /// <summary>
        /// Gets the output file and generates script into it.
        /// </summary>
        private bool OnGenTempScript()
        {
            // Used by GenerateScriptInner. The script always goes to a new temporary file.
            return GenerateScript(true);
        }

        /// <summary>
        /// Generates the script
        /// </summary>
        /// <returns>Bool indicating if operation finished as expected</returns>
        private bool GenerateScript(bool useTempFile)
        {
            try
            {
                // Each call uses a fresh random subfolder of the temp path, for example
                // <temp>\<random>\Synchronize.sql. That path is stored in s_lastOutputFile, which
                // MakeFinish later copies or reports.
                string tempFilePath = Path.GetTempPath();
                string tempFileName = Path.GetRandomFileName();
                string tempScriptFileDir = Path.Combine(tempFilePath, tempFileName);
                s_lastOutputFile = Path.Combine(tempScriptFileDir, "Synchronize.sql");

                bool useBackupOriginal;
                try
                {
                    string dirName = Path.GetDirectoryName(s_lastOutputFile);
                    if (!Directory.Exists(dirName))
                    {
                        Directory.CreateDirectory(dirName);
                    }
                }
                catch (SystemException e)
                {
                    MetroMessage.Warning(this, string.Format(CultureInfo.InvariantCulture,
                        GuiStrings.SynchronizationScriptFolderNotAvailable, e.Message), MessageBoxButtons.OK);
                    return false;
                }

                // The backup option is kept only for an immediate run against a live database
                // whose compatibility level is not SQL Server 2000 and which is not RDS. In every
                // other case it is forced off for this generation, and the inner finally block
                // restores the original value.
                useBackupOriginal = CP.Options.Backup;
                if (axSyncProcessing.IsSynchronizeNow
                    && CP.DestinationDatabase.DatabaseInfo.DiffSourceType == DiffDataSourceType.Database
                    && ((SelsaRen.Diff.Engine.SQLServer.TargetSqlServerVersion)CP.DestinationDatabase.ServerCompatibilityLevel != SelsaRen.Diff.Engine.SQLServer.TargetSqlServerVersion.SQLServer2000
                    && CP.DestinationDatabase.Catalog.Description.IsRDS == false))
                {
                    // In the keep branch the processing page is saved first, so the backup
                    // settings the user chose are in the project before the script is built.
                    axSyncProcessing.SaveOptions(RootDiffProject.SynchronizationWizardOptions);
                }
                else
                {
                    CP.Options.Backup = false;
                }
                try
                {
                    Encoding currentEncoding = Commons.GetEncoding();
                    // A false result from the catalog ends generation without a message of its
                    // own.
                    if (!CP.Catalog.Synchronize(s_lastOutputFile, currentEncoding, false))
                    {
                        return false;
                    }
                }
                catch (UnauthorizedAccessException e)
                {
                    MetroMessage.Exception(this, e);
                    return false;
                }
                catch (EOpenFileStreamException e)
                {
                    MetroMessage.Exception(this, e);
                    return false;
                }
                finally
                {
                    CP.Options.Backup = useBackupOriginal;
                }

                return true;

            }
            catch (SqlException e)
            {
                MetroMessage.Exception(this, e);
                return false;
            }
            catch (OutOfMemoryException e)
            {
                MetroMessage.Exception(this, e);
                return false;
            }
            catch (IOException e)
            {
                MetroMessage.Exception(this, e);
                return false;
            }
            catch (UnauthorizedAccessException e)
            {
                MetroMessage.Exception(this, e);
                return false;
            }
            finally
            {
                // Pending window messages are processed after generation whatever the outcome, so
                // the form repaints after the long-running call.
                Application.DoEvents();
            }
        }

        /// <summary>
        /// Makes the sync final. Either saves it to file, or executes it.
        /// </summary>
        private void MakeFinish()
        {
            // Final-step driver. It saves, validates and confirms, then either writes files to a
            // folder or source control or hands back a script path. Every early return leaves the
            // wizard open with m_cancelAction still true.
            if (tabSyncDirection.PageVisible)
            {
                axSyncDirectionOptions.SaveOptions();
            }

            // Failed validation makes the output-options page visible again and stops, so the user
            // can correct the settings.
            if (!axSyncProcessing.CheckCorrectness())
            {
                tabOutputsOptions.PageVisible = true;
                return;
            }

            // check if hight warnings that user should see

            if (GuiOptions.Instance.ShowWarningDialog)
            {
                // When the user has enabled the warning dialog, any high-priority warning must be
                // acknowledged with OK before going further.
                if (CP.Warnings.GetWarningList(WarningPriority.High).Length != 0)
                {
                    using (SyncWarningsForm warningsFrm = new SyncWarningsForm())
                    {
                        DialogResult res = warningsFrm.ShowDialog();
                        if (res != DialogResult.OK)
                        {
                            return;
                        }
                    }
                }        
            }

            if (!SaveOptions())
            {
                return;
            }

            if (!Core.IsSupportedDatasourceType(Commons.CurrentProject.DestinationDatabase.DatabaseInfo.DiffSourceType))
            {
                return;
            }

            // Executing against a database needs an explicit Yes. Folder and source-control
            // destinations get their own confirmation later, in SynchronizeFiles.
            if (RootDiffProject.SynchronizationWizardOptions.CurrentOutputAction == SynchronizationWizardOptions.OutputAction.Execute)
            {
                switch (Commons.CurrentProject.DestinationDatabase.DatabaseInfo.DiffSourceType)
                {
                    case DiffDataSourceType.SourceControl:
                    case DiffDataSourceType.ScriptFolder:
                        break;
                    default:
                        DialogResult res = MetroMessage.Question(this,
                            string.Format(CultureInfo.InvariantCulture,
                                GuiStrings.ChangesWillBeMadeToDatabase, CP.DestinationDatabase.DatabaseInfo.DatabaseName,
                                CP.DestinationDatabase.DatabaseInfo.ServerName),
                            MessageBoxButtons.YesNo);
                        if (res != DialogResult.Yes)
                        {
                            return;
                        }
                        break;
                }
            }

            // Snapshots and the rollback script are created before the script is regenerated, so
            // they capture the destination before any change.
            GenerateSnapshotAndRollbackScript();

            CP.Structure.SyncMessage = GuiStrings.GeneratingSyncScript;
            // Returns true immediately when the temporary script from the output-options step is
            // still current.
            if (GenerateScript())
            {
                if (!Core.IsSupportedDatasourceType(Commons.CurrentProject.DestinationDatabase.DatabaseInfo.DiffSourceType))
                {
                    return;
                }

                if (Commons.CurrentProject.DestinationDatabase.DatabaseInfo.DiffSourceType == DiffDataSourceType.ScriptFolder
                    || Commons.CurrentProject.DestinationDatabase.DatabaseInfo.DiffSourceType == DiffDataSourceType.SourceControl)
                {
                    // For folder and source-control destinations, Execute means writing files
                    // rather than returning a script. A locked-file warning stops it and shows the
                    // summaries, reloading them first if they are stale.
                    if (RootDiffProject.SynchronizationWizardOptions.CurrentOutputAction == SynchronizationWizardOptions.OutputAction.Execute)
                    {
                        CP.Structure.SyncMessage = GuiStrings.Synchronizing;

                        if (Commons.CurrentProject.Warnings.HasWarningOnLockedFile())
                        {
                            string msg = strings.SynchronizationCannotProceedFilesAreCheckedOut;
                            MetroMessage.Warning(this, msg, MessageBoxButtons.OK);
                            if (m_needUpdateSummaries)
                            {
                                LoadSummaries();
                            }
                            axSummaries.SelectAppropriateTab();
                            return;
                        }

                        // On success the one-time label name is cleared and the form closes with
                        // OK. A refusal or failure keeps the wizard open.
                        if (SynchronizeFiles())
                        {
                            RootDiffProject.SynchronizationWizardOptions.SourceControlLabelName = string.Empty;
                            m_cancelAction = false;
                            m_optionsShouldBeRestored = false;
                            DialogResult = DialogResult.OK;
                            return;
                        }
                        return;
                    }
                }

                // save the file
                bool saveFileChosen = RootDiffProject.SynchronizationWizardOptions.CurrentOutputAction == SynchronizationWizardOptions.OutputAction.Write
                    || (RootDiffProject.SynchronizationWizardOptions.CurrentOutputAction == SynchronizationWizardOptions.OutputAction.Execute
                        && RootDiffProject.SynchronizationWizardOptions.SaveScript);

                // Write, or Execute with SaveScript set, means copying to ScriptPath. Otherwise
                // SavedFile points at the temporary script itself.
                m_savedFile = s_lastOutputFile;

                if (saveFileChosen)
                {
                    m_savedFile = RootDiffProject.SynchronizationWizardOptions.ScriptPath;
                    if (!CheckSynchronizationFile(m_savedFile))
                    {
                        return;
                    }
                    else
                    {
                        try
                        {
                            // The script is copied over the existing file. The user has already
                            // agreed to overwrite it in CheckSynchronizationFile. A failure is
                            // reported, and the wizard stays open.
                            File.Copy(s_lastOutputFile, m_savedFile, true);
                        }
                        catch (Exception ex)
                        {
                            // A failed copy is logged and shown. The wizard stays open with
                            // options still marked for restore.
                            Logger.Exception(ex);
                            MetroMessage.Exception(this, ex);
                            return;
                        }
                    }
                }

                // Reaching here means a successful finish, so closing keeps the new options and
                // skips the unfinished-sync prompt.
                m_optionsShouldBeRestored = false;
                m_cancelAction = false;
                DialogResult = DialogResult.OK;
            }
        }

        private bool SynchronizeFiles()
        {
            // Nothing is done unless at least one of the two file-based destination types is
            // supported.
            if (!Core.IsSupportedDatasourceType(DiffDataSourceType.SourceControl)
                && !Core.IsSupportedDatasourceType(DiffDataSourceType.ScriptFolder))
            {
                return false;
            }

            string format;

            // The confirmation names the repository project and server for source control, or the
            // local script path for a folder.
            if (CP.DestinationDatabase.DatabaseInfo.DiffSourceType == DiffDataSourceType.SourceControl)
            {
                format = string.Format(CultureInfo.InvariantCulture, strings.ChangesWillBeMadeToSourceControl,
                    ((ISCConnectionInfo)CP.DestinationDatabase.DatabaseInfo).ProjectPath,
                    ((ISCConnectionInfo)CP.DestinationDatabase.DatabaseInfo).Server);
            }
            else
            {
                format = string.Format(CultureInfo.InvariantCulture, strings.ChangesWillBeMadeToFolderProceed,
                    ((IScriptFolderDatasource)CP.DestinationDatabase.DatabaseInfo).LocalScriptPath);
            }

            if (DialogResult.Yes != MetroMessage.Question(this, format, MessageBoxButtons.YesNo))
            {
                return false;
            }

            // OnSyncScriptFolder runs under a modal progress form. Success means the form closed
            // with OK.
            var progressInfo = new SynchronizationToSCProgressInfo();
            m_progressBarFormForSynchronizationToSC = new DiffProgressForm(progressInfo, true);
            progressInfo.ProgressForm = m_progressBarFormForSynchronizationToSC;
            progressInfo.Project = CP;
            progressInfo.OnStartWork += OnSyncScriptFolder;

            return DialogResult.OK == m_progressBarFormForSynchronizationToSC.ShowDialog(this);
        }

        /// <summary>
        /// On the last page Next finishes the wizard. On other pages it advances one page, and only
        /// if ValidateProcess accepts the current page.
        /// </summary>
        private void btnNext_Click(object sender, EventArgs e)
        {
            int index = tabWizard.SelectedPageIndex;

            if (index == tabWizard.Pages.Count - 1)
            {
                MakeFinish();
                return;
            }

			if (ValidateProcess())
			{
				axSyncWizardSteps.SetCurrentStep(index + 1);
				tabWizard.SelectedPage = (NavigationPage)tabWizard.Pages[index + 1];
				ProcessCurrentStep();
			}
        }

        private void ProcessCurrentStep()
        {
            // Records the dirty flag, then refreshes the header and button captions for the newly
            // selected page.
            m_dirtyBeforeChanges = RootDiffProject.IsDirty;
            SetCaption();

            // Arriving on output options with a stale script regenerates it. For a Git
            // source-control destination, when CheckLabel reports true, the user is told the label
            // needs no spaces and nothing is generated.
            if (tabWizard.SelectedPage == tabOutputsOptions && m_needGenerateScript)
            {
                if (CP.Database2 != null &&
                    CP.Database2.DatabaseInfo.DiffSourceType == DiffDataSourceType.SourceControl &&
                    CP.Database2.DatabaseInfo.SourceControlType.ToUpperInvariant() == "GIT" &&
                    axSyncProcessing.CheckLabel())
                {
                    MetroMessage.Info(this, GuiStrings.LabelMustBeWithoutSpaceWhenCommittingToGit);
                    return;
                }

                CP.Structure.SyncMessage = GuiStrings.Collecting;
                // Cleared first, so FileActions and the summaries are rebuilt from the newly
                // generated script.
                m_fileActions = null;
                if (!GenerateScript())
                {
                    return;
                }

                LoadSummaries();
            }

            if (tabWizard.SelectedPage == tabSummaryAndWarnings)
            {
                UpdateAutomationScriptButtonVisibility(true);
            }

            // The dependencies view loads once. Direction options are saved before its refresh, so
            // it sees the current selection.
            if (tabWizard.SelectedPage == tabDependencies)
            {
                if (!axDependenciesView.Loaded)
                {
                    axDependenciesView.LoadOptions();
                }

                axSyncDirectionOptions.SaveOptions();
                axDependenciesView.RefreshDepsIfNeeded();

                // Until a default database name is set, the package's default database becomes the
                // destination database name, and the processing page reloads to show it.
                if (!CP.Options.DefaultDatabaseNameInited)
                {
                    CP.Options.Package.PackDefaultDb = CP.DestinationDatabase.DatabaseInfo.DatabaseName;
                    axSyncProcessing.LoadOptions(RootDiffProject.SynchronizationWizardOptions);
                }
            }

            UpdateStatusBar();
        }

        /// <summary>
        /// Fills the summary page from the current file actions. This is null for database
        /// destinations.
        /// </summary>
        private void LoadSummaries()
        {
            axSummaries.LoadSummaries(FileActions);
            m_needUpdateSummaries = false;
        }

        /// <summary>
        /// Marks the project dirty and refreshes the status strip. CheckInterface already refreshes
        /// it, so it is refreshed twice.
        /// </summary>
        private void sw_OptionsChanged()
        {
            axSyncProcessing_OptionsChanged();
            UpdateStatusBar();
        }

        private void axSyncProcessing_OptionsChanged()
        {
            RootDiffProject.IsDirty = true;
            CheckInterface();
        }

        /// <summary>
        /// Forces a repaint whenever the form becomes visible.
        /// </summary>
        private void SynchronizationWizard_VisibleChanged(object sender, EventArgs e)
        {
            if (Visible)
            {
                Refresh();
            }
        }

        /// <summary>
        /// Restores only the comparison direction and CP.Options. The root project's wizard options
        /// are left as the pages saved them.
        /// </summary>
        private void RestoreOldOptions()
        {
            CP.ComparisonDirection = m_savedComparisonDirection;
            CP.Options.AsXmlString = m_savedOptions;
        }

        #endregion Private & internal methods

        #region Event handlers

        /// <summary>
        /// Cancel is the form's CancelButton and closes with DialogResult.Cancel. Before that, the
        /// processing and direction settings are saved, and the close path then decides whether
        /// CP.Options is rolled back.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            axSyncProcessing.SaveOptions(Commons.RootDiffProject.SynchronizationWizardOptions);
            axSyncDirectionOptions.SaveOptions();
        }

        private void tabWizard_SelectedPageChanging(object sender, DevExpress.XtraBars.Navigation.SelectedPageChangingEventArgs e)
        {
            // Direction options are saved on every page change while that page is visible.
            if (tabSyncDirection.Visible)
            {
                axSyncDirectionOptions.SaveOptions();
            }

            // Lets the processing control refresh its state before the output page appears.
            if (e.Page == tabOutputsOptions)
            {
                axSyncProcessing.CheckInterface();
            }
        }

        private void axSyncDirectionOptions_ObjectListChanged()
        {
            // A changed object list makes the cached file actions and the synchronizer's
            // check-outs invalid. Check-outs are undone and the synchronizer disposed before
            // anything is regenerated.
            m_fileActions = null;
            if (m_scSynchronizer != null)
            {
                m_scSynchronizer.UndoCheckOut(true);
                m_scSynchronizer.Dispose();
                m_scSynchronizer = null;
            }

            SetNeedGenerateScript();

            axDependenciesView.NeedRefresh = true;

            // Reloads the dependencies view only after the initial LoadOptions, so loading during
            // start-up does not re-enter it.
            if (m_loaded)
            {
                axDependenciesView.SaveOptions();
                axDependenciesView.LoadOptions();
            }
            axDependenciesView.NeedRefresh = true;

            // The object list can change which output actions are offered, so that list is
            // refilled.
            axSyncProcessing.FillOutputActionTypes();
            UpdateStatusBar();
        }

        /// <summary>
        /// Marks both the temporary script and the summaries as stale. The next arrival on output
        /// options or the next finish rebuilds them.
        /// </summary>
        private void SetNeedGenerateScript()
        {
            m_needGenerateScript = true;
            m_needUpdateSummaries = true;
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            // The base handler runs first. At design time there is no project to clean up.
            base.OnFormClosed(e);

            if (DesignMode)
            {
                return;
            }

            // Calls PopChecked on the structure each time the wizard closes, whatever the result.
            CP.Structure.PopChecked();

            // Disconnects from source control only when a synchronizer was created, since only
            // then was a connection opened by this wizard.
            if (Commons.CurrentProject.DestinationDatabase.DatabaseInfo.DiffSourceType == DiffDataSourceType.SourceControl)
            {
                if (m_scSynchronizer != null)
                {
                    SrcControl.Instance.Disconnect();
                }
            }

            axDependenciesView.Free();
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            // The base handler runs first. CanClose then decides, and the Cancel value is what the
            // FormClosing handler sees next.
            base.OnClosing(e);

            e.Cancel = !CanClose();
        }

        private bool CanClose()
        {
            // After a successful finish the form closes without asking.
            if (!m_cancelAction)
            {
                return true;
            }

            // An unfinished wizard asks for confirmation only when the user has turned that on.
            // Any answer other than Yes keeps it open.
            if (GuiOptions.Instance.AskSaveProjectOnWizardClose)
            {
                DialogResult res = MetroMessage.Question(this, GuiStrings.SyncNotFinished, MessageBoxButtons.YesNo);
                if (res != DialogResult.Yes)
                {
                    return false;
                }
            }

            return true;
        }

        private void axSyncDirectionOptions_OptionsChanged()
        {
            // Saves the direction page at once, marks the project dirty, flags dependency order
            // for recomputation, and marks the script stale.
            axSyncDirectionOptions.SaveOptions();
            sw_OptionsChanged();
            (CP.Structure as StructureCatalog).NeedInvestigateOrderAndDependencies = true;
            SetNeedGenerateScript();
        }

        private void tabWizard_SelectedPageChanged(object sender, DevExpress.XtraBars.Navigation.SelectedPageChangedEventArgs e)
        {
            // Focuses the control on the first page, in page order, whose PageVisible is set.
            if (tabSyncDirection.PageVisible)
            {
                axSyncDirectionOptions.Focus();
                return;
            }
            if (tabDependencies.PageVisible)
            {
                axDependenciesView.Focus();
                return;
            }
            if (tabOutputsOptions.PageVisible)
            {
                axSyncProcessing.Focus();
                return;
            }
        }

        private void SynchronizationWizard_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Rolls the options back only when closing is really going ahead and no finish path
            // has cleared the restore flag.
            if (m_optionsShouldBeRestored && !e.Cancel)
            {
                RestoreOldOptions();
            }
        }

        private void axDependencies_OptionsChanged()
        {
            // Dependency-option changes mark the project dirty, flag order and dependencies for
            // recomputation, and mark the script stale.
            sw_OptionsChanged();
            (CP.Structure as StructureCatalog).NeedInvestigateOrderAndDependencies = true;
            SetNeedGenerateScript();
        }

        private void axSyncProcessing_BackupOptionsChanged()
        {
            // Backup settings affect the generated script, so only regeneration is needed.
            SetNeedGenerateScript();
        }

        private void btnSaveAsBatch_Click(object sender, EventArgs e)
        {
            // Saves the processing settings so the batch dialog sees them. Without the Pro edition
            // an edition notice is shown instead.
            if (Core.IsProVersion)
            {
                axSyncProcessing.SaveOptions(RootDiffProject.SynchronizationWizardOptions);
                using (SaveProjectAsBatch sab = new SaveProjectAsBatch())
                {
                    sab.ShowDialog();
                }
            }
            else
            {
                EditionNoticeForm.Show(this, GuiStrings.SaveAsBatchEditionInfo);
            }
        }

        #endregion Event handlers

        private bool ValidateProcess()
        {
            // Blocks leaving output options for a Git source-control destination when CheckLabel
            // reports true. This repeats the check made on arrival at the page.
            if (tabWizard.SelectedPage == tabOutputsOptions && CP.Database2 != null &&
                CP.Database2.DatabaseInfo.DiffSourceType == DiffDataSourceType.SourceControl &&
                CP.Database2.DatabaseInfo.SourceControlType.ToUpperInvariant() == "GIT" &&
                axSyncProcessing.CheckLabel())
            {
                MetroMessage.Info(this, GuiStrings.LabelMustBeWithoutSpaceWhenCommittingToGit);
                return false;
            }
            return true;
        }
        private void SynchronizationWizard_HelpButtonClicked(Object sender, CancelEventArgs e) 
        {
            // Opens the help page when the title-bar help button is clicked.
            Commons.GoToHelpPage();
        }

        private void SynchronizationWizard_KeyUp(object sender, KeyEventArgs e)
        {
            // KeyPreview is on, so F1 reaches the form from any focused child.
            if (e.KeyCode == Keys.F1)
            {
                Commons.GoToHelpPage();
            }
        }

        private void UpdateAutomationScriptButtonVisibility(bool visible)
        {
            // Shows or hides the automation-script button and its info tip together.
            btnSaveAsBatch.Visible = axInfoTipSaveAsBatch.Visible = visible;
        }

        #region Designer

        /// <summary>
        /// Builds and lays out the controls. The four navigation pages are added in step order, and
        /// btnCancel's Cancel DialogResult closes the form when clicked.
        /// </summary>
        private void InitializeComponent()
        {
            btnCancel = new SimpleButton();
            btnNext = new SimpleButton();
            btnBack = new SimpleButton();
            btnSaveAsBatch = new SimpleButton();
            gbxTop = new GroupControl();
            lblDescription = new LabelControl();
            pbxLogo = new PictureEdit();
            gbxStatus = new GroupControl();
            lblDatasource2 = new LabelControl();
            picDatasource2 = new PictureEdit();
            picDirection = new PictureEdit();
            lblDatasource1 = new LabelControl();
            picDatasource1 = new PictureEdit();
            lblCounts = new LabelControl();
            tableLayoutPanel1 = new TableLayoutPanel();
            pnlMain = new Panel();
            tabWizard = new NavigationFrame();
            tabSyncDirection = new NavigationPage();
            axSyncDirectionOptions = new AxSyncDirectionOptions();
            tabDependencies = new NavigationPage();
            axDependenciesView = new axDependenciesView();
            tabOutputsOptions = new NavigationPage();
            axSyncProcessing = new AxSyncProcessing();
            tabSummaryAndWarnings = new NavigationPage();
            axSummaries = new AxSummaries();
            axSyncWizardSteps = new axSyncWizardSteps();
            tlpBottomBar = new TableLayoutPanel();
            axInfoTipSaveAsBatch = new axInfoTip();
            ((ISupportInitialize)gbxTop).BeginInit();
            gbxTop.SuspendLayout();
            ((ISupportInitialize)pbxLogo.Properties).BeginInit();
            ((ISupportInitialize)gbxStatus).BeginInit();
            gbxStatus.SuspendLayout();
            ((ISupportInitialize)picDatasource2.Properties).BeginInit();
            ((ISupportInitialize)picDirection.Properties).BeginInit();
            ((ISupportInitialize)picDatasource1.Properties).BeginInit();
            pnlMain.SuspendLayout();
            ((ISupportInitialize)tabWizard).BeginInit();
            tabWizard.SuspendLayout();
            tabSyncDirection.SuspendLayout();
            tabDependencies.SuspendLayout();
            tabOutputsOptions.SuspendLayout();
            tabSummaryAndWarnings.SuspendLayout();
            tlpBottomBar.SuspendLayout();
            SuspendLayout();
            // 
            // btnCancel
            // 
            btnCancel.DialogResult = DialogResult.Cancel;
            btnCancel.Location = new Point(829, 7);
            btnCancel.Name = "btnCancel";
            btnCancel.Size = new Size(75, 25);
            btnCancel.TabIndex = 4;
            btnCancel.Text = "Cancel";
            btnCancel.Click += new EventHandler(btnCancel_Click);
            // 
            // btnNext
            // 
            btnNext.AutoSize = true;
            btnNext.Location = new Point(744, 7);
            btnNext.Margin = new System.Windows.Forms.Padding(3, 3, 7, 3);
            btnNext.MinimumSize = new Size(75, 25);
            btnNext.Name = "btnNext";
            btnNext.Size = new Size(75, 25);
            btnNext.TabIndex = 3;
            btnNext.Text = "Next >";
            btnNext.Click += new EventHandler(btnNext_Click);
            // 
            // btnBack
            // 
            btnBack.Enabled = false;
            btnBack.Location = new Point(659, 7);
            btnBack.Margin = new System.Windows.Forms.Padding(3, 3, 7, 3);
            btnBack.Name = "btnBack";
            btnBack.Size = new Size(75, 25);
            btnBack.TabIndex = 2;
            btnBack.Text = "< Prev";
            btnBack.Click += new EventHandler(btnBack_Click);
            // 
            // btnSaveAsBatch
            // 
            btnSaveAsBatch.Location = new Point(10, 7);
            btnSaveAsBatch.MinimumSize = new Size(100, 25);
            btnSaveAsBatch.Name = "btnSaveAsBatch";
            btnSaveAsBatch.Size = new Size(100, 25);
            btnSaveAsBatch.TabIndex = 1;
            btnSaveAsBatch.Text = "Automation script";
            btnSaveAsBatch.Click += new EventHandler(btnSaveAsBatch_Click);
            // 
            // gbxTop
            // 
            gbxTop.Appearance.BackColor = Color.Transparent;
            gbxTop.Appearance.Options.UseBackColor = true;
            gbxTop.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            gbxTop.Controls.Add(lblDescription);
            gbxTop.Controls.Add(pbxLogo);
            gbxTop.Dock = DockStyle.Top;
            gbxTop.Location = new Point(0, 0);
            gbxTop.Name = "gbxTop";
            gbxTop.Size = new Size(912, 48);
            gbxTop.TabIndex = 42;
            // 
            // lblDescription
            // 
            lblDescription.Appearance.BackColor = Color.Transparent;
            lblDescription.Appearance.Font = new Font("Tahoma", 10F);
            lblDescription.Appearance.Options.UseBackColor = true;
            lblDescription.Appearance.Options.UseFont = true;
            lblDescription.Dock = DockStyle.Top;
            lblDescription.Location = new Point(50, 0);
            lblDescription.Name = "lblDescription";
            lblDescription.Padding = new System.Windows.Forms.Padding(0, 15, 0, 0);
            lblDescription.Size = new Size(106, 31);
            lblDescription.TabIndex = 5;
            lblDescription.Text = "Simple Description";
            // 
            // pbxLogo
            // 
            pbxLogo.Cursor = Cursors.Default;
            pbxLogo.Dock = DockStyle.Left;
            pbxLogo.Location = new Point(0, 0);
            pbxLogo.Name = "pbxLogo";
            pbxLogo.Properties.AllowFocused = false;
            pbxLogo.Properties.Appearance.BackColor = Color.Transparent;
            pbxLogo.Properties.Appearance.Options.UseBackColor = true;
            pbxLogo.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            pbxLogo.Properties.NullText = " ";
            pbxLogo.Properties.ShowMenu = false;
            pbxLogo.Properties.ShowZoomSubMenu = DevExpress.Utils.DefaultBoolean.False;
            pbxLogo.Size = new Size(50, 48);
            pbxLogo.TabIndex = 4;
            // 
            // gbxStatus
            // 
            gbxStatus.Appearance.BackColor = Color.Transparent;
            gbxStatus.Appearance.Options.UseBackColor = true;
            gbxStatus.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            gbxStatus.Controls.Add(lblDatasource2);
            gbxStatus.Controls.Add(picDatasource2);
            gbxStatus.Controls.Add(picDirection);
            gbxStatus.Controls.Add(lblDatasource1);
            gbxStatus.Controls.Add(picDatasource1);
            gbxStatus.Controls.Add(lblCounts);
            gbxStatus.Dock = DockStyle.Top;
            gbxStatus.Location = new Point(0, 48);
            gbxStatus.Name = "gbxStatus";
            gbxStatus.Padding = new System.Windows.Forms.Padding(8, 0, 0, 1);
            gbxStatus.Size = new Size(912, 23);
            gbxStatus.TabIndex = 48;
            // 
            // lblDatasource2
            // 
            lblDatasource2.Appearance.BackColor = Color.Transparent;
            lblDatasource2.Appearance.Options.UseBackColor = true;
            lblDatasource2.Dock = DockStyle.Left;
            lblDatasource2.Location = new Point(147, 0);
            lblDatasource2.Name = "lblDatasource2";
            lblDatasource2.Padding = new System.Windows.Forms.Padding(0, 4, 0, 0);
            lblDatasource2.Size = new Size(61, 17);
            lblDatasource2.TabIndex = 97;
            lblDatasource2.Text = "Datasource2";
            // 
            // picDatasource2
            // 
            picDatasource2.Cursor = Cursors.Default;
            picDatasource2.Dock = DockStyle.Left;
            picDatasource2.Location = new Point(124, 0);
            picDatasource2.Name = "picDatasource2";
            picDatasource2.Properties.AllowFocused = false;
            picDatasource2.Properties.Appearance.BackColor = Color.Transparent;
            picDatasource2.Properties.Appearance.Options.UseBackColor = true;
            picDatasource2.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            picDatasource2.Properties.NullText = " ";
            picDatasource2.Properties.ShowMenu = false;
            picDatasource2.Properties.ShowZoomSubMenu = DevExpress.Utils.DefaultBoolean.False;
            picDatasource2.Size = new Size(23, 22);
            picDatasource2.TabIndex = 100;
            // 
            // picDirection
            // 
            picDirection.Cursor = Cursors.Default;
            picDirection.Dock = DockStyle.Left;
            picDirection.Location = new Point(92, 0);
            picDirection.Name = "picDirection";
            picDirection.Properties.AllowFocused = false;
            picDirection.Properties.Appearance.BackColor = Color.Transparent;
            picDirection.Properties.Appearance.Options.UseBackColor = true;
            picDirection.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            picDirection.Properties.NullText = " ";
            picDirection.Properties.ShowMenu = false;
            picDirection.Properties.ShowZoomSubMenu = DevExpress.Utils.DefaultBoolean.False;
            picDirection.Size = new Size(32, 22);
            picDirection.TabIndex = 96;
            // 
            // lblDatasource1
            // 
            lblDatasource1.Appearance.BackColor = Color.Transparent;
            lblDatasource1.Appearance.Options.UseBackColor = true;
            lblDatasource1.Dock = DockStyle.Left;
            lblDatasource1.Location = new Point(31, 0);
            lblDatasource1.Name = "lblDatasource1";
            lblDatasource1.Padding = new System.Windows.Forms.Padding(0, 4, 0, 0);
            lblDatasource1.Size = new Size(61, 17);
            lblDatasource1.TabIndex = 1;
            lblDatasource1.Text = "Datasource1";
            // 
            // picDatasource1
            // 
            picDatasource1.Cursor = Cursors.Default;
            picDatasource1.Dock = DockStyle.Left;
            picDatasource1.Location = new Point(8, 0);
            picDatasource1.Margin = new System.Windows.Forms.Padding(13, 3, 3, 3);
            picDatasource1.Name = "picDatasource1";
            picDatasource1.Properties.AllowFocused = false;
            picDatasource1.Properties.Appearance.BackColor = Color.Transparent;
            picDatasource1.Properties.Appearance.Options.UseBackColor = true;
            picDatasource1.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            picDatasource1.Properties.NullText = " ";
            picDatasource1.Properties.ShowMenu = false;
            picDatasource1.Properties.ShowZoomSubMenu = DevExpress.Utils.DefaultBoolean.False;
            picDatasource1.Size = new Size(23, 22);
            picDatasource1.TabIndex = 99;
            // 
            // lblCounts
            // 
            lblCounts.Appearance.BackColor = Color.Transparent;
            lblCounts.Appearance.Options.UseBackColor = true;
            lblCounts.Dock = DockStyle.Right;
            lblCounts.Location = new Point(840, 0);
            lblCounts.Name = "lblCounts";
            lblCounts.Padding = new System.Windows.Forms.Padding(0, 4, 15, 0);
            lblCounts.Size = new Size(72, 17);
            lblCounts.TabIndex = 98;
            lblCounts.Text = "Counts text";
            // 
            // tableLayoutPanel1
            // 
            tableLayoutPanel1.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            tableLayoutPanel1.ColumnCount = 5;
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle());
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle());
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle());
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle());
            tableLayoutPanel1.Dock = DockStyle.Fill;
            tableLayoutPanel1.Location = new Point(10, 5);
            tableLayoutPanel1.Name = "tableLayoutPanel1";
            tableLayoutPanel1.RowCount = 1;
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            tableLayoutPanel1.Size = new Size(898, 31);
            tableLayoutPanel1.TabIndex = 50;
            // 
            // pnlMain
            // 
            pnlMain.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            pnlMain.Controls.Add(tabWizard);
            pnlMain.Controls.Add(axSyncWizardSteps);
            pnlMain.Controls.Add(gbxStatus);
            pnlMain.Controls.Add(gbxTop);
            pnlMain.Location = new Point(0, 1);
            pnlMain.Name = "pnlMain";
            pnlMain.Size = new Size(912, 393);
            pnlMain.TabIndex = 51;
            // 
            // tabWizard
            // 
            tabWizard.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            tabWizard.Controls.Add(tabSyncDirection);
            tabWizard.Controls.Add(tabDependencies);
            tabWizard.Controls.Add(tabOutputsOptions);
            tabWizard.Controls.Add(tabSummaryAndWarnings);
            tabWizard.Location = new Point(200, 71);
            tabWizard.Name = "tabWizard";
            tabWizard.Pages.AddRange(new NavigationPageBase[] {
                tabSyncDirection,
                tabDependencies,
                tabOutputsOptions,
                tabSummaryAndWarnings});
            tabWizard.SelectedPage = tabSyncDirection;
            tabWizard.Size = new Size(709, 326);
            tabWizard.TabIndex = 0;
            tabWizard.Text = "navigationFrame1";
            tabWizard.TransitionAnimationProperties.FrameInterval = 1000;
            tabWizard.SelectedPageChanged += new SelectedPageChangedEventHandler(tabWizard_SelectedPageChanged);
            tabWizard.SelectedPageChanging += new SelectedPageChangingEventHandler(tabWizard_SelectedPageChanging);
            // 
            // tabSyncDirection
            // 
            tabSyncDirection.Caption = "tabSyncDirection";
            tabSyncDirection.Controls.Add(axSyncDirectionOptions);
            tabSyncDirection.Name = "tabSyncDirection";
            tabSyncDirection.Size = new Size(709, 326);
            // 
            // axSyncDirectionOptions
            // 
            axSyncDirectionOptions.Dock = DockStyle.Fill;
            axSyncDirectionOptions.Location = new Point(0, 0);
            axSyncDirectionOptions.Margin = new System.Windows.Forms.Padding(12);
            axSyncDirectionOptions.Name = "axSyncDirectionOptions";
            axSyncDirectionOptions.Size = new Size(709, 326);
            axSyncDirectionOptions.TabIndex = 1;
            axSyncDirectionOptions.TabStop = false;
            // 
            // tabDependencies
            // 
            tabDependencies.Caption = "tabDependencies";
            tabDependencies.Controls.Add(axDependenciesView);
            tabDependencies.Name = "tabDependencies";
            tabDependencies.Size = new Size(709, 326);
            // 
            // axDependenciesView
            // 
            axDependenciesView.Dock = DockStyle.Fill;
            axDependenciesView.Location = new Point(0, 0);
            axDependenciesView.Margin = new System.Windows.Forms.Padding(0);
            axDependenciesView.Name = "axDependenciesView";
            axDependenciesView.NeedRefresh = true;
            axDependenciesView.Size = new Size(709, 326);
            axDependenciesView.TabIndex = 1;
            // 
            // tabOutputsOptions
            // 
            tabOutputsOptions.Caption = "tabOutputsOptions";
            tabOutputsOptions.Controls.Add(axSyncProcessing);
            tabOutputsOptions.Name = "tabOutputsOptions";
            tabOutputsOptions.Size = new Size(709, 326);
            // 
            // axSyncProcessing
            // 
            axSyncProcessing.Appearance.Font = new Font("Segoe UI", 8F);
            axSyncProcessing.Appearance.Options.UseFont = true;
            axSyncProcessing.Dock = DockStyle.Fill;
            axSyncProcessing.Location = new Point(0, 0);
            axSyncProcessing.Margin = new System.Windows.Forms.Padding(12);
            axSyncProcessing.Name = "axSyncProcessing";
            axSyncProcessing.Size = new Size(709, 326);
            axSyncProcessing.TabIndex = 2;
            // 
            // tabSummaryAndWarnings
            // 
            tabSummaryAndWarnings.Caption = "tabSummaryAndWarnings";
            tabSummaryAndWarnings.Controls.Add(axSummaries);
            tabSummaryAndWarnings.Name = "tabSummaryAndWarnings";
            tabSummaryAndWarnings.Size = new Size(709, 326);
            // 
            // axSummaries
            // 
            axSummaries.Dock = DockStyle.Fill;
            axSummaries.Location = new Point(0, 0);
            axSummaries.Margin = new System.Windows.Forms.Padding(5);
            axSummaries.Name = "axSummaries";
            axSummaries.Size = new Size(709, 326);
            axSummaries.TabIndex = 1;
            // 
            // axSyncWizardSteps
            // 
            axSyncWizardSteps.Dock = DockStyle.Left;
            axSyncWizardSteps.Location = new Point(0, 71);
            axSyncWizardSteps.Margin = new System.Windows.Forms.Padding(12);
            axSyncWizardSteps.Name = "axSyncWizardSteps";
            axSyncWizardSteps.Padding = new System.Windows.Forms.Padding(5, 5, 0, 0);
            axSyncWizardSteps.Size = new Size(200, 322);
            axSyncWizardSteps.TabIndex = 49;
            axSyncWizardSteps.TabStop = false;
            // 
            // tlpBottomBar
            // 
            tlpBottomBar.BackColor = Color.Transparent;
            tlpBottomBar.ColumnCount = 6;
            tlpBottomBar.ColumnStyles.Add(new ColumnStyle());
            tlpBottomBar.ColumnStyles.Add(new ColumnStyle());
            tlpBottomBar.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            tlpBottomBar.ColumnStyles.Add(new ColumnStyle());
            tlpBottomBar.ColumnStyles.Add(new ColumnStyle());
            tlpBottomBar.ColumnStyles.Add(new ColumnStyle());
            tlpBottomBar.Controls.Add(btnSaveAsBatch, 0, 0);
            tlpBottomBar.Controls.Add(btnCancel, 5, 0);
            tlpBottomBar.Controls.Add(btnNext, 4, 0);
            tlpBottomBar.Controls.Add(btnBack, 3, 0);
            tlpBottomBar.Controls.Add(axInfoTipSaveAsBatch, 2, 0);
            tlpBottomBar.Dock = DockStyle.Bottom;
            tlpBottomBar.Location = new Point(0, 397);
            tlpBottomBar.Name = "tlpBottomBar";
            tlpBottomBar.Padding = new System.Windows.Forms.Padding(7, 4, 7, 5);
            tlpBottomBar.RowCount = 1;
            tlpBottomBar.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            tlpBottomBar.Size = new Size(914, 42);
            tlpBottomBar.TabIndex = 52;
            // 
            // axInfoTipSaveAsBatch
            // 
            axInfoTipSaveAsBatch.Anchor = AnchorStyles.Left;
            axInfoTipSaveAsBatch.Cursor = Cursors.Default;
            axInfoTipSaveAsBatch.Location = new Point(119, 12);
            axInfoTipSaveAsBatch.Margin = new System.Windows.Forms.Padding(6);
            axInfoTipSaveAsBatch.Name = "axInfoTipSaveAsBatch";
            axInfoTipSaveAsBatch.Size = new Size(16, 16);
            axInfoTipSaveAsBatch.TabIndex = 8;
            axInfoTipSaveAsBatch.TabStop = false;
            axInfoTipSaveAsBatch.TooltipText = null;
            axInfoTipSaveAsBatch.TooltipTitle = null;
            // 
            // SynchronizationWizard
            // 
            AcceptButton = btnNext;
            Appearance.Options.UseFont = true;
            AutoScaleDimensions = new SizeF(96F, 96F);
            AutoScaleMode = AutoScaleMode.Dpi;
            CancelButton = btnCancel;
            ClientSize = new Size(914, 439);
            Controls.Add(tlpBottomBar);
            Controls.Add(pnlMain);
            HelpButton = true;
            KeyPreview = true;
            MaximizeBox = false;
            MinimizeBox = false;
            MinimumSize = new Size(930, 478);
            Name = "SynchronizationWizard";
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Synchronization wizard";
            HelpButtonClicked += new CancelEventHandler(SynchronizationWizard_HelpButtonClicked);
            FormClosing += new FormClosingEventHandler(SynchronizationWizard_FormClosing);
            VisibleChanged += new EventHandler(SynchronizationWizard_VisibleChanged);
            KeyUp += new KeyEventHandler(SynchronizationWizard_KeyUp);
            ((ISupportInitialize)gbxTop).EndInit();
            gbxTop.ResumeLayout(false);
            gbxTop.PerformLayout();
            ((ISupportInitialize)pbxLogo.Properties).EndInit();
            ((ISupportInitialize)gbxStatus).EndInit();
            gbxStatus.ResumeLayout(false);
            gbxStatus.PerformLayout();
            ((ISupportInitialize)picDatasource2.Properties).EndInit();
            ((ISupportInitialize)picDirection.Properties).EndInit();
            ((ISupportInitialize)picDatasource1.Properties).EndInit();
            pnlMain.ResumeLayout(false);
            ((ISupportInitialize)tabWizard).EndInit();
            tabWizard.ResumeLayout(false);
            tabSyncDirection.ResumeLayout(false);
            tabDependencies.ResumeLayout(false);
            tabOutputsOptions.ResumeLayout(false);
            tabSummaryAndWarnings.ResumeLayout(false);
            tlpBottomBar.ResumeLayout(false);
            tlpBottomBar.PerformLayout();
            ResumeLayout(false);
        }

        #endregion Designer
    }
}
