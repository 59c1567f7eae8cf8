/*
 * Pairs the columns of the source and destination tables, then decides whether the table differs.
 * Compare drops earlier pairs, runs MatchColumns, lets the base comparison run, then resets the
 * difference flag and derives it from Diff, after adjusting the column flag for column order.
 * MatchColumns runs up to six pairing passes from strictest to loosest, and later passes consider
 * only columns not yet flagged Matched, so earlier passes win. Columns left over are recorded as
 * one-sided pairs. CreateInstanceOfMatchedColumn stores each pair in MatchedColumns by its
 * collection key, and NamesAreSimilar supplies the name test for passes three, four and six.
 */
using System;
using SelsaRen.Diff.Shared.Common;
using SelsaRen.Diff.Shared.Engine.Helper;
using SelsaRen.Diff.Shared.Properties;
using SelsaRen.Common.Scripting;

namespace SelsaRen.Diff.Shared.Engine.Db.CatalogObjects
{
    /// <summary>
    /// Database Table
    /// </summary>
    public sealed partial class CatalogTable : CatalogObject
    {
        #region ...Public fields...
        /// <summary>
        /// Delegate for processing table columns.
        /// </summary>
        /// <param name="sqlColumn1">Source column.</param>
        /// <param name="sqlColumn2">Destination column.</param>
        /// <returns>True if columns match; otherwise false.</returns>
        public delegate bool DelegateAdditionalColumnsMapping(SqlColumn sqlColumn1, SqlColumn sqlColumn2);

        /// <summary>
        /// Internal callback that takes a single sub-object and returns a bool.
        /// </summary>
        internal delegate bool DelegateAdditionalDiffCheck(SqlSubObject obj);

        /// <summary>
        /// Additional custom code processing table during the compare process
        /// </summary>
        /// <param name="table">Table to process</param>
        /// <param name="coreProject">Project used for comparison</param>
        public delegate void DelegateAdditionalTableProcessing(CatalogTable table, CoreProject coreProject);
        #endregion ...Public fields...

        #region ...Public methods...

        /// <summary>
        /// Match columns by their name and type
        /// </summary>
        private void MatchColumns()
        {
            // Tables not in both sides
            if (SourceObject == null || DestinationObject == null)
            {
                // When either side lacks the table, no column pairs are built, not even one-sided
                // ones, and columnsMatchedByDefault is left as it was.
                return;
            }

            // Try to match columns in the two tables
            //
            // First
            // With addition column mapping
            if (additionalColumnsMapping != null)
            {
                // With a custom mapping delegate set, each source column is paired with the first
                // unmatched destination column that the delegate accepts.
                foreach (SqlColumn sqlColumn1 in Table1.Columns)
                {
                    foreach (SqlColumn sqlColumn2 in Table2.Columns)
                    {
                        if (!sqlColumn2.Matched && additionalColumnsMapping(sqlColumn1, sqlColumn2))
                        {
                            CreateInstanceOfMatchedColumn(sqlColumn1, sqlColumn2);
                            break;
                        }
                    }
                }
            }

            // Second
            // With same name don't matter with type
            foreach (SqlColumn sqlColumn1 in Table1.Columns)
            {
                foreach (SqlColumn sqlColumn2 in Table2.Columns)
                {
                    // Exact-name pass, with names compared under the project's case option. Types
                    // are ignored here, so an int column and a varchar column with the same name
                    // still pair.
                    if (!sqlColumn1.Matched && !sqlColumn2.Matched && CurrentProject.CaseOptedEqualNames(sqlColumn1.Name, sqlColumn2.Name))
                    {
                        CreateInstanceOfMatchedColumn(sqlColumn1, sqlColumn2);
                        break;
                    }
                }
            }

            // Third
            // Similar names and equal types
            foreach (SqlColumn sqlColumn1 in Table1.Columns)
            {
                if (!sqlColumn1.Matched)
                {
                    foreach (SqlColumn sqlColumn2 in Table2.Columns)
                    {
                        // Similar names plus identical type definitions. With AssociateSimilar on,
                        // similarity is a fuzzy score; otherwise this repeats name equality but
                        // now also demands equal types.
                        if (!sqlColumn2.Matched && NamesAreSimilar(sqlColumn1.Name, sqlColumn2.Name) && SelsaRen.Diff.Shared.Engine.Helper.ComparisonHelper.IsTypeDefsEqual(sqlColumn1, sqlColumn2))
                        {
                            CreateInstanceOfMatchedColumn(sqlColumn1, sqlColumn2);
                            break;
                        }
                    }
                }
            }

            // Fourth 
            // Similar names and compatible types
            foreach (SqlColumn sqlColumn1 in Table1.Columns)
            {
                if (!sqlColumn1.Matched)
                {
                    foreach (SqlColumn sqlColumn2 in Table2.Columns)
                    {
                        // Same as the previous pass but with the looser compatibility test, called
                        // with false as its third argument.
                        if (!sqlColumn2.Matched && NamesAreSimilar(sqlColumn1.Name, sqlColumn2.Name) && SqlColumn.AreTypesCompatible(sqlColumn1, sqlColumn2, false))
                        {
                            CreateInstanceOfMatchedColumn(sqlColumn1, sqlColumn2);
                            break;
                        }
                    }
                }
            }

            // Fifth 
            // Type and order
            int i = 0;
            // i and j count every column, matched or not, so this pass pairs by original position.
            // For example, with source (A int, B varchar) and destination (X int, Y date), A pairs
            // with X if both are still unmatched and their type definitions are equal, while B and
            // Y never pair.
            foreach (SqlColumn sqlColumn1 in Table1.Columns)
            {
                if (!sqlColumn1.Matched)
                {
                    int j = 0;
                    foreach (SqlColumn sqlColumn2 in Table2.Columns)
                    {
                        if (!sqlColumn2.Matched && i == j && SelsaRen.Diff.Shared.Engine.Helper.ComparisonHelper.IsTypeDefsEqual(sqlColumn1, sqlColumn2))
                        {
                            CreateInstanceOfMatchedColumn(sqlColumn1, sqlColumn2);
                            break;
                        }
                        j++;
                    }
                }
                // i advances for every source column, including ones skipped as matched, so it
                // stays aligned with j's positions.
                i++;
            }

            // Sixth 
            // Case isensitive
            if (!CurrentProject.Options.IgnoreCaseInNames)
            {
                // Runs only when names are compared with case. The shared project option is
                // switched on for this pass so name tests ignore case, and anything reading the
                // option meanwhile sees true.
                CurrentProject.Options.IgnoreCaseInNames = true;
                foreach (SqlColumn sqlColumn1 in Table1.Columns)
                {
                    if (!sqlColumn1.Matched)
                    {
                        foreach (SqlColumn sqlColumn2 in Table2.Columns)
                        {                           
                            if (!sqlColumn2.Matched && NamesAreSimilar(sqlColumn1.Name, sqlColumn2.Name) && SelsaRen.Diff.Shared.Engine.Helper.ComparisonHelper.IsTypeDefsEqual(sqlColumn1, sqlColumn2))
                            {
                                CreateInstanceOfMatchedColumn(sqlColumn1, sqlColumn2);
                                break;
                            }
                        }
                    }
                }
                // Restores false, the value the guard above proved it had before the pass.
                CurrentProject.Options.IgnoreCaseInNames = false;
            }

            // Create instances of MatchedColumns for unmatched columns
            //
            // First side (Source)

            foreach (SqlColumn sqlColumn1 in Table1.Columns)
            {
                if (!sqlColumn1.Matched)
                {
                    // Each leftover source column becomes a pair with a null destination.
                    CreateInstanceOfMatchedColumn(sqlColumn1, null);
                }
            }

            // Second side (Destination)
            foreach (SqlColumn sqlColumn2 in Table2.Columns)
            {
                if (!sqlColumn2.Matched)
                {
                    // Each leftover destination column becomes a pair with a null source.
                    CreateInstanceOfMatchedColumn(null, sqlColumn2);
                }
            }

            // Is there different column order
            columnsMatchedByDefault = true;
            // The flag starts true and flips only when a pair present on both sides keeps a
            // different name on each side.
            foreach (MatchedColumns mc in MatchedColumns.Values)
            {
                // The ordinal comparison is case-sensitive, so a pair named Id and ID counts as
                // renamed and clears the flag.
                if (mc.InBoth && String.Compare(mc.Column1.Name, mc.Column2.Name, StringComparison.Ordinal) != 0)
                {
                    columnsMatchedByDefault = false;
                    // One renamed pair settles the flag, so the scan stops at the first one.
                    return;
                }
            }
        }

        /// <summary>
        /// Compare table
        /// </summary>
        public override bool Compare()
        {
            // Free matched columns
            FreeMatchedColumns();

            // Match the tables columns
            MatchColumns();

            // Base Compare marks the object compared and sets different from DifferInternal. A
            // false result stops before any table-specific work.
            if (!base.Compare())
            {
                return false;
            }

            Compared = true;
            // The base value of different is discarded here. It is recomputed from Diff only when
            // the table exists on both sides, so a one-sided table ends with false.
            different = false;

            if (this.ObjectClass == SqlObjClass.Table)
            {
                // The as casts give null for objects that are not Sql2016Table, and the side flags
                // null out a missing side.
                Sql2016Table sourceTable = this.InSource ? this.SourceObject as Sql2016Table : null;
                Sql2016Table destinationTable = this.InDestination ? this.DestinationObject as Sql2016Table : null;

                if ((sourceTable is object && sourceTable.HistoryTable is object) || (destinationTable is object && destinationTable.HistoryTable is object))
                {
                    // A history wrapper is built when either side has a history table; the other
                    // side of the wrapper may be null.
                    this.HistoryTable = new CatalogTable(sourceTable?.HistoryTable, destinationTable?.HistoryTable, this.CurrentProject);
                }
            }

            if (InBoth)
            {
                if (Diff.Get(CatalogObjects.DiffCode.Columns))
                {
                    // If all columns are pairs
                    int similarColumnsCount = 0;
                    // Counts pairs flagged SimilarColumns. For example, three pairs all similar
                    // with IgnoreColumnOrders on clears the Columns flag, while two similar out of
                    // three keeps it. With no pairs the count 0 equals 0, so the flag is also
                    // cleared when the option is on.
                    foreach (MatchedColumns mc in MatchedColumns.Values)
                    {
                        if (mc.SimilarColumns)
                        {
                            similarColumnsCount++;
                        }
                    }

                    if (similarColumnsCount == MatchedColumns.Count && CurrentProject.Options.IgnoreColumnOrders)
                    {
                        Diff.Set(CatalogObjects.DiffCode.Columns, false);
                    }
                }

                // In case of system-versioned temporal table process its history table
                if (HistoryTable != null)
                {
                    // The history table is compared only inside InBoth, so a wrapper built for a
                    // one-sided table is never compared by this method.
                    this.HistoryTable.Compare();
                }

                // Set objects status different or not
                different = Diff.HasDifferences;
            }

            return true;
        }
        #endregion ...Public methods...

        #region ...Private methods...

        /// <summary>
        /// Create instance of MatchedColumns object
        /// </summary>
        /// <param name="col1">First column for matching</param>
        /// <param name="col2">Second column for matching</param>
        void CreateInstanceOfMatchedColumn(SqlColumn col1, SqlColumn col2)
        {
            // Create object
            MatchedColumns mc = new MatchedColumns(this, col1, col2, CurrentProject);

            // Add it to collection
            if (!MatchedColumns.ContainsKey(mc.CollectionKey))
            {
                // A pair whose key is already present is dropped without error, so the first pair
                // stored under a key wins.
                MatchedColumns.Add(mc.CollectionKey, mc);
            }
        }

        bool NamesAreSimilar(string name1, string name2)
        {
            // Uses the fuzzy score when AssociateSimilar is on, otherwise plain name equality
            // under the project's case option.
            if (CurrentProject.Options.AssociateSimilar)
            {
                // The IndistinctMatching score must reach DegreeOfSimilarity; a score exactly
                // equal to it counts as similar.
                return SimilarStrings.IndistinctMatching(name1, name2) >= CurrentProject.Options.DegreeOfSimilarity;
            }
            else
            {
                return CurrentProject.CaseOptedEqualNames(name1, name2);
            }
        }

        #endregion ...Private methods... 
    }
}
