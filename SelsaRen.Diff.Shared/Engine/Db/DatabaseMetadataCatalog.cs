/*
 * Holds one side of a schema comparison: it loads metadata from a live database, snapshot, backup,
 * script folder or source control into a Scripting catalog, and answers version, connection and
 * user or schema questions about that source. InitCatalog wires catalog events and format-provider
 * callbacks, and ReloadDatasource or ReloadAndParseScriptFolder fill the catalog.
 * ParseAndOrderDatabase scripts the compared objects into a temporary file, parses it and indexes
 * the results for GetObjectDependencies. CompareExpressions and CutComments let the format
 * provider compare expressions by structure. The catalog, session, expression cache and version
 * fields are shared across these paths, and changing the source clears the cache.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Text;
using System.Xml;
using SelsaRen.Common.Dependency;
using SelsaRen.Common.Logging;
using SelsaRen.Common.Scripting;
using SelsaRen.Diff.Shared.Common;
using SelsaRen.Diff.Shared.Engine.Db.CatalogObjects;
using SelsaRen.Diff.Shared.Engine.Datasources;
using SelsaRen.Diff.Shared.Engine.Helper;
using SelsaRen.Diff.Shared.Engine.SourceControls;
using SelsaRen.Diff.Shared.Properties;
using SelsaRen.Diff.Shared.UI;
using Microsoft.Data.SqlClient;

namespace SelsaRen.Diff.Shared.Engine.Db
{
	/// <summary>
	/// Used as a context for the whole comparison operation. It can be used to load metadata
	/// for a destination object etc
	/// </summary>
	public partial class DatabaseMetadataCatalog : DiffBaseClass, IDisposable
	{
		#region Class DiffParsedObject
		/// <summary>
		/// Pairs a parser result with the catalog object it describes. ScriptingObject starts null
		/// and is set by GetObjectDependencies the first time a match by schema, name and class
		/// succeeds, so later lookups for the same object succeed on the reference check alone.
		/// </summary>
		public class DiffParsedObject
		{
			public ParsedObject ParserObject;
			public ISqlObject ScriptingObject;

			private string _schemaName;

			public DiffParsedObject(ParsedObject parsedObject)
			{
				ParserObject = parsedObject;
			}

			/// <summary>
			/// Caches the parser's schema name on first read; a null from the parser is not cached,
			/// so it is read again on the next access.
			/// </summary>
			public string SchemaName
			{
				get
				{
					if (_schemaName == null)
					{
						_schemaName = ParserObject.SchemaName;
					}
					return _schemaName;
				}
			}
		}
		#endregion

		#region Members

	    internal readonly CoreProject CurrentProject;

		/// <summary>
		/// Side served by this catalog (Master or Target). It decides whether SqlObject1 or
		/// SqlObject2 is scripted, which project version slots receive this side's versions, and
		/// which XML block AsXml and ParseDatabaseInfoXml accept.
		/// </summary>
		public ConnectionIndex Index;

		#region Data

		/// <summary>
		/// Used only for database sources; Connect reopens it with the session's connection string
		/// and Dispose releases it.
		/// </summary>
		private SqlConnection connectionmaster = new SqlConnection();
	    /// <summary>
	    /// dbversion and serverVersion hold versions scaled by ten, for example 150 for major
	    /// version 15, or -110 and -120 for the two Azure codes that ServerCompatibilityLevel
	    /// recognises; both start at 70 until a source is loaded.
	    /// </summary>
	    private int dbversion = 70;
	    private string currentUser = "";
	    private int serverVersion = 70;
	    private string datasourceInfo = String.Empty;

		//Reporting and Error Handling
	    private readonly DiffSession currentSession = new DiffSession();

		/// <summary>
		/// Created by InitSF for script-folder and source-control sources and set to null for the
		/// others.
		/// </summary>
		private ScriptFolderInfo scriptFolderInfo = null;
		private bool m_isAmazonRDS;

		#endregion

		#region Catalog

		Scripting catalog = null;
		/// <summary>
		/// Stored untyped and read back through Parser as a ServerParser; InitCatalog resets it to
		/// null so the next ParseAndOrderDatabase builds a new one.
		/// </summary>
		object parser = null;
		private bool isDatasourceLoaded;
		private bool m_forceStorePassword;
		/// <summary>
		/// Version returned by DbVersion while the source is a snapshot or backup; ReloadDatasource
		/// copies it from the loaded catalog.
		/// </summary>
		private int snapshotDbVersion = 70;

		private AddWithEncryption addWithEncryption;
		/// <summary>
		/// Parsed objects keyed by the Key of the catalog object they link to. It is null until
		/// ParseAndOrderDatabase has run and again after Free, and in that state
		/// GetObjectDependencies returns null.
		/// </summary>
		private SortedList<string, DiffParsedObject> parsedObjects;
		/// <summary>
		/// Parsed objects the parser could not link to a catalog object; GetObjectDependencies
		/// matches these by schema, name and class instead of by key.
		/// </summary>
		private List<DiffParsedObject> parsedObjectsWithoutDependentSqlObject;
		private QualifyObjectNames qualifier;
		private UnqualifyObjectNames unqualifier;
		private NormalizeExpression normalizeExpression;
		private CompareExpressions compareExpressions;
		/// <summary>
		/// Stored once so that InitCatalog and Free add and remove the same delegate instances on
		/// each catalog.
		/// </summary>
		private readonly OnCheckCancel checkCancel;
		private readonly OnInitProgress initProgress;
		private readonly OnIncrementProgress incrementProgress;

		#endregion

		#endregion

		#region C-tor/D-est

		/// <summary>
		/// The expression delegates are created before InitCatalog, which subscribes them to the
		/// format provider; with DoNotUseParser set they stay null and InitCatalog adds no
		/// format-provider hooks.
		/// </summary>
		public DatabaseMetadataCatalog(CoreProject currentProject, ConnectionIndex dbIndex)
		{
		    CurrentProject = currentProject;
			Index = dbIndex;

			if (!CurrentProject.DoNotUseParser)
			{
				normalizeExpression += NormalizeExpression;
			}

			checkCancel = CurrentProject.CheckCancel;
			initProgress = InitProgress;
			incrementProgress = IncrementProgress;

			if (!CurrentProject.DoNotUseParser)
			{
				compareExpressions = new CompareExpressions(CompareExpressions);
			}

			InitCatalog();
		}

		#endregion

		#region Properties

		#region General Properties

		public Scripting Catalog
		{
			get
			{
				return catalog;
			}
			// Assigning a catalog adopts its server and database versions and drops cached
			// expression trees, so no tree built for the previous source is reused.
			set
			{
				catalog = value;
				serverVersion = catalog.Description.ServerVersion;
				dbversion = catalog.Description.Version;
				parsedExpressions.Clear();
			}
		}

		/// <summary>
		/// Only read by the AsXml getter, which passes it to DiffSession.GetXmlString.
		/// </summary>
		public bool ForceStorePassword
		{
			set
			{
				m_forceStorePassword = value;
			}
		}

        public bool IsDatasourceLoaded
		{
            get { return isDatasourceLoaded; }
			set
			{
                isDatasourceLoaded = value;
			}
		}

		public bool IsAmazonRds
		{
			get
			{
				return m_isAmazonRDS;
			}
		}

		public string BackupSetId { get; set; }

		#region Catalog Events

		/// <summary>
		/// Called when database loading is proccessed.
		/// </summary>
		/// <param name="text">Description of loading status.</param>
		/// <param name="step">Loading step.</param>
		/// <param name="max">Max. count of steps</param>
		/// <param name="useLoop">Is total progress should be used.</param>
		private void InitProgress(string text, int step, int max, bool useLoop)
		{
			// Progress is reported only in GUI mode; the display name passes through
			// GetFilePathForMenu with the argument 40 and is formatted together with the step
			// text.
			var name = DatabaseInfo.DatasourceDisplayName;
            if (CoreProject.IsGuiMode)
            {
                CurrentProject.UpdateTotalProgress(string.Format(strings.RetrievingMetadataFor,
                    SelsaRen.Diff.Shared.Engine.Helper.FileHelper.GetFilePathForMenu(name, 40),
                    text));
            }
		}

        /// <summary>
        /// Called when database loading is incremented.
        /// </summary>
        /// <param name="text">Status text.</param>
        internal void IncrementProgress(string text)
        {
        }

		#endregion

		#endregion

		#region Connection

		internal void InitSF()
		{
			InitSF(null);
		}

		/// <summary>
		/// Rebuilds the folder reader for the session's source type. The old reader is disposed
		/// first when it implements IDisposable. Source control always gets a new SCFolderInfo; a
		/// script folder keeps its current reader unless that is null or a ScFolderInfoBase; any
		/// other type leaves no reader. A remaining reader is initialised from DatabaseInfo.
		/// </summary>
		internal void InitSF(SelsaRen.Common.SC.ISCConnectionInfo ci)
		{
			if (scriptFolderInfo is IDisposable)
			{
				((IDisposable)scriptFolderInfo).Dispose();
			}

		    switch (DatabaseInfo.DiffSourceType)
			{
				case DiffDataSourceType.SourceControl:					
					scriptFolderInfo = new SCFolderInfo();
                    scriptFolderInfo.Catalog = catalog;
                    scriptFolderInfo.Project = CurrentProject;
					break;
				case DiffDataSourceType.ScriptFolder:
					if (scriptFolderInfo == null || scriptFolderInfo is ScFolderInfoBase)
					{						
						scriptFolderInfo = new ScriptFolderInfo();
                        scriptFolderInfo.Catalog = catalog;
                        scriptFolderInfo.Project = CurrentProject;
					}									
					break;
				default:
                    scriptFolderInfo = null;
					break;
			}
			if (scriptFolderInfo != null)
			{
				scriptFolderInfo.Init(DatabaseInfo);
            }
		}

		/// <summary>
		/// Prepares the catalog for a load. The first call creates a Scripting object with a
		/// DiffScriptFormatProvider; on later calls every handler is first unsubscribed, because
		/// all of them are subscribed again at the end and would otherwise fire twice.
		/// </summary>
		public void InitCatalog()
		{
            if (catalog == null)
            {
                catalog = new Scripting();

                catalog.FormatProvider = new SelsaRen.Diff.Shared.Engine.Helper.DiffScriptFormatProvider();
            }
            else
            {
                Catalog.OnCheckCancel -= checkCancel;
                Catalog.OnInitProgress -= initProgress;
                Catalog.OnIncrementProgress -= incrementProgress;

                if (!CurrentProject.DoNotUseParser)
                {
                    Catalog.FormatProvider.QualifyObjectNames -= qualifier;
                    Catalog.FormatProvider.UnqualifyObjectNames -= unqualifier;
                    Catalog.FormatProvider.OnNormalizeExpression -= normalizeExpression;
                    Catalog.FormatProvider.OnAddWithEncryption -= addWithEncryption;
                    Catalog.FormatProvider.OnCompareExpressions -= compareExpressions;
                }
            }

			// Database, snapshot and backup sources clear the catalog, and only a database source
			// also binds it to a new SqlConnection built from the connection string. Folder
			// sources keep their catalog contents and only flag the reader for reload.
			if (DatabaseInfo.DiffSourceType != DiffDataSourceType.ScriptFolder
				&& DatabaseInfo.DiffSourceType != DiffDataSourceType.SourceControl)
			{
				Catalog.Free();
				if (DiffDataSourceType.Database == DatabaseInfo.DiffSourceType)
				{
				    var cs = new SqlConnection(DatabaseInfo.ConnectionString);
                    Catalog.Init(cs);
				}
			}
			else if (scriptFolderInfo != null)
			{
				scriptFolderInfo.NeedReload = true;
			}

            Catalog.OnCheckCancel += checkCancel;
            Catalog.OnInitProgress += initProgress;
            Catalog.OnIncrementProgress += incrementProgress;

            Catalog.FormatProvider.Options = CurrentProject.Options;
            Catalog.FormatProvider.Summaries = CurrentProject.Summaries;
            Catalog.UseDecry = CoreProject.UseDecry;
            Catalog.UseDecry2005 = CoreProject.UseDecry2005;

            // The session's ExecutionTimeout is converted to int through its string form.
            SqlMetadataSource.ExecutionTimeout = int.Parse(DatabaseInfo.ExecutionTimeout.ToString());

            // Dropping the parser makes ParseAndOrderDatabase build a fresh one for the
            // reinitialised catalog.
            parser = null;

            if (!CurrentProject.DoNotUseParser)
            {
                Catalog.FormatProvider.QualifyObjectNames += qualifier;
                Catalog.FormatProvider.UnqualifyObjectNames += unqualifier;
                Catalog.FormatProvider.OnNormalizeExpression += normalizeExpression;
                Catalog.FormatProvider.OnAddWithEncryption += addWithEncryption;
                Catalog.FormatProvider.OnCompareExpressions += compareExpressions;
            }
		}

		/// <summary>
		/// Anything stored that is not a ServerParser reads back as null.
		/// </summary>
		public ServerParser Parser
		{
			get
			{
				return parser as ServerParser;
			}
			set
			{
				parser = value;
			}
		}

		private void HandleParserErrors(Exception e)
		{
		}

		internal bool NeedReparsing { get; set; } = true;

		/// <summary>
		/// &amp;&amp; binds tighter than ||, so this is true for Target when comparing from master
		/// to target and for Master when comparing from target to master; for example Index Target
		/// with FromMasterToTarget is the destination.
		/// </summary>
		public bool IsDestination
		{
			get
			{
				return
					Index == ConnectionIndex.Target
						&& CurrentProject.ComparisonDirection == ComparisonDirection.FromMasterToTarget
						|| Index == ConnectionIndex.Master
							&& CurrentProject.ComparisonDirection == ComparisonDirection.FromTargetToMaster;
			}
		}

		public bool IsSource
		{
			get
			{
				return !IsDestination;
			}
		}

		/// <summary>
		/// Full parsing is required when dependent objects or owners are managed, and always when
		/// the program runs without the GUI; otherwise the parser may skip nonessential classes.
		/// </summary>
		public bool NeedFullParsing
		{
			get
			{
				return CurrentProject.Options.IncludeDependentObjects || CurrentProject.Options.ManageOwners || !CoreProject.IsGuiMode;
			}
		}

		/// <summary>
		/// Writes this side's copy of a catalog object, SqlObject1 for Master and SqlObject2 for
		/// Target, and writes nothing when the object is absent on this side. Owner comments are
		/// switched off only while a database-owner object is scripted and are switched back on
		/// after every object.
		/// </summary>
		private void ScriptCreate(CatalogObject co, StreamWriter sw)
		{
			if (co.ObjectClass == SqlObjClass.OwnerDatabase)
				catalog.FormatProvider.Options.AddOwnerCommentForParser = false;
			if (Index == ConnectionIndex.Master)
			{
				if (co.InMaster)
				{
					co.SqlObject1.ScriptCreate(sw);
					sw.Flush();
				}
			}
			else
			{
				if (co.InTarget)
				{
					co.SqlObject2.ScriptCreate(sw);
					sw.Flush();
				}
			}
			catalog.FormatProvider.Options.AddOwnerCommentForParser = true;
		}

		/// <summary>
		/// Same side selection as ScriptCreate, returning null when this side has no copy of the
		/// object.
		/// </summary>
		private SqlObject GetSourceObject(CatalogObject co)
		{
		    if (Index == ConnectionIndex.Master)
			{
				if (co.InMaster)
				{
					return co.SqlObject1;
				}
			}
			else
			{
				if (co.InTarget)
				{
					return co.SqlObject2;
				}
			}
			return null;
		}

		/// <summary>
		/// Scripts every compared catalog object into a temporary UTF-8 file and feeds that file to
		/// the parser. Role members are taken out of each role before scripting and written as
		/// separate member statements at the end, which places every membership after all object
		/// definitions. Extended properties are left out of the file and the option is restored
		/// afterwards; the file is deleted even when parsing throws.
		/// </summary>
		private void ParseDatabase()
		{
			Dictionary<SqlRole, Dictionary<string, string>> roleMembers = new Dictionary<SqlRole, Dictionary<string, string>>();

			var fn = Path.GetTempFileName();

            bool ignoreExtProps = this.catalog.FormatProvider.Options.IgnoreExtendedProperties;
            this.catalog.FormatProvider.Options.IgnoreExtendedProperties = true;
            this.catalog.FormatProvider.Options.AddOwnerCommentForParser = true;
			using (var sw = new StreamWriter(fn, false, Encoding.UTF8))
			{
				foreach (CatalogObject co in CurrentProject.Catalog.Objects)
				{
					// Only compared roles present on this side are collected; a copy of the
					// members is kept as the dictionary value so the role itself can be emptied.
					if (co.Compared && co.ObjectClass == SqlObjClass.Role)
					{
						SqlObject sqlObj = GetSourceObject(co);
						if (sqlObj != null && sqlObj is SqlRole)
						{
							SqlRole sqlRole = ((SqlRole)sqlObj);
							//store the role members in brank dictionary
							roleMembers.Add(sqlRole, new Dictionary<string, string>(sqlRole.Members));

							//clear the role members because they will be scripted separatelly
							sqlRole.Members.Clear();
						}
					}
				}

				foreach (CatalogObject co in CurrentProject.Catalog.Objects)
				{
					if (co.Compared)
					{
						ScriptCreate(co, sw);
					}
				}

				//scipt the role members
				foreach (SqlRole sqlRole in roleMembers.Keys)
				{
					Dictionary<string, string> members = roleMembers[sqlRole];
					foreach (string member in members.Keys)
					{
						sqlRole.Members.Add(member, members[member]);
					}
					// The members were added back just above, so ScriptCreateMembers writes the
					// full membership and the role ends with the same members it had before.
					sqlRole.ScriptCreateMembers(sw);
					sw.Flush();
				}
			}
            this.catalog.FormatProvider.Options.AddOwnerCommentForParser = false;
            this.catalog.FormatProvider.Options.IgnoreExtendedProperties = ignoreExtProps;

			try
			{
				using (var fs = new FileStream(fn, FileMode.Open, FileAccess.Read))
				{
					Parser.ParseScript(fs, Catalog.Description.Name);
				}
			}
			finally
			{
				File.Delete(fn);
			}
		}

		/// <summary>
		/// Builds the parser's view of this side and indexes its objects. It does nothing when the
		/// parser is disabled, or when an earlier parse is still valid; an earlier parse is redone
		/// only if full parsing is now required but that parse skipped nonessential classes.
		/// Options, summaries and UseDecry are swapped for parsing and restored in the finally
		/// block.
		/// </summary>
		internal void ParseAndOrderDatabase()
		{
			if (CurrentProject.DoNotUseParser)
				return;
			IScriptingOptions so = Catalog.FormatProvider.Options;
			if (!NeedReparsing)
			{
				if (NeedFullParsing && Parser != null && Parser.SkipScanningDropNonessentialClasses)
				{
					NeedReparsing = true;
				}
				else
				{
					return;
				}
			}

			// Saves UseDecry so the finally block can restore it.
			var ignoreExtProps = Catalog.UseDecry;
			var summaries = Catalog.FormatProvider.Summaries;

			// Summaries are detached while scripting for the parser and reattached in finally.
			Catalog.FormatProvider.Summaries = null;
			try
			{
				AppLog.Info(string.Format("Parsing [{0}] started", Catalog.Description.Name));
				// Fresh default options keep only the script compatibility and the
				// user-defined-type setting from the user's options, and exclude prebuilt objects.
				Catalog.FormatProvider.Options = new ScriptingOptions();
				Catalog.FormatProvider.Options.ScriptEncoding = Encoding.Unicode;
				Catalog.FormatProvider.Options.ScriptCompatibility = so.ScriptCompatibility;
				// The compatibility level sets the catalog's version for scripting, e.g.
				// SqlServer2016 gives 130; levels not listed, such as the Azure ones, fall back to
				// 100.
				switch (so.ScriptCompatibility)
				{
					case ScriptCompatibilityLevel.SqlServer7:
						{
							Catalog.Description.Version = 70;
							break;
						}
					case ScriptCompatibilityLevel.SqlServer2000:
						{
							Catalog.Description.Version = 80;
							break;
						}
					case ScriptCompatibilityLevel.SqlServer2005:
						{
							Catalog.Description.Version = 90;
							break;
						}
					case ScriptCompatibilityLevel.SqlServer2008:
						{
							Catalog.Description.Version = 100;
							break;
						}
					case ScriptCompatibilityLevel.SqlServer2012:
						{
							Catalog.Description.Version = 110;
							break;
						}
					case ScriptCompatibilityLevel.SqlServer2014:
						{
							Catalog.Description.Version = 120;
							break;
						}
					case ScriptCompatibilityLevel.SqlServer2016:
						{
							Catalog.Description.Version = 130;
							break;
						}
					case ScriptCompatibilityLevel.SqlServer2017:
						{
							Catalog.Description.Version = 140;
							break;
						}
					case ScriptCompatibilityLevel.SqlServer2019:
						{
							Catalog.Description.Version = 150;
							break;
						}
					default:							
						{
							Catalog.Description.Version = 100;
							break;
						}
				}
				// rebuild without system / prebuilt stuff:
				Catalog.FormatProvider.Options.ScriptType = ObjectScriptType.ExcludePrebuilt;
				Catalog.FormatProvider.Options.IgnoreUserDefinedDataTypes = so.IgnoreUserDefinedDataTypes;
				// A parser is built on first use or when reparsing is requested. If its setup
				// throws, parser becomes null and the method returns after the finally block has
				// restored the options.
				if ((parser == null) || NeedReparsing)
				{
					try
					{
						parser = new ServerParser();

                        Parser.TreatAllObjectsInInformationSchemaAsSystemObjects = false;
                        Parser.ReportTemporaryObjects = false;
                        Parser.ReportSystemObjects = Catalog.FormatProvider.Options.LoadSystemObjects;

                        // Nonessential classes are skipped unless full parsing is needed; a
                        // catalog with queues turns skipping off below in any case.
                        if (!NeedFullParsing)
						{
							Parser.SkipScanningDropNonessentialClasses = true;
						}
						else
						{
							Parser.SkipScanningDropNonessentialClasses = false;
						}

						// Fix for parsing users when source and target schemas are selected.
						// The "User" is on the list of SkipScanningDropNonessentialClasses classes, but it is necessary
						// in Searching procedure to get models of every procedure for filtering it by schema name.
						if (((ICollection)this.Catalog.Queues).Count > 0)
						{
							Parser.SkipScanningDropNonessentialClasses = false;
						}

						Parser.OnParseError = new ServerParser.ParseError(HandleParserErrors);
						Parser.ConnectToDatabases(new IScripting[] { Catalog });
					}
					catch
					{
						parser = null;
					}
				}


				if (Parser == null)
				{
					return;
				}

				// The qualify and unqualify handlers are detached while the parser reads the
				// script and reattached after ordering.
				Catalog.FormatProvider.QualifyObjectNames -= qualifier;
				Catalog.FormatProvider.UnqualifyObjectNames -= unqualifier;

				ParseDatabase();
				List<ParsedObject> parsedList = Parser.GetAllParsedObjects();
				parsedObjects = new SortedList<string, DiffParsedObject>();
				parsedObjectsWithoutDependentSqlObject = new List<DiffParsedObject>();
				// Parsed objects that link back to a scripting object are indexed, keyed by that
				// object's Key; the others go to a separate list. A duplicate key makes Add throw.
				for (int pl = 0; pl < parsedList.Count; pl++)
				{
					ParsedObject p = (ParsedObject)parsedList[pl];
					if (p.ScripterSqlObject != null)
					{
						parsedObjects.Add(p.ScripterSqlObject.Key, new DiffParsedObject(p));
					}
					else
					{
						parsedObjectsWithoutDependentSqlObject.Add(new DiffParsedObject(p));
					}
				}
				AppLog.Info(string.Format("Parsing [{0}] finished", Catalog.Description.Name));

				InvestigateObjectsOrder();

				AppLog.Info(string.Format("Ordering [{0}] finished", Catalog.Description.Name));

				Catalog.FormatProvider.QualifyObjectNames += qualifier;
				Catalog.FormatProvider.UnqualifyObjectNames += unqualifier;

				// NeedReparsing is cleared only in console mode or when a total-progress sink
				// exists; otherwise the next call parses again.
				if (CoreProject.IsConsoleMode || CurrentProject.TotalProgress != null)
				{
					NeedReparsing = false;
				} // else if we are NOT in console mode preserve values as they are.
			}
			finally
			{
				// The parser is disconnected and its error handler removed even on failure; the
				// parser object is kept for reuse.
				if (Parser != null)
				{
					Parser.DisconnectFromDatabases(null);
					Parser.OnParseError = null;
				}
				Catalog.FormatProvider.Options = so;
				Catalog.UseDecry = ignoreExtProps;
				Catalog.FormatProvider.Summaries = summaries;

			}
		}

        /// <summary>
        /// An empty schema and "*" count as equal to each other; otherwise the names must match
        /// exactly, so "dbo" and "DBO" differ. Example: "" with "*" gives true, "" with "dbo" gives
        /// false.
        /// </summary>
        internal static bool IsSchemasEqualForParser(string schema1, string schema2)
        {
            if ((schema1.Length == 0 || schema1 == "*") && (schema2.Length == 0 || schema2 == "*"))
            {
                return true;
            }
            return schema1 == schema2;
        }

        /// <summary>
        /// Queue and ServiceQueue count as one class, as do Function and Aggregate, because the
        /// catalog and the parser name these differently; SqlObjClassToItemClass, for instance,
        /// turns every Queue into ServiceQueue.
        /// </summary>
        internal static bool IsItemClassEqualForParser(ItemClass itemClass1, ItemClass itemClass2)
        {
            if ((itemClass1 == ItemClass.ServiceQueue ||
                 itemClass1 == ItemClass.Queue) &&
                (itemClass2 == ItemClass.ServiceQueue ||
                 itemClass2 == ItemClass.Queue))
            {
                return true;
            }
            if ((itemClass1 == ItemClass.Function ||
                 itemClass1 == ItemClass.Aggregate) &&
                (itemClass2 == ItemClass.Function ||
                 itemClass2 == ItemClass.Aggregate))
            {
                return true;
            }
            return (itemClass1 == itemClass2);
        }

        internal bool IsSchemaScoped(ISqlObject sqlObj)
        {
            return IsSchemaScoped(sqlObj.ObjectClass, DbVersion);
        }

        /// <summary>
        /// Lists the object classes that belong to a schema; Queue counts only above version 80, so
        /// 90 gives true and 80 false. Any other class, including roles, users and schemas, gives
        /// false.
        /// </summary>
        internal static bool IsSchemaScoped(SqlObjClass objectClass, int databaseVersion)
        {
            switch (objectClass)
            {
                case SqlObjClass.Function:
                case SqlObjClass.StoredProcedure:
                case SqlObjClass.Table:
                case SqlObjClass.View:
                case SqlObjClass.UserDataType:
                case SqlObjClass.XmlSchemaCollection:
                case SqlObjClass.Rule:
                case SqlObjClass.Default:
                case SqlObjClass.Synonym:
                case SqlObjClass.Type:
                case SqlObjClass.AssemblyProcedure:
                    return true;
                case SqlObjClass.Queue:
                    if (databaseVersion > 80)
                    {
                        return true;
                    }
                    break;
            }

            return false;
        }

        internal bool IsSchemaScoped(SqlObjClass objectClass)
        {
            return IsSchemaScoped(objectClass, DbVersion);
        }

		/// <summary>
		/// Finds the parser's dependencies for a catalog object. A direct hit by Key is tried
		/// first; otherwise the unlinked parsed objects are scanned for one already bound to this
		/// object or matching its schema, exact name and class, and a match is bound for next time.
		/// Returns null when nothing matches or no parse has run.
		/// </summary>
		internal DependencyArray GetObjectDependencies(ISqlObject sqlObj)
		{
			DependencyArray deps = null;
			string currentSchemaName = sqlObj.Owner;
			if (parsedObjects == null)
				return null;
            // Objects outside schemas are matched with schema "*", which IsSchemasEqualForParser
            // treats as equal to an empty schema; queues keep their owner whatever the version.
            if (!IsSchemaScoped(sqlObj) && sqlObj.ObjectClass != SqlObjClass.Queue)
				currentSchemaName = "*";
			DiffParsedObject dp;
			if (parsedObjects.TryGetValue(sqlObj.Key, out dp))
				return dp.ParserObject.Dependencies;

			foreach (DiffParsedObject p in parsedObjectsWithoutDependentSqlObject)
			{
				if (p.ScriptingObject == sqlObj) return p.ParserObject.Dependencies;
                if (IsSchemasEqualForParser(p.SchemaName, currentSchemaName) &&
					p.ParserObject.ObjectName == sqlObj.Name &&
                    IsItemClassEqualForParser(p.ParserObject.ObjectType, SqlObjClassToItemClass(sqlObj.ObjectClass, sqlObj))
					)
				{
					p.ScriptingObject = sqlObj;
					return p.ParserObject.Dependencies;
				}
			}
			return deps;
		}

        /// <summary>
        /// Maps parser classes back to catalog classes. Queue and ServiceQueue both become Queue;
        /// any class not listed, Aggregate among them, yields the enum's zero value.
        /// </summary>
        internal static SqlObjClass ItemClassToSqlObjClass(ItemClass itemClass)
        {
            switch (itemClass)
            {
                case ItemClass.Table:
                    return SqlObjClass.Table;
                case ItemClass.StoredProcedure:
                    return SqlObjClass.StoredProcedure;
                case ItemClass.View:
                    return SqlObjClass.View;
                case ItemClass.Function:
                    return SqlObjClass.Function;
                case ItemClass.Rule:
                    return SqlObjClass.Rule;
                case ItemClass.XmlSchemaCollection:
                    return SqlObjClass.XmlSchemaCollection;
                case ItemClass.UserDataType:
                    return SqlObjClass.UserDataType;
                case ItemClass.ExtendedStoredProc:
                    return SqlObjClass.X_Procedure;
                case ItemClass.ServiceQueue:
                case ItemClass.Queue:
                    return SqlObjClass.Queue;
                case ItemClass.CLRUserDefinedType:
                    return SqlObjClass.Type;
                case ItemClass.Permission:
                    return SqlObjClass.Permission;
                case ItemClass.Key:
                    return SqlObjClass.Key;
                case ItemClass.Index:
                    return SqlObjClass.Index;
                case ItemClass.Schema:
                    return SqlObjClass.Schema;
                case ItemClass.SqlFulltextCatalog:
                    return SqlObjClass.FullTextCatalog;
                case ItemClass.ExternalResource:
                    return SqlObjClass.PassThrough_Routine;
                case ItemClass.Default:
                    return SqlObjClass.Default;
                case ItemClass.ExternalFileFormat:
                    return SqlObjClass.External_File_Format;
                case ItemClass.CheckConstraint:
                    return SqlObjClass.CheckConstraint;
                case ItemClass.DefaultConstraint:
                    return SqlObjClass.DefaultConstraint;
                case ItemClass.SimpleSynonym:
                    return SqlObjClass.Synonym;
                case ItemClass.Column:
                    return SqlObjClass.Column;
                case ItemClass.ForeignKeyConstraint:
                    return SqlObjClass.ForeignKeyConstraint;
                case ItemClass.ExternalDataSource:
                    return SqlObjClass.External_Data_Source;
                case ItemClass.ComputedColumn:
                    return SqlObjClass.ComputedColumn;
                case ItemClass.Role:
                    return SqlObjClass.Role;
                case ItemClass.User:
                    return SqlObjClass.User;
                case ItemClass.Assembly:
                    return SqlObjClass.Assembly;
                case ItemClass.Trigger:
                    return SqlObjClass.Trigger;
                case ItemClass.ExternalResourcePool:
                    return SqlObjClass.External_Resource_Pool;
                case ItemClass.DatabaseOwner:
                    return SqlObjClass.OwnerDatabase;
                case ItemClass.CLRStoredProcedure:
                    return SqlObjClass.AssemblyProcedure;
                case ItemClass.ExternalLanguage:
                    return SqlObjClass.External_Language;
                case ItemClass.ExternalLibrary:
                    return SqlObjClass.External_Library;

                default:
                    return (SqlObjClass)0;
            }
        }

		/// <summary>
		/// Breaks two-way dependencies between two object classes. For each object of the first
		/// class it finds the first dependency on an object of the second class that depends back
		/// on it, removes that dependency and records it, with the array it came from, in
		/// depsForRestore so it can be added back. At most one dependency is removed per object.
		/// </summary>
		private void ResolveCircularDependency(
			List<ParsedObject> pAll,
			List<KeyValuePair<Dependency, DependencyArray>> depsForRestore,
			ItemClass classFromWhichWillBeRemoved,
			ItemClass classWhichWillBeRemoved
			)
		{
			Dictionary<string, ParsedObject> classTo = new Dictionary<string, ParsedObject>();
			List<ParsedObject> classFrom = new List<ParsedObject>();
			foreach (ParsedObject po in pAll)
			{
				if (po.ObjectType == classFromWhichWillBeRemoved)
				{
					classFrom.Add(po);
					continue;
				}
				if (po.ObjectType == classWhichWillBeRemoved)
				{
					// Objects of the second class are indexed by "schema.name"; two objects with
					// the same key make Add throw.
					classTo.Add(string.Format("{0}.{1}", po.SchemaName, po.ObjectName), po);
					continue;
				}
			}

			foreach (ParsedObject procedure in classFrom)
			{
				Dependency findedDependency = null;
				foreach (Dependency dependency in procedure.Dependencies)
				{
					if (dependency.ObjectType == classWhichWillBeRemoved)
					{
						// An empty dependency schema is read as dbo, so a reference to Orders
						// looks up "dbo.Orders"; this dictionary lookup is case-sensitive.
						string schema =
							String.IsNullOrEmpty(dependency.SchemaName) ? "dbo" : dependency.SchemaName;

						string key = string.Format("{0}.{1}", schema, dependency.ObjectName);
						ParsedObject table;
						if (classTo.TryGetValue(key, out table) && table != null)
						{
							foreach (Dependency dependencyOnProc in table.Dependencies)
							{
								if (dependencyOnProc.ObjectType == classFromWhichWillBeRemoved)
								{
									schema =
										String.IsNullOrEmpty(dependencyOnProc.SchemaName) ? "dbo" : dependencyOnProc.SchemaName;

									// The back reference is compared with the object's own schema
									// and name ignoring case.
									if (string.Compare(schema, procedure.SchemaName, StringComparison.InvariantCultureIgnoreCase) == 0
										&& string.Compare(dependencyOnProc.ObjectName, procedure.ObjectName, StringComparison.InvariantCultureIgnoreCase) == 0)
									{
										findedDependency = dependency;
										break;
									}
								}
							}
						}
						if (findedDependency != null)
							break;
					}
				}
				if (findedDependency != null)
				{
					// Removal happens after the loop over Dependencies, so the collection is not
					// changed while it is being enumerated.
					depsForRestore.Add(new KeyValuePair<Dependency, DependencyArray>(findedDependency, procedure.Dependencies));
					procedure.Dependencies.Remove(findedDependency);
					findedDependency = null;
				}
			}
			classTo = null;
			classFrom = null;
		}

		/// <summary>
		/// Function becomes Aggregate when the object's class name is "aggregate" in any case;
		/// Queue becomes ServiceQueue; classes not listed give Unknown.
		/// </summary>
		internal static ItemClass SqlObjClassToItemClass(SqlObjClass objectClass, ISqlObject obj)
		{
            switch (objectClass)
			{
				case SqlObjClass.Function:
					return obj.ObjectClassName.ToLower() == "aggregate" ? ItemClass.Aggregate : ItemClass.Function;
				case SqlObjClass.StoredProcedure:
					return ItemClass.StoredProcedure;
				case SqlObjClass.Table:
					return ItemClass.Table;
				case SqlObjClass.View:
					return ItemClass.View;
				case SqlObjClass.Role:
					return ItemClass.Role;
				case SqlObjClass.UserDataType:
					return ItemClass.UserDataType;
				case SqlObjClass.XmlSchemaCollection:
					return ItemClass.XmlSchemaCollection;
				case SqlObjClass.Rule:
					return ItemClass.Rule;
				case SqlObjClass.Key:
					return ItemClass.Key;
				case SqlObjClass.Queue:
					return ItemClass.ServiceQueue;
				case SqlObjClass.User:
					return ItemClass.User;
				case SqlObjClass.Schema:
					return ItemClass.Schema;
				case SqlObjClass.Default:
					return ItemClass.Default;
				case SqlObjClass.ComputedColumn:
					return ItemClass.ComputedColumn;
				case SqlObjClass.Synonym:
					return ItemClass.SimpleSynonym;
				case SqlObjClass.X_Procedure:
					return ItemClass.ExtendedStoredProc;
				case SqlObjClass.Column:
					return ItemClass.Column;
				case SqlObjClass.ForeignKeyConstraint:
					return ItemClass.ForeignKeyConstraint;
				case SqlObjClass.DefaultConstraint:
					return ItemClass.DefaultConstraint;
				case SqlObjClass.CheckConstraint:
					return ItemClass.CheckConstraint;
				case SqlObjClass.Type:
					return ItemClass.CLRUserDefinedType;
                case SqlObjClass.PassThrough_Routine:
			        return ItemClass.ExternalResource;
				case SqlObjClass.FullTextCatalog:
					return ItemClass.SqlFulltextCatalog;
                case SqlObjClass.Permission:
                    return ItemClass.Permission;
                case SqlObjClass.Index:
                    return ItemClass.Index;
                case SqlObjClass.External_Data_Source:
                    return ItemClass.ExternalDataSource;
                case SqlObjClass.External_File_Format:
                    return ItemClass.ExternalFileFormat;
                case SqlObjClass.External_Resource_Pool:
                    return ItemClass.ExternalResourcePool;
                case SqlObjClass.AssemblyProcedure:
                    return ItemClass.CLRStoredProcedure;
                case SqlObjClass.OwnerDatabase:
                    return ItemClass.DatabaseOwner;
                case SqlObjClass.External_Language:
                    return ItemClass.ExternalLanguage;
                case SqlObjClass.External_Library:
                    return ItemClass.ExternalLibrary;

                default:
					return ItemClass.Unknown;
			}
		}

		/// <summary>
		/// Returns the expression unchanged and reports success.
		/// </summary>
		public bool NormalizeExpression(string src, out string normalized)
		{
			normalized = src;
			return true;
		}

		/// <summary>
		/// Expression trees keyed by exact expression text; cleared whenever the catalog or
		/// datasource is replaced, the datasource is reloaded or the script folder is reparsed.
		/// </summary>
		Dictionary<string, ExpressionNode> parsedExpressions = new Dictionary<string, ExpressionNode>();

		/// <summary>
		/// Compares two expressions with ExpressionNode.Equals on their parse trees, caching each
		/// tree by its text. If the trees match, comments are not ignored and either text contains
		/// a comment, the raw texts are compared with CaseOptedEqualBodies instead, so a difference
		/// in comments can still make them unequal. Any exception falls back to exact string
		/// equality.
		/// </summary>
		internal bool CompareExpressions(string expr1, string expr2)
		{
			bool rez = false;
			try
			{
				ExpressionNode rt1;
				ExpressionNode rt2 = null;
				if (!parsedExpressions.TryGetValue(expr1, out rt1))
				{
					rt1 = ServerParser.ScriptTools.GetExpressionTree(expr1);
					parsedExpressions.Add(expr1, rt1);
				}
				if (!parsedExpressions.TryGetValue(expr2, out rt2))
				{
					rt2 = ServerParser.ScriptTools.GetExpressionTree(expr2);
					parsedExpressions.Add(expr2, rt2);
				}
				rez = IsExpressionsEqual(rt1, rt2);
				if (rez && !CurrentProject.Options.IgnoreComments)
				{
					// Compare without commets separatelly, because comment could differ, but the rest be the same
					string s1 = expr1;
					string s2 = expr2;
					CutComments(ref s1, CurrentProject.ComparisonCompatibilityLevel);
					CutComments(ref s2, CurrentProject.ComparisonCompatibilityLevel);
					// CutComments changing a text shows that it contained a comment.
					if (expr1 != s1 || expr2 != s2)
					{
						rez = Catalog.FormatProvider.CaseOptedEqualBodies(expr1, expr2);
					}
				}
			}
			catch
			{
				rez = expr1 == expr2;
			}
			return rez;
		}

		internal static void CutComments(ref string body, ScriptCompatibilityLevel compatibility)
		{
			body = CutComments(body, compatibility);
		}

		internal static int GetLastComment(ref StringBuilder cur, int start)
		{
			int rez = -1;
			for (int i = start; i < cur.Length; i++)
			{
				switch (cur[i])
				{
					case '[':
						//inside the object
						i++;
						for (; i < cur.Length; i++)
						{
							if (cur[i] == ']')
							{
								if (i + 1 < cur.Length && cur[i + 1] == ']')
								{
									i++;
									continue;
								}
								else
								{
									break;
								}
							}
							else if (cur[i] == '*' && i + 1 < cur.Length && cur[i + 1] == '/')
							{
								rez = i + 1;
								break;
							}
						}
						break;
					case '\'':
						//inside the string
						i++;
						for (; i < cur.Length; i++)
						{
							if (cur[i] == '\'')
							{
								if (i + 1 < cur.Length && cur[i + 1] == '\'')
								{
									i++;
									continue;
								}
								else
								{
									break;
								}
							}
							else if (cur[i] == '*' && i + 1 < cur.Length && cur[i + 1] == '/')
							{
								rez = i + 1;
								break;
							}
						}
						break;
					case '/':
						if (i + 1 < cur.Length && cur[i + 1] == '*')
						{
							if (rez >= 0)
								return rez;
							i++;
						}
						break;
					case '*':
						if (i + 1 < cur.Length && cur[i + 1] == '/')
						{
							rez = i + 1;
							i++;
						}
						break;
					case '-':
						if (i + 1 < cur.Length && cur[i + 1] == '-')
						{
							if (rez >= 0)
								return rez;
						}
						break;
				}
			}

			return rez;
		}

		internal static int GetLastComment2005(ref StringBuilder cur, int start)
		{
			int rez = -1;
			for (int i = start, found = 1; i < cur.Length && found > 0; i++)
			{
				switch (cur[i])
				{
					case '*':
						if (i + 1 < cur.Length && cur[i + 1] == '/')
						{
							found--;
							if (found == 0)
								return i + 1;
							i++;
						}
						break;
					case '/':
						if (i + 1 < cur.Length && cur[i + 1] == '*')
						{
							i++;
							found++;
						}
						break;
				}
			}
			return rez;
		}

		/// <summary>
		/// Reports whether only spaces, tabs or carriage returns lie between the previous newline,
		/// or the start of the text, and beg; in other words whether a "--" comment begins its
		/// line.
		/// </summary>
		private static bool CutCommentWithCR(int beg, ref StringBuilder src)
		{
			for (int z = beg - 1; z >= 0; z--)
			{
				if (src[z] == '\n')
					return true;
				else if (src[z] == '\r' || src[z] == '\t' || src[z] == ' ')
					continue;
				else
					return false;
			}
			return true;
		}

		internal static string CutComments(string body, ScriptCompatibilityLevel compatibility)
		{
			if (body == null || body.Length <= 0)
				return body;
			StringBuilder res = new StringBuilder("", body.Length);
			StringBuilder src = new StringBuilder(body);
			for (int z = 0; z < src.Length; z++)
			{
				switch (src[z])
				{
					case '/':
						if (z + 1 < src.Length && src[z + 1] == '*')
						{
							// z is set to the closing '/', and the loop's increment moves past it.
							int e = compatibility < ScriptCompatibilityLevel.SqlServer2005 ? GetLastComment(ref src, z + 2) : GetLastComment2005(ref src, z + 2);
							if (e > 0)
							{
								z = e;
							}
							else
							{
								z = src.Length - 1;
							}
						}
						else
						{
							res.Append(src[z]);
						}
						break;
					case '-':
						if (z + 1 < src.Length && src[z + 1] == '-')
						{
							// A line comment that starts its line is dropped with its newline; one
							// after code stops before the newline so the following text still
							// starts a new line. Example: "x -- c\nY" gives "x \nY", while "--
							// c\nY" gives "Y".
							bool bOK = CutCommentWithCR(z, ref src);
							// skip the --
							z++;
							while (z < src.Length && src[z] != '\n')
							{
								z++;
							}

							if (!bOK && z >= 0)
							{
								z--;
								if (z > 0 && src[z - 1] == '\r')
									z--;
							}
						}
						else
						{
							res.Append(src[z]);
						}
						break;
					// Bracketed names are copied whole; ']]' is an escaped bracket and does not
					// end the name.
					case '[':
						res.Append(src[z]);
						z++;
						for (; z < src.Length; z++)
						{
							res.Append(src[z]);
							if (src[z] == ']')
							{
								if (z + 1 < src.Length && src[z + 1] == ']')
								{
									z++;
									continue;
								}
								else
								{
									break;
								}
							}
						}
						break;
					// String literals are copied whole; a doubled quote stays inside the literal.
					case '\'':
						// skip string
						res.Append(src[z]);
						z++;
						for (; z < src.Length; z++)
						{
							res.Append(src[z]);
							if (src[z] == '\'')
							{
								if (z + 1 < src.Length && src[z + 1] == '\'')
								{
									z++;
									continue;
								}
								else
								{
									break;
								}
							}
						}
						break;
					default:
						res.Append(src[z]);
						break;
				}
			}
			return res.ToString();
		}

		/// <summary>
		/// An expression that cannot be parsed gives true, the same result as a found call.
		/// </summary>
		internal static bool ContainsFunctionCall(SqlFunction function, string expression)
		{
			bool rez = true;
			try
			{
				ExpressionNode rt1 = ServerParser.ScriptTools.GetExpressionTree(expression);
				rez = ContainsFunctionCall(function, rt1);
			}
			catch
			{
				rez = true;
			}
			return rez;
		}

		/// <summary>
		/// Searches the tree depth-first for a call to the function by name, ignoring case; a
		/// schema-qualified call must also match the function's owner, while an unqualified call
		/// matches any owner. Example: for fn_a owned by dbo, "fn_a()" and "dbo.fn_a()" match,
		/// "x.fn_a()" does not.
		/// </summary>
		internal static bool ContainsFunctionCall(SqlFunction function, ExpressionNode node)
		{
			FunctionNode fn = node as FunctionNode;
			if (fn != null && string.Compare(fn.ObjectName, function.Name, StringComparison.OrdinalIgnoreCase) == 0)
			{
				if (fn.SchemaName != null && fn.SchemaName.Length > 0)
				{
					if (string.Compare(fn.SchemaName, function.Owner, StringComparison.OrdinalIgnoreCase) == 0)
						return true;
				}
				else
					return true;
			}
			foreach (ExpressionNode sub in node.Childs)
			{
				if (sub != null && ContainsFunctionCall(function, sub))
					return true;
			}
			return false;
		}

		static bool IsExpressionsEqual(ExpressionNode node1, ExpressionNode node2)
		{
			return node1.Equals(node2);
		}

		/// <summary>
		/// Releases this side's catalog: drops the parser and parsed index, unsubscribes every
		/// handler InitCatalog added, frees and forgets the catalog and clears the datasource text.
		/// A later InitCatalog creates a new catalog.
		/// </summary>
		public void Free()
		{
			Parser = null;
			parsedObjects = null;
			if (Catalog != null)
			{
				Catalog.OnCheckCancel -= checkCancel;
				Catalog.OnInitProgress -= initProgress;
				Catalog.OnIncrementProgress -= incrementProgress;
                if (!CurrentProject.DoNotUseParser)
                {
                    Catalog.FormatProvider.QualifyObjectNames -= qualifier;
                    Catalog.FormatProvider.UnqualifyObjectNames -= unqualifier;
                    Catalog.FormatProvider.OnNormalizeExpression -= normalizeExpression;
                    Catalog.FormatProvider.OnAddWithEncryption -= addWithEncryption;
                    Catalog.FormatProvider.OnCompareExpressions -= compareExpressions;
                }
				Catalog.Free();
			}
			catalog = null;
            datasourceInfo = String.Empty;
		}

        /// <summary>
        /// Offline sources need no connection and count as connected. For an open connection a
        /// trivial batch with a 60-second timeout confirms the server still answers; any failure
        /// gives false so that TryConnect reconnects.
        /// </summary>
        private bool CheckConnection()
		{
			if (IsOffline)
				return true;
            if (!Connected)
                return false;

            try
			{
                var c = connectionmaster.CreateCommand();
                c.CommandTimeout = 60;
                c.CommandType = CommandType.Text;
                c.CommandText = "DECLARE @i int";
                c.ExecuteNonQuery();
                return true;
			}
			catch
            {
                return false;
            }
        }

		/// <summary>
		/// Reuses a working connection and otherwise opens a new one through Connect, which throws
		/// for non-database sources.
		/// </summary>
		public bool TryConnect()
		{
			if (CheckConnection())
				return true;
			return Connect();
		}

		/// <summary>
		/// Also clears datasourceInfo; closing an already closed SqlConnection has no effect.
		/// </summary>
		public void CloseConnection()
		{
            datasourceInfo = String.Empty;
			connectionmaster.Close();
		}

        /// <summary>
        /// Also empties the connection pool for this connection string, so the next open creates a
        /// new physical connection instead of reusing a pooled one.
        /// </summary>
        internal void CloseConnectionForce()
        {
            datasourceInfo = String.Empty;
            SqlConnection.ClearPool(connectionmaster);
            connectionmaster.Close();
        }

        /// <summary>
        /// Throws for a snapshot session before handing out the connection.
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
        /// Metadata queries get a timeout of 7200 seconds, two hours.
        /// </summary>
        private SqlCommand Command(string sql)
        {
            var cmd = Connection.CreateCommand();
            cmd.CommandTimeout = 7200;
            cmd.CommandText = sql;
            cmd.CommandType = CommandType.Text;
            return cmd;
        }

        public bool Connected
		{
			get
			{
				// State is tested as a flag, so any state that includes Open counts as connected.
				return ((connectionmaster.State & ConnectionState.Open) == ConnectionState.Open);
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
        /// Appends a version tag to the server name, checking thresholds from the top: 150 shows
        /// "(11.0)", 105 shows "(10.5)" and -110 shows "(Azure)". Any other value below 70,
        /// including 0 after a failed version query, shows "(6.5)".
        /// </summary>
        public string DisplayServerName
		{
			get
			{
				var version = "(6.5)";
				if (serverVersion >= 110)
				{
					version = "(11.0)";
				}
				else if (serverVersion >= 100)
				{
					if (serverVersion >= 105)
					{
						version = "(10.5)";
					}
					else
					{
						version = "(10.0)";
					}
				}
				else if (serverVersion >= 90)
				{
					version = "(9.0)";
				}
				else if (serverVersion >= 80)
				{
					version = "(8.0)";
				}
				else if (serverVersion >= 70)
				{
					version = "(7.0)";
				}
				else if (serverVersion == -110)
				{
					version = "(Azure)";
				}
				return string.Format("{0} {1}", currentSession.ServerName, version);
			}
		}

	    /// <summary>
	    /// Builds a repository location for source-control sources only, removing '$' from the
	    /// project path. Example: for a type that includes the repository, server "host",
	    /// repository "repo" and path "$/db" give "host/repo/db". Unlisted types and other sources
	    /// give an empty string.
	    /// </summary>
	    public string FullSourceControlRepositoryUrl
	    {
	        get
	        {
		        switch (DatabaseInfo.DiffSourceType)
		        {
			        case DiffDataSourceType.SourceControl:
				        switch (DatabaseInfo.SourceControlType.ToLower())
				        {
					        case "git":
					        case "mercurial":
						        return DatabaseInfo.Server + "/" + DatabaseInfo.Repository + DatabaseInfo.ProjectPath.Replace("$", "");
					        case "subversion":
						        return DatabaseInfo.Server + DatabaseInfo.ProjectPath.Replace("$", "");
					        case "team foundation server":
						        return DatabaseInfo.Server + DatabaseInfo.ProjectPath.Replace("$", "");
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
        /// Picks the highest level whose threshold the server version reaches, e.g. 130 or 135 give
        /// SqlServer2016. The two Azure codes are tested first because they are negative. Below 90
        /// the database version decides instead: 80 or more gives SqlServer2000, anything else
        /// SqlServer7.
        /// </summary>
        public ScriptCompatibilityLevel ServerCompatibilityLevel
		{
			get
			{
				if (ServerVersion == -110)
				{
					return ScriptCompatibilityLevel.SqlAzure;
				}
				if (ServerVersion == -120)
				{
					return ScriptCompatibilityLevel.SqlAzureV12;
				}
				if (ServerVersion >= 150)
				{
					return ScriptCompatibilityLevel.SqlServer2019;
				}
				if (ServerVersion >= 140)
				{
					return ScriptCompatibilityLevel.SqlServer2017;
				}
				if (ServerVersion >= 130)
				{
					return ScriptCompatibilityLevel.SqlServer2016;
				}
				if (ServerVersion >= 120)
				{
					return ScriptCompatibilityLevel.SqlServer2014;
				}
				if (ServerVersion >= 110)
				{
					return ScriptCompatibilityLevel.SqlServer2012;
				}
				if (ServerVersion >= 100)
				{
					return ScriptCompatibilityLevel.SqlServer2008;
				}
				if (ServerVersion >= 90)
				{
					return ScriptCompatibilityLevel.SqlServer2005;
				}
				if (DbVersion >= 80)
				{
					return ScriptCompatibilityLevel.SqlServer2000;
				}
				return ScriptCompatibilityLevel.SqlServer7;
			}
		}

        private int GetSqlServerVersion()
        {
            string sver;
            var rez = 0;
            try
            {
                if (Connected)
                {
                    sver = (string)Command("SELECT @@VERSION v").ExecuteScalar();
                    // Line endings are normalised to CRLF and double spaces reduced before the
                    // version is matched.
                    sver = sver.Replace("\r", "\n"). //remove all
                        Replace("\n\n", "\n"). //make no blank lines
                        Replace("\n", "\r\n"); //make some of them back
					sver = sver.Replace("  ", " ");//no double spaces
					var pos = sver.IndexOf("Copyright");
                    var tmp = sver.Substring(0, pos);
                    var m = System.Text.RegularExpressions.Regex.Matches(tmp,@"([0-9]+)\.([0-9]+)\.([0-9]+)(\.([0-9]+))?");
					
                    if (m == null || m.Count != 1)
                        throw new Exception("Unable to parse server version from [" + sver + "]");
                    tmp = m[0].Value;
                    pos = tmp.IndexOf(".");
                    rez = int.Parse(tmp.Substring(0, pos).Trim(), CultureInfo.InvariantCulture) * 10;
                    if (sver.Contains("Azure"))
                        rez *= -1;
                }
            }
            catch
            {
                return 0;
            }
            return rez;
        }

		/// <summary>
		/// Returns the edition text, or an empty string when not connected or when the query fails.
		/// </summary>
		private string GetSqlServerEdition()
		{
			try
			{
				if (Connected)
				{
					return (string)Command("SELECT SERVERPROPERTY('edition') As Edition").ExecuteScalar();
				}
			}
		    catch
			{
			}
			return "";
		}

        /// <summary>
        /// Opens this side's live connection and records its versions. It throws for non-database
        /// sources, returns false when Commons.CheckConnection rejects the session, and lets errors
        /// from Open reach the caller. Any earlier connection is closed first.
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
			
            // now at least we have a connection
            // fill in the missing params
            if (string.IsNullOrEmpty(DatabaseInfo.DatabaseName))
            {
                // The database name is taken from the server when the session left it empty.
                DatabaseInfo.DatabaseName = ExecuteScalar("select db_name()").ToString();
            }
            serverVersion = GetSqlServerVersion();
            // A positive server version reads the database compatibility level from sysdatabases;
            // -120 is kept as is, and every other value, including 0 from a failed version query,
            // becomes -110.
            if (serverVersion > 0)
            {
                dbversion = Convert.ToInt32(
					ExecuteScalar("SELECT cmptlevel FROM master.dbo.sysdatabases WHERE name=DB_NAME()")
				);
            }
            else if (serverVersion == -120)
            {
                dbversion = -120;
            }
            else
            {
                dbversion = -110;
            }
            currentUser = GetCurrentUser();
            // The versions go into the project slots for this side.
            if (Index == ConnectionIndex.Master)
			{
				CurrentProject.Server1Version = serverVersion;
				CurrentProject.Db1Version = dbversion;
			}
			else
			{
				CurrentProject.Server2Version = serverVersion;
				CurrentProject.Db2Version = dbversion;
			}

			m_isAmazonRDS = IsAmazonRDS();

            return true;
        }

        internal bool IsAzure
        {
            get
            {
                return this.serverVersion == -110 || this.serverVersion == -120;
            }
        }

        /// <summary>
        /// Checks whether the server name reported by SERVERPROPERTY starts with the prefix below;
        /// errors are logged and give false.
        /// </summary>
        private bool IsAmazonRDS()
        {
            try
            {
                string serverName = (string)ExecuteScalar("SELECT cast(serverproperty('ServerName') as nvarchar(256))");
                return !string.IsNullOrEmpty(serverName) && serverName.StartsWith("EC2AMAZ-");
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
                return false;
            }
        }

        /// <summary>
        /// For script folders and source control, the session's compatibility level, cast to int,
        /// is used as both server and database version for this side, and as the catalog's version
        /// when a catalog exists. Other source types throw.
        /// </summary>
        public bool InitializeScriptFolderDataSource()
        {
            if (DatabaseInfo.DiffSourceType != DiffDataSourceType.SourceControl
                &&  DatabaseInfo.DiffSourceType != DiffDataSourceType.ScriptFolder)
            {
                throw new DiffApplicationException(strings.IncorrectCallingConnection);
            }
            if (Index == ConnectionIndex.Master)
            {
                CurrentProject.Server1Version = (int) DatabaseInfo.CompatibilityLevel;
                CurrentProject.Db1Version = (int) DatabaseInfo.CompatibilityLevel;
            }
            else
            {
                CurrentProject.Server2Version = (int) DatabaseInfo.CompatibilityLevel;
                CurrentProject.Db2Version = (int) DatabaseInfo.CompatibilityLevel;
            }
            serverVersion = (int) DatabaseInfo.CompatibilityLevel;
            if (Catalog != null)
            {
                Catalog.Description.Version = (int) DatabaseInfo.CompatibilityLevel;
            }
            return true;
        }

        public object ExecuteScalar(string sql)
        {
            return Command(sql).ExecuteScalar();
        }

        public SqlDataReader ExecuteReader(string sql)
        {
            return Command(sql).ExecuteReader();
        }

        /// <summary>
        /// Fills a table through an adapter on the shared connection; the adapter is disposed even
        /// when Fill throws.
        /// </summary>
        public DataTable ExecuteDataTable(string sql)
        {
            var dt = new DataTable();
			var adapter = new SqlDataAdapter(sql, Connection);
			try
			{
				adapter.Fill(dt);
			}
			finally
			{
				adapter.Dispose();
			}
            return dt;
        }
		
        /// <summary>
        /// Sources other than a live database count as owned without a query; only a live database
        /// runs IS_MEMBER, and the cast requires an int result.
        /// </summary>
        public bool IsDbo
        {
            get
            {
                return ((currentSession.DiffSourceType != DiffDataSourceType.Database) ||
					((int)ExecuteScalar("SELECT IS_MEMBER('db_owner')")) == 1
				);
            }
        }

        public bool IsSQL2K
        {
            get
            {
                return dbversion >= 80;
            }
        }

        /// <summary>
        /// Queries the server on every read, so it needs an open connection.
        /// </summary>
        public bool IsSysadmin
        {
            get
            {
                const string sql = "SELECT IS_SRVROLEMEMBER('sysadmin')";
                return ((int)ExecuteScalar(sql)) == 1;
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
					if (Connected)
					{
						version = (string)ExecuteScalar("SELECT @@VERSION v");
						version = version.Replace("\r", "\n"). //remove all
							Replace("\n\n", "\n"). //make no blank lines
							Replace("\n", "\r\n"); //make some of them back
						version = "    " + version.Replace("\t", "    ");//convert tabs to 4 spaces
					}
					else
						return "";
				}
				catch
				{
					return "";// sql server is not connected ?
				}
				return version;
			}
		}

		/// <summary>
		/// Reads from the loaded catalog: schema names for version 90 and above or the Azure codes,
		/// user names for older versions.
		/// </summary>
		private string[] GetUsersListInternal()
		{
			string[] rez;
			IObjectsCollection ioc;
			if (DbVersion >= 90 || DbVersion == -110 || DbVersion == -120)
				ioc = catalog.Schemas;
			else
				ioc = catalog.Users;
			rez = new string[ioc.Count];
			int i = 0;
			foreach (SqlObject obj in ioc)
			{
				rez[i] = obj.Name;
				i++;
			}
			return rez;
		}

		/// <summary>
		/// Lists schema or user names for this side, schemas from version 90 on and users before.
		/// Snapshots and backups read the loaded catalog, a live database is queried and then
		/// disconnected, and script folders and source control read the files through this side's
		/// type-to-file map.
		/// </summary>
		public string[] GetUsersList()
		{
			if (currentSession.DiffSourceType == DiffDataSourceType.Snapshot || currentSession.DiffSourceType == DiffDataSourceType.Backup)
			{
				return GetUsersListInternal();
			}
			if (currentSession.DiffSourceType == DiffDataSourceType.Database)
			{
                // Returns null when no connection can be made.
                if (!TryConnect())
                {
                    return null;
                }
                try
                {
                    var l = new ArrayList();
                    SqlDataReader reader = null;
                    var ctr = 0;
                    string[] ret;
                    try
                    {
                        if (DbVersion >= 90 || DbVersion == -110 || DbVersion == -120)
                        {
                            reader = ExecuteReader(MetaDataQueries.sql_schemas());
                        }
                        else
                        {
                            reader = ExecuteReader(MetaDataQueries.sql_dbusers());
                        }

                        if (reader == null)
                        {
                            return null;
                        }
                        while (reader.Read())
                        {
                            // Cancellation is checked on the first row and every hundredth after
                            // it, keeping the check cheap on long lists.
                            if (ctr++ % 100 == 0)
                            {
                                CurrentProject.CheckCancel();
                            }
                            if (!reader.IsDBNull(reader.GetOrdinal("name")))
                            {
                                var name = reader.GetString(reader.GetOrdinal("name"));
                                if (!string.IsNullOrEmpty(name))
                                {
                                    l.Add(name);
                                }
                            }
                        }
                    }
                    catch (SqlException sqlex)
                    {
                        // Error 229 gets a message about missing rights; any other SQL error is
                        // wrapped with the database name.
                        if (sqlex.Number == 229)
                        {
                            throw new DiffApplicationException(string.Format("There was an error when loading users/schemas from data source '{0}' because of lack of rights.", currentSession.DatabaseName), sqlex);
                        }
                        throw new DiffApplicationException(
                            "There was an error when loading users/schemas from data source " + currentSession.DatabaseName, sqlex);
                    }
                    finally
                    {
                        if (reader != null)
                        {
                            reader.Close();
                        }
                    }
                    // An empty result is returned as null rather than as an empty array.
                    ret = null;
                    if (l.Count > 0)
                    {
                        ret = new string[l.Count];
                        var i = 0;
                        foreach (var o in l)
                        {
                            CurrentProject.CheckCancel();
                            ret[i] = (string)o;
                            i++;
                        }
                    }
                    return ret;
                }
                finally
                {
                    // The connection is closed whether the read succeeded or not.
                    CloseConnection();
                }
			}
			// Script-folder and source-control sources: the folder path is refreshed from the
			// session before the files are read.
			UpdateScriptPath(false);
			var result = new ArrayList();

			if (DbVersion >= 90 || DbVersion == -110 || DbVersion == -120)
			{
				foreach (SqlObject so in
						ScriptFolderInfo.GetObjects(SqlObjClass.Schema, IsSource ? CurrentProject.MapDbTypeToFileName1 : CurrentProject.MapDbTypeToFileName2)
				)
				{
					result.Add(so.Name);
				}
			}
			else
			{
				foreach (SqlObject so in
						ScriptFolderInfo.GetObjects(SqlObjClass.User, IsSource ? CurrentProject.MapDbTypeToFileName1 : CurrentProject.MapDbTypeToFileName2)
				)
				{
					result.Add(so.Name);
				}
			}
			return (string[])result.ToArray(typeof(System.String));
		}

		string GetCurrentUser()
		{
			return (string)ExecuteScalar("SELECT CURRENT_USER");
		}

		/// <summary>
		/// Points the folder reader at the session's local script path, passing forceRefresh
		/// through; it needs a reader created by InitSF.
		/// </summary>
		internal void UpdateScriptPath(bool forceRefresh = false)
		{
			ScriptFolderInfo.SetFolderPath(currentSession.LocalScriptPath, forceRefresh);
		}

        /// <summary>
        /// Reloads folder or source-control scripts into the catalog; other source types are
        /// ignored. Parsed files are dropped when retrieving from source control or refreshing a
        /// plain folder, so they are read again. Afterwards the session's compatibility level
        /// becomes both database and server version and the expression cache is cleared.
        /// </summary>
        public void ReloadAndParseScriptFolder(bool refresh, bool doRetrievingFromSC, StringBuilder sbErrors)
        {
            switch (currentSession.DiffSourceType)
            {
                case DiffDataSourceType.SourceControl:
                case DiffDataSourceType.ScriptFolder:
                    
                    if (doRetrievingFromSC || (refresh && currentSession.DiffSourceType == DiffDataSourceType.ScriptFolder))
                    {
                        ScriptFolderInfo.ClearParsedFiles();
                    }
                    
                    UpdateScriptPath(refresh);
                    
                    // A freed catalog is recreated and handed to the reader before reloading.
                    if (Catalog == null)
                    {
                        InitCatalog();
                        ScriptFolderInfo.Catalog = Catalog;
                    }
                    
                    ScriptFolderInfo.ReloadFolder(refresh, IsSource ? CurrentProject.MapDbTypeToFileName1 : CurrentProject.MapDbTypeToFileName2, sbErrors);
                    DbVersion = (int)currentSession.CompatibilityLevel;
                    serverVersion = DbVersion;
                    
                    parsedExpressions.Clear();
                    break;
            }
        }

        /// <summary>
        /// Snapshots and backups both count as snapshot mode, so IsOffline is true for both and
        /// IsOnline for every other source.
        /// </summary>
        public ConnectionMode ConnectionMode
        {
            get
            {
                DiffDataSourceType diffType = currentSession.DiffSourceType;
                switch (diffType)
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
			get
			{
                return (this.ConnectionMode == ConnectionMode.Snapshot);
			}
		}

		public bool IsOnline
		{
			get
			{
				return !(this.ConnectionMode == ConnectionMode.Snapshot);
			}
		}

		public bool Is2kCompatible
		{
			get
			{
				return DbVersion >= 80;
			}
		}

		/// <summary>
		/// The setter calls Clone on the existing session instead of replacing it, so the instance
		/// returned here never changes.
		/// </summary>
		public DiffDatabaseInfo DatabaseInfo
		{
			get
			{
				return currentSession;
			}
			set
			{
				currentSession.Clone(value);
			}
		}

		/// <summary>
		/// Offline sources read the version loaded from the snapshot or backup. Setting it while
		/// offline updates both fields; online only the live value changes.
		/// </summary>
		public int DbVersion
		{
			get
			{
				if (IsOffline)
					return snapshotDbVersion;
				return dbversion;
			}
			set
			{
				if (IsOffline)
					snapshotDbVersion = value;
				dbversion = value;
			}
		}

		public bool IsSql2005Compatible
		{
			get
			{
				return (DbVersion >= 90);
			}
		}

		// for console mode... WRITE
		internal string GetDatasourceInfoForErrorReport()
		{
			return DiffSession.GetXmlStringForErrorReport(DatabaseInfo);
		}

		/// <summary>
		/// Gets and sets the database information as xml
		/// </summary>
		public string AsXml
		{
			// Serialises the session with this side's index, passing ForceStorePassword along.
			get
			{
				return DiffSession.GetXmlString(DatabaseInfo, (int)Index, false, m_forceStorePassword);
			}
			// Applies the XML only when its Index attribute names this side; other blocks are
			// ignored, and a missing or non-numeric Index makes int.Parse throw.
			set
			{
				XmlDocument doc = new XmlDocument();
				doc.LoadXml(value);
				XmlElement root = doc.DocumentElement;
				if ((int)Index == int.Parse(root.GetAttribute("Index")))
				{
					DiffSession.ParseDatabaseInfoXml(DatabaseInfo, root, true, false);
				}
			}
		}

		/// <summary>
		/// Same index check as the AsXml setter, with one more flag passed to
		/// DiffSession.ParseDatabaseInfoXml.
		/// </summary>
		internal void ParseDatabaseInfoXml(string text)
		{
			XmlDocument doc = new XmlDocument();

			doc.LoadXml(text);

			XmlElement root = doc.DocumentElement;

			if ((int)Index == int.Parse(root.GetAttribute("Index")))
			{
				DiffSession.ParseDatabaseInfoXml(DatabaseInfo, root, true, false, true);
			}
		}

		internal ScriptFolderInfo ScriptFolderInfo
		{
			get
			{
				return scriptFolderInfo;
			}
		}

		#endregion

		#region Datasource

        private SelsaRen.Diff.Shared.Engine.Datasources.IDatasource datasource;

		/// <summary>
		/// Setting the same instance does nothing; a different one frees the previous datasource
		/// first and clears the expression cache.
		/// </summary>
		public IDatasource Datasource
		{
			set
			{
				if (datasource == value)
					return;
				if (datasource != null)
					datasource.Free();

				datasource = value;
				parsedExpressions.Clear();
			}
		}

		/// <summary>
		/// Loads or reloads this side's metadata into the catalog. A snapshot or backup already
		/// loaded is kept unless forceRefresh is set; other sources always reload. The progress
		/// text depends on the source type and on GUI or console mode.
		/// </summary>
		public void ReloadDatasource(bool forceRefresh)
		{
			if (currentSession.DiffSourceType == DiffDataSourceType.Backup
				|| currentSession.DiffSourceType == DiffDataSourceType.Snapshot)
			{
				if (isDatasourceLoaded && !forceRefresh)
				{
					return;
				}
			}

            CurrentProject.StageStart(ProgressStage.Reloading, -1);

			if (currentSession.DiffSourceType == DiffDataSourceType.Backup)
			{
				if (!CoreProject.IsGuiMode)
				{
					if (!isDatasourceLoaded)
					{
                        CurrentProject.Message(String.Format(
                            "\tLoading '{0}'"
                            , DiffDatabaseInfo.GetFirstBackupName(currentSession))
					    );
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
					CurrentProject.UpdateTotalProgress(
						string.Format(
							strings.ReloadingSnapshot,
							DatabaseInfo.SnapshotFilename)
					);
				}
				else if (!isDatasourceLoaded)
				{
                    CurrentProject.Message(String.Format("\tLoading '{0}'", currentSession.SnapshotFilename));
				}
                CurrentProject.UpdateProgress(string.Format(
					strings.ReloadingSnapshot,
					DatabaseInfo.SnapshotFilename)
				);
			}
			else
			{
                CurrentProject.UpdateTotalProgress(string.Format(strings.Reloading, DatabaseInfo.DatasourceDisplayName));
                CurrentProject.UpdateProgress(string.Format(strings.Reloading, DatabaseInfo.DatasourceDisplayName));
                CurrentProject.Message(string.Format(strings.Reloading, DatabaseInfo.DatasourceDisplayName));
			}

            isDatasourceLoaded = false;
			// A forced refresh or a change of source type discards the datasource and the catalog,
			// so InitCatalog below creates a new catalog for the new source.
			if (datasource != null)
			{
				if (forceRefresh || datasource.DatasourceType != currentSession.DiffSourceType)
				{
					// skip the current datasource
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
				datasource.Load(forceRefresh, Catalog);

				// The loaded catalog supplies the offline version, the server and database names
				// and the server version; the project slots for this side receive serverVersion
				// and the live dbversion.
				snapshotDbVersion = Catalog.Description.Version; // SQL version
				currentSession.ServerName = Catalog.Description.ServerName;
				currentSession.DatabaseName = Catalog.Description.Name;
				serverVersion = Catalog.Description.ServerVersion;
				if (Index == ConnectionIndex.Master)
				{
					CurrentProject.Server1Version = serverVersion;
					CurrentProject.Db1Version = dbversion;
				}
				else
				{
					CurrentProject.Server2Version = serverVersion;
					CurrentProject.Db2Version = dbversion;
				}
				parsedExpressions.Clear();
				isDatasourceLoaded = true;
			}
			catch (ECancelException e)
			{
                // isDatasourceLoaded stays false after a cancellation, so the next call loads
                // again.
                CurrentProject.HandleCancel(e);
			}
		}

		#endregion

		#endregion

        #region IDisposable Members

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Only the SQL connection is released here; the catalog is released by Free.
        /// </summary>
        protected void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (connectionmaster != null)
                {
                    connectionmaster.Dispose();
                }
            }
        }

        #endregion
	}

}
