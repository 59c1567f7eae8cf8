/*
 * Builds the T-SQL that brings an existing destination table in line with its source table by
 * altering it in place. Each sync routine writes into in-memory writers: one for statements that
 * run before the column changes, one for statements that run after, and a third channel for
 * foreign keys and extended properties that the caller places separately. Drops of constraints,
 * indexes, statistics, bound objects and properties go through DropTablesMember, which picks
 * matched sub-objects that exist in the destination and differ. The primary key is dropped before
 * ScriptSyncColumns and re-created after it, and the other sub-objects are re-created after that.
 * Change tracking, lock escalation, FileTable options, partition compression and system versioning
 * are handled around these steps, and summaries and warnings are recorded on CurrentProject as
 * statements are written.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using SelsaRen.Common.Scripting;
using SelsaRen.Diff.Engine.Comments;
using SelsaRen.Diff.Engine.Db.Sync;
using SelsaRen.Diff.Engine.Helper;
using SelsaRen.Diff.Properties;
using SelsaRen.Shared;
using Microsoft.SqlServer.Management.Smo;

namespace SelsaRen.Diff.Engine.Db.CatalogObjects
{
    ///<summary>
    /// Represents compared table 
    ///</summary>
    public sealed partial class CatalogTable : CatalogObject
    {
        /// <summary>
        /// Produces three scripts: before (runs ahead of the column changes), after (runs once they
        /// are done) and fkPart. fkPart first receives whatever ScriptReferences appends to it by
        /// reference, then gets the foreign key and extended property creates collected in
        /// tempScriptFk appended to it.
        /// </summary>
        private void SyncLightCase(out string before, out string after, out string fkPart)
        {
            before = "";
            after = "";
            fkPart = "";

            // Each MemoryStream/StreamWriter pair is written to throughout the method and turned
            // into a string only at the end, after its writer is flushed and the stream is
            // rewound.
            MemoryStream stream = new MemoryStream();
            StreamWriter scriptBefore = new StreamWriter(stream);
            MemoryStream streamAfter = new MemoryStream();
            StreamWriter scriptAfter = new StreamWriter(streamAfter);

            MemoryStream streamFk = new MemoryStream();
            StreamWriter tempScriptFk = new StreamWriter(streamFk);

            /// sync permissions
            if (!CurrentProject.Options.IgnorePermissions && DiffPermissions)
            {
                SynchronizePermissions(scriptBefore, scriptAfter);
            }

            scriptBefore.Flush();
            scriptAfter.Flush();

            // Referencing foreign keys are scripted first. Part of their text is returned through
            // fkPart, which is why the method later appends to fkPart instead of assigning it.
            ScriptReferences(scriptBefore, ref fkPart);

            // Every sub-object dropped here is re-created later in the after script, so each one
            // is gone before ScriptSyncColumns alters the columns it may depend on. A null check
            // means only entries that are destination-only or marked different get dropped, while
            // a check delegate can also force a drop of an entry that otherwise matches.
            DropTablesMember(null, CurrentProject.Options.IgnoreExtendedProperties, MatchedExProperties, scriptBefore);
            DropTablesMember(checkIndexedConstraint, CurrentProject.Options.IgnoreIndexes, MatchedXmlIndexes,
                scriptBefore);
            DropTablesMember(checkReference, CurrentProject.Options.IgnoreForeignKeys, MatchedForeignKeys, scriptBefore);
            DropTablesMember(checkColumnConstraint, CurrentProject.Options.IgnoreChecks, MatchedChecks, scriptBefore);
            DropTablesMember(checkColumnConstraint, CurrentProject.Options.IgnoreDefaults, MatchedDefaults, scriptBefore);
            DropTablesMember(checkIndexedConstraint, CurrentProject.Options.IgnoreIndexes, MatchedIndexes, scriptBefore);
            DropTablesMember(checkBoundObject, CurrentProject.Options.IgnoreBoundDefaults, MatchedBoundDefaults,
                scriptBefore);
            DropTablesMember(checkBoundObject, CurrentProject.Options.IgnoreBoundRules, MatchedBoundRules, scriptBefore);
            DropTablesMember(checkIndexedConstraint, CurrentProject.Options.IgnoreStatistics, MatchedStatistics,
                scriptBefore);
            DropTablesMember(checkIndexedConstraint, CurrentProject.Options.IgnoreUniques, MatchedUniques, scriptBefore);

            // Change tracking is switched off on the destination ahead of the column changes only
            // when that table has it enabled, scripting compatibility is at least SQL 2008 and the
            // option is not ignored. It is turned back on below only if the source has it enabled.
            var tDest2008 = TableDestination as Sql2008Table;
            if (tDest2008 != null
                && tDest2008.Formater.Options.ScriptCompatibility >= SelsaRen.Common.Scripting.Sql2010.Sql2010FormatOptions.CompatibilityMode.Sql2008 && tDest2008.ChangeTrackingEnabled
                && !CurrentProject.Options.IgnoreChangeTracking)
            {
                DisableChangeTracking(scriptBefore, tDest2008);
            }

            // The primary key is dropped here and re-created by CreatePrimaryKey in the after
            // script, so it brackets the column changes.
            DropPrimaryKey(scriptBefore);
            ScriptSyncColumns(scriptBefore, scriptAfter);

            // authorism
            if (TableSource is Sql2005Table)
                ((Sql2005Table)TableSource).AlterAuthorization(TableDestination, scriptAfter);

            var tSource2008 = TableSource as Sql2008Table;
            // A lock escalation setting is written only when the diff flags it and the source
            // actually has a value. The value is inserted verbatim, for example ALTER TABLE
            // [dbo].[T] SET (LOCK_ESCALATION = AUTO) followed by the formatter's delimiter.
            if (tSource2008 != null && tSource2008.Formater.Options.ScriptCompatibility >= SelsaRen.Common.Scripting.Sql2010.Sql2010FormatOptions.CompatibilityMode.Sql2008 && Diff.Get(DiffCode.LockEscalation) && !String.IsNullOrEmpty(tSource2008.LockEscalation))
            {
                scriptAfter.Write("ALTER TABLE {0} SET (LOCK_ESCALATION = {1})", tSource2008.QualifiedName, tSource2008.LockEscalation);
                scriptAfter.Write(tSource2008.Formater.Delimiter);
            }

            CreatePrimaryKey(scriptAfter);

            if (tSource2008 != null
                && tDest2008 != null
                && tSource2008.Formater.Options.ScriptCompatibility >= SelsaRen.Common.Scripting.Sql2010.Sql2010FormatOptions.CompatibilityMode.Sql2008 && tSource2008.ChangeTrackingEnabled)
            {
                EnableChangeTracking(scriptAfter, tSource2008, tDest2008);
            }

            // Re-creates go to the after script, except foreign keys and extended properties,
            // which go to tempScriptFk and so end up in fkPart.
            CreateTablesMember(checkIndexedConstraint, CurrentProject.Options.IgnoreUniques, MatchedUniques, scriptAfter);
            CreateTablesMember(checkReference, CurrentProject.Options.IgnoreForeignKeys, MatchedForeignKeys,
                tempScriptFk);
            CreateTablesMember(checkColumnConstraint, CurrentProject.Options.IgnoreChecks, MatchedChecks, scriptAfter);
            CreateTablesMember(checkDefaultConstraint, CurrentProject.Options.IgnoreDefaults, MatchedDefaults,
                scriptAfter);
            CreateTablesMember(checkIndexedConstraint, CurrentProject.Options.IgnoreIndexes, MatchedIndexes, scriptAfter);
            CreateTablesMember(checkBoundObject, CurrentProject.Options.IgnoreBoundDefaults, MatchedBoundDefaults,
                scriptAfter);
            CreateTablesMember(checkBoundObject, CurrentProject.Options.IgnoreBoundRules, MatchedBoundRules, scriptAfter);
            CreateTablesMember(checkIndexedConstraint, CurrentProject.Options.IgnoreIndexes, MatchedXmlIndexes,
                scriptAfter);
            CreateTablesMember(checkIndexedConstraint, CurrentProject.Options.IgnoreStatistics, MatchedStatistics,
                scriptAfter);
            CreateTablesMember(null, CurrentProject.Options.IgnoreExtendedProperties, MatchedExProperties, tempScriptFk);

            // gets script before
            scriptBefore.Flush();
            // Writing left the stream positioned at its end, so it must be rewound before
            // MemoryStreamToString can read the text back.
            stream.Seek(0, SeekOrigin.Begin);
            ScriptFormatProvider.MemoryStreamToString(stream, out before);
            scriptBefore.Close();

            // gets script after
            scriptAfter.Flush();
            streamAfter.Seek(0, SeekOrigin.Begin);
            ScriptFormatProvider.MemoryStreamToString(streamAfter, out after);
            scriptAfter.Close();

            string fk = "";
            tempScriptFk.Flush();
            streamFk.Seek(0, SeekOrigin.Begin);
            ScriptFormatProvider.MemoryStreamToString(streamFk, out fk);
            tempScriptFk.Close();

            fkPart += fk;
        }

        /// <summary>
        /// Returns false, and writes nothing, unless both sides are Sql2012Table FileTables; a true
        /// result tells the caller to skip the regular table sync. A source-only table is created,
        /// a target-only table is dropped, and a table present on both sides gets one ALTER for
        /// each FileTable setting the diff flags.
        /// </summary>
        private bool SyncFileTableLightCase(StreamWriter scriptAfter, ScriptActionsList dropFK, ScriptActionsList createFK)
        {
            Sql2012Table tSource2012 = TableSource as Sql2012Table;
            Sql2012Table tDest2012 = TableDestination as Sql2012Table;
            if (tSource2012 == null
                || tDest2012 == null ||
                !tSource2012.IsFileTable || !tDest2012.IsFileTable)
            {
                return false;
            }

            if (InSourceOnly)
            {
                TableSource.ScriptCreate(scriptAfter);
                // Extended property creates for the new FileTable go into the caller's createFK
                // list rather than the after script.
                CreateTablesMember(CheckExtendedProperty, CurrentProject.Options.IgnoreExtendedProperties, MatchedExProperties, createFK);
            }
            else if ((InTargetOnly))
            {
                DropTablesMember(null, CurrentProject.Options.IgnoreExtendedProperties, MatchedExProperties, dropFK);
                TableSource.ScriptDrop(scriptAfter);
            }
            else
            {
                if (Diff.Get(DiffCode.FileTableNameSpace))
                {
                    // Example: with IsFiletableEnabled true this writes ALTER TABLE [dbo].[Docs]
                    // ENABLE FILETABLE_NAMESPACE, and with it false it writes DISABLE instead.
                    scriptAfter.Write("ALTER TABLE {0} {1} FILETABLE_NAMESPACE", tSource2012.QualifiedName, tSource2012.IsFiletableEnabled ? "ENABLE" : "DISABLE");
                    scriptAfter.Write(tSource2012.Formater.Delimiter);
                }
                if (Diff.Get(DiffCode.FileTableDirectory))
                {
                    // The source directory name is placed between single quotes exactly as stored.
                    scriptAfter.Write("ALTER TABLE {0} SET (FILETABLE_DIRECTORY = '{1}')", tSource2012.QualifiedName, tSource2012.FiletableDirectory);
                    scriptAfter.Write(tSource2012.Formater.Delimiter);
                }
                if (Diff.Get(DiffCode.FileTableCollation))
                {
                    scriptAfter.Write("ALTER TABLE {0} SET (FILETABLE_COLLATE_FILENAME = '{1}')", tSource2012.QualifiedName, tSource2012.FiletableCollation);
                    scriptAfter.Write(tSource2012.Formater.Delimiter);
                }
            }

            return true;
        }

        /// <summary>
        /// Works like the three-string overload, but foreign key drops and creates and extended
        /// properties are added to the caller's dropFK and createFK lists instead of being folded
        /// into fkPart. This version also covers FileTables, partition compression on the clustered
        /// primary key, and system-versioned tables.
        /// </summary>
        private void SyncLightCase(out string before, out string after,
            out string fkPart, ScriptActionsList dropFK, ScriptActionsList createFK)
        {
            before = "";
            after = "";
            fkPart = "";

            MemoryStream stream = new MemoryStream();
            StreamWriter scriptBefore = new StreamWriter(stream);
            MemoryStream streamAfter = new MemoryStream();
            StreamWriter scriptAfter = new StreamWriter(streamAfter);

            MemoryStream streamFk = new MemoryStream();
            StreamWriter tempScriptFk = new StreamWriter(streamFk);

            /// sync permissions
            if (!CurrentProject.Options.IgnorePermissions && DiffPermissions)
            {
                SynchronizePermissions(scriptBefore, scriptAfter);
            }

            scriptBefore.Flush();
            scriptAfter.Flush();

            // This list is reused for check constraints. It first collects their drops, which are
            // scripted into the before script, and is later cleared and refilled with their
            // creates for the after script.
            ScriptActionsList dropOtherCams = new ScriptActionsList();

            // When the FileTable path applies, the only extra work is syncing extended properties;
            // all the column, constraint and index work below is skipped.
            if (SyncFileTableLightCase(scriptAfter, dropFK, createFK))
            {
                DropTablesMember(null, CurrentProject.Options.IgnoreExtendedProperties, MatchedExProperties, dropFK);
                CreateTablesMember(CheckExtendedProperty, CurrentProject.Options.IgnoreExtendedProperties, MatchedExProperties, createFK);
            }
            else
            {
                // isHistoryTable becomes true when either side is a temporal history table. In
                // that case MatchedIndexes are neither dropped nor re-created.
                bool isHistoryTable = false;
                ScriptReferences(dropFK, createFK);

                var tSource2016 = TableSource as Sql2016Table;
                var tDest2016 = TableDestination as Sql2016Table;
                var tDest2008 = TableDestination as Sql2008Table;
                if (tSource2016 != null
                    && tDest2016 != null)
                {
                    isHistoryTable = tDest2016.IsHistoryTable || tSource2016.IsHistoryTable;
                }
                // If the destination is system-versioned and the source is not, SYSTEM_VERSIONING
                // = OFF goes into the after script. If both sides have history tables, it goes
                // into the before script so versioning is off before the columns change. The
                // summary is recorded whenever this block runs, even if neither case applies.
                if (tSource2016 != null
                    && tDest2016 != null
                    && tSource2016.Formater.Options.ScriptCompatibility >= SelsaRen.Common.Scripting.Sql2010.Sql2010FormatOptions.CompatibilityMode.Sql2016 && Diff.Get(DiffCode.SystemVersioning))
                {
                    if (tDest2016.IsSystemVersioned && !tSource2016.IsSystemVersioned)
                    {
                        DisableHistory(scriptAfter, tDest2008);
                    }
                    else if (tSource2016.HistoryTable != null && tDest2016.HistoryTable != null)
                    {
                        DisableHistory(scriptBefore, tDest2008);
                    }

                    CurrentProject.Summaries.Add(string.Format(CultureInfo.InvariantCulture, GuiStrings.SummarySetSystemVersioningFor, tSource2016.QualifiedName), ScriptActionType.Alter, tSource2016);
                }
                // Extended property drops are scripted while the real option value still applies.
                DropTablesMember(null, CurrentProject.Options.IgnoreExtendedProperties, MatchedExProperties, dropFK);
                var keepOpt = CurrentProject.Options.IgnoreExtendedProperties;
                CurrentProject.Options.IgnoreExtendedProperties = true;
                DropTablesMember(checkIndexedConstraint, CurrentProject.Options.IgnoreIndexes, MatchedXmlIndexes,
                    scriptBefore);
                // Foreign key drops go to the caller's dropFK list rather than the before script.
                DropTablesMember(checkReference, CurrentProject.Options.IgnoreForeignKeys, MatchedForeignKeys, dropFK);
                DropTablesMember(checkColumnConstraint, CurrentProject.Options.IgnoreChecks, MatchedChecks, dropOtherCams);
                dropOtherCams.Script(scriptBefore);
                DropTablesMember(checkColumnConstraint, CurrentProject.Options.IgnoreDefaults, MatchedDefaults,
                    scriptBefore);
                if (!isHistoryTable)
                {
                    DropTablesMember(checkIndexedConstraint, CurrentProject.Options.IgnoreIndexes, MatchedIndexes,
                        scriptBefore);
                }
                DropTablesMember(checkBoundObject, CurrentProject.Options.IgnoreBoundDefaults, MatchedBoundDefaults,
                    scriptBefore);
                DropTablesMember(checkBoundObject, CurrentProject.Options.IgnoreBoundRules, MatchedBoundRules,
                    scriptBefore);
                DropTablesMember(checkIndexedConstraint, CurrentProject.Options.IgnoreStatistics, MatchedStatistics,
                    scriptBefore);
                DropTablesMember(checkIndexedConstraint, CurrentProject.Options.IgnoreUniques, MatchedUniques,
                    scriptBefore);

                var tSource2008 = TableSource as Sql2008Table;
                if (tDest2008 != null && tDest2008.Formater.Options.ScriptCompatibility >= SelsaRen.Common.Scripting.Sql2010.Sql2010FormatOptions.CompatibilityMode.Sql2008 && tDest2008.ChangeTrackingEnabled
                    && !CurrentProject.Options.IgnoreChangeTracking)
                {
                    DisableChangeTracking(scriptBefore, tDest2008);
                }

                // The result records whether a destination primary key was dropped. The partition
                // check below relies on it.
                bool primaryDropped = DropPrimaryKey(scriptBefore);
                ScriptSyncColumns(scriptBefore, scriptAfter);
				// Whatever CurrentProject.UpdateTableData returns for the source table is written
				// right after the column changes.
				scriptAfter.Write(CurrentProject.UpdateTableData(TableSource, false));

                // authorism
                if (TableSource is Sql2005Table)
                    ((Sql2005Table)TableSource).AlterAuthorization(TableDestination, scriptAfter);

                // wasNotPartitioned stays true unless the source clustered primary key is
                // partitioned and at least one partition uses compression other than none.
                // Example: partition compressions NONE, NONE keep it true, while NONE, PAGE set it
                // to false at the second partition.
                bool wasNotPartitioned = true;
                bool alterSecondPartition = false;
                if (tSource2008 != null && tSource2008.Formater.Options.ScriptCompatibility >= SelsaRen.Common.Scripting.Sql2010.Sql2010FormatOptions.CompatibilityMode.Sql2008)
                {
                    if(Diff.Get(DiffCode.LockEscalation) && !String.IsNullOrEmpty(tSource2008.LockEscalation))
                    {
                        scriptAfter.Write("ALTER TABLE {0} SET (LOCK_ESCALATION = {1})", tSource2008.QualifiedName, tSource2008.LockEscalation);
                        scriptAfter.Write(tSource2008.Formater.Delimiter);
                    }

                    if (tSource2008.PrimaryKey != null && tSource2008.PrimaryKey.IsClustered)
                    {
                        var pk = tSource2008.PrimaryKey as Sql2008PrimaryKey;
                        if (pk != null && pk.PartitionColumn != null)
                        {
                            foreach (Sql2008Partition part in pk.PhysicalPartitions)
                            {
                                if (!string.Equals(part.DataCompression, "none", StringComparison.OrdinalIgnoreCase))
                                {
                                    wasNotPartitioned = false;
                                    break;
                                }
                            }
                        }
                    }
                }

                // alterSecondPartition becomes true only when this script dropped the destination
                // primary key and that key's partitions include at least one compressed partition.
                if (tDest2008 != null && tSource2008 != null && tSource2008.Formater.Options.ScriptCompatibility >= SelsaRen.Common.Scripting.Sql2010.Sql2010FormatOptions.CompatibilityMode.Sql2008)
                {
                    if (primaryDropped && tDest2008.PrimaryKey != null)
                    {
                        var pk = tDest2008.PrimaryKey as Sql2008PrimaryKey;
                        if (pk != null && pk.PartitionColumn != null)
                        {
                            foreach (Sql2008Partition part in pk.PhysicalPartitions)
                            {
                                if (!string.Equals(part.DataCompression, "none", StringComparison.OrdinalIgnoreCase))
                                {
                                    alterSecondPartition = true;
                                    break;
                                }
                            }
                        }
                    }
                }

                // When the destination's dropped key had compressed partitions and the source's
                // has none, all destination partitions are rebuilt without compression before
                // CreatePrimaryKey runs.
                if (alterSecondPartition && wasNotPartitioned && tDest2008 != null)
                {
                    string summary = string.Format(CultureInfo.InvariantCulture, GuiStrings.SummaryRebuildPartitionsFor,
                        tDest2008.QualifiedName);
                    string commentTxt = tDest2008.Formater.GetComment(summary);
                    string printTxt = tDest2008.Formater.GetPrint(summary);

                    if ((!String.IsNullOrEmpty(commentTxt)) || (!String.IsNullOrEmpty(printTxt)))
                    {
                        string result = string.Format(CultureInfo.InvariantCulture, "{0}{1}", commentTxt, printTxt);
                        // Trailing CR and LF characters are trimmed from the combined comment and
                        // print text. GO is appended when a print statement exists, otherwise a
                        // plain line break. Example: comment "-- Rebuild...\r\n" with an empty
                        // print gives "-- Rebuild..." followed by Cr.
                        scriptAfter.Write(string.Format(CultureInfo.InvariantCulture, "{0}{1}", result.TrimEnd("\r\n".ToCharArray()), (!String.IsNullOrEmpty(printTxt)) ? tDest2008.Formater.Go : tDest2008.Formater.Cr));
                    }

                    scriptAfter.Write("ALTER TABLE {0} REBUILD PARTITION = ALL WITH (DATA_COMPRESSION = NONE){1}", tDest2008.QualifiedName, tSource2008.Formater.Delimiter);
                    CurrentProject.Summaries.Add(summary, ScriptActionType.Alter, tDest2008);
                }

                CreatePrimaryKey(scriptAfter);

                if (tDest2008 != null && tSource2008 != null && tSource2008.Formater.Options.ScriptCompatibility >= SelsaRen.Common.Scripting.Sql2010.Sql2010FormatOptions.CompatibilityMode.Sql2008)
                {
                    if (Diff.Get(DiffCode.ChangeTracking) && !CurrentProject.Options.IgnoreChangeTracking)
                    {
                        if (!tSource2008.ChangeTrackingEnabled)
                        {
                            DisableChangeTracking(scriptAfter, tDest2008);
                        }
                        else
                        {
                            EnableChangeTracking(scriptAfter, tSource2008, tDest2008);
                            CurrentProject.Warnings.Add(WarningType.ChangeTrackingIsNotEnabled, tDest2008.QualifiedName, tDest2008);
                        }
                    }
                    else if (!CurrentProject.Options.IgnoreChangeTracking && tSource2008.ChangeTrackingEnabled)
                    {
                        EnableChangeTracking(scriptAfter, tSource2008, tDest2008);
                        CurrentProject.Warnings.Add(WarningType.ChangeTrackingIsNotEnabled, tDest2008.QualifiedName, tDest2008);
                    }
                }

                // When both sides have history tables, the destination's history table is renamed
                // to the source history table's name. This happens in the before script and uses a
                // literal GO separator instead of the formatter's delimiter.
                if (tSource2016 != null
                    && tDest2016 != null
                    && tSource2016.Formater.Options.ScriptCompatibility >= SelsaRen.Common.Scripting.Sql2010.Sql2010FormatOptions.CompatibilityMode.Sql2016 && Diff.Get(DiffCode.SystemVersioning))
                {
                    if (!tDest2016.IsSystemVersioned || tSource2016.IsSystemVersioned)
                    {
                        if (tSource2016.HistoryTable != null && tDest2016.HistoryTable != null)
                        {
                            scriptBefore.Write("EXEC sp_rename @objname = N{0}, @newname = N{1}, @objtype = 'OBJECT'{2}",
                                SqlHelper.SqlQuoted(tDest2016.HistoryTable.QualifiedName),
                                SqlHelper.SqlQuoted(tSource2016.HistoryTable.Name), 
                                "\r\nGO\r\n\r\n");
                        }
                    }
                }

                CreateTablesMember(checkIndexedConstraint, CurrentProject.Options.IgnoreUniques, MatchedUniques,
                    scriptAfter);
                CreateTablesMember(checkReference, CurrentProject.Options.IgnoreForeignKeys, MatchedForeignKeys,
                    createFK);
                // The check constraint drops were already scripted at 238, so the list is emptied
                // before it collects the creates.
                dropOtherCams.List.Clear();
                CreateTablesMember(checkColumnConstraint, CurrentProject.Options.IgnoreChecks, MatchedChecks, dropOtherCams);
                dropOtherCams.Script(scriptAfter);
                CreateTablesMember(checkDefaultConstraint, CurrentProject.Options.IgnoreDefaults, MatchedDefaults,
                    scriptAfter);
                if (!isHistoryTable)
                {
                    CreateTablesMember(checkIndexedConstraint, CurrentProject.Options.IgnoreIndexes, MatchedIndexes,
                        scriptAfter);
                }
                CreateTablesMember(checkBoundObject, CurrentProject.Options.IgnoreBoundDefaults, MatchedBoundDefaults,
                    scriptAfter);
                CreateTablesMember(checkBoundObject, CurrentProject.Options.IgnoreBoundRules, MatchedBoundRules,
                    scriptAfter);
                CreateTablesMember(checkIndexedConstraint, CurrentProject.Options.IgnoreIndexes, MatchedXmlIndexes,
                    scriptAfter);
                CreateTablesMember(checkIndexedConstraint, CurrentProject.Options.IgnoreStatistics, MatchedStatistics,
                    scriptAfter);

                // The caller's extended property setting is restored here, so this final create
                // honours it.
                CurrentProject.Options.IgnoreExtendedProperties = keepOpt;
                CreateTablesMember(CheckExtendedProperty, CurrentProject.Options.IgnoreExtendedProperties, MatchedExProperties, createFK);
            }
            // gets script before
            scriptBefore.Flush();
            // Rewinds each stream before reading it back; the write position is at the end after
            // flushing.
            stream.Seek(0, SeekOrigin.Begin);
            ScriptFormatProvider.MemoryStreamToString(stream, out before);
            scriptBefore.Close();

            // gets script after
            scriptAfter.Flush();
            streamAfter.Seek(0, SeekOrigin.Begin);
            ScriptFormatProvider.MemoryStreamToString(streamAfter, out after);
            scriptAfter.Close();

            string fk = "";
            tempScriptFk.Flush();
            streamFk.Seek(0, SeekOrigin.Begin);
            ScriptFormatProvider.MemoryStreamToString(streamFk, out fk);
            tempScriptFk.Close();

            fkPart += fk;
        }

        /// <summary>
        /// Wraps the enable in an existence check on sys.change_tracking_tables so it does nothing
        /// if tracking is already on. Single quotes in the name are doubled for the string literal,
        /// for example [dbo].[O'Brien] becomes [dbo].[O''Brien]. TRACK_COLUMNS_UPDATED comes from
        /// the source and the table name from the destination.
        /// </summary>
        private void EnableChangeTracking(StreamWriter scriptAfter, Sql2008Table tSource2008, Sql2008Table tDest2008)
        {
            scriptAfter.Write("if (NOT EXISTS(select * from sys.change_tracking_tables where object_id=OBJECT_ID('{0}'))){1}", tDest2008.QualifiedName.Replace("'", "''"), tDest2008.Formater.Cr);
            scriptAfter.Write("{0}ALTER TABLE {1} ENABLE CHANGE_TRACKING WITH (TRACK_COLUMNS_UPDATED = {2})", tDest2008.Formater.Tab, tDest2008.QualifiedName, tSource2008.TrackColumnsUpdatedEnabled ? "ON" : "OFF");
            scriptAfter.Write(tDest2008.Formater.Delimiter);
            CurrentProject.Summaries.Add(string.Format(CultureInfo.InvariantCulture, GuiStrings.SummaryEnableChangeTrackingFor, tDest2008.QualifiedName), ScriptActionType.Alter, tDest2008);
        }

        /// <summary>
        /// This is the mirror of EnableChangeTracking: it is guarded by EXISTS, so nothing happens
        /// when tracking is already off. Callers pass either the before or the after writer,
        /// despite the parameter name.
        /// </summary>
        private void DisableChangeTracking(StreamWriter scriptAfter, Sql2008Table tDest2008)
        {
            scriptAfter.Write("if (EXISTS(select * from sys.change_tracking_tables where object_id=OBJECT_ID('{0}'))){1}", tDest2008.QualifiedName.Replace("'", "''"), tDest2008.Formater.Cr);
            scriptAfter.Write("{0}ALTER TABLE {1} DISABLE CHANGE_TRACKING", tDest2008.Formater.Tab, tDest2008.QualifiedName);
            scriptAfter.Write(tDest2008.Formater.Delimiter);
            CurrentProject.Summaries.Add(string.Format(CultureInfo.InvariantCulture, GuiStrings.SummaryDisableChangeTrackingFor, tDest2008.QualifiedName), ScriptActionType.Alter, tDest2008);
        }

        /// <summary>
        /// Gathers source columns whose GeneratedAlwaysType is nonzero. Type 1 names the period
        /// start and type 2 the period end, and if several columns share a type, the last one
        /// enumerated wins. ADD PERIOD FOR SYSTEM_TIME is written only when both a start and an end
        /// column are found. Versioning is then switched on, naming HISTORY_TABLE only if the
        /// source has one.
        /// </summary>
        private void EnableHistory(StreamWriter script, Sql2016Table tSource2016, SqlTable tDest)
        {
            if (tSource2016 != null
                && tDest != null
                && tSource2016.Formater.Options.ScriptCompatibility >= SelsaRen.Common.Scripting.Sql2010.Sql2010FormatOptions.CompatibilityMode.Sql2016)
            {
                Dictionary<Sql2016Column, byte> coulumns = new Dictionary<Sql2016Column,byte>();
                foreach (SqlColumn sqlColumn in TableSource.Columns)
                {
                    var col2016 = sqlColumn as Sql2016Column;
                    if (col2016 != null
                        && col2016.GeneratedAlwaysType != 0)
                    {
                        coulumns.Add(col2016, col2016.GeneratedAlwaysType);
                    }
                }

                string generateAlwaysStart = string.Empty;
                string generateAlwaysEnd = string.Empty;
                foreach (Sql2016Column sqlColumn in coulumns.Keys)
                {
                    if (coulumns[sqlColumn] == 1)
                    {
                        generateAlwaysStart = sqlColumn.Name;
                    }
                    else if (coulumns[sqlColumn] == 2)
                    {
                        generateAlwaysEnd = sqlColumn.Name;
                    }
                }
                if (!String.IsNullOrEmpty(generateAlwaysStart) &&
                     !String.IsNullOrEmpty(generateAlwaysEnd))
                {
                    script.Write("ALTER TABLE {0} ADD PERIOD FOR SYSTEM_TIME({1}, {2})", tDest.QualifiedName, generateAlwaysStart, generateAlwaysEnd);
                    script.Write(tSource2016.Formater.Delimiter);
                }

                if (tSource2016.HistoryTable == null)
                {
                    script.Write("ALTER TABLE {0} SET (SYSTEM_VERSIONING = ON)", tDest.QualifiedName);
                    script.Write(tSource2016.Formater.Delimiter);
                }
                else
                {
                    // ManageOwners is set to false only while the history table's qualified name
                    // is built, then put back, so the name inside HISTORY_TABLE is formatted under
                    // that setting.
                    var manage = tSource2016.HistoryTable.Formater.Options.ManageOwners;
                    tSource2016.HistoryTable.Formater.Options.ManageOwners = false;
                    string histroyTable = string.Format(CultureInfo.InvariantCulture, " (HISTORY_TABLE={0})", tSource2016.HistoryTable.QualifiedName);
                    tSource2016.HistoryTable.Formater.Options.ManageOwners = manage;

                    script.Write("ALTER TABLE {0} SET (SYSTEM_VERSIONING = ON{1})", tDest.QualifiedName, histroyTable);
                    script.Write(tSource2016.Formater.Delimiter);
                }
                CurrentProject.Summaries.Add(string.Format(CultureInfo.InvariantCulture, GuiStrings.SummarySetSystemVersioningFor, tSource2016.QualifiedName), ScriptActionType.Alter, tSource2016);
            }
        }

        /// <summary>
        /// Writes SYSTEM_VERSIONING = OFF for the given table, followed by that table's own
        /// delimiter.
        /// </summary>
        private void DisableHistory(StreamWriter script, SqlTable t)
        {
            script.Write("ALTER TABLE {0} SET (SYSTEM_VERSIONING = OFF)", t.QualifiedName);
            script.Write(t.Formater.Delimiter);
        }

        /// <summary>
        /// Drops of differing permissions go to the before writer and the matching creates go to
        /// the after writer.
        /// </summary>
        private void SynchronizePermissions(StreamWriter scriptBefore, StreamWriter scriptAfter)
        {
            DropDifferentPermission(scriptBefore);
            CreateDifferentPermission(scriptAfter);
        }

        /// <summary>
        /// Returns at once when the ignore option for this member kind is set. Otherwise it selects
        /// matched entries that exist in the destination, have not been dropped already, and are
        /// destination-only, marked different, or flagged by the check delegate. The selected
        /// objects are scripted in sorted key order.
        /// </summary>
        private static void DropTablesMember(DelegateAdditionalDiffCheck additionalDiffCheck, bool OptedFilterVal, Hashtable Collection, StreamWriter script)
        {
            if (OptedFilterVal) return;

            var dest = new SortedList(Collection.Count);
            foreach (MatchedTablesSubobjects t in Collection.Values)
            {
                if (t.InDestination && !t.Droped)
                {
                    var obj = t.SubObjDestination;
                    var pk = obj as SqlIndex;
                    // An index is keyed by its negated Id, so higher Ids drop first. Example: Ids
                    // 1, 2 and 5 get keys -1, -2 and -5, which sort to -5, -2, -1, so Id 5 drops
                    // first. Other sub-objects are keyed by their CollectionKey.
                    if (t.InDestinationOnly || t.Different || (additionalDiffCheck != null && additionalDiffCheck(obj)))
                    {
                        if (pk != null)
                            dest.Add(-1 * pk.Id, obj);
                        else
                            dest.Add(t.CollectionKey, obj);
                    }
                }
            }

            foreach (object key in dest.Keys)
            {
                // Entries that are not SqlSubObject instances are passed over without writing
                // anything.
                var scriptable = dest[key] as SqlSubObject;
                if (scriptable != null)
                    scriptable.ScriptDrop(script);
            }
        }
    }
}
