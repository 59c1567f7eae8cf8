// Stand-in for SSMS's Object Explorer: a tree of the connected servers and their databases, with the
// service that add-ins reach through the service cache.
using System;
using System.Windows.Forms;
using Microsoft.SqlServer.Management.Common;
using Microsoft.SqlServer.Management.UI.VSIntegration.ObjectExplorer;

namespace SsmsStandIn
{
    /// <summary>
    /// The Object Explorer service: it holds the tree in its field "tree", where add-ins look for it.
    /// </summary>
    public class ObjectExplorerService : IObjectExplorerService, IObjectExplorerEventProvider
    {
        private readonly ObjectExplorerTreeView tree;

        /// <summary>
        /// Creates the service and its empty tree.
        /// </summary>
        public ObjectExplorerService()
        {
            tree = new ObjectExplorerTreeView(this) { Dock = DockStyle.Fill, HideSelection = false };
        }

        /// <summary>
        /// Occurs when another node is selected, before the tree's AfterSelect handlers run.
        /// </summary>
        public event NodesChangedEventHandler SelectionChanged;

        /// <summary>
        /// Gets the tree.
        /// </summary>
        public TreeView Tree
        {
            get { return tree; }
        }

        /// <summary>
        /// Gets the selected node; Object Explorer selects one node at a time.
        /// </summary>
        public void GetSelectedNodes(out int arraySize, out INodeInformation[] nodes)
        {
            var selected = tree.SelectedNode as LazyNode;
            nodes = selected == null ? new INodeInformation[0] : new[] { (INodeInformation)selected.GetService(typeof(INodeInformation)) };
            arraySize = nodes.Length;
        }

        /// <summary>
        /// Adds a server and its databases to the tree; a null user name means Windows authentication.
        /// </summary>
        public LazyNode AddServer(string serverName, string userName, string password, string[] databases)
        {
            var connection = new SqlOlapConnectionInfoBase(serverName, userName, password);
            string context = string.Format("Server[@Name='{0}']", serverName.Replace("'", "''"));
            var serverNode = new LazyNode(serverName + (userName == null ? string.Empty : " (" + userName + ")"), new NodeInformation(context, connection, null));
            foreach (var database in databases)
            {
                string databaseContext = context + string.Format("/Database[@Name='{0}']", database.Replace("'", "''"));
                serverNode.Nodes.Add(new LazyNode(database, new NodeInformation(databaseContext, connection, database)));
            }
            tree.Nodes.Add(serverNode);
            serverNode.Expand();
            return serverNode;
        }

        private void OnSelectionChanged(TreeNode node)
        {
            var info = (INodeInformation)((LazyNode)node).GetService(typeof(INodeInformation));
            SelectionChanged?.Invoke(this, new NodesChangedEventArgs(new[] { info }));
        }

        /// <summary>
        /// The tree, which tells the service of a new selection before its own AfterSelect handlers.
        /// </summary>
        private class ObjectExplorerTreeView : TreeView
        {
            private readonly ObjectExplorerService m_service;

            public ObjectExplorerTreeView(ObjectExplorerService service)
            {
                m_service = service;
            }

            protected override void OnAfterSelect(TreeViewEventArgs e)
            {
                if (e.Node != null)
                {
                    m_service.OnSelectionChanged(e.Node);
                }
                base.OnAfterSelect(e);
            }
        }
    }

    /// <summary>
    /// What a node stands for, and its context menu.
    /// </summary>
    public class NodeInformation : INodeInformation, IServiceProvider
    {
        /// <summary>
        /// Creates the information of a node; the database is null for a server node.
        /// </summary>
        public NodeInformation(string context, SqlOlapConnectionInfoBase connection, string database)
        {
            Context = context;
            Connection = connection;
            Database = database;
        }

        /// <summary>
        /// Gets the node's path.
        /// </summary>
        public string Context { get; }

        /// <summary>
        /// Gets the connection of the node's server.
        /// </summary>
        public SqlOlapConnectionInfoBase Connection { get; }

        /// <summary>
        /// Gets the node's database; null for a server node.
        /// </summary>
        public string Database { get; }

        /// <summary>
        /// Gets the node's context menu.
        /// </summary>
        public HierarchyObject Menu { get; } = new HierarchyObject();

        /// <summary>
        /// Serves this information and the context menu.
        /// </summary>
        public object GetService(Type serviceType)
        {
            if (serviceType == typeof(INodeInformation))
            {
                return this;
            }
            return serviceType == typeof(IMenuHandler) ? Menu : null;
        }
    }
}
