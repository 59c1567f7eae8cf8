/*
 * Drives the main window's status bar, its saved layout and a set of ribbon, keyboard and dialog
 * handlers, and runs the SSIS package comparison with telemetry. UpdateStatusBar branches on
 * m_mode: database mode calls OutStatusDb once per side, which feeds SetStatusBarInfo; package
 * mode reuses the server items to show checked package counts; any other mode clears the bar.
 * SetCaption and UpdateMainFormView both end in UpdateStatusBar, so a title or mode change also
 * refreshes the bar. During synchronization se_CheckError moves onto the UI thread, calls
 * ShowDbErrors to summarize and show server messages, and may cancel the next step. RestoreLayout
 * and SaveLayout read and write the same named workspace file.
 */
using System;
using System.Data.SqlClient;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Media;
using System.Windows.Forms;
using SelsaRen.Common;
using SelsaRen.Common.Db;
using SelsaRen.Common.Logging;
using SelsaRen.Common.MsSQL;
using SelsaRen.Common.MsSQL.Db;
using SelsaRen.Common.ReactiveTelemetry;
using SelsaRen.Common.SC;
using SelsaRen.Common.SourceControl;
using SelsaRen.Common.UI;
using SelsaRen.Common.UI.Classes;
using SelsaRen.Common.UI.Forms;
using SelsaRen.Diff.Shared.Common;
using static SelsaRen.Diff.Shared.Engine.Core;
using SelsaRen.Diff.Shared.Engine.Db;
using SelsaRen.Diff.Shared.Engine.Options;
using SelsaRen.Diff.Shared.Properties;
using SelsaRen.Diff.Shared.UI.Controls;
using SelsaRen.Diff.Shared.UI.Controls.MainGrid;
using SelsaRen.Diff.Shared.UI.Options;
using DevExpress.XtraBars.Docking;
using DevExpress.XtraBars.Ribbon;
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraTab;
using SelsaRen.Common.Dependency;
using SelsaRen.Common.SsisLoader;
using System.Security.Principal;
using System.Security.Permissions;
using Commons = SelsaRen.Diff.Shared.UI.Commons;

namespace SelsaRen.Diff.Shared.UI.Forms
{
    public partial class MainForm : RibbonForm
    {
        /// <summary>
        /// Fills one side's server and database status items from that side's datasource: Database1
        /// when isSource is true, otherwise Database2. The source type is read after casting
        /// DatabaseInfo to DiffSession. Source types with no case below leave the captions and
        /// glyphs from the previous call.
        /// </summary>
        protected virtual void SetStatusBarInfo(bool isSource, BarStaticItem server,
            BarStaticItem database)
        {
            var cp = isSource ? m_gridDatasource.CP.Database1 : m_gridDatasource.CP.Database2;
            var dinfo = cp.DatabaseInfo;
            var session = dinfo as DiffSession;

            // A blank display name means this side has no datasource, so both items and the shared
            // direction item are hidden and nothing else is set.
            if (string.IsNullOrWhiteSpace(cp.DatabaseInfo.DatasourceDisplayName))
            {
                database.Visibility = BarItemVisibility.Never;
                server.Visibility = BarItemVisibility.Never;
                BsiDirection.Visibility = BarItemVisibility.Never;
                return;
            }

            // All three items are made visible first because the cases below hide single items:
            // snapshot and backup hide the server, script folder and source control hide the
            // database. Without this reset, an item hidden for an earlier source type would stay
            // hidden.
            database.Visibility = BarItemVisibility.Always;
            server.Visibility = BarItemVisibility.Always;
            BsiDirection.Visibility = BarItemVisibility.Always;

            switch (session.DiffSourceType)
            {
                case DiffDataSourceType.Database:
                {
                    database.Glyph = Icons.DatabaseModern.Status();
                    server.Glyph = Icons.Server.Status();
                    server.Caption = session.ServerName;
                    database.Caption = dinfo.DatabaseName;
                    // The script-folder case sets a server tooltip, so it is cleared here when the
                    // same item now shows a live server.
                    server.SuperTip = null;
                    break;
                }
                case DiffDataSourceType.Snapshot:
                {
                    database.Glyph = Icons.LocalHost.Status();
                    // The caption shows only the snapshot's file name; the full path is available
                    // in the tooltip added below.
                    database.Caption = Path.GetFileName(session.SnapshotFilename);

                    database.SuperTip = new SuperToolTip();
                    database.SuperTip.Items.Add(new ToolTipItem() { Text = session.SnapshotFilename });
                    server.Visibility = BarItemVisibility.Never;
                    break;
                }
                case DiffDataSourceType.SourceControl:
                case DiffDataSourceType.ScriptFolder:
                {
                    database.Visibility = BarItemVisibility.Never;
                    // The caption is the last path segment. For example, "C:\Scripts\Prod" shows
                    // "Prod", while "C:\Scripts\" yields an empty file name, so the whole string
                    // is shown. The tooltip always carries the full value.
                    server.Caption = string.IsNullOrEmpty(Path.GetFileName(dinfo.DatasourceDisplayName))
                        ? dinfo.DatasourceDisplayName
                        : Path.GetFileName(dinfo.DatasourceDisplayName);
                    server.SuperTip = new SuperToolTip();
                    server.SuperTip.Items.Add(new ToolTipItem() { Text = dinfo.DatasourceDisplayName });
                    server.Glyph = session.DiffSourceType == DiffDataSourceType.SourceControl ? SelsaRen.Common.UI.Icons.ScriptFolderCatalog.Status() : Icons.ScriptSituation.Status();
                    break;
                }
                case DiffDataSourceType.Backup:
                {
                    server.Visibility = BarItemVisibility.Never;
                    database.Glyph = SelsaRen.Common.UI.Icons.Bak32.Small(SelsaRen.Common.UI.Overlays.CheckMark, SelsaRen.Common.UI.OverlayDock.OverImage, SelsaRen.Common.UI.OverlaySize.Default, SelsaRen.Common.UI.BackColorType.Inherit);

                    string display = session.DatasourceDisplayName;
                    // With backup details present, the caption is the session display name;
                    // without them, a fixed placeholder is shown.
                    if (session.BackupInfo != null)
                    {
                        database.Caption = display;
                    }
                    else
                    {
                        database.Caption = " <Backup>";
                    }
                    break;
                }
            }
        }

        /// <summary>
        /// Maps a side to its pair of status items: true uses bsiServer1/bsiDatabase1, false uses
        /// bsiServer2/bsiDatabase2.
        /// </summary>
        private void OutStatusDb(bool isSource)
        {
            var serverCaption = isSource ? bsiServer1 : bsiServer2;
            var databaseCaption = isSource ? bsiDatabase1 : bsiDatabase2;
            SetStatusBarInfo(isSource, serverCaption, databaseCaption);
        }

        /// <summary>
        /// The telemetry sensor is scoped by using, so it is disposed whether the comparison
        /// finishes or fails. Option data is attached before the comparison runs.
        /// </summary>
        private void ReloadAndComparePackages()
        {
            using (FeatureSensor c = new FeatureSensor("Comparison", "SSIS_compare", null))
            {
                try
                {
                    c.AddData(GetTelemetryDataSSIS());

                    Commons.TemporaryProject.PackageProject.ReloadAndCompare(Commons.TemporaryProject.Options
                        .SSISOptions);
                    // The compared date is updated only when ReloadAndCompare returns normally.
                    Commons.RootDiffProject.UpdateComparedDate();
                }
                catch (SsisPackageComparisonEngineException ex)
                {
                    // Only the SSIS engine exception is handled: it is logged and shown as a
                    // warning, and the compared date is left unchanged. Any other exception leaves
                    // the method.
                    Logger.Exception(ex);
                    MetroMessage.Warning(this, ex.Message, MessageBoxButtons.OK);
                    return;
                }
            }
        }

        /// <summary>
        /// Builds telemetry from the current SSIS options. An entry is added only when its flag is
        /// true, so every value is "True" and disabled options are absent. With no flags set, the
        /// result is an empty dictionary.
        /// </summary>
        private Dictionary<string, string> GetTelemetryDataSSIS()
        {
            Dictionary<string, string> telemetryData = new Dictionary<string, string>();
            SSISOptions options = Commons.TemporaryProject.Options.SSISOptions;
            
            if (options.MapByGUID)
            {
                telemetryData.Add("Map_packages_by_guid", options.MapByGUID.ToString());
            }

            if (options.IgnoreCaseInNamesMapping)
            {
                telemetryData.Add("Ignore_case_in_names", options.IgnoreCaseInNamesMapping.ToString());
            }

            if (options.IgnoreCase)
            {
                telemetryData.Add("Ignore_case", options.IgnoreCase.ToString());
            }

            if (options.IgnoreLeadingTrailingSpaces)
            {
                telemetryData.Add("Ignore_leading/trailing_spaces", options.IgnoreLeadingTrailingSpaces.ToString());
            }

            if (options.IgnoreWhiteSpaces)
            {
                telemetryData.Add("Ignore_white_space", options.IgnoreWhiteSpaces.ToString());
            }

            if (options.IgnoreConfiguration)
            {
                telemetryData.Add("Ignore_configuration", options.IgnoreConfiguration.ToString());
            }

            if (options.IgnoreConnectionManagers)
            {
                telemetryData.Add("Ignore_connection_managers", options.IgnoreConnectionManagers.ToString());
            }

            if (options.IgnoreControlFlowDiagrams)
            {
                telemetryData.Add("Ignore_flow_control", options.IgnoreControlFlowDiagrams.ToString());
            }

            if (options.IgnoreEvenHandlers)
            {
                telemetryData.Add("Ignore_event_handlers", options.IgnoreEvenHandlers.ToString());
            }
            if (options.IgnoreExecutables)
            {
                telemetryData.Add("Ignore_executables", options.IgnoreExecutables.ToString());
            }

            if (options.IgnoreExtendedPropertiesSSIS)
            {
                telemetryData.Add("Ignore_extended_properties", options.IgnoreExtendedPropertiesSSIS.ToString());
            }

            if (options.IgnoreLogProviders)
            {
                telemetryData.Add("Ignore_log_providers", options.IgnoreLogProviders.ToString());
            }

            if (options.IgnoreLogEntryInformation)
            {
                telemetryData.Add("Ignore_log_entry_information", options.IgnoreLogEntryInformation.ToString());
            }

            if (options.IgnorePrecedenceConstraints)
            {
                telemetryData.Add("Ignore_precedence_constraints", options.IgnorePrecedenceConstraints.ToString());
            }

            if (options.IgnoreProjectParameters)
            {
                telemetryData.Add("Ignore_project_parameters", options.IgnoreProjectParameters.ToString());
            }

            if (options.IgnoreSystemVariables)
            {
                telemetryData.Add("Ignore_system_variables", options.IgnoreSystemVariables.ToString());
            }

            if (options.IgnoreVariables)
            {
                telemetryData.Add("Ignore_variables", options.IgnoreVariables.ToString());
            }

            // The three header flags count only when UseHeader is on. For example, UseHeader false
            // with UseAuthorHeader true adds no Author_header entry.
            if (options.UseHeader)
            {
                if (options.UseAuthorHeader)
                {
                    telemetryData.Add("Author_header", options.UseAuthorHeader.ToString());
                }

                if (options.UseDateTimeHeader)
                {
                    telemetryData.Add("DateTime_header", options.UseDateTimeHeader.ToString());
                }

                if (options.UseLegalHeader)
                {
                    telemetryData.Add("Legal_header", options.UseLegalHeader.ToString());
                }
            }

            return telemetryData;
        }

        /// <summary>
        /// The grid and the two side controls are forced through initialization before the
        /// workspace is loaded, so the saved layout is applied to controls that have finished
        /// initializing.
        /// </summary>
        private void RestoreLayout()
        {
            grid.ForceInitialize();
            axObjectFilter1.ForceInitialize();
            axDiffCodes1.ForceInitialize();

            // The workspace is applied only when loading succeeds. Otherwise the form keeps its
            // designer layout.
            if (m_workspaceManager.LoadWorkspace(WORKSPACE_NAME, WorkspaceManagerFilepath, true))
            {
                m_workspaceManager.ApplyWorkspace(WORKSPACE_NAME);
            }
        }

        /// <summary>
        /// Handles the VisibleChanged event of the results form by activating it.
        /// </summary>
        /// <param name="sender">The sender - SQLScriptResults</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void resultsForm_VisibilityChanged(object sender, EventArgs e)
        {
            ((sender as SQLScriptResults)).Activate();
        }

        /// <summary>
        /// Suppresses the ribbon's right-click customization menu, so users cannot rearrange the
        /// ribbon from it.
        /// </summary>
        private void RibbonControl_ShowCustomizationMenu(object sender, RibbonCustomizationMenuEventArgs e)
        {
            e.ShowCustomizationMenu = false;
        }

        /// <summary>
        /// Captures the current layout into the named workspace and then writes it to the same file
        /// path that RestoreLayout loads from.
        /// </summary>
        public void SaveLayout()
        {
            m_workspaceManager.CaptureWorkspace(WORKSPACE_NAME, true);
            m_workspaceManager.SaveWorkspace(WORKSPACE_NAME, WorkspaceManagerFilepath, true);
        }

        /// <summary>
        /// Runs after each script step of a synchronization. Setting e.Cancel stops the executor
        /// from going on to the next step.
        /// </summary>
        private void se_CheckError(object sender, CancelEventArgs e)
        {
            // The event can arrive on a worker thread. Invoke re-runs the handler on the UI thread
            // and blocks until it returns, so the dialogs run on the UI thread and e.Cancel is set
            // before the executor reads it.
            if (InvokeRequired)
            {
                Invoke(new CancelEventHandler(se_CheckError), new object[] { sender, e });
                return;
            }

            // A beep plays after each step when sound is set for sync, with or without comparison,
            // whether or not the step failed.
            if (GuiOptions.Instance.SoundNotification == SoundNotificationAction.AfterSync ||
                GuiOptions.Instance.SoundNotification == SoundNotificationAction.AfterComparisonAndSync)
            {
                System.Media.SystemSounds.Beep.Play();
            }

            ScriptExecutor se = sender as ScriptExecutor;
            MsSQLConnection mscon = se.DB as MsSQLConnection;
            // ShowDbErrors returns true when any server message is an error, so a confirmation is
            // considered only for failed steps.
            if (ShowDbErrors(se))
            {
                string dialogMsg = null;
                // Only a failed pre-script always gets a question. A failed main script gets one
                // only when a post-processing script or automatic recompare would follow. A failed
                // post-script, or any other step, leaves dialogMsg null and is not cancelled.
                switch (se.CurrentStep)
                {
                    case ScriptExecutor.ScriptOrder.PreScript:
                        dialogMsg = strings.PreProcessingExecutionErrorContinue;
                        break;

                    case ScriptExecutor.ScriptOrder.Script:
                        if (m_gridDatasource.CP.Options.PostProcessingScript.ProcessingScriptType != ProcessingType.None
                            || m_gridDatasource.RootDiffProject.SynchronizationWizardOptions.AutoRecompare)
                        {
                            dialogMsg = strings.SyncExecutionErrorContinue;
                        }
                        break;
                }

                // When pre-processing failures are set to be ignored, a failed pre-script
                // continues without asking.
                bool ignorePreScriptFailure = se.CurrentStep == ScriptExecutor.ScriptOrder.PreScript &&
                    m_gridDatasource.CP.Options.StructureSynchronization.IgnorePreProcessingScriptFailure;

                // Only "Yes" lets execution go on. "No" and "Cancel" both cancel.
                if (dialogMsg != null && !ignorePreScriptFailure &&
                    MetroMessage.Question(this, dialogMsg, MessageBoxButtons.YesNoCancel) != DialogResult.Yes)
                {
                    e.Cancel = true;
                    return;
                }
            }
            // Errors are cleared so the next step starts with an empty error list. A cancelled run
            // returns above and keeps them.
            mscon.ClearErrors();
        }

        /// <summary>
        /// The title comes from the datasource's caption only when a datasource exists. The status
        /// bar is refreshed in every case.
        /// </summary>
        public void SetCaption()
        {
            if (m_gridDatasource != null)
            {
                Text = m_gridDatasource.Caption;
            }

            UpdateStatusBar();
        }

        private void SetPanelsVisibility()
        {
            // Each dock panel follows its own GUI option. For example, ShowObjectFilter false sets
            // the object filter panel to Hidden.
            dpDifferenceFilter.Visibility = GuiOptions.Instance.ShowDifferenceFilter ? DockVisibility.Visible : DockVisibility.Hidden;
            dpObjectFilter.Visibility = GuiOptions.Instance.ShowObjectFilter ? DockVisibility.Visible : DockVisibility.Hidden;
            dpDifferencesByType.Visibility = GuiOptions.Instance.ShowDiffByType ? DockVisibility.Visible : DockVisibility.Hidden;
            dpScriptDifferenceView.Visibility = GuiOptions.Instance.ShowScriptDiffView ? DockVisibility.Visible : DockVisibility.Hidden;

            // The shared container is hidden when both of its two panels are turned off. It is
            // checked first so Hide is not called on a container that is already hidden.
            if (!GuiOptions.Instance.ShowObjectFilter && !GuiOptions.Instance.ShowDiffByType)
            {
                if (panelContainer1.Visibility != DockVisibility.Hidden)
                {
                    panelContainer1.Hide();
                }
            }
        }

        /// <summary>
        /// Shows the About dialog for the diff product's activation manager.
        /// </summary>
        private void ShowAbout()
        {
            ActivationUI.ShowAbout(this, Engine.Core.DiffActivationManager, -1);
        }

        /// <summary>
        /// Labels the step, checks the connection's server messages for an error, appends a
        /// "finished successfully/with errors" summary to the executor's message list, and decides
        /// whether to show that list. Any step other than pre-script or main script is labelled
        /// post-processing.
        /// </summary>
        public bool ShowDbErrors(ScriptExecutor se)
        {
            var step = se.CurrentStep == ScriptExecutor.ScriptOrder.PreScript ? @"pre-processing" :
                        se.CurrentStep == ScriptExecutor.ScriptOrder.Script ? @"synchronization" : @"post-processing";
            bool hasErrors = false;
            // The scan stops at the first error, since one is enough to mark the step as failed.
            foreach (var serverMessage in se.DB.SQLServerMessages)
            {
                if (serverMessage.IsError)
                {
                    hasErrors = true;
                    break;
                }
            }

            se.ServerMsgs.Add(new SqlServerMessage(string.Format(strings.ExecutionFinished, step, hasErrors ? @"with errors" : @"successfully"), 0, 0, 0));

            switch (se.CurrentStep)
            {
                case ScriptExecutor.ScriptOrder.PreScript:
                {
                    // A failed pre-script shows its messages only when pre-processing failures are
                    // not set to be ignored.
                    if (hasErrors && se.ServerMsgs.Count > 0 && !m_gridDatasource.CP.Options.StructureSynchronization.IgnorePreProcessingScriptFailure)
                    {
                        ShowResultsForm(se.ServerMsgs);
                    }
                    break;
                }
                case ScriptExecutor.ScriptOrder.Script:
                {
                    // The main script shows results when it failed, or when no post-processing
                    // script follows and this is the last step. For example, a successful script
                    // with a post-script configured shows nothing yet; the post-script step shows
                    // the accumulated list.
                    if (hasErrors || m_gridDatasource.CP.Options.PostProcessingScript.ProcessingScriptType == ProcessingType.None)
                    {
                        if (se.ServerMsgs.Count > 0)
                        {
                            ShowResultsForm(se.ServerMsgs);
                        }
                    }
                    break;
                }
                case ScriptExecutor.ScriptOrder.PostScript:
                {
                    // The post-processing step shows its messages whether or not it failed.
                    if (se.ServerMsgs.Count > 0)
                    {
                        ShowResultsForm(se.ServerMsgs);
                    }
                    break;
                }
            }

            return hasErrors;

        }
        /// <summary>
        /// The wait cursor stays while the modal options dialog is open and is reset after it
        /// closes.
        /// </summary>
        public virtual void ShowOptionsForm()
        {
            using (OptionsForm OptionsSettings = new OptionsForm())
            {
                Cursor = Cursors.WaitCursor;
                OptionsSettings.ShowDialog(this);
                Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Shows the messages in a modal results dialog. The VisibleChanged handler activates it so
        /// it comes to the front. The using block disposes the dialog when it closes.
        /// </summary>
        private void ShowResultsForm(IEnumerable<BaseServerMessage> messages)
        {
            using (SQLScriptResults resultsForm = new SQLScriptResults(messages))
            {
                resultsForm.VisibleChanged += resultsForm_VisibilityChanged;
                resultsForm.ShowDialog(this);
            }
        }

        /// <summary>
        /// Routes sorting to the database grid in database mode and to the package results control
        /// in any other mode.
        /// </summary>
        private void SortBy()
        {
            if (m_mode == ComparisonMode.DATABASE)
            {
                grid.SortBy();
            }
            else
            {
                axPackageComparisonResults1.SortBy();
            }
        }

        /// <summary>
        /// Grouping by object type wins if both group buttons are checked. With neither checked,
        /// the grid is ungrouped.
        /// </summary>
        protected void UpdateGrouping()
        {
            if (bbiGroupByObject.Checked)
            {
                grid.GroupBy(AxDiffGrid.GroupView.ByObjectType);
            }
            else if (bbiGroupByDiff.Checked)
            {
                grid.GroupBy(AxDiffGrid.GroupView.ByDifferenceType);
            }
            else
            {
                grid.GroupBy(AxDiffGrid.GroupView.NoGrouping);
            }
        }

        /// <summary>
        /// The mode is stored first because UpdateStatusBar branches on m_mode. The package results
        /// control is refilled only when switching to package mode.
        /// </summary>
        private void UpdateMainFormView(ComparisonMode mode)
        {
            m_mode = mode;

            if (m_mode == ComparisonMode.PACKAGE)
            {
                axPackageComparisonResults1.FillControl(Commons.CurrentProject.PackageProject);
            }

            CheckCommandsEnable();
            UpdateStatusBar();
        }

        private void UpdateStatusBar()
        {
            if (m_mode == ComparisonMode.DATABASE)
            {
                // Database mode shows the sync-selection and filter counters and fills both sides
                // through OutStatusDb.
                bsiChecked.Visibility = bsiExcluded.Visibility = BarItemVisibility.Always;

                OutStatusDb(true);
                OutStatusDb(false);
                
                bsiChecked.Caption = string.Format(GuiStrings.SelectedForSync, m_gridDatasource.CheckCount, grid.CountObjectsForCheck);
                // The first value is the number of visible rows. For example, 120 objects with 20
                // filtered out give 100 and 120.
                bsiExcluded.Caption = String.Format(GuiStrings.FilteredOut, m_gridDatasource.Count - m_gridDatasource.FilteredOutCount, m_gridDatasource.Count);
                // The direction glyph reflects whether synchronization runs from master to target
                // or the reverse.
                bsiDirection.Glyph = (m_gridDatasource.IsMasterToTarget() ? SelsaRen.Common.UI.Icons.Master_to_Slave : SelsaRen.Common.UI.Icons.Slave_to_Master).Status();
            }
            else if (m_mode == ComparisonMode.PACKAGE)
            {
                // Package mode has no per-object counters or database names. The server items are
                // reused to show how many packages are checked on each side, with the package list
                // in a tooltip.
                bsiChecked.Visibility = bsiExcluded.Visibility = BarItemVisibility.Never;
                bsiDatabase1.Visibility = bsiDatabase2.Visibility = BarItemVisibility.Never;
                bsiServer1.Visibility = bsiServer2.Visibility = BarItemVisibility.Always;

                bsiDirection.Visibility = BarItemVisibility.Always;
                bsiServer1.Caption = m_gridDatasource.CP.PackageProject.ConnectionMaster.GetCountCheckedPackages().ToString();
                bsiServer2.Caption = m_gridDatasource.CP.PackageProject.ConnectionTarget.GetCountCheckedPackages().ToString();

                
                bsiServer2.Glyph = bsiServer1.Glyph = SelsaRen.Common.UI.Icons.SSIS.Status();
                SuperToolTip sTooltipServer1 = new SuperToolTip();
                sTooltipServer1.Items.Add(m_gridDatasource.CP.PackageProject.ConnectionMaster.GetPackagesDisplay());
                bsiServer1.SuperTip = sTooltipServer1;
                SuperToolTip sTooltipServer2 = new SuperToolTip();
                sTooltipServer2.Items.Add(m_gridDatasource.CP.PackageProject.ConnectionTarget.GetPackagesDisplay());
                bsiServer2.SuperTip = sTooltipServer2;
                
            }
            else
                ClearStatusBar();
        }

        /// <summary>
        /// F5 refreshes, F1 opens help, and Ctrl+E edits the project. Ctrl+E matches only when
        /// Control is the sole modifier, so Ctrl+Shift+E does nothing.
        /// </summary>
        private void MainForm_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F5)
            {
                Instance.DoRefresh(false);
            }
            else if (e.KeyCode == Keys.E && e.Modifiers == Keys.Control)
            {
                Instance.DoProjectEdit();
            }
            else if (e.KeyCode == Keys.F1)
            {
                GoToHelpPage();
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Designer components are disposed only on the explicit disposing path. The base form
            // is disposed in both cases.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
