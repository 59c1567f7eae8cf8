/*
 * Shows SQL object types as a checkable DevExpress tree and keeps an ObjectFilterItemCollection in
 * step with the check boxes. A user check runs HandleParentChildCheckState first, which updates
 * the parent and grandparent and cascades down to all descendants. HandleAfterCheckNode then maps
 * the node label to a SqlObjClass or to the Common/Other group, updates the matching filter items
 * and raises TreeviewCheckChanged. DoImport loads a filter file and pushes each item's Check back
 * onto the type nodes through SetNodesCheckStateInt. DoExport writes the collection to a file.
 * CustomTreeList swaps in a view info that skips select-image bounds for nodes that have no select
 * image.
 */
using SelsaRen.Common.UI.Forms;
using SelsaRen.Diff.Shared.Engine;
using SelsaRen.Diff.Shared.Engine.Options;
using SelsaRen.Diff.Shared.Properties;
using SelsaRen.Common.Scripting;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraTreeList.ViewInfo;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace SelsaRen.Diff.Shared.UI.Controls.Compare
{
    /// <summary>
    /// Hosts the tree in a padded panel and exposes it through TreeView and the public tvObjects
    /// field.
    /// </summary>
    public class axTreeView : XtraUserControl
    {
        /// <summary>
        /// Event for custom treeview check item
        /// </summary>
        /// <param name="obj">Changed tree node</param>
        /// <param name="check">Checked state</param>
        /// <param name="isCommonType"></param>
        /// <param name="isOtherType"></param>
        public delegate void OnTreeviewCheckChanged(SqlObjClass obj, bool check, bool isCommonType = false, bool isOtherType = false);

        #region Events

        /// <summary>
        /// Raised with the parsed object class for type nodes; for group nodes it is raised with
        /// the default class plus the Common or Other flag.
        /// </summary>
        public event axTreeView.OnTreeviewCheckChanged TreeviewCheckChanged;
        public event Action<object,NodeEventArgs> AfterNodeCollapse;
        public event Action<object,NodeEventArgs> AfterNodeExpand;

        /// <summary>
        /// These add/remove accessors attach handlers to tvObjects itself, so the sender a handler
        /// receives is the inner tree list, not this control.
        /// </summary>
        public event NodeEventHandler AfterSelect
        {
            add { tvObjects.AfterFocusNode += value; }
            remove { tvObjects.AfterFocusNode -= value; }
        }

        public event BeforeFocusNodeEventHandler BeforeSelect
        {
            add { tvObjects.BeforeFocusNode += value; }
            remove { tvObjects.BeforeFocusNode -= value; }
        }

        public event EventHandler SelectionChanged
        {
            add { tvObjects.SelectionChanged += value; }
            remove { tvObjects.SelectionChanged -= value; }
        }

        /// <summary>
        /// Per-type check state mirrored from the tree; GetItem, DoExport, DoImport and
        /// SetNodesCheckState all read or write it.
        /// </summary>
        private ObjectFilterItemCollection filterItems = new ObjectFilterItemCollection();

        /// <summary>
        /// The underlying tree view control
        /// </summary>
        public TreeList TreeView
        {
            get { return this.tvObjects; }
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public axTreeView()
        {
            // Must run first, because tvObjects is created here and the lines below use it.
            this.InitializeComponent();

            // Read-only first column, 50 pixels wide; the node lookups below read each node's
            // label from column 0.
            TreeListColumn checkCol = tvObjects.Columns.Add();
            checkCol.VisibleIndex = 0;
            checkCol.Width = 50;
            checkCol.OptionsColumn.AllowEdit = false;
            checkCol.OptionsColumn.ReadOnly = true;
            tvObjects.Columns.Add(checkCol);

            // Replaces the default wheel scrolling with a fixed step of one node per wheel event.
            tvObjects.MouseWheel += TvObjects_MouseWheel;
            tvObjects.AfterCheckNode += TvObjects_AfterCheckNode;
            tvObjects.AfterExpand += TvObjects_AfterExpand;
            tvObjects.AfterCollapse += TvObjects_AfterCollapse;
        }

        private  void TvObjects_AfterExpand(object sender, DevExpress.XtraTreeList.NodeEventArgs e)
        {
            AfterNodeExpand?.Invoke(sender,e);
        }

        private void TvObjects_AfterCollapse(object sender, DevExpress.XtraTreeList.NodeEventArgs e)
        {
            AfterNodeCollapse?.Invoke(sender,e);
        }

        protected void TvObjects_MouseWheel(object sender, MouseEventArgs e)
        {
            // A positive delta scrolls up one node; any other delta, including zero, scrolls down
            // one node.
            if (e.Delta > 0)
            {
                tvObjects.TopVisibleNodeIndex--;
            }
            else
            {
                tvObjects.TopVisibleNodeIndex++;
            }
        }

        /// <summary>
        /// Propagation runs before the filter update, so parent and child states are already
        /// settled when the event is raised.
        /// </summary>
        private void TvObjects_AfterCheckNode(object sender, NodeEventArgs e)
        {
            //Change the checked state for child nodes
            HandleParentChildCheckState(e.Node);

            //Handle after node check
            HandleAfterCheckNode(e);
        }

        /// <summary>
        /// Handle after check node action
        /// </summary>
        protected virtual void HandleAfterCheckNode(NodeEventArgs e)
        {
            // With no subscriber nothing is recorded in filterItems, so check changes made before
            // anyone subscribes are lost.
            if (TreeviewCheckChanged != null)
            {
                SqlObjClass objClass;
                // For a type node, the filter item is looked up by the raw label, spaces included,
                // and compared with FullTypeName.
                if (GetObjClassFromNode(e.Node, out objClass))
                {
                    var item = GetItem(e.Node.GetDisplayText(0));
                    if (item != null)
                    {
                        var text = e.Node.GetDisplayText(0).Replace(" ", string.Empty);

                        //remove last char 's'
                        text = text.Remove(text.Length - 1);
                        if (text == "All objects")
                        {
                            // A partially checked node counts as checked for its filter item.
                            if (e.Node.CheckState == CheckState.Indeterminate)
                            {
                                item.Check = true;
                            }
                            else
                            {
                                item.Check = e.Node.Checked;
                            }
                        }
                        else
                        {
                            item.Check = e.Node.Checked;
                        }
                    }

                    //trigger OnTreeviewCheckChanged event
                    TreeviewCheckChanged(objClass, e.Node.Checked, false);
                }
                else
                {
                    // Labels that do not parse to an object class are group nodes; "Common" and
                    // "Other" touch only the items whose Version matches.
                    if (e.Node.GetDisplayText(0).Equals("Common"))
                    {
                        //call for version "Common"

                        foreach (var commongroup in filterItems.AllObjectsItem.Items.Where(x => x.Version.Equals("Common")))
                        {
                            commongroup.Check = e.Node.Checked;
                        }

                        //trigger OnTreeviewCheckChanged event
                        TreeviewCheckChanged(default(SqlObjClass), e.Node.Checked, true);
                    }
                    else if (e.Node.GetDisplayText(0).Equals("Other"))
                    {
                        //call for version "Other"

                        foreach (var othgroup in filterItems.AllObjectsItem.Items.Where(x => x.Version.Equals("Other")))
                        {
                            othgroup.Check = e.Node.Checked;
                        }

                        //trigger OnTreeviewCheckChanged event
                        TreeviewCheckChanged(default(SqlObjClass), e.Node.Checked, false, true);
                    }
                    else
                    {
                        //call for version "All objects"

                        foreach (var group in filterItems.AllObjectsItem.Items)
                        {
                            group.Check = e.Node.Checked;
                        }

                        //trigger OnTreeviewCheckChanged event
                        TreeviewCheckChanged(default(SqlObjClass), e.Node.Checked);
                    }
                }
            }
        }

        /// <summary>
        /// "All" and "All objects" return the root item. Any other name returns the first child
        /// whose FullTypeName matches exactly (case-sensitive), or null if none does.
        /// </summary>
        private ObjectFilterItem GetItem(string name)
        {
            if (string.Equals(name, "All") || string.Equals(name, "All objects"))
            {
                return filterItems.AllObjectsItem;
            }

            foreach (var item in filterItems.AllObjectsItem.Items)
            {
                if (string.Equals(name, item.FullTypeName))
                {
                    return item;
                }
            }

            return null;
        }

        /// <summary>
        /// Export objects filter
        /// </summary>
        protected internal virtual void DoExport()
        {
            var fName = DialogHelp.ShowSaveFileDialog(strings.SaveFileAs, strings.DiffObjectsFilter, "Object filter",
                Engine.Options.Options.GetDefaultWorkingDirectory());

            // A null or empty name from the dialog ends the export without touching any file.
            if (string.IsNullOrEmpty(fName))
            {
                return;
            }

            try
            {
                // File.Create truncates an existing file; disposing the writer flushes the text
                // before the file is closed.
                using (var stream = new StreamWriter(File.Create(fName)))
                {
                    stream.Write(filterItems.Export());
                }
            }
            catch (IOException ex)
            {
                MetroMessage.Exception(this, ex);
            }
            catch (UnauthorizedAccessException ex)
            {
                MetroMessage.Exception(this, ex);
            }
        }

        /// <summary>
        /// Import objects filter
        /// </summary>
        protected internal virtual void DoImport()
        {
            string fName = DialogHelp.ShowOpenFileDialog(strings.OpenFile, strings.DiffObjectsFilter, "",
                Engine.Options.Options.GetDefaultWorkingDirectory());

            if (string.IsNullOrEmpty(fName))
            {
                return;
            }

            try
            {
                // Any failure while loading or reapplying the file is reported to the user instead
                // of propagating.
                this.filterItems.Import(fName);

                if (TreeviewCheckChanged != null)
                {
                    this.SetNodesCheckStateInt();
                }
            }
            catch (Exception ex)
            {
                MetroMessage.Exception(this, ex);
            }
        }

        /// <summary>
        /// Sets node check state
        /// </summary>
        public virtual void SetNodesCheckStateInt()
        {
            // Expects a root node with at least two children whose own children are the type
            // nodes.
            SetNodesCheckState(TreeView.Nodes[0].Nodes[0].Nodes);
            SetNodesCheckState(TreeView.Nodes[0].Nodes[1].Nodes);
        }

        /// <summary>
        /// Sets node check state for particular nodes
        /// </summary>
        /// <param name="nodes"></param>
        protected virtual void SetNodesCheckState(TreeListNodes nodes)
        {
            // When a label does not parse, cls is left at its default value and is still used in
            // the lookup below.
            foreach (TreeListNode node in nodes)
            {
                SqlObjClass cls;
                this.GetObjClassFromNode(node, out cls);

                // Matches on ObjType in filterItems.Items and takes the first hit; a node with no
                // matching item is left unchanged.
                ObjectFilterItem item = filterItems.Items.Where(x => x.ObjType == cls).FirstOrDefault();
                if (item != null)
                {
                    node.Checked = item.Check;

                    // Raises the event once per restored node, then re-syncs that node's parent,
                    // grandparent and children to match.
                    TreeviewCheckChanged(cls, node.Checked);
                    HandleParentChildCheckState(node);
                }
            }
        }

        /// <summary>
        /// Gets SqlObjClass class from tree list node
        /// </summary>
        /// <param name="node"></param>
        /// <param name="cls"></param>
        /// <returns></returns>
        internal bool GetObjClassFromNode(TreeListNode node, out SqlObjClass cls)
        {
            // Strips spaces and drops the last character to turn a plural label into a singular
            // name. For example, "User Tables" becomes "UserTable".
            var text = node.GetDisplayText(0).Replace(" ", string.Empty);

            //remove last char 's'
            text = text.Remove(text.Length - 1);

            // "Assemblies" would become "Assemblie", so any label containing "Assemb" is mapped to
            // Assembly directly.
            if (text.Contains("Assemb"))
            {
                cls = SqlObjClass.Assembly;
                return true;
            }

            // The match ignores case; Enum.TryParse also accepts numeric text, so a label that
            // reduces to digits parses as that enum value.
            if (!Enum.TryParse(text, true, out cls))
            {
                return false;
            }

            return true;
        }
        #endregion

        #region helpers
        /// <summary>
        /// Only the parent and grandparent are recomputed, not higher ancestors. The parent is
        /// recomputed from its current child states before this node's descendants change.
        /// </summary>
        public void HandleParentChildCheckState(TreeListNode node)
        {
            if (node.ParentNode != null)
            {
                // Example: if this node is checked and its only sibling is unchecked, the parent
                // becomes Indeterminate.
                node.ParentNode.CheckState = IsAllChecked(node.ParentNode.Nodes);

                if (node.ParentNode.ParentNode != null)
                {
                    node.ParentNode.ParentNode.CheckState = IsAllChecked(node.ParentNode.ParentNode.Nodes);
                }
            }

            if (node.HasChildren)
            {
                // Every descendant, at every depth, takes this node's Checked value. An
                // Indeterminate node passes down false unless Checked reports it otherwise.
                SetCheckedChildNodes(node.Nodes, node.Checked);
            }
        }

        private void SetCheckedChildNodes(TreeListNodes nodes, bool value)
        {
            foreach (TreeListNode node in nodes)
            {
                node.Checked = value;

                if (node.HasChildren)
                {
                    SetCheckedChildNodes(node.Nodes, value);
                }
            }
        }

        /// <summary>
        /// Indeterminate children count as neither checked nor unchecked, so any one of them makes
        /// the result Indeterminate. An empty collection gives 0 == 0 and returns Checked.
        /// </summary>
        public CheckState IsAllChecked(TreeListNodes nodes)
        {
            var allChecked = 0;
            var allUnchecked = 0;

            foreach (TreeListNode node in nodes)
            {
                if (node.CheckState == CheckState.Unchecked)
                {
                    allUnchecked++;
                }
                else if (node.CheckState == CheckState.Checked)
                {
                    allChecked++;
                }
            }

            if (allChecked == nodes.Count)
            {
                return CheckState.Checked;
            }

            if (allUnchecked == nodes.Count)
            {
                return CheckState.Unchecked;
            }

            return CheckState.Indeterminate;
        }
        #endregion

        #region override
        protected override CreateParams CreateParams
        {
            get
            {
                var cp = base.CreateParams;
                cp.ExStyle |= 0x02000000; //WS_EX_COMPOSITED; it is able to eliminate annoying tree list flickering on resizing window       
                return cp;
            }
        }
        #endregion

        /// <summary>
        /// Only cell and row hits get a tooltip, with the row preview text as its body and the cell
        /// value as its title. Other areas leave e.Info unset, so no tooltip is shown.
        /// </summary>
        private void toolTipController1_GetActiveObjectInfo(object sender, DevExpress.Utils.ToolTipControllerGetActiveObjectInfoEventArgs e)
        {
            if (e.SelectedControl is DevExpress.XtraTreeList.TreeList)
            {
                DevExpress.XtraTreeList.TreeList tree = (DevExpress.XtraTreeList.TreeList)e.SelectedControl;
                DevExpress.XtraTreeList.TreeListHitInfo info = tree.CalcHitInfo(e.ControlMousePosition);

                var preview_row = string.Empty;

                if (info.HitInfoType == HitInfoType.Cell || info.HitInfoType == HitInfoType.Row)
                {
                    // This object identifies the hovered cell, so the controller can tell when the
                    // pointer moves to a different cell.
                    object tooltip_info = new DevExpress.XtraTreeList.ViewInfo.TreeListCellToolTipInfo(info.Node, info.Column, null);

                    if (!string.IsNullOrEmpty(info.HitTest.RowInfo.PreviewText))
                    {
                        preview_row = info.HitTest.RowInfo.PreviewText;
                    }

                    e.Info = new ToolTipControlInfo(tooltip_info, preview_row);

                    // The title is set only when the cell holds a value; otherwise the tooltip has
                    // a body and no title.
                    if (info.Node[info.Column] != null)
                    {
                        e.Info.Title = info.Node[info.Column].ToString();
                    }
                }
            }
        }

        #region Designer generated code
        /// <summary>
        /// Owns toolTipController1, so disposing it in Dispose releases the tooltip controller too.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Panel pnlTreeView;
        public CustomTreeList tvObjects;
        private DevExpress.Utils.ToolTipController toolTipController1;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds a borderless, non-editable tree with check boxes and one empty unbound node. It
        /// hides headers, indicator, buttons and lines, and attaches the tooltip handler.
        /// </summary>
        protected void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.pnlTreeView = new System.Windows.Forms.Panel();
            this.tvObjects = new SelsaRen.Diff.Shared.UI.Controls.Compare.CustomTreeList();
            this.toolTipController1 = new DevExpress.Utils.ToolTipController(this.components);
            this.pnlTreeView.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tvObjects)).BeginInit();
            this.SuspendLayout();
            // 
            // pnlTreeView
            // 
            this.pnlTreeView.Controls.Add(this.tvObjects);
            this.pnlTreeView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlTreeView.Location = new System.Drawing.Point(0, 0);
            this.pnlTreeView.Margin = new System.Windows.Forms.Padding(0);
            this.pnlTreeView.Name = "pnlTreeView";
            this.pnlTreeView.Padding = new System.Windows.Forms.Padding(1);
            this.pnlTreeView.Size = new System.Drawing.Size(150, 150);
            this.pnlTreeView.TabIndex = 5;
            // 
            // tvObjects
            // 
            this.tvObjects.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.tvObjects.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tvObjects.Location = new System.Drawing.Point(1, 1);
            this.tvObjects.Name = "tvObjects";
            this.tvObjects.BeginUnboundLoad();
            this.tvObjects.AppendNode(new object[] {}, -1);
            this.tvObjects.EndUnboundLoad();
            this.tvObjects.OptionsBehavior.Editable = false;
            this.tvObjects.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.tvObjects.OptionsView.CheckBoxStyle = DevExpress.XtraTreeList.DefaultNodeCheckBoxStyle.Check;
            this.tvObjects.OptionsView.ShowButtons = false;
            this.tvObjects.OptionsView.ShowColumns = false;
            this.tvObjects.OptionsView.ShowHorzLines = false;
            this.tvObjects.OptionsView.ShowIndicator = false;
            this.tvObjects.OptionsView.ShowRoot = false;
            this.tvObjects.OptionsView.ShowVertLines = false;
            this.tvObjects.OptionsView.TreeLineStyle = DevExpress.XtraTreeList.LineStyle.None;
            this.tvObjects.Size = new System.Drawing.Size(148, 148);
            this.tvObjects.TabIndex = 4;
            this.tvObjects.ToolTipController = this.toolTipController1;
            this.tvObjects.TreeLevelWidth = 12;
            // 
            // toolTipController1
            // 
            this.toolTipController1.ToolTipType = DevExpress.Utils.ToolTipType.SuperTip;
            this.toolTipController1.GetActiveObjectInfo += new DevExpress.Utils.ToolTipControllerGetActiveObjectInfoEventHandler(this.toolTipController1_GetActiveObjectInfo);
            // 
            // axTreeView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.pnlTreeView);
            this.Name = "axTreeView";
            this.pnlTreeView.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.tvObjects)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
    }
    /// <summary>
    /// When the tree has a select-image size but a node's SelectImageIndex is -1, the base bounds
    /// calculation is skipped for that row.
    /// </summary>
    public class CustomTreeListViewInfo : TreeListViewInfo
    {
        public CustomTreeListViewInfo(CustomTreeList tree) : base(tree) { }
        protected override void CalcSelectImageBounds(RowInfo rInfo, Rectangle indentBounds)
        {
            if (Size.Empty != RC.SelectImageSize && -1 == rInfo.Node.SelectImageIndex)
                return;
            base.CalcSelectImageBounds(rInfo, indentBounds);
        }
    }
    /// <summary>
    /// Differs from TreeList only by supplying CustomTreeListViewInfo, so every instance uses the
    /// select-image rule above.
    /// </summary>
    public class CustomTreeList : TreeList
    {
        protected override TreeListViewInfo CreateViewInfo()
        {
            return new CustomTreeListViewInfo(this);
        }
    }
}
