using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;

namespace SelsaRen.Common.Scripting
{
    /// <summary>
    /// Sub-objects found by their id.
    /// </summary>
    public class SubObjectsById
    {
        private readonly Dictionary<int, SqlSubObject> m_byId = new Dictionary<int, SqlSubObject>();

        /// <summary>
        /// The sub-objects of the collection by id.
        /// </summary>
        public SubObjectsById(SubObjectsCollection collection)
        {
            foreach (ISqlObject o in collection)
            {
                SqlSubObject sub = o as SqlSubObject;
                if (sub != null)
                {
                    m_byId[sub.Id] = sub;
                }
            }
        }

        /// <summary>The sub-object of the id, or null.</summary>
        public SqlSubObject this[int id]
        {
            get
            {
                SqlSubObject o;
                return m_byId.TryGetValue(id, out o) ? o : null;
            }
        }

        /// <summary>True when a sub-object has the id.</summary>
        public bool Contains(int id)
        {
            return m_byId.ContainsKey(id);
        }
    }

    public partial class SqlTable
    {
        #region construction

        /// <summary>
        /// An empty table.
        /// </summary>
        public SqlTable()
        {
            objectClass = SqlObjClass.Table;
        }

        #endregion

        #region sub-objects

        /// <summary>The columns.</summary>
        public ColumnsCollection Columns { get { return Coll(); } }
        /// <summary>The indexes (neither primary key nor unique constraints).</summary>
        public ColumnsCollection Indexes { get { return Coll(); } }
        /// <summary>The primary key (at most one).</summary>
        public ColumnsCollection PrimaryKeys { get { return Coll(); } }
        /// <summary>The unique constraints.</summary>
        public ColumnsCollection Uniques { get { return Coll(); } }
        /// <summary>The foreign keys of the table.</summary>
        public ColumnsCollection ForeignKeys { get { return Coll(); } }
        /// <summary>The check constraints.</summary>
        public ColumnsCollection Checks { get { return Coll(); } }
        /// <summary>The default constraints.</summary>
        public ColumnsCollection Defaults { get { return Coll(); } }
        /// <summary>The defaults bound to columns.</summary>
        public ColumnsCollection BoundDefaults { get { return Coll(); } }
        /// <summary>The rules bound to columns.</summary>
        public ColumnsCollection BoundRules { get { return Coll(); } }
        /// <summary>The statistics.</summary>
        public ColumnsCollection Statistics { get { return Coll(); } }
        /// <summary>The full-text index (at most one).</summary>
        public ColumnsCollection FulltextIndexes { get { return Coll(); } }

        /// <summary>The primary key, or null.</summary>
        public SqlPrimaryKey PrimaryKey
        {
            get { return PrimaryKeys.Count > 0 ? PrimaryKeys[0] as SqlPrimaryKey : null; }
        }

        /// <summary>The full-text index, or null.</summary>
        public SqlFulltextIndex FulltextIndex
        {
            get { return FulltextIndexes.Count > 0 ? FulltextIndexes[0] as SqlFulltextIndex : null; }
        }

        /// <summary>The foreign keys of other tables (and this one) that reference this table.</summary>
        public SubObjectsCollection References
        {
            get
            {
                SubObjectsCollection result = new SubObjectsCollection();
                if (Catalog == null)
                {
                    return result;
                }
                foreach (ISqlObject o in Catalog.Tables)
                {
                    SqlTable t = o as SqlTable;
                    foreach (SqlReference fk in t.ForeignKeys)
                    {
                        if (fk.RefTable == this)
                        {
                            result.Add(fk);
                        }
                    }
                }
                return result;
            }
        }

        /// <summary>The DML triggers on the table (from the catalog's triggers).</summary>
        public SubObjectsCollection Triggers
        {
            get
            {
                SubObjectsCollection result = new SubObjectsCollection();
                if (Catalog != null)
                {
                    foreach (SqlTrigger trg in Catalog.Triggers)
                    {
                        if (trg.Parent == this)
                        {
                            result.Add(trg);
                        }
                    }
                }
                return result;
            }
        }

        /// <summary>The foreign keys by id.</summary>
        public SubObjectsById ForeignKeysById { get { return new SubObjectsById(ForeignKeys); } }
        /// <summary>The bound defaults by the default's id.</summary>
        public SubObjectsById BoundDefaultsById { get { return new SubObjectsById(BoundDefaults); } }
        /// <summary>The bound rules by the rule's id.</summary>
        public SubObjectsById BoundRulesById { get { return new SubObjectsById(BoundRules); } }

        /// <summary>
        /// Adds a column.
        /// </summary>
        public void AddColumn(SqlColumn column)
        {
            Columns.Add(column);
        }

        /// <summary>
        /// Removes a column.
        /// </summary>
        public void RemoveColumn(SqlColumn column)
        {
            Columns.Remove(column);
        }

        /// <summary>The identity column, or null.</summary>
        public SqlColumn IdentityColumn
        {
            get { return Columns.Items.OfType<SqlColumn>().FirstOrDefault(c => c.IsIdentity); }
        }

        /// <summary>True when a column is an identity.</summary>
        public bool HasIdentity
        {
            get { return IdentityColumn != null; }
        }

        /// <summary>True when a column is computed.</summary>
        public bool HasComputedColumns
        {
            get { return Columns.Items.OfType<SqlColumn>().Any(c => c.IsComputed); }
        }

        #endregion

        #region file groups

        /// <summary>"ON [filegroup]" of the table, or empty.</summary>
        public string FileGroupStatement
        {
            get { return OnFileGroup(FileGroupName); }
        }

        /// <summary>"TEXTIMAGE_ON [filegroup]" of the table, or empty.</summary>
        public string FileGroupImageStatement
        {
            get { return string.IsNullOrEmpty(FileGroupImageName) || Opt.IgnoreFileGroups ? string.Empty : "TEXTIMAGE_ON " + Fmt.SquareQuoted(FileGroupImageName); }
        }

        /// <summary>"ON [filegroup]", or empty when there is none or file groups are ignored.</summary>
        protected internal string OnFileGroup(string fileGroup)
        {
            return string.IsNullOrEmpty(fileGroup) || Opt.IgnoreFileGroups ? string.Empty : "ON " + Fmt.SquareQuoted(fileGroup);
        }

        #endregion

        #region scripting

        /// <summary>
        /// The CREATE TABLE statement for the name: columns with their defaults, the primary
        /// key, the unique and (unless ignored) the check constraints, and the file groups.
        /// </summary>
        public string ScriptTableBody(string qualifiedName)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("CREATE TABLE ").Append(qualifiedName).Append(Fmt.Cr).Append("(").Append(Fmt.Cr);
            bool first = true;
            foreach (SqlColumn c in Columns)
            {
                sb.Append(first ? string.Empty : "," + Fmt.Cr).Append(Fmt.Tab).Append(c.Definition);
                SqlDefaultConstraint dc = c.DefaultConstraint;
                if (dc != null && !Opt.IgnoreDefaults)
                {
                    sb.Append(" ").Append(dc.InlineDefinition);
                }
                first = false;
            }
            if (!Opt.IgnorePrimaryKeys)
            {
                foreach (SqlIndexedConstraint pk in PrimaryKeys)
                {
                    sb.Append(",").Append(Fmt.Cr).Append(Fmt.Tab).Append(pk.InlineDefinition);
                }
            }
            if (!Opt.IgnoreUniques)
            {
                foreach (SqlIndexedConstraint u in Uniques)
                {
                    sb.Append(",").Append(Fmt.Cr).Append(Fmt.Tab).Append(u.InlineDefinition);
                }
            }
            if (!Opt.IgnoreChecks)
            {
                foreach (SqlCheckConstraint ch in Checks)
                {
                    sb.Append(",").Append(Fmt.Cr).Append(Fmt.Tab).Append(ch.InlineDefinition);
                }
            }
            sb.Append(Fmt.Cr).Append(")");
            string fg = FileGroupStatement;
            if (fg.Length > 0)
            {
                sb.Append(" ").Append(fg);
            }
            string img = FileGroupImageStatement;
            if (img.Length > 0)
            {
                sb.Append(" ").Append(img);
            }
            return sb.ToString();
        }

        /// <summary>The CREATE TABLE statement.</summary>
        public override string CreateStatement
        {
            get { return ScriptTableBody(QualifiedName); }
        }

        /// <summary>The condition that is true when the table exists.</summary>
        public override string ExistsStatement
        {
            get
            {
                return string.Format(CultureInfo.InvariantCulture,
                    "EXISTS (SELECT 1 FROM sys.tables WHERE object_id = OBJECT_ID(N{0}))", Fmt.SqlQuoted(QualifiedName));
            }
        }

        /// <summary>
        /// Writes the whole table: CREATE TABLE, indexes, foreign keys, bound rules and defaults,
        /// statistics, full-text index, permissions and extended properties.
        /// </summary>
        public override bool ScriptCreate(StreamWriter script)
        {
            string fkPart, after;
            ScriptCreate(script, out fkPart, out after);
            script.Write(fkPart);
            script.Write(after);
            return true;
        }

        /// <summary>
        /// Returns the table's script in <paramref name="script"/> and its foreign keys apart in
        /// <paramref name="fkPart"/>, so they can be created after every table exists.
        /// </summary>
        public bool ScriptCreate(out string script, out string fkPart)
        {
            string fk = null, after = null;
            bool result = ScriptToString(sw =>
            {
                ScriptCreate(sw, out fk, out after);
                sw.Write(after);
                return true;
            }, out script);
            fkPart = fk;
            return result;
        }

        /// <summary>
        /// Writes CREATE TABLE and its indexes; returns the foreign keys in
        /// <paramref name="fkPart"/> and what follows the table (bound objects, statistics,
        /// full-text index, permissions, extended properties) in <paramref name="afterTable"/>.
        /// </summary>
        public virtual bool ScriptCreate(StreamWriter script, out string fkPart, out string afterTable)
        {
            WriteParserComment(script);
            script.Write(CreateStatement);
            script.Write(Fmt.Go);
            ScriptCreateIndexes(script);
            string fk;
            ScriptToString(sw => { ScriptCreateForeignKeys(sw); return true; }, out fk);
            fkPart = fk;
            string after;
            ScriptToString(sw =>
            {
                ScriptCreateBoundDefaults(sw);
                ScriptCreateBoundRules(sw);
                ScriptCreateStatistics(sw);
                ScriptCreateFulltextIndexes(sw);
                ScriptCreatePermissions(sw);
                CreateExProperties(sw);
                return true;
            }, out after);
            afterTable = after;
            return true;
        }

        /// <summary>Writes the indexes.</summary>
        public void ScriptCreateIndexes(StreamWriter script)
        {
            if (!Opt.IgnoreIndexes)
            {
                ScriptAll(Indexes, script, true);
            }
        }

        /// <summary>Drops the indexes.</summary>
        public void ScriptDropIndexes(StreamWriter script)
        {
            ScriptAll(Indexes, script, false);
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

        /// <summary>Adds the primary key.</summary>
        public void ScriptCreatePrimaryKey(StreamWriter script)
        {
            ScriptAll(PrimaryKeys, script, true);
        }

        /// <summary>Drops the primary key.</summary>
        public void ScriptDropPrimaryKey(StreamWriter script)
        {
            ScriptAll(PrimaryKeys, script, false);
        }

        /// <summary>Adds the unique constraints.</summary>
        public void ScriptCreateUniques(StreamWriter script)
        {
            ScriptAll(Uniques, script, true);
        }

        /// <summary>Drops the unique constraints.</summary>
        public void ScriptDropUniques(StreamWriter script)
        {
            ScriptAll(Uniques, script, false);
        }

        /// <summary>Adds the foreign keys, unless they are ignored.</summary>
        public void ScriptCreateForeignKeys(StreamWriter script)
        {
            if (!Opt.IgnoreForeignKeys)
            {
                ScriptAll(ForeignKeys, script, true);
            }
        }

        /// <summary>Drops the foreign keys.</summary>
        public void ScriptDropForeignKeys(StreamWriter script)
        {
            ScriptAll(ForeignKeys, script, false);
        }

        /// <summary>Adds the foreign keys that reference this table.</summary>
        public void ScriptCreateReferences(StreamWriter script)
        {
            ScriptAll(References, script, true);
        }

        /// <summary>Drops the foreign keys that reference this table.</summary>
        public void ScriptDropReferences(StreamWriter script)
        {
            ScriptAll(References, script, false);
        }

        /// <summary>Drops the check constraints.</summary>
        public void ScriptDropChecks(StreamWriter script)
        {
            ScriptAll(Checks, script, false);
        }

        /// <summary>Adds the default constraints.</summary>
        public void ScriptCreateDefaults(StreamWriter script)
        {
            ScriptAll(Defaults, script, true);
        }

        /// <summary>Drops the default constraints.</summary>
        public void ScriptDropDefaults(StreamWriter script)
        {
            ScriptAll(Defaults, script, false);
        }

        /// <summary>Binds the bound defaults.</summary>
        public void ScriptCreateBoundDefaults(StreamWriter script)
        {
            if (!Opt.IgnoreBoundDefaults)
            {
                ScriptAll(BoundDefaults, script, true);
            }
        }

        /// <summary>Unbinds the bound defaults.</summary>
        public void ScriptDropBoundDefaults(StreamWriter script)
        {
            ScriptAll(BoundDefaults, script, false);
        }

        /// <summary>Binds the bound rules.</summary>
        public void ScriptCreateBoundRules(StreamWriter script)
        {
            if (!Opt.IgnoreBoundRules)
            {
                ScriptAll(BoundRules, script, true);
            }
        }

        /// <summary>Unbinds the bound rules.</summary>
        public void ScriptDropBoundRules(StreamWriter script)
        {
            ScriptAll(BoundRules, script, false);
        }

        /// <summary>Writes the full-text index.</summary>
        public void ScriptCreateFulltextIndexes(StreamWriter script)
        {
            if (!Opt.IgnoreFullTextIndexes)
            {
                ScriptAll(FulltextIndexes, script, true);
            }
        }

        #endregion
    }
}

namespace SelsaRen.Common.Scripting
{
    public partial class Sql2005Table
    {
        /// <summary>The XML indexes.</summary>
        public ColumnsCollection XmlIndexes { get { return Coll(); } }

        /// <summary>Drops the XML indexes.</summary>
        public void ScriptDropXmlIndexes(StreamWriter script)
        {
            ScriptAll(XmlIndexes, script, false);
        }

        /// <summary>Writes the table and its XML indexes (after the others, a primary XML index needs the clustered key).</summary>
        public override bool ScriptCreate(StreamWriter script, out string fkPart, out string afterTable)
        {
            bool result = base.ScriptCreate(script, out fkPart, out afterTable);
            if (!Opt.IgnoreIndexes)
            {
                ScriptAll(XmlIndexes, script, true);
            }
            return result;
        }
    }

    public partial class Sql2008Table
    {
        /// <summary>The FILESTREAM file group, or null.</summary>
        public Sql2005FileGroup FileStreamGroup
        {
            get { return string.IsNullOrEmpty(FileStreamGroupName) ? null : new Sql2005FileGroup { Name = FileStreamGroupName, Id = FileStreamGroupId }; }
        }
    }

    public partial class Sql2016Table
    {
        /// <summary>The history table of a system-versioned table, from the catalog.</summary>
        public SqlTable HistoryTable
        {
            get { return string.IsNullOrEmpty(HistoryTableName) ? null : Catalog?.GetObject(SqlObjClass.Table, HistoryTableOwner ?? string.Empty, HistoryTableName, true) as SqlTable; }
        }
    }

    public partial class Sql2005View
    {
        /// <summary>The full-text index (at most one).</summary>
        public ColumnsCollection FulltextIndexes { get { return Coll(); } }

        /// <summary>The full-text index, or null.</summary>
        public SqlFulltextIndex FulltextIndex
        {
            get { return FulltextIndexes.Count > 0 ? FulltextIndexes[0] as SqlFulltextIndex : null; }
        }
    }
}
