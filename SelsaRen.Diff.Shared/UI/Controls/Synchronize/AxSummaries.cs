/*
 * Shows a project's comparison summaries in three tabs. The tabs are warnings, actions in sequence
 * and actions by file. The actions-in-sequence tab switches between execution-order, by-object and
 * by-action-type views. LoadSummaries reads the current project's summary array and sorts it in
 * execution order to number CategoryId, then re-sorts it by object to number ObjectId, and fills
 * all three action trees from that one array. It then loads the warnings and, for script folder or
 * source control targets, builds the per-file tree from the list given to the internal overload.
 * Tab selection is shared state that these steps overwrite in turn. Expand, collapse and export
 * act on whichever tree list the selected tab and frame page resolve to.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using SelsaRen.Common.ReactiveTelemetry;
using SelsaRen.Common.Scripting;
using SelsaRen.Diff.Shared.DiffCommon;
using SelsaRen.Diff.Shared.Engine;
using SelsaRen.Diff.Shared.Engine.Comments;
using SelsaRen.Diff.Shared.Engine.SourceControls;
using SelsaRen.Diff.Shared.Engine.Db;
using SelsaRen.Diff.Shared.Properties;
using DevExpress.XtraBars.Navigation;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraLayout;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;
using Utils = SelsaRen.Diff.Shared.DiffCommon.Utils;

namespace SelsaRen.Diff.Shared.UI.Controls.Synchronize
{
    /// <summary>
    /// A user control whose virtual InitializeUI supplies the warnings grid and whose virtual
    /// LoadSummaries fills the views, so a subclass can replace either step.
    /// </summary>
    public class AxSummaries : XtraUserControl
    {
        #region Variables

        /// <summary>
        /// Per-file actions for script folder or source control targets. Set only through
        /// LoadSummaries(List&lt;ScriptFolderAction&gt;), and it must be non-null before
        /// LoadSummaries runs for those source types, because the loop there reads it without a
        /// check.
        /// </summary>
        List<ScriptFolderAction> m_fileActions;

        /// <summary>
        /// Only Dispose reads this field, and it checks for null first, because nothing in this
        /// class assigns it.
        /// </summary>
        private IContainer components = null;
        private SimpleButton btnCollapse;
        private SimpleButton btnExpand;
        /// <summary>
        /// Its pages are added in the order tabWarnings, tabActionsInSequence, tabActionsByFile,
        /// and LoadWarnings addresses the warnings tab by index 0.
        /// </summary>
        private TabPane tabcontrolSummaries;
        private TabNavigationPage tabWarnings;
        private TabNavigationPage tabActionsInSequence;
        private GroupControl gbxSummaries;
        /// <summary>
        /// The three radio options share RadioGroupIndex 0, so checking one clears the others.
        /// By-order starts checked, which matches the frame's initial page.
        /// </summary>
        private CheckEdit rbSummariesByType;
        private CheckEdit rbSummariesByObject;
        private CheckEdit rbSummariesByOrder;
        private TabNavigationPage tabActionsByFile;
        private DevExpress.XtraTreeList.TreeList tlFileActions;
        private TreeListColumn colActionByFileImage;
        /// <summary>
        /// Holds one page per grouping, and each page holds a single tree list; the radio options
        /// choose which page is shown.
        /// </summary>
        private NavigationFrame framerActionsInSequence;
        private NavigationPage pageByOrder;
        private TreeListColumn treeListColumn1;
        private NavigationPage pageByObject;
        private TreeListColumn treeListColumn3;
        private NavigationPage pageByActionType;
        private TreeListColumn treeListColumn4;
        private TreeListColumn colActionByFileQualifiedName;
        private TreeListColumn colActionByFileFullFileName;
        private SimpleButton btnExport;
        private LayoutControl AxSummarieslayoutControl1ConvertedLayout;
        private LayoutControlGroup layoutControlGroup1;
        private LayoutControlItem btnExportitem;
        private LayoutControlItem btnCollapseitem;
        private LayoutControlItem btnExpanditem;
        private LayoutControlItem tabcontrolSummariesitem;
        private EmptySpaceItem emptySpaceItem1;
        private EmptySpaceItem emptySpaceItem2;
        private EmptySpaceItem emptySpaceItem3;

        #endregion

        #region Constructor

        public AxSummaries()
        {
            // Must run before InitializeComponent, which adds WarningGrid to tabWarnings and sets
            // its properties. If the order were swapped, WarningGrid would still be null there.
            InitializeUI();
            InitializeComponent();
            // Subscribed only after InitializeComponent, because that is where tabcontrolSummaries
            // is created.
            tabcontrolSummaries.SelectedPageChanged += TabcontrolSummaries_SelectedPageChanged;

            // The fill methods store plain integer ImageIndex values on nodes, and those values
            // index into this list. All four trees therefore need the same list for the same
            // number to mean the same icon.
            SummariesByActionTypeTreeList.SelectImageList = ImageHelper.Instance.ImageList16;
            SummariesByOrderTreeList.SelectImageList = ImageHelper.Instance.ImageList16;
            SummariesByObjectTreeList.SelectImageList = ImageHelper.Instance.ImageList16;
            tlFileActions.SelectImageList = ImageHelper.Instance.ImageList16;

            // Both tabs start hidden. LoadWarnings reveals the warnings tab when warnings exist,
            // and LoadSummaries reveals the file tab for file-based targets.
            tabWarnings.PageVisible = false;
            tabActionsByFile.PageVisible = false;

            btnExpand.Image = ImageHelper.Instance[ImageHelper.Png16.EXPAND_ALL];
            btnCollapse.Image = ImageHelper.Instance[ImageHelper.Png16.COLLAPSE_ALL];
            btnExport.ImageOptions.Image = ImageHelper.Instance[ImageHelper.Png16.EXPORT];
            // At this point SelectedPage is still the designer's tabWarnings, so the tooltip first
            // reads "warnings". Later tab changes rewrite it.
            btnExport.SuperTip = Utils.CreateSuperTooltip(GuiStrings.ExportActionsAndWarningsTooltip,
                (tabcontrolSummaries.SelectedPage == tabWarnings) ? "warnings" : "actions");
            // Replaces the designer's fixed captions with the localized strings.
            tabActionsInSequence.Caption = ControlStrings.ActionsInSequence;
            tabWarnings.Caption = ControlStrings.Warnings;
        }
        #endregion

        #region Properties

        /// <summary>
        /// Exposes the designer container, which stays null unless something outside assigns its
        /// contents.
        /// </summary>
        public IContainer Components => components;

        /// <summary>
        /// Read on every access rather than cached, so each load and export sees whatever project
        /// Commons holds at that moment.
        /// </summary>
        private static CoreProject CP => Commons.CurrentProject;

        /// <summary>
        /// Resolves the tree list that is visible now, so expand and collapse act on what the user
        /// sees.
        /// </summary>
        private DevExpress.XtraTreeList.TreeList CurrentTreeList
        {
            get
            {
                if (tabcontrolSummaries.SelectedPage == tabActionsInSequence)
                {
                    if (framerActionsInSequence.SelectedPage == pageByOrder)
                    {
                        return SummariesByOrderTreeList;
                    }

                    if (framerActionsInSequence.SelectedPage == pageByObject)
                    {
                        return SummariesByObjectTreeList;
                    }

                    if (framerActionsInSequence.SelectedPage == pageByActionType)
                    {
                        return SummariesByActionTypeTreeList;
                    }
                }

                if (tabcontrolSummaries.SelectedPage == tabActionsByFile)
                {
                    return tlFileActions;
                }

                // Fallback for the warnings tab and for any unmatched frame page, so callers such
                // as the expand and collapse buttons always get a tree list.
                return WarningGrid.WarningsTreeList;
            }
        }

        /// <summary>
        /// These are assigned only in InitializeComponent; the private setters keep subclasses from
        /// swapping the trees out of the designer layout.
        /// </summary>
        protected DevExpress.XtraTreeList.TreeList SummariesByActionTypeTreeList { get; private set; }
        protected DevExpress.XtraTreeList.TreeList SummariesByObjectTreeList { get; private set; }
        protected DevExpress.XtraTreeList.TreeList SummariesByOrderTreeList { get; private set; }
        /// <summary>
        /// InitializeUI creates this grid, and InitializeComponent places that instance in the
        /// warnings tab. Assigning a different grid later changes what LoadWarnings and export
        /// read, but not what the tab displays.
        /// </summary>
        public axWarningGrid WarningGrid { get; set; }
        #endregion

        #region SortIComparers

        /// <summary>
        /// Execution-order comparer: TopOrder, then SubOrder, then SubClassName ignoring case, then
        /// Caption ordinal. The category ids built from it in LoadSummaries depend on this exact
        /// order.
        /// </summary>
        public int CompareSummariesByCategoryId(Summary x, Summary y)
        {
            // Uses explicit comparisons that return 1 or -1 instead of subtracting, so no
            // difference can overflow. For example, TopOrder 2 against 5 returns -1 whatever the
            // gap.
            if (x.TopOrder != y.TopOrder)
            {
                return (x.TopOrder > y.TopOrder) ? 1 : -1;
            }

            if (x.SubOrder != y.SubOrder)
            {
                return x.SubOrder > y.SubOrder ? 1 : -1;
            }

            // The ignore-case comparison is done twice, once to test and once to return, and both
            // calls give the same result.
            if (string.Compare(x.SubClassName, y.SubClassName, StringComparison.OrdinalIgnoreCase) != 0)
            {
                return string.Compare(x.SubClassName, y.SubClassName, StringComparison.OrdinalIgnoreCase);
            }

            // The final tiebreak is ordinal, so "B" sorts before "a", because uppercase code
            // points are lower.
            return string.CompareOrdinal(x.Caption, y.Caption);
        }

        /// <summary>
        /// Groups summaries by top object class and then by qualified name. Ties fall back to
        /// execution order, so actions within one object keep their run sequence.
        /// </summary>
        public int CompareSummariesByTopObject(Summary x, Summary y)
        {
            // The equality test here is case-sensitive, while the ordering ignores case.
            if (x.TopClassName != y.TopClassName)
            {
                return string.Compare(x.TopClassName, y.TopClassName, StringComparison.OrdinalIgnoreCase);
            }

            // The test is on TopName, but the order is by QualifiedName compared ordinally.
            if (x.TopName != y.TopName)
            {
                return string.CompareOrdinal(x.QualifiedName, y.QualifiedName);
            }

            // Reusing the execution-order comparer keeps each object's actions in their run
            // sequence inside the object group.
            return CompareSummariesByCategoryId(x, y);
        }
        #endregion

        #region Public Functions
        /// <summary>
        /// Asks the grid to load warnings with WarningPriority.Low, then shows or hides the
        /// warnings tab according to the grid's HasWarnings.
        /// </summary>
        public void LoadWarnings()
        {
            WarningGrid.LoadWarnings(WarningPriority.Low);
            // Pages[0] is tabWarnings, per the order in which the designer adds the pages.
            tabcontrolSummaries.Pages[0].PageVisible = WarningGrid.HasWarnings;

            // A negative index means there is no warning level to show, so the tab icon is
            // cleared. Otherwise the index is cast directly to a Png16 value.
            if (WarningGrid.MaxLevelImageIndex >= 0)
            {
                tabWarnings.Image = ImageHelper.Instance[(ImageHelper.Png16)WarningGrid.MaxLevelImageIndex];
            }
            else
            {
                tabcontrolSummaries.SelectedPage = tabActionsByFile;
                tabWarnings.Image = null;
            }

            // Resets the caption to the localized string after the icon change.
            tabWarnings.Caption = ControlStrings.Warnings;

            // Runs last, so the warnings tab wins over the file tab chosen just above whenever any
            // warnings exist.
            SelectAppropriateTab();
        }

        /// <summary>
        /// Picks only between the warnings tab and the actions-in-sequence tab. The file tab is
        /// selected separately, by LoadSummaries.
        /// </summary>
        public void SelectAppropriateTab()
        {
            if (WarningGrid.HasWarnings)
            {
                tabcontrolSummaries.SelectedPage = tabWarnings;
            }
            else
            {
                tabcontrolSummaries.SelectedPage = tabActionsInSequence;
            }
        }
        #endregion

        #region Protected Functions
        /// <summary>
        /// Matches the prefix ignoring case. For example, "Create Table" and "add column" both get
        /// the add icon, and anything not starting with Add, Create or Drop gets the default.
        /// </summary>
        protected static int GetImageForCategory(string action)
        {
            // A null action would throw here, because StartsWith is called on it directly.
            if (action.StartsWith("Add", StringComparison.OrdinalIgnoreCase) ||
                action.StartsWith("Create", StringComparison.OrdinalIgnoreCase))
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
        /// An override must assign a non-null WarningGrid. InitializeComponent, LoadWarnings,
        /// CurrentTreeList and export all use it without a check.
        /// </summary>
        protected virtual void InitializeUI()
        {
            WarningGrid = new axWarningGrid();
        }

        /// <summary>
        /// Rebuilds all three action views, the warnings and, for file-based targets, the per-file
        /// view. Each fill clears its tree first, so calling this again replaces the nodes rather
        /// than appending to them.
        /// </summary>
        protected virtual void LoadSummaries()
        {
            // The array is sorted in place below. CategoryId and ObjectId are written onto the
            // Summary objects themselves, which the fill methods then read.
            var summaries = CP.Summaries.GetSummaryList();

            // An empty list skips id assignment; the fills below then produce empty trees.
            if (summaries.Length > 0)
            {
                // CategoryId must be numbered while the array is still in execution order. The
                // array is re-sorted by object below, and the by-order tree recovers the sequence
                // only through these ids.
                Array.Sort(summaries, CompareSummariesByCategoryId);

                // The first summary always opens group 0, so the loop below starts at index 1 and
                // compares each summary with the last category seen.
                var index = 0;
                summaries[0].CategoryId = 0;
                var lastCategory = summaries[0].Category;

                var categories = new List<DiffGridHelper.ValueItem>();

                var summary = summaries[0];
                // The first group's icon comes from the first summary's Caption, through the
                // prefix match in GetImageForCategory.
                var image = GetImageForCategory(summary.Caption);
                categories.Add(new DiffGridHelper.ValueItem(index, lastCategory, image));

                for (var i = 1; i < summaries.Length; i++)
                {
                    var tempCategory = summaries[i].Category;
                    // A new id starts only when Category changes from its neighbour. For example,
                    // categories A, A, B, A get ids 0, 0, 1, 2, so a category that recurs later in
                    // the run forms a separate group.
                    if (tempCategory != lastCategory)
                    {
                        index++;
                        lastCategory = tempCategory;

                        summary = summaries[i];
                        image = GetImageForCategory(summary.Caption);
                        categories.Add(new DiffGridHelper.ValueItem(index, lastCategory, image));
                    }

                    summaries[i].CategoryId = index;
                }

                // From here on the array is in object order, and every fill below sees that order.
                Array.Sort(summaries, CompareSummariesByTopObject);

                // Restarts numbering for the object pass. Group 0 is the first summary in object
                // order.
                index = 0;
                summaries[0].ObjectId = index;
                var lastTopObject = summaries[0].TopObject;
                categories.Clear();
                categories.Add(new DiffGridHelper.ValueItem(index, lastTopObject.QualifiedName, GridSource.GetTypeIcon(summaries[0].TopObject.ObjectClass)));

                for (var i = 1; i < summaries.Length; i++)
                {
                    summary = summaries[i];
                    var prevSummary = summaries[i - 1];

                    // Consecutive summaries share an ObjectId while class and qualified name
                    // match. For example, three actions on one table followed by one on another
                    // give ids 0, 0, 0, 1.
                    if (summary.TopClassName != prevSummary.TopClassName
                        || summary.QualifiedName != prevSummary.QualifiedName)
                    {
                        index++;
                        // When the summary names a sub-object, the icon comes from the
                        // sub-object's class name; otherwise it comes from the top object's class.
                        image = (!string.IsNullOrEmpty(summary.SubName))
                            ? GridSource.GetTypeIcon(summary.SubObject.ObjectClassName)
                            : GridSource.GetTypeIcon(summary.TopObject.ObjectClass);
                        categories.Add(new DiffGridHelper.ValueItem(index, lastTopObject.QualifiedName, image));
                    }

                    // Every summary gets an ObjectId, including the ones that did not start a new
                    // group.
                    summaries[i].ObjectId = index;
                }
            }

            // Grouping by CategoryId and ordering by it puts execution order back, even though the
            // array is now sorted by object.
            FillGroupByOrderTreeList(summaries);
            var summaries1 = new Summary[summaries.Length];
            summaries.CopyTo(summaries1, 0);
            FillGroupByObjectTypeTreeList(summaries);
            var summaries2 = new Summary[summaries.Length];
            summaries.CopyTo(summaries2, 0);
            FillGroupByActionTypeTreeList(summaries);

            // Runs after every fill has ended its unbound load, so expanding and fitting see the
            // full set of nodes.
            SummariesByObjectTreeList.ExpandAll();
            SummariesByObjectTreeList.BestFitColumns();
            SummariesByOrderTreeList.ExpandAll();
            SummariesByOrderTreeList.BestFitColumns();
            SummariesByActionTypeTreeList.ExpandAll();
            SummariesByActionTypeTreeList.BestFitColumns();
            // Runs before the file view is built, so the file tab selection below replaces the tab
            // chosen from the warnings.
            LoadWarnings();
            // The destination database's source type alone decides whether the per-file view is
            // built.
            var diffSourceType = CP.DestinationDatabase.DatabaseInfo.DiffSourceType;
            // Only script folder and source control targets have file-level actions. Any other
            // target hides the file tab.
            if (diffSourceType == DiffDataSourceType.SourceControl || diffSourceType == DiffDataSourceType.ScriptFolder)
            {
                // Copies the stored list so that grouping works on a local list.
                var actions = new List<ScriptFolderAction>();
                foreach (var scriptFolderAction in m_fileActions)
                {
                    actions.Add(scriptFolderAction);
                }

                // Node additions are bracketed by BeginUnboundLoad and EndUnboundLoad. ClearNodes
                // runs first, so a second load replaces the old groups instead of adding to them.
                tlFileActions.BeginUnboundLoad();
                tlFileActions.ClearNodes();
                // GroupBy keeps the order in which each FileAction is first met in m_fileActions,
                // so the groups appear in that order.
                var actionsByType = actions.GroupBy(s => s.FileAction)
                    .Select(g => new { g.Key, Entity = g.Select(v => v) });

                foreach (var action in actionsByType)
                {
                    var image = GetImageForCategory(action.Key);
                    var count = action.Entity.Count();
                    // For example, "Add (1 file)" or "Update (3 files)". A count of zero cannot
                    // occur, because a group has at least one member.
                    var groupText = string.Format("{0} ({1} file{2})", action.Key.ToString(), count, count > 1 ? "s" : string.Empty);
                    // A group row is a parent node with null as its parent. Each file row below is
                    // appended under it.
                    var groupStartNode = tlFileActions.AppendNode(new object[] { groupText }, null);
                    // The chained assignment gives the state, selected and normal image indexes
                    // the same value, so the icon does not change when the node is selected.
                    groupStartNode.StateImageIndex = groupStartNode.SelectImageIndex = groupStartNode.ImageIndex = image;

                    foreach (var scriptFolderAction in action.Entity)
                    {
                        // The database settings file has no source or destination object, so its
                        // name column is left blank instead of reading QualifiedName.
                        if (!scriptFolderAction.IsDbSettingsInfoFile)
                        {
                            // Prefers the source object's name and falls back to the
                            // destination's, for example when the file is being deleted and only
                            // the destination side exists.
                            var node1 = tlFileActions.AppendNode(new object[] { scriptFolderAction.SourceObject != null ? scriptFolderAction.SourceObject.QualifiedName : scriptFolderAction.DestinationObject.QualifiedName, scriptFolderAction.FileName }, groupStartNode);
                            node1.StateImageIndex = node1.SelectImageIndex = node1.ImageIndex = image;
                        }
                        else
                        {
                            var node1 = tlFileActions.AppendNode(new object[] { string.Empty, scriptFolderAction.FileName }, groupStartNode);
                            node1.StateImageIndex = node1.SelectImageIndex = node1.ImageIndex = image;
                        }
                    }
                }

                tlFileActions.EndUnboundLoad();
                // Makes the file tab visible and selects it, replacing the tab LoadWarnings chose.
                tabActionsByFile.PageVisible = true;
                tabcontrolSummaries.SelectedPage = tabActionsByFile;
                tlFileActions.BestFitColumns();
            }
            else
            {
                // Clears any data source and hides the tab, so a project that switches away from a
                // file-based target does not keep showing the tab.
                tlFileActions.DataSource = null;
                tabActionsByFile.PageVisible = false;
            }

            // Runs on both branches. On the file branch the columns are fitted a second time,
            // after the tree is expanded.
            tlFileActions.ExpandAll();
            tlFileActions.BestFitColumns();
            // Refreshed after every tab change made above, so the tooltip matches the tab left
            // selected.
            btnExport.SuperTip = Utils.CreateSuperTooltip(GuiStrings.ExportActionsAndWarningsTooltip,
                (tabcontrolSummaries.SelectedPage == tabWarnings) ? "warnings" : "actions");
        }

        /// <summary>
        /// Stores the list before the rebuild reads it. A later call to the parameterless
        /// LoadSummaries reuses the same list.
        /// </summary>
        internal void LoadSummaries(List<ScriptFolderAction> fileActions)
        {
            m_fileActions = fileActions;
            LoadSummaries();
        }
        #endregion

        #region Events

        /// <summary>
        /// The null-conditional only guards a null return from CurrentTreeList, which in practice
        /// can only come from the warnings grid's tree list.
        /// </summary>
        private void btnCollapse_Click(object sender, EventArgs e)
        {
            CurrentTreeList?.CollapseAll();
        }

        private void btnExpand_Click(object sender, EventArgs e)
        {
            CurrentTreeList?.ExpandAll();
        }

        /// <summary>
        /// Picks the tree list and a default file name from the selected tab and frame page, asks
        /// for a target file, then exports with temporary column settings.
        /// </summary>
        private void btnExport_Click(object sender, EventArgs e)
        {
            DevExpress.XtraTreeList.TreeList list = null;
            // The lambdas capture the variable list, not its value at this point, so they export
            // whichever tree list is assigned further down.
            Dictionary<string, Action<string>> exportActions = new Dictionary<string, Action<string>>(StringComparer.OrdinalIgnoreCase)
            {
                {".txt", CreateReport(s =>     list.ExportToText(s))},
                {".html", CreateReport(s =>    list.ExportToHtml(s))},
                {".pdf", CreateReport(s =>     list.ExportToPdf(s))},
                {".csv", CreateReport(s =>     list.ExportToCsv(s))},
                {".xlsx",CreateReport(s =>     list.ExportToXlsx(s))},
                {".xml", CreateReport(s =>     list.ExportToXml(s))}
            };

            CoreProject cp = CP;

            XtraSaveFileDialog reportSaveDialog = new XtraSaveFileDialog()
            {
                Filter = "Text file|*.txt|Web page|*.html|PDF|*.pdf|CSV (Comma delimited)|*.csv|Excel workbook|*.xlsx|XML file|*.xml"
            };

            string eventAction;
            if (tabcontrolSummaries.SelectedPage == tabWarnings)
            {
                // The file name is the view name plus a timestamp, for example "Actions_by_type_"
                // followed by the stamp.
                reportSaveDialog.FileName = Path.Combine(reportSaveDialog.InitialDirectory, "Warnings_" + Utils.GetFormattedDateTimeStamp);
                list = WarningGrid.WarningsTreeList;
                // The same text serves as the telemetry action name for this export.
                eventAction = string.Format(GuiStrings.ExportFormat, GuiStrings.WarningsTitle);
            }
            else if (tabcontrolSummaries.SelectedPage == tabActionsByFile)
            {
                reportSaveDialog.FileName = Path.Combine(reportSaveDialog.InitialDirectory, "ActionsByFile_" + Utils.GetFormattedDateTimeStamp);
                list = tlFileActions;
                eventAction = string.Format(GuiStrings.ExportFormat, GuiStrings.ActionsByFile);
            }
            else
            {
                var selectedPage = framerActionsInSequence.SelectedPage;
                // Any frame page other than by-order or by-type is treated as by-object, matching
                // the list chosen just below.
                var format = (selectedPage == pageByOrder) ? "by_order" :
                    (selectedPage == pageByActionType) ? "by_type" : "by_object";
                reportSaveDialog.FileName = Path.Combine(reportSaveDialog.InitialDirectory, "Actions_" + format + "_" + Utils.GetFormattedDateTimeStamp);
                list = (selectedPage == pageByOrder)
                    ? SummariesByOrderTreeList : (selectedPage == pageByActionType)
                        ? SummariesByActionTypeTreeList : SummariesByObjectTreeList;
                eventAction = string.Format(GuiStrings.ExportFormat, GuiStrings.ActionsTitle);
            }

            // Recorded when the button is pressed, before the dialog runs, so cancelled exports
            // are counted too.
            Telemetry.Instance.FeatureClick("SyncWizard", eventAction);

            // The success message is shown as soon as the dialog returns OK, before the export
            // call below runs. Any export failure is reported separately by the CreateReport
            // wrapper.
            if (reportSaveDialog.ShowDialog() == DialogResult.OK)
            {
                SelsaRen.Common.UI.Forms.MetroMessage.Info(this, string.Format(GuiStrings.FileCreatedSuccessfully, reportSaveDialog.FileName));
            }
            else
            {
                // Cancelling the dialog leaves the view settings untouched.
                return;
            }

            // GetExtension includes the leading dot, for example ".xlsx", which matches the
            // dictionary keys.
            var fileExtension = Path.GetExtension(reportSaveDialog.FileName);

            // View auto-width is turned off so that BestFitColumns sizes the columns to their
            // content, and the export uses those widths instead of squeezing them to the panel.
            // The saved value is restored after the export.
            list.OptionsPrint.AutoWidth = false;
            // Saves the on-screen AutoWidth so it can be put back after the export.
            var autoWidth = list.OptionsView.AutoWidth;
            list.OptionsView.AutoWidth = false;
            list.BestFitColumns();

            // The extension is looked up ignoring case, and must be one of the six
            // dictionary keys. The save dialog filter offers only those.
            exportActions[fileExtension].Invoke(reportSaveDialog.FileName);

            list.OptionsView.AutoWidth = autoWidth;
            // Recomputes the widths after auto-width is restored, so the on-screen layout matches
            // the normal view again.
            list.BestFitColumns();
        }

        /// <summary>
        /// Wraps an export so that any exception is shown to the user instead of propagating out of
        /// the click handler. A locked target file is recognised only by its message text.
        /// </summary>
        private Action<string> CreateReport(Action<string> action)
        {
            // Each of the six dictionary entries gets its own wrapper around one export call, and
            // the wrapper receives the chosen file path as s.
            return s =>
            {
                try
                {
                    action.Invoke(s);
                }
                catch (Exception exception)
                {
                    if (exception.Message.Contains("used by another process"))
                    {
                        // Puts the file path into the message, so the user knows which file to
                        // close.
                        var message = string.Format(GuiStrings.FileAlreadyOpened, s);
                        SelsaRen.Common.UI.Forms.MetroMessage.Info(this, message);
                    }
                    else
                    {
                        SelsaRen.Common.UI.Forms.MetroMessage.Info(this, exception.Message);
                    }
                }
            };
        }

        /// <summary>
        /// Groups by Category in the array's current object order, not in execution order. Captions
        /// within a group keep that same order.
        /// </summary>
        private void FillGroupByActionTypeTreeList(Summary[] sa)
        {
            SummariesByActionTypeTreeList.BeginUnboundLoad();
            SummariesByActionTypeTreeList.ClearNodes();

            // GroupBy keeps groups in order of first appearance in the object-sorted array. Within
            // each group, the captions keep their array order.
            var actions = sa.GroupBy(s => s.Category)
                .Select(g => new { ActionType = g.Key, Caption = g.Select(v => v.Caption) });
            foreach (var action in actions)
            {
                var image = GetImageForCategory(action.ActionType);
                TreeListNode groupStartNode = SummariesByActionTypeTreeList.AppendNode(new object[] { action.ActionType }, null);
                groupStartNode.StateImageIndex = groupStartNode.SelectImageIndex = groupStartNode.ImageIndex = image;

                foreach (var subAction in action.Caption)
                {
                    TreeListNode colorNode = SummariesByActionTypeTreeList.AppendNode(new object[] { subAction }, groupStartNode);
                    // Child rows deliberately carry no image (index -1); only the group rows show
                    // an icon.
                    colorNode.StateImageIndex = colorNode.SelectImageIndex = colorNode.ImageIndex = -1;
                }
            }

            SummariesByActionTypeTreeList.EndUnboundLoad();
        }

        /// <summary>
        /// Groups by QualifiedName alone, so summaries with the same name under different top
        /// classes share one group.
        /// </summary>
        private void FillGroupByObjectTypeTreeList(Summary[] sa)
        {
            SummariesByObjectTreeList.BeginUnboundLoad();
            SummariesByObjectTreeList.ClearNodes();

            // The icon comes from the top object of the first summary with that name. Groups are
            // ordered by qualified name using the default string comparer.
            var objects = sa.GroupBy(s => s.QualifiedName)
                .Select(g => new
                {
                    QualifiedName = g.Key,
                    Caption = g.Select(v => v.Caption),
                    ObjectType = g.FirstOrDefault(v => v.QualifiedName == g.Key).TopObject.ObjectClass
                }).OrderBy(q => q.QualifiedName);
            foreach (var obj in objects)
            {
                // The image index comes from DiffGridHelper for the group's object class and is
                // cast to int for the node properties.
                var image = (int)DiffGridHelper.GetImageIndex(obj.ObjectType);
                TreeListNode groupStartNode = SummariesByObjectTreeList.AppendNode(new object[] { obj.QualifiedName }, null);
                groupStartNode.StateImageIndex = groupStartNode.SelectImageIndex = groupStartNode.ImageIndex = image;

                foreach (var subObj in obj.Caption)
                {
                    TreeListNode colorNode = SummariesByObjectTreeList.AppendNode(new object[] { subObj }, groupStartNode);
                    // Child rows get index -1, so they show no image.
                    colorNode.StateImageIndex = colorNode.SelectImageIndex = colorNode.ImageIndex = -1;
                }
            }

            SummariesByObjectTreeList.EndUnboundLoad();
        }

        /// <summary>
        /// Rebuilds the execution-order view. The grouping and OrderBy on CategoryId turn the
        /// object-sorted array back into run order.
        /// </summary>
        private void FillGroupByOrderTreeList(Summary[] sa)
        {
            SummariesByOrderTreeList.BeginUnboundLoad();
            SummariesByOrderTreeList.ClearNodes();

            // Category is taken from the first member of each group; all members share it, because
            // each id was assigned to one category.
            var actions = sa.GroupBy(s => s.CategoryId)
                .Select(g => new
                {
                    CategoryId = g.Key,
                    Category = g.FirstOrDefault(v => v.CategoryId == g.Key).Category,
                    Caption = g.Select(v => v.Caption)
                })
                .OrderBy(x => x.CategoryId);
            foreach (var action in actions)
            {
                // The group icon comes from the category text through the prefix match, not from
                // the individual captions.
                var image = GetImageForCategory(action.Category);
                TreeListNode groupStartNode = SummariesByOrderTreeList.AppendNode(new object[] { action.Category }, null);
                groupStartNode.StateImageIndex = groupStartNode.SelectImageIndex = groupStartNode.ImageIndex = image;

                foreach (var subAction in action.Caption)
                {
                    TreeListNode colorNode = SummariesByOrderTreeList.AppendNode(new object[] { subAction }, groupStartNode);
                    colorNode.StateImageIndex = colorNode.SelectImageIndex = colorNode.ImageIndex = -1;
                }
            }

            SummariesByOrderTreeList.EndUnboundLoad();
        }

        /// <summary>
        /// Icons for file sync actions. Any value other than Add, Update or Delete gets the default
        /// icon.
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

        /// <summary>
        /// CheckedChanged fires for the radio being cleared as well as the one being set. Reading
        /// the current Checked states makes both calls land on the same page.
        /// </summary>
        private void radiobutton_CheckedChanged(object sender, EventArgs e)
        {
            // Checked in a fixed order: object, then order, then type. If none is checked, the
            // frame page stays as it is.
            if (rbSummariesByObject.Checked)
            {
                framerActionsInSequence.SelectedPage = pageByObject;
            }
            else if (rbSummariesByOrder.Checked)
            {
                framerActionsInSequence.SelectedPage = pageByOrder;
            }
            else if (rbSummariesByType.Checked)
            {
                framerActionsInSequence.SelectedPage = pageByActionType;
            }
        }
        #endregion

        /// <summary>
        /// Keeps the export tooltip's wording in step with the selected tab, so it says "warnings"
        /// or "actions" to match what the export will contain.
        /// </summary>
        private void TabcontrolSummaries_SelectedPageChanged(object sender, SelectedPageChangedEventArgs e)
        {
            btnExport.SuperTip = Utils.CreateSuperTooltip(GuiStrings.ExportActionsAndWarningsTooltip,
                (tabcontrolSummaries.SelectedPage == tabWarnings) ? "warnings" : "actions");
        }

        #region Component Designer generated code

        /// <summary>
        /// Only the components container is disposed here. The tree lists, the warnings grid and
        /// the layout are child controls, and base.Dispose releases them.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates and configures every designer control and layout item. Each control is bracketed
        /// by BeginInit or SuspendLayout and by EndInit or ResumeLayout, so its property settings
        /// take effect together at the end. This method reads WarningGrid and needs InitializeUI to
        /// have run before it.
        /// </summary>
        private void InitializeComponent()
        {
            tlFileActions = new DevExpress.XtraTreeList.TreeList();
            colActionByFileImage = new TreeListColumn();
            colActionByFileQualifiedName = new TreeListColumn();
            colActionByFileFullFileName = new TreeListColumn();
            btnExpand = new SimpleButton();
            AxSummarieslayoutControl1ConvertedLayout = new LayoutControl();
            btnExport = new SimpleButton();
            btnCollapse = new SimpleButton();
            tabcontrolSummaries = new TabPane();
            tabWarnings = new TabNavigationPage();
            tabActionsInSequence = new TabNavigationPage();
            framerActionsInSequence = new NavigationFrame();
            pageByOrder = new NavigationPage();
            SummariesByOrderTreeList = new DevExpress.XtraTreeList.TreeList();
            treeListColumn1 = new TreeListColumn();
            pageByObject = new NavigationPage();
            SummariesByObjectTreeList = new DevExpress.XtraTreeList.TreeList();
            treeListColumn3 = new TreeListColumn();
            pageByActionType = new NavigationPage();
            SummariesByActionTypeTreeList = new DevExpress.XtraTreeList.TreeList();
            treeListColumn4 = new TreeListColumn();
            gbxSummaries = new GroupControl();
            rbSummariesByType = new CheckEdit();
            rbSummariesByObject = new CheckEdit();
            rbSummariesByOrder = new CheckEdit();
            tabActionsByFile = new TabNavigationPage();
            layoutControlGroup1 = new LayoutControlGroup();
            btnExportitem = new LayoutControlItem();
            btnCollapseitem = new LayoutControlItem();
            btnExpanditem = new LayoutControlItem();
            tabcontrolSummariesitem = new LayoutControlItem();
            emptySpaceItem1 = new EmptySpaceItem();
            emptySpaceItem2 = new EmptySpaceItem();
            emptySpaceItem3 = new EmptySpaceItem();
            ((ISupportInitialize)tlFileActions).BeginInit();
            ((ISupportInitialize)AxSummarieslayoutControl1ConvertedLayout).BeginInit();
            AxSummarieslayoutControl1ConvertedLayout.SuspendLayout();
            ((ISupportInitialize)tabcontrolSummaries).BeginInit();
            tabcontrolSummaries.SuspendLayout();
            tabWarnings.SuspendLayout();
            tabActionsInSequence.SuspendLayout();
            ((ISupportInitialize)framerActionsInSequence).BeginInit();
            framerActionsInSequence.SuspendLayout();
            pageByOrder.SuspendLayout();
            ((ISupportInitialize)SummariesByOrderTreeList).BeginInit();
            pageByObject.SuspendLayout();
            ((ISupportInitialize)SummariesByObjectTreeList).BeginInit();
            pageByActionType.SuspendLayout();
            ((ISupportInitialize)SummariesByActionTypeTreeList).BeginInit();
            ((ISupportInitialize)gbxSummaries).BeginInit();
            gbxSummaries.SuspendLayout();
            ((ISupportInitialize)rbSummariesByType.Properties).BeginInit();
            ((ISupportInitialize)rbSummariesByObject.Properties).BeginInit();
            ((ISupportInitialize)rbSummariesByOrder.Properties).BeginInit();
            tabActionsByFile.SuspendLayout();
            ((ISupportInitialize)layoutControlGroup1).BeginInit();
            ((ISupportInitialize)btnExportitem).BeginInit();
            ((ISupportInitialize)btnCollapseitem).BeginInit();
            ((ISupportInitialize)btnExpanditem).BeginInit();
            ((ISupportInitialize)tabcontrolSummariesitem).BeginInit();
            ((ISupportInitialize)emptySpaceItem1).BeginInit();
            ((ISupportInitialize)emptySpaceItem2).BeginInit();
            ((ISupportInitialize)emptySpaceItem3).BeginInit();
            SuspendLayout();
            //
            // tlFileActions
            //
            tlFileActions.Appearance.FocusedCell.BackColor = Color.Transparent;
            tlFileActions.Appearance.FocusedCell.BackColor2 = Color.Transparent;
            tlFileActions.Appearance.FocusedCell.BorderColor = Color.Transparent;
            tlFileActions.Appearance.FocusedCell.Options.UseBackColor = true;
            tlFileActions.Appearance.FocusedCell.Options.UseBorderColor = true;
            tlFileActions.BorderStyle = BorderStyles.NoBorder;
            tlFileActions.Columns.AddRange(new TreeListColumn[] { colActionByFileImage, colActionByFileQualifiedName, colActionByFileFullFileName });
            tlFileActions.Cursor = Cursors.Default;
            tlFileActions.Dock = DockStyle.Fill;
            tlFileActions.FixedLineWidth = 1;
            tlFileActions.Location = new Point(0, 0);
            tlFileActions.Margin = new Padding(5);
            tlFileActions.Name = "tlFileActions";
            tlFileActions.OptionsBehavior.Editable = false;
            tlFileActions.OptionsFilter.FilterMode = DevExpress.XtraTreeList.FilterMode.Extended;
            tlFileActions.OptionsMenu.EnableColumnMenu = false;
            tlFileActions.OptionsPrint.AllowCancelPrintExport = false;
            tlFileActions.OptionsPrint.AutoWidth = false;
            tlFileActions.OptionsPrint.PrintAllNodes = true;
            tlFileActions.OptionsPrint.PrintBandHeader = false;
            tlFileActions.OptionsPrint.PrintHorzLines = false;
            tlFileActions.OptionsPrint.PrintPageHeader = false;
            tlFileActions.OptionsPrint.PrintReportFooter = false;
            tlFileActions.OptionsPrint.PrintTree = false;
            tlFileActions.OptionsPrint.PrintTreeButtons = false;
            tlFileActions.OptionsPrint.PrintVertLines = false;
            tlFileActions.OptionsView.BestFitNodes = DevExpress.XtraTreeList.TreeListBestFitNodes.Visible;
            tlFileActions.OptionsView.FocusRectStyle = DevExpress.XtraTreeList.DrawFocusRectStyle.None;
            tlFileActions.OptionsView.ShowBandsMode = DevExpress.Utils.DefaultBoolean.False;
            tlFileActions.OptionsView.ShowColumns = false;
            tlFileActions.OptionsView.ShowHorzLines = false;
            tlFileActions.OptionsView.ShowIndicator = false;
            tlFileActions.OptionsView.ShowVertLines = false;
            tlFileActions.OptionsView.TreeLineStyle = DevExpress.XtraTreeList.LineStyle.Percent50;
            tlFileActions.Size = new Size(570, 386);
            tlFileActions.TabIndex = 3;
            //
            // colActionByFileImage
            //
            colActionByFileImage.Caption = "treeListColumn2";
            colActionByFileImage.FieldName = "treeListColumn2";
            colActionByFileImage.MinWidth = 16;
            colActionByFileImage.Name = "colActionByFileImage";
            colActionByFileImage.Visible = true;
            colActionByFileImage.VisibleIndex = 0;
            //
            // colActionByFileQualifiedName
            //
            colActionByFileQualifiedName.Caption = "treeListColumn5";
            colActionByFileQualifiedName.FieldName = "treeListColumn5";
            colActionByFileQualifiedName.MinWidth = 16;
            colActionByFileQualifiedName.Name = "colActionByFileQualifiedName";
            colActionByFileQualifiedName.Visible = true;
            colActionByFileQualifiedName.VisibleIndex = 1;
            //
            // colActionByFileFullFileName
            //
            colActionByFileFullFileName.Caption = "treeListColumn6";
            colActionByFileFullFileName.FieldName = "treeListColumn6";
            colActionByFileFullFileName.MinWidth = 16;
            colActionByFileFullFileName.Name = "colActionByFileFullFileName";
            colActionByFileFullFileName.Visible = true;
            colActionByFileFullFileName.VisibleIndex = 2;
            //
            // btnExpand
            //
            btnExpand.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            btnExpand.ImageOptions.Location = ImageLocation.MiddleCenter;
            btnExpand.Location = new Point(706, 42);
            btnExpand.Margin = new Padding(5, 2, 0, 0);
            btnExpand.MaximumSize = new Size(24, 24);
            btnExpand.MinimumSize = new Size(24, 24);
            btnExpand.Name = "btnExpand";
            btnExpand.Padding = new Padding(4);
            btnExpand.Size = new Size(24, 24);
            btnExpand.StyleController = AxSummarieslayoutControl1ConvertedLayout;
            btnExpand.TabIndex = 4;
            btnExpand.ToolTip = "Expand collapsed groups";
            btnExpand.Click += btnExpand_Click;
            //
            // AxSummarieslayoutControl1ConvertedLayout
            //
            AxSummarieslayoutControl1ConvertedLayout.AllowCustomization = false;
            AxSummarieslayoutControl1ConvertedLayout.Controls.Add(btnExport);
            AxSummarieslayoutControl1ConvertedLayout.Controls.Add(btnCollapse);
            AxSummarieslayoutControl1ConvertedLayout.Controls.Add(btnExpand);
            AxSummarieslayoutControl1ConvertedLayout.Controls.Add(tabcontrolSummaries);
            AxSummarieslayoutControl1ConvertedLayout.Dock = DockStyle.Fill;
            AxSummarieslayoutControl1ConvertedLayout.Location = new Point(0, 0);
            AxSummarieslayoutControl1ConvertedLayout.Name = "AxSummarieslayoutControl1ConvertedLayout";
            AxSummarieslayoutControl1ConvertedLayout.OptionsView.UseParentAutoScaleFactor = true;
            AxSummarieslayoutControl1ConvertedLayout.Root = layoutControlGroup1;
            AxSummarieslayoutControl1ConvertedLayout.Size = new Size(735, 350);
            AxSummarieslayoutControl1ConvertedLayout.TabIndex = 7;
            //
            // btnExport
            //
            btnExport.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            btnExport.ImageOptions.Location = ImageLocation.MiddleCenter;
            btnExport.Location = new Point(706, 111);
            btnExport.Margin = new Padding(5, 2, 0, 0);
            btnExport.MaximumSize = new Size(24, 24);
            btnExport.MinimumSize = new Size(24, 24);
            btnExport.Name = "btnExport";
            btnExport.Padding = new Padding(4);
            btnExport.Size = new Size(24, 24);
            btnExport.StyleController = AxSummarieslayoutControl1ConvertedLayout;
            btnExport.TabIndex = 6;
            btnExport.ToolTip = "Collapse expanded groups";
            btnExport.Click += btnExport_Click;
            //
            // btnCollapse
            //
            btnCollapse.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            btnCollapse.ImageOptions.Location = ImageLocation.MiddleCenter;
            btnCollapse.Location = new Point(706, 71);
            btnCollapse.Margin = new Padding(5, 2, 0, 0);
            btnCollapse.MaximumSize = new Size(24, 24);
            btnCollapse.MinimumSize = new Size(24, 24);
            btnCollapse.Name = "btnCollapse";
            btnCollapse.Padding = new Padding(4);
            btnCollapse.Size = new Size(24, 24);
            btnCollapse.StyleController = AxSummarieslayoutControl1ConvertedLayout;
            btnCollapse.TabIndex = 5;
            btnCollapse.ToolTip = "Collapse expanded groups";
            btnCollapse.Click += btnCollapse_Click;
            //
            // tabcontrolSummaries
            //
            tabcontrolSummaries.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            tabcontrolSummaries.Controls.Add(tabWarnings);
            tabcontrolSummaries.Controls.Add(tabActionsInSequence);
            tabcontrolSummaries.Controls.Add(tabActionsByFile);
            tabcontrolSummaries.Location = new Point(2, 2);
            tabcontrolSummaries.Margin = new Padding(5, 5, 35, 5);
            tabcontrolSummaries.Name = "tabcontrolSummaries";
            tabcontrolSummaries.Pages.AddRange(new NavigationPageBase[] { tabWarnings, tabActionsInSequence, tabActionsByFile });
            tabcontrolSummaries.RegularSize = new Size(702, 348);
            tabcontrolSummaries.SelectedPage = tabWarnings;
            tabcontrolSummaries.Size = new Size(700, 346);
            tabcontrolSummaries.TabIndex = 0;
            tabcontrolSummaries.Text = "tabPane1";
            //
            // tabWarnings
            //
            tabWarnings.Caption = "Warnings";
            tabWarnings.Controls.Add(WarningGrid);
            tabWarnings.ItemShowMode = ItemShowMode.ImageAndText;
            tabWarnings.Margin = new Padding(5);
            tabWarnings.Name = "tabWarnings";
            tabWarnings.Properties.ShowMode = ItemShowMode.ImageAndText;
            tabWarnings.Size = new Size(700, 319);
            //
            // WarningGrid
            //
            WarningGrid.Dock = DockStyle.Fill;
            WarningGrid.Location = new Point(0, 0);
            WarningGrid.Margin = new Padding(9);
            WarningGrid.Name = "WarningGrid";
            WarningGrid.Size = new Size(700, 319);
            WarningGrid.TabIndex = 1;
            //
            // tabActionsInSequence
            //
            tabActionsInSequence.Caption = "Action in sequence";
            tabActionsInSequence.Controls.Add(framerActionsInSequence);
            tabActionsInSequence.Controls.Add(gbxSummaries);
            tabActionsInSequence.Margin = new Padding(5, 5, 0, 5);
            tabActionsInSequence.Name = "tabActionsInSequence";
            tabActionsInSequence.Size = new Size(700, 319);
            //
            // framerActionsInSequence
            //
            framerActionsInSequence.Controls.Add(pageByOrder);
            framerActionsInSequence.Controls.Add(pageByObject);
            framerActionsInSequence.Controls.Add(pageByActionType);
            framerActionsInSequence.Dock = DockStyle.Fill;
            framerActionsInSequence.Location = new Point(0, 0);
            framerActionsInSequence.Margin = new Padding(5);
            framerActionsInSequence.Name = "framerActionsInSequence";
            framerActionsInSequence.Pages.AddRange(new NavigationPageBase[] { pageByOrder, pageByObject, pageByActionType });
            framerActionsInSequence.SelectedPage = pageByOrder;
            framerActionsInSequence.Size = new Size(552, 319);
            framerActionsInSequence.TabIndex = 8;
            framerActionsInSequence.Text = "navigationFrame1";
            framerActionsInSequence.TransitionAnimationProperties.FrameInterval = 1000;
            //
            // pageByOrder
            //
            pageByOrder.Caption = "pageByOrder";
            pageByOrder.Controls.Add(SummariesByOrderTreeList);
            pageByOrder.Margin = new Padding(5);
            pageByOrder.Name = "pageByOrder";
            pageByOrder.Size = new Size(552, 319);
            //
            // SummariesByOrderTreeList
            //
            SummariesByOrderTreeList.Appearance.FocusedCell.BackColor = Color.Transparent;
            SummariesByOrderTreeList.Appearance.FocusedCell.BackColor2 = Color.Transparent;
            SummariesByOrderTreeList.Appearance.FocusedCell.BorderColor = Color.Transparent;
            SummariesByOrderTreeList.Appearance.FocusedCell.Options.UseBackColor = true;
            SummariesByOrderTreeList.Appearance.FocusedCell.Options.UseBorderColor = true;
            SummariesByOrderTreeList.BorderStyle = BorderStyles.NoBorder;
            SummariesByOrderTreeList.Columns.AddRange(new TreeListColumn[] { treeListColumn1 });
            SummariesByOrderTreeList.Cursor = Cursors.Default;
            SummariesByOrderTreeList.Dock = DockStyle.Fill;
            SummariesByOrderTreeList.FixedLineWidth = 1;
            SummariesByOrderTreeList.Location = new Point(0, 0);
            SummariesByOrderTreeList.Margin = new Padding(5);
            SummariesByOrderTreeList.Name = "SummariesByOrderTreeList";
            SummariesByOrderTreeList.OptionsBehavior.Editable = false;
            SummariesByOrderTreeList.OptionsFilter.FilterMode = DevExpress.XtraTreeList.FilterMode.Extended;
            SummariesByOrderTreeList.OptionsMenu.EnableColumnMenu = false;
            SummariesByOrderTreeList.OptionsPrint.AllowCancelPrintExport = false;
            SummariesByOrderTreeList.OptionsPrint.AutoWidth = false;
            SummariesByOrderTreeList.OptionsPrint.PrintAllNodes = true;
            SummariesByOrderTreeList.OptionsPrint.PrintBandHeader = false;
            SummariesByOrderTreeList.OptionsPrint.PrintHorzLines = false;
            SummariesByOrderTreeList.OptionsPrint.PrintPageHeader = false;
            SummariesByOrderTreeList.OptionsPrint.PrintReportFooter = false;
            SummariesByOrderTreeList.OptionsPrint.PrintTree = false;
            SummariesByOrderTreeList.OptionsPrint.PrintTreeButtons = false;
            SummariesByOrderTreeList.OptionsPrint.PrintVertLines = false;
            SummariesByOrderTreeList.OptionsView.AutoWidth = true;
            SummariesByOrderTreeList.OptionsView.BestFitNodes = DevExpress.XtraTreeList.TreeListBestFitNodes.Visible;
            SummariesByOrderTreeList.OptionsView.FocusRectStyle = DevExpress.XtraTreeList.DrawFocusRectStyle.None;
            SummariesByOrderTreeList.OptionsView.ShowBandsMode = DevExpress.Utils.DefaultBoolean.False;
            SummariesByOrderTreeList.OptionsView.ShowColumns = false;
            SummariesByOrderTreeList.OptionsView.ShowHorzLines = false;
            SummariesByOrderTreeList.OptionsView.ShowIndicator = false;
            SummariesByOrderTreeList.OptionsView.ShowVertLines = false;
            SummariesByOrderTreeList.OptionsView.TreeLineStyle = DevExpress.XtraTreeList.LineStyle.Percent50;
            SummariesByOrderTreeList.Size = new Size(552, 319);
            SummariesByOrderTreeList.TabIndex = 2;
            //
            // treeListColumn1
            //
            treeListColumn1.Caption = "treeListColumn1";
            treeListColumn1.FieldName = "treeListColumn1";
            treeListColumn1.MinWidth = 16;
            treeListColumn1.Name = "treeListColumn1";
            treeListColumn1.Visible = true;
            treeListColumn1.VisibleIndex = 0;
            //
            // pageByObject
            //
            pageByObject.Caption = "pageByObject";
            pageByObject.Controls.Add(SummariesByObjectTreeList);
            pageByObject.Margin = new Padding(5);
            pageByObject.Name = "pageByObject";
            pageByObject.Size = new Size(552, 319);
            //
            // SummariesByObjectTreeList
            //
            SummariesByObjectTreeList.Appearance.FocusedCell.BackColor = Color.Transparent;
            SummariesByObjectTreeList.Appearance.FocusedCell.BackColor2 = Color.Transparent;
            SummariesByObjectTreeList.Appearance.FocusedCell.BorderColor = Color.Transparent;
            SummariesByObjectTreeList.Appearance.FocusedCell.Options.UseBackColor = true;
            SummariesByObjectTreeList.Appearance.FocusedCell.Options.UseBorderColor = true;
            SummariesByObjectTreeList.BorderStyle = BorderStyles.NoBorder;
            SummariesByObjectTreeList.Columns.AddRange(new TreeListColumn[] { treeListColumn3 });
            SummariesByObjectTreeList.Cursor = Cursors.Default;
            SummariesByObjectTreeList.Dock = DockStyle.Fill;
            SummariesByObjectTreeList.FixedLineWidth = 1;
            SummariesByObjectTreeList.Location = new Point(0, 0);
            SummariesByObjectTreeList.Margin = new Padding(5);
            SummariesByObjectTreeList.Name = "SummariesByObjectTreeList";
            SummariesByObjectTreeList.OptionsBehavior.Editable = false;
            SummariesByObjectTreeList.OptionsFilter.FilterMode = DevExpress.XtraTreeList.FilterMode.Extended;
            SummariesByObjectTreeList.OptionsMenu.EnableColumnMenu = false;
            SummariesByObjectTreeList.OptionsPrint.AllowCancelPrintExport = false;
            SummariesByObjectTreeList.OptionsPrint.AutoWidth = false;
            SummariesByObjectTreeList.OptionsPrint.PrintAllNodes = true;
            SummariesByObjectTreeList.OptionsPrint.PrintBandHeader = false;
            SummariesByObjectTreeList.OptionsPrint.PrintHorzLines = false;
            SummariesByObjectTreeList.OptionsPrint.PrintPageHeader = false;
            SummariesByObjectTreeList.OptionsPrint.PrintReportFooter = false;
            SummariesByObjectTreeList.OptionsPrint.PrintTree = false;
            SummariesByObjectTreeList.OptionsPrint.PrintTreeButtons = false;
            SummariesByObjectTreeList.OptionsPrint.PrintVertLines = false;
            SummariesByObjectTreeList.OptionsView.BestFitNodes = DevExpress.XtraTreeList.TreeListBestFitNodes.Visible;
            SummariesByObjectTreeList.OptionsView.FocusRectStyle = DevExpress.XtraTreeList.DrawFocusRectStyle.None;
            SummariesByObjectTreeList.OptionsView.ShowBandsMode = DevExpress.Utils.DefaultBoolean.False;
            SummariesByObjectTreeList.OptionsView.ShowColumns = false;
            SummariesByObjectTreeList.OptionsView.ShowHorzLines = false;
            SummariesByObjectTreeList.OptionsView.ShowIndicator = false;
            SummariesByObjectTreeList.OptionsView.ShowVertLines = false;
            SummariesByObjectTreeList.OptionsView.TreeLineStyle = DevExpress.XtraTreeList.LineStyle.Percent50;
            SummariesByObjectTreeList.Size = new Size(552, 319);
            SummariesByObjectTreeList.TabIndex = 3;
            //
            // treeListColumn3
            //
            treeListColumn3.Caption = "treeListColumn3";
            treeListColumn3.FieldName = "treeListColumn3";
            treeListColumn3.MinWidth = 16;
            treeListColumn3.Name = "treeListColumn3";
            treeListColumn3.Visible = true;
            treeListColumn3.VisibleIndex = 0;
            //
            // pageByActionType
            //
            pageByActionType.Caption = "pageByActionType";
            pageByActionType.Controls.Add(SummariesByActionTypeTreeList);
            pageByActionType.Margin = new Padding(5);
            pageByActionType.Name = "pageByActionType";
            pageByActionType.Size = new Size(552, 319);
            //
            // SummariesByActionTypeTreeList
            //
            SummariesByActionTypeTreeList.Appearance.FocusedCell.BackColor = Color.Transparent;
            SummariesByActionTypeTreeList.Appearance.FocusedCell.BackColor2 = Color.Transparent;
            SummariesByActionTypeTreeList.Appearance.FocusedCell.BorderColor = Color.Transparent;
            SummariesByActionTypeTreeList.Appearance.FocusedCell.Options.UseBackColor = true;
            SummariesByActionTypeTreeList.Appearance.FocusedCell.Options.UseBorderColor = true;
            SummariesByActionTypeTreeList.BorderStyle = BorderStyles.NoBorder;
            SummariesByActionTypeTreeList.Columns.AddRange(new TreeListColumn[] { treeListColumn4 });
            SummariesByActionTypeTreeList.Cursor = Cursors.Default;
            SummariesByActionTypeTreeList.Dock = DockStyle.Fill;
            SummariesByActionTypeTreeList.FixedLineWidth = 1;
            SummariesByActionTypeTreeList.Location = new Point(0, 0);
            SummariesByActionTypeTreeList.Margin = new Padding(5);
            SummariesByActionTypeTreeList.Name = "SummariesByActionTypeTreeList";
            SummariesByActionTypeTreeList.OptionsBehavior.Editable = false;
            SummariesByActionTypeTreeList.OptionsFilter.FilterMode = DevExpress.XtraTreeList.FilterMode.Extended;
            SummariesByActionTypeTreeList.OptionsMenu.EnableColumnMenu = false;
            SummariesByActionTypeTreeList.OptionsPrint.AllowCancelPrintExport = false;
            SummariesByActionTypeTreeList.OptionsPrint.AutoWidth = false;
            SummariesByActionTypeTreeList.OptionsPrint.PrintAllNodes = true;
            SummariesByActionTypeTreeList.OptionsPrint.PrintBandHeader = false;
            SummariesByActionTypeTreeList.OptionsPrint.PrintHorzLines = false;
            SummariesByActionTypeTreeList.OptionsPrint.PrintPageHeader = false;
            SummariesByActionTypeTreeList.OptionsPrint.PrintReportFooter = false;
            SummariesByActionTypeTreeList.OptionsPrint.PrintTree = false;
            SummariesByActionTypeTreeList.OptionsPrint.PrintTreeButtons = false;
            SummariesByActionTypeTreeList.OptionsPrint.PrintVertLines = false;
            SummariesByActionTypeTreeList.OptionsView.BestFitNodes = DevExpress.XtraTreeList.TreeListBestFitNodes.Visible;
            SummariesByActionTypeTreeList.OptionsView.FocusRectStyle = DevExpress.XtraTreeList.DrawFocusRectStyle.None;
            SummariesByActionTypeTreeList.OptionsView.ShowBandsMode = DevExpress.Utils.DefaultBoolean.False;
            SummariesByActionTypeTreeList.OptionsView.ShowColumns = false;
            SummariesByActionTypeTreeList.OptionsView.ShowHorzLines = false;
            SummariesByActionTypeTreeList.OptionsView.ShowIndicator = false;
            SummariesByActionTypeTreeList.OptionsView.ShowVertLines = false;
            SummariesByActionTypeTreeList.OptionsView.TreeLineStyle = DevExpress.XtraTreeList.LineStyle.Percent50;
            SummariesByActionTypeTreeList.Size = new Size(552, 319);
            SummariesByActionTypeTreeList.TabIndex = 3;
            //
            // treeListColumn4
            //
            treeListColumn4.Caption = "treeListColumn4";
            treeListColumn4.FieldName = "treeListColumn4";
            treeListColumn4.MinWidth = 16;
            treeListColumn4.Name = "treeListColumn4";
            treeListColumn4.Visible = true;
            treeListColumn4.VisibleIndex = 0;
            //
            // gbxSummaries
            //
            gbxSummaries.BorderStyle = BorderStyles.NoBorder;
            gbxSummaries.Controls.Add(rbSummariesByType);
            gbxSummaries.Controls.Add(rbSummariesByObject);
            gbxSummaries.Controls.Add(rbSummariesByOrder);
            gbxSummaries.Dock = DockStyle.Right;
            gbxSummaries.Location = new Point(552, 0);
            gbxSummaries.Margin = new Padding(5);
            gbxSummaries.Name = "gbxSummaries";
            gbxSummaries.Size = new Size(148, 319);
            gbxSummaries.TabIndex = 7;
            //
            // rbSummariesByType
            //
            rbSummariesByType.Location = new Point(4, 44);
            rbSummariesByType.Margin = new Padding(5);
            rbSummariesByType.Name = "rbSummariesByType";
            rbSummariesByType.Properties.AutoWidth = true;
            rbSummariesByType.Properties.Caption = "Group by action type";
            rbSummariesByType.Properties.CheckStyle = CheckStyles.Radio;
            rbSummariesByType.Properties.RadioGroupIndex = 0;
            rbSummariesByType.Size = new Size(123, 19);
            rbSummariesByType.TabIndex = 2;
            rbSummariesByType.TabStop = false;
            rbSummariesByType.CheckedChanged += radiobutton_CheckedChanged;
            //
            // rbSummariesByObject
            //
            rbSummariesByObject.Location = new Point(4, 22);
            rbSummariesByObject.Margin = new Padding(5);
            rbSummariesByObject.Name = "rbSummariesByObject";
            rbSummariesByObject.Properties.AutoWidth = true;
            rbSummariesByObject.Properties.Caption = "Group by object";
            rbSummariesByObject.Properties.CheckStyle = CheckStyles.Radio;
            rbSummariesByObject.Properties.RadioGroupIndex = 0;
            rbSummariesByObject.Size = new Size(99, 19);
            rbSummariesByObject.TabIndex = 1;
            rbSummariesByObject.TabStop = false;
            rbSummariesByObject.CheckedChanged += radiobutton_CheckedChanged;
            //
            // rbSummariesByOrder
            //
            rbSummariesByOrder.EditValue = true;
            rbSummariesByOrder.Location = new Point(4, 1);
            rbSummariesByOrder.Margin = new Padding(5);
            rbSummariesByOrder.Name = "rbSummariesByOrder";
            rbSummariesByOrder.Properties.AutoWidth = true;
            rbSummariesByOrder.Properties.Caption = "Group by execution order";
            rbSummariesByOrder.Properties.CheckStyle = CheckStyles.Radio;
            rbSummariesByOrder.Properties.RadioGroupIndex = 0;
            rbSummariesByOrder.Size = new Size(145, 19);
            rbSummariesByOrder.TabIndex = 3;
            rbSummariesByOrder.CheckedChanged += radiobutton_CheckedChanged;
            //
            // tabActionsByFile
            //
            tabActionsByFile.Caption = "Actions by file";
            tabActionsByFile.Controls.Add(tlFileActions);
            tabActionsByFile.Margin = new Padding(5);
            tabActionsByFile.Name = "tabActionsByFile";
            tabActionsByFile.Size = new Size(570, 386);
            //
            // layoutControlGroup1
            //
            layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            layoutControlGroup1.GroupBordersVisible = false;
            layoutControlGroup1.Items.AddRange(new BaseLayoutItem[] { btnExportitem, btnCollapseitem, btnExpanditem, tabcontrolSummariesitem, emptySpaceItem1, emptySpaceItem2, emptySpaceItem3 });
            layoutControlGroup1.Name = "layoutControlGroup1";
            layoutControlGroup1.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 2, 0, 0);
            layoutControlGroup1.Size = new Size(735, 350);
            layoutControlGroup1.TextVisible = false;
            //
            // btnExportitem
            //
            btnExportitem.Control = btnExport;
            btnExportitem.Location = new Point(704, 109);
            btnExportitem.MaxSize = new Size(29, 29);
            btnExportitem.MinSize = new Size(29, 29);
            btnExportitem.Name = "btnExportitem";
            btnExportitem.Size = new Size(29, 29);
            btnExportitem.SizeConstraintsType = SizeConstraintsType.Custom;
            btnExportitem.TextSize = new Size(0, 0);
            btnExportitem.TextVisible = false;
            //
            // btnCollapseitem
            //
            btnCollapseitem.Control = btnCollapse;
            btnCollapseitem.Location = new Point(704, 69);
            btnCollapseitem.MaxSize = new Size(29, 29);
            btnCollapseitem.MinSize = new Size(29, 29);
            btnCollapseitem.Name = "btnCollapseitem";
            btnCollapseitem.Size = new Size(29, 29);
            btnCollapseitem.SizeConstraintsType = SizeConstraintsType.Custom;
            btnCollapseitem.TextSize = new Size(0, 0);
            btnCollapseitem.TextVisible = false;
            //
            // btnExpanditem
            //
            btnExpanditem.Control = btnExpand;
            btnExpanditem.Location = new Point(704, 40);
            btnExpanditem.MaxSize = new Size(29, 29);
            btnExpanditem.MinSize = new Size(29, 29);
            btnExpanditem.Name = "btnExpanditem";
            btnExpanditem.Size = new Size(29, 29);
            btnExpanditem.SizeConstraintsType = SizeConstraintsType.Custom;
            btnExpanditem.TextSize = new Size(0, 0);
            btnExpanditem.TextVisible = false;
            //
            // tabcontrolSummariesitem
            //
            tabcontrolSummariesitem.Control = tabcontrolSummaries;
            tabcontrolSummariesitem.Location = new Point(0, 0);
            tabcontrolSummariesitem.Name = "tabcontrolSummariesitem";
            tabcontrolSummariesitem.Size = new Size(704, 350);
            tabcontrolSummariesitem.TextSize = new Size(0, 0);
            tabcontrolSummariesitem.TextVisible = false;
            //
            // emptySpaceItem1
            //
            emptySpaceItem1.AllowHotTrack = false;
            emptySpaceItem1.Location = new Point(704, 138);
            emptySpaceItem1.Name = "emptySpaceItem1";
            emptySpaceItem1.Size = new Size(29, 212);
            emptySpaceItem1.TextSize = new Size(0, 0);
            //
            // emptySpaceItem2
            //
            emptySpaceItem2.AllowHotTrack = false;
            emptySpaceItem2.Location = new Point(704, 98);
            emptySpaceItem2.MaxSize = new Size(29, 11);
            emptySpaceItem2.MinSize = new Size(29, 11);
            emptySpaceItem2.Name = "emptySpaceItem2";
            emptySpaceItem2.Size = new Size(29, 11);
            emptySpaceItem2.SizeConstraintsType = SizeConstraintsType.Custom;
            emptySpaceItem2.TextSize = new Size(0, 0);
            //
            // emptySpaceItem3
            //
            emptySpaceItem3.AllowHotTrack = false;
            emptySpaceItem3.Location = new Point(704, 0);
            emptySpaceItem3.MaxSize = new Size(29, 40);
            emptySpaceItem3.MinSize = new Size(29, 40);
            emptySpaceItem3.Name = "emptySpaceItem3";
            emptySpaceItem3.Size = new Size(29, 40);
            emptySpaceItem3.SizeConstraintsType = SizeConstraintsType.Custom;
            emptySpaceItem3.TextSize = new Size(0, 0);
            //
            // AxSummaries
            //
            AutoScaleDimensions = new SizeF(96F, 96F);
            AutoScaleMode = AutoScaleMode.Dpi;
            Controls.Add(AxSummarieslayoutControl1ConvertedLayout);
            Margin = new Padding(5);
            Name = "AxSummaries";
            Size = new Size(735, 350);
            ((ISupportInitialize)tlFileActions).EndInit();
            ((ISupportInitialize)AxSummarieslayoutControl1ConvertedLayout).EndInit();
            AxSummarieslayoutControl1ConvertedLayout.ResumeLayout(false);
            ((ISupportInitialize)tabcontrolSummaries).EndInit();
            tabcontrolSummaries.ResumeLayout(false);
            tabWarnings.ResumeLayout(false);
            tabActionsInSequence.ResumeLayout(false);
            ((ISupportInitialize)framerActionsInSequence).EndInit();
            framerActionsInSequence.ResumeLayout(false);
            pageByOrder.ResumeLayout(false);
            ((ISupportInitialize)SummariesByOrderTreeList).EndInit();
            pageByObject.ResumeLayout(false);
            ((ISupportInitialize)SummariesByObjectTreeList).EndInit();
            pageByActionType.ResumeLayout(false);
            ((ISupportInitialize)SummariesByActionTypeTreeList).EndInit();
            ((ISupportInitialize)gbxSummaries).EndInit();
            gbxSummaries.ResumeLayout(false);
            gbxSummaries.PerformLayout();
            ((ISupportInitialize)rbSummariesByType.Properties).EndInit();
            ((ISupportInitialize)rbSummariesByObject.Properties).EndInit();
            ((ISupportInitialize)rbSummariesByOrder.Properties).EndInit();
            tabActionsByFile.ResumeLayout(false);
            ((ISupportInitialize)layoutControlGroup1).EndInit();
            ((ISupportInitialize)btnExportitem).EndInit();
            ((ISupportInitialize)btnCollapseitem).EndInit();
            ((ISupportInitialize)btnExpanditem).EndInit();
            ((ISupportInitialize)tabcontrolSummariesitem).EndInit();
            ((ISupportInitialize)emptySpaceItem1).EndInit();
            ((ISupportInitialize)emptySpaceItem2).EndInit();
            ((ISupportInitialize)emptySpaceItem3).EndInit();
            ResumeLayout(false);
        }

        #endregion
    }
}
