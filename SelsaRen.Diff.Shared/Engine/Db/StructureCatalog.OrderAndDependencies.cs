/*
 * Works out which catalog objects go into a synchronization script and in what order, and pulls in
 * the objects that the checked ones depend on. InvestigateOrderAndDependencies drives the run. It
 * saves the check states, has both databases parsed and ordered, and calls
 * InvestigateDependencies. It then splits the included objects into checked, dependent and all
 * lists, each sorted by CompareByOrder. FillParents and FillNewDependencies collect object pairs
 * from destination and source dependency data into SortedLists keyed by collection keys, and
 * HandleNewDependencies uses IncludeDifferentObjects to decide which referenced objects join the
 * script. Further helpers map dependency records to catalog objects, script schemas that older
 * source databases lack and add project warnings.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

using SelsaRen.Common.Dependency;
using SelsaRen.Common.MsSQL;
using SelsaRen.Common.Scripting;
using SelsaRen.Diff.Shared.Engine.Comments;
using SelsaRen.Diff.Shared.Engine.Db.CatalogObjects;

using CatalogObj = SelsaRen.Diff.Shared.Engine.Db.CatalogObjects.CatalogObject;
using ScriptActionsList = SelsaRen.Diff.Shared.Engine.Db.CatalogObjects.ScriptActionsList;

namespace SelsaRen.Diff.Shared.Engine.Db
{
    /// <summary>
    /// Class for catalog of objects for synchronizing from one database to another.
    /// </summary>
    public partial class StructureCatalog : IStructureCatalog
    {
        #region Investigate dependant objects

        /// <summary>
        /// Get objects checked for synchronization.
        /// </summary>
        public CatalogObj[] ObjectsCheckedForSync
        {
            get
            {
                // Returns the stored array itself. Each full run of
                // InvestigateOrderAndDependencies replaces it with the objects that were included
                // before investigation, sorted by CompareByOrder.
                return this.objectsCheckedForSync;
            }
        }

        /// <summary>
        /// Get dependent objects
        /// </summary>
        public CatalogObj[] DependentObjects
        {
            get
            {
                // Holds the objects that investigation added: those in AllObjectsForSync that are
                // not, by reference, in ObjectsCheckedForSync.
                return this.dependentObjects;
            }
        }

        /// <summary>
        /// Get all objects for synchronization
        /// </summary>
        public CatalogObj[] AllObjectsForSync
        {
            get
            {
                // Holds every object whose IncludeInSyncScript held after investigation, sorted
                // the same way as the other two arrays.
                return this.allObjectsForSync;
            }
        }

        /// <summary>
        /// Snapshots each object's CheckedForSynchronize keyed by CollectionKey, discarding any
        /// earlier snapshot first. InvestigateOrderAndDependencies pairs it with
        /// RestoreDependentObjectsChecks around investigation in GUI mode.
        /// </summary>
        internal void SaveDependentObjectsChecks()
        {
            dependentObjectsChecks.Clear();
            foreach (CatalogObj obj in this.Objects)
            {
                dependentObjectsChecks.Add(obj.CollectionKey, obj.CheckedForSynchronize);
            }
        }

        internal void RestoreDependentObjectsChecks()
        {
            foreach (CatalogObj obj in this.Objects)
            {
                // An object with no entry in the snapshot keeps its current check state.
                if (dependentObjectsChecks.ContainsKey(obj.CollectionKey))
                    obj.CheckedForSynchronize = (bool)dependentObjectsChecks[obj.CollectionKey];
            }
        }

        /// <summary>
        /// Returns true when the three lists are ready. Returns false when an ECancelException is
        /// caught and passed to HandleCancel, and the needInvestigate flag then stays set.
        /// </summary>
        public bool InvestigateOrderAndDependencies()
        {
            // Short path when no new investigation is needed: no list is rebuilt. With
            // IncludeDependentObjects on, the check state is pushed afresh and every object in
            // DependentObjects is checked again.
            if (!needInvestigateOrderAndDependencies)
            {
                if (currentProject.Options.IncludeDependentObjects)
                {
                    if (HasPushed)
                    {
                        PopChecked();
                    }

                    PushChecked();

                    foreach (CatalogObj obj in DependentObjects)
                    {
                        obj.CheckedForSynchronize = true;
                    }
                }

                return true;
            }

            currentProject.StageStart(ProgressStage.Parsing, -1);

            bool result = true;
            try
            {
                // Unbind actions from an earlier full run are cleared so that this run starts from
                // an empty list.
                this.UnbindSchemaBindingActions.List.Clear();

                // A previously pushed check state is popped before the current one is pushed, the
                // same as on the short path.
                if (HasPushed)
                {
                    PopChecked();
                }

                PushChecked();

                // ManageOwners is saved here and written back only at the end of a run that is not
                // cancelled.
                bool saveManageOwners = currentProject.Options.ManageOwners;

                int objectCount = 0;
                int confCount = 0;
                // Snapshot of the objects included before investigation; it is later compared by
                // reference to find what investigation added.
                List<CatalogObj> checkedListForSync = new List<CatalogObj>(this.Objects.Count); ;
                foreach (CatalogObj obj in objects)
                {
                    // The enforce flags are reset on every object before investigation;
                    // FillParents later reads EnforceDrop.
                    obj.EnforceCreate = false;
                    obj.EnforceDrop = false;

                    if (obj.IncludeInSyncScript)
                    {
                        checkedListForSync.Add(obj);
                        confCount++;
                    }

                    // objectCount decides whether parsing is done. An included stored procedure
                    // counts only when invalid objects are not ignored, and triggers, rules,
                    // user-defined types, users, roles and extended properties never count. Every
                    // other included object counts once. Example: one changed table plus one
                    // trigger gives 1.
                    if (obj.IncludeInSyncScript && obj.ObjectClass == SqlObjClass.SqlStoredProcedure)
                    {
                        if (!CurrentProject.Options.IgnoreInvalidObjects)
                            ++objectCount;
                    }
                    else if (obj.IncludeInSyncScript && obj.ObjectClass != SqlObjClass.SqlStoredProcedure &&
                             obj.ObjectClass != SqlObjClass.SqlTrigger &&
                             obj.ObjectClass != SqlObjClass.SqlRule &&
                             obj.ObjectClass != SqlObjClass.SqlUserDefinedTypeUDT &&
                             obj.ObjectClass != SqlObjClass.SqlUser &&
                             obj.ObjectClass != SqlObjClass.SqlRole &&
                             obj.ObjectClass != SqlObjClass.SqlExtendedProperty)
                    {
                        ++objectCount;
                    }
                }

                // In GUI mode the user's check marks are saved before investigation can change
                // them, and they are restored once the lists are built.
                if (CoreProject.IsGuiMode)
                {
                    SaveDependentObjectsChecks();
                }

                // Parsing and investigation run only with at least two counted objects, or when
                // either option asks for dependents or owners. Otherwise the lists come from the
                // current checks alone; for example, one table with both options off skips
                // parsing.
                if (objectCount > 1 || currentProject.Options.IncludeDependentObjects ||
                    currentProject.Options.ManageOwners)
                {
                    if (CoreProject.IsGuiMode)
                    {
                        // The progress total is the number of checked objects plus one.
                        currentProject.InitTotalProgress(
                            string.Format(
                                Properties.strings.ParsingDependenciesIn,
                                this.currentProject.Database1.DatabaseInfo.DatabaseName),
                            0, Objects.CountCheckedForSynchronize + 1);

                        currentProject.UpdateProgress(
                            string.Format(CultureInfo.CurrentCulture, Properties.strings.ParsingDependenciesIn,
                                currentProject.Database1.DatabaseInfo.DatasourceDisplayName));
                    }
                    else if (!m_isRollback)
                    {
                        // Console output is skipped when m_isRollback is set. A live database
                        // source is shown as server.database and any other source by its display
                        // name. This header and the closing rule after the second name frame both
                        // database lines.
                        currentProject.WriteLine("-------------------------------------------------------------------------------");
                        currentProject.WriteLine("Parsing dependencies in:");
                        currentProject.WriteLine(
                            $"\t{(this.currentProject.Database1.DatabaseInfo.DiffSourceType == DiffDataSourceType.Database ? this.currentProject.Database1.DatabaseInfo.ServerName + "." + this.currentProject.Database1.DatabaseInfo.DatabaseName : this.currentProject.Database1.DatabaseInfo.DatasourceDisplayName)}");
                    }

                    // Database1 is parsed and ordered first, then Database2, and both are done
                    // before InvestigateDependencies runs.
                    currentProject.Database1.ParseAndOrderDatabase();

                    if (CoreProject.IsGuiMode)
                    {
                        currentProject.InitTotalProgress(
                            string.Format(
                                Properties.strings.ParsingDependenciesIn,
                                this.currentProject.Database2.DatabaseInfo.DatabaseName),
                            0, Objects.CountCheckedForSynchronize + 1);

                        currentProject.UpdateProgress(
                            string.Format(CultureInfo.CurrentCulture, Properties.strings.ParsingDependenciesIn,
                                currentProject.Database2.DatabaseInfo.DatasourceDisplayName));
                    }
                    else if (!m_isRollback)
                    {
                        currentProject.WriteLine(
                            $"\t{(this.currentProject.Database2.DatabaseInfo.DiffSourceType == DiffDataSourceType.Database ? this.currentProject.Database2.DatabaseInfo.ServerName + "." + this.currentProject.Database2.DatabaseInfo.DatabaseName : this.currentProject.Database2.DatabaseInfo.DatasourceDisplayName)}");
                        currentProject.WriteLine("-------------------------------------------------------------------------------");
                    }

                    currentProject.Database2.ParseAndOrderDatabase();

                    AppLog.Info(Properties.strings.SearchingAndCheckingDependentObjects);
                    currentProject.UpdateProgress(Properties.strings.InvestigationDependencies);

                    InvestigateDependencies();

                    AppLog.Info(Properties.strings.DependentObjectsChecked);
                }

                currentProject.UpdateProgress(Properties.strings.SortingDependencies);

                // allList is rebuilt from IncludeInSyncScript after investigation, so it holds the
                // originally checked objects plus whatever investigation included.
                List<CatalogObj> allList = new List<CatalogObj>(objects.Count);

                confCount = 0;
                foreach (CatalogObj obj in Objects)
                {
                    if (obj.IncludeInSyncScript)
                    {
                        allList.Add(obj);
                        confCount++;
                    }
                }

                // Example: 3 objects checked before and 5 included after gives dependentCount 2.
                // Each of the 5 is searched for by reference among the 3, and the 2 not found go
                // to dependentList. A zero or negative difference skips the search and leaves the
                // list empty.
                int dependentCount = allList.Count - checkedListForSync.Count;
                List<CatalogObj> dependentList = new List<CatalogObj>();
                if (dependentCount > 0)
                {
                    confCount = 0;
                    foreach (CatalogObj obj in allList)
                    {
                        bool foundInChecked = false;

                        foreach (CatalogObj objForSync in checkedListForSync)
                        {
                            if (ReferenceEquals(obj, objForSync))
                            {
                                foundInChecked = true;
                                break;
                            }
                        }

                        if (!foundInChecked)
                        {
                            dependentList.Add(obj);
                            confCount++;
                        }
                    }
                }

                if (CoreProject.IsGuiMode)
                {
                    // The lists already reflect the investigated state, so restoring the saved
                    // check marks here does not change their contents.
                    RestoreDependentObjectsChecks();
                }

                // All three lists are sorted with the same comparer, so dependents and checked
                // objects use one ordering scale.
                SortCatalogObjectsArray(ref checkedListForSync);
                SortCatalogObjectsArray(ref allList);
                SortCatalogObjectsArray(ref dependentList);

                // New arrays replace the previous ones, so an array obtained earlier from a
                // property keeps its old contents.
                objectsCheckedForSync = new CatalogObj[checkedListForSync.Count];
                checkedListForSync.CopyTo(objectsCheckedForSync);

                allObjectsForSync = new CatalogObj[allList.Count];
                allList.CopyTo(allObjectsForSync);

                dependentObjects = new CatalogObj[dependentList.Count];
                dependentList.CopyTo(dependentObjects);

                currentProject.Options.ManageOwners = saveManageOwners;
                // Clearing the flag sends later calls down the short path until something sets it
                // again.
                NeedInvestigateOrderAndDependencies = false;
            }
            catch (ECancelException exception)
            {
                // The flag is not cleared on cancellation, so the next call repeats the full run.
                CurrentProject.HandleCancel(exception);
                result = false;
            }

            return result;
        }

        /// <summary>
        /// Null sorts before any object. Objects that exist only in the destination are ranked by
        /// DropOrder and all others by CreateOrder, and both kinds are compared on one scale.
        /// Example: x only in the destination with DropOrder 5 and y with CreateOrder 3 gives 5
        /// &gt; 3, so the result is 1 and y sorts first.
        /// </summary>
        static int CompareByOrder(CatalogObj x, CatalogObj y)
        {
            if (x == null)
            {
                if (y == null)
                {
                    // If x is null and y is null, they're
                    // equal.
                    return 0;
                }

                // If x is null and y is not null, y
                // is greater.
                return -1;
            }

            // If x is not null...
            //
            if (y == null)
            // ...and y is null, x is greater.
            {
                return 1;
            }

            // ...and y is not null, compare the orders.
            //
            long xValue = (x.InDestinationOnly) ? x.DropOrder : x.CreateOrder;
            long yValue = (y.InDestinationOnly) ? y.DropOrder : y.CreateOrder;

            if (xValue != yValue)
            {
                if (xValue > yValue)
                    return 1;
                else
                    return -1;
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// List.Sort is not stable, so objects with equal order values may end up in any relative
        /// order.
        /// </summary>
        static void SortCatalogObjectsArray(ref List<CatalogObj> array)
        {
            array.Sort(CompareByOrder);
        }

        #region Internals

        /// <summary>
        /// Asks every included, non-system table to check its triggers for update; a table that is
        /// not included or is a system table is skipped.
        /// </summary>
        void CheckDependentTriggers()
        {
            IMatchedObjectsCollection objs = CollectionByType(SqlObjClass.SqlTable);
            foreach (CatalogTable table in objs)
            {
                if (table.IncludeInSyncScript && !table.IsSystemObject)
                {
                    table.CheckTriggersForUpdate();
                }
            }
        }

        #endregion Internals

        #endregion Investigate dependant objects

        #region Additional members

        /// <summary>
        /// Decides whether obj, reached through objParent, must be pulled into the script. A stored
        /// function under a table is accepted even when unchanged, and every other rule needs
        /// obj.Different. The rules are tested in order and the first match returns true.
        /// </summary>
        static bool IncludeDifferentObjects(CatalogObj obj, CatalogObj objParent)
        {
            // special case - function that is bound to a table
            if (obj.ObjectClass == SqlObjClass.SqlStoredFunction && objParent.ObjectClass == SqlObjClass.SqlTable)
                return true;

            if (!obj.Different)
                return false;

            // different parameters - return functions must be dropped/re-created
            if (obj.ObjectClass == SqlObjClass.SqlStoredFunction && obj.Diff.Get(DiffCode.Parameters) ||
                obj.Diff.Get(DiffCode.ReturnType))
            {
                return true;
            }

            // foreign key that is bound to a table must be dropped and re-created
            if (obj.ObjectClass == SqlObjClass.SqlForeignKey && objParent.ObjectClass == SqlObjClass.SqlTable)
            {
                return true;
            }

            // table constraint is included together with its table type
            if (obj.ObjectClass == SqlObjClass.SqlTableConstraint && objParent.ObjectClass == SqlObjClass.SqlTableType)
            {
                return true;
            }

            // A differing check constraint is included whatever its parent is.
            if (obj.ObjectClass == SqlObjClass.SqlCheckConstraint)
            {
                return true;
            }

            // A differing default is included only when its base type differs.
            if (obj.ObjectClass == SqlObjClass.SqlDefault && obj.Diff.Get(DiffCode.BaseType))
            {
                return true;
            }

            // table/view that referenced by SP/function/TRG must be exclusively dropped and re-created
            if (objParent.ObjectClass == SqlObjClass.SqlStoredProcedure ||
                objParent.ObjectClass == SqlObjClass.SqlStoredFunction ||
                objParent.ObjectClass == SqlObjClass.SqlTrigger)
            {
                if (objParent.Diff.Get(DiffCode.Body))
                {
                    if ((obj.ObjectClass == SqlObjClass.SqlTable && obj.Diff.Get(DiffCode.Columns)) ||
                        (obj.ObjectClass == SqlObjClass.SqlView && obj.Diff.Get(DiffCode.Body)))
                    {
                        return true;
                    }
                }
            }

            // table with different columns referenced by another table
            if (obj.ObjectClass == SqlObjClass.SqlTable && obj.Diff.Get(DiffCode.Columns) &&
                objParent.ObjectClass == SqlObjClass.SqlTable)
            {
                return true;
            }

            // procedure with different parameters must be re-created
            if (obj.ObjectClass == SqlObjClass.SqlStoredProcedure && obj.Diff.Get(DiffCode.Parameters) &&
                objParent.ObjectClass == SqlObjClass.SqlTableConstraint)
            {
                return true;
            }

            // view referenced by another view
            if (objParent.ObjectClass == SqlObjClass.SqlView &&
                obj.ObjectClass == SqlObjClass.SqlView)
            {
                return true;
            }

            // view that references a table with different columns must be dropped and recreated
            if (objParent.ObjectClass == SqlObjClass.SqlView)
            {
                if (obj.ObjectClass == SqlObjClass.SqlTable &&
                    obj.Diff.Get(DiffCode.Columns) &&
                    objParent.ObjectClass == SqlObjClass.SqlView
                    )
                {
                    return true;
                }
            }


            // schema bound view must be re-created
            if (objParent.ObjectClass == SqlObjClass.SqlView)
            {
                if (objParent.InMaster)
                {
                    Sql2005View sqlViewMaster = objParent.SqlObject1 as Sql2005View;
                    if (sqlViewMaster != null && sqlViewMaster.IsSchemaBound)
                    {
                        return true;
                    }
                }

                if (objParent.InTarget)
                {
                    Sql2005View sqlViewSlave = objParent.SqlObject2 as Sql2005View;
                    if (sqlViewSlave != null && sqlViewSlave.IsSchemaBound)
                    {
                        return true;
                    }
                }
            }

            // if boundary value (same as IBoundaryValue in Partition Function)
            // diferent - parent must be dropped and re-created
            if (obj.ObjectClass == SqlObjClass.SqlRange &&
                objParent.ObjectClass == SqlObjClass.SqlFileGroup &&
                obj.Diff.Get(DiffCode.BoundaryValues)
                )
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Adds obj to listForTest and returns true when obj is not null, sync is allowed, it has
        /// been compared and it is not yet included. It must also either match
        /// IncludeDifferentObjects or exist only in the source.
        /// </summary>
        bool HandleNewDependencies(CatalogObj obj, CatalogObj objParent, ArrayList listForTest)
        {
            if (obj != null)
            {
                if (AllowSync(obj) && obj.Compared && !obj.IncludeInSyncScript)
                {
                    if (IncludeDifferentObjects(obj, objParent) || obj.InSourceOnly)
                    {
                        // With TreatSyncListAsExclude on, the flag is cleared instead of set.
                        obj.CheckedForSynchronize =
                            !currentProject.Options.CommonGeneral.TreatSyncListAsExclude;
                        listForTest.Add(obj);

                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Processes the collected pairs in key order and empties the collection afterwards, so the
        /// same SortedList can be refilled for the next round.
        /// </summary>
        void HandleNewDependencies(
            ArrayList listForTest, SortedList<string, ParentDep> newDependencies)
        {
            if (newDependencies.Count > 0)
            {
                foreach (ParentDep parentDep in newDependencies.Values)
                {
                    if (!HandleNewDependencies(parentDep.Obj, parentDep.Parent, listForTest))
                    {
                        // For a table-to-table pair that was not taken, the roles are swapped and
                        // the parent is tested as the dependent of the object.
                        if (parentDep.Obj.ObjectClass == SqlObjClass.SqlTable &&
                            parentDep.Parent.ObjectClass == SqlObjClass.SqlTable)
                            HandleNewDependencies(parentDep.Parent, parentDep.Obj, listForTest);
                    }
                }

                newDependencies.Clear();
            }
        }

        #endregion Additional members

        #region Helpers

        /// <summary>
        /// Resolves a dependency record to a catalog object, first by its exact collection key and
        /// then by a name search. Returns null when neither finds a match.
        /// </summary>
        CatalogObj GetCatalogObjectFromDependency(Dependency dep)
        {
            CatalogObj rc = null;

            SqlObjClass objClass = DatabaseMetadataCatalog.ItemClassToSqlObjClass(dep.ObjectType);
            if (objClass != SqlObjClass.Unknown)
            {
                // The schema goes into the key only for classes the destination treats as
                // schema-scoped; for other classes it is replaced by an empty string.
                string key =
                    MatchedObjectsCollection.BuildCollectionKey(objClass,
                                                                (currentProject.DestinationDatabase.IsSchemaScoped(
                                                                    objClass))
                                                                    ? dep.SchemaName
                                                                    : "", dep.ObjectName);

                rc = Objects[key] as CatalogObj;
            }

            // This step matches by name only, ignoring class and schema, so the first object in
            // Objects with that name on either side wins. Name1 follows Database1's case rule and
            // Name2 follows Database2's.
            if (rc == null)
            {
                // fallback: find the object by its name in either database
                foreach (CatalogObj o in Objects)
                {
                    if (string.Compare(o.Name1, dep.ObjectName,
                                       CurrentProject.Database1.Catalog.Description.IsCaseInsensitive
                                           ? StringComparison.OrdinalIgnoreCase
                                           : StringComparison.Ordinal) != 0)
                    {
                        if (string.Compare(o.Name2, dep.ObjectName,
                                           CurrentProject.Database2.Catalog.Description.IsCaseInsensitive
                                               ? StringComparison.OrdinalIgnoreCase
                                               : StringComparison.Ordinal) != 0)
                            continue;
                    }

                    rc = o;
                    break;
                }
            }

            return rc;
        }

        /// <summary>
        /// Same lookup as GetCatalogObjectFromDependency, except that the fallback name search
        /// follows the IgnoreCaseInNames option rather than each database's case rule.
        /// </summary>
        CatalogObj GetCatalogObject(SqlObjClass objClass, string owner, string name)
        {
            CatalogObj obj = null;

            if (objClass != SqlObjClass.Unknown)
            {
                string key =
                    MatchedObjectsCollection.BuildCollectionKey(objClass,
                                                                (currentProject.DestinationDatabase.IsSchemaScoped(
                                                                    objClass))
                                                                    ? owner
                                                                    : "", name);

                obj = Objects[key] as CatalogObj;
            }

            if (obj == null)
            {
                foreach (CatalogObj catalogObj in Objects)
                {
                    if (string.Compare(catalogObj.Name1, name,
                                       CurrentProject.Options.IgnoreCaseInNames
                                           ? StringComparison.OrdinalIgnoreCase
                                           : StringComparison.Ordinal) != 0)
                    {
                        if (string.Compare(catalogObj.Name2, name,
                                           CurrentProject.Options.IgnoreCaseInNames
                                               ? StringComparison.OrdinalIgnoreCase
                                               : StringComparison.Ordinal) != 0)
                            continue;
                    }

                    obj = catalogObj;
                    break;
                }
            }

            return obj;
        }

        /// <summary>
        /// Maps each member name of the role to a role object first and to a user object second,
        /// and drops names that match neither. Any exception ends the lookup, and the members found
        /// so far are returned.
        /// </summary>
        CatalogObj[] GetMembers(SqlRole role)
        {
            List<CatalogObject> list = new List<CatalogObject>();

            try
            {
                // The member names are copied into an array before the lookups begin.
                string[] membersNames = new string[role.Members.Keys.Count];
                role.Members.Keys.CopyTo(membersNames, 0);
                foreach (string name in membersNames)
                {
                    string key = MatchedObjectsCollection.BuildCollectionKey(SqlObjClass.SqlRole, "", name);
                    CatalogObject co = Objects[key] as CatalogObject;
                    if (co == null)
                    {
                        key = MatchedObjectsCollection.BuildCollectionKey(SqlObjClass.SqlUser, "", name);
                        co = Objects[key] as CatalogObject;
                    }

                    if (co != null)
                    {
                        list.Add(co);
                    }
                }
            }
            catch
            {
            }

            return list.ToArray();
        }
        #endregion Helpers

        #region Handling dependencies between tables

        /// <summary>
        /// Records destination-side pairs (referenced object, obj) in parents, and uses
        /// processedParentsCommon to stop a pair from being recorded again in later calls. Returns
        /// false when obj references an object that is neither included nor needed, and true
        /// otherwise.
        /// </summary>
        bool FillParents(SortedList<string, ParentDep> parents, SortedList<string, string> processedParentsCommon, CatalogObj obj)
        {
            bool can_still_skip_same_named = true;

            // For a system role, the candidates are its destination members. Only the first
            // qualifying member is recorded, and this branch always returns true.
            if (obj.ObjectClass == SqlObjClass.SqlRole && obj.IsSystemObject)
            {
                SqlRole role_dest = obj.SqlObjectDestination as SqlRole;
                if (role_dest != null)
                {
                    foreach (CatalogObject member in GetMembers(role_dest))
                    {
                        if ((member.IncludeInSyncScript && (!member.Equal || member.DiffNames)) ||
                            member.DependentActions.List.Count > 0)
                        {
                            string dep = $"{obj.CollectionKey}-{member.CollectionKey}";

                            if (!processedParentsCommon.ContainsKey(dep))
                            {
                                if (NeedAddParent(member, obj))
                                {
                                    parents.Add(dep, new ParentDep(member, obj));
                                    processedParentsCommon.Add(dep, dep);
                                    return true;
                                }
                            }
                        }
                    }
                }
            }
            else
            {
                DependencyArray dependencies = CurrentProject.DestinationDatabase.GetObjectDependencies(obj.SqlObjectDestination);
                if (dependencies != null)
                {
                    foreach (Dependency dep in dependencies)
                    {
                        CatalogObject refObj = GetCatalogObjectFromDependency(dep);

                        if (refObj != null)
                        {
                            // A referenced object qualifies when it is included and differs or has
                            // different names, or when it has dependent actions or is marked for
                            // an enforced drop.
                            if ((refObj.IncludeInSyncScript && (!refObj.Equal || refObj.DiffNames)) ||
                                (refObj.DependentActions.List.Count > 0 || refObj.EnforceDrop))
                            {
                                // Pair keys have the form "objKey-refKey", so the same two objects
                                // in the opposite direction get a different key.
                                string dependency = $"{obj.CollectionKey}-{refObj.CollectionKey}";

                                if (!processedParentsCommon.ContainsKey(dependency))
                                {
                                    if (NeedAddParent(refObj, obj))
                                    {
                                        parents.Add(dependency, new ParentDep(refObj, obj));
                                        processedParentsCommon.Add(dependency, dependency);
                                    }
                                }
                            }
                            else
                            {
                                // A referenced object that neither qualifies nor is included means
                                // obj cannot be treated as skippable.
                                if (!refObj.IncludeInSyncScript)
                                {
                                    can_still_skip_same_named = false;
                                }
                            }
                        }
                    }
                }
            }

            return can_still_skip_same_named;
        }

        /// <summary>
        /// Records source-side pairs (referenced object, obj) in newDependencies for
        /// HandleNewDependencies. Tables pass the opening check even when not included, but only to
        /// reach the reversed case below.
        /// </summary>
        void FillNewDependencies(SortedList<string, ParentDep> newDependencies, CatalogObj obj)
        {
            if (!obj.IncludeInSyncScript && obj.ObjectClass != SqlObjClass.SqlTable)
                return;

            // For a system role, each source member is recorded under the member's own collection
            // key, and an existing key is left as it is.
            if (obj.ObjectClass == SqlObjClass.SqlRole && obj.IsSystemObject)
            {
                SqlRole role_src = obj.SqlObjectSource as SqlRole;
                if (role_src != null)
                {
                    foreach (CatalogObject member in GetMembers(role_src))
                    {
                        if (!newDependencies.ContainsKey(member.CollectionKey))
                        {
                            newDependencies.Add(member.CollectionKey, new ParentDep(member, obj));
                        }
                    }
                }
            }
            else
            {
                DependencyArray dependencies = CurrentProject.SourceDatabase.GetObjectDependencies(obj.SqlObjectSource);

                if (dependencies != null)
                {
                    foreach (Dependency dep in dependencies)
                    {
                        // The key is built from the dependency's class, schema (empty when
                        // missing) and name, so one referenced object is recorded once per
                        // collection.
                        string key =
                            BuildDependencyKey1(
                                DatabaseMetadataCatalog.ItemClassToSqlObjClass(dep.ObjectType),
                                !string.IsNullOrEmpty(dep.SchemaName) ? dep.SchemaName : "",
                                dep.ObjectName);

                        if (!newDependencies.ContainsKey(key))
                        {
                            if (NeedAddNewDep(obj, dep))
                            {
                                CatalogObject refObj = GetCatalogObjectFromDependency(dep);
                                if (refObj != null)
                                {
                                    // Only an included obj records the pair; a table that is not
                                    // included adds nothing here.
                                    if (obj.IncludeInSyncScript)
                                    {
                                        newDependencies.Add(key, new ParentDep(refObj, obj));
                                    }
                                }
                            }
                        }
                        else
                        {
                            //check the Order by same dependency but different directions
                            if (dep.ObjectType == ItemClass.ItemDatabase && obj.ObjectClass == SqlObjClass.SqlTable)
                            {
                                string key1 =
                                        BuildDependencyKey1(
                                            obj.ObjectClass,
                                            !string.IsNullOrEmpty(obj.Owner) ? obj.Owner : "",
                                            obj.Name);

                                if (!newDependencies.ContainsKey(key1))
                                {
                                    CatalogObject refObj = GetCatalogObjectFromDependency(dep);

                                    if (refObj != null)
                                    {
                                        if (refObj.IncludeInSyncScript)
                                        {
                                            newDependencies.Add(key1, new ParentDep(obj, refObj));
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        #endregion Handling dependencies between tables        

        #region Check database objects

        /// <summary>
        /// Scripts the schemas needed by included source objects when the source has version 80 or
        /// lower and the destination 90 or higher, or when the destination version is -110 or -120.
        /// Example: source 80 and destination 90 proceed, while source 90 returns false unless the
        /// destination is -110 or -120.
        /// </summary>
        bool CreateSchemasFor80Db(StreamWriter script)
        {
            // Returns false at once when neither version condition holds.
            if (((currentProject.SourceDatabase.DbVersion > 80) || (currentProject.DestinationDatabase.DbVersion < 90)) &&
                !(currentProject.DestinationDatabase.DbVersion == -110 || currentProject.DestinationDatabase.DbVersion == -120))
            {
                return false;
            }

            bool syncScript = false;

            // Collects the distinct non-dbo schemas that own included source objects, and keeps a
            // schema only when the object's schema name equals the schema's own name.
            ArrayList users = new ArrayList(0);
            foreach (CatalogObj obj in this.Objects)
            {
                if (obj.IncludeInSyncScript && obj.InSource)
                {
                    if (obj.SqlObjectSource is ISql2005SchemaScopedObject schemaObj)
                    {
                        Sql2005Schema user = currentProject.SourceDatabase.Catalog.GetObject(SqlObjClass.SqlSchema, schemaObj.SchemaId) as Sql2005Schema;
                        if (user != null && schemaObj.SchemaName == user.Name && user.Name != "dbo")
                        {
                            if (!users.Contains(user))
                            {
                                users.Add(user);
                            }
                        }
                    }
                }
            }

            MatchedObjectsCollection schemaCol = CollectionByType(SqlObjClass.SqlSchema) as MatchedObjectsCollection;
            foreach (Sql2005Schema schema in users)
            {
                bool existsSchema = false;
                // A schema counts as present when a destination schema has the same name, or when
                // a checked source schema has that name. The names are compared case-sensitively.
                foreach (CatalogObject schemaInDest in schemaCol)
                {
                    if (schemaInDest.NameDestination == schema.Name)
                    {
                        existsSchema = true;
                        break;
                    }

                    if (schemaInDest.NameSource == schema.Name && schemaInDest.CheckedForSynchronize)
                    {
                        existsSchema = true;
                        break;
                    }
                }

                if (!existsSchema)
                {
                    // A null script makes this a check only: nothing is written, but the return
                    // value still tells whether any schema would be created.
                    if (script != null)
                    {
                        schema.ScriptCreate(script);
                    }

                    syncScript = true;
                }
            }

            return syncScript;
        }
        
        /// <summary>
        /// Adds the memory-optimized warning at medium priority if any checked source object is a
        /// memory-optimized table or a natively compiled view, procedure, function or trigger. With
        /// IncludeError on, a second warning is added at high priority.
        /// </summary>
        void GenerateWarningsForMemoryOptimizedObjects()
        {
            bool memoryOperators = false;
            foreach (CatalogObject catalogObject in this.currentProject.Catalog.Objects)
            {
                // Objects that are unchecked, absent from the source or without a source object
                // are skipped, and the scan stops at the first match.
                if (!catalogObject.CheckedForSynchronize || !catalogObject.InSource || catalogObject.SqlObjectSource == null) continue;
                if (catalogObject.SqlObjectSource is Sql2014Table memoryOptimizedTable && memoryOptimizedTable.IsMemoryOptimized)
                {
                    memoryOperators = true;
                    break;
                }

                if (catalogObject.SqlObjectSource is Sql2014View sqlView && sqlView.UsesNativeCompilation)
                {
                    memoryOperators = true;
                    break;
                }

                if (catalogObject.SqlObjectSource is Sql2014Procedure sqlProcedure && sqlProcedure.UsesNativeCompilation)
                {
                    memoryOperators = true;
                    break;
                }

                if (catalogObject.SqlObjectSource is Sql2014Function sqlFunction && sqlFunction.UsesNativeCompilation)
                {
                    memoryOperators = true;
                    break;
                }

                if (catalogObject.SqlObjectSource is Sql2014Trigger sqlTrigger && sqlTrigger.UsesNativeCompilation)
                {
                    memoryOperators = true;
                    break;
                }
            }

            if (!memoryOperators) return;
            
            Warning warning = this.currentProject.Warnings.GetWarningByType(WarningType.MemoryOptimizedSyncWarning);
            warning.ObjectName = "Database";
            warning.Priority = WarningPriority.Medium;
            this.currentProject.Warnings.Add(warning);
                
            if (currentProject.Options.IncludeError)
            {
                warning = this.currentProject.Warnings.GetWarningByType(WarningType.MemoryOptimizedTableIsTransaction);
                warning.ObjectName = "Database";
                warning.Priority = WarningPriority.High;
                this.currentProject.Warnings.Add(warning);
            }
        }

        /// <summary>
        /// Adds at most one NotAllObjectTypesLoaded warning: the first class from Database1's
        /// collections that needs loading but is switched off in the Load options adds it and ends
        /// the loop.
        /// </summary>
        void GenerateWarningsForNotLoadedObjects()
        {
            foreach (SqlObjClass classObj in currentProject.Database1.Catalog.CollectionsByObjectClass.Keys)
            {
                if (NeedLoadObjectClass(classObj))
                {
                    if (!currentProject.Options.Load[classObj])
                    {
                        Warning warning = currentProject.Warnings.GetWarningByType(WarningType.NotAllObjectTypesLoaded);
                        warning.ObjectName = "Database";
                        warning.Priority = WarningPriority.Medium;
                        currentProject.Warnings.Add(warning);
                        break;
                    }
                }
            }
        }

        #endregion
    }
}
