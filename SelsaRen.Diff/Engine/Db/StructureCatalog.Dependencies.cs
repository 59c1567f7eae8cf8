/*
 * Manages the catalog's compared objects around script generation: it resets its collections,
 * writes the synchronization script to a string, file or stream, saves and restores per-object
 * sync checkmarks, and works out which extra objects and script actions dependencies require. The
 * string and file overloads both funnel into the stream overload with an encoding, so the script
 * text is decoded with the same encoding it was written in. InvestigateDependencies walks Objects
 * repeatedly, collecting new dependencies from the source side and parents from the destination
 * side, until a pass queues no further objects. Per-pair actions land either on an object's
 * DependentActions or on the catalog-wide unbindSchemaBindingActions list, which Clear empties.
 */
using System;
using System.Collections;
using System.IO;
using System.Text;
using System.Collections.Generic;
using SelsaRen.Common.Cli;
using SelsaRen.Common.Scripting;
using SelsaRen.Common.Dependency;
using SelsaRen.Diff.Engine.Db;
using SelsaRen.Diff.Engine.Db.CatalogObjects;
using SelsaRen.Diff.UI;
using SelsaRen.Common.Logging;

namespace SelsaRen.Diff.Engine.Db
{
	/// <summary>
	/// Structure catalog
	/// </summary>
	public partial class StructureCatalog : IStructureCatalog 
	{
        /// <summary>
        /// Clears collection
        /// </summary>
        public void Clear()
        {
            // Per-class collections are emptied first, then the combined Objects index keyed by
            // CollectionKey, so neither view keeps entries the other has lost.
            foreach (IMatchedObjectsCollection collection in CollectionsByObjectClass.Values)
            {
                collection.Clear();
            }

            Objects.Clear();

            MixedRoles.Clear();
            Compared.Clear();

            // The sync arrays are reset to zero-length arrays rather than null, so anything
            // enumerating them after a clear sees no objects instead of a null reference. The
            // check table and the shared unbind action list are emptied too, so actions from a
            // previous comparison are not kept.
            objectsCheckedForSync = new CatalogObject[0];
            dependentObjects = new CatalogObject[0];
            allObjectsForSync = new CatalogObject[0];
            dependentObjectsChecks = new Hashtable();
            unbindSchemaBindingActions.List.Clear();
        }

        /// <summary>
        /// Clears collection for the specific object class
        /// </summary>
        /// <param name="objectClass">Object class</param>
        public void Clear(SqlObjClass objectClass)
        {
            // Each member's key is removed from the shared Objects index before the class
            // collection is emptied, because after collection.Clear() there would be nothing left
            // to enumerate. Objects of other classes stay in Objects.
            IMatchedObjectsCollection collection = this[objectClass];

            foreach (ComparedObject obj in collection)
            {
                Objects.Remove(obj.CollectionKey);
            }

            collection.Clear();
        }

        /// <summary>
        /// Synchronize database structure
        /// </summary>
        public bool Synchronize(out string script)
        {
            // The script stays empty when generation fails; only a successful run is read back.
            script = "";
            MemoryStream m = new MemoryStream();
            bool result = Synchronize(m);

            if (result)
            {
                m.Flush();
                // The stream is rewound before reading and decoded as Unicode because
                // Synchronize(Stream) writes with Encoding.Unicode; reading with another encoding
                // would garble the text.
                m.Seek(0, SeekOrigin.Begin);
                StreamReader sr = new StreamReader(m, System.Text.Encoding.Unicode);
                script = sr.ReadToEnd();
                sr.Close();
                m.Close();
            }

            return result;
        }

        /// <summary>
        /// Synchronize database structure
        /// </summary>
        /// <param name="filename">Script file name</param>
        public bool Synchronize(string filename)
        {
            // Defaults to UTF-16 (Encoding.Unicode) and a forward, non-rollback script.
            return Synchronize(filename, Encoding.Unicode, false);
        }

		/// <summary>
		/// Synchronize database structure
		/// </summary>
		/// <param name="filename">Script file name</param>
		/// <param name="encoding">File encoding</param>
		/// <param name="isRollback">Is rollback operation</param>
		public bool Synchronize(string filename, Encoding encoding, bool isRollback = false)
        {
            bool result = false;
            FileStream fileStream = null;
            // The rollback flag is kept in a field; here it decides whether the success message is
            // shown.
            m_isRollback = isRollback;

            try
            {
                Logger.Info("Creating stream");
                // FileMode.Create overwrites an existing file of the same name or creates a new
                // one.
                fileStream = new FileStream(filename, FileMode.Create);
                Logger.Info("Stream created");
                Logger.Info("Generating script");
                result = Synchronize(fileStream, encoding, isRollback);

                if (result)
                {
                    // Only a successful run is flushed, but the stream is closed either way.
                    fileStream.Flush();
                }

                if (fileStream != null)
                {
                    fileStream.Close();
                    // Outside GUI mode the full path is stored in Commons.SyncScriptFullFileName
                    // and, for non-rollback runs, reported through the project's messages.
                    if (!CoreProject.IsGuiMode)
                    {
                        Commons.SyncScriptFullFileName = fileStream.Name;

                        if (!m_isRollback)
                        {
                            currentProject.Message(string.Format("\tThe synchronization script was successfully generated and saved to '{0}'", Commons.SyncScriptFullFileName));
                            currentProject.Message(" ");
                        }
                    }
                }
            }
            catch (UnauthorizedAccessException e)
            {
                // Access-denied errors are reported to the user and rethrown with the file name as
                // the message and the original exception as the inner one.
                this.CurrentProject.Message(e.Message + " Try to run command prompt as administrator");
                throw new UnauthorizedAccessException(filename, e);
            }
            catch (DirectoryNotFoundException e)
            {
                // A missing directory becomes a CliException with code 9, and a CliException
                // raised during generation is rewrapped with code 19, keeping its message.
                Logger.Exception(e);
                throw new CliException(9, e.Message);
            }
            catch (EOpenFileStreamException e)
            {
                this.CurrentProject.Message(e.Message);
                throw new EOpenFileStreamException(filename, e);
            }
            catch (CliException e)
            {
                Logger.Exception(e);
                throw new CliException(19, e.Message);
            }
            catch (Exception e)
            {
                // Any other exception is only logged and not rethrown, so the method returns
                // whatever result held at that point, which is false if script generation itself
                // threw.
                Logger.Exception(e);
            }

            return result; 
        }

		/// <summary>
		/// Synchronize database structure
		/// </summary>
		/// <param name="stream">Stream</param>		
		public bool Synchronize(Stream stream)
		{
            // Uses the same defaults as the file name overload: Unicode and not a rollback.
            return Synchronize(stream, Encoding.Unicode, false);
		}

        private static string BuildDependencyKey1(SqlObjClass depType, string schemaName, string objectName)
        {
            // Builds a dotted key from class, schema and name; for example, SqlObjClass.Table with
            // "dbo" and "Orders" gives "Table.dbo.Orders".
            return string.Format("{0}.{1}.{2}", depType, schemaName, objectName);
        }

        #region Handle Checked

        /// <summary>
        /// Pushes checked for synchronize
        /// </summary>
        public void PushChecked()
        {
            // Takes a snapshot of every object's CheckedForSynchronize keyed by CollectionKey. A
            // second push replaces the first snapshot instead of nesting. Hashtable.Add throws if
            // two objects share a key.
            checkedObjectList = new Hashtable(objects.Count);
            foreach (CatalogObject obj in objects)
            {
                checkedObjectList.Add(obj.CollectionKey, obj.CheckedForSynchronize);
            }
        }

        /// <summary>
        /// Pops checked for synchronize
        /// </summary>
        public void PopChecked()
        {
            // Popping without a pushed snapshot does nothing. Otherwise values are restored only
            // for keys still present in objects, so objects removed since the push are skipped and
            // new ones keep their current state.
            if (checkedObjectList != null)
            {
                foreach (string key in checkedObjectList.Keys)
                {
                    if ( objects.Contains(key))
                    {
                        CatalogObject catalogObject = objects[key] as CatalogObject;
                        if (catalogObject != null) catalogObject.CheckedForSynchronize =
                                Convert.ToBoolean(checkedObjectList[key]);
                    }
                }
            }
            // Discarding the snapshot makes HasPushed false, so each push is restored at most
            // once.
            checkedObjectList = null;
        }

        /// <summary>
        /// Has pushed checked for synchronize
        /// </summary>
        public bool HasPushed
        {
            get { return checkedObjectList != null; }
        }

        /// <summary>
        /// Decides whether a parent of obj should be pulled into the sync. An object whose only
        /// difference is ownership does not bring in its parent unless that parent is a schema
        /// collection; for example, a diff of just Owner with a Table parent returns false. The
        /// remaining checks honour the options that ignore user-defined types, bound rules and
        /// bound defaults for tables.
        /// </summary>
        private bool NeedAddParent(CatalogObject obj, CatalogObject parent)
        {
			DiffCode[] d = obj.Diff.Get();
			if (d.Length == 1)
			{
				if (d[0] == DiffCode.Owner && parent.ObjectClass != SqlObjClass.SchemaCollection)
				{
					return false;
				}
			}
            if (obj.ObjectClass == SqlObjClass.Table && parent.ObjectClass == SqlObjClass.DataType && currentProject.Options.IgnoreUserDefinedDataTypes)
            {
                return false;
            }

            if (parent != null && parent.ObjectClass == SqlObjClass.Table && obj.ObjectClass == SqlObjClass.Rule && currentProject.Options.IgnoreBoundRules)
            {
                return false;
            }
            if (parent != null && parent.ObjectClass == SqlObjClass.Table && obj.ObjectClass == SqlObjClass.Default && currentProject.Options.IgnoreBoundDefaults)
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Resolves a dependency to a catalog object and decides whether it should be added for
        /// objParent. A typed dependency is looked up directly by its collection key. When the type
        /// maps to SqlObjClass.None, every ItemClass is tried in enum order and the first key that
        /// hits is used.
        /// </summary>
        private bool NeedAddNewDep(CatalogObject objParent, Dependency dep)
        {
            CatalogObject obj = null;

            SqlObjClass objClass = DatabaseMetadataCatalog.ItemClassToSqlObjClass(dep.ObjectType);
            if (objClass != SqlObjClass.None)
            {
                if (!string.IsNullOrEmpty(dep.ObjectName))
                {
                    string key = MatchedObjectsCollection.BuildCollectionKey(objClass, dep.SchemaName, dep.ObjectName);
                    obj = Objects[key] as CatalogObject;
                }
            }
            else
            {
                //class not specified - try to match with all classes
                foreach (ItemClass value in Enum.GetValues(typeof(ItemClass)))
                {
                    objClass = DatabaseMetadataCatalog.ItemClassToSqlObjClass(value);
                    if (objClass != SqlObjClass.None && !string.IsNullOrEmpty(dep.ObjectName))
                    {
                        string key = MatchedObjectsCollection.BuildCollectionKey(objClass, dep.SchemaName, dep.ObjectName);
                        obj = Objects[key] as CatalogObject;

                        if (obj != null)
                        {
                            break;
                        }
                    }
                }
            }

            // If no keyed lookup matched, the whole catalog is scanned by Name1 or Name2 alone,
            // ignoring class and schema.
            if (obj == null)
            {
                //last resort, when dependency have not found in current list of exact match
                foreach (CatalogObject nextObj in Objects)
                {
                    if (nextObj.Name1 == dep.ObjectName || nextObj.Name2 == dep.ObjectName)
                    {
                        obj = nextObj;
                    }
                }
            }

            // The same option filters as NeedAddParent apply, with the dependency as the child of
            // a table parent. An unresolved dependency still yields true.
            if (obj != null && objParent.ObjectClass == SqlObjClass.Table && obj.ObjectClass == SqlObjClass.DataType && currentProject.Options.IgnoreUserDefinedDataTypes)
            {
                return false;
            }
            if (obj != null && objParent.ObjectClass == SqlObjClass.Table && obj.ObjectClass == SqlObjClass.Rule && currentProject.Options.IgnoreBoundRules)
            {
                return false;
            }
            if (obj != null && objParent.ObjectClass == SqlObjClass.Table && obj.ObjectClass == SqlObjClass.Default && currentProject.Options.IgnoreBoundDefaults)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// System objects are excluded from synchronization, except extended properties and
        /// triggers, which pass even when marked as system objects.
        /// </summary>
        public static bool AllowSync(CatalogObject obj)
        {
            return (!obj.IsSystemObject) || (obj.ObjectClass == SqlObjClass.ExtendedProperty) || (obj.ObjectClass == SqlObjClass.Trigger);
        }

        /// <summary>
        /// Returns false without changes when the parser is disabled or nothing is selected to
        /// synchronize; otherwise it returns true after the dependency walk.
        /// </summary>
        private bool InvestigateDependencies()
        {
            if (currentProject.DoNotUseParser)
                return false;

            if (!HasObjectsToSynchronize)
                return false;
            ArrayList source = new ArrayList(Objects.Count); // of catalogobject

            foreach (CatalogObject obj in Objects)
            {
                // Every object's DependentActions is cleared first, so a repeated investigation
                // does not accumulate actions from an earlier run.
                obj.DependentActions.List.Clear();
                if (obj.Compared && StructureCatalog.AllowSync(obj))
                {
                    // The initial work list holds compared, syncable objects. It only serves as
                    // the loop condition and is refilled by the handler calls.
                    source.Add(obj);
                }
            }
            // depsToAdd is cleared on every pass, while parentsToAdd and keyParents keep
            // accumulating across passes; keyParents maps an object key to its parent keys.
            SortedList<string, ParentDep> depsToAdd = new SortedList<string, ParentDep>();
            SortedList<string, ParentDep> parentsToAdd = new SortedList<string, ParentDep>();
            SortedList<string, string> keyParents = new SortedList<string, string>(); // mapa object -> parent(s)
            List<CatalogObject> processedObjects = new List<CatalogObject>();

            while (source.Count > 0)
            {
                depsToAdd.Clear();
                foreach (CatalogObject obj in Objects)
                {
                    if (obj.Compared)
                    {
                        // Source objects contribute new dependencies only when the source has a
                        // parser and IncludeDependentObjects is on. Destination objects are
                        // examined for parents until FillParents succeeds once, after which they
                        // sit in processedObjects.
                        if (obj.InSource && currentProject.SourceDatabase.Parser !=
                            null && currentProject.Options.IncludeDependentObjects)
                        {
                            FillNewDependencies(depsToAdd, obj);
                        }
                        if (obj.InDestination &&
                            currentProject.DestinationDatabase.Parser != null &&
                            !processedObjects.Contains(obj))
                        {
                            if (FillParents(parentsToAdd, keyParents, obj))
                            {
                                processedObjects.Add(obj);
                            }
                        }
                    }
                }
                // The work list is emptied and then refilled by the handlers; the loop ends once a
                // pass queues no further objects.
                source.Clear();

                if (currentProject.Options.IncludeDependentObjects)
                {
                	HandleNewDependencies(source, depsToAdd);
                }
                HandleParents(source, parentsToAdd,
                              currentProject.Options.IncludeDependentObjects);
            }

            // Any object that received dependent actions is marked for sync. The mark is inverted
            // when the sync list acts as an exclude list, so these objects end up included in both
            // modes.
            foreach (CatalogObject obj in Objects)
            {
                if (obj.DependentActions.List.Count > 0)
                {
                    obj.CheckedForSynchronize =
                        !currentProject.Options.CommonGeneral.TreatSyncListAsExclude;
                }
            }
            return true;
        }

        /// <summary>
        /// Adds the script actions needed for one dependency pair, where dep.Parent uses dep.Obj.
        /// Returns false for a null or incomplete pair and in the cases that force a full rebuild,
        /// and true otherwise.
        /// </summary>
        bool GetAppropriateScriptActionForParentDep(ParentDep dep)
        {
            if (dep == null)
                return false;

            if (dep.Obj == null || dep.Parent == null)
                return false;

            CatalogTable tableInfo = dep.Parent as CatalogTable;
            if (tableInfo != null)
            {
                // The destination table is null when the table exists only in the source, which
                // disables every table branch below.
                SqlTable destTable = tableInfo.InDestination ? tableInfo.TableDestination : null;

                switch (dep.Obj.ObjectClass)
                {
                    case SqlObjClass.Function:
                        SqlFunction func = dep.Obj.InDestination ? dep.Obj.SqlObjectDestination as SqlFunction : null;
                        if (destTable != null && func != null)
                        {
                            foreach (SqlColumn column in destTable.Columns)
                            {
                                // A computed column calling the function ties the two together.
                                // When the table is rebuilt anyway and the function body changed,
                                // the function is forced to be dropped and, if it exists in the
                                // source, recreated. Otherwise the function's actions drop the
                                // column from the destination and re-add it from the source table.
                                if (column.IsComputed && DatabaseMetadataCatalog.ContainsFunctionCall(func, column.ComputedText))
                                {
                                    if (tableInfo.NeedFullRecreate && dep.Obj.IncludeInSyncScript && dep.Obj.Different && dep.Obj.Diff.Get(DiffCode.Body))
                                    {
                                        dep.Obj.EnforceDrop = true;

                                        if (dep.Obj.InSource && dep.Obj.SqlObjectSource != null)
                                        {
                                            dep.Obj.EnforceCreate = true;
                                        }
                                    }
                                    else
                                    {
                                        dep.Obj.DependentActions.AddScriptAction(new ScriptAction(dep.Parent, destTable, column, ScriptActionType.RemoveDependency));
                                        if (dep.Parent.InSource && dep.Parent.SqlObjectSource != null)
                                        {
                                            dep.Obj.DependentActions.AddScriptAction(new ScriptAction(dep.Parent, dep.Parent.SqlObjectSource, column, ScriptActionType.Add, true));
                                        }
                                    }
                                }
                            }

                            // Table members are matched before the loops below because the matched
                            // defaults and checks lists are used to find each constraint's source
                            // counterpart.
                            tableInfo.MatchMembers();

                            foreach (SqlDefaultConstraint defaultConstr in destTable.Defaults)
                            {
                                if (DatabaseMetadataCatalog.ContainsFunctionCall(func, defaultConstr.Body))
                                {
                                    // Default and check constraints that call the function go to
                                    // the catalog-wide unbind list. They are removed from the
                                    // destination table and, when the matched constraint exists in
                                    // the source, added back from the source definition.
                                    unbindSchemaBindingActions.AddScriptAction(new ScriptAction(dep.Parent, destTable, defaultConstr, ScriptActionType.RemoveDependency));
                                    if (tableInfo.InSource)
                                    {
                                        MatchedTablesSubobjects subObjDefault = CatalogTable.GetMatchedSubObjectBySqlSubObject(defaultConstr, tableInfo.MatchedDefaults);
                                        if (subObjDefault != null && subObjDefault.InSource)
                                        {
                                            unbindSchemaBindingActions.AddScriptAction(new ScriptAction(dep.Parent, tableInfo.SqlObjectSource, subObjDefault.SubObjSource, ScriptActionType.Add, true));
                                        }
                                    }
                                }
                            }

                            foreach (SqlCheckConstraint checkConstr in destTable.Checks)
                            {
                                if (DatabaseMetadataCatalog.ContainsFunctionCall(func, checkConstr.Body))
                                {
                                    unbindSchemaBindingActions.AddScriptAction(new ScriptAction(dep.Parent, destTable, checkConstr, ScriptActionType.RemoveDependency));
                                    if (tableInfo.InSource)
                                    {
                                        MatchedTablesSubobjects subObjCheck = CatalogTable.GetMatchedSubObjectBySqlSubObject(checkConstr, tableInfo.MatchedChecks);
                                        if (subObjCheck != null && subObjCheck.InSource)
                                        {
                                            unbindSchemaBindingActions.AddScriptAction(new ScriptAction(dep.Parent, tableInfo.SqlObjectSource, subObjCheck.SubObjSource, ScriptActionType.Add, true));
                                        }
                                    }
                                }
                            }
                        }
                        break;

                    case SqlObjClass.Default:
                        SqlDefault defaultObj = dep.Obj.InDestination ? dep.Obj.SqlObjectDestination as SqlDefault : null;
                        if (destTable != null && defaultObj != null)
                        {
                            // A bound default is matched by name and owner, and the table gets a
                            // DisableDependency action for it; the Rule case below does the same
                            // for bound rules.
                            foreach (SqlBoundDefault boundDefault in destTable.BoundDefaults)
                            {
                                if (boundDefault.Name == defaultObj.Name && boundDefault.OwnerName == defaultObj.Owner)
                                {
                                    dep.Parent.DependentActions.AddScriptAction(new ScriptAction(dep.Parent, destTable, boundDefault, ScriptActionType.DisableDependency));
                                }
                            }
                        }
                        break;

                    case SqlObjClass.Rule:
                        SqlRule ruleObj = dep.Obj.InDestination ? dep.Obj.SqlObjectDestination as SqlRule : null;
                        if (destTable != null && ruleObj != null)
                        {
                            foreach (SqlBoundRule boundRuleObj in destTable.BoundRules)
                            {
                                if (boundRuleObj.Name == ruleObj.Name && boundRuleObj.OwnerName == ruleObj.Owner)
                                {
                                    dep.Parent.DependentActions.AddScriptAction(new ScriptAction(dep.Parent, destTable, boundRuleObj, ScriptActionType.DisableDependency));
                                }
                            }
                        }
                        break;

                    case SqlObjClass.DataType:
                        SqlDataType dataType = dep.Obj.InDestination ? dep.Obj.SqlObjectDestination as SqlDataType : null;
                        // Skipped when the table is already forced to drop.
                        if (destTable != null && dataType != null && !dep.Parent.EnforceDrop)
                        {
                            foreach (SqlColumn column in destTable.Columns)
                            {
                                if (column.UserTypeId == dataType.Id)
                                {
                                    // A column of the type with an empty TypeStatement is not
                                    // altered. Instead the whole table is marked for sync,
                                    // dropped, and recreated from source if present; its other
                                    // dependent actions are discarded and false is returned at
                                    // once. Otherwise each column of the type gets an Alter
                                    // action.
                                    if (column.TypeStatement.Length == 0)
                                    {
                                        dep.Parent.CheckedForSynchronize = !currentProject.Options.CommonGeneral.TreatSyncListAsExclude;
                                        dep.Parent.EnforceDrop = true;
                                        if (dep.Parent.InSource && dep.Parent.SqlObjectSource != null)
                                        {
                                            dep.Parent.EnforceCreate = true;
                                        }
                                        dep.Parent.DependentActions.List.Clear();
                                        return false;
                                    }
                                    dep.Parent.DependentActions.AddScriptAction(new ScriptAction(dep.Parent, destTable, column, ScriptActionType.Alter));
                                }
                            }
                        }
                        break;

                    case SqlObjClass.XMLSchemaCollection:
                        // A changed XML schema collection used by a table present in both
                        // databases gets a DisableDependency action on the table's destination
                        // object, held in the collection's action list.
                        if (dep.Obj.Different && dep.Parent.InBoth)
                        {
                            dep.Obj.DependentActions.AddScriptAction(new ScriptAction(dep.Parent, dep.Parent.SqlObjectDestination, null, ScriptActionType.DisableDependency));
                        }
                        break;
                }
            }

            // A schema-bound function or view in the destination gets an unbind action when a
            // table, function or view it references is changed, forced to drop or differs in name.
            // Parents present only in the destination and already included in the script are
            // skipped.
            if (dep.Parent.ObjectClass == SqlObjClass.Function || dep.Parent.ObjectClass == SqlObjClass.View)
            {
                if (dep.Obj.ObjectClass == SqlObjClass.Table || dep.Obj.ObjectClass == SqlObjClass.Function || dep.Obj.ObjectClass == SqlObjClass.View)
                {
                    if (dep.Parent.InDestination && dep.Obj.InDestination)
                    {
                      if (!dep.Parent.InDestinationOnly || !dep.Parent.IncludeInSyncScript)
                      {
                        if (!dep.Obj.Equal || dep.Obj.EnforceDrop || dep.Obj.DiffNames)
                        {
						  ISql2005ModuleObject obj = dep.Parent.SqlObjectDestination as ISql2005ModuleObject;
						  if (obj != null && obj.IsSchemaBound)
						  {
							  unbindSchemaBindingActions.AddScriptAction(new ScriptAction(dep.Parent, dep.Parent.SqlObjectDestination, null, ScriptActionType.DisableDependency));
						  }
                        }
                      }
                    }
                }
            }

            // A function whose parameter or return value uses the data type is dropped and
            // re-added from source, and returning false stops further checks for this pair.
            if (dep.Parent.ObjectClass == SqlObjClass.Function && dep.Parent.InDestination)
            {
                SqlFunction fn = dep.Parent.SqlObjectDestination as SqlFunction;
                if (fn != null &&
                    (dep.Obj.ObjectClass == SqlObjClass.DataType))
                {
                    SqlDataType dt = dep.Obj.InDestination ? dep.Obj.SqlObjectDestination as SqlDataType : null;
                    if (dt != null)
                    {
                        bool isTypeUsed = false;
                        foreach (SqlParameter param in fn.Parameters)
                        {
                            if (param.UserTypeId == dt.Id)
                            {
                                isTypeUsed = true;
                                break;
                            }
                        }
                        if (!isTypeUsed && fn.ReturnParameter != null && fn.ReturnParameter.UserTypeId == dt.Id)
                        {
                            isTypeUsed = true;
                        }
                        if (isTypeUsed)
                        {
                            dep.Parent.DependentActions.AddScriptAction(new ScriptAction(dep.Parent, fn, null, ScriptActionType.RemoveDependency, false));
                            if (dep.Parent.InSource && dep.Parent.SqlObjectSource != null)
                            {
                                dep.Parent.DependentActions.AddScriptAction(new ScriptAction(dep.Parent, dep.Parent.SqlObjectSource, null, ScriptActionType.Add, false));
                            }
                            return false;
                        }
                    }
                }
            }

            // Procedures get the same drop and re-add when a parameter uses the type. There is no
            // return type to check, and the method continues to the later checks.
            if (dep.Parent.ObjectClass == SqlObjClass.StoredProcedure && dep.Parent.InDestination)
            {
                SqlProcedure fn = dep.Parent.SqlObjectDestination as SqlProcedure;
                if (fn != null &&
                    (dep.Obj.ObjectClass == SqlObjClass.DataType))
                {
                    SqlDataType dt = dep.Obj.InDestination ? dep.Obj.SqlObjectDestination as SqlDataType : null;
                    if (dt != null)
                    {
                        bool isTypeUsed = false;
                        foreach (SqlParameter param in fn.Parameters)
                        {
                            if (param.UserTypeId == dt.Id)
                            {
                                isTypeUsed = true;
                                break;
                            }
                        }
                        if (isTypeUsed)
                        {
                            dep.Parent.DependentActions.AddScriptAction(new ScriptAction(dep.Parent, fn, null, ScriptActionType.RemoveDependency, false));
                            if (dep.Parent.InSource && dep.Parent.SqlObjectSource != null)
                            {
                                dep.Parent.DependentActions.AddScriptAction(new ScriptAction(dep.Parent, dep.Parent.SqlObjectSource, null, ScriptActionType.Add, false));
                            }
                        }
                    }
                }
            }

            // When a data type has the rule or default bound to it, matched by name and owner, the
            // type gets a DisableDependency action and the method returns true right away.
            if ((dep.Parent.ObjectClass == SqlObjClass.DataType) && dep.Parent.InDestination)
            {
                SqlDataType dt = dep.Parent.SqlObjectDestination as SqlDataType;
                if ((dep.Obj.ObjectClass == SqlObjClass.Rule) && dt != null)
                {
                    SqlRule rule = dep.Obj.InDestination ? dep.Obj.SqlObjectDestination as SqlRule : null;
                    if (rule != null)
                    {
                        SqlBoundRule boundRule = dt.BoundRule;
                        if (boundRule != null && boundRule.Name == rule.Name && boundRule.OwnerName == rule.Owner)
                        {
                            dep.Parent.DependentActions.AddScriptAction(new ScriptAction(dep.Parent, dt, boundRule, ScriptActionType.DisableDependency));
                            return true;
                        }
                    }
                }
                else
                {
                    if (dep.Obj.ObjectClass == SqlObjClass.Default)
                    {
                        SqlDefault deft = dep.Obj.InDestination ? dep.Obj.SqlObjectDestination as SqlDefault : null;
                        if (dt != null && deft != null)
                        {
                            SqlBoundDefault boundDeft = dt.BoundDefault;
                            if (boundDeft != null && boundDeft.Name == deft.Name && boundDeft.OwnerName == deft.Owner)
                            {
                                dep.Parent.DependentActions.AddScriptAction(new ScriptAction(dep.Parent, dt, boundDeft, ScriptActionType.DisableDependency));
                                return true;
                            }
                        }
                    }
                }
            }
            // An XML schema collection used by anything other than a table causes the parent to be
            // removed and added again using its destination object; tables were handled in the
            // switch above.
            if ((dep.Obj.ObjectClass == SqlObjClass.XMLSchemaCollection) && (dep.Parent.ObjectClass != SqlObjClass.Table))
            {
                dep.Parent.DependentActions.AddScriptAction(new ScriptAction(dep.Parent, dep.Parent.SqlObjectDestination,
                                                                             null,
                                                                             ScriptActionType.RemoveDependency));
                dep.Parent.DependentActions.AddScriptAction(new ScriptAction(dep.Parent, dep.Parent.SqlObjectDestination,
                                                                             null, ScriptActionType.Add));
            }
            return true;
        }
        #endregion
    }
}
