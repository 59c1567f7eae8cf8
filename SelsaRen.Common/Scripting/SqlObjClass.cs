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

        // Kinds inside other objects and markers: above the collection bits.
        /// <summary>Table or view column.</summary>
        Column = (1L << 56) + 1,
        /// <summary>Computed column.</summary>
        ComputedColumn = (1L << 56) + 2,
        /// <summary>Index.</summary>
        Index = (1L << 56) + 3,
        /// <summary>Primary key.</summary>
        PrimaryKey = (1L << 56) + 4,
        /// <summary>Foreign key.</summary>
        ForeignKeyConstraint = (1L << 56) + 5,
        /// <summary>Check constraint.</summary>
        CheckConstraint = (1L << 56) + 6,
        /// <summary>Default constraint.</summary>
        DefaultConstraint = (1L << 56) + 7,
        /// <summary>Unique constraint.</summary>
        UniqueKey = (1L << 56) + 8,
        /// <summary>Key of any kind.</summary>
        Key = (1L << 56) + 9,
        /// <summary>Constraint of any kind.</summary>
        Constraint = (1L << 56) + 10,
        /// <summary>Statistics.</summary>
        Statistics = (1L << 56) + 11,
        /// <summary>Permission.</summary>
        Permission = (1L << 56) + 12,
        /// <summary>Extended property.</summary>
        ExtendedProperty = (1L << 56) + 13,
        /// <summary>Full-text index.</summary>
        FullTextIndex = (1L << 56) + 14,
        /// <summary>XML index.</summary>
        SQL_XML_INDEX = (1L << 56) + 15,
        /// <summary>Search property.</summary>
        SearchProperty = (1L << 56) + 16,
        /// <summary>Stop word of a full-text stop list.</summary>
        FullTextStopListStopWords = (1L << 56) + 17,
        /// <summary>Role membership.</summary>
        Database_Principals_DbRoleMember = (1L << 56) + 18,
        /// <summary>Column of a user defined type.</summary>
        U_D_T_Column = (1L << 56) + 20,
        /// <summary>Multi statement table valued function.</summary>
        Multi_Table_Func = (1L << 56) + 21,
        /// <summary>CLR user defined type.</summary>
        User_Defined_Type = (1L << 56) + 22,
        /// <summary>Alias data type as the dependency parser names it.</summary>
        UserDataType = (1L << 56) + 23,
        /// <summary>CLR stored procedure.</summary>
        AssemblyProcedure = (1L << 56) + 24,
        /// <summary>Extended procedure as the dependency parser names it.</summary>
        X_Procedure = (1L << 56) + 25,
        /// <summary>Pass-through routine.</summary>
        PassThrough_Routine = (1L << 56) + 26,
        /// <summary>Owner of the database.</summary>
        OwnerDatabase = (1L << 56) + 27,
        /// <summary>System external table.</summary>
        SysExternalTable = (1L << 56) + 28,
        /// <summary>Plain (non system-versioned, non external) table.</summary>
        StandardTable = (1L << 56) + 29,
        /// <summary>Plain view.</summary>
        StandardView = (1L << 56) + 30,
        /// <summary>System view.</summary>
        SystemView = (1L << 56) + 31,
        /// <summary>Data space.</summary>
        DataSpace = (1L << 56) + 32,
        /// <summary>A script that is no object.</summary>
        Script = (1L << 56) + 33,
        /// <summary>Rename marker.</summary>
        Rename = (1L << 56) + 34,
        /// <summary>Object with a name only.</summary>
        WMName = (1L << 56) + 35,
        /// <summary>Core metadata.</summary>
        CoreMeta = (1L << 56) + 36,
        /// <summary>Connection string.</summary>
        ConStr = (1L << 56) + 37,
        /// <summary>Masks.</summary>
        Masks = (1L << 56) + 38,
        /// <summary>Language alias.</summary>
        LanguageAlias = (1L << 56) + 39,
        /// <summary>Application stored procedures.</summary>
        StoredProceduresApplication = (1L << 56) + 40,
        /// <summary>Extended database stored procedures.</summary>
        StoredProceduresExtendedDatabase = (1L << 56) + 41,
        /// <summary>Extended application stored procedures.</summary>
        StoredProceduresExtendedApplication = (1L << 56) + 42,
        /// <summary>Compact stored procedures.</summary>
        StoredProceduresCompact = (1L << 56) + 43,
        /// <summary>Every trigger: the DML and the database DDL triggers (a collection of the catalog).</summary>
        Triggers = (1L << 56) + 44,
        /// <summary>Data info.</summary>
        oc_data = (1L << 56) + 45,
        /// <summary>Info.</summary>
        oc_info = (1L << 56) + 46,
        /// <summary>Schema info.</summary>
        oc_schema = (1L << 56) + 47,
        /// <summary>Unreadable object.</summary>
        Bad = (1L << 56) + 48,
        /// <summary>Unknown kind.</summary>
        Unknown = (1L << 56) + 49,
        /// <summary>Internal table.</summary>
        SQL_INTERNAL_TABLE = (1L << 56) + 50,
        /// <summary>List of extended properties.</summary>
        SQL_EXTENDEDPROPERTY_LIST = (1L << 56) + 51,
        /// <summary>File stream data.</summary>
        FileStream = (1L << 56) + 52,
        /// <summary>File table.</summary>
        FileTable = (1L << 56) + 53,
        /// <summary>The database roles alone (a collection of the catalog; the collection of Role holds the application roles too).</summary>
        Roles = (1L << 56) + 54,
        /// <summary>Scripts.</summary>
        Scripts = (1L << 56) + 55,
        /// <summary>Database extended properties.</summary>
        DatabaseExtendedProperties = (1L << 56) + 56,
        /// <summary>Database role membership list.</summary>
        DatabaseRoles = (1L << 56) + 57,
        /// <summary>The table of a table type.</summary>
        TableTypeObject = (1L << 56) + 58,
        /// <summary>Cryptographic provider.</summary>
        CryptographicProvider = (1L << 56) + 59,
        /// <summary>Database scoped configuration settings.</summary>
        DatabaseScope = (1L << 56) + 60,
        /// <summary>Referenced key.</summary>
        ReferenceKey = (1L << 56) + 61,
        /// <summary>Resource governor pool.</summary>
        ResourcePool = (1L << 56) + 62,
        /// <summary>Resource governor workload group.</summary>
        WorkloadGroup = (1L << 56) + 63,
        /// <summary>CLR aggregates, as the load options name them.</summary>
        SQL_AGGREGATE = (1L << 56) + 64,
        /// <summary>A physical partition of a table or index.</summary>
        Partition = (1L << 56) + 65,
        /// <summary>Triggers whose actions the synchronization writes before all else (the catalog keeps no collection of them).</summary>
        LocalTrigger = (1L << 56) + 66,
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
