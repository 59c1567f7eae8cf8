/*
 * Writes a SQL script that brings the destination database's structure in line with the source,
 * into a stream the caller supplies. The work runs in a fixed sequence of phases. First come a
 * header and an optional backup, then fulltext catalogs, stoplists, search property lists and
 * fulltext index drops, then an error-handled block holding every object class, table changes and
 * queued drops and creates. After that come re-enabled DDL triggers, a second function and view
 * pass, late stoplist and search-list work, and an optional restore script. Most object classes
 * are not written in call order: their text goes into SortedLists keyed by each object's drop or
 * create order and is written in ascending key order. Several project options are overridden for
 * the run and restored in the finally block, and summary TopOrder values are renumbered as each
 * phase adds entries.
 */
using System;
using System.IO;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;

using SelsaRen.Common.Scripting;
using SelsaRen.Diff.Properties;

namespace SelsaRen.Diff.Engine.Db
{
    /// <summary>
    /// Represents a collection of objects in the database when synchronizing a database schema.
    /// </summary>
    /// <remarks>
    /// When synchronizing just the schema, it does not contain the data within the tables.
    /// </remarks>
    public partial class StructureCatalog : IStructureCatalog, ICatalog, CatalogObjects.IMatchedObjectsCollection, ICollection, IEnumerable, IDisposable
    {
        /// <summary>
        /// Generates the SQL synchronization script that makes the destination database match the source database.
        /// </summary>
        /// <param name="stream">Stream object that will recive the script.</param>
        /// <param name="encoding">Specifies the text encoding for generated SQL script.</param>
        public bool Synchronize(Stream stream, Encoding encoding, bool isRollback = false)
        {
            // result is only returned on the early exit below. Once generation starts, the return
            // value comes from canFlush instead.
            bool result = true;
            // Resets the warning and summary counters before anything else, so even the early
            // return leaves them cleared.
            Comments.Warning.ClearCounter();
            Comments.Summary.ClearCounter();

            // With nothing selected, the method returns true without creating a writer, writing
            // bytes or touching the project options.
            if (!HasObjectsToSynchronize)
                return result;

            // Resets per-object flags left over from an earlier run.
            // WarningForSplitTransactionWasGenerated is what limits the FulltextIndexAdded warning
            // to one per object across the table and view loops below.
            foreach (CatalogObjects.CatalogObject obj in Objects)
            {
                obj.isUnbinded = false;
                obj.WarningForSplitTransactionWasGenerated = false;
                // For objects found on both sides, the source and destination objects both take
                // the destination owner as their MappedOwner, and the project's UseMappedOwners
                // option is switched off. It is switched on only around the table fulltext drops
                // and the table after-create actions further down.
                if (obj.InBoth)
                {
                    currentProject.Options.UseMappedOwners = false;
                    obj.SqlObjectSource.MappedOwner = obj.SqlObjectDestination.Owner;
                    obj.SqlObjectDestination.MappedOwner = obj.SqlObjectDestination.Owner;
                }
            }

            // count is reused by many loops to call CheckCancel on items 0, 100, 200 and so on,
            // rather than on every item.
            int count = 0;
            // Objects are scripted at SynchronizeCompatibilityLevel for this run. The saved level
            // is put back in the finally block whether the run completes, is cancelled or throws.
            ScriptCompatibilityLevel tmpScriptLevel = currentProject.Options.ScriptCompatibility;
            currentProject.Options.ScriptCompatibility = currentProject.SynchronizeCompatibilityLevel;

            // IgnoreOptions is forced off while generating, and its saved value is restored in
            // finally. When file groups are ignored, data compression is treated as ignored as
            // well.
            bool tmpIgnoreOptions = currentProject.Options.IgnoreOptions;
            currentProject.Options.IgnoreOptions = false;
            if (currentProject.Options.IgnoreFileGroups)
                currentProject.Options.IgnoreDataCompression = true;

            // canFlush becomes false only when generation is cancelled. It decides both the final
            // flush and the method's return value.
            bool canFlush = true;
            // The writer applies the requested encoding to the caller's stream. It is flushed
            // along the way but never closed here, so the stream stays open for the caller.
            StreamWriter writer = new StreamWriter(stream, encoding);

            // The original IncludeError value is kept here. IncludeError is turned off for the
            // preamble and the early drop and create phases, turned back on between ErrorHeader
            // and ErrorFooter, and restored in finally.
            bool tmpUseExtraInformationScripting = currentProject.Options.IncludeError;
            try
            {
                // Order and dependency investigation runs only when HasPushed is not already set.
                if (!HasPushed)
                    InvestigateOrderAndDependencies();

                AppLog.Info(strings.GeneratingSyncScript);

                // Warnings and Summaries are cleared after CheckDependentTriggers and before the
                // GenerateWarnings calls. The lists then hold entries produced by those calls and
                // by the script generation that follows.
                CheckDependentTriggers();
                currentProject.Warnings.Clear();
                currentProject.Summaries.Clear();

                GenerateWarningsForNotLoadedObjects();
                GenerateWarningsForInvalidObjectsInProcs();
                GenerateWarningsForMemoryOptimizedObjects();
                
                // The progress total is the checked-object count plus one. In console mode a
                // rollback run skips both the blank line and the progress initialisation.
                if (CoreProject.IsGuiMode)
                    currentProject.InitTotalProgress(SyncMessage, 0, Objects.CountCheckedForSynchronize + 1);
                else
                {
                    if (!isRollback)
                    {
                        currentProject.WriteLine(" ");
                        currentProject.InitTotalProgress("Generating the synchronization script:", 0, Objects.CountCheckedForSynchronize + 1);
                    }
                }

                // Starts the generation stage with the same total as the progress bar.
                currentProject.StageStart(ProgressStage.GenerationSyncScript, Objects.CountCheckedForSynchronize + 1);

                // When enabled, the header is the first text in the script. It is built from the
                // object list for this direction (normal or rollback).
                if (currentProject.Options.ScriptHeader.UseHeader)
                    writer.Write(Helper.SqlHelper.TSQLScriptHeader(currentProject, SynchronizationObjectList(isRollback)));

                string strBackupScript = "";
                string strRestoreScript = "";

                // A backup is requested only when the destination is not source control and not a
                // script folder. For a live Database destination it is further limited to servers
                // that are neither SQL 2016 nor SQL 2019 and not on Amazon RDS.
                if (CurrentProject.DestinationDatabase.DatabaseInfo.DiffSourceType != DiffDataSourceType.SourceControl &&
                    CurrentProject.DestinationDatabase.DatabaseInfo.DiffSourceType != DiffDataSourceType.ScriptFolder)
                {
                    if (currentProject.DestinationDatabase.DatabaseInfo.DiffSourceType != DiffDataSourceType.Database ||
                        (currentProject.DestinationDatabase.DbVersion != (int)DatabaseVersion.Sql2016 &&
                         currentProject.DestinationDatabase.DbVersion != (int)DatabaseVersion.Sql2019 &&
                         !currentProject.DestinationDatabase.IsAmazonRds))
                    {
                        // Both out strings come back from the backup helper. The restore half is
                        // held until the very end of the script.
                        currentProject.Backup.BackupScript(out strBackupScript, out strRestoreScript);
                    }
                }

                // A non-empty backup script is written right after the header. It also turns on
                // UseComplexErrorHandlingBlock for the rest of the scripting, while an empty one
                // turns it off.
                if (strBackupScript.Length > 0)
                {
                    writer.Write(strBackupScript);
                    currentProject.Options.UseComplexErrorHandlingBlock = true;
                }
                else
                    currentProject.Options.UseComplexErrorHandlingBlock = false;

                // These SortedLists map a long order key to a script fragment, and writing their
                // Values yields the fragments in ascending key order. SortedList.Add throws on a
                // duplicate key, which is why the table code checks Contains first.
                SortedList dropOrder = new SortedList();
                SortedList createOrder = new SortedList();
                SortedList endOfScriptOrder = new SortedList();

                // A USE statement is emitted under the same source-type and version rules as the
                // backup, without the RDS test, and only when ScriptUseForDatabase is set. A
                // rollback targets the source database name instead of the destination.
                if (currentProject.DestinationDatabase.DatabaseInfo.DiffSourceType != DiffDataSourceType.SourceControl &&
                        currentProject.DestinationDatabase.DatabaseInfo.DiffSourceType != DiffDataSourceType.ScriptFolder &&
                        (currentProject.DestinationDatabase.DatabaseInfo.DiffSourceType != DiffDataSourceType.Database ||
                         (currentProject.DestinationDatabase.DbVersion != (int)DatabaseVersion.Sql2016 &&
                            currentProject.DestinationDatabase.DbVersion != (int)DatabaseVersion.Sql2019)) &&
                    currentProject.Options.StructureSynchronization.ScriptUseForDatabase)
                    writer.Write("USE {0}\r\n{1}", Helper.SqlHelper.SquareQuoted(isRollback ? currentProject.SourceDatabase.DatabaseInfo.DatabaseName : currentProject.DestinationDatabase.DatabaseInfo.DatabaseName), "GO\r\n");
                
                // Flushes the header, backup and USE text before the object phases start.
                writer.Flush();

                // IncludeError stays off through the fulltext, drop and create phases that come
                // before ErrorHeader.
                currentProject.Options.IncludeError = false;

                // DDL triggers are disabled at the top of the script. They are re-enabled near the
                // end, after the DDL trigger collection has been scripted straight to the writer.
                if (currentProject.Options.StructureSynchronization.DisableDdlTriggers)
                {
                    writer.Write(currentProject.DestinationDatabase.Catalog.GetDisableDDLTriggersScript());
                    writer.Flush();
                }


                // This is the first of two View and Function passes, made with the flag false. The
                // fragments collect in beginOfScriptOrderSummaries and are written right after the
                // summary renumbering below. The second pass, with the flag true, comes near the
                // end of the script.
                SortedList<long, string> beginOfScriptOrderSummaries = new SortedList<long, string>();
                SynchronizeCollection(this[SqlObjClass.View], beginOfScriptOrderSummaries, false);
                SynchronizeCollection(this[SqlObjClass.Function], beginOfScriptOrderSummaries, false);

                // Copies the summaries produced so far into a list and sorts it with
                // CompareByTopOrderUserAddRolesForCreate. It then numbers them from long.MinValue
                // + 1 upward so they sort ahead of everything numbered later. For example, three
                // summaries receive MinValue+1, MinValue+2 and MinValue+3, and orderSummaryID is
                // left at MinValue+4.
                List<Comments.Summary> userSummaries = new List<Comments.Summary>();
                foreach (Comments.Summary summary in currentProject.Summaries)
                {
                    userSummaries.Add(summary);
                }
                userSummaries.Sort(CompareByTopOrderUserAddRolesForCreate);
                // orderSummaryID keeps counting through the fulltext catalog, stoplist and search
                // property list phases, so their summaries follow these in the same ascending
                // sequence.
                long orderSummaryID = long.MinValue + 1;
                foreach (Comments.Summary summary in userSummaries)
                {
                    summary.TopOrder = orderSummaryID;
                    orderSummaryID++;
                }

                // The copy is no longer needed. The Summary objects it held are still in
                // currentProject.Summaries, carrying their new TopOrder values.
                userSummaries.Clear();
                userSummaries = null;
                // Writes the View and Function fragments from the first pass in key order,
                // checking for cancellation every 100 items, then empties the list for the second
                // pass.
                if (beginOfScriptOrderSummaries.Count > 0)
                {
                    count = 0;
                    foreach (string str in beginOfScriptOrderSummaries.Values)
                    {
                        if (((count++) % 100) == 0)
                            CurrentProject.CheckCancel();

                        writer.Write(str);
                        writer.Flush();

                    }
                    beginOfScriptOrderSummaries.Clear();
                }

                // Counts the summaries before and after the fulltext catalog pass and treats the
                // last summaryCount entries as the new ones. For example, if the count goes from
                // 10 to 13, indexes 10, 11 and 12 take the next three orderSummaryID values.
                int oldSummaryCount = currentProject.Summaries.Summaries.Count;
                // Fulltext catalogs are the only collection queued into dropOrder and createOrder
                // before the DROP region. Their fragments are written out, and the lists emptied,
                // just before ErrorHeader.
                SynchronizeCollection(this[SqlObjClass.FulltextCatalog], dropOrder, createOrder);
                int summaryCount = currentProject.Summaries.Summaries.Count - oldSummaryCount;
                if (summaryCount > 0)
                {
                    for (int summaryIndex = 0; summaryIndex < summaryCount; summaryIndex++)
                    {
                        Comments.Summary summary = currentProject.Summaries.Summaries.GetByIndex(currentProject.Summaries.Summaries.Count - summaryCount + summaryIndex) as Comments.Summary;
                        summary.TopOrder = orderSummaryID;
                        orderSummaryID++;
                    }
                }

                // This is the first of three stoplist passes. It creates source-only stoplists, or
                // adds a warning when the target compatibility is below SQL 2008 R2, and drops
                // stoplists whose owner changed. Other differences are altered after ErrorHeader,
                // and destination-only drops and owner-change re-creates happen in the last pass.
                count = 0;
                int oldSummaryCnt = currentProject.Summaries.Summaries.Count;
                foreach (CatalogObjects.CatalogObject obj in this[SqlObjClass.FullTextStopList])
                {
                    if (!obj.IncludeInSyncScript)
                        continue;

                    // Source-only stoplists are created here, ahead of ErrorHeader, or reported as
                    // unsupported when the compatibility level is below SQL 2008 R2.
                    if (obj.InSourceOnly)
                    {
                        if (CurrentProject.SynchronizeCompatibilityLevel < ScriptCompatibilityLevel.Sql2008R2)
                            CurrentProject.Warnings.Add(Comments.WarningType.FulltextStoplistIsNotSupported, obj.SqlObjectSource.QualifiedName, obj.SqlObjectSource);
                        else
                            obj.SqlObjectSource.ScriptCreate(writer);
                    }
                    else if (obj.Different)
                    {
                        // Only an owner difference triggers a drop in this pass. The matching
                        // re-create from the source is in the final stoplist pass.
                        if (obj.Diff.Get(CatalogObjects.DiffCode.Owner))
                            obj.SqlObjectDestination.ScriptDrop(writer);
                    }

                    // After each object, any summaries it added are numbered from orderSummaryID
                    // in the order they appear at the tail of the list. The baseline count is then
                    // moved forward so the next object only numbers its own entries.
                    if (currentProject.Summaries.Summaries.Count > oldSummaryCnt)
                    {
                        int summaryIncrease = currentProject.Summaries.Summaries.Count - oldSummaryCnt;
                        for (int summaryIndex = 0; summaryIndex < summaryIncrease; summaryIndex++)
                        {
                            Comments.Summary summary = currentProject.Summaries.Summaries.GetByIndex(currentProject.Summaries.Summaries.Count - summaryIncrease + summaryIndex) as Comments.Summary;
                            summary.TopOrder = orderSummaryID;
                            orderSummaryID++;
                        }

                        oldSummaryCnt = currentProject.Summaries.Summaries.Count;
                    }
                }

                // Search property lists follow the same three-pass pattern as stoplists. The
                // minimum compatibility level for creating them is SQL 2012.
                oldSummaryCnt = currentProject.Summaries.Summaries.Count;
                CatalogObjects.IMatchedObjectsCollection searchCatCollection = this[SqlObjClass.SearchPropertyList];
                // The indexer result is null-checked for search property lists, unlike the
                // stoplist collection above.
                if (searchCatCollection != null)
                {
                    foreach (CatalogObjects.CatalogObject obj in searchCatCollection)
                    {
                        // CheckCancel is called on every item in this loop, not every hundredth.
                        CurrentProject.CheckCancel();

                        if (!obj.IncludeInSyncScript)
                            continue;

                        if (obj.InSourceOnly)
                        {
                            if (CurrentProject.SynchronizeCompatibilityLevel < ScriptCompatibilityLevel.Sql2012)
                                CurrentProject.Warnings.Add(Comments.WarningType.SearchPropertyListIsNotSupported, obj.SqlObjectSource.QualifiedName, obj.SqlObjectSource);
                            else
                                obj.SqlObjectSource.ScriptCreate(writer);
                        }
                        else if (obj.Different)
                        {
                            if (obj.Diff.Get(CatalogObjects.DiffCode.Owner))
                                obj.SqlObjectDestination.ScriptDrop(writer);
                        }

                        if (currentProject.Summaries.Summaries.Count > oldSummaryCnt)
                        {
                            int summaryIncrease = currentProject.Summaries.Summaries.Count - oldSummaryCnt;
                            for (int summaryIndex = 0; summaryIndex < summaryIncrease; summaryIndex++)
                            {
                                Comments.Summary summary = currentProject.Summaries.Summaries.GetByIndex(currentProject.Summaries.Summaries.Count - summaryIncrease + summaryIndex) as Comments.Summary;
                                summary.TopOrder = orderSummaryID;
                                orderSummaryID++;
                            }

                            oldSummaryCnt = currentProject.Summaries.Summaries.Count;
                        }
                    }
                }

                #region DROP
                // Fulltext indexes on tables and views are dropped before any other object work.
                // For tables, UseMappedOwners is forced on during the loop and its previous value
                // is restored afterward.
                if (Tables.Count > 0)
                {
                    bool useMappedOwners = CurrentProject.Options.UseMappedOwners;
                    CurrentProject.Options.UseMappedOwners = true;

                    count = 0;
                    foreach (CatalogObjects.CatalogTable obj in Tables)
                    {
                        if (((count++) % 100) == 0)
                            CurrentProject.CheckCancel();

                        // The recorded created and dropped constraint lists are cleared on every
                        // table before the inclusion check. Excluded tables therefore also lose
                        // entries left from an earlier run.
                        obj.createdSqlConstraints.Clear();
                        obj.droppedSqlConstraints.Clear();

                        if (!obj.IncludeInSyncScript)
                            continue;

                        string str;
                        bool indexOnFulltextCatalog = false;

                        // The fulltext catalog tested here is the one used by the destination
                        // table's fulltext index. indexOnFulltextCatalog becomes true only when
                        // that catalog is itself included in the script, and the flag is passed to
                        // DropFulltextIndexes.
                        Sql2005Table sourceTable = obj.InDestination ? obj.TableDestination as Sql2005Table : null;
                        if (sourceTable != null
                            && sourceTable.FulltextIndex != null
                            && sourceTable.FulltextIndex.FulltextCatalog != null)
                        {
                            // Fulltext catalogs are looked up by name with an empty owner.
                            CatalogObjects.CatalogObject fulltextCatalog = GetCatalogObject(
                                SqlObjClass.FulltextCatalog,
                                string.Empty,
                                sourceTable.FulltextIndex.FulltextCatalog.Name);

                            if (fulltextCatalog != null && fulltextCatalog.IncludeInSyncScript)
                                indexOnFulltextCatalog = true;
                        }

                        obj.DropFulltextIndexes(out str, indexOnFulltextCatalog);
                        if (!string.IsNullOrEmpty(str))
                            writer.Write(str);

                        // When IncludeError was originally on, the create text is generated only
                        // to find out whether fulltext indexes will be created, and the text is
                        // then discarded. A non-empty result adds one FulltextIndexAdded warning
                        // per object, preferring the destination name when the object exists in
                        // the destination.
                        if (tmpUseExtraInformationScripting)
                        {
                            string createFTI;
                            obj.CreateFulltextIndexes(out createFTI, indexOnFulltextCatalog);
                            if (!string.IsNullOrEmpty(createFTI))
                            {
                                if (obj.InDestination)
                                {
                                    if (!obj.WarningForSplitTransactionWasGenerated)
                                    {
                                        currentProject.Warnings.Add(Comments.WarningType.FulltextIndexAdded, obj.QualifiedNameDestination, obj.SqlObjectDestination);
                                        obj.WarningForSplitTransactionWasGenerated = true;
                                    }
                                }
                                else if (obj.InSource && !obj.WarningForSplitTransactionWasGenerated)
                                {
                                    currentProject.Warnings.Add(Comments.WarningType.FulltextIndexAdded, obj.QualifiedNameSource, obj.SqlObjectSource);
                                    obj.WarningForSplitTransactionWasGenerated = true;
                                }
                            }
                        }
                    }
                    CurrentProject.Options.UseMappedOwners = useMappedOwners;
                }

                // Views go through the same fulltext drop and warning logic as tables, using the
                // static CatalogObject helpers. The looked-up catalog must also have the
                // FulltextCatalog class to count.
                if (Views.Count > 0)
                {
                    count = 0;

                    foreach (CatalogObjects.CatalogObject obj in Views)
                    {
                        if (((count++) % 100) == 0)
                            CurrentProject.CheckCancel();

                        if (!obj.IncludeInSyncScript)
                            continue;

                        string str;
                        bool indexOnFulltextCatalog = false;

                        Sql2005View sourceView = obj.InDestination ? obj.SqlObjectDestination as Sql2005View : null;
                        if (sourceView?.FulltextIndex != null)
                        {
                            CatalogObjects.CatalogObject fulltextCatalog = GetCatalogObject(
                                SqlObjClass.FulltextCatalog,
                                string.Empty,
                                sourceView.FulltextIndex.FulltextCatalogName);

                            if (fulltextCatalog != null &&
                                fulltextCatalog.ObjectClass == SqlObjClass.FulltextCatalog &&
                                fulltextCatalog.IncludeInSyncScript)
                            {
                                indexOnFulltextCatalog = true;
                            }
                        }

                        CatalogObjects.CatalogObject.DropFulltextIndexes(out str, indexOnFulltextCatalog, obj);
                        if (!string.IsNullOrEmpty(str))
                            writer.Write(str);

                        if (tmpUseExtraInformationScripting)
                        {
                            string createFTI;
                            CatalogObjects.CatalogObject.CreateFulltextIndexes(out createFTI, indexOnFulltextCatalog, obj);
                            if (!string.IsNullOrEmpty(createFTI))
                            {
                                if (obj.InDestination)
                                {
                                    if (!obj.WarningForSplitTransactionWasGenerated)
                                    {
                                        currentProject.Warnings.Add(Comments.WarningType.FulltextIndexAdded, obj.QualifiedNameDestination, obj.SqlObjectDestination);
                                        obj.WarningForSplitTransactionWasGenerated = true;
                                    }
                                }
                                else if (obj.InSource && !obj.WarningForSplitTransactionWasGenerated)
                                {
                                    currentProject.Warnings.Add(Comments.WarningType.FulltextIndexAdded, obj.QualifiedNameSource, obj.SqlObjectSource);
                                    obj.WarningForSplitTransactionWasGenerated = true;
                                }
                            }
                        }
                    }
                }

                // Writes the queued fulltext catalog drops in drop-order sequence and empties the
                // list, so the main phase can reuse it.
                if (dropOrder.Count > 0)
                {
                    count = 0;
                    foreach (string str in dropOrder.Values)
                    {
                        if (((count++) % 100) == 0)
                            CurrentProject.CheckCancel();

                        writer.Write(str);
                        writer.Flush();
                    }

                    dropOrder.Clear();
                }

                #endregion

                #region CREATE
                // Writes the queued fulltext catalog creates, then empties createOrder for the
                // object classes queued after ErrorHeader.
                if (createOrder.Count > 0)
                {
                    count = 0;
                    foreach (string str in createOrder.Values)
                    {
                        if (((count++) % 100) == 0)
                            CurrentProject.CheckCancel();

                        writer.Write(str);
                        writer.Flush();
                    }
                    createOrder.Clear();
                }

                // IncludeError returns to its original value. If it is on, ErrorHeader opens the
                // error-handled block, which ErrorFooter closes after the table and summary work.
                currentProject.Options.IncludeError = tmpUseExtraInformationScripting;

                if (currentProject.Options.IncludeError)
                    writer.Write(Helper.SqlHelper.ErrorHeader);

                // An optional delegate supplies extra text that is written immediately after
                // ErrorHeader.
                if (addModificationScriptOnStart != null)
                    writer.Write(addModificationScriptOnStart());


                // In the second stoplist pass, stoplists that differ in anything other than owner
                // are altered in place. Owner changes were already dropped and are recreated in
                // the last pass.
                oldSummaryCnt = currentProject.Summaries.Summaries.Count;
                foreach (CatalogObjects.CatalogObject obj in this[SqlObjClass.FullTextStopList])
                {
                    CurrentProject.CheckCancel();

                    if (!obj.IncludeInSyncScript)
                        continue;

                    if (obj.Different)
                    {
                        if (!obj.Diff.Get(CatalogObjects.DiffCode.Owner))
                            obj.ScriptAlter(writer, writer);
                    }

                    if (currentProject.Summaries.Summaries.Count > oldSummaryCnt)
                    {
                        int summaryIncrease = currentProject.Summaries.Summaries.Count - oldSummaryCnt;
                        for (int summaryIndex = 0; summaryIndex < summaryIncrease; summaryIndex++)
                        {
                            Comments.Summary summary = currentProject.Summaries.Summaries.GetByIndex(currentProject.Summaries.Summaries.Count - summaryIncrease + summaryIndex) as Comments.Summary;
                            summary.TopOrder = orderSummaryID;
                            orderSummaryID++;
                        }

                        oldSummaryCnt = currentProject.Summaries.Summaries.Count;
                    }
                }


                // This is the second search property list pass, with the same alter-in-place rule
                // as the stoplists.
                oldSummaryCnt = currentProject.Summaries.Summaries.Count;
                searchCatCollection = this[SqlObjClass.SearchPropertyList];
                if (searchCatCollection != null)
                {
                    foreach (CatalogObjects.CatalogObject obj in searchCatCollection)
                    {
                        CurrentProject.CheckCancel();

                        if (!obj.IncludeInSyncScript)
                            continue;

                        if (obj.Different)
                        {
                            if (!obj.Diff.Get(CatalogObjects.DiffCode.Owner))
                                obj.ScriptAlter(writer, writer);
                        }

                        if (currentProject.Summaries.Summaries.Count > oldSummaryCnt)
                        {
                            int summaryIncrease = currentProject.Summaries.Summaries.Count - oldSummaryCnt;
                            for (int summaryIndex = 0; summaryIndex < summaryIncrease; summaryIndex++)
                            {
                                Comments.Summary summary = currentProject.Summaries.Summaries.GetByIndex(currentProject.Summaries.Summaries.Count - summaryIncrease + summaryIndex) as Comments.Summary;
                                summary.TopOrder = orderSummaryID;
                                orderSummaryID++;
                            }

                            oldSummaryCnt = currentProject.Summaries.Summaries.Count;
                        }
                    }
                }
                //Modify triggers are at the end of the script
                if (!currentProject.Options.StructureSynchronization.DisableDdlTriggers)
                {
                    //Must be created before schemas.
                    SynchronizeCollection(this[SqlObjClass.DdlTrigger], dropOrder, createOrder);
                }
            
                // From here, the SynchronizeCollection overloads receive dropOrder and createOrder
                // but no writer. Their text reaches the stream through those lists, written after
                // the table section in key order rather than in call order.
                GenerateWarningsForCredentials2008();

                SynchronizeCollection(this[SqlObjClass.Credential], dropOrder, createOrder);
                SynchronizeCollection(this[SqlObjClass.Broker], dropOrder, createOrder);
                SynchronizeCollection(this[SqlObjClass.CryptographicProvider], dropOrder, createOrder);
                SynchronizeCollection(this[SqlObjClass.External], dropOrder, createOrder);

                SynchronizeCollection(this[SqlObjClass.Aggregate], dropOrder, createOrder);
                SynchronizeCollection(this[SqlObjClass.Assembly], dropOrder, createOrder);
                SynchronizeCollection(this[SqlObjClass.Schema], dropOrder, createOrder);

                // CreateSchemasFor80Db writes straight to the writer. Its output therefore lands
                // ahead of all the drops and creates queued so far.
                CreateSchemasFor80Db(writer);

                SynchronizeCollection(this[SqlObjClass.Role], dropOrder, createOrder);
                SynchronizeCollection(this[SqlObjClass.User], dropOrder, createOrder);
                SynchronizeCollection(this[SqlObjClass.SymmetricKey], dropOrder, createOrder);
                SynchronizeCollection(this[SqlObjClass.AsymmetricKey], dropOrder, createOrder);
                SynchronizeCollection(this[SqlObjClass.Certificate], dropOrder, createOrder);
                SynchronizeCollection(this[SqlObjClass.Synonym], dropOrder, createOrder);
                SynchronizeCollection(this[SqlObjClass.Queue], dropOrder, createOrder);
                SynchronizeCollection(this[SqlObjClass.Service], dropOrder, createOrder);
                SynchronizeCollection(this[SqlObjClass.MessageType], dropOrder, createOrder);
                SynchronizeCollection(this[SqlObjClass.Contract], dropOrder, createOrder);
                SynchronizeCollection(this[SqlObjClass.Route], dropOrder, createOrder);
                SynchronizeCollection(this[SqlObjClass.RemoteServiceBinding], dropOrder, createOrder);
                SynchronizeCollection(this[SqlObjClass.Sequence], dropOrder, createOrder);
                
                // orderSummaryID is passed by value, so any numbering done inside
                // ProcessUnbindingObjects does not advance the local counter.
                ProcessUnbindingObjects(dropOrder, createOrder, orderSummaryID);

                SynchronizeCollection(this[SqlObjClass.Rule], dropOrder, createOrder);
                SynchronizeCollection(this[SqlObjClass.Default], dropOrder, createOrder);
                // Types go through their own SynchronizeTypes routine but feed the same two
                // queues.
                SynchronizeTypes(this[SqlObjClass.Type], dropOrder, createOrder);
                SynchronizeCollection(this[SqlObjClass.XmlSchemaCollection], dropOrder, createOrder);
                SynchronizeCollection(this[SqlObjClass.PartitionFunction], dropOrder, createOrder);
                SynchronizeCollection(this[SqlObjClass.PartitionScheme], dropOrder, createOrder);

                #region ALTERED TABLES
                // Each table's Synchronize call fills the before-create and after-create action
                // lists. Those actions are scripted directly to the writer around the point where
                // the queued drops and creates are written.
                ArrayList resultsTablesAfterCreate = new ArrayList();
                CatalogObjects.ScriptActionsList scriptActionsListTablesBeforeCreate = new CatalogObjects.ScriptActionsList();
                CatalogObjects.ScriptActionsList scriptActionsListTablesAfterCreate = new CatalogObjects.ScriptActionsList();

                // The maximum CreateOrder is taken over every table, including ones skipped below,
                // because the comparison runs before the inclusion check.
                long maxTableCreateOrder = long.MinValue;

                if (Tables.Count > 0)
                {
                    count = 0;
                    foreach (CatalogObjects.CatalogTable obj in Tables)
                    {
                        if (maxTableCreateOrder < obj.CreateOrder)
                            maxTableCreateOrder = obj.CreateOrder;

                        if (((count++) % 100) == 0)
                            CurrentProject.CheckCancel();

                        // Tables that are excluded, or that AllowSync rejects, add nothing to the
                        // queues or the action lists.
                        if (!obj.IncludeInSyncScript ||
                            !AllowSync(obj))
                        {
                            continue;
                        }

                        // Progress advances once per table that is actually synchronized.
                        currentProject.UpdateTotalProgress();
                        if (CoreProject.IsGuiMode)
                        {
                            currentProject.UpdateProgress(string.Format(CultureInfo.CurrentCulture, strings.Synchronizing,
                                (obj.QualifiedNameSource != null) ? obj.QualifiedNameSource : obj.QualifiedNameDestination));
                        }
                        string strDropBeforeCreate;
                        string strCreateBeforeAfter;
                        string strAfterCreate;


                        // The drop text and the create text go into the queues under the table's
                        // DropOrder and CreateOrder keys. The action lists gather constraint and
                        // extended-property work for later.
                        obj.Synchronize(out strDropBeforeCreate, out strCreateBeforeAfter, out strAfterCreate, scriptActionsListTablesBeforeCreate, scriptActionsListTablesAfterCreate);

                        string createFTI;
                        bool indexOnFulltextCatalog = false;
                        // The fulltext create text is built with IncludeError off so the fragment
                        // carries no error block of its own. When IncludeError is on, the fragment
                        // is appended after a COMMIT of any open transaction and followed by a
                        // fresh ErrorHeader, so the index creation runs between two error-handled
                        // blocks.
                        bool tmpUseExtraInformationScrip = currentProject.Options.IncludeError;
                        currentProject.Options.IncludeError = false;
                        // indexOnFulltextCatalog is always false for this call.
                        obj.CreateFulltextIndexes(out createFTI, indexOnFulltextCatalog);
                        currentProject.Options.IncludeError = tmpUseExtraInformationScrip;
                        if (!string.IsNullOrEmpty(createFTI))
                        {
                            if (obj.InDestination)
                            {
                                if (!obj.WarningForSplitTransactionWasGenerated)
                                {
                                    currentProject.Warnings.Add(Comments.WarningType.FulltextIndexAdded, obj.QualifiedNameDestination, obj.SqlObjectDestination);
                                    obj.WarningForSplitTransactionWasGenerated = true;
                                }
                            }
                            else if (obj.InSource && !obj.WarningForSplitTransactionWasGenerated)
                            {
                                currentProject.Warnings.Add(Comments.WarningType.FulltextIndexAdded, obj.QualifiedNameSource, obj.SqlObjectSource);
                                obj.WarningForSplitTransactionWasGenerated = true;
                            }
                            if (currentProject.Options.IncludeError)
                                strCreateBeforeAfter += "IF @@TRANCOUNT>0\r\nCOMMIT\r\nGO\r\n\r\n";
                            strCreateBeforeAfter += createFTI;
                            if (currentProject.Options.IncludeError)
                                strCreateBeforeAfter += Helper.SqlHelper.ErrorHeader;
                        }


                        // Contains guards each Add because SortedList.Add throws on an existing
                        // key. When two tables share an order key, only the first table's text is
                        // queued.
                        if (!string.IsNullOrEmpty(strDropBeforeCreate))
                        {
                            if (!dropOrder.Contains(obj.DropOrder))
                                dropOrder.Add(obj.DropOrder, strDropBeforeCreate);
                        }

                        if (!string.IsNullOrEmpty(strCreateBeforeAfter))
                        {
                            if (!createOrder.Contains(obj.CreateOrder))
                                createOrder.Add(obj.CreateOrder, strCreateBeforeAfter);
                        }

                    }
                }

                // Procedures and triggers are queued into the same lists, so their placement
                // relative to tables depends only on their order keys.
                SynchronizeCollection(this[SqlObjClass.Procedure], dropOrder, createOrder);
                SynchronizeCollection(this[SqlObjClass.Trigger], dropOrder, createOrder);

                // Moves the key one past the largest table create order without overflowing. For
                // example, orders 5, 12 and 7 give 13.
                if (maxTableCreateOrder < long.MaxValue)
                    maxTableCreateOrder++;

                // Extended-property actions from the before-create list are scripted with the
                // negated key, for example -13, and directly to the writer. They therefore appear
                // before the queued drops and creates.
                foreach (CatalogObjects.ScriptAction scriptAction in scriptActionsListTablesBeforeCreate)
                {
                    if (scriptAction.SubObject as SqlExProperty != null)
                    {
                        scriptAction.Script(writer, maxTableCreateOrder * -1);
                    }
                }

                // Foreign keys and references from the before-create list are scripted with the
                // positive key. After each one, a negative SubOrder on the last summary is made
                // positive, for example -4 becomes 4.
                foreach (CatalogObjects.ScriptAction scriptAction in scriptActionsListTablesBeforeCreate)
                {
                    if (scriptAction.SubObject as SqlForeignKey != null ||
                                scriptAction.SubObject as SqlReference != null)
                    {
                        scriptAction.Script(writer, maxTableCreateOrder);

                        if (CurrentProject.Summaries.Summaries.Count > 0)
                        {
                            Comments.Summary tmpSummary = CurrentProject.Summaries.Summaries.GetByIndex(CurrentProject.Summaries.Summaries.Count - 1) as Comments.Summary;
                            if (tmpSummary != null && tmpSummary.SubOrder < 0)
                                tmpSummary.SubOrder = -1 * tmpSummary.SubOrder;
                        }
                    }
                }
                // Empties the before-create action list once both passes over it have finished.
                scriptActionsListTablesBeforeCreate.List.Clear();


                // The queued drops for every object class from credentials through triggers are
                // written in ascending drop-order key. The queued creates follow in ascending
                // create-order key.
                count = 0;
                foreach (string str in dropOrder.Values)
                {
                    if (((count++) % 100) == 0)
                        CurrentProject.CheckCancel();

                    writer.Write(str);
                    writer.Flush();
                }
                dropOrder.Clear();

                count = 0;
                foreach (string str in createOrder.Values)
                {
                    if (((count++) % 100) == 0)
                        CurrentProject.CheckCancel();

                    writer.Write(str);
                    writer.Flush();
                }
                createOrder.Clear();

                // After-create constraints are scripted with mapped owners on and extended
                // properties ignored. Extended-property actions then run in a separate loop once
                // the previous IgnoreExtendedProperties value is restored.
                CurrentProject.Options.UseMappedOwners = true;


                bool tmpIgnoreExtendedProperties = currentProject.Options.IgnoreExtendedProperties;
                currentProject.Options.IgnoreExtendedProperties = true;

                foreach (CatalogObjects.ScriptAction scriptAction in scriptActionsListTablesAfterCreate)
                {
                    if (scriptAction.SubObject as SqlForeignKey != null ||
                        scriptAction.SubObject as SqlReference != null ||
                        scriptAction.SubObject as SqlCheckConstraint != null)
                    {
                        scriptAction.Script(writer, maxTableCreateOrder);
                    }
                }

                currentProject.Options.IgnoreExtendedProperties = tmpIgnoreExtendedProperties;

                foreach (CatalogObjects.ScriptAction scriptAction in scriptActionsListTablesAfterCreate)
                {
                    if (scriptAction.SubObject as SqlExProperty != null)
                    {
                        scriptAction.Script(writer, maxTableCreateOrder);
                    }
                }

                // UseMappedOwners is set to false here rather than back to a saved value.
                CurrentProject.Options.UseMappedOwners = false;
                scriptActionsListTablesAfterCreate.List.Clear();

                count = 0;
                foreach (string str in resultsTablesAfterCreate)
                {
                    if (((count++) % 100) == 0)
                        CurrentProject.CheckCancel();

                    writer.Write(str);
                    writer.Flush();
                }
                resultsTablesAfterCreate.Clear();
                #endregion

                #region UPDATE - ALTERED SUMMARY
                // This loop finds the largest positive TopOrder (starting from 0) and the smallest
                // TopOrder, where 0 means not yet set so the first summary seeds it. It also
                // collects the foreign-key and extended-property summaries of tables, leaving out
                // table types. For example, orders {-5, 3, 8} give a max of 8 and a min of -5.
                ArrayList updateSummaryList = new ArrayList(currentProject.Summaries.Count);
                long MaxValueBeforeUpdate = 0;
                long MinValueBeforeDelete = 0;
                foreach (Comments.Summary summary in currentProject.Summaries)
                {
                    if (summary.TopOrder > MaxValueBeforeUpdate)
                        MaxValueBeforeUpdate = summary.TopOrder;

                    if (summary.TopOrder < MinValueBeforeDelete || MinValueBeforeDelete == 0)
                        MinValueBeforeDelete = summary.TopOrder;

                    if (summary.SubObject != null &&
                        summary.TopObject != null &&
                        summary.TopObject.ObjectClass == SqlObjClass.Table &&
                        !(summary.TopObject is Sql2008TableTypeObject) &&
                        (
                            summary.SubObject is SqlExProperty ||
                            summary.SubObject is SqlForeignKey
                        )
                    )
                    {
                        updateSummaryList.Add(summary);
                    }
                }
                // Positive entries move past the previous maximum so they list after everything
                // else, and currentMax keeps the largest result. For example, a foreign-key
                // summary at 3 with a maximum of 8 becomes 11. Every list entry met the filter
                // when collected, so each entry with TopOrder at or below 0 takes the else branch
                // and is shifted by the minimum.
                long currentMax = 0;
                foreach (Comments.Summary summary in updateSummaryList)
                {
                    if (summary.TopOrder > 0)
                    {
                        summary.TopOrder += MaxValueBeforeUpdate;

                        if (summary.TopOrder > currentMax)
                            currentMax = summary.TopOrder;
                    }
                    else if (summary.SubObject != null &&
                            summary.TopObject != null &&
                            summary.TopObject.ObjectClass == SqlObjClass.Table &&
                            !(summary.TopObject is Sql2008TableTypeObject) &&
                                (
                                    summary.SubObject is SqlExProperty ||
                                    summary.SubObject is SqlForeignKey
                                )
                            )
                    {
                        summary.TopOrder += MinValueBeforeDelete;
                    }

                    // DropCreate entries in this list also subtract the minimum. The loop below
                    // shifts all DropCreate summaries again.
                    if (summary.ActionType == ScriptActionType.DropCreate)
                        summary.TopOrder -= MinValueBeforeDelete;
                }
                // Every DropCreate summary except stoplists is shifted by the minimum: added when
                // the minimum is negative, subtracted otherwise. For example, with a minimum of
                // -5, a TopOrder of 4 becomes -1.
                foreach (Comments.Summary summary in currentProject.Summaries)
                {
                    if (summary.ActionType == ScriptActionType.DropCreate)
                    {
                        if (!(summary.TopObject != null &&
                            summary.TopObject.ObjectClass == SqlObjClass.FullTextStopList))
                        {
                            if (MinValueBeforeDelete < 0)
                                summary.TopOrder += MinValueBeforeDelete;
                            else
                                summary.TopOrder -= MinValueBeforeDelete;
                        }
                    }
                }
                #endregion
                // An optional delegate adds text just before ErrorFooter closes the error-handled
                // block.
                if (addModificationScript != null)
                    writer.Write(addModificationScript());

                if (currentProject.Options.IncludeError)
                    writer.Write(Helper.SqlHelper.ErrorFooter);

                // IncludeError is off for everything written after the footer, including DDL
                // triggers, the late function and view pass, and stoplist and search-list drops.
                currentProject.Options.IncludeError = false;

                // When DDL triggers were disabled at the top, they are scripted here, straight to
                // the writer. Their positive summaries are shifted by currentMax so they follow
                // the table summaries; currentMax stays 0 if none were shifted. The enable script
                // follows.
                if (currentProject.Options.StructureSynchronization.DisableDdlTriggers)
                {
                    SynchronizeCollection(this[SqlObjClass.DdlTrigger], writer);
                    foreach (Comments.Summary summary in currentProject.Summaries)
                    {
                        if (summary.TopObject != null &&
                            summary.TopObject.ObjectClass == SqlObjClass.DdlTrigger &&
                            summary.TopOrder > 0)
                        {
                            summary.TopOrder += currentMax;
                        }
                    }
                    writer.Write(currentProject.DestinationDatabase.Catalog.GetEnableDDLTriggersScript());
                    writer.Flush();
                }


                if (endOfScriptOrder.Count > 0)
                {
                    foreach (string str in endOfScriptOrder.Values)
                    {
                        CurrentProject.CheckCancel();
                        writer.Write(str);
                        writer.Flush();
                    }
                    endOfScriptOrder.Clear();
                }

                // Takes the current largest TopOrder as the base for the second Function pass.
                MaxValueBeforeUpdate = 0;
                foreach (Comments.Summary summary in currentProject.Summaries)
                {
                    if (summary.TopOrder > MaxValueBeforeUpdate)
                        MaxValueBeforeUpdate = summary.TopOrder;
                }
                long maxhelperMooveOrder = MaxValueBeforeUpdate;

                // This second Function pass runs with the flag true, and its text waits in
                // beginOfScriptOrderSummaries until the View pass has added to it. Every CreateNew
                // function summary, including any from the first pass, is made positive and
                // shifted past the base. For example, with a base of 20, -3 becomes 23, and
                // maxhelperMooveOrder tracks the largest result.
                SynchronizeCollection(this[SqlObjClass.Function], beginOfScriptOrderSummaries, true);
                foreach (Comments.Summary summary in currentProject.Summaries)
                {
                    if (summary.TopObject != null &&
                        summary.TopObject.ObjectClass == SqlObjClass.Function &&
                        summary.ActionType == ScriptActionType.CreateNew)
                    {
                        if (summary.TopOrder < 0)
                            summary.TopOrder = -summary.TopOrder;

                        summary.TopOrder += MaxValueBeforeUpdate;
                        if (summary.TopOrder > maxhelperMooveOrder)
                            maxhelperMooveOrder = summary.TopOrder;
                    }
                }





                // The second View pass adds to the same sorted list, so function and view text
                // from this phase is written together in key order.
                SynchronizeCollection(this[SqlObjClass.View], beginOfScriptOrderSummaries, true);

                if (beginOfScriptOrderSummaries.Count > 0)
                {
                    foreach (string str in beginOfScriptOrderSummaries.Values)
                    {
                        CurrentProject.CheckCancel();
                        writer.Write(str);
                        writer.Flush();
                    }
                    beginOfScriptOrderSummaries.Clear();
                }

                // CreateNew view summaries are made positive and shifted past the function range.
                // For example, with a base of 23, -2 becomes 25. The final increment makes
                // MaxValueBeforeUpdate the next free order, 26 in that example.
                MaxValueBeforeUpdate = maxhelperMooveOrder;
                foreach (Comments.Summary summary in currentProject.Summaries)
                {
                    if (summary.TopObject != null &&
                        summary.TopObject.ObjectClass == SqlObjClass.View &&
                        summary.ActionType == ScriptActionType.CreateNew)
                    {
                        if (summary.TopOrder < 0)
                            summary.TopOrder = -summary.TopOrder;

                        summary.TopOrder += maxhelperMooveOrder;
                        if (summary.TopOrder > MaxValueBeforeUpdate)
                            MaxValueBeforeUpdate = summary.TopOrder;
                    }
                }
                MaxValueBeforeUpdate++;

                // In the last stoplist pass, destination-only stoplists are dropped and
                // owner-changed ones are recreated from the source. Only the newest summary after
                // each object takes the next order, unlike the earlier passes, which number every
                // new entry.
                oldSummaryCnt = currentProject.Summaries.Summaries.Count;

                foreach (CatalogObjects.CatalogObject obj in this[SqlObjClass.FullTextStopList])
                {
                    if (!obj.IncludeInSyncScript)
                        continue;

                    CurrentProject.CheckCancel();
                    if (obj.InDestinationOnly)
                        obj.SqlObjectDestination.ScriptDrop(writer);
                    else if (obj.InBoth && obj.Different && obj.Diff.Get(CatalogObjects.DiffCode.Owner))
                    {
                        obj.SqlObjectSource.ScriptCreate(writer);
                    }

                    if (currentProject.Summaries.Summaries.Count > oldSummaryCnt)
                    {
                        Comments.Summary summary = currentProject.Summaries.Summaries.GetByIndex(currentProject.Summaries.Summaries.Count - 1) as Comments.Summary;
                        summary.TopOrder = MaxValueBeforeUpdate;
                        MaxValueBeforeUpdate++;
                        oldSummaryCnt = currentProject.Summaries.Summaries.Count;
                    }
                }

                // This is the last search property list pass, with the same drop and re-create
                // rules and one-summary numbering as the stoplist pass above.
                oldSummaryCnt = currentProject.Summaries.Summaries.Count;
                searchCatCollection = this[SqlObjClass.SearchPropertyList];
                if (searchCatCollection != null)
                {
                    foreach (CatalogObjects.CatalogObject obj in searchCatCollection)
                    {
                        if (!obj.IncludeInSyncScript)
                            continue;

                        CurrentProject.CheckCancel();
                        if (obj.InDestinationOnly)
                            obj.SqlObjectDestination.ScriptDrop(writer);
                        else if (obj.InBoth && obj.Different && obj.Diff.Get(CatalogObjects.DiffCode.Owner))
                        {
                            obj.SqlObjectSource.ScriptCreate(writer);
                        }

                        if (currentProject.Summaries.Summaries.Count > oldSummaryCnt)
                        {
                            Comments.Summary summary = currentProject.Summaries.Summaries.GetByIndex(currentProject.Summaries.Summaries.Count - 1) as Comments.Summary;
                            summary.TopOrder = MaxValueBeforeUpdate;
                            MaxValueBeforeUpdate++;
                            oldSummaryCnt = currentProject.Summaries.Summaries.Count;
                        }
                    }
                }

                // IncludeError is restored before the restore script is appended as the final
                // text. The restore script also adds a medium-priority warning about open
                // connections.
                currentProject.Options.IncludeError = tmpUseExtraInformationScripting;
                if (strRestoreScript.Length > 0)
                {
                    Comments.Warning warning = new Comments.Warning(GuiStrings.WarningRestoreMayFailIfOpenConnections);
                    warning.ObjectName = "Database";
                    warning.Priority = Comments.WarningPriority.Medium;
                    currentProject.Warnings.Add(warning);
                    writer.Write(strRestoreScript);
                }

                #endregion
                AppLog.Info("Structure synchronization script generated");
            }
            catch (Common.Scripting.ECancelException eCancel)
            {
                // CheckCancel raises ECancelException, which ends generation wherever it happens.
                // The partial text is not flushed, and the method returns false. Any other
                // exception propagates after the finally block.
                CurrentProject.HandleCancel(eCancel);
                canFlush = false;
            }
            finally
            {


                // The writer and the stream are flushed only when generation was not cancelled.
                // PopChecked and the option restores run on every path once generation has
                // started.
                if (canFlush)
                {
                    writer.Flush();
                    stream.Flush();
                }
                PopChecked();
                currentProject.Options.ScriptCompatibility = tmpScriptLevel;

                currentProject.Options.IgnoreOptions = tmpIgnoreOptions;

                currentProject.Options.IncludeError = tmpUseExtraInformationScripting;
            }

            // Returns true when the full script was written, and false after a cancellation.
            return canFlush;
        }
    }
}
