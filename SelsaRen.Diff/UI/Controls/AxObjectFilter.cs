/*
 * Provides a panel for choosing which SQL object types take part in a comparison and for editing a
 * filter condition for each type. One ObjectFilterItemCollection feeds two views: a grid bound to
 * its status items, and a tree that SetupTree rebuilds in one of three grouping modes picked with
 * the check buttons. Check changes made in the tree are written back to the items, and both tree
 * and grid edits are announced through ChangeData, which also marks the filter as unsaved. Save
 * writes the collection's Export text to a file, and Open imports one after offering to save
 * pending changes. Collapsed groups are remembered by caption in GuiOptions, so rebuilding the
 * tree restores them.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

using DevExpress.XtraEditors;
using DevExpress.XtraLayout;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraTreeList;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Views.Base;
using System.Collections.Generic;
using System.Resources;
using System.Drawing;
using System.Text.RegularExpressions;
using SelsaRen.Diff.Engine;
using SelsaRen.Common.Scripting;
using System.IO;
using SelsaRen.Diff.Properties;
using SelsaRen.Diff.UI.Forms;
using SelsaRen.Common.UI;
using SelsaRen.Common.UI.Forms;

namespace SelsaRen.Diff.UI.Controls
{
    /// <summary>
    /// Stacks four docked parts from the top: a button bar, the status grid, the grouping buttons,
    /// and the object tree, which fills the rest.
    /// </summary>
    internal class AxObjectFilter : DevExpress.XtraEditors.XtraUserControl
    {
        #region Constants

        /// <summary>
        /// Caption of the tree's root node; GetItem maps it, and the literal "All", to
        /// AllObjectsItem.
        /// </summary>
        public const string MAIN_CATEGORY_NAME = "All objects";

        /// <summary>
        /// Caption of the category node used when flat mode is selected.
        /// </summary>
        public const string NO_GROUPING = "SQL objects";
        #endregion

        /// <summary>
        /// Represents group modes of object filter.
        /// </summary>
        enum ObjectFilterGroupMode
        {
            /// <summary>
            /// Indicates that object types shown flat.
            /// </summary>
            NO_GROUPING,
            /// <summary>
            /// Indicates that group by object category applied.
            /// </summary>
            OBJECT,
            /// <summary>
            /// Indicates that group by version status applied.
            /// </summary>
            TYPE
        }

        /// <summary>
        /// Raised by OnChangeData after tree checks, grid cell edits, filter edits, imports and
        /// clears; handlers run before the dirty flag is set.
        /// </summary>
        public event EventHandler ChangeData;

        /// <summary>
        /// Editor for the tree's only column; with the text hidden it shows just a filter glyph
        /// whose click opens the filter editor for the focused node.
        /// </summary>
        private readonly RepositoryItemButtonEdit riButton = new RepositoryItemButtonEdit();

        /// <summary>
        /// ClearFilter replaces the instance behind this property, so a caller holding an earlier
        /// reference keeps the old collection.
        /// </summary>
        public ObjectFilterItemCollection ObjectTypes
        {
            get
            {
                return objectTypes;
            }
        }
        private ObjectFilterItemCollection objectTypes = new ObjectFilterItemCollection();

        private string m_filterExpression = string.Empty;

        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit riCheckEdit;
        /// <summary>
        /// Set by every OnChangeData call and cleared only after a successful export or import;
        /// DoImport reads it to offer a save first.
        /// </summary>
        private bool m_IsDirty;

        /// <summary>
        /// Flag used to ignore change events during internal edits.
        /// </summary>
        private bool IgnoreChanges;

        private bool showStatus = true;
        public bool ShowStatus
        {
            get { return showStatus; }
            set
            {
                showStatus = value;
            }
        }

        /// <summary>
        /// Starting folder for the open and save dialogs; each dialog that returns a file moves it
        /// to that file's directory.
        /// </summary>
        string exportPath = Engine.Options.Options.GetDefaultWorkingDirectory();

        public AxObjectFilter()
        {
            InitializeComponent();

            tvObjects.TreeView.SelectImageList = ImageHelper.Instance.ImageList16;
            tvObjects.TreeView.OptionsView.ShowButtons = true;
            tvObjects.TreeView.OptionsView.ShowRoot = true;

            // The check editor is registered in the grid's repository and bound to the Check
            // column; its EditValueChanged handler below posts each click at once.
            riCheckEdit = gvStatus.GridControl.RepositoryItems.Add("CheckEdit") as RepositoryItemCheckEdit;
            gcCheckStatus.ColumnEdit = riCheckEdit;

            // The column must be editable for riButton to appear at all; TreeView_ShowingEditor
            // then vetoes editing on group nodes.
            tvObjects.TreeView.OptionsBehavior.Editable = true;
            tvObjects.TreeView.Columns[0].OptionsColumn.AllowEdit = true;

            riButton.ButtonsStyle = DevExpress.XtraEditors.Controls.BorderStyles.Default;
            riButton.Buttons[0].Kind = DevExpress.XtraEditors.Controls.ButtonPredefines.Glyph;
            riButton.Buttons[0].Image = ImageHelper.Instance[ImageHelper.Png16.FILTER_EDIT];

            riButton.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            riButton.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(RiButton_ButtonClick);

            tvObjects.TreeView.Columns[0].ColumnEdit = riButton;

            tvObjects.TreeView.ShowingEditor += new System.ComponentModel.CancelEventHandler(TreeView_ShowingEditor);
            tvObjects.TreeView.CustomNodeCellEdit += new DevExpress.XtraTreeList.GetCustomNodeCellEditEventHandler(TreeView_CustomNodeCellEdit);
            tvObjects.TreeView.GetPreviewText += new GetPreviewTextEventHandler(TreeView_GetPreviewText);
            tvObjects.TreeView.CustomDrawNodeCheckBox += new CustomDrawNodeCheckBoxEventHandler(TreeView_CustomDrawNodeCheckBox);

            gvStatus.CellValueChanged += new DevExpress.XtraGrid.Views.Base.CellValueChangedEventHandler(CellValueChanged);

            // Raised by the tree wrapper when a node's check box changes; the handler resyncs
            // every item from the tree.
            tvObjects.TreeviewCheckChanged += TvObjects_TreeviewCheckChanged;

            tvObjects.AfterNodeCollapse += TvObjects_AfterNodeCollapse;
            tvObjects.AfterNodeExpand += TvObjects_AfterNodeExpand;

            this.riCheckEdit.EditValueChanged += RiCheckEdit_EditValueChanged;
        }

        /// <summary>
        /// Forwards to the inner tree list so its internal state exists before the control is
        /// shown.
        /// </summary>
        public void ForceInitialize()
        {
            this.tvObjects.TreeView.ForceInitialize();
        }
        /// <summary>
        /// The persisted list is keyed by display text, so expanding any node drops that caption;
        /// two nodes with the same caption share one entry.
        /// </summary>
        private void TvObjects_AfterNodeExpand(object sender, NodeEventArgs e)
        {
            string groupText = e.Node.GetDisplayText(0);
            if (GuiOptions.Instance.CollapsedObjectFilterNodes.Contains(groupText))
            {
                GuiOptions.Instance.CollapsedObjectFilterNodes.Remove(groupText);
            }
        }

        /// <summary>
        /// Adds the caption only if absent, so repeated collapses never create duplicates.
        /// </summary>
        private void TvObjects_AfterNodeCollapse(object sender, NodeEventArgs e)
        {
            string groupText = e.Node.GetDisplayText(0);
            if (!GuiOptions.Instance.CollapsedObjectFilterNodes.Contains(groupText))
            {
                GuiOptions.Instance.CollapsedObjectFilterNodes.Add(groupText);
            }
        }

        private void TreeView_CustomDrawNodeCheckBox(object sender, CustomDrawNodeCheckBoxEventArgs e)
        {
            
        }

        /// <summary>
        /// Resolves a node caption to its filter item by exact, case-sensitive comparison. "All" or
        /// the root caption yields AllObjectsItem; otherwise the first child of AllObjectsItem
        /// whose FullTypeName matches is returned. Group captions such as "Common" or a category
        /// name return null, so group nodes get no preview and no filter editor.
        /// </summary>
        ObjectFilterItem GetItem(string name)
        {
            if (string.Equals(name, "All") || string.Equals(name, AxObjectFilter.MAIN_CATEGORY_NAME))
            {
                return this.objectTypes.AllObjectsItem;
            }

            foreach (ObjectFilterItem item in this.objectTypes.AllObjectsItem.Items)
            {
                if (string.Equals(name, item.FullTypeName))
                {
                    return item;
                }
            }

            return null;
        }

        /// <summary>
        /// Ignores its arguments and copies the check state of every node into the matching item;
        /// group nodes are skipped because GetItem returns null for them. An indeterminate root
        /// counts as checked, so AllObjectsItem becomes false only when the root is fully
        /// unchecked. ChangeData is raised once after the whole pass.
        /// </summary>
        private void TvObjects_TreeviewCheckChanged(SqlObjClass cls, bool check, bool isCommonType, bool isOtherType)
        {
            List<TreeListNode> SqlObjClassNodes = this.tvObjects.TreeView.GetNodeList();

            foreach (TreeListNode nd in SqlObjClassNodes)
            {
                string name = nd.GetDisplayText(0);
                ObjectFilterItem item = this.GetItem(name);
                if (item != null)
                {
                    if (name == MAIN_CATEGORY_NAME && nd.CheckState == CheckState.Indeterminate)
                    {
                        item.Check = true;
                    }
                    else
                    {
                        item.Check = nd.Checked;
                    }
                }
            }

            OnChangeData();
        }
        /// <summary>
        /// Shows the item's filter condition as preview text under its node; ShowPreview is turned
        /// on in SetupTree.
        /// </summary>
        private void TreeView_GetPreviewText(object sender, GetPreviewTextEventArgs e)
        {
            ObjectFilterItem item = GetItem(e.Node.GetDisplayText(0));
            if (item != null)
            {
                e.PreviewText = item.FilterCondition;
            }
        }

        /// <summary>
        /// The item is looked up from the focused node's caption.
        /// </summary>
        private void RiButton_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            string fullName = this.tvObjects.TreeView.GetFocusedRowCellDisplayText(this.tvObjects.TreeView.Columns[0]);
            ObjectFilterItem item = GetItem(fullName);
            if (item != null)
            {
                EditFilter(item);
            }
        }

        private void TreeView_ShowingEditor(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Level 1 holds the group nodes under the root in every grouping mode, so only the
            // root (level 0) and the type nodes (level 2) can open the button editor.
            e.Cancel = tvObjects.TreeView.FocusedNode.Level == 1;
        }

        private void RiCheckEdit_EditValueChanged(object sender, EventArgs e)
        {
            // Posting the editor commits the check immediately, so CellValueChanged fires without
            // waiting for the cell to lose focus.
            gvStatus.PostEditor();
        }

        private void CellValueChanged(object sender, DevExpress.XtraGrid.Views.Base.CellValueChangedEventArgs e)
        {
            //do not raise events during any action modifying grid rows
            if (IgnoreChanges)
                return;

            OnChangeData();
        }

        /// <summary>
        /// Nothing is built in the designer. GroupByType calls FillGrid again, so the tree is built
        /// twice on load and the default mode is group by type. CheckInterface runs last so the
        /// button captions fit the loaded width.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            if (DesignMode)
                return;

            FillGrid();

            gvStatus.CustomDrawCell += new RowCellCustomDrawEventHandler(GvStatus_CustomDrawCell);

            GroupByType();

            CheckInterface();
        }
        /// <summary>
        /// Applies the remembered state to every node by caption; a node whose caption is not in
        /// the list is expanded, so a new tree starts fully open.
        /// </summary>
        void SetNodeCollapsedState()
        {
            List<TreeListNode> nodes = this.tvObjects.TreeView.GetNodeList();
            foreach (TreeListNode node in nodes)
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
        /// Sets the view-wide ShowButtonMode each time a cell editor is requested: a null or
        /// level-1 node shows the button only inside an editor, which ShowingEditor cancels, and
        /// any other node shows it on the focused row.
        /// </summary>
        private void TreeView_CustomNodeCellEdit(object sender, DevExpress.XtraTreeList.GetCustomNodeCellEditEventArgs e)
        {
            if (e.Node == null || e.Node.Level == 1)
            {
                tvObjects.TreeView.ShowButtonMode = DevExpress.XtraTreeList.ShowButtonModeEnum.ShowOnlyInEditor;
            }
            else
            {
                tvObjects.TreeView.ShowButtonMode = DevExpress.XtraTreeList.ShowButtonModeEnum.ShowForFocusedRow;
            }
        }

        /// <summary>
        /// Rebuilds the whole tree from objectTypes. A root node holds group nodes, and each item
        /// is appended under the group whose name equals its Version (type mode) or its Category
        /// (object mode), or under a single group in flat mode. Items that match none of the group
        /// names are not shown. Each group, and then the root, takes its check state from
        /// IsAllChecked over its children. The persisted collapse state is applied last because it
        /// needs the nodes to exist.
        /// </summary>
        void SetupTree()
        {
            this.tvObjects.TreeView.OptionsView.ShowPreview = true;

            this.tvObjects.TreeView.BeginUpdate();

            // Clearing inside BeginUpdate avoids repainting an empty tree before the new nodes
            // arrive.
            this.tvObjects.TreeView.Nodes.Clear();
            this.tvObjects.TreeView.BeginUnboundLoad();

            TreeListNode rootNode = this.tvObjects.TreeView.AppendNode(new object[] { AxObjectFilter.MAIN_CATEGORY_NAME }, null);
            
            // -1 leaves the root with no image; group nodes are appended with -1 as well.
            rootNode.ImageIndex = rootNode.SelectImageIndex = -1;

            TreeListNode catNode;
            int idx = -1;

            // The mode is read from the check buttons, so callers must set them before calling
            // this method.
            ObjectFilterGroupMode groupMode = GetGroupModeDelegate();

            if (groupMode == ObjectFilterGroupMode.NO_GROUPING)
            {
                catNode = this.tvObjects.TreeView.AppendNode(new object[] {AxObjectFilter.NO_GROUPING}, rootNode.Id, idx, idx, idx);

                foreach (ObjectFilterItem item in this.objectTypes.AllObjectsItem.Items)
                {
                    // ObjType must have a value; the enum's image index from DiffGridHelper is
                    // used for the normal, selected and state images alike.
                    int image = (int)DiffGridHelper.GetImageIndex(item.ObjType.Value);
                    this.tvObjects.TreeView.AppendNode(
                        new object[] { item.FullTypeName },
                        catNode.Id, image, image, image, item.Check ? CheckState.Checked : CheckState.Unchecked);
                }

                catNode.CheckState = this.tvObjects.IsAllChecked(catNode.Nodes);
            }

            else if (groupMode == ObjectFilterGroupMode.TYPE)
            {
                // Type mode uses two fixed groups matched against item.Version.
                foreach (string tempType in new string[] { "Common", "Other" })
                {
                    catNode = this.tvObjects.TreeView.AppendNode(new object[] {tempType}, rootNode.Id, idx, idx, idx);

                    foreach (ObjectFilterItem item in this.objectTypes.AllObjectsItem.Items)
                    {
                        if (string.Equals(item.Version, tempType))
                        {
                            int image = (int)DiffGridHelper.GetImageIndex(item.ObjType.Value);
                            this.tvObjects.TreeView.AppendNode(
                                new object[] { item.FullTypeName },
                                catNode.Id, image, image, image, item.Check ? CheckState.Checked : CheckState.Unchecked);
                        }
                    }

                    catNode.CheckState = this.tvObjects.IsAllChecked(catNode.Nodes);
                }
            }
            else
            {
                // Object mode uses the five category names defined on ObjectFilterItemCollection,
                // in this order, matched against item.Category.
                foreach (string tempCategory in new string[] { ObjectFilterItemCollection.General, ObjectFilterItemCollection.Programmability, ObjectFilterItemCollection.Security, ObjectFilterItemCollection.ServiceBroker, ObjectFilterItemCollection.Storage })
                {
                    catNode = this.tvObjects.TreeView.AppendNode(new object[] { tempCategory }, rootNode.Id, idx, idx, idx);

                    foreach (ObjectFilterItem item in this.objectTypes.AllObjectsItem.Items)
                    {
                        if (string.Equals(item.Category, tempCategory))
                        {
                            int image = (int)DiffGridHelper.GetImageIndex(item.ObjType.Value);
                            this.tvObjects.TreeView.AppendNode(
                                new object[] { item.FullTypeName },
                                catNode.Id, image, image, image, item.Check ? CheckState.Checked : CheckState.Unchecked);
                        }
                    }

                    catNode.CheckState = this.tvObjects.IsAllChecked(catNode.Nodes);
                }
            }

            // Computed after the groups, so the root's state reflects the group nodes' states.
            rootNode.CheckState = this.tvObjects.IsAllChecked(rootNode.Nodes);

            this.tvObjects.TreeView.EndUpdate();
            this.tvObjects.TreeView.EndUnboundLoad();
            this.tvObjects.Refresh();

            SetNodeCollapsedState();
        }


        /// <summary>
        /// Gives the status text column an icon chosen by its text: "Different", "Missing" and
        /// "Additional" have their own images, and any other text gets the equal image.
        /// CalcViewInfo re-measures the cell so the new image is laid out before painting.
        /// </summary>
        private void GvStatus_CustomDrawCell(object sender, RowCellCustomDrawEventArgs e)
        {
            if (e.Column == gcTypeStatus)
            {
                GridCellInfo ci = e.Cell as GridCellInfo;
                DevExpress.XtraEditors.ViewInfo.TextEditViewInfo info = ci.ViewInfo as DevExpress.XtraEditors.ViewInfo.TextEditViewInfo;
                if (info == null)
                    return;
                if (e.CellValue.ToString() == "Different")
                {
                    info.ContextImage = ImageHelper.Instance[ImageHelper.Png16.DIFF_NO_EQUAL];
                    info.CalcViewInfo();
                    return;
                }
                if (e.CellValue.ToString() == "Missing")
                {
                    info.ContextImage = ImageHelper.Instance[ImageHelper.Png16.QUESTION];
                    info.CalcViewInfo();
                    return;
                }
                if (e.CellValue.ToString() == "Additional")
                {
                    info.ContextImage = ImageHelper.Instance[ImageHelper.Png16.PLUS_GREY];
                    info.CalcViewInfo();
                    return;
                }
                info.ContextImage = ImageHelper.Instance[ImageHelper.Png16.DIFF_EQUAL];
                info.CalcViewInfo();
            }
        }

        /// <summary>
        /// Checks to see if all rows in grid are checked
        /// </summary>
        bool AreAllRowsChecked()
        {
            // An empty ObjectItems leaves this true; the loop stops at the first unchecked item.
            bool bAnyRows = true;
            foreach (ObjectFilterItem item in this.objectTypes.ObjectItems)
            {
                if (item.Check == false)
                {
                    bAnyRows = false;
                    break;
                }
            }

            //if all are checked return true
            return bAnyRows;
        }

        /// <summary>
        /// The event is raised before the dirty flag is set, so handlers still see the previous
        /// flag.
        /// </summary>
        protected void OnChangeData()
        {
            if (ChangeData != null)
            {
                ChangeData(this, EventArgs.Empty);
            }

            m_IsDirty = true;
        }

        /// <summary>
        /// Rebinds the grid and rebuilds the tree; called after grouping changes and after
        /// ClearFilter, because both views read the current objectTypes.
        /// </summary>
        public void FillGrid()
        {
            this.gridStatus.DataSource = this.objectTypes.StatusItems;
            SetupTree();
        }

        /// <summary>
        /// Type wins if both group buttons are checked; with neither checked the tree is flat.
        /// </summary>
        ObjectFilterGroupMode GetGroupModeDelegate()
        {
            if (this.mbGroupByType.Checked)
            {
                return ObjectFilterGroupMode.TYPE;
            }
            else if (this.mbGroupByObject.Checked)
            {
                return ObjectFilterGroupMode.OBJECT;
            }
            return ObjectFilterGroupMode.NO_GROUPING;
        }

        void ExpandGroups()
        {
            tvObjects.TreeView.ExpandAll();
        }

        void CollapseGroups()
        {
            tvObjects.TreeView.CollapseAll();
        }

        /// <summary>
        /// The buttons are set exclusively before FillGrid because SetupTree reads the mode from
        /// them.
        /// </summary>
        void GroupByType()
        {
            mbGroupByType.Checked = true;
            mbGroupByObject.Checked = false;
            mbNoGrouping.Checked = false;

            FillGrid();
        }

        void GroupByObjects()
        {
            mbGroupByType.Checked = false;
            mbGroupByObject.Checked = true;
            mbNoGrouping.Checked = false;

            FillGrid();
        }

        void ClearSort()
        {
        }

        void GroupFlat()
        {
            mbGroupByType.Checked = false;
            mbGroupByObject.Checked = false;
            mbNoGrouping.Checked = true;

            FillGrid();

        }

        /// <summary>
        /// Opens the filter editor over the main grid's data source with the item's current
        /// condition. Only on OK is the new string stored, the editor's Apply called, ChangeData
        /// raised, and both views refreshed so the preview text updates; any other result leaves
        /// everything unchanged.
        /// </summary>
        void EditFilter(ObjectFilterItem item)
        {
            using (FilterEditorForm frmFilterEditor = new FilterEditorForm(MainForm.Instance.Grid.GridView.DataSource, item.FilterCondition, item.FullTypeName))
            {
                if (frmFilterEditor.ShowDialog(this) == DialogResult.OK)
                {
                    item.FilterCondition = frmFilterEditor.FilterString;

                    frmFilterEditor.Apply();

                    this.OnChangeData();

                    this.tvObjects.TreeView.Refresh();
                    this.gvStatus.RefreshData();
                }
            }
        }

        /// <summary>
        /// Edits the first item in Items whose ObjType equals type; if none matches, nothing
        /// happens.
        /// </summary>
        internal void EditFilter(SqlObjClass type)
        {
            foreach (ObjectFilterItem item in this.objectTypes.Items)
            {
                if (item.ObjType == type)
                {
                    this.EditFilter(item);
                    break;
                }
            }
        }

        /// <summary>
        /// A cancelled dialog returns before exportPath changes. File.Create replaces an existing
        /// file. IO and access errors are shown in a message and leave the dirty flag set; other
        /// exceptions propagate to the caller.
        /// </summary>
        void DoExport()
        {
            string fileName = DialogHelp.ShowSaveFileDialog(strings.SaveFileAs, strings.DiffObjectsFilter, "Object filter", exportPath);

            if (string.IsNullOrEmpty(fileName))
                return;

            exportPath = Path.GetDirectoryName(fileName);

            try
            {
                using (StreamWriter sw = new StreamWriter(File.Create(fileName)))
                {
                    sw.Write(this.ObjectTypes.Export());
                    this.m_IsDirty = false;
                }
            }
            catch (IOException e)
            {
                MetroMessage.Exception(this, e);
            }
            catch (UnauthorizedAccessException e)
            {
                MetroMessage.Exception(this, e);
            }
        }

        /// <summary>
        /// OnChangeData sets the dirty flag, which DoImport clears after the views are rebuilt.
        /// </summary>
        void ImportObjectTypes(string fileName)
        {
            this.ObjectTypes.Import(fileName);
            OnChangeData();
        }

        /// <summary>
        /// With unsaved changes the user chooses Yes, No or Cancel; Cancel aborts, and Yes exports
        /// first, continuing to the open dialog even if that export is cancelled or fails. Any
        /// exception from importing or rebuilding is shown as a message and leaves the dirty flag
        /// as it was. The flag is cleared last because the import itself sets it.
        /// </summary>
        void DoImport()
        {
            if (m_IsDirty)
            {

                DialogResult res = MetroMessage.Question(this, GuiStrings.SaveObjectFilter, MessageBoxButtons.YesNoCancel);

                if (res == DialogResult.Cancel)
                {
                    return;
                }
                else if (res == DialogResult.Yes)
                {
                    DoExport();
                }
            }

            string fileName = DialogHelp.ShowOpenFileDialog(strings.OpenFile, strings.DiffObjectsFilter, "", exportPath);

            if (string.IsNullOrEmpty(fileName))
                return;

            exportPath = Path.GetDirectoryName(fileName);

            try
            {
                ImportObjectTypes(fileName);
                SetupTree();
                gvStatus.RefreshData();
                this.tvObjects.TreeView.Refresh();
                m_IsDirty = false;
            }
            catch (Exception e)
            {
                MetroMessage.Exception(this, e);
            }
        }

        /// <summary>
        /// Replaces the collection with a fresh instance, rebinds both views, and raises
        /// ChangeData, so a cleared filter counts as unsaved.
        /// </summary>
        void ClearFilter()
        {
            objectTypes = new ObjectFilterItemCollection();

            m_filterExpression = string.Empty;

            FillGrid();
            OnChangeData();
        }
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

        /// <summary>
        /// Each call restores the captions and images, then checks the last column of the button
        /// table, the 100 percent spacer. A width of zero or less means the buttons overflow, so
        /// labels are blanked one at a time in the order Clear, Save, Open, re-measuring after each
        /// and stopping once the spacer regains width.
        /// </summary>
        private void CheckInterface()
        {
            mbtClearFilter.Caption = "Clear";
            mbtOpenFilter.Caption = "Open";
            mbtSaveFilter.Caption = "Save";

            mbtClearFilter.Image = Icons.Clear.Small();
            mbtOpenFilter.Image = Icons.OpenFolder.Small();
            mbtSaveFilter.Image = Icons.OpenFolder.Small();

            int[] widthOfColumns = tlpFilterButtonsContainer.GetColumnWidths();

            // Guards the index 4 lookups; the designer creates five columns.
            if (widthOfColumns.Length > 4)
            {
                if (widthOfColumns[4] <= 0)
                {
                    mbtClearFilter.Text = string.Empty;

                    widthOfColumns = tlpFilterButtonsContainer.GetColumnWidths();
                    if (widthOfColumns[4] <= 0)
                    {
                        mbtSaveFilter.Text = string.Empty;

                        widthOfColumns = tlpFilterButtonsContainer.GetColumnWidths();
                        if (widthOfColumns[4] <= 0)
                        {
                            mbtOpenFilter.Text = string.Empty;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Re-runs the label fitting whenever the control is resized.
        /// </summary>
        private void AxObjectFilter_SizeChanged(object sender, EventArgs e)
        {
            CheckInterface();
        }

        #region component designer
        /// <summary>
        /// Clean up any resources being used.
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
        /// Docked controls are added from fill to top, so the last added, the button table, takes
        /// the topmost slot and the tree fills what remains.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AxObjectFilter));
            this.layoutControl2 = new DevExpress.XtraLayout.LayoutControl();
            this.mbNoGrouping = new DevExpress.XtraEditors.CheckButton();
            this.mbGroupByType = new DevExpress.XtraEditors.CheckButton();
            this.mbGroupByObject = new DevExpress.XtraEditors.CheckButton();
            this.layoutControlGroup2 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem4 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem5 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem6 = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem2 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.gridStatus = new DevExpress.XtraGrid.GridControl();
            this.gvStatus = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gcCheckStatus = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcTypeStatus = new DevExpress.XtraGrid.Columns.GridColumn();
            this.tvObjects = new SelsaRen.Diff.UI.Controls.Compare.axTreeView();
            this.tlpFilterButtonsContainer = new System.Windows.Forms.TableLayoutPanel();
            this.mbtOpenFilter = new SelsaRen.Diff.UI.Controls.MetroButton();
            this.mbtSaveFilter = new SelsaRen.Diff.UI.Controls.MetroButton();
            this.mbtClearFilter = new SelsaRen.Diff.UI.Controls.MetroButton();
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
            this.layoutControl2.Dock = System.Windows.Forms.DockStyle.Top;
            this.layoutControl2.Location = new System.Drawing.Point(0, 145);
            this.layoutControl2.Margin = new System.Windows.Forms.Padding(2);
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
            this.mbNoGrouping.Margin = new System.Windows.Forms.Padding(4, 2, 4, 2);
            this.mbNoGrouping.Name = "mbNoGrouping";
            this.mbNoGrouping.Size = new System.Drawing.Size(98, 28);
            this.mbNoGrouping.StyleController = this.layoutControl2;
            this.mbNoGrouping.TabIndex = 1;
            this.mbNoGrouping.TabStop = false;
            this.mbNoGrouping.Text = "No grouping";
            this.mbNoGrouping.Click += new System.EventHandler(this.mbtNoGroup_Click);
            // 
            // mbGroupByType
            // 
            this.mbGroupByType.GroupIndex = 1;
            this.mbGroupByType.Location = new System.Drawing.Point(2, 2);
            this.mbGroupByType.Margin = new System.Windows.Forms.Padding(4, 2, 4, 2);
            this.mbGroupByType.Name = "mbGroupByType";
            this.mbGroupByType.Size = new System.Drawing.Size(115, 28);
            this.mbGroupByType.StyleController = this.layoutControl2;
            this.mbGroupByType.TabIndex = 0;
            this.mbGroupByType.TabStop = false;
            this.mbGroupByType.Text = "Group by type";
            this.mbGroupByType.Click += new System.EventHandler(this.mbtGroupByType_Click);
            // 
            // mbGroupByObject
            // 
            this.mbGroupByObject.GroupIndex = 1;
            this.mbGroupByObject.Location = new System.Drawing.Point(121, 2);
            this.mbGroupByObject.Margin = new System.Windows.Forms.Padding(4, 2, 4, 2);
            this.mbGroupByObject.Name = "mbGroupByObject";
            this.mbGroupByObject.Size = new System.Drawing.Size(118, 28);
            this.mbGroupByObject.StyleController = this.layoutControl2;
            this.mbGroupByObject.TabIndex = 1;
            this.mbGroupByObject.TabStop = false;
            this.mbGroupByObject.Text = "Group by object";
            this.mbGroupByObject.Click += new System.EventHandler(this.mbtGroupByObject_Click);
            // 
            // layoutControlGroup2
            // 
            this.layoutControlGroup2.AllowCustomizeChildren = false;
            this.layoutControlGroup2.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.layoutControlGroup2.GroupBordersVisible = false;
            this.layoutControlGroup2.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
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
            this.layoutControlItem4.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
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
            this.layoutControlItem5.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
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
            this.layoutControlItem6.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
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
            this.gridStatus.Dock = System.Windows.Forms.DockStyle.Top;
            this.gridStatus.EmbeddedNavigator.Margin = new System.Windows.Forms.Padding(2);
            this.gridStatus.Location = new System.Drawing.Point(0, 50);
            this.gridStatus.MainView = this.gvStatus;
            this.gridStatus.Margin = new System.Windows.Forms.Padding(2);
            this.gridStatus.Name = "gridStatus";
            this.gridStatus.Size = new System.Drawing.Size(574, 95);
            this.gridStatus.TabIndex = 2;
            this.gridStatus.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gvStatus});
            // 
            // gvStatus
            // 
            this.gvStatus.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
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
            this.gvStatus.OptionsView.ShowHorizontalLines = DevExpress.Utils.DefaultBoolean.True;
            this.gvStatus.OptionsView.ShowIndicator = false;
            this.gvStatus.OptionsView.ShowVerticalLines = DevExpress.Utils.DefaultBoolean.True;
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
            this.tvObjects.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tvObjects.Location = new System.Drawing.Point(0, 177);
            this.tvObjects.Margin = new System.Windows.Forms.Padding(4, 2, 4, 2);
            this.tvObjects.Name = "tvObjects";
            this.tvObjects.Size = new System.Drawing.Size(574, 409);
            this.tvObjects.TabIndex = 3;
            // 
            // tlpFilterButtonsContainer
            // 
            this.tlpFilterButtonsContainer.AutoSize = true;
            this.tlpFilterButtonsContainer.ColumnCount = 5;
            this.tlpFilterButtonsContainer.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 0F));
            this.tlpFilterButtonsContainer.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpFilterButtonsContainer.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpFilterButtonsContainer.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpFilterButtonsContainer.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpFilterButtonsContainer.Controls.Add(this.mbtOpenFilter, 1, 0);
            this.tlpFilterButtonsContainer.Controls.Add(this.mbtSaveFilter, 2, 0);
            this.tlpFilterButtonsContainer.Controls.Add(this.mbtClearFilter, 3, 0);
            this.tlpFilterButtonsContainer.Dock = System.Windows.Forms.DockStyle.Top;
            this.tlpFilterButtonsContainer.Location = new System.Drawing.Point(0, 0);
            this.tlpFilterButtonsContainer.Margin = new System.Windows.Forms.Padding(0);
            this.tlpFilterButtonsContainer.Name = "tlpFilterButtonsContainer";
            this.tlpFilterButtonsContainer.RowCount = 1;
            this.tlpFilterButtonsContainer.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpFilterButtonsContainer.Size = new System.Drawing.Size(574, 50);
            this.tlpFilterButtonsContainer.TabIndex = 9;
            // 
            // mbtOpenFilter
            // 
            this.mbtOpenFilter.AutoSize = true;
            this.mbtOpenFilter.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.mbtOpenFilter.Caption = "Open";
            this.mbtOpenFilter.Checked = false;
            this.mbtOpenFilter.Image = ((System.Drawing.Image)(resources.GetObject("mbtOpenFilter.Image")));
            this.mbtOpenFilter.Location = new System.Drawing.Point(5, 4);
            this.mbtOpenFilter.Margin = new System.Windows.Forms.Padding(5, 4, 5, 4);
            this.mbtOpenFilter.Name = "mbtOpenFilter";
            this.mbtOpenFilter.Size = new System.Drawing.Size(75, 42);
            this.mbtOpenFilter.TabIndex = 4;
            this.mbtOpenFilter.Click += new System.EventHandler(this.mbtOpenFilter_Click);
            // 
            // mbtSaveFilter
            // 
            this.mbtSaveFilter.AutoSize = true;
            this.mbtSaveFilter.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.mbtSaveFilter.Caption = "Save";
            this.mbtSaveFilter.Checked = false;
            this.mbtSaveFilter.Image = ((System.Drawing.Image)(resources.GetObject("mbtSaveFilter.Image")));
            this.mbtSaveFilter.Location = new System.Drawing.Point(90, 4);
            this.mbtSaveFilter.Margin = new System.Windows.Forms.Padding(5, 4, 5, 4);
            this.mbtSaveFilter.Name = "mbtSaveFilter";
            this.mbtSaveFilter.Size = new System.Drawing.Size(74, 42);
            this.mbtSaveFilter.TabIndex = 5;
            this.mbtSaveFilter.Click += new System.EventHandler(this.mbtSaveFilter_Click);
            // 
            // mbtClearFilter
            // 
            this.mbtClearFilter.AutoSize = true;
            this.mbtClearFilter.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.mbtClearFilter.Caption = "Clear";
            this.mbtClearFilter.Checked = false;
            this.mbtClearFilter.Image = ((System.Drawing.Image)(resources.GetObject("mbtClearFilter.Image")));
            this.mbtClearFilter.Location = new System.Drawing.Point(174, 4);
            this.mbtClearFilter.Margin = new System.Windows.Forms.Padding(5, 4, 5, 4);
            this.mbtClearFilter.Name = "mbtClearFilter";
            this.mbtClearFilter.Size = new System.Drawing.Size(75, 42);
            this.mbtClearFilter.TabIndex = 6;
            this.mbtClearFilter.Click += new System.EventHandler(this.mbtClearFilter_Click);
            // 
            // AxObjectFilter
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(120F, 120F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.tvObjects);
            this.Controls.Add(this.layoutControl2);
            this.Controls.Add(this.gridStatus);
            this.Controls.Add(this.tlpFilterButtonsContainer);
            this.Margin = new System.Windows.Forms.Padding(2);
            this.Name = "AxObjectFilter";
            this.Size = new System.Drawing.Size(574, 586);
            this.SizeChanged += new System.EventHandler(this.AxObjectFilter_SizeChanged);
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

        #endregion

        private DevExpress.XtraLayout.LayoutControl layoutControl2;
        private DevExpress.XtraEditors.CheckButton mbNoGrouping;
        private DevExpress.XtraEditors.CheckButton mbGroupByType;
        private DevExpress.XtraEditors.CheckButton mbGroupByObject;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup2;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem4;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem5;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem6;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem2;
        private DevExpress.XtraGrid.GridControl gridStatus;
        private DevExpress.XtraGrid.Views.Grid.GridView gvStatus;
        private DevExpress.XtraGrid.Columns.GridColumn gcCheckStatus;
        private DevExpress.XtraGrid.Columns.GridColumn gcTypeStatus;
        /// <summary>
        /// Tree wrapper whose TreeView holds the nodes; it raises TreeviewCheckChanged and computes
        /// group states with IsAllChecked.
        /// </summary>
        private Compare.axTreeView tvObjects;
        private System.Windows.Forms.TableLayoutPanel tlpFilterButtonsContainer;
        private MetroButton mbtOpenFilter;
        private MetroButton mbtSaveFilter;
        private MetroButton mbtClearFilter;
        private System.ComponentModel.IContainer components;
    }
}
