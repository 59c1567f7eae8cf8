/*
 * Checks one compared catalog object against the destination database version and appends warnings
 * to the project's warning list for features that destination cannot take, such as CLR modules,
 * extended properties, encryption, bound rules and defaults, native compilation and some table and
 * index options. DetectWarnings is the entry point. It runs the class-independent checks first,
 * then routes by object class to one specific check. Every check reads the destination version
 * from the same project and only adds warnings. DetectWarningsProcedure is the only one that can
 * return false, and DetectWarnings passes that result on to its caller.
 */
using System;

using SelsaRen.Diff.Shared.Engine.Comments;
using SelsaRen.Common.Scripting;

namespace SelsaRen.Diff.Shared.Engine.Db.CatalogObjects
{
    /// <summary>
    /// The class used for detection and creation of warnings.
    /// </summary>
    internal abstract class WarningDetector
    {
        /// <summary>
        /// Detects warnings based on the sql object type.
        /// </summary>
        /// <param name="obj"></param>
        internal static bool DetectWarnings(CatalogObject obj)
        {
            // do not detect warnings if destination object
            if (obj == null || obj.CurrentProject == null)
            {
                // A missing object or project skips every check and still counts as success.
                return true;
            }
            // detect warnings based on the object class
            DetectWarningsObject(obj, obj.CurrentProject);
            // Classes without a case here get only the generic checks above. Only the procedure
            // case can change the return value.
            switch (obj.ObjectClass)
            {
                case SqlObjClass.Table:
                    {
                        DetectWarningsTable(obj as CatalogTable, obj.CurrentProject);
                        break;
                    }
                case SqlObjClass.Procedure:
                    {
                        // Returns directly, so a false from the procedure check reaches the
                        // caller.
                        return DetectWarningsProcedure(obj, obj.CurrentProject);
                    }
                case SqlObjClass.DataType:
                    {
                        DetectWarningsDataType(obj, obj.CurrentProject);
                        break;
                    }
                case SqlObjClass.Trigger:
                    {
                        DetectWarningsTrigger(obj, obj.CurrentProject);
                        break;
                    }
                case SqlObjClass.Synonym:
                    {
                        DetectWarningsSynonym(obj, obj.CurrentProject);
                        break;
                    }
            }
            return true;
        }

        private static void DetectWarningsObject(CatalogObject obj, CoreProject CurrentProject)
        {
            // Applies when the destination version is below 90. The Azure version codes are
            // excluded explicitly, so Azure destinations are handled by the branch below instead.
            if (CurrentProject.DestinationDatabase.DbVersion < 90 && CurrentProject.DestinationDatabase.DbVersion != (int)EngineConstants.ServerVersion.Azure && CurrentProject.DestinationDatabase.DbVersion != (int)EngineConstants.ServerVersion.AzureV12)
            {
                // Only objects present in the source are examined, and only those implementing
                // ISql2005AssemblyModule trigger this warning.
                if (obj.InSource && (obj.SqlObjectSource as ISql2005AssemblyModule) != null)
                {
                    // warn user when synchronizing new clr types to sql2000
                    CurrentProject.Warnings.Add(WarningType.CannotSyncClrTo2000, obj.SqlObjectSource.Name, obj.SqlObjectSource);
                }
            }
            // Azure and AzureV12 destinations share the checks in this block.
            if (CurrentProject.DestinationDatabase.DbVersion == (int)EngineConstants.ServerVersion.Azure || CurrentProject.DestinationDatabase.DbVersion == (int)EngineConstants.ServerVersion.AzureV12)
            {
                if (obj.InSource)
                {
                    // Extended properties are reported only when the source object has at least
                    // one and the formatter options do not ignore them.
                    if (obj.SqlObjectSource.ExProperties.Count > 0 && !obj.SqlObjectSource.Formater.Options.IgnoreExtendedProperties)
                    {
                        // warn user when synchronizing extended properties to azure
                        CurrentProject.Warnings.Add(WarningType.CannotSyncExtPropertiesToAzure, obj.SqlObjectSource.QualifiedName, obj.SqlObjectSource);
                    }
                    // This warning names the object by owner and name, not by the qualified name
                    // used in the other messages.
                    if ((obj.SqlObjectSource as ISql2005AssemblyModule) != null)
                    {
                        // warn user when synchronizing clr types to azure
                        CurrentProject.Warnings.Add(WarningType.CannotSyncClrToAzure, Helper.SqlHelper.BuildQualifiedName(obj.SqlObjectSource.Owner, obj.SqlObjectSource.Name), obj.SqlObjectSource);
                    }

                    // Each Azure version uses its own type compatibility test. Because of the
                    // else-if, an object gets at most one incompatible-type warning.
                    if (CurrentProject.DestinationDatabase.DbVersion == (int)EngineConstants.ServerVersion.Azure
                        && !Helper.CompatibilityHelper.IsTypeAzureCompatible(obj.SqlObjectSource.ObjectClass))
                    {
                            // warn about creating incompatible object in azure database
                            CurrentProject.Warnings.Add(WarningType.CannotSyncObjectToAzure,
                                Helper.SqlHelper.SqlObjClassFullName(obj.SqlObjectSource.ObjectClass).ToLower(),
                                obj.SqlObjectSource.QualifiedName, obj.SqlObjectSource);
                    }
                    else if (CurrentProject.DestinationDatabase.DbVersion == (int)EngineConstants.ServerVersion.AzureV12
                        && !Helper.CompatibilityHelper.IsTypeAzureV12Compatible(obj.SqlObjectSource.ObjectClass))
                    {
                        // warn about creating incompatible object in azure database
                        CurrentProject.Warnings.Add(WarningType.CannotSyncObjectToAzure,
                            Helper.SqlHelper.SqlObjClassFullName(obj.SqlObjectSource.ObjectClass).ToLower(),
                            obj.SqlObjectSource.QualifiedName, obj.SqlObjectSource);
                    }

                    // Encrypted procedures are left out here because DetectWarningsProcedure
                    // reports them with its own warning type.
                    ISqlCommentedObject commentedObj = obj.SqlObjectSource as ISqlCommentedObject;
                    if (commentedObj != null && commentedObj.IsEncripted && !(obj.SqlObjectSource is SqlProcedure))
                    {
                        // warn about synchronizing encrypted objects in azure database
                        CurrentProject.Warnings.Add(WarningType.EncryptedObjectIsNotSupportedInAzure, obj.SqlObjectSource.QualifiedName, obj.SqlObjectSource);
                    }
                }
            }
        }

        /// <summary>
        /// Reports rules and defaults bound to a user data type when the destination is Azure or
        /// AzureV12.
        /// </summary>
        internal static void DetectWarningsDataType(CatalogObject obj, CoreProject CurrentProject)
        {
            if(CurrentProject.DestinationDatabase.DbVersion == (int)EngineConstants.ServerVersion.Azure
                        || CurrentProject.DestinationDatabase.DbVersion == (int)EngineConstants.ServerVersion.AzureV12) 
            {
                if (obj.InSource)
                {
                    // The DataType case of DetectWarnings routes here, and the source is then used
                    // as a SqlDataType without a null check.
                    SqlDataType dataType = obj.SqlObjectSource as SqlDataType;
                    // A nonzero id means a rule is bound. The bound rule's name and the type's
                    // qualified name both go into the message.
                    if (dataType.BoundRuleId != 0)
                    {
                        // warn about synchronizing rule to azure
                        CurrentProject.Warnings.Add(WarningType.RuleCannotBeBoundIsNotSupportedInAzure, dataType.BoundRule.Name, dataType.QualifiedName, obj.SqlObjectSource);
                    }
                    if (dataType.BoundDefaultId != 0)
                    {
                        // warn about synchronizing default to azure
                        CurrentProject.Warnings.Add(WarningType.DefaultCannotBeBoundIsNotSupportedInAzure, dataType.BoundDefault.Name, dataType.QualifiedName, obj.SqlObjectSource);
                    }
                }
            }
        }

        /// <summary>
        /// Runs three independent procedure checks: encryption for Azure, native compilation on an
        /// older destination, and a change of native compilation between the two sides.
        /// </summary>
        internal static bool DetectWarningsProcedure(CatalogObject obj, CoreProject CurrentProject)
        {
            if (CurrentProject.DestinationDatabase.DbVersion == (int)EngineConstants.ServerVersion.Azure
                        || CurrentProject.DestinationDatabase.DbVersion == (int)EngineConstants.ServerVersion.AzureV12)
            {
                if (obj.InSource)
                {
                    SqlProcedure sqlProc = obj.SqlObjectSource as SqlProcedure;
                    if (sqlProc.IsEncripted)
                    {
                        // warn about synchronizing encrypted procedure to azure
                        CurrentProject.Warnings.Add(WarningType.WithEncryptionProcIsNotSupportedInAzure, sqlProc.QualifiedName, obj.SqlObjectSource);
                    }
                }
            }

            // Applies to any destination version below SqlServer2014 and only to procedures
            // present in the source.
            if (CurrentProject.DestinationDatabase.DbVersion < (int)EngineConstants.ServerVersion.SqlServer2014
                        && obj.InSource)
            {
                Sql2014Procedure sqlProc = obj.SqlObjectSource as Sql2014Procedure;
                if (sqlProc != null && sqlProc.UsesNativeCompilation)
                {
                    // warn about not supported natively compiled procedures
                    CurrentProject.Warnings.Add(WarningType.NativelyCompiledProcedureIsNotSupported, sqlProc.QualifiedName, obj.SqlObjectSource);
                    // Returning false here skips the comparison of both sides below, and
                    // DetectWarnings returns false too.
                    return false;
                }
            }

            // Only runs for procedures present on both sides.
            if (obj.InBoth)
            {
                Sql2014Procedure src = obj.SqlObjectSource as Sql2014Procedure;
                Sql2014Procedure dest = obj.SqlObjectDestination as Sql2014Procedure;

                bool srcNativeCompiled = src != null && src.UsesNativeCompilation;
                bool destNativeCompiled = dest != null && dest.UsesNativeCompilation;

                // If either side is not a Sql2014Procedure, there is nothing to compare and the
                // check succeeds without a warning.
                if (src == null || dest == null)
                {
                    return true;
                }
                else if (srcNativeCompiled != destNativeCompiled)
                {
                    // warn about not supported native compilation synchronization
                    CurrentProject.Warnings.Add(WarningType.NativelyCompiledProcedureCannotBeSynchronized, src.QualifiedName, obj.SqlObjectSource);
                }

                return true;
            }

            return true;
        }

        /// <summary>
        /// Warns about triggers marked NOT FOR REPLICATION when the destination is Azure or
        /// AzureV12.
        /// </summary>
        internal static void DetectWarningsTrigger(CatalogObject obj, CoreProject CurrentProject)
        {
            if (CurrentProject.DestinationDatabase.DbVersion == (int)EngineConstants.ServerVersion.Azure
                        || CurrentProject.DestinationDatabase.DbVersion == (int)EngineConstants.ServerVersion.AzureV12)
            {
                if (obj.InSource)
                {
                    SqlTrigger trigger = obj.SqlObjectSource as SqlTrigger;
                    if (trigger.IsNotForReplication)
                    {
                        // warn about synchronizing not for replication trigger to azure
                        CurrentProject.Warnings.Add(WarningType.NotForReplicationTriggerIsNotSupportedInAzure, trigger.QualifiedName, obj.SqlObjectSource);
                    }
                }
            }
        }

        /// <summary>
        /// Warns when an Azure-bound synonym points to its base object by a four-part name.
        /// </summary>
        internal static void DetectWarningsSynonym(CatalogObject obj, CoreProject CurrentProject)
        {
            if (CurrentProject.DestinationDatabase.DbVersion == (int)EngineConstants.ServerVersion.Azure
                        || CurrentProject.DestinationDatabase.DbVersion == (int)EngineConstants.ServerVersion.AzureV12)
            {
                if (obj.InSource)
                {
                    Sql2005Synonym sqlSyn = obj.SqlObjectSource as Sql2005Synonym;
                    if (sqlSyn.BaseObjectName != null)
                    {
                        // The name is split on dots with empty parts dropped. For example,
                        // "srv.db.dbo.t" gives 4 parts and triggers a warning, while "dbo.t" gives
                        // 2 and does not.
                        string[] nameSplitArray = sqlSyn.BaseObjectName.Split(new char[] { '.' }, StringSplitOptions.RemoveEmptyEntries);
                        if (nameSplitArray.Length >= 4)
                        {
                            // warning about synchronizing synonym of a referenced object using 4 part name
                            CurrentProject.Warnings.Add(WarningType.FourPartNameForSynonymIsNotSupportedInAzure, sqlSyn.QualifiedName, obj.SqlObjectSource);
                        }
                    }
                }
            }
        }
	
	/// <summary>
	/// For Azure destinations, checks each source column for the ROWGUIDCOL flag and for an XML
	/// schema collection, then checks the source table's indexes.
	/// </summary>
	private static void DetectWarningsTable(CatalogTable table, CoreProject CurrentProject)
        {
            if (CurrentProject.DestinationDatabase.DbVersion == (int)EngineConstants.ServerVersion.Azure
                    || CurrentProject.DestinationDatabase.DbVersion == (int)EngineConstants.ServerVersion.AzureV12)
            {
                if (table.InSource)
                {
                    SqlTable sqlTable = table.SqlObjectSource as SqlTable;

                    foreach (SqlColumn column in sqlTable.Columns)
                    {
                        if (column.IsRowGuidCol)
                        {
                            // warn about synchronizing table containing row guid column to azure
                            CurrentProject.Warnings.Add(WarningType.RowGuidColumnIsNotSupportedInAzure, column.QualifiedName, table.QualifiedName1, table.SqlObjectSource);
                        }
                        Sql2005Column col2005 = column as Sql2005Column;
                        // Only Sql2005Column instances carry an XML collection id, and a nonzero
                        // id means one is attached.
                        if (col2005 != null && col2005.XmlCollectionId != 0)
                        {
                            // warn about synchronizing table containing xml schema collection column to azure
                            CurrentProject.Warnings.Add(WarningType.XmlSchemaCollectionIsNotSupportedInAzure, col2005.XmlCollectionName, column.QualifiedName, table.SqlObjectSource);
                        }
                    }
                    // Indexes are checked only for tables that exist only in the source and only
                    // when the project does not ignore indexes. Each index is passed with no
                    // destination counterpart.
                    if (table.InSourceOnly & !CurrentProject.Options.IgnoreIndexes)
                    {
                        foreach (SqlIndex sqlIndex in sqlTable.Indexes)
                        {
                            DetectWarningsIndex(sqlIndex, null, table);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The project is taken from the table, not passed in, and every warning is attached to the
        /// table's source object.
        /// </summary>
        internal static void DetectWarningsIndex(SqlIndex srcIndex, SqlIndex destIndex, CatalogTable table)
        {
            CoreProject CurrentProject = table.CurrentProject;

            if (CurrentProject.DestinationDatabase.DbVersion == (int)EngineConstants.ServerVersion.Azure
            || CurrentProject.DestinationDatabase.DbVersion == (int)EngineConstants.ServerVersion.AzureV12)
            {
                // Any fill factor above zero is reported, because zero means no fill factor was
                // set.
                if (srcIndex.FillFactor > 0)
                {
                    CurrentProject.Warnings.Add(WarningType.FillFactorForIndexIsNotSupportedInAzure, srcIndex.QualifiedName, table.SqlObjectSource);
                }
                if (srcIndex.IsPadIndex)
                {
                    CurrentProject.Warnings.Add(WarningType.PadIndexForIndexIsNotSupportedInAzure, srcIndex.QualifiedName, table.SqlObjectSource);
                }
                // Only Sql2012Index instances can report a columnstore index.
                Sql2012Index index = srcIndex as Sql2012Index;
                if (index != null && index.IsColumnstoreIndex)
                {
                    CurrentProject.Warnings.Add(WarningType.ColumnstoreIndexIsNotSupportedInAzure, index.QualifiedName, table.SqlObjectSource);
                }
            }
        }
    }
}
