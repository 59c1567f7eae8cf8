/*
 * Runs the main form's project commands: creating, opening, closing and saving comparison
 * projects, saving batch files, exporting reports and comparison summaries, and showing script
 * differences for the selected object. EnableRibbonCommands attaches ribbon buttons to these
 * methods. The new and open flows share one sequence: if a project is loaded, CheckAndSaveProject
 * must succeed and DoProjectClose runs; then a ComparisonWizard works on Core.TempProject, which
 * is promoted to the core project only when the wizard returns OK. The m_mode field decides
 * whether Export and FitToScreen act on the database grid or on the package comparison control.
 * The dock panel handlers and the ribbon toggles keep panel visibility, button check state and the
 * stored GuiOptions flags in step.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;
using SelsaRen.Diff.Engine.Db.Providers;
using SelsaRen.Diff.Engine.Db.CatalogObjects;
using SelsaRen.Diff.Engine.Db;
using SelsaRen.Diff.Properties;
using SelsaRen.Diff.Exports;
using DevExpress.XtraEditors;
using DevExpress.XtraBars;
using SelsaRen.Diff.Engine;
using System.Text;
using SelsaRen.Diff.Engine.Comments;
using SelsaRen.Common.UI.Forms;
using SelsaRen.Common.DBUtils;
using SelsaRen.Diff.UI.Controls;
using SelsaRen.Diff.UI.Controls.MainGrid;
using SelsaRen.Diff.Common;
using SelsaRen.Diff.Cli;

namespace SelsaRen.Diff.UI.Forms
{
    /// <summary>
    /// This is the main class for the visualization part
    /// </summary>
    public partial class MainForm
    {
        /// <summary>
        /// Asks for a log file name and writes a comparison summary to it, then offers to open that
        /// file.
        /// </summary>
        private void DoComparisonSummary()
        {
            using (XtraSaveFileDialog saveSumFileDialog = new XtraSaveFileDialog())
            {
                //Get template
                TagsHelper.Instance.Template = GuiOptions.Instance.ExportTemplateMapper["Comparison summary"];
                // The "Comparison summary" template is set on the shared TagsHelper before
                // GetComparisonSummaryName is called, so the suggested file name is built with
                // that template in place.
                saveSumFileDialog.FileName = TagsHelper.Instance.GetComparisonSummaryName();
                saveSumFileDialog.Filter = "Log file (*.log)|*.log";
                saveSumFileDialog.DefaultExt = ".log";

                // If the dialog is cancelled, nothing is written.
                if (saveSumFileDialog.ShowDialog() == DialogResult.OK)
                {
                    //Create Comparison Summary
                    CliComparisonSummary summary = new CliComparisonSummary(true, saveSumFileDialog.FileName);
                    summary.CreateComparisonSummary(false);
                    
                    //Ask are we want to open file
                    DialogResult dr = MetroMessage.Question(this, string.Format(strings.ComparisonSummarySuccessfullyGenerated + "\n\n{1}", saveSumFileDialog.FileName, strings.DoYouWantToOpenFile), MessageBoxButtons.YesNo);
                    if (dr == System.Windows.Forms.DialogResult.Yes)
                    {
                        try
                        {
                            // Errors from starting the file, such as a missing file association,
                            // are shown to the user and logged instead of being rethrown.
                            Process.Start(saveSumFileDialog.FileName);
                        }
                        catch (Exception er)
                        {
                            MetroMessage.Warning(this, er.Message, MessageBoxButtons.OK);
                            AppLog.Warning(er.Message);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Reopens only the first entry of RecentProjects and returns silently when the list is
        /// empty or that entry has no path.
        /// </summary>
        private void DoLastOpenedProject()
        {
            if (GuiOptions.Instance.RecentProjects.Count == 0)
                return;

            string path = GuiOptions.Instance.RecentProjects[0].FilePath;
            if (string.IsNullOrEmpty(path))
                return;
            // A new temporary project is created from the current project before the wizard runs,
            // because the wizard works on Core.TempProject.
            Core.TempProject = CoreProject.NewProject(Commons.CurrentProject);

            using (var wizard = new ComparisonWizard())
            {
                // AfterProjectChanged receives true only when the wizard closes with OK.
                AfterProjectChanged(wizard.ShowWizard(this, ComparisonWizard.WizardAction.OpenProject, path) == System.Windows.Forms.DialogResult.OK);
            }
        }

        /// <summary>
        /// Runs the package comparison in a modal progress dialog and sets ObjectsLoaded to true
        /// only when that dialog returns OK.
        /// </summary>
        private void DoPackageCompare()
        {
            var compareInfo = new ComparisonPackagesProgressInfo(Commons.TemporaryProject.PackageProject);
            progressBarFormForComparison = new DiffProgressForm(compareInfo, true);
            // The progress info and the progress form hold references to each other: the form gets
            // the info in its constructor, and the info gets the form here.
            compareInfo.ProgressForm = progressBarFormForComparison;
            // ReloadAndComparePackages is attached to OnStartWork, so the comparison runs when the
            // progress form starts the work.
            compareInfo.OnStartWork += (ReloadAndComparePackages);
            ObjectsLoaded = (System.Windows.Forms.DialogResult.OK == progressBarFormForComparison.ShowDialog(this));
            // The field holds the progress form only while the dialog is open.
            progressBarFormForComparison = null;
        }

        /// <summary>
        /// Frees the structure project, clears both result views, replaces the root diff project
        /// and structure project with new empty ones, and then refreshes the interface, caption and
        /// status bar.
        /// </summary>
        private void DoProjectClose()
        {
            if (Core.StructureProject != null)
                Core.StructureProject.Free();

            grid.Clear();
            axPackageComparisonResults1.Clear();

            // The new projects are created before CheckInterfaceAndCaption so that the caption and
            // enabled commands reflect an empty project.
            Commons.RootDiffProject = Commons.CreateProject();
            Core.StructureProject = Core.NewProject();

            CheckInterfaceAndCaption();

            ClearStatusBar();
        }

        /// <summary>
        /// Starts a database comparison project. If a project is loaded and CheckAndSaveProject
        /// returns false, the method returns and the current project stays as it was.
        /// </summary>
        private void DoProjectNew()
        {
            if (m_gridDatasource.IsExists)
            {
                if (!CheckAndSaveProject())
                    return;

                DoProjectClose();
            }

            Core.TempProject = CoreProject.NewProject(Commons.CurrentProject);
            DiffProject drp = Commons.RootDiffProject;
            // The root diff project is reset in place, and the wizard then edits that same object.
            drp.New();
            bool result = false;
            
            using (var wizard = new ComparisonWizard(ComparisonMode.DATABASE))
            {
                if (wizard.ShowWizard(this, drp) == DialogResult.OK)
                {
                    // Only on OK is the temporary project promoted and the mode set to DATABASE.
                    // On cancel, result stays false, but AfterProjectChanged still runs.
                    m_gridDatasource.TempProjectToCoreProject();
                    result = true;
                    m_mode = ComparisonMode.DATABASE;
                    SetCaption();
                }
            }

            AfterProjectChanged(result);
            // The grid's find panel follows the ribbon Find toggle.
            grid.ShowHideFindPanel(bbiFind.Checked);
        }

        /// <summary>
        /// Starts a package (SSIS) comparison project. Without the pro edition, it only shows an
        /// information message and changes nothing.
        /// </summary>
        private void DoProjectNewSSIS()
        {
            if(!Core.IsProVersion)
            {
                MetroMessage.Info(this, strings.SsisEditionInfo);
                return;
            }

            if (m_gridDatasource.IsExists)
            {
                if (!CheckAndSaveProject())
                    return;

                DoProjectClose();
            }

            Core.TempProject = CoreProject.NewProject(Commons.CurrentProject);
            DiffProject drp = Commons.RootDiffProject;

            // The root project is marked as not a SQL Server project before New() resets it for
            // the package wizard.
            drp.IsSqlServerProject = false;
            drp.New();

            using (var wizard = new ComparisonWizard(ComparisonMode.PACKAGE))
            {
                if (wizard.ShowWizard(this, drp) == System.Windows.Forms.DialogResult.OK)
                {
                    // On OK, the steps run in this order: promote the temporary project, run the
                    // package comparison with its progress dialog, switch the form into package
                    // mode, set the caption and view, and then size the result grids to their
                    // content.
                    m_gridDatasource.TempProjectToCoreProject();
                    DoPackageCompare();
                    InitPackageMode();
                    m_mode = ComparisonMode.PACKAGE;
                    SetCaption();
                    UpdateMainFormView(ComparisonMode.PACKAGE);

                    axPackageComparisonResults1.BestFitGrids();
                }
            }

            // The find panel state is applied to the package control whether or not the wizard
            // returned OK.
            axPackageComparisonResults1.ShowHideFindPanel(bbiFind.Checked);
        }

        /// <summary>
        /// Opens the project file at filePath through the wizard. A null or empty path does
        /// nothing.
        /// </summary>
        private void DoProjectOpen(string filePath)
        {
            if (!string.IsNullOrEmpty(filePath))
            {
                // This temporary project is created without basing it on the current project,
                // unlike DoLastOpenedProject and DoProjectNew.
                Core.TempProject = CoreProject.NewProject();

                if (m_gridDatasource.IsExists)
                {
                    if (!CheckAndSaveProject())
                        return;

                    DoProjectClose();
                }

                using (var wizard = new ComparisonWizard())
                {
                    AfterProjectChanged(wizard.ShowWizard(this, ComparisonWizard.WizardAction.OpenProject, filePath) == DialogResult.OK);
                }
            }
        }

        /// <summary>
        /// Opens a project chosen in the wizard, after the loaded project, if any, has been saved
        /// as needed and closed.
        /// </summary>
        private void DoProjectOpen()
        {
            if (m_gridDatasource.IsExists)
            {
                if (!CheckAndSaveProject())
                    return;

                DoProjectClose();
            }

            DoProjectWizard();
        }

        /// <summary>
        /// Returns false when no project is loaded or when saving fails. It returns true, after
        /// refreshing the interface and caption, only when the save succeeds. The ribbon Save
        /// handler ignores the return value.
        /// </summary>
        private bool DoProjectSave()
        {
            if (!m_gridDatasource.IsExists)
            {
                MetroMessage.Info(this, SelsaRen.Diff.Properties.GuiStrings.NoOpenedProjectsToBeSaved);
                return false;
            }

            if (!m_gridDatasource.Save())
                return false;

            CheckInterfaceAndCaption();
            return true;
        }

        /// <summary>
        /// Saving as a batch file needs the pro edition and an open project. Other editions see an
        /// edition notice instead.
        /// </summary>
        private void DoSaveBatchFile()
        {
            if (SelsaRen.Diff.Engine.Core.IsProVersion)
            {

                if (!m_gridDatasource.IsExists)
                {
                    MetroMessage.Info(this, SelsaRen.Diff.Properties.GuiStrings.NoOpenedProjectsToBeSaved);
                    return;
                }

                // The using statement's body is the ShowDialog call, so the form is disposed as
                // soon as the dialog closes.
                using (var displayForm = new SaveProjectAsBatch())

                    displayForm.ShowDialog(this);
            }
            else
            {
                EditionNoticeForm.Show(this, SelsaRen.Diff.Properties.GuiStrings.SaveAsBatchEditionInfo);

            }

        }

        /// <summary>
        /// Shows the DDL of the object selected in the grid in mergeDiffTool, with the master side
        /// on the left and the target side on the right. Each side gets its caption only if the
        /// object exists on that side, and its DDL only if it exists there and the project has that
        /// database. For example, an object found only in the master shows FullDDL1 on the left and
        /// an empty right side. With no selection, both sides are cleared.
        /// </summary>
        private void DoViewDifferences()
        {

            // The waiting indicator is released when the using block ends, including on the early
            // return for no selection.
            using (new WaitingOperation(this))
            {

                CatalogObject co = grid.CurrentCatalogObjectInTheGrid;
                if (co == null)
                {
                    mergeDiffTool.SetCaption(string.Empty, string.Empty);
                    mergeDiffTool.CompareScripts(string.Empty, string.Empty, false);
                    return;
                }

                mergeDiffTool.SetCaption(co.InMaster ? co.QualifiedName1 : string.Empty, co.InTarget ? co.QualifiedName2 : string.Empty);
                mergeDiffTool.CompareScripts(
                    ((co.InMaster && (co.CurrentProject.Database1 != null)) ? co.FullDDL1 : string.Empty),
                    ((co.InTarget && (co.CurrentProject.Database2 != null)) ? co.FullDDL2 : string.Empty),
                    m_gridDatasource.CP.Options.IgnoreSpace);
            }
        }

        /// <summary>
        /// Opens the differences of the given object in the viewer reached through
        /// Structure.ViewDifferences. It does nothing unless the context-menu option for the
        /// external viewer is on, and a null object gets a warning.
        /// </summary>
        void DoViewDifferencesAlt(CatalogObject co)
        {
            if (SelsaRen.Diff.UI.Forms.GuiOptions.Instance.ShowExternalViewerInContextMenu)
            {
                if (co == null)
                {
                    MetroMessage.Warning(this, strings.PleaseSelectSpecificObjectToViewDiff, System.Windows.Forms.MessageBoxButtons.OK);
                    return;
                }
                Structure.ViewDifferences(co);
            }
        }

        /// <summary>
        /// This handler and the three below run when a panel's visibility changes, for example when
        /// it is closed from the docking UI. They copy the new state to the matching ribbon toggle
        /// and to the stored GuiOptions flag. Together with the toggle handlers in
        /// EnableRibbonCommands, this keeps the panels and buttons in step both ways.
        /// </summary>
        private void dpDifferenceFilter_VisibilityChanged(object sender, DevExpress.XtraBars.Docking.VisibilityChangedEventArgs e)
        {
            bbiDiffFilter.Checked = (dpDifferenceFilter.Visibility == DevExpress.XtraBars.Docking.DockVisibility.Visible);
            GuiOptions.Instance.ShowDifferenceFilter = bbiDiffFilter.Checked;
        }

        private void dpDifferencesByType_VisibilityChanged(object sender, DevExpress.XtraBars.Docking.VisibilityChangedEventArgs e)
        {
            bbiDiffsByType.Checked = (dpDifferencesByType.Visibility == DevExpress.XtraBars.Docking.DockVisibility.Visible);
            GuiOptions.Instance.ShowDiffByType = bbiDiffsByType.Checked;
        }

        private void dpObjectFilter_VisibilityChanged(object sender, DevExpress.XtraBars.Docking.VisibilityChangedEventArgs e)
        {
            bbiObjectFilter.Checked = (dpObjectFilter.Visibility == DevExpress.XtraBars.Docking.DockVisibility.Visible);
            GuiOptions.Instance.ShowObjectFilter = bbiObjectFilter.Checked;
        }

        private void dpScriptDifferenceView_VisibilityChanged(object sender, DevExpress.XtraBars.Docking.VisibilityChangedEventArgs e)
        {
            bbiScriptDifferenceView.Checked = (dpScriptDifferenceView.Visibility == DevExpress.XtraBars.Docking.DockVisibility.Visible);
            GuiOptions.Instance.ShowScriptDiffView = bbiScriptDifferenceView.Checked;
        }

        #region Ribbon
        /// <summary>
        /// Each call adds another set of handlers, so this must run once per form; otherwise every
        /// click would run its command more than once.
        /// </summary>
        private void EnableRibbonCommands()
        {
            bbiNew.ItemClick += (sender, args) => { CreateNewProject(false); };
            bbiNewSSIS.ItemClick += (sender, args) => { CreateNewProject(true); };
            bbiEdit.ItemClick += (sender, args) => { DoProjectEdit(); };
            bbiOpen.ItemClick += (sender, args) => { DoProjectOpen(); };
            bbiSave.ItemClick += (sender, args) => { DoProjectSave(); };
            bbiSaveAs.ItemClick += (sender, args) => { DoProjectSaveAs(); };
            bbiSaveAsBatch.ItemClick += (sender, args) => { DoSaveBatchFile(); };
            bbiSync.ItemClick += (sender, args) => { DoSynchronizeStart(); };

            bbiHtmlSimpleReport.ItemClick += (sender, args) => { Export(ExportType.HtmlSimple); };
            bbiHtmlReport.ItemClick += (sender, args) => { Export(ExportType.Html); };
            bbiSchemaReportSourceObjects.ItemClick += (sender, args) => { Export(ExportType.HtmlSchemaSource); };
            bbiSchemaReportDestinationObjects.ItemClick += (sender, args) => { Export(ExportType.HtmlSchemaDestination); };
            bbiXmlReport.ItemClick += (sender, args) => { Export(ExportType.XML); };
            bbiExcelReport.ItemClick += (sender, args) => { Export(ExportType.Excel); };
            bbiDatabaseExport.ItemClick += (sender, args) => { Export(ExportType.Database); };
            bbiExportSQL.ItemClick += (sender, args) => { Export(ExportType.SQL); };
            bbiExportDatasource.ItemClick += (sender, args) => { Export(ExportType.Datasource); };
            bbiExportDifferentialSnapshot.ItemClick += (sender, args) => { Export(ExportType.DifferentialSnapshot); };
            bbiComparisonSummary.ItemClick += (sender, args) => { DoComparisonSummary(); };

            bbiRefresh.ItemClick += (sender, args) => { DoRefresh(false); };

            bbiOptions.ItemClick += (sender, args) => { ShowOptionsForm(); };

            bbiDataCompare.ItemClick += (sender, args) => { LaunchDataDiff(); };

			// The package-mode toggles set the package control's panel properties directly from
			// their check state, with no dock panel involved.
			bbiObjectFilterSSIS.ItemClick += (sender, args) => { axPackageComparisonResults1.ObjectFilterVisible = bbiObjectFilterSSIS.Checked; };
            bbiScriptDifferenceViewSSIS.ItemClick += (sender, args) => { axPackageComparisonResults1.ScriptDifferenceViewerVisible = bbiScriptDifferenceViewSSIS.Checked; };

            // dock panels operations
            bbiObjectFilter.ItemClick += (sender, args) =>
            {
                dpObjectFilter.Visibility = bbiObjectFilter.Checked ? DevExpress.XtraBars.Docking.DockVisibility.Visible : DevExpress.XtraBars.Docking.DockVisibility.Hidden;
                // When the object filter panel is shown while narrower than 260 pixels, its parent
                // container is widened to 260. This is skipped when the panel has no parent.
                if (bbiObjectFilter.Checked && dpObjectFilter.Width < 260 && dpObjectFilter.Parent != null)
                {
                    dpObjectFilter.Parent.Size = new System.Drawing.Size(260, dpObjectFilter.Parent.Height);
                }
            };
            bbiScriptDifferenceView.ItemClick += (sender, args) =>
            {
                dpScriptDifferenceView.Visibility = bbiScriptDifferenceView.Checked ? DevExpress.XtraBars.Docking.DockVisibility.Visible : DevExpress.XtraBars.Docking.DockVisibility.Hidden;
            };
            bbiDiffFilter.ItemClick += (sender, args) =>
            {
                dpDifferenceFilter.Visibility = bbiDiffFilter.Checked ? DevExpress.XtraBars.Docking.DockVisibility.Visible : DevExpress.XtraBars.Docking.DockVisibility.Hidden;
            };
            bbiDiffsByType.ItemClick += (sender, args) =>
            {
                dpDifferencesByType.Visibility = bbiDiffsByType.Checked ? DevExpress.XtraBars.Docking.DockVisibility.Visible : DevExpress.XtraBars.Docking.DockVisibility.Hidden;
            };
            bbiSortBy.ItemClick += (sender, args) => { SortBy(); };
            bbiAutosize.ItemClick += (sender, args) => { AutoSizeGrid(); };
            bbiFitToScreen.ItemClick += (sender, args) => { FitToScreen(); };

            bbiSelectAll.ItemClick += (sender, args) => { grid.SelectAll(); };
            bbiCheckAll.ItemClick += (sender, args) => { grid.CheckAllObjects(true); };
            bbiUncheckAll.ItemClick += (sender, args) => { grid.CheckAllObjects(false); };
            bbiCheckSelected.ItemClick += (sender, args) => { grid.CheckSelectedRows(); };
            bbiUncheckSelected.ItemClick += (sender, args) => { grid.UncheckSelectedRows(); };
            // The check and uncheck buttons map to difference codes as follows: "different" is
            // NotEqual, "additional" is InTargetOnly and "missing" is InMasterOnly.
            bbiCheckDifferent.ItemClick += (sender, args) => { grid.CheckDifferent(true, DiffCodes.NotEqual); };
            bbiCheckAdditional.ItemClick += (sender, args) => { grid.CheckDifferent(true, DiffCodes.InTargetOnly); };
            bbiCheckMissing.ItemClick += (sender, args) => { grid.CheckDifferent(true, DiffCodes.InMasterOnly); };
            bbiUncheckDifferent.ItemClick += (sender, args) => { grid.CheckDifferent(false, DiffCodes.NotEqual); };
            bbiUncheckAdditional.ItemClick += (sender, args) => { grid.CheckDifferent(false, DiffCodes.InTargetOnly); };
            bbiUncheckMissing.ItemClick += (sender, args) => { grid.CheckDifferent(false, DiffCodes.InMasterOnly); };
        }

        /// <summary>
        /// In database mode, the export runs only after ObjectsComparedForReport returns true, and
        /// the requested type is passed to ExporterFactory. In package mode, exportType is ignored
        /// and the SSIS HTML report is produced for every export button.
        /// </summary>
        private void Export(ExportType exportType)
        {
            if (m_mode == ComparisonMode.DATABASE)
            {
                if (!ObjectsComparedForReport())
                    return;

                ExporterFactory.Export(exportType);
            }
            else
            {
                // HtmlReport for SSIS is only supported
                ExporterFactory.DoHtmlReportSsis();
            }
        }

        /// <summary>
        /// Sends the fit-to-screen action to the view that belongs to the current mode.
        /// </summary>
        private void FitToScreen()
        {
            if (m_mode == ComparisonMode.DATABASE)
                grid.FitToScreen();
            else
                axPackageComparisonResults1.FitToScreen();
        }
        #endregion

        /// <summary>
        /// Builds the text shown when changes are written to a source control repository or a
        /// script folder. The text has a header with the repository URL or local script path, a
        /// blank line, one line per summary caption, a blank line and a closing line. For a script
        /// folder with two summaries, the result is the updating line, the path, an empty line,
        /// both captions, an empty line and the finished line. Other destination types get only the
        /// captions between the blank lines.
        /// </summary>
        private string GetCommitMessages()
        {
            StringBuilder result = new StringBuilder();

            switch (m_gridDatasource.DestinationDatabase.DatabaseInfo.DiffSourceType)
            {
                case DiffDataSourceType.SourceControl:

                    // The cast requires DatabaseInfo to implement ISCConnectionInfo whenever the
                    // source type is SourceControl, and likewise IScriptFolderDatasource for
                    // ScriptFolder below.
                    result.AppendLine(string.Format(strings.CommittingChangesToTheXRepository,
                        ((SelsaRen.Common.SC.ISCConnectionInfo)m_gridDatasource.DestinationDatabase.DatabaseInfo).SourceControlType));

                    result.AppendLine(m_gridDatasource.DestinationDatabase.FullSourceControlRepositoryUrl);

                    break;
                case DiffDataSourceType.ScriptFolder:

                    result.AppendLine(SelsaRen.Diff.Properties.strings.UpdatingChangesToTheScriptFolder);
                    result.AppendLine(((SelsaRen.Diff.Engine.Db.IScriptFolderDatasource)m_gridDatasource.DestinationDatabase.DatabaseInfo).LocalScriptPath);
                    break;
            }

            result.AppendLine();
            foreach (Summary summary in m_gridDatasource.CP.Summaries)
            {
                result.AppendLine(summary.Caption);
            }

            result.AppendLine();

            // The closing line is chosen from Commons.CurrentProject's destination, while the
            // header is chosen from m_gridDatasource's destination.
            switch (Commons.CurrentProject.DestinationDatabase.DatabaseInfo.DiffSourceType)
            {
                case DiffDataSourceType.SourceControl:

                    result.AppendLine(strings.CommittingChangesToScWasFinished);
                    break;
                case DiffDataSourceType.ScriptFolder:
                    result.AppendLine(strings.UpdatingChangesToSFWasFinished);
                    break;
            }

            return result.ToString();
        }

        private void GoToHelpPage()
        {
            Commons.GoToHelpPage();
        }

        /// <summary>
        /// Any edited grid cell marks the root project as changed and refreshes the status bar
        /// counts.
        /// </summary>
        private void Grid_CellValueChanged()
        {
            Commons.RootDiffProject.IsDirty = true;
            UpdateStatusBar();
        }

        /// <summary>
        /// All three grouping toggles are cleared first, so exactly one ends up checked for the
        /// known views and none for any other value.
        /// </summary>
        private void Grid_OnUpdateGrouping(AxDiffGrid.GroupView groupView)
        {
            bbiGroupByDiff.Checked = false;
            bbiGroupByObject.Checked = false;
            bbiNoGrouping.Checked = false;
            switch (groupView)
            {
                case AxDiffGrid.GroupView.ByDifferenceType:
                    bbiGroupByDiff.Checked = true;
                    break;
                case AxDiffGrid.GroupView.ByObjectType:
                    bbiGroupByObject.Checked = true;
                    break;
                case AxDiffGrid.GroupView.NoGrouping:
                    bbiNoGrouping.Checked = true;
                    break;
            }
        }

        /// <summary>
        /// A new selection in the grid refreshes the script comparison and the difference-type
        /// properties for the current object.
        /// </summary>
        private void Grid_SelectionChanged()
        {
            DoViewDifferences();
            differenceType.RefreshProperties(grid.CurrentCatalogObjectInTheGrid);
        }
    }
}
