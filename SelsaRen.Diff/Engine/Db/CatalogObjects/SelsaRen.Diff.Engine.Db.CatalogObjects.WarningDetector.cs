/*
 * Works out which warnings a catalog object raises before it is synchronized to the destination
 * database, and whether synchronization may go ahead at all. DetectWarnings is the entry point: it
 * runs the general object checks on every object, then picks one class-specific check by object
 * class, passing the object's own project. Each check reads the destination's DbVersion, mostly to
 * test for the two Azure compatibility levels, and records problems by adding entries to the
 * project's Warnings collection instead of throwing. Only the procedure check can block
 * synchronization, by returning false. The table check also runs the index check on each index of
 * a source-only table.
 */
using SelsaRen.Common.Scripting;
using SelsaRen.Diff.Engine.Comments;
using SelsaRen.Diff.Engine.Helper;
using System;

namespace SelsaRen.Diff.Engine.Db.CatalogObjects
{
    /// <summary>
    /// Warning detector
    /// </summary>
    internal abstract class WarningDetector
    {
        /// <summary>
        /// Detect warnings
        /// </summary>
        /// <param name="obj">Object</param>
        /// <returns>True if synchronization is/can be performed, false otherwise</returns>
        internal static bool DetectWarnings(CatalogObject obj)
        {
            // With no object or no project there is nothing to check, so the object is let through
            // as synchronizable and no warning is added.
            if (obj == null || obj.CurrentProject == null)
            {
                return true;
            }

            // The general checks run for every object class before the class-specific check, so
            // one object can collect warnings from both.
            DetectWarningsObject(obj, obj.CurrentProject);

            switch (obj.ObjectClass)
            {
                case SqlObjClass.Table:
                    DetectWarningsTable(obj as CatalogTable, obj.CurrentProject);
                    break;

                case SqlObjClass.Trigger:
                    DetectWarningsTrigger(obj, obj.CurrentProject);
                    break;

                case SqlObjClass.Procedure:
                    // The procedure branch is the only one whose result is passed back; every
                    // other class ends at the final return true.
                    return DetectWarningsProcedure(obj, obj.CurrentProject);

                case SqlObjClass.Synonym:
                    DetectWarningsSynonym(obj, obj.CurrentProject);
                    break;

                case SqlObjClass.UserDefinedDataType:
                    DetectWarningsDataType(obj, obj.CurrentProject);
                    break;
            }

            return true;
        }

        /// <summary>
        /// Detect warnings for an object
        /// </summary>
        /// <param name="obj">Object</param>
        /// <param name="CurrentProject">Current project</param>
        private static void DetectWarningsObject(CatalogObject obj, CoreProject CurrentProject)
        {
            // The Azure levels are excluded here, so a CLR source headed for Azure gets only the
            // Azure-specific CLR warning further down and not this one.
            if (CurrentProject.DestinationDatabase.DbVersion < (int)ScriptCompatibilityLevel.Yukon &&
                CurrentProject.DestinationDatabase.DbVersion != (int)ScriptCompatibilityLevel.SqlAzure &&
                CurrentProject.DestinationDatabase.DbVersion != (int)ScriptCompatibilityLevel.SqlAzureV12 &&
                obj.InSource &&
                obj.SqlObjectSource is ISql2005AssemblyModule)
            {
                CurrentProject.Warnings.Add(WarningType.CannotSyncClrTo2000, obj.SqlObjectSource.Name, obj.SqlObjectSource);
            }

            // The remaining checks in this method apply only when the destination is at one of the
            // two Azure levels and the object exists in the source.
            if (CurrentProject.DestinationDatabase.DbVersion == (int)ScriptCompatibilityLevel.SqlAzure ||
                CurrentProject.DestinationDatabase.DbVersion == (int)ScriptCompatibilityLevel.SqlAzureV12)
            {
                if (obj.InSource)
                {
                    // The warning is raised only if the source has at least one extended property
                    // and the formatter is not set to ignore extended properties.
                    if (((ObjectsCollection)obj.SqlObjectSource.ExProperties).Count > 0 &&
                        !obj.SqlObjectSource.Formater.Options.IgnoreExtendedProperties)
                    {
                        CurrentProject.Warnings.Add(
                            WarningType.CannotSyncExtPropertiesToAzure,
                            obj.SqlObjectSource.QualifiedName,
                            obj.SqlObjectSource);
                    }

                    if (obj.SqlObjectSource is ISql2005AssemblyModule)
                    {
                        CurrentProject.Warnings.Add(
                            WarningType.CannotSyncClrToAzure,
                            SqlHelper.BuildQualifiedName(obj.SqlObjectSource.Owner, obj.SqlObjectSource.Name),
                            obj.SqlObjectSource);
                    }

                    // The two Azure levels use different type-compatibility tests, and the else-if
                    // means at most one CannotSyncObjectToAzure warning is added per object.
                    if (CurrentProject.DestinationDatabase.DbVersion == (int)ScriptCompatibilityLevel.SqlAzure &&
                        !CompatibilityHelper.IsTypeAzureCompatible(obj.SqlObjectSource.ObjectClass))
                    {
                        CurrentProject.Warnings.Add(
                            WarningType.CannotSyncObjectToAzure,
                            SqlHelper.SqlObjClassFullName(obj.SqlObjectSource.ObjectClass).ToLower(),
                            obj.SqlObjectSource.QualifiedName,
                            obj.SqlObjectSource);
                    }
                    else if (CurrentProject.DestinationDatabase.DbVersion == (int)ScriptCompatibilityLevel.SqlAzureV12 &&
                        !CompatibilityHelper.IsTypeAzureV12Compatible(obj.SqlObjectSource.ObjectClass))
                    {
                        CurrentProject.Warnings.Add(
                            WarningType.CannotSyncObjectToAzure,
                            SqlHelper.SqlObjClassFullName(obj.SqlObjectSource.ObjectClass).ToLower(),
                            obj.SqlObjectSource.QualifiedName,
                            obj.SqlObjectSource);
                    }

                    // Procedures are left out because DetectWarningsProcedure adds its own
                    // encryption warning for them, so an encrypted procedure is not reported
                    // twice.
                    if (obj.SqlObjectSource is ISqlCommentedObject x &&
                        x.IsEncripted &&
                        obj.SqlObjectSource is not SqlProcedure)
                    {
                        CurrentProject.Warnings.Add(
                            WarningType.EncryptedObjectIsNotSupportedInAzure,
                            obj.SqlObjectSource.QualifiedName,
                            obj.SqlObjectSource);
                    }
                }
            }
        }

        /// <summary>
        /// Detects warnings for a data type
        /// </summary>
        /// <param name="obj">Object</param>
        /// <param name="CurrentProject">Current project</param>
        internal static void DetectWarningsDataType(CatalogObject obj, CoreProject CurrentProject)
        {
            if (CurrentProject.DestinationDatabase.DbVersion == (int)ScriptCompatibilityLevel.SqlAzure ||
                CurrentProject.DestinationDatabase.DbVersion == (int)ScriptCompatibilityLevel.SqlAzureV12)
            {
                if (obj.InSource)
                {
                    SqlDataType dt = obj.SqlObjectSource as SqlDataType;
                    // A nonzero BoundRuleId is taken to mean a rule is bound; the warning names
                    // both the rule and the data type.
                    if (dt.BoundRuleId != 0)
                    {
                        CurrentProject.Warnings.Add(
                            WarningType.RuleCannotBeBoundIsNotSupportedInAzure,
                            dt.BoundRule.Name,
                            dt.QualifiedName,
                            obj.SqlObjectSource);
                    }

                    // The same test for a bound default, giving a separate warning, so a type with
                    // both a rule and a default yields two warnings.
                    if (dt.BoundDefaultId != 0)
                    {
                        CurrentProject.Warnings.Add(
                            WarningType.DefaultCannotBeBoundIsNotSupportedInAzure,
                            dt.BoundDefault.Name,
                            dt.QualifiedName,
                            obj.SqlObjectSource);
                    }
                }
            }
        }

        /// <summary>
        /// Detects warnings for a procedure
        /// </summary>
        /// <param name="obj">Object</param>
        /// <param name="CurrentProject">Current project</param>
        /// <returns>True if synch can be performed, false otherwise</returns>
        internal static bool DetectWarningsProcedure(CatalogObject obj, CoreProject CurrentProject)
        {
            if (CurrentProject.DestinationDatabase.DbVersion == (int)ScriptCompatibilityLevel.SqlAzure ||
                CurrentProject.DestinationDatabase.DbVersion == (int)ScriptCompatibilityLevel.SqlAzureV12)
            {
                if (obj.InSource)
                {
                    SqlProcedure sp = obj.SqlObjectSource as SqlProcedure;
                    if (sp.IsEncripted)
                    {
                        CurrentProject.Warnings.Add(WarningType.WithEncryptionProcIsNotSupportedInAzure, sp.QualifiedName, obj.SqlObjectSource);
                    }
                }
            }

            // A natively compiled source procedure with a destination level below 120 cannot be
            // created there. Returning false here skips the InBoth comparison below and makes
            // DetectWarnings report that synchronization cannot be performed.
            if (CurrentProject.DestinationDatabase.DbVersion < 120 && obj.InSource)
            {
                if (obj.SqlObjectSource is Sql2014Procedure objectSource && objectSource.UsesNativeCompilation)
                {
                    CurrentProject.Warnings.Add(
                        WarningType.NativelyCompiledProcedureIsNotSupported,
                        objectSource.QualifiedName,
                        obj.SqlObjectSource);
                    return false;
                }
            }

            // When the procedure exists on both sides and only one of them uses native
            // compilation, a warning is added, but the method still returns true.
            if (obj.InBoth && obj.SqlObjectSource is Sql2014Procedure sourceSp && obj.SqlObjectDestination is Sql2014Procedure destinationSp && sourceSp.UsesNativeCompilation != destinationSp.UsesNativeCompilation)
            {
                CurrentProject.Warnings.Add(
                    WarningType.NativelyCompiledProcedureCannotBeSynchronized,
                    sourceSp.QualifiedName,
                    obj.SqlObjectSource);
            }

            return true;
        }

        /// <summary>
        /// Detects warnings for a trigger
        /// </summary>
        /// <param name="obj">Object</param>
        /// <param name="CurrentProject">Current project</param>
        internal static void DetectWarningsTrigger(CatalogObject obj, CoreProject CurrentProject)
        {
            if (CurrentProject.DestinationDatabase.DbVersion == (int)ScriptCompatibilityLevel.SqlAzure ||
                CurrentProject.DestinationDatabase.DbVersion == (int)ScriptCompatibilityLevel.SqlAzureV12)
            {
                if (obj.InSource)
                {
                    SqlTrigger trigger = obj.SqlObjectSource as SqlTrigger;
                    if (trigger.IsNotForReplication)
                    {
                        CurrentProject.Warnings.Add(
                            WarningType.NotForReplicationTriggerIsNotSupportedInAzure,
                            trigger.QualifiedName,
                            obj.SqlObjectSource);
                    }
                }
            }
        }

        /// <summary>
        /// Detects warnings for a synonym
        /// </summary>
        /// <param name="obj">Object</param>
        /// <param name="CurrentProject">Current project</param>
        internal static void DetectWarningsSynonym(CatalogObject obj, CoreProject CurrentProject)
        {
            if (CurrentProject.DestinationDatabase.DbVersion == (int)ScriptCompatibilityLevel.SqlAzure ||
                CurrentProject.DestinationDatabase.DbVersion == (int)ScriptCompatibilityLevel.SqlAzureV12)
            {
                if (obj.InSource)
                {
                    Sql2005Synonym sym = obj.SqlObjectSource as Sql2005Synonym;
                    if (sym.BaseObjectName != null)
                    {
                        // Empty segments are dropped, so "srv.db.dbo.t" gives four segments and a
                        // warning, while "dbo.t" gives two and "a..b" also gives two.
                        string[] nameSegments = sym.BaseObjectName.Split(new char[] { '.' }, StringSplitOptions.RemoveEmptyEntries);
                        if (nameSegments.Length >= 4)
                        {
                            CurrentProject.Warnings.Add(
                                WarningType.FourPartNameForSynonymIsNotSupportedInAzure,
                                sym.QualifiedName,
                                obj.SqlObjectSource);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Detects warnings for a table
        /// </summary>
        /// <param name="table">Table</param>
        /// <param name="CurrentProject">Current project</param>
        private static void DetectWarningsTable(CatalogTable table, CoreProject CurrentProject)
        {
            if (CurrentProject.DestinationDatabase.DbVersion == (int)ScriptCompatibilityLevel.SqlAzure ||
                CurrentProject.DestinationDatabase.DbVersion == (int)ScriptCompatibilityLevel.SqlAzureV12)
            {
                if (table.InSource)
                {
                    SqlTable t = table.SqlObjectSource as SqlTable;
                    // Every source column is checked, so a table can collect several row-guid and
                    // XML schema warnings, one per offending column.
                    foreach (SqlColumn col in t.Columns)
                    {
                        if (col.IsRowGuidCol)
                        {
                            CurrentProject.Warnings.Add(
                                WarningType.RowGuidColumnIsNotSupportedInAzure,
                                col.QualifiedName,
                                table.QualifiedName1,
                                table.SqlObjectSource);
                        }

                        // Only a Sql2005Column carries XmlCollectionId; a nonzero id is taken as a
                        // bound XML schema collection.
                        if (col is Sql2005Column c2005 && c2005.XmlCollectionId != 0)
                        {
                            CurrentProject.Warnings.Add(
                                WarningType.XmlSchemaCollectionIsNotSupportedInAzure,
                                c2005.XmlCollectionName,
                                col.QualifiedName,
                                table.SqlObjectSource);
                        }
                    }

                    // Index warnings are raised here only for tables that exist in the source
                    // alone and only when indexes are not ignored; each index is checked with no
                    // destination index.
                    if (table.InSourceOnly & !CurrentProject.Options.IgnoreIndexes)
                    {
                        foreach (SqlIndex index in (ObjectsCollection)t.Indexes)
                        {
                            DetectWarningsIndex(index, null, table);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Detects warnings for an index
        /// </summary>
        /// <param name="srcIndex">Source index</param>
        /// <param name="destIndex">Destination index</param>
        /// <param name="table">Catalog table</param>
        internal static void DetectWarningsIndex(SqlIndex srcIndex, SqlIndex destIndex, CatalogTable table)
        {
            // The project comes from the table, not from a parameter, so callers need only pass
            // the owning CatalogTable.
            CoreProject project = table.CurrentProject;
            if (project.DestinationDatabase.DbVersion == (int)ScriptCompatibilityLevel.SqlAzure ||
                project.DestinationDatabase.DbVersion == (int)ScriptCompatibilityLevel.SqlAzureV12)
            {
                // Any fill factor above zero counts as explicitly set and raises the warning; zero
                // raises none.
                if (srcIndex.FillFactor > 0)
                {
                    project.Warnings.Add(
                        WarningType.FillFactorForIndexIsNotSupportedInAzure,
                        srcIndex.QualifiedName,
                        table.SqlObjectSource);
                }

                if (srcIndex.IsPadIndex)
                {
                    project.Warnings.Add(
                        WarningType.PadIndexForIndexIsNotSupportedInAzure,
                        srcIndex.QualifiedName,
                        table.SqlObjectSource);
                }

                // Only a Sql2012Index can be reported as a columnstore index; other index types
                // skip this check.
                if (srcIndex is Sql2012Index srcIdx && srcIdx.IsColumnstoreIndex)
                {
                    project.Warnings.Add(
                        WarningType.ColumnstoreIndexIsNotSupportedInAzure,
                        srcIdx.QualifiedName,
                        table.SqlObjectSource);
                }
            }
        }
    }
}
