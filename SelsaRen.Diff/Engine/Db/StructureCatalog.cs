/*
 * Pairs the objects of two data sources in a comparison project, class by class, so that each
 * object from the source (master) side and the target side lands in a per-class collection as a
 * matched pair or a one-sided entry. The constructor builds one collection per loadable object
 * class and registers ReloadLight as that collection's reload handler. Match walks every class and
 * pairs objects by name and owner, using the Matched flag on each loaded object as shared state
 * between its passes. ReloadLight refreshes one class from both sides according to each side's
 * source type, re-matches it and then resets the script compatibility level from the destination
 * catalog. ReloadAndParseScriptFolder loads sides that come from script folders or source control
 * and collects their parse errors into one string.
 */
using System;
using System.Text;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using SelsaRen.Common.BackupMetadata;
using SelsaRen.Common.BackupMetadata.BackupProcess;
using SelsaRen.Common.SC;
using SelsaRen.Common.Scripting;
using SelsaRen.Diff.Engine.Db.CatalogObjects;
using SelsaRen.Diff.Engine.Helper;
using SelsaRen.Diff.Engine.SourceControls;
using SelsaRen.Diff.UI.Forms;
using SelsaRen.Diff.Engine.Db.SqlObjectProviders;
using SelsaRen.Diff.Engine.InstrumentalClasses;
using SelsaRen.Common.OfflineMetadata;

namespace SelsaRen.Diff.Engine.Db
{
	public partial class StructureCatalog : IStructureCatalog, ICatalog, IMatchedObjectsCollection, ICollection, IEnumerable, IDisposable
	{
		/// <summary>
		/// Owner mapping and owner filter consulted through CheckOwner when deciding which objects
		/// may be compared or matched.
		/// </summary>
		private readonly OwnerMapping ownersMap = new OwnerMapping();
		private readonly OwnerFilter ownersFilter = new OwnerFilter();
        private readonly MatchedObjectsCollection objects;
		private readonly MatchedObjectsCollection comparedObjects;		
		private CoreProject currentProject;
        /// <summary>
        /// Starts true; the setter below can only change it in GUI mode, so outside the GUI it
        /// keeps this initial value.
        /// </summary>
        private bool needInvestigateOrderAndDependencies = true;
        /// <summary>
        /// Indicator used to specify the objects for investigate order and dependencies
        /// If it is set to true it needs to be triggered the investigation
        /// </summary>
        internal bool NeedInvestigateOrderAndDependencies
        {
            // The setter is the only accessor, and it ignores the assigned value unless
            // CoreProject.IsGuiMode is true.
            set
            {
                if (CoreProject.IsGuiMode)
                {
                    needInvestigateOrderAndDependencies = value;
                }
            }
        }
        /// <summary>
        /// Script actions for unbinding schema binding, exposed read-only; the list instance itself
        /// is never replaced here.
        /// </summary>
        private ScriptActionsList unbindSchemaBindingActions = new ScriptActionsList();
        internal ScriptActionsList UnbindSchemaBindingActions
        {
            get { return unbindSchemaBindingActions; }
        }
		/// <summary>
		/// Keyed by SqlObjClass, holding one collection per class; filled only in the constructor,
		/// and 29 is just the initial capacity.
		/// </summary>
		private readonly Hashtable collectionsByObjectClass = new Hashtable(29);
		private readonly DiffItem differencesFilter = new DiffItem(true);
		private int m_countMasterOnly;
		private int m_ñountTargetOnly;
		private int m_ñountNotEqual;
		private int m_ñountEqual;
		private int m_countDiffer;
		bool m_isRollback;
		private bool reloaded = false;
		private bool sourceReloadResult = true;
		private bool destinationReloadResult = true;
		private Exception sourceReloadException = null;
		private Exception destinationReloadException = null;

		private CatalogObject[] objectsCheckedForSync = new CatalogObject[0];
		private CatalogObject[] dependentObjects = new CatalogObject[0];
		private CatalogObject[] allObjectsForSync = new CatalogObject[0];
		private Hashtable dependentObjectsChecks = new Hashtable();
		private Hashtable checkedObjectList = null;
		private string syncMessage = SelsaRen.Diff.Properties.strings.Synchronizing2;

		private DelegateAddModificationScript addModificationScript = null;
		private DelegateAddModificationScript addModificationScriptOnStart = null;

        internal CoreProject CurrentProject
        {
            get { return currentProject; }
        }

		/// <summary>
		/// Classes are taken from the keys of Database1's catalog, so a class only present on the
		/// target side gets no collection here.
		/// </summary>
		internal StructureCatalog(CoreProject aProject)
		{
			currentProject = aProject;
			objects = new MatchedObjectsCollection();
			comparedObjects = new MatchedObjectsCollection();
			
			// One delegate instance is shared by every collection, so a reload request from any
			// collection ends in ReloadLight with that collection's class.
			DelegateOnReloadDictionary handler = new DelegateOnReloadDictionary(ReloadLight);
			
			foreach (SqlObjClass objClass in currentProject.Database1.Catalog.CollectionsByObjectClass.Keys)
			{
				// DatabaseExtendedProperty is rejected by NeedLoadObjectClass but is let through
				// here explicitly, so it still gets a collection.
				if (NeedLoadObjectClass(objClass) || (objClass == SqlObjClass.DatabaseExtendedProperty))
				{
					StructureCollection collection = new StructureCollection(SqlHelper.SqlObjClassFullNameMultiple(objClass));
					collection.ObjectClass = objClass;
					// These two classes get fixed captions instead of the plural name from
					// SqlObjClassFullNameMultiple.
					if (objClass == SqlObjClass.FullTextStoplist)
					{
						collection.Caption = "Fulltext stoplists";
					}
					else if (objClass == SqlObjClass.DatabaseExtendedProperty)
					{
						collection.Caption = "Database extended properties";
					}
					collection.CurrentProject = currentProject;
					// Collections ask CanCompare before comparing an object, which in turn applies
					// the owner filter.
					collection.CanCompareObject += CanCompare;
					collection.OnReload += handler;
					collection.OnCheckCancel += CurrentProject.CheckCancel;
					CollectionsByObjectClass.Add(objClass, collection);
					// Every class that received a collection is switched on in the load options.
					currentProject.Options.Load[objClass] = true;
					collection.CompareAll = true;
				}
			}
			// These three classes are excluded by NeedLoadObjectClass, so the loop never sets
			// them; they are forced off here whatever value the options held before.
			currentProject.Options.Load[SqlObjClass.MessageType] = false;
			currentProject.Options.Load[SqlObjClass.ServiceContract] = false;
			currentProject.Options.Load[SqlObjClass.RoutePriority] = false;
		}

		/// <summary>
		/// Returns false for the fifteen classes listed in the switch and true for every other
		/// class; the constructor uses it to decide which classes get a collection.
		/// </summary>
		internal static bool NeedLoadObjectClass(SqlObjClass objClass)
		{
			bool bRet = true;
			switch(objClass)
			{
				case SqlObjClass.XmlSchemaCollection:
				case SqlObjClass.FileGroup:
				case SqlObjClass.PartScheme:
				case SqlObjClass.MessageType:
				case SqlObjClass.ServiceContract:
				case SqlObjClass.RoutePriority:
				case SqlObjClass.PartFunction:
				case SqlObjClass.Schema:
				case SqlObjClass.DatabaseExtendedProperty:
				case SqlObjClass.Certificate:
				case SqlObjClass.AsymmetricKey:
				case SqlObjClass.SymmetricKey:
				case SqlObjClass.FullTextCatalog:
				case SqlObjClass.Service:
				case SqlObjClass.ServiceQueue:
					bRet = false;
					break;
			}
			return bRet;
		}

		/// <summary>
		/// Event handler for CanCompareObject; an object can be compared only when its owner passes
		/// CheckOwner.
		/// </summary>
		private bool CanCompare(IMatchedObject obj)
		{
			return CheckOwner(obj);
		}

		public DiffItem DifferencesFilter 
		{
			get { return differencesFilter; }
		}

		/// <summary>
		/// Returns true as soon as one index has both the filter flag and the object's difference
		/// flag set. For example, filter [true,false] with diff [false,true] gives false, and a
		/// zero-length filter always gives false.
		/// </summary>
		public bool CheckFilter(CatalogObject obj)
		{
		    for (int i = 0; i < DifferencesFilter.Length; i++)
		    {
		        if (DifferencesFilter[i] && obj.Diff[i])
		        {
		            return true;
		        }
		    }
		    return false;
		}

		public Hashtable CollectionsByObjectClass
		{
			get { return collectionsByObjectClass; }
		}

		public OwnerMapping OwnersMap
		{
			get { return ownersMap; }
		}

		public OwnerFilter OwnersFilter
		{
			get { return ownersFilter; }
		}

		public bool IsRecompare { get; set; }

		/// <summary>
		/// Same as the indexer: null when no collection exists for the class.
		/// </summary>
		public IMatchedObjectsCollection CollectionByType(SqlObjClass objectType)
		{
			return this[objectType];
		}

		/// <summary>
		/// Resets Matched on every object so that a later Match can pair those objects again.
		/// </summary>
		static void ClearMatched(IObjectsCollection coll)
		{
			foreach(ISqlObject obj in coll)
			{
				obj.Matched = false;
			}
		}
      
        /// <summary>
        /// RefreshObject From Database.
        /// </summary>
        /// <param name="objectClass"></param>
        /// <returns>If there is some problem with object object reloading - return false</returns>
        public bool ReloadLight(SqlObjClass objectClass)
        {
            // Stays true unless a catalog reload returns false or the operation is cancelled.
            bool result = true;

            // Removes this class's existing pairs before either side is reloaded.
            this.Clear(objectClass);

            currentProject.InitTotalProgress(SelsaRen.Diff.Properties.strings.FillingCatalog, 0, 5);
            currentProject.StageStart(ProgressStage.Reloading, -1);

            try
            {
                // Turns AlwaysCreate2005Objects on when either server is 2005 or later, or when
                // either side is a script folder or source control; nothing here ever turns it
                // back off.
                if ((currentProject.Database1.ServerVersion >= SqlCommonPathes.VersionSql2005) ||
                    (currentProject.Database2.ServerVersion >= SqlCommonPathes.VersionSql2005) ||
                    (currentProject.Database1.DatabaseInfo.DiffSourceType == DiffDataSourceType.ScriptFolder) ||
                    (currentProject.Database1.DatabaseInfo.DiffSourceType == DiffDataSourceType.SourceControl) ||
                    (currentProject.Database2.DatabaseInfo.DiffSourceType == DiffDataSourceType.ScriptFolder) ||
                    (currentProject.Database2.DatabaseInfo.DiffSourceType == DiffDataSourceType.SourceControl))
                {
                    currentProject.Options.AlwaysCreate2005Objects = true;
                }

                if (currentProject.Database1.DatabaseInfo.DiffSourceType == DiffDataSourceType.Database)
                {
                    currentProject.UpdateTotalProgress(string.Format(SelsaRen.Diff.Properties.strings.Reloading, currentProject.Database1.DatabaseInfo.DatasourceDisplayName));
                    currentProject.UpdateProgress(string.Format(CultureInfo.CurrentCulture, SelsaRen.Diff.Properties.strings.Reloading, currentProject.Database1.DatabaseInfo.DatasourceDisplayName));
                    currentProject.Database1.InitCatalog();
                    // Role and Schema are always reloaded together, so a request for either one
                    // reloads both classes.
                    if (objectClass == SqlObjClass.Role || objectClass == SqlObjClass.Schema)
                    {
                        //role members - it will be hidden that explicit user selection wasn't done
                        //This is because Schema could have owners etc that cause inconsistent state
                        string save = currentProject.Options.Load.AsXml;
                        currentProject.Options.Load.UncheckAll();
                        currentProject.Options.Load[SqlObjClass.Role] = true;
                        currentProject.Options.Load[SqlObjClass.Schema] = true;
                        try
                        {
                            // The overload without a class argument reloads every class enabled in
                            // Options.Load, which at this point is only Role and Schema.
                            result = currentProject.Database1.Catalog.ReloadObjectsList();
                        }
                        finally
                        {
                            currentProject.Options.Load.AsXml = save;
                        }
                    }
                    else
                    {
                        result = currentProject.Database1.Catalog.ReloadObjectsList(objectClass);
                    }
                }
                //Snapshot - can't have catalog loads
                else if (currentProject.Database1.DatabaseInfo.DiffSourceType == DiffDataSourceType.Snapshot)
                {
                    //There are no metadata up to millisecond precision
                    // we need to clear matched flags for each collection in order
                    // to correctly align objects during matching
                    IObjectsCollection collection =
                        currentProject.Database1.Catalog.GetCollectionByObjectClass(objectClass);
                    // A snapshot is not reloaded; its objects only get their Matched flags cleared
                    // so Match can pair them again.
                    ClearMatched(collection);
                }
                //Source control - can't have catalog loads
                else if (currentProject.Database1.DatabaseInfo.DiffSourceType ==
                         DiffDataSourceType.SourceControl ||
                         currentProject.Database1.DatabaseInfo.DiffSourceType == DiffDataSourceType.ScriptFolder)
                {
                    // Script sources are re-read from disk rather than queried, and result is
                    // forced true because ReloadFolder returns nothing checked here.
                    currentProject.Database1.UpdateScriptPath(false);
                    result = true;
                    currentProject.Database1.ScriptFolderInfo.ReloadFolder(false, CurrentProject.MapDbTypeToFileName1, null);
                }

                // The target side is reloaded only when the source side succeeded; otherwise the
                // method returns false with only the clear done.
                if (result)
                {
                    // Same branching as for Database1, applied to Database2 with its own file-name
                    // mapping.
                    if (currentProject.Database2.DatabaseInfo.DiffSourceType == DiffDataSourceType.Database)
                    {
                        currentProject.UpdateTotalProgress(string.Format(SelsaRen.Diff.Properties.strings.Reloading, currentProject.Database2.DatabaseInfo.DatasourceDisplayName));
                        currentProject.UpdateProgress(string.Format(CultureInfo.CurrentCulture, SelsaRen.Diff.Properties.strings.Reloading, currentProject.Database2.DatabaseInfo.DatasourceDisplayName));
                        currentProject.Database2.InitCatalog();
                        if (objectClass == SqlObjClass.Role || objectClass == SqlObjClass.Schema)
                        {
                            //role members - it will be hidden that explicit user selection wasn't done
                            //This is because Schema could have owners etc that cause inconsistent state
                            string save = currentProject.Options.Load.AsXml;
                            currentProject.Options.Load.UncheckAll();
                            currentProject.Options.Load[SqlObjClass.Role] = true;
                            currentProject.Options.Load[SqlObjClass.Schema] = true;
                            try
                            {
                                result = currentProject.Database2.Catalog.ReloadObjectsList();
                            }
                            finally
                            {
                                currentProject.Options.Load.AsXml = save;
                            }
                        }
                        else
                        {
                            result = currentProject.Database2.Catalog.ReloadObjectsList(objectClass);
                        }
                    }
                    else if (currentProject.Database2.DatabaseInfo.DiffSourceType == DiffDataSourceType.Snapshot)
                    {
                        //There are no metadata up to millisecond precision
                        // we need to clear matched flags for each collection in order
                        // to correctly align objects during matching
                        IObjectsCollection collection =
                            currentProject.Database2.Catalog.GetCollectionByObjectClass(objectClass);
                        ClearMatched(collection);
                    }
                    else if (currentProject.Database2.DatabaseInfo.DiffSourceType ==
                         DiffDataSourceType.SourceControl ||
                         currentProject.Database2.DatabaseInfo.DiffSourceType == DiffDataSourceType.ScriptFolder)
                    {
                        currentProject.Database2.UpdateScriptPath(false);
                        result = true;
                        currentProject.Database2.ScriptFolderInfo.ReloadFolder(false, CurrentProject.MapDbTypeToFileName2, null);
                    }

                    currentProject.UpdateTotalProgress(SelsaRen.Diff.Properties.strings.MatchingObjectsDotted);
                    currentProject.StageStart(ProgressStage.Matching, -1);

                    // Pairs are rebuilt only when the target reload also succeeded, while the
                    // reparse flags and the compatibility level below are set either way.
                    if (result)
                    {
                        Match(objectClass);
                        this.currentProject.UpdateTotalProgress();
                    }
                    
                    currentProject.Database1.NeedReparsing = true;
                    currentProject.Database2.NeedReparsing = true;

                    // Recomputed after each reload, because the destination catalog's version may
                    // have changed.
                    SetCompatibilityLevel();
                }
            }
            catch (ECancelException ex)
            {
                // Cancellation anywhere in the reload or match is handled by the project and
                // reported as false; other exceptions propagate to the caller.
                CurrentProject.HandleCancel(ex);
                result = false;
            }
            return result;
        }

		/// <summary>
		/// Maps the destination catalog's version to a script compatibility level; for example,
		/// both 2008 and 2008 R2 give SqlServer2008.
		/// </summary>
		internal void SetCompatibilityLevel()
		{
			//set compatibity level based on database2
			switch (currentProject.DestinationDatabase.Catalog.Description.Version)
			{
				case SqlCommonPathes.VersionSql7:
					currentProject.Options.ScriptCompatibility = ScriptCompatibilityLevel.SqlServer7;
					break;
				case SqlCommonPathes.VersionSql2000:
					currentProject.Options.ScriptCompatibility = ScriptCompatibilityLevel.SqlServer2000;
					break;
				case SqlCommonPathes.VersionSql2005:
					currentProject.Options.ScriptCompatibility = ScriptCompatibilityLevel.SqlServer2005;
					break;
				case SqlCommonPathes.VersionSql2008:
				case SqlCommonPathes.VersionSql2008R2:
					currentProject.Options.ScriptCompatibility = ScriptCompatibilityLevel.SqlServer2008;
					break;
				case SqlCommonPathes.VersionSql2012:
					currentProject.Options.ScriptCompatibility = ScriptCompatibilityLevel.SqlServer2012;
					break;
                case SqlCommonPathes.VersionSql2014:
                    currentProject.Options.ScriptCompatibility = ScriptCompatibilityLevel.SqlServer2014;
			        break;
                case SqlCommonPathes.VersionSql2016:
                    currentProject.Options.ScriptCompatibility = ScriptCompatibilityLevel.SqlServer2016;
                    break;
		        case SqlCommonPathes.VersionSql2017:
                    currentProject.Options.ScriptCompatibility = ScriptCompatibilityLevel.SqlServer2017;
                    break;
		        case SqlCommonPathes.VersionSql2019:
                    currentProject.Options.ScriptCompatibility = ScriptCompatibilityLevel.SqlServer2019;
                    break;
                // Versions not listed map to SqlServer2019 when they are above VersionSql2019 and
                // to SqlServer7 otherwise.
                default:
					currentProject.Options.ScriptCompatibility = currentProject.DestinationDatabase.Catalog.Description.Version > SqlCommonPathes.VersionSql2019
						? ScriptCompatibilityLevel.SqlServer2019 : ScriptCompatibilityLevel.SqlServer7;
					break;
			}
		}

		/// <summary>
		/// Returns null when the class has no collection, and the as-cast also yields null if the
		/// stored collection is not a MatchedObjectsCollection.
		/// </summary>
		public IMatchedObjectsCollection this[SqlObjClass objectClass]
		{
			get 
			{
				if (!CollectionsByObjectClass.ContainsKey(objectClass))
				{
					return null;
				}
				return CollectionsByObjectClass[objectClass] as MatchedObjectsCollection;
			}
		}				

		/// <summary>
		/// MixedRoles, Roles and AppRoles all return the same Role collection.
		/// </summary>
		public IMatchedObjectsCollection MixedRoles
		{
			get { return this[SqlObjClass.Role]; }
		}

		public IMatchedObjectsCollection Tables
		{
			get { return this[SqlObjClass.Table]; }
		}

		public IMatchedObjectsCollection Procedures
		{
			get { return this[SqlObjClass.Procedure]; }
		}

		public IMatchedObjectsCollection Views
		{
			get { return this[SqlObjClass.View]; }
		}

		public IMatchedObjectsCollection Functions
		{
			get { return this[SqlObjClass.Function]; }
		}

		public IMatchedObjectsCollection Triggers
		{
			get { return this[SqlObjClass.Trigger]; }
		}

		public IMatchedObjectsCollection Rules
		{
			get { return this[SqlObjClass.Rule]; }
		}

		public IMatchedObjectsCollection Defaults
		{
			get { return this[SqlObjClass.Default]; }
		}

		public IMatchedObjectsCollection Roles
		{
			get { return this[SqlObjClass.Role]; }
		}

		public IMatchedObjectsCollection AppRoles
		{
			get { return this[SqlObjClass.Role]; }
		}

		public IMatchedObjectsCollection Users
		{
			get { return this[SqlObjClass.User]; }
		}

		public IMatchedObjectsCollection DataTypes
		{
			get { return this[SqlObjClass.DataType]; }
		}

        /// <summary>
        /// True only for a non-null string that the static isGuid regex matches.
        /// </summary>
        internal static bool IsGuid(string candidate)
        {
            bool isValid = false;

            if (candidate != null && isGuid.IsMatch(candidate))
            {
                isValid = true;
            }

            return isValid;
        }

		/// <summary>
		/// The integer value of the level decides the prefix set: below 90 the name must start with
		/// del_, upd_ or ins_ (4 characters), otherwise with MSmerge_del_, MSmerge_upd_ or
		/// MSmerge_ins_ (12 characters). A further 32 characters must follow, so names of any
		/// length other than 36 or 44 fail at once.
		/// </summary>
		private static bool IsReplicationTrigger(string name, ScriptCompatibilityLevel version)
		{
            int prefixLength = ((int) version < 90) ? "del_".Length : "MSmerge_del_".Length;
			int guidLength = 32;
			if (name.Length != prefixLength + guidLength)
			{
				return false;
			}

			string prefix;

			if ((int)version < 90)
			{
				prefix = name.Substring(0, prefixLength);

				if (prefix != "del_" && prefix != "upd_" && prefix != "ins_")
				{
					return false;
				}
			}
			else
			{
                // prefixLength already holds this value from the first line, since both branches
                // use the same threshold.
                prefixLength = "MSmerge_del_".Length;
                prefix = name.Substring(0, prefixLength);

				if (prefix != "MSmerge_del_" && prefix != "MSmerge_upd_" && prefix != "MSmerge_ins_")
				{
					return false;
				}
			}
			

            // Reuses prefix to hold the 32 characters after the prefix; e.g. for a 36-character
            // name starting ins_, characters 4 to 35 go to IsGuid.
            prefix = name.Substring(prefixLength);
			return IsGuid(prefix);
		}

		/// <summary>
		/// Case-insensitive equality against eight fixed trigger names; unlike
		/// IsReplicationTrigger, the result does not depend on the compatibility level.
		/// </summary>
		private static bool IsDDLReplicationTrigger( string name)
		{
			return
				//sql 2000?
				String.Compare(name, "tr_MStran_altertable", StringComparison.OrdinalIgnoreCase) == 0
				|| String.Compare(name, "tr_MStran_alterview", StringComparison.OrdinalIgnoreCase) == 0
				|| String.Compare(name, "tr_MStran_altertrigger", StringComparison.OrdinalIgnoreCase) == 0
				|| String.Compare(name, "tr_MStran_alterschemaonly", StringComparison.OrdinalIgnoreCase) == 0
				//sql2005+?
				|| String.Compare(name, "MSmerge_tr_altertable", StringComparison.OrdinalIgnoreCase) == 0
				|| String.Compare(name, "MSmerge_tr_alterview", StringComparison.OrdinalIgnoreCase) == 0
				|| String.Compare(name, "MSmerge_tr_altertrigger", StringComparison.OrdinalIgnoreCase) == 0
				|| String.Compare(name, "MSmerge_tr_alterschemaonly", StringComparison.OrdinalIgnoreCase) == 0
				;
		}

		/// <summary>
		/// Matches every class that has a collection, in Hashtable key order; the first class that
		/// fails clears all collections and returns false.
		/// </summary>
		public bool Match()
		{
			foreach(SqlObjClass objectClass in CollectionsByObjectClass.Keys)
			{
				currentProject.UpdateProgress(string.Format(CultureInfo.CurrentCulture, SelsaRen.Diff.Properties.strings.Matching, objectClass.ToString()));
				if (Match(objectClass) == false)
				{
					Clear();
					return false;
				}
			}

			return true;
		}

		/// <summary>
		/// Returns true when the object must be left out of matching. Checks run in order: owner
		/// filter, type compatibility with the project's matching level, replication triggers, then
		/// the system-object rules that use the per-side level lvl.
		/// </summary>
		bool IgnoreObjectFromMatch(ISqlObject obj, ConnectionIndex index, ScriptCompatibilityLevel lvl)
		{
			if (!CheckOwner(obj.Owner, index))
			{
				return true;
			}

			if (!IsObjectTypeCompatible(obj.ObjectClass, currentProject.MatchingCompatibilityLevel))
			{
				return true;
			}

			if (obj.ObjectClass == SqlObjClass.Trigger)
			{
				if (currentProject.Options.IgnoreReplicationTriggers)
				{
					if (IsReplicationTrigger(obj.Name, lvl))
					{
						return true;
					}
				}
			}

			if (obj.ObjectClass == SqlObjClass.DDLTrigger)
			{
				if (currentProject.Options.IgnoreReplicationTriggers)
				{
					if (IsDDLReplicationTrigger(obj.Name))
					{
						return true;
					}
				}
			}

			// Objects with this name prefix are flagged as system objects even when they are kept,
			// and are skipped unless LoadSystemObjects is on.
			if (obj.Name.StartsWith("SelsaRen_SC_", StringComparison.OrdinalIgnoreCase))
			{
				obj.IsSystemObject = true;
				if (!currentProject.Options.LoadSystemObjects)
				{
					return true;
				}
			}

			// The names tested here are only treated as system objects on sides whose level is
			// 2008 or later.
			if (lvl >= ScriptCompatibilityLevel.SqlServer2008)
			{
				if (obj.Name.StartsWith("fn_cdc_get_", StringComparison.OrdinalIgnoreCase) ||
					obj.Name.StartsWith("tr_MScdc_ddl_event", StringComparison.OrdinalIgnoreCase))
				{
					obj.IsSystemObject = true;
					if (!currentProject.Options.LoadSystemObjects)
					{
						return true;
					}
				}	
			}

            // This assembly is kept only when system objects are loaded and the side's level is at
            // least 2008.
            if (obj.ObjectClass == SqlObjClass.DataClassAssembly &&
                string.Equals(obj.Name, "Microsoft.SqlServer.Types", StringComparison.OrdinalIgnoreCase))
            {
                if (!currentProject.Options.LoadSystemObjects || lvl < ScriptCompatibilityLevel.SqlServer2008)
                {
                    return true;
                }
            }

            if (obj.ObjectClass == SqlObjClass.Table && obj.IsSystemObject)
            {
                if (!currentProject.Options.LoadSystemObjects)
                {
                    return true;
                }                
            }

			return false;
		}

		/// <summary>
		/// Pairs one class in four passes that share the objects' Matched flags: source objects
		/// find targets, unmatched targets find sources, and the remaining source and then target
		/// objects become one-sided entries. Every non-ignored object ends in exactly one entry; it
		/// returns false only on cancellation.
		/// </summary>
		public bool Match(SqlObjClass objectType)
		{
			bool bret = true;
			int counter = 0;
			// Extended properties of the whole database form one pair wrapping both sides'
			// ExProperties, created only when either side has any; Options.Load is not consulted
			// for this class.
			if (objectType == SqlObjClass.DatabaseExtendedProperty)
			{
				Clear(objectType);
				if (!currentProject.Options.IgnoreDatabaseProperties)
				{
					if (currentProject.Database1.Catalog.ExProperties.Count > 0 || currentProject.Database2.Catalog.ExProperties.Count > 0)
					{
						SqlDatabaseProperties prop1 = new SqlDatabaseProperties(currentProject.Database1.Catalog.ExProperties);
						prop1.Formater = currentProject.Database1.Catalog.FormatProvider;

						SqlDatabaseProperties prop2 = new SqlDatabaseProperties(currentProject.Database2.Catalog.ExProperties);
						prop2.Formater = currentProject.Database2.Catalog.FormatProvider;

						CreateCatalogObjectInstance(SqlObjClass.DatabaseExtendedProperty, prop1, prop2);
					}
				}
				return true;
			}
			// A class switched off in the load options is left as it is, without even being
			// cleared, and counts as success.
			if (!currentProject.Options.Load[objectType])
			{
				return true;
			}

			Clear(objectType);
			IObjectsCollection collection1 = currentProject.Database1.Catalog.GetCollectionByObjectClass(objectType);
			IObjectsCollection collection2 =  currentProject.Database2.Catalog.GetCollectionByObjectClass(objectType);
			// Each side's level is derived from its server version: 2008 or later gives
			// SqlServer2008, 2005 or later gives SqlServer2005, anything older gives
			// SqlServer2000.
			ScriptCompatibilityLevel lvl1 = (currentProject.Database1.Catalog.Description.ServerVersion >= SqlCommonPathes.VersionSql2008) ? ScriptCompatibilityLevel.SqlServer2008 :
				((currentProject.Database1.Catalog.Description.ServerVersion >= SqlCommonPathes.VersionSql2005) ? ScriptCompatibilityLevel.SqlServer2005 : ScriptCompatibilityLevel.SqlServer2000);
			ScriptCompatibilityLevel lvl2 = (currentProject.Database2.Catalog.Description.ServerVersion >= SqlCommonPathes.VersionSql2008) ? ScriptCompatibilityLevel.SqlServer2008 :
				((currentProject.Database2.Catalog.Description.ServerVersion >= SqlCommonPathes.VersionSql2005) ? ScriptCompatibilityLevel.SqlServer2005 : ScriptCompatibilityLevel.SqlServer2000);
			try
			{
                #region Catch all catalog objects from Collection1 and add an information about process
                foreach (SqlObject obj1 in collection1)
                {
                    // The counter runs across all four passes, so cancellation is checked at
                    // counts 0, 100, 200 and so on, not once per pass.
                    if (counter++ % 100 == 0)
                    {
                        CurrentProject.CheckCancel();
                    }
                    if (!IgnoreObjectFromMatch(obj1, ConnectionIndex.Master, lvl1))
                    {
                        SqlObject obj2 = MatchTargetObject(obj1, currentProject.Database2.Catalog);

                        // For a schema-scoped class, if the found target has a different owner and
                        // the source catalog also holds an object with the target's owner and
                        // name, the candidate is dropped so the target stays free for that exact
                        // counterpart.
                        if (obj2 != null && currentProject.Database1.IsSchemaScoped(obj1.ObjectClass) && obj1.Owner != obj2.Owner)
                        {
                            SqlObject objOwned = (currentProject.Database1.Catalog.GetObject(obj2.ObjectClass, obj2.Owner, obj2.Name)) as SqlObject;
                            if (objOwned != null)
                            {
                                obj2 = null;
                            }
                        }
                        // A target already paired earlier in this pass, or one whose owner fails
                        // the target-side filter, is not used.
                        if (obj2 != null && !obj2.Matched &&  CheckOwner(obj2.Owner, ConnectionIndex.Target))
                        {
                            obj2.Matched = true;
                            obj1.Matched = true;
                            CreateCatalogObjectInstance(objectType, obj1, obj2);
                        }
                    }
                }
                #endregion

                #region Catch catalog object missing in Collection1 from collection2 in order to investigate that they are equal also
                foreach (SqlObject obj2 in collection2)
                {
                    if (counter++ % 100 == 0)
                    {
                        CurrentProject.CheckCancel();
                    }
                    if (!IgnoreObjectFromMatch(obj2, ConnectionIndex.Target, lvl2))
                    {
                        // Only targets left unpaired by the first pass are looked up on the source
                        // side, this time through MatchSourceObject.
                        if (!obj2.Matched)
                        {
                            SqlObject obj1 = MatchSourceObject(obj2, currentProject.Database1.Catalog);
                            if (obj1 != null &&  !obj1.Matched && CheckOwner(obj1.Owner, ConnectionIndex.Master))
                            {
                                obj1.Matched = true;
                                obj2.Matched = true;
                                CreateCatalogObjectInstance(objectType, obj1, obj2);
                            }
                        }
                    }
                }
                #endregion

                #region Add the ones that weren't found on source to the non matched collection
                foreach (SqlObject obj1 in collection1)
                {
                    if (counter++ % 100 == 0)
                    {
                        CurrentProject.CheckCancel();
                    }
                    if (!IgnoreObjectFromMatch(obj1, ConnectionIndex.Master, lvl1))
                    {
                        if (!obj1.Matched)
                        {
                            // Matched is also set for one-sided entries, so no later pass can add
                            // the object a second time.
                            obj1.Matched = true;
                            CreateCatalogObjectInstance(objectType, obj1, null);
                        }
                    }
                }
                #endregion

                #region Add non matched objects from collection2 to the non matched catalog list
                foreach (SqlObject obj2 in collection2)
                {
                    if (counter++ % 100 == 0)
                    {
                        CurrentProject.CheckCancel();
                    }
                    if (!IgnoreObjectFromMatch(obj2, ConnectionIndex.Target, lvl2))
                    {
                        if (!obj2.Matched)
                        {
                            obj2.Matched = true;
                            CreateCatalogObjectInstance(objectType, null, obj2);
                        }
                    }
                }
                #endregion
			}
			catch (ECancelException ex)
			{
				CurrentProject.HandleCancel(ex);
				bret = false;
			}
			return bret;
		}

        /// <summary>
        /// Adds 24 for each side whose source is source control or a script folder, giving 0, 24 or
        /// 48.
        /// </summary>
        public int CountScriptFolderItems
        {
            get 
            {
                int res = 0;
                DiffDataSourceType type = currentProject.Database1.DatabaseInfo.DiffSourceType;
                if (type == DiffDataSourceType.SourceControl || type == DiffDataSourceType.ScriptFolder)
                {
                    res += 24;
                }
                type = currentProject.Database2.DatabaseInfo.DiffSourceType;
                if (type == DiffDataSourceType.SourceControl || type == DiffDataSourceType.ScriptFolder)
                {
                    res += 24;
                }
                return res;
            }
        }

            
        /// <summary>
        /// Loads and parses the source side first and then the target side, collecting both sides'
        /// errors in one builder that is returned through errors.
        /// </summary>
        public void ReloadAndParseScriptFolder(bool refresh, bool doRetrievingFromSC, out string errors)
        {
            StringBuilder sbErrors = new StringBuilder();
            // In GUI mode without a main form nothing is loaded and errors is empty.
            if (CoreProject.IsGuiMode && MainForm.Instance == null)
            {
                errors = string.Empty;
                return;
            }
            // The IsNative cast only runs for a source-control side because of short-circuit
            // evaluation. Non-native source control in GUI mode is run on the UI thread through
            // the synchronous Invoke when the caller is on another thread.
            if (CoreProject.IsGuiMode && currentProject.Database1.DatabaseInfo.DiffSourceType == DiffDataSourceType.SourceControl
                && !((ISCConnectionInfo) currentProject.Database1.DatabaseInfo).IsNative && MainForm.Instance.InvokeRequired )
            {
                MainForm.Instance.Invoke(new ReloadAndParseScriptFolderDelegate(currentProject.Database1.ReloadAndParseScriptFolder), new object[] { refresh, doRetrievingFromSC, sbErrors });
            }
            else
            {
                // A source-control side is given its own temporary working folder before the load;
                // the target side uses a second folder.
                if (currentProject.Database1.DatabaseInfo.DiffSourceType == DiffDataSourceType.SourceControl)
                {
                    ((ISCConnectionInfo) currentProject.Database1.DatabaseInfo).WorkingFolder =
                        SrcControl.SourceControlTempFolder1;
                }
                if (currentProject.Database1.DatabaseInfo.DiffSourceType == DiffDataSourceType.ScriptFolder)
                {
                   currentProject.Message(string.Format("\tLoading and parsing script folder '{0}'",currentProject.Database1.DatabaseInfo.DatasourceDisplayName));
                }
                else if (currentProject.Database1.DatabaseInfo.DiffSourceType == DiffDataSourceType.SourceControl)
                {
                    currentProject.Message(string.Format("\tLoading and parsing source control repository '{0}'", currentProject.Database1.DatabaseInfo.DatasourceDisplayName));
                }    
                 
               currentProject.Database1.ReloadAndParseScriptFolder(refresh, doRetrievingFromSC,sbErrors);
            }
            // A blank line separates the source side's errors from any errors the target side adds
            // next.
            if (sbErrors.Length > 0)
            {
                sbErrors.AppendLine();
            }
            // Same thread handling as for Database1, applied to Database2.
            if (CoreProject.IsGuiMode && currentProject.Database2.DatabaseInfo.DiffSourceType == DiffDataSourceType.SourceControl
                && !((ISCConnectionInfo) currentProject.Database2.DatabaseInfo).IsNative && MainForm.Instance.InvokeRequired)
            {
                MainForm.Instance.Invoke(new ReloadAndParseScriptFolderDelegate(currentProject.Database2.ReloadAndParseScriptFolder), new object[] { refresh, doRetrievingFromSC, sbErrors });
            }
            else
            {
                if (currentProject.Database2.DatabaseInfo.DiffSourceType == DiffDataSourceType.SourceControl)
                {
                    ((ISCConnectionInfo) currentProject.Database2.DatabaseInfo).WorkingFolder =
                        SrcControl.SourceControlTempFolder2;
                }
                if (currentProject.Database2.DatabaseInfo.DiffSourceType == DiffDataSourceType.ScriptFolder)
                {
                    currentProject.Message(string.Format("\tLoading and parsing script folder '{0}'",currentProject.Database2.DatabaseInfo.DatasourceDisplayName));
                }
                else if (currentProject.Database2.DatabaseInfo.DiffSourceType == DiffDataSourceType.SourceControl)
                {
                    currentProject.Message(string.Format("\tLoading and parsing source control repository '{0}'", currentProject.Database2.DatabaseInfo.DatasourceDisplayName));
                }    
                    
                currentProject.Database2.ReloadAndParseScriptFolder(refresh, doRetrievingFromSC, sbErrors);
            }

            // The header is inserted only when some error was recorded, so errors is empty when
            // both sides loaded cleanly.
            if (sbErrors.Length > 0)
            {
                sbErrors.Insert(0, string.Format(SelsaRen.Diff.Properties.strings.ScriptFolderErrorHeader, Environment.NewLine));
            }
            errors = sbErrors.ToString();
        }
	}
}
