using System;
using System.Globalization;
using System.Linq;
using System.Text;

namespace SelsaRen.Common.Scripting
{
    public abstract partial class SqlObject
    {
        /// <summary>The physical partitions with their data compression.</summary>
        public ColumnsCollection PhysicalPartitions { get { return Coll(); } }

        /// <summary>
        /// " WITH (DATA_COMPRESSION = ...)" when a partition is compressed and compression is
        /// not ignored; empty otherwise.
        /// </summary>
        protected string DataCompressionOption
        {
            get
            {
                if (Opt.IgnoreDataCompression || Level < ScriptCompatibilityLevel.Sql2008)
                {
                    return string.Empty;
                }
                Sql2008Partition p = PhysicalPartitions.Items.OfType<Sql2008Partition>()
                    .FirstOrDefault(x => !string.IsNullOrEmpty(x.DataCompression) && !string.Equals(x.DataCompression, "NONE", StringComparison.OrdinalIgnoreCase));
                return p == null ? string.Empty : "DATA_COMPRESSION = " + p.DataCompression;
            }
        }
    }

    public partial class Sql2008OrderColumn
    {
        /// <summary>
        /// A column of an index or key.
        /// </summary>
        public Sql2008OrderColumn()
        {
            objectClass = SqlObjClass.Column;
        }

        /// <summary>
        /// A column of an index or key of the name and order.
        /// </summary>
        public Sql2008OrderColumn(string name, bool descending) : this()
        {
            Name = name;
            IsDescending = descending;
        }
    }

    public partial class Sql2008Partition
    {
        /// <summary>
        /// A partition.
        /// </summary>
        public Sql2008Partition()
        {
            objectClass = SqlObjClass.Partition;
        }
    }

    public partial class SqlConstraint
    {
        /// <summary>
        /// "ALTER TABLE ... NOCHECK CONSTRAINT name" for a disabled constraint, after the prefix;
        /// empty for an enabled one.
        /// </summary>
        public string ScriptDisableState(string prefix)
        {
            if (!IsDisabled || Opt.IgnoreEnabledState)
            {
                return string.Empty;
            }
            return prefix + string.Format(CultureInfo.InvariantCulture, "ALTER TABLE {0} NOCHECK CONSTRAINT {1}", ParentName, QualifiedName) + Fmt.Go;
        }

        /// <summary>The constraint's definition inside CREATE TABLE.</summary>
        public virtual string InlineDefinition
        {
            get { return string.Empty; }
        }

        /// <summary>ALTER TABLE ADD of the constraint.</summary>
        public override string CreateStatement
        {
            get { return string.Format(CultureInfo.InvariantCulture, "ALTER TABLE {0} ADD {1}", ParentName, InlineDefinition); }
        }
    }

    public partial class SqlColumnConstraint
    {
        /// <summary>The expression in parentheses.</summary>
        protected string Expression
        {
            get
            {
                string b = (Body ?? string.Empty).Trim();
                return b.StartsWith("(", StringComparison.Ordinal) ? b : "(" + b + ")";
            }
        }
    }

    public partial class SqlCheckConstraint
    {
        /// <summary>
        /// A check constraint.
        /// </summary>
        public SqlCheckConstraint()
        {
            objectClass = SqlObjClass.CheckConstraint;
        }

        /// <summary>"CONSTRAINT name CHECK [NOT FOR REPLICATION] (expression)".</summary>
        public override string InlineDefinition
        {
            get
            {
                return string.Format(CultureInfo.InvariantCulture, "CONSTRAINT {0} CHECK {1}{2}", QualifiedName,
                    NotForReplication && !Opt.IgnoreNotForReplication ? "NOT FOR REPLICATION " : string.Empty, Expression);
            }
        }

        /// <summary>ALTER TABLE WITH [NO]CHECK ADD CONSTRAINT ... CHECK, then NOCHECK when disabled.</summary>
        public override string CreateStatement
        {
            get
            {
                return string.Format(CultureInfo.InvariantCulture, "ALTER TABLE {0} WITH {1} ADD {2}", ParentName,
                    WithNoCheck && !Opt.IgnoreWithNoCheck ? "NOCHECK" : "CHECK", InlineDefinition)
                    + (IsDisabled && !Opt.IgnoreEnabledState ? Fmt.Go + string.Format(CultureInfo.InvariantCulture, "ALTER TABLE {0} NOCHECK CONSTRAINT {1}", ParentName, QualifiedName) : string.Empty);
            }
        }
    }

    public partial class SqlDefaultConstraint
    {
        /// <summary>
        /// A default constraint.
        /// </summary>
        public SqlDefaultConstraint()
        {
            objectClass = SqlObjClass.DefaultConstraint;
        }

        /// <summary>"CONSTRAINT name DEFAULT (expression)", as written after the column.</summary>
        public override string InlineDefinition
        {
            get { return string.Format(CultureInfo.InvariantCulture, "CONSTRAINT {0} DEFAULT {1}", QualifiedName, Expression); }
        }

        /// <summary>ALTER TABLE ADD CONSTRAINT ... DEFAULT ... FOR column.</summary>
        public override string CreateStatement
        {
            get
            {
                return string.Format(CultureInfo.InvariantCulture, "ALTER TABLE {0} ADD {1} FOR {2}", ParentName, InlineDefinition, Fmt.SquareQuoted(ColumnName));
            }
        }
    }

    public partial class SqlIndexedConstraint
    {
        /// <summary>The key columns.</summary>
        public ColumnsCollection Columns { get { return Coll(); } }

        /// <summary>The INCLUDE columns.</summary>
        public ColumnsCollection IncludedColumns { get { return Coll(); } }

        /// <summary>The key columns as a list, with DESC where descending.</summary>
        public string ColList
        {
            get { return Columns.ColList; }
        }

        /// <summary>"ON [filegroup]" of the constraint's index, or empty.</summary>
        public string FileGroupStatement
        {
            get { return string.IsNullOrEmpty(FileGroupName) || Opt.IgnoreFileGroups ? string.Empty : "ON " + Fmt.SquareQuoted(FileGroupName); }
        }

        /// <summary>The word of the constraint: PRIMARY KEY or UNIQUE.</summary>
        protected virtual string ConstraintWord
        {
            get { return "PRIMARY KEY"; }
        }

        /// <summary>The options in WITH (...) of the constraint's index.</summary>
        protected string IndexOptions
        {
            get
            {
                StringBuilder sb = new StringBuilder();
                if (FillFactor > 0 && FillFactor < 100 && !Opt.IgnoreFillfactor)
                {
                    sb.Append("FILLFACTOR = ").Append(FillFactor.ToString(CultureInfo.InvariantCulture));
                }
                if (IsPadIndex)
                {
                    sb.Append(sb.Length > 0 ? ", " : string.Empty).Append("PAD_INDEX = ON");
                }
                if (!Opt.IgnoreIndexLock)
                {
                    if (!AllowRowLocks)
                    {
                        sb.Append(sb.Length > 0 ? ", " : string.Empty).Append("ALLOW_ROW_LOCKS = OFF");
                    }
                    if (!AllowPageLocks)
                    {
                        sb.Append(sb.Length > 0 ? ", " : string.Empty).Append("ALLOW_PAGE_LOCKS = OFF");
                    }
                }
                string dc = DataCompressionOption;
                if (dc.Length > 0)
                {
                    sb.Append(sb.Length > 0 ? ", " : string.Empty).Append(dc);
                }
                return sb.Length > 0 ? " WITH (" + sb + ")" : string.Empty;
            }
        }

        /// <summary>"CONSTRAINT name PRIMARY KEY|UNIQUE [NON]CLUSTERED (columns) [WITH (...)] [ON fg]".</summary>
        public override string InlineDefinition
        {
            get
            {
                string fg = FileGroupStatement;
                return string.Format(CultureInfo.InvariantCulture, "CONSTRAINT {0} {1} {2} ({3}){4}{5}", QualifiedName, ConstraintWord,
                    IsClustered ? "CLUSTERED" : "NONCLUSTERED", ColList, IndexOptions, fg.Length > 0 ? " " + fg : string.Empty);
            }
        }
    }

    public partial class SqlPrimaryKey
    {
        /// <summary>
        /// A primary key.
        /// </summary>
        public SqlPrimaryKey()
        {
            objectClass = SqlObjClass.PrimaryKey;
        }
    }

    public partial class Sql2008PrimaryKey
    {
        /// <summary>The partitioning column, or null.</summary>
        public SqlColumn PartitionColumn
        {
            get { return string.IsNullOrEmpty(PartitionColumnName) ? null : (Parent as SqlTable)?.Columns.ByName(PartitionColumnName); }
        }
    }

    public partial class SqlUnique
    {
        /// <summary>
        /// A unique constraint.
        /// </summary>
        public SqlUnique()
        {
            objectClass = SqlObjClass.UniqueKey;
        }

        /// <summary>UNIQUE.</summary>
        protected override string ConstraintWord
        {
            get { return "UNIQUE"; }
        }
    }

    public partial class SqlReference
    {
        /// <summary>
        /// A foreign key.
        /// </summary>
        public SqlReference()
        {
            objectClass = SqlObjClass.ForeignKeyConstraint;
        }

        /// <summary>The columns of the referencing table.</summary>
        public ColumnsCollection FKColumns { get { return Coll(); } }

        /// <summary>The columns of the referenced table.</summary>
        public ColumnsCollection RefColumns { get { return Coll(); } }

        /// <summary>The referencing table (the parent).</summary>
        public SqlTable FKTable
        {
            get { return Parent as SqlTable ?? (ParentObject?.Catalog?.GetObject(SqlObjClass.Table, FKTableOwner ?? string.Empty, FKTableName, true) as SqlTable); }
        }

        /// <summary>The referenced table, from the catalog.</summary>
        public SqlTable RefTable
        {
            get { return ParentObject?.Catalog?.GetObject(SqlObjClass.Table, RefTableOwner ?? string.Empty, RefTableName, true) as SqlTable; }
        }

        /// <summary>The referenced table's qualified name.</summary>
        protected string RefTableQualifiedName
        {
            get { return RefTable != null ? RefTable.QualifiedName : Fmt.BuildQualifiedName(RefTableOwner, RefTableName); }
        }

        /// <summary>True when the other foreign key has the same tables and columns.</summary>
        public override bool Matches(ISqlObject other)
        {
            SqlReference r = other as SqlReference;
            if (r == null)
            {
                return false;
            }
            return Fmt.CaseOptedEqualNames(RefTableName, r.RefTableName) && Fmt.CaseOptedEqualNames(RefTableOwner, r.RefTableOwner)
                && Fmt.CaseOptedEqualNames(FKColumns.NamesList, r.FKColumns.NamesList) && Fmt.CaseOptedEqualNames(RefColumns.NamesList, r.RefColumns.NamesList);
        }

        private static string ActionText(SqlReferentialAction action)
        {
            switch (action)
            {
                case SqlReferentialAction.Cascade:
                    return "CASCADE";
                case SqlReferentialAction.SetNull:
                    return "SET NULL";
                case SqlReferentialAction.SetDefault:
                    return "SET DEFAULT";
                default:
                    return null;
            }
        }

        /// <summary>"CONSTRAINT name FOREIGN KEY (columns) REFERENCES table (columns) [ON DELETE ...] [ON UPDATE ...]".</summary>
        public override string InlineDefinition
        {
            get
            {
                StringBuilder sb = new StringBuilder();
                sb.AppendFormat(CultureInfo.InvariantCulture, "CONSTRAINT {0} FOREIGN KEY ({1}) REFERENCES {2} ({3})", QualifiedName,
                    FKColumns.ColList, RefTableQualifiedName, RefColumns.ColList);
                if (!Opt.IgnoreForeignKeysActions)
                {
                    string del = ActionText(DeleteActionType) ?? (DeleteCascade ? "CASCADE" : null);
                    string upd = ActionText(UpdateActionType) ?? (UpdateCascade ? "CASCADE" : null);
                    if (del != null)
                    {
                        sb.Append(" ON DELETE ").Append(del);
                    }
                    if (upd != null)
                    {
                        sb.Append(" ON UPDATE ").Append(upd);
                    }
                }
                if (NotForReplication && !Opt.IgnoreNotForReplication)
                {
                    sb.Append(" NOT FOR REPLICATION");
                }
                return sb.ToString();
            }
        }

        /// <summary>ALTER TABLE WITH [NO]CHECK ADD CONSTRAINT ... FOREIGN KEY, then NOCHECK when disabled.</summary>
        public override string CreateStatement
        {
            get
            {
                return string.Format(CultureInfo.InvariantCulture, "ALTER TABLE {0} WITH {1} ADD {2}", ParentName,
                    WithNoCheck && !Opt.IgnoreWithNoCheck ? "NOCHECK" : "CHECK", InlineDefinition)
                    + (IsDisabled && !Opt.IgnoreEnabledState ? Fmt.Go + string.Format(CultureInfo.InvariantCulture, "ALTER TABLE {0} NOCHECK CONSTRAINT {1}", ParentName, QualifiedName) : string.Empty);
            }
        }
    }

    public partial class SqlIndex
    {
        /// <summary>
        /// An index.
        /// </summary>
        public SqlIndex()
        {
            objectClass = SqlObjClass.Index;
        }

        /// <summary>The key columns.</summary>
        public ColumnsCollection Columns { get { return Coll(); } }

        /// <summary>The INCLUDE columns.</summary>
        public ColumnsCollection IncludedColumns { get { return Coll(); } }

        /// <summary>The key columns as a list, with DESC where descending.</summary>
        public string ColList
        {
            get { return Columns.ColList; }
        }

        /// <summary>"ON [filegroup]" of the index, or empty.</summary>
        public string FileGroupStatement
        {
            get { return string.IsNullOrEmpty(FileGroupName) || Opt.IgnoreFileGroups ? string.Empty : "ON " + Fmt.SquareQuoted(FileGroupName); }
        }

        /// <summary>The condition that is true when the index exists.</summary>
        public override string ExistsStatement
        {
            get
            {
                return string.Format(CultureInfo.InvariantCulture,
                    "EXISTS (SELECT 1 FROM sys.indexes WHERE name = N{0} AND object_id = OBJECT_ID(N{1}))", Fmt.SqlQuoted(Name), Fmt.SqlQuoted(ParentName));
            }
        }

        /// <summary>The kind words after CREATE: [UNIQUE] [NON]CLUSTERED [COLUMNSTORE].</summary>
        protected virtual string IndexKind
        {
            get { return (IsUnique ? "UNIQUE " : string.Empty) + (IsClustered ? "CLUSTERED" : "NONCLUSTERED"); }
        }

        /// <summary>CREATE INDEX with its columns, INCLUDE, WHERE, options and file group.</summary>
        public override string CreateStatement
        {
            get
            {
                StringBuilder sb = new StringBuilder();
                sb.AppendFormat(CultureInfo.InvariantCulture, "CREATE {0} INDEX {1} ON {2}", IndexKind, QualifiedName, ParentName);
                if (Columns.Count > 0)
                {
                    sb.Append(" (").Append(ColList).Append(")");
                }
                if (IncludedColumns.Count > 0 && Level >= ScriptCompatibilityLevel.Sql2005)
                {
                    sb.Append(" INCLUDE (").Append(IncludedColumns.ColList).Append(")");
                }
                if (!string.IsNullOrEmpty(FilterDefinition) && Level >= ScriptCompatibilityLevel.Sql2008)
                {
                    sb.Append(" WHERE ").Append(FilterDefinition);
                }
                StringBuilder opts = new StringBuilder();
                if (FillFactor > 0 && FillFactor < 100 && !Opt.IgnoreFillfactor)
                {
                    opts.Append("FILLFACTOR = ").Append(FillFactor.ToString(CultureInfo.InvariantCulture));
                }
                if (IgnoreDupKeys)
                {
                    opts.Append(opts.Length > 0 ? ", " : string.Empty).Append("IGNORE_DUP_KEY = ON");
                }
                if (NoRecompute)
                {
                    opts.Append(opts.Length > 0 ? ", " : string.Empty).Append("STATISTICS_NORECOMPUTE = ON");
                }
                string dc = DataCompressionOption;
                if (dc.Length > 0)
                {
                    opts.Append(opts.Length > 0 ? ", " : string.Empty).Append(dc);
                }
                if (opts.Length > 0)
                {
                    sb.Append(" WITH (").Append(opts).Append(")");
                }
                string fg = FileGroupStatement;
                if (fg.Length > 0)
                {
                    sb.Append(" ").Append(fg);
                }
                return sb.ToString();
            }
        }

        /// <summary>DROP INDEX name ON table (DROP INDEX table.name for SQL Server 2000).</summary>
        public override string DropStatement
        {
            get
            {
                return Level < ScriptCompatibilityLevel.Sql2005
                    ? string.Format(CultureInfo.InvariantCulture, "DROP INDEX {0}.{1}", ParentName, QualifiedName)
                    : string.Format(CultureInfo.InvariantCulture, "DROP INDEX {0} ON {1}", QualifiedName, ParentName);
            }
        }
    }

    public partial class Sql2012Index
    {
        /// <summary>Adds COLUMNSTORE to the kind.</summary>
        protected override string IndexKind
        {
            get { return IsColumnstoreIndex ? (IsClustered ? "CLUSTERED COLUMNSTORE" : "NONCLUSTERED COLUMNSTORE") : base.IndexKind; }
        }
    }

    public partial class Sql2005XmlIndex
    {
        /// <summary>
        /// An XML index.
        /// </summary>
        public Sql2005XmlIndex()
        {
            objectClass = SqlObjClass.SQL_XML_INDEX;
        }

        /// <summary>CREATE [PRIMARY] XML INDEX name ON table (column) [USING XML INDEX name FOR kind].</summary>
        public override string CreateStatement
        {
            get
            {
                string s = string.Format(CultureInfo.InvariantCulture, "CREATE {0}XML INDEX {1} ON {2} ({3})", IsPrimary ? "PRIMARY " : string.Empty,
                    QualifiedName, ParentName, Fmt.SquareQuoted(ColumnName));
                if (!IsPrimary && !string.IsNullOrEmpty(UsingXmlIndexName))
                {
                    s += " USING XML INDEX " + Fmt.SquareQuoted(UsingXmlIndexName) + " FOR " + (SecondaryType ?? "PATH");
                }
                return s;
            }
        }
    }

    public partial class SqlStatistics
    {
        /// <summary>
        /// Statistics.
        /// </summary>
        public SqlStatistics()
        {
            objectClass = SqlObjClass.Statistics;
        }

        /// <summary>The columns of the statistics.</summary>
        public ColumnsCollection Columns { get { return Coll(); } }

        /// <summary>CREATE STATISTICS name ON table (columns).</summary>
        public override string CreateStatement
        {
            get
            {
                return string.Format(CultureInfo.InvariantCulture, "CREATE STATISTICS {0} ON {1} ({2}){3}", QualifiedName, ParentName, Columns.ColList,
                    NoRecompute ? " WITH NORECOMPUTE" : string.Empty);
            }
        }

        /// <summary>DROP STATISTICS table.name.</summary>
        public override string DropStatement
        {
            get { return string.Format(CultureInfo.InvariantCulture, "DROP STATISTICS {0}.{1}", ParentName, QualifiedName); }
        }
    }

    public partial class SqlFulltextIndex
    {
        /// <summary>
        /// A full-text index.
        /// </summary>
        public SqlFulltextIndex()
        {
            objectClass = SqlObjClass.FullTextIndex;
        }

        /// <summary>The indexed columns.</summary>
        public ColumnsCollection Columns { get { return Coll(); } }

        /// <summary>The indexed columns as a list.</summary>
        public string ColList
        {
            get { return Columns.NamesList; }
        }

        /// <summary>The full-text catalog, from the catalog.</summary>
        public ISqlObject FulltextCatalog
        {
            get { return ParentObject?.Catalog?.GetObject(SqlObjClass.FullTextCatalog, string.Empty, FulltextCatalogName, true); }
        }

        /// <summary>The unique index the full-text index is keyed by.</summary>
        public ISqlObject UniqueIndex
        {
            get
            {
                SqlTable t = Parent as SqlTable;
                if (t == null || string.IsNullOrEmpty(UniqueIndexName))
                {
                    return null;
                }
                return t.PrimaryKeys.Items.Concat(t.Uniques.Items).Concat(t.Indexes.Items)
                    .FirstOrDefault(i => string.Equals(i.Name, UniqueIndexName, StringComparison.OrdinalIgnoreCase));
            }
        }

        /// <summary>CREATE FULLTEXT INDEX ON table (columns) KEY INDEX name [ON catalog].</summary>
        public override string CreateStatement
        {
            get
            {
                StringBuilder cols = new StringBuilder();
                foreach (ISqlObject c in Columns)
                {
                    cols.Append(cols.Length > 0 ? ", " : string.Empty).Append(Fmt.SquareQuoted(c.Name));
                }
                return string.Format(CultureInfo.InvariantCulture, "CREATE FULLTEXT INDEX ON {0} ({1}) KEY INDEX {2}{3}", ParentName, cols,
                    Fmt.SquareQuoted(UniqueIndexName), string.IsNullOrEmpty(FulltextCatalogName) ? string.Empty : " ON " + Fmt.SquareQuoted(FulltextCatalogName));
            }
        }

        /// <summary>DROP FULLTEXT INDEX ON table.</summary>
        public override string DropStatement
        {
            get { return "DROP FULLTEXT INDEX ON " + ParentName; }
        }
    }

    public partial class SqlBoundObject
    {
        /// <summary>The bound object's kind word in sp_bind... (default or rule).</summary>
        protected virtual string BindWord
        {
            get { return "default"; }
        }

        /// <summary>What the object is bound to: table.column, or a type.</summary>
        protected string BoundTo
        {
            get { return string.IsNullOrEmpty(ColumnName) ? ParentName : ParentName + "." + Fmt.SquareQuoted(ColumnName); }
        }

        /// <summary>EXEC sp_bind... N'object', N'table.column'.</summary>
        public override string CreateStatement
        {
            get
            {
                return string.Format(CultureInfo.InvariantCulture, "EXEC sp_bind{0} N{1}, N{2}", BindWord,
                    Fmt.SqlQuoted(Fmt.BuildQualifiedName(OwnerName, Name)), Fmt.SqlQuoted(BoundTo));
            }
        }

        /// <summary>EXEC sp_unbind... N'table.column'.</summary>
        public override string DropStatement
        {
            get { return string.Format(CultureInfo.InvariantCulture, "EXEC sp_unbind{0} N{1}", BindWord, Fmt.SqlQuoted(BoundTo)); }
        }
    }

    public partial class SqlBoundDefault
    {
        /// <summary>
        /// A bound default.
        /// </summary>
        public SqlBoundDefault()
        {
            objectClass = SqlObjClass.Default;
        }
    }

    public partial class SqlBoundRule
    {
        /// <summary>
        /// A bound rule.
        /// </summary>
        public SqlBoundRule()
        {
            objectClass = SqlObjClass.Rule;
        }

        /// <summary>rule.</summary>
        protected override string BindWord
        {
            get { return "rule"; }
        }
    }
}
