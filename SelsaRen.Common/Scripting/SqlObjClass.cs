using System;

namespace SelsaRen.Common.Scripting
{
    /// <summary>
    /// The kinds of SQL objects. Every kind the catalog keeps a collection of has its own bit, so a
    /// set of kinds is a bit mask (the CLI's object type switch); the bits are those the program
    /// writes as numbers (Function 1, View 4, Procedure 16, Role 32, Default 64, Rule 128, Trigger
    /// 256, Type 4096, User 8192, Schema 16384, DdlTrigger 2^19, Service 2^22, Queue 2^24,
    /// MessageType 2^25, RemoteServiceBinding 2^31, FullTextStopList 2^34, DatabaseProperties 2^41,
    /// and the kinds SQL Server 2005 brought among 2^15 .. 2^46). Kinds that live only inside
    /// other objects (columns, keys, permissions ...), the markers and the collections of several
    /// kinds (Roles, Triggers) have values above the collection bits. The further names are the spellings the callers use for the same kind.
    /// Not marked [Flags]: mono names a flags value with every other name of 0 before its own
    /// ("Undefined, NONE_Unknown, NoClass, SqlNone, SQL_TABLE"), and the program uses the name of
    /// a kind as an XML element and attribute name (project profiles and filters).
    /// </summary>
    public enum SqlObjClass : long
    {
        /// <summary>No kind.</summary>
        None = 0,
        /// <summary>Function (scalar, table valued, aggregate).</summary>
        Function = 1L << 0,
        /// <summary>User table.</summary>
        Table = 1L << 1,
        /// <summary>View.</summary>
        View = 1L << 2,
        /// <summary>Application role.</summary>
        ApplicationRole = 1L << 3,
        /// <summary>Stored procedure.</summary>
        Procedure = 1L << 4,
        /// <summary>Database role; its collection (MixedRoles) holds the application roles too.</summary>
        Role = 1L << 5,
        /// <summary>Bound default.</summary>
        Default = 1L << 6,
        /// <summary>Bound rule.</summary>
        Rule = 1L << 7,
        /// <summary>DML trigger.</summary>
        Trigger = 1L << 8,
        /// <summary>Full-text catalog.</summary>
        FullTextCatalog = 1L << 9,
        /// <summary>Extended stored procedure.</summary>
        StoreProcedureExtended = 1L << 10,
        /// <summary>Server login.</summary>
        Login = 1L << 11,
        /// <summary>User defined data type.</summary>
        Type = 1L << 12,
        /// <summary>Database user.</summary>
        User = 1L << 13,
        /// <summary>Schema.</summary>
        Schema = 1L << 14,
        /// <summary>XML schema collection.</summary>
        XmlSchemaCollection = 1L << 15,
        /// <summary>Synonym.</summary>
        Synonym = 1L << 16,
        /// <summary>CLR assembly.</summary>
        Assembly = 1L << 17,
        /// <summary>Credential.</summary>
        Credential = 1L << 18,
        /// <summary>Database DDL trigger.</summary>
        DdlTrigger = 1L << 19,
        /// <summary>Partition function.</summary>
        PartitionFunction = 1L << 20,
        /// <summary>Partition scheme.</summary>
        PartitionScheme = 1L << 21,
        /// <summary>Service broker service.</summary>
        Service = 1L << 22,
        /// <summary>Service broker route.</summary>
        Route = 1L << 23,
        /// <summary>Service broker queue.</summary>
        Queue = 1L << 24,
        /// <summary>Service broker message type.</summary>
        MessageType = 1L << 25,
        /// <summary>Certificate.</summary>
        Certificate = 1L << 26,
        /// <summary>Cryptographic key.</summary>
        CryptoKey = 1L << 27,
        /// <summary>Assembly kinds added in SQL Server 2008.</summary>
        Assembly08 = 1L << 28,
        /// <summary>Symmetric key.</summary>
        SymmetricKey = 1L << 29,
        /// <summary>Asymmetric key.</summary>
        AsymmetricKey = 1L << 30,
        /// <summary>Remote service binding.</summary>
        RemoteServiceBinding = 1L << 31,
        /// <summary>Database master key.</summary>
        MasterKey = 1L << 32,
        /// <summary>External data source.</summary>
        ExternalDataSource = 1L << 33,
        /// <summary>Full-text stop list.</summary>
        FullTextStopList = 1L << 34,
        /// <summary>Security policy.</summary>
        SecurityPolicy = 1L << 35,
        /// <summary>Database scoped credential.</summary>
        DatabaseScopedCredential = 1L << 36,
        /// <summary>External resource pool.</summary>
        ExternalResourcePool = 1L << 37,
        /// <summary>External file format.</summary>
        ExternalFileFormat = 1L << 38,
        /// <summary>The database itself.</summary>
        Database = 1L << 39,
        /// <summary>File group.</summary>
        FileGroup = 1L << 40,
        /// <summary>The database's properties (its extended properties), compared as one object.</summary>
        DatabaseProperties = 1L << 41,
        /// <summary>Server DDL trigger.</summary>
        ServerTrigger = 1L << 42,
        /// <summary>Service broker contract.</summary>
        Contract = 1L << 43,
        /// <summary>Event notification.</summary>
        EventNotification = 1L << 44,
        /// <summary>Sequence.</summary>
        Sequence = 1L << 45,
        /// <summary>Search property list.</summary>
        SearchPropertyList = 1L << 46,
        /// <summary>External table.</summary>
        ExternalTable = 1L << 47,
        /// <summary>External library.</summary>
        ExternalLibrary = 1L << 48,
        /// <summary>External language.</summary>
        ExternalLanguage = 1L << 49,
        /// <summary>Database scoped configuration.</summary>
        DatabaseScopedConfiguration = 1L << 50,
        /// <summary>Plan guide.</summary>
        PlanGuide = 1L << 51,
        /// <summary>Server event notification.</summary>
        ServerEventNotification = 1L << 52,
        /// <summary>External stream.</summary>
        ExternalStream = 1L << 53,

        // Kinds inside other objects and markers: numbers in the bits above the collection bits,
        // so no mask of collection bits meets them.
        /// <summary>Table or view column.</summary>
        Column = 1L << 56,
        /// <summary>Computed column.</summary>
        ComputedColumn = 2L << 56,
        /// <summary>Index.</summary>
        Index = 3L << 56,
        /// <summary>Primary key.</summary>
        PrimaryKey = 4L << 56,
        /// <summary>Foreign key.</summary>
        ForeignKeyConstraint = 5L << 56,
        /// <summary>Check constraint.</summary>
        CheckConstraint = 6L << 56,
        /// <summary>Default constraint.</summary>
        DefaultConstraint = 7L << 56,
        /// <summary>Unique constraint.</summary>
        UniqueKey = 8L << 56,
        /// <summary>Key of any kind.</summary>
        Key = 9L << 56,
        /// <summary>Constraint of any kind.</summary>
        Constraint = 10L << 56,
        /// <summary>Statistics.</summary>
        Statistics = 11L << 56,
        /// <summary>Permission.</summary>
        Permission = 12L << 56,
        /// <summary>Extended property.</summary>
        ExtendedProperty = 13L << 56,
        /// <summary>Full-text index.</summary>
        FullTextIndex = 14L << 56,
        /// <summary>XML index.</summary>
        SQL_XML_INDEX = 15L << 56,
        /// <summary>Search property.</summary>
        SearchProperty = 16L << 56,
        /// <summary>Stop word of a full-text stop list.</summary>
        FullTextStopListStopWords = 17L << 56,
        /// <summary>Role membership.</summary>
        Database_Principals_DbRoleMember = 18L << 56,
        /// <summary>Column of a user defined type.</summary>
        U_D_T_Column = 20L << 56,
        /// <summary>Multi statement table valued function.</summary>
        Multi_Table_Func = 21L << 56,
        /// <summary>CLR user defined type.</summary>
        User_Defined_Type = 22L << 56,
        /// <summary>Alias data type as the dependency parser names it.</summary>
        UserDataType = 23L << 56,
        /// <summary>CLR stored procedure.</summary>
        AssemblyProcedure = 24L << 56,
        /// <summary>Extended procedure as the dependency parser names it.</summary>
        X_Procedure = 25L << 56,
        /// <summary>Pass-through routine.</summary>
        PassThrough_Routine = 26L << 56,
        /// <summary>Owner of the database.</summary>
        OwnerDatabase = 27L << 56,
        /// <summary>System external table.</summary>
        SysExternalTable = 28L << 56,
        /// <summary>Plain (non system-versioned, non external) table.</summary>
        StandardTable = 29L << 56,
        /// <summary>Plain view.</summary>
        StandardView = 30L << 56,
        /// <summary>System view.</summary>
        SystemView = 31L << 56,
        /// <summary>Data space.</summary>
        DataSpace = 32L << 56,
        /// <summary>A script that is no object.</summary>
        Script = 33L << 56,
        /// <summary>Rename marker.</summary>
        Rename = 34L << 56,
        /// <summary>Object with a name only.</summary>
        WMName = 35L << 56,
        /// <summary>Core metadata.</summary>
        CoreMeta = 36L << 56,
        /// <summary>Connection string.</summary>
        ConStr = 37L << 56,
        /// <summary>Masks.</summary>
        Masks = 38L << 56,
        /// <summary>Language alias.</summary>
        LanguageAlias = 39L << 56,
        /// <summary>Application stored procedures.</summary>
        StoredProceduresApplication = 40L << 56,
        /// <summary>Extended database stored procedures.</summary>
        StoredProceduresExtendedDatabase = 41L << 56,
        /// <summary>Extended application stored procedures.</summary>
        StoredProceduresExtendedApplication = 42L << 56,
        /// <summary>Compact stored procedures.</summary>
        StoredProceduresCompact = 43L << 56,
        /// <summary>Every trigger: the DML and the database DDL triggers (a collection of the catalog).</summary>
        Triggers = 44L << 56,
        /// <summary>Data info.</summary>
        oc_data = 45L << 56,
        /// <summary>Info.</summary>
        oc_info = 46L << 56,
        /// <summary>Schema info.</summary>
        oc_schema = 47L << 56,
        /// <summary>Unreadable object.</summary>
        Bad = 48L << 56,
        /// <summary>Unknown kind.</summary>
        Unknown = 49L << 56,
        /// <summary>Internal table.</summary>
        SQL_INTERNAL_TABLE = 50L << 56,
        /// <summary>List of extended properties.</summary>
        SQL_EXTENDEDPROPERTY_LIST = 51L << 56,
        /// <summary>File stream data.</summary>
        FileStream = 52L << 56,
        /// <summary>File table.</summary>
        FileTable = 53L << 56,
        /// <summary>The database roles alone (a collection of the catalog; the collection of Role holds the application roles too).</summary>
        Roles = 54L << 56,
        /// <summary>Scripts.</summary>
        Scripts = 55L << 56,
        /// <summary>Database extended properties.</summary>
        DatabaseExtendedProperties = 56L << 56,
        /// <summary>Database role membership list.</summary>
        DatabaseRoles = 57L << 56,
        /// <summary>The table of a table type.</summary>
        TableTypeObject = 58L << 56,
        /// <summary>Cryptographic provider.</summary>
        CryptographicProvider = 59L << 56,
        /// <summary>Database scoped configuration settings.</summary>
        DatabaseScope = 60L << 56,
        /// <summary>Referenced key.</summary>
        ReferenceKey = 61L << 56,
        /// <summary>Resource governor pool.</summary>
        ResourcePool = 62L << 56,
        /// <summary>Resource governor workload group.</summary>
        WorkloadGroup = 63L << 56,
        /// <summary>CLR aggregates, as the load options name them.</summary>
        SQL_AGGREGATE = 64L << 56,
        /// <summary>A physical partition of a table or index.</summary>
        Partition = 65L << 56,
        /// <summary>Triggers whose actions the synchronization writes before all else (the catalog keeps no collection of them).</summary>
        LocalTrigger = 66L << 56,
        StoredProc = Procedure, Partitions = Partition, ExternalLangauge = ExternalLanguage, SQL_TYPE = User_Defined_Type,

        // The other spellings.
        NoClass = None, SqlNone = None, NONE_Unknown = None, Undefined = None,
        Tables = Table, ClsTable = Table, SQL_TABLE = Table, SqlTable = Table, SqlUserTable = Table, UserTableType = Type, UserDefinedTableType = Type,
        Views = View, ClsView = View, SQL_VIEW = View, SqlView = View,
        Procedures = Procedure, StoredProcedure = Procedure, Proc = Procedure, ClsProcedure = Procedure, SQL_PROCEDURE = Procedure, SQL_STOREDPROCEDURE = Procedure, SqlStoredProcedure = Procedure, AssemblyProcedures = Procedure, StoredProceduresDatabase = Procedure,
        Functions = Function, Userfunctions = Function, ClsFunction = Function, SQL_FUNCTION = Function, SqlScalarFunction = Function, SqlStoredFunction = Function, AggregateFunction = Function, AssemblyFunctions = Function,
        Defaults = Default, ClsDefault = Default, SQL_DEFAULT = Default, SqlDefault = Default,
        Rules = Rule, ClsRule = Rule, SQL_RULE = Rule, SqlRule = Rule,
        ClsTrigger = Trigger, SQL_TRIGGER = Trigger, SqlTrigger = Trigger, DmlTriggers = Trigger,
        Users = User, ClsUser = User, SQL_USER = User, SqlUser = User,
        MixedRoles = Role, ClsRole = Role, SQL_ROLE = Role, SqlRole = Role, Database_Role = Role,
        AppRole = ApplicationRole, AppRoles = ApplicationRole, ApplicationRoles = ApplicationRole, Application_Role = ApplicationRole, ClsApplicationRole = ApplicationRole, SQL_APPLICATION_ROLE = ApplicationRole,
        Types = Type, DataType = Type, UserType = Type, UserDefinedType = Type, UserDefinedDataType = Type, User_Defined_Data_Type = Type, ClsDataType = Type, SQL_DATATYPE = Type, SqlUserDefinedDataType = Type, SqlUserDefinedTypeUDT = Type, CreateType = Type, SqlTableType = Type,
        FulltextCatalog = FullTextCatalog, FullTextCatalogs = FullTextCatalog, Catalogs = FullTextCatalog, ClsFullTextCatalog = FullTextCatalog, SQL_FULLTEXT_CATALOG = FullTextCatalog, SqlFulltextCatalog = FullTextCatalog, Fulltext = FullTextCatalog,
        Assemblies = Assembly, ClsAssemblies = Assembly, SQL_ASSEMBLY = Assembly, SqlAssembly = Assembly, SqlAssemblies = Assembly,
        Synonyms = Synonym, ClsSynonyms = Synonym, SQL_SYNONYM = Synonym, SqlSynonym = Synonym,
        Schemas = Schema, ClsSchemas = Schema, SQL_SCHEMA = Schema, SqlSchema = Schema,
        XMLSchemaColl = XmlSchemaCollection, ClsXMLNamespaces = XmlSchemaCollection, SQL_XML_SCHEMA = XmlSchemaCollection, SQL_XML_SCHEMA_COLLECTION = XmlSchemaCollection, SqlXmlSchemaCollection = XmlSchemaCollection,
        SqlCredential = Credential,
        DDLTrigger = DdlTrigger, DatabaseDdlTrigger = DdlTrigger, DDLDBTrigger = DdlTrigger, DatabaseTrigger = DdlTrigger, DatabaseTriggers = DdlTrigger, ClsDDLTrigger = DdlTrigger, SqlDDLTrigger = DdlTrigger,
        Certificates = Certificate,
        SQL_SYMMETRIC_KEY = SymmetricKey,
        PartitionFunctions = PartitionFunction, ClsPartitionFunctions = PartitionFunction, SQL_PARTITION_FUNCTION = PartitionFunction, SqlPartitionFunction = PartitionFunction,
        ClsPartitionSchemes = PartitionScheme, SQL_PARTITION_SCHEME = PartitionScheme, SqlPartitionScheme = PartitionScheme,
        ServiceQueue = Queue, Qeue = Queue, ClsQueues = Queue, SQL_QUEUE = Queue, SqlServiceBrokerQueue = Queue,
        ClsServices = Service, SQL_SERVICE = Service, SqlServiceBrokerService = Service,
        ServiceRoute = Route, ClsRoutes = Route, SQL_ROUTE = Route, SqlRoute = Route,
        ServiceMessageType = MessageType, ClsMessageTypes = MessageType, SQL_MESSAGE_TYPE = MessageType, SqlServiceBrokerMessageType = MessageType,
        ContractType = Contract, ServiceContract = Contract, ClsContracts = Contract, SQL_CONTRACT = Contract, SqlServiceBrokerContract = Contract,
        ServiceBinding = RemoteServiceBinding, ClsRemoteServiceBindings = RemoteServiceBinding, SqlRemoteServiceBinding = RemoteServiceBinding,
        ServiceEventNotification = EventNotification, ClsEventNotifications = EventNotification, SqlEventNotification = EventNotification,
        FulltextStopList = FullTextStopList, FulltextStoplist = FullTextStopList, FullTextStopLists = FullTextStopList, ClsFullTextStoplist = FullTextStopList, SQL_FULLTEXT_STOPLIST = FullTextStopList, SqlFulltextStoplist = FullTextStopList,
        Sequences = Sequence, ClsSequence = Sequence, SQL_SEQUENCE = Sequence, SqlSequence = Sequence,
        SearchPropertyLists = SearchPropertyList, CLSSearchPropertyLists = SearchPropertyList, SqlSearchPropertyList = SearchPropertyList,
        ExtDtaSrc = ExternalDataSource, External_Data_Source = ExternalDataSource, SqlExternalDataSource = ExternalDataSource,
        External_File_Format = ExternalFileFormat, ClsExternalFileFormats = ExternalFileFormat, SqlExternalFileFormat = ExternalFileFormat,
        SQL_SECURITY_POLICY = SecurityPolicy,
        ClsDatabaseScopedCredential = DatabaseScopedCredential,
        External_Resource_Pool = ExternalResourcePool, ClsExternalResource = ExternalResourcePool,
        External_Table = ExternalTable, External_Library = ExternalLibrary, External_Language = ExternalLanguage,
        SQL_FILE_GROUP = FileGroup, SqlFileGroup = FileGroup,
        Columns = Column, Indexes = Index, Keys = Key, Constraints = Constraint, SqlTableConstraint = Constraint,
        SqlForeignKey = ForeignKeyConstraint, SqlCheckConstraint = CheckConstraint, UserStatistic = Statistics,
        Permissions = Permission, SQL_EXTENDED_PROPERTY = ExtendedProperty, SqlExtendedProperty = ExtendedProperty, Database_ExtendedProperty = ExtendedProperty, DatabaseExtProp = ExtendedProperty,
        SqlRange = PartitionFunction,
    }
}
