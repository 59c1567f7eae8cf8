using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Microsoft.SqlServer.TransactSql.ScriptDom;

namespace SelsaRen.Common.Scripting.Metadata
{
    /// <summary>
    /// Builds the catalog from a folder's CREATE scripts: each file is parsed with the T-SQL
    /// parser, and the tables (with their columns, keys, constraints and indexes), modules,
    /// principals, schemas, types, synonyms and the other kinds it creates become the objects
    /// a live database would give; GRANTs and sp_addextendedproperty calls become permissions
    /// and extended properties.
    /// </summary>
    public class MetadataSource : IMetadataSource
    {
        #region fields

        private readonly List<string> m_files;
        private Scripting m_catalog;
        private string m_text;
        private int m_fileIndex;
        private bool m_quotedIdentifier = true;
        private bool m_ansiNulls = true;

        #endregion

        #region construction

        /// <summary>
        /// A source of the files (their order gives each object's <see cref="SqlObject.ScriptIndex"/>).
        /// </summary>
        public MetadataSource(IEnumerable<string> files)
        {
            // The files are copied once, so their order is fixed for the whole load.
            m_files = new List<string>(files);
        }

        #endregion

        #region properties

        /// <summary>The description of the database the scripts stand for.</summary>
        public DatabaseDescription Description { get; } = new DatabaseDescription();

        /// <summary>Called with a message for each error the parser reports.</summary>
        public Action<string> OnParseError { get; set; }

        /// <summary>The files parsed.</summary>
        public IList<string> Files
        {
            get { return m_files; }
        }

        #endregion

        #region loading

        /// <summary>
        /// Parses every file and adds what it creates to the catalog.
        /// </summary>
        public void Load(Scripting catalog, SqlObjClass onlyClass)
        {
            m_catalog = catalog;
            catalog.InitProgress("Parsing scripts", 0, m_files.Count);
            for (int i = 0; i < m_files.Count; i++)
            {
                catalog.CheckCancel();
                // ScriptIndex is 1-based: the first file gives 1.
                m_fileIndex = i + 1;
                // Both SET options return to ON for each file, so a SET ... OFF in one file does
                // not carry into the next one.
                m_quotedIdentifier = true;
                m_ansiNulls = true;
                LoadScript(File.ReadAllText(m_files[i]), m_files[i]);
                catalog.IncrementProgress(m_files[i]);
            }
            // The filter runs only after every file is loaded, because parsing looks up objects of
            // other classes as it goes. Tables are needed for indexes and ALTER TABLE, and types
            // are needed for columns.
            if (onlyClass != SqlObjClass.None)
            {
                // ToList takes a snapshot first, because RemoveObject changes the collection while
                // it is being walked.
                foreach (ISqlObject o in catalog.Objects.Items.ToList())
                {
                    if (o.ObjectClass != onlyClass)
                    {
                        catalog.RemoveObject((SqlObject)o);
                    }
                }
            }
        }

        /// <summary>
        /// Parses one script and adds what it creates to the catalog.
        /// </summary>
        public void LoadScript(string text, string fileName)
        {
            m_text = text;
            TSql160Parser parser = new TSql160Parser(true);
            IList<ParseError> errors;
            TSqlScript script;
            using (StringReader reader = new StringReader(text))
            {
                script = parser.Parse(reader, out errors) as TSqlScript;
            }
            // Errors are reported before the null check, so a file that does not parse still
            // reports why.
            foreach (ParseError e in errors)
            {
                OnParseError?.Invoke(string.Format(CultureInfo.InvariantCulture, "{0}({1},{2}): {3}", fileName, e.Line, e.Column, e.Message));
            }
            if (script == null)
            {
                return;
            }
            foreach (TSqlBatch batch in script.Batches)
            {
                foreach (TSqlStatement st in batch.Statements)
                {
                    Statement(st);
                }
            }
        }

        /// <summary>
        /// Statements are handled in file order, and any kind not listed is ignored. A SET affects
        /// only the statements after it, and an ALTER TABLE, index, GRANT or extended property
        /// finds its object only when that object was created earlier.
        /// </summary>
        private void Statement(TSqlStatement st)
        {
            switch (st)
            {
                case PredicateSetStatement set:
                    // One SET can name several options, so SET ANSI_NULLS, QUOTED_IDENTIFIER OFF
                    // turns both off.
                    if ((set.Options & SetOptions.QuotedIdentifier) != 0) m_quotedIdentifier = set.IsOn;
                    if ((set.Options & SetOptions.AnsiNulls) != 0) m_ansiNulls = set.IsOn;
                    break;
                case CreateTableStatement t:
                    CreateTable(t);
                    break;
                case AlterTableAddTableElementStatement a:
                    AlterTableAdd(a);
                    break;
                case AlterTableConstraintModificationStatement cm:
                    ConstraintState(cm);
                    break;
                case CreateIndexStatement ix:
                    CreateIndex(ix);
                    break;
                case CreateStatisticsStatement stat:
                    CreateStatistics(stat);
                    break;
                case CreateFullTextIndexStatement fti:
                    CreateFulltextIndex(fti);
                    break;
                case CreateXmlIndexStatement xi:
                    CreateXmlIndex(xi);
                    break;
                // ALTER forms are skipped, so only statements that create an object add one.
                case ViewStatementBody v when !(v is AlterViewStatement):
                    Module(new Sql2014View { IsSchemaBound = v.ViewOptions.Any(o => o.OptionKind == ViewOptionKind.SchemaBinding), IsEncripted = v.ViewOptions.Any(o => o.OptionKind == ViewOptionKind.Encryption) }, v.SchemaObjectName, v, "V");
                    break;
                case ProcedureStatementBody p when !(p is AlterProcedureStatement):
                    Procedure(p);
                    break;
                case FunctionStatementBody f when !(f is AlterFunctionStatement):
                    Function(f);
                    break;
                case TriggerStatementBody tr when !(tr is AlterTriggerStatement):
                    Trigger(tr);
                    break;
                case CreateDefaultStatement d:
                    Module(new Sql2005Default(), d.Name, d, "D");
                    break;
                case CreateRuleStatement r:
                    Module(new Sql2005Rule(), r.Name, r, "R");
                    break;
                case CreateSchemaStatement s:
                    Add(new Sql2005Schema { Name = s.Name.Value, OwningPrincipalName = s.Owner?.Value });
                    break;
                case CreateUserStatement u:
                    CreateUser(u);
                    break;
                case CreateRoleStatement r:
                    Add(new Sql2005Role { Name = r.Name.Value, OwningPrincipalName = r.Owner?.Value, RoleType = "R" });
                    break;
                case CreateApplicationRoleStatement ar:
                    Add(new Sql2005Role { Name = ar.Name.Value, IsApplicationRole = true, RoleType = "A", DefinitionText = Text(ar) });
                    break;
                // Only ADD MEMBER is handled, and only for a role already in the catalog;
                // otherwise nothing happens.
                case AlterRoleStatement ar when ar.Action is AddMemberAlterRoleAction add:
                    (m_catalog.GetObject(SqlObjClass.Role, string.Empty, ar.Name.Value, true) as SqlRole)?.AddMember(add.Member.Value);
                    break;
                case CreateTypeUddtStatement ut:
                    CreateType(ut);
                    break;
                case CreateTypeTableStatement tt:
                    Add(Owned(new Sql2014Type { IsTableType = true, DefinitionText = Text(tt) }, tt.Name));
                    break;
                case CreateSynonymStatement syn:
                    Add(Owned(new Sql2005Synonym { BaseObjectName = Text(syn.ForName) }, syn.Name));
                    break;
                case CreateSequenceStatement seq:
                    Add(Owned(new Sql2012Sequence { DefinitionText = Text(seq) }, seq.Name));
                    break;
                case CreateXmlSchemaCollectionStatement xs:
                    Add(Owned(new Sql2005XmlSchemaCollection { DefinitionText = Text(xs) }, xs.Name));
                    break;
                case CreateFullTextCatalogStatement ftc:
                    Add(new Sql2008FulltextCatalog { Name = ftc.Name.Value, DefinitionText = Text(ftc) });
                    break;
                case CreatePartitionFunctionStatement pf:
                    Add(new Sql2005PartitionFunction { Name = pf.Name.Value, DefinitionText = Text(pf), BoundaryValueOnRight = pf.Range == PartitionFunctionRange.Right });
                    break;
                case CreatePartitionSchemeStatement ps:
                    Add(new Sql2005PartitionScheme { Name = ps.Name.Value, PartitionFunctionName = ps.PartitionFunction.Value, DefinitionText = Text(ps) });
                    break;
                case CreateQueueStatement q:
                    Add(Owned(new Sql2012Queue { DefinitionText = Text(q) }, q.Name));
                    break;
                case CreateServiceStatement sv:
                    // QueueOwner is dbo whenever the queue has no schema, and also when there is
                    // no queue.
                    Add(new Sql2005Service { Name = sv.Name.Value, QueueName = sv.QueueName?.BaseIdentifier.Value, QueueOwner = sv.QueueName?.SchemaIdentifier?.Value ?? "dbo", DefinitionText = Text(sv) });
                    break;
                case CreateMessageTypeStatement mt:
                    Add(new Sql2005MessageType { Name = mt.Name.Value, DefinitionText = Text(mt) });
                    break;
                case CreateContractStatement ct:
                    Add(new Sql2005Contract { Name = ct.Name.Value, DefinitionText = Text(ct) });
                    break;
                case CreateRouteStatement rt:
                    Add(new Sql2005Route { Name = rt.Name.Value, DefinitionText = Text(rt) });
                    break;
                case CreateAssemblyStatement asm:
                    Add(new Sql2008Assembly { Name = asm.Name.Value, DefinitionText = Text(asm) });
                    break;
                case ExecuteStatement ex:
                    Execute(ex);
                    break;
                case GrantStatement g:
                    Permission(g.SecurityTargetObject, g.Permissions, g.Principals, g.WithGrantOption ? "GRANT_WITH_GRANT_OPTION" : "GRANT");
                    break;
                case DenyStatement dn:
                    Permission(dn.SecurityTargetObject, dn.Permissions, dn.Principals, "DENY");
                    break;
            }
        }

        #endregion

        #region helpers

        private string Text(TSqlFragment f)
        {
            // Offsets index into m_text, the script being parsed now, so Text is only valid while
            // that script is loaded. A fragment without a position gives null.
            return f == null || f.StartOffset < 0 ? null : m_text.Substring(f.StartOffset, f.FragmentLength);
        }

        private string Paren(TSqlFragment expression)
        {
            string text = Text(expression);
            // "a > 0" becomes "(a > 0)", while "(a > 0)" is kept as written.
            return expression is ParenthesisExpression || expression is BooleanParenthesisExpression ? text : "(" + text + ")";
        }

        private static string Owner(SchemaObjectName name)
        {
            // An unqualified name is placed in dbo; no default schema is considered.
            return name.SchemaIdentifier?.Value ?? "dbo";
        }

        private static T Owned<T>(T obj, SchemaObjectName name) where T : SqlObject
        {
            obj.Name = name.BaseIdentifier.Value;
            obj.Owner = Owner(name);
            return obj;
        }

        private void Add(SqlObject obj)
        {
            // Objects added here get the 1-based file number; constraints, indexes and statistics
            // go straight into table collections and do not.
            obj.ScriptIndex = m_fileIndex;
            m_catalog.AddObject(obj);
        }

        private SqlTable FindTable(SchemaObjectName name)
        {
            return m_catalog.GetObject(SqlObjClass.Table, Owner(name), name.BaseIdentifier.Value, true) as SqlTable;
        }

        private static string ColumnName(ColumnReferenceExpression c)
        {
            // Only the last part of the name is used: "t.col" gives "col".
            return c.MultiPartIdentifier.Identifiers.Last().Value;
        }

        private static int Number(ScalarExpression e, int defaultValue)
        {
            string text = null;
            if (e is IntegerLiteral i) text = i.Value;
            else if (e is NumericLiteral n) text = n.Value;
            else if (e is UnaryExpression u && u.Expression is Literal l) text = (u.UnaryExpressionType == UnaryExpressionType.Negative ? "-" : string.Empty) + l.Value;
            decimal d;
            // The value goes through decimal and is truncated toward zero: "2.9" gives 2 and "-5"
            // gives -5. Anything other than a literal, such as a variable, gives the default.
            return text != null && decimal.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out d) ? (int)d : defaultValue;
        }

        #endregion

        #region tables

        private void CreateTable(CreateTableStatement t)
        {
            Sql2017Table table = Owned(new Sql2017Table(), t.SchemaObjectName);
            table.FileGroupName = t.OnFileGroupOrPartitionScheme?.Name?.Value;
            table.FileGroupImageName = t.TextImageOn?.Value;
            table.IsAnsiNullsOn = m_ansiNulls;
            table.IsQuotedIdentifierOn = m_quotedIdentifier;
            Add(table);
            int id = 1;
            foreach (ColumnDefinition cd in t.Definition.ColumnDefinitions)
            {
                Column(table, cd, id++);
            }
            TableElements(table, t.Definition, false);
        }

        private void Column(SqlTable table, ColumnDefinition cd, int id)
        {
            Sql2016Column c = new Sql2016Column { Name = cd.ColumnIdentifier.Value, ColumnId = id };
            if (cd.DataType != null)
            {
                SetType(c, cd.DataType);
            }
            c.Collation = cd.Collation?.Value;
            if (cd.ComputedColumnExpression != null)
            {
                c.IsComputed = true;
                c.ComputedText = Paren(cd.ComputedColumnExpression);
                c.IsPersisted = cd.IsPersisted;
            }
            if (cd.IdentityOptions != null)
            {
                c.IsIdentity = true;
                c.IdentSeed = Number(cd.IdentityOptions.IdentitySeed, 1);
                c.IdentIncr = Number(cd.IdentityOptions.IdentityIncrement, 1);
                c.IsIdentityNotForReplication = cd.IdentityOptions.IsIdentityNotForReplication;
            }
            c.IsRowGuidCol = cd.IsRowGuidCol;
            c.IsHidden = cd.IsHidden;
            if (cd.GeneratedAlways.HasValue)
            {
                // Any parser member whose name ends in "Start" gives 1, and every other member
                // gives 2.
                c.GeneratedAlwaysType = (byte)(cd.GeneratedAlways.Value.ToString().EndsWith("Start", StringComparison.Ordinal) ? 1 : 2);
            }
            if (cd.StorageOptions != null)
            {
                c.IsSparse = cd.StorageOptions.SparseOption == SparseColumnOption.Sparse;
                c.IsColumnSet = cd.StorageOptions.SparseOption == SparseColumnOption.ColumnSetForAllSparseColumns;
                c.IsFilestream = cd.StorageOptions.IsFileStream;
            }
            if (cd.MaskingFunction != null)
            {
                c.IsMasked = true;
                c.MaskingFunction = cd.MaskingFunction.Value;
            }
            // Nullability starts as NULL for every column except identity ones. An explicit NULL
            // or NOT NULL below overrides that, and a primary key later forces it to false.
            c.IsNullable = !c.IsIdentity;
            // The column goes on the table before its constraints are read, so that a column-level
            // PRIMARY KEY can find it by name and mark it NOT NULL.
            table.AddColumn(c);
            if (cd.DefaultConstraint != null)
            {
                // An unnamed default is named DF_ plus the table and column, as in
                // DF_Orders_Status.
                table.Defaults.Add(new SqlDefaultConstraint
                {
                    Name = cd.DefaultConstraint.ConstraintIdentifier?.Value ?? "DF_" + table.Name + "_" + c.Name,
                    Body = Paren(cd.DefaultConstraint.Expression),
                    ColumnName = c.Name,
                });
            }
            foreach (ConstraintDefinition con in cd.Constraints)
            {
                if (con is NullableConstraintDefinition n)
                {
                    c.IsNullable = n.Nullable;
                }
                else
                {
                    Constraint(table, con, c.Name);
                }
            }
            // A computed column with no explicit NULL or NOT NULL is always nullable, whatever the
            // steps above set.
            if (c.IsComputed && !cd.Constraints.OfType<NullableConstraintDefinition>().Any())
            {
                c.IsNullable = true;
            }
        }

        private void SetType(SqlColumn c, DataTypeReference type)
        {
            // The name is lower-cased so that "NVARCHAR" and "nvarchar" match the same cases.
            string name = type.Name.BaseIdentifier.Value.ToLowerInvariant();
            IList<Literal> parameters = (type as ParameterizedDataTypeReference)?.Parameters;
            // && binds tighter than ||. A type is native when the parser typed it as SQL or xml,
            // or when it is written without a schema and SystemTypeId knows its name.
            if (type is SqlDataTypeReference || type is XmlDataTypeReference || SystemTypeId(name) > 0 && type.Name.SchemaIdentifier == null)
            {
                c.NativeTypeName = type is XmlDataTypeReference ? "xml" : name;
                c.NativeTypeId = SystemTypeId(c.NativeTypeName);
                c.UserTypeId = c.NativeTypeId;
                SetFacets(c, parameters);
                if (type is XmlDataTypeReference x && x.XmlSchemaCollection != null)
                {
                    ((Sql2005Column)c).XmlCollectionName = x.XmlSchemaCollection.BaseIdentifier.Value;
                    ((Sql2005Column)c).IsXmlDocument = x.XmlDataTypeOption == XmlDataTypeOption.Document;
                }
            }
            else
            {
                c.UserTypeName = type.Name.BaseIdentifier.Value;
                c.UserTypeOwner = Owner(type.Name);
                SqlDataType ut = m_catalog.GetObject(SqlObjClass.Type, c.UserTypeOwner, c.UserTypeName, true) as SqlDataType;
                // If the user type is not in the catalog yet, the native name falls back to the
                // user type's own name and the facets stay unset. A CREATE TYPE must therefore
                // come before its use, earlier in the same file or in an earlier file.
                c.NativeTypeName = ut != null ? ut.NativeType : c.UserTypeName;
                c.NativeTypeId = SystemTypeId(c.NativeTypeName);
                if (ut != null)
                {
                    c.MaxLength = ut.MaxLength;
                    c.Precision = ut.Precision;
                    c.Scale = ut.Scale;
                    c.UserTypeId = ut.Id;
                }
            }
        }

        private static void SetFacets(SqlColumn c, IList<Literal> parameters)
        {
            string t = c.NativeTypeName;
            Literal first = parameters != null && parameters.Count > 0 ? parameters[0] : null;
            // MAX gives -1, a given length gives its number, and no parameters give 0.
            int p1 = first is MaxLiteral ? -1 : first != null ? int.Parse(first.Value, CultureInfo.InvariantCulture) : 0;
            int p2 = parameters != null && parameters.Count > 1 ? int.Parse(parameters[1].Value, CultureInfo.InvariantCulture) : 0;
            switch (t)
            {
                case "char":
                case "varchar":
                case "binary":
                case "varbinary":
                    c.MaxLength = first == null ? 1 : p1;
                    break;
                case "nchar":
                case "nvarchar":
                    // Unicode lengths are kept in bytes: nvarchar(50) gives 100, nvarchar(max)
                    // gives -1, and nchar without a length gives 2.
                    c.MaxLength = first == null ? 2 : p1 < 0 ? -1 : p1 * 2;
                    break;
                case "decimal":
                case "numeric":
                    c.Precision = first == null ? 18 : p1;
                    c.Scale = p2;
                    // The storage size in bytes follows the precision: decimal(5,2) gives 5,
                    // decimal(10,2) gives 9, decimal(20,0) gives 13 and decimal(38,0) gives 17.
                    c.MaxLength = c.Precision <= 9 ? 5 : c.Precision <= 19 ? 9 : c.Precision <= 28 ? 13 : 17;
                    break;
                case "float":
                    // float(1) to float(24) gives precision 24 and 4 bytes. Any larger n, or no n,
                    // gives 53 and 8 bytes.
                    c.Precision = first == null || p1 > 24 ? 53 : 24;
                    c.MaxLength = c.Precision == 53 ? 8 : 4;
                    break;
                case "time":
                case "datetime2":
                case "datetimeoffset":
                    // Without a parameter the fractional-seconds scale is 7; MaxLength is not set
                    // for these types.
                    c.Scale = first == null ? 7 : p1;
                    break;
                default:
                    // LOB types give -1, and names not listed give 0.
                    c.MaxLength = FixedLength(t);
                    break;
            }
        }

        private static int FixedLength(string type)
        {
            switch (type)
            {
                case "bit":
                case "tinyint": return 1;
                case "smallint": return 2;
                case "int":
                case "real":
                case "smalldatetime":
                case "smallmoney": return 4;
                case "bigint":
                case "datetime":
                case "money":
                case "timestamp":
                case "rowversion": return 8;
                case "uniqueidentifier": return 16;
                case "text":
                case "ntext":
                case "image":
                case "xml": return -1;
                default: return 0;
            }
        }

        /// <summary>
        /// The system type id of a native type name (sys.types.system_type_id), 0 for none.
        /// </summary>
        public static int SystemTypeId(string name)
        {
            SqlDataTypes t;
            switch ((name ?? string.Empty).ToLowerInvariant())
            {
                case "char": return (int)SqlDataTypes.CharN;
                case "varchar": return (int)SqlDataTypes.VarCharN;
                case "nchar": return (int)SqlDataTypes.NCharN;
                case "nvarchar": return (int)SqlDataTypes.NVarCharN;
                case "binary": return (int)SqlDataTypes.BinaryN;
                case "varbinary": return (int)SqlDataTypes.VarBinaryMax;
                case "rowversion": return (int)SqlDataTypes.TimeStamp;
                case "sql_variant": return (int)SqlDataTypes.SqlVariant;
                default:
                    // The lookup ignores case. A numeric string also parses, and IsDefined keeps
                    // it only when it is a member. Null or unknown names give 0.
                    return Enum.TryParse(name, true, out t) && Enum.IsDefined(typeof(SqlDataTypes), t) ? (int)t : 0;
            }
        }

        private void TableElements(SqlTable table, TableDefinition def, bool noCheck)
        {
            foreach (ConstraintDefinition con in def.TableConstraints)
            {
                SqlConstraint c = Constraint(table, con, null);
                // WITH NOCHECK marks only the table-level constraints; constraints written on a
                // column added here are not marked.
                if (c != null && noCheck)
                {
                    c.WithNoCheck = true;
                }
            }
            if (def.Indexes != null)
            {
                foreach (IndexDefinition ix in def.Indexes)
                {
                    Sql2014Index index = new Sql2014Index { Name = ix.Name.Value, IsUnique = ix.Unique, IsClustered = ix.IndexType?.IndexTypeKind == IndexTypeKind.Clustered };
                    foreach (ColumnWithSortOrder col in ix.Columns)
                    {
                        index.Columns.Add(new Sql2008OrderColumn(ColumnName(col.Column), col.SortOrder == SortOrder.Descending));
                    }
                    table.Indexes.Add(index);
                }
            }
            // Columns already on the table are skipped, so CREATE TABLE adds none here. Columns
            // from ALTER TABLE ADD take the next ids after the existing ones.
            foreach (ColumnDefinition cd in def.ColumnDefinitions)
            {
                if (table.Columns.ByName(cd.ColumnIdentifier.Value) == null)
                {
                    Column(table, cd, table.Columns.Count + 1);
                }
            }
        }

        private SqlConstraint Constraint(SqlTable table, ConstraintDefinition con, string columnName)
        {
            string name = con.ConstraintIdentifier?.Value;
            switch (con)
            {
                case UniqueConstraintDefinition u:
                {
                    SqlIndexedConstraint k = u.IsPrimaryKey ? (SqlIndexedConstraint)new Sql2014PrimaryKey() : new SqlUnique();
                    // Unnamed keys are named PK_ or UQ_ plus the table name, so two unnamed UNIQUE
                    // constraints on one table get the same name.
                    k.Name = name ?? (u.IsPrimaryKey ? "PK_" : "UQ_") + table.Name;
                    // When CLUSTERED or NONCLUSTERED is not written, a primary key is clustered
                    // and a UNIQUE constraint is not.
                    k.IsClustered = u.Clustered ?? u.IsPrimaryKey;
                    k.FileGroupName = u.OnFileGroupOrPartitionScheme?.Name?.Value;
                    // A constraint written on a column without its own column list covers that
                    // column.
                    if (u.Columns.Count == 0 && columnName != null)
                    {
                        k.Columns.Add(new Sql2008OrderColumn(columnName, false));
                    }
                    foreach (ColumnWithSortOrder col in u.Columns)
                    {
                        k.Columns.Add(new Sql2008OrderColumn(ColumnName(col.Column), col.SortOrder == SortOrder.Descending));
                    }
                    foreach (IndexOption o in u.IndexOptions)
                    {
                        if (o is IndexExpressionOption e && e.OptionKind == IndexOptionKind.FillFactor)
                        {
                            k.FillFactor = Number(e.Expression, 0);
                        }
                    }
                    (u.IsPrimaryKey ? table.PrimaryKeys : table.Uniques).Add(k);
                    if (u.IsPrimaryKey)
                    {
                        // Only columns already on the table can be found here and marked NOT NULL.
                        foreach (Sql2008OrderColumn kc in k.Columns)
                        {
                            SqlColumn col = table.Columns.ByName(kc.Name);
                            if (col != null)
                            {
                                col.IsNullable = false;
                            }
                        }
                    }
                    return k;
                }
                case CheckConstraintDefinition ch:
                {
                    SqlCheckConstraint c = new SqlCheckConstraint
                    {
                        Name = name ?? "CK_" + table.Name + "_" + table.Checks.Count.ToString(CultureInfo.InvariantCulture),
                        Body = Paren(ch.CheckCondition),
                        NotForReplication = ch.NotForReplication,
                        ColumnName = columnName,
                    };
                    table.Checks.Add(c);
                    return c;
                }
                case DefaultConstraintDefinition d:
                {
                    SqlDefaultConstraint c = new SqlDefaultConstraint
                    {
                        Name = name ?? "DF_" + table.Name + "_" + (d.Column?.Value ?? columnName),
                        Body = Paren(d.Expression),
                        ColumnName = d.Column?.Value ?? columnName,
                    };
                    table.Defaults.Add(c);
                    return c;
                }
                case ForeignKeyConstraintDefinition fk:
                {
                    SqlForeignKey c = new SqlForeignKey
                    {
                        Name = name ?? "FK_" + table.Name + "_" + fk.ReferenceTableName.BaseIdentifier.Value,
                        RefTableName = fk.ReferenceTableName.BaseIdentifier.Value,
                        RefTableOwner = Owner(fk.ReferenceTableName),
                        DeleteActionType = Action(fk.DeleteAction),
                        UpdateActionType = Action(fk.UpdateAction),
                        NotForReplication = fk.NotForReplication,
                    };
                    c.DeleteCascade = c.DeleteActionType == SqlReferentialAction.Cascade;
                    c.UpdateCascade = c.UpdateActionType == SqlReferentialAction.Cascade;
                    if (fk.Columns.Count == 0 && columnName != null)
                    {
                        c.FKColumns.Add(new Sql2008OrderColumn(columnName, false));
                    }
                    foreach (Identifier col in fk.Columns)
                    {
                        c.FKColumns.Add(new Sql2008OrderColumn(col.Value, false));
                    }
                    foreach (Identifier col in fk.ReferencedTableColumns)
                    {
                        c.RefColumns.Add(new Sql2008OrderColumn(col.Value, false));
                    }
                    table.ForeignKeys.Add(c);
                    return c;
                }
                default:
                    return null;
            }
        }

        private static SqlReferentialAction Action(DeleteUpdateAction action)
        {
            switch (action)
            {
                case DeleteUpdateAction.Cascade: return SqlReferentialAction.Cascade;
                case DeleteUpdateAction.SetNull: return SqlReferentialAction.SetNull;
                case DeleteUpdateAction.SetDefault: return SqlReferentialAction.SetDefault;
                // Every other action, including one not specified, maps to NoAction.
                default: return SqlReferentialAction.NoAction;
            }
        }

        private void AlterTableAdd(AlterTableAddTableElementStatement a)
        {
            SqlTable table = FindTable(a.SchemaObjectName);
            if (table != null)
            {
                // ALTER TABLE ... WITH NOCHECK ADD marks the added constraints as not checked. An
                // ALTER on a table not in the catalog is ignored.
                TableElements(table, a.Definition, a.ExistingRowsCheckEnforcement == ConstraintEnforcement.NoCheck);
            }
        }

        private void CreateIndex(CreateIndexStatement ix)
        {
            // Tables are tried before views, and an index on anything else is ignored. `as` binds
            // tighter than ??.
            SqlObject target = FindTable(ix.OnName) ?? m_catalog.GetObject(SqlObjClass.View, Owner(ix.OnName), ix.OnName.BaseIdentifier.Value, true) as SqlObject;
            if (target == null)
            {
                return;
            }
            Sql2014Index index = new Sql2014Index
            {
                Name = ix.Name.Value,
                IsUnique = ix.Unique,
                IsClustered = ix.Clustered ?? false,
                FileGroupName = ix.OnFileGroupOrPartitionScheme?.Name?.Value,
            };
            if (ix.FilterPredicate != null)
            {
                index.HasFilter = true;
                index.FilterDefinition = Paren(ix.FilterPredicate);
            }
            foreach (ColumnWithSortOrder col in ix.Columns)
            {
                index.Columns.Add(new Sql2008OrderColumn(ColumnName(col.Column), col.SortOrder == SortOrder.Descending));
            }
            foreach (ColumnReferenceExpression col in ix.IncludeColumns)
            {
                index.IncludedColumns.Add(new Sql2008OrderColumn(ColumnName(col), false));
            }
            foreach (IndexOption o in ix.IndexOptions)
            {
                if (o is IndexExpressionOption e && e.OptionKind == IndexOptionKind.FillFactor)
                {
                    index.FillFactor = Number(e.Expression, 0);
                }
                else if (o is IndexStateOption s && s.OptionKind == IndexOptionKind.IgnoreDupKey)
                {
                    index.IgnoreDupKeys = s.OptionState == OptionState.On;
                }
            }
            (target is SqlTable t ? t.Indexes : ((SqlView)target).Indexes).Add(index);
        }

        private void ConstraintState(AlterTableConstraintModificationStatement cm)
        {
            SqlTable table = FindTable(cm.SchemaObjectName);
            if (table == null)
            {
                return;
            }
            foreach (ISqlObject o in table.ForeignKeys.Items.Concat(table.Checks.Items))
            {
                // With ALL every foreign key and check is affected; otherwise names are matched
                // case-insensitively. NOCHECK disables a constraint, and CHECK enables it again.
                if (cm.All || cm.ConstraintNames.Any(n => string.Equals(n.Value, o.Name, StringComparison.OrdinalIgnoreCase)))
                {
                    ((SqlConstraint)o).IsDisabled = cm.ConstraintEnforcement == ConstraintEnforcement.NoCheck;
                }
            }
        }

        private void CreateStatistics(CreateStatisticsStatement st)
        {
            SqlTable table = FindTable(st.OnName);
            if (table == null)
            {
                return;
            }
            SqlStatistics s = new SqlStatistics { Name = st.Name.Value };
            foreach (ColumnReferenceExpression c in st.Columns)
            {
                s.Columns.Add(new Sql2008OrderColumn(ColumnName(c), false));
            }
            s.NoRecompute = st.StatisticsOptions.Any(o => o.OptionKind == StatisticsOptionKind.NoRecompute);
            table.Statistics.Add(s);
        }

        private void CreateFulltextIndex(CreateFullTextIndexStatement fti)
        {
            SqlTable table = FindTable(fti.OnName);
            if (table == null)
            {
                return;
            }
            Sql2012FulltextIndex index = new Sql2012FulltextIndex
            {
                Name = table.Name,
                UniqueIndexName = fti.KeyIndexName?.Value,
                FulltextCatalogName = fti.CatalogAndFileGroup?.CatalogName?.Value,
            };
            foreach (FullTextIndexColumn c in fti.FullTextIndexColumns)
            {
                index.Columns.Add(new Sql2008OrderColumn(c.Name.Value, false));
            }
            table.FulltextIndexes.Add(index);
        }

        private void CreateXmlIndex(CreateXmlIndexStatement xi)
        {
            Sql2005Table table = FindTable(xi.OnName) as Sql2005Table;
            table?.XmlIndexes.Add(new Sql2005XmlIndex
            {
                Name = xi.Name.Value,
                IsPrimary = xi.Primary,
                ColumnName = xi.XmlColumn.Value,
                UsingXmlIndexName = xi.SecondaryXmlIndexName?.Value,
                SecondaryType = xi.Primary ? null : xi.SecondaryXmlIndexType.ToString().ToUpperInvariant(),
            });
        }

        #endregion

        #region modules

        private T Module<T>(T m, SchemaObjectName name, TSqlStatement st, string code) where T : SqlCommentedObject
        {
            Owned(m, name);
            m.BodyText = Text(st);
            m.ObjectClassCodeEx = code;
            // The SET state at the point of the CREATE is stored with the module.
            m.IsAnsiNullsOn = m_ansiNulls;
            m.IsQuotedIdentifierOn = m_quotedIdentifier;
            Add(m);
            return m;
        }

        private void Parameters(SqlCommentedObject m, IList<ProcedureParameter> parameters)
        {
            // Parameter ids start at 1, because 0 belongs to a function's return value.
            int id = 1;
            foreach (ProcedureParameter p in parameters)
            {
                Sql2005Parameter prm = new Sql2005Parameter
                {
                    Name = p.VariableName.Value,
                    ColumnId = id++,
                    IsOutput = p.Modifier == ParameterModifier.Output,
                    IsReadOnly = p.Modifier == ParameterModifier.ReadOnly,
                    DefaultValue = Text(p.Value),
                    HasDefaultValue = p.Value != null,
                };
                // SetType works on a column, so a throwaway column carries the type. Only the
                // values copied below reach the parameter; UserTypeOwner and UserTypeId are not
                // copied.
                SqlColumn typeHolder = new SqlColumn();
                SetType(typeHolder, p.DataType);
                prm.NativeTypeName = typeHolder.NativeTypeName;
                prm.NativeTypeId = typeHolder.NativeTypeId;
                prm.MaxLength = typeHolder.MaxLength;
                prm.Precision = typeHolder.Precision;
                prm.Scale = typeHolder.Scale;
                prm.UserTypeName = typeHolder.UserTypeName;
                m.Parameters.Add(prm);
            }
        }

        private void Procedure(ProcedureStatementBody p)
        {
            // Only CREATE and CREATE OR ALTER reach past here; other procedure statements add
            // nothing.
            if (!(p is CreateProcedureStatement) && !(p is CreateOrAlterProcedureStatement))
            {
                return;
            }
            // A numbered procedure (name;2 and higher) is added as one more body of the procedure
            // already loaded under that name. Number 1, or no number, always creates a new
            // procedure, and so does a number above 1 when no procedure of that name exists yet.
            int number = p.ProcedureReference.Number != null ? Number(p.ProcedureReference.Number, 1) : 1;
            SqlProcedure existing = number > 1 ? m_catalog.GetObject(SqlObjClass.Procedure, Owner(p.ProcedureReference.Name), p.ProcedureReference.Name.BaseIdentifier.Value, true) as SqlProcedure : null;
            if (existing != null)
            {
                existing.Bodies.Add(new SqlBody { Number = number, Body = Text(p) });
                return;
            }
            SqlProcedure proc = p.MethodSpecifier != null ? (SqlProcedure)new Sql2005CLRProcedure { AssemblyName = p.MethodSpecifier.AssemblyName.Value, AssemblyClass = p.MethodSpecifier.ClassName.Value, AssemblyMethod = p.MethodSpecifier.MethodName.Value } : new Sql2014Procedure();
            proc.IsEncripted = p.Options.Any(o => o.OptionKind == ProcedureOptionKind.Encryption);
            Module(proc, p.ProcedureReference.Name, p, p.MethodSpecifier != null ? "PC" : "P");
            Parameters(proc, p.Parameters);
        }

        private void Function(FunctionStatementBody f)
        {
            SqlFunction fn;
            string code;
            if (f.MethodSpecifier != null)
            {
                fn = f.ReturnType is TableValuedFunctionReturnType ? new Sql2008CLRTableValuedFunction() : new Sql2005CLRFunction();
                ((Sql2005CLRFunction)fn).AssemblyName = f.MethodSpecifier.AssemblyName.Value;
                fn.AssemblyClass = f.MethodSpecifier.ClassName.Value;
                fn.AssemblyMethod = f.MethodSpecifier.MethodName.Value;
                // FT is a CLR table-valued function and FS a CLR scalar one.
                code = f.ReturnType is TableValuedFunctionReturnType ? "FT" : "FS";
            }
            else
            {
                fn = new Sql2014Function();
                // IF is an inline table function (RETURNS TABLE with a single SELECT), TF a
                // multi-statement table function and FN a scalar function.
                code = f.ReturnType is SelectFunctionReturnType ? "IF" : f.ReturnType is TableValuedFunctionReturnType ? "TF" : "FN";
            }
            fn.IsSchemaBound = f.Options.Any(o => o.OptionKind == FunctionOptionKind.SchemaBinding);
            fn.IsEncripted = f.Options.Any(o => o.OptionKind == FunctionOptionKind.Encryption);
            // The return value is the parameter 0, as the catalog lists it: the scalar type, or table.
            Sql2005Parameter ret = new Sql2005Parameter { Name = string.Empty, ColumnId = 0, NativeTypeName = "table", NativeTypeId = SystemTypeId("table") };
            if (f.ReturnType is ScalarFunctionReturnType sr)
            {
                fn.ReturnTypeDefinition = Text(sr.DataType);
                SqlColumn typeHolder = new SqlColumn();
                SetType(typeHolder, sr.DataType);
                ret.NativeTypeName = typeHolder.NativeTypeName;
                ret.NativeTypeId = typeHolder.NativeTypeId;
                ret.MaxLength = typeHolder.MaxLength;
                ret.Precision = typeHolder.Precision;
                ret.Scale = typeHolder.Scale;
                ret.UserTypeName = typeHolder.UserTypeName;
            }
            fn.ReturnParameter = ret;
            Module(fn, f.Name, f, code);
            Parameters(fn, f.Parameters);
            // Only a multi-statement table function declares result columns; an inline one gets
            // none.
            if (f.ReturnType is TableValuedFunctionReturnType tv && tv.DeclareTableVariableBody?.Definition != null)
            {
                int id = 1;
                foreach (ColumnDefinition cd in tv.DeclareTableVariableBody.Definition.ColumnDefinitions)
                {
                    Sql2016Column c = new Sql2016Column { Name = cd.ColumnIdentifier.Value, ColumnId = id++ };
                    if (cd.DataType != null)
                    {
                        SetType(c, cd.DataType);
                    }
                    fn.Columns.Add(c);
                }
            }
        }

        private void Trigger(TriggerStatementBody tr)
        {
            if (tr.TriggerObject.TriggerScope == TriggerScope.Normal)
            {
                Sql2014Trigger t = new Sql2014Trigger
                {
                    ParentOwner = Owner(tr.TriggerObject.Name),
                    ParentName = tr.TriggerObject.Name.BaseIdentifier.Value,
                    IsInsteadOf = tr.TriggerType == TriggerType.InsteadOf,
                    IsNotForReplication = tr.WithAppend || Text(tr).IndexOf("NOT FOR REPLICATION", StringComparison.OrdinalIgnoreCase) >= 0,
                };
                SchemaObjectName name = tr.Name;
                Owned(t, name);
                // An unqualified DML trigger name takes its table's schema rather than the dbo
                // that Owned gave it.
                if (name.SchemaIdentifier == null)
                {
                    t.Owner = t.ParentOwner;
                }
                t.BodyText = Text(tr);
                t.ObjectClassCodeEx = "TR";
                t.IsAnsiNullsOn = m_ansiNulls;
                t.IsQuotedIdentifierOn = m_quotedIdentifier;
                Add(t);
            }
            else if (tr.TriggerObject.TriggerScope == TriggerScope.Database)
            {
                Sql2012DdlTrigger t = new Sql2012DdlTrigger { Name = tr.Name.BaseIdentifier.Value, BodyText = Text(tr), IsAnsiNullsOn = m_ansiNulls, IsQuotedIdentifierOn = m_quotedIdentifier };
                foreach (TriggerAction a in tr.TriggerActions)
                {
                    // The event name is the specific event type when one is given, otherwise the
                    // event group, otherwise the action type's name.
                    string ev = (a.EventTypeGroup as EventTypeContainer)?.EventType.ToString() ?? (a.EventTypeGroup as EventGroupContainer)?.EventGroup.ToString() ?? a.TriggerActionType.ToString();
                    t.EventTypes.Add(new Sql2005EventType { Name = ev, EventTypeName = ev });
                }
                Add(t);
            }
        }

        #endregion

        #region principals and types

        private void CreateUser(CreateUserStatement u)
        {
            // A user starts as a SQL user ("S"). A certificate user becomes "C" and an
            // asymmetric-key user "K".
            Sql2005User user = new Sql2005User { Name = u.Name.Value, UserType = "S" };
            if (u.UserLoginOption != null)
            {
                switch (u.UserLoginOption.UserLoginOptionType)
                {
                    case UserLoginOptionType.Login:
                        user.Login = u.UserLoginOption.Identifier?.Value;
                        break;
                    case UserLoginOptionType.Certificate:
                        user.UserTypeCode = Sql2005UserType.UserCert;
                        user.UserType = "C";
                        break;
                    case UserLoginOptionType.AsymmetricKey:
                        user.UserTypeCode = Sql2005UserType.UserAsymKey;
                        user.UserType = "K";
                        break;
                }
            }
            foreach (PrincipalOption o in u.UserOptions)
            {
                if (o is IdentifierPrincipalOption ip && o.OptionKind == PrincipalOptionKind.DefaultSchema)
                {
                    user.DefaultSchemaName = ip.Identifier.Value;
                }
            }
            // A login that contains a backslash makes this a Windows user, which overrides the SQL
            // user type set above.
            if (user.Login != null && user.Login.Contains("\\"))
            {
                user.IsWindowsUser = true;
                user.UserType = "U";
                user.UserTypeCode = Sql2005UserType.WindowsUser;
            }
            Add(user);
        }

        private void CreateType(CreateTypeUddtStatement ut)
        {
            SqlColumn holder = new SqlColumn();
            SetType(holder, ut.DataType);
            Sql2014Type t = Owned(new Sql2014Type
            {
                NativeType = holder.NativeTypeName,
                MaxLength = holder.MaxLength,
                Precision = holder.Precision,
                Scale = holder.Scale,
                AllowNulls = ut.NullableConstraint == null || ut.NullableConstraint.Nullable,
            }, ut.Name);
            Add(t);
        }

        #endregion

        #region permissions and extended properties

        private void Permission(SecurityTargetObject target, IList<Permission> permissions, IList<SecurityPrincipal> principals, string state)
        {
            // A GRANT or DENY without an object, such as one at database level, is ignored.
            if (target?.ObjectName == null)
            {
                return;
            }
            IList<Identifier> parts = target.ObjectName.MultiPartIdentifier.Identifiers;
            string name = parts.Last().Value;
            string owner = parts.Count > 1 ? parts[parts.Count - 2].Value : "dbo";
            // A schema target is looked up by name alone. Any other target is the first top-level
            // object whose name and owner match case-insensitively, with the owner taken from the
            // part before the name, or dbo. A permission on an object not loaded yet is dropped.
            SqlObject obj = target.ObjectKind == SecurityObjectKind.Schema
                ? m_catalog.GetObject(SqlObjClass.Schema, string.Empty, name, true) as SqlObject
                : m_catalog.Objects.Items.OfType<SqlObject>().FirstOrDefault(o => !(o is SqlSubObject) && string.Equals(o.Name, name, StringComparison.OrdinalIgnoreCase)
                    && string.Equals(o.Owner, owner, StringComparison.OrdinalIgnoreCase) && (o is SqlTable || o is SqlCommentedObject || o is SqlDataType || o is Sql2005SchemaScopedObject));
            if (obj == null)
            {
                return;
            }
            // Columns are listed bracketed and comma-separated, as in "[a], [b]".
            string columns = target.Columns != null && target.Columns.Count > 0 ? string.Join(", ", target.Columns.Select(c => "[" + c.Value + "]")) : null;
            foreach (Permission p in permissions)
            {
                // Several words make one permission type: VIEW DEFINITION becomes "VIEW
                // DEFINITION".
                string type = string.Join(" ", p.Identifiers.Select(i => i.Value.ToUpperInvariant()));
                foreach (SecurityPrincipal sp in principals)
                {
                    // A grantee without an identifier, such as PUBLIC, takes the lower-cased
                    // principal type name, giving "public".
                    string grantee = sp.Identifier?.Value ?? sp.PrincipalType.ToString().ToLowerInvariant();
                    obj.Permissions.Add(new SqlPermission
                    {
                        Name = state + " " + type + " " + grantee,
                        PermissionStateText = state,
                        PermissionTypeText = type,
                        UserName = grantee,
                        ColumnsList = columns,
                    });
                }
            }
        }

        private void Execute(ExecuteStatement ex)
        {
            ExecutableProcedureReference proc = ex.ExecuteSpecification?.ExecutableEntity as ExecutableProcedureReference;
            string procName = proc?.ProcedureReference?.ProcedureReference?.Name?.BaseIdentifier?.Value;
            // Only the base name is compared, so sys.sp_addextendedproperty matches as well. Every
            // other EXEC is ignored.
            if (procName == null || !string.Equals(procName, "sp_addextendedproperty", StringComparison.OrdinalIgnoreCase))
            {
                return;
            }
            string[] names = { "@name", "@value", "@level0type", "@level0name", "@level1type", "@level1name", "@level2type", "@level2name" };
            string[] values = new string[names.Length];
            for (int i = 0; i < proc.Parameters.Count; i++)
            {
                ExecuteParameter p = proc.Parameters[i];
                // Named arguments are matched case-insensitively against the list above, and
                // unnamed ones go by their position. An unknown name gives -1, and a ninth
                // positional argument falls outside the array; both are skipped.
                int at = p.Variable != null ? Array.FindIndex(names, n => string.Equals(n, p.Variable.Name, StringComparison.OrdinalIgnoreCase)) : i;
                if (at >= 0 && at < values.Length)
                {
                    // A string literal gives its unquoted value, with or without N. NULL gives
                    // null, and any other expression, such as a variable or a number, gives its
                    // source text.
                    values[at] = (p.ParameterValue as StringLiteral)?.Value ?? (p.ParameterValue is NullLiteral ? null : Text(p.ParameterValue));
                }
            }
            SqlExProperty prop = new SqlExProperty
            {
                Name = values[0], Value = values[1], Level0Type = values[2], Level0Name = values[3],
                Level1Type = values[4], Level1Name = values[5], Level2Type = values[6], Level2Name = values[7],
            };
            // Without a level-1 name the property belongs to the database when there is no level-0
            // type, otherwise to the schema named by level-0. Level-2 values stay on the property,
            // but it is attached to the level-1 object.
            if (values[5] == null)
            {
                if (values[2] == null)
                {
                    m_catalog.ExProperties.Add(prop);
                }
                else
                {
                    (m_catalog.GetObject(SqlObjClass.Schema, string.Empty, values[3] ?? string.Empty, true) as SqlObject)?.ExProperties.Add(prop);
                }
                return;
            }
            // This takes the first object of any class with that name and owner, where the owner
            // defaults to dbo. When no object matches yet, the property is dropped.
            SqlObject obj = m_catalog.Objects.Items.OfType<SqlObject>().FirstOrDefault(o => string.Equals(o.Name, values[5], StringComparison.OrdinalIgnoreCase)
                && string.Equals(o.Owner, values[3] ?? "dbo", StringComparison.OrdinalIgnoreCase));
            obj?.ExProperties.Add(prop);
        }

        #endregion
    }
}
