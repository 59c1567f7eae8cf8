/*
 * Lets the user pick which SSIS element categories take part in a comparison and attach a filter
 * condition to each. The control holds an ObjectFilterItemCollectionSSIS: its StatusItems are
 * bound to the check grid at the top, and its AllObjectsItem tree is mirrored into a three-level
 * tree (the "All" root, its children, their sub-items). Tree nodes and items are matched only by
 * display text, so check changes, previews and filter edits all go through a name lookup. Check
 * toggles, status edits, filter edits, imports and clears all raise ChangeData and mark the filter
 * dirty. The Open, Save and Clear buttons import, export or reset the collection, and Open offers
 * to save unsaved changes first.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using SelsaRen.Diff.Shared.Engine;
using SelsaRen.Diff.Shared.UI.Controls.Compare;
using SelsaRen.Diff.Shared.UI.Forms;
using SelsaRen.Common.UI.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.ViewInfo;
using SelsaRen.Common.Scripting;
using SelsaRen.Common.UI;
using SelsaRen.Diff.Shared.Properties;
using DevExpress.XtraEditors.Controls;

namespace SelsaRen.Diff.Shared.UI.Controls.MainGrid
{
    internal partial class AxObjectFilterSSIS : UserControl
    {
        #region Events

        /// <summary>
        /// Raised by OnChangeData; subscribers run before the dirty flag is set.
        /// </summary>
        public event EventHandler ChangeData;

        #endregion

        #region Properties

        /// <summary>
        /// ClearFilter replaces the instance behind this property, so a reference taken earlier
        /// keeps pointing at the old collection.
        /// </summary>
        public ObjectFilterItemCollectionSSIS ObjectTypes
        {
            get { return objectTypes; }
        }
        public  bool  ShowStatus
        {
            get { return showStatus; }
            set { showStatus = value; }
        }

        #endregion

        #region Fields

        /// <summary>
        /// Set by OnChangeData and cleared after a successful export or import; DoImport reads it
        /// to decide whether to offer saving first.
        /// </summary>
        private bool m_IsDirty;
        private ObjectFilterItemCollectionSSIS objectTypes = new ObjectFilterItemCollectionSSIS();
        /// <summary>
        /// Button-only editor placed in the tree's first column; clicking its glyph opens the
        /// filter editor for the focused node.
        /// </summary>
        private RepositoryItemButtonEdit riButton = new RepositoryItemButtonEdit();
        private RepositoryItemCheckEdit riCheckEdit;
        /// <summary>
        /// Starting folder for both file dialogs; export and import each move it to the folder of
        /// the chosen file.
        /// </summary>
        private string exportPath = Engine.Options.Options.GetDefaultWorkingDirectory();
        /// <summary>
        /// Pairs of description and pattern separated by '|', as the standard file dialogs expect.
        /// </summary>
        private string DiffSSISElementFilter = "SelsaRen Diff SSIS element filter (*.axpf)|*.axpf|All Files (*.*)|*.*";
        private bool showStatus = true;

        #endregion

        #region Constructor

        /// <summary>
        /// Makes the tree's first column editable with the button editor, and gives the grid's
        /// Check column a check editor; the editor hooks then decide per node level whether that
        /// button can be used.
        /// </summary>
        public AxObjectFilterSSIS()
        {
            InitializeComponent();
            tvObjects.TreeView.SelectImageList = ImageHelper.Instance.ImageList16;
            tvObjects.TreeView.OptionsView.ShowButtons = true;
            tvObjects.TreeView.OptionsView.ShowRoot = true;

			// Created through the grid's own RepositoryItems so the Check column is rendered and
			// edited as a check box.
			riCheckEdit = gvStatus.GridControl.RepositoryItems.Add("CheckEdit") as RepositoryItemCheckEdit;
			gcCheckStatus.ColumnEdit = riCheckEdit;

			tvObjects.TreeView.OptionsBehavior.Editable = true;
            tvObjects.TreeView.Columns[0].OptionsColumn.AllowEdit = true;

            riButton.ButtonsStyle = BorderStyles.NoBorder;
            riButton.Buttons[0].Kind =DevExpress.XtraEditors.Controls.ButtonPredefines.Glyph;
            riButton.Buttons[0].Image = ImageHelper.Instance[ImageHelper.Png16.FILTER_EDIT];
            riButton.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            riButton.ButtonClick += RiButton_ButtonClick;
            tvObjects.TreeView.Columns[0].ColumnEdit = riButton;
            tvObjects.TreeView.ShowingEditor += TreeView_ShowingEditor;
            tvObjects.TreeView.CustomNodeCellEdit += TreeView_CustomNodeCellEdit;
            tvObjects.TreeView.GetPreviewText += TreeView_GetPreviewText; ;
            // The bound status rows receive the edited value through data binding; this handler
            // only signals that something changed.
            gvStatus.CellValueChanged += CellValueChanged;
            tvObjects.TreeviewCheckChanged += TvObjects_TreeviewCheckChanged;
            // Posting on every toggle commits the value at once, so CellValueChanged fires without
            // the user leaving the cell.
            riCheckEdit.EditValueChanged += RiCheckEdit_EditValueChanged;
        }



        /// <summary>
        /// Nodes whose text matches no item get no preview text.
        /// </summary>
        private void TreeView_GetPreviewText(object sender, GetPreviewTextEventArgs e)
        {
           var objSsisItem=  GetSSISItem(e.Node.GetDisplayText(0));
            if (objSsisItem != null)
            {
                e.PreviewText = objSsisItem.FilterCondition;
            }
        }

        /// <summary>
        /// Exact, case-sensitive match: "All" maps to the root item, and otherwise each child is
        /// tested before its own sub-items and before later children, so the first match in that
        /// order wins. Returns null when no name matches.
        /// </summary>
        private ObjectFilterItemSSIS GetSSISItem(string name)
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

                if (item.Items != null && item.Items.Count > 0)
                {
                    foreach (var subItem in item.Items)
                    {
                        if (string.Equals(name, subItem.Name))
                        {
                            return subItem;
                        }
                    }
                }
            }
            return null;
        }
        /// <summary>
        /// The event arguments are ignored; every node's checked state is copied onto the item with
        /// the same name, then ChangeData fires once. Nodes showing "Elements" are skipped, so that
        /// item's Check is never written from here.
        /// </summary>
        private void TvObjects_TreeviewCheckChanged(SqlObjClass cls, bool check, bool isCommonType, bool isOtherType)
        {
            var nodes = this.tvObjects.TreeView.GetNodeList();
            foreach (var node in nodes)
            {
                string value = node.GetDisplayText(0);

                if (!string.Equals(value,"Elements"))
                {
                    var objSsisItem = GetSSISItem(value);
                    if (objSsisItem != null)
                    {
                        objSsisItem.Check = node.Checked;

                    }

                }



            }
            this.OnChangeData();


        }
        /// <summary>
        /// Reverse direction of TvObjects_TreeviewCheckChanged, used after an import: item Check
        /// values are pushed onto the nodes, with the same "Elements" exclusion.
        /// </summary>
        private void UpdateChecksInTree()
        {
            var nodes = this.tvObjects.TreeView.GetNodeList();
            foreach (var node in nodes)
            {
                string value = node.GetDisplayText(0);

                if (!string.Equals(value, "Elements"))
                {
                    var objSsisItem =GetSSISItem(value);
                    if (objSsisItem != null)
                    {
                        node.Checked = objSsisItem.Check;
                    }

                }
            }
        }

        private void RiCheckEdit_EditValueChanged(object sender, EventArgs e)
        {
            gvStatus.PostEditor();
        }

        private void CellValueChanged(object sender, DevExpress.XtraGrid.Views.Base.CellValueChangedEventArgs e)
        {
            OnChangeData();
        }

        /// <summary>
        /// Nodes at levels 0 and 1 show the filter button whenever their row is focused; deeper
        /// nodes show it only while an editor is open.
        /// </summary>
        private void TreeView_CustomNodeCellEdit(object sender, GetCustomNodeCellEditEventArgs e)
        {
            if (e.Node == null || e.Node.Level == 0 || e.Node.Level == 1)
            {
                tvObjects.TreeView.ShowButtonMode = DevExpress.XtraTreeList.ShowButtonModeEnum.ShowForFocusedRow;
            }
            else
            {
                tvObjects.TreeView.ShowButtonMode = DevExpress.XtraTreeList.ShowButtonModeEnum.ShowOnlyInEditor;
            }
        }

        /// <summary>
        /// Level 2 (sub-item) nodes never open an editor, so only the root and its children can
        /// have their conditions edited from the tree.
        /// </summary>
        private void TreeView_ShowingEditor(object sender, System.ComponentModel.CancelEventArgs e)
        {
            e.Cancel = tvObjects.TreeView.FocusedNode.Level == 2;
        }

        /// <summary>
        /// Maps the focused row to an item by position: "Elements" takes Items[0], "Properties"
        /// takes Items[1], and any other text, including "All", edits the root item.
        /// </summary>
        private void RiButton_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            ObjectFilterItemSSIS item = null;
            string rowName = tvObjects.TreeView.GetFocusedRowCellDisplayText(tvObjects.TreeView.Columns[0]);
            if (rowName == "Elements")
            {
                item = objectTypes.AllObjectsItem.Items[0];
            }
            else if (rowName == "Properties")
            {
                item = objectTypes.AllObjectsItem.Items[1];
            }
            else
            {
                item = objectTypes.AllObjectsItem;
            }

            if (item != null)
                EditFilter(item);
        }

        #endregion

        #region Methods

        /// <summary>
        /// In design mode no filter data is loaded; the draw handler is attached only after the
        /// first fill.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (this.DesignMode)
                return;
            FillGrid();
            gvStatus.CustomDrawCell += GvStatus_CustomDrawCell;
            CheckInterface();
        }

        /// <summary>
        /// Picks the icon for the name column from the cell text: "Different", "Missing" and
        /// "Added" get their own icons, and any other text gets the equal icon. CalcViewInfo
        /// recomputes the cell layout so the new context image is placed before painting.
        /// </summary>
        private void GvStatus_CustomDrawCell(object sender, RowCellCustomDrawEventArgs e)
        {
            if (e.Column == gcTypeStatus)
            {
                GridCellInfo cell = e.Cell as GridCellInfo;
                TextEditViewInfo editViewInfo = cell.ViewInfo as TextEditViewInfo;
                if (editViewInfo == null)
                    return;
                if (e.CellValue.ToString() == "Different")
                {
                    editViewInfo.ContextImage =ImageHelper.Instance[ ImageHelper.Png16.DIFF_NO_EQUAL];
                    editViewInfo.CalcViewInfo();
                }
                else if (e.CellValue.ToString() == "Missing")
                {
                    editViewInfo.ContextImage = ImageHelper.Instance[ImageHelper.Png16.QUESTION];
                    editViewInfo.CalcViewInfo();
                }
                else if (e.CellValue.ToString() == "Added")
                {
                    editViewInfo.ContextImage =ImageHelper.Instance[ ImageHelper.Png16.PLUS_GREY];
                    editViewInfo.CalcViewInfo();
                }
                else
                {
                    editViewInfo.ContextImage =ImageHelper.Instance[ ImageHelper.Png16.DIFF_EQUAL];
                    editViewInfo.CalcViewInfo();
                }
            }
        }

        private void OnChangeData()
        {
            if (ChangeData != null)
                ChangeData(this, EventArgs.Empty);

            m_IsDirty = true;
        }

        /// <summary>
        /// Setting the source to null first makes the grid rebind even when the same list is
        /// assigned again; the tree is then rebuilt from the current collection.
        /// </summary>
        public void FillGrid()
        {
            gridStatus.DataSource = null; //Helps refresh the grid properly 
            gridStatus.DataSource = ObjectTypes.StatusItems;
            gridStatus.Refresh();

            SetupTree();
        }
        /// <summary>
        /// Rebuilds the tree in unbound mode: one "All" root, one node per child of AllObjectsItem
        /// carrying that item's check state, and one node per sub-item. Children use image index 89
        /// when named "Elements" and 90 otherwise; the root and sub-items get -1, which shows no
        /// image.
        /// </summary>
        private void SetupTree()
        {
            tvObjects.TreeView.OptionsView.ShowPreview = true;
            tvObjects.TreeView.BeginUpdate();
            tvObjects.TreeView.Nodes.Clear();
            tvObjects.TreeView.BeginUnboundLoad();

           TreeListNode root= tvObjects.TreeView.AppendNode(new object[] {"All" }, null);
            root.ImageIndex = root.SelectImageIndex = -1;
            foreach(var item in objectTypes.AllObjectsItem.Items)
            {
                int image = 0;
                if (item.Name == "Elements")
                {
                    image = 89;
                }
                else
                {
                    image = 90;
                }
                var objectNode = tvObjects.TreeView.AppendNode(new object[] { item.Name }, root.Id, image, image, image,item.Check? CheckState.Checked: CheckState.Unchecked);

                if (item.Items != null && item.Items.Count > 0)
                {
                    foreach (var subItem in item.Items)
                    {
                        tvObjects.TreeView.AppendNode(new object[] { subItem.Name }, objectNode.Id, -1, -1, -1,subItem.Check? CheckState.Checked: CheckState.Unchecked);
                    }
                }
            }

            
                // The root's state is derived from its children only after they have all been
                // added.
                root.CheckState = tvObjects.IsAllChecked(root.Nodes);
           
            tvObjects.TreeView.EndUpdate();
            tvObjects.TreeView.EndUnboundLoad();
            tvObjects.Refresh();
            tvObjects.TreeView.ExpandAll();
        }

        public void RefreshGrid()
        {
            gridStatus.Refresh();
        }

        /// <summary>
        /// The editor is given a one-column schema holding a single string column "Name" as the
        /// fields a condition can use. On OK the new string is stored on the item, the form's Apply
        /// runs, ChangeData fires and the tree repaints so its preview shows the new condition;
        /// Cancel leaves the item unchanged.
        /// </summary>
        internal void EditFilter(ObjectFilterItemSSIS item)
        {
            DataTable columns = new DataTable();
            columns.Columns.Add("Name", typeof(string));

            using (FilterEditorForm filter = new FilterEditorForm(columns, item.FilterCondition, item.Name))
            {
                if (filter.ShowDialog(this) == DialogResult.OK)
                {
                    item.FilterCondition = filter.FilterString;
                    filter.Apply();
                    OnChangeData();
                    tvObjects.TreeView.Refresh();
                }
            }
        }


        private void DoExport()
        {

            // A cancelled dialog yields an empty path, and nothing is written.
            string path = DialogHelp.ShowSaveFileDialog(strings.SaveFileAs, DiffSSISElementFilter, "Object filter", exportPath);
            if (string.IsNullOrEmpty(path))
                return;

            exportPath = Path.GetDirectoryName(path);

            try
            {
                // File.Create overwrites an existing file; only IO and access errors are caught
                // and shown, and in those cases the dirty flag stays set.
                using (StreamWriter streamWriter = new StreamWriter(File.Create(path)))
                {
                    streamWriter.Write(ObjectTypes.Export());
                    m_IsDirty = false;
                }
            }
            catch (IOException ex) { MetroMessage.Exception(this, ex); }
            catch (UnauthorizedAccessException ex) { MetroMessage.Exception(this, ex); }
        }
        /// <summary>
        /// Imports into the current collection instance without rebinding, so refreshing the tree
        /// and grid is enough.
        /// </summary>
        private void ImportObjectTypes(string fileName)
        {
            ObjectTypes.Import(fileName);
            OnChangeData();
            tvObjects.TreeView.Refresh();
            gvStatus.RefreshData();
        }
        /// <summary>
        /// With unsaved changes, Yes saves first, No discards them and Cancel aborts; cancelling
        /// the save dialog still continues to the open dialog.
        /// </summary>
        private void DoImport()
        {
            if (m_IsDirty)
            {
                DialogResult res = MetroMessage.Question(this, GuiStrings.SaveObjectFilter, System.Windows.Forms.MessageBoxButtons.YesNoCancel);
                if (res == System.Windows.Forms.DialogResult.Cancel)
                    return;
                if (res == System.Windows.Forms.DialogResult.Yes)
                    DoExport();
            }


            string openedFile = DialogHelp.ShowOpenFileDialog(strings.OpenFile, DiffSSISElementFilter, "", exportPath);
            if (string.IsNullOrEmpty(openedFile))
                return;

            // The folder is remembered even if the import below fails.
            exportPath = Path.GetDirectoryName(openedFile);
            try
            {
                ImportObjectTypes(openedFile);
                UpdateChecksInTree();
                // Reached only when both the import and the tree update succeeded; any exception
                // is shown and leaves the flag as it was.
                m_IsDirty = false;
            }
            catch (Exception ex) { MetroMessage.Exception(this, ex); }
        }
        /// <summary>
        /// Swaps in a fresh collection and rebuilds the grid and tree from it. Because ChangeData
        /// marks the control dirty, a later Open will ask whether to save the cleared filter.
        /// </summary>
        private void ClearFilter()
        {
            objectTypes = new ObjectFilterItemCollectionSSIS();
            FillGrid();

            OnChangeData();
        }

        #endregion

        #region Event handling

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

        /// <summary>
        /// Re-run on each resize so captions are hidden as the control narrows.
        /// </summary>
        private void AxObjectFilterSSIS_SizeChanged(object sender, EventArgs e)
        {
            CheckInterface();
        }

        #endregion
        /// <summary>
        /// Checks the user interface.
        /// </summary>
        private void CheckInterface()
        {
            // Captions and icons are reset on every call before the width test.
            mbtClearFilter.Caption = "Clear";
            mbtOpenFilter.Caption = "Open";
            mbtSaveFilter.Caption = "Save";

            mbtClearFilter.Image = Icons.Brush.Small();
            mbtOpenFilter.Image = Icons.Open.Small();
            mbtSaveFilter.Image = Icons.Open.Small();

            //if the free space in table layout depends remove Caption
            var values = tlpFilterButtonsContainer.GetColumnWidths();
            // Column 4 is the 100% filler column, so a width of zero or less means the buttons use
            // all the space. Text is cleared from Clear, then Save, then Open, re-measuring after
            // each step and stopping once the filler has room again. At the designed width of 334,
            // the buttons take 61+59+60 plus 8 of margin each, 204 in total, which leaves the
            // filler about 130 wide, so nothing is cleared.
            if (values.Length > 4 && values[4] <= 0)
            {
                mbtClearFilter.Text = String.Empty;
                values = tlpFilterButtonsContainer.GetColumnWidths();
                if (values[4] <= 0)
                {
                    mbtSaveFilter.Text = String.Empty;
                    values = tlpFilterButtonsContainer.GetColumnWidths();

                    if (values[4] <= 0)
                        mbtOpenFilter.Text = String.Empty;
                }
            }
        }
    }
}
