/*
 * Runs the modal wizard that sets up a comparison project: data sources, comparison options,
 * package options, schema mapping, object filter and pre/post scripts in database mode, or package
 * connections and options in package mode. An accordion on the left selects which page of
 * frameProject is shown, and every change of selection first passes through BeforeNextTab, which
 * may connect to both data sources inside a progress dialog and reload users and object lists.
 * ShowWizard must run before the dialog appears: it backs up RootDiffProject, prepares the
 * temporary project TP through ProcessProjectStep and binds each options control to a part of
 * TP.Options. The flags needLogin, needReloadUsers, needPrepareToReload and compareOptionsChanged
 * carry state between pages and decide how much work the next step or Finish does. MakeFinish
 * writes everything back and sets DialogResult; if the form closes while CancelAction is still
 * true, CanClose restores the backup.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using System.Xml;
using SelsaRen.Common.BackupMetadata;
using SelsaRen.Common.Db;
using SelsaRen.Common.Logging;
using SelsaRen.Common.Scripting;
using SelsaRen.Common.SC;
using SelsaRen.Common.UI;
using SelsaRen.Common.UI.Forms;
using SelsaRen.Diff.Common;
using SelsaRen.Diff.Engine;
using SelsaRen.Diff.Engine.Datasources;
using SelsaRen.Diff.Engine.Db;
using SelsaRen.Diff.Engine.Helper;
using SelsaRen.Diff.Engine.Options;
using SelsaRen.Diff.Engine.SourceControls;
using SelsaRen.Diff.UI.Controls.Compare;
using SelsaRen.Diff.UI.Controls.Synchronize;
using SelsaRen.Diff.UI;
using SelsaRen.Diff.Properties;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Navigation;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;

namespace SelsaRen.Diff.UI.Forms
{
    [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope", Justification = "ax* objects are responsibility of Containers, they are destroyed automatically.")]
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "Well designed")]
    internal partial class ComparisonWizard : DevExpress.XtraEditors.XtraForm
    {
        #region Private constants, types, fields, properties
        /// <summary>
        /// Signature ReloadUsers uses with Invoke to run itself on the UI thread and hand its bool
        /// result back to a worker-thread caller.
        /// </summary>
        private delegate bool ReloadUsersDelegate(bool skipConnect);

        /// <summary>
        /// ShowWizard switches on this value: OpenProject loads a file, EditProject reprocesses the
        /// current project, Show changes nothing, and NewProject falls through to the default
        /// branch, which sets ActionType to Edit.
        /// </summary>
        public enum WizardAction { Show, NewProject, EditProject, OpenProject }

        /// <summary>
        /// Reads Commons.CurrentProject on every access instead of keeping a copy, so replacing the
        /// current project elsewhere changes what this returns.
        /// </summary>
        static private CoreProject CP { get { return Commons.CurrentProject; } }

        /// <summary>
        /// Reads Commons.TemporaryProject on every access; the wizard edits options, catalog and
        /// database info here, and Save and Finish persist from it.
        /// </summary>
        static private CoreProject TP { get { return Commons.TemporaryProject; } }

        /// <summary>
        /// The setter writes back to Commons.RootDiffProject, so the project ShowWizard opens or
        /// receives replaces the shared one for the whole application.
        /// </summary>
        static private DiffProject RootDiffProject { get { return Commons.RootDiffProject; } set { Commons.RootDiffProject = value; } }

        /// <summary>
        /// Compares the ActionType property chosen in ShowWizard against
        /// ProjectFactory.ActionTypes.New.
        /// </summary>
        private bool IsNewProject { get { return ActionType == ProjectFactory.ActionTypes.New; } }

        private bool IsEditProject { get { return ActionType == ProjectFactory.ActionTypes.Edit; } }

        /// <summary>
        /// While true, the next move to object filter, schema mapping or Finish/Save goes through
        /// the login step in BeforeNextTabInner; only a real connection (skipConnect false) clears
        /// it.
        /// </summary>
        private bool needLogin = true;

        /// <summary>
        /// Source database name taken after the connect control loads its options;
        /// BeforeNextTabInner and ReloadUsers compare the live name with it to decide whether the
        /// cached selections and owner filter still apply.
        /// </summary>
        private string oldDb1 = string.Empty;
        
        private string oldDb2 = string.Empty;

        /// <summary>
        /// When true, entering object filter or schema mapping calls ReloadUsers; a successful
        /// ReloadUsers clears it.
        /// </summary>
        private bool needReloadUsers = true;

        /// <summary>
        /// Stays true until MakeFinish completes; CanClose then restores the RootDiffProject backup
        /// only while this is still true.
        /// </summary>
        private bool CancelAction = true;

        private ProjectFactory.ActionTypes actiontype;
        /// <summary>
        /// Wrapper over actiontype. The parameterless ProcessProjectStep and the loadLastLogin test
        /// read the field directly, so both see whatever ShowWizard last assigned here.
        /// </summary>
        private ProjectFactory.ActionTypes ActionType 
        { 
            get
            {
                return actiontype;
            } 
            set
            {
                actiontype = value;
            }  
        }

        /// <summary>
        /// One AxObjectsByPatterns grid per object class. The key is object so OnReload can index
        /// it with a page Tag; a boxed SqlObjClass compares by value, so the boxed and unboxed keys
        /// match.
        /// </summary>
        private readonly Dictionary<object, AxObjectsByPatterns> SqlTypeToAxop = new Dictionary<object, AxObjectsByPatterns>();

        /// <summary>
        /// Cache of each class's checked-objects XML, read through GetCheckedAsXmlFor and refreshed
        /// from the grids in SaveAxopsAndUnload and from the project in FillSqlTypeToCheckedAsXml.
        /// </summary>
        private readonly Dictionary<SqlObjClass, string> SqlTypeToCheckedAsXml = new Dictionary<SqlObjClass, string>();

        /// <summary>
        /// Drives the Finish caption ("Compare" or "OK") and lets MakeFinish, for an edited
        /// project, skip recomparison while it is false; any object, check or connection change
        /// sets it.
        /// </summary>
        private bool compareOptionsChanged = false;

        /// <summary>
        /// Snapshot of database 1 info taken when the wizard is shown; LoginHasBeenChanged compares
        /// the live info against it.
        /// </summary>
        private readonly DiffSession storedDb1 = new DiffSession();

        private readonly DiffSession storedDb2 = new DiffSession();

        /// <summary>
        /// Non-null only while the connection progress dialog runs, so the BeforeNextTabInner catch
        /// blocks know whether there is a dialog to close.
        /// </summary>
        private DiffProgressForm progressBarFormForConnection;

        /// <summary>
        /// Holds the object-list reload progress dialog while ReloadObjectsByPatterns shows it;
        /// reset to null in that method's finally.
        /// </summary>
        private DiffProgressForm progressBarFormForReloading;

        /// <summary>
        /// Set by InitButtonBar; PACKAGE routes Finish and the page flow through the package
        /// connection control instead of the database one.
        /// </summary>
        private ComparisonMode m_mode;

        private bool FinishButtonClicked = false;

        /// <summary>
        /// The accordion element shown before the current change. It is null on the first selection
        /// and is used both to validate leaving a page and to restore the selection when validation
        /// fails.
        /// </summary>
        private AccordionControlElement m_currentlySelectedElement = null;

        /// <summary>
        /// When true, leaving Options or Schema mapping saves and unloads every grid so its objects
        /// load again; PrepareToReload clears it and cw_NeedReload sets it again.
        /// </summary>
        private bool needPrepareToReload = true;

        /// <summary>
        /// Whether RootDiffProject existed when the wizard opened; LoginHasBeenChanged treats a
        /// project that did not exist as always changed.
        /// </summary>
        private bool projectExistedOnWizardStart = false;

        /// <summary>
        /// Set at the start of MakeFinish, before any check that may return early.
        /// </summary>
        public bool makeFinishClicked = false;

        #endregion

        #region Constructors

        /// <summary>
        /// Designer-time instances stop after InitializeComponent; at run time the wizard starts in
        /// database mode.
        /// </summary>
        public ComparisonWizard()
        {
            InitializeComponent();

            if (DesignMode)
                return;

            ApplyUILanguage();
            InitFormInConstructor();
            InitButtonBar(ComparisonMode.DATABASE);
        }

        /// <summary>
        /// Same setup for a chosen mode. Package mode also fills the package connection control
        /// from TP.PackageProject, so TP must already hold a package project.
        /// </summary>
        public ComparisonWizard(ComparisonMode mode)
        {
            InitializeComponent();

            if (DesignMode)
                return;

            ApplyUILanguage();            
            InitFormInConstructor();
            InitButtonBar(mode);

            if (mode == ComparisonMode.PACKAGE)
            {
                LogHelper.LogSSIS();
                Logger.Info("Comparison wizard in package mode");
                axConnectTo2Pkg1.Fill(TP.PackageProject);
            }
        }
        #endregion

        #region Helper routines
        /// <summary>
        /// Returns the frameObjects page for a class, named after the class collection's caption.
        /// An existing page is reused only while SqlTypeToAxop has entries, and then just gets
        /// fresh captions. Otherwise a new page with an AxObjectsByPatterns grid is built, bound to
        /// the TP catalog collection, loaded with saved patterns unless the project is new, and
        /// wired so its changes reach cw_OptionsChanged.
        /// </summary>
        private DevExpress.XtraBars.Navigation.NavigationPage AddTabWithAxop(SqlObjClass cls)
        {
            string name = CP.Structure.CollectionByType(cls).Caption;

            // Pages are matched by Name, which is the caption, so two classes with the same
            // caption would share a page.
            NavigationPage page = (NavigationPage)frameObjects.Pages.FindFirst(delegate(NavigationPageBase p) { return p.Name == name; });
            if (page != null && SqlTypeToAxop.Count > 0)
            {
                SqlTypeToAxop[cls].SetCaptions();
                return page;
            }
            page = new NavigationPage();
            page.Name = name;
            // The Tag holds the class; OnReload reads it back to pick the grid for the selected
            // page.
            page.Tag = cls;

            AxObjectsByPatterns axop = new AxObjectsByPatterns();
            // Padding order is left, top, right, bottom, so the grid gets 10 pixels on every side
            // except the right.
            axop.LayoutGroupPadding = new DevExpress.XtraLayout.Utils.Padding(10, 0, 10, 10);
            axop.Parent = page;
            axop.Dock = DockStyle.Fill;
            axop.ObjectType = cls;

            // The frame and the page are brought to the front so the new grid draws over the tree
            // and header on the object-filter page.
            frameObjects.Pages.Add(page);
            frameObjects.BringToFront();         
            page.BringToFront();

            // Dictionary.Add throws on a duplicate key, so each class may get a grid only once
            // until the dictionary is cleared.
            SqlTypeToAxop.Add(cls, axop);
            // Binding to the TP catalog collection means checks made in this grid change the
            // temporary project directly.
            axop.Dict = TP.Catalog.CollectionByType(cls);

            if (!IsNewProject)
                axop.LoadOptions(RootDiffProject.ObjectPatterns);

            axop.SetCaptions();
            // Both the checked-count event and the options event end in cw_OptionsChanged, which
            // marks the project dirty only while the object filter or schema mapping page is
            // current.
            axop.CheckedObjectsChanged += Ax_ObjectsCountChanged;
            axop.OptionsChanged += cw_OptionsChanged;
            return page;
        }

        /// <summary>
        /// Fills Sql type to checked as xml
        /// </summary>
        private void FillSqlTypeToCheckedAsXml()
        {
            // Starts from an empty cache, then rereads every class in the TP catalog from
            // RootDiffProject, so entries for classes no longer in the catalog disappear.
            SqlTypeToCheckedAsXml.Clear();
            ICatalog catalog = TP.Catalog;

            foreach (SqlObjClass cls in catalog.CollectionsByObjectClass.Keys)
            {
                SqlTypeToCheckedAsXml[cls] = RootDiffProject.GetCheckedAsXml(cls);
            }
        }

        /// <summary>Returns checked as xml for sql type.</summary>
        /// <param name="sqlType">Type of the SQL.</param>
        /// <returns></returns>
        private string GetCheckedAsXmlFor(SqlObjClass sqlType)
        {
            string result;
            // A class that was never cached yields an empty string rather than null.
            return (SqlTypeToCheckedAsXml.TryGetValue(sqlType, out result) ? result : string.Empty);
        }

        /// <summary>
        /// Prepares TP and the connect control for the given action. The parameter hides the
        /// actiontype field, so every test in this method, the loadLastLogin one included, uses the
        /// value passed in. New resets options, owners, selections and grids to defaults; Open,
        /// Edit, LastUsed and Temp load them from the project, and LastUsed also restores the last
        /// session from GuiOptions.
        /// </summary>
        private void ProcessProjectStep(ProjectFactory.ActionTypes actiontype)
        {
            // For LastUsed, the last database connections stored by StoreLastCoreOptions are
            // restored. A CryptographicException while parsing one leaves that database's info as
            // it was and does not stop the other.
            if (actiontype == ProjectFactory.ActionTypes.LastUsed)
            {
                try
                {
                    if (!string.IsNullOrEmpty(GuiOptions.Instance.LastDbInfo1))
                    {
                        TP.Database1.ParseDatabaseInfoXml(GuiOptions.Instance.LastDbInfo1);
                    }
                }
                catch (System.Security.Cryptography.CryptographicException){}
                try
                {
                    if (!string.IsNullOrEmpty(GuiOptions.Instance.LastDbInfo2))
                    {
                        TP.Database2.ParseDatabaseInfoXml(GuiOptions.Instance.LastDbInfo2);
                    }
                }
                catch (System.Security.Cryptography.CryptographicException){}
            }

            // Marks whether the project existed when the wizard opened, before the connect control
            // reads it.
            RootDiffProject.IsExists = projectExistedOnWizardStart;
            using (new WaitingOperation(this))
            {
                // For a project that did not exist yet, TP's load flags and per-class CompareAll
                // values are copied into CP so both start from the same choices.
                if (!projectExistedOnWizardStart)
                {
                    CP.Options.Load.AsXml = TP.Options.Load.AsXml;
                    foreach (SqlObjClass sqlType in TP.Catalog.CollectionsByObjectClass.Keys)
                    {
                        CP.Catalog.CollectionByType(sqlType).CompareAll = TP.Catalog.CollectionByType(sqlType).CompareAll;
                    }
                }

                // LastUsed reuses the last login only when the project exists or core options were
                // saved before.
                bool loadLastLogin = (actiontype == ProjectFactory.ActionTypes.LastUsed &&
                                      (RootDiffProject.IsExists || !string.IsNullOrEmpty(GuiOptions.Instance.LastCoreOptions)));

                // Only Open, Temp or that LastUsed case load stored connection details; any other
                // action passes false.
                axConnectTo2DB1.LoadOptions(actiontype == ProjectFactory.ActionTypes.Open || loadLastLogin || actiontype == ProjectFactory.ActionTypes.Temp);

                // The names are read after LoadOptions so they reflect the loaded connections.
                oldDb1 = axConnectTo2DB1.SourceDataSource.Session.DatabaseName;
                oldDb2 = axConnectTo2DB1.DestinationDataSource.Session.DatabaseName;
            }

            switch (actiontype)
            {
                case ProjectFactory.ActionTypes.New:
                    {
                        // A fresh SynchronizationWizardOptions only supplies default AutoRecompare
                        // and output action values.
                        SynchronizationWizardOptions sOptions = new SynchronizationWizardOptions();

                        RootDiffProject.SynchronizationWizardOptions.AutoRecompare = sOptions.AutoRecompare;
                        RootDiffProject.SynchronizationWizardOptions.CurrentOutputAction = sOptions.CurrentOutputAction;
                        RootDiffProject.SynchronizationWizardOptions.SetDefaultSyncScriptPath();
                        axStructCompOwnersOptions1.LoadDefaultOptions();
                        TP.Structure.OwnersFilter.Filter.Clear();
                        TP.Structure.OwnersMap.OwnersMap.Clear();
                        Commons.TemporaryProjectOptions.SetDefaults();

                        TP.Structure.OwnersMap.OwnersMap.Clear();
                        TP.MapDbTypeToFileName1.InitFrom(Options.MapDbTypeToFileName);
                        TP.MapDbTypeToFileName2.InitFrom(Options.MapDbTypeToFileName);
                        // The temporary project's options become a copy of Options.DefaultOptions,
                        // made by round-tripping through XML.
                        TP.Options.OptionsFromXml(Options.DefaultOptions.OptionsToXml());
                        DbObjectsLoadDefaultOptions();
                        RootDiffProject.ClearObjectsSelection();
                        // Grids already created this session are reset too, otherwise they would
                        // keep the previous project's patterns.
                        foreach (AxObjectsByPatterns axop in SqlTypeToAxop.Values)
                        {
                            axop.LoadDefaultOptions();
                        }
                        break;
                    }
                case ProjectFactory.ActionTypes.Open:
                case ProjectFactory.ActionTypes.Edit:
                case ProjectFactory.ActionTypes.LastUsed:
                case ProjectFactory.ActionTypes.Temp:
                    {
                        if (actiontype == ProjectFactory.ActionTypes.LastUsed)
                        {
                            // Any failure while restoring the last filters, patterns, selection or
                            // script path is ignored, and ApplyUseFilters still runs with what did
                            // load.
                            try
                            {
                                RootDiffProject.UsingFiltersAsXml = GuiOptions.Instance.StructureUsingFilters;
                                RootDiffProject.ObjectPatterns.InnerXml = GuiOptions.Instance.LastObjectPatterns;
                                RootDiffProject.SetObjectSelection(GuiOptions.Instance.LastObjectSelection);
                                RootDiffProject.SynchronizationWizardOptions.ScriptPath = GuiOptions.Instance.LastUsedScriptPath;
                            }
                            catch {}

                            RootDiffProject.ApplyUseFilters(TP);
                            TP.MapDbTypeToFileName1.InitFrom(Options.MapDbTypeToFileName);
                            TP.MapDbTypeToFileName2.InitFrom(Options.MapDbTypeToFileName);
                        }
                        // Captions are adjusted before DbObjectsLoadOptions, because that method
                        // rebuilds the tree from those captions.
                        ApplySql2005();
                        DbObjectsLoadOptions(false, false);
                        break;
                    }
            }

            // Open, New and Temp refresh the checked-objects cache and unload all grids; Edit and
            // LastUsed keep what is already loaded.
            if (actiontype != ProjectFactory.ActionTypes.LastUsed && actiontype != ProjectFactory.ActionTypes.Edit)
            {
                FillSqlTypeToCheckedAsXml();
                ResetObjectsLoaded();
            }
            needLogin = true;

            // Every action except Edit counts as changed, so Finish reads "Compare" and MakeFinish
            // takes the full path.
            if (actiontype != ProjectFactory.ActionTypes.Edit)
            {
                compareOptionsChanged = true;
            }
                
        }

        /// <summary>
        /// Shows the connect control's question through MetroMessage with Yes, No and Cancel
        /// buttons and returns the user's answer.
        /// </summary>
        private DialogResult AxConnectTo2DB1_ShowMetroMessageQuestion(IWin32Window owner, string question, MessageBoxButtons buttons)
        {
            return MetroMessage.Question(owner, question,MessageBoxButtons.YesNoCancel);
        }

        /// <summary>
        /// Shows the connect control's information message through MetroMessage with this form as
        /// owner.
        /// </summary>
        private void AxConnectTo2DB1_ShowMetroMessageInfo(IWin32Window owner, string infoMessage)
        {
            MetroMessage.Info(owner, infoMessage);
        }

        /// <summary>
        /// Variant used when ShowWizard receives a DiffProject. It reads the actiontype field,
        /// applies no defaults, always loads object options from the project and leaves
        /// compareOptionsChanged alone.
        /// </summary>
        private void ProcessProjectStep()
        {
            RootDiffProject.IsExists = projectExistedOnWizardStart;
            using (new WaitingOperation(this))
            {
                if (!projectExistedOnWizardStart)
                {
                    CP.Options.Load.AsXml = TP.Options.Load.AsXml;
                    foreach (SqlObjClass sqlType in TP.Catalog.CollectionsByObjectClass.Keys)
                    {
                        CP.Catalog.CollectionByType(sqlType).CompareAll = TP.Catalog.CollectionByType(sqlType).CompareAll;
                    }
                }

                bool loadLastLogin = (actiontype == ProjectFactory.ActionTypes.LastUsed &&
                                      (RootDiffProject.IsExists || !string.IsNullOrEmpty(GuiOptions.Instance.LastCoreOptions)));

                axConnectTo2DB1.LoadOptions(actiontype == ProjectFactory.ActionTypes.Open || loadLastLogin || actiontype == ProjectFactory.ActionTypes.Temp);

                oldDb1 = axConnectTo2DB1.SourceDataSource.Session.DatabaseName;
                oldDb2 = axConnectTo2DB1.DestinationDataSource.Session.DatabaseName;
            }
            
            ApplySql2005();
            DbObjectsLoadOptions(false, false);
            
            if (actiontype != ProjectFactory.ActionTypes.LastUsed && actiontype != ProjectFactory.ActionTypes.Edit)
            {
                FillSqlTypeToCheckedAsXml();
                ResetObjectsLoaded();
            }
            needLogin = true;
        }

        /// <summary>
        /// Database mode shows the seven database elements and hides the two package ones; package
        /// mode shows only elDataSourcesSSIS and elOptionsSSIS.
        /// </summary>
        private void InitButtonBar(ComparisonMode mode)
        {
            m_mode = mode;

            bool database = m_mode == ComparisonMode.DATABASE;

            elDataSources.Visible = database;
            elOptions.Visible = database;
            elAdvancedOptions.Visible = database;
            elPackage.Visible = database;
            elSchemaMapping.Visible = database;
            elObjectFilter.Visible = database;
            elAdditionalScripts.Visible = database;

            elDataSourcesSSIS.Visible = !database;
            elOptionsSSIS.Visible = !database;
        }
        #endregion

        #region Initialization

        private void InitFormInConstructor()
        {
            // The designed size becomes the minimum, so the pages cannot be squeezed below their
            // layout.
            if (!DesignMode)
                MinimumSize = Size;
            // The tree's selection icons come from the shared 16-pixel image list, whose indexes
            // SetupTree and TreeAddObjectType use.
            tvObjects1.TreeView.SelectImageList = ImageHelper.Instance.ImageList16;
            barbtnSave.ImageOptions.Image = ImageHelper.Instance[ImageHelper.Png16.SAVE];
            barbtnSaveAs.ImageOptions.Image = ImageHelper.Instance[ImageHelper.Png16.SAVE_AS];
        }

        /// <summary>
        /// Returns false to cancel an accordion move. Without the Pro edition, the Package and
        /// Additional scripts pages show an edition notice and stay closed. Any other move runs
        /// BeforeNextTab with skipConnect false, so a move to object filter or schema mapping may
        /// connect to both data sources.
        /// </summary>
        private bool ButtonBar_ValidateCurrentPage(AccordionControlElement tabPage, AccordionControlElement newTabPage)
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

            bool ok = true;
            using (new WaitingOperation(this))
            {
                ok = BeforeNextTab(tabPage, newTabPage, false);
            }
            return ok;
        }

        #endregion

        #region Event handlers
        /// <summary>
        /// Replaces designer text with localized strings and gives the three default-button bars
        /// (options, package, package-mode options) the same three images.
        /// </summary>
        protected void ApplyUILanguage()
        {
            lblSchemaMapping.InfoDescription = ControlStrings.SchemaMappingDesc;
            lblSchemaMapping.InfoText = "";
            elDataSources.Text = GuiStrings.DataSources;
            elOptions.Text = GuiStrings.Options;
            elSchemaMapping.Text = SelsaRen.Diff.Properties.strings.SchemaMapping;
            elObjectFilter.Text = GuiStrings.ObjectFilter;

            btnSave.Text = GuiStrings.Save;
            btnFinish.Text = GuiStrings.Compare;
            btnCancel.Text = GuiStrings.Cancel;
            btnSelsaRenDefaultsOptions.ImageOptions.Image = btnSelsaRenDefaultsOptionsP.ImageOptions.Image = btnSelsaRenDefaultsSSIS.ImageOptions.Image = ImageHelper.Instance[ImageHelper.Png16.SETUP_DEFAULTS];
            btnSaveAsMyDefaultsOptions.ImageOptions.Image = btnSaveAsMyDefaultsOptionsP.ImageOptions.Image = btnSaveAsMyDefaultsSSIS.ImageOptions.Image = ImageHelper.Instance[ImageHelper.Png16.SAVE];
            btnMyDefaultsOptions.ImageOptions.Image = btnMyDefaultsOptionsp.ImageOptions.Image = btnMyDefaultsSSIS.ImageOptions.Image = ImageHelper.Instance[ImageHelper.Png16.USER_SETTINGS];

            btnImport.ImageOptions.Image = Icons.Import.Small();
            btnExport.ImageOptions.Image = Icons.Export.Small();

            axInfoTip1.TooltipText = GuiStrings.BitwiseSetDesc;

            // A dedicated controller with ScaleIcons off keeps the save popup's icons at their own
            // size.
            var controller = new BarAndDockingController();
            controller.PropertiesBar.ScaleIcons = false;
            barManagerSave.Controller = controller;
        }
        #endregion

        /// <summary>
        /// Passes an empty path, so calling it with OpenProject throws the ArgumentException in the
        /// main overload.
        /// </summary>
        public DialogResult ShowWizard(Form owner, WizardAction wizardAction)
        {
            return ShowWizard(owner, wizardAction, string.Empty);
        }

        /// <summary>
        /// Opens the wizard on an already loaded project. The incoming project's ProfileAsXml is
        /// read before DiffProject.Backup and written back after it, so the profile survives the
        /// backup even when both refer to the same object. The project then becomes RootDiffProject
        /// and its IsExists overrides the value taken from the old root.
        /// </summary>
        internal DialogResult ShowWizard(Form owner, DiffProject project)
        {            
            RootDiffProject.SetProjectSource(CP);
            string oldP = project.ProfileAsXml;
            DiffProject.Backup(RootDiffProject);
            project.ProfileAsXml = oldP;

            needLogin = true;
            projectExistedOnWizardStart = RootDiffProject.IsExists;
            RootDiffProject = project;
            projectExistedOnWizardStart = RootDiffProject.IsExists;
            
            ProcessProjectStep();
            SetOwnerMappingText();
            CancelAction = true;
            SetCaption();
            CheckInterface();
            Commons.InCw = true;
            // Snapshots are taken after ProcessProjectStep, so LoginHasBeenChanged detects only
            // edits made inside the wizard.
            storedDb1.Clone(TP.Database1.DatabaseInfo);
            storedDb2.Clone(TP.Database2.DatabaseInfo);

            // Each options control is bound to its part of TP.Options before Init and LoadOptions
            // read from it.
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
            // A temporary project is shown once: the flag is cleared, the project marked dirty so
            // it must be saved, and its file deleted, ignoring any failure to delete.
            if (Startup.IsTempProject)
            {
                Startup.IsTempProject = false;
                RootDiffProject.IsDirty = true;
                if (!string.IsNullOrEmpty(RootDiffProject.FileName))
                {
                    try
                    {
                        File.Delete(RootDiffProject.FileName);
                    }
                    catch
                    {
                    }
                }
            }

            // When the wizard is to be skipped, MakeFinish runs without showing the form, and the
            // project is marked new with no file name so a later save asks for one.
            if (Startup.NoComparisonWizard)
            {
                Startup.NoComparisonWizard = false;
                MakeFinish();
                RootDiffProject.IsNew = true;
                RootDiffProject.FileName = string.Empty;
                return DialogResult.OK;
            }
            
            owner.BringToFront();

            return base.ShowDialog(owner);
        }

        /// <summary>
        /// Main entry point. Project setup runs under a waiting cursor on the owner form; then the
        /// options controls are bound and loaded from TP, and the dialog is shown unless a
        /// temporary or skipped-wizard start applies.
        /// </summary>
        public DialogResult ShowWizard(Form owner, WizardAction wizardAction, string filePath)
        {            
            using (new WaitingOperation(owner))
            {                
                RootDiffProject.SetProjectSource(CP);
                // The backup lets CanClose restore RootDiffProject if the wizard is cancelled.
                DiffProject.Backup(RootDiffProject);
                needLogin = true;
                projectExistedOnWizardStart = RootDiffProject.IsExists;
                switch (wizardAction)
                {
                    case WizardAction.OpenProject:
                        {
                            // Opening requires a path; a missing one throws instead of returning
                            // Cancel.
                            if (string.IsNullOrEmpty(filePath)) throw new ArgumentException(GuiStrings.FilePathShouldBeSpecified);
                            ActionType = ProjectFactory.ActionTypes.Open;

                            DiffProject newProject;
                            try
                            {
                                newProject = (DiffProject)new ProjectFactory().OpenProjectFromFile(filePath);
                            }
                            catch (ApplicationException e)
                            {
                                MetroMessage.Exception(this, e);
                                DiffProject.Unbackup(RootDiffProject);
                                return DialogResult.Cancel;
                            }
                            RootDiffProject = newProject;
                            projectExistedOnWizardStart = RootDiffProject.IsExists;
                            ProcessProjectStep(ActionType);
                            SetOwnerMappingText();

                            
                            // A freshly opened project starts clean and not new, whatever
                            // ProcessProjectStep flagged while loading it.
                            RootDiffProject.IsDirty = false;
                            RootDiffProject.IsNew = false;
                            break;   
                        }
                    case WizardAction.EditProject:
                        {
                            // The dirty flag is saved and restored because ProcessProjectStep can
                            // set it while reloading, which would otherwise flag an unchanged
                            // project.
                            bool changed = RootDiffProject.IsDirty;
                            ActionType = ProjectFactory.ActionTypes.Edit;        
                            ProcessProjectStep(ActionType);
                            SetOwnerMappingText();                  
                            RootDiffProject.IsDirty = changed;
                            break;
                        }
                    case WizardAction.Show:
                        break;
                    // Reached by NewProject, which sets ActionType to Edit and skips
                    // ProcessProjectStep.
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
            // Tells the rest of the application that the comparison wizard is active;
            // OnFormClosing sets the same flag.
            Commons.InCw = true;
            storedDb1.Clone(TP.Database1.DatabaseInfo);
            storedDb2.Clone(TP.Database2.DatabaseInfo);
            if (Startup.IsTempProject)
            {
                Startup.IsTempProject = false;
                RootDiffProject.IsDirty = true;
                if (!string.IsNullOrEmpty(RootDiffProject.FileName))
                {
                    try
                    {
                        File.Delete(RootDiffProject.FileName);
                    }
                    catch
                    {
                    }
                }
            }

            // Unlike the DiffProject overload, this path clears needLogin before MakeFinish, so
            // the login step in BeforeNextTabInner does not run.
            if (Startup.NoComparisonWizard)
            {
                Startup.NoComparisonWizard = false;
                needLogin = false;
                MakeFinish();
                RootDiffProject.IsNew = true;
                RootDiffProject.FileName = string.Empty;
                return DialogResult.OK;
            }
            
            return base.ShowDialog(owner);
        }

        /// <summary>
        /// Attached in OnLoad to the options and connect controls. All grids and their pages are
        /// discarded so they are rebuilt for the new settings when a tree node is next selected,
        /// and the next page move reconnects.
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
        /// Adds one class node under a group node, using the same icon for its three image slots.
        /// Its Tag holds the class, which FindNode, TvObjects1_AfterSelect and the bitwise sum rely
        /// on.
        /// </summary>
        private void TreeAddObjectType(TreeListNode tn, SqlObjClass cls)
        {
            ICatalog catalog = TP.Structure;
            int iconInx = GridSource.GetTypeIcon(cls);
            TreeListNode node = tvObjects1.TreeView.AppendNode(new object[] { catalog.CollectionByType(cls).Caption }, tn.Id, iconInx, iconInx, iconInx);
            node.Tag = cls;
        }

        /// <summary>
        /// Rebuilds the three-level object tree: "All objects" at level 0, the Common and Other
        /// groups at level 1, and one node per class at level 2. The focused class is remembered
        /// and selected again afterwards. Select handlers are detached during the rebuild so adding
        /// nodes does not create grids or start reloads.
        /// </summary>
        private void SetupTree()
        {
            //save the currently selected framepage tag
            object tag = null;
            if (tvObjects1.TreeView.FocusedNode != null)
            {
                tag = tvObjects1.TreeView.FocusedNode.Tag;
            }
            try
            {                
                tvObjects1.BeforeSelect -= TvObjects1_BeforeSelect;
                tvObjects1.AfterSelect -= TvObjects1_AfterSelect;

                // BeginUpdate and BeginUnboundLoad batch the additions into one repaint; the
                // finally block ends both even if adding a node throws.
                tvObjects1.TreeView.BeginUpdate();
                tvObjects1.TreeView.Nodes.Clear();
                tvObjects1.TreeView.BeginUnboundLoad();
                TreeListNode root = tvObjects1.TreeView.AppendNode(new object[] { "All objects" }, null);
                // An index of -1 shows the root without an icon.
                root.ImageIndex = root.SelectImageIndex = -1;

                TreeListNode tn = tvObjects1.TreeView.AppendNode(new object[] { ControlStrings.Common }, root);
                tn.ImageIndex = tn.SelectImageIndex = 65;

                // The Common group is selected while handlers are detached, so no grid is created
                // for it.
                tvObjects1.TreeView.SelectNode(tn);

                //Common
                TreeAddObjectType(tn, SqlObjClass.Table);
                TreeAddObjectType(tn, SqlObjClass.StoredProcedure);
                TreeAddObjectType(tn, SqlObjClass.Udf);
                TreeAddObjectType(tn, SqlObjClass.View);
                TreeAddObjectType(tn, SqlObjClass.Trigger);
                TreeAddObjectType(tn, SqlObjClass.User);
                TreeAddObjectType(tn, SqlObjClass.Role);
                TreeAddObjectType(tn, SqlObjClass.Index);
                TreeAddObjectType(tn, SqlObjClass.DbRole);
                TreeAddObjectType(tn, SqlObjClass.Default);
                TreeAddObjectType(tn, SqlObjClass.Schema);
                tn.ExpandAll();

                //Other
                tn = tvObjects1.TreeView.AppendNode(new object[] { ControlStrings.Other }, root);
                tn.ImageIndex = tn.SelectImageIndex = 65;
                TreeAddObjectType(tn, SqlObjClass.Assembly);
                TreeAddObjectType(tn, SqlObjClass.Db);
                TreeAddObjectType(tn, SqlObjClass.DbUser);
                TreeAddObjectType(tn, SqlObjClass.FullText);
                TreeAddObjectType(tn, SqlObjClass.FullTextCatalog);
                TreeAddObjectType(tn, SqlObjClass.FileGroup);
                TreeAddObjectType(tn, SqlObjClass.File);
                TreeAddObjectType(tn, SqlObjClass.EventNotification);
                TreeAddObjectType(tn, SqlObjClass.SpecificEncrMat);
                TreeAddObjectType(tn, SqlObjClass.PlanGuide);
                TreeAddObjectType(tn, SqlObjClass.PartitionFunction);
                TreeAddObjectType(tn, SqlObjClass.PartitionScheme);
                TreeAddObjectType(tn, SqlObjClass.ServiceMaster);
                TreeAddObjectType(tn, SqlObjClass.Service);
                TreeAddObjectType(tn, SqlObjClass.Broker);
                TreeAddObjectType(tn, SqlObjClass.Contract);
                TreeAddObjectType(tn, SqlObjClass.Queue);
                TreeAddObjectType(tn, SqlObjClass.Link);
                TreeAddObjectType(tn, SqlObjClass.Security);
                TreeAddObjectType(tn, SqlObjClass.Route);
                tn.ExpandAll();
            }
            finally
            {
                // Handlers go back on only after the tree is complete. Checks are then copied from
                // axDbObjects1 and the bitwise field recomputed, so the tree and the sum match the
                // saved selection.
                tvObjects1.TreeView.EndUpdate();
                tvObjects1.TreeView.EndUnboundLoad();
                ((Control)tvObjects1).Refresh();
                tvObjects1.BeforeSelect += TvObjects1_BeforeSelect;
                tvObjects1.AfterSelect += TvObjects1_AfterSelect;                
                tvObjects1.TreeView.Nodes.FirstNode.Expand();
                SetNodeChecks();
                tvObjects1.TreeviewCheckChanged += TvObjects1_TreeviewCheckChanged;
                SetBitwiseSet();
            }
            // If the previously focused class still has a node, it is selected again and the
            // method returns; otherwise AfterSelect is called by hand for whatever node is
            // focused.
            if (tag is SqlObjClass)
            {
                TreeListNode node = FindNode(tvObjects1.TreeView.Nodes, (SqlObjClass)tag);
                if (node != null)
                {
                    tvObjects1.TreeView.SelectNode(node);

                    return;
                }
            }
            TvObjects1_AfterSelect(this, new NodeEventArgs(tvObjects1.TreeView.FocusedNode));
        }

        /// <summary>
        /// Sets each class node's check from axDbObjects1 by turning its caption into a
        /// SqlObjClass: spaces are removed, the last character dropped, and the rest parsed
        /// ignoring case. For example "Stored Procedures" becomes "StoredProcedures", then
        /// "StoredProcedure", which parses. Captions containing "Assemb" map straight to Assembly,
        /// and a caption that does not parse keeps its current check. Group and root states then
        /// follow from their children.
        /// </summary>
        private void SetNodeChecks()
        {
            foreach (TreeListNode node in tvObjects1.TreeView.Nodes[0].Nodes)
            {
                if (node.HasChildren)
                {
                    foreach (TreeListNode node1 in node.Nodes)
                    {
                        string str = node1.GetDisplayText(0).Replace(" ", string.Empty);
                        str = str.Remove(str.Length - 1);

                        SqlObjClass cls;
                        if (str.Contains("Assemb"))
                        {
                            cls = SqlObjClass.Assembly;
                        }
                        else
                        {
                            if (!Enum.TryParse(str, true, out cls))
                            {
                                continue;
                            }
                        }
                        node1.Checked = axDbObjects1.GetChecked(cls);
                    }
                }
                node.CheckState = tvObjects1.IsAllChecked(node.Nodes);
            }
            tvObjects1.TreeView.Nodes[0].CheckState = tvObjects1.IsAllChecked(tvObjects1.TreeView.Nodes[0].Nodes);
        }

        /// <summary>
        /// A SqlObjClass of None means a group or root node was clicked, and the two flags tell
        /// which group; the matching bulk setter is used instead of a per-class one. The selection
        /// is then saved, the sum redrawn, and the project marked dirty and changed.
        /// </summary>
        private void TvObjects1_TreeviewCheckChanged(SqlObjClass cls, bool check, bool isCommonType, bool isOtherType)
        {
            if (cls != SqlObjClass.None)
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

            axDbObjects1.SaveOptions();            
            SetBitwiseSet();
            compareOptionsChanged = true;
            RootDiffProject.IsDirty = true;
            CheckInterface();
        }

        /// <summary>
        /// Adds up the enum values of the checked level-2 nodes, the only level that holds classes;
        /// for example checked classes with values 2 and 8 show 10. The sum is kept in a decimal,
        /// so adding a few dozen ulong values cannot overflow.
        /// </summary>
        private void SetBitwiseSet()
        {
            decimal bitwise;
            bitwise = 0;

            List<TreeListNode> list = tvObjects1.TreeView.GetNodeList();
            foreach (TreeListNode node in list)
            {
                if (node.Checked && node.Level == 2)
                {
                    SqlObjClass cls;
                    tvObjects1.GetObjClassFromNode(node, out cls);
                    bitwise = bitwise + (ulong)cls;
                }
            }
            textEdit1.EditValue = bitwise;
        }

        private void TvObjects1_BeforeSelect(object sender, BeforeFocusNodeEventArgs e)
        {
        }

        /// <summary>
        /// Root and group nodes carry no Tag, so they show the empty pageObjects placeholder. A
        /// class node gets its grid page, marks that class for loading in TP.Options.Load and loads
        /// or refreshes the grid through ReloadObjectsByPatterns.
        /// </summary>
        private void TvObjects1_AfterSelect(object sender, NodeEventArgs e)
        {
            if (e.Node.Tag == null)
            {
                frameObjects.SelectedPage = pageObjects;
                return;
            }
            if (e.Node.Tag is SqlObjClass)
            {
                var cls = (SqlObjClass)e.Node.Tag;
                NavigationPage page = AddTabWithAxop(cls);
                frameObjects.SelectedPage = page;
                TP.Options.Load[cls] = true;

                ReloadObjectsByPatterns(SqlTypeToAxop[cls]);
            }
            else if (e.Node.Tag != null)
            {
                pageObjectFilter = (NavigationPage)e.Node.Tag;
            }
            else
            {
                pageObjectFilter = (NavigationPage)frameProject.Pages[4];
            }
            SetCaption();
        }

        /// <summary>
        /// Depth-first search that returns the first node whose Tag equals the class, or null when
        /// none does.
        /// </summary>
        private static TreeListNode FindNode(TreeListNodes nodes, SqlObjClass objectClass)
        {
            foreach (TreeListNode n in nodes)
            {
                if (n.Tag is SqlObjClass && objectClass.Equals(n.Tag)) return n;

                TreeListNode result = FindNode(n.Nodes, objectClass);
                if (result != null)
                {
                    return result;
                }
            }
            return null;
        }

        /// <summary>
        /// "OK" appears only when editing a project whose catalog is already loaded and nothing has
        /// changed, which matches the early Cancel return in MakeFinish; every other case reads
        /// "Compare".
        /// </summary>
        private void CheckInterface()
        {
            btnFinish.Text = (!IsEditProject || !CP.Catalog.Loaded || compareOptionsChanged) ? "Compare" : "OK";
        }

        /// <summary>
        /// AcceptButton is reset to Finish on every call. The caption is left alone until an
        /// accordion element is selected, which first happens in OnLoad.
        /// </summary>
        private void SetCaption()
        {
            AcceptButton = btnFinish;

            AccordionControlElement currentPage = navigationBar.SelectedElement;
            if (currentPage == null)
            {
                return;
            }

            string projectNameString = string.Format(" - {0}", RootDiffProject.ProjectName);

            // Ampersands are doubled so a project name such as "A&B" shows literally instead of
            // underlining "B" as a mnemonic.
            Text = string.Format(SelsaRen.Diff.Properties.strings.StructureComparisonWizardCaption, projectNameString.Replace("&", "&&"));
            CheckInterface();
        }

        /// <summary>
        /// Pushes every page's control state into TP and RootDiffProject, then writes each grid's
        /// patterns. It always returns true, including when the object-type check in
        /// DbObjectsSaveOptions fails.
        /// </summary>
        public bool SaveOptions()
        {
            axConnectTo2DB1.SaveOptions();
            projectOptions1.SaveOptions();
            ssisOptions.SaveOptions();
            projectPackageOptions1.SaveOptions();
            axStructCompOwnersOptions1.SaveOptions();
            axPrePostProcessingScript1.SaveOptions();

            DbObjectsSaveOptions();

            RootDiffProject.MapDbTypeToFileName1 = TP.MapDbTypeToFileName1;
            RootDiffProject.MapDbTypeToFileName2 = TP.MapDbTypeToFileName2;

            SavePatterns();
            return true;
        }

        /// <summary>
        /// Saves the patterns
        /// </summary>
        private void SavePatterns()
        {
            // Every grid writes into the same ObjectPatterns element of RootDiffProject, each
            // under its own class.
            XmlElement patterns = RootDiffProject.ObjectPatterns;
            foreach (AxObjectsByPatterns axop in SqlTypeToAxop.Values)
            {
                axop.SaveOptions(patterns);
            }
        }

        /// <summary>
        /// Reloads the object-type checks from the project (or its defaults) without counting that
        /// as a user edit, since IsDirty is restored in finally, and then rebuilds the tree from
        /// the new checks.
        /// </summary>
        private void DbObjectsLoadOptions(bool toDefault, bool import)
        {
            bool isDirty = RootDiffProject.IsDirty;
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
                RootDiffProject.IsDirty = isDirty;
            }
            SetupTree();
        }

        private bool DbObjectsSaveOptions()
        {
            // Fails only while the object filter page is current and no type is checked.
            if (!CheckObjectTypesSelected()) return false;

            axDbObjects1.SaveOptions();
            return true;
        }

        /// <summary>
        /// Resets the object types to defaults and rebuilds the tree so its checks match.
        /// </summary>
        private void DbObjectsLoadDefaultOptions()
        {
            axDbObjects1.LoadDefaultOptions();
            SetupTree();
        }

        private void CheckCoreObjects()
        {
            OnCheckCoreObjects();
        }

        /// <summary>
        /// Writes the per-class object selection into the project profile. A grid page is created
        /// for each checked class first, so every checked class has a grid to read from. For a
        /// checked class, the cached XML is applied to its grid, and if the grid has loaded, the
        /// grid's live selection is stored instead. For an unchecked class in an opened project
        /// whose login changed, the stored selection is cleared.
        /// </summary>
        private void OnCheckCoreObjects()
        {
            foreach (SqlObjClass cls in TP.Catalog.CollectionsByObjectClass.Keys)
            {
                // add a tabpage for every selected object 
                if (axDbObjects1.GetChecked(cls)) AddTabWithAxop(cls);
            }

            ICatalog catalog = TP.Catalog;
            IDbObjects dbObjects = axDbObjects1;

            foreach (SqlObjClass cls in catalog.CollectionsByObjectClass.Keys)
            {
                if (!dbObjects.GetChecked(cls))
                {
                    if (ActionType == ProjectFactory.ActionTypes.Open
                        && LoginHasBeenChanged())
                    {
                        RootDiffProject.SetProfileAsXml(cls, string.Empty);
                    }
                }
                else
                {
                    string checkedAsXml = GetCheckedAsXmlFor(cls);
                    AxObjectsByPatterns axop;
                    if (SqlTypeToAxop.TryGetValue(cls,out axop))
                    {
                        axop.Apply(checkedAsXml);
                        if (axop.Loaded) checkedAsXml = axop.Dict.CheckedAsXml;
                    }
                    RootDiffProject.SetProfileAsXml(cls, checkedAsXml);
                }
            }
        }

        /// <summary>
        /// Grid checked-count changes are handled like any other option change.
        /// </summary>
        private void Ax_ObjectsCountChanged(object sender, EventArgs e)
        {
            cw_OptionsChanged();
        }

        /// <summary>
        /// Start-work callback of the reload progress dialog. If it is called off the UI thread it
        /// re-invokes itself there, because it touches the grid. The placeholder page has no Tag,
        /// so Table is used then. Listed exceptions are shown and swallowed so the dialog can end;
        /// other exceptions propagate. DoEvents in finally keeps the form painting.
        /// </summary>
        private void OnReload()
        {
            if (InvokeRequired)
            {
                Invoke(new ReloadingObjectListProgressInfo.DelegateOnStartWork(OnReload));
                return;
            }
            try
            {
                object tagValue;
                if (frameObjects.SelectedPage.Tag == null)
                {
                    tagValue = SqlObjClass.Table;
                }
                else
                {
                    tagValue = frameObjects.SelectedPage.Tag;
                }
                AxObjectsByPatterns axop = SqlTypeToAxop[tagValue];
                axop.ReloadLight(GetCheckedAsXmlFor(axop.ObjectType));
            }
            catch (SqlException e)
            {
                MetroMessage.Exception(this, e);
                return;
            }
            catch (NotEnoughRightsException e)
            {
                MetroMessage.Exception(this, e);
                return;
            }
            catch (InvalidOperationException e)
            {
                MetroMessage.Exception(this, e);
                return;
            }
            catch (ReloadingErrorException e)
            {
                MetroMessage.Exception(this, e);
                return;
            }
            catch (SourceControlErrorException e)
            {
                MetroMessage.Exception(this, e);
                return;
            }
            finally
            {
                Application.DoEvents();
            }
        }

        /// <summary>
        /// Loads a grid's objects the first time, inside a progress dialog that runs OnReload, then
        /// restores its saved patterns; after that only its checks are refreshed. Returns false if
        /// the dialog did not end with OK. IsDirty is restored in finally, so loading never marks
        /// the project dirty.
        /// </summary>
        private bool ReloadObjectsByPatterns(AxObjectsByPatterns axop)
        {
            if (axop == null)
                return true;
            bool changed = RootDiffProject.IsDirty;
            try
            {
                if (!axop.Loaded)
                {
                    ReloadingObjectListProgressInfo progressInfo = new ReloadingObjectListProgressInfo();
                    progressBarFormForReloading = new DiffProgressForm(progressInfo, true);
                    progressInfo.ProgressForm = progressBarFormForReloading;
                    progressInfo.Project = TP;
                    progressInfo.OnStartWork += OnReload;
                    if (DialogResult.OK != progressBarFormForReloading.ShowDialog(this))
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
                progressBarFormForReloading = null;
                RootDiffProject.IsDirty = changed;
                CheckInterface();
            }
        }

        /// <summary>
        /// Gatekeeper for every page move, and for Save and Finish, which pass a null nextTab.
        /// Moves to object filter, schema mapping or null disable the page controls first. If a
        /// login or reload is due, the connect control is validated and BeforeNextTabInner runs
        /// inside a progress dialog, possibly off the UI thread; otherwise it runs directly.
        /// Success requires both an OK dialog and the step's own result.
        /// </summary>
        private bool BeforeNextTab(AccordionControlElement tab, AccordionControlElement nextTab, bool skipConnect)
        {
            bool res = false;
            bool firstConnection = false;
            if (nextTab == elObjectFilter || nextTab == elSchemaMapping || nextTab == null)
            {
                firstConnection = true;
            }
            try
            {
                if (firstConnection)
                {
                    DisableMovements();
                }

                // Login is needed only when heading to object filter, schema mapping or
                // Save/Finish, needLogin is set and the caller allows connecting.
                bool checkIfNeedLogin = (nextTab == elObjectFilter || nextTab == elSchemaMapping || nextTab == null)
                    && needLogin && !skipConnect;
                bool checkIfNeedReload = (nextTab == elObjectFilter || nextTab == elSchemaMapping);

                if (checkIfNeedLogin || checkIfNeedReload)
                {
                    if (!skipConnect)
                    {
                        if (!(axConnectTo2DB1.CheckCorrectness()))
                            return false;
                    }
                    ConnectionProgressInfo progressInfo = new ConnectionProgressInfo(tab, nextTab, skipConnect, checkIfNeedLogin, checkIfNeedReload);
                    progressBarFormForConnection = new DiffProgressForm(progressInfo, true);
                    progressInfo.ProgressForm = progressBarFormForConnection;
                    progressInfo.Project = TP;
                    progressInfo.OnStartWork += BeforeNextTabInner;
                    res = DialogResult.OK == progressBarFormForConnection.ShowDialog(this) && progressInfo.ExecutionResult;
                }
                else
                {
                    res = BeforeNextTabInner(tab, nextTab, skipConnect);
                }

                return res;
            }
            finally
            {
                progressBarFormForConnection = null;
                // Controls are re-enabled here only on a real page move or on failure; after a
                // successful Save or Finish (null nextTab) the caller re-enables them itself.
                if (firstConnection && (nextTab != null || !res))
                {
                    EnableMovements();
                }
            }
        }

        /// <summary>
        /// True when the project did not exist at wizard start, or when either database's info
        /// differs from the snapshot taken in ShowWizard.
        /// </summary>
        private bool LoginHasBeenChanged()
        {
            return !projectExistedOnWizardStart
                   || !DiffSession.AreDbInfoEqual(TP.Database1.DatabaseInfo, storedDb1)
                   || !DiffSession.AreDbInfoEqual(TP.Database2.DatabaseInfo, storedDb2);
        }

        /// <summary>
        /// Does the actual work of leaving one page for another, and may run on the progress
        /// dialog's thread. If a login is due, skipConnect copies the connect control's sessions
        /// into TP without connecting, while otherwise Apply connects. UI updates after the login
        /// are marshalled to the UI thread. The page being left is then validated, a reload
        /// prepared if needed, and users reloaded when entering object filter or schema mapping.
        /// </summary>
        private bool BeforeNextTabInner(AccordionControlElement tab, AccordionControlElement nextTab, bool skipConnect)
        {
            if (m_mode == ComparisonMode.PACKAGE && tab == elPackage)
            {
                // Leaving the package page in package mode stores clones of the two package
                // connections, so later edits in the control do not change TP.
                Core.TempProject.PackageProject.ConnectionMaster = axConnectTo2Pkg1.ConnectionMaster.Clone() as SelsaRen.Diff.Engine.SSIS.SSISConnection;
                Core.TempProject.PackageProject.ConnectionTarget = axConnectTo2Pkg1.ConnectionTarget.Clone() as SelsaRen.Diff.Engine.SSIS.SSISConnection;
            }

            if (nextTab == elObjectFilter || nextTab == elSchemaMapping || nextTab == null)
            {
                
                if (needLogin)
                {
                    try
                    {
                        if (skipConnect)
                        {
                            if (!(axConnectTo2DB1.CheckCorrectness()))
                                return false;
                            TP.Database1.DatabaseInfo.Clone(axConnectTo2DB1.SourceDataSource.Session);
                            TP.Database2.DatabaseInfo.Clone(axConnectTo2DB1.DestinationDataSource.Session);
                            // Source-control sources pass their session to InitSF; any other
                            // source type calls InitSF with no arguments. The same rule applies to
                            // database 2 below.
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
                        else
                        {
                            if (!(axConnectTo2DB1.Apply()))
                            {
                                MetroMessage.Info(this, strings.ErrorConnectingToDatasource);
                                return false;
                            }
                        }
                    }
                    catch (SqlException e)
                    {
                        MetroMessage.Warning(this, e.Message, MessageBoxButtons.OK);
                        return false;
                    }
                    catch (DatasourceException)
                    {
                        // For these two failures, the progress dialog is closed through
                        // BeginInvoke so the close runs on the thread that owns that form.
                        if (progressBarFormForConnection != null)
                        progressBarFormForConnection.BeginInvoke(new Action(()=>
                                                    {
                                                        progressBarFormForConnection.Close();
                                                    }
                                                ));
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
                        if (progressBarFormForConnection != null)
                        progressBarFormForConnection.BeginInvoke(new Action(() =>
                                                    {
                                                        progressBarFormForConnection.Close();
                                                    }
                                                ));
                        return false;
                    }

                    // Runs on the UI thread after a successful login: object types are reloaded,
                    // then the checked-objects cache is refreshed from the project if the login is
                    // unchanged, or cleared (with users due a reload) if a database name changed.
                    // A project without a file yet gets a generated name and default owner and
                    // object settings, and is marked as existing.
                    MethodInvoker invoker =
                        delegate
                            {
                                DbObjectsLoadOptions(false, false);
                                if (!LoginHasBeenChanged())
                                {
                                    FillSqlTypeToCheckedAsXml();
                                }
                                else
                                {
                                    if (!string.Equals(TP.Database1.DatabaseInfo.DatabaseName, oldDb1)
                                        || !string.Equals(TP.Database2.DatabaseInfo.DatabaseName, oldDb2))
                                    {
                                        SqlTypeToCheckedAsXml.Clear();
                                        needReloadUsers = true;
                                    }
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
                            };
                    if (InvokeRequired)
                    {
                        Invoke(invoker);
                    }
                    else
                    {
                        invoker();
                    }
                    axDbObjects1.IsSetChangedFromLastSave = true;
                    // A session copy made without connecting leaves needLogin set, so a later move
                    // still connects for real.
                    if (!skipConnect)
                    {
                        needLogin = false;
                    }
                }
            }

            if (tab == elOptions || tab == elOptionsSSIS)
            {
                if (!projectOptions1.CheckOptions()) return false;
            }

            if (tab == elPackage && !projectPackageOptions1.CheckOptions())
            {
                return false;
            }

            // Leaving the object filter returns the save result at once, skipping the script,
            // reload and user checks below.
            if (tab == elObjectFilter)
            {
                return DbObjectsSaveOptions();
            }

            if (tab == elAdditionalScripts && !axPrePostProcessingScript1.CheckCorrectness()) return false;

            // prepare to reload
            if (tab == elOptions || tab == elSchemaMapping)
            {
                if (needPrepareToReload) PrepareToReload();
            }

            if (nextTab == elObjectFilter || nextTab == elSchemaMapping)
            {
                if (needReloadUsers)
                {
                    // skipConnect is passed as !needLogin, so after a real connection ReloadUsers
                    // reuses it instead of connecting again.
                    if (!ReloadUsers(!needLogin)) return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Builds a file name from TP: a generated name "X" with extension "e" becomes "X.e" before
        /// encoding. An empty generated name leaves the project's file name unchanged.
        /// </summary>
        private static void MakeProjectFileName(DiffProject proj)
        {
            string fileName = DiffProject.GetNewProjectName(TP);
            if (fileName.Length > 0)
            {
                fileName = fileName + "." + proj.CurrentExt;
                proj.FileName = FileHelper.EncodeFileName(fileName);
            }
        }

        private void SetOwnerMappingText()
        {
            // The same page is labelled schema mapping or owner mapping depending on
            // TP.IsSql2005Compatible.
            elSchemaMapping.Text = TP.IsSql2005Compatible ? 
                strings.SchemaMapping : strings.OwnerMapping;
        }

        /// <summary>
        /// Re-captions object types and the mapping page for the current server without dirtying
        /// the project.
        /// </summary>
        private void ApplySql2005()
        {
            bool oldValue = RootDiffProject.IsDirty;
            try
            {
                axDbObjects1.AdjustCaptions();
                SetOwnerMappingText();
            }
            finally
            {
                RootDiffProject.IsDirty = oldValue;
            }
        }

        private bool CheckObjectTypesSelected()
        {
            // The rule applies only while the object filter page is shown; Finish from other pages
            // skips it here.
            var currentPage = navigationBar.SelectedElement;
            if (currentPage == elObjectFilter && !axDbObjects1.IsNotEmpty)
            {
                MetroMessage.Warning(this, strings.PleaseSelectAtLeastOneObjectType, MessageBoxButtons.OK);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Database mode always runs the login and validation step with skipConnect true, so
        /// unconnected settings are copied but not applied. Package mode does so only when the
        /// package page is current. Last-used options are stored only when the save leaves the
        /// project clean, and controls are re-enabled because BeforeNextTab leaves them disabled
        /// after a successful null-target move.
        /// </summary>
        private void SaveProject(bool saveAs)
        {
            var currentPage = navigationBar.SelectedElement;
            if (m_mode == ComparisonMode.DATABASE)
            {
                if (!BeforeNextTab(elDataSources, null, true))
                    return;
            }
            else if (currentPage == elPackage)
            {
                if (!BeforeNextTab(elPackage, null, true))
                    return;
            }
            if (!SaveProjectSettings())
                return;

            if (saveAs)
            {
                RootDiffProject.SaveAs(TP);
            }
            else
            {
                RootDiffProject.Save(TP);
            }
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
        /// DoEvents runs before re-enabling so pending input is processed while the controls are
        /// still disabled; Activate returns focus to the wizard after progress dialogs.
        /// </summary>
        private void EnableMovements()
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
        /// The controls are disabled and the wait cursor set before DoEvents, so the change is
        /// painted before the long work starts.
        /// </summary>
        private void DisableMovements()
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
        /// Any exception from saving options or writing object selections is logged and turned into
        /// false, so callers just abort.
        /// </summary>
        private bool SaveProjectSettings()
        {
            try {
                if (!SaveOptions())
                {
                    return false;
                }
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
        /// Package mode checks both package connections, stores them, saves package-mode options
        /// and returns OK. Editing with no comparison-relevant change copies the option pages into
        /// CP and returns Cancel so no recompare happens. Otherwise the current page is validated,
        /// everything saved, the object types and filters to load recorded, and all structure
        /// connections closed before returning OK.
        /// </summary>
        private void MakeFinish()
        {
            makeFinishClicked = true;
            if (m_mode == ComparisonMode.PACKAGE)
            {
                if (!(axConnectTo2Pkg1.CheckConnection(false, true)
                    && axConnectTo2Pkg1.CheckConnection(false, false)))
                    return;
                // Unlike BeforeNextTabInner, the connections are assigned directly rather than
                // cloned.
                Core.TempProject.PackageProject.ConnectionMaster = axConnectTo2Pkg1.ConnectionMaster;
                Core.TempProject.PackageProject.ConnectionTarget = axConnectTo2Pkg1.ConnectionTarget;
                ssisOptions.SaveOptions();
                CancelAction = false;
                DialogResult = DialogResult.OK;
                return;
            }

            if (IsEditProject && !compareOptionsChanged)
            {
                projectOptions1.SaveOptions();
                projectPackageOptions1.SaveOptions();
                axPrePostProcessingScript1.SaveOptions();
                // Only the serialized options travel to the current project; catalog and
                // connections stay as they are.
                CP.Options.AsXmlString = TP.Options.AsXmlString;
                CancelAction = false;
                DialogResult = DialogResult.Cancel;
                return;
            }
            if (!CheckObjectTypesSelected())
            { 
                return;
            }
            var currentPage = navigationBar.SelectedElement;
            try
            {
                btnFinish.Enabled = false;
                DisableMovements();
                // A null target with skipConnect true validates the current page and copies
                // unconnected sessions without starting a new connection.
                if (!BeforeNextTab(currentPage, null, true))
                    return;
                try
                {
                    if (!SaveProjectSettings())
                    {
                        return;
                    }
                }
                catch (SqlException exc)
                {
                    MetroMessage.Exception(this, exc);
                    return;
                }

                RootDiffProject.IsExists = true;
                StoreLastCoreOptions();
                RootDiffProject.FillObjectTypesToLoad(TP);
                RootDiffProject.FillUseFilters(TP);
                Commons.SaveOptions();
                CancelAction = false;                
                Commons.TemporaryProject.Structure.DisconnectAll();
                DialogResult =
                    IsEditProject && !compareOptionsChanged
                    ? DialogResult.Cancel
                    : DialogResult.OK;
            }
            finally {
                EnableMovements();
                btnFinish.Enabled = true;
            }
            

        }

        /// <summary>
        /// Saves the values ProcessProjectStep reads back for a LastUsed start: the options XML and
        /// both databases' connection XML.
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
        /// Saves each loaded grid's live selection into the cache after applying the cached XML,
        /// then marks every grid unloaded and writes patterns, so the next selection of a class
        /// reloads its objects.
        /// </summary>
        private void SaveAxopsAndUnload()
        {
            foreach (AxObjectsByPatterns axop in SqlTypeToAxop.Values)
            {
                if (axop.Loaded)
                {
                    axop.Apply(GetCheckedAsXmlFor(axop.ObjectType));
                    SqlTypeToCheckedAsXml[axop.ObjectType] = axop.Dict.CheckedAsXml;
                }
                axop.Loaded = false;
            }
            SavePatterns();
        }

        /// <summary>
        /// Only changes made on the object filter or schema mapping page mark the project dirty and
        /// enable Save. On the object filter page, both data sources are also flagged as not
        /// loaded.
        /// </summary>
        private void cw_OptionsChanged()
        {
            var currentPage = navigationBar.SelectedElement;
            if (currentPage == elObjectFilter || currentPage == elSchemaMapping)
            {
                RootDiffProject.IsDirty = true;
                btnSave.Enabled = true;
                compareOptionsChanged = true;

                if (currentPage == elObjectFilter)
                {
                    TP.Database1.IsDatasourceLoaded = false;
                    TP.Database2.IsDatasourceLoaded = false;
                }
            }
            CheckInterface();
        }

        /// <summary>
        /// Marks every grid unloaded and empties its object dictionary, so the next selection
        /// fetches objects again.
        /// </summary>
        private void ResetObjectsLoaded()
        {
            foreach (AxObjectsByPatterns axop in SqlTypeToAxop.Values)
            {
                axop.Loaded = false;
                axop.Dict.Clear();
            }
        }

        private void cw_NeedReload()
        {
            needPrepareToReload = true;
        }

        /// <summary>
        /// Saves and unloads the grids and the owner mapping, then clears the flag so this runs
        /// once until cw_NeedReload sets it again.
        /// </summary>
        private void PrepareToReload()
        {
            SaveAxopsAndUnload();
            axStructCompOwnersOptions1.SaveOptions();
            needPrepareToReload = false;
        }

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
        /// Restores the backup taken in ShowWizard when the wizard is closed without finishing. It
        /// always allows the close.
        /// </summary>
        private bool CanClose()
        {
            if (CancelAction)
            {
                DiffProject.Unbackup(RootDiffProject);
            }
            return true;
        }

        private void axStructCompOwnersOptions_OptionsChanged()
        {
            cw_NeedReload();
            cw_OptionsChanged();
        }

        /// <summary>
        /// Reloads owners and users for the mapping page on the UI thread. The owner filter is
        /// captured first, with an empty filter stored as "". After the reload, that filter is put
        /// back for a new project or when both database names are unchanged and it was not empty;
        /// otherwise the owners keep the defaults from the reload. An ECancelException or a listed
        /// reload error returns false; an EvaluateException is ignored.
        /// </summary>
        private bool ReloadUsers(bool skipConnect)
        {
            if (InvokeRequired)
                return (bool)Invoke(new ReloadUsersDelegate(ReloadUsers), new object[] { skipConnect });
            // Opens the ReloadingUsers progress stage with -1 as its count.
            Commons.TemporaryProject.StageStart(ProgressStage.ReloadingUsers, -1);
            try
            {
                axStructCompOwnersOptions1.LoadOptions();
            }
            catch (ECancelException)
            {
                return false;
            }

            string mapFilterAsXml = TP.Structure.OwnersFilter.AsXml;
            if (TP.Structure.OwnersFilter.Filter.Items.Count == 0)
                mapFilterAsXml = "";
            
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
            catch (ScriptFolderException e)
            {
                MetroMessage.Warning(this, e.Message, MessageBoxButtons.OK);
                return false;
            }
            catch (FileParsingException e)
            {
                MetroMessage.Warning(this, e.Message, MessageBoxButtons.OK);
                return false;
            }
            catch (ApplicationException e)
            {
                MetroMessage.Warning(this, e.Message, MessageBoxButtons.OK);
                return false;
            } 
            
            if (ActionType == ProjectFactory.ActionTypes.New
                || (string.Equals(TP.Database1.DatabaseInfo.DatabaseName, oldDb1)
                    && string.Equals(TP.Database2.DatabaseInfo.DatabaseName, oldDb2)
                    && !string.IsNullOrEmpty(mapFilterAsXml)))
            { // if databases were changed then owners should be set by default
                TP.Structure.OwnersFilter.AsXml = mapFilterAsXml;
            }

            bool changed = RootDiffProject.IsDirty;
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
                // Runs the object-filter leave step, which saves the object-type selection. Its
                // null target means BeforeNextTabInner will not call ReloadUsers again, so there
                // is no loop. IsDirty is restored afterwards.
                BeforeNextTab(elObjectFilter, null, skipConnect);
            }
            finally
            {
                RootDiffProject.IsDirty = changed;
            }
            // Cleared only after every step succeeded, so a failed reload is retried on the next
            // move.
            needReloadUsers = false;
            return true;
        }
        
        /// <summary>
        /// Validates a move before showing its page. On failure, the handler is detached while the
        /// old element is selected again, so restoring the selection neither validates again nor
        /// recurses, and then reattached. Object filter rebuilds the tree and focuses root, Common,
        /// then its first class (Table), which loads that grid.
        /// </summary>
        private void accordionControl1_SelectedElementChanged(object sender, SelectedElementChangedEventArgs e)
        {
            SetCaption();
            // Validate selected page
            if (!ButtonBar_ValidateCurrentPage(m_currentlySelectedElement, e.Element))
            {
                navigationBar.SelectedElementChanged -= accordionControl1_SelectedElementChanged;
                navigationBar.SelectedElement = m_currentlySelectedElement;
                navigationBar.SelectedElementChanged += accordionControl1_SelectedElementChanged;
                return;
            }
            if (e.Element == elDataSources) // Data Sources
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
                tvObjects1.TreeView.FocusedNode = tvObjects1.TreeView.Nodes[0].Nodes[0].Nodes[0];
                tvObjects1.TreeView.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Flat;
            }
            else if (e.Element == elAdditionalScripts)
            {
                frameProject.SelectedPage = pageAdditionalScripts;
            }
            else if (e.Element == elDataSourcesSSIS)
            {
                frameProject.SelectedPage = pageDataSourcesSSIS;
            }
            else if (e.Element == elOptionsSSIS)
            {
                frameProject.SelectedPage = pageOptionsSSIS;
            }
            m_currentlySelectedElement = e.Element;
        }

        #region Overrides
        /// <summary>
        /// The start element is selected before base.OnLoad, so its page is shown when the form
        /// first appears. Change handlers are attached only after loading, so the initial setup
        /// does not trigger CompareOptionsChangedCallback.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            if (m_mode == ComparisonMode.PACKAGE)
                navigationBar.SelectedElement = elDataSourcesSSIS;
            else
                navigationBar.SelectedElement = elDataSources;
            base.OnLoad(e);

            if (DesignMode)
                return;
            SetCaption();            
            // now add some event handlers
            projectOptions1.OptionsChanged += CompareOptionsChangedCallback;
            axConnectTo2DB1.OptionsChanged += CompareOptionsChangedCallback;
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            base.OnFormClosing(e);
            // CanClose always returns true, so closing is never cancelled, but it restores the
            // backup when nothing was finished.
            e.Cancel = !CanClose();
            Commons.InCw = true;
        }
        #endregion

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

        /// <summary>
        /// Resets the options page through the control's own SetDefault.
        /// </summary>
        private void btnSelsaRenDefaultsOptions_Click(object sender, EventArgs e)
        {
            projectOptions1.SetDefault();
        }

        /// <summary>
        /// Shows the user's saved defaults without committing them: TP.Options is copied, filled
        /// from DefaultOptions, loaded into the control, then restored. TP changes only when the
        /// control saves.
        /// </summary>
        private void btnMyDefaultsOptions_Click(object sender, EventArgs e)
        {
            Options myOptions = new Options();
            myOptions.OptionsFromXml(TP.Options.OptionsToXml());

            TP.Options.OptionsFromXml(Options.DefaultOptions.OptionsToXml());
            projectOptions1.LoadOptions(true);

            TP.Options.OptionsFromXml(myOptions.OptionsToXml());
        }

        /// <summary>
        /// Writes the control's current values into TP, copies TP into DefaultOptions, then
        /// restores TP from the snapshot. The new defaults take effect at once, while the project
        /// changes only on its next save.
        /// </summary>
        private void btnSaveAsMyDefaultsOptions_Click(object sender, EventArgs e)
        {
            Options saveAsMyOptions = new Options();
            saveAsMyOptions.OptionsFromXml(TP.Options.OptionsToXml());

            projectOptions1.SaveOptions();
            Options.DefaultOptions.OptionsFromXml(TP.Options.OptionsToXml());

            TP.Options.OptionsFromXml(saveAsMyOptions.OptionsToXml());
        }

        private void btnSelsaRenDefaultsPackage_Click(object sender, EventArgs e)
        {
            projectPackageOptions1.SetDefault();
        }

        /// <summary>
        /// Same temporary swap as btnMyDefaultsOptions_Click, applied to the package options
        /// control.
        /// </summary>
        private void btnMyDefaultsPackage_Click(object sender, EventArgs e)
        {
            Options myOptions = new Options();
            myOptions.OptionsFromXml(TP.Options.OptionsToXml());

            TP.Options.OptionsFromXml(Options.DefaultOptions.OptionsToXml());
            projectPackageOptions1.LoadOptions();

            TP.Options.OptionsFromXml(myOptions.OptionsToXml());
        }

        /// <summary>
        /// Same save-then-restore sequence as btnSaveAsMyDefaultsOptions_Click, applied to the
        /// package options control.
        /// </summary>
        private void btnSaveAsMyDefaultsPackage_Click(object sender, EventArgs e)
        {
            Options saveAsMyOptions = new Options();
            saveAsMyOptions.OptionsFromXml(TP.Options.OptionsToXml());

            projectPackageOptions1.SaveOptions();
            Options.DefaultOptions.OptionsFromXml(TP.Options.OptionsToXml());

            TP.Options.OptionsFromXml(saveAsMyOptions.OptionsToXml());
        }

        private void btnSelsaRenDefaultsSSIS_Click(object sender, EventArgs e)
        {
            ssisOptions.SetDefault();
        }

        /// <summary>
        /// Same temporary swap for the package-mode options control.
        /// </summary>
        private void btnMyDefaultsSSIS_Click_1(object sender, EventArgs e)
        {
            Options myOptions = new Options();
            myOptions.OptionsFromXml(TP.Options.OptionsToXml());

            TP.Options.OptionsFromXml(Options.DefaultOptions.OptionsToXml());
            ssisOptions.LoadOptions();
            TP.Options.OptionsFromXml(myOptions.OptionsToXml());
        }

        /// <summary>
        /// Same save-then-restore sequence for the package-mode options control.
        /// </summary>
        private void btnSaveAsMyDefaultsSSIS_Click(object sender, EventArgs e)
        {
            Options saveAsMyOptions = new Options();
            saveAsMyOptions.OptionsFromXml(TP.Options.OptionsToXml());

            ssisOptions.SaveOptions();
            Options.DefaultOptions.OptionsFromXml(TP.Options.OptionsToXml());

            TP.Options.OptionsFromXml(saveAsMyOptions.OptionsToXml());
        }

        /// <summary>
        /// Export of the object selection is handled entirely by the tree control.
        /// </summary>
        private void BtnExport_Click(object sender, EventArgs e)
        {
            tvObjects1.DoExport();
        }

        private void BtnImport_Click(object sender, EventArgs e)
        {
            tvObjects1.DoImport();
        }

        private void btnSave_Click_1(object sender, EventArgs e)
        {
            SaveProject(false);
        }

        /// <summary>
        /// Tells the object-types control to skip loading check pairs before MakeFinish runs.
        /// </summary>
        private void btnFinish_Click_1(object sender, EventArgs e)
        {
            FinishButtonClicked = true;
            axDbObjects1.SkipLoadingCheckPairs = true;
            MakeFinish();
        }

        /// <summary>
        /// The button's DialogResult of Cancel closes the form after this handler unless it is
        /// reset. A dirty project asks first: Yes closes, any other answer sets None to keep the
        /// wizard open.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            if (RootDiffProject.IsDirty)
            {
                DialogResult result = RootDiffProject.PromptCancelEditing();
                if (result == DialogResult.Yes)
                {                    
                    Close();
                }
                else
                {
                    DialogResult = DialogResult.None;                    
                }
            }
        }

        /// <summary>
        /// Opens the help page when the caption bar's help button is clicked.
        /// </summary>
        private void ComparisonWizard_HelpButtonClicked(object sender, CancelEventArgs e)
        {
            Commons.GoToHelpPage();
        }

        private void barbtnSave_ItemClick(object sender, ItemClickEventArgs e)
        {
            SaveProject(false);
        }

        private void barbtnSaveAs_ItemClick(object sender, ItemClickEventArgs e)
        {
            SaveProject(true);            
        }

        /// <summary>
        /// KeyPreview is on, so F1 reaches the form from whichever control has focus.
        /// </summary>
        private void ComparisonWizard_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F1)
            {
                Commons.GoToHelpPage();
            }
        }
    }
}
