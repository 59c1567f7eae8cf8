/*
 * Maps SQL catalog object kinds, sub-object category names, diff outcomes and data source kinds to
 * icon values from ImageHelper, and builds display names and tooltips for compared databases.
 * GridSource fills two static hashtables once in its static constructor, so every lookup reads
 * tables that are already filled. A lookup that misses returns -1, a fixed fallback index, an
 * undefined-marker icon or null, depending on the method. DiffGridHelper keeps its own
 * switch-based mapping from object class to Png16 value, plus nested types for grid code. The
 * tooltip text is composed from a DatabaseMetadataCatalog's DatabaseInfo, and its layout depends
 * on the source kind.
 */
using SelsaRen.Common.Scripting;
using SelsaRen.Diff.Engine.Db.CatalogObjects;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Editors;
using System;
using System.Collections;
using System.Globalization;

namespace SelsaRen.Diff.UI
{
    #region DiffGridHelper

    /// <summary>
    /// Groups column-name constants, two hashtables and a switch-based icon mapping; it is
    /// non-static, so each instance gets its own pair of tables.
    /// </summary>
    internal class DiffGridHelper
    {
        private const string COLUMN_TYPE = "Type"; 
        private const string COLUMN_NAME = "Name";
        /// <summary>
        /// Internal, unlike the two private names above, so other classes in the assembly can refer
        /// to this column name.
        /// </summary>
        internal const string COLUMN_CHECKED = "Checked";
        /// <summary>
        /// The 1000 is only an initial capacity hint; a Hashtable still grows past it.
        /// </summary>
        private readonly Hashtable selectedList = new Hashtable(1000);
        private readonly Hashtable checkedList = new Hashtable(1000);

        /// <summary>
        /// Forwards to the two-name overload, passing string.Empty as the second column name.
        /// </summary>
        public void SaveChecked(string columnName)
        {
            SaveChecked(columnName, string.Empty);
        }

        public void SaveChecked(string columnName1, string columnName2)
        {
        }

        #region Nested Types

        /// <summary>
        /// Each of the three constructors sets a different group of fields. Only the (value, text,
        /// imageIndex) constructor fills what Value, Text and ImageIndex return, so an item built
        /// by either of the other two reports null, null and 0 through those properties.
        /// </summary>
        public class ValueItem
        {
            /// <summary>
            /// These three readonly fields can be assigned only in a constructor; the third
            /// constructor is the one that sets them.
            /// </summary>
            private readonly int ii;
            private readonly object val;
            private readonly string txt;
            private SqlObjClass sqlObjClass;
            private string tp;
            private DiffCode d;
            private string v;

            public ValueItem(SqlObjClass sqlObjClass, string tp)
            {
                this.sqlObjClass = sqlObjClass;
                this.tp = tp;
            }

            public ValueItem(DiffCode d, string v)
            {
                this.d = d;
                this.v = v;
            }
            
            public ValueItem(object value, string text, int imageIndex)
            {
                val = value;
                txt = text;
                ii = imageIndex;
            }

            public object Value { get { return val; } }
            public string Text { get { return txt; } }
            public int ImageIndex { get { return ii; } }
        }

        public delegate void EnableRowFormatting(bool enable);

        #endregion

        /// <summary>
        /// Returns the Png16 enum value itself, not an int index. Classes with no case fall through
        /// to CHECK_UNDEFINED. For example, DbDatabaseRole and DbExtendedProperty get
        /// CHECK_UNDEFINED here, while GridSource's table maps them to OBJECT_ROLE and
        /// EXTENDED_PROPERTY.
        /// </summary>
        internal static ImageHelper.Png16 GetImageIndex(SqlObjClass objType)
        {
            switch (objType)
            {
                case SqlObjClass.DbAssembly:
                    return ImageHelper.Png16.OBJECT_ASSEMBLY;
                case SqlObjClass.DbContract:
                    return ImageHelper.Png16.OBJECT_CONTRACT;
                case SqlObjClass.DbCredential:
                    return ImageHelper.Png16.OBJECT_CREDENTIAL;
                case SqlObjClass.DbUserDefinedDataType:
                    return ImageHelper.Png16.OBJECT_DATATYPE;
                case SqlObjClass.DbDdlTrigger:
                    return ImageHelper.Png16.OBJECT_DDL_TRIGGER;
                case SqlObjClass.DbDefault:
                    return ImageHelper.Png16.OBJECT_DEFAULT;
                case SqlObjClass.DbEventNotification:
                    return ImageHelper.Png16.OBJECT_EVENT_NOTIFY;
                case SqlObjClass.DbFullTextCatalog:
                    return ImageHelper.Png16.OBJECT_FULLTEXT_CATALOG;
                case SqlObjClass.DbUserDefinedFunction:
                    return ImageHelper.Png16.OBJECT_FUNCTION;
                case SqlObjClass.DbMessageType:
                    return ImageHelper.Png16.OBJECT_MESSAGE_TYPE;
                case SqlObjClass.DbPartitionFunction:
                    return ImageHelper.Png16.OBJECT_PARTITION_FUNCTION;
                case SqlObjClass.DbPartitionScheme:
                    return ImageHelper.Png16.OBJECT_PARTITION_SCHEME;
                case SqlObjClass.DbStoredProcedure:
                    return ImageHelper.Png16.OBJECT_PROCEDURE;
                case SqlObjClass.DbQueue:
                    return ImageHelper.Png16.OBJECT_QUEUE;
                case SqlObjClass.DbRemoteServiceBinding:
                    return ImageHelper.Png16.OBJECT_REMOTE_SERVICE_BINDING;
                case SqlObjClass.DbRole:
                    return ImageHelper.Png16.OBJECT_ROLE;
                case SqlObjClass.DbRoute:
                    return ImageHelper.Png16.OBJECT_ROUTE;
                case SqlObjClass.DbRule:
                    return ImageHelper.Png16.OBJECT_RULE;
                case SqlObjClass.DbSchema:
                    return ImageHelper.Png16.OBJECT_SCHEMA;
                case SqlObjClass.DbService:
                    return ImageHelper.Png16.OBJECT_SERVICE;
                case SqlObjClass.DbSynonym:
                    return ImageHelper.Png16.OBJECT_SYNONYM;
                case SqlObjClass.DbTable:
                    return ImageHelper.Png16.OBJECT_TABLE;
                case SqlObjClass.DbTrigger:
                    return ImageHelper.Png16.OBJECT_TRIGGER;
                case SqlObjClass.DbUser:
                    return ImageHelper.Png16.OBJECT_USER;
                case SqlObjClass.DbView:
                    return ImageHelper.Png16.OBJECT_VIEW;
                case SqlObjClass.DbXmlSchemaCollection:
                    return ImageHelper.Png16.OBJECT_XML_SCHEMA_COLLECTION;
                case SqlObjClass.DbFullTextStopList:
                    return ImageHelper.Png16.OBJECT_FULLTEXT_STOPLIST;
                case SqlObjClass.DbSearchPropertyList:
                    return ImageHelper.Png16.OBJECT_SEARCH_PROPERTY_LIST;
                case SqlObjClass.DbSequence:
                    return ImageHelper.Png16.OBJECT_SEQUENCE;
                case SqlObjClass.DbExternalDataSource:
                    return ImageHelper.Png16.OBJECT_EXTERNAL_DATA_SOURCE;
                case SqlObjClass.DbExternalFileFormat:
                    return ImageHelper.Png16.OBJECT_EXTERNAL_FILE_FORMAT;
            }
            // Reached for every SqlObjClass value not listed in the switch.
            return ImageHelper.Png16.CHECK_UNDEFINED;
        }
    }

    #endregion

    #region GridSource

    public static class GridSource
    {
        #region Variables

        /// <summary>
        /// Holds two kinds of key: SqlObjClass enum values for catalog objects and strings for
        /// sub-object categories. Hashtable compares keys with Equals, so an enum key and a string
        /// key never match each other. Every value is a boxed Png16.
        /// </summary>
        private static readonly Hashtable gridIcons = new Hashtable();
        /// <summary>
        /// Keyed by boxed int codes rather than DiffCodes values. A boxed DiffCodes would not equal
        /// a boxed int, so callers must cast to int before the lookup, as GetDiffIcon does.
        /// </summary>
        private static readonly Hashtable diffIcons = new Hashtable();

        #endregion

        #region Properties

        /// <summary>
        /// List.ToArray copies the list, so each call returns a new snapshot array, and writing
        /// into that array does not change the shared list.
        /// </summary>
        public static CatalogObject[] Compared
        {
            get
            {
                return s_lstCompared.ToArray();
            }
        }

        /// <summary>
        /// A single static list shared by every caller of GridSource in the process.
        /// </summary>
        static readonly System.Collections.Generic.List<CatalogObject> s_lstCompared = new System.Collections.Generic.List<CatalogObject>();

        #endregion

        #region Methods

        /// <summary>
        /// Init hash with index for icons
        /// </summary>
        private static void InitHashIcons()
        {
            // Runs only from the static constructor. Indexer assignment overwrites, so a key set
            // twice keeps its last value. DbRole and DbDatabaseRole both map to OBJECT_ROLE.
            gridIcons[SqlObjClass.DbDefault] = ImageHelper.Png16.OBJECT_DEFAULT;
            gridIcons[SqlObjClass.DbStoredProcedure] = ImageHelper.Png16.OBJECT_PROCEDURE;
            gridIcons[SqlObjClass.DbRole] = ImageHelper.Png16.OBJECT_ROLE;
            gridIcons[SqlObjClass.DbDatabaseRole] = ImageHelper.Png16.OBJECT_ROLE;
            gridIcons[SqlObjClass.DbRule] = ImageHelper.Png16.OBJECT_RULE;
            gridIcons[SqlObjClass.DbTable] = ImageHelper.Png16.OBJECT_TABLE;
            gridIcons[SqlObjClass.DbUser] = ImageHelper.Png16.OBJECT_USER;
            gridIcons[SqlObjClass.DbUserDefinedDataType] = ImageHelper.Png16.OBJECT_DATATYPE;
            gridIcons[SqlObjClass.DbUserDefinedFunction] = ImageHelper.Png16.OBJECT_FUNCTION;
            gridIcons[SqlObjClass.DbView] = ImageHelper.Png16.OBJECT_VIEW;

            gridIcons[SqlObjClass.DbAssembly] = ImageHelper.Png16.OBJECT_ASSEMBLY;
            gridIcons[SqlObjClass.DbContract] = ImageHelper.Png16.OBJECT_CONTRACT;
            gridIcons[SqlObjClass.DbCredential] = ImageHelper.Png16.OBJECT_CREDENTIAL;
            gridIcons[SqlObjClass.DbDdlTrigger] = ImageHelper.Png16.OBJECT_DDL_TRIGGER;
            gridIcons[SqlObjClass.DbEventNotification] = ImageHelper.Png16.OBJECT_EVENT_NOTIFY;
            gridIcons[SqlObjClass.DbExternalDataSource] = ImageHelper.Png16.OBJECT_EXTERNAL_DATA_SOURCE;
            gridIcons[SqlObjClass.DbExternalFileFormat] = ImageHelper.Png16.OBJECT_EXTERNAL_FILE_FORMAT;
            gridIcons[SqlObjClass.DbFullTextCatalog] = ImageHelper.Png16.OBJECT_FULLTEXT_CATALOG;
            gridIcons[SqlObjClass.DbMessageType] = ImageHelper.Png16.OBJECT_MESSAGE_TYPE;
            gridIcons[SqlObjClass.DbQueue] = ImageHelper.Png16.OBJECT_QUEUE;
            gridIcons[SqlObjClass.DbPartitionFunction] = ImageHelper.Png16.OBJECT_PARTITION_FUNCTION;
            gridIcons[SqlObjClass.DbPartitionScheme] = ImageHelper.Png16.OBJECT_PARTITION_SCHEME;
            gridIcons[SqlObjClass.DbRemoteServiceBinding] = ImageHelper.Png16.OBJECT_REMOTE_SERVICE_BINDING;
            gridIcons[SqlObjClass.DbRoute] = ImageHelper.Png16.OBJECT_ROUTE;
            gridIcons[SqlObjClass.DbSchema] = ImageHelper.Png16.OBJECT_SCHEMA;
            gridIcons[SqlObjClass.DbService] = ImageHelper.Png16.OBJECT_SERVICE;
            gridIcons[SqlObjClass.DbSynonym] = ImageHelper.Png16.OBJECT_SYNONYM;
            gridIcons[SqlObjClass.DbTrigger] = ImageHelper.Png16.OBJECT_TRIGGER;
            gridIcons[SqlObjClass.DbXmlSchemaCollection] = ImageHelper.Png16.OBJECT_XML_SCHEMA_COLLECTION;
            gridIcons[SqlObjClass.DbFullTextStopList] = ImageHelper.Png16.OBJECT_FULLTEXT_STOPLIST;
            gridIcons[SqlObjClass.DbExtendedProperty] = ImageHelper.Png16.EXTENDED_PROPERTY;

            // String keys for sub-object categories, matched case-sensitively. For example,
            // "Column" finds COLUMN, but "column" misses and GetTypeIcon returns -1. Several names
            // share icons: "Reference" with "Foreign Key", "Xml Index" with "Index", and the bound
            // default and bound rule entries reuse the object default and rule icons.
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
            // Two more enum keys after the string block. Every key in the table is distinct, so
            // where these assignments sit has no effect on lookups.
            gridIcons[SqlObjClass.DbSearchPropertyList] = ImageHelper.Png16.OBJECT_SEARCH_PROPERTY_LIST;
            gridIcons[SqlObjClass.DbSequence] = ImageHelper.Png16.OBJECT_SEQUENCE;

            // Only codes 1 to 4 have entries; any other code misses and falls back in GetDiffIcon.
            diffIcons[1] = ImageHelper.Png16.DIFF_NO_EQUAL;
            diffIcons[2] = ImageHelper.Png16.PLUS_GREEN;
            diffIcons[3] = ImageHelper.Png16.QUESTION;
            diffIcons[4] = ImageHelper.Png16.DIFF_EQUAL;
        }

        /// <summary>
        /// Get tree list type icon
        /// </summary>
        /// <param name="ObjClass">Object class</param>
        /// <returns>Index</returns>
        public static int GetTypeIcon(SqlObjClass ObjClass)
        {
            // The Hashtable indexer yields null for a missing key instead of throwing, which the
            // null test below relies on.
            object icon = gridIcons[ObjClass];

            // Unboxes to Png16 and then converts to its int value. For example, DbTable gives the
            // integer value of OBJECT_TABLE, and an unmapped class gives -1.
            return icon != null ?
                (int)(ImageHelper.Png16)icon : -1;
        }

        /// <summary>
        /// Get tree list type icon from sub class name
        /// - columns
        /// - constraints
        /// </summary>
        /// <param name="SubObjectClassName"></param>
        /// <returns></returns>
        public static int GetTypeIcon(string SubObjectClassName)
        {
            // Looks up by category name, so only the exact strings added in InitHashIcons succeed.
            object icon = gridIcons[SubObjectClassName];

            // The stored values are boxed Png16, which an `is int` test does not match, so every
            // entry found in the table passes and is unboxed. A missing name yields -1.
            return icon != null && !(icon is int) ?
                (int)(ImageHelper.Png16)icon : -1;
        }

        /// <summary>
        /// Get index for diff icon
        /// </summary>
        /// <param name="diffType">Compare code</param>
        /// <returns>Index</returns>
        public static int GetDiffIcon(Engine.DiffCodes diffType)
        {
            // The cast to int is required because diffIcons keys are boxed ints.
            object icon = diffIcons[(int)diffType];
            // A code with no entry gets the fixed index 26, unlike GetTypeIcon, which returns -1
            // on a miss.
            return icon != null ? (int)(ImageHelper.Png16)icon : 26;
        }

        /// <summary>
        /// Goes through GetDataSourceTypeImageIndex, so an unknown kind yields the CHECK_UNDEFINED
        /// image rather than null.
        /// </summary>
        public static System.Drawing.Image GetDataSourceTypeImage(Engine.Db.DiffDataSourceType dsType)
        {
            return ImageHelper.Instance[GetDataSourceTypeImageIndex(dsType)];
        }

        /// <summary>
        /// Returns literal ints that are not derived from Png16 values. Any kind without a case
        /// gives -1.
        /// </summary>
        public static int GetDataSourceImageIndex(Engine.Db.DiffDataSourceType dsType)
        {
            switch (dsType)
            {
                case Engine.Db.DiffDataSourceType.Backup:
                    return 18;
                case Engine.Db.DiffDataSourceType.Database:
                    return 17;
                case Engine.Db.DiffDataSourceType.ScriptFolder:
                    return 44;
                case Engine.Db.DiffDataSourceType.SourceControl:
                    return 19;
                case Engine.Db.DiffDataSourceType.Snapshot:
                    return 20;
            }
            return -1;
        }

        /// <summary>
        /// Uses the same kind-to-icon pairing as GetDataSourceTypeImageIndex, but an unknown kind
        /// returns null, so callers must handle a null image.
        /// </summary>
        public static System.Drawing.Image GetDataSourceImage(Engine.Db.DiffDataSourceType dsType)
        {
            switch (dsType)
            {
                case Engine.Db.DiffDataSourceType.Backup:
                    return ImageHelper.Instance[ImageHelper.Png16.DATABASE_BACKUP];
                case Engine.Db.DiffDataSourceType.Database:
                    return ImageHelper.Instance[ImageHelper.Png16.DATABASE];
                case Engine.Db.DiffDataSourceType.Snapshot:
                    return ImageHelper.Instance[ImageHelper.Png16.DATABASE_SNAPSHOT];
                case Engine.Db.DiffDataSourceType.ScriptFolder:
                    return ImageHelper.Instance[ImageHelper.Png16.FOLDER_CLOSED];
                case Engine.Db.DiffDataSourceType.SourceControl:
                    return ImageHelper.Instance[ImageHelper.Png16.DATABASE_SC];
                default:
                    return null;
            }
        }

        /// <summary>
        /// An unknown kind maps to CHECK_UNDEFINED, which keeps the indexer call in
        /// GetDataSourceTypeImage supplied with a value.
        /// </summary>
        public static ImageHelper.Png16 GetDataSourceTypeImageIndex(Engine.Db.DiffDataSourceType dsType)
        {
            switch (dsType)
            {
                case Engine.Db.DiffDataSourceType.Backup:
                    return ImageHelper.Png16.DATABASE_BACKUP;
                case Engine.Db.DiffDataSourceType.Database:
                    return ImageHelper.Png16.DATABASE;
                case Engine.Db.DiffDataSourceType.Snapshot:
                    return ImageHelper.Png16.DATABASE_SNAPSHOT;
                case Engine.Db.DiffDataSourceType.SourceControl:
                    return ImageHelper.Png16.DATABASE_SC;
                case Engine.Db.DiffDataSourceType.ScriptFolder:
                    return  ImageHelper.Png16.FOLDER_CLOSED;
                default:
                    return ImageHelper.Png16.CHECK_UNDEFINED;
            }
        }

        /// <summary>
        /// Uses the Png32 set, where the folder member is FOLDER_CLOSE. An unknown kind falls back
        /// to DATABASE instead of an undefined marker.
        /// </summary>
        public static ImageHelper.Png32 GetDataSourceTypeLargeImageIndex(Engine.Db.DiffDataSourceType dsType)
        {
            switch (dsType)
            {
                case Engine.Db.DiffDataSourceType.Backup:
                    return ImageHelper.Png32.DATABASE_BACKUP;
                case Engine.Db.DiffDataSourceType.Database:
                    return ImageHelper.Png32.DATABASE;
                case Engine.Db.DiffDataSourceType.Snapshot:
                    return ImageHelper.Png32.DATABASE_SNAPSHOT;
                case Engine.Db.DiffDataSourceType.SourceControl:
                    return ImageHelper.Png32.DATABASE_SC;
                case Engine.Db.DiffDataSourceType.ScriptFolder:
                    return ImageHelper.Png32.FOLDER_CLOSE;
                default:
                    return ImageHelper.Png32.DATABASE;
            }
        }

        /// <summary>
        /// The runtime runs a static constructor once, before the first access to any static
        /// member, so both tables are filled before any lookup method reads them.
        /// </summary>
        static GridSource()
        {
            InitHashIcons();
        }

        /// <summary>
        /// A null catalog gives an empty string. Otherwise the text is the database name followed
        /// by DbVersion in parentheses, formatted with the invariant culture; for a database named
        /// Sales it begins "Sales (".
        /// </summary>
        internal static string DisplayDatabaseName(Engine.Db.DatabaseMetadataCatalog dmc)
        {
            if (dmc == null) return string.Empty;
            return string.Format(CultureInfo.InvariantCulture, "{0} ({1})",
                dmc.DatabaseInfo.DatabaseName, dmc.DbVersion);
        }

        /// <summary>
        /// Keeps the source-type prefix, such as "Snapshot of ".
        /// </summary>
        internal static string GetToolTipForDatasource(Engine.Db.DatabaseMetadataCatalog dmc)
        {
            return GetToolTipForDatasource(dmc, true);
        }

        /// <summary>
        /// dmc and its DatabaseInfo are read before any check, so both must be non-null here. Only
        /// the Snapshot and Backup kinds add text; every other kind returns an empty string.
        /// </summary>
        internal static string GetToolTipForDatasource(Engine.Db.DatabaseMetadataCatalog dmc, bool includeDataSourceType)
        {
            System.Text.StringBuilder mess = new System.Text.StringBuilder();
            switch (dmc.DatabaseInfo.DiffSourceType)
            {
                case Engine.Db.DiffDataSourceType.Snapshot:
                    // Leaving out the prefix yields just the "Database: " and file lines.
                    if (includeDataSourceType) mess.Append("Snapshot of ");
                    mess.Append("Database: ");
                    mess.AppendLine(DisplayDatabaseName(dmc));
                    mess.Append("File: ");
                    mess.AppendLine(dmc.DatabaseInfo.SnapshotFilename);
                    break;
                case Engine.Db.DiffDataSourceType.Backup:
                    if (includeDataSourceType) mess.Append("Backup of ");
                    mess.Append("Database: ");
                    mess.AppendLine(DisplayDatabaseName(dmc));
                    // If BackupFiles is null, the tooltip holds only the database line.
                    if (dmc.DatabaseInfo.BackupFiles != null)
                    {
                        mess.Append("File");
                        // More than one file puts "Files:" on its own line with one file per line.
                        // A single file stays on the same line as "File: ". An empty array leaves
                        // "File: " with nothing after it.
                        if (dmc.DatabaseInfo.BackupFiles.Length > 1) mess.AppendLine("s:");
                        else mess.Append(": ");
                        int fileCount = 0;
                        foreach (string file in dmc.DatabaseInfo.BackupFiles)
                        {
                            // Caps the list at ten names. With 12 files, ten lines are written and
                            // then "..."; with exactly ten, the loop ends before this test fires,
                            // so no "..." appears.
                            if (fileCount >= 10)
                            {
                                mess.AppendLine("...");
                                break;
                            }
                            mess.AppendLine(file);
                            fileCount++;
                        }
                    }
                    break;
            }
            // AppendLine ends lines with Environment.NewLine, so the result usually ends with a
            // line break.
            return mess.ToString();
        }
        #endregion
    }

    #endregion
}
