/*
 * Wraps a check-box tree list that acts as an object filter and keeps it in step with an
 * ObjectFilterItemCollection. When a node is checked, the check state spreads to its descendants
 * and to up to two ancestor levels. The matching filter items are then updated, and
 * TreeviewCheckChanged is raised with either an object class or a Common/Other group flag.
 * DoExport writes the collection to a file the user picks. DoImport loads a file into the
 * collection, then copies each item's Check back onto the nodes under the first two children of
 * the first root node, so that import expects this tree shape.
 */
using SelsaRen.Common.Scripting;
using SelsaRen.Common.UI.Forms;
using SelsaRen.Common.UI;
using SelsaRen.Diff.Engine;
using SelsaRen.Diff.Engine.Options;
using SelsaRen.Diff.Engine.Options.Interface;
using SelsaRen.Diff.Properties;
using SelsaRen.Diff.UI.Controls.Compare;
using System.Windows.Forms;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;

namespace SelsaRen.Diff.UI.Controls.Compare
{
    public class axTreeView: DevExpress.XtraEditors.XtraUserControl 
      {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Panel pnlTreeView;
        private CustomTreeList _tvObjects;

        /// <summary>
        /// Group and catch-all nodes pass 0 as obj; isCommonType or isOtherType tells listeners
        /// which group node changed.
        /// </summary>
        public delegate void OnTreeviewCheckChanged(SqlObjClass obj , bool check,bool isCommonType = false,bool isOtherType=false); 
        public event OnTreeviewCheckChanged TreeviewCheckChanged = null;


        /// <summary>
        /// Selecting object from treeview
        /// </summary>
        public event DevExpress.XtraTreeList.NodeEventHandler AfterSelect
        {
            // The handler is attached straight to the inner tree list, so the sender it receives
            // is that tree list, not this control.
            add { _tvObjects.AfterFocusNode += value; }
            remove { _tvObjects.AfterFocusNode -= value; }
        }


        /// <summary>
        /// Selecting object from treeview
        /// </summary>
        public event DevExpress.XtraTreeList.BeforeFocusNodeEventHandler BeforeSelect
        {
            add { _tvObjects.BeforeFocusNode += value; }
            remove { _tvObjects.BeforeFocusNode -= value; }
        }

        ///<summary>
        /// fire when selection changed
        ///</summary>
        public event EventHandler SelectionChanged
        {
            add { _tvObjects.SelectionChanged += value; }
            remove { _tvObjects.SelectionChanged -= value; }
        }

        /// <summary>
        /// gets the treeview
        /// </summary>
        public DevExpress.XtraTreeList.TreeList TreeView
        {
            get { return _tvObjects; }
        }
        /// <summary>
        /// fires when a tree node is collapsed
        /// </summary>
        public event Action<object,  DevExpress.XtraTreeList.NodeEventArgs> AfterNodeCollapse;
        /// <summary>
        /// fires when a tree node is expanded
        /// </summary>
        public event Action<object, DevExpress.XtraTreeList.NodeEventArgs> AfterNodeExpand;
        /// <summary>
        /// Default constructor
        /// </summary>
        public axTreeView()
        {
            InitializeComponent();

            // Columns.Add() creates the column; the node text read elsewhere through
            // GetDisplayText(0) comes from the column at index 0.
            var col = this._tvObjects.Columns.Add();

            col.VisibleIndex = 0;
            col.Width = 50;
            col.OptionsColumn.AllowEdit = false;
            col.OptionsColumn.ReadOnly = true;
            _tvObjects.Columns.Add(col);
        }

        private void _tvObjects_AfterExpand(object sender, DevExpress.XtraTreeList.NodeEventArgs e)
        {
            // These relays pass on the tree list's own sender and arguments unchanged.
            AfterNodeExpand?.Invoke(sender, e);
        }

        private void _tvObjects_AfterCollapse(object sender, DevExpress.XtraTreeList.NodeEventArgs e)
        {
           AfterNodeCollapse?.Invoke(sender, e);
        }

        /// <summary>
        /// Each wheel event scrolls by exactly one node, whatever the size of Delta; a positive
        /// Delta (wheel up) moves the view up.
        /// </summary>
        void _tvObjects_MouseWheel(object sender, MouseEventArgs e)
        {
            if (e.Delta > 0)
                _tvObjects.TopVisibleNodeIndex--;
            else
                _tvObjects.TopVisibleNodeIndex++;
        }

        void _tvObjects_AfterCheckNode(object sender, DevExpress.XtraTreeList.NodeEventArgs e)
        {
            // Relatives are updated before any listener runs, so parent and child states are
            // already settled when TreeviewCheckChanged fires.
            HandleParentChildCheckState(e.Node);

            if (this.TreeviewCheckChanged != null)
            {
                // Nodes whose text parses to an object class take this branch; only nodes that
                // fail to parse fall through to the group checks below.
                if (GetObjClassFromNode(e.Node,out SqlObjClass objclass))
                {
                    // GetItem gets the raw display text, so only exact matches on FullTypeName or
                    // the All names find an item.
                    var item = GetItem(e.Node.GetDisplayText(0));

                    if (item != null)
                    {
                        // Same normalisation as GetObjClassFromNode: spaces removed, then the last
                        // character dropped, e.g. "Stored Procedures" becomes "StoredProcedure".
                        string itemName = e.Node.GetDisplayText(0).Replace(" ", string.Empty);
                        itemName = itemName.Remove(itemName.Length - 1);

                        if (itemName == "All objects" && e.Node.CheckState == CheckState.Indeterminate)
                            item.Check = true;
                        else
                            item.Check = e.Node.Checked;
                    }

                    this.TreeviewCheckChanged(objclass, e.Node.Checked);
                }
                else if (e.Node.GetDisplayText(0).Equals("Common"))
                {
                    // Only filter items whose Version is "Common" follow this group node.
                    foreach (ObjectFilterItem checkedNode in filterItems.AllObjectsItem.Items.Where(x => x.Version.Equals("Common")))
                    {
                        checkedNode.Check = e.Node.Checked;
                    }

                    this.TreeviewCheckChanged(0, e.Node.Checked,true);
                }
                else if (e.Node.GetDisplayText(0).Equals("Other"))
                {
                    foreach (ObjectFilterItem checkedNode in filterItems.AllObjectsItem.Items.Where(x => x.Version.Equals("Other")))
                    {
                        checkedNode.Check = e.Node.Checked;
                    }

                    this.TreeviewCheckChanged(0, e.Node.Checked,false,true);
                }
                else
                {
                    foreach (ObjectFilterItem checkedNode in filterItems.AllObjectsItem.Items)
                    {
                        checkedNode.Check = e.Node.Checked;
                    }

                    this.TreeviewCheckChanged(0, e.Node.Checked);
                }
            }
        }

        /// <summary>
        /// Holds the filter state that check changes write to and that export and import read and
        /// fill.
        /// </summary>
        ObjectFilterItemCollection filterItems = new ObjectFilterItemCollection();

        /// <summary>
        /// "All" and "All objects" map to the collection's AllObjectsItem; other names must equal
        /// an item's FullTypeName exactly, and null is returned when none does.
        /// </summary>
        private ObjectFilterItem GetItem(string name)
        {
            if (string.Equals(name, "All") || string.Equals(name, "All objects"))
            {
                return filterItems.AllObjectsItem;
            }

            foreach (ObjectFilterItem item in filterItems.AllObjectsItem.Items)
            {
                if (string.Equals(name, item.FullTypeName))
                {
                    return item;
                }
            }
            return null;
        }


        internal void DoExport()
        {
            // An empty file name means the dialog was cancelled, so nothing is written.
            string filename = DialogHelp.ShowSaveFileDialog(strings.SaveFileAs, strings.DiffObjectsFilter, "Object filter", Engine.Options.Options.GetDefaultWorkingDirectory());

            if (string.IsNullOrEmpty(filename))
            {
                return;
            }

            try
            {
                // File.Create overwrites an existing file; IO and access errors are shown to the
                // user instead of being thrown.
                using (StreamWriter stream = new StreamWriter(File.Create(filename)))
                {
                    stream.Write(filterItems.Export());
                }
            }
            catch (IOException ex)
            {
                MetroMessage.Exception(this, ex);
            }
            catch (UnauthorizedAccessException authEx)
            {
                MetroMessage.Exception(this, authEx);
            }
        }

        internal void DoImport()
        {
            // Any exception during load or node syncing is caught and shown in a message.
            string filename = DialogHelp.ShowOpenFileDialog(strings.OpenFile, strings.DiffObjectsFilter, "", Engine.Options.Options.GetDefaultWorkingDirectory());

            if (String.IsNullOrEmpty(filename))
            {
                return;
            }
            try
            {
                filterItems.Import(filename);

                // Node states are refreshed only when a listener is attached. They are read from
                // Nodes[0].Nodes[0] and Nodes[0].Nodes[1], so the first root node needs at least
                // two children.
                if (TreeviewCheckChanged != null)
                {
                    SetNodesCheckState(TreeView.Nodes[0].Nodes[0].Nodes);
                    SetNodesCheckState(TreeView.Nodes[0].Nodes[1].Nodes);
                }
            }
            catch (Exception ex)
            {
                MetroMessage.Exception(this, ex);
            }
        }

        /// <summary>
        /// Only the given level is visited, but HandleParentChildCheckState pushes each node's
        /// state down to its children and up to its parents.
        /// </summary>
        private void SetNodesCheckState(DevExpress.XtraTreeList.Nodes.TreeListNodes nodes)
        {
            foreach (DevExpress.XtraTreeList.Nodes.TreeListNode node in nodes)
            {
                GetObjClassFromNode(node, out SqlObjClass objClass);


               // The first filter item whose ObjType equals the node's parsed class supplies the
               // state; nodes with no matching item are left as they are.
               var item = filterItems.Items.Where(x => x.ObjType == objClass).FirstOrDefault();

                if (item != null)
                {
                    node.Checked = item.Check;
                    TreeviewCheckChanged(objClass, node.Checked);
                    HandleParentChildCheckState(node);
                }
            }
        }

        /// <summary>
        /// Returns false when the normalised text is not an enum name; the parse ignores case. Text
        /// containing "Assemb" maps to ASSEMBLY, e.g. "Assemblies" becomes "Assemblie" and matches.
        /// Empty display text makes Remove(-1) throw.
        /// </summary>
        internal bool GetObjClassFromNode(DevExpress.XtraTreeList.Nodes.TreeListNode node,out SqlObjClass cls)
        {
           string nodeText = node.GetDisplayText(0).Replace(" ", string.Empty);
            nodeText = nodeText.Remove(nodeText.Length - 1);

            if (nodeText.Contains("Assemb"))
            {
                cls = (SqlObjClass)Enum.Parse(typeof(SqlObjClass), "ASSEMBLY");
                return true;
            }
            else if(!Enum.TryParse(nodeText, true, out cls))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Updates the check state of the parent nodes and the child nodes
        /// </summary>
        private void HandleParentChildCheckState(DevExpress.XtraTreeList.Nodes.TreeListNode node)
        {
            // Only the parent and the grandparent are recomputed; ancestors higher than that keep
            // their state.
            if (node.ParentNode != null)
            {
                node.ParentNode.CheckState = IsAllChecked(node.ParentNode.Nodes);

                if (node.ParentNode.ParentNode != null)
                {
                    node.ParentNode.ParentNode.CheckState = IsAllChecked(node.ParentNode.ParentNode.Nodes);
                }
            }

            if (node.HasChildren)
            {
                // Descendants are forced to the node's Checked value, so they never end up
                // indeterminate.
                SetCheckedChildNodes(node.Nodes, node.Checked);
            }
        }

        /// <summary>
        /// Recurses through every level beneath the given nodes.
        /// </summary>
        private void SetCheckedChildNodes(DevExpress.XtraTreeList.Nodes.TreeListNodes nodes, bool value)
        {
            foreach (DevExpress.XtraTreeList.Nodes.TreeListNode node in nodes)
            {
                node.Checked = value;

                if (node.HasChildren)
                {
                    SetCheckedChildNodes(node.Nodes, value);
                }
            }
        }

        /// <summary>
        /// Returning checkstate
        /// </summary>
        public CheckState IsAllChecked(DevExpress.XtraTreeList.Nodes.TreeListNodes nodes)
        {
            // Indeterminate nodes add to neither count, so one of them makes the result
            // Indeterminate. With 2 checked and 1 unchecked the result is Indeterminate too. An
            // empty collection returns Checked because 0 equals Count.
            int checkCount = 0,unCheckCount = 0;
            foreach (DevExpress.XtraTreeList.Nodes.TreeListNode node in nodes)
            {
                if (node.CheckState == CheckState.Unchecked)
                {
                    unCheckCount++;
                    continue;
                }

                if (node.CheckState == CheckState.Checked)
                {
                    checkCount++;
                    continue;
                }
            }

            if (checkCount == nodes.Count)
            {
                return CheckState.Checked;
            }
            else if (unCheckCount == nodes.Count)
            {
                return CheckState.Unchecked;
            }
            else
            {
                return CheckState.Indeterminate;
            }
        }

        /// <summary>
        /// enable double buffered on os version suppored
        /// </summary>
        protected override System.Windows.Forms.CreateParams CreateParams
        {
            get
            {
                System.Windows.Forms.CreateParams createParams = base.CreateParams;
                // OR-ing keeps the extended styles the base class already set.
                createParams.ExStyle |= 0x02000000;
                return createParams;
            }
        }

        /// <summary>
        /// Frees the designer container's components before the base disposal.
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
        /// Fills the panel with the tree list and shows only check boxes and node text (no columns,
        /// lines, buttons, indicator or root lines). Wires the check, wheel, expand and collapse
        /// handlers, and adds one initial node built from an "Object filter" TreeNode.
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.TreeNode treeNode1 = new System.Windows.Forms.TreeNode("Object filter");
            this.pnlTreeView = new System.Windows.Forms.Panel();
            this._tvObjects = new CustomTreeList();
            this.pnlTreeView.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlTreeView
            // 
            this.pnlTreeView.Controls.Add(this._tvObjects);
            this.pnlTreeView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlTreeView.Location = new System.Drawing.Point(0, 0);
            this.pnlTreeView.Margin = new System.Windows.Forms.Padding(0);
            this.pnlTreeView.Name = "pnlTreeView";
            this.pnlTreeView.Padding = new System.Windows.Forms.Padding(1);
            this.pnlTreeView.Size = new System.Drawing.Size(150, 150);
            this.pnlTreeView.TabIndex = 5;
            // 
            // _tvObjects
            // 
            this._tvObjects.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this._tvObjects.Dock = System.Windows.Forms.DockStyle.Fill;
            this._tvObjects.ForeColor = System.Drawing.SystemColors.WindowText;
            this._tvObjects.TreeLevelWidth = 0;
            this._tvObjects.Location = new System.Drawing.Point(1, 1);
            this._tvObjects.Name = "tvObjects";
            treeNode1.Name = "Object filter";
            treeNode1.Text = "Object filter";
            this._tvObjects.Nodes.Add((object)treeNode1);
            this._tvObjects.Size = new System.Drawing.Size(148, 148);
            this._tvObjects.TabIndex = 4;
            this._tvObjects.OptionsBehavior.Editable = false;
            this._tvObjects.OptionsView.ShowColumns = false;
            this._tvObjects.OptionsView.ShowHorzLines = false;
            this._tvObjects.OptionsView.ShowVertLines = false;
            this._tvObjects.OptionsView.ShowButtons = false;
            this._tvObjects.OptionsView.ShowIndicator = false;
            this._tvObjects.TreeLineStyle = DevExpress.XtraTreeList.LineStyle.None;
            this._tvObjects.OptionsView.ShowCheckBoxes = true;
            this._tvObjects.OptionsView.ShowRoot = false;
            this._tvObjects.OptionsSelection.EnableAppearanceFocusedCell = false;
            this._tvObjects.AfterCheckNode += new DevExpress.XtraTreeList.NodeEventHandler(this._tvObjects_AfterCheckNode);
            this._tvObjects.MouseWheel += new System.Windows.Forms.MouseEventHandler(this._tvObjects_MouseWheel);
            this._tvObjects.AfterCollapse += new DevExpress.XtraTreeList.NodeEventHandler(this._tvObjects_AfterCollapse);
            this._tvObjects.AfterExpand += new DevExpress.XtraTreeList.NodeEventHandler(this._tvObjects_AfterExpand);
            // 
            // axTreeView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.pnlTreeView);
            this.Name = "axTreeView";
            this.pnlTreeView.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
