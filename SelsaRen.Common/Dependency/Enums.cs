namespace SelsaRen.Common.Dependency
{
    /// <summary>
    /// The kinds of items in the dependency graph.
    /// </summary>
    public enum ItemClass
    {
        Unknown = 0, Table, View, StoredProcedure, Function, Aggregate, Rule, Default, UserDataType, XmlSchemaCollection,
        ExtendedStoredProc, ServiceQueue, Queue, CLRUserDefinedType, CLRStoredProcedure, Permission, Key, Index, Schema,
        SqlFulltextCatalog, ExternalResource, ExternalDataSource, ExternalFileFormat, ExternalResourcePool, ExternalLanguage,
        ExternalLibrary, CheckConstraint, DefaultConstraint, ForeignKeyConstraint, SimpleSynonym, Column, ComputedColumn,
        Role, User, Assembly, Trigger, DatabaseOwner, ItemDatabase,
    }

    /// <summary>
    /// How an identifier is quoted.
    /// </summary>
    public enum QuoteType
    {
        /// <summary>Not quoted.</summary>
        None = 0,
        /// <summary>[name]</summary>
        SquareBracket,
        /// <summary>"name"</summary>
        Bracket,
        Square = SquareBracket,
    }

    /// <summary>
    /// When identifiers are delimited.
    /// </summary>
    public enum DelimitingRule
    {
        /// <summary>As written.</summary>
        Default = 0,
        /// <summary>Only when the name needs it.</summary>
        Needed,
        /// <summary>Always.</summary>
        All,
        DelimitRequired = Needed,
    }

    /// <summary>
    /// How a dependent object is included in a script.
    /// </summary>
    public enum IncludingType
    {
        /// <summary>Not included.</summary>
        None = 0,
        /// <summary>Always included.</summary>
        Always,
        /// <summary>Included on both sides.</summary>
        Both,
        /// <summary>Replaced.</summary>
        Replace,
        /// <summary>Skipped.</summary>
        Skip,
        /// <summary>Included with its object (triggers).</summary>
        TriggerWithObject,
    }
}
