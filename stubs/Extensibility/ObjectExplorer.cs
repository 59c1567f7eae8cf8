// Stand-in for the IDE wrapper host's view of the IDE's Object Explorer (SelsaRen.Common.Extensibility):
// the selected node and a look-up of nodes. The host's tree (WrapperHost) keeps it up to date.
using System;
using System.Collections.Generic;
using System.Linq;
using SelsaRen.Common.Extensibility.Enums;

namespace SelsaRen.Common.Extensibility
{
    /// <summary>
    /// The IDE's Object Explorer.
    /// </summary>
    public class ObjectExplorer
    {
        private SQLNode m_selectedNode;

        /// <summary>
        /// Occurs when the add-in selects a node.
        /// </summary>
        internal event Action<SQLNode> NodeSelecting;

        /// <summary>
        /// Gets the nodes of the connected servers and their databases.
        /// </summary>
        internal List<SQLNode> Nodes { get; } = new List<SQLNode>();

        /// <summary>
        /// Gets or sets the selected node; null when none is selected.
        /// </summary>
        public SQLNode SelectedSQLNode
        {
            get
            {
                return m_selectedNode;
            }
            set
            {
                NodeSelecting?.Invoke(value);
                m_selectedNode = value;
            }
        }

        /// <summary>
        /// Gets the kind of the selected node.
        /// </summary>
        public ServerObjectType SelectedNodeType
        {
            get { return m_selectedNode == null ? ServerObjectType.None : m_selectedNode.ObjType; }
        }

        /// <summary>
        /// Finds the node of the given type and name on the session's server; null when there is none.
        /// </summary>
        public SQLNode GetNode(EFCurrentSession session, string type, string schema, string name, string parentName)
        {
            return Nodes.FirstOrDefault(n => string.Equals(n.Session.Session.ServerName, session.Session.ServerName, StringComparison.OrdinalIgnoreCase)
                && string.Equals(n.Type, type, StringComparison.OrdinalIgnoreCase)
                && string.Equals(n.Name, name, StringComparison.OrdinalIgnoreCase)
                && string.Equals(n.Schema ?? string.Empty, schema ?? string.Empty, StringComparison.OrdinalIgnoreCase));
        }
    }

    /// <summary>
    /// A node of Object Explorer: a server or a database.
    /// </summary>
    public class SQLNode
    {
        /// <summary>
        /// Creates a node under its parent (null for a server).
        /// </summary>
        public SQLNode(string name, ServerObjectType objType, SQLNode parent, EFCurrentSession session)
        {
            Name = name;
            ObjType = objType;
            Parent = parent;
            Session = session;
        }

        /// <summary>
        /// Gets the name.
        /// </summary>
        public string Name { get; }

        /// <summary>
        /// Gets the schema; servers and databases have none.
        /// </summary>
        public string Schema
        {
            get { return null; }
        }

        /// <summary>
        /// Gets the kind.
        /// </summary>
        public ServerObjectType ObjType { get; }

        /// <summary>
        /// Gets the kind's name, e.g. "Database".
        /// </summary>
        public string Type
        {
            get { return ObjType.ToString(); }
        }

        /// <summary>
        /// Gets the parent node; null for a server.
        /// </summary>
        public SQLNode Parent { get; }

        /// <summary>
        /// Gets the parent's name; null for a server.
        /// </summary>
        public string ParentName
        {
            get { return Parent == null ? null : Parent.Name; }
        }

        /// <summary>
        /// Gets the connection of the node.
        /// </summary>
        public EFCurrentSession Session { get; }
    }
}
