/*
 * Declares the callback delegate types used with catalog objects and the DiffCode enum. DiffCode
 * names each kind of property on which two objects can differ and attaches a readable label
 * through DiffCodeDescription. DiffCode is not marked Flags, and its values are implicit and
 * positional, running from ExtendedProperties = 0 to SystemVersioning = 124. So one value stands
 * for exactly one kind of difference, and inserting a member anywhere but the end renumbers every
 * member after it.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Text;
using SelsaRen.Diff.Shared.Engine.Db;
using SelsaRen.Diff.Shared.Engine;
using SelsaRen.Common.Scripting;

namespace SelsaRen.Diff.Shared.Engine.Db.CatalogObjects
{
    /// <summary>
    /// The two internal delegates are visible only inside this assembly. This one takes and returns
    /// nothing.
    /// </summary>
    internal delegate void DelegateOnCollectionCheckCancel();
    /// <summary>
    /// DelegateOnDetectDifferences and DelegateOnDetectWarnings share one signature, CatalogObject
    /// in and DiffItem out, yet they are distinct types. A method fits either one, but an instance
    /// of one cannot be assigned to a variable of the other without wrapping it.
    /// </summary>
    public delegate DiffItem DelegateOnDetectDifferences(CatalogObject obj);
    public delegate DiffItem DelegateOnDetectWarnings(CatalogObject obj);
    /// <summary>
    /// Takes a SqlObjClass and returns a bool, so it works per object class rather than per
    /// CatalogObject like the two above.
    /// </summary>
    internal delegate bool DelegateOnReloadDictionary(SqlObjClass objectClass);

    /// <summary>
    /// Represents DiffCode flag, that means the type of the difference.
    /// </summary>
    public enum DiffCode
    {
        /// <summary>
        /// Methods for storing extended properties
        /// </summary>
        [DiffCodeDescription("Extended properties")] ExtendedProperties,

        /// <summary>
        /// Authorization on a database object
        /// </summary>
        [DiffCodeDescription("Permissions")] Permissions,

        /// <summary>
        /// Optimization information about the distribution of key values in specified indexes or in columns
        /// </summary>
        [DiffCodeDescription("Statistics")] Statistics,

        /// <summary>
        /// ANSI NULLS
        /// </summary>
        [DiffCodeDescription("ANSI")] ANSI,

        /// <summary>
        /// BoundDefaults (4) and BoundRules (5) are distinct from the singular BoundDefault (26)
        /// and BoundRule (27) further down. Their labels differ only by the plural.
        /// </summary>
        [DiffCodeDescription("Bound defaults")] BoundDefaults,

        [DiffCodeDescription("Bound rules")] BoundRules,

        /// <summary>
        /// Table fields
        /// </summary>
        [DiffCodeDescription("Columns")] Columns,

        /// <summary>
        /// Default value used for new column in a table
        /// </summary>
        [DiffCodeDescription("Default constraints")] DefaultConstraints,

        /// <summary>
        /// CheckConstraints is 8. Because DiffCode is not a Flags enum, OR-ing values has no
        /// combined meaning: Permissions | Statistics is 1 | 2 = 3, which is ANSI.
        /// </summary>
        [DiffCodeDescription("Check constraints")] CheckConstraints,

        /// <summary>
        /// FileGroups (9) and the later FileGroup (36) are separate codes.
        /// </summary>
        [DiffCodeDescription("File groups")] FileGroups,

        [DiffCodeDescription("Foreign keys")] ForeignKeys,

        /// <summary>
        /// Identities (11) is a separate code from Identity (32).
        /// </summary>
        [DiffCodeDescription("Identities")] Identities,

        [DiffCodeDescription("Indexes")] Indexes,

        /// <summary>
        /// Primary key
        /// </summary>
        [DiffCodeDescription("Primary key")] PrimaryKey,

        /// <summary>
        /// Unique is 14, and its label is the bare word.
        /// </summary>
        [DiffCodeDescription("Unique")] Unique,

        [DiffCodeDescription("Body")] Body,

        /// <summary>
        /// Parameters (16) is separate from Parameter (41) and from ParameterType (63).
        /// </summary>
        [DiffCodeDescription("Parameters")] Parameters,

        [DiffCodeDescription("Base type")] BaseType,

        /// <summary>
        /// Nullable
        /// </summary>
        [DiffCodeDescription("Nullable")] Nullable,

        [DiffCodeDescription("Scale")] Scale,

        [DiffCodeDescription("Size")] Size,

        [DiffCodeDescription("Members")] Members,

        [DiffCodeDescription("User login")] UserLogin,

        /// <summary>
        /// Person in charge of some dataase resource
        /// </summary>
        [DiffCodeDescription("Owner")] Owner,

        [DiffCodeDescription("Fulltext index")] FulltextIndex,

        /// <summary>
        /// indexes over an XML data type column
        /// </summary>
        [DiffCodeDescription("XML indexes")] XMLIndexes,

        [DiffCodeDescription("Bound default")] BoundDefault,

        [DiffCodeDescription("Bound rule")] BoundRule,

        [DiffCodeDescription("Collation")] Collation,

        [DiffCodeDescription("Assembly")] Assembly,

        [DiffCodeDescription("Assembly class")] AssemblyClass,

        /// <summary>
        /// Default scheme
        /// </summary>
        [DiffCodeDescription("Default schema")] DefaultSchema,

        [DiffCodeDescription("Identity")] Identity,

        /// <summary>
        ///  definition server object is comprised.
        /// </summary>
        [DiffCodeDescription("Definition")] Definition,

        [DiffCodeDescription("Base object")] BaseObject,

        [DiffCodeDescription("Path")] Path,

        [DiffCodeDescription("File group")] FileGroup,

        [DiffCodeDescription("Default")] Default,

        [DiffCodeDescription("Accent sensitivity")] AccentSensitivity,

        /// <summary>
        /// PartitionFunction is 39. The blank line after it has no effect, so BoundaryValues is 40.
        /// </summary>
        [DiffCodeDescription("Partition function")] PartitionFunction,


        [DiffCodeDescription("Boundary values")] BoundaryValues,

        [DiffCodeDescription("Parameter")] Parameter,

        [DiffCodeDescription("CLR name")] CLRName,

        [DiffCodeDescription("Manifest file")] ManifestFile,

        [DiffCodeDescription("Files")] Files,

        [DiffCodeDescription("Queue")] Queue,

        [DiffCodeDescription("Contracts")] Contracts,

        [DiffCodeDescription("Activation")] Activation,

        [DiffCodeDescription("Retention")] Retention,

        [DiffCodeDescription("Enqueue")] Enqueue,

        [DiffCodeDescription("Remote service")] RemoteService,

        [DiffCodeDescription("Broker instance")] BrokerInstance,

        [DiffCodeDescription("Lifetime")] Lifetime,

        [DiffCodeDescription("Address")] Address,

        [DiffCodeDescription("Mirror address")] MirrorAddress,

        [DiffCodeDescription("Validation")] Validation,

        [DiffCodeDescription("XML schema collection")] XmlSchemaCollection,

        [DiffCodeDescription("Message types")] MessageTypes,

        [DiffCodeDescription("Parent")] Parent,

        [DiffCodeDescription("Service")] Service,

        [DiffCodeDescription("Fan in")] FanIn,

        [DiffCodeDescription("Event types")] EventTypes,

        [DiffCodeDescription("Data space")] DataSpace,

        [DiffCodeDescription("Parameter type")] ParameterType,

        [DiffCodeDescription("Range")] Range,

        [DiffCodeDescription("Disabled")] Disabled,

        [DiffCodeDescription("Permission set")] PermissionSet,

        /// <summary>
        /// Status is 67 and is labelled "Status". SecurityPolicyState (117) is labelled "State", so
        /// the two read alike as text but are different codes.
        /// </summary>
        [DiffCodeDescription("Status")] Status,

        [DiffCodeDescription("Return type")] ReturnType,

        [DiffCodeDescription("Assembly method")] AssemblyMethod,

        [DiffCodeDescription("Order")] Order,

        [DiffCodeDescription("Remote principal")] RemotePrincipal,

        [DiffCodeDescription("Anonymous")] Anonymous,

        [DiffCodeDescription("XML column set")] XmlColumnSet,

        /// <summary>
        /// ProviderName is 74. Its label and its identifier differ: text taken from the attribute
        /// reads "Cryptographic provider name", while ToString on the value gives "ProviderName".
        /// </summary>
        [DiffCodeDescription("Cryptographic provider name")] ProviderName,

        /// <summary>
        /// ColumnOrder (75) and Columns (6) are separate codes.
        /// </summary>
        [DiffCodeDescription("Column order")] ColumnOrder,

        [DiffCodeDescription("Change tracking")] ChangeTracking,

        [DiffCodeDescription("Lock escalation")] LockEscalation,

        [DiffCodeDescription("Stop word")] StopWord,

        /// <summary>
        /// Sequence start value property
        /// </summary>
        [DiffCodeDescription("Start value")] StartValue,

        /// <summary>
        /// Sequence increment value property
        /// </summary>
        [DiffCodeDescription("Increment")] Increment,

        /// <summary>
        /// Sequence minimum value property
        /// </summary>
        [DiffCodeDescription("Minimum value")] MinimumValue,

        /// <summary>
        /// Sequence maximum value property
        /// </summary>
        [DiffCodeDescription("Maximum value")] MaximumValue,

        /// <summary>
        /// Sequence cycle property
        /// </summary>
        [DiffCodeDescription("Cycle")] Cycle,

        /// <summary>
        /// Sequence cache value property
        /// </summary>
        [DiffCodeDescription("Cache")] Cache,

        /// <summary>
        /// SearchPropertyList is 85, directly after the six sequence codes StartValue (79) through
        /// Cache (84).
        /// </summary>
        [DiffCodeDescription("Search property list")] SearchPropertyList,

        [DiffCodeDescription("Poison message handling")] PoisonMessageHandling,

        [DiffCodeDescription("File table")] FileTable,

        [DiffCodeDescription("File table collation")] FileTableCollation,

        [DiffCodeDescription("File table directory")] FileTableDirectory,

        [DiffCodeDescription("File table name space")] FileTableNameSpace,

        /// <summary>
        /// MemoryOptimizedTable is 91, and its label is just "Memory optimized".
        /// </summary>
        [DiffCodeDescription("Memory optimized")] MemoryOptimizedTable,

        [DiffCodeDescription("Durability")] Durability,

        [DiffCodeDescription("Credential name")] CredentialName,

        [DiffCodeDescription("Database name")] DatabaseName,

        [DiffCodeDescription("Location")] Location,

        [DiffCodeDescription("Resource manager location")] ResourceManagerLocation,

        /// <summary>
        /// ShardMapName is 97. Writing the attribute with no space before the member changes
        /// nothing.
        /// </summary>
        [DiffCodeDescription("Shard map name")]ShardMapName,

        [DiffCodeDescription("Data compression")]DataCompression,

        /// <summary>
        /// DateFormat (99) through UseTypeDefault (106) are consecutive, followed by ExternalTable
        /// (107) through ShardingOptions (111).
        /// </summary>
        [DiffCodeDescription("Date format")] DateFormat,

        [DiffCodeDescription("Encoding")] Encoding,

        [DiffCodeDescription("Field terminator")] FieldTerminator,

        [DiffCodeDescription("Format type")] FormatType,

        [DiffCodeDescription("Row terminator")] RowTerminator,

        [DiffCodeDescription("Serde method")] SerdeMethod,

        [DiffCodeDescription("String delimiter")] StringDelimiter,

        [DiffCodeDescription("Use type default")] UseTypeDefault,

        [DiffCodeDescription("External table")] ExternalTable,

        [DiffCodeDescription("Data source")] DataSource,

        [DiffCodeDescription("File format")] FileFormat,

        [DiffCodeDescription("Reject options")] RejectOptions,

        [DiffCodeDescription("Sharding options")] ShardingOptions,


        /// <summary>
        /// RemoteSchemaName is 112. The doubled blank line before it does not affect numbering.
        /// </summary>
        [DiffCodeDescription("Remote schema name")] RemoteSchemaName,

        [DiffCodeDescription("Remote object mame")] RemoteObjectName,

        [DiffCodeDescription("Credential identity")] CredentialIdentity,

        /// <summary>
        /// The four SecurityPolicy codes, 115 to 118, carry short labels ("Predicate", "Not for
        /// replication", "State", "Schemabinding") without the prefix that their member names have.
        /// </summary>
        [DiffCodeDescription("Predicate")] SecurityPolicyPredicate,

        [DiffCodeDescription("Not for replication")] SecurityPolicyNotForReplication,

        [DiffCodeDescription("State")] SecurityPolicyState,

        [DiffCodeDescription("Schemabinding")] SecurityPolicySchemabinding,

        /// <summary>
        /// MaxCpuPercent (119), Affinity (120), MaxMemoryPercent (121) and MaxProcesses (122) are
        /// consecutive.
        /// </summary>
        [DiffCodeDescription("Max cpu percent")] MaxCpuPercent,

        [DiffCodeDescription("Affinity")] Affinity,

        [DiffCodeDescription("Max memory percent")] MaxMemoryPercent,

        [DiffCodeDescription("Max processes")] MaxProcesses,

        [DiffCodeDescription("Stretch database")] StretchDatabase,

        /// <summary>
        /// SystemVersioning is 124 and the last member. Adding a code after it, with a comma added
        /// here, keeps every existing value.
        /// </summary>
        [DiffCodeDescription("System versioning")] SystemVersioning
    }
}
