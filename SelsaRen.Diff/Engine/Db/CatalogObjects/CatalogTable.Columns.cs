/*
 * Produces schema change script for one pair of tables. Columns of the two tables are paired in
 * several passes, and the table's sub-objects (uniques, keys, checks, defaults, indexes, rules,
 * statistics, extended properties) are matched per category. The resulting pairs drive drop,
 * alter, create and rename output. Compare clears and rebuilds the column pairing in
 * MatchedColumns, decides whether the table differs, and pairs history tables when either side has
 * one. Sub-object output goes either straight to a StreamWriter or into before/after
 * ScriptActionsList lists, while column changes are split between a script written before and one
 * written after.
 */
namespace SelsaRen.Diff.Engine.Db.CatalogObjects 
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using Common.Scripting;
    using Diff.Engine.Comments;
    using Diff.Engine.Helper;

    public sealed partial class CatalogTable : CatalogObject
    {
        /// <summary>
        /// Writes DROP statements for destination sub-objects in Collection that are forObject's
        /// own bound rule or default. An entry qualifies only if it exists in the destination, is
        /// not yet dropped, compares Equal, and its destination key equals the key of the bound
        /// default or rule found by the column's DefaultId or RuleId. Nothing is written when
        /// OptedFilterVal is true.
        /// </summary>
        private void DropTablesMember(bool OptedFilterVal, SqlColumn forObject, Hashtable Collection, StreamWriter script)
        {
            // If sub-object is filtered out, don't drop it
            if (OptedFilterVal)
                return;

            // Entries are kept sorted by key before writing. Indexes use their negated Id, so
            // among indexes the highest Id comes first: Id 7 gets key -7 and precedes Id 3 at -3.
            var subObjectsForDrop = new SortedList(Collection.Count);
            foreach (MatchedTablesSubobjects matched in Collection.Values)
            {   // For each sub-object in database to drop...
                if (matched.InDestination && !matched.Droped)
                {
                    SqlBoundDefault sbd = null;
                    try
                    {
                        // Any exception from this lookup is swallowed and leaves sbd null, as does
                        // a value that is not a SqlBoundDefault. The rule lookup below behaves the
                        // same way.
                        object tmp = TableDestination.BoundDefaultsById[forObject.DefaultId];
                        sbd = tmp as SqlBoundDefault;
                    }
                    catch { }

                    SqlBoundRule sbr = null;
                    try
                    {
                        object tmp = TableDestination.BoundRulesById[forObject.RuleId];
                        sbr = tmp as SqlBoundRule;
                    }
                    catch { }

                    // Only pairs that compare Equal are dropped here, and only when they are the
                    // column's own bound rule or default.
                    if (matched.Equal)
                    {
                        if ((sbr != null && sbr.Key == matched.SubObjDestination.Key) || 
                            (sbd != null && sbd.Key == matched.SubObjDestination.Key))
                        {
                            var sub = matched.SubObjDestination;
                            var idx = sub as SqlIndex;
                            if (idx != null)
                                subObjectsForDrop.Add(-1 * idx.Id, sub);
                            else
                                subObjectsForDrop.Add(matched.CollectionKey, sub);
                        }
                    }
                }
            }

            // Keys are read in ascending order, so the drop order follows the keys chosen above.
            // Entries that are not SqlSubObject are passed over by the null-conditional call.
            foreach (var key in subObjectsForDrop.Keys)
            {
                var soff = subObjectsForDrop[key] as SqlSubObject;
                soff?.ScriptDrop(script);
            }
        }

        /// <summary>
        /// Source-side counterpart of the drop overload above. It writes CREATE statements for
        /// Equal source sub-objects not yet Created whose key matches the bound default or rule
        /// found in TableSource for forObject, leaving out reserved ones.
        /// </summary>
        private void CreateTablesMember(bool OptedFilterVal, SqlColumn forObject, Hashtable Collection, StreamWriter script)
        {
            // If sub-object is filtered out, don't create it
            if (OptedFilterVal)
                return;

            var subObjectsForScript = new SortedList(Collection.Count);
            foreach (MatchedTablesSubobjects matched in Collection.Values)
            {   // For each sub-object in database to create...
                if (matched.InSource && !matched.Created)
                {
                    SqlBoundDefault sbd = null;
                    try
                    {
                        object tmp = TableSource.BoundDefaultsById[forObject.DefaultId];
                        sbd = tmp as SqlBoundDefault;
                    }
                    catch { }

                    SqlBoundRule sbr = null;
                    try
                    {
                        object tmp = TableSource.BoundRulesById[forObject.RuleId];
                        sbr = tmp as SqlBoundRule;
                    }
                    catch { }

                    SqlSubObject sub = matched.SubObjSource;

                    // This is null when the sub-object does not implement IReserved, and the check
                    // below treats that as not reserved.
                    IReserved reserved = sub as IReserved;

                    if (matched.Equal)
                    {
                        if ((sbr != null && sbr.Key == sub.Key) || 
                            (sbd != null && sbd.Key == sub.Key))
                        {
                            if (reserved == null || !reserved.Reserved)
                            {
                                // Indexes again use negated Ids, so they are created from highest
                                // Id to lowest, the same order the drop overload uses.
                                if (sub is SqlIndex)
                                    subObjectsForScript.Add(-1 * (sub as SqlIndex).Id, sub);
                                else
                                    subObjectsForScript.Add(matched.CollectionKey, sub);

                                // Each index queued here is handed to the warning detector with no
                                // destination counterpart.
                                if (sub is SqlIndex)
                                    WarningDetector.DetectWarningsIndex(sub as SqlIndex, null, this);
                            }
                        }
                    }
                }
            }

            foreach (var key in subObjectsForScript.Keys)
            {
                var soff = subObjectsForScript[key] as SqlSubObject;
                soff?.ScriptCreate(script);
            }
        }

        /// <summary>
        /// Writes CREATE statements straight to script for each source sub-object not yet Created
        /// that is source-only, different, or flagged by additionalDiffCheck. Reserved sub-objects
        /// are left out. A null additionalDiffCheck adds no extra condition.
        /// </summary>
        private void CreateTablesMember(DelegateAdditionalDiffCheck additionalDiffCheck, bool OptedFilterVal, Hashtable Collection, StreamWriter script)
        {
            // If sub-object is filtered out, don't create it
            if (OptedFilterVal)
                return;

            var subObjectsForScript = new SortedList(Collection.Count);

            foreach (MatchedTablesSubobjects matched in Collection.Values)
            {   // For each sub-object in database to create...
                if (matched.InSource && !matched.Created)
                {
                    SqlSubObject sub = matched.SubObjSource;
                    IReserved reserved = sub as IReserved;

                    // Because of short-circuit evaluation, additionalDiffCheck is called only for
                    // pairs that are neither source-only nor different.
                    if (((matched.InSourceOnly || matched.Different || (additionalDiffCheck != null && additionalDiffCheck(sub)))))
                    {
                        if (reserved == null || !reserved.Reserved)
                        {
                            // Unlike the bound-object overload, indexes are keyed by their
                            // positive Id here, so they are created in ascending Id order (3
                            // before 7).
                            if (sub is SqlIndex)
                                subObjectsForScript.Add((sub as SqlIndex).Id, sub);
                            else
                                subObjectsForScript.Add(matched.CollectionKey, sub);

                            if (sub is SqlIndex)
                                WarningDetector.DetectWarningsIndex(sub as SqlIndex, null, this);
                        }
                    }
                }
            }

            foreach (var key in subObjectsForScript.Keys)
            {
                var soff = subObjectsForScript[key] as SqlSubObject;
                soff?.ScriptCreate(script);
            }
        }

        /// <summary>
        /// Queues a DropIfExists action in the before list for each destination sub-object not yet
        /// dropped that is destination-only, different, or flagged by additionalDiffCheck.
        /// </summary>
        private void DropTablesMember(DelegateAdditionalDiffCheck additionalDiffCheck, bool OptedFilterVal, Hashtable Collection, ScriptActionsList before)
        {
            // If sub-object is filtered out, don't drop it
            if (OptedFilterVal)
                return;

            foreach (MatchedTablesSubobjects matched in Collection.Values)
            {   // For each sub-object in database to drop...
                if (matched.InDestination && !matched.Droped)
                {
                    SqlSubObject subObject = matched.SubObjDestination;
                    // A check constraint or foreign key that differs only in enabled state is not
                    // dropped. The create overload below queues a DisableConstraints action for it
                    // instead of a drop and re-create.
                    if (DiffsOnlyInDisabledState(matched))
                        continue;

                    if ((matched.InDestinationOnly || matched.Different || (additionalDiffCheck != null && additionalDiffCheck(subObject))))
                        before.AddScriptAction(this, subObject.Parent as SqlObject, subObject, ScriptActionType.DropIfExists, false);
                }
            }
        }

        /// <summary>
        /// Queues actions in the after list for source sub-objects not yet created that are
        /// source-only, different, or flagged by additionalDiffCheck. If only the enabled state
        /// differs, it queues a DisableConstraints action; otherwise it queues CreateIfNotExists
        /// unless the sub-object is reserved.
        /// </summary>
        private void CreateTablesMember(DelegateAdditionalDiffCheck additionalDiffCheck, bool OptedFilterVal, Hashtable Collection, ScriptActionsList after)
        {
            // If sub-object is filtered out, don't create it
            if (OptedFilterVal)
                return;
            foreach (MatchedTablesSubobjects matched in Collection.Values)
            {   // For each sub-object in database to create...
                if (matched.InSource && !matched.Created)
                {
                    SqlSubObject subObject = matched.SubObjSource;
                    IReserved reserved = subObject as IReserved;

                    if ((matched.InSourceOnly || matched.Different || (additionalDiffCheck != null && additionalDiffCheck(subObject))))
                        if (DiffsOnlyInDisabledState(matched))
                            after.AddScriptAction(this, subObject.Parent as SqlObject, subObject, ScriptActionType.DisableConstraints, true);
                        else if (reserved == null || !reserved.Reserved)
                            after.AddScriptAction(this, subObject.Parent as SqlObject, subObject, ScriptActionType.CreateIfNotExists, true);
                }
            }
        }

        /// <summary>
        /// Returns true when a check constraint or foreign key exists on both sides and its only
        /// difference is the enabled state. It always returns false while the project option
        /// IgnoreEnabledState is set.
        /// </summary>
        private bool DiffsOnlyInDisabledState(MatchedTablesSubobjects objMatched)
        {
            if (CurrentProject.Options.IgnoreEnabledState)
                return false;

            // These are the same class-name texts passed for the foreign key and check constraint
            // categories in MatchMembers.
            if (objMatched.InBoth && objMatched.Different &&
             (objMatched.SubObjSource.ObjectClassName == "Check Constraint" || objMatched.SubObjSource.ObjectClassName == "Foreign Key"))
            {
                // Equal is read twice: first with the formatter's current option, then again with
                // enabled state ignored. The first read says whether the pair differs now; the
                // second says whether it differs in anything besides enabled state.
                var differentWithoutEnabledState = !objMatched.Equal;

                // The formatter option is saved and restored around the second read, so later
                // comparisons do not see the temporary setting.
                var ignoreEnabledStateOption = objMatched.SubObjSource.Formater.Options.IgnoreEnabledState;
                objMatched.SubObjSource.Formater.Options.IgnoreEnabledState = true;
                var differentWithEnabledState = !objMatched.Equal;
                objMatched.SubObjSource.Formater.Options.IgnoreEnabledState = ignoreEnabledStateOption;

                // For example, a foreign key that is enabled on one side and disabled on the other
                // but otherwise identical is unequal on the first read and equal on the second, so
                // this returns true.
                if (differentWithoutEnabledState && !differentWithEnabledState)
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Adds project warnings for a column pair that is about to be altered. Pairs missing
        /// either side produce no warnings.
        /// </summary>
        private void ProduceWarningsForAlteringColumn(MatchedColumns mcl)
        {
            if (mcl.ColumnSource == null || mcl.ColumnDestination == null)
                return;

            // Warns when the source column disallows NULL but the destination allows it, meaning
            // the alter makes an existing column NOT NULL.
            if (!mcl.ColumnSource.IsNullable && mcl.ColumnDestination.IsNullable)
                CurrentProject.Warnings.Add(WarningType.ChangingToNotNull, mcl.ColumnDestination.Name, TableDestination.QualifiedName, TableDestination);

            bool goNext = false;
            // For decimals, any precision change warns and sets goNext. For strings, only a shrink
            // warns: destination length 100 with source length 50 gives a truncation warning,
            // while 50 to 100 gives none.
            if (mcl.ColumnSource.Precision != mcl.ColumnDestination.Precision)
                if (mcl.ColumnSource.ClassOfThisNativeType == ClassOfNativeType.Decimal)
                {
                    CurrentProject.Warnings.Add(WarningType.ChangingPrecision, mcl.ColumnDestination.Name, TableDestination.QualifiedName, TableDestination);
                    goNext = true;
                }
                else if (mcl.ColumnSource.ClassOfThisNativeType == ClassOfNativeType.String)
                    if (mcl.ColumnDestination.Precision > mcl.ColumnSource.Precision)
                        CurrentProject.Warnings.Add(WarningType.ColumnTruncating, mcl.ColumnDestination.Name, TableDestination.QualifiedName, TableDestination);

            // A decimal scale change warns only if the precision check above did not, so a decimal
            // column gets at most one ChangingPrecision warning.
            if (mcl.ColumnSource.Scale != mcl.ColumnDestination.Scale)
                if (mcl.ColumnSource.ClassOfThisNativeType == ClassOfNativeType.Decimal && !goNext)
                {
                    CurrentProject.Warnings.Add(WarningType.ChangingPrecision, mcl.ColumnDestination.Name, TableDestination.QualifiedName, TableDestination);
                    goNext = true;
                }

            // At most one of the two user-type warnings is added, and none when both sides or
            // neither side use a user type.
            if (!mcl.ColumnSource.HasUserType && mcl.ColumnDestination.HasUserType)
                CurrentProject.Warnings.Add(WarningType.AlteringUserTypeToBuiltIn, mcl.ColumnDestination.Name, TableDestination.Name, TableDestination);
            else if (mcl.ColumnSource.HasUserType && !mcl.ColumnDestination.HasUserType)
                CurrentProject.Warnings.Add(WarningType.AlteringBuiltInTypeToUser, mcl.ColumnDestination.Name, TableDestination.Name, TableDestination);
        }

        /// <summary>
        /// Writes this table's column changes into two scripts. scriptBefore gets drops, alters
        /// away from a user type, and rowguid drops. scriptAfter gets renames, the remaining
        /// alters, new columns, rowguid re-creation and new computed columns. Columns are first
        /// sorted into lists by their TypeOfChange bits, and one column can land in several lists.
        /// For example, a renamed and altered column appears in both renameList and one of the
        /// alter lists.
        /// </summary>
        private void ScriptSyncColumns(StreamWriter scriptBefore, StreamWriter scriptAfter)
        {
            var alterList = new List<MatchedColumns>();
            var rowguidDropList = new List<MatchedColumns>();
            var renameList = new List<MatchedColumns>();
            var renameTwiceList = new List<MatchedColumns>();
            var alterListAfter = new List<MatchedColumns>();
            var alterListAfterUserTypeToBuiltIn = new List<MatchedColumns>();
            var createColsList = new SortedList<int, MatchedColumns>();
            var dropColsList = new List<MatchedColumns>();
            var createRowguidList = new List<MatchedColumns>();

            foreach (MatchedColumns mcl in MatchedColumns.Values)
            {
                TypeOfChange toc = mcl.TypeOfChanging;

                if (mcl.InDestination && SqlHelper.CheckBit(toc, TypeOfChange.Drop))
                    dropColsList.Add(mcl);

                if (SqlHelper.CheckBit(toc, TypeOfChange.Rename))
                    renameList.Add(mcl);

                if (SqlHelper.CheckBit(toc, TypeOfChange.Alter))
                {
                    ProduceWarningsForAlteringColumn(mcl);

                    // An alter from a destination user type to a built-in source type goes to the
                    // before script; every other alter goes to the after script.
                    if (!mcl.ColumnSource.HasUserType && mcl.ColumnDestination.HasUserType)
                        alterList.Add(mcl);
                    else
                        alterListAfter.Add(mcl);
                }

                if (SqlHelper.CheckBit(toc, TypeOfChange.RenameTwice))
                    renameTwiceList.Add(mcl);

                // New non-computed columns are keyed by source ColumnId so they are added in
                // source column order.
                if (SqlHelper.CheckBit(toc, TypeOfChange.Create) && !SqlHelper.CheckBit(mcl.TypeOfChanging, TypeOfChange.Computed) && mcl.InSource)
                    // Sorted by column ID
                    createColsList.Add(mcl.ColumnSource.ColumnId, mcl);

                // A rowguid change is written as a drop in the before script and a re-create in
                // the after script.
                if (SqlHelper.CheckBit(toc, TypeOfChange.Rowguid))
                {
                    rowguidDropList.Add(mcl);
                    createRowguidList.Add(mcl);
                }

                // New computed columns skip createColsList. They get a warning and are added by
                // the final loop, after all other new columns.
                if (SqlHelper.CheckBit(toc, TypeOfChange.Create) && SqlHelper.CheckBit(mcl.TypeOfChanging, TypeOfChange.Computed))
                {
                    CurrentProject.Warnings.Add(WarningType.AlteringComputed, mcl.ColumnSource.Name, TableDestination.QualifiedName, TableDestination);
                    alterListAfterUserTypeToBuiltIn.Add(mcl);
                }
            }

            // OrderBy sorts false before true, so computed destination columns are dropped before
            // regular ones. The sort is stable, which keeps the original order within each group.
            var idsOrdered = dropColsList.OrderBy(c => !c.ColumnDestination.IsComputed);

            foreach (MatchedColumns cl in idsOrdered)
            {
                // Every dropped column records a data-loss warning.
                CurrentProject.Warnings.Add(WarningType.ColumnDataLoss, TableDestination.Name, cl.ColumnDestination.Name, TableDestination);

                scriptBefore.Write(ColumnsAlterHelper.SyncScriptDrop(TableDestination, cl.ColumnDestination));
            }
            scriptBefore.Flush();

            foreach (MatchedColumns cl in alterList)
            {
                scriptBefore.Write(ColumnsAlterHelper.SyncScriptAlterColumn(this, TableDestination, cl.ColumnSource, cl.ColumnDestination));

                // Table is altered
                Summary summary = null;
                // The loop keeps only the last entry of Summaries, so only the most recent summary
                // is examined.
                foreach (Summary sum in CurrentProject.Summaries)
                    summary = sum;
                // If that summary is an AlterTable for this column, positive TopOrder and SubOrder
                // values are negated (5 becomes -5). Zero or negative values stay as they are.
                if (summary != null && summary.ActionType == ScriptActionType.AlterTable)
                {
                    if (summary.SubObject == cl.ColumnSource)
                    {
                        if (summary.TopOrder > 0)
                            summary.TopOrder *= -1;

                        if (summary.SubOrder > 0)
                            summary.SubOrder *= -1;
                    }
                }
            }
            scriptBefore.Flush();

            // In the before script, rowguid drops follow the column drops and the user-type
            // alters.
            foreach (MatchedColumns cl in rowguidDropList)
                scriptBefore.Write(ColumnsAlterHelper.SyncScriptDropRowguid(TableDestination, cl.ColumnSource, cl.ColumnDestination));
            scriptBefore.Flush();

            // Renames go to the after script, with single renames written before the two-step
            // renames.
            foreach (MatchedColumns cl in renameList)
                scriptAfter.Write(ColumnsAlterHelper.SyncScriptRenameColumn(TableDestination, cl.ColumnSource, cl.ColumnDestination));
            scriptAfter.Flush();

            foreach (MatchedColumns cl in renameTwiceList)
                scriptAfter.Write(ColumnsAlterHelper.SyncScriptRenameColumnTwice(TableDestination, cl.ColumnSource, cl.ColumnDestination));
            scriptAfter.Flush();

            // The remaining alters also pass the ProcessDatasourcesAsNotEmpty option to the
            // helper.
            foreach (MatchedColumns cl in alterListAfter)
                scriptAfter.Write(ColumnsAlterHelper.SyncScriptAlterColumn(this, TableDestination, cl.ColumnSource, cl.ColumnDestination, CurrentProject.Options.ProcessDatasourcesAsNotEmpty));
            scriptAfter.Flush();

            // Keys are read in ascending order, so columns are added by source ColumnId: ids 4, 2,
            // 9 are added as 2, 4, 9.
            foreach (int key in createColsList.Keys)
                scriptAfter.Write(ColumnsAlterHelper.SyncScriptAdd(TableDestination, createColsList[key].ColumnSource, this));
            scriptAfter.Flush();

            // Rowguid re-creation is skipped entirely at SQL Server 2000 compatibility level. The
            // rowguid drops above are written regardless of the level.
            if (CurrentProject.SynchronizeCompatibilityLevel != DatabaseCompatibilityMode.SQLServer2000)
                foreach (MatchedColumns cl in createRowguidList)
                    scriptAfter.Write(ColumnsAlterHelper.SyncScriptCreateRowguid(TableDestination, cl.ColumnSource));
            scriptAfter.Flush();

            // Computed columns are added last, after every other new column.
            foreach (MatchedColumns cl in alterListAfterUserTypeToBuiltIn)
                scriptAfter.Write(ColumnsAlterHelper.SyncScriptAdd(TableDestination, cl.ColumnSource, this));
            scriptAfter.Flush();
        }

        /// <summary>
        /// These are typed views of the base class objects. A null object yields null, and any
        /// object that is not a SqlTable throws InvalidCastException.
        /// </summary>
        public SqlTable Table1 => (SqlTable)SqlObject1;
        public SqlTable Table2 => (SqlTable)SqlObject2;
        public SqlTable TableSource => (SqlTable)SqlObjectSource;
        public SqlTable TableDestination => (SqlTable)SqlObjectDestination;
        /// <summary>
        /// Compare sets this when either side is a Sql2016Table that has a history table.
        /// </summary>
        public CatalogTable HistoryTable { get; set; }

        /// <summary>
        /// Empties every per-category match table that MatchMembers fills, after the base class
        /// frees its own.
        /// </summary>
        internal override void FreeMatchedMembers()
        {
            base.FreeMatchedMembers();

            MatchedUniques.Clear();
            MatchedForeignKeys.Clear();
            MatchedReferences.Clear();
            MatchedChecks.Clear();
            MatchedDefaults.Clear();
            MatchedIndexes.Clear();
            MatchedBoundRules.Clear();
            MatchedBoundDefaults.Clear();
            MatchedXmlIndexes.Clear();
            MatchedStatistics.Clear();
            MatchedExProperties.Clear();
        }

        /// <summary>
        /// Matches sub-objects of each category between the two tables. Once MatchedMembers is set,
        /// repeat calls do nothing until the flag is cleared. The base and own match tables are
        /// emptied first so no stale pairs remain. Then the base matches its members, and each
        /// category is matched with its own equality test.
        /// </summary>
        internal override void MatchMembers()
        {
            if (!MatchedMembers)
            {
                base.FreeMatchedMembers();
                this.FreeMatchedMembers();

                base.MatchMembers();

                MatchTablesMembers(MatchedUniques,
                    "Unique", ComparisonHelper.IsUniquesEqual);
                MatchTablesMembers(MatchedForeignKeys,
                    "Foreign Key", ComparisonHelper.IsForeignKeysEqual);
                MatchTablesMembers(MatchedReferences,
                    "Reference", ComparisonHelper.IsReferencesEqual);
                MatchTablesMembers(MatchedChecks,
                    "Check Constraint", ComparisonHelper.IsCheckConstraintsEqual);
                MatchTablesMembers(MatchedDefaults,
                    "Default Constraint", ComparisonHelper.IsDefaultConstraintsEqual);
                MatchTablesMembers(MatchedIndexes,
                    "Index", ComparisonHelper.IsIndexesEqual);
                MatchTablesMembers(MatchedBoundRules,
                    "Bound Rule", ComparisonHelper.IsBoundRulesEqual);
                MatchTablesMembers(MatchedBoundDefaults,
                    "Bound Default", ComparisonHelper.IsBoundDefaultsEqual);
                MatchTablesMembers(MatchedXmlIndexes,
                    "Xml Index", ComparisonHelper.Is2005XmlIndexesEqual);
                MatchTablesMembers(MatchedStatistics,
                    "Statistics", ComparisonHelper.IsStatisticsEqual);

                MatchTablesMembers(MatchedExProperties,
                    "Extended Property", ComparisonHelper.IsExPropertiesEqual);

                MatchedMembers = true;
            }
        }

        /// <summary>
        /// Optional caller-supplied rule that MatchColumns tries first, before any name-based
        /// pairing.
        /// </summary>
        public DelegateAdditionalColumnsMapping AdditionalColumnsMapping
        {
            get => additionalColumnsMapping;
            set => additionalColumnsMapping = value;
        }

        public DelegateAdditionalTableProcessing AdditionalTableProcessing
        {
            get => additionalTableProcessing;
            set => additionalTableProcessing = value;
        }

        /// <summary>
        /// Clears MatchedColumns and resets the Matched flag on each column of whichever tables are
        /// present, so MatchColumns starts with every column unpaired. Compare calls this right
        /// before MatchColumns.
        /// </summary>
        private void FreeMatchedColumns()
        {
            MatchedColumns.Clear();

            if (InMaster)
                foreach (SqlColumn clmn in Table1.Columns)
                    clmn.Matched = false;

            if (InTarget)
                foreach (SqlColumn clmn in Table2.Columns)
                    clmn.Matched = false;
        }

        /// <summary>
        /// Pairs Table1 columns with Table2 columns in successive passes, each stopping at the
        /// first hit for a column1. The passes are, in order: the custom mapping; equal names under
        /// the project case option; similar names with identical type definitions; similar names
        /// with compatible types; same position with identical types; and, when case normally
        /// matters, similar names ignoring case. Leftover columns become one-sided entries. Returns
        /// at once when either table is absent.
        /// </summary>
        private void MatchColumns()
        {
            if (SourceObject == null || DestinationObject == null)
                return;

            // The caller's mapping is tried for every pair before any name rule, so it takes
            // precedence over an exact name match elsewhere.
            if (additionalColumnsMapping != null)
                foreach (SqlColumn column1 in Table1.Columns)
                    foreach (SqlColumn column2 in Table2.Columns)
                        if (!column2.Matched && additionalColumnsMapping(column1, column2))
                        {
                            CreateInstanceOfMatchedColumn(column1, column2);
                            break;
                        }

            // Names are compared with CaseOptedEqualNames, which follows the project's case
            // option.
            foreach (SqlColumn column1 in Table1.Columns)
                foreach (SqlColumn column2 in Table2.Columns)
                    if (!column1.Matched && !column2.Matched && CurrentProject.CaseOptedEqualNames(column1.Name, column2.Name))
                        {
                            CreateInstanceOfMatchedColumn(column1, column2);
                            break;
                        }

			// With AssociateSimilar off, NamesAreSimilar reduces to the same name test as the
			// previous pass, so only the type condition is added.
			foreach (SqlColumn column1 in Table1.Columns)
            {
				if (!column1.Matched)
                {
                    foreach (SqlColumn column2 in Table2.Columns)
                    {
						if (!column2.Matched && NamesAreSimilar(column1.Name, column2.Name) &&
                            ComparisonHelper.IsTypeDefsEqual(column1, column2))
                        {
							CreateInstanceOfMatchedColumn(column1, column2);
							break;
						}
					}
				}
			}

			// Same as the previous pass, but it accepts types that SqlColumn.AreTypesCompatible
			// allows instead of requiring identical definitions.
			foreach (SqlColumn column1 in Table1.Columns)
            {
				if (!column1.Matched)
                {
                    foreach (SqlColumn column2 in Table2.Columns)
                    {
						if (!column2.Matched && NamesAreSimilar(column1.Name, column2.Name) &&
                            SqlColumn.AreTypesCompatible(column1, column2, false))
                        {
							CreateInstanceOfMatchedColumn(column1, column2);
							break;
						}
					}
				}
			}

			// Positional pass: x and k count every column, matched or not, so a column can pair
			// only with the column at the same index. For example, the third column of Table1 (x =
			// 2) is tried only against the third column of Table2 (k = 2), and only if their type
			// definitions are equal.
			var x = 0;
			foreach (SqlColumn column1 in Table1.Columns)
            {
				if (!column1.Matched)
                {
					var k = 0;
					foreach (SqlColumn column2 in Table2.Columns)
                    {
						if (!column2.Matched && x == k &&
							ComparisonHelper.IsTypeDefsEqual(column1, column2))
                        {
							CreateInstanceOfMatchedColumn(column1, column2);
							break;
						}
						k++;
					}
				}
				x++;
			}

			// When names are normally case-sensitive, the option is switched on for one more
			// similar-name pass, so names differing only in case can pair.
			if (!CurrentProject.Options.IgnoreCaseInNames)
            {
				CurrentProject.Options.IgnoreCaseInNames = true;

                foreach (SqlColumn column1 in Table1.Columns)
                {
					if (!column1.Matched)
                    {
                        foreach (SqlColumn column2 in Table2.Columns)
                        {
							if (!column2.Matched && NamesAreSimilar(column1.Name, column2.Name) &&
								ComparisonHelper.IsTypeDefsEqual(column1, column2))
                            {
								CreateInstanceOfMatchedColumn(column1, column2);
								break;
							}
						}
					}
				}

				// This pass runs only when the option was false, so setting it back to false
				// restores its prior value.
				CurrentProject.Options.IgnoreCaseInNames = false;
			}

            // Unmatched source columns become entries with no destination column, and the next
            // loop does the reverse for destination columns.
            foreach (SqlColumn col1 in Table1.Columns)
            {
                if (!col1.Matched)
                {
                    CreateInstanceOfMatchedColumn(col1, null);
                }
            }

            foreach (SqlColumn col2 in Table2.Columns)
            {
                if (!col2.Matched)
                {
                    CreateInstanceOfMatchedColumn(null, col2);
                }
            }

            // This ends true only if every two-sided pair has identical names under ordinal,
            // case-sensitive comparison. A pair like Id and ID, or any pair made by similarity or
            // position with different names, makes it false.
            columnsMatchedByDefault = true;
            foreach (MatchedColumns mc in MatchedColumns.Values)
            {
                if (mc.InBoth && string.Compare(mc.Column1.Name, mc.Column2.Name, StringComparison.Ordinal) != 0)
                {
                    columnsMatchedByDefault = false;
                    break;
                }
            }
		}

        /// <summary>
        /// Rebuilds the column pairing, runs the base comparison, and, when the table exists on
        /// both sides, decides whether it differs. Returns false only when the base comparison
        /// does, and in that case Compared and different are left untouched.
        /// </summary>
        public override bool Compare()
        {
            FreeMatchedColumns();
            MatchColumns();

            if (!base.Compare()) return false;

            Compared = true;
            different = false;

            if (ObjectClass == SqlObjClass.Table)
            {
                // Either side may be missing or may not be a Sql2016Table. The history table pair
                // is built from whichever side has one, with null for the other.
                var obj1AsTable = InSource ? SourceObject as Sql2016Table : null;
                var obj2AsTable = InDestination ? DestinationObject as Sql2016Table : null;
                if ((obj1AsTable != null && obj1AsTable.HistoryTable != null) || (obj2AsTable != null && obj2AsTable.HistoryTable != null))
                {
                    HistoryTable = new CatalogTable(obj1AsTable?.HistoryTable, obj2AsTable?.HistoryTable, CurrentProject);
                }
            }

            if (InBoth)
            {
                if (Diff.Get(DiffCode.Columns))
                {
                    var numberOfSimilarColumns = 0;
                    foreach (MatchedColumns mat in MatchedColumns.Values)
                        if (mat.SimilarColumns)
                            numberOfSimilarColumns++;

                    // The column difference is cleared when column order is ignored and every
                    // matched pair is SimilarColumns. With 5 pairs all similar it is cleared; with
                    // 4 of 5 similar it is kept.
                    if (numberOfSimilarColumns == MatchedColumns.Count && CurrentProject.Options.IgnoreColumnOrders)
                        Diff.Set(DiffCode.Columns, false);
                }

                // The history table runs its own column matching and comparison, because Compare
                // starts by rebuilding the column pairing.
                if (HistoryTable != null)
                    HistoryTable.Compare();

                // The result reflects every flag left in Diff, including the column flag that may
                // have been cleared above.
                different = Diff.HasDifferences;
            }

            return true;
        }

        /// <summary>
        /// Wraps a pair, where either side may be null, in a MatchedColumns and stores it under its
        /// CollectionKey. If that key is already present, the new pair is discarded and the first
        /// one is kept.
        /// </summary>
        private void CreateInstanceOfMatchedColumn(SqlColumn col1, SqlColumn col2)
        {
            var mc = new MatchedColumns(this, col1, col2, CurrentProject);
            if (!MatchedColumns.ContainsKey(mc.CollectionKey))
                MatchedColumns.Add(mc.CollectionKey, mc);
        }

        /// <summary>
        /// With AssociateSimilar on, the score from SimilarStrings.IndistinctMatching must reach
        /// DegreeOfSimilarity, and a score equal to the threshold counts. Otherwise names must be
        /// equal under the project's case option.
        /// </summary>
        private bool NamesAreSimilar(string name1, string name2)
        {
            if (CurrentProject.Options.AssociateSimilar)
            {
                return SimilarStrings.IndistinctMatching(name1, name2) >= CurrentProject.Options.DegreeOfSimilarity;
            }
            return CurrentProject.CaseOptedEqualNames(name1, name2);
        }
    }
}
