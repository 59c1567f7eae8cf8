  /*
   * Part of the main ribbon form that opens its modal dialogs (about, options, script results),
   * reports how a SQL script step ended, and keeps sorting, grouping and the status bar in line
   * with the current comparison mode. The m_mode field, set in UpdateMainFormView, decides whether
   * sorting goes to the difference grid or to the package results control, and which status bar
   * items are shown. ShowDbErrors scans a ScriptExecutor's database messages, adds a summary line
   * and opens the results dialog depending on the step and the project options. Key presses send
   * refresh, project edit and help through the shared Instance.
   */
  using System;
  using System.Collections.Generic;
  using System.Windows.Forms;
  using SelsaRen.Common.Db;
  using SelsaRen.Common.UI;
  using SelsaRen.Common.UI.Classes;
  using SelsaRen.Diff.Common;
  using SelsaRen.Diff.Engine;
  using SelsaRen.Diff.Properties;
  using SelsaRen.Diff.Shared;
  using SelsaRen.Diff.Shared.Enum;
  using SelsaRen.Diff.Shared.Enum.DiffMode;
  using SelsaRen.Diff.UI.Controls;
  using SelsaRen.Diff.UI.Controls.MainGrid;
  using SelsaRen.Diff.Enum;
  using DevExpress.Utils;
  using DevExpress.XtraBars;
  using DevExpress.XtraBars.Ribbon;
  
  namespace SelsaRen.Diff.UI.Forms
  {
      public partial class MainForm : RibbonForm
      {
          private void ShowAbout()
          {
              ActivationUI.ShowAbout(this, Core.DiffActivationManager, -1);
          }
  
          /// <summary>
          /// Returns true when any message in se.DB.SQLServerMessages is an error, so the caller
          /// can react to a failed step. Whether the results dialog opens depends separately on the
          /// step and the options.
          /// </summary>
          private bool ShowDbErrors(ScriptExecutor se)
          {
              // Any step that is neither PreScript nor Script, including an unexpected value, is
              // labelled post-processing.
              string script_type =
                  se.CurrentStep == ScriptExecutor.ScriptOrder.PreScript
                      ? "pre-processing"
                      : se.CurrentStep == ScriptExecutor.ScriptOrder.Script
                            ? "synchronization"
                            : "post-processing";
              bool contains_error = false;
              string exec_status;
              // Stops at the first error found; an empty message list leaves contains_error false,
              // so the step counts as successful.
              foreach (SQLServerMessage msg in se.DB.SQLServerMessages)
              {
                  if (msg.IsError)
                  {
                      contains_error = true;
                      break;
                  }
              }
  
              if (contains_error)
                  exec_status = "with errors";
              else
                  exec_status = "successfully";
  
              // The summary line has zero numeric values and is added to ServerMsgs before the
              // switch, so every dialog shown below includes this outcome line.
              se.ServerMsgs.Add(new SQLServerMessage(string.Format(strings.ExecutionFinished, script_type, exec_status), 0, 0, 0));
  
              // Display the script results dialog
              switch (se.CurrentStep)
              {
                  // A pre-script's results appear only when it failed and the option to ignore
                  // pre-processing failures is off; a successful pre-script shows nothing.
                  case ScriptExecutor.ScriptOrder.PreScript:
                      if (contains_error && 
                          se.ServerMsgs.Count > 0 && 
                          !m_gridDatasource.CP.Options.StructureSynchronization.IgnorePreProcessingScriptFailure)
                      {
                          ShowResultsForm(se.ServerMsgs);
                      }
                      break;
                  case ScriptExecutor.ScriptOrder.Script:
                      // The synchronization script's results appear on any error, and also after a
                      // clean run when the post-processing option is ShowAll.
                      if (contains_error ||
                          (m_gridDatasource.CP.Options.PostProcessingScript.ProcessingScriptType == PostProcessingScriptOption.ShowAll))
                      {
                          if (se.ServerMsgs.Count > 0)
                          {
                              ShowResultsForm(se.ServerMsgs);
                          }
                      }
                      break;
                  // Post-script results appear whenever there are messages, whether or not an
                  // error occurred.
                  case ScriptExecutor.ScriptOrder.PostScript:
                      if (se.ServerMsgs.Count > 0)
                      {
                          ShowResultsForm(se.ServerMsgs);
                      }
                      break;
                  default:
                      break;
              }
  
              // The returned flag does not depend on whether a dialog was shown.
              return contains_error;
          }
  
          private void ShowOptionsForm()
          {
              using (OptionsForm frm = new OptionsForm())
              {
                  // The wait cursor stays on while the modal dialog is open and is reset after
                  // ShowDialog returns.
                  Cursor = Cursors.WaitCursor;
                  frm.ShowDialog(this);
                  Cursor = Cursors.Default;
              }
          }
          
          private void ShowResultsForm(IEnumerable<SQLServerMessage> messages)
          {
              using (SQLScriptResults frmResults = new SQLScriptResults(messages))
              {
                  // The handler is attached before ShowDialog so it sees the form become visible;
                  // the form is disposed when the dialog closes.
                  frmResults.VisibleChanged += resultsForm_VisibilityChanged;
                  frmResults.ShowDialog(this);
              }
          }
  
          private void SortBy()
          {
              // Every mode other than DIFF, not only PACKAGE, sorts the package results control.
              if (m_mode == ComparisonMode.DIFF)
              {
                  grid.SortBy();
              }
              else
              {
                  axPackageComparisonResults1.SortBy();
              }
          }
  
          private void UpdateGrouping()
          {
              // If both group buttons are checked, grouping by object type wins; if neither is
              // checked, grouping is removed.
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
  
          private void UpdateMainFormView(ComparisonMode mode)
          {
              m_mode = mode;
              // Only package mode refills the package results control from the structure project;
              // diff mode keeps the grid's current contents. Command states and the status bar are
              // then refreshed for the new mode.
              if (m_mode == ComparisonMode.PACKAGE )
              {
                  axPackageComparisonResults1.FillControl(Core.StructureProject.PackageProject); 
              }
              CheckCommandsEnable();
              UpdateStatusBar();
          }
  
          private void UpdateStatusBar()
          {
              if (m_mode == ComparisonMode.DIFF)
              {
                  bsiChecked.Visibility = bsiExcluded.Visibility = BarItemVisibility.Always;
                  OutStatusDb(true, m_gridDatasource.CP.Database1);
                  OutStatusDb(false, m_gridDatasource.CP.Database2);
  
                  // The first number is the checked count and the second is how many objects the
                  // grid lets the user check.
                  bsiChecked.Caption = string.Format(GuiStrings.SelectedForSync, m_gridDatasource.CheckCount, grid.CountObjectsForCheck);
                  // The first number counts items not filtered out. For example, a Count of 50
                  // with 8 filtered out shows 42 of 50.
                  bsiExcluded.Caption = string.Format(GuiStrings.FilteredOut, m_gridDatasource.Count - m_gridDatasource.FilteredOutCount, m_gridDatasource.Count);
  
                  // The direction glyph follows the project's comparison direction; anything other
                  // than LeftRight shows the right-to-left icon.
                  bsiDirection.Glyph = (m_gridDatasource.CP.ComparisonDirection == ComparisonDirection.LeftRight)
                                           ? Icons.LeftToRightBlue.Status()
                                           : Icons.RightToLeftBlue.Status();
              }
              else if (m_mode == ComparisonMode.PACKAGE)
              {
                  // Package mode hides the checked, excluded and database items. The server items
                  // show each connection's number of checked packages instead.
                  bsiChecked.Visibility = bsiExcluded.Visibility = BarItemVisibility.Never;
                  {
                      bsiDatabase1.Visibility = bsiDatabase2.Visibility = BarItemVisibility.Never;
                      bsiServer1.Visibility = bsiServer2.Visibility = BarItemVisibility.Always;
                      bsiDirection.Visibility = BarItemVisibility.Always;
                  }
                  bsiServer1.Caption = m_gridDatasource.CP.PackageProject.ConnectionMaster.GetCountCheckedPackages().ToString();
                  bsiServer2.Caption = m_gridDatasource.CP.PackageProject.ConnectionTarget.GetCountCheckedPackages().ToString();
  
                  bsiServer2.Glyph = bsiServer1.Glyph = Icons.SQLServerInstance.Status();
  
                  // Each server item gets its own SuperToolTip listing the packages of its own
                  // connection.
                  SuperToolTip superToolTipForPackage = new SuperToolTip();
                  superToolTipForPackage.Items.Add(m_gridDatasource.CP.PackageProject.ConnectionMaster.GetPackagesDisplay());
                  bsiServer1.SuperTip = superToolTipForPackage;
  
                  SuperToolTip superToolTipForPackageRight = new SuperToolTip();
                  superToolTipForPackageRight.Items.Add(m_gridDatasource.CP.PackageProject.ConnectionTarget.GetPackagesDisplay());
                  bsiServer2.SuperTip = superToolTipForPackageRight;
              }
              else
              {
                  // In any other mode the status bar is cleared.
                  ClearStatusBar();
              }
          }
  
          private void MainForm_KeyDown(object sender, KeyEventArgs e)
          {
              // F5 refreshes, Ctrl+E edits the project and F1 opens help. Modifiers must equal
              // Control exactly, so Ctrl+Shift+E does not trigger the edit.
              if (e.KeyCode == Keys.F5)
              {
                  Instance.DoRefresh(false);
              }
              else if ((e.KeyCode == Keys.E) && (e.Modifiers == Keys.Control))
              {
                  Instance.DoProjectEdit();
              }
              else if (e.KeyCode == Keys.F1)
              {
                  GoToHelpPage();
              }
          }
          #region Dispose
          /// <summary>
          /// Clean up any resources being used.
          /// </summary>
          protected override void Dispose(bool disposing)
          {
              // The components container is disposed only on explicit disposal and only if the
              // designer created it.
              if (disposing && (components != null))
              {
                  components.Dispose();
              }
              base.Dispose(disposing);
          }
          #endregion
      }
  }
