// The values of the SQL object kinds: each is kept in the object's value bag (see SqlObject.Get/Set),
// so a snapshot writes and reads them without per-kind code.

using System;

namespace SelsaRen.Common.Scripting
{
    public partial class SqlObject
    {
        /// <summary>The definition text.</summary>
        public string DefinitionText { get { return Get<string>(); } set { Set(value); } }
        /// <summary>The is ansi nulls on.</summary>
        public bool IsAnsiNullsOn { get { return Get<bool>(true); } set { Set(value); } }
        /// <summary>The is quoted identifier on.</summary>
        public bool IsQuotedIdentifierOn { get { return Get<bool>(true); } set { Set(value); } }
        /// <summary>The file group name.</summary>
        public string FileGroupName { get { return Get<string>(); } set { Set(value); } }
        /// <summary>The assembly name.</summary>
        public string AssemblyName { get { return Get<string>(); } set { Set(value); } }
        /// <summary>The assembly class.</summary>
        public string AssemblyClass { get { return Get<string>(); } set { Set(value); } }
        /// <summary>The assembly method.</summary>
        public string AssemblyMethod { get { return Get<string>(); } set { Set(value); } }
        /// <summary>The is disabled.</summary>
        public bool IsDisabled { get { return Get<bool>(); } set { Set(value); } }
        /// <summary>The broker instance.</summary>
        public string BrokerInstance { get { return Get<string>(); } set { Set(value); } }
        /// <summary>The not for replication.</summary>
        public bool NotForReplication { get { return Get<bool>(); } set { Set(value); } }
        /// <summary>The location.</summary>
        public string Location { get { return Get<string>(); } set { Set(value); } }
        /// <summary>The principal id.</summary>
        public int PrincipalId { get { return Get<int>(); } set { Set(value); } }
        /// <summary>The default schema name.</summary>
        public string DefaultSchemaName { get { return Get<string>(); } set { Set(value); } }
        /// <summary>The data compression.</summary>
        public string DataCompression { get { return Get<string>(); } set { Set(value); } }
    }

    public partial class SqlSubObject
    {
        /// <summary>The column name.</summary>
        public string ColumnName { get { return Get<string>(); } set { Set(value); } }
        /// <summary>The column id.</summary>
        public int ColumnId { get { return Get<int>(); } set { Set(value); } }
        /// <summary>The is xml document.</summary>
        public bool IsXmlDocument { get { return Get<bool>(); } set { Set(value); } }
        /// <summary>The xml collection id.</summary>
        public int XmlCollectionId { get { return Get<int>(); } set { Set(value); } }
        /// <summary>The xml collection name.</summary>
        public string XmlCollectionName { get { return Get<string>(); } set { Set(value); } }
        /// <summary>The max length.</summary>
        public int MaxLength { get { return Get<int>(); } set { Set(value); } }
        /// <summary>The precision.</summary>
        public int Precision { get { return Get<int>(); } set { Set(value); } }
        /// <summary>The scale.</summary>
        public int Scale { get { return Get<int>(); } set { Set(value); } }
        /// <summary>The native type id.</summary>
        public int NativeTypeId { get { return Get<int>(); } set { Set(value); } }
        /// <summary>The native type name.</summary>
        public string NativeTypeName { get { return Get<string>(); } set { Set(value); } }
        /// <summary>The user type id.</summary>
        public int UserTypeId { get { return Get<int>(); } set { Set(value); } }
        /// <summary>The user type name.</summary>
        public string UserTypeName { get { return Get<string>(); } set { Set(value); } }
        /// <summary>The is descending.</summary>
        public bool IsDescending { get { return Get<bool>(); } set { Set(value); } }
        /// <summary>The is clustered.</summary>
        public bool IsClustered { get { return Get<bool>(); } set { Set(value); } }
        /// <summary>The fill factor.</summary>
        public int FillFactor { get { return Get<int>(); } set { Set(value); } }
        /// <summary>The is pad index.</summary>
        public bool IsPadIndex { get { return Get<bool>(); } set { Set(value); } }
        /// <summary>The ignore dup keys.</summary>
        public bool IgnoreDupKeys { get { return Get<bool>(); } set { Set(value); } }
        /// <summary>The no recompute.</summary>
        public bool NoRecompute { get { return Get<bool>(); } set { Set(value); } }
        /// <summary>The allow page locks.</summary>
        public bool AllowPageLocks { get { return Get<bool>(true); } set { Set(value); } }
        /// <summary>The allow row locks.</summary>
        public bool AllowRowLocks { get { return Get<bool>(true); } set { Set(value); } }
        /// <summary>The is hash index.</summary>
        public bool IsHashIndex { get { return Get<bool>(); } set { Set(value); } }
        /// <summary>The bucket count.</summary>
        public int BucketCount { get { return Get<int>(); } set { Set(value); } }
        /// <summary>The data space name.</summary>
        public string DataSpaceName { get { return Get<string>(); } set { Set(value); } }
        /// <summary>The with no check.</summary>
        public bool WithNoCheck { get { return Get<bool>(); } set { Set(value); } }
        /// <summary>The is reserved.</summary>
        public bool IsReserved { get { return Get<bool>(); } set { Set(value); } }
    }

    public partial class SqlCommentedObject
    {
        /// <summary>The return type definition.</summary>
        public string ReturnTypeDefinition { get { return Get<string>(); } set { Set(value); } }
        /// <summary>The is encripted.</summary>
        public bool IsEncripted { get { return Get<bool>(); } set { Set(value); } }
        /// <summary>The is schema bound.</summary>
        public bool IsSchemaBound { get { return Get<bool>(); } set { Set(value); } }
        /// <summary>The uses native compilation.</summary>
        public bool UsesNativeCompilation { get { return Get<bool>(); } set { Set(value); } }
        /// <summary>The object class code ex.</summary>
        public string ObjectClassCodeEx { get { return Get<string>(); } set { Set(value); } }
        /// <summary>The is recompiled.</summary>
        public bool IsRecompiled { get { return Get<bool>(); } set { Set(value); } }
        /// <summary>The execute as.</summary>
        public string ExecuteAs { get { return Get<string>(); } set { Set(value); } }
    }

    public partial class SqlBody
    {
        /// <summary>The number.</summary>
        public int Number { get { return Get<int>(1); } set { Set(value); } }
        /// <summary>The is encrypted.</summary>
        public bool IsEncrypted { get { return Get<bool>(); } set { Set(value); } }
        /// <summary>The body.</summary>
        public string Body { get { return Get<string>(); } set { Set(value); } }
    }

    public partial class SqlTable
    {
        /// <summary>The ident seed.</summary>
        public int IdentSeed { get { return Get<int>(); } set { Set(value); } }
        /// <summary>The ident incr.</summary>
        public int IdentIncr { get { return Get<int>(); } set { Set(value); } }
        /// <summary>The file group image name.</summary>
        public string FileGroupImageName { get { return Get<string>(); } set { Set(value); } }
        /// <summary>The file stream group id.</summary>
        public int FileStreamGroupId { get { return Get<int>(); } set { Set(value); } }
        /// <summary>The column order list.</summary>
        public string ColumnOrderList { get { return Get<string>(); } set { Set(value); } }
    }

    public partial class Sql2005Table
    {
        /// <summary>The has xml indexes loaded.</summary>
        public bool HasXmlIndexesLoaded { get { return Get<bool>(); } set { Set(value); } }
    }

    public partial class Sql2008Table
    {
        /// <summary>The change tracking enabled.</summary>
        public bool ChangeTrackingEnabled { get { return Get<bool>(); } set { Set(value); } }
        /// <summary>The track columns updated enabled.</summary>
        public bool TrackColumnsUpdatedEnabled { get { return Get<bool>(); } set { Set(value); } }
        /// <summary>The lock escalation.</summary>
        public string LockEscalation { get { return Get<string>(); } set { Set(value); } }
        /// <summary>The file stream group name.</summary>
        public string FileStreamGroupName { get { return Get<string>(); } set { Set(value); } }
    }

    public partial class Sql2012Table
    {
        /// <summary>The is file table.</summary>
        public bool IsFileTable { get { return Get<bool>(); } set { Set(value); } }
        /// <summary>The is filetable enabled.</summary>
        public bool IsFiletableEnabled { get { return Get<bool>(); } set { Set(value); } }
        /// <summary>The filetable directory.</summary>
        public string FiletableDirectory { get { return Get<string>(); } set { Set(value); } }
        /// <summary>The filetable collation.</summary>
        public string FiletableCollation { get { return Get<string>(); } set { Set(value); } }
    }

    public partial class Sql2014Table
    {
        /// <summary>The is memory optimized.</summary>
        public bool IsMemoryOptimized { get { return Get<bool>(); } set { Set(value); } }
        /// <summary>The durability.</summary>
        public string Durability { get { return Get<string>(); } set { Set(value); } }
    }

    public partial class Sql2016Table
    {
        /// <summary>The temporal type.</summary>
        public int TemporalType { get { return Get<int>(); } set { Set(value); } }
        /// <summary>The history table name.</summary>
        public string HistoryTableName { get { return Get<string>(); } set { Set(value); } }
        /// <summary>The history table owner.</summary>
        public string HistoryTableOwner { get { return Get<string>(); } set { Set(value); } }
        /// <summary>The is system versioned.</summary>
        public bool IsSystemVersioned { get { return Get<bool>(); } set { Set(value); } }
        /// <summary>The is history table.</summary>
        public bool IsHistoryTable { get { return Get<bool>(); } set { Set(value); } }
        /// <summary>The is external.</summary>
        public bool IsExternal { get { return Get<bool>(); } set { Set(value); } }
        /// <summary>The is remote data archive enabled.</summary>
        public bool IsRemoteDataArchiveEnabled { get { return Get<bool>(); } set { Set(value); } }
        /// <summary>The is migration paused.</summary>
        public bool IsMigrationPaused { get { return Get<bool>(); } set { Set(value); } }
        /// <summary>The migration direction.</summary>
        public string MigrationDirection { get { return Get<string>(); } set { Set(value); } }
        /// <summary>The filter predicate.</summary>
        public string FilterPredicate { get { return Get<string>(); } set { Set(value); } }
        /// <summary>The data source name.</summary>
        public string DataSourceName { get { return Get<string>(); } set { Set(value); } }
        /// <summary>The file format name.</summary>
        public string FileFormatName { get { return Get<string>(); } set { Set(value); } }
        /// <summary>The remote schema name.</summary>
        public string RemoteSchemaName { get { return Get<string>(); } set { Set(value); } }
        /// <summary>The remote object name.</summary>
        public string RemoteObjectName { get { return Get<string>(); } set { Set(value); } }
        /// <summary>The sharding column name.</summary>
        public string ShardingColumnName { get { return Get<string>(); } set { Set(value); } }
        /// <summary>The distribution type.</summary>
        public string DistributionType { get { return Get<string>(); } set { Set(value); } }
        /// <summary>The reject type.</summary>
        public string RejectType { get { return Get<string>(); } set { Set(value); } }
        /// <summary>The reject value.</summary>
        public double RejectValue { get { return Get<double>(); } set { Set(value); } }
        /// <summary>The reject sample value.</summary>
        public double RejectSampleValue { get { return Get<double>(); } set { Set(value); } }
        /// <summary>The period start column.</summary>
        public string PeriodStartColumn { get { return Get<string>(); } set { Set(value); } }
        /// <summary>The period end column.</summary>
        public string PeriodEndColumn { get { return Get<string>(); } set { Set(value); } }
    }

    public partial class Sql2017Table
    {
        /// <summary>The history retention period.</summary>
        public int HistoryRetentionPeriod { get { return Get<int>(); } set { Set(value); } }
        /// <summary>The history retention period unit.</summary>
        public int HistoryRetentionPeriodUnit { get { return Get<int>(); } set { Set(value); } }
        /// <summary>The history retention period unit desc.</summary>
        public string HistoryRetentionPeriodUnitDesc { get { return Get<string>(); } set { Set(value); } }
        /// <summary>The is node.</summary>
        public bool IsNode { get { return Get<bool>(); } set { Set(value); } }
        /// <summary>The is edge.</summary>
        public bool IsEdge { get { return Get<bool>(); } set { Set(value); } }
        /// <summary>The is graph table.</summary>
        public bool IsGraphTable { get { return Get<bool>(); } set { Set(value); } }
    }

    public partial class SqlColumn
    {
        /// <summary>The user type owner.</summary>
        public string UserTypeOwner { get { return Get<string>(); } set { Set(value); } }
        /// <summary>The is nullable.</summary>
        public bool IsNullable { get { return Get<bool>(true); } set { Set(value); } }
        /// <summary>The is identity.</summary>
        public bool IsIdentity { get { return Get<bool>(); } set { Set(value); } }
        /// <summary>The is identity not for replication.</summary>
        public bool IsIdentityNotForReplication { get { return Get<bool>(); } set { Set(value); } }
        /// <summary>The is row guid col.</summary>
        public bool IsRowGuidCol { get { return Get<bool>(); } set { Set(value); } }
        /// <summary>The is computed.</summary>
        public bool IsComputed { get { return Get<bool>(); } set { Set(value); } }
        /// <summary>The computed text.</summary>
        public string ComputedText { get { return Get<string>(); } set { Set(value); } }
        /// <summary>The collation.</summary>
        public string Collation { get { return Get<string>(string.Empty); } set { Set(value); } }
        /// <summary>The ident seed.</summary>
        public int IdentSeed { get { return Get<int>(); } set { Set(value); } }
        /// <summary>The ident incr.</summary>
        public int IdentIncr { get { return Get<int>(); } set { Set(value); } }
        /// <summary>The default id.</summary>
        public int DefaultId { get { return Get<int>(); } set { Set(value); } }
        /// <summary>The rule id.</summary>
        public int RuleId { get { return Get<int>(); } set { Set(value); } }
        /// <summary>The default name.</summary>
        public string DefaultName { get { return Get<string>(); } set { Set(value); } }
        /// <summary>The default owner.</summary>
        public string DefaultOwner { get { return Get<string>(); } set { Set(value); } }
        /// <summary>The rule name.</summary>
        public string RuleName { get { return Get<string>(); } set { Set(value); } }
        /// <summary>The rule owner.</summary>
        public string RuleOwner { get { return Get<string>(); } set { Set(value); } }
    }

    public partial class Sql2005Column
    {
        /// <summary>The is persisted.</summary>
        public bool IsPersisted { get { return Get<bool>(); } set { Set(value); } }
    }

    public partial class Sql2008Column
    {
        /// <summary>The is sparse.</summary>
        public bool IsSparse { get { return Get<bool>(); } set { Set(value); } }
        /// <summary>The is column set.</summary>
        public bool IsColumnSet { get { return Get<bool>(); } set { Set(value); } }
        /// <summary>The is filestream.</summary>
        public bool IsFilestream { get { return Get<bool>(); } set { Set(value); } }
    }

    public partial class Sql2016Column
    {
        /// <summary>The generated always type.</summary>
        public byte GeneratedAlwaysType { get { return Get<byte>(); } set { Set(value); } }
        /// <summary>The is masked.</summary>
        public bool IsMasked { get { return Get<bool>(); } set { Set(value); } }
        /// <summary>The masking function.</summary>
        public string MaskingFunction { get { return Get<string>(); } set { Set(value); } }
        /// <summary>The is hidden.</summary>
        public bool IsHidden { get { return Get<bool>(); } set { Set(value); } }
    }

    public partial class SqlIndex
    {
        /// <summary>The is unique.</summary>
        public bool IsUnique { get { return Get<bool>(); } set { Set(value); } }
        /// <summary>The filter definition.</summary>
        public string FilterDefinition { get { return Get<string>(); } set { Set(value); } }
    }

    public partial class Sql2005Index
    {
        /// <summary>The included col list.</summary>
        public string IncludedColList { get { return Get<string>(); } set { Set(value); } }
    }

    public partial class Sql2008Index
    {
        /// <summary>The has filter.</summary>
        public bool HasFilter { get { return Get<bool>(); } set { Set(value); } }
        /// <summary>The is spatial index.</summary>
        public bool IsSpatialIndex { get { return Get<bool>(); } set { Set(value); } }
        /// <summary>The spatial index type.</summary>
        public string SpatialIndexType { get { return Get<string>(); } set { Set(value); } }
        /// <summary>The bounding box xmin.</summary>
        public double BoundingBoxXMin { get { return Get<double>(); } set { Set(value); } }
        /// <summary>The bounding box ymin.</summary>
        public double BoundingBoxYMin { get { return Get<double>(); } set { Set(value); } }
        /// <summary>The bounding box xmax.</summary>
        public double BoundingBoxXMax { get { return Get<double>(); } set { Set(value); } }
        /// <summary>The bounding box ymax.</summary>
        public double BoundingBoxYMax { get { return Get<double>(); } set { Set(value); } }
        /// <summary>The level1 grid.</summary>
        public string Level1Grid { get { return Get<string>(); } set { Set(value); } }
        /// <summary>The level2 grid.</summary>
        public string Level2Grid { get { return Get<string>(); } set { Set(value); } }
        /// <summary>The level3 grid.</summary>
        public string Level3Grid { get { return Get<string>(); } set { Set(value); } }
        /// <summary>The level4 grid.</summary>
        public string Level4Grid { get { return Get<string>(); } set { Set(value); } }
        /// <summary>The cells per object.</summary>
        public int CellsPerObject { get { return Get<int>(); } set { Set(value); } }
        /// <summary>The index type.</summary>
        public string IndexType { get { return Get<string>(); } set { Set(value); } }
    }

    public partial class Sql2012Index
    {
        /// <summary>The is columnstore index.</summary>
        public bool IsColumnstoreIndex { get { return Get<bool>(); } set { Set(value); } }
        /// <summary>The used auto grid.</summary>
        public bool UsedAutoGrid { get { return Get<bool>(); } set { Set(value); } }
    }

    public partial class Sql2005XmlIndex
    {
        /// <summary>The is primary.</summary>
        public bool IsPrimary { get { return Get<bool>(); } set { Set(value); } }
        /// <summary>The secondary type.</summary>
        public string SecondaryType { get { return Get<string>(); } set { Set(value); } }
        /// <summary>The using xml index name.</summary>
        public string UsingXmlIndexName { get { return Get<string>(); } set { Set(value); } }
    }

    public partial class Sql2008PrimaryKey
    {
        /// <summary>The partition column name.</summary>
        public string PartitionColumnName { get { return Get<string>(); } set { Set(value); } }
    }

    public partial class SqlColumnConstraint
    {
        /// <summary>The body.</summary>
        public string Body { get { return Get<string>(); } set { Set(value); } }
    }

    public partial class SqlReference
    {
        /// <summary>The fktable owner.</summary>
        public string FKTableOwner { get { return Get<string>(); } set { Set(value); } }
        /// <summary>The fktable name.</summary>
        public string FKTableName { get { return Get<string>(); } set { Set(value); } }
        /// <summary>The ref table owner.</summary>
        public string RefTableOwner { get { return Get<string>(); } set { Set(value); } }
        /// <summary>The ref table name.</summary>
        public string RefTableName { get { return Get<string>(); } set { Set(value); } }
        /// <summary>The delete cascade.</summary>
        public bool DeleteCascade { get { return Get<bool>(); } set { Set(value); } }
        /// <summary>The update cascade.</summary>
        public bool UpdateCascade { get { return Get<bool>(); } set { Set(value); } }
        /// <summary>The delete action type.</summary>
        public SqlReferentialAction DeleteActionType { get { return Get<SqlReferentialAction>(); } set { Set(value); } }
        /// <summary>The update action type.</summary>
        public SqlReferentialAction UpdateActionType { get { return Get<SqlReferentialAction>(); } set { Set(value); } }
        /// <summary>The ref key id.</summary>
        public int RefKeyId { get { return Get<int>(); } set { Set(value); } }
    }

    public partial class SqlStatistics
    {
        /// <summary>The is auto created.</summary>
        public bool IsAutoCreated { get { return Get<bool>(); } set { Set(value); } }
    }

    public partial class SqlBoundObject
    {
        /// <summary>The owner name.</summary>
        public string OwnerName { get { return Get<string>(); } set { Set(value); } }
    }

    public partial class SqlParameter
    {
        /// <summary>The is output.</summary>
        public bool IsOutput { get { return Get<bool>(); } set { Set(value); } }
        /// <summary>The default value.</summary>
        public string DefaultValue { get { return Get<string>(); } set { Set(value); } }
        /// <summary>The has default value.</summary>
        public bool HasDefaultValue { get { return Get<bool>(); } set { Set(value); } }
        /// <summary>The is read only.</summary>
        public bool IsReadOnly { get { return Get<bool>(); } set { Set(value); } }
    }

    public partial class SqlTrigger
    {
        /// <summary>The parent owner.</summary>
        public string ParentOwner { get { return Get<string>(); } set { Set(value); } }
        /// <summary>The parent name.</summary>
        public string ParentName { get { return Get<string>(); } set { Set(value); } }
        /// <summary>The is first insert.</summary>
        public bool IsFirstInsert { get { return Get<bool>(); } set { Set(value); } }
        /// <summary>The is first update.</summary>
        public bool IsFirstUpdate { get { return Get<bool>(); } set { Set(value); } }
        /// <summary>The is first delete.</summary>
        public bool IsFirstDelete { get { return Get<bool>(); } set { Set(value); } }
        /// <summary>The is last insert.</summary>
        public bool IsLastInsert { get { return Get<bool>(); } set { Set(value); } }
        /// <summary>The is last update.</summary>
        public bool IsLastUpdate { get { return Get<bool>(); } set { Set(value); } }
        /// <summary>The is last delete.</summary>
        public bool IsLastDelete { get { return Get<bool>(); } set { Set(value); } }
        /// <summary>The is not for replication.</summary>
        public bool IsNotForReplication { get { return Get<bool>(); } set { Set(value); } }
        /// <summary>The is instead of.</summary>
        public bool IsInsteadOf { get { return Get<bool>(); } set { Set(value); } }
    }

    public partial class Sql2005EventType
    {
        /// <summary>The event type name.</summary>
        public string EventTypeName { get { return Get<string>(); } set { Set(value); } }
        /// <summary>The event is first.</summary>
        public bool EventIsFirst { get { return Get<bool>(); } set { Set(value); } }
        /// <summary>The event is last.</summary>
        public bool EventIsLast { get { return Get<bool>(); } set { Set(value); } }
    }

    public partial class SqlUser
    {
        /// <summary>The login.</summary>
        public string Login { get { return Get<string>(); } set { Set(value); } }
        /// <summary>The is windows user.</summary>
        public bool IsWindowsUser { get { return Get<bool>(); } set { Set(value); } }
        /// <summary>The is windows group.</summary>
        public bool IsWindowsGroup { get { return Get<bool>(); } set { Set(value); } }
    }

    public partial class Sql2005User
    {
        /// <summary>The user type.</summary>
        public string UserType { get { return Get<string>(); } set { Set(value); } }
        /// <summary>The user type code.</summary>
        public Sql2005UserType UserTypeCode { get { return Get<Sql2005UserType>(); } set { Set(value); } }
    }

    public partial class Sql2005Role
    {
        /// <summary>The role type.</summary>
        public string RoleType { get { return Get<string>(); } set { Set(value); } }
    }

    public partial class SqlRole
    {
        /// <summary>The is application role.</summary>
        public bool IsApplicationRole { get { return Get<bool>(); } set { Set(value); } }
        /// <summary>The password.</summary>
        public string Password { get { return Get<string>(); } set { Set(value); } }
    }

    public partial class SqlDataType
    {
        /// <summary>The native type.</summary>
        public string NativeType { get { return Get<string>(); } set { Set(value); } }
        /// <summary>The max length.</summary>
        public int MaxLength { get { return Get<int>(); } set { Set(value); } }
        /// <summary>The precision.</summary>
        public int Precision { get { return Get<int>(); } set { Set(value); } }
        /// <summary>The scale.</summary>
        public int Scale { get { return Get<int>(); } set { Set(value); } }
        /// <summary>The allow nulls.</summary>
        public bool AllowNulls { get { return Get<bool>(true); } set { Set(value); } }
        /// <summary>The bound default id.</summary>
        public int BoundDefaultId { get { return Get<int>(); } set { Set(value); } }
        /// <summary>The bound rule id.</summary>
        public int BoundRuleId { get { return Get<int>(); } set { Set(value); } }
        /// <summary>The bound default name.</summary>
        public string BoundDefaultName { get { return Get<string>(); } set { Set(value); } }
        /// <summary>The bound rule name.</summary>
        public string BoundRuleName { get { return Get<string>(); } set { Set(value); } }
    }

    public partial class Sql2005Type
    {
        /// <summary>The is assembly type.</summary>
        public bool IsAssemblyType { get { return Get<bool>(); } set { Set(value); } }
        /// <summary>The assembly class name.</summary>
        public string AssemblyClassName { get { return Get<string>(); } set { Set(value); } }
    }

    public partial class Sql2008Type
    {
        /// <summary>The is table type.</summary>
        public bool IsTableType { get { return Get<bool>(); } set { Set(value); } }
    }

    public partial class Sql2014Type
    {
        /// <summary>The is memory optimized.</summary>
        public bool IsMemoryOptimized { get { return Get<bool>(); } set { Set(value); } }
    }

    public partial class Sql2005Synonym
    {
        /// <summary>The base object name.</summary>
        public string BaseObjectName { get { return Get<string>(); } set { Set(value); } }
    }

    public partial class Sql2005Assembly
    {
        /// <summary>The clr name.</summary>
        public string ClrName { get { return Get<string>(); } set { Set(value); } }
        /// <summary>The permission set.</summary>
        public string PermissionSet { get { return Get<string>(); } set { Set(value); } }
        /// <summary>The manifest file name.</summary>
        public string ManifestFileName { get { return Get<string>(); } set { Set(value); } }
        /// <summary>The is visible.</summary>
        public bool IsVisible { get { return Get<bool>(true); } set { Set(value); } }
    }

    public partial class Sql2005AssemblyFile
    {
        /// <summary>The file id.</summary>
        public int FileId { get { return Get<int>(); } set { Set(value); } }
        /// <summary>The content.</summary>
        public byte[] Content { get { return Get<byte[]>(); } set { Set(value); } }
    }

    public partial class Sql2005XmlSchemaCollection
    {
        /// <summary>The definition.</summary>
        public string Definition { get { return Get<string>(); } set { Set(value); } }
    }

    public partial class SqlFulltextCatalog
    {
        /// <summary>The fulltext catalog path.</summary>
        public string FulltextCatalogPath { get { return Get<string>(); } set { Set(value); } }
    }

    public partial class Sql2005FulltextCatalog
    {
        /// <summary>The is accent sensitivity on.</summary>
        public bool IsAccentSensitivityOn { get { return Get<bool>(); } set { Set(value); } }
        /// <summary>The is default.</summary>
        public bool IsDefault { get { return Get<bool>(); } set { Set(value); } }
    }

    public partial class SqlFulltextIndex
    {
        /// <summary>The fulltext catalog name.</summary>
        public string FulltextCatalogName { get { return Get<string>(); } set { Set(value); } }
        /// <summary>The unique index name.</summary>
        public string UniqueIndexName { get { return Get<string>(); } set { Set(value); } }
        /// <summary>The is enabled.</summary>
        public bool IsEnabled { get { return Get<bool>(true); } set { Set(value); } }
    }

    public partial class Sql2005FulltextIndex
    {
        /// <summary>The change tracking state text.</summary>
        public string ChangeTrackingStateText { get { return Get<string>(); } set { Set(value); } }
    }

    public partial class Sql2012FulltextIndex
    {
        /// <summary>The search property list name.</summary>
        public string SearchPropertyListName { get { return Get<string>(); } set { Set(value); } }
        /// <summary>The stop list name.</summary>
        public string StopListName { get { return Get<string>(); } set { Set(value); } }
    }

    public partial class Sql2008StopWord
    {
        /// <summary>The stop word.</summary>
        public string StopWord { get { return Get<string>(); } set { Set(value); } }
        /// <summary>The language id.</summary>
        public int LanguageId { get { return Get<int>(); } set { Set(value); } }
        /// <summary>The language.</summary>
        public string Language { get { return Get<string>(); } set { Set(value); } }
    }

    public partial class Sql2005PartitionFunction
    {
        /// <summary>The type statement.</summary>
        public string TypeStatement { get { return Get<string>(); } set { Set(value); } }
        /// <summary>The boundary value on right.</summary>
        public bool BoundaryValueOnRight { get { return Get<bool>(); } set { Set(value); } }
    }

    public partial class Sql2008Partition
    {
        /// <summary>The partition number.</summary>
        public int PartitionNumber { get { return Get<int>(); } set { Set(value); } }
    }

    public partial class Sql2005PartitionScheme
    {
        /// <summary>The partition function name.</summary>
        public string PartitionFunctionName { get { return Get<string>(); } set { Set(value); } }
    }

    public partial class Sql2005Queue
    {
        /// <summary>The is activation enabled.</summary>
        public bool IsActivationEnabled { get { return Get<bool>(); } set { Set(value); } }
        /// <summary>The is enqueue enabled.</summary>
        public bool IsEnqueueEnabled { get { return Get<bool>(true); } set { Set(value); } }
        /// <summary>The is retention enabled.</summary>
        public bool IsRetentionEnabled { get { return Get<bool>(); } set { Set(value); } }
        /// <summary>The is receive enabled.</summary>
        public bool IsReceiveEnabled { get { return Get<bool>(true); } set { Set(value); } }
        /// <summary>The max readers.</summary>
        public int MaxReaders { get { return Get<int>(); } set { Set(value); } }
        /// <summary>The activation procedure.</summary>
        public string ActivationProcedure { get { return Get<string>(string.Empty); } set { Set(value); } }
        /// <summary>The execute as principal id.</summary>
        public int ExecuteAsPrincipalId { get { return Get<int>(); } set { Set(value); } }
        /// <summary>The execute as principal name.</summary>
        public string ExecuteAsPrincipalName { get { return Get<string>(); } set { Set(value); } }
        /// <summary>The data space name.</summary>
        public string DataSpaceName { get { return Get<string>(); } set { Set(value); } }
    }

    public partial class Sql2012Queue
    {
        /// <summary>The is poison message handling enabled.</summary>
        public bool IsPoisonMessageHandlingEnabled { get { return Get<bool>(true); } set { Set(value); } }
    }

    public partial class Sql2005Service
    {
        /// <summary>The queue owner.</summary>
        public string QueueOwner { get { return Get<string>(); } set { Set(value); } }
        /// <summary>The queue name.</summary>
        public string QueueName { get { return Get<string>(); } set { Set(value); } }
    }

    public partial class Sql2005ContractInService
    {
        /// <summary>The contract name.</summary>
        public string ContractName { get { return Get<string>(); } set { Set(value); } }
    }

    public partial class Sql2005Route
    {
        /// <summary>The remote service name.</summary>
        public string RemoteServiceName { get { return Get<string>(); } set { Set(value); } }
        /// <summary>The address.</summary>
        public string Address { get { return Get<string>(); } set { Set(value); } }
        /// <summary>The mirror address.</summary>
        public string MirrorAddress { get { return Get<string>(); } set { Set(value); } }
        /// <summary>The lifetime.</summary>
        public DateTime Lifetime { get { return Get<DateTime>(); } set { Set(value); } }
    }

    public partial class Sql2005MessageType
    {
        /// <summary>The validation text.</summary>
        public string ValidationText { get { return Get<string>(); } set { Set(value); } }
        /// <summary>The xml schema collection name.</summary>
        public string XmlSchemaCollectionName { get { return Get<string>(); } set { Set(value); } }
    }

    public partial class Sql2005MessageTypeInContract
    {
        /// <summary>The message type id.</summary>
        public int MessageTypeId { get { return Get<int>(); } set { Set(value); } }
        /// <summary>The is sent by initiator.</summary>
        public bool IsSentByInitiator { get { return Get<bool>(); } set { Set(value); } }
        /// <summary>The is sent by target.</summary>
        public bool IsSentByTarget { get { return Get<bool>(); } set { Set(value); } }
    }

    public partial class Sql2005RemoteServiceBinding
    {
        /// <summary>The remote service name.</summary>
        public string RemoteServiceName { get { return Get<string>(); } set { Set(value); } }
        /// <summary>The remote principal name.</summary>
        public string RemotePrincipalName { get { return Get<string>(); } set { Set(value); } }
        /// <summary>The is anonymous on.</summary>
        public bool IsAnonymousOn { get { return Get<bool>(); } set { Set(value); } }
    }

    public partial class Sql2005EventNotification
    {
        /// <summary>The parent class.</summary>
        public string ParentClass { get { return Get<string>(); } set { Set(value); } }
        /// <summary>The service name.</summary>
        public string ServiceName { get { return Get<string>(); } set { Set(value); } }
        /// <summary>The is fan in.</summary>
        public bool IsFanIn { get { return Get<bool>(); } set { Set(value); } }
        /// <summary>The parent name.</summary>
        public string ParentName { get { return Get<string>(); } set { Set(value); } }
    }

    public partial class Sql2005Credential
    {
        /// <summary>The identity.</summary>
        public string Identity { get { return Get<string>(); } set { Set(value); } }
    }

    public partial class Sql2008Credential
    {
        /// <summary>The provider name.</summary>
        public string ProviderName { get { return Get<string>(); } set { Set(value); } }
    }

    public partial class Sql2012Sequence
    {
        /// <summary>The native type name.</summary>
        public string NativeTypeName { get { return Get<string>(); } set { Set(value); } }
        /// <summary>The native type id.</summary>
        public int NativeTypeId { get { return Get<int>(); } set { Set(value); } }
        /// <summary>The precision.</summary>
        public int Precision { get { return Get<int>(); } set { Set(value); } }
        /// <summary>The start value.</summary>
        public string StartValue { get { return Get<string>(); } set { Set(value); } }
        /// <summary>The increment.</summary>
        public string Increment { get { return Get<string>(); } set { Set(value); } }
        /// <summary>The minimum value.</summary>
        public string MinimumValue { get { return Get<string>(); } set { Set(value); } }
        /// <summary>The maximum value.</summary>
        public string MaximumValue { get { return Get<string>(); } set { Set(value); } }
        /// <summary>The is cycling.</summary>
        public bool IsCycling { get { return Get<bool>(); } set { Set(value); } }
        /// <summary>The is cached.</summary>
        public bool IsCached { get { return Get<bool>(); } set { Set(value); } }
        /// <summary>The cache size.</summary>
        public int CacheSize { get { return Get<int>(); } set { Set(value); } }
    }

    public partial class Sql2012SearchProperty
    {
        /// <summary>The property guid.</summary>
        public string PropertyGuid { get { return Get<string>(); } set { Set(value); } }
        /// <summary>The int id.</summary>
        public int IntId { get { return Get<int>(); } set { Set(value); } }
        /// <summary>The description.</summary>
        public string Description { get { return Get<string>(); } set { Set(value); } }
    }

    public partial class Sql2016SecurityPolicy
    {
        /// <summary>The is enabled.</summary>
        public bool IsEnabled { get { return Get<bool>(true); } set { Set(value); } }
        /// <summary>The is schemabinding enabled.</summary>
        public bool IsSchemabindingEnabled { get { return Get<bool>(true); } set { Set(value); } }
    }

    public partial class Sql2016SecurityPolicyPredicate
    {
        /// <summary>The predicate definition.</summary>
        public string PredicateDefinition { get { return Get<string>(); } set { Set(value); } }
        /// <summary>The predicate type desc.</summary>
        public string PredicateTypeDesc { get { return Get<string>(); } set { Set(value); } }
        /// <summary>The operation desc.</summary>
        public string OperationDesc { get { return Get<string>(); } set { Set(value); } }
        /// <summary>The target object owner.</summary>
        public string TargetObjectOwner { get { return Get<string>(); } set { Set(value); } }
        /// <summary>The target object name.</summary>
        public string TargetObjectName { get { return Get<string>(); } set { Set(value); } }
    }

    public partial class Sql2016ExternalDataSource
    {
        /// <summary>The type name.</summary>
        public string TypeName { get { return Get<string>(); } set { Set(value); } }
        /// <summary>The resource manager location.</summary>
        public string ResourceManagerLocation { get { return Get<string>(); } set { Set(value); } }
        /// <summary>The database name.</summary>
        public string DatabaseName { get { return Get<string>(); } set { Set(value); } }
        /// <summary>The shard map name.</summary>
        public string ShardMapName { get { return Get<string>(); } set { Set(value); } }
        /// <summary>The credential name.</summary>
        public string CredentialName { get { return Get<string>(); } set { Set(value); } }
    }

    public partial class Sql2016ExternalFileFormat
    {
        /// <summary>The format type.</summary>
        public string FormatType { get { return Get<string>(); } set { Set(value); } }
        /// <summary>The field terminator.</summary>
        public string FieldTerminator { get { return Get<string>(); } set { Set(value); } }
        /// <summary>The string delimiter.</summary>
        public string StringDelimiter { get { return Get<string>(); } set { Set(value); } }
        /// <summary>The date format.</summary>
        public string DateFormat { get { return Get<string>(); } set { Set(value); } }
        /// <summary>The use type default.</summary>
        public bool UseTypeDefault { get { return Get<bool>(); } set { Set(value); } }
        /// <summary>The serde method.</summary>
        public string SerdeMethod { get { return Get<string>(); } set { Set(value); } }
        /// <summary>The row terminator.</summary>
        public string RowTerminator { get { return Get<string>(); } set { Set(value); } }
        /// <summary>The encoding.</summary>
        public string Encoding { get { return Get<string>(); } set { Set(value); } }
    }

    public partial class Sql2016ExternalResourcePool
    {
        /// <summary>The max cpu percent.</summary>
        public int MaxCpuPercent { get { return Get<int>(); } set { Set(value); } }
        /// <summary>The max memory percent.</summary>
        public int MaxMemoryPercent { get { return Get<int>(); } set { Set(value); } }
        /// <summary>The max processes.</summary>
        public int MaxProcesses { get { return Get<int>(); } set { Set(value); } }
        /// <summary>The affinity type.</summary>
        public string AffinityType { get { return Get<string>(); } set { Set(value); } }
        /// <summary>The affinity cpu mask.</summary>
        public long AffinityCpuMask { get { return Get<long>(); } set { Set(value); } }
        /// <summary>The affinity processor group.</summary>
        public int AffinityProcessorGroup { get { return Get<int>(); } set { Set(value); } }
    }

    public partial class Sql2016DatabaseScopedCredential
    {
        /// <summary>The credential identity.</summary>
        public string CredentialIdentity { get { return Get<string>(); } set { Set(value); } }
    }

    public partial class SqlExProperty
    {
        /// <summary>The value.</summary>
        public object Value { get { return Get<object>(); } set { Set(value); } }
        /// <summary>The level0 type.</summary>
        public object Level0Type { get { return Get<object>(); } set { Set(value); } }
        /// <summary>The level0 name.</summary>
        public object Level0Name { get { return Get<object>(); } set { Set(value); } }
        /// <summary>The level1 type.</summary>
        public object Level1Type { get { return Get<object>(); } set { Set(value); } }
        /// <summary>The level1 name.</summary>
        public object Level1Name { get { return Get<object>(); } set { Set(value); } }
        /// <summary>The level2 type.</summary>
        public object Level2Type { get { return Get<object>(); } set { Set(value); } }
        /// <summary>The level2 name.</summary>
        public object Level2Name { get { return Get<object>(); } set { Set(value); } }
        /// <summary>The ignore property for script.</summary>
        public bool IgnorePropertyForScript { get { return Get<bool>(); } set { Set(value); } }
    }

    public partial class SqlPermission
    {
        /// <summary>The permission type text.</summary>
        public string PermissionTypeText { get { return Get<string>(); } set { Set(value); } }
        /// <summary>The permission state text.</summary>
        public string PermissionStateText { get { return Get<string>(); } set { Set(value); } }
        /// <summary>The user name.</summary>
        public string UserName { get { return Get<string>(); } set { Set(value); } }
        /// <summary>The columns list.</summary>
        public string ColumnsList { get { return Get<string>(); } set { Set(value); } }
        /// <summary>The grantor name.</summary>
        public string GrantorName { get { return Get<string>(); } set { Set(value); } }
    }
}
