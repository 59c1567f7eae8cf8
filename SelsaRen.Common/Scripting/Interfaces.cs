using System.Collections;
using System.IO;

namespace SelsaRen.Common.Scripting
{
    public partial interface ISqlObject
    {
        /// <summary>The key the object is found by in its collection ("Class.owner.name").</summary>
        string Key { get; }
        /// <summary>The object's name.</summary>
        string Name { get; set; }
        /// <summary>The owner (schema) of the object; empty for objects without one.</summary>
        string Owner { get; set; }
        /// <summary>The owner used in scripts when owners are mapped.</summary>
        string MappedOwner { get; set; }
        /// <summary>The quoted, owner-qualified name used in scripts.</summary>
        string QualifiedName { get; }
        /// <summary>The kind of the object.</summary>
        SqlObjClass ObjectClass { get; }
        /// <summary>The display name of the kind ("Table", "View" ...).</summary>
        string ObjectClassName { get; }
        /// <summary>The format provider scripts are written with.</summary>
        IScriptFormatProvider Formater { get; set; }
        /// <summary>True for objects SQL Server itself ships.</summary>
        bool IsSystemObject { get; set; }
        /// <summary>The object's position in the script order.</summary>
        long Order { get; set; }
        /// <summary>Writes "IF EXISTS (...)" before a DROP, when the options ask for the check.</summary>
        void ScriptCheckBeforeDrop(StreamWriter script);
        /// <summary>Writes the CREATE script.</summary>
        bool ScriptCreate(StreamWriter script);
        /// <summary>Returns the CREATE script.</summary>
        bool ScriptCreate(out string script);
        /// <summary>Writes the DROP script.</summary>
        bool ScriptDrop(StreamWriter script);
        /// <summary>Returns the DROP script.</summary>
        bool ScriptDrop(out string script);
    }

    public partial interface ISqlSubObject
    {
        /// <summary>The object that holds this one.</summary>
        ISqlObject Parent { get; set; }
    }

    public partial interface ISqlCommentedObject
    {
        /// <summary>True when the definition is encrypted.</summary>
        bool IsEncripted { get; set; }
    }

    public partial interface ISql2005SchemaScopedObject
    {
        /// <summary>The schema object, when known.</summary>
        Sql2005Schema Schema { get; set; }
        /// <summary>The schema's name.</summary>
        string SchemaName { get; }
        /// <summary>The schema's id.</summary>
        int SchemaId { get; set; }
        /// <summary>The principal that owns the object, when it is not the schema owner.</summary>
        ISqlObject OwningPrincipal { get; set; }
        /// <summary>The owning principal's name.</summary>
        string OwningPrincipalName { get; set; }
        /// <summary>Writes ALTER AUTHORIZATION when the owner differs from the other object's.</summary>
        bool AlterAuthorization(object other, StreamWriter script);
    }

    public partial interface ISql2005ServerScopedObject
    {
        /// <summary>The principal that owns the object.</summary>
        ISqlObject OwningPrincipal { get; set; }
    }

    public partial interface ISql2005Schema
    {
    }

    public partial interface ISql2005ModuleObject
    {
        /// <summary>True when the module is created WITH SCHEMABINDING.</summary>
        bool IsSchemaBound { get; set; }
    }

    public partial interface ISql2005IndexedConstraint
    {
        /// <summary>The INCLUDE columns.</summary>
        ColumnsCollection IncludedColumns { get; }
    }

    public partial interface ISqlIndexColumn
    {
        /// <summary>True for a DESC column.</summary>
        bool IsDescending { get; set; }
    }

    public partial interface IIndexedObject
    {
        /// <summary>The indexes.</summary>
        ColumnsCollection Indexes { get; }
    }

    public partial interface ITabledObject
    {
        /// <summary>The columns.</summary>
        ColumnsCollection Columns { get; }
    }

    public partial interface IObjectsCollection
    {
    }

    /// <summary>
    /// The summaries of a synchronization script, collected while it is written.
    /// </summary>
    public interface ISummaryCollection : IEnumerable
    {
        /// <summary>Adds the summary of an action on a top object.</summary>
        void Add(string summary, ScriptActionType action, SqlObject topObject);
        /// <summary>Adds the summary of an action on a sub-object.</summary>
        void Add(string summary, ScriptActionType action, SqlSubObject subObject);
        /// <summary>The number of summaries.</summary>
        int Count { get; }
        /// <summary>Removes every summary.</summary>
        void Clear();
    }
}
