/*
 * Runs a modal wizard that collects the settings for a database or SSIS package comparison and
 * writes them into a shared project. The ShowWizard overloads back up the root project and load it
 * into the temporary project through ProcessProjectStep and the option controls before showing the
 * dialog. Closing without finishing restores that backup in CanClose. Each move between navigation
 * elements runs BeforeNextTab, which may connect to the data sources, reload users and save page
 * options before the move is allowed. Flags such as needLogin, needReloadUsers,
 * needPrepareToReload and compareOptionsChanged track which steps are still pending, and
 * MakeFinish sets the result that tells the caller whether to compare.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using SelsaRen.Common.Db;
using SelsaRen.Common.Logging;
using SelsaRen.Common.ReactiveTelemetry;
using SelsaRen.Common.SC;
using SelsaRen.Common.Scripting;
using SelsaRen.Common.UI;
using SelsaRen.Common.UI.Forms;
using SelsaRen.Diff.Shared.Common;
using SelsaRen.Diff.Shared.DiffCommon;
using SelsaRen.Diff.Shared.Engine;
using SelsaRen.Diff.Shared.Engine.Datasources;
using SelsaRen.Diff.Shared.Engine.Db;
using SelsaRen.Diff.Shared.Engine.Helper;
using SelsaRen.Diff.Shared.Engine.SourceControls;
using SelsaRen.Diff.Shared.Engine.SSIS;
using SelsaRen.Diff.Shared.Properties;
using SelsaRen.Diff.Shared.UI.Controls;
using SelsaRen.Diff.Shared.UI.Controls.Compare;
using SelsaRen.Diff.Shared.UI.Controls.Synchronize;
using SelsaRen.Diff.Shared.UI.Options;
using SelsaRen.Diff.Shared.UI.ProgressInfos;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Navigation;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using EngineOptions = SelsaRen.Diff.Shared.Engine.Options;

namespace SelsaRen.Diff.Shared.UI.Forms
{
    public class ComparisonWizard : XtraForm
    {
        #region Constructing and disposing
        protected ProjectFactory.ActionTypes actiontype;
        /// <summary>
        /// Set when a setting that affects the comparison changes. While it stays false, an edited
        /// project keeps the "OK" button text (when the catalog is loaded) and finishes with
        /// DialogResult.Cancel instead of starting a new comparison.
        /// </summary>
        protected bool compareOptionsChanged;
        /// <summary>
        /// Holds the connection progress dialog only while it is shown. BeforeNextTabInner's
        /// exception handlers close it through this field, and BeforeNextTab clears it in its
        /// finally block.
        /// </summary>
        protected DiffProgressForm progressBarFormForConnection;
        /// <summary>
        /// Holds the reload progress dialog only while ReloadObjectsByPatterns waits on it; that
        /// method's finally block sets it back to null.
        /// </summary>
        protected DiffProgressForm progressBarFormForReloading;
        private ComparisonMode m_mode;
        /// <summary>
        /// Set only when an object-filter change arrives through cw_OptionsChanged, and read only
        /// for telemetry in GetAdditionalData.
        /// </summary>
        private bool m_objectFilterChanged;
        /// <summary>
        /// Set only when a schema-mapping change arrives through cw_OptionsChanged, and read only
        /// for telemetry in GetAdditionalData.
        /// </summary>
        private bool m_schemaMappingChanged;
        private bool FinishButtonClicked = false;
        /// <summary>
        /// Element that was shown before the current selection change. The validator treats it as
        /// the page being left, and a rejected change selects it again. It is null until the first
        /// change completes.
        /// </summary>
        protected AccordionControlElement m_currentlySelectedElement;
        /// <summary>
        /// Captured from RootDiffProject.IsExists when a ShowWizard overload starts, and taken
        /// again after the project is replaced. If it is false, LoginHasBeenChanged always reports
        /// a change and the load options are copied from the temporary to the current project.
        /// </summary>
        protected bool projectExistedOnWizardStart;
        /// <summary>
        /// Set on every entry to MakeFinish, even when validation then returns without finishing.
        /// </summary>
        public bool makeFinishClicked;

        /// <summary>
        /// Default constructor; it sets the wizard up for database comparison.
        /// </summary>
        public ComparisonWizard()
        {
            // InitUI must run first because InitializeComponent configures axConnectTo2DB1,
            // projectOptions1 and tvObjects1 but never creates them. Overriding InitUI lets a
            // derived form supply other instances.
            InitUI();
            InitializeComponent();

            // On the design surface, only the designer layout is built. Language strings, images,
            // mode-specific elements and the mouse handler are skipped.
            if (DesignMode)
                return;

            ApplyUILanguage();            
            InitFormInConstructor();
            InitButtonBar(ComparisonMode.DATABASE);
            navigationBar.MouseUp += navigationBar_MouseUp;
        }

        public ComparisonWizard(ComparisonMode mode)
        {
            InitUI();
            InitializeComponent();

            if (DesignMode)
                return;

            ApplyUILanguage();
            InitFormInConstructor();
            InitButtonBar(mode);

            // In package mode, the package connection control is filled from the temporary
            // project's package settings. This happens after InitButtonBar has shown the SSIS
            // elements.
            if (mode == ComparisonMode.PACKAGE)
            {
                LogHelper.LogSSIS();
                SelsaRen.Common.Logging.Logger.Info("Comparison wizard in package mode");
                axConnectTo2Pkg1.Fill(TP.PackageProject);
            }

            navigationBar.MouseUp += navigationBar_MouseUp;
        }

        /// <summary>
        /// Database mode shows seven elements and hides the two SSIS elements. Any other mode does
        /// the reverse, so exactly one set of navigation elements is visible. The mode is also
        /// stored for BeforeNextTabInner, SaveProject, MakeFinish and OnLoad.
        /// </summary>
        private void InitButtonBar(ComparisonMode mode)
        {
            m_mode = mode;
            bool databaseMode = (m_mode == ComparisonMode.DATABASE);
            elDataSources.Visible = databaseMode;
            elOptions.Visible = databaseMode;
            elAdvancedOptions.Visible = databaseMode;
            elPackage.Visible = databaseMode;
            elSchemaMapping.Visible = databaseMode;
            elObjectFilter.Visible = databaseMode;
            elAdditionalScripts.Visible = databaseMode;

            elDataSourcesSSIS.Visible = !(databaseMode);
            elOptionsSSIS.Visible = !(databaseMode);
        }

        private void InitFormInConstructor()
        {
            // The size reached after InitializeComponent becomes the smallest size the user can
            // resize the form to.
            if (!DesignMode) MinimumSize = Size;

            tvObjects1.TreeView.SelectImageList = ImageHelper.Instance.ImageList16;

            barbtnSave.ImageOptions.Image = ImageHelper.Instance[ImageHelper.Png16.SAVE];
            barbtnSaveAs.ImageOptions.Image = ImageHelper.Instance[ImageHelper.Png16.SAVE_AS];
        }

        /// <summary>
        /// Disposes the designer container, then lets the base form release its controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();

            base.Dispose(disposing);
        }

        #endregion

        #region Data members and properties

        /// <summary>
        /// Shortcuts to the shared projects in Commons. CP is the project a comparison runs on, and
        /// TP is the temporary project the wizard edits.
        /// </summary>
        private static CoreProject CP => Commons.CurrentProject;

        private static CoreProject TP => Commons.TemporaryProject;
        /// <summary>
        /// Writing this property replaces the shared root project in Commons, so every later reader
        /// sees the new instance.
        /// </summary>
        private static DiffProject RootDiffProject
        {
            get { return Commons.RootDiffProject; }
            set { Commons.RootDiffProject = value; }
        }

        protected bool IsNewProject => ActionType == ProjectFactory.ActionTypes.New;
        protected bool IsEditProject => ActionType == ProjectFactory.ActionTypes.Edit;

        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams cp = base.CreateParams;
                cp.ExStyle |= 0x02000000;   // ws_ex_composited; shows objects smoothly with no flickering 
                return cp;
            }
        }

        /// <summary>
        /// One pattern-selection control per object class, added only by AddTabWithAxop.
        /// CompareOptionsChangedCallback clears it together with the pages of frameObjects, so both
        /// are always rebuilt together.
        /// </summary>
        private readonly Dictionary<object, AxObjectsByPatterns> SqlTypeToAxop = new Dictionary<object, AxObjectsByPatterns>();
        /// <summary>
        /// Cache of each class's checked-objects XML, filled from the project by
        /// FillSqlTypeToCheckedAsXml and updated by SaveAxopsAndUnload. A missing entry reads as an
        /// empty string through GetCheckedAsXmlFor.
        /// </summary>
        private readonly Dictionary<SqlObjClass, string> SqlTypeToCheckedAsXml = new Dictionary<SqlObjClass, string>();
        /// <summary>
        /// True until BeforeNextTabInner completes a real connection. ShowWizard,
        /// ProcessProjectStep and option or login changes set it again, so the next move to object
        /// filter, schema mapping or finish reconnects.
        /// </summary>
        protected bool needLogin = true;
        /// <summary>
        /// Database names captured right after the connect control loads its options.
        /// AfterReloading and ReloadUsers compare them with the current names to tell whether the
        /// same databases are still in use.
        /// </summary>
        private string oldDb1 = string.Empty;
        private string oldDb2 = string.Empty;
        /// <summary>
        /// Snapshots of both database infos taken when the wizard is shown. LoginHasBeenChanged
        /// compares the temporary project against these snapshots.
        /// </summary>
        private readonly DiffSession storedDb1 = new DiffSession();
        private readonly DiffSession storedDb2 = new DiffSession();
        /// <summary>
        /// When true, the next move onto object filter or schema mapping calls ReloadUsers; a
        /// successful reload clears it.
        /// </summary>
        protected bool needReloadUsers = true;
        /// <summary>
        /// When true, leaving the options or schema-mapping page runs PrepareToReload, which saves
        /// and unloads the pattern pages and then clears this flag.
        /// </summary>
        private bool needPrepareToReload = true;

        public ProjectFactory.ActionTypes ActionType
        {
            get => actiontype;
            set => actiontype = value;
        }

        public enum WizardAction
        {
            Show = 0,
            NewProject = 1,
            EditProject = 2,
            OpenProject = 3,
        }
        #endregion

        #region Initializing owned ctrls

        /// <summary>
        /// Returns the frameObjects page for an object class, creating it and its pattern control
        /// on first use. The page is found by the collection caption, and a found page is reused
        /// only while the control dictionary has entries. A new page is added to frameObjects,
        /// filled with the temporary catalog's collection for the class and, for a project that is
        /// not new, the project's saved patterns. The control's change events are wired to the
        /// wizard.
        /// </summary>
        private NavigationPage AddTabWithAxop(SqlObjClass cls)
        {
            string caption = CP.Structure.CollectionByType(cls).Caption;
            NavigationPage result = (NavigationPage)frameObjects.Pages.FindFirst(delegate (NavigationPageBase p) { return p.Name == caption; });
            // A found page is reused only while SqlTypeToAxop is non-empty.
            // CompareOptionsChangedCallback empties the dictionary and the page list together.
            if (result != null && SqlTypeToAxop.Count > 0)
            {
                SqlTypeToAxop[cls].SetCaptions();
                return result;
            }

            result = new NavigationPage
            {
                Name = caption,
            };

            result.Tag = cls;

            AxObjectsByPatterns axop = new AxObjectsByPatterns();
            axop.LayoutGroupPadding = new DevExpress.XtraLayout.Utils.Padding(10, 0, 10, 10);
            axop.Parent = result;
            axop.Dock = DockStyle.Fill;
            axop.ObjectType = cls;

            frameObjects.Pages.Add(result);

            frameObjects.BringToFront();
            result.BringToFront();

            SqlTypeToAxop.Add(cls, axop);

            // The dictionary is assigned after the control is registered and parented, and before
            // saved patterns are loaded into it.
            axop.Dict = TP.Catalog.CollectionByType(cls);

            if (!IsNewProject)
                axop.LoadOptions(RootDiffProject.ObjectPatterns);

            axop.SetCaptions();
            axop.CheckedObjectsChanged += Ax_ObjectsCountChanged;
            axop.OptionsChanged += cw_OptionsChanged;
            return result;
        }

        /// <summary>
        /// Rebuilds the cache with one entry for every class key in the temporary catalog, taking
        /// the XML from the root project. Classes the project has nothing for get whatever
        /// GetCheckedAsXml returns for them.
        /// </summary>
        protected virtual void FillSqlTypeToCheckedAsXml()
        {
            SqlTypeToCheckedAsXml.Clear();
            ICatalog cat = TP.Catalog;

            foreach (SqlObjClass key in cat.CollectionsByObjectClass.Keys)
                SqlTypeToCheckedAsXml[key] = RootDiffProject.GetCheckedAsXml(key);
        }

        private string GetCheckedAsXmlFor(SqlObjClass sqlType)
        {
            if (!SqlTypeToCheckedAsXml.TryGetValue(sqlType, out string xml))
                return string.Empty;
            return xml;
        }

        /// <summary>
        /// Loads the root project into the temporary project and the controls for the given action.
        /// A LastUsed action also reads the last connection and filter settings stored in
        /// GuiOptions. The method then resets or loads object-type and pattern state by action, and
        /// finally marks login as pending. Callers replace RootDiffProject before calling it.
        /// </summary>
        protected virtual void ProcessProjectStep(ProjectFactory.ActionTypes actiontype)
        {
            // Only the LastUsed action restores both connections from GuiOptions, each in its own
            // try. A failure to decrypt one leaves that database unparsed and does not stop the
            // other.
            if (actiontype == ProjectFactory.ActionTypes.LastUsed)
            {
                // Connection info cannot be decrypted if user has new profile in registry
                try
                {
                    if (!string.IsNullOrEmpty(GuiOptions.Instance.LastDbInfo1))
                        TP.Database1.ParseDatabaseInfoXml(GuiOptions.Instance.LastDbInfo1);
                }
                catch (System.Security.Cryptography.CryptographicException) {}
                try
                {
                    if (!string.IsNullOrEmpty(GuiOptions.Instance.LastDbInfo2))
                        TP.Database2.ParseDatabaseInfoXml(GuiOptions.Instance.LastDbInfo2);
                }
                catch (System.Security.Cryptography.CryptographicException) { }
            }

            // Reflects whether the project existed before this wizard session, not whether it
            // exists after loading.
            RootDiffProject.IsExists = projectExistedOnWizardStart;
            using (new WaitingOperation(this))
            {
                // For a project that did not exist at start, the load options and each class's
                // CompareAll flag are copied from the temporary project into the current project,
                // so both start with the same object types.
                if (!projectExistedOnWizardStart)
                {
                    CP.Options.Load.AsXml = TP.Options.Load.AsXml;

                    foreach (SqlObjClass cat in TP.Catalog.CollectionsByObjectClass.Keys)
                        CP.Catalog.CollectionByType(cat).CompareAll = TP.Catalog.CollectionByType(cat).CompareAll;
                }

                // For example, LastUsed with no saved project and an empty LastCoreOptions gives
                // false, so the connect control does not load saved options. The same action with
                // a non-empty LastCoreOptions gives true. Open and Temp always load.
                bool loadLastOptions = actiontype == ProjectFactory.ActionTypes.LastUsed &&
                    (RootDiffProject.IsExists || !string.IsNullOrEmpty(GuiOptions.Instance.LastCoreOptions));

                axConnectTo2DB1.LoadOptions(actiontype == ProjectFactory.ActionTypes.Open || loadLastOptions || actiontype == ProjectFactory.ActionTypes.Temp);

                // Recorded after the connect control has loaded its options, so these are the
                // database names the session starts with.
                oldDb1 = axConnectTo2DB1.SourceDataSource.Session.DatabaseName;
                oldDb2 = axConnectTo2DB1.DestinationDataSource.Session.DatabaseName;
            }

            switch (actiontype)
            {
                // A new project starts from default synchronization settings and default owner
                // options, and its owner filter and owner map are empty. It also takes the default
                // type-to-file maps and engine options, and resets object types, selection and
                // every existing pattern page to their defaults.
                case ProjectFactory.ActionTypes.New:
                    {
                        SynchronizationWizardOptions opts = new SynchronizationWizardOptions();
                        RootDiffProject.SynchronizationWizardOptions.AutoRecompare = opts.AutoRecompare;
                        RootDiffProject.SynchronizationWizardOptions.CurrentOutputAction = opts.CurrentOutputAction;
                        RootDiffProject.SynchronizationWizardOptions.SetDefaultSyncScriptPath();

                        axStructCompOwnersOptions1.LoadDefaultOptions();

                        TP.Structure.OwnersFilter.Filter.Clear();
                        TP.Structure.OwnersMap.OwnersMap.Clear();

                        Commons.TemporaryProjectOptions.SetDefaults();
                        TP.Structure.OwnersMap.OwnersMap.Clear();

                        TP.MapDbTypeToFileName1.InitFrom(EngineOptions.Options.MapDbTypeToFileName);
                        TP.MapDbTypeToFileName2.InitFrom(EngineOptions.Options.MapDbTypeToFileName);

                        TP.Options.OptionsFromXml(EngineOptions.Options.DefaultOptions.OptionsToXml());

                        DbObjectsLoadDefaultOptions();

                        RootDiffProject.ClearObjectsSelection();

                        foreach (AxObjectsByPatterns ax in SqlTypeToAxop.Values)
                            ax.LoadDefaultOptions();

                        break;
                    }

                case ProjectFactory.ActionTypes.Open:
                case ProjectFactory.ActionTypes.LastUsed:
                case ProjectFactory.ActionTypes.Edit:
                case ProjectFactory.ActionTypes.Temp:
                    {
                        // Only LastUsed restores filters, patterns, selection and script path from
                        // GuiOptions. Any error there is ignored, so the project keeps the values
                        // it had and the filters are still applied to the temporary project.
                        bool fromRegistry = actiontype == ProjectFactory.ActionTypes.LastUsed;
                        if (fromRegistry)
                        {
                            try
                            {
                                RootDiffProject.UsingFiltersAsXml = GuiOptions.Instance.StructureUsingFilters;

                                RootDiffProject.ObjectPatterns.InnerXml = GuiOptions.Instance.LastObjectPatterns;
                                RootDiffProject.SetObjectSelection(GuiOptions.Instance.LastObjectSelection);
                                RootDiffProject.SynchronizationWizardOptions.ScriptPath = GuiOptions.Instance.LastUsedScriptPath;
                            }
                            catch
                            {
                                // ignored
                            }

                            RootDiffProject.ApplyUseFilters(TP);

                            TP.MapDbTypeToFileName1.InitFrom(EngineOptions.Options.MapDbTypeToFileName);
                            TP.MapDbTypeToFileName2.InitFrom(EngineOptions.Options.MapDbTypeToFileName);
                        }

                        // Every non-New action refreshes the version-dependent captions and
                        // reloads object types from the project without importing. That reload
                        // also rebuilds the object tree.
                        ApplySql2005();
                        DbObjectsLoadOptions(false, false);

                        break;
                    }
            }

            // Edit and LastUsed keep the cached checked XML and the loaded pattern pages. Every
            // other action refills the cache from the project and empties every pattern page.
            switch (actiontype)
            {
                case ProjectFactory.ActionTypes.Edit:
                case ProjectFactory.ActionTypes.LastUsed:
                    break;

                default:
                    {
                        FillSqlTypeToCheckedAsXml();
                        ResetObjectsLoaded();

                        break;
                    }
            }

            needLogin = true;

            // Every action except Edit counts as changed options, so the finish button reads
            // "Compare" and MakeFinish runs a full save.
            if (actiontype != ProjectFactory.ActionTypes.Edit)
                compareOptionsChanged = true;
        }

        private DialogResult AxConnectTo2DB1_ShowMetroMessageQuestion(IWin32Window owner, string question, MessageBoxButtons buttons)
        {
            return MetroMessage.Question(owner, question, MessageBoxButtons.YesNoCancel);
        }

        private void AxConnectTo2DB1_ShowMetroMessageInfo(IWin32Window owner, string infoMessage)
        {
            MetroMessage.Info(owner, infoMessage);
        }

        /// <summary>
        /// A shorter form of the project step used when an already loaded project is shown. It does
        /// no GuiOptions restore and no per-action reset. It still reads the actiontype field to
        /// decide about loading options and resetting pattern pages.
        /// </summary>
        public virtual void ProcessProjectStep()
        {
            RootDiffProject.IsExists = projectExistedOnWizardStart;

            using (new WaitingOperation(this))
            {
                if (!projectExistedOnWizardStart)
                {
                    CP.Options.Load.AsXml = TP.Options.Load.AsXml;

                    foreach (SqlObjClass cat in TP.Catalog.CollectionsByObjectClass.Keys)
                        CP.Catalog.CollectionByType(cat).CompareAll = TP.Catalog.CollectionByType(cat).CompareAll;
                }

                bool loadLastOptions = (actiontype == ProjectFactory.ActionTypes.LastUsed) &&
                                       (RootDiffProject.IsExists || !string.IsNullOrEmpty(GuiOptions.Instance.LastCoreOptions));

                axConnectTo2DB1.LoadOptions(actiontype == ProjectFactory.ActionTypes.Open || loadLastOptions || actiontype == ProjectFactory.ActionTypes.Temp);

                oldDb1 = axConnectTo2DB1.SourceDataSource.Session.DatabaseName;
                oldDb2 = axConnectTo2DB1.DestinationDataSource.Session.DatabaseName;
            }

            ApplySql2005();
            DbObjectsLoadOptions(false, false);

            // Same rule as the parameterized form: Edit and LastUsed keep the cached XML and
            // loaded pages, and every other action refills and resets them.
            if (actiontype != ProjectFactory.ActionTypes.LastUsed && actiontype != ProjectFactory.ActionTypes.Edit)
            {
                FillSqlTypeToCheckedAsXml();
                ResetObjectsLoaded();
            }

            needLogin = true;
        }

        protected AxConnectTo2DB AxConnectTo2Db
        {
            get => axConnectTo2DB1;
            set => axConnectTo2DB1 = value;
        }
        protected ProjectOptions ProjectOptionsControl
        {
            get => projectOptions1;
            set => projectOptions1 = value;
        }
        protected axTreeView TreeView
        {
            get => tvObjects1;
            set => tvObjects1 = value;
        }

        protected NavigationPage PageObjects => pageObjects;

        protected NavigationPage PageObjectFilter
        {
            get => pageObjectFilter;
            set => pageObjectFilter = value;
        }

        protected NavigationFrame FrameObjects => frameObjects;

        protected NavigationFrame FrameProject => frameProject;

        protected bool IsObjectFilterTabSelected()
        {
            return navigationBar.SelectedElement == elObjectFilter;
        }
        #endregion

        #region Misc

        /// <summary>
        /// Creates the three controls InitializeComponent expects to exist. Derived forms can
        /// override it to supply their own instances.
        /// </summary>
        protected virtual void InitUI()
        {
            axConnectTo2DB1 = new AxConnectTo2DB();
            projectOptions1 = new ProjectOptions();
            tvObjects1 = new axTreeView();
        }

        /// <summary>
        /// True from ShowWizard until a finish succeeds. While true, closing the form restores the
        /// project backup in CanClose.
        /// </summary>
        protected bool CancelAction = true;

        /// <summary>
        /// Decides whether the navigation bar may move from tabPage to newTabPage. Outside the Pro
        /// edition, the package and additional-scripts pages are refused with a notice. Every other
        /// move runs BeforeNextTab without skipping the connection, under a waiting cursor.
        /// </summary>
        protected bool ButtonBar_ValidateCurrentPage(AccordionControlElement tabPage, AccordionControlElement newTabPage)
        {
            if (!Core.IsProVersion)
            {
                if (newTabPage == elPackage)
                {
                    EditionNoticeForm.Show(this, GuiStrings.PackagesAvailableInProEdition);
                    return false;
                }
                if (newTabPage == elAdditionalScripts)
                {
                    EditionNoticeForm.Show(this, GuiStrings.AdditionalScriptsAvailableInProEdition);
                    return false;
                }
            }
            
            bool result = true;

            using (new WaitingOperation(this))
            {
                result = BeforeNextTab(tabPage, newTabPage, false);
            }

            return result;
        }

        protected void ApplyUILanguage()
        {
            lblSchemaMapping.InfoDescription = ControlStrings.SchemaMappingDesc;
            // Only the description is shown for the schema-mapping label; its info text is
            // cleared.
            lblSchemaMapping.InfoText = "";

            elDataSources.Text = GuiStrings.DataSources;
            elOptions.Text = GuiStrings.Options;
            elSchemaMapping.Text = strings.SchemaMapping;
            elObjectFilter.Text = GuiStrings.ObjectFilter;

            btnSave.Text = GuiStrings.Save;
            btnFinish.Text = GuiStrings.Compare;
            btnCancel.Text = GuiStrings.Cancel;

            btnSelsaRenDefaultsOptions.ImageOptions.Image = btnSelsaRenDefaultsOptionsP.ImageOptions.Image = btnSelsaRenDefaultsSSIS.ImageOptions.Image = ImageHelper.Instance[ImageHelper.Png16.SETUP_DEFAULTS];
            btnSaveAsMyDefaultsOptions.ImageOptions.Image = btnSaveAsMyDefaultsOptionsP.ImageOptions.Image = btnSaveAsMyDefaultsSSIS.ImageOptions.Image = ImageHelper.Instance[ImageHelper.Png16.SAVE];
            btnMyDefaultsOptions.ImageOptions.Image = btnMyDefaultsOptionsp.ImageOptions.Image = btnMyDefaultsSSIS.ImageOptions.Image = ImageHelper.Instance[ImageHelper.Png16.USER_SETTINGS];

            btnImport.ImageOptions.Image = Icons.Import.Small(BackColorType.Default);
            btnExport.ImageOptions.Image = Icons.Export.Small(BackColorType.Default);

            axInfoTip1.TooltipText = GuiStrings.BitwiseSetDesc;

            // A separate bar controller stops the save menu's icons from being scaled.
            BarAndDockingController controller = new BarAndDockingController();
            controller.PropertiesBar.ScaleIcons = false;
            barManagerSave.Controller = controller;
        }

        public DialogResult ShowWizard(Form owner, WizardAction wizardAction)
        {
            return ShowWizard(owner, wizardAction, string.Empty);
        }

        /// <summary>
        /// Snapshots both database infos so LoginHasBeenChanged can detect later edits to the
        /// connections.
        /// </summary>
        protected virtual void CloneStoredSession()
        {
            storedDb1.Clone(TP.Database1.DatabaseInfo);
            storedDb2.Clone(TP.Database2.DatabaseInfo);
        }

        /// <summary>
        /// Show comparison wizard for an already loaded project
        /// </summary>
        public virtual DialogResult ShowWizard(Form owner, DiffProject project)
        {
            RootDiffProject.SetProjectSource(CP);
            // The given project's profile XML is saved before the backup and put back afterwards,
            // so the project shown keeps the profile it arrived with.
            string previousProjectAsXml = project.ProfileAsXml;
            DiffProject.Backup(RootDiffProject);
            project.ProfileAsXml = previousProjectAsXml;
            needLogin = true;
            projectExistedOnWizardStart = RootDiffProject.IsExists;

            // From here on RootDiffProject is the given project, and projectExistedOnWizardStart
            // is taken again from it.
            RootDiffProject = project;

            projectExistedOnWizardStart = RootDiffProject.IsExists;
            ProcessProjectStep();
            SetOwnerMappingText();

            CancelAction = true;
            SetCaption();
            CheckInterface();

            Commons.InCw = true;

            // The connection snapshots are taken after the project step has loaded the
            // connections, so only edits made inside the wizard count as login changes.
            CloneStoredSession();

            // Each options control is pointed at its part of the temporary project's options
            // before Init and LoadOptions run, so they show and later save those objects.
            projectOptions1.Options = TP.Options;
            projectPackageOptions1.Options = TP.Options.Package;
            ssisOptions.Options = TP.Options.SSISOptions;

            projectOptions1.Init();
            projectOptions1.LoadOptions(true);

            projectPackageOptions1.Init();
            projectPackageOptions1.LoadOptions();

            ssisOptions.Init();
            ssisOptions.LoadOptions();

            axPrePostProcessingScript1.PreProcessingScriptOptions = TP.Options.PreProcessingScript;
            axPrePostProcessingScript1.PostProcessingScriptOptions = TP.Options.PostProcessingScript;
            axPrePostProcessingScript1.LoadOptions();

            // A temporary project is marked dirty and its file is deleted. A delete that fails is
            // ignored, and the flag is cleared so this runs once.
            if (Startup.IsTempProject)
            {
                Startup.IsTempProject = false;
                RootDiffProject.IsDirty = true;
                // if it's temporary project, just delete file with this project
                if (!string.IsNullOrEmpty(RootDiffProject.FileName))
                    try
                    {
                        File.Delete(RootDiffProject.FileName);
                    }
                    catch { }
            }

            // When the wizard is to be skipped, the finish logic runs at once without showing the
            // form. The project is then marked as new with no file name, and OK is returned.
            if (Startup.NoComparisonWizard)
            {
                Startup.NoComparisonWizard = false;
                MakeFinish();
                RootDiffProject.IsNew = true;
                RootDiffProject.FileName = string.Empty;
                return DialogResult.OK;
            }
            
            // Brings the owner to the front before the modal dialog opens on top of it.
            owner.BringToFront();
            return ShowDialog(owner);
        }

        /// <summary>
        /// Show comparison wizard, make the corresponding actions according to wizardAction parameter
        /// </summary>
        public virtual DialogResult ShowWizard(Form owner, WizardAction wizardAction, string filePath)
        {
            // The whole load runs under a waiting cursor on the owner. The root project is backed
            // up first so a cancelled or failed open can restore it.
            using (new WaitingOperation(owner))
            {
                RootDiffProject.SetProjectSource(CP);
                DiffProject.Backup(RootDiffProject);
                needLogin = true;
                projectExistedOnWizardStart = RootDiffProject.IsExists;

                // Show only displays the current state. OpenProject and EditProject run the
                // project step. NewProject and any other value fall to the default branch, which
                // only sets the Edit action type.
                switch (wizardAction)
                {
                    case WizardAction.OpenProject:
                        {
                            // An empty path throws before anything is loaded; the backup is
                            // already taken at this point.
                            if (string.IsNullOrEmpty(filePath))
                                throw new ArgumentException(GuiStrings.FilePathShouldBeSpecified);

                            ActionType = ProjectFactory.ActionTypes.Open;

                            DiffProject project;
                            try
                            {
                                project = (DiffProject)(new ProjectFactory().OpenProjectFromFile(filePath));
                            }
                            catch (ApplicationException ex)
                            {
                                MetroMessage.Exception(this, ex);
                                // A project that cannot be opened shows the error, restores the
                                // backed-up root project and returns Cancel without showing the
                                // form.
                                DiffProject.Unbackup(RootDiffProject);
                                return DialogResult.Cancel;
                            }

                            RootDiffProject = project;

                            projectExistedOnWizardStart = RootDiffProject.IsExists;

                            ProcessProjectStep(ActionType);
                            SetOwnerMappingText();
                            RootDiffProject.IsDirty = false;
                            RootDiffProject.IsNew = false;

                            break;
                        }

                    case WizardAction.EditProject:
                        {
                            // The project step may mark the project dirty, so the flag from before
                            // editing is put back afterwards.
                            bool beforeDirty = RootDiffProject.IsDirty;
                            ActionType = ProjectFactory.ActionTypes.Edit;
                            ProcessProjectStep(ActionType);
                            SetOwnerMappingText();
                            RootDiffProject.IsDirty = beforeDirty;

                            break;
                        }

                    case WizardAction.Show:
                        break;

                    default:
                        ActionType = ProjectFactory.ActionTypes.Edit;
                        break;
                }

                projectOptions1.Options = TP.Options;
                projectPackageOptions1.Options = TP.Options.Package;
                ssisOptions.Options = TP.Options.SSISOptions;
                projectOptions1.Init();
                projectOptions1.LoadOptions(true);

                projectPackageOptions1.Init();
                projectPackageOptions1.LoadOptions();

                ssisOptions.Init();
                ssisOptions.LoadOptions();

                axPrePostProcessingScript1.PreProcessingScriptOptions = TP.Options.PreProcessingScript;
                axPrePostProcessingScript1.PostProcessingScriptOptions = TP.Options.PostProcessingScript;
                axPrePostProcessingScript1.LoadOptions();

                SetCaption();
                CheckInterface();
                CancelAction = true;
            }

            // Marks the shared state as being inside the wizard before the connection snapshots
            // are taken and the dialog is shown.
            Commons.InCw = true;

            storedDb1.Clone(TP.Database1.DatabaseInfo);
            storedDb2.Clone(TP.Database2.DatabaseInfo);

            if (Startup.IsTempProject)
            {
                Startup.IsTempProject = false;
                RootDiffProject.IsDirty = true;
                // if it's temporary project, just delete file with this project
                if (!string.IsNullOrEmpty(RootDiffProject.FileName))
                    try
                    {
                        File.Delete(RootDiffProject.FileName);
                    }
                    catch {}
            }

            // When the wizard is to be skipped, needLogin is cleared so finishing does not connect
            // again, and the result is OK without the dialog.
            if (Startup.NoComparisonWizard)
            {
                Startup.NoComparisonWizard = false;
                needLogin = false;
                MakeFinish();
                RootDiffProject.IsNew = true;
                RootDiffProject.FileName = string.Empty;
                return DialogResult.OK;
            }
            else
            {
                return ShowDialog(owner);
            }
        }

        /// <summary>
        /// Runs when the project options or the connect control report a change. It forces a new
        /// login and removes every pattern page and its control, so they are rebuilt against the
        /// new settings. It also marks the project dirty and the comparison options changed.
        /// </summary>
        private void CompareOptionsChangedCallback()
        {
            needLogin = true;
            SqlTypeToAxop.Clear();
            frameObjects.Pages.Clear();
            compareOptionsChanged = true;
            RootDiffProject.IsDirty = true;
            CheckInterface();
        }

        /// <summary>
        /// Adds a tree node for the given object class
        /// </summary>
        /// <param name="tn">parent TreeList node</param>
        /// <param name="cls">object class i.e. Indexes, Tables...</param>
        private void TreeAddObjectType(TreeListNode tn, SqlObjClass cls)
        {
            ICatalog cat = TP.Structure;
            // Classes the structure catalog keeps no collection of get no node.
            if (cat.CollectionByType(cls) == null) return;
            int imageIdx = GridSource.GetTypeIcon(cls);

            // The node goes under the given group node and carries its SqlObjClass as the tag,
            // which FindNode, the check handler and TvObjects1_AfterSelect rely on.
            TreeListNode tn2 = tvObjects1.TreeView.AppendNode(new object[]{cat.CollectionByType(cls).Caption}, tn.Id, imageIdx, imageIdx, imageIdx);
            tn2.Tag = cls;
        }

        /// <summary>
        /// Rebuilds the object-type tree from scratch: an "All objects" root, a common group and an
        /// other group, with one node per class the structure catalog holds. The focused class is
        /// remembered so it can be focused again after the rebuild. Check states are set from
        /// axDbObjects1, and the bitwise total is recomputed.
        /// </summary>
        protected virtual void SetupTree()
        {
            object focusedTag = null;
            if (tvObjects1.TreeView.FocusedNode != null)
                focusedTag = tvObjects1.TreeView.FocusedNode.Tag;
            try
            {
                // The selection handlers are detached while nodes are cleared and added, so
                // SelectNode and the rebuild do not open pattern pages halfway through. The
                // finally block reattaches them.
                tvObjects1.BeforeSelect -= TvObjects1_BeforeSelect;
                tvObjects1.AfterSelect -= TvObjects1_AfterSelect;

                tvObjects1.TreeView.BeginUpdate();
                tvObjects1.TreeView.Nodes.Clear();
                tvObjects1.TreeView.BeginUnboundLoad();

                TreeListNode source = tvObjects1.TreeView.AppendNode(new object[]{"All objects"}, null);
                source.ImageIndex = source.SelectImageIndex = -1;

                TreeListNode tn = tvObjects1.TreeView.AppendNode(new object[]{ControlStrings.Common}, source);

                tn.ImageIndex = tn.SelectImageIndex = 65;

                tvObjects1.TreeView.SelectNode(tn);

                TreeAddObjectType(tn, SqlObjClass.Tables);
                TreeAddObjectType(tn, SqlObjClass.Views);
                TreeAddObjectType(tn, SqlObjClass.Scripts);
                TreeAddObjectType(tn, SqlObjClass.Indexes);
                TreeAddObjectType(tn, SqlObjClass.Types);
                TreeAddObjectType(tn, SqlObjClass.Triggers);
                TreeAddObjectType(tn, SqlObjClass.Keys);
                TreeAddObjectType(tn, SqlObjClass.Functions);
                TreeAddObjectType(tn, SqlObjClass.Procedures);
                TreeAddObjectType(tn, SqlObjClass.Statistics);
                TreeAddObjectType(tn, SqlObjClass.Synonyms);

                tn.ExpandAll();

                tn = tvObjects1.TreeView.AppendNode(new object[]{ControlStrings.Other}, source);
                tn.ImageIndex = tn.SelectImageIndex = 65;

                TreeAddObjectType(tn, SqlObjClass.Assemblies);
                TreeAddObjectType(tn, SqlObjClass.Defaults);
                TreeAddObjectType(tn, SqlObjClass.Rules);
                TreeAddObjectType(tn, SqlObjClass.AssemblyFunctions);
                TreeAddObjectType(tn, SqlObjClass.AssemblyProcedures);
                TreeAddObjectType(tn, SqlObjClass.Partitions);
                TreeAddObjectType(tn, SqlObjClass.PartitionFunctions);
                TreeAddObjectType(tn, SqlObjClass.FullTextCatalogs);
                TreeAddObjectType(tn, SqlObjClass.FullTextStopLists);
                TreeAddObjectType(tn, SqlObjClass.FullTextStopListStopWords);
                TreeAddObjectType(tn, SqlObjClass.SearchPropertyLists);
                TreeAddObjectType(tn, SqlObjClass.Permissions);
                TreeAddObjectType(tn, SqlObjClass.Users);
                TreeAddObjectType(tn, SqlObjClass.XmlSchemaCollection);
                TreeAddObjectType(tn, SqlObjClass.UserDefinedTableType);
                TreeAddObjectType(tn, SqlObjClass.ApplicationRoles);
                TreeAddObjectType(tn, SqlObjClass.DatabaseRoles);
                TreeAddObjectType(tn, SqlObjClass.Schemas);
                TreeAddObjectType(tn, SqlObjClass.Sequences);
                TreeAddObjectType(tn, SqlObjClass.Certificates);

                tn.ExpandAll();
            }
            finally
            {
                // The finally block ends the update and unbound load even if adding a node throws,
                // so the tree does not stay frozen.
                tvObjects1.TreeView.EndUpdate();
                tvObjects1.TreeView.EndUnboundLoad();
                tvObjects1.Refresh();

                tvObjects1.BeforeSelect += TvObjects1_BeforeSelect;
                tvObjects1.AfterSelect += TvObjects1_AfterSelect;

                tvObjects1.TreeView.Nodes.FirstNode.Expand();

                // Check states are applied after the handlers return, reading each class's checked
                // flag from axDbObjects1.
                SetNodeChecks();

                tvObjects1.TreeviewCheckChanged += TvObjects1_TreeviewCheckChanged;

                SetBitwiseSet();
            }

            // The node with the previously focused class is selected again if the rebuilt tree
            // still has it. Otherwise the after-select handler is called directly for whatever
            // node is focused, so the right page is shown.
            if (focusedTag is SqlObjClass)
            {
                TreeListNode selectedNode = FindNode(tvObjects1.TreeView.Nodes, (SqlObjClass)focusedTag);
                if (selectedNode != null)
                {
                    tvObjects1.TreeView.SelectNode(selectedNode);
                    return;
                }
            }

            TvObjects1_AfterSelect(this, new NodeEventArgs(tvObjects1.TreeView.FocusedNode));
        }

        /// <summary>
        /// Sets check boxes on the two group levels under the root. Each child's caption has its
        /// spaces removed and its last character dropped before a case-insensitive enum parse. Any
        /// text containing "Assemb" is read as Assemblies, and a caption that does not parse leaves
        /// that node unchanged. Each group and the root then take a combined state from their
        /// children through IsAllChecked.
        /// </summary>
        protected virtual void SetNodeChecks()
        {
            foreach (TreeListNode tn in tvObjects1.TreeView.Nodes[0].Nodes)
            {
                if (tn.HasChildren)
                {
                    foreach (TreeListNode child in tn.Nodes)
                    {
                        string objType = child.GetDisplayText(0).Replace(@" ", string.Empty);
                        objType = objType.Remove(objType.Length - 1);

                        SqlObjClass res;
                        if (objType.Contains("Assemb"))
                            res = SqlObjClass.Assemblies;
                        else
                            if (!Enum.TryParse<SqlObjClass>(objType, true, out res))
                                continue;

                        child.Checked = axDbObjects1.GetChecked(res);
                    }
                }

                tn.CheckState = tvObjects1.IsAllChecked(tn.Nodes);
            }

            tvObjects1.TreeView.Nodes[0].CheckState = tvObjects1.IsAllChecked(tvObjects1.TreeView.Nodes[0].Nodes);
        }

        private void TvObjects1_TreeviewCheckChanged(SqlObjClass cls, bool check, bool isCommonType, bool isOtherType)
        {
            // A non-zero class means one class node was toggled. Otherwise the flags tell whether
            // the common group, the other group or the root was toggled, and every class in that
            // set is changed.
            if (cls != 0)
            {
                axDbObjects1.SetChecked(cls, check);
            }
            else if (isCommonType)
            {
                axDbObjects1.SetCheckedForCommonType(check);
            }
            else if (isOtherType)
            {
                axDbObjects1.SetCheckedForOtherType(check);
            }
            else
            {
                axDbObjects1.SetCheckedForAllTypes(check);
            }

            // The new selection is saved at once and the bitwise total recomputed. The change then
            // counts as a changed comparison option and makes the project dirty.
            axDbObjects1.SaveOptions();
            SetBitwiseSet();

            compareOptionsChanged = true;
            RootDiffProject.IsDirty = true;
            CheckInterface();
        }

        /// <summary>
		/// Evaluates bitwise set
		/// </summary>
		protected void SetBitwiseSet()
        {
            textEdit1.EditValue = GetBitwiseSet();
        }

        /// <summary>
        /// Adds the enum value of each checked class node. Class nodes are at level 2, under the
        /// root at level 0 and the groups at level 1. For example, two checked classes whose values
        /// are 1 and 4 give 5. With nothing checked the result is 0.
        /// </summary>
        protected virtual decimal GetBitwiseSet()
        {
            decimal myVal;
            myVal = 0;
            List<TreeListNode> nodes = tvObjects1.TreeView.GetNodeList();
            foreach (TreeListNode tnl in nodes)
            {
                if ((tnl.Checked) && (tnl.Level == 2))
                {
                    tvObjects1.GetObjClassFromNode(tnl, out SqlObjClass objC);
                    myVal += (decimal)(long)objC;
                }
            }
            return myVal;
        }

        private void TvObjects1_BeforeSelect(object sender, BeforeFocusNodeEventArgs e)
        {
        }

        /// <summary>
        /// Shows the page for the selected node. A class node gets its pattern page, created on
        /// first use. The class is marked for loading, and its object list is reloaded or refreshed
        /// before the caption is updated.
        /// </summary>
        protected virtual void TvObjects1_AfterSelect(object sender, NodeEventArgs e)
        {
            // No node, or a tag-less node (root or group), shows the summary page instead of a per-class
            // pattern page.
            if (e.Node == null || e.Node.Tag is null)
            {
                frameObjects.SelectedPage = pageObjects;
                return;
            }
            else
            {
                if (e.Node.Tag is SqlObjClass)
                {
                    SqlObjClass cls = (SqlObjClass)e.Node.Tag;
                    NavigationPage tabPage = AddTabWithAxop(cls);
                    frameObjects.SelectedPage = tabPage;
                    // Selecting a class turns on its load flag in the temporary options before the
                    // list is reloaded.
                    TP.Options.Load[cls] = true;
                    ReloadObjectsByPatterns(SqlTypeToAxop[cls]);
                }
                else if (e.Node.Tag != null)
                {
                    // A node whose tag is a page rather than a class makes that page the
                    // object-filter page.
                    pageObjectFilter = (NavigationPage)e.Node.Tag;
                }
                else
                {
                    // Pages[4] is pageObjectFilter, given the order in which InitializeComponent
                    // adds the frameProject pages.
                    pageObjectFilter = (NavigationPage)frameProject.Pages[4];
                }
            }

            SetCaption();
        }

        /// <summary>
        /// Depth-first search that returns the first node, at any depth, whose tag equals the
        /// class, or null when none matches.
        /// </summary>
        private static TreeListNode FindNode(TreeListNodes nodes, SqlObjClass objectClass)
        {
            foreach (TreeListNode node in nodes)
            {
                if ((node.Tag is SqlObjClass) && objectClass.Equals(node.Tag))
                    return node;

                TreeListNode result = FindNode(node.Nodes, objectClass);
                if (result != null)
                    return result;
            }

            return null;
        }

        protected void CheckInterface()
        {
            btnFinish.Text = GetButtonText();
        }

        /// <summary>
        /// "OK" only when an existing project is being edited, the current catalog is loaded and no
        /// comparison option has changed; otherwise "Compare".
        /// </summary>
        protected virtual string GetButtonText()
        {
            return IsEditProject && CP.Catalog.Loaded && !compareOptionsChanged
                ? "OK"
                : "Compare";
        }

        protected void SetCaption()
        {
            // The finish button is made the accept button before the early return, so Enter
            // triggers finishing even with nothing selected.
            AcceptButton = btnFinish;            

            AccordionControlElement selectedPage = navigationBar.SelectedElement;
            if (selectedPage is null)
                return;

            string s = $" - {(RootDiffProject.ProjectName)}";
            // Each "&" in the project name is doubled before it goes into the caption format.
            Text = string.Format(strings.StructureComparisonWizardCaption, s.Replace("&", "&&"));

            CheckInterface();
        }
        /// <summary>
        /// Pushes every options control back into the temporary project, copies both type-to-file
        /// maps to the root project, and saves the loaded pattern pages into the project patterns.
        /// The method returns true in every case.
        /// </summary>
        public virtual bool SaveOptions()
        {
            axConnectTo2DB1.SaveOptions();
            projectOptions1.SaveOptions();
            ssisOptions.SaveOptions();
            projectPackageOptions1.SaveOptions();
            axStructCompOwnersOptions1.SaveOptions();
            axPrePostProcessingScript1.SaveOptions();
            DbObjectsSaveOptions();

            // Remember 
            RootDiffProject.MapDbTypeToFileName1 = TP.MapDbTypeToFileName1;
            RootDiffProject.MapDbTypeToFileName2 = TP.MapDbTypeToFileName2;

            SavePatterns();

            return true;
        }

        /// <summary>
        /// Every pattern control writes into the same project patterns XML element.
        /// </summary>
        protected void SavePatterns()
        {
            XmlElement patterns = RootDiffProject.ObjectPatterns;
            foreach (AxObjectsByPatterns ax in SqlTypeToAxop.Values)
                ax.SaveOptions(patterns);
        }

        /// <summary>
        /// Reloads the object-type selection, either as defaults or from the project (optionally as
        /// an import), without marking the project dirty. The tree is then rebuilt to match.
        /// </summary>
        public virtual void DbObjectsLoadOptions(bool toDefault, bool import)
        {
            bool beforeDirty = RootDiffProject.IsDirty;
            try
            {
                if (toDefault)
                {
                    axDbObjects1.LoadDefaultOptions();
                }
                else
                {                    
                    axDbObjects1.LoadOptions(import);
                }
            }
            finally
            {
                RootDiffProject.IsDirty = beforeDirty;
            }

            SetupTree();
        }

        /// <summary>
        /// Refuses to save when the object-filter page is current and no type is selected;
        /// otherwise saves the selection and returns true.
        /// </summary>
        private bool DbObjectsSaveOptions()
        {
            if (!CheckObjectTypesSelected())
                return false;

            axDbObjects1.SaveOptions();

            return true;
        }

        /// <summary>
        /// Resets object types to defaults and rebuilds the tree. Unlike DbObjectsLoadOptions it
        /// does not restore the dirty flag.
        /// </summary>
        protected void DbObjectsLoadDefaultOptions()
        {
            axDbObjects1.LoadDefaultOptions();
            SetupTree();
        }

        private void CheckCoreObjects()
        {
            OnCheckCoreObjects();
        }

        /// <summary>
        /// Writes each class's checked-objects XML into the project profile. The first loop makes
        /// sure every selected class has a pattern page. The second loop decides what XML each
        /// class gets.
        /// </summary>
        private void OnCheckCoreObjects()
        {
            foreach (SqlObjClass k in TP.Catalog.CollectionsByObjectClass.Keys)
            {
                if (axDbObjects1.GetChecked(k))
                    AddTabWithAxop(k);
            }

            ICatalog c = TP.Catalog;
            foreach (SqlObjClass k in c.CollectionsByObjectClass.Keys)
            {
                if (!axDbObjects1.GetChecked(k))
                {
                    // An unselected class keeps its profile entry, except when an opened project's
                    // login has changed; then its entry is cleared.
                    if (ActionType == ProjectFactory.ActionTypes.Open && LoginHasBeenChanged())
                        RootDiffProject.SetProfileAsXml(k, string.Empty);

                    continue;
                }

                // The cached XML is applied to the class's page first. A loaded page then supplies
                // its own checked XML, which wins over the cache; an unloaded page leaves the
                // cached value.
                string xml = GetCheckedAsXmlFor(k);
                if (SqlTypeToAxop.TryGetValue(k, out AxObjectsByPatterns ax))
                {
                    ax.Apply(xml);
                    if (ax.Loaded)
                        xml = ax.Dict.CheckedAsXml;
                }

                RootDiffProject.SetProfileAsXml(k, xml);
            }
        }

        protected void Ax_ObjectsCountChanged(object sender, EventArgs e)
        {
            cw_OptionsChanged();
        }

        /// <summary>
        /// Reloads the pattern page that is shown in frameObjects. The summary page has no tag and
        /// is treated as Tables, so this assumes a Tables control exists.
        /// </summary>
        protected virtual void ReloadObjectsByPatterns()
        {
            SqlObjClass tag;

            if (((NavigationPage)frameObjects.SelectedPage).Tag is null)
                tag = SqlObjClass.Tables;
            else
                tag = (SqlObjClass)((NavigationPage)frameObjects.SelectedPage).Tag;

            AxObjectsByPatterns axop = SqlTypeToAxop[tag];
            bool changeXmlProject = axop.ReloadLight(GetCheckedAsXmlFor(axop.ObjectType));
        }

        /// <summary>
        /// Runs as the reload progress dialog's start-work callback. When called from another
        /// thread it re-enters itself on the UI thread. Reload errors of the listed kinds are shown
        /// as messages instead of escaping, and pending window messages are pumped at the end.
        /// </summary>
        protected void OnReload()
        {
            if (InvokeRequired)
            {
                Invoke(new ReloadingObjectListProgressInfo.DelegateOnStartWork(OnReload));
                return;
            }

            try
            {
                ReloadObjectsByPatterns();
            }
            catch (SqlException ex)
            {
                MetroMessage.Exception(this, ex);
            }
            catch (NotEnoughRightsException ex)
            {
                MetroMessage.Exception(this, ex);
            }
            catch (InvalidOperationException ex)
            {
                MetroMessage.Exception(this, ex);
            }
            catch (ReloadingErrorException ex)
            {
                MetroMessage.Exception(this, ex);
            }
            catch (SourceControlErrorException ex)
            {
                MetroMessage.Exception(this, ex);
            }
            finally
            {
                Application.DoEvents();
            }
        }

        /// <summary>
        /// Shows a modal progress dialog whose start-work event calls OnReload. It returns true
        /// only when that dialog closes with OK.
        /// </summary>
        protected virtual bool StartReloadingObjectList()
        {
            //reload object list
            ReloadingObjectListProgressInfo paReload = new ReloadingObjectListProgressInfo();
            progressBarFormForReloading = new DiffProgressForm(paReload, true);
            paReload.ProgressForm = progressBarFormForReloading;
            paReload.Project = TP;
            paReload.OnStartWork += OnReload;
            return DialogResult.OK == progressBarFormForReloading.ShowDialog(this);
        }

        /// <summary>
        /// Makes sure a pattern control's object list is loaded and its checks are current. A null
        /// control counts as success. A control that is not loaded yet needs the reload dialog to
        /// finish with OK before its saved patterns and grids load. The project's dirty flag is put
        /// back afterwards, whatever happens.
        /// </summary>
        protected bool ReloadObjectsByPatterns(AxObjectsByPatterns axop)
        {
            if (axop is null)
                return true;

            bool beforeDirty = RootDiffProject.IsDirty;
            try
            {
                // Only the first visit pays for the reload. SaveAxopsAndUnload and
                // ResetObjectsLoaded clear Loaded, so the next visit reloads.
                if (!axop.Loaded)
                {
                    if (!StartReloadingObjectList())
                        return false;

                    using (new WaitingOperation(this))
                    {
                        axop.LoadOptions(RootDiffProject.ObjectPatterns);
                        axop.RefreshGrids();
                    }
                }

                using (new WaitingOperation(this))
                {
                    axop.RefreshChecks();
                    return true;
                }
            }
            finally
            {
                // The progress form reference and the dirty flag are restored on every path,
                // including a cancelled reload.
                progressBarFormForReloading = null;
                RootDiffProject.IsDirty = beforeDirty;
                CheckInterface();
            }
        }

        /// <summary>
        /// Gate for leaving a page. Moving to object filter, schema mapping, or to null (used by
        /// save and finish) may need a connection. That work runs in a progress dialog with
        /// navigation disabled. For example, a finish (nextTab null) that succeeds leaves the
        /// controls disabled, and the caller re-enables them. A failed move re-enables them here.
        /// </summary>
        protected bool BeforeNextTab(AccordionControlElement tab, AccordionControlElement nextTab, bool skipConnect)
        {
            bool connected = false;
            bool needDisableWhileConnect = false;

            if (nextTab == elObjectFilter || nextTab == elSchemaMapping || nextTab == null)
                needDisableWhileConnect = true;

            try
            {
                if (needDisableWhileConnect)
                    DisableMovements();

                // A connection is needed only for those targets, only while login is pending, and
                // only when the caller did not ask to skip it. Moving to object filter or schema
                // mapping always needs users loaded.
                bool needConnect = (nextTab == elObjectFilter || nextTab == elSchemaMapping || nextTab == null) &&
                                            needLogin && !skipConnect;
                bool needLoadUsers = nextTab == elObjectFilter || nextTab == elSchemaMapping;

                // Either need sends the work through the progress dialog after the connect control
                // validates its input. A skipped connect does not validate here. Every other move
                // runs the checks inline.
                if (needConnect || needLoadUsers)
                {
                    if (!skipConnect)
                    {
                        if (!axConnectTo2DB1.CheckCorrectness())
                            return false;
                    }
                    connected = StartBeforeNextTabInner(tab, nextTab, needConnect, skipConnect, needLoadUsers);
                }
                else
                {
                    connected = BeforeNextTabInner(tab, nextTab, skipConnect);
                }

                return connected;
            }
            finally
            {
                progressBarFormForConnection = null;

                // When nextTab is null and the move succeeded, the controls stay disabled for the
                // calling save or finish to re-enable.
                if (needDisableWhileConnect && (nextTab != null || !connected))
                    EnableMovements();
            }
        }

        /// <summary>
        /// Runs BeforeNextTabInner behind a modal progress dialog. Success needs both the dialog's
        /// OK and the work's own result, so a cancelled dialog or a failed check both give false.
        /// </summary>
        protected virtual bool StartBeforeNextTabInner(AccordionControlElement tab, AccordionControlElement nextTab, bool needConnect, bool skipConnect, bool needLoadUsers)
        {
            ConnectionProgressInfo paConnect = new ConnectionProgressInfo(tab, nextTab, skipConnect, needConnect, needLoadUsers);
            progressBarFormForConnection = new DiffProgressForm(paConnect, true);
            paConnect.ProgressForm = progressBarFormForConnection;
            paConnect.Project = TP;
            paConnect.OnStartWork += BeforeNextTabInner;
            return (DialogResult.OK == progressBarFormForConnection.ShowDialog(this) &&
                   paConnect.ExecutionResult);
        }

        /// <summary>
        /// True when the project did not exist at wizard start, or when either database info now
        /// differs from the snapshot taken when the wizard was shown.
        /// </summary>
        protected virtual bool LoginHasBeenChanged()
        {
            return !projectExistedOnWizardStart ||
                !DiffSession.AreDbInfoEqual(TP.Database1.DatabaseInfo, storedDb1) ||
                !DiffSession.AreDbInfoEqual(TP.Database2.DatabaseInfo, storedDb2);
        }

        /// <summary>
        /// Copies both sessions from the connect control into the temporary project's database
        /// infos without connecting.
        /// </summary>
        protected virtual void CloneTempProjectDatasources()
        {
            TP.Database1.DatabaseInfo.Clone(axConnectTo2DB1.SourceDataSource.Session);
            TP.Database2.DatabaseInfo.Clone(axConnectTo2DB1.DestinationDataSource.Session);
        }

        /// <summary>
        /// The page-leaving work that BeforeNextTab runs, either inline or from the progress
        /// dialog's worker. It connects or copies sessions when login is pending, reloads object
        /// types after that, and validates the page being left. It also prepares pattern pages and
        /// reloads users when needed, and returns false at the first failing step.
        /// </summary>
        protected bool BeforeNextTabInner(AccordionControlElement tab, AccordionControlElement nextTab, bool skipConnect)
        {
            // Leaving the package page in package mode stores copies of both package connections
            // in the temporary project.
            if (m_mode == ComparisonMode.PACKAGE && tab == elPackage)
            {
                Core.TempProject.PackageProject.ConnectionMaster = axConnectTo2Pkg1.ConnectionMaster.Clone() as SSISConnection;
                Core.TempProject.PackageProject.ConnectionTarget = axConnectTo2Pkg1.ConnectionTarget.Clone() as SSISConnection;
            }

            if (nextTab == elObjectFilter || nextTab == elSchemaMapping || nextTab == null)
            {
                if (needLogin)
                {
                    try
                    {
                        // With a skipped connect the input is only validated and the sessions
                        // copied, and the data sources are set up without a live connection.
                        // Otherwise Apply must connect, or the move fails with a message.
                        if (skipConnect)
                        {
                            if (!axConnectTo2DB1.CheckCorrectness())
                                return false;

                            CloneTempProjectDatasources();
                            InitSF();
                        }
                        else
                        {
                            if (!axConnectTo2DB1.Apply())
                            {
                                MetroMessage.Info(this, strings.ErrorConnectingToDatasource);
                                return false;
                            }
                        }
                    }
                    catch (SqlException exc)
                    {
                        MetroMessage.Warning(this, exc.Message, MessageBoxButtons.OK);
                        return false;
                    }
                    catch (DatasourceException)
                    {
                        // The progress form may be running this on a worker, so the dialog is
                        // closed asynchronously on its own thread. A local copy is used because
                        // the field can be cleared before the close runs.
                        DiffProgressForm connectionForm = progressBarFormForConnection;
                        connectionForm?.BeginInvoke(new Action(() => connectionForm.Close()));
                        return false;
                    }
                    catch (DiffApplicationException e)
                    {
                        MetroMessage.Warning(this, e.Message, MessageBoxButtons.OK);
                        return false;
                    }
                    catch (SnapshotException e)
                    {
                        MetroMessage.Warning(this, e.Message, MessageBoxButtons.OK);
                        DiffProgressForm connectionForm = progressBarFormForConnection;
                        connectionForm?.BeginInvoke(new Action(() => connectionForm.Close()));
                        return false;
                    }

                    // AfterReloading changes controls, so it is marshalled to the UI thread when
                    // this runs on the progress worker.
                    MethodInvoker invoker = AfterReloading;

                    if (InvokeRequired)
                        Invoke(invoker);
                    else
                        invoker.Invoke();


                    axDbObjects1.IsSetChangedFromLastSave = true;

                    // Only a real connection clears the pending login, so a save that skipped
                    // connecting still connects on the next move.
                    if (!skipConnect)
                        needLogin = false;
                }
            }

            if (tab == elOptions || tab == elOptionsSSIS)
            {
                // The options check runs only when the control is exactly ProjectOptions, not a
                // derived type.
                if (projectOptions1.GetType() == typeof(ProjectOptions))
                    if (!projectOptions1.CheckOptions())
                        return false;
            }
            if (tab == elPackage && !projectPackageOptions1.CheckOptions())
                return false;

            // Leaving the object filter returns the save result at once. For that move the script,
            // reload-preparation and user-reload steps below are not reached.
            if (tab == elObjectFilter)
            {
                return DbObjectsSaveOptions();
            }

            if (tab == elAdditionalScripts)
            {
                if (!axPrePostProcessingScript1.CheckCorrectness())
                    return false;
            }

            // Leaving options or schema mapping saves and unloads the pattern pages when a reload
            // was requested.
            if (tab == elOptions || tab == elSchemaMapping)
            {
                if (needPrepareToReload)
                    PrepareToReload();
            }

            // Users are reloaded with skipConnect true once login is done, and with false while a
            // login is still pending.
            if (nextTab == elObjectFilter || nextTab == elSchemaMapping)
            {
                if (needReloadUsers)
                {
                    if (!ReloadUsers(!needLogin))
                    {
                        return false;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Sets up both temporary data sources. A source-control data source is given its session,
        /// and other kinds are set up with no arguments.
        /// </summary>
        protected virtual void InitSF()
        {
            if (axConnectTo2DB1.SourceDataSource.DiffSourceType == DiffDataSourceType.SourceControl)
            {
                Commons.TemporaryProject.Database1.InitSF(axConnectTo2DB1.SourceDataSource.Session);
            }
            else
            {
                Commons.TemporaryProject.Database1.InitSF();
            }

            if (axConnectTo2DB1.DestinationDataSource.DiffSourceType == DiffDataSourceType.SourceControl)
            {
                Commons.TemporaryProject.Database2.InitSF(axConnectTo2DB1.DestinationDataSource.Session);
            }
            else
            {
                Commons.TemporaryProject.Database2.InitSF();
            }
        }

        /// <summary>
        /// Runs after each successful connect. It reloads object types into the tree and decides
        /// whether cached checked XML is still valid. It then refreshes version-dependent captions
        /// and gives a project that did not exist yet a file name and defaults. IsExists is set at
        /// the end, so that setup happens once.
        /// </summary>
        protected virtual void AfterReloading()
        {
            DbObjectsLoadOptions(false, false);

            // A changed login with either database name different from the starting name drops the
            // cache and forces a user reload. A changed login with both names the same keeps the
            // cache as it is. An unchanged login refills the cache from the project.
            if (LoginHasBeenChanged())
            {
                if (!string.Equals(TP.Database1.DatabaseInfo.DatabaseName, oldDb1) ||
                    !string.Equals(TP.Database2.DatabaseInfo.DatabaseName, oldDb2))
                {
                    SqlTypeToCheckedAsXml.Clear();
                    needReloadUsers = true;
                }
            }
            else
            {
                FillSqlTypeToCheckedAsXml();
            }
            ApplySql2005();

            if (!RootDiffProject.IsExists)
              {
                MakeProjectFileName(RootDiffProject);

                axStructCompOwnersOptions1.LoadDefaultOptions();

                if (IsNewProject)
                {
                    DbObjectsLoadDefaultOptions();
                }

                RootDiffProject.IsExists = true;
            }
        }

        /// <summary>
        /// Builds the file name as the generated project name, a dot and the project's extension,
        /// then encodes it. For example, name "A" and extension "B" give "A.B" before encoding. An
        /// empty generated name leaves FileName unchanged.
        /// </summary>
        private static void MakeProjectFileName(DiffProject proj)
        {
            string fileName = DiffProject.GetNewProjectName(TP);
            if (fileName.Length > 0)
            {
                fileName = fileName + '.' + proj.CurrentExt;
                proj.FileName = FileHelper.EncodeFileName(fileName);
            }
        }

        /// <summary>
        /// The label depends on whether the temporary project is SQL 2005 compatible: schema
        /// mapping if it is, owner mapping otherwise.
        /// </summary>
        private void SetOwnerMappingText()
        {
            elSchemaMapping.Text = TP.IsSql2005Compatible
                ? strings.SchemaMapping
                : strings.OwnerMapping;
        }

        /// <summary>
        /// Refreshes object captions and the mapping label without letting either step mark the
        /// project dirty.
        /// </summary>
        private void ApplySql2005()
        {
            bool beforeDirty = RootDiffProject.IsDirty;
            try
            {
                axDbObjects1.AdjustCaptions();
                SetOwnerMappingText();
            }
            finally
            {
                RootDiffProject.IsDirty = beforeDirty;
            }
        }

        /// <summary>
        /// Enforces at least one selected type only while the object-filter element is current; on
        /// any other page it returns true.
        /// </summary>
        protected virtual bool CheckObjectTypesSelected()
        {
            AccordionControlElement tabPage = navigationBar.SelectedElement;
            if (tabPage == elObjectFilter && !axDbObjects1.IsNotEmpty)
            {
                MetroMessage.Warning(this, strings.PleaseSelectAtLeastOneObjectType, MessageBoxButtons.OK);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Saves the project from any page. It first runs the finish-style gate with the connection
        /// skipped, which in package mode happens only from the package page. It then saves
        /// settings and writes the file. A project that ends up clean has its options stored as
        /// last used and its caption refreshed. The controls are re-enabled only when the method
        /// reaches its end.
        /// </summary>
        protected virtual void SaveProject(bool saveAs)
        {
            AccordionControlElement selectedPage = navigationBar.SelectedElement;
            if (m_mode == ComparisonMode.DATABASE)
            {
                if (!BeforeNextTab(elDataSources, null, true))
                    return;
            }
            else
            {
                if (selectedPage == elPackage)
                {
                    if (!BeforeNextTab(elPackage, null, true))
                        return;
                }
            }
           
            if (!SaveProjectSettings())
                return;

            if (saveAs)
                RootDiffProject.SaveAs(TP);
            else
                RootDiffProject.Save(TP);

            // Only a save that leaves the project clean stores the last-used options and refreshes
            // the caption.
            if (!RootDiffProject.IsDirty)
            {
                StoreLastCoreOptions();
                RootDiffProject.IsDirty = false;
                SetCaption();
                CheckInterface();
            }
            EnableMovements();
        }
        private void btnSave_Click(object sender, EventArgs e)
        {
            SaveProject(false);
        }

        private void btnSaveAs_Click(object sender, EventArgs e)
        {
            SaveProject(true);
        }

        /// <summary>
        /// Pending messages are processed before the controls are re-enabled. Activate brings the
        /// wizard forward again after a progress dialog.
        /// </summary>
        protected void EnableMovements()
        {
            Application.DoEvents();
            tableLayoutPanel1.Enabled = true;
            tvObjects1.Enabled = true;
            frameObjects.Enabled = true;
            btnImport.Enabled = true;
            btnExport.Enabled = true;

            Cursor = Cursors.Default;

            Activate();
        }

        /// <summary>
        /// The controls are disabled and the wait cursor set first; pending messages are then
        /// processed so the change is painted before the long work starts.
        /// </summary>
        protected void DisableMovements()
        {
            tableLayoutPanel1.Enabled = false;
            tvObjects1.Enabled = false;
            frameObjects.Enabled = false;
            btnImport.Enabled = false;
            btnExport.Enabled = false;

            Cursor = Cursors.WaitCursor;

            Application.DoEvents();
        }

        /// <summary>
        /// Saves options, stores them as last used and writes each class's profile XML. Any
        /// exception is logged and reported as false instead of propagating.
        /// </summary>
        protected virtual bool SaveProjectSettings()
        {
            try
            {
                if (!SaveOptions())
                    return false;

                StoreLastCoreOptions();

                CheckCoreObjects();
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
                return false;
            }

            return true;
        }
        /// <summary>
        /// Finishes the wizard. In package mode it checks both connections, stores them, saves SSIS
        /// options and returns OK. In database mode an unchanged edit just copies options and
        /// returns Cancel. Otherwise it validates, saves, records the load settings and sets the
        /// result, with controls disabled during the work.
        /// </summary>
        protected virtual void MakeFinish()
        {
            makeFinishClicked = true;

            if (m_mode == ComparisonMode.PACKAGE)
            {
                // Both package connections must pass the check, or the wizard stays open.
                if (!(axConnectTo2Pkg1.CheckConnection(false, true) && axConnectTo2Pkg1.CheckConnection(false, false)))
                    return;

                Core.TempProject.PackageProject.ConnectionMaster = axConnectTo2Pkg1.ConnectionMaster;
                Core.TempProject.PackageProject.ConnectionTarget = axConnectTo2Pkg1.ConnectionTarget;

                ssisOptions.SaveOptions();
                Telemetry.Instance.Config("Comparison_wizard", "SSIS_options", GetTelemetryDataSSIS());
                CancelAction = false;
                DialogResult = DialogResult.OK;
            }
            else
            {             
                // Editing with unchanged comparison options only copies the option pages into the
                // current project. The Cancel result tells the caller not to recompare.
                if (IsEditProject && !compareOptionsChanged)
                {
                    projectOptions1.SaveOptions();
                    projectPackageOptions1.SaveOptions();
                    axPrePostProcessingScript1.SaveOptions();
                    Commons.CurrentProject.Options.AsXmlString = Commons.TemporaryProject.Options.AsXmlString;
                    CancelAction = false;
                    DialogResult = DialogResult.Cancel;
                    return;
                }

                if (!CheckObjectTypesSelected())
                    return;

                AccordionControlElement selectedPage = navigationBar.SelectedElement;
                try
                {
                    btnFinish.Enabled = false;

                    DisableMovements();

                    // The gate runs with nextTab null and the connection skipped, so it validates
                    // and saves the current page without connecting.
                    if (!BeforeNextTab(selectedPage, null, true))
                        return;

                    try
                    {
                        if (!SaveProjectSettings())
                            return;
                    }
                    catch (SqlException exc)
                    {
                        MetroMessage.Exception(this, exc);
                        return;
                    }

                    // From here the project counts as existing. The object types and filters to
                    // load are copied from the temporary project, and the global options are
                    // saved.
                    RootDiffProject.IsExists = true;
                    StoreLastCoreOptions();

                    RootDiffProject.FillObjectTypesToLoad(TP);
                    RootDiffProject.FillUseFilters(TP);
                    Commons.SaveOptions();

                    CancelAction = false;

                    // The temporary project's connections are closed once its settings have been
                    // copied.
                    Commons.TemporaryProject.Structure.DisconnectAll();

                    // we return true if we are creating new project or
                    // opening existed one, but with changed comparison options
                    // if we are editing it and comparison options are not changed - false
                    DialogResult = (IsEditProject && !compareOptionsChanged) ? DialogResult.Cancel : DialogResult.OK;
                }
                finally
                {
                    // Telemetry is sent and controls re-enabled even when an earlier step returned
                    // early.
                    Telemetry.Instance.Config("Comparison_wizard", "Options", GetAdditionalData());
                    EnableMovements();
                    btnFinish.Enabled = true;
                }
            }
        }

        /// <summary>
        /// Builds telemetry entries only for SSIS options that are switched on, so every value
        /// added is "True". The three header entries are considered only when UseHeader is on.
        /// </summary>
        private Dictionary<string, string> GetTelemetryDataSSIS()
        {
            Dictionary<string, string> data = new Dictionary<string, string>();

            if (ssisOptions.Options.MapByGUID)
                data.Add("Map_packages_by_guid", ssisOptions.Options.MapByGUID.ToString());

            if (ssisOptions.Options.IgnoreCaseInNamesMapping)
                data.Add("Ignore_case_in_names", ssisOptions.Options.IgnoreCaseInNamesMapping.ToString());

            if (ssisOptions.Options.IgnoreCase)
                data.Add("Ignore_case", ssisOptions.Options.IgnoreCase.ToString());

            if (ssisOptions.Options.IgnoreLeadingTrailingSpaces)
                data.Add("Ignore_leading/trailing_spaces", ssisOptions.Options.IgnoreLeadingTrailingSpaces.ToString());

            if (ssisOptions.Options.IgnoreWhiteSpaces)
                data.Add("Ignore_white_space", ssisOptions.Options.IgnoreWhiteSpaces.ToString());

            if (ssisOptions.Options.IgnoreConfiguration)
                data.Add("Ignore_configuration", ssisOptions.Options.IgnoreConfiguration.ToString());

            if (ssisOptions.Options.IgnoreConnectionManagers)
                data.Add("Ignore_connection_managers", ssisOptions.Options.IgnoreConnectionManagers.ToString());

            if (ssisOptions.Options.IgnoreControlFlowDiagrams)
                data.Add("Ignore_flow_control", ssisOptions.Options.IgnoreControlFlowDiagrams.ToString());

            if (ssisOptions.Options.IgnoreEvenHandlers)
                data.Add("Ignore_event_handlers", ssisOptions.Options.IgnoreEvenHandlers.ToString());
            
            if (ssisOptions.Options.IgnoreExecutables)
                data.Add("Ignore_executables", ssisOptions.Options.IgnoreExecutables.ToString());

            if (ssisOptions.Options.IgnoreExtendedPropertiesSSIS)
                data.Add("Ignore_extended_properties", ssisOptions.Options.IgnoreExtendedPropertiesSSIS.ToString());

            if (ssisOptions.Options.IgnoreLogProviders)
                data.Add("Ignore_log_providers", ssisOptions.Options.IgnoreLogProviders.ToString());

            if (ssisOptions.Options.IgnoreLogEntryInformation)
                data.Add("Ignore_log_entry_information", ssisOptions.Options.IgnoreLogEntryInformation.ToString());

            if (ssisOptions.Options.IgnorePrecedenceConstraints)
                data.Add("Ignore_precedence_constraints", ssisOptions.Options.IgnorePrecedenceConstraints.ToString());

            if (ssisOptions.Options.IgnoreProjectParameters)
                data.Add("Ignore_project_parameters", ssisOptions.Options.IgnoreProjectParameters.ToString());

            if (ssisOptions.Options.IgnoreSystemVariables)
                data.Add("Ignore_system_variables", ssisOptions.Options.IgnoreSystemVariables.ToString());

            if (ssisOptions.Options.IgnoreVariables)
                data.Add("Ignore_variables", ssisOptions.Options.IgnoreVariables.ToString());

            if (ssisOptions.Options.UseHeader)
            {
                if (ssisOptions.Options.UseAuthorHeader)
                    data.Add("Author_header", ssisOptions.Options.UseAuthorHeader.ToString());

                if (ssisOptions.Options.UseDateTimeHeader)
                    data.Add("DateTime_header", ssisOptions.Options.UseDateTimeHeader.ToString());

                if (ssisOptions.Options.UseLegalHeader)
                    data.Add("Legal_header", ssisOptions.Options.UseLegalHeader.ToString());
            }

            return data;
        }

        /// <summary>
        /// Builds telemetry from the current project: both data source types, what is compared, and
        /// every option value, plus the two change flags.
        /// </summary>
        private Dictionary<string, string> GetAdditionalData()
        {
            Dictionary<string, string> data = new Dictionary<string, string>();
            data["Source_data_source_Type"] = CP.SourceDatabase.DatabaseInfo.DiffSourceType.ToString();
            data["Destination_data_source_Type"] = CP.DestinationDatabase.DatabaseInfo.DiffSourceType.ToString();

            EngineOptions.Options options = CP.Options;

            // Both load flags give "Tables_and_views" and tables alone give "Tables". Every case
            // without LoadTables gives "Views".
            if (options.LoadTables && options.LoadViews)
            {
                data.Add("Compared_objects", "Tables_and_views");
            }
            else if (options.LoadTables)
            {
                data.Add("Compared_objects", "Tables");
            }
            else
            {
                data.Add("Compared_objects", "Views");
            }

            // Keys already present are skipped, so the first group that has a key supplies its
            // value and the three entries above are never overwritten.
            foreach (EngineOptions.OptionGroup oGroup in options.SerializedOptions)
            {
                foreach (DictionaryEntry option in oGroup.OptionsList)
                {
                    if (!data.ContainsKey(option.Key.ToString()))
                    {
                        data.Add(option.Key.ToString(), oGroup.GetOptionAsString(option.Key.ToString()));
                    }
                }
            }

            data.Add("Schema_mapping_changed", m_schemaMappingChanged.ToString());
            data.Add("Object_filter_used_to_select_individual_objects", m_objectFilterChanged.ToString());

            return data;
        }

        /// <summary>
        /// Keeps the temporary project's options and both connections in GuiOptions.
        /// ProcessProjectStep reads them back for the LastUsed action.
        /// </summary>
        private static void StoreLastCoreOptions()
        {
            GuiOptions.Instance.LastCoreOptions = Commons.TemporaryProjectOptions.AsXmlString;
            GuiOptions.Instance.LastDbInfo1 = Commons.TemporaryProject.Database1.AsXml;
            GuiOptions.Instance.LastDbInfo2 = Commons.TemporaryProject.Database2.AsXml;
        }

        private void ObjectTypesChanged()
        {
            SetupTree();
            cw_OptionsChanged();
        }

        /// <summary>
        /// For each loaded pattern page, the cached XML is applied and the page's checked XML then
        /// replaces the cache. Every page is marked unloaded so the next visit reloads it, and all
        /// patterns are saved to the project.
        /// </summary>
        private void SaveAxopsAndUnload()
        {
            foreach (AxObjectsByPatterns ax in SqlTypeToAxop.Values)
            {
                if (ax.Loaded)
                {
                    ax.Apply(GetCheckedAsXmlFor(ax.ObjectType));
                    SqlTypeToCheckedAsXml[ax.ObjectType] = ax.Dict.CheckedAsXml;
                }

                ax.Loaded = false;
            }
            SavePatterns();
        }

        /// <summary>
        /// Only changes made while object filter or schema mapping is shown mark the project dirty
        /// and changed. An object-filter change also marks both data sources as not loaded, so they
        /// are loaded again. The button text is refreshed in every case.
        /// </summary>
        protected virtual void cw_OptionsChanged()
        {
            AccordionControlElement currentPage = navigationBar.SelectedElement;
            if (currentPage == elObjectFilter || currentPage == elSchemaMapping)
            {
                RootDiffProject.IsDirty = true;
                btnSave.Enabled = true;
                compareOptionsChanged = true;

                if (currentPage == elObjectFilter)
                {
                    m_objectFilterChanged = true;
                    TP.Database1.IsDatasourceLoaded = false;
                    TP.Database2.IsDatasourceLoaded = false;
                }
                else
                    m_schemaMappingChanged = true;
            }

            CheckInterface();
        }

        /// <summary>
        /// Empties every pattern page and marks it unloaded, so each page reloads on its next
        /// visit.
        /// </summary>
        private void ResetObjectsLoaded()
        {
            foreach (AxObjectsByPatterns ax in SqlTypeToAxop.Values)
            {
                ax.Loaded = false;
                ax.Dict.Clear();
            }
        }

        private void cw_NeedReload()
        {
            needPrepareToReload = true;
        }

        /// <summary>
        /// Saves and unloads the pattern pages and saves owner options, then clears the request
        /// flag so this runs once per request.
        /// </summary>
        private void PrepareToReload()
        {
            SaveAxopsAndUnload();
            axStructCompOwnersOptions1.SaveOptions();
            needPrepareToReload = false;
        }

        /// <summary>
        /// Treats a connection change as requiring a new login and user reload. It marks options
        /// changed and the project dirty, and empties every pattern page before running the common
        /// change handler.
        /// </summary>
        private void cw_LoginInfoChanged()
        {
            needLogin = true;
            needReloadUsers = true;
            compareOptionsChanged = true;
            RootDiffProject.IsDirty = true;
            ResetObjectsLoaded();
            cw_OptionsChanged();
        }

        /// <summary>
        /// A close while CancelAction is still true restores the backed-up root project. Closing is
        /// never refused.
        /// </summary>
        private bool CanClose()
        {
            if (CancelAction)
            { // if Esc pressed or Close click
                DiffProject.Unbackup(RootDiffProject);
            }

            return true;
        }

        /// <summary>
        /// A change in owner options asks for pattern pages to be prepared again before it goes
        /// through the common change handling.
        /// </summary>
        private void axStructCompOwnersOptions_OptionsChanged()
        {
            cw_NeedReload();
            cw_OptionsChanged();
        }

        private delegate bool ReloadUsersDelegate(bool skipConnect);

        /// <summary>
        /// Reloads the users or owners list for schema mapping. A call from another thread is
        /// marshalled to the UI thread and returns its result. A cancelled owner load or a reload
        /// error gives false, after a warning for the error kinds listed. A successful reload
        /// clears needReloadUsers.
        /// </summary>
        private bool ReloadUsers(bool skipConnect)
        {
            if (InvokeRequired)
                return (bool)Invoke(new ReloadUsersDelegate(ReloadUsers), skipConnect);

            Commons.TemporaryProject.StageStart(ProgressStage.ReloadingUsers);

            try
            {
                axStructCompOwnersOptions1.LoadOptions();
            }
            catch (ECancelException)
            {
                return false;
            }
            // The current owner filter is captured before the reload. A filter with no items is
            // kept as an empty string, which is never restored below.
            string filter = TP.Structure.OwnersFilter.AsXml;

            if (TP.Structure.OwnersFilter.Filter.Items.Count == 0)
                filter = "";

            try
            {
                TP.Structure.ReloadUsers();
            }
            catch (EvaluateException)
            {
            }
            catch (SourceControlErrorException)
            {
                MetroMessage.Warning(this, "The source control settings are incorrect.\r\nSource control settings cannot be empty", MessageBoxButtons.OK);
                return false;
            }
            catch (ScriptFolderException ex)
            {
                MetroMessage.Warning(this, ex.Message, MessageBoxButtons.OK);
                return false;
            }
            catch (FileParsingException ex)
            {
                MetroMessage.Warning(this, ex.Message, MessageBoxButtons.OK);
                return false;
            }
            catch (ApplicationException ex)
            {
                MetroMessage.Warning(this, ex.Message, MessageBoxButtons.OK);
                return false;
            }

            // The captured filter is put back for a new project, or when both database names match
            // the starting names and the filter is non-empty. For example, a changed target
            // database name keeps whatever filter the reload produced.
            if (ActionType == ProjectFactory.ActionTypes.New || (string.Equals(TP.Database1.DatabaseInfo.DatabaseName, oldDb1) && string.Equals(TP.Database2.DatabaseInfo.DatabaseName, oldDb2) && !string.IsNullOrEmpty(filter)))
                TP.Structure.OwnersFilter.AsXml = filter;

            bool beforeDirty = RootDiffProject.IsDirty;
            try
            {
                try
                {
                    axStructCompOwnersOptions1.LoadOptions();
                }
                catch (ECancelException)
                {
                    return false;
                }
                // After the owner options are reloaded, the object-filter page is saved through
                // the gate with nextTab null, without changing the dirty flag. The gate's result
                // is not checked.
                BeforeNextTab(elObjectFilter, null, skipConnect);
            }
            finally
            {
                RootDiffProject.IsDirty = beforeDirty;
            }

            needReloadUsers = false;

            return true;
        }

        /// <summary>
        /// Focuses the first class node under the first group, three levels down from the tree's
        /// node list.
        /// </summary>
        protected virtual void SetFocusedNode()
        {
            tvObjects1.TreeView.FocusedNode = tvObjects1.TreeView.Nodes[0].Nodes[0].Nodes[0];
        }
        #endregion

        /// <summary>
        /// Validates every navigation change before switching pages. A refused change selects the
        /// previous element again with this handler detached, so that reselection does not re-enter
        /// validation. The object filter also rebuilds its tree and focuses the first class node.
        /// </summary>
        private void accordionControl1_SelectedElementChanged(object sender, SelectedElementChangedEventArgs e)
        {
            SetCaption();
            if (!ButtonBar_ValidateCurrentPage(m_currentlySelectedElement, e.Element))
            {
                navigationBar.SelectedElementChanged -= accordionControl1_SelectedElementChanged;
                navigationBar.SelectedElement = m_currentlySelectedElement;
                navigationBar.SelectedElementChanged += accordionControl1_SelectedElementChanged;
                return;
            }

            if (e.Element == elDataSources)
            {
                frameProject.SelectedPage = pageDataSources;
            }
            else if (e.Element == elOptions)
            {
                frameProject.SelectedPage = pageOptions;
            }
            else if (e.Element == elPackage)
            {
                frameProject.SelectedPage = pagePackage;
            }
            else if (e.Element == elSchemaMapping)
            {
                frameProject.SelectedPage = pageSchemaMapping;
            }
            else if (e.Element == elObjectFilter)
            {
                SetupTree();
                frameProject.SelectedPage = pageObjectFilter;
                SetFocusedNode();
                tvObjects1.TreeView.BorderStyle = BorderStyles.Flat;
            }
            else if (e.Element == elAdditionalScripts)
            {
                frameProject.SelectedPage = pageAdditionalScripts;
            }
            //SSIS
            else if (e.Element == elDataSourcesSSIS)
            {
                frameProject.SelectedPage = pageDataSourcesSSIS;
            }
            else if (e.Element == elOptionsSSIS)
            {
                frameProject.SelectedPage = pageOptionsSSIS;
            }

            // Recorded only after a change is accepted, so the next validation sees this element
            // as the page being left.
            m_currentlySelectedElement = e.Element;
        }

        /// <summary>
        /// The first element for the mode is selected before the base load runs. The change
        /// handlers are attached only after loading, so loading options does not count as a user
        /// change.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            if (m_mode == ComparisonMode.PACKAGE)
            {
                navigationBar.SelectedElement = elDataSourcesSSIS;
            }
            else
            {
                navigationBar.SelectedElement = elDataSources;
            }

            base.OnLoad(e);
            if (DesignMode) 
                return;

            SetCaption();

            projectOptions1.OptionsChanged += CompareOptionsChangedCallback;
            axConnectTo2DB1.OptionsChanged += CompareOptionsChangedCallback;
        }
        
        /// <summary>
        /// The base handler runs first, then closing may restore the backup. The close itself is
        /// never cancelled because CanClose always returns true.
        /// </summary>
        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            base.OnFormClosing(e);

            e.Cancel = !CanClose();
        }

        private void saveAsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SaveProject(true);

        }

        private void saveToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SaveProject(false);

        }

        private void ComparisonWizard_LocationChanged(object sender, EventArgs e)
        {
        }

        protected virtual void btnSelsaRenDefaultsOptions_Click(object sender, EventArgs e)
        {
            Telemetry.Instance.FeatureClick("ComparisonWizard", "SelsaRen_defaults");
            projectOptions1.SetDefault();
        }

        private void btnMyDefaultsOptions_Click(object sender, EventArgs e)
        {
            LoadMyDefaults();
        }

        /// <summary>
        /// Shows the saved default options in the options page without keeping them in the
        /// temporary project. The current options are kept in a copy, the defaults are loaded into
        /// the page, and the copy is put back. The page shows the defaults and the temporary
        /// options change only when the page is saved.
        /// </summary>
        protected virtual void LoadMyDefaults() 
        {
            Telemetry.Instance.FeatureClick("Comparison_wizard", "My_defaults");

            EngineOptions.Options options = new EngineOptions.Options();
            options.OptionsFromXml(TP.Options.OptionsToXml());
            TP.Options.OptionsFromXml(EngineOptions.Options.DefaultOptions.OptionsToXml());
            projectOptions1.LoadOptions(true);
            TP.Options.OptionsFromXml(options.OptionsToXml());
        }

        private void btnSaveAsMyDefaultsOptions_Click(object sender, EventArgs e)
        {
            SaveOptionsAsMyDefaults();
        }

        /// <summary>
        /// Saves the options page as the new defaults while leaving the temporary project's options
        /// as they were. The page is saved into the temporary options, those are copied into the
        /// defaults, and the earlier snapshot is put back.
        /// </summary>
        protected virtual void SaveOptionsAsMyDefaults()
        {
            Telemetry.Instance.FeatureClick("Comparison_wizard", "Save_as_my_defaults");

            EngineOptions.Options options = new EngineOptions.Options();
            options.OptionsFromXml(TP.Options.OptionsToXml());
            projectOptions1.SaveOptions();
            EngineOptions.Options.DefaultOptions.OptionsFromXml(TP.Options.OptionsToXml());
            TP.Options.OptionsFromXml(options.OptionsToXml());
        }

        private void btnSelsaRenDefaultsPackage_Click(object sender, EventArgs e)
        {
            projectPackageOptions1.SetDefault();
        }

        /// <summary>
        /// Same swap as LoadMyDefaults, applied to the package options page.
        /// </summary>
        private void btnMyDefaultsPackage_Click(object sender, EventArgs e)
        {
            EngineOptions.Options options = new EngineOptions.Options();
            options.OptionsFromXml(TP.Options.OptionsToXml());
            TP.Options.OptionsFromXml(EngineOptions.Options.DefaultOptions.OptionsToXml());
            projectPackageOptions1.LoadOptions();
            TP.Options.OptionsFromXml(options.OptionsToXml());
        }

        /// <summary>
        /// Same snapshot-and-restore as SaveOptionsAsMyDefaults, applied to the package options
        /// page.
        /// </summary>
        private void btnSaveAsMyDefaultsPackage_Click(object sender, EventArgs e)
        {
            EngineOptions.Options options = new EngineOptions.Options();
            options.OptionsFromXml(TP.Options.OptionsToXml());
            projectPackageOptions1.SaveOptions();
            EngineOptions.Options.DefaultOptions.OptionsFromXml(TP.Options.OptionsToXml());
            TP.Options.OptionsFromXml(options.OptionsToXml());
        }

        private void btnSelsaRenDefaultsSSIS_Click(object sender, EventArgs e)
        {
            ssisOptions.SetDefault();
        }

        /// <summary>
        /// Same swap as LoadMyDefaults, applied to the SSIS options page.
        /// </summary>
        private void btnMyDefaultsSSIS_Click_1(object sender, EventArgs e)
        {
            EngineOptions.Options options = new EngineOptions.Options();
            options.OptionsFromXml(TP.Options.OptionsToXml());
            TP.Options.OptionsFromXml(EngineOptions.Options.DefaultOptions.OptionsToXml());
            ssisOptions.LoadOptions();
            TP.Options.OptionsFromXml(options.OptionsToXml());
        }

        private void btnSaveAsMyDefaultsSSIS_Click(object sender, EventArgs e)
        {
            EngineOptions.Options options = new EngineOptions.Options();
            options.OptionsFromXml(TP.Options.OptionsToXml());
            ssisOptions.SaveOptions();
            EngineOptions.Options.DefaultOptions.OptionsFromXml(TP.Options.OptionsToXml());
            TP.Options.OptionsFromXml(options.OptionsToXml());
        }

        private void BtnExport_Click(object sender, EventArgs e)
        {
            Telemetry.Instance.FeatureClick("Comparison_wizard", "Export_object_filter");

            tvObjects1.DoExport();
        }

        private void BtnImport_Click(object sender, EventArgs e)
        {
            Telemetry.Instance.FeatureClick("Comparison_wizard", "Import_object_filter");

            tvObjects1.DoImport();
        }

        private void btnFinish_Click(object sender, EventArgs e)
        {
            FinishButtonClicked = true;
            DoFinish();
        }

        /// <summary>
        /// Tells the object control to skip loading check pairs before finishing.
        /// </summary>
        protected virtual void DoFinish()
        {
            axDbObjects1.SkipLoadingCheckPairs = true;
            MakeFinish();
        }

        /// <summary>
        /// The button's designer DialogResult closes the form unless this handler resets it. A
        /// dirty project asks first: any answer other than Yes sets DialogResult to None so the
        /// wizard stays open, and Yes closes it. A clean project closes at once.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            if (RootDiffProject.IsDirty)
            {   //project file is opened and changed 
                //ask if to save changes?
                DialogResult diaRes = RootDiffProject.PromptCancelEditing();
                if (diaRes == DialogResult.Yes)
                    Close();
                else
                    DialogResult = DialogResult.None;
            }
        }

        private void ComparisonWizard_HelpButtonClicked(object sender, CancelEventArgs e)
        {
            Commons.GoToHelpPage();
        }

        private void barbtnSave_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            SaveProject(false);
        }

        private void barbtnSaveAs_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            SaveProject(true);
        }

        private void ComparisonWizard_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F1)
                Commons.GoToHelpPage();
        }

        /// <summary>
        /// A click with a button other than the left one on an element header clears the control's
        /// pressed state.
        /// </summary>
        private void navigationBar_MouseUp(object sender, MouseEventArgs e)
        {
            AccordionControlHitInfo info = navigationBar.CalcHitInfo(e.Location);
            if (info.IsInElement)
            {
                if (info.ItemInfo.HeaderBounds.Contains(e.Location) && e.Button != MouseButtons.Left)
                    info.ItemInfo.ControlInfo.PressedInfo = AccordionControlHitInfo.Empty;
            }
        }

        #region Windows Form Designer generated code

        private System.ComponentModel.IContainer components;
        private PageHeader pageHeader4;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TableLayoutPanel tlpBottomBar;
        private DevExpress.XtraEditors.SimpleButton btnCancel;
        protected DevExpress.XtraEditors.SimpleButton btnFinish;
        private DevExpress.XtraEditors.DropDownButton btnSave;
        private DevExpress.XtraBars.PopupMenu pmSave;
        private DevExpress.XtraBars.BarButtonItem barbtnSave;
        private DevExpress.XtraBars.BarButtonItem barbtnSaveAs;
        private DevExpress.XtraBars.BarManager barManagerSave;
        private DevExpress.XtraBars.BarDockControl barDockControlTop;
        private DevExpress.XtraBars.BarDockControl barDockControlBottom;
        private DevExpress.XtraBars.BarDockControl barDockControlLeft;
        private DevExpress.XtraBars.BarDockControl barDockControlRight;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel3;
        protected DevExpress.XtraBars.Navigation.AccordionControl navigationBar;
        private DevExpress.XtraBars.Navigation.AccordionControlElement accordionControlElement1;
        protected DevExpress.XtraBars.Navigation.AccordionControlElement elDataSources;
        protected DevExpress.XtraBars.Navigation.AccordionControlElement elOptions;
        private DevExpress.XtraBars.Navigation.AccordionControlElement elAdvancedOptions;
        public DevExpress.XtraBars.Navigation.AccordionControlElement elPackage;
        public DevExpress.XtraBars.Navigation.AccordionControlElement elSchemaMapping;
        protected DevExpress.XtraBars.Navigation.AccordionControlElement elObjectFilter;
        public DevExpress.XtraBars.Navigation.AccordionControlElement elAdditionalScripts;
        private DevExpress.XtraBars.Navigation.AccordionControlElement elDataSourcesSSIS;
        private DevExpress.XtraBars.Navigation.AccordionControlElement elOptionsSSIS;
        protected DevExpress.XtraBars.Navigation.NavigationFrame frameProject;
        protected DevExpress.XtraBars.Navigation.NavigationPage pageDataSources;
        private AxConnectTo2DB axConnectTo2DB1;
        private PageHeader headerDataSources;
        protected DevExpress.XtraBars.Navigation.NavigationPage pageOptions;
        private ProjectOptions projectOptions1;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel4;
        private DevExpress.XtraEditors.SimpleButton btnSelsaRenDefaultsOptions;
        private DevExpress.XtraEditors.SimpleButton btnMyDefaultsOptions;
        private DevExpress.XtraEditors.SimpleButton btnSaveAsMyDefaultsOptions;
        protected DevExpress.XtraBars.Navigation.NavigationPage pagePackage;
        private ProjectPackageOptions projectPackageOptions1;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private DevExpress.XtraEditors.SimpleButton btnSelsaRenDefaultsOptionsP;
        private DevExpress.XtraEditors.SimpleButton btnMyDefaultsOptionsp;
        private DevExpress.XtraEditors.SimpleButton btnSaveAsMyDefaultsOptionsP;
        private DevExpress.XtraBars.Navigation.NavigationPage pageOptionsSSIS;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
        private DevExpress.XtraEditors.SimpleButton btnSelsaRenDefaultsSSIS;
        private DevExpress.XtraEditors.SimpleButton btnMyDefaultsSSIS;
        private DevExpress.XtraEditors.SimpleButton btnSaveAsMyDefaultsSSIS;
        private SSISOptions ssisOptions;
        protected DevExpress.XtraBars.Navigation.NavigationPage pageSchemaMapping;
        private AxStructCompOwnersOptions axStructCompOwnersOptions1;
        private axLabelEx lblSchemaMapping;
        protected DevExpress.XtraBars.Navigation.NavigationPage pageObjectFilter;
        private DevExpress.XtraBars.Navigation.NavigationFrame frameObjects;
        private DevExpress.XtraBars.Navigation.NavigationPage pageObjects;
        private AxDbObjects axDbObjects1;
        private PageHeader pageHeader1;
        protected axTreeView tvObjects1;
        protected DevExpress.XtraBars.Navigation.NavigationPage pageAdditionalScripts;
        private axPrePostProcessingScript axPrePostProcessingScript1;
        private DevExpress.XtraBars.Navigation.NavigationPage pageDataSourcesSSIS;
        private axConnectTo2Pkg axConnectTo2Pkg1;
        private PageHeader headerDataSourcesSSIS;
        private DevExpress.XtraLayout.LayoutControl layoutControl1;
        private axInfoTip axInfoTip1;
        private DevExpress.XtraEditors.SimpleButton btnExport;
        private DevExpress.XtraEditors.SimpleButton btnImport;
        private DevExpress.XtraEditors.TextEdit textEdit1;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem3;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem2;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem3;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem4;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem1;

        /// <summary>
        /// Designer layout. frameProject holds its pages in the order data sources, options,
        /// package, schema mapping, object filter, additional scripts, SSIS data sources, SSIS
        /// options. frameObjects starts with only the summary page, and AddTabWithAxop adds the
        /// rest. The navigation bar nests schema mapping, object filter, package and additional
        /// scripts under the advanced element.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ComparisonWizard));
            label3 = new System.Windows.Forms.Label();
            pageHeader4 = new PageHeader();
            tlpBottomBar = new System.Windows.Forms.TableLayoutPanel();
            btnCancel = new DevExpress.XtraEditors.SimpleButton();
            btnFinish = new DevExpress.XtraEditors.SimpleButton();
            btnSave = new DevExpress.XtraEditors.DropDownButton();
            pmSave = new DevExpress.XtraBars.PopupMenu(components);
            barbtnSave = new DevExpress.XtraBars.BarButtonItem();
            barbtnSaveAs = new DevExpress.XtraBars.BarButtonItem();
            barManagerSave = new DevExpress.XtraBars.BarManager(components);
            barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            frameProject = new DevExpress.XtraBars.Navigation.NavigationFrame();
            pageDataSources = new DevExpress.XtraBars.Navigation.NavigationPage();
            headerDataSources = new PageHeader();
            pageOptions = new DevExpress.XtraBars.Navigation.NavigationPage();
            tableLayoutPanel4 = new System.Windows.Forms.TableLayoutPanel();
            btnSelsaRenDefaultsOptions = new DevExpress.XtraEditors.SimpleButton();
            btnMyDefaultsOptions = new DevExpress.XtraEditors.SimpleButton();
            btnSaveAsMyDefaultsOptions = new DevExpress.XtraEditors.SimpleButton();
            pagePackage = new DevExpress.XtraBars.Navigation.NavigationPage();
            projectPackageOptions1 = new ProjectPackageOptions();
            tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            btnSelsaRenDefaultsOptionsP = new DevExpress.XtraEditors.SimpleButton();
            btnMyDefaultsOptionsp = new DevExpress.XtraEditors.SimpleButton();
            btnSaveAsMyDefaultsOptionsP = new DevExpress.XtraEditors.SimpleButton();
            pageOptionsSSIS = new DevExpress.XtraBars.Navigation.NavigationPage();
            tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            btnSelsaRenDefaultsSSIS = new DevExpress.XtraEditors.SimpleButton();
            btnMyDefaultsSSIS = new DevExpress.XtraEditors.SimpleButton();
            btnSaveAsMyDefaultsSSIS = new DevExpress.XtraEditors.SimpleButton();
            ssisOptions = new SSISOptions();
            pageSchemaMapping = new DevExpress.XtraBars.Navigation.NavigationPage();
            axStructCompOwnersOptions1 = new AxStructCompOwnersOptions();
            lblSchemaMapping = new axLabelEx();
            pageObjectFilter = new DevExpress.XtraBars.Navigation.NavigationPage();
            layoutControl1 = new DevExpress.XtraLayout.LayoutControl();
            axInfoTip1 = new axInfoTip();
            btnExport = new DevExpress.XtraEditors.SimpleButton();
            btnImport = new DevExpress.XtraEditors.SimpleButton();
            textEdit1 = new DevExpress.XtraEditors.TextEdit();
            layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
            layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
            emptySpaceItem3 = new DevExpress.XtraLayout.EmptySpaceItem();
            layoutControlItem2 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem3 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem4 = new DevExpress.XtraLayout.LayoutControlItem();
            emptySpaceItem1 = new DevExpress.XtraLayout.EmptySpaceItem();
            frameObjects = new DevExpress.XtraBars.Navigation.NavigationFrame();
            pageObjects = new DevExpress.XtraBars.Navigation.NavigationPage();
            pageHeader1 = new PageHeader();
            pageAdditionalScripts = new DevExpress.XtraBars.Navigation.NavigationPage();
            axPrePostProcessingScript1 = new axPrePostProcessingScript();
            pageDataSourcesSSIS = new DevExpress.XtraBars.Navigation.NavigationPage();
            axConnectTo2Pkg1 = new axConnectTo2Pkg();
            headerDataSourcesSSIS = new PageHeader();
            axDbObjects1 = new AxDbObjects();
            navigationBar = new DevExpress.XtraBars.Navigation.AccordionControl();
            accordionControlElement1 = new DevExpress.XtraBars.Navigation.AccordionControlElement();
            elDataSources = new DevExpress.XtraBars.Navigation.AccordionControlElement();
            elOptions = new DevExpress.XtraBars.Navigation.AccordionControlElement();
            elAdvancedOptions = new DevExpress.XtraBars.Navigation.AccordionControlElement();
            elSchemaMapping = new DevExpress.XtraBars.Navigation.AccordionControlElement();
            elObjectFilter = new DevExpress.XtraBars.Navigation.AccordionControlElement();
            elPackage = new DevExpress.XtraBars.Navigation.AccordionControlElement();
            elAdditionalScripts = new DevExpress.XtraBars.Navigation.AccordionControlElement();
            elDataSourcesSSIS = new DevExpress.XtraBars.Navigation.AccordionControlElement();
            elOptionsSSIS = new DevExpress.XtraBars.Navigation.AccordionControlElement();
            tableLayoutPanel3 = new System.Windows.Forms.TableLayoutPanel();
            tlpBottomBar.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)pmSave).BeginInit();
            ((System.ComponentModel.ISupportInitialize)barManagerSave).BeginInit();
            ((System.ComponentModel.ISupportInitialize)frameProject).BeginInit();
            frameProject.SuspendLayout();
            pageDataSources.SuspendLayout();
            pageOptions.SuspendLayout();
            tableLayoutPanel4.SuspendLayout();
            pagePackage.SuspendLayout();
            tableLayoutPanel1.SuspendLayout();
            pageOptionsSSIS.SuspendLayout();
            tableLayoutPanel2.SuspendLayout();
            pageSchemaMapping.SuspendLayout();
            pageObjectFilter.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)layoutControl1).BeginInit();
            layoutControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)textEdit1.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlGroup1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)emptySpaceItem3).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem2).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem3).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem4).BeginInit();
            ((System.ComponentModel.ISupportInitialize)emptySpaceItem1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)frameObjects).BeginInit();
            frameObjects.SuspendLayout();
            pageAdditionalScripts.SuspendLayout();
            pageDataSourcesSSIS.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)navigationBar).BeginInit();
            tableLayoutPanel3.SuspendLayout();
            SuspendLayout();
            // 
            // label3
            // 
            label3.BackColor = System.Drawing.Color.Transparent;
            label3.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            label3.Dock = System.Windows.Forms.DockStyle.Right;
            label3.ForeColor = System.Drawing.Color.FromArgb(68, 68, 68);
            label3.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            label3.Location = new System.Drawing.Point(755, 59);
            label3.Name = "label3";
            label3.Size = new System.Drawing.Size(3, 469);
            label3.TabIndex = 48;
            // 
            // pageHeader4
            // 
            pageHeader4.BackColor = System.Drawing.Color.Transparent;
            pageHeader4.Description = "Additional scripts to be executed before and/or after the synchronization script is run";
            pageHeader4.Dock = System.Windows.Forms.DockStyle.Top;
            pageHeader4.Location = new System.Drawing.Point(8, 8);
            pageHeader4.Name = "pageHeader4";
            pageHeader4.Padding = new System.Windows.Forms.Padding(4);
            pageHeader4.Size = new System.Drawing.Size(750, 50);
            pageHeader4.TabIndex = 3;
            // 
            // tlpBottomBar
            // 
            tlpBottomBar.AutoSize = true;
            tlpBottomBar.BackColor = System.Drawing.Color.Transparent;
            tlpBottomBar.ColumnCount = 9;
            tlpBottomBar.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 3F));
            tlpBottomBar.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            tlpBottomBar.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 26F));
            tlpBottomBar.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            tlpBottomBar.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            tlpBottomBar.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            tlpBottomBar.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            tlpBottomBar.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            tlpBottomBar.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 3F));
            tlpBottomBar.Controls.Add(btnCancel, 7, 1);
            tlpBottomBar.Controls.Add(btnFinish, 5, 1);
            tlpBottomBar.Controls.Add(btnSave, 1, 1);
            tlpBottomBar.Dock = System.Windows.Forms.DockStyle.Bottom;
            tlpBottomBar.Location = new System.Drawing.Point(0, 631);
            tlpBottomBar.Margin = new System.Windows.Forms.Padding(0);
            tlpBottomBar.Name = "tlpBottomBar";
            tlpBottomBar.Padding = new System.Windows.Forms.Padding(5);
            tlpBottomBar.RowCount = 3;
            tlpBottomBar.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            tlpBottomBar.RowStyles.Add(new System.Windows.Forms.RowStyle());
            tlpBottomBar.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 5F));
            tlpBottomBar.Size = new System.Drawing.Size(882, 50);
            tlpBottomBar.TabIndex = 201;
            // 
            // btnCancel
            // 
            btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            btnCancel.Location = new System.Drawing.Point(797, 15);
            btnCancel.Margin = new System.Windows.Forms.Padding(0, 0, 2, 0);
            btnCancel.Name = "btnCancel";
            btnCancel.ShowFocusRectangle = DevExpress.Utils.DefaultBoolean.True;
            btnCancel.Size = new System.Drawing.Size(75, 25);
            btnCancel.TabIndex = 6;
            btnCancel.Text = "Cancel";
            btnCancel.Click += new System.EventHandler(btnCancel_Click);
            // 
            // btnFinish
            // 
            btnFinish.Location = new System.Drawing.Point(712, 15);
            btnFinish.Margin = new System.Windows.Forms.Padding(0);
            btnFinish.Name = "btnFinish";
            btnFinish.ShowFocusRectangle = DevExpress.Utils.DefaultBoolean.True;
            btnFinish.Size = new System.Drawing.Size(75, 25);
            btnFinish.TabIndex = 5;
            btnFinish.Text = "Compare";
            btnFinish.Click += new System.EventHandler(btnFinish_Click);
            // 
            // btnSave
            // 
            btnSave.DropDownArrowStyle = DevExpress.XtraEditors.DropDownArrowStyle.SplitButton;
            btnSave.DropDownControl = pmSave;
            btnSave.Location = new System.Drawing.Point(10, 15);
            btnSave.Margin = new System.Windows.Forms.Padding(2, 0, 0, 0);
            btnSave.Name = "btnSave";
            btnSave.ShowFocusRectangle = DevExpress.Utils.DefaultBoolean.True;
            btnSave.Size = new System.Drawing.Size(75, 25);
            btnSave.TabIndex = 4;
            btnSave.Text = "Save";
            btnSave.Click += new System.EventHandler(btnSave_Click);
            // 
            // pmSave
            // 
            pmSave.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
                new DevExpress.XtraBars.LinkPersistInfo(barbtnSave),
                new DevExpress.XtraBars.LinkPersistInfo(barbtnSaveAs)});
            pmSave.Manager = barManagerSave;
            pmSave.Name = "pmSave";
            // 
            // barbtnSave
            // 
            barbtnSave.Caption = "Save";
            barbtnSave.Id = 0;
            barbtnSave.Name = "barbtnSave";
            barbtnSave.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(barbtnSave_ItemClick);
            // 
            // barbtnSaveAs
            // 
            barbtnSaveAs.Caption = "Save as";
            barbtnSaveAs.Id = 1;
            barbtnSaveAs.Name = "barbtnSaveAs";
            barbtnSaveAs.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(barbtnSaveAs_ItemClick);
            // 
            // barManagerSave
            // 
            barManagerSave.DockControls.Add(barDockControlTop);
            barManagerSave.DockControls.Add(barDockControlBottom);
            barManagerSave.DockControls.Add(barDockControlLeft);
            barManagerSave.DockControls.Add(barDockControlRight);
            barManagerSave.Form = this;
            barManagerSave.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
                barbtnSave,
                barbtnSaveAs});
            barManagerSave.MaxItemId = 2;
            // 
            // barDockControlTop
            // 
            barDockControlTop.CausesValidation = false;
            barDockControlTop.Dock = System.Windows.Forms.DockStyle.Top;
            barDockControlTop.Location = new System.Drawing.Point(0, 0);
            barDockControlTop.Manager = barManagerSave;
            barDockControlTop.Size = new System.Drawing.Size(882, 0);
            // 
            // barDockControlBottom
            // 
            barDockControlBottom.CausesValidation = false;
            barDockControlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            barDockControlBottom.Location = new System.Drawing.Point(0, 681);
            barDockControlBottom.Manager = barManagerSave;
            barDockControlBottom.Size = new System.Drawing.Size(882, 0);
            // 
            // barDockControlLeft
            // 
            barDockControlLeft.CausesValidation = false;
            barDockControlLeft.Dock = System.Windows.Forms.DockStyle.Left;
            barDockControlLeft.Location = new System.Drawing.Point(0, 0);
            barDockControlLeft.Manager = barManagerSave;
            barDockControlLeft.Size = new System.Drawing.Size(0, 681);
            // 
            // barDockControlRight
            // 
            barDockControlRight.CausesValidation = false;
            barDockControlRight.Dock = System.Windows.Forms.DockStyle.Right;
            barDockControlRight.Location = new System.Drawing.Point(882, 0);
            barDockControlRight.Manager = barManagerSave;
            barDockControlRight.Size = new System.Drawing.Size(0, 681);
            // 
            // frameProject
            // 
            frameProject.Controls.Add(pageDataSources);
            frameProject.Controls.Add(pageOptions);
            frameProject.Controls.Add(pagePackage);
            frameProject.Controls.Add(pageOptionsSSIS);
            frameProject.Controls.Add(pageSchemaMapping);
            frameProject.Controls.Add(pageObjectFilter);
            frameProject.Controls.Add(pageAdditionalScripts);
            frameProject.Controls.Add(pageDataSourcesSSIS);
            frameProject.Dock = System.Windows.Forms.DockStyle.Fill;
            frameProject.Location = new System.Drawing.Point(160, 3);
            frameProject.Margin = new System.Windows.Forms.Padding(7, 3, 3, 3);
            frameProject.Name = "frameProject";
            frameProject.Pages.AddRange(new DevExpress.XtraBars.Navigation.NavigationPageBase[] {
                pageDataSources,
                pageOptions,
                pagePackage,
                pageSchemaMapping,
                pageObjectFilter,
                pageAdditionalScripts,
                pageDataSourcesSSIS,
                pageOptionsSSIS});
            frameProject.SelectedPage = pageDataSources;
            frameProject.Size = new System.Drawing.Size(714, 625);
            frameProject.TabIndex = 1;
            frameProject.TabStop = false;
            frameProject.Text = "navigationFrame1";
            frameProject.TransitionAnimationProperties.FrameCount = 0;
            frameProject.TransitionAnimationProperties.FrameInterval = 0;
            frameProject.TransitionType = DevExpress.Utils.Animation.Transitions.Shape;
            // 
            // pageDataSources
            // 
            pageDataSources.Controls.Add(axConnectTo2DB1);
            pageDataSources.Controls.Add(headerDataSources);
            pageDataSources.Name = "pageDataSources";
            pageDataSources.Size = new System.Drawing.Size(714, 625);
            // 
            // axConnectTo2DB1
            // 
            axConnectTo2DB1.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            axConnectTo2DB1.Location = new System.Drawing.Point(0, 32);
            axConnectTo2DB1.Margin = new System.Windows.Forms.Padding(0);
            axConnectTo2DB1.Name = "axConnectTo2DB1";
            axConnectTo2DB1.Padding = new System.Windows.Forms.Padding(4);
            axConnectTo2DB1.Size = new System.Drawing.Size(723, 596);
            axConnectTo2DB1.TabIndex = 1;
            axConnectTo2DB1.ShowMetroMessageInfo += new AxConnectTo2DB.OnMetroMessageInfo(AxConnectTo2DB1_ShowMetroMessageInfo);
            axConnectTo2DB1.ShowMetroMessageQuestion += new AxConnectTo2DB.OnMetroMessageQuestion(AxConnectTo2DB1_ShowMetroMessageQuestion);
            // 
            // headerDataSources
            // 
            headerDataSources.BackColor = System.Drawing.Color.Transparent;
            headerDataSources.Description = "Select data source types and details";
            headerDataSources.Location = new System.Drawing.Point(0, 9);
            headerDataSources.Name = "headerDataSources";
            headerDataSources.Size = new System.Drawing.Size(694, 20);
            headerDataSources.TabIndex = 0;
            // 
            // pageOptions
            // 
            pageOptions.Controls.Add(projectOptions1);
            pageOptions.Controls.Add(tableLayoutPanel4);
            pageOptions.Name = "pageOptions";
            pageOptions.Size = new System.Drawing.Size(714, 625);
            // 
            // projectOptions1
            // 
            projectOptions1.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            projectOptions1.Location = new System.Drawing.Point(0, 0);
            projectOptions1.Margin = new System.Windows.Forms.Padding(0);
            projectOptions1.Name = "projectOptions1";
            projectOptions1.Options = null;
            projectOptions1.Padding = new System.Windows.Forms.Padding(0, 7, 0, 7);
            projectOptions1.Size = new System.Drawing.Size(712, 580);
            projectOptions1.TabIndex = 0;
            // 
            // tableLayoutPanel4
            // 
            tableLayoutPanel4.ColumnCount = 4;
            tableLayoutPanel4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            tableLayoutPanel4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            tableLayoutPanel4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            tableLayoutPanel4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            tableLayoutPanel4.Controls.Add(btnSelsaRenDefaultsOptions, 0, 0);
            tableLayoutPanel4.Controls.Add(btnMyDefaultsOptions, 1, 0);
            tableLayoutPanel4.Controls.Add(btnSaveAsMyDefaultsOptions, 3, 0);
            tableLayoutPanel4.Dock = System.Windows.Forms.DockStyle.Bottom;
            tableLayoutPanel4.Location = new System.Drawing.Point(0, 586);
            tableLayoutPanel4.Margin = new System.Windows.Forms.Padding(3, 3, 0, 3);
            tableLayoutPanel4.Name = "tableLayoutPanel4";
            tableLayoutPanel4.Padding = new System.Windows.Forms.Padding(10, 5, 2, 5);
            tableLayoutPanel4.RowCount = 1;
            tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            tableLayoutPanel4.Size = new System.Drawing.Size(714, 39);
            tableLayoutPanel4.TabIndex = 2;
            // 
            // btnSelsaRenDefaultsOptions
            // 
            btnSelsaRenDefaultsOptions.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            btnSelsaRenDefaultsOptions.ImageOptions.ImageIndex = 1;
            btnSelsaRenDefaultsOptions.ImageOptions.ImageToTextAlignment = DevExpress.XtraEditors.ImageAlignToText.LeftCenter;
            btnSelsaRenDefaultsOptions.ImageOptions.ImageToTextIndent = -2;
            btnSelsaRenDefaultsOptions.Location = new System.Drawing.Point(10, 7);
            btnSelsaRenDefaultsOptions.Margin = new System.Windows.Forms.Padding(0, 2, 0, 2);
            btnSelsaRenDefaultsOptions.Name = "btnSelsaRenDefaultsOptions";
            btnSelsaRenDefaultsOptions.ShowFocusRectangle = DevExpress.Utils.DefaultBoolean.False;
            btnSelsaRenDefaultsOptions.Size = new System.Drawing.Size(131, 25);
            btnSelsaRenDefaultsOptions.TabIndex = 1;
            btnSelsaRenDefaultsOptions.Text = "SelsaRen defaults";
            btnSelsaRenDefaultsOptions.Click += new System.EventHandler(btnSelsaRenDefaultsOptions_Click);
            // 
            // btnMyDefaultsOptions
            // 
            btnMyDefaultsOptions.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            btnMyDefaultsOptions.ImageOptions.ImageToTextAlignment = DevExpress.XtraEditors.ImageAlignToText.LeftCenter;
            btnMyDefaultsOptions.Location = new System.Drawing.Point(151, 7);
            btnMyDefaultsOptions.Margin = new System.Windows.Forms.Padding(10, 2, 0, 2);
            btnMyDefaultsOptions.Name = "btnMyDefaultsOptions";
            btnMyDefaultsOptions.ShowFocusRectangle = DevExpress.Utils.DefaultBoolean.False;
            btnMyDefaultsOptions.Size = new System.Drawing.Size(101, 25);
            btnMyDefaultsOptions.TabIndex = 2;
            btnMyDefaultsOptions.Text = "My defaults";
            btnMyDefaultsOptions.Click += new System.EventHandler(btnMyDefaultsOptions_Click);
            // 
            // btnSaveAsMyDefaultsOptions
            // 
            btnSaveAsMyDefaultsOptions.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            btnSaveAsMyDefaultsOptions.ImageOptions.ImageToTextAlignment = DevExpress.XtraEditors.ImageAlignToText.LeftCenter;
            btnSaveAsMyDefaultsOptions.Location = new System.Drawing.Point(570, 7);
            btnSaveAsMyDefaultsOptions.Margin = new System.Windows.Forms.Padding(0, 2, 0, 2);
            btnSaveAsMyDefaultsOptions.Name = "btnSaveAsMyDefaultsOptions";
            btnSaveAsMyDefaultsOptions.ShowFocusRectangle = DevExpress.Utils.DefaultBoolean.False;
            btnSaveAsMyDefaultsOptions.Size = new System.Drawing.Size(142, 25);
            btnSaveAsMyDefaultsOptions.TabIndex = 3;
            btnSaveAsMyDefaultsOptions.Text = "Save as my defaults";
            btnSaveAsMyDefaultsOptions.Click += new System.EventHandler(btnSaveAsMyDefaultsOptions_Click);
            // 
            // pagePackage
            // 
            pagePackage.Controls.Add(projectPackageOptions1);
            pagePackage.Controls.Add(tableLayoutPanel1);
            pagePackage.Name = "pagePackage";
            pagePackage.Size = new System.Drawing.Size(714, 625);
            // 
            // projectPackageOptions1
            // 
            projectPackageOptions1.Appearance.Options.UseFont = true;
            projectPackageOptions1.AutoScroll = true;
            projectPackageOptions1.Dock = System.Windows.Forms.DockStyle.Fill;
            projectPackageOptions1.Location = new System.Drawing.Point(0, 0);
            projectPackageOptions1.Name = "projectPackageOptions1";
            projectPackageOptions1.Options = null;
            projectPackageOptions1.Padding = new System.Windows.Forms.Padding(2, 0, 0, 0);
            projectPackageOptions1.Size = new System.Drawing.Size(714, 586);
            projectPackageOptions1.TabIndex = 0;
            // 
            // tableLayoutPanel1
            // 
            tableLayoutPanel1.ColumnCount = 4;
            tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            tableLayoutPanel1.Controls.Add(btnSelsaRenDefaultsOptionsP, 0, 0);
            tableLayoutPanel1.Controls.Add(btnMyDefaultsOptionsp, 1, 0);
            tableLayoutPanel1.Controls.Add(btnSaveAsMyDefaultsOptionsP, 3, 0);
            tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            tableLayoutPanel1.Location = new System.Drawing.Point(0, 586);
            tableLayoutPanel1.Margin = new System.Windows.Forms.Padding(3, 3, 0, 3);
            tableLayoutPanel1.Name = "tableLayoutPanel1";
            tableLayoutPanel1.Padding = new System.Windows.Forms.Padding(10, 5, 0, 5);
            tableLayoutPanel1.RowCount = 1;
            tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            tableLayoutPanel1.Size = new System.Drawing.Size(714, 39);
            tableLayoutPanel1.TabIndex = 3;
            // 
            // btnSelsaRenDefaultsOptionsP
            // 
            btnSelsaRenDefaultsOptionsP.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            btnSelsaRenDefaultsOptionsP.ImageOptions.ImageIndex = 1;
            btnSelsaRenDefaultsOptionsP.ImageOptions.ImageToTextAlignment = DevExpress.XtraEditors.ImageAlignToText.LeftCenter;
            btnSelsaRenDefaultsOptionsP.ImageOptions.ImageToTextIndent = -2;
            btnSelsaRenDefaultsOptionsP.Location = new System.Drawing.Point(10, 7);
            btnSelsaRenDefaultsOptionsP.Margin = new System.Windows.Forms.Padding(0, 2, 0, 2);
            btnSelsaRenDefaultsOptionsP.Name = "btnSelsaRenDefaultsOptionsP";
            btnSelsaRenDefaultsOptionsP.ShowFocusRectangle = DevExpress.Utils.DefaultBoolean.False;
            btnSelsaRenDefaultsOptionsP.Size = new System.Drawing.Size(131, 25);
            btnSelsaRenDefaultsOptionsP.TabIndex = 1;
            btnSelsaRenDefaultsOptionsP.Text = "SelsaRen defaults";
            btnSelsaRenDefaultsOptionsP.Click += new System.EventHandler(btnSelsaRenDefaultsPackage_Click);
            // 
            // btnMyDefaultsOptionsp
            // 
            btnMyDefaultsOptionsp.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            btnMyDefaultsOptionsp.ImageOptions.ImageToTextAlignment = DevExpress.XtraEditors.ImageAlignToText.LeftCenter;
            btnMyDefaultsOptionsp.Location = new System.Drawing.Point(151, 7);
            btnMyDefaultsOptionsp.Margin = new System.Windows.Forms.Padding(10, 2, 0, 2);
            btnMyDefaultsOptionsp.Name = "btnMyDefaultsOptionsp";
            btnMyDefaultsOptionsp.ShowFocusRectangle = DevExpress.Utils.DefaultBoolean.False;
            btnMyDefaultsOptionsp.Size = new System.Drawing.Size(101, 25);
            btnMyDefaultsOptionsp.TabIndex = 2;
            btnMyDefaultsOptionsp.Text = "My defaults";
            btnMyDefaultsOptionsp.Click += new System.EventHandler(btnMyDefaultsPackage_Click);
            // 
            // btnSaveAsMyDefaultsOptionsP
            // 
            btnSaveAsMyDefaultsOptionsP.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            btnSaveAsMyDefaultsOptionsP.ImageOptions.ImageToTextAlignment = DevExpress.XtraEditors.ImageAlignToText.LeftCenter;
            btnSaveAsMyDefaultsOptionsP.Location = new System.Drawing.Point(572, 7);
            btnSaveAsMyDefaultsOptionsP.Margin = new System.Windows.Forms.Padding(0, 2, 0, 2);
            btnSaveAsMyDefaultsOptionsP.Name = "btnSaveAsMyDefaultsOptionsP";
            btnSaveAsMyDefaultsOptionsP.ShowFocusRectangle = DevExpress.Utils.DefaultBoolean.False;
            btnSaveAsMyDefaultsOptionsP.Size = new System.Drawing.Size(142, 25);
            btnSaveAsMyDefaultsOptionsP.TabIndex = 3;
            btnSaveAsMyDefaultsOptionsP.Text = "Save as my defaults";
            btnSaveAsMyDefaultsOptionsP.Click += new System.EventHandler(btnSaveAsMyDefaultsPackage_Click);
            // 
            // pageOptionsSSIS
            // 
            pageOptionsSSIS.Controls.Add(tableLayoutPanel2);
            pageOptionsSSIS.Controls.Add(ssisOptions);
            pageOptionsSSIS.Name = "pageOptionsSSIS";
            pageOptionsSSIS.Size = new System.Drawing.Size(714, 625);
            // 
            // tableLayoutPanel2
            // 
            tableLayoutPanel2.ColumnCount = 4;
            tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            tableLayoutPanel2.Controls.Add(btnSelsaRenDefaultsSSIS, 0, 0);
            tableLayoutPanel2.Controls.Add(btnMyDefaultsSSIS, 1, 0);
            tableLayoutPanel2.Controls.Add(btnSaveAsMyDefaultsSSIS, 3, 0);
            tableLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Bottom;
            tableLayoutPanel2.Location = new System.Drawing.Point(0, 586);
            tableLayoutPanel2.Margin = new System.Windows.Forms.Padding(3, 3, 0, 3);
            tableLayoutPanel2.Name = "tableLayoutPanel2";
            tableLayoutPanel2.Padding = new System.Windows.Forms.Padding(6, 5, 0, 5);
            tableLayoutPanel2.RowCount = 1;
            tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            tableLayoutPanel2.Size = new System.Drawing.Size(714, 39);
            tableLayoutPanel2.TabIndex = 3;
            // 
            // btnSelsaRenDefaultsSSIS
            // 
            btnSelsaRenDefaultsSSIS.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            btnSelsaRenDefaultsSSIS.ImageOptions.ImageIndex = 1;
            btnSelsaRenDefaultsSSIS.ImageOptions.ImageToTextAlignment = DevExpress.XtraEditors.ImageAlignToText.LeftCenter;
            btnSelsaRenDefaultsSSIS.ImageOptions.ImageToTextIndent = -2;
            btnSelsaRenDefaultsSSIS.Location = new System.Drawing.Point(6, 7);
            btnSelsaRenDefaultsSSIS.Margin = new System.Windows.Forms.Padding(0, 2, 0, 2);
            btnSelsaRenDefaultsSSIS.Name = "btnSelsaRenDefaultsSSIS";
            btnSelsaRenDefaultsSSIS.ShowFocusRectangle = DevExpress.Utils.DefaultBoolean.False;
            btnSelsaRenDefaultsSSIS.Size = new System.Drawing.Size(131, 25);
            btnSelsaRenDefaultsSSIS.TabIndex = 3;
            btnSelsaRenDefaultsSSIS.Text = "SelsaRen defaults";
            btnSelsaRenDefaultsSSIS.Click += new System.EventHandler(btnSelsaRenDefaultsSSIS_Click);
            // 
            // btnMyDefaultsSSIS
            // 
            btnMyDefaultsSSIS.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            btnMyDefaultsSSIS.ImageOptions.ImageToTextAlignment = DevExpress.XtraEditors.ImageAlignToText.LeftCenter;
            btnMyDefaultsSSIS.Location = new System.Drawing.Point(147, 7);
            btnMyDefaultsSSIS.Margin = new System.Windows.Forms.Padding(10, 2, 0, 2);
            btnMyDefaultsSSIS.Name = "btnMyDefaultsSSIS";
            btnMyDefaultsSSIS.ShowFocusRectangle = DevExpress.Utils.DefaultBoolean.False;
            btnMyDefaultsSSIS.Size = new System.Drawing.Size(101, 25);
            btnMyDefaultsSSIS.TabIndex = 4;
            btnMyDefaultsSSIS.Text = "My defaults";
            btnMyDefaultsSSIS.Click += new System.EventHandler(btnMyDefaultsSSIS_Click_1);
            // 
            // btnSaveAsMyDefaultsSSIS
            // 
            btnSaveAsMyDefaultsSSIS.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            btnSaveAsMyDefaultsSSIS.ImageOptions.ImageToTextAlignment = DevExpress.XtraEditors.ImageAlignToText.LeftCenter;
            btnSaveAsMyDefaultsSSIS.Location = new System.Drawing.Point(570, 7);
            btnSaveAsMyDefaultsSSIS.Margin = new System.Windows.Forms.Padding(0, 2, 2, 2);
            btnSaveAsMyDefaultsSSIS.Name = "btnSaveAsMyDefaultsSSIS";
            btnSaveAsMyDefaultsSSIS.ShowFocusRectangle = DevExpress.Utils.DefaultBoolean.False;
            btnSaveAsMyDefaultsSSIS.Size = new System.Drawing.Size(142, 25);
            btnSaveAsMyDefaultsSSIS.TabIndex = 5;
            btnSaveAsMyDefaultsSSIS.Text = "Save as my defaults";
            btnSaveAsMyDefaultsSSIS.Click += new System.EventHandler(btnSaveAsMyDefaultsSSIS_Click);
            // 
            // ssisOptions
            // 
            ssisOptions.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            ssisOptions.Appearance.Options.UseFont = true;
            ssisOptions.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            ssisOptions.Location = new System.Drawing.Point(-6, 9);
            ssisOptions.Name = "ssisOptions";
            ssisOptions.Options = null;
            ssisOptions.Size = new System.Drawing.Size(718, 572);
            ssisOptions.TabIndex = 0;
            // 
            // pageSchemaMapping
            // 
            pageSchemaMapping.Controls.Add(axStructCompOwnersOptions1);
            pageSchemaMapping.Controls.Add(lblSchemaMapping);
            pageSchemaMapping.Name = "pageSchemaMapping";
            pageSchemaMapping.Size = new System.Drawing.Size(714, 625);
            // 
            // axStructCompOwnersOptions1
            // 
            axStructCompOwnersOptions1.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            axStructCompOwnersOptions1.Appearance.Options.UseFont = true;
            axStructCompOwnersOptions1.Location = new System.Drawing.Point(6, 37);
            axStructCompOwnersOptions1.Name = "axStructCompOwnersOptions1";
            axStructCompOwnersOptions1.Padding = new System.Windows.Forms.Padding(0, 0, 0, 3);
            axStructCompOwnersOptions1.Size = new System.Drawing.Size(708, 585);
            axStructCompOwnersOptions1.TabIndex = 1;
            // 
            // lblSchemaMapping
            // 
            lblSchemaMapping.AutoSize = true;
            lblSchemaMapping.Header = "Customize schema mapping";
            lblSchemaMapping.InfoDescription = resources.GetString("lblSchemaMapping.InfoDescription");
            lblSchemaMapping.InfoText = "Startup action";
            lblSchemaMapping.Location = new System.Drawing.Point(7, 12);
            lblSchemaMapping.MinimumSize = new System.Drawing.Size(10, 10);
            lblSchemaMapping.Name = "lblSchemaMapping";
            lblSchemaMapping.ShowInfoTip = false;
            lblSchemaMapping.Size = new System.Drawing.Size(215, 18);
            lblSchemaMapping.TabIndex = 0;
            lblSchemaMapping.TabStop = false;
            // 
            // pageObjectFilter
            // 
            pageObjectFilter.Controls.Add(tvObjects1);
            pageObjectFilter.Controls.Add(layoutControl1);
            pageObjectFilter.Controls.Add(frameObjects);
            pageObjectFilter.Controls.Add(pageHeader1);
            pageObjectFilter.Name = "pageObjectFilter";
            pageObjectFilter.Size = new System.Drawing.Size(714, 625);
            // 
            // tvObjects1
            // 
            tvObjects1.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            tvObjects1.Location = new System.Drawing.Point(6, 45);
            tvObjects1.Name = "tvObjects1";
            tvObjects1.Size = new System.Drawing.Size(214, 547);
            tvObjects1.TabIndex = 0;
            tvObjects1.AfterSelect += new DevExpress.XtraTreeList.NodeEventHandler(TvObjects1_AfterSelect);
            tvObjects1.BeforeSelect += new DevExpress.XtraTreeList.BeforeFocusNodeEventHandler(TvObjects1_BeforeSelect);
            // 
            // layoutControl1
            // 
            layoutControl1.AllowCustomization = false;
            layoutControl1.Controls.Add(axInfoTip1);
            layoutControl1.Controls.Add(btnExport);
            layoutControl1.Controls.Add(btnImport);
            layoutControl1.Controls.Add(textEdit1);
            layoutControl1.Dock = System.Windows.Forms.DockStyle.Bottom;
            layoutControl1.Location = new System.Drawing.Point(0, 598);
            layoutControl1.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
            layoutControl1.Name = "layoutControl1";
            layoutControl1.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(726, 266, 650, 400);
            layoutControl1.OptionsView.UseParentAutoScaleFactor = true;
            layoutControl1.Root = layoutControlGroup1;
            layoutControl1.Size = new System.Drawing.Size(714, 27);
            layoutControl1.TabIndex = 4;
            layoutControl1.Text = "layoutControl1";
            // 
            // axInfoTip1
            // 
            axInfoTip1.Location = new System.Drawing.Point(703, 7);
            axInfoTip1.Name = "axInfoTip1";
            axInfoTip1.Size = new System.Drawing.Size(10, 18);
            axInfoTip1.TabIndex = 7;
            axInfoTip1.TabStop = false;
            axInfoTip1.TooltipText = null;
            axInfoTip1.TooltipTitle = null;
            // 
            // btnExport
            // 
            btnExport.Location = new System.Drawing.Point(91, 1);
            btnExport.MinimumSize = new System.Drawing.Size(75, 25);
            btnExport.Name = "btnExport";
            btnExport.Size = new System.Drawing.Size(75, 25);
            btnExport.StyleController = layoutControl1;
            btnExport.TabIndex = 6;
            btnExport.Text = "Export";
            btnExport.Click += new System.EventHandler(BtnExport_Click);
            // 
            // btnImport
            // 
            btnImport.Location = new System.Drawing.Point(7, 1);
            btnImport.MinimumSize = new System.Drawing.Size(75, 25);
            btnImport.Name = "btnImport";
            btnImport.Size = new System.Drawing.Size(75, 25);
            btnImport.StyleController = layoutControl1;
            btnImport.TabIndex = 5;
            btnImport.Text = "Import";
            btnImport.Click += new System.EventHandler(BtnImport_Click);
            // 
            // textEdit1
            // 
            textEdit1.Location = new System.Drawing.Point(602, 5);
            textEdit1.MenuManager = barManagerSave;
            textEdit1.Name = "textEdit1";
            textEdit1.Properties.ReadOnly = true;
            textEdit1.Size = new System.Drawing.Size(94, 20);
            textEdit1.StyleController = layoutControl1;
            textEdit1.TabIndex = 4;
            // 
            // layoutControlGroup1
            // 
            layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            layoutControlGroup1.GroupBordersVisible = false;
            layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
                layoutControlItem1,
                emptySpaceItem3,
                layoutControlItem2,
                layoutControlItem3,
                layoutControlItem4,
                emptySpaceItem1});
            layoutControlGroup1.Name = "Root";
            layoutControlGroup1.Padding = new DevExpress.XtraLayout.Utils.Padding(4, 0, 0, 0);
            layoutControlGroup1.Size = new System.Drawing.Size(714, 27);
            layoutControlGroup1.Spacing = new DevExpress.XtraLayout.Utils.Padding(1, 0, 0, 0);
            layoutControlGroup1.TextVisible = false;
            // 
            // layoutControlItem1
            // 
            layoutControlItem1.Control = textEdit1;
            layoutControlItem1.Location = new System.Drawing.Point(537, 0);
            layoutControlItem1.Name = "layoutControlItem1";
            layoutControlItem1.Size = new System.Drawing.Size(156, 27);
            layoutControlItem1.Spacing = new DevExpress.XtraLayout.Utils.Padding(0, 0, 3, 0);
            layoutControlItem1.Text = "Bitwise set:";
            layoutControlItem1.TextSize = new System.Drawing.Size(55, 13);
            // 
            // emptySpaceItem3
            // 
            emptySpaceItem3.AllowHotTrack = false;
            emptySpaceItem3.Location = new System.Drawing.Point(163, 0);
            emptySpaceItem3.MinSize = new System.Drawing.Size(104, 20);
            emptySpaceItem3.Name = "emptySpaceItem3";
            emptySpaceItem3.Size = new System.Drawing.Size(374, 27);
            emptySpaceItem3.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            emptySpaceItem3.TextSize = new System.Drawing.Size(0, 0);
            // 
            // layoutControlItem2
            // 
            layoutControlItem2.Control = btnImport;
            layoutControlItem2.Location = new System.Drawing.Point(0, 0);
            layoutControlItem2.MaxSize = new System.Drawing.Size(79, 28);
            layoutControlItem2.MinSize = new System.Drawing.Size(79, 20);
            layoutControlItem2.Name = "layoutControlItem2";
            layoutControlItem2.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 2, 1, 1);
            layoutControlItem2.Size = new System.Drawing.Size(79, 27);
            layoutControlItem2.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            layoutControlItem2.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItem2.TextVisible = false;
            // 
            // layoutControlItem3
            // 
            layoutControlItem3.Control = btnExport;
            layoutControlItem3.Location = new System.Drawing.Point(84, 0);
            layoutControlItem3.MaxSize = new System.Drawing.Size(79, 28);
            layoutControlItem3.MinSize = new System.Drawing.Size(79, 20);
            layoutControlItem3.Name = "layoutControlItem3";
            layoutControlItem3.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 2, 1, 1);
            layoutControlItem3.Size = new System.Drawing.Size(79, 27);
            layoutControlItem3.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            layoutControlItem3.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItem3.TextVisible = false;
            // 
            // layoutControlItem4
            // 
            layoutControlItem4.Control = axInfoTip1;
            layoutControlItem4.Location = new System.Drawing.Point(693, 0);
            layoutControlItem4.MaxSize = new System.Drawing.Size(19, 0);
            layoutControlItem4.MinSize = new System.Drawing.Size(1, 25);
            layoutControlItem4.Name = "layoutControlItem4";
            layoutControlItem4.Size = new System.Drawing.Size(16, 27);
            layoutControlItem4.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            layoutControlItem4.Spacing = new DevExpress.XtraLayout.Utils.Padding(3, -1, 5, 0);
            layoutControlItem4.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItem4.TextVisible = false;
            // 
            // emptySpaceItem1
            // 
            emptySpaceItem1.AllowHotTrack = false;
            emptySpaceItem1.Location = new System.Drawing.Point(79, 0);
            emptySpaceItem1.MinSize = new System.Drawing.Size(5, 10);
            emptySpaceItem1.Name = "emptySpaceItem1";
            emptySpaceItem1.Size = new System.Drawing.Size(5, 27);
            emptySpaceItem1.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            emptySpaceItem1.TextSize = new System.Drawing.Size(0, 0);
            // 
            // frameObjects
            // 
            frameObjects.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            frameObjects.Controls.Add(pageObjects);
            frameObjects.Location = new System.Drawing.Point(220, 34);
            frameObjects.Name = "frameObjects";
            frameObjects.Pages.AddRange(new DevExpress.XtraBars.Navigation.NavigationPageBase[] {
                pageObjects});
            frameObjects.SelectedPage = pageObjects;
            frameObjects.Size = new System.Drawing.Size(494, 569);
            frameObjects.TabIndex = 3;
            frameObjects.Text = "navigationFrame1";
            frameObjects.TransitionAnimationProperties.FrameCount = 0;
            frameObjects.TransitionAnimationProperties.FrameInterval = 0;
            frameObjects.TransitionType = DevExpress.Utils.Animation.Transitions.Shape;
            // 
            // pageObjects
            // 
            pageObjects.BackgroundPadding = new System.Windows.Forms.Padding(8);
            pageObjects.Name = "pageObjects";
            pageObjects.Size = new System.Drawing.Size(494, 569);
            // 
            // pageHeader1
            // 
            pageHeader1.BackColor = System.Drawing.Color.Transparent;
            pageHeader1.Description = "Select object types or specific objects  to compare";
            pageHeader1.Location = new System.Drawing.Point(0, 9);
            pageHeader1.Name = "pageHeader1";
            pageHeader1.Size = new System.Drawing.Size(694, 27);
            pageHeader1.TabIndex = 1;
            // 
            // pageAdditionalScripts
            // 
            pageAdditionalScripts.Controls.Add(axPrePostProcessingScript1);
            pageAdditionalScripts.Name = "pageAdditionalScripts";
            pageAdditionalScripts.Size = new System.Drawing.Size(714, 625);
            // 
            // axPrePostProcessingScript1
            // 
            axPrePostProcessingScript1.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            axPrePostProcessingScript1.Location = new System.Drawing.Point(7, 8);
            axPrePostProcessingScript1.Margin = new System.Windows.Forms.Padding(0);
            axPrePostProcessingScript1.Name = "axPrePostProcessingScript1";
            axPrePostProcessingScript1.Size = new System.Drawing.Size(710, 634);
            axPrePostProcessingScript1.TabIndex = 0;
            // 
            // pageDataSourcesSSIS
            // 
            pageDataSourcesSSIS.Controls.Add(axConnectTo2Pkg1);
            pageDataSourcesSSIS.Controls.Add(headerDataSourcesSSIS);
            pageDataSourcesSSIS.Name = "pageDataSourcesSSIS";
            pageDataSourcesSSIS.Size = new System.Drawing.Size(714, 625);
            // 
            // axConnectTo2Pkg1
            // 
            axConnectTo2Pkg1.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            axConnectTo2Pkg1.Location = new System.Drawing.Point(0, 37);
            axConnectTo2Pkg1.Name = "axConnectTo2Pkg1";
            axConnectTo2Pkg1.Size = new System.Drawing.Size(661, 591);
            axConnectTo2Pkg1.TabIndex = 1;
            // 
            // headerDataSourcesSSIS
            // 
            headerDataSourcesSSIS.BackColor = System.Drawing.Color.Transparent;
            headerDataSourcesSSIS.Description = "Select package details";
            headerDataSourcesSSIS.Location = new System.Drawing.Point(0, 9);
            headerDataSourcesSSIS.Name = "headerDataSourcesSSIS";
            headerDataSourcesSSIS.Size = new System.Drawing.Size(694, 22);
            headerDataSourcesSSIS.TabIndex = 0;
            // 
            // axDbObjects1
            // 
            axDbObjects1.Appearance.Options.UseFont = true;
            axDbObjects1.IsSetChangedFromLastSave = false;
            axDbObjects1.Location = new System.Drawing.Point(3, 3);
            axDbObjects1.Name = "axDbObjects1";
            axDbObjects1.Size = new System.Drawing.Size(544, 649);
            axDbObjects1.TabIndex = 2;
            // 
            // navigationBar
            // 
            navigationBar.AllowItemSelection = true;
            navigationBar.Cursor = System.Windows.Forms.Cursors.Default;
            navigationBar.Dock = System.Windows.Forms.DockStyle.Fill;
            navigationBar.Elements.AddRange(new DevExpress.XtraBars.Navigation.AccordionControlElement[] {
                accordionControlElement1});
            navigationBar.ItemHeight = 12;
            navigationBar.Location = new System.Drawing.Point(10, 10);
            navigationBar.Margin = new System.Windows.Forms.Padding(10, 10, 0, 0);
            navigationBar.Name = "navigationBar";
            navigationBar.ScrollBarMode = DevExpress.XtraBars.Navigation.ScrollBarMode.Hidden;
            navigationBar.Size = new System.Drawing.Size(143, 621);
            navigationBar.TabIndex = 1;
            navigationBar.TabStop = false;
            navigationBar.Text = "accordionControl1";
            navigationBar.SelectedElementChanged += new DevExpress.XtraBars.Navigation.SelectedElementChangedEventHandler(accordionControl1_SelectedElementChanged);
            // 
            // accordionControlElement1
            // 
            accordionControlElement1.Elements.AddRange(new DevExpress.XtraBars.Navigation.AccordionControlElement[] {
                elDataSources,
                elOptions,
                elAdvancedOptions,
                elDataSourcesSSIS,
                elOptionsSSIS});
            accordionControlElement1.Expanded = true;
            accordionControlElement1.HeaderVisible = false;
            accordionControlElement1.Name = "accordionControlElement1";
            accordionControlElement1.Text = "Element1";
            // 
            // elDataSources
            // 
            elDataSources.Name = "elDataSources";
            elDataSources.Style = DevExpress.XtraBars.Navigation.ElementStyle.Item;
            elDataSources.Text = "Data sources";
            // 
            // elOptions
            // 
            elOptions.Name = "elOptions";
            elOptions.Style = DevExpress.XtraBars.Navigation.ElementStyle.Item;
            elOptions.Text = "Options";
            // 
            // elAdvancedOptions
            // 
            elAdvancedOptions.Elements.AddRange(new DevExpress.XtraBars.Navigation.AccordionControlElement[] {
                elSchemaMapping,
                elObjectFilter,
                elPackage,
                elAdditionalScripts});
            elAdvancedOptions.Expanded = true;
            elAdvancedOptions.Name = "elAdvancedOptions";
            elAdvancedOptions.Text = " Advanced options";
            // 
            // elSchemaMapping
            // 
            elSchemaMapping.Name = "elSchemaMapping";
            elSchemaMapping.Style = DevExpress.XtraBars.Navigation.ElementStyle.Item;
            elSchemaMapping.Text = "Schema mapping";
            // 
            // elObjectFilter
            // 
            elObjectFilter.Name = "elObjectFilter";
            elObjectFilter.Style = DevExpress.XtraBars.Navigation.ElementStyle.Item;
            elObjectFilter.Text = "Object filter";
            // 
            // elPackage
            // 
            elPackage.Name = "elPackage";
            elPackage.Style = DevExpress.XtraBars.Navigation.ElementStyle.Item;
            elPackage.Text = "Package";
            // 
            // elAdditionalScripts
            // 
            elAdditionalScripts.Name = "elAdditionalScripts";
            elAdditionalScripts.Style = DevExpress.XtraBars.Navigation.ElementStyle.Item;
            elAdditionalScripts.Text = "Additional scripts";
            // 
            // elDataSourcesSSIS
            // 
            elDataSourcesSSIS.Name = "elDataSourcesSSIS";
            elDataSourcesSSIS.Style = DevExpress.XtraBars.Navigation.ElementStyle.Item;
            elDataSourcesSSIS.Text = "Data sources";
            // 
            // elOptionsSSIS
            // 
            elOptionsSSIS.Name = "elOptionsSSIS";
            elOptionsSSIS.Style = DevExpress.XtraBars.Navigation.ElementStyle.Item;
            elOptionsSSIS.Text = "Options";
            // 
            // tableLayoutPanel3
            // 
            tableLayoutPanel3.ColumnCount = 2;
            tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 153F));
            tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            tableLayoutPanel3.Controls.Add(navigationBar, 0, 0);
            tableLayoutPanel3.Controls.Add(frameProject, 1, 0);
            tableLayoutPanel3.Dock = System.Windows.Forms.DockStyle.Fill;
            tableLayoutPanel3.Location = new System.Drawing.Point(0, 0);
            tableLayoutPanel3.Margin = new System.Windows.Forms.Padding(0);
            tableLayoutPanel3.Name = "tableLayoutPanel3";
            tableLayoutPanel3.Padding = new System.Windows.Forms.Padding(0, 0, 5, 0);
            tableLayoutPanel3.RowCount = 1;
            tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            tableLayoutPanel3.Size = new System.Drawing.Size(882, 631);
            tableLayoutPanel3.TabIndex = 202;
            // 
            // ComparisonWizard
            // 
            AcceptButton = btnFinish;
            AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            CancelButton = btnCancel;
            ClientSize = new System.Drawing.Size(950, 681);
            Controls.Add(tableLayoutPanel3);
            Controls.Add(tlpBottomBar);
            Controls.Add(barDockControlLeft);
            Controls.Add(barDockControlRight);
            Controls.Add(barDockControlBottom);
            Controls.Add(barDockControlTop);
            HelpButton = true;
            KeyPreview = true;
            Margin = new System.Windows.Forms.Padding(4);
            MaximizeBox = false;
            MinimizeBox = false;
            MinimumSize = new System.Drawing.Size(898, 720);
            Name = "ComparisonWizard";
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            Text = "ComparisonWizard";
            HelpButtonClicked += new System.ComponentModel.CancelEventHandler(ComparisonWizard_HelpButtonClicked);
            LocationChanged += new System.EventHandler(ComparisonWizard_LocationChanged);
            KeyUp += new System.Windows.Forms.KeyEventHandler(ComparisonWizard_KeyUp);
            tlpBottomBar.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)pmSave).EndInit();
            ((System.ComponentModel.ISupportInitialize)barManagerSave).EndInit();
            ((System.ComponentModel.ISupportInitialize)frameProject).EndInit();
            frameProject.ResumeLayout(false);
            pageDataSources.ResumeLayout(false);
            pageOptions.ResumeLayout(false);
            tableLayoutPanel4.ResumeLayout(false);
            pagePackage.ResumeLayout(false);
            tableLayoutPanel1.ResumeLayout(false);
            pageOptionsSSIS.ResumeLayout(false);
            tableLayoutPanel2.ResumeLayout(false);
            pageSchemaMapping.ResumeLayout(false);
            pageSchemaMapping.PerformLayout();
            pageObjectFilter.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)layoutControl1).EndInit();
            layoutControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)textEdit1.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlGroup1).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem1).EndInit();
            ((System.ComponentModel.ISupportInitialize)emptySpaceItem3).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem2).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem3).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem4).EndInit();
            ((System.ComponentModel.ISupportInitialize)emptySpaceItem1).EndInit();
            ((System.ComponentModel.ISupportInitialize)frameObjects).EndInit();
            frameObjects.ResumeLayout(false);
            pageAdditionalScripts.ResumeLayout(false);
            pageDataSourcesSSIS.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)navigationBar).EndInit();
            tableLayoutPanel3.ResumeLayout(false);
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion
    }
}
