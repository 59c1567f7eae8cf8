/*
 * Compares the two sides of a database catalog object and records which properties differ as flags
 * on a DiffItem. CreateDifferenceDetector maps an object class to one static detector and wraps it
 * in a DelegateOnDetectDifferences. Every detector first returns an empty item for null input and
 * most then start from DetectDifferencesObject, which checks extended properties and permissions.
 * The project's ComparisonCompatibilityLevel and its IsSql2005/2008/2016Compatible flags pick a
 * branch, and each branch casts SqlObject1 and SqlObject2 to version-specific types. Property
 * flags are set only when both casts succeed, and a later Set for the same code replaces an
 * earlier one, so the order of the calls decides the final result.
 */
using System;
using SelsaRen.Common.Scripting;
using SelsaRen.Diff.Engine.Helper;

namespace SelsaRen.Diff.Engine.Db.CatalogObjects
{
    /// <summary>
    /// All members shown are static, so the abstract class is used only as a holder for the
    /// detector methods and the factory that selects them.
    /// </summary>
    internal abstract class DifferenceDetector
    {
        /// <summary>
        /// Any object class not listed here returns null, so callers must handle objects with no
        /// detector.
        /// </summary>
        internal static DelegateOnDetectDifferences CreateDifferenceDetector(SqlObjClass objectClass)
        {          
            // Each case wraps one static method in a new DelegateOnDetectDifferences, so every
            // call gives the caller a fresh delegate instance that points at the same shared
            // method.
            switch (objectClass)
            {
                // Default, Rule, StoredProcedure, Table, Trigger, Function, View and Role have
                // pre-Sql90 branches in their detectors. Most other classes compare only from
                // Sql90 or later levels.
                case SqlObjClass.Default:
                    return new DelegateOnDetectDifferences(
                        DifferenceDetector.DetectDifferencesDefault);
                case SqlObjClass.UserDefinedDataType:
                    return new DelegateOnDetectDifferences(
                        DifferenceDetector.DetectDifferencesDataType);
                case SqlObjClass.Rule:
                    return new DelegateOnDetectDifferences(
                        DifferenceDetector.DetectDifferencesRule);
                case SqlObjClass.StoredProcedure:
                    return new DelegateOnDetectDifferences(
                        DifferenceDetector.DetectDifferencesProcedure);
                case SqlObjClass.Table:
                    return new DelegateOnDetectDifferences(
                        DifferenceDetector.DetectDifferencesTable);
                case SqlObjClass.Trigger:
                    return new DelegateOnDetectDifferences(
                        DifferenceDetector.DetectDifferencesTrigger);
                case SqlObjClass.Function:
                    return new DelegateOnDetectDifferences(
                        DifferenceDetector.DetectDifferencesFunction);
                case SqlObjClass.View:
                    return new DelegateOnDetectDifferences(
                        DifferenceDetector.DetectDifferencesView);
                case SqlObjClass.User:
                    return new DelegateOnDetectDifferences(
                        DifferenceDetector.DetectDifferencesUser);
                case SqlObjClass.ApplicationRole:
                // ApplicationRole shares the Role detector. That detector tells the two apart at
                // run time through the role's RoleType value instead of through the object class.
                case SqlObjClass.Role:
                    return new DelegateOnDetectDifferences(
                        DifferenceDetector.DetectDifferencesRole);
                case SqlObjClass.Schema:
                    return new DelegateOnDetectDifferences(
                        DifferenceDetector.DetectDifferencesSchema);
                case SqlObjClass.Credential:
                    return new DelegateOnDetectDifferences(
                        DifferenceDetector.DetectDifferencesCredential);
                case SqlObjClass.XmlSchemaCollection:
                    return new DelegateOnDetectDifferences(
                        DifferenceDetector.DetectDifferencesXmlSchemaCollection);
                case SqlObjClass.FullTextCatalog:
                    return new DelegateOnDetectDifferences(
                        DifferenceDetector.DetectDifferencesFulltextCatalog);
                case SqlObjClass.Synonym:
                    return new DelegateOnDetectDifferences(
                        DifferenceDetector.DetectDifferencesSynonym);
                case SqlObjClass.DDLTrigger:
                    return new DelegateOnDetectDifferences(
                        DifferenceDetector.DetectDifferencesDDLTrigger);
                case SqlObjClass.PartitionFunction:
                    return new DelegateOnDetectDifferences(
                        DifferenceDetector.DetectDifferencesPartitionFunction);
                case SqlObjClass.PartitionScheme:
                    return new DelegateOnDetectDifferences(
                        DifferenceDetector.DetectDifferencesPartitionScheme);
                case SqlObjClass.Service:
                    return new DelegateOnDetectDifferences(
                        DifferenceDetector.DetectDifferencesService);
                case SqlObjClass.Route:
                    return new DelegateOnDetectDifferences(
                        DifferenceDetector.DetectDifferencesRoute);
                case SqlObjClass.Queue:
                    return new DelegateOnDetectDifferences(
                        DifferenceDetector.DetectDifferencesQueue);
                case SqlObjClass.MessageType:
                    return new DelegateOnDetectDifferences(
                        DifferenceDetector.DetectDifferencesMessageType);
                case SqlObjClass.Contract:
                    return new DelegateOnDetectDifferences(
                        DifferenceDetector.DetectDifferencesContract);
                case SqlObjClass.Assembly:
                    return new DelegateOnDetectDifferences(
                        DifferenceDetector.DetectDifferencesAssembly);
                case SqlObjClass.EventNotification:
                    return new DelegateOnDetectDifferences(
                        DifferenceDetector.DetectDifferencesEventNotification);
                case SqlObjClass.RemoteServiceBinding:
                    return new DelegateOnDetectDifferences(
                        DifferenceDetector.DetectDifferencesRemoteServiceBinding);
                case SqlObjClass.FullTextStopList:
                    return new DelegateOnDetectDifferences(
                        DifferenceDetector.DetectDifferencesFulltextStoplist);
                case SqlObjClass.Sequence:
                    return new DelegateOnDetectDifferences(
                        DifferenceDetector.DetectDifferencesSequence);
                case SqlObjClass.SearchPropertyList:
                    return new DelegateOnDetectDifferences(
                        DifferenceDetector.DetectDifferencesSearchPropertyList);
                // Database properties get a detector that skips the permission comparison done by
                // DetectDifferencesObject.
                case SqlObjClass.DatabaseProperties:
                    return new DelegateOnDetectDifferences(
                        DifferenceDetector.DetectDifferencesDatabaseProperties);
                case SqlObjClass.ExternalDataSource:
                    return new DelegateOnDetectDifferences(
                        DifferenceDetector.DetectDifferencesExternalDataSource);
                case SqlObjClass.ExternalFileFormat:
                    return new DelegateOnDetectDifferences(
                        DifferenceDetector.DetectDifferencesExternalFileFormat);
                case SqlObjClass.SecurityPolicy:
                    return new DelegateOnDetectDifferences(
                        DifferenceDetector.DetectDifferencesSecurityPolicy);
                case SqlObjClass.DatabaseScopedCredential:
                    return new DelegateOnDetectDifferences(
                        DifferenceDetector.DetectDifferencesDatabaseScopedCredential);
                case SqlObjClass.ExternalResourcePool:
                    return new DelegateOnDetectDifferences(
                        DifferenceDetector.DetectDifferencesExternalResourcePool);
            }

            // Any enum value without a case reaches this return, including values added to
            // SqlObjClass later.
            return null;
        }

        /// <summary>
        /// Extended properties and permissions are compared only for objects present in both
        /// databases. An object on one side only gets an item with nothing set.
        /// </summary>
        internal static DiffItem DetectDifferencesObject(CatalogObject obj)
        {
            // A null object gives an empty item instead of an exception, so a caller can combine
            // results without checking for null first.
            if (obj == null)
            {
                return new DiffItem(false);
            }
          
            // This item is the base that every DetectDifferencesObject caller extends with its own
            // property flags.
            DiffItem diff = new DiffItem(false);
            if (obj.InBoth) 
			{
                // SqlObject1 is treated as the source side and SqlObject2 as the destination side
                // in every detector in this class.
                SqlObject srcObj = obj.SqlObject1;
                SqlObject dstObj = obj.SqlObject2;

                // Set takes true for "different", so each ComparisonHelper equality result is
                // negated before it is stored.
                diff.Set(DiffCode.ExtendedProperties, 
                    !ComparisonHelper.IsExPropertiesEqual(srcObj, dstObj, obj));
                // Permissions are compared with the CatalogObject passed along, so the helper can
                // read the project options that this object carries.
                diff.Set(DiffCode.Permissions, 
                    !ComparisonHelper.IsPermissionsEqual(srcObj, dstObj, obj));
            }
            return diff;
        }

        /// <summary>
        /// This function is almost identical to DetectDifferencesObject, but considers SQL2000 ExtendedProperties
        /// having statistic property compatible with Sql2005 or Sql2008
        /// </summary>
        /// <param name="obj"> comparison object </param>
        /// <returns> A DiffItem with extended properties or
        /// premissions issues set</returns>
        internal static DiffItem DetectDifferencesObjectWithDifferentServerVersion(CatalogObject obj)
        {
            // The guard matches DetectDifferencesObject, so Table can call either method without
            // checking for null itself.
            if (obj == null)
            {
                return new DiffItem(false);
            }
          
            // Only the extended-properties check differs from DetectDifferencesObject. The
            // permissions step below is the same.
            DiffItem diff = new DiffItem(false);
            if (obj.InBoth) 
            {
                SqlObject srcObj = obj.SqlObject1;
                SqlObject dstObj = obj.SqlObject2;

                // Statistics-type extended properties are ignored only when exactly one side has
                // server version 80 and the other is newer. For example, 80 against 90 ignores
                // them, but 80 against 80 or 90 against 100 does not.
                if ((obj.CurrentProject.Database1.ServerVersion == 80 &&
                    obj.CurrentProject.Database2.ServerVersion > 80) ||
                    (obj.CurrentProject.Database2.ServerVersion == 80 &&
                    obj.CurrentProject.Database1.ServerVersion > 80))
                {
                    // Statistics-type extended properties are left out of this comparison, so a
                    // property that exists on only one side because of the older server does not
                    // count as a difference.
                    diff.Set(DiffCode.ExtendedProperties,
                        !ComparisonHelper.IsExPropertiesEqualIgnoreStatistics(srcObj, dstObj, obj));
                }
                else
                {
                    // With matching server versions, or two versions that are both newer, the full
                    // extended-property comparison is used, as in DetectDifferencesObject.
                    diff.Set(DiffCode.ExtendedProperties,
                        !ComparisonHelper.IsExPropertiesEqual(srcObj, dstObj, obj));
                }

                // Permissions are compared the same way whatever the server versions are.
                diff.Set(DiffCode.Permissions,
                    !ComparisonHelper.IsPermissionsEqual(srcObj, dstObj, obj));
            }
            return diff;
        }

        /// <summary>
        /// Body differences are compared through the legacy SqlDefault type below Sql90 and through
        /// Sql2005Default otherwise.
        /// </summary>
        internal static DiffItem DetectDifferencesDefault(CatalogObject obj)
        {
            if (obj == null)
            {
                return new DiffItem(false);
            }

            // The base item already holds the extended-property and permission flags before the
            // body is checked.
            DiffItem diff = DetectDifferencesObject(obj);
            // Unlike the Procedure and Trigger detectors, this test does not exclude Unset, so an
            // Unset level takes whichever branch its enum value orders into against Sql90.
            if (obj.CurrentProject.ComparisonCompatibilityLevel < 
                CompatibilityVersionSql.Sql90)
            {
                // The as casts give null for objects of another type. The null check below then
                // leaves Body unset instead of throwing.
                SqlDefault srcDefault = obj.SqlObject1 as SqlDefault;
                SqlDefault dstDefault = obj.SqlObject2 as SqlDefault;

                if (srcDefault != null && dstDefault != null)
                {
                    // Body text is compared with the project options, which the helper can use to
                    // ignore formatting differences.
                    diff.Set(DiffCode.Body, !ComparisonHelper.IsBodiesEqual(obj, 
                        srcDefault, dstDefault, obj.CurrentProject.Options));
                }
            }
            else
            {
                // From Sql90 on, only Sql2005Default instances are compared. A legacy SqlDefault
                // on one side leaves Body unset.
                Sql2005Default srcDefault = obj.SqlObject1 as Sql2005Default;
                Sql2005Default dstDefault = obj.SqlObject2 as Sql2005Default;

                if (srcDefault != null && dstDefault != null)
                {
                    diff.Set(DiffCode.Body, !ComparisonHelper.IsBodiesEqual(obj, 
                        srcDefault, dstDefault, obj.CurrentProject.Options));
                }
            }
            // When one side is missing, the result holds only what DetectDifferencesObject set,
            // which for such objects is nothing.
            return diff;
        }

        /// <summary>
        /// Follows the same two-branch pattern as DetectDifferencesDefault, but uses the SqlRule
        /// and Sql2005Rule types.
        /// </summary>
        internal static DiffItem DetectDifferencesRule(CatalogObject obj)
        {
            if (obj == null)
            {
                return new DiffItem(false);
            }

            // Extended properties and permissions are set first, and the body check below adds to
            // them.
            DiffItem diff = DetectDifferencesObject(obj);
            // As for defaults, Unset is not excluded, so its enum position decides which branch it
            // takes.
            if (obj.CurrentProject.ComparisonCompatibilityLevel <
                CompatibilityVersionSql.Sql90)
            {
                SqlRule srcRule = obj.SqlObject1 as SqlRule;
                SqlRule dstRule = obj.SqlObject2 as SqlRule;

                // Both sides must be legacy rules. A mixed pair leaves Body unset.
                if (srcRule != null && dstRule != null)
                {
                    diff.Set(DiffCode.Body, !ComparisonHelper.IsBodiesEqual(obj, 
                        srcRule, dstRule, obj.CurrentProject.Options));
                }
            }
            else
            {
                // Newer rule objects are compared only against each other.
                Sql2005Rule srcRule = obj.SqlObject1 as Sql2005Rule;
                Sql2005Rule dstRule = obj.SqlObject2 as Sql2005Rule;

                if (srcRule != null && dstRule != null)
                {
                    // The body comparison takes the same project options as the pre-Sql90 branch.
                    diff.Set(DiffCode.Body, !ComparisonHelper.IsBodiesEqual(obj, 
                        srcRule, dstRule, obj.CurrentProject.Options));
                }
            }
            return diff;
        }

        /// <summary>
        /// Compares user-defined data types: scalar properties first, then bound objects, assembly,
        /// owner and, for Sql105 and later levels, table-type structure.
        /// </summary>
        internal static DiffItem DetectDifferencesDataType(CatalogObject obj)
        {
            if (obj == null)
            {
                return new DiffItem(false);
            }

            // Every later Set adds to or replaces flags in this base item.
            DiffItem diff = DetectDifferencesObject(obj);
            // Unset and CsvFile take the newer branch even though they may compare below Sql90.
            if (obj.CurrentProject.ComparisonCompatibilityLevel <
                CompatibilityVersionSql.Sql90 &&
                obj.CurrentProject.ComparisonCompatibilityLevel !=
                CompatibilityVersionSql.Unset &&
                obj.CurrentProject.ComparisonCompatibilityLevel !=
                CompatibilityVersionSql.CsvFile)
            {
                // The pre-Sql90 branch reads the legacy SqlDataType view of each side.
                SqlDataType srcType = obj.SqlObject1 as SqlDataType;
                SqlDataType dstType = obj.SqlObject2 as SqlDataType;
                
                if (srcType != null && dstType != null)
                {
                    // BaseType compares the native type directly. For example, int against bigint
                    // sets it, and two varchar types leave it clear.
                    diff.Set(DiffCode.BaseType, srcType.NativeType !=
                        dstType.NativeType);
                    diff.Set(DiffCode.Nullable, srcType.AllowNulls !=
                        dstType.AllowNulls);
                    // Scale and Precision are compared separately, and a precision mismatch is
                    // reported as Size. For example, decimal(10,2) against decimal(12,2) sets Size
                    // but not Scale.
                    diff.Set(DiffCode.Scale, srcType.Scale !=
                        dstType.Scale);
                    // Size here always comes from Precision, because this branch has no MaxLength
                    // override.
                    diff.Set(DiffCode.Size, srcType.Precision !=
                        dstType.Precision);

                    //NOTE: BoundDefault and BoundRule are not supported in SQL2008
                    //UDDT, but exist as names for UDT if obtained from the system
                    //tables
                    //Hence (src,dst) comparison instead of (name, FullName)
                    diff.Set(DiffCode.BoundDefault,
                        !ComparisonHelper.IsBoundDefaultsEqual(
                        srcType.BoundDefault, dstType.BoundDefault, obj));
                    // Bound rules are passed as the objects from both sides, not as names, in the
                    // same way as the bound defaults above.
                    diff.Set(DiffCode.BoundRule, 
                        !ComparisonHelper.IsBoundRulesEqual(
                        srcType.BoundRule, dstType.BoundRule, obj));
                }
                // At pre-Sql90 levels an assembly-backed type on either side always counts as a
                // base-type difference, even when the legacy properties above matched.
                Sql2005Type src2005Type = obj.SqlObject1 as Sql2005Type;
                // This cast is separate from the SqlDataType cast, so both blocks can apply to the
                // same pair of objects.
                Sql2005Type dst2005Type = obj.SqlObject2 as Sql2005Type;

                // The && binds tighter than ||, so each side is tested on its own. One assembly
                // type on either side is enough.
                if (src2005Type != null && src2005Type.IsAssemblyType ||
                    dst2005Type != null && dst2005Type.IsAssemblyType)
                {
                    // This Set only ever turns BaseType on and never clears a difference found
                    // above.
                    diff.Set(DiffCode.BaseType, true);
                }
            }
            else
            {
                // From Sql90 on, and for Unset and CsvFile levels, the newer Sql2005Type view is
                // used.
                Sql2005Type srcType = obj.SqlObject1 as Sql2005Type;
                Sql2005Type dstType = obj.SqlObject2 as Sql2005Type;
                // When either side is not a Sql2005Type, none of the type-specific flags are set.
                if (srcType != null && dstType != null)
                {
                    // These four scalar checks mirror the legacy branch so the flags have the same
                    // meaning at every level.
                    diff.Set(DiffCode.BaseType, srcType.NativeType !=
                        dstType.NativeType);
                    diff.Set(DiffCode.Nullable, 
                        srcType.AllowNulls != dstType.AllowNulls);
                    // Scale is compared directly. Size may still be replaced below by a MaxLength
                    // comparison.
                    diff.Set(DiffCode.Scale, srcType.Scale != dstType.Scale);
                    diff.Set(DiffCode.Size, 
                        srcType.Precision != dstType.Precision);

                    // With an Unset level, bound defaults, bound rules and assembly details are
                    // not compared.
                    if (obj.CurrentProject.ComparisonCompatibilityLevel != CompatibilityVersionSql.Unset)
                    {
                        //NOTE: BoundDefault and BoundRule are not supported in SQL2008
                        //UDDT, but exist as names for UDT if obtained from the system
                        //tables
                        //Hence (src,dst) comparison instead of (name, FullName)
                        diff.Set(DiffCode.BoundDefault,
                            !ComparisonHelper.IsBoundDefaultsEqual(
                            srcType.BoundDefault, dstType.BoundDefault, obj));

                        diff.Set(DiffCode.BoundRule, 
                            !ComparisonHelper.IsBoundRulesEqual(
                            srcType.BoundRule, dstType.BoundRule, obj));

                        // Assembly name and class are compared as plain strings. For example, the
                        // same class in two different assemblies sets Assembly but not
                        // AssemblyClass.
                        diff.Set(DiffCode.Assembly, 
                            srcType.AssemblyName != dstType.AssemblyName);
                        diff.Set(DiffCode.AssemblyClass, 
                            srcType.AssemblyClass != dstType.AssemblyClass);
                    }

                    // Owner is compared for every level in this branch, including Unset.
                    diff.Set(DiffCode.Owner, 
                        !ComparisonHelper.IsOwningPrincipalsEqual(srcType, dstType));
                    // For native types that ClassNativeType maps to a non-default class, Size is
                    // recomputed from MaxLength and replaces the Precision-based result set above.
                    if (SqlDataType.ClassNativeType(srcType.NativeType, true) != 
                        default(ClassOfNativeType))
                    {
                        // This replaces the Size flag set from Precision above. For example, for
                        // two types whose native type ClassNativeType maps to a non-default class,
                        // with the same Precision and MaxLength 50 against 100, Size ends up true.
                        diff.Set(DiffCode.Size, 
                            srcType.MaxLength != dstType.MaxLength);
                    }
                    // The table-type checks run from Sql105 on, and also for Unset and CsvFile
                    // projects.
                    if (obj.CurrentProject.ComparisonCompatibilityLevel >=
                            CompatibilityVersionSql.Sql105 ||
                        obj.CurrentProject.ComparisonCompatibilityLevel ==
                            CompatibilityVersionSql.Unset ||
                        obj.CurrentProject.ComparisonCompatibilityLevel ==
                            CompatibilityVersionSql.CsvFile)
                    {
                        // Table types need the 2008 type view. Other pairs skip the structural
                        // checks.
                        Sql2008Type src2008Type = obj.SqlObject1 as Sql2008Type;
                        Sql2008Type dst2008Type = obj.SqlObject2 as Sql2008Type;
                        // If only one side is a Sql2008Type, no table-type flags are touched and
                        // the scalar results above stand.
                        if (src2008Type != null && dst2008Type != null)
                        {
                            // Both sides must be table types with a loaded TableTypeObject. A
                            // table type without that object falls through to the else-if test.
                            if (src2008Type.IsTableType && src2008Type.TableTypeObject != null &&
                                dst2008Type.IsTableType && dst2008Type.TableTypeObject != null)
                            {
                                // When both sides are table types, a nullability difference
                                // between them is never reported.
                                diff.Set(DiffCode.Nullable, false);
                                //
                                //      We should ignore all names options while comparing
                                //      Our object is [Table Type], expansion of which does
                                //      not produce table name within the statement, thu
                                //      any of [Ignore Table Name] options must be ignored !!!
                                //
                                bool bIjnoreTableIndexesNames = src2008Type.Formater.Options.IgnoreIndexesName;
                                // The current option values are saved before they are changed so
                                // that they can be put back after the comparisons.
                                bool bIjnoreTableConstraintNames = src2008Type.Formater.Options.IgnoreConstraintNames;
                                bool bIjnoreTableFileGroups = src2008Type.Formater.Options.IgnoreFileGroups;
                                // Only the source type's formatter options are changed. The
                                // destination formatter keeps its own settings.
                                src2008Type.Formater.Options.IgnoreIndexesName = true;
                                src2008Type.Formater.Options.IgnoreConstraintNames = true;
                                src2008Type.Formater.Options.IgnoreFileGroups = true;
                                //
                                if (obj.CurrentProject.ComparisonCompatibilityLevel !=
                                    CompatibilityVersionSql.Unset)
                                {
                                    // This replaces the extended-property result from
                                    // DetectDifferencesObject with a comparison made while the
                                    // name options above are in force.
                                    diff.Set(DiffCode.ExtendedProperties,
                                        !ComparisonHelper.IsExPropertiesEqual(
                                        src2008Type, dst2008Type, obj));
                                }
                                //
                                diff.Set(DiffCode.Columns,
                                    !ComparisonHelper.IsEqualColumns(
                                    src2008Type.TableTypeObject, dst2008Type.TableTypeObject, obj));

                                // The casts to SqlTable need TableTypeObject to be a SqlTable, or
                                // the cast throws InvalidCastException. Primary keys are matched
                                // with IsPrimaryKeysDataTypeEqual as the item comparer.
                                diff.Set(DiffCode.PrimaryKey,
                                    !ComparisonHelper.IsSubObjectsCollectionsEqual(
                                    ((SqlTable)(src2008Type.TableTypeObject)).PrimaryKeys,
                                    ((SqlTable)(dst2008Type.TableTypeObject)).PrimaryKeys,
                                    obj,
                                    ComparisonHelper.IsPrimaryKeysDataTypeEqual));

                                // Unique constraints use the same collection helper, with
                                // IsUniquesEqual as the item comparer.
                                diff.Set(DiffCode.Unique,
                                    !ComparisonHelper.IsSubObjectsCollectionsEqual(
                                    ((SqlTable)(src2008Type.TableTypeObject)).Uniques,
                                    ((SqlTable)(dst2008Type.TableTypeObject)).Uniques,
                                    obj,
                                    ComparisonHelper.IsUniquesEqual));

                                // Check constraints are compared on the two tables as a whole
                                // instead of through the collection helper.
                                diff.Set(DiffCode.CheckConstraints,
                                    !ComparisonHelper.IsCheckConstraintsEqual(
                                    (SqlTable)(src2008Type.TableTypeObject),
                                    (SqlTable)(dst2008Type.TableTypeObject), obj));

                                // Identity columns are compared on the table objects without
                                // passing the catalog object.
                                diff.Set(DiffCode.Identities,
                                    !ComparisonHelper.IsIdentitiesEqual(
                                    src2008Type.TableTypeObject,
                                    dst2008Type.TableTypeObject));
                                //
                                //      We should restore [Ignore Table Name] options after comparing
                                //      Our object is [Table Type], expansion of which does
                                //      not produce table name within the statement, thu
                                //      any of [Ignore Table Name] options must be ignored !!!
                                //
                                Sql2014Type src2014Type =
                                    obj.SqlObject1 as Sql2014Type;
                                // Memory-optimized state is compared only when both table types
                                // also have the 2014 view.
                                Sql2014Type dst2014Type =
                                    obj.SqlObject2 as Sql2014Type;
                                if (src2014Type != null && dst2014Type != null)
                                {
                                    diff.Set(DiffCode.MemoryOptimizedTable,
                                        src2014Type.IsMemoryOptimized
                                            != dst2014Type.IsMemoryOptimized);
                                }
                                //
                                src2008Type.Formater.Options.IgnoreIndexesName = bIjnoreTableIndexesNames;
                                src2008Type.Formater.Options.IgnoreConstraintNames = bIjnoreTableConstraintNames;
                                src2008Type.Formater.Options.IgnoreFileGroups = bIjnoreTableFileGroups;
                                //

                            }
                            else if (src2008Type.IsTableType !=
                                dst2008Type.IsTableType)
                            {
                                // When one side is a table type and the other a scalar alias type,
                                // only a base-type change is reported. The scalar and table-type
                                // flags set above are cleared because they no longer describe the
                                // same kind of object.
                                diff.Set(DiffCode.BaseType, true);
                                // The scalar and structural flags are cleared here, so a
                                // scalar-to-table change is reported only as BaseType.
                                diff.Set(DiffCode.Nullable, false);
                                diff.Set(DiffCode.Scale, false);
                                diff.Set(DiffCode.Size, false);
                                diff.Set(DiffCode.Columns, false);
                                diff.Set(DiffCode.PrimaryKey, false);
                                diff.Set(DiffCode.Unique, false);
                                diff.Set(DiffCode.CheckConstraints, false);
                                diff.Set(DiffCode.Identities, false);
                            }
                        }
                    }
                }
            }
            // The item returned holds the last value written for each code along the path that was
            // taken.
            return diff;
        }

        /// <summary>
        /// Compares body, ANSI settings and parameters, and from Sql90 on also owner and the CLR
        /// binding of the procedure.
        /// </summary>
        internal static DiffItem DetectDifferencesProcedure(CatalogObject obj)
        {
            if (obj == null)
            {
                return new DiffItem(false);
            }

            // Every branch below extends this base item.
            DiffItem diff = DetectDifferencesObject(obj);
            // Unset is excluded explicitly, so an Unset project always uses the newer 2005 branch
            // even if its enum value orders below Sql90.
            if (obj.CurrentProject.ComparisonCompatibilityLevel <
                CompatibilityVersionSql.Sql90 &&
                obj.CurrentProject.ComparisonCompatibilityLevel !=
                CompatibilityVersionSql.Unset)
            {
                SqlProcedure srcProc = obj.SqlObject1 as SqlProcedure;
                SqlProcedure dstProc = obj.SqlObject2 as SqlProcedure;
                // A pair of legacy procedures is needed. Otherwise only the base flags remain.
                if (srcProc != null && dstProc != null)
                {
                    diff.Set(DiffCode.Body, !ComparisonHelper.IsBodiesEqual(obj, 
                        srcProc, dstProc, obj.CurrentProject.Options));
                    // ANSI compares the session settings stored with each procedure, as reported
                    // by IsAnsiEqual.
                    diff.Set(DiffCode.ANSI, !ComparisonHelper.IsAnsiEqual(srcProc, 
                        dstProc));
                    diff.Set(DiffCode.Parameters, 
                        !ComparisonHelper.IsParametersEqual(srcProc, dstProc, obj));
                }
            }
            else
            {
                // T-SQL and CLR procedures are handled by two separate casts, so one object can
                // feed both blocks.
                Sql2005Procedure srcProc = obj.SqlObject1 as Sql2005Procedure;
                Sql2005Procedure dstProc = obj.SqlObject2 as Sql2005Procedure;
                if (srcProc != null && dstProc != null)
                {
                    diff.Set(DiffCode.Body, !ComparisonHelper.IsBodiesEqual(obj, 
                        srcProc, dstProc, obj.CurrentProject.Options));
                    diff.Set(DiffCode.ANSI, !ComparisonHelper.IsAnsiEqual(srcProc, 
                        dstProc));
                    diff.Set(DiffCode.Parameters, 
                        !ComparisonHelper.IsParametersEqual(srcProc, dstProc, obj));
                    // Owner is compared only at the newer level, because legacy procedures are not
                    // checked for it here.
                    diff.Set(DiffCode.Owner, 
                        !ComparisonHelper.IsOwningPrincipalsEqual(srcProc, dstProc));
                }

                // CLR procedures add their assembly binding. If both sides are also
                // Sql2005Procedure, the block above has already run.
                Sql2005CLRProcedure src2005Proc1 = obj.SqlObject1 as Sql2005CLRProcedure;
                Sql2005CLRProcedure dst2005Proc2 = obj.SqlObject2 as Sql2005CLRProcedure;
                if (src2005Proc1 != null && dst2005Proc2 != null)
                {
                    // Each part of the assembly binding gets its own flag. For example, only a
                    // changed method name sets AssemblyMethod alone.
                    diff.Set(DiffCode.Assembly, 
                        src2005Proc1.AssemblyName != dst2005Proc2.AssemblyName);
                    diff.Set(DiffCode.AssemblyClass, 
                        src2005Proc1.AssemblyClass != dst2005Proc2.AssemblyClass);
                    diff.Set(DiffCode.AssemblyMethod, 
                        src2005Proc1.AssemblyMethod != dst2005Proc2.AssemblyMethod);
                    // Owner is compared again here with the variables from the 2005 procedure
                    // cast, and the new result replaces the earlier one.
                    diff.Set(DiffCode.Owner, 
                        !ComparisonHelper.IsOwningPrincipalsEqual(srcProc, dstProc));
                }
            }
            return diff;
        }

        /// <summary>
        /// Compares tables through four paths: Unset, pre-Sql90, Sql110 FileTables, and the general
        /// path from Sql90 with extra checks at Sql105, Sql120 and Sql130.
        /// </summary>
        internal static DiffItem DetectDifferencesTable(CatalogObject obj)
        {
            if (obj == null)
            {
                return new DiffItem(false);
            }

            // The base item is chosen by the server versions before any level-specific check runs.
            DiffItem diff;
            // Servers of different versions use the comparison that can ignore statistics-type
            // extended properties.
            if (obj.CurrentProject.Database1.ServerVersion == 
                obj.CurrentProject.Database2.ServerVersion)
            {
                // With equal server versions, the plain extended-property comparison is enough.
                diff = DetectDifferencesObject(obj);
            }
            else
            {
                // With different server versions, the variant that may ignore statistics-type
                // extended properties is used.
                diff = DifferenceDetector.DetectDifferencesObjectWithDifferentServerVersion(obj);
            }
            // An Unset level compares with the newer table model, but without bound defaults,
            // bound rules, filegroups, XML indexes or full-text indexes.
            if (obj.CurrentProject.ComparisonCompatibilityLevel == 
                CompatibilityVersionSql.Unset)
            {
                // Under Unset, FileTable detection uses the 2012 view just as at Sql110 and later.
                Sql2012Table src2012Table = obj.SqlObject1 as Sql2012Table;
                Sql2012Table dst2012Table = obj.SqlObject2 as Sql2012Table;

                // A failed cast counts as "not a FileTable", so a plain table against a FileTable
                // still enters the FileTable block.
                bool srcIsFileTable = src2012Table != null && src2012Table.IsFileTable;
                bool dstIsFileTable = dst2012Table != null && dst2012Table.IsFileTable;

                // For a FileTable on either side, only the listed properties are set, and the
                // method returns at once without the regular column and constraint checks.
                if (srcIsFileTable || dstIsFileTable)
                {
                    // When only one side is a Sql2012Table, one of these arguments is null, and
                    // the helper receives it as it is.
                    diff.Set(DiffCode.ANSI,
                        !ComparisonHelper.IsAnsiEqual(src2012Table, dst2012Table));
                    diff.Set(DiffCode.Owner,
                        !ComparisonHelper.IsOwningPrincipalsEqual(src2012Table, dst2012Table));
                    diff.Set(DiffCode.Indexes,
                        !ComparisonHelper.IsIndexesEqual(
                        src2012Table, dst2012Table, obj));
                    // PrimaryKey comparison takes the catalog object, not the SqlTable pair, so it
                    // works from the project's own table view.
                    diff.Set(DiffCode.PrimaryKey,
                        !ComparisonHelper.IsPrimaryKeysEqual(
                        obj as CatalogTable));
                    // The early return skips the column, constraint and key checks below for any
                    // FileTable pair.
                    return diff;
                }

                // Non-FileTables under Unset are compared as Sql2005Table.
                Sql2005Table src2005Table = obj.SqlObject1 as Sql2005Table;
                Sql2005Table dst2005Table = obj.SqlObject2 as Sql2005Table;
                if (src2005Table != null && dst2005Table != null)
                {
                    diff.Set(DiffCode.ANSI, 
                        !ComparisonHelper.IsAnsiEqual(src2005Table, dst2005Table));
                    // Statistics are compared with the catalog object passed in so that project
                    // options can apply.
                    diff.Set(DiffCode.Statistics, 
                        !ComparisonHelper.IsStatisticsEqual(src2005Table, 
                        dst2005Table, obj));
                    diff.Set(DiffCode.Columns, 
                        !ComparisonHelper.IsColumnsEqual(src2005Table, 
                        dst2005Table, obj));
                    diff.Set(DiffCode.DefaultConstraints, 
                        !ComparisonHelper.IsDefaultConstraintsEqual(
                        src2005Table, dst2005Table, obj));
                    diff.Set(DiffCode.CheckConstraints, 
                        !ComparisonHelper.IsCheckConstraintsEqual(
                        src2005Table, dst2005Table, obj));
                    diff.Set(DiffCode.ForeignKeys, 
                        !ComparisonHelper.IsForeignKeysEqual(src2005Table, 
                        dst2005Table, obj));
                    diff.Set(DiffCode.Identities, 
                        !ComparisonHelper.IsIdentitiesEqual(src2005Table, 
                        dst2005Table));
                    diff.Set(DiffCode.Indexes, 
                        !ComparisonHelper.IsIndexesEqual(src2005Table, 
                        dst2005Table, obj));
                    // The as cast gives null when the catalog object is not a CatalogTable. The
                    // helper then receives that null.
                    diff.Set(DiffCode.PrimaryKey, 
                        !ComparisonHelper.IsPrimaryKeysEqual(obj as CatalogTable));
                    diff.Set(DiffCode.Unique, 
                        !ComparisonHelper.IsUniquesEqual(src2005Table, 
                        dst2005Table, obj));
                    // Owner is compared here, but XML indexes and full-text indexes are not
                    // compared under Unset.
                    diff.Set(DiffCode.Owner, 
                        !ComparisonHelper.IsOwningPrincipalsEqual(
                        src2005Table, dst2005Table));
                }
            }
            else if (obj.CurrentProject.ComparisonCompatibilityLevel <
                CompatibilityVersionSql.Sql90)
            {
                // Pre-Sql90 tables are compared as legacy SqlTable objects and have no owner
                // check.
                SqlTable srcTable = obj.SqlObject1 as SqlTable;
                SqlTable dstTable = obj.SqlObject2 as SqlTable;
                if (srcTable != null && dstTable != null)
                {
                    diff.Set(DiffCode.ANSI, 
                        !ComparisonHelper.IsAnsiEqual(srcTable, dstTable));
                    diff.Set(DiffCode.Statistics, 
                        !ComparisonHelper.IsStatisticsEqual(
                        srcTable, dstTable, obj));
                    // Bound defaults and bound rules on columns are compared here and in the
                    // general branch, but not under Unset.
                    diff.Set(DiffCode.BoundDefaults,
                        !ComparisonHelper.IsBoundDefaultsEqual(
                        srcTable, dstTable, obj));
                    diff.Set(DiffCode.BoundRules,
                        !ComparisonHelper.IsBoundRulesEqual(
                        srcTable, dstTable, obj));
                    diff.Set(DiffCode.Columns,
                        !ComparisonHelper.IsColumnsEqual(
                        srcTable, dstTable, obj));
                    diff.Set(DiffCode.DefaultConstraints,
                        !ComparisonHelper.IsDefaultConstraintsEqual(
                        srcTable, dstTable, obj));
                    diff.Set(DiffCode.CheckConstraints,
                        !ComparisonHelper.IsCheckConstraintsEqual(
                        srcTable, dstTable, obj));
                    // DataSpace is set from a filegroup comparison. Later levels may add partition
                    // checks to the same flag.
                    diff.Set(DiffCode.DataSpace, 
                        !ComparisonHelper.IsFileGroupsEqual(srcTable, dstTable));
                    diff.Set(DiffCode.ForeignKeys,
                        !ComparisonHelper.IsForeignKeysEqual(
                        srcTable, dstTable, obj));
                    diff.Set(DiffCode.Identities, 
                        !ComparisonHelper.IsIdentitiesEqual(
                        srcTable, dstTable));
                    diff.Set(DiffCode.Indexes,
                        !ComparisonHelper.IsIndexesEqual(
                        srcTable, dstTable, obj));
                    diff.Set(DiffCode.PrimaryKey,
                        !ComparisonHelper.IsPrimaryKeysEqual(
                        obj as CatalogTable));
                    diff.Set(DiffCode.Unique,
                        !ComparisonHelper.IsUniquesEqual(
                        srcTable, dstTable, obj));
                    // Full-text indexes are compared without the catalog object.
                    diff.Set(DiffCode.FulltextIndex,
                        !ComparisonHelper.IsFulltextIndexesEqual(
                        srcTable, dstTable));
                }
            }
            else
            {
                // FileTable handling starts at Sql110. Between Sql90 and Sql110 a FileTable is
                // compared as a regular table.
                if (obj.CurrentProject.ComparisonCompatibilityLevel >=
                    CompatibilityVersionSql.Sql110)
                {
                    // These casts are used only to detect and compare FileTables. Regular tables
                    // are re-cast to Sql2005Table below.
                    Sql2012Table src2012Table = obj.SqlObject1 as Sql2012Table;
                    Sql2012Table dst2012Table = obj.SqlObject2 as Sql2012Table;

                    bool srcIsFileTable = src2012Table != null && src2012Table.IsFileTable;
                    bool dstIsFileTable = dst2012Table != null && dst2012Table.IsFileTable;

                    // A FileTable on either side returns early with FileTable-specific checks. The
                    // general column, constraint and key checks below are skipped for it.
                    if (srcIsFileTable || dstIsFileTable)
                    {
                        // Unlike the Unset path, this FileTable block also compares filegroups and
                        // full-text indexes.
                        diff.Set(DiffCode.ANSI,
                            !ComparisonHelper.IsAnsiEqual(src2012Table, dst2012Table));
                        diff.Set(DiffCode.DataSpace,
                            !ComparisonHelper.IsFileGroupsEqual(src2012Table, dst2012Table));
                        diff.Set(DiffCode.Owner,
                            !ComparisonHelper.IsOwningPrincipalsEqual(src2012Table, dst2012Table));
                        diff.Set(DiffCode.Indexes,
                            !ComparisonHelper.IsIndexesEqual(
                            src2012Table, dst2012Table, obj));
                        diff.Set(DiffCode.FulltextIndex, 
                            !ComparisonHelper.IsFulltextIndexesEqual(
                            src2012Table, dst2012Table));
                        diff.Set(DiffCode.PrimaryKey,
                            !ComparisonHelper.IsPrimaryKeysEqual(
                            obj as CatalogTable));

                        //FileTable properties compare
                        diff.Set(DiffCode.FileTable,
                            !ComparisonHelper.IsFileTableEqual(
                            src2012Table, dst2012Table));
                        diff.Set(DiffCode.FileTableCollation,
                            !ComparisonHelper.IsFileTableCollationEqual(
                            src2012Table, dst2012Table));
                        diff.Set(DiffCode.FileTableDirectory,
                            !ComparisonHelper.IsFileTableDirectoryEqual(
                            src2012Table, dst2012Table));
                        diff.Set(DiffCode.FileTableNameSpace,
                            !ComparisonHelper.IsFileTableNameSpaceEqual(
                            src2012Table, dst2012Table));
                        // Returning here keeps the general table checks below from running for
                        // FileTables.
                        return diff;
                    }
                }
                // Every table pair from Sql90 on that is not a FileTable reaches this cast.
                Sql2005Table src2005Table = obj.SqlObject1 as Sql2005Table;
                Sql2005Table dst2005Table = obj.SqlObject2 as Sql2005Table;
                // When either side is not a Sql2005Table, only the base flags are returned.
                if (src2005Table != null && dst2005Table != null)
                {
                    diff.Set(DiffCode.ANSI, 
                        !ComparisonHelper.IsAnsiEqual(src2005Table, dst2005Table));
                    diff.Set(DiffCode.Statistics, 
                        !ComparisonHelper.IsStatisticsEqual(src2005Table, 
                        dst2005Table, obj));
                    diff.Set(DiffCode.BoundDefaults, 
                        !ComparisonHelper.IsBoundDefaultsEqual(src2005Table, 
                        dst2005Table, obj));
                    diff.Set(DiffCode.BoundRules, 
                        !ComparisonHelper.IsBoundRulesEqual(src2005Table, 
                        dst2005Table, obj));
                    diff.Set(DiffCode.Columns, 
                        !ComparisonHelper.IsColumnsEqual(src2005Table, 
                        dst2005Table, obj));
                    diff.Set(DiffCode.DefaultConstraints, 
                        !ComparisonHelper.IsDefaultConstraintsEqual(
                        src2005Table, dst2005Table, obj));
                    diff.Set(DiffCode.CheckConstraints, 
                        !ComparisonHelper.IsCheckConstraintsEqual(
                        src2005Table, dst2005Table, obj));

                    //memory-optimized table does not support FILEGROUP property
                    var catalogSrc = obj as CatalogTable;
                    // Filegroups are compared unless the catalog entry is memory-optimized. A null
                    // cast result falls through to the comparison.
                    if (catalogSrc == null || !catalogSrc.IsMemoryOptimized)
                    {
                        // The filegroup result is written before the partition check below, which
                        // reads it back through Get.
                        diff.Set(DiffCode.DataSpace,
                           !ComparisonHelper.IsFileGroupsEqual(src2005Table, dst2005Table));
                    }
                    // Foreign keys are compared with the catalog object, so names can be matched
                    // under the project options.
                    diff.Set(DiffCode.ForeignKeys, 
                        !ComparisonHelper.IsForeignKeysEqual(src2005Table, 
                        dst2005Table, obj));
                    diff.Set(DiffCode.Identities, 
                        !ComparisonHelper.IsIdentitiesEqual(src2005Table, 
                        dst2005Table));
                    diff.Set(DiffCode.Indexes, 
                        !ComparisonHelper.IsIndexesEqual(src2005Table, 
                        dst2005Table, obj));
                    diff.Set(DiffCode.PrimaryKey, 
                        !ComparisonHelper.IsPrimaryKeysEqual(obj as CatalogTable));
                    diff.Set(DiffCode.Unique, 
                        !ComparisonHelper.IsUniquesEqual(src2005Table, 
                        dst2005Table, obj));
                    // XML indexes are compared only in this branch. The Unset and legacy paths do
                    // not compare them.
                    diff.Set(DiffCode.XMLIndexes, 
                        !ComparisonHelper.IsXmlIndexesEqual(src2005Table, 
                        dst2005Table, obj));
                    diff.Set(DiffCode.FulltextIndex, 
                        !ComparisonHelper.IsFulltextIndexesEqual(
                        src2005Table, dst2005Table));
                    diff.Set(DiffCode.Owner, 
                        !ComparisonHelper.IsOwningPrincipalsEqual(
                        src2005Table, dst2005Table));

                    // Sql105 adds column sets, change tracking, lock escalation and partitions.
                    if (obj.CurrentProject.ComparisonCompatibilityLevel >= 
                        CompatibilityVersionSql.Sql105)
                    {
                        //Sql2005TableObj -> Sql2008TableObj class differences
                        Sql2008Table src2008Table = obj.SqlObject1 as Sql2008Table;
                        Sql2008Table dst2008Table = obj.SqlObject2 as Sql2008Table;

                        // The 2008 casts are not null-checked before these helper calls, so each
                        // helper receives whatever the cast gave.
                        diff.Set(DiffCode.XmlColumnSet,
                            !ComparisonHelper.IsXmlColumnSetEqual(src2008Table, dst2008Table));
                        // Change tracking and lock escalation each have their own flag.
                        diff.Set(DiffCode.ChangeTracking,
                            !ComparisonHelper.IsChangeTrackingEqual(
                            src2008Table, dst2008Table, obj));
                        diff.Set(DiffCode.LockEscalation,
                            !ComparisonHelper.IsLockEscalationEqual(
                            src2008Table, dst2008Table, obj));
                        // Partition layout is checked only when no filegroup difference is already
                        // flagged. This way a true result from the filegroup check is never
                        // overwritten by a false one here.
                        if (!diff.Get(DiffCode.DataSpace))
                        {
                            // A filegroup difference that is already flagged is kept. Otherwise
                            // the physical partition layout decides DataSpace.
                            diff.Set(DiffCode.DataSpace,
                                !ComparisonHelper.Is2008PhysicalPartitionsEqual(
                                src2008Table, dst2008Table, obj));
                        }
                        // Sql120 adds memory-optimized state and durability.
                        if (obj.CurrentProject.ComparisonCompatibilityLevel >=
                        CompatibilityVersionSql.Sql120)
                        {
                            Sql2014Table src2014Table =
                                obj.SqlObject1 as Sql2014Table;
                            Sql2014Table dst2014Table =
                                obj.SqlObject2 as Sql2014Table;
                            if (src2014Table != null && dst2014Table != null)
                            {
                                // The memory-optimized flag compares both sides, while the
                                // filegroup skip above used only the catalog table's own flag.
                                diff.Set(DiffCode.MemoryOptimizedTable,
                                    src2014Table.IsMemoryOptimized
                                        != dst2014Table.IsMemoryOptimized);
                                // An empty or null durability counts as SCHEMA_AND_DATA, so an
                                // unset value and an explicit SCHEMA_AND_DATA compare equal. The
                                // comparison is ordinal and case-sensitive.
                                const string defaultDur = "SCHEMA_AND_DATA";
                                string srcDurability =
                                    string.IsNullOrEmpty(src2014Table.Durability)
                                        ? defaultDur : src2014Table.Durability;
                                string dstDurability =
                                    string.IsNullOrEmpty(dst2014Table.Durability)
                                        ? defaultDur : dst2014Table.Durability;
                                // For example, SCHEMA_ONLY against an empty value sets Durability,
                                // while SCHEMA_AND_DATA against an empty value does not.
                                diff.Set(DiffCode.Durability,
                                    string.Compare(srcDurability, dstDurability,
                                        StringComparison.Ordinal) != 0);
                            }
                            // Sql130 adds external tables, stretch settings and system versioning.
                            if (obj.CurrentProject.ComparisonCompatibilityLevel >=
                                CompatibilityVersionSql.Sql130)
                            {
                                var src2016Table = obj.SqlObject1 as Sql2016Table;
                                var dst2016Table = obj.SqlObject2 as Sql2016Table;
                                if (src2016Table != null && dst2016Table != null)
                                {
                                    // ExternalTable is set for every pair of 2016 tables, so two
                                    // ordinary tables clear it.
                                    diff.Set(DiffCode.ExternalTable,
                                        src2016Table.IsExternal != dst2016Table.IsExternal);
                                    // External-table details are compared only when both tables
                                    // are external. A mismatch of the external flag alone is
                                    // reported through ExternalTable.
                                    if (src2016Table.IsExternal && dst2016Table.IsExternal)
                                    {
                                        // Each external-table setting is compared as a plain
                                        // value. Names are compared case-sensitively, because !=
                                        // on strings is ordinal.
                                        diff.Set(DiffCode.DataSource,
                                            src2016Table.DataSourceName != dst2016Table.DataSourceName);
                                        diff.Set(DiffCode.FileFormat,
                                            src2016Table.FileFormatName != dst2016Table.FileFormatName);
                                        diff.Set(DiffCode.Location,
                                            src2016Table.Location != dst2016Table.Location);
                                        diff.Set(DiffCode.RemoteSchemaName,
                                            src2016Table.RemoteSchemaName != dst2016Table.RemoteSchemaName);
                                        diff.Set(DiffCode.RemoteObjectName,
                                            src2016Table.RemoteObjectName != dst2016Table.RemoteObjectName);

                                        // The three reject settings are combined into one flag.
                                        // For example, the same reject type with a reject value of
                                        // 10 against 20 sets RejectOptions.
                                        bool different = src2016Table.RejectType != dst2016Table.RejectType ||
                                                         src2016Table.RejectValue != dst2016Table.RejectValue ||
                                                         src2016Table.RejectSampleValue != dst2016Table.RejectSampleValue;
                                        diff.Set(DiffCode.RejectOptions, different);

                                        // The sharding column and distribution type are combined
                                        // into one flag in the same way.
                                        different = src2016Table.ShardingColumnName != dst2016Table.ShardingColumnName ||
                                                    src2016Table.DistributionType != dst2016Table.DistributionType;
                                        diff.Set(DiffCode.ShardingOptions, different);
                                    }
                                    //stretch database
                                    if (src2016Table.IsRemoteDataArchiveEnabled !=
                                            dst2016Table.IsRemoteDataArchiveEnabled)
                                    {
                                        // A change in the remote data archive setting alone is
                                        // enough to flag StretchDatabase.
                                        diff.Set(DiffCode.StretchDatabase, true);
                                    }
                                    else
                                    {
                                        // Stretch settings are compared only when both sides have
                                        // remote data archive enabled. When both have it disabled,
                                        // nothing is set.
                                        if (src2016Table.IsRemoteDataArchiveEnabled)
                                        {
                                            // With both sides enabled, any of pause state,
                                            // direction or filter predicate text sets the flag.
                                            diff.Set(DiffCode.StretchDatabase,
                                                src2016Table.IsMigrationPaused != dst2016Table.IsMigrationPaused ||
                                                src2016Table.MigrationDirection != dst2016Table.MigrationDirection ||
                                                src2016Table.FilterPredicate != dst2016Table.FilterPredicate);
                                        }
                                    }
                                    //system versioning
                                    if (src2016Table.IsSystemVersioned != dst2016Table.IsSystemVersioned)
                                    {
                                        // Turning versioning on or off is flagged directly,
                                        // whatever the history tables are.
                                        diff.Set(DiffCode.SystemVersioning, true);
                                    }
                                    else
                                    {
                                        // History tables are compared by owner and name using the
                                        // formatter's case option. When either side has no history
                                        // table, no versioning difference is set here.
                                        if (src2016Table.HistoryTable != null &&
                                            dst2016Table.HistoryTable != null)
                                        {
                                            // Both owner and name must match under the source
                                            // formatter's case rule. For example, dbo.Hist against
                                            // DBO.hist is equal only when the formatter ignores
                                            // case.
                                            bool equal = src2016Table.Formater.CaseOptedEqualNames(
                                                src2016Table.HistoryTable.Owner, dst2016Table.HistoryTable.Owner) &&
                                                src2016Table.Formater.CaseOptedEqualNames(
                                                src2016Table.HistoryTable.Name, dst2016Table.HistoryTable.Name);
                                            // When exactly one side has a history table while both
                                            // flags match, SystemVersioning is left as it was.
                                            diff.Set(DiffCode.SystemVersioning, !equal);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // The general path always reaches this return. Only the FileTable paths return
            // earlier.
            return diff;
        }

        /// <summary>
        /// Compares DML triggers by body, ANSI settings, disabled state and order, and from Sql90
        /// on also owner and CLR binding.
        /// </summary>
        internal static DiffItem DetectDifferencesTrigger(CatalogObject obj)
        {
            if (obj == null)
            {
                return new DiffItem(false);
            }

            // The trigger-specific flags below are added to the extended-property and permission
            // flags in this base item.
            DiffItem diff = DetectDifferencesObject(obj);
            // As for procedures, an Unset project is sent to the newer branch.
            if (obj.CurrentProject.ComparisonCompatibilityLevel <
                CompatibilityVersionSql.Sql90 &&
                obj.CurrentProject.ComparisonCompatibilityLevel !=
                CompatibilityVersionSql.Unset)
            {
                SqlTrigger srcTrigger = obj.SqlObject1 as SqlTrigger;
                SqlTrigger dstTrigger = obj.SqlObject2 as SqlTrigger;

                // Only legacy trigger pairs are compared in this branch.
                if (srcTrigger != null && dstTrigger != null)
                {
                    diff.Set(DiffCode.Body, 
                        !ComparisonHelper.IsBodiesEqual(obj, srcTrigger, 
                        dstTrigger, obj.CurrentProject.Options));
                    diff.Set(DiffCode.ANSI, 
                        !ComparisonHelper.IsAnsiEqual(srcTrigger, dstTrigger));
                    // Disabled compares the enabled state. For example, an enabled trigger against
                    // a disabled one sets only Disabled.
                    diff.Set(DiffCode.Disabled, 
                        srcTrigger.IsDisabled != dstTrigger.IsDisabled);
                    // Order compares the trigger's firing position as reported by
                    // IsTriggerOrderEqual.
                    diff.Set(DiffCode.Order, 
                        !ComparisonHelper.IsTriggerOrderEqual(srcTrigger, dstTrigger));
                }
            }
            else
            {
                // From Sql90 on, T-SQL triggers are compared through the 2005 view.
                Sql2005Trigger src2005Trigger = obj.SqlObject1 as Sql2005Trigger;
                Sql2005Trigger dst2005Trigger = obj.SqlObject2 as Sql2005Trigger;

                if (src2005Trigger != null && dst2005Trigger != null)
                {
                    diff.Set(DiffCode.Body, ! 
						ComparisonHelper.IsBodiesEqual(obj, src2005Trigger, 
                        dst2005Trigger, obj.CurrentProject.Options));
                    diff.Set(DiffCode.ANSI, 
                        !ComparisonHelper.IsAnsiEqual(
                        src2005Trigger, dst2005Trigger));
                    diff.Set(DiffCode.Disabled, 
                        src2005Trigger.IsDisabled != dst2005Trigger.IsDisabled);
                    diff.Set(DiffCode.Order, 
                        !ComparisonHelper.IsTriggerOrderEqual(src2005Trigger, 
                        dst2005Trigger));
                    // Owner is compared only in the newer branch.
                    diff.Set(DiffCode.Owner, 
                        !ComparisonHelper.IsOwningPrincipalsEqual(src2005Trigger, 
                        dst2005Trigger));
                }

                // CLR trigger details are skipped under Unset, so an Unset project never sets
                // Assembly, AssemblyClass, AssemblyMethod or EventTypes here.
                if (obj.CurrentProject.ComparisonCompatibilityLevel !=
                    CompatibilityVersionSql.Unset)
                {
                    // A CLR trigger pair can also have passed the 2005 cast above, so both blocks
                    // may write Order and Owner.
                    Sql2005CLRTrigger src2005Trigger1 = obj.SqlObject1 as Sql2005CLRTrigger;
                    Sql2005CLRTrigger dst2005Trigger2 = obj.SqlObject2 as Sql2005CLRTrigger;

                    if (src2005Trigger1 != null && dst2005Trigger2 != null)
                    {
                        diff.Set(DiffCode.Assembly, 
                            src2005Trigger1.AssemblyName != dst2005Trigger2.AssemblyName);
                        diff.Set(DiffCode.AssemblyClass, 
                            src2005Trigger1.AssemblyClass != dst2005Trigger2.AssemblyClass);
                        diff.Set(DiffCode.AssemblyMethod, 
                            src2005Trigger1.AssemblyMethod != dst2005Trigger2.AssemblyMethod);
                        // Event types are compared with the collection helper, using
                        // Is2005EventTypesEqual to match each entry.
                        diff.Set(DiffCode.EventTypes,
                            !ComparisonHelper.IsColumnsCollectionsEqual(
                            src2005Trigger1.EventTypes, dst2005Trigger2.EventTypes, obj, 
                            ComparisonHelper.Is2005EventTypesEqual));
                        // Order and Owner are recomputed from the 2005 trigger variables and
                        // replace the values written above.
                        diff.Set(DiffCode.Order,
                            !ComparisonHelper.IsTriggerOrderEqual(
                            src2005Trigger, dst2005Trigger));
                        diff.Set(DiffCode.Owner,
                            !ComparisonHelper.IsOwningPrincipalsEqual(
                            src2005Trigger, dst2005Trigger));
                    }
                }
            }
            return diff;
        }

        /// <summary>
        /// Compares functions in T-SQL, aggregate, CLR scalar and CLR table-valued forms, each
        /// checked by its own cast.
        /// </summary>
        internal static DiffItem DetectDifferencesFunction(CatalogObject obj)
        {
            if (obj == null)
            {
                return new DiffItem(false);
            }

            // The base item is extended by every cast block below that matches.
            DiffItem diff = DetectDifferencesObject(obj);
            // Unset is excluded here, so an Unset project uses the newer branch.
            if (obj.CurrentProject.ComparisonCompatibilityLevel <
                CompatibilityVersionSql.Sql90 &&
                obj.CurrentProject.ComparisonCompatibilityLevel !=
                CompatibilityVersionSql.Unset)
            {
                SqlFunction srcFun = obj.SqlObject1 as SqlFunction;
                SqlFunction dstFun = obj.SqlObject2 as SqlFunction;
                // The legacy branch compares body, ANSI settings and parameters, and does not
                // compare return type or owner.
                if (srcFun != null && dstFun != null)
                {
                    diff.Set(DiffCode.Body, !ComparisonHelper.IsBodiesEqual(obj, 
                        srcFun, dstFun, obj.CurrentProject.Options));
                    diff.Set(DiffCode.ANSI, !ComparisonHelper.IsAnsiEqual(srcFun, 
                        dstFun));
                    diff.Set(DiffCode.Parameters, 
                        !ComparisonHelper.IsParametersEqual(srcFun, dstFun, obj));
                }
            }
            else
            {
                // Four casts are taken at once, and each pair is checked independently, so one
                // object pair may feed several blocks.
                Sql2005Function srcFun2005 = obj.SqlObject1 as Sql2005Function;
                Sql2005Function dstFun2005 = obj.SqlObject2 as Sql2005Function;
                Sql2005Aggregate srcFun2005Agg = obj.SqlObject1 as Sql2005Aggregate;
                Sql2005Aggregate dstFun2005Agg = obj.SqlObject2 as Sql2005Aggregate;
                if (srcFun2005 != null && dstFun2005 != null)
                {
                    // Body is compared for every 2005 function, including assembly modules.
                    diff.Set(DiffCode.Body, 
                        !ComparisonHelper.IsBodiesEqual(obj, srcFun2005, 
                        dstFun2005, obj.CurrentProject.Options));
                    // ANSI settings are not compared when the source function is an assembly
                    // module.
                    if (!(srcFun2005 is ISql2005AssemblyModule))
                    {
                        diff.Set(DiffCode.ANSI, 
                            !ComparisonHelper.IsAnsiEqual(srcFun2005, dstFun2005));
                    }
                    // Parameters are compared with the catalog object so that names can follow
                    // project options.
                    diff.Set(DiffCode.Parameters, 
                        !ComparisonHelper.IsParametersEqual(srcFun2005, dstFun2005, obj));
                    // The function's formatter is given to its return parameter before the return
                    // type is read and compared.
                    if (srcFun2005.ReturnParameter != null)
                    {
                        // Each side gets its own function's formatter before ReturnTypeDefinition
                        // is read below.
                        srcFun2005.ReturnParameter.Formater = srcFun2005.Formater;
                    }
                    if (dstFun2005.ReturnParameter != null)
                    {
                        dstFun2005.ReturnParameter.Formater = dstFun2005.Formater;
                    }
                    // A return type definition of "[]" on either side is compared by the return
                    // parameter's native type id instead of by its text. The existing note says
                    // this happens for XML return types.
                    if (string.Equals(srcFun2005.ReturnTypeDefinition, "[]") ||
                        string.Equals(dstFun2005.ReturnTypeDefinition, "[]"))
                    {
                        //This happens when Return type is XML type
                        if (srcFun2005.ReturnParameter != null &&
                            dstFun2005.ReturnParameter != null)
                        {
                            // With a "[]" definition, ReturnType is set only when both return
                            // parameters exist. If either is null, ReturnType stays unset.
                            diff.Set(DiffCode.ReturnType,
                                srcFun2005.ReturnParameter.NativeTypeId !=
                                dstFun2005.ReturnParameter.NativeTypeId);
                        }
                    }
                    else
                    {
                        // Other return types compare their definition text exactly. For example,
                        // "int" against "bigint" sets ReturnType.
                        diff.Set(DiffCode.ReturnType,
                            srcFun2005.ReturnTypeDefinition !=
                            dstFun2005.ReturnTypeDefinition);
                    }
                    // Owner is written here and may be replaced by an aggregate or CLR block
                    // below.
                    diff.Set(DiffCode.Owner, 
                        !ComparisonHelper.IsOwningPrincipalsEqual(srcFun2005, dstFun2005));
                }
                // Aggregates are compared on assembly binding and return type, and have no method
                // name.
                if (srcFun2005Agg != null && dstFun2005Agg != null)
                {
                    diff.Set(DiffCode.Assembly, 
                        srcFun2005Agg.AssemblyName != dstFun2005Agg.AssemblyName);
                    diff.Set(DiffCode.AssemblyClass, 
                        srcFun2005Agg.AssemblyClass != dstFun2005Agg.AssemblyClass);
                    // This ReturnType replaces any value set in the T-SQL function block for the
                    // same pair.
                    diff.Set(DiffCode.ReturnType, 
                        srcFun2005Agg.ReturnTypeDefinition != dstFun2005Agg.ReturnTypeDefinition);
                    diff.Set(DiffCode.Owner, 
                        !ComparisonHelper.IsOwningPrincipalsEqual(srcFun2005, dstFun2005));
                }

                // CLR scalar functions add the assembly method to the aggregate checks.
                Sql2005CLRFunction src2005Func1 = obj.SqlObject1 as Sql2005CLRFunction;
                Sql2005CLRFunction dst2005Func2 = obj.SqlObject2 as Sql2005CLRFunction;

                if (src2005Func1 != null && dst2005Func2 != null)
                {
                    diff.Set(DiffCode.Assembly, 
                        src2005Func1.AssemblyName != dst2005Func2.AssemblyName);
                    diff.Set(DiffCode.AssemblyClass, 
                        src2005Func1.AssemblyClass != dst2005Func2.AssemblyClass);
                    diff.Set(DiffCode.AssemblyMethod, 
                        src2005Func1.AssemblyMethod != dst2005Func2.AssemblyMethod);
                    // This also replaces ReturnType with a plain text comparison, without the "[]"
                    // special case.
                    diff.Set(DiffCode.ReturnType, 
                        src2005Func1.ReturnTypeDefinition != dst2005Func2.ReturnTypeDefinition);
                    diff.Set(DiffCode.Owner, 
                        !ComparisonHelper.IsOwningPrincipalsEqual(srcFun2005, dstFun2005));
                }

                // CLR table-valued functions are handled last, so their flags win for any code
                // they share with the blocks above.
                Sql2005CLRTableValuedFunction src2005Func2 =
                    obj.SqlObject1 as Sql2005CLRTableValuedFunction;
                Sql2005CLRTableValuedFunction dst2005Func3 =
                    obj.SqlObject2 as Sql2005CLRTableValuedFunction;

                if (src2005Func2 != null && dst2005Func3 != null)
                {
                    diff.Set(DiffCode.Assembly,
                        src2005Func2.AssemblyName != dst2005Func3.AssemblyName);
                    diff.Set(DiffCode.AssemblyClass,
                        src2005Func2.AssemblyClass != dst2005Func3.AssemblyClass);
                    diff.Set(DiffCode.AssemblyMethod,
                        src2005Func2.AssemblyMethod != dst2005Func3.AssemblyMethod);
                    diff.Set(DiffCode.ReturnType,
                        src2005Func2.ReturnTypeDefinition != dst2005Func3.ReturnTypeDefinition);
                    // Owner is different when exactly one side has an owning principal, or when
                    // both have one and the names differ under the source formatter's case rule.
                    // Two missing owners count as equal.
                    diff.Set(DiffCode.Owner,
                        srcFun2005.OwningPrincipal != null &&
                        dstFun2005.OwningPrincipal == null ||
                        srcFun2005.OwningPrincipal == null &&
                        dstFun2005.OwningPrincipal != null ||
                        srcFun2005.OwningPrincipal != null &&
                        dstFun2005.OwningPrincipal != null &&
                        !srcFun2005.Formater.CaseOptedEqualNames(
                        srcFun2005.OwningPrincipal.Name,
                        dstFun2005.OwningPrincipal.Name));

                    // Column order is compared from Sql105 on or for 2008-compatible projects.
                    // IsColumnOrderEqual reports equal unless both sides are 2008 CLR table-valued
                    // functions.
                    if (obj.CurrentProject.ComparisonCompatibilityLevel >=
                        CompatibilityVersionSql.Sql105 ||
                        obj.CurrentProject.IsSql2008Compatible)
                    {
                        // The as casts give null for functions without the 2008 view, and
                        // IsColumnOrderEqual treats null as equal, so ColumnOrder is then cleared.
                        diff.Set(DiffCode.ColumnOrder,
                            !DifferenceDetector.IsColumnOrderEqual(
                            obj.SqlObject1 as Sql2008CLRTableValuedFunction,
                            obj.SqlObject2 as Sql2008CLRTableValuedFunction));
                    }
                }
            }
            return diff;
        }

        /// <summary>
        /// A null function on either side counts as equal. Otherwise order columns must match
        /// position by position. For example, (A, B) against (B, A) is different, and (a, B)
        /// against (A, B) is equal only when case is ignored in names.
        /// </summary>
        private static bool IsColumnOrderEqual(Sql2008CLRTableValuedFunction f1,
                                           Sql2008CLRTableValuedFunction f2)
        {
            // Returning true for null means a missing side never adds a ColumnOrder difference.
            if (f1 == null || f2 == null)
            {
                return true;
            }
            // OrderColumns is used without a null check, so both functions must provide a
            // collection.
            SubObjectsCollection srcCols = f1.OrderColumns;
            SubObjectsCollection dstCols = f2.OrderColumns;
            // A different number of order columns is a difference, whatever their names.
            if (srcCols.Count != dstCols.Count)
            {
                // For example, (A) against (A, B) returns false here without any names being
                // compared.
                return false;
            }
            StringComparison sc;
            // Name case sensitivity follows the first function's formatter options only.
            if (f1.Formater.Options.IgnoreCaseInNames)
            {
                sc = StringComparison.OrdinalIgnoreCase;
            }
            else
            {
                sc = StringComparison.Ordinal;
            }
            // Columns are compared by index, so the same names in another order fail at the first
            // mismatch.
            for (int i = 0; i < srcCols.Count; ++i)
            {
                // Entries that are not Sql2008OrderColumn cast to null, and reading Name on null
                // would throw.
                Sql2008OrderColumn srcCol = srcCols[i] as Sql2008OrderColumn;
                Sql2008OrderColumn dstCol = dstCols[i] as Sql2008OrderColumn;
                // For example, with case ignored, "colA" against "COLA" compares as 0 and the loop
                // goes on to the next column.
                if (0 != string.Compare(srcCol.Name, dstCol.Name, sc))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Compares views by body, ANSI settings, statistics and indexes, and from Sql90 on also
        /// owner and full-text indexes.
        /// </summary>
        internal static DiffItem DetectDifferencesView(CatalogObject obj)
        {
            if (obj == null)
            {
                return new DiffItem(false);
            }

            // Extended properties and permissions come first, as in the other detectors.
            DiffItem diff = DifferenceDetector.DetectDifferencesObject(obj);

            // Unset again selects the newer branch.
            if (obj.CurrentProject.ComparisonCompatibilityLevel <
                CompatibilityVersionSql.Sql90 &&
                obj.CurrentProject.ComparisonCompatibilityLevel !=
                CompatibilityVersionSql.Unset)
            {
                SqlView srcView = obj.SqlObject1 as SqlView;
                SqlView dstView = obj.SqlObject2 as SqlView;

                if (srcView != null && dstView != null)
                {
                    diff.Set(DiffCode.Body, 
                        !ComparisonHelper.IsBodiesEqual(obj, srcView, dstView, 
                        obj.CurrentProject.Options));
                    diff.Set(DiffCode.ANSI, 
                        !ComparisonHelper.IsAnsiEqual(srcView, dstView));
                    // Statistics and indexes on views are compared so that indexed-view changes
                    // are reported.
                    diff.Set(DiffCode.Statistics, 
                        !ComparisonHelper.IsStatisticsEqual(srcView, dstView, obj));
                    diff.Set(DiffCode.Indexes, 
                        !ComparisonHelper.IsIndexesEqual(srcView, dstView, obj));
                }
            }
            else
            {
                // The newer branch adds Owner and FulltextIndex to the legacy checks.
                Sql2005View src2005View = obj.SqlObject1 as Sql2005View;
                Sql2005View dst2005View = obj.SqlObject2 as Sql2005View;

                if (src2005View != null && dst2005View != null)
                {
                    diff.Set(DiffCode.Body, 
                        !ComparisonHelper.IsBodiesEqual(obj, src2005View, 
                        dst2005View, obj.CurrentProject.Options));
                    diff.Set(DiffCode.ANSI, 
                        !ComparisonHelper.IsAnsiEqual(src2005View, dst2005View));
                    diff.Set(DiffCode.Statistics, 
                        !ComparisonHelper.IsStatisticsEqual(
                        src2005View, dst2005View, obj));
                    diff.Set(DiffCode.Indexes, 
                        !ComparisonHelper.IsIndexesEqual(src2005View, 
                        dst2005View, obj));
                    diff.Set(DiffCode.Owner, 
                        !ComparisonHelper.IsOwningPrincipalsEqual(
                        src2005View, dst2005View));
                    // Full-text index comparison on views is done only in this branch.
                    diff.Set(DiffCode.FulltextIndex, 
                        !ComparisonHelper.IsFulltextIndexesEqual(
                        src2005View, dst2005View));
                }
            }
            return diff;
        }

        /// <summary>
        /// Compares database users by default schema and, where possible, by mapped login.
        /// </summary>
        internal static DiffItem DetectDifferencesUser(CatalogObject obj)
        {
            if (obj == null)
            {
                return new DiffItem(false);
            }

            // Below Sql90 only these base flags are returned.
            DiffItem diff = DetectDifferencesObject(obj);
            // Users are compared only from Sql90 on or when the level is Unset. Below that, only
            // extended properties and permissions are reported.
            if (obj.CurrentProject.ComparisonCompatibilityLevel >=
                CompatibilityVersionSql.Sql90 ||
                obj.CurrentProject.ComparisonCompatibilityLevel ==
                CompatibilityVersionSql.Unset)
            {
                // Both users must have the 2005 view for any user-specific flag to be set.
                Sql2005User src2005User = obj.SqlObject1 as Sql2005User;
                Sql2005User dst2005User = obj.SqlObject2 as Sql2005User;

                if (src2005User != null && dst2005User != null)
                {
                    // An empty or null default schema counts as dbo, so an unset value equals an
                    // explicit dbo.
                    string srcSchema = 
                        string.IsNullOrEmpty(src2005User.DefaultSchemaName) ? 
                        "dbo" : src2005User.DefaultSchemaName;
                    string dstSchema = 
                        string.IsNullOrEmpty(dst2005User.DefaultSchemaName) ? 
                        "dbo" : dst2005User.DefaultSchemaName;
                    // With case ignored, both names are lower-cased before comparing.
                    if (src2005User.Formater.Options.IgnoreCaseInNames)
                    {
                        // Both names are lower-cased, so "Sales" and "SALES" match. Without the
                        // option they differ.
                        diff.Set(DiffCode.DefaultSchema, 
                            srcSchema.ToLower() != dstSchema.ToLower());
                    }
                    else
                    {
                        // Case-sensitive comparison is used when the formatter does not ignore
                        // case in names.
                        diff.Set(DiffCode.DefaultSchema, srcSchema != dstSchema);
                    }

                    // The login is never compared when either side is the dbo user.
                    if (string.Compare(src2005User.Name, "dbo", 
                        StringComparison.OrdinalIgnoreCase) != 0 && 
                        string.Compare(dst2005User.Name, "dbo", 
                        StringComparison.OrdinalIgnoreCase) != 0)
                    {
                        // The login is also skipped when either side is loaded from a backup.
                        if (obj.CurrentProject.SourceDatabase.DatabaseInfo.DiffSourceType != DiffDataSourceType.Backup &&
                            obj.CurrentProject.DestinationDatabase.DatabaseInfo.DiffSourceType != DiffDataSourceType.Backup)
                        {
                            // Logins are always compared ignoring case, whatever the formatter
                            // option. For example, "AppLogin" against "applogin" is equal.
                            diff.Set(DiffCode.UserLogin,
                                string.Compare(src2005User.Login, dst2005User.Login,
                                StringComparison.OrdinalIgnoreCase) != 0);
                        }
                    }
                }
            }
            return diff;
        }

        /// <summary>
        /// Compares database and application roles. The role type decides which properties are
        /// checked.
        /// </summary>
        internal static DiffItem DetectDifferencesRole(CatalogObject obj)
        {
            if (obj == null)
            {
                return new DiffItem(false);
            }

            // Permissions and extended properties are set before the role-specific checks.
            DiffItem diff = DetectDifferencesObject(obj);
            // Unset is excluded, so it uses the 2005 branch.
            if (obj.CurrentProject.ComparisonCompatibilityLevel <
                CompatibilityVersionSql.Sql90 &&
                obj.CurrentProject.ComparisonCompatibilityLevel !=
                CompatibilityVersionSql.Unset)
            {
                SqlRole srcRole = obj.SqlObject1 as SqlRole;
                SqlRole dstRole = obj.SqlObject2 as SqlRole;

                // Legacy roles compare only their member lists.
                if (srcRole != null && dstRole != null)
                {
                    diff.Set(DiffCode.Members, 
                        !ComparisonHelper.IsRoleMembersEqual(srcRole, dstRole));
                }
            }
            else
            {
                // Application roles and database roles both arrive here as Sql2005Role.
                Sql2005Role src2005Role = obj.SqlObject1 as Sql2005Role;
                Sql2005Role dst2005Role = obj.SqlObject2 as Sql2005Role;
                if (src2005Role != null && dst2005Role != null)
                {
                    // Role type "R" compares owner and members. Any other role type compares only
                    // the default schema. The factory routes both application roles and roles
                    // here.
                    if (src2005Role.RoleType == "R")
                    {
                        // Owner differences are never reported for system roles. Only the source
                        // side's system flag is checked.
                        diff.Set(DiffCode.Owner, 
                            !(src2005Role.IsSystemObject) &&
                            src2005Role.OwningPrincipalName !=
                            dst2005Role.OwningPrincipalName);
                        // Members are compared for every "R" role, including system roles.
                        diff.Set(DiffCode.Members, 
                            !ComparisonHelper.IsRoleMembersEqual(
                            src2005Role, dst2005Role));
                    }
                    else
                    {
                        // Non-"R" roles compare the default schema with a case-sensitive string
                        // comparison.
                        diff.Set(DiffCode.DefaultSchema, 
                            src2005Role.DefaultSchemaName != dst2005Role.DefaultSchemaName);
                    }
                }
            }
            return diff;
        }

        /// <summary>
        /// Compares schemas by owning principal only, on top of the base flags.
        /// </summary>
        internal static DiffItem DetectDifferencesSchema(CatalogObject obj)
        {
            if (obj == null)
            {
                return new DiffItem(false);
            }

            // Below Sql90, for projects that are not 2005-compatible, only these base flags are
            // returned.
            DiffItem diff = DetectDifferencesObject(obj);
            // Schema owners are compared from Sql90 on, for 2005-compatible projects, or when the
            // level is Unset.
            if (obj.CurrentProject.ComparisonCompatibilityLevel >=
                CompatibilityVersionSql.Sql90 ||
                obj.CurrentProject.IsSql2005Compatible ||
                obj.CurrentProject.ComparisonCompatibilityLevel ==
                CompatibilityVersionSql.Unset)
            {
                // Both schemas must be Sql2005Schema for the owner check.
                Sql2005Schema src2005Schema = obj.SqlObject1 as Sql2005Schema;
                Sql2005Schema dst2005Schema = obj.SqlObject2 as Sql2005Schema;
                if (src2005Schema != null && dst2005Schema != null)
                {
                    // Owner is the only schema-specific property compared here.
                    diff.Set(DiffCode.Owner, 
                        !ComparisonHelper.IsOwningPrincipalsEqual(
                        src2005Schema, dst2005Schema));
                }
            }
            return diff;
        }

        /// <summary>
        /// Compares XML schema collections by definition text and owner.
        /// </summary>
        internal static DiffItem DetectDifferencesXmlSchemaCollection(CatalogObject obj)
        {
            if (obj == null)
            {
                return new DiffItem(false);
            }

            DiffItem diff = DetectDifferencesObject(obj);
            // Unlike the schema detector, Unset is not listed here, so an Unset project relies on
            // the other two conditions.
            if (obj.CurrentProject.ComparisonCompatibilityLevel >=
                CompatibilityVersionSql.Sql90 ||
                obj.CurrentProject.IsSql2005Compatible)
            {
                Sql2005XmlSchemaCollection src2005XmlSchema =
                    obj.SqlObject1 as Sql2005XmlSchemaCollection;
                Sql2005XmlSchemaCollection dst2005XmlSchema =
                    obj.SqlObject2 as Sql2005XmlSchemaCollection;
                if (src2005XmlSchema != null && dst2005XmlSchema != null)
                {
                    // Definition is compared as exact text, so any change in the stored schema
                    // text counts, including whitespace.
                    diff.Set(DiffCode.Definition, src2005XmlSchema.Definition !=
                        dst2005XmlSchema.Definition);
                    diff.Set(DiffCode.Owner, 
                        !ComparisonHelper.IsOwningPrincipalsEqual(
                        src2005XmlSchema, dst2005XmlSchema));
                }
            }
            return diff;
        }

        /// <summary>
        /// Compares full-text catalogs. Newer catalogs also report default, accent sensitivity and
        /// owner.
        /// </summary>
        internal static DiffItem DetectDifferencesFulltextCatalog(CatalogObject obj)
        {
            if (obj == null)
            {
                return new DiffItem(false);
            }

            // Extended property results in this base item are cleared again in both branches below
            // when both sides match the cast type.
            DiffItem diff = DetectDifferencesObject(obj);
            if (obj.CurrentProject.ComparisonCompatibilityLevel >=
                CompatibilityVersionSql.Sql90 ||
                obj.CurrentProject.IsSql2005Compatible)
            {
                // Both catalogs need the 2005 view. The 2008 type test below runs only after that
                // cast succeeds.
                Sql2005FulltextCatalog src2005Fulltext = obj.SqlObject1 as
                    Sql2005FulltextCatalog;
                Sql2005FulltextCatalog dst2005Fulltext = obj.SqlObject2 as
                    Sql2005FulltextCatalog;
                if (src2005Fulltext != null && dst2005Fulltext != null)
                {
                    // When either side is a 2008 full-text catalog, path and filegroup differences
                    // are cleared and not compared.
                    if (obj.SqlObject1 is Sql2008FulltextCatalog ||
                        obj.SqlObject2 is Sql2008FulltextCatalog)
                    {
                        // Clearing these flags means a 2008 catalog never reports path or
                        // filegroup changes.
                        diff.Set(DiffCode.Path, false);
                        diff.Set(DiffCode.DataSpace, false);
                    }
                    else
                    {
                        diff.Set(DiffCode.Path, 
                            src2005Fulltext.FulltextCatalogPath != dst2005Fulltext.FulltextCatalogPath);
                        diff.Set(DiffCode.DataSpace, 
                            src2005Fulltext.FileGroupName != dst2005Fulltext.FileGroupName);
                    }
                    // Default compares whether each catalog is the database default.
                    diff.Set(DiffCode.Default, 
                        src2005Fulltext.IsDefault != dst2005Fulltext.IsDefault);
                    diff.Set(DiffCode.AccentSensitivity, 
                        src2005Fulltext.IsAccentSensitivityOn != dst2005Fulltext.IsAccentSensitivityOn);
                    // Owner is compared for both 2005 and 2008 catalogs.
                    diff.Set(DiffCode.Owner, 
                        !ComparisonHelper.IsOwningPrincipalsEqual(src2005Fulltext,
                        dst2005Fulltext));
                    // Extended property differences are always cleared for full-text catalogs,
                    // overriding the result of DetectDifferencesObject.
                    diff.Set(DiffCode.ExtendedProperties, false);
                }
            }
            else
            {
                // Below Sql90, and without 2005 compatibility, the legacy catalog type is used.
                SqlFulltextCatalog srcFullText = obj.SqlObject1 as
                    SqlFulltextCatalog;
                SqlFulltextCatalog dstFullText = obj.SqlObject2 as
                    SqlFulltextCatalog;
                if (srcFullText != null && dstFullText != null)
                {
                    // The path is compared as case-sensitive text.
                    diff.Set(DiffCode.Path, srcFullText.FulltextCatalogPath !=
                        dstFullText.FulltextCatalogPath);
                    // Extended property differences are cleared here too, so pre-2005 full-text
                    // catalogs report only a path difference.
                    diff.Set(DiffCode.ExtendedProperties, false);
                }
            }
            return diff;
        }

        /// <summary>
        /// Compares synonyms by the object they refer to and by owner.
        /// </summary>
        internal static DiffItem DetectDifferencesSynonym(CatalogObject obj)
        {
            if (obj == null)
            {
                return new DiffItem(false);
            }

            // The base flags stand alone below Sql90 for projects that are not 2005-compatible.
            DiffItem diff = DetectDifferencesObject(obj);
            if (obj.CurrentProject.ComparisonCompatibilityLevel >=
                CompatibilityVersionSql.Sql90 || 
                obj.CurrentProject.IsSql2005Compatible ||
                obj.CurrentProject.ComparisonCompatibilityLevel ==
                CompatibilityVersionSql.Unset)
            {
                // Synonyms are compared only when both sides have the 2005 view.
                Sql2005Synonym src2005Syn = obj.SqlObject1 as Sql2005Synonym;
                Sql2005Synonym dst2005Syn = obj.SqlObject2 as Sql2005Synonym;
                if (src2005Syn != null && dst2005Syn != null)
                {
                    // The base object name is compared with the catalog object, so name rules from
                    // the project can apply.
                    diff.Set(DiffCode.BaseObject, 
                        !ComparisonHelper.IsSynonymBaseObjectNameEqual(
                        src2005Syn, dst2005Syn, obj));
                    diff.Set(DiffCode.Owner, 
                        !ComparisonHelper.IsOwningPrincipalsEqual(src2005Syn, dst2005Syn));
                }
            }
            return diff;
        }

        /// <summary>
        /// Compares external data sources on their connection settings.
        /// </summary>
        internal static DiffItem DetectDifferencesExternalDataSource(CatalogObject obj)
        {
            if (obj == null)
            {
                return new DiffItem(false);
            }

            // The base item is returned unchanged when the level test below fails.
            DiffItem diff = DetectDifferencesObject(obj);
            // Because of "<=", any level at or below Unset also takes this branch, not only Unset
            // itself.
            if (obj.CurrentProject.ComparisonCompatibilityLevel >=
                CompatibilityVersionSql.Sql130 ||
                obj.CurrentProject.IsSql2016Compatible ||
                obj.CurrentProject.ComparisonCompatibilityLevel <=
                CompatibilityVersionSql.Unset)
            {
                // Both sides must be Sql2016ExternalDataSource. Otherwise only the base flags
                // remain.
                var src2016ExtDS = obj.SqlObject1 as Sql2016ExternalDataSource;
                var dst2016ExtDS = obj.SqlObject2 as Sql2016ExternalDataSource;
                if (src2016ExtDS != null && dst2016ExtDS != null)
                {
                    // Each setting is compared as exact text. For example, the same location
                    // written with another case sets Location.
                    diff.Set(DiffCode.CredentialName,
                        src2016ExtDS.CredentialName != dst2016ExtDS.CredentialName);
                    diff.Set(DiffCode.DatabaseName,
                        src2016ExtDS.DatabaseName != dst2016ExtDS.DatabaseName);
                    diff.Set(DiffCode.Location,
                        src2016ExtDS.Location != dst2016ExtDS.Location);
                    diff.Set(DiffCode.ResourceManagerLocation,
                        src2016ExtDS.ResourceManagerLocation != dst2016ExtDS.ResourceManagerLocation);
                    diff.Set(DiffCode.ShardMapName,
                        src2016ExtDS.ShardMapName != dst2016ExtDS.ShardMapName);
                }
            }

            return diff;
        }

        /// <summary>
        /// Compares external file formats setting by setting, each with its own flag.
        /// </summary>
        internal static DiffItem DetectDifferencesExternalFileFormat(CatalogObject obj)
        {
            if (obj == null)
            {
                return new DiffItem(false);
            }

            // The level test matches the other 2016 detectors.
            DiffItem diff = DetectDifferencesObject(obj);
            if (obj.CurrentProject.ComparisonCompatibilityLevel >=
                CompatibilityVersionSql.Sql130 ||
                obj.CurrentProject.IsSql2016Compatible ||
                obj.CurrentProject.ComparisonCompatibilityLevel <=
                CompatibilityVersionSql.Unset)
            {
                // The 2016 view is required on both sides.
                var src2016File = obj.SqlObject1 as Sql2016ExternalFileFormat;
                var dst2016File = obj.SqlObject2 as Sql2016ExternalFileFormat;

                if (src2016File != null && dst2016File != null)
                {
                    // Compression, date format, encoding and the other settings are each compared
                    // with != on their values.
                    diff.Set(DiffCode.DataCompression,
                        src2016File.DataCompression != dst2016File.DataCompression);
                    diff.Set(DiffCode.DateFormat,
                        src2016File.DateFormat != dst2016File.DateFormat);
                    diff.Set(DiffCode.Encoding,
                        src2016File.Encoding != dst2016File.Encoding);
                    diff.Set(DiffCode.FieldTerminator,
                        src2016File.FieldTerminator != dst2016File.FieldTerminator);
                    diff.Set(DiffCode.FormatType,
                        src2016File.FormatType != dst2016File.FormatType);
                    diff.Set(DiffCode.RowTerminator,
                        src2016File.RowTerminator != dst2016File.RowTerminator);
                    diff.Set(DiffCode.SerdeMethod,
                        src2016File.SerdeMethod != dst2016File.SerdeMethod);
                    diff.Set(DiffCode.StringDelimiter,
                        src2016File.StringDelimiter != dst2016File.StringDelimiter);
                    diff.Set(DiffCode.UseTypeDefault,
                        src2016File.UseTypeDefault != dst2016File.UseTypeDefault);
                }
            }

            return diff;
        }

        /// <summary>
        /// Compares security policies by predicates, replication flag, state and schema binding.
        /// </summary>
        internal static DiffItem DetectDifferencesSecurityPolicy(CatalogObject obj)
        {
            if (obj == null)
            {
                return new DiffItem(false);
            }

            // Extended properties and permissions are taken from the base check.
            DiffItem diff = DetectDifferencesObject(obj);
            if (obj.CurrentProject.ComparisonCompatibilityLevel >=
                CompatibilityVersionSql.Sql130 ||
                obj.CurrentProject.IsSql2016Compatible ||
                obj.CurrentProject.ComparisonCompatibilityLevel <=
                CompatibilityVersionSql.Unset)
            {
                // Only pairs of Sql2016SecurityPolicy objects get policy flags.
                var src2016Sec = obj.SqlObject1 as Sql2016SecurityPolicy;
                var dst2016Sec = obj.SqlObject2 as Sql2016SecurityPolicy;

                if (src2016Sec != null && dst2016Sec != null)
                {
                    // Predicates are compared through a helper that receives the catalog object,
                    // unlike the plain value checks that follow.
                    diff.Set(DiffCode.SecurityPolicyPredicate,
                        !ComparisonHelper.IsSecurityPolicyPredicatesEqual(obj, src2016Sec, dst2016Sec));
                    diff.Set(DiffCode.SecurityPolicyNotForReplication,
                        src2016Sec.NotForReplication != dst2016Sec.NotForReplication);
                    // SecurityPolicyState compares whether each policy is enabled. For example, ON
                    // against OFF sets it.
                    diff.Set(DiffCode.SecurityPolicyState,
                        src2016Sec.IsEnabled != dst2016Sec.IsEnabled);
                    diff.Set(DiffCode.SecurityPolicySchemabinding,
                        src2016Sec.IsSchemabindingEnabled != dst2016Sec.IsSchemabindingEnabled);
                }
            }

            return diff;
        }

        /// <summary>
        /// Compares database-scoped credentials by identity only.
        /// </summary>
        internal static DiffItem DetectDifferencesDatabaseScopedCredential(CatalogObject obj)
        {
            if (obj == null)
            {
                return new DiffItem(false);
            }

            // The base flags are kept when the level test fails.
            DiffItem diff = DetectDifferencesObject(obj);
            if (obj.CurrentProject.ComparisonCompatibilityLevel >=
                CompatibilityVersionSql.Sql130 ||
                obj.CurrentProject.IsSql2016Compatible ||
                obj.CurrentProject.ComparisonCompatibilityLevel <=
                CompatibilityVersionSql.Unset)
            {
                // Both credentials must have the 2016 view.
                var src2016Cre = obj.SqlObject1 as Sql2016DatabaseScopedCredential;
                var dst2016Cre = obj.SqlObject2 as Sql2016DatabaseScopedCredential;

                if (src2016Cre != null && dst2016Cre != null)
                {
                    // Identity is compared as case-sensitive text.
                    diff.Set(DiffCode.CredentialIdentity,
                        src2016Cre.CredentialIdentity != dst2016Cre.CredentialIdentity);
                }
            }

            return diff;
        }

        /// <summary>
        /// Compares external resource pools by CPU, memory, process limits and affinity.
        /// </summary>
        internal static DiffItem DetectDifferencesExternalResourcePool(CatalogObject obj)
        {
            if (obj == null)
            {
                return new DiffItem(false);
            }

            // The level test is the same as in the other 2016 detectors.
            DiffItem diff = DetectDifferencesObject(obj);
            if (obj.CurrentProject.ComparisonCompatibilityLevel >=
                CompatibilityVersionSql.Sql130 ||
                obj.CurrentProject.IsSql2016Compatible ||
                obj.CurrentProject.ComparisonCompatibilityLevel <=
                CompatibilityVersionSql.Unset)
            {
                // Only two Sql2016ExternalResourcePool objects are compared.
                var src2016Res = obj.SqlObject1 as Sql2016ExternalResourcePool;
                var dst2016Res = obj.SqlObject2 as Sql2016ExternalResourcePool;

                if (src2016Res != null && dst2016Res != null)
                {
                    // Numeric limits are compared directly. For example, a maximum CPU percent of
                    // 50 against 60 sets MaxCpuPercent.
                    diff.Set(DiffCode.MaxCpuPercent,
                        src2016Res.MaxCpuPercent != dst2016Res.MaxCpuPercent);
                    // When either affinity is null, the references are compared, so the result is
                    // different only when exactly one side is null.
                    if (src2016Res.Affinity == null ||
                        dst2016Res.Affinity == null)
                    {
                        // For example, null against null gives false, and null against a set
                        // affinity gives true.
                        diff.Set(DiffCode.Affinity,
                            (object)src2016Res.Affinity != (object)dst2016Res.Affinity);
                    }
                    else
                    {
                        // With both affinities present, a difference in either the CPU mask or the
                        // processor group sets the flag.
                        diff.Set(DiffCode.Affinity,
                            src2016Res.Affinity.CpuMask != dst2016Res.Affinity.CpuMask ||
                            src2016Res.Affinity.ProcessorGroup != dst2016Res.Affinity.ProcessorGroup);
                    }
                    // Memory and process limits each get their own flag.
                    diff.Set(DiffCode.MaxMemoryPercent,
                        src2016Res.MaxMemoryPercent != dst2016Res.MaxMemoryPercent);
                    diff.Set(DiffCode.MaxProcesses,
                        src2016Res.MaxProcesses != dst2016Res.MaxProcesses);
                }
            }

            return diff;
        }

        /// <summary>
        /// Compares DDL triggers. Order and event types are compared only when the bodies differ.
        /// </summary>
        internal static DiffItem DetectDifferencesDDLTrigger(CatalogObject obj)
        {
            if (obj == null)
            {
                return new DiffItem(false);
            }

            // The DDL-specific flags below are added to this base item.
            DiffItem diff = DetectDifferencesObject(obj);
            if (obj.CurrentProject.ComparisonCompatibilityLevel >=
                CompatibilityVersionSql.Sql90 ||
                obj.CurrentProject.IsSql2005Compatible ||
                obj.CurrentProject.ComparisonCompatibilityLevel ==
                CompatibilityVersionSql.Unset)
            {
                // T-SQL DDL triggers and CLR DDL triggers are cast separately, so both blocks may
                // apply.
                Sql2005DDLTrigger src2005DDLTrigger = obj.SqlObject1 as Sql2005DDLTrigger;
                Sql2005DDLTrigger dst2005DDLTrigger = obj.SqlObject2 as Sql2005DDLTrigger;

                if (src2005DDLTrigger != null && dst2005DDLTrigger != null)
                {
                    // The body result is kept in a local because it is used both for the flag and
                    // to gate the checks below.
                    var isSameBody = ComparisonHelper.IsBodiesEqual(obj,
                        src2005DDLTrigger, dst2005DDLTrigger,
                        obj.CurrentProject.Options);
                    diff.Set(DiffCode.Body, !isSameBody);
                    diff.Set(DiffCode.ANSI,
                        !ComparisonHelper.IsAnsiEqual(src2005DDLTrigger,
                        dst2005DDLTrigger));
                    // Disabled compares the enabled state of the two triggers.
                    diff.Set(DiffCode.Disabled,
                        src2005DDLTrigger.IsDisabled != dst2005DDLTrigger.IsDisabled);
                    diff.Set(DiffCode.Owner,
                        !ComparisonHelper.IsOwningPrincipalsEqual(src2005DDLTrigger,
                        dst2005DDLTrigger));

                    // Trigger order and event types are compared only when the bodies differ. When
                    // the bodies are equal, these flags keep whatever value they already had.
                    if (!isSameBody)
                    {
                        // DDL trigger order is compared with the compatibility level passed in,
                        // unlike DML trigger order.
                        diff.Set(DiffCode.Order,
                            !ComparisonHelper.IsDDLTriggerOrderEqual(src2005DDLTrigger,
                            dst2005DDLTrigger, obj, obj.CurrentProject.ComparisonCompatibilityLevel));
                        // Event types use a collection helper that also takes the compatibility
                        // level.
                        diff.Set(DiffCode.EventTypes,
                            !ComparisonHelper.IsEventTypesCollectionsEqual(
                            src2005DDLTrigger.EventTypes, dst2005DDLTrigger.EventTypes, obj,
                            obj.CurrentProject.ComparisonCompatibilityLevel,
                            ComparisonHelper.Is2005EventTypesEqual));
                    }
                }

                // The CLR cast succeeds only for CLR DDL triggers. A T-SQL pair skips this block.
                Sql2005CLRDDLTrigger src2005DDLClrTrigger =
                    obj.SqlObject1 as Sql2005CLRDDLTrigger;
                Sql2005CLRDDLTrigger dst2005DDLClrTrigger =
                    obj.SqlObject2 as Sql2005CLRDDLTrigger;

                if (src2005DDLClrTrigger != null && dst2005DDLClrTrigger != null)
                {
                    // Assembly, class and method are compared as exact strings.
                    diff.Set(DiffCode.Assembly,
                        src2005DDLClrTrigger.AssemblyName !=
                        dst2005DDLClrTrigger.AssemblyName);
                    diff.Set(DiffCode.AssemblyClass,
                        src2005DDLClrTrigger.AssemblyClass !=
                        dst2005DDLClrTrigger.AssemblyClass);
                    diff.Set(DiffCode.AssemblyMethod,
                        src2005DDLClrTrigger.AssemblyMethod !=
                        dst2005DDLClrTrigger.AssemblyMethod);
                    // Owner is recomputed with the variables from the 2005 DDL trigger cast.
                    diff.Set(DiffCode.Owner,
                        !ComparisonHelper.IsOwningPrincipalsEqual(src2005DDLTrigger,
                        dst2005DDLTrigger));
                    // For CLR DDL triggers, order is compared whatever the body result is.
                    diff.Set(DiffCode.Order,
                        !ComparisonHelper.IsDDLTriggerOrderEqual(src2005DDLTrigger,
                        dst2005DDLTrigger, obj, obj.CurrentProject.ComparisonCompatibilityLevel));
                }
            }
            return diff;
        }

        /// <summary>
        /// Compares partition functions by parameter type, boundary values and range side.
        /// </summary>
        internal static DiffItem DetectDifferencesPartitionFunction(CatalogObject obj)
        {
            if (obj == null)
            {
                return new DiffItem(false);
            }

            // The base flags are all that is returned below Sql90 for projects that are not
            // 2005-compatible.
            DiffItem diff = DetectDifferencesObject(obj);
            if (obj.CurrentProject.ComparisonCompatibilityLevel >=
                CompatibilityVersionSql.Sql90 ||
                obj.CurrentProject.IsSql2005Compatible)
            {
                // Both sides need the 2005 partition function view.
                Sql2005PartitionFunction src2005Fct =
                    obj.SqlObject1 as Sql2005PartitionFunction;
                Sql2005PartitionFunction dst2005Fct =
                    obj.SqlObject2 as Sql2005PartitionFunction;
                if (src2005Fct != null && dst2005Fct != null)
                {
                    // The parameter type is compared as statement text. For example, "int" against
                    // "bigint" sets ParameterType.
                    diff.Set(DiffCode.ParameterType, src2005Fct.TypeStatement !=
                        dst2005Fct.TypeStatement);
                    // Boundary values are compared by their column-list text, so the same values
                    // written differently count as a difference.
                    diff.Set(DiffCode.BoundaryValues,
                        src2005Fct.BoundaryValues.ColList !=
                        dst2005Fct.BoundaryValues.ColList);
                    // Range compares which side of each boundary the values belong to, for example
                    // RANGE LEFT against RANGE RIGHT.
                    diff.Set(DiffCode.Range, src2005Fct.BoundaryValueOnRight !=
                        dst2005Fct.BoundaryValueOnRight);
                }
            }
            return diff;
        }

        /// <summary>
        /// Compares partition schemes by their partition function and filegroup list.
        /// </summary>
        internal static DiffItem DetectDifferencesPartitionScheme(CatalogObject obj)
        {
            if (obj == null)
            {
                return new DiffItem(false);
            }

            // The base flags come first, as in the other detectors.
            DiffItem diff = DetectDifferencesObject(obj);
            if (obj.CurrentProject.ComparisonCompatibilityLevel >=
                CompatibilityVersionSql.Sql90 ||
                obj.CurrentProject.IsSql2005Compatible)
            {
                // Both schemes must have the 2005 view.
                Sql2005PartitionScheme src2005Fct =
                    obj.SqlObject1 as Sql2005PartitionScheme;
				Sql2005PartitionScheme dst2005Fct =
										obj.SqlObject2 as Sql2005PartitionScheme;
                if (src2005Fct != null && dst2005Fct != null)
                {
                    // A partition function on only one side is a difference. When both are null,
                    // nothing is set. Otherwise the names are compared with the formatter's case
                    // option.
                    if (src2005Fct.PartitionFunction == null &&
                        dst2005Fct.PartitionFunction != null ||
                        src2005Fct.PartitionFunction != null &&
                        dst2005Fct.PartitionFunction == null)
                    {
                        // A function that is present on only one side is flagged without any names
                        // being compared.
                        diff.Set(DiffCode.PartitionFunction, true);
                    }
                    else if (src2005Fct.PartitionFunction != null &&
                        dst2005Fct.PartitionFunction != null)
                    {
                        // Names are compared under the source formatter's case rule. For example,
                        // pfA against PFA is equal only when case is ignored.
                        diff.Set(DiffCode.PartitionFunction,
                            !src2005Fct.Formater.CaseOptedEqualNames(
                            src2005Fct.PartitionFunction.Name,
                            dst2005Fct.PartitionFunction.Name));
                    }
                    // Filegroups are compared with a dedicated helper that receives the catalog
                    // object.
                    diff.Set(DiffCode.FileGroups,
                        !ComparisonHelper.IsPartitionSchemeFileGroupsEqual(
                        src2005Fct, dst2005Fct, obj));
                }
            }
            return diff;
        }

        /// <summary>
        /// Compares Service Broker services by queue, contracts and owner.
        /// </summary>
        internal static DiffItem DetectDifferencesService(CatalogObject obj)
        {
            if (obj == null)
            {
                return new DiffItem(false);
            }

            // Below Sql90, for projects that are not 2005-compatible, only the base flags are
            // returned.
            DiffItem diff = DetectDifferencesObject(obj);
            if (obj.CurrentProject.ComparisonCompatibilityLevel >=
                CompatibilityVersionSql.Sql90 ||
                obj.CurrentProject.IsSql2005Compatible)
            {
                // Both services need the 2005 view for any service flag to be set.
                Sql2005Service src2005Ser = obj.SqlObject1 as Sql2005Service;
                Sql2005Service dst2005Ser = obj.SqlObject2 as Sql2005Service;
                if (src2005Ser != null && dst2005Ser != null)
                {
                    // Both queues null counts as equal, one null as different, and two queues are
                    // compared by name with the formatter's case option.
                    if (src2005Ser.Queue != null && dst2005Ser.Queue != null)
                    {
                        // For example, with case ignored, queue QA against qa clears Queue.
                        diff.Set(DiffCode.Queue,
                            !src2005Ser.Formater.CaseOptedEqualNames(
                            src2005Ser.Queue.Name, dst2005Ser.Queue.Name));
                    }
                    else
                    {
                        if (src2005Ser.Queue == null && dst2005Ser.Queue == null)
                        {
                            diff.Set(DiffCode.Queue, false);
                        }
                        else
                        {
                            diff.Set(DiffCode.Queue, true);
                        }
                    }
                    // Contracts go through the column-collection helper, with
                    // Is2005ContractInServicesEqual as the item comparer.
                    diff.Set(DiffCode.Contracts,
                        !ComparisonHelper.IsColumnsCollectionsEqual(
                        src2005Ser.Contracts, dst2005Ser.Contracts, obj,
                        ComparisonHelper.Is2005ContractInServicesEqual));
                    // Owner is compared with the shared owning-principal helper.
                    diff.Set(DiffCode.Owner,
                        !ComparisonHelper.IsOwningPrincipalsEqual(
                        src2005Ser, dst2005Ser));
                }
            }
            return diff;
        }

        /// <summary>
        /// Compares Service Broker routes by remote service, broker instance, lifetime, addresses
        /// and owner.
        /// </summary>
        internal static DiffItem DetectDifferencesRoute(CatalogObject obj)
        {
            if (obj == null)
            {
                return new DiffItem(false);
            }

            // The base flags are returned alone when the level test fails.
            DiffItem diff = DetectDifferencesObject(obj);
            if (obj.CurrentProject.ComparisonCompatibilityLevel >=
                CompatibilityVersionSql.Sql90 ||
                obj.CurrentProject.IsSql2005Compatible)
            {
                // Only pairs of 2005 routes are compared.
                Sql2005Route src2005Route = obj.SqlObject1 as Sql2005Route;
                Sql2005Route dst2005Route = obj.SqlObject2 as Sql2005Route;
                if (src2005Route != null && dst2005Route != null)
                {
                    // Remote service and broker instance are compared as exact strings.
                    diff.Set(DiffCode.RemoteService,
                        src2005Route.RemoteServiceName != dst2005Route.RemoteServiceName);
                    diff.Set(DiffCode.BrokerInstance,
                        src2005Route.BrokerInstance != dst2005Route.BrokerInstance);
                    // Lifetime uses a helper instead of != on the values.
                    diff.Set(DiffCode.Lifetime,
                        !ComparisonHelper.IsRouteLifetimeEqual(
                        src2005Route.Lifetime, dst2005Route.Lifetime));
                    // Address and mirror address each get their own flag.
                    diff.Set(DiffCode.Address,
                        src2005Route.Address != dst2005Route.Address);
                    diff.Set(DiffCode.MirrorAddress,
                        src2005Route.MirrorAddress != dst2005Route.MirrorAddress);
                    diff.Set(DiffCode.Owner,
                        !ComparisonHelper.IsOwningPrincipalsEqual(
                        src2005Route, dst2005Route));
                }
            }
            return diff;
        }

        /// <summary>
        /// Compares Service Broker queues by status, retention, activation, filegroup, owner and,
        /// from Sql110 on, poison-message handling.
        /// </summary>
        internal static DiffItem DetectDifferencesQueue(CatalogObject obj)
        {
            if (obj == null)
            {
                return new DiffItem(false);
            }

            // The queue-specific flags below are added to this base item.
            DiffItem diff = DetectDifferencesObject(obj);
            if (obj.CurrentProject.ComparisonCompatibilityLevel >=
                CompatibilityVersionSql.Sql90 ||
                obj.CurrentProject.IsSql2005Compatible)
            {
                // Both queues must have the 2005 view for the first block.
                Sql2005Queue src2005Queue = obj.SqlObject1 as Sql2005Queue;
                Sql2005Queue dst2005Queue = obj.SqlObject2 as Sql2005Queue;
                if (src2005Queue != null && dst2005Queue != null)
                {
                    // Status compares whether enqueue is enabled. Retention compares the retention
                    // setting.
                    diff.Set(DiffCode.Status,
                        src2005Queue.IsEnqueueEnabled != dst2005Queue.IsEnqueueEnabled);
                    diff.Set(DiffCode.Retention,
                        src2005Queue.IsRetentionEnabled != dst2005Queue.IsRetentionEnabled);
                    // Activation settings are compared only when either queue has a non-empty
                    // activation procedure. This relies on ActivationProcedure never being null.
                    if (src2005Queue.ActivationProcedure.Length > 0 ||
                        dst2005Queue.ActivationProcedure.Length > 0)
                    {
                        // Any difference in enabled state, procedure name, max readers or
                        // execute-as principal sets the single group flag. For example, the same
                        // procedure with max readers 1 against 5 sets it.
                        diff.Set(DiffCode.ActivationSettingsGroup,
                            src2005Queue.IsActivationEnabled != dst2005Queue.IsActivationEnabled ||
                            src2005Queue.ActivationProcedure != dst2005Queue.ActivationProcedure ||
                            src2005Queue.MaxReaders != dst2005Queue.MaxReaders ||
                            src2005Queue.ExecuteAsPrincipal == null &&
                            dst2005Queue.ExecuteAsPrincipal != null ||
                            src2005Queue.ExecuteAsPrincipal != null &&
                            dst2005Queue.ExecuteAsPrincipal == null ||
                            src2005Queue.ExecuteAsPrincipal != null &&
                            dst2005Queue.ExecuteAsPrincipal != null &&
                            !src2005Queue.Formater.CaseOptedEqualNames(
                            src2005Queue.ExecuteAsPrincipal.Name,
                            dst2005Queue.ExecuteAsPrincipal.Name));
                    }
                    // DataSpace compares the queue's data space name as exact text.
                    diff.Set(DiffCode.DataSpace,
                        src2005Queue.DataSpaceName != dst2005Queue.DataSpaceName);
                    diff.Set(DiffCode.Owner,
                        !ComparisonHelper.IsOwningPrincipalsEqual(
                        src2005Queue, dst2005Queue));
                }

                // The 2012 cast is independent of the 2005 block, so poison-message handling is
                // checked even if that block was skipped.
                Sql2012Queue srcQueue = obj.SqlObject1 as Sql2012Queue;
                Sql2012Queue dstQueue = obj.SqlObject2 as Sql2012Queue;
                // Poison-message handling is compared only from Sql110 on.
                if (srcQueue != null && dstQueue != null
                    && obj.CurrentProject.ComparisonCompatibilityLevel >=
                    CompatibilityVersionSql.Sql110)
                {
                    diff.Set(DiffCode.PoisonMessageHandling,
                        srcQueue.IsPoisonMessageHandlingEnabled != dstQueue.IsPoisonMessageHandlingEnabled);
                }
            }
            return diff;
        }

        /// <summary>
        /// Compares Service Broker message types by validation, XML schema collection and owner.
        /// </summary>
        internal static DiffItem DetectDifferencesMessageType(CatalogObject obj)
        {
            if (obj == null)
            {
                return new DiffItem(false);
            }

            // The base flags are returned alone below Sql90 for projects that are not
            // 2005-compatible.
            DiffItem diff = DetectDifferencesObject(obj);
            if (obj.CurrentProject.ComparisonCompatibilityLevel >=
                CompatibilityVersionSql.Sql90 ||
                obj.CurrentProject.IsSql2005Compatible)
            {
                // Both message types need the 2005 view.
                Sql2005MessageType src2005MsgType =
                    obj.SqlObject1 as Sql2005MessageType;
                Sql2005MessageType dst2005MsgType =
                    obj.SqlObject2 as Sql2005MessageType;
                if (src2005MsgType != null && dst2005MsgType != null)
                {
                    // Validation is compared as its text form, so the same setting written
                    // differently counts as a difference.
                    diff.Set(DiffCode.Validation,
                        src2005MsgType.ValidationText != dst2005MsgType.ValidationText);
                    // An XML schema collection on only one side is a difference. Both null is
                    // equal. Two collections are compared by name with the formatter's case
                    // option.
                    diff.Set(DiffCode.XmlSchemaCollection,
                        (src2005MsgType.XmlSchemaCollection == null ||
                        dst2005MsgType.XmlSchemaCollection == null) &&
                        src2005MsgType.XmlSchemaCollection !=
                            dst2005MsgType.XmlSchemaCollection ||
                        src2005MsgType.XmlSchemaCollection != null &&
                        dst2005MsgType.XmlSchemaCollection != null &&
                        !src2005MsgType.Formater.CaseOptedEqualNames(
                        src2005MsgType.XmlSchemaCollection.Name,
                        dst2005MsgType.XmlSchemaCollection.Name));
                    // Owner is compared after the schema collection check.
                    diff.Set(DiffCode.Owner,
                        !ComparisonHelper.IsOwningPrincipalsEqual(
                        src2005MsgType, dst2005MsgType));
                }
            }
            return diff;
        }

        /// <summary>
        /// Compares Service Broker contracts by message types and owner.
        /// </summary>
        internal static DiffItem DetectDifferencesContract(CatalogObject obj)
        {
            if (obj == null)
            {
                return new DiffItem(false);
            }

            // The base flags come first.
            DiffItem diff = DetectDifferencesObject(obj);
            if (obj.CurrentProject.ComparisonCompatibilityLevel >=
                CompatibilityVersionSql.Sql90 ||
                obj.CurrentProject.IsSql2005Compatible)
            {
                // Only two 2005 contracts are compared.
                Sql2005Contract src2005Con = obj.SqlObject1 as Sql2005Contract;
                Sql2005Contract dst2005Con = obj.SqlObject2 as Sql2005Contract;
                if (src2005Con != null && dst2005Con != null)
                {
                    // Message types are compared by their column-list text.
                    diff.Set(DiffCode.MessageTypes,
                        src2005Con.MessageTypes.ColList !=
                        dst2005Con.MessageTypes.ColList);
                    // Owner uses the same helper as the other Service Broker detectors.
                    diff.Set(DiffCode.Owner,
                        !ComparisonHelper.IsOwningPrincipalsEqual(
                        src2005Con, dst2005Con));
                }
            }
            return diff;
        }

        /// <summary>
        /// Compares CLR assemblies by CLR name, files or manifest, permission set and owner.
        /// </summary>
        internal static DiffItem DetectDifferencesAssembly(CatalogObject obj)
        {
            if (obj == null)
            {
                return new DiffItem(false);
            }

            // The assembly-specific flags are added to this base item.
            DiffItem diff = DetectDifferencesObject(obj);
            if (obj.CurrentProject.ComparisonCompatibilityLevel >=
                CompatibilityVersionSql.Sql90 ||
                obj.CurrentProject.IsSql2005Compatible)
            {
                // Both assemblies must have the 2005 view.
                Sql2005Assembly src2005Asm = obj.SqlObject1 as Sql2005Assembly;
                Sql2005Assembly dst2005Asm = obj.SqlObject2 as Sql2005Assembly;
                if (src2005Asm != null && dst2005Asm != null)
                {
                    // The CLR name is compared only when both sides have one. An empty name on
                    // either side leaves the flag as it was.
                    if (!string.IsNullOrEmpty(src2005Asm.ClrName) &&
                        !string.IsNullOrEmpty(dst2005Asm.ClrName))
                    {
                        // For example, two CLR names that differ only in version text set CLRName,
                        // because != is an exact comparison.
                        diff.Set(DiffCode.CLRName,
                            src2005Asm.ClrName != dst2005Asm.ClrName);
                    }
                    // When either assembly lists files, the files are compared and the manifest
                    // file is not. When neither lists files, the manifest file name is compared
                    // instead.
                    if (src2005Asm.Files.Count > 0 || dst2005Asm.Files.Count > 0)
                    {
                        // Files are compared when either side lists any, so one side with no files
                        // against one with files goes through the helper.
                        diff.Set(DiffCode.Files,
                            !ComparisonHelper.Is2005AssemblyFilesEqual(
                            src2005Asm, dst2005Asm, obj));
                    }
                    else
                    {
                        // For example, two assemblies with no listed files and manifest names
                        // a.dll against b.dll set ManifestFile.
                        diff.Set(DiffCode.ManifestFile,
                            src2005Asm.ManifestFileName != dst2005Asm.ManifestFileName);
                    }
                    // The permission set is compared directly, for example SAFE against
                    // EXTERNAL_ACCESS.
                    diff.Set(DiffCode.PermissionSet,
                        src2005Asm.PermissionSet != dst2005Asm.PermissionSet);
                    diff.Set(DiffCode.Owner,
                        !ComparisonHelper.IsOwningPrincipalsEqual(
                        src2005Asm, dst2005Asm));
                }
            }
            return diff;
        }

        /// <summary>
        /// Compares event notifications by parent, service, broker instance, queue, event types and
        /// fan-in.
        /// </summary>
        internal static DiffItem DetectDifferencesEventNotification(CatalogObject obj)
        {
            if (obj == null)
            {
                return new DiffItem(false);
            }

            // The base flags are returned alone when the level test fails.
            DiffItem diff = DetectDifferencesObject(obj);
            if (obj.CurrentProject.ComparisonCompatibilityLevel >=
                CompatibilityVersionSql.Sql90 ||
                obj.CurrentProject.IsSql2005Compatible)
            {
                // Both notifications need the 2005 view.
                Sql2005EventNotification src2005EventNotification =
                    obj.SqlObject1 as Sql2005EventNotification;
                Sql2005EventNotification dst2005EventNotification =
                    obj.SqlObject2 as Sql2005EventNotification;
                if (src2005EventNotification != null &&
                    dst2005EventNotification != null)
                {
                    // Parent compares the parent class, such as database or server scope, as
                    // reported by ParentClass.
                    diff.Set(DiffCode.Parent,
                        src2005EventNotification.ParentClass !=
                        dst2005EventNotification.ParentClass);
                    // The target service and broker instance are compared as exact strings.
                    diff.Set(DiffCode.Service,
                        src2005EventNotification.ServiceName !=
                        dst2005EventNotification.ServiceName);
                    diff.Set(DiffCode.BrokerInstance,
                        src2005EventNotification.BrokerInstance !=
                        dst2005EventNotification.BrokerInstance);
                    // A queue difference is reported only when both notifications have a parent
                    // and the parent names differ. A null parent on either side gives no
                    // difference.
                    diff.Set(DiffCode.Queue,
                        src2005EventNotification.Parent != null &&
                        dst2005EventNotification.Parent != null &&
                        src2005EventNotification.Parent.Name !=
                        dst2005EventNotification.Parent.Name);
                    // Event types use the same collection helper and comparer as DML CLR triggers.
                    diff.Set(DiffCode.EventTypes,
                        !ComparisonHelper.IsColumnsCollectionsEqual(
                        src2005EventNotification.EventTypes,
                        dst2005EventNotification.EventTypes, obj,
                        ComparisonHelper.Is2005EventTypesEqual));
                    // FanIn compares the fan-in setting of the two notifications.
                    diff.Set(DiffCode.FanIn, 
                        src2005EventNotification.IsFanIn != 
                        dst2005EventNotification.IsFanIn);
                }
            }
            return diff;
        }

        /// <summary>
        /// Compares remote service bindings by remote service, remote principal, anonymous setting
        /// and owner.
        /// </summary>
        internal static DiffItem DetectDifferencesRemoteServiceBinding(CatalogObject obj)
        {
            if (obj == null)
            {
                return new DiffItem(false);
            }

            // The base flags come first.
            DiffItem diff = DetectDifferencesObject(obj);
            if (obj.CurrentProject.ComparisonCompatibilityLevel >=
                CompatibilityVersionSql.Sql90 ||
                obj.CurrentProject.IsSql2005Compatible)
            {
                // Both bindings need the 2005 view.
                Sql2005RemoteServiceBinding src2005Remote =
                    obj.SqlObject1 as Sql2005RemoteServiceBinding;
                Sql2005RemoteServiceBinding dst2005Remote =
                    obj.SqlObject2 as Sql2005RemoteServiceBinding;
                if (src2005Remote != null && dst2005Remote != null)
                {
                    // The remote service name is compared as exact text.
                    diff.Set(DiffCode.RemoteService,
                        src2005Remote.RemoteServiceName !=
                        dst2005Remote.RemoteServiceName);
                    // Both remote principals null is equal, exactly one null is different, and two
                    // principals are compared by qualified name.
                    if (src2005Remote.RemotePrincipal == null &&
                        dst2005Remote.RemotePrincipal == null)
                    {
                        diff.Set(DiffCode.RemotePrincipal, false);
                    }
                    else if (src2005Remote.RemotePrincipal != null &&
                        dst2005Remote.RemotePrincipal != null)
                    {
                        // Two principals are compared by qualified name. For example, dbo.UserA
                        // against dbo.UserB sets RemotePrincipal.
                        diff.Set(DiffCode.RemotePrincipal,
                            src2005Remote.RemotePrincipal.QualifiedName !=
                            dst2005Remote.RemotePrincipal.QualifiedName);
                    }
                    else
                    {
                        diff.Set(DiffCode.RemotePrincipal, true);
                    }
                    // Anonymous compares whether anonymous access is on for each binding.
                    diff.Set(DiffCode.Anonymous,
                        src2005Remote.IsAnonymousOn !=
                        dst2005Remote.IsAnonymousOn);
                    diff.Set(DiffCode.Owner,
                        !ComparisonHelper.IsOwningPrincipalsEqual(
                        src2005Remote, dst2005Remote));
                }
            }
            return diff;
        }

        /// <summary>
        /// Compares search property lists by their properties and owner.
        /// </summary>
        internal static DiffItem DetectDifferencesSearchPropertyList(CatalogObject obj)
        {
            if (obj == null)
            {
                return new DiffItem(false);
            }

            // The base flags are all that is returned below Sql110.
            DiffItem diff = DetectDifferencesObject(obj);
            // Search property lists are compared only from Sql110 on. There is no Unset or
            // compatibility fallback here.
            if (obj.CurrentProject.ComparisonCompatibilityLevel >=
                CompatibilityVersionSql.Sql110)
            {
                // Both lists must have the 2012 view.
                Sql2012SearchPropertyList src2012Search =
                    obj.SqlObject1 as Sql2012SearchPropertyList;
                Sql2012SearchPropertyList dst2012Search =
                    obj.SqlObject2 as Sql2012SearchPropertyList;
                if (src2012Search != null && dst2012Search != null)
                {
                    // The property collections are compared by a helper that is given only the two
                    // collections.
                    diff.Set(DiffCode.SearchPropertyList,
                        !ComparisonHelper.IsSearchPropertyListEqual(
                        src2012Search.SearchProperties,
                        dst2012Search.SearchProperties));
                    // Owner uses the shared helper.
                    diff.Set(DiffCode.Owner,
                        !ComparisonHelper.IsOwningPrincipalsEqual(
                        src2012Search, dst2012Search));
                }
            }
            return diff;
        }

        /// <summary>
        /// Compares database-level properties through extended properties alone.
        /// </summary>
        internal static DiffItem DetectDifferencesDatabaseProperties(CatalogObject obj)
        {
            if (obj == null)
            {
                return new DiffItem(false);
            }

            // Database properties compare only extended properties. Permissions are not compared,
            // and an object on one side only reports nothing.
            if (!obj.InBoth) 
			{
				return new DiffItem(false);
			}

			// Both sides exist here because the InBoth check above has already returned for any
			// other case.
			SqlObject srcObj = obj.SqlObject1;
			SqlObject dstObj = obj.SqlObject2;
            // A new item is used instead of DetectDifferencesObject so that permissions are never
            // compared for this class.
            DiffItem diff = new DiffItem(false);
			// Extended properties use the plain comparison even when the server versions differ.
			diff.Set(DiffCode.ExtendedProperties, 
				!ComparisonHelper.IsExPropertiesEqual(srcObj, dstObj, obj));
			return diff;
        }

        /// <summary>
        /// Compares full-text stoplists by their stop words and owner.
        /// </summary>
        internal static DiffItem DetectDifferencesFulltextStoplist(CatalogObject obj)
        {
            if (obj == null)
            {
                return new DiffItem(false);
            }

            // Below Sql105 only these base flags are returned.
            DiffItem diff = DetectDifferencesObject(obj);
            // Stoplists are compared only from Sql105 on.
            if (obj.CurrentProject.ComparisonCompatibilityLevel >=
                CompatibilityVersionSql.Sql105)
            {
                // Both stoplists need the 2008 view.
                Sql2008FullTextStopList src2008FulltextStopList =
                    obj.SqlObject1 as Sql2008FullTextStopList;
                Sql2008FullTextStopList dst2008FulltextStopList =
                    obj.SqlObject2 as Sql2008FullTextStopList;
                if (src2008FulltextStopList != null &&
                    dst2008FulltextStopList != null)
                {
                    // Stop words are compared by a helper that receives only the two collections.
                    diff.Set(DiffCode.StopWord,
                        !ComparisonHelper.IsStopWordsEqual(
                        src2008FulltextStopList.StopWords,
                        dst2008FulltextStopList.StopWords));
                    // Owner is compared by principal id, not by name.
                    diff.Set(DiffCode.Owner, 
                        src2008FulltextStopList.PrincipalId !=
                        dst2008FulltextStopList.PrincipalId);
                }
            }
            return diff;
        }

        /// <summary>
        /// Compares sequences by type, range, increment, cycling and caching.
        /// </summary>
        internal static DiffItem DetectDifferencesSequence(CatalogObject obj)
        {
            if (obj == null)
            {
                return new DiffItem(false);
            }

            // The base flags are returned alone below Sql110.
            DiffItem diff = DetectDifferencesObject(obj);
            if (obj.CurrentProject.ComparisonCompatibilityLevel >=
                CompatibilityVersionSql.Sql110)
            {
                // Both sequences need the 2012 view.
                Sql2012Sequence src2012SeqNumber =
                    obj.SqlObject1 as Sql2012Sequence;
                Sql2012Sequence dstSeqNumber =
                    obj.SqlObject2 as Sql2012Sequence;
                if (src2012SeqNumber != null && dstSeqNumber != null)
                {
                    // For example, int against bigint sets BaseType here before the precision
                    // check below.
                    diff.Set(DiffCode.BaseType,
                        src2012SeqNumber.NativeTypeId != dstSeqNumber.NativeTypeId);
                    // For decimal and numeric sequences, a precision mismatch is folded into
                    // BaseType. Only the source side's type name selects this check.
                    if (src2012SeqNumber.NativeTypeName == "decimal" ||
                        src2012SeqNumber.NativeTypeName == "numeric")
                    {
                        // For example, decimal(18) against decimal(10) sets BaseType even though
                        // the type ids match.
                        if (src2012SeqNumber.Precision != dstSeqNumber.Precision)
                        {
                            diff.Set(DiffCode.BaseType, true);
                        }
                    }
                    // Start, increment, minimum and maximum values are each compared with their
                    // own flag.
                    diff.Set(DiffCode.StartValue,
                        src2012SeqNumber.StartValue != dstSeqNumber.StartValue);
                    diff.Set(DiffCode.Increment,
                        src2012SeqNumber.Increment != dstSeqNumber.Increment);
                    diff.Set(DiffCode.MinimumValue,
                        src2012SeqNumber.MinimumValue != dstSeqNumber.MinimumValue);
                    diff.Set(DiffCode.MaximumValue,
                        src2012SeqNumber.MaximumValue != dstSeqNumber.MaximumValue);
                    // Cycle compares whether each sequence wraps around at its limits.
                    diff.Set(DiffCode.Cycle,
                        src2012SeqNumber.IsCycling != dstSeqNumber.IsCycling);
                    // Cache size matters only when both sides are cached. For example, cached with
                    // size 50 against cached with size 100 differs, while uncached against
                    // uncached is equal whatever the sizes.
                    diff.Set(DiffCode.Cache, src2012SeqNumber.IsCached !=
                        dstSeqNumber.IsCached || src2012SeqNumber.IsCached &&
                        src2012SeqNumber.CacheSize != dstSeqNumber.CacheSize);
                }
            }
            return diff;
        }

        internal static DiffItem DetectDifferencesCredential(CatalogObject obj)
        {
            if (obj == null)
            {
                return new DiffItem(false);
            }

            // The 2008 check must come first, because a Sql105 level also satisfies the Sql90 test
            // below.
            if (obj.CurrentProject.ComparisonCompatibilityLevel >=
                CompatibilityVersionSql.Sql105 ||
                obj.CurrentProject.IsSql2008Compatible)
            {
                // The base check is run inside each branch, so a project below Sql90 skips it
                // entirely.
                DiffItem diff = DetectDifferencesObject(obj);
                Sql2008Credential src2008Credential =
                    obj.SqlObject1 as Sql2008Credential;
                Sql2008Credential dst2008Credential =
                    obj.SqlObject2 as Sql2008Credential;
                if (src2008Credential != null && dst2008Credential != null)
                {
                    // The 2008 branch compares identity and provider name as exact strings.
                    diff.Set(DiffCode.Identity,
                        src2008Credential.Identity !=
                        dst2008Credential.Identity);
                    diff.Set(DiffCode.ProviderName,
                        src2008Credential.ProviderName !=
                        dst2008Credential.ProviderName);
                }
                // Returning here keeps a Sql105 project out of the Sql90 branch below.
                return diff;
            }
            else if (obj.CurrentProject.ComparisonCompatibilityLevel >=
                CompatibilityVersionSql.Sql90 ||
                obj.CurrentProject.IsSql2005Compatible)
            {
                // The 2005 branch uses the 2005 credential view and has no provider name.
                DiffItem diff = DetectDifferencesObject(obj);
                Sql2005Credential src2005Credential =
                    obj.SqlObject1 as Sql2005Credential;
                Sql2005Credential dst2005Credential =
                    obj.SqlObject2 as Sql2005Credential;
                if (src2005Credential != null && dst2005Credential != null)
                {
                    // For example, identity "svc1" against "svc2" sets Identity.
                    diff.Set(DiffCode.Identity,
                        src2005Credential.Identity !=
                        dst2005Credential.Identity);
                }
                return diff;
            }
            // Below Sql90, and when the project is not 2005-compatible, no difference at all is
            // reported for credentials, not even permissions.
            return new DiffItem(false);
        }
    }
}
