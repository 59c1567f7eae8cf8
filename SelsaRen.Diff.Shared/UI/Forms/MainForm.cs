/*
 * Runs the main ribbon window of a schema and package comparison tool, and drives creating,
 * editing, refreshing and saving comparison projects. Dialogs fill a temporary project, which
 * MainGridDatasource.TempProjectToCoreProject promotes to the core project. A database or package
 * comparison then runs, and the window is rearranged to match. The m_mode field picks which path
 * edit and refresh take. Long user actions are wrapped in SoftDisableMainForm(true) and then
 * SoftDisableMainForm(false) inside try/finally, so grid and ribbon handlers stay detached while
 * dialogs and comparisons run. The static Instance lets code without a form reference reach the
 * window.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Management;
using System.Text;
using System.Windows.Forms;
using SelsaRen.Common.Db;
using SelsaRen.Common.Logging;
using SelsaRen.Common.Misc;
using SelsaRen.Common.ReactiveTelemetry;
using SelsaRen.Common.SC;
using SelsaRen.Common.UI;
using SelsaRen.Common.UI.Classes;
using SelsaRen.Common.UI.Controls;
using SelsaRen.Common.UI.Forms;
using SelsaRen.Engine;
using SelsaRen.Common.SsisCompareEngine;
using SelsaRen.Common.SsisLoader;
using SelsaRen.Diff.Shared.Common;
using SelsaRen.Diff.Shared.DiffCommon;
using SelsaRen.Diff.Shared.Properties;
using SelsaRen.Diff.Shared.UI.Controls.Compare;
using SelsaRen.Diff.Shared.UI.Controls.MainGrid;
using SelsaRen.Diff.Shared.UI.Options;
using SelsaRen.Diff.Shared.UI.ProgressInfos;
using SelsaRen.Common.Extensibility;
using SelsaRen.Diff.Shared.Engine;
using SelsaRen.Diff.Shared.Engine.Datasources;
using SelsaRen.Diff.Shared.Engine.Db;
using SelsaRen.Diff.Shared.Engine.Db.CatalogObjects;
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Docking;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraEditors;
using Application = System.Windows.Forms.Application;
using CheckedListBox = System.Windows.Forms.CheckedListBox;
using CloseReason = System.Windows.Forms.CloseReason;
using ContainerControl = DevExpress.XtraBars.Docking.ContainerControl;
using Control = System.Windows.Forms.Control;
using ErrorEventArgs = DevExpress.XtraEditors.Controls.ErrorEventArgs;
using Point = System.Drawing.Point;
using PrintDocument = DevExpress.XtraPrinting.PrintDocument;
using ProgressBar = System.Windows.Forms.ProgressBar;
using Size = System.Drawing.Size;
using Stopwatch = System.Diagnostics.Stopwatch;
using Timer = System.Windows.Forms.Timer;
using Stream = System.IO.Stream;

#pragma warning disable 4014

namespace SelsaRen.Diff.Shared.UI.Forms
{
    public partial class MainForm : RibbonForm
    {
	    #region Public variables

	    /// <summary>
	    /// Progress dialog used while a comparison runs; it is internal so other classes in the
	    /// assembly can reach it.
	    /// </summary>
	    internal DiffProgressForm progressBarFormForComparison;
        /// <summary>
        /// Holds the current comparison project and its results. Most actions here read or change
        /// it, and the protected GridDatasource property exposes the same object.
        /// </summary>
        public MainGridDatasource m_gridDatasource;

        #endregion
        #region Private variables

        /// <summary>
        /// Starts as NONE. The wizard sets it to DATABASE for SQL Server projects. The edit and
        /// refresh paths test it against PACKAGE, so any value other than PACKAGE, NONE included,
        /// takes the database path.
        /// </summary>
        private ComparisonMode m_mode = ComparisonMode.NONE;
        private DiffProgressForm m_progressBarFormForExecution;
	    private ResourcesTab m_resourcesTab = null;
        private ScriptExecutionProgressInfo m_scriptExecutionProgressInfo;
        private bool ObjectsLoaded;
        /// <summary>
        /// Holds the dock layout. It is set up in the constructor through
        /// InitializeWorkspaceManager, outside design mode.
        /// </summary>
        private WorkspaceManager m_workspaceManager;
        private const string WORKSPACE_NAME = "MainFormLayout";
        /// <summary>
        /// Guard that blocks a nested refresh; DoRefresh sets it and clears it.
        /// </summary>
        private bool isRefreshing = false;

        #endregion
        #region Controls

        private System.ComponentModel.IContainer components;
        private RibbonControl ribbonControl;
        private RibbonPage rpHome;
        private RibbonPageGroup rpgProjects;
        private RibbonPageGroup rpgActions;
        private RibbonStatusBar ribbonStatusBar1;
        private RibbonPage ribbonPage2;
        private DockManager dockManager;
        protected DockPanel dpDifferenceFilter;
        private ControlContainer dockPanel4_Container;
        protected DockPanel dpScriptDifferenceView;
        private ControlContainer dockPanel3_Container;
        private DockPanel panelContainer1;
        protected DockPanel dpObjectFilter;
        private ControlContainer dockPanel1_Container;
        protected DockPanel dpDifferencesByType;
        private ControlContainer dockPanel2_Container;
        protected AxDiffGrid grid;
        private RibbonPage rpView;
        private RibbonPageGroup rpgLayouts;
        private RibbonPageGroup rpgResults;
        private RibbonPageGroup rpgTools;
        private BarButtonItem bbiNew;
        private BarButtonItem bbiOpen;
        private BarButtonItem bbiEdit;
        private BarButtonItem bbiSave;
        private BarButtonItem bbiSync;
        private BarButtonItem bbiExport;
        private BarButtonItem bbiRefresh;
        private BarButtonItem bbiSelectAll;
        private BarSubItem bbiCheckUncheck;
        private BarButtonItem bbiOptions;
        private BarButtonItem bbiDataCompare;
        private BarButtonItem bbiSaveAs;
        private BarButtonItem bbiSaveAsBatch;
        private BarButtonItem bbiNewSSIS;
        private PopupMenu pmSave;
        private PopupMenu pmNew;
        private PopupMenu pmCheckUncheck;
        private BarButtonItem bbiCheckAll;
        private BarButtonItem bbiUncheckAll;
        private BarButtonItem bbiCheckSelected;
        private BarButtonItem bbiUncheckSelected;
        private BarButtonItem bbiCheckDifferent;
        private BarButtonItem bbiCheckAdditional;
        private BarButtonItem bbiCheckMissing;
        private BarButtonItem bbiUncheckDifferent;
        private BarButtonItem bbiUncheckAdditional;
        private BarButtonItem bbiUncheckMissing;
        private BarButtonItem bbiHtmlSimpleReport;
        private BarButtonItem bbiHtmlReport;
        private BarButtonItem bbiHtmlSchemaReport;
        private PopupMenu pmExportToSchema;
        private BarButtonItem bbiSchemaReportSourceObjects;
        private BarButtonItem bbiSchemaReportDestinationObjects;
        private BarButtonItem bbiXmlReport;
        private BarButtonItem bbiExcelReport;
        private BarButtonItem bbiDatabaseExport;
        private BarButtonItem bbiExportSQL;
        private BarButtonItem bbiExportDatasource;
        private BarButtonItem bbiExportDifferentialSnapshot;
        private BarButtonItem bbiComparisonSummary;
        private PopupMenu pmExport;
        private MergeDiffTool mergeDiffTool;
        private DifferenceType differenceType1;
        private AxDiffCodes axDiffCodes1;
        private AxObjectFilter axObjectFilter1;
        private BarButtonItem bbiExpand;
        private BarButtonItem bbiCollapse;
        private BarButtonItem bbiSortBy;
        private BarButtonItem bbiAutosize;
        private BarButtonItem bbiFitToScreen;
        protected BarCheckItem bbiScriptDifferenceView;
        protected BarCheckItem bbiDiffsByType;
        protected BarCheckItem bbiDiffFilter;
        protected BarCheckItem bbiObjectFilter;
        protected BarCheckItem bbiFind;
        private RibbonPageGroup rpgGrouping;
        private RibbonPageGroup rpgColumns;
        private RibbonPageGroup rpgPanels;
        private BarStaticItem bsiServer1;
        private BarStaticItem bsiDatabase1;
        private BarStaticItem bsiDirection;
        private BarStaticItem bsiDatabase2;
        private BarStaticItem bsiServer2;
        private BarStaticItem bsiChecked;
        private BarStaticItem bsiExcluded;
        private BarCheckItem bbiGroupByDiff;
        private BarCheckItem bbiGroupByObject;
        private BarCheckItem bbiNoGrouping;
        private BarCheckItem bbiLeftAligned;
        private BarCheckItem bbiCentered;
        private XtraUserControl pnlDatabase;
        private axPackageComparisonResults axPackageComparisonResults1;
        private BarCheckItem bbiObjectFilterSSIS;
        private BarCheckItem bbiScriptDifferenceViewSSIS;
        private BarAndDockingController barAndDockingController1;

        #endregion
        #region Initialize

        /// <summary>
        /// The order of these steps matters. InitializeUI must run first because
        /// InitializeObjectFilterEvents subscribes to the grid it creates, and a null grid would
        /// throw there. Everything after the DesignMode check runs only in the live application.
        /// </summary>
        public MainForm()
        {
            InitializeUI();
            InitializeObjectFilterEvents();
            InitializeComponent();

            DevExpress.Dialogs.Core.Localization.DialogsLocalizer.Active = new CustomDialogLocalizer();

            // In the designer the form stops here, so Instance is never set and no runtime
            // handlers are attached.
            if (DesignMode) return;
            InitializeResourcesTab();
            InitializeIcons();
            InitializeWorkspaceManager();
            CheckInterfaceAndCaption();

            // Instance is published before the handlers are attached, so ShowCommunityForm can
            // find this window from then on.
            Instance = this;
            EnableRibbonCommands();

            // These subscriptions are the same set that SoftDisableMainForm(false) adds. The form
            // therefore starts in the enabled state, and SoftDisableMainForm(true) can detach
            // them.
            grid.SelectionChanged += Grid_SelectionChanged;
            grid.CellValueChanged += Grid_CellValueChanged;
            grid.OnUpdateGrouping += Grid_OnUpdateGrouping;

            axPackageComparisonResults1.OnUpdatePanels += AxPackageComparisonResults1_OnUpdatePanels;
            grid.OnViewDifferences += DoViewDifferencesAlt;

            ribbonControl.ShowCustomizationMenu += RibbonControl_ShowCustomizationMenu;

            SelsaRen.Common.MergeDiff.UI.Classes.Elements.Initialize(MergeDiff.MergedSessionUI1);
        }

        /// <summary>
        /// Derived forms can override this to keep their dock layout in another file. By default it
        /// points at the shared GUI options layout path.
        /// </summary>
        protected virtual string WorkspaceManagerFilepath => GuiOptionsBase.DockLayoutFilepath;

        public static MainForm Instance { get; private set; }

        public AxDiffGrid Grid
        {
            get => grid;
            set => grid = value;
        }
        

        protected MainGridDatasource GridDatasource
        {
            get => m_gridDatasource;
            set => m_gridDatasource = value;
        }

        protected MergeDiffTool MergeDiff => mergeDiffTool;

        protected AxDiffCodes DifferenceFilter
        {
            get => axDiffCodes1;
            set => axDiffCodes1 = value;
        }

        public AxObjectFilter AxObjectFilter1
        {
            get => axObjectFilter1;
            set => axObjectFilter1 = value;
        }

        public DifferenceType DifferenceType
        {
            get => differenceType1;
            set => differenceType1 = value;
        }
        
        protected BarStaticItem BsiDirection => bsiDirection;
        
        /// <summary>
        /// Virtual so derived forms can supply their own grid, filter and datasource objects.
        /// Whatever it creates must exist before InitializeComponent and the event wiring in the
        /// constructor use those fields.
        /// </summary>
        protected virtual void InitializeUI()
        {
            m_gridDatasource = new MainGridDatasource();

            grid = new AxDiffGrid();
            axDiffCodes1 = new AxDiffCodes();
            axObjectFilter1 = new AxObjectFilter();
            differenceType1 = new DifferenceType();
        }
        
        /// <summary>
        /// Reports a panel toggle to telemetry as a move between two states. A checked button is
        /// sent as disabled to enabled, and an unchecked one as enabled to disabled.
        /// </summary>
        public static void FeatureChange(string featureCategory, string featureName, bool buttonChecked)
        {
            if(buttonChecked)
                Telemetry.Instance.FeatureChange(featureCategory, featureName, strings.TelemetryPanelDisabled, strings.TelemetryPanelEnabled);
            else
                Telemetry.Instance.FeatureChange(featureCategory, featureName, strings.TelemetryPanelEnabled, strings.TelemetryPanelDisabled);
        }

        public virtual void InitializeObjectFilterEvents()
        {
            grid.OnEditFilter += OnEditFilter;
        }
        
        /// <summary>
        /// Takes the data compare, SSIS and several export commands off the ribbon, so a MySQL
        /// session offers only the schema features that remain.
        /// </summary>
        protected void AdjustMainUIForMySQL()
        {
            ribbonControl.Items.Remove(bbiDataCompare);
            ribbonControl.Items.Remove(bbiNewSSIS);
            ribbonControl.Items.Remove(bbiExportDatasource);
            bbiNew.ButtonStyle = 0;
            ribbonControl.Items.Remove(bbiDatabaseExport);
            ribbonControl.Items.Remove(bbiExportDifferentialSnapshot);
            ribbonControl.Items.Remove(bbiExportSQL);
        }

        /// <summary>
        /// Performs minimal UI changes for locking/unlocking this form to ensure that all activities performed on this form,
        /// regardless of the nature of the activity, will not be interrupted/hang.
        /// By default, this method will lock the form.
        /// The function itself must not contain activities that can attain lock on UI, i.e. DoEvents or other
        /// blocking functions.
        /// </summary>
        /// <param name="disable"><b>True</b>to lock the form or <b>false</b> to unlock it.</param>
        protected void SoftDisableMainForm(bool disable = true)
        {
            // Disabling removes every handler the constructor added, plus the edit-filter handler
            // and the grid's own events. Enabling adds the same set back and refreshes the grid
            // view. Calls must come in true-then-false pairs. Two enables in a row would subscribe
            // each handler twice, and every grid event would then fire its handler twice.
            if (disable)
            {
                grid.SelectionChanged -= Grid_SelectionChanged;
                grid.CellValueChanged -= Grid_CellValueChanged;
                grid.OnUpdateGrouping -= Grid_OnUpdateGrouping;

                axPackageComparisonResults1.OnUpdatePanels -= AxPackageComparisonResults1_OnUpdatePanels;
                grid.OnViewDifferences -= DoViewDifferencesAlt;
                AddRemoveOnEditFilter(true);

                ribbonControl.ShowCustomizationMenu -= RibbonControl_ShowCustomizationMenu;

                // Detaching the grid's own events stops the grid from reacting while its data is
                // being replaced.
                grid.DetachGridEvents();
            }
            else
            {
                grid.SelectionChanged += Grid_SelectionChanged;
                grid.CellValueChanged += Grid_CellValueChanged;
                grid.OnUpdateGrouping += Grid_OnUpdateGrouping;

                axPackageComparisonResults1.OnUpdatePanels += AxPackageComparisonResults1_OnUpdatePanels;
                grid.OnViewDifferences += DoViewDifferencesAlt;
                AddRemoveOnEditFilter(false);

                ribbonControl.ShowCustomizationMenu += RibbonControl_ShowCustomizationMenu;

                grid.AttachGridEvents();

                // After the handlers return, LayoutChanged and RefreshData redraw the grid.
                // Changes made while the events were detached then become visible.
                grid.GridView.LayoutChanged();
                grid.GridView.RefreshData();
            }
        }

        /// <summary>
        /// Virtual so derived forms can attach a different edit-filter handler. SoftDisableMainForm
        /// calls it with remove=true when disabling and remove=false when enabling.
        /// </summary>
        public virtual void AddRemoveOnEditFilter(bool remove)
        {
            if (remove)
            {
                grid.OnEditFilter -= OnEditFilter;
            }
            else
            {
                grid.OnEditFilter += OnEditFilter;
            }
        }

        /// <summary>
        /// Displays Project Wizard dialog and performs comparison with the new project.
        /// </summary>
        protected virtual bool InitDoProjectWizard(DiffProject project)
        {
            // A SQL Server project opens the default database wizard, and any other project opens
            // the wizard in PACKAGE mode. In both cases OK promotes the temporary project to the
            // core project and returns true. Cancel returns false and leaves the core project
            // unchanged.
            if (project.IsSqlServerProject)
            {
                using (var form = new ComparisonWizard())
                {
                    if (form.ShowWizard(this, project) == DialogResult.OK)
                    {
                        m_gridDatasource.TempProjectToCoreProject();
                        return true;
                    }
                }
            }
            else
            {
                using (var form = new ComparisonWizard(ComparisonMode.PACKAGE))
                {
                    if (form.ShowWizard(this, project) == DialogResult.OK)
                    {
                        m_gridDatasource.TempProjectToCoreProject();
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Displays Manage Projects dialog and continues process based on user's choice.
        /// </summary>
        protected virtual void DoProjectWizard()
        {
            // The first steps copy the current project into Core.TempProject before any dialog
            // opens. The management dialog and wizards then work on that copy, and the live
            // project stays intact until TempProjectToCoreProject runs.
            ProjectFactory f = new ProjectFactory();
            f.ProjectAccessorFactory = new DefaultProjectAccessorFactory();

            bool projectRun = false;
            DiffProject diffProject = null;
            Core.TempProject = CoreProject.NewProject(Commons.CurrentProject);
            // The finally block at the end re-enables the form. It does so on every exit path: the
            // early returns after a failed connection or a failed rights check, and the
            // unsupported-server catch.
            SoftDisableMainForm(true);
            try
            {
                ShowVersionForm();
                using (var manageProjects = new ProjectManagementForm(f))
                {
                    manageProjects.RecentFolders = GuiOptions.Instance.RecentFolders;
                    manageProjects.SelectedFolder = GuiOptions.Instance.SelectedFolder;
                    if (DialogResult.OK == manageProjects.ShowDialog(this))
                    {
                        projectRun = manageProjects.RunImmediately;
                        diffProject = manageProjects.CurrentProject as DiffProject;
                    }
                    // Recent and selected folders are written back even when the dialog is
                    // cancelled. Folder navigation inside the dialog is therefore kept either way.
                    GuiOptions.Instance.SetRecentFolders(manageProjects.RecentFolders);
                    GuiOptions.Instance.SelectedFolder = manageProjects.SelectedFolder;
                }

                // diffProject stays null on cancel, and also when the chosen project is not a
                // DiffProject. In both cases nothing else happens.
                if (diffProject != null)
                {
                    bool result = false;
                    if (diffProject.IsSqlServerProject)
                    {
                        // this is not SSIS mode
                        if (projectRun)
                        {
                            // this project has already been run, so it contains complete data on whether its sources
                            // are files or databases. Open project and do comparison.
	                        DiffDataSourceType dataSourceType1 = Commons.TemporaryProject.Database1.DatabaseInfo.DiffSourceType;
	                        // Snapshot and backup sources need a datasource object created from
	                        // the project database before TryConnectToDatabase can open them.
	                        // Other source types are connected as they are.
	                        if (dataSourceType1 == DiffDataSourceType.Snapshot || dataSourceType1 == DiffDataSourceType.Backup)
	                        {
		                        Commons.TemporaryProject.Database1.Datasource =
			                        DatasourceFactory.CreateDataSource(Commons.TemporaryProject.Database1);
	                        }
							
	                        // A failed connection leaves the method before m_mode and
	                        // AfterProjectChanged are touched, so the window keeps its previous
	                        // project state.
	                        if (!Commons.TryConnectToDatabase(Commons.TemporaryProject.Database1, Commons.TemporaryProject.Database1.DatabaseInfo)) return;

							DiffDataSourceType dataSourceType2 = Commons.TemporaryProject.Database2.DatabaseInfo.DiffSourceType;
							if (dataSourceType2 == DiffDataSourceType.Snapshot || dataSourceType2 == DiffDataSourceType.Backup)
	                        {
		                        Commons.TemporaryProject.Database2.Datasource =
			                        DatasourceFactory.CreateDataSource(Commons.TemporaryProject.Database2);
	                        }

							// The second source is checked the same way as the first. Both must
							// connect before the rights check and before the project is promoted.
							if (!Commons.TryConnectToDatabase(Commons.TemporaryProject.Database2, Commons.TemporaryProject.Database2.DatabaseInfo)) return;

							//Check DBO right for Databases
							if (!AxConnectTo2DB.CheckDboRights())
							{
								// Without the required rights the run stops here, before
								// promotion, and the core project is left unchanged.
								return;
							}

                            // Promotion happens only after both connections and the rights check
                            // have passed. The schema initialisation below then runs on the
                            // promoted databases.
                            m_gridDatasource.TempProjectToCoreProject();

							// A source-control source that is not native is initialised from its
							// DatabaseInfo. Every other source uses the parameterless InitSF.
							if (Commons.TemporaryProject.Database1.DatabaseInfo.DiffSourceType == DiffDataSourceType.SourceControl
                                && !Commons.TemporaryProject.Database1.DatabaseInfo.IsNative)
                            {
                                Commons.TemporaryProject.Database1.InitSF(Commons.TemporaryProject.Database1.DatabaseInfo);
                            }
                            else
                            {
                                Commons.TemporaryProject.Database1.InitSF();
                            }

                            if (Commons.TemporaryProject.Database2.DatabaseInfo.DiffSourceType == DiffDataSourceType.SourceControl
                                && !Commons.TemporaryProject.Database2.DatabaseInfo.IsNative)
                            {
                                Commons.TemporaryProject.Database2.InitSF(Commons.TemporaryProject.Database2.DatabaseInfo);
                            }
                            else
                            {
                                Commons.TemporaryProject.Database2.InitSF();
                            }

                            // Marks the project as existing so that save, refresh and edit accept
                            // it. Refresh and save-as both check IsExists on the datasource first.
                            diffProject.IsExists = true;
                            m_gridDatasource.RootDiffProject = diffProject;
                            result = true;
                        }
                        else
                        {
                            // project will be accessible to user and will be refreshed after it is altered. Open project wizard.
                            using (new WaitingOperation(this))
                            {
                                // When the wizard is cancelled, result stays false, and
                                // AfterProjectChanged below receives false.
                                result = InitDoProjectWizard(diffProject);
                            }
                        }
                        // The mode is set to DATABASE whether or not the wizard succeeded. The
                        // later edit and refresh calls then take the database path.
                        m_mode = ComparisonMode.DATABASE;
                        // Normalize GUI according to new project.
                        AfterProjectChanged(result);
                    }
                    else
                    {
						LogHelper.LogSSIS();
						// this is SSIS mode
						if (projectRun)
                        {
                            // A package project chosen to run at once is promoted straight away,
                            // with no connection checks. The package compare then reaches its
                            // sources itself.
                            m_gridDatasource.TempProjectToCoreProject();
                            m_gridDatasource.RootDiffProject = diffProject;
                            result = true;
                        }
                        else
                        {
                            using (new WaitingOperation(this))
                            {
                                result = InitDoProjectWizard(diffProject);
                            }
                        }

                        // Package mode compares only on success. Unlike the database path, a
                        // cancelled wizard leaves the form as it was.
                        if (result)
                        {
                            // run comparison immediately
                            DoPackageCompare();
                            InitPackageMode();
                            CheckInterfaceAndCaption();
                        }
                    }
                }
            }
            catch (UnsupportedSqlServerException ex)
            {
                // An unsupported server version shows a warning and ends the action. The finally
                // block still re-enables the form.
                MetroMessage.Warning(this, ex.ConstructProductMessage(), MessageBoxButtons.OK);
                return;
            }
            finally
            {
                SoftDisableMainForm(false);
			}
        }

        /// <summary>
        /// Switches the main view to the package layout and then best-fits the result grids. This
        /// must run after DoPackageCompare so the columns fit the new results.
        /// </summary>
        public void InitPackageMode()
        {
            // normalize GUI according to new project
            UpdateMainFormView(ComparisonMode.PACKAGE);

            axPackageComparisonResults1.BestFitGrids();
        }

        public virtual void ShowVersionForm()
        {
            // The edition notice is skipped for Pro builds and for unlicensed community
            // activations. Everyone else sees it once per version string.
            if (!Core.IsProVersion && Core.DiffActivationManager.State != SelsaRen.Activation.ActivationState.UnlicensedCommunity)
            {
                // The version string is formed as two-digit major, a dot, two-digit minor, and E
                // for evaluation builds. For example, version 12.3 in evaluation gives "12.03E". A
                // later upgrade or a change out of evaluation produces a new string, so the notice
                // appears again.
                var ver = $"{ProductInfo.Instance.Version.Major:00}.{ProductInfo.Instance.Version.Minor:00}{(Core.IsEvaluation ? "E" : "")}";
                // The comparison ignores case and culture, so a stored "12.03e" counts as already
                // shown.
                if (string.Compare(ver, GuiOptions.Instance.LastShownEditionInfoVersion, StringComparison.InvariantCultureIgnoreCase) == 0)
                {
                    return;
                }

                VersionForm.ShowForm(this);
                // The version is stored only after the form has been shown. The notice is
                // therefore marked as seen only once it has actually appeared.
                GuiOptions.Instance.LastShownEditionInfoVersion = ver;
            }
        }

        internal static void ShowCommunityForm()
        {
            // Called from a worker thread, it re-invokes itself on the UI thread of the main
            // window. On that thread InvokeRequired is false, so the second call goes straight to
            // showing the form.
            if (Instance != null && Instance.InvokeRequired)
                Instance.Invoke(new ShowCommunityFormDelegate(ShowCommunityForm));
            else
                CommunityEditionForm.ShowForm(Instance);
        }
        
        /// <summary>
        /// Views currently selected object as a script in integrated editor.
        /// </summary>
        /// <param name="isMaster">"True" if the view is for master pane.</param>
        public virtual void DoProcScript(bool isMaster)
        {
            try
            {
                // The side flag picks which database's info and which DDL text are used. The info
                // selects the editor connection, and the DDL and qualified name fill the script
                // and the caption.
                DiffDatabaseInfo info;
                if (isMaster)
                {
                    info = m_gridDatasource.CP.Database1.DatabaseInfo;
                }
                else
                {
                    info = m_gridDatasource.CP.Database2.DatabaseInfo;
                }


                CatalogObject obj = grid.CurrentCatalogObjectInTheGrid;
                string scriptText = String.Empty;
                string caption = String.Empty;

                if (isMaster)
                {
                    scriptText = obj.DDL1;
                    caption = string.Format(CultureInfo.CurrentCulture, strings.ScriptForIn, obj.QualifiedName1, m_gridDatasource.CP.Database1.DatabaseInfo.DatasourceDisplayName);
                }
                else
                {
                    scriptText = obj.DDL2;
                    caption = string.Format(CultureInfo.CurrentCulture, strings.ScriptForIn, obj.QualifiedName2, m_gridDatasource.CP.Database2.DatabaseInfo.DatasourceDisplayName);
                }

                // Every call overwrites the same ScriptDDL.sql in the local application directory.
                // Opening the script for a second object therefore replaces the first object's
                // text on disk.
                string filePath = Commons.LocalAppDirectory + @"\ScriptDDL.sql";
                // Encoding.Unicode writes the text as UTF-16 little-endian with a byte-order mark.
                File.WriteAllText(filePath, scriptText, Encoding.Unicode);
                Commons.ShowFileInSelsaRenEditor(info, filePath, caption);
            }
            catch (UnauthorizedAccessException ex)
            {
                // Only access and I/O failures are shown as messages. Any other exception leaves
                // the method to the caller.
                MetroMessage.Exception(this, ex);
            }
            catch (IOException ex)
            {
                MetroMessage.Exception(this, ex);
            }
        }

        protected virtual void InitDoProjectEdit()
        {
            // Any mode but PACKAGE edits a database comparison; a package project is edited and
            // recompared at once after OK.
            if (m_mode != ComparisonMode.PACKAGE)
            {
                // The edit wizard works on the temporary project. Its OK result goes to
                // AfterProjectChanged, which brings the window into line with the edited project.
                using (ComparisonWizard wizard = new ComparisonWizard())
                {
                    AfterProjectChanged(
                        wizard.ShowWizard(this, ComparisonWizard.WizardAction.EditProject) == DialogResult.OK);
                }
            }
            else
            {
                using (ComparisonWizard wizard = new ComparisonWizard(ComparisonMode.PACKAGE))
                {
                    if (wizard.ShowWizard(this, ComparisonWizard.WizardAction.EditProject) == DialogResult.OK)
                    {
                        // A package project must be promoted before DoPackageCompare, because the
                        // compare reads the core project.
                        m_gridDatasource.TempProjectToCoreProject();

                        DoPackageCompare();
                        InitPackageMode();
                    }
                }
            }
        }

        /// <summary>
        /// Performs logic for edition of current project.
        /// </summary>
        public void DoProjectEdit()
        {
            // The dock layout is saved before the wizard opens, so arrangement changes made so far
            // are kept. Copying the current project to the temporary one gives the wizard
            // something to edit without touching the live project on cancel.
            SaveLayout();
            InitTempProjectFromCurrent();
            // The handlers stay detached while the wizard runs. The finally block restores them
            // even if the wizard throws.
            SoftDisableMainForm(true);
            try
            {
                InitDoProjectEdit();
            }
            finally
            {
                SoftDisableMainForm(false);
			}
        }

        public void DoProjectSaveAs()
        {
            // Save-as applies only when a project exists. After saving, the caption and interface
            // are refreshed for the new name.
            if (m_gridDatasource.IsExists)
            {
                m_gridDatasource.SaveAs();
                CheckInterfaceAndCaption();
            }
            else
            {
                MetroMessage.Info(this, GuiStrings.NoOpenedProjectsToBeSaved);
            }
        }
        
        /// <summary>
        /// Refreshes the open project. With no project it only shows a message and returns, and the
        /// status bar is not updated on that path.
        /// </summary>
        protected void DoRefreshInternal(bool retrieveFilesFromSC = false)
        {
            Logger.Info("DoRefreshInternal start");
            if (!m_gridDatasource.IsExists)
            {
                MetroMessage.Info(this, strings.NoProjectToRefresh);
                return;
            }

            if (m_mode != ComparisonMode.PACKAGE)
            {
                // The checked profile of the root project is filled from the core project before
                // the compare. The compare callback OnFinishLoading and the filter that follows
                // then work with current check states.
                m_gridDatasource.RootDiffProject.FillCheckedProfile(m_gridDatasource.CP);
                // retrieveFilesFromSC is passed on so that a source-control refresh can fetch the
                // files again. OnFinishLoading is handed in as the callback for when loading ends.
                m_gridDatasource.DoCompare(this, true, retrieveFilesFromSC, OnFinishLoading);
                ApplyFilter(true);
            }
            else
            {
                // Package projects are compared again in full, and the package layout is applied
                // again.
                DoPackageCompare();
                InitPackageMode();
            }
            Logger.Info("DoRefreshInternal end");
            // The status bar is updated after either branch, so the checked and excluded counts
            // and the source names follow the new results.
            UpdateStatusBar();
        }

        /// <summary>
        /// Performs logic for refreshing current project.
        /// </summary>
        internal void DoRefresh(bool retrieveFilesFromSC = false)
        {
	        // A refresh that starts while one is already running returns at once. The running
	        // refresh is left to finish alone.
	        if (isRefreshing)
	        {
				return;
	        }

			isRefreshing = true;

			// The handlers stay detached during the refresh. The finally block re-enables the form
			// and clears the guard even if the compare throws, so an exception never leaves
			// refreshing blocked.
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

        #endregion
    }
}
