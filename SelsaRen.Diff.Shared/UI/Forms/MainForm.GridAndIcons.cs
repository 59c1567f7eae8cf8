/*
 * Part of the main comparison window: it builds the text shown when changes are written to a
 * script folder or source control, reacts to grid edits, grouping changes and selection changes,
 * assigns every ribbon and status bar image, and sets up the resources tab and the workspace
 * manager. Grid callbacks keep the project dirty flag, the status bar, the grouping buttons and
 * the properties panel in step with the grid. The remaining helpers launch the separate data diff
 * tool, guard report commands against an empty comparison, open the object filter editor, and run
 * a script executor with the form's error handler attached only while it runs.
 */
using System.ComponentModel;
using System.Diagnostics;
using System.Text;
using System.Windows.Forms;

using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Ribbon;

using SelsaRen.Common.UI;
using SelsaRen.Common.UI.Classes;
using SelsaRen.Common.UI.Forms;
using SelsaRen.Diff.Shared.Common;
using SelsaRen.Diff.Shared.Engine.Comments;
using SelsaRen.Diff.Shared.Engine.Db;
using SelsaRen.Diff.Shared.Engine.Db.CatalogObjects;
using SelsaRen.Diff.Shared.Properties;
using SelsaRen.Diff.Shared.UI.Controls.MainGrid;

namespace SelsaRen.Diff.Shared.UI.Forms
{
    public partial class MainForm : RibbonForm
    {
        #region Methods

        /// <summary>
        /// Builds the multi-line summary text in four parts: a header chosen by the destination's
        /// diff source type, a blank line, one caption per summary, then a blank line and a closing
        /// line. For a script folder destination with two summaries the result is the updating
        /// message, the local script path, a blank line, both captions, a blank line and the
        /// finished message. For any other source type, both the header and the closing line are
        /// left out.
        /// </summary>
        private string GetCommitMessages()
        {
            StringBuilder commitMessages = new StringBuilder();

            // The header reads the destination from the grid data source.
            switch (m_gridDatasource.DestinationDatabase.DatabaseInfo.DiffSourceType)
            {
                case DiffDataSourceType.SourceControl:
                    commitMessages.AppendLine(string.Format(strings.CommittingChangesToTheXRepository,
                        m_gridDatasource.DestinationDatabase.DatabaseInfo.SourceControlType));
                    commitMessages.AppendLine(m_gridDatasource.DestinationDatabase.FullSourceControlRepositoryUrl);
                    break;
                case DiffDataSourceType.ScriptFolder:
                    commitMessages.AppendLine(strings.UpdatingChangesToTheScriptFolder);
                    commitMessages.AppendLine(m_gridDatasource.DestinationDatabase.DatabaseInfo.LocalScriptPath);
                    break;
            }

            commitMessages.AppendLine();

            foreach (Summary summary in m_gridDatasource.CP.Summaries)
            {
                commitMessages.AppendLine(summary.Caption);
            }

            commitMessages.AppendLine();

            // The closing line is chosen from Commons.CurrentProject rather than from the grid
            // data source.
            switch (Commons.CurrentProject.DestinationDatabase.DatabaseInfo.DiffSourceType)
            {
                case DiffDataSourceType.ScriptFolder:
                    commitMessages.AppendLine(strings.UpdatingChangesToSFWasFinished);
                    break;
                case DiffDataSourceType.SourceControl:
                    commitMessages.AppendLine(strings.CommittingChangesToScWasFinished);
                    break;
            }

            return commitMessages.ToString();
        }

        private void GoToHelpPage()
        {
            Commons.GoToHelpPage();
        }

        /// <summary>
        /// Marks the project dirty before refreshing the status bar, so the status bar is redrawn
        /// with the project already flagged as changed.
        /// </summary>
        private void Grid_CellValueChanged()
        {
            SetProjectDirty();
            UpdateStatusBar();
        }

        /// <summary>
        /// Virtual, so a derived form can replace how an edit is recorded; the base version only
        /// sets the root project's IsDirty flag.
        /// </summary>
        protected virtual void SetProjectDirty()
        {
            Commons.RootDiffProject.IsDirty = true;
        }

        /// <summary>
        /// Keeps the three grouping buttons in step with the grid's grouping. All three are cleared
        /// first, so exactly one stays checked for each known GroupView value, and an unlisted
        /// value leaves none checked.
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
        /// Refreshes the difference view first, then reloads the properties panel for the object
        /// that is now current in the grid.
        /// </summary>
        public virtual void Grid_SelectionChanged()
        {
            DoViewDifferences();
            differenceType1.RefreshProperties(grid.CurrentCatalogObjectInTheGrid);
        }

        /// <summary>
        /// Images come from two sources: ImageHelper, indexed by its Png32 or Png16 keys, and
        /// Icons, whose base pictures can carry an overlay docked at the bottom right. Some buttons
        /// get both Image and LargeImage, so they show the same picture at either ribbon size.
        /// </summary>
        private void InitializeIcons()
        {
            ImageHelper ih = ImageHelper.Instance;

            bbiNew.ImageOptions.Image = ih[ImageHelper.Png32.NEW_PROJECT];
            bbiNewSSIS.ImageOptions.Image = ih[ImageHelper.Png32.SSIS_NEW];
            bbiNewSSIS.ImageOptions.LargeImage = ih[ImageHelper.Png32.SSIS_NEW];
            bbiOpen.ImageOptions.Image = ih[ImageHelper.Png32.FOLDER_OPEN];
            bbiEdit.ImageOptions.Image = ih[ImageHelper.Png32.EDIT_PROJECT];
            bbiSave.ImageOptions.Image = ih[ImageHelper.Png32.SAVE];
            bbiSaveAs.ImageOptions.Image = ih[ImageHelper.Png32.SAVE_AS];
            bbiSaveAs.ImageOptions.LargeImage = ih[ImageHelper.Png32.SAVE_AS];
            bbiSaveAsBatch.ImageOptions.Image = ih[ImageHelper.Png32.BATCH];
            bbiSaveAsBatch.ImageOptions.LargeImage = ih[ImageHelper.Png32.BATCH];

            bbiSync.ImageOptions.Image = ih[ImageHelper.Png32.RUN];
            bbiExport.ImageOptions.Image = ih[ImageHelper.Png32.EXPORT];

            bbiHtmlSimpleReport.ImageOptions.Image = ih[ImageHelper.Png32.HTML];
            bbiHtmlSimpleReport.ImageOptions.LargeImage = ih[ImageHelper.Png32.HTML];
            bbiHtmlReport.ImageOptions.Image = ih[ImageHelper.Png32.EXPORT_TO_HTML];
            bbiHtmlReport.ImageOptions.LargeImage = ih[ImageHelper.Png32.EXPORT_TO_HTML];
            // The three schema report buttons share the ExportReport base icon and differ only by
            // overlay: Report for the full report, letter A for the source objects button and
            // letter B for the destination objects button.
            bbiHtmlSchemaReport.ImageOptions.Image = Icons.ExportReport.Large(
                Overlays.Report, SelsaRen.Common.UI.OverlayDock.RightBottom);
            bbiHtmlSchemaReport.ImageOptions.LargeImage = Icons.ExportReport.Large(
                Overlays.Report, SelsaRen.Common.UI.OverlayDock.RightBottom);
            bbiSchemaReportSourceObjects.ImageOptions.Image = Icons.ExportReport.Large(
                Overlays.Letter_A, SelsaRen.Common.UI.OverlayDock.RightBottom);
            bbiSchemaReportSourceObjects.ImageOptions.LargeImage = Icons.ExportReport.Large(
                Overlays.Letter_A, SelsaRen.Common.UI.OverlayDock.RightBottom);
            bbiSchemaReportDestinationObjects.ImageOptions.Image = Icons.ExportReport.Large(
                Overlays.Letter_B, SelsaRen.Common.UI.OverlayDock.RightBottom);
            bbiSchemaReportDestinationObjects.ImageOptions.LargeImage = Icons.ExportReport.Large(
                Overlays.Letter_B, SelsaRen.Common.UI.OverlayDock.RightBottom);

            bbiXmlReport.ImageOptions.Image = ih[ImageHelper.Png32.EXPORT_TO_XML];
            bbiXmlReport.ImageOptions.LargeImage = ih[ImageHelper.Png32.EXPORT_TO_XML];
            bbiExcelReport.ImageOptions.Image = ih[ImageHelper.Png32.EXPORT_TO_EXCEL];
            bbiExcelReport.ImageOptions.LargeImage = ih[ImageHelper.Png32.EXPORT_TO_EXCEL];
            bbiDatabaseExport.ImageOptions.Image = ih[ImageHelper.Png32.EXPORT_TO_DATABASE];
            bbiDatabaseExport.ImageOptions.LargeImage = ih[ImageHelper.Png32.EXPORT_TO_DATABASE];
            bbiExportSQL.ImageOptions.Image = ih[ImageHelper.Png32.EXPORT_TO_SCRIPT];
            bbiExportSQL.ImageOptions.LargeImage = ih[ImageHelper.Png32.EXPORT_TO_SCRIPT];
            bbiExportDatasource.ImageOptions.Image = ih[ImageHelper.Png32.EXPORT_DATASOURCE];
            bbiExportDatasource.ImageOptions.LargeImage = ih[ImageHelper.Png32.EXPORT_DATASOURCE];
            bbiExportDifferentialSnapshot.ImageOptions.Image = ih[ImageHelper.Png32.DATABASE_SNAPSHOT];
            bbiExportDifferentialSnapshot.ImageOptions.LargeImage = ih[ImageHelper.Png32.DATABASE_SNAPSHOT];
            bbiComparisonSummary.ImageOptions.Image = ih[ImageHelper.Png32.COMPARISON_SUMMARY];
            bbiComparisonSummary.ImageOptions.LargeImage = ih[ImageHelper.Png32.COMPARISON_SUMMARY];

            bbiRefresh.ImageOptions.Image = ih[ImageHelper.Png32.REFRESH];

            bbiSelectAll.ImageOptions.Image = ih[ImageHelper.Png16.SELECT_ALL];

            // The check/uncheck menu gets CheckBox_3 with a Join overlay.
            bbiCheckUncheck.ImageOptions.Image = Icons.CheckBox_3.Small(Overlays.Join,
                SelsaRen.Common.UI.OverlayDock.RightBottom);

            bbiCheckAll.ImageOptions.Image = ih[ImageHelper.Png16.CHECK_ALL];
            bbiUncheckAll.ImageOptions.Image = ih[ImageHelper.Png16.UNCHECK_ALL];
            bbiCheckSelected.ImageOptions.Image = ih[ImageHelper.Png16.CHECK_SELECTED];
            bbiUncheckSelected.ImageOptions.Image = ih[ImageHelper.Png16.UNCHECK_SELECTED];
            // Check commands use the CheckBox base and uncheck commands use CheckBox_2. Within
            // each, the Differences, Only_dest and Only_src overlays select the different,
            // additional and missing variants.
            bbiCheckDifferent.ImageOptions.Image = Icons.CheckBox.Small(
                Overlays.Differences, SelsaRen.Common.UI.OverlayDock.RightBottom);
            bbiCheckAdditional.ImageOptions.Image = Icons.CheckBox.Small(
                Overlays.Only_dest, SelsaRen.Common.UI.OverlayDock.RightBottom);
            bbiCheckMissing.ImageOptions.Image = Icons.CheckBox.Small(
                Overlays.Only_src, SelsaRen.Common.UI.OverlayDock.RightBottom);
            bbiUncheckDifferent.ImageOptions.Image = Icons.CheckBox_2.Small(
                Overlays.Differences, SelsaRen.Common.UI.OverlayDock.RightBottom);
            bbiUncheckAdditional.ImageOptions.Image = Icons.CheckBox_2.Small(
                Overlays.Only_dest, SelsaRen.Common.UI.OverlayDock.RightBottom);
            bbiUncheckMissing.ImageOptions.Image = Icons.CheckBox_2.Small(
                Overlays.Only_src, SelsaRen.Common.UI.OverlayDock.RightBottom);

            bbiOptions.ImageOptions.Image = ih[ImageHelper.Png32.OPTIONS];
            bbiDataCompare.ImageOptions.Image = ih[ImageHelper.Png32.DATA_COMPARE];

            bbiOptions.ImageOptions.Image = Icons.Settings.Ribbon();
            bbiDataCompare.ImageOptions.Image = Icons.Database_Compare.Ribbon();
            bbiLeftAligned.ImageOptions.Image = Icons.Align_left.Ribbon();
            bbiCentered.ImageOptions.Image = Icons.Align_center.Ribbon();

            // Group by buttons
            bbiGroupByDiff.ImageOptions.Image = Icons.Dynamic_List.Ribbon();
            bbiGroupByObject.ImageOptions.Image = Icons.Data_Grouping.Ribbon();
            bbiNoGrouping.ImageOptions.Image = Icons.Grid_View.Ribbon();

            // RibbonSmall images go to buttons shown in the small ribbon style, and Ribbon images
            // to the larger ones.
            bbiExpand.ImageOptions.Image = Icons.Expand.RibbonSmall();
            bbiCollapse.ImageOptions.Image = Icons.Collapse.RibbonSmall();
            bbiAutosize.ImageOptions.Image = Icons.Autosize.RibbonSmall();
            bbiFitToScreen.ImageOptions.Image = Icons.Fit_to_screen.RibbonSmall();

            bbiScriptDifferenceView.ImageOptions.Image = Icons.Text_differences.RibbonSmall();
            bbiScriptDifferenceViewSSIS.ImageOptions.Image = Icons.Text_differences.Ribbon();
            bbiDiffsByType.ImageOptions.Image = Icons.Statistics.RibbonSmall();
            bbiDiffFilter.ImageOptions.Image = Icons.Filter.RibbonSmall();
            bbiObjectFilter.ImageOptions.Image = Icons.Filter_funnel.Ribbon();
            bbiFind.ImageOptions.Image = Icons.Search.Ribbon();
            bbiObjectFilterSSIS.ImageOptions.Image = Icons.Filter_funnel.Ribbon();

            bbiSortBy.ImageOptions.Image = Icons.Sort_order.RibbonSmall();

            // Status bar items take the Status size of their icons.
            bsiChecked.ImageOptions.Image = Icons.Side_Difference.Status();
            bsiDatabase1.ImageOptions.Image = bsiDatabase1.ImageOptions.Image = Icons.Database.Status();
            bsiServer1.ImageOptions.Image = bsiServer2.ImageOptions.Image = Icons.Server.Status();
            bsiDatabase2.ImageOptions.Image = bsiDatabase1.ImageOptions.Image = Icons.Database.Status();
            bsiServer2.ImageOptions.Image = bsiServer2.ImageOptions.Image = Icons.Server.Status();
            bsiDirection.ImageOptions.Image = Icons.Forward.Status();
        }

        /// <summary>
        /// Creates the resources tab on the ribbon from the help URL and product page, and
        /// generates it with false passed in. It then routes its About and Activate clicks to this
        /// form.
        /// </summary>
        private void InitializeResourcesTab()
        {
            m_resourcesTab = new ResourcesTab(ribbonControl, this, Commons.HELP_URL, Commons.PRODUCT_PAGE);
            m_resourcesTab.GenerateResourcesTab(false);
            m_resourcesTab.AboutClicked += ShowAbout;
            m_resourcesTab.ActivateClicked += DoActivate;
            // Renames the third group by index, so the generated page must contain at least three
            // groups or this line throws.
            m_resourcesTab.ResourcePage.Groups[2].Text = "Purchase and upgrade";
        }

        /// <summary>
        /// Initialize the workspace manger. This object is used to save the state of the dock panels
        /// </summary>
        private void InitializeWorkspaceManager()
        {
            m_workspaceManager = new DevExpress.Utils.WorkspaceManager();
            m_workspaceManager.TargetControl = this;
            // Saving the target control's own settings makes a saved workspace include the form's
            // settings as well as the dock layout.
            m_workspaceManager.SaveTargetControlSettings = true;
            // With transition animation turned off, a loaded workspace is applied at once, without
            // an animated change.
            m_workspaceManager.AllowTransitionAnimation = DevExpress.Utils.DefaultBoolean.False;
        }

        /// <summary>
        /// Starts the data diff executable when an install path is found. Otherwise it asks whether
        /// to open the download page, and opens it only on Yes.
        /// </summary>
        private void LaunchDataDiff()
        {
            string dataDiffPath = Commons.GetDataDiffInstallPath();
            if (!string.IsNullOrEmpty(dataDiffPath))
            {
                // The file name is appended directly to the install path, so that path must
                // already end with a directory separator.
                Process.Start(dataDiffPath + @"SelsaRenDataDiff.exe");
            }
            else
            {
                System.Windows.Forms.DialogResult response =
                    MetroMessage.Question(this, SelsaRen.Diff.Shared.Properties.GuiStrings.DataDiffNotInstalled,
                        MessageBoxButtons.YesNo);

                if (response == System.Windows.Forms.DialogResult.Yes)
                {
                    Process.Start("http://www.vendor-downloads.example/Download.aspx");
                }
            }
        }

        /// <summary>
        /// The form's help button goes to the same help page as the other help commands.
        /// </summary>
        private void MainForm_HelpButtonClicked1(object sender, CancelEventArgs e)
        {
            GoToHelpPage();
        }

        /// <summary>
        /// Callers use this before producing a report: when nothing has been compared, the user is
        /// told and false is returned. Virtual, so a derived form can apply its own rule.
        /// </summary>
        protected virtual bool ObjectsComparedForReport()
        {
            if (m_gridDatasource.CP.Catalog.Compared.Count == 0)
            {
                MetroMessage.Info(this, strings.NoObjectsComparedToReportOn);
                return false;
            }

            return true;
        }

        /// <summary>
        /// A null object is ignored; otherwise the filter editor opens for the object's class, not
        /// for the single object.
        /// </summary>
        private void OnEditFilter(CatalogObject co)
        {
            if (co != null)
            {
                axObjectFilter1.EditFilter(co.ObjectClass);
            }
        }

        /// <summary>
        /// Attaches the form's CheckError handler only for the length of one execution. The finally
        /// block detaches it even when Execute throws, so repeated runs never stack handlers on a
        /// reused executor, while the exception still reaches the caller.
        /// </summary>
        private void OnExecuteScript(ScriptExecutor scriptExecutor)
        {
            try
            {
                scriptExecutor.CheckError += se_CheckError;
                scriptExecutor.Execute();
            }
            finally
            {
                scriptExecutor.CheckError -= se_CheckError;
                // Pumps pending window messages so the UI can repaint and handle queued input
                // after a run that blocked this thread.
                Application.DoEvents();
            }
        }

        /// <summary>
        /// Reloads the diff codes control once loading has finished, so it reflects the newly
        /// loaded data.
        /// </summary>
        private void OnFinishLoading()
        {
            axDiffCodes1.Reload();
        }

        #endregion
    }
}
