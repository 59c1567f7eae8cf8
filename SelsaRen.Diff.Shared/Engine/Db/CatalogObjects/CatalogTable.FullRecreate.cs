using SelsaRen.Diff.Shared.Engine.Helper;
using SelsaRen.Diff.Shared.Properties;
using SelsaRen.Common.Scripting;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using SelsaRen.Diff.Shared.Engine.Comments;

namespace SelsaRen.Diff.Shared.Engine.Db.CatalogObjects
{
    /// <summary>
    /// Catalog table
    /// </summary>
    public sealed partial class CatalogTable : CatalogObject
    {
        #region Methods

        /// <summary>
        /// Fulls the recreate table.
        /// </summary>
        /// <param name="before">The before.</param>
        /// <param name="after">The after.</param>
        /// <param name="fkPart">The fk part.</param>
        /// <param name="useRename">if set to <c>true</c> [use rename].</param>
        /// <param name="dropFK">The drop fk.</param>
        /// <param name="createFK">The create fk.</param>
        private void FullRecreateTable(out string before, out string after, out string fkPart, bool useRename, ScriptActionsList dropFK, ScriptActionsList createFK)
        {
            // The out strings start empty so that every path returns defined text; before and
            // after are filled at the end from the two memory streams.
            fkPart = "";
            before = "";
            after = "";
            // The before stream receives the copy into the temporary table and the drop of the old
            // table; the after stream receives the rename, the new table, the restore and the
            // cleanup.
            MemoryStream strmBefore = new MemoryStream();
            StreamWriter sw = new StreamWriter(strmBefore);

            MemoryStream strmAfter = new MemoryStream();
            StreamWriter swAfter = new StreamWriter(strmAfter);

            // Set only when rows are copied into a freshly created temporary table; its negation
            // is passed to SyncColumnSets when the restore column lists are built.
            bool needRestoreData = false;

            // When FullRecreateFileTable returns true, it has written to both streams itself, and
            // only the table members are queued here; none of the generic rebuild below runs.
            if (FullRecreateFileTable(sw, swAfter, dropFK, createFK))
            {
                // droping and creating all constrains that there is no need to recreate table
                DropTablesMember(null, CurrentProject.Options.IgnoreExtendedProperties, MatchedExProperties, dropFK);
                CreateTablesMember(CheckExtendedProperty, CurrentProject.Options.IgnoreExtendedProperties, MatchedExProperties, createFK);
            }
            else
            {
                //Update corresponding table trigger object actions and WarningChangedTables.
                UpdateTriggerObjectsActionForRecreateTable();
                ProduceWarningForFullRecreating();
                // With a destination Id of 1234, tempColName is temp1234 and tempTName is the
                // square-quoted owner plus ".temp1234"; the bare name is used by sp_rename and the
                // summaries, the qualified one by INSERT, SELECT and DROP.
                string tempColName = string.Format(CultureInfo.InvariantCulture, "temp{0}", TableDestination.Id);
                string tempTName = string.Format(CultureInfo.InvariantCulture, "{0}.{1}",
                    TableDestination.Formater.SquareQuoted(TableDestination.Owner), tempColName);

                string originalTName = string.Format(CultureInfo.InvariantCulture, "{0}.{1}",
                            TableDestination.Formater.SquareQuoted(TableDestination.Owner),
                            TableDestination.Formater.SquareQuoted(TableDestination.Name));

                // These stay null unless the copy branch below runs.
                string sourceOnlyCols = null;
                string destOnlyCols = null;

                // Rows are copied only when renaming is off and the destination is not external;
                // with renaming, the old table itself is renamed to tempColName and holds the
                // rows.
                if (useRename == false && IsDestinationTableExternal == false)
                {
                    #region Copy table (if rename is not going to be used)

                    string destCols = "";
                    string sourceCols = "";
                    // The call with false gives the column list for the INSERT into the temporary
                    // table, and the call with true gives the SELECT list read from the original
                    // table; the two lists must line up column by column for the copy to work.
                    SyncColumnSets(false, out destOnlyCols, out destCols, /*always*/false, true);
                    SyncColumnSets(true, out sourceOnlyCols, out sourceCols, /*always*/false, true);

                    needRestoreData = true;
                    string txt = string.Format(CultureInfo.InvariantCulture,
                        GuiStrings.SummaryPreserveDataEx, originalTName, tempTName);

                    SelsaRen.Diff.Shared.Engine.Comments.Summary row = new SelsaRen.Diff.Shared.Engine.Comments.Summary(txt, GuiStrings.SummaryPreserveData, TableDestination, null);

                    CurrentProject.Summaries.Add(row, -1);
                    row.SubOrder = -1;

                    sw.Write(CommentsHelper.GetComment(CurrentProject.Options, txt));

                    // When the destination needs identity insert, the copy is wrapped in
                    // IDENTITY_INSERT ON/OFF so that SQL Server accepts the explicit identity
                    // values read from the original rows.
                    bool hasIdentityColumn = NeedIdentityInsertForDestination;

                    // The temporary table is shaped from the destination definition, because the
                    // rows are being copied out of the existing destination table.
                    GenerateTemporaryTableCreationScript(sw, tempTName, SqlObjectDestination);

                    if (hasIdentityColumn)
                        sw.Write("SET IDENTITY_INSERT {0} ON{1}", tempTName, "\r\n");

                    sw.Write("INSERT INTO {0} ({1}){2}", tempTName, destCols, "\r\n");
                    sw.Write("   SELECT {0} FROM {1}{2}", sourceCols, originalTName, "\r\n");

                    if (hasIdentityColumn)
                        sw.Write("SET IDENTITY_INSERT {0} OFF{1}", tempTName, "\r\n");

                    // GO ends the batch so that the copy is complete before the drop statements
                    // that follow in the same stream.
                    sw.Write("\r\nGO\r\n\r\n");

                    #endregion Copy table (if rename is not going to be used)
                }

                // References are queued for dropping on every generic path, whether or not rename
                // is used; CreateReferences queues them again at the end.
                DropReferences(dropFK);

                // Without rename the old table is dropped outright, so its extended properties and
                // foreign keys are queued for dropping first.
                if (useRename == false)
                {
                    DropExProperties(dropFK);
                    DropAllForeignKeys(dropFK);

                    // When filestream columns must be recreated, a plain DROP is written behind
                    // the table's check-before-drop guard; ObjectClassName is upper-cased to form
                    // the keyword after DROP.
                    if (NeedRecreateFilestreamColumns)
                    {
                        sw.Write(TableDestination.Formater.ProcessSummary(
                            ScriptActionType.Drop, TableDestination));

                        TableDestination.ScriptCheckBeforeDrop(sw);
                        sw.Write("DROP {0} {1}", TableDestination.ObjectClassName.ToUpper(), TableDestination.QualifiedName);
                        sw.Write(TableDestination.Formater.Delimiter);
                        sw.Flush();
                    }
                    else
                    {
                        //drop all matched check that are created from table source
                        foreach (MatchedTablesSubobjects matchedSubObject in MatchedChecks.Values)
                        {
                            // Checks are compared by reference with droppedSqlConstraints; only a
                            // destination check with no match there gets its ScriptCreate written
                            // to the before stream.
                            bool droppedHere = false;

                            foreach (SqlSubObject _sqlSubObject in droppedSqlConstraints)
                            {
                                if ((matchedSubObject.InDestination) &&
                                    (matchedSubObject.SubObjDestination == _sqlSubObject))
                                {
                                    droppedHere = true;
                                    break;
                                }
                            }

                            if (!droppedHere && matchedSubObject.InDestination)
                            {
                                matchedSubObject.SubObjDestination.ScriptCreate(sw);
                            }
                        }
                        //create of this drop table to match drop checks actions
                        bool oldValue = TableDestination.Formater.Options.IgnoreForeignKeys;
                        // Foreign keys, checks and defaults are switched off on the destination
                        // formatter so that ScriptDrop emits the table drop alone; the finally
                        // block puts all three back even if ScriptDrop throws, because later
                        // scripting reads the same options.
                        TableDestination.Formater.Options.IgnoreForeignKeys = true;
                        bool oldValue1 = TableDestination.Formater.Options.IgnoreChecks;
                        TableDestination.Formater.Options.IgnoreChecks = true;
                        bool oldValue2 = TableDestination.Formater.Options.IgnoreDefaults;
                        TableDestination.Formater.Options.IgnoreDefaults = true;
                        try
                        {
                            ScriptDrop(TableDestination, sw);
                        }
                        finally
                        {
                            TableDestination.Formater.Options.IgnoreForeignKeys = oldValue;
                            TableDestination.Formater.Options.IgnoreChecks = oldValue1;
                            TableDestination.Formater.Options.IgnoreDefaults = oldValue2;
                        }

                    }
                }

                // True when the destination table is not external; it gates the rename, the data
                // restore and the drop of the temporary table below.
                bool isDestTableExternal = IsDestinationTableExternal == false;

                // A memory-optimized destination or a source with remote data archive enabled
                // turns off the drops and creates of foreign keys, checks, defaults, indexes and
                // similar subobjects below.
                Sql2014Table tableFromDestDatabase = TableDestination as Sql2014Table;
                bool destIsMemoryOptim = false;
                if (tableFromDestDatabase != null)
                    destIsMemoryOptim = tableFromDestDatabase.IsMemoryOptimized;

                var tableFromSourceDatabase = TableSource as Sql2016Table;
                bool sourceIsStretched = false;
                if (tableFromSourceDatabase != null)
                    sourceIsStretched = tableFromSourceDatabase.IsRemoteDataArchiveEnabled;

                // The old table lives on under tempColName, so its XML indexes, keys, checks,
                // defaults, indexes, bound objects, statistics and, for tables without a
                // filestream group, uniques are removed before the rename; the new table gets its
                // own copies from the source.
                if (useRename)
                {
                    //drop all what script create is not going to create again
                    DropExProperties(dropFK);

                    if ((int)CurrentProject.Options.ScriptCompatibility >= 90)
                    {
                        Sql2005Table t1 = TableDestination as Sql2005Table;
                        t1.ScriptDropXmlIndexes(sw);
                    }

                    var t2 = TableDestination as Sql2008Table;
                    var t3 = TableDestination as Sql2008Table;

                    if (!destIsMemoryOptim && !sourceIsStretched)
                    {
                        DropAllForeignKeys(dropFK);
                        DropAllChecks(dropFK);
                        //no drop default for memory optim tables
                        TableDestination.ScriptDropDefaults(sw);
                        TableDestination.ScriptDropIndexes(sw);
                        TableDestination.ScriptDropBoundDefaults(sw);
                        TableDestination.ScriptDropBoundRules(sw);
                        TableDestination.ScriptDropStatistics(sw);

                        // When FileStreamGroupId is nonzero the uniques are not dropped; instead
                        // ScriptRenameUniques renames them using tempColName before the table
                        // rename.
                        if (TableDestination.FileStreamGroupId == 0)
                            TableDestination.ScriptDropUniques(sw);

                        // Change tracking is disabled on the old table only at compatibility 105
                        // or above, when it is enabled and not ignored; ScriptCreateAdditional
                        // enables it on the new table under a matching test.
                        if (t2 != null && (int)t3.Formater.Options.ScriptCompatibility >= 105 &&
                            t2.ChangeTrackingEnabled && !t2.Formater.Options.IgnoreChangeTracking)
                        {
                            DisableChangeTracking(sw, t2);
                        }

                        // Under compatibility -110 the primary key is kept and renamed by
                        // ScriptRenamePrimaryKey rather than dropped.
                        if ((int)TableSource.Formater.Options.ScriptCompatibility != -110)
                            TableDestination.ScriptDropPrimaryKey(sw);
                    }

                    if (isDestTableExternal)
                    {
                        // With CheckForExistence an IF EXISTS test for a user table ([type]='U')
                        // is written ahead of the rename statements; below compatibility 90 it
                        // reads dbo.sysobjects, otherwise sys.objects.
                        if (CurrentProject.Options.CheckForExistence)
                        {
                            if ((int)CurrentProject.SynchronizeCompatibilityLevel < 90)
                            {
                                swAfter.Write("IF (EXISTS(SELECT * FROM dbo.sysobjects WHERE [id] = OBJECT_ID(N{0}) AND [type]='U')){1}", SqlHelper.SqlQuoted(originalTName), "\r\n");
                            }
                            else
                            {
                                swAfter.Write("IF (EXISTS(SELECT * FROM sys.objects WHERE [object_id] = OBJECT_ID(N{0}) AND [type]='U')){1}", SqlHelper.SqlQuoted(originalTName), "\r\n");
                            }
                        }
                        if (TableDestination.FileStreamGroupId != 0)
                            ScriptRenameUniques(swAfter, tempColName);
                        if ((int)TableSource.Formater.Options.ScriptCompatibility == -110)
                            ScriptRenamePrimaryKey(swAfter, tempColName);
                        // sp_rename takes the qualified old name and the bare new name, so
                        // [dbo].[Orders] becomes temp1234 in the same schema, which is what
                        // tempTName addresses later.
                        swAfter.Write("EXEC sp_rename @objname = N{0}, @newname = N{1}, @objtype = 'OBJECT'{2}", SqlHelper.SqlQuoted(originalTName), SqlHelper.SqlQuoted(tempColName), "\r\nGO\r\n\r\n");
                    }
                    else //if the table is external
                    {
                        // For an external destination the old table is dropped if present instead
                        // of being renamed; the summary's SubOrder is negated after
                        // UpdateSubOrder, so 3 becomes -3.
                        string description = string.Format(CultureInfo.InvariantCulture,
                            GuiStrings.SummaryDropTable, originalTName);
                        Summary row = new Summary(description, GuiStrings.SummaryDrop,
                            this.TableSource, null);
                        row.UpdateSubOrder();
                        row.SubOrder = -1 * row.SubOrder;
                        CurrentProject.Summaries.Add(row);

                        swAfter.Write(CommentsHelper.GetComment(CurrentProject.Options, description));
                        swAfter.Write("IF OBJECT_ID('{0}') IS NOT NULL DROP TABLE {0}{1}", originalTName, "\r\nGO\r\n\r\n");
                    }
                }

                string afterScript = "";

                // Before the source table body is scripted, extended properties, defaults, checks,
                // indexes, bound rules and defaults, statistics, full-text indexes, permissions
                // and in some cases keys and uniques are switched off, each original value kept in
                // p to p11. These pieces are emitted separately: defaults by ScriptCreateDefaults,
                // checks, foreign keys and extended properties through createFK, and the rest by
                // ScriptCreateAdditional.
                bool p = TableSource.Formater.Options.IgnoreExtendedProperties;

                TableSource.Formater.Options.IgnoreExtendedProperties = true;

                bool p2 = TableSource.Formater.Options.IgnoreDefaults;
                TableSource.Formater.Options.IgnoreDefaults = true;

                bool p3 = TableSource.Formater.Options.IgnorePrimaryKeys;
                // ScriptCreateAdditional adds the primary key below level 120, and not under -120,
                // so it is left out of the table body then.
                if (!destIsMemoryOptim && !sourceIsStretched &&
                    (int)TableSource.Formater.Options.ScriptCompatibility < 120 && (int)TableSource.Formater.Options.ScriptCompatibility != -120)
                    TableSource.Formater.Options.IgnorePrimaryKeys = true;
                bool p4 = TableSource.Formater.Options.IgnoreUniques;
                // Below compatibility 90 the uniques are left out of the body; at level 80, for
                // example, IgnoreUniques becomes true and ScriptCreateAdditional later calls
                // ScriptCreateUniques.
                if ( (int)TableSource.Formater.Options.ScriptCompatibility < 90)
                    TableSource.Formater.Options.IgnoreUniques = true;

                bool p5 = TableSource.Formater.Options.IgnoreChecks;
                TableSource.Formater.Options.IgnoreChecks = true;

                bool p6 = TableSource.Formater.Options.IgnoreIndexes;
                TableSource.Formater.Options.IgnoreIndexes = true;

                bool p7 = TableSource.Formater.Options.IgnoreBoundRules;
                TableSource.Formater.Options.IgnoreBoundRules = true;

                bool p8 = TableSource.Formater.Options.IgnoreBoundDefaults;
                TableSource.Formater.Options.IgnoreBoundDefaults = true;

                bool p9 = TableSource.Formater.Options.IgnoreStatistics;
                TableSource.Formater.Options.IgnoreStatistics = true;

                bool p10 = TableSource.Formater.Options.IgnoreFullTextIndexes;
                TableSource.Formater.Options.IgnoreFullTextIndexes = true;

                bool p11 = TableSource.Formater.Options.IgnorePermissions;
                TableSource.Formater.Options.IgnorePermissions = true;

                // The temporal type of a Sql2016Table source is set to 0 for the create and put
                // back right after it.
                int oldTemporalType = 0;
                if (tableFromSourceDatabase != null)
                {
                    oldTemporalType = tableFromSourceDatabase.TemporalType;
                    tableFromSourceDatabase.TemporalType = 0;
                }

                // Every source column with a nonzero GeneratedAlwaysType is saved here and
                // cleared, so the body is scripted without it; the saved values are restored after
                // ScriptCreate and are read again later, where 1 marks the period start column and
                // 2 the period end column.
                Dictionary<Sql2016Column, byte> generatedAlwaysColumns = new Dictionary<Sql2016Column, byte>();
                foreach (SqlColumn column in TableSource.Columns)
                {
                    Sql2016Column sqlColumn = column as Sql2016Column;
                    if (sqlColumn != null && sqlColumn.GeneratedAlwaysType != 0)
                    {
                        generatedAlwaysColumns.Add(sqlColumn, sqlColumn.GeneratedAlwaysType);
                        sqlColumn.GeneratedAlwaysType = 0;
                    }
                }

                // fkPart is returned to the caller exactly as ScriptCreate produces it.
                TableSource.ScriptCreate(swAfter, out fkPart, out afterScript);

                foreach (var item in generatedAlwaysColumns.Keys)
                {
                    item.GeneratedAlwaysType = generatedAlwaysColumns[item];
                }

                if (tableFromSourceDatabase != null)
                {
                    tableFromSourceDatabase.TemporalType = oldTemporalType;
                }

                // Only the defaults option is put back before ScriptCreateDefaults, so the
                // defaults are written straight after the table body while the other options are
                // still switched off.
                TableSource.Formater.Options.IgnoreDefaults = p2;

                TableSource.ScriptCreateDefaults(swAfter);

                TableSource.Formater.Options.IgnoreExtendedProperties = p;
                TableSource.Formater.Options.IgnorePrimaryKeys = p3;
                TableSource.Formater.Options.IgnoreUniques = p4;
                TableSource.Formater.Options.IgnoreChecks = p5;
                TableSource.Formater.Options.IgnoreIndexes = p6;
                TableSource.Formater.Options.IgnoreBoundRules = p7;
                TableSource.Formater.Options.IgnoreBoundDefaults = p8;
                TableSource.Formater.Options.IgnoreStatistics = p9;
                TableSource.Formater.Options.IgnoreFullTextIndexes = p10;
                TableSource.Formater.Options.IgnorePermissions = p11;

                // Foreign keys and checks are queued into createFK rather than written to a
                // stream, and are skipped for memory-optimized or remote-archive tables.
                if (!destIsMemoryOptim && !sourceIsStretched)
                {
                    CreateForeignKeys(createFK);
                    CreateChecks(createFK);
                }
                CreateExProperties(createFK);

                // Extended properties were already queued by CreateExProperties, so they stay
                // ignored while ScriptCreateAdditional runs; its flag is true for a
                // memory-optimized destination or a remote-archive source.
                p = TableSource.Formater.Options.IgnoreExtendedProperties;
                TableSource.Formater.Options.IgnoreExtendedProperties = true;
                ScriptCreateAdditional(TableSource, this, swAfter, destIsMemoryOptim || sourceIsStretched);
                TableSource.Formater.Options.IgnoreExtendedProperties = p;

                string _destOnlyCols = "";
                string destOnlyCols2 = "";

                if (isDestTableExternal)
                {
                    // A return above zero means at least one matched column can be restored;
                    // otherwise a PRINT is written and a TableHaveNoMatchedColumns warning is
                    // recorded.
                    if (SyncColumnSets(true, out destOnlyCols2, out _destOnlyCols, true, !needRestoreData) > 0)
                    {
                        if (!destIsMemoryOptim && !sourceIsStretched)
                        {
                            // NOCHECK CONSTRAINT ALL turns off foreign key and check constraints
                            // while the rows go back in, and CHECK CONSTRAINT ALL turns them on
                            // again afterwards.
                            swAfter.Write(CommentsHelper.GetComment(CurrentProject.Options, "Disable constraints"));
                            TableSource.ScriptCheckBeforeDrop(swAfter);
                            swAfter.Write("ALTER TABLE {0} NOCHECK CONSTRAINT ALL{1}", TableSource.QualifiedName, "\r\nGO\r\n\r\n");
                        }

                        string txt = string.Format(CultureInfo.InvariantCulture, GuiStrings.SummaryCopyDataFromIntoTable, tempColName, originalTName);
                        Summary row = new Summary(txt, GuiStrings.SummaryCopyDataFrom, TableSource, null);
                        // TopOrder is forced to be non-negative after the add, so -5 becomes 5.
                        row.UpdateSubOrder();
                        CurrentProject.Summaries.Add(row, 1);
                        if (row != null)
                            row.TopOrder = (row.TopOrder < 0) ? row.TopOrder * -1 : row.TopOrder;

                        swAfter.Write(CommentsHelper.GetComment(CurrentProject.Options, txt));

                        // The restore INSERT is built as a string and run through sp_executesql,
                        // so it is compiled only when the IF test on the temporary table and on
                        // TableSource.ExistsStatement passes at run time.
                        System.Text.StringBuilder destScript2 = new System.Text.StringBuilder();
                        destScript2.Append("\r\n");
                        // NeedIdentityInsert applies to the new source-shaped table, while the
                        // earlier copy used NeedIdentityInsertForDestination.
                        bool hasIdentityColumn = NeedIdentityInsert;
                        if (hasIdentityColumn)
                            destScript2.AppendFormat("SET IDENTITY_INSERT {0} ON{1}", TableSource.QualifiedName, "\r\n");

                        destScript2.AppendFormat("INSERT INTO {0} ({1}){2}", TableSource.QualifiedName, destOnlyCols2, "\r\n");
                        destScript2.AppendFormat("   SELECT {0} FROM {1}{2}", _destOnlyCols, tempTName, "\r\n");

                        if (hasIdentityColumn)
                            destScript2.AppendFormat("SET IDENTITY_INSERT {0} OFF{1}", TableSource.QualifiedName, "\r\n");

                        swAfter.Write(CommentsHelper.GetComment(CurrentProject.Options, "Restore data"));

                        // The format places argument 2 before argument 1, which gives "IF
                        // OBJECT_ID('<temp>') IS NOT NULL AND <exists statement>" followed by a
                        // line break.
                        swAfter.Write("IF OBJECT_ID('{0}') IS NOT NULL AND {2}{1}", tempTName, "\r\n", TableSource.ExistsStatement);
                        swAfter.Write("EXEC sp_executesql N{0}{1}", SqlHelper.SqlQuoted(destScript2.ToString()), TableSource.Formater.Delimiter);
                        swAfter.Write(CurrentProject.UpdateTableData(TableSource, true));

                        if (!destIsMemoryOptim && !sourceIsStretched)
                        {
                            swAfter.Write(CommentsHelper.GetComment(CurrentProject.Options, "Enable backward constraints"));
                            TableSource.ScriptCheckBeforeDrop(swAfter);
                            swAfter.Write("ALTER TABLE {0} CHECK CONSTRAINT ALL{1}", TableSource.QualifiedName, "\r\nGO\r\n\r\n");
                        }
                    }
                    else
                    {
                        swAfter.Write(CommentsHelper.GetPrint(CurrentProject.Options, string.Format(GuiStrings.TableDoesnotHaveMatchedColumns, TableSource.QualifiedName)) + "GO\r\n");
                        CurrentProject.Warnings.Add(WarningType.TableHaveNoMatchedColumns, TableSource.QualifiedName, TableSource);
                    }
                }
                // For a system-versioned source, PERIOD FOR SYSTEM_TIME is added only when both a
                // start column (saved type 1) and an end column (saved type 2) were found;
                // SYSTEM_VERSIONING is then turned on, with a HISTORY_TABLE clause when a history
                // table is known.
                if (tableFromSourceDatabase != null && tableFromSourceDatabase.IsSystemVersioned)
                {
                    string periodColumnStart = null, periodColumnEnd = null;
                    foreach (Sql2016Column item in generatedAlwaysColumns.Keys)
                    {
                        if (generatedAlwaysColumns[item] == 1)
                            periodColumnStart = item.Name;
                        else if (generatedAlwaysColumns[item] == 2)
                            periodColumnEnd = item.Name;
                    }
                    if (!string.IsNullOrEmpty(periodColumnStart) && !string.IsNullOrEmpty(periodColumnEnd))
                    {
                        swAfter.Write(
                            "ALTER TABLE {0} ADD PERIOD FOR SYSTEM_TIME({1}, {2})",
                            tableFromSourceDatabase.QualifiedName, 
                            periodColumnStart, 
                            periodColumnEnd);
                        swAfter.Write(tableFromSourceDatabase.Formater.Delimiter);
                    }

                    if (tableFromSourceDatabase.HistoryTable == null)
                    {
                        swAfter.Write(
                            "ALTER TABLE {0} SET (SYSTEM_VERSIONING = ON)",
                            tableFromSourceDatabase.QualifiedName);
                        swAfter.Write(tableFromSourceDatabase.Formater.Delimiter);
                    }
                    else
                    {
                        // ManageOwners is off only while QualifiedName is read, so the history
                        // table name keeps its owner prefix; it is put back at once so that later
                        // scripting of the history table is not affected.
                        bool oldOwnersOption = tableFromSourceDatabase.HistoryTable.Formater.Options.ManageOwners;
                        //ManageOwners removes string "dbo." which is done by design, is is needed
                        tableFromSourceDatabase.HistoryTable.Formater.Options.ManageOwners = false;
                        string historyClause =   string.Format(CultureInfo.InvariantCulture,
                            " (HISTORY_TABLE={0})",tableFromSourceDatabase.HistoryTable.QualifiedName);
                        tableFromSourceDatabase.HistoryTable.Formater.Options.ManageOwners = oldOwnersOption;

                        swAfter.Write(
                            "ALTER TABLE {0} SET (SYSTEM_VERSIONING = ON{1})",
                            tableFromSourceDatabase.QualifiedName,
                            historyClause);
                        swAfter.Write(tableFromSourceDatabase.Formater.Delimiter);
                    }
                }

                // The temporary or renamed table is dropped last, after the restore has read from
                // it; its summary's TopOrder is made non-negative in the same way.
                if (isDestTableExternal)
                {
                    string txt = string.Format(CultureInfo.InvariantCulture,
                        GuiStrings.SummaryDropTemporaryTable, tempColName);
                    SelsaRen.Diff.Shared.Engine.Comments.Summary row = new SelsaRen.Diff.Shared.Engine.Comments.Summary(txt, GuiStrings.SummaryDropTemporary, TableSource, null);
                    row.UpdateSubOrder();
                    CurrentProject.Summaries.Add(row, 1);
                    if (row != null)
                        row.TopOrder = (row.TopOrder < 0) ? row.TopOrder * -1 : row.TopOrder;

                    swAfter.Write(CommentsHelper.GetComment(CurrentProject.Options, txt));
                    swAfter.Write("IF OBJECT_ID('{0}') IS NOT NULL DROP TABLE {0}{1}", tempTName, "\r\nGO\r\n\r\n");
                }

                // References are queued for creation once the new table exists in the script.
                CreateReferences(createFK);

                // sw is flushed here on the generic path; swAfter is flushed below for both paths
                // before it is read.
                sw.Flush();
            }

            // The streams are rewound because writing leaves the position at the end; each writer
            // is closed only after its text has been read, since closing a StreamWriter also
            // closes its MemoryStream.
            strmBefore.Seek(0, SeekOrigin.Begin);
            ScriptFormatProvider.MemoryStreamToString(strmBefore, out before);
            sw.Close();

            swAfter.Flush();
            strmAfter.Seek(0, SeekOrigin.Begin);
            ScriptFormatProvider.MemoryStreamToString(strmAfter, out after);
            swAfter.Close();
        }

        private static void ScriptCreateAdditional(SqlTable t, CatalogTable tCatalog, StreamWriter script, bool destIsMemoryOptim)
        {
            // When the flag is true (a memory-optimized destination or a remote-archive source),
            // only bound rules, bound defaults and permissions are written.
            if (!destIsMemoryOptim)
            {
                // The primary key is added here under the same compatibility test that held it out
                // of the table body in FullRecreateTable, that is below 120 and not -120.
                if ((int)t.Formater.Options.ScriptCompatibility < 120 && (int)t.Formater.Options.ScriptCompatibility != -120)
                    t.ScriptCreatePrimaryKey(script);

                var srcT = tCatalog.TableSource as Sql2008Table;
                var destT = tCatalog.TableDestination as Sql2008Table;

                // Change tracking is enabled only when both tables are Sql2008Table, compatibility
                // is 105 or above, the source has it enabled and the option does not ignore it.
                if (srcT != null && destT != null && (int)srcT.Formater.Options.ScriptCompatibility >= 105
                    && srcT.ChangeTrackingEnabled && !srcT.Formater.Options.IgnoreChangeTracking)
                {
                    tCatalog.EnableChangeTracking(script, srcT, destT);
                }
                // This matches the IgnoreUniques setting below compatibility 90 in
                // FullRecreateTable, so uniques are written either in the body or here.
                if ((int)t.Formater.Options.ScriptCompatibility < 90)
                    t.ScriptCreateUniques(script);
                t.ScriptCreateIndexes(script);
                t.ScriptCreateStatistics(script);
                t.ScriptCreateFulltextIndexes(script);
            }
            t.ScriptCreateBoundRules(script);
            t.ScriptCreateBoundDefaults(script);
            t.ScriptCreatePermissions(script);

        }

        /// <summary>
        /// Generates the temporary table creation script.
        /// </summary>
        /// <param name="scriptBefore">The script before.</param>
        /// <param name="tempTableQualifiedName">Qualified name of the temp table.</param>
        /// <param name="SqlObjectDestination">The SQL Object Destination.</param>
        private void GenerateTemporaryTableCreationScript(TextWriter scriptBefore, string tempTableQualifiedName, SqlObject SqlObjectDestination)
        {
            // Only a SqlTable destination produces output; for any other object nothing is
            // written.
            SqlTable table = SqlObjectDestination as SqlTable;
            if (table != null)
            {
                bool bu = table.Formater.Options.IgnoreUserDefinedDataTypes;
                bool bc = table.Formater.Options.IgnoreConstraintNames;
                bool bp = table.Formater.Options.IgnoreOptions;
                bool be = table.Formater.Options.IgnoreXmlSchemaCollection;
                bool bes = table.Formater.Options.EnforceSyncingSubobjectsNames;

                // User-defined types, constraint names and XML schema collections are left out,
                // options are kept and subobject-name syncing is off, so the temporary table does
                // not reuse the original's constraint names; all five values are restored after
                // scripting.
                table.Formater.Options.IgnoreUserDefinedDataTypes = true;
                table.Formater.Options.IgnoreConstraintNames = true;
                table.Formater.Options.IgnoreOptions = false;
                table.Formater.Options.IgnoreXmlSchemaCollection = true;
                table.Formater.Options.EnforceSyncingSubobjectsNames = false;

                // Computed columns and matched columns that do not exist on both sides are
                // collected first, removed for ScriptTableBody and added back afterwards; columns
                // with no match are kept. For example, destination columns Id, Total (computed)
                // and Legacy (destination only) give a temporary table with Id alone.
                List<SqlColumn> listToRemove = new List<SqlColumn>();
                foreach (SqlColumn column in table.Columns)
                {
                    MatchedColumns matched = GetMatchedColumnBySqlSubObject(column, false);
                    if (column.IsComputed || (matched != null && !matched.InBoth))
                    {
                        listToRemove.Add(column);
                    }
                }

                foreach (SqlColumn column in listToRemove)
                {
                    table.RemoveColumn(column);
                }

                scriptBefore.Write(table.ScriptTableBody(tempTableQualifiedName));

                foreach (SqlColumn column in listToRemove)
                {
                    table.AddColumn(column);
                }

                table.Formater.Options.IgnoreUserDefinedDataTypes = bu;
                table.Formater.Options.IgnoreXmlSchemaCollection = be;
                table.Formater.Options.IgnoreConstraintNames = bc;
                table.Formater.Options.IgnoreOptions = bp;
                table.Formater.Options.EnforceSyncingSubobjectsNames = bes;
            }
        }
        #endregion Methods
    }
}
