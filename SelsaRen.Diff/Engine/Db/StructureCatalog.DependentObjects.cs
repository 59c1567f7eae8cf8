/*
 * Works out which further catalog objects must join a sync script because of database
 * dependencies. FillParents reads the destination database's dependency records for an object and
 * queues ParentDep pairs (the resolved dependency as Obj, the examined object as Parent) in a
 * sorted list. HandleParents then works through that list, may force the parent to be dropped and
 * recreated, and adds it to listForTest. FillNewDependencies and HandleNewDependencies do the same
 * from the source database's dependencies. Both handlers clear their list when they finish, so the
 * lists can be refilled for the next pass. SaveDependentObjectsChecks and
 * RestoreDependentObjectsChecks keep a snapshot of the CheckedForSynchronize marks, keyed by
 * collection key.
 */
using System;
using System.ComponentModel;
using System.Collections;
using System.Collections.Generic;
using SelsaRen.Common.Scripting;
using SelsaRen.Diff.Engine.Db.CatalogObjects;
using SelsaRen.Diff.Engine.Db.CatalogObjects.ParserWrappers;
using SelsaRen.Diff.Engine.Script;
using SelsaRen.Common.Dependency;

namespace SelsaRen.Diff.Engine.Db
{
    public partial class StructureCatalog : IStructureCatalog
    {
        #region Properties

        /// <summary>
        /// Database objects that are checked for comparison
        /// </summary>
        public CatalogObject[] ObjectsCheckedForSync { get { return objectsCheckedForSync; } }

        /// <summary>
        /// Database objects which depend upon other objects, if any.
        /// </summary>
        public CatalogObject[] DependentObjects { get { return dependentObjects; } }

        /// <summary>
        /// All objects that checked for comparison and dependent objects
        /// </summary>
        public CatalogObject[] AllObjectsForSync { get { return allObjectsForSync; } }
        #endregion

        #region Methods

        /// <summary>
        /// Two stages run for each queued pair. First, class-specific rules may pass the pair to
        /// GetAppropriateScriptActionForParentDep. Only the RULE/DEFAULT, TYPE and INDEX cases
        /// store its result in parentProcessed; the FUNCTION, VIEW and TABLE cases ignore it.
        /// Whenever parentProcessed is still false, the general rules run next. They may clear the
        /// parent's dependent actions, set EnforceDrop and EnforceCreate, mark the parent checked
        /// and add it to listForTest.
        /// </summary>
        private void HandleParents(ArrayList listForTest,
            SortedList<string, ParentDep> parents,
            bool IncludeDependentObjects)
        {
            // An empty list skips all work, including the Clear at the end.
            if (parents.Count > 0)
            {
                foreach (ParentDep dep in parents.Values)
                {
                    // A pair whose Obj and Parent match on class, name and owner refers to one
                    // object, so it needs no handling.
                    if (dep.Obj.ObjectClass != dep.Parent.ObjectClass ||
                        dep.Obj.Name != dep.Parent.Name || dep.Obj.Owner != dep.Parent.Owner)
                    {
                        bool parentProcessed = false;
                        switch (dep.Obj.ObjectClass)
                        {
                            case SqlObjClass.FUNCTION:
                            case SqlObjClass.VIEW:
                                if (dep.Parent.ObjectClass == SqlObjClass.TABLE)
                                {
                                    // With IncludeDependentObjects on, a table parent triggers a
                                    // lookup in three cases. The table is not in the script, or
                                    // the table is equal but has name differences, or the function
                                    // or view itself is in the script. The lookup is skipped if a
                                    // drop is already enforced on the table.
                                    if (IncludeDependentObjects && (!dep.Parent.IncludeInSyncScript ||
                                        (dep.Parent.Equal && dep.Parent.DiffNames) || dep.Obj.IncludeInSyncScript))
                                    {
                                        if (dep.Parent.EnforceDrop == false)
                                        {
                                            GetAppropriateScriptActionForParentDep(dep);
                                        }
                                    }
                                }
                                else if (dep.Parent.ObjectClass == SqlObjClass.VIEW || dep.Parent.ObjectClass == SqlObjClass.FUNCTION)
                                {
                                    // Between modules, only a schema-bound destination parent
                                    // counts, and only when both objects exist in the destination.
                                    // The cast is guarded by the preceding is-check.
                                    if (dep.Parent.InDestination && dep.Obj.InDestination && dep.Parent.SqlObjectDestination is ISql2005ModuleObject && ((ISql2005ModuleObject)dep.Parent.SqlObjectDestination).IsSchemaBound)
                                    {
                                        GetAppropriateScriptActionForParentDep(dep);
                                    }
                                }
                                break;
                            case SqlObjClass.TABLE:
                                if (dep.Parent.ObjectClass == SqlObjClass.VIEW || dep.Parent.ObjectClass == SqlObjClass.FUNCTION)
                                {
                                    // A schema-bound view or function on top of a table ties the
                                    // two together in the destination, so the pair is passed on
                                    // under the same existence checks.
                                    if (dep.Parent.InDestination && dep.Obj.InDestination && dep.Parent.SqlObjectDestination is ISql2005ModuleObject && ((ISql2005ModuleObject)dep.Parent.SqlObjectDestination).IsSchemaBound)
                                    {
                                        GetAppropriateScriptActionForParentDep(dep);
                                    }
                                }
                                break;
                            case SqlObjClass.RULE:
                            case SqlObjClass.DEFAULT:
                                if (dep.Parent.ObjectClass == SqlObjClass.TABLE || dep.Parent.ObjectClass == SqlObjClass.TYPE)
                                {
                                    // A rule or default on a table or type is handled here only
                                    // when the parent is outside the script, dependent objects are
                                    // included, and no drop is enforced yet.
                                    if (!dep.Parent.IncludeInSyncScript && IncludeDependentObjects && dep.Parent.EnforceDrop == false)
                                    {
                                        parentProcessed = GetAppropriateScriptActionForParentDep(dep);
                                    }
                                }
                                break;
                            case SqlObjClass.TYPE:
                                if (dep.Parent.ObjectClass == SqlObjClass.TABLE ||
                                    dep.Parent.ObjectClass == SqlObjClass.FUNCTION ||
                                    dep.Parent.ObjectClass == SqlObjClass.PROCEDURE)
                                {
                                    // A TYPE used by a table, function or procedure is handled
                                    // regardless of IncludeDependentObjects, unless the parent
                                    // already has a drop enforced.
                                    if (dep.Parent.EnforceDrop == false)
                                    {
                                        parentProcessed = GetAppropriateScriptActionForParentDep(dep);
                                    }
                                }
                                break;
                            case SqlObjClass.INDEX:
                                // Every INDEX pair is passed on, and the call's result alone
                                // decides whether the general rules below also run.
                                parentProcessed = GetAppropriateScriptActionForParentDep(dep);
                                break;
                        }
                        // General rules apply to every pair not marked as processed, including
                        // pairs whose class had no case above.
                        if (parentProcessed == false)
                        {
                            CatalogObject parent = dep.Parent;
                            // Parents that were never compared are left alone.
                            if (parent.Compared)
                            {
                                // Two kinds of Obj are skipped. The first differs only in extended
                                // properties, with exactly one diff code and
                                // DiffExtendedProperties set. The second is an assembly present on
                                // both sides that differs in nothing among CLR name, manifest
                                // file, files, members or permission set.
                                if (!(dep.Obj.InBoth && dep.Obj.Different && dep.Obj.Diff.Get().Length == 1 &&
                                      dep.Obj.DiffExtendedProperties) &&
                                    !(dep.Obj.InBoth && dep.Obj.Different &&
                                      dep.Obj.ObjectClass == SqlObjClass.ASSEMBLY &&
                                      !(dep.Obj.Diff.Get(DiffCode.CLRName) || dep.Obj.Diff.Get(DiffCode.ManifestFile) ||
                                        dep.Obj.Diff.Get(DiffCode.Files) || dep.Obj.Diff.Get(DiffCode.Members) ||
                                        dep.Obj.Diff.Get(DiffCode.PermissionSet))))
                                {
                                    // A service that depends on a queue is always rebuilt.
                                    // Clearing DependentActions before setting both enforce flags
                                    // discards any queued per-object actions in favour of a full
                                    // drop and create.
                                    if (parent.ObjectClass == SqlObjClass.SERVICE &&
                                        dep.Obj.ObjectClass == SqlObjClass.QUEUE)
                                    {
                                        parent.DependentActions.List.Clear();
                                        parent.EnforceDrop = true;
                                        parent.EnforceCreate = true;
                                    }
                                    if (parent.InBoth && parent.ObjectClass == SqlObjClass.SERVICE)
                                    {
                                        // A contract forces its service to be rebuilt when it
                                        // exists only in the destination, or when it exists on
                                        // both sides and differs in message types or owner.
                                        if (dep.Obj.InDestinationOnly || (dep.Obj.InBoth &&
                                                                          (dep.Obj.Diff.Get(DiffCode.MessageTypes) ||
                                                                           dep.Obj.Diff.Get(DiffCode.Owner))))
                                        {
                                            if (dep.Obj.ObjectClass == SqlObjClass.CONTRACT)
                                            {
                                                parent.DependentActions.List.Clear();
                                                parent.EnforceDrop = true;
                                                parent.EnforceCreate = true;
                                            }
                                        }
                                    }
                                    // Application roles that exist only in the destination are
                                    // never pulled in through this path.
                                    if (!(parent.InDestinationOnly && parent.ObjectClass == SqlObjClass.APPLICATION_ROLE))
                                    {
                                        // A table whose only difference is its full-text index
                                        // does not pull in the parent.
                                        if (!(dep.Obj.ObjectClass == SqlObjClass.TABLE && dep.Obj.Diff.Get().Length == 1 &&
                                              dep.Obj.Diff.Get()[0] == DiffCode.FulltextIndex))
                                        {
                                            if (IncludeDependentObjects)
                                            {
                                                // The parent is not in the script yet. The value
                                                // stored in its check mark is inverted when the sync
                                                // list is treated as an exclude list.
                                                if (!parent.IncludeInSyncScript)
                                                {
                                                    parent.CheckedForSynchronize =
                                                        !currentProject.Options.CommonGeneral.TreatSyncListAsExclude;
                                                    if (dep.Obj.ObjectClass == SqlObjClass.TABLE &&
                                                        dep.Parent.ObjectClass == SqlObjClass.TRIGGER)
                                                    {
                                                        // This continue comes after the check mark is set,
                                                        // so a trigger depending on a table is marked but
                                                        // never added to listForTest.
                                                        continue;
                                                    }
                                                    // A trigger on both sides whose view exists only in
                                                    // the destination is rebuilt.
                                                    if (parent.InBoth && parent.ObjectClass == SqlObjClass.TRIGGER &&
                                                        dep.Obj.ObjectClass == SqlObjClass.VIEW && dep.Obj.InDestinationOnly)
                                                    {
                                                        parent.DependentActions.List.Clear();
                                                        parent.EnforceDrop = true;
                                                        parent.EnforceCreate = true;
                                                    }
                                                    // A parent that is equal on both sides is rebuilt,
                                                    // with some exceptions. Two cases are skipped
                                                    // entirely: a table pair where Obj differs only in
                                                    // columns, and a message type that differs only in
                                                    // validation. A schema/user pair or a table/table
                                                    // pair is added to the list but not rebuilt.
                                                    if (parent.InBoth && parent.Equal)
                                                    {
                                                        if ((dep.Obj.ObjectClass == SqlObjClass.TABLE &&
                                                            parent.ObjectClass == SqlObjClass.TABLE &&
                                                            dep.Obj.Diff.Get().Length == 1 &&
                                                            dep.Obj.Diff.Get()[0] == DiffCode.Columns) ||
                                                            (dep.Obj.ObjectClass == SqlObjClass.MESSAGE_TYPE &&
                                                            dep.Obj.Diff.Get().Length == 1 &&
                                                            dep.Obj.Diff.Get()[0] == DiffCode.Validation))
                                                        {
                                                            continue;
                                                        }
                                                        if (!(parent.ObjectClass == SqlObjClass.SCHEMA &&
                                                              dep.Obj.ObjectClass == SqlObjClass.USER) &&
                                                            !(parent.InBoth && parent.ObjectClass == SqlObjClass.TABLE &&
                                                              dep.Obj.ObjectClass == SqlObjClass.TABLE))
                                                        {
                                                            parent.DependentActions.List.Clear();
                                                            parent.EnforceDrop = true;
                                                            parent.EnforceCreate = true;
                                                        }
                                                    }
                                                }
                                                else
                                                {
                                                    // The parent is already in the script. Three cases
                                                    // skip it, without a rebuild and without being
                                                    // added. First, a table parent on both sides with a
                                                    // table Obj. Second, a table parent with a view,
                                                    // function or procedure Obj that has no enforced
                                                    // drop. Third, with name/owner checking on, a module
                                                    // or trigger parent that depends on an equal table
                                                    // whose two names differ under ordinal comparison.
                                                    if ((parent.InBoth && parent.ObjectClass == SqlObjClass.TABLE &&
                                                        dep.Obj.ObjectClass == SqlObjClass.TABLE) ||
                                                        (parent.InBoth && parent.ObjectClass == SqlObjClass.TABLE &&
                                                            (dep.Obj.ObjectClass == SqlObjClass.VIEW ||
                                                             dep.Obj.ObjectClass == SqlObjClass.FUNCTION ||
                                                             dep.Obj.ObjectClass == SqlObjClass.PROCEDURE) &&
                                                             dep.Obj.EnforceDrop == false) ||
                                                        (CurrentProject.Options.CheckDifferencesInNameOwner && parent.InBoth &&
                                                            (parent.ObjectClass == SqlObjClass.PROCEDURE ||
                                                             parent.ObjectClass == SqlObjClass.FUNCTION ||
                                                             parent.ObjectClass == SqlObjClass.VIEW ||
                                                             parent.ObjectClass == SqlObjClass.TRIGGER) &&
                                                            (dep.Obj.ObjectClass == SqlObjClass.TABLE &&
                                                            dep.Obj.Equal &&
                                                            string.Compare(dep.Obj.SqlObject1.Name, dep.Obj.SqlObject2.Name, StringComparison.Ordinal) != 0)))
                                                    {
                                                        continue;
                                                    }
                                                    // Otherwise the parent is rebuilt, except for a
                                                    // schema that depends on a user or a table that
                                                    // depends on an index.
                                                    if (!(parent.ObjectClass == SqlObjClass.SCHEMA &&
                                                          dep.Obj.ObjectClass == SqlObjClass.USER) &&
                                                        !(parent.ObjectClass == SqlObjClass.TABLE &&
                                                          dep.Obj.ObjectClass == SqlObjClass.INDEX))
                                                    {
                                                        parent.DependentActions.List.Clear();
                                                        parent.EnforceDrop = true;
                                                        parent.EnforceCreate = true;
                                                    }
                                                }
                                                // Several pairs can share one parent, so the
                                                // Contains check keeps the parent from appearing
                                                // more than once.
                                                if (!listForTest.Contains(parent))
                                                {
                                                    listForTest.Add(parent);
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                // Clearing consumes the list, so a later FillParents pass starts from only the new
                // pairs.
                parents.Clear();
            }
        }

        /// <summary>
        /// Decides whether a dependency is pulled into the script. The checks are ordered, and the
        /// first match returns true. A function under a table qualifies even when it is equal.
        /// Every later rule requires obj.Different.
        /// </summary>
        private static bool IncludeDifferentObjects(CatalogObject obj, CatalogObject objParent)
        {
            if (obj.ObjectClass == SqlObjClass.FUNCTION && objParent.ObjectClass == SqlObjClass.TABLE) { return true; }
            if (!obj.Different) { return false; }
            // Because of the grouping, a ReturnType difference qualifies an object of any class. A
            // Parameters difference qualifies only functions.
            if ((obj.ObjectClass == SqlObjClass.FUNCTION && obj.Diff.Get(DiffCode.Parameters)) || obj.Diff.Get(DiffCode.ReturnType)) { return true; }
            if (obj.ObjectClass == SqlObjClass.STATISTICS && objParent.ObjectClass == SqlObjClass.TABLE) { return true; }
            if (obj.ObjectClass == SqlObjClass.QUEUE && objParent.ObjectClass == SqlObjClass.SERVICE) { return true; }
            if (obj.ObjectClass == SqlObjClass.ASSEMBLY) { return true; }
            if (obj.ObjectClass == SqlObjClass.TYPE && obj.Diff.Get(DiffCode.BaseType)) { return true; }
            // When a procedure, function or trigger body differs, two changes qualify: a table
            // whose columns changed, or a view whose body changed.
            if (objParent.ObjectClass == SqlObjClass.PROCEDURE || objParent.ObjectClass == SqlObjClass.FUNCTION || objParent.ObjectClass == SqlObjClass.TRIGGER)
            {
                if (objParent.Diff.Get(DiffCode.Body))
                {
                    if ((obj.ObjectClass == SqlObjClass.TABLE && obj.Diff.Get(DiffCode.Columns)) || (obj.ObjectClass == SqlObjClass.VIEW && obj.Diff.Get(DiffCode.Body)))
                    {
                        return true;
                    }
                }
            }
            if (obj.ObjectClass == SqlObjClass.TABLE && obj.Diff.Get(DiffCode.Columns) && objParent.ObjectClass == SqlObjClass.TABLE)
            {
                return true;
            }
            if (obj.ObjectClass == SqlObjClass.PROCEDURE && obj.Diff.Get(DiffCode.Parameters) && objParent.ObjectClass == SqlObjClass.QUEUE)
            {
                return true;
            }
            // A view under a view qualifies whenever the dependency differs at all, whatever its
            // diff codes.
            if (objParent.ObjectClass == SqlObjClass.VIEW && obj.ObjectClass == SqlObjClass.VIEW)
            {
                return true;
            }
            if (obj.ObjectClass == SqlObjClass.TABLE && obj.Diff.Get(DiffCode.Columns) && objParent.ObjectClass == SqlObjClass.VIEW)
            {
                return true;
            }
            // A view parent that is schema-bound on either side qualifies the dependency. The
            // as-cast yields null for other object types, so those fall through.
            if (objParent.ObjectClass == SqlObjClass.VIEW)
            {
                if (objParent.InMaster)
                {
                    Sql2005View sqlObjView = objParent.SqlObject1 as Sql2005View;
                    if (sqlObjView != null && sqlObjView.IsSchemaBound) { return true; }
                }
                if (objParent.InTarget)
                {
                    Sql2005View sqlObjView = objParent.SqlObject2 as Sql2005View;
                    if (sqlObjView != null && sqlObjView.IsSchemaBound) { return true; }
                }
            }
            // A partition function qualifies under a partition scheme only when its boundary
            // values differ.
            if (obj.ObjectClass == SqlObjClass.PARTITION_FUNCTION && objParent.ObjectClass == SqlObjClass.PARTITION_SCHEME && obj.Diff.Get(DiffCode.BoundaryValues))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Adds obj to listForTest and checks it when all of these hold: it exists, AllowSync
        /// accepts it, it was compared, and it is not yet in the script. It must also either pass
        /// IncludeDifferentObjects or exist only in the source. The method returns whether obj was
        /// added.
        /// </summary>
        private bool HandleNewDependencies(CatalogObject obj, CatalogObject objParent, ArrayList listForTest)
        {
            if (obj != null && this.AllowSync(obj) && obj.Compared && false == obj.IncludeInSyncScript)
            {
                if (IncludeDifferentObjects(obj, objParent) || obj.InSourceOnly)
                {
                    obj.CheckedForSynchronize = !currentProject.Options.CommonGeneral.TreatSyncListAsExclude;
                    listForTest.Add(obj);
                    return true;
                }
            }
            return false;
        }

        private void HandleNewDependencies(ArrayList listForTest, SortedList<string, ParentDep> newDependencies)
        {
            if (newDependencies.Count > 0)
            {
                foreach (ParentDep dep in newDependencies.Values)
                {
                    // For a table/table pair that fails the forward test, the test is tried again
                    // with the roles swapped. The parent table is then judged against the
                    // dependent table.
                    if (HandleNewDependencies(dep.Obj, dep.Parent, listForTest) == false && dep.Obj.ObjectClass == SqlObjClass.TABLE && dep.Parent.ObjectClass == SqlObjClass.TABLE)
                    {
                        HandleNewDependencies(dep.Parent, dep.Obj, listForTest);
                    }
                }
                // Clearing consumes the queued dependencies for this pass.
                newDependencies.Clear();
            }
        }

        /// <summary>
        /// Resolves a dependency record to a catalog object. It first looks up the exact collection
        /// key, using the schema only when the destination treats that class as schema-scoped.
        /// Unknown classes (NONE) skip the key lookup.
        /// </summary>
        private CatalogObject GetCatalogObjectFromDependency(Dependency dep)
        {
            CatalogObject result = null;
            SqlObjClass objClass = DatabaseMetadataCatalog.ItemClassToSqlObjClass(dep.ObjectType);
            if (objClass != SqlObjClass.NONE)
            {
                string name = MatchedObjectsCollection.BuildCollectionKey(objClass, currentProject.DestinationDatabase.IsSchemaScoped(objClass) ? dep.SchemaName : "", dep.ObjectName);
                result = Objects[name] as CatalogObject;
            }
            if (result == null)
            {
                // The fallback ignores class and schema and returns the first object in Objects
                // whose source or destination name matches. Each side uses its own database's case
                // sensitivity, so two objects sharing a name resolve to whichever is enumerated
                // first.
                foreach (CatalogObject obj in Objects)
                {
                    if ((string.Compare(obj.Name1, dep.ObjectName, currentProject.Database1.Catalog.Description.IsCaseInsensitive ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal) == 0 || string.Compare(obj.Name2, dep.ObjectName, currentProject.Database2.Catalog.Description.IsCaseInsensitive ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal) == 0))
                    {
                        result = obj;
                        break;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Has the same two-step lookup as GetCatalogObjectFromDependency. Here the name fallback's
        /// case sensitivity comes from the IgnoreCaseInNames option instead of each database's
        /// catalog.
        /// </summary>
        private CatalogObject GetCatalogObject(SqlObjClass objClass, string owner, string name)
        {
            CatalogObject result = null;
            if (objClass != SqlObjClass.NONE)
            {
                string collectionKey = MatchedObjectsCollection.BuildCollectionKey(objClass, currentProject.DestinationDatabase.IsSchemaScoped(objClass) ? owner : "", name);
                result = Objects[collectionKey] as CatalogObject;
            }
            if (result == null)
            {
                foreach (CatalogObject obj in Objects)
                {
                    if ((string.Compare(obj.Name1, name, currentProject.Options.IgnoreCaseInNames ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal) == 0 || string.Compare(obj.Name2, name, currentProject.Options.IgnoreCaseInNames ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal) == 0))
                    {
                        result = obj;
                        break;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Maps the role's member names to catalog objects. It tries a role key first, then a user
        /// key, both without schema. Names matching neither are dropped.
        /// </summary>
        private CatalogObject[] GetMembers(SqlRole role)
        {
            List<CatalogObject> res = new List<CatalogObject>();
            try
            {
                foreach (string memberName in role.Members.Keys)
                {
                    string buildKey = MatchedObjectsCollection.BuildCollectionKey(SqlObjClass.ROLE, "", memberName);
                    CatalogObject obj = Objects[buildKey] as CatalogObject;
                    if (obj == null)
                    {
                        buildKey = MatchedObjectsCollection.BuildCollectionKey(SqlObjClass.USER, "", memberName);
                        obj = Objects[buildKey] as CatalogObject;
                    }
                    if (obj != null)
                    {
                        res.Add(obj);
                    }
                }
            }
            catch { }
            return res.ToArray();
        }

        /// <summary>
        /// Queues ParentDep pairs for obj and returns whether all resolved dependencies were
        /// acceptable. A resolved dependency that is outside the script and does not qualify sets
        /// the result to false. Pair keys take the form "objKey-depKey", and processedParentsCommon
        /// blocks a pair that an earlier call has already queued.
        /// </summary>
        private bool FillParents(SortedList<string, ParentDep> parents,
            SortedList<string, string> processedParentsCommon, CatalogObject obj)
        {
            bool includeAll = true;
            // A system role is expanded through its destination members instead of dependency
            // records. The first qualifying member is queued and the method returns true at once,
            // so at most one member pair is added per call.
            if (obj.ObjectClass == SqlObjClass.ROLE && obj.IsSystemObject)
            {
                SqlRole role = obj.SqlObjectDestination as SqlRole;
                if (role != null)
                {
                    foreach (CatalogObject member in GetMembers(role))
                    {
                        // A member qualifies when it is in the script and is either different or
                        // differs in names, or when it already has dependent actions.
                        if (((member.IncludeInSyncScript && (!member.Equal || member.DiffNames)) || member.DependentActions.List.Count > 0))
                        {
                            string parDepKey = string.Format("{0}-{1}", obj.CollectionKey, member.CollectionKey);
                            if (processedParentsCommon.ContainsKey(parDepKey) == false && NeedAddParent(member, obj))
                            {
                                parents.Add(parDepKey, new ParentDep(member, obj));
                                processedParentsCommon.Add(parDepKey, parDepKey);
                                return true;
                            }
                        }
                    }
                }
            }
            else
            {
                // Non-role objects use the destination database's dependency records for obj's
                // destination object.
                DependencyArray dependencyArray = currentProject.DestinationDatabase.GetObjectDependencies(obj.SqlObjectDestination);
                if (dependencyArray != null)
                {
                    foreach (Dependency dependency in dependencyArray)
                    {
                        CatalogObject dependsObj = GetCatalogObjectFromDependency(dependency);
                        if (dependsObj != null)
                        {
                            // The same qualification as for role members, except that an enforced
                            // drop also counts.
                            if ((dependsObj.IncludeInSyncScript && (!dependsObj.Equal || dependsObj.DiffNames)) || dependsObj.DependentActions.List.Count > 0 ||
                                dependsObj.EnforceDrop)
                            {
                                string parDepKey = string.Format("{0}-{1}", obj.CollectionKey, dependsObj.CollectionKey);
                                if (processedParentsCommon.ContainsKey(parDepKey) == false && NeedAddParent(dependsObj, obj))
                                {
                                    parents.Add(parDepKey, new ParentDep(dependsObj, obj));
                                    processedParentsCommon.Add(parDepKey, parDepKey);
                                }
                            }
                            else if (!dependsObj.IncludeInSyncScript)
                            {
                                // A resolved dependency that is neither qualifying nor in the
                                // script means obj cannot be fully covered. Dependencies that fail
                                // to resolve do not affect the result.
                                includeAll = false;
                            }
                        }
                    }
                }
            }
            return includeAll;
        }

        /// <summary>
        /// Queues dependencies found in the source database, keyed by BuildDependencyKey1 or by the
        /// member's collection key. An object not in the script is skipped unless it is a table.
        /// </summary>
        private void FillNewDependencies(SortedList<string, ParentDep> newDependencies, CatalogObject obj)
        {
            if (!obj.IncludeInSyncScript && obj.ObjectClass != SqlObjClass.TABLE)
            {
                return;
            }
            if (obj.ObjectClass == SqlObjClass.ROLE && obj.IsSystemObject)
            {
                // A system role in the source queues every resolvable member without checking its
                // state. If the source object is not an SqlRole, nothing is queued.
                SqlRole role = obj.SqlObjectSource as SqlRole;
                if (role != null)
                {
                    foreach (CatalogObject member in GetMembers(role))
                    {
                        if (!newDependencies.ContainsKey(member.CollectionKey))
                        {
                            newDependencies.Add(member.CollectionKey, new ParentDep(member, obj));
                        }
                    }
                    return;
                }
            }
            else
            {
                // Dependencies come from the source side here, unlike FillParents, which reads the
                // destination.
                DependencyArray dependencyArray = currentProject.SourceDatabase.GetObjectDependencies(obj.SqlObjectSource);
                if (dependencyArray != null)
                {
                    foreach (Dependency dep in dependencyArray)
                    {
                        // An empty or null schema name becomes "", so keys for schemaless and
                        // missing schemas are the same.
                        string dependencyKey = this.BuildDependencyKey1(DatabaseMetadataCatalog.ItemClassToSqlObjClass(dep.ObjectType), !string.IsNullOrEmpty(dep.SchemaName) ? dep.SchemaName : "", dep.ObjectName);
                        if (newDependencies.ContainsKey(dependencyKey) == false)
                        {
                            if (NeedAddNewDep(obj, dep))
                            {
                                CatalogObject dependsObj = GetCatalogObjectFromDependency(dep);
                                // Only an object that is itself in the script queues forward
                                // pairs. Tables that passed the early check without being in the
                                // script can add pairs only through the branch below.
                                if (dependsObj != null && obj.IncludeInSyncScript)
                                {
                                    newDependencies.Add(dependencyKey, new ParentDep(dependsObj, obj));
                                }
                            }
                        }
                        else if (dep.ObjectType == ItemClass.TABLE && obj.ObjectClass == SqlObjClass.TABLE)
                        {
                            // The key was already queued by another object. For a table-to-table
                            // dependency the pair is queued in reverse under obj's own key, with
                            // obj as Obj and the dependency as Parent. This happens only when that
                            // key is free and the dependency table is in the script.
                            string key = this.BuildDependencyKey1(obj.ObjectClass, !string.IsNullOrEmpty(obj.Owner) ? obj.Owner : "", obj.Name);
                            if (!newDependencies.ContainsKey(key))
                            {
                                CatalogObject dependsObj = GetCatalogObjectFromDependency(dep);
                                if (dependsObj != null && dependsObj.IncludeInSyncScript)
                                {
                                    newDependencies.Add(key, new ParentDep(obj, dependsObj));
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Clears the earlier snapshot before recording each object's check mark, so keys of
        /// objects no longer in Objects do not linger.
        /// </summary>
        internal void SaveDependentObjectsChecks()
        {
            dependentObjectsChecks.Clear();
            foreach (CatalogObject obj in Objects)
            {
                dependentObjectsChecks.Add(obj.CollectionKey, obj.CheckedForSynchronize);
            }
        }

        /// <summary>
        /// Only objects present at the last save get their marks back. Objects added since then
        /// keep their current value.
        /// </summary>
        internal void RestoreDependentObjectsChecks()
        {
            foreach (CatalogObject obj in Objects)
            {
                if (dependentObjectsChecks.ContainsKey(obj.CollectionKey))
                {
                    obj.CheckedForSynchronize = (bool)dependentObjectsChecks[obj.CollectionKey];
                }
            }
        }

        #endregion
    }
}
