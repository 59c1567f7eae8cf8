/*
 * Works out which catalog objects go into a synchronization script and in what order, and builds
 * the script text that removes and restores schema binding around that sync.
 * InvestigateOrderAndDependencies takes the objects already marked for the script and, when
 * needed, parses both databases to find the objects they depend on. It takes the difference
 * between the lists from before and after that step as the dependent objects, sorts all three
 * lists with CompareByOrder and stores them in arrays. ProcessUnbindingObjects reads the actions
 * queued in unbindSchemaBindingActions, which the investigation clears first. It feeds the Bound
 * ones to UnbindSchemaBindingObject, which writes ALTER text into ordered before and after script
 * lists. The other helpers script missing schemas for older targets and add project warnings.
 */
using SelsaRen.Diff;
using SelsaRen.Diff.Custom;
using SelsaRen.Diff.Engine;
using SelsaRen.Diff.Engine.Comments;
using SelsaRen.Diff.Engine.Db.CatalogObjects;
using SelsaRen.Common.Scripting;
using SelsaRen.Common.Shared;
using SelsaRen.Common.Dependency;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Windows.Forms;
using System.Linq;
using SelsaRen.Common.Extensibility;
using SelsaRen.Common.SourceControl.Interfaces;
using System.Globalization;
using ProgressStage = SelsaRen.Diff.Engine.ProgressStage;
using SelsaRen.Common.Db;


using AppLog = SelsaRen.Common.Logging.AppLog;
using SelsaRen.Common;

namespace SelsaRen.Diff.Engine.Db
{
    /// <summary>
    /// Catalog object that holds collections of database matched objects.
    /// </summary>
    public partial class StructureCatalog: IStructureCatalog, ICatalog, IMatchedObjectsCollection, ICollection, IEnumerable, IDisposable
    {
        #region Public methods (1)

        /// <summary>
        /// A method which inited dependent objects
        /// </summary>
        /// <returns></returns>
        public bool InvestigateOrderAndDependencies()
        {
            // When the investigation is already current, nothing is parsed again. The check state
            // is pushed again and, if dependent objects are included, every dependent object found
            // by the last full run is marked checked. The method then returns true.
            if (!needInvestigateOrderAndDependencies) 
            {
                if (currentProject.Options.IncludeDependentObjects)
                {
                    // A state that was pushed earlier is popped before the current checks are
                    // pushed, the same pairing the full path uses below.
                    if (HasPushed)
                        PopChecked();

                    PushChecked();
                      //Dependent objects are all objects that should be synchronized whether
                      //user has choosen it or not.
                    foreach (var dependObject in DependentObjects)
                        dependObject.CheckedForSynchronize = true;
                }
                return true;
            }

            currentProject.StageStart(ProgressStage.Parsing, -1);
            bool result = true;
            try
            {
                // Queued unbind actions from an earlier run are dropped here so the investigation
                // below fills the list from scratch for ProcessUnbindingObjects.
                unbindSchemaBindingActions.List.Clear();

                if (HasPushed)
                    PopChecked();

                PushChecked();
                // The ManageOwners option is saved here and written back at the end of a
                // successful run, so the parsing and investigation steps in between can't leave a
                // changed value behind.
                Boolean isManageOwners = currentProject.Options.ManageOwners;

                int tablesCheckedForSynchronizeCount = 0;
                int totalCheckedForSynchronizeCount = 0;
                // This is the baseline: objects in the sync script before dependency
                // investigation. Later it is compared by reference with the list taken afterwards.
                List<CatalogObject> orderedObjectsCheckedForSynchronize = new List<CatalogObject>();

                //tables that need to be dropped and created needed to be find because they should be sorted in that case
                foreach (CatalogObject obj in objects)
                {
                    // Both enforce flags are reset on every object so that flags from a previous
                    // investigation don't carry into this one.
                    obj.EnforceCreate = false;
                    obj.EnforceDrop = false;
                    if (obj.IncludeInSyncScript)
                    {
                        orderedObjectsCheckedForSynchronize.Add(obj);
                        totalCheckedForSynchronizeCount++;
                    }

                    // Only non-subobjects are counted, meaning anything other than constraints,
                    // indexes, triggers, defaults, statistics and schemas. With
                    // IgnoreInvalidObjects set, columns are skipped from the count, but they were
                    // already added to the baseline list above.
                    if (obj.IncludeInSyncScript)
                    {
                        if ((obj.ObjectClass == SqlObjClass.Column) && (CurrentProject.Options.IgnoreInvalidObjects))                        
                            continue;
                        if ((obj.ObjectClass != SqlObjClass.Constraint) &&
                            (obj.ObjectClass != SqlObjClass.Index) &&
                            (obj.ObjectClass != SqlObjClass.Trigger) &&
                            (obj.ObjectClass != SqlObjClass.Default) &&
                            (obj.ObjectClass != SqlObjClass.Statistic) &&
                            (obj.ObjectClass != SqlObjClass.Schema))
                        {
                            tablesCheckedForSynchronizeCount++;
                        }
                    }
                }

                // In GUI mode the current checks are saved before the investigation and restored
                // after the dependent list has been computed.
                if (CoreProject.IsGuiMode)
                    SaveDependentObjectsChecks();

                // Parsing runs only when more than one non-subobject is included, or when either
                // option asks for it. For example, with one table included and both options off,
                // no parsing happens and sorting uses the objects' existing order values.
                if (tablesCheckedForSynchronizeCount > 1 ||
                    currentProject.Options.IncludeDependentObjects ||
                    currentProject.Options.ManageOwners)
                {
                    if (CoreProject.IsGuiMode)
                    {
                        // The progress range runs from 0 to the number of checked objects plus
                        // one.
                        currentProject.InitTotalProgress(string.Format(Properties.strings.ParsingDependenciesIn, currentProject.Database1.DatabaseInfo.DatabaseName), 0, Objects.CountCheckedForSynchronize + 1);
                        currentProject.UpdateProgress(string.Format(CultureInfo.CurrentCulture, Properties.strings.ParsingDependenciesIn, currentProject.Database1.DatabaseInfo.DatasourceDisplayName));
                    }
                    else if (!m_isRollback)
                    {
                        // In console mode, and not during a rollback, a banner names the first
                        // source as server.database for live databases or by its display name
                        // otherwise. The second title and closing rule are printed before
                        // Database2 is parsed.
                        currentProject.WriteLine("-------------------------------------------------------------------------------");
                        currentProject.WriteLine("Parsing dependencies in:");
                        string title = 
                            currentProject.Database1.DatabaseInfo.DiffSourceType == DiffDataSourceType.Database ?
                                currentProject.Database1.DatabaseInfo.ServerName + "." + currentProject.Database1.DatabaseInfo.DatabaseName :
                                currentProject.Database1.DatabaseInfo.DatasourceDisplayName;
                        currentProject.WriteLine(string.Format("\t{0}", title));
                    }
                    // Database1 is parsed and ordered before Database2, and both are done before
                    // InvestigateDependencies runs across them.
                    currentProject.Database1.ParseAndOrderDatabase();
                    if (CoreProject.IsGuiMode)
                    {
                        currentProject.InitTotalProgress(string.Format(Properties.strings.ParsingDependenciesIn, currentProject.Database2.DatabaseInfo.DatabaseName), 0, Objects.CountCheckedForSynchronize + 1);
                        currentProject.UpdateProgress(
                            string.Format(
                                CultureInfo.CurrentCulture,
                                Properties.strings.ParsingDependenciesIn,
                                currentProject.Database2.DatabaseInfo.DatasourceDisplayName));
                    }
                    else if (!m_isRollback)
                    {
                        string title =
                            currentProject.Database2.DatabaseInfo.DiffSourceType == DiffDataSourceType.Database ?
                                currentProject.Database2.DatabaseInfo.ServerName + "." + currentProject.Database2.DatabaseInfo.DatabaseName :
                                currentProject.Database2.DatabaseInfo.DatasourceDisplayName;
                        currentProject.WriteLine(string.Format("\t{0}", title));
                        currentProject.WriteLine("-------------------------------------------------------------------------------");
                    }
                    currentProject.Database2.ParseAndOrderDatabase();

                    AppLog.Info(Properties.strings.SearchingAndCheckingDependentObjects);

                    currentProject.UpdateProgress(Properties.strings.InvestigationDependencies);
                    InvestigateDependencies();
                    AppLog.Info(Properties.strings.DependentObjectsChecked);
                }
                currentProject.UpdateProgress(Properties.strings.SortingDependencies);
                List<CatalogObject> orderedAllObjectForSynchronize = new List<CatalogObject>();                
                totalCheckedForSynchronizeCount = 0;

                // A second pass after the investigation picks up every object now in the script,
                // including the ones the investigation pulled in.
                foreach (CatalogObject obj in Objects)
                {
                    if (obj.IncludeInSyncScript)
                    {
                        orderedAllObjectForSynchronize.Add(obj);
                        totalCheckedForSynchronizeCount++;
                    }                    
                }

                // Dependent objects are the ones in the new list that are not in the baseline,
                // found by a nested reference search. For example, a baseline of 3 and a new list
                // of 5 gives a count of 2, and those two objects end up in dependedObject. When
                // the count is zero or less, the list stays empty.
                int countDependentObjects = orderedAllObjectForSynchronize.Count - orderedObjectsCheckedForSynchronize.Count;
                List<CatalogObject> dependedObject = new List<CatalogObject>();
                if (countDependentObjects > 0)
                {
                    totalCheckedForSynchronizeCount = 0;
                    foreach (CatalogObject obj in orderedAllObjectForSynchronize)
                    {
                        bool exist = false;
                        foreach (CatalogObject objToSync in orderedObjectsCheckedForSynchronize)
                        {
                            if (obj == objToSync)
                            {
                                exist = true;
                                break;
                            }
                        }
                        if (!exist)
                        {
                            dependedObject.Add(obj);
                            totalCheckedForSynchronizeCount++;
                        }
                    }
                }
                // Restoring here puts back the user's own checks after the dependent list was
                // taken from the investigated state.
                if (CoreProject.IsGuiMode)
                    RestoreDependentObjectsChecks();

                // All three lists are sorted with the same comparer, so the baseline, full and
                // dependent arrays share one relative order. The three fields are then replaced
                // with new arrays.
                SortCatalogObjectsArray(ref orderedObjectsCheckedForSynchronize);
                SortCatalogObjectsArray(ref orderedAllObjectForSynchronize);
                SortCatalogObjectsArray(ref dependedObject);
                objectsCheckedForSync = new CatalogObject[orderedObjectsCheckedForSynchronize.Count];
                orderedObjectsCheckedForSynchronize.CopyTo(objectsCheckedForSync);
                allObjectsForSync = new CatalogObject[orderedAllObjectForSynchronize.Count];
                orderedAllObjectForSynchronize.CopyTo(allObjectsForSync);
                dependentObjects = new CatalogObject[dependedObject.Count];
                dependedObject.CopyTo(dependentObjects);

                currentProject.Options.ManageOwners = isManageOwners;
                // Clearing the flag sends the next call down the quick path at the top. A
                // cancelled run leaves the flag set, so the full investigation runs again.
                NeedInvestigateOrderAndDependencies = false;
            }
            catch (ECancelException ex)
            {
                // Cancellation is passed to the project handler, and the method reports false
                // instead of rethrowing.
                CurrentProject.HandleCancel(ex);
                result = false;
            }
            return result;
        }
    
        #endregion Public methods

        #region Private methods (5)

        /// <summary>
        /// Null sorts before any object. An object found only in the destination is ordered by its
        /// DropOrder, and any other object by its CreateOrder, in ascending order. For example, x
        /// in destination only with DropOrder 5 and y with CreateOrder 3 gives 1, so y comes first.
        /// Comparing explicitly avoids casting a long difference to int.
        /// </summary>
        private static int CompareByOrder(CatalogObject x, CatalogObject y)
        {
            if (x == null)
            {
                if (y == null)
                    return 0;
                return -1;
            }

            if (y == null)
                return 1;

            long xOrder = x.InDestinationOnly ? x.DropOrder : x.CreateOrder;
            long yOrder = y.InDestinationOnly ? y.DropOrder : y.CreateOrder;

            if (xOrder != yOrder)
            {
                if (xOrder <= yOrder)
                    return -1;
                else
                    return 1;
            }

            return 0;
        }

        /// <summary>
        /// List.Sort is unstable, so objects with equal order values may come out in any relative
        /// order.
        /// </summary>
        private static void SortCatalogObjectsArray(ref List<CatalogObject> array)
        {
            array.Sort(CompareByOrder);
        }

        /// <summary>
        /// The collection fetched is the table collection. Each non-system table in the sync script
        /// is asked to check its triggers for update.
        /// </summary>
        private void CheckDependentTriggers()
        {
            IMatchedObjectsCollection triggers = CollectionByType(SqlObjClass.Table);
            foreach (CatalogTable table in triggers)
                if (table.IncludeInSyncScript && !table.IsSystemObject)
                    table.CheckTriggersForUpdate();
        }

        /// <summary>
        /// Creates schemas that are created at Sql Server2005 in SQL Server 2000 if there are some objects included in sync.
        /// Schema scope objects included in sync are:
        /// - a schema that is new to destination database
        /// - all functions, procedures, tables, types, views
        /// </summary>
        /// <param name="script">Stream in which output will be written.</param>
        private bool CreateSchemasFor80Db(StreamWriter script)
        {
            // This proceeds only when the source version is 80 or lower and the destination
            // version is 90 or higher, or when the destination version is -110 or -120. For
            // example, source 80 with destination 90 proceeds, and source 90 with destination 100
            // returns false.
            if (currentProject.SourceDatabase.DbVersion > 80 ||
                currentProject.DestinationDatabase.DbVersion < 90)
            {
                if (currentProject.DestinationDatabase.DbVersion != -110 &&
                    currentProject.DestinationDatabase.DbVersion != -120)
                {
                    return false;
                }
            }

            bool result = false;
            ArrayList schemasToCreate = new ArrayList(0);
            // This collects the distinct source schemas of included source objects that are
            // schema-scoped. A schema found by SchemaId counts only if its name equals the
            // object's SchemaName and is not "dbo".
            foreach (CatalogObject item in Objects)
            {
                if (item.IncludeInSyncScript && item.InSource)
                {
                    ISql2005SchemaScopedObject scopedObj = item.SqlObjectSource as ISql2005SchemaScopedObject;
                    if (scopedObj != null)
                    {
                        Sql2005Schema schema = currentProject.SourceDatabase.Catalog.GetObject(SqlObjClass.Sql2005Schema, scopedObj.SchemaId) as Sql2005Schema;
                        if (schema != null && schema.Name == scopedObj.SchemaName &&
                            schema.Name != "dbo" && !schemasToCreate.Contains(schema))
                        {
                            schemasToCreate.Add(schema);
                        }
                    }
                }
            }

            // A schema is treated as present if some matched schema has that name on the
            // destination side, or has it on the source side and is checked for synchronization.
            // Only the schemas left over are scripted.
            MatchedObjectsCollection matchedSchemas = CollectionByType(SqlObjClass.Sql2005Schema) as MatchedObjectsCollection;
            foreach (Sql2005Schema schema in schemasToCreate)
            {
                bool schemaExists = false;
                foreach (CatalogObject matchedSchema in matchedSchemas)
                {
                    if (matchedSchema.NameDestination == schema.Name)
                    {
                        schemaExists = true;
                        break;
                    }
                    if (matchedSchema.NameSource == schema.Name && 
                        matchedSchema.CheckedForSynchronize)
                    {
                        schemaExists = true;
                        break;
                    }
                }
                if (!schemaExists)
                {
                    // A null writer lets the caller learn whether any schema would be created
                    // without writing anything. The result is true even when nothing is written.
                    if (script != null)
                        schema.ScriptCreate(script);
                    result = true;
                }
            }
            return result;
        }

        private void GenerateWarningsForMemoryOptimizedObjects()
        {
            // The search stops at the first checked source object that is a memory-optimized
            // table, or a view, procedure, function or trigger that uses native compilation. One
            // match is enough to add the warnings.
            bool memoryOptimizedObjectExists = false;
            foreach (CatalogObject item in currentProject.Catalog.Objects)
            {
                if (item.CheckedForSynchronize && item.InSource && item.SqlObjectSource != null)
                {
                    Sql2014Table table = item.SqlObjectSource as Sql2014Table;
                    if (table != null && table.IsMemoryOptimized)
                    {
                        memoryOptimizedObjectExists = true;
                        break;
                    }
                    Sql2014View view = item.SqlObjectSource as Sql2014View;
                    if (view != null && view.UsesNativeCompilation)
                    {
                        memoryOptimizedObjectExists = true;
                        break;
                    }
                    Sql2014Procedure proc = item.SqlObjectSource as Sql2014Procedure;
                    if (proc != null && proc.UsesNativeCompilation)
                    {
                        memoryOptimizedObjectExists = true;
                        break;
                    }
                    Sql2014Function fun = item.SqlObjectSource as Sql2014Function;
                    if (fun != null && fun.UsesNativeCompilation)
                    {
                        memoryOptimizedObjectExists = true;
                        break;
                    }
                    Sql2014Trigger trg = item.SqlObjectSource as Sql2014Trigger;
                    if (trg != null && trg.UsesNativeCompilation)
                    {
                        memoryOptimizedObjectExists = true;
                        break;
                    }
                }
            }
            if (memoryOptimizedObjectExists)
            {
                Warning memOptWarn = currentProject.Warnings.GetWarningByType(WarningType.MemoryOptimizedSyncWarning);
                memOptWarn.ObjectName = "Database";
                memOptWarn.Priority = WarningPriority.Medium;
                currentProject.Warnings.Add(memOptWarn);
                // With IncludeError set, a second, high-priority warning is added next to the
                // medium one.
                if (currentProject.Options.IncludeError)
                {
                    memOptWarn = currentProject.Warnings.GetWarningByType(WarningType.MemoryOptimizedTableIsTransaction);
                    memOptWarn.ObjectName = "Database";
                    memOptWarn.Priority = WarningPriority.High;
                    currentProject.Warnings.Add(memOptWarn);
                }
            }
        }

        private void GenerateWarningsForNotLoadedObjects()
        {
            // The break means at most one NotAllObjectTypesLoaded warning is added. It fires for
            // the first object class of Database1 that NeedLoadObjectClass requires but the Load
            // options turn off.
            foreach (SqlObjClass objClass in currentProject.Database1.Catalog.CollectionsByObjectClass.Keys)
            {
                if (NeedLoadObjectClass(objClass) && !currentProject.Options.Load[objClass])
                {
                    Warning warning = currentProject.Warnings.GetWarningByType(WarningType.NotAllObjectTypesLoaded);
                    warning.ObjectName = "Database";
                    warning.Priority = WarningPriority.Medium;
                    currentProject.Warnings.Add(warning);
                    break;
                }
            }
        }

        /// <summary>
        /// Only stored procedures, views and scalar functions whose script object is a
        /// SqlCommentedObject are handled. The unbind is an ALTER of the current body with schema
        /// binding stripped, added to before. When the object is not forced to be recreated and is
        /// either equal or differs without an ANSI or Body difference, an ALTER that keeps the
        /// binding is added to after, followed by a summary for each step.
        /// </summary>
        protected void UnbindSchemaBindingObject(ScriptAction action, ref string before, ref string after, long unbindOrder)
        {
            if (action.ScriptObject != null && action.SqlScriptObject != null)
            {
                if (action.SqlScriptObject.ObjectClass == SqlObjClass.StoredProcedure ||
                    action.SqlScriptObject.ObjectClass == SqlObjClass.View ||
                    action.SqlScriptObject.ObjectClass == SqlObjClass.ScalarFunction)
                {
                    SqlCommentedObject obj = action.SqlScriptObject as SqlCommentedObject;
                    if (obj != null)
                    {
                        bool checkExist = obj.Body.Formater.Options.CheckForExistence;
                        // The existence check is turned off only while the ALTER is captured, and
                        // the saved value is put back afterwards.
                        obj.Body.Formater.Options.CheckForExistence = false;

                        MemoryStream stream = new MemoryStream();
                        StreamWriter script = new StreamWriter(stream);

                        obj.Body.ScriptAlter(obj.Body, script);
                        // Flushing pushes the writer's buffer into the stream, and rewinding lets
                        // MemoryStreamToString read from the start. Without these two steps the
                        // text would come back empty or cut short.
                        script.Flush();
                        stream.Seek(0, SeekOrigin.Begin);

                        string str = string.Empty;
                        ScriptFormatProvider.MemoryStreamToString(stream, out str);
                        CatalogObject.RemoveSchemaBinding(ref str);

                        action.ScriptObject.isUnbinded = true;
                        // Closing the StreamWriter also closes the underlying MemoryStream, so the
                        // text must be read first.
                        script.Close();
                        obj.Body.Formater.Options.CheckForExistence = checkExist;
                        before += str;
                        string title = string.Format(Properties.GuiStrings.SummaryUnbindEx, obj.Owner, obj.Name);
                        Summary sum = new Summary(title, Properties.GuiStrings.SummaryUnbind, obj, null);
                        CurrentProject.Summaries.Add(sum, 1);
                        // The unbind summary takes the same unbindOrder that
                        // ProcessUnbindingObjects uses as the key for the before text.
                        sum.TopOrder = unbindOrder;
                        action.ScriptObject.isUnbinded = true;
                        if (action.ScriptObject != null && !action.ScriptObject.EnforceCreate)
                        {
                            if (action.ScriptObject.Equal ||
                                (action.ScriptObject.Different &&
                                !action.ScriptObject.Diff.Get(DiffCode.ANSI) &&
                                !action.ScriptObject.Diff.Get(DiffCode.Body)))
                            {
                                checkExist = obj.Body.Formater.Options.CheckForExistence;
                                obj.Body.Formater.Options.CheckForExistence = false;

                                string alterString = string.Empty;
                                bool isError = obj.Body.Formater.Options.IncludeError;
                                bool blankDelim = obj.Body.Formater.Options.UseBlankDelimiter;
                                // For the rebind text, error handling is turned off and the blank
                                // delimiter turned on while it is wrapped by EncloseInExecuteSql.
                                // Both settings are restored straight after.
                                obj.Body.Formater.Options.IncludeError = false;
                                obj.Body.Formater.Options.UseBlankDelimiter = true;
                                obj.Body.ScriptAlter(obj.Body, out alterString);
                                alterString = obj.Body.Formater.EncloseInExecuteSql(alterString);
                                obj.Body.Formater.Options.IncludeError = isError;
                                obj.Body.Formater.Options.UseBlankDelimiter = blankDelim;

                                stream = new MemoryStream();
                                script = new StreamWriter(stream);
                                // For an equal view that has indexes, index creation follows the
                                // rebinding ALTER, because ALTER VIEW in SQL Server drops the
                                // view's indexes.
                                if (action.ScriptObject.Equal)
                                {
                                    SqlView view = action.SqlScriptObject as SqlView;
                                    if (view != null && view.Indexes.Count > 0)
                                    {
                                        view.ScriptCreateIndexes(script);
                                    }
                                }
                                script.Flush();
                                stream.Seek(0, SeekOrigin.Begin);

                                str = string.Empty;
                                ScriptFormatProvider.MemoryStreamToString(stream, out str);
                                script.Close();
                                obj.Body.Formater.Options.CheckForExistence = checkExist;
                                after += alterString + str;

                                title = string.Format(Properties.GuiStrings.SummaryBindEx, obj.Owner, obj.Name);
                                sum = new Summary(title, Properties.GuiStrings.SummaryBind, obj, null);
                                CurrentProject.Summaries.Add(sum, 1);
                                sum.TopOrder = action.ScriptObject.CreateOrder;
                            }
                        }
                    }
                }
            }
        }

        private void ProcessUnbindingObjects(SortedList scriptBefore, SortedList scriptAfter, long beforeTransactionMaxOrder)
        {
            // Keys set the processing order. Unbound actions count up from long.MinValue and so
            // come first, in queue order. Bound actions use the script object's Order when it is
            // nonzero, otherwise its CreateOrder. BeforeUnboundDrop actions count down from
            // long.MaxValue and so come last, in reverse queue order. SortedList.Add throws on a
            // duplicate key, so two Bound actions must not share an order.
            SortedList<long, ScriptAction> beforeList = new SortedList<long, ScriptAction>();
            long topUnboundOrderIterator = long.MaxValue;
            long unboundOrderIterator = long.MinValue;
            //create correct order for scripting
            foreach (ScriptAction action in unbindSchemaBindingActions.List.Values)
            {
                if (action.ActionType == ScriptActionType.BeforeUnboundDrop)
                    beforeList.Add(topUnboundOrderIterator--, action);
                if (action.ActionType == ScriptActionType.Unbound)
                    beforeList.Add(unboundOrderIterator++, action);
                if (action.ActionType == ScriptActionType.Bound)
                {
                    if (action.SqlScriptObject != null && action.SqlScriptObject.Order != 0)
                        beforeList.Add(action.SqlScriptObject.Order, action);
                    else
                        beforeList.Add(action.ScriptObject.CreateOrder, action);
                }
            }

            int iterator = 0;
            foreach (long orderBefore in beforeList.Keys)
            {
                ScriptAction action = beforeList[orderBefore];
                // The keys fall from the top, all above beforeTransactionMaxOrder. For example,
                // with a maximum of 100 and 3 entries, iterations 0, 1 and 2 get 103, 102 and 101.
                // Only Bound actions use this value.
                long unbindOrder = beforeTransactionMaxOrder + beforeList.Count - iterator;

                if (action.ActionType == ScriptActionType.Bound)
                {
                    string before = string.Empty;
                    string after = string.Empty;

                    //unbind an object, script ALTER statements   
                    UnbindSchemaBindingObject(action, ref before, ref after, unbindOrder);
                    scriptBefore.Add(unbindOrder, before);
                    // After-text is keyed by the object's CreateOrder, and if two actions share
                    // that order, the first one wins.
                    if (!string.IsNullOrEmpty(after) && action.ScriptObject != null && !scriptAfter.ContainsKey(action.ScriptObject.CreateOrder))
                        scriptAfter.Add(action.ScriptObject.CreateOrder, after);
                }
                else if (action.ActionType == ScriptActionType.BeforeUnboundDrop) 
                {
                    CatalogTable tab = action.ScriptObject as CatalogTable;
                    // A constraint dropped for unbinding is re-created at the very end of the
                    // after script, but only when its table is not rebuilt anyway. The constraint
                    // is recorded as created even when the key was already taken.
                    if (tab != null && action.SubObject != null && !tab.NeedFullRecreate && !tab.EnforceCreate)
                    {
                        if (!scriptAfter.ContainsKey(long.MaxValue - iterator))
                            scriptAfter.Add(long.MaxValue - iterator, tab.ScriptCreateConstraint(action.SubObject));
                        tab.createdSqlConstraints.Add(action.SubObject);
                    }
                }
                else if (action.ActionType == ScriptActionType.Unbound) 
                {
                    // Constraint drops go at the very start of the before script, keyed up from
                    // long.MinValue, and are recorded on the table.
                    CatalogTable tab = action.ScriptObject as CatalogTable;
                    if (tab != null && action.SubObject != null)
                    {
                        if (!scriptBefore.ContainsKey(long.MinValue + iterator))
                            scriptBefore.Add(long.MinValue + iterator, tab.ScriptDropConstraint(action.SubObject));
                        tab.droppedSqlConstraints.Add(action.SubObject);
                    }
                }                      
                iterator++;
            }
        }

        private int CompareByTopOrderUserAddRolesForCreate(Summary x, Summary y)
        {
            // A null summary is treated as having TopOrder 1 and SubOrder 1. Ties on TopOrder are
            // broken by SubOrder. For example, TopOrder 5 against 5 with SubOrder 2 against 1
            // gives 1.
            long xTopOrder = 1;
            long yTopOrder = 1;
            if (x != null)
                xTopOrder = x.TopOrder;
            if (y != null)
                yTopOrder = y.TopOrder;

            int order;
            if (xTopOrder == yTopOrder)
                order = Math.Sign((x != null ? x.SubOrder : 1) - (y != null ? y.SubOrder : 1));
            else
                order = Math.Sign(xTopOrder - yTopOrder);

            return order;
        }

        #endregion Private methods
    }
}
