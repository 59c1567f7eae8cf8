namespace SelsaRen.Common.Scripting
{
    /// <summary>
    /// The options that scripting and loading honour.
    /// </summary>
    public partial interface IScriptingOptions
    {
        /// <summary>Option "add owner comment for parser".</summary>
        bool AddOwnerCommentForParser { get; set; }
        /// <summary>Option "add with encryption".</summary>
        bool AddWithEncryption { get; set; }
        /// <summary>Option "check for existence".</summary>
        bool CheckForExistence { get; set; }
        /// <summary>Option "dont script fulltext indexes inside table".</summary>
        bool DontScriptFulltextIndexesInsideTable { get; set; }
        /// <summary>Option "enforce syncing subobjects names".</summary>
        bool EnforceSyncingSubobjectsNames { get; set; }
        /// <summary>Option "ignore ansioptions".</summary>
        bool IgnoreANSIOptions { get; set; }
        /// <summary>Option "ignore authorization".</summary>
        bool IgnoreAuthorization { get; set; }
        /// <summary>Option "ignore bound defaults".</summary>
        bool IgnoreBoundDefaults { get; set; }
        /// <summary>Option "ignore bound rules".</summary>
        bool IgnoreBoundRules { get; set; }
        /// <summary>Option "ignore case in names".</summary>
        bool IgnoreCaseInNames { get; set; }
        /// <summary>Option "ignore change tracking".</summary>
        bool IgnoreChangeTracking { get; set; }
        /// <summary>Option "ignore checks".</summary>
        bool IgnoreChecks { get; set; }
        /// <summary>Option "ignore collations".</summary>
        bool IgnoreCollations { get; set; }
        /// <summary>Option "ignore column orders".</summary>
        bool IgnoreColumnOrders { get; set; }
        /// <summary>Option "ignore comments".</summary>
        bool IgnoreComments { get; set; }
        /// <summary>Option "ignore constraint names".</summary>
        bool IgnoreConstraintNames { get; set; }
        /// <summary>Option "ignore data compression".</summary>
        bool IgnoreDataCompression { get; set; }
        /// <summary>Option "ignore defaults".</summary>
        bool IgnoreDefaults { get; set; }
        /// <summary>Option "ignore dml triggers order".</summary>
        bool IgnoreDmlTriggersOrder { get; set; }
        /// <summary>Option "ignore enabled state".</summary>
        bool IgnoreEnabledState { get; set; }
        /// <summary>Option "ignore extended properties".</summary>
        bool IgnoreExtendedProperties { get; set; }
        /// <summary>Option "ignore file groups".</summary>
        bool IgnoreFileGroups { get; set; }
        /// <summary>Option "ignore fillfactor".</summary>
        bool IgnoreFillfactor { get; set; }
        /// <summary>Option "ignore foreign keys".</summary>
        bool IgnoreForeignKeys { get; set; }
        /// <summary>Option "ignore foreign keys actions".</summary>
        bool IgnoreForeignKeysActions { get; set; }
        /// <summary>Option "ignore full text indexes".</summary>
        bool IgnoreFullTextIndexes { get; set; }
        /// <summary>Option "ignore identity".</summary>
        bool IgnoreIdentity { get; set; }
        /// <summary>Option "ignore identity seed and increment".</summary>
        bool IgnoreIdentitySeedAndIncrement { get; set; }
        /// <summary>Option "ignore index lock".</summary>
        bool IgnoreIndexLock { get; set; }
        /// <summary>Option "ignore indexes".</summary>
        bool IgnoreIndexes { get; set; }
        /// <summary>Option "ignore indexes name".</summary>
        bool IgnoreIndexesName { get; set; }
        /// <summary>Option "ignore not for replication".</summary>
        bool IgnoreNotForReplication { get; set; }
        /// <summary>Option "ignore options".</summary>
        bool IgnoreOptions { get; set; }
        /// <summary>Option "ignore permissions".</summary>
        bool IgnorePermissions { get; set; }
        /// <summary>Option "ignore primary keys".</summary>
        bool IgnorePrimaryKeys { get; set; }
        /// <summary>Option "ignore secondary attributes".</summary>
        bool IgnoreSecondaryAttributes { get; set; }
        /// <summary>Option "ignore space".</summary>
        bool IgnoreSpace { get; set; }
        /// <summary>Option "ignore statistics".</summary>
        bool IgnoreStatistics { get; set; }
        /// <summary>Option "ignore uniques".</summary>
        bool IgnoreUniques { get; set; }
        /// <summary>Option "ignore user defined data types".</summary>
        bool IgnoreUserDefinedDataTypes { get; set; }
        /// <summary>Option "ignore with no check".</summary>
        bool IgnoreWithNoCheck { get; set; }
        /// <summary>Option "ignore xml schema collection".</summary>
        bool IgnoreXmlSchemaCollection { get; set; }
        /// <summary>Option "include error".</summary>
        bool IncludeError { get; set; }
        /// <summary>Option "load".</summary>
        LoadOption Load { get; }
        /// <summary>Option "load system objects".</summary>
        bool LoadSystemObjects { get; set; }
        /// <summary>Option "manage owners".</summary>
        bool ManageOwners { get; set; }
        /// <summary>Option "script assembly files".</summary>
        bool ScriptAssemblyFiles { get; set; }
        /// <summary>Option "script compatibility".</summary>
        ScriptCompatibilityLevel ScriptCompatibility { get; set; }
        /// <summary>Option "script encoding".</summary>
        System.Text.Encoding ScriptEncoding { get; set; }
        /// <summary>Option "script type".</summary>
        ObjectScriptType ScriptType { get; set; }
        /// <summary>Option "suppress comments".</summary>
        bool SuppressComments { get; set; }
        /// <summary>Option "suppress print statements".</summary>
        bool SuppressPrintStatements { get; set; }
        /// <summary>Option "use blank delimiter".</summary>
        bool UseBlankDelimiter { get; set; }
        /// <summary>Option "check object before drop".</summary>
        bool CheckObjectBeforeDrop { get; set; }
        /// <summary>Option "check object before create".</summary>
        bool CheckObjectBeforeCreate { get; set; }
        /// <summary>Option "ignore case".</summary>
        bool IgnoreCase { get; set; }
        /// <summary>Option "use multi line transaction statement".</summary>
        bool UseMultiLineTransactionStatement { get; set; }
        /// <summary>Option "suppress script header".</summary>
        bool SuppressScriptHeader { get; set; }
        /// <summary>Option "ignore with encryption".</summary>
        bool IgnoreWithEncryption { get; set; }
        /// <summary>Option "ignore system objects".</summary>
        bool IgnoreSystemObjects { get; set; }
        /// <summary>Option "use complex error handling block".</summary>
        bool UseComplexErrorHandlingBlock { get; set; }
        /// <summary>Option "ignore loading errors".</summary>
        bool IgnoreLoadingErrors { get; set; }
        /// <summary>Option "always create2005 objects".</summary>
        bool AlwaysCreate2005Objects { get; set; }
    }

    /// <summary>
    /// The options used when a catalog is given none: SQL Server 2019 scripts, every class loaded,
    /// nothing ignored.
    /// </summary>
    public class ScriptingOptions : IScriptingOptions
    {
        /// <summary>The options of catalogs that were given none.</summary>
        public static readonly ScriptingOptions Default = new ScriptingOptions();

        /// <summary>Option "add owner comment for parser".</summary>
        public bool AddOwnerCommentForParser { get; set; }
        /// <summary>Option "add with encryption".</summary>
        public bool AddWithEncryption { get; set; }
        /// <summary>Option "check for existence".</summary>
        public bool CheckForExistence { get; set; }
        /// <summary>Option "dont script fulltext indexes inside table".</summary>
        public bool DontScriptFulltextIndexesInsideTable { get; set; }
        /// <summary>Option "enforce syncing subobjects names".</summary>
        public bool EnforceSyncingSubobjectsNames { get; set; }
        /// <summary>Option "ignore ansioptions".</summary>
        public bool IgnoreANSIOptions { get; set; }
        /// <summary>Option "ignore authorization".</summary>
        public bool IgnoreAuthorization { get; set; }
        /// <summary>Option "ignore bound defaults".</summary>
        public bool IgnoreBoundDefaults { get; set; }
        /// <summary>Option "ignore bound rules".</summary>
        public bool IgnoreBoundRules { get; set; }
        /// <summary>Option "ignore case in names".</summary>
        public bool IgnoreCaseInNames { get; set; }
        /// <summary>Option "ignore change tracking".</summary>
        public bool IgnoreChangeTracking { get; set; }
        /// <summary>Option "ignore checks".</summary>
        public bool IgnoreChecks { get; set; }
        /// <summary>Option "ignore collations".</summary>
        public bool IgnoreCollations { get; set; }
        /// <summary>Option "ignore column orders".</summary>
        public bool IgnoreColumnOrders { get; set; }
        /// <summary>Option "ignore comments".</summary>
        public bool IgnoreComments { get; set; }
        /// <summary>Option "ignore constraint names".</summary>
        public bool IgnoreConstraintNames { get; set; }
        /// <summary>Option "ignore data compression".</summary>
        public bool IgnoreDataCompression { get; set; }
        /// <summary>Option "ignore defaults".</summary>
        public bool IgnoreDefaults { get; set; }
        /// <summary>Option "ignore dml triggers order".</summary>
        public bool IgnoreDmlTriggersOrder { get; set; }
        /// <summary>Option "ignore enabled state".</summary>
        public bool IgnoreEnabledState { get; set; }
        /// <summary>Option "ignore extended properties".</summary>
        public bool IgnoreExtendedProperties { get; set; }
        /// <summary>Option "ignore file groups".</summary>
        public bool IgnoreFileGroups { get; set; }
        /// <summary>Option "ignore fillfactor".</summary>
        public bool IgnoreFillfactor { get; set; }
        /// <summary>Option "ignore foreign keys".</summary>
        public bool IgnoreForeignKeys { get; set; }
        /// <summary>Option "ignore foreign keys actions".</summary>
        public bool IgnoreForeignKeysActions { get; set; }
        /// <summary>Option "ignore full text indexes".</summary>
        public bool IgnoreFullTextIndexes { get; set; }
        /// <summary>Option "ignore identity".</summary>
        public bool IgnoreIdentity { get; set; }
        /// <summary>Option "ignore identity seed and increment".</summary>
        public bool IgnoreIdentitySeedAndIncrement { get; set; }
        /// <summary>Option "ignore index lock".</summary>
        public bool IgnoreIndexLock { get; set; }
        /// <summary>Option "ignore indexes".</summary>
        public bool IgnoreIndexes { get; set; }
        /// <summary>Option "ignore indexes name".</summary>
        public bool IgnoreIndexesName { get; set; }
        /// <summary>Option "ignore not for replication".</summary>
        public bool IgnoreNotForReplication { get; set; }
        /// <summary>Option "ignore options".</summary>
        public bool IgnoreOptions { get; set; }
        /// <summary>Option "ignore permissions".</summary>
        public bool IgnorePermissions { get; set; }
        /// <summary>Option "ignore primary keys".</summary>
        public bool IgnorePrimaryKeys { get; set; }
        /// <summary>Option "ignore secondary attributes".</summary>
        public bool IgnoreSecondaryAttributes { get; set; }
        /// <summary>Option "ignore space".</summary>
        public bool IgnoreSpace { get; set; }
        /// <summary>Option "ignore statistics".</summary>
        public bool IgnoreStatistics { get; set; }
        /// <summary>Option "ignore uniques".</summary>
        public bool IgnoreUniques { get; set; }
        /// <summary>Option "ignore user defined data types".</summary>
        public bool IgnoreUserDefinedDataTypes { get; set; }
        /// <summary>Option "ignore with no check".</summary>
        public bool IgnoreWithNoCheck { get; set; }
        /// <summary>Option "ignore xml schema collection".</summary>
        public bool IgnoreXmlSchemaCollection { get; set; }
        /// <summary>Option "include error".</summary>
        public bool IncludeError { get; set; }
        /// <summary>Option "load".</summary>
        public LoadOption Load { get; private set; } = new LoadOption(true);
        /// <summary>Option "load system objects".</summary>
        public bool LoadSystemObjects { get; set; }
        /// <summary>Option "manage owners".</summary>
        public bool ManageOwners { get; set; }
        /// <summary>Option "script assembly files".</summary>
        public bool ScriptAssemblyFiles { get; set; }
        /// <summary>Option "script compatibility".</summary>
        public ScriptCompatibilityLevel ScriptCompatibility { get; set; } = ScriptCompatibilityLevel.Sql2019;
        /// <summary>Option "script encoding".</summary>
        public System.Text.Encoding ScriptEncoding { get; set; } = new System.Text.UTF8Encoding(false);
        /// <summary>Option "script type".</summary>
        public ObjectScriptType ScriptType { get; set; }
        /// <summary>Option "suppress comments".</summary>
        public bool SuppressComments { get; set; }
        /// <summary>Option "suppress print statements".</summary>
        public bool SuppressPrintStatements { get; set; }
        /// <summary>Option "use blank delimiter".</summary>
        public bool UseBlankDelimiter { get; set; }
        /// <summary>Option "check object before drop".</summary>
        public bool CheckObjectBeforeDrop { get; set; }
        /// <summary>Option "check object before create".</summary>
        public bool CheckObjectBeforeCreate { get; set; }
        /// <summary>Option "ignore case".</summary>
        public bool IgnoreCase { get; set; }
        /// <summary>Option "use multi line transaction statement".</summary>
        public bool UseMultiLineTransactionStatement { get; set; }
        /// <summary>Option "suppress script header".</summary>
        public bool SuppressScriptHeader { get; set; }
        /// <summary>Option "ignore with encryption".</summary>
        public bool IgnoreWithEncryption { get; set; }
        /// <summary>Option "ignore system objects".</summary>
        public bool IgnoreSystemObjects { get; set; }
        /// <summary>Option "use complex error handling block".</summary>
        public bool UseComplexErrorHandlingBlock { get; set; }
        /// <summary>Option "ignore loading errors".</summary>
        public bool IgnoreLoadingErrors { get; set; }
        /// <summary>Option "always create2005 objects".</summary>
        public bool AlwaysCreate2005Objects { get; set; }
    }
}
