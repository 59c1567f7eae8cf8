/*
 * Supplies image identifiers and tooltip text for the comparison grids. A static constructor
 * builds two lookup tables once: one maps object classes and sub-object names to type icons, the
 * other maps difference codes to status icons. GetTypeIcon and GetDiffIcon read these tables and
 * turn hits into int indexes. Data source types are mapped by switch statements instead, in
 * several variants that differ in return type and in what they give for an unmapped type. The
 * tooltip methods build multi-line descriptions of snapshot and backup sources from a metadata
 * catalog.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text;
using SelsaRen.Diff.Shared.Engine.Db.CatalogObjects;
using SelsaRen.Diff.Shared.Engine.Db;
using SelsaRen.Diff.Shared.Engine;
using SelsaRen.Common.Scripting;


namespace SelsaRen.Diff.Shared.UI
{

    /// <summary>
    /// Source for GUI grids
    /// </summary>
    public static class GridSource
    {
        #region Static fields and constructor

        /// <summary>
        /// Holds two kinds of keys side by side: boxed SqlObjClass values for top-level objects and
        /// strings for sub-objects. A boxed enum never equals a string, so the two key sets cannot
        /// collide even where the text matches an enum name.
        /// </summary>
        private static readonly Hashtable gridIcons;
        /// <summary>
        /// Keys are DiffCodes values cast to int. A lookup with a boxed DiffCodes key would not
        /// match an int key, so every read must apply the same cast.
        /// </summary>
        private static readonly Hashtable diffIcons;
        private static readonly List<CatalogObject> s_lstCompared;

        /// <summary>
        /// Writes into both tables, so it may run only after the static constructor has allocated
        /// them. Several entries share one image: Role and ApplicationRole, Index and Xml Index,
        /// Foreign Key and Reference. SqlObjClass.ExtendedProperty and the string "Extended
        /// Property" both map to EXTENDED_PROPERTY, so either key finds it.
        /// </summary>
        private static void InitHashIcons()
        {
            gridIcons[SqlObjClass.Default] = ImageHelper.Png16.OBJECT_DEFAULT;
            gridIcons[SqlObjClass.Procedure] = ImageHelper.Png16.OBJECT_PROCEDURE;
            gridIcons[SqlObjClass.Role] = ImageHelper.Png16.OBJECT_ROLE;
            gridIcons[SqlObjClass.ApplicationRole] = ImageHelper.Png16.OBJECT_ROLE;
            gridIcons[SqlObjClass.Rule] = ImageHelper.Png16.OBJECT_RULE;
            gridIcons[SqlObjClass.Table] = ImageHelper.Png16.OBJECT_TABLE;
            gridIcons[SqlObjClass.User] = ImageHelper.Png16.OBJECT_USER;
            gridIcons[SqlObjClass.Type] = ImageHelper.Png16.OBJECT_DATATYPE;
            gridIcons[SqlObjClass.AggregateFunction] = ImageHelper.Png16.OBJECT_FUNCTION;
            gridIcons[SqlObjClass.View] = ImageHelper.Png16.OBJECT_VIEW;
            gridIcons[SqlObjClass.Assembly] = ImageHelper.Png16.OBJECT_ASSEMBLY;
            gridIcons[SqlObjClass.ContractType] = ImageHelper.Png16.OBJECT_CONTRACT;
            gridIcons[SqlObjClass.Credential] = ImageHelper.Png16.OBJECT_CREDENTIAL;
            gridIcons[SqlObjClass.DatabaseDdlTrigger] = ImageHelper.Png16.OBJECT_DDL_TRIGGER;
            gridIcons[SqlObjClass.EventNotification] = ImageHelper.Png16.OBJECT_EVENT_NOTIFY;
            gridIcons[SqlObjClass.ExternalDataSource] = ImageHelper.Png16.OBJECT_EXTERNAL_DATA_SOURCE;
            gridIcons[SqlObjClass.ExternalFileFormat] = ImageHelper.Png16.OBJECT_EXTERNAL_FILE_FORMAT;
            gridIcons[SqlObjClass.FullTextCatalog] = ImageHelper.Png16.OBJECT_FULLTEXT_CATALOG;
            gridIcons[SqlObjClass.MessageType] = ImageHelper.Png16.OBJECT_MESSAGE_TYPE;
            gridIcons[SqlObjClass.Queue] = ImageHelper.Png16.OBJECT_QUEUE;
            gridIcons[SqlObjClass.PartitionFunction] = ImageHelper.Png16.OBJECT_PARTITION_FUNCTION;
            gridIcons[SqlObjClass.PartitionScheme] = ImageHelper.Png16.OBJECT_PARTITION_SCHEME;
            gridIcons[SqlObjClass.RemoteServiceBinding] = ImageHelper.Png16.OBJECT_REMOTE_SERVICE_BINDING;
            gridIcons[SqlObjClass.Route] = ImageHelper.Png16.OBJECT_ROUTE;
            gridIcons[SqlObjClass.Schema] = ImageHelper.Png16.OBJECT_SCHEMA;
            gridIcons[SqlObjClass.Service] = ImageHelper.Png16.OBJECT_SERVICE;
            gridIcons[SqlObjClass.Synonym] = ImageHelper.Png16.OBJECT_SYNONYM;
            gridIcons[SqlObjClass.Trigger] = ImageHelper.Png16.OBJECT_TRIGGER;
            gridIcons[SqlObjClass.XmlSchemaCollection] = ImageHelper.Png16.OBJECT_XML_SCHEMA_COLLECTION;
            gridIcons[SqlObjClass.FullTextStopList] = ImageHelper.Png16.OBJECT_FULLTEXT_STOPLIST;
            gridIcons[SqlObjClass.ExtendedProperty] = ImageHelper.Png16.EXTENDED_PROPERTY;
            // String keys match by exact, case-sensitive equality: "Column" finds COLUMN, but
            // "column" finds nothing.
            gridIcons["Extended Property"] = ImageHelper.Png16.EXTENDED_PROPERTY;
            gridIcons["Foreign Key"] = ImageHelper.Png16.FOREIGN_KEY;
            gridIcons["Primary Key"] = ImageHelper.Png16.PRIMARY_KEY;
            gridIcons["Column"] = ImageHelper.Png16.COLUMN;
            gridIcons["Reference"] = ImageHelper.Png16.FOREIGN_KEY;
            gridIcons["Check Constraint"] = ImageHelper.Png16.CHECK;
            gridIcons["Default Constraint"] = ImageHelper.Png16.DEFAULTS;
            gridIcons["Index"] = ImageHelper.Png16.INDEX;
            gridIcons["Xml Index"] = ImageHelper.Png16.INDEX;
            gridIcons["Unique"] = ImageHelper.Png16.UNIQUE;
            gridIcons["Permission"] = ImageHelper.Png16.PERMISSION;
            gridIcons["Statistics"] = ImageHelper.Png16.STATISTICS;
            gridIcons["Bound Default"] = ImageHelper.Png16.OBJECT_DEFAULT;
            gridIcons["Bound Rule"] = ImageHelper.Png16.OBJECT_RULE;
            gridIcons[SqlObjClass.SearchPropertyList] = ImageHelper.Png16.OBJECT_SEARCH_PROPERTY_LIST;
            gridIcons[SqlObjClass.Sequence] = ImageHelper.Png16.OBJECT_SEQUENCE;

            // Cast to int here to match the cast in GetDiffIcon.
            diffIcons[((int)DiffCodes.NotEqual)] = ImageHelper.Png16.DIFF_NO_EQUAL;
            diffIcons[((int)DiffCodes.InMasterOnly)] = ImageHelper.Png16.PLUS_GREEN;
            diffIcons[((int)DiffCodes.InTargetOnly)] = ImageHelper.Png16.QUESTION;
            diffIcons[((int)DiffCodes.Equal)] = ImageHelper.Png16.DIFF_EQUAL;
        }

        /// <summary>
        /// The tables are allocated before InitHashIcons runs, because writing into a null table
        /// would throw NullReferenceException. The runtime runs this constructor once, before any
        /// member is first used.
        /// </summary>
        static GridSource()
        {
            gridIcons = new Hashtable();
            diffIcons = new Hashtable();
            s_lstCompared = new List<CatalogObject>();
            InitHashIcons();
        }
        #endregion

        #region Public methods

        /// <summary>
        /// Returns icon for each ObjectClass in grid
        /// </summary>
        /// <param name="ObjClass">Type object class</param>
        /// <returns>Type image</returns>
        public static int GetTypeIcon(SqlObjClass ObjClass)
        {
            // A hit is unboxed as ImageHelper.Png16 and then converted to int. A miss gives -1
            // rather than CHECK_UNDEFINED, so callers must treat -1 as "no image".
            object o = gridIcons[ObjClass];
            return o != null ? (int)(ImageHelper.Png16)o : -1;            
        }

        /// <summary>
        /// Returns icon for each sub object in grid
        /// </summary>
        /// <param name="SubObjectClassName">Type object class</param>
        /// <returns>Type image</returns>
        public static int GetTypeIcon(string SubObjectClassName)
        {
            // Only the string keys can match here. "Trigger" gives -1 because Trigger is
            // registered only as a SqlObjClass key, while "Index" and "Xml Index" both give
            // (int)INDEX. Any missing name, including one that differs only in case, gives -1.
            object o = gridIcons[SubObjectClassName];
            return o != null && !(o is int) ? (int)(ImageHelper.Png16)o : -1;            
        }

        /// <summary>
        /// Returns icon for each difference in grid
        /// </summary>
        /// <param name="diffType">Difference</param>
        /// <returns>Diff image</returns>
        public static int GetDiffIcon(DiffCodes diffType)
        {
            // Unlike the type lookups, a miss here gives the CHECK_UNDEFINED index instead of -1,
            // so an unmapped code still draws an image. InMasterOnly gives PLUS_GREEN and
            // InTargetOnly gives QUESTION.
            object o = diffIcons[((int)diffType)];
            return o != null ? (int)(ImageHelper.Png16)o : (int)ImageHelper.Png16.CHECK_UNDEFINED;            
        }
        
        /// <summary>
        /// Get data source type Icon
        /// </summary>
        /// <param name="dsType">Data source type</param>
        /// <returns>Data source type Icon image</returns>
        public static Image GetDataSourceTypeImage(DiffDataSourceType dsType)
        {
            // Goes through GetDataSourceTypeImageIndex, so an unmapped type yields the
            // CHECK_UNDEFINED image, whereas GetDataSourceImage yields null for the same input.
            return ImageHelper.Instance[GetDataSourceTypeImageIndex(dsType)];
        }

        /// <summary>
        /// Get data source Image index
        /// </summary>
        /// <param name="dsType">Data source type</param>
        /// <returns>Data source Image index</returns>
        public static int GetDataSourceImageIndex(DiffDataSourceType dsType)
        {
            // Uses the same mapping as GetDataSourceTypeImageIndex but returns an int, with -1 for
            // unmapped types instead of CHECK_UNDEFINED.
            switch (dsType)
            {
                case DiffDataSourceType.ScriptFolder: return (int)ImageHelper.Png16.FOLDER_CLOSED;
                case DiffDataSourceType.SourceControl: return (int)ImageHelper.Png16.DATABASE_SC;
                case DiffDataSourceType.Snapshot: return (int)ImageHelper.Png16.DATABASE_SNAPSHOT;
                case DiffDataSourceType.Backup: return (int)ImageHelper.Png16.DATABASE_BACKUP;
                case DiffDataSourceType.Database: return (int)ImageHelper.Png16.DATABASE;
                default: return -1;
            }
        }

        /// <summary>
        /// Get data source Image
        /// </summary>
        /// <param name="dsType">Data source type</param>
        /// <returns>Data source Image index</returns>
        public static Image GetDataSourceImage(DiffDataSourceType dsType)
        {
            // Unmapped types fall out of the switch and return null, so callers must check the
            // result before drawing it.
            switch (dsType)
            {
                case DiffDataSourceType.ScriptFolder: return ImageHelper.Instance[ImageHelper.Png16.FOLDER_CLOSED];
                case DiffDataSourceType.SourceControl: return ImageHelper.Instance[ImageHelper.Png16.DATABASE_SC];
                case DiffDataSourceType.Snapshot: return ImageHelper.Instance[ImageHelper.Png16.DATABASE_SNAPSHOT];
                case DiffDataSourceType.Backup: return ImageHelper.Instance[ImageHelper.Png16.DATABASE_BACKUP];
                case DiffDataSourceType.Database: return ImageHelper.Instance[ImageHelper.Png16.DATABASE];
            }
            return null;
        }

        /// <summary>
        /// Get small Image index in ImageHelper
        /// </summary>
        /// <param name="dsType">Data source type</param>
        /// <returns>Image index in ImageHelper</returns>
        public static ImageHelper.Png16 GetDataSourceTypeImageIndex(DiffDataSourceType dsType)
        {
            switch (dsType)
            {
                case DiffDataSourceType.ScriptFolder: return ImageHelper.Png16.FOLDER_CLOSED;
                case DiffDataSourceType.SourceControl: return ImageHelper.Png16.DATABASE_SC;
                case DiffDataSourceType.Snapshot: return ImageHelper.Png16.DATABASE_SNAPSHOT;
                case DiffDataSourceType.Backup: return ImageHelper.Png16.DATABASE_BACKUP;
                case DiffDataSourceType.Database: return ImageHelper.Png16.DATABASE;
            }
            return ImageHelper.Png16.CHECK_UNDEFINED;
        }

        /// <summary>
        /// Get large Image index in ImageHelper
        /// </summary>
        /// <param name="dsType">Data source type</param>
        /// <returns>Image index in ImageHelper</returns>
        public static ImageHelper.Png32 GetDataSourceTypeLargeImageIndex(DiffDataSourceType dsType)
        {
            // Large-image counterpart of the 16-pixel mapping, where the folder member is named
            // FOLDER_CLOSE. Unmapped types fall back to the plain DATABASE image rather than an
            // undefined marker.
            switch (dsType)
            {
                case DiffDataSourceType.ScriptFolder: return ImageHelper.Png32.FOLDER_CLOSE;
                case DiffDataSourceType.SourceControl: return ImageHelper.Png32.DATABASE_SC;
                case DiffDataSourceType.Snapshot: return ImageHelper.Png32.DATABASE_SNAPSHOT;
                case DiffDataSourceType.Backup: return ImageHelper.Png32.DATABASE_BACKUP;
                case DiffDataSourceType.Database: return ImageHelper.Png32.DATABASE;
            }
            return ImageHelper.Png32.DATABASE;
        }
        #endregion

        #region Properties
        /// <summary>
        /// Returns database objects pair array which are
        /// compared in one diff grid
        /// </summary>
        public static CatalogObject[] Compared
        {
            get
            {           
                // ToArray returns a new array on each call, so callers can change or keep it
                // without affecting the list.
                return s_lstCompared.ToArray();
            }
        }             
        #endregion

        internal static string DisplayDatabaseName(DatabaseMetadataCatalog dmc)
        {
            // A null catalog gives an empty string. Otherwise the name and DbVersion are formatted
            // with the invariant culture; a name of Sales with version 12 gives "Sales (12)".
            if (dmc == null)
                return string.Empty;
            else
                return string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0} ({1})", dmc.DatabaseInfo.DatabaseName, dmc.DbVersion);
        }

        internal static string GetToolTipForDatasource(DatabaseMetadataCatalog dmc)
        {
            // Passes true, so the "Snapshot of " or "Backup of " prefix is included.
            return GetToolTipForDatasource(dmc, true);
        }

        internal static string GetToolTipForDatasource(DatabaseMetadataCatalog dmc, bool includeDataSourceType)
        {
            StringBuilder sb = new StringBuilder();          

                // dmc and its DatabaseInfo are read directly and must be non-null, unlike the
                // null-tolerant DisplayDatabaseName. Database, and any type without a case such as
                // ScriptFolder or SourceControl, leave the builder empty and yield an empty
                // string.
                switch (dmc.DatabaseInfo.DiffSourceType)
                {
                    case DiffDataSourceType.Database:
                        break;
                    case DiffDataSourceType.Snapshot:
                        {
                            // With the prefix, the result reads "Snapshot of Database: Sales
                            // (12)", then a line break, then "File: " and the snapshot path
                            // followed by another line break.
                            if (includeDataSourceType)
                                sb.Append("Snapshot of ");

                            sb.Append("Database: ");
                            sb.AppendLine(GridSource.DisplayDatabaseName(dmc));
                            sb.Append("File: ");
                            sb.AppendLine(dmc.DatabaseInfo.SnapshotFilename);
                        }
                        break;
                    case DiffDataSourceType.Backup:
                        {
                            if (includeDataSourceType)
                                sb.Append("Backup of ");

                            sb.Append("Database: ");
                            sb.AppendLine(GridSource.DisplayDatabaseName(dmc));
                            // With no file array, the tooltip ends after the database line.
                            if (dmc.DatabaseInfo.BackupFiles != null)
                            {
                                sb.Append("File");
                                // With more than one file, "Files:" ends its line and each name
                                // follows on its own line. With one file, "File: " stays on the
                                // same line as that name. An empty array leaves "File: " with
                                // nothing after it.
                                if (dmc.DatabaseInfo.BackupFiles.Length > 1)
                                    sb.AppendLine("s:");
                                else
                                    sb.Append(": ");

                                int count = 0;
                                foreach (string name in dmc.DatabaseInfo.BackupFiles)
                                {
                                    // The check runs before each name is added, so at most ten
                                    // names appear and "..." is added only when an eleventh
                                    // exists. With 12 files, the output lists files 1 to 10 and
                                    // then "..."; with exactly 10, no ellipsis is added.
                                    if (count >= 10)
                                    {
                                        sb.AppendLine("...");
                                        break;
                                    }

                                    sb.AppendLine(name);
                                    count++;
                                }
                            }
                        }
                        break;
                }
            

            return sb.ToString();
        }
    }
}
