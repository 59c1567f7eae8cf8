/*
 * Generates the ALTER script that brings an existing destination table in line with its source.
 * The output is split into a "before" part, an "after" part and a foreign-key part. Each
 * SyncLightCase overload writes through StreamWriters over MemoryStreams. Drops, the primary-key
 * drop and the first column steps go to the before part. Column follow-ups, the primary-key
 * create, settings and member creates go to the after part. Each stream is then flushed, rewound
 * and turned into a string. The second overload also sends foreign keys and extended properties to
 * caller-supplied ScriptActionsList objects. It adds handling for file tables, system versioning,
 * partition compression and change tracking. The helpers below emit those statements and record
 * entries in CurrentProject.Summaries.
 */
using SelsaRen.Diff.Shared.Engine.Comments;
using SelsaRen.Diff.Shared.Engine.Helper;
using SelsaRen.Diff.Shared.Properties;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using SelsaRen.Common;
using SelsaRen.Common.MergeDiff;
using SelsaRen.Common.Scripting;
using DevExpress.Utils;

namespace SelsaRen.Diff.Shared.Engine.Db.CatalogObjects
{
    public sealed partial class CatalogTable : CatalogObject
    {
        /// <summary>
        /// Fills before, after and fkPart for a table present on both sides. Foreign-key and
        /// extended-property creates go to a separate stream that ends up in fkPart. fkPart is also
        /// passed by ref to ScriptReferences, so its text comes first and the stream contents are
        /// appended after it at the end.
        /// </summary>
        private void SyncLightCase(out string before, out string after, out string fkPart)
        {
            // fkPart must start empty because ScriptReferences and the final += both append to it
            // rather than replace it.
            before = "";
            after = "";
            fkPart = "";

            //stream for disable change tracking, table members insert and drop
            MemoryStream streamBefore = new MemoryStream();
            // StreamWriter buffers its output, so text reaches streamBefore only after Flush;
            // every read-back below flushes before seeking.
            System.IO.StreamWriter scriptBefore = new System.IO.StreamWriter(streamBefore);

            //stream for table members insert,drop, primary key insert,drop, columns synchronize
            MemoryStream streamAfter = new MemoryStream();
            System.IO.StreamWriter scriptAfter = new System.IO.StreamWriter(streamAfter);

            //stream for fks insert
            MemoryStream streamFks = new MemoryStream();
            System.IO.StreamWriter scriptFks = new System.IO.StreamWriter(streamFks);

            #region synchronize permissions

            // Permission differences are scripted only when the project does not ignore
            // permissions and DiffPermissions is set. Revokes or drops go to before and grants to
            // after.
            if (!CurrentProject.Options.IgnorePermissions && DiffPermissions)
            {
                this.SynchronizePermissions(scriptBefore, scriptAfter);
            }

            #endregion

            // Pushes the buffered permission text into the memory streams before the reference
            // scripting adds more to scriptBefore.
            scriptBefore.Flush();
            scriptAfter.Flush();

            #region synchronize references (on biggest dependency level)

            // Reference statements go to scriptBefore, and any text ScriptReferences appends to
            // fkPart ends up ahead of the foreign-key creates collected in scriptFks.
            this.ScriptReferences(scriptBefore, ref fkPart);

            #endregion

            //extended properties
            DropTablesMember(null, CurrentProject.Options.IgnoreExtendedProperties, MatchedExProperties, scriptBefore);

            //xml indexes
            DropTablesMember(checkIndexedConstraint, CurrentProject.Options.IgnoreIndexes, MatchedXmlIndexes, scriptBefore);

            //constraints
            DropTablesMember(this.checkReference, CurrentProject.Options.IgnoreForeignKeys, MatchedForeignKeys, scriptBefore);
            // In this drop pass both checks and defaults are filtered by checkColumnConstraint.
            // The create pass filters defaults with checkDefaultConstraint instead.
            DropTablesMember(this.checkColumnConstraint, CurrentProject.Options.IgnoreChecks, MatchedChecks, scriptBefore);
            DropTablesMember(this.checkColumnConstraint, CurrentProject.Options.IgnoreDefaults, MatchedDefaults, scriptBefore);
            DropTablesMember(this.checkIndexedConstraint, CurrentProject.Options.IgnoreIndexes, MatchedIndexes, scriptBefore);

            //rules, defaults
            DropTablesMember(this.checkBoundObject, CurrentProject.Options.IgnoreBoundDefaults, MatchedBoundDefaults, scriptBefore);
            DropTablesMember(this.checkBoundObject, CurrentProject.Options.IgnoreBoundRules, MatchedBoundRules, scriptBefore);

            // Statistics and unique constraints are the last members dropped, and all member drops
            // come before the primary key is dropped.
            DropTablesMember(this.checkIndexedConstraint, CurrentProject.Options.IgnoreStatistics, MatchedStatistics, scriptBefore);
            DropTablesMember(this.checkIndexedConstraint, CurrentProject.Options.IgnoreUniques, MatchedUniques, scriptBefore);

            Sql2008Table tDest2008 = this.TableDestination as Sql2008Table;
            // Change tracking needs a primary key, so it is turned off in the before part ahead of
            // DropPrimaryKey. This happens only when the destination is a Sql2008Table scripted at
            // compatibility 105 or above, has tracking on, and the option does not ignore it.
            if (tDest2008 != null && (int)tDest2008.Formater.Options.ScriptCompatibility >= 105 && tDest2008.ChangeTrackingEnabled && !CurrentProject.Options.IgnoreChangeTracking)
            {
                this.DisableChangeTracking(scriptBefore, tDest2008);
            }
            // The key is dropped after the members that depend on it and before column
            // synchronization, so the column changes scripted next are not blocked by the key.
            DropPrimaryKey(scriptBefore);

            // Column synchronization writes to both parts, so its statements fall between the
            // drops and the re-creates.
            ScriptSyncColumns(scriptBefore, scriptAfter);

            if (this.TableSource is Sql2005Table tSource2005)
            {
                // Only a Sql2005Table source emits ALTER AUTHORIZATION. The destination is passed
                // through an "as" cast, so a destination that is not a SqlObject arrives as null.
                tSource2005.AlterAuthorization(TableDestination as SqlObject, scriptAfter);
            }

            Sql2008Table tSource2008 = this.TableSource as Sql2008Table;
            // The setting is written only at compatibility 105 or above, when the LockEscalation
            // diff bit is set and the value is non-empty. For example, the value TABLE yields
            // "ALTER TABLE <name> SET (LOCK_ESCALATION = TABLE)" followed by the delimiter.
            if (tSource2008 != null && (int)tSource2008.Formater.Options.ScriptCompatibility >= 105 && this.Diff.Get(CatalogObjects.DiffCode.LockEscalation) && !String.IsNullOrEmpty(tSource2008.LockEscalation))
            {
                scriptAfter.Write("ALTER TABLE {0} SET (LOCK_ESCALATION = {1})", tSource2008.QualifiedName, tSource2008.LockEscalation);
                scriptAfter.Write(tSource2008.Formater.Delimiter);
            }

            // The key is recreated after columns are synchronized and before change tracking is
            // re-enabled, since tracking depends on it.
            CreatePrimaryKey(scriptAfter);

            // In this overload tracking is enabled whenever the source has it, with no check of
            // the diff bit or the ignore option. The emitted IF NOT EXISTS guard makes the
            // statement do nothing when tracking is already on.
            if (tSource2008 != null && tDest2008 != null && (int)tSource2008.Formater.Options.ScriptCompatibility >= 105 && tSource2008.ChangeTrackingEnabled)
            {
                this.EnableChangeTracking(scriptAfter, tSource2008, tDest2008);
            }

            #region synchronize members

            // Unique constraints are recreated first. Foreign keys go to scriptFks, so they land
            // in fkPart instead of the after part.
            CreateTablesMember(this.checkIndexedConstraint, CurrentProject.Options.IgnoreUniques, MatchedUniques, scriptAfter);
            CreateTablesMember(this.checkReference, CurrentProject.Options.IgnoreForeignKeys, MatchedForeignKeys, scriptFks);
            CreateTablesMember(this.checkColumnConstraint, CurrentProject.Options.IgnoreChecks, MatchedChecks, scriptAfter);
            // Defaults are recreated with checkDefaultConstraint, unlike the drop pass.
            CreateTablesMember(this.checkDefaultConstraint, CurrentProject.Options.IgnoreDefaults, MatchedDefaults, scriptAfter);
            CreateTablesMember(this.checkIndexedConstraint, CurrentProject.Options.IgnoreIndexes, MatchedIndexes, scriptAfter);
            CreateTablesMember(this.checkBoundObject, CurrentProject.Options.IgnoreBoundDefaults, MatchedBoundDefaults, scriptAfter);
            CreateTablesMember(this.checkBoundObject, CurrentProject.Options.IgnoreBoundRules, MatchedBoundRules, scriptAfter);

            // XML indexes are recreated only after the regular indexes and are gated by the
            // IgnoreIndexes option, not a separate one.
            CreateTablesMember(this.checkIndexedConstraint, CurrentProject.Options.IgnoreIndexes, MatchedXmlIndexes, scriptAfter);
            CreateTablesMember(this.checkIndexedConstraint, CurrentProject.Options.IgnoreStatistics, MatchedStatistics, scriptAfter);

            #endregion

            //extended properties
            CreateTablesMember(null, CurrentProject.Options.IgnoreExtendedProperties, MatchedExProperties, scriptFks);

            // Each part is read back the same way: flush the writer, rewind the stream, copy it to
            // a string, then close. Close also closes the MemoryStream, so the read must come
            // first.
            scriptBefore.Flush();
            streamBefore.Seek(0, SeekOrigin.Begin);
            ScriptFormatProvider.MemoryStreamToString(streamBefore, out before);
            scriptBefore.Close();

            scriptAfter.Flush();
            streamAfter.Seek(0, SeekOrigin.Begin);
            ScriptFormatProvider.MemoryStreamToString(streamAfter, out after);
            scriptAfter.Close();

            string fkPart1 = String.Empty;

            scriptFks.Flush();

            streamFks.Seek(0, SeekOrigin.Begin);
            ScriptFormatProvider.MemoryStreamToString(streamFks, out fkPart1);
            scriptFks.Close();
            // Appending keeps any reference text from ScriptReferences in front of the foreign-key
            // and extended-property creates.
            fkPart += fkPart1;
        }

        /// <summary>
        /// Returns false unless both source and destination are Sql2012Table file tables, and the
        /// caller then runs the normal table path. On true, table creation, table drop or
        /// file-table option changes are written to scriptAfter. Extended properties go to the
        /// createFK or dropFK lists.
        /// </summary>
        private bool SyncFileTableLightCase(StreamWriter scriptAfter, ScriptActionsList dropFK, ScriptActionsList createFK)
        {
            Sql2012Table tSource2012 = this.TableSource as Sql2012Table;
            Sql2012Table tDest2012 = this.TableDestination as Sql2012Table;

            //no File table detected, do not continue
            if (tSource2012 == null || tDest2012 == null || !tSource2012.IsFileTable || !tDest2012.IsFileTable)
            {
                // Returning false tells the caller to do the full column, key and member
                // synchronization instead.
                return false;
            }


            if (this.InSourceOnly)
            {
                // For a source-only table the whole table is created, then its extended properties
                // are queued in createFK after filtering by CheckExtendedProperty.
                TableSource.ScriptCreate(scriptAfter);

                CreateTablesMember(new DelegateAdditionalDiffCheck(CheckExtendedProperty), CurrentProject.Options.IgnoreExtendedProperties, MatchedExProperties, createFK);
            }
            else if (this.InTargetOnly)
            {
                //extended properties cannot be changed after the File Table is dropped
                DropTablesMember(null, CurrentProject.Options.IgnoreExtendedProperties, MatchedExProperties, dropFK);
                TableSource.ScriptDrop(scriptAfter);
            }
            else
            {
                // Each file-table option is altered only when its own diff bit is set, so any
                // combination of the three statements can appear. For example, with
                // IsFiletableEnabled true the first emits "ALTER TABLE <name> ENABLE
                // FILETABLE_NAMESPACE".
                if (this.Diff.Get(CatalogObjects.DiffCode.FileTableNameSpace))
                {
                    scriptAfter.Write("ALTER TABLE {0} {1} FILETABLE_NAMESPACE", tSource2012.QualifiedName,
                        tSource2012.IsFiletableEnabled ? "ENABLE" : "DISABLE");
                    scriptAfter.Write(tSource2012.Formater.Delimiter);
                }

                if (this.Diff.Get(CatalogObjects.DiffCode.FileTableDirectory))
                {
                    // The directory and collation values are placed between single quotes exactly
                    // as stored on the source.
                    scriptAfter.Write("ALTER TABLE {0} SET (FILETABLE_DIRECTORY = '{1}')", tSource2012.QualifiedName, tSource2012.FiletableDirectory);
                    scriptAfter.Write(tSource2012.Formater.Delimiter);
                }

                if (this.Diff.Get(CatalogObjects.DiffCode.FileTableCollation))
                {
                    scriptAfter.Write("ALTER TABLE {0} SET (FILETABLE_COLLATE_FILENAME = '{1}')", tSource2012.QualifiedName, tSource2012.FiletableCollation);
                    scriptAfter.Write(tSource2012.Formater.Delimiter);
                }
            }

            // True means the file table was handled here and the caller skips the regular
            // synchronization.
            return true;
        }

        /// <summary>
        /// Does the same job as the first overload, but foreign-key and extended-property
        /// statements are collected in the caller's dropFK and createFK lists. It also covers file
        /// tables, system-versioned and history tables, partition compression before the key is
        /// rebuilt, and change-tracking differences.
        /// </summary>
        private void SyncLightCase(out string before, out string after, out string fkPart, ScriptActionsList dropFK, ScriptActionsList createFK)
        {
            before = "";
            after = "";
            fkPart = "";

            //script for disable change tracking, table members insert and drop
            MemoryStream streamBefore = new MemoryStream();
            System.IO.StreamWriter scriptBefore = new System.IO.StreamWriter(streamBefore);

            //script for table members insert,drop, primary key insert,drop, columns synchronize
            MemoryStream streamAfter = new MemoryStream();
            System.IO.StreamWriter scriptAfter = new System.IO.StreamWriter(streamAfter);

            //script for fks insert
            MemoryStream streamFks = new MemoryStream();
            System.IO.StreamWriter scriptFks = new System.IO.StreamWriter(streamFks);

            #region synchronize permissions

            // Same permission rule as the first overload: drops or revokes go to before, grants to
            // after.
            if (!CurrentProject.Options.IgnorePermissions && DiffPermissions)
            {
                this.SynchronizePermissions(scriptBefore, scriptAfter);
            }

            #endregion

            scriptBefore.Flush();
            scriptAfter.Flush();

            //this list will store all alter constraints statements
            ScriptActionsList listAlter = new ScriptActionsList();

            // For file tables, columns, keys, indexes and constraints are not touched at all; only
            // extended properties are dropped and queued again.
            if (SyncFileTableLightCase(scriptAfter, dropFK, createFK))
            {
                //not File Table related extended properties are not synchronized here, so drop/create them here
                DropTablesMember(null, CurrentProject.Options.IgnoreExtendedProperties, MatchedExProperties, dropFK);
                CreateTablesMember(new DelegateAdditionalDiffCheck(CheckExtendedProperty), CurrentProject.Options.IgnoreExtendedProperties, MatchedExProperties, createFK);
            }
            else
            {
                bool historyTables2022 = false;
                this.ScriptReferences(dropFK, createFK);
                Sql2016Table tSource2016 = this.TableSource as Sql2016Table;
                Sql2016Table tDest2016 = this.TableDestination as Sql2016Table;
                Sql2008Table tDest2008 = this.TableDestination as Sql2008Table;
                // The flag is true when either side is a history table. While it is set, regular
                // index drops and creates are skipped further down.
                if (tSource2016 != null && tDest2016 != null)
                {
                    //only block if updating an existing history table - not if adding a history table into a system-versioned temporal table
                    historyTables2022 = tDest2016.IsHistoryTable || tSource2016.IsHistoryTable;
                }

                #region manage system versioning

                // This block runs only at compatibility 130 or above, with the SystemVersioning
                // diff bit set and the two sides disagreeing about being a history table. The
                // summary entry is added whichever branch, if any, writes a statement.
                if (tSource2016 != null && tDest2016 != null && (int)tSource2016.Formater.Options.ScriptCompatibility >= 130 && this.Diff.Get(CatalogObjects.DiffCode.SystemVersioning) && (tSource2016.IsHistoryTable != tDest2016.IsHistoryTable))
                {
                    if (tDest2016.IsSystemVersioned && !tSource2016.IsSystemVersioned)
                    {
                        // When versioning is being removed, it is turned off in the after part.
                        // When both sides keep a history table, it is turned off in the before
                        // part, ahead of the drops and column changes.
                        this.DisableHistory(scriptAfter, tDest2008);
                    }
                    else if (tSource2016.HistoryTable != null && tDest2016.HistoryTable != null)
                    {
                        this.DisableHistory(scriptBefore, tDest2008);
                    }

                    CurrentProject.Summaries.Add(String.Format(CultureInfo.InvariantCulture, GuiStrings.SummarySetSystemVersioningFor, tSource2016.QualifiedName), ScriptActionType.Alter, tSource2016);
                }

                #endregion

                #region synchronize references (on biggest dependency level)

                //collecting all DROP extended properties statements
                DropTablesMember(null, CurrentProject.Options.IgnoreExtendedProperties, MatchedExProperties, dropFK);

                //when references are synchronized,  extended properties are reflected on tables
                var ignoreExtendedProperties = CurrentProject.Options.IgnoreExtendedProperties;
                // The caller's value is saved and forced to true on the shared project options
                // until it is restored before the final extended-property creates. Anything that
                // reads the option in between sees true. The restore runs only if the calls in
                // between return normally.
                CurrentProject.Options.IgnoreExtendedProperties = true;

                //collecting all DROP constraints statements
                DropTablesMember(this.checkIndexedConstraint, CurrentProject.Options.IgnoreIndexes, MatchedXmlIndexes, scriptBefore);
                // Foreign-key drops go to dropFK, not to scriptBefore, so the caller decides where
                // they are placed.
                DropTablesMember(this.checkReference, CurrentProject.Options.IgnoreForeignKeys, MatchedForeignKeys, dropFK);


                // Check drops are gathered in listAlter and then written into the before part in a
                // single Script call.
                DropTablesMember(this.checkColumnConstraint, CurrentProject.Options.IgnoreChecks, MatchedChecks, listAlter);
                listAlter.Script(scriptBefore);

                DropTablesMember(this.checkColumnConstraint, CurrentProject.Options.IgnoreDefaults, MatchedDefaults, scriptBefore);

                // Regular indexes are left in place when either side is a history table.
                if (!historyTables2022)
                {
                    DropTablesMember(this.checkIndexedConstraint, CurrentProject.Options.IgnoreIndexes, MatchedIndexes, scriptBefore);
                }

                //collecting all DROP rules/defaults statements
                DropTablesMember(this.checkBoundObject, CurrentProject.Options.IgnoreBoundDefaults, MatchedBoundDefaults, scriptBefore);
                DropTablesMember(this.checkBoundObject, CurrentProject.Options.IgnoreBoundRules, MatchedBoundRules, scriptBefore);
                DropTablesMember(this.checkIndexedConstraint, CurrentProject.Options.IgnoreStatistics, MatchedStatistics, scriptBefore);

                DropTablesMember(this.checkIndexedConstraint, CurrentProject.Options.IgnoreUniques, MatchedUniques, scriptBefore);
                #endregion

                // Same rule as the first overload: tracking is turned off before the primary key
                // is dropped.
                if (tDest2008 != null && (int)tDest2008.Formater.Options.ScriptCompatibility >= 105 && tDest2008.ChangeTrackingEnabled && !CurrentProject.Options.IgnoreChangeTracking)
                {
                    this.DisableChangeTracking(scriptBefore, tDest2008);
                }

                // blnDropped records whether a key drop was scripted. It later decides whether the
                // destination partitions need a compression rebuild.
                bool blnDropped = DropPrimaryKey(scriptBefore);

                ScriptSyncColumns(scriptBefore, scriptAfter);

                // Writes the project's table-data update text for the source into the after part,
                // right after column synchronization.
                scriptAfter.Write(CurrentProject.UpdateTableData(this.TableSource, false));

                if (this.TableSource is Sql2005Table tSource2005)
                {
                    tSource2005.AlterAuthorization(TableDestination as SqlObject, scriptAfter);
                }

                // canApplyCompression becomes false if any partition of the source's clustered,
                // partitioned key is compressed. dataCompressionFor2008Allowed becomes true if the
                // dropped destination key is partitioned and has a compressed partition. The
                // rebuild needs both conditions. For example, destination partitions PAGE,PAGE and
                // source partitions NONE,NONE with the key dropped produce the rebuild.
                bool canApplyCompression = true;
                bool dataCompressionFor2008Allowed = false;

                Sql2008Table tSource2008 = this.TableSource as Sql2008Table;
                if (tSource2008 != null && (int)tSource2008.Formater.Options.ScriptCompatibility >= 105)
                {
                    if (this.Diff.Get(CatalogObjects.DiffCode.LockEscalation) && !String.IsNullOrEmpty(tSource2008.LockEscalation))
                    {
                        scriptAfter.Write("ALTER TABLE {0} SET (LOCK_ESCALATION = {1})", tSource2008.QualifiedName, tSource2008.LockEscalation);
                        scriptAfter.Write(tSource2008.Formater.Delimiter);
                    }

                    //if partition compression is adjusted to NONE from PAGE, we need to alter the partitions compression first then
                    //recreate the primary key
                    if (tSource2008.PrimaryKey != null && tSource2008.PrimaryKey.IsClustered)
                    {
                        Sql2008PrimaryKey pkSource2008 = tSource2008.PrimaryKey as Sql2008PrimaryKey;
                        if (pkSource2008 != null && pkSource2008.PartitionColumn != null)
                        {
                            foreach (Sql2008Partition p in pkSource2008.PhysicalPartitions)
                            {
                                // The comparison ignores case, so "NONE" and "none" both count as
                                // uncompressed.
                                if (!String.Equals(p.DataCompression, "none", StringComparison.OrdinalIgnoreCase))
                                {
                                    canApplyCompression = false;
                                    break;
                                }
                            }
                        }
                    }
                }

                if (tDest2008 != null && tSource2008 != null && (int)tSource2008.Formater.Options.ScriptCompatibility >= 105)
                {
                    // Only a destination key whose drop was actually scripted is inspected.
                    if (blnDropped && tDest2008.PrimaryKey != null)
                    {
                        Sql2008PrimaryKey pkDest2008 = tDest2008.PrimaryKey as Sql2008PrimaryKey;
                        if (pkDest2008 != null && pkDest2008.PartitionColumn != null)
                        {
                            foreach (Sql2008Partition p in pkDest2008.PhysicalPartitions)
                            {
                                if (!String.Equals(p.DataCompression, "none", StringComparison.OrdinalIgnoreCase))
                                {
                                    dataCompressionFor2008Allowed = true;
                                    break;
                                }
                            }
                        }
                    }
                }

                if (dataCompressionFor2008Allowed && canApplyCompression && tDest2008 != null)
                {
                    string strSummaryRemovePartitions = String.Format(CultureInfo.InvariantCulture, GuiStrings.SummaryRebuildPartitionsFor, tDest2008.QualifiedName);

                    // The formatter may supply a comment, a print statement or both. When either
                    // is present they are joined, trailing newlines are trimmed, and the result
                    // ends with Go if a print exists or with Cr otherwise.
                    string strModuleComment = tDest2008.Formater.GetComment(strSummaryRemovePartitions);
                    string strModulePrint = tDest2008.Formater.GetPrint(strSummaryRemovePartitions);
                    if (!String.IsNullOrEmpty(strModuleComment) || !String.IsNullOrEmpty(strModulePrint))
                    {
                        string strModule = String.Format(CultureInfo.InvariantCulture, "{0}{1}", strModuleComment, strModulePrint);
                        scriptAfter.Write("{0}{1}",
                            strModule.TrimEnd(Environment.NewLine.ToCharArray()),
                            !String.IsNullOrEmpty(strModulePrint) ? tDest2008.Formater.Go : tDest2008.Formater.Cr);
                    }

                    // The rebuild targets the destination name but ends with the source
                    // formatter's delimiter. It comes before CreatePrimaryKey, so the new key is
                    // built on uncompressed partitions.
                    scriptAfter.Write(
                       "ALTER TABLE {0} REBUILD PARTITION = ALL WITH (DATA_COMPRESSION = NONE){1}",
                        tDest2008.QualifiedName, tSource2008.Formater.Delimiter);

                    CurrentProject.Summaries.Add(strSummaryRemovePartitions, ScriptActionType.Alter, tDest2008);
                }

                this.CreatePrimaryKey(scriptAfter);

                if (tDest2008 != null && tSource2008 != null && (int)tSource2008.Formater.Options.ScriptCompatibility >= 105)
                {
                    // With the ChangeTracking diff bit set, tracking follows the source: it is
                    // disabled or enabled, and enabling also records a warning. Without the bit,
                    // tracking is re-enabled when the source has it. This restores tracking that
                    // the earlier disable in scriptBefore may have turned off, and the IF NOT
                    // EXISTS guard makes it a no-op otherwise.
                    if (this.Diff.Get(CatalogObjects.DiffCode.ChangeTracking) && !CurrentProject.Options.IgnoreChangeTracking)
                    {
                        if (!tSource2008.ChangeTrackingEnabled)
                        {
                            this.DisableChangeTracking(scriptAfter, tDest2008);
                        }
                        else
                        {
                            this.EnableChangeTracking(scriptAfter, tSource2008, tDest2008);
                            CurrentProject.Warnings.Add(WarningType.ChangeTrackingIsNotEnabled, tDest2008.QualifiedName, tDest2008);
                        }
                    }
                    else if (!CurrentProject.Options.IgnoreChangeTracking && tSource2008.ChangeTrackingEnabled)
                    {
                        this.EnableChangeTracking(scriptAfter, tSource2008, tDest2008);
                        CurrentProject.Warnings.Add(WarningType.ChangeTrackingIsNotEnabled, tDest2008.QualifiedName, tDest2008);
                    }
                }

                // Because the two IsSystemVersioned values differ here, the inner test passes only
                // when the source is versioned and the destination is not. If both sides have a
                // history table, the destination's history table is renamed in the before part to
                // the source history table's name.
                if (tSource2016 != null && tDest2016 != null && (int)tSource2016.Formater.Options.ScriptCompatibility >= 130 && this.Diff.Get(CatalogObjects.DiffCode.SystemVersioning) && tDest2016.IsSystemVersioned != tSource2016.IsSystemVersioned)
                {
                    if (!tDest2016.IsSystemVersioned || tSource2016.IsSystemVersioned)
                    {
                        if (tSource2016.HistoryTable != null && tDest2016.HistoryTable != null)
                        {
                            // SqlQuoted produces the quoted literals and the N prefix makes them
                            // Unicode. The batch separator is written literally instead of coming
                            // from the formatter.
                            scriptBefore.Write("EXEC sp_rename @objname = N{0}, @newname = N{1}, @objtype = 'OBJECT'{2}",
                                SqlHelper.SqlQuoted(tDest2016.HistoryTable.QualifiedName),
                                SqlHelper.SqlQuoted(tSource2016.HistoryTable.Name),
                                "\r\nGO\r\n\r\n");
                        }
                    }
                }

                #region synchronize members

                this.CreateTablesMember(this.checkIndexedConstraint, CurrentProject.Options.IgnoreUniques, MatchedUniques, scriptAfter);
                // Foreign-key creates are queued in createFK, like the drops, rather than written
                // to the after part.
                this.CreateTablesMember(this.checkReference, CurrentProject.Options.IgnoreForeignKeys, MatchedForeignKeys, createFK);

                // Clearing removes the check drops already written to the before part, so only the
                // creates are scripted here.
                listAlter.List.Clear();
                this.CreateTablesMember(this.checkColumnConstraint, CurrentProject.Options.IgnoreChecks, MatchedChecks, listAlter);
                listAlter.Script(scriptAfter);

                this.CreateTablesMember(this.checkDefaultConstraint, CurrentProject.Options.IgnoreDefaults, MatchedDefaults, scriptAfter);
                // Regular indexes are recreated only if they were dropped, which is skipped for
                // history tables.
                if (!historyTables2022)
                {
                    this.CreateTablesMember(this.checkIndexedConstraint, CurrentProject.Options.IgnoreIndexes, MatchedIndexes, scriptAfter);
                }
                this.CreateTablesMember(this.checkBoundObject, CurrentProject.Options.IgnoreBoundDefaults, MatchedBoundDefaults, scriptAfter);
                this.CreateTablesMember(this.checkBoundObject, CurrentProject.Options.IgnoreBoundRules, MatchedBoundRules, scriptAfter);
                this.CreateTablesMember(this.checkIndexedConstraint, CurrentProject.Options.IgnoreIndexes, MatchedXmlIndexes, scriptAfter);
                this.CreateTablesMember(this.checkIndexedConstraint, CurrentProject.Options.IgnoreStatistics, MatchedStatistics, scriptAfter);
                #endregion

                CurrentProject.Options.IgnoreExtendedProperties = ignoreExtendedProperties;

                //extended properties
                CreateTablesMember(new DelegateAdditionalDiffCheck(CheckExtendedProperty), CurrentProject.Options.IgnoreExtendedProperties, MatchedExProperties, createFK);
            }

            // Same flush, rewind, read and close sequence as the first overload, run whichever
            // branch was taken.
            scriptBefore.Flush();
            streamBefore.Seek(0, SeekOrigin.Begin);
            ScriptFormatProvider.MemoryStreamToString(streamBefore, out before);
            scriptBefore.Close();

            scriptAfter.Flush();
            streamAfter.Seek(0, SeekOrigin.Begin);
            ScriptFormatProvider.MemoryStreamToString(streamAfter, out after);
            scriptAfter.Close();

            string fkPart1 = String.Empty;

            scriptFks.Flush();

            streamFks.Seek(0, SeekOrigin.Begin);
            ScriptFormatProvider.MemoryStreamToString(streamFks, out fkPart1);
            scriptFks.Close();
            fkPart += fkPart1;
        }

        /// <summary>
        /// Emits an IF NOT EXISTS guard on sys.change_tracking_tables and an indented ALTER TABLE
        /// ENABLE CHANGE_TRACKING for the destination, then adds a summary entry. Single quotes in
        /// the name are doubled for the string literal, so O'Hara becomes O''Hara.
        /// TRACK_COLUMNS_UPDATED is ON or OFF to match the source.
        /// </summary>
        private void EnableChangeTracking(StreamWriter scriptAfter, Sql2008Table tSource2008, Sql2008Table tDest2008)
        {
            scriptAfter.Write("if (NOT EXISTS(select * from sys.change_tracking_tables where object_id=OBJECT_ID('{0}'))){1}", tDest2008.QualifiedName.Replace("'", "''"), tDest2008.Formater.Cr);
            scriptAfter.Write(tDest2008.Formater.Tab + "ALTER TABLE {0} ENABLE CHANGE_TRACKING WITH (TRACK_COLUMNS_UPDATED = {1})", tDest2008.QualifiedName, tSource2008.TrackColumnsUpdatedEnabled ? "ON" : "OFF");
            scriptAfter.Write(tDest2008.Formater.Delimiter);
            CurrentProject.Summaries.Add(String.Format(CultureInfo.InvariantCulture, GuiStrings.SummaryEnableChangeTrackingFor, tDest2008.QualifiedName), ScriptActionType.Alter, tDest2008);
        }

        /// <summary>
        /// Mirror of EnableChangeTracking: the DISABLE statement runs only if the destination is
        /// listed in sys.change_tracking_tables, and a summary entry is added.
        /// </summary>
        private void DisableChangeTracking(StreamWriter scriptAfter, Sql2008Table tDest2008)
        {
            scriptAfter.Write("if (EXISTS(select * from sys.change_tracking_tables where object_id=OBJECT_ID('{0}'))){1}", tDest2008.QualifiedName.Replace("'", "''"), tDest2008.Formater.Cr);
            scriptAfter.Write(tDest2008.Formater.Tab + "ALTER TABLE {0} DISABLE CHANGE_TRACKING", tDest2008.QualifiedName);
            scriptAfter.Write(tDest2008.Formater.Delimiter);
            CurrentProject.Summaries.Add(String.Format(CultureInfo.InvariantCulture, GuiStrings.SummaryDisableChangeTrackingFor, tDest2008.QualifiedName), ScriptActionType.Alter, tDest2008);
        }

        /// <summary>
        /// Works only at source compatibility 130 or above with a non-null destination. Source
        /// columns with GeneratedAlwaysType 1 give the period start and type 2 give the end; if
        /// several share a type, the last one enumerated wins. ADD PERIOD is written only when both
        /// are found. SYSTEM_VERSIONING = ON is then written, with a HISTORY_TABLE clause when the
        /// source has a history table.
        /// </summary>
        private void EnableHistory(StreamWriter script, Sql2016Table tSource2016, SqlTable tDest)
        {
            if (tSource2016 != null && tDest != null && (int)tSource2016.Formater.Options.ScriptCompatibility >= 130)
            {
                var generatedAlwaysColumns = new Dictionary<Sql2016Column, byte>();
                foreach (var column in this.TableSource.Columns)
                {
                    if (column is Sql2016Column column2016 && column2016.GeneratedAlwaysType != 0)
                    {
                        generatedAlwaysColumns.Add(column2016, column2016.GeneratedAlwaysType);
                    }
                }

                string strGeneratedAlwaysStart = String.Empty;
                string strGeneratedAlwaysEnd = String.Empty;
                foreach (Sql2016Column column in generatedAlwaysColumns.Keys)
                {
                    if (generatedAlwaysColumns[column] == 1)
                    {
                        strGeneratedAlwaysStart = column.Name;
                    }
                    else if (generatedAlwaysColumns[column] == 2)
                    {
                        strGeneratedAlwaysEnd = column.Name;
                    }
                }

                if (!String.IsNullOrEmpty(strGeneratedAlwaysStart) && !String.IsNullOrEmpty(strGeneratedAlwaysEnd))
                {
                    script.Write("ALTER TABLE {0} ADD PERIOD FOR SYSTEM_TIME({1}, {2})", tDest.QualifiedName, strGeneratedAlwaysStart, strGeneratedAlwaysEnd);
                    script.Write(tSource2016.Formater.Delimiter);
                }

                if (tSource2016.HistoryTable == null)
                {
                    script.Write("ALTER TABLE {0} SET (SYSTEM_VERSIONING = ON)", tDest.QualifiedName);
                    script.Write(tSource2016.Formater.Delimiter);
                }
                else
                {
                    var expression = String.Empty;
                    var sql2017 = tSource2016 as Sql2017Table;
                    // A source that is not a Sql2017Table makes the null-conditional yield null,
                    // and null > 0 is false, so no retention clause is added. For example, period
                    // 6 with unit MONTHS gives ", HISTORY_RETENTION_PERIOD = 6 MONTHS".
                    if (sql2017?.HistoryRetentionPeriod > 0 && !String.IsNullOrEmpty(sql2017.HistoryRetentionPeriodUnitDesc))
                    {
                        expression = String.Format(", HISTORY_RETENTION_PERIOD = {0} {1}", sql2017.HistoryRetentionPeriod, sql2017.HistoryRetentionPeriodUnitDesc);
                    }

                    bool blnSetting = tSource2016.HistoryTable.Formater.Options.ManageOwners;
                    // ManageOwners is switched off only while the history table's QualifiedName is
                    // read, then put back, because that formatter's options are shared with other
                    // scripting.
                    tSource2016.HistoryTable.Formater.Options.ManageOwners = false;
                    //when checking HistoryTable.QualifiedName owner is not taken in the consideration
                    string strHistoryTable = String.Format(CultureInfo.InvariantCulture, " (HISTORY_TABLE={0}{1})", tSource2016.HistoryTable.QualifiedName, expression);
                    tSource2016.HistoryTable.Formater.Options.ManageOwners = blnSetting;

                    script.Write("ALTER TABLE {0} SET (SYSTEM_VERSIONING = ON{1})", tDest.QualifiedName, strHistoryTable);
                    script.Write(tSource2016.Formater.Delimiter);
                }

                CurrentProject.Summaries.Add(String.Format(CultureInfo.InvariantCulture, GuiStrings.SummarySetSystemVersioningFor, tSource2016.QualifiedName), ScriptActionType.Alter, tSource2016);
            }
        }

        /// <summary>
        /// Versioning must be switched off before the SYSTEM_TIME period can be dropped, so the two
        /// statements stay in this order, each followed by the table's delimiter.
        /// </summary>
        private void DisableHistory(StreamWriter script, SqlTable t)
        {
            script.Write("ALTER TABLE {0} SET (SYSTEM_VERSIONING = OFF)", t.QualifiedName);
            script.Write(t.Formater.Delimiter);

            script.Write("ALTER TABLE {0} DROP PERIOD FOR SYSTEM_TIME", t.QualifiedName);
            script.Write(t.Formater.Delimiter);
        }

        /// <summary>
        /// Permission drops go to the before stream and grants to the after stream, so removals are
        /// scripted ahead of the table changes and additions after them.
        /// </summary>
        private void SynchronizePermissions(StreamWriter scriptBefore, StreamWriter scriptAfter)
        {
            DropDifferentPermission(scriptBefore);

            CreateDifferentPermission(scriptAfter);
        }
    }
}
