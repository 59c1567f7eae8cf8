/*
 * Holds the state of one comparison between a master and a target database: options, one metadata
 * catalog per side, the structure catalog that pairs their objects, warnings, summaries, server
 * and database version numbers, and per-side maps from object type to script file name.
 * ComparisonDirection decides which side is the source and which is the destination, and the
 * compatibility-level properties are derived from the two sides' versions. The static Compare
 * points both catalogs at scripters, then reloads and compares the structure catalog.
 * BuildScriptFolderActions then walks that catalog to produce add, update or delete file actions
 * under the destination's local script path. Progress, cancel and message helpers either write to
 * the console or show dialogs, depending on a static mode flag that every instance shares.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using System.IO;
using System.Management;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Microsoft.Win32;
using SelsaRen.Common.Scripting;
using SelsaRen.Diff.Shared.Common;
using SelsaRen.Diff.Shared.Engine.Comments;
using SelsaRen.Diff.Shared.Engine.Db.CatalogObjects;
using SelsaRen.Diff.Shared.Engine.Helper;
using SelsaRen.Diff.Shared.Engine.SourceControls;
using SelsaRen.Diff.Shared.Engine.SSIS;
using AOptions = SelsaRen.Diff.Shared.Engine.Options;
using ADb = SelsaRen.Diff.Shared.Engine.Db;
using APex = SelsaRen.Common.Scripting;
using SelsaRen.Common.UI.Forms;
using SelsaRen.Common.UI;
using SelsaRen.Common.SC;

namespace SelsaRen.Diff.Shared.Engine
{
    /// <summary>
    /// Owns the two DatabaseMetadataCatalog objects and disposes them in Dispose. After
    /// FreeCatalogStructure has run, Database1, Database2, SourceDatabase and DestinationDatabase
    /// return null until a new project is made.
    /// </summary>
    public class CoreProject:IDisposable
    {
	    #region Attributes

        /// <summary>
        /// Azure is marked by negative values stored in the same version fields as real levels.
        /// SynchronizeCompatibilityLevel and GetCompatibilityLevel test for them by equality before
        /// any range checks, and hand them back cast to ScriptCompatibilityLevel.
        /// </summary>
        public const int SQL_AZURE11_COMPATIBILITY = -110;
        public const int SQL_AZURE12_COMPATIBILITY = -120;
        /// <summary>
        /// Holds the same -1 that StageStart uses as the default for countItems when no item count
        /// is given.
        /// </summary>
        internal const long UNDEFINED_PROGRESS = -1L;

	    internal delegate void DelegateOnStageStart(ProgressStage stage, System.Int64 countItems);
		internal delegate void DelegateOnUpdateProgress(string text);

        /// <summary>
        /// A handler returns the SQL that updates the object's data and reports summaries through
        /// the out array; UpdateTableData adds that array to this project's Summaries.
        /// </summary>
        public delegate string UpdateTableDataDelegate(SqlObject obj, bool fullRecreatetable, out Summary[] summaries);

        /// <summary>
        /// These flags are static, so they are shared by every project; the bool constructor
        /// overwrites both of them for all instances.
        /// </summary>
        internal static bool UseDecry = true;
        internal static bool UseDecry2005 = true;

	    private BackupHelper backupHelper;

	    private WarningCollection warnings;
	    private SummaryCollection summaries;
	    private AOptions.Options options;
		/// <summary>
		/// Holds the options XML captured in Init right after the default Options object is built.
		/// The template constructor loads its options after that point, so for a copied project
		/// this snapshot still holds the defaults.
		/// </summary>
		private string lastSavedOptions;
	    private bool doNotUseParser;
	    private ComparisonDirection comparisonDirection;
	    private ADb.DatabaseMetadataCatalog database1;
	    private ADb.DatabaseMetadataCatalog database2;
	    private ADb.StructureCatalog structure;
        private bool loggingMode;
        private SelsaRen.Common.UI.IProgressInfo totalProgress;
        private DbTypeToFileNameMap mapDbTypeToFileName1;
        private DbTypeToFileNameMap mapDbTypeToFileName2;

        internal event DelegateOnStageStart OnStageStart;

        internal event DelegateOnUpdateProgress OnUpdateProgress;

	    /// <summary>
	    /// Holds SSIS packages path 
	    /// </summary>
	    public PackageProject PackageProject { get; set; }

	    #endregion
        /// <summary>
        /// Every constructor calls Init first, so all collections, both catalogs, the structure
        /// catalog and both file-name maps exist before any copying or flag setting happens. The
        /// warnings collection is built from an XML resource embedded in the assembly.
        /// </summary>
        private void Init()
        {
            warnings = new WarningCollection(DiffBaseClass.GetStringFromResourceFile("SelsaRen.Diff.Shared.Engine.Comments.StructureModeWarnings.xml"));
            summaries = new SummaryCollection();
            options = new AOptions.Options();
            lastSavedOptions = options.AsXmlString;
            database1 = new ADb.DatabaseMetadataCatalog(this, ConnectionIndex.Master);
            database2 = new ADb.DatabaseMetadataCatalog(this, ConnectionIndex.Target);
            structure = new ADb.StructureCatalog(this);
            backupHelper = new BackupHelper(this);
            PackageProject = new PackageProject();

            mapDbTypeToFileName1 = ScriptFolderInfo.CreateDbTypeToFileNameMap();
            mapDbTypeToFileName2 = ScriptFolderInfo.CreateDbTypeToFileNameMap();
        }

        /// <summary>
        /// A fresh project starts with both server versions equal to def_otherlevel, so IsSql2005
        /// is true until real versions are assigned.
        /// </summary>
        private int server1Version = 90;
        private int server2Version = 90;
        private const int def_otherlevel = 90;

        private int db1Version = 70;
        private int db2Version = 70;
        /// <summary>
        /// Both per-side levels default to SqlServer2019; the template constructor overwrites them
        /// with the template's values.
        /// </summary>
        private SelsaRen.Common.Scripting.ScriptCompatibilityLevel m_cmptLevel1 = SelsaRen.Common.Scripting.ScriptCompatibilityLevel.SqlServer2019;
        private SelsaRen.Common.Scripting.ScriptCompatibilityLevel m_cmptLevel2 = SelsaRen.Common.Scripting.ScriptCompatibilityLevel.SqlServer2019;
        
        public static CoreProject NewProject()
        {
            return new CoreProject();
        }

        /// <summary>
        /// Changes the static flags for every project before this instance is initialised.
        /// </summary>
        internal CoreProject(bool useDecry)
        {
			UseDecry = UseDecry2005 = useDecry;
            Init();
        }

		public CoreProject() 
        {
            Init();
        }

        /// <summary>
        /// Starts from a default project and then copies the template's settings over it. The owner
        /// filter and owner map are set through Copy(), and the SSIS connections through Clone(). A
        /// null template leaves the defaults as they are.
        /// </summary>
        internal CoreProject(CoreProject template)
		{
            Init();

	        if (template == null)
	        {
		        return;
	        }

            // The options XML is set before Load.CopyFrom runs, so the load settings are copied
            // from the template even if the XML also holds them.
            options.AsXmlString = template.Options.AsXmlString;
            options.Load.CopyFrom(template.Options.Load);
            database1.DatabaseInfo = template.Database1.DatabaseInfo;
            database2.DatabaseInfo = template.Database2.DatabaseInfo;
            database1.DbVersion = template.Database1.DbVersion;
            database2.DbVersion = template.Database2.DbVersion;
            structure.OwnersFilter.Filter = template.Structure.OwnersFilter.Filter.Copy();
            structure.OwnersMap.OwnersMap = template.Structure.OwnersMap.OwnersMap.Copy();
            ComparisonDirection = template.ComparisonDirection;

            // Walks this project's own object classes and reads the same key from the template, so
            // both structure catalogs have to hold the same classes.
            foreach (SqlObjClass c in Structure.CollectionsByObjectClass.Keys)
                Structure[c].CompareAll = template.Structure[c].CompareAll;

            Structure.DifferencesFilterAsXml = template.Structure.DifferencesFilterAsXml;
            CopyDbAndServerVersions(template);
            // The SSIS connections are copied only when both projects have a PackageProject; Init
            // always creates one for this project.
            if (PackageProject != null && template.PackageProject != null)
            {
                PackageProject.ConnectionMaster = template.PackageProject.ConnectionMaster.Clone() as SSISConnection;
                PackageProject.ConnectionTarget = template.PackageProject.ConnectionTarget.Clone() as SSISConnection;
            }
            mapDbTypeToFileName1.InitFrom(template.MapDbTypeToFileName1);
            mapDbTypeToFileName2.InitFrom(template.MapDbTypeToFileName2);

            m_cmptLevel1 = template.CmptLevel1;
            m_cmptLevel2 = template.CmptLevel2;
        }

        internal BackupHelper Backup
        {
            get
            {
                return backupHelper;
            }
        }

        /// <summary>
        /// When IgnoreCaseInNames is on, both names are upper-cased with the invariant culture, so
        /// "dbo" and "DBO" match; otherwise the comparison is ordinal and exact. In the upper-case
        /// path a null name throws, while the == path accepts null.
        /// </summary>
        internal bool CaseOptedEqualNames(string name1, string name2)
        {
            if (Options.IgnoreCaseInNames)
                return name1.ToUpper(System.Globalization.CultureInfo.InvariantCulture) == name2.ToUpper(System.Globalization.CultureInfo.InvariantCulture);

            return name1 == name2;
        }

        public WarningCollection Warnings
        {
            get
            {
                return warnings;
            }
        }

        public SummaryCollection Summaries
        {
            get
            {
                return summaries;
            }
        }

        public AOptions.Options Options
        {
            get
            {
                return options;
            }
        }

		public string LastSavedOptions
		{
			get
			{
				return lastSavedOptions;
			}
		}

        public bool DoNotUseParser
        {
            get
            {
                return doNotUseParser;
            }
            set
            {
                doNotUseParser = value;
            }
        }

        public ComparisonDirection ComparisonDirection
        {
            get
            {
                return comparisonDirection;
            }
            set
            {
                comparisonDirection = value;
            }
        }

        /// <summary>
        /// Reads true only for FromMasterToTarget, so any other direction value reads as false;
        /// assigning false always stores FromTargetToMaster.
        /// </summary>
        public bool Master2Target
        {
            get
            {
                return comparisonDirection == ComparisonDirection.FromMasterToTarget;
            }
            set
            {
                if (value)
                    ComparisonDirection = Engine.ComparisonDirection.FromMasterToTarget;
                else
                    ComparisonDirection = Engine.ComparisonDirection.FromTargetToMaster;
            }
        }

        /// <summary>
        /// With Master2Target, master is the source and target the destination; DestinationDatabase
        /// below returns the opposite side, so the two never resolve to the same catalog.
        /// </summary>
        public ADb.DatabaseMetadataCatalog SourceDatabase
        {
            get
            {
                if (Master2Target)
                    return Database1;
                else
                    return Database2;
            }
        }

        public ADb.DatabaseMetadataCatalog DestinationDatabase
        {
            get
            {
                if (Master2Target)
                    return Database2;
                else
                    return Database1;
            }
        }

        public ADb.DatabaseMetadataCatalog Database1
        {
            get
            {
                return database1;
            }
        }


		public ADb.DatabaseMetadataCatalog Database2
        {
            get
            {
                return database2;
            }
        }

        /// <summary>
        /// Any index other than Master or Target throws instead of returning null.
        /// </summary>
        public ADb.DatabaseMetadataCatalog Databases(ConnectionIndex srvtype)
        {
            switch (srvtype)
            {
                case ConnectionIndex.Master:
                    return Database1;
                case ConnectionIndex.Target:
                    return Database2;
                default:
                    throw new DiffApplicationException(Properties.strings.IncorrectIndexValueInCoreDatabases);
            }
        }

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
        /// We will use option IsSql2005Compatible to call new functions and options
        /// for those functions that were created to support new 2005 functionality.
        /// code: if(IsSql2005Compatible) NewFunction() else OldFunction();
        /// or: NewFunction(IsSql2005Compatible) {}
        /// We will use option IsSql2000Compatible only when developing new
        /// functions that are meant to support SQL2000 on its own.
        /// </summary>
        public bool IsSql2005
        {
            get
            {
                // Needs both servers to equal def_otherlevel exactly, whereas IsSql2005Compatible
                // below accepts any version at or above the SqlServer2005 level.
                return Server1Version == def_otherlevel && Server2Version == def_otherlevel;
            }
        }
        public bool IsNeedAzureSupport
        {
            get
            {
                // True when either database carries either Azure marker. It checks the database
                // versions, not the server versions.
                return Db1Version == SQL_AZURE11_COMPATIBILITY ||
                    Db2Version == SQL_AZURE11_COMPATIBILITY ||
                    Db1Version == SQL_AZURE12_COMPATIBILITY ||
                    Db2Version == SQL_AZURE12_COMPATIBILITY;                
            }
        }
        public bool IsSql2005Compatible
        {
            get
            {
                // Both servers have to reach the level, so the result follows the lower of the
                // two; the later Compatible properties use the same rule with higher thresholds.
                return Server1Version >= (int)SelsaRen.Common.Scripting.ScriptCompatibilityLevel.SqlServer2005 
                    && Server2Version >= (int)SelsaRen.Common.Scripting.ScriptCompatibilityLevel.SqlServer2005;
            }
        }
        public bool IsSql2008Compatible
        {
            get
            {
                return Server1Version >= (int)SelsaRen.Common.Scripting.ScriptCompatibilityLevel.SqlServer2008 
                    && Server2Version >= (int)SelsaRen.Common.Scripting.ScriptCompatibilityLevel.SqlServer2008;
            }
        }
        public bool IsSql2012Compatible
        {
            get
            {
                return Server1Version >= (int)SelsaRen.Common.Scripting.ScriptCompatibilityLevel.SqlServer2012 && Server2Version >= (int)SelsaRen.Common.Scripting.ScriptCompatibilityLevel.SqlServer2012;
            }
        }

        public bool IsSql2014Compatible
        {
            get
            {
                return Server1Version >= (int)SelsaRen.Common.Scripting.ScriptCompatibilityLevel.SqlServer2014 && Server2Version >= (int)SelsaRen.Common.Scripting.ScriptCompatibilityLevel.SqlServer2014;
            }
        }

        public bool IsSql2016Compatible
        {
            get
            {
                return Server1Version >= (int)SelsaRen.Common.Scripting.ScriptCompatibilityLevel.SqlServer2016 && Server2Version >= (int)SelsaRen.Common.Scripting.ScriptCompatibilityLevel.SqlServer2016;
            }
        }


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
        /// Copies only the four version numbers; the template constructor copies CmptLevel1 and
        /// CmptLevel2 on its own.
        /// </summary>
        private void CopyDbAndServerVersions(CoreProject templateProgect)
        {
            Server1Version = templateProgect.Server1Version;
            Server2Version = templateProgect.Server2Version;
            Db1Version = templateProgect.Db1Version;
            Db2Version = templateProgect.Db2Version;
        }

        /// <summary>
        /// Gets the matching script compatibility level.
        /// </summary>
        /// <returns>The script compatibility level.</returns>
        public SelsaRen.Common.Scripting.ScriptCompatibilityLevel MatchingCompatibilityLevel
        {
            get
            {
                // Matching and comparison both use the lower of the two sides' levels, so neither
                // step produces script that the older server cannot read.
                return MinCompatibilityLevel;
            }
        }

        /// <summary>
        /// Gets the comparison script compatibility level.
        /// </summary>
        /// <returns>The script compatibility level.</returns>
        public SelsaRen.Common.Scripting.ScriptCompatibilityLevel ComparisonCompatibilityLevel
        {
            get
            {
                return MinCompatibilityLevel;
            }
        }

        /// <summary>
        /// Gets the synchronize script compatibility level.
        /// </summary>
        /// <returns>The script compatibility level.</returns>
        public SelsaRen.Common.Scripting.ScriptCompatibilityLevel SynchronizeCompatibilityLevel
        {
            get
            {
                // Looks only at the destination, because the synchronization script runs there.
                // The Azure markers are tested first, then the thresholds from newest to oldest,
                // and the first threshold reached wins. For example, a ServerVersion at or above
                // SqlServer2014 but below SqlServer2016 returns SqlServer2014.
                if (DestinationDatabase.ServerVersion == SQL_AZURE11_COMPATIBILITY)
                {
                    return (SelsaRen.Common.Scripting.ScriptCompatibilityLevel)SQL_AZURE11_COMPATIBILITY;
                }
                else if (DestinationDatabase.ServerVersion == SQL_AZURE12_COMPATIBILITY)
                {
                    return (SelsaRen.Common.Scripting.ScriptCompatibilityLevel)SQL_AZURE12_COMPATIBILITY;
                }
                else if (DestinationDatabase.ServerVersion >= (int)SelsaRen.Common.Scripting.ScriptCompatibilityLevel.SqlServer2019)
                {
                    return SelsaRen.Common.Scripting.ScriptCompatibilityLevel.SqlServer2019;
                }
                else if (DestinationDatabase.ServerVersion >= (int)SelsaRen.Common.Scripting.ScriptCompatibilityLevel.SqlServer2017)
                {
                    return SelsaRen.Common.Scripting.ScriptCompatibilityLevel.SqlServer2017;
                }               
                else if (DestinationDatabase.ServerVersion >= (int)SelsaRen.Common.Scripting.ScriptCompatibilityLevel.SqlServer2016)
                {
                    return SelsaRen.Common.Scripting.ScriptCompatibilityLevel.SqlServer2016;
                }
                else if (DestinationDatabase.ServerVersion >= (int)SelsaRen.Common.Scripting.ScriptCompatibilityLevel.SqlServer2014)
                {
                    return SelsaRen.Common.Scripting.ScriptCompatibilityLevel.SqlServer2014;
                }
                else if (DestinationDatabase.ServerVersion >= (int)SelsaRen.Common.Scripting.ScriptCompatibilityLevel.SqlServer2012)
                {
                    return SelsaRen.Common.Scripting.ScriptCompatibilityLevel.SqlServer2012;
                }
				else if (DestinationDatabase.ServerVersion >= (int)SelsaRen.Common.Scripting.ScriptCompatibilityLevel.SqlServer2008)
				{
					// A version at the SqlServer2008 threshold is scripted as SqlServer2008r2,
					// which matches how GetCompatibilityLevel collapses the two levels.
					return SelsaRen.Common.Scripting.ScriptCompatibilityLevel.SqlServer2008r2;
				}
				else if (DestinationDatabase.ServerVersion >= (int)SelsaRen.Common.Scripting.ScriptCompatibilityLevel.SqlServer2005)
				{
					return SelsaRen.Common.Scripting.ScriptCompatibilityLevel.SqlServer2005;
				}
                else if (DestinationDatabase.DbVersion >= (int)SelsaRen.Common.Scripting.ScriptCompatibilityLevel.SqlServer2000)
				{
					return SelsaRen.Common.Scripting.ScriptCompatibilityLevel.SqlServer2000;
				}
                else // fall back on default
				{
					return SelsaRen.Common.Scripting.ScriptCompatibilityLevel.SqlServer6x;
				}
            }
        }

        /// <summary>
        /// Maps a raw version number to a level. 2008 and 2008 R2 both collapse to 2008 R2. Azure
        /// markers pass through unchanged, versions newer than 2019 use 2019, and any other unknown
        /// value falls back to SQL Server 2000.
        /// </summary>
        public SelsaRen.Common.Scripting.ScriptCompatibilityLevel GetCompatibilityLevel(int version)
        {
            switch (version)
            {
                case (int)SelsaRen.Common.Scripting.ScriptCompatibilityLevel.SqlServer6x:
                    return SelsaRen.Common.Scripting.ScriptCompatibilityLevel.SqlServer6x;
                case (int)SelsaRen.Common.Scripting.ScriptCompatibilityLevel.SqlServer2000:
                    return SelsaRen.Common.Scripting.ScriptCompatibilityLevel.SqlServer2000;
                case (int)SelsaRen.Common.Scripting.ScriptCompatibilityLevel.SqlServer2005:
                    return SelsaRen.Common.Scripting.ScriptCompatibilityLevel.SqlServer2005;
                case (int)SelsaRen.Common.Scripting.ScriptCompatibilityLevel.SqlServer2008:
                case (int)SelsaRen.Common.Scripting.ScriptCompatibilityLevel.SqlServer2008r2:
                    return SelsaRen.Common.Scripting.ScriptCompatibilityLevel.SqlServer2008r2;
                case (int)SelsaRen.Common.Scripting.ScriptCompatibilityLevel.SqlServer2012:
                    return SelsaRen.Common.Scripting.ScriptCompatibilityLevel.SqlServer2012;
                case (int)SelsaRen.Common.Scripting.ScriptCompatibilityLevel.SqlServer2014:
                    return SelsaRen.Common.Scripting.ScriptCompatibilityLevel.SqlServer2014;
                case (int)SelsaRen.Common.Scripting.ScriptCompatibilityLevel.SqlServer2016:
                    return SelsaRen.Common.Scripting.ScriptCompatibilityLevel.SqlServer2016;
                case (int)SelsaRen.Common.Scripting.ScriptCompatibilityLevel.SqlServer2017:
                    return SelsaRen.Common.Scripting.ScriptCompatibilityLevel.SqlServer2017;
                case (int)SelsaRen.Common.Scripting.ScriptCompatibilityLevel.SqlServer2019:
                    return SelsaRen.Common.Scripting.ScriptCompatibilityLevel.SqlServer2019;
                case SQL_AZURE11_COMPATIBILITY:
                    return (SelsaRen.Common.Scripting.ScriptCompatibilityLevel)SQL_AZURE11_COMPATIBILITY;
                case SQL_AZURE12_COMPATIBILITY:
                    return (SelsaRen.Common.Scripting.ScriptCompatibilityLevel)SQL_AZURE12_COMPATIBILITY;
            }

            // Reached only when no case matched exactly. A value above SqlServer2019 maps to
            // SqlServer2019. Any other value falls to SqlServer2000, including a negative value
            // other than the two markers, or one lying between two known levels without equalling
            // either.
            if (version > (int)SelsaRen.Common.Scripting.ScriptCompatibilityLevel.SqlServer2019)
                return SelsaRen.Common.Scripting.ScriptCompatibilityLevel.SqlServer2019;
            return SelsaRen.Common.Scripting.ScriptCompatibilityLevel.SqlServer2000;
        }

        /// <summary>
        /// Gets the minimal script compatibility level.
        /// </summary>
        /// <returns>The script compatibility level.</returns>
        public SelsaRen.Common.Scripting.ScriptCompatibilityLevel MinCompatibilityLevel
        {
            get
            {
                // Picks the lower ServerVersion. Because the Azure markers are negative, a side
                // that carries one is picked over a positive version, and its marker passes
                // through GetCompatibilityLevel unchanged. If both sides carry markers, -120 is
                // lower than -110, so the Azure12 marker wins.
                int minServerVersion = (Database1.ServerVersion < Database2.ServerVersion) ? Database1.ServerVersion : Database2.ServerVersion;
                return GetCompatibilityLevel(minServerVersion);
            }
        }

        public event UpdateTableDataDelegate OnUpdateTableData;

        /// <summary>
        /// With no handler attached this returns an empty string and adds no summaries. A null or
        /// empty summaries array adds nothing. The local array shadows the field, which is why the
        /// field is reached through this.
        /// </summary>
        public string UpdateTableData(SqlObject obj, bool fullRecreatetable)
        {
            if (OnUpdateTableData != null)
            {
                Summary[] summaries;
                string sql = OnUpdateTableData(obj, fullRecreatetable, out summaries);
                if (summaries != null && summaries.Length > 0)
                {
                    for (int i = 0; i < summaries.Length; i++)
                        this.summaries.Add(summaries[i]);
                }
                return sql;
            }
            else
                return String.Empty;
        }

        public ADb.IStructureCatalog Structure
        {
            get
            {
                return structure;
            }
        }

        /// <summary>
        /// Hands back the same object as Structure, viewed through the narrower ICatalog interface.
        /// </summary>
        public ADb.ICatalog Catalog
        {
            get
            {
                return Structure;
            }
        }

        /// <summary>
        /// Order matters here: both sides get their scripter first, ReloadObjectsToScripter is
        /// turned off before Reload, and Compare runs only on the reloaded catalog. The returned
        /// catalog is the project's own structure catalog, not a copy.
        /// </summary>
        public static ADb.ICatalog Compare(CoreProject diffProject, Scripting source, Scripting destination)
        {
            diffProject.Database1.Catalog = source;
            diffProject.Database2.Catalog = destination;
            diffProject.Options.ReloadObjectsToScripter = false;
            diffProject.Catalog.Reload();
            diffProject.Catalog.Compare();
            return diffProject.Catalog;
        }

        /// <summary>
        /// Runs the comparison on a fresh project with default options and versions.
        /// </summary>
        public static ADb.ICatalog Compare(Scripting source, Scripting destination)
        {
            var project = NewProject();
            return Compare(project, source, destination);
        }

        /// <summary>
        /// Frees the catalog structure through Core.StructureProject, then clears this project's
        /// summaries and warnings.
        /// </summary>
        public void Free()
        {
            Core.StructureProject.FreeCatalogStructure();
            summaries.Clear();
            warnings.Clear();
        }

        /// <summary>
        /// Frees each catalog and sets it to null, so calling this twice does no harm and a later
        /// Dispose skips both. The structure catalog is cleared, and a garbage collection is forced
        /// so the released metadata is reclaimed.
        /// </summary>
        internal void FreeCatalogStructure()
        {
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
            GC.Collect();            
        }

        public static CoreProject NewProject(bool useDecry)
        {
            return new CoreProject(useDecry);
        }

        public static CoreProject NewProject(CoreProject templateProject)
        {
            return new CoreProject(templateProject);
        }

        public bool LoggingMode
        {
            get
            {
                return loggingMode;
            }
            set
            {
                loggingMode = value;
            }
        }

        /// <summary>
        /// Pumps pending Windows messages so that user input, such as a click on a cancel button,
        /// can be handled during long work.
        /// </summary>
        internal void CheckCancel()
        {
            Application.DoEvents();
        }

        /// <summary>
        /// Through Message, the abort text appears only in console mode; in GUI mode nothing is
        /// shown.
        /// </summary>
        internal void HandleCancel(ECancelException e)
        {
            Message(Properties.strings.AbortedBecauseCancelPressed);
        }

		/// <summary>
		/// In console mode only the exception message is written; in GUI mode MetroMessage shows
		/// the exception with no owner window.
		/// </summary>
		internal void HandleException(Exception ex)
		{
			if(IsConsoleMode)
            	Console.WriteLine(ex.Message);
			else
				MetroMessage.Exception(null, ex);
		}

		internal void HandleException(Exception ex, string message)
		{
			// The caller's message comes first, followed by the exception text. In GUI mode both
			// are joined into one warning box with an OK button.
			if(IsConsoleMode)
			{
				Console.WriteLine(message);
				Console.WriteLine(ex.Message);
			}
			else
				MetroMessage.Warning(null, message + Environment.NewLine + ex.Message, MessageBoxButtons.OK);
		}

        // Console mode
        static private bool isConsoleMode = false;
        public static bool IsConsoleMode
        {
            get
            {
                return isConsoleMode;
            }
            set
            {
                isConsoleMode = value;
            }
        }
        public static bool IsGuiMode
        {
            get
            {
                return !IsConsoleMode; 
            }
            set
            {
                IsConsoleMode = !value;
            }
        }

        public event DelegateOnConsoleWriteLine OnConsoleWriteLine;

        /// <summary>
        /// With no subscriber the text is dropped.
        /// </summary>
        internal void WriteLine(string msg)
        {
            if (OnConsoleWriteLine != null)
                OnConsoleWriteLine(msg);
        }

        /// <summary>
        /// Messages reach OnConsoleWriteLine only in console mode; in GUI mode they are discarded.
        /// </summary>
        internal void Message(string msg)
        {
            if (IsConsoleMode)
                WriteLine(msg);
        }
        public IProgressInfo TotalProgress
        {
            get
            {
                return totalProgress;
            }
        }

        /// <summary>
        /// Both overloads wrap the given total in an EngineProgress. This is the only place
        /// totalProgress is assigned, which is what allows IsProgressCanceled to cast it back.
        /// </summary>
        public void SetProgressInfo(IProgressInfo total, IProgressInfo sub)
        {
            totalProgress = new EngineProgress(total);
        }
        public void SetProgressInfo(IProgressInfo total)
        {
            totalProgress = new EngineProgress(total);
        }

        /// <summary>
        /// With a progress object attached, this yields to the message loop twice so the display
        /// can repaint; without one it does nothing.
        /// </summary>
        public void InitTotalProgress(string progressText, int min, int max)
        {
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
                Application.DoEvents();
        }

        /// <summary>
        /// True when a progress object is attached and has been asked to stop.
        /// </summary>
        internal bool IsProgressCanceled()
        {
            // The check short-circuits when no progress object is attached, so the cast runs only
            // on an EngineProgress created by SetProgressInfo.
            return totalProgress != null && ((EngineProgress)totalProgress).StopNeeded;
        }

        internal void UpdateProgress(string text)
        {
            if (OnUpdateProgress != null)
                OnUpdateProgress(text);
        }

        /// <summary>
        /// Raises OnStageStart only when a handler is attached; otherwise the stage change is
        /// ignored.
        /// </summary>
        internal void StageStart(ProgressStage stage, System.Int64 countItems = -1)
        {
            if (OnStageStart != null)
                OnStageStart(stage, countItems);
        }

        public event DelegateOnGetQualifiedName OnGetQualifiedName;

        /// <summary>
        /// A subscribed handler fully replaces the default formatting done by
        /// SqlHelper.BuildQualifiedName.
        /// </summary>
        internal string GetQualifiedName(string owner, string name)
        {
            if (OnGetQualifiedName != null)
                return OnGetQualifiedName(owner, name);
            else
            {
                return SqlHelper.BuildQualifiedName(owner, name);
            }
        }

        internal string GetQualifiedName(ADb.IMatchedObject obj)
        {
            // Schemas have no owner of their own, so an empty owner is passed and only the name is
            // qualified.
            return GetQualifiedName(((obj.ObjectClass == SqlObjClass.oc_schema) ? string.Empty : obj.Owner), obj.Name);
        }

        public string CurrentOwnerCaption
        {
            get
            {
                // The caption reads "Schema" only when both servers are at least 2005-compatible;
                // otherwise it reads "Owner".
                if (!IsSql2005Compatible)
                    return Properties.strings.Owner;
                else
                    return Properties.strings.Schema;
            }
        }

        public DbTypeToFileNameMap MapDbTypeToFileName1
        {
            get
            {
                return mapDbTypeToFileName1;
            }
            set
            {
                mapDbTypeToFileName1 = value;
            }
        }

        public DbTypeToFileNameMap MapDbTypeToFileName2
        {
            get
            {
                return mapDbTypeToFileName2;
            }
            set
            {
                mapDbTypeToFileName2 = value;
            }
        }

        public SelsaRen.Common.Scripting.ScriptCompatibilityLevel CmptLevel1
        {
            get { return m_cmptLevel1; }
            set { m_cmptLevel1 = value; }
        }

        public SelsaRen.Common.Scripting.ScriptCompatibilityLevel CmptLevel2
        {
            get { return m_cmptLevel2; }
            set { m_cmptLevel2 = value; }
        }
        
        /// <summary>
        /// Returns null when nothing needs writing, meaning the stored settings file matches the
        /// source's collation (compared case-insensitively) and its compatibility level. A file
        /// that fails to load gives an Add action; a file that loads but differs gives an Update
        /// action. The action's FilePath comes from the loaded info in both cases.
        /// </summary>
        private ScriptFolderAction UpdateDatabaseSettingsInfo()
        {
            ScriptFileSyncAction action = ScriptFileSyncAction.Update;
            DatabaseSettingsInfo curInfo = new DatabaseSettingsInfo();
            if (!curInfo.Load(DestinationDatabase.DatabaseInfo.LocalScriptPath))
            {
                action = ScriptFileSyncAction.Add;
            }
            else if (string.Compare(curInfo.Collation, SourceDatabase.DatabaseInfo.DefaultCollation, System.StringComparison.OrdinalIgnoreCase) == 0 &&
                     curInfo.ServerVersion == SourceDatabase.DatabaseInfo.CompatibilityLevel)
            {
                //not necessary modification
                return null;
            }
            ScriptFolderAction a = ScriptFolderAction.CreateDbInfoAction(DestinationDatabase.DatabaseInfo.LocalScriptPath, action);
            a.FilePath = curInfo.FilePath;
            return a;
        }

        /// <summary>
        /// Writes the same values that UpdateDatabaseSettingsInfo compares, so after a save that
        /// method returns null until the source changes.
        /// </summary>
        internal void SaveDatabaseSettingsInfo()
        {
            // Writes the source's collation and compatibility level together with the source
            // server and database names.
            DatabaseSettingsInfo.Save(DestinationDatabase.DatabaseInfo.LocalScriptPath,
                SourceDatabase.DatabaseInfo.DefaultCollation,
                SourceDatabase.DatabaseInfo.CompatibilityLevel,
                SourceDatabase.DatabaseInfo.ServerName,
                SourceDatabase.DatabaseInfo.DatabaseName);


        }

        /// <summary>
        /// Builds one file action per object included in the sync script, writing under the
        /// destination's local script path. The object type picks the file name through the map,
        /// and the encoding style comes from the connection only when it is a source-control
        /// source.
        /// </summary>
        internal List<ScriptFolderAction> BuildScriptFolderActions(ADb.DiffDatabaseInfo connection, DbTypeToFileNameMap map)
        {

            SelsaRen.Common.SC.FileNameEncodingStyle encodingStyle;
            if (connection.DiffSourceType == Db.DiffDataSourceType.SourceControl)
            {
                encodingStyle = DbTypeToFileNameMapItem.GetEncodingStyle(connection);
            }
            else
                encodingStyle = FileNameEncodingStyle.Default;

            List<ScriptFolderAction> list = new List<ScriptFolderAction>();
            bool isPushed = false;
            // The checked state is saved only when no caller has already pushed it. The finally
            // block restores it only in that case, so the caller's selection is the same after the
            // method returns, even if it throws.
            if (!Structure.HasPushed)
            {
                Structure.PushChecked();
                if (Options.StructureSynchronization.IncludeDependentObjects)
                {
                    foreach (CatalogObject o in Structure.DependentObjects)
                    {
                        if (o.Compared && !o.Equal)
                            o.CheckedForSynchronize = !Options.CommonGeneral.TreatSyncListAsExclude;
                    }
                }
                isPushed = true;
            }
            try
            {
                foreach (CatalogObject co in Structure)
                {
                    if (co.IncludeInSyncScript)
                    {

                        ScriptFileSyncAction action;
                        SqlObject objSrc = co.InSource ? co.SqlObjectSource : null;
                        SqlObject objDst = co.InDestination ? co.SqlObjectDestination : null;

                        // && binds tighter than ||, so an Add is chosen when there is no
                        // destination object, or when the destination object has ScriptIndex -1
                        // while the object also exists in the source. For example, a destination
                        // table with ScriptIndex -1 that is present in both sides becomes an Add.
                        if (objDst == null || objDst.ScriptIndex == -1 && co.InSource)
                        {
                            // In the Add branch an object with no source has nothing to script, so
                            // it is skipped.
                            if (objSrc == null)
                                continue;
                            // A system object is skipped unless its class is oc_data or one of the
                            // two raw class values listed. An object named sysdiagrams, in any
                            // letter case, is always skipped.
                            if (objSrc.IsSystemObject && objSrc.ObjectClass != SqlObjClass.oc_data && (long)objSrc.ObjectClass != 8192
                                && (long)objSrc.ObjectClass != 16384 || string.Equals(objSrc.Name, "sysdiagrams", System.StringComparison.OrdinalIgnoreCase))
                                continue;
                            action = ScriptFileSyncAction.Add;
                        }
                        else if (objSrc == null)
                        {
                            // Present only in the destination, so its file is deleted.
                            action = ScriptFileSyncAction.Delete;
                        }
                        else
                        { 
                            action = ScriptFileSyncAction.Update;
                        }

                        AddAction(list, encodingStyle, map, action, objSrc, objDst);

                        // A table's history table gets its own file action of the same kind,
                        // taking each side only where the history table exists.
                        CatalogTable ct = co as CatalogTable;
                        if (ct != null && ct.HistoryTable != null)
                        {
                            AddAction(list, encodingStyle, map, action, ct.HistoryTable.InSource ? ct.HistoryTable.TableSource : null,
                                ct.HistoryTable.InDestination ? ct.HistoryTable.TableDestination : null);
                        }
                    }
                }
            }
            finally
            {
                if (isPushed)
                    Structure.PopChecked();
            }
            // The database settings action, if any, is appended after all object actions; its
            // FileName is taken from the path it already has.
            ScriptFolderAction updateDbInfo = UpdateDatabaseSettingsInfo();
            if (updateDbInfo != null)
            {
                updateDbInfo.FileName = Path.GetFileName(updateDbInfo.FilePath);
                list.Add(updateDbInfo);
            }
            return list;
        }

        /// <summary>
        /// Tries the plain name first, then "_1" up to "_99" appended to the object name, and keeps
        /// the first path not already in the list, compared case-insensitively. For example, if two
        /// objects map to the same file, the second becomes Name_1. When a path is empty, or all
        /// 100 tries are taken, no action is added.
        /// </summary>
        private void AddAction(List<ScriptFolderAction> list, FileNameEncodingStyle encodingStyle, DbTypeToFileNameMap map, ScriptFileSyncAction action, SqlObject sourceObject, SqlObject destObject)
        {
            ScriptFolderAction item = new ScriptFolderAction(DestinationDatabase.DatabaseInfo.LocalScriptPath, action, sourceObject, destObject);
            for (int i = 0; i < 100; i++)
            {
                string suffix = (i == 0) ? "" : "_" + i.ToString();
                string newFilePath = GetFilesPath(encodingStyle, item, map, suffix);
                if (string.IsNullOrEmpty(newFilePath))
                    continue;
                bool found = false;
                found = list.Exists(delegate(ScriptFolderAction r) { return r.FilePath.Equals(newFilePath, System.StringComparison.OrdinalIgnoreCase); });
                if (!found)
                {
                    item.FilePath = newFilePath;
                    item.FileName = Path.GetFileName(item.FilePath);
                    list.Add(item);
                    break;
                }
            }

        }
        /// <summary>
        /// Returns an empty string when there is no map, when the object class has no map entry, or
        /// when the class is the one excluded raw value. An empty string tells AddAction to try the
        /// next suffix.
        /// </summary>
        private string GetFilesPath(FileNameEncodingStyle encodingStyle,
            ScriptFolderAction item, DbTypeToFileNameMap map, string fileSuffix)
        {
            if (map == null)
                return string.Empty;
            string newFilePath = string.Empty;
            ScriptFileSyncAction action = item.FileAction;
            if (action == ScriptFileSyncAction.Add)
            {
                SqlObjClass objType = item.SourceObject.ObjectClass;
                if (objType == SqlObjClass.oc_info)
                {
                    // Objects of class oc_info are filed under the oc_data entry of the map.
                    objType = SqlObjClass.oc_data;
                }
                if ((long)objType == 2199023255552L )
                    return string.Empty;

                var m = map[objType];
                if (m != null)
                {
                    string nakedFileName = m.BuildFileName(encodingStyle, string.Empty, string.Empty,
                        item.SourceObject.Owner, item.SourceObject.Name + fileSuffix);
                    DirectoryInfo di = new DirectoryInfo(DestinationDatabase.DatabaseInfo.LocalScriptPath);
                    // The file name is combined with the full destination folder path before
                    // reserved names get their prefix.
                    newFilePath = ScriptFolderHelper.PrefixReservedFileNames(Path.Combine(di.FullName, nakedFileName));
                }
            }
            else
            {
                // Updates and deletes reuse the file that the destination object was parsed from.
                // ScriptIndex is one-based into FilesToParse, so an index of 0, below 0, or beyond
                // Count gives an empty path. The suffix is not used in this branch, so every try
                // in AddAction yields the same path.
                if (DestinationDatabase.ScriptFolderInfo.FilesToParse != null &&
                    item.DestinationObject.ScriptIndex > 0 && item.DestinationObject.ScriptIndex <= DestinationDatabase.ScriptFolderInfo.FilesToParse.Count)
                    newFilePath = DestinationDatabase.ScriptFolderInfo.FilesToParse[item.DestinationObject.ScriptIndex - 1];
            }
            return newFilePath;
        }
        #region IDisposable members

        /// <summary>
        /// Follows the dispose pattern: managed cleanup runs through Dispose(true), and
        /// finalization is suppressed afterwards.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Only the two metadata catalogs are disposed, and a catalog that FreeCatalogStructure has
        /// already set to null is skipped.
        /// </summary>
        protected void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Dispose of the managed and unmanaged resources.

                if (database1 != null)
                    database1.Dispose();
                if (database2 != null)
                    database2.Dispose();
            }
        }

        #endregion
    }
}
