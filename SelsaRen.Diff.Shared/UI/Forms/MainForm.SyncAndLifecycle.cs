/*
 * Hosts the main form's synchronization flow together with its load, show and close lifecycle, and
 * keeps ribbon items, panels and filters in step with the current comparison mode.
 * DoSynchronizeStart runs the synchronization wizard and then, depending on the output action the
 * wizard leaves in the project options, saves, displays, executes or packages the generated
 * script, optionally recomparing afterwards. The m_mode field decides whether commands go to the
 * database grid or to the package comparison control, and CheckInterfaceAndCaption re-derives
 * ribbon visibility from it. AfterProjectChanged reloads layout, compares, fills and filters the
 * grid, and only then switches the mode to DATABASE.
 */
using System;
using System.Diagnostics;
using DevExpress.Office.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Ribbon;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using SelsaRen.Diff.Shared;
using SelsaRen.Diff.Shared.Common;
using SelsaRen.Diff.Shared.Engine.Db;
using SelsaRen.Diff.Shared.Engine.Db.CatalogObjects;
using SelsaRen.Diff.Shared.Engine.Package;
using SelsaRen.Diff.Shared.Properties;
using SelsaRen.Diff.Shared.UI.Controls.MainGrid;
using SelsaRen.Diff.Shared.UI.Forms;
using SelsaRen.Diff.Shared.UI.Options;
using SelsaRen.Diff.Shared.UI.ProgressInfos;
using SelsaRen.Common.Logging;
using SelsaRen.Common.MsSQL;
using SelsaRen.Common.MsSQL.Db;
using SelsaRen.Common.MsSQL.UI.Classes;
using SelsaRen.Common.UI;
using SelsaRen.Common.UI.Classes;
using SelsaRen.Common.UI.Forms;
using SelsaRen.Updater;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Selection;
using DevExpress.XtraLayout.Utils;
using SelsaRen.Diff.Shared.DiffCommon;
using DevExpress.Skins.XtraForm;
using DevExpress.Utils.Layout;
using System.Windows.Forms.VisualStyles;
using DevExpress.XtraPrinting;
using System.Globalization;
using System.IO;
using SelsaRen.Activation;
using SelsaRen.Common.ReactiveTelemetry;
using DevExpress.XtraRichEdit.Export.OpenDocument;
using static SelsaRen.Diff.Shared.Engine.Core;

namespace SelsaRen.Diff.Shared.UI.Forms
{
    public partial class MainForm : RibbonForm
    {
        #region Methods

        /// <summary>
        /// Entry point for synchronization. Filtered-out objects are unchecked and the form is
        /// soft-disabled before the try block, so the finally block always restores check states
        /// and re-enables the form, even on the many early returns below.
        /// </summary>
        public virtual void DoSynchronizeStart()
        {
            // Returns false when nothing checked remains after filtered-out objects are unchecked;
            // the changed check states are undone by RestoreCheckStateForFilteredOutObjects in the
            // finally block.
            var isCheckedObjectsMarked = m_gridDatasource.UncheckFilteredOutObjects();
            SoftDisableMainForm(true);
            var doOpenScriptInSqlEditor = false;

            try
            {
                if (!isCheckedObjectsMarked)
                {
                    MetroMessage.Info(
                        this,
                        strings.PleaseSelectAnObjectToSynchronize);
                    return;
                }

                // Starts from the project's stored script path, then takes the wizard's saved file
                // and save file name once the wizard has closed.
                var scriptName = string.Empty;
                bool syncWzStatus;
                var scriptSavedFile = m_gridDatasource.RootDiffProject.SynchronizationWizardOptions.ScriptPath;

                using (var wizard = new SynchronizationWizard())
                {
                    // The flag is true when the wizard returned anything other than OK, which ends
                    // the method after the caption refresh.
                    syncWzStatus = wizard.ShowWizard(this) != DialogResult.OK;
                    scriptSavedFile = wizard.SavedFile;
                    scriptName = wizard.SaveFileName;

                    // Brings the main form forward when no form is active after the wizard closes,
                    // so the message boxes and dialogs that follow have an active owner.
                    if (Form.ActiveForm == null)
                    {
                        Activate();
                    }

                    CheckInterfaceAndCaption();

                    if (syncWzStatus)
                    {
                        return;
                    }

                    // Source-control and script-folder destinations take the Execute action here,
                    // through a commit-message results dialog, and return, so they never reach the
                    // ScriptExecutor case below; every other destination type and action continues
                    // past the using block.
                    switch (Commons.CurrentProject.DestinationDatabase.DatabaseInfo.DiffSourceType)
                    {
                        case DiffDataSourceType.SourceControl:
                        case DiffDataSourceType.ScriptFolder:
                        {
                            if (m_gridDatasource.RootDiffProject.SynchronizationWizardOptions.CurrentOutputAction ==
                                SynchronizationWizardOptions.OutputAction.Execute)
                            {
                                var commitMessages = GetCommitMessages();
                                using (var resultsForm = new SQLScriptResults(commitMessages))
                                {
                                    resultsForm.VisibleChanged += resultsForm_VisibilityChanged;
                                    resultsForm.ShowDialog(this);
                                }

                                // Recompare after committing is optional and follows the project's
                                // AutoRecompare option; DoEvents lets the closed dialog finish
                                // repainting first.
                                if (m_gridDatasource.RootDiffProject.SynchronizationWizardOptions.AutoRecompare)
                                {
                                    Application.DoEvents();
                                    DoRefreshInternal(true);
                                }

                                return;
                            }

                            break;
                        }
                    }
                }

                var destinationConnectionInfo = m_gridDatasource.DestinationDatabase.DatabaseInfo;
                // Pooling is switched off only while the script is shown in the editor, and this
                // saved value is put back in the inner finally block.
                var savedPooling = destinationConnectionInfo.Pooling;

                switch (m_gridDatasource.RootDiffProject.SynchronizationWizardOptions.CurrentOutputAction)
                {
                    case SynchronizationWizardOptions.OutputAction.Write:

                        // Write action: the script is already on disk, so the user is only offered
                        // to open it with its associated program; the method returns without any
                        // recompare.
                        if (MetroMessage.Question(
                                this,
                                string.Format(strings.ScriptHasBeenSavedTo, scriptSavedFile),
                                MessageBoxButtons.YesNo) == DialogResult.Yes)
                        {
                            try
                            {
                                Process.Start(scriptSavedFile);
                            }
                            catch (Exception ex)
                            {
                                MetroMessage.Warning(
                                    this,
                                    string.Format(GuiStrings.CannotOpenFile, scriptSavedFile) + ex.Message);
                            }
                        }

                        return;
                    case SynchronizationWizardOptions.OutputAction.Display:

                        var titleOfForm = strings.BatchSynchronizing;

                        if (GuiOptions.Instance.IsOtherEditor)
                        {
                            // Builds the external editor's command line. With no configured
                            // arguments the path is quoted, e.g. C:\s.sql becomes "C:\s.sql";
                            // otherwise each %file% is replaced by the raw path, so "-open %file%"
                            // becomes -open C:\s.sql with no quotes added.
                            var arguments = string.IsNullOrEmpty(GuiOptions.Instance.OtherEditorArguments) ? string.Format("\"{0}\"", scriptSavedFile) : GuiOptions.Instance.OtherEditorArguments.Replace("%file%", scriptSavedFile);

                            try
                            {
                                // Win32Exception covers a missing editor executable, shown with
                                // the configured editor name; this branch returns, so no recompare
                                // runs.
                                Process.Start(GuiOptions.Instance.OtherEditorString, arguments);
                            }
                            catch (Win32Exception)
                            {
                                MetroMessage.Warning(
                                    this,
                                    string.Format(strings.CantFind, GuiOptions.Instance.OtherEditorString));
                            }
                            catch (InvalidOperationException ex)
                            {
                                MetroMessage.Warning(
                                    this,
                                    ex.Message);
                            }

                            return;
                        }
                        else
                        {
                            // Built-in editor path. The pre/post-processing script setting is
                            // turned off only when IsSelsaRenEditor is set and is turned back on
                            // in the finally block, which runs even when the editor throws.
                            doOpenScriptInSqlEditor = GuiOptions.Instance.IsSelsaRenEditor;

                            destinationConnectionInfo.Pooling = false;
                            try
                            {
                                if (doOpenScriptInSqlEditor)
                                {
                                    MainGridDatasource.SetPrePostprocessingScript(false);
                                }

                                try
                                {
                                    // Closes every open structure connection before the editor
                                    // opens its own connection to the destination.
                                    m_gridDatasource.CP.Structure.DisconnectAll();

                                    MsSQLConnectionInfo dbInfo;
                                    // Backup destinations are opened against "(local)"; the server
                                    // name is set on a new MsSQLConnectionInfo, not on
                                    // destinationConnectionInfo, so the project's connection keeps
                                    // its server.
                                    if (destinationConnectionInfo.DiffSourceType == DiffDataSourceType.Backup)
                                    {
                                        dbInfo = new MsSQLConnectionInfo();
                                        dbInfo.CopyFrom(destinationConnectionInfo);
                                        dbInfo.ServerName = "(local)";
                                    }
                                    else
                                    {
                                        dbInfo = destinationConnectionInfo;
                                    }

                                    MsSQLEditor.ShowEditor(
                                        this,
                                        GuiOptions.Instance,
                                        scriptSavedFile,
                                        new MsSQLEditorConnection(dbInfo),
                                        titleOfForm);
                                }
                                catch (Exception ex)
                                {
                                    // Failures to open the editor are only logged; the user sees
                                    // no message, and pooling and the pre/post-processing setting
                                    // are still restored below.
                                    Logger.Exception(ex);
                                }
                            }
                            finally
                            {
                                if (doOpenScriptInSqlEditor)
                                {
                                    MainGridDatasource.SetPrePostprocessingScript(true);
                                }

                                destinationConnectionInfo.Pooling = savedPooling;
                            }
                        }

                        break;
                    case SynchronizationWizardOptions.OutputAction.Execute:
                    {
                        // Live database destinations have their connection force-closed before the
                        // script runs against them.
                        if (m_gridDatasource.DestinationDatabase.DatabaseInfo.DiffSourceType ==
                            DiffDataSourceType.Database)
                        {
                            m_gridDatasource.DestinationDatabase.CloseConnectionForce();
                        }

                        // The progress info and the progress form reference each other: the form
                        // is built from the info, and the info's ProgressForm is assigned
                        // afterwards, so this order is needed. OnExecuteScript is hooked to
                        // OnStartWork before the dialog is shown.
                        var progressForm =
                            new ScriptExecutor(m_gridDatasource.RootDiffProject,
                                m_gridDatasource.CP, scriptSavedFile);

                        m_scriptExecutionProgressInfo = new ScriptExecutionProgressInfo(progressForm);
                        m_progressBarFormForExecution = new DiffProgressForm(m_scriptExecutionProgressInfo, true);
                        m_scriptExecutionProgressInfo.ProgressForm = m_progressBarFormForExecution;
                        m_scriptExecutionProgressInfo.Project = Commons.TemporaryProject;
                        m_scriptExecutionProgressInfo.OnStartWork += OnExecuteScript;

                        var syncToDatabaseHandlerResult =
                            m_progressBarFormForExecution.ShowDialog(this);

                        // A cancelled or failed execution returns here and skips the recompare;
                        // the finally block still restores check states and re-enables the form.
                        if (syncToDatabaseHandlerResult != DialogResult.OK)
                        {
                            return;
                        }

                        doOpenScriptInSqlEditor = true;
                    }
                        break;

                    case SynchronizationWizardOptions.OutputAction.CSharp:
                        // Picks the C# solution export template by its fixed key before building
                        // the solution; nothing is generated when the wizard left no save file
                        // name.
                        TagsHelper.Instance.Template = GuiOptions.Instance.ExportTemplateMapper["C# solution"];
                        if (!String.IsNullOrEmpty(scriptName))
                        {
                            using (new WaitingOperation(this))
                            {
                                // The package name and folder come from the chosen file; e.g.
                                // C:\out\MyPkg.sln gives the package name MyPkg and the solution
                                // path C:\out.
                                string packageName = Path.GetFileNameWithoutExtension(scriptName);
                                Solution solution1 = new Solution(packageName, scriptSavedFile, true,
                                    m_gridDatasource.CP);
                                solution1.Path = Path.GetDirectoryName(scriptName);
                                // A path that is too long is reported as information and ends the
                                // method, so the success message, the opening of the project and
                                // the recompare are skipped.
                                try
                                {
                                    solution1.Save();
                                }
                                catch (PathTooLongException ex)
                                {
                                    MetroMessage.Info(this, ex.Message);
                                    return;
                                }
                            }

                            // The success message appears only when a file actually exists at the
                            // chosen path after saving.
                            if (File.Exists(scriptName))
                            {
                                MetroMessage.Info(this,
                                    string.Format(CultureInfo.InvariantCulture,
                                        "C# solution is successfully saved to '{0}'", scriptName));
                            }

                            // Opening the project is optional, controlled by the package options;
                            // it uses the shell association of the saved file.
                            if (m_gridDatasource.CP.Options.Package.OpenProjectInVs)
                            {
                                try
                                {
                                    Process.Start(scriptName);
                                }
                                catch (Exception ex)
                                {
                                    MetroMessage.Warning(
                                        this,
                                        ex.Message);
                                }
                            }
                        }

                        break;

                    case SynchronizationWizardOptions.OutputAction.NetExecutable:
                        // Executable installer path: it uses its own export template and a
                        // Solution built with different constructor flags, and after saving the
                        // solution it compiles it to scriptName.
                        TagsHelper.Instance.Template = GuiOptions.Instance.ExportTemplateMapper["Executable installer"];
                        if (!String.IsNullOrEmpty(scriptName))
                        {
                            using (new WaitingOperation(this))
                            {
                                string packageName = Path.GetFileNameWithoutExtension(scriptName);
                                Solution solution1 = new Solution(packageName, scriptSavedFile, false,
                                    m_gridDatasource.CP, true);
                                solution1.Path = Path.GetDirectoryName(scriptName);
                                try
                                {
                                    solution1.Save();
                                    // Compile errors are caught below and their ErrorDetails shown
                                    // as a warning, ending the method before the installer could
                                    // be run.
                                    solution1.Compile(true, scriptName);
                                    if (File.Exists(scriptName))
                                    {
                                        MetroMessage.Info(this,
                                            string.Format(CultureInfo.InvariantCulture,
                                                "Executable installer is successfully saved to '{0}'",
                                                scriptName));
                                    }
                                }
                                catch (PathTooLongException ex)
                                {
                                    MetroMessage.Info(this, ex.Message);
                                    return;
                                }
                                catch (CompileException ex)
                                {
                                    MetroMessage.Warning(this, ex.ErrorDetails);
                                    return;
                                }
                            }

                            // Runs the produced installer only when the package options ask for
                            // it; start failures are shown as warnings and do not stop the
                            // recompare.
                            if (m_gridDatasource.CP.Options.Package.RunInstaller)
                            {
                                try
                                {
                                    Process.Start(scriptName);
                                }
                                catch (Exception ex)
                                {
                                    MetroMessage.Warning(
                                        this,
                                        ex.Message);
                                }
                            }
                        }

                        break;
                }

                // Taken whenever AutoRecompare is set. It is reached after the built-in editor
                // display, a completed execution, the two package outputs and any action not
                // handled by the switch; the Write action, the external editor and cancelled
                // executions have already returned.
                if (GuiOptions.Instance.IsSelsaRenEditor && m_gridDatasource.RootDiffProject.SynchronizationWizardOptions
                    .AutoRecompare ||
                    m_gridDatasource.RootDiffProject.SynchronizationWizardOptions.AutoRecompare)
                {
                    Application.DoEvents();
                    DoRefreshInternal(false);
                }
            }

            finally
            {
                // Undoes the unchecking done at the start; this runs on every exit path because
                // the unchecking happened before the try.
                m_gridDatasource.RestoreCheckStateForFilteredOutObjects();
                SoftDisableMainForm(false);
            }
        }

        /// <summary>
        /// Chooses the border painter: non-ribbon style uses the base painter, a borderless ribbon
        /// form gets RibbonBorderlessFormPainter, and any other ribbon form gets
        /// RibbonFormPainterEx.
        /// </summary>
        protected override FormPainter CreateFormBorderPainter()
        {
            if (!IsRibbonStyle)
            {
                return base.CreateFormBorderPainter();
            }

            if (FormBorderStyle == FormBorderStyle.None)
            {
                return new RibbonBorderlessFormPainter(this, LookAndFeel);
            }

            return new RibbonFormPainterEx(this, LookAndFeel);
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            // The base call runs first, so Closing event handlers run before the save prompt.
            // Options and layout are saved only when the close is not cancelled.
            base.OnClosing(e);

            // A false result (the user cancelled the prompt, or the save failed) cancels the
            // close.
            if (!CheckAndSaveProject())
            {
                e.Cancel = true;
                return;
            }

            GuiOptions.Instance.Save();

            SaveLayout();
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // Skips the runtime wiring in the designer, where options, layout and handlers are not
            // wanted.
            if (DesignMode)
            {
                return;
            }

            axObjectFilter1.ChangeData += AxObjectFilter1_ChangeData;
            mergeDiffTool.RemoveBordersFromNextPrev();
            // Layout is restored before CheckInterfaceAndCaption, so ribbon visibility is derived
            // from the restored state.
            RestoreLayout();

            CheckInterfaceAndCaption();

            // Checks the ribbon grouping item that matches the saved group view; unknown values
            // fall back to no grouping. UpdateGrouping then applies the choice to the grid.
            switch (GuiOptions.Instance.CurrentGroupView)
            {
                case AxDiffGrid.GroupView.ByDifferenceType:
                    bbiGroupByDiff.Checked = true;
                    break;
                case AxDiffGrid.GroupView.ByObjectType:
                    bbiGroupByObject.Checked = true;
                    break;
                default:
                    bbiNoGrouping.Checked = true;
                    break;
            }

            UpdateGrouping();

            switch (GuiOptions.Instance.CurrentViewMode)
            {
                case AxDiffGrid.ViewMode.LeftAligned:
                    bbiLeftAligned.Checked = true;
                    break;
                default:
                    bbiCentered.Checked = true;
                    break;
            }

            // Calls the alignment handler directly to apply the view mode chosen above; the
            // handler reads only bbiCentered.Checked, so the null event args are not used.
            bbiLeftAligned_CheckedChanged(this, null);

            Invalidate();
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);

            // Lets the just-shown form paint before the update check, which may show its own UI.
            Application.DoEvents();
            // When the startup update or renewal check returns true the form closes at once and no
            // project is opened.
            if (GuiOptions.Instance.CheckForUpdatesAtStartup && ProductUpdater.CheckForUpdatesAndRenewalAtStartup(this,
                    GuiOptions.Instance, DiffActivationManager))
            {
                Close();
                return;
            }

            var startProject = !String.IsNullOrEmpty(Startup.ProjectOnLoad);

            // A project passed at startup takes priority and returns early, so neither the last
            // opened project nor the startup wizard is used in that case.
            if (startProject)
            {
                DoProjectOpen(Startup.ProjectOnLoad);
                return;
            }
            else if (GuiOptions.Instance.StartupAction == StartupActionType.LastOpenedProject)
            {
                DoLastOpenedProject();
            }

            // The project wizard can run even after the last opened project was loaded; grouping
            // is reapplied afterwards for whatever the wizard produced.
            if (GuiOptions.Instance.ShowWizardOnStartup)
            {
                DoProjectWizard();
                UpdateGrouping();
            }
        }

        /// <summary>
        /// Reloads the UI after a project change; nothing happens when isChanged is false.
        /// </summary>
        protected void AfterProjectChanged(bool isChanged)
        {
            if (isChanged)
            {
                RestoreLayout();
                CheckInterfaceAndCaption();

                // Runs the comparison with OnFinishLoading as its completion callback, then fills
                // the grid and applies the filter; ApplyFilter(true) fills the grid once more
                // before filtering.
                m_gridDatasource.DoCompare(this, false, true, OnFinishLoading);

                grid.Fill(m_gridDatasource);
                ApplyFilter(true);

                // Autosizing is the fallback used only when no saved workspace could be loaded, so
                // a saved workspace's column sizes are kept.
                if (!m_workspaceManager.LoadWorkspace(WORKSPACE_NAME, WorkspaceManagerFilepath, true))
                {
                    AutoSizeGrid();
                }

                // The mode becomes DATABASE only here, after the first interface refresh, so the
                // second CheckInterfaceAndCaption and CheckCommandsEnable apply the database panel
                // and ribbon visibility.
                m_mode = ComparisonMode.DATABASE;
                CheckInterfaceAndCaption();
                CheckCommandsEnable();
            }
        }

        /// <summary>
        /// Optionally refills the grid from the datasource, then rebuilds the filter state and
        /// refreshes the difference view, in that order.
        /// </summary>
        private void ApplyFilter(bool refillData)
        {
            if (refillData)
            {
                grid.Fill(m_gridDatasource);
            }

            DoApplyFilterString();
            DoViewDifferences();
        }

        private void ApplyFilterWithRefill()
        {
            ApplyFilter(true);
            UpdateStatusBar();
        }

        /// <summary>
        /// In NONE mode, as in PACKAGE mode, the package comparison control is the one autosized.
        /// </summary>
        private void AutoSizeGrid()
        {
            if (m_mode == ComparisonMode.DATABASE)
            {
                grid.Autosize();
            }
            else
            {
                axPackageComparisonResults1.Autosize();
            }
        }

        /// <summary>
        /// A filter change reapplies the filter to the data already in the grid without refilling
        /// it, then refreshes the status bar counts.
        /// </summary>
        private void AxObjectFilter1_ChangeData(object sender, EventArgs e)
        {
            Logger.Info("ObjectFilter_DataChanged start");

            ApplyFilter(false);

            UpdateStatusBar();

            Logger.Info("ObjectFilter_DataChanged finish");
        }

        /// <summary>
        /// Records the old and new state of each package panel to telemetry, then updates the
        /// ribbon check items to match the panels' actual visibility.
        /// </summary>
        private void AxPackageComparisonResults1_OnUpdatePanels()
        {
            Telemetry.Instance.FeatureChange("Main_window",
                "Object_filter",
                bbiObjectFilterSSIS.Checked.ToString(),
                axPackageComparisonResults1.ObjectFilterVisible.ToString(),
                null);
            bbiObjectFilterSSIS.Checked = axPackageComparisonResults1.ObjectFilterVisible;

            Telemetry.Instance.FeatureChange("Main_window",
                "Script_difference_viewe",
                bbiScriptDifferenceViewSSIS.Checked.ToString(),
                axPackageComparisonResults1.ScriptDifferenceViewerVisible.ToString(),
                null);
        bbiScriptDifferenceViewSSIS.Checked = axPackageComparisonResults1.ScriptDifferenceViewerVisible;
        }

        /// <summary>
        /// Commands go to the database grid only in DATABASE mode; PACKAGE and NONE modes both go
        /// to the package comparison control.
        /// </summary>
        private void bbiCollapse_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (m_mode == ComparisonMode.DATABASE)
            {
                grid.Collapse();
            }
            else
            {
                axPackageComparisonResults1.Collapse();
            }
        }

        private void bbiExpand_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (m_mode == ComparisonMode.DATABASE)
            {
                grid.Expand();
            }
            else
            {
                axPackageComparisonResults1.Expand();
            }
        }

        /// <summary>
        /// Shared by the grouping check items: only the item that became checked regroups, so a
        /// switch between items regroups once rather than for both the checked and the unchecked
        /// item.
        /// </summary>
        private void bbiGroupByDiff_CheckedChanged(object sender, ItemClickEventArgs e)
        {
            var radio = sender as BarCheckItem;

            if (!radio.Checked)
            {
                return;
            }

            UpdateGrouping();
        }

        /// <summary>
        /// The view is decided only from bbiCentered.Checked, whichever item raised the event; the
        /// telemetry records the previous and the new layout.
        /// </summary>
        private void bbiLeftAligned_CheckedChanged(object sender, ItemClickEventArgs e)
        {
            if (bbiCentered.Checked)
            {
                grid.SetView(AxDiffGrid.ViewMode.Centered);
                Telemetry.Instance.FeatureChange(strings.TelemetryCategoryMainForm, "Layout", "Left aligned", "Centered");
            }
            else
            {
                grid.SetView(AxDiffGrid.ViewMode.LeftAligned);
                Telemetry.Instance.FeatureChange(strings.TelemetryCategoryMainForm, "Layout", "Centered", "Left aligned");
            }
        }

        /// <summary>
        /// In NONE mode the find toggle has no effect.
        /// </summary>
        private void btnFind_CheckedChanged(object sender, ItemClickEventArgs e)
        {
            if (m_mode == ComparisonMode.DATABASE)
            {
                grid.ShowHideFindPanel(bbiFind.Checked);
            }
            else if (m_mode == ComparisonMode.PACKAGE)
            {
                axPackageComparisonResults1.ShowHideFindPanel(bbiFind.Checked);
            }
        }

        /// <summary>
        /// Returns true when closing or replacing the project may proceed. With no project (NONE
        /// mode) there is no prompt; Cancel returns false; Yes returns the save result; No returns
        /// true without saving.
        /// </summary>
        protected bool CheckAndSaveProject()
        {
            if (m_mode == ComparisonMode.NONE)
            {
                return true;
            }

            var result = m_gridDatasource.PromptSaveChanges();

            if (result == DialogResult.Cancel)
            {
                return false;
            }

            return result != DialogResult.Yes || DoProjectSave();
        }

        /// <summary>
        /// Shows exactly one main panel for DATABASE or PACKAGE mode, filled to the client area,
        /// and hides and undocks both in NONE mode so neither keeps any layout space.
        /// </summary>
        private void CheckCommandsEnable()
        {
            if (m_mode == ComparisonMode.DATABASE)
            {
                pnlDatabase.Visible = true;
                pnlDatabase.Dock = DockStyle.Fill;

                axPackageComparisonResults1.Visible = false;
                axPackageComparisonResults1.Dock = DockStyle.None;
            }
            else if (m_mode == ComparisonMode.PACKAGE)
            {
                pnlDatabase.Visible = false;
                pnlDatabase.Dock = DockStyle.None;

                axPackageComparisonResults1.Visible = true;
                axPackageComparisonResults1.Dock = DockStyle.Fill;
            }
            else
            {
                pnlDatabase.Visible = false;
                pnlDatabase.Dock = DockStyle.None;

                axPackageComparisonResults1.Visible = false;
                axPackageComparisonResults1.Dock = DockStyle.None;
            }


            // All database-only ribbon items share one visibility: Always in DATABASE mode and
            // Never otherwise.
            bbiObjectFilter.Visibility =
                bbiDiffsByType.Visibility =
                    bbiDiffFilter.Visibility =
                        bbiScriptDifferenceView.Visibility =
                            bbiCheckAll.Visibility =
                                bbiUncheckAll.Visibility =
                                    bbiNoGrouping.Visibility =
                                        bbiGroupByObject.Visibility =
                                            bbiGroupByDiff.Visibility =
                                                bbiXmlReport.Visibility =
                                                    bbiExcelReport.Visibility =
                                                        bbiComparisonSummary.Visibility =
                                                            bbiHtmlSchemaReport.Visibility =
                                                                bbiHtmlSimpleReport.Visibility =
                                                                    bbiSync.Visibility =
                                                                        bbiExportDatasource.Visibility =
                                                                            bbiSelectAll.Visibility =
                                                                                bbiCheckUncheck.Visibility =
                                                                                    bbiDatabaseExport.Visibility =
                                                                                        bbiExportSQL.Visibility =
                                                                                            bbiExportDifferentialSnapshot
                                                                                                .Visibility =
                                                                                                    m_mode ==
                                                                                                    ComparisonMode
                                                                                                        .DATABASE
                                                                                                        ? BarItemVisibility.Always
                                                                                                        : BarItemVisibility
                                                                                                            .Never;

            rpgLayouts.Visible = m_mode == ComparisonMode.DATABASE;

            // View, actions and results groups appear whenever any project is loaded, while the
            // package-only items further below appear only in PACKAGE mode.
            rpView.Visible = rpgActions.Visible = rpgResults.Visible = m_mode != ComparisonMode.NONE;

            bbiEdit.Visibility =
                bbiSave.Visibility = m_mode == ComparisonMode.NONE ? BarItemVisibility.Never : BarItemVisibility.Always;

            bbiObjectFilterSSIS.Visibility =
                bbiScriptDifferenceViewSSIS.Visibility =
                    m_mode == ComparisonMode.PACKAGE ? BarItemVisibility.Always : BarItemVisibility.Never;
        }

        /// <summary>
        /// Sends one ping to a fixed public host; any exception, such as a missing network, is
        /// treated as no connection and returns false.
        /// </summary>
        private bool CheckForInternetConnection()
        {
            try
            {
                var ping = new System.Net.NetworkInformation.Ping();
                var reply = ping.Send("8.8.8.8");

                return reply.Status == System.Net.NetworkInformation.IPStatus.Success;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Pushes the ribbon's package panel check states into the package control, then refreshes
        /// panel and ribbon visibility from m_mode.
        /// </summary>
        private void CheckInterface()
        {
            axPackageComparisonResults1.ObjectFilterVisible = bbiObjectFilterSSIS.Checked;
            axPackageComparisonResults1.ScriptDifferenceViewerVisible = bbiScriptDifferenceViewSSIS.Checked;

            CheckCommandsEnable();
        }

        private void CheckInterfaceAndCaption()
        {
            CheckInterface();
            SetCaption();
        }

        private bool CheckMailClient()
        {
            // Reads the default value of the mail clients key; the "none" default covers a missing
            // value, and the null-conditional covers a missing key. The comparison with the one
            // accepted client name ignores case.
            var value = Microsoft.Win32.Registry.GetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\Clients\Mail", "", "none");

            return string.Equals(value?.ToString(), "Microsoft Outlook", StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Hides every status bar item instead of clearing its text, so UpdateStatusBar can show
        /// them again.
        /// </summary>
        private void ClearStatusBar()
        {
            bsiChecked.Visibility = bsiExcluded.Visibility = BarItemVisibility.Never;

            bsiDatabase1.Visibility = bsiDatabase2.Visibility = BarItemVisibility.Never;

            bsiServer1.Visibility = bsiServer2.Visibility = BarItemVisibility.Never;

            bsiDirection.Visibility = BarItemVisibility.Never;
        }

        private void CreateNewProject(bool IsSSIS)
        {
            // The waiting indicator is disposed when project creation ends, including when it
            // throws.
            using (new WaitingOperation(this))
            {
                if (IsSSIS)
                {
                    DoProjectNewSSIS();
                }
                else
                {
                    DoProjectNew();
                }
            }
        }

        private void DoActivate()
        {
            // An activated Professional edition only gets an information message; in every other
            // state the activation dialog is shown and the caption and interface are refreshed
            // afterwards.
            if (DiffActivationManager.Version == ActivationVersion.Professional &&
                DiffActivationManager.State == ActivationState.Activated)
            {
                MetroMessage.Info(this, GuiStrings.ProfessionalEditionIsAlreadyActivated);
                return;
            }

            ActivationUI.ShowActivation(this, DiffActivationManager, false);

            CheckInterfaceAndCaption();
        }

        /// <summary>
        /// Rebuilds filter matching from scratch: the grid filter is cleared, the object-type
        /// conditions are rebuilt, each catalog object's FilterMatched is recomputed, and the grid
        /// filter is reapplied last so it sees the new values.
        /// </summary>
        public virtual void DoApplyFilterString()
        {
            grid.ClearFilter();
            axObjectFilter1.ObjectTypes.BuildFilterConditions();

            foreach (IMatchedObjectsCollection item in m_gridDatasource.CP.Catalog.CollectionsByObjectClass.Values)
            {
                // Collections that are not loaded are skipped, so their objects keep their
                // previous FilterMatched value.
                if (item.Loaded)
                {
                    foreach (CatalogObject structureItem in item)
                    {
                        structureItem.FilterMatched = true;
                        structureItem.FilterMatched =
                            axObjectFilter1.ObjectTypes
                                .CheckCatalogObject(structureItem);
                    }
                }
            }

            grid.ApplyFilter();
        }
        /// <summary>
        /// Applies panel visibility once the dock manager has loaded its panels.
        /// </summary>
        private void DockManager_Load(object sender, EventArgs e)
        {
            SetPanelsVisibility();
        }

        #endregion
    }
}
