using System;
using System.Collections.Generic;
using System.Reflection;

namespace SelsaRen.Common.Scripting
{
    /// <summary>
    /// The names of the object kinds: the first name each value is declared with (used in keys)
    /// and the display name of the kind.
    /// </summary>
    internal static class SqlObjClassNames
    {
        /// <summary>
        /// Filled by the static constructor. Holds one name per value, so an alias declared with
        /// the same value as an earlier member never replaces that member's name.
        /// </summary>
        private static readonly Dictionary<SqlObjClass, string> s_keyNames = new Dictionary<SqlObjClass, string>();

        private static readonly Dictionary<SqlObjClass, string> s_displayNames = new Dictionary<SqlObjClass, string>
        {
            { SqlObjClass.Procedure, "Procedure" },
            { SqlObjClass.Type, "Type" },
            { SqlObjClass.ApplicationRole, "Application Role" },
            { SqlObjClass.FullTextCatalog, "Fulltext Catalog" },
            { SqlObjClass.XmlSchemaCollection, "XML schema collection" },
            { SqlObjClass.DdlTrigger, "DDL trigger" },
            { SqlObjClass.PartitionFunction, "Partition Function" },
            { SqlObjClass.PartitionScheme, "Partition Scheme" },
            { SqlObjClass.MessageType, "Message Type" },
            { SqlObjClass.RemoteServiceBinding, "Remote Service Binding" },
            { SqlObjClass.EventNotification, "Event Notification" },
            { SqlObjClass.FullTextStopList, "Fulltext Stoplist" },
            { SqlObjClass.SearchPropertyList, "Search Property List" },
            { SqlObjClass.ExternalDataSource, "External Data Source" },
            { SqlObjClass.ExternalFileFormat, "External File Format" },
            { SqlObjClass.SecurityPolicy, "Security Policy" },
            { SqlObjClass.DatabaseScopedCredential, "Database Scoped Credential" },
            { SqlObjClass.ExternalResourcePool, "External Resource Pool" },
            { SqlObjClass.PrimaryKey, "Primary Key" },
            { SqlObjClass.ForeignKeyConstraint, "Foreign Key" },
            { SqlObjClass.CheckConstraint, "Check Constraint" },
            { SqlObjClass.DefaultConstraint, "Default Constraint" },
            { SqlObjClass.UniqueKey, "Unique" },
            { SqlObjClass.ExtendedProperty, "Extended Property" },
            { SqlObjClass.FullTextIndex, "Fulltext Index" },
            { SqlObjClass.SQL_XML_INDEX, "Xml Index" },
        };

        static SqlObjClassNames()
        {
            // Enum members are public static fields. Each one is read here, and for each value the
            // first field met wins.
            foreach (FieldInfo f in typeof(SqlObjClass).GetFields(BindingFlags.Public | BindingFlags.Static))
            {
                SqlObjClass value = (SqlObjClass)f.GetValue(null);
                // Values declared under several names would make Add throw on the second name.
                // Skipping them keeps the first name as the key name.
                if (!s_keyNames.ContainsKey(value))
                {
                    s_keyNames.Add(value, f.Name);
                }
            }
        }

        /// <summary>
        /// The name of the kind in keys: the first name the value is declared with.
        /// </summary>
        public static string KeyName(SqlObjClass cls)
        {
            string name;
            // A value with no declared name falls back to its number, in invariant culture so keys
            // do not depend on the locale. For example, 123 gives "123".
            return s_keyNames.TryGetValue(cls, out name) ? name : ((long)cls).ToString(System.Globalization.CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// The display name of the kind.
        /// </summary>
        public static string DisplayName(SqlObjClass cls)
        {
            string name;
            // Kinds not listed in the display table are shown by their key name.
            return s_displayNames.TryGetValue(cls, out name) ? name : KeyName(cls);
        }
    }
}
