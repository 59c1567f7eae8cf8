// The SQL object model: the kinds of objects and how they derive from each other.
// Each kind's members are in the files named after it.

namespace SelsaRen.Common.Scripting
{
    /// <summary>
    /// A SQL object of the catalog as the comparison sees it.
    /// </summary>
    public partial interface ISqlObject
    {
    }

    /// <summary>
    /// An object that lives inside another (column, index, key, constraint ...).
    /// </summary>
    public partial interface ISqlSubObject : ISqlObject
    {
    }

    /// <summary>
    /// An object defined by a body of T-SQL (view, procedure, function, trigger ...).
    /// </summary>
    public partial interface ISqlCommentedObject : ISqlObject
    {
    }

    /// <summary>
    /// An object that belongs to a schema (SQL Server 2005 and later).
    /// </summary>
    public partial interface ISql2005SchemaScopedObject : ISqlObject
    {
    }

    /// <summary>
    /// An object that has an owner but no schema (SQL Server 2005 and later).
    /// </summary>
    public partial interface ISql2005ServerScopedObject : ISqlObject
    {
    }

    /// <summary>
    /// A schema.
    /// </summary>
    public partial interface ISql2005Schema : ISql2005ServerScopedObject
    {
    }

    /// <summary>
    /// A database principal (user, role, application role).
    /// </summary>
    public partial interface ISql2005DatabasePrincipal : ISqlObject
    {
    }

    /// <summary>
    /// A module (procedure, function, view, trigger) with its EXECUTE AS options.
    /// </summary>
    public partial interface ISql2005ModuleObject : ISqlObject
    {
    }

    /// <summary>
    /// A module implemented in a CLR assembly.
    /// </summary>
    public partial interface ISql2005AssemblyModule : ISqlObject
    {
    }

    /// <summary>
    /// A primary key or unique constraint of SQL Server 2005 and later.
    /// </summary>
    public partial interface ISql2005IndexedConstraint : ISqlSubObject
    {
    }

    /// <summary>
    /// A column of an index or key.
    /// </summary>
    public partial interface ISqlIndexColumn
    {
    }

    /// <summary>
    /// A column of a table, view or table type.
    /// </summary>
    public partial interface IColumn : ISqlSubObject
    {
    }

    /// <summary>
    /// An object that has indexes (table, view).
    /// </summary>
    public partial interface IIndexedObject : ISqlObject
    {
    }

    /// <summary>
    /// An object that has columns (table, view, table type).
    /// </summary>
    public partial interface ITabledObject : ISqlObject
    {
    }

    /// <summary>
    /// A collection of SQL objects, by key and by position.
    /// </summary>
    public partial interface IObjectsCollection : System.Collections.ICollection
    {
    }

    /// <summary>
    /// The catalog as the parser and the comparison see it.
    /// </summary>
    public partial interface IScripting
    {
    }

    /// <summary>
    /// Formats scripts: options, quoting, summaries and the hooks the comparison engine sets.
    /// </summary>
    public partial interface IScriptFormatProvider
    {
    }

    /// <summary>
    /// The options that scripting honours.
    /// </summary>
    public partial interface IScriptingOptions
    {
    }

    /// <summary>
    /// The base of every scripted SQL object.
    /// </summary>
    public abstract partial class SqlObject : ISqlObject, IScriptableObject
    {
    }

    /// <summary>
    /// The base of objects inside another object.
    /// </summary>
    public abstract partial class SqlSubObject : SqlObject, ISqlSubObject, IColumn
    {
    }

    /// <summary>
    /// An object defined by T-SQL text.
    /// </summary>
    public partial class SqlCommentedObject : SqlObject, ISqlCommentedObject
    {
    }

    /// <summary>
    /// One body (definition text) of an object; a numbered procedure has several.
    /// </summary>
    public partial class SqlBody : SqlSubObject
    {
    }

    /// <summary>
    /// An extended property.
    /// </summary>
    public partial class SqlExProperty : SqlSubObject
    {
    }

    /// <summary>
    /// A permission granted or denied on an object.
    /// </summary>
    public partial class SqlPermission : SqlSubObject
    {
    }

    /// <summary>
    /// A user table.
    /// </summary>
    public partial class SqlTable : SqlObject, ITabledObject, IIndexedObject
    {
    }

    /// <summary>
    /// A table of SQL Server 2005.
    /// </summary>
    public partial class Sql2005Table : SqlTable, ISql2005SchemaScopedObject
    {
    }

    /// <summary>
    /// A table of SQL Server 2008.
    /// </summary>
    public partial class Sql2008Table : Sql2005Table
    {
    }

    /// <summary>
    /// A table of SQL Server 2012.
    /// </summary>
    public partial class Sql2012Table : Sql2008Table
    {
    }

    /// <summary>
    /// A table of SQL Server 2014.
    /// </summary>
    public partial class Sql2014Table : Sql2012Table
    {
    }

    /// <summary>
    /// A table of SQL Server 2016.
    /// </summary>
    public partial class Sql2016Table : Sql2014Table
    {
    }

    /// <summary>
    /// A table of SQL Server 2017 and later.
    /// </summary>
    public partial class Sql2017Table : Sql2016Table
    {
    }

    /// <summary>
    /// A column.
    /// </summary>
    public partial class SqlColumn : SqlSubObject, IColumn
    {
    }

    /// <summary>
    /// A column of SQL Server 2005.
    /// </summary>
    public partial class Sql2005Column : SqlColumn
    {
    }

    /// <summary>
    /// A column of SQL Server 2008.
    /// </summary>
    public partial class Sql2008Column : Sql2005Column
    {
    }

    /// <summary>
    /// A column of SQL Server 2016 and later.
    /// </summary>
    public partial class Sql2016Column : Sql2008Column
    {
    }

    /// <summary>
    /// An index.
    /// </summary>
    public partial class SqlIndex : SqlSubObject
    {
    }

    /// <summary>
    /// An index of SQL Server 2005.
    /// </summary>
    public partial class Sql2005Index : SqlIndex
    {
    }

    /// <summary>
    /// An index of SQL Server 2008.
    /// </summary>
    public partial class Sql2008Index : Sql2005Index
    {
    }

    /// <summary>
    /// An index of SQL Server 2012.
    /// </summary>
    public partial class Sql2012Index : Sql2008Index
    {
    }

    /// <summary>
    /// An index of SQL Server 2014 and later.
    /// </summary>
    public partial class Sql2014Index : Sql2012Index
    {
    }

    /// <summary>
    /// An XML index.
    /// </summary>
    public partial class Sql2005XmlIndex : Sql2005Index
    {
    }

    /// <summary>
    /// A column of an index or key, with its order.
    /// </summary>
    public partial class Sql2008OrderColumn : SqlSubObject, ISqlIndexColumn
    {
    }

    /// <summary>
    /// A table constraint.
    /// </summary>
    public partial class SqlConstraint : SqlSubObject
    {
    }

    /// <summary>
    /// A constraint with an expression (check, default).
    /// </summary>
    public partial class SqlColumnConstraint : SqlConstraint
    {
    }

    /// <summary>
    /// A CHECK constraint.
    /// </summary>
    public partial class SqlCheckConstraint : SqlColumnConstraint
    {
    }

    /// <summary>
    /// A DEFAULT constraint.
    /// </summary>
    public partial class SqlDefaultConstraint : SqlColumnConstraint
    {
    }

    /// <summary>
    /// A constraint backed by an index (primary key, unique).
    /// </summary>
    public partial class SqlIndexedConstraint : SqlConstraint
    {
    }

    /// <summary>
    /// A PRIMARY KEY constraint.
    /// </summary>
    public partial class SqlPrimaryKey : SqlIndexedConstraint
    {
    }

    /// <summary>
    /// A primary key of SQL Server 2005.
    /// </summary>
    public partial class Sql2005PrimaryKey : SqlPrimaryKey, ISql2005IndexedConstraint
    {
    }

    /// <summary>
    /// A primary key of SQL Server 2008.
    /// </summary>
    public partial class Sql2008PrimaryKey : Sql2005PrimaryKey
    {
    }

    /// <summary>
    /// A primary key of SQL Server 2014 and later.
    /// </summary>
    public partial class Sql2014PrimaryKey : Sql2008PrimaryKey
    {
    }

    /// <summary>
    /// A UNIQUE constraint.
    /// </summary>
    public partial class SqlUnique : SqlIndexedConstraint, ISql2005IndexedConstraint
    {
    }

    /// <summary>
    /// A FOREIGN KEY constraint as the referencing table holds it.
    /// </summary>
    public partial class SqlReference : SqlConstraint
    {
    }

    /// <summary>
    /// A FOREIGN KEY constraint.
    /// </summary>
    public partial class SqlForeignKey : SqlReference
    {
    }

    /// <summary>
    /// Statistics on columns.
    /// </summary>
    public partial class SqlStatistics : SqlSubObject
    {
    }

    /// <summary>
    /// Statistics of SQL Server 2014 and later.
    /// </summary>
    public partial class Sql2014Statistics : SqlStatistics
    {
    }

    /// <summary>
    /// A rule or default bound to a column or type.
    /// </summary>
    public partial class SqlBoundObject : SqlSubObject
    {
    }

    /// <summary>
    /// A default bound to a column or type.
    /// </summary>
    public partial class SqlBoundDefault : SqlBoundObject
    {
    }

    /// <summary>
    /// A rule bound to a column or type.
    /// </summary>
    public partial class SqlBoundRule : SqlBoundObject
    {
    }

    /// <summary>
    /// A parameter of a procedure or function.
    /// </summary>
    public partial class SqlParameter : SqlSubObject
    {
    }

    /// <summary>
    /// A parameter of SQL Server 2005 and later.
    /// </summary>
    public partial class Sql2005Parameter : SqlParameter
    {
    }

    /// <summary>
    /// A view.
    /// </summary>
    public partial class SqlView : SqlCommentedObject, ITabledObject, IIndexedObject
    {
    }

    /// <summary>
    /// A view of SQL Server 2005.
    /// </summary>
    public partial class Sql2005View : SqlView, ISql2005SchemaScopedObject, ISql2005ModuleObject
    {
    }

    /// <summary>
    /// A view of SQL Server 2014 and later.
    /// </summary>
    public partial class Sql2014View : Sql2005View
    {
    }

    /// <summary>
    /// A stored procedure.
    /// </summary>
    public partial class SqlProcedure : SqlCommentedObject
    {
    }

    /// <summary>
    /// A stored procedure of SQL Server 2005.
    /// </summary>
    public partial class Sql2005Procedure : SqlProcedure, ISql2005SchemaScopedObject, ISql2005ModuleObject
    {
    }

    /// <summary>
    /// A stored procedure of SQL Server 2014 and later.
    /// </summary>
    public partial class Sql2014Procedure : Sql2005Procedure
    {
    }

    /// <summary>
    /// A CLR stored procedure.
    /// </summary>
    public partial class Sql2005CLRProcedure : Sql2005Procedure, ISql2005AssemblyModule
    {
    }

    /// <summary>
    /// A user defined function.
    /// </summary>
    public partial class SqlFunction : SqlCommentedObject, ITabledObject
    {
    }

    /// <summary>
    /// A function of SQL Server 2005.
    /// </summary>
    public partial class Sql2005Function : SqlFunction, ISql2005SchemaScopedObject, ISql2005ModuleObject
    {
    }

    /// <summary>
    /// A function of SQL Server 2014 and later.
    /// </summary>
    public partial class Sql2014Function : Sql2005Function
    {
    }

    /// <summary>
    /// A CLR scalar function.
    /// </summary>
    public partial class Sql2005CLRFunction : Sql2005Function, ISql2005AssemblyModule
    {
    }

    /// <summary>
    /// A CLR table valued function.
    /// </summary>
    public partial class Sql2005CLRTableValuedFunction : Sql2005CLRFunction
    {
    }

    /// <summary>
    /// A CLR table valued function of SQL Server 2008.
    /// </summary>
    public partial class Sql2008CLRTableValuedFunction : Sql2005CLRTableValuedFunction
    {
    }

    /// <summary>
    /// A CLR aggregate.
    /// </summary>
    public partial class Sql2005Aggregate : Sql2005CLRFunction
    {
    }

    /// <summary>
    /// A DML trigger.
    /// </summary>
    public partial class SqlTrigger : SqlCommentedObject
    {
    }

    /// <summary>
    /// A DML trigger of SQL Server 2005.
    /// </summary>
    public partial class Sql2005Trigger : SqlTrigger, ISql2005SchemaScopedObject, ISql2005ModuleObject
    {
    }

    /// <summary>
    /// A DML trigger of SQL Server 2014 and later.
    /// </summary>
    public partial class Sql2014Trigger : Sql2005Trigger
    {
    }

    /// <summary>
    /// A CLR DML trigger.
    /// </summary>
    public partial class Sql2005CLRTrigger : Sql2005Trigger, ISql2005AssemblyModule
    {
    }

    /// <summary>
    /// A database DDL trigger.
    /// </summary>
    public partial class Sql2005DDLTrigger : SqlCommentedObject, ISql2005SchemaScopedObject
    {
    }

    /// <summary>
    /// A database DDL trigger of SQL Server 2012 and later.
    /// </summary>
    public partial class Sql2012DdlTrigger : Sql2005DDLTrigger
    {
    }

    /// <summary>
    /// A CLR DDL trigger.
    /// </summary>
    public partial class Sql2005CLRDDLTrigger : Sql2012DdlTrigger, ISql2005AssemblyModule
    {
    }

    /// <summary>
    /// An event a DDL trigger or event notification fires on.
    /// </summary>
    public partial class Sql2005EventType : SqlSubObject
    {
    }

    /// <summary>
    /// A bound default (CREATE DEFAULT).
    /// </summary>
    public partial class SqlDefault : SqlCommentedObject
    {
    }

    /// <summary>
    /// A bound default of SQL Server 2005.
    /// </summary>
    public partial class Sql2005Default : SqlDefault, ISql2005SchemaScopedObject
    {
    }

    /// <summary>
    /// A rule (CREATE RULE).
    /// </summary>
    public partial class SqlRule : SqlCommentedObject
    {
    }

    /// <summary>
    /// A rule of SQL Server 2005.
    /// </summary>
    public partial class Sql2005Rule : SqlRule, ISql2005SchemaScopedObject
    {
    }

    /// <summary>
    /// A database user.
    /// </summary>
    public partial class SqlUser : SqlObject
    {
    }

    /// <summary>
    /// A database user of SQL Server 2005.
    /// </summary>
    public partial class Sql2005User : SqlUser, ISql2005DatabasePrincipal
    {
    }

    /// <summary>
    /// A database or application role.
    /// </summary>
    public partial class SqlRole : SqlObject
    {
    }

    /// <summary>
    /// A role of SQL Server 2005.
    /// </summary>
    public partial class Sql2005Role : SqlRole, ISql2005DatabasePrincipal
    {
    }

    /// <summary>
    /// An owned object without schema (SQL Server 2005 and later).
    /// </summary>
    public partial class Sql2005ServerScopedObject : SqlObject, ISql2005ServerScopedObject
    {
    }

    /// <summary>
    /// An object in a schema (SQL Server 2005 and later).
    /// </summary>
    public partial class Sql2005SchemaScopedObject : SqlObject, ISql2005SchemaScopedObject
    {
    }

    /// <summary>
    /// A schema.
    /// </summary>
    public partial class Sql2005Schema : Sql2005ServerScopedObject, ISql2005Schema
    {
    }

    /// <summary>
    /// A user defined data type.
    /// </summary>
    public partial class SqlDataType : SqlObject
    {
    }

    /// <summary>
    /// A user defined type of SQL Server 2005.
    /// </summary>
    public partial class Sql2005Type : SqlDataType, ISql2005SchemaScopedObject
    {
    }

    /// <summary>
    /// A user defined type of SQL Server 2008 (table types too).
    /// </summary>
    public partial class Sql2008Type : Sql2005Type, ITabledObject, IIndexedObject
    {
    }

    /// <summary>
    /// A user defined type of SQL Server 2014 and later.
    /// </summary>
    public partial class Sql2014Type : Sql2008Type
    {
    }

    /// <summary>
    /// The table of a table type: its columns, keys, checks and indexes.
    /// </summary>
    public partial class Sql2008TableTypeObject : Sql2017Table
    {
    }

    /// <summary>
    /// A synonym.
    /// </summary>
    public partial class Sql2005Synonym : Sql2005SchemaScopedObject
    {
    }

    /// <summary>
    /// A CLR assembly.
    /// </summary>
    public partial class Sql2005Assembly : Sql2005ServerScopedObject
    {
    }

    /// <summary>
    /// A CLR assembly of SQL Server 2008 and later.
    /// </summary>
    public partial class Sql2008Assembly : Sql2005Assembly
    {
    }

    /// <summary>
    /// A file of an assembly.
    /// </summary>
    public partial class Sql2005AssemblyFile : SqlSubObject
    {
    }

    /// <summary>
    /// An XML schema collection.
    /// </summary>
    public partial class Sql2005XmlSchemaCollection : Sql2005SchemaScopedObject
    {
    }

    /// <summary>
    /// A full-text catalog.
    /// </summary>
    public partial class SqlFulltextCatalog : SqlObject
    {
    }

    /// <summary>
    /// A full-text catalog of SQL Server 2005.
    /// </summary>
    public partial class Sql2005FulltextCatalog : SqlFulltextCatalog, ISql2005ServerScopedObject
    {
    }

    /// <summary>
    /// A full-text catalog of SQL Server 2008 and later.
    /// </summary>
    public partial class Sql2008FulltextCatalog : Sql2005FulltextCatalog
    {
    }

    /// <summary>
    /// A full-text index.
    /// </summary>
    public partial class SqlFulltextIndex : SqlSubObject
    {
    }

    /// <summary>
    /// A full-text index of SQL Server 2005.
    /// </summary>
    public partial class Sql2005FulltextIndex : SqlFulltextIndex
    {
    }

    /// <summary>
    /// A full-text index of SQL Server 2012 and later.
    /// </summary>
    public partial class Sql2012FulltextIndex : Sql2005FulltextIndex
    {
    }

    /// <summary>
    /// A full-text stop list.
    /// </summary>
    public partial class Sql2008FullTextStopList : Sql2005ServerScopedObject
    {
    }

    /// <summary>
    /// A stop word of a stop list.
    /// </summary>
    public partial class Sql2008StopWord : SqlSubObject
    {
    }

    /// <summary>
    /// A partition function.
    /// </summary>
    public partial class Sql2005PartitionFunction : SqlObject
    {
    }

    /// <summary>
    /// A physical partition of a table or index with its data compression.
    /// </summary>
    public partial class Sql2008Partition : SqlSubObject
    {
    }

    /// <summary>
    /// A partition scheme.
    /// </summary>
    public partial class Sql2005PartitionScheme : SqlObject
    {
    }

    /// <summary>
    /// A file group.
    /// </summary>
    public partial class Sql2005FileGroup : SqlObject
    {
    }

    /// <summary>
    /// A service broker queue.
    /// </summary>
    public partial class Sql2005Queue : Sql2005SchemaScopedObject
    {
    }

    /// <summary>
    /// A service broker queue of SQL Server 2012 and later.
    /// </summary>
    public partial class Sql2012Queue : Sql2005Queue
    {
    }

    /// <summary>
    /// A service broker service.
    /// </summary>
    public partial class Sql2005Service : Sql2005ServerScopedObject
    {
    }

    /// <summary>
    /// A contract of a service.
    /// </summary>
    public partial class Sql2005ContractInService : SqlSubObject
    {
    }

    /// <summary>
    /// A service broker route.
    /// </summary>
    public partial class Sql2005Route : Sql2005ServerScopedObject
    {
    }

    /// <summary>
    /// A service broker message type.
    /// </summary>
    public partial class Sql2005MessageType : Sql2005ServerScopedObject
    {
    }

    /// <summary>
    /// A service broker contract.
    /// </summary>
    public partial class Sql2005Contract : Sql2005ServerScopedObject
    {
    }

    /// <summary>
    /// A message type of a contract.
    /// </summary>
    public partial class Sql2005MessageTypeInContract : SqlSubObject
    {
    }

    /// <summary>
    /// A remote service binding.
    /// </summary>
    public partial class Sql2005RemoteServiceBinding : Sql2005ServerScopedObject
    {
    }

    /// <summary>
    /// An event notification.
    /// </summary>
    public partial class Sql2005EventNotification : SqlObject
    {
    }

    /// <summary>
    /// A credential.
    /// </summary>
    public partial class Sql2005Credential : SqlObject
    {
    }

    /// <summary>
    /// A credential of SQL Server 2008 and later.
    /// </summary>
    public partial class Sql2008Credential : Sql2005Credential
    {
    }

    /// <summary>
    /// A sequence.
    /// </summary>
    public partial class Sql2012Sequence : Sql2005SchemaScopedObject
    {
    }

    /// <summary>
    /// A search property list.
    /// </summary>
    public partial class Sql2012SearchPropertyList : Sql2005ServerScopedObject
    {
    }

    /// <summary>
    /// A property of a search property list.
    /// </summary>
    public partial class Sql2012SearchProperty : SqlSubObject
    {
    }

    /// <summary>
    /// A row level security policy.
    /// </summary>
    public partial class Sql2016SecurityPolicy : Sql2005SchemaScopedObject
    {
    }

    /// <summary>
    /// A predicate of a security policy.
    /// </summary>
    public partial class Sql2016SecurityPolicyPredicate : SqlSubObject
    {
    }

    /// <summary>
    /// An external data source.
    /// </summary>
    public partial class Sql2016ExternalDataSource : SqlObject
    {
    }

    /// <summary>
    /// An external file format.
    /// </summary>
    public partial class Sql2016ExternalFileFormat : SqlObject
    {
    }

    /// <summary>
    /// An external resource pool.
    /// </summary>
    public partial class Sql2016ExternalResourcePool : SqlObject
    {
    }

    /// <summary>
    /// A database scoped credential.
    /// </summary>
    public partial class Sql2016DatabaseScopedCredential : SqlObject
    {
    }
}
