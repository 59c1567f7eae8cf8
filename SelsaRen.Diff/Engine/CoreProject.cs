/*
 * Holds the state of one comparison between a master and a target database and turns its results
 * into script-folder actions. It owns the two DatabaseMetadataCatalog objects, the structure
 * catalog, the options and the warnings and summaries, and it decides which catalog is the source
 * and which is the destination from the comparison direction. Version numbers stored on the
 * project and on the catalogs drive the SQL Server feature checks and the script compatibility
 * level. When a project is built from a template, its options, filters, versions and file-name
 * maps are copied over after a fresh Init. The project also routes progress, cancel checks,
 * messages and errors either to the console or to message boxes, depending on a static mode flag.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using System.Xml.Serialization;
using System.Globalization;
using SelsaRen.Diff.Common;
using SelsaRen.Diff.Engine;
using SelsaRen.Diff.Engine.Comments;
using SelsaRen.Diff.Engine.Db;
using SelsaRen.Diff.Engine.Options;
using SelsaRen.Diff.Engine.SourceControls;
using SelsaRen.Common.Scripting;
using SelsaRen.Common.Db;
using SelsaRen.Common.UI.Forms;
using SelsaRen.Common.UI;
using SelsaRen.Common.SC;
using Metadata = SelsaRen.Common.Scripting.Metadata;
using SelsaRen.Diff.Engine.Db.CatalogObjects;
using SelsaRen.Diff.Engine.Helper;
using SelsaRen.Diff.Properties;

namespace SelsaRen.Diff.Engine
{
    /// <summary>
    /// diff core project
    /// </summary>
    public class CoreProject : IDisposable
    {
        /// <summary>
        /// SQL Azure 11 server version
        /// </summary>
        public const int SQL_AZURE11_COMPATIBILITY = -110;

        /// <summary>
        /// SQL Azure 12 server version
        /// </summary>
        public const int SQL_AZURE12_COMPATIBILITY = -120;

        /// <summary>
        /// These flags are static, so every project in the process shares them, and the bool
        /// constructor overwrites both of them for all projects.
        /// </summary>
        internal static bool UseDecry = true;
        internal static bool UseDecry2005 = true;

        internal const long UNDEFINED_PROGRESS = -1;

        /// <summary>
        /// This is static and process-wide. HandleException, HandleException(ex, message) and
        /// Message read it to decide between console output and dialog boxes.
        /// </summary>
        private static bool isConsoleMode = false;

        private BackupHelper backupHelper = null;

        /// <summary>
        /// Filled by Init from an embedded XML resource, and emptied by Free.
        /// </summary>
        private WarningCollection warnings;
        private SummaryCollection summaries;
        private Options.Options options;
        /// <summary>
        /// Set only in Init in the code shown here, so it holds the XML of the default options at
        /// the time the project was created.
        /// </summary>
        private string lastSavedOptions;

        private bool doNotUseParser = false;

        /// <summary>
        /// Defaults to master-to-target, which makes Database1 the source and Database2 the
        /// destination until the direction is changed.
        /// </summary>
        private ComparisonDirection comparisonDirection = ComparisonDirection.FromMasterToTarget;

        /// <summary>
        /// database1 is built for ConnectionIndex.Master and database2 for ConnectionIndex.Target.
        /// FreeCatalogStructure sets both to null.
        /// </summary>
        private DatabaseMetadataCatalog database1 = null;
        private DatabaseMetadataCatalog database2 = null;

        private StructureCatalog structure = null;

        private bool loggingMode = false;

        private IProgressInfo totalProgress = null;

        /// <summary>
        /// Each map starts out from ScriptFolderInfo.CreateDbTypeToFileNameMap. The template
        /// constructor then loads them from the template's maps with InitFrom.
        /// </summary>
        private DbTypeToFileNameMap mapDbTypeToFileName1 = null;
        private DbTypeToFileNameMap mapDbTypeToFileName2 = null;

        /// <summary>
        /// Every constructor calls this first, so a template project also starts from fresh
        /// defaults before its values are copied in. The catalogs receive this project together
        /// with their connection index.
        /// </summary>
        private void Init()
        {
            warnings = new WarningCollection(DiffBaseClass.GetStringFromResourceFile("SelsaRen.Diff.Engine.Comments.StructureModeWarnings.xml"));
            summaries = new SummaryCollection();
            options = new Options.Options();
            // The snapshot is taken right after the default Options object is created, so it
            // reflects the defaults and not any later change.
            lastSavedOptions = options.AsXmlString;

            database1 = new DatabaseMetadataCatalog(this, ConnectionIndex.Master);
            database2 = new DatabaseMetadataCatalog(this, ConnectionIndex.Target);
            structure = new StructureCatalog(this);

            backupHelper = new BackupHelper(this);

            PackageProject = new SSIS.PackageProject();

            this.mapDbTypeToFileName1 = ScriptFolderInfo.CreateDbTypeToFileNameMap();
            this.mapDbTypeToFileName2 = ScriptFolderInfo.CreateDbTypeToFileNameMap();
        }

        /// <summary>
        /// The server versions default to 90 and the database versions to 70, so IsSql2005 and
        /// IsSql2005Compatible are true until real versions are set.
        /// </summary>
        private int server1Version = 90;
        private int server2Version = 90;

        private int db1Version = 70;
        private int db2Version = 70;

        /// <summary>
        /// Both compatibility levels default to SQLServer2019, and the template constructor copies
        /// them from the template.
        /// </summary>
        private ScriptCompatibilityLevel m_cmptLevel1 = ScriptCompatibilityLevel.SQLServer2019;
        private ScriptCompatibilityLevel m_cmptLevel2 = ScriptCompatibilityLevel.SQLServer2019;

        /// <summary>
        /// Creates a new project
        /// </summary>
        public CoreProject()
        {
            Init();
        }

        /// <summary>
        /// The flags are set before Init, and because they are static they change the behaviour of
        /// every existing and future project, not only this one.
        /// </summary>
        internal CoreProject(bool useDecry)
        {
            CoreProject.UseDecry2005 = CoreProject.UseDecry = useDecry;
            Init();
        }

        /// <summary>
        /// Copies settings from template into a freshly initialized project. A null template gives
        /// the same result as the default constructor.
        /// </summary>
        internal CoreProject(CoreProject template)
        {
            Init();

            if (template != null)
            {
                // transfer options
                this.Options.AsXmlString = template.Options.AsXmlString;

                // The Load section is copied separately with CopyFrom, after the options were
                // transferred through their XML string.
                this.Options.Load.CopyFrom(template.Options.Load);

                // transfer databases
                this.Database1.DatabaseInfo = template.Database1.DatabaseInfo;
                this.Database2.DatabaseInfo = template.Database2.DatabaseInfo;
                this.Database1.DbVersion = template.Database1.DbVersion;
                this.Database2.DbVersion = template.Database2.DbVersion;

                // transfer structure objects lists (exclude lists)
                this.Structure.OwnersFilter.Filter = template.Structure.OwnersFilter.Filter.Copy();
                // The new project is given the results of Copy() instead of the template's own
                // filter and map objects.
                this.Structure.OwnersMap.OwnersMap = template.Structure.OwnersMap.OwnersMap.Copy();

                // transfer comparison direction
                this.ComparisonDirection = template.ComparisonDirection;

                // transfer object classes comparison flags for compare all objects
                foreach (SqlObjClass objClass in this.Structure.CollectionsByObjectClass.Keys)
                {
                    // The loop walks this project's object classes and looks each one up in the
                    // template's catalog, so the template has to have an entry for every class
                    // that is a key here.
                    this.Catalog[objClass].CompareAll = template.Catalog[objClass].CompareAll;
                }

                // transfer filter properties
                this.Structure.DifferencesFilterAsXml = template.Structure.DifferencesFilterAsXml;

                // transfer DB versions
                CopyDbAndServerVersions(template);

                // Init always creates a PackageProject, but the public setter can replace it with
                // null on either project. In that case the SSIS connections are not copied. A
                // Clone that is not an SSISConnection becomes null through the "as" cast.
                if (this.PackageProject != null && template.PackageProject != null)
                {
                    this.PackageProject.ConnectionMaster = template.PackageProject.ConnectionMaster.Clone() as SSIS.SSISConnection;
                    this.PackageProject.ConnectionTarget = template.PackageProject.ConnectionTarget.Clone() as SSIS.SSISConnection;
                }

                // transfer data saved in script-folder-info
                this.mapDbTypeToFileName1.InitFrom(template.MapDbTypeToFileName1);
                this.mapDbTypeToFileName2.InitFrom(template.MapDbTypeToFileName2);

                m_cmptLevel1 = template.CmptLevel1;
                m_cmptLevel2 = template.CmptLevel2;
            }
         }

        internal BackupHelper Backup
        {
            get { return backupHelper; }
        }

        /// <summary>
        /// With IgnoreCaseInNames set, both names are upper-cased with the invariant culture, so
        /// "dbo" and "DBO" compare equal. Otherwise an exact, case-sensitive comparison is used.
        /// With ignore-case on, a null name throws; the plain == comparison accepts nulls.
        /// </summary>
        internal bool CaseOptedEqualNames(string name1, string name2)
        {
            if (options.IgnoreCaseInNames == true)
                return name1.ToUpper(CultureInfo.InvariantCulture) == name2.ToUpper(CultureInfo.InvariantCulture);

            return (name1 == name2);
        }

        /// <summary>
        /// Returns the state object of current warnings
        /// </summary>
        public WarningCollection Warnings { get { return warnings; } }

        /// <summary>
        /// Returns the state object of current succeses 
        /// </summary>
        public SummaryCollection Summaries { get { return summaries; } }

        /// <summary>
        /// Returns the set of options for the current project
        /// </summary>
        public Options.Options Options { get { return options; } }

        /// <summary>
        /// Last saved options
        /// </summary>
        public string LastSavedOptions { get { return lastSavedOptions; } }

        /// <summary>
        /// Do not use Parser. Only for debugging purposes. Not for form UI !!!
        /// </summary>
        public bool DoNotUseParser { get { return doNotUseParser; } set { doNotUseParser = value; } }

        /// <summary>
        /// Source/destination selection and the Master2Target view both read this value.
        /// </summary>
        public ComparisonDirection ComparisonDirection
        {
            get { return comparisonDirection; }
            set { comparisonDirection = value; }
        }

        /// <summary>
        /// A true value maps to FromMasterToTarget and a false value to FromTargetToMaster, so this
        /// bool and ComparisonDirection always agree.
        /// </summary>
        public bool Master2Target
        {
            get
            {
                return (this.ComparisonDirection == ComparisonDirection.FromMasterToTarget);
            }
            set
            {
                this.ComparisonDirection = value == true ? ComparisonDirection.FromMasterToTarget : ComparisonDirection.FromTargetToMaster;
            }
        }

        public DatabaseMetadataCatalog SourceDatabase
        {
            get
            {
                // Example: with FromTargetToMaster, Master2Target is false, so the source is
                // Database2 (the target connection) and DestinationDatabase returns Database1.
                return this.Master2Target == false ? this.Database2 : this.Database1;
            }
        }

        public DatabaseMetadataCatalog DestinationDatabase
        {
            get
            {
                return this.Master2Target == false ? this.Database1 : this.Database2;
            }
        }

        /// <summary>
        /// Returns the databases info object for index 1
        /// </summary>
        public DatabaseMetadataCatalog Database1 { get { return database1; } }

        /// <summary>
        /// Returns the databases info object for index 2
        /// </summary>
        public DatabaseMetadataCatalog Database2 { get { return database2; } }

        /// <summary>
        /// Returns the databases info object
        /// </summary>
        /// <param name="srvtype">Index database (0=master, 1=target)</param>
        /// <returns>The database info object</returns>
        public DatabaseMetadataCatalog Databases(ConnectionIndex srvtype)
        {
            // Only Master and Target are mapped. Any other enum value throws
            // DiffApplicationException.
            switch (srvtype)
            {
                case ConnectionIndex.Master: return Database1;
                case ConnectionIndex.Target: return Database2;
                default:
                    throw new DiffApplicationException(strings.IncorrectIndexValueInCoreDatabases);
            }
        }

        /// <summary>
        /// Source server SQL version
        /// </summary>
        public int Server1Version
        {
            get
            {
                return server1Version;
            }
            set
            {
                server1Version = value;
            }
        }

        /// <summary>
        /// Target server SQL version
        /// </summary>
        public int Server2Version
        {
            get
            {
                return server2Version;
            }
            set
            {
                server2Version = value;
            }
        }

        /// <summary>
        /// Source Server SQL is 2005
        /// Target Server SQL is 2005
        /// </summary>
        public bool IsSql2005
        {
            // Needs exactly 90 on both sides. With 90 and 100, this is false while
            // IsSql2005Compatible is true.
            get { return this.Server1Version == 90 && this.Server2Version == 90; }
        }

        /// <summary>
        /// Are source or target databases Azure
        /// </summary>
        public bool IsNeedAzureSupport
        {
            get
            {
                // This reads the database versions, not the server versions. The Azure codes are
                // negative, so they can never satisfy the ">=" version checks below.
                return this.Db1Version == SQL_AZURE11_COMPATIBILITY
                    || this.Db2Version == SQL_AZURE11_COMPATIBILITY
                    || this.Db1Version == SQL_AZURE12_COMPATIBILITY
                    || this.Db2Version == SQL_AZURE12_COMPATIBILITY;
            }
        }

        /// <summary>
        /// Source Server SQL is 2005 or above
        /// Target Server SQL is 2005 or above
        /// </summary>
        public bool IsSql2005Compatible
        {
            get
            {
                // Both servers must reach the threshold. For example, server versions 100 and 90
                // make IsSql2008Compatible false because the lower side decides.
                return   this.Server1Version >= 90
                      && this.Server2Version >= 90;
            }
        }

        /// <summary>
        /// Source Server SQL is 2008 or above
        /// Target Server SQL is 2008 or above
        /// </summary>
        public bool IsSql2008Compatible
        {
            get
            {
                return this.Server1Version >= 100
                     && this.Server2Version >= 100;
                     
            }
        }

        /// <summary>
        /// Source Server SQL is 2012 or above
        /// Target Server SQL is 2012 or above
        /// </summary>
        public bool IsSql2012Compatible
        {
            get
            {
                return this.Server1Version >= 110
                    && this.Server2Version >= 110;
            }
        }

        /// <summary>
        /// Source Server SQL is 2014 or above
        /// Target Server SQL is 2014 or above
        /// </summary>
        public bool IsSql2014Compatible
        {
            get
            {
                return this.Server1Version >= 120
                    && this.Server2Version >= 120;
            }
        }

        /// <summary>
        /// Source Server SQL is 2016 or above
        /// Target Server SQL is 2016 or above
        /// </summary>
        public bool IsSql2016Compatible
        {
            get
            {
                return this.Server1Version >= 130
                    && this.Server2Version >= 130;
            }
        }

        /// <summary>
        /// Source DB version
        /// </summary>
        public int Db1Version
        {
            get
            {
                return db1Version;
            }
            set
            {
                db1Version = value;
            }
        }

        /// <summary>
        /// Target DB version
        /// </summary>
        public int Db2Version
        {
            get
            {
                return db2Version;
            }
            set
            {
                db2Version = value;
            }
        }

        /// <summary>
        /// Copies SQL Server and Database versions from the template
        /// </summary>
        /// <param name="templateProgect">Project to use as a template when copying versions</param>
        private void CopyDbAndServerVersions(CoreProject templateProgect)
        {
            // The project-level server and database version fields are copied. The catalogs' own
            // ServerVersion values are not touched here.
            this.Server1Version = templateProgect.Server1Version;
            this.Server2Version = templateProgect.Server2Version;
            this.Db1Version = templateProgect.Db1Version;
            this.Db2Version = templateProgect.Db2Version;
        }

        /// <summary>
        /// Returns compatibility level 
        /// </summary>
        public ScriptCompatibilityLevel MatchingCompatibilityLevel
        {
            get
            {
                // Both matching and comparison levels come from MinCompatibilityLevel, which reads
                // the catalogs' ServerVersion rather than the Server1Version and Server2Version
                // fields.
                return this.MinCompatibilityLevel;
            }
        }

        /// <summary>
        /// Returns compatibility level 
        /// </summary>
        public ScriptCompatibilityLevel ComparisonCompatibilityLevel
        {
            get
            {
                return this.MinCompatibilityLevel;
            }
        }

        /// <summary>
        /// Returns Synchronize compatibility level (for SQL2000 where is only one compatibility level - the SqlScripter level is used)
        /// </summary>
        public ScriptCompatibilityLevel SynchronizeCompatibilityLevel
        {
            get
            {
                // Only the destination's server version decides the level. The Azure codes are
                // checked first because, being negative, they would otherwise fall into the lowest
                // branches. From there the checks run from the highest threshold down, so 145
                // gives SQLServer2017.
                if (this.DestinationDatabase.ServerVersion == SQL_AZURE11_COMPATIBILITY)
                {
                    return (ScriptCompatibilityLevel)SQL_AZURE11_COMPATIBILITY;
                }
                else if (this.DestinationDatabase.ServerVersion == SQL_AZURE12_COMPATIBILITY)
                {
                    return (ScriptCompatibilityLevel)SQL_AZURE12_COMPATIBILITY;
                }
                else if (this.DestinationDatabase.ServerVersion >= 150)
                {
                    return ScriptCompatibilityLevel.SQLServer2019;
                }
                else if (this.DestinationDatabase.ServerVersion >= 140)
                {
                    return ScriptCompatibilityLevel.SQLServer2017;
                }
                else if (this.DestinationDatabase.ServerVersion >= 130)
                {
                    return ScriptCompatibilityLevel.SQLServer2016;
                }
                else if (this.DestinationDatabase.ServerVersion >= 120)
                {
                    return ScriptCompatibilityLevel.SQLServer2014;
                }
                else if (this.DestinationDatabase.ServerVersion >= 110)
                {
                    return ScriptCompatibilityLevel.SQLServer2012;
                }
                else if (this.DestinationDatabase.ServerVersion >= 100)
                {
                    return ScriptCompatibilityLevel.SQLServer2008;
                }
                else if (this.DestinationDatabase.ServerVersion >= 90)
                {
                    return ScriptCompatibilityLevel.SQLServer2005;
                }
                else if (this.DestinationDatabase.DbVersion >= 80)
                {
                    return ScriptCompatibilityLevel.SQLServer2000;
                }
                else
                {
                    return ScriptCompatibilityLevel.SQLServer7;
                }
            }
        }

        /// <summary>
        /// Returns compatibility level from DB version
        /// </summary>
        /// <param name="version">DB version</param>
        /// <returns>Returns compatibility level</returns>
        public ScriptCompatibilityLevel GetCompatibilityLevel(int version)
        {
            // Only exact values match. 105 also maps to SQLServer2008. A value above 150, such as
            // 160, maps to SQLServer2019; any other value, such as 85, falls back to SQLServer2000.
            // The Azure codes pass through as their own negative values.
            switch (version)
            {
                case 70: return ScriptCompatibilityLevel.SQLServer7;
                case 80: return ScriptCompatibilityLevel.SQLServer2000;
                case 90: return ScriptCompatibilityLevel.SQLServer2005;
                case 100: return ScriptCompatibilityLevel.SQLServer2008;
                case 105: return ScriptCompatibilityLevel.SQLServer2008;
                case CoreProject.SQL_AZURE11_COMPATIBILITY: return (ScriptCompatibilityLevel)CoreProject.SQL_AZURE11_COMPATIBILITY;
                case CoreProject.SQL_AZURE12_COMPATIBILITY: return (ScriptCompatibilityLevel)CoreProject.SQL_AZURE12_COMPATIBILITY;
                case 110: return ScriptCompatibilityLevel.SQLServer2012;
                case 120: return ScriptCompatibilityLevel.SQLServer2014;
                case 130: return ScriptCompatibilityLevel.SQLServer2016;
                case 140: return ScriptCompatibilityLevel.SQLServer2017;
                case 150: return ScriptCompatibilityLevel.SQLServer2019;
                default: return version > 150 ? ScriptCompatibilityLevel.SQLServer2019 : ScriptCompatibilityLevel.SQLServer2000;
            }
        }

        public ScriptCompatibilityLevel MinCompatibilityLevel
        {
            get
            {
                // Takes the lower of the two catalogs' server versions. For example, 130 and 110
                // give 110, which is SQLServer2012. An Azure code is negative and therefore always
                // the lower value, so -120 and 150 give the Azure 12 level.
                int version = (Database1.ServerVersion < Database2.ServerVersion) ? Database1.ServerVersion : Database2.ServerVersion;
                return GetCompatibilityLevel(version);
            }
        }

        /// <summary>
        /// A handler returns the script that updates obj's data and reports summaries through the
        /// out array.
        /// </summary>
        public delegate string UpdateTableDataDelegate(SqlObject obj, bool fullRecreatetable, out Summary[] summaries);

        public event UpdateTableDataDelegate OnUpdateTableData;

        /// <summary>
        /// With no subscriber this returns an empty string and adds no summaries. With several
        /// subscribers, a multicast invocation returns the script and the out array of the last
        /// handler only. Each returned summary is appended to this project's collection.
        /// </summary>
        public string UpdateTableData(SqlObject obj, bool fullRecreatetable)
        {
            if (OnUpdateTableData != null)
            {
                Summary[] summaries;
                string script = OnUpdateTableData(obj, fullRecreatetable, out summaries);
                if ((summaries != null) && (summaries.Length > 0))
                {
                    for (int i = 0; i < summaries.Length; i++)
                        this.summaries.Add(summaries[i]);
                }
                return script;
            }
            return string.Empty;
        }

        //---------------------------------------------------------------------
        /// <summary>
        /// Current structure catalog object
        /// </summary>
        public IStructureCatalog Structure { get { return structure; } }

        /// <summary>
        /// Current catalog object
        /// </summary>
        public ICatalog Catalog { get { return Structure; } }

        /// <summary>
        /// Current pacakge project
        /// </summary>
        public SSIS.PackageProject PackageProject
        {
            // Init assigns a new SSIS.PackageProject, so it is only null if a caller sets it to
            // null.
            get;
            set;
        }
        //---------------------------------------------------------------------
        /// <summary>
        /// Diff scripting objects content
        /// </summary>
        /// <param name="diffProject">Project for using</param>
        /// <param name="source">Source object</param>
        /// <param name="destination">destination object</param>
        /// <returns>Diff scripting object</returns>
        public static ICatalog Compare
            (
            CoreProject diffProject
            , SelsaRen.Common.Scripting.Scripting source
            , SelsaRen.Common.Scripting.Scripting destination
            )
        {
            // The two scripting objects become the catalogs of Database1 and Database2.
            // ReloadObjectsToScripter is switched off before Reload, and Reload must run before
            // Compare so that the catalog holds the objects it then compares.
            diffProject.Database1.Catalog = source;
            diffProject.Database2.Catalog = destination;

            diffProject.Options.ReloadObjectsToScripter = false;

            diffProject.Catalog.Reload();
            diffProject.Catalog.Compare();
            return diffProject.Catalog;
        }

        /// <summary>
        /// Diff scripting objects content
        /// </summary>
        /// <param name="source">Source object</param>
        /// <param name="destination">destination object</param>
        /// <returns>Diff scripting object</returns>
        public static ICatalog Compare
            (
            SelsaRen.Common.Scripting.Scripting source
            , SelsaRen.Common.Scripting.Scripting destination
            )
        {
            // Each call builds a new default project, so this overload uses default options and
            // the current static flags.
            CoreProject diffProject = CoreProject.NewProject();

            return Compare(diffProject, source, destination);
        }

        /// <summary>
        /// Free the all memory control resource and work with the engine
        /// </summary>
        public void Free()
        {
            // Clears summaries and warnings only after the catalog structure held by
            // Core.StructureProject has been freed.
            Core.StructureProject.FreeCatalogStructure();

            this.summaries.Clear();
            this.warnings.Clear();
        }

        /// <summary>
        /// Free catalog structures
        /// </summary>
        internal void FreeCatalogStructure()
        {
            // After this call Database1 and Database2 return null, so members that read them, such
            // as SourceDatabase or MinCompatibilityLevel, cannot be used on this project
            // afterwards.
            if (database1 != null)
            {
                database1.Free();
                database1 = null;
            }
            if (database2 != null)
            {
                database2.Free();
                database2 = null;
            }

            Structure.Clear();

            // A full garbage collection is forced right after the catalogs and the structure are
            // released.
            System.GC.Collect();
        }

        /// <summary>
        /// Diff Project
        /// </summary>
        /// <returns>Project</returns>
        public static CoreProject NewProject()
        {
            return new CoreProject();
        }

        /// <summary>
        /// Diff Project
        /// </summary>
        /// <param name="useDecry">use dercy</param>
        /// <returns>Project</returns>
        public static CoreProject NewProject(bool useDecry)
        {
            return new CoreProject(useDecry);
        }

        /// <summary>
        /// Diff project from template
        /// </summary>
        /// <param name="templateProject">source project</param>
        /// <returns>New project</returns>
        public static CoreProject NewProject(CoreProject templateProject)
        {
            return new CoreProject(templateProject);
        }

        public bool LoggingMode
        {
            get
            {
                return this.loggingMode;
            }
            set
            {
                this.loggingMode = value;
            }
        }

        internal void CheckCancel()
        {
            // Only pumps the Windows message queue so that a cancel click can be processed. The
            // resulting stop state is read through IsProgressCanceled.
            Application.DoEvents();
        }

        internal void HandleCancel(ECancelException e)
        {
            // In GUI mode, Message writes nothing, so this only shows up when console mode is on
            // and a console listener is attached.
            Message(SelsaRen.Diff.Properties.strings.AbortedBecauseCancelPressed);
        }

        internal void HandleException(Exception ex)
        {
            // Console mode writes only the exception message. GUI mode hands the whole exception
            // to MetroMessage with no owner window.
            if (IsConsoleMode)
            {
                Console.WriteLine(ex.Message);
            }
            else
            {
                MetroMessage.Exception(null, ex);
            }
        }

        internal void HandleException(Exception ex, string message)
        {
            if (IsConsoleMode)
            {
                // The caller's message comes first and the exception text second, both in the
                // console and in the warning box.
                Console.WriteLine(message);
                Console.WriteLine(ex.Message);
            }
            else
            {
                MetroMessage.Warning(null, message + Environment.NewLine + ex.Message, MessageBoxButtons.OK);
            }
        }

        /// <summary>
        /// Both properties write the same static field, so setting IsGuiMode to true turns console
        /// mode off for all projects.
        /// </summary>
        public static bool IsConsoleMode { get { return isConsoleMode; } set { isConsoleMode = value; } }
        public static bool IsGuiMode { get { return !IsConsoleMode; } set { IsConsoleMode = !value; } }

        public event DelegateOnConsoleWriteLine OnConsoleWriteLine;

        /// <summary>
        /// Without subscribers the text is dropped.
        /// </summary>
        internal void WriteLine(string msg)
        {
            if (OnConsoleWriteLine != null)
                OnConsoleWriteLine(msg);
        }

        internal void Message(string msg)
        {
            // Nothing is shown in GUI mode; messages only go out through OnConsoleWriteLine when
            // console mode is on.
            if (IsConsoleMode)
            {
                WriteLine(msg);
            }
        }

        internal delegate void DelegateOnStageStart(ProgressStage stage, long countItems);
        internal delegate void DelegateOnUpdateProgress(string text);

        public IProgressInfo TotalProgress
        {
            get { return totalProgress; }
        }


        public void SetProgressInfo(IProgressInfo total, IProgressInfo sub)
        {
            // totalProgress is always stored wrapped in EngineProgress, which is what lets
            // IsProgressCanceled cast it to that type.
            totalProgress = new EngineProgress(total);
        }

        public void SetProgressInfo(IProgressInfo total)
        {
            totalProgress = new EngineProgress(total);
        }

        public void InitTotalProgress(string progressText, int min, int max)
        {
            // Until SetProgressInfo has been called, totalProgress is null and these progress
            // methods do nothing.
            if (totalProgress != null)
            {
                Application.DoEvents();
                Application.DoEvents();
            }
        }

        internal void UpdateTotalProgress(string progressText)
        {
            if (totalProgress != null)
            {
                Application.DoEvents();
                Application.DoEvents();
            }
        }

        internal void UpdateTotalProgress()
        {
            if (totalProgress != null)
            {
                Application.DoEvents();
            }
        }

        internal bool IsProgressCanceled()
        {
            // Returns false when no progress object was set. Otherwise it reports the wrapper's
            // StopNeeded flag.
            return totalProgress != null && ((EngineProgress)totalProgress).StopNeeded;
        }

        internal event DelegateOnStageStart OnStageStart;

        internal event DelegateOnUpdateProgress OnUpdateProgress;

        internal void UpdateProgress(string text)
        {
            if (OnUpdateProgress != null)
            {
                OnUpdateProgress(text);
            }
        }

        internal void StageStart(ProgressStage stage, long countItems)
        {
            // Raised only when a handler is attached; countItems gives the number of items the
            // stage will report.
            if (OnStageStart != null)
                OnStageStart(stage, countItems);
        }


        public event DelegateOnGetQualifiedName OnGetQualifiedName;

        internal string GetQualifiedName(string owner, string name)
        {
            // A subscribed handler replaces the default SqlHelper.BuildQualifiedName formatting
            // entirely.
            if (OnGetQualifiedName == null)
            {
                return SqlHelper.BuildQualifiedName(owner, name);
            }

            return OnGetQualifiedName(owner, name);
        }

        internal string GetQualifiedName(IMatchedObject obj)
        {
            // Filegroups pass an empty owner, so only their name is qualified.
            return GetQualifiedName(obj.ObjectClass == SqlObjClass.Filegroup ? string.Empty : obj.Owner, obj.Name);
        }

        public string CurrentOwnerCaption
        {
            get
            {
                // Shows the "Schema" caption only when both servers are version 90 or above, and
                // "Owner" otherwise.
                if (!this.IsSql2005Compatible)
                    return strings.Owner;
                return strings.Schema;
            }
        }

        public DbTypeToFileNameMap MapDbTypeToFileName1
        {
            get { return mapDbTypeToFileName1; }
            set { mapDbTypeToFileName1 = value; }
        }

        public DbTypeToFileNameMap MapDbTypeToFileName2
        {
            get { return mapDbTypeToFileName2; }
            set { mapDbTypeToFileName2 = value; }
        }

        public ScriptCompatibilityLevel CmptLevel1 { get { return m_cmptLevel1; } set { m_cmptLevel1 = value; } }
        public ScriptCompatibilityLevel CmptLevel2 { get { return m_cmptLevel2; } set { m_cmptLevel2 = value; } }

        /// <summary>
        /// Gets information about database settings (if they were changed from last use)
        /// </summary>
        private ScriptFolderAction UpdateDatabaseSettingsInfo()
        {
            //need to check if content has changed from last time and if it has - add info that's needed to be updated

            ScriptFileSyncAction action = ScriptFileSyncAction.Update;

            DatabaseSettingsInfo dbInfoOld = new DatabaseSettingsInfo();
            // The settings are read from the destination's local script path, while the values
            // compared against them come from the source database.
            if (!dbInfoOld.Load(this.DestinationDatabase.DatabaseInfo.LocalScriptPath))
            {
                //information not saved from last time - need to create information
                action = ScriptFileSyncAction.Add;
            }
            else
            {
                //information about database is saved - need to check if content was changed
                if (string.Compare(dbInfoOld.Collation, this.SourceDatabase.DatabaseInfo.DefaultCollation, StringComparison.OrdinalIgnoreCase) == 0 &&
                     dbInfoOld.ServerVersion == this.SourceDatabase.DatabaseInfo.CompatibilityLevel)
                {
                    //information has not been changed
                    return null;
                }
            }

            ScriptFolderAction item = ScriptFolderAction.CreateDbInfoAction(this.DestinationDatabase.DatabaseInfo.LocalScriptPath, action);
            // The path is taken from whatever dbInfoOld holds after Load, including the case where
            // Load returned false.
            item.FilePath = dbInfoOld.FilePath;
            return item;
        }

        /// <summary>
        /// Saves database settings (if they were changed)
        /// </summary>
        internal void SaveDatabaseSettingsInfo()
        {
            // Writes the source's collation and compatibility level, plus the source server
            // and database names, into the destination's local script folder.
            DatabaseSettingsInfo.Save(this.DestinationDatabase.DatabaseInfo.LocalScriptPath,
                this.SourceDatabase.DatabaseInfo.DefaultCollation,
                this.SourceDatabase.DatabaseInfo.CompatibilityLevel,
                this.SourceDatabase.DatabaseInfo.ServerName,
                this.SourceDatabase.DatabaseInfo.DatabaseName
                );
        }

        /// <summary>
        /// Builds one file action per object included in the sync script, plus one for a history
        /// table when present, into the destination's script folder. A database-settings action is
        /// added at the end when the settings changed.
        /// </summary>
        internal List<ScriptFolderAction> BuildScriptFolderActions(IDiffDatabaseInfo connection, DbTypeToFileNameMap map)
        {
            // Only a source-control connection gets its file-name encoding style from the
            // connection; every other source uses Simple names.
            FileNameEncodingStyle encodingStyle = DiffDataSourceType.SourceControl == connection.DiffSourceType ? DbTypeToFileNameMapItem.GetEncodingStyle(connection) : FileNameEncodingStyle.Simple;

            List<ScriptFolderAction> actions = new List<ScriptFolderAction>();

            {
                bool pushed = false;

                // The checked state is pushed only if nothing has been pushed yet, and only in
                // that case is it popped again in finally. A state pushed by the caller is left
                // alone.
                if (!Structure.HasPushed)
                {
                    Structure.PushChecked();
                    if (Options.StructureSynchronization.IncludeDependentObjects)
                    {
                        // needs to obtain dependent objects from temporary selected objects

                        foreach (var obj in Structure.DependentObjects)
                        {
                            if (obj.Compared == true && obj.Equal == false)
                            {
                                // Dependent objects that were compared and differ get the value
                                // opposite to TreatSyncListAsExclude, so they follow the selection
                                // rule that is currently in effect.
                                obj.CheckedForSynchronize = !Options.CommonGeneral.TreatSyncListAsExclude;
                            }
                        }
                    }
                    pushed = true;
                }

                // The finally block restores the pushed checked state even if building an action
                // throws.
                try
                {
                    foreach (CatalogObject obj in Structure)
                    {
                        if (obj.IncludeInSyncScript)
                        {
                            ScriptFileSyncAction fileAction;

                            SqlObject sqlObjectSource = obj.InSource ? obj.SqlObjectSource : null;
                            SqlObject sqlObjectDestination = obj.InDestination ? obj.SqlObjectDestination : null;

                            // A new file is needed when there is no destination object, or when
                            // the destination object has ScriptIndex -1 while the object also
                            // exists in the source.
                            if (sqlObjectDestination == null || (sqlObjectDestination.ScriptIndex == -1 && obj.InSource)
                                )
                            {
                                // No file is created when there is no source object, for system
                                // objects other than tables, indexes and keys, or for an object
                                // named sysdiagrams in any letter case.
                                if (sqlObjectSource == null
                                    || (sqlObjectSource.IsSystemObject && sqlObjectSource.ObjectClass != SqlObjClass.Table && sqlObjectSource.ObjectClass != SqlObjClass.Index && sqlObjectSource.ObjectClass != SqlObjClass.Key)
                                    || String.Equals(sqlObjectSource.Name, "sysdiagrams", StringComparison.OrdinalIgnoreCase)
                                    )
                                {
                                    continue; // not creates new file for system output (uses standard files)
                                }
                                fileAction = ScriptFileSyncAction.Add;
                            }
                            else
                            {
                                // When a destination file exists, an object missing from the
                                // source gives Delete and any other object gives Update.
                                if (sqlObjectSource == null)
                                {
                                    fileAction = ScriptFileSyncAction.Delete;
                                }
                                else
                                {
                                    fileAction = ScriptFileSyncAction.Update;
                                }
                            }

                            AddAction(actions, encodingStyle, map, fileAction, sqlObjectSource, sqlObjectDestination);

                            CatalogTable table = obj as CatalogTable;
                            // A table's history table gets its own action, using the same file
                            // action as its parent table but its own source and destination
                            // objects.
                            if (table != null && table.HistoryTable != null)
                            {
                                AddAction(actions, encodingStyle, map, fileAction,
                                    table.HistoryTable.InSource ? table.HistoryTable.TableSource : null,
                                    table.HistoryTable.InDestination ? table.HistoryTable.TableDestination : null
                                    );
                            }
                        }
                    }
                }
                finally
                {
                    if (pushed)
                    {
                        Structure.PopChecked();
                    }
                }
            }

            // The settings action comes last and takes its FileName from the path set in
            // UpdateDatabaseSettingsInfo.
            ScriptFolderAction actionDbInfo = UpdateDatabaseSettingsInfo();
            if (actionDbInfo != null)
            {
                actionDbInfo.FileName = Path.GetFileName(actionDbInfo.FilePath);
                actions.Add(actionDbInfo);
            }

            return actions;
        }

        /// <summary>
        /// Tries the base name and then the suffixes _1 through _99, adding the item under the
        /// first path that no earlier action uses, compared case-insensitively. For example, tables
        /// dbo.A and dbo.a can map to the same file name, and the second then gets A_1. If every
        /// path is taken or empty, the item is not added.
        /// </summary>
        private void AddAction
            (
            List<ScriptFolderAction> list,
            FileNameEncodingStyle encodingStyle,
            DbTypeToFileNameMap map,
            ScriptFileSyncAction action,
            SqlObject sourceObject,
            SqlObject destObject
            )
        {
            // building file name
            ScriptFolderAction item = new ScriptFolderAction(this.DestinationDatabase.DatabaseInfo.LocalScriptPath, action, sourceObject, destObject);
            for (int j = 0; j < 100; j++)
            {
                string filePath = GetFilesPath(encodingStyle, item, map, (j == 0) ? "" : "_" + j.ToString());
                if (!string.IsNullOrEmpty(filePath))
                {
                    bool exists = false;

                    exists = list.Exists(r => r.FilePath.Equals(filePath, StringComparison.OrdinalIgnoreCase));

                    if (!exists)
                    {
                        item.FilePath = filePath;
                        item.FileName = Path.GetFileName(filePath);
                        list.Add(item);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Returns an empty string when map is null, for a Database-class Add, when the class has
        /// no map entry, or for an Update or Delete whose ScriptIndex does not point into
        /// FilesToParse.
        /// </summary>
        private string GetFilesPath(FileNameEncodingStyle encodingStyle, ScriptFolderAction item, DbTypeToFileNameMap map, string fileSuffix)
        {
            if (map == null)
            {
                return String.Empty;
            }

            string path = String.Empty;

            // building file name
            ScriptFileSyncAction action = item.FileAction;
            if (action == ScriptFileSyncAction.Add)
            {
                SqlObjClass objectClass = item.SourceObject.ObjectClass;
                if (objectClass != SqlObjClass.Database)
                {
                    // Table constraints are placed under the Table entry of the map.
                    if (objectClass == SqlObjClass.TableConstraint)
                    {
                        objectClass = SqlObjClass.Table;
                    }

                    DbTypeToFileNameMapItem typeItem = map[objectClass];
                    if (typeItem != null)
                    {
                        // The suffix is attached to the object name before the file name is built,
                        // and the relative result is then combined with the full path of the
                        // destination's local script folder.
                        path += typeItem.BuildFileName(encodingStyle, String.Empty, String.Empty, item.SourceObject.Owner, item.SourceObject.Name + fileSuffix);

                        {
                            DirectoryInfo dirs = new DirectoryInfo(this.DestinationDatabase.DatabaseInfo.LocalScriptPath);
                            path = ScriptFolderHelper.PrefixReservedFileNames(Path.Combine(dirs.FullName, path));
                        }
                    }
                }
            }
            else
            {
                // Update and Delete reuse the parsed file the object came from. ScriptIndex is
                // 1-based, so index 1 is FilesToParse[0]. The suffix plays no part here, so if
                // that file already has an action, all of AddAction's attempts return the same
                // path and the item is not added.
                if (this.DestinationDatabase.ScriptFolderInfo.FilesToParse != null
                     && item.DestinationObject != null
                     && item.DestinationObject.ScriptIndex > 0
                     && item.DestinationObject.ScriptIndex <= this.DestinationDatabase.ScriptFolderInfo.FilesToParse.Count)
                {
                    path = this.DestinationDatabase.ScriptFolderInfo.FilesToParse[item.DestinationObject.ScriptIndex - 1];
                }
            }

            return path;
        }

        public void Dispose()
        {
            Dispose(true);
            // Finalization is suppressed after disposing the catalogs.
            GC.SuppressFinalize(this);
        }

        protected void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Catalogs already set to null by FreeCatalogStructure are skipped.
                if (database1 != null)
                    database1.Dispose();
                if (database2 != null)
                    database2.Dispose();
            }
        }
    }
}
