/*
 * Writes the structure synchronization script for the compared catalog into a caller-supplied
 * stream. While it writes, it renumbers the TopOrder of the summaries it produces so that the
 * summary list can be ordered to match the script. It temporarily overrides several project
 * options (script compatibility, IgnoreOptions, IncludeError, UseMappedOwners,
 * IgnoreExtendedProperties) and restores the saved ones when it finishes. Drop scripts and create
 * scripts are gathered in two ordered lists keyed by drop and create order, and each list is
 * written out in key order between fixed phases. Those phases cover the header and backup,
 * triggers, full-text objects, the per-class collections, tables and constraints, and the trailing
 * trigger and restore sections.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using SelsaRen.Common.Scripting;
using SelsaRen.Diff.Shared.Engine.Db.CatalogObjects;
using SelsaRen.Diff.Shared.Engine.Helper;

namespace
SelsaRen.Diff.Shared.Engine.Db
{
	public partial class StructureCatalog : IStructureCatalog,
	ICatalog,
	IMatchedObjectsCollection,
	ICollection,
	IEnumerable,
	IDisposable
	{
		/// <summary>
		/// Returns true when the script was generated or there was nothing to synchronize, and
		/// false when generation was cancelled through ECancelException. When isRollback is set,
		/// the USE statement targets the source database name and console progress is not started.
		/// The writer is flushed but never disposed, so the caller's stream stays open.
		/// </summary>
		public bool Synchronize(Stream stream, Encoding
			encoding, bool isRollback = false)
		{
			// Warning and summary counters are reset before the early return, so even an empty run
			// starts them from zero.
			SelsaRen.Diff.Shared.Engine.Comments.Warning
				.ClearCounter();
			SelsaRen.Diff.Shared.Engine.Comments.Summary
				.ClearCounter();
			// This returns before any option is changed, so nothing needs restoring on this path.
			if (!HasObjectsToSynchronize)
			{
				return true;
			}
			// Resets per-object flags that later loops rely on, for example
			// WarningForSplitTransactionWasGenerated, which limits each object to one
			// FulltextIndexAdded warning. For objects present on both sides, both sides are given
			// the destination owner as their mapped owner.
			foreach (CatalogObject catalogObject in Objects)
			{
				catalogObject.isUnbinded = false;
				catalogObject.WarningForSplitTransactionWasGenerated = false;
				if (catalogObject.InBoth)
				{
					currentProject.Options.UseMappedOwners = false;
					catalogObject.SqlObjectSource.MappedOwner
						= catalogObject.SqlObjectDestination.Owner;
					catalogObject.SqlObjectDestination.MappedOwner
						= catalogObject.SqlObjectDestination.Owner;
				}
			}
			// Shared counter that the loops below use to call CheckCancel on the 1st, 101st, 201st
			// item, and so on.
			int num = 0;
			// Saved here and restored in the finally block; generation itself runs at the
			// project's SynchronizeCompatibilityLevel.
			ScriptCompatibilityLevel scriptCompatibility
				= currentProject.Options.ScriptCompatibility;
			currentProject.Options.ScriptCompatibility
				= currentProject.SynchronizeCompatibilityLevel;
			bool ignoreOptions = currentProject.Options
				.IgnoreOptions;
			currentProject.Options.IgnoreOptions = false;
			if (currentProject.Options.IgnoreFileGroups)
			{
				currentProject.Options.IgnoreDataCompression
					= true;
			}
			bool result = true;
			StreamWriter streamWriter = new StreamWriter(stream,
				encoding);
			// The caller's IncludeError value. It is switched off for the preamble and for the
			// trailing sections, and it also decides whether full-text index creation is inspected
			// in the first table and view loops.
			bool includeError = currentProject.Options.IncludeError;
			try
			{
				// Order and dependency analysis is only run when HasPushed is false.
				if (!HasPushed)
				{
					InvestigateOrderAndDependencies();
				}
				AppLog.Info(Properties.strings.GeneratingSyncScript);
				CheckDependentTriggers();
				currentProject.Warnings.Clear();
				currentProject.Summaries.Clear();
				GenerateWarningsForNotLoadedObjects();
				GenerateWarningsForInvalidObjectsInProcs();
				GenerateWarningsForMemoryOptimizedObjects();
				// Progress totals are the checked object count plus one. Console progress is set
				// up only outside rollback generation.
				if (CoreProject.IsGuiMode)
				{
					currentProject.InitTotalProgress(SyncMessage,
						0, Objects.CountCheckedForSynchronize + 1);
				}
				else if (!isRollback)
				{
					currentProject.WriteLine(" ");
					currentProject.InitTotalProgress("Generating the synchronization script:",
						0, Objects.CountCheckedForSynchronize + 1);
				}
				currentProject.StageStart(ProgressStage.GenerationSyncScript,
					Objects.CountCheckedForSynchronize + 1);
				if (currentProject.Options.ScriptHeader
					.UseHeader)
				{
					streamWriter.Write(SqlHelper.TSQLScriptHeader(currentProject, SynchronizationObjectList(isRollback)));
				}
				string rollbackScript = string.Empty;
				string backupScript = string.Empty;
				// Backup and rollback scripts are produced only when the destination is not source
				// control or a script folder. For a live database they are also skipped when
				// DbVersion is -110 or -120, or when the destination is Amazon RDS.
				if (CurrentProject.DestinationDatabase
					.DatabaseInfo.DiffSourceType != DiffDataSourceType
					.SourceControl && CurrentProject.DestinationDatabase
					.DatabaseInfo.DiffSourceType !=
					DiffDataSourceType.ScriptFolder)
				{
					int sqlMajorVersion = (int)currentProject
						.DestinationDatabase.DbVersion;
					if (currentProject.DestinationDatabase
						.DatabaseInfo.DiffSourceType !=
						DiffDataSourceType.Database ||
						(sqlMajorVersion != -110 &&
						sqlMajorVersion != -120 &&
						!currentProject.DestinationDatabase
						.IsAmazonRds))
					{
						currentProject.Backup.BackupScript(out
							rollbackScript, out backupScript);
					}
				}
				// A non-empty rollback script is written right after the header and switches on
				// the complex error-handling block for all later scripting.
				if (rollbackScript.Length > 0)
				{
					streamWriter.Write(rollbackScript);
					currentProject.Options.UseComplexErrorHandlingBlock
						= true;
				}
				else
				{
					currentProject.Options.UseComplexErrorHandlingBlock
						= false;
				}
				// sortedList collects drop scripts keyed by drop order, and sortedList2 collects
				// create scripts keyed by create order. Both are SortedLists, so scripts are
				// written in ascending key order rather than in insertion order.
				SortedList sortedList = new SortedList();
				SortedList sortedList2 = new SortedList();
				// Same destination checks as the backup step, except that Amazon RDS does not
				// suppress the USE statement.
				if (CurrentProject.DestinationDatabase
					.DatabaseInfo.DiffSourceType != DiffDataSourceType
					.SourceControl && CurrentProject.DestinationDatabase
					.DatabaseInfo.DiffSourceType !=
					DiffDataSourceType.ScriptFolder)
				{
					int sqlMajorVersion = (int)currentProject
						.DestinationDatabase.DbVersion;
					if (currentProject.DestinationDatabase
						.DatabaseInfo.DiffSourceType !=
						DiffDataSourceType.Database ||
						((sqlMajorVersion != -110 &&
						sqlMajorVersion != -120)))
					{
						if (currentProject.Options
							.StructureSynchronization.ScriptUseForDatabase)
						{
							streamWriter.Write("USE {0}\r\n{1}",
								SqlHelper.SquareQuoted(isRollback ?
								CurrentProject.SourceDatabase
								.DatabaseInfo.DatabaseName :
								CurrentProject.DestinationDatabase
								.DatabaseInfo.DatabaseName),
								"GO\r\n");
						}
					}
				}
				streamWriter.Flush();
				// Scripts emitted before the error header are produced without per-statement error
				// handling; the saved value is put back after the drop and create lists are first
				// flushed.
				currentProject.Options.IncludeError = false;
				// With DisableDdlTriggers, database triggers are disabled here and re-enabled near
				// the end, after the main body.
				if (currentProject.Options.StructureSynchronization
					.DisableDdlTriggers)
				{
					streamWriter.Write(currentProject
						.DestinationDatabase.Catalog
						.GetDisableDDLTriggersScript());
					streamWriter.Flush();
				}
				// Trigger scripts are gathered by order key, separately from the drop and create
				// lists. Triggers are processed here with the flag false and again near the end
				// with the flag true.
				SortedList<long, string> actionLocalTriggerList
					= new SortedList<long, string>();
				SynchronizeCollection(this[SqlObjClass.LocalTrigger],
					actionLocalTriggerList, false);
				SynchronizeCollection(this[SqlObjClass
					.Trigger], actionLocalTriggerList,
					false);
				List<SelsaRen.Diff.Shared.Engine.Comments.Summary>
				sortedTopSummaryList
					= new List<SelsaRen.Diff.Shared.Engine.Comments.Summary>();
				foreach (SelsaRen.Diff.Shared.Engine.Comments.Summary item
					in currentProject.Summaries)
				{
					sortedTopSummaryList.Add(item);
				}
				// Every summary produced so far is re-sorted and renumbered from just above
				// long.MinValue, so these summaries order ahead of anything produced later. For
				// example, three summaries receive -9223372036854775807, -9223372036854775806 and
				// -9223372036854775805.
				sortedTopSummaryList.Sort(CompareByTopOrderUserAddRolesForCreate);
				long orderIndex = -9223372036854775807L;
				foreach (SelsaRen.Diff.Shared.Engine.Comments.Summary
					summary in sortedTopSummaryList)
				{
					summary.TopOrder = orderIndex++;
				}
				sortedTopSummaryList.Clear();
				sortedTopSummaryList = null;
				// The collected trigger scripts are written immediately and the list is cleared,
				// so the second trigger pass starts from an empty list.
				if (actionLocalTriggerList.Count > 0)
				{
					num = 0;
					foreach (string value
						in actionLocalTriggerList.Values)
					{
						if (num++ % 100 == 0)
						{
							CurrentProject.CheckCancel();
						}
						streamWriter.Write(value);
						streamWriter.Flush();
					}
					actionLocalTriggerList.Clear();
				}
				// The variable first holds the summary count and then the number of summaries the
				// full-text catalog pass added. Those newest entries, at the tail of the list,
				// continue the orderIndex sequence. For example, going from 10 to 12 summaries
				// renumbers the entries at indexes 10 and 11.
				int countBeforeFulltextCatalogs = currentProject.Summaries
					.Summaries.Count;
				SynchronizeCollection(this[SqlObjClass.FullTextCatalog],
					sortedList, sortedList2);
				countBeforeFulltextCatalogs = currentProject.Summaries
					.Summaries.Count -
					countBeforeFulltextCatalogs;
				if (countBeforeFulltextCatalogs > 0)
				{
					for (int j = 0; j < countBeforeFulltextCatalogs; j++)
					{
						SelsaRen.Diff.Shared.Engine.Comments.Summary
					summary = currentProject.Summaries
							.Summaries.GetByIndex(currentProject
							.Summaries.Summaries.Count -
							countBeforeFulltextCatalogs + j) as
							SelsaRen.Diff.Shared.Engine.Comments.Summary;
						summary.TopOrder = orderIndex++;
					}
				}
				num = 0;
				int countBefore = currentProject.Summaries
					.Summaries.Count;
				// First stoplist pass. A stoplist found only in the source is created when the
				// compatibility level is 105 or higher; below that a warning is recorded instead.
				// A stoplist whose owner differs is dropped here and recreated in the last
				// stoplist pass. Summaries added by each item take the next orderIndex values.
				foreach (CatalogObject stoplist in this[SqlObjClass
					.Fulltext])
				{
					if (!stoplist.IncludeInSyncScript)
					{
						continue;
					}
					if (stoplist.InSourceOnly)
					{
						if ((int)CurrentProject.SynchronizeCompatibilityLevel <
							105)
						{
							CurrentProject.Warnings.Add(SelsaRen.Diff.Shared.Engine.Comments.WarningType
									.FulltextStoplistIsNotSupported, stoplist
									.SqlObjectSource.QualifiedName,
									stoplist.SqlObjectSource);
						}
						else
						{
							stoplist.SqlObjectSource
								.ScriptCreate(streamWriter);
						}
					}
					else if (stoplist.Different && stoplist.Diff
						.Get(SelsaRen.Diff.Shared.Engine.Db.CatalogObjects
						.DiffCode.Owner))
					{
						stoplist.SqlObjectDestination
							.ScriptDrop(streamWriter);
					}
					if (currentProject.Summaries.Summaries.Count >
						countBefore)
					{
						int addedCount = currentProject.Summaries
							.Summaries.Count - countBefore;
						for (int k = 0; k < addedCount; k++)
						{
							SelsaRen.Diff.Shared.Engine.Comments.Summary
					summary = currentProject.Summaries
								.Summaries.GetByIndex(currentProject
								.Summaries.Summaries.Count -
								addedCount + k) as SelsaRen.Diff.Shared.Engine.Comments.Summary;
							summary.TopOrder = orderIndex++;
						}
						countBefore = currentProject.Summaries
							.Summaries.Count;
					}
				}
				// Search property lists follow the same pattern as stoplists, with 110 as the
				// compatibility threshold; this collection may be null.
				countBefore = currentProject.Summaries.Summaries
					.Count;
				IMatchedObjectsCollection searchPropertyListCollection
					= this[SqlObjClass.SearchPropertyList];
				if (searchPropertyListCollection != null)
				{
					foreach (CatalogObject searchPropertyList
						in searchPropertyListCollection)
					{
						CurrentProject.CheckCancel();
						if (searchPropertyList.IncludeInSyncScript)
						{
							if (searchPropertyList.InSourceOnly)
							{
								if ((int)CurrentProject
									.SynchronizeCompatibilityLevel <
									110)
								{
									CurrentProject.Warnings.Add(SelsaRen.Diff.Shared.Engine.Comments.WarningType
										.SearchPropertyListIsNotSupported,
										searchPropertyList.SqlObjectSource.QualifiedName,
										searchPropertyList.SqlObjectSource);
								}
								else
								{
									searchPropertyList.SqlObjectSource
											.ScriptCreate(streamWriter);
								}
							}
							else if (searchPropertyList.Different && searchPropertyList.Diff
								.Get(DiffCode.Owner))
							{
								searchPropertyList.SqlObjectDestination
									.ScriptDrop(streamWriter);
							}
							if (currentProject.Summaries.Summaries
								.Count > countBefore)
							{
								int addedCount = currentProject
									.Summaries.Summaries.Count -
									countBefore;
								for (int i2 = 0; i2 < addedCount; i2++)
								{
									SelsaRen.Diff.Shared.Engine.Comments.Summary
						summary = currentProject.Summaries
									.Summaries.GetByIndex(currentProject
										.Summaries.Summaries.Count -
										addedCount + i2) as SelsaRen.Diff.Shared.Engine.Comments.Summary;
									summary.TopOrder = orderIndex++;
								}
								countBefore = currentProject.Summaries
									.Summaries.Count;
							}
						}
					}
				}
				// Full-text indexes on tables are dropped before the main body. UseMappedOwners is
				// forced on for this loop and restored after it. Constraint tracking lists are
				// cleared for every table, including those not in the sync script.
				if (Tables.Count > 0)
				{
					bool useMappedOwnersCopy = CurrentProject
						.Options.UseMappedOwners;
					CurrentProject.Options.UseMappedOwners = true;
					num = 0;
					foreach (CatalogTable catalogTable in Tables)
					{
						if (num++ % 100 == 0)
						{
							CurrentProject.CheckCancel();
						}
						catalogTable.createdSqlConstraints.Clear();
						catalogTable.droppedSqlConstraints.Clear();
						if (!catalogTable.IncludeInSyncScript)
						{
							continue;
						}
						string command;
						bool includeFulltext = false;
						// The full-text catalog is looked up only for a destination Sql2005Table
						// with a full-text index bound to a catalog. includeFulltext is true only
						// when that catalog is itself part of the sync script.
						Sql2005Table table = ((catalogTable.InDestination)
							? (catalogTable.TableDestination as Sql2005Table) : null);
						if (table != null && table.FulltextIndex !=
							null && table.FulltextIndex.FulltextCatalog
							!= null)
						{
							CatalogObject fulltextCatalog = GetCatalogObject(SqlObjClass
								.FullTextCatalog, string.Empty, table.FulltextIndex
								.FulltextCatalog.Name);
							if (fulltextCatalog != null && fulltextCatalog
								.IncludeInSyncScript)
							{
								includeFulltext = true;
							}
						}
						catalogTable.DropFulltextIndexes(out command,
							includeFulltext);
						if (!string.IsNullOrEmpty(command))
						{
							streamWriter.Write(command);
						}
						// The create script produced below is never written. It is used only to
						// decide whether to raise the one-per-table FulltextIndexAdded warning,
						// and only when the caller had IncludeError on.
						if (!includeError)
						{
							continue;
						}
						string command2;
						catalogTable.CreateFulltextIndexes(out command2,
							includeFulltext);
						if (string.IsNullOrEmpty(command2))
						{
							continue;
						}
						if (catalogTable.InDestination)
						{
							if (!catalogTable
								.WarningForSplitTransactionWasGenerated)
							{
								currentProject.Warnings.Add(SelsaRen.Diff.Shared.Engine.Comments.WarningType
									.FulltextIndexAdded, catalogTable.QualifiedNameDestination,
									catalogTable.SqlObjectDestination);
								catalogTable
									.WarningForSplitTransactionWasGenerated = true;
							}
						}
						else if (catalogTable.InSource && !catalogTable
							.WarningForSplitTransactionWasGenerated)
						{
							currentProject.Warnings.Add(SelsaRen.Diff.Shared.Engine.Comments.WarningType
								.FulltextIndexAdded, catalogTable.QualifiedNameSource,
								catalogTable.SqlObjectSource);
							catalogTable
								.WarningForSplitTransactionWasGenerated = true;
						}
					}
					CurrentProject.Options.UseMappedOwners
						= useMappedOwnersCopy;
				}
				// Views repeat the table full-text handling. The catalog lookup is additionally
				// required to return an object of the full-text catalog class.
				if (Views.Count > 0)
				{
					num = 0;
					foreach (CatalogObject view in Views)
					{
						if (num++ % 100 == 0)
						{
							CurrentProject.CheckCancel();
						}
						if (!view.IncludeInSyncScript)
						{
							continue;
						}
						string command3;
						bool includeFulltext2 = false;
						Sql2005View catalogView2 = ((view.InDestination)
							? (view.SqlObjectDestination as Sql2005View) :
							null);
						if (catalogView2 != null && catalogView2.FulltextIndex
							!= null)
						{
							CatalogObject fulltextCatalog = GetCatalogObject(SqlObjClass
								.FullTextCatalog, string.Empty, catalogView2.FulltextIndex
								.FulltextCatalogName);
							if (fulltextCatalog != null && (long)fulltextCatalog
								.ObjectClass == (long)SqlObjClass.FullTextCatalog
								&& fulltextCatalog.IncludeInSyncScript)
							{
								includeFulltext2 = true;
							}
						}
						CatalogObject.DropFulltextIndexes(out command3,
							includeFulltext2, view);
						if (!string.IsNullOrEmpty(command3))
						{
							streamWriter.Write(command3);
						}
						if (!includeError)
						{
							continue;
						}
						string command4;
						CatalogObject.CreateFulltextIndexes(out command4,
							includeFulltext2, view);
						if (string.IsNullOrEmpty(command4))
						{
							continue;
						}
						if (view.InDestination)
						{
							if (!view
								.WarningForSplitTransactionWasGenerated)
							{
								currentProject.Warnings.Add(SelsaRen.Diff.Shared.Engine.Comments.WarningType
									.FulltextIndexAdded, view.QualifiedNameDestination,
									view.SqlObjectDestination);
								view
									.WarningForSplitTransactionWasGenerated = true;
							}
						}
						else if (view.InSource && !view
							.WarningForSplitTransactionWasGenerated)
						{
							currentProject.Warnings.Add(SelsaRen.Diff.Shared.Engine.Comments.WarningType
								.FulltextIndexAdded, view.QualifiedNameSource,
								view.SqlObjectSource);
							view
								.WarningForSplitTransactionWasGenerated = true;
						}
					}
				}
				// These lists hold what has been collected so far, including the full-text catalog
				// scripts. Drops are written before creates, and both lists are emptied for reuse
				// by the main body.
				if (sortedList.Count > 0)
				{
					num = 0;
					foreach (string value2 in sortedList.Values)
					{
						if (num++ % 100 == 0)
						{
							CurrentProject.CheckCancel();
						}
						streamWriter.Write(value2);
						streamWriter.Flush();
					}
					sortedList.Clear();
				}
				if (sortedList2.Count > 0)
				{
					num = 0;
					foreach (string value3 in sortedList2.Values)
					{
						if (num++ % 100 == 0)
						{
							CurrentProject.CheckCancel();
						}
						streamWriter.Write(value3);
						streamWriter.Flush();
					}
					sortedList2.Clear();
				}
				// Error handling is restored for the main body, which is wrapped between
				// ErrorHeader and ErrorFooter when enabled.
				currentProject.Options.IncludeError = includeError;
				if (currentProject.Options.IncludeError)
				{
					streamWriter.Write(SqlHelper.ErrorHeader);
				}
				if (addModificationScriptOnStart != null)
				{
					streamWriter.Write(addModificationScriptOnStart());
				}
				countBefore = currentProject.Summaries.Summaries
					.Count;
				// Stoplists that differ in something other than owner are altered in place. Owner
				// changes were handled by the earlier drop and are completed by the final
				// recreate.
				foreach (CatalogObject stoplist in this[SqlObjClass
					.Fulltext])
				{
					CurrentProject.CheckCancel();
					if (!stoplist.IncludeInSyncScript)
					{
						continue;
					}
					if (stoplist.Different && !stoplist.Diff
						.Get(SelsaRen.Diff.Shared.Engine.Db.CatalogObjects
						.DiffCode.Owner))
					{
						stoplist.ScriptAlter(streamWriter,
							streamWriter);
					}
					if (currentProject.Summaries.Summaries.Count >
						countBefore)
					{
						int countAfter = currentProject.Summaries
							.Summaries.Count - countBefore;
						for (int i3 = 0; i3 < countAfter; i3++)
						{
							SelsaRen.Diff.Shared.Engine.Comments.Summary
					summary = currentProject.Summaries
								.Summaries.GetByIndex(currentProject
									.Summaries.Summaries.Count -
									countAfter + i3) as SelsaRen.Diff.Shared.Engine.Comments.Summary;
							summary.TopOrder = orderIndex++;
						}
						countBefore = currentProject.Summaries
							.Summaries.Count;
					}
				}
				countBefore = currentProject.Summaries.Summaries
					.Count;
				searchPropertyListCollection = this[SqlObjClass
					.SearchPropertyList];
				if (searchPropertyListCollection != null)
				{
					foreach (CatalogObject searchPropertyList
						in searchPropertyListCollection)
					{
						CurrentProject.CheckCancel();
						if (searchPropertyList.IncludeInSyncScript)
						{
							if (searchPropertyList.Different && !searchPropertyList.Diff
								.Get(SelsaRen.Diff.Shared.Engine.Db.CatalogObjects
								.DiffCode.Owner))
							{
								searchPropertyList.ScriptAlter(streamWriter,
									streamWriter);
							}
							if (currentProject.Summaries
								.Summaries.Count > countBefore)
							{
								int addedCount = currentProject.Summaries
									.Summaries.Count - countBefore;
								for (int sub = 0; sub < addedCount; sub++)
								{
									SelsaRen.Diff.Shared.Engine.Comments.Summary
						summary = currentProject.Summaries
										.Summaries.GetByIndex(currentProject
										.Summaries.Summaries.Count -
										addedCount + sub) as SelsaRen.Diff.Shared.Engine.Comments.Summary;
									summary.TopOrder = orderIndex++;
								}
								countBefore = currentProject.Summaries
									.Summaries.Count;
							}
						}
					}
				}
				// When DDL triggers are disabled, database triggers are instead scripted straight
				// to the writer after the error footer.
				if (!currentProject.Options
					.StructureSynchronization.DisableDdlTriggers)
				{
					SynchronizeCollection(this[SqlObjClass
						.DatabaseTrigger], sortedList, sortedList2);
				}
				// The object classes below are processed in this fixed sequence.
				// CreateSchemasFor80Db writes straight to the stream between roles and users,
				// while the collections add to the two ordered lists.
				GenerateWarningsForCredentials2008();
				SynchronizeCollection(this[SqlObjClass
						.CryptographicProvider], sortedList, sortedList2);
				SynchronizeCollection(this[SqlObjClass.Credential],
					sortedList, sortedList2);
				SynchronizeCollection(this[SqlObjClass
						.WorkloadGroup], sortedList, sortedList2);
				SynchronizeCollection(this[SqlObjClass
						.ResourcePool], sortedList, sortedList2);
				SynchronizeCollection(this[SqlObjClass.Login],
					sortedList, sortedList2);
				SynchronizeCollection(this[SqlObjClass.Role],
					sortedList, sortedList2);
				SynchronizeCollection(this[SqlObjClass
						.ExternalLangauge], sortedList, sortedList2);
				CreateSchemasFor80Db(streamWriter);
				SynchronizeCollection(this[SqlObjClass.User],
					sortedList, sortedList2);
				SynchronizeCollection(this[SqlObjClass
						.ExternalDataSource], sortedList, sortedList2);
				SynchronizeCollection(this[SqlObjClass
						.ExternalFileFormat], sortedList, sortedList2);
				SynchronizeCollection(this[SqlObjClass.Constraint],
					sortedList, sortedList2);
				SynchronizeCollection(this[SqlObjClass
						.TableTypeObject], sortedList, sortedList2);
				SynchronizeCollection(this[SqlObjClass.PrimaryKey],
					sortedList, sortedList2);
				SynchronizeCollection(this[SqlObjClass.UniqueKey],
					sortedList, sortedList2);
				SynchronizeCollection(this[SqlObjClass
					.ReferenceKey], sortedList, sortedList2);
				SynchronizeCollection(this[SqlObjClass.Index],
					sortedList, sortedList2);
				SynchronizeCollection(this[SqlObjClass.FileStream],
					sortedList, sortedList2);
				SynchronizeCollection(this[SqlObjClass.Assembly],
					sortedList, sortedList2);
				SynchronizeCollection(this[SqlObjClass
					.XmlSchemaCollection], sortedList, sortedList2);
				SynchronizeCollection(this[SqlObjClass.Sequence],
					sortedList, sortedList2);
				// orderIndex is passed by value, so any numbering done inside does not advance the
				// local counter.
				ProcessUnbindingObjects(sortedList, sortedList2,
					orderIndex);
				SynchronizeCollection(this[SqlObjClass.Procedure],
					sortedList, sortedList2);
				SynchronizeCollection(this[SqlObjClass.Function],
					sortedList, sortedList2);
				SynchronizeTypes(this[SqlObjClass.CreateType],
					sortedList, sortedList2);
				SynchronizeCollection(this[SqlObjClass.Default],
					sortedList, sortedList2);
				SynchronizeCollection(this[SqlObjClass.View],
					sortedList, sortedList2);
				SynchronizeCollection(this[SqlObjClass.Synonym],
					sortedList, sortedList2);
				// Filled by each table's Synchronize call. The first list receives actions that
				// are scripted before the collected lists are flushed, and the second receives
				// actions scripted after them.
				ScriptActionsList additionalConstraintsToAdd
					= new ScriptActionsList();
				ScriptActionsList additionalConstraints
					= new ScriptActionsList();
				// Tracks the largest CreateOrder over all tables. The comparison comes before the
				// skip test, so tables outside the script also count.
				long fileStreamOrder = long.MinValue;
				if (Tables.Count > 0)
				{
					num = 0;
					foreach (CatalogTable catalogTable in Tables)
					{
						if (fileStreamOrder < catalogTable.CreateOrder)
						{
							fileStreamOrder = catalogTable.CreateOrder;
						}
						if (num++ % 100 == 0)
						{
							CurrentProject.CheckCancel();
						}
						if (!catalogTable.IncludeInSyncScript ||
							!AllowSync(catalogTable))
						{
							continue;
						}
						currentProject.UpdateTotalProgress();
						if (CoreProject.IsGuiMode)
						{
							currentProject.UpdateProgress(string
								.Format(CultureInfo.CurrentCulture,
								Properties.strings.Synchronizing,
								(catalogTable.QualifiedNameSource !=
								null) ? catalogTable.QualifiedNameSource : catalogTable
								.QualifiedNameDestination));
						}
						string dropCommand2;
						string createCommand2;
						string createFulltextCommand;
						// createFulltextCommand from this call is overwritten by the
						// CreateFulltextIndexes call below, which runs with includeFulltext false
						// and IncludeError temporarily off.
						catalogTable.Synchronize(out dropCommand2, out
							createCommand2, out createFulltextCommand,
							additionalConstraintsToAdd,
							additionalConstraints);
						bool includeFulltext3 = false;
						bool includeErrorSave = currentProject.Options.IncludeError;
						currentProject.Options.IncludeError
							= false;
						catalogTable.CreateFulltextIndexes(out createFulltextCommand,
							includeFulltext3);
						currentProject.Options.IncludeError
							= includeErrorSave;
						// A table's full-text index creation is appended to its create script.
						// When IncludeError is on, it is preceded by a commit of any open
						// transaction and followed by a new error header, so the index is created
						// outside that transaction.
						if (!string.IsNullOrEmpty(createFulltextCommand))
						{
							if (catalogTable.InDestination)
							{
								if (!catalogTable
									.WarningForSplitTransactionWasGenerated)
								{
									currentProject.Warnings.Add(SelsaRen.Diff.Shared.Engine.Comments.WarningType
										.FulltextIndexAdded, catalogTable
										.QualifiedNameDestination,
										catalogTable.SqlObjectDestination);
									catalogTable
										.WarningForSplitTransactionWasGenerated = true;
								}
							}
							else if (catalogTable.InSource && !catalogTable
								.WarningForSplitTransactionWasGenerated)
							{
								currentProject.Warnings.Add(SelsaRen.Diff.Shared.Engine.Comments.WarningType
									.FulltextIndexAdded, catalogTable
									.QualifiedNameSource, catalogTable
									.SqlObjectSource);
								catalogTable
									.WarningForSplitTransactionWasGenerated = true;
							}
							if (currentProject.Options.IncludeError)
							{
								createCommand2 += "IF @@TRANCOUNT>0\r\nCOMMIT\r\nGO\r\n\r\n";
							}
							createCommand2 += createFulltextCommand;
							if (currentProject.Options.IncludeError)
							{
								createCommand2 += SqlHelper.ErrorHeader;
							}
						}
						// The Contains checks keep a duplicate order key from reaching
						// SortedList.Add, which would throw. A second table with the same order
						// key has its script left out of the list.
						if (!string.IsNullOrEmpty(dropCommand2) &&
							!sortedList.Contains(catalogTable.DropOrder))
						{
							sortedList.Add(catalogTable.DropOrder,
								dropCommand2);
						}
						if (!string.IsNullOrEmpty(createCommand2) &&
							!sortedList2.Contains(catalogTable.CreateOrder))
						{
							sortedList2.Add(catalogTable.CreateOrder,
								createCommand2);
						}
					}
				}
				SynchronizeCollection(this[SqlObjClass.Permission],
					sortedList, sortedList2);
				SynchronizeCollection(this[SqlObjClass
					.DatabaseScope], sortedList, sortedList2);
				// Moves one past the largest table create order, guarding against overflow at
				// long.MaxValue.
				if (fileStreamOrder < long.MaxValue)
				{
					fileStreamOrder++;
				}
				// Extended-property actions are scripted with the negated order. For example, a
				// maximum CreateOrder of 41 becomes 42 and the actions receive -42.
				foreach (SelsaRen.Diff.Shared.Engine.Db.CatalogObjects.ScriptAction
					action in additionalConstraintsToAdd)
				{
					if (action.SubObject is
						SqlExProperty)
					{
						action.Script(streamWriter, fileStreamOrder
							* -1L);
					}
				}
				// Only foreign key and reference actions are scripted here. After each one, a
				// negative SubOrder on the newest summary is made positive.
				foreach (SelsaRen.Diff.Shared.Engine.Db.CatalogObjects.ScriptAction
					action in additionalConstraintsToAdd)
				{
					if (!(action.SubObject is
						SqlForeignKey))
					{
						if (!(action.SubObject is SqlReference))
						{
							continue;
						}
					}
					action.Script(streamWriter, fileStreamOrder);
					if (CurrentProject.Summaries.Summaries
						.Count > 0)
					{
						SelsaRen.Diff.Shared.Engine.Comments.Summary
					summary = CurrentProject.Summaries
							.Summaries.GetByIndex(CurrentProject
							.Summaries.Summaries.Count - 1) as
							SelsaRen.Diff.Shared.Engine.Comments.Summary;
						if (summary != null && summary.SubOrder < 0)
						{
							summary.SubOrder = -1 *
								summary.SubOrder;
						}
					}
				}
				additionalConstraintsToAdd.List.Clear();
				num = 0;
				// The main body's collected drops are written first, then the creates; CheckCancel
				// runs every 100 scripts.
				foreach (string value4 in sortedList.Values)
				{
					if (num++ % 100 == 0)
					{
						CurrentProject.CheckCancel();
					}
					streamWriter.Write(value4);
					streamWriter.Flush();
				}
				sortedList.Clear();
				num = 0;
				foreach (string value5 in sortedList2.Values)
				{
					if (num++ % 100 == 0)
					{
						CurrentProject.CheckCancel();
					}
					streamWriter.Write(value5);
					streamWriter.Flush();
				}
				sortedList2.Clear();
				// The second constraint batch is scripted with mapped owners on. Foreign keys,
				// references and check constraints are scripted with extended properties ignored,
				// then the extended-property actions are scripted separately.
				CurrentProject.Options.UseMappedOwners = true;
				bool ignoreExtendedProperties = currentProject
					.Options.IgnoreExtendedProperties;
				currentProject.Options.IgnoreExtendedProperties
					= true;
				foreach (SelsaRen.Diff.Shared.Engine.Db.CatalogObjects.ScriptAction
					action in additionalConstraints)
				{
					if (action.SubObject is
						SqlForeignKey|| action.SubObject is
						SqlReference || action.SubObject is
						SqlCheckConstraint)
					{
						action.Script(streamWriter, fileStreamOrder);
					}
				}
				currentProject.Options.IgnoreExtendedProperties
					= ignoreExtendedProperties;
				foreach (SelsaRen.Diff.Shared.Engine.Db.CatalogObjects.ScriptAction
					action in additionalConstraints)
				{
					if (action.SubObject is
						SqlExProperty)
					{
						action.Script(streamWriter, fileStreamOrder);
					}
				}
				CurrentProject.Options.UseMappedOwners = false;
				additionalConstraints.List.Clear();
				// Collects summaries for extended properties and foreign keys on real tables (not
				// table types) while finding the largest and smallest TopOrder. minTopOrder equal
				// to 0 acts as "not yet set".
				ArrayList summaryObjCollection = new ArrayList(
					currentProject.Summaries.Count);
				long maxTopOrder = 0L;
				long minTopOrder = 0L;
				foreach (SelsaRen.Diff.Shared.Engine.Comments.Summary summary
					in currentProject.Summaries)
				{
					if (summary.TopOrder > maxTopOrder)
					{
						maxTopOrder = summary.TopOrder;
					}
					if (summary.TopOrder < minTopOrder || minTopOrder ==
						0L)
					{
						minTopOrder = summary.TopOrder;
					}
					if (summary.SubObject != null && summary.TopObject !=
						null && summary.TopObject.ObjectClass ==
						SqlObjClass.Table && !(summary.TopObject
						is Sql2008TableTypeObject) && (summary.SubObject is
						SqlExProperty || summary.SubObject is SqlForeignKey))
					{
						summaryObjCollection.Add(summary);
					}
				}
				// Positive-order table sub-summaries are pushed past every other summary by adding
				// maxTopOrder, and maxOrder records the largest result. Non-positive ones are
				// shifted by minTopOrder, and Create actions then have minTopOrder subtracted.
				long maxOrder = 0L;
				foreach (SelsaRen.Diff.Shared.Engine.Comments.Summary
					summary in summaryObjCollection)
				{
					if (summary.TopOrder > 0L)
					{
						summary.TopOrder += maxTopOrder;
						if (summary.TopOrder > maxOrder)
						{
							maxOrder = summary.TopOrder;
						}
					}
					else if (summary.SubObject != null && summary
						.TopObject != null && summary.TopObject.ObjectClass
						== SqlObjClass.Table && !(summary.TopObject is
						Sql2008TableTypeObject) && (summary.SubObject is
						SqlExProperty || summary.SubObject is SqlForeignKey))
					{
						summary.TopOrder += minTopOrder;
					}
					if (summary.ActionType ==
						ScriptActionType.Create)
					{
						summary.TopOrder -= minTopOrder;
					}
				}
				// Every Create summary except full-text stoplists is shifted by minTopOrder: added
				// when it is negative, subtracted otherwise. For example, with minTopOrder -100 a
				// TopOrder of 7 becomes -93.
				foreach (SelsaRen.Diff.Shared.Engine.Comments.Summary item in currentProject.Summaries)
				{
					if (item.ActionType == ScriptActionType.Create)
					{
						if (item.TopObject == null || item.TopObject.ObjectClass != SqlObjClass.Fulltext)
						{
							if (minTopOrder < 0)
							{
								item.TopOrder = item.TopOrder + minTopOrder;
							}
							else
							{
								item.TopOrder = item.TopOrder - minTopOrder;
							}
						}
					}
				}
				if (addModificationScript != null)
				{
					streamWriter.Write(addModificationScript());
				}
				// Closes the error-handled body; the sections that follow are scripted with
				// IncludeError off.
				if (currentProject.Options.IncludeError)
				{
					streamWriter.Write(SqlHelper.ErrorFooter);
				}
				currentProject.Options.IncludeError = false;
				// Database triggers scripted now have their positive TopOrder raised by maxOrder,
				// placing them after the table sub-summaries. DDL triggers are then re-enabled.
				if (currentProject.Options
					.StructureSynchronization.DisableDdlTriggers)
				{
					SynchronizeCollection(this[SqlObjClass
						.DatabaseTrigger], streamWriter);
					foreach (SelsaRen.Diff.Shared.Engine.Comments.Summary
						summary in currentProject.Summaries)
					{
						if (summary.TopObject != null &&
							summary.TopObject.ObjectClass ==
							SqlObjClass.DatabaseTrigger &&
							summary.TopOrder > 0)
						{
							summary.TopOrder += maxOrder;
						}
					}
					streamWriter.Write(currentProject.DestinationDatabase
						.Catalog.GetEnableDDLTriggersScript());
					streamWriter.Flush();
				}
				// maxOrder2 is the largest TopOrder so far. Trigger drop summaries from the second
				// pass are made positive and moved past it, and maxOrder3 records the new maximum.
				// For example, with maxOrder2 50, a TopOrder of -3 becomes 53.
				long maxOrder2 = 0L;
				foreach (SelsaRen.Diff.Shared.Engine.Comments.Summary summary in currentProject.Summaries)
				{
					if (summary.TopOrder > maxOrder2)
					{
						maxOrder2 = summary.TopOrder;
					}
				}
				long maxOrder3 = maxOrder2;
				SynchronizeCollection(this[SqlObjClass.Trigger],
					actionLocalTriggerList, true);
				foreach (SelsaRen.Diff.Shared.Engine.Comments.Summary
					summary in currentProject.Summaries)
				{
					if (summary.TopObject != null && summary.TopObject
						.ObjectClass == SqlObjClass.Trigger && summary
						.ActionType == ScriptActionType.Drop)
					{
						if (summary.TopOrder < 0)
						{
							summary.TopOrder = -summary.TopOrder;
						}
						summary.TopOrder += maxOrder2;
						if (summary.TopOrder > maxOrder3)
						{
							maxOrder3 = summary.TopOrder;
						}
					}
				}
				SynchronizeCollection(this[SqlObjClass.LocalTrigger],
					actionLocalTriggerList, true);
				// Trigger and local-trigger scripts from the second pass are written together, in
				// key order.
				if (actionLocalTriggerList.Count > 0)
				{
					foreach (string value7 in actionLocalTriggerList.Values)
					{
						CurrentProject.CheckCancel();
						streamWriter.Write(value7);
						streamWriter.Flush();
					}
					actionLocalTriggerList.Clear();
				}
				// Local-trigger drop summaries are moved past the trigger drops in the same way.
				// maxOrder2 then ends one past the highest value, ready for the final full-text
				// items.
				maxOrder2 = maxOrder3;
				foreach (SelsaRen.Diff.Shared.Engine.Comments.Summary
					summary in currentProject.Summaries)
				{
					if (summary.TopObject != null && (long)summary
						.TopObject.ObjectClass == (long)SqlObjClass
						.LocalTrigger && summary.ActionType ==
						ScriptActionType.Drop)
					{
						if (summary.TopOrder < 0)
						{
							summary.TopOrder = -summary.TopOrder;
						}
						summary.TopOrder += maxOrder3;
						if (summary.TopOrder > maxOrder2)
						{
							maxOrder2 = summary.TopOrder;
						}
					}
				}
				maxOrder2++;
				countBefore = currentProject.Summaries.Summaries
					.Count;
				// Final stoplist pass: destination-only stoplists are dropped, and those whose
				// owner differs are recreated from the source. Only the newest summary of each
				// item takes the next maxOrder2 value.
				foreach (CatalogObject stoplist in this[SqlObjClass
					.Fulltext])
				{
					if (!stoplist.IncludeInSyncScript)
					{
						continue;
					}
					CurrentProject.CheckCancel();
					if (stoplist.InDestinationOnly)
					{
						stoplist.SqlObjectDestination.ScriptDrop(streamWriter);
					}
					else if (stoplist.InBoth && stoplist.Different && stoplist
						.Diff.Get(SelsaRen.Diff.Shared.Engine.Db.CatalogObjects
						.DiffCode.Owner))
					{
						stoplist.SqlObjectSource.ScriptCreate(streamWriter);
					}
					if (currentProject.Summaries.Summaries.Count >
						countBefore)
					{
						SelsaRen.Diff.Shared.Engine.Comments.Summary
					summary = currentProject.Summaries.Summaries
							.GetByIndex(currentProject.Summaries.Summaries
							.Count - 1) as SelsaRen.Diff.Shared.Engine.Comments.Summary;
						summary.TopOrder = maxOrder2;
						maxOrder2++;
						countBefore = currentProject.Summaries
							.Summaries.Count;
					}
				}
				countBefore = currentProject.Summaries.Summaries
					.Count;
				searchPropertyListCollection = this[SqlObjClass
					.SearchPropertyList];
				if (searchPropertyListCollection != null)
				{
					foreach (CatalogObject searchPropertyList
						in searchPropertyListCollection)
					{
						if (!searchPropertyList.IncludeInSyncScript)
						{
							continue;
						}
						CurrentProject.CheckCancel();
						if (searchPropertyList.InDestinationOnly)
						{
							searchPropertyList.SqlObjectDestination
								.ScriptDrop(streamWriter);
						}
						else if (searchPropertyList.InBoth && searchPropertyList.Different && searchPropertyList
							.Diff.Get(SelsaRen.Diff.Shared.Engine.Db.CatalogObjects
							.DiffCode.Owner))
						{
							searchPropertyList.SqlObjectSource.ScriptCreate(streamWriter);
						}
						if (currentProject.Summaries.Summaries
							.Count > countBefore)
						{
							SelsaRen.Diff.Shared.Engine.Comments.Summary
					summary = currentProject.Summaries
								.Summaries.GetByIndex(currentProject
								.Summaries.Summaries.Count - 1) as
								SelsaRen.Diff.Shared.Engine.Comments.Summary;
							summary.TopOrder = maxOrder2;
							maxOrder2++;
							countBefore = currentProject.Summaries
								.Summaries.Count;
						}
					}
				}
				currentProject.Options.IncludeError
					= includeError;
				// The backup script is appended last, with a medium-priority warning on the
				// database object.
				if (backupScript.Length > 0)
				{
					SelsaRen.Diff.Shared.Engine.Comments.Warning
				warning = new SelsaRen.Diff.Shared.Engine.Comments.Warning
						(Properties.GuiStrings.WarningRestoreMayFailIfOpenConnections);
					warning.ObjectName = "Database";
					warning.Priority = SelsaRen.Diff.Shared.Engine.Comments.WarningPriority.Medium;
					currentProject.Warnings.Add(warning);
					streamWriter.Write(backupScript);
				}
				AppLog.Info("Structure synchronization script generated");
			}
			catch (ECancelException ex)
			{
				CurrentProject.HandleCancel(ex);
				result = false;
			}
			finally
			{
				if (result)
				{
					streamWriter.Flush();
					stream.Flush();
				}
				// Runs on success or cancellation: PopChecked is called, and the saved
				// compatibility, IgnoreOptions and IncludeError values are put back.
				PopChecked();
				currentProject.Options.ScriptCompatibility
					= scriptCompatibility;
				currentProject.Options.IgnoreOptions
					= ignoreOptions;
				currentProject.Options.IncludeError
					= includeError;
			}
			return result;
		}
	}
}
