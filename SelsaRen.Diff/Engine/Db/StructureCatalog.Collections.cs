/*
 * Turns the matched schema objects of a comparison into synchronization scripts, warnings,
 * selection and filter XML, and log output. Each SynchronizeCollection overload walks one
 * matched-object collection and lets every object selected for the script and allowed by AllowSync
 * build its own script text. The output goes either to a stream, to a SortedList keyed by drop or
 * create order, or to separate before and after lists. The warning methods run ahead of script
 * building and add entries to CurrentProject.Warnings. In command-line mode, an invalid procedure
 * dependency throws instead. Most collection-style members simply forward to the Objects
 * collection.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Globalization;
using System.Text;
using SelsaRen.Common.Cli;
using SelsaRen.Common.Logging;
using SelsaRen.Common.Scripting;
using SelsaRen.Diff.Properties;
using SelsaRen.Diff.Common;
using SelsaRen.Diff.Engine.Db.CatalogObjects;
using SelsaRen.Diff.Engine.Comments;
using SelsaRen.Diff.Engine.Helper;
using SelsaRen.Diff.ObjectModel;
using SelsaRen.Common.Db;
using SelsaRen.Common.Dependency;

namespace SelsaRen.Diff.Engine.Db
{
	public partial class StructureCatalog : IStructureCatalog
	{
		/// <summary>
		/// Checks each stored procedure that will be scripted for dependencies that resolve to no
		/// catalog object. The GUI gets a high-priority warning for each one. The command line
		/// throws CliException with code 17 at the first one, which aborts the run.
		/// </summary>
		private void GenerateWarningsForInvalidObjectsInProcs()
		{
			if (CurrentProject.Options.IgnoreInvalidObjects)
			{
				return;
			}
			foreach (CatalogObject item in Objects)
			{
				if (item.ObjectClass == SqlObjClass.StoredProcedure && item.Compared && AllowSync(item) && item.IncludeInSyncScript)
				{
					// Source-side objects are preferred. A procedure that exists only in the
					// destination is checked against the destination database's dependencies.
					SqlObject sqlObject = item.InSource ? item.SqlObjectSource : item.SqlObjectDestination;
					DependencyArray dependencyArray = item.InSource ? CurrentProject.SourceDatabase.GetObjectDependencies(sqlObject) : CurrentProject.DestinationDatabase.GetObjectDependencies(sqlObject);
					if (dependencyArray == null)
					{
						continue;
					}
					foreach (Dependency dependency in dependencyArray)
					{
						if (GetCatalogObjectFromDependency(dependency) == null)
						{
							// Builds the displayed name, e.g. schema "dbo" and object "X" give
							// "[dbo].[X]", assuming SquareQuoted brackets the name. With no
							// schema, only the quoted name is shown.
							string dependencyName = SqlHelper.SquareQuoted(dependency.ObjectName);
							if (!string.IsNullOrEmpty(dependency.SchemaName))
							{
								dependencyName = $"[{dependency.SchemaName}].{dependencyName}";
							}
							string message = string.Format(GuiStrings.ProcHasInvalidObject, item.InSource ? item.QualifiedName1 : item.QualifiedName2, dependencyName);
							// Marks dependencies that are system objects or live in
							// INFORMATION_SCHEMA, but only while the ignore-system-objects option
							// is on. For these, the message adds a hint on how to include them.
							bool isIgnoredSystemObject = (dependency.IsSystemObject || string.Equals(dependency.SchemaName, "INFORMATION_SCHEMA", StringComparison.OrdinalIgnoreCase)) && SelsaRen.Diff.UI.Commons.CurrentProjectOptions.IgnoreSystemObjects;
							if (CoreProject.IsGuiMode)
							{
								if (isIgnoredSystemObject)
								{
									message += "\r\nUncheck the System objects option under the Ignore comparison options in the Options tab to include system objects in the comparison and synchronization";
								}
								Warning warning = new Warning(message);
								warning.Priority = WarningPriority.High;
								warning.SrcObject = sqlObject;
								warning.ObjectName = sqlObject.QualifiedName;
								CurrentProject.Warnings.Add(warning);
							}
							else
							{
								if (isIgnoredSystemObject)
								{
									message += "\r\nRemove the iso value from the /ignore_general switch to include system objects in the comparison and synchronization";
								}
								else
								{
									message += "\r\nInvalid object is recognized. Use /ignore_general:iio switch in order to ignore invalid objects";
								}
								throw new CliException(17, message);
							}
						}
					}
				}
			}
		}

		public DelegateAddModificationScript AddModificationScript
		{
			get
			{
				return addModificationScript;
			}
			set
			{
				addModificationScript = value;
			}
		}

		public DelegateAddModificationScript AddModificationScriptOnStart
		{
			get
			{
				return addModificationScriptOnStart;
			}
			set
			{
				addModificationScriptOnStart = value;
			}
		}

		public IMatchedObjectsCollection Objects => objects;

		/// <summary>
		/// Combines the filter XML of every structure collection under one DiffFilterByCollection
		/// root. The setter splits it back apart in the same shape.
		/// </summary>
		public string DifferencesFilterAsXml
		{
			get
			{
				StringBuilder stringBuilder = new StringBuilder("<DiffFilterByCollection>\r\n");
				foreach (IStructureCollection value in CollectionsByObjectClass.Values)
				{
					stringBuilder.Append(value.DifferencesFilterAsXml);
				}
				stringBuilder.Append("</DiffFilterByCollection>");
				return stringBuilder.ToString();
			}
			set
			{
				// An empty or null value leaves all existing collection filters unchanged.
				if (string.IsNullOrEmpty(value))
				{
					return;
				}
				XmlDocument xmlDocument = new XmlDocument();
				xmlDocument.LoadXml(value);
				foreach (XmlElement childNode in xmlDocument.DocumentElement.ChildNodes)
				{
					if (childNode.HasAttribute("ObjectClass"))
					{
						// ObjectClass is stored as the numeric value of SqlObjClass. A non-numeric
						// attribute makes ulong.Parse throw.
						SqlObjClass type = (SqlObjClass)ulong.Parse(childNode.GetAttribute("ObjectClass"));
						// Classes without a collection, or whose collection is not an
						// IStructureCollection, are skipped silently.
						IStructureCollection structureCollection = CollectionByType(type) as IStructureCollection;
						if (structureCollection != null)
						{
							structureCollection.DifferencesFilterAsXml = childNode.OuterXml;
						}
					}
				}
			}
		}

		public string SyncMessage
		{
			get
			{
				return syncMessage;
			}
			set
			{
				syncMessage = value;
			}
		}

		/// <summary>
		/// Stream variant: every selected and allowed object writes its script, in enumeration
		/// order, straight into the caller's writer.
		/// </summary>
		private void SynchronizeCollection(IMatchedObjectsCollection dict, StreamWriter script)
		{
			int index = 0;
			// A null or empty collection produces nothing, not even the progress message.
			if (dict != null && dict.Count > 0)
			{
				int syncCount = 0;
				// The first pass only counts scriptable objects, so that the "synchronizing"
				// message is shown only when at least one will actually be scripted.
				foreach (CatalogObject item in dict)
				{
					if (item.IncludeInSyncScript && AllowSync(item))
					{
						syncCount++;
					}
				}
				if (syncCount > 0 && CoreProject.IsGuiMode)
				{
					CurrentProject.Message(string.Format(Properties.strings.Synchronizing, dict.Caption));
				}
				index = 0;
				foreach (CatalogObject catalogObject in dict)
				{
					// Post-increment means cancellation is checked before items 0, 100, 200 and so
					// on. A collection of 250 objects is checked three times.
					if (index++ % 100 == 0)
					{
						CurrentProject.CheckCancel();
					}
					if (catalogObject.IncludeInSyncScript && AllowSync(catalogObject))
					{
						currentProject.UpdateTotalProgress();
						if (CoreProject.IsGuiMode)
						{
							currentProject.UpdateProgress(string.Format(CultureInfo.CurrentCulture, Properties.strings.Synchronizing, catalogObject.QualifiedNameSource ?? catalogObject.QualifiedNameDestination));
						}
						catalogObject.BuildSyncScript(script);
					}
				}
			}
		}

		/// <summary>
		/// Ordered variant: each script goes into a SortedList keyed by the object's DropOrder when
		/// generateDrop is true, or by CreateOrder otherwise. SortedList.Add throws on a repeated
		/// key, so the order values of the scripted objects must be distinct.
		/// </summary>
		private void SynchronizeCollection(IMatchedObjectsCollection dict, SortedList<long, string> scripts, bool generateDrop)
		{
			int index = 0;
			if (dict != null && dict.Count > 0)
			{
				int syncCount = 0;
				foreach (CatalogObject item in dict)
				{
					if (item.IncludeInSyncScript && AllowSync(item))
					{
						syncCount++;
					}
				}
				if (syncCount > 0 && CoreProject.IsGuiMode)
				{
					CurrentProject.Message(string.Format(Properties.strings.Synchronizing, dict.Caption));
				}
				index = 0;
				foreach (CatalogObject catalogObject in dict)
				{
					if (index++ % 100 == 0)
					{
						CurrentProject.CheckCancel();
					}
					// The drop pass takes only objects that exist in the destination alone. The
					// create pass takes every other scriptable object, so each object lands in
					// exactly one of the two passes.
					if (catalogObject.IncludeInSyncScript && AllowSync(catalogObject) && ((generateDrop && catalogObject.InDestinationOnly) || (!generateDrop && !catalogObject.InDestinationOnly)))
					{
						currentProject.UpdateTotalProgress();
						if (CoreProject.IsGuiMode)
						{
							currentProject.UpdateProgress(string.Format(CultureInfo.CurrentCulture, Properties.strings.Synchronizing, catalogObject.QualifiedNameSource ?? catalogObject.QualifiedNameDestination));
						}
						// Records the summary count before building, so that any summaries the
						// object adds during BuildSyncScript can be found afterwards.
						int count = CurrentProject.Summaries.Count;
						MemoryStream memoryStream = new MemoryStream();
						StreamWriter streamWriter = new StreamWriter(memoryStream);
						catalogObject.BuildSyncScript(streamWriter);
						streamWriter.Flush();
						// The stream must be flushed and rewound before it is read back. Otherwise
						// buffered text would be missing from the captured script.
						memoryStream.Seek(0L, SeekOrigin.Begin);
						ScriptFormatProvider.MemoryStreamToString(memoryStream, out var script);
						streamWriter.Close();
						long topOrder;
						if (generateDrop)
						{
							scripts.Add(catalogObject.DropOrder, script);
							topOrder = catalogObject.DropOrder;
						}
						else
						{
							scripts.Add(catalogObject.CreateOrder, script);
							topOrder = catalogObject.CreateOrder;
						}
						if (CurrentProject.Summaries.Count > count)
						{
							// Tags only the newly added summaries with this object's order. For
							// example, if the count goes from 5 to 7, the summaries at indexes 6
							// and 5 get topOrder.
							for (int summaryIndex = CurrentProject.Summaries.Count - 1; summaryIndex >= count; summaryIndex--)
							{
								Summary summary = currentProject.Summaries.Summaries.GetByIndex(summaryIndex) as Summary;
								summary.TopOrder = topOrder;
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Before/after variant: Synchronize returns one script for the before list, keyed by
		/// DropOrder, and one for the after list, keyed by CreateOrder. Empty scripts are not
		/// added.
		/// </summary>
		private void SynchronizeCollection(IMatchedObjectsCollection dict, SortedList scriptBefore, SortedList scriptAfter)
		{
			int index = 0;
			if (dict != null && dict.Count > 0)
			{
				int syncCount = 0;
				foreach (CatalogObject item in dict)
				{
					if (item.IncludeInSyncScript && AllowSync(item))
					{
						syncCount++;
					}
				}
				if (syncCount > 0)
				{
					Logger.Info("Synchronizing " + syncCount + " " + dict.Caption);
				}
				index = 0;
				foreach (CatalogObject catalogObject in dict)
				{
					if (index++ % 100 == 0)
					{
						CurrentProject.CheckCancel();
					}
					if (catalogObject.IncludeInSyncScript && AllowSync(catalogObject))
					{
						currentProject.UpdateTotalProgress();
						if (CoreProject.IsGuiMode)
						{
							currentProject.UpdateProgress(string.Format(CultureInfo.CurrentCulture, Properties.strings.Synchronizing, catalogObject.QualifiedNameSource ?? catalogObject.QualifiedNameDestination));
						}
						catalogObject.Synchronize(out var script, out var script2);
						// If an earlier object already used the same order value, this object's
						// script is skipped instead of replacing it, so the first object with a
						// given key wins.
						if (script != null && script.Length > 0 && !scriptBefore.ContainsKey(catalogObject.DropOrder))
						{
							scriptBefore.Add(catalogObject.DropOrder, script);
						}
						if (script2 != null && script2.Length > 0 && !scriptAfter.ContainsKey(catalogObject.CreateOrder))
						{
							scriptAfter.Add(catalogObject.CreateOrder, script2);
						}
					}
				}
			}
		}

		/// <summary>
		/// Warns about CLR (assembly-based) types. At script levels below 90 or Azure, every
		/// selected source assembly type gets a cannot-sync warning.
		/// </summary>
		private void GenerateWarningsForTypes()
		{
			if ((int)currentProject.SynchronizeCompatibilityLevel < 90 || currentProject.SynchronizeCompatibilityLevel == ScriptCompatibilityLevel.Azure)
			{
				IMatchedObjectsCollection matchedObjectsCollection = CollectionByType(SqlObjClass.Type);
				foreach (CatalogObject item in matchedObjectsCollection)
				{
					if (!item.IncludeInSyncScript || !item.InSource || !(item.SqlObjectSource is Sql2005Type sql2005Type) || !sql2005Type.IsAssemblyType)
					{
						continue;
					}
					if (currentProject.SynchronizeCompatibilityLevel == ScriptCompatibilityLevel.Azure)
					{
						currentProject.Warnings.Add(WarningType.CannotSyncClrToAzure, SqlHelper.BuildQualifiedName(sql2005Type.Owner, sql2005Type.Name), sql2005Type);
					}
					else
					{
						currentProject.Warnings.Add(WarningType.CannotSyncClrTo2000, SqlHelper.BuildQualifiedName(sql2005Type.Owner, sql2005Type.Name), sql2005Type);
					}
				}
			}
			else
			{
				// At other levels, it warns when a selected source assembly type has the same
				// AssemblyName and AssemblyClass as an unselected assembly type that stays in the
				// destination. Such a pair would leave two types over one CLR class.
				IMatchedObjectsCollection matchedObjectsCollection2 = CollectionByType(SqlObjClass.Type);
				List<Sql2005Type> createdClrTypes = new List<Sql2005Type>();
				List<Sql2005Type> keptClrTypes = new List<Sql2005Type>();
				foreach (CatalogObject catalogObject in matchedObjectsCollection2)
				{
					if (catalogObject.IncludeInSyncScript && !catalogObject.IsSystemObject && catalogObject.InSource && catalogObject.SqlObjectSource is Sql2005Type createdClrType && createdClrType.IsAssemblyType)
					{
						createdClrTypes.Add(createdClrType);
					}
					if (!catalogObject.IncludeInSyncScript && !catalogObject.IsSystemObject && catalogObject.InDestination && catalogObject.SqlObjectDestination is Sql2005Type keptClrType && keptClrType.IsAssemblyType)
					{
						keptClrTypes.Add(keptClrType);
					}
				}
				// Both lists must be non-empty for any pair to exist. For example, two created
				// types and one kept type on the same assembly class produce two warnings, one per
				// created type.
				if (keptClrTypes.Count <= 0 || createdClrTypes.Count <= 0)
				{
					return;
				}
				{
					foreach (Sql2005Type createdType in createdClrTypes)
					{
						foreach (Sql2005Type keptType in keptClrTypes)
						{
							if (createdType.AssemblyName == keptType.AssemblyName && createdType.AssemblyClass == keptType.AssemblyClass)
							{
								currentProject.Warnings.Add(WarningType.CreatingDuplicateClrType, createdType.QualifiedName, createdType.AssemblyClass, createdType);
							}
						}
					}
					return;
				}
			}
		}

		/// <summary>
		/// At levels below 105, warns for each selected source credential whose ProviderName is
		/// null or empty.
		/// </summary>
		private void GenerateWarningsForCredentials2008()
		{
			if ((int)currentProject.SynchronizeCompatibilityLevel >= 105)
			{
				return;
			}
			IMatchedObjectsCollection matchedObjectsCollection = CollectionByType(SqlObjClass.DatabaseCredential);
			foreach (CatalogObject item in matchedObjectsCollection)
			{
				if (item.IncludeInSyncScript && item.InSource && item.SqlObjectSource is Sql2008Credential sql2008Credential && string.IsNullOrEmpty(sql2008Credential.ProviderName))
				{
					currentProject.Warnings.Add(WarningType.CredentialProviderNameIsNotSupportedIn2005, sql2008Credential.QualifiedName, sql2008Credential);
				}
			}
		}

		/// <summary>
		/// At levels below 105, excluding Azure, each selected source table type gets a warning.
		/// </summary>
		private void GenerateWarningsForTypes2008()
		{
			if ((int)currentProject.SynchronizeCompatibilityLevel >= 105 || currentProject.SynchronizeCompatibilityLevel == ScriptCompatibilityLevel.Azure)
			{
				return;
			}
			IMatchedObjectsCollection matchedObjectsCollection = CollectionByType(SqlObjClass.Type);
			foreach (CatalogObject item in matchedObjectsCollection)
			{
				if (item.IncludeInSyncScript && item.InSource && item.SqlObjectSource is Sql2008Type sql2008Type && sql2008Type.IsTableType)
				{
					currentProject.Warnings.Add(WarningType.CannotSyncTableTypeTo2005, sql2008Type.QualifiedName, sql2008Type);
				}
			}
		}

		/// <summary>
		/// At levels below 105, warns when the selected source assemblies include one named
		/// Microsoft.SqlServer.Types.
		/// </summary>
		private void GenerateWarnings2008()
		{
			if ((int)currentProject.SynchronizeCompatibilityLevel >= 105)
			{
				return;
			}
			IMatchedObjectsCollection matchedObjectsCollection = CollectionByType(SqlObjClass.Assembly);
			foreach (CatalogObject item in matchedObjectsCollection)
			{
				if (item.IncludeInSyncScript && item.InSource && item.SqlObjectSource is Sql2008Assembly sqlObjectSource && item.Name == "Microsoft.SqlServer.Types")
				{
					currentProject.Warnings.Add(WarningType.MicrosoftSqlServerTypesAssemblyCouldNotBeScripted, item.NameSource, sqlObjectSource);
				}
			}
		}

		/// <summary>
		/// Runs all type-related warnings first, then scripts the types collection. A special path
		/// is used when the destination version is below 90 and not an Azure value, while the
		/// script compatibility is 90 or higher.
		/// </summary>
		private void SynchronizeTypes(IMatchedObjectsCollection dict, SortedList scriptBefore, SortedList scriptAfter)
		{
			GenerateWarningsForTypes();
			GenerateWarningsForTypes2008();
			GenerateWarnings2008();
			if (currentProject.DestinationDatabase.DbVersion < 90 && currentProject.DestinationDatabase.DbVersion != (int)ScriptCompatibilityLevel.Azure && currentProject.DestinationDatabase.DbVersion != (int)ScriptCompatibilityLevel.AzureV12 && (int)currentProject.Options.ScriptCompatibility >= 90)
			{
				if (dict != null && dict.Count > 0)
				{
					int syncCount = 0;
					foreach (CatalogObject item in dict)
					{
						if (item.IncludeInSyncScript && AllowSync(item))
						{
							syncCount++;
						}
					}
					if (syncCount > 0 && CoreProject.IsGuiMode)
					{
						CurrentProject.Message(string.Format(Properties.strings.Synchronizing, dict.Caption));
					}
					foreach (CatalogObject catalogObject in dict)
					{
						// Unlike SynchronizeCollection, this path checks cancellation on every
						// object. It skips system objects rather than asking AllowSync, and it
						// updates progress even outside GUI mode.
						CurrentProject.CheckCancel();
						if (!catalogObject.IncludeInSyncScript || catalogObject.IsSystemObject)
						{
							continue;
						}
						currentProject.UpdateTotalProgress();
						currentProject.UpdateProgress(string.Format(CultureInfo.CurrentCulture, Properties.strings.Synchronizing, catalogObject.QualifiedNameSource ?? catalogObject.QualifiedNameDestination));
						ScriptCompatibilityLevel savedCompatibility = currentProject.Options.ScriptCompatibility;
						if (catalogObject.InSource && catalogObject.SqlObjectSource is Sql2005Type typeBefore && typeBefore.IsAssemblyType)
						{
							// For an assembly type, the script level is lowered to the destination
							// version just for this object. Afterwards the value it had before is
							// put back.
							currentProject.Options.ScriptCompatibility = (ScriptCompatibilityLevel)currentProject.DestinationDatabase.DbVersion;
						}
						catalogObject.Synchronize(out var script, out var script2);
						// There is no duplicate-key check here, so scripts from two types sharing
						// a DropOrder or CreateOrder make SortedList.Add throw.
						if (script != null && script.Length > 0)
						{
							scriptBefore.Add(catalogObject.DropOrder, script);
						}
						if (script2 != null && script2.Length > 0)
						{
							scriptAfter.Add(catalogObject.CreateOrder, script2);
						}
						if (catalogObject.InSource && catalogObject.SqlObjectSource is Sql2005Type typeAfter && typeAfter.IsAssemblyType)
						{
							currentProject.Options.ScriptCompatibility = savedCompatibility;
						}
					}
				}
			}
			else
			{
				// Every other combination of versions uses the ordinary before/after path.
				SynchronizeCollection(dict, scriptBefore, scriptAfter);
			}
		}

		/// <summary>
		/// Azure levels defer to CompatibilityHelper. Below 90, a fixed list of object classes is
		/// rejected. Every other class, and every class at levels of 90 or higher, is accepted.
		/// </summary>
		private static bool IsObjectTypeCompatible(SqlObjClass objClass, ScriptCompatibilityLevel compatibility)
		{
			if (compatibility == ScriptCompatibilityLevel.Azure)
			{
				return CompatibilityHelper.IsTypeAzureCompatible(objClass);
			}
			if (compatibility == ScriptCompatibilityLevel.AzureV12)
			{
				return CompatibilityHelper.IsTypeAzureV12Compatible(objClass);
			}
			if ((int)compatibility < 90 && (objClass == SqlObjClass.Assembly || objClass == SqlObjClass.AssemblyFile || objClass == SqlObjClass.FullTextCatalog || objClass == SqlObjClass.DatabaseCredential || objClass == SqlObjClass.ServiceQueue || objClass == SqlObjClass.ServiceRoute || objClass == SqlObjClass.Sequence || objClass == SqlObjClass.ServiceMessageType || objClass == SqlObjClass.Synonym || objClass == SqlObjClass.PartitionFunction || objClass == SqlObjClass.PartitionScheme || objClass == SqlObjClass.DatabaseAuditSpec || objClass == SqlObjClass.ServerAuditSpec || objClass == SqlObjClass.ServerAudit || objClass == SqlObjClass.CryptoKeyAsymmetric || objClass == SqlObjClass.CryptoKeySymmetric || objClass == SqlObjClass.GenericContainer || objClass == SqlObjClass.DatabaseAndServerRoleMemberships || objClass == SqlObjClass.ServerTrigger || objClass == SqlObjClass.EventNotificationOnServer || objClass == SqlObjClass.EventNotification))
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// Builds the script header that lists scripted objects per collection. Each collection
		/// with included items adds its lowercased caption and a comma-separated list of
		/// FriendlyFullName values, e.g. "    tables:" followed by "        [dbo].[A], [dbo].[B]".
		/// </summary>
		private string SynchronizationObjectList(bool isRollback)
		{
			StringBuilder stringBuilder = new StringBuilder();
			if (isRollback)
			{
				stringBuilder.Append(Properties.strings.RollbackScriptDescription);
			}
			else
			{
				stringBuilder.Append(Properties.strings.SchemaSynchronizationScriptForObjects);
			}
			foreach (SqlObjClass key in CollectionsByObjectClass.Keys)
			{
				StringBuilder stringBuilder2 = new StringBuilder();
				IMatchedObjectsCollection matchedObjectsCollection = CollectionByType(key);
				// Keys that have no collection, and collections whose items are all excluded from
				// the header, add nothing.
				if (matchedObjectsCollection != null)
				{
					foreach (CatalogObject item in matchedObjectsCollection)
					{
						if (item.NeedToIncludeInScriptHeader)
						{
							if (stringBuilder2.Length > 0)
							{
								stringBuilder2.Append(", ");
							}
							stringBuilder2.Append(item.FriendlyFullName);
						}
					}
					if (stringBuilder2.Length > 0)
					{
						stringBuilder.AppendFormat("\r\n    {0}:\r\n        {1}\r\n", matchedObjectsCollection.Caption.ToLower(), stringBuilder2.ToString());
					}
				}
			}
			stringBuilder.Append("\r\n");
			return stringBuilder.ToString();
		}

		public bool SetCheck(bool check)
		{
			return Objects.SetCheck(check);
		}

		/// <summary>
		/// Only objects that were compared and found different are changed. Equal or uncompared
		/// objects keep their flag, and the method always returns true.
		/// </summary>
		public bool SetCheckForSynchronize(bool check)
		{
			foreach (IMatchedObject @object in Objects)
			{
				if (@object.Compared && !@object.Equal)
				{
					@object.CheckedForSynchronize = check;
				}
			}
			return true;
		}

		/// <summary>
		/// Write-only: reading throws DiffApplicationException, while setting pushes the value to
		/// every collection.
		/// </summary>
		public bool CompareAll
		{
			get
			{
				throw new DiffApplicationException(Properties.strings.PropertyCheckAllBeforeCompareNotSupported);
			}
			set
			{
				foreach (IMatchedObjectsCollection collection in CollectionsByObjectClass.Values)
				{
					collection.CompareAll = value;
				}
			}
		}

		public bool Contains(string key)
		{
			return Objects.Contains(key);
		}

		public bool Contains(string type, string owner, string name)
		{
			return Objects.Contains(type, owner, name);
		}

		public bool Contains(string owner, string name)
		{
			return Objects.Contains(owner, name);
		}

		public bool Add(IMatchedObject obj)
		{
			return Objects.Add(obj);
		}

		/// <summary>
		/// Removing by key is not supported and always throws.
		/// </summary>
		public bool Remove(string key)
		{
			throw new NotSupportedException();
		}

		public IMatchedObject this[string key]
		{
			get
			{
				return Objects[key];
			}
			set
			{
				Objects[key] = value;
			}
		}

		public IMatchedObject this[int key]
		{
			get
			{
				return Objects[key];
			}
			set
			{
				Objects[key] = value;
			}
		}

		public IDictionary AsIDictionary => Objects.AsIDictionary;

		public ICollection AsICollection => Objects.AsICollection;

		public bool SetCheck(string owner, string name, bool check)
		{
			return Objects.SetCheck(owner, name, check);
		}

		/// <summary>
		/// Delegates to ResetCheckedForComparison on the Objects collection.
		/// </summary>
		public bool ReverseCheck()
		{
			return Objects.ResetCheckedForComparison();
		}

		public bool HasObjectsToCompare => Objects.HasObjectsToCompare;

		/// <summary>
		/// Stops at the first object included in the sync script. Each object is cast to
		/// ComparedObject while enumerating.
		/// </summary>
		public bool HasObjectsToSynchronize
		{
			get
			{
				foreach (ComparedObject comparedObject in Objects)
				{
					if (comparedObject.IncludeInSyncScript)
					{
						return true;
					}
				}
				return false;
			}
		}

		/// <summary>
		/// Applies a saved selection profile. An OptionGroup child loads the whole profile text
		/// into the load options. Every other child element is offered to every collection, and
		/// each collection picks out what applies to it.
		/// </summary>
		public void UpdateSelection(string checkedAsXml, bool ignoreNewObjects, long bitwise = 0L)
		{
			if (string.IsNullOrEmpty(checkedAsXml))
			{
				return;
			}
			try
			{
				XmlDocument xmlDocument = new XmlDocument();
				xmlDocument.LoadXml(checkedAsXml);
				foreach (XmlElement childNode in xmlDocument.DocumentElement.ChildNodes)
				{
					if (childNode.Name == "OptionGroup")
					{
						currentProject.Options.Load.AsXml = checkedAsXml;
						continue;
					}
					foreach (SqlObjClass key in CollectionsByObjectClass.Keys)
					{
						this[key].UpdateSelection(childNode.OuterXml, ignoreNewObjects, 0L);
					}
				}
			}
			catch
			{
				throw new DiffApplicationException(Properties.strings.CouldNotReadSelectionProfile);
			}
		}

		/// <summary>
		/// Writes the profile in the shape UpdateSelection reads: a SelectionProfile root named
		/// after the runtime catalog type, then the load options, then each collection's
		/// checked-state XML.
		/// </summary>
		public string CheckedAsXml
		{
			get
			{
				StringBuilder stringBuilder = new StringBuilder("");
				stringBuilder.AppendFormat($"<SelectionProfile CatalogType=\"{GetType().Name}\">\r\n");
				stringBuilder.Append(currentProject.Options.Load.AsXml);
				foreach (SqlObjClass key in CollectionsByObjectClass.Keys)
				{
					stringBuilder.Append(this[key].CheckedAsXml);
				}
				stringBuilder.AppendFormat($"</SelectionProfile>\r\n");
				return stringBuilder.ToString();
			}
		}

		public void CopyTo(Array array, int index)
		{
			Objects.CopyTo(array, index);
		}

		public int Count => Objects.Count;

		public object SyncRoot => Objects.SyncRoot;

		public bool IsSynchronized => Objects.IsSynchronized;

		public IEnumerator GetEnumerator()
		{
			return Objects.GetEnumerator();
		}

		public void Include(string[] regExps)
		{
			Objects.Include(regExps);
		}

		public void Exclude(string[] regExps)
		{
			Objects.Exclude(regExps);
		}

		/// <summary>
		/// Closes both database connections, Database1 first and then Database2.
		/// </summary>
		public void DisconnectAll()
		{
			CurrentProject.Database1.CloseConnection();
			CurrentProject.Database2.CloseConnection();
		}

		public void Dispose()
		{
			// Dispose(bool) holds no cleanup, so disposing only suppresses finalization.
			Dispose(disposing: true);
			GC.SuppressFinalize(this);
		}

		protected void Dispose(bool disposing)
		{
		}

		/// <summary>
		/// Logs both sides' source info, then the comparison counts. The "n0" format adds
		/// current-culture group separators, e.g. 12345 becomes "12,345" under en-US.
		/// </summary>
		private void LogComparingDetails()
		{
			LogDatabaseInfo(currentProject.Database1);
			LogDatabaseInfo(currentProject.Database2);
			Logger.Info(SelsaRen.Diff.Properties.strings.ObjectsHaveBeenCompared + ":");
			Logger.Info("\tNumber of objects that are checked for comparison: {0}", currentProject.Catalog.CountCheckedForComparison.ToString("n0"));
			Logger.Info("\tNumber of objects only in source: {0}", currentProject.Catalog.CountMasterOnly.ToString("n0"));
			Logger.Info("\tNumber of objects only in destination: {0}", currentProject.Catalog.CountTargetOnly.ToString("n0"));
			Logger.Info("\tNumber of objects that are different: {0}", currentProject.Catalog.CountDiffer.ToString("n0"));
			Logger.Info("\tNumber of objects that are equal: {0}", currentProject.Catalog.CountEqual.ToString("n0"));
			Logger.Info("\tNumber of objects that are check for synchronization: {0}", currentProject.Catalog.CountCheckedForSynchronize.ToString("n0"));
		}

		/// <summary>
		/// Chooses the detail logger by data source type. Other types log only the side heading,
		/// and any exception while logging is swallowed, so logging cannot stop the comparison.
		/// </summary>
		private void LogDatabaseInfo(DatabaseMetadataCatalog dbCatalog)
		{
			try
			{
				if (dbCatalog.IsSource)
				{
					Logger.Info("Source info:");
				}
				else
				{
					Logger.Info("Destination info:");
				}
				switch (dbCatalog.DatabaseInfo.DiffSourceType)
				{
					case DiffDataSourceType.Database:
						LogDbInfo(dbCatalog);
						break;
					case DiffDataSourceType.Snapshot:
						LogSnapshotInfo(dbCatalog);
						break;
					case DiffDataSourceType.SourceControl:
						LogScInfo(dbCatalog);
						break;
					case DiffDataSourceType.ScriptFolder:
						LogScriptFolderInfo(dbCatalog);
						break;
				}
			}
			catch
			{
			}
		}

		private void LogSnapshotInfo(DatabaseMetadataCatalog dbCatalog)
		{
			Logger.Info("\tSource type: Snapshot");
			// Size is logged only when the snapshot file exists. Integer division truncates, so a
			// 1,500-byte file is shown as 1 KB.
			if (File.Exists(dbCatalog.DatabaseInfo.SnapshotFilename))
			{
				Logger.Info("\tSnapshot file name: '{0}'", dbCatalog.DatabaseInfo.SnapshotFilename);
				Logger.Info("\tSnapshot file size: {0} KB", (new FileInfo(dbCatalog.DatabaseInfo.SnapshotFilename).Length / 1024).ToString("n0"));
			}
		}

		private void LogScriptFolderInfo(DatabaseMetadataCatalog dbCatalog)
		{
			Logger.Info("\tSource type: Script folder");
			if (Directory.Exists(dbCatalog.ScriptFolderInfo.FolderPath))
			{
				Logger.Info("\tDirectory file path: '{0}'", dbCatalog.ScriptFolderInfo.FolderPath);
				DirectoryInfo directoryInfo = new DirectoryInfo(dbCatalog.ScriptFolderInfo.FolderPath);
				Logger.Info("\tDirectory size: {0} KB", (GetScriptFolderSize(directoryInfo) / 1024).ToString("n0"));
			}
		}

		/// <summary>
		/// Recursively sums the byte lengths of all files below the folder. For example, files of
		/// 1000 and 3000 bytes plus a subfolder holding 2048 bytes give 6048 bytes, which the
		/// caller logs as 5 KB.
		/// </summary>
		private long GetScriptFolderSize(DirectoryInfo directoryInfo)
		{
			long size = 0L;
			FileInfo[] files = directoryInfo.GetFiles();
			foreach (FileInfo fileInfo in files)
			{
				size += fileInfo.Length;
			}
			DirectoryInfo[] directories = directoryInfo.GetDirectories();
			foreach (DirectoryInfo subdirectory in directories)
			{
				size += GetScriptFolderSize(subdirectory);
			}
			return size;
		}
	}
}
