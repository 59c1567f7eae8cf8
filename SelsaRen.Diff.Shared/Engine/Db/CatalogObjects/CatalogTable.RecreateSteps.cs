/*
 * Decides which dependent sub-objects of a compared table must be dropped and recreated, and
 * generates the SQL that rebuilds the table. The Check* predicates take one sub-object (an
 * extended property, index, constraint, foreign key, reference, bound default or rule). Each
 * reports whether a changed, non-renamed column or a dropped primary key forces that object to be
 * rebuilt, using HasChangedNotRenamedColumn, IsColumnForChange and the MatchedColumns,
 * MatchedIndexes, MatchedChecks and MatchedDefaults maps. FullRecreateTable writes the full
 * copy-out, drop, create, copy-back and clean-up sequence into separate before and after scripts
 * plus a foreign-key part, while FullRecreateFileTable takes a plain drop-and-create path for file
 * tables. The Drop* and Create* helpers queue per-object actions into a ScriptActionsList, and the
 * ScriptRename* helpers emit sp_rename statements that append a temp-table suffix to index names.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using SelsaRen.Common.Dependency;
using SelsaRen.Common.Dependency.ServerParser;
using SelsaRen.Common.Logging;
using SelsaRen.Diff.Shared.Engine.Comments;
using SelsaRen.Diff.Shared.Engine.Helper;
using SelsaRen.Diff.Shared.Properties;
using SelsaRen.Common.Scripting;



namespace SelsaRen.Diff.Shared.Engine.Db.CatalogObjects
{
    public sealed partial class CatalogTable : CatalogObject
    {
        #region auxiliary methods


        /// <summary>
        /// Returns true when an extended property sits on a sub-object that will be rebuilt, so the
        /// property must be rebuilt with it. Level2Type picks the kind of target. For a column, the
        /// matched column must exist in the destination, carry the property's name, and have both
        /// Drop and Create bits in TypeOfChanging. For an index, check or default, the matched
        /// source object must carry the name and be source-only or different. Names compare
        /// case-insensitively.
        /// </summary>
        internal bool CheckExtendedProperty(SqlSubObject obj)
        {

            SqlExProperty exProperty = obj as SqlExProperty;
            // Properties attached at table level have no level-2 type or name and fall straight
            // through to false, as does any level-2 type other than column, index or constraint.
            if (exProperty.Level2Type != null && exProperty.Level2Name != null)
            {
                if (string.Equals(exProperty.Level2Type.ToString(), "column", StringComparison.OrdinalIgnoreCase))
                {
                    foreach (MatchedColumns mc in MatchedColumns.Values)
                    {
                        // Both bits must be set; a column flagged only for Drop or only for Create
                        // does not count.
                        if (mc.InDestination)
                            if (string.Equals(exProperty.Level2Name.ToString(), mc.ColumnDestination.Name, StringComparison.OrdinalIgnoreCase))
                                if (SqlHelper.CheckBit(mc.TypeOfChanging, TypeOfChange.Drop) && SqlHelper.CheckBit(mc.TypeOfChanging, TypeOfChange.Create))
                                    return true;
                    }
                }
                else if (string.Equals(exProperty.Level2Type.ToString(), "index", StringComparison.OrdinalIgnoreCase))
                {
                    foreach (MatchedTablesSubobjects mi in MatchedIndexes.Values)
                    {
                        if (mi.InSource)
                            if (mi.SubObjSource != null)
                                if (string.Equals(exProperty.Level2Name.ToString(), mi.SubObjSource.Name, StringComparison.OrdinalIgnoreCase))
                                    if (mi.InSourceOnly || mi.Different)
                                        return true;
                    }
                }
                else if (string.Equals(exProperty.Level2Type.ToString(), "constraint", StringComparison.OrdinalIgnoreCase))
                {
                    // A "constraint" level-2 type may name either a check or a default, so both
                    // maps are searched, checks first.
                    foreach (MatchedTablesSubobjects mc in MatchedChecks.Values)
                    {
                        if (mc.InSource)
                            if (mc.SubObjSource != null)
                                if (string.Equals(exProperty.Level2Name.ToString(), mc.SubObjSource.Name, StringComparison.OrdinalIgnoreCase))
                                    if (mc.InSourceOnly || mc.Different)
                                        return true;
                    }
                    foreach (MatchedTablesSubobjects md in MatchedDefaults.Values)
                    {
                        if (md.InSource)
                            if (md.SubObjSource != null)
                                if (string.Equals(exProperty.Level2Name.ToString(), md.SubObjSource.Name, StringComparison.OrdinalIgnoreCase))
                                    if (md.InSourceOnly || md.Different)
                                        return true;
                    }
                }
            }
            return false;
        }


        /// <summary>
        /// Returns true when an index or key must be rebuilt. This happens when its key columns
        /// contain a changed, non-renamed column, or, for SQL Server 2005-style objects, when its
        /// included columns do. It also happens when it is an XML index or a SQL Server 2008
        /// spatial index and IsPrimaryKeyDropped reports the primary key dropped between source and
        /// destination. The type tests are independent and run in turn until one succeeds.
        /// </summary>
        internal bool CheckIndexedConstraint(SqlSubObject obj)
        {
            SqlIndexedConstraint indexedObjectBackend = obj as SqlIndexedConstraint;
            if (indexedObjectBackend != null)
                if (HasChangedNotRenamedColumn(indexedObjectBackend.Columns))
                    return true;
            ISql2005IndexedConstraint indexedconstraint2005 = obj as ISql2005IndexedConstraint;
            if (indexedconstraint2005 != null)
                if (HasChangedNotRenamedColumn(indexedconstraint2005.IncludedColumns))
                    return true;
            // SQL Server requires a clustered primary key for XML and spatial indexes, so these
            // are rebuilt whenever the key is reported dropped, regardless of their own columns.
            Sql2005XmlIndex sql2005XmlIndex = obj as Sql2005XmlIndex;
            if (sql2005XmlIndex != null)
                if (IsPrimaryKeyDropped(TableSource, TableDestination))
                    return true;
            Sql2008Index sql2008Index = obj as Sql2008Index;
            if (sql2008Index != null)
                if (sql2008Index.IsSpatialIndex)
                    if (IsPrimaryKeyDropped(TableSource, TableDestination))
                        return true;
            return false;
        }

        /// <summary>
        /// Returns true when a check-like constraint touches a column slated for change. When
        /// ColumnName is empty the constraint is table-level, so its Body is parsed and every
        /// parent-table column it names is tested with IsColumnForChange; otherwise only the named
        /// column is tested.
        /// </summary>
        internal bool CheckColumnConstraint(SqlSubObject obj)
        {
            SqlColumnConstraint constraint = obj as SqlColumnConstraint;
            if (constraint != null)
                if (string.IsNullOrEmpty(constraint.ColumnName))
                {
                    // Any failure while parsing or scanning the body is logged and swallowed,
                    // leaving the result false, so an unparsable constraint is not forced into a
                    // rebuild.
                    try  // index constraints partially manages with method HasChangedNotRenamedColumn
                    {
                        SqlTable table = constraint.Parent as SqlTable;
                        // The column list comes from the parent SqlTable; a constraint whose
                        // parent is not a table is never scanned and returns false.
                        if (table != null)
                        {
                            ExpressionNode node = ScriptTools.GetExpressionTree(constraint.Body);
                            Dictionary<string, SqlColumn> colsFound = new Dictionary<string, SqlColumn>();
                            FindAllColumnsInTree(node, table.Columns, colsFound);
                            foreach (string colName in colsFound.Keys) // use dictionary to prevent iterate more than one time for the same column
                                if (IsColumnForChange(colName))
                                    return true;
                        }
                    }
                    catch (Exception ex)
                    {
                        Logger.Exception(ex);
                    }

                }
                else if (IsColumnForChange(constraint.ColumnName))
                    return true;

            return false;
        }

        /// <summary>
        /// Walks the expression tree depth-first and records in dic each column of col that an
        /// identifier node names, keyed by the column's name. Matching is ordinal and
        /// case-sensitive, and existing keys are skipped, so identifiers a, a and b leave two
        /// entries, a and b. Identifiers naming no column of col are ignored, and a null node ends
        /// its branch.
        /// </summary>
        private static void FindAllColumnsInTree(ExpressionNode node, ColumnsCollection col, Dictionary<string, SqlColumn> dic)
        {
            if (node != null)
            {
                IdentifierNode idn = node as IdentifierNode;
                if (idn != null && !string.IsNullOrEmpty(idn.ColumnName))
                {
                    foreach (SqlColumn bcol in col)
                    {
                        if (string.Compare(bcol.Name, idn.ColumnName, StringComparison.Ordinal) == 0 &&
                            !dic.ContainsKey(bcol.Name))
                        {
                            dic.Add(bcol.Name, bcol);
                        }
                    }
                }
                foreach (ExpressionNode n in node.Childs)
                {
                    FindAllColumnsInTree(n, col, dic);
                }
            }
        }
        /// <summary>
        /// Returns true for a default constraint whose column is slated for change, unless
        /// IsReserved is set, in which case it is never reported.
        /// </summary>
        internal bool CheckDefaultConstraint(SqlSubObject obj)
        {
            SqlDefaultConstraint constraint = obj as SqlDefaultConstraint;
            if (constraint != null)
                if ((IsColumnForChange(constraint.ColumnName)) && (!constraint.IsReserved))
                    return true;
            return false;
        }

        /// <summary>
        /// Returns true for a foreign key or a reference when any column on either side, the
        /// referencing FKColumns or the referenced RefColumns, is changed and not renamed.
        /// </summary>
        internal bool CheckReference(SqlSubObject obj)
        {
            SqlForeignKey fkBackend = obj as SqlForeignKey;
            if (fkBackend != null)
                if ((HasChangedNotRenamedColumn(fkBackend.FKColumns)) || (HasChangedNotRenamedColumn(fkBackend.RefColumns)))
                    return true;
            SqlReference refBackend = obj as SqlReference;
            if (refBackend != null)
                if ((HasChangedNotRenamedColumn(refBackend.FKColumns)) || (HasChangedNotRenamedColumn(refBackend.RefColumns)))
                    return true;
            return false;
        }

        /// <summary>
        /// Returns true for a bound default or rule whose column is slated for change.
        /// </summary>
        internal bool CheckBoundObject(SqlSubObject obj)
        {
            SqlBoundObject constraint = obj as SqlBoundObject;
            if (constraint != null)
                if (IsColumnForChange(constraint.ColumnName))
                    return true;
            return false;
        }


        #endregion

        #region properties

        /// <summary>
        /// True when any column present in both source and destination is an identity column in the
        /// source. FullRecreateTable uses it to wrap the data copy in SET IDENTITY_INSERT so copied
        /// identity values are kept. An empty column map gives false.
        /// </summary>
        bool NeedIdentityInsert
        {
            get
            {
                foreach (MatchedColumns mc in this.MatchedColumns.Values)
                {
                    if ((mc.InBoth) && (mc.ColumnSource.IsIdentity))
                        return true;
                }
                return false;
            }
        }
        /// <summary>
        /// Same test as NeedIdentityInsert, but against the destination column's identity flag.
        /// </summary>
        bool NeedIdentityInsertForDestination
        {
            get
            {
                foreach (MatchedColumns mc in this.MatchedColumns.Values)
                {
                    if ((mc.InBoth) && (mc.ColumnDestination.IsIdentity))
                        return true;
                }
                return false;
            }
        }
        #endregion

        /// <summary>
        /// Rebuilds the destination table as the source defines it while keeping its rows. Without
        /// useRename, the rows are copied with SELECT INTO to a temp table named temp plus the
        /// destination Id in the owner's schema, and the table is dropped. With useRename, the
        /// table is instead renamed to that temp name after its dependent objects are dropped. The
        /// new table is then created, matched columns are copied back with constraints disabled,
        /// and the temp table is dropped.
        /// </summary>
        private void FullRecreateTable(out string before, out string after, out string fkPart, bool useRename)
        {
            fkPart = "";
            before = "";
            after = "";
            MemoryStream s = new MemoryStream();
            StreamWriter beforeScript = new StreamWriter(s);

            MemoryStream s2 = new MemoryStream();
            StreamWriter afterScript = new StreamWriter(s2);

            UpdateTriggerObjectsActionForRecreateTable();

            ProduceWarningForFullRecreating();

            // Example: with owner dbo, Id 1234 and name Orders, tempName is temp1234,
            // tempTableName is [dbo].temp1234 and tableName is [dbo].[Orders]; the temp name
            // itself is left unquoted.
            string tempName = string.Format(CultureInfo.InvariantCulture, "temp{0}", TableDestination.Id);
            string tempTableName = string.Format(CultureInfo.InvariantCulture, "{0}.{1}", TableDestination.Formater.SquareQuoted(TableDestination.Owner), tempName);
            string tableName = string.Format(CultureInfo.InvariantCulture, "{0}.{1}", TableDestination.Formater.SquareQuoted(TableDestination.Owner), TableDestination.Formater.SquareQuoted(TableDestination.Name));
            Summary s1 = null;
            // Copy-out path: the summary gets SubOrder -1, and the SELECT INTO is written to the
            // before script ahead of any drop, so the rows sit in the temp table before the
            // original goes away.
            if (!useRename)
            {
                string description = string.Format(CultureInfo.InvariantCulture, GuiStrings.SummaryPreserveDataEx, tableName, tempTableName);
                s1 = new Summary(description, GuiStrings.SummaryPreserveData, TableDestination, null);
                CurrentProject.Summaries.Add(s1, -1);
                s1.SubOrder = -1;
                beforeScript.Write(CommentsHelper.GetComment(CurrentProject.Options, description));

                // SELECT INTO creates the temp table, so a table with that name must not already
                // exist when this statement runs.
                beforeScript.Write("SELECT * INTO {0} FROM {1}{2}", tempTableName, tableName, "\r\nGO\r\n\r\n");
            }

            // References from other tables are dropped in both modes; SQL Server refuses to drop a
            // table that a foreign key still references.
            TableDestination.ScriptDropReferences(beforeScript);

            if (!useRename)
                ScriptDrop(TableDestination, beforeScript);

            TableDestination.DropExProperties(beforeScript);

            // XML indexes exist only from SQL Server 2005 (compatibility level 90) onward, so they
            // are scripted only then; the cast expects the destination to be an Sql2005Table at
            // that level.
            if ((int)CurrentProject.Options.ScriptCompatibility >= 90)
            {
                Sql2005Table t2005destination = TableDestination as Sql2005Table;
                t2005destination.ScriptDropXmlIndexes(beforeScript);
            }

            // The primary key is dropped last, after the XML indexes, foreign keys, indexes and
            // uniques that may depend on it.
            TableDestination.ScriptDropForeignKeys(beforeScript);
            TableDestination.ScriptDropChecks(beforeScript);
            TableDestination.ScriptDropDefaults(beforeScript);
            TableDestination.ScriptDropIndexes(beforeScript);
            TableDestination.ScriptDropBoundDefaults(beforeScript);
            TableDestination.ScriptDropBoundRules(beforeScript);
            TableDestination.ScriptDropStatistics(beforeScript);
            TableDestination.ScriptDropUniques(beforeScript);
            TableDestination.ScriptDropPrimaryKey(beforeScript);

            // Rename path: the old table, still holding its rows, is renamed to tempName in the
            // after script, so afterwards it is reachable as tempTableName; sp_rename takes only
            // the new bare name.
            if (useRename)
            {
                string description = string.Format(CultureInfo.InvariantCulture, GuiStrings.SummaryPreserveDataEx, tableName, tempName);
                s1 = new Summary(description, GuiStrings.SummaryPreserveData, TableDestination, null);
                CurrentProject.Summaries.Add(s1, -1);
                s1.SubOrder = -1;

                afterScript.Write(CommentsHelper.GetComment(CurrentProject.Options, description));

                afterScript.Write("EXEC sp_rename @objname = N{0}, @newname = N{1}, @objtype = 'OBJECT'{2}", tableName.SqlQuoted(), tempName.SqlQuoted(), "\r\nGO\r\n\r\n");
            }

            string preTable;
            // ScriptCreate fills fkPart, which this method extends at the end, and returns
            // preTable, which is written right after the create statement.
            TableSource.ScriptCreate(afterScript, out fkPart, out preTable);
            afterScript.Write(preTable);

            string destinationColumnsNames, sourceColumnsNames;

            // SyncColumnSets returns how many columns are matched for copying and fills the two
            // name lists; a data restore is written only when that count is positive.
            if (SyncColumnSets(true, out destinationColumnsNames, out sourceColumnsNames, true, true) > 0)
            {
                afterScript.Write(CommentsHelper.GetComment(CurrentProject.Options, "Disable constraints"));
                // NOCHECK CONSTRAINT ALL suspends check and foreign key constraints on the new
                // table, so copied rows that break a new rule still load. CHECK CONSTRAINT ALL
                // re-enables them afterwards.
                afterScript.Write("ALTER TABLE {0} NOCHECK CONSTRAINT ALL{1}", TableSource.QualifiedName, "\r\nGO\r\n\r\n");

                // The restore is built as one string: an optional IDENTITY_INSERT ON, an INSERT
                // into the new table listing destinationColumnsNames that selects
                // sourceColumnsNames from the temp table, and an optional IDENTITY_INSERT OFF.
                System.Text.StringBuilder test = new System.Text.StringBuilder("\r\n");
                bool need = NeedIdentityInsert;
                if (need)
                {
                    test.AppendFormat("SET IDENTITY_INSERT {0} ON{1}", TableSource.QualifiedName, "\r\n");
                }
                test.AppendFormat("INSERT INTO {0} ({1}){2}", TableSource.QualifiedName, destinationColumnsNames, "\r\n");
                test.AppendFormat("   SELECT {0} FROM {1}{2}", sourceColumnsNames, tempTableName, "\r\n");
                if (need)
                {
                    test.AppendFormat("SET IDENTITY_INSERT {0} OFF{1}", TableSource.QualifiedName, "\r\n");
                }
                afterScript.Write(CommentsHelper.GetComment(CurrentProject.Options, "Restore data"));
                // The guard targets the owner-qualified temp name, so the restore only runs when a
                // preserved copy of the old table exists; without one the INSERT would fail on a
                // missing table.
                afterScript.Write("IF OBJECT_ID('{0}') IS NOT NULL{1}", tempTableName, "\r\n");  //table wasn't recreated, no temp table
                // Passing the batch to sp_executesql keeps the whole restore under the single IF
                // above; the text is quoted as an N literal.
                afterScript.Write("EXEC sp_executesql N{0}{1}", test.ToString().SqlQuoted(), TableSource.Formater.Delimiter);
                afterScript.Write(CommentsHelper.GetComment(CurrentProject.Options, "Enable backward constraints"));
                afterScript.Write("ALTER TABLE {0} CHECK CONSTRAINT ALL{1}", TableSource.QualifiedName, "\r\nGO\r\n\r\n");
            }
            else
            {
                // hack to have 3-step warnings script for select statements - table has no matched columns
                afterScript.Write(
                   CommentsHelper.GetPrint(CurrentProject.Options,
                       string.Format(GuiStrings.TableDoesnotHaveMatchedColumns, TableSource.QualifiedName)) + "GO\r\n");

                // Without matched columns no data is copied: a PRINT notice is written and a
                // TableHaveNoMatchedColumns warning is recorded. The temp table is still dropped
                // below, so its rows are discarded.
                CurrentProject.Warnings.Add(WarningType.TableHaveNoMatchedColumns, TableSource.QualifiedName, TableSource);
            }

            // The drop-temp summary is registered with order 1 and SubOrder 2, and its TopOrder is
            // then forced non-negative, e.g. -3 becomes 3.
            string description2 = string.Format(CultureInfo.InvariantCulture, GuiStrings.SummaryDropTemporaryTable, tempName);
            Summary dropSummary = new Summary(description2, GuiStrings.SummaryDropTemporary, TableSource, null);
            dropSummary.SubOrder = 2;
            CurrentProject.Summaries.Add(dropSummary, 1);
            dropSummary.TopOrder = (dropSummary.TopOrder < 0) ? dropSummary.TopOrder * (-1) : dropSummary.TopOrder;

            afterScript.Write(CommentsHelper.GetComment(CurrentProject.Options, description2));
            // The drop is guarded by OBJECT_ID, so this part also runs cleanly when no temp table
            // exists.
            afterScript.Write("IF OBJECT_ID('{0}') IS NOT NULL DROP TABLE {0}{1}", tempTableName, "\r\nGO\r\n\r\n");


            // The destination's references are scripted into a separate stream and appended to
            // fkPart, so the keys from other tables dropped in the before script are recreated
            // along with the foreign keys.
            MemoryStream ms = new MemoryStream();
            StreamWriter ss = new StreamWriter(ms);
            TableDestination.ScriptCreateReferences(ss);
            // StreamWriter buffers its output, so Flush must come before the Seek and read, or the
            // text would be incomplete; the same holds for the two main writers below.
            ss.Flush();
            ms.Seek(0, SeekOrigin.Begin);
            StreamReader sr = new StreamReader(ms);
            fkPart += sr.ReadToEnd();

            beforeScript.Flush();
            s.Seek(0, SeekOrigin.Begin);
            ScriptFormatProvider.MemoryStreamToString(s, out before);

            // Closing a StreamWriter also closes its MemoryStream, so this happens only after the
            // contents were converted to a string.
            beforeScript.Close();

            afterScript.Flush();
            s2.Seek(0, SeekOrigin.Begin);
            ScriptFormatProvider.MemoryStreamToString(s2, out after);

            afterScript.Close();
        }

        /// <summary>
        /// Queues a Drop action for each check on the destination table; does nothing for a table
        /// missing from the destination.
        /// </summary>
        private void DropAllChecks(ScriptActionsList dropFK)
        {
            if (!this.InDestination)
                return;

            foreach (SqlCheckConstraint check in TableDestination.Checks)
            {
                dropFK.AddScriptAction(this, TableDestination, check, ScriptActionType.Drop, false);
            }
        }

        /// <summary>
        /// Queues a Drop action for every foreign key of the destination table, whatever table it
        /// references.
        /// </summary>
        private void DropAllForeignKeys(ScriptActionsList dropFK)
        {
            if (!this.InDestination)
                return;

            foreach (SqlForeignKey fk in TableDestination.ForeignKeys)
            {
                dropFK.AddScriptAction(this, TableDestination, fk, ScriptActionType.Drop, false);
            }
        }

        /// <summary>
        /// Queues Drop actions only for destination foreign keys whose referenced table maps to
        /// another compared catalog table. That table must be included in the sync script, not
        /// equal, or forced to drop. Self-references and keys to unknown or uncompared tables are
        /// left in place.
        /// </summary>
        private void DropDependentForeignKeys(ScriptActionsList dropFK)
        {
            if (!this.InDestination)
                return;

            foreach (SqlForeignKey fk in TableDestination.ForeignKeys)
            {
                CatalogTable ct = GetObjectBySqlObject(fk.RefTable, false) as CatalogTable;
                if (ct != null)
                    if (ct != this)
                        if (ct.Compared)
                            if (ct.IncludeInSyncScript || !ct.Equal || ct.EnforceDrop)
                                dropFK.AddScriptAction(this, TableDestination, fk, ScriptActionType.Drop, false);
            }
        }

        /// <summary>
        /// Queues a Create action for every foreign key of the source table; does nothing for a
        /// table missing from the source.
        /// </summary>
        private void CreateForeignKeys(ScriptActionsList createFK)
        {
            if (!this.InSource)
                return;

            foreach (SqlForeignKey fk in TableSource.ForeignKeys)
            {
                createFK.AddScriptAction(this, TableSource, fk, ScriptActionType.Create, true);
            }
        }

        /// <summary>
        /// Queues a Create action for each source check not already in createdSqlConstraints.
        /// Checks are compared by reference identity, so a check created elsewhere in the run is
        /// not scripted twice. With n checks and m created constraints this takes n times m
        /// comparisons.
        /// </summary>
        private void CreateChecks(ScriptActionsList createFK)
        {
            if (!this.InSource)
                return;

            foreach (SqlCheckConstraint check in TableSource.Checks)
            {
                bool create = false;
                foreach (var createdCh in createdSqlConstraints)
                {
                    if (ReferenceEquals(check, createdCh))
                    {
                        create = true;
                        break;
                    }
                }

                if (!create)
                    createFK.AddScriptAction(this, TableSource, check, ScriptActionType.Create, true);
            }
        }

        /// <summary>
        /// Queues Drop actions for all extended properties of the destination table.
        /// </summary>
        private void DropExProperties(ScriptActionsList dropFK)
        {
            if (!this.InDestination)
                return;

            foreach (SqlExProperty prop in TableDestination.ExProperties)
            {
                dropFK.AddScriptAction(this, TableDestination, prop, ScriptActionType.Drop, false);
            }
        }

        /// <summary>
        /// Queues Create actions for all extended properties of the source table.
        /// </summary>
        private void CreateExProperties(ScriptActionsList createFK)
        {
            if (!this.InSource)
                return;

            foreach (SqlExProperty prop in TableSource.ExProperties)
            {
                createFK.AddScriptAction(this, TableSource, prop, ScriptActionType.Create, true);
            }
        }

        /// <summary>
        /// Queues a Drop action for each SqlReference listed on the destination table.
        /// </summary>
        private void DropReferences(ScriptActionsList dropFK)
        {
            if (!this.InDestination)
                return;

            foreach (SqlReference fk in TableDestination.References)
            {
                dropFK.AddScriptAction(this, TableDestination, fk, ScriptActionType.Drop, false);
            }
        }

        /// <summary>
        /// For each reference listed on the source table, finds the catalog object of the table
        /// that owns the key. Unless that table exists only in the source and is excluded from the
        /// sync script, any earlier actions for the reference are replaced with one Create action.
        /// The condition reduces to IncludeInSyncScript or not InSourceOnly. A reference whose
        /// owning table has no catalog object is skipped.
        /// </summary>
        private void CreateReferences(ScriptActionsList createFK)
        {
            if (!this.InSource)
                return;

            foreach (SqlReference fk in TableSource.References)
            {
                CatalogObject co = this.GetObjectBySqlObject(fk.FKTable as SqlObject, true);

                if (co != null)
                    if ((co.IncludeInSyncScript) || (!co.IncludeInSyncScript && !co.InSourceOnly))
                    {
                        createFK.RemoveActionsByObject(fk);
                        createFK.AddScriptAction(this, TableSource, fk, ScriptActionType.Create, false);

                        //HACK, check for ex.properties on this ref fk
                        int fkID = fk.Id;
                        // The owning table's copy of the key is found by the same Id in
                        // ForeignKeysById, and each of its extended properties is queued for
                        // creation against that table, so they return with the key.
                        if (fk.FKTable != null)
                        {
                            if (fk.FKTable is SqlTable)
                            {
                                SqlTable fkt = fk.FKTable as SqlTable;
                                if (fkt.ForeignKeysById.Contains(fkID))
                                {
                                    SqlSubObject bsql = fkt.ForeignKeysById[fkID];
                                    SqlForeignKey fk2 = bsql as SqlForeignKey;
                                    if (fk2 != null)
                                    {
                                        if (fk2.ExProperties.Count > 0)
                                        {
                                            foreach (SqlExProperty prop in fk2.ExProperties)
                                            {
                                                createFK.AddScriptAction(this, fkt, prop, ScriptActionType.Create, false);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
            }
        }

        /// <summary>
        /// Writes one sp_rename per unique constraint of the destination table, renaming it to its
        /// name plus an underscore plus tempTableName, e.g. UQ_Code with temp1234 becomes
        /// UQ_Code_temp1234. The objname joins the table's qualified name and the unique's
        /// qualified name with a dot. Entries are collected first and the statements emitted in
        /// reverse of the key order.
        /// </summary>
        private void ScriptRenameUniques(StreamWriter script, string tempTableName)
        {
            System.Collections.ArrayList list = new System.Collections.ArrayList(TableDestination.Uniques.Count);
            foreach (object key in TableDestination.Uniques.AsIDictionary.Keys)
            {
                IScriptableObject bu = TableDestination.Uniques[key] as IScriptableObject;
                if (bu != null)
                {
                    list.Add(bu);
                }
            }
            for (int i = list.Count - 1; i >= 0; i--)
            {
                IScriptableObject bs = list[i] as IScriptableObject;
                if (bs != null)
                {
                    script.Write("EXEC sp_rename @objname = N{0}, @newname = N{1}, @objtype = 'INDEX'{2}",
                        (TableDestination.QualifiedName + "." + (bs as SqlUnique).QualifiedName).SqlQuoted(),
                        ((bs as SqlUnique).Name + "_" + tempTableName).SqlQuoted(), "\r\nGO\r\n\r\n");
                }
            }
        }

        /// <summary>
        /// Same renaming as ScriptRenameUniques, applied to the destination's primary keys, each
        /// read as an Sql2005PrimaryKey.
        /// </summary>
        private void ScriptRenamePrimaryKey(StreamWriter script, string tempTableName)
        {
            System.Collections.ArrayList list = new System.Collections.ArrayList(TableDestination.PrimaryKeys.Count);
            foreach (object key in TableDestination.PrimaryKeys.AsIDictionary.Keys)
            {
                IScriptableObject bu = TableDestination.PrimaryKeys[key] as IScriptableObject;
                if (bu != null)
                {
                    list.Add(bu);
                }
            }
            for (int i = list.Count - 1; i >= 0; i--)
            {
                IScriptableObject bs = list[i] as IScriptableObject;
                if (bs != null)
                {
                    script.Write("EXEC sp_rename @objname = N{0}, @newname = N{1}, @objtype = 'INDEX'{2}",
                        (TableDestination.QualifiedName + "." + (bs as Sql2005PrimaryKey).QualifiedName).SqlQuoted(),
                        ((bs as Sql2005PrimaryKey).Name + "_" + tempTableName).SqlQuoted(), "\r\nGO\r\n\r\n");
                }
            }
        }


        /// <summary>
        /// Applies only when both source and destination are SQL Server 2012 file tables. In that
        /// case the after script gets a plain DROP TABLE of the source's qualified name followed by
        /// the source's create script, with no data copy, and the method returns true. In every
        /// other case, including tables not typed as Sql2012Table, it writes nothing and returns
        /// false.
        /// </summary>
        private bool FullRecreateFileTable(StreamWriter scriptBefore, StreamWriter scriptAfter, ScriptActionsList dropFK, ScriptActionsList createFK)
        {
            // check for filetable and change scripted engine to simple drop/create
            Sql2012Table tableSrc = TableSource as Sql2012Table;
            Sql2012Table tableDst = TableDestination as Sql2012Table;
            if (tableSrc == null || tableDst == null || tableSrc.IsFileTable == false || tableDst.IsFileTable == false)
                return false;

            scriptAfter.Write("DROP TABLE {0}{1}", TableSource.QualifiedName, "\r\nGO\r\n\r\n");
            TableSource.ScriptCreate(scriptAfter);

            return true;
        }
    }
}
