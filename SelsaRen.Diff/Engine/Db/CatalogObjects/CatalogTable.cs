/*
 * Builds the synchronization script and the user-facing warnings for one table that has been
 * matched between a source and a destination database. Synchronize is the entry point: it first
 * runs the warning detector, then chooses one path. A table that differs is either fully recreated
 * or altered in place; a destination-only table is dropped; a source-only table is created; a
 * table marked for both drop and create is recreated. The GenerateWarnings methods inspect the
 * source table against the scripting compatibility level or an Azure destination, and add entries
 * to the shared CurrentProject.Warnings list. Trigger helpers and CanUseRename let recreation
 * decisions spread to dependent triggers and choose how the table is rebuilt.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Data.SqlClient;
using System.IO;
using SelsaRen.Common.Scripting;
using SelsaRen.Common.Shared;
using SelsaRen.Diff.Engine.Helper;
using SelsaRen.Diff.Engine.Comments;

namespace SelsaRen.Diff.Engine.Db.CatalogObjects
{
    public sealed partial class CatalogTable : CatalogObject
    {
        #region Properities
        /// <summary>
        /// Adds the warnings that explain why a full table recreate is needed, in a fixed priority
        /// order. If any NOT NULL column without a default is being added, only those warnings are
        /// raised. Otherwise the first matching table-level cause (filegroup, ANSI, identity) gives
        /// one warning and stops. If none matches, XML schema warnings are added, followed by one
        /// of column data loss, column order or generic table data loss. For example, a new source
        /// column of type int NOT NULL with no default gives one AddNotNullColumnWithoutDefault
        /// warning and nothing else.
        /// </summary>
        private void ProduceWarningForFullRecreating()
        {
            bool bWarning = false;
            foreach (MatchedColumns item in MatchedColumns.Values)
            {
                // Because of short-circuit evaluation, ColumnDestination is read only when the
                // column exists on both sides.
                if (item.InSourceOnly || (item.InBoth && item.ColumnDestination.IsNullable))
                {
                    // Identity, computed, nullable and defaulted columns can be filled by the
                    // server during the rebuild, so they are skipped.
                    if (item.ColumnSource.IsIdentity || item.ColumnSource.IsComputed || item.ColumnSource.IsNullable ||
                        item.ColumnSource.DefaultConstraint != null ||
                        item.ColumnSource.DefaultId > 0)
                        continue;
                    CurrentProject.Warnings.Add(SelsaRen.Diff.Engine.Comments.WarningType.AddNotNullColumnWithoutDefault,
                        item.ColumnSource.Name,
                        this.QualifiedNameSource,
                        this.TableSource);
                    // The flag is set inside the loop so that every offending column is reported
                    // before the early return.
                    bWarning = true;
                }
            }
            if (bWarning)
                return;
            // Filegroup, ANSI and identity differences are checked in this order, and each one
            // returns after its warning, so at most one of them is reported.
            if (DiffFilegroups)
            {
                CurrentProject.Warnings.Add(SelsaRen.Diff.Engine.Comments.WarningType.AlteringFilegroup,
                    this.TableDestination.QualifiedName, this.Table1);
                return;
            }
            else if (DiffAnsi)
            {
                CurrentProject.Warnings.Add(SelsaRen.Diff.Engine.Comments.WarningType.TableDataLoss,
                    this.Table1.Name, this.Table1);
                return;
            }
            else if (DiffIdentities)
            {
                CurrentProject.Warnings.Add(SelsaRen.Diff.Engine.Comments.WarningType.AlteringIdentity,
                    TableDestination.IdentityColumn != null ? TableDestination.IdentityColumn.Name : TableSource.IdentityColumn.Name,
                    TableDestination.QualifiedName, TableDestination);
                return;
            }
            // XML schema warnings do not return, so they are added together with the column-level
            // warning chosen below.
            if (this.DiffXmlSchemasInColumns)
            {
                foreach (MatchedColumns item in MatchedColumns.Values)
                {
                    if (item.InBoth)
                    {
                        Sql2005Column column1 = item.ColumnSource as Sql2005Column;
                        Sql2005Column column2 = item.ColumnDestination as Sql2005Column;
                        // Both casts must succeed, which means only columns of the Sql2005Column
                        // type or a type derived from it are compared.
                        if (column1 != null && column2 != null && column1.XmlCollectionName != column2.XmlCollectionName)
                        {
                            CurrentProject.Warnings.Add(SelsaRen.Diff.Engine.Comments.WarningType.CannotAlterColumnWithXmlSchema,
                                SqlHelper.SquareQuoted(column2.Name), column2.Parent.QualifiedName, column2.Parent as SqlObject);
                        }
                    }
                }
            }
            if (this.HasColumnsToRecreate)
            {
                foreach (MatchedColumns item in MatchedColumns.Values)
                {
                    // A column that is both dropped and created without being computed loses its
                    // data. Computed columns are left out because their values are recalculated.
                    if (item.TypeOfChanging.CheckBit(TypeOfChange.Drop) && item.TypeOfChanging.CheckBit(TypeOfChange.Create) && !item.TypeOfChanging.CheckBit(TypeOfChange.Computed))
                    {
                        CurrentProject.Warnings.Add(SelsaRen.Diff.Engine.Comments.WarningType.ColumnDataLoss, item.ColumnDestination.Parent.QualifiedName, SqlHelper.SquareQuoted(item.ColumnDestination.Name), item.ColumnDestination.Parent as SqlObject);
                    }
                }
            }
            else if (!this.CurrentProject.Options.IgnoreColumnOrders &&
                     ((ColumnOrderChanged && DiffColumns) || this.HasComputedColumnsToCreate))
            {
                CurrentProject.Warnings.Add(SelsaRen.Diff.Engine.Comments.WarningType.ColumnOrderChanged,
                    this.TableDestination.QualifiedName, TableDestination);
            }
            else
            {
                // This is the fallback when no more specific cause was found, so a full recreate
                // always produces at least one warning from this chain.
                CurrentProject.Warnings.Add(SelsaRen.Diff.Engine.Comments.WarningType.TableDataLoss,
                    this.Table1.Name, this.Table1);
            }
        }

        /// <summary>
        /// Reads the identity bit from the inherited Diff flags. It is used above to pick the
        /// identity warning.
        /// </summary>
        private bool DiffIdentities
        {
        get
        {
            return base.Diff.Get(DiffCode.Identities);
        }
        }

        #endregion

        #region Public Methods
        /// <summary>
        /// Writes the drop or before part first and the create or after part second, then flushes.
        /// The foreign key part is not written here; it is returned through fkPart so the caller
        /// can emit it later.
        /// </summary>
        public void SyncScriptTable(StreamWriter scriptStream, out string fkPart)
        {
            string before;
            string after;
            this.Synchronize(out before, out after, out fkPart);
            scriptStream.Write(before);
            scriptStream.Write(after);

            scriptStream.Flush();
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// When the table exists on both sides and will be recreated, any matched trigger on the
        /// destination table that was compared and found different is forced to be dropped and
        /// created again.
        /// </summary>
        private void UpdateTriggerObjectsActionForRecreateTable()
        {
            if (InBoth)
            {
                foreach (SqlTrigger trigger in TableDestination.Triggers)
                {
                    // The catalog key is built from object class, owner and name. A trigger that
                    // is missing from the catalog, or that is not a CatalogObject, is skipped by
                    // the null check.
                    CatalogObject co = CurrentProject.Catalog.Objects[MatchedObjectsCollection.BuildCollectionKey(SqlObjClass.Trigger, trigger.Owner,trigger.Name)] as CatalogObject;
                    if (co != null && co.Compared && co.InBoth && co.Different)
                    {
                        co.EnforceCreate = true;
                        co.EnforceDrop = true;
                    }
                }
            }
        }

        /// <summary>
        /// Same trigger update as above, but run when the table exists only in the destination and
        /// is being dropped.
        /// </summary>
        private void UpdateTriggerObjectsActionForDropTable()
        {
            if (InDestinationOnly)
            {
                foreach (SqlTrigger trigger in TableDestination.Triggers)
                {
                    CatalogObject co = CurrentProject.Catalog.Objects[MatchedObjectsCollection.BuildCollectionKey(SqlObjClass.Trigger, trigger.Owner, trigger.Name)] as CatalogObject;
                    if (co != null && co.Compared && co.InBoth && co.Different)
                    {
                        co.EnforceCreate = true;
                        co.EnforceDrop = true;
                    }
                }
            }
        }

        /// <summary>
        /// A system-versioned table must have versioning turned off before it or its history table
        /// can be dropped, so that statement is written first. The history table is dropped next
        /// and the table itself last.
        /// </summary>
        private void ScriptDrop(SqlTable t, StreamWriter script)
        {
            Sql2016Table table2016 = t as Sql2016Table;
            if (table2016 != null && table2016.IsSystemVersioned)
            {
                script.Write("ALTER TABLE {0} SET(SYSTEM_VERSIONING = OFF){1}", t.QualifiedName, t.Formater.Delimiter);
                if (table2016.HistoryTable != null)
                    table2016.HistoryTable.ScriptDrop(script);
            }
            t.ScriptDrop(script);
        }
        /// <summary>
        /// Runs the stream-based ScriptDrop against an in-memory buffer and returns the text. The
        /// writer is flushed so its buffered bytes reach the memory stream, and the stream is
        /// rewound to position 0 before being read. The writer is closed only after the string has
        /// been taken.
        /// </summary>
        private void ScriptDrop(SqlTable t, out string script)
        {
            script = string.Empty;
            MemoryStream oMemoryStream = new MemoryStream();
            StreamWriter sw = new StreamWriter(oMemoryStream, t.Formater.Options.ScriptEncoding);
            ScriptDrop(t, sw);
            sw.Flush();
            oMemoryStream.Seek(0, SeekOrigin.Begin);
            ScriptFormatProvider.MemoryStreamToString(oMemoryStream, out script);
            sw.Close();
        }

        #endregion
        #region Sync methods
        /// <summary>
        /// Fills the before, after and fkPart scripts for this table and always returns true. All
        /// three start empty, so a table that matches none of the cases below produces no script.
        /// </summary>
        public bool Synchronize(out string before, out string after, out string fkPart)
        {
            before = "";
            after = "";
            fkPart = "";

            #region Detect Warnings
            // Warnings are detected before any script is built, and whichever path runs below can
            // add more.
            WarningDetector.DetectWarnings(this);
            #endregion
            #region Different

            // A table marked for forced drop or create is not handled here, even when it is
            // different; it falls through to the drop-and-create branch.
            if (this.Different && !EnforceDrop && !EnforceCreate)
            {
                // Mapped owners are switched on only while the script is generated. The finally
                // block turns them off again even when recreation throws.
                CurrentProject.Options.UseMappedOwners = true;
                try
                {
                    if (NeedFullRecreate)
                    {
                        FullRecreateTable(out before, out after, out fkPart, true);
                    }
                    else
                    {
                        // The light path matches the members before the in-place alter script is
                        // generated, so SyncLightCase works on up-to-date matches.
                        MatchMembers();
                        SyncLightCase(out before, out after, out fkPart);
                    }
                }
                finally
                {
                    CurrentProject.Options.UseMappedOwners = false;
                }
            }

            #endregion
            #region Drop
            else if (InDestinationOnly)
            {
                CurrentProject.Warnings.Add(WarningType.TableDataLoss, this.TableDestination.Name, this.TableDestination);
                // Drop statements go into the before script, so they run ahead of any creates.
                ScriptDrop(this.TableDestination, out before);
            }
            #endregion
            #region Create
            else if (InSourceOnly)
            {
                // Create statements go into the after script. Foreign keys are returned separately
                // so they can be added once the referenced tables exist.
                this.TableSource.ScriptCreate(out after, out fkPart);
            }
            #endregion
            #region Drop & Create
            else if (EnforceDrop && EnforceCreate)
            {
                CurrentProject.Warnings.Add(WarningType.TableDataLoss, this.TableDestination.Name, this.TableDestination);
                if (EnforceCreate)
                {
                    CurrentProject.Options.UseMappedOwners = true;
                }

                try
                {
                    // Passing false here, instead of true as in the different-table path, changes
                    // how FullRecreateTable runs for a forced recreate.
                    FullRecreateTable(out before, out after, out fkPart, false);
                }
                finally
                {
                    CurrentProject.Options.UseMappedOwners = false;
                }

            }
            #endregion
            return true;
        }
        #endregion
        #region Detect warnings
        /// <summary>
        /// Generate warnings for table, which is in 2008 computability mode
        /// </summary>

        private void GenerateWarningsForTable2008()
        {
            // Warnings apply only when the table is being created or changed, so a table that
            // exists only in the destination has nothing to check.
            if (InDestinationOnly)
                return;

            Sql2008Table table2008 = TableSource as Sql2008Table;
            if (table2008 == null)
                return;

            // These checks apply only when scripting for a level below Sql2008. The Azure targets
            // are excluded by name, so they never receive these warnings whatever their enum
            // values compare to.
            if (table2008.Formater.Options.ScriptCompatibility < SqlServerType.Sql2008 &&
                table2008.Formater.Options.ScriptCompatibility != SqlServerType.Azure &&
                table2008.Formater.Options.ScriptCompatibility != SqlServerType.Azure12)
            {
                #region Data compression
                // The compression check is skipped when filegroups are ignored. The break after
                // the first partition whose compression is not NONE (compared without case) limits
                // the warning to one per table.
                if (!this.CurrentProject.Options.IgnoreFileGroups)
                {
                    foreach (Sql2008Partition p in table2008.PhysicalPartitions)
                    {
                        if (string.Compare(p.DataCompression, "NONE", StringComparison.OrdinalIgnoreCase) != 0)
                        {
                            CurrentProject.Warnings.Add(WarningType.DataCompressionIsNotSupportedIn2005,
                                TableSource.QualifiedName, TableSource);
                            break;
                        }
                    }
                }
                #endregion
                #region Change tracking
                if (table2008.ChangeTrackingEnabled)
                {
                    CurrentProject.Warnings.Add(WarningType.ChangeTrackingIsNotSupportedIn2005,
                        TableSource.QualifiedName, TableSource);
                }
                #endregion

                #region by columns
                // For a changed table only the columns being created or altered are checked, and
                // against fewer properties than the branch below. Unchanged columns already exist
                // on the destination.
                if (this.Different)
                {
                    foreach (MatchedColumns matchColumns in MatchedColumns.Values)
                    {
                        if (matchColumns.TypeOfChanging.CheckBit(TypeOfChange.Create) ||
                            matchColumns.TypeOfChanging.CheckBit(TypeOfChange.Alter))
                        {
                            // SubObjSource is cast rather than ColumnSource, and columns that are
                            // not Sql2008Column produce no warning.
                            Sql2008Column column = matchColumns.SubObjSource as Sql2008Column;
                            if (column != null)
                            {
                                if (column.IsSparse)
                                {
                                    CurrentProject.Warnings.Add(WarningType.SparsePropertyIsNotSupportedIn2005,
                                        matchColumns.ColumnSource.Name,
                                        TableSource.QualifiedName, TableSource);
                                }
                                if (column.IsColumnSet)
                                {
                                    CurrentProject.Warnings.Add(WarningType.ColumnSetPropertyIsNotSupportedIn2005,
                                        matchColumns.ColumnSource.Name,
                                        TableSource.QualifiedName, TableSource);
                                }
                                if (column.NativeTypeId == 42)
                                {
                                    CurrentProject.Warnings.Add(WarningType.DateTime2TypeIsNotSupportedIn2005,
                                        matchColumns.ColumnSource.Name,
                                        TableSource.QualifiedName, TableSource);
                                }
                                if (column.NativeTypeId == 43)
                                {
                                    CurrentProject.Warnings.Add(WarningType.DateTimeOffsetTypeIsNotSupportedIn2005,
                                        matchColumns.ColumnSource.Name,
                                        TableSource.QualifiedName, TableSource);
                                }
                            }
                        }
                    }
                }
                else if (InSource)
                {
                    foreach (SqlColumn c in TableSource.Columns)
                    {
                        Sql2008Column column = c as Sql2008Column;
                        if (column != null)
                        {
                            if (column.IsSparse)
                            {
                                CurrentProject.Warnings.Add(WarningType.SparsePropertyIsNotSupportedIn2005,
                                    c.Name, TableSource.QualifiedName, TableSource);
                            }
                            if (column.IsColumnSet)
                            {
                                CurrentProject.Warnings.Add(WarningType.ColumnSetPropertyIsNotSupportedIn2005,
                                    c.Name, TableSource.QualifiedName, TableSource);
                            }

                            if (column.IsFilestream)
                            {
                                CurrentProject.Warnings.Add(WarningType.FileStreamPropertyIsNotSupportedIn2005,
                                    c.Name, TableSource.QualifiedName, TableSource);
                            }

                            if (column.NativeTypeId == 240)
                            {
                                // CLR
                                if (column.UserTypeId == 128 || column.UserTypeId == 129 || column.UserTypeId == 130)
                                {
                                    CurrentProject.Warnings.Add(WarningType.GeographyGeometryHierarchyIdTypesAreNotSupportedIn2005,
                                        c.Name, TableSource.QualifiedName, TableSource);
                                }
                            }
                            if (column.NativeTypeId == 42)
                            {
                                CurrentProject.Warnings.Add(WarningType.DateTime2TypeIsNotSupportedIn2005,
                                    c.Name, TableSource.QualifiedName, TableSource);
                            }
                            if (column.NativeTypeId == 43)
                            {
                                CurrentProject.Warnings.Add(WarningType.DateTimeOffsetTypeIsNotSupportedIn2005,
                                    c.Name, TableSource.QualifiedName, TableSource);
                            }
                            if (column.NativeTypeId == 40)
                            {
                                CurrentProject.Warnings.Add(WarningType.DateTypeIsNotSupportedIn2005,
                                    c.Name, TableSource.QualifiedName, TableSource);
                            }
                            if (column.NativeTypeId == 41)
                            {
                                CurrentProject.Warnings.Add(WarningType.TimeTypeIsNotSupportedIn2005,
                                    c.Name, TableSource.QualifiedName, TableSource);
                            }
                        }
                    }
                    // Indexes are checked only in this branch, so spatial indexes on a changed
                    // table are not reported.
                    foreach (SqlIndex i in table2008.Indexes)
                    {
                        Sql2008Index index = i as Sql2008Index;
                        if (index != null && index.IsSpatialIndex)
                        {
                            CurrentProject.Warnings.Add(WarningType.SpatialIndexIsNotSupportedIn2005,
                                index.Name, TableSource.QualifiedName, TableSource);
                        }
                    }

                }
                #endregion
            }
        }
        /// <summary>
        /// Generate warnings for table, which is in >= 2014 computability mode
        /// </summary>

        private void GenerateWarningsForTable2014()
        {
            // Reports memory-optimized source tables when the scripting compatibility is below
            // Sql2014. Destination-only tables are skipped.
            if (InDestinationOnly)
                return;
            Sql2014Table table2014 = TableSource as Sql2014Table;
            if (table2014 != null && table2014.IsMemoryOptimized && table2014.Formater.Options.ScriptCompatibility < SqlServerType.Sql2014)
            {
                CurrentProject.Warnings.Add(WarningType.MemoryOptimizedTableIsNotSupported,
                    table2014.QualifiedName, table2014);
            }
        }
        /// <summary>
        /// Generate warnings for table, which is in </= 2008 computability mode
        /// </summary>

        private void GenerateWarningsForTable2011()
        {
            // This applies only to tables matched on both sides, and only when at least one side
            // is a file table.
            if (!InBoth)
                return;
            Sql2012Table table2012Source = this.TableSource as Sql2012Table;
            Sql2012Table table2012Destination = this.TableDestination as Sql2012Table;
            bool fileTableInSource = table2012Source != null && table2012Source.IsFileTable;
            bool fileTableInDestination = table2012Destination != null && table2012Destination.IsFileTable;
            if (!fileTableInSource && !fileTableInDestination)
                return;
            // A level below Sql2012 produces a warning only when the two sides disagree. If both
            // sides are file tables, no warning is added.
            if (this.TableSource.Formater.Options.ScriptCompatibility < SqlServerType.Sql2012)
            {
                if (fileTableInSource && !fileTableInDestination)
                {
                    CurrentProject.Warnings.Add(WarningType.FileTableIsNotSupportedIn2008,
                        TableSource.QualifiedName, TableSource);
                }
                if (!fileTableInSource && fileTableInDestination)
                {
                    CurrentProject.Warnings.Add(WarningType.NotFileTableCannotBeConvertedToFileTable,
                        TableSource.QualifiedName, TableSource);
                }
            }
        }

        /// <summary>
        /// Returns true when the table's data filegroup is set and is not "primary"
        /// (case-insensitive). For tables that are not file tables, the same test is also applied
        /// to the image filegroup. For example, data "PRIMARY" with image "LOBDATA" gives true for
        /// an ordinary table and false for a file table.
        /// </summary>
        internal static bool HasFilegroup(SqlTable table)
        {
            if (!string.IsNullOrEmpty(table.FileGroupName) && string.Compare(table.FileGroupName, "primary", true) != 0)
            {
                return true;
            }
            Sql2012Table table2012 = table as Sql2012Table;
            if (table2012 == null || !table2012.IsFileTable)
            {
                if (!string.IsNullOrEmpty(table.FileGroupImageName) && string.Compare(table.FileGroupImageName, "primary", true) != 0)
                {
                    return true;
                }
            }
            return false;
        }

        private void GenerateWarningsForTableAzure()
        {
            // Every check here depends on the destination database version, not on the scripting
            // compatibility used by the methods above.
            if (CurrentProject.DestinationDatabase.DbVersion == SqlServerType.Azure ||
                CurrentProject.DestinationDatabase.DbVersion == SqlServerType.Azure12)
            {
                if (InSource)
                {
                    Sql2008Table table2008 = TableSource as Sql2008Table;
                    if (table2008 != null)
                    {
                        #region Data compression
                        // As in the 2008 checks, at most one compression warning is added per
                        // table, and none when filegroups are ignored.
                        if (!this.CurrentProject.Options.IgnoreFileGroups)
                        {
                            foreach (Sql2008Partition p in table2008.PhysicalPartitions)
                            {
                                if (string.Compare(p.DataCompression, "NONE", StringComparison.OrdinalIgnoreCase) != 0)
                                {
                                    CurrentProject.Warnings.Add(WarningType.DataCompressionIsNotSupportedInAzure,
                                        TableSource.QualifiedName, TableSource);
                                    break;
                                }
                            }
                        }
                        #endregion
                        #region Change tracking
                        if (table2008.ChangeTrackingEnabled)
                        {
                            CurrentProject.Warnings.Add(WarningType.ChangeTrackingIsNotSupportedInAzure,
                                TableSource.QualifiedName, TableSource);
                        }
                        #endregion
                    }
                }

                // Filegroups matter only when the table will be created or rebuilt: when it exists
                // only in the source, or when it differs and the change involves filegroups,
                // forced create or drop, or a full recreate.
                if (InSourceOnly || (Different && (DiffFilegroups || EnforceCreate || EnforceDrop || NeedFullRecreate)))
                {
                    if (HasFilegroup(TableSource))
                    {
                        CurrentProject.Warnings.Add(WarningType.CannotSyncFileGroupsToAzure, TableSource.QualifiedName, TableSource);
                    }
                }

                if (InSource)
                {
                    Sql2012Table table2012Source = this.TableSource as Sql2012Table;
                    bool fileTableInSource = table2012Source != null && table2012Source.IsFileTable;
                    if (fileTableInSource)
                    {
                        CurrentProject.Warnings.Add(WarningType.FileTableIsNotSupportedInAzure,
                            TableSource.QualifiedName, TableSource);
                        // For a file table, only the file table warning is given; the return skips
                        // the per-column filestream warnings.
                        return;
                    }
                    else
                    {

                        foreach (SqlColumn c in TableSource.Columns)
                        {
                            Sql2008Column column = c as Sql2008Column;
                            if (column != null && column.IsFilestream)
                            {
                                CurrentProject.Warnings.Add(WarningType.FileStreamPropertyIsNotSupportedInAzure,
                                    c.Name, TableSource.QualifiedName, TableSource);
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Generate warnings for table, which is in 2000 computability mode
        /// </summary>

        private void GenerateWarningsForTable2000()
        {
            // Same entry rules as the other checks: destination-only tables, and sources that are
            // not SqlTable, are skipped.
            if (InDestinationOnly)
                return;
            SqlTable t = TableSource as SqlTable;
            if (t == null)
                return;
            // Extended properties on statistics are reported for any level above Sql2000. The
            // break limits this to one warning per table.
            if (t.Formater.Options.ScriptCompatibility > SqlServerType.Sql2000)
            {
                #region Statistics (extended properties)
                foreach (SqlStatistics s in t.Statistics)
                {
                    if (s.ExProperties != null && s.ExProperties.Count > 0)
                    {
                        CurrentProject.Warnings.Add(SelsaRen.Diff.Engine.Comments.WarningType.ExtendedPropertiesForStatisticsAreNotSupportedInNot2000,
                            s.Name, t.QualifiedName, t);
                        break;
                    }
                }
                #endregion
            }

            // Column type checks apply below Sql2005, and Azure targets are excluded by name.
            if (t.Formater.Options.ScriptCompatibility < SqlServerType.Sql2005 &&
                t.Formater.Options.ScriptCompatibility != SqlServerType.Azure &&
                t.Formater.Options.ScriptCompatibility != SqlServerType.Azure12)
            {
                #region by columns
                if (Different)
                {
                    foreach (MatchedColumns matchColumns in MatchedColumns.Values)
                    {
                        if (matchColumns.TypeOfChanging.CheckBit(TypeOfChange.Create) ||
                            matchColumns.TypeOfChanging.CheckBit(TypeOfChange.Alter))
                        {
                            Sql2005Column column = matchColumns.SubObjSource as Sql2005Column;
                            if (column != null)
                            {
                                if (column.ClassOfThisNativeType == ClassOfNativeType.Character ||
                                    column.ClassOfThisNativeType == ClassOfNativeType.Binary)
                                {
                                    // A length of -1 on a character or binary column is what
                                    // triggers the max-length warning. Fixed lengths such as 50
                                    // pass.
                                    if (column.Length == -1)
                                    {
                                        CurrentProject.Warnings.Add(WarningType.DataTypeWithMaxLengthIsNotSupportedIn2000,
                                            matchColumns.ColumnSource.Name,
                                            t.QualifiedName, t);
                                    }
                                }
                                // Here the type id is read from ColumnSource, while the max-length
                                // test above reads the cast SubObjSource.
                                if (matchColumns.ColumnSource.NativeTypeId == 241)
                                {
                                    //XML
                                    CurrentProject.Warnings.Add(WarningType.XmlTypeIsNotSupportedIn2000,
                                        matchColumns.ColumnSource.Name,
                                        t.QualifiedName, t);
                                }
                            }
                        }
                    }
                }
                else if (InSource)
                {
                    // For a table that is not different, every column of the source is checked
                    // with the same two tests.
                    foreach (SqlColumn c in t.Columns)
                    {
                        Sql2005Column column = c as Sql2005Column;
                        if (column != null)
                        {
                            if (column.ClassOfThisNativeType == ClassOfNativeType.Character ||
                                column.ClassOfThisNativeType == ClassOfNativeType.Binary)
                            {
                                if (column.Length == -1)
                                {
                                    CurrentProject.Warnings.Add(WarningType.DataTypeWithMaxLengthIsNotSupportedIn2000,
                                        column.Name,
                                        t.QualifiedName, t);
                                }
                            }
                            if (column.NativeTypeId == 241)
                            {
                                //XML
                                CurrentProject.Warnings.Add(WarningType.XmlTypeIsNotSupportedIn2000,
                                    column.Name,
                                    t.QualifiedName, t);
                            }
                        }
                    }
                }
                #endregion
            }
        }


        /// <summary>
        /// Decides whether the table can be rebuilt by renaming; any one of the conditions below
        /// returning false rules it out. A pending drop-create of a column among the dependent
        /// actions forbids it, as does a filestream column that needs recreating or a
        /// memory-optimized destination table.
        /// </summary>
        bool CanUseRename
        {
            get
            {
                if (this.DependentActions.List.Count > 0)
                {
                    foreach (ScriptAction dependentAction in this.DependentActions.List.Values)
                    {
                        // The subobject's class is compared with the literal "Column", so other
                        // dependent actions do not block renaming.
                        if (dependentAction.ActionType == ScriptActionType.DropCreate && dependentAction.SubObject.ObjectClassName == "Column")
                            return false;
                    }
                }
                if (NeedRecreateFilestreamColumns)
                    return false;
                // Memory optimization is checked only on the destination side, because that is the
                // object being rebuilt.
                if (InDestination)
                {
                    Sql2014Table destSql2014Table = this.DestinationObject as Sql2014Table;
                    if (destSql2014Table != null && destSql2014Table.IsMemoryOptimized)
                        return false;
                }
                return true;
            }
        }

        #endregion
    }
}
