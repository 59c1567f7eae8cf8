using System;
using System.Collections.Generic;
using System.Windows.Forms;
using SelsaRen.Diff.Shared.DiffCommon;
using SelsaRen.Diff.Shared.Engine.Db;
using SelsaRen.Diff.Shared.Engine.Db.CatalogObjects;

namespace SelsaRen.Diff.Shared.UI.Controls.MainGrid
{
    /// <summary>
    /// The difference filter of the main window: per object type of the current comparison, the
    /// kinds of difference it can have; unchecking one hides the objects that differ only in it.
    /// </summary>
    public class AxDiffCodes : UserControl
    {
        #region Fields
        private readonly TreeView m_tree = new TreeView();
        /// <summary>
        /// True while the tree is changed by code. Setting Checked raises AfterCheck, and this flag
        /// keeps such changes from being taken as user input.
        /// </summary>
        private bool m_loading;
        #endregion

        #region Events
        /// <summary>
        /// Raised when the filter changed and the grid must apply it.
        /// </summary>
        public event SimpleEvent NeedApply;
        #endregion

        #region Constructor
        public AxDiffCodes()
        {
            m_tree.CheckBoxes = true;
            m_tree.Dock = DockStyle.Fill;
            m_tree.AfterCheck += Tree_AfterCheck;
            Controls.Add(m_tree);
        }
        #endregion

        #region Methods
        /// <summary>
        /// Creates the control's window so that a saved layout can be applied to it.
        /// </summary>
        public void ForceInitialize()
        {
            // This creates the window handle even while the control is not shown.
            CreateControl();
        }

        /// <summary>
        /// Rebuilds the filter from the collections of the current comparison.
        /// </summary>
        public void Reload()
        {
            m_loading = true;
            m_tree.BeginUpdate();
            try
            {
                m_tree.Nodes.Clear();
                if (Commons.CurrentProject?.Catalog == null)
                {
                    // The tree stays empty. The finally block still ends the update and clears the
                    // flag.
                    return;
                }
                List<IStructureCollection> collections = new List<IStructureCollection>();
                foreach (object value in Commons.CurrentProject.Catalog.CollectionsByObjectClass.Values)
                {
                    IStructureCollection collection = value as IStructureCollection;
                    // Only loaded collections with at least one kind of difference get a node.
                    if (collection != null && collection.Loaded && collection.Differences != null && collection.Differences.Get().Length > 0)
                    {
                        collections.Add(collection);
                    }
                }
                collections.Sort((a, b) => string.Compare(a.Caption, b.Caption, StringComparison.CurrentCulture));
                foreach (IStructureCollection collection in collections)
                {
                    TreeNode typeNode = m_tree.Nodes.Add(collection.Caption);
                    typeNode.Tag = collection;
                    // The type node is checked only when every one of its codes is checked, so a
                    // mixed set shows unchecked.
                    bool all = true;
                    foreach (DiffCode code in collection.Differences.Get())
                    {
                        TreeNode codeNode = typeNode.Nodes.Add(DiffItem.GetDescription(code));
                        codeNode.Tag = code;
                        codeNode.Checked = collection.DifferencesFilter.Get(code);
                        all &= codeNode.Checked;
                    }
                    typeNode.Checked = all;
                }
            }
            finally
            {
                m_tree.EndUpdate();
                m_loading = false;
            }
        }

        private void Tree_AfterCheck(object sender, TreeViewEventArgs e)
        {
            if (m_loading)
            {
                return;
            }
            // The flag stops the child Checked changes below from re-entering this handler once
            // per child.
            m_loading = true;
            try
            {
                IStructureCollection collection = e.Node.Tag as IStructureCollection;
                if (collection != null)
                {
                    foreach (TreeNode codeNode in e.Node.Nodes)
                    {
                        // Checking a type node sets all of its codes, both in the tree and in the
                        // filter.
                        codeNode.Checked = e.Node.Checked;
                        collection.DifferencesFilter.Set((DiffCode)codeNode.Tag, e.Node.Checked);
                    }
                }
                else if (e.Node.Parent?.Tag is IStructureCollection parent)
                {
                    // A code node changes only its own filter entry. The type node's check is not
                    // recomputed.
                    parent.DifferencesFilter.Set((DiffCode)e.Node.Tag, e.Node.Checked);
                }
            }
            finally
            {
                m_loading = false;
            }
            // Raised once per user change, after the flag is cleared. Changes made by code return
            // early and never raise it.
            NeedApply?.Invoke();
        }
        #endregion
    }
}
