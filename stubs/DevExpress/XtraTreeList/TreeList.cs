// Stand-in for the DevExpress WinForms suite (DevExpress.XtraTreeList and its Nodes, Columns and
// ViewInfo namespaces): a tree of nodes with columns, drawn with System.Drawing (expand buttons, check
// boxes, images, cells through the columns' repository items, preview lines), filled by AppendNode or
// from a data source with key and parent fields, raising the focus, check, expand and custom-draw
// events that the callers handle.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using DevExpress.Data.Filtering;
using DevExpress.Data.Filtering.Helpers;
using DevExpress.Utils;
using DevExpress.Utils.Drawing;
using DevExpress.Utils.Menu;
using DevExpress.XtraEditors.Drawing;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.ViewInfo;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraTreeList.ViewInfo;

namespace DevExpress.XtraTreeList
{
    /// <summary>How the focused cell or row is framed.</summary>
    public enum DrawFocusRectStyle { None, CellFocus, RowFocus, RowFullFocus }

    /// <summary>Check box style of the nodes.</summary>
    public enum DefaultNodeCheckBoxStyle { Default, Check, Radio }

    /// <summary>How the filter matches nodes.</summary>
    public enum FilterMode { Default, Standard, Extended, Smart, ParentBranch, EntireBranch, Matches }

    /// <summary>Tree line styles (kept as given).</summary>
    public enum LineStyle { None, Percent50, Dark, Light, Wide, Large, Solid }

    /// <summary>When cell buttons show.</summary>
    public enum ShowButtonModeEnum { Default, ShowAlways, ShowForFocusedRow, ShowForFocusedCell, ShowOnlyInEditor }

    /// <summary>When the filter panel shows (kept as given).</summary>
    public enum ShowFilterPanelMode { Default, ShowAlways, Never }

    /// <summary>Which nodes best fit measures.</summary>
    public enum TreeListBestFitNodes { All, Display, Visible }

    /// <summary>When a cell editor opens.</summary>
    public enum TreeListEditorShowMode { Default, MouseDown, MouseUp, Click, MouseDownFocused, DoubleClick }

    /// <summary>What a point of a tree is over.</summary>
    public enum HitInfoType { None, Cell, Row, Button, NodeCheckBox, SelectImage, StateImage, Column, ColumnEdge, ColumnPanel, Empty, RowIndicator, PreviewRow }

    /// <summary>Kinds of tree menus.</summary>
    public enum TreeListMenuType { User, Column, Node, Summary }

    /// <summary>Arguments of a node event.</summary>
    public class NodeEventArgs : EventArgs
    {
        /// <summary>Creates the arguments.</summary>
        public NodeEventArgs(TreeListNode node)
        {
            Node = node;
        }

        /// <summary>The node.</summary>
        public TreeListNode Node { get; private set; }
    }

    /// <summary>Handler of a node event.</summary>
    public delegate void NodeEventHandler(object sender, NodeEventArgs e);

    /// <summary>Arguments of a node about to take focus.</summary>
    public class BeforeFocusNodeEventArgs : NodeEventArgs
    {
        /// <summary>Creates the arguments.</summary>
        public BeforeFocusNodeEventArgs(TreeListNode oldNode, TreeListNode node) : base(node)
        {
            OldNode = oldNode;
        }

        /// <summary>The node that has focus.</summary>
        public TreeListNode OldNode { get; private set; }
        /// <summary>Whether the node may take focus.</summary>
        public bool CanFocus { get; set; } = true;
    }

    /// <summary>Handler of a node about to take focus.</summary>
    public delegate void BeforeFocusNodeEventHandler(object sender, BeforeFocusNodeEventArgs e);

    /// <summary>Arguments of a focused node change.</summary>
    public class FocusedNodeChangedEventArgs : NodeEventArgs
    {
        /// <summary>Creates the arguments.</summary>
        public FocusedNodeChangedEventArgs(TreeListNode oldNode, TreeListNode node) : base(node)
        {
            OldNode = oldNode;
        }

        /// <summary>The node that had focus.</summary>
        public TreeListNode OldNode { get; private set; }
    }

    /// <summary>Handler of a focused node change.</summary>
    public delegate void FocusedNodeChangedEventHandler(object sender, FocusedNodeChangedEventArgs e);

    /// <summary>Arguments of a node check about to change.</summary>
    public class CheckNodeEventArgs : NodeEventArgs
    {
        /// <summary>Creates the arguments.</summary>
        public CheckNodeEventArgs(TreeListNode node, CheckState prevState, CheckState state) : base(node)
        {
            PrevState = prevState;
            State = state;
        }

        /// <summary>The state before.</summary>
        public CheckState PrevState { get; private set; }
        /// <summary>The new state.</summary>
        public CheckState State { get; set; }
        /// <summary>Whether the change is cancelled.</summary>
        public bool CanCheck { get; set; } = true;
    }

    /// <summary>Handler of a node check about to change.</summary>
    public delegate void CheckNodeEventHandler(object sender, CheckNodeEventArgs e);

    /// <summary>Arguments of custom drawing in a tree.</summary>
    public class CustomDrawEventArgs : EventArgs
    {
        /// <summary>Creates the arguments.</summary>
        public CustomDrawEventArgs(GraphicsCache cache, Rectangle bounds, AppearanceObject appearance)
        {
            Cache = cache;
            Bounds = bounds;
            Appearance = appearance ?? new AppearanceObject();
        }

        /// <summary>The cache.</summary>
        public GraphicsCache Cache { get; private set; }
        /// <summary>The Graphics.</summary>
        public Graphics Graphics => Cache.Graphics;
        /// <summary>The bounds.</summary>
        public Rectangle Bounds { get; private set; }
        /// <summary>The appearance.</summary>
        public AppearanceObject Appearance { get; private set; }
        /// <summary>Whether the default drawing is skipped.</summary>
        public bool Handled { get; set; }
    }

    /// <summary>Arguments of custom drawing of a node cell.</summary>
    public class CustomDrawNodeCellEventArgs : CustomDrawEventArgs
    {
        /// <summary>Creates the arguments.</summary>
        public CustomDrawNodeCellEventArgs(GraphicsCache cache, Rectangle bounds, AppearanceObject appearance, TreeListNode node, TreeListColumn column, object cellValue, string cellText, BaseEditViewInfo editViewInfo) : base(cache, bounds, appearance)
        {
            Node = node;
            Column = column;
            CellValue = cellValue;
            CellText = cellText;
            EditViewInfo = editViewInfo;
        }

        /// <summary>The node.</summary>
        public TreeListNode Node { get; private set; }
        /// <summary>The column.</summary>
        public TreeListColumn Column { get; private set; }
        /// <summary>The value.</summary>
        public object CellValue { get; private set; }
        /// <summary>The text.</summary>
        public string CellText { get; set; }
        /// <summary>The editor's view info.</summary>
        public BaseEditViewInfo EditViewInfo { get; private set; }
    }

    /// <summary>Handler of custom drawing of a node cell.</summary>
    public delegate void CustomDrawNodeCellEventHandler(object sender, CustomDrawNodeCellEventArgs e);

    /// <summary>Arguments of custom drawing of a node check box.</summary>
    public class CustomDrawNodeCheckBoxEventArgs : CustomDrawEventArgs
    {
        /// <summary>Creates the arguments.</summary>
        public CustomDrawNodeCheckBoxEventArgs(GraphicsCache cache, Rectangle bounds, AppearanceObject appearance, TreeListNode node) : base(cache, bounds, appearance)
        {
            Node = node;
        }

        /// <summary>The node.</summary>
        public TreeListNode Node { get; private set; }
    }

    /// <summary>Handler of custom drawing of a node check box.</summary>
    public delegate void CustomDrawNodeCheckBoxEventHandler(object sender, CustomDrawNodeCheckBoxEventArgs e);

    /// <summary>Arguments of custom drawing of a node preview.</summary>
    public class CustomDrawNodePreviewEventArgs : CustomDrawEventArgs
    {
        /// <summary>Creates the arguments.</summary>
        public CustomDrawNodePreviewEventArgs(GraphicsCache cache, Rectangle bounds, AppearanceObject appearance, TreeListNode node, string previewText) : base(cache, bounds, appearance)
        {
            Node = node;
            PreviewText = previewText;
        }

        /// <summary>The node.</summary>
        public TreeListNode Node { get; private set; }
        /// <summary>The text.</summary>
        public string PreviewText { get; set; }
    }

    /// <summary>Handler of custom drawing of a node preview.</summary>
    public delegate void CustomDrawNodePreviewEventHandler(object sender, CustomDrawNodePreviewEventArgs e);

    /// <summary>Arguments to get a node's preview text.</summary>
    public class GetPreviewTextEventArgs : NodeEventArgs
    {
        /// <summary>Creates the arguments.</summary>
        public GetPreviewTextEventArgs(TreeListNode node, string previewText) : base(node)
        {
            PreviewText = previewText;
        }

        /// <summary>The text.</summary>
        public string PreviewText { get; set; }
    }

    /// <summary>Handler to get a node's preview text.</summary>
    public delegate void GetPreviewTextEventHandler(object sender, GetPreviewTextEventArgs e);

    /// <summary>Arguments to pick a node cell's editor.</summary>
    public class GetCustomNodeCellEditEventArgs : NodeEventArgs
    {
        /// <summary>Creates the arguments.</summary>
        public GetCustomNodeCellEditEventArgs(TreeListNode node, TreeListColumn column, RepositoryItem repositoryItem) : base(node)
        {
            Column = column;
            RepositoryItem = repositoryItem;
        }

        /// <summary>The column.</summary>
        public TreeListColumn Column { get; private set; }
        /// <summary>The editor.</summary>
        public RepositoryItem RepositoryItem { get; set; }
    }

    /// <summary>Handler to pick a node cell's editor.</summary>
    public delegate void GetCustomNodeCellEditEventHandler(object sender, GetCustomNodeCellEditEventArgs e);

    /// <summary>Arguments of a tree menu about to show.</summary>
    public class PopupMenuShowingEventArgs : EventArgs
    {
        /// <summary>Creates the arguments.</summary>
        public PopupMenuShowingEventArgs(TreeListMenuType menuType, DXPopupMenu menu, TreeListHitInfo hitInfo, Point point)
        {
            MenuType = menuType;
            Menu = menu;
            HitInfo = hitInfo;
            Point = point;
        }

        /// <summary>The kind of menu.</summary>
        public TreeListMenuType MenuType { get; private set; }
        /// <summary>The menu.</summary>
        public DXPopupMenu Menu { get; set; }
        /// <summary>What was clicked.</summary>
        public TreeListHitInfo HitInfo { get; private set; }
        /// <summary>The point.</summary>
        public Point Point { get; private set; }
        /// <summary>Whether the menu may show.</summary>
        public bool Allow { get; set; } = true;
    }

    /// <summary>Handler of a tree menu about to show.</summary>
    public delegate void PopupMenuShowingEventHandler(object sender, PopupMenuShowingEventArgs e);

    /// <summary>Arguments of a changed cell value.</summary>
    public class CellValueChangedEventArgs : NodeEventArgs
    {
        /// <summary>Creates the arguments.</summary>
        public CellValueChangedEventArgs(TreeListColumn column, TreeListNode node, object value) : base(node)
        {
            Column = column;
            Value = value;
        }

        /// <summary>The column.</summary>
        public TreeListColumn Column { get; private set; }
        /// <summary>The value.</summary>
        public object Value { get; private set; }
    }

    /// <summary>Handler of a changed cell value.</summary>
    public delegate void CellValueChangedEventHandler(object sender, CellValueChangedEventArgs e);

    /// <summary>What lies under a point of a tree.</summary>
    public class TreeListHitInfo
    {
        /// <summary>The node.</summary>
        public TreeListNode Node { get; internal set; }
        /// <summary>The column.</summary>
        public TreeListColumn Column { get; internal set; }
        /// <summary>What the point is over.</summary>
        public HitInfoType HitInfoType { get; internal set; }
        /// <summary>The point.</summary>
        public Point MousePoint { get; internal set; }
        /// <summary>The row's layout.</summary>
        public TreeListHitTest HitTest { get; internal set; } = new TreeListHitTest();
        /// <summary>Whether the point is on a row.</summary>
        public bool InRow => Node != null;
        /// <summary>Whether the point is on a cell.</summary>
        public bool InRowCell => HitInfoType == HitInfoType.Cell;
        /// <summary>Whether the point is on a column header.</summary>
        public bool InColumn => HitInfoType == HitInfoType.Column;
    }

    /// <summary>The row under a point.</summary>
    public class TreeListHitTest
    {
        /// <summary>The row's layout.</summary>
        public RowInfo RowInfo { get; internal set; } = new RowInfo();
    }

    /// <summary>View options.</summary>
    public class TreeListOptionsView
    {
        /// <summary>Whether headers show.</summary>
        public bool ShowColumns { get; set; } = true;
        /// <summary>Whether the indicator shows.</summary>
        public bool ShowIndicator { get; set; } = true;
        /// <summary>Whether horizontal lines show.</summary>
        public bool ShowHorzLines { get; set; } = true;
        /// <summary>Whether vertical lines show.</summary>
        public bool ShowVertLines { get; set; } = true;
        /// <summary>Whether root nodes have buttons and lines.</summary>
        public bool ShowRoot { get; set; } = true;
        /// <summary>Whether expand buttons show.</summary>
        public bool ShowButtons { get; set; } = true;
        /// <summary>Whether check boxes show.</summary>
        public bool ShowCheckBoxes { get; set; }
        /// <summary>Check box style (Check shows check boxes).</summary>
        public DefaultNodeCheckBoxStyle CheckBoxStyle { get; set; }
        /// <summary>Tree line style (kept as given).</summary>
        public LineStyle TreeLineStyle { get; set; }
        /// <summary>Whether columns fit the width.</summary>
        public bool AutoWidth { get; set; } = true;
        /// <summary>How the focus is framed.</summary>
        public DrawFocusRectStyle FocusRectStyle { get; set; } = DrawFocusRectStyle.CellFocus;
        /// <summary>Which nodes best fit measures.</summary>
        public TreeListBestFitNodes BestFitNodes { get; set; }
        /// <summary>Bands (kept as given).</summary>
        public DefaultBoolean ShowBandsMode { get; set; }
        /// <summary>When the filter panel shows (kept as given).</summary>
        public ShowFilterPanelMode ShowFilterPanelMode { get; set; }
        /// <summary>Whether a preview line shows under each node.</summary>
        public bool ShowPreview { get; set; }
        /// <summary>Whether the summary footer shows (kept as given).</summary>
        public bool ShowSummaryFooter { get; set; }
        /// <summary>Whether the auto filter row shows (kept as given).</summary>
        public bool ShowAutoFilterRow { get; set; }
        /// <summary>Whether the parent's scale is used (kept as given).</summary>
        public bool UseParentAutoScaleFactor { get; set; }
        /// <summary>Whether even/odd appearances apply (kept as given).</summary>
        public bool EnableAppearanceEvenRow { get; set; }
    }

    /// <summary>Behavior options.</summary>
    public class TreeListOptionsBehavior
    {
        /// <summary>Whether cells can be edited.</summary>
        public bool Editable { get; set; } = true;
        /// <summary>When an editor opens.</summary>
        public TreeListEditorShowMode EditorShowMode { get; set; }
        /// <summary>Whether checking a node checks its children.</summary>
        public bool AllowRecursiveNodeChecking { get; set; }
        /// <summary>Whether a third state is allowed.</summary>
        public bool AllowIndeterminateCheckState { get; set; }
        /// <summary>Whether nodes expand on double click.</summary>
        public bool AllowExpandOnDblClick { get; set; } = true;
        /// <summary>Whether nodes populate from a data source (kept as given).</summary>
        public bool PopulateServiceColumns { get; set; }
        /// <summary>Whether the tree is read-only.</summary>
        public bool ReadOnly { get; set; }
    }

    /// <summary>Selection options.</summary>
    public class TreeListOptionsSelection
    {
        /// <summary>Whether the focused cell is highlighted.</summary>
        public bool EnableAppearanceFocusedCell { get; set; } = true;
        /// <summary>Whether the focused row is highlighted.</summary>
        public bool EnableAppearanceFocusedRow { get; set; } = true;
        /// <summary>Whether several nodes can be selected.</summary>
        public bool MultiSelect { get; set; }
    }

    /// <summary>Menu options.</summary>
    public class TreeListOptionsMenu
    {
        /// <summary>Whether the header menu shows.</summary>
        public bool EnableColumnMenu { get; set; } = true;
        /// <summary>Whether the footer menu shows (kept as given).</summary>
        public bool EnableFooterMenu { get; set; } = true;
        /// <summary>Whether the node menu has expand and collapse items.</summary>
        public bool ShowExpandCollapseItems { get; set; } = true;
        /// <summary>Whether the node menu shows.</summary>
        public bool EnableNodeMenu { get; set; } = true;
    }

    /// <summary>Print options (kept as given).</summary>
    public class TreeListOptionsPrint
    {
        /// <summary>Kept as given.</summary>
        public bool AllowCancelPrintExport { get; set; }
        /// <summary>Kept as given.</summary>
        public bool AutoWidth { get; set; }
        /// <summary>Kept as given.</summary>
        public bool PrintAllNodes { get; set; }
        /// <summary>Kept as given.</summary>
        public bool PrintBandHeader { get; set; }
        /// <summary>Kept as given.</summary>
        public bool PrintHorzLines { get; set; }
        /// <summary>Kept as given.</summary>
        public bool PrintPageHeader { get; set; }
        /// <summary>Kept as given.</summary>
        public bool PrintReportFooter { get; set; }
        /// <summary>Kept as given.</summary>
        public bool PrintTree { get; set; }
        /// <summary>Kept as given.</summary>
        public bool PrintTreeButtons { get; set; }
        /// <summary>Kept as given.</summary>
        public bool PrintVertLines { get; set; }
    }

    /// <summary>Filter options.</summary>
    public class TreeListOptionsFilter
    {
        /// <summary>How the filter matches nodes.</summary>
        public FilterMode FilterMode { get; set; }
        /// <summary>Whether filtering is allowed (kept as given).</summary>
        public bool AllowFilterEditor { get; set; } = true;
    }

    /// <summary>Appearances of a tree.</summary>
    public class TreeListAppearanceCollection
    {
        /// <summary>Focused cell.</summary>
        public AppearanceObject FocusedCell { get; } = new AppearanceObject();
        /// <summary>Focused row.</summary>
        public AppearanceObject FocusedRow { get; } = new AppearanceObject();
        /// <summary>Rows.</summary>
        public AppearanceObject Row { get; } = new AppearanceObject();
        /// <summary>Preview lines.</summary>
        public AppearanceObject Preview { get; } = new AppearanceObject();
        /// <summary>Headers.</summary>
        public AppearanceObject HeaderPanel { get; } = new AppearanceObject();
        /// <summary>Selected rows.</summary>
        public AppearanceObject SelectedRow { get; } = new AppearanceObject();
        /// <summary>Empty space.</summary>
        public AppearanceObject Empty { get; } = new AppearanceObject();
    }

    /// <summary>Print appearances (kept as given).</summary>
    public class TreeListAppearancePrint
    {
        /// <summary>Lines.</summary>
        public AppearanceObject Lines { get; } = new AppearanceObject();
        /// <summary>Rows.</summary>
        public AppearanceObject Row { get; } = new AppearanceObject();
        /// <summary>Headers.</summary>
        public AppearanceObject HeaderPanel { get; } = new AppearanceObject();
    }

    /// <summary>A tree of nodes with columns.</summary>
    public class TreeList : Control, ISupportInitialize
    {
        private readonly VScrollBar m_vScroll = new VScrollBar { Dock = DockStyle.Right, Visible = false };
        private readonly HScrollBar m_hScroll = new HScrollBar { Dock = DockStyle.Bottom, Visible = false };
        private readonly FindPanel m_find;
        private readonly List<TreeListNode> m_selection = new List<TreeListNode>();
        private TreeListViewInfo m_viewInfo;
        private TreeListNode m_focusedNode;
        private TreeListColumn m_focusedColumn;
        private object m_dataSource;
        private int m_topIndex;
        private int m_leftOffset;
        private int m_nextId;
        private int m_update;
        private string m_activeFilterString = string.Empty;
        private string m_findText = string.Empty;
        private List<KeyValuePair<TreeListNode, Rectangle>> m_rows = new List<KeyValuePair<TreeListNode, Rectangle>>();
        private IList m_boundList;

        /// <summary>Creates the tree.</summary>
        public TreeList()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint | ControlStyles.ResizeRedraw | ControlStyles.Selectable, true);
            Columns = new TreeListColumnCollection(this);
            Nodes = new TreeListNodes(this, null);
            m_find = new FindPanel(text => FindFilterText = text);
            Controls.Add(m_vScroll);
            Controls.Add(m_hScroll);
            Controls.Add(m_find);
            m_vScroll.Scroll += (s, e) => { m_topIndex = m_vScroll.Value; Invalidate(); };
            m_hScroll.Scroll += (s, e) => { m_leftOffset = m_hScroll.Value; Invalidate(); };
            BackColor = SystemColors.Window;
        }

        /// <summary>Raised after a node's check changed.</summary>
        public event NodeEventHandler AfterCheckNode;
        /// <summary>Raised before a node's check changes.</summary>
        public event CheckNodeEventHandler BeforeCheckNode;
        /// <summary>Raised after a node took focus.</summary>
        public event NodeEventHandler AfterFocusNode;
        /// <summary>Raised before a node takes focus.</summary>
        public event BeforeFocusNodeEventHandler BeforeFocusNode;
        /// <summary>Raised when the focused node changed.</summary>
        public event FocusedNodeChangedEventHandler FocusedNodeChanged;
        /// <summary>Raised when the selection changed.</summary>
        public event EventHandler SelectionChanged;
        /// <summary>Raised after a node opened.</summary>
        public event NodeEventHandler AfterExpand;
        /// <summary>Raised after a node closed.</summary>
        public event NodeEventHandler AfterCollapse;
        /// <summary>Raised to draw a cell.</summary>
        public event CustomDrawNodeCellEventHandler CustomDrawNodeCell;
        /// <summary>Raised to draw a check box.</summary>
        public event CustomDrawNodeCheckBoxEventHandler CustomDrawNodeCheckBox;
        /// <summary>Raised to draw a preview line.</summary>
        public event CustomDrawNodePreviewEventHandler CustomDrawNodePreview;
        /// <summary>Raised to get a preview text.</summary>
        public event GetPreviewTextEventHandler GetPreviewText;
        /// <summary>Raised to pick a cell's editor.</summary>
        public event GetCustomNodeCellEditEventHandler CustomNodeCellEdit;
        /// <summary>Raised before an editor opens; may cancel.</summary>
        public event CancelEventHandler ShowingEditor;
        /// <summary>Raised before a menu shows.</summary>
        public event PopupMenuShowingEventHandler PopupMenuShowing;
        /// <summary>Raised when a cell value changed.</summary>
        public event CellValueChangedEventHandler CellValueChanged;
        /// <summary>Raised when the nodes were rebuilt from the data source.</summary>
        public event EventHandler NodesReloaded;

        /// <summary>The columns.</summary>
        public TreeListColumnCollection Columns { get; private set; }
        /// <summary>The root nodes.</summary>
        public TreeListNodes Nodes { get; private set; }
        /// <summary>View options.</summary>
        public TreeListOptionsView OptionsView { get; } = new TreeListOptionsView();
        /// <summary>Behavior options.</summary>
        public TreeListOptionsBehavior OptionsBehavior { get; } = new TreeListOptionsBehavior();
        /// <summary>Selection options.</summary>
        public TreeListOptionsSelection OptionsSelection { get; } = new TreeListOptionsSelection();
        /// <summary>Menu options.</summary>
        public TreeListOptionsMenu OptionsMenu { get; } = new TreeListOptionsMenu();
        /// <summary>Print options.</summary>
        public TreeListOptionsPrint OptionsPrint { get; } = new TreeListOptionsPrint();
        /// <summary>Filter options.</summary>
        public TreeListOptionsFilter OptionsFilter { get; } = new TreeListOptionsFilter();
        /// <summary>Appearances.</summary>
        public TreeListAppearanceCollection Appearance { get; } = new TreeListAppearanceCollection();
        /// <summary>Print appearances.</summary>
        public TreeListAppearancePrint AppearancePrint { get; } = new TreeListAppearancePrint();
        /// <summary>The editors used by the columns.</summary>
        public RepositoryItemCollection RepositoryItems { get; } = new RepositoryItemCollection();
        /// <summary>Images of the nodes (an ImageList or ImageCollection).</summary>
        public object SelectImageList { get; set; }
        /// <summary>State images of the nodes.</summary>
        public object StateImageList { get; set; }
        /// <summary>Width of a tree level.</summary>
        public int TreeLevelWidth { get; set; } = 18;
        /// <summary>Tree line style (kept as given).</summary>
        public LineStyle TreeLineStyle { get { return OptionsView.TreeLineStyle; } set { OptionsView.TreeLineStyle = value; } }
        /// <summary>Border style.</summary>
        public DevExpress.XtraEditors.Controls.BorderStyles BorderStyle { get; set; }
        /// <summary>Fixed line width (kept as given).</summary>
        public int FixedLineWidth { get; set; }
        /// <summary>Horizontal scroll step (kept as given).</summary>
        public int HorzScrollStep { get; set; }
        /// <summary>When cell buttons show.</summary>
        public ShowButtonModeEnum ShowButtonMode { get; set; }
        /// <summary>The key field of a bound tree.</summary>
        public string KeyFieldName { get; set; } = "ID";
        /// <summary>The parent field of a bound tree.</summary>
        public string ParentFieldName { get; set; } = "ParentID";
        /// <summary>The field of the preview line.</summary>
        public string PreviewFieldName { get; set; }
        /// <summary>The root value of the parent field.</summary>
        public object RootValue { get; set; }
        /// <summary>The look and feel (kept as given).</summary>
        public LookAndFeel.UserLookAndFeel LookAndFeel { get; } = new LookAndFeel.UserLookAndFeel(null);
        /// <summary>The menu manager (kept as given).</summary>
        public object MenuManager { get; set; }
        /// <summary>The selected nodes.</summary>
        public TreeListMultiSelection Selection => new TreeListMultiSelection(m_selection);
        /// <summary>The number of nodes shown.</summary>
        public int VisibleNodesCount => VisibleNodes().Count;
        /// <summary>The height of a row.</summary>
        public int RowHeight { get; set; }
        /// <summary>Minimum column width (kept as given).</summary>
        public int MinWidth { get; set; }

        /// <summary>Raised when the tree is first shown.</summary>
        public event EventHandler Load;

        /// <summary>Raises Load once the tree has its handle.</summary>
        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            Load?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>The tool tip controller.</summary>
        public ToolTipController ToolTipController
        {
            get { return m_toolTipController; }
            set { m_toolTipController = value; value?.Attach(this); }
        }
        private ToolTipController m_toolTipController;

        /// <summary>The data source of a bound tree.</summary>
        public object DataSource
        {
            get { return m_dataSource; }
            set { m_dataSource = value; LoadFromDataSource(); }
        }

        /// <summary>The focused node.</summary>
        public TreeListNode FocusedNode
        {
            get { return m_focusedNode; }
            set { SetFocusedNode(value); }
        }

        /// <summary>The focused column.</summary>
        public TreeListColumn FocusedColumn
        {
            get { return m_focusedColumn; }
            set { m_focusedColumn = value; Invalidate(); }
        }

        /// <summary>The first node shown.</summary>
        public int TopVisibleNodeIndex
        {
            get { return m_topIndex; }
            set { m_topIndex = Math.Max(0, Math.Min(value, Math.Max(0, VisibleNodes().Count - 1))); UpdateScrollBars(); Invalidate(); }
        }

        /// <summary>The filter text.</summary>
        public string ActiveFilterString
        {
            get { return m_activeFilterString; }
            set { m_activeFilterString = value ?? string.Empty; ApplyFilter(); }
        }

        /// <summary>The find panel text.</summary>
        public string FindFilterText
        {
            get { return m_findText; }
            set { m_findText = value ?? string.Empty; ApplyFilter(); }
        }

        /// <summary>The layout calculator.</summary>
        internal TreeListViewInfo ViewInfo => m_viewInfo ?? (m_viewInfo = CreateViewInfo());

        /// <summary>Creates the layout calculator.</summary>
        protected virtual TreeListViewInfo CreateViewInfo() => new TreeListViewInfo(this);

        /// <summary>Starts initialization.</summary>
        public void BeginInit() => m_update++;

        /// <summary>Ends initialization.</summary>
        public void EndInit() => EndUpdate();

        /// <summary>Starts a batch of changes.</summary>
        public void BeginUpdate() => m_update++;

        /// <summary>Ends a batch of changes.</summary>
        public void EndUpdate()
        {
            if (--m_update <= 0)
            {
                m_update = 0;
                OnNodesChanged();
            }
        }

        /// <summary>Starts adding nodes.</summary>
        public void BeginUnboundLoad() => BeginUpdate();

        /// <summary>Ends adding nodes.</summary>
        public void EndUnboundLoad() => EndUpdate();

        /// <summary>Finishes initialization now.</summary>
        public void ForceInitialize()
        {
        }

        /// <summary>Adds a node.</summary>
        public TreeListNode AppendNode(object nodeData, TreeListNode parentNode) => AppendNode(nodeData, parentNode, -1, -1, -1, CheckState.Unchecked, null);

        /// <summary>Adds a node under a parent id (-1 or a missing id: a root node).</summary>
        public TreeListNode AppendNode(object nodeData, int parentNodeId) => AppendNode(nodeData, FindNodeByID(parentNodeId));

        /// <summary>Adds a node with images.</summary>
        public TreeListNode AppendNode(object nodeData, int parentNodeId, int imageIndex, int selectImageIndex, int stateImageIndex) => AppendNode(nodeData, FindNodeByID(parentNodeId), imageIndex, selectImageIndex, stateImageIndex, CheckState.Unchecked, null);

        /// <summary>Adds a node with images and a check state.</summary>
        public TreeListNode AppendNode(object nodeData, int parentNodeId, int imageIndex, int selectImageIndex, int stateImageIndex, CheckState checkState) => AppendNode(nodeData, FindNodeByID(parentNodeId), imageIndex, selectImageIndex, stateImageIndex, checkState, null);

        /// <summary>Adds a node with images.</summary>
        public TreeListNode AppendNode(object nodeData, TreeListNode parentNode, int imageIndex, int selectImageIndex, int stateImageIndex) => AppendNode(nodeData, parentNode, imageIndex, selectImageIndex, stateImageIndex, CheckState.Unchecked, null);

        /// <summary>Adds a node with a tag.</summary>
        public TreeListNode AppendNode(object nodeData, TreeListNode parentNode, object tag) => AppendNode(nodeData, parentNode, -1, -1, -1, CheckState.Unchecked, tag);

        /// <summary>Adds a node with images, check state and tag.</summary>
        public TreeListNode AppendNode(object nodeData, TreeListNode parentNode, int imageIndex, int selectImageIndex, int stateImageIndex, CheckState checkState, object tag)
        {
            TreeListNode node = new TreeListNode(m_nextId++, this)
            {
                ImageIndex = imageIndex,
                SelectImageIndex = selectImageIndex,
                StateImageIndex = stateImageIndex,
                Tag = tag,
            };
            node.SetCheckStateSilently(checkState);
            if (nodeData is object[] values)
            {
                node.Values = values.ToArray();
            }
            else if (nodeData is System.Data.DataRow row)
            {
                node.Values = row.ItemArray;
            }
            else if (nodeData != null)
            {
                node.DataRow = nodeData;
            }
            (parentNode?.Nodes ?? Nodes).AddNode(node);
            return node;
        }

        /// <summary>Removes all nodes.</summary>
        public void ClearNodes()
        {
            Nodes.ClearNodes();
            m_nextId = 0;
            m_focusedNode = null;
            m_selection.Clear();
            OnNodesChanged();
        }

        /// <summary>Removes a node.</summary>
        public void DeleteNode(TreeListNode node)
        {
            (node?.ParentNode?.Nodes ?? Nodes).RemoveNode(node);
            if (m_focusedNode == node)
            {
                m_focusedNode = null;
            }
            OnNodesChanged();
        }

        /// <summary>The node of an id.</summary>
        public TreeListNode FindNodeByID(int nodeId) => GetNodeList().FirstOrDefault(n => n.Id == nodeId);

        /// <summary>The node whose key field has a value.</summary>
        public TreeListNode FindNodeByKeyID(object keyValue) => GetNodeList().FirstOrDefault(n => Equals(ExpressionEvaluator.GetValue(n.DataRow, KeyFieldName), keyValue));

        /// <summary>The node whose field has a value.</summary>
        public TreeListNode FindNodeByFieldValue(string fieldName, object value) => GetNodeList().FirstOrDefault(n => Equals(n.GetValue(fieldName), value));

        /// <summary>All nodes, parents before children.</summary>
        public List<TreeListNode> GetNodeList()
        {
            List<TreeListNode> list = new List<TreeListNode>();
            Collect(Nodes, list);
            return list;
        }

        private static void Collect(TreeListNodes nodes, List<TreeListNode> list)
        {
            foreach (TreeListNode node in nodes)
            {
                list.Add(node);
                Collect(node.Nodes, list);
            }
        }

        /// <summary>The data row of a node id (bound trees).</summary>
        public object GetRow(int nodeId) => FindNodeByID(nodeId)?.DataRow;

        /// <summary>The data row of a node.</summary>
        public object GetDataRecordByNode(TreeListNode node) => node?.DataRow;

        /// <summary>The text of the focused node's cell.</summary>
        public string GetFocusedRowCellDisplayText(TreeListColumn column) => m_focusedNode?.GetDisplayText(column) ?? string.Empty;

        /// <summary>The text of the focused node's cell by field name.</summary>
        public string GetFocusedRowCellDisplayText(string fieldName) => GetFocusedRowCellDisplayText(Columns[fieldName]);

        /// <summary>The value of the focused node's cell.</summary>
        public object GetFocusedRowCellValue(TreeListColumn column) => m_focusedNode?.GetValue(column);

        /// <summary>The text of a node's cell.</summary>
        public string GetRowDisplayText(TreeListNode node, TreeListColumn column) => node?.GetDisplayText(column) ?? string.Empty;

        /// <summary>Writes a node's cell.</summary>
        public void SetRowCellValue(TreeListNode node, TreeListColumn column, object value)
        {
            if (node == null || column == null)
            {
                return;
            }
            node.SetValue(column, value);
            CellValueChanged?.Invoke(this, new CellValueChangedEventArgs(column, node, value));
            Invalidate();
        }

        /// <summary>Opens all nodes.</summary>
        public void ExpandAll()
        {
            foreach (TreeListNode node in GetNodeList())
            {
                node.SetExpandedSilently(true);
            }
            OnNodesChanged();
        }

        /// <summary>Closes all nodes.</summary>
        public void CollapseAll()
        {
            foreach (TreeListNode node in GetNodeList())
            {
                node.SetExpandedSilently(false);
            }
            OnNodesChanged();
        }

        /// <summary>Checks all nodes.</summary>
        public void CheckAll()
        {
            foreach (TreeListNode node in GetNodeList())
            {
                node.SetCheckStateSilently(CheckState.Checked);
            }
            Invalidate();
        }

        /// <summary>Unchecks all nodes.</summary>
        public void UncheckAll()
        {
            foreach (TreeListNode node in GetNodeList())
            {
                node.SetCheckStateSilently(CheckState.Unchecked);
            }
            Invalidate();
        }

        /// <summary>The checked nodes.</summary>
        public List<TreeListNode> GetAllCheckedNodes() => GetNodeList().Where(n => n.Checked).ToList();

        /// <summary>Selects a node.</summary>
        public void SelectNode(TreeListNode node)
        {
            if (node != null && !m_selection.Contains(node))
            {
                m_selection.Add(node);
                SelectionChanged?.Invoke(this, EventArgs.Empty);
                Invalidate();
            }
        }

        /// <summary>Selects nodes.</summary>
        public void SelectNodes(IEnumerable<TreeListNode> nodes)
        {
            foreach (TreeListNode node in nodes)
            {
                SelectNode(node);
            }
        }

        /// <summary>Unselects a node.</summary>
        public void UnselectNode(TreeListNode node)
        {
            if (m_selection.Remove(node))
            {
                SelectionChanged?.Invoke(this, EventArgs.Empty);
                Invalidate();
            }
        }

        /// <summary>Selects all nodes.</summary>
        public void SelectAll() => SelectNodes(GetNodeList());

        /// <summary>Fits the widths of the shown columns.</summary>
        public void BestFitColumns()
        {
            foreach (TreeListColumn column in Columns)
            {
                if (column.Visible)
                {
                    column.BestFit();
                }
            }
            Invalidate();
        }

        /// <summary>Fits the widths of the shown columns.</summary>
        public void BestFitColumns(bool applyAutoWidth) => BestFitColumns();

        /// <summary>Shows the find panel.</summary>
        public void ShowFindPanel()
        {
            m_find.ShowText(m_findText);
            m_find.Visible = true;
            UpdateScrollBars();
            Invalidate();
        }

        /// <summary>Hides the find panel and clears its text.</summary>
        public void HideFindPanel()
        {
            m_find.Visible = false;
            FindFilterText = string.Empty;
        }

        /// <summary>Commits the open editor.</summary>
        public bool PostEditor() => true;

        /// <summary>Closes the open editor.</summary>
        public void CloseEditor()
        {
        }

        /// <summary>Opens the focused cell's editor (check and button cells act on click).</summary>
        public void ShowEditor()
        {
        }

        /// <summary>Redraws a node.</summary>
        public void RefreshNode(TreeListNode node) => Invalidate();

        /// <summary>Redraws a node.</summary>
        public void InvalidateNode(TreeListNode node) => Invalidate();

        /// <summary>Redraws the nodes.</summary>
        public void RefreshDataSource() => LoadFromDataSource();

        /// <summary>Writes the shown nodes to a file as text.</summary>
        public void ExportToText(string path) => WriteExport(path, "\t", false);

        /// <summary>Writes the shown nodes to a file as CSV.</summary>
        public void ExportToCsv(string path) => WriteExport(path, ",", false);

        /// <summary>Writes the shown nodes to a file as an HTML table.</summary>
        public void ExportToHtml(string path) => WriteExport(path, null, true);

        /// <summary>Writes the nodes to a file as XML.</summary>
        public void ExportToXml(string path)
        {
            System.Xml.Linq.XElement root = new System.Xml.Linq.XElement("Nodes");
            foreach (TreeListNode node in Nodes)
            {
                root.Add(NodeXml(node));
            }
            root.Save(path);
        }

        /// <summary>Writes the shown nodes to a spreadsheet file (an HTML table Excel opens).</summary>
        public void ExportToXlsx(string path) => WriteExport(path, null, true);

        /// <summary>Writes the shown nodes to a spreadsheet file (an HTML table Excel opens).</summary>
        public void ExportToXls(string path) => WriteExport(path, null, true);

        /// <summary>Writes the shown nodes to a document (plain text; no PDF writer here).</summary>
        public void ExportToPdf(string path) => WriteExport(path, "\t", false);

        /// <summary>Writes the shown nodes to a document (plain text).</summary>
        public void ExportToRtf(string path) => WriteExport(path, "\t", false);

        private System.Xml.Linq.XElement NodeXml(TreeListNode node)
        {
            System.Xml.Linq.XElement element = new System.Xml.Linq.XElement("Node");
            foreach (TreeListColumn column in VisibleColumns())
            {
                element.Add(new System.Xml.Linq.XAttribute(System.Xml.XmlConvert.EncodeLocalName(string.IsNullOrEmpty(column.FieldName) ? "Column" + column.AbsoluteIndex : column.FieldName), node.GetDisplayText(column)));
            }
            foreach (TreeListNode child in node.Nodes)
            {
                element.Add(NodeXml(child));
            }
            return element;
        }

        private void WriteExport(string path, string separator, bool html)
        {
            List<TreeListColumn> columns = VisibleColumns();
            StringBuilder text = new StringBuilder();
            if (html)
            {
                text.AppendLine("<html><body><table border=\"1\">");
                text.Append("<tr>").Append(string.Concat(columns.Select(c => "<th>" + System.Net.WebUtility.HtmlEncode(c.GetCaption()) + "</th>"))).AppendLine("</tr>");
            }
            else
            {
                text.AppendLine(string.Join(separator, columns.Select(c => c.GetCaption())));
            }
            foreach (TreeListNode node in GetNodeList())
            {
                if (!node.Visible)
                {
                    continue;
                }
                IEnumerable<string> cells = columns.Select((c, i) => (i == 0 ? new string(' ', node.Level * 2) : string.Empty) + node.GetDisplayText(c));
                if (html)
                {
                    text.Append("<tr>").Append(string.Concat(cells.Select(c => "<td>" + System.Net.WebUtility.HtmlEncode(c) + "</td>"))).AppendLine("</tr>");
                }
                else
                {
                    text.AppendLine(string.Join(separator, cells));
                }
            }
            if (html)
            {
                text.AppendLine("</table></body></html>");
            }
            File.WriteAllText(path, text.ToString());
        }

        #region Data

        private void LoadFromDataSource()
        {
            object source = m_dataSource;
            IList list = source is IListSource listSource ? listSource.GetList() : source as IList;
            if (m_boundList is IBindingList oldBinding)
            {
                oldBinding.ListChanged -= BoundList_ListChanged;
            }
            m_boundList = list;
            if (list is IBindingList binding)
            {
                binding.ListChanged += BoundList_ListChanged;
            }
            if (list == null)
            {
                return;
            }
            BeginUpdate();
            Nodes.ClearNodes();
            m_nextId = 0;
            if (Columns.Count == 0)
            {
                foreach (PropertyDescriptor property in ListBindingHelper.GetListItemProperties(list))
                {
                    if (property.Name != KeyFieldName && property.Name != ParentFieldName && property.IsBrowsable)
                    {
                        Columns.AddVisible(property.Name);
                    }
                }
            }
            Dictionary<object, TreeListNode> byKey = new Dictionary<object, TreeListNode>();
            List<KeyValuePair<object, TreeListNode>> pending = new List<KeyValuePair<object, TreeListNode>>();
            foreach (object row in list)
            {
                TreeListNode node = new TreeListNode(m_nextId++, this) { DataRow = row };
                object key = ExpressionEvaluator.GetValue(row, KeyFieldName);
                object parent = ExpressionEvaluator.GetValue(row, ParentFieldName);
                if (key != null && !byKey.ContainsKey(key))
                {
                    byKey[key] = node;
                }
                pending.Add(new KeyValuePair<object, TreeListNode>(parent, node));
            }
            foreach (KeyValuePair<object, TreeListNode> pair in pending)
            {
                if (pair.Key != null && !Equals(pair.Key, RootValue) && byKey.TryGetValue(pair.Key, out TreeListNode parentNode) && parentNode != pair.Value)
                {
                    parentNode.Nodes.AddNode(pair.Value);
                }
                else
                {
                    Nodes.AddNode(pair.Value);
                }
            }
            EndUpdate();
            NodesReloaded?.Invoke(this, EventArgs.Empty);
        }

        private void BoundList_ListChanged(object sender, ListChangedEventArgs e)
        {
            if (e.ListChangedType == ListChangedType.ItemChanged)
            {
                Invalidate();
                return;
            }
            LoadFromDataSource();
        }

        private void ApplyFilter()
        {
            CriteriaOperator criteria = null;
            try
            {
                criteria = CriteriaOperator.Parse(m_activeFilterString);
            }
            catch (CriteriaParserException)
            {
                criteria = null;
            }
            foreach (TreeListNode node in GetNodeList())
            {
                node.Visible = true;
            }
            if (criteria != null || !string.IsNullOrEmpty(m_findText))
            {
                foreach (TreeListNode root in Nodes)
                {
                    FilterNode(root, criteria);
                }
            }
            OnNodesChanged();
        }

        private bool FilterNode(TreeListNode node, CriteriaOperator criteria)
        {
            bool anyChild = false;
            foreach (TreeListNode child in node.Nodes)
            {
                anyChild |= FilterNode(child, criteria);
            }
            bool match = criteria == null || new ExpressionEvaluator(null, criteria, false).Fit(new NodeRow(node));
            if (match && !string.IsNullOrEmpty(m_findText))
            {
                match = VisibleColumns().Any(c => node.GetDisplayText(c).IndexOf(m_findText, StringComparison.OrdinalIgnoreCase) >= 0);
            }
            node.Visible = match || anyChild;
            if (anyChild)
            {
                node.SetExpandedSilently(true);
            }
            return node.Visible;
        }

        /// <summary>A node seen as a row of named values (for filters).</summary>
        private class NodeRow : ICustomTypeDescriptor
        {
            private readonly TreeListNode m_node;

            public NodeRow(TreeListNode node)
            {
                m_node = node;
            }

            public TreeListNode Node => m_node;

            public AttributeCollection GetAttributes() => AttributeCollection.Empty;
            public string GetClassName() => null;
            public string GetComponentName() => null;
            public TypeConverter GetConverter() => null;
            public EventDescriptor GetDefaultEvent() => null;
            public PropertyDescriptor GetDefaultProperty() => null;
            public object GetEditor(Type editorBaseType) => null;
            public EventDescriptorCollection GetEvents() => EventDescriptorCollection.Empty;
            public EventDescriptorCollection GetEvents(Attribute[] attributes) => EventDescriptorCollection.Empty;
            public PropertyDescriptorCollection GetProperties() => GetProperties(null);
            public object GetPropertyOwner(PropertyDescriptor pd) => this;

            public PropertyDescriptorCollection GetProperties(Attribute[] attributes)
            {
                List<PropertyDescriptor> properties = new List<PropertyDescriptor>();
                foreach (TreeListColumn column in m_node.TreeList.Columns)
                {
                    if (!string.IsNullOrEmpty(column.FieldName))
                    {
                        properties.Add(new NodeValueDescriptor(column));
                    }
                }
                return new PropertyDescriptorCollection(properties.ToArray());
            }
        }

        private class NodeValueDescriptor : PropertyDescriptor
        {
            private readonly TreeListColumn m_column;

            public NodeValueDescriptor(TreeListColumn column) : base(column.FieldName, null)
            {
                m_column = column;
            }

            public override Type ComponentType => typeof(object);
            public override bool IsReadOnly => true;
            public override Type PropertyType => typeof(object);
            public override bool CanResetValue(object component) => false;
            public override object GetValue(object component) => (component as NodeRow)?.Node.GetValue(m_column);
            public override void ResetValue(object component)
            {
            }

            public override void SetValue(object component, object value)
            {
            }

            public override bool ShouldSerializeValue(object component) => false;
        }

        #endregion

        #region Layout and drawing

        internal List<TreeListColumn> VisibleColumns() => Columns.Where(c => c.Visible).OrderBy(c => c.VisibleIndex).ToList();

        internal List<TreeListNode> VisibleNodes()
        {
            List<TreeListNode> list = new List<TreeListNode>();
            AddVisible(Nodes, list);
            return list;
        }

        private static void AddVisible(TreeListNodes nodes, List<TreeListNode> list)
        {
            foreach (TreeListNode node in nodes)
            {
                if (!node.Visible)
                {
                    continue;
                }
                list.Add(node);
                if (node.Expanded)
                {
                    AddVisible(node.Nodes, list);
                }
            }
        }

        internal Rectangle ViewArea
        {
            get
            {
                int top = m_find.Visible ? m_find.Height : 0;
                return new Rectangle(0, top, ClientSize.Width - (m_vScroll.Visible ? m_vScroll.Width : 0), ClientSize.Height - top - (m_hScroll.Visible ? m_hScroll.Height : 0));
            }
        }
        internal int IndicatorWidth => OptionsView.ShowIndicator ? 14 : 0;
        internal int HeaderHeight => OptionsView.ShowColumns ? Math.Max(20, Font.Height + 8) : 0;
        internal int NodeHeight => RowHeight > 0 ? RowHeight : Math.Max(18, Font.Height + 5);
        internal bool ShowCheckBoxes => OptionsView.ShowCheckBoxes || OptionsView.CheckBoxStyle == DefaultNodeCheckBoxStyle.Check || OptionsView.CheckBoxStyle == DefaultNodeCheckBoxStyle.Radio;

        internal List<KeyValuePair<TreeListColumn, Rectangle>> ColumnBounds()
        {
            List<TreeListColumn> visible = VisibleColumns();
            Rectangle area = ViewArea;
            int left = area.X + IndicatorWidth;
            int available = Math.Max(0, area.Right - left);
            List<int> widths = visible.Select(c => c.Width).ToList();
            if (OptionsView.AutoWidth && visible.Count > 0)
            {
                int fixedWidth = visible.Where(c => c.OptionsColumn.FixedWidth).Sum(c => c.Width);
                int flexible = visible.Where(c => !c.OptionsColumn.FixedWidth).Sum(c => c.Width);
                if (flexible > 0)
                {
                    int space = Math.Max(0, available - fixedWidth);
                    int used = 0;
                    int last = -1;
                    for (int i = 0; i < visible.Count; i++)
                    {
                        if (!visible[i].OptionsColumn.FixedWidth)
                        {
                            widths[i] = Math.Max(visible[i].MinWidth, widths[i] * space / flexible);
                            used += widths[i];
                            last = i;
                        }
                    }
                    if (last >= 0 && used < space)
                    {
                        widths[last] += space - used;
                    }
                }
            }
            List<KeyValuePair<TreeListColumn, Rectangle>> result = new List<KeyValuePair<TreeListColumn, Rectangle>>();
            int x = left - m_leftOffset;
            for (int i = 0; i < visible.Count; i++)
            {
                visible[i].VisibleWidth = widths[i];
                result.Add(new KeyValuePair<TreeListColumn, Rectangle>(visible[i], new Rectangle(x, area.Y, widths[i], HeaderHeight)));
                x += widths[i];
            }
            return result;
        }

        internal void OnNodesChanged()
        {
            if (m_update > 0)
            {
                return;
            }
            if (m_focusedNode == null && Nodes.Count > 0)
            {
                // The first node takes focus once the tree has nodes.
                m_focusedNode = Nodes[0];
                m_selection.Clear();
                m_selection.Add(m_focusedNode);
            }
            UpdateScrollBars();
            Invalidate();
        }

        private string PreviewTextOf(TreeListNode node)
        {
            string text = string.IsNullOrEmpty(PreviewFieldName) ? null : Convert.ToString(node.GetValue(PreviewFieldName));
            if (GetPreviewText != null)
            {
                GetPreviewTextEventArgs args = new GetPreviewTextEventArgs(node, text);
                GetPreviewText(this, args);
                text = args.PreviewText;
            }
            return text;
        }

        internal int HeightOf(TreeListNode node) => NodeHeight + (OptionsView.ShowPreview ? NodeHeight : 0);

        private void UpdateScrollBars()
        {
            int count = VisibleNodes().Count;
            int capacity = Math.Max(1, (ViewArea.Height - HeaderHeight) / Math.Max(1, HeightOf(null)));
            m_vScroll.Visible = count > capacity;
            if (m_vScroll.Visible)
            {
                m_vScroll.Maximum = Math.Max(0, count - 1);
                m_vScroll.LargeChange = capacity;
                m_topIndex = Math.Max(0, Math.Min(m_topIndex, count - 1));
                m_vScroll.Value = m_topIndex;
            }
            else
            {
                m_topIndex = 0;
            }
            int total = IndicatorWidth + VisibleColumns().Sum(c => c.Width);
            m_hScroll.Visible = !OptionsView.AutoWidth && total > ClientSize.Width;
            if (m_hScroll.Visible)
            {
                m_hScroll.Maximum = total;
                m_hScroll.LargeChange = Math.Max(1, ClientSize.Width);
                m_leftOffset = Math.Min(m_leftOffset, total);
                m_hScroll.Value = m_leftOffset;
            }
            else
            {
                m_leftOffset = 0;
            }
        }

        private void MakeVisible(TreeListNode node)
        {
            for (TreeListNode parent = node?.ParentNode; parent != null; parent = parent.ParentNode)
            {
                parent.SetExpandedSilently(true);
            }
            List<TreeListNode> visible = VisibleNodes();
            int index = visible.IndexOf(node);
            if (index < 0)
            {
                return;
            }
            int capacity = Math.Max(1, (ViewArea.Height - HeaderHeight) / Math.Max(1, HeightOf(null)));
            if (index < m_topIndex)
            {
                m_topIndex = index;
            }
            else if (index >= m_topIndex + capacity)
            {
                m_topIndex = index - capacity + 1;
            }
            UpdateScrollBars();
        }

        /// <summary>Draws the tree.</summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            try
            {
                DrawTree(e.Graphics);
            }
            catch (Exception ex)
            {
                TextRenderer.DrawText(e.Graphics, ex.Message, Font, ViewArea, Color.Red, TextFormatFlags.WordBreak);
            }
        }

        private void DrawTree(Graphics g)
        {
            Rectangle area = ViewArea;
            g.FillRectangle(SystemBrushes.Window, area);
            List<KeyValuePair<TreeListColumn, Rectangle>> columns = ColumnBounds();
            List<TreeListNode> visible = VisibleNodes();
            m_rows = new List<KeyValuePair<TreeListNode, Rectangle>>();
            using (GraphicsCache cache = new GraphicsCache(g))
            {
                int y = area.Y + HeaderHeight;
                for (int i = m_topIndex; i < visible.Count && y < area.Bottom; i++)
                {
                    TreeListNode node = visible[i];
                    Rectangle row = new Rectangle(area.X, y, area.Width, HeightOf(node));
                    m_rows.Add(new KeyValuePair<TreeListNode, Rectangle>(node, row));
                    DrawNode(cache, node, row, columns);
                    y += row.Height;
                }
                if (HeaderHeight > 0)
                {
                    HeaderObjectPainter painter = new HeaderObjectPainter();
                    g.FillRectangle(SystemBrushes.Control, new Rectangle(area.X, area.Y, area.Width, HeaderHeight));
                    if (IndicatorWidth > 0)
                    {
                        painter.DrawObject(new HeaderObjectInfoArgs { Cache = cache, Bounds = new Rectangle(area.X, area.Y, IndicatorWidth, HeaderHeight), Caption = string.Empty });
                    }
                    foreach (KeyValuePair<TreeListColumn, Rectangle> pair in columns)
                    {
                        HeaderObjectInfoArgs info = new HeaderObjectInfoArgs { Cache = cache, Bounds = pair.Value, Caption = pair.Key.OptionsColumn.ShowCaption ? pair.Key.GetCaption() : string.Empty };
                        info.Appearance.Font = Font;
                        painter.DrawObject(info);
                    }
                }
            }
        }

        internal RowInfo LayoutRow(TreeListNode node, Rectangle row, List<KeyValuePair<TreeListColumn, Rectangle>> columns)
        {
            RowInfo info = new RowInfo { Node = node, Bounds = row };
            int firstLeft = columns.Count > 0 ? columns[0].Value.X : row.X + IndicatorWidth;
            int level = node.Level + (OptionsView.ShowRoot ? 1 : 0);
            int x = firstLeft + Math.Max(0, level - 1) * TreeLevelWidth;
            int lineHeight = NodeHeight;
            if (OptionsView.ShowButtons && (OptionsView.ShowRoot || node.Level > 0))
            {
                if (node.HasChildren)
                {
                    info.ButtonBounds = new Rectangle(x + (TreeLevelWidth - 11) / 2, row.Y + (lineHeight - 11) / 2, 11, 11);
                }
                x += TreeLevelWidth;
            }
            if (ShowCheckBoxes)
            {
                info.CheckBounds = new Rectangle(x + 2, row.Y + (lineHeight - 13) / 2, 13, 13);
                x += 18;
            }
            Rectangle indent = new Rectangle(x, row.Y, 0, lineHeight);
            ViewInfo.CalcSelectImageBounds(info, indent);
            if (!info.SelectImageBounds.IsEmpty)
            {
                x = info.SelectImageBounds.Right + 2;
            }
            info.IndentRight = x;
            return info;
        }

        private void DrawNode(GraphicsCache cache, TreeListNode node, Rectangle row, List<KeyValuePair<TreeListColumn, Rectangle>> columns)
        {
            Graphics g = cache.Graphics;
            bool focused = node == m_focusedNode;
            bool selected = focused || m_selection.Contains(node);
            RowInfo info = LayoutRow(node, row, columns);
            int lineHeight = NodeHeight;
            if (IndicatorWidth > 0)
            {
                Rectangle indicator = new Rectangle(row.X, row.Y, IndicatorWidth, row.Height);
                g.FillRectangle(SystemBrushes.Control, indicator);
                if (focused)
                {
                    int cy = row.Y + lineHeight / 2;
                    g.FillPolygon(SystemBrushes.ControlText, new[] { new Point(indicator.X + 4, cy - 4), new Point(indicator.X + 4, cy + 4), new Point(indicator.X + 9, cy) });
                }
            }
            for (int c = 0; c < columns.Count; c++)
            {
                TreeListColumn column = columns[c].Key;
                Rectangle cell = new Rectangle(columns[c].Value.X, row.Y, columns[c].Value.Width, lineHeight);
                if (c == 0)
                {
                    cell = new Rectangle(info.IndentRight, row.Y, Math.Max(0, columns[c].Value.Right - info.IndentRight), lineHeight);
                }
                object value = node.GetValue(column);
                RepositoryItem item = GetCellEdit(node, column);
                AppearanceObject appearance = new AppearanceObject { Font = Font, ForeColor = SystemColors.WindowText, BackColor = SystemColors.Window };
                if (column.AppearanceCell.Options.UseFont)
                {
                    appearance.Font = column.AppearanceCell.Font;
                }
                if (!column.AppearanceCell.ForeColor.IsEmpty)
                {
                    appearance.ForeColor = column.AppearanceCell.ForeColor;
                }
                if (selected && OptionsSelection.EnableAppearanceFocusedRow)
                {
                    appearance.BackColor = SystemColors.Highlight;
                    appearance.ForeColor = SystemColors.HighlightText;
                }
                if (focused && column == m_focusedColumn && OptionsSelection.EnableAppearanceFocusedCell && !Appearance.FocusedCell.BackColor.IsEmpty)
                {
                    appearance.BackColor = Appearance.FocusedCell.BackColor;
                }
                BaseEditViewInfo viewInfo = item.CreateViewInfo();
                viewInfo.Bounds = cell;
                viewInfo.EditValue = value;
                viewInfo.Cache = cache;
                string text = item is BaseRepositoryItemCheckEdit ? Convert.ToString(value) : item.GetDisplayText(value);
                CustomDrawNodeCellEventArgs args = new CustomDrawNodeCellEventArgs(cache, cell, appearance, node, column, value, text, viewInfo);
                Region clip = g.Clip;
                g.SetClip(cell);
                CustomDrawNodeCell?.Invoke(this, args);
                if (!args.Handled)
                {
                    appearance.FillRectangle(cache, cell);
                    viewInfo.Appearance.Assign(appearance);
                    if (args.CellText != text)
                    {
                        viewInfo.OverrideDisplayText = args.CellText;
                    }
                    Rectangle content = Rectangle.Inflate(cell, -2, 0);
                    if (item is RepositoryItemButtonEdit button && ButtonsShown(node))
                    {
                        Rectangle buttonBounds = new Rectangle(cell.Right - 20, cell.Y + 1, 19, cell.Height - 2);
                        ControlPaint.DrawButton(g, buttonBounds, ButtonState.Normal);
                        Image image = button.Buttons.Count > 0 ? button.Buttons[0].Image : null;
                        if (image != null)
                        {
                            g.DrawImage(image, buttonBounds.X + (buttonBounds.Width - 16) / 2, buttonBounds.Y + (buttonBounds.Height - 16) / 2, 16, 16);
                        }
                        content.Width -= 22;
                        if (button.TextEditStyle == DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor)
                        {
                            viewInfo.OverrideDisplayText = string.Empty;
                        }
                    }
                    item.CreatePainter().DrawObject(new ControlGraphicsInfoArgs(viewInfo, cache, content));
                }
                g.Clip = clip;
                if (OptionsView.ShowVertLines)
                {
                    g.DrawLine(SystemPens.ControlLight, columns[c].Value.Right - 1, row.Y, columns[c].Value.Right - 1, row.Y + lineHeight - 1);
                }
            }
            if (selected && columns.Count > 0)
            {
                // The tree part of the first column follows the row highlight.
                Rectangle tree = new Rectangle(columns[0].Value.X, row.Y, Math.Max(0, info.IndentRight - columns[0].Value.X), lineHeight);
                if (OptionsSelection.EnableAppearanceFocusedRow)
                {
                    g.FillRectangle(SystemBrushes.Window, tree);
                }
            }
            if (!info.ButtonBounds.IsEmpty)
            {
                new OpenCloseButtonPainter().DrawObject(new OpenCloseButtonInfoArgs(cache, info.ButtonBounds, node.Expanded, null, ObjectState.Normal));
            }
            if (!info.CheckBounds.IsEmpty)
            {
                CustomDrawNodeCheckBoxEventArgs args = new CustomDrawNodeCheckBoxEventArgs(cache, info.CheckBounds, new AppearanceObject(), node);
                CustomDrawNodeCheckBox?.Invoke(this, args);
                if (!args.Handled)
                {
                    CheckEditPainter.DrawBox(g, info.CheckBounds, node.CheckState, OptionsView.CheckBoxStyle == DefaultNodeCheckBoxStyle.Radio);
                }
            }
            if (!info.SelectImageBounds.IsEmpty)
            {
                Image image = ImageListHelper.GetImage(SelectImageList, focused && node.SelectImageIndex >= 0 ? node.SelectImageIndex : node.ImageIndex);
                if (image != null)
                {
                    g.DrawImage(image, info.SelectImageBounds);
                }
            }
            if (OptionsView.ShowPreview)
            {
                Rectangle preview = new Rectangle(info.IndentRight, row.Y + lineHeight, Math.Max(0, row.Right - info.IndentRight), row.Height - lineHeight);
                string text = PreviewTextOf(node);
                AppearanceObject appearance = new AppearanceObject { Font = Font, ForeColor = SystemColors.GrayText, BackColor = SystemColors.Window };
                CustomDrawNodePreviewEventArgs args = new CustomDrawNodePreviewEventArgs(cache, preview, appearance, node, text);
                CustomDrawNodePreview?.Invoke(this, args);
                info.PreviewText = args.PreviewText;
                if (!args.Handled)
                {
                    appearance.DrawString(cache, args.PreviewText ?? string.Empty, preview);
                }
            }
            if (OptionsView.ShowHorzLines)
            {
                g.DrawLine(SystemPens.ControlLight, row.X + IndicatorWidth, row.Bottom - 1, row.Right, row.Bottom - 1);
            }
            if (focused && Focused && OptionsView.FocusRectStyle != DrawFocusRectStyle.None)
            {
                ControlPaint.DrawFocusRectangle(g, new Rectangle(info.IndentRight, row.Y, Math.Max(1, row.Right - info.IndentRight), lineHeight - 1));
            }
        }

        private bool ButtonsShown(TreeListNode node)
        {
            switch (ShowButtonMode)
            {
                case ShowButtonModeEnum.ShowOnlyInEditor:
                    return false;
                case ShowButtonModeEnum.ShowForFocusedRow:
                case ShowButtonModeEnum.ShowForFocusedCell:
                case ShowButtonModeEnum.Default:
                    return node == m_focusedNode;
                default:
                    return true;
            }
        }

        private RepositoryItem GetCellEdit(TreeListNode node, TreeListColumn column)
        {
            RepositoryItem item = column.RealColumnEdit;
            if (CustomNodeCellEdit != null)
            {
                GetCustomNodeCellEditEventArgs args = new GetCustomNodeCellEditEventArgs(node, column, item);
                CustomNodeCellEdit(this, args);
                item = args.RepositoryItem ?? item;
            }
            return item;
        }

        #endregion

        #region Input

        /// <summary>What lies under a point.</summary>
        public TreeListHitInfo CalcHitInfo(Point point)
        {
            TreeListHitInfo hit = new TreeListHitInfo { MousePoint = point };
            Rectangle area = ViewArea;
            List<KeyValuePair<TreeListColumn, Rectangle>> columns = ColumnBounds();
            if (point.Y < area.Y + HeaderHeight)
            {
                hit.HitInfoType = HitInfoType.ColumnPanel;
                foreach (KeyValuePair<TreeListColumn, Rectangle> pair in columns)
                {
                    if (point.X >= pair.Value.X && point.X < pair.Value.Right)
                    {
                        hit.Column = pair.Key;
                        hit.HitInfoType = HitInfoType.Column;
                    }
                }
                return hit;
            }
            foreach (KeyValuePair<TreeListNode, Rectangle> row in m_rows)
            {
                if (!row.Value.Contains(point))
                {
                    continue;
                }
                RowInfo info = LayoutRow(row.Key, row.Value, columns);
                info.PreviewText = OptionsView.ShowPreview ? PreviewTextOf(row.Key) : null;
                hit.Node = row.Key;
                hit.HitTest = new TreeListHitTest { RowInfo = info };
                if (point.X < area.X + IndicatorWidth)
                {
                    hit.HitInfoType = HitInfoType.RowIndicator;
                }
                else if (info.ButtonBounds.Contains(point))
                {
                    hit.HitInfoType = HitInfoType.Button;
                }
                else if (info.CheckBounds.Contains(point))
                {
                    hit.HitInfoType = HitInfoType.NodeCheckBox;
                }
                else if (info.SelectImageBounds.Contains(point))
                {
                    hit.HitInfoType = HitInfoType.SelectImage;
                }
                else if (point.Y >= row.Value.Y + NodeHeight)
                {
                    hit.HitInfoType = HitInfoType.PreviewRow;
                }
                else
                {
                    hit.HitInfoType = HitInfoType.Row;
                    foreach (KeyValuePair<TreeListColumn, Rectangle> pair in columns)
                    {
                        int left = pair.Key == columns[0].Key ? info.IndentRight : pair.Value.X;
                        if (point.X >= left && point.X < pair.Value.Right)
                        {
                            hit.Column = pair.Key;
                            hit.HitInfoType = HitInfoType.Cell;
                        }
                    }
                }
                return hit;
            }
            hit.HitInfoType = HitInfoType.Empty;
            return hit;
        }

        /// <summary>Gives focus to a node, asking BeforeFocusNode first.</summary>
        internal bool SetFocusedNode(TreeListNode node)
        {
            if (node == m_focusedNode)
            {
                return true;
            }
            BeforeFocusNodeEventArgs before = new BeforeFocusNodeEventArgs(m_focusedNode, node);
            BeforeFocusNode?.Invoke(this, before);
            if (!before.CanFocus)
            {
                return false;
            }
            TreeListNode old = m_focusedNode;
            m_focusedNode = node;
            m_selection.Clear();
            if (node != null)
            {
                m_selection.Add(node);
                MakeVisible(node);
            }
            Invalidate();
            FocusedNodeChanged?.Invoke(this, new FocusedNodeChangedEventArgs(old, node));
            AfterFocusNode?.Invoke(this, new NodeEventArgs(node));
            SelectionChanged?.Invoke(this, EventArgs.Empty);
            return true;
        }

        /// <summary>Changes a node's check, raising BeforeCheckNode and AfterCheckNode.</summary>
        internal void ChangeCheck(TreeListNode node, CheckState state, bool byUser)
        {
            if (byUser && BeforeCheckNode != null)
            {
                CheckNodeEventArgs args = new CheckNodeEventArgs(node, node.CheckState, state);
                BeforeCheckNode(this, args);
                if (!args.CanCheck)
                {
                    return;
                }
                state = args.State;
            }
            node.SetCheckStateSilently(state);
            if (OptionsBehavior.AllowRecursiveNodeChecking)
            {
                foreach (TreeListNode child in GetAll(node.Nodes))
                {
                    child.SetCheckStateSilently(state);
                }
            }
            Invalidate();
            if (byUser)
            {
                AfterCheckNode?.Invoke(this, new NodeEventArgs(node));
            }
        }

        private static IEnumerable<TreeListNode> GetAll(TreeListNodes nodes)
        {
            foreach (TreeListNode node in nodes)
            {
                yield return node;
                foreach (TreeListNode child in GetAll(node.Nodes))
                {
                    yield return child;
                }
            }
        }

        internal void RaiseExpandChanged(TreeListNode node)
        {
            OnNodesChanged();
            if (node.Expanded)
            {
                AfterExpand?.Invoke(this, new NodeEventArgs(node));
            }
            else
            {
                AfterCollapse?.Invoke(this, new NodeEventArgs(node));
            }
        }

        /// <inheritdoc />
        protected override void OnMouseDown(MouseEventArgs e)
        {
            Focus();
            base.OnMouseDown(e);
            if (DXMouseEventArgs.GetMouseArgs(e).Handled)
            {
                return;
            }
            TreeListHitInfo hit = CalcHitInfo(e.Location);
            if (hit.Node == null)
            {
                return;
            }
            if (hit.HitInfoType == HitInfoType.Button && e.Button == MouseButtons.Left)
            {
                hit.Node.Expanded = !hit.Node.Expanded;
                return;
            }
            bool focusChanged = hit.Node != m_focusedNode;
            if (!SetFocusedNode(hit.Node))
            {
                return;
            }
            if (hit.Column != null && hit.Column != m_focusedColumn)
            {
                m_focusedColumn = hit.Column;
                Invalidate();
            }
            if (e.Button != MouseButtons.Left)
            {
                return;
            }
            if (hit.HitInfoType == HitInfoType.NodeCheckBox)
            {
                ChangeCheck(hit.Node, hit.Node.CheckState == CheckState.Checked ? CheckState.Unchecked : CheckState.Checked, true);
                return;
            }
            if (hit.HitInfoType != HitInfoType.Cell || !OptionsBehavior.Editable || OptionsBehavior.ReadOnly || !hit.Column.OptionsColumn.AllowEdit || hit.Column.OptionsColumn.ReadOnly)
            {
                return;
            }
            RepositoryItem item = GetCellEdit(hit.Node, hit.Column);
            if (item.ReadOnly)
            {
                return;
            }
            CancelEventArgs showing = new CancelEventArgs();
            if (item is BaseRepositoryItemCheckEdit check)
            {
                ShowingEditor?.Invoke(this, showing);
                if (showing.Cancel)
                {
                    return;
                }
                object oldValue = hit.Node.GetValue(hit.Column);
                object newValue = check.GetValueByState(check.GetCheckState(oldValue) == CheckState.Checked ? CheckState.Unchecked : CheckState.Checked);
                if (check.RaiseEditValueChanging(this, oldValue, newValue))
                {
                    return;
                }
                SetRowCellValue(hit.Node, hit.Column, newValue);
                check.RaiseEditValueChanged(this);
                return;
            }
            if (item is RepositoryItemButtonEdit button)
            {
                Rectangle cell = ColumnBounds().First(c => c.Key == hit.Column).Value;
                bool onButton = e.X >= cell.Right - 20 || button.TextEditStyle == DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
                if (!onButton || (!ButtonsShown(hit.Node) && ShowButtonMode == ShowButtonModeEnum.ShowOnlyInEditor && focusChanged))
                {
                    return;
                }
                ShowingEditor?.Invoke(this, showing);
                if (showing.Cancel || button.Buttons.Count == 0)
                {
                    return;
                }
                DevExpress.XtraEditors.ButtonEdit editor = new DevExpress.XtraEditors.ButtonEdit();
                try
                {
                    editor.EditValue = hit.Node.GetValue(hit.Column);
                    button.RaiseButtonClick(editor, button.Buttons[0]);
                }
                finally
                {
                    editor.Dispose();
                }
            }
        }

        /// <inheritdoc />
        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            if (e.Button != MouseButtons.Right)
            {
                return;
            }
            TreeListHitInfo hit = CalcHitInfo(e.Location);
            TreeListMenuType type = hit.InColumn ? TreeListMenuType.Column : hit.Node != null ? TreeListMenuType.Node : TreeListMenuType.User;
            DXPopupMenu menu = new DXPopupMenu();
            if (type == TreeListMenuType.Node && OptionsMenu.ShowExpandCollapseItems && hit.Node.HasChildren)
            {
                TreeListNode node = hit.Node;
                menu.Items.Add(new DXMenuItem(node.Expanded ? "Collapse" : "Expand", (s, a) => node.Expanded = !node.Expanded));
                menu.Items.Add(new DXMenuItem("Full Expand", (s, a) => node.ExpandAll()));
            }
            else if (type == TreeListMenuType.Column && OptionsMenu.EnableColumnMenu && hit.Column != null)
            {
                TreeListColumn column = hit.Column;
                menu.Items.Add(new DXMenuItem("Best Fit", (s, a) => column.BestFit()));
                menu.Items.Add(new DXMenuItem("Best Fit (all columns)", (s, a) => BestFitColumns()));
            }
            PopupMenuShowingEventArgs args = new PopupMenuShowingEventArgs(type, menu, hit, e.Location);
            PopupMenuShowing?.Invoke(this, args);
            if (args.Allow && args.Menu != null && args.Menu.Items.Count > 0)
            {
                args.Menu.ShowPopup(this, e.Location);
            }
        }

        /// <inheritdoc />
        protected override void OnMouseDoubleClick(MouseEventArgs e)
        {
            base.OnMouseDoubleClick(e);
            TreeListHitInfo hit = CalcHitInfo(e.Location);
            if (hit.Node != null && hit.HitInfoType != HitInfoType.Button && hit.HitInfoType != HitInfoType.NodeCheckBox && OptionsBehavior.AllowExpandOnDblClick && hit.Node.HasChildren)
            {
                hit.Node.Expanded = !hit.Node.Expanded;
            }
        }

        /// <inheritdoc />
        protected override void OnMouseWheel(MouseEventArgs e)
        {
            base.OnMouseWheel(e);
            if (!DXMouseEventArgs.GetMouseArgs(e).Handled)
            {
                TopVisibleNodeIndex = m_topIndex - Math.Sign(e.Delta) * 3;
            }
        }

        /// <summary>Takes the arrow keys.</summary>
        protected override bool IsInputKey(Keys keyData)
        {
            switch (keyData & Keys.KeyCode)
            {
                case Keys.Up:
                case Keys.Down:
                case Keys.Left:
                case Keys.Right:
                case Keys.PageUp:
                case Keys.PageDown:
                case Keys.Home:
                case Keys.End:
                case Keys.Space:
                    return true;
                default:
                    return base.IsInputKey(keyData);
            }
        }

        /// <inheritdoc />
        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (e.Handled)
            {
                return;
            }
            List<TreeListNode> visible = VisibleNodes();
            if (visible.Count == 0)
            {
                return;
            }
            int index = visible.IndexOf(m_focusedNode);
            switch (e.KeyCode)
            {
                case Keys.Down:
                    SetFocusedNode(visible[Math.Min(visible.Count - 1, index + 1)]);
                    break;
                case Keys.Up:
                    SetFocusedNode(visible[Math.Max(0, index - 1)]);
                    break;
                case Keys.Home:
                    SetFocusedNode(visible[0]);
                    break;
                case Keys.End:
                    SetFocusedNode(visible[visible.Count - 1]);
                    break;
                case Keys.PageDown:
                    SetFocusedNode(visible[Math.Min(visible.Count - 1, index + 10)]);
                    break;
                case Keys.PageUp:
                    SetFocusedNode(visible[Math.Max(0, index - 10)]);
                    break;
                case Keys.Right:
                    if (m_focusedNode != null && m_focusedNode.HasChildren)
                    {
                        m_focusedNode.Expanded = true;
                    }
                    break;
                case Keys.Left:
                    if (m_focusedNode != null && m_focusedNode.Expanded)
                    {
                        m_focusedNode.Expanded = false;
                    }
                    else if (m_focusedNode?.ParentNode != null)
                    {
                        SetFocusedNode(m_focusedNode.ParentNode);
                    }
                    break;
                case Keys.Space:
                    if (m_focusedNode != null && ShowCheckBoxes)
                    {
                        ChangeCheck(m_focusedNode, m_focusedNode.CheckState == CheckState.Checked ? CheckState.Unchecked : CheckState.Checked, true);
                    }
                    break;
                default:
                    return;
            }
            e.Handled = true;
        }

        /// <inheritdoc />
        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            UpdateScrollBars();
            Invalidate();
        }

        /// <inheritdoc />
        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            Invalidate();
        }

        /// <inheritdoc />
        protected override void OnLostFocus(EventArgs e)
        {
            base.OnLostFocus(e);
            Invalidate();
        }

        #endregion
    }

    /// <summary>The selected nodes of a tree.</summary>
    public class TreeListMultiSelection : IEnumerable<TreeListNode>
    {
        private readonly List<TreeListNode> m_nodes;

        internal TreeListMultiSelection(List<TreeListNode> nodes)
        {
            m_nodes = nodes;
        }

        /// <summary>The number of nodes.</summary>
        public int Count => m_nodes.Count;
        /// <summary>A node by index.</summary>
        public TreeListNode this[int index] => m_nodes[index];

        /// <inheritdoc />
        public IEnumerator<TreeListNode> GetEnumerator() => m_nodes.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => m_nodes.GetEnumerator();
    }
}

namespace DevExpress.XtraTreeList.Nodes
{
    /// <summary>A node of a tree: values by column, children, check state and images.</summary>
    public class TreeListNode
    {
        private bool m_expanded;
        private CheckState m_checkState;

        internal TreeListNode(int id, TreeList treeList)
        {
            Id = id;
            TreeList = treeList;
            Nodes = new TreeListNodes(treeList, this);
        }

        /// <summary>The id.</summary>
        public int Id { get; private set; }
        /// <summary>The tree.</summary>
        public TreeList TreeList { get; private set; }
        /// <summary>The child nodes.</summary>
        public TreeListNodes Nodes { get; private set; }
        /// <summary>The parent node.</summary>
        public TreeListNode ParentNode { get; internal set; }
        /// <summary>User data.</summary>
        public object Tag { get; set; }
        /// <summary>The image index.</summary>
        public int ImageIndex { get; set; } = -1;
        /// <summary>The image index when focused.</summary>
        public int SelectImageIndex { get; set; } = -1;
        /// <summary>The state image index.</summary>
        public int StateImageIndex { get; set; } = -1;
        /// <summary>Whether the node shows (the filter hides it).</summary>
        public bool Visible { get; set; } = true;
        /// <summary>The values of an unbound node, by column index.</summary>
        internal object[] Values { get; set; } = new object[0];
        /// <summary>The row of a bound node.</summary>
        internal object DataRow { get; set; }
        /// <summary>The level (0 for root nodes).</summary>
        public int Level => ParentNode == null ? 0 : ParentNode.Level + 1;
        /// <summary>Whether the node has children.</summary>
        public bool HasChildren => Nodes.Count > 0;
        /// <summary>The children (same as Nodes).</summary>
        public TreeListNodes ChildNodes => Nodes;
        /// <summary>Whether the node is focused.</summary>
        public bool Focused => TreeList?.FocusedNode == this;
        /// <summary>Whether the node is selected.</summary>
        public bool Selected => TreeList != null && TreeList.Selection.Contains(this);
        /// <summary>The first child.</summary>
        public TreeListNode FirstNode => Nodes.FirstNode;
        /// <summary>The root node of the branch.</summary>
        public TreeListNode RootNode => ParentNode == null ? this : ParentNode.RootNode;
        /// <summary>The next sibling.</summary>
        public TreeListNode NextNode
        {
            get
            {
                TreeListNodes owner = ParentNode?.Nodes ?? TreeList?.Nodes;
                int index = owner?.IndexOf(this) ?? -1;
                return index >= 0 && index + 1 < owner.Count ? owner[index + 1] : null;
            }
        }
        /// <summary>The previous sibling.</summary>
        public TreeListNode PrevNode
        {
            get
            {
                TreeListNodes owner = ParentNode?.Nodes ?? TreeList?.Nodes;
                int index = owner?.IndexOf(this) ?? -1;
                return index > 0 ? owner[index - 1] : null;
            }
        }

        /// <summary>Whether the node is open.</summary>
        public bool Expanded
        {
            get { return m_expanded; }
            set
            {
                if (m_expanded == value)
                {
                    return;
                }
                m_expanded = value;
                TreeList?.RaiseExpandChanged(this);
            }
        }

        /// <summary>Whether the node is checked.</summary>
        public bool Checked
        {
            get { return m_checkState == CheckState.Checked; }
            set { CheckState = value ? CheckState.Checked : CheckState.Unchecked; }
        }

        /// <summary>The check state.</summary>
        public CheckState CheckState
        {
            get { return m_checkState; }
            set
            {
                m_checkState = value;
                TreeList?.Invalidate();
            }
        }

        /// <summary>A value by column.</summary>
        public object this[object columnId]
        {
            get { return GetValue(columnId); }
            set { SetValue(columnId, value); }
        }

        internal void SetExpandedSilently(bool expanded) => m_expanded = expanded;

        internal void SetCheckStateSilently(CheckState state) => m_checkState = state;

        /// <summary>Opens the node.</summary>
        public void Expand() => Expanded = true;

        /// <summary>Closes the node.</summary>
        public void Collapse() => Expanded = false;

        /// <summary>Opens the node and all below it.</summary>
        public void ExpandAll()
        {
            foreach (TreeListNode child in Nodes)
            {
                child.SetExpandedSilently(true);
                child.ExpandAll();
            }
            Expanded = true;
            TreeList?.OnNodesChanged();
        }

        /// <summary>Closes the node and all below it.</summary>
        public void CollapseAll()
        {
            foreach (TreeListNode child in Nodes)
            {
                child.SetExpandedSilently(false);
                child.CollapseAll();
            }
            Expanded = false;
        }

        /// <summary>Scrolls the node into view (kept for callers).</summary>
        public void BringToFront()
        {
        }

        /// <summary>The value of a column (a column, its index or its field name).</summary>
        public object GetValue(object columnId)
        {
            TreeListColumn column = ResolveColumn(columnId);
            if (DataRow != null)
            {
                string field = column?.FieldName ?? columnId as string;
                return string.IsNullOrEmpty(field) ? null : ExpressionEvaluator.GetValue(DataRow, field);
            }
            int index = column != null ? column.AbsoluteIndex : columnId is int i ? i : -1;
            return index >= 0 && index < Values.Length ? Values[index] : null;
        }

        /// <summary>Writes the value of a column.</summary>
        public void SetValue(object columnId, object value)
        {
            TreeListColumn column = ResolveColumn(columnId);
            if (DataRow != null)
            {
                string field = column?.FieldName ?? columnId as string;
                PropertyDescriptor property = string.IsNullOrEmpty(field) ? null : TypeDescriptor.GetProperties(DataRow).Find(field, false);
                if (DataRow is System.Data.DataRowView view && field != null && view.Row.Table.Columns.Contains(field))
                {
                    view[field] = value ?? DBNull.Value;
                }
                else if (property != null && !property.IsReadOnly)
                {
                    property.SetValue(DataRow, value);
                }
                return;
            }
            int index = column != null ? column.AbsoluteIndex : columnId is int i ? i : -1;
            if (index < 0)
            {
                return;
            }
            if (index >= Values.Length)
            {
                object[] values = new object[index + 1];
                Array.Copy(Values, values, Values.Length);
                Values = values;
            }
            Values[index] = value;
            TreeList?.Invalidate();
        }

        /// <summary>The text of a column (a column, its index or its field name).</summary>
        public string GetDisplayText(object columnId)
        {
            TreeListColumn column = ResolveColumn(columnId);
            object value = GetValue(columnId);
            if (column?.ColumnEdit != null && !(column.ColumnEdit is BaseRepositoryItemCheckEdit))
            {
                return column.ColumnEdit.GetDisplayText(value);
            }
            return value == null || value is DBNull ? string.Empty : Convert.ToString(value);
        }

        /// <summary>Whether a node is below this one.</summary>
        public bool HasAsParent(TreeListNode node)
        {
            for (TreeListNode parent = ParentNode; parent != null; parent = parent.ParentNode)
            {
                if (parent == node)
                {
                    return true;
                }
            }
            return false;
        }

        private TreeListColumn ResolveColumn(object columnId)
        {
            switch (columnId)
            {
                case TreeListColumn column:
                    return column;
                case int index:
                    return TreeList != null && index >= 0 && index < TreeList.Columns.Count ? TreeList.Columns[index] : null;
                case string field:
                    return TreeList?.Columns[field];
                default:
                    return null;
            }
        }
    }

    /// <summary>The child nodes of a node or tree.</summary>
    public class TreeListNodes : IEnumerable<TreeListNode>
    {
        private readonly List<TreeListNode> m_nodes = new List<TreeListNode>();
        private readonly TreeList m_tree;
        private readonly TreeListNode m_parent;

        internal TreeListNodes(TreeList tree, TreeListNode parent)
        {
            m_tree = tree;
            m_parent = parent;
        }

        /// <summary>The number of nodes.</summary>
        public int Count => m_nodes.Count;
        /// <summary>A node by index.</summary>
        public TreeListNode this[int index] => m_nodes[index];
        /// <summary>The first node.</summary>
        public TreeListNode FirstNode => m_nodes.Count > 0 ? m_nodes[0] : null;
        /// <summary>The last node.</summary>
        public TreeListNode LastNode => m_nodes.Count > 0 ? m_nodes[m_nodes.Count - 1] : null;
        /// <summary>The parent node.</summary>
        public TreeListNode ParentNode => m_parent;
        /// <summary>The tree.</summary>
        public TreeList TreeList => m_tree;

        /// <summary>Adds a node with values.</summary>
        public TreeListNode Add(object nodeData) => m_tree.AppendNode(nodeData, m_parent);

        /// <summary>Adds a node with values.</summary>
        public TreeListNode Add(params object[] nodeData) => m_tree.AppendNode(nodeData, m_parent);

        /// <summary>The position of a node.</summary>
        public int IndexOf(TreeListNode node) => m_nodes.IndexOf(node);

        /// <summary>Whether a node is here.</summary>
        public bool Contains(TreeListNode node) => m_nodes.Contains(node);

        /// <summary>Removes a node.</summary>
        public void Remove(TreeListNode node) => m_tree.DeleteNode(node);

        /// <summary>Removes all nodes.</summary>
        public void Clear()
        {
            m_nodes.Clear();
            m_tree.OnNodesChanged();
        }

        internal void AddNode(TreeListNode node)
        {
            node.ParentNode = m_parent;
            m_nodes.Add(node);
            m_tree.OnNodesChanged();
        }

        internal void RemoveNode(TreeListNode node) => m_nodes.Remove(node);

        internal void ClearNodes() => m_nodes.Clear();

        /// <inheritdoc />
        public IEnumerator<TreeListNode> GetEnumerator() => m_nodes.ToList().GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
}

namespace DevExpress.XtraTreeList.Columns
{
    /// <summary>Options of a tree column.</summary>
    public class TreeListOptionsColumn
    {
        /// <summary>Whether cells can be edited.</summary>
        public bool AllowEdit { get; set; } = true;
        /// <summary>Whether the column can be moved (kept as given).</summary>
        public bool AllowMove { get; set; } = true;
        /// <summary>Whether the column can be sized (kept as given).</summary>
        public bool AllowSize { get; set; } = true;
        /// <summary>Whether the column can be sorted (kept as given).</summary>
        public bool AllowSort { get; set; } = true;
        /// <summary>Whether cells can be focused (kept as given).</summary>
        public bool AllowFocus { get; set; } = true;
        /// <summary>Whether cells are read-only.</summary>
        public bool ReadOnly { get; set; }
        /// <summary>Whether the width is fixed.</summary>
        public bool FixedWidth { get; set; }
        /// <summary>Whether the caption shows.</summary>
        public bool ShowCaption { get; set; } = true;
        /// <summary>Whether the column shows in the customization form (kept as given).</summary>
        public bool ShowInCustomizationForm { get; set; } = true;
    }

    /// <summary>A column of a tree.</summary>
    public class TreeListColumn
    {
        private bool m_visible;
        private int m_visibleIndex = -1;
        private RepositoryItem m_defaultEdit;

        /// <summary>The tree.</summary>
        public TreeList TreeList { get; internal set; }
        /// <summary>The caption.</summary>
        public string Caption { get; set; }
        /// <summary>The field.</summary>
        public string FieldName { get; set; } = string.Empty;
        /// <summary>The name.</summary>
        public string Name { get; set; }
        /// <summary>The width.</summary>
        public int Width { get; set; } = 75;
        /// <summary>Minimum width.</summary>
        public int MinWidth { get; set; } = 20;
        /// <summary>The width on screen.</summary>
        public int VisibleWidth { get; internal set; }
        /// <summary>The editor of the cells.</summary>
        public RepositoryItem ColumnEdit { get; set; }
        /// <summary>The editor in use.</summary>
        public RepositoryItem RealColumnEdit => ColumnEdit ?? (m_defaultEdit ?? (m_defaultEdit = new RepositoryItemTextEdit()));
        /// <summary>Options.</summary>
        public TreeListOptionsColumn OptionsColumn { get; } = new TreeListOptionsColumn();
        /// <summary>Appearance of the cells.</summary>
        public AppearanceObject AppearanceCell { get; } = new AppearanceObject();
        /// <summary>Appearance of the header.</summary>
        public AppearanceObject AppearanceHeader { get; } = new AppearanceObject();
        /// <summary>Format of the values.</summary>
        public FormatInfo Format { get; } = new FormatInfo();
        /// <summary>User data.</summary>
        public object Tag { get; set; }
        /// <summary>Sort order (kept as given).</summary>
        public DevExpress.Data.ColumnSortOrder SortOrder { get; set; }
        /// <summary>The position among all columns.</summary>
        public int AbsoluteIndex => TreeList?.Columns.IndexOf(this) ?? -1;

        /// <summary>Whether the column shows.</summary>
        public bool Visible
        {
            get { return m_visible; }
            set
            {
                m_visible = value;
                if (value && m_visibleIndex < 0)
                {
                    m_visibleIndex = TreeList == null ? 0 : TreeList.Columns.Max(c => c.m_visibleIndex) + 1;
                }
                else if (!value)
                {
                    m_visibleIndex = -1;
                }
                TreeList?.Invalidate();
            }
        }

        /// <summary>The position among the shown columns (-1: hidden).</summary>
        public int VisibleIndex
        {
            get { return m_visibleIndex; }
            set { m_visibleIndex = value; m_visible = value >= 0; TreeList?.Invalidate(); }
        }

        /// <summary>The caption as shown.</summary>
        public string GetCaption() => Caption ?? FieldName ?? string.Empty;

        /// <summary>Fits the width to the contents.</summary>
        public void BestFit()
        {
            if (TreeList == null)
            {
                return;
            }
            Font font = TreeList.Font;
            int width = TextRenderer.MeasureText(GetCaption(), font).Width + 12;
            foreach (TreeListNode node in TreeList.VisibleNodes())
            {
                int extra = AbsoluteIndex == TreeList.VisibleColumns().FirstOrDefault()?.AbsoluteIndex ? (node.Level + 2) * TreeList.TreeLevelWidth + 20 : 0;
                width = Math.Max(width, TextRenderer.MeasureText(node.GetDisplayText(this), font).Width + 10 + extra);
            }
            Width = Math.Max(MinWidth, width);
        }

        /// <summary>The width that fits the contents.</summary>
        public int GetBestWidth()
        {
            int old = Width;
            BestFit();
            int best = Width;
            Width = old;
            return best;
        }

        /// <inheritdoc />
        public override string ToString() => GetCaption();
    }

    /// <summary>The columns of a tree.</summary>
    public class TreeListColumnCollection : IEnumerable<TreeListColumn>
    {
        private readonly List<TreeListColumn> m_columns = new List<TreeListColumn>();
        private readonly TreeList m_tree;

        internal TreeListColumnCollection(TreeList tree)
        {
            m_tree = tree;
        }

        /// <summary>The number of columns.</summary>
        public int Count => m_columns.Count;
        /// <summary>A column by index.</summary>
        public TreeListColumn this[int index] => m_columns[index];
        /// <summary>A column by field name.</summary>
        public TreeListColumn this[string fieldName] => ColumnByFieldName(fieldName);

        /// <summary>Adds a new column.</summary>
        public TreeListColumn Add()
        {
            TreeListColumn column = new TreeListColumn();
            Add(column);
            return column;
        }

        /// <summary>Adds a column (a column already here stays once).</summary>
        public void Add(TreeListColumn column)
        {
            if (m_columns.Contains(column))
            {
                return;
            }
            column.TreeList = m_tree;
            m_columns.Add(column);
            m_tree.Invalidate();
        }

        /// <summary>Adds columns.</summary>
        public void AddRange(TreeListColumn[] columns)
        {
            foreach (TreeListColumn column in columns)
            {
                Add(column);
            }
        }

        /// <summary>Adds a shown column of a field.</summary>
        public TreeListColumn AddVisible(string fieldName)
        {
            TreeListColumn column = Add();
            column.FieldName = fieldName;
            column.Visible = true;
            return column;
        }

        /// <summary>Adds a shown column of a field with a caption.</summary>
        public TreeListColumn AddVisible(string fieldName, string caption)
        {
            TreeListColumn column = AddVisible(fieldName);
            column.Caption = caption;
            return column;
        }

        /// <summary>Removes a column.</summary>
        public void Remove(TreeListColumn column)
        {
            m_columns.Remove(column);
            m_tree.Invalidate();
        }

        /// <summary>Removes all columns.</summary>
        public void Clear()
        {
            m_columns.Clear();
            m_tree.Invalidate();
        }

        /// <summary>The position of a column.</summary>
        public int IndexOf(TreeListColumn column) => m_columns.IndexOf(column);

        /// <summary>The column of a field.</summary>
        public TreeListColumn ColumnByFieldName(string fieldName) => m_columns.FirstOrDefault(c => c.FieldName == fieldName);

        /// <summary>The column of a name.</summary>
        public TreeListColumn ColumnByName(string name) => m_columns.FirstOrDefault(c => c.Name == name);

        /// <inheritdoc />
        public IEnumerator<TreeListColumn> GetEnumerator() => m_columns.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => m_columns.GetEnumerator();
    }
}

namespace DevExpress.XtraTreeList.ViewInfo
{
    /// <summary>The layout of a row of a tree.</summary>
    public class RowInfo
    {
        /// <summary>The node.</summary>
        public TreeListNode Node { get; internal set; }
        /// <summary>The bounds.</summary>
        public Rectangle Bounds { get; internal set; }
        /// <summary>Bounds of the expand button.</summary>
        public Rectangle ButtonBounds { get; internal set; }
        /// <summary>Bounds of the check box.</summary>
        public Rectangle CheckBounds { get; internal set; }
        /// <summary>Bounds of the node image.</summary>
        public Rectangle SelectImageBounds { get; set; }
        /// <summary>The preview text.</summary>
        public string PreviewText { get; internal set; }
        /// <summary>Where the cells start.</summary>
        internal int IndentRight { get; set; }
    }

    /// <summary>Sizes of the tree's elements.</summary>
    public class TreeListResourceInfo
    {
        /// <summary>The size of a node image (empty when there are no images).</summary>
        public Size SelectImageSize { get; internal set; }
    }

    /// <summary>Calculates the layout of a tree's rows.</summary>
    public class TreeListViewInfo
    {
        /// <summary>Creates the calculator of a tree.</summary>
        public TreeListViewInfo(TreeList treeList)
        {
            TreeList = treeList;
        }

        /// <summary>The tree.</summary>
        public TreeList TreeList { get; private set; }

        /// <summary>Sizes of the elements.</summary>
        protected TreeListResourceInfo RC
        {
            get
            {
                object images = TreeList.SelectImageList;
                if (images is ImageCollection collection)
                {
                    images = collection.ImageList;
                }
                return new TreeListResourceInfo { SelectImageSize = images is ImageList list ? list.ImageSize : Size.Empty };
            }
        }

        /// <summary>Places the node image of a row after its indent.</summary>
        protected internal virtual void CalcSelectImageBounds(RowInfo rInfo, Rectangle indentBounds)
        {
            Size size = RC.SelectImageSize;
            if (size.IsEmpty)
            {
                rInfo.SelectImageBounds = Rectangle.Empty;
                return;
            }
            rInfo.SelectImageBounds = new Rectangle(indentBounds.X + 1, indentBounds.Y + (indentBounds.Height - size.Height) / 2, size.Width, size.Height);
        }
    }

    /// <summary>A tool tip of a tree cell.</summary>
    public class TreeListCellToolTipInfo
    {
        /// <summary>Creates the info.</summary>
        public TreeListCellToolTipInfo(TreeListNode node, TreeListColumn column, object obj)
        {
            Node = node;
            Column = column;
            Object = obj;
        }

        /// <summary>The node.</summary>
        public TreeListNode Node { get; private set; }
        /// <summary>The column.</summary>
        public TreeListColumn Column { get; private set; }
        /// <summary>Extra data.</summary>
        public object Object { get; private set; }

        /// <inheritdoc />
        public override bool Equals(object obj) => obj is TreeListCellToolTipInfo other && other.Node == Node && other.Column == Column;

        /// <inheritdoc />
        public override int GetHashCode() => (Node?.Id ?? 0) * 31 + (Column?.AbsoluteIndex ?? 0);
    }
}

namespace DevExpress.XtraTreeList.Editors
{
    /// <summary>Placeholder of the tree editors namespace (named by a using).</summary>
    internal static class TreeListEditorsNamespace
    {
    }
}
