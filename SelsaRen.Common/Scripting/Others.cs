using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;

namespace SelsaRen.Common.Scripting
{
    #region principals and schemas

    public partial class SqlUser
    {
        /// <summary>
        /// A user.
        /// </summary>
        public SqlUser()
        {
            objectClass = SqlObjClass.User;
        }

        /// <summary>The name (users have no schema).</summary>
        public override string QualifiedName
        {
            get { return Fmt.SquareQuoted(Name); }
        }

        /// <summary>USER.</summary>
        protected override string SqlKeyword
        {
            get { return "USER"; }
        }

        /// <summary>CREATE USER [name] FOR LOGIN ... | WITHOUT LOGIN [WITH DEFAULT_SCHEMA = ...].</summary>
        public override string CreateStatement
        {
            get
            {
                if (!string.IsNullOrEmpty(DefinitionText))
                {
                    return DefinitionText;
                }
                if (Level < ScriptCompatibilityLevel.Sql2005)
                {
                    return "EXEC sp_grantdbaccess N" + Fmt.SqlQuoted(Login ?? Name) + ", N" + Fmt.SqlQuoted(Name);
                }
                StringBuilder sb = new StringBuilder("CREATE USER " + QualifiedName);
                sb.Append(string.IsNullOrEmpty(Login) ? " WITHOUT LOGIN" : " FOR LOGIN " + Fmt.SquareQuoted(Login));
                if (!string.IsNullOrEmpty(DefaultSchemaName) && !IsWindowsGroup)
                {
                    sb.Append(" WITH DEFAULT_SCHEMA = ").Append(Fmt.SquareQuoted(DefaultSchemaName));
                }
                return sb.ToString();
            }
        }

        /// <summary>The condition that is true when the user exists.</summary>
        public override string ExistsStatement
        {
            get { return "EXISTS (SELECT 1 FROM sys.database_principals WHERE name = N" + Fmt.SqlQuoted(Name) + ")"; }
        }
    }

    public partial class SqlRole
    {
        /// <summary>
        /// A role.
        /// </summary>
        public SqlRole()
        {
            objectClass = SqlObjClass.Role;
        }

        /// <summary>The kind: role or application role.</summary>
        public override SqlObjClass ObjectClass
        {
            get { return IsApplicationRole ? SqlObjClass.ApplicationRole : objectClass; }
        }

        private Dictionary<string, string> m_members;

        /// <summary>The members: member name to member name.</summary>
        public Dictionary<string, string> Members
        {
            get
            {
                if (m_members == null)
                {
                    m_members = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
                    foreach (string m in Get<string>(string.Empty, "MemberList").Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries))
                    {
                        m_members[m] = m;
                    }
                }
                return m_members;
            }
        }

        /// <summary>
        /// Adds a member.
        /// </summary>
        public void AddMember(string member)
        {
            Members[member] = member;
        }

        /// <summary>Keeps the members among the values a snapshot writes.</summary>
        protected internal override void BeforeSnapshot()
        {
            Set(Members.Count == 0 ? null : string.Join("\n", Members.Keys.OrderBy(k => k, StringComparer.OrdinalIgnoreCase)), "MemberList");
        }

        /// <summary>The name (roles have no schema).</summary>
        public override string QualifiedName
        {
            get { return Fmt.SquareQuoted(Name); }
        }

        /// <summary>ROLE or APPLICATION ROLE.</summary>
        protected override string SqlKeyword
        {
            get { return IsApplicationRole ? "APPLICATION ROLE" : "ROLE"; }
        }

        /// <summary>CREATE ROLE [name] [AUTHORIZATION owner] or CREATE APPLICATION ROLE.</summary>
        public override string CreateStatement
        {
            get
            {
                if (!string.IsNullOrEmpty(DefinitionText))
                {
                    return DefinitionText;
                }
                if (IsApplicationRole)
                {
                    return "CREATE APPLICATION ROLE " + QualifiedName + " WITH PASSWORD = N" + Fmt.SqlQuoted(Password ?? string.Empty)
                        + (string.IsNullOrEmpty(DefaultSchemaName) ? string.Empty : ", DEFAULT_SCHEMA = " + Fmt.SquareQuoted(DefaultSchemaName));
                }
                if (Level < ScriptCompatibilityLevel.Sql2005)
                {
                    return "EXEC sp_addrole N" + Fmt.SqlQuoted(Name);
                }
                return "CREATE ROLE " + QualifiedName + (string.IsNullOrEmpty(OwningPrincipalName) ? string.Empty : " AUTHORIZATION " + Fmt.SquareQuoted(OwningPrincipalName));
            }
        }

        /// <summary>
        /// Writes the role and its members.
        /// </summary>
        public override bool ScriptCreate(StreamWriter script)
        {
            bool result = base.ScriptCreate(script);
            ScriptCreateMembers(script);
            return result;
        }

        /// <summary>
        /// Writes ALTER ROLE ADD MEMBER for each member.
        /// </summary>
        public void ScriptCreateMembers(StreamWriter script)
        {
            foreach (string m in Members.Keys)
            {
                script.Write(Level >= ScriptCompatibilityLevel.Sql2012
                    ? "ALTER ROLE " + QualifiedName + " ADD MEMBER " + Fmt.SquareQuoted(m)
                    : "EXEC sp_addrolemember N" + Fmt.SqlQuoted(Name) + ", N" + Fmt.SqlQuoted(m));
                script.Write(Fmt.Go);
            }
        }

        /// <summary>The condition that is true when the role exists.</summary>
        public override string ExistsStatement
        {
            get { return "EXISTS (SELECT 1 FROM sys.database_principals WHERE name = N" + Fmt.SqlQuoted(Name) + ")"; }
        }
    }

    public partial class Sql2005ServerScopedObject
    {
        /// <summary>The name (no schema).</summary>
        public override string QualifiedName
        {
            get { return Fmt.SquareQuoted(Name); }
        }

        /// <summary>The definition text.</summary>
        public override string CreateStatement
        {
            get { return string.IsNullOrEmpty(DefinitionText) ? base.CreateStatement : DefinitionText; }
        }
    }

    public partial class Sql2005SchemaScopedObject
    {
        /// <summary>The definition text.</summary>
        public override string CreateStatement
        {
            get { return string.IsNullOrEmpty(DefinitionText) ? base.CreateStatement : DefinitionText; }
        }
    }

    public partial class Sql2005Schema
    {
        /// <summary>
        /// A schema.
        /// </summary>
        public Sql2005Schema()
        {
            objectClass = SqlObjClass.Schema;
        }

        /// <summary>SCHEMA.</summary>
        protected override string AuthorizationClass
        {
            get { return "SCHEMA"; }
        }

        /// <summary>SCHEMA.</summary>
        protected override string SqlKeyword
        {
            get { return "SCHEMA"; }
        }

        /// <summary>CREATE SCHEMA [name] AUTHORIZATION [owner].</summary>
        public override string CreateStatement
        {
            get
            {
                return "CREATE SCHEMA " + QualifiedName
                    + (string.IsNullOrEmpty(OwningPrincipalName) || Opt.IgnoreAuthorization ? string.Empty : " AUTHORIZATION " + Fmt.SquareQuoted(OwningPrincipalName));
            }
        }

        /// <summary>The condition that is true when the schema exists.</summary>
        public override string ExistsStatement
        {
            get { return "EXISTS (SELECT 1 FROM sys.schemas WHERE name = N" + Fmt.SqlQuoted(Name) + ")"; }
        }
    }

    #endregion

    #region types

    public partial class SqlDataType
    {
        /// <summary>
        /// A user defined data type.
        /// </summary>
        public SqlDataType()
        {
            objectClass = SqlObjClass.Type;
        }

        /// <summary>TYPE.</summary>
        protected override string SqlKeyword
        {
            get { return "TYPE"; }
        }

        /// <summary>TYPE.</summary>
        protected override string AuthorizationClass
        {
            get { return "TYPE"; }
        }

        /// <summary>The default bound to the type, or null.</summary>
        public SqlBoundDefault BoundDefault
        {
            get { return Coll().Count > 0 ? Coll()[0] as SqlBoundDefault : null; }
            set
            {
                Coll().Clear();
                if (value != null)
                {
                    Coll().Add(value);
                }
            }
        }

        /// <summary>The rule bound to the type, or null.</summary>
        public SqlBoundRule BoundRule
        {
            get { return Coll().Count > 0 ? Coll()[0] as SqlBoundRule : null; }
            set
            {
                Coll().Clear();
                if (value != null)
                {
                    Coll().Add(value);
                }
            }
        }

        /// <summary>
        /// The class of a native type: with <paramref name="detailed"/> which facets count
        /// (Precision, FixedLength, VariableOrMax, FixedPrecision), else its family
        /// (TypeCharNChar, TypeBCharBinary, Numeric).
        /// </summary>
        public static ClassOfNativeType ClassNativeType(string nativeType, bool detailed)
        {
            switch ((nativeType ?? string.Empty).ToLowerInvariant())
            {
                case "decimal":
                case "numeric":
                    return detailed ? ClassOfNativeType.Precision : ClassOfNativeType.Numeric;
                case "char":
                case "nchar":
                    return detailed ? ClassOfNativeType.FixedLength : ClassOfNativeType.TypeCharNChar;
                case "varchar":
                case "nvarchar":
                    return detailed ? ClassOfNativeType.VariableOrMax : ClassOfNativeType.TypeCharNChar;
                case "binary":
                    return detailed ? ClassOfNativeType.FixedLength : ClassOfNativeType.TypeBCharBinary;
                case "varbinary":
                    return detailed ? ClassOfNativeType.VariableOrMax : ClassOfNativeType.TypeBCharBinary;
                case "float":
                case "time":
                case "datetime2":
                case "datetimeoffset":
                    return detailed ? ClassOfNativeType.FixedPrecision : ClassOfNativeType.NONE;
                default:
                    return ClassOfNativeType.NONE;
            }
        }

        /// <summary>The base type with its facets.</summary>
        public string TypeStatement
        {
            get
            {
                string t = (NativeType ?? string.Empty).ToLowerInvariant();
                int prec = t == "decimal" || t == "numeric" || t == "float" ? Precision : (t == "nchar" || t == "nvarchar") && MaxLength > 0 ? MaxLength / 2 : MaxLength;
                return Fmt.BuildTypeStatement(NativeType, prec, Scale, false, false);
            }
        }

        /// <summary>CREATE TYPE name FROM base [NOT NULL], or the definition text (CLR and table types).</summary>
        public override string CreateStatement
        {
            get
            {
                if (!string.IsNullOrEmpty(DefinitionText))
                {
                    return DefinitionText;
                }
                return Level < ScriptCompatibilityLevel.Sql2005
                    ? string.Format(CultureInfo.InvariantCulture, "EXEC sp_addtype N{0}, N{1}, {2}", Fmt.SqlQuoted(Name), Fmt.SqlQuoted(TypeStatement), AllowNulls ? "'NULL'" : "'NOT NULL'")
                    : string.Format(CultureInfo.InvariantCulture, "CREATE TYPE {0} FROM {1}{2}", QualifiedName, TypeStatement, AllowNulls ? " NULL" : " NOT NULL");
            }
        }

        /// <summary>The condition that is true when the type exists.</summary>
        public override string ExistsStatement
        {
            get { return "EXISTS (SELECT 1 FROM sys.types WHERE is_user_defined = 1 AND name = N" + Fmt.SqlQuoted(Name) + " AND schema_id = SCHEMA_ID(N" + Fmt.SqlQuoted(Owner) + "))"; }
        }
    }

    public partial class Sql2008Type
    {
        /// <summary>The columns of a table type.</summary>
        public ColumnsCollection Columns { get { return Coll(); } }

        /// <summary>The indexes of a table type.</summary>
        public ColumnsCollection Indexes { get { return Coll(); } }

        /// <summary>The constraints of a table type, as one object.</summary>
        public Sql2008TableTypeObject TableTypeObject
        {
            get { return Coll().Count > 0 ? Coll()[0] as Sql2008TableTypeObject : null; }
            set
            {
                Coll().Clear();
                if (value != null)
                {
                    Coll().Add(value);
                }
            }
        }
    }

    #endregion

    #region other kinds

    /// <summary>
    /// The kinds whose script is their definition text: the constructors give each its kind
    /// and its word in DROP.
    /// </summary>
    public partial class Sql2005Synonym
    {
        /// <summary>A synonym.</summary>
        public Sql2005Synonym() { objectClass = SqlObjClass.Synonym; }
        /// <summary>SYNONYM.</summary>
        protected override string SqlKeyword { get { return "SYNONYM"; } }
        /// <summary>CREATE SYNONYM name FOR base.</summary>
        public override string CreateStatement { get { return "CREATE SYNONYM " + QualifiedName + " FOR " + BaseObjectName; } }
    }

    public partial class Sql2005Assembly
    {
        /// <summary>An assembly.</summary>
        public Sql2005Assembly() { objectClass = SqlObjClass.Assembly; }
        /// <summary>ASSEMBLY.</summary>
        protected override string SqlKeyword { get { return "ASSEMBLY"; } }
        /// <summary>The files of the assembly.</summary>
        public ColumnsCollection Files { get { return Coll(); } }

        /// <summary>CREATE ASSEMBLY name FROM 0x... WITH PERMISSION_SET = ..., or the definition text.</summary>
        public override string CreateStatement
        {
            get
            {
                Sql2005AssemblyFile main = Files.Items.OfType<Sql2005AssemblyFile>().OrderBy(f => f.FileId).FirstOrDefault();
                if (main == null || main.Content == null)
                {
                    return DefinitionText;
                }
                return "CREATE ASSEMBLY " + QualifiedName + Fmt.Cr + "FROM " + Fmt.Bytes2HEX(main.Content) + Fmt.Cr
                    + "WITH PERMISSION_SET = " + (string.IsNullOrEmpty(PermissionSet) ? "SAFE" : PermissionSet.Replace("_ACCESS", string.Empty).Replace("SAFE", "SAFE"));
            }
        }
    }

    public partial class Sql2005XmlSchemaCollection
    {
        /// <summary>An XML schema collection.</summary>
        public Sql2005XmlSchemaCollection() { objectClass = SqlObjClass.XmlSchemaCollection; }
        /// <summary>XML SCHEMA COLLECTION.</summary>
        protected override string SqlKeyword { get { return "XML SCHEMA COLLECTION"; } }
        /// <summary>CREATE XML SCHEMA COLLECTION name AS N'...'.</summary>
        public override string CreateStatement
        {
            get { return string.IsNullOrEmpty(DefinitionText) ? "CREATE XML SCHEMA COLLECTION " + QualifiedName + " AS N" + Fmt.SqlQuoted(Definition) : DefinitionText; }
        }
    }

    public partial class SqlFulltextCatalog
    {
        /// <summary>A full-text catalog.</summary>
        public SqlFulltextCatalog() { objectClass = SqlObjClass.FullTextCatalog; }
        /// <summary>The name (no schema).</summary>
        public override string QualifiedName { get { return Fmt.SquareQuoted(Name); } }
        /// <summary>FULLTEXT CATALOG.</summary>
        protected override string SqlKeyword { get { return "FULLTEXT CATALOG"; } }
    }

    public partial class Sql2005FulltextCatalog
    {
        /// <summary>CREATE FULLTEXT CATALOG name [WITH ACCENT_SENSITIVITY = ...] [AS DEFAULT].</summary>
        public override string CreateStatement
        {
            get
            {
                return string.IsNullOrEmpty(DefinitionText)
                    ? "CREATE FULLTEXT CATALOG " + QualifiedName + " WITH ACCENT_SENSITIVITY = " + (IsAccentSensitivityOn ? "ON" : "OFF") + (IsDefault ? " AS DEFAULT" : string.Empty)
                    : DefinitionText;
            }
        }
    }

    public partial class Sql2008FullTextStopList
    {
        /// <summary>A stop list.</summary>
        public Sql2008FullTextStopList() { objectClass = SqlObjClass.FullTextStopList; }
        /// <summary>FULLTEXT STOPLIST.</summary>
        protected override string SqlKeyword { get { return "FULLTEXT STOPLIST"; } }
        /// <summary>The stop words.</summary>
        public ColumnsCollection StopWords { get { return Coll(); } }

        /// <summary>CREATE FULLTEXT STOPLIST name, then ALTER ... ADD for each word.</summary>
        public override string CreateStatement
        {
            get
            {
                StringBuilder sb = new StringBuilder("CREATE FULLTEXT STOPLIST " + QualifiedName);
                foreach (Sql2008StopWord w in StopWords)
                {
                    sb.Append(Fmt.Go).Append("ALTER FULLTEXT STOPLIST ").Append(QualifiedName).Append(" ADD N").Append(Fmt.SqlQuoted(w.StopWord))
                        .Append(" LANGUAGE ").Append(w.LanguageId.ToString(CultureInfo.InvariantCulture));
                }
                return sb.ToString();
            }
        }

        /// <summary>
        /// Writes the stop words of the other list this one lacks as DROP and this one's as ADD.
        /// </summary>
        public bool ScriptAlter(StreamWriter script, StreamWriter unused)
        {
            foreach (Sql2008StopWord w in StopWords)
            {
                script.Write("ALTER FULLTEXT STOPLIST " + QualifiedName + " ADD N" + Fmt.SqlQuoted(w.StopWord) + " LANGUAGE " + w.LanguageId.ToString(CultureInfo.InvariantCulture) + Fmt.Go);
            }
            return true;
        }
    }

    public partial class Sql2008StopWord
    {
        /// <summary>A stop word.</summary>
        public Sql2008StopWord() { objectClass = SqlObjClass.FullTextStopListStopWords; }
        /// <summary>The key: list, word and language.</summary>
        public override string Key { get { return base.Key + "." + LanguageId.ToString(CultureInfo.InvariantCulture) + "." + StopWord; } }
    }

    public partial class Sql2005PartitionFunction
    {
        /// <summary>A partition function.</summary>
        public Sql2005PartitionFunction() { objectClass = SqlObjClass.PartitionFunction; }
        /// <summary>PARTITION FUNCTION.</summary>
        protected override string SqlKeyword { get { return "PARTITION FUNCTION"; } }
        /// <summary>The name (no schema).</summary>
        public override string QualifiedName { get { return Fmt.SquareQuoted(Name); } }
        /// <summary>The boundary values.</summary>
        public ColumnsCollection BoundaryValues { get { return Coll(); } }
        /// <summary>The number of partitions: one more than the boundary values.</summary>
        public int Fanout { get { return BoundaryValues.Count + 1; } }

        /// <summary>CREATE PARTITION FUNCTION name (type) AS RANGE LEFT|RIGHT FOR VALUES (...).</summary>
        public override string CreateStatement
        {
            get
            {
                if (!string.IsNullOrEmpty(DefinitionText))
                {
                    return DefinitionText;
                }
                return "CREATE PARTITION FUNCTION " + QualifiedName + " (" + TypeStatement + ") AS RANGE " + (BoundaryValueOnRight ? "RIGHT" : "LEFT")
                    + " FOR VALUES (" + string.Join(", ", BoundaryValues.Items.Select(v => v.Name)) + ")";
            }
        }
    }

    public partial class Sql2005PartitionScheme
    {
        /// <summary>A partition scheme.</summary>
        public Sql2005PartitionScheme() { objectClass = SqlObjClass.PartitionScheme; }
        /// <summary>PARTITION SCHEME.</summary>
        protected override string SqlKeyword { get { return "PARTITION SCHEME"; } }
        /// <summary>The name (no schema).</summary>
        public override string QualifiedName { get { return Fmt.SquareQuoted(Name); } }
        /// <summary>The file groups.</summary>
        public ColumnsCollection FileGroups { get { return Coll(); } }
        /// <summary>The file groups as a list.</summary>
        public string FileGroupsList { get { return FileGroups.ColList; } }
        /// <summary>The partition function, from the catalog.</summary>
        public Sql2005PartitionFunction PartitionFunction { get { return Catalog?.GetObject(SqlObjClass.PartitionFunction, string.Empty, PartitionFunctionName, true) as Sql2005PartitionFunction; } }

        /// <summary>CREATE PARTITION SCHEME name AS PARTITION function TO (file groups).</summary>
        public override string CreateStatement
        {
            get
            {
                return string.IsNullOrEmpty(DefinitionText)
                    ? "CREATE PARTITION SCHEME " + QualifiedName + " AS PARTITION " + Fmt.SquareQuoted(PartitionFunctionName) + " TO (" + FileGroupsList + ")"
                    : DefinitionText;
            }
        }
    }

    public partial class Sql2005FileGroup
    {
        /// <summary>A file group.</summary>
        public Sql2005FileGroup() { objectClass = SqlObjClass.FileGroup; }
    }

    public partial class Sql2005Queue
    {
        /// <summary>A queue.</summary>
        public Sql2005Queue() { objectClass = SqlObjClass.Queue; }
        /// <summary>QUEUE.</summary>
        protected override string SqlKeyword { get { return "QUEUE"; } }
        /// <summary>The principal the activation runs as, from the catalog.</summary>
        public ISqlObject ExecuteAsPrincipal
        {
            get { return string.IsNullOrEmpty(ExecuteAsPrincipalName) ? null : Catalog?.GetObject(SqlObjClass.User, string.Empty, ExecuteAsPrincipalName, true); }
        }

        /// <summary>CREATE QUEUE name WITH STATUS, RETENTION [, ACTIVATION (...)].</summary>
        public override string CreateStatement
        {
            get
            {
                if (!string.IsNullOrEmpty(DefinitionText))
                {
                    return DefinitionText;
                }
                StringBuilder sb = new StringBuilder("CREATE QUEUE " + QualifiedName + " WITH STATUS = " + (IsEnqueueEnabled ? "ON" : "OFF") + ", RETENTION = " + (IsRetentionEnabled ? "ON" : "OFF"));
                if (!string.IsNullOrEmpty(ActivationProcedure))
                {
                    sb.Append(", ACTIVATION (STATUS = ").Append(IsActivationEnabled ? "ON" : "OFF").Append(", PROCEDURE_NAME = ").Append(ActivationProcedure)
                        .Append(", MAX_QUEUE_READERS = ").Append(MaxReaders.ToString(CultureInfo.InvariantCulture))
                        .Append(", EXECUTE AS ").Append(ExecuteAsPrincipalId == (int)DBPrincipalIdentifiers.Owner ? "OWNER" : string.IsNullOrEmpty(ExecuteAsPrincipalName) ? "SELF" : "N" + Fmt.SqlQuoted(ExecuteAsPrincipalName)).Append(")");
                }
                return sb.ToString();
            }
        }
    }

    public partial class Sql2005Service
    {
        /// <summary>A service.</summary>
        public Sql2005Service() { objectClass = SqlObjClass.Service; }
        /// <summary>SERVICE.</summary>
        protected override string SqlKeyword { get { return "SERVICE"; } }
        /// <summary>The contracts of the service.</summary>
        public ColumnsCollection Contracts { get { return Coll(); } }
        /// <summary>The queue, from the catalog.</summary>
        public ISqlObject Queue { get { return Catalog?.GetObject(SqlObjClass.Queue, QueueOwner ?? string.Empty, QueueName, true); } }

        /// <summary>CREATE SERVICE name ON QUEUE queue (contracts).</summary>
        public override string CreateStatement
        {
            get
            {
                if (!string.IsNullOrEmpty(DefinitionText))
                {
                    return DefinitionText;
                }
                string contracts = string.Join(", ", Contracts.Items.Select(c => Fmt.SquareQuoted(c.Name)));
                return "CREATE SERVICE " + QualifiedName + " ON QUEUE " + Fmt.BuildQualifiedName(QueueOwner, QueueName) + (contracts.Length > 0 ? " (" + contracts + ")" : string.Empty);
            }
        }
    }

    public partial class Sql2005ContractInService
    {
        /// <summary>A contract of a service.</summary>
        public Sql2005ContractInService() { objectClass = SqlObjClass.Contract; }
        /// <summary>The contract, from the catalog.</summary>
        public Sql2005Contract Contract { get { return ParentObject?.Catalog?.GetObject(SqlObjClass.Contract, string.Empty, Name, true) as Sql2005Contract; } }
    }

    public partial class Sql2005Route
    {
        /// <summary>A route.</summary>
        public Sql2005Route() { objectClass = SqlObjClass.Route; }
        /// <summary>ROUTE.</summary>
        protected override string SqlKeyword { get { return "ROUTE"; } }

        /// <summary>CREATE ROUTE name WITH SERVICE_NAME, BROKER_INSTANCE, LIFETIME, ADDRESS, MIRROR_ADDRESS.</summary>
        public override string CreateStatement
        {
            get
            {
                if (!string.IsNullOrEmpty(DefinitionText))
                {
                    return DefinitionText;
                }
                List<string> options = new List<string>();
                if (!string.IsNullOrEmpty(RemoteServiceName)) options.Add("SERVICE_NAME = N" + Fmt.SqlQuoted(RemoteServiceName));
                if (!string.IsNullOrEmpty(BrokerInstance)) options.Add("BROKER_INSTANCE = N" + Fmt.SqlQuoted(BrokerInstance));
                options.Add("ADDRESS = N" + Fmt.SqlQuoted(Address));
                if (!string.IsNullOrEmpty(MirrorAddress)) options.Add("MIRROR_ADDRESS = N" + Fmt.SqlQuoted(MirrorAddress));
                return "CREATE ROUTE " + QualifiedName + " WITH " + string.Join(", ", options);
            }
        }
    }

    public partial class Sql2005MessageType
    {
        /// <summary>A message type.</summary>
        public Sql2005MessageType() { objectClass = SqlObjClass.MessageType; }
        /// <summary>MESSAGE TYPE.</summary>
        protected override string SqlKeyword { get { return "MESSAGE TYPE"; } }

        /// <summary>CREATE MESSAGE TYPE name VALIDATION = ...</summary>
        public override string CreateStatement
        {
            get
            {
                if (!string.IsNullOrEmpty(DefinitionText))
                {
                    return DefinitionText;
                }
                string validation = (ValidationText ?? "NONE").ToUpperInvariant();
                if (!string.IsNullOrEmpty(XmlSchemaCollectionName))
                {
                    validation = "VALID_XML WITH SCHEMA COLLECTION " + Fmt.SquareQuoted(XmlSchemaCollectionName);
                }
                else if (validation == "EMPTY" || validation == "E")
                {
                    validation = "EMPTY";
                }
                else if (validation == "XML" || validation == "X" || validation == "WELL_FORMED_XML")
                {
                    validation = "WELL_FORMED_XML";
                }
                else
                {
                    validation = "NONE";
                }
                return "CREATE MESSAGE TYPE " + QualifiedName + " VALIDATION = " + validation;
            }
        }
        /// <summary>The XML schema collection of the validation, from the catalog.</summary>
        public ISqlObject XmlSchemaCollection { get { return string.IsNullOrEmpty(XmlSchemaCollectionName) ? null : Catalog?.GetObject(SqlObjClass.XmlSchemaCollection, string.Empty, XmlSchemaCollectionName, true); } }
    }

    public partial class Sql2005Contract
    {
        /// <summary>A contract.</summary>
        public Sql2005Contract() { objectClass = SqlObjClass.Contract; }
        /// <summary>CONTRACT.</summary>
        protected override string SqlKeyword { get { return "CONTRACT"; } }
        /// <summary>The message types of the contract.</summary>
        public ColumnsCollection MessageTypes { get { return Coll(); } }

        /// <summary>CREATE CONTRACT name (message type SENT BY ..., ...).</summary>
        public override string CreateStatement
        {
            get
            {
                if (!string.IsNullOrEmpty(DefinitionText))
                {
                    return DefinitionText;
                }
                return "CREATE CONTRACT " + QualifiedName + " (" + string.Join(", ", MessageTypes.Items.OfType<Sql2005MessageTypeInContract>().Select(m =>
                    Fmt.SquareQuoted(m.Name) + " SENT BY " + (m.IsSentByInitiator && m.IsSentByTarget ? "ANY" : m.IsSentByInitiator ? "INITIATOR" : "TARGET"))) + ")";
            }
        }
    }

    public partial class Sql2005MessageTypeInContract
    {
        /// <summary>A message type of a contract.</summary>
        public Sql2005MessageTypeInContract() { objectClass = SqlObjClass.MessageType; }
    }

    public partial class Sql2005RemoteServiceBinding
    {
        /// <summary>A remote service binding.</summary>
        public Sql2005RemoteServiceBinding() { objectClass = SqlObjClass.RemoteServiceBinding; }
        /// <summary>REMOTE SERVICE BINDING.</summary>
        protected override string SqlKeyword { get { return "REMOTE SERVICE BINDING"; } }
        /// <summary>The user of the binding, from the catalog.</summary>
        public ISqlObject RemotePrincipal { get { return string.IsNullOrEmpty(RemotePrincipalName) ? null : Catalog?.GetObject(SqlObjClass.User, string.Empty, RemotePrincipalName, true); } }
    }

    public partial class Sql2005EventNotification
    {
        /// <summary>An event notification.</summary>
        public Sql2005EventNotification() { objectClass = SqlObjClass.EventNotification; }
        /// <summary>The events.</summary>
        public ColumnsCollection EventTypes { get { return Coll(); } }
        /// <summary>The name (no schema).</summary>
        public override string QualifiedName { get { return Fmt.SquareQuoted(Name); } }
        /// <summary>The object the notification is on (the database).</summary>
        public ISqlObject Parent { get { return null; } }
        /// <summary>The definition text.</summary>
        public override string CreateStatement { get { return DefinitionText; } }
        /// <summary>DROP EVENT NOTIFICATION name ON DATABASE.</summary>
        public override string DropStatement { get { return "DROP EVENT NOTIFICATION " + QualifiedName + " ON DATABASE"; } }
    }

    public partial class Sql2005Credential
    {
        /// <summary>A credential.</summary>
        public Sql2005Credential() { objectClass = SqlObjClass.Credential; }
        /// <summary>CREDENTIAL.</summary>
        protected override string SqlKeyword { get { return "CREDENTIAL"; } }
        /// <summary>The name (no schema).</summary>
        public override string QualifiedName { get { return Fmt.SquareQuoted(Name); } }
        /// <summary>CREATE CREDENTIAL name WITH IDENTITY = '...'.</summary>
        public override string CreateStatement { get { return "CREATE CREDENTIAL " + QualifiedName + " WITH IDENTITY = N" + Fmt.SqlQuoted(Identity); } }
    }

    public partial class Sql2012Sequence
    {
        /// <summary>A sequence.</summary>
        public Sql2012Sequence() { objectClass = SqlObjClass.Sequence; }
        /// <summary>SEQUENCE.</summary>
        protected override string SqlKeyword { get { return "SEQUENCE"; } }

        /// <summary>CREATE SEQUENCE name AS type START WITH ... INCREMENT BY ... MIN/MAXVALUE [NO] CYCLE [NO] CACHE.</summary>
        public override string CreateStatement
        {
            get
            {
                if (!string.IsNullOrEmpty(DefinitionText))
                {
                    return DefinitionText;
                }
                StringBuilder sb = new StringBuilder("CREATE SEQUENCE " + QualifiedName);
                if (!string.IsNullOrEmpty(NativeTypeName))
                {
                    sb.Append(" AS ").Append(Fmt.BuildTypeStatement(NativeTypeName, Precision, 0, false, false));
                }
                if (!string.IsNullOrEmpty(StartValue)) sb.Append(" START WITH ").Append(StartValue);
                if (!string.IsNullOrEmpty(Increment)) sb.Append(" INCREMENT BY ").Append(Increment);
                if (!string.IsNullOrEmpty(MinimumValue)) sb.Append(" MINVALUE ").Append(MinimumValue);
                if (!string.IsNullOrEmpty(MaximumValue)) sb.Append(" MAXVALUE ").Append(MaximumValue);
                sb.Append(IsCycling ? " CYCLE" : " NO CYCLE");
                sb.Append(IsCached ? (CacheSize > 0 ? " CACHE " + CacheSize.ToString(CultureInfo.InvariantCulture) : " CACHE") : " NO CACHE");
                return sb.ToString();
            }
        }
    }

    public partial class Sql2012SearchPropertyList
    {
        /// <summary>A search property list.</summary>
        public Sql2012SearchPropertyList() { objectClass = SqlObjClass.SearchPropertyList; }
        /// <summary>SEARCH PROPERTY LIST.</summary>
        protected override string SqlKeyword { get { return "SEARCH PROPERTY LIST"; } }
        /// <summary>The properties.</summary>
        public ColumnsCollection SearchProperties { get { return Coll(); } }
    }

    public partial class Sql2012SearchProperty
    {
        /// <summary>A search property.</summary>
        public Sql2012SearchProperty() { objectClass = SqlObjClass.SearchProperty; }
    }

    public partial class Sql2016SecurityPolicy
    {
        /// <summary>A security policy.</summary>
        public Sql2016SecurityPolicy() { objectClass = SqlObjClass.SecurityPolicy; }
        /// <summary>SECURITY POLICY.</summary>
        protected override string SqlKeyword { get { return "SECURITY POLICY"; } }
        /// <summary>The predicates.</summary>
        public ColumnsCollection Predicates { get { return Coll(); } }
    }

    public partial class Sql2016SecurityPolicyPredicate
    {
        /// <summary>A predicate.</summary>
        public Sql2016SecurityPolicyPredicate() { objectClass = SqlObjClass.Constraint; }
        /// <summary>The table the predicate is on, from the catalog.</summary>
        public ISqlObject TargetObject { get { return ParentObject?.Catalog?.GetObject(SqlObjClass.Table, TargetObjectOwner ?? string.Empty, TargetObjectName, true); } }
    }

    public partial class Sql2016ExternalDataSource
    {
        /// <summary>An external data source.</summary>
        public Sql2016ExternalDataSource() { objectClass = SqlObjClass.ExternalDataSource; }
        /// <summary>EXTERNAL DATA SOURCE.</summary>
        protected override string SqlKeyword { get { return "EXTERNAL DATA SOURCE"; } }
        /// <summary>The name (no schema).</summary>
        public override string QualifiedName { get { return Fmt.SquareQuoted(Name); } }
        /// <summary>The definition text, else CREATE EXTERNAL DATA SOURCE name WITH (TYPE, LOCATION).</summary>
        public override string CreateStatement
        {
            get { return string.IsNullOrEmpty(DefinitionText) ? "CREATE EXTERNAL DATA SOURCE " + QualifiedName + " WITH (TYPE = " + TypeName + ", LOCATION = N" + Fmt.SqlQuoted(Location) + ")" : DefinitionText; }
        }
    }

    public partial class Sql2016ExternalFileFormat
    {
        /// <summary>An external file format.</summary>
        public Sql2016ExternalFileFormat() { objectClass = SqlObjClass.ExternalFileFormat; }
        /// <summary>EXTERNAL FILE FORMAT.</summary>
        protected override string SqlKeyword { get { return "EXTERNAL FILE FORMAT"; } }
        /// <summary>The name (no schema).</summary>
        public override string QualifiedName { get { return Fmt.SquareQuoted(Name); } }
        /// <summary>The definition text, else CREATE EXTERNAL FILE FORMAT name WITH (FORMAT_TYPE).</summary>
        public override string CreateStatement
        {
            get { return string.IsNullOrEmpty(DefinitionText) ? "CREATE EXTERNAL FILE FORMAT " + QualifiedName + " WITH (FORMAT_TYPE = " + FormatType + ")" : DefinitionText; }
        }
    }

    /// <summary>
    /// The CPU affinity of a resource pool.
    /// </summary>
    public class Sql2016ResourcePoolAffinity
    {
        /// <summary>The CPU mask.</summary>
        public long CpuMask { get; set; }
        /// <summary>The processor group.</summary>
        public int ProcessorGroup { get; set; }
    }

    public partial class Sql2016ExternalResourcePool
    {
        /// <summary>The CPU affinity, or null when the pool has none (AUTO).</summary>
        public Sql2016ResourcePoolAffinity Affinity
        {
            get { return string.IsNullOrEmpty(AffinityType) ? null : new Sql2016ResourcePoolAffinity { CpuMask = AffinityCpuMask, ProcessorGroup = AffinityProcessorGroup }; }
        }

        /// <summary>An external resource pool.</summary>
        public Sql2016ExternalResourcePool() { objectClass = SqlObjClass.ExternalResourcePool; }
        /// <summary>EXTERNAL RESOURCE POOL.</summary>
        protected override string SqlKeyword { get { return "EXTERNAL RESOURCE POOL"; } }
        /// <summary>The name (no schema).</summary>
        public override string QualifiedName { get { return Fmt.SquareQuoted(Name); } }
    }

    public partial class Sql2016DatabaseScopedCredential
    {
        /// <summary>A database scoped credential.</summary>
        public Sql2016DatabaseScopedCredential() { objectClass = SqlObjClass.DatabaseScopedCredential; }
        /// <summary>DATABASE SCOPED CREDENTIAL.</summary>
        protected override string SqlKeyword { get { return "DATABASE SCOPED CREDENTIAL"; } }
        /// <summary>The name (no schema).</summary>
        public override string QualifiedName { get { return Fmt.SquareQuoted(Name); } }
        /// <summary>CREATE DATABASE SCOPED CREDENTIAL name WITH IDENTITY = '...'.</summary>
        public override string CreateStatement { get { return "CREATE DATABASE SCOPED CREDENTIAL " + QualifiedName + " WITH IDENTITY = N" + Fmt.SqlQuoted(CredentialIdentity); } }
    }

    public partial class Sql2005AssemblyFile
    {
        /// <summary>A file of an assembly.</summary>
        public Sql2005AssemblyFile() { objectClass = SqlObjClass.Assembly; }
    }

    public partial class Sql2008TableTypeObject
    {
        /// <summary>The table of a table type (its columns, keys, checks and indexes).</summary>
        public Sql2008TableTypeObject() { objectClass = SqlObjClass.TableTypeObject; }
    }

    /// <summary>
    /// Constants the scripts compare object classes with.
    /// </summary>
    public static class ScriptMetadataConstants
    {
        /// <summary>
        /// The object classes.
        /// </summary>
        public static class ObjectClass
        {
            /// <summary>DML trigger.</summary>
            public const SqlObjClass Trigger = SqlObjClass.Trigger;
        }
    }

    #endregion

    #region permissions and extended properties

    public partial class SqlPermission
    {
        /// <summary>A permission.</summary>
        public SqlPermission() { objectClass = SqlObjClass.Permission; }

        /// <summary>The key of the permission within its object: state, type, grantee and columns.</summary>
        public string CollectionKey
        {
            get { return PermissionStateText + "." + PermissionTypeText + "." + UserName + "." + ColumnsList; }
        }

        /// <summary>The key: the object's key and the permission's.</summary>
        public override string Key
        {
            get { return (Parent != null ? Parent.Key : string.Empty) + "/Permission." + CollectionKey; }
        }

        /// <summary>The securable: the object, with the class for schemas and types.</summary>
        protected string Securable
        {
            get
            {
                if (Parent == null)
                {
                    return string.Empty;
                }
                string cls = Parent.ObjectClass == SqlObjClass.Schema ? "SCHEMA::" : Parent.ObjectClass == SqlObjClass.Type ? "TYPE::" : string.Empty;
                return cls + Parent.QualifiedName + (string.IsNullOrEmpty(ColumnsList) ? string.Empty : " (" + ColumnsList + ")");
            }
        }

        /// <summary>GRANT|DENY permission ON object TO principal [WITH GRANT OPTION].</summary>
        public override string CreateStatement
        {
            get
            {
                string state = (PermissionStateText ?? "GRANT").ToUpperInvariant();
                bool withGrant = state.Contains("WITH");
                string verb = state.StartsWith("DENY", StringComparison.Ordinal) ? "DENY" : "GRANT";
                return string.Format(CultureInfo.InvariantCulture, "{0} {1} ON {2} TO {3}{4}", verb, PermissionTypeText, Securable,
                    Fmt.SquareQuoted(UserName), withGrant ? " WITH GRANT OPTION" : string.Empty);
            }
        }

        /// <summary>REVOKE permission ON object FROM principal [CASCADE].</summary>
        public override string DropStatement
        {
            get
            {
                bool withGrant = (PermissionStateText ?? string.Empty).ToUpperInvariant().Contains("WITH");
                return string.Format(CultureInfo.InvariantCulture, "REVOKE {0} ON {1} FROM {2}{3}", PermissionTypeText, Securable, Fmt.SquareQuoted(UserName),
                    withGrant ? " CASCADE" : string.Empty);
            }
        }
    }

    public partial class SqlExProperty
    {
        /// <summary>An extended property.</summary>
        public SqlExProperty() { objectClass = SqlObjClass.ExtendedProperty; }

        /// <summary>The sub-object the property is on (column, index ...), from the parent.</summary>
        public ISqlObject ParentSubObject
        {
            get
            {
                SqlObject p = ParentObject;
                string name = Level2Name as string;
                if (p == null || string.IsNullOrEmpty(name))
                {
                    return null;
                }
                return p.Collections.Values.SelectMany(c => c.Items).FirstOrDefault(o => string.Equals(o.Name, name, StringComparison.OrdinalIgnoreCase)
                    && string.Equals(SqlObjClassNames.DisplayName(o.ObjectClass), Level2Type as string, StringComparison.OrdinalIgnoreCase))
                    ?? p.Collections.Values.SelectMany(c => c.Items).FirstOrDefault(o => string.Equals(o.Name, name, StringComparison.OrdinalIgnoreCase));
            }
        }

        /// <summary>The key: the object's key and the property's levels and name.</summary>
        public override string Key
        {
            get { return (Parent != null ? Parent.Key : string.Empty) + "/ExProperty." + Level2Type + "." + Level2Name + "." + Name; }
        }

        /// <summary>The level 0 type quoted, or NULL.</summary>
        public string FormatedLevel0Type { get { return LevelText(Level0Type); } }
        /// <summary>The level 0 name quoted, or NULL.</summary>
        public string FormatedLevel0Name { get { return LevelText(Level0Name); } }
        /// <summary>The level 1 type quoted, or NULL.</summary>
        public string FormatedLevel1Type { get { return LevelText(Level1Type); } }
        /// <summary>The level 1 name quoted, or NULL.</summary>
        public string FormatedLevel1Name { get { return LevelText(Level1Name); } }
        /// <summary>The level 2 type quoted, or NULL.</summary>
        public string FormatedLevel2Type { get { return LevelText(Level2Type); } }
        /// <summary>The level 2 name quoted, or NULL.</summary>
        public string FormatedLevel2Name { get { return LevelText(Level2Name); } }

        private string LevelText(object value)
        {
            string text = value as string;
            return string.IsNullOrEmpty(text) ? "NULL" : "N" + Fmt.SqlQuoted(text);
        }

        /// <summary>EXEC sp_addextendedproperty with the name, value and levels.</summary>
        public override string CreateStatement
        {
            get
            {
                return string.Format(CultureInfo.InvariantCulture, "EXEC sp_addextendedproperty N{0}, {1}, {2}, {3}, {4}, {5}, {6}, {7}",
                    Fmt.SqlQuoted(Name), Fmt.GetFormatedValue(Value), FormatedLevel0Type, FormatedLevel0Name, FormatedLevel1Type, FormatedLevel1Name, FormatedLevel2Type, FormatedLevel2Name);
            }
        }

        /// <summary>EXEC sp_dropextendedproperty with the name and levels.</summary>
        public override string DropStatement
        {
            get
            {
                return string.Format(CultureInfo.InvariantCulture, "EXEC sp_dropextendedproperty N{0}, {1}, {2}, {3}, {4}, {5}, {6}",
                    Fmt.SqlQuoted(Name), FormatedLevel0Type, FormatedLevel0Name, FormatedLevel1Type, FormatedLevel1Name, FormatedLevel2Type, FormatedLevel2Name);
            }
        }
    }

    #endregion
}
