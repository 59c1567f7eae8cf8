/*
 * Pairs the database objects of two catalogs by class so they can be compared and synchronized:
 * Database1 acts as the master side and Database2 as the target side. The constructor builds one
 * collection per object class, registers it in CollectionsByObjectClass and wires each
 * collection's reload event to ReloadLight. Match walks the registered classes and, for each one,
 * runs four passes that create master-and-target pairs, then master-only and target-only entries,
 * using IgnoreObjectFromMatch to drop objects that are filtered by owner, are replication triggers
 * or are internal. ReloadLight reloads one class on both sides according to each side's source
 * type, re-matches that class and resets the script compatibility level from the destination
 * catalog's version. The shared Matched flag on each SqlObject is what keeps an object in only one
 * pair, so ClearMatched or a reload must reset it before matching again.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Text.RegularExpressions;
using SelsaRen.Diff.Shared.Engine.Db.CatalogObjects;
using SelsaRen.Diff.Shared.Engine.Helper;
using SelsaRen.Diff.Shared.Properties;
using SelsaRen.Common.Scripting;

namespace SelsaRen.Diff.Shared.Engine.Db
{
    /// <summary>
    /// Catalog of matched database Structure objects
    /// </summary>
    public partial class StructureCatalog : IStructureCatalog
    {
        #region Members

        private readonly MatchedObjectsCollection objects;
        private readonly MatchedObjectsCollection comparedObjects;

        /// <summary>
        /// Project that supplies both databases, the options and the progress and cancel callbacks;
        /// it is set once in the constructor and read by every method here.
        /// </summary>
        private CoreProject currentProject;

        private int m_countMasterOnly;
        private int m_ñountTargetOnly;
        private int m_ñountNotEqual;
        private int m_ñountEqual;
        private int m_countDiffer;
        private bool m_isRollback;

        /// <summary>
        /// Flags that CheckFilter compares, position by position, with an object's Diff flags.
        /// </summary>
        private readonly DiffItem differencesFilter = new DiffItem(true);

        private bool reloaded;

        Exception sourceReloadException;
        Exception destinationReloadException;

        // this list will hold checked objects during building order
        // this is used to return false from circular reference operation
        // because that can't be built currently
        // also used to fetch object originated from current one(table dependents as example)
        private Hashtable checkedObjectList;

        /// <summary>
        /// List of objects passed to sync engine
        /// </summary>
        private CatalogObject[] objectsCheckedForSync = new CatalogObject[0];

        /// <summary>
        /// List of deleted but dependent objects
        /// </summary>
        private CatalogObject[] dependentObjects = new CatalogObject[0];

        /// <summary>
        /// List of objects passed to sync engine + dependent objects
        /// </summary>
        private CatalogObject[] allObjectsForSync = new CatalogObject[0];

        private Hashtable dependentObjectsChecks = new Hashtable();

        /// <summary>
        /// Builds a collection for each object class found in Database1's catalog that
        /// NeedLoadObjectClass accepts, plus DatabaseProperties, and turns the Load option on for
        /// each of them so Match does not skip them.
        /// </summary>
        internal StructureCatalog(CoreProject aProject)
        {
            this.currentProject = aProject;
            objects = new MatchedObjectsCollection();
            comparedObjects = new MatchedObjectsCollection();

            // A single delegate instance is shared by all collections, so a reload raised by any
            // collection calls ReloadLight on this catalog for that collection's class.
            DelegateOnReloadDictionary dd = ReloadLight;
            foreach (SqlObjClass soc in currentProject.Database1.Catalog.CollectionsByObjectClass.Keys)
            {
                // NeedLoadObjectClass returns false for DatabaseProperties, so it is added here
                // explicitly; Match builds its one pair from the catalogs' extended properties
                // rather than from a list of objects.
                if (NeedLoadObjectClass(soc) || soc == SqlObjClass.DatabaseProperties)
                {
                    StructureCollection coll = new StructureCollection(SqlHelper.SqlObjClassFullNameMultiple(soc));
                    coll.ObjectClass = soc;
                    // Overrides the generated caption. (Catalogs, which it once renamed "Fulltext
                    // stoplists", is the full-text catalogs class, whose generated caption is right;
                    // renamed, it took the stoplists' caption, and the wizard keys pages by caption.)
                    if (soc == SqlObjClass.DatabaseProperties)
                        coll.Caption = "Database extended properties";

                    coll.CurrentProject = currentProject;
                    // Each collection asks CanCompare, which checks ownership, before it compares
                    // a pair.
                    coll.CanCompareObject += CanCompare;
                    coll.OnReload += dd;
                    coll.OnCheckCancel += CurrentProject.CheckCancel;
                    // Hashtable.Add throws on a duplicate key; the keys come from another
                    // dictionary's key set, so each class is added once.
                    CollectionsByObjectClass.Add(soc, coll);
                    // Match(objectType) returns early when this flag is false, so setting it here
                    // makes sure every registered class is matched.
                    currentProject.Options.Load[soc] = true;
                    coll.CompareAll = true;
                }
            }

            // These three classes fail NeedLoadObjectClass and never get a collection; setting
            // their Load flags to false also overrides any value the options held before.
            currentProject.Options.Load[SqlObjClass.Certificates] = false;
            currentProject.Options.Load[SqlObjClass.Keys] = false;
            currentProject.Options.Load[SqlObjClass.Masks] = false;
        }


        /// <summary>
        /// Returns false for the listed classes, which get no collection of their own in the
        /// constructor, and true for every other class; for example, Tables gives true and Columns
        /// gives false.
        /// </summary>
        internal static bool NeedLoadObjectClass(SqlObjClass objClass)
        {
            switch (objClass)
            {
                case SqlObjClass.AppRoles:
                case SqlObjClass.Roles:
                case SqlObjClass.Triggers:
                case SqlObjClass.StoredProceduresApplication:
                case SqlObjClass.StoredProceduresExtendedDatabase:
                case SqlObjClass.StoredProceduresExtendedApplication:
                case SqlObjClass.StoredProceduresCompact:
                case SqlObjClass.LanguageAlias:
                case SqlObjClass.Columns:
                case SqlObjClass.Constraints:
                case SqlObjClass.Indexes:
                case SqlObjClass.DatabaseProperties:
                case SqlObjClass.Masks:
                case SqlObjClass.Keys:
                case SqlObjClass.Certificates:
                    return false;
                default:
                    return true;
            }
        }

        /// <summary>
        /// //Differences filter
        /// </summary>
        public DiffItem DifferencesFilter
        {
            get { return differencesFilter; }
        }

        /// <summary>
        /// Returns true if at least single difference flag of the catalog object polulates matches flag(s) specified in filter
        /// </summary>
        public bool CheckFilter(CatalogObject obj)
        {
            // Walks the filter's length and returns on the first position where both the filter
            // and the object's Diff are set. For example, filter [true, false] and Diff [false,
            // true] share no set position, so the result is false. The object's Diff must have at
            // least as many entries as the filter.
            for (int i = 0; i < DifferencesFilter.Length; i++)
            {
                if (DifferencesFilter[i] && obj.Diff[i])
                    return true;
            }
            return false;
        }

        private readonly Hashtable collectionsByObjectClass = new Hashtable(29);

        /// <summary>
        /// SqlObjType -> CatalogCollection map
        /// </summary>
        public Hashtable CollectionsByObjectClass
        {
            get { return collectionsByObjectClass; }
        }

        /// <summary>
        /// Decides only by owner; CheckOwner gives the answer for the pair.
        /// </summary>
        private bool CanCompare(IMatchedObject obj)
        {
            return CheckOwner(obj);
        }

        /// <summary>
        /// Starts as true; outside GUI mode the setter ignores every value, so the flag stays true
        /// there.
        /// </summary>
        private bool needInvestigateOrderAndDependencies = true;

        internal bool NeedInvestigateOrderAndDependencies
        {
            set
            {
                if (CoreProject.IsGuiMode) needInvestigateOrderAndDependencies = value;
            }
        }

        private bool sourceReloadResult = true;
        private bool destinationReloadResult = true;

        /// <summary>
        /// Reloads objects of the given class from both sources and matches them again
        /// </summary>
        /// <returns>false when reloading failed or was cancelled</returns>
        public bool ReloadLight(SqlObjClass objectClass)
        {
            // Starts as true so that a side whose source type matches none of the branches below
            // still goes on to matching.
            bool result = true;
            // Drops the existing pairs of this class before anything is reloaded, so a failed or
            // cancelled reload leaves the class empty rather than stale.
            Clear(objectClass);

            currentProject.InitTotalProgress(strings.FillingCatalog, 0, 5);
            currentProject.StageStart(ProgressStage.Reloading);
            try
            {
                // If either side has a server version of at least 90, or is loaded from a script
                // folder or source control, AlwaysCreate2005Objects is switched on; it is never
                // switched back off here.
                if (currentProject.Database1.ServerVersion >= 90
                    || currentProject.Database2.ServerVersion >= 90
                    || currentProject.Database1.DatabaseInfo.DiffSourceType == DiffDataSourceType.ScriptFolder 
                    || currentProject.Database1.DatabaseInfo.DiffSourceType == DiffDataSourceType.SourceControl
                    || currentProject.Database2.DatabaseInfo.DiffSourceType == DiffDataSourceType.ScriptFolder 
                    || currentProject.Database2.DatabaseInfo.DiffSourceType == DiffDataSourceType.SourceControl)
                {
                    currentProject.Options.AlwaysCreate2005Objects = true;
                }

                if (currentProject.Database1.DatabaseInfo.DiffSourceType == DiffDataSourceType.Database)
                {
                    currentProject.UpdateTotalProgress(string.Format(strings.Reloading, currentProject.Database1.DatabaseInfo.DatasourceDisplayName));
                    currentProject.UpdateProgress(string.Format(CultureInfo.CurrentCulture, strings.Reloading, currentProject.Database1.DatabaseInfo.DatasourceDisplayName));

                    // The catalog is initialized before its object list is reloaded.
                    currentProject.Database1.InitCatalog();

                    // Loading one role class needs both role classes in the list, so the Load
                    // options are temporarily narrowed to roles only and a full list reload is
                    // run. The saved XML is restored afterwards, also when the reload throws.
                    if (objectClass == SqlObjClass.MixedRoles || objectClass == SqlObjClass.AppRoles)
                    {
                        // both role classes should be loaded... 
                        string oldLoadParams = currentProject.Options.Load.AsXml;
                        currentProject.Options.Load.UncheckAll();

                        currentProject.Options.Load[SqlObjClass.MixedRoles] = true;
                        currentProject.Options.Load[SqlObjClass.AppRoles] = true;
                        // ... just to re-check all objects
                        try
                        {
                            // With only the two role classes checked, the full-list reload
                            // refreshes just those two, and the finally block below puts the
                            // user's Load choices back.
                            result = currentProject.Database1.Catalog.ReloadObjectsList();
                        }
                        finally
                        {
                            currentProject.Options.Load.AsXml = oldLoadParams;
                        }
                    }
                    else
                        result = currentProject.Database1.Catalog.ReloadObjectsList(objectClass);
                }
                else if (currentProject.Database1.DatabaseInfo.DiffSourceType == DiffDataSourceType.Snapshot)
                {
                    // A snapshot is not reloaded; only its Matched flags are reset so that Match
                    // can pair its objects again.
                    ClearMatched(currentProject.Database1.Catalog.GetCollectionByObjectClass(objectClass));
                }
                else if (currentProject.Database1.DatabaseInfo.DiffSourceType == DiffDataSourceType.SourceControl || currentProject.Database1.DatabaseInfo.DiffSourceType == DiffDataSourceType.ScriptFolder)
                {
                    // The script path is refreshed before the folder is read again; the folder
                    // reload gives no result that is checked, so result is set to true.
                    currentProject.Database1.UpdateScriptPath();
                    result = true;
                    currentProject.Database1.ScriptFolderInfo.ReloadFolder(false, CurrentProject.MapDbTypeToFileName1, null);
                }


                // When the master reload fails, the target is not reloaded, no matching runs and
                // the compatibility level stays as it was.
                if (result)
                {
                    if (currentProject.Database2.DatabaseInfo.DiffSourceType == DiffDataSourceType.Database)
                    {
                        currentProject.UpdateTotalProgress(string.Format(strings.Reloading, currentProject.Database2.DatabaseInfo.DatasourceDisplayName));
                        currentProject.UpdateProgress(string.Format(CultureInfo.CurrentCulture, strings.Reloading, currentProject.Database2.DatabaseInfo.DatasourceDisplayName));

                        // Same order as on the master side: initialize the catalog, then reload
                        // either both role classes or the single class.
                        currentProject.Database2.InitCatalog();

                        if (objectClass == SqlObjClass.MixedRoles || objectClass == SqlObjClass.AppRoles)
                        {
                            // both role classes should be loaded... 
                            String oldLoadParams = currentProject.Options.Load.AsXml;
                            currentProject.Options.Load.UncheckAll();

                            currentProject.Options.Load[SqlObjClass.MixedRoles] = true;
                            currentProject.Options.Load[SqlObjClass.AppRoles] = true;
                            // ... just to re-check all objects
                            try
                            {
                                result = currentProject.Database2.Catalog.ReloadObjectsList();
                            }
                            finally
                            {
                                currentProject.Options.Load.AsXml = oldLoadParams;
                            }
                        }
                        else
                            result = currentProject.Database2.Catalog.ReloadObjectsList(objectClass);
                    }
                    else if (currentProject.Database2.DatabaseInfo.DiffSourceType == DiffDataSourceType.Snapshot)
                    {
                        // As with a master snapshot, only the Matched flags are reset.
                        ClearMatched(currentProject.Database2.Catalog.GetCollectionByObjectClass(objectClass));
                    }
                    else if (currentProject.Database2.DatabaseInfo.DiffSourceType == DiffDataSourceType.SourceControl || currentProject.Database2.DatabaseInfo.DiffSourceType == DiffDataSourceType.ScriptFolder)
                    {
                        currentProject.Database2.UpdateScriptPath();
                        result = true;
                        currentProject.Database2.ScriptFolderInfo.ReloadFolder(false, CurrentProject.MapDbTypeToFileName2, null);

                        result = true;
                    }

                    currentProject.UpdateTotalProgress(strings.MatchingObjectsDotted);
                    currentProject.StageStart(ProgressStage.Matching);

                    // Matching runs only when the target reload also succeeded; the class was
                    // already cleared above, so a failure leaves it empty.
                    if (result)
                    {
                        Match(objectClass);
                        currentProject.UpdateTotalProgress();
                    }

                    // Both sides are flagged for reparsing whether or not matching ran, as long as
                    // the master reload succeeded.
                    currentProject.Database1.NeedReparsing = true;
                    currentProject.Database2.NeedReparsing = true;

                    // The destination catalog may have changed version after a reload, so the
                    // script level is derived again.
                    SetCompatibilityLevel();
                }

            }
            catch (ECancelException ex)
            {
                // Cancellation raised by CheckCancel during a reload ends up here and makes the
                // method return false.
                CurrentProject.HandleCancel(ex);
                result = false;
            }

            return result;
        }


        internal void SetCompatibilityLevel()
        {
            // Every branch of the switch below overwrites this starting value.
            ScriptCompatibilityLevel newLevel = ScriptCompatibilityLevel.Yukon;
            // The destination's catalog version selects the level used for generated scripts.
            // Versions 100 and 105 share Denali, versions newer than 150 use SQL15, and any other
            // version not listed falls back to Sphinx.
            switch (currentProject.DestinationDatabase.Catalog.Description.Version)
            {
                case 70: newLevel = ScriptCompatibilityLevel.Sphinx; break;
                case 80: newLevel = ScriptCompatibilityLevel.Shiloh; break;
                case 90: newLevel = ScriptCompatibilityLevel.Yukon; break;
                case 100:
                case 105: newLevel = ScriptCompatibilityLevel.Denali; break;
                case 110: newLevel = ScriptCompatibilityLevel.SQL11; break;
                case 120: newLevel = ScriptCompatibilityLevel.SQL12; break;
                case 130: newLevel = ScriptCompatibilityLevel.SQL13; break;
                case 140: newLevel = ScriptCompatibilityLevel.SQL14; break;
                case 150: newLevel = ScriptCompatibilityLevel.SQL15; break;
                default:
                    // For example, version 160 gives SQL15, and version 85, which has no case of
                    // its own, gives Sphinx.
                    newLevel = currentProject.DestinationDatabase.Catalog.Description.Version > 150
                        ? ScriptCompatibilityLevel.SQL15 : ScriptCompatibilityLevel.Sphinx;
                    break;
            }

            currentProject.Options.ScriptCompatibility = newLevel;
        }

        /// <summary>
        /// ObjectClass -> ObjectCollection indexer
        /// </summary>
        public IMatchedObjectsCollection this[SqlObjClass objectClass]
        {
            get
            {
                // Classes without a collection, such as Columns or Certificates, give null rather
                // than an exception.
                if (!CollectionsByObjectClass.ContainsKey(objectClass))
                    return null;

                return CollectionsByObjectClass[objectClass] as MatchedObjectsCollection;
            }
        }

        /// <summary>
        /// returns objects collection by object type
        /// it's wrapper on indexer  since indexers are not supposed to be public
        /// </summary>
        public IMatchedObjectsCollection CollectionByType(SqlObjClass objectType)
        {
            return this[objectType];
        }

        ///<summary>
        /// Server roles objects
        ///</summary>
        public IMatchedObjectsCollection MixedRoles
        {
            get
            {
                return this[SqlObjClass.MixedRoles];
            }
        }

        ///<summary>
        /// Database tables objects
        ///</summary>
        public IMatchedObjectsCollection Tables
        {
            get
            {
                return this[SqlObjClass.Tables];
            }
        }

        ///<summary>
        /// Database procedures objects
        ///</summary>
        public IMatchedObjectsCollection Procedures
        {
            get
            {
                return this[SqlObjClass.StoredProceduresDatabase];
            }
        }

        ///<summary>
        /// Database views objects
        ///</summary>
        public IMatchedObjectsCollection Views
        {
            get
            {
                return this[SqlObjClass.Views];
            }
        }

        ///<summary>
        /// Database functions objects
        ///</summary>
        public IMatchedObjectsCollection Functions
        {
            get
            {
                return this[SqlObjClass.Userfunctions];
            }
        }

        ///<summary>
        /// Database triggers objects
        ///</summary>
        public IMatchedObjectsCollection Triggers
        {
            get
            {
                return this[SqlObjClass.DmlTriggers];
            }
        }

        ///<summary>
        /// Database rules objects
        ///</summary>
        public IMatchedObjectsCollection Rules
        {
            get
            {
                return this[SqlObjClass.Rules];
            }
        }

        ///<summary>
        /// Database defaults objects
        ///</summary>
        public IMatchedObjectsCollection Defaults
        {
            get
            {
                return this[SqlObjClass.Defaults];
            }
        }

        ///<summary>
        /// Database roles objects
        ///</summary>
        public IMatchedObjectsCollection Roles
        {
            get
            {
                return this[SqlObjClass.MixedRoles];
            }
        }

        ///<summary>
        /// Database application roles objects
        ///</summary>
        public IMatchedObjectsCollection AppRoles
        {
            get
            {
                return this[SqlObjClass.MixedRoles];
            }
        }

        ///<summary>
        /// Database users objects
        ///</summary>
        public IMatchedObjectsCollection Users
        {
            get
            {
                return this[SqlObjClass.Users];
            }
        }

        ///<summary>
        /// Database userdefined datatypes objects
        ///</summary>
        public IMatchedObjectsCollection DataTypes
        {
            get
            {
                return this[SqlObjClass.Types];
            }
        }

        /// <summary>
        /// A null candidate gives false; otherwise the result is whatever the static isGuid pattern
        /// reports for the whole string.
        /// </summary>
        internal static bool IsGuid(string candidate)
        {
            bool isValid = false;

            if (candidate != null)
            {
                if (isGuid.IsMatch(candidate))
                {
                    isValid = true;
                }
            }

            return isValid;
        }

        /// <summary>
        /// Recognizes merge or transactional replication DML trigger names. Below SS2005 the name
        /// must be a 4-character prefix (del_, upd_, ins_) followed by 32 characters, for 36 in
        /// total. From SS2005 on it must be a 12-character MSmerge_ prefix followed by 32
        /// characters, for 44 in total. The length is checked first so that Substring never runs
        /// past the end of the name.
        /// </summary>
        private static bool IsReplicationTrigger(string name, ScriptCompatibilityLevel version)
        {
            int substringLengthInName = version < ScriptCompatibilityLevel.SS2005 ? 4 : 12;
            int triggerIsGuid = 32;
            if (name.Length != substringLengthInName + triggerIsGuid)
                return false;

            string s;
            if (version < ScriptCompatibilityLevel.SS2005)
            {
                s = name.Substring(0, substringLengthInName);
                // The prefix comparison is ordinal and case-sensitive, unlike the comparison in
                // IsDDLReplicationTrigger.
                if (s != "del_" && s != "upd_" && s != "ins_")
                    return false;
            }
            else
            {
                substringLengthInName = 12;
                s = name.Substring(0, substringLengthInName);
                if (s != "MSmerge_del_" && s != "MSmerge_upd_" && s != "MSmerge_ins_")
                    return false;
            }
            // The remaining 32 characters after the prefix must pass IsGuid for the name to count
            // as a replication trigger.
            s = name.Substring(substringLengthInName);

            return IsGuid(s);
        }

        /// <summary>
        /// Compares the name, ignoring case, with eight fixed replication DDL trigger names; any
        /// other name gives false.
        /// </summary>
        private static bool IsDDLReplicationTrigger(string name)
        {
            return String.Compare(name, "tr_MStran_altertable", StringComparison.OrdinalIgnoreCase) == 0
                || String.Compare(name, "tr_MStran_alterview", StringComparison.OrdinalIgnoreCase) == 0
                || String.Compare(name, "tr_MStran_altertrigger", StringComparison.OrdinalIgnoreCase) == 0
                || String.Compare(name, "tr_MStran_alterschemaonly", StringComparison.OrdinalIgnoreCase) == 0
                || String.Compare(name, "MSmerge_tr_altertable", StringComparison.OrdinalIgnoreCase) == 0
                || String.Compare(name, "MSmerge_tr_alterview", StringComparison.OrdinalIgnoreCase) == 0
                || String.Compare(name, "MSmerge_tr_altertrigger", StringComparison.OrdinalIgnoreCase) == 0
                || String.Compare(name, "MSmerge_tr_alterschemaonly", StringComparison.OrdinalIgnoreCase) == 0;
        }

        // finds mutual objects for all classes

        /// <summary>
        /// Matches objects from two database catalogs
        /// </summary>
        public bool Match()
        {
            // Hashtable key order is not defined, so the classes are matched in no fixed order.
            // Match(soc) returns false only after a cancel, and then every class is cleared so
            // that no partly matched catalog is left.
            foreach (SqlObjClass soc in CollectionsByObjectClass.Keys)
            {
                currentProject.UpdateProgress(string.Format(CultureInfo.CurrentCulture, strings.Matching, soc.ToString()));
                if (!Match(soc))
                {
                    Clear();
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Returns true when an object must be left out of matching. It checks, in order: the owner
        /// filter for the given side, the object type against the project's matching level,
        /// replication DML and DDL triggers when IgnoreReplicationTriggers is set, internal
        /// SelsaRen_SC_ objects, change-data-capture names from Denali on, the
        /// Microsoft.SqlServer.Types assembly and system tables.
        /// </summary>
        private bool IgnoreObjectFromMatch(ISqlObject obj, ConnectionIndex index, ScriptCompatibilityLevel lvl)
        {
            if (!CheckOwner(obj.Owner, index))
                return true;

            // Type compatibility uses the project's matching level, not the per-side level passed
            // in as lvl.
            if (!IsObjectTypeCompatible(obj.ObjectClass, currentProject.MatchingCompatibilityLevel))
                return true;

            if (obj.ObjectClass == SqlObjClass.DmlTriggers &&
                currentProject.Options.IgnoreReplicationTriggers &&
                IsReplicationTrigger(obj.Name, lvl))
                return true;

            if (obj.ObjectClass == SqlObjClass.DatabaseTriggers &&
                currentProject.Options.IgnoreReplicationTriggers &&
                IsDDLReplicationTrigger(obj.Name))
                return true;

            //exclude selsaren internal objects
            if (obj.Name.StartsWith("SelsaRen_SC_", StringComparison.OrdinalIgnoreCase))
            {
                // The object is marked as a system object even when it is kept, so later checks
                // and callers see it as one.
                obj.IsSystemObject = true;
                if (!currentProject.Options.LoadSystemObjects)
                    return true;

            }


            // Apply here also what DBscanEngine will use to disable objects that cannot be recreated when generating scripts
            // this filtering is relevant only in matching

            if (lvl >= ScriptCompatibilityLevel.Denali)
            {
                // From Denali on, these change-data-capture names are marked as system objects as
                // well and are dropped unless system objects are loaded.
                if (obj.Name.StartsWith("fn_cdc_get_", StringComparison.OrdinalIgnoreCase) || obj.Name.StartsWith("tr_MScdc_ddl_event", StringComparison.OrdinalIgnoreCase))
                {
                    obj.IsSystemObject = true;
                    if (!currentProject.Options.LoadSystemObjects)
                        return true;

                }
            }

            // exclude Microsoft.SqlServer.Types if loadSystemObjects is false
            if (obj.ObjectClass == SqlObjClass.SqlAssemblies && string.Equals(obj.Name, "Microsoft.SqlServer.Types", StringComparison.OrdinalIgnoreCase))
            {
                // The assembly is kept only when system objects are loaded and the side's level is
                // at least Denali.
                if (!currentProject.Options.LoadSystemObjects || lvl < ScriptCompatibilityLevel.Denali)
                    return true;
            }

            // exclude system objects if load system objects is false
            if (obj.ObjectClass == SqlObjClass.Tables && obj.IsSystemObject == true && !currentProject.Options.LoadSystemObjects)
                return true;

            return false;
        }

        ///<param name="objectType">Object type to match</param>
        /// Matches objects from two database catalogs
        /// <remarks>
        /// Finds names objects for each class. Only names are equal in this step
        /// </remarks>
        public bool Match(SqlObjClass objectType)
        {
            // DatabaseProperties has no per-object list. When database properties are not ignored
            // and either side has extended properties, one pair wrapping both property sets is
            // created; otherwise the class stays empty. This path always returns true.
            if (objectType == SqlObjClass.DatabaseProperties)
            {
                Clear(objectType);
                if (!currentProject.Options.IgnoreDatabaseProperties)
                {
                    if (currentProject.Database1.Catalog.ExProperties.Count > 0 || currentProject.Database2.Catalog.ExProperties.Count > 0)
                    {
                        var master = new SqlDatabaseProperties(currentProject.Database1.Catalog.ExProperties);
                        master.Formater = currentProject.Database1.Catalog.FormatProvider;

                        var target = new SqlDatabaseProperties(currentProject.Database2.Catalog.ExProperties);
                        target.Formater = currentProject.Database2.Catalog.FormatProvider;

                        this.CreateCatalogObjectInstance(SqlObjClass.DatabaseProperties, master, target);
                    }
                }
                return true;
            }

            // This return comes before Clear, so pairs built earlier for a class whose Load flag
            // is off stay in place.
            if (!currentProject.Options.Load[objectType])
                return true;

            bool result = true;
            // One counter spans all four passes, so cancellation is checked on the 1st, 101st,
            // 201st object and so on across the whole class.
            int totalChecked = 0;

            Clear(objectType);

            IObjectsCollection master_coll = currentProject.Database1.Catalog.GetCollectionByObjectClass(objectType);
            IObjectsCollection target_coll = currentProject.Database2.Catalog.GetCollectionByObjectClass(objectType);

            // Each side's level comes from its server version: at least 100 gives Denali, at least
            // 90 gives Yukon, and anything lower gives Shiloh. For example, 95 gives Yukon.
            ScriptCompatibilityLevel lvl1 =
                currentProject.Database1.Catalog.Description.ServerVersion >= 100
                ? ScriptCompatibilityLevel.Denali
                : currentProject.Database1.Catalog.Description.ServerVersion >= 90
                    ? ScriptCompatibilityLevel.Yukon : ScriptCompatibilityLevel.Shiloh;


            ScriptCompatibilityLevel lvl2 =
                currentProject.Database2.Catalog.Description.ServerVersion >= 100
                ? ScriptCompatibilityLevel.Denali
                : currentProject.Database2.Catalog.Description.ServerVersion >= 90
                    ? ScriptCompatibilityLevel.Yukon : ScriptCompatibilityLevel.Shiloh;

            try
            {
                // First pass: each kept master object looks up its target counterpart and, if that
                // object is still free, the two become a pair.
                foreach (SqlObject soMaster in master_coll)
                    {
                        if(totalChecked++ % 100 == 0)
                            CurrentProject.CheckCancel();

                        if (IgnoreObjectFromMatch(soMaster, ConnectionIndex.Master, lvl1))
                            continue;
                        
                        SqlObject soTarget = MatchTargetObject(soMaster, currentProject.Database2.Catalog);

                        // For schema-scoped classes, a target found under a different owner is
                        // dropped when the master catalog already holds an object with the
                        // target's owner and name. For example, master dbo.T meets target sales.T
                        // while the master also has sales.T, so sales.T is left for the master's
                        // own sales.T.
                        if (soTarget != null &&
                            currentProject.Database1.IsSchemaScoped(soMaster.ObjectClass) &&
                            soMaster.Owner != soTarget.Owner)
                        {
                            SqlObject checkExistingWithSameSchema = currentProject.Database1.Catalog.GetObject(soTarget.ObjectClass, soTarget.Owner, soTarget.Name) as SqlObject;
                            if (checkExistingWithSameSchema != null)
                            {
                                soTarget = null;
                            }
                        }

                        // Checking Matched keeps a target from entering two pairs; the target's
                        // owner must also pass the target-side filter.
                        if (soTarget != null && !soTarget.Matched && CheckOwner(soTarget.Owner, ConnectionIndex.Target))
                        {
                            soTarget.Matched = true;
                            soMaster.Matched = true;
                            CreateCatalogObjectInstance(objectType, soMaster, soTarget);
                        }

                    }
                // Second pass: target objects still unpaired look up their master counterpart,
                // which finds pairs the lookup from the master side did not.
                foreach (SqlObject soTarget in target_coll)
                    {
                        if (totalChecked++ % 100 == 0)
                            CurrentProject.CheckCancel();

                        if (IgnoreObjectFromMatch(soTarget, ConnectionIndex.Target, lvl2))
                            continue;

                        if (soTarget.Matched) continue;

                        SqlObject soMaster = MatchSourceObject(soTarget, currentProject.Database1.Catalog);

                        if (soMaster != null && !soMaster.Matched && CheckOwner(soMaster.Owner, ConnectionIndex.Master))
                        {
                            soMaster.Matched = true;
                            soTarget.Matched = true;
                            CreateCatalogObjectInstance(objectType, soMaster, soTarget);
                        }
                    }
                // Third pass: every kept master object still unpaired becomes a master-only entry
                // with a null target.
                foreach (SqlObject soMaster in master_coll)
                    {
                        if (totalChecked++ % 100 == 0)
                            CurrentProject.CheckCancel();

                        if (IgnoreObjectFromMatch(soMaster, ConnectionIndex.Master, lvl1))
                            continue;

                        if (soMaster.Matched) 
                            continue;
                        
                        // Marking it here keeps a later Match without ClearMatched from adding it
                        // a second time.
                        soMaster.Matched = true;
                        CreateCatalogObjectInstance(objectType, soMaster, null);
                    }
                // Fourth pass: every kept target object still unpaired becomes a target-only entry
                // with a null master.
                foreach (SqlObject soTarget in target_coll)
                    {
                        if (totalChecked++ % 100 == 0)
                            CurrentProject.CheckCancel();

                        if (IgnoreObjectFromMatch(soTarget, ConnectionIndex.Target, lvl2))
                            continue;

                        if (soTarget.Matched) 
                            continue;
                        
                        soTarget.Matched = true;
                        CreateCatalogObjectInstance(objectType, null, soTarget);
                    }
            }
            catch (ECancelException ex)
            {
                // Pairs created before the cancel stay in the class; Match() clears all classes
                // when this returns false.
                CurrentProject.HandleCancel(ex);
                result = false;
            }
            return result;
        }

        /// <summary>
        /// Resets the Matched flag on every object of one collection so the next Match can pair
        /// them again; an element that is not an IScriptableObject makes the cast throw.
        /// </summary>
        private static void ClearMatched(IObjectsCollection coll)
        {
            foreach (ISqlObject so in coll)
                ((IScriptableObject)so).Matched = false;
        }

        /// <summary>
        /// Count all script folder items.
        /// </summary>
        public int CountScriptFolderItems
        {
            get
            {
                // Adds 24 for each side whose source is a script folder or source control, so the
                // result is 0, 24 or 48.
                int itemsCount = 0;
                var type = currentProject.Database1.DatabaseInfo.DiffSourceType;

                if (type == DiffDataSourceType.SourceControl || type == DiffDataSourceType.ScriptFolder)
                {
                    itemsCount += 24;
                }

                type = currentProject.Database2.DatabaseInfo.DiffSourceType;

                if (type == DiffDataSourceType.SourceControl || type == DiffDataSourceType.ScriptFolder)
                {
                    itemsCount += 24;
                }

                return itemsCount;
            }
        }
        #endregion

        #region Filtering options

        private readonly OwnerMapping ownersMap = new OwnerMapping();
        private readonly OwnerFilter ownersFilter = new OwnerFilter();
        private DelegateAddModificationScript addModificationScript = null;
        private DelegateAddModificationScript addModificationScriptOnStart = null;

        public OwnerMapping OwnersMap
        {
            get { return ownersMap; }
        }

        public OwnerFilter OwnersFilter
        {
            get { return ownersFilter; }
        }

        public bool IsRecompare { get; set; }

        #endregion

        #region Shared properties of CatalogObject collections

        internal CoreProject CurrentProject
        {
            get { return currentProject; }
        }

        #endregion


        /// <summary>
        /// All actions on unbind schemabinding
        /// </summary>
        internal ScriptActionsList UnbindSchemaBindingActions
        {
            get { return unbindSchemaBindingActions; }
        }
        private ScriptActionsList unbindSchemaBindingActions = new ScriptActionsList();

        private string syncMessage = strings.Synchronizing2;
    }
}
