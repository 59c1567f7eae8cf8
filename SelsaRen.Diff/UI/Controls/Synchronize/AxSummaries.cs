/*
 * Builds the synchronization summary view from the current project's summaries and file actions.
 * LoadSummaries sorts the summary array twice: first to number categories into CategoryId, then to
 * number objects into ObjectId. It then fills three tree lists (by execution order, by object, by
 * action type), loads the warnings grid, and, for script folder or source control destinations,
 * builds a tree of file actions. The expand, collapse and export buttons all act on whichever tree
 * list CurrentTreeList picks from the selected tab and grouping page. The export tooltip is
 * rebuilt whenever the selected tab may have changed.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using SelsaRen.Common.UI.Forms;
using SelsaRen.Diff.Engine;
using SelsaRen.Diff.Engine.Comments;
using SelsaRen.Diff.Engine.Db;
using SelsaRen.Diff.Engine.SourceControls;
using SelsaRen.Diff.Properties;
using DevExpress.XtraBars.Navigation;
using DevExpress.XtraEditors;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;

namespace SelsaRen.Diff.UI.Controls.Synchronize
{
	internal partial class AxSummaries : XtraUserControl
	{
		/// <summary>
		/// Read through on every access rather than cached, so each LoadSummaries call uses
		/// whatever project is current at that moment.
		/// </summary>
		private static CoreProject CP
		{
			get { return Commons.CurrentProject; }
		}

		public AxSummaries()
		{
			InitializeComponent();
			// The export tooltip names either warnings or actions, so it is refreshed on every tab
			// change.
			tabcontrolSummaries.SelectedPageChanged += TabcontrolSummaries_SelectedPageChanged;
			tlSummariesByActionType.SelectImageList = ImageHelper.Instance.ImageList16;
			tlSummariesByOrder.SelectImageList = ImageHelper.Instance.ImageList16;
			tlSummariesByObject.SelectImageList = ImageHelper.Instance.ImageList16;
			tlFileActions.SelectImageList = ImageHelper.Instance.ImageList16;
			// The warnings and file tabs stay hidden until LoadWarnings and LoadSummaries find
			// something to show.
			tabWarnings.PageVisible = false;
			tabActionsByFile.PageVisible = false;
			btnExpand.Image = ImageHelper.Instance[ImageHelper.Png16.EXPAND_ALL];
			btnCollapse.Image = ImageHelper.Instance[ImageHelper.Png16.COLLAPSE_ALL];
			btnExport.ImageOptions.Image = ImageHelper.Instance[ImageHelper.Png16.EXPORT];
			btnExport.SuperTip = Utils.CreateSuperTooltip(GuiStrings.ExportActionsAndWarningsTooltip, new string[] { tabcontrolSummaries.SelectedPage == tabWarnings ? "warnings" : "actions" });
			tabActionsInSequence.Caption = ControlStrings.ActionsInSequence;
			tabWarnings.Caption = ControlStrings.Warnings;
		}

		/// <summary>
		/// Orders by TopOrder, then SubOrder, then SubClassName ignoring case, then Caption
		/// ordinally; for example TopOrder 2 against 5 gives -1 before the later keys are looked
		/// at.
		/// </summary>
		public int CompareSummariesByCategoryId(Summary x, Summary y)
		{
			if (x.TopOrder != y.TopOrder)
			{
				return x.TopOrder < y.TopOrder ? -1 : 1;
			}
			if (x.SubOrder != y.SubOrder)
			{
				return x.SubOrder < y.SubOrder ? -1 : 1;
			}
			int subClassCompare = string.Compare(x.SubClassName, y.SubClassName, StringComparison.OrdinalIgnoreCase);
			if (subClassCompare != 0)
			{
				return subClassCompare;
			}
			return string.Compare(x.Caption, y.Caption, StringComparison.Ordinal);
		}

		/// <summary>
		/// The class-name test uses exact inequality while the ordering ignores case. When TopName
		/// differs, the order comes from QualifiedName rather than from TopName. Ties fall through
		/// to the category ordering.
		/// </summary>
		public int CompareSummariesByTopObject(Summary x, Summary y)
		{
			if (x.TopClassName != y.TopClassName)
			{
				return string.Compare(x.TopClassName, y.TopClassName, StringComparison.OrdinalIgnoreCase);
			}
			if (x.TopName != y.TopName)
			{
				return string.Compare(x.QualifiedName, y.QualifiedName, StringComparison.Ordinal);
			}
			return CompareSummariesByCategoryId(x, y);
		}

		/// <summary>
		/// Chooses a node image from the category text's prefix, ignoring case: "CreateTable" or
		/// "add column" gives 105, "Drop..." gives 103, and anything else gives 102.
		/// </summary>
		private static int GetImageForCategory(string action)
		{
			if (action.StartsWith("Add", StringComparison.OrdinalIgnoreCase) || action.StartsWith("Create", StringComparison.OrdinalIgnoreCase))
			{
				return 105;
			}
			if (action.StartsWith("Drop", StringComparison.OrdinalIgnoreCase))
			{
				return 103;
			}
			return 102;
		}

		/// <summary>
		/// Add, Update and Delete each have their own image; any other ScriptFileSyncAction value
		/// gets 96.
		/// </summary>
		private static int GetImageForCategory(ScriptFileSyncAction action)
		{
			switch (action)
			{
				case ScriptFileSyncAction.Add:
					return 94;
				case ScriptFileSyncAction.Update:
					return 7;
				case ScriptFileSyncAction.Delete:
					return 22;
				default:
					return 96;
			}
		}

		public void LoadSummaries(List<ScriptFolderAction> fileActions)
		{
			Summary[] summaries = CP.Summaries.GetSummaryList();
			// An empty array skips the numbering, but the fill calls below still run and clear the
			// trees.
			if (summaries.Length != 0)
			{
				// CategoryId numbers runs of equal adjacent Category values. For example, sorted
				// categories Create, Create, Drop, Create get 0, 0, 1, 2, so a category seen again
				// after a different one gets a new id.
				Array.Sort(summaries, CompareSummariesByCategoryId);
				int categoryId = 0;
				summaries[0].CategoryId = categoryId;
				string category = summaries[0].Category;
				for (int i = 1; i < summaries.Length; i++)
				{
					string currentCategory = summaries[i].Category;
					if (currentCategory != category)
					{
						categoryId++;
						category = currentCategory;
					}
					summaries[i].CategoryId = categoryId;
				}

				// After re-sorting by top object, ObjectId goes up whenever TopClassName or
				// QualifiedName differs from the previous entry. For example, names T1, T1, T2 get
				// 0, 0, 1.
				Array.Sort(summaries, CompareSummariesByTopObject);
				int objectId = 0;
				summaries[0].ObjectId = objectId;
				for (int i = 1; i < summaries.Length; i++)
				{
					Summary current = summaries[i];
					Summary previous = summaries[i - 1];
					if (current.TopClassName != previous.TopClassName || current.QualifiedName != previous.QualifiedName)
					{
						objectId++;
					}
					summaries[i].ObjectId = objectId;
				}
			}

			// GroupBy yields groups in the order each key first appears. The array is now in
			// top-object order, so the order tree follows first occurrence in that order.
			FillGroupByOrderTreeList(summaries);
			FillGroupByObjectTypeTreeList(summaries);
			FillGroupByActionTypeTreeList(summaries);
			tlSummariesByObject.ExpandAll();
			tlSummariesByObject.BestFitColumns();
			tlSummariesByOrder.ExpandAll();
			tlSummariesByOrder.BestFitColumns();
			tlSummariesByActionType.ExpandAll();
			tlSummariesByActionType.BestFitColumns();
			LoadWarnings();

			// Only script folder and source control destinations have per-file actions to list.
			DiffDataSourceType sourceType = CP.DestinationDatabase.DatabaseInfo.DiffSourceType;
			if (sourceType == DiffDataSourceType.SourceControl || sourceType == DiffDataSourceType.ScriptFolder)
			{
				List<ScriptFolderAction> actions = new List<ScriptFolderAction>(fileActions);
				tlFileActions.BeginUnboundLoad();
				tlFileActions.ClearNodes();
				// One group is made per FileAction value, in the order each value first appears in
				// the list.
				var actionGroups = actions
					.GroupBy(s => s.FileAction)
					.Select(g => new { FileAction = g.Key, Entity = g.Select(v => v) });
				foreach (var group in actionGroups)
				{
					int imageIndex = GetImageForCategory(group.FileAction);
					int fileCount = group.Entity.Count();
					// For example, 1 file gives "Add (1 file)" and 3 files give "Update (3
					// files)".
					string text = string.Format("{0} ({1} file{2})", group.FileAction.ToString(), fileCount, fileCount > 1 ? "s" : string.Empty);
					TreeListNode groupNode = tlFileActions.AppendNode(new object[] { text }, (TreeListNode)null);
					groupNode.ImageIndex = groupNode.StateImageIndex = groupNode.SelectImageIndex = imageIndex;
					foreach (ScriptFolderAction action in group.Entity)
					{
						TreeListNode fileNode;
						// A settings info file has no object, so its name column is left empty.
						// Otherwise the source object's name is used, falling back to the
						// destination object when there is no source.
						if (!action.IsDbSettingsInfoFile)
						{
							string qualifiedName = action.SourceObject != null ? action.SourceObject.QualifiedName : action.DestinationObject.QualifiedName;
							fileNode = tlFileActions.AppendNode(new object[] { qualifiedName, action.FileName }, groupNode);
						}
						else
						{
							fileNode = tlFileActions.AppendNode(new object[] { string.Empty, action.FileName }, groupNode);
						}
						fileNode.ImageIndex = fileNode.StateImageIndex = fileNode.SelectImageIndex = imageIndex;
					}
				}
				tlFileActions.EndUnboundLoad();
				tabActionsByFile.PageVisible = true;
				// This runs after LoadWarnings has chosen a tab, so when there are file actions
				// the file tab is the one left selected.
				tabcontrolSummaries.SelectedPage = tabActionsByFile;
				tlFileActions.BestFitColumns();
			}
			else
			{
				tlFileActions.DataSource = null;
				tabActionsByFile.PageVisible = false;
			}
			tlFileActions.ExpandAll();
			tlFileActions.BestFitColumns();
			// The selection may have changed above, so the tooltip text is rebuilt here.
			btnExport.SuperTip = Utils.CreateSuperTooltip(GuiStrings.ExportActionsAndWarningsTooltip, new string[] { tabcontrolSummaries.SelectedPage == tabWarnings ? "warnings" : "actions" });
		}

		/// <summary>
		/// Makes one parent node per CategoryId, labelled with that group's Category, with each
		/// summary's Caption as a child. Children get image index -1 so that only the parents carry
		/// an icon.
		/// </summary>
		private void FillGroupByOrderTreeList(Summary[] sa)
		{
			tlSummariesByOrder.BeginUnboundLoad();
			tlSummariesByOrder.ClearNodes();
			var groups = sa
				.GroupBy(s => s.CategoryId)
				.Select(g => new
				{
					CategoryId = g.Key,
					Category = g.FirstOrDefault(v => v.CategoryId == g.Key).Category,
					Caption = g.Select(v => v.Caption)
				});
			foreach (var group in groups)
			{
				int imageIndex = GetImageForCategory(group.Category);
				TreeListNode parentNode = tlSummariesByOrder.AppendNode(new object[] { group.Category }, (TreeListNode)null);
				parentNode.ImageIndex = parentNode.StateImageIndex = parentNode.SelectImageIndex = imageIndex;
				foreach (string caption in group.Caption)
				{
					TreeListNode childNode = tlSummariesByOrder.AppendNode(new object[] { caption }, parentNode);
					childNode.ImageIndex = childNode.StateImageIndex = childNode.SelectImageIndex = -1;
				}
			}
			tlSummariesByOrder.EndUnboundLoad();
		}

		/// <summary>
		/// Groups by QualifiedName, sorted by name, using the first member's TopObject.ObjectClass
		/// to choose the parent icon.
		/// </summary>
		private void FillGroupByObjectTypeTreeList(Summary[] sa)
		{
			tlSummariesByObject.BeginUnboundLoad();
			tlSummariesByObject.ClearNodes();
			var groups = sa
				.GroupBy(s => s.QualifiedName)
				.Select(g => new
				{
					QualifiedName = g.Key,
					Caption = g.Select(v => v.Caption),
					ObjectType = g.FirstOrDefault(v => v.QualifiedName == g.Key).TopObject.ObjectClass
				})
				.OrderBy(q => q.QualifiedName);
			foreach (var group in groups)
			{
				int imageIndex = (int)DiffGridHelper.GetImageIndex(group.ObjectType);
				TreeListNode parentNode = tlSummariesByObject.AppendNode(new object[] { group.QualifiedName }, (TreeListNode)null);
				parentNode.ImageIndex = parentNode.StateImageIndex = parentNode.SelectImageIndex = imageIndex;
				foreach (string caption in group.Caption)
				{
					TreeListNode childNode = tlSummariesByObject.AppendNode(new object[] { caption }, parentNode);
					childNode.ImageIndex = childNode.StateImageIndex = childNode.SelectImageIndex = -1;
				}
			}
			tlSummariesByObject.EndUnboundLoad();
		}

		/// <summary>
		/// Unlike the order tree, this groups on the Category text itself, so every summary with
		/// that text shares one parent whatever its CategoryId.
		/// </summary>
		private void FillGroupByActionTypeTreeList(Summary[] sa)
		{
			tlSummariesByActionType.BeginUnboundLoad();
			tlSummariesByActionType.ClearNodes();
			var groups = sa
				.GroupBy(s => s.Category)
				.Select(g => new
				{
					ActionType = g.Key,
					Caption = g.Select(v => v.Caption)
				});
			foreach (var group in groups)
			{
				int imageIndex = GetImageForCategory(group.ActionType.ToString());
				TreeListNode parentNode = tlSummariesByActionType.AppendNode(new object[] { group.ActionType }, (TreeListNode)null);
				parentNode.ImageIndex = parentNode.StateImageIndex = parentNode.SelectImageIndex = imageIndex;
				foreach (string caption in group.Caption)
				{
					TreeListNode childNode = tlSummariesByActionType.AppendNode(new object[] { caption }, parentNode);
					childNode.ImageIndex = childNode.StateImageIndex = childNode.SelectImageIndex = -1;
				}
			}
			tlSummariesByActionType.EndUnboundLoad();
		}

		/// <summary>
		/// The warnings tab wins whenever the grid has warnings; otherwise the actions-in-sequence
		/// tab is shown.
		/// </summary>
		public void SelectAppropriateTab()
		{
			if (axWarningGrid.HasWarnings)
			{
				tabcontrolSummaries.SelectedPage = tabWarnings;
				return;
			}
			tabcontrolSummaries.SelectedPage = tabActionsInSequence;
		}

		public void LoadWarnings()
		{
			axWarningGrid.LoadWarnings(WarningPriority.Low);
			// Pages[0] is the warnings tab, the first page added in InitializeComponent, so it is
			// shown only when warnings exist.
			tabcontrolSummaries.Pages[0].PageVisible = axWarningGrid.HasWarnings;
			// A negative MaxLevelImageIndex means there is no level icon, so the tab image is
			// cleared.
			if (axWarningGrid.MaxLevelImageIndex >= 0)
			{
				tabWarnings.Image = ImageHelper.Instance[(ImageHelper.Png16)axWarningGrid.MaxLevelImageIndex];
			}
			else
			{
				tabcontrolSummaries.SelectedPage = tabActionsByFile;
				tabWarnings.Image = null;
			}
			tabWarnings.Caption = "Warnings";
			// Called last, so its choice overrides the selection made in either branch above.
			SelectAppropriateTab();
		}

		public System.ComponentModel.IContainer Components
		{
			get { return components; }
		}

		/// <summary>
		/// Maps the visible tab and grouping page to a tree list. Any case not matched, including
		/// the warnings tab, falls back to the warning grid's tree.
		/// </summary>
		private TreeList CurrentTreeList
		{
			get
			{
				if (tabcontrolSummaries.SelectedPage == tabActionsInSequence)
				{
					if (framerActionsInSequence.SelectedPage == pageByOrder)
					{
						return tlSummariesByOrder;
					}
					if (framerActionsInSequence.SelectedPage == pageByObject)
					{
						return tlSummariesByObject;
					}
					if (framerActionsInSequence.SelectedPage == pageByActionType)
					{
						return tlSummariesByActionType;
					}
				}
				if (tabcontrolSummaries.SelectedPage == tabActionsByFile)
				{
					return tlFileActions;
				}
				return axWarningGrid.WarningsTreeList;
			}
		}

		private void btnExpand_Click(object sender, EventArgs e)
		{
			CurrentTreeList?.ExpandAll();
		}

		private void btnCollapse_Click(object sender, EventArgs e)
		{
			CurrentTreeList?.CollapseAll();
		}

		/// <summary>
		/// All three radio edits share RadioGroupIndex 0 and this handler, so it runs for both the
		/// unchecked and the checked edit and switches on whichever is now checked.
		/// </summary>
		private void radiobutton_CheckedChanged(object sender, EventArgs e)
		{
			if (rbSummariesByObject.Checked)
			{
				framerActionsInSequence.SelectedPage = pageByObject;
				return;
			}
			if (rbSummariesByOrder.Checked)
			{
				framerActionsInSequence.SelectedPage = pageByOrder;
				return;
			}
			if (rbSummariesByType.Checked)
			{
				framerActionsInSequence.SelectedPage = pageByActionType;
			}
		}

		private void TabcontrolSummaries_SelectedPageChanged(object sender, SelectedPageChangedEventArgs e)
		{
			btnExport.SuperTip = Utils.CreateSuperTooltip(GuiStrings.ExportActionsAndWarningsTooltip, new string[] { tabcontrolSummaries.SelectedPage == tabWarnings ? "warnings" : "actions" });
		}

		private void btnExport_Click(object sender, EventArgs e)
		{
			TreeList list = null;
			// The lambdas capture list by reference, so they export whichever tree the branches
			// below assign. Extension lookup ignores case, and the keys match the six dialog
			// filter entries.
			Dictionary<string, Action<string>> exporters = new Dictionary<string, Action<string>>(StringComparer.OrdinalIgnoreCase)
			{
				{ ".txt", CreateReport(s => list.ExportToText(s)) },
				{ ".html", CreateReport(s => list.ExportToHtml(s)) },
				{ ".pdf", CreateReport(s => list.ExportToPdf(s)) },
				{ ".csv", CreateReport(s => list.ExportToCsv(s)) },
				{ ".xlsx", CreateReport(s => list.ExportToXlsx(s)) },
				{ ".xml", CreateReport(s => list.ExportToXml(s)) }
			};
			XtraSaveFileDialog dialog = new XtraSaveFileDialog();
			dialog.Filter = "Text file|*.txt|Web page|*.html|PDF|*.pdf|CSV (Comma delimited)|*.csv|Excel workbook|*.xlsx|XML file|*.xml";
			// The suggested file name joins a per-tab prefix and a timestamp, for example
			// "Actions_by_type_" plus the stamp for the action-type grouping.
			if (tabcontrolSummaries.SelectedPage == tabWarnings)
			{
				dialog.FileName = Path.Combine(dialog.InitialDirectory, "Warnings_" + Utils.GetFormattedDateTimeStamp);
				list = axWarningGrid.WarningsTreeList;
			}
			else if (tabcontrolSummaries.SelectedPage == tabActionsByFile)
			{
				dialog.FileName = Path.Combine(dialog.InitialDirectory, "ActionsByFile_" + Utils.GetFormattedDateTimeStamp);
				list = tlFileActions;
			}
			else
			{
				INavigationPage page = framerActionsInSequence.SelectedPage;
				string grouping = page == pageByOrder ? "by_order" : page == pageByActionType ? "by_type" : "by_object";
				dialog.FileName = Path.Combine(dialog.InitialDirectory, "Actions_" + grouping + "_" + Utils.GetFormattedDateTimeStamp);
				list = page == pageByOrder ? tlSummariesByOrder : page == pageByActionType ? tlSummariesByActionType : tlSummariesByObject;
			}
			if (dialog.ShowDialog() != DialogResult.OK)
			{
				return;
			}
			MetroMessage.Info(this, string.Format(GuiStrings.FileCreatedSuccessfully, dialog.FileName));
			string extension = Path.GetExtension(dialog.FileName);
			// Auto width is turned off and columns are best-fitted so the export sizes columns to
			// their content. The view's AutoWidth is then put back, while the print AutoWidth
			// stays false.
			list.OptionsPrint.AutoWidth = false;
			bool autoWidth = list.OptionsView.AutoWidth;
			list.OptionsView.AutoWidth = false;
			list.BestFitColumns();
			exporters[extension].Invoke(dialog.FileName);
			list.OptionsView.AutoWidth = autoWidth;
			list.BestFitColumns();
		}

		/// <summary>
		/// Wraps an exporter so that failures become info messages instead of propagating. An error
		/// whose text contains "used by another process" gets the already-opened message with the
		/// file name; any other error shows its own message.
		/// </summary>
		private Action<string> CreateReport(Action<string> action)
		{
			return s =>
			{
				try
				{
					action.Invoke(s);
				}
				catch (Exception ex)
				{
					if (ex.Message.Contains("used by another process"))
					{
						string message = string.Format(GuiStrings.FileAlreadyOpened, s);
						MetroMessage.Info(this, message);
					}
					else
					{
						MetroMessage.Info(this, ex.Message);
					}
				}
			};
		}
	}
}
