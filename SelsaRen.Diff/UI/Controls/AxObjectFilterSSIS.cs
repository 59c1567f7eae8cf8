/*
 * Keeps an SSIS filter model (objectTypes) in sync with a three-level check tree (All, its direct
 * items and their children) and a status grid bound to its status items. Tree check changes are
 * copied into the model by matching node display text against item names; after an import the copy
 * runs the other way, from model to nodes. Every edit, check change, import or clear goes through
 * OnChangeData, which raises ChangeData and marks the filter dirty. Only a successful export or
 * import clears that flag, and DoImport offers to save first while it is set. OnLoad builds the
 * grid and tree from whatever collection objectTypes holds at that moment.
 */
using DevExpress.XtraGrid.Columns;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Views.Base;
using System;
using System.Data;
using System.Windows.Forms;
using System.ComponentModel;
using System.IO;

namespace SelsaRen.Diff.UI.Controls
{

    /// <summary>
    /// Summary description for AxObjectFilter.
    /// </summary>
    internal partial class AxObjectFilterSSIS : UserControl
    {
        #region Fields

        /// <summary>
        /// Set by every OnChangeData call and reset to false after an export writes its text or an
        /// import succeeds; DoImport reads it to decide whether to offer saving first.
        /// </summary>
        private bool m_IsDirty = false;
        /// <summary>
        /// ClearFilter replaces this instance, so a collection reference taken from ObjectTypes
        /// before a clear keeps pointing at the old collection.
        /// </summary>
        private SelsaRen.Diff.Engine.ObjectFilterItemCollectionSSIS objectTypes = new Engine.ObjectFilterItemCollectionSSIS(); 
        /// <summary>
        /// Button editor for tree column 0; its glyph button opens the filter editor for the
        /// focused node's item.
        /// </summary>
        private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit riButton = new RepositoryItemButtonEdit();
        /// <summary>
        /// Assigned in the constructor from the grid's repository and used as the editor of the
        /// Check column.
        /// </summary>
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit riCheckEdit;
        /// <summary>
        /// Starts at the default working directory and moves to the folder of the last file picked
        /// in the open or save dialog.
        /// </summary>
        private string exportPath = Engine.Options.Options.GetDefaultWorkingDirectory();
        private string DiffSSISElementFilter = "SelsaRen Diff SSIS element filter (*.axpf)|*.axpf|All Files (*.*)|*.*";

        private bool showStatus = true;
        #endregion

        #region Event Handlers
        /// <summary>
        /// Occurs when data is changed.
        /// </summary>
        public event EventHandler ChangeData;
        #endregion

        #region Properties
        /// <summary>
        /// Object types property
        /// </summary>
        public Engine.ObjectFilterItemCollectionSSIS ObjectTypes
        {
            // Returns the current field, so after ClearFilter this yields the new collection.
            get { return objectTypes; }
        }

        public bool ShowStatus 
        {
            get { return this.showStatus; }
            set { this.showStatus = value; }
        }
        #endregion

        #region Constructors

        /// <summary>
        /// InitializeComponent has to run first, because every control and view wired below is
        /// created there.
        /// </summary>
        public AxObjectFilterSSIS()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            tvObjects.TreeView.SelectImageList = ImageHelper.Instance.ImageList16;
            tvObjects.TreeView.OptionsView.ShowButtons = true;
            tvObjects.TreeView.OptionsView.ShowRoot = true;

            riCheckEdit = gvStatus.GridControl.RepositoryItems.Add("CheckEdit") as DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit;
            this.gcCheckStatus.ColumnEdit = this.riCheckEdit;
            // Editing is enabled so column 0's button editor can open; TreeView_ShowingEditor then
            // cancels editing on level 2 nodes.
            tvObjects.TreeView.OptionsBehavior.Editable = true;
            tvObjects.TreeView.Columns[0].OptionsColumn.AllowEdit = true;

            this.riButton.ButtonsStyle = BorderStyles.Default;
            this.riButton.Buttons[0].Kind = ButtonPredefines.Glyph;
            this.riButton.Buttons[0].Image = SelsaRen.Diff.UI.ImageHelper.Instance[SelsaRen.Diff.UI.ImageHelper.Png16.FILTER_EDIT];
            // With the text editor disabled, the cell text cannot be typed into and only the glyph
            // button responds.
            this.riButton.TextEditStyle = TextEditStyles.DisableTextEditor;
            this.riButton.ButtonClick += new ButtonPressedEventHandler(this.RiButton_ButtonClick);
            tvObjects.TreeView.Columns[0].ColumnEdit = riButton;
            tvObjects.TreeView.ShowingEditor += new CancelEventHandler(this.TreeView_ShowingEditor);
            tvObjects.TreeView.CustomNodeCellEdit += new DevExpress.XtraTreeList.GetCustomNodeCellEditEventHandler(this.TreeView_CustomNodeCellEdit);
            // Together with ShowPreview, which SetupTree turns on, this shows each node's
            // FilterCondition beneath the node.
            tvObjects.TreeView.GetPreviewText += new DevExpress.XtraTreeList.GetPreviewTextEventHandler(this.TreeView_GetPreviewText);

            this.gvStatus.CellValueChanged += new CellValueChangedEventHandler(this.CellValueChanged);

            tvObjects.TreeviewCheckChanged += TvObjects_TreeviewCheckChanged;
            // PostEditor on every change commits the check value at once, so CellValueChanged and
            // ChangeData follow each click instead of waiting for the editor to close.
            this.riCheckEdit.EditValueChanged += new EventHandler(this.RiCheckEdit_EditValueChanged);
        }

        /// <summary>
        /// Nodes whose text matches no item get no preview text.
        /// </summary>
        private void TreeView_GetPreviewText(object sender, DevExpress.XtraTreeList.GetPreviewTextEventArgs e)
        {
            SelsaRen.Diff.Engine.ObjectFilterItemSSIS item = GetSSISItem(e.Node.GetDisplayText(0));
            if (item != null)
            {
                e.PreviewText = item.FilterCondition;
            }
        }

        /// <summary>
        /// Searches two levels deep: "All" maps to the root item, then each direct item is tested,
        /// and its children are searched only when the item's own name does not match. The first
        /// match in list order wins, so a duplicate name always resolves to the earlier item.
        /// Unknown names return null.
        /// </summary>
        private SelsaRen.Diff.Engine.ObjectFilterItemSSIS GetSSISItem(string name) 
        {
            if (string.Equals(name, "All")) 
            {
                return objectTypes.AllObjectsItem;
            }

            foreach (var item in objectTypes.AllObjectsItem.Items)
            {
                if (string.Equals(name, item.Name))
                {
                    return item;
                }
                else if (item.Items != null && item.Items.Count > 0)
                {
                    foreach (var child in item.Items)
                    {
                        if (string.Equals(name, child.Name))
                        {
                            return child;
                        }
                    }
                }
            }

            return null;
        }
        
        /// <summary>
        /// The arguments are ignored. Every node's check state, not just the clicked one, is copied
        /// into its matching item, so the whole model matches the tree after the change.
        /// </summary>
        private void TvObjects_TreeviewCheckChanged(Common.Scripting.SqlObjClass cls, bool check, bool isCommonType, bool isOtherType)
        {
            var allNodes = tvObjects.TreeView.GetNodeList();

            foreach (var node in allNodes)
            {
                string nodeName = node.GetDisplayText(0);

                    // The "Elements" node is skipped, so its item's Check is not updated from the
                    // tree here.
                    if (!string.Equals(nodeName, "Elements")) 
                    {
                        SelsaRen.Diff.Engine.ObjectFilterItemSSIS item = GetSSISItem(nodeName);

                        if (item != null)
                        {
                            item.Check = node.Checked;
                        }
                    }
            }

            OnChangeData();
        }

        /// <summary>
        /// Reverse of TvObjects_TreeviewCheckChanged: writes each item's Check onto its node, again
        /// skipping "Elements".
        /// </summary>
        private void UpdateChecksInTree()
        {
            var allNodes = tvObjects.TreeView.GetNodeList();

            foreach (var node in allNodes)
            {
                string nodeName = node.GetDisplayText(0);

                if (!string.Equals(nodeName, "Elements"))
                {
                    SelsaRen.Diff.Engine.ObjectFilterItemSSIS item = GetSSISItem(nodeName);

                    if (item != null)
                    {
                        node.Checked = item.Check;
                    }
                }
            }
        }

        private void RiCheckEdit_EditValueChanged(object sender, EventArgs e)
        {
            gvStatus.PostEditor();
        }

        /// <summary>
        /// Check toggles in the status grid count as a data change.
        /// </summary>
        private void CellValueChanged(object sender, CellValueChangedEventArgs e)
        {
            OnChangeData();
        }

        private void TreeView_CellValueChanged(object sender, DevExpress.XtraTreeList.CellValueChangedEventArgs e)
        {
            OnChangeData();
        }

        /// <summary>
        /// Sets the tree-wide ShowButtonMode during each cell query: nodes at levels 0 and 1 show
        /// the filter button when focused. For level 2 nodes the button shows only in the editor,
        /// which ShowingEditor never lets open.
        /// </summary>
        private void TreeView_CustomNodeCellEdit(object sender, DevExpress.XtraTreeList.GetCustomNodeCellEditEventArgs e)
        {
            if (e.Node == null || e.Node.Level == 0 || e.Node.Level == 1)
            {
                tvObjects.TreeView.ShowButtonMode = DevExpress.XtraTreeList.ShowButtonModeEnum.ShowForFocusedCell;
                return;
            }

            tvObjects.TreeView.ShowButtonMode = DevExpress.XtraTreeList.ShowButtonModeEnum.ShowOnlyInEditor;

        }

        private void TreeView_ShowingEditor(object sender, CancelEventArgs e)
        {
            // Level 2 nodes are the children of the direct items and never enter edit mode.
            e.Cancel = (tvObjects.TreeView.FocusedNode.Level == 2);
        }

        /// <summary>
        /// The focused node's text selects the item: "Elements" maps to Items[0], "Properties" to
        /// Items[1], and any other text (such as "All") maps to the root. This relies on the order
        /// of AllObjectsItem.Items.
        /// </summary>
        private void RiButton_ButtonClick(object sender, ButtonPressedEventArgs e)
        {
            SelsaRen.Diff.Engine.ObjectFilterItemSSIS item = null;

            string nodeName = tvObjects.TreeView.GetFocusedRowCellDisplayText(tvObjects.TreeView.Columns[0]);
            if (nodeName == "Elements") 
            {
                item = objectTypes.AllObjectsItem.Items[0];
            }
            else if (nodeName == "Properties") 
            {
                item = objectTypes.AllObjectsItem.Items[1];
            }
            else 
            {
                item = objectTypes.AllObjectsItem;
            }

            if (item != null)
            {
                EditFilter(item);   
            }
        }
        #endregion

        #region Form Events

        /// <summary>
        /// In the designer no model is loaded, so grid filling, custom drawing and button layout
        /// are skipped.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (this.DesignMode)
                return;

            FillGrid();
            gvStatus.CustomDrawCell += new RowCellCustomDrawEventHandler(GvStatus_CustomDrawCell);
            CheckInterface();
        }

        /// <summary>
        /// Picks the status icon from the cell text: "Different", "Missing" and "Added" each get
        /// their own image, and any other text gets the equal image. CalcViewInfo recomputes the
        /// cell layout so the new image is placed before painting.
        /// </summary>
        private void GvStatus_CustomDrawCell(object sender, RowCellCustomDrawEventArgs e)
        {
            if (e.Column == gcTypeStatus)
            {
                var ci = e.Cell as DevExpress.XtraGrid.Views.Grid.ViewInfo.GridCellInfo;
                DevExpress.XtraEditors.ViewInfo.TextEditViewInfo info = ci.ViewInfo as DevExpress.XtraEditors.ViewInfo.TextEditViewInfo;
                if (info == null)
                    return;
                if (e.CellValue.ToString() == "Different")
                {
                    info.ContextImage = ImageHelper.Instance[ImageHelper.Png16.DIFF_NO_EQUAL];
                    info.CalcViewInfo();
                }
                else if (e.CellValue.ToString() == "Missing")
                {
                    info.ContextImage = ImageHelper.Instance[ImageHelper.Png16.QUESTION];
                    info.CalcViewInfo();
                }
                else if (e.CellValue.ToString() == "Added")
                {
                    info.ContextImage = ImageHelper.Instance[ImageHelper.Png16.PLUS_GREY];
                    info.CalcViewInfo();
                }
                else
                {
                    info.ContextImage = ImageHelper.Instance[ImageHelper.Png16.DIFF_EQUAL];
                    info.CalcViewInfo();
                }
            }
        }

        /// <summary>
        /// Returns true when every ElementItems value is checked, including when there are no
        /// values at all.
        /// </summary>
        private bool AreAllRowsChecked()
        {
            bool ret = true;
            foreach (SelsaRen.Diff.Engine.ObjectFilterItemSSIS item in objectTypes.ElementItems.Values)
                if (!item.Check)
                {
                    ret = false;
                    break;
                }
            return ret;
        }

        private void OnChangeData()
        {
            if (ChangeData != null)
                ChangeData(this,EventArgs.Empty);
            m_IsDirty = true;
        }
        #endregion

        /// <summary>
        /// Setting DataSource to null first forces the grid to rebind even when StatusItems is the
        /// same list object; the tree is then rebuilt from scratch.
        /// </summary>
        public void FillGrid()
        {
            gridStatus.DataSource = null;
            gridStatus.DataSource = ObjectTypes.StatusItems;
            gridStatus.Refresh();

            SetupTree();
        }

        /// <summary>
        /// Rebuilds all nodes inside BeginUpdate/BeginUnboundLoad so the tree does not repaint per
        /// node. Each direct item becomes a child of "All" with its own check state, and each of
        /// its children a grandchild with no image.
        /// </summary>
        private void SetupTree()
        {
            tvObjects.TreeView.OptionsView.ShowPreview = true;

            tvObjects.TreeView.BeginUpdate();
            tvObjects.TreeView.Nodes.Clear();

            tvObjects.TreeView.BeginUnboundLoad();

            // A null parent makes this the single root; it has no item of its own behind it.
            DevExpress.XtraTreeList.Nodes.TreeListNode treeRoot = tvObjects.TreeView.AppendNode(new object[] { "All" }, null);
            treeRoot.ImageIndex = treeRoot.SelectImageIndex = -1;

            foreach (var item in objectTypes.AllObjectsItem.Items)
            {
                int imageIndex = 0;
                
                if (item.Name == "Elements")
                {
                    imageIndex = 89;
                }
                else
                {
                    imageIndex = 90;
                }

                DevExpress.XtraTreeList.Nodes.TreeListNode parentNode = tvObjects.TreeView.AppendNode(new object[] { item.Name }, treeRoot.Id, imageIndex, imageIndex, imageIndex,
                    (item.Check == true ? CheckState.Checked : CheckState.Unchecked));
                if (item.Items != null && item.Items.Count > 0)
                {
                    foreach (var element in item.Items)
                    {
                        tvObjects.TreeView.AppendNode(new object[] { element.Name }, parentNode.Id, -1, -1, -1, (element.Check == true ? CheckState.Checked : CheckState.Unchecked));
                    }
                }
            }

            // The root's state is derived from its children rather than from the model.
            treeRoot.CheckState = tvObjects.IsAllChecked(treeRoot.Nodes);

            tvObjects.TreeView.EndUpdate();
            tvObjects.TreeView.EndUnboundLoad();
            tvObjects.Refresh();
            // Runs after the load ends so that every level is visible.
            tvObjects.TreeView.ExpandAll();
        }

        private void CheckAllRows(bool check)
        {
        }
        private void CheckSelectedRows(bool check)
        {
        }

        private void ExpandGroups()
        {
        }
        private void CollapseGroups()
        {
        }

        public void RefreshGrid()
        {
            gridStatus.Refresh();
        }

        #region Filter/Export/SetFilter

        /// <summary>
        /// The one string column "Name" gives the filter editor a field to build conditions on.
        /// Only OK stores the new FilterString, applies it, raises ChangeData and refreshes the
        /// tree so the preview text updates; Cancel leaves the item unchanged.
        /// </summary>
        internal void EditFilter(SelsaRen.Diff.Engine.ObjectFilterItemSSIS item)
        {
            DataTable table = new DataTable();
            table.Columns.Add("Name", typeof(string));
            using (UI.Forms.FilterEditorForm form = new UI.Forms.FilterEditorForm(table, item.FilterCondition, item.Name))
            {
                if (form.ShowDialog(this) == DialogResult.OK)
                {
                    item.FilterCondition = form.FilterString;
                    form.Apply();
                    OnChangeData();
                    tvObjects.TreeView.Refresh();
                }
            }
        }

        /// <summary>
        /// An empty file name means the dialog was cancelled. exportPath is updated before writing,
        /// so the folder is remembered even if the write then fails.
        /// </summary>
        void DoExport()
        {
            string fName = DialogHelp.ShowSaveFileDialog(
            Properties.strings.SaveFileAs,
            DiffSSISElementFilter,
            "Object filter", exportPath);

            if (string.IsNullOrEmpty(fName))
                return;
            exportPath = Path.GetDirectoryName(fName);

            try
            {
                using (StreamWriter writer = new StreamWriter(File.Create(fName)))
                {
                    writer.Write(ObjectTypes.Export());
                    m_IsDirty = false;
                }
            }
            catch (IOException e)
            {
                // IO and access errors are shown to the user, and the dirty flag stays set; other
                // exception types are not caught here.
                SelsaRen.Common.UI.Forms.MetroMessage.Exception(this, e); 
            }
            catch (UnauthorizedAccessException e)
            {
                SelsaRen.Common.UI.Forms.MetroMessage.Exception(this, e);
            }
        }

        /// <summary>
        /// ChangeData is raised and the dirty flag set here; DoImport clears the flag afterwards
        /// only if this call succeeded.
        /// </summary>
        void ImportObjectTypes(string fileName)
        {
            ObjectTypes.Import(fileName);
            OnChangeData();
            tvObjects.TreeView.Refresh();
            gvStatus.RefreshData();
        }

        /// <summary>
        /// When the filter is dirty, Yes saves first, No discards changes and Cancel stops the
        /// import. If the save dialog is itself cancelled, the import still goes on.
        /// </summary>
        void DoImport()
        {
            if (m_IsDirty)
            {
                DialogResult result = SelsaRen.Common.UI.Forms.MetroMessage.Question(this,
                Properties.GuiStrings.SaveObjectFilter, MessageBoxButtons.YesNoCancel);

                if (result == DialogResult.Cancel)
                    return;
                else if (result == DialogResult.Yes)
                    DoExport();
            }
            
            string filePath = DialogHelp.ShowOpenFileDialog(
            Properties.strings.OpenFile,
            DiffSSISElementFilter,
            "", exportPath);

            if (string.IsNullOrEmpty(filePath))
                return;

            exportPath = Path.GetDirectoryName(filePath);

            try
            {
                ImportObjectTypes(filePath);
                // The import changes the items, not the nodes, so the check states have to be
                // pushed back into the tree explicitly.
                UpdateChecksInTree();
                m_IsDirty = false;
            }
            catch (Exception e)
            {
                // Any failure is reported, and the dirty flag is not reset.
                SelsaRen.Common.UI.Forms.MetroMessage.Exception(this, e);
            }
        }

        /// <summary>
        /// Swaps in a fresh default collection and rebuilds the grid and tree from it, then raises
        /// ChangeData, which marks the filter dirty.
        /// </summary>
        void ClearFilter()
        {
            objectTypes = new SelsaRen.Diff.Engine.ObjectFilterItemCollectionSSIS();
            this.FillGrid();
            OnChangeData();
        }
        #endregion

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

        private void AxObjectFilterSSIS_SizeChanged(object sender, EventArgs e)
        {
            CheckInterface();
        }

        /// <summary>
        /// Captions and images are set again on every call. Columns 0 and 4 of the layout are
        /// spacers, and column 4 takes the leftover width.
        /// </summary>
        private void CheckInterface()
        {
            mbtClearFilter.Caption = "Clear";
            mbtOpenFilter.Caption = "Open";
            mbtSaveFilter.Caption = "Save";

            mbtClearFilter.Image = SelsaRen.Common.UI.Icons.Trash.Small();
            mbtOpenFilter.Image = SelsaRen.Common.UI.Icons.FolderOpenFile.Small();
            mbtSaveFilter.Image = SelsaRen.Common.UI.Icons.FolderOpenFile.Small();

            int[] columnWidths = tlpFilterButtonsContainer.GetColumnWidths();

            // When the spacer has no width left, button texts are blanked one at a time (Clear,
            // then Save, then Open), re-measuring after each. For example, if clearing Clear's
            // text gives the spacer room again, Save and Open keep their text.
            if (columnWidths.Length > 4)
            {
                if (columnWidths[4] <= 0)
                {
                    mbtClearFilter.Text = string.Empty;
                    columnWidths = this.tlpFilterButtonsContainer.GetColumnWidths();

                    if (columnWidths[4] <= 0)
                    {
                        mbtSaveFilter.Text = string.Empty;
                        columnWidths = this.tlpFilterButtonsContainer.GetColumnWidths();

                        if (columnWidths[4] <= 0)
                        {
                            mbtOpenFilter.Text = string.Empty;
                        }
                    }
                }
            }
        }
       
    }
}
