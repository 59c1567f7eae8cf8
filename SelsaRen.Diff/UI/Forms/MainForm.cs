/*
 * Main window of the comparison tool: it opens, edits, refreshes and saves comparison projects,
 * and exports one object's script to an editor window. Database and package comparisons take
 * separate paths, chosen by m_mode and by the project type, and both work through the shared
 * m_gridDatasource. Before any long action, a fresh temporary project is built from the current
 * one and SoftDisableMainForm(true) detaches the grid and ribbon handlers. A finally block then
 * calls SoftDisableMainForm(false), which reattaches them and redraws the grid. A static Instance
 * lets other threads reach the form, and isRefreshing stops a refresh from starting inside
 * another.
 */
using SelsaRen.Common.Connect.UI;
using SelsaRen.Common.Db;
using SelsaRen.Common.Db.Metadata.Compare;
using SelsaRen.Common.Dependency;
using SelsaRen.Common.Environment;
using SelsaRen.Common.Logging;
using SelsaRen.Common.MergeDiff.UI.Classes;
using SelsaRen.Common.MergeDiff.UI.Forms;
using SelsaRen.Common.Misc;
using SelsaRen.Common.ProjectManagement;
using SelsaRen.Common.SC;
using SelsaRen.Common.SsisLoader;
using SelsaRen.Common.UI.Classes;
using SelsaRen.Common.UI.Controls.Connect;
using SelsaRen.Common.UI.Forms;
using SelsaRen.Common.UI.Renderers;
using SelsaRen.Diff.Common;
using SelsaRen.Diff.Common.Misc;
using SelsaRen.Diff.Engine;
using SelsaRen.Diff.Engine.Datasources;
using SelsaRen.Diff.Engine.Db;
using SelsaRen.Diff.Engine.Db.CatalogObjects;
using SelsaRen.Diff.Engine.Misc;
using SelsaRen.Diff.Properties;
using SelsaRen.Diff.Report;
using SelsaRen.Diff.UI.Controls;
using SelsaRen.Diff.UI.Controls.Compare;
using SelsaRen.Diff.UI.Controls.MainGrid;
using SelsaRen.Diff.UI.Dialogs;
using SelsaRen.Diff.UI.Misc;
using SelsaRen.Diff.UI.Renderers;
using SelsaRen.Ssis;
using SelsaRen.Ssis.Classes;
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Docking;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraBars.TaskbarAssistant;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Container;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using Microsoft.Win32;
using System;
using System.IO;
using System.Runtime.CompilerServices;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Windows.Forms;
using Constants = SelsaRen.Diff.Engine.Misc.Constants;
using File = System.IO.File;
using MenuItem = System.Windows.Forms.MenuItem;

namespace SelsaRen.Diff.UI.Forms
{
    /// <summary>
    /// This is the main form of the sqldiff tool
    /// </summary>
    public partial class MainForm : DevExpress.XtraBars.Ribbon.RibbonForm
    {



        #region Delegates

        /// <summary>
        /// ShowCommunityForm uses this delegate to call itself again on the form's UI thread
        /// through Invoke.
        /// </summary>
        delegate void ShowCommunityFormDelegate();

        #endregion



        #region Members

        internal DiffProgressForm progressBarFormForComparison;

        /// <summary>
        /// Created in the constructor once the design-mode check passes, so it stays null in the
        /// designer. Wizard, edit, refresh, save-as and script export all read the current project
        /// from it (CP, RootDiffProject, IsExists).
        /// </summary>
        SelsaRen.Diff.UI.Controls.MainGrid.MainGridDatasource m_gridDatasource = null;

        DiffProgressForm m_progressBarFormForExecution;

        ResourcesTab m_resourcesTab;

        ScriptExecutionProgressInfo m_scriptExecutionProgressInfo = null;


        bool ObjectsLoaded;

        DevExpress.Utils.WorkspaceManager m_workspaceManager;

        const string WORKSPACE_NAME = "MainFormLayout";

        /// <summary>
        /// Set by DoRefresh for the whole refresh. A DoRefresh call made while it is true returns
        /// at once and does nothing.
        /// </summary>
        bool isRefreshing;

        /// <summary>
        /// Starts as NONE and is set to DATABASE by the database branch of DoProjectWizard.
        /// DoProjectEdit and DoRefreshInternal treat NONE and DATABASE alike as a database
        /// comparison. Every other value takes the package path.
        /// </summary>
        ComparisonMode m_mode = ComparisonMode.NONE;

        #endregion



        #region Designer members

        private System.ComponentModel.IContainer components;
        private DevExpress.XtraBars.Ribbon.RibbonControl ribbonControl;
        private DevExpress.XtraBars.Ribbon.RibbonPage rpHome;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup rpgProjects;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup rpgActions;
        private DevExpress.XtraBars.Ribbon.RibbonStatusBar ribbonStatusBar1;
        private DevExpress.XtraBars.Ribbon.RibbonPage ribbonPage2;
        private DevExpress.XtraBars.Docking.DockManager dockManager;
        private DevExpress.XtraBars.Docking.DockPanel dpDifferenceFilter;
        private DevExpress.XtraBars.Docking.ControlContainer dockPanel4_Container;
        private DevExpress.XtraBars.Docking.DockPanel dpScriptDifferenceView;
        private DevExpress.XtraBars.Docking.ControlContainer dockPanel3_Container;
        private DevExpress.XtraBars.Docking.DockPanel panelContainer1;
        private DevExpress.XtraBars.Docking.DockPanel dpObjectFilter;
        private DevExpress.XtraBars.Docking.ControlContainer dockPanel1_Container;
        private DevExpress.XtraBars.Docking.DockPanel dpDifferencesByType;
        private DevExpress.XtraBars.Docking.ControlContainer dockPanel2_Container;
        private SelsaRen.Diff.UI.Controls.MainGrid.AxDiffGrid grid;
        private DevExpress.XtraBars.Ribbon.RibbonPage rpView;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup rpgLayouts;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup rpgResults;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup rpgTools;
        private DevExpress.XtraBars.BarButtonItem bbiNew;
        private DevExpress.XtraBars.BarButtonItem bbiOpen;
        private DevExpress.XtraBars.BarButtonItem bbiEdit;
        private DevExpress.XtraBars.BarButtonItem bbiSave;
        private DevExpress.XtraBars.BarButtonItem bbiSync;
        private DevExpress.XtraBars.BarButtonItem bbiExport;
        private DevExpress.XtraBars.BarButtonItem bbiRefresh;
        private DevExpress.XtraBars.BarButtonItem bbiSelectAll;
        private DevExpress.XtraBars.BarSubItem bbiCheckUncheck;
        private DevExpress.XtraBars.BarButtonItem bbiOptions;
        private DevExpress.XtraBars.BarButtonItem bbiDataCompare;
        private DevExpress.XtraBars.BarButtonItem bbiSaveAs;
        private DevExpress.XtraBars.BarButtonItem bbiSaveAsBatch;
        private DevExpress.XtraBars.BarButtonItem bbiNewSSIS;
        private DevExpress.XtraBars.PopupMenu pmSave;
        private DevExpress.XtraBars.PopupMenu pmNew;
        private DevExpress.XtraBars.PopupMenu pmCheckUncheck;
        private DevExpress.XtraBars.BarButtonItem bbiCheckAll;
        private DevExpress.XtraBars.BarButtonItem bbiUncheckAll;
        private DevExpress.XtraBars.BarButtonItem bbiCheckSelected;
        private DevExpress.XtraBars.BarButtonItem bbiUncheckSelected;
        private DevExpress.XtraBars.BarButtonItem bbiCheckDifferent;
        private DevExpress.XtraBars.BarButtonItem bbiCheckAdditional;
        private DevExpress.XtraBars.BarButtonItem bbiCheckMissing;
        private DevExpress.XtraBars.BarButtonItem bbiUncheckDifferent;
        private DevExpress.XtraBars.BarButtonItem bbiUncheckAdditional;
        private DevExpress.XtraBars.BarButtonItem bbiUncheckMissing;
        private DevExpress.XtraBars.BarButtonItem bbiHtmlSimpleReport;
        private DevExpress.XtraBars.BarButtonItem bbiHtmlReport;
        private DevExpress.XtraBars.BarButtonItem bbiHtmlSchemaReport;
        private DevExpress.XtraBars.PopupMenu pmExportToSchema;
        private DevExpress.XtraBars.BarButtonItem bbiSchemaReportSourceObjects;
        private DevExpress.XtraBars.BarButtonItem bbiSchemaReportDestinationObjects;
        private DevExpress.XtraBars.BarButtonItem bbiXmlReport;
        private DevExpress.XtraBars.BarButtonItem bbiExcelReport;
        private DevExpress.XtraBars.BarButtonItem bbiDatabaseExport;
        private DevExpress.XtraBars.BarButtonItem bbiExportSQL;
        private DevExpress.XtraBars.BarButtonItem bbiExportDatasource;
        private DevExpress.XtraBars.BarButtonItem bbiExportDifferentialSnapshot;
        private DevExpress.XtraBars.BarButtonItem bbiComparisonSummary;
        private DevExpress.XtraBars.PopupMenu pmExport;
        private SelsaRen.Diff.UI.Controls.MergeDiffTool mergeDiffTool;
        private SelsaRen.Diff.UI.Controls.MainGrid.DifferenceType differenceType;
        private SelsaRen.Diff.UI.Controls.AxDiffCodes axDiffCodes1;
        private SelsaRen.Diff.UI.Controls.AxObjectFilter axObjectFilter1;
        private DevExpress.XtraBars.BarButtonItem bbiExpand;
        private DevExpress.XtraBars.BarButtonItem bbiCollapse;
        private DevExpress.XtraBars.BarButtonItem bbiSortBy;
        private DevExpress.XtraBars.BarButtonItem bbiAutosize;
        private DevExpress.XtraBars.BarButtonItem bbiFitToScreen;
        private DevExpress.XtraBars.BarCheckItem bbiScriptDifferenceView;
        private DevExpress.XtraBars.BarCheckItem bbiDiffsByType;
        private DevExpress.XtraBars.BarCheckItem bbiDiffFilter;
        private DevExpress.XtraBars.BarCheckItem bbiObjectFilter;
        private DevExpress.XtraBars.BarCheckItem bbiFind;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup rpgGrouping;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup rpgColumns;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup rpgPanels;
        private DevExpress.XtraBars.BarStaticItem bsiServer1;
        private DevExpress.XtraBars.BarStaticItem bsiDatabase1;
        private DevExpress.XtraBars.BarStaticItem bsiDirection;
        private DevExpress.XtraBars.BarStaticItem bsiDatabase2;
        private DevExpress.XtraBars.BarStaticItem bsiServer2;
        private DevExpress.XtraBars.BarStaticItem bsiChecked;
        private DevExpress.XtraBars.BarStaticItem bsiExcluded;
        private DevExpress.XtraBars.BarCheckItem bbiGroupByDiff;
        private DevExpress.XtraBars.BarCheckItem bbiGroupByObject;
        private DevExpress.XtraBars.BarCheckItem bbiNoGrouping;
        private DevExpress.XtraBars.BarCheckItem bbiLeftAligned;
        private DevExpress.XtraBars.BarCheckItem bbiCentered;
        private DevExpress.XtraEditors.XtraUserControl pnlDatabase;
        private SelsaRen.Diff.UI.Controls.axPackageComparisonResults axPackageComparisonResults1;
        private DevExpress.XtraBars.BarCheckItem bbiObjectFilterSSIS;
        private DevExpress.XtraBars.BarCheckItem bbiScriptDifferenceViewSSIS;
        private DevExpress.XtraBars.BarAndDockingController barAndDockingController1;

        #endregion



        #region Constructor

        /// <summary>
        /// Creates the main form
        /// </summary>
        public MainForm()
        {
            InitializeComponent();

            // In the designer the constructor stops here, so Instance stays null, m_gridDatasource
            // is never created and no handlers are attached.
            if (DesignMode)
            {
                return;
            }

            InitializeResourcesTab();
            InitializeIcons();
            InitializeWorkspaceManager();
            CheckInterfaceAndCaption();

            // ShowCommunityForm depends on this static, both to find the owner window and to check
            // whether a thread switch is needed.
            Instance = this;

            m_gridDatasource = new SelsaRen.Diff.UI.Controls.MainGrid.MainGridDatasource();

            EnableRibbonCommands();

            // These seven subscriptions are repeated in SoftDisableMainForm. Keep the two lists
            // identical so that each handler stays attached exactly once after a disable/enable
            // pair.
            this.grid.SelectionChanged += Grid_SelectionChanged;
            this.grid.CellValueChanged += Grid_CellValueChanged;
            this.grid.OnUpdateGrouping += Grid_OnUpdateGrouping;
            this.axPackageComparisonResults1.OnUpdatePanels += AxPackageComparisonResults1_OnUpdatePanels;
            this.grid.OnViewDifferences += DoViewDifferencesAlt;
            this.grid.OnEditFilter += OnEditFilter;
            this.ribbonControl.ShowCustomizationMenu += RibbonControl_ShowCustomizationMenu;

            Elements.Initialize(mergeDiffTool.MergedSessionUI1);
        }

        #endregion



        #region Properties

        /// <summary>
        /// Single instance of the main form
        /// </summary>
        internal static MainForm Instance
        {
            // Only the constructor assigns it, so it holds the most recently built non-designer
            // form.
            get;
            private set;
        }

        /// <summary>
        /// Grid control
        /// </summary>
        internal SelsaRen.Diff.UI.Controls.MainGrid.AxDiffGrid Grid
        {
            get
            {
                return this.grid;
            }
        }

        /// <summary>
        /// The main grid owner
        /// </summary>
        internal SelsaRen.Diff.UI.Controls.MainGrid.MainGridDatasource GridDatasource
        {
            get
            {
                return m_gridDatasource;
            }
        }

        #endregion



        #region Methods: Private

        /// <summary>
        /// Disables or enables core components before/after long actions
        /// </summary>
        /// <param name="disable">True to disable</param>
        private void SoftDisableMainForm(bool disable = true)
        {
            // Removes the form's handlers so that grid and ribbon events raised while a wizard or
            // comparison reloads data do not reach them. Callers pair this with a later call
            // passing false.
            if (disable)
            {
                this.grid.SelectionChanged -= Grid_SelectionChanged;
                this.grid.CellValueChanged -= Grid_CellValueChanged;
                this.grid.OnUpdateGrouping -= Grid_OnUpdateGrouping;
                this.axPackageComparisonResults1.OnUpdatePanels -= AxPackageComparisonResults1_OnUpdatePanels;
                this.grid.OnViewDifferences -= DoViewDifferencesAlt;
                this.grid.OnEditFilter -= OnEditFilter;
                this.ribbonControl.ShowCustomizationMenu -= RibbonControl_ShowCustomizationMenu;

                // Also asks the grid to detach its own internal event wiring, which the enable
                // branch restores through AttachGridEvents.
                this.grid.DetachGridEvents();
            }
            else
            {
                // The += operator adds a delegate again even if it is already attached. Calling
                // this branch twice without a disable in between would therefore make each handler
                // run twice. That is why every caller re-enables only once, in a finally block.
                this.grid.SelectionChanged += Grid_SelectionChanged;
                this.grid.CellValueChanged += Grid_CellValueChanged;
                this.grid.OnUpdateGrouping += Grid_OnUpdateGrouping;
                this.axPackageComparisonResults1.OnUpdatePanels += AxPackageComparisonResults1_OnUpdatePanels;
                this.grid.OnViewDifferences += DoViewDifferencesAlt;
                this.grid.OnEditFilter += OnEditFilter;
                this.ribbonControl.ShowCustomizationMenu += RibbonControl_ShowCustomizationMenu;

                this.grid.AttachGridEvents();

                // Once the handlers are back, the view's layout and data are refreshed so that
                // changes made while events were off become visible.
                grid.GridView.LayoutChanged();
                grid.GridView.RefreshData();
            }
            
        }


        #endregion



        #region Methods: Internal

        /// <summary>
        /// Performs project wizard relevant actions
        /// </summary>
        public void DoProjectWizard()
        {
            // The factory, backed by the default project accessor factory, is handed to the
            // project management dialog to create and load projects.
            var pf = new ProjectFactory { ProjectAccessorFactory = new DefaultProjectAccessorFactory() };
            var runImmediately = false;
            DiffProject project = null;
            
            // A temporary project copied from the current one is set before any dialog opens. The
            // wizard and the run-immediately path then work on it until it is promoted with
            // TempProjectToCoreProject.
            Engine.Core.TempProject = Engine.CoreProject.NewProject(Commons.CurrentProject);
            // Disabled before the try, so the finally block re-enables the form on every exit,
            // including the early returns after a failed connection.
            SoftDisableMainForm(true);
            try
            {
                ShowVersionForm();

                using (var frm = new ProjectManagementForm(pf))
                {
                    frm.RecentFolders = GuiOptions.Instance.RecentFolders;
                    frm.SelectedFolder = GuiOptions.Instance.SelectedFolder;
                    // RunImmediately and CurrentProject are read only on OK. The "as" cast gives
                    // null for a project that is not a DiffProject, and that null skips all
                    // further work. The recent and selected folders are stored whatever the dialog
                    // result was.
                    if (System.Windows.Forms.DialogResult.OK == frm.ShowDialog(this))
                    {
                        runImmediately = frm.RunImmediately;
                        project = frm.CurrentProject as DiffProject;
                    }
                    GuiOptions.Instance.SetRecentFolders(frm.RecentFolders);
                    GuiOptions.Instance.SelectedFolder = frm.SelectedFolder;
                }

                if (project != null)
                {
                    var dataSourceChanged = false;

                    if (project.IsSqlServerProject)
                    {
                        // Wizard route: only OK promotes the temporary project. On cancel,
                        // dataSourceChanged stays false, yet m_mode is still set to DATABASE and
                        // AfterProjectChanged(false) still runs.
                        if (!runImmediately)
                        {
                            using (new WaitingOperation(this))
                            {
                                using (var wiz = new ComparisonWizard())
                                {
                                    if (wiz.ShowWizard(this, project) == System.Windows.Forms.DialogResult.OK)
                                    {
                                        m_gridDatasource.TempProjectToCoreProject();
                                        dataSourceChanged = true;
                                    }
                                }
                            }
                        }
                        else
                        {
                            // Snapshot and Backup sources need a datasource created by
                            // DatasourceFactory before connecting. Any other source type connects
                            // with the Datasource it already has.
                            var tp = Commons.TemporaryProject.Database1.DatabaseInfo.DiffSourceType;
                            if (tp == DiffDataSourceType.Snapshot || tp == DiffDataSourceType.Backup)
                            {
                                Commons.TemporaryProject.Database1.Datasource = 
                                    DatasourceFactory.CreateDataSource(Commons.TemporaryProject.Database1);
                            }

                            // A failed connection ends the wizard here. The mode, the grid's root
                            // project and the core project are left as they were.
                            if (!Commons.TryConnectToDatabase(Commons.TemporaryProject.Database1, 
                                Commons.TemporaryProject.Database1.DatabaseInfo))
                            {
                                return;
                            }

                            // Database2 is prepared and connected the same way. If it fails after
                            // Database1 succeeded, the method still returns without changing the
                            // mode or the project.
                            tp = Commons.TemporaryProject.Database2.DatabaseInfo.DiffSourceType;
                            if (tp == DiffDataSourceType.Snapshot || tp == DiffDataSourceType.Backup)
                            {
                                Commons.TemporaryProject.Database2.Datasource =
                                    DatasourceFactory.CreateDataSource(Commons.TemporaryProject.Database2);
                            }

                            if (!Commons.TryConnectToDatabase(Commons.TemporaryProject.Database2, 
                                Commons.TemporaryProject.Database2.DatabaseInfo))
                            {
                                return;
                            }

                            //Check if the user is sa or dbo for the project's database
                            if (!AxConnectTo2DB.CheckDboRights())
                            {
                                return;
                            }

                            // Promotion happens only after both connections and the rights check
                            // have passed.
                            m_gridDatasource.TempProjectToCoreProject();

                            // The && short-circuits, so the cast to ISCConnectionInfo is evaluated
                            // only when the source type is SourceControl. A non-native
                            // source-control source passes its connection info to InitSF, while
                            // every other case calls InitSF with no argument.
                            if ((Commons.TemporaryProject.Database1.DatabaseInfo.DiffSourceType ==
                                DiffDataSourceType.SourceControl) && !((ISCConnectionInfo)Commons.TemporaryProject.Database1.DatabaseInfo).IsNative)
                            {
                                Commons.TemporaryProject.Database1.InitSF((ISCConnectionInfo)
                                    Commons.TemporaryProject.Database1.DatabaseInfo);
                            }
                            else
                            {
                                Commons.TemporaryProject.Database1.InitSF();
                            }

                            if ((Commons.TemporaryProject.Database2.DatabaseInfo.DiffSourceType == 
                                DiffDataSourceType.SourceControl) && !((ISCConnectionInfo)Commons.TemporaryProject.Database2.DatabaseInfo).IsNative)
                            {
                                Commons.TemporaryProject.Database2.InitSF((ISCConnectionInfo)
                                    Commons.TemporaryProject.Database2.DatabaseInfo);
                            }
                            else
                            {
                                Commons.TemporaryProject.Database2.InitSF();
                            }

                            // The opened project is marked as existing, and it becomes the grid's
                            // root project. A later refresh or save-as depends on IsExists.
                            project.IsExists = true;
                            m_gridDatasource.RootDiffProject = project;
                            dataSourceChanged = true;
                        }

                        // Reached on both the wizard route and the run-immediately route, even
                        // when the wizard was cancelled.
                        m_mode = ComparisonMode.DATABASE;

                        AfterProjectChanged(dataSourceChanged);
                    }
                    else
                    {
                        // Package path. On the run-immediately route, unlike the database path,
                        // there is no connection or rights check before promotion.
                        LogHelper.LogSSIS();

                        if (!runImmediately)
                        {
                            using (new WaitingOperation(this))
                            {
                                using (var wiz = new ComparisonWizard(ComparisonMode.PACKAGE))
                                {
                                    if (wiz.ShowWizard(this, project) == System.Windows.Forms.DialogResult.OK)
                                    {
                                        m_gridDatasource.TempProjectToCoreProject();
                                        dataSourceChanged = true;
                                    }
                                }
                            }
                        }
                        else
                        {
                            m_gridDatasource.TempProjectToCoreProject();
                            m_gridDatasource.RootDiffProject = project;
                            dataSourceChanged = true;
                        }

                        // The package comparison, the package view and the caption update happen
                        // only after a change. A cancelled wizard leaves the form as it was.
                        if (dataSourceChanged)
                        {
                            DoPackageCompare();
                            InitPackageMode();
                            CheckInterfaceAndCaption();
                        }
                    }
                }
            }
            catch (SelsaRen.Common.Db.UnsupportedSqlServerException be)
            {
                MetroMessage.Warning(this, be.ConstructProductMessage(null), MessageBoxButtons.OK);
            }
            finally
            {
                SoftDisableMainForm(false);
            }
        }

        /// <summary>
        /// Sets the main form to Package Mode
        /// </summary>
        public void InitPackageMode()
        {
            this.UpdateMainFormView(ComparisonMode.PACKAGE);
            // Runs after the view switches to package mode, so the result grids are sized to the
            // fresh data.
            axPackageComparisonResults1.BestFitGrids();
        }

        /// <summary>
        /// Shows version form
        /// </summary>
        public void ShowVersionForm()
        {
            // Runs only for non-pro editions whose activation state is anything other than
            // IsNotActivated. The version string uses two digits for each part, so version 5.3
            // becomes "05.03".
            if (!Engine.Core.IsProVersion && Engine.Core.DiffActivationManager.State != Activation.ActivationState.IsNotActivated)
            {
                var curVer = string.Format("{0:00}.{1:00}",
                    SelsaRen.Common.Misc.ProductInfo.Instance.Version.Major,
                    SelsaRen.Common.Misc.ProductInfo.Instance.Version.Minor,
                    Engine.Core.IsEvaluation ? "E" : "");

                // The string is compared case-insensitively with the last version shown. If they
                // match, the form is skipped, so the edition info appears once per version and is
                // then recorded.
                if (string.Compare(curVer, GuiOptions.Instance.LastShownEditionInfoVersion, StringComparison.InvariantCultureIgnoreCase) == 0)
                {
                    return;
                }

                VersionForm.ShowForm(this);
                GuiOptions.Instance.LastShownEditionInfoVersion = curVer;
            }
            return;
        }

        #endregion



        #region Methods: Internal

        /// <summary>
        /// Show register dialog
        /// </summary>
        internal static void ShowCommunityForm()
        {
            // When called from a background thread, Invoke runs this same method on the UI thread,
            // where InvokeRequired is false and the else branch shows the form. If Instance is
            // null, the else branch runs directly and passes null as the owner.
            if (Instance != null && Instance.InvokeRequired)
            {
                Instance.Invoke(new ShowCommunityFormDelegate(MainForm.ShowCommunityForm));
            }
            else
            {
                SelsaRen.Diff.UI.Dialogs.CommunityEditionForm.ShowForm(Instance);
            }
        }

        /// <summary>
        /// Exports script in new SelsaRen Editor window
        /// </summary>
        /// <param name="idx">Connection index: master or target database</param>
        internal void DoProcScript(SelsaRen.Diff.Engine.ConnectionIndex idx)
        {
            try
            {
                SelsaRen.Common.Db.IDatabaseInfo conInfo;

                // Master selects Database1's connection info, and any other index value selects
                // Database2's.
                if (idx == SelsaRen.Diff.Engine.ConnectionIndex.Master)
                {
                    conInfo = m_gridDatasource.CP.Database1.DatabaseInfo;
                }
                else
                {
                    conInfo = m_gridDatasource.CP.Database2.DatabaseInfo;
                }

                // The catalog object is taken from the grid's current row. Its DDL and qualified
                // name are read for the side given by idx.
                var co = Grid.CurrentCatalogObjectInTheGrid;

                var ddl = string.Empty;
                var title = string.Empty;
                // Only Master and Target set the script and title. Any other index leaves both as
                // empty strings.
                if (idx == SelsaRen.Diff.Engine.ConnectionIndex.Master)
                {
                    ddl = co.DDL1;
                    title = string.Format(System.Globalization.CultureInfo.CurrentCulture, 
                        Properties.strings.ScriptForIn, co.QualifiedName1, 
                        m_gridDatasource.CP.Database1.DatabaseInfo.DatasourceDisplayName);
                }
                else if (idx == SelsaRen.Diff.Engine.ConnectionIndex.Target)
                {
                    ddl = co.DDL2;
                    title = string.Format(System.Globalization.CultureInfo.CurrentCulture, 
                        Properties.strings.ScriptForIn, co.QualifiedName2, 
                        m_gridDatasource.CP.Database2.DatabaseInfo.DatasourceDisplayName);
                }

                // Uses a fixed file name in the local application directory, overwritten on each
                // call. Encoding.Unicode writes UTF-16 with a byte-order mark.
                var tempFile = Commons.LocalAppDirectory + @"\ScriptDDL.sql";
                File.WriteAllText(tempFile, ddl, Encoding.Unicode);

                // The final argument is true only when the chosen side's source type is
                // SourceControl.
                Commons.ShowFileInSelsaRenEditor(conInfo, tempFile, title, true, conInfo.SourceType == SelsaRen.Common.Db.DataSourceType.SourceControl);
            }
            catch (UnauthorizedAccessException ex)
            {
                MetroMessage.Exception(this, ex);
            }
            catch (IOException ex)
            {
                MetroMessage.Exception(this, ex);
            }
        }

        /// <summary>
        /// Does project editing
        /// </summary>
        internal void DoProjectEdit()
        {
            // The layout is saved before the wizard runs, so the user's panel arrangement is kept
            // across the edit.
            SaveLayout();
            
            Engine.Core.TempProject = Engine.CoreProject.NewProject(Commons.CurrentProject);
            SoftDisableMainForm(true);
            try
            {
                // NONE and DATABASE take the database path here, the same as in DoRefreshInternal.
                // Any other mode is treated as a package comparison.
                if (m_mode == ComparisonMode.NONE || m_mode == ComparisonMode.DATABASE)
                {
                    using (var wiz = new SelsaRen.Diff.UI.Controls.Compare.ComparisonWizard())
                    {
                        // AfterProjectChanged runs whatever the wizard result, receiving true only
                        // on OK. Database editing therefore goes through the same post-change step
                        // as the database branch of DoProjectWizard.
                        AfterProjectChanged(wiz.ShowWizard(this, SelsaRen.Diff.UI.Controls.Compare.ComparisonWizard.WizardAction.EditProject) == System.Windows.Forms.DialogResult.OK);
                    }
                }
                else
                {
                    using (var wiz = new SelsaRen.Diff.UI.Controls.Compare.ComparisonWizard(ComparisonMode.PACKAGE))
                    {
                        if (wiz.ShowWizard(this, SelsaRen.Diff.UI.Controls.Compare.ComparisonWizard.WizardAction.EditProject) == System.Windows.Forms.DialogResult.OK)
                        {
                            // The package path promotes the temporary project, compares again and
                            // redraws only on OK. Cancelling leaves the form untouched.
                            m_gridDatasource.TempProjectToCoreProject();

                            DoPackageCompare();
                            InitPackageMode();
                        }
                    }                    
                }
            }
            finally
            {
                SoftDisableMainForm(false);
            }
        }

        /// <summary>
        /// Does project SaveAs
        /// </summary>
        internal void DoProjectSaveAs()
        {
            // Save-as is allowed only when a project exists. The caption is rechecked afterwards,
            // since the project's name or path may have changed.
            if (m_gridDatasource.IsExists)
            {
                m_gridDatasource.SaveAs();
                CheckInterfaceAndCaption();
            }
            else
            {
                MetroMessage.Info(this, Properties.GuiStrings.NoOpenedProjectsToBeSaved);
            }
        }

        /// <summary>
        /// Does refresh
        /// </summary>
        void DoRefreshInternal(bool retrieveFilesFromSC = false)
        {
            Logger.Info("DoRefreshInternal start");

            // With no project, a message is shown and the method returns before UpdateStatusBar.
            if (!m_gridDatasource.IsExists)
            {
                MetroMessage.Info(this, Properties.strings.NoProjectToRefresh);
                return;
            }

            if (m_mode == ComparisonMode.NONE || m_mode == ComparisonMode.DATABASE)
            {
                // The root project's checked profile is filled from CP before comparing again.
                // DoCompare then gets the form as owner, the source-control retrieval flag and
                // OnFinishLoading as its completion callback.
                m_gridDatasource.RootDiffProject.FillCheckedProfile(m_gridDatasource.CP);
                m_gridDatasource.DoCompare(this, true, retrieveFilesFromSC, OnFinishLoading);
                // The filter is applied as soon as DoCompare returns.
                ApplyFilter(true);
            }
            else
            {
                DoPackageCompare();
                InitPackageMode();
            }
            Logger.Info("DoRefreshInternal end");

            // Reached on both the database path and the package path, so the status bar always
            // reflects the refreshed state.
            UpdateStatusBar();
        }

        /// <summary>
        /// Does refresh
        /// </summary>
        internal void DoRefresh(bool retrieveFilesFromSC = false)
        {
            // Re-entry guard: a call made while a refresh is running, for example from an event
            // raised during the comparison, is ignored.
            if (!isRefreshing)
            {
                // The flag is raised before the form is disabled and lowered after it is
                // re-enabled. Both happen in the finally block, so an exception cannot leave
                // refreshing blocked for good.
                isRefreshing = true;
                SoftDisableMainForm(true);
                try
                {
                    DoRefreshInternal(retrieveFilesFromSC);
                }
                finally
                {
                    SoftDisableMainForm(false);
                    isRefreshing = false;
                }
            }
        }

        #endregion

    }
}
