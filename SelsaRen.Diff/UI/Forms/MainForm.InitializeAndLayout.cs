/*
 * Sets up and keeps up the main ribbon window: the button and status-bar images, the resources
 * tab, and a workspace manager that saves and restores the dock layout to a file under one
 * workspace name. InitializeWorkspaceManager must run before RestoreLayout or SaveLayout, since
 * both use m_workspaceManager. OnExecuteScript sends each error check of a script run through
 * se_CheckError, which can ask the user and stop the run through CancelEventArgs. OutStatusDb
 * fills the source or destination status items from a catalog's database info, and SetCaption
 * refreshes the title and status bar from m_gridDatasource.
 */
using SelsaRen.Common.Logging;
using SelsaRen.Common.UI;
using SelsaRen.Common.UI.Classes;
using SelsaRen.Common.UI.Forms;
using SelsaRen.Diff.Common;
using SelsaRen.Diff.Engine.Db;
using SelsaRen.Diff.Engine.Db.CatalogObjects;
using SelsaRen.Diff.Properties;
using SelsaRen.Diff.UI.Controls;
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Docking;
using DevExpress.XtraBars.Ribbon;
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Media;
using System.Windows.Forms;

namespace SelsaRen.Diff.UI.Forms
{
	public partial class MainForm : DevExpress.XtraBars.Ribbon.RibbonForm
	{
		/// <summary>
		/// Gives each ribbon button and status item its image. Most come from ImageHelper's 32- or
		/// 16-pixel PNG keys. The rest are built from a base icon with an overlay in the
		/// bottom-right corner, e.g. a checked checkbox with the Add overlay for checking
		/// additional objects.
		/// </summary>
		private void InitializeIcons()
		{
			// The singleton is fetched once and then indexed by key for each button.
			ImageHelper instance = ImageHelper.Instance;
			bbiNew.ImageOptions.Image = instance[ImageHelper.Png32.NEW_PROJECT];
			bbiNewSSIS.ImageOptions.Image = instance[ImageHelper.Png32.SSIS_NEW];
			bbiOpen.ImageOptions.Image = instance[ImageHelper.Png32.FOLDER_OPEN];
			bbiEdit.ImageOptions.Image = instance[ImageHelper.Png32.EDIT_PROJECT];
			bbiSave.ImageOptions.Image = instance[ImageHelper.Png32.SAVE];
			bbiSaveAs.ImageOptions.Image = instance[ImageHelper.Png32.SAVE_AS];
			bbiSaveAsBatch.ImageOptions.Image = instance[ImageHelper.Png32.BATCH];
			bbiSync.ImageOptions.Image = instance[ImageHelper.Png32.RUN];
			bbiExport.ImageOptions.Image = instance[ImageHelper.Png32.EXPORT];
			bbiHtmlSimpleReport.ImageOptions.Image = instance[ImageHelper.Png32.HTML];
			bbiHtmlReport.ImageOptions.Image = instance[ImageHelper.Png32.EXPORT_TO_HTML];
			// The three schema report buttons share the document icon and differ only by overlay:
			// summary, source or destination.
			bbiHtmlSchemaReport.ImageOptions.Image = Icons.Document.Large(Overlays.Summary, OverlayDock.BottomRight, OverlaySize.Normal, BackColorType.None);
			bbiSchemaReportSourceObjects.ImageOptions.Image = Icons.Document.Large(Overlays.Source, OverlayDock.BottomRight, OverlaySize.Normal, BackColorType.None);
			bbiSchemaReportDestinationObjects.ImageOptions.Image = Icons.Document.Large(Overlays.Destination, OverlayDock.BottomRight, OverlaySize.Normal, BackColorType.None);
			bbiXmlReport.ImageOptions.Image = instance[ImageHelper.Png32.EXPORT_TO_XML];
			bbiExcelReport.ImageOptions.Image = instance[ImageHelper.Png32.EXPORT_TO_EXCEL];
			bbiDatabaseExport.ImageOptions.Image = instance[ImageHelper.Png32.EXPORT_TO_DATABASE];
			bbiExportSQL.ImageOptions.Image = instance[ImageHelper.Png32.EXPORT_TO_SCRIPT];
			bbiExportDatasource.ImageOptions.Image = instance[ImageHelper.Png32.EXPORT_DATASOURCE];
			bbiExportDifferentialSnapshot.ImageOptions.Image = instance[ImageHelper.Png32.DATABASE_SNAPSHOT];
			bbiComparisonSummary.ImageOptions.Image = instance[ImageHelper.Png32.COMPARISON_SUMMARY];
			bbiRefresh.ImageOptions.Image = instance[ImageHelper.Png32.REFRESH];
			bbiSelectAll.ImageOptions.Image = instance[ImageHelper.Png16.SELECT_ALL];
			bbiCheckUncheck.ImageOptions.Image = Icons.CheckboxIndeterminate.Small(Overlays.Toggle, OverlayDock.BottomRight, OverlaySize.Normal, BackColorType.None);
			bbiCheckAll.ImageOptions.Image = instance[ImageHelper.Png16.CHECK_ALL];
			bbiUncheckAll.ImageOptions.Image = instance[ImageHelper.Png16.UNCHECK_ALL];
			bbiCheckSelected.ImageOptions.Image = instance[ImageHelper.Png16.CHECK_SELECTED];
			bbiUncheckSelected.ImageOptions.Image = instance[ImageHelper.Png16.UNCHECK_SELECTED];
			bbiCheckDifferent.ImageOptions.Image = Icons.CheckboxChecked.Small(Overlays.Minus, OverlayDock.BottomRight, OverlaySize.Normal, BackColorType.None);
			bbiCheckAdditional.ImageOptions.Image = Icons.CheckboxChecked.Small(Overlays.Add, OverlayDock.BottomRight, OverlaySize.Normal, BackColorType.None);
			bbiCheckMissing.ImageOptions.Image = Icons.CheckboxChecked.Small(Overlays.Delete, OverlayDock.BottomRight, OverlaySize.Normal, BackColorType.None);
			bbiUncheckDifferent.ImageOptions.Image = Icons.CheckboxUnchecked.Small(Overlays.Minus, OverlayDock.BottomRight, OverlaySize.Normal, BackColorType.None);
			bbiUncheckAdditional.ImageOptions.Image = Icons.CheckboxUnchecked.Small(Overlays.Add, OverlayDock.BottomRight, OverlaySize.Normal, BackColorType.None);
			bbiUncheckMissing.ImageOptions.Image = Icons.CheckboxUnchecked.Small(Overlays.Delete, OverlayDock.BottomRight, OverlaySize.Normal, BackColorType.None);
			bbiOptions.ImageOptions.Image = instance[ImageHelper.Png32.OPTIONS];
			bbiDataCompare.ImageOptions.Image = instance[ImageHelper.Png32.DATA_COMPARE];
			// These replace the images given to the same two buttons just above, so these are the
			// ones shown.
			bbiOptions.ImageOptions.Image = Icons.AppOptions.Ribbon();
			bbiDataCompare.ImageOptions.Image = Icons.AppServerData.Ribbon();
			bbiLeftAligned.ImageOptions.Image = Icons.CaptionPositionLeft.Ribbon();
			bbiCentered.ImageOptions.Image = Icons.CaptionPositionCenter.Ribbon();
			bbiGroupByDiff.ImageOptions.Image = Icons.GroupByNameNet.Ribbon();
			bbiGroupByObject.ImageOptions.Image = Icons.OptionsGroupName.Ribbon();
			bbiNoGrouping.ImageOptions.Image = Icons.DiffCheckboxSyncDone.Ribbon();
			bbiExpand.ImageOptions.Image = Icons.ActionExpandAll.RibbonSmall();
			bbiCollapse.ImageOptions.Image = Icons.ActionCollapseAll.RibbonSmall();
			bbiAutosize.ImageOptions.Image = Icons.ActionAutoWidth.RibbonSmall();
			bbiFitToScreen.ImageOptions.Image = Icons.ActionFitAll.RibbonSmall();
			bbiScriptDifferenceView.ImageOptions.Image = Icons.ActionDiffDiff.RibbonSmall();
			bbiScriptDifferenceViewSSIS.ImageOptions.Image = Icons.ActionDiffDiff.Ribbon();
			bbiDiffsByType.ImageOptions.Image = Icons.GroupByMatch.RibbonSmall();
			bbiDiffFilter.ImageOptions.Image = Icons.ObjectExplorerFilter.RibbonSmall();
			bbiObjectFilter.ImageOptions.Image = Icons.GlyphDependenciesRS.Ribbon();
			bbiFind.ImageOptions.Image = Icons.FindObject.Ribbon();
			bbiObjectFilterSSIS.ImageOptions.Image = Icons.GlyphDependenciesRS.Ribbon();
			bbiSortBy.ImageOptions.Image = Icons.DataSortingNet.RibbonSmall();
			// Status-bar items use the Status() size of each icon.
			bsiChecked.ImageOptions.Image = Icons.StatusCheckboxShow.Status();
			bsiDatabase1.ImageOptions.Image = (bsiDatabase1.ImageOptions.Image = Icons.StatusDatabase.Status());
			bsiServer1.ImageOptions.Image = (bsiServer2.ImageOptions.Image = Icons.StatusServer.Status());
			bsiDatabase2.ImageOptions.Image = (bsiDatabase1.ImageOptions.Image = Icons.StatusDatabase.Status());
			bsiServer2.ImageOptions.Image = (bsiServer2.ImageOptions.Image = Icons.StatusServer.Status());
			bsiDirection.ImageOptions.Image = Icons.StatusDirection.Status();
		}

		/// <summary>
		/// Builds the ribbon's resources tab from the help and product web pages and the shared GUI
		/// options. The About and Activate handlers are attached after the tab is generated.
		/// </summary>
		private void InitializeResourcesTab()
		{
			m_resourcesTab = new ResourcesTab(ribbonControl, this, "https://kb.vendor.example/category/schema-compare/", "https://www.vendor.example/schema-compare-tool.aspx", GuiOptions.Instance);
			m_resourcesTab.GenerateResourcesTab(false);
			m_resourcesTab.AboutClicked += ShowAbout;
			m_resourcesTab.ActivateClicked += DoActivate;
		}

		/// <summary>
		/// Binds a new workspace manager to this form. With SaveTargetControlSettings on, the
		/// form's own settings are captured along with the dock layout.
		/// </summary>
		private void InitializeWorkspaceManager()
		{
			m_workspaceManager = new WorkspaceManager();
			m_workspaceManager.TargetControl = this;
			m_workspaceManager.SaveTargetControlSettings = true;
			m_workspaceManager.AllowTransitionAnimation = DefaultBoolean.True;
		}

		/// <summary>
		/// Starts the separate data comparison program from its install folder. The folder and file
		/// name are joined by plain concatenation, so the folder must end with a path separator.
		/// With no install path, the user is asked, and only Yes opens the download page.
		/// </summary>
		private void LaunchDataDiff()
		{
			string dataDiffInstallPath = Commons.GetDataDiffInstallPath();
			if (!string.IsNullOrEmpty(dataDiffInstallPath))
			{
				// Returning here skips the download question.
				Process.Start(dataDiffInstallPath + "SelsaRenDataDiff.exe");
				return;
			}
			if (MetroMessage.Question(this, GuiStrings.DataDiffNotInstalled, MessageBoxButtons.YesNo) == DialogResult.Yes)
			{
				Process.Start("https://www.vendor.example/Download.aspx");
			}
		}

		private void MainForm_HelpButtonClicked1(object sender, CancelEventArgs e)
		{
			GoToHelpPage();
		}

		/// <summary>
		/// Guard used before reports are built. It returns false and shows an info message when the
		/// catalog's Compared count is 0, and returns true otherwise.
		/// </summary>
		private bool ObjectsComparedForReport()
		{
			if (m_gridDatasource.CP.Catalog.Compared.Count == 0)
			{
				MetroMessage.Info(this, strings.NoObjectsComparedToReportOn);
				return false;
			}
			return true;
		}

		/// <summary>
		/// A null object is ignored. Otherwise the object filter opens for the object's class.
		/// </summary>
		private void OnEditFilter(CatalogObject co)
		{
			if (co != null)
			{
				axObjectFilter1.EditFilter(co.ObjectClass);
			}
		}

		/// <summary>
		/// se_CheckError is attached only for this one Execute call. The finally block detaches it
		/// even if Execute throws, so the next run does not attach it twice. DoEvents then handles
		/// pending UI messages.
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
				System.Windows.Forms.Application.DoEvents();
			}
		}

		private void OnFinishLoading()
		{
			axDiffCodes1.Reload();
		}

		/// <summary>
		/// Fills the server and database status items for the source (isSource true: bsiServer1,
		/// bsiDatabase1) or the destination (bsiServer2, bsiDatabase2). A blank display name hides
		/// both items and the direction item, then returns. Otherwise all three are shown first,
		/// and then each source type may hide one again.
		/// </summary>
		private void OutStatusDb(bool isSource, DatabaseMetadataCatalog dmc)
		{
			IDiffDatabaseInfo databaseInfo = dmc.DatabaseInfo;
			DiffSession diffSession = databaseInfo as DiffSession;
			BarStaticItem barStaticItem = (isSource ? bsiServer1 : bsiServer2);
			BarStaticItem barStaticItem2 = (isSource ? bsiDatabase1 : bsiDatabase2);
			if (string.IsNullOrWhiteSpace(databaseInfo.DatasourceDisplayName))
			{
				barStaticItem2.Visibility = BarItemVisibility.Never;
				barStaticItem.Visibility = BarItemVisibility.Never;
				bsiDirection.Visibility = BarItemVisibility.Never;
				return;
			}
			barStaticItem2.Visibility = BarItemVisibility.Always;
			barStaticItem.Visibility = BarItemVisibility.Always;
			bsiDirection.Visibility = BarItemVisibility.Always;
			// The info is taken as a DiffSession, and its DiffSourceType picks the layout.
			DiffDataSourceType diffSourceType = diffSession.DiffSourceType;
			switch (diffSourceType)
			{
				case DiffDataSourceType.Database:
					barStaticItem2.Glyph = Icons.StatusDatabase.Status();
					barStaticItem.Glyph = Icons.StatusServer.Status();
					barStaticItem.Caption = diffSession.ServerName;
					barStaticItem2.Caption = databaseInfo.DatabaseName;
					// Clearing the tooltip removes one left by an earlier script-folder or
					// source-control source.
					barStaticItem.SuperTip = null;
					break;
				case DiffDataSourceType.Snapshot:
					barStaticItem2.Glyph = Icons.StatusSnapshot.Status();
					// The caption shows only the snapshot's file name, and the tooltip shows the
					// full path.
					barStaticItem2.Caption = Path.GetFileName(diffSession.SnapshotFilename);
					barStaticItem2.SuperTip = new SuperToolTip();
					barStaticItem2.SuperTip.Items.Add(new ToolTipItem
					{
						Text = diffSession.SnapshotFilename
					});
					// A snapshot has no server, so the server item is hidden again.
					barStaticItem.Visibility = BarItemVisibility.Never;
					break;
				case DiffDataSourceType.SourceControl:
				case DiffDataSourceType.ScriptFolder:
					barStaticItem2.Visibility = BarItemVisibility.Never;
					// E.g. "C:\Scripts\Db1" gives the caption "Db1". A name ending in a separator
					// has an empty file name, so the whole display name is used.
					barStaticItem.Caption = (string.IsNullOrEmpty(Path.GetFileName(databaseInfo.DatasourceDisplayName)) ? databaseInfo.DatasourceDisplayName : Path.GetFileName(databaseInfo.DatasourceDisplayName));
					barStaticItem.SuperTip = new SuperToolTip();
					barStaticItem.SuperTip.Items.Add(new ToolTipItem
					{
						Text = databaseInfo.DatasourceDisplayName
					});
					// Source control gets the document icon, and a script folder gets the
					// process-flow icon.
					barStaticItem.Glyph = ((diffSession.DiffSourceType == DiffDataSourceType.SourceControl) ? Icons.Document.Status() : Icons.ActionProcessFlow.Status());
					break;
				case DiffDataSourceType.Backup:
				{
					barStaticItem.Visibility = BarItemVisibility.Never;
					barStaticItem2.Glyph = Icons.SQLTypeDatabaseBackup.Small(Overlays.Warning, OverlayDock.BottomLeft, OverlaySize.Normal, BackColorType.Warning);
					string text = diffSession.DatasourceDisplayName;
					// Without backup info, the caption falls back to a fixed placeholder.
					if (diffSession.BackupInfo != null)
					{
						barStaticItem2.Caption = text;
					}
					else
					{
						barStaticItem2.Caption = " <Backup>";
					}
					break;
				}
			}
		}

		/// <summary>
		/// Reloads the SSIS package project with its options and compares it again. The compared
		/// date is updated only if that call does not throw. Package comparison engine exceptions
		/// are logged and shown as a warning, and other exception types propagate.
		/// </summary>
		private void ReloadAndComparePackages()
		{
			try
			{
				Commons.TemporaryProject.PackageProject.ReloadAndCompare(Commons.TemporaryProject.Options.SSISOptions);
				Commons.RootDiffProject.UpdateComparedDate();
			}
			catch (SelsaRen.Common.SsisLoader.SsisPackageComparisonEngineException ex)
			{
				Logger.Exception(ex);
				MetroMessage.Warning(this, ex.Message, MessageBoxButtons.OK);
			}
		}

		/// <summary>
		/// The grid, object filter and difference codes controls are initialized before the saved
		/// workspace is applied to them. When LoadWorkspace returns false, the current layout
		/// stays.
		/// </summary>
		private void RestoreLayout()
		{
			grid.ForceInitialize();
			axObjectFilter1.ForceInitialize();
			axDiffCodes1.ForceInitialize();
			if (m_workspaceManager.LoadWorkspace(WORKSPACE_NAME, GuiOptionsBase.DockLayoutFilepath, true))
			{
				m_workspaceManager.ApplyWorkspace(WORKSPACE_NAME);
			}
		}

		private void resultsForm_VisibilityChanged(object sender, EventArgs e)
		{
			(sender as SQLScriptResults).Activate();
		}

		/// <summary>
		/// Turns off the ribbon's customization menu.
		/// </summary>
		private void RibbonControl_ShowCustomizationMenu(object sender, RibbonCustomizationMenuEventArgs e)
		{
			e.ShowCustomizationMenu = false;
		}

		/// <summary>
		/// Captures the current layout into the named workspace and then writes it to the same file
		/// RestoreLayout reads. The capture must come first, since the save writes what was
		/// captured.
		/// </summary>
		private void SaveLayout()
		{
			m_workspaceManager.CaptureWorkspace(WORKSPACE_NAME, true);
			m_workspaceManager.SaveWorkspace(WORKSPACE_NAME, GuiOptionsBase.DockLayoutFilepath, true);
		}

		/// <summary>
		/// Error check raised by the executor during a run. If it is raised on another thread, it
		/// is re-run on the UI thread through Invoke, which blocks, so an e.Cancel set there
		/// reaches the caller. A beep plays when the sound option covers sync.
		/// </summary>
		private void se_CheckError(object sender, CancelEventArgs e)
		{
			if (InvokeRequired)
			{
				Invoke(new CancelEventHandler(se_CheckError), sender, e);
				return;
			}
			if (GuiOptions.Instance.SoundNotification == SoundNotificationAction.AfterSync || GuiOptions.Instance.SoundNotification == SoundNotificationAction.AfterComparisonAndSync)
			{
				SystemSounds.Beep.Play();
			}
			ScriptExecutor scriptExecutor = sender as ScriptExecutor;
			SelsaRen.Common.Db.Database dB = scriptExecutor.DB;
			// A question is only considered when ShowDbErrors returns true. Errors from other
			// steps fall through to clearing.
			if (ShowDbErrors(scriptExecutor))
			{
				string text = null;
				switch (scriptExecutor.CurrentStep)
				{
					case ScriptExecutor.ScriptOrder.PreScript:
						text = strings.PreProcessingExecutionErrorContinue;
						break;
					case ScriptExecutor.ScriptOrder.Script:
						// The main script step asks only when a post-processing script type other
						// than 0 is set or auto recompare is on. Otherwise text stays null and no
						// question is shown.
						if (m_gridDatasource.CP.Options.PostProcessingScript.ProcessingScriptType != 0 || m_gridDatasource.RootDiffProject.SynchronizationWizardOptions.AutoRecompare)
						{
							text = strings.SyncExecutionErrorContinue;
						}
						break;
				}
				// With IgnorePreProcessingScriptFailure set, a pre-script error neither prompts
				// nor cancels.
				bool ignorePreScriptFailure = scriptExecutor.CurrentStep == ScriptExecutor.ScriptOrder.PreScript && m_gridDatasource.CP.Options.StructureSynchronization.IgnorePreProcessingScriptFailure;
				// Only an explicit Yes lets execution go on. No and Cancel both stop the run.
				if (text != null && !ignorePreScriptFailure && MetroMessage.Question(this, text, MessageBoxButtons.YesNoCancel) != DialogResult.Yes)
				{
					// Cancelling returns before ClearErrors, so the errors stay on the database
					// object.
					e.Cancel = true;
					return;
				}
			}
			// Reached whenever the run goes on, so the next check starts with no errors.
			dB.ClearErrors();
		}

		/// <summary>
		/// The title comes from the data source only when one exists. The status bar is updated
		/// either way.
		/// </summary>
		private void SetCaption()
		{
			if (m_gridDatasource != null)
			{
				base.Text = m_gridDatasource.Caption;
			}
			UpdateStatusBar();
		}

		private void SetPanelsVisibility()
		{
			// Each of the four GUI option flags maps to Visible or Hidden on its dock panel.
			dpDifferenceFilter.Visibility = (GuiOptions.Instance.ShowDifferenceFilter ? DockVisibility.Visible : DockVisibility.Hidden);
			dpObjectFilter.Visibility = (GuiOptions.Instance.ShowObjectFilter ? DockVisibility.Visible : DockVisibility.Hidden);
			dpDifferencesByType.Visibility = (GuiOptions.Instance.ShowDiffByType ? DockVisibility.Visible : DockVisibility.Hidden);
			dpScriptDifferenceView.Visibility = (GuiOptions.Instance.ShowScriptDiffView ? DockVisibility.Visible : DockVisibility.Hidden);
			// The shared container is hidden when both the object filter and the
			// differences-by-type panel are off. Its Hide is called only if it is not already
			// hidden.
			if (!GuiOptions.Instance.ShowObjectFilter && !GuiOptions.Instance.ShowDiffByType)
			{
				if (panelContainer1.Visibility != DockVisibility.Hidden)
				{
					panelContainer1.Hide();
				}
			}
		}
	}
}
