using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Microsoft.SqlServer.TransactSql.ScriptDom;
using SelsaRen.Common.Dependency;

namespace SelsaRen.Common.Scripting
{
    /// <summary>
    /// Finds what the objects of a script depend on: each CREATE statement becomes a
    /// <see cref="ParsedObject"/> (linked to the catalog object the script was written from by
    /// the parser comment before it, or by its name), and the objects its statement names
    /// become its dependencies, resolved in the connected catalogs.
    /// </summary>
    public class ServerParser
    {
        /// <summary>Receives the errors of a parse.</summary>
        public delegate void ParseError(Exception e);

        /// <summary>The expression tools (<see cref="SelsaRen.Common.Dependency.ServerParser.ScriptTools"/>).</summary>
        public class ScriptTools : SelsaRen.Common.Dependency.ServerParser.ScriptTools
        {
        }

        /// <summary>
        /// The order matters. Resolve returns the first class that matches, so within one catalog a
        /// table hides a view or synonym with the same schema and name. Classes not listed here,
        /// such as triggers and schemas, are never resolved.
        /// </summary>
        private static readonly SqlObjClass[] s_referable =
        {
            SqlObjClass.Table, SqlObjClass.View, SqlObjClass.Function, SqlObjClass.Procedure, SqlObjClass.Synonym,
            SqlObjClass.Type, SqlObjClass.Sequence, SqlObjClass.XmlSchemaCollection, SqlObjClass.Queue, SqlObjClass.Default, SqlObjClass.Rule,
        };

        private readonly List<IScripting> m_catalogs = new List<IScripting>();
        private readonly List<ParsedObject> m_parsed = new List<ParsedObject>();

        /// <summary>True to treat INFORMATION_SCHEMA objects as system objects.</summary>
        public bool TreatAllObjectsInInformationSchemaAsSystemObjects { get; set; } = true;
        /// <summary>True to report references to temporary objects.</summary>
        public bool ReportTemporaryObjects { get; set; }
        /// <summary>True to report references to system objects.</summary>
        public bool ReportSystemObjects { get; set; }
        /// <summary>True to skip the dependencies of DROP statements and of principals.</summary>
        public bool SkipScanningDropNonessentialClasses { get; set; }
        /// <summary>Receives the parse errors; null to ignore them.</summary>
        public ParseError OnParseError { get; set; }

        /// <summary>
        /// Resolves names in these catalogs.
        /// </summary>
        public void ConnectToDatabases(IScripting[] catalogs)
        {
            m_catalogs.Clear();
            // Replaces the previous set and drops null entries.
            m_catalogs.AddRange(catalogs.Where(c => c != null));
        }

        /// <summary>
        /// Stops resolving names in the catalogs (all of them when null is given).
        /// </summary>
        public void DisconnectFromDatabases(IScripting[] catalogs)
        {
            if (catalogs == null)
            {
                m_catalogs.Clear();
            }
            else
            {
                m_catalogs.RemoveAll(catalogs.Contains);
            }
        }

        /// <summary>The objects parsed so far.</summary>
        public List<ParsedObject> GetAllParsedObjects()
        {
            // Returns a copy, so callers cannot change the parsed list; the ParsedObject instances
            // themselves are shared.
            return new List<ParsedObject>(m_parsed);
        }

        /// <summary>
        /// Parses a script of the database and records the objects it creates with their dependencies.
        /// </summary>
        public void ParseScript(Stream stream, string databaseName)
        {
            string text;
            // Detects a byte order mark and falls back to UTF-8. The caller's stream is left open.
            using (StreamReader r = new StreamReader(stream, System.Text.Encoding.UTF8, true, 4096, true))
            {
                text = r.ReadToEnd();
            }
            // Passing true starts the parse with QUOTED_IDENTIFIER on.
            TSql160Parser parser = new TSql160Parser(true);
            IList<Microsoft.SqlServer.TransactSql.ScriptDom.ParseError> errors;
            TSqlScript script;
            using (StringReader sr = new StringReader(text))
            {
                script = parser.Parse(sr, out errors) as TSqlScript;
            }
            foreach (Microsoft.SqlServer.TransactSql.ScriptDom.ParseError e in errors)
            {
                // Every error is reported, as in "Sales(3,14): message", and the work goes on with
                // whatever script the parser built. Without OnParseError the errors are dropped.
                OnParseError?.Invoke(new FormatException(string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0}({1},{2}): {3}", databaseName, e.Line, e.Column, e.Message)));
            }
            if (script == null)
            {
                return;
            }
            // Markers are found in the raw text, including any inside string literals, and group 1
            // is the catalog key. Statement offsets index this same string, so the text must not
            // change between the parse and this match.
            MatchCollection markers = Regex.Matches(text, @"/\*@object (.*?)\*/");
            foreach (TSqlStatement st in script.Batches.SelectMany(b => b.Statements))
            {
                ItemClass kind;
                SchemaObjectName name = Created(st, out kind);
                if (name == null)
                {
                    continue;
                }
                // A CREATE that names no schema is filed under dbo.
                ParsedObject po = new ParsedObject { ObjectName = name.BaseIdentifier.Value, SchemaName = name.SchemaIdentifier?.Value ?? "dbo", ObjectType = kind };
                // The last marker before the statement applies, so one marker covers every
                // following statement up to the next marker.
                Match marker = markers.Cast<Match>().LastOrDefault(m => m.Index < st.StartOffset);
                // The catalogs are asked for the key in connection order. When none yields an
                // object, the name is resolved instead.
                po.ScripterSqlObject = (marker != null ? m_catalogs.Select(c => c.Objects[marker.Groups[1].Value]).FirstOrDefault(o => o != null) : null)
                    ?? Resolve(po.SchemaName, po.ObjectName);
                ReferenceCollector collector = new ReferenceCollector();
                // The visitor walks the whole statement, nested queries included.
                st.Accept(collector);
                foreach (SchemaObjectName r in collector.Names)
                {
                    AddDependency(po, r);
                }
                m_parsed.Add(po);
            }
        }

        private void AddDependency(ParsedObject po, SchemaObjectName r)
        {
            string name = r.BaseIdentifier?.Value;
            // Names with both a server part and a database part are skipped. A name with only a
            // database part is kept and resolved by schema and name alone.
            if (string.IsNullOrEmpty(name) || (r.DatabaseIdentifier != null && r.ServerIdentifier != null))
            {
                return;
            }
            string schema = r.SchemaIdentifier?.Value;
            // The check covers both # and ## names.
            if (name.StartsWith("#", StringComparison.Ordinal) && !ReportTemporaryObjects)
            {
                return;
            }
            bool system = string.Equals(schema, "sys", StringComparison.OrdinalIgnoreCase)
                || (TreatAllObjectsInInformationSchemaAsSystemObjects && string.Equals(schema, "INFORMATION_SCHEMA", StringComparison.OrdinalIgnoreCase));
            if (system && !ReportSystemObjects)
            {
                return;
            }
            // A reference to the object itself is not a dependency. Here an unqualified name
            // counts as dbo.
            if (string.Equals(name, po.ObjectName, StringComparison.OrdinalIgnoreCase) && string.Equals(schema ?? "dbo", po.SchemaName, StringComparison.OrdinalIgnoreCase))
            {
                return;
            }
            // The comparison uses the schema as written, so T and dbo.T become two separate
            // entries.
            if (po.Dependencies.Any(d => string.Equals(d.ObjectName, name, StringComparison.OrdinalIgnoreCase) && string.Equals(d.SchemaName, schema, StringComparison.OrdinalIgnoreCase)))
            {
                return;
            }
            // An unqualified name is tried first in the creating object's schema, then in dbo.
            // Inside sales.P, a reference to T looks for sales.T and then dbo.T.
            ISqlObject target = Resolve(schema ?? po.SchemaName, name) ?? (schema == null ? Resolve("dbo", name) : null);
            po.Dependencies.Add(new ObjectRef
            {
                ObjectName = name,
                SchemaName = schema,
                IsSystemObject = system,
                ScripterSqlObject = target,
                ObjectType = target != null ? ItemClassOf(target) : ItemClass.Unknown,
            });
        }

        /// <summary>
        /// Catalogs are searched in connection order, each through s_referable in order, and the
        /// first hit wins.
        /// </summary>
        private ISqlObject Resolve(string schema, string name)
        {
            foreach (IScripting c in m_catalogs)
            {
                foreach (SqlObjClass k in s_referable)
                {
                    ISqlObject o = c.GetObject(k, schema, name, true);
                    if (o != null)
                    {
                        return o;
                    }
                }
            }
            return null;
        }

        private static ItemClass ItemClassOf(ISqlObject o)
        {
            // Sequence, and every other class without a case, maps to Unknown.
            switch (o.ObjectClass)
            {
                case SqlObjClass.Table: return ItemClass.Table;
                case SqlObjClass.View: return ItemClass.View;
                case SqlObjClass.Procedure: return o is Sql2005CLRProcedure ? ItemClass.CLRStoredProcedure : ItemClass.StoredProcedure;
                case SqlObjClass.Function: return o is Sql2005Aggregate ? ItemClass.Aggregate : ItemClass.Function;
                case SqlObjClass.Synonym: return ItemClass.SimpleSynonym;
                case SqlObjClass.Type: return o is Sql2005Type t && t.IsAssemblyType ? ItemClass.CLRUserDefinedType : ItemClass.UserDataType;
                case SqlObjClass.XmlSchemaCollection: return ItemClass.XmlSchemaCollection;
                case SqlObjClass.Queue: return ItemClass.ServiceQueue;
                case SqlObjClass.Default: return ItemClass.Default;
                case SqlObjClass.Rule: return ItemClass.Rule;
                default: return ItemClass.Unknown;
            }
        }

        private static SchemaObjectName Created(TSqlStatement st, out ItemClass kind)
        {
            kind = ItemClass.Unknown;
            // The *StatementBody cases match CREATE, ALTER and CREATE OR ALTER alike, so an ALTER
            // also yields a ParsedObject.
            switch (st)
            {
                case CreateTableStatement t: kind = ItemClass.Table; return t.SchemaObjectName;
                case ViewStatementBody v: kind = ItemClass.View; return v.SchemaObjectName;
                // Only a procedure with EXTERNAL NAME has a MethodSpecifier.
                case ProcedureStatementBody p: kind = p.MethodSpecifier != null ? ItemClass.CLRStoredProcedure : ItemClass.StoredProcedure; return p.ProcedureReference?.Name;
                case FunctionStatementBody f: kind = ItemClass.Function; return f.Name;
                case TriggerStatementBody tr: kind = ItemClass.Trigger; return tr.Name;
                case CreateTypeStatement ty: kind = ItemClass.UserDataType; return ty.Name;
                case CreateSynonymStatement s: kind = ItemClass.SimpleSynonym; return s.Name;
                case CreateDefaultStatement d: kind = ItemClass.Default; return d.Name;
                case CreateRuleStatement r: kind = ItemClass.Rule; return r.Name;
                case CreateXmlSchemaCollectionStatement x: kind = ItemClass.XmlSchemaCollection; return x.Name;
                case CreateQueueStatement q: kind = ItemClass.ServiceQueue; return q.Name;
                default: return null;
            }
        }

        /// <summary>
        /// Collects the names of the objects a statement refers to.
        /// </summary>
        private class ReferenceCollector : TSqlFragmentVisitor
        {
            public readonly List<SchemaObjectName> Names = new List<SchemaObjectName>();

            public override void Visit(NamedTableReference node)
            {
                Names.Add(node.SchemaObject);
            }

            public override void Visit(SchemaObjectFunctionTableReference node)
            {
                Names.Add(node.SchemaObject);
            }

            public override void Visit(FunctionCall node)
            {
                // Only calls with a one-part target are kept, and that part is taken as the
                // schema: dbo.f(1) gives dbo.f. Calls with no target, such as built-ins, are not
                // recorded.
                if (node.CallTarget is MultiPartIdentifierCallTarget t && t.MultiPartIdentifier.Count == 1)
                {
                    SchemaObjectName n = new SchemaObjectName();
                    // SchemaObjectName reads its last identifier as the base name and the one
                    // before it as the schema.
                    n.Identifiers.Add(t.MultiPartIdentifier.Identifiers[0]);
                    n.Identifiers.Add(node.FunctionName);
                    Names.Add(n);
                }
            }

            public override void Visit(ExecutableProcedureReference node)
            {
                if (node.ProcedureReference?.ProcedureReference?.Name != null)
                {
                    Names.Add(node.ProcedureReference.ProcedureReference.Name);
                }
            }

            public override void Visit(ForeignKeyConstraintDefinition node)
            {
                Names.Add(node.ReferenceTableName);
            }

            public override void Visit(UserDataTypeReference node)
            {
                Names.Add(node.Name);
            }

            public override void Visit(TriggerObject node)
            {
                // A trigger ON DATABASE or ON ALL SERVER names no object.
                if (node.Name != null)
                {
                    Names.Add(node.Name);
                }
            }
        }
    }
}
