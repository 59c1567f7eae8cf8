/*
 * Runs a four-page modal wizard (direction, dependencies, output options, summary) over the shared
 * current project, builds a synchronization script into a temporary file, and then closes with the
 * outcome the chosen output action needs: a copied or displayed script, files written to a script
 * folder or source control, or a .NET executable or solution name. The form keeps no model of its
 * own. It reads and writes Commons.CurrentProject and RootDiffProject, and the flags
 * m_needGenerateScript and m_needUpdateSummaries mark the temp script and summaries stale whenever
 * a child page raises an options event. ShowWizard must run before the dialog appears, because it
 * loads saved options into the page controls. Next and Back change the page and call
 * ProcessCurrentStep, which regenerates the script on entering the output page. Next on the last
 * page calls MakeFinish. The options captured in the constructor are written back on close unless
 * a finish has cleared m_optionsShouldBeRestored.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.SqlClient;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Windows.Forms;
using SelsaRen.Diff.Shared.Common;
using SelsaRen.Diff.Shared.Engine;
using SelsaRen.Diff.Shared.Engine.Comments;
using SelsaRen.Diff.Shared.Engine.Db;
using SelsaRen.Diff.Shared.Engine.Helper;
using SelsaRen.Diff.Shared.Engine.SourceControls;
using SelsaRen.Diff.Shared.Properties;
using SelsaRen.Diff.Shared.UI.ProgressInfos;
using SelsaRen.Common.Db;
using SelsaRen.Common.SC;
using SelsaRen.Common.UI;
using SelsaRen.Common.UI.Forms;
using DevExpress.XtraBars.Navigation;
using SelsaRen.Diff.Shared.UI.Controls.Synchronize;
using SelsaRen.Diff.Shared.UI.Controls;
using SelsaRen.Common.SourceControl.Interfaces;
using SelsaRen.Diff.Shared.UI.Options;
using SelsaRen.Common.ReactiveTelemetry;

namespace SelsaRen.Diff.Shared.UI.Forms
{
    /// <summary>
    /// The main synchronization wizard.
    /// </summary>
    public partial class SynchronizationWizard : DevExpress.XtraEditors.XtraForm
    {
        #region variables
        /// <summary>
        /// Saved options, restored when the wizard is cancelled
        /// </summary>
        private string m_savedOptions;

        /// <summary>
        /// Captured in the constructor together with m_savedOptions. RestoreOldOptions writes both
        /// values back when the form closes without a completed finish.
        /// </summary>
        private ComparisonDirection m_savedComparisonDirection;

        /// <summary>
        /// Saved output file name
        /// </summary>
        private static string s_lastOutputFile = String.Empty;
        /// <summary>
        /// Progress dialog that SynchronizeFiles creates to run OnSyncScriptFolder as its work. Its
        /// OK result is taken as success.
        /// </summary>
        DiffProgressForm m_progressBarFormForSynchronizationToSC;
        /// <summary>
        /// Set by LoadOptions. Until then axSyncDirectionOptions_ObjectListChanged skips saving and
        /// reloading the dependencies view, because the page controls have not yet received their
        /// options.
        /// </summary>
        bool m_loaded;

        /// <summary>
        /// Project dirty flag captured by ProcessCurrentStep each time a page is shown.
        /// </summary>
        bool m_dirtyBeforeChanges;

        /// <summary>
        /// Cache behind FileActions. A null value means the list is rebuilt on the next read.
        /// ProcessCurrentStep and ObjectListChanged clear it, and GenerateScriptInner rebuilds it
        /// after a script-folder or source-control generation.
        /// </summary>
        List<ScriptFolderAction> m_fileActions;
        /// <summary>
        /// Stays true until MakeFinish completes an output. While it is true, CanClose may ask the
        /// user before the form is allowed to close.
        /// </summary>
        private bool m_cancelAction = true;

        /// <summary>
        /// Created lazily by FindLockedFiles or SynchronizeFilesWithSourceControl and then reused.
        /// When the object list changes, its check-outs are undone, it is disposed and the field is
        /// nulled.
        /// </summary>
        private ScSynchronizerBase m_scSynchronizer;
        /// <summary>
        /// Holds the progress dialog of whichever long step ran last: script generation or the
        /// snapshot and rollback step.
        /// </summary>
        private DiffProgressForm m_progressBarFormForSync;
        /// <summary>
        /// Cleared on a completed finish so that SynchronizationWizard_FormClosing keeps the
        /// options the user chose instead of restoring the snapshot.
        /// </summary>
        private bool m_optionsShouldBeRestored = true;
        /// <summary>
        /// Filled in MakeFinish. It is the temp script path for Display or Execute, and becomes
        /// ScriptPath when the script is also written to a user file.
        /// </summary>
        private string m_savedFile = string.Empty;
        /// <summary>
        /// True when Summaries does not yet show the result of the current script. LoadSummaries
        /// clears it and SetNeedGenerateScript sets it again.
        /// </summary>
        private Boolean m_needUpdateSummaries = true;
        /// <summary>
        /// True while the temp script no longer matches the current options. GenerateScriptInner
        /// clears it on success, so GenerateScript can skip regeneration, for example when
        /// MakeFinish follows a visit to the output page.
        /// </summary>
        private Boolean m_needGenerateScript = true;

        /// <summary>
        /// Get full path to save a synchronization file
        /// </summary>
        public string SavedFile
        {
            // Stays empty until MakeFinish reaches the output stage.
            get { return m_savedFile; }
        }

        /// <summary>
        /// Get full path to the compiled executable .NET
        /// </summary>
        public string SaveFileName { get; private set; }

        #endregion variables

        #region construction/destruction

        public SynchronizationWizard()
        {
            // Must run before InitializeComponent. The designer code configures and parents the
            // four page controls through these properties but never constructs them, so a null
            // control would fail there.
            InitializeUI();
            InitializeComponent();

            // Save options.
            m_savedOptions = CP.Options.AsXmlString;
            // This direction and the XML snapshot above are what RestoreOldOptions puts back if
            // the wizard closes unfinished.
            m_savedComparisonDirection = CP.ComparisonDirection;

            // Every handler wired here ends in SetNeedGenerateScript, either directly or through
            // the dependency and direction handlers. Any change on a child page therefore marks
            // the temp script and summaries stale.
            SyncProcessing.BackupOptionsChanged += axSyncProcessing_BackupOptionsChanged;
            SyncProcessing.OptionsChanged += axSyncProcessing_OptionsChanged;
            DependenciesView.OptionsChanged += axDependencies_OptionsChanged;
            SyncDirectionOptions.OptionsChanged += axSyncDirectionOptions_OptionsChanged;
            SyncDirectionOptions.ObjectListChanged += axSyncDirectionOptions_ObjectListChanged;

            // The button and this tip stay hidden, because ApplyUILanguage hides them and only
            // UpdateAutomationScriptButtonVisibility(true) on the summary page shows them.
            axInfoTipSaveAsBatch.CreateSuperTip(GuiStrings.SaveAutomationScript, GuiStrings.SaveAutomationScriptDesc);

            // The designer selects tabSyncDirection, so this first refresh leaves the status strip
            // hidden. It still loads the data source labels and icons.
            UpdateStatusBar();

            ((StructureCatalog)CP.Structure).NeedInvestigateOrderAndDependencies = true;

            // ShowWizard calls this again before the dialog opens.
            ApplyUILanguage();
        }
        #endregion construction/destruction

        /// <summary>
        /// The extended style makes Windows paint the form and all its child controls bottom-to-top
        /// with double buffering. This reduces flicker as pages and the status strip repaint.
        /// </summary>
        protected override CreateParams CreateParams
        {
            get
            {
                var cp = base.CreateParams;
                cp.ExStyle |= 0x02000000;   // Turn on WS_EX_COMPOSITED
                return cp;
            }
        }

        #region properties
        /// <summary>
        /// Gets the root DiffProject
        /// </summary>
        public static DiffProject RootDiffProject
        {
            // Static pass-through. The wizard's persisted output settings are read from and saved
            // to its SynchronizationWizardOptions.
            get { return Commons.RootDiffProject; }
        }

        private static CoreProject CP
        {
            // Read on every access, so each call works on whatever project Commons currently
            // holds.
            get { return Commons.CurrentProject; }
        }

        /// <summary>
        /// Built lazily, and only for destinations of type SourceControl or ScriptFolder. For a
        /// Database or Snapshot destination it stays null, and callers such as LoadSummaries
        /// receive null.
        /// </summary>
        internal List<ScriptFolderAction> FileActions
        {
            get
            {
                if (m_fileActions == null)
                {
                    DiffDataSourceType diffSourceType = Commons.CurrentProject.DestinationDatabase.DatabaseInfo.DiffSourceType;
                    if (diffSourceType == DiffDataSourceType.SourceControl || diffSourceType == DiffDataSourceType.ScriptFolder)
                    {
                        m_fileActions = CP.BuildScriptFolderActions(Commons.CurrentProject.DestinationDatabase.DatabaseInfo, CP.MapDbTypeToFileName2);
                    }
                }
                return m_fileActions;
            }
        }

        /// <summary>
        /// The four protected properties wrap the designer fields. InitializeUI assigns through
        /// them, and the designer code configures the same instances through them, so a derived
        /// class that replaces a control here must do it before InitializeComponent.
        /// </summary>
        protected AxSyncDirectionOptions SyncDirectionOptions
        {
            get { return axSyncDirectionOptions; }
            set { axSyncDirectionOptions = value; }
        }

        protected axDependenciesView DependenciesView
        {
            get { return axDependenciesView; }
            set { axDependenciesView = value; }
        }

        protected AxSummaries Summaries
        {
            get { return axSummaries; }
            set { axSummaries = value; }
        }

        protected AxSyncProcessing SyncProcessing
        {
            get { return axSyncProcessing; }
            set { axSyncProcessing = value; }
        }
        #endregion properties


        /// <summary>
        /// Virtual, so a derived wizard can supply its own page controls. It runs before
        /// InitializeComponent, which depends on the four instances created here.
        /// </summary>
        protected virtual void InitializeUI()
        {
            SyncDirectionOptions = new AxSyncDirectionOptions();
            DependenciesView = new axDependenciesView();
            Summaries = new AxSummaries();
            SyncProcessing = new AxSyncProcessing();
        }

        /// <summary>
        /// A source value of true targets the left label and icon, and false targets the right
        /// pair. The bdi argument must not be null, because a non-DiffDatabaseInfo value goes to
        /// the else branch and reads bdi.DatabaseName.
        /// </summary>
        private void SetDataSource(bool source, BaseConnectionInfo bdi)
        {
            DiffDatabaseInfo databaseInfo = bdi as DiffDatabaseInfo;
            DevExpress.XtraEditors.PictureEdit picture = source ? picDatasource1 : picDatasource2;
            DevExpress.XtraEditors.LabelControl label = source ? lblDatasource1 : lblDatasource2;

            if (databaseInfo != null)
            {
                DiffDataSourceType sourceType = databaseInfo.DiffSourceType;
                // Paths are shortened to a 40-character menu form, except for source control,
                // which shows the server. A DiffSourceType outside these five cases leaves the
                // label and icon as they were.
                switch (sourceType)
                {
                    case DiffDataSourceType.Database:
                        label.Text = FileHelper.GetFilePathForMenu(databaseInfo.DatasourceDisplayName, 40);
                        picture.Image = ImageHelper.Instance[ImageHelper.Png16.DATABASE];
                        break;
                    case DiffDataSourceType.Snapshot:
                        label.Text = FileHelper.GetFilePathForMenu(databaseInfo.DatasourceDisplayName, 40);
                        picture.Image = ImageHelper.Instance[ImageHelper.Png16.DATABASE_SNAPSHOT];
                        break;
                    case DiffDataSourceType.SourceControl:
                        label.Text = databaseInfo.Server;
                        picture.Image = ImageHelper.Instance[ImageHelper.Png16.DATABASE_SC];
                        break;
                    case DiffDataSourceType.ScriptFolder:
                        label.Text = FileHelper.GetFilePathForMenu(databaseInfo.DatasourceDisplayName, 40);
                        picture.Image = ImageHelper.Instance[ImageHelper.Png16.FOLDER_CLOSED];
                        break;
                    case DiffDataSourceType.Backup:
                        // If BackupInfo is null, only the icon changes, and the label keeps its
                        // earlier text.
                        if (databaseInfo.BackupInfo != null)
                        {
                            label.Text = databaseInfo.DatasourceDisplayName;
                        }
                        picture.Image = ImageHelper.Instance[ImageHelper.Png16.DATABASE_BACKUP];
                        break;
                }
            }
            else
            {
                label.Text = FileHelper.GetFilePathForMenu(bdi.DatabaseName, 40);
                picture.Image = ImageHelper.Instance[ImageHelper.Png16.DATABASE];
            }
        }

        /// <summary>
        /// Lets a derived wizard set its own direction icon after overriding UpdateDirectionImage.
        /// </summary>
        protected DevExpress.XtraEditors.PictureEdit PicDirection
        {
            get
            {
                return picDirection;
            }
        }

        /// <summary>
        /// Shown on the output and summary pages as the number of objects selected for
        /// synchronization.
        /// </summary>
        protected virtual int CountCheckedForSync
        {
            get
            {
                return CP.Catalog.CountCheckedForSynchronize;
            }
        }

        /// <summary>
        /// Shown only while the dependencies page is selected.
        /// </summary>
        protected virtual int CountDependent
        {
            get { return Commons.CurrentProject.Structure.DependentObjects.Length; }
        }


        /// <summary>
        /// Refreshes the strip under the header from the selected page. It runs after every page
        /// change and options event, because the direction and data sources can change on the first
        /// page.
        /// </summary>
        internal void UpdateStatusBar()
        {
            // The strip is hidden on the first page. lblCounts is not updated there, so it keeps
            // the last count shown until another page is selected.
            gbxStatus.Visible = tabWizard.SelectedPage != tabSyncDirection;
            if (tabWizard.SelectedPage == tabDependencies)
            {
                this.lblCounts.Text = ControlStrings.DependentObjectsColon + this.CountDependent.ToString(System.Globalization.CultureInfo.InvariantCulture);
            }
            else if (tabWizard.SelectedPage == tabOutputsOptions || tabWizard.SelectedPage == tabSummaryAndWarnings)
            {
                this.lblCounts.Text = ControlStrings.SelectedForSynchronizationColon + this.CountCheckedForSync.ToString(System.Globalization.CultureInfo.InvariantCulture);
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

            // The left slot always shows DatabaseInfo1 and the right slot DatabaseInfo2. Only the
            // arrow icon in between reflects the comparison direction.
            SetDataSource(true, DatabaseInfo1);
            SetDataSource(false, DatabaseInfo2);
            UpdateDirectionImage();
        }

        /// <summary>
        /// The three virtual accessors let a derived wizard supply other connection info.
        /// DatabaseInfoDestination supplies the names shown in MakeFinish's execute confirmation.
        /// </summary>
        protected virtual BaseConnectionInfo DatabaseInfo1
        {
            get { return CP.Database1.DatabaseInfo; }
        }

        protected virtual BaseConnectionInfo DatabaseInfo2
        {
            get { return CP.Database2.DatabaseInfo; }
        }

        protected virtual BaseConnectionInfo DatabaseInfoDestination
        {
            get { return CP.DestinationDatabase.DatabaseInfo; }
        }
        /// <summary>
        /// FromMasterToTarget shows the DIFF_TARGET icon, and any other direction shows
        /// DIFF_MASTER.
        /// </summary>
        protected virtual void UpdateDirectionImage()
        {
            if (CP.ComparisonDirection == ComparisonDirection.FromMasterToTarget)
            {
                picDirection.Image = ImageHelper.Instance[ImageHelper.Png16.DIFF_TARGET];
            }
            else
            {
                picDirection.Image = ImageHelper.Instance[ImageHelper.Png16.DIFF_MASTER];
            }
        }


        #region implements

        /// <summary>
        /// Page tooltips double as the header text, because SetCaption copies the selected page's
        /// ToolTip into lblDescription. Each call hides the automation script button again.
        /// </summary>
        protected void ApplyUILanguage()
        {
            this.Text = GuiStrings.SynchronizationWizard;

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
            btnSaveAsBatch.Visible = false;
            axInfoTipSaveAsBatch.Visible = false;
        }

        /// <summary>
        /// The order matters. Tags come first so that names generated later from TagsHelper match
        /// the current source and target. LoadOptions then fills the pages, and the script is
        /// marked stale so that the output page regenerates it. The header and status refresh come
        /// before the modal loop starts.
        /// </summary>
        public DialogResult ShowWizard(IWin32Window owner)
        {
            UpdateTagsHelper();
            this.LoadOptions();
            SetNeedGenerateScript();
            CheckInterface();
            ApplyUILanguage();
            SetCaption();
            return base.ShowDialog(owner);
        }

        /// <summary>
        /// Called after every options change. It only refreshes the status strip.
        /// </summary>
        private void CheckInterface()
        {
            UpdateStatusBar();
        }

        /// <summary>
        /// Update tag
        /// </summary>
        private void UpdateTagsHelper()
        {
            // Server and Database come from SourceDatabase, and Server2 and Database2 from
            // DestinationDatabase. The tags therefore follow the comparison direction, unlike the
            // status strip, which uses Database1 and Database2.
            TagsHelper.Instance.Template = CP.Options.Package.PackageAppName;
            TagsHelper.Instance.Server = CP.SourceDatabase.DatabaseInfo.ServerName;
            TagsHelper.Instance.Server2 = CP.DestinationDatabase.DatabaseInfo.ServerName;
            TagsHelper.Instance.Database = CP.SourceDatabase.DatabaseInfo.DatabaseName;
            TagsHelper.Instance.Database2 = CP.DestinationDatabase.DatabaseInfo.DatabaseName;
        }

        /// <summary>
        /// Set form caption depends to showen  
        /// </summary>
        private void SetCaption()
        {
            // AcceptButton is reassigned here, so Enter always triggers Next or finish.
            AcceptButton = btnNext;
            this.Text = GuiStrings.SynchronizationWizard;
            lblDescription.Text = this.tabWizard.SelectedPage.ToolTip;

            // On the first page Back is both hidden and disabled. Every other page shows and
            // enables it.
            btnBack.Enabled = btnBack.Visible = !(tabWizard.SelectedPage == tabSyncDirection);

            btnNext.Text = GuiStrings.Next;
            // btnNext has AutoSize on. Resetting it to MinimumSize lets the button shrink back
            // after a longer last-page caption.
            btnNext.Size = btnNext.MinimumSize;
            if (tabWizard.SelectedPage == tabSummaryAndWarnings)
            {
                // Write and Display read "create script", and Execute reads "synchronize". Any
                // other action, such as NetExecutable or CSharp, gets the generic create caption.
                switch (SyncProcessing.CurrentOutputAction)
                {
                    case SynchronizationWizardOptions.OutputAction.Write:
                    case SynchronizationWizardOptions.OutputAction.Display:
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
        /// The dependencies page is not loaded here. ProcessCurrentStep loads it the first time its
        /// page is shown.
        /// </summary>
        public void LoadOptions()
        {
            bool dirty = RootDiffProject.IsDirty;  // load options may make RootDiffProject.IsDirty = true

            this.SyncDirectionOptions.LoadOptions();
            this.SyncProcessing.LoadOptions(RootDiffProject.SynchronizationWizardOptions);

            // From here on, object list changes also save and reload the dependencies view.
            this.m_loaded = true;
            RootDiffProject.IsDirty = dirty;
        }

        /// <summary>
        /// Saves the direction and dependency pages only. GenerateScriptInner calls this part
        /// before generating, and SaveOptions adds the output page settings.
        /// </summary>
        public bool SaveScriptOptions()
        {
            this.SyncDirectionOptions.SaveOptions();
            this.DependenciesView.SaveOptions();
            return true;
        }

        /// <summary>
        /// Full save used by MakeFinish: the direction and dependency pages, then the output page
        /// into RootDiffProject.SynchronizationWizardOptions.
        /// </summary>
        private bool SaveOptions()
        {
            if (!SaveScriptOptions())
                return false;
            this.SyncProcessing.SaveOptions(RootDiffProject.SynchronizationWizardOptions);
            return true;
        }
        #endregion implements

        #region events

        /// <summary>
        /// Handles the Click event of back button
        /// </summary>
        private void btnBack_Click(object sender, EventArgs e)
        {
            // Pages are addressed by index, in the order the designer added them: direction,
            // dependencies, output, summary.
            var page = tabWizard.SelectedPageIndex;
            if (page == 0)
                return;
            
            // The automation script button belongs only to the summary page, which Back always
            // leaves.
            UpdateAutomationScriptButtonVisibility(false);
            // The step indicator is moved before SelectedPage is assigned. The assignment raises
            // SelectedPageChanging and SelectedPageChanged.
            axSyncWizardSteps.SetCurrentStep(page - 1);

            this.tabWizard.SelectedPage = (NavigationPage)this.tabWizard.Pages[page - 1];
            // Going back onto the output page while the script is stale regenerates it there.
            ProcessCurrentStep();
        }

        /// <summary>
        /// Returns true without asking when the file does not exist. If it exists, only Yes
        /// proceeds, and No or Cancel both abort the copy in MakeFinish.
        /// </summary>
        private bool CheckSynchronizationFile(string fileName)
        {
            if (File.Exists(fileName))
            {
                DialogResult dr = MetroMessage.Question(this, string.Format(System.Globalization.CultureInfo.InvariantCulture, GuiStrings.SynchronizationFileAlreadyExists, fileName), MessageBoxButtons.YesNoCancel);
                if (dr != DialogResult.Yes)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Returns true at once when the script is current. Otherwise it runs GenerateScriptInner
        /// as the work of a modal progress dialog, and the result is whether that dialog closed
        /// with OK.
        /// </summary>
        private bool GenerateScript()
        {
            if (m_needGenerateScript)
            {
                var miscInfo = new SelsaRen.Diff.Shared.UI.ProgressInfos.SynchronizationProgressInfo(Commons.CurrentProject.DestinationDatabase.DatabaseInfo.DiffSourceType == DiffDataSourceType.SourceControl);
                try
                {
                    m_progressBarFormForSync = new DiffProgressForm(miscInfo, true);
                    miscInfo.ProgressForm = m_progressBarFormForSync;
                    miscInfo.Project = CP;
                    miscInfo.OnStartWork += new SynchronizationProgressInfo.DelegateOnStartWork(this.GenerateScriptInner);
                    return DialogResult.OK == m_progressBarFormForSync.ShowDialog(this);
                } finally {
                    // Drops the project reference from the progress info once the dialog has
                    // closed, whatever the outcome.
                    miscInfo.Project = null;
                    miscInfo = null;
                }
            }
            // Reached only when m_needGenerateScript was false on entry, so the result is true.
            return !m_needGenerateScript;
        }

        /// <summary>
        /// Used to run FindLockedFiles on the main form's thread, because it may show message boxes
        /// through CreateSCSync.
        /// </summary>
        private  delegate Boolean FindLockedFilesDelegate();

        /// <summary>
        /// Runs as progress work, possibly off the UI thread, which is why the source-control
        /// checks are marshalled to MainForm. The result mirrors the flag. For example, a
        /// ScriptFolder destination whose temp script succeeds clears the flag, rebuilds
        /// m_fileActions and returns true, while a source-control destination whose locked-file
        /// check fails returns false and keeps the flag set.
        /// </summary>
        private bool GenerateScriptInner()
        {
            if (m_needGenerateScript)
            {
                if (!SaveScriptOptions())
                {
                    return false;
                }
                // An unsupported destination returns false with m_needGenerateScript still true,
                // so the next attempt starts over.
                if (!Engine.Core.IsSupportedDatasourceType(Commons.CurrentProject.DestinationDatabase.DatabaseInfo.DiffSourceType))
                {
                    return false;
                }

                DiffDataSourceType sourceType = Commons.CurrentProject.DestinationDatabase.DatabaseInfo.DiffSourceType;
                if (sourceType == DiffDataSourceType.SourceControl || sourceType == DiffDataSourceType.ScriptFolder)
                {
                    m_needGenerateScript = !OnGenTempScript();
                    if (!m_needGenerateScript)
                    {
                        // Rebuilt directly into m_fileActions, not through the FileActions cache,
                        // once the script exists.
                        m_fileActions = CP.BuildScriptFolderActions(Commons.CurrentProject.DestinationDatabase.DatabaseInfo, CP.MapDbTypeToFileName2);
                        if (Commons.CurrentProject.DestinationDatabase.DatabaseInfo.DiffSourceType == DiffDataSourceType.SourceControl)
                        {
                            // The check runs on MainForm's thread whenever the caller is on
                            // another thread. Its boolean result comes back through Invoke.
                            if (MainForm.Instance.InvokeRequired)
                            {
                                m_needGenerateScript = !(Boolean)MainForm.Instance.Invoke(new FindLockedFilesDelegate(this.FindLockedFiles));
                            }
                            else
                            {
                                m_needGenerateScript = !FindLockedFiles();
                            }
                        }
                    }
                }
                else
                {
                    m_needGenerateScript = !OnGenTempScript();
                }
            }
            return !m_needGenerateScript;
        }

        /// <summary>
        /// Runs only when at least one pre-sync option is on. The progress dialog's result is
        /// ignored, so MakeFinish continues whatever happens here.
        /// </summary>
        private void GenerateSnapshotAndRollbackScript()
        {
            if (Commons.CurrentProjectOptions.CreateSnapshotPriorSync
                || Commons.CurrentProjectOptions.CreateDiffSnapshotPriorSync
                || Commons.CurrentProjectOptions.CreateRollbackScriptPriorSync)
            {
                GenerateSnapshotAndRollbackProgressInfo miscInfo = new GenerateSnapshotAndRollbackProgressInfo();

                try
                {
                    m_progressBarFormForSync = new DiffProgressForm(miscInfo, true);
                    miscInfo.ProgressForm = m_progressBarFormForSync;
                    miscInfo.Project = CP;
                    miscInfo.OnStartWork += new GenerateSnapshotAndRollbackProgressInfo.DelegateOnStartWork(this.ProcessSnapshotAndRollbackScript);

                    m_progressBarFormForSync.ShowDialog(this);
                }
                finally
                {
                    miscInfo.Project = null;
                    miscInfo = null;
                }
            }
        }
        private delegate void OnCreatingSnapshot();
        private delegate void OnCreatingRollbackScript();

        /// <summary>
        /// Runs in a fixed order: snapshot, differential snapshot, then rollback script. Each step
        /// announces its progress stage, then calls PreSyncOptions on MainForm's thread when
        /// invoked from a worker.
        /// </summary>
        private void ProcessSnapshotAndRollbackScript()
        {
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

        /// <summary>
        /// Builds a synchronizer over FileActions for the destination's source-control root. A null
        /// root becomes a DiffApplicationException, which FindLockedFiles catches and turns into
        /// false.
        /// </summary>
        private ScSynchronizerBase CreateSCSync()
        {
            ISCConnectionInfo bi = Commons.CurrentProject.DestinationDatabase.DatabaseInfo;
            ISourceControlFolder rootFolder = ConnectToSourceControl();
            if (rootFolder == null)
            {
                throw new DiffApplicationException(ControlStrings.RootFolderIsInvalid);
            }
            // A root with no local path is mapped to the connection's working folder before files
            // are fetched.
            if (String.IsNullOrEmpty(rootFolder.LocalPath))
            {
                rootFolder.SetLocalPath(bi.WorkingFolder, true);
            }

            // Get the latest files from TFS
            if (SrcControl.Instance.IsTFS)
            {
                rootFolder.Get(true, true);
            }

            return new SCSynchronizer(rootFolder, this.FileActions);
        }

        /// <summary>
        /// Records a warning for every file action the synchronizer reports on. The total given to
        /// the stage equals the number of actions. MakeFinish later refuses to proceed if any of
        /// these is a locked-file warning.
        /// </summary>
        private bool FindLockedFiles()
        {
            string message = string.Format(System.Globalization.CultureInfo.InvariantCulture, strings.ConnectingToAt, Commons.CurrentProject.DestinationDatabase.DatabaseInfo.SourceControlType, Commons.CurrentProject.DestinationDatabase.DatabaseInfo.Server);
            CP.StageStart(ProgressStage.CheckingFiles, this.FileActions.Count);
            // If creating the synchronizer fails, this returns false without adding a warning.
            // Connection failures were already shown by ConnectToSourceControl.
            if (m_scSynchronizer == null)
            {
                try
                {
                    m_scSynchronizer = this.CreateSCSync();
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
                foreach (ScriptFolderAction action in FileActions)
                {
                    Warning w = m_scSynchronizer.GetWarning(action);
                    if (w != null)
                    {
                        Commons.CurrentProject.Warnings.Add(w);
                    }
                    CP.UpdateProgress(string.Format(System.Globalization.CultureInfo.CurrentCulture, strings.Checking, action.FilePath));
                }
                return true;
            }
            catch (SourceControlErrorException scEx)
            {
                // An error in mid-loop becomes one high-priority warning. Warnings added for
                // earlier files stay in the list.
                Warning w = new Warning(0, WarningPriority.High, scEx.Message, scEx.SourceControlItem, scEx.SourceControlResponse);
                Commons.CurrentProject.Warnings.Add(w);
            }
            return false;
        }

        /// <summary>
        /// Each failing step shows the implementor's error message and returns null. An empty
        /// ProjectPath also returns null but shows nothing here, so CreateSCSync reports it as an
        /// invalid root folder.
        /// </summary>
        private ISourceControlFolder ConnectToSourceControl()
        {
            ISourceControlFolder rootFolder = null;
            ISCConnectionInfo bi = Commons.CurrentProject.DestinationDatabase.DatabaseInfo;

            if (!SrcControl.Instance.SetActiveSourceControlImplementor(Commons.CurrentProject.DestinationDatabase.DatabaseInfo.SourceControlType))
            {
                MetroMessage.Warning(this, SrcControl.Instance.ErrorMessage);
                return null;
            }

            SrcControl.Instance.SetConnectionString(bi);
            SrcControl.Instance.SetWorkingFolder(bi.WorkingFolder);

            if (!SrcControl.Instance.Connect())
            {
                MetroMessage.Warning(this, SrcControl.Instance.ErrorMessage);
                return null;
            }
            // For example, a ProjectPath of "" skips the lookup, and rootFolder stays null.
            if (bi.ProjectPath.Length > 0)
            {
                rootFolder = SrcControl.Instance.FindRepositoryNodeWhenTreeDoesntExpanded(bi.ProjectPath);
                if (rootFolder == null)
                {
                    MetroMessage.Warning(this, string.Format(System.Globalization.CultureInfo.InvariantCulture, strings.SourceControlProjectNotFound, bi.ProjectPath));
                    return null;
                }
            }
            return rootFolder;
        }

        private delegate void SynchronizeFilesWithSourceControlDelegate(IProgressInfo pi);

        /// <summary>
        /// The synchronizer's Progress is set only for this call and cleared in the finally block.
        /// SyncFolder is passed as the callback that writes the script files.
        /// </summary>
        private void SynchronizeFilesWithSourceControl(IProgressInfo pi)
        {
            if (m_scSynchronizer == null)
            {
                m_scSynchronizer = this.CreateSCSync();
            }
            m_scSynchronizer.Progress = pi;
            try
            {
                // The work is marshalled onto this form's thread unless the destination is native.
                if (this.InvokeRequired && !Commons.CurrentProject.DestinationDatabase.DatabaseInfo.IsNative)
                {
                    this.Invoke(new ScSynchronizerBase.SynchronizeDelegate(m_scSynchronizer.Synchronize), RootDiffProject.SynchronizationWizardOptions.SourceControlComments, RootDiffProject.SynchronizationWizardOptions.SourceControlLabelName, new ScSynchronizerBase.OnGenerateScriptFolder(this.SyncFolder), this.FileActions);
                }
                else
                {
                    m_scSynchronizer.Synchronize(RootDiffProject.SynchronizationWizardOptions.SourceControlComments, RootDiffProject.SynchronizationWizardOptions.SourceControlLabelName, new ScSynchronizerBase.OnGenerateScriptFolder(this.SyncFolder), this.FileActions);
                }
            }
            finally
            {
                m_scSynchronizer.Progress = null;
            }
        }

        /// <summary>
        /// An empty or null snapshot path skips the backup entirely.
        /// </summary>
        private static void BackupScriptsFolder(String snapshotFilePath)
        {
            if (!string.IsNullOrEmpty(snapshotFilePath))
            {
                Engine.Core.CreateSnapshot(CP.DestinationDatabase.DatabaseInfo, snapshotFilePath, null, CP.MapDbTypeToFileName2, false, null);
            }
        }

        /// <summary>
        /// Writes the file actions into the destination folder. Declining the read-only prompt
        /// throws, which aborts the folder synchronization. Backup and copy run only when the
        /// folder already has content.
        /// </summary>
        private void SyncFolder(List<ScriptFolderAction> actions, IProgressInfo pi)
        {
            // OnSyncScriptFolder saves this option before calling here and restores it afterwards.
            Commons.CurrentProjectOptions.CommonGeneral.IncludeError = false;
            // The second argument is true for every destination except a source-control
            // destination whose type is "mercurial", matched without regard to case.
            ScriptFolderHelper helper = new ScriptFolderHelper(actions,
                (CP.DestinationDatabase.DatabaseInfo.DiffSourceType != DiffDataSourceType.SourceControl)
                || (!String.Equals(CP.DestinationDatabase.DatabaseInfo.SourceControlType, "mercurial", StringComparison.InvariantCultureIgnoreCase)),
                CP
            );

            // Check for the read only files
            if (CP.DestinationDatabase.DatabaseInfo.DiffSourceType != DiffDataSourceType.SourceControl)
            {
                // Read-only files are checked only for plain script folders. Source-control
                // destinations skip this prompt.
                if (helper.DetectReadOnlyFiles())
                {
                    string message = string.Format(System.Globalization.CultureInfo.InvariantCulture, strings.SomeFilesInFolderAreReadOnlyOverwriteThem, CP.DestinationDatabase.DatabaseInfo.LocalScriptPath);
                    if (DialogResult.Yes != MetroMessage.Question(this, message, MessageBoxButtons.YesNoCancel))
                    {
                        throw new DiffApplicationException(strings.FolderSynchronizationWasCancelledByUser);
                    }
                }
            }
            try
            {
                if (!SyncProcessing.IsScriptFolderEmpty(Commons.CurrentProject.DestinationDatabase.ScriptFolderInfo.FolderPath))
                {
                    if (RootDiffProject.SynchronizationWizardOptions.BackupScriptsBeforeSynchronization)
                    {
                        BackupScriptsFolder(RootDiffProject.SynchronizationWizardOptions.BackupScriptsSnapshotFilePath);
                    }
                    if (RootDiffProject.SynchronizationWizardOptions.CopyScriptFolder)
                    {
                        PreSyncOptions.CopyScriptsFolder(CP.DestinationDatabase.ScriptFolderInfo.FolderPath, RootDiffProject.SynchronizationWizardOptions.CopyScriptFolderDirectory);
                    }
                }
            }
            catch (IOException exIO)
            {
                // IO or access errors while backing up or copying are shown, and the
                // synchronization still goes on.
                MetroMessage.Exception(this, exIO);
            }
            catch (UnauthorizedAccessException exUnAuthorizedAccess)
            {
                MetroMessage.Exception(this, exUnAuthorizedAccess);
            }
            // File writability is checked immediately before the folder is synchronized.
            helper.TestFilesWritable();
            helper.SynchronizeFolder(CP.SynchronizeCompatibilityLevel,null);
            if (RootDiffProject.SynchronizationWizardOptions.OpenScriptFolderAfterSynchronization)
            {
                // Opens the folder path through the shell when the option is set.
                Process.Start(CP.DestinationDatabase.ScriptFolderInfo.FolderPath);
            }
        }

        /// <summary>
        /// Returns true when the script folder or source-control write completes.
        /// ApplicationException and source-control errors return false, and the second kind is
        /// shown first. Both project options changed here are put back in the finally block.
        /// </summary>
        private bool OnSyncScriptFolder()
        {
            bool oldIncludeError = Commons.CurrentProjectOptions.CommonGeneral.IncludeError;
            bool dontScFtIndTable = Commons.CurrentProjectOptions.DontScriptFulltextIndexesInsideTable;

            // Cleared while files are written. The finally block restores the previous value.
            Commons.CurrentProjectOptions.DontScriptFulltextIndexesInsideTable = false;
            try
            {
                if (Commons.CurrentProject.DestinationDatabase.DatabaseInfo.DiffSourceType == DiffDataSourceType.ScriptFolder)
                {
                    SyncFolder(this.FileActions, null);
                }
                if (Commons.CurrentProject.DestinationDatabase.DatabaseInfo.DiffSourceType == DiffDataSourceType.SourceControl)
                {
                    if (MainForm.Instance.InvokeRequired)
                    {
                        IProgressInfo pBarrInfo = null;
                        // Passes null, so the synchronizer runs with no progress reporter.
                        MainForm.Instance.Invoke(new SynchronizeFilesWithSourceControlDelegate(this.SynchronizeFilesWithSourceControl), pBarrInfo);
                    }
                    else
                    {
                        this.SynchronizeFilesWithSourceControl(null);
                    }
                }
            }
            catch (ApplicationException)
            {
                return false;
            }
            catch (SourceControlErrorException scEx)
            {
                MetroMessage.Exception(this, scEx);
                return false;
            }
            finally
            {
                Commons.CurrentProjectOptions.CommonGeneral.IncludeError = oldIncludeError;
                Commons.CurrentProjectOptions.DontScriptFulltextIndexesInsideTable = dontScFtIndTable;
            }
            return true;
        }

        /// <summary>
        /// Each call uses a new random subfolder of the temp path, for example
        /// &lt;temp&gt;\&lt;random name&gt;\Synchronize.sql. The path is kept in a static field, so
        /// every wizard instance shares the last one.
        /// </summary>
        private bool OnGenTempScript()
        {
            s_lastOutputFile = Path.Combine(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName()),  "Synchronize.sql");
            try
            {
                string tmpScriptFolder = Path.GetDirectoryName(s_lastOutputFile);
                if (!Directory.Exists(tmpScriptFolder))
                {
                    Directory.CreateDirectory(tmpScriptFolder);
                }
            }
            catch (SystemException e)
            {
                // If the folder cannot be created, the user sees a warning and the script is not
                // generated.
                MetroMessage.Warning(this, string.Format(System.Globalization.CultureInfo.InvariantCulture, GuiStrings.SynchronizationScriptFolderNotAvailable, e.Message));
                return false;
            }

            // The catalog writes into s_lastOutputFile. MakeFinish later copies that file or hands
            // its path out through SavedFile.
            return GenerateScriptForDatabase(s_lastOutputFile);
        }


        /// <summary>
        /// The output is to a database most 
        /// </summary>
        protected virtual bool GenerateScriptForDatabase(string scriptName)
        {
            // Lets the catalog write the script. Failures are shown to the user and reported as
            // false.
            try
            {
                bool oldBackup = CP.Options.Backup;
                // Backup is forced off unless the user is synchronizing now into a live Database
                // destination. It stays off for SQL Server 2000 compatibility or RDS. For example,
                // Display to a database turns it off. Execute to a SQL Server 2016 database
                // instead saves the output page so that its backup settings apply.
                if (!SyncProcessing.IsSynchronizeNow || (CP.DestinationDatabase.DatabaseInfo.DiffSourceType != DiffDataSourceType.Database)
                    || (CP.DestinationDatabase.ServerCompatibilityLevel == SelsaRen.Common.Scripting.ScriptCompatibilityLevel.SQLServer2000) ||
                    CP.DestinationDatabase.Catalog.Description.IsRDS)
                {
                    CP.Options.Backup = false;
                }
                else
                {
                    SyncProcessing.SaveOptions(RootDiffProject.SynchronizationWizardOptions);
                }
                try
                {
                    // The script file is written with the encoding that Commons supplies.
                    Encoding databaseEncoding = Commons.GetEncoding();
                    if (!CP.Catalog.Synchronize(s_lastOutputFile, databaseEncoding, false))
                    {
                        return false;
                    }
                }
                catch (UnauthorizedAccessException exUnAccess)
                {
                    MetroMessage.Exception(this, exUnAccess);
                    return false;
                }
                catch (EOpenFileStreamException exFileStream)
                {
                    MetroMessage.Exception(this, exFileStream);
                    return false;
                }
                finally
                {
                    // The Backup option is restored whether generation succeeds, fails or throws.
                    CP.Options.Backup = oldBackup;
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
            catch (IOException exIO)
            {
                MetroMessage.Exception(this, exIO);
                return false;
            }
            catch (UnauthorizedAccessException ex)
            {
                MetroMessage.Exception(this, ex);
                return false;
            }
            finally
            {
                // Pumps pending window messages after generation, whatever the outcome.
                Application.DoEvents();
            }
        }

        /// <summary>
        /// Final step of the wizard. Any failed check or refused prompt returns and leaves the
        /// wizard open. Only a completed output sets DialogResult, clears m_cancelAction and keeps
        /// the options.
        /// </summary>
        private void MakeFinish()
        {
            if (this.tabSyncDirection.PageVisible)
            {
                this.SyncDirectionOptions.SaveOptions();
            }
            // Invalid output settings make the output page visible, and the form stays open.
            if (!SyncProcessing.CheckCorrectness())
            {
                tabOutputsOptions.PageVisible = true;
                return;
            }

            // High-priority warnings, such as locked files recorded by FindLockedFiles, need the
            // warnings dialog to close with OK before finishing goes on.
            if (GuiOptions.Instance.ShowWarningDialog)
            {
                // check if any high priority warnings exists - in that case  should display warning dialog
                if (CP.Warnings.GetWarningList(WarningPriority.High).Length > 0)
                {
                    using (SyncWarningsForm dlg = new SyncWarningsForm())
                    {
                        if (dlg.ShowDialog() != DialogResult.OK)
                        {
                            return;
                        }
                    }
                }
            }
            if (!SaveOptions())
                return;
            if(!SyncProcessing.IsDestinationDatasourceSupported)
                return;
            // Executing against a database first asks for a confirmation that names the
            // destination database and server.
            if ((RootDiffProject.SynchronizationWizardOptions.CurrentOutputAction == SynchronizationWizardOptions.OutputAction.Execute) && SyncProcessing.IsDestinationDatabase)
            {
                DialogResult dlgResult = MetroMessage.Question(this,
                    string.Format(System.Globalization.CultureInfo.InvariantCulture, GuiStrings.ChangesWillBeMadeToDatabase, DatabaseInfoDestination.DatabaseName,
                    DatabaseInfoDestination.ServerName), MessageBoxButtons.YesNo);
                if (dlgResult != DialogResult.Yes)
                {
                    return;
                }
            }
            // Runs before the script is generated, whatever its own outcome.
            GenerateSnapshotAndRollbackScript();
            CP.Structure.SyncMessage = GuiStrings.GeneratingSyncScript;
            // Returns true at once if the output page has already produced a current script.
            if (GenerateScript())
            {
                if (!SyncProcessing.IsDestinationDatasourceSupported)
                    return;
                // Execute to a script folder or source control writes files rather than a script.
                // Every outcome returns here, and the form closes only when SynchronizeFiles
                // succeeds.
                if (SyncProcessing.IsDestinationScriptFolder || SyncProcessing.IsDestinationSourceControl)
                {
                    if (RootDiffProject.SynchronizationWizardOptions.CurrentOutputAction == SynchronizationWizardOptions.OutputAction.Execute)
                    {
                        CP.Structure.SyncMessage = GuiStrings.Synchronizing;
                        // Locked files block the write. Summaries are reloaded if stale and the
                        // matching tab is selected, so the user sees which files are affected.
                        if (Commons.CurrentProject.Warnings.HasWarningOnLockedFile())
                        {
                            string message = strings.SynchronizationCannotProceedFilesAreCheckedOut;
                            MetroMessage.Warning(this, message);
                            if (m_needUpdateSummaries)
                            {
                                LoadSummaries();
                            }
                            Summaries.SelectAppropriateTab();
                            return;
                        }
                        else if (SynchronizeFiles())
                        {
                            // The label is cleared after a successful write.
                            RootDiffProject.SynchronizationWizardOptions.SourceControlLabelName = "";
                            m_cancelAction = false;
                            m_optionsShouldBeRestored = false;
                            DialogResult = DialogResult.OK;
                        }
                        return;
                    }
                }
                // For example, Execute with SaveScript on gives true, and the temp script is also
                // copied to ScriptPath. Display gives false, and SavedFile stays the temp file.
                var isWrite = RootDiffProject.SynchronizationWizardOptions.CurrentOutputAction == SynchronizationWizardOptions.OutputAction.Write ||
                              (RootDiffProject.SynchronizationWizardOptions.CurrentOutputAction == SynchronizationWizardOptions.OutputAction.Execute && RootDiffProject.SynchronizationWizardOptions.SaveScript);

                m_savedFile = s_lastOutputFile;
                if (isWrite)
                {
                    m_savedFile = RootDiffProject.SynchronizationWizardOptions.ScriptPath;
                    // If the user does not confirm the overwrite, the wizard stays open with the
                    // temp script kept.
                    if (!CheckSynchronizationFile(m_savedFile))
                    {
                        return;
                    }

                    //copy file from temp location to file specified by user
                    try
                    {
                        // The script is copied over the existing file. The user already confirmed
                        // the overwrite in CheckSynchronizationFile.
                        File.Copy(s_lastOutputFile, m_savedFile, true);
                    }
                    catch (Exception ex)
                    {
                        // A failed copy is logged and shown, and the wizard stays open.
                        SelsaRen.Common.Logging.Logger.Exception(ex);
                        MetroMessage.Exception(this, ex);
                        return;
                    }

                }
                // From here on, the chosen options are kept even if the wizard stays open because
                // no project name was given.
                m_optionsShouldBeRestored = false;
                var action = RootDiffProject.SynchronizationWizardOptions.CurrentOutputAction;
                var projectName = string.Empty;

                // NetExecutable and CSharp ask for an output file name. It is stored in
                // SaveFileName for the caller.
                if (action == SynchronizationWizardOptions.OutputAction.NetExecutable)
                {
                    projectName = DialogHelp.GetNETExeFileName(TagsHelper.Instance.GetExecutableName());
                }
                else if(action == SynchronizationWizardOptions.OutputAction.CSharp)
                {
                    projectName = DialogHelp.GetNETSolutionFileName(TagsHelper.Instance.GetSolutionName());
                }
                else
                {
                    // Write, Display and Execute to a database close here, and the caller reads
                    // SavedFile.
                    m_cancelAction = false;
                    DialogResult = DialogResult.OK;
                    return;
                }
                // An empty name leaves DialogResult unset, so the wizard stays open.
                if (!String.IsNullOrEmpty(projectName))
                {
                    SaveFileName = projectName;
                    m_cancelAction = false;
                    DialogResult = DialogResult.OK;
                }
            }
        }

        /// <summary>
        /// Returns false when the edition supports neither source control nor script folders, or
        /// when the user declines the confirmation. Otherwise the result is whether the progress
        /// dialog running OnSyncScriptFolder closed with OK.
        /// </summary>
        private bool SynchronizeFiles()
        {
            if (!Engine.Core.IsSupportedDatasourceType(DiffDataSourceType.SourceControl) && !Engine.Core.IsSupportedDatasourceType(DiffDataSourceType.ScriptFolder))
                return false;

            string cofString;
            if (CP.DestinationDatabase.DatabaseInfo.DiffSourceType == DiffDataSourceType.SourceControl)
                cofString = string.Format(System.Globalization.CultureInfo.InvariantCulture, strings.ChangesWillBeMadeToSourceControl, CP.DestinationDatabase.DatabaseInfo.ProjectPath, CP.DestinationDatabase.DatabaseInfo.Server);
            else
                cofString = string.Format(System.Globalization.CultureInfo.InvariantCulture, strings.ChangesWillBeMadeToFolderProceed, CP.DestinationDatabase.DatabaseInfo.LocalScriptPath);
            if (DialogResult.Yes != MetroMessage.Question(this, cofString, MessageBoxButtons.YesNo))
            {
                return false;
            }

            SynchronizationToSCProgressInfo miscInfo = new SynchronizationToSCProgressInfo();
            m_progressBarFormForSynchronizationToSC = new DiffProgressForm(miscInfo, true);
            miscInfo.ProgressForm = this.m_progressBarFormForSynchronizationToSC;
            miscInfo.Project = CP;
            miscInfo.OnStartWork += new SynchronizationToSCProgressInfo.DelegateOnStartWork(this.OnSyncScriptFolder);
            return DialogResult.OK == this.m_progressBarFormForSynchronizationToSC.ShowDialog(this);
        }

        /// <summary>
        /// Handles the Click event of Next button
        /// </summary>
        private void btnNext_Click(object sender, EventArgs e)
        {
            // The last index is the summary page. Next there acts as finish.
            int page = this.tabWizard.SelectedPageIndex;
            if (page == this.tabWizard.Pages.Count - 1)
            {
                // Telemetry is sent before MakeFinish runs, so it is recorded even when finishing
                // aborts.
                Telemetry.Instance.FeatureClick("Synchronization_wizard", "Synchronization_options", GetTelemetryData());
                // click done
                MakeFinish();
                return;
            }
            else
            {
                // Validation can keep the current page, for example a Git label containing spaces.
                if (ValidateProcess())
                {
                    // The step indicator moves before the page does. The page assignment raises
                    // the page-changing handlers.
                    axSyncWizardSteps.SetCurrentStep(page + 1);

                    this.tabWizard.SelectedPage = (NavigationPage)this.tabWizard.Pages[page + 1];
                    ProcessCurrentStep();
                }
            }
        }

        /// <summary>
        /// Every payload carries direction, output action and the dependent-objects flag. Each of
        /// the five listed actions adds its own keys, and any other action sends only these three.
        /// Values are the ToString or Convert.ToString forms of the options.
        /// </summary>
        private Dictionary<string, string> GetTelemetryData()
        {
            var data = new Dictionary<string, string>();

            data.Add("Master_to_target", CP.ComparisonDirection.ToString());
            data.Add("Output", SyncProcessing.CurrentOutputAction.ToString());
            data.Add("Include_dependent_objects", CP.Options.IncludeDependentObjects.ToString());

            switch (SyncProcessing.CurrentOutputAction)
            {
                case SynchronizationWizardOptions.OutputAction.CSharp:
                    {
                        data.Add("Open_in_VS", Convert.ToString(CP.Options.Package.RunInstaller));
                        data.Add("Indicate_default_database", Convert.ToString(CP.Options.Package.PackIsDefaultDb));
                        data.Add("VS_version", Convert.ToString(CP.Options.Package.VSVersion));
                        break;
                    }
                case SynchronizationWizardOptions.OutputAction.Execute:
                    {
                        data.Add("Save_synchronization_script", Convert.ToString(RootDiffProject.SynchronizationWizardOptions.SaveScript));
                        data.Add("Backup_scripts_before_sync", Convert.ToString(RootDiffProject.SynchronizationWizardOptions.BackupScriptsBeforeSynchronization));
                        data.Add("Recompare_after_synchronization", Convert.ToString(RootDiffProject.SynchronizationWizardOptions.AutoRecompare));
                        data.Add("Create_rollback_script", Convert.ToString(CP.Options.CreateRollbackScriptPriorSync));
                        data.Add("Create_snapshot", Convert.ToString(CP.Options.CreateSnapshotPriorSync));
                        data.Add("Create_differential_snapshot", Convert.ToString(CP.Options.CreateDiffSnapshotPriorSync));
                        break;
                    }
                case SynchronizationWizardOptions.OutputAction.NetExecutable:
                    {
                        data.Add("Open_in_VS", Convert.ToString(CP.Options.Package.RunInstaller));
                        data.Add("Indicate_default_database", Convert.ToString(CP.Options.Package.PackIsDefaultDb));
                        data.Add("VS_version", Convert.ToString(CP.Options.Package.VSVersion));
                        data.Add("Create_manifest_file", Convert.ToString(CP.Options.Package.CopyManifestFile));
                        data.Add("Create_script_file", Convert.ToString(CP.Options.Package.CopyDatFile));
                        data.Add("Create_CLI_executable", Convert.ToString(CP.Options.Package.CopyComFile));
                        break;
                    }
                case SynchronizationWizardOptions.OutputAction.Write:
                    {
                        data.Add("Save_synchronization_script", Convert.ToString(RootDiffProject.SynchronizationWizardOptions.SaveScript));
                        data.Add("Backup_scripts_before_sync", Convert.ToString(RootDiffProject.SynchronizationWizardOptions.OpenScriptFolderAfterSynchronization));
                        data.Add("Recompare_after_synchronization", Convert.ToString(RootDiffProject.SynchronizationWizardOptions.AutoRecompare));
                        break;
                    }
                case SynchronizationWizardOptions.OutputAction.Display:
                    {
                        data.Add("Save_synchronization_script", Convert.ToString(RootDiffProject.SynchronizationWizardOptions.SaveScript));
                        data.Add("Backup_scripts_before_sync", Convert.ToString(RootDiffProject.SynchronizationWizardOptions.OpenScriptFolderAfterSynchronization));
                        data.Add("Recompare_after_synchronization", Convert.ToString(RootDiffProject.SynchronizationWizardOptions.AutoRecompare));
                        break;
                    }
            }
            return data;
        }

        /// <summary>
        /// Do some initialization before shows step
        /// </summary>
        private void ProcessCurrentStep()
        {
            // Captured each time a page is shown.
            m_dirtyBeforeChanges = RootDiffProject.IsDirty;
            this.SetCaption();
            // Entering the output page with a stale script regenerates the script and reloads the
            // summaries. A failed generation returns early, which also skips the status refresh.
            if (tabWizard.SelectedPage == tabOutputsOptions && m_needGenerateScript)
            {
                // The type is compared upper-cased, so "git", "Git" and "GIT" all match. A label
                // with spaces stops here and shows the message, but the page change itself has
                // already happened.
                if (SyncProcessing.IsDestinationSourceControl && CP.Database2.DatabaseInfo.SourceControlType.ToUpperInvariant() == "GIT")
                {
                    if (SyncProcessing.CheckLabel())
                    {
                        MetroMessage.Info(this, GuiStrings.LabelMustBeWithoutSpaceWhenCommittingToGit);
                        return;
                    }
                }
                CP.Structure.SyncMessage = GuiStrings.Collecting;
                // Dropping the cache makes FileActions rebuild from the current selection after
                // generation.
                m_fileActions = null;
                if (!this.GenerateScript())
                    return;
                this.LoadSummaries();
            }
            if (tabWizard.SelectedPage == tabSummaryAndWarnings)
            {
                // Only the summary page shows the automation script button. Back hides it again.
                UpdateAutomationScriptButtonVisibility(true);
            }

            if (tabWizard.SelectedPage == tabDependencies)
            {
                // The view loads its options only the first time the page is shown.
                if (!DependenciesView.Loaded)
                {
                    DependenciesView.LoadOptions();
                }

                // Direction options are saved first, so the dependency refresh works from the
                // latest first-page choices.
                this.SyncDirectionOptions.SaveOptions();
                this.DependenciesView.RefreshDepsIfNeeded();
                UpdateDatabaseName();
            }
            UpdateStatusBar();
        }

        /// <summary>
        /// Runs only while the default database name is not initialised. It seeds the package's
        /// default database with the destination name and reloads the output page so that the name
        /// shows there.
        /// </summary>
        protected virtual void UpdateDatabaseName()
        {
            if (!CP.Options.DefaultDatabaseNameInited)
            {
                CP.Options.Package.PackDefaultDb = CP.DestinationDatabase.DatabaseInfo.DatabaseName;
                SyncProcessing.LoadOptions(RootDiffProject.SynchronizationWizardOptions);
            }
        }

        /// <summary>
        /// FileActions may be null for database destinations, and it is passed through unchanged.
        /// </summary>
        private void LoadSummaries()
        {
            Summaries.LoadSummaries(this.FileActions);
            m_needUpdateSummaries = false;
        }

        /// <summary>
        /// Shared tail of the dependency and direction handlers. It marks the project dirty and
        /// refreshes the status strip.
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
        /// Forces a repaint each time the form becomes visible.
        /// </summary>
        private void SynchronizationWizard_VisibleChanged(object sender, EventArgs e)
        {
            if (this.Visible)
            {
                Refresh();
            }
        }

        /// <summary>
        /// Puts back the direction and the full options XML captured in the constructor.
        /// </summary>
        private void RestoreOldOptions()
        {
            CP.ComparisonDirection = m_savedComparisonDirection;
            CP.Options.AsXmlString = m_savedOptions;
        }

        /// <summary>
        /// The button's DialogResult of Cancel closes the form. This handler first saves the output
        /// and direction pages. FormClosing then restores CP's options snapshot unless a finish
        /// happened.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            SyncProcessing.SaveOptions(Commons.RootDiffProject.SynchronizationWizardOptions);
            SyncDirectionOptions.SaveOptions();
        }

        /// <summary>
        /// Saves the direction page while it is visible. When the target is the output page, that
        /// page refreshes its controls before it is shown.
        /// </summary>
        private void tabWizard_SelectedPageChanging(object sender, DevExpress.XtraBars.Navigation.SelectedPageChangingEventArgs e)
        {
            if (this.tabSyncDirection.Visible)
            {
                SyncDirectionOptions.SaveOptions();
            }
            if (e.Page == tabOutputsOptions)
            {
                SyncProcessing.CheckInterface();
            }
        }

        /// <summary>
        /// A change in the selected objects makes every cached result stale. The file actions,
        /// synchronizer, script, summaries and dependencies are reset, and the output action list
        /// is refilled.
        /// </summary>
        private void axSyncDirectionOptions_ObjectListChanged()
        {
            m_fileActions = null;
            if (m_scSynchronizer != null)
            {
                // Files checked out by an earlier lock check are released before the synchronizer
                // is disposed.
                m_scSynchronizer.UndoCheckOut(true);
                m_scSynchronizer.Dispose();
                m_scSynchronizer = null;
            }
            SetNeedGenerateScript();
            DependenciesView.NeedRefresh = true;
            // The dependency view is reloaded only after LoadOptions has run. Before that there is
            // nothing to save back.
            if (m_loaded)
            {
                DependenciesView.SaveOptions();
                DependenciesView.LoadOptions();
            }
            DependenciesView.NeedRefresh = true;

            SyncProcessing.FillOutputActionTypes();

            UpdateStatusBar();
        }

        /// <summary>
        /// Marks both the temp script and the summaries for regeneration on the next visit to the
        /// output page.
        /// </summary>
        private void SetNeedGenerateScript()
        {
            m_needGenerateScript = true;
            m_needUpdateSummaries = true;
        }

        /// <summary>
        /// Runs after every close, finished or cancelled. The base handler runs first, design mode
        /// stops here, and otherwise the structure's checked state is popped.
        /// </summary>
        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            base.OnFormClosed(e);
            if (DesignMode)
            {
                return;
            }

            CP.Structure.PopChecked();
            // Disconnects only if the destination is source control and a synchronizer was
            // actually created.
            if (Commons.CurrentProject.DestinationDatabase.DatabaseInfo.DiffSourceType == DiffDataSourceType.SourceControl && m_scSynchronizer != null)
            {
                SrcControl.Instance.Disconnect();
            }

            this.DependenciesView.Free();
        }

        /// <summary>
        /// Refuses the close when CanClose says no. The same event args then reach
        /// SynchronizationWizard_FormClosing, which skips restoring options when Cancel is set
        /// here.
        /// </summary>
        protected override void OnClosing(CancelEventArgs e)
        {
            base.OnClosing(e);
            e.Cancel = !CanClose();
        }

        /// <summary>
        /// After a completed finish the form always closes. Otherwise it asks only when that option
        /// is on, and any answer but Yes keeps the form open.
        /// </summary>
        private bool CanClose()
        {
            if (!m_cancelAction)
                return true;
            if (GuiOptions.Instance.AskSaveProjectOnWizardClose)
            {
                var dlgResult = MetroMessage.Question(this,
                    GuiStrings.SyncNotFinished, MessageBoxButtons.YesNo);

                if (dlgResult != DialogResult.Yes)
                    return false;
            }
            return true;
        }

        /// <summary>
        /// The page is saved before the dirty flag and status refresh. Order and dependencies are
        /// then flagged for re-investigation, and the script is marked stale.
        /// </summary>
        private void axSyncDirectionOptions_OptionsChanged()
        {
            this.SyncDirectionOptions.SaveOptions();
            sw_OptionsChanged();
            ((StructureCatalog)CP.Structure).NeedInvestigateOrderAndDependencies = true;
            SetNeedGenerateScript();
        }

        /// <summary>
        /// Focuses the control of the first page, in page order, whose PageVisible is true.
        /// </summary>
        private void tabWizard_SelectedPageChanged(object sender, DevExpress.XtraBars.Navigation.SelectedPageChangedEventArgs e)
        {
            if (this.tabSyncDirection.PageVisible)
            {
                this.SyncDirectionOptions.Focus();
            }
            else if (this.tabDependencies.PageVisible)
            {
                this.DependenciesView.Focus();
            }
            else if (this.tabOutputsOptions.PageVisible)
            {
                this.SyncProcessing.Focus();
            }
        }

        /// <summary>
        /// Restores the snapshot only when no finish cleared the flag and the close has not been
        /// cancelled.
        /// </summary>
        private void SynchronizationWizard_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (m_optionsShouldBeRestored && !e.Cancel) RestoreOldOptions();
        }

        /// <summary>
        /// Dependency changes mark the project dirty, force order and dependency re-investigation,
        /// and invalidate the script.
        /// </summary>
        private void axDependencies_OptionsChanged()
        {
            sw_OptionsChanged();
            ((StructureCatalog)Commons.CurrentProject.Structure).NeedInvestigateOrderAndDependencies = true;
            SetNeedGenerateScript();
        }

        /// <summary>
        /// Backup settings change the generated script, so only the script and summaries are marked
        /// stale.
        /// </summary>
        private void axSyncProcessing_BackupOptionsChanged()
        {
            SetNeedGenerateScript();
        }

        /// <summary>
        /// Available only in the Pro edition. Output options are saved first so that the batch
        /// dialog sees the current choices. Other editions get an edition notice.
        /// </summary>
        public virtual void btnSaveAsBatch_Click(object sender, EventArgs e)
        {
            if (Engine.Core.IsProVersion)
            {
                SyncProcessing.SaveOptions(RootDiffProject.SynchronizationWizardOptions);
                using (var dlg = new SaveProjectAsBatch())
                    dlg.ShowDialog();
            }
            else
            {
                EditionNoticeForm.Show(this, GuiStrings.SaveAsBatchEditionInfo);
            }
        }

        /// <summary>
        /// Only the output page has a check: a Git destination whose label fails CheckLabel blocks
        /// moving on. Database2 is null-checked here, unlike in ProcessCurrentStep.
        /// </summary>
        private bool ValidateProcess()
        {
            if (tabWizard.SelectedPage == tabOutputsOptions)
            {
                if (CP.Database2 != null && CP.Database2.DatabaseInfo.DiffSourceType == DiffDataSourceType.SourceControl &&
                    CP.Database2.DatabaseInfo.SourceControlType.ToUpperInvariant() == "GIT")
                {
                    if (SyncProcessing.CheckLabel())
                    {
                        MetroMessage.Info(this, GuiStrings.LabelMustBeWithoutSpaceWhenCommittingToGit);
                        return false;
                    }
                }
            }

            return true;
        }

        private void SynchronizationWizard_HelpButtonClicked(object sender, CancelEventArgs e)
        {
            Commons.GoToHelpPage();
        }

        /// <summary>
        /// KeyPreview is on, so F1 reaches the form whichever child control has focus.
        /// </summary>
        private void SynchronizationWizard_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F1)
            {
                Commons.GoToHelpPage();
            }
        }

        /// <summary>
        /// The button and its info tip always share the same visibility.
        /// </summary>
        private void UpdateAutomationScriptButtonVisibility(bool visible)
        {
            btnSaveAsBatch.Visible = axInfoTipSaveAsBatch.Visible = visible;
        }
        #endregion events
    }
}
