using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using SelsaRen.Common;
using SelsaRen.Common.Logging;
using SelsaRen.Common.Scripting;
using SelsaRen.Common.Dependency;
using SelsaRen.Diff.Shared.Engine.Helper;
using SelsaRen.Diff.Shared.Engine.Db.CatalogObjects;
using SelsaRen.Common.Cli;
using SelsaRen.Diff.Shared.Properties;
using SelsaRen.Diff.Shared.UI;

namespace SelsaRen.Diff.Shared.Engine.Db
{
	public partial class StructureCatalog: IStructureCatalog//Collection of objects, all comparisons and export is done here
	{
		#region New comparison

		/// <summary>
		/// Comparison.
		/// </summary>
		/// <returns></returns>
		public bool Compare()
		{
			AppLog.Info(strings.ComparingObjects + @":");
			CurrentProject.StageStart(ProgressStage.Comparing, CountCheckedForComparison);

			bool result = true;
			int count = 0;

			//Do not check file groups if file groups are disabled
			if (currentProject.Options.IgnoreFileGroups)
			{
				currentProject.Options.IgnoreDataCompression = true;
			}
			//If new object are ignored, set the flag that all objects are not being compared
			if (currentProject.Options.IgnoreNewObjects)
			{
				CompareAll = false;
			}


			//save the initial script compatibility level to use it later
			ScriptCompatibilityLevel savedSCL = currentProject.Options.ScriptCompatibility;

			//use the comparison compatibility level as the script compatibility level while comparing
			currentProject.Options.ScriptCompatibility = currentProject.ComparisonCompatibilityLevel;

			// Options are prepared after the compatibility level swap, so they see the comparison
			// level rather than the script level.
			SelsaRen.Diff.Shared.Engine.Helper.BodiesHelper.PrepareOptions(CurrentProject.Options);

			//detailed comparison log
			int comparedCount = 0;
			if (!CoreProject.IsGuiMode && !IsRecompare)
			{
				currentProject.Message("-------------------------------------------------------------------------------");
				currentProject.Message("Comparing objects:");
				currentProject.Message("-------------------------------------------------------------------------------");
			}

			try
			{
				Compared.Clear();

				foreach (MatchedObjectsCollection collection in CollectionsByObjectClass.Values)
				{
					if (collection.Count > 0 && (collection.CompareAll || collection.CountCheckedForComparison > 0))
					{
						if (!IsRecompare)
						{
							CurrentProject.Message($"\t{collection.Caption}:");
						}
					}

					//Iterate over the collection and start comparison process
					foreach (CatalogObject obj in collection)
					{
						// Polls for cancellation on every 100th object, and also on the very first
						// one, because count starts at 0. This keeps the cost of the check low on
						// large catalogs.
						if (count++ % 100 == 0)
							CurrentProject.CheckCancel();

						//Based on if object is meant to be compared
						if (collection.CompareAll || (obj.CheckedForComparison && !currentProject.Options.CommonGeneral.TreatListAsExclude) || (!obj.CheckedForComparison && currentProject.Options.CommonGeneral.TreatListAsExclude))
						{
							// Role members are named without an owner prefix. Every other object
							// is qualified by its owner.
							string message = obj.ObjectClass == SqlObjClass.Database_Principals_DbRoleMember
											? currentProject.GetQualifiedName(string.Empty, obj.Name)
											: currentProject.GetQualifiedName(obj.Owner, obj.Name);

							if (CoreProject.IsGuiMode)
							{
								currentProject.UpdateTotalProgress(string.Format(strings.Comparing, message));
								currentProject.UpdateProgress(string.Format(strings.Comparing, message));
							}
							else if (!IsRecompare)
							{
								currentProject.UpdateTotalProgress($"\t\t{message}");
								CurrentProject.Message($"\t\t{message}");
							}

							obj.Compare();

							if (obj.Compared)
							{
								comparedCount++;
								Compared.Add(obj);
							}
						}
					}

					if (collection.Count > 0 && (collection.CompareAll || collection.CountCheckedForComparison > 0))
					{
						if (!IsRecompare)
						{
							CurrentProject.Message(" ");
						}
					}
				}
				
				if (!IsRecompare)
				{
					CurrentProject.Message($"\t{comparedCount.ToString("n0")} objects are successfully compared");

					CurrentProject.Message(" ");
					CurrentProject.Message("-------------------------------------------------------------------------------");
					CurrentProject.Message(" ");
				}

				// The counters are taken only after a completed run. After a cancel, they keep the
				// values from the previous comparison.
				m_countMasterOnly = Objects.CountMasterOnly;
				m_ñountNotEqual = Objects.CountNotEqual;
				m_ñountEqual = Objects.CountEqual;
				m_ñountTargetOnly = Objects.CountTargetOnly;
				m_countDiffer = Objects.CountDiffer;
			}
			catch (ECancelException ex)
			{
				// A cancelled run leaves Compared empty rather than half filled, and Compare
				// returns false.
				Compared.Clear();
				CurrentProject.HandleCancel(ex);
				result = false;
			}
			finally
			{
				//restore back the script compatibility level
				currentProject.Options.ScriptCompatibility = savedSCL;
				LogComparingDetails();
			}

			return result;
		}

		/// <summary>
		/// Resets the checked status for the comparison.
		/// </summary>
		public bool ResetCheckedForComparison()
		{
			return Objects.ResetCheckedForComparison();
		}

		/// <summary>
		/// Gets the count of checked for synchronization.
		/// </summary>
		/// <value>The count of checked for synchronization.</value>
		public int CountCheckedForSynchronize
		{
			get { return Objects.CountCheckedForSynchronize; }
		}

		/// <summary>
		/// Gets the count of checked for comparison.
		/// </summary>
		/// <value>The count of checked for comparison.</value>
		public int CountCheckedForComparison
		{
			get { return Objects.CountCheckedForComparison; }
		}

		/// <summary>
		/// Gets the count of checked and differ.
		/// </summary>
		/// <value>The count of checked and differ.</value>
		public int CountCheckedAndDiffer
		{
			get { return Objects.CountCheckedAndDiffer; }
		}

		/// <summary>
		/// Gets the count of differ.
		/// </summary>
		/// <value>The count of differ.</value>
		public int CountDiffer
		{
			get { return m_countDiffer; }
		}

		/// <summary>
		/// Gets the count of not equal
		/// </summary>
		/// <value>The count of not equal.</value>
		public int CountNotEqual
		{
			get { return m_ñountNotEqual; }
		}

		/// <summary>
		/// Gets the count of equal.
		/// </summary>
		/// <value>The count of equal.</value>
		public int CountEqual
		{
			get { return m_ñountEqual; }
		}

		/// <summary>
		/// Gets the count master only objects.
		/// </summary>
		/// <value>The count of master only objects.</value>
		public int CountMasterOnly
		{
			get { return m_countMasterOnly; }
		}

		/// <summary>
		/// Gets the count of only target objects.
		/// </summary>
		/// <value>The count of only target objects.</value>
		public int CountTargetOnly
		{
			get { return m_ñountTargetOnly; }
		}

		/// <summary>
		/// Clears this instance.
		/// </summary>
		public void Clear()
		{
			foreach (IMatchedObjectsCollection item in CollectionsByObjectClass.Values)
			{
				item.Clear();
			}
			Objects.Clear();
			MixedRoles.Clear();
			Compared.Clear();

			// These are replaced with new empty arrays rather than set to null, so code that reads
			// them after Clear sees empty sets.
			objectsCheckedForSync = new CatalogObject[0];
			dependentObjects = new CatalogObject[0];
			allObjectsForSync = new CatalogObject[0];
			dependentObjectsChecks = new Hashtable();
			unbindSchemaBindingActions.List.Clear();
		}

		/// <summary>
		/// Clears the specified object class.
		/// </summary>
		/// <param name="objectClass">The object class.</param>
		public void Clear(SqlObjClass objectClass)
		{
			IMatchedObjectsCollection collection = this[objectClass];

			// Each object is removed from the shared Objects index before its class collection is
			// emptied. Doing it the other way round would leave nothing to iterate and leave stale
			// keys behind.
			foreach (ComparedObject obj in collection)
			{
				Objects.Remove(obj.CollectionKey);
			}

			collection.Clear();
		}
        #endregion

        #region Internal synchro functions

        /// <summary>
        /// Synchronizes into the specified script.
        /// </summary>
        /// <param name="script">The script.</param>
        /// <returns>System.Boolean.</returns>
        public bool Synchronize(out string script)
		{
			script = "";

			MemoryStream sr = new MemoryStream();
			// The stream overload writes Unicode (UTF-16), so it must be read back with the same
			// encoding. When the result is false, script stays "" and the stream is not read.
			bool result = Synchronize(sr);
			if (result)
			{
				sr.Flush();
				sr.Seek(0, SeekOrigin.Begin);
				StreamReader sw = new StreamReader(sr, System.Text.Encoding.Unicode);
				script = sw.ReadToEnd();
				sw.Close();
				sr.Close();
			}
			return result;
		}

		/// <summary>
		/// Synchronizes to the specified filename.
		/// </summary>
		/// <param name="filename">The filename.</param>
		/// <returns>System.Boolean.</returns>
		/// <exception cref="SelsaRen.Common.Cli.CliException"></exception>
		public bool Synchronize(string filename)
		{
			return Synchronize(filename, System.Text.Encoding.Unicode);
		}

		/// <summary>
		/// Synchronizes to the specified filename.
		/// </summary>
		/// <param name="filename">The filename.</param>
		/// <param name="encoding">The encoding.</param>
		/// <param name="isRollback">if set to <c>true</c> [is rollback].</param>
		/// <returns>System.Boolean.</returns>
		/// <exception cref="SelsaRen.Common.Cli.CliException">
		/// </exception>
		public bool Synchronize(string filename, System.Text.Encoding encoding, bool isRollback = false)
		{
			bool result = false;

			FileStream fileStream = null;

            // Stored before writing so the success message below is suppressed for rollback
            // scripts.
            m_isRollback = isRollback;
			try
			{
				Logger.Info("Creating stream");

				fileStream = new FileStream(filename, FileMode.Create);
				Logger.Info("Stream created");

				Logger.Info("Generating script");
				result = Synchronize(fileStream, encoding, isRollback);
				if (result)
				{
					fileStream.Flush();
				}
				// When Synchronize throws, this block is skipped and the stream is not closed
				// here.
				if (fileStream != null)
				{
					fileStream.Close();
					//log output of the sync script path
					if (!CoreProject.IsGuiMode)
					{
						// Set only in command-line mode; in GUI mode, the last script path is left
						// unchanged.
						Commons.SyncScriptFullFileName = fileStream.Name;
						if (!m_isRollback)
						{
							currentProject.Message($"\tThe synchronization script was successfully generated and saved to '{Commons.SyncScriptFullFileName}'");
							currentProject.Message(" ");
						}
					}
				}
			}
			catch (UnauthorizedAccessException ex)
			{
				CurrentProject.Message($"{ex.Message} Try to run command prompt as administrator");
				throw new UnauthorizedAccessException(filename, ex);
			}
			catch (DirectoryNotFoundException exc)
			{
				Logger.Exception(exc);
				// A missing directory is reported to the command line with code 9.
				throw new CliException(CliCodes.NO_FILE, exc.Message);
			}
			catch (EOpenFileStreamException ex)
			{
				CurrentProject.Message(ex.Message);
				throw new EOpenFileStreamException(filename, ex);
			}
			catch (CliException exc)
			{
				Logger.Exception(exc);
				// Any CliException raised while writing is rethrown with code 19 and its message
				// kept.
				throw new CliException(19, exc.Message);
			}
			catch (Exception ex)
			{
				Logger.Exception(ex);
			}

			return result;
		}

		/// <summary>
		/// Synchronizes to the specified stream.
		/// </summary>
		/// <param name="stream">The stream.</param>
		/// <returns>System.Boolean.</returns>
		public bool Synchronize(Stream stream)
		{
			return Synchronize(stream, System.Text.Encoding.Unicode);
		}

		#endregion

		/// <summary>
		/// Key format is "&lt;class&gt;.&lt;schema&gt;.&lt;name&gt;"; for example, a Table
		/// dbo.Orders gives "Table.dbo.Orders".
		/// </summary>
		private static string BuildDependencyKey1(SqlObjClass depType, string schemaName, string objectName)
		{
			return $"{depType}.{schemaName}.{objectName}";
		}

		#region ReComparisonStueff

		/// <summary>
		/// Stores the checked for sync flag for all collections.
		/// </summary>
		public void PushChecked()
		{
			// Takes a snapshot of each object's sync tick, keyed by CollectionKey, so it can be
			// restored after a recompare.
			checkedObjectList = new Hashtable(objects.Count);
			foreach (CatalogObject obj in objects)
				checkedObjectList.Add(obj.CollectionKey, obj.CheckedForSynchronize);
		}

		/// <summary>
		/// Restores the checked for sync flag for all collections.
		/// </summary>
		public void PopChecked()
		{
			// Keys whose objects are gone are skipped. Clearing the snapshot afterwards means
			// HasPushed is false and a second PopChecked does nothing.
			if (checkedObjectList != null)
				foreach (string key in checkedObjectList.Keys)
				{
					//The object can be deleted in the meantime
					if (objects.Contains(key))
					{
						CatalogObject obj = objects[key] as CatalogObject;
						if (obj != null)
							obj.CheckedForSynchronize = (bool)checkedObjectList[key];
					}
				}
			checkedObjectList = null;
		}

		/// <summary>
		/// Gets a value indicating whether this object has the checked for sync flags stored
		/// </summary>
		public bool HasPushed
		{
			get { return (checkedObjectList != null); }
		}
		#endregion Recompare

		#region Dependency

		/// <summary>
		/// Check if one object is need parent
		/// This function skip parent which not contain inside and setup for case:
		///   - when parent script action is Alter and child script action is Owner (ignore Owner action for database)
		///   - when object is UDDT and IgnoreUserDefinedDataTypes checked
		///   - when object is bound rules and IgnoreBoundRules checked
		///   - when object is bound rules and IgnoreBoundDefaults checked
		/// </summary>
		/// <param name="obj">The object</param>
		/// <param name="parent">The parent object</param>
		/// <returns>True if need check parent object</returns>
		private bool NeedAddParent(CatalogObject obj, CatalogObject parent)
		{
			// A change whose only difference is the owner never pulls in a parent, unless that
			// parent is the database itself.
			if (obj.Diff.Get().Length == 1 && obj.Diff.Get()[0] == DiffCode.Owner && parent.ObjectClass != SqlObjClass.Database)
				return false;

			if (obj.ObjectClass == SqlObjClass.UserDefinedDataType && parent.ObjectClass == SqlObjClass.Schema && currentProject.Options.IgnoreUserDefinedDataTypes)
				return false;

			// Unlike the two checks above, this one tolerates a null parent, so the order of these
			// checks matters if null parents can reach here.
			if (parent != null && parent.ObjectClass == SqlObjClass.UserDefinedDataType && obj.ObjectClass == SqlObjClass.Rule && currentProject.Options.IgnoreBoundRules)
				return false;

			if (parent != null && parent.ObjectClass == SqlObjClass.UserDefinedDataType && obj.ObjectClass == SqlObjClass.Default && currentProject.Options.IgnoreBoundDefaults)
				return false;

			return true;
		}

		/// <summary>
		/// Check if one object is need checked dependency object
		/// This function skip dependares which not contain inside and setup for case:
		///	  - when object is UDDT and IgnoreUserDefinedDataTypes checked
		///	  - when object is bound rules and IgnoreBoundRules checked
		///	  - when object is bound rules and IgnoreBoundDefaults checked
		/// </summary>
		/// <param name="objParent">The parent object</param>
		/// <param name="dep">The dependency object</param>
		/// <returns>True if need check dependency object</returns>
		private bool NeedAddNewDep(CatalogObject objParent, SelsaRen.Common.Dependency.Dependency dep)
		{
			CatalogObject objDep = null;

			// first search current item type
			SqlObjClass objDeptype = DatabaseMetadataCatalog.ItemClassToSqlObjClass(dep.ObjectType);
			// A known class gives a direct key lookup. Otherwise every item class is tried, and
			// the first match wins.
			if (objDeptype != SqlObjClass.None)
			{
				if (!String.IsNullOrEmpty(dep.ObjectName))
				{
					string key = MatchedObjectsCollection.BuildCollectionKey(objDeptype, dep.SchemaName, dep.ObjectName);
					objDep = Objects[key] as CatalogObject;
				}
			}
			// serach in other item types
			else
			{
				foreach (SelsaRen.Common.Dependency.ItemClass dependantItemClass in Enum.GetValues(typeof(SelsaRen.Common.Dependency.ItemClass)))
				{
					SqlObjClass dependantObjClass = DatabaseMetadataCatalog.ItemClassToSqlObjClass(dependantItemClass);
					if (dependantObjClass != SqlObjClass.None && !String.IsNullOrEmpty(dep.ObjectName))
					{
						string key = MatchedObjectsCollection.BuildCollectionKey(dependantObjClass, dep.SchemaName, dep.ObjectName);
						objDep = Objects[key] as CatalogObject;
						if (objDep != null)
							break;
					}
				}
			}

			// search without schema
			if (objDep == null)
			{
				// Fallback for schemaless objects: matches on Name1 or Name2 alone. The loop does
				// not break, so when several objects share the name, the last match in Objects
				// wins.
				foreach (CatalogObject obj in Objects)
				{
					// check for schemaless object
					if (obj.Name1 == dep.ObjectName || obj.Name2 == dep.ObjectName)
						objDep = obj;
				}
			}

			if (objDep != null && objParent.ObjectClass == SqlObjClass.UserDefinedDataType && objDep.ObjectClass == SqlObjClass.Rule && currentProject.Options.IgnoreBoundRules)
				return false;

			if (objDep != null && objParent.ObjectClass == SqlObjClass.UserDefinedDataType && objDep.ObjectClass == SqlObjClass.Schema && currentProject.Options.IgnoreUserDefinedDataTypes)
				return false;

			if (objDep != null && objParent.ObjectClass == SqlObjClass.UserDefinedDataType && objDep.ObjectClass == SqlObjClass.Default && currentProject.Options.IgnoreBoundDefaults)
				return false;

			return true;
		}

		/// <summary>
		/// Return this object is displayed on the synchronize tab (with checkbox or icon).
		/// </summary>
		/// <param name="obj"></param>
		/// <returns></returns>
		public static bool AllowSync(CatalogObject obj)
		{
			// System objects are shown only when they are roles or types.
			return !obj.IsSystemObject || obj.ObjectClass == SqlObjClass.Role ||
				   obj.ObjectClass == SqlObjClass.Type;
		}

		/// <summary>
		/// Investigate dependencies
		/// </summary>
		private bool InvestigateDependencies()
		{
			//Should invstigate dependency, or not
			if (currentProject.DoNotUseParser)
			{
				return false;
			}

			//If the project has nothing to sync
			if (!HasObjectsToSynchronize)
				return false;

			//Start with the group of already fully compared objects
			ArrayList toCheck = new ArrayList(Objects.Count);
			foreach (CatalogObject obj in Objects)
			{
				obj.DependentActions.List.Clear();
				if (obj.Compared && AllowSync(obj))
				{
					toCheck.Add(obj);
				}
			}

			SortedList<string, ParentDep> reqDependencies = new SortedList<string, ParentDep>();
			SortedList<string, ParentDep> reqParents = new SortedList<string, ParentDep>();
			SortedList<string, string> incompatibilityParents = new SortedList<string, string>();
			List<CatalogObject> finished = new List<CatalogObject>();
			//Treat reqParents and incompatibilityParents separately
			while (toCheck.Count > 0)
			{
				reqDependencies.Clear();

				//First iterate over all the objects, to see what dependencies should
				//be looked up
				foreach (CatalogObject obj in Objects)
				{
					if (obj.Compared)
					{
						if (obj.InSource && currentProject.SourceDatabase.Parser != null)
						{
							//"Object does not exist" error received when dependent objects' checkbox is unchecked
							if (currentProject.Options.IncludeDependentObjects)
							{
								FillNewDependencies(reqDependencies, obj);
							}
						}

						//Then go for the parents check
						if (obj.InDestination && currentProject.DestinationDatabase.Parser != null && !finished.Contains(obj))
						{
							if (FillParents(reqParents, incompatibilityParents, obj))
							{
								finished.Add(obj);
							}
						}
					}
				}

				// Cleared before the handlers run, so the next pass only checks objects added
				// during this pass.
				toCheck.Clear();

				if (currentProject.Options.IncludeDependentObjects)
				{
					HandleNewDependencies(toCheck, reqDependencies);
				}

				HandleParents(toCheck, reqParents, currentProject.Options.IncludeDependentObjects);
			}

			// Any object that picked up dependent actions is ticked for sync. In exclude-list
			// mode, the flag means "skip", so it is set to false instead.
			foreach (CatalogObject obj in Objects)
			{
				if (obj.DependentActions.List.Count > 0)
				{
					if (currentProject.Options.CommonGeneral.TreatSyncListAsExclude)
					{
						obj.CheckedForSynchronize = false;
					}
					else
					{
						obj.CheckedForSynchronize = true;
					}
				}
			}

			return true;
		}

		#endregion Dependency
	}
}
