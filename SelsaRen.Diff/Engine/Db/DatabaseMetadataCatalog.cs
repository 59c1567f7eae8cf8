/*
 * Holds the metadata for one side of a comparison, master or target. The data can come from a live
 * SQL Server connection, a snapshot, a backup, a script folder or source control, and the catalog
 * also tracks the server and database versions that the rest of the comparison reads. Loading goes
 * through ReloadDatasource or ReloadAndParseScriptFolder, and both route through InitCatalog,
 * which attaches the progress, cancel and expression handlers to the Scripting catalog. When the
 * parser is enabled, ParseAndOrderDatabase scripts every compared object of this side into a
 * temporary file and parses it. It then indexes the parsed objects so GetObjectDependencies can
 * answer later lookups. CompareExpressions and the comment-stripping helpers decide whether two
 * expression texts are equal, caching parsed trees per text until the catalog or datasource
 * changes.
 */
namespace SelsaRen.Diff.Engine.Db
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.SqlClient;
    using System.Globalization;
    using System.IO;
    using System.Text;
    using System.Text.RegularExpressions;

    using SelsaRen.Common.Dependency;
    using SelsaRen.Common.Logging;
    using SelsaRen.Common.Scripting;
    using SelsaRen.Common.SC;
    using SelsaRen.Diff.Common;
    using SelsaRen.Diff.Engine.Datasources;
    using SelsaRen.Diff.Engine.Db.CatalogObjects;
    using SelsaRen.Diff.Engine.Helper;
    using SelsaRen.Diff.Engine.SourceControls;
    using SelsaRen.Diff.Properties;
    using SelsaRen.Diff.UI;

    public partial class DatabaseMetadataCatalog : DiffBaseClass, IDisposable
    {
        /// <summary>
        /// Instance to CoreProject object. If left "empty" we can't have DatabaseMetadataCatalog object to work.
        /// </summary>
        internal readonly CoreProject CurrentProject;

        /// <summary>
        /// All needed info about currently selected script folder will be stored there
        /// </summary>
        private ScriptFolderInfo scriptFolderInfo;

        /// <summary>
        /// Bool value to determine if database is running on Amazon RDS
        /// </summary>
        private bool m_isAmazonRDS;

        /// <summary>
        /// Pairs one object returned by the parser with the scripting object it belongs to.
        /// ParserObject is set at construction. ScriptingObject is only filled in later, when
        /// GetObjectDependencies matches an unkeyed entry by schema, name and class.
        /// </summary>
        public class DiffParsedObject
        {
            private string _schemaName;
            public ParsedObject ParserObject;
            /// <summary>
            /// Stays null for entries in parsedObjectsWithoutDependentSqlObject until
            /// GetObjectDependencies binds them. After that, later lookups for the same scripting
            /// object hit on reference equality and skip the name match.
            /// </summary>
            public ISqlObject ScriptingObject;
            public DiffParsedObject(ParsedObject parsedObject)
            {
                this.ParserObject = parsedObject;
            }

            /// <summary>
            /// Reads the schema from the parser object on the first call and caches it. A null
            /// schema from the parser is not cached, so it is re-read on every access.
            /// </summary>
            public string SchemaName
            {
                get
                {
                    if( _schemaName == null )
                    {
                        _schemaName = ParserObject.SchemaName;
                    }
                    return _schemaName;
                }
            }
        }

        /// <summary>
        ///  Object which handle all metadata actions
        /// </summary>
        private Scripting catalog;

        /// <summary>
        /// Held as object and exposed through Parser with an 'as' cast, so Parser returns null both
        /// when nothing was created and when creation failed. InitCatalog resets this to null,
        /// which forces ParseAndOrderDatabase to build a new parser.
        /// </summary>
        private object parser;
        private bool isDatasourceLoaded;

        /// <summary>
        /// Expression trees keyed by their exact source text, filled lazily by CompareExpressions.
        /// The cache is cleared whenever the catalog, the datasource or the loaded folder changes,
        /// so trees from an older source are never reused.
        /// </summary>
        private Dictionary<string, ExpressionNode> parsedExpressions =  new Dictionary<string, ExpressionNode>();
        /// <summary>
        /// This is needed to force reparsing all database, and to be sure
        /// we have complete context when making database parts 
        /// </summary>
        private bool needReparsing = true;
        /// <summary>
        /// Connection to the database
        /// </summary>
        private SqlConnection connectionmaster = new SqlConnection();
 
        /// <summary>
        /// Database compatibility level
        /// By default, its compatibility level is SQL Server 7.0
        /// </summary>
        private int dbversion = (int)ScriptCompatibilityLevel.Sql70;

        /// <summary>
        /// Filled by Connect from CURRENT_USER. It stays empty for sources that never connect.
        /// </summary>
        private string currentUser = "";
 
        /// <summary>
        /// Server version
        /// </summary>
        private int serverVersion = (int)ScriptCompatibilityLevel.Sql70;

        /// <summary>
        /// Describes datasource (for status bar)
        /// </summary>
        private string datasourceInfo = string.Empty;

        /// <summary>
        /// It contains values from the New Database options
        /// </summary>
        private readonly DiffSession currentSession = new DiffSession();

        /// <summary>
        /// The Sql server version on offline. (only for snapshot)
        /// </summary>
        private int snapshotDbVersion = (int)ScriptCompatibilityLevel.Sql70;
        /// <summary>
        /// Written only through ForceStorePassword. It is passed to the XML serializer in the AsXml
        /// getter.
        /// </summary>
        private bool m_forceStorePassword;
        private AddWithEncryption addWithEncryption;

        /// <summary>
        /// Parsed objects that carry a scripting object, keyed by that object's Key. They are
        /// rebuilt on every full parse and set to null by Free, and GetObjectDependencies returns
        /// null while this is null.
        /// </summary>
        private SortedList<string, DiffParsedObject> parsedObjects;
        /// <summary>
        /// Parsed objects the parser could not tie to a scripting object. GetObjectDependencies
        /// scans them linearly by schema, name and item class.
        /// </summary>
        private List<DiffParsedObject> parsedObjectsWithoutDependentSqlObject;
        private QualifyObjectNames qualifier;
        private UnqualifyObjectNames unqualifier;
        private NormalizeExpression normalizeExpression;
        private CompareExpressions compareExpressions;

        /// <summary>
        /// Selects which side this catalog serves. It decides which SqlObject of a CatalogObject
        /// gets scripted, which project version slots are written, and which XML element AsXml
        /// accepts.
        /// </summary>
        public ConnectionIndex Index;
        private readonly OnCheckCancel checkCancel;
        private readonly OnInitProgress initProgress;
        private readonly OnIncrementProgress incrementProgress;
        private IDatasource datasource;

        /// <summary>
        /// Stores the project and side, then captures the delegates that InitCatalog attaches to
        /// the catalog. The expression normalizer and comparer are only captured when the parser is
        /// enabled, so with DoNotUseParser they stay null and nothing is attached. InitCatalog runs
        /// last because it needs these delegates and the session.
        /// </summary>
        public DatabaseMetadataCatalog(CoreProject currentProject, ConnectionIndex dbIndex)
        {
            this.CurrentProject = currentProject;

            this.Index = dbIndex;

            if (CurrentProject.DoNotUseParser == false)
            {
                this.normalizeExpression += NormalizeExpression;
            }
            this.checkCancel = CurrentProject.CheckCancel;
            this.initProgress = InitProgress;
            this.incrementProgress = IncrementProgress;

            if (!CurrentProject.DoNotUseParser)
            {
                compareExpressions = CompareExpressions;
            }

            InitCatalog();
        }

        /// <summary>
        /// The setter copies server and database versions from the new catalog's description. It
        /// clears the expression cache so trees built against the previous catalog are dropped. It
        /// does not move the handlers that InitCatalog attached to the old catalog.
        /// </summary>
        public Scripting Catalog
        {
            get { return this.catalog; }
            set
            {
                this.catalog = value;
                this.serverVersion = this.catalog.Description.ServerVersion;
                this.dbversion = this.catalog.Description.Version;
                this.parsedExpressions.Clear();
            }
        }

        public bool ForceStorePassword
        {
            set { this.m_forceStorePassword = value; }
        }

        public bool IsDatasourceLoaded
        {
            get { return isDatasourceLoaded; }
            set { isDatasourceLoaded = value; }
        }

        public bool IsAmazonRds
        {
            get { return m_isAmazonRDS; }
        }

        public string BackupSetId { get; set; }

        #region Catalog Functions

        /// <summary>
        /// Progress callback handed to the catalog. Only the text is used, and only in GUI mode,
        /// where it goes to the project's total progress together with the display name shortened
        /// through GetFilePathForMenu with a limit of 40. The step, max and loop arguments are
        /// ignored.
        /// </summary>
        private void InitProgress(string text, int step, int max, bool useLoop)
        {
            string dbName = DatabaseInfo.DatasourceDisplayName;
            {
                if( CoreProject.IsGuiMode )
                {
                    this.CurrentProject.UpdateTotalProgress(string.Format(strings.RetrievingMetadataFor, FileHelper.GetFilePathForMenu(dbName, 40), text));
                }
            }
        }

        internal void IncrementProgress(string text)
        {
        }

        /// <summary>
        /// Setting data needed so we can operate on SF, and reading all .sql files in it
        /// </summary>
        internal void InitSF()
        {
            InitSF(null);
        }
        /// <summary>
        /// Rebuilds the script-folder helper for the current source type and then initialises it
        /// with the session. The previous helper is disposed first when it implements IDisposable.
        /// </summary>
        internal void InitSF(ISCConnectionInfo ci)
        {
            //destroy old sf object when getting new one
            if( scriptFolderInfo is IDisposable ) ( (IDisposable)scriptFolderInfo ).Dispose();

            // Source control always gets a fresh SCFolderInfo. A plain script folder keeps its
            // existing helper unless there is none or the existing one is a ScFolderInfoBase.
            // Every other source type clears the helper, so ScriptFolderInfo is null for database,
            // snapshot and backup sources.
            switch( DatabaseInfo.DiffSourceType )
            {
                case DiffDataSourceType.SourceControl:
                    scriptFolderInfo = new SCFolderInfo();
                    scriptFolderInfo.Catalog = this.catalog;
                    scriptFolderInfo.Project = this.CurrentProject;
                    break;
                case DiffDataSourceType.ScriptFolder:
                    if( scriptFolderInfo == null || scriptFolderInfo is ScFolderInfoBase )
                    {
                        scriptFolderInfo = new ScriptFolderInfo();
                        scriptFolderInfo.Catalog = this.catalog;
                        scriptFolderInfo.Project = this.CurrentProject;
                    }
                    break;
                default:
                    scriptFolderInfo = null;
                    break;
            }

            // Init runs on reused helpers too, so a kept ScriptFolderInfo still picks up the
            // current session settings.
            if( scriptFolderInfo != null ) scriptFolderInfo.Init(DatabaseInfo);
        }

        /// <summary>
        /// Creates the Scripting catalog on first use; on later calls it reuses the catalog and
        /// resets its handlers. Script-folder and source-control sources only flag the folder for
        /// reload. A database source frees the catalog and re-initialises it on a new SqlConnection
        /// built from the session's connection string. Snapshot and backup sources are only freed,
        /// and their datasource reloads the data later.
        /// </summary>
        public void InitCatalog()
        {
            if (this.catalog == null)
            {
                this.catalog = new Scripting();
                this.catalog.FormatProvider = new DiffScriptFormatProvider();
            }
            else
            {
                // The handlers are removed before they are added again at the end of this method.
                // Without this, every call would add another subscription and each event would
                // fire once per earlier call.
                Catalog.OnCheckCancel -= checkCancel;
                Catalog.OnInitProgress -= initProgress;
                Catalog.OnIncrementProgress -= incrementProgress;
                if (CurrentProject.DoNotUseParser == false)
                {
                    Catalog.FormatProvider.QualifyObjectNames -= qualifier;
                    Catalog.FormatProvider.UnqualifyObjectNames -= unqualifier;
                    Catalog.FormatProvider.OnNormalizeExpression -= normalizeExpression;
                    Catalog.FormatProvider.OnAddWithEncryption -= addWithEncryption;
                    Catalog.FormatProvider.OnCompareExpressions -= compareExpressions;
                }
            }

            if (DatabaseInfo.DiffSourceType == DiffDataSourceType.ScriptFolder || DatabaseInfo.DiffSourceType == DiffDataSourceType.SourceControl)
            {
                if (scriptFolderInfo != null)
                {
                    scriptFolderInfo.NeedReload = true;
                }
            }
            else
            {
                this.Catalog.Free();
                if (DiffDataSourceType.Database == DatabaseInfo.DiffSourceType)
                {
                    this.Catalog.Init(new SqlConnection(DatabaseInfo.ConnectionString));
                }
            }

            // Attached on every path, so the catalog always reports progress and cancellation
            // through this instance and the project, whichever source type is used.
            Catalog.OnCheckCancel += checkCancel;
            Catalog.OnInitProgress += initProgress;
            Catalog.OnIncrementProgress += incrementProgress;
            Catalog.FormatProvider.Options = CurrentProject.Options;

            Catalog.FormatProvider.Summaries = CurrentProject.Summaries;
            Catalog.UseDecry = CoreProject.UseDecry;
            Catalog.UseDecry2005 = CoreProject.UseDecry2005;

            // SqlMetadataSource.ExecutionTimeout is static, so the side initialised last sets the
            // timeout used by both sides.
            SqlMetadataSource.ExecutionTimeout = DatabaseInfo.ExecutionTimeout;
            
            // Dropping the parser here makes the next ParseAndOrderDatabase build and connect a
            // new parser against the reinitialised catalog.
            parser = null;
            if (CurrentProject.DoNotUseParser == false)
            {
                this.Catalog.FormatProvider.QualifyObjectNames += qualifier;
                this.Catalog.FormatProvider.UnqualifyObjectNames += unqualifier;
                this.Catalog.FormatProvider.OnNormalizeExpression += normalizeExpression;
                this.Catalog.FormatProvider.OnAddWithEncryption += addWithEncryption;
                this.Catalog.FormatProvider.OnCompareExpressions += compareExpressions;
            }
        }

        /// <summary>
        /// Gets the parser for current catalog.
        /// </summary>
        /// <value>The parser.</value>
        public ServerParser Parser
        {
            // Returns null whenever the stored object is not a ServerParser, including when
            // nothing has been created yet.
            get { return this.parser as ServerParser; }
            set { this.parser = value; }
        }

        private void HandleParserErrors(Exception e)
        {
        }

        internal bool NeedReparsing
        {
            get { return this.needReparsing; }
            set { this.needReparsing = value; }
        }

        /// <summary>
        /// The destination is the Target side when the comparison runs from master to target, and
        /// the Master side when it runs from target to master. IsSource is exactly the opposite, so
        /// exactly one of the two is true for each instance.
        /// </summary>
        public bool IsDestination
        {
            get
            {
                return ((this.Index == ConnectionIndex.Target && CurrentProject.ComparisonDirection == ComparisonDirection.FromMasterToTarget) ||
                        (this.Index == ConnectionIndex.Master && CurrentProject.ComparisonDirection == ComparisonDirection.FromTargetToMaster));
            }
        }

        public bool IsSource
        {
            get { return !IsDestination; }
        }

        public bool NeedFullParsing
        {
            get
            {
                //in comparison
                //parsing is most needed for for:
                //* when user want to script dependent objects
                //* when user want to assign all owners to default owner
                //* when user is in CLI we need parser when doing synch to have correct migration scripts

                return CurrentProject.Options.IncludeDependentObjects ||
                    CurrentProject.Options.ManageOwners || !CoreProject.IsGuiMode;

            }
        }

        #endregion

        #region Parsing

        /// <summary>
        /// Writes the CREATE script of one compared object for this side only, and only if the
        /// object exists on that side. The stream is flushed after each object. The owner comment
        /// is switched off for a database master key and switched back on unconditionally
        /// afterwards, because ParseDatabase expects it to be on for every object.
        /// </summary>
        private void ScriptCreate(CatalogObject co, StreamWriter sw)
        {
            if( co.ObjectClass == SqlObjClass.DatabaseMasterKey )
            {
                this.catalog.FormatProvider.Options.AddOwnerCommentForParser = false;
            }

            if (Index == ConnectionIndex.Master)
            {
                if (co.InMaster)
                {
                    co.SqlObject1.ScriptCreate( sw ) ;
                    sw.Flush();
                }
            }
            else
            {
                if( co.InTarget )
                {
                    co.SqlObject2.ScriptCreate( sw );
                    sw.Flush();
                }
            }

            this.catalog.FormatProvider.Options.AddOwnerCommentForParser = true;
        }

        /// <summary>
        /// Picks SqlObject1 for the Master side and SqlObject2 for the Target side. It returns null
        /// when the object is missing on that side.
        /// </summary>
        private SqlObject GetSourceObject( CatalogObject co )
        {
            if( Index == ConnectionIndex.Master )
            {
                if( co.InMaster ) return co.SqlObject1;
            }
            else
            {
                if( co.InTarget ) return co.SqlObject2;
            }
            return null;
        }

        /// <summary>
        /// Builds one UTF-8 script containing every compared object of this side and feeds it to
        /// the parser under the catalog's database name. Extended properties are excluded while
        /// writing. The previous IgnoreExtendedProperties value is restored afterwards, but
        /// AddOwnerCommentForParser is left false rather than restored.
        /// </summary>
        private void ParseDatabase()
        {
            Dictionary<SqlRole, Dictionary<string, string>> roles = new Dictionary<SqlRole, Dictionary<string, string>>();
            // The temporary file is deleted in the finally block after parsing, whether or not
            // ParseScript throws.
            string tempFile = Path.GetTempFileName();

            bool oldVal = catalog.FormatProvider.Options.IgnoreExtendedProperties;
            catalog.FormatProvider.Options.IgnoreExtendedProperties = true;
            catalog.FormatProvider.Options.AddOwnerCommentForParser = true;

            using (StreamWriter sw = new StreamWriter(tempFile, false, Encoding.UTF8))
            {
                //preprocess roles
                foreach (CatalogObject co in CurrentProject.Catalog.Objects)
                {
                    if (co.Compared)
                    {
                        if (co.ObjectClass == SqlObjClass.Role)
                        {
                            SqlObject so = GetSourceObject(co);
                            if (so != null)
                            {
                                SqlRole role = so as SqlRole;
                                if (role != null)
                                {
                                    // Role members are copied aside and cleared before any
                                    // scripting, so the role CREATE statements are written without
                                    // memberships. The dictionary is keyed by the role instance
                                    // itself.
                                    roles.Add(role, new Dictionary<string, string>(role.Members));
                                    role.Members.Clear();
                                }
                            }
                        }
                    }
                }

                // Every compared object is scripted in catalog order. Objects that are absent on
                // this side write nothing.
                foreach (CatalogObject co in CurrentProject.Catalog.Objects)
                {
                    if (co.Compared)
                    {
                        ScriptCreate(co, sw);
                    }
                }

                // Memberships are restored and scripted only after all other objects are in the
                // file. This keeps them after the members' own CREATE statements in the parsed
                // script. For example, a role with members A and B gets its CREATE ROLE in the
                // main pass and its two memberships here.
                foreach (SqlRole role in roles.Keys)
                {
                    Dictionary<string, string> ms = roles[role];
                    foreach (string name in ms.Keys)
                    {
                        role.Members.Add(name, ms[name]);
                    }
                    role.ScriptCreateMembers(sw);
                    sw.Flush();
                }
            }

            catalog.FormatProvider.Options.AddOwnerCommentForParser = false;
            catalog.FormatProvider.Options.IgnoreExtendedProperties = oldVal;

            try
            {
                using (FileStream fs = new FileStream(tempFile, FileMode.Open, FileAccess.Read))
                {
                    this.Parser.ParseScript(fs, Catalog.Description.Name);
                }
            }
            finally
            {
                File.Delete(tempFile);
            }
        }

        /// <summary>
        /// Parses and order all objects in given database using parser.
        /// </summary>
        internal void ParseAndOrderDatabase()
        {
            // With DoNotUseParser nothing is parsed, parsedObjects stays as it was, and
            // GetObjectDependencies returns null until a parse happens.
            if (CurrentProject.DoNotUseParser == true)
                return;

            // The original options are saved here, and the finally block puts them back after the
            // temporary parsing options have been used.
            IScriptingOptions prevOptions = Catalog.FormatProvider.Options;

            //exit if no need to invoke parser
            if (!this.NeedReparsing)
            {
                // Even when no reparse is pending, a parse is forced if full parsing is now
                // required but the last parser skipped the nonessential classes. For example, a
                // GUI parse done without dependent objects has to be redone once
                // IncludeDependentObjects is switched on.
                if (this.NeedFullParsing && this.Parser != null && this.Parser.SkipScanningDropNonessentialClasses)
                {
                    NeedReparsing = true;
                }
                else
                {
                    return;
                }
            }

            bool oldUseDecry = Catalog.UseDecry;
            ISummaryCollection oldSummaries = Catalog.FormatProvider.Summaries;
            // Summaries are detached during parsing and restored in the finally block, together
            // with UseDecry and the options.
            Catalog.FormatProvider.Summaries = null;

            try
            {
                AppLog.Info(string.Format("Parsing [{0}] started", Catalog.Description.Name));

                // Fresh options are used so the user's scripting choices do not change the text
                // the parser sees. Only encoding, compatibility and the user-defined data type
                // setting are carried over.
                Catalog.FormatProvider.Options = new ScriptingOptions();
                Catalog.FormatProvider.Options.ScriptEncoding = Encoding.Unicode;
                Catalog.FormatProvider.Options.ScriptCompatibility = prevOptions.ScriptCompatibility;

                // Maps the script compatibility to the catalog description's version. For example,
                // Sql105 gives 100, Sql140 gives 140, and any unlisted level also gives 100.
                switch (prevOptions.ScriptCompatibility)
                {
                    case ScriptCompatibilityLevel.Sql70:
                        Catalog.Description.Version = 70;
                        break;
                    case ScriptCompatibilityLevel.Sql80:
                        Catalog.Description.Version = 80;
                        break;
                    case ScriptCompatibilityLevel.Sql90:
                        Catalog.Description.Version = 90;
                        break;
                    case ScriptCompatibilityLevel.Sql105:
                        Catalog.Description.Version = 100;
                        break;
                    case ScriptCompatibilityLevel.Sql110:
                        Catalog.Description.Version = 110;
                        break;
                    case ScriptCompatibilityLevel.Sql120:
                        Catalog.Description.Version = 120;
                        break;
                    case ScriptCompatibilityLevel.Sql130:
                        Catalog.Description.Version = 130;
                        break;
                    case ScriptCompatibilityLevel.Sql140:
                        Catalog.Description.Version = 140;
                        break;
                    case ScriptCompatibilityLevel.Sql150:
                        Catalog.Description.Version = 150;
                        break;
                    default:
                        Catalog.Description.Version = 100;
                        break;
                }

                Catalog.FormatProvider.Options.ScriptType = ObjectScriptType.TypeCDP;
                Catalog.FormatProvider.Options.IgnoreUserDefinedDataTypes = prevOptions.IgnoreUserDefinedDataTypes;

                // A new parser is built when none exists or a reparse is pending. Its report and
                // skip flags are set before it connects to this catalog.
                if (this.parser == null || this.NeedReparsing)
                {
                    try
                    {
                        this.parser = new ServerParser();
                        this.Parser.TreatAllObjectsInInformationSchemaAsSystemObjects = false;
                        this.Parser.ReportTemporaryObjects = false;
                        this.Parser.ReportSystemObjects = Catalog.FormatProvider.Options.LoadSystemObjects;

                        if (!this.NeedFullParsing)
                        {
                            //while in GUI we need full parsing if user wants to see missing dependencies
                            //or to check for circular one.
                            this.Parser.SkipScanningDropNonessentialClasses = true;
                        }
                        else
                        {
                            this.Parser.SkipScanningDropNonessentialClasses = false;
                        }

                        //if things are a little bit more sophisticated we have to do full parsing
                        if (Catalog.Queues.Count > 0)
                        {
                            this.Parser.SkipScanningDropNonessentialClasses = false;
                        }

                        this.Parser.OnParseError = HandleParserErrors;
                        // The parser is connected to this catalog only. The finally block
                        // disconnects it again, even after an early return or an exception.
                        this.Parser.ConnectToDatabases(new IScripting[] { Catalog });
                    }
                    catch
                    {
                        // Any failure while building or connecting leaves parser null. The check
                        // below then returns without parsing, and the finally block still restores
                        // the options.
                        this.parser = null;
                    }
                }

                if (this.Parser == null) return;

                // The name qualify and unqualify handlers are detached during the parse and
                // reattached only after ordering completes. If ParseDatabase or ordering throws,
                // they remain detached.
                Catalog.FormatProvider.QualifyObjectNames -= qualifier;
                Catalog.FormatProvider.UnqualifyObjectNames -= unqualifier;
                ParseDatabase();

                // Both indexes are rebuilt from scratch, so entries from an earlier parse never
                // survive.
                List<ParsedObject> pAll = this.Parser.GetAllParsedObjects();

                // lets make our indexed parsed objects
                this.parsedObjects = new SortedList<string, DiffParsedObject>();
                this.parsedObjectsWithoutDependentSqlObject = new List<DiffParsedObject>();

                // Indexed by the scripting object's key. Parsed objects with no scripting object
                // go to a separate list, and a duplicate key makes SortedList.Add throw.
                for (int i = 0; i < pAll.Count; i++)
                {
                    if (pAll[i].ScripterSqlObject != null)
                    {
                        parsedObjects.Add(pAll[i].ScripterSqlObject.Key, new DiffParsedObject(pAll[i]));
                    }
                    else
                    {
                        parsedObjectsWithoutDependentSqlObject.Add(new DiffParsedObject(pAll[i]));
                    }
                }

                AppLog.Info(string.Format("Parsing [{0}] finished", Catalog.Description.Name));

                InvestigateObjectsOrder();
                AppLog.Info(string.Format("Ordering [{0}] finished", Catalog.Description.Name));

                Catalog.FormatProvider.QualifyObjectNames += qualifier;
                Catalog.FormatProvider.UnqualifyObjectNames += unqualifier;

                // The reparse flag is only cleared in console mode or when a total progress target
                // is present. In other cases every call parses again.
                if (CoreProject.IsConsoleMode || CurrentProject.TotalProgress != null)
                {
                    NeedReparsing = false;
                }
            }
            finally
            {
                // The event handler is cleared so the parser kept in this.parser holds no callback
                // into this instance between parses.
                if (this.Parser != null)
                {
                    this.Parser.DisconnectFromDatabases(null);
                    Parser.OnParseError = null;
                }

                Catalog.FormatProvider.Options = prevOptions;

                Catalog.UseDecry = oldUseDecry;
                Catalog.FormatProvider.Summaries = oldSummaries;

            }
        }


        /// <summary>
        /// An empty schema and "*" both act as "no schema" and match each other. Otherwise the
        /// texts must be identical and case-sensitive. For example, ("", "*") is true and ("dbo",
        /// "*") is false. A null argument throws on Length.
        /// </summary>
        internal static bool IsSchemasEqualForParser(string schema1, string schema2)
        {
            if( schema1.Length == 0 || schema1 == "*" )
            {
                if( schema2.Length == 0 || schema2 == "*" )
                {
                    return true;
                }
            }

            return schema1 == schema2;
        }

        /// <summary>
        /// Aggregate matches TableType, and InlineFunction matches AggregateFunction. This covers
        /// the lossy mapping through SqlObjClass: TableType becomes SqlType, which maps back to
        /// Aggregate. Every other pair must be equal.
        /// </summary>
        internal static bool IsItemClassEqualForParser(ItemClass itemClass1, ItemClass itemClass2)
        {
            if( itemClass1 == ItemClass.Aggregate || itemClass1 == ItemClass.TableType )
            {
                if( itemClass2 == ItemClass.Aggregate || itemClass2 == ItemClass.TableType )
                {
                    return true;
                }
            }

            if( itemClass1 == ItemClass.InlineFunction || itemClass1 == ItemClass.AggregateFunction )
            {
                if( itemClass2 == ItemClass.InlineFunction || itemClass2 == ItemClass.AggregateFunction )
                {
                    return true;
                }
            }

            return itemClass1 == itemClass2;
        }

        internal bool IsSchemaScoped(ISqlObject sqlObj)
        {
            return IsSchemaScoped(sqlObj.ObjectClass, DbVersion);
        }

        /// <summary>
        /// Lists the object classes that live inside a schema. SqlType counts as schema-scoped only
        /// when the database version is above 80. For example, version 80 gives false and version
        /// 90 gives true.
        /// </summary>
        internal static bool IsSchemaScoped(SqlObjClass objectClass, int databaseVersion)
        {
            switch (objectClass)
            {
                case SqlObjClass.TF:
                case SqlObjClass.View:
                case SqlObjClass.StoreProcedure:
                case SqlObjClass.Table:
                case SqlObjClass.ClrFunction:
                case SqlObjClass.ClrStoreProcedure:
                case SqlObjClass.TVF:
                case SqlObjClass.Queue:
                case SqlObjClass.SynonymClass:
                case SqlObjClass.Assembly:
                case SqlObjClass.ExternalTable:
                    return true;
                case SqlObjClass.SqlType:
                    return databaseVersion > 80;
                default:
                    return false;
            }
        }

        internal bool IsSchemaScoped(SqlObjClass objectClass)
        {
            return IsSchemaScoped(objectClass, DbVersion);
        }

        /// <summary>
        /// Looks up the parser's dependencies for a scripting object. The keyed index is tried
        /// first, then the unkeyed list. It returns null when no parse has been done or no parsed
        /// object matches.
        /// </summary>
        internal DependencyArray GetObjectDependencies(ISqlObject sqlObj)
        {
            DependencyArray deps = null;
            string owner = sqlObj.Owner;

            if (parsedObjects == null)
                return null;

            // For classes that are not schema-scoped, except SqlType, the owner becomes "*".
            // IsSchemasEqualForParser then treats it as matching a parsed object that has an empty
            // or "*" schema.
            if (!IsSchemaScoped(sqlObj) && sqlObj.ObjectClass != SqlObjClass.SqlType)
            {
                owner = "*";
            }

            DiffParsedObject pObj;
            if (this.parsedObjects.TryGetValue(sqlObj.Key, out pObj))
            {
                return pObj.ParserObject.Dependencies;
            }

            // The first entry in the unkeyed list that matches by schema, name and equivalent item
            // class is bound to this scripting object. Later calls then find it through the
            // reference check without repeating the name match.
            foreach (DiffParsedObject pObj2 in this.parsedObjectsWithoutDependentSqlObject)
            {
                if (pObj2.ScriptingObject == sqlObj)
                {
                    return pObj2.ParserObject.Dependencies;
                }

                if( IsSchemasEqualForParser(pObj2.SchemaName, owner) && pObj2.ParserObject.ObjectName == sqlObj.Name && IsItemClassEqualForParser(pObj2.ParserObject.ObjectType, SqlObjClassToItemClass(sqlObj.ObjectClass, sqlObj)))
                {
                    pObj2.ScriptingObject = sqlObj;
                    return pObj2.ParserObject.Dependencies;
                }
            }

            return deps;
        }

        /// <summary>
        /// Converts a parser item class to the catalog's object class. Aggregate and TableType both
        /// become SqlType. QueueWithOutputArgs and any unlisted class become Unsupported.
        /// </summary>
        internal static SqlObjClass ItemClassToSqlObjClass(ItemClass itemClass)
        {
            switch (itemClass)
            {
                case ItemClass.StoreProcedure:
                    return SqlObjClass.StoreProcedure;
                case ItemClass.View:
                    return SqlObjClass.View;
                case ItemClass.Table:
                    return SqlObjClass.Table;
                case ItemClass.InlineFunction:
                    return SqlObjClass.TF;
                case ItemClass.TVF:
                    return SqlObjClass.TVF;
                case ItemClass.ScalarFunction:
                    return SqlObjClass.TSQLFunction;
                case ItemClass.ClrProcedure:
                    return SqlObjClass.ClrStoreProcedure;
                case ItemClass.ClrFunction:
                    return SqlObjClass.ClrFunction;
                case ItemClass.Aggregate:
                    return SqlObjClass.SqlType;
                case ItemClass.TableType:
                    return SqlObjClass.SqlType;
                case ItemClass.Application:
                    return SqlObjClass.Application;
                case ItemClass.Role:
                    return SqlObjClass.Role;
                case ItemClass.User:
                    return SqlObjClass.User;
                case ItemClass.FullTextCatalog:
                    return SqlObjClass.FullTextCatalog;
                case ItemClass.FullTextStoplist:
                    return SqlObjClass.FullTextStoplist;
                case ItemClass.Assembly:
                    return SqlObjClass.Assembly;
                case ItemClass.UserDataType:
                    return SqlObjClass.UserDataType;
                case ItemClass.XmlSchemaCollection:
                    return SqlObjClass.XmlSchemaCollection;
                case ItemClass.User2005:
                    return SqlObjClass.SqlSchema;
                case ItemClass.Rule:
                    return SqlObjClass.Rule;
                case ItemClass.Default:
                    return SqlObjClass.Default;
                case ItemClass.ServiceQueue:
                    return SqlObjClass.Queue;
                case ItemClass.Service:
                    return SqlObjClass.Service;
                case ItemClass.Contract:
                    return SqlObjClass.Contract;
                case ItemClass.MessageType:
                    return SqlObjClass.MessageType;
                case ItemClass.SynonymClass:
                    return SqlObjClass.SynonymClass;
                case ItemClass.PartitionFunction:
                    return SqlObjClass.PartitionFunction;
                case ItemClass.PartitionScheme:
                    return SqlObjClass.PartitionScheme;
                case ItemClass.Sequence:
                    return SqlObjClass.Sequence;
                case ItemClass.FileFormat:
                    return SqlObjClass.FileFormat;
                case ItemClass.Credential:
                    return SqlObjClass.Credential;
                case ItemClass.ExternalTable:
                    return SqlObjClass.ExternalTable;
                case ItemClass.MasterKey:
                    return SqlObjClass.DatabaseMasterKey;
                case ItemClass.ExternalDataSource:
                    return SqlObjClass.ExternalDatasource;
                case ItemClass.ExternalLibrary:
                    return SqlObjClass.ExternalLibrary;
                case ItemClass.QueueWithOutputArgs:
                default: 
                    return SqlObjClass.Unsupported;
            }
        }

        /// <summary>
        /// Breaks a two-way dependency between two item classes, for example when an object of the
        /// first class and an object of the second depend on each other. For each object of the
        /// first class, it removes only the first dependency whose target points back to that same
        /// object. Each removed dependency is recorded with the list it came from, so the caller
        /// can put it back through depsForRestore.
        /// </summary>
        private void ResolveCircularDependency(List<ParsedObject> pAll, List<KeyValuePair<Dependency, DependencyArray>> depsForRestore, ItemClass classFromWhichWillBeRemoved, ItemClass classWhichWillBeRemoved)
        {
            Dictionary<string, ParsedObject> dictClassWhichWillBeRemoved = new Dictionary<string, ParsedObject>();
            List<ParsedObject> pClassFromWhichWillBeRemoved = new List<ParsedObject>();

            foreach (ParsedObject p in pAll)
            {
                if (p.ObjectType == classFromWhichWillBeRemoved)
                {
                    pClassFromWhichWillBeRemoved.Add(p);
                }
                else if (p.ObjectType == classWhichWillBeRemoved)
                {
                    // The key is the schema and name joined by a dot, using the parser's schema as
                    // given. Two objects of the removable class with the same key make
                    // Dictionary.Add throw.
                    dictClassWhichWillBeRemoved.Add(p.SchemaName + "." + p.ObjectName, p);
                }
            }

            foreach (ParsedObject p in pClassFromWhichWillBeRemoved)
            {
                Dependency d = null;
                foreach (Dependency dep in p.Dependencies)
                {
                    if (dep.ObjectType == classWhichWillBeRemoved)
                    {
                        // An empty dependency schema is treated as "dbo" when building the lookup
                        // key. For example, a dependency on T with no schema looks up "dbo.T".
                        string schemaOfDep = string.IsNullOrEmpty(dep.SchemaName) ? "dbo" : dep.SchemaName; ;
                        string key = schemaOfDep + "." + dep.ObjectName;
                        ParsedObject parsedObjectFromDictClassWhichWillBeRemoved;
                        if (dictClassWhichWillBeRemoved.TryGetValue(key, out parsedObjectFromDictClassWhichWillBeRemoved) && parsedObjectFromDictClassWhichWillBeRemoved != null)
                        {
                            foreach (Dependency dep2 in parsedObjectFromDictClassWhichWillBeRemoved.Dependencies)
                            {
                                if (dep2.ObjectType == classFromWhichWillBeRemoved)
                                {
                                    schemaOfDep = string.IsNullOrEmpty(dep2.SchemaName) ? "dbo" : dep2.SchemaName;
                                    // The back reference must match the object's schema and name,
                                    // case-insensitively. Here too an empty schema on the back
                                    // reference is read as "dbo".
                                    if (string.Compare(schemaOfDep, p.SchemaName, StringComparison.InvariantCultureIgnoreCase) == 0 && string.Compare(dep2.ObjectName, p.ObjectName, StringComparison.InvariantCultureIgnoreCase) == 0)
                                    {
                                        d = dep;
                                        break;
                                    }                                    
                                }
                            }
                        }
                        
                        if (d != null)
                        {
                            break;
                        }
                    }
                }


                if (d != null)
                {
                    // The pair holds the removed dependency and the list it was removed from,
                    // which is all a later restore needs to re-add it.
                    depsForRestore.Add(new KeyValuePair<Dependency, DependencyArray>(d, p.Dependencies));
                    p.Dependencies.Remove(d);
                    d = null;
                }
            }

            dictClassWhichWillBeRemoved = null;
            pClassFromWhichWillBeRemoved = null;
        }

        /// <summary>
        /// Converts a catalog object class to a parser item class. It is used with
        /// IsItemClassEqualForParser to match unkeyed parsed objects. Unlisted classes become
        /// Undefined and therefore only match parsed objects of class Undefined.
        /// </summary>
        internal static ItemClass SqlObjClassToItemClass(SqlObjClass objectClass, ISqlObject obj)
        {
            switch (objectClass)
            {
                case SqlObjClass.StoreProcedure:
                    return ItemClass.StoreProcedure;
                case SqlObjClass.View:
                    return ItemClass.View;
                case SqlObjClass.Table:
                    return ItemClass.Table;
                case SqlObjClass.TF:
                    // A TF whose ObjectClassName is "aggregate" in any letter case maps to
                    // AggregateFunction. All other TFs map to InlineFunction.
                    if (obj.ObjectClassName.ToLower() == "aggregate")
                    {
                        return ItemClass.AggregateFunction;
                    }
                    return ItemClass.InlineFunction;
                case SqlObjClass.TVF:
                    return ItemClass.TVF;
                case SqlObjClass.TSQLFunction:
                    return ItemClass.ScalarFunction;
                case SqlObjClass.ClrStoreProcedure:
                    return ItemClass.ClrProcedure;
                case SqlObjClass.ClrFunction:
                    return ItemClass.ClrFunction;
                // SqlType always maps to Aggregate, even for table types.
                // IsItemClassEqualForParser accepts TableType against it.
                case SqlObjClass.SqlType:
                    return ItemClass.Aggregate;
                case SqlObjClass.Assembly:
                    return ItemClass.Assembly;
                case SqlObjClass.UserDataType:
                    return ItemClass.UserDataType;
                case SqlObjClass.XmlSchemaCollection:
                    return ItemClass.XmlSchemaCollection;
                case SqlObjClass.Role:
                    return ItemClass.Role;
                case SqlObjClass.User:
                    return ItemClass.User;
                case SqlObjClass.Application:
                    return ItemClass.Application;
                case SqlObjClass.SqlSchema:
                    return ItemClass.User2005;
                case SqlObjClass.Rule:
                    return ItemClass.Rule;
                case SqlObjClass.Default:
                    return ItemClass.Default;
                case SqlObjClass.Queue:
                    return ItemClass.ServiceQueue;
                case SqlObjClass.Service:
                    return ItemClass.Service;
                case SqlObjClass.Contract:
                    return ItemClass.Contract;
                case SqlObjClass.MessageType:
                    return ItemClass.MessageType;
                case SqlObjClass.SynonymClass:
                    return ItemClass.SynonymClass;
                case SqlObjClass.PartitionFunction:
                    return ItemClass.PartitionFunction;
                case SqlObjClass.PartitionScheme:
                    return ItemClass.PartitionScheme;
                case SqlObjClass.Sequence:
                    return ItemClass.Sequence;
                case SqlObjClass.FileFormat:
                    return ItemClass.FileFormat;
                case SqlObjClass.Credential:
                    return ItemClass.Credential;
                case SqlObjClass.ExternalTable:
                    return ItemClass.ExternalTable;
                case SqlObjClass.DatabaseMasterKey:
                    return ItemClass.MasterKey;
                case SqlObjClass.ExternalDatasource:
                    return ItemClass.ExternalDataSource;
                case SqlObjClass.ExternalLibrary:
                    return ItemClass.ExternalLibrary;
                default:
                    return ItemClass.Undefined;
            }
        }

        /// <summary>
        /// Returns the text unchanged and reports success. It is attached to the format provider
        /// only when the parser is enabled.
        /// </summary>
        public bool NormalizeExpression(string src, out string normalized)
        {
            normalized = src;
            return true;
        }

        /// <summary>
        /// Decides whether two expression texts are equivalent by comparing their parsed trees. A
        /// parse failure or any other exception falls back to exact string equality.
        /// </summary>
        internal bool CompareExpressions(string expr1, string expr2)
        {
            bool result = false;
            try
            {
                ExpressionNode left, right = null;
                // Each text is parsed at most once while the cache lives. For example, the same
                // default expression compared across many columns is parsed a single time.
                if (!this.parsedExpressions.TryGetValue(expr1, out left))
                {
                    left = ServerParser.ScriptTools.GetExpressionTree(expr1);
                    this.parsedExpressions.Add(expr1, left);
                }

                if (!this.parsedExpressions.TryGetValue(expr2, out right))
                {
                    right = ServerParser.ScriptTools.GetExpressionTree(expr2);
                    this.parsedExpressions.Add(expr2, right);
                }

                result = IsExpressionsEqual(left, right);
                // Tree equality normally ignores comments. When comments matter, any text that
                // contains a comment sends the decision to the provider's CaseOptedEqualBodies on
                // the original texts, and that result replaces the tree comparison.
                if (result && !CurrentProject.Options.IgnoreComments)
                {
                    string ss1 = expr1;
                    string ss2 = expr2;
                    CutComments(ref ss1, CurrentProject.ComparisonCompatibilityLevel);
                    CutComments(ref ss2, CurrentProject.ComparisonCompatibilityLevel);

                    if (expr1 != ss1 || expr2 != ss2)
                    {
                        result = Catalog.FormatProvider.CaseOptedEqualBodies(expr1, expr2);
                    }
                }
            }
            catch
            {
                result = expr1 == expr2;
            }

            return result;
        }

        

        /// <summary>
        /// Replaces the body with its comment-free form. It shares the same scanning rules as the
        /// string overload.
        /// </summary>
        internal static void CutComments(ref string body, ScriptCompatibilityLevel compatibility)
        {
            body = CutComments(body, compatibility);
        }

        internal static int GetLastComment(ref StringBuilder cur, int start)
        {
            int endComment = -1;
            for (int i = start; i < cur.Length; i++)
            {
                switch (cur[i])
                {
                    case '[':
                        for (i++; i < cur.Length; i++)
                        {
                            if (cur[i] == ']')
                            {
                                if (i + 1 < cur.Length && cur[i + 1] == ']')
                                    i++;
                                else
                                    break;
                            }
                            else if (cur[i] == '*' && (i + 1) < cur.Length)
                            {
                                if (cur[i + 1] == '/')
                                {
                                    endComment = i + 1;
                                    break;
                                }
                            }
                        }
                        break;
                    case '\'':
                        for (i++; i < cur.Length; i++)
                        {
                            if (cur[i] == '\'')
                            {
                                if (i + 1 < cur.Length && cur[i + 1] == '\'')
                                    i++;
                                else
                                    break;
                            }
                            else if (cur[i] == '*' && (i + 1) < cur.Length)
                            {
                                if (cur[i + 1] == '/')
                                {
                                    endComment = i + 1;
                                    break;
                                }
                            }

                        }
                        break;
                    case '/':
                        if (i + 1 < cur.Length && cur[i + 1] == '*')
                        {
                            if (endComment >= 0) return endComment;
                            i++;
                        }
                        break;
                    case '*':
                        if (i + 1 < cur.Length && cur[i + 1] == '/')
                        {
                            endComment = i + 1;
                            i++;
                        }
                        break;
                    case '-':
                        if (i + 1 < cur.Length && cur[i + 1] == '-')
                        {
                            if (endComment >= 0) return endComment;
                        }
                        break;
                }
            }
            return endComment;
        }

        internal static int GetLastComment2005(ref StringBuilder cur, int start)
        {
            int endComment = -1;
            int commentCounter = 1;
            for (int i = start; i < cur.Length && commentCounter > 0; i++)
            {
                char ch = cur[i];
                switch (ch)
                {
                    case '*':
                        if (i + 1 < cur.Length && cur[i + 1] == '/')
                        {
                            commentCounter--;
                            if (commentCounter <= 0)
                                return i + 1;
                            i++;
                        }
                        break;
                    case '/':
                        if (i + 1 < cur.Length && cur[i + 1] == '*')
                        {
                            i++;
                            commentCounter++;
                        }
                        break;
                }
            }
            return endComment;
        }

        /// <summary>
        /// Returns true when only spaces, tabs or carriage returns sit between the start of the
        /// line, or of the text, and index beg. In that case the line comment is the only content
        /// on its line.
        /// </summary>
        private static bool CutCommentWithCR(int beg, ref StringBuilder src)
        {
            for (int i = beg - 1; i >= 0; i--)
            {
                if (src[i] == '\n')
                    return true;

                if (src[i] != '\r' && src[i] != '\t' && src[i] != ' ')
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Removes block and line comments while copying bracketed names and quoted strings as they
        /// are, so comment markers inside them survive. A null or empty body is returned as is.
        /// Compatibility below Sql90 uses the non-nesting block rule; later levels use nested
        /// counting.
        /// </summary>
        internal static string CutComments(string body, ScriptCompatibilityLevel compatibility)
        {
            if (body == null || body.Length <= 0)
                return body;
            StringBuilder result = new StringBuilder("", body.Length);
            StringBuilder curSB = new StringBuilder(body);
            for (int i = 0; i < curSB.Length; i++)
            {
                char curChar = curSB[i];
                switch (curChar)
                {
                    case '/':
                        if (i + 1 < curSB.Length && curSB[i + 1] == '*')
                        {
                            int ende = compatibility < ScriptCompatibilityLevel.Sql90 ? GetLastComment(ref curSB, i + 2) : GetLastComment2005(ref curSB, i + 2);
                            if (ende > 0)
                            {
                                i = ende;
                            }
                            else
                            {
                                i = curSB.Length - 1;
                            }
                        }
                        else
                        {
                            result.Append(curChar);
                        }
                        break;
                    case '-':
                        if (i + 1 < curSB.Length && curSB[i + 1] == '-')
                        {
                            // A comment on a line of its own is removed together with its newline.
                            // After code, the index steps back before the newline so the line
                            // break is still copied. For example, "x -- c\r\ny" becomes "x \r\ny",
                            // while "  -- c\ny" becomes "  y".
                            bool start = CutCommentWithCR(i, ref curSB);

                            // skip current char and '-' char
                            i++;

                            for (; i < curSB.Length && curSB[i] != '\n'; i++) ;
                            if (!start && i >= 0 )
                            {
                                i--;

                                if (i > 0 && curSB[i - 1] == '\r')
                                {
                                    i--;
                                }
                            }
                        }
                        else
                        {
                            result.Append(curChar);
                        }
                        break;
                    // The opening bracket and everything up to the matching ']' are copied without
                    // looking for comments. A doubled "]]" counts as an escape, not as the closing
                    // bracket.
                    case '[':
                        result.Append(curSB[i]);
                        i++;
                        for (; i < curSB.Length; i++)
                        {
                            result.Append(curSB[i]);
                            if (curSB[i] == ']')
                            {
                                if (i + 1 < curSB.Length && curSB[i + 1] == ']')
                                    i++;
                                else
                                    break;
                            }
                        }
                        break;
                    case '\'':
                        result.Append(curSB[i]);
                        i++;
                        for (; i < curSB.Length; i++)
                        {
                            result.Append(curSB[i]);
                            if (curSB[i] == '\'')
                            {
                                if (i + 1 < curSB.Length && curSB[i + 1] == '\'')
                                    i++;
                                else
                                    break;
                            }
                        }
                        break;
                    default:
                        result.Append(curChar);
                        break;
                }

            }
            return result.ToString();
        }

        /// <summary>
        /// Parses the expression and searches its tree for a call to the function. If the text
        /// cannot be parsed, it answers true so the caller assumes a call exists.
        /// </summary>
        internal static bool ContainsFunctionCall(SqlFunction function, string expression) // func((), aFunc())
        {
            bool result = true;
            try
            {
                ExpressionNode expressionNode = ServerParser.ScriptTools.GetExpressionTree(expression);
                result = ContainsFunctionCall(function, expressionNode);
            }
            catch
            {
                result = true;
            }
            return result;
        }

        /// <summary>
        /// A node matches when its name equals the function name, ignoring case. An unqualified
        /// call matches any owner, and a qualified call must also match the function's owner,
        /// ignoring case. Otherwise the search recurses depth-first through non-null children and
        /// stops at the first match.
        /// </summary>
        internal static bool ContainsFunctionCall(SqlFunction function, ExpressionNode node)
        {
            FunctionNode funcNode = node as FunctionNode;
            if (funcNode != null && String.Compare(funcNode.ObjectName, function.Name, StringComparison.OrdinalIgnoreCase) == 0)
            {
                if (funcNode.SchemaName != null && funcNode.SchemaName.Length > 0)
                {
                    if (String.Compare(funcNode.SchemaName, function.Owner, StringComparison.OrdinalIgnoreCase) == 0)
                        return true;
                }
                else
                    return true;
            }
            foreach (ExpressionNode child in node.Childs)
            {
                if (child != null)
                    if (ContainsFunctionCall(function, child))
                        return true;
            }
            return false;
        }

        /// <summary>
        /// The result depends entirely on how ExpressionNode implements Equals.
        /// </summary>
        static bool IsExpressionsEqual(ExpressionNode node1, ExpressionNode node2)
        {
            return node1.Equals(node2);
        }

        #endregion

        #region Connection Handling

        /// <summary>
        /// Free memory and release substances
        /// used by current class instance
        /// </summary>
        public void Free()
        {
            // Drops the parser and the keyed parsed objects, detaches every handler InitCatalog
            // attached, and frees and clears the catalog. A later InitCatalog therefore creates a
            // new Scripting instance.
            this.Parser = null;
            this.parsedObjects = null;
            if (this.Catalog != null)
            {
                Catalog.OnCheckCancel -= checkCancel;
                Catalog.OnInitProgress -= initProgress;
                Catalog.OnIncrementProgress -= incrementProgress;
                if (CurrentProject.DoNotUseParser == false)
                {
                    Catalog.FormatProvider.QualifyObjectNames -= qualifier;
                    Catalog.FormatProvider.UnqualifyObjectNames -= unqualifier;
                    Catalog.FormatProvider.OnNormalizeExpression -= normalizeExpression;
                    Catalog.FormatProvider.OnAddWithEncryption -= addWithEncryption;
                    Catalog.FormatProvider.OnCompareExpressions -= compareExpressions;
                }
                Catalog.Free();
            }
            this.catalog = null;
            this.datasourceInfo = string.Empty;
        }

        /// <summary>
        /// Check is connection set correctly
        /// </summary>
        /// <returns>True if connection exists, false if not connected</returns>
        private bool CheckConnection()
        {
            // Offline sources count as connected without any query. For a live source, a trivial
            // batch with a 60-second timeout checks that the server still answers, and any
            // exception counts as disconnected.
            if (IsOffline)
            {
                return true;
            }

            if (!this.Connected)
                return false;

            // force re-check
            try
            {
                SqlCommand cmd = connectionmaster.CreateCommand();
                cmd.CommandTimeout = 60;
                cmd.CommandType = CommandType.Text;
                cmd.CommandText = "DECLARE @i int";
                cmd.ExecuteNonQuery();
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Checks connection state, if not connected sets the connection
        /// </summary>
        /// <returns>True if connection is set correctly, false if something goes wrong</returns>
        public bool TryConnect()
        {
            // Connect runs only when the check fails. For script-folder and source-control sources
            // this reaches Connect, which throws DiffApplicationException.
            return CheckConnection() ? true : Connect();
        }

        /// <summary>
        /// Close connection.
        /// </summary>
        public void CloseConnection()
        {
            datasourceInfo = string.Empty;
            this.connectionmaster.Close();
        }

        /// <summary>
        /// Closes connection with force.
        /// </summary>
        internal void CloseConnectionForce()
        {
            datasourceInfo = string.Empty;
            // Clearing the pool discards the pooled physical connection instead of returning it
            // for reuse.
            SqlConnection.ClearPool(this.connectionmaster);
            this.connectionmaster.Close();
        }
        /// <summary>
        /// Throws DiffApplicationException for snapshot sources. Backups are not rejected here.
        /// </summary>
        private SqlConnection Connection
        {
            get
            {
                if (DatabaseInfo.DiffSourceType == DiffDataSourceType.Snapshot)
                {
                    throw new DiffApplicationException(strings.IncorrectCallingConnectionInOfflineMode);
                }
                return connectionmaster;
            }
        }

        /// <summary>
        /// Every command built here gets a 7200-second timeout, compared with 60 seconds for the
        /// connection check.
        /// </summary>
        private SqlCommand Command(string sql)
        {
            SqlCommand cmd = Connection.CreateCommand();
            cmd.CommandTimeout = 7200;
            cmd.CommandText = sql;
            cmd.CommandType = CommandType.Text;
            return cmd;
        }

        /// <summary>
        /// Gets a value indicating whether connected.
        /// </summary>
        /// <value><c>true</c> if connected; otherwise, <c>false</c>.</value>
        public bool Connected
        {
            get
            {
                // State is tested as a bit flag, so only the Open bit matters.
                return (this.connectionmaster.State & ConnectionState.Open) == ConnectionState.Open;
            }
        }

        internal string CurrentUser
        {
            get { return currentUser; }
        }

        public int ServerVersion
        {
            get { return serverVersion; }
        }

        /// <summary>
        /// Shows the session's server name followed by a version label. The checks run from the
        /// highest level down and the first match wins. The "(Azure)" label is only reached when
        /// the version is below the Sql70 threshold and equal to the Azure value. Anything else
        /// keeps "(6.5)".
        /// </summary>
        public string DisplayServerName
        {
            get
            {
                string versionName = "(6.5)";
                if (this.serverVersion >= (int)ScriptCompatibilityLevel.Sql110)
                {
                    versionName = "(11.0)";
                }
                else if (this.serverVersion >= 100)
                {
                    if (this.serverVersion >= (int)ScriptCompatibilityLevel.Sql105)
                    {
                        versionName = "(10.5)";
                    }
                    else
                    {
                        versionName = "(10.0)";
                    }
                }
                else if (this.serverVersion >= (int)ScriptCompatibilityLevel.Sql90)
                {
                    versionName = "(9.0)";
                }
                else if (this.serverVersion >= (int)ScriptCompatibilityLevel.Sql80)
                {
                    versionName = "(8.0)";
                }
                else if (this.serverVersion >= (int)ScriptCompatibilityLevel.Sql70)
                {
                    versionName = "(7.0)";
                }
                else if( this.serverVersion == (int)ScriptCompatibilityLevel.Azure )
                {
                    versionName = "(Azure)";
                }

                return string.Format( "{0} {1}", currentSession.ServerName, versionName );
            }
        }

        /// <summary>
        /// Builds a repository location from the session for source-control sources and returns an
        /// empty string for every other source type or an unknown system name. "$" is removed from
        /// the project path. For example, with git, server "srv", repository "repo" and path
        /// "$/sql" the result is "srv/repo/sql".
        /// </summary>
        public string FullSourceControlRepositoryUrl
        {
            get
            {
                switch (DatabaseInfo.DiffSourceType)
                {
                    case DiffDataSourceType.SourceControl:
                        switch( DatabaseInfo.SourceControlType.ToLower( ) )
                        {
                            case "git":
                                return "" + DatabaseInfo.Server + "/" + DatabaseInfo.Repository + DatabaseInfo.ProjectPath.Replace( "$", "" );
                            case "mercurial":
                                return "" + DatabaseInfo.Server + "/" + DatabaseInfo.Repository + DatabaseInfo.ProjectPath.Replace( "$", "" );
                            case "subversion":
                                return "" + DatabaseInfo.Server + DatabaseInfo.ProjectPath.Replace( "$", "" );
                            case "team foundation server":
                                return "" + DatabaseInfo.Server + DatabaseInfo.ProjectPath.Replace( "$", "" );
                            case "perforce":
                                return DatabaseInfo.Depot + "/" + DatabaseInfo.Workspace;
                            default:
                                return string.Empty;
                        }
                    default:
                        return string.Empty;
                }
            }
        }

        /// <summary>
        /// The Azure values are matched by exact equality first, before the range checks. Ranges
        /// then map to the highest level reached, and any version of 100 or more below Sql110 maps
        /// to Sql105.
        /// </summary>
        public ScriptCompatibilityLevel ServerCompatibilityLevel
        {
            get
            {
                if( ServerVersion == (int)ScriptCompatibilityLevel.Azure )
                {
                    return ScriptCompatibilityLevel.Azure;
                }
                if( ServerVersion == (int)ScriptCompatibilityLevel.AzureDataWarehouse )
                {
                    return ScriptCompatibilityLevel.AzureDataWarehouse;
                }
                if (ServerVersion >= (int)ScriptCompatibilityLevel.Sql150)
                {
                    return ScriptCompatibilityLevel.Sql150;
                }
                if (ServerVersion >= (int)ScriptCompatibilityLevel.Sql140)
                {
                    return ScriptCompatibilityLevel.Sql140;
                }
                if (ServerVersion >= (int)ScriptCompatibilityLevel.Sql130)
                {
                    return ScriptCompatibilityLevel.Sql130;
                }
                if (ServerVersion >= (int)ScriptCompatibilityLevel.Sql120)
                {
                    return ScriptCompatibilityLevel.Sql120;
                }
                if (ServerVersion >= (int)ScriptCompatibilityLevel.Sql110)
                {
                    return ScriptCompatibilityLevel.Sql110;
                }                
                if (ServerVersion >= 100)
                {
                    return ScriptCompatibilityLevel.Sql105;
                }
                if (ServerVersion >= (int)ScriptCompatibilityLevel.Sql90)
                {
                    return ScriptCompatibilityLevel.Sql90;
                }
                // Below Sql90 the choice between Sql80 and Sql70 depends on DbVersion, not on
                // ServerVersion.
                if (DbVersion >= (int)ScriptCompatibilityLevel.Sql80)
                {
                    return ScriptCompatibilityLevel.Sql80;
                }
                return ScriptCompatibilityLevel.Sql70;
            }
        }

        private int GetSqlServerVersion()
        {
            string version;
            int res = 0;
            try
            {
                if (this.Connected)
                {
                    version = (string)Command("SELECT @@VERSION v").ExecuteScalar();
                    version = version.Replace("\r", "\n").Replace("\n\n", "\n").Replace("\n", "\r\n");
                    version = version.Replace("  ", " ");

                    int pos = version.IndexOf("Copyright");
                    string v1 = version.Substring(0, pos);

                    // Exactly one dotted version number must appear in the searched part; none or
                    // several raise an exception, which the catch turns into 0.
                    MatchCollection m = Regex.Matches(v1, @"([0-9]+)\.([0-9]+)\.([0-9]+)(\.([0-9]+))?");
                    if ((m == null) || (m.Count != 1))
                    {
                        throw new Exception("Unable to parse server version from [" + version + "]");
                    }

                    v1 = m[0].Value;
                    pos = v1.IndexOf(".");

                    res = (int)(Int32.Parse(v1.Substring(0, pos).Trim(), CultureInfo.InvariantCulture) * 10);

                    if (version.Contains("Azure"))
                    {
                        res *= (-1);
                    }
                }
            }
            catch
            {
                return 0;
            }

            return res;
        }

        /// <summary>
        /// Returns the edition text, or an empty string when disconnected or when the query fails.
        /// </summary>
        private string GetSqlServerEdition()
        {
            try
            {
                if (this.Connected)
                {
                    return (string)Command("SELECT SERVERPROPERTY('edition') As Edition").ExecuteScalar();
                }
            }
            catch { }
            return "";
        }

        /// <summary>
        /// Opens the live connection and records server version, database compatibility level,
        /// current user and the RDS flag. Any other source type throws DiffApplicationException. A
        /// failed pre-check returns false. An exception from Open or from the queries propagates.
        /// </summary>
        public bool Connect()
        {
            if (DatabaseInfo.DiffSourceType != DiffDataSourceType.Database)
            {
                throw new DiffApplicationException(strings.IncorrectCallingConnectionInOfflineMode);
            }
            if (!Commons.CheckConnection(DatabaseInfo))
            {
                return false;
            }
            CloseConnection();
            connectionmaster.ConnectionString = DatabaseInfo.ConnectionString;
            connectionmaster.Open();
            // When the session names no database, the database the login landed in is read back
            // and stored in the session.
            if (string.IsNullOrEmpty(DatabaseInfo.DatabaseName))
            {
                DatabaseInfo.DatabaseName = this.ExecuteScalar("select db_name()").ToString();
            }

            serverVersion = GetSqlServerVersion();
            // A positive version reads cmptlevel from sysdatabases. A zero or negative result
            // takes the Azure branches, so a failed version read, which returns 0, also sets the
            // Azure level.
            if (serverVersion > 0)
            {
                dbversion =
                    Convert.ToInt32(
                        this.ExecuteScalar(
                            "SELECT cmptlevel FROM master.dbo.sysdatabases WHERE name=DB_NAME()"));
            }
            else if( serverVersion == (int)ScriptCompatibilityLevel.AzureDataWarehouse )
            {
                this.dbversion = (int)ScriptCompatibilityLevel.AzureDataWarehouse;
            }
            else
            {
                this.dbversion = (int)ScriptCompatibilityLevel.Azure;
            }
            this.currentUser = GetCurrentUser();

            // The versions go into the project slots for this side, where the comparison reads
            // them.
            if (Index == ConnectionIndex.Master)
            {
                CurrentProject.Server1Version = this.serverVersion;
                CurrentProject.Db1Version = this.dbversion;
            }
            else
            {
                CurrentProject.Server2Version = this.serverVersion;
                CurrentProject.Db2Version = this.dbversion;
            }

            m_isAmazonRDS = this.IsAmazonRDS();

            return true;
        }

        internal bool IsAzure
        {
            get
            {
                return ServerVersion == (int)ScriptCompatibilityLevel.Azure ||
                       ServerVersion == (int)ScriptCompatibilityLevel.AzureDataWarehouse; 
            }
        }

        /// <summary>
        /// Treats a server whose ServerName starts with "EC2AMAZ-" as running on RDS. Query
        /// failures are logged and counted as not RDS.
        /// </summary>
        private bool IsAmazonRDS()
        {
            try
            {
                string serverName = (string)ExecuteScalar("SELECT cast(serverproperty('ServerName') as nvarchar(256))");

                return ( ( !string.IsNullOrEmpty(serverName) ) && ( serverName.StartsWith("EC2AMAZ-") ) );
            }
            catch( Exception ex )
            {
                Logger.Exception( ex );

                return false;
            }
        }

        /// <summary>
        /// Initialization of script folder datasource.
        /// It's needed to have all caracteristics of server (version, etc) correctly but
        /// we don't want to work on server because metadata are stored in ScriptFolder.
        /// </summary>
        /// <returns></returns>
        public bool InitializeScriptFolderDataSource()
        {
            // Only script-folder and source-control sources are accepted. The session must
            // implement IScriptFolderDatasource, because its compatibility level stands in as both
            // server and database version for this side.
            if (this.DatabaseInfo.DiffSourceType != DiffDataSourceType.SourceControl && this.DatabaseInfo.DiffSourceType != DiffDataSourceType.ScriptFolder)
            {
                throw new DiffApplicationException(strings.IncorrectCallingConnection);
            }
            if (Index == ConnectionIndex.Master)
            {
                CurrentProject.Server1Version = (int)((IScriptFolderDatasource)this.DatabaseInfo).CompatibilityLevel;
                CurrentProject.Db1Version = (int)((IScriptFolderDatasource)this.DatabaseInfo).CompatibilityLevel;
            }
            else
            {
                CurrentProject.Server2Version = (int)((IScriptFolderDatasource)this.DatabaseInfo).CompatibilityLevel;
                CurrentProject.Db2Version = (int)((IScriptFolderDatasource)this.DatabaseInfo).CompatibilityLevel;
            }

            // serverVersion and the catalog description take the folder's level here, but
            // dbversion is not changed by this method.
            this.serverVersion = (int)((IScriptFolderDatasource)this.DatabaseInfo).CompatibilityLevel;
            if (this.Catalog != null)
            {
                this.Catalog.Description.Version = (int)((IScriptFolderDatasource)this.DatabaseInfo).CompatibilityLevel;
            }
            return true;
        }

        /// <summary>
        /// Execute command and return the first column of the first row 
        /// in the result set returned by the command. 
        /// Additional columns or rows are ignored.
        /// </summary>
        /// <param name="sql">SQL command</param>
        /// <returns>Single object</returns>
        public object ExecuteScalar(string sql)
        {
            return this.Command(sql).ExecuteScalar();
        }

        /// <summary>
        /// The reader is handed to the caller open and must be closed by the caller. The connection
        /// must already be open.
        /// </summary>
        public SqlDataReader ExecuteReader(string sql)
        {
            return this.Command(sql).ExecuteReader();
        }

        /// <summary>
        /// SqlDataAdapter.Fill opens a closed connection itself and closes it again afterwards. The
        /// adapter is disposed even when Fill throws.
        /// </summary>
        public DataTable ExecuteDataTable(string sql)
        {
            DataTable res = new DataTable();
            SqlDataAdapter da = new SqlDataAdapter(sql, this.Connection);
            try
            {
                da.Fill(res);
            }
            finally
            {
                da.Dispose();
            }
            return res;
        }

        /// <summary>
        /// Check whether current user is dbo in database
        /// </summary>
        public bool IsDbo
        {
            get
            {
                //for script folders there is no db_owner role
                if( this.currentSession.DiffSourceType != DiffDataSourceType.Database ) return true;
                // Sources other than a live database count as owner. For a live database the query
                // runs on the open connection, and a result other than 1 gives false.
                return ((int)this.ExecuteScalar("SELECT IS_MEMBER('db_owner')") == 1);
            }
        }

        public bool IsSQL2K
        {
            get
            {
                return dbversion >= (int)ScriptCompatibilityLevel.Sql80;
            }
        }

        /// <summary>
        /// Check whether current user has administrative privileges
        /// </summary>
        public bool IsSysadmin
        {
            get
            {
                string sql = "SELECT IS_SRVROLEMEMBER('sysadmin')";
                // Queried on every read, so it needs an open connection each time.
                return ((int)this.ExecuteScalar(sql) == 1);
            }
        }

        public string DatasourceInfo
        {
            get { return datasourceInfo; }
        }

        public string FormatedSQLServerVersion
        {
            get
            {
                string version = "";
                try
                {
                    if (this.Connected)
                    {
                        // Line breaks are normalised to CRLF, the first line is indented by four
                        // spaces, and tabs become four spaces. The result is empty when
                        // disconnected or when the query fails.
                        version = (string)this.ExecuteScalar("SELECT @@VERSION v");
                        version = version.Replace("\r", "\n").Replace("\n\n", "\n").Replace("\n", "\r\n");
                        version = " ".PadRight(4) + version.Replace("\t", " ".PadRight(4));
                    }
                }
                catch
                {
                }
                return version;
            }
        }

        /// <summary>
        /// Builds the name list from the already-loaded catalog. It uses schemas for Sql90 and
        /// later or Azure compatibility, and users otherwise.
        /// </summary>
        private string[] GetUsersListInternal()
        {
            string[] res;
            IObjectsCollection coll;
            if (DbVersion >= (int)ScriptCompatibilityLevel.Sql90 || 
                (int)DbVersion == (int)ScriptCompatibilityLevel.Azure || (int)DbVersion == (int)ScriptCompatibilityLevel.AzureDataWarehouse )
            {
                coll = this.catalog.Schemas;
            }
            else
            {
                coll = this.catalog.Users;
            }

            res = new string[coll.Count];

            int i = 0;
            foreach (SqlObject c in coll)
            {
                res[i] = c.Name;
                i++;
            }

            return res;
        }

        public string[] GetUsersList()
        {
            string[] res;

            // Snapshot and backup sources answer from the loaded catalog without any connection.
            if (currentSession.DiffSourceType == DiffDataSourceType.Snapshot || currentSession.DiffSourceType == DiffDataSourceType.Backup)
            {
                return GetUsersListInternal();
            }

            if (currentSession.DiffSourceType == DiffDataSourceType.Database)
            {
                // A live database that cannot be reached returns null. The connection is closed in
                // the finally block below, even if it was open before this call.
                if (!TryConnect())
                    return null;


                try
                {
                    string sql;
                    ArrayList al = new ArrayList();
                    SqlDataReader dr = null;
                    int counter = 0;

                    try
                    {
                        if (DbVersion >= (int) ScriptCompatibilityLevel.Sql90 || (int)DbVersion == (int)ScriptCompatibilityLevel.Azure || (int)DbVersion == (int)ScriptCompatibilityLevel.AzureDataWarehouse)
                        {
                            sql = MetaDataQueries.sql_schemas();
                            dr = this.ExecuteReader(sql);
                        }
                        else
                        {
                            sql = MetaDataQueries.sql_dbusers();
                            dr = this.ExecuteReader(sql);
                        }

                        if (dr == null)
                            return null;
                        while (dr.Read())
                        {
                            // Cancellation is checked on rows 1, 101, 201 and so on, because the
                            // counter is tested before it is incremented.
                            if( counter++ % 100 == 0 )
                                CurrentProject.CheckCancel();

                            // Null and empty names are skipped, so the list only holds usable
                            // names.
                            if (!dr.IsDBNull(dr.GetOrdinal("name")))
                            {
                                string val = dr.GetString(dr.GetOrdinal("name"));

                                if( !string.IsNullOrEmpty( val ) )
                                {
                                    al.Add( val );
                                }
                            }
                        }
                    }
                    catch (SqlException e)
                    {
                        // A SqlException is rethrown as DiffApplicationException. Error number 229
                        // gets the message about missing rights.
                        if (e.Number == 229)
                        {
                            throw new DiffApplicationException("There was an error when loading users/schemas from data source '" + currentSession.DatabaseName + "' because of lack of rights.", e);
                        }
                        else
                        {
                            throw new DiffApplicationException("There was an error when loading users/schemas from data source " + currentSession.DatabaseName, e);
                        }
                    }
                    finally
                    {
                        if (dr != null)
                        {
                            dr.Close();
                        }
                    }
                    res = null;
                    // An empty result yields null, not an empty array.
                    if (al.Count > 0)
                    {
                        res = new string[al.Count];
                        int i = 0;
                        foreach (string v in al)
                        {
                            CurrentProject.CheckCancel();

                            res[i] = v;
                            i++;
                        }
                    }

                    return res;
                }
                finally
                {
                    CloseConnection();
                }
            }

            // Script-folder and source-control sources read schema or user objects from the
            // folder, using the file-name map of this side. ScriptFolderInfo must have been set up
            // by InitSF first.
            UpdateScriptPath( false );
            ArrayList lst = new ArrayList( );
            if (DbVersion >= (int)ScriptCompatibilityLevel.Sql90 || (int)DbVersion == (int)ScriptCompatibilityLevel.Azure || (int)DbVersion == (int)ScriptCompatibilityLevel.AzureDataWarehouse)
            {
                foreach (SqlObject o in this.ScriptFolderInfo.GetObjects(SqlObjClass.SqlSchema, this.IsSource ? this.CurrentProject.MapDbTypeToFileName1 : this.CurrentProject.MapDbTypeToFileName2))
                {
                    lst.Add(o.Name);
                }
            }
            else
            {
                foreach (SqlObject o in this.ScriptFolderInfo.GetObjects(SqlObjClass.User, this.IsSource ? this.CurrentProject.MapDbTypeToFileName1 : this.CurrentProject.MapDbTypeToFileName2))
                {
                    lst.Add(o.Name);
                }
            }

            return (string[])lst.ToArray( typeof( string ) );
        }

        /// <summary>
        /// Get current_user.
        /// </summary>
        /// <returns></returns>
        private string GetCurrentUser()
        {
            return (string)this.ExecuteScalar("SELECT CURRENT_USER");
        }

        /// <summary>
        /// Update scripts folder path.
        /// </summary>
        internal void UpdateScriptPath(bool forceRefresh)
        {
            // Requires ScriptFolderInfo, so InitSF must have run for a folder source. forceRefresh
            // is passed through to the helper.
            this.ScriptFolderInfo.SetFolderPath(this.currentSession.LocalScriptPath, forceRefresh);
        }

        /// <summary>
        /// Reloads a script-folder or source-control source and does nothing for other source
        /// types. Afterwards both version fields take the session's compatibility level and the
        /// expression cache is cleared.
        /// </summary>
        public void ReloadAndParseScriptFolder(bool refresh, bool doRetrievingFromSC, StringBuilder sbErrors)
        {
            if (currentSession.DiffSourceType == DiffDataSourceType.SourceControl ||
                currentSession.DiffSourceType == DiffDataSourceType.ScriptFolder)
            {
                // Parsed files are dropped when content is fetched from source control again, or
                // when a plain script folder is refreshed, so stale parse results are not reused.
                if (doRetrievingFromSC || (refresh && currentSession.DiffSourceType == DiffDataSourceType.ScriptFolder))
                {
                    this.ScriptFolderInfo.ClearParsedFiles();
                }

                UpdateScriptPath(refresh);

                // A freed catalog is recreated and handed to the folder helper before ReloadFolder
                // fills it.
                if (this.Catalog == null)
                {
                    InitCatalog();
                    ScriptFolderInfo.Catalog = Catalog;
                }
                this.ScriptFolderInfo.ReloadFolder(refresh, this.IsSource ? this.CurrentProject.MapDbTypeToFileName1 : this.CurrentProject.MapDbTypeToFileName2, sbErrors);
                // Folder sources are not offline, so this setter changes only dbversion.
                // serverVersion is then copied from it.
                this.DbVersion = (int)this.currentSession.CompatibilityLevel;
                this.serverVersion = this.DbVersion;
                this.parsedExpressions.Clear();
            }
        }

        /// <summary>
        /// Snapshot and backup sources are the offline ones. Every other source type counts as a
        /// live SQL connection, including script folders and source control.
        /// </summary>
        public ConnectionMode ConnectionMode
        {
            get
            {
                switch (currentSession.DiffSourceType)
                {
                    case DiffDataSourceType.Snapshot:
                    case DiffDataSourceType.Backup:
                        return ConnectionMode.Snapshot;
                    default:
                        return ConnectionMode.SQLConnection;
                }
            }
        }

        public bool IsOffline
        {
            get { return this.ConnectionMode == ConnectionMode.Snapshot; }
        }

        public bool IsOnline
        {
            get { return !(this.ConnectionMode == ConnectionMode.Snapshot); }
        }

        public bool Is2kCompatible
        {
            get { return this.DbVersion >= ( int )ScriptCompatibilityLevel.Sql80; }
        }

        public IDiffDatabaseInfo DatabaseInfo
        {
            get
            {
                return currentSession;
            }
            set
            {
                // The session field is readonly, so the getter always returns the same object. The
                // setter hands the incoming info to currentSession.Clone instead of replacing the
                // field.
                currentSession.Clone(value);
            }
        }

        /// <summary>
        /// Returns the Sql Server version
        /// </summary>
        public int DbVersion
        {
            // Offline sources report the version loaded from the snapshot or backup. Live and
            // folder sources report dbversion.
            get
            {
                if (this.IsOffline)
                {
                    return snapshotDbVersion;
                }
                return dbversion;
            }
            // When offline, both fields are updated so the getter and code reading dbversion
            // directly stay in agreement.
            set
            {
                if (this.IsOffline)
                {
                    snapshotDbVersion = value;
                }
                dbversion = value;
            }
        }

        public bool IsSql2005Compatible
        {
            get
            {
                return this.DbVersion >= ( int )ScriptCompatibilityLevel.Sql90;
            }
        }
        /// <summary>
        /// Returns Xml string from the current session with all data secured.
        /// </summary>
        /// <returns></returns>
        internal string GetDatasourceInfoForErrorReport()
        {
            return DiffSession.GetXmlStringForErrorReport(DatabaseInfo);
        }

        /// <summary>
        /// Gets or sets the catalog as XML string.
        /// </summary>
        /// <value>The catalog as XML string.</value>
        public string AsXml
        {
            get
            {
                // Serialises the session using this side's index. The forced store-password flag
                // is passed as the last argument.
                return DiffSession.GetXmlString(this.DatabaseInfo, (int)Index, false, this.m_forceStorePassword);
            }
            set
            {
                System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
                doc.LoadXml(value);
                System.Xml.XmlElement rootNode = doc.DocumentElement;

                // The XML is applied only when its root Index attribute equals this side. A
                // missing attribute reads as an empty string and makes int.Parse throw a
                // FormatException.
                if ((int)this.Index == int.Parse(rootNode.GetAttribute("Index")))
                {

                    DiffSession.ParseDatabaseInfoXml(this.DatabaseInfo, rootNode, true, false);
                }

            }
        }

        internal void ParseDatabaseInfoXml(string text)
        {
            System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
            doc.LoadXml(text);
            System.Xml.XmlElement rootNode = doc.DocumentElement;

            // Uses the same side check as the AsXml setter, but calls the parser overload that
            // takes one more true flag.
            if ((int)this.Index == int.Parse(rootNode.GetAttribute("Index")))
            {

                DiffSession.ParseDatabaseInfoXml(this.DatabaseInfo, rootNode, true, false, true);
            }
            
        }

        internal ScriptFolderInfo ScriptFolderInfo
        {
            get { return this.scriptFolderInfo; }
        }

        #region Datasource

        /// <summary>
        /// Assigning a different datasource frees the previous one and clears the expression cache.
        /// Assigning the same instance changes nothing.
        /// </summary>
        public IDatasource Datasource
        {
            set
            {
                if( datasource != value )
                {
                    if( datasource != null ) datasource.Free();
                    datasource = value;
                    //need to refresh expressions
                    //so recursion checking can be done correctly when we change datasource
                    //without changing catalog
                    this.parsedExpressions.Clear();
                }
            }
        }

        /// <summary>
        /// Loads or reloads this side's metadata through its datasource, reporting progress
        /// differently for GUI and console runs. A ECancelException is passed to the project, and
        /// isDatasourceLoaded then stays false. Other exceptions propagate.
        /// </summary>
        public void ReloadDatasource(bool forceRefresh)
        {
            if (currentSession.DiffSourceType == DiffDataSourceType.Backup ||
                currentSession.DiffSourceType == DiffDataSourceType.Snapshot)
            {
                // An already loaded snapshot or backup is not loaded again unless a refresh is
                // forced. Other source types reload on every call.
                if (this.isDatasourceLoaded && !forceRefresh)
                {
                    return;
                }
            }
            CurrentProject.StageStart(ProgressStage.Reloading, -1);
            if (currentSession.DiffSourceType == DiffDataSourceType.Backup)
            {
                if (!CoreProject.IsGuiMode)
                {
                    if (!this.isDatasourceLoaded)
                    {
                        CurrentProject.Message(string.Format("\tLoading '{0}'", DiffSession.GetFirstBackupName(currentSession)));
                    }
                }
                else
                {
                    CurrentProject.UpdateTotalProgress(string.Format(strings.ReloadingBackup, DatabaseInfo.DatasourceDisplayName));
                }
            }
            else if (currentSession.DiffSourceType == DiffDataSourceType.Snapshot)
            {
                if (CoreProject.IsGuiMode)
                {
                    CurrentProject.UpdateTotalProgress(string.Format(strings.ReloadingSnapshot, DatabaseInfo.SnapshotFilename));
                }
                else
                {
                    if (!this.isDatasourceLoaded)
                    {
                        CurrentProject.Message(string.Format("\tLoading '{0}'", currentSession.SnapshotFilename));
                    }
                }
                    
                CurrentProject.UpdateProgress(string.Format(strings.ReloadingSnapshot, DatabaseInfo.SnapshotFilename));
            }
            else
            {
                CurrentProject.UpdateTotalProgress(string.Format(strings.Reloading, DatabaseInfo.DatasourceDisplayName));
                CurrentProject.UpdateProgress(string.Format(strings.Reloading, DatabaseInfo.DatasourceDisplayName));
                CurrentProject.Message(string.Format(strings.Reloading, DatabaseInfo.DatasourceDisplayName));
            }
            // Cleared before loading, so a failed or cancelled load is never reported as loaded.
            this.isDatasourceLoaded = false;

            if (datasource != null)
            {
                // A forced refresh or a change of source type discards the datasource and the
                // catalog. InitCatalog then creates a new Scripting instance, and the factory
                // creates a matching datasource.
                if (forceRefresh || datasource.DatasourceType != currentSession.DiffSourceType)
                {
                    datasource.Free();
                    datasource = null;
                    catalog = null;
                }
            }
            if (datasource == null)
            {
                datasource = DatasourceFactory.CreateDataSource(this);
            }

            try
            {
                InitCatalog();
                datasource.Load(forceRefresh, this.Catalog);
                // After loading, the snapshot version, names and server version come from the
                // loaded catalog's description.
                snapshotDbVersion = Catalog.Description.Version;
                DatabaseInfo.ServerName = this.Catalog.Description.ServerName;
                DatabaseInfo.DatabaseName = this.Catalog.Description.Name;
                this.serverVersion = Catalog.Description.ServerVersion;
                // The project's database version slot receives dbversion, which this method does
                // not update.
                if (Index == ConnectionIndex.Master)
                {
                    CurrentProject.Server1Version = this.serverVersion;
                    CurrentProject.Db1Version = this.dbversion;
                }
                else
                {
                    CurrentProject.Server2Version = this.serverVersion;
                    CurrentProject.Db2Version = this.dbversion;
                }

                this.parsedExpressions.Clear();
                this.isDatasourceLoaded = true;
            }
            catch (ECancelException ex)
            {
                CurrentProject.HandleCancel(ex);
            }
        }

        #endregion

        #endregion

        #region IDisposable Members

        /// <summary>
        /// Releases unmanaged and - optionally - managed resources
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Only the SQL connection is released here. The catalog, parser and datasource are
        /// released through Free and the Datasource setter instead.
        /// </summary>
        protected void Dispose(bool disposing)
        {
            if (disposing && connectionmaster != null)
            {
                connectionmaster.Dispose();
            }
        }

        #endregion
    }
}
