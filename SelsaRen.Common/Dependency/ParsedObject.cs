using System.Collections;
using System.Collections.Generic;
using SelsaRen.Common.Scripting;

namespace SelsaRen.Common.Dependency
{
    /// <summary>
    /// An object another object depends on: its name, schema and kind, and the catalog's object
    /// when the name was found there.
    /// </summary>
    public class Dependency
    {
        /// <summary>The name.</summary>
        public string ObjectName { get; set; }
        /// <summary>The schema, or null when the reference has none.</summary>
        public string SchemaName { get; set; }
        /// <summary>The kind.</summary>
        public ItemClass ObjectType { get; set; }
        /// <summary>True for objects of sys and (when the parser says so) INFORMATION_SCHEMA.</summary>
        public bool IsSystemObject { get; set; }
        /// <summary>The catalog's object, or null.</summary>
        public ISqlObject ScripterSqlObject { get; set; }

        /// <summary>schema.name.</summary>
        public override string ToString()
        {
            return string.IsNullOrEmpty(SchemaName) ? ObjectName : SchemaName + "." + ObjectName;
        }
    }

    /// <summary>
    /// A reference by name, found in a script.
    /// </summary>
    public class ObjectRef : Dependency
    {
    }

    /// <summary>
    /// The dependencies of an object.
    /// </summary>
    public class DependencyArray : IEnumerable<Dependency>
    {
        private readonly List<Dependency> m_items = new List<Dependency>();

        /// <summary>The number of dependencies.</summary>
        public int Count
        {
            get { return m_items.Count; }
        }

        /// <summary>The dependency at the position.</summary>
        public Dependency this[int index]
        {
            get { return m_items[index]; }
        }

        /// <summary>Adds a dependency.</summary>
        public void Add(Dependency dependency)
        {
            m_items.Add(dependency);
        }

        /// <summary>Removes a dependency.</summary>
        public bool Remove(Dependency dependency)
        {
            return m_items.Remove(dependency);
        }

        /// <summary>Enumerates the dependencies.</summary>
        public IEnumerator<Dependency> GetEnumerator()
        {
            return m_items.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return m_items.GetEnumerator();
        }
    }

    /// <summary>
    /// An object a parsed script creates, with what it depends on.
    /// </summary>
    public class ParsedObject
    {
        /// <summary>The name.</summary>
        public string ObjectName { get; set; }
        /// <summary>The schema.</summary>
        public string SchemaName { get; set; }
        /// <summary>The kind.</summary>
        public ItemClass ObjectType { get; set; }
        /// <summary>The catalog's object the script was written from, or null.</summary>
        public ISqlObject ScripterSqlObject { get; set; }
        /// <summary>The objects this one depends on.</summary>
        public DependencyArray Dependencies { get; } = new DependencyArray();
    }
}
