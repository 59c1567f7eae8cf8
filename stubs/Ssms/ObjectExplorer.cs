// Stand-in for SSMS's Object Explorer API (Microsoft.SqlServer.Management.UI.VSIntegration.ObjectExplorer):
// the service that tells the selected nodes and raises the selection event, the node information,
// the nodes of the tree and the context menus of the nodes.
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Microsoft.SqlServer.Management.Common;

namespace Microsoft.SqlServer.Management.UI.VSIntegration.ObjectExplorer
{
    /// <summary>
    /// The Object Explorer service.
    /// </summary>
    public interface IObjectExplorerService
    {
        /// <summary>
        /// Gets the nodes selected in the tree.
        /// </summary>
        void GetSelectedNodes(out int arraySize, out INodeInformation[] nodes);
    }

    /// <summary>
    /// The events of the Object Explorer service.
    /// </summary>
    public interface IObjectExplorerEventProvider
    {
        /// <summary>
        /// Occurs when another node is selected, before the tree's own AfterSelect handlers run.
        /// </summary>
        event NodesChangedEventHandler SelectionChanged;
    }

    /// <summary>
    /// Handles a change of the Object Explorer nodes.
    /// </summary>
    public delegate void NodesChangedEventHandler(object sender, NodesChangedEventArgs args);

    /// <summary>
    /// The nodes that changed.
    /// </summary>
    public class NodesChangedEventArgs : EventArgs
    {
        /// <summary>
        /// Creates the arguments for the changed nodes.
        /// </summary>
        public NodesChangedEventArgs(INodeInformation[] changedNodes)
        {
            ChangedNodes = changedNodes;
        }

        /// <summary>
        /// Gets the changed nodes.
        /// </summary>
        public INodeInformation[] ChangedNodes { get; }
    }

    /// <summary>
    /// What a node stands for: its path (e.g. "Server[@Name='s']/Database[@Name='d']") and its connection.
    /// </summary>
    public interface INodeInformation
    {
        /// <summary>
        /// Gets the node's path.
        /// </summary>
        string Context { get; }

        /// <summary>
        /// Gets the connection of the node's server.
        /// </summary>
        SqlOlapConnectionInfoBase Connection { get; }
    }

    /// <summary>
    /// The context menu of a node, served by the node's information as a service.
    /// </summary>
    public interface IMenuHandler
    {
    }

    /// <summary>
    /// A context menu made of WinForms menu items.
    /// </summary>
    public interface IWinformsMenuHandler
    {
        /// <summary>
        /// Gets the menu items.
        /// </summary>
        ToolStripItem[] GetMenuItems();
    }

    /// <summary>
    /// The context menu of a node. Add-ins add their own menus to it; a child is shown through its
    /// <see cref="IWinformsMenuHandler.GetMenuItems"/> or, when it is a <see cref="ToolStripItem"/>, as itself.
    /// </summary>
    public class HierarchyObject : IMenuHandler, IWinformsMenuHandler
    {
        private readonly List<KeyValuePair<string, object>> m_children = new List<KeyValuePair<string, object>>();

        /// <summary>
        /// Adds a menu to the node's context menu.
        /// </summary>
        public void AddChild(string key, object child)
        {
            m_children.Add(new KeyValuePair<string, object>(key, child));
        }

        /// <summary>
        /// Gets the menu items of the children, in the order they were added.
        /// </summary>
        public ToolStripItem[] GetMenuItems()
        {
            var items = new List<ToolStripItem>();
            foreach (var child in m_children)
            {
                if (child.Value is IWinformsMenuHandler handler)
                {
                    items.AddRange(handler.GetMenuItems());
                }
                else if (child.Value is ToolStripItem item)
                {
                    items.Add(item);
                }
            }
            return items.ToArray();
        }
    }

    /// <summary>
    /// A node of the Object Explorer tree; its children are all there from the start, so expanding
    /// ends at once.
    /// </summary>
    public class LazyNode : TreeNode
    {
        private readonly IServiceProvider m_services;

        /// <summary>
        /// Creates a node that serves its node information and context menu.
        /// </summary>
        public LazyNode(string text, IServiceProvider services) : base(text)
        {
            m_services = services;
        }

        /// <summary>
        /// Gets whether the node has children to show.
        /// </summary>
        public bool Expandable
        {
            get { return Nodes.Count > 0; }
        }

        /// <summary>
        /// Gets whether the node is still loading its children.
        /// </summary>
        public bool Expanding
        {
            get { return false; }
        }

        /// <summary>
        /// Gets a service of the node: its <see cref="INodeInformation"/> or its <see cref="IMenuHandler"/>.
        /// </summary>
        public object GetService(Type serviceType)
        {
            return m_services.GetService(serviceType);
        }
    }
}
