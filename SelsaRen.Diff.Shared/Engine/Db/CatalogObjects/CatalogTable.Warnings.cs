/*
 * Builds the synchronization SQL for one compared table and collects compatibility and data-loss
 * warnings about it. Synchronize is the entry point. It runs the warning detector, then picks a
 * path from the table's match state: full or light rebuild for a differing table, a drop for a
 * destination-only table, a create for a source-only table. It returns the SQL split into before,
 * after and foreign-key parts, which SyncScriptTable writes to a stream. The GenerateWarningsFor*
 * methods compare the source table with the script compatibility level or the destination engine
 * and add entries to CurrentProject.Warnings, which is shared project state, as is the
 * UseMappedOwners option that Synchronize switches on only while a rebuild script is produced.
 */
using System;
using System.Collections.Generic;
using System.IO;

using SelsaRen.Diff.Shared.Engine.Comments;
using SelsaRen.Diff.Shared.Engine.Helper;

using SelsaRen.Common.Scripting;
using SelsaRen.Common.MergeDiff;
using SelsaRen.Common.MsSQL;

using DevExpress.XtraEditors;
using DevExpress.Utils;

namespace SelsaRen.Diff.Shared.Engine.Db.CatalogObjects
{
	public sealed partial class CatalogTable: CatalogObject
	{
		/// <summary>
		/// True when this table's diff flags include the Identities code; used as the
		/// third-priority reason in ProduceWarningForFullRecreating.
		/// </summary>
		private bool DiffIdentities => Diff.Get(CatalogObjects.DiffCode.Identities);

		/// <summary>
		/// Column-level not-null losses are checked first and, if any are found, replace the single
		/// table-level reason chosen below. Example: a column new in source that is not identity,
		/// not computed, not nullable, has no default constraint and DefaultId 0 yields
		/// AddNotNullColumnWithoutDefault and the method returns.
		/// </summary>
		private void ProduceWarningForFullRecreating()
		{
			bool isDataLossProduced = false;

			foreach (MatchedColumns matchedColumn in MatchedColumns.Values)
			{
				// A column in both tables qualifies only when the destination copy allows nulls,
				// so together with the source test below this catches a nullable column turning
				// NOT NULL as well as a newly added one.
				if (matchedColumn.InSourceOnly || ((matchedColumn.InBoth) && (matchedColumn.ColumnDestination.IsNullable == true)))
				{
					// A column is flagged only when nothing else would fill it: not identity, not
					// computed, not nullable, no default constraint and a DefaultId that is not
					// positive.
					if (matchedColumn.ColumnSource.IsIdentity == false
						&& matchedColumn.ColumnSource.IsComputed == false
						&& matchedColumn.ColumnSource.IsNullable == false
						&& (matchedColumn.ColumnSource.DefaultConstraint is null)
						&& matchedColumn.ColumnSource.DefaultId <= 0)
					{
						CurrentProject.Warnings.Add(WarningType.AddNotNullColumnWithoutDefault, matchedColumn.ColumnSource.Name, QualifiedNameSource, TableSource);
						// The loop keeps going after a hit so that every such column gets its own
						// warning.
						isDataLossProduced = true;
					}
				}
			}

			// Once a not-null loss is reported, none of the general reasons below is added.
			if (isDataLossProduced)
				return;

			// The else-if chain reports only the first reason that applies; if filegroups and ANSI
			// settings both differ, only AlteringFilegroup is added.
			if (DiffFilegroups)
				CurrentProject.Warnings.Add(WarningType.AlteringFilegroup, TableDestination.QualifiedName, Table1);
			else if (DiffAnsi)
				CurrentProject.Warnings.Add(WarningType.TableDataLoss, Table1.Name, Table1);
			else if (DiffIdentities)
				CurrentProject.Warnings.Add(WarningType.AlteringIdentity, TableDestination.IdentityColumn != null ? TableDestination.IdentityColumn.Name : TableSource.IdentityColumn.Name, TableDestination.QualifiedName, TableDestination);
			else
			{
				// The XML schema check is not exclusive: it runs in addition to the recreate or
				// column-order branch that follows. Only columns present on both sides, with both
				// sides typed as Sql2005Column, are compared.
				if (DiffXmlSchemasInColumns)
					foreach (MatchedColumns col in MatchedColumns.Values)
					{
						if (col.InBoth)
						{
							Sql2005Column sourceColumn = col.ColumnSource as Sql2005Column;
							Sql2005Column destinationColumn = col.ColumnDestination as Sql2005Column;

							// Plain string inequality, so a null collection on one side and a name
							// on the other counts as a change.
							if (sourceColumn != null && destinationColumn != null && sourceColumn.XmlCollectionName != destinationColumn.XmlCollectionName)
								CurrentProject.Warnings.Add(WarningType.CannotAlterColumnWithXmlSchema,
															SqlHelper.SquareQuoted(destinationColumn.Name),
															destinationColumn.Parent.QualifiedName,
															destinationColumn.Parent as SqlObject);

						}
					}

				// When columns are recreated, each dropped-and-created column gets its own
				// ColumnDataLoss entry and no table-level warning is added here.
				if (HasColumnsToRecreate)
				{
					foreach (MatchedColumns col in MatchedColumns.Values)
					{
						// A column that is dropped and created again (and is not computed) loses its data
						if ((col.TypeOfChanging & TypeOfChange.Drop) == TypeOfChange.Drop &&
								(col.TypeOfChanging & TypeOfChange.Create) == TypeOfChange.Create &&
								!((col.TypeOfChanging & TypeOfChange.Computed) == TypeOfChange.Computed))
						{
							CurrentProject.Warnings.Add(WarningType.ColumnDataLoss,
														col.ColumnDestination.Parent.QualifiedName,
														SqlHelper.SquareQuoted(col.ColumnDestination.Name),
														col.ColumnDestination.Parent as SqlObject);
						}
					}
				}
				else if (CurrentProject.Options.IgnoreColumnOrders == false)
				{
					// With column order honoured, a reorder together with column diffs, or new
					// computed columns, is reported as ColumnOrderChanged; any other case falls
					// back to a table-level TableDataLoss, as it does when column order is
					// ignored.
					if ((ColumnOrderChanged && DiffColumns) || HasComputedColumnsToCreate)
						CurrentProject.Warnings.Add(WarningType.ColumnOrderChanged, TableDestination.QualifiedName, TableDestination);
					else
						CurrentProject.Warnings.Add(WarningType.TableDataLoss, Table1.Name, Table1);
				}
				else
					CurrentProject.Warnings.Add(WarningType.TableDataLoss, Table1.Name, Table1);
			}
		}

		/// <summary>
		/// Writes before then after; fkPart goes back to the caller instead of into the stream, so
		/// the caller decides where the foreign keys land.
		/// </summary>
		public void SyncScriptTable(StreamWriter scriptStream, out string fkPart)
		{
			Synchronize(out var before, out var after, out fkPart);
			scriptStream.Write(before);
			scriptStream.Write(after);
			// Flush pushes the text to the underlying stream; the writer is not closed, so the
			// caller keeps ownership of it.
			scriptStream.Flush();
		}

		/// <summary>
		/// For a table present on both sides, forces drop and create on each destination trigger
		/// whose catalog entry was compared, exists on both sides and differs. Entries are found by
		/// a key built from object class, owner and name; the as-cast and null check skip entries
		/// that are not CatalogObject.
		/// </summary>
		private void UpdateTriggerObjectsActionForRecreateTable()
		{
			if (InBoth)
			{
				foreach (SqlTrigger tr in TableDestination.Triggers)
				{
					CatalogObject i = CurrentProject.Catalog.Objects[MatchedObjectsCollection.BuildCollectionKey(SqlObjClass.Trigger, tr.Owner, tr.Name)] as CatalogObject;

					if (i != null && i.Compared && i.InBoth && i.Different)
					{
						i.EnforceCreate = true;
						i.EnforceDrop = true;
					}
				}
			}
		}

		private void UpdateTriggerObjectsActionForDropTable()
		{
			if (InDestinationOnly)
			{
				foreach (SqlTrigger tr in TableDestination.Triggers)
				{
					CatalogObject i = CurrentProject.Catalog.Objects[MatchedObjectsCollection.BuildCollectionKey(SqlObjClass.Trigger, tr.Owner, tr.Name)] as CatalogObject;

					if (i != null && i.Compared && i.InBoth && i.Different)
					{
						i.EnforceCreate = true;
						i.EnforceDrop = true;
					}
				}
			}
		}

		/// <summary>
		/// For a system-versioned table, versioning is switched off first and the history table is
		/// dropped before the main table, since neither can be dropped while versioning is on.
		/// </summary>
		private void ScriptDrop(SqlTable t, StreamWriter script)
		{
			Sql2016Table table2016 = t as Sql2016Table;
			if (table2016 != null && table2016.IsSystemVersioned)
			{
				// The formatter's delimiter ends the statement so the next script text starts
				// cleanly.
				script.Write("ALTER TABLE {0} SET(SYSTEM_VERSIONING = OFF){1}", t.QualifiedName, t.Formater.Delimiter);
				if (table2016.HistoryTable != null)
					table2016.HistoryTable.ScriptDrop(script);
			}

			t.ScriptDrop(script);
		}

		private void ScriptDrop(SqlTable t, out string script)
		{
			script = String.Empty;
			// The drop script is written to memory so it can be returned as a string. The writer
			// is flushed before the stream is rewound.
			MemoryStream msTmp = new MemoryStream();
			StreamWriter swScriptDrop = new StreamWriter(msTmp, t.Formater.Options.ScriptEncoding);

			ScriptDrop(t, swScriptDrop);

			swScriptDrop.Flush();
			msTmp.Seek(0, SeekOrigin.Begin);
			// Reads the rewound stream into the string; closing the writer afterwards also closes
			// the MemoryStream.
			ScriptFormatProvider.MemoryStreamToString(msTmp, out script);
			swScriptDrop.Close();
		}
		/// <summary>
		/// Always returns true. All three outputs start empty, so a state that scripts nothing
		/// yields three empty strings.
		/// </summary>
		public bool Synchronize(out string before, out string after, out string fkPart)
		{
			before = "";
			after = "";
			fkPart = "";

			// Warning detection runs before any scripting and in every match state.
			WarningDetector.DetectWarnings(this);

			// Taken only when the table differs and neither enforce flag is set; a differing table
			// with either flag set goes to the else chain.
			if (Different && EnforceDrop == false && EnforceCreate == false)
			{
				// UseMappedOwners is a shared project option. The finally block resets it to false
				// even if scripting throws; it resets to false rather than restoring the earlier
				// value.
				CurrentProject.Options.UseMappedOwners = true;
				try
				{
					if (NeedFullRecreate)
					{
						FullRecreateTable(out before, out after, out fkPart, true);
					}
					else
					{
						// MatchMembers is called only on the light path; the full-recreate path
						// does not call it here.
						MatchMembers();
						SyncLightCase(out before, out after, out fkPart);
					}

				}
				finally
				{
					CurrentProject.Options.UseMappedOwners = false;
				}

			}
			else
				if (InDestinationOnly)
			{
				// Dropping a destination-only table always records TableDataLoss, and the drop SQL
				// goes into before.
				CurrentProject.Warnings.Add(WarningType.TableDataLoss, TableDestination.Name, TableDestination);
				ScriptDrop(TableDestination, out before);
			}
			else
				if (InSourceOnly)
			{
				// A new table fills only after and fkPart; before stays empty.
				TableSource.ScriptCreate(out after, out fkPart);
			}
			else
			{
				// Reached when the table is in both and not on the light path; if only one enforce
				// flag is set, or none, nothing is scripted and all outputs stay empty.
				if (EnforceDrop && EnforceCreate)
				{
					CurrentProject.Warnings.Add(WarningType.TableDataLoss, TableDestination.Name, TableDestination);

					if (EnforceCreate)
						CurrentProject.Options.UseMappedOwners = true;
					try
					{
						FullRecreateTable(out before, out after, out fkPart, false);
					}
					finally
					{
						CurrentProject.Options.UseMappedOwners = false;
					}
				}
			}
			return true;
		}

		/// <summary>
		/// Runs only for a Sql2008Table source when the compatibility level is below Sql105 and not
		/// one of the Azure values. A differing table has only its created or altered columns
		/// checked. An unchanged table that is in source has every column checked, including
		/// filestream, spatial, date and time cases, and also its indexes.
		/// </summary>
		private void GenerateWarningsForTable2008()
		{
			if (InDestinationOnly)
				return;

			Sql2008Table table2008 = TableSource as Sql2008Table;
			if (table2008 == null)
				return;

			if (table2008.Formater.Options.ScriptCompatibility < SqlEngineVersion.Sql105 && table2008.Formater.Options.ScriptCompatibility != SqlEngineVersion.AzureV11
				&& table2008.Formater.Options.ScriptCompatibility != SqlEngineVersion.AzureV12)
			{
				if (CurrentProject.Options.IgnoreFileGroups == false)
				{
					foreach (Sql2008Partition part in table2008.PhysicalPartitions)
					{
						// Any partition whose compression is not NONE (case-insensitive) triggers
						// the warning; the break limits it to one per table.
						if (string.Compare(part.DataCompression, "NONE", StringComparison.OrdinalIgnoreCase) != 0)
						{
							CurrentProject.Warnings.Add(WarningType.DataCompressionIsNotSupportedIn2005, TableSource.QualifiedName, TableSource);
							break;
						}
					}
				}

				if (table2008.ChangeTrackingEnabled)
					CurrentProject.Warnings.Add(WarningType.ChangeTrackingIsNotSupportedIn2005, TableSource.QualifiedName, TableSource);

				if (Different)
				{
					// The flags are tested bitwise, so a column marked both Create and Alter is
					// checked once.
					foreach (MatchedColumns mc in MatchedColumns.Values)
						if ((mc.TypeOfChanging & TypeOfChange.Create) == TypeOfChange.Create || (mc.TypeOfChanging & TypeOfChange.Alter) == TypeOfChange.Alter)
						{
							Sql2008Column col = mc.SubObjSource as Sql2008Column;
							if (col != null)
							{
								if (col.IsSparse)
								{
									CurrentProject.Warnings.Add(WarningType.SparsePropertyIsNotSupportedIn2005, mc.ColumnSource.Name, TableSource.QualifiedName, TableSource);
								}
								if (col.IsColumnSet)
								{
									CurrentProject.Warnings.Add(WarningType.ColumnSetPropertyIsNotSupportedIn2005, mc.ColumnSource.Name, TableSource.QualifiedName, TableSource);
								}
								if (col.NativeTypeId == 42)		// date2
								{
									CurrentProject.Warnings.Add(WarningType.DateTime2TypeIsNotSupportedIn2005, mc.ColumnSource.Name, TableSource.QualifiedName, TableSource);
								}
								if (col.NativeTypeId == 43)		// datetimeoffset
								{
									CurrentProject.Warnings.Add(WarningType.DateTimeOffsetTypeIsNotSupportedIn2005, mc.ColumnSource.Name, TableSource.QualifiedName, TableSource);
								}
							}
						}
				}
				else
					if (InSource)
				{
					// For a table that is not different but exists in source, every column is
					// checked, not only changed ones.
					foreach (SqlColumn tableCol in TableSource.Columns)
					{
						Sql2008Column col = tableCol as Sql2008Column;
						if (col != null)
						{
							if (col.IsSparse)
							{
								CurrentProject.Warnings.Add(WarningType.SparsePropertyIsNotSupportedIn2005, tableCol.Name, TableSource.QualifiedName, TableSource);
							}
							if (col.IsColumnSet)
							{
								CurrentProject.Warnings.Add(WarningType.ColumnSetPropertyIsNotSupportedIn2005, tableCol.Name, TableSource.QualifiedName, TableSource);
							}
							if (col.IsFilestream)
							{
								CurrentProject.Warnings.Add(WarningType.FileStreamPropertyIsNotSupportedIn2005, tableCol.Name, TableSource.QualifiedName, TableSource);
							}
							if (col.NativeTypeId == 240)
							{
								if (col.UserTypeId == 128 || col.UserTypeId == 129 || col.UserTypeId == 130)	// geography, geometry & hierarchy id
								{
									CurrentProject.Warnings.Add(WarningType.GeographyGeometryHierarchyIdTypesAreNotSupportedIn2005, tableCol.Name, TableSource.QualifiedName, TableSource);
								}
							}
							if (col.NativeTypeId == 42)		// date2
							{
								CurrentProject.Warnings.Add(WarningType.DateTime2TypeIsNotSupportedIn2005, tableCol.Name, TableSource.QualifiedName, TableSource);
							}
							if (col.NativeTypeId == 43)		// datetimeoffset
							{
								CurrentProject.Warnings.Add(WarningType.DateTimeOffsetTypeIsNotSupportedIn2005, tableCol.Name, TableSource.QualifiedName, TableSource);
							}
							if (col.NativeTypeId == 40)		// date
							{
								CurrentProject.Warnings.Add(WarningType.DateTypeIsNotSupportedIn2005, tableCol.Name, TableSource.QualifiedName, TableSource);
							}
							if (col.NativeTypeId == 41)		// time
							{
								CurrentProject.Warnings.Add(WarningType.TimeTypeIsNotSupportedIn2005, tableCol.Name, TableSource.QualifiedName, TableSource);
							}
						}
					}
					// Spatial indexes are checked only on this unchanged-table path.
					foreach (SqlIndex ind in table2008.Indexes)
					{
						Sql2008Index ind2008 = ind as Sql2008Index;
						if (ind2008 != null && ind2008.IsSpatialIndex)
						{
							CurrentProject.Warnings.Add(WarningType.SpatialIndexIsNotSupportedIn2005, ind2008.Name, TableSource.QualifiedName, TableSource);
						}
					}
				}
			}
		}

		/// <summary>
		/// Adds a warning when a memory-optimized source table is scripted at a compatibility level
		/// below Sql120.
		/// </summary>
		private void GenerateWarningsForTable2014()
		{
			if (InDestinationOnly)
				return;

			Sql2014Table table = TableSource as Sql2014Table;
			if (table != null)
			{
				if (table.IsMemoryOptimized && table.Formater.Options.ScriptCompatibility < SqlEngineVersion.Sql120)
				{
					CurrentProject.Warnings.Add(WarningType.MemoryOptimizedTableIsNotSupported, table.QualifiedName, table);
				}
			}
		}

		/// <summary>
		/// Applies only to tables in both where at least one side is a file table, and only when
		/// the compatibility level is below Sql110. A file table on source only gives
		/// FileTableIsNotSupportedIn2008, on destination only
		/// NotFileTableCannotBeConvertedToFileTable, and on both sides nothing.
		/// </summary>
		private void GenerateWarningsForTable2011()
		{
			if (!InBoth) return;

			Sql2012Table sourceTable = TableSource as Sql2012Table;
			Sql2012Table destinationTable = TableDestination as Sql2012Table;
			bool isFileTableSource = sourceTable != null && sourceTable.IsFileTable;
			bool isFileTableDestination = destinationTable != null && destinationTable.IsFileTable;
			if (!isFileTableSource && !isFileTableDestination)
				return;

			if (TableSource.Formater.Options.ScriptCompatibility < SqlEngineVersion.Sql110)
			{
				if (isFileTableSource && !isFileTableDestination)
				{
					CurrentProject.Warnings.Add(WarningType.FileTableIsNotSupportedIn2008, TableSource.QualifiedName, TableSource);
				}
				if (!isFileTableSource && isFileTableDestination)
				{
					CurrentProject.Warnings.Add(WarningType.NotFileTableCannotBeConvertedToFileTable, TableSource.QualifiedName, TableSource);
				}
			}
		}

		/// <summary>
		/// True when the data filegroup is set and is not "primary" (the third argument makes the
		/// comparison case-insensitive). Example: FileGroupName "PRIMARY" and FileGroupImageName
		/// "FG2" give true for an ordinary table but false for a file table, whose image filegroup
		/// is skipped. Null or empty names count as no filegroup.
		/// </summary>
		internal static bool HasFilegroup(SqlTable table)
		{
			if (!string.IsNullOrEmpty(table.FileGroupName) && string.Compare(table.FileGroupName, "primary", true) != 0)
				return true;

			if (!(table is Sql2012Table sourceTable) || !sourceTable.IsFileTable)
			{
				if (!string.IsNullOrEmpty(table.FileGroupImageName) && string.Compare(table.FileGroupImageName, "primary", true) != 0)
					return true;
			}
			return false;
		}

		/// <summary>
		/// These checks depend on the destination database's version, not on the script
		/// compatibility level that the other GenerateWarningsFor* methods use.
		/// </summary>
		private void GenerateWarningsForTableAzure()
		{
			if (CurrentProject.DestinationDatabase.DbVersion == SqlEngineVersion.AzureV11 || CurrentProject.DestinationDatabase.DbVersion == SqlEngineVersion.AzureV12)
			{
				if (InSource)
				{
					if (TableSource is Sql2008Table table2008)
					{
						if (CurrentProject.Options.IgnoreFileGroups == false)
						{
							foreach (Sql2008Partition part in table2008.PhysicalPartitions)
							{
								if (string.Compare(part.DataCompression, "NONE", StringComparison.OrdinalIgnoreCase) != 0)
								{
									CurrentProject.Warnings.Add(WarningType.DataCompressionIsNotSupportedInAzure, TableSource.QualifiedName, TableSource);
									break;
								}
							}
						}

						if (table2008.ChangeTrackingEnabled)
							CurrentProject.Warnings.Add(WarningType.ChangeTrackingIsNotSupportedInAzure, TableSource.QualifiedName, TableSource);
					}
				}

				// Filegroups matter only for a new table or a differing table that will be rebuilt
				// or has filegroup changes.
				if (InSourceOnly || (Different && (DiffFilegroups || EnforceCreate || EnforceDrop || NeedFullRecreate)))
				{
					if (HasFilegroup(TableSource))
					{
						CurrentProject.Warnings.Add(WarningType.CannotSyncFileGroupsToAzure, TableSource.QualifiedName, TableSource);
					}
				}

				if (InSource)
				{
					if (TableSource is Sql2012Table sourceTable && sourceTable.IsFileTable)
					{
						CurrentProject.Warnings.Add(WarningType.FileTableIsNotSupportedInAzure, TableSource.QualifiedName, TableSource);
						// Returning here skips the per-column filestream warnings for a file
						// table, so it gets only this warning.
						return;
					}
					foreach (SqlColumn col in TableSource.Columns)
					{
						if (col is Sql2008Column column && column.IsFilestream)
						{
							CurrentProject.Warnings.Add(WarningType.FileStreamPropertyIsNotSupportedInAzure, col.Name, TableSource.QualifiedName, TableSource);
						}
					}
				}
			}
		}
		
		/// <summary>
		/// Holds two independent checks. Above Sql80, statistics carrying extended properties give
		/// one warning per table. Below Sql90 and not Azure, max-length and xml columns are
		/// checked, with the same changed-columns versus all-columns split as the 2008 checks.
		/// </summary>
		private void GenerateWarningsForTable2000()
		{
			if (InDestinationOnly)
				return;

			SqlTable sourceTable = TableSource;
			if (sourceTable == null)
				return;

			if (sourceTable.Formater.Options.ScriptCompatibility > SqlEngineVersion.Sql80)
			{
				foreach (SqlStatistics stat in sourceTable.Statistics)
				{
					if (stat.ExProperties != null && stat.ExProperties.Count > 0)
					{
						CurrentProject.Warnings.Add(WarningType.ExtendedPropertiesForStatisticsAreNotSupportedInNot2000, stat.Name, sourceTable.QualifiedName, sourceTable);
						break;
					}
				}
			}

			if (sourceTable.Formater.Options.ScriptCompatibility < SqlEngineVersion.Sql90 && sourceTable.Formater.Options.ScriptCompatibility != SqlEngineVersion.AzureV11
				&& sourceTable.Formater.Options.ScriptCompatibility != SqlEngineVersion.AzureV12)
			{
				if (Different)
				{
					foreach (MatchedColumns mc in MatchedColumns.Values)
						if ((mc.TypeOfChanging & TypeOfChange.Create) == TypeOfChange.Create || (mc.TypeOfChanging & TypeOfChange.Alter) == TypeOfChange.Alter)
						{
							Sql2005Column col = mc.SubObjSource as Sql2005Column;
							if (col != null)
							{
								// The max-length test applies only to character and binary type
								// classes.
								if (col.ClassOfThisNativeType == ClassOfNativeType.TypeCharNChar || col.ClassOfThisNativeType == ClassOfNativeType.TypeBCharBinary)
								{
									if (col.Length == -1)		// max
										CurrentProject.Warnings.Add(WarningType.DataTypeWithMaxLengthIsNotSupportedIn2000, mc.ColumnSource.Name, TableSource.QualifiedName, TableSource);
								}
								if (col.NativeTypeId == 241)		// xml
									CurrentProject.Warnings.Add(WarningType.XmlTypeIsNotSupportedIn2000, mc.ColumnSource.Name, TableSource.QualifiedName, TableSource);
							}
						}
				}
				else
					if (InSource)
				{
					foreach (SqlColumn tableCol in sourceTable.Columns)
					{
						Sql2005Column col = tableCol as Sql2005Column;
						if (col != null)
						{
							if (col.ClassOfThisNativeType == ClassOfNativeType.TypeCharNChar || col.ClassOfThisNativeType == ClassOfNativeType.TypeBCharBinary)
							{
								if (col.Length == -1)		// max
									CurrentProject.Warnings.Add(WarningType.DataTypeWithMaxLengthIsNotSupportedIn2000, col.Name, TableSource.QualifiedName, TableSource);
							}
							if (col.NativeTypeId == 241)		// xml
								CurrentProject.Warnings.Add(WarningType.XmlTypeIsNotSupportedIn2000, col.Name, TableSource.QualifiedName, TableSource);
						}
					}
				}
			}
		}

		/// <summary>
		/// False when any dependent action alters a column, when filestream columns need
		/// recreating, or when the destination table is memory-optimized; otherwise true.
		/// </summary>
		private bool CanUseRename
		{
			get
			{
				if (DependentActions.List.Count > 0)
					foreach (ScriptAction sa in DependentActions.List.Values)
						if (sa.ActionType == ScriptActionType.Alter && sa.SubObject.ObjectClassName == "Column")
							return false;
				if (NeedRecreateFilestreamColumns) return false;
				if (InDestination)
				{
					Sql2014Table table = DestinationObject as Sql2014Table;
					if (table != null && table.IsMemoryOptimized)
						return false;
				}
				return true;
			}
		}
	}
}
