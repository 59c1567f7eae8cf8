/*
 * Compares a table's columns and subobjects (unique keys, foreign keys, references, checks,
 * defaults, indexes, bound rules and defaults, XML indexes, statistics, extended properties)
 * between a source and a destination table, and turns the differences into change scripts.
 * MatchMembers fills the matched collections once, guarded by the MatchedMembers flag, after
 * clearing them through FreeMatchedMembers. The StreamWriter overloads of DropTablesMember and
 * CreateTablesMember collect qualifying subobjects from one matched collection into a SortedList
 * and write their scripts in key order. The ScriptActionsList overloads queue actions instead, and
 * turn a difference that lies only in enabled state into an Enable action. ScriptSyncColumns sorts
 * matched columns by their change flags, writes drops, user-type alters and rowguid removal to the
 * before script, and writes renames, alters and adds to the after script, raising project warnings
 * along the way.
 */
using SelsaRen.Diff.Shared.Engine.Comments;
using SelsaRen.Diff.Shared.Engine.Helper;
using SelsaRen.Activation;
using SelsaRen.Common.Scripting;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Helper = SelsaRen.Diff.Shared.Engine.Helper;

namespace SelsaRen.Diff.Shared.Engine.Db.CatalogObjects
{
    /// <summary>
    /// Represens a table along with all its members.
    /// </summary>
    public sealed partial class CatalogTable : CatalogObject
    {
        /// <summary>
        /// Gets the first table.
        /// </summary>
        public SqlTable Table1
        {
            get
            {
                // The four table properties cast the generic base objects to SqlTable; a null side
                // stays null, and a non-table object makes the cast throw.
                return (SqlTable)SqlObject1;
            }
        }

        /// <summary>
        /// Gets the second table.
        /// </summary>
        public SqlTable Table2
        {
            get
            {
                return (SqlTable)SqlObject2;
            }
        }

        /// <summary>
        /// Gets the source table.
        /// </summary>
        public SqlTable TableSource
        {
            get
            {
                return (SqlTable)SqlObjectSource;
            }
        }

        /// <summary>
        /// Gets the destination table.
        /// </summary>
        public SqlTable TableDestination
        {
            get
            {
                return (SqlTable)SqlObjectDestination;
            }
        }

        /// <summary>
        /// Drops the tables member.
        /// </summary>
        /// <param name="additionalDiffCheck">The additional diff check.</param>
        /// <param name="OptedFilterVal">if set to <c>true</c> [opted filter value].</param>
        /// <param name="Collection">The collection.</param>
        /// <param name="script">The script.</param>
        private static void DropTablesMember(DelegateAdditionalDiffCheck additionalDiffCheck, bool OptedFilterVal, Hashtable Collection, StreamWriter script)
        {
            // When the filter flag is set, nothing is written for this collection.
            if (OptedFilterVal)
                return;

            // Sorting by key fixes the drop order: indexes get the negated index Id as key, so
            // among indexes the higher Id is dropped first (Ids 1 and 3 give keys -1 and -3, and
            // -3 sorts first). SortedList.Add throws if two entries produce the same key.
            SortedList list = new SortedList(Collection.Count);
            foreach (MatchedTablesSubobjects objMatched in Collection.Values)
            {
                if (objMatched.InDestination && !objMatched.Droped)
                {
                    SqlSubObject value = objMatched.SubObjDestination;
                    SqlIndex valueIdx = value as SqlIndex;
                    // With IgnoreConstraintNames on, a default constraint present only in the
                    // destination is not dropped just for existing there, because only its name
                    // may differ; it is still dropped when Different or when the delegate asks.
                    bool ignoreConstraintNames = (value is SqlDefaultConstraint && value.Formater.Options.IgnoreConstraintNames);

                    // An entry qualifies when it exists only in the destination (subject to the
                    // rule above), compares as different, or the optional extra check returns true
                    // for it.
                    if ((objMatched.InDestinationOnly && !ignoreConstraintNames) || objMatched.Different || (additionalDiffCheck != null && additionalDiffCheck(value)))
                    {
                        if (valueIdx != null)
                            list.Add(-1 * valueIdx.Id, value);
                        else
                            list.Add(objMatched.CollectionKey, value);
                    }

                }
            }
            // Drop scripts are written in ascending key order, after all entries have been
            // collected.
            foreach (object key in list.Keys)
            {
                if (list[key] is SqlSubObject orgValue)
                    orgValue.ScriptDrop(script);
            }
        }

        /// <summary>
        /// Drops the tables member.
        /// </summary>
        /// <param name="OptedFilterVal">if set to <c>true</c> [opted filter value].</param>
        /// <param name="forObject">For object.</param>
        /// <param name="Collection">The collection.</param>
        /// <param name="script">The script.</param>
        private void DropTablesMember(bool OptedFilterVal, SqlColumn forObject, Hashtable Collection, StreamWriter script)
        {
            // This overload drops only subobjects that compared equal but are bound to the given
            // column as its rule or default.
            if (OptedFilterVal)
                return;

            SortedList list = new SortedList(Collection.Count);
            foreach (MatchedTablesSubobjects objMatched in Collection.Values)
            {
                if (objMatched.InDestination && !objMatched.Droped)
                {
                    // Lookups by the column's DefaultId and RuleId swallow any exception and leave
                    // the variable null, so a column with no binding, or a missing entry, simply
                    // matches nothing.
                    SqlBoundDefault orgDestinationDefault = null;
                    try
                    {
                        orgDestinationDefault = TableDestination.BoundDefaultsById[forObject.DefaultId] as SqlBoundDefault;
                    }
                    catch { }

                    SqlBoundRule orgDestinationRule = null;
                    try
                    {
                        orgDestinationRule = TableDestination.BoundRulesById[forObject.RuleId] as SqlBoundRule;
                    }
                    catch { }

                    // Only equal entries are handled here; an entry qualifies when its destination
                    // key is the key of the column's bound rule or of its bound default.
                    if (objMatched.Equal)
                        if ((orgDestinationRule != null && orgDestinationRule.Key == objMatched.SubObjDestination.Key) ||
                            (orgDestinationDefault != null && orgDestinationDefault.Key == objMatched.SubObjDestination.Key)
                            )
                        {
                            SqlSubObject value = objMatched.SubObjDestination;
                            SqlIndex valueIdx = value as SqlIndex;

                            // Same key scheme as the other drop overload: negated Id for indexes,
                            // so higher index Ids are dropped first.
                            if (valueIdx != null)
                                list.Add(-1 * valueIdx.Id, value);
                            else
                                list.Add(objMatched.CollectionKey, value);

                        }
                }
            }

            foreach (object key in list.Keys)
            {
                if (list[key] is SqlSubObject orgValue)
                    orgValue.ScriptDrop(script);
            }

        }

        /// <summary>
        /// Creates the tables member.
        /// </summary>
        /// <param name="OptedFilterVal">if set to <c>true</c> [opted filter value].</param>
        /// <param name="forObject">For object.</param>
        /// <param name="Collection">The collection.</param>
        /// <param name="script">The script.</param>
        private void CreateTablesMember(bool OptedFilterVal, SqlColumn forObject, Hashtable Collection, StreamWriter script)
        {
            // Source-side counterpart of the column overload of DropTablesMember: it recreates
            // equal bound rules or defaults attached to the given column.
            if (OptedFilterVal)
                return;

            SortedList list = new SortedList(Collection.Count);
            foreach (MatchedTablesSubobjects objMatched in Collection.Values)
            {
                if (objMatched.InSource && !objMatched.Created)
                {
                    // As on the drop side, failed lookups are swallowed and leave null, so the key
                    // comparisons below simply fail.
                    SqlBoundDefault orgSourceDefault = null;
                    try
                    {
                        orgSourceDefault = TableSource.BoundDefaultsById[forObject.DefaultId] as SqlBoundDefault;
                    }
                    catch { }
                    SqlBoundRule orgSourceRule = null;
                    try
                    {
                        orgSourceRule = TableSource.BoundRulesById[forObject.RuleId] as SqlBoundRule;
                    }
                    catch { }

                    SqlSubObject value = objMatched.SubObjSource;
                    IReserved reserved = value as IReserved;

                    if (objMatched.Equal)
                    {
                        if ((orgSourceRule != null && orgSourceRule.Key == value.Key) ||
                            (orgSourceDefault != null && orgSourceDefault.Key == value.Key))
                        {
                            // Reserved subobjects, those implementing IReserved with Reserved set,
                            // are never scripted.
                            if (reserved == null || !reserved.Reserved)
                            {
                                // Indexes are keyed by negated Id here too, so higher Ids come
                                // first in the create script.
                                if (value is SqlIndex)
                                    list.Add(-1 * (value as SqlIndex).Id, value);
                                else
                                    list.Add(objMatched.CollectionKey, value);

                                // Each index queued for creation is also passed to the warning
                                // detector, with null for the second argument.
                                if (value is SqlIndex)
                                    WarningDetector.DetectWarningsIndex(value as SqlIndex, null, this);
                            }
                        }
                    }
                }
            }

            foreach (object key in list.Keys)
            {
                if (list[key] is SqlSubObject orgValue)
                    orgValue.ScriptCreate(script);
            }
        }

        /// <summary>
        /// Creates the tables member.
        /// </summary>
        /// <param name="additionalDiffCheck">The additional diff check.</param>
        /// <param name="OptedFilterVal">if set to <c>true</c> [opted filter value].</param>
        /// <param name="Collection">The collection.</param>
        /// <param name="script">The script.</param>
        private void CreateTablesMember(DelegateAdditionalDiffCheck additionalDiffCheck, bool OptedFilterVal, Hashtable Collection, StreamWriter script)
        {
            // Writes create scripts for source subobjects that are new, changed or flagged by the
            // extra check and not yet created.
            if (OptedFilterVal)
                return;

            SortedList list = new SortedList(Collection.Count);
            foreach (MatchedTablesSubobjects objMatched in Collection.Values)
            {
                if (objMatched.InSource && !objMatched.Created)
                {
                    SqlSubObject value = objMatched.SubObjSource;
                    IReserved reserved = value as IReserved;
                    // As on the drop side, a default constraint found only in the source is not
                    // created merely for existing when constraint names are ignored.
                    bool ignoreConstraintNames = (value is SqlDefaultConstraint && value.Formater.Options.IgnoreConstraintNames);

                    if ((objMatched.InSourceOnly && !ignoreConstraintNames) || objMatched.Different || (additionalDiffCheck != null && additionalDiffCheck(value)))
                    {
                        if (reserved == null || !reserved.Reserved)
                        {
                            // Unlike the drop overloads, indexes are keyed by their positive Id,
                            // so they are created in ascending Id order (Ids 3 and 1 are written 1
                            // then 3), the reverse of the drop order.
                            if (value is SqlIndex)
                                list.Add(((SqlIndex)value).Id, value);
                            else
                                list.Add(objMatched.CollectionKey, value);

                            if (value is SqlIndex)
                                WarningDetector.DetectWarningsIndex(value as SqlIndex, null, this);
                        }
                    }
                }
            }
            // Creation happens only after all candidates are gathered, so the write order depends
            // on the keys and not on Hashtable enumeration order.
            foreach (object key in list.Keys)
            {
                if (list[key] is SqlSubObject orgValue)
                    orgValue.ScriptCreate(script);
            }
        }

        /// <summary>
        /// Frees the matched members.
        /// </summary>
        internal override void FreeMatchedMembers()
        {
            // The base collections are cleared first; then every matched subobject collection this
            // class keeps is emptied.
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
        /// Matches the members.
        /// </summary>
        internal override void MatchMembers()
        {
            // Matching runs at most once until MatchedMembers is cleared elsewhere; repeated calls
            // return at once.
            if (!MatchedMembers)
            {
                // Both the base and the derived collections are emptied before the base class
                // rematches, so no entries from an earlier pass survive.
                base.FreeMatchedMembers();
                FreeMatchedMembers();
                base.MatchMembers();

                // Each call fills one matched collection using a class label and the equality test
                // for that kind of subobject; the labels "Check Constraint" and "Foreign Key" are
                // the same strings that DiffsOnlyInDisabledState tests.
                MatchTablesMembers(MatchedUniques, "Unique", ComparisonHelper.IsUniquesEqual);
                MatchTablesMembers(MatchedForeignKeys, "Foreign Key", ComparisonHelper.IsForeignKeysEqual);
                MatchTablesMembers(MatchedReferences, "Reference", ComparisonHelper.IsReferencesEqual);
                MatchTablesMembers(MatchedChecks, "Check Constraint", ComparisonHelper.IsCheckConstraintsEqual);
                MatchTablesMembers(MatchedDefaults, "Default Constraint", ComparisonHelper.IsDefaultConstraintsEqual);
                MatchTablesMembers(MatchedIndexes, "Index", ComparisonHelper.IsIndexesEqual);
                MatchTablesMembers(MatchedBoundRules, "Bound Rule", ComparisonHelper.IsBoundRulesEqual);
                MatchTablesMembers(MatchedBoundDefaults, "Bound Default", ComparisonHelper.IsBoundDefaultsEqual);
                MatchTablesMembers(MatchedXmlIndexes, "Xml Index", ComparisonHelper.Is2005XmlIndexesEqual);
                MatchTablesMembers(MatchedStatistics, "Statistics", ComparisonHelper.IsStatisticsEqual);
                MatchTablesMembers(MatchedExProperties, "Extended Property", ComparisonHelper.IsExPropertiesEqual);

                // Set only after every collection has been matched.
                MatchedMembers = true;
            }
        }

        /// <summary>
        /// Frees the matched columns.
        /// </summary>
        private void FreeMatchedColumns()
        {
            MatchedColumns.Clear();
            // Column Matched flags are reset only on a side that exists, since Table1 or Table2 is
            // absent when the table is on one side only.
            if (InMaster)
                foreach (SqlColumn col in Table1.Columns)
                    col.Matched = false;
            if (InTarget)
                foreach (SqlColumn col in Table2.Columns)
                    col.Matched = false;
        }

        /// <summary>
        /// Gets or sets the additional columns mapping.
        /// </summary>
        public DelegateAdditionalColumnsMapping AdditionalColumnsMapping
        {
            get
            {
                // Plain pass-through to a backing field; the same holds for
                // AdditionalTableProcessing.
                return additionalColumnsMapping;
            }
            set
            {
                additionalColumnsMapping = value;
            }
        }

        /// <summary>
        /// Gets or sets the additional table processing.
        /// </summary>
        public DelegateAdditionalTableProcessing AdditionalTableProcessing
        {
            get
            {
                return additionalTableProcessing;
            }
            set
            {
                additionalTableProcessing = value;
            }
        }

        /// <summary>
        /// Produces the warnings for altering column.
        /// </summary>
        /// <param name="mcl">The MCL.</param>
        private void ProduceWarningsForAlteringColumn(MatchedColumns mcl)
        {
            // Warnings compare the two column definitions, so a column that is missing on either
            // side gets none.
            if (mcl.ColumnSource == null || mcl.ColumnDestination == null)
                return;
            // Raised when a destination column that allows NULL becomes NOT NULL in the source
            // definition.
            if (!mcl.ColumnSource.IsNullable && mcl.ColumnDestination.IsNullable)
                CurrentProject.Warnings.Add(WarningType.ChangingToNotNull, mcl.ColumnDestination.Name, TableDestination.QualifiedName, TableDestination);

            bool precisionWarning = false;
            // On a precision change, numeric columns get ChangingPrecision and set
            // precisionWarning; character columns with a length get ColumnTruncating only when the
            // destination is longer than the source, for example 50 in the destination against 20
            // in the source.
            if (mcl.ColumnSource.Precision != mcl.ColumnDestination.Precision)
            {
                if (mcl.ColumnSource.ClassOfThisNativeType == ClassOfNativeType.Numeric)
                {
                    CurrentProject.Warnings.Add(WarningType.ChangingPrecision, mcl.ColumnDestination.Name, TableDestination.QualifiedName, TableDestination);
                    precisionWarning = true;
                }
                else if (mcl.ColumnSource.ClassOfThisNativeType == ClassOfNativeType.CharWithLength && mcl.ColumnDestination.Precision > mcl.ColumnSource.Precision)
                    CurrentProject.Warnings.Add(WarningType.ColumnTruncating, mcl.ColumnDestination.Name, TableDestination.QualifiedName, TableDestination);
            }
            // A scale change on a numeric column adds ChangingPrecision only if the precision
            // check has not already added one: decimal(10,2) to decimal(12,4) gives a single
            // warning, while decimal(10,2) to decimal(10,4) gets it from this check.
            if (mcl.ColumnSource.Scale != mcl.ColumnDestination.Scale && mcl.ColumnSource.ClassOfThisNativeType == ClassOfNativeType.Numeric && !precisionWarning)
                CurrentProject.Warnings.Add(WarningType.ChangingPrecision, mcl.ColumnDestination.Name, TableDestination.QualifiedName, TableDestination);

            // These two checks cover a change between a user-defined type and a built-in type in
            // either direction; they pass the table's Name rather than its QualifiedName.
            if (!mcl.ColumnSource.HasUserType && mcl.ColumnDestination.HasUserType)
                CurrentProject.Warnings.Add(WarningType.AlteringUserTypeToBuiltIn, mcl.ColumnDestination.Name, TableDestination.Name, TableDestination);

            if (mcl.ColumnSource.HasUserType && !mcl.ColumnDestination.HasUserType)
                CurrentProject.Warnings.Add(WarningType.AlteringBuiltInTypeToUser, mcl.ColumnDestination.Name, TableDestination.Name, TableDestination);
        }

        /// <summary>
        /// Scripts the synchronize columns.
        /// </summary>
        /// <param name="scriptBefore">The script before.</param>
        /// <param name="scriptAfter">The script after.</param>
        private void ScriptSyncColumns(StreamWriter scriptBefore, StreamWriter scriptAfter)
        {
            List<MatchedColumns> Drop = new List<MatchedColumns>();
            List<MatchedColumns> Flush = new List<MatchedColumns>();
            List<MatchedColumns> Rename = new List<MatchedColumns>();
            List<MatchedColumns> RenameTwice = new List<MatchedColumns>();
            List<MatchedColumns> Alter = new List<MatchedColumns>();
            List<MatchedColumns> AddUserType = new List<MatchedColumns>();
            List<MatchedColumns> Add = new List<MatchedColumns>();
            List<MatchedColumns> Rowguid = new List<MatchedColumns>();
            List<MatchedColumns> AddComputed = new List<MatchedColumns>();
            SortedList<int, MatchedColumns> addsByColumnId = new SortedList<int, MatchedColumns>();
            foreach (MatchedColumns mcl in MatchedColumns.Values)
            {
                // Each flag is tested on its own, so one matched column can land in several lists,
                // for example both Rename and Alter.
                TypeOfChange toc = mcl.TypeOfChanging;

                // A drop is scripted only for columns that exist in the destination.
                if (mcl.InDestination && SqlHelper.CheckBit(toc, TypeOfChange.Drop))
                    Drop.Add(mcl);
                if (SqlHelper.CheckBit(toc, TypeOfChange.Rename))
                    Rename.Add(mcl);
                // Alter reads both ColumnSource and ColumnDestination without null checks, so an
                // Alter flag implies both sides are present. A change from a destination user type
                // to a built-in source type goes to AddUserType and is written in the before
                // script.
                if (SqlHelper.CheckBit(toc, TypeOfChange.Alter))
                {
                    ProduceWarningsForAlteringColumn(mcl);
                    if (!mcl.ColumnSource.HasUserType && mcl.ColumnDestination.HasUserType)
                        AddUserType.Add(mcl);
                    else Alter.Add(mcl);
                }
                if (SqlHelper.CheckBit(toc, TypeOfChange.RenameTwice))
                    RenameTwice.Add(mcl);
                // Plain new columns are keyed by their source ColumnId, so they are added in
                // source column order; SortedList.Add throws on a repeated ColumnId.
                if (SqlHelper.CheckBit(toc, TypeOfChange.Create) &&
                    !SqlHelper.CheckBit(mcl.TypeOfChanging, TypeOfChange.Computed) &&
                    mcl.InSource)
                    addsByColumnId.Add(mcl.ColumnSource.ColumnId, mcl);
                // A rowguid change goes into two lists: the rowguid property is removed in the
                // before script (Flush) and set again in the after script (Rowguid).
                if (SqlHelper.CheckBit(toc, TypeOfChange.Rowguid))
                {
                    Flush.Add(mcl);
                    Rowguid.Add(mcl);
                }
                // Computed columns are only collected in the AddComputed list. They are added last,
                // after every plain column they may reference.
                if (SqlHelper.CheckBit(toc, TypeOfChange.Create) && SqlHelper.CheckBit(mcl.TypeOfChanging, TypeOfChange.Computed))
                {
                    CurrentProject.Warnings.Add(WarningType.AlteringComputed, ((SqlColumn)mcl.ColumnSource).Name, TableDestination.QualifiedName, TableDestination);
                    AddComputed.Add(mcl);
                }
            }

            // OrderBy is stable and sorts false before true, so computed columns (key false) come
            // first and the rest keep their original order.
            var drops = Drop.OrderBy(c => !c.ColumnDestination.IsComputed); //Computed should be dropped first
            foreach (MatchedColumns mcl in drops)
            {
                CurrentProject.Warnings.Add(WarningType.ColumnDataLoss, TableDestination.Name, mcl.ColumnDestination.Name, TableDestination);
                scriptBefore.Write(ColumnsAlterHelper.SyncScriptDrop(TableDestination, mcl.ColumnDestination));
            }
            // Each group is flushed as soon as it is written, so the streams hold the groups in
            // the order they are written here.
            scriptBefore.Flush();

            // User-type alters are written to the before script, ahead of the rowguid removals and
            // of everything in the after script.
            foreach (MatchedColumns mcl in AddUserType)
            {
                scriptBefore.Write(ColumnsAlterHelper.SyncScriptAlterColumn(this, TableDestination, mcl.ColumnSource, mcl.ColumnDestination));
                // The loop leaves summary set to the last entry in Summaries, which is the one
                // added most recently, if the alter call added any.
                Summary summary = null;
                foreach (Summary s in CurrentProject.Summaries)
                    summary = s;
                // The summary is changed only if it is an Alter for this exact source column,
                // checked by reference; positive TopOrder and SubOrder are negated (5 becomes -5)
                // and values of zero or less are left alone.
                if (summary != null && summary.ActionType == ScriptActionType.Alter && ReferenceEquals(summary.SubObject, mcl.ColumnSource))
                {
                    if (summary.TopOrder > 0)
                        summary.TopOrder *= -1;
                    if (summary.SubOrder > 0)
                        summary.SubOrder *= -1;
                }
            }
            scriptBefore.Flush();

            // Rowguid properties are dropped from the destination in the before script.
            foreach (MatchedColumns mcl in Flush)
                scriptBefore.Write(ColumnsAlterHelper.SyncScriptDropRowguid(TableDestination, mcl.ColumnSource, mcl.ColumnDestination));
            scriptBefore.Flush();

            // Renames and double renames come first in the after script, before alters and adds
            // that follow them.
            foreach (MatchedColumns mcl in Rename)
                scriptAfter.Write(ColumnsAlterHelper.SyncScriptRenameColumn(TableDestination, mcl.ColumnSource, mcl.ColumnDestination));
            scriptAfter.Flush();

            foreach (MatchedColumns mcl in RenameTwice)
                scriptAfter.Write(ColumnsAlterHelper.SyncScriptRenameColumnTwice(TableDestination, mcl.ColumnSource, mcl.ColumnDestination));
            scriptAfter.Flush();

            // These are the alters not moved to AddUserType; this overload also receives the
            // ProcessDatasourcesAsNotEmpty option.
            foreach (MatchedColumns mcl in Alter)
                scriptAfter.Write(ColumnsAlterHelper.SyncScriptAlterColumn(this, TableDestination, mcl.ColumnSource, mcl.ColumnDestination, CurrentProject.Options.ProcessDatasourcesAsNotEmpty));

            scriptAfter.Flush();

            // Keys are enumerated in ascending ColumnId, so new plain columns are added in source
            // column order.
            foreach (int key in addsByColumnId.Keys)
                scriptAfter.Write(ColumnsAlterHelper.SyncScriptAdd(TableDestination, addsByColumnId[key].ColumnSource, this));
            scriptAfter.Flush();

            // Rowguid properties are set again only when the target compatibility level is not SQL
            // Server 2000; the rowguid removal above is written either way.
            if (CurrentProject.SynchronizeCompatibilityLevel != ScriptCompatibilityLevel.SQLServer2000)
                foreach (MatchedColumns mcl in Rowguid)
                    scriptAfter.Write(ColumnsAlterHelper.SyncScriptCreateRowguid(TableDestination, mcl.ColumnSource));
            scriptAfter.Flush();

            // Computed columns are added last, after every plain add above.
            foreach (MatchedColumns mcl in AddComputed)
                scriptAfter.Write(ColumnsAlterHelper.SyncScriptAdd(TableDestination, mcl.ColumnSource, this));
            scriptAfter.Flush();
        }

        /// <summary>
        /// Gets or sets the history table.
        /// </summary>
        public CatalogTable HistoryTable { get; set; }

        /// <summary>
        /// Creates the tables member.
        /// </summary>
        /// <param name="additionalDiffCheck">The additional diff check.</param>
        /// <param name="OptedFilterVal">if set to <c>true</c> [opted filter value].</param>
        /// <param name="Collection">The collection.</param>
        /// <param name="after">After.</param>
        private void CreateTablesMember(DelegateAdditionalDiffCheck additionalDiffCheck, bool OptedFilterVal, Hashtable Collection, ScriptActionsList after)
        {
            if (OptedFilterVal)
                return;

            // Queues actions instead of writing SQL; the final true argument is passed for creates
            // and enables, while the drop overload passes false.
            foreach (MatchedTablesSubobjects objMatched in Collection.Values)
            {
                if (objMatched.InSource && !objMatched.Created)
                {
                    SqlSubObject value = objMatched.SubObjSource;
                    IReserved reserved = value as IReserved;

                    // No IgnoreConstraintNames exception applies here, unlike the StreamWriter
                    // overload.
                    if (objMatched.InSourceOnly || objMatched.Different || (additionalDiffCheck != null && additionalDiffCheck(value)))
                    {
                        // If the only difference is the enabled state, an Enable action is queued
                        // instead of a Create, and the reserved check is skipped for that entry.
                        if (DiffsOnlyInDisabledState(objMatched))
                        {
                            after.AddScriptAction(this, value.Parent as SqlObject, value, ScriptActionType.Enable, true);
                            continue;
                        }

                        // Reserved subobjects are not recreated.
                        if (reserved == null || !reserved.Reserved)
                            after.AddScriptAction(this, value.Parent as SqlObject, value, ScriptActionType.Create, true);
                    }
                }
            }
        }

        /// <summary>
        /// Drops the tables member.
        /// </summary>
        /// <param name="additionalDiffCheck">The additional diff check.</param>
        /// <param name="OptedFilterVal">if set to <c>true</c> [opted filter value].</param>
        /// <param name="Collection">The collection.</param>
        /// <param name="before">Before.</param>
        private void DropTablesMember(DelegateAdditionalDiffCheck additionalDiffCheck, bool OptedFilterVal, Hashtable Collection, ScriptActionsList before)
        {
            if (OptedFilterVal)
                return;

            foreach (MatchedTablesSubobjects objMatched in Collection.Values)
            {
                if (objMatched.InDestination && !objMatched.Droped)
                {
                    SqlSubObject value = objMatched.SubObjDestination;

                    // An entry whose only difference is its enabled state is never dropped; the
                    // matching create overload enables it instead.
                    if (DiffsOnlyInDisabledState(objMatched))
                        continue;

                    // Otherwise the same qualifying rule as the create overload applies, on the
                    // destination side.
                    if (objMatched.InDestinationOnly || objMatched.Different || (additionalDiffCheck != null && additionalDiffCheck(value)))
                        before.AddScriptAction(this, value.Parent as SqlObject, value, ScriptActionType.Drop, false);
                }
            }
        }

        /// <summary>
        /// Determines whether difference exists only if one of subobjects in target db is disabled
        /// </summary>
        /// <param name="objMatched"></param>
        private bool DiffsOnlyInDisabledState(MatchedTablesSubobjects objMatched)
        {
            // With the project-wide IgnoreEnabledState option on, enabled state never counts as
            // the sole difference.
            if (CurrentProject.Options.IgnoreEnabledState)
                return false;

            // Only entries present on both sides that compare as different are considered, and of
            // those only check constraints and foreign keys.
            if (objMatched.InBoth && objMatched.Different)
            {
                string name = objMatched.SubObjSource.ObjectClassName;
                if (name != "Check Constraint" && name != "Foreign Key")
                    return false;

                // Despite its name, equalOrig holds true when the pair is not equal under the
                // current options; equalIgnored likewise means not equal when the enabled state is
                // ignored.
                var equalOrig = !objMatched.Equal;

                // The option is set on the source subobject's formatter only, Equal is read again
                // under that setting, and the original value is then put back so later comparisons
                // through that formatter see it unchanged.
                var ignoreOrigState = objMatched.SubObjSource.Formater.Options.IgnoreEnabledState;
                objMatched.SubObjSource.Formater.Options.IgnoreEnabledState = true;
                var equalIgnored = !objMatched.Equal;
                objMatched.SubObjSource.Formater.Options.IgnoreEnabledState = ignoreOrigState;

                // True only when the pair differs normally but matches once the enabled state is
                // ignored, so the enabled state is the whole difference.
                return (equalOrig && !equalIgnored);
            }
            return false;
        }
    }
}
