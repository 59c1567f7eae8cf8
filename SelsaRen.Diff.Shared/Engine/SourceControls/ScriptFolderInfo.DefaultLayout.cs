using System.Collections.Generic;
using SelsaRen.Common.SC;
using SelsaRen.Common.Scripting;

namespace SelsaRen.Diff.Shared.Engine.SourceControls
{
    /// <summary>
    /// The default layout of a script folder: which subfolder holds the scripts of each object
    /// class.
    /// </summary>
    public partial class ScriptFolderInfo
    {
        #region Default layout
        /// <summary>
        /// The subfolder name for each object class. Renaming an entry changes the folder that
        /// holds that class's scripts in a script folder with the default layout. A class that is
        /// not listed here gets no entry in the default map.
        /// </summary>
        private static readonly KeyValuePair<SqlObjClass, string>[] s_defaultFolders =
        {
            new KeyValuePair<SqlObjClass, string>(SqlObjClass.Table, "Tables"),
            new KeyValuePair<SqlObjClass, string>(SqlObjClass.View, "Views"),
            new KeyValuePair<SqlObjClass, string>(SqlObjClass.Procedure, "Stored Procedures"),
            new KeyValuePair<SqlObjClass, string>(SqlObjClass.Function, "Functions"),
            new KeyValuePair<SqlObjClass, string>(SqlObjClass.Trigger, "Triggers"),
            new KeyValuePair<SqlObjClass, string>(SqlObjClass.Default, "Defaults"),
            new KeyValuePair<SqlObjClass, string>(SqlObjClass.Rule, "Rules"),
            new KeyValuePair<SqlObjClass, string>(SqlObjClass.Type, "Types"),
            new KeyValuePair<SqlObjClass, string>(SqlObjClass.User, "Users"),
            new KeyValuePair<SqlObjClass, string>(SqlObjClass.Role, "Roles"),
            new KeyValuePair<SqlObjClass, string>(SqlObjClass.ApplicationRole, "Application Roles"),
            new KeyValuePair<SqlObjClass, string>(SqlObjClass.Schema, "Schemas"),
            new KeyValuePair<SqlObjClass, string>(SqlObjClass.Assembly, "Assemblies"),
            new KeyValuePair<SqlObjClass, string>(SqlObjClass.XmlSchemaCollection, "XML Schema Collections"),
            new KeyValuePair<SqlObjClass, string>(SqlObjClass.Synonym, "Synonyms"),
            new KeyValuePair<SqlObjClass, string>(SqlObjClass.PartitionFunction, "Partition Functions"),
            new KeyValuePair<SqlObjClass, string>(SqlObjClass.PartitionScheme, "Partition Schemes"),
            new KeyValuePair<SqlObjClass, string>(SqlObjClass.DdlTrigger, "Database Triggers"),
            new KeyValuePair<SqlObjClass, string>(SqlObjClass.FullTextCatalog, "Full Text Catalogs"),
            new KeyValuePair<SqlObjClass, string>(SqlObjClass.MessageType, "Message Types"),
            new KeyValuePair<SqlObjClass, string>(SqlObjClass.Contract, "Contracts"),
            new KeyValuePair<SqlObjClass, string>(SqlObjClass.Queue, "Queues"),
            new KeyValuePair<SqlObjClass, string>(SqlObjClass.Service, "Services"),
            new KeyValuePair<SqlObjClass, string>(SqlObjClass.Route, "Routes"),
            new KeyValuePair<SqlObjClass, string>(SqlObjClass.RemoteServiceBinding, "Remote Service Bindings"),
            new KeyValuePair<SqlObjClass, string>(SqlObjClass.EventNotification, "Event Notifications"),
            new KeyValuePair<SqlObjClass, string>(SqlObjClass.Credential, "Credentials"),
            new KeyValuePair<SqlObjClass, string>(SqlObjClass.Certificate, "Certificates"),
            new KeyValuePair<SqlObjClass, string>(SqlObjClass.SymmetricKey, "Symmetric Keys"),
            new KeyValuePair<SqlObjClass, string>(SqlObjClass.AsymmetricKey, "Asymmetric Keys"),
            new KeyValuePair<SqlObjClass, string>(SqlObjClass.FullTextStopList, "Full Text Stop Lists"),
            new KeyValuePair<SqlObjClass, string>(SqlObjClass.Sequence, "Sequences"),
            new KeyValuePair<SqlObjClass, string>(SqlObjClass.SearchPropertyList, "Search Property Lists"),
            new KeyValuePair<SqlObjClass, string>(SqlObjClass.SecurityPolicy, "Security Policies"),
            new KeyValuePair<SqlObjClass, string>(SqlObjClass.ExternalDataSource, "External Data Sources"),
            new KeyValuePair<SqlObjClass, string>(SqlObjClass.ExternalFileFormat, "External File Formats"),
            new KeyValuePair<SqlObjClass, string>(SqlObjClass.DatabaseScopedCredential, "Database Scoped Credentials"),
            new KeyValuePair<SqlObjClass, string>(SqlObjClass.ExternalResourcePool, "External Resource Pools"),
        };

        /// <summary>
        /// Creates the default map of object classes to script files: each class in its own
        /// subfolder, one .sql file per object.
        /// </summary>
        public static DbTypeToFileNameMap CreateDbTypeToFileNameMap()
        {
            // A new map is built on every call, so a caller can change the map it gets back
            // without affecting other callers or this table.
            DbTypeToFileNameMap map = new DbTypeToFileNameMap();
            foreach (KeyValuePair<SqlObjClass, string> entry in s_defaultFolders)
            {
                // Entries are added in the table's order, one item per object class.
                map.Add(new DbTypeToFileNameMapItem(entry.Key, entry.Value));
            }
            return map;
        }
        #endregion
    }
}
