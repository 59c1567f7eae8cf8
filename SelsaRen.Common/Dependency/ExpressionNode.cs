using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using Microsoft.SqlServer.TransactSql.ScriptDom;

namespace SelsaRen.Common.Dependency
{
    /// <summary>
    /// A node of an expression's tree: its kind (the construct), its value (operators, literals,
    /// options) and its child nodes. Two trees are equal when their kinds, values and children
    /// are, so expressions that differ only in parentheses, white space, comments or the case of
    /// names compare equal.
    /// </summary>
    public class ExpressionNode
    {
        /// <summary>
        /// A node of the kind and value.
        /// </summary>
        public ExpressionNode(string kind, string value)
        {
            Kind = kind;
            Value = value ?? string.Empty;
        }

        /// <summary>The construct (the parser's name for it).</summary>
        public string Kind { get; private set; }

        /// <summary>The operator, literal or options of the node.</summary>
        public string Value { get; private set; }

        /// <summary>The child nodes.</summary>
        public List<ExpressionNode> Childs { get; } = new List<ExpressionNode>();

        /// <summary>
        /// True when the other tree has the same kinds, values and children.
        /// </summary>
        public override bool Equals(object obj)
        {
            ExpressionNode other = obj as ExpressionNode;
            if (other == null || other.GetType() != GetType() || other.Kind != Kind
                || !string.Equals(other.Value, Value, StringComparison.Ordinal) || other.Childs.Count != Childs.Count)
            {
                return false;
            }
            for (int i = 0; i < Childs.Count; i++)
            {
                if (!Equals(Childs[i], other.Childs[i]))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// The hash of the kind and value.
        /// </summary>
        public override int GetHashCode()
        {
            return (Kind + "|" + Value).GetHashCode();
        }

        #region building

        /// <summary>
        /// The tree of a fragment: parentheses are skipped, column references become
        /// <see cref="IdentifierNode"/>s, function calls <see cref="FunctionNode"/>s, every other
        /// construct a node with its simple properties as value and its fragments as children.
        /// </summary>
        internal static ExpressionNode Build(TSqlFragment f)
        {
            switch (f)
            {
                case null:
                    return null;
                case ParenthesisExpression p:
                    return Build(p.Expression);
                case BooleanParenthesisExpression bp:
                    return Build(bp.Expression);
                case ColumnReferenceExpression c:
                {
                    IList<Identifier> ids = c.MultiPartIdentifier?.Identifiers ?? new List<Identifier>();
                    return new IdentifierNode(ids.Count > 0 ? ids[ids.Count - 1].Value : c.ColumnType.ToString(), ids.Count > 1 ? ids[ids.Count - 2].Value : null);
                }
                case FunctionCall fc:
                {
                    string schema = (fc.CallTarget as MultiPartIdentifierCallTarget)?.MultiPartIdentifier.Identifiers.Last().Value;
                    FunctionNode node = new FunctionNode(fc.FunctionName.Value, schema);
                    foreach (ScalarExpression p in fc.Parameters)
                    {
                        node.Childs.Add(Build(p));
                    }
                    return node;
                }
                case Identifier id:
                    return new ExpressionNode("Identifier", id.Value.ToLowerInvariant());
                case Literal l:
                    return new ExpressionNode(l.LiteralType.ToString(), l.Value);
            }
            StringBuilder value = new StringBuilder();
            List<ExpressionNode> children = new List<ExpressionNode>();
            foreach (PropertyInfo pi in f.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance).OrderBy(x => x.Name, StringComparer.Ordinal))
            {
                if (pi.GetIndexParameters().Length > 0 || pi.DeclaringType == typeof(TSqlFragment))
                {
                    continue;
                }
                object v = pi.GetValue(f, null);
                if (v is TSqlFragment child)
                {
                    children.Add(Build(child));
                }
                else if (v is IEnumerable list && !(v is string))
                {
                    foreach (object item in list)
                    {
                        if (item is TSqlFragment itemFragment)
                        {
                            children.Add(Build(itemFragment));
                        }
                    }
                }
                else if (v is Enum || v is bool || v is string || v is int)
                {
                    value.Append(pi.Name).Append('=').Append(v).Append(';');
                }
            }
            ExpressionNode result = new ExpressionNode(f.GetType().Name, value.ToString());
            result.Childs.AddRange(children);
            return result;
        }

        #endregion
    }

    /// <summary>
    /// A column reference in an expression.
    /// </summary>
    public class IdentifierNode : ExpressionNode
    {
        /// <summary>
        /// A reference to the column, qualified by the table when given.
        /// </summary>
        public IdentifierNode(string columnName, string tableName)
            : base("Column", ((tableName == null ? string.Empty : tableName + ".") + columnName).ToLowerInvariant())
        {
            ColumnName = columnName;
            TableName = tableName;
        }

        /// <summary>The column's name.</summary>
        public string ColumnName { get; private set; }

        /// <summary>The table's name or alias, or null.</summary>
        public string TableName { get; private set; }
    }

    /// <summary>
    /// A function call in an expression.
    /// </summary>
    public class FunctionNode : ExpressionNode
    {
        /// <summary>
        /// A call of the function, qualified by the schema when given.
        /// </summary>
        public FunctionNode(string objectName, string schemaName)
            : base("Function", ((schemaName == null ? string.Empty : schemaName + ".") + objectName).ToLowerInvariant())
        {
            ObjectName = objectName;
            SchemaName = schemaName;
        }

        /// <summary>The function's name.</summary>
        public string ObjectName { get; private set; }

        /// <summary>The function's schema, or null.</summary>
        public string SchemaName { get; private set; }
    }
}
