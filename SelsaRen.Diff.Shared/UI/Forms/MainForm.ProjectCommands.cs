/*
 * Holds MainForm's project and ribbon commands: starting, opening, closing and saving comparison
 * projects through the ComparisonWizard, wiring ribbon buttons to handlers, exporting reports, and
 * keeping dock panels sized and in step with their toggle buttons. The new and open flows follow
 * one pattern: when a grid datasource exists, CheckAndSaveProject must return true before
 * DoProjectClose frees and replaces the core projects. Core.TempProject is then seeded and the
 * wizard is shown, and its dialog result drives AfterProjectChanged or the package-mode steps.
 * m_mode decides whether export and fit-to-screen act on the database grid or on the package
 * results control, and panel visibility changes are written back to GuiOptions.
 */
using System;
using System.Diagnostics;
using System.Resources;
using System.Windows.Forms;
using SelsaRen.Common.ReactiveTelemetry;
using SelsaRen.Common.UI.Forms;
using SelsaRen.Diff.Shared.Cli;
using SelsaRen.Diff.Shared.Common;
using SelsaRen.Diff.Shared.DiffCommon;
using SelsaRen.Diff.Shared.Engine;
using SelsaRen.Diff.Shared.Engine.Db.CatalogObjects;
using SelsaRen.Diff.Shared.UI.Options;
using SelsaRen.Diff.Shared.UI.ProgressInfos;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Docking;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;

namespace SelsaRen.Diff.Shared.UI.Forms
{
    public partial class MainForm : RibbonForm
    {
        /// <summary>
        /// Cancels any dock resize that would take a panel below a minimum scaled by the display
        /// factor; for example, a width factor of 1.5 gives 390 for the left panels, 210 when the
        /// object filter is hidden, 375 for the difference filter and 225 for the script view
        /// height, which is also scaled by the width factor.
        /// </summary>
        private void DockManager_Sizing(object sender, SizingEventArgs e)
        {
            var size = (int)(260 * GetScaleFactor().Width);
            var minWidth = (int)(140 * GetScaleFactor().Width);
            var wideSize = (int)(250 * GetScaleFactor().Width);
            var minDetailHeight = (int)(150 * GetScaleFactor().Width);

            // Matches the object filter or differences-by-type panel, or a container panel whose
            // first control is one of them, so both the panel and its parent container get the
            // same limit.
            if (e.Panel == dpDifferencesByType || e.Panel == dpObjectFilter ||
               (e.Panel.Controls.Count > 0 && (e.Panel.Controls[0] == dpObjectFilter || e.Panel.Controls[0] == dpDifferencesByType)))
            {
                // With the object filter hidden, the smaller minWidth limit is used; otherwise the
                // wider size limit applies.
                if (dpObjectFilter.Visibility == DockVisibility.Hidden)
                {
                    if (e.NewSize.Width < minWidth)
                    {
                        e.Cancel = true;
                    }
                }
                else if (e.NewSize.Width < size)
                {
                    e.Cancel = true;
                }
            }
            else if (e.Panel == dpDifferenceFilter)
            {
                if (e.NewSize.Width < wideSize)
                {
                    e.Cancel = true;
                }
            }
            else if (e.Panel == dpScriptDifferenceView)
            {
                if (e.NewSize.Height < minDetailHeight)
                {
                    e.Cancel = true;
                }
            }
        }

        /// <summary>
        /// Writes a comparison summary log to a file the user picks and then offers to open it;
        /// nothing is written if the save dialog is cancelled.
        /// </summary>
        protected virtual void DoComparisonSummary()
        {
            Telemetry.Instance.FeatureClick(Properties.strings.ExportReports, Properties.strings.ComparisonSummaryReport, null);

            using (XtraSaveFileDialog sfd = new XtraSaveFileDialog())
            {
                // The export template is set on the shared TagsHelper before the suggested file
                // name is requested from that same instance.
                TagsHelper.Instance.Template = GuiOptions.Instance.ExportTemplateMapper["Comparison summary"];
                sfd.FileName = TagsHelper.Instance.GetComparisonSummaryName();
                sfd.Filter = "Log file (*.log)|*.log";
                sfd.DefaultExt = ".log";

                if (sfd.ShowDialog() == DialogResult.OK)
                {
                    // Builds the summary for the chosen path; the success question below is asked
                    // only once this call has returned.
                    CliComparisonSummary cliSummary = new CliComparisonSummary(true, sfd.FileName);
                    cliSummary.CreateComparisonSummary(false);

                    DialogResult result = MetroMessage.Question(this,
                        string.Format(Properties.strings.ComparisonSummarySuccessfullyGenerated + "\n\n{1}", sfd.FileName, Properties.strings.DoYouWantToOpenFile), MessageBoxButtons.YesNo);

                    if (result == DialogResult.Yes)
                    {
                        // Process.Start opens the log in its associated program; any failure is
                        // shown as a warning and logged, not rethrown.
                        try
                        {
                            Process.Start(sfd.FileName);
                        }
                        catch (Exception e)
                        {
                            MetroMessage.Warning(this, e.Message, MessageBoxButtons.OK);
                            AppLog.Warning(e.Message);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Reopens the first entry of the recent projects list, returning silently when the list is
        /// empty or that entry's path is null or empty.
        /// </summary>
        protected void DoLastOpenedProject()
        {
            if (GuiOptions.Instance.RecentProjects.Count == 0) return;
            string filePath = GuiOptions.Instance.RecentProjects[0].FilePath;

            if (string.IsNullOrEmpty(filePath)) return;

            InitLastOpenedProject(filePath);
        }

        /// <summary>
        /// Seeds TempProject from the current project, then runs the wizard in open mode on the
        /// given file; AfterProjectChanged gets true only for an OK result.
        /// </summary>
        protected virtual void InitLastOpenedProject(string filename)
        {
            Core.TempProject = CoreProject.NewProject(Commons.CurrentProject);
            using (var wizard = new ComparisonWizard())
            {
                AfterProjectChanged(wizard.ShowWizard(this, ComparisonWizard.WizardAction.OpenProject, filename) == DialogResult.OK);
            }
        }

        /// <summary>
        /// Runs the package comparison modally: the progress form is kept in
        /// progressBarFormForComparison only while the dialog is open and is cleared to null
        /// afterwards.
        /// </summary>
        private void DoPackageCompare()
        {
            var progress = new ComparisonPackagesProgressInfo(Commons.TemporaryProject.PackageProject);

            progressBarFormForComparison = new DiffProgressForm(progress, true);

            progress.ProgressForm = progressBarFormForComparison;
            // The work handler is attached before ShowDialog so the reload and comparison run when
            // the progress form starts its work.
            progress.OnStartWork += ReloadAndComparePackages;
            // ObjectsLoaded is true only when the progress dialog closes with OK.
            ObjectsLoaded = DialogResult.OK == progressBarFormForComparison.ShowDialog(this);
            progressBarFormForComparison = null;
        }

        /// <summary>
        /// Closes the project, then refreshes the interface, caption and status bar so they reflect
        /// the empty state.
        /// </summary>
        protected void DoProjectClose()
        {
            ProcessProjectCloseInternal();
            CheckInterfaceAndCaption();
            ClearStatusBar();
        }

        /// <summary>
        /// Frees the structure project when there is one, clears both result views, and puts fresh
        /// root diff and structure projects in place so later commands find new projects.
        /// </summary>
        protected virtual void ProcessProjectCloseInternal()
        {
            if (Core.StructureProject != null)
                Core.StructureProject.Free();

            grid.Clear();

            axPackageComparisonResults1.Clear();
            Commons.RootDiffProject = Commons.CreateProject();
            Core.StructureProject = Core.NewProject();
        }

        /// <summary>
        /// Starts a database comparison project; a false result from CheckAndSaveProject aborts and
        /// leaves the open project as it is.
        /// </summary>
        protected virtual void DoProjectNew()
        {
            if (m_gridDatasource.IsExists)
            {
                if (!CheckAndSaveProject())
                {
                    return;
                }

                DoProjectClose();
            }

            // The temp project is seeded before the wizard runs, because the wizard's result is
            // later copied from it into the core project.
            InitTempProjectFromCurrent();

            var project = Commons.RootDiffProject;
            project.New();

            bool done = InitComparisonWizardNewProject(project);

            AfterProjectChanged(done);

            // The grid's find panel is set from the Find button whether or not the wizard
            // finished.
            grid.ShowHideFindPanel(bbiFind.Checked);
        }

        protected virtual void InitTempProjectFromCurrent()
        {
            Core.TempProject = CoreProject.NewProject(Commons.CurrentProject);
        }

        /// <summary>
        /// On OK, copies the temp project into the core project, switches to database mode and
        /// updates the caption, returning true; on cancel, mode and caption are untouched and false
        /// is returned.
        /// </summary>
        public virtual bool InitComparisonWizardNewProject(DiffProject project)
        {
            using (var wizard = new ComparisonWizard(ComparisonMode.DATABASE))
            {
                if (wizard.ShowWizard(this, project) == DialogResult.OK)
                {
                    m_gridDatasource.TempProjectToCoreProject();
                    m_mode = ComparisonMode.DATABASE;
                    SetCaption();
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Starts an SSIS package project, allowed only in the Pro edition; other editions get an
        /// info message and nothing changes.
        /// </summary>
        private void DoProjectNewSSIS()
        {
            if (!Core.IsProVersion)
            {
                MetroMessage.Info(this, Properties.strings.SsisEditionInfo);
                return;
            }

            if (m_gridDatasource.IsExists)
            {
                if (!CheckAndSaveProject())
                {
                    return;
                }

                DoProjectClose();
            }

            Core.TempProject = CoreProject.NewProject(Commons.CurrentProject);

            var project = Commons.RootDiffProject;
            // The project is marked as not SQL Server before New() resets it for the wizard.
            project.IsSqlServerProject = false;
            project.New();

            using (var wizard = new ComparisonWizard(ComparisonMode.PACKAGE))
            {
                // On OK the order matters: the temp project becomes the core project, the packages
                // are compared, package mode is set up, and only then are mode, caption, view and
                // column widths switched to the package results.
                if (wizard.ShowWizard(this, project) == DialogResult.OK)
                {
                    m_gridDatasource.TempProjectToCoreProject();
                    DoPackageCompare();
                    InitPackageMode();
                    m_mode = ComparisonMode.PACKAGE;
                    SetCaption();
                    UpdateMainFormView(ComparisonMode.PACKAGE);
                    axPackageComparisonResults1.BestFitGrids();
                }
            }

            // The package control's find panel follows the Find button even when the wizard was
            // cancelled.
            axPackageComparisonResults1.ShowHideFindPanel(bbiFind.Checked);
        }

        /// <summary>
        /// Opens the project at filePath; a null or empty path does nothing, and unlike
        /// InitLastOpenedProject the temp project is created empty, not copied from the current
        /// one.
        /// </summary>
        private void DoProjectOpen(string filePath)
        {
            if (!string.IsNullOrEmpty(filePath))
            {
                Core.TempProject = CoreProject.NewProject();
                if (m_gridDatasource.IsExists)
                {
                    if (!CheckAndSaveProject())
                    {
                        return;
                    }

                    DoProjectClose();
                }

                using (var wizard = new ComparisonWizard())
                {
                    AfterProjectChanged(wizard.ShowWizard(this, ComparisonWizard.WizardAction.OpenProject, filePath) == DialogResult.OK);
                }
            }
        }

        /// <summary>
        /// Closes the open project, when the save check allows it, and then hands over to the
        /// project wizard.
        /// </summary>
        protected virtual void DoProjectOpen()
        {
            if (m_gridDatasource.IsExists)
            {
                if (!CheckAndSaveProject())
                {
                    return;
                }

                DoProjectClose();
            }

            DoProjectWizard();
        }

        /// <summary>
        /// Returns false when no project is open, with an info message, or when saving fails; the
        /// caption and interface are refreshed only after a successful save.
        /// </summary>
        private bool DoProjectSave()
        {
            if (!m_gridDatasource.IsExists)
            {
                MetroMessage.Info(this, Properties.GuiStrings.NoOpenedProjectsToBeSaved);
                return false;
            }

            if (!m_gridDatasource.Save())
            {
                return false;
            }

            CheckInterfaceAndCaption();

            return true;
        }

        /// <summary>
        /// In the Pro edition with an open project, shows the batch save dialog and ignores its
        /// result; with no project it shows an info message, and non-Pro editions get the edition
        /// notice instead.
        /// </summary>
        public virtual void DoSaveBatchFile()
        {
            if (Core.IsProVersion)
            {
                if (!m_gridDatasource.IsExists)
                {
                    MetroMessage.Info(this, Properties.GuiStrings.NoOpenedProjectsToBeSaved);
                    return;
                }

                using (SaveProjectAsBatch sfd = new SaveProjectAsBatch())
                {
                    sfd.ShowDialog(this);
                }
                return;
            }

            EditionNoticeForm.Show(this, Properties.GuiStrings.SaveAsBatchEditionInfo);
        }

        /// <summary>
        /// Fills the script diff view for the grid's current object inside a WaitingOperation,
        /// which the using block ends on both the early return and the normal path.
        /// </summary>
        public virtual void DoViewDifferences()
        {
            using (new WaitingOperation(this))
            {
                CatalogObject co = grid.CurrentCatalogObjectInTheGrid;

                // With no current object both captions and both scripts are emptied, so the view
                // shows nothing instead of the last object.
                if (co == null)
                {
                    mergeDiffTool.SetCaption(string.Empty, string.Empty);
                    mergeDiffTool.CompareScripts(string.Empty, string.Empty, false);
                    return;
                }

                mergeDiffTool.SetCaption(co.InMaster ? co.QualifiedName1 : string.Empty, co.InTarget ? co.QualifiedName2 : string.Empty);

                // Each side gets DDL only when the object exists on that side and that side's
                // database is set; for an object only in the target, the left pane is empty and
                // the right shows FullDDL2, compared with the project's IgnoreSpace option.
                mergeDiffTool.CompareScripts(co.InMaster && co.CurrentProject.Database1 != null ? co.FullDDL1 : string.Empty, co.InTarget && co.CurrentProject.Database2 != null ? co.FullDDL2 : string.Empty, m_gridDatasource.CP.Options.IgnoreSpace);
            }
        }

        /// <summary>
        /// Opens the external difference viewer only when the context menu option is enabled;
        /// otherwise it does nothing, and with no object it warns instead.
        /// </summary>
        private void DoViewDifferencesAlt(CatalogObject co)
        {
            if (GuiOptions.Instance.ShowExternalViewerInContextMenu)
            {
                if (co == null)
                {
                    MetroMessage.Warning(this, Properties.strings.PleaseSelectSpecificObjectToViewDiff, MessageBoxButtons.OK);
                    return;
                }

                Structure.ViewDifferences(co);
            }
        }

        /// <summary>
        /// Each visibility handler runs on any change to its panel, sets the matching ribbon
        /// button's check from it and stores that state in GuiOptions.
        /// </summary>
        private void dpDifferenceFilter_VisibilityChanged(object sender, VisibilityChangedEventArgs e)
        {
            this.bbiDiffFilter.Checked = dpDifferenceFilter.Visibility == DockVisibility.Visible;
            GuiOptions.Instance.ShowDifferenceFilter = this.bbiDiffFilter.Checked;
        }

        private void dpDifferencesByType_VisibilityChanged(object sender, VisibilityChangedEventArgs e)
        {
            this.bbiDiffsByType.Checked = dpDifferencesByType.Visibility == DockVisibility.Visible;
            GuiOptions.Instance.ShowDiffByType = this.bbiDiffsByType.Checked;
        }

        private void dpObjectFilter_VisibilityChanged(object sender, VisibilityChangedEventArgs e)
        {
            bbiObjectFilter.Checked = dpObjectFilter.Visibility == DockVisibility.Visible;
            GuiOptions.Instance.ShowObjectFilter = bbiObjectFilter.Checked;
        }

        private void dpScriptDifferenceView_VisibilityChanged(object sender, VisibilityChangedEventArgs e)
        {
            bbiScriptDifferenceView.Checked = dpScriptDifferenceView.Visibility == DockVisibility.Visible;
            GuiOptions.Instance.ShowScriptDiffView = bbiScriptDifferenceView.Checked;
        }

        /// <summary>
        /// Attaches every ribbon handler with +=, so each call adds another set; calling it more
        /// than once would run each command that many times.
        /// </summary>
        private void EnableRibbonCommands()
        {
            bbiNew.ItemClick += (sender, args) => CreateNewProject(false);
            bbiNewSSIS.ItemClick += (sender, args) => CreateNewProject(true);
            bbiEdit.ItemClick += (sender, args) => DoProjectEdit();
            bbiOpen.ItemClick += (sender, args) => DoProjectOpen();
            // The save result is discarded here; messages are shown inside DoProjectSave.
            bbiSave.ItemClick += (sender, args) => DoProjectSave();
            bbiSaveAs.ItemClick += (sender, args) => DoProjectSaveAs();
            bbiSaveAsBatch.ItemClick += (sender, args) => DoSaveBatchFile();
            bbiSync.ItemClick += (sender, args) => DoSynchronizeStart();

            // All report and export buttons go through Export, which picks the action by the
            // current comparison mode.
            bbiHtmlSimpleReport.ItemClick += (sender, args) => Export(ExportType.HtmlSimple);
            bbiHtmlReport.ItemClick += (sender, args) => Export(ExportType.Html);
            bbiSchemaReportSourceObjects.ItemClick += (sender, args) => Export(ExportType.HtmlSchemaSource);
            bbiSchemaReportDestinationObjects.ItemClick += (sender, args) => Export(ExportType.HtmlSchemaDestination);

            bbiXmlReport.ItemClick += (sender, args) => Export(ExportType.XML);
            bbiExcelReport.ItemClick += (sender, args) => Export(ExportType.Excel);

            bbiDatabaseExport.ItemClick += (sender, args) => Export(ExportType.Database);
            bbiExportSQL.ItemClick += (sender, args) => Export(ExportType.SQL);
            bbiExportDatasource.ItemClick += (sender, args) => Export(ExportType.Datasource);
            bbiExportDifferentialSnapshot.ItemClick += (sender, args) => Export(ExportType.DifferentialSnapshot);

            bbiComparisonSummary.ItemClick += (sender, args) => DoComparisonSummary();

            bbiRefresh.ItemClick += (sender, args) => DoRefresh(false);

            bbiOptions.ItemClick += (sender, args) => ShowOptionsForm();
            bbiDataCompare.ItemClick += (sender, args) => LaunchDataDiff();

            // The SSIS panel toggles set the package control's properties straight from the button
            // state, with no telemetry or GuiOptions update.
            bbiObjectFilterSSIS.ItemClick += (sender, args) => axPackageComparisonResults1.ObjectFilterVisible = bbiObjectFilterSSIS.Checked;
            bbiScriptDifferenceViewSSIS.ItemClick += (sender, args) => axPackageComparisonResults1.ScriptDifferenceViewerVisible = bbiScriptDifferenceViewSSIS.Checked;

            bbiObjectFilter.ItemClick += BbiObjectFilter_ItemClick;
            bbiScriptDifferenceView.ItemClick += BbiScriptDifferenceView_ItemClick;
            bbiDiffFilter.ItemClick += BbiDiffFilter_ItemClick;
            bbiDiffsByType.ItemClick += BbiDiffByType_ItemClick;

            bbiSortBy.ItemClick += (sender, args) => SortBy();
            bbiAutosize.ItemClick += (sender, args) => AutoSizeGrid();
            bbiFitToScreen.ItemClick += (sender, args) => FitToScreen();

            bbiSelectAll.ItemClick += (sender, args) => grid.SelectAll();
            bbiCheckAll.ItemClick += (sender, args) => grid.CheckAllObjects(true);
            bbiUncheckAll.ItemClick += (sender, args) => grid.CheckAllObjects(false);
            bbiCheckSelected.ItemClick += (sender, args) => grid.CheckSelectedRows();
            bbiUncheckSelected.ItemClick += (sender, args) => grid.UncheckSelectedRows();
            bbiCheckDifferent.ItemClick += BbiCheckDifferent_ItemClick;
            bbiCheckAdditional.ItemClick += BbiCheckAdditional_ItemClick;
            bbiCheckMissing.ItemClick += BbiCheckMissing_ItemClick;
            bbiUncheckDifferent.ItemClick += BbiUncheckDifferent_ItemClick;
            bbiUncheckAdditional.ItemClick += BbiUncheckAdditional_ItemClick;
            bbiUncheckMissing.ItemClick += BbiUncheckMissing_ItemClick;
        }

        /// <summary>
        /// Shows or hides the object filter from the button state; when shown narrower than 260,
        /// the parent container is widened to 260 unscaled pixels, the same base width
        /// DockManager_Sizing enforces.
        /// </summary>
        protected virtual void BbiObjectFilter_ItemClick(object sender, ItemClickEventArgs e)
        {
            dpObjectFilter.Visibility = bbiObjectFilter.Checked ? DockVisibility.Visible : DockVisibility.Hidden;

            if (bbiObjectFilter.Checked && dpObjectFilter.Width < 260 && dpObjectFilter.Parent != null)
            {
                dpObjectFilter.Parent.Size = new System.Drawing.Size(260, dpObjectFilter.Parent.Height);
            }

            // Telemetry records the button caption plus the panel suffix, with the new checked
            // state.
            FeatureChange(Properties.strings.TelemetryCategoryMainForm, string.Format(bbiObjectFilter.Caption + Properties.strings.Panel), bbiObjectFilter.Checked);
        }

        protected virtual void BbiScriptDifferenceView_ItemClick(object sender, ItemClickEventArgs e)
        {
            dpScriptDifferenceView.Visibility = bbiScriptDifferenceView.Checked ? DockVisibility.Visible : DockVisibility.Hidden;
            // Like the object filter handler but without the width adjustment.
            FeatureChange(Properties.strings.TelemetryCategoryMainForm, string.Format(bbiScriptDifferenceView.Caption + Properties.strings.Panel), bbiScriptDifferenceView.Checked);
        }

        protected virtual void BbiDiffFilter_ItemClick(object sender, ItemClickEventArgs e)
        {
            dpDifferenceFilter.Visibility = bbiDiffFilter.Checked ? DockVisibility.Visible : DockVisibility.Hidden;
            FeatureChange(Properties.strings.TelemetryCategoryMainForm, string.Format(bbiDiffFilter.Caption + Properties.strings.Panel), bbiDiffFilter.Checked);
        }

        protected virtual void BbiDiffByType_ItemClick(object sender, ItemClickEventArgs e)
        {
            dpDifferencesByType.Visibility = bbiDiffsByType.Checked ? DockVisibility.Visible : DockVisibility.Hidden;
            FeatureChange(Properties.strings.TelemetryCategoryMainForm, string.Format(bbiDiffsByType.Caption + Properties.strings.Panel), bbiDiffsByType.Checked);
        }
        /// <summary>
        /// These six handlers pass false to uncheck or true to check the missing, additional or
        /// different rows in the grid.
        /// </summary>
        private void BbiUncheckMissing_ItemClick(object sender, ItemClickEventArgs e)
        {
            grid.CheckMissing(false);
        }

        private void BbiUncheckAdditional_ItemClick(object sender, ItemClickEventArgs e)
        {
            grid.CheckAdditional(false);
        }

        private void BbiUncheckDifferent_ItemClick(object sender, ItemClickEventArgs e)
        {
            grid.CheckDifferent(false);
        }

        private void BbiCheckMissing_ItemClick(object sender, ItemClickEventArgs e)
        {
            grid.CheckMissing(true);
        }

        private void BbiCheckAdditional_ItemClick(object sender, ItemClickEventArgs e)
        {
            grid.CheckAdditional(true);
        }

        private void BbiCheckDifferent_ItemClick(object sender, ItemClickEventArgs e)
        {
            grid.CheckDifferent(true);
        }

        /// <summary>
        /// In database mode the export runs only when ObjectsComparedForReport returns true,
        /// through ExporterFactory for the given type; in any other mode exportType is ignored and
        /// the SSIS HTML report is produced.
        /// </summary>
        protected virtual void Export(ExportType exportType)
        {
            if (m_mode == ComparisonMode.DATABASE)
            {
                if (!ObjectsComparedForReport())
                    return;

                ExporterFactory.Export(exportType);
                return;
            }
            ExporterFactory.DoHtmlReportSsis();
        }

        /// <summary>
        /// Sends fit-to-screen to the database grid in database mode and to the package results
        /// control otherwise.
        /// </summary>
        private void FitToScreen()
        {
            if (m_mode == ComparisonMode.DATABASE)
            {
                grid.FitToScreen();
            }
            else
            {
                axPackageComparisonResults1.FitToScreen();
            }
        }
    }
}
