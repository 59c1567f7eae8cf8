/*
 * Works out what extra scripting an object needs when an object it refers to changes during
 * synchronization. Each ParentDep pairs such an object (Parent) with the object it refers to
 * (Obj). HandleParents walks these pairs. For the relevant classes it asks
 * GetAppropriateScriptActionForParentDep to queue class-specific actions, such as column alters,
 * rule and default binds, index and column drop/create pairs and schema-binding actions. The
 * boolean result decides whether the generic step still runs; that step either leaves the parent
 * alone or clears its DependentActions, forces drop and create, and adds it to the caller's test
 * list. State is shared through the catalog objects' flags and action lists, the class-level
 * unbindSchemaBindingActions list and the current project's options.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using SelsaRen.Diff.Shared.Engine.Db.CatalogObjects;
using SelsaRen.Common.MsSQL;
using SelsaRen.Common.Scripting;
using SelsaRen.Common.UI;

namespace SelsaRen.Diff.Shared.Engine.Db
{
    public partial class StructureCatalog : IStructureCatalog
    {
        /// <summary>
        /// iterates through child's parents, matches and determine scriptaction for every match
        /// </summary>
        /// <param name="listForTest">listForTest</param>
        private void HandleParents(ArrayList listForTest, SortedList<string, ParentDep> parents, bool IncludeDependentObjects)
        {
            // An empty list is left as it is. A non-empty list is processed entry by entry and
            // then emptied at the end, so each dependency is handled once per call.
            if (parents.Count > 0)
            {

                // Entries come out in the SortedList's key order, which fixes the order in which
                // DependentActions lists and listForTest are filled.
                foreach (ParentDep dep in parents.Values)
                {
                    // Skips a dependency of an object on itself. The entry is ignored only when
                    // class, name and owner all match, so same-named objects of a different class
                    // or owner are still processed.
                    if (dep.Obj.ObjectClass != dep.Parent.ObjectClass || dep.Obj.Name != dep.Parent.Name || dep.Obj.Owner != dep.Parent.Owner)
                    {
                        // Stays false unless an assigned helper call below returns true. True
                        // means GetAppropriateScriptActionForParentDep has already queued what is
                        // needed, and the generic drop/create step after the switch is skipped.
                        bool cancelFlow = false;

                        // Only the assigned calls feed cancelFlow. In the FUNCTION/VIEW and TABLE
                        // cases the result is discarded, so those dependencies always reach the
                        // generic step after their specific actions are queued.
                        switch (dep.Obj.ObjectClass)
                        {
                            #region objclasses
                            case SqlObjClass.SQL_RULE:
                            case SqlObjClass.SQL_DEFAULT:
                                {
                                    // Rules and defaults get class-specific handling only for a
                                    // table or user data type parent that is not scripted and not
                                    // forced to drop, and only when dependent objects are
                                    // included. Otherwise cancelFlow stays false and the generic
                                    // step decides.
                                    if ((dep.Parent.ObjectClass == SqlObjClass.SQL_TABLE || dep.Parent.ObjectClass == SqlObjClass.SQL_DATATYPE) &&
                                        !dep.Parent.IncludeInSyncScript && IncludeDependentObjects &&
                                        !dep.Parent.EnforceDrop)
                                    {
                                        cancelFlow = GetAppropriateScriptActionForParentDep(dep);
                                    }
                                    break;
                                }
                            case SqlObjClass.SQL_FUNCTION:
                            case SqlObjClass.SQL_VIEW:
                                {
                                    // A table parent that uses the function or view is handled
                                    // when the table is not scripted, or is equal with DiffNames
                                    // set, or when the function or view itself is scripted. In
                                    // each case dependent objects must be included and the table
                                    // must not be forced to drop.
                                    if (dep.Parent.ObjectClass == SqlObjClass.SQL_TABLE)
                                    {
                                        if ((!dep.Parent.IncludeInSyncScript ||
                                             (dep.Parent.Equal && dep.Parent.DiffNames) ||
                                             dep.Obj.IncludeInSyncScript) &&
                                            IncludeDependentObjects &&
                                            !dep.Parent.EnforceDrop)
                                        {
                                            GetAppropriateScriptActionForParentDep(dep);
                                        }
                                    }
                                    else if ((dep.Parent.ObjectClass == SqlObjClass.SQL_VIEW || dep.Parent.ObjectClass == SqlObjClass.SQL_FUNCTION) &&
                                             dep.Parent.InDestination && dep.Obj.InDestination)
                                    {
                                        // Between modules, only a parent that is schema-bound in
                                        // the destination gets actions. SQL Server schema binding
                                        // blocks changes to the objects such a module references.
                                        ISql2005ModuleObject tmpModule = dep.Parent.SqlObjectDestination as ISql2005ModuleObject;
                                        if (tmpModule != null && tmpModule.IsSchemaBound)
                                        {
                                            GetAppropriateScriptActionForParentDep(dep);
                                        }
                                    }
                                    break;
                                }
                            case SqlObjClass.SQL_DATATYPE:
                                {
                                    // Tables, functions and procedures using a changed user data
                                    // type are handled unless the parent is already forced to
                                    // drop. A false result (column or function recreate) lets the
                                    // generic step run too.
                                    if ((dep.Parent.ObjectClass == SqlObjClass.SQL_TABLE ||
                                         dep.Parent.ObjectClass == SqlObjClass.SQL_FUNCTION ||
                                         dep.Parent.ObjectClass == SqlObjClass.SQL_STOREDPROCEDURE) &&
                                        !dep.Parent.EnforceDrop)
                                    {
                                        cancelFlow = GetAppropriateScriptActionForParentDep(dep);
                                    }
                                    break;
                                }
                            case SqlObjClass.SQL_TABLE:
                                {
                                    // A table referenced by a schema-bound view or function in the
                                    // destination gets the binding handled. The result is ignored,
                                    // so the table dependency still reaches the generic step.
                                    if ((dep.Parent.ObjectClass == SqlObjClass.SQL_VIEW || dep.Parent.ObjectClass == SqlObjClass.SQL_FUNCTION) &&
                                        dep.Parent.InDestination && dep.Obj.InDestination)
                                    {
                                        ISql2005ModuleObject tmpModule = dep.Parent.SqlObjectDestination as ISql2005ModuleObject;
                                        if (tmpModule != null && tmpModule.IsSchemaBound)
                                        {
                                            GetAppropriateScriptActionForParentDep(dep);
                                        }
                                    }
                                    break;
                                }
                            case SqlObjClass.SQL_XML_SCHEMA:
                                {
                                    // For an XML schema collection the helper always ends in its
                                    // final return true, because Obj and Parent are both set here.
                                    // So the generic step is skipped for these dependencies.
                                    cancelFlow = GetAppropriateScriptActionForParentDep(dep);
                                    break;
                                }
                            #endregion
                        }

                        if (cancelFlow == false)
                        {
                            // From here on the parent is the object whose scripting may change. It
                            // is considered only once it has been compared.
                            CatalogObject scriptedObject = dep.Parent;
                            if(scriptedObject.Compared)
                            {
                                // The parent is skipped when the referenced object has exactly one
                                // difference code and DiffExtendedProperties is set.
                                if (dep.Obj.InBoth && dep.Obj.Different && dep.Obj.Diff.Get().Length == 1 && dep.Obj.DiffExtendedProperties)
                                {
                                    continue;
                                }
                                else if (dep.Obj.InBoth && dep.Obj.Different && dep.Obj.ObjectClass == SqlObjClass.SQL_ASSEMBLY &&
                                         !(dep.Obj.Diff.Get(DiffCode.CLRName) ||
                                             dep.Obj.Diff.Get(DiffCode.ManifestFile) ||
                                             dep.Obj.Diff.Get(DiffCode.Files) ||
                                             dep.Obj.Diff.Get(DiffCode.Members) ||
                                             dep.Obj.Diff.Get(DiffCode.PermissionSet)))
                                {
                                    continue;
                                }

                                // A service depending on a queue is always fully recreated,
                                // regardless of the checks below. Its queued dependent actions are
                                // discarded and both drop and create are forced.
                                if (scriptedObject.ObjectClass == SqlObjClass.SQL_SERVICE && dep.Obj.ObjectClass == SqlObjClass.SQL_QUEUE)
                                {
                                    scriptedObject.DependentActions.List.Clear();
                                    scriptedObject.EnforceDrop = true;
                                    scriptedObject.EnforceCreate = true;
                                }

                                // A service on both sides is recreated when a contract it uses
                                // exists only in the destination, or differs in message types or
                                // owner.
                                if (scriptedObject.InBoth && scriptedObject.ObjectClass == SqlObjClass.SQL_SERVICE &&
                                    (dep.Obj.InDestinationOnly || (dep.Obj.InBoth && (dep.Obj.Diff.Get(DiffCode.MessageTypes) || dep.Obj.Diff.Get(DiffCode.Owner)))) && dep.Obj.ObjectClass == SqlObjClass.SQL_CONTRACT)
                                {
                                    scriptedObject.DependentActions.List.Clear();
                                    scriptedObject.EnforceDrop = true;
                                    scriptedObject.EnforceCreate = true;
                                }

                                // A symmetric key that exists only in the destination is skipped
                                // and never added to listForTest.
                                if (scriptedObject.InDestinationOnly && scriptedObject.ObjectClass == SqlObjClass.SQL_SYMMETRIC_KEY)
                                {
                                    continue;
                                }

                                // The rest of the handling is skipped when the referenced object
                                // is a table whose only difference is FulltextIndex. Example:
                                // Diff.Get() returning just { FulltextIndex } fails all three
                                // tests, so the parent is left alone.
                                if ((dep.Obj.ObjectClass != SqlObjClass.SQL_TABLE) ||
                                    (dep.Obj.Diff.Get().Length != 1) ||
                                    (dep.Obj.Diff.Get()[0] != DiffCode.FulltextIndex))
                                {
                                    // Without IncludeDependentObjects the parent is neither
                                    // flagged nor added to listForTest.
                                    if (IncludeDependentObjects)
                                    {
                                        // The parent is not yet in the sync script, so it is
                                        // pulled in here.
                                        if (!scriptedObject.IncludeInSyncScript)
                                        {
                                            // The flag follows the list mode: the parent is
                                            // checked when the sync list is an include list and
                                            // unchecked when it is treated as an exclude list.
                                            // Either way the parent ends up selected.
                                            scriptedObject.CheckedForSynchronize = !currentProject.Options.CommonGeneral.TreatSyncListAsExclude;

                                            //Drop trigger when both table and single trigger are being dropped below, because
                                            //this will already be handled later
                                            if (dep.Obj.ObjectClass == SqlObjClass.SQL_TABLE &&
                                                dep.Parent.ObjectClass == SqlObjClass.SQL_TRIGGER)
                                            {
                                                continue;
                                            }

                                            // A trigger on both sides that refers to a view
                                            // existing only in the destination is dropped and
                                            // recreated.
                                            if (scriptedObject.InBoth &&
                                                scriptedObject.ObjectClass == SqlObjClass.SQL_TRIGGER &&
                                                dep.Obj.ObjectClass == SqlObjClass.SQL_VIEW &&
                                                dep.Obj.InDestinationOnly)
                                            {
                                                scriptedObject.DependentActions.List.Clear();
                                                scriptedObject.EnforceDrop = true;
                                                scriptedObject.EnforceCreate = true;
                                            }

                                            // An equal parent has no changes of its own, so it is
                                            // recreated only because of the referenced object,
                                            // with the exceptions below.
                                            if (scriptedObject.InBoth &&
                                                scriptedObject.Equal)
                                            {
                                                // Exception: a table whose only difference is
                                                // Columns under a table parent, or a message type
                                                // whose only difference is Validation. Such a parent
                                                // is skipped and is not added to listForTest.
                                                if ((dep.Obj.ObjectClass == SqlObjClass.SQL_TABLE &&
                                                     scriptedObject.ObjectClass == SqlObjClass.SQL_TABLE &&
                                                     dep.Obj.Diff.Get().Length == 1 &&
                                                     dep.Obj.Diff.Get()[0] == DiffCode.Columns) ||
                                                    (dep.Obj.ObjectClass == SqlObjClass.SQL_MESSAGE_TYPE &&
                                                     dep.Obj.Diff.Get().Length == 1 &&
                                                     dep.Obj.Diff.Get()[0] == DiffCode.Validation))
                                                {
                                                    continue;
                                                }
                                                // Schemas are not recreated because of users. Since
                                                // InBoth is already true here, a table is never
                                                // recreated because of another table. All other
                                                // equal parents lose their queued actions and get
                                                // forced drop and create.
                                                if (!(scriptedObject.ObjectClass == SqlObjClass.SQL_SCHEMA &&
                                                      dep.Obj.ObjectClass == SqlObjClass.SQL_USER) &&
                                                    (!scriptedObject.InBoth ||
                                                     scriptedObject.ObjectClass != SqlObjClass.SQL_TABLE ||
                                                     dep.Obj.ObjectClass != SqlObjClass.SQL_TABLE))
                                                {
                                                    scriptedObject.DependentActions.List.Clear();
                                                    scriptedObject.EnforceDrop = true;
                                                    scriptedObject.EnforceCreate = true;
                                                }
                                            }
                                        }
                                        else
                                        {
                                            // The parent is already scripted. It is skipped (and
                                            // not added to listForTest) when it is a table
                                            // depending on a table, or on a function, procedure or
                                            // view not forced to drop. It is also skipped when
                                            // CheckDifferencesInNameOwner is on and a procedure,
                                            // function, view or trigger depends on an equal table
                                            // whose two names differ by ordinal comparison, e.g.
                                            // "Orders" and "orders".
                                            if (scriptedObject.InBoth &&
                                                scriptedObject.ObjectClass == SqlObjClass.SQL_TABLE &&
                                                dep.Obj.ObjectClass == SqlObjClass.SQL_TABLE
                                                ||
                                                scriptedObject.InBoth &&
                                                scriptedObject.ObjectClass == SqlObjClass.SQL_TABLE &&
                                                    ((dep.Obj.ObjectClass == SqlObjClass.SQL_FUNCTION ||
                                                      dep.Obj.ObjectClass == SqlObjClass.SQL_STOREDPROCEDURE ||
                                                      dep.Obj.ObjectClass == SqlObjClass.SQL_VIEW) &&
                                                     (!dep.Obj.EnforceDrop)) ||
                                                currentProject.Options.CheckDifferencesInNameOwner &&
                                                scriptedObject.InBoth &&
                                                ((scriptedObject.ObjectClass == SqlObjClass.SQL_STOREDPROCEDURE ||
                                                  scriptedObject.ObjectClass == SqlObjClass.SQL_FUNCTION ||
                                                  scriptedObject.ObjectClass == SqlObjClass.SQL_VIEW ||
                                                  scriptedObject.ObjectClass == SqlObjClass.SQL_TRIGGER) &&
                                                 (dep.Obj.ObjectClass == SqlObjClass.SQL_TABLE &&
                                                  dep.Obj.Equal &&
                                                  String.Compare(dep.Obj.SqlObject1.Name, dep.Obj.SqlObject2.Name,
                                                                 StringComparison.Ordinal) != 0)
                                                )
                                                )
                                            {
                                                continue;
                                            }
                                            // Other scripted parents are recreated, except a
                                            // schema depending on a user and a table depending on
                                            // an XML schema collection. Those keep their current
                                            // actions but are still added to listForTest.
                                            if (!(scriptedObject.ObjectClass == SqlObjClass.SQL_SCHEMA &&
                                                  dep.Obj.ObjectClass == SqlObjClass.SQL_USER))
                                            {
                                                if (!(scriptedObject.ObjectClass == SqlObjClass.SQL_TABLE &&
                                                    dep.Obj.ObjectClass == SqlObjClass.SQL_XML_SCHEMA))
                                                {
                                                    scriptedObject.DependentActions.List.Clear();
                                                    scriptedObject.EnforceDrop = true;
                                                    scriptedObject.EnforceCreate = true;
                                                }
                                            }
                                        }
                                        // Each parent reaching this point is added at most once by
                                        // Contains, so a parent reached through several
                                        // dependencies is listed once.
                                        if (!listForTest.Contains(scriptedObject))
                                        {
                                            listForTest.Add(scriptedObject);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                // Clearing consumes the dependencies, so a repeated call with the same list finds
                // it empty and does nothing.
                parents.Clear();
            }
        }

        /// <summary>
        /// Queues the class-specific actions for one dependency and tells HandleParents whether its
        /// generic step is still needed: true means skip it, false means run it. The checks run in
        /// a fixed order: table parents, schema-bound modules, function and procedure parameters,
        /// data type bindings, then XML schemas. Several checks can add actions for the same
        /// dependency before the final return true.
        /// </summary>
        private bool GetAppropriateScriptActionForParentDep(ParentDep dep)
        {
            // A missing dependency yields false, so an assigning caller falls through to its
            // generic step.
            if (dep == null) return false;
            // A missing side yields false for the same reason.
            if (dep.Obj == null || dep.Parent == null) return false;
            //drops and recreates indexes when modify table or view column, because
            //you will get an error when trying to alter the column.
            CatalogTable ctlg = dep.Parent as CatalogTable;
            // Table-specific actions work against the destination table. tmpTable stays null when
            // the table is not in the destination, and then only the XML schema branch, which does
            // not use it, can queue anything.
            if (ctlg != null)
            {
                SqlTable tmpTable = ctlg.InDestination ? ctlg.TableDestination : null;

                switch (dep.Obj.ObjectClass)
                {
                    case SqlObjClass.SQL_DATATYPE:
                        // Each destination column whose UserTypeId equals the data type's Id is
                        // examined, in column order.
                        if (dep.Obj.InDestination)
                        {
                            SqlDataType tmpDataType = dep.Obj.SqlObjectDestination as SqlDataType;
                            if (tmpTable != null && tmpDataType != null && !dep.Parent.EnforceDrop)
                            {
                                foreach (SqlColumn col in tmpTable.Columns)
                                {
                                    if (col.UserTypeId == tmpDataType.Id)
                                    {
                                        // A column with an empty TypeStatement makes the whole
                                        // table drop and, if it has a source definition, recreate.
                                        // This clears all queued actions, including Alters for
                                        // earlier columns, and returns false. Example: columns A
                                        // (type statement set) and B (empty) both use type 5; A
                                        // queues an Alter, then B clears it and forces the
                                        // recreate.
                                        if (col.TypeStatement.Length == 0)
                                        {
                                            dep.Parent.CheckedForSynchronize = !currentProject.Options.CommonGeneral.TreatSyncListAsExclude;
                                            dep.Parent.EnforceDrop = true;
                                            if (dep.Parent.InSource && dep.Parent.SqlObjectSource != null)
                                                dep.Parent.EnforceCreate = true;
                                            dep.Parent.DependentActions.List.Clear();
                                            return false;
                                        }
                                        else
                                        {
                                            // Otherwise the column is altered, with one Alter
                                            // action per matching column.
                                            dep.Parent.DependentActions.AddScriptAction(new ScriptAction(dep.Parent, tmpTable, col, ScriptActionType.Alter));
                                        }
                                    }
                                }
                            }
                        }
                        break;
                    case SqlObjClass.SQL_RULE:
                        // Queues a Bind for every rule bound on the destination table whose name
                        // and owner match the destination rule.
                        SqlRule tmpRule = dep.Obj.InDestination ? dep.Obj.SqlObjectDestination as SqlRule : null;

                        if (tmpTable != null && tmpRule != null)
                        {
                            foreach (SqlBoundRule boundRule in tmpTable.BoundRules)
                            {
                                if (boundRule.Name == tmpRule.Name && boundRule.OwnerName == tmpRule.Owner)
                                {
                                    dep.Parent.DependentActions.AddScriptAction(new ScriptAction(dep.Parent,
                                                                                                    tmpTable,
                                                                                                    boundRule,
                                                                                                    ScriptActionType.Bind));
                                }
                            }
                        }
                        break;
                    case SqlObjClass.SQL_DEFAULT:
                        // Queues a Bind for every bound default on the destination table whose
                        // name and owner match the destination default.
                        SqlDefault tmpDefault = dep.Obj.InDestination ? dep.Obj.SqlObjectDestination as SqlDefault : null;

                        if (tmpTable != null && tmpDefault != null)
                        {
                            foreach (SqlBoundDefault boundDefault in tmpTable.BoundDefaults)
                            {
                                if (boundDefault.Name == tmpDefault.Name && boundDefault.OwnerName == tmpDefault.Owner)
                                {
                                    dep.Parent.DependentActions.AddScriptAction(new ScriptAction(dep.Parent,
                                                                                                    tmpTable,
                                                                                                    boundDefault,
                                                                                                    ScriptActionType.Bind));
                                }
                            }
                        }
                        break;
                    case SqlObjClass.SQL_FUNCTION:
                        // Handles a function used by computed columns, default constraints and
                        // check constraints of the destination table.
                        SqlFunction tmpFunction = dep.Obj.InDestination ? dep.Obj.SqlObjectDestination as SqlFunction : null;
                        if (tmpTable != null && tmpFunction != null)
                        {
                            // Holds the names of indexes already handled, so an index covering
                            // several affected computed columns is dropped and recreated once.
                            // Example: C1 and C2 are both in IX_A; C1 queues IX_A's drop and
                            // create, then C2 finds IX_A listed and adds nothing.
                            List<string> passedIndexes = new List<string>();

                            foreach (SqlColumn col in tmpTable.Columns)
                            {
                                if (col.IsComputed && DatabaseMetadataCatalog.ContainsFunctionCall(tmpFunction, col.ComputedText))
                                {
                                    // When the table needs a full recreate and the function's body
                                    // differs and is scripted, the function itself is forced to
                                    // drop (and to create if it exists in source) instead of the
                                    // column being patched.
                                    if (ctlg.NeedFullRecreate &&
                                        dep.Obj.IncludeInSyncScript && dep.Obj.Different &&
                                        dep.Obj.Diff.Get(DiffCode.Body)
                                       )
                                    {
                                        dep.Obj.EnforceDrop = true;
                                        if (dep.Obj.InSource && dep.Obj.SqlObjectSource != null)
                                            dep.Obj.EnforceCreate = true;
                                    }
                                    else
                                    {
                                        // Otherwise each index containing the column is dropped
                                        // from the destination table, then recreated from the
                                        // source table definition when the table exists in source.
                                        foreach (SqlIndex tmpIndex in tmpTable.Indexes)
                                        {
                                            if (tmpIndex.Columns.Contains(col.Name) && !passedIndexes.Contains(tmpIndex.Name))
                                            {
                                                dep.Parent.DependentActions.AddScriptAction(new ScriptAction(dep.Parent, tmpTable, tmpIndex, ScriptActionType.Drop));
                                                if (dep.Parent.InSource && dep.Parent.SqlObjectSource != null)
                                                {
                                                    dep.Parent.DependentActions.AddScriptAction(new ScriptAction(dep.Parent,
                                                                                                                    dep.Parent.SqlObjectSource,
                                                                                                                    tmpIndex,
                                                                                                                    ScriptActionType.Create, true));
                                                }
                                                passedIndexes.Add(tmpIndex.Name);
                                            }
                                        }

                                        // The computed column drop and recreate go on the
                                        // function's own DependentActions list. The index actions
                                        // above go on the table's list.
                                        dep.Obj.DependentActions.AddScriptAction(new ScriptAction(dep.Parent,
                                                                                                    tmpTable,
                                                                                                    col,
                                                                                                    ScriptActionType.Drop));
                                        if (dep.Parent.InSource && dep.Parent.SqlObjectSource != null)
                                        {
                                            dep.Obj.DependentActions.AddScriptAction(new ScriptAction(dep.Parent,
                                                                                                        dep.Parent.SqlObjectSource,
                                                                                                        col,
                                                                                                        ScriptActionType.Create, true));
                                        }
                                    }
                                }
                            }
                            // MatchMembers runs before the MatchedDefaults and MatchedChecks
                            // lookups below, which pair destination constraints with their source
                            // counterparts.
                            ctlg.MatchMembers();

                            // Default constraints calling the function go on the shared
                            // unbindSchemaBindingActions list instead of the table's list. Each is
                            // dropped from the destination and recreated from its matched source
                            // constraint when one exists in source.
                            foreach (SqlDefaultConstraint col in tmpTable.Defaults)
                            {
                                if (DatabaseMetadataCatalog.ContainsFunctionCall(tmpFunction, col.Body))
                                {
                                    unbindSchemaBindingActions.AddScriptAction(new ScriptAction(dep.Parent, tmpTable, col, ScriptActionType.Drop));
                                    if (ctlg.InSource)
                                    {
                                        MatchedTablesSubobjects MatchedDefaultConstraints = CatalogTable.GetMatchedSubObjectBySqlSubObject(col, ctlg.MatchedDefaults, false);
                                        if (MatchedDefaultConstraints != null && MatchedDefaultConstraints.InSource)
                                            unbindSchemaBindingActions.AddScriptAction(new ScriptAction(dep.Parent, ctlg.SqlObjectSource, MatchedDefaultConstraints.SubObjSource, ScriptActionType.Create, true));
                                    }
                                }
                            }
                            // Check constraints calling the function are handled the same way,
                            // using MatchedChecks.
                            foreach (SqlCheckConstraint col in tmpTable.Checks)
                            {
                                if (DatabaseMetadataCatalog.ContainsFunctionCall(tmpFunction, col.Body))
                                {
                                    unbindSchemaBindingActions.AddScriptAction(new ScriptAction(dep.Parent, tmpTable, col, ScriptActionType.Drop));
                                    if (ctlg.InSource)
                                    {
                                        MatchedTablesSubobjects MatchedCheckConstraints = CatalogTable.GetMatchedSubObjectBySqlSubObject(col, ctlg.MatchedChecks, false);
                                        if (MatchedCheckConstraints != null && MatchedCheckConstraints.InSource)
                                            unbindSchemaBindingActions.AddScriptAction(new ScriptAction(dep.Parent, ctlg.SqlObjectSource, MatchedCheckConstraints.SubObjSource, ScriptActionType.Create, true));
                                    }
                                }
                            }
                        }
                        break;
                    case SqlObjClass.SQL_XML_SCHEMA:
                        {
                            // A differing XML schema collection used by a table on both sides
                            // queues a Bind with no sub-object on the schema collection's own
                            // DependentActions list.
                            if (dep.Obj.Different && dep.Parent.InBoth)
                            {
                                dep.Obj.DependentActions.AddScriptAction(new ScriptAction(dep.Parent, dep.Parent.SqlObjectDestination, null, ScriptActionType.Bind));
                            }
                            break;
                        }
                }
            }

            #region unschemabind filter
            // A function or view parent referencing a table, function or view is handled here.
            // When both sides are in the destination, a Bind-type action for the parent's
            // destination module goes on unbindSchemaBindingActions.
            if (dep.Parent.ObjectClass == SqlObjClass.SQL_FUNCTION || dep.Parent.ObjectClass == SqlObjClass.SQL_VIEW)
            {
                if (dep.Obj.ObjectClass == SqlObjClass.SQL_TABLE ||
                    dep.Obj.ObjectClass == SqlObjClass.SQL_FUNCTION ||
                    dep.Obj.ObjectClass == SqlObjClass.SQL_VIEW)
                {
                    if (dep.Parent.InDestination && dep.Obj.InDestination)
                    {
                        // A parent that exists only in the destination and is itself scripted is
                        // left out.
                        if (!(dep.Parent.InDestinationOnly && dep.Parent.IncludeInSyncScript))
                        {
                            // Only a referenced object that differs, is forced to drop, or has
                            // DiffNames set triggers the action. An equal, untouched one leaves
                            // the binding alone.
                            if (!dep.Obj.Equal ||
                                dep.Obj.EnforceDrop ||
                                dep.Obj.DiffNames)
                            {
                                ISql2005ModuleObject tmpModule = dep.Parent.SqlObjectDestination as ISql2005ModuleObject;
                                if (tmpModule != null && tmpModule.IsSchemaBound)
                                {
                                    unbindSchemaBindingActions.AddScriptAction(new ScriptAction(dep.Parent, dep.Parent.SqlObjectDestination, null, ScriptActionType.Bind));
                                }
                            }
                        }
                    }
                }
            }
            #endregion

            #region scalar function user datatype filter
            // A function parent in the destination that uses the changed user data type in a
            // parameter or its return value is dropped, and recreated when it exists in source.
            if (dep.Parent.ObjectClass == SqlObjClass.SQL_FUNCTION &&
                dep.Parent.InDestination)
            {
                SelsaRen.Common.Scripting.SqlFunction tmpFunction = dep.Parent.SqlObjectDestination as SelsaRen.Common.Scripting.SqlFunction;
                if (tmpFunction != null)
                {
                    switch (dep.Obj.ObjectClass)
                    {
                        case SqlObjClass.SQL_DATATYPE:
                            {
                                SqlDataType tmpSqlDataType = dep.Obj.InDestination ? dep.Obj.SqlObjectDestination as SqlDataType : null;
                                if (tmpSqlDataType != null)
                                {
                                    bool eventHaveFound = false;
                                    // The scan stops at the first parameter with a matching
                                    // UserTypeId. The return parameter is checked only if no
                                    // parameter matched.
                                    foreach (SelsaRen.Common.Scripting.SqlParameter tmpParam in tmpFunction.Parameters)
                                    {
                                        if (tmpParam.UserTypeId == tmpSqlDataType.Id)
                                        {
                                            eventHaveFound = true;
                                            break;
                                        }
                                    }
                                    if (eventHaveFound == false && tmpFunction.ReturnParameter != null)
                                    {
                                        if (tmpFunction.ReturnParameter.UserTypeId == tmpSqlDataType.Id)
                                        {
                                            eventHaveFound = true;
                                        }
                                    }
                                    if (eventHaveFound == true)
                                    {
                                        dep.Parent.DependentActions.AddScriptAction(new ScriptAction(dep.Parent, tmpFunction, null, ScriptActionType.Drop));
                                        if (dep.Parent.InSource && dep.Parent.SqlObjectSource != null)
                                        {
                                            dep.Parent.DependentActions.AddScriptAction(new ScriptAction(dep.Parent, dep.Parent.SqlObjectSource, null, ScriptActionType.Create, false));
                                        }
                                        // Returning false lets HandleParents run its generic step
                                        // as well, and skips the checks that follow.
                                        return false;
                                    }
                                }
                                break;
                            }
                    }

                }
            }
            #endregion

            #region stored procedure user datatype filter
            // Procedures get the same drop and recreate for a matching parameter. There is no
            // return parameter and no early return, so processing goes on and ends in true.
            if (dep.Parent.ObjectClass == SqlObjClass.SQL_STOREDPROCEDURE &&
                dep.Parent.InDestination)
            {
                SelsaRen.Common.Scripting.SqlProcedure tmpProcedure = dep.Parent.SqlObjectDestination as SelsaRen.Common.Scripting.SqlProcedure;
                if (tmpProcedure != null)
                {
                    switch (dep.Obj.ObjectClass)
                    {
                        case SqlObjClass.SQL_DATATYPE:
                            {
                                SqlDataType tmpSqlDataType = dep.Obj.InDestination ? dep.Obj.SqlObjectDestination as SqlDataType : null;
                                if (tmpSqlDataType != null)
                                {
                                    bool eventHaveFound = false;
                                    foreach (SelsaRen.Common.Scripting.SqlParameter tmpParam in tmpProcedure.Parameters)
                                    {
                                        if (tmpParam.UserTypeId == tmpSqlDataType.Id)
                                        {
                                            eventHaveFound = true;
                                            break;
                                        }
                                    }
                                    if (eventHaveFound == true)
                                    {
                                        dep.Parent.DependentActions.AddScriptAction(new ScriptAction(dep.Parent, tmpProcedure, null, ScriptActionType.Drop));
                                        if (dep.Parent.InSource && dep.Parent.SqlObjectSource != null)
                                        {
                                            dep.Parent.DependentActions.AddScriptAction(new ScriptAction(dep.Parent, dep.Parent.SqlObjectSource, null, ScriptActionType.Create, false));
                                        }
                                    }
                                }
                                break;
                            }
                    }
                }
            }
            #endregion

            #region unbind rule and default filter
            // A user data type parent is handled when its bound default or rule matches the
            // destination default or rule by name and owner.
            if (dep.Parent.ObjectClass == SqlObjClass.SQL_DATATYPE && dep.Parent.InDestination)
            {
                SqlDataType tmpDataType = dep.Parent.SqlObjectDestination as SqlDataType;

                switch (dep.Obj.ObjectClass)
                {
                    case SqlObjClass.SQL_DEFAULT:
                        {
                            SqlDefault tmpDefault = dep.Obj.InDestination ? dep.Obj.SqlObjectDestination as SqlDefault : null;
                            if (tmpDataType != null && tmpDefault != null)
                            {
                                SqlBoundDefault tmpBoundDefault = tmpDataType.BoundDefault;
                                if (tmpBoundDefault != null &&
                                    tmpBoundDefault.Name == tmpDefault.Name &&
                                    tmpBoundDefault.OwnerName == tmpDefault.Owner)
                                {
                                    dep.Parent.DependentActions.AddScriptAction(new ScriptAction(dep.Parent,
                                                                                                    tmpDataType,
                                                                                                    tmpBoundDefault,
                                                                                                    ScriptActionType.Bind));
                                    // Queuing a Bind with true tells HandleParents to skip the
                                    // generic recreate.
                                    return true;
                                }
                            }
                            break;
                        }
                    case SqlObjClass.SQL_RULE:
                        {
                            SqlRule tmpRule = dep.Obj.InDestination ? dep.Obj.SqlObjectDestination as SqlRule : null;
                            if (tmpDataType != null && tmpRule != null)
                            {
                                SqlBoundRule tmpBoundRule = tmpDataType.BoundRule;
                                if (tmpBoundRule != null &&
                                    tmpBoundRule.Name == tmpRule.Name &&
                                    tmpBoundRule.OwnerName == tmpRule.Owner)
                                {
                                    dep.Parent.DependentActions.AddScriptAction(new ScriptAction(dep.Parent,
                                                                                                    tmpDataType,
                                                                                                    tmpBoundRule,
                                                                                                    ScriptActionType.Bind));
                                    // The rule branch works the same way as the default branch,
                                    // returning true after its Bind.
                                    return true;
                                }
                            }
                            break;
                        }
                    default:
                        break;
                }
            }
            #endregion

            // A non-table object depending on an XML schema collection gets a drop and a create
            // queued on its own list, both built from its destination definition.
            if (dep.Obj.ObjectClass == SqlObjClass.SQL_XML_SCHEMA &&
                dep.Parent.ObjectClass != SqlObjClass.SQL_TABLE)
            {
                dep.Parent.DependentActions.AddScriptAction(new ScriptAction(dep.Parent, dep.Parent.SqlObjectDestination, null, ScriptActionType.Drop));
                dep.Parent.DependentActions.AddScriptAction(new ScriptAction(dep.Parent, dep.Parent.SqlObjectDestination, null, ScriptActionType.Create));
            }
            // Reaching the end means the specific handling is taken as enough, so HandleParents
            // skips its generic step wherever it assigned the result.
            return true;
        }
    }
}
