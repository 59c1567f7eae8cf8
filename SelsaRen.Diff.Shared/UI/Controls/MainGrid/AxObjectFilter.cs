/*
 * Lets the user pick which SQL object types take part in a comparison and attach a filter
 * condition to each type. The choices live in objectTypes, an ObjectFilterItemCollection. A status
 * grid is bound to its StatusItems, and SetupTree rebuilds the tree tvObjects from it in one of
 * three group modes chosen by the check buttons. Tree checks, grid edits, filter edits, imports
 * and clears all pass through OnChangeData, which raises ChangeData and marks the filter dirty.
 * Conditions are edited in FilterEditorForm, and CorrectFilterText turns them into readable text
 * that nodeFilterItemList holds for the node preview rows. Nodes, items and preview entries are
 * linked only by display text, through GetItem.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Windows.Forms;

using DevExpress.XtraEditors;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraGrid;
using DevExpress.XtraEditors.ViewInfo;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraLayout;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;

using SelsaRen.Diff.Shared.Engine;
using SelsaRen.Common.Scripting;
using SelsaRen.Diff.Shared.UI.Controls.Compare;
using SelsaRen.Diff.Shared.UI.Forms;
using SelsaRen.Diff.Shared.Engine.Options;
using SelsaRen.Common.ReactiveTelemetry;
using SelsaRen.Diff.Shared.UI.Options;
using SelsaRen.Diff.Shared.Properties;

namespace SelsaRen.Diff.Shared.UI.Controls.MainGrid
{
    /// <summary>
    /// Derived classes change behaviour through the virtual hooks: InitializeUI, InitializeEvents,
    /// CancelShowingEditor, ShowNodeCellButton, SetupTree, FillGrid, DoExport, DoImport,
    /// ExportObjectTypes, ImportObjectTypes and ClearFilter.
    /// </summary>
    public class AxObjectFilter : XtraUserControl
    {
        /// <summary>
        /// Holds the check states and filter conditions. The grid and tree are views rebuilt from
        /// it and never the other way round, except through TvObjects_TreeviewCheckChanged.
        /// </summary>
        private ObjectFilterItemCollection objectTypes = new ObjectFilterItemCollection();
        public ObjectFilterItemCollection ObjectTypes 
        { 
            get { return objectTypes; } 
        }
        /// <summary>
        /// Text of the single root node. GetItem maps this text, and "All", to AllObjectsItem.
        /// </summary>
        public const string MAIN_CATEGORY_NAME = "All objects";
        /// <summary>
        /// Inside this class the bare name NO_GROUPING means this string, not the enum member.
        /// SetupTree uses it as the text of the one group node in flat mode.
        /// </summary>
        public const string NO_GROUPING = "SQL objects";
        /// <summary>
        /// GetGroupModeDelegate derives this value from the three check buttons. SetupTree uses it
        /// to choose which level-1 group nodes to build.
        /// </summary>
        public enum ObjectFilterGroupMode
        {
            NO_GROUPING,
            OBJECT,
            TYPE
        }
        /// <summary>
        /// Within this class it is only reset, by ClearFilter.
        /// </summary>
        public string m_filterExpression = String.Empty;

        /// <summary>
        /// Created by InitializeUI before InitializeComponent lays it out. Handlers are attached in
        /// the constructor, so a tree assigned later through the TreeView property does not receive
        /// them.
        /// </summary>
        protected axTreeView tvObjects;
        /// <summary>
        /// Editor for the tree's only column. HideTextEditor leaves just the glyph button, and its
        /// click opens EditFilter for the focused node's item.
        /// </summary>
        public RepositoryItemButtonEdit riButton = new RepositoryItemButtonEdit();
        /// <summary>
        /// Added to the status grid's repository in the constructor and used as the editor of the
        /// Check column.
        /// </summary>
        private RepositoryItemCheckEdit riCheckEdit;

        /// <summary>
        /// Set by OnChangeData and cleared only after a successful export or import. DoImport
        /// offers a save while it is set.
        /// </summary>
        protected bool m_IsDirty = false;
        private bool IgnoreChanges = false;

        private bool showStatus = true;
        public bool ShowStatus
        {
            get { return showStatus; }
            set { showStatus = value; }
        }
        /// <summary>
        /// Shared by import and export. Each one moves it to the folder of the file last chosen.
        /// </summary>
        protected string exportPath = SelsaRen.Diff.Shared.Engine.Options.Options.GetDefaultWorkingDirectory();
        /// <summary>
        /// Null until OnLoad builds it, so every use before load must allow for null, as
        /// ClearFilter and GetPreviewText do with ?. operators.
        /// </summary>
        private List<NodeFilterItem> nodeFilterItemList;

        private System.ComponentModel.IContainer components = null;
        private LayoutControl layoutControl2;
        private CheckButton mbNoGrouping;
        private CheckButton mbGroupByType;
        private CheckButton mbGroupByObject;
        private LayoutControlGroup layoutControlGroup2;
        private LayoutControlItem layoutControlItem4;
        private LayoutControlItem layoutControlItem5;
        private LayoutControlItem layoutControlItem6;
        private EmptySpaceItem emptySpaceItem2;
        public GridControl gridStatus;
        public GridView gvStatus;
        public GridColumn gcCheckStatus;
        private GridColumn gcTypeStatus;
        private TableLayoutPanel tlpFilterButtonsContainer;
        private MetroButton mbtOpenFilter;
        private MetroButton mbtSaveFilter;
        private MetroButton mbtClearFilter;

        /// <summary>
        /// Raised by OnChangeData after a tree check change, a grid edit, a confirmed filter edit,
        /// an import or a clear.
        /// </summary>
        public event EventHandler ChangeData;

        public AxObjectFilter()
        {
            InitializeUI();
            // InitializeUI must run first: InitializeComponent configures tvObjects and adds it to
            // Controls, so it would fail on null.
            InitializeComponent();
            // Images for tree leaves come from ImageList16, indexed by
            // DiffGridHelper.GetImageIndex in SetupTree.
            tvObjects.TreeView.SelectImageList = ImageHelper.Instance.ImageList16;
            tvObjects.TreeView.OptionsView.ShowButtons = true;
            tvObjects.TreeView.OptionsView.ShowRoot = true;
            // Added to the grid's own repository so the editor belongs to gridStatus. The
            // constructor then binds it to gcCheckStatus.
            riCheckEdit = gvStatus.GridControl.RepositoryItems.Add("CheckEdit") as RepositoryItemCheckEdit;
            gcCheckStatus.ColumnEdit = riCheckEdit;
            tvObjects.TreeView.OptionsBehavior.Editable = true;
            // The column must be editable or riButton never shows. CancelShowingEditor then vetoes
            // the editor node by node.
            tvObjects.TreeView.Columns[0].OptionsColumn.AllowEdit = true;
            riButton.ButtonsStyle = BorderStyles.Default;
            // Glyph kind shows the FILTER_EDIT image in place of the default ellipsis button.
            riButton.Buttons[0].Kind = ButtonPredefines.Glyph;
            riButton.Buttons[0].Image = ImageHelper.Instance[ImageHelper.Png16.FILTER_EDIT];
            riButton.TextEditStyle = TextEditStyles.HideTextEditor;
            tvObjects.TreeView.Columns[0].ColumnEdit = riButton;
            tvObjects.TreeView.ShowingEditor += TreeView_ShowingEditor;
            tvObjects.TreeView.CustomNodeCellEdit += TreeView_CustomNodeCellEdit;
            tvObjects.TreeView.CustomDrawNodeCheckBox += TreeView_CustomDrawNodeCheckBox;
            // Grid check edits reach ChangeData through CellValueChanged.
            gvStatus.CellValueChanged += CellValueChanged;
            // Expand and collapse are saved to GuiOptions so SetNodeCollapsedState can restore
            // them after each rebuild.
            tvObjects.AfterNodeCollapse += TvObjects_AfterNodeCollapse;
            tvObjects.AfterNodeExpand += TvObjects_AfterNodeExpand;
            riCheckEdit.EditValueChanged += RiCheckEdit_EditValueChanged;
            tvObjects.TreeView.CustomDrawNodePreview += tvObjects_CustomDrawNodePreview;
            // Virtual; derived classes may replace these handlers. Handlers that are always needed
            // are attached above.
            InitializeEvents();
        }

        /// <summary>
        /// Hides all three grouping buttons together. The tree keeps the last group mode set, which
        /// OnLoad makes TYPE.
        /// </summary>
        protected void HideGroupingButtons()
        {
            layoutControl2.Visible = false;
        }

        /// <summary>
        /// Lets a caller make the tree build its internal state before the control is first shown.
        /// </summary>
        public void ForceInitialize()
        {
            tvObjects.TreeView.ForceInitialize();
        }

        private void TvObjects_AfterNodeExpand(object sender, NodeEventArgs e)
        {
            string nodeName = e.Node.GetDisplayText(0);
            // Collapsed nodes are kept by display text, so two nodes with the same text share one
            // state.
            if (GuiOptions.Instance.CollapsedObjectFilterNodes.Contains(nodeName))
            {
                GuiOptions.Instance.CollapsedObjectFilterNodes.Remove(nodeName);
            }
        }

        /// <summary>
        /// The Contains check keeps each name in the saved list at most once.
        /// </summary>
        private void TvObjects_AfterNodeCollapse(object sender, NodeEventArgs e)
        {
            string nodeName = e.Node.GetDisplayText(0);
            if (!GuiOptions.Instance.CollapsedObjectFilterNodes.Contains(nodeName))
            {
                GuiOptions.Instance.CollapsedObjectFilterNodes.Add(nodeName);
            }
        }

        void tvObjects_CustomDrawNodePreview(object sender, DevExpress.XtraTreeList.CustomDrawNodePreviewEventArgs e)
        {
            // Last match wins. This runs after GetPreviewText and overwrites its text for the same
            // node.
            foreach (NodeFilterItem item in nodeFilterItemList)
            {
                // Compared by display text, so an entry still matches after SetupTree has replaced
                // its node object.
                if (item.TypeName == e.Node.GetDisplayText(0))
                {
                    e.PreviewText = item.FilterText;
                }
            }
        }

        /// <summary>
        /// Runs before InitializeComponent and before any field initialiser of a derived class has
        /// a chance to be used. An override must assign tvObjects, or InitializeComponent fails.
        /// </summary>
        protected virtual void InitializeUI()
        {
            tvObjects = new axTreeView();
        }

        /// <summary>
        /// An override that skips these loses the filter button, the preview text and the check
        /// sync unless it attaches its own handlers.
        /// </summary>
        protected virtual void InitializeEvents()
        {
            riButton.ButtonClick += RiButton_ButtonClick;
            tvObjects.TreeView.GetPreviewText += TreeView_GetPreviewText;
            tvObjects.TreeviewCheckChanged += TvObjects_TreeviewCheckChanged;
        }

        public axTreeView TreeView
        {
            get { return tvObjects; }
            set { tvObjects = value; }
        }

        private void TreeView_CustomDrawNodeCheckBox(object sender, CustomDrawNodeCheckBoxEventArgs e)
        {
 
        }

        /// <summary>
        /// Tree nodes are matched to items by display text. "All" or MAIN_CATEGORY_NAME gives the
        /// root item, otherwise FullTypeName must match exactly. Null means a group node or an
        /// unknown name.
        /// </summary>
        private ObjectFilterItem GetItem(string name)
        {
            // A null name matches neither literal nor any FullTypeName, so it yields null.
            if (String.Equals(name, "All") ||
                String.Equals(name, MAIN_CATEGORY_NAME))
            {
                return objectTypes.AllObjectsItem;
            }
            // Searches only the direct children of AllObjectsItem, and the first exact match wins.
            foreach (ObjectFilterItem item in objectTypes.AllObjectsItem.Items)
            {
                if (String.Equals(name, item.FullTypeName))
                {
                    return item;
                }
            }
            return null;
        }

        /// <summary>
        /// Ignores the arguments: it re-reads every node's check state into its ObjectFilterItem.
        /// Group nodes such as "Common" or "General" match no item and are skipped by GetItem.
        /// </summary>
        private void TvObjects_TreeviewCheckChanged(SqlObjClass cls, bool check, bool isCommonType, bool isOtherType)
        {
            // GetNodeList returns every node at every level. Root, group and leaf nodes are all
            // visited, and GetItem filters out the groups.
            List<TreeListNode> nodeList = tvObjects.TreeView.GetNodeList();
            foreach (TreeListNode node in nodeList)
            {
                string name = node.GetDisplayText(0);
                ObjectFilterItem o = GetItem(name);
                if (o != null) 
                {
                    // An indeterminate root still counts as checked for "All objects", so a partly
                    // checked tree does not turn the whole category off.
                    if (name == MAIN_CATEGORY_NAME && node.CheckState == CheckState.Indeterminate)
                    {
                        o.Check = true;
                    }
                    else
                    {
                        // For leaves and for a fully checked or unchecked root, the node's Checked
                        // value is copied as is.
                        o.Check = node.Checked;
                    }
                }
            }
            // Raised once per check event, after all items are updated, so listeners see a
            // consistent collection.
            OnChangeData();
        }

        private void TreeView_GetPreviewText(object sender,
            GetPreviewTextEventArgs e)
        {
            // Group nodes get no item, so the following assignment is skipped and they keep the
            // tree's default preview.
            ObjectFilterItem item = GetItem(e.Node.GetDisplayText(0));
            if (item != null)
            {
                // Matches by display text because the node objects stored in nodeFilterItemList
                // can be replaced when the tree is rebuilt.
                e.PreviewText = nodeFilterItemList?.Find(nodeFilterItem => nodeFilterItem.TypeName == e.Node.GetDisplayText(0))?.FilterText; 
            }
        }

        private void RiButton_ButtonClick(object sender,
            DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            // The button belongs to the focused cell, so the focused row's text identifies the
            // item to edit.
            var text = tvObjects.TreeView.GetFocusedRowCellDisplayText(tvObjects.TreeView.Columns[0]);
            ObjectFilterItem item = GetItem(text);
            if (item != null)
            {
               EditFilter(item);
            }
        }

        private void TreeView_ShowingEditor(object sender, CancelEventArgs e)
        {
            e.Cancel = CancelShowingEditor();
        }

        protected virtual bool CancelShowingEditor()
        {
            // Level-1 nodes are group headers ("Common", a category, or NO_GROUPING), so their
            // filter button is not shown; only the root and type leaves are editable.
            return tvObjects.TreeView.FocusedNode.Level == 1;
        }

        private void RiCheckEdit_EditValueChanged(object sender, EventArgs e)
        {
            // Commits the check at once so CellValueChanged fires on click rather than when focus
            // leaves the cell.
            this.gvStatus.PostEditor();
        }

        /// <summary>
        /// Fired after RiCheckEdit_EditValueChanged posts the editor value into the bound item.
        /// </summary>
        private void CellValueChanged(object sender, DevExpress.XtraGrid.Views.Base.CellValueChangedEventArgs e)
        {
            // IgnoreChanges is never set to true in this class, so in practice every grid edit
            // raises ChangeData.
            if (IgnoreChanges)
            {
                return;
            }
            OnChangeData();
        }

        protected override void OnLoad(EventArgs e)        
        {
            base.OnLoad(e);
            // At design time no data exists, so building the grid, tree and list is skipped.
            if (DesignMode) return;
            // построи групповую таблицу
            this.FillGrid();
            // Built only once, from the nodes that exist at load. SetupTree clears and recreates
            // nodes later, so entries keep old nodes and preview text is matched by display text,
            // not by reference.
            nodeFilterItemList = new List<NodeFilterItem>();
            foreach (TreeListNode node in tvObjects.TreeView.GetNodeList())
            {
                NodeFilterItem nodeItem = new NodeFilterItem();
                nodeItem.Node = node;
                nodeItem.TypeName = node.GetDisplayText(0);
                nodeFilterItemList.Add(nodeItem);
            }
            // Attached here, not in the constructor, so status icons are drawn only once the grid
            // has been filled.
            this.gvStatus.CustomDrawCell += this.GvStatus_CustomDrawCell;
            // GroupByType calls FillGrid again, so the tree is built twice on load; the default
            // grouping is by type.
            GroupByType();
            // Run after layout, when the button column widths are known.
            CheckInterface();
        }

        /// <summary>
        /// Every node is set explicitly, expanded unless its text is in the saved list. Expand and
        /// Collapse raise the handlers above, but they only re-add or re-remove names already in
        /// that state, so replaying leaves the saved list unchanged.
        /// </summary>
        private void SetNodeCollapsedState()
        {
            List<TreeListNode> nodeList = tvObjects.TreeView.GetNodeList();
            foreach (TreeListNode node in nodeList)
            {
                if (GuiOptions.Instance.CollapsedObjectFilterNodes.Contains(node.GetDisplayText(0)))
                {
                    node.Collapse();
                }
                else
                {
                    node.Expand();
                }
            }
        }


        /// <summary>
        /// Raised as the tree picks an editor for a cell. It is used here only to switch
        /// ShowButtonMode before the cell is drawn.
        /// </summary>
        private void TreeView_CustomNodeCellEdit(object sender, GetCustomNodeCellEditEventArgs e)
        {
            ShowNodeCellButton(e.Node);
        }

        protected virtual void ShowNodeCellButton(TreeListNode node)
        {
            // Keep this in step with CancelShowingEditor: a group header shows its button only in
            // the editor, and that editor is always cancelled.
            if (node == null || node.Level == 1)
            {
                tvObjects.TreeView.ShowButtonMode = DevExpress.XtraTreeList.ShowButtonModeEnum.ShowOnlyInEditor;
            }
            else
            {
                tvObjects.TreeView.ShowButtonMode = DevExpress.XtraTreeList.ShowButtonModeEnum.ShowForFocusedCell;
            }
        }

        /// <summary>
        /// Builds root, then group nodes, then leaves. Each leaf takes its image from its ObjType
        /// and its check state from item.Check, so the tree always reflects objectTypes, not the
        /// previous tree.
        /// </summary>
        protected virtual void SetupTree()
        {
            tvObjects.TreeView.OptionsView.ShowPreview = true;
            // BeginUpdate/BeginUnboundLoad bracket the whole rebuild so nodes are not redrawn one
            // by one; each must be matched by its End call below.
            tvObjects.TreeView.BeginUpdate();
            // Clearing drops the old node objects. Anything holding TreeListNode references, such
            // as NodeFilterItem.Node, then points at detached nodes.
            tvObjects.TreeView.Nodes.Clear();
            tvObjects.TreeView.BeginUnboundLoad();
			
			//ALL
            TreeListNode root = tvObjects.TreeView.AppendNode(new object[] { MAIN_CATEGORY_NAME }, null);
            // -1 means no image for the root and for group nodes.
            root.ImageIndex = root.SelectImageIndex = -1;
        
            //GROUP
            TreeListNode tnode;
            // Passed for image, select image and state image of the group nodes.
            int noImage = -1;
            // The buttons are read here and again in the next branch test. Each call returns the
            // mode from the same button states, since nothing changes them during the rebuild.
            if (GetGroupModeDelegate() == ObjectFilterGroupMode.NO_GROUPING)
            {
                tnode = tvObjects.TreeView.AppendNode(new[] { NO_GROUPING,  }, root.Id, noImage, noImage, noImage);

                //FULL LIST
                foreach (ObjectFilterItem item in objectTypes.AllObjectsItem.Items)
                {
                    int image = (int)DiffGridHelper.GetImageIndex(item.ObjType.Value);
                    tvObjects.TreeView.AppendNode(new object[] { item.FullTypeName }, tnode.Id, image, image, image, item.Check ? CheckState.Checked : CheckState.Unchecked);
                }
                // Group check state comes from its children; the leaves got their state from
                // item.Check when they were appended.
                tnode.CheckState = tvObjects.IsAllChecked(tnode.Nodes);
            }
            else if (GetGroupModeDelegate() == ObjectFilterGroupMode.TYPE)
            {
                //GROUP - TYPE
                string[] commonTypes = { "Common", "Other" };
                // Matches item.Version against these literal names; an item whose Version is
                // neither name appears under no group in this mode.
                foreach (string type in commonTypes)
                {
                    // Group nodes are appended without a check state. IsAllChecked sets it once
                    // their leaves exist.
                    tnode = tvObjects.TreeView.AppendNode(new[] { type }, root.Id, noImage, noImage, noImage);
                                        
                    //GROUP - TYPE - LIST
                    foreach (ObjectFilterItem item in objectTypes.AllObjectsItem.Items)
                    {
                        if (String.Equals(item.Version, type))
                        {
                            int image = (int)DiffGridHelper.GetImageIndex(item.ObjType.Value);
                            tvObjects.TreeView.AppendNode(new object[] { item.FullTypeName }, tnode.Id,
                                image, image, image, item.Check ? CheckState.Checked : CheckState.Unchecked);
                        }                        
                    }
                    tnode.CheckState = tvObjects.IsAllChecked(tnode.Nodes);
                }
            }
            else // GetGroupModeDelegate() == ObjectFilterGroupMode.OBJECT
            {
               //GROUP - TYPE
               string[] commonTypes = { ObjectFilterItemCollection.General, ObjectFilterItemCollection.Programmability, ObjectFilterItemCollection.Security, ObjectFilterItemCollection.ServiceBroker, ObjectFilterItemCollection.Storage };
               // Same rule by Category: an item whose category is not listed here is not shown.
               foreach (string type in commonTypes)
               {
                    tnode = tvObjects.TreeView.AppendNode(new[] { type }, root.Id, noImage, noImage, noImage);               
                    
                    //GROUP - TYPE - LIST                    
                    foreach (ObjectFilterItem item in objectTypes.AllObjectsItem.Items)
                    {
                        if (String.Equals(item.Category, type))
                        {
                            int image = (int)DiffGridHelper.GetImageIndex(item.ObjType.Value);
                            tvObjects.TreeView.AppendNode(new object[] { item.FullTypeName }, tnode.Id,
                                image, image, image, item.Check ? CheckState.Checked : CheckState.Unchecked);
                        }
                    }
                    tnode.CheckState = tvObjects.IsAllChecked(tnode.Nodes);
                }
            }
            // Set last, after every group has its state, so the root can reflect the groups.
            root.CheckState = tvObjects.IsAllChecked(root.Nodes);
            // EndUpdate comes before EndUnboundLoad, reversing the Begin order, so each pair is
            // still closed before the Refresh and the collapse replay.
            tvObjects.TreeView.EndUpdate();
            tvObjects.TreeView.EndUnboundLoad();
            tvObjects.Refresh();
            // Must run after EndUnboundLoad, when the nodes exist; it replays the collapsed state
            // saved by display name in GuiOptions.
            SetNodeCollapsedState();
        }

        /// <summary>
        /// Only the Type column is decorated. The check column draws with its default editor.
        /// </summary>
        void GvStatus_CustomDrawCell(object sender, RowCellCustomDrawEventArgs e)
        {
            if (e.Column == this.gcTypeStatus)
            {
                // CalcViewInfo is needed after changing ContextImage, or the cell keeps its old
                // layout and the icon is not drawn.
                var view = e.Cell as GridCellInfo;
                // Cells whose view info is not a text edit keep their default drawing.
                var container = view.ViewInfo as TextEditViewInfo;
                if (container == null)
                {
                    return;
                }
                // Any value other than the three named statuses gets the "equal" icon.
                if (e.CellValue.ToString() == "Different")
                {
                    // Each branch sets an icon and recalculates. For example a cell holding
                    // "Missing" shows the QUESTION image, and "Unknown" falls through to
                    // DIFF_EQUAL.
                    container.ContextImage = ImageHelper.Instance[ImageHelper.Png16.DIFF_NO_EQUAL];
                    container.CalcViewInfo();
                }
                else if (e.CellValue.ToString() == "Missing")
                {
                    container.ContextImage = ImageHelper.Instance[ImageHelper.Png16.QUESTION];
                    container.CalcViewInfo();
                }
                else if (e.CellValue.ToString() == "Additional")
                {
                    container.ContextImage = ImageHelper.Instance[ImageHelper.Png16.PLUS_GREY];
                    container.CalcViewInfo();
                }
                else
                {
                    container.ContextImage = ImageHelper.Instance[ImageHelper.Png16.DIFF_EQUAL];
                    container.CalcViewInfo();
                }
            }
        }

        /// <summary>
        /// Stops at the first unchecked item. An empty ObjectItems gives true.
        /// </summary>
        private bool AreAllRowsChecked()
        {
            bool result = true;
            foreach (ObjectFilterItem of in objectTypes.ObjectItems)
            {
                if (!of.Check)
                {
                    result = false;
                    break;
                }
            }
            return result;
        }

        /// <summary>
        /// Public so code outside the control can report a change it made to ObjectTypes and mark
        /// the filter dirty.
        /// </summary>
        public void OnChangeData()
        {
            if (ChangeData != null)
                ChangeData(this, EventArgs.Empty);
            // The dirty flag is set after handlers run, so a handler still sees the previous
            // value.
            m_IsDirty = true;
        }

        /// <summary>
        /// Rebinds the grid first, then rebuilds the tree. It is called on load, on every grouping
        /// change and on clear, so overrides must keep both steps.
        /// </summary>
        public virtual void FillGrid()
        {
            gridStatus.DataSource = objectTypes.StatusItems;
            SetupTree();
        }
        
        /// <summary>
        /// Checks are tested in order, so Type wins if both group buttons are checked. With none
        /// checked, the result is NO_GROUPING.
        /// </summary>
        public ObjectFilterGroupMode GetGroupModeDelegate()
        {
            if (mbGroupByType.Checked)
            {
                return ObjectFilterGroupMode.TYPE;
            }
            else if (mbGroupByObject.Checked)
            {
                return ObjectFilterGroupMode.OBJECT;
            }
            else
            {
                return ObjectFilterGroupMode.NO_GROUPING;
            }
        }

        private void ExpandGroups()
        {
            tvObjects.TreeView.ExpandAll();
        }

        private void CollapseGroups()
        {
            tvObjects.TreeView.CollapseAll();
        }

        /// <summary>
        /// All three flags are set before FillGrid, so GetGroupModeDelegate sees exactly one
        /// checked button during the rebuild.
        /// </summary>
        private void GroupByType()
        {
            mbGroupByType.Checked = true;
            mbGroupByObject.Checked = false;
            mbNoGrouping.Checked = false;
            FillGrid();
        }

        private void GroupByObjects()
        {
            mbGroupByType.Checked = false;
            mbGroupByObject.Checked = true;
            mbNoGrouping.Checked = false;
            FillGrid();
        }

        private void ClearSort()
        {

        }

        private void GroupFlat()
        {
            mbGroupByType.Checked = false;
            mbGroupByObject.Checked = false;
            mbNoGrouping.Checked = true;
            FillGrid();
        }

        /// <summary>
        /// The dialog works on the main grid's data source and the item's current condition. Only
        /// OK changes anything, and Cancel leaves the item, the previews and the dirty flag
        /// untouched.
        /// </summary>
        private void EditFilter(ObjectFilterItem item)
        {
            using (var form = new FilterEditorForm(MainForm.Instance.Grid.GridView.DataSource, item.FilterCondition, item.FullTypeName, item.ObjType))
            {
                if (form.ShowDialog(this) == DialogResult.OK)
                {
                    // FilterCondition is set before OnChangeData so listeners see the new
                    // condition.
                    item.FilterCondition = form.FilterString;
                    // Apply is called after the condition is copied, and the form is disposed when
                    // the using block ends.
                    form.Apply();
                    OnChangeData();
                    // Every entry whose text maps to the edited item is updated. More than one
                    // node with that text would all get the same preview.
                    foreach (NodeFilterItem nodeFilterItem in nodeFilterItemList)
                    {
                        // The preview goes to the node of the edited type, which is not the
                        // focused node when the filter is edited from the grid.
                        if (GetItem(nodeFilterItem.TypeName) == item)
                        {
                            // An empty condition clears the preview, and CorrectFilterText is
                            // never called with an empty filter.
                            if (string.IsNullOrEmpty(item.FilterCondition))
                            {
                                nodeFilterItem.FilterText = string.Empty;
                            }
                            else
                            {                                
                                // Extract breaks the form's criteria into FilterItem operands,
                                // which CorrectFilterText uses to protect user values while
                                // rewriting the condition text.
                                nodeFilterItem.FilterText = CorrectFilterText(form.Extract(form.FilterCriteria), item.FilterCondition);
                            }
                        }
                    }
                    // Refreshing the tree makes GetPreviewText and CustomDrawNodePreview run again
                    // with the new FilterText.
                    tvObjects.TreeView.Refresh();
                    gvStatus.RefreshData();
                }
            }
        }

        /// <summary>
        /// Searches objectTypes.Items, not AllObjectsItem.Items, which GetItem uses.
        /// </summary>
        internal void EditFilter(SqlObjClass type)
        {
            // Stops at the first item of that type; if there is none, nothing happens.
            foreach (ObjectFilterItem item in objectTypes.Items)
            {
                if (item.ObjType == type)
                {
                    EditFilter(item);
                    return;
                }
            }
        }

        /// <summary>
        /// The telemetry click is recorded before the dialog, so a cancelled save is still counted.
        /// </summary>
        protected virtual void DoExport()
        {
            Telemetry.Instance.FeatureClick(strings.TelemetryCategoryMainForm, "Object_filter_export");
            string fileName = DialogHelp.ShowSaveFileDialog(strings.SaveFileAs,
                strings.DiffObjectsFilter, "Object filter", exportPath);

            // A cancelled dialog returns an empty or null name, and nothing is written.
            if (String.IsNullOrEmpty(fileName))
                return;

            // Remembered before writing, so the next dialog opens in this folder even if the write
            // fails.
            exportPath = System.IO.Path.GetDirectoryName(fileName);

            try
            {
                // File.Create truncates an existing file, so the export replaces it completely.
                using (System.IO.StreamWriter writer =
                    new System.IO.StreamWriter(System.IO.File.Create(fileName)))
                {
                    writer.Write(this.ExportObjectTypes());
                    // Cleared only when the write succeeds; IO and access errors are reported and
                    // leave the filter dirty.
                    m_IsDirty = false;
                }
            }
            catch (System.IO.IOException ex)
            {
                SelsaRen.Common.UI.Forms.MetroMessage.Exception(this, ex);
            }
            catch (UnauthorizedAccessException ex)
            {
                SelsaRen.Common.UI.Forms.MetroMessage.Exception(this, ex);
            }
        }

        /// <summary>
        /// Overridable so derived controls can export a different text. DoExport writes whatever
        /// string this returns.
        /// </summary>
        protected virtual string ExportObjectTypes()
        {
            return ObjectTypes.Export();
        }

        /// <summary>
        /// Loads into the current collection and raises ChangeData. DoImport then rebuilds the
        /// previews and the tree.
        /// </summary>
        public virtual void ImportObjectTypes(string fileName)
        {
            ObjectTypes.Import(fileName);
            OnChangeData();
        }

        protected virtual void DoImport()
        {
            // Unsaved changes prompt for a save first. Cancel aborts; No throws the changes away.
            // If that save is cancelled or fails, the import still goes on.
            if (m_IsDirty)
            {
               DialogResult result = SelsaRen.Common.UI.Forms.MetroMessage.Question(this, SelsaRen.Diff.Shared.Properties.GuiStrings.SaveObjectFilter,
                   System.Windows.Forms.MessageBoxButtons.YesNoCancel);
               if (result == DialogResult.Cancel)
               {
                   return;
               }
               else if (result == DialogResult.Yes)
               {
                   DoExport();
               }
            }
            // Opens in the last used folder with no default file name.
            string fileName = DialogHelp.ShowOpenFileDialog(strings.OpenFile,
                strings.DiffObjectsFilter, string.Empty, exportPath);
            if (String.IsNullOrEmpty(fileName))
                return;

            exportPath = System.IO.Path.GetDirectoryName(fileName);
            try
            {
                // ImportObjectTypes raises ChangeData and sets dirty; the flag is reset at the end
                // because freshly loaded choices count as saved.
                ImportObjectTypes(fileName);
                // The preview texts are rebuilt from the imported conditions, as EditFilter builds
                // them, so no text from before the import is left.
                foreach (NodeFilterItem nodeFilterItem in nodeFilterItemList)
                {
                    ObjectFilterItem item = GetItem(nodeFilterItem.TypeName);
                    nodeFilterItem.FilterText = string.Empty;
                    if (item != null && !string.IsNullOrEmpty(item.FilterCondition))
                    {
                        // The form is built only to parse the stored condition. It is never shown
                        // and is disposed right after.
                        using (var form = new FilterEditorForm(MainForm.Instance.Grid.GridView.DataSource, item.FilterCondition, item.FullTypeName, item.ObjType))
                        {
                            nodeFilterItem.FilterText = CorrectFilterText(form.Extract(form.FilterCriteria), item.FilterCondition);
                        }
                    }
                }
                // Rebuilt after the previews so the new nodes show both the imported check states
                // and their texts.
                SetupTree();
                gvStatus.RefreshData();
                tvObjects.TreeView.Refresh();
                m_IsDirty = false;
            }
            catch (Exception ex)
            {
                // Any failure, including one from ImportObjectTypes, is shown to the user. The
                // dirty reset that follows the import is then skipped.
                SelsaRen.Common.UI.Forms.MetroMessage.Exception(this, ex);
            }
        }

        /// <summary>
        /// Clears every check and condition by starting a new collection. Preview entries are
        /// blanked in place, not rebuilt.
        /// </summary>
        public virtual void ClearFilter()
        {
            // A new collection replaces the old one, so anyone still holding ObjectTypes keeps the
            // old object. FillGrid rebinds the grid and tree to the new one.
            objectTypes = new ObjectFilterItemCollection();
            m_filterExpression = String.Empty;
            // The ?. covers a call before OnLoad, when the list does not exist yet.
            nodeFilterItemList?.ForEach(nodeFilterItem => nodeFilterItem.FilterText = string.Empty);
            FillGrid();
            OnChangeData();
        }
        #region mbButtons
        /// <summary>
        /// The buttons only forward to the virtual methods, so derived classes change what Open,
        /// Save and Clear do by overriding those methods.
        /// </summary>
        private void mbtOpenFilter_Click(object sender, EventArgs e)
        {
            DoImport();
        }

        private void mbtSaveFilter_Click(object sender, EventArgs e)
        {
            DoExport();
        }

        private void mbtClearFilter_Click(object sender, EventArgs e)
        {
            ClearFilter();
        }

        private void mbtGroupByType_Click(object sender, EventArgs e)
        {
            GroupByType();
        }

        private void mbtGroupByObject_Click(object sender, EventArgs e)
        {
            GroupByObjects();
        }

        private void mbtNoGroup_Click(object sender, EventArgs e)
        {
            GroupFlat();
        }
        #endregion mbButtons

        /// <summary>
        /// Runs on load and on every resize. Captions and images are reset each time, and button
        /// texts are then dropped while there is no room.
        /// </summary>
        private void CheckInterface()
        {
            mbtClearFilter.Caption = "Clear";
            mbtOpenFilter.Caption = "Open";
            mbtSaveFilter.Caption = "Save";
            
            // Images set here replace the ones InitializeComponent loads from resources.
            mbtClearFilter.Image = SelsaRen.Common.UI.Icons.DeleteSmallGreen.Small();
            mbtOpenFilter.Image = SelsaRen.Common.UI.Icons.FolderIncomingSmallBlack.Small();
            mbtSaveFilter.Image = SelsaRen.Common.UI.Icons.SaveSmall.Small(SelsaRen.Common.UI.Overlays.Green); 

            // Column 4 is the 100% filler column. If it has no width, button texts are dropped one
            // at a time. Widths are read again each time, since clearing a text can shrink a
            // button.
            if (tlpFilterButtonsContainer.GetColumnWidths().Length > 4
                && tlpFilterButtonsContainer.GetColumnWidths()[4] <= 0)
            {
                // Clear loses its text first, then Save, then Open, until the filler column gets
                // some width.
                mbtClearFilter.Text = string.Empty;

                if (tlpFilterButtonsContainer.GetColumnWidths()[4] <= 0)
                {
                    mbtSaveFilter.Text = string.Empty;

                    if (tlpFilterButtonsContainer.GetColumnWidths()[4] <= 0)
                    {
                        mbtOpenFilter.Text = string.Empty;
                    }
                }
            }            
        }

        /// <summary>
        /// Each resize re-runs the width check, which can drop more button texts.
        /// </summary>
        private void AxObjectFilter_SizeChanged(object sender, EventArgs e)
        {
            CheckInterface();
        }

        /// <summary>
        /// Example with one FilterItem whose FieldValue is abc and whose ObjType is X, and the
        /// condition Contains([X], 'abc'). Pass 1 gives Contains([X], '[01]'), then [X] Contains
        /// ('[01]'). Pass 2 gives [X] Contains ('abc').
        /// </summary>
        private string CorrectFilterText(List<FilterEditorForm.FilterItem> list, string filtertext)
        {
            // Two passes are required: rewriting keywords while the literal values are still in
            // the text would also rewrite matching words inside those values.
            filtertext = CorrectFilterTextLoop(list, filtertext, false);
            return CorrectFilterTextLoop(list, filtertext, true);
        }

        /// <summary>
        /// Placeholder pairs are numbered by list position. Pass 2 must see the list in the same
        /// order as pass 1 so each placeholder gets back its own value.
        /// </summary>
        private string CorrectFilterTextLoop(List<FilterEditorForm.FilterItem> list, string filterText, bool revert)
        {
            int i = 0;
            foreach (FilterEditorForm.FilterItem item in list)
            {
                // Pass 1 (revert=false) swaps each literal operand for an indexed placeholder,
                // e.g. item 0 gives "[01]" and "[02]", so the keyword rewrites below cannot alter
                // user values; pass 2 puts them back.
                filterText = InsertOrRevertPlaceholders(item.FieldValue, item.FieldValue2, filterText, $"[{i}1]", $"[{i}2]", revert);
                // Keyword rewriting runs after each item's operands are hidden. It uses that
                // item's ObjType, so each field's operators are matched with its own name.
                if (!revert)
                {
                    filterText = CorrectFilterStrings(filterText, item.ObjType);
                }
                i++;
            }

            if (!revert)
            {
                // Runs after every per-item rewrite, so the field names inside the criteria text
                // keep their original form while they are matched.
                filterText = filterText.Replace("SourceObject", "Name")
                    .Replace("SourceSchema", "Schema");
            }
            return filterText;
        }

        /// <summary>
        /// Turns criteria syntax into wording for the preview. For example Not Contains([X], 'a')
        /// becomes [X] Does not contain ('a'), and Not Like becomes Is not like. "Between" is
        /// rewritten first, and the negated rule then looks for the already rewritten "Is between".
        /// " In " keeps its spaces so that words merely containing "In" are left alone.
        /// </summary>
        private string CorrectFilterStrings(string filterText, string objectType)
        {
            // Order matters: the negated forms ("Not Contains", "Not Like", "Not [x] In") must be
            // replaced before their plain forms, or the plain rule would leave a stray "Not" in
            // front.
            filterText = filterText.Replace("StartsWith([" + objectType + "], ", "[" + objectType + "] Begins with (")
                    .Replace("Between", "Is between")
                    .Replace("Not [" + objectType + "] Is between", "[" + objectType + "] Is not between")
                    .Replace("Not [" + objectType + "] In", "[" + objectType + "] Is none of")
                    .Replace(" In ", " Is any of ")
                    .Replace("Not IsNullOrEmpty([" + objectType + "])", "[" + objectType + "] Is not blank")
                    .Replace("IsNullOrEmpty([" + objectType + "])", "[" + objectType + "] Is blank")
                    .Replace("Not Contains([" + objectType + "], ", "[" + objectType + "] Does not contain (")
                    .Replace("Contains([" + objectType + "], ", "[" + objectType + "] Contains (")
                    .Replace("EndsWith([" + objectType + "], ", "[" + objectType + "] Ends with (")
                    .Replace("Not Like", "Is not like")
                    .Replace("Like", "Is like");
            return filterText;
        }

        /// <summary>
        /// In pass 1 each non-empty operand becomes its placeholder; in pass 2 each placeholder
        /// becomes its operand again. Replace changes every occurrence, not only the first.
        /// </summary>
        private string InsertOrRevertPlaceholders(string field1, string field2, string filterText, string placeholder1, string placeholder2, bool revert)
        {
            if (!string.IsNullOrEmpty(field1)
                && !field1.Equals("?"))
            {
                // Empty operands and "?" are skipped; with an empty string, Replace throws, and
                // "?" appears to be an unset operand.
                filterText = revert ? filterText.Replace(placeholder1, field1) : filterText.Replace(field1, placeholder1);
            }
            if (!string.IsNullOrEmpty(field2)
                && !field2.Equals("?"))
            {
                // Same rule for the item's second operand, with its own placeholder.
                filterText = revert ? filterText.Replace(placeholder2, field2) : filterText.Replace(field2, placeholder2);
            }
            return filterText;
        }

        /// <summary>
        /// Disposes the designer container when disposing. base.Dispose then disposes the child
        /// controls held in Controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Controls are added with the Fill tree first and the Top-docked panels in reverse visual
        /// order, because WinForms docks the last added control outermost. The result, from the
        /// top, is the button row, the status grid, the grouping buttons, then the tree filling the
        /// rest.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AxObjectFilter));
            this.layoutControl2 = new LayoutControl();
            this.mbNoGrouping = new CheckButton();
            this.mbGroupByType = new CheckButton();
            this.mbGroupByObject = new CheckButton();
            this.layoutControlGroup2 = new LayoutControlGroup();
            this.layoutControlItem4 = new LayoutControlItem();
            this.layoutControlItem5 = new LayoutControlItem();
            this.layoutControlItem6 = new LayoutControlItem();
            this.emptySpaceItem2 = new EmptySpaceItem();
            this.gridStatus = new GridControl();
            this.gvStatus = new GridView();
            this.gcCheckStatus = new GridColumn();
            this.gcTypeStatus = new GridColumn();
            this.tlpFilterButtonsContainer = new TableLayoutPanel();
            this.mbtOpenFilter = new MetroButton();
            this.mbtSaveFilter = new MetroButton();
            this.mbtClearFilter = new MetroButton();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl2)).BeginInit();
            this.layoutControl2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridStatus)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvStatus)).BeginInit();
            this.tlpFilterButtonsContainer.SuspendLayout();
            this.SuspendLayout();
            // 
            // layoutControl2
            // 
            this.layoutControl2.AllowCustomization = false;
            this.layoutControl2.AutoSize = true;
            this.layoutControl2.Controls.Add(this.mbNoGrouping);
            this.layoutControl2.Controls.Add(this.mbGroupByType);
            this.layoutControl2.Controls.Add(this.mbGroupByObject);
            this.layoutControl2.Dock = DockStyle.Top;
            this.layoutControl2.Location = new System.Drawing.Point(0, 145);
            this.layoutControl2.Margin = new Padding(2);
            this.layoutControl2.Name = "layoutControl2";
            this.layoutControl2.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(1504, 378, 1220, 898);
            this.layoutControl2.OptionsView.UseParentAutoScaleFactor = true;
            this.layoutControl2.Root = this.layoutControlGroup2;
            this.layoutControl2.Size = new System.Drawing.Size(574, 32);
            this.layoutControl2.TabIndex = 1;
            this.layoutControl2.Text = "layoutControl2";
            // 
            // mbNoGrouping
            // 
            this.mbNoGrouping.GroupIndex = 1;
            this.mbNoGrouping.Location = new System.Drawing.Point(243, 2);
            this.mbNoGrouping.Margin = new Padding(4, 2, 4, 2);
            this.mbNoGrouping.Name = "mbNoGrouping";
            this.mbNoGrouping.Size = new System.Drawing.Size(98, 28);
            this.mbNoGrouping.StyleController = this.layoutControl2;
            this.mbNoGrouping.TabIndex = 1;
            this.mbNoGrouping.TabStop = false;
            this.mbNoGrouping.Text = "No grouping";
            this.mbNoGrouping.Click += new EventHandler(this.mbtNoGroup_Click);
            // 
            // mbGroupByType
            // 
            this.mbGroupByType.GroupIndex = 1;
            this.mbGroupByType.Location = new System.Drawing.Point(2, 2);
            this.mbGroupByType.Margin = new Padding(4, 2, 4, 2);
            this.mbGroupByType.Name = "mbGroupByType";
            this.mbGroupByType.Size = new System.Drawing.Size(115, 28);
            this.mbGroupByType.StyleController = this.layoutControl2;
            this.mbGroupByType.TabIndex = 0;
            this.mbGroupByType.TabStop = false;
            this.mbGroupByType.Text = "Group by type";
            this.mbGroupByType.Click += new EventHandler(this.mbtGroupByType_Click);
            // 
            // mbGroupByObject
            // 
            this.mbGroupByObject.GroupIndex = 1;
            this.mbGroupByObject.Location = new System.Drawing.Point(121, 2);
            this.mbGroupByObject.Margin = new Padding(4, 2, 4, 2);
            this.mbGroupByObject.Name = "mbGroupByObject";
            this.mbGroupByObject.Size = new System.Drawing.Size(118, 28);
            this.mbGroupByObject.StyleController = this.layoutControl2;
            this.mbGroupByObject.TabIndex = 1;
            this.mbGroupByObject.TabStop = false;
            this.mbGroupByObject.Text = "Group by object";
            this.mbGroupByObject.Click += new EventHandler(this.mbtGroupByObject_Click);
            // 
            // layoutControlGroup2
            // 
            this.layoutControlGroup2.AllowCustomizeChildren = false;
            this.layoutControlGroup2.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.False;
            this.layoutControlGroup2.GroupBordersVisible = false;
            this.layoutControlGroup2.Items.AddRange(new BaseLayoutItem[] {
                this.layoutControlItem4,
                this.layoutControlItem5,
                this.layoutControlItem6,
                this.emptySpaceItem2});
            this.layoutControlGroup2.Name = "Root";
            this.layoutControlGroup2.OptionsItemText.TextToControlDistance = 5;
            this.layoutControlGroup2.Size = new System.Drawing.Size(574, 32);
            this.layoutControlGroup2.TextVisible = false;
            // 
            // layoutControlItem4
            // 
            this.layoutControlItem4.Control = this.mbGroupByObject;
            this.layoutControlItem4.Location = new System.Drawing.Point(119, 0);
            this.layoutControlItem4.MaxSize = new System.Drawing.Size(122, 32);
            this.layoutControlItem4.MinSize = new System.Drawing.Size(112, 32);
            this.layoutControlItem4.Name = "layoutControlItem1";
            this.layoutControlItem4.Size = new System.Drawing.Size(122, 32);
            this.layoutControlItem4.SizeConstraintsType = SizeConstraintsType.Custom;
            this.layoutControlItem4.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem4.TextVisible = false;
            // 
            // layoutControlItem5
            // 
            this.layoutControlItem5.Control = this.mbGroupByType;
            this.layoutControlItem5.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem5.MaxSize = new System.Drawing.Size(119, 32);
            this.layoutControlItem5.MinSize = new System.Drawing.Size(102, 32);
            this.layoutControlItem5.Name = "layoutControlItem2";
            this.layoutControlItem5.Size = new System.Drawing.Size(119, 32);
            this.layoutControlItem5.SizeConstraintsType = SizeConstraintsType.Custom;
            this.layoutControlItem5.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem5.TextVisible = false;
            // 
            // layoutControlItem6
            // 
            this.layoutControlItem6.Control = this.mbNoGrouping;
            this.layoutControlItem6.Location = new System.Drawing.Point(241, 0);
            this.layoutControlItem6.MaxSize = new System.Drawing.Size(102, 32);
            this.layoutControlItem6.MinSize = new System.Drawing.Size(89, 32);
            this.layoutControlItem6.Name = "layoutControlItem3";
            this.layoutControlItem6.Size = new System.Drawing.Size(102, 32);
            this.layoutControlItem6.SizeConstraintsType = SizeConstraintsType.Custom;
            this.layoutControlItem6.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem6.TextVisible = false;
            // 
            // emptySpaceItem2
            // 
            this.emptySpaceItem2.AllowHotTrack = false;
            this.emptySpaceItem2.Location = new System.Drawing.Point(343, 0);
            this.emptySpaceItem2.Name = "emptySpaceItem1";
            this.emptySpaceItem2.Size = new System.Drawing.Size(231, 32);
            this.emptySpaceItem2.TextSize = new System.Drawing.Size(0, 0);
            // 
            // gridStatus
            // 
            this.gridStatus.Dock = DockStyle.Top;
            this.gridStatus.EmbeddedNavigator.Margin = new Padding(2);
            this.gridStatus.Location = new System.Drawing.Point(0, 50);
            this.gridStatus.MainView = this.gvStatus;
            this.gridStatus.Margin = new Padding(2);
            this.gridStatus.Name = "gridStatus";
            this.gridStatus.Size = new System.Drawing.Size(574, 95);
            this.gridStatus.TabIndex = 2;
            this.gridStatus.ViewCollection.AddRange(new BaseView[] {
                this.gvStatus});
            // 
            // gvStatus
            // 
            this.gvStatus.Columns.AddRange(new GridColumn[] {
                this.gcCheckStatus,
                this.gcTypeStatus});
            this.gvStatus.DetailHeight = 437;
            this.gvStatus.GridControl = this.gridStatus;
            this.gvStatus.Name = "gvStatus";
            this.gvStatus.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.gvStatus.OptionsView.ShowColumnHeaders = false;
            this.gvStatus.OptionsView.ShowDetailButtons = false;
            this.gvStatus.OptionsView.ShowGroupExpandCollapseButtons = false;
            this.gvStatus.OptionsView.ShowGroupPanel = false;
            this.gvStatus.OptionsView.ShowHorizontalLines = DevExpress.Utils.DefaultBoolean.False;
            this.gvStatus.OptionsView.ShowIndicator = false;
            this.gvStatus.OptionsView.ShowVerticalLines = DevExpress.Utils.DefaultBoolean.False;
            // 
            // gcCheckStatus
            // 
            this.gcCheckStatus.FieldName = "Check";
            this.gcCheckStatus.MinWidth = 25;
            this.gcCheckStatus.Name = "gcCheckStatus";
            this.gcCheckStatus.Visible = true;
            this.gcCheckStatus.VisibleIndex = 0;
            this.gcCheckStatus.Width = 25;
            // 
            // gcTypeStatus
            // 
            this.gcTypeStatus.FieldName = "Type";
            this.gcTypeStatus.MinWidth = 25;
            this.gcTypeStatus.Name = "gcTypeStatus";
            this.gcTypeStatus.OptionsColumn.AllowEdit = false;
            this.gcTypeStatus.OptionsColumn.AllowMove = false;
            this.gcTypeStatus.OptionsColumn.ShowInCustomizationForm = false;
            this.gcTypeStatus.OptionsColumn.ShowInExpressionEditor = false;
            this.gcTypeStatus.Visible = true;
            this.gcTypeStatus.VisibleIndex = 1;
            this.gcTypeStatus.Width = 741;
            // 
            // tvObjects
            // 
            this.tvObjects.Dock = DockStyle.Fill;
            this.tvObjects.Location = new System.Drawing.Point(0, 177);
            this.tvObjects.Margin = new Padding(4, 2, 4, 2);
            this.tvObjects.Name = "tvObjects";
            this.tvObjects.Size = new System.Drawing.Size(574, 409);
            this.tvObjects.TabIndex = 3;
            // 
            // tlpFilterButtonsContainer
            // 
            this.tlpFilterButtonsContainer.AutoSize = true;
            this.tlpFilterButtonsContainer.ColumnCount = 5;
            this.tlpFilterButtonsContainer.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 0F));
            this.tlpFilterButtonsContainer.ColumnStyles.Add(new ColumnStyle());
            this.tlpFilterButtonsContainer.ColumnStyles.Add(new ColumnStyle());
            this.tlpFilterButtonsContainer.ColumnStyles.Add(new ColumnStyle());
            this.tlpFilterButtonsContainer.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.tlpFilterButtonsContainer.Controls.Add(this.mbtOpenFilter, 1, 0);
            this.tlpFilterButtonsContainer.Controls.Add(this.mbtSaveFilter, 2, 0);
            this.tlpFilterButtonsContainer.Controls.Add(this.mbtClearFilter, 3, 0);
            this.tlpFilterButtonsContainer.Dock = DockStyle.Top;
            this.tlpFilterButtonsContainer.Location = new System.Drawing.Point(0, 0);
            this.tlpFilterButtonsContainer.Margin = new Padding(0);
            this.tlpFilterButtonsContainer.Name = "tlpFilterButtonsContainer";
            this.tlpFilterButtonsContainer.RowCount = 1;
            this.tlpFilterButtonsContainer.RowStyles.Add(new RowStyle());
            this.tlpFilterButtonsContainer.Size = new System.Drawing.Size(574, 50);
            this.tlpFilterButtonsContainer.TabIndex = 9;
            // 
            // mbtOpenFilter
            // 
            this.mbtOpenFilter.AutoSize = true;
            this.mbtOpenFilter.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.mbtOpenFilter.Caption = "Open";
            this.mbtOpenFilter.Checked = false;
            this.mbtOpenFilter.Image = ((System.Drawing.Image)(resources.GetObject("mbtOpenFilter.Image")));
            this.mbtOpenFilter.Location = new System.Drawing.Point(5, 4);
            this.mbtOpenFilter.Margin = new Padding(5, 4, 5, 4);
            this.mbtOpenFilter.Name = "mbtOpenFilter";
            this.mbtOpenFilter.Size = new System.Drawing.Size(75, 42);
            this.mbtOpenFilter.TabIndex = 4;
            this.mbtOpenFilter.Click += new EventHandler(this.mbtOpenFilter_Click);
            // 
            // mbtSaveFilter
            // 
            this.mbtSaveFilter.AutoSize = true;
            this.mbtSaveFilter.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.mbtSaveFilter.Caption = "Save";
            this.mbtSaveFilter.Checked = false;
            this.mbtSaveFilter.Image = ((System.Drawing.Image)(resources.GetObject("mbtSaveFilter.Image")));
            this.mbtSaveFilter.Location = new System.Drawing.Point(90, 4);
            this.mbtSaveFilter.Margin = new Padding(5, 4, 5, 4);
            this.mbtSaveFilter.Name = "mbtSaveFilter";
            this.mbtSaveFilter.Size = new System.Drawing.Size(74, 42);
            this.mbtSaveFilter.TabIndex = 5;
            this.mbtSaveFilter.Click += new EventHandler(this.mbtSaveFilter_Click);
            // 
            // mbtClearFilter
            // 
            this.mbtClearFilter.AutoSize = true;
            this.mbtClearFilter.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.mbtClearFilter.Caption = "Clear";
            this.mbtClearFilter.Checked = false;
            this.mbtClearFilter.Image = ((System.Drawing.Image)(resources.GetObject("mbtClearFilter.Image")));
            this.mbtClearFilter.Location = new System.Drawing.Point(174, 4);
            this.mbtClearFilter.Margin = new Padding(5, 4, 5, 4);
            this.mbtClearFilter.Name = "mbtClearFilter";
            this.mbtClearFilter.Size = new System.Drawing.Size(75, 42);
            this.mbtClearFilter.TabIndex = 6;
            this.mbtClearFilter.Click += new EventHandler(this.mbtClearFilter_Click);
            // 
            // AxObjectFilter
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(120F, 120F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.Controls.Add(this.tvObjects);
            this.Controls.Add(this.layoutControl2);
            this.Controls.Add(this.gridStatus);
            this.Controls.Add(this.tlpFilterButtonsContainer);
            this.Margin = new Padding(2);
            this.Name = "AxObjectFilter";
            this.Size = new System.Drawing.Size(574, 586);
            this.SizeChanged += new EventHandler(this.AxObjectFilter_SizeChanged);
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl2)).EndInit();
            this.layoutControl2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridStatus)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvStatus)).EndInit();
            this.tlpFilterButtonsContainer.ResumeLayout(false);
            this.tlpFilterButtonsContainer.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Connects a tree node to the readable filter text shown in its preview row.
        /// </summary>
        private class NodeFilterItem
        {
            /// <summary>
            /// Set from the nodes that exist when OnLoad runs.
            /// </summary>
            public TreeListNode Node { get; set; }
            /// <summary>
            /// Display text at load. It is the key used with GetItem and for matching preview rows.
            /// </summary>
            public string TypeName { get; set; }
            /// <summary>
            /// Readable condition shown in the preview row, empty when the type has no condition.
            /// EditFilter and DoImport rebuild it, and ClearFilter blanks it.
            /// </summary>
            public string FilterText { get; set; }
        }
    }
}
