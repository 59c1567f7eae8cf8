/*
 * Holds the settings that drive loading, comparing and scripting database objects, and exposes
 * them as one flat set of typed properties. Most properties forward to one of the option-group
 * objects created as readonly fields. Others keep their value in private fields of this class, or
 * in static fields shared by all instances. The constructor registers the groups in two lists.
 * AllOptions backs name lookup through GetOption, OptionExists and the Get/SetOption methods, and
 * is what SetDefaults resets. SerializedOptions is what OptionsToXml writes and OptionsFromXml
 * feeds. A process-wide instance sits in DefaultOptions, beside static helpers for the working,
 * export and sync-script locations.
 */
using SelsaRen.Diff.Shared.Common;
using SelsaRen.Diff.Shared.Engine.SourceControls;
using SelsaRen.Diff.Shared.UI.Options;
using SelsaRen.Common.Scripting;
using SelsaRen.Common.SC;
using System;
using System.Collections;
using System.IO;
using System.Xml;

namespace SelsaRen.Diff.Shared.Engine.Options
{
    /// <summary>
    /// class for AlneTor options
    /// </summary>
    public sealed class Options : Helper.DiffBaseClass, IScriptingOptions
    {
        /// <summary>
        /// Initial value of the static field behind Legal; Legal returns exactly this string until
        /// a caller assigns another one.
        /// </summary>
        public const string INSERT_LEGAL_TAG = "[Insert legal tag]";

        /// <summary>
        /// The groups are created once by field initializers and, being readonly, are never
        /// replaced. Field initializers run before the constructor body, so the list registration
        /// and the forwarding properties below always find them non-null.
        /// </summary>
        public readonly OptionsCommonGeneral CommonGeneral = new OptionsCommonGeneral();
        public readonly OptionsCommonOutputScript CommonOutputScript = new OptionsCommonOutputScript();
        public readonly OptionsStructureComparisonIgnoredOthers StructureComparisonIgnoredOthers = new OptionsStructureComparisonIgnoredOthers();
        public readonly OptionsStructureComparisonIgnoredTables StructureComparisonIgnoredTables = new OptionsStructureComparisonIgnoredTables();
        public readonly OptionsStructureComparisonOwners StructureComparisonOwners = new OptionsStructureComparisonOwners();
        public readonly OptionsStructureRenaming StructureRenaming = new OptionsStructureRenaming(); 
        public readonly OptionsStructureSynchronization StructureSynchronization = new OptionsStructureSynchronization();
        public readonly OptionsStructureSynchronizationOwners StructureSynchronizationOwners = new OptionsStructureSynchronizationOwners();
        public readonly OptionsStructureSynchronizationBackup StructureSynchronizationBackup = new OptionsStructureSynchronizationBackup();
        public readonly OptionsStructureLoadingObjects StructureLoadingObjects = new OptionsStructureLoadingObjects();
        public readonly PreSyncOptions PreSynchronizationOptions = new PreSyncOptions();
        /// <summary>
        /// Both scripts share one type and are told apart only by the name string passed to their
        /// constructor.
        /// </summary>
        public readonly ProcessingScript PreProcessingScript = new ProcessingScript("PreProcessingScript");
        public readonly ProcessingScript PostProcessingScript = new ProcessingScript("PostProcessingScript");

        /// <summary>
        /// CoreState and StructureLoadingObjects are registered in AllOptions but not in
        /// SerializedOptions. They take part in name lookup and SetDefaults, yet OptionsToXml does
        /// not write them.
        /// </summary>
        public readonly OptionsCoreState CoreState = new OptionsCoreState();

        public readonly PackageOptions Package = new PackageOptions();

        public readonly ScriptHeader ScriptHeader = new ScriptHeader();

        /// <summary>
        /// SSISOptions is the reverse: it is serialized but absent from AllOptions. GetOption and
        /// OptionExists never find its options, and SetDefaults does not reset it.
        /// </summary>
        public readonly SSISOptions SSISOptions = new SSISOptions();
        

        /// <summary>
        /// Groups searched in insertion order by name lookup and reset by SetDefaults. Each foreach
        /// over this ArrayList casts its items to OptionGroup, so adding any other kind of object
        /// here would raise InvalidCastException in those loops.
        /// </summary>
        public readonly ArrayList AllOptions = new ArrayList();

        /// <summary>
        /// Groups read and written as XML. Their order here is the order in which OptionsToXml
        /// concatenates their fragments and in which OptionsFromXml hands them the input string.
        /// </summary>
        public readonly ArrayList SerializedOptions = new ArrayList();

        #region Variables

        /// <summary>
        /// The settings from here on live in private fields of this class, outside any option
        /// group. GetOption cannot reach them, SetDefaults does not reset them and OptionsToXml
        /// does not include them, so their values last only as long as this instance.
        /// </summary>
        private bool checkDifferencesInNameOwner;
        
        /// <summary>
        /// Several of these fields start as true, this one among them, so a new instance begins
        /// with those behaviours already switched on.
        /// </summary>
        private bool processDatasourcesAsNotEmpty = true;

        private bool m_defaultDatabaseNameInited = true;

        private bool ignoreAnsiPadding = true;

        private bool ignoreXmlSchemaCollection;

        private bool ignoreReformattingObjectNames;

        private bool ignoreEnabledState;

        private bool dontScriptFulltextIndexesInsideTable = true;

        /// <summary>
        /// Created in the constructor rather than here, because a field initializer cannot refer to
        /// the instance field StructureLoadingObjects.
        /// </summary>
        private DiffLoadOption load;

        /// <summary>
        /// Starts at If_differ. When it is As_is, the four Suppress properties below read as true
        /// whatever their stored options hold.
        /// </summary>
        private ObjectScriptType scriptType = ObjectScriptType.If_differ;

        private bool is2kCompatible = true;

        private bool addOwnerCommentForParser;

        private bool useComplexErrorHandlingBlock;

        private bool useMultilineOwnerCommentForParser;

        private bool ignoreLoadingErrors;

        private bool lightLoadingWithoutScript;

        private bool alwaysCreate2005Objects;

        /// <summary>
        /// Encoding.Unicode is UTF-16 with little-endian byte order, so scripts are encoded that
        /// way unless a caller changes it.
        /// </summary>
        private System.Text.Encoding scriptEncoding = System.Text.Encoding.Unicode;

        /// <summary>
        /// Both compatibility levels start at SQL2000 and are independent fields; nothing in this
        /// class keeps them in step.
        /// </summary>
        private ScriptCompatibilityLevel scriptCompatibility = ScriptCompatibilityLevel.SQL2000;

        private ScriptCompatibilityLevel requiredScriptCompatibility = ScriptCompatibilityLevel.SQL2000;

        private bool useBlankDelimiter;

        private bool enforceScriptingIgnoredSubobjects;

        private bool checkObjectBeforeDrop;

        private bool checkObjectBeforeCreate;

        private bool dontDropPermissions;

        private bool dontScriptTriggersAndProcedures;

        private bool ignoreIndexFilter;

        private bool ignoreIndexSpatial;

        private bool useMultiLineTransactionStatement;

        private bool loadCLRObjects = true;

        private bool useMappedOwners;

        private bool scriptAssemblyFiles = true;

		private bool enforceSyncingSubobjectsNames = true;

        private bool dontDropReferencesForTables = true;

        private bool scriptSystemObjectsForParser;

        private bool reloadObjectsToScripter = true;

        private bool treatEncryptedObjectsAsDifferent;

        private bool alwaysLoadUsersAndSchemas = true;

        private bool useFnListExtendedProperty = true;

        private bool dontFreeBeforeReload;

        #region general option

        #region general permissions
        public bool CheckDifferencesInNameOwner
        {
            get { return checkDifferencesInNameOwner; }
            set { checkDifferencesInNameOwner = value; }
        }
        #endregion
        #region objects to load

        #region To load
        public bool ProcessDatasourcesAsNotEmpty
        {
            get { return processDatasourcesAsNotEmpty; }
            set { processDatasourcesAsNotEmpty = value; }
        }

        public bool DefaultDatabaseNameInited
        {
            get { return m_defaultDatabaseNameInited; }
            set { m_defaultDatabaseNameInited = value; }
        }
        #endregion

        #endregion

        #endregion

        #endregion
        /// <summary>
        /// Fills the two group lists and the load table; every group referenced here already exists
        /// because field initializers ran first.
        /// </summary>
        public Options()
        {
            //insert options group in the list
            AllOptions.Add(CommonGeneral);
            // Order matters for lookup: GetOption returns the option from the first group that
            // reports the name. If two groups held the same name, the one registered earlier here
            // would win.
            AllOptions.Add(CommonOutputScript);
            AllOptions.Add(StructureComparisonIgnoredOthers);
            AllOptions.Add(StructureComparisonIgnoredTables);
            AllOptions.Add(StructureComparisonOwners);
            AllOptions.Add(StructureRenaming);
            AllOptions.Add(StructureSynchronization);
            AllOptions.Add(StructureSynchronizationOwners);
            AllOptions.Add(StructureSynchronizationBackup);
            AllOptions.Add(StructureLoadingObjects);
            AllOptions.Add(PreSynchronizationOptions);
            AllOptions.Add(PreProcessingScript);
            AllOptions.Add(PostProcessingScript);
            AllOptions.Add(CoreState);
            AllOptions.Add(Package);
            AllOptions.Add(ScriptHeader);

            //inser option here to be Serialized
            SerializedOptions.Add(CommonGeneral);
            // Backup is registered before Owners here, unlike in AllOptions, so their XML
            // fragments come out in that order.
            SerializedOptions.Add(CommonOutputScript);
            SerializedOptions.Add(StructureComparisonIgnoredOthers);
            SerializedOptions.Add(StructureComparisonIgnoredTables);
            SerializedOptions.Add(StructureComparisonOwners);
            SerializedOptions.Add(StructureRenaming);
            SerializedOptions.Add(StructureSynchronization);
            SerializedOptions.Add(StructureSynchronizationBackup);
            SerializedOptions.Add(StructureSynchronizationOwners);
            SerializedOptions.Add(PreSynchronizationOptions);
            SerializedOptions.Add(PreProcessingScript);
            SerializedOptions.Add(PostProcessingScript);
            SerializedOptions.Add(Package);
            SerializedOptions.Add(ScriptHeader);
            SerializedOptions.Add(SSISOptions);
            // Must be assigned before the Load.Add calls below, since Load just returns this field
            // and would still be null otherwise.
            load = new DiffLoadOption(StructureLoadingObjects);

            // Registers the object classes Load covers; the LoadXxx properties further down read
            // and write entries keyed by these same SqlObjClass values.
            Load.Add(SqlObjClass.SQL_USER);
            Load.Add(SqlObjClass.SQL_ROLE);
            Load.Add(SqlObjClass.SQL_DATATYPE);
            Load.Add(SqlObjClass.SQL_DEFAULT);
            Load.Add(SqlObjClass.SQL_RULE);
            Load.Add(SqlObjClass.SQL_FUNCTION);
            Load.Add(SqlObjClass.SQL_PROCEDURE);
            Load.Add(SqlObjClass.SQL_TRIGGER);
            Load.Add(SqlObjClass.SQL_VIEW);
            Load.Add(SqlObjClass.SQL_TABLE);
            Load.Add(SqlObjClass.SQL_APPLICATION_ROLE);
            Load.Add(SqlObjClass.SQL_EXTENDED_PROPERTY);
            Load.Add(SqlObjClass.SQL_FILE_GROUP);
            Load.Add(SqlObjClass.SQL_ASSEMBLY);

            Load.Add(SqlObjClass.SQL_SCHEMA);
            Load.Add(SqlObjClass.SQL_PARTITION_FUNCTION);
            Load.Add(SqlObjClass.SQL_PARTITION_SCHEME);
            Load.Add(SqlObjClass.SQL_TYPE);
            Load.Add(SqlObjClass.SQL_INTERNAL_TABLE);
            Load.Add(SqlObjClass.SQL_SYNONYM);
            Load.Add(SqlObjClass.SQL_XML_SCHEMA_COLLECTION);
            Load.Add(SqlObjClass.SQL_FULLTEXT_CATALOG);
            Load.Add(SqlObjClass.SQL_AGGREGATE);
            Load.Add(SqlObjClass.SQL_MESSAGE_TYPE);
            Load.Add(SqlObjClass.SQL_CONTRACT);
            Load.Add(SqlObjClass.SQL_QUEUE);
            Load.Add(SqlObjClass.SQL_SERVICE);
            Load.Add(SqlObjClass.SQL_ROUTE);
            Load.Add(SqlObjClass.SQL_XML_INDEX);
            Load.Add(SqlObjClass.SQL_EXTENDEDPROPERTY_LIST);
            Load.Add(SqlObjClass.SQL_SEQUENCE);
            Load.Add(SqlObjClass.SQL_FULLTEXT_STOPLIST);
            Load.Add(SqlObjClass.SQL_SECURITY_POLICY);
        }

        /// <summary>
        /// Runs on the finalizer thread whenever the collector reclaims an instance, at no
        /// predictable moment. The instance held in DefaultOptions stays reachable while it is
        /// stored there.
        /// </summary>
        ~Options()
        {
            Save();
        }

        public void Save()
        {
        }

        #region static compare options

        /// <summary>
        /// Static fields initialize in textual order, so this map exists before defOptions runs the
        /// full constructor during type initialization.
        /// </summary>
        private static readonly SelsaRen.Common.SC.DbTypeToFileNameMap mapDbTypeToFileName = ScriptFolderInfo.CreateDbTypeToFileNameMap();

        /// <summary>
        /// Process-wide instance built during type initialization, before any caller can reach
        /// DefaultOptions.
        /// </summary>
        private static Options defOptions = new Options();

        public static SelsaRen.Common.SC.DbTypeToFileNameMap MapDbTypeToFileName
        {
            get { return mapDbTypeToFileName; }
            set
            {
                // The readonly map object itself is never replaced. A null value calls Reset on
                // it, and any other value is handed to InitFrom, so references taken earlier from
                // the getter keep pointing at the same object.
                if (value == null)
                {
                    mapDbTypeToFileName.Reset();
                }
                else
                {
                    mapDbTypeToFileName.InitFrom(value);
                }
            }
        }
        /// <summary>
        /// The setter swaps the stored reference rather than changing contents, so code that cached
        /// the previous instance keeps reading that instance's values.
        /// </summary>
        public static Options DefaultOptions
        {
            get { return defOptions; }
            set { defOptions = value; }
        }

        /// <summary>
        /// Returns &lt;Personal folder&gt;\SelsaRen\SelsaRen Diff and creates it when it is
        /// missing. Any failure, including one while creating the folder, falls back to the process
        /// current directory, so callers always get a non-empty path.
        /// </summary>
        public static string GetDefaultWorkingDirectory()
        {
            try
            {
                // For example, a Personal folder of C:\Users\Me\Documents gives
                // C:\Users\Me\Documents\SelsaRen\SelsaRen Diff.
                string path = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                path = Path.Combine(path, "SelsaRen");
                path = Path.Combine(path, "SelsaRen Diff");
				if (!Directory.Exists(path))
				{
					Directory.CreateDirectory(path);
				}
                return path;
            }
            catch (Exception)
            {
                // Exceptions from GetFolderPath, Path.Combine and CreateDirectory all end here.
                // The directory returned in this case is neither checked nor created.
                return Environment.CurrentDirectory;
            }

        }

        /// <summary>
        /// Adds an Export subfolder under GetDefaultWorkingDirectory and creates it if missing.
        /// Unlike that method, a failure returns string.Empty after logging, so callers must check
        /// for an empty result before combining further paths with it.
        /// </summary>
        public static string GetExportDirectory()
        {
            try
            {
                // If the working directory fell back to the current directory, Export is created
                // beneath the current directory instead.
                string path = GetDefaultWorkingDirectory();
                path = Path.Combine(path, "Export");
                if (!Directory.Exists(path))
                {
                    Directory.CreateDirectory(path);
                }
                return path;
            }
            catch (Exception e)
            {
                // Only the exception message reaches the log; the exception type and stack trace
                // are not recorded.
                AppLog.Info("Error creating Export folder in MyDocuments:\r\n" + e.Message);
                return string.Empty;
            }
        }

        /// <summary>
        /// The value lives in the GuiOptions singleton, not in this class. These static properties
        /// therefore read and write one shared value, no matter which Options instance a caller is
        /// working with.
        /// </summary>
        public static string DefaultSyncScriptPath
        {
            get { return GuiOptions.Instance.DefaultSyncScriptPath; }
            set { GuiOptions.Instance.DefaultSyncScriptPath = value; }
        }

        public static string DefaultSyncScriptFileName
        {
            get { return GuiOptions.Instance.DefaultSyncScriptFileName; }
            set { GuiOptions.Instance.DefaultSyncScriptFileName = value; }
        }

        #endregion

        #region general options
        public bool IncludeError
        {
            get { return CommonGeneral.IncludeError; }
            set { CommonGeneral.IncludeError = value; }
        }

        public bool AutoCompare
        {
            get { return CommonGeneral.AutoCompare; }
            set { CommonGeneral.AutoCompare = value; }
        }
        #endregion

        #region script header options
        /// <summary>
        /// The header settings below keep static fields behind instance properties. Setting
        /// UseAuthor, Author, UseLegal, Legal or UseHeaderDateTime on any instance, DefaultOptions
        /// included, changes it for all instances.
        /// </summary>
        private static bool s_useAuthor = true;

        public bool UseAuthor
        {
            get { return s_useAuthor; }
            set { s_useAuthor = value; }
        }

        /// <summary>
        /// The initial author text comes from the localized resource string InsertAuthorName.
        /// </summary>
        private static string author = SelsaRen.Diff.Shared.Properties.strings.InsertAuthorName;

        public string Author
        {
            get { return author; }
            set { author = value; }
        }

        private static bool s_useLegal = true;

        public bool UseLegal
        {
            get { return s_useLegal; }
            set { s_useLegal = value; }
        }

        private static string legal = INSERT_LEGAL_TAG;
        public string Legal
        {
            get { return legal; }
            set { legal = value; }
        }

        private static bool s_useHeaderDateTime = true;

        public bool UseHeaderDateTime
        {
            get { return s_useHeaderDateTime; }
            set { s_useHeaderDateTime = value; }
        }

        /// <summary>
        /// Reads true whenever ScriptType is As_is, without consulting the stored option; otherwise
        /// it looks the option up by name. Example: with ScriptType As_is, setting this to false
        /// stores false, yet the getter still returns true until ScriptType changes.
        /// </summary>
        public bool SuppressScriptHeader
        {
            get { return ScriptType == ObjectScriptType.As_is ? true : GetOptionAsBoolean("SuppressScriptHeader"); }
            // The setter always writes through to the named option, whatever ScriptType is. It
            // throws DiffApplicationException if no group in AllOptions has that name.
            set { GetOption("SuppressScriptHeader").AsBoolean = value; }
        }

        /// <summary>
        /// This and the two properties after it follow the same As_is rule, each keyed by an option
        /// name equal to its property name. If the option is renamed in its group, these fail at
        /// run time rather than at compile time.
        /// </summary>
        public bool SuppressMessagesForEqual
        {
            get { return ScriptType == ObjectScriptType.As_is ? true : GetOptionAsBoolean("SuppressMessagesForEqual"); }
            set { GetOption("SuppressMessagesForEqual").AsBoolean = value; }
        }

        public bool SuppressComments
        {
            get { return ScriptType == ObjectScriptType.As_is ? true : GetOptionAsBoolean("SuppressComments"); }
            set { GetOption("SuppressComments").AsBoolean = value; }
        }

        public bool SuppressPrintStatements
        {
            get { return ScriptType == ObjectScriptType.As_is ? true : GetOptionAsBoolean("SuppressPrintStatements"); }
            set { GetOption("SuppressPrintStatements").AsBoolean = value; }
        }


        #endregion

        #region Schema metadata

        #region Ignored others

        /// <summary>
        /// Properties in this region forward to StructureComparisonIgnoredOthers, a group that sits
        /// in both lists, so they are serialized with it and reset by SetDefaults.
        /// </summary>
        public bool IgnoreNewObjects
        {
            get { return StructureComparisonIgnoredOthers.IgnoreNewObjects; }
            set { StructureComparisonIgnoredOthers.IgnoreNewObjects = value; }
        }

        public bool IgnorePermissions
        {
            get { return StructureComparisonIgnoredOthers.IgnorePermissions; }
            set { StructureComparisonIgnoredOthers.IgnorePermissions = value; }
        }

        public bool IgnoreDatabaseProperties
        {
            get { return StructureComparisonIgnoredOthers.IgnoreDatabaseProperties; }
            set { StructureComparisonIgnoredOthers.IgnoreDatabaseProperties = value; }
        }

        public bool IgnoreAuthorization
        {
            get { return StructureComparisonIgnoredOthers.IgnoreAuthorization; }
            set { StructureComparisonIgnoredOthers.IgnoreAuthorization = value; }
        }

        /// <summary>
        /// Unlike its neighbours, this and IgnoreXmlSchemaCollection are private fields of this
        /// class, so they stay outside that group's serialization and defaults.
        /// </summary>
        public bool IgnoreAnsiPadding
        {
            get { return ignoreAnsiPadding; }
            set { ignoreAnsiPadding = value; }
        }

        public bool IgnoreXmlSchemaCollection
        {
            get { return ignoreXmlSchemaCollection; }
            set { ignoreXmlSchemaCollection = value; }
        }

        public bool IgnoreServerAndDatabaseInSynonyms
        {
            get { return StructureComparisonIgnoredOthers.IgnoreServerAndDatabaseInSynonyms; }
            set { StructureComparisonIgnoredOthers.IgnoreServerAndDatabaseInSynonyms = value; }
        }

        public bool IgnoreANSIOptions
        {
            get { return StructureComparisonIgnoredOthers.IgnoreANSIOptions; }
            set { StructureComparisonIgnoredOthers.IgnoreANSIOptions = value; }
        }

        public bool IgnoreCaseInNames
        {
            get { return StructureComparisonIgnoredOthers.IgnoreCaseInNames; }
            set { StructureComparisonIgnoredOthers.IgnoreCaseInNames = value; }
        }

        /// <summary>
        /// Also a private field rather than a group option, with the same consequences as
        /// IgnoreAnsiPadding.
        /// </summary>
        public bool IgnoreReformattingObjectNames
        {
            get { return ignoreReformattingObjectNames; }
            set { ignoreReformattingObjectNames = value; }
        }

        public bool IgnoreExtendedProperties
        {
            get { return StructureComparisonIgnoredOthers.IgnoreExtendedProperties; }
            set { StructureComparisonIgnoredOthers.IgnoreExtendedProperties = value; }
        }

        public bool IgnoreComments
        {
            get { return StructureComparisonIgnoredOthers.IgnoreComments; }
            set { StructureComparisonIgnoredOthers.IgnoreComments = value; }
        }

        public bool IgnoreSystemObjects
        {
            get { return StructureComparisonIgnoredOthers.IgnoreSystemObjects; }
            set { StructureComparisonIgnoredOthers.IgnoreSystemObjects = value; }
        }

        public bool LoadSystemObjects
        {
            get
            {
                // An inverse view sharing the storage of IgnoreSystemObjects, so the two can never
                // disagree. Setting LoadSystemObjects to true stores IgnoreSystemObjects as false,
                // and reading it back returns true.
                return !IgnoreSystemObjects;
            }
            set
            {
                IgnoreSystemObjects = !value;
            }
        }

        public bool IgnoreSpace
        {
            get { return StructureComparisonIgnoredOthers.IgnoreSpace; }
            set { StructureComparisonIgnoredOthers.IgnoreSpace = value; }
        }

        public bool IgnoreCase
        {
            get { return StructureComparisonIgnoredOthers.IgnoreCase; }
            set { StructureComparisonIgnoredOthers.IgnoreCase = value; }
        }

        public bool IgnoreWithEncryption
        {
            get { return StructureComparisonIgnoredOthers.IgnoreWithEncryption; }
            set { StructureComparisonIgnoredOthers.IgnoreWithEncryption = value; }
        }

        public bool IgnoreInvalidObjects
        {
            get { return StructureComparisonIgnoredOthers.IgnoreInvalidObjects; }
            set { StructureComparisonIgnoredOthers.IgnoreInvalidObjects = value; }
        }

        #endregion

        #region Ignored tables

        /// <summary>
        /// Properties in this region forward to StructureComparisonIgnoredTables, which is both
        /// looked up by name and serialized.
        /// </summary>
        public bool IgnoreBoundDefaults
        {
            get { return StructureComparisonIgnoredTables.IgnoreBoundDefaults; }
            set { StructureComparisonIgnoredTables.IgnoreBoundDefaults = value; }
        }

        public bool IgnoreLockEscalation
        {
            get { return StructureComparisonIgnoredTables.IgnoreLockEscalation; }
            set { StructureComparisonIgnoredTables.IgnoreLockEscalation = value; }
        }

        public bool IgnoreBoundRules
        {
            get { return StructureComparisonIgnoredTables.IgnoreBoundRules; }
            set { StructureComparisonIgnoredTables.IgnoreBoundRules = value; }
        }

        public bool IgnoreCollations
        {
            get { return StructureComparisonIgnoredTables.IgnoreCollations; }
            set { StructureComparisonIgnoredTables.IgnoreCollations = value; }
        }

        public bool IgnoreColumnOrders
        {
            get { return StructureComparisonIgnoredTables.IgnoreColumnOrders; }
            set { StructureComparisonIgnoredTables.IgnoreColumnOrders = value; }
        }

        public bool IgnoreChecks
        {
            get { return StructureComparisonIgnoredTables.IgnoreChecks; }
            set { StructureComparisonIgnoredTables.IgnoreChecks = value; }
        }

        public bool IgnoreDefaults
        {
            get { return StructureComparisonIgnoredTables.IgnoreDefaults; }
            set { StructureComparisonIgnoredTables.IgnoreDefaults = value; }
        }

        public bool IgnoreConstraintNames
        {
            get { return StructureComparisonIgnoredTables.IgnoreConstraintNames; }
            set { StructureComparisonIgnoredTables.IgnoreConstraintNames = value; }
        }

        public bool IgnoreFileGroups
        {
            get { return StructureComparisonIgnoredTables.IgnoreFileGroups; }
            set { StructureComparisonIgnoredTables.IgnoreFileGroups = value; }
        }

        public bool IgnoreDataCompression
        {
            get { return StructureComparisonIgnoredTables.IgnoreDataCompression; }
            set { StructureComparisonIgnoredTables.IgnoreDataCompression = value; }
        }

        public bool IgnoreChangeTracking
        {
            get { return StructureComparisonIgnoredTables.IgnoreChangeTracking; }
            set { StructureComparisonIgnoredTables.IgnoreChangeTracking = value; }
        }

        public bool IgnoreNextFileGroups
        {
            get { return StructureComparisonIgnoredTables.IgnoreNextFileGroups; }
            set { StructureComparisonIgnoredTables.IgnoreNextFileGroups = value; }
        }

        public bool IgnoreForeignKeys
        {
            get { return StructureComparisonIgnoredTables.IgnoreForeignKeys; }
            set { StructureComparisonIgnoredTables.IgnoreForeignKeys = value; }
        }

        public bool IgnoreFullTextIndexes
        {
            get { return StructureComparisonIgnoredTables.IgnoreFullTextIndexes; }
            set { StructureComparisonIgnoredTables.IgnoreFullTextIndexes = value; }
        }

        public bool IgnoreIndexesName
        {
            get { return StructureComparisonIgnoredTables.IgnoreIndexesName; }
            set { StructureComparisonIgnoredTables.IgnoreIndexesName = value; }
        }

        public bool IgnoreIndexes
        {
            get { return StructureComparisonIgnoredTables.IgnoreIndexes; }
            set { StructureComparisonIgnoredTables.IgnoreIndexes = value; }
        }

        public bool IgnorePrimaryKeys
        {
            get { return StructureComparisonIgnoredTables.IgnorePrimaryKeys; }
            set { StructureComparisonIgnoredTables.IgnorePrimaryKeys = value; }
        }

        public bool IgnoreSecondaryAttributes
        {
            get { return StructureComparisonIgnoredTables.IgnoreSecondaryAttributes; }
            set { StructureComparisonIgnoredTables.IgnoreSecondaryAttributes = value; }
        }

        /// <summary>
        /// Constant true with no setter, so system statistics are reported as ignored whatever the
        /// configuration holds.
        /// </summary>
        public bool IgnoreSystemStatistics
        {
            get { return true; }
        }

        public bool IgnoreStatistics
        {
            get { return StructureComparisonIgnoredTables.IgnoreStatistics; }
            set { StructureComparisonIgnoredTables.IgnoreStatistics = value; }
        }

        public bool IgnoreUniques
        {
            get { return StructureComparisonIgnoredTables.IgnoreUniques; }
            set { StructureComparisonIgnoredTables.IgnoreUniques = value; }
        }

        public bool IgnoreUserDefinedDataTypes
        {
            get { return StructureComparisonIgnoredTables.IgnoreUserDefinedDataTypes; }
            set { StructureComparisonIgnoredTables.IgnoreUserDefinedDataTypes = value; }
        }
        
        #endregion     

        #region owners

        public FilteringOwners CompareObjectsOwnedBy
        {
            get { return StructureComparisonOwners.CompareObjectsOwnedBy; }
            set { StructureComparisonOwners.CompareObjectsOwnedBy = value; }
        }

        public MatchingOwners MatchingObjOwners
        {
            get { return StructureComparisonOwners.MatchingObjOwners; }
            set { StructureComparisonOwners.MatchingObjOwners = value; }
        }
        #endregion

        #region renaming

        public bool AssociateSimilar
        {
            get { return StructureRenaming.AssociateSimilar; }
            set { StructureRenaming.AssociateSimilar = value; }
        }

        /// <summary>
        /// Stored as given; no range check happens at this level.
        /// </summary>
        public int DegreeOfSimilarity
        {
            get { return StructureRenaming.DegreeOfSimilarity; }
            set { StructureRenaming.DegreeOfSimilarity = value; }
        }
        #endregion

        #endregion

        #region structure syncronyzation
        public bool IncludeDependentObjects
        {
            get { return StructureSynchronization.IncludeDependentObjects; }
            set { StructureSynchronization.IncludeDependentObjects = value; }
        }

        public bool UseDropCreateInsteadOfAlter
        {
            get { return StructureSynchronization.UseDropCreateInsteadOfAlter; }
            set { StructureSynchronization.UseDropCreateInsteadOfAlter = value; }
        }

        public bool UseDropCreateInsteadOfAlterTables
        {
            get { return StructureSynchronization.UseDropCreateInsteadOfAlterTables; }
            set { StructureSynchronization.UseDropCreateInsteadOfAlterTables = value; }
        }

        /// <summary>
        /// This property and OwnersIncludingType below are two names for the same
        /// StructureSynchronizationOwners value, so writing either one changes both.
        /// </summary>
        public IncludingOwners IncludingOwnersType
        {
            get { return StructureSynchronizationOwners.OwnersIncludingType; }
            set { StructureSynchronizationOwners.OwnersIncludingType = value; }
        }

        public bool ManageOwners
        {
            get { return StructureSynchronizationOwners.ManageOwners; }
            set { StructureSynchronizationOwners.ManageOwners = value; }
        }

        /// <summary>
        /// IgnoreEnabledState and DontScriptFulltextIndexesInsideTable are local fields even though
        /// they sit among the synchronization properties; the latter starts as true.
        /// </summary>
        public bool IgnoreEnabledState
        {
            get { return ignoreEnabledState; }
            set { ignoreEnabledState = value; }
        }

        public bool DontScriptFulltextIndexesInsideTable
        {
            get { return dontScriptFulltextIndexesInsideTable; }
            set { dontScriptFulltextIndexesInsideTable = value; }
        }

        public IncludingOwners OwnersIncludingType
        {
            get { return StructureSynchronizationOwners.OwnersIncludingType; }
            set { StructureSynchronizationOwners.OwnersIncludingType = value; }
        }
        #endregion

        #region backup

        /// <summary>
        /// Backup and BackupPath forward to StructureSynchronizationBackup; BackupPath is stored as
        /// given, with no checks at this level.
        /// </summary>
        public bool Backup
        {
            get { return StructureSynchronizationBackup.Backup; }
            set { StructureSynchronizationBackup.Backup = value; }
        }

        /// <summary>
        /// Read-only and derived from two groups: true only when
        /// StructureSynchronization.ScriptUseForDatabase and Backup are both true. Example: Backup
        /// true with ScriptUseForDatabase false gives false.
        /// </summary>
        public bool ScriptBackupCode
        {
            get { return StructureSynchronization.ScriptUseForDatabase && Backup; }
        }

        public string BackupPath
        {
            get { return StructureSynchronizationBackup.BackupPath; }
            set { StructureSynchronizationBackup.BackupPath = value; }
        }

        #endregion
        #region to load

        /// <summary>
        /// These server-level load flags always read false and discard writes. No Load entry or
        /// option group backs them, so setting them has no effect.
        /// </summary>
        public bool LoadAlerts
        {
            get { return false; }
            set { }
        }

        public bool LoadBackupDevicies
        {
            get { return false; }
            set { }
        }

        public bool LoadJobHistories
        {
            get { return false; }
            set { }
        }

        public bool LoadJobs
        {
            get { return false; }
            set { }
        }

        public bool LoadLinkedServers
        {
            get { return false; }
            set { }
        }

        public bool LoadLogins
        {
            get { return false; }
            set { }
        }

        public bool LoadOperators
        {
            get { return false; }
            set { }
        }

        public bool LoadServerRoles
        {
            get { return false; }
            set { }
        }

        /// <summary>
        /// From here on the LoadXxx flags are views over Load entries keyed by SqlObjClass.
        /// LoadSearchPropertyList maps to SQL_EXTENDEDPROPERTY_LIST.
        /// </summary>
        public bool LoadSearchPropertyList
        {
            get { return Load[SqlObjClass.SQL_EXTENDEDPROPERTY_LIST]; }
            set { Load[SqlObjClass.SQL_EXTENDEDPROPERTY_LIST] = value; }
        }

        public bool LoadSequences
        {
            get { return Load[SqlObjClass.SQL_SEQUENCE]; }
            set { Load[SqlObjClass.SQL_SEQUENCE] = value; }
        }

        public bool LoadAppRoles
        {
            get { return Load[SqlObjClass.SQL_APPLICATION_ROLE]; }
            set { Load[SqlObjClass.SQL_APPLICATION_ROLE] = value; }
        }

        public bool LoadDataTypes
        {
            get { return Load[SqlObjClass.SQL_DATATYPE]; }
            set { Load[SqlObjClass.SQL_DATATYPE] = value; }
        }

        public bool LoadDefaults
        {
            get { return Load[SqlObjClass.SQL_DEFAULT]; }
            set { Load[SqlObjClass.SQL_DEFAULT] = value; }
        }

        public bool LoadFunctions
        {
            get { return Load[SqlObjClass.SQL_FUNCTION]; }
            set { Load[SqlObjClass.SQL_FUNCTION] = value; }
        }

        public bool LoadProcedures
        {
            get { return Load[SqlObjClass.SQL_PROCEDURE]; }
            set { Load[SqlObjClass.SQL_PROCEDURE] = value; }
        }

        public bool LoadRoles
        {
            get { return Load[SqlObjClass.SQL_ROLE]; }
            set { Load[SqlObjClass.SQL_ROLE] = value; }
        }

        public bool LoadRules
        {
            get { return Load[SqlObjClass.SQL_RULE]; }
            set { Load[SqlObjClass.SQL_RULE] = value; }
        }

        public bool LoadTables
        {
            get { return Load[SqlObjClass.SQL_TABLE]; }
            set { Load[SqlObjClass.SQL_TABLE] = value; }
        }

        public bool LoadTriggers
        {
            get { return Load[SqlObjClass.SQL_TRIGGER]; }
            set { Load[SqlObjClass.SQL_TRIGGER] = value; }
        }

        public bool LoadUsers
        {
            get { return Load[SqlObjClass.SQL_USER]; }
            set { Load[SqlObjClass.SQL_USER] = value; }
        }

        public bool LoadViews
        {
            get { return Load[SqlObjClass.SQL_VIEW]; }
            set { Load[SqlObjClass.SQL_VIEW] = value; }
        }

        /// <summary>
        /// object load options
        /// </summary>
        public LoadOption Load
        {
            get { return load; }
        }

        /// <summary>
        /// LoadObjects and GetToolbarLoadValue both return the Load entry for the class, so they
        /// always agree.
        /// </summary>
        public bool LoadObjects(SqlObjClass ObjClass)
        {
            return Load[ObjClass];
        }

        public bool GetToolbarLoadValue(SqlObjClass ObjClass)
        {
            return Load[ObjClass];
        }

        #endregion

        #region Scripting options

        public ObjectScriptType ScriptType
        {
            get { return scriptType; }
            set { scriptType = value; }
        }

        public bool Is2kCompatible
        {
            get { return is2kCompatible; }
            set { is2kCompatible = value; }
        }

        public System.Text.Encoding ScriptEncoding
        {
            get { return scriptEncoding; }
            set { scriptEncoding = value; }
        }

        public ScriptCompatibilityLevel ScriptCompatibility
        {
            get { return scriptCompatibility; }
            set { scriptCompatibility = value; }
        }

        public ScriptCompatibilityLevel RequiredScriptCompatibility
        {
            get { return requiredScriptCompatibility; }
            set { requiredScriptCompatibility = value; }
        }

        public bool AddOwnerCommentForParser
        {
            get { return addOwnerCommentForParser; }
            set { addOwnerCommentForParser = value; }
        }

        public bool UseMultilineOwnerCommentForParser
        {
            get { return useMultilineOwnerCommentForParser; }
            set { useMultilineOwnerCommentForParser = value; }
        }

        public bool IgnoreLoadingErrors
        {
            get { return ignoreLoadingErrors; }
            set { ignoreLoadingErrors = value; }
        }

        public bool LightLoadingWithoutScript
        {
            get { return lightLoadingWithoutScript; }
            set { lightLoadingWithoutScript = value; }
        }

        public bool UseComplexErrorHandlingBlock
        {
            get { return ScriptBackupCode; }
            set { useComplexErrorHandlingBlock = value; }
        }

        public bool AlwaysCreate2005Objects
        {
            get { return alwaysCreate2005Objects; }
            set { alwaysCreate2005Objects = value; }
        }

        public bool ScriptAssemblyFiles
        {
            get { return scriptAssemblyFiles; }
            set { scriptAssemblyFiles = value; }
        }

        public bool EnforceSyncingSubobjectsNames
        {
            get { return enforceSyncingSubobjectsNames; }
            set { enforceSyncingSubobjectsNames = value; }
        }

        public bool UseBlankDelimiter
        {
            get { return useBlankDelimiter; }
            set { useBlankDelimiter = value; }
        }

        public bool EnforceScriptingIgnoredSubobjects
        {
            get { return enforceScriptingIgnoredSubobjects; }
            set { enforceScriptingIgnoredSubobjects = value; }
        }

        public bool CheckObjectBeforeDrop
        {
            get { return checkObjectBeforeDrop; }
            set { checkObjectBeforeDrop = value; }
        }

        public bool CheckObjectBeforeCreate
        {
            get { return checkObjectBeforeCreate; }
            set { checkObjectBeforeCreate = value; }
        }

        /// <summary>
        /// CheckForExistence, AddWithEncryption and AddWithValues forward to
        /// StructureSynchronization, unlike CheckObjectBeforeDrop and CheckObjectBeforeCreate
        /// above, which are local fields.
        /// </summary>
        public bool CheckForExistence
        {
            get { return StructureSynchronization.CheckForExistence; }
            set { StructureSynchronization.CheckForExistence = value; }
        }

        public bool AddWithEncryption
        {
            get { return StructureSynchronization.AddWithEncryption; }
            set { StructureSynchronization.AddWithEncryption = value; }
        }

        public bool AddWithValues
        {
            get { return StructureSynchronization.AddWithValues; }
            set { StructureSynchronization.AddWithValues = value; }
        }

        public bool DontDropPermissions
        {
            get { return dontDropPermissions; }
            set { dontDropPermissions = value; }
        }

        public bool DontScriptTriggersAndProcedures
        {
            get { return dontScriptTriggersAndProcedures; }
            set { dontScriptTriggersAndProcedures = value; }
        }

        /// <summary>
        /// Stored in CommonGeneral, not in either comparison group, even though it sits among the
        /// scripting properties.
        /// </summary>
        public bool IgnoreOptions
        {
            get { return CommonGeneral.IgnoreOptions; }
            set { CommonGeneral.IgnoreOptions = value; }
        }

        public bool IgnoreFillfactor
        {
            get { return StructureComparisonIgnoredTables.IgnoreFillfactor; }
            set { StructureComparisonIgnoredTables.IgnoreFillfactor = value; }
        }

        public bool IgnoreIndexSortOrder
        {
            get { return StructureComparisonIgnoredTables.IgnoreIndexSortOrder; }
            set { StructureComparisonIgnoredTables.IgnoreIndexSortOrder = value; }
        }

        public bool IgnoreIndexLock
        {
            get { return StructureComparisonIgnoredTables.IgnoreIndexLock; }
            set { StructureComparisonIgnoredTables.IgnoreIndexLock = value; }
        }

        /// <summary>
        /// IgnoreIndexFilter and IgnoreIndexSpatial are local fields, while the index settings
        /// around them forward to StructureComparisonIgnoredTables.
        /// </summary>
        public bool IgnoreIndexFilter
        {
            get { return ignoreIndexFilter; }
            set { ignoreIndexFilter = value; }
        }

        public bool IgnoreIndexSpatial
        {
            get { return ignoreIndexSpatial; }
            set { ignoreIndexSpatial = value; }
        }

        public bool IgnoreNotForReplication
        {
            get { return StructureComparisonIgnoredTables.IgnoreNotForReplication; }
            set { StructureComparisonIgnoredTables.IgnoreNotForReplication = value; }
        }

        public bool IgnoreWithNoCheck
        {
            get { return StructureComparisonIgnoredTables.IgnoreWithNoCheck; }
            set { StructureComparisonIgnoredTables.IgnoreWithNoCheck = value; }
        }

        public bool IgnoreForeignKeysActions
        {
            get { return StructureComparisonIgnoredTables.IgnoreForeignKeysActions; }
            set { StructureComparisonIgnoredTables.IgnoreForeignKeysActions = value; }
        }

        public bool IgnoreIdentitySeedAndIncrement
        {
            get { return StructureComparisonIgnoredTables.IgnoreIdentitySeedAndIncrement; }
            set { StructureComparisonIgnoredTables.IgnoreIdentitySeedAndIncrement = value; }
        }

        public bool IgnoreIdentity
        {
            get { return StructureComparisonIgnoredTables.IgnoreIdentity; }
            set { StructureComparisonIgnoredTables.IgnoreIdentity = value; }
        }

        /// <summary>
        /// The trigger-related ignores forward to StructureComparisonIgnoredOthers, even though
        /// they sit among table settings.
        /// </summary>
        public bool IgnoreReplicationTriggers
        {
            get { return StructureComparisonIgnoredOthers.IgnoreReplicationTriggers; }
            set { StructureComparisonIgnoredOthers.IgnoreReplicationTriggers = value; }
        }

        public bool IgnoreDmlTriggersOrder
        {
            get { return StructureComparisonIgnoredOthers.IgnoreDmlTriggersOrder; }
            set { StructureComparisonIgnoredOthers.IgnoreDmlTriggersOrder = value; }
        }

        public bool UseMultiLineTransactionStatement
        {
            get { return useMultiLineTransactionStatement; }
            set { useMultiLineTransactionStatement = value; }
        }

        /// <summary>
        /// A local field, independent of the SQL_ASSEMBLY entry in Load; setting one does not
        /// change the other.
        /// </summary>
        public bool LoadCLRObjects
        {
            get { return loadCLRObjects; }
            set { loadCLRObjects = value; }
        }

        public bool UseMappedOwners
        {
            get { return useMappedOwners; }
            set { useMappedOwners = value; }
        }

        public bool DontDropReferencesForTables
        {
            get { return dontDropReferencesForTables; }
            set { dontDropReferencesForTables = value; }
        }

        public bool ScriptSystemObjectsForParser
        {
            get { return scriptSystemObjectsForParser; }
            set { scriptSystemObjectsForParser = value; }
        }

        public bool ReloadObjectsToScripter
        {
            get { return reloadObjectsToScripter; }
            set { reloadObjectsToScripter = value; }
        }

        public bool TreatEncryptedObjectsAsDifferent
        {
            get { return treatEncryptedObjectsAsDifferent; }
            set { treatEncryptedObjectsAsDifferent = value; }
        }

        public bool AlwaysLoadUsersAndSchemas
        {
            get { return alwaysLoadUsersAndSchemas; }
            set { alwaysLoadUsersAndSchemas = value; }
        }

        public bool UseFnListExtendedProperty
        {
            get { return useFnListExtendedProperty; }
            set { useFnListExtendedProperty = value; }
        }

        public bool DontFreeBeforeReload
        {
            get { return dontFreeBeforeReload; }
            set { dontFreeBeforeReload = value; }
        }
        #endregion      

        #region Visual Diff options

        /// <summary>
        /// IncludeTriggers is fixed at false and IncludeXmlIndexes at true; both setters discard
        /// the value.
        /// </summary>
        public bool IncludeTriggers
        {
            get { return false; }
            set { }
        }

        public bool IncludeXmlIndexes
        {
            get { return true; }
            set { }
        }
        #endregion      

        #region presynchronization options
        /// <summary>
        /// The pre-synchronization properties forward to PreSynchronizationOptions, which sits in
        /// both lists. Snapshot and rollback settings are therefore found by name and written by
        /// OptionsToXml.
        /// </summary>
        public bool CreateDiffSnapshotPriorSync
        {
            get { return PreSynchronizationOptions.CreateDiffSnapshot; }
            set { PreSynchronizationOptions.CreateDiffSnapshot = value; }
        }

        public string DiffSnapshotFileName
        {
            get { return PreSynchronizationOptions.DiffSnapshotFileName; }
            set { PreSynchronizationOptions.DiffSnapshotFileName = value; }
        }

        public bool CreateSnapshotPriorSync
        {
            get { return PreSynchronizationOptions.CreateSnapshot; }
            set { PreSynchronizationOptions.CreateSnapshot = value; }
        }

        public bool CreateRollbackScriptPriorSync
        {
            get { return PreSynchronizationOptions.CreateRollback; }
            set { PreSynchronizationOptions.CreateRollback = value; }
        }

        public string SnapshotFilePath
        {
            get { return PreSynchronizationOptions.SnapshotFilePath; }
            set { PreSynchronizationOptions.SnapshotFilePath = value; }
        }

        public string SnapshotFileName
        {
            get { return PreSynchronizationOptions.SnapshotFileName; }
            set { PreSynchronizationOptions.SnapshotFileName = value; }
        }

        public string RollbackScriptFilePath
        {
            get { return PreSynchronizationOptions.RollbackFilePath; }
            set { PreSynchronizationOptions.RollbackFilePath = value; }
        }

        public string RollbackScriptFileName
        {
            get { return PreSynchronizationOptions.RollbackFileName; }
            set { PreSynchronizationOptions.RollbackFileName = value; }
        }

        public long IncludeForSyncBitwise
        {
            get { return PreSynchronizationOptions.IncludeForSyncBitwise; }
            set { PreSynchronizationOptions.IncludeForSyncBitwise = value; }
        }
        #endregion

        #region IObjectsOptions

        /// <summary>
        /// A linear scan over AllOptions that returns true as soon as any group reports the name,
        /// and false for an unknown name. Options held only in SSISOptions report false.
        /// </summary>
        public bool OptionExists(string optionName)
        {
            foreach (OptionGroup name in AllOptions)
            {
                if (name.OptionExists(optionName))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Returns the option from the first AllOptions group that reports the name, checking each
        /// group in turn. The typed Get/Set methods and the Suppress properties all go through this
        /// method.
        /// </summary>
        private Option GetOption(string optionName)
        {
            foreach (OptionGroup group in AllOptions)
            {
                if (group.OptionExists(optionName))
                {
                    return group.GetOption(optionName);
                }
            }

            // Unknown names end here with DiffApplicationException, whose message fills the name
            // into the OptionDoesNotExist resource. Callers such as the Get/Set methods and the
            // Suppress setters let it propagate.
            throw new DiffApplicationException(string.Format(SelsaRen.Diff.Shared.Properties.strings.OptionDoesNotExist, optionName));
        }

        /// <summary>
        /// Each overload writes through the Option accessor for its type; converting between
        /// string, bool and int is left to Option.
        /// </summary>
        public void SetOption(string optionName, string optval)
        {
            GetOption(optionName).AsString = optval;
        }

        public void SetOption(string optionName, bool optval)
        {
            GetOption(optionName).AsBoolean = optval;
        }

        public void SetOption(string optionName, int optval)
        {
            GetOption(optionName).AsInteger = optval;
        }

        public string GetOptionAsString(string optionName)
        {
            return GetOption(optionName).AsString;
        }

        /// <summary>
        /// The Suppress getters use this method. For an unknown name it throws rather than
        /// returning false.
        /// </summary>
        public bool GetOptionAsBoolean(string optionName)
        {
            return GetOption(optionName).AsBoolean;
        }

        public int GetOptionAsInteger(string optionName)
        {
            return GetOption(optionName).AsInteger;
        }

        /// <summary>
        /// Calls SetDefaults on each group in AllOptions, in order. SSISOptions, the private fields
        /// of this class, the static header fields and ScriptType are left unchanged.
        /// </summary>
        public void SetDefaults()
        {
            foreach (OptionGroup item in AllOptions)
            {
                item.SetDefaults();
            }
        }
        #endregion

        #region ISerialziable

        public XmlDocument AsXml
        {
            get { return null; }
            set { }
        }

        /// <summary>
        /// The getter builds the text through OptionsToXml. The setter ignores null or empty text,
        /// so such an assignment leaves the current values in place instead of passing nothing to
        /// the groups.
        /// </summary>
        public string AsXmlString
        {
            get { return OptionsToXml(); }
            set 
            { 
                    if (string.IsNullOrEmpty(value)) return ;
                    OptionsFromXml(value); 
            }
        }

        /// <summary>
        /// Each group in SerializedOptions receives the same full XML string through its AsXml
        /// setter, in list order; no parsing or splitting happens here. Groups found only in
        /// AllOptions, such as CoreState, are not touched.
        /// </summary>
        public void OptionsFromXml(string xmlOptions)
        {
            foreach (OptionGroup item in SerializedOptions)
            {
                item.AsXml = xmlOptions;
            }
        }

        /// <summary>
        /// Wraps the groups' fragments in one Options root element, appending each fragment exactly
        /// as its group returns it, with no escaping or validation.
        /// </summary>
        public string OptionsToXml()
        {
            string xml;

            System.Text.StringBuilder sb = new System.Text.StringBuilder();

            // CRLF line endings are written literally. With no groups, the output would be just
            // "<Options>\r\n</Options>\r\n".
            sb.Append("<Options>\r\n");

            foreach (OptionGroup item in SerializedOptions)
            {
                sb.Append(item.AsXml);
            }

            sb.Append("</Options>\r\n");

            xml = sb.ToString();

            return xml;
        }
        #endregion
    }
}
