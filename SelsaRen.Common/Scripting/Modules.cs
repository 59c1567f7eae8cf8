using System;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;

namespace SelsaRen.Common.Scripting
{
    /// <summary>
    /// The bodies of a module, by number (a numbered procedure has several).
    /// </summary>
    public class BodiesCollection : SubObjectsCollection
    {
        /// <summary>
        /// The bodies of <paramref name="owner"/>.
        /// </summary>
        public BodiesCollection(ISqlObject owner) : base(owner)
        {
        }

        /// <summary>
        /// Writes every body, in number order, each followed by GO.
        /// </summary>
        public bool ScriptCreate(StreamWriter script)
        {
            foreach (SqlBody b in Items.OfType<SqlBody>().OrderBy(x => x.Number))
            {
                script.Write(b.Body.TrimEnd());
                script.Write((b.Formater ?? ScriptFormatProvider.Default).Go);
            }
            return Count > 0;
        }

        /// <summary>The bodies by their number.</summary>
        public override IDictionary AsIDictionary
        {
            get
            {
                SortedList list = new SortedList();
                foreach (SqlBody b in Items)
                {
                    list[b.Number] = b;
                }
                return list;
            }
        }
    }

    public partial class SqlBody
    {
        /// <summary>
        /// A body.
        /// </summary>
        public SqlBody()
        {
            objectClass = SqlObjClass.Script;
        }

        /// <summary>The key: the parent's key and the number.</summary>
        public override string Key
        {
            get { return (Parent != null ? Parent.Key : string.Empty) + "/Body." + Number.ToString(CultureInfo.InvariantCulture); }
        }

        /// <summary>The body's text.</summary>
        public override string CreateStatement
        {
            get { return Body; }
        }

        /// <summary>
        /// Writes the body as ALTER (its first CREATE replaced), after its module's SET options.
        /// </summary>
        public bool ScriptAlter(SqlBody body, StreamWriter script)
        {
            if (body == null || string.IsNullOrEmpty(body.Body))
            {
                return false;
            }
            (body.Parent as SqlCommentedObject)?.ScriptAnsi(script);
            script.Write(SqlCommentedObject.ReplaceCreateByAlter(body.Body).TrimEnd());
            script.Write(Fmt.Go);
            return true;
        }

        /// <summary>
        /// Returns the body as ALTER.
        /// </summary>
        public bool ScriptAlter(SqlBody body, out string script)
        {
            return ScriptToString(sw => ScriptAlter(body, sw), out script);
        }

        /// <summary>Bodies are dropped with their object.</summary>
        public override string DropStatement
        {
            get { return (Parent as SqlObject)?.DropStatement; }
        }
    }

    public partial class SqlCommentedObject
    {
        private BodiesCollection m_bodies;

        /// <summary>The bodies of the module.</summary>
        public BodiesCollection Bodies
        {
            get
            {
                if (m_bodies == null)
                {
                    m_bodies = new BodiesCollection(this);
                    Collections["Bodies"] = m_bodies;
                }
                return m_bodies;
            }
        }

        /// <summary>The parameters.</summary>
        public ColumnsCollection Parameters { get { return Coll(); } }

        /// <summary>The first body, or null.</summary>
        public SqlBody Body
        {
            get { return Bodies.Items.OfType<SqlBody>().OrderBy(x => x.Number).FirstOrDefault(); }
        }

        /// <summary>The text of the first body (the whole CREATE statement).</summary>
        public string BodyText
        {
            get
            {
                SqlBody b = Body;
                return b != null ? b.Body : string.Empty;
            }
            set
            {
                SqlBody b = Bodies.Items.OfType<SqlBody>().OrderBy(x => x.Number).FirstOrDefault();
                if (b == null)
                {
                    b = new SqlBody { Number = 1 };
                    Bodies.Add(b);
                }
                b.Body = value;
            }
        }

        /// <summary>The definition: the bodies' text.</summary>
        public override string CreateStatement
        {
            get
            {
                string body = BodyText;
                if (string.IsNullOrEmpty(body))
                {
                    return DefinitionText;
                }
                return Opt.AddWithEncryption && !IsEncripted ? Fmt.AddWithEncryption(body) : body;
            }
        }

        /// <summary>
        /// Writes SET QUOTED_IDENTIFIER and SET ANSI_NULLS as the module was created with.
        /// </summary>
        public void ScriptAnsi(StreamWriter script)
        {
            if (Opt.IgnoreANSIOptions)
            {
                return;
            }
            script.Write("SET QUOTED_IDENTIFIER " + (IsQuotedIdentifierOn ? "ON" : "OFF") + Fmt.Go);
            script.Write("SET ANSI_NULLS " + (IsAnsiNullsOn ? "ON" : "OFF") + Fmt.Go);
        }

        /// <summary>
        /// Writes the module: the SET options, each body, the permissions and extended properties.
        /// </summary>
        public override bool ScriptCreate(StreamWriter script)
        {
            if (IsEncripted && string.IsNullOrEmpty(BodyText))
            {
                return false;
            }
            WriteParserComment(script);
            ScriptAnsi(script);
            if (Bodies.Count > 1)
            {
                foreach (SqlBody b in Bodies.Items.OfType<SqlBody>().OrderBy(x => x.Number))
                {
                    script.Write(b.Body.TrimEnd());
                    script.Write(Fmt.Go);
                }
            }
            else
            {
                string create = CreateStatement;
                if (string.IsNullOrEmpty(create))
                {
                    return false;
                }
                script.Write(create.TrimEnd());
                script.Write(Fmt.Go);
            }
            ScriptCreatePermissions(script);
            CreateExProperties(script);
            return true;
        }

        /// <summary>
        /// The text with its first CREATE (outside comments) replaced by ALTER.
        /// </summary>
        public static string ReplaceCreateByAlter(string body)
        {
            Match m = Regex.Match(body, @"(/\*.*?\*/|--[^\r\n]*|\s)*\bCREATE\b", RegexOptions.Singleline | RegexOptions.IgnoreCase);
            if (!m.Success || m.Index != 0)
            {
                return body;
            }
            int at = m.Index + m.Length - "CREATE".Length;
            return body.Substring(0, at) + "ALTER" + body.Substring(at + "CREATE".Length);
        }
    }

    public partial class SqlView
    {
        /// <summary>
        /// A view.
        /// </summary>
        public SqlView()
        {
            objectClass = SqlObjClass.View;
        }

        /// <summary>The columns.</summary>
        public ColumnsCollection Columns { get { return Coll(); } }
        /// <summary>The indexes of an indexed view.</summary>
        public ColumnsCollection Indexes { get { return Coll(); } }
        /// <summary>The statistics.</summary>
        public ColumnsCollection Statistics { get { return Coll(); } }

        /// <summary>VIEW.</summary>
        protected override string SqlKeyword
        {
            get { return "VIEW"; }
        }

        /// <summary>Writes the view and its indexes.</summary>
        public override bool ScriptCreate(StreamWriter script)
        {
            bool result = base.ScriptCreate(script);
            if (result)
            {
                ScriptCreateIndexes(script);
                ScriptCreateStatistics(script);
            }
            return result;
        }

        /// <summary>Writes the indexes.</summary>
        public void ScriptCreateIndexes(StreamWriter script)
        {
            if (!Opt.IgnoreIndexes)
            {
                ScriptAll(Indexes, script, true);
            }
        }

        /// <summary>Writes the statistics.</summary>
        public void ScriptCreateStatistics(StreamWriter script)
        {
            if (!Opt.IgnoreStatistics)
            {
                ScriptAll(Statistics, script, true);
            }
        }

        /// <summary>Drops the statistics.</summary>
        public void ScriptDropStatistics(StreamWriter script)
        {
            ScriptAll(Statistics, script, false);
        }
    }

    public partial class SqlProcedure
    {
        /// <summary>
        /// A procedure.
        /// </summary>
        public SqlProcedure()
        {
            objectClass = SqlObjClass.Procedure;
        }

        /// <summary>PROCEDURE.</summary>
        protected override string SqlKeyword
        {
            get { return "PROCEDURE"; }
        }
    }

    public partial class SqlFunction
    {
        /// <summary>
        /// A function.
        /// </summary>
        public SqlFunction()
        {
            objectClass = SqlObjClass.Function;
        }

        /// <summary>The columns a table valued function returns.</summary>
        public ColumnsCollection Columns { get { return Coll(); } }

        /// <summary>The return value as a parameter.</summary>
        public SqlParameter ReturnParameter
        {
            get { return Coll().Count > 0 ? Coll()[0] as SqlParameter : null; }
            set
            {
                Coll().Clear();
                if (value != null)
                {
                    Coll().Add(value);
                }
            }
        }

        /// <summary>FUNCTION.</summary>
        protected override string SqlKeyword
        {
            get { return "FUNCTION"; }
        }
    }

    public partial class Sql2005Aggregate
    {
        /// <summary>"Aggregate".</summary>
        public override string ObjectClassName
        {
            get { return "Aggregate"; }
        }

        /// <summary>AGGREGATE.</summary>
        protected override string SqlKeyword
        {
            get { return "AGGREGATE"; }
        }
    }

    public partial class Sql2008CLRTableValuedFunction
    {
        /// <summary>The ORDER columns of the function.</summary>
        public ColumnsCollection OrderColumns { get { return Coll(); } }
    }

    public partial class SqlTrigger
    {
        /// <summary>
        /// A DML trigger.
        /// </summary>
        public SqlTrigger()
        {
            objectClass = SqlObjClass.Trigger;
        }

        /// <summary>The table or view of the trigger, from the catalog.</summary>
        public ISqlObject Parent
        {
            get
            {
                if (Catalog == null || string.IsNullOrEmpty(ParentName))
                {
                    return null;
                }
                return Catalog.GetObject(SqlObjClass.Table, ParentOwner ?? string.Empty, ParentName, true)
                    ?? Catalog.GetObject(SqlObjClass.View, ParentOwner ?? string.Empty, ParentName, true);
            }
            set
            {
                ParentOwner = value?.Owner;
                ParentName = value?.Name;
            }
        }

        /// <summary>TRIGGER.</summary>
        protected override string SqlKeyword
        {
            get { return "TRIGGER"; }
        }

        /// <summary>The qualified name of the trigger's table or view.</summary>
        protected virtual string OnTarget
        {
            get { return Fmt.BuildQualifiedName(ParentOwner, ParentName); }
        }

        /// <summary>
        /// Writes DISABLE TRIGGER when the trigger is disabled (ENABLE too when asked for).
        /// </summary>
        public void ScriptDisabledState(StreamWriter script, bool enableToo)
        {
            if (IsDisabled)
            {
                script.Write(string.Format(CultureInfo.InvariantCulture, "DISABLE TRIGGER {0} ON {1}", QualifiedName, OnTarget) + Fmt.Go);
            }
            else if (enableToo)
            {
                script.Write(string.Format(CultureInfo.InvariantCulture, "ENABLE TRIGGER {0} ON {1}", QualifiedName, OnTarget) + Fmt.Go);
            }
        }

        /// <summary>
        /// Writes sp_settriggerorder for the orders of this trigger that differ from the other's
        /// (all when there is no other; None for orders the other has and this one lacks when
        /// asked for).
        /// </summary>
        public void ScriptTriggerOrder(StreamWriter script, bool resetToo, SqlTrigger other)
        {
            WriteOrder(script, "INSERT", IsFirstInsert, IsLastInsert, other?.IsFirstInsert, other?.IsLastInsert, resetToo);
            WriteOrder(script, "UPDATE", IsFirstUpdate, IsLastUpdate, other?.IsFirstUpdate, other?.IsLastUpdate, resetToo);
            WriteOrder(script, "DELETE", IsFirstDelete, IsLastDelete, other?.IsFirstDelete, other?.IsLastDelete, resetToo);
        }

        private void WriteOrder(StreamWriter script, string statement, bool first, bool last, bool? otherFirst, bool? otherLast, bool resetToo)
        {
            string order = first ? "First" : last ? "Last" : "None";
            bool changed = otherFirst == null ? first || last : first != otherFirst.Value || last != otherLast.Value;
            if (!changed || (order == "None" && !resetToo))
            {
                return;
            }
            script.Write(string.Format(CultureInfo.InvariantCulture, "EXEC sp_settriggerorder N{0}, N'{1}', N'{2}'",
                Fmt.SqlQuoted(QualifiedName), order, statement) + Fmt.Go);
        }
    }

    public partial class Sql2005DDLTrigger
    {
        /// <summary>
        /// A database DDL trigger.
        /// </summary>
        public Sql2005DDLTrigger()
        {
            objectClass = SqlObjClass.DdlTrigger;
        }

        /// <summary>The events the trigger fires on.</summary>
        public ColumnsCollection EventTypes { get { return Coll(); } }

        /// <summary>The name (DDL triggers have no schema).</summary>
        public override string QualifiedName
        {
            get { return Fmt.SquareQuoted(Name); }
        }

        /// <summary>DROP TRIGGER name ON DATABASE.</summary>
        public override string DropStatement
        {
            get { return "DROP TRIGGER " + QualifiedName + " ON DATABASE"; }
        }

        /// <summary>The condition that is true when the trigger exists.</summary>
        public override string ExistsStatement
        {
            get { return "EXISTS (SELECT 1 FROM sys.triggers WHERE parent_class = 0 AND name = N" + Fmt.SqlQuoted(Name) + ")"; }
        }

        /// <summary>
        /// Writes DISABLE TRIGGER ... ON DATABASE when the trigger is disabled (ENABLE too when asked for).
        /// </summary>
        public void ScriptDisabledState(StreamWriter script, bool enableToo)
        {
            if (IsDisabled || enableToo)
            {
                script.Write((IsDisabled ? "DISABLE" : "ENABLE") + " TRIGGER " + QualifiedName + " ON DATABASE" + Fmt.Go);
            }
        }
    }

    public partial class Sql2005CLRTrigger
    {
        /// <summary>The events the trigger fires on.</summary>
        public ColumnsCollection EventTypes { get { return Coll(); } }
    }

    public partial class Sql2005EventType
    {
        /// <summary>
        /// An event.
        /// </summary>
        public Sql2005EventType()
        {
            objectClass = SqlObjClass.Script;
        }
    }

    public partial class SqlDefault
    {
        /// <summary>
        /// A bound default.
        /// </summary>
        public SqlDefault()
        {
            objectClass = SqlObjClass.Default;
        }

        /// <summary>DEFAULT.</summary>
        protected override string SqlKeyword
        {
            get { return "DEFAULT"; }
        }
    }

    public partial class SqlRule
    {
        /// <summary>
        /// A rule.
        /// </summary>
        public SqlRule()
        {
            objectClass = SqlObjClass.Rule;
        }

        /// <summary>RULE.</summary>
        protected override string SqlKeyword
        {
            get { return "RULE"; }
        }
    }

    public partial class SqlParameter
    {
        /// <summary>
        /// A parameter.
        /// </summary>
        public SqlParameter()
        {
            objectClass = SqlObjClass.Script;
        }
    }
}
