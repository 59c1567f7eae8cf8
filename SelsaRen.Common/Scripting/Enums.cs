namespace SelsaRen.Common.Scripting
{
    /// <summary>
    /// What a piece of a synchronization script does. The further names are the spellings the
    /// callers use for the same action.
    /// </summary>
    public enum ScriptActionType
    {
        /// <summary>Any action.</summary>
        Any = 0,
        /// <summary>Create the object.</summary>
        Create,
        /// <summary>Drop the object.</summary>
        Drop,
        /// <summary>Alter the object.</summary>
        Alter,
        /// <summary>Add a sub-object.</summary>
        Add,
        /// <summary>Bind a rule or default.</summary>
        Bind,
        /// <summary>Unbind a rule or default.</summary>
        Unbind,
        /// <summary>Rebuild (drop and create) the object.</summary>
        Rebuild,
        /// <summary>Enable.</summary>
        Enable,
        /// <summary>Disable.</summary>
        Disable,
        /// <summary>Rename.</summary>
        Rename,
        /// <summary>Rename through a temporary name.</summary>
        RenameTwice,
        /// <summary>Change the ROWGUIDCOL column.</summary>
        ChangeRowGuid,
        /// <summary>Change the owner.</summary>
        AlterAuthorization,
        /// <summary>Drop role members.</summary>
        DropRoleMembers,
        /// <summary>Synchronize role members.</summary>
        SyncRoleMembers,
        /// <summary>Add role members.</summary>
        AddRoleMembers,
        /// <summary>Change the disabled state.</summary>
        ChangeDisabledState,
        /// <summary>Add a member.</summary>
        AddMember,
        /// <summary>Drop a member.</summary>
        DropMember,
        /// <summary>Grant permissions.</summary>
        AddPermissions,
        /// <summary>Revoke permissions.</summary>
        DropPermissions,
        /// <summary>Add SCHEMABINDING.</summary>
        AddSchemaBinding,
        /// <summary>Drop SCHEMABINDING.</summary>
        DropSchemaBinding,
        /// <summary>Alter the ROWGUIDCOL option.</summary>
        AlterRowguidOption,
        /// <summary>Set CHECK on a constraint.</summary>
        ChangeCHECKState,
        /// <summary>Set NOCHECK on a constraint.</summary>
        ChangeNOCHECKState,
        /// <summary>Change the owner (SQL Server 2000).</summary>
        ChangeOwner,
        /// <summary>Rename a column.</summary>
        RenameColumn,
        /// <summary>Rename a column through a temporary name.</summary>
        TwiceRenameColumn,
        /// <summary>Schema binding set.</summary>
        SchemaBindSet,
        /// <summary>Schema binding removed.</summary>
        UnSchemaBinding,
    }

    /// <summary>
    /// SQL Server's system data types; the values are sys.types.system_type_id (user_type_id for
    /// the CLR system types), so a column's native type id casts to it.
    /// </summary>
    public enum SqlDataTypes
    {
        /// <summary>image</summary>
        Image = 34,
        /// <summary>text</summary>
        Text = 35,
        /// <summary>uniqueidentifier</summary>
        UniqueIdentifier = 36,
        /// <summary>date</summary>
        Date = 40,
        /// <summary>time</summary>
        Time = 41,
        /// <summary>datetime2</summary>
        DateTime2 = 42,
        /// <summary>datetimeoffset</summary>
        Datetimeoffset = 43,
        /// <summary>tinyint</summary>
        TinyInt = 48,
        /// <summary>smallint</summary>
        SmallInt = 52,
        /// <summary>int</summary>
        Int = 56,
        /// <summary>smalldatetime</summary>
        SmallDateTime = 58,
        /// <summary>real</summary>
        Real = 59,
        /// <summary>money</summary>
        Money = 60,
        /// <summary>datetime</summary>
        DateTime = 61,
        /// <summary>float</summary>
        Float = 62,
        /// <summary>sql_variant</summary>
        SqlVariant = 98,
        /// <summary>ntext</summary>
        NText = 99,
        /// <summary>bit</summary>
        Bit = 104,
        /// <summary>decimal</summary>
        Decimal = 106,
        /// <summary>numeric</summary>
        Numeric = 108,
        /// <summary>smallmoney</summary>
        SmallMoney = 122,
        /// <summary>bigint</summary>
        BigInt = 127,
        /// <summary>hierarchyid</summary>
        HierarchyId = 128,
        /// <summary>geometry</summary>
        Geometry = 129,
        /// <summary>geography</summary>
        Geography = 130,
        /// <summary>varbinary</summary>
        VarBinaryMax = 165,
        /// <summary>varchar</summary>
        VarCharN = 167,
        /// <summary>binary</summary>
        BinaryN = 173,
        /// <summary>char</summary>
        CharN = 175,
        /// <summary>timestamp</summary>
        TimeStamp = 189,
        /// <summary>nvarchar</summary>
        NVarCharN = 231,
        /// <summary>nchar</summary>
        NCharN = 239,
        /// <summary>xml</summary>
        Xml = 241,
        /// <summary>sysname</summary>
        SysName = 256,
    }

    /// <summary>
    /// Which kind of script is asked for.
    /// </summary>
    public enum ObjectScriptType
    {
        /// <summary>The full definition.</summary>
        Definition = 0,
        /// <summary>CREATE only.</summary>
        CreateOnly,
        /// <summary>ALTER.</summary>
        Alter,
        /// <summary>DROP.</summary>
        Drop,
        /// <summary>As the object is.</summary>
        As_is,
        /// <summary>For comparison.</summary>
        Comparison,
        /// <summary>Without prebuilt parts.</summary>
        ExcludePrebuilt,
        /// <summary>Only when different.</summary>
        If_differ,
        /// <summary>Schema only.</summary>
        Schema,
    }

    /// <summary>
    /// The action of a foreign key on delete or update.
    /// </summary>
    public enum SqlReferentialAction
    {
        /// <summary>NO ACTION</summary>
        NoAction = 0,
        /// <summary>CASCADE</summary>
        Cascade = 1,
        /// <summary>SET NULL</summary>
        SetNull = 2,
        /// <summary>SET DEFAULT</summary>
        SetDefault = 3,
    }

    /// <summary>
    /// The kinds of database users (sys.database_principals.type).
    /// </summary>
    public enum Sql2005UserType
    {
        /// <summary>SQL user (S).</summary>
        SqlUser = 0,
        /// <summary>Windows user (U).</summary>
        WindowsUser,
        /// <summary>Windows group (G).</summary>
        WindowsGroup,
        /// <summary>User mapped to a certificate (C).</summary>
        UserCert,
        /// <summary>User mapped to an asymmetric key (K).</summary>
        UserAsymKey,
        /// <summary>External user (E, X).</summary>
        External,
    }

    /// <summary>
    /// Which facets of a native type matter (see <see cref="SqlDataType.ClassNativeType"/>).
    /// </summary>
    public enum ClassOfNativeType
    {
        /// <summary>No length, precision or scale.</summary>
        NONE = 0,
        /// <summary>char, varchar, nchar, nvarchar.</summary>
        TypeCharNChar,
        /// <summary>binary, varbinary.</summary>
        TypeBCharBinary,
        /// <summary>decimal, numeric.</summary>
        Numeric,
        /// <summary>Precision and scale (decimal, numeric).</summary>
        Precision,
        /// <summary>A length (variable types of fixed maximum).</summary>
        Length,
        /// <summary>A fixed length (char, nchar, binary).</summary>
        FixedLength,
        /// <summary>A fixed precision (float, time kinds).</summary>
        FixedPrecision,
        /// <summary>Lengths that must be identical.</summary>
        IdenticalLength,
        /// <summary>A variable length or max (varchar, nvarchar, varbinary).</summary>
        VariableOrMax,
        /// <summary>A character type with a length.</summary>
        CharWithLength,
    }

    /// <summary>
    /// The principal ids with a meaning of their own.
    /// </summary>
    public enum DBPrincipalIdentifiers
    {
        /// <summary>EXECUTE AS SELF.</summary>
        Self = 0,
        /// <summary>EXECUTE AS OWNER.</summary>
        Owner = -2,
    }

    /// <summary>
    /// The SQL Server 2000 names of some object kinds; cast to <see cref="SqlObjClass"/>.
    /// </summary>
    public enum SqlObjClass2000 : long
    {
        /// <summary>User table.</summary>
        USER_TABLE = SqlObjClass.Table,
        /// <summary>Stored procedure.</summary>
        STORED_PROCEDURE = SqlObjClass.Procedure,
        /// <summary>Rule.</summary>
        SQL_RULE = SqlObjClass.Rule,
    }

    /// <summary>
    /// The SQL Server 2005 names of the server-level kinds; cast to <see cref="SqlObjClass"/>.
    /// </summary>
    public enum SqlObjClass2005 : long
    {
        /// <summary>The server (its logins and server triggers).</summary>
        Server = SqlObjClass.Login,
        /// <summary>The database itself.</summary>
        Database = SqlObjClass.Database,
    }

    /// <summary>
    /// The compatibility levels under their SQL Server names.
    /// </summary>
    public static class SqlCompatibilityLevel
    {
        /// <summary>SQL Server 2000.</summary>
        public const ScriptCompatibilityLevel SQLServer2000 = ScriptCompatibilityLevel.Sql2000;
        /// <summary>SQL Server 2005.</summary>
        public const ScriptCompatibilityLevel SQLServer2005 = ScriptCompatibilityLevel.Sql2005;
    }

    /// <summary>
    /// A server version that compares with both <see cref="ScriptCompatibilityLevel"/> and the
    /// integer database versions.
    /// </summary>
    public struct SqlEngineVersion
    {
        private readonly int m_value;

        private SqlEngineVersion(int value)
        {
            m_value = value;
        }

        /// <summary>SQL Server 2000.</summary>
        public static readonly SqlEngineVersion Sql80 = new SqlEngineVersion(80);
        /// <summary>SQL Server 2005.</summary>
        public static readonly SqlEngineVersion Sql90 = new SqlEngineVersion(90);
        /// <summary>SQL Server 2008 R2.</summary>
        public static readonly SqlEngineVersion Sql105 = new SqlEngineVersion(105);
        /// <summary>SQL Server 2012.</summary>
        public static readonly SqlEngineVersion Sql110 = new SqlEngineVersion(110);
        /// <summary>SQL Server 2014.</summary>
        public static readonly SqlEngineVersion Sql120 = new SqlEngineVersion(120);
        /// <summary>Azure SQL Database.</summary>
        public static readonly SqlEngineVersion AzureV11 = new SqlEngineVersion((int)ScriptCompatibilityLevel.Sql2019Azure);
        /// <summary>Azure SQL Database V12.</summary>
        public static readonly SqlEngineVersion AzureV12 = new SqlEngineVersion((int)ScriptCompatibilityLevel.Sql2022Azure);

        /// <summary>The version as a number.</summary>
        public static implicit operator int(SqlEngineVersion v)
        {
            return v.m_value;
        }

        /// <summary>The version as a compatibility level.</summary>
        public static implicit operator ScriptCompatibilityLevel(SqlEngineVersion v)
        {
            return (ScriptCompatibilityLevel)v.m_value;
        }
    }
}
