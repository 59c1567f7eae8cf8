/*
 * Keeps the main form's synchronize action and its window life cycle, and switches the layout
 * between database comparison and package comparison. DoSynchronizeStart first unchecks objects
 * hidden by the filter and soft-disables the form. It then shows the synchronization wizard and
 * acts on the chosen output action: write, display in an editor, execute, export as a C# solution,
 * or build an installer. Its finally block puts the check states back and re-enables the form on
 * every exit path. The remaining handlers share m_mode, m_gridDatasource and grid. They route
 * ribbon commands to the database grid or the package results control, apply the object filter and
 * refuse dock panel sizes that are too small. OnLoad restores saved layout and view settings, and
 * OnShown then opens a project or the wizard.
 */
using SelsaRen.Common.SourceControl.UI.Classes;
using SelsaRen.Common.UI.Classes.Filters;
using SelsaRen.Common.Editor;
using SelsaRen.Common.Logging;
using SelsaRen.Common.UI.Constants;
using SelsaRen.Common.UI.Controls.Backup;
using SelsaRen.Common.UI.Controls.Codebase;
using SelsaRen.Common.UI.Controls.ObjectFilter;
using SelsaRen.Common.UI.Controls.SQLMerge;
using SelsaRen.Common.UI.Controls.Welcome;
using SelsaRen.Common.UI.Forms;
using SelsaRen.Common.UI.Properties;
using SelsaRen.Diff.Common;
using SelsaRen.Diff.DiffCommon;
using SelsaRen.Diff.DiffCommon.Misc;
using SelsaRen.Diff.Engine.Db;
using SelsaRen.Diff.Engine.Db.CatalogObjects;
using SelsaRen.Diff.Engine.Db.DatabaseObjects;
using SelsaRen.Diff.Engine.Logic;
using SelsaRen.Diff.Engine.Logic.Loader;
using SelsaRen.Diff.Engine.ObjectManager;
using SelsaRen.Diff.Engine.Options;
using SelsaRen.Diff.Engine.Package;
using SelsaRen.Diff.Localization;
using SelsaRen.Diff.Properties;
using SelsaRen.Diff.UI.Controls.MainGrid;
using SelsaRen.Diff.UI.Controls.Toast;
using SelsaRen.Diff.UI.Controls.XmlTypeComparisonControl;
using SelsaRen.Updater;
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Docking;
using Microsoft.Win32;
using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Net.NetworkInformation;
using System.Windows.Forms;

namespace SelsaRen.Diff.UI.Forms
{
    /// <summary>
    ///  This is the main form of the program
    /// </summary>
    public partial class MainForm : DevExpress.XtraBars.Ribbon.RibbonForm
    {
        #region Main Form

        /// <summary>
        /// Runs the whole synchronize flow. It first prepares the check states and the wizard, and
        /// then dispatches on CurrentOutputAction. Each return inside the outer try still passes
        /// through the finally block. So a cancelled wizard, an empty selection or a failed export
        /// always restores the filtered-out check states and re-enables the form.
        /// </summary>
        internal void DoSynchronizeStart()
        {
            // Objects hidden by the filter are unchecked so they stay out of the script. The
            // returned flag is read as whether anything is left to synchronize. For example, if
            // three checked objects are filtered out, they are unchecked here and re-checked in
            // the finally block.
            bool selected = m_gridDatasource.UncheckFilteredOutObjects();
            // Called before the try, so the matching SoftDisableMainForm(false) in the finally
            // block always pairs with it.
            SoftDisableMainForm(true);
            bool serverValue = false;
            // Set only after the execute progress dialog closes with OK.
            bool executedSuccessfully = false;
            try
            {
                if (!selected)
                {
                    MetroMessage.Info(
                        this,
                        SelsaRen.Diff.Properties.strings.PleaseSelectAnObjectToSynchronize);
                    return;
                }

                bool cancelledWizard;
                // This path from the project options is only a starting value. It is replaced by
                // the wizard's SavedFile as soon as the wizard closes, whether or not the wizard
                // was cancelled.
                string filePathForScript = m_gridDatasource.RootDiffProject.SynchronizationWizardOptions.ScriptPath;
                using (var syncWizard = new SelsaRen.Diff.UI.Forms.SynchronizationWizard())
                {
                    cancelledWizard = syncWizard.ShowWizard(this) != DialogResult.OK;
                    filePathForScript = syncWizard.SavedFile;

                    // After the modal wizard closes, there may be no active form. Activating this
                    // one returns focus to the main window before its interface is refreshed.
                    if (Form.ActiveForm == null)
                    {
                        Activate();
                    }

                    // update interface after ShowDialog dialog
                    CheckInterfaceAndCaption();

                    // Returning here skips every output action, and the finally block still
                    // restores the form.
                    if (cancelledWizard)
                    { // wizard is cancelled - do nothing
                        return;
                    }

                    // Handle Git features
                    //Source control database/any type when sync to SQL when sync mode is
                    //apply changes AutoCommit is automatically  checked without possibility to
                    //uncheck  it
                    if (Commons.CurrentProject.DestinationDatabase.DatabaseInfo.DiffSourceType
                         == DiffDataSourceType.SourceControl
                        || Commons.CurrentProject.DestinationDatabase.DatabaseInfo.DiffSourceType
                         == DiffDataSourceType.ScriptFolder)
                    {

                        // For a source control or script folder destination with the Execute
                        // action, the script is not run through ScriptExecutor. The results form
                        // is shown with the commit messages instead, and the method returns before
                        // reaching the switch below.
                        if (m_gridDatasource.RootDiffProject.SynchronizationWizardOptions.CurrentOutputAction == SynchronizationWizardOptions.OutputAction.Execute)
                        {
                            string commitHistory = GetCommitMessages();

                            using (SQLScriptResults resultsForm = new SQLScriptResults(commitHistory))
                            {
                                // The handler is attached before ShowDialog, so it also sees the
                                // form becoming visible when the dialog opens.
                                resultsForm.VisibleChanged += new EventHandler(resultsForm_VisibilityChanged);
                                resultsForm.ShowDialog(this);
                            }

                            if (m_gridDatasource.RootDiffProject.SynchronizationWizardOptions.AutoRecompare)
                            {
                                // Lets the closed dialog's pending window messages run before the
                                // refresh starts. Here the refresh gets true, while the common
                                // recompare at the end gets false.
                                Application.DoEvents();
                                DoRefreshInternal(true);
                            }
                            return;
                        }
                    }
                }

                var destDbInfo = m_gridDatasource.DestinationDatabase.DatabaseInfo;
                // The pooling flag is saved so the Display branch can restore it after turning
                // pooling off.
                var serverWasPooling = destDbInfo.Pooling;

                switch (m_gridDatasource.RootDiffProject.SynchronizationWizardOptions.CurrentOutputAction)
                {
                    // The wizard has already written the script. This branch only offers to open
                    // the file with the program the shell associates with it. On failure, the
                    // exception message is appended to the warning text.
                    case SynchronizationWizardOptions.OutputAction.Write:
                        // save scripts only
                        if (MetroMessage.Question(this, string.Format(strings.ScriptHasBeenSavedTo, filePathForScript), MessageBoxButtons.YesNo)
                            == DialogResult.Yes)
                        {
                            try
                            {
                                System.Diagnostics.Process.Start(filePathForScript);
                            }
                            catch (Exception ex)
                            {
                                MetroMessage.Warning(this,
                                    string.Format(GuiStrings.CannotOpenFile, filePathForScript) + ex.Message, MessageBoxButtons.OK);
                            }
                        }
                        // Returns without the auto-recompare at the end of the method.
                        return;
                    case SynchronizationWizardOptions.OutputAction.Display:
                        string historyComment = SelsaRen.Diff.Properties.strings.BatchSynchronizing;
                        // When an external editor is configured, it is launched with the script
                        // file and the method returns. The built-in editor path below is skipped.
                        if (GuiOptions.Instance.IsOtherEditor)
                        {
                            // With empty editor arguments, the path is only wrapped in quotes:
                            // script.sql becomes "script.sql". Otherwise every %file% in the
                            // arguments is replaced by the bare path: -n %file% becomes -n
                            // script.sql, without quotes.
                            string arguments = string.IsNullOrEmpty(GuiOptions.Instance.OtherEditorArguments) ? string.Format("\"{0}\"", filePathForScript) : GuiOptions.Instance.OtherEditorArguments.Replace("%file%", filePathForScript);

                            try
                            {
                                // A Win32Exception shows the CantFind message with the configured
                                // editor path. An InvalidOperationException shows its own message.
                                // Any other exception type is not caught here.
                                Process.Start(GuiOptions.Instance.OtherEditorString, arguments);
                            }
                            catch (System.ComponentModel.Win32Exception ex)
                            {
                                MetroMessage.Warning(this,
                                    string.Format(SelsaRen.Diff.Properties.strings.CantFind,
                                        GuiOptions.Instance.OtherEditorString), MessageBoxButtons.OK);
                            }
                            catch (InvalidOperationException ex)
                            {
                                MetroMessage.Warning(this,
                                    ex.Message, MessageBoxButtons.OK);
                            }
                            // An external editor ends the method here, so no auto-recompare
                            // follows.
                            return;
                        }
                        else
                        {

                            // serverValue records whether the built-in SelsaRen editor is used.
                            // Pre/post-processing script generation is turned off while it runs
                            // and turned back on in the finally block.
                            serverValue = GuiOptions.Instance.IsSelsaRenEditor;
                            // pooling seems to breaks LoadScriptIntoCurrentSession
                            destDbInfo.Pooling = false;
                            // This finally block runs even if the editor setup throws. It turns
                            // pre/post-processing back on and restores the saved pooling value.
                            try
                            {
                                bool isDbToDbSynchronization = DiffDataSourceType.Database == destDbInfo.DiffSourceType;
                                if (serverValue)
                                {
                                    // Disabled only when serverValue is true. The finally block
                                    // checks the same flag, so each switch-off is matched by
                                    // exactly one switch-on.
                                    SelsaRen.Diff.UI.Controls.MainGrid.MainGridDatasource.SetPrePostprocessingScript(false);
                                }

                                try
                                {
                                    // disconnect *from*, *to* and *source snapshot* 
                                    m_gridDatasource.CP.Structure.DisconnectAll();

                                    //CP db is used only because loading into new database does not work.
                                    SelsaRen.Common.Db.IDatabaseInfo destinationDatabaseInfo;
                                    // A backup destination is wrapped in a new CurrentSession
                                    // whose ServerName is set to (local). Every other source type
                                    // passes its own database info to the editor unchanged.
                                    if (destDbInfo.DiffSourceType == DiffDataSourceType.Backup)
                                    {
                                        destinationDatabaseInfo = new SelsaRen.Common.Db.CurrentSession(destDbInfo);
                                        destinationDatabaseInfo.ServerName = "(local)";
                                    }
                                    else
                                    {
                                        destinationDatabaseInfo = destDbInfo;
                                    }

                                    // Joins the editor path and its arguments with one space. This
                                    // string goes to ShowEditor together with CurrentEditorType,
                                    // which selects the editor kind.
                                    String strArguments = GuiOptions.Instance.OtherEditorString + " " + GuiOptions.Instance.OtherEditorArguments;
                                    Editors.ShowEditor(this, destinationDatabaseInfo, historyComment, filePathForScript, true, GuiOptions.Instance.CurrentEditorType, strArguments, null, true, true);

                                }
                                catch (Exception ex)
                                {
                                    // Exceptions from disconnecting or opening the editor are only
                                    // logged. The user sees no message, and the method goes on to
                                    // the finally blocks and the auto-recompare check.
                                    SelsaRen.Common.Logging.Logger.Exception(ex);
                                }
                            }
                            finally
                            {
                                if (serverValue)
                                {
                                    SelsaRen.Diff.UI.Controls.MainGrid.MainGridDatasource.SetPrePostprocessingScript(true);
                                }
                                // rollback server info
                                destDbInfo.Pooling = serverWasPooling;
                            }
                        }
                        break;
                    case SynchronizationWizardOptions.OutputAction.Execute:
                        {
                            // disconnect from destination database
                            if (m_gridDatasource.DestinationDatabase.DatabaseInfo.DiffSourceType == DiffDataSourceType.Database)
                            {
                                m_gridDatasource.DestinationDatabase.CloseConnectionForce();
                            }

                            // The executor is given the root project, the comparison project CP
                            // and the script written by the wizard.
                            var executor = new ScriptExecutor(m_gridDatasource.RootDiffProject, m_gridDatasource.CP, filePathForScript);
                            // The progress info and progress form point at each other.
                            // OnExecuteScript starts the work once the dialog is shown.
                            m_scriptExecutionProgressInfo = new ScriptExecutionProgressInfo(executor);
                            m_progressBarFormForExecution = new DiffProgressForm(m_scriptExecutionProgressInfo, true);
                            m_scriptExecutionProgressInfo.ProgressForm = m_progressBarFormForExecution;
                            // The progress info is tied to Commons.TemporaryProject, not to the
                            // root project passed to the executor.
                            m_scriptExecutionProgressInfo.Project = Commons.TemporaryProject;
                            m_scriptExecutionProgressInfo.OnStartWork += OnExecuteScript;

                            // Blocks until the progress form closes. Any result other than OK
                            // returns at once, so the auto-recompare is skipped after a cancelled
                            // or failed run.
                            var result = m_progressBarFormForExecution.ShowDialog(this);
                            if (result != System.Windows.Forms.DialogResult.OK)
                            {
                                return;
                            }
                            executedSuccessfully = true;
                            serverValue = true;
                        }
                        break;
                    case SynchronizationWizardOptions.OutputAction.CSharp:
                        {
                            // export to C# solution
                            TagsHelper.Instance.Template = GuiOptions.Instance.ExportTemplateMapper["C# solution"];
                            string csSolutionFileName = DialogHelp.GetNETSolutionFileName(TagsHelper.Instance.GetSolutionName());
                            // A null or empty name, as returned when the file dialog is not
                            // confirmed, skips the export. Control then falls through to the
                            // auto-recompare check.
                            if (!String.IsNullOrEmpty(csSolutionFileName))
                            {
                                using (new WaitingOperation(this))
                                {
                                    // The project name and folder come from the chosen file. For
                                    // example, C:\out\Sync.sln gives the solution name Sync and
                                    // the Path C:\out.
                                    string solutionName = System.IO.Path.GetFileNameWithoutExtension(csSolutionFileName);
                                    var sln = new Engine.Package.Solution(solutionName, filePathForScript, true, m_gridDatasource.CP);
                                    sln.Path = System.IO.Path.GetDirectoryName(csSolutionFileName);
                                    try
                                    {
                                        sln.Save();
                                    }
                                    catch (PathTooLongException ex)
                                    {
                                        // A path that is too long shows its message and returns,
                                        // skipping the success message, the launch and the
                                        // recompare.
                                        MetroMessage.Info(this, ex.Message);
                                        return;
                                    }
                                }
                                // The success message appears only if the solution file exists
                                // after Save.
                                if (System.IO.File.Exists(csSolutionFileName))
                                {
                                    MetroMessage.Info(this, string.Format(CultureInfo.InvariantCulture, "C# solution is successfully saved to '{0}'", csSolutionFileName));
                                }
                                // When the package option OpenProjectInVs is set, the saved
                                // solution is opened through its shell association. Launch errors
                                // are shown as warnings.
                                if (m_gridDatasource.CP.Options.Package.OpenProjectInVs)
                                {
                                    try
                                    {
                                        Process.Start(csSolutionFileName);
                                    }
                                    catch (Exception ex)
                                    {
                                        MetroMessage.Warning(this, ex.Message, MessageBoxButtons.OK);
                                    }
                                }
                            }
                        }
                        break;
                    case SynchronizationWizardOptions.OutputAction.NetExecutable:
                        {
                            // export to exe
                            TagsHelper.Instance.Template = GuiOptions.Instance.ExportTemplateMapper["Executable installer"];
                            string exePackageFileName = DialogHelp.GetNETExeFileName(TagsHelper.Instance.GetExecutableName());
                            if (!String.IsNullOrEmpty(exePackageFileName))
                            {
                                using (new WaitingOperation(this))
                                {
                                    string solutionName = System.IO.Path.GetFileNameWithoutExtension(exePackageFileName);
                                    var sln = new Engine.Package.Solution(solutionName,
                                       filePathForScript, false, m_gridDatasource.CP, true);
                                    sln.Path = System.IO.Path.GetDirectoryName(exePackageFileName);
                                    try
                                    {
                                        sln.Save();
                                        // Compile errors show ErrorDetails, and a long path shows
                                        // its message. Both return without the success message,
                                        // the launch or the recompare.
                                        sln.Compile(true, exePackageFileName);
                                        if (System.IO.File.Exists(exePackageFileName))
                                        {
                                            MetroMessage.Info(this, string.Format(CultureInfo.InvariantCulture, "Executable installer is successfully saved to '{0}'", exePackageFileName));
                                        }
                                    }
                                    catch (PathTooLongException ex)
                                    {
                                        MetroMessage.Info(this, ex.Message);
                                        return;
                                    }
                                    catch (CompileException ex)
                                    {
                                        MetroMessage.Warning(this, ex.ErrorDetails, MessageBoxButtons.OK);
                                        return;
                                    }
                                }
                                // When the RunInstaller package option is set, the produced
                                // executable is started directly.
                                if (m_gridDatasource.CP.Options.Package.RunInstaller)
                                {
                                    try
                                    {
                                        Process.Start(exePackageFileName);
                                    }
                                    catch (Exception ex)
                                    {
											  MetroMessage.Warning(this, ex.Message, MessageBoxButtons.OK);
                                    }
                                }
                            }
                        }
                        break;
                }

                // The second operand alone decides the result, so a recompare runs whenever
                // AutoRecompare is set. This covers every branch that reaches here; Write,
                // external editors and failed or cancelled runs have already returned.
                if ((GuiOptions.Instance.IsSelsaRenEditor && m_gridDatasource.RootDiffProject.SynchronizationWizardOptions.AutoRecompare)
                    || m_gridDatasource.RootDiffProject.SynchronizationWizardOptions.AutoRecompare)
                {
                    Application.DoEvents();
                    DoRefreshInternal(false);
                }
            }
            finally
            {
                // Runs on every exit path. It re-checks the objects unchecked at the start and
                // then re-enables the main form.
                m_gridDatasource.RestoreCheckStateForFilteredOutObjects();
                SoftDisableMainForm(false);
            }
        }

        #region form

        /// <summary>
        /// A form that is not in ribbon style keeps the base painter. A borderless ribbon form gets
        /// the DevExpress borderless ribbon painter, and every other border style gets
        /// RibbonFormPainterEx.
        /// </summary>
        protected override DevExpress.Skins.XtraForm.FormPainter CreateFormBorderPainter()
        {
            if (!IsRibbonStyle)
                return base.CreateFormBorderPainter();
            switch (FormBorderStyle)
            {
                case FormBorderStyle.None:
                    return new DevExpress.Skins.XtraForm.RibbonBorderlessFormPainter(this, LookAndFeel);
                default:
                    return new RibbonFormPainterEx(this, LookAndFeel);
            }
        }

        /// <summary>
        /// The base handlers run first, then the user is asked about unsaved changes. A false
        /// result cancels the close. Otherwise GUI options and the layout are saved, so neither is
        /// written when closing is cancelled.
        /// </summary>
        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            base.OnClosing(e);
            if (!CheckAndSaveProject())
                e.Cancel = true;
            else
            {
                GuiOptions.Instance.SaveGuiOptions();
                SaveLayout();
            }
        }

        /// <summary>
        /// Skipped in the designer. At run time it wires the object filter's change event, restores
        /// the saved layout and sets the ribbon check items from the saved group view and view
        /// mode.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            if (DesignMode)
            {
                return;
            }

            axObjectFilter1.ChangeData += this.AxObjectFilter1_ChangeData;

            mergeDiffTool.RemoveBordersFromNextPrev();

            RestoreLayout();

            AxDiffGrid.GroupView groupByView = GuiOptions.Instance.CurrentGroupView;
            // Any group view other than the two named ones is shown as no grouping.
            switch (groupByView)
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

            AxDiffGrid.ViewMode viewMode = GuiOptions.Instance.CurrentViewMode;
            if (viewMode == AxDiffGrid.ViewMode.LeftAligned)
            {
                bbiLeftAligned.Checked = true;
            }
            else
            {
                bbiCentered.Checked = true;
            }
            // Called directly with null arguments because the handler reads only bbiCentered. This
            // applies the restored alignment without a user click.
            bbiLeftAligned_CheckedChanged(this, null);

            //latest column could be poorly rendered because of
            // client's area becomes wide after hiding object filter panel
            // and before loading grid due to sizing event
            this.Invalidate();
        }

        /// <summary>
        /// Runs once the form is first shown, in a fixed order. The update check may close the
        /// form, and a project given at startup takes priority over every other startup action.
        /// </summary>
        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);

            // Lets the form finish painting before the update check, which may show its own
            // windows.
            Application.DoEvents();

            if (GuiOptions.Instance.CheckForUpdatesAtStartup &&
                 ProductUpdater.CheckForUpdatesAndRenewalAtStartup(
                    this,
                    GuiOptions.Instance,
                    SelsaRen.Diff.Engine.Core.DiffActivationManager))
            {
                // When the update check returns true, the form closes and no project or wizard is
                // opened.
                Close();
                return;
            }

            bool hasProjectOnLoad = !string.IsNullOrEmpty(Startup.ProjectOnLoad);

            if (hasProjectOnLoad)
            {
                DoProjectOpen(Startup.ProjectOnLoad);
                return;
            }

            // Reopening the last project and showing the wizard do not exclude each other. Both
            // can run, with the wizard second.
            if (GuiOptions.Instance.StartupAction == StartupActionType.LastOpenedProject)
            {
                DoLastOpenedProject();
            }

            if (GuiOptions.Instance.ShowWizardOnStartup)
            {
                DoProjectWizard();
                //if grouping was selected in wizard, apply it again
                UpdateGrouping();
            }
        }

        #endregion

        #region main form private

        // called after loading project or saving project as
        private void AfterProjectChanged(bool isChanged)
        {
            // Does nothing when isChanged is false. Otherwise it compares, fills the grid, applies
            // the filter and restores the grid layout, in that order.
            if (isChanged)
            {
                RestoreLayout(); // this should be here because the dimensions of the current ProjectMain were not saved in CompareSnapshotWithDatabase
                CheckInterfaceAndCaption();

                // compare after options loaded
                m_gridDatasource.DoCompare(this, false, true, OnFinishLoading);
                // fill data
                grid.Fill(m_gridDatasource);
                ApplyFilter(true);

                // load grid postion after it is filled
                if (!m_workspaceManager.LoadWorkspace(WORKSPACE_NAME, GuiOptionsBase.DockLayoutFilepath, true))
                {
                    // if workspace doesn't exist, resize grid
                    AutoSizeGrid();
                }
                // The mode is set only after the grid is filled. CheckInterfaceAndCaption and
                // CheckCommandsEnable run again so that the database panel and its ribbon items
                // become visible.
                m_mode = ComparisonMode.DATABASE;
                CheckInterfaceAndCaption();
                CheckCommandsEnable();
            }
        }

        // c# set custom difference and fill grid
        /// <param name="refillData"> if true fill grid again </param>
        private void ApplyFilter(bool refillData)
        {
            // Passing false re-evaluates the filter on the rows already loaded. The object filter
            // change handler uses this path.
            if (refillData)
            {
                grid.Fill(m_gridDatasource);
            }
            DoApplyFilterString();
            DoViewDifferences();
        }

        private void ApplyFilterWithRefill()
        {
            // Same as a refilling ApplyFilter, followed by a status bar refresh so the counts
            // match the new rows.
            ApplyFilter(true);
            UpdateStatusBar();
        }

        /// <summary>
        /// Calculate and show width for all columns in the grid
        /// </summary>
        private void AutoSizeGrid()
        {

            // Only DATABASE mode sizes the main grid. PACKAGE and NONE both size the package
            // results control.
            if (m_mode == ComparisonMode.DATABASE)
            {
                grid.Autosize();
            }
            else
            {
                axPackageComparisonResults1.Autosize();
            }
        }

        void AxObjectFilter1_ChangeData(object sender, System.EventArgs e)
        {
            Logger.Info("ObjectFilter_DataChanged start");
            // A filter change does not reload the grid. It only re-evaluates the conditions and
            // refreshes the status bar; the Logger calls bracket that work.
            ApplyFilter(false);
            UpdateStatusBar();
            Logger.Info("ObjectFilter_DataChanged finish");
        }

        private void AxPackageComparisonResults1_OnUpdatePanels()
        {
            // Copies the package control's panel visibility into the SSIS ribbon check items.
            // CheckInterface copies the other way.
            bbiObjectFilterSSIS.Checked = axPackageComparisonResults1.ObjectFilterVisible;
            bbiScriptDifferenceViewSSIS.Checked = axPackageComparisonResults1.ScriptDifferenceViewerVisible;
        }

        private void bbiCollapse_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // DATABASE mode collapses the main grid; any other mode, NONE included, goes to the
            // package results control.
            if (m_mode == ComparisonMode.DATABASE)
            {
                grid.Collapse();
            }
            else
            {
                axPackageComparisonResults1.Collapse();
            }
        }

        private void bbiExpand_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {

            // Same dispatch as collapse: anything but DATABASE expands the package results
            // control.
            if (m_mode == ComparisonMode.DATABASE)
            {
                grid.Expand();
            }
            else
            { // if package
                axPackageComparisonResults1.Expand();
            }
        }

        private void bbiGroupByDiff_CheckedChanged(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // The sender must be a BarCheckItem, or the next line fails. Only the change to
            // checked triggers UpdateGrouping, so unchecking an item does nothing.
            BarCheckItem item = sender as BarCheckItem;
            if (!item.Checked)
            {
                return;
            }
            UpdateGrouping();
        }

        private void bbiLeftAligned_CheckedChanged(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // Reads only bbiCentered and ignores its arguments, which is why OnLoad can call it
            // with nulls.
            if (bbiCentered.Checked)
            {
                grid.SetView(AxDiffGrid.ViewMode.Centered);
            }
            else
            {
                grid.SetView(AxDiffGrid.ViewMode.LeftAligned);
            }
        }

        private void btnFind_CheckedChanged(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // Unlike collapse and expand, NONE mode does nothing here. The package control is used
            // only in PACKAGE mode.
            if (m_mode == ComparisonMode.DATABASE)
            {
                grid.ShowHideFindPanel(bbiFind.Checked);
            }
            else
            {
                if (m_mode == ComparisonMode.PACKAGE)
                {
                    axPackageComparisonResults1.ShowHideFindPanel(bbiFind.Checked);
                }
            }
        }

        private bool CheckAndSaveProject()
        {
            // With no comparison open, there is nothing to save and closing may go on.
            if (m_mode == ComparisonMode.NONE)
                return true;

            // Cancel stops the caller, Yes returns whatever DoProjectSave reports, and No returns
            // true without saving.
            DialogResult res = m_gridDatasource.PromptSaveChanges();
            if (res == DialogResult.Cancel)
                return false;
            else
                if (res == DialogResult.Yes)
                return DoProjectSave();

            return true;
        }

        private void CheckCommandsEnable()
        {
            // In each mode, at most one of the two result areas is visible and docked to Fill. In
            // NONE mode both are hidden and undocked.
            if (m_mode == ComparisonMode.DATABASE)
            {
                this.pnlDatabase.Visible = true;
                this.pnlDatabase.Dock = DockStyle.Fill;

                this.axPackageComparisonResults1.Visible = false;
                this.axPackageComparisonResults1.Dock = DockStyle.None;
            }
            else if (m_mode == ComparisonMode.PACKAGE)
            {
                this.pnlDatabase.Visible = false;
                this.pnlDatabase.Dock = DockStyle.None;

                this.axPackageComparisonResults1.Visible = true;
                this.axPackageComparisonResults1.Dock = DockStyle.Fill;
            }
            else
            { // no compare
                this.pnlDatabase.Visible = false;
                this.pnlDatabase.Dock = DockStyle.None;

                this.axPackageComparisonResults1.Visible = false;
                this.axPackageComparisonResults1.Dock = DockStyle.None;
            }

            // One chained assignment gives every listed database command the same visibility. They
            // are Always in DATABASE mode and Never in PACKAGE or NONE.
            bbiObjectFilter.Visibility = bbiDiffsByType.Visibility =
                    bbiDiffFilter.Visibility = bbiScriptDifferenceView.Visibility =
                       bbiCheckAll.Visibility = bbiUncheckAll.Visibility =
                          bbiNoGrouping.Visibility = bbiGroupByObject.Visibility =
                             bbiGroupByDiff.Visibility = bbiXmlReport.Visibility = bbiExcelReport.Visibility =
                                bbiComparisonSummary.Visibility = bbiHtmlSchemaReport.Visibility
                                   = bbiHtmlSimpleReport.Visibility = bbiSync.Visibility = bbiExportDatasource.Visibility
                                      = bbiSelectAll.Visibility = bbiCheckUncheck.Visibility =
                                          bbiDatabaseExport.Visibility = bbiExportSQL.Visibility =
                                              bbiExportDifferentialSnapshot.Visibility = m_mode == ComparisonMode.DATABASE
                                                     ? BarItemVisibility.Always : BarItemVisibility.Never;


            rpgLayouts.Visible = m_mode == ComparisonMode.DATABASE;

            // The Actions, Results and View groups appear in both comparison modes and hide only
            // when nothing is compared.
            rpgActions.Visible = rpgResults.Visible = rpView.Visible =
                m_mode != ComparisonMode.NONE;


            bbiEdit.Visibility = bbiSave.Visibility =
                m_mode == ComparisonMode.NONE ? BarItemVisibility.Never : BarItemVisibility.Always;

            // The SSIS panel toggles appear only in PACKAGE mode.
            bbiObjectFilterSSIS.Visibility = bbiScriptDifferenceViewSSIS.Visibility =
                m_mode == ComparisonMode.PACKAGE ? BarItemVisibility.Always : BarItemVisibility.Never;
        }

        /// <summary>
        /// Sends one ping to a fixed address and returns true only for a Success status. Any
        /// exception, such as a network error, returns false.
        /// </summary>
        private bool CheckForInternetConnection()
        {
            try
            {
                Ping myPing = new Ping();
                PingReply reply = myPing.Send("8.8.8.8");
                return (reply.Status == IPStatus.Success);
            }
            catch
            {
                return false;
            }
        }

        // add o remove panels
        private void CheckInterface()
        {
            // Pushes the SSIS ribbon check states into the package control, then refreshes command
            // visibility for the current mode.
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
            // Reads the default value of the mail clients registry key. Registry.GetValue gives
            // null for a missing key and "none" for a missing value, and the null-conditional call
            // turns null into a non-match. A case-insensitive match against the fixed client name
            // returns true.
            return String.Equals(Registry.GetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\Clients\Mail", string.Empty, "none")?.ToString(), "Microsoft Outlook", StringComparison.OrdinalIgnoreCase);
        }

        private void ClearStatusBar()
        {
            // Hides every status bar item that shows check counts, databases, servers or
            // direction. No item is left visible.
            bsiChecked.Visibility = bsiExcluded.Visibility = BarItemVisibility.Never;
            bsiDatabase1.Visibility = bsiDatabase2.Visibility = BarItemVisibility.Never;
            bsiServer1.Visibility = bsiServer2.Visibility = BarItemVisibility.Never;
            bsiDirection.Visibility = BarItemVisibility.Never;
        }

        private void CreateNewProject(bool IsSSIS)
        {
            // Both kinds of new project are created inside a WaitingOperation scope.
            using (new WaitingOperation(this))
            {
                if (IsSSIS)
                    DoProjectNewSSIS();
                else
                    DoProjectNew();
            }
        }

        private void DoActivate()
        {
            // A Professional version in the Activated state only gets a message. Every other
            // version and state opens the activation dialog and then refreshes the caption.
            if (Engine.Core.DiffActivationManager.Version == Activation.ActivationVersion.Professional &&
                Engine.Core.DiffActivationManager.State == Activation.ActivationState.Activated)
            {
                MetroMessage.Info(this, GuiStrings.ProfessionalEditionIsAlreadyActivated);
            }
            else
            {
                SelsaRen.Common.UI.Classes.ActivationUI.ShowActivation(this, Engine.Core.DiffActivationManager, null, false);

                CheckInterfaceAndCaption();
            }
        }

        private void DoApplyFilterString()
        {
            // The old filter is cleared first, and the conditions are built once before the loop.
            // Every object check then uses the same conditions.
            grid.ClearFilter();

            axObjectFilter1.ObjectTypes.BuildFilterConditions();

            foreach (IStructureCollection collection in m_gridDatasource.CP.Catalog.CollectionsByObjectClass.Values)
            {
                // Collections that are not loaded are skipped, so their objects keep their
                // previous FilterMatched value.
                if (!collection.Loaded)
                {
                    continue;
                }
                foreach (CatalogObject catalogObject in collection)
                {
                    catalogObject.FilterMatched = true;

                    catalogObject.FilterMatched = axObjectFilter1.ObjectTypes.CheckCatalogObject(catalogObject);
                }
            }

            // Applied after every loaded catalog object has its FilterMatched flag, so the grid
            // sees the whole result at once.
            grid.ApplyFilter();
        }

        private void DockManager_Load(object sender, EventArgs e)
        {
            // Panel visibility is set once the dock manager has loaded its layout.
            SetPanelsVisibility();
        }

        /// <summary>
        /// All base sizes are multiplied by the width scale factor. At a factor of 1.5, the limits
        /// are 390 and 210 for the object filter, 375 for the difference filter and 225 for the
        /// script view height.
        /// </summary>
        private void DockManager_Sizing(object sender, SizingEventArgs e)
        {
            //260 is computed through object filter panel width default + splitter width
            int minWidthForObjectFilterDown = (int)(260 * GetScaleFactor().Width);
            int minWidthForObjectFilterFloating = (int)(140 * GetScaleFactor().Width);

            //250 is computed through current difference filter panel width default + splitter width
            int minWidthForDifferenceFilterDown = (int)(250 * GetScaleFactor().Width);

            int minHeightForScriptDifferenceView = (int)(150 * GetScaleFactor().Width);
            // Matches the two filter panels themselves, or a panel whose first child control is
            // one of them.
            if (e.Panel == dpDifferencesByType || e.Panel == dpObjectFilter ||
                (e.Panel.Controls.Count > 0 && (e.Panel.Controls[0] == dpObjectFilter || e.Panel.Controls[0] == dpDifferencesByType)))
            {
                // A hidden object filter uses the smaller floating minimum, otherwise the docked
                // minimum applies. Setting Cancel rejects the new size, and the panel keeps its
                // old one.
                if (dpObjectFilter.Visibility == DevExpress.XtraBars.Docking.DockVisibility.Hidden)
                {
                    if (e.NewSize.Width < minWidthForObjectFilterFloating)
                    {
                        e.Cancel = true;
                    }
                }
                else
                {
                    if (e.NewSize.Width < minWidthForObjectFilterDown)
                    {
                        e.Cancel = true;
                    }
                }
            }
            else if (e.Panel == dpDifferenceFilter)
            {
                // The difference filter can never be resized narrower than its scaled minimum
                // width.
                if (e.NewSize.Width < minWidthForDifferenceFilterDown)
                {
                    e.Cancel = true;
                }
            }
            else if (e.Panel == dpScriptDifferenceView)
            {
                // The script difference view is limited by height rather than width.
                if (e.NewSize.Height < minHeightForScriptDifferenceView)
                {
                    e.Cancel = true;
                }
            }
        }
        #endregion main form private

        #endregion Main Form
    }
}
