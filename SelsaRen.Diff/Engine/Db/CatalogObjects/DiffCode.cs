/*
 * Enumerates the aspects in which two compared database objects can differ, and each aspect
 * carries a DiffCodeDescription with its readable label. No member sets a value, so numbers follow
 * declaration order from zero: ExtendedProperties is 0, Permissions 1 and Columns 6. Inserting a
 * member anywhere but the end shifts every later number. Blank lines split the members into groups
 * of related aspects, and a label does not always repeat its member name.
 */
using SelsaRen.Common;

namespace SelsaRen.Diff.Engine.Db.CatalogObjects
{
    public enum DiffCode
    {
        /// <summary>
        /// First group, values 0 to 3, holds the aspects labelled extended properties, permissions,
        /// statistics and ANSI.
        /// </summary>
        [DiffCodeDescription( "Extended properties" )] ExtendedProperties,
        [DiffCodeDescription( "Permissions" )] Permissions,
        [DiffCodeDescription( "Statistics" )] Statistics,
        [DiffCodeDescription( "ANSI" )] ANSI,
        
        /// <summary>
        /// Second group, values 4 to 14, covers bound defaults and rules, columns, default and
        /// check constraints, file groups, foreign keys, identities, indexes, primary key and
        /// unique. All are plural except the last two.
        /// </summary>
        [DiffCodeDescription( "Bound defaults" )] BoundDefaults,
        [DiffCodeDescription( "Bound rules" )] BoundRules,
        [DiffCodeDescription( "Columns" )] Columns,
        [DiffCodeDescription( "Default constraints" )] DefaultConstraints,
        [DiffCodeDescription( "Check constraints" )] CheckConstraints,
        [DiffCodeDescription( "File groups" )] FileGroups,
        [DiffCodeDescription( "Foreign keys" )] ForeignKeys,
        [DiffCodeDescription( "Identities" )] Identities,
        [DiffCodeDescription( "Indexes" )] Indexes,
        [DiffCodeDescription( "Primary key" )] PrimaryKey,
        [DiffCodeDescription( "Unique" )] Unique,
        
        /// <summary>
        /// Body (15) and Parameters (16) form their own group, each labelled by its member name.
        /// </summary>
        [DiffCodeDescription( "Body" )] Body,
        [DiffCodeDescription( "Parameters" )] Parameters,
        
        /// <summary>
        /// Type properties follow, with values 17 to 20: base type, nullability, scale and size.
        /// </summary>
        [DiffCodeDescription( "Base type" )] BaseType,
        [DiffCodeDescription( "Nullable" )] Nullable,
        [DiffCodeDescription( "Scale" )] Scale,
        [DiffCodeDescription( "Size" )] Size,
        
        /// <summary>
        /// Members stands alone at 21, and UserLogin stands alone at 22 below it.
        /// </summary>
        [DiffCodeDescription( "Members" )] Members,
        
        [DiffCodeDescription( "User login" )] UserLogin,
        
        /// <summary>
        /// The long run from Owner (23) onward has no blank-line breaks and mixes unrelated
        /// aspects.
        /// </summary>
        [DiffCodeDescription( "Owner" )] Owner,
        [DiffCodeDescription( "Fulltext index" )] FulltextIndex,
        [DiffCodeDescription( "XML indexes" )] XMLIndexes,
        /// <summary>
        /// BoundDefault and BoundRule are separate from the plural BoundDefaults and BoundRules
        /// above. They have their own values, 26 and 27, and singular labels.
        /// </summary>
        [DiffCodeDescription( "Bound default" )] BoundDefault,
        [DiffCodeDescription( "Bound rule" )] BoundRule,
        [DiffCodeDescription( "Collation" )] Collation,
        [DiffCodeDescription("Assembly")] Assembly,
        [DiffCodeDescription( "Assembly class" )] AssemblyClass,
        [DiffCodeDescription( "Default schema" )] DefaultSchema,
        /// <summary>
        /// Identity, like FileGroup and Parameter further down, is a singular twin of a plural
        /// member that comes earlier in the enum.
        /// </summary>
        [DiffCodeDescription( "Identity" )] Identity,
        [DiffCodeDescription( "Definition" )] Definition,
        [DiffCodeDescription( "Base object" )] BaseObject,
        [DiffCodeDescription( "Path" )] Path,
        [DiffCodeDescription( "File group" )] FileGroup,
        [DiffCodeDescription( "Default" )] Default,
        [DiffCodeDescription( "Accent sensitivity" )] AccentSensitivity,
        [DiffCodeDescription( "Partition function" )] PartitionFunction,
        [DiffCodeDescription( "Boundary values" )] BoundaryValues,
        [DiffCodeDescription( "Parameter" )] Parameter,
        [DiffCodeDescription( "CLR name" )] CLRName,
        [DiffCodeDescription( "Manifest file" )] ManifestFile,
        [DiffCodeDescription( "Files" )] Files,
        [DiffCodeDescription( "Queue" )] Queue,
        [DiffCodeDescription( "Contracts" )] Contracts,
        [DiffCodeDescription( "Activation" )] Activation,
        [DiffCodeDescription( "Retention" )] Retention,
        [DiffCodeDescription( "Enqueue" )] Enqueue,
        [DiffCodeDescription( "Remote service" )] RemoteService,
        [DiffCodeDescription( "Broker instance" )] BrokerInstance,
        [DiffCodeDescription( "Lifetime" )] Lifetime,
        [DiffCodeDescription( "Address" )] Address,
        [DiffCodeDescription( "Mirror address" )] MirrorAddress,
        [DiffCodeDescription( "Validation" )] Validation,
        [DiffCodeDescription( "XML schema collection" )] XmlSchemaCollection,
        [DiffCodeDescription( "Message types" )] MessageTypes,
        [DiffCodeDescription( "Parent" )] Parent,
        [DiffCodeDescription( "Service" )] Service,
        [DiffCodeDescription( "Fan in" )] FanIn,
        [DiffCodeDescription( "Event types" )] EventTypes,
        [DiffCodeDescription( "Data space" )] DataSpace,
        [DiffCodeDescription( "Parameter type" )] ParameterType,
        [DiffCodeDescription( "Range" )] Range,
        [DiffCodeDescription( "Disabled" )] Disabled,
        [DiffCodeDescription( "Permission set" )] PermissionSet,
        [DiffCodeDescription( "Status" )] Status,
        [DiffCodeDescription( "Return type" )] ReturnType,
        [DiffCodeDescription( "Assembly method" )] AssemblyMethod,
        [DiffCodeDescription( "Order" )] Order,
        [DiffCodeDescription( "Remote principal" )] RemotePrincipal,
        [DiffCodeDescription( "Anonymous" )] Anonymous,
        [DiffCodeDescription( "XML column set" )] XmlColumnSet,
        /// <summary>
        /// ProviderName carries the longer label "Cryptographic provider name", so a lookup by
        /// label must use the attribute text, not the member name.
        /// </summary>
        [DiffCodeDescription( "Cryptographic provider name" )] ProviderName,
        [DiffCodeDescription( "Column order" )] ColumnOrder,
        [DiffCodeDescription( "Change tracking" )] ChangeTracking,
        [DiffCodeDescription( "Lock escalation" )] LockEscalation,
        [DiffCodeDescription( "Stop word" )] StopWord,
        [DiffCodeDescription( "Start value" )] StartValue,
        [DiffCodeDescription( "Increment" )] Increment,
        [DiffCodeDescription( "Minimum value" )] MinimumValue,
        [DiffCodeDescription( "Maximum value" )] MaximumValue,
        [DiffCodeDescription( "Cycle" )] Cycle,
        [DiffCodeDescription( "Cache" )] Cache,
        [DiffCodeDescription( "Search property list" )] SearchPropertyList,
        [DiffCodeDescription( "Poison message handling" )] PoisonMessageHandling,
        [DiffCodeDescription( "File table" )] FileTable,
        [DiffCodeDescription( "File table collation" )] FileTableCollation,
        [DiffCodeDescription( "File table directory" )] FileTableDirectory,
        [DiffCodeDescription( "File table name space" )] FileTableNameSpace,
        [DiffCodeDescription( "Memory optimized" )] MemoryOptimizedTable,
        [DiffCodeDescription( "Durability" )] Durability,
        [DiffCodeDescription( "Credential name" )] CredentialName,
        [DiffCodeDescription( "Database name" )] DatabaseName,
        [DiffCodeDescription( "Location" )] Location,
        [DiffCodeDescription( "Resource manager location" )] ResourceManagerLocation,
        [DiffCodeDescription( "Shard map name" )] ShardMapName,

        /// <summary>
        /// Data compression sits alone between ShardMapName and the group that starts at
        /// DateFormat.
        /// </summary>
        [DiffCodeDescription( "Data compression" )] DataCompression,

        /// <summary>
        /// The labels in this group name format settings: date format, encoding, field and row
        /// terminators, format type, serde method, string delimiter and use of the type default.
        /// </summary>
        [DiffCodeDescription("Date format")] DateFormat,
        [DiffCodeDescription("Encoding")] Encoding,
        [DiffCodeDescription("Field terminator")] FieldTerminator,
        [DiffCodeDescription("Format type")] FormatType,
        [DiffCodeDescription("Row terminator")] RowTerminator,
        [DiffCodeDescription("Serde method")] SerdeMethod,
        [DiffCodeDescription("String delimiter")] StringDelimiter,
        [DiffCodeDescription("Use type default")] UseTypeDefault,

        /// <summary>
        /// The labels in this group name the external table itself, its data source and file
        /// format, reject and sharding options, and remote schema and object names.
        /// </summary>
        [DiffCodeDescription("External table")] ExternalTable,
        [DiffCodeDescription("Data source")] DataSource,
        [DiffCodeDescription("File format")] FileFormat,
        [DiffCodeDescription("Reject options")] RejectOptions,
        [DiffCodeDescription("Sharding options")] ShardingOptions,
        [DiffCodeDescription("Remote schema name")] RemoteSchemaName,
        [DiffCodeDescription("Remote object mame")] RemoteObjectName,

        [DiffCodeDescription("Credential identity")] CredentialIdentity,

        /// <summary>
        /// The member names in this group carry the SecurityPolicy prefix but the labels drop it,
        /// giving just Predicate, Not for replication, State and Schemabinding.
        /// </summary>
        [DiffCodeDescription( "Predicate" )] SecurityPolicyPredicate,
        [DiffCodeDescription( "Not for replication" )] SecurityPolicyNotForReplication,
        [DiffCodeDescription( "State" )] SecurityPolicyState,
        [DiffCodeDescription( "Schemabinding" )] SecurityPolicySchemabinding,

        /// <summary>
        /// The labels in this group name resource limits: max CPU percent, affinity, max memory
        /// percent and max processes.
        /// </summary>
        [DiffCodeDescription( "Max cpu percent" )] MaxCpuPercent,
        [DiffCodeDescription( "Affinity" )] Affinity,
        [DiffCodeDescription( "Max memory percent" )] MaxMemoryPercent,
        [DiffCodeDescription( "Max processes" )] MaxProcesses,

        /// <summary>
        /// StretchDatabase and SystemVersioning close the enum, so members added after them take
        /// the next numbers without renumbering any earlier ones.
        /// </summary>
        [DiffCodeDescription( "Stretch database" )] StretchDatabase,
        [DiffCodeDescription( "System versioning" )] SystemVersioning
    }
}
