/*
 * Builds the two T-SQL script texts needed to rebuild a table whose changes cannot be applied in
 * place. The "before" text preserves data and drops the old table, and the "after" text creates
 * the new table, copies data back and removes the temporary copy. Each text is collected through a
 * StreamWriter over a MemoryStream and is read back into a string only at the end. Foreign keys,
 * checks and extended properties are not written directly but are queued into the dropFK and
 * createFK action lists. Formatter option flags are switched on around scripting calls to leave
 * out sub-objects, then restored so those sub-objects can be scripted separately.
 * ScriptCreateAdditional adds the remaining sub-objects, and GenerateTemporaryTableCreationScript
 * writes the temporary table with only the columns that can be copied.
 */
namespace SelsaRen.Diff.Engine.Db.CatalogObjects
{
    using SelsaRen.Common;
    using SelsaRen.Common.Scripting;
    using SelsaRen.Diff.Comparer;
    using SelsaRen.Diff.Engine.Comments;
    using SelsaRen.Diff.Engine.Helper;
    using SelsaRen.Diff.Properties;
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Text;


    public sealed partial class CatalogTable : CatalogObject
    {
        /// <summary>
        /// Full recreate table when "rename" method is not possible
        /// </summary>
        /// <param name="before"></param>
        /// <param name="after"></param>
        /// <param name="fkPart"></param>
        private void FullRecreateTable(
            out string before,
            out string after,
            out string fkPart,
            bool useRename,
            ScriptActionsList dropFK,
            ScriptActionsList createFK)
        {
            // Every out parameter gets a value up front. before and after are replaced from the
            // streams at the end, but fkPart is only replaced when the generic create script runs.
            fkPart = "";
            before = "";
            after = "";
            // mb and wb collect the "before" script, and ma and wa collect the "after" script.
            // Neither reaches the out parameters until the final flush and read.
            using (MemoryStream mb = new MemoryStream())
            using (StreamWriter wb = new StreamWriter(mb))
            using (MemoryStream ma = new MemoryStream())
            using (StreamWriter wa = new StreamWriter(ma))
            {
                // Records whether rows were copied into the temporary table. Its negation is
                // passed to the SyncColumnSets call that builds the restore column lists.
                bool containsData = false;
                // When FullRecreateFileTable returns true, the generic temp-table path is skipped.
                // Only the table's additional members are queued for drop and create through the
                // action lists.
                if (FullRecreateFileTable(wb, wa, dropFK, createFK))
                {
                    //Script dropping additionals
                    DropTablesMember(null, CurrentProject.Options.IgnoreExtendedProperties, MatchedExProperties, dropFK);

                    //Script creating additionals
                    CreateTablesMember(CheckExtendedProperty, CurrentProject.Options.IgnoreExtendedProperties, MatchedExProperties, createFK);
                }
                else
                {
                    UpdateTriggerObjectsActionForRecreateTable();

                    ProduceWarningForFullRecreating();

                    // The temporary name is "temp" followed by the destination Id, so Id 42 gives
                    // temp42. The qualified form is the SquareQuoted owner, a dot, and temp42 left
                    // unquoted. The rename path relies on this, because sp_rename moves the table
                    // to exactly this name.
                    string tempTableName = string.Format(CultureInfo.InvariantCulture, "temp{0}", TableDestination.Id);
                    string tempTableQualifiedName = string.Format(CultureInfo.InvariantCulture, "{0}.{1}", TableDestination.Formater.SquareQuoted(TableDestination.Owner), tempTableName);
                    // Both owner and name are quoted here. The value is used in the copy SELECT,
                    // in sp_rename, in the drop fallback and in the summaries.
                    string tableQualifiedName = string.Format(CultureInfo.InvariantCulture, "{0}.{1}", TableDestination.Formater.SquareQuoted(TableDestination.Owner), TableDestination.Formater.SquareQuoted(TableDestination.Name));

                    //Script preserve data
                    if (!useRename && !IsDestinationTableExternal)
                    {
                        // Rows are copied to a temporary table only when the rename path is off
                        // (with rename, the old table itself becomes the temporary source) and the
                        // destination is not external.
                        string columnsQualified = "";
                        string columnsQualifiedModified = "";
                        string columnsQualifiedRename = "";
                        string columnsQualifiedRenameModified = "";

                        // The non-modified call supplies the INSERT column list and the modified
                        // call supplies the SELECT expressions. Both calls use the same flags
                        // otherwise, so the two lists line up column for column.
                        SyncColumnSets(false, out columnsQualifiedRename, out columnsQualified, false, true);
                        SyncColumnSets(true, out columnsQualifiedRenameModified, out columnsQualifiedModified, false, true);
                        containsData = true;

                        // This summary is added with -1 and given SubOrder -1. The copy-back and
                        // temporary-drop summaries below use 1 and force a non-negative TopOrder
                        // instead.
                        string sumStr = string.Format(CultureInfo.InvariantCulture, GuiStrings.SummaryPreserveDataEx, tableQualifiedName, tempTableQualifiedName);
                        Comments.Summary sumPreserveData = new Comments.Summary(sumStr, GuiStrings.SummaryPreserveData, SqlObjectDestination);
                        CurrentProject.Summaries.Add(sumPreserveData, -1);
                        sumPreserveData.SubOrder = -1;

                        wb.Write(CommentsHelper.GetComment(CurrentProject.Options, sumStr));

                        // The flag is read before the temporary table is scripted. SQL Server
                        // rejects explicit values for an identity column unless IDENTITY_INSERT is
                        // ON for that table.
                        bool destNeedGeneratedAlwaysIdentityInsert = NeedIdentityInsertForDestination;

                        GenerateTemporaryTableCreationScript(wb, tempTableQualifiedName, SqlObjectDestination);

                        if (destNeedGeneratedAlwaysIdentityInsert)
                        {
                            wb.Write("SET IDENTITY_INSERT {0} ON{1}", tempTableQualifiedName, Environment.NewLine);
                        }

                        // With the names above this gives, for example, INSERT INTO owner.temp42
                        // (a, b), followed by SELECT a, b FROM owner.[T].
                        wb.Write("INSERT INTO {0} ({1}){2}", tempTableQualifiedName, columnsQualified, Environment.NewLine);

                        wb.Write("   SELECT {0} FROM {1}{2}", columnsQualifiedModified, tableQualifiedName, Environment.NewLine);

                        if (destNeedGeneratedAlwaysIdentityInsert)
                        {
                            wb.Write("SET IDENTITY_INSERT {0} OFF{1}", tempTableQualifiedName, Environment.NewLine);
                        }

                        // Uses a hard-coded CRLF rather than Environment.NewLine. GO ends the
                        // batch so the copy runs before anything after it.
                        wb.Write("\r\nGO\r\n\r\n");
                    }

                    //Script drop foreign keys
                    DropReferences(dropFK);

                    //Drop others
                    if (!useRename)
                    {
                        //Explicitly drop extended properties and FK
                        DropExProperties(dropFK);
                        // Both calls add their actions to dropFK rather than writing into wb.
                        DropAllForeignKeys(dropFK);

                        // When filestream columns must be recreated, the table is dropped with a
                        // plain DROP statement, preceded by a recreate summary and the existence
                        // check. Otherwise ScriptDrop is used with constraints suppressed.
                        if (NeedRecreateFilestreamColumns)
                        {
                            wb.Write(SqlObjectDestination.Formater.ProcessSummary(ScriptActionType.Recreate, TableDestination));
                            TableDestination.ScriptCheckBeforeDrop(wb);
                            // The statement is DROP, then the destination's class name
                            // upper-cased, then its qualified name, and it is closed by the
                            // formatter's delimiter.
                            wb.Write("DROP {0} {1}",
                                TableDestination.ObjectClassName.ToUpper(),
                                TableDestination.QualifiedName);
                            wb.Write(TableDestination.Formater.Delimiter);
                            wb.Flush();
                        }
                        else
                        {

                            //In case - if there are  CHECK constraints on table but they was not dropped
                            foreach (MatchedTablesSubobjects mChecks in MatchedChecks.Values)
                            {
                                // Set when this destination check is found among
                                // droppedSqlConstraints, compared with ==.
                                bool isMatched = false;

                                foreach (SqlSubObject dropped in droppedSqlConstraints)
                                {
                                    if (mChecks.InDestination && mChecks.SubObjDestination == dropped)
                                    {
                                        isMatched = true;
                                        break;
                                    }
                                }

                                // Only checks that exist in the destination and were not found in
                                // droppedSqlConstraints have their create script written into the
                                // before stream.
                                if (isMatched == false && mChecks.InDestination)
                                { mChecks.SubObjDestination.ScriptCreate(wb); }
                            }

                            // These three flags are saved and forced to true for the duration of
                            // ScriptDrop. The finally block puts them back even if ScriptDrop
                            // throws, so the destination formatter is not left with altered
                            // options.
                            bool ignoreForeignKeysOption = SqlObjectDestination.Formater.Options.IgnoreForeignKeys;
                            SqlObjectDestination.Formater.Options.IgnoreForeignKeys = true;
                            bool ignoreChecksOption = SqlObjectDestination.Formater.Options.IgnoreChecks;
                            SqlObjectDestination.Formater.Options.IgnoreChecks = true;
                            bool ignoreDefaults = SqlObjectDestination.Formater.Options.IgnoreDefaults;
                            SqlObjectDestination.Formater.Options.IgnoreDefaults = true;

                            try
                            {
                                ScriptDrop(TableDestination, wb);
                            }
                            finally
                            {
                                SqlObjectDestination.Formater.Options.IgnoreForeignKeys = ignoreForeignKeysOption;
                                SqlObjectDestination.Formater.Options.IgnoreChecks = ignoreChecksOption;
                                SqlObjectDestination.Formater.Options.IgnoreDefaults = ignoreDefaults;
                            }
                        }
                    }

                    // False for an external destination. In that case the table is dropped instead
                    // of renamed, and no data is restored and no temporary table is dropped.
                    bool lRealFk = !this.IsDestinationTableExternal;

                    // The as-casts leave both flags false for older table types, which then take
                    // the ordinary path.
                    Sql2014Table sql2014Table = TableDestination as Sql2014Table;
                    bool destIsMemoryOptim = false;
                    if (sql2014Table != null)
                    {
                        destIsMemoryOptim = sql2014Table.IsMemoryOptimized;
                    }

                    Sql2016Table sql2016SourceTable = TableSource as Sql2016Table;
                    bool sourceIsRemoteDataArchive = false;
                    if (sql2016SourceTable != null)
                    {
                        sourceIsRemoteDataArchive = sql2016SourceTable.IsRemoteDataArchiveEnabled;
                    }

                    // In the rename path the old table keeps its rows. It is stripped of dependent
                    // objects and renamed to the temporary name, and the restore step later reads
                    // from it.
                    if (useRename)
                    {
                        //Explicit dropping extended properties
                        DropExProperties(dropFK);

                        // This relies on the destination being a Sql2005Table whenever the
                        // compatibility is SQL Server 2005 or later, because the cast result is
                        // used without a check.
                        if ((int)CurrentProject.Options.ScriptCompatibility >= (int)ScriptCompatibility.SQLServer2005)
                        {
                            Sql2005Table sql2005TableDest = TableDestination as Sql2005Table;
                            sql2005TableDest.ScriptDropXmlIndexes(wb);
                        }

                        //On memory optimized table we cannot rename it
                        //so we need to drop permanently
                        Sql2008Table sql2008TableSource = TableDestination as Sql2008Table;
                        Sql2008Table sql2008TableDest = TableDestination as Sql2008Table;
                        // A memory-optimized destination or a source with remote data archive
                        // skips all of these drops. The same two flags later skip FK and check
                        // creation and most of ScriptCreateAdditional.
                        if (!destIsMemoryOptim && !sourceIsRemoteDataArchive)
                        {
                            DropAllForeignKeys(dropFK);

                            DropAllChecks(dropFK);

                            TableDestination.ScriptDropDefaults(wb);
                            TableDestination.ScriptDropIndexes(wb);
                            TableDestination.ScriptDropBoundDefaults(wb);
                            TableDestination.ScriptDropBoundRules(wb);
                            TableDestination.ScriptDropStatistics(wb);
                            // Uniques are dropped only when FileStreamGroupId is 0. Otherwise they
                            // stay on the table and are renamed with it by ScriptRenameUniques.
                            if (TableDestination.FileStreamGroupId == 0)
                        {
                                TableDestination.ScriptDropUniques(wb);
                            }
                            // Change tracking is disabled under the same compatibility, enabled
                            // and not-ignored conditions that ScriptCreateAdditional uses to
                            // enable it again.
                            if (sql2008TableSource != null &&
                                (int)sql2008TableSource.Formater.Options.ScriptCompatibility >= (int)ScriptCompatibility.SQLServer2008R2 &&
                                sql2008TableSource.ChangeTrackingEnabled &&
                            !sql2008TableSource.Formater.Options.IgnoreChangeTracking)
                            {
                                DisableChangeTracking(wb, sql2008TableSource);
                            }

                            //Do not remove this if
                            // This seem like false but is not
                            // THis is intended - when we drop PK and there are references we drop PK
                            if ((int)TableSource.Formater.Options.ScriptCompatibility != (int)ScriptCompatibility.SQLAzure)
                            { 
                                // For SQLAzure compatibility the primary key is not dropped. It is
                                // renamed along with the table by ScriptRenamePrimaryKey instead.
                                TableDestination.ScriptDropPrimaryKey(wb); 
                        }
                            }

                        // The rename or drop goes into the after stream, ahead of the create
                        // script, so the old table is moved aside just before the new one is
                        // created.
                        if (lRealFk)
                            {
                            if (CurrentProject.Options.CheckForExistence)
                            {
                                // Below SQL Server 2005 synchronize compatibility the check
                                // queries dbo.sysobjects, otherwise sys.objects. Type 'U' limits
                                // the match to user tables.
                                if ((int)CurrentProject.SynchronizeCompatibilityLevel < (int)ScriptCompatibility.SQLServer2005)
                                    wa.Write("IF (EXISTS(SELECT * FROM dbo.sysobjects WHERE [id] = OBJECT_ID(N{0}) AND [type]='U')){1}", SqlHelper.SqlQuoted(tableQualifiedName), Environment.NewLine);
                                else
                                    wa.Write("IF (EXISTS(SELECT * FROM sys.objects WHERE [object_id] = OBJECT_ID(N{0}) AND [type]='U')){1}", SqlHelper.SqlQuoted(tableQualifiedName), Environment.NewLine);
                            }
                            if (TableDestination.FileStreamGroupId != 0)
                            {
                                ScriptRenameUniques(wa, tempTableName);
                            }
                            if ((int)TableSource.Formater.Options.ScriptCompatibility == (int)ScriptCompatibility.SQLAzure)
                            {
                                ScriptRenamePrimaryKey(wa, tempTableName);
                            }
                            // @newname is the bare temporary name. sp_rename keeps the schema, so
                            // the table ends up at tempTableQualifiedName, where the restore and
                            // final drop look for it.
                            wa.Write("EXEC sp_rename @objname = N{0}, @newname = N{1}, @objtype = 'OBJECT'{2}", SqlHelper.SqlQuoted(tableQualifiedName), SqlHelper.SqlQuoted(tempTableName), Environment.NewLine + "GO" + Environment.NewLine + Environment.NewLine);
                        }
                        else
                        {
                            // For an external destination the table is simply dropped if present.
                            // The summary's SubOrder is negated after UpdateSubOrder, so 3 becomes
                            // -3.
                            string s = string.Format(CultureInfo.InvariantCulture, GuiStrings.SummaryDropTable, tableQualifiedName);
                            Comments.Summary sDrop = new Comments.Summary(s, GuiStrings.SummaryDrop, SqlObjectSource);
                            sDrop.UpdateSubOrder();
                            sDrop.SubOrder = -1 * sDrop.SubOrder;
                            CurrentProject.Summaries.Add(sDrop);
                            wa.Write(CommentsHelper.GetComment(CurrentProject.Options, s));
                            wa.Write("IF OBJECT_ID('{0}') IS NOT NULL DROP TABLE {0}{1}", tableQualifiedName, Environment.NewLine + "GO" + Environment.NewLine + Environment.NewLine);
                        }
                    }

                    //Script table creation
                    //Collection of column sets will be rebuild from sqlObjectSource
                    string ignore = "";

                    //Setting flags
                    bool ignoreExProp = SqlObjectSource.Formater.Options.IgnoreExtendedProperties;
                    // Each source option is saved and forced so that ScriptCreate emits little
                    // more than the table and its columns. Defaults, FKs, checks, extended
                    // properties and the rest are scripted separately afterwards and must not
                    // appear twice.
                    SqlObjectSource.Formater.Options.IgnoreExtendedProperties = true;
                    bool ignoredefaults = SqlObjectSource.Formater.Options.IgnoreDefaults;
                    SqlObjectSource.Formater.Options.IgnoreDefaults = true;
                    bool ignorepks = SqlObjectSource.Formater.Options.IgnorePrimaryKeys;
                    // The primary key is scripted separately by ScriptCreateAdditional under the
                    // same conditions, so it is left out of the create script then.
                    if (!destIsMemoryOptim && !sourceIsRemoteDataArchive &&
                        (int)SqlObjectSource.Formater.Options.ScriptCompatibility < (int)ScriptCompatibility.SQLServer2014 &&
                        (int)SqlObjectSource.Formater.Options.ScriptCompatibility != (int)ScriptCompatibility.SQLAzureV12)
                    {
                        SqlObjectSource.Formater.Options.IgnorePrimaryKeys = true;
                    }
                    bool ignoreUniques = SqlObjectSource.Formater.Options.IgnoreUniques;
                    // Uniques are left out of the create script only below SQL Server 2005.
                    // ScriptCreateAdditional creates them separately under exactly that condition,
                    // and from 2005 on they stay inline.
                    if ((int)SqlObjectSource.Formater.Options.ScriptCompatibility < (int)ScriptCompatibility.SQLServer2005)
                    {
                        SqlObjectSource.Formater.Options.IgnoreUniques = true;
                    }
                    bool ignorechecks = SqlObjectSource.Formater.Options.IgnoreChecks;
                    SqlObjectSource.Formater.Options.IgnoreChecks = true;
                    bool ignoreindexes = SqlObjectSource.Formater.Options.IgnoreIndexes;
                    SqlObjectSource.Formater.Options.IgnoreIndexes = true;
                    bool ignorebruls = SqlObjectSource.Formater.Options.IgnoreBoundRules;
                    SqlObjectSource.Formater.Options.IgnoreBoundRules = true;
                    bool ignorebdefaults = SqlObjectSource.Formater.Options.IgnoreBoundDefaults;
                    SqlObjectSource.Formater.Options.IgnoreBoundDefaults = true;
                    bool ignorestats = SqlObjectSource.Formater.Options.IgnoreStatistics;
                    SqlObjectSource.Formater.Options.IgnoreStatistics = true;
                    bool ignorefti = SqlObjectSource.Formater.Options.IgnoreFullTextIndexes;
                    SqlObjectSource.Formater.Options.IgnoreFullTextIndexes = true;
                    bool ignorePermissions = SqlObjectSource.Formater.Options.IgnorePermissions;
                    SqlObjectSource.Formater.Options.IgnorePermissions = true;

                    //script memory optimized/also other hidden temporal columns have problem during create script for temporal tables
                    int tempType = 0;
                    // The temporal type is set to NonTemporal so the create script has no period
                    // or versioning clauses. The original value is saved in tempType and put back
                    // right after ScriptCreate, and versioning is added later with ALTER TABLE.
                    Sql2016Table temporalTable = TableSource as Sql2016Table;
                    if (temporalTable != null)
                    {
                        tempType = temporalTable.TemporalType;
                        temporalTable.TemporalType = (byte)TemporalTableType.NonTemporal;
                    }

                    // Maps each generated-always column to its original type, which is cleared for
                    // ScriptCreate. The map is used to restore the types and later to find the
                    // period start and end columns.
                    Dictionary<Sql2016Column, byte> generatedAlwaysTypeColumns = new Dictionary<Sql2016Column, byte>(); 
                    foreach (SqlColumn c in TableSource.Columns)
                    {
                        Sql2016Column generatedAlwaysColumn = c as Sql2016Column;
                        if (generatedAlwaysColumn != null && generatedAlwaysColumn.GeneratedAlwaysType != (byte)GeneratedAlwaysColumnType.None)
                        {
                            generatedAlwaysTypeColumns.Add(generatedAlwaysColumn, generatedAlwaysColumn.GeneratedAlwaysType);
                            generatedAlwaysColumn.GeneratedAlwaysType = (byte)GeneratedAlwaysColumnType.None;
                        }
                    }

                    //Creating
                    TableSource.ScriptCreate(wa, out fkPart, out ignore);

                    //revert settings
                    foreach (Sql2016Column column in generatedAlwaysTypeColumns.Keys)
                    {
                        // Each cleared column gets its saved GeneratedAlwaysType back before
                        // anything else reads the source table.
                        column.GeneratedAlwaysType = generatedAlwaysTypeColumns[column];
                    }


                    if (temporalTable != null)
                    {
                            temporalTable.TemporalType = (byte)tempType;
                        }

                    //Revert settings
                    SqlObjectSource.Formater.Options.IgnoreDefaults = ignoredefaults;
                    // Only IgnoreDefaults is restored before ScriptCreateDefaults, so defaults
                    // left out of the create script are written as separate statements right after
                    // it. The remaining flags are restored next.
                    TableSource.ScriptCreateDefaults(wa);
                    SqlObjectSource.Formater.Options.IgnoreExtendedProperties = ignoreExProp;
                    SqlObjectSource.Formater.Options.IgnorePrimaryKeys = ignorepks;
                    SqlObjectSource.Formater.Options.IgnoreUniques = ignoreUniques;
                    SqlObjectSource.Formater.Options.IgnoreChecks = ignorechecks;
                    SqlObjectSource.Formater.Options.IgnoreIndexes = ignoreindexes;
                    SqlObjectSource.Formater.Options.IgnoreBoundRules = ignorebruls;
                    SqlObjectSource.Formater.Options.IgnoreBoundDefaults = ignorebdefaults;
                    SqlObjectSource.Formater.Options.IgnoreStatistics = ignorestats;
                    SqlObjectSource.Formater.Options.IgnoreFullTextIndexes = ignorefti;
                    SqlObjectSource.Formater.Options.IgnorePermissions = ignorePermissions;

                    ///Do not split this if just to avoid we script cheks after create script
                    if (!destIsMemoryOptim && !sourceIsRemoteDataArchive)
                    {
                        // FKs and checks are queued into createFK only for tables that are not
                        // memory-optimized and not remote-data-archive.
                        CreateForeignKeys(createFK);
                        //Create CHECK constraints
                        CreateChecks(createFK);
                    }

                    CreateExProperties(createFK);

                    //Setting flags
                    ignoreExProp = SqlObjectSource.Formater.Options.IgnoreExtendedProperties;
                    // Extended properties were already queued by CreateExProperties, so they are
                    // suppressed again while ScriptCreateAdditional runs.
                    SqlObjectSource.Formater.Options.IgnoreExtendedProperties = true;

                    //create remain stuff
                    ScriptCreateAdditional(TableSource, this, wa,
                        destIsMemoryOptim || sourceIsRemoteDataArchive);

                    //revert	
                    SqlObjectSource.Formater.Options.IgnoreExtendedProperties = ignoreExProp;

                    //Restoring preserved data
                    string columnsQualifiedRename1 = "";
                    // Both lists are filled by the SyncColumnSets call below. Its return value is
                    // the number of matched columns, and 0 leads to the warning branch instead of
                    // a copy.
                    string columnsQualifiedModified1 = "";

                    if (lRealFk)
                    {
                        //Brackets method removed - general recreate improvement
                        if (SyncColumnSets(true, out columnsQualifiedRename1, out columnsQualifiedModified1, true, !containsData) > 0)
                        {
                            // Constraints are switched off for the copy and switched back on with
                            // CHECK CONSTRAINT ALL after the data and UpdateTableData output are
                            // written.
                            if (!destIsMemoryOptim && !sourceIsRemoteDataArchive)
                            {
                                wa.Write(CommentsHelper.GetComment(CurrentProject.Options, "Disable constraints"));
                            TableSource.ScriptCheckBeforeDrop(wa);
                            wa.Write("ALTER TABLE {0} NOCHECK CONSTRAINT ALL{1}", TableSource.QualifiedName, Environment.NewLine + "GO" + Environment.NewLine + Environment.NewLine);
                        }

                            // The summary's TopOrder is forced non-negative, so -5 becomes 5.
                            string s = string.Format(CultureInfo.InvariantCulture, GuiStrings.SummaryCopyDataFromIntoTable, tempTableName, tableQualifiedName);
                            Comments.Summary sumCopyData = new Comments.Summary(s, GuiStrings.SummaryCopyDataFrom, SqlObjectSource);
                            sumCopyData.UpdateSubOrder();
                            CurrentProject.Summaries.Add(sumCopyData, 1);

                            if (sumCopyData != null)
                            {
                                sumCopyData.TopOrder = sumCopyData.TopOrder < 0 ? sumCopyData.TopOrder * -1 : sumCopyData.TopOrder;
                            }

                            wa.Write(CommentsHelper.GetComment(CurrentProject.Options, s));
                            StringBuilder sb = new StringBuilder();

                            // With identity insert the copy becomes a BEGIN…END block, so the IF
                            // OBJECT_ID guard written below covers IDENTITY_INSERT ON, the copy
                            // and OFF together.
                            bool needGeneratedAlwaysIdentityInsert = NeedIdentityInsert;
                            if (needGeneratedAlwaysIdentityInsert)
                            {
                                sb.AppendFormat("BEGIN{0}", Environment.NewLine);
                                sb.AppendFormat("SET IDENTITY_INSERT {0} ON{1}", TableSource.QualifiedName, Environment.NewLine + Environment.NewLine);
                            }

                            sb.AppendFormat("INSERT INTO {0} ({1}){2}", TableSource.QualifiedName, columnsQualifiedRename1, Environment.NewLine);

                            sb.AppendFormat("   SELECT {0} FROM {1}{2}", columnsQualifiedModified1, tempTableQualifiedName, Environment.NewLine);

                            if (needGeneratedAlwaysIdentityInsert)
                            {
                                // After the insert, an error or the absence of an open transaction
                                // rolls back any transaction. SET NOEXEC ON then stops the rest of
                                // the script from executing.
                                sb.AppendLine($"IF @@ERROR<>0 OR @@TRANCOUNT=0 BEGIN IF @@TRANCOUNT>0 ROLLBACK SET NOEXEC ON END{Environment.NewLine}");
                                sb.AppendFormat("SET IDENTITY_INSERT {0} OFF{1}", TableSource.QualifiedName, Environment.NewLine);
                                sb.AppendFormat("END{0}", Environment.NewLine);
                            }

                            wa.Write(CommentsHelper.GetComment(CurrentProject.Options, "Restore data"));
                            // The restore runs only if the temporary table exists and
                            // TableSource.ExistsStatement holds. Without identity insert, the IF
                            // covers the single INSERT…SELECT.
                            wa.Write("IF OBJECT_ID('{0}') IS NOT NULL AND {2}{1}", tempTableQualifiedName, Environment.NewLine, TableSource.ExistsStatement);
                            wa.Write("{0}{1}", sb.ToString(), TableSource.Formater.Delimiter);

                            // UpdateTableData output is appended right after the restored rows,
                            // before constraints are enabled again.
                            wa.Write(CurrentProject.UpdateTableData(TableSource, true));

                            if (!destIsMemoryOptim && !sourceIsRemoteDataArchive)
                            {
                                wa.Write(CommentsHelper.GetComment(CurrentProject.Options, "Enable backward constraints"));
                            TableSource.ScriptCheckBeforeDrop(wa);
                            wa.Write("ALTER TABLE {0} CHECK CONSTRAINT ALL{1}", TableSource.QualifiedName, Environment.NewLine + "GO" + Environment.NewLine + Environment.NewLine);
                        }
                    }
                    else
                    {
                            // No matched columns means nothing can be copied back. A PRINT is
                            // scripted and a TableHaveNoMatchedColumns warning is recorded
                            // instead.
                            wa.Write(CommentsHelper.GetPrint(CurrentProject.Options, string.Format(GuiStrings.TableDoesnotHaveMatchedColumns, TableSource.QualifiedName)) + "GO\r\n");
                            CurrentProject.Warnings.Add(WarningType.TableHaveNoMatchedColumns, TableSource.QualifiedName, SqlObjectSource);
                    }
                    }

                    // Versioning is re-enabled only after the data is restored. The start and end
                    // columns come from the saved generated-always types, AsRowStart and AsRowEnd.
                    if (temporalTable != null && temporalTable.IsSystemVersioned)
                    {
                        string startTimeColumn = null;
                        string endTimeColumn = null;

                        foreach (Sql2016Column col in generatedAlwaysTypeColumns.Keys)
                        {
                            if (generatedAlwaysTypeColumns[col] == (byte)GeneratedAlwaysColumnType.AsRowStart)
                            {
                                startTimeColumn = col.Name;
                            }
                            else if (generatedAlwaysTypeColumns[col] == (byte)GeneratedAlwaysColumnType.AsRowEnd)
                            {
                                endTimeColumn = col.Name;
                            }
                        }

                        // If either column is missing, no PERIOD is added. Otherwise the result
                        // looks like ALTER TABLE [dbo].[T] ADD PERIOD FOR SYSTEM_TIME(ValidFrom,
                        // ValidTo), with the column names unquoted.
                        if (!string.IsNullOrEmpty(startTimeColumn) && !string.IsNullOrEmpty(endTimeColumn))
                        {
                            wa.Write($"ALTER TABLE {temporalTable.QualifiedName} ADD PERIOD FOR SYSTEM_TIME({startTimeColumn}, {endTimeColumn})");
                            wa.Write(temporalTable.Formater.Delimiter);
                        }

                        // NOTE: I hope the history table is already created because there can be FK constraints
                        // involved ... :-/
                        if (temporalTable.HistoryTable == null)
                        {
                            // Without a known history table, versioning is turned on without
                            // HISTORY_TABLE, so SQL Server chooses the history table itself.
                            wa.Write($"ALTER TABLE {temporalTable.QualifiedName} SET (SYSTEM_VERSIONING = ON)");
                            wa.Write(temporalTable.Formater.Delimiter);
                        }
                        else
                        {
                            // Since we only want the history table name, set the ManageOwners option to false
                            // - this removes the [dbo]. from the INLINE option
                            bool ownersOption = temporalTable.HistoryTable.Formater.Options.ManageOwners;
                            // ManageOwners is false only while QualifiedName is read and is
                            // restored on the next statement, so other scripting of the history
                            // table is unaffected.
                            temporalTable.HistoryTable.Formater.Options.ManageOwners = false;

                            string historyTable = $" (HISTORY_TABLE={temporalTable.HistoryTable.QualifiedName})";
                            temporalTable.HistoryTable.Formater.Options.ManageOwners = ownersOption;

                            wa.Write($"ALTER TABLE {temporalTable.QualifiedName} SET (SYSTEM_VERSIONING = ON{historyTable})");
                            wa.Write(temporalTable.Formater.Delimiter);
                        }
                    }

                    // Only a non-external destination has a temporary table to remove. The DROP is
                    // guarded by OBJECT_ID, and its summary's TopOrder is forced non-negative like
                    // the copy summary.
                    if (lRealFk)
                    {
                        //Drop temporary created during recreating
                        string s = string.Format(CultureInfo.InvariantCulture, GuiStrings.SummaryDropTemporaryTable, tempTableName);
                        Comments.Summary sumDropTemporary = new Comments.Summary(s, GuiStrings.SummaryDropTemporary, SqlObjectSource);
                        sumDropTemporary.UpdateSubOrder();
                        CurrentProject.Summaries.Add(sumDropTemporary, 1);

                        if (sumDropTemporary != null)
                        {
                            sumDropTemporary.TopOrder = sumDropTemporary.TopOrder < 0 ? sumDropTemporary.TopOrder * -1 : sumDropTemporary.TopOrder;
                        }

                        wa.Write(CommentsHelper.GetComment(CurrentProject.Options, s));
                        wa.Write("IF OBJECT_ID('{0}') IS NOT NULL DROP TABLE {0}{1}", tempTableQualifiedName, Environment.NewLine + "GO" + Environment.NewLine + Environment.NewLine);
                    }

                    // References are queued last, after the new table, its data and the temporary
                    // table's removal.
                    CreateReferences(createFK);
                    wb.Flush();
                }
                // The writer is flushed, so the memory stream holds all text. It is rewound to
                // read from the start.
                wb.Flush();
                mb.Seek(0, SeekOrigin.Begin);
                ScriptFormatProvider.MemoryStreamToString(mb, out before);
                // Each stream is read into its string before its writer is closed, because closing
                // the StreamWriter also closes the underlying MemoryStream. The later using
                // disposals do nothing further.
                wb.Close();
                wa.Flush();
                ma.Seek(0, SeekOrigin.Begin);
                ScriptFormatProvider.MemoryStreamToString(ma, out after);
                wa.Close();
            }
        }

        /// <summary>
        /// When the flag is true, only bound rules, bound defaults and permissions are scripted.
        /// The primary key, change tracking, uniques, indexes, statistics and full-text indexes are
        /// skipped.
        /// </summary>
        private static void ScriptCreateAdditional(SqlTable t, CatalogTable tCatalog, StreamWriter script, bool destIsMemoryOptimNorSourceRemoteDataArchiveEnabled)
        {
            //Primary key
            //At the moment primary key did not support table hints in create script
            if (!destIsMemoryOptimNorSourceRemoteDataArchiveEnabled)
            {
            // From SQL Server 2014 on, and for SQLAzureV12, the primary key was left inside the
            // create script, so it is not added here.
            if ((int)t.Formater.Options.ScriptCompatibility < (int)ScriptCompatibility.SQLServer2014 && (int)t.Formater.Options.ScriptCompatibility != (int)ScriptCompatibility.SQLAzureV12)
            {
                t.ScriptCreatePrimaryKey(script);
            }
            //Enable change tracking must begin first, then enable for table (http://msdn.microsoft.com/en-us/library/cc707787)
            Sql2008Table sourceTable = tCatalog.TableSource as Sql2008Table;
            Sql2008Table destTable = tCatalog.TableDestination as Sql2008Table;
            // Change tracking is enabled only when both sides are Sql2008Table, compatibility is
            // 2008R2 or later, the source has it enabled and the option is not ignored.
            if (sourceTable != null && destTable != null &&
                (int)sourceTable.Formater.Options.ScriptCompatibility >= (int)ScriptCompatibility.SQLServer2008R2 &&
                sourceTable.ChangeTrackingEnabled &&
                    !sourceTable.Formater.Options.IgnoreChangeTracking)
            {
                tCatalog.EnableChangeTracking(script, sourceTable, destTable);
            }
            // Below SQL Server 2005 uniques were left out of the create script and are added here
            // instead.
            if ((int)t.Formater.Options.ScriptCompatibility < (int)ScriptCompatibility.SQLServer2005)
            {
                t.ScriptCreateUniques(script);
            }
            t.ScriptCreateIndexes(script);
            t.ScriptCreateStatistics(script);
            t.ScriptCreateFulltextIndexes(script);
            }
            // These three are written for every table, including memory-optimized and
            // remote-data-archive ones.
            t.ScriptCreateBoundRules(script);
            t.ScriptCreateBoundDefaults(script);
            t.ScriptCreatePermissions(script);
        }

        private void GenerateTemporaryTableCreationScript(TextWriter scriptBefore, string tempTableQualifiedName, SqlObject SqlObjectDestination)
        {
            // A destination that is not a SqlTable gets no temporary table script.
            SqlTable t = SqlObjectDestination as SqlTable;
            if (t != null)
            {
                // Five options are saved and then set so the temporary table uses base types,
                // unnamed constraints and no XML schema collections, without forced sub-object
                // names. IgnoreOptions is false so table options are still scripted. All five are
                // restored at the end.
                bool ignoreUserTypesOption = t.Formater.Options.IgnoreUserDefinedDataTypes;
                bool ignoreConstraintNamesOption = t.Formater.Options.IgnoreConstraintNames;
                bool ignoreOptionOption = t.Formater.Options.IgnoreOptions;
                bool ignoreXmlSchemaCollectionOption = t.Formater.Options.IgnoreXmlSchemaCollection;
                bool enforceSyncingNamesOption = t.Formater.Options.EnforceSyncingSubobjectsNames;
                t.Formater.Options.IgnoreUserDefinedDataTypes = true;
                t.Formater.Options.IgnoreConstraintNames = true;
                t.Formater.Options.IgnoreOptions = false;
                t.Formater.Options.IgnoreXmlSchemaCollection = true;
                t.Formater.Options.EnforceSyncingSubobjectsNames = false;

                List<SqlColumn> ignoredColumns = new List<SqlColumn>();
                // Computed columns are excluded because they cannot receive inserted values.
                // Matched columns not present on both sides are also excluded. A column with no
                // match entry is kept unless it is computed.
                foreach (SqlColumn col in t.Columns)
                {
                    MatchedColumns matchedCol = GetMatchedColumnBySqlSubObject(col, false);
                    if (col.IsComputed || (matchedCol != null && !matchedCol.InBoth))
                    {
                        ignoredColumns.Add(col);
                    }
                }

                // Columns are collected first and removed afterwards, so t.Columns is not changed
                // while it is being enumerated.
                foreach (SqlColumn col in ignoredColumns)
                {
                    t.RemoveColumn(col);
                }

                // The body is scripted under the temporary name while the excluded columns are
                // detached from the table.
                scriptBefore.Write(t.ScriptTableBody(tempTableQualifiedName));

                foreach (SqlColumn col in ignoredColumns)
                {
                    // The excluded columns are added back so the destination table object has its
                    // full column set again for later scripting.
                    t.AddColumn(col);
                }

                t.Formater.Options.IgnoreUserDefinedDataTypes = ignoreUserTypesOption;
                t.Formater.Options.IgnoreXmlSchemaCollection = ignoreXmlSchemaCollectionOption;
                t.Formater.Options.IgnoreConstraintNames = ignoreConstraintNamesOption;
                t.Formater.Options.IgnoreOptions = ignoreOptionOption;
                t.Formater.Options.EnforceSyncingSubobjectsNames = enforceSyncingNamesOption;
            }
        }
    }
}
