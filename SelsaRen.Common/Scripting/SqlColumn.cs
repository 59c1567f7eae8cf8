using System;
using System.Globalization;
using System.Linq;
using System.Text;

namespace SelsaRen.Common.Scripting
{
    public partial class SqlColumn
    {
        /// <summary>
        /// An empty column.
        /// </summary>
        public SqlColumn()
        {
            objectClass = SqlObjClass.Column;
        }

        /// <summary>The display name of the kind.</summary>
        public override string ObjectClassName
        {
            get { return "Column"; }
        }

        /// <summary>The table (or view, table type) of the column.</summary>
        protected SqlObject Table
        {
            get { return Parent as SqlObject; }
        }

        /// <summary>
        /// The length in characters (bytes for binary kinds); -1 for max.
        /// </summary>
        public int Length
        {
            get
            {
                string t = (NativeTypeName ?? string.Empty).ToLowerInvariant();
                return MaxLength > 0 && (t == "nchar" || t == "nvarchar") ? MaxLength / 2 : MaxLength;
            }
        }

        /// <summary>True when the column's type is a user defined type.</summary>
        public bool HasUserType
        {
            get { return !string.IsNullOrEmpty(UserTypeName) && !string.Equals(UserTypeName, NativeTypeName, StringComparison.OrdinalIgnoreCase); }
        }

        /// <summary>True for large object types (text, ntext, image, xml and the max types).</summary>
        public bool IsBlob
        {
            get
            {
                string t = (NativeTypeName ?? string.Empty).ToLowerInvariant();
                return t == "text" || t == "ntext" || t == "image" || t == "xml" || (MaxLength == -1 && (t == "varchar" || t == "nvarchar" || t == "varbinary"));
            }
        }

        /// <summary>True for timestamp (rowversion) columns.</summary>
        public bool IsTimestamp
        {
            get
            {
                string t = (NativeTypeName ?? string.Empty).ToLowerInvariant();
                return t == "timestamp" || t == "rowversion";
            }
        }

        /// <summary>The class of the column's native type.</summary>
        public ClassOfNativeType ClassOfThisNativeType
        {
            get { return SqlDataType.ClassNativeType(NativeTypeName, false); }
        }

        /// <summary>True when COLLATE is written with the column (character types when collations are not ignored).</summary>
        public bool IncludeCollation
        {
            get { return !string.IsNullOrEmpty(Collation) && !Opt.IgnoreCollations && !IsComputed; }
        }

        /// <summary>The type of the column: the user type, or the native type with its length, precision and scale.</summary>
        public string TypeStatement
        {
            get
            {
                if (HasUserType)
                {
                    return Fmt.BuildQualifiedName(UserTypeOwner, UserTypeName);
                }
                string t = (NativeTypeName ?? string.Empty).ToLowerInvariant();
                int prec = t == "decimal" || t == "numeric" || t == "float" ? Precision : Length;
                return Fmt.BuildTypeStatement(NativeTypeName, prec, Scale, false, true);
            }
        }

        /// <summary>
        /// The column's definition in CREATE TABLE and ALTER COLUMN (name, type, collation,
        /// identity, ROWGUIDCOL, nullability; computed columns their expression).
        /// </summary>
        public virtual string Definition
        {
            get
            {
                StringBuilder sb = new StringBuilder(QualifiedName);
                if (IsComputed)
                {
                    sb.Append(" ");
                    ComputedDefinition(sb);
                    return sb.ToString();
                }
                sb.Append(" ").Append(TypeStatement);
                if (IncludeCollation)
                {
                    sb.Append(" COLLATE ").Append(Collation);
                }
                AppendOptions(sb);
                if (IsIdentity && !Opt.IgnoreIdentity)
                {
                    sb.AppendFormat(CultureInfo.InvariantCulture, " IDENTITY({0}, {1})", IdentSeed, IdentIncr);
                    if (IsIdentityNotForReplication && !Opt.IgnoreNotForReplication)
                    {
                        sb.Append(" NOT FOR REPLICATION");
                    }
                }
                if (IsRowGuidCol)
                {
                    sb.Append(" ROWGUIDCOL");
                }
                sb.Append(IsNullable ? " NULL" : " NOT NULL");
                return sb.ToString();
            }
        }

        /// <summary>Appends the options of newer versions (SPARSE, FILESTREAM, MASKED ...).</summary>
        protected virtual void AppendOptions(StringBuilder sb)
        {
        }

        /// <summary>
        /// Appends "AS (expression)" and PERSISTED when the column is persisted.
        /// </summary>
        public void ComputedDefinition(StringBuilder script)
        {
            string text = (ComputedText ?? string.Empty).Trim();
            if (!text.StartsWith("(", StringComparison.Ordinal))
            {
                text = "(" + text + ")";
            }
            script.Append("AS ").Append(text);
            Sql2005Column c = this as Sql2005Column;
            if (c != null && c.IsPersisted)
            {
                script.Append(" PERSISTED");
            }
        }

        /// <summary>The bound default of the column, from the catalog, or null.</summary>
        public ISqlObject Default
        {
            get { return string.IsNullOrEmpty(DefaultName) || Table?.Catalog == null ? null : Table.Catalog.GetObject(SqlObjClass.Default, DefaultOwner ?? string.Empty, DefaultName, true); }
        }

        /// <summary>The default constraint of the column, or null.</summary>
        public SqlDefaultConstraint DefaultConstraint
        {
            get
            {
                SqlTable t = Parent as SqlTable;
                return t == null ? null : t.Defaults.Items.OfType<SqlDefaultConstraint>().FirstOrDefault(d => string.Equals(d.ColumnName, Name, StringComparison.OrdinalIgnoreCase));
            }
        }

        /// <summary>The condition that is true when the column exists.</summary>
        public override string ExistsStatement
        {
            get
            {
                return string.Format(CultureInfo.InvariantCulture,
                    "EXISTS (SELECT 1 FROM sys.columns WHERE name = N{0} AND object_id = OBJECT_ID(N{1}))", Fmt.SqlQuoted(Name), Fmt.SqlQuoted(ParentName));
            }
        }

        /// <summary>ALTER TABLE ADD of the column.</summary>
        public override string CreateStatement
        {
            get { return string.Format(CultureInfo.InvariantCulture, "ALTER TABLE {0} ADD {1}", ParentName, Definition); }
        }

        /// <summary>ALTER TABLE DROP COLUMN.</summary>
        public override string DropStatement
        {
            get { return string.Format(CultureInfo.InvariantCulture, "ALTER TABLE {0} DROP COLUMN {1}", ParentName, QualifiedName); }
        }

        /// <summary>
        /// A value for a NOT NULL column added to a table that has rows: zero, an empty string,
        /// the current date, an empty binary or a new GUID by type. False for types without one.
        /// </summary>
        public bool GenerateMostComfortableDefaultValue(out string value)
        {
            switch ((NativeTypeName ?? string.Empty).ToLowerInvariant())
            {
                case "bit":
                case "tinyint":
                case "smallint":
                case "int":
                case "bigint":
                case "decimal":
                case "numeric":
                case "float":
                case "real":
                case "money":
                case "smallmoney":
                    value = "0";
                    return true;
                case "char":
                case "varchar":
                case "text":
                    value = "''";
                    return true;
                case "nchar":
                case "nvarchar":
                case "ntext":
                case "xml":
                case "sysname":
                    value = "N''";
                    return true;
                case "date":
                case "time":
                case "datetime":
                case "datetime2":
                case "smalldatetime":
                case "datetimeoffset":
                    value = "getdate()";
                    return true;
                case "binary":
                case "varbinary":
                case "image":
                    value = "0x";
                    return true;
                case "uniqueidentifier":
                    value = "newid()";
                    return true;
                default:
                    value = null;
                    return false;
            }
        }

        /// <summary>
        /// True when the columns have the same native type and (unless only the kind is asked
        /// for) the same length, precision and scale.
        /// </summary>
        public static bool AreTypesCompatible(SqlColumn column1, SqlColumn column2, bool strict)
        {
            if (column1 == null || column2 == null)
            {
                return false;
            }
            if (!string.Equals(column1.NativeTypeName, column2.NativeTypeName, StringComparison.OrdinalIgnoreCase))
            {
                return false;
            }
            return !strict || (column1.MaxLength == column2.MaxLength && column1.Precision == column2.Precision && column1.Scale == column2.Scale);
        }
    }

    public partial class Sql2008Column
    {
        /// <summary>SPARSE, COLUMN_SET and FILESTREAM.</summary>
        protected override void AppendOptions(StringBuilder sb)
        {
            if (IsFilestream)
            {
                sb.Append(" FILESTREAM");
            }
            if (IsSparse)
            {
                sb.Append(" SPARSE");
            }
            if (IsColumnSet)
            {
                sb.Append(" COLUMN_SET FOR ALL_SPARSE_COLUMNS");
            }
        }
    }

    public partial class Sql2016Column
    {
        /// <summary>The 2008 options, MASKED WITH and GENERATED ALWAYS.</summary>
        protected override void AppendOptions(StringBuilder sb)
        {
            base.AppendOptions(sb);
            if (GeneratedAlwaysType == 1 || GeneratedAlwaysType == 2)
            {
                sb.Append(GeneratedAlwaysType == 1 ? " GENERATED ALWAYS AS ROW START" : " GENERATED ALWAYS AS ROW END");
                if (IsHidden)
                {
                    sb.Append(" HIDDEN");
                }
            }
            if (IsMasked && !string.IsNullOrEmpty(MaskingFunction))
            {
                sb.Append(" MASKED WITH (FUNCTION = ").Append(Fmt.SqlQuoted(MaskingFunction)).Append(")");
            }
        }
    }
}
