/*
 * Works out which properties of a catalog object differ between its source side (SqlObject1) and
 * its destination side (SqlObject2), and records each finding as a DiffCode flag on a DiffItem.
 * CreateDifferenceDetector picks one static detector per object class and wraps it in a
 * DelegateOnDetectDifferences, or returns null. Most detectors start from DetectDifferencesObject
 * for extended properties and permissions. They then read the project's
 * ComparisonCompatibilityLevel and compatibility flags to choose which typed shape to cast both
 * sides to. Flags are written with Set, so a later write to the same code replaces an earlier one,
 * and the order of the checks decides the final value.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using SelsaRen.Common.Scripting;
using SelsaRen.Diff.Shared.Engine.Helper;

namespace SelsaRen.Diff.Shared.Engine.Db.CatalogObjects
{
    /// <summary>
    /// Every member shown is static. The detectors are therefore used without an instance, either
    /// through the delegates that CreateDifferenceDetector returns or by direct calls, such as the
    /// calls DetectDifferencesTable makes to the two object-level checks.
    /// </summary>
    abstract class DifferenceDetector 
    {
        /// <summary>
        /// Returns the detector delegate for an object class. It returns null for classes that have
        /// no property comparison, such as certificates, keys, file groups, data spaces and
        /// scripts. Role and ApplicationRole share one detector.
        /// </summary>
        internal static DelegateOnDetectDifferences CreateDifferenceDetector(SqlObjClass objectClass)
        {
            // Each returning case builds a new delegate on every call. Cases that break fall
            // through to the null return at the end, as does any class not listed, through the
            // default case.
            switch (objectClass)
            {
                case SqlObjClass.Function:
                    return new DelegateOnDetectDifferences(DetectDifferencesFunction);
                case SqlObjClass.Procedure:
                    return new DelegateOnDetectDifferences(DetectDifferencesProcedure);
                case SqlObjClass.Default:
                    return new DelegateOnDetectDifferences(DetectDifferencesDefault);
                case SqlObjClass.DDLTrigger:
                    return new DelegateOnDetectDifferences(DetectDifferencesDDLTrigger);
                case SqlObjClass.Table:
                    return new DelegateOnDetectDifferences(DetectDifferencesTable);
                case SqlObjClass.FullTextCatalog:
                    return new DelegateOnDetectDifferences(DetectDifferencesFulltextCatalog);
                case SqlObjClass.FulltextStopList:
                    return new DelegateOnDetectDifferences(DetectDifferencesFulltextStoplist);
                case SqlObjClass.User:
                    return new DelegateOnDetectDifferences(DetectDifferencesUser);
                case SqlObjClass.ExternalDataSource:
                    return new DelegateOnDetectDifferences(DetectDifferencesExternalDataSource);
                case SqlObjClass.ExternalFileFormat:
                    return new DelegateOnDetectDifferences(DetectDifferencesExternalFileFormat);
                case SqlObjClass.SecurityPolicy:
                    return new DelegateOnDetectDifferences(DetectDifferencesSecurityPolicy);
                case SqlObjClass.DatabaseScopedCredential:
                    return new DelegateOnDetectDifferences(DetectDifferencesDatabaseScopedCredential);
                case SqlObjClass.ExternalResourcePool:
                    return new DelegateOnDetectDifferences(DetectDifferencesExternalResourcePool);
                // Both role classes map to the same method. Inside it, the source role's RoleType
                // decides which properties are compared at 2005 and later.
                case SqlObjClass.Role:
                case SqlObjClass.ApplicationRole:
                    return new DelegateOnDetectDifferences(DetectDifferencesRole);
                case SqlObjClass.Rule:
                    return new DelegateOnDetectDifferences(DetectDifferencesRule);
                case SqlObjClass.Schema:
                    return new DelegateOnDetectDifferences(DetectDifferencesSchema);
                case SqlObjClass.Sequence:
                    return new DelegateOnDetectDifferences(DetectDifferencesSequence);
                // Standard tables, standard views and system views break out with no detector.
                // Table and View have their own methods.
                case SqlObjClass.StandardTable:
                    break;
                case SqlObjClass.StandardView:
                    break;
                case SqlObjClass.SystemView:
                    break;
                case SqlObjClass.Synonym:
                    return new DelegateOnDetectDifferences(DetectDifferencesSynonym);
                case SqlObjClass.Trigger:
                    return new DelegateOnDetectDifferences(DetectDifferencesTrigger);
                case SqlObjClass.SearchPropertyList:
                    return new DelegateOnDetectDifferences(DetectDifferencesSearchPropertyList);
                case SqlObjClass.Type:
                    return new DelegateOnDetectDifferences(DetectDifferencesDataType);
                case SqlObjClass.View:
                    return new DelegateOnDetectDifferences(DetectDifferencesView);
                // Data spaces and file groups reach the null return, while partition schemes and
                // partition functions, just below, get detectors.
                case SqlObjClass.DataSpace:
                    break;
                case SqlObjClass.FileGroup:
                    break;
                case SqlObjClass.PartitionScheme:
                    return new DelegateOnDetectDifferences(DetectDifferencesPartitionScheme);
                case SqlObjClass.PartitionFunction:
                    return new DelegateOnDetectDifferences(DetectDifferencesPartitionFunction);
                case SqlObjClass.Assembly:
                    return new DelegateOnDetectDifferences(DetectDifferencesAssembly);
                case SqlObjClass.Contract:
                    return new DelegateOnDetectDifferences(DetectDifferencesContract);
                case SqlObjClass.EventNotification:
                    return new DelegateOnDetectDifferences(DetectDifferencesEventNotification);
                case SqlObjClass.MasterKey:
                    break;
                case SqlObjClass.MessageType:
                    return new DelegateOnDetectDifferences(DetectDifferencesMessageType);
                case SqlObjClass.Queue:
                    return new DelegateOnDetectDifferences(DetectDifferencesQueue);
                case SqlObjClass.RemoteServiceBinding:
                    return new DelegateOnDetectDifferences(DetectDifferencesRemoteServiceBinding);
                case SqlObjClass.Route:
                    return new DelegateOnDetectDifferences(DetectDifferencesRoute);
                case SqlObjClass.Service:
                    return new DelegateOnDetectDifferences(DetectDifferencesService);
                case SqlObjClass.XmlSchemaCollection:
                    return new DelegateOnDetectDifferences(DetectDifferencesXmlSchemaCollection);
                case SqlObjClass.Certificate:
                case SqlObjClass.SymmetricKey:
                case SqlObjClass.AsymmetricKey:
                    break;
                case SqlObjClass.Credential:
                    return new DelegateOnDetectDifferences(DetectDifferencesCredential);
                case SqlObjClass.Script:
                    break;
                // Database properties get a reduced detector that compares extended properties but
                // not permissions.
                case SqlObjClass.DatabaseProperties:
                    return new DelegateOnDetectDifferences(DetectDifferencesDatabaseProperties);
                default:
                    break;
            }
            // Every break case and the default case end here. A null result means the class has no
            // property comparison, so there is no delegate to invoke for it.
            return null;
        }

        /// <summary>
        /// Checks the two properties common to all objects, extended properties and permissions. An
        /// object that does not exist on both sides yields an item built with false, with no
        /// further checks.
        /// </summary>
        internal static DiffItem DetectDifferencesObject(CatalogObject obj)
        {
            // A null object is treated like one that exists on only one side, and a fresh item
            // built with false comes back.
            if (obj == null)
                return new DiffItem(false);

            // InBoth gates the comparison. An object present on one side only has nothing to pair
            // with, so no helper is called for it.
            if (!obj.InBoth)
                return new DiffItem(false);

            // SqlObject1 is read as the source and SqlObject2 as the destination. Every detector
            // in this class keeps that order when it passes pairs to the helpers.
            SqlObject srcSqlObj = obj.SqlObject1;

            SqlObject dstSqlObj = obj.SqlObject2;

            // Starts from an item built with false. Codes not set below keep whatever state that
            // constructor gives them.
            DiffItem result = new DiffItem(false);

            // Each helper reports equality, so its result is negated. Equal extended properties
            // give false for ExtendedProperties, and any mismatch gives true. The CatalogObject is
            // passed to the helper as well.
            result.Set(DiffCode.ExtendedProperties, !ComparisonHelper.IsExPropertiesEqual(srcSqlObj, dstSqlObj, obj));
            // Permissions are compared in the same way. The two codes are independent of each
            // other, so the order of these two writes does not change the result.
            result.Set(DiffCode.Permissions, !ComparisonHelper.IsPermissionsEqual(srcSqlObj, dstSqlObj, obj));
            
            return result;
        }

        /// <summary>
        /// Works like DetectDifferencesObject, except that extended properties are compared without
        /// statistics when only one of the two servers is version 80.
        /// </summary>
        internal static DiffItem DetectDifferencesObjectWithDifferentServerVersion(CatalogObject obj)
        {
            // The guards match DetectDifferencesObject: a null object, or one missing from a side,
            // yields a fresh item built with false.
            if (obj == null)
                return new DiffItem(false);

            if (!obj.InBoth)
                return new DiffItem(false);

            SqlObject srcSqlObj = obj.SqlObject1;

            SqlObject dstSqlObj = obj.SqlObject2;

            DiffItem result = new DiffItem(false);

            //always check extended properties
            if ((obj.CurrentProject.Database1.ServerVersion == 80 && obj.CurrentProject.Database2.ServerVersion > 80)
                || (obj.CurrentProject.Database2.ServerVersion == 80 && obj.CurrentProject.Database1.ServerVersion > 80))
            {
                // The two conditions cover version 80 on exactly one side with a higher version on
                // the other. For example, 80 against 90 takes this path, while 80 against 80, or
                // 90 against 100, takes the full comparison below. A version below 80 on the other
                // side matches neither condition.
                result.Set(DiffCode.ExtendedProperties, !ComparisonHelper.IsExPropertiesEqualIgnoreStatistics(srcSqlObj, dstSqlObj, obj));
            }
            else
            {
                // Reached when both servers are 80, when neither is 80, or when the side that is
                // not 80 has a lower version. Statistics are then included in the
                // extended-property comparison.
                result.Set(DiffCode.ExtendedProperties, !ComparisonHelper.IsExPropertiesEqual(srcSqlObj, dstSqlObj, obj));
            }

            // Permissions are compared the same way whatever the server versions are.
            result.Set(DiffCode.Permissions, !ComparisonHelper.IsPermissionsEqual(srcSqlObj, dstSqlObj, obj));

            return result;
        }

        /// <summary>
        /// Below SQL 2005 the SqlDefault shapes are compared, and otherwise the Sql2005Default
        /// ones. When a cast fails on either side, only the shared flags remain.
        /// </summary>
        internal static DiffItem DetectDifferencesDefault(CatalogObject obj)
        {
            // A null object returns at once, and the shared check is never called for it.
            if (obj == null)
                return new DiffItem(false);

            // The shared flags come first, and the typed block then adds Body. When the shared
            // check returns early for an object on one side only, the typed block still runs
            // against whatever SqlObject1 and SqlObject2 hold.
            DiffItem result = DetectDifferencesObject(obj);

            // This level test does not exclude UNDEFINED or INVALID, so those levels take
            // whichever branch their place in the enum order gives them. The procedure, trigger
            // and function detectors instead send UNDEFINED to the 2005 branch explicitly.
            if (obj.CurrentProject.ComparisonCompatibilityLevel < SelsaRen.Common.Scripting.ServerCompatibilityLevel.SQL_2005)
            {
                SqlDefault srcDef = obj.SqlObject1 as SqlDefault;
                SqlDefault dstDef = obj.SqlObject2 as SqlDefault;
                // The as casts give null for objects of another shape, so a Body check needs both
                // sides to be SqlDefault. Otherwise Body keeps the value in the item the shared
                // check returned.
                if (srcDef != null && dstDef != null)
                {
                    // IsBodiesEqual receives the project options along with both defaults, so
                    // those settings take part in deciding whether the bodies count as equal.
                    result.Set(DiffCode.Body, !ComparisonHelper.IsBodiesEqual(obj, srcDef, dstDef,obj.CurrentProject.Options));
                }
            }
            else
            {
                Sql2005Default src2005Def = obj.SqlObject1 as Sql2005Default;
                Sql2005Default dst2005Def = obj.SqlObject2 as Sql2005Default;
                // At 2005 and later both sides must be Sql2005Default. A pair where one side has
                // another shape leaves Body unset by this method.
                if (src2005Def != null && dst2005Def != null)
                {
                    result.Set(DiffCode.Body, !ComparisonHelper.IsBodiesEqual(obj, src2005Def, dst2005Def,obj.CurrentProject.Options));
                }
            }

            return result;
        }

        /// <summary>
        /// Checks rules in the same two-branch way as defaults. The shared flags come first, then
        /// Body is compared from the pre-2005 SqlRule shapes or from the Sql2005Rule shapes. The
        /// level test does not single out UNDEFINED.
        /// </summary>
        internal static DiffItem DetectDifferencesRule(CatalogObject obj)
        {
            if (obj == null)
                return new DiffItem(false);

            DiffItem result = DetectDifferencesObject(obj);

            if (obj.CurrentProject.ComparisonCompatibilityLevel < SelsaRen.Common.Scripting.ServerCompatibilityLevel.SQL_2005)
            {
                SqlRule srcRule = obj.SqlObject1 as SqlRule;
                SqlRule dstRule = obj.SqlObject2 as SqlRule;
                // Both sides must cast to SqlRule. A mixed pair leaves Body as the shared check
                // left it.
                if (srcRule != null && dstRule != null)
                {
                    result.Set(DiffCode.Body, !ComparisonHelper.IsBodiesEqual(obj, srcRule, dstRule,obj.CurrentProject.Options));
                }
            }
            else
            {
                Sql2005Rule src2005Rule = obj.SqlObject1 as Sql2005Rule;
                Sql2005Rule dst2005Rule = obj.SqlObject2 as Sql2005Rule;
                if (src2005Rule != null && dst2005Rule != null)
                {
                    // The 2005 rule bodies are compared with the project options, in the same call
                    // form as the pre-2005 branch.
                    result.Set(DiffCode.Body, !ComparisonHelper.IsBodiesEqual(obj, src2005Rule, dst2005Rule,obj.CurrentProject.Options));
                }
            }

            return result;
        }

        /// <summary>
        /// Compares user-defined types. Scalar properties, bound objects, assembly data and
        /// table-type structure are checked according to the comparison level.
        /// </summary>
        internal static DiffItem DetectDifferencesDataType(CatalogObject obj)
        {
            // A null object returns a fresh item built with false before any shared check runs.
            if (obj == null)
                return new DiffItem(false);

            // The ExtendedProperties value from this shared check can be replaced later in the
            // table-type block, where the 2008 shapes are compared again.
            DiffItem result = DetectDifferencesObject(obj);

            //22.09.2011 added condition, because for CLRTableValuedFunction class compatibility level is
            //	SelsaRen.Common.Scripting.ServerCompatibilityLevel.UNDEFINED
            if (obj.CurrentProject.ComparisonCompatibilityLevel < SelsaRen.Common.Scripting.ServerCompatibilityLevel.SQL_2005
                && obj.CurrentProject.ComparisonCompatibilityLevel != SelsaRen.Common.Scripting.ServerCompatibilityLevel.UNDEFINED
                && obj.CurrentProject.ComparisonCompatibilityLevel != SelsaRen.Common.Scripting.ServerCompatibilityLevel.INVALID)
            {
                // This branch runs for defined levels below 2005. UNDEFINED and INVALID are
                // excluded by name, so they go to the else branch whatever their enum order.
                SqlDataType srcUDT = obj.SqlObject1 as SqlDataType;
                SqlDataType dstUDT = obj.SqlObject2 as SqlDataType;
                if (srcUDT != null && dstUDT != null)
                {
                    // BaseType, Nullable, Scale and Size are compared field by field. Size here
                    // comes from Precision, with no MaxLength override like the one in the 2005
                    // branch.
                    result.Set(DiffCode.BaseType, srcUDT.NativeType != dstUDT.NativeType);
                    result.Set(DiffCode.Nullable, !(srcUDT.AllowNulls == dstUDT.AllowNulls));
                    result.Set(DiffCode.Scale, !(srcUDT.Scale == dstUDT.Scale));
                    result.Set(DiffCode.Size, !(srcUDT.Precision == dstUDT.Precision));
                    // Bound defaults and bound rules go to helpers that take the bound objects
                    // themselves plus the CatalogObject.
                    result.Set(DiffCode.BoundDefault, !ComparisonHelper.IsBoundDefaultsEqual(srcUDT.BoundDefault, dstUDT.BoundDefault, obj));
                    result.Set(DiffCode.BoundRule, !ComparisonHelper.IsBoundRulesEqual(srcUDT.BoundRule, dstUDT.BoundRule, obj));
                }

                //23.09.2011 external type support
                Sql2005Type srcType = obj.SqlObject1 as Sql2005Type;
                Sql2005Type dstType = obj.SqlObject2 as Sql2005Type;
                // In the pre-2005 branch, an assembly-backed type on either side always sets
                // BaseType. This holds even when both sides name the same assembly.
                if (srcType != null && srcType.IsAssemblyType || dstType != null && dstType.IsAssemblyType)
                {
                    // This write replaces the BaseType value from the NativeType comparison above.
                    // An assembly type on either side is therefore reported even when the native
                    // types matched.
                    result.Set(DiffCode.BaseType, true);
                }
            }
            else
            {
                // The else branch takes SQL 2005 and later, plus UNDEFINED and INVALID, because
                // the first condition excludes those two by name.
                Sql2005Type srcType = obj.SqlObject1 as Sql2005Type;
                Sql2005Type dstType = obj.SqlObject2 as Sql2005Type;
                // Both sides must be Sql2005Type. Otherwise none of the scalar, owner or
                // table-type checks below run, and only the shared flags remain.
                if (srcType != null && dstType != null)
                {
                    // Scalar properties are compared first. Later steps in this block may replace
                    // Size, Nullable and BaseType, so these four values are provisional.
                    result.Set(DiffCode.BaseType, srcType.NativeType != dstType.NativeType);
                    result.Set(DiffCode.Nullable, !(srcType.AllowNulls == dstType.AllowNulls));
                    result.Set(DiffCode.Scale, !(srcType.Scale == dstType.Scale));
                    result.Set(DiffCode.Size, !(srcType.Precision == dstType.Precision));
                    // With an UNDEFINED level, bound defaults, bound rules and assembly data are
                    // not compared, and those flags keep whatever the shared checks set.
                    if (obj.CurrentProject.ComparisonCompatibilityLevel != ServerCompatibilityLevel.UNDEFINED)
                    {
                        result.Set(DiffCode.BoundDefault, !ComparisonHelper.IsBoundDefaultsEqual(srcType.BoundDefault, dstType.BoundDefault, obj));
                        result.Set(DiffCode.BoundRule, !ComparisonHelper.IsBoundRulesEqual(srcType.BoundRule, dstType.BoundRule, obj));

                        // Assembly name and class are compared with the != operator, not through
                        // the formatter's case option.
                        result.Set(DiffCode.Assembly, srcType.AssemblyName != dstType.AssemblyName);
                        result.Set(DiffCode.AssemblyClass, srcType.AssemblyClass != dstType.AssemblyClass);
                    }
                    // Owner sits outside the UNDEFINED guard, so it is compared at every level
                    // that reaches this branch.
                    result.Set(DiffCode.Owner, !ComparisonHelper.IsOwningPrincipalsEqual(srcType, dstType));

                    // For native types whose class is not NONE, Size is taken from MaxLength and
                    // replaces the Precision-based value set above. For other types the Precision
                    // result stands.
                    if (SqlDataType.ClassNativeType(srcType.NativeType, true) != ClassOfNativeType.NONE)
                        result.Set(DiffCode.Size, !(srcType.MaxLength == dstType.MaxLength));


                    // Table-type checks also run for UNDEFINED and INVALID levels, not only for
                    // SQL 2008 and later. Both objects must still be Sql2008Type instances.
                    if (obj.CurrentProject.ComparisonCompatibilityLevel >= SelsaRen.Common.Scripting.ServerCompatibilityLevel.SQL_2008
                        || obj.CurrentProject.ComparisonCompatibilityLevel == SelsaRen.Common.Scripting.ServerCompatibilityLevel.UNDEFINED
                        || obj.CurrentProject.ComparisonCompatibilityLevel == SelsaRen.Common.Scripting.ServerCompatibilityLevel.INVALID)
                    {
                        // Both sides must be Sql2008Type for any table-type logic. A Sql2005Type
                        // that is not also a Sql2008Type skips this part, and the scalar results
                        // stand.
                        Sql2008Type src2008Type = obj.SqlObject1 as Sql2008Type;
                        Sql2008Type dst2008Type = obj.SqlObject2 as Sql2008Type;
                        if (src2008Type != null && dst2008Type != null)
                        {
                            //08.05.2013 table types
                            if (src2008Type.IsTableType && src2008Type.TableTypeObject != null && dst2008Type.IsTableType && dst2008Type.TableTypeObject != null)
                            {
                                // A table type has no nullability of its own, so any Nullable flag
                                // set by the shared scalar checks above is cleared here.
                                result.Set(DiffCode.Nullable, false);
                                //clone Sql object formater to be able later to compare table type with update columns and constraints table columns
                                bool ignoreIndexesName = src2008Type.Formater.Options.IgnoreIndexesName;
                                bool ignoreConstraintNames = src2008Type.Formater.Options.IgnoreConstraintNames;
                                bool ignoreFileGroups = src2008Type.Formater.Options.IgnoreFileGroups;

                                // Forcing these three options makes index names, constraint names
                                // and file groups play no part in the column and constraint
                                // comparisons below.
                                src2008Type.Formater.Options.IgnoreIndexesName = true;
                                src2008Type.Formater.Options.IgnoreConstraintNames = true;
                                src2008Type.Formater.Options.IgnoreFileGroups = true;

                                // Extended properties are compared again on the 2008 shapes while
                                // the three options are forced, and this replaces the shared
                                // check's value. With an UNDEFINED level the shared value stands.
                                if (obj.CurrentProject.ComparisonCompatibilityLevel != ServerCompatibilityLevel.UNDEFINED)
                                {
                                    result.Set(DiffCode.ExtendedProperties, !ComparisonHelper.IsExPropertiesEqual(src2008Type, dst2008Type, obj));
                                }
                                // Columns and constraints are compared on each side's
                                // TableTypeObject, not on the type objects themselves.
                                result.Set(DiffCode.Columns, !ComparisonHelper.IsEqualColumns(src2008Type.TableTypeObject, dst2008Type.TableTypeObject, obj));
                                // Primary keys and unique constraints go through the generic
                                // sub-object collection helper. Each is given its own item
                                // comparer as a delegate, so only that comparer decides when two
                                // keys match.
                                result.Set(DiffCode.PrimaryKey, !ComparisonHelper.IsSubObjectsCollectionsEqual(src2008Type.TableTypeObject.PrimaryKeys, dst2008Type.TableTypeObject.PrimaryKeys, obj, ComparisonHelper.IsPrimaryKeysDataTypeEqual));
                                result.Set(DiffCode.Unique, !ComparisonHelper.IsSubObjectsCollectionsEqual(src2008Type.TableTypeObject.Uniques, dst2008Type.TableTypeObject.Uniques, obj, ComparisonHelper.IsUniquesEqual));
                                // Check constraints take the two TableTypeObjects and the
                                // CatalogObject, as the columns do.
                                result.Set(DiffCode.CheckConstraints, !ComparisonHelper.IsCheckConstraintsEqual(src2008Type.TableTypeObject, dst2008Type.TableTypeObject, obj));
                                // Identities take only the two TableTypeObjects, with no
                                // CatalogObject argument.
                                result.Set(DiffCode.Identities, !ComparisonHelper.IsIdentitiesEqual(src2008Type.TableTypeObject, dst2008Type.TableTypeObject));


                                // MemoryOptimizedTable is compared only when both sides are also
                                // Sql2014Type. Otherwise that flag keeps its earlier value.
                                Sql2014Type src2014Type = obj.SqlObject1 as Sql2014Type;
                                Sql2014Type dst2014Type = obj.SqlObject2 as Sql2014Type;
                                if (src2014Type != null && dst2014Type != null)
                                {
                                    result.Set(DiffCode.MemoryOptimizedTable, !(src2014Type.IsMemoryOptimized == dst2014Type.IsMemoryOptimized));
                                }

                                //restore Sql object formater
                                src2008Type.Formater.Options.IgnoreIndexesName = ignoreIndexesName;
                                // Only the source formatter's options were forced above. These
                                // lines put back the three values saved before that, after every
                                // comparison that reads them has run.
                                src2008Type.Formater.Options.IgnoreConstraintNames = ignoreConstraintNames;
                                src2008Type.Formater.Options.IgnoreFileGroups = ignoreFileGroups; 
                            }
                            else if (src2008Type.IsTableType != dst2008Type.IsTableType)
                            {
                                // Reached when exactly one side is a table type. A table type
                                // against a scalar type is reported as a BaseType change alone,
                                // and the scalar and table flags are cleared. For example, a
                                // Precision mismatch set earlier in Size is wiped here. When both
                                // are table types but one lacks a TableTypeObject, neither branch
                                // runs and the scalar results stand.
                                result.Set(DiffCode.BaseType, true);
                                result.Set(DiffCode.Nullable, false);
                                result.Set(DiffCode.Scale, false);
                                result.Set(DiffCode.Size, false);
                                result.Set(DiffCode.Columns, false);
                                result.Set(DiffCode.PrimaryKey, false);
                                result.Set(DiffCode.Unique, false);
                                result.Set(DiffCode.CheckConstraints, false);
                                result.Set(DiffCode.Identities, false);
                            }
                        }
                    }
                }
            }
            // Every path returns the accumulated item. A pair that matched no typed shape carries
            // only the shared flags.
            return result;
        }

        /// <summary>
        /// UNDEFINED is compared through the 2005 procedure shapes. CLR procedures also get their
        /// assembly, class and method names compared.
        /// </summary>
        internal static DiffItem DetectDifferencesProcedure(CatalogObject obj)
        {
            if (obj == null)
                return new DiffItem(false);

            // The shared flags come first. The typed checks below add to them and, for Owner, may
            // overwrite their own earlier writes.
            DiffItem result = DetectDifferencesObject(obj);

            if (obj.CurrentProject.ComparisonCompatibilityLevel < SelsaRen.Common.Scripting.ServerCompatibilityLevel.SQL_2005
                && obj.CurrentProject.ComparisonCompatibilityLevel != SelsaRen.Common.Scripting.ServerCompatibilityLevel.UNDEFINED)
            {
                SqlProcedure srcProc = obj.SqlObject1 as SqlProcedure;
                SqlProcedure dstProc = obj.SqlObject2 as SqlProcedure;
                // Body, ANSI and Parameters are compared only when both sides are SqlProcedure.
                // This branch has no Owner check.
                if (srcProc != null && dstProc != null)
                {
                    result.Set(DiffCode.Body, !ComparisonHelper.IsBodiesEqual(obj, srcProc, dstProc,obj.CurrentProject.Options));
                    // IsAnsiEqual takes just the two procedures, with no options and no
                    // CatalogObject.
                    result.Set(DiffCode.ANSI, !ComparisonHelper.IsAnsiEqual(srcProc, dstProc));
                    // Parameters are compared by a helper that also receives the CatalogObject.
                    result.Set(DiffCode.Parameters, !ComparisonHelper.IsParametersEqual(srcProc, dstProc, obj));
                }
            }
            else
            {
                // This branch serves 2005 and later as well as UNDEFINED, because the first
                // condition excludes UNDEFINED.
                Sql2005Procedure src2005PROC = obj.SqlObject1 as Sql2005Procedure;
                Sql2005Procedure dst2005PROC = obj.SqlObject2 as Sql2005Procedure;
                if (src2005PROC != null && dst2005PROC != null)
                {
                    result.Set(DiffCode.Body, !ComparisonHelper.IsBodiesEqual(obj, src2005PROC, dst2005PROC,obj.CurrentProject.Options));
                    result.Set(DiffCode.ANSI, !ComparisonHelper.IsAnsiEqual(src2005PROC, dst2005PROC));
                    result.Set(DiffCode.Parameters, !ComparisonHelper.IsParametersEqual(src2005PROC, dst2005PROC, obj));
                    // Owner is added in this branch, and the pre-2005 branch never sets it.
                    result.Set(DiffCode.Owner, !ComparisonHelper.IsOwningPrincipalsEqual(src2005PROC, dst2005PROC));
                }

                // The CLR block runs after the general block, whatever the general block found. It
                // needs both sides to be Sql2005CLRProcedure.
                Sql2005CLRProcedure src2005CLRPROC = obj.SqlObject1 as Sql2005CLRProcedure;
                Sql2005CLRProcedure dst2005CLRPROC = obj.SqlObject2 as Sql2005CLRProcedure;
                if (src2005CLRPROC != null && dst2005CLRPROC != null)
                {
                    // Assembly, class and method names are compared with the != operator, not
                    // through the formatter's case option.
                    result.Set(DiffCode.Assembly, src2005CLRPROC.AssemblyName != dst2005CLRPROC.AssemblyName);
                    result.Set(DiffCode.AssemblyClass, src2005CLRPROC.AssemblyClass != dst2005CLRPROC.AssemblyClass);
                    result.Set(DiffCode.AssemblyMethod, src2005CLRPROC.AssemblyMethod != dst2005CLRPROC.AssemblyMethod);

                    // Owner is written again here, computed from the Sql2005Procedure variables
                    // rather than from the CLR casts.
                    result.Set(DiffCode.Owner, !ComparisonHelper.IsOwningPrincipalsEqual(src2005PROC, dst2005PROC));
                }
            }

            return result;
        }

        /// <summary>
        /// Compares tables, with one check set per comparison level. Each newer level adds to the
        /// 2005 set through nested checks on the level, ending at 2017 versioning retention.
        /// </summary>
        internal static DiffItem DetectDifferencesTable(CatalogObject obj)
        {
            if (obj == null)
                return new DiffItem(false);

            // Declared without a value, because one of the two object-level checks below always
            // assigns it.
            DiffItem result;

            // When both server versions are equal, the plain object check is used. When they
            // differ, the version-aware check decides how extended properties are compared.
            if (obj.CurrentProject.Database1.ServerVersion == obj.CurrentProject.Database2.ServerVersion)
            {
                result = DetectDifferencesObject(obj);
            }
            else
            {
                result = DetectDifferencesObjectWithDifferentServerVersion(obj);
            }

            // An UNDEFINED level gets its own reduced 2005-style check set. It has no bound
            // defaults, bound rules, XML indexes, full-text indexes, data space or 2008-and-later
            // checks.
            if (obj.CurrentProject.ComparisonCompatibilityLevel == SelsaRen.Common.Scripting.ServerCompatibilityLevel.UNDEFINED)
            {
                // The FileTable test is repeated in this UNDEFINED branch with its own casts. A
                // side that is not a Sql2012Table counts as not a FileTable.
                var src2012Table = obj.SqlObject1 as Sql2012Table;
                var dst2012Table = obj.SqlObject2 as Sql2012Table;

                bool src2012TableIsFileTable = src2012Table != null && src2012Table.IsFileTable;
                bool dst2012TableIsFileTable = dst2012Table != null && dst2012Table.IsFileTable;

                // Either side being a FileTable is enough to take this path. The helpers then get
                // a null argument for a side that is not a Sql2012Table.
                if (src2012TableIsFileTable || dst2012TableIsFileTable)
                {
                    // This UNDEFINED FileTable set is smaller than the one used from SQL 2012. It
                    // has no DataSpace, FulltextIndex or FileTable-property checks.
                    result.Set(DiffCode.ANSI, !ComparisonHelper.IsAnsiEqual(src2012Table, dst2012Table));
                    result.Set(DiffCode.Owner, !ComparisonHelper.IsOwningPrincipalsEqual(src2012Table, dst2012Table));
                    result.Set(DiffCode.Indexes, !ComparisonHelper.IsIndexesEqual(src2012Table, dst2012Table, obj));
                    // Primary keys are compared from the CatalogTable itself rather than from the
                    // two SqlObjects. When obj is not a CatalogTable, the helper receives null.
                    result.Set(DiffCode.PrimaryKey, !ComparisonHelper.IsPrimaryKeysEqual(obj as CatalogTable));

                    // Returning here skips the Sql2005Table checks below, so the columns,
                    // constraints and statistics of a FileTable are not compared at this level.
                    return result;
                }

                Sql2005Table src2005Table = obj.SqlObject1 as Sql2005Table;
                Sql2005Table dst2005Table = obj.SqlObject2 as Sql2005Table;
                if (src2005Table != null && dst2005Table != null)
                {
                    result.Set(DiffCode.ANSI, !ComparisonHelper.IsAnsiEqual(src2005Table, dst2005Table));
                    // Statistics, column and constraint helpers receive the CatalogObject as well
                    // as the two tables.
                    result.Set(DiffCode.Statistics, !ComparisonHelper.IsStatisticsEqual(src2005Table, dst2005Table, obj));
                    result.Set(DiffCode.Columns, !ComparisonHelper.IsColumnsEqual(src2005Table, dst2005Table, obj));
                    result.Set(DiffCode.DefaultConstraints, !ComparisonHelper.IsDefaultConstraintsEqual(src2005Table, dst2005Table, obj));
                    result.Set(DiffCode.CheckConstraints, !ComparisonHelper.IsCheckConstraintsEqual(src2005Table, dst2005Table, obj));
                    result.Set(DiffCode.ForeignKeys, !ComparisonHelper.IsForeignKeysEqual(src2005Table, dst2005Table, obj));
                    // Identities are compared from the two tables alone.
                    result.Set(DiffCode.Identities, !ComparisonHelper.IsIdentitiesEqual(src2005Table, dst2005Table));
                    result.Set(DiffCode.Indexes, !ComparisonHelper.IsIndexesEqual(src2005Table, dst2005Table, obj));
                    result.Set(DiffCode.PrimaryKey, !ComparisonHelper.IsPrimaryKeysEqual(obj as CatalogTable));
                    result.Set(DiffCode.Unique, !ComparisonHelper.IsUniquesEqual(src2005Table, dst2005Table, obj));
                    result.Set(DiffCode.Owner, !ComparisonHelper.IsOwningPrincipalsEqual(src2005Table, dst2005Table));
                }
            }
            else if (obj.CurrentProject.ComparisonCompatibilityLevel < SelsaRen.Common.Scripting.ServerCompatibilityLevel.SQL_2005)
            {
                // The pre-2005 branch casts to SqlTable. It adds bound defaults, bound rules and
                // the file-group check, which the UNDEFINED branch lacks, and it sets no Owner.
                SqlTable srcTable = obj.SqlObject1 as SqlTable;
                SqlTable dstTable = obj.SqlObject2 as SqlTable;

                if (srcTable != null && dstTable != null)
                {
                    result.Set(DiffCode.ANSI, !ComparisonHelper.IsAnsiEqual(srcTable, dstTable));
                    result.Set(DiffCode.Statistics, !ComparisonHelper.IsStatisticsEqual(srcTable, dstTable, obj));
                    result.Set(DiffCode.BoundDefaults, !ComparisonHelper.IsBoundDefaultsEqual(srcTable, dstTable, obj));
                    result.Set(DiffCode.BoundRules, !ComparisonHelper.IsBoundRulesEqual(srcTable, dstTable, obj));
                    result.Set(DiffCode.Columns, !ComparisonHelper.IsColumnsEqual(srcTable, dstTable, obj));
                    result.Set(DiffCode.DefaultConstraints, !ComparisonHelper.IsDefaultConstraintsEqual(srcTable, dstTable, obj));
                    result.Set(DiffCode.CheckConstraints, !ComparisonHelper.IsCheckConstraintsEqual(srcTable, dstTable, obj));
                    // DataSpace here comes from the file-group comparison alone, because below SQL
                    // 2008 there is no partition check to add to it.
                    result.Set(DiffCode.DataSpace, !ComparisonHelper.IsFileGroupsEqual(srcTable, dstTable));
                    result.Set(DiffCode.ForeignKeys, !ComparisonHelper.IsForeignKeysEqual(srcTable, dstTable, obj));
                    result.Set(DiffCode.Identities, !ComparisonHelper.IsIdentitiesEqual(srcTable, dstTable));
                    result.Set(DiffCode.Indexes, !ComparisonHelper.IsIndexesEqual(srcTable, dstTable, obj));
                    result.Set(DiffCode.PrimaryKey, !ComparisonHelper.IsPrimaryKeysEqual(obj as CatalogTable));
                    result.Set(DiffCode.Unique, !ComparisonHelper.IsUniquesEqual(srcTable, dstTable, obj));
                    // Full-text indexes are compared from the two tables alone, with no
                    // CatalogObject.
                    result.Set(DiffCode.FulltextIndex, !ComparisonHelper.IsFulltextIndexesEqual(srcTable, dstTable));
                }
            }
            else
            {
                // From SQL 2012 on, a FileTable on either side takes a reduced set of checks and
                // returns early. The regular column, constraint and versioning checks are never
                // run for it.
                if (obj.CurrentProject.ComparisonCompatibilityLevel >= ServerCompatibilityLevel.SQL_2012)
                {
                    // The 2012 casts are separate from the Sql2005Table casts below. A table that
                    // is not a Sql2012Table counts as not a FileTable.
                    var src2012Table = obj.SqlObject1 as Sql2012Table;
                    var dst2012Table = obj.SqlObject2 as Sql2012Table;

                    bool src2012TableIsFileTable = src2012Table != null && src2012Table.IsFileTable;
                    bool dst2012TableIsFileTable = dst2012Table != null && dst2012Table.IsFileTable;

                    if (src2012TableIsFileTable || dst2012TableIsFileTable)
                    {
                        result.Set(DiffCode.ANSI, !ComparisonHelper.IsAnsiEqual(src2012Table, dst2012Table));
                        // Unlike the UNDEFINED FileTable path, this one adds DataSpace and
                        // FulltextIndex, plus the four FileTable-specific codes below.
                        result.Set(DiffCode.DataSpace, !ComparisonHelper.IsFileGroupsEqual(src2012Table, dst2012Table));
                        result.Set(DiffCode.Owner, !ComparisonHelper.IsOwningPrincipalsEqual(src2012Table, dst2012Table));
                        result.Set(DiffCode.Indexes, !ComparisonHelper.IsIndexesEqual(src2012Table, dst2012Table, obj));
                        result.Set(DiffCode.FulltextIndex, !ComparisonHelper.IsFulltextIndexesEqual(src2012Table, dst2012Table));
                        result.Set(DiffCode.PrimaryKey, !ComparisonHelper.IsPrimaryKeysEqual(obj as CatalogTable));
                        // Each FileTable helper gets the two Sql2012Table casts. One of them can
                        // be null when one side is a FileTable and the other is not a
                        // Sql2012Table.
                        result.Set(DiffCode.FileTable, !ComparisonHelper.IsFileTableEqual(src2012Table, dst2012Table));
                        result.Set(DiffCode.FileTableCollation, !ComparisonHelper.IsFileTableCollationEqual(src2012Table, dst2012Table));
                        result.Set(DiffCode.FileTableDirectory, !ComparisonHelper.IsFileTableDirectoryEqual(src2012Table, dst2012Table));
                        result.Set(DiffCode.FileTableNameSpace, !ComparisonHelper.IsFileTableNameSpaceEqual(src2012Table, dst2012Table));

                        // The early return keeps the 2008, 2014 and 2016 blocks from running for a
                        // FileTable on either side.
                        return result;
                    }
                }

                // Both sides must be Sql2005Table. A mixed pair keeps only the shared flags from
                // here on, including at 2008 and later levels, whose checks sit inside this block.
                Sql2005Table src2005Table = obj.SqlObject1 as Sql2005Table;
                Sql2005Table dst2005Table = obj.SqlObject2 as Sql2005Table;
                if (src2005Table != null && dst2005Table != null)
                {
                    result.Set(DiffCode.ANSI, !ComparisonHelper.IsAnsiEqual(src2005Table, dst2005Table));
                    // The shared 2005-and-later set runs first, and newer levels add their own
                    // codes in the nested blocks below.
                    result.Set(DiffCode.Statistics, !ComparisonHelper.IsStatisticsEqual(src2005Table, dst2005Table, obj));
                    result.Set(DiffCode.BoundDefaults, !ComparisonHelper.IsBoundDefaultsEqual(src2005Table, dst2005Table, obj));
                    result.Set(DiffCode.BoundRules, !ComparisonHelper.IsBoundRulesEqual(src2005Table, dst2005Table, obj));
                    result.Set(DiffCode.Columns, !ComparisonHelper.IsColumnsEqual(src2005Table, dst2005Table, obj));
                    result.Set(DiffCode.DefaultConstraints, !ComparisonHelper.IsDefaultConstraintsEqual(src2005Table, dst2005Table, obj));
                    result.Set(DiffCode.CheckConstraints, !ComparisonHelper.IsCheckConstraintsEqual(src2005Table, dst2005Table, obj));
                    // For memory-optimized tables the file-group comparison is skipped, so
                    // DataSpace can only come from the partition check further down. A null
                    // CatalogTable is treated as not memory-optimized.
                    CatalogTable catalogTable = obj as CatalogTable;
                    if (catalogTable == null || catalogTable.IsMemoryOptimized == false)
                        result.Set(DiffCode.DataSpace, !ComparisonHelper.IsFileGroupsEqual(src2005Table, dst2005Table));  //After Sql Server 2008, only if MemoryOptimized is false, only DataSpace in Sql2005Table
                    result.Set(DiffCode.ForeignKeys, !ComparisonHelper.IsForeignKeysEqual(src2005Table, dst2005Table, obj));
                    result.Set(DiffCode.Identities, !ComparisonHelper.IsIdentitiesEqual(src2005Table, dst2005Table));
                    result.Set(DiffCode.Indexes, !ComparisonHelper.IsIndexesEqual(src2005Table, dst2005Table, obj));
                    result.Set(DiffCode.PrimaryKey, !ComparisonHelper.IsPrimaryKeysEqual(obj as CatalogTable));
                    result.Set(DiffCode.Unique, !ComparisonHelper.IsUniquesEqual(src2005Table, dst2005Table, obj));
                    // XML indexes are compared here, but not in the UNDEFINED or pre-2005
                    // branches.
                    result.Set(DiffCode.XMLIndexes, !ComparisonHelper.IsXmlIndexesEqual(src2005Table, dst2005Table, obj));
                    result.Set(DiffCode.FulltextIndex, !ComparisonHelper.IsFulltextIndexesEqual(src2005Table, dst2005Table));
                    // Owner is compared for both FileTables and regular tables at these levels,
                    // each through its own casts.
                    result.Set(DiffCode.Owner, !ComparisonHelper.IsOwningPrincipalsEqual(src2005Table, dst2005Table));

                    // The 2008 helpers receive the casts directly, so either argument may be null
                    // when an object is not a Sql2008Table.
                    if (obj.CurrentProject.ComparisonCompatibilityLevel >= SelsaRen.Common.Scripting.ServerCompatibilityLevel.SQL_2008)
                    {
                        Sql2008Table src2008Table = obj.SqlObject1 as Sql2008Table;
                        Sql2008Table dst2008Table = obj.SqlObject2 as Sql2008Table;
                        // These three checks run without a null test on the 2008 casts, so at 2008
                        // and later they are computed for every pair that passed the Sql2005Table
                        // test.
                        result.Set(DiffCode.XmlColumnSet, !ComparisonHelper.IsXmlColumnSetEqual(src2008Table, dst2008Table));
                        result.Set(DiffCode.ChangeTracking, !ComparisonHelper.IsChangeTrackingEqual(src2008Table, dst2008Table, obj));
                        result.Set(DiffCode.LockEscalation, !ComparisonHelper.IsLockEscalationEqual(src2008Table, dst2008Table, obj));

                        // This is only checked when DataSpace is still false. A file-group
                        // difference found earlier, or one skipped for memory-optimized tables, is
                        // never overwritten by the partition comparison.
                        if (!result.Get(DiffCode.DataSpace)) //After Sql Server 2008, only if MemoryOptimized is false, only DataSpace in Sql2005Table
                            result.Set(DiffCode.DataSpace, !ComparisonHelper.Is2008PhysicalPartitionsEqual(src2008Table, dst2008Table, obj));

                        // The 2014 checks need a 2014 or later level. Inside them, both sides must
                        // also be Sql2014Table.
                        if (obj.CurrentProject.ComparisonCompatibilityLevel >= ServerCompatibilityLevel.SQL_2014)
                        {
                            Sql2014Table src2014Table = obj.SqlObject1 as Sql2014Table;
                            Sql2014Table dst2014Table = obj.SqlObject2 as Sql2014Table;
                            if (src2014Table != null && dst2014Table != null)
                            {
                                // IsMemoryOptimized is read from the SqlObjects here. That value
                                // is separate from the CatalogTable flag that decided the
                                // file-group check above.
                                result.Set(DiffCode.MemoryOptimizedTable, !(src2014Table.IsMemoryOptimized == dst2014Table.IsMemoryOptimized));

                                // A null or empty durability counts as SCHEMA_AND_DATA on either
                                // side. So an empty value and an explicit SCHEMA_AND_DATA compare
                                // equal, while SCHEMA_ONLY against an empty value is a difference.
                                // The comparison is ordinal and case-sensitive.
                                string durabilityDefault = "SCHEMA_AND_DATA";
                                string srcDurability = string.IsNullOrEmpty(src2014Table.Durability) ? durabilityDefault : src2014Table.Durability;
                                string dstDurability = string.IsNullOrEmpty(dst2014Table.Durability) ? durabilityDefault : dst2014Table.Durability;
                                result.Set(DiffCode.Durability, string.Compare(srcDurability, dstDurability, StringComparison.Ordinal) != 0);
                            }

                            // The 2016 block sits inside the 2014 block, so it runs only at levels
                            // that pass both tests. It also needs both sides to be Sql2016Table.
                            if (obj.CurrentProject.ComparisonCompatibilityLevel >= ServerCompatibilityLevel.SQL_2016)
                            {
                                Sql2016Table src2016Table = obj.SqlObject1 as Sql2016Table;
                                Sql2016Table dst2016Table = obj.SqlObject2 as Sql2016Table;
                                if (src2016Table != null && dst2016Table != null)
                                {
                                    result.Set(DiffCode.ExternalTable, !(src2016Table.IsExternal == dst2016Table.IsExternal));
                                    // External-source settings are compared only when both tables
                                    // are external. A mismatch in the external state itself is
                                    // reported by ExternalTable above.
                                    if (src2016Table.IsExternal && dst2016Table.IsExternal)
                                    {
                                        // Each external setting is compared with the != operator
                                        // on its own property and gets its own flag.
                                        result.Set(DiffCode.DataSource, src2016Table.DataSourceName != dst2016Table.DataSourceName);
                                        result.Set(DiffCode.FileFormat, src2016Table.FileFormatName != dst2016Table.FileFormatName);
                                        result.Set(DiffCode.Location, src2016Table.Location != dst2016Table.Location);
                                        result.Set(DiffCode.RemoteSchemaName, src2016Table.RemoteSchemaName != dst2016Table.RemoteSchemaName);
                                        result.Set(DiffCode.RemoteObjectName, src2016Table.RemoteObjectName != dst2016Table.RemoteObjectName);
                                        // The reject type, value and sample value are folded into
                                        // one flag, so a change in any of the three sets
                                        // RejectOptions.
                                        bool isRejectOptionChanged = src2016Table.RejectType != dst2016Table.RejectType || src2016Table.RejectValue != dst2016Table.RejectValue || src2016Table.RejectSampleValue != dst2016Table.RejectSampleValue;
                                        result.Set(DiffCode.RejectOptions, isRejectOptionChanged);
                                        // Sharding column and distribution type are folded into
                                        // one flag in the same way.
                                        bool isShardingDistributionChanged = src2016Table.ShardingColumnName != dst2016Table.ShardingColumnName || src2016Table.DistributionType != dst2016Table.DistributionType;
                                        result.Set(DiffCode.ShardingOptions, isShardingDistributionChanged);
                                    }

                                    // A change in whether remote data archive is enabled is a
                                    // difference by itself. The pause, direction and filter
                                    // settings are compared only when both sides have it enabled.
                                    if (src2016Table.IsRemoteDataArchiveEnabled != dst2016Table.IsRemoteDataArchiveEnabled)
                                    {
                                        // When one side has remote data archive and the other does
                                        // not, StretchDatabase is true, and the pause, direction
                                        // and filter settings are not read.
                                        result.Set(DiffCode.StretchDatabase, true);
                                    }
                                    else
                                    {
                                        // Both sides disabled leaves StretchDatabase as it was,
                                        // while both enabled sets it from the three settings. For
                                        // example, equal direction and filter but a paused
                                        // migration on one side gives true.
                                        if (src2016Table.IsRemoteDataArchiveEnabled)
                                            result.Set(DiffCode.StretchDatabase, src2016Table.IsMigrationPaused != dst2016Table.IsMigrationPaused || src2016Table.MigrationDirection != dst2016Table.MigrationDirection || src2016Table.FilterPredicate != dst2016Table.FilterPredicate);
                                    }

                                    // A change in whether the table is system-versioned is a
                                    // difference by itself. When both sides match, the history
                                    // table's owner and name are compared using the source
                                    // formatter's case option.
                                    if (src2016Table.IsSystemVersioned != dst2016Table.IsSystemVersioned)
                                    {
                                        // When only one side is system-versioned, the history
                                        // table and retention checks are skipped.
                                        result.Set(DiffCode.SystemVersioning, true);
                                    }
                                    else
                                    {
                                        // If either side has no history table, this check leaves
                                        // SystemVersioning as it was.
                                        if (src2016Table.HistoryTable != null && dst2016Table.HistoryTable != null)
                                            result.Set(DiffCode.SystemVersioning, !src2016Table.Formater.CaseOptedEqualNames(src2016Table.HistoryTable.Owner, dst2016Table.HistoryTable.Owner) || !src2016Table.Formater.CaseOptedEqualNames(src2016Table.HistoryTable.Name, dst2016Table.HistoryTable.Name));

                                        //we need cast here because SQL 2016 version is base for SQL 2017, based on that, we could also have changes in SQL 2017
                                        Sql2017Table src2017Table = src2016Table as Sql2017Table;
                                        // The 2017 casts are taken from the 2016 tables, so they
                                        // can succeed only when those casts did.
                                        Sql2017Table dst2017Table = dst2016Table as Sql2017Table;
                                        // Retention is compared when both sides are Sql2017Table,
                                        // even when the history-table check above was skipped
                                        // because a history table was missing.
                                        if (src2017Table != null && dst2017Table != null)
                                        {
                                            // The retention check can only turn SystemVersioning
                                            // on. It never clears a difference already found from
                                            // the history table.
                                            if (src2017Table.HistoryRetentionPeriod != dst2017Table.HistoryRetentionPeriod ||
                                                src2017Table.HistoryRetentionPeriodUnit != dst2017Table.HistoryRetentionPeriodUnit)
                                            {
                                                // Either a different period or a different unit
                                                // alone is enough. For example, 6 MONTHS against 6
                                                // YEARS differs in the unit only and still sets the
                                                // flag.
                                                result.Set(DiffCode.SystemVersioning, true);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // Apart from the FileTable early returns, every path ends here with the flags gathered
            // by the branch taken.
            return result;
        }

        /// <summary>
        /// UNDEFINED uses the 2005 trigger shapes but skips the CLR assembly checks.
        /// </summary>
        internal static DiffItem DetectDifferencesTrigger(CatalogObject obj)
        {
            if (obj == null)
                return new DiffItem(false);

            // The shared flags come first, and the trigger-specific writes below may replace some
            // of them.
            DiffItem result = DetectDifferencesObject(obj);

            if (obj.CurrentProject.ComparisonCompatibilityLevel < SelsaRen.Common.Scripting.ServerCompatibilityLevel.SQL_2005
                && obj.CurrentProject.ComparisonCompatibilityLevel != SelsaRen.Common.Scripting.ServerCompatibilityLevel.UNDEFINED)
            {
                SqlTrigger srcTrigger = obj.SqlObject1 as SqlTrigger;
                SqlTrigger dstTrigger = obj.SqlObject2 as SqlTrigger;
                // Pre-2005 triggers compare Body, ANSI, Disabled and Order, but not Owner.
                if (srcTrigger != null && dstTrigger != null)
                {
                    result.Set(DiffCode.Body, !ComparisonHelper.IsBodiesEqual(obj, srcTrigger, dstTrigger,obj.CurrentProject.Options));
                    result.Set(DiffCode.ANSI, !ComparisonHelper.IsAnsiEqual(srcTrigger, dstTrigger));
                    // Disabled is true when exactly one of the two triggers is disabled.
                    result.Set(DiffCode.Disabled, !(srcTrigger.IsDisabled == dstTrigger.IsDisabled));
                    // Trigger order goes through a helper that takes the two triggers alone.
                    result.Set(DiffCode.Order, !ComparisonHelper.IsTriggerOrderEqual(srcTrigger, dstTrigger));
                }
            }
            else
            {
                // This branch takes 2005 and later as well as UNDEFINED. Both sides must be
                // Sql2005Trigger for the general checks.
                Sql2005Trigger src2005TRGR = obj.SqlObject1 as Sql2005Trigger;
                Sql2005Trigger dst2005TRGR = obj.SqlObject2 as Sql2005Trigger;
                if (src2005TRGR != null && dst2005TRGR != null)
                {
                    result.Set(DiffCode.Body, !ComparisonHelper.IsBodiesEqual(obj, src2005TRGR, dst2005TRGR,obj.CurrentProject.Options));
                    result.Set(DiffCode.ANSI, !ComparisonHelper.IsAnsiEqual(src2005TRGR, dst2005TRGR));
                    result.Set(DiffCode.Disabled, !(src2005TRGR.IsDisabled == dst2005TRGR.IsDisabled));
                    result.Set(DiffCode.Order, !ComparisonHelper.IsTriggerOrderEqual(src2005TRGR, dst2005TRGR));
                    // Owner is compared here and written again in the CLR block below.
                    result.Set(DiffCode.Owner, !ComparisonHelper.IsOwningPrincipalsEqual(src2005TRGR, dst2005TRGR));
                }

                // The CLR block is gated on the level, so UNDEFINED never reaches it even though
                // it shares the 2005 branch.
                if (obj.CurrentProject.ComparisonCompatibilityLevel != ServerCompatibilityLevel.UNDEFINED)
                {
                    Sql2005CLRTrigger src2005CLRTrigger = obj.SqlObject1 as Sql2005CLRTrigger;
                    Sql2005CLRTrigger dst2005CLRTrigger = obj.SqlObject2 as Sql2005CLRTrigger;
                    // Both sides must be Sql2005CLRTrigger for the assembly, event-type, order and
                    // owner checks.
                    if (src2005CLRTrigger != null && dst2005CLRTrigger != null)
                    {
                        result.Set(DiffCode.Assembly, src2005CLRTrigger.AssemblyName != dst2005CLRTrigger.AssemblyName);
                        result.Set(DiffCode.AssemblyClass, src2005CLRTrigger.AssemblyClass != dst2005CLRTrigger.AssemblyClass);
                        result.Set(DiffCode.AssemblyMethod, src2005CLRTrigger.AssemblyMethod != dst2005CLRTrigger.AssemblyMethod);
                        // Event types go through the columns-collection helper, with
                        // Is2005EventTypesEqual as the item comparer.
                        result.Set(DiffCode.EventTypes, !ComparisonHelper.IsColumnsCollectionsEqual(src2005CLRTrigger.EventTypes, dst2005CLRTrigger.EventTypes, obj, ComparisonHelper.Is2005EventTypesEqual));
                        // Order and Owner are written again from the Sql2005Trigger variables,
                        // replacing the values from the general block.
                        result.Set(DiffCode.Order, !ComparisonHelper.IsTriggerOrderEqual(src2005TRGR, dst2005TRGR));
                        result.Set(DiffCode.Owner, !ComparisonHelper.IsOwningPrincipalsEqual(src2005TRGR, dst2005TRGR));
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Functions at 2005 and later pass through general, aggregate, CLR and CLR table-valued
        /// blocks in turn. Each block only sets flags when both objects match its type.
        /// </summary>
        internal static DiffItem DetectDifferencesFunction(CatalogObject obj)
        {
            if (obj == null)
                return new DiffItem(false);

            // The shared flags come first. The function blocks below then write Body, ANSI,
            // Parameters, ReturnType, Owner and the assembly codes.
            DiffItem result = DetectDifferencesObject(obj);

            if (obj.CurrentProject.ComparisonCompatibilityLevel < SelsaRen.Common.Scripting.ServerCompatibilityLevel.SQL_2005
                && obj.CurrentProject.ComparisonCompatibilityLevel != SelsaRen.Common.Scripting.ServerCompatibilityLevel.UNDEFINED)
            {
                SqlFunction srcUDF = obj.SqlObject1 as SqlFunction;
                SqlFunction dstUDF = obj.SqlObject2 as SqlFunction;
                // Pre-2005 functions compare Body, ANSI and Parameters, with no return type or
                // owner.
                if (srcUDF != null && dstUDF != null)
                {
                    result.Set(DiffCode.Body, !ComparisonHelper.IsBodiesEqual(obj, srcUDF, dstUDF,obj.CurrentProject.Options));
                    result.Set(DiffCode.ANSI, !ComparisonHelper.IsAnsiEqual(srcUDF, dstUDF));
                    result.Set(DiffCode.Parameters, !ComparisonHelper.IsParametersEqual(srcUDF, dstUDF, obj));
                }
            }
            else
            {
                Sql2005Function src2005UDF = obj.SqlObject1 as Sql2005Function;
                Sql2005Function dst2005UDF = obj.SqlObject2 as Sql2005Function;
                // The general block needs both sides to be Sql2005Function. The specialized blocks
                // after it use their own casts.
                if (src2005UDF != null && dst2005UDF != null)
                {
                    // Body is compared with the project options, in the same way as the other
                    // module types.
                    result.Set(DiffCode.Body, !ComparisonHelper.IsBodiesEqual(obj, src2005UDF, dst2005UDF,obj.CurrentProject.Options));
                    // ANSI settings are not compared for assembly modules. Any ANSI flag from a
                    // previous step is left unchanged.
                    if (!(src2005UDF is ISql2005AssemblyModule))
                        result.Set(DiffCode.ANSI, !ComparisonHelper.IsAnsiEqual(src2005UDF, dst2005UDF));
                    // Parameters are compared whether or not the function is an assembly module.
                    result.Set(DiffCode.Parameters, !ComparisonHelper.IsParametersEqual(src2005UDF, dst2005UDF, obj));

                    // The return parameters take their function's formatter, so any later
                    // comparison that goes through the return parameter uses the same options as
                    // the function.
                    if (src2005UDF.ReturnParameter != null)
                        src2005UDF.ReturnParameter.Formater = src2005UDF.Formater;
                    if (dst2005UDF.ReturnParameter != null)
                        dst2005UDF.ReturnParameter.Formater = dst2005UDF.Formater;

                    //1. Check if return type is table, we use method for compare table type (cannot select nativeTypeID in CLR functions)
                    if ((string.Equals(src2005UDF.ReturnTypeDefinition, "[]")) || (string.Equals(dst2005UDF.ReturnTypeDefinition, "[]")))
                    {
                        //08.06.2013 table return type
                        if (src2005UDF.ReturnParameter != null && dst2005UDF.ReturnParameter != null)
                        {
                            // When either definition is "[]", ReturnType is decided by the return
                            // parameters' NativeTypeId, and only when both parameters exist.
                            // Otherwise ReturnType keeps its earlier value.
                            result.Set(DiffCode.ReturnType, !(src2005UDF.ReturnParameter.NativeTypeId == dst2005UDF.ReturnParameter.NativeTypeId));
                        }
                    }
                    else
                    {
                        // Otherwise the two return type definitions are compared with the !=
                        // operator, so any difference in that text counts.
                        result.Set(DiffCode.ReturnType, src2005UDF.ReturnTypeDefinition != dst2005UDF.ReturnTypeDefinition);
                    }

                    // Owner is compared through the shared helper in the general block. The later
                    // blocks replace it.
                    result.Set(DiffCode.Owner, !ComparisonHelper.IsOwningPrincipalsEqual(src2005UDF, dst2005UDF));
                }

                // The aggregate, CLR function and CLR table-valued function blocks run after the
                // general function block. Where an object matches several of these casts, the
                // later block's Assembly, ReturnType and Owner values win.
                Sql2005Aggregate src2005Aggreg = obj.SqlObject1 as Sql2005Aggregate;
                Sql2005Aggregate dst2005Aggreg = obj.SqlObject2 as Sql2005Aggregate;
                // Aggregates compare assembly name and class and their own return type definition,
                // but not an assembly method.
                if (src2005Aggreg != null && dst2005Aggreg != null)
                {
                    result.Set(DiffCode.Assembly, src2005Aggreg.AssemblyName != dst2005Aggreg.AssemblyName);
                    result.Set(DiffCode.AssemblyClass, src2005Aggreg.AssemblyClass != dst2005Aggreg.AssemblyClass);
                    result.Set(DiffCode.ReturnType, src2005Aggreg.ReturnTypeDefinition != dst2005Aggreg.ReturnTypeDefinition);
                    // Owner is computed from the general function variables, not from the
                    // aggregate casts.
                    result.Set(DiffCode.Owner, !ComparisonHelper.IsOwningPrincipalsEqual(src2005UDF, dst2005UDF));
                }

                Sql2005CLRFunction src2005CLRFunction = obj.SqlObject1 as Sql2005CLRFunction;
                Sql2005CLRFunction dst2005CLRFunction = obj.SqlObject2 as Sql2005CLRFunction;
                // CLR functions add AssemblyMethod to the set the aggregate block compares.
                if (src2005CLRFunction != null && dst2005CLRFunction != null)
                {
                    result.Set(DiffCode.Assembly, src2005CLRFunction.AssemblyName != dst2005CLRFunction.AssemblyName);
                    result.Set(DiffCode.AssemblyClass, src2005CLRFunction.AssemblyClass != dst2005CLRFunction.AssemblyClass);
                    result.Set(DiffCode.AssemblyMethod, src2005CLRFunction.AssemblyMethod != dst2005CLRFunction.AssemblyMethod);
                    // ReturnType here replaces the value from the general block, including one set
                    // through the "[]" path.
                    result.Set(DiffCode.ReturnType, src2005CLRFunction.ReturnTypeDefinition != dst2005CLRFunction.ReturnTypeDefinition);
                    // Owner again comes from the general function variables, so a CLR function
                    // leaves it as the general block's comparison would set it.
                    result.Set(DiffCode.Owner, !ComparisonHelper.IsOwningPrincipalsEqual(src2005UDF, dst2005UDF));
                }

                Sql2005CLRTableValuedFunction src2005CLRTvf = obj.SqlObject1 as Sql2005CLRTableValuedFunction;
                Sql2005CLRTableValuedFunction dst2005CLRTvf = obj.SqlObject2 as Sql2005CLRTableValuedFunction;
                // The CLR table-valued block is the last to write Assembly, ReturnType and Owner,
                // so its values win.
                if (src2005CLRTvf != null && dst2005CLRTvf != null)
                {
                    result.Set(DiffCode.Assembly, src2005CLRTvf.AssemblyName != dst2005CLRTvf.AssemblyName);
                    result.Set(DiffCode.AssemblyClass, src2005CLRTvf.AssemblyClass != dst2005CLRTvf.AssemblyClass);
                    result.Set(DiffCode.AssemblyMethod, src2005CLRTvf.AssemblyMethod != dst2005CLRTvf.AssemblyMethod);
                    // Method names are compared with the != operator, as in the CLR function
                    // block.
                    result.Set(DiffCode.ReturnType, src2005CLRTvf.ReturnTypeDefinition != dst2005CLRTvf.ReturnTypeDefinition);
                    // Owner is equal when both principals exist and their names match under the
                    // source formatter's case option, or when both principals are null. Exactly
                    // one null counts as a difference.
                    result.Set(DiffCode.Owner, !(src2005UDF.OwningPrincipal != null && dst2005UDF.OwningPrincipal != null ? src2005UDF.Formater.CaseOptedEqualNames(src2005UDF.OwningPrincipal.Name, dst2005UDF.OwningPrincipal.Name) : (src2005UDF.OwningPrincipal == null && dst2005UDF.OwningPrincipal == null)));

                    // Column order is compared from SQL 2008, or when the project reports 2008
                    // compatibility. The casts may yield null, and the helper then reports equal.
                    if (obj.CurrentProject.ComparisonCompatibilityLevel >= ServerCompatibilityLevel.SQL_2008 || obj.CurrentProject.IsSql2008Compatible)
                    { 
                        // The casts here are to the 2008 shape, separate from the 2005 casts that
                        // gated this block.
                        result.Set(DiffCode.ColumnOrder, !IsColumnOrderEqual(obj.SqlObject1 as Sql2008CLRTableValuedFunction, obj.SqlObject2 as Sql2008CLRTableValuedFunction));
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Compares the ORDER columns by position, so the same names in a different order count as
        /// different. For example, (a, b) against (b, a) returns false, and two empty lists return
        /// true. A null function on either side counts as equal.
        /// </summary>
        private static bool IsColumnOrderEqual(Sql2008CLRTableValuedFunction f1, Sql2008CLRTableValuedFunction f2)
        {
            if (f1 == null || f2 == null)
                return true;

            SubObjectsCollection srcCols = f1.OrderColumns;
            SubObjectsCollection dstCols = f2.OrderColumns;

            // A count mismatch returns false at once. For example, (a, b) against (a) never
            // reaches the loop.
            if (srcCols.Count != dstCols.Count)
                return false;

            // Case sensitivity follows the first function's formatter options only.
            StringComparison comparisonMode = (f1.Formater.Options.IgnoreCaseInNames ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal);

            // Positions are walked in step, and the first name mismatch returns false.
            for (int i = 0; i < srcCols.Count; i++)
            {
                // Each item is cast to Sql2008OrderColumn by position, and only Name takes part in
                // the comparison.
                Sql2008OrderColumn srcCol = srcCols[i] as Sql2008OrderColumn;
                Sql2008OrderColumn dstCol = dstCols[i] as Sql2008OrderColumn;
                if (string.Compare(srcCol.Name, dstCol.Name, comparisonMode) != 0)
                {
                    return false;
                }
            }

            // Reached when every position matched, which includes two empty lists.
            return true;
        }

        /// <summary>
        /// Views compare body, ANSI, statistics and indexes in both branches. The branch for 2005
        /// and later, which also takes UNDEFINED, adds owner and full-text index.
        /// </summary>
        internal static DiffItem DetectDifferencesView(CatalogObject obj)
        {
            if (obj == null)
                return new DiffItem(false);

            DiffItem result = DetectDifferencesObject(obj);

            if (obj.CurrentProject.ComparisonCompatibilityLevel < SelsaRen.Common.Scripting.ServerCompatibilityLevel.SQL_2005
                && obj.CurrentProject.ComparisonCompatibilityLevel != SelsaRen.Common.Scripting.ServerCompatibilityLevel.UNDEFINED)
            {
                SqlView srcView = obj.SqlObject1 as SqlView;
                SqlView dstView = obj.SqlObject2 as SqlView;

                // Both sides must be SqlView. A mixed pair keeps only the shared flags.
                if (srcView != null && dstView != null)
                {
                    result.Set(DiffCode.Body, !ComparisonHelper.IsBodiesEqual(obj, srcView, dstView,obj.CurrentProject.Options));
                    result.Set(DiffCode.ANSI, !ComparisonHelper.IsAnsiEqual(srcView, dstView));
                    // Statistics and indexes are compared with the CatalogObject passed along, as
                    // for tables.
                    result.Set(DiffCode.Statistics, !ComparisonHelper.IsStatisticsEqual(srcView, dstView, obj));
                    result.Set(DiffCode.Indexes, !ComparisonHelper.IsIndexesEqual(srcView, dstView, obj));
                }
            }
            else
            {
                Sql2005View src2005View = obj.SqlObject1 as Sql2005View;
                Sql2005View dst2005View = obj.SqlObject2 as Sql2005View;

                // Both sides must be Sql2005View for the six checks in this branch.
                if (src2005View != null && dst2005View != null)
                {
                    result.Set(DiffCode.Body, !ComparisonHelper.IsBodiesEqual(obj, src2005View, dst2005View,obj.CurrentProject.Options));
                    result.Set(DiffCode.ANSI, !ComparisonHelper.IsAnsiEqual(src2005View, dst2005View));
                    result.Set(DiffCode.Statistics, !ComparisonHelper.IsStatisticsEqual(src2005View, dst2005View, obj));
                    result.Set(DiffCode.Indexes, !ComparisonHelper.IsIndexesEqual(src2005View, dst2005View, obj));
                    result.Set(DiffCode.Owner, !ComparisonHelper.IsOwningPrincipalsEqual(src2005View, dst2005View));
                    // Full-text indexes take only the two views.
                    result.Set(DiffCode.FulltextIndex, !ComparisonHelper.IsFulltextIndexesEqual(src2005View, dst2005View));
                }
            }

            return result;
        }

        /// <summary>
        /// User checks run from SQL 2005 and for UNDEFINED. Pre-2005 users get only the shared
        /// flags.
        /// </summary>
        internal static DiffItem DetectDifferencesUser(CatalogObject obj)
        {
            if (obj == null)
                return new DiffItem(false);

            // The shared flags come first, and the user-specific checks below only add codes.
            DiffItem result = DetectDifferencesObject(obj);

            // UNDEFINED is taken in by name here. Any other level that is not SQL 2005 or later by
            // enum order skips the user checks.
            if (obj.CurrentProject.ComparisonCompatibilityLevel >= SelsaRen.Common.Scripting.ServerCompatibilityLevel.SQL_2005
                || obj.CurrentProject.ComparisonCompatibilityLevel == SelsaRen.Common.Scripting.ServerCompatibilityLevel.UNDEFINED)
            {
                Sql2005User src2005User = obj.SqlObject1 as Sql2005User;
                Sql2005User dst2005User = obj.SqlObject2 as Sql2005User;

                // Both sides must be Sql2005User for the schema and login checks.
                if (src2005User != null && dst2005User != null)
                {
                    // A null or empty default schema counts as "dbo". So a user with no default
                    // schema equals one whose default schema is "dbo".
                    string srcDefSchema = (String.IsNullOrEmpty(src2005User.DefaultSchemaName) ? "dbo" : src2005User.DefaultSchemaName);
                    string dstDefSchema = (String.IsNullOrEmpty(dst2005User.DefaultSchemaName) ? "dbo" : dst2005User.DefaultSchemaName);

                    // When names ignore case, both schema names are lowered before comparing, so
                    // "Sales" and "sales" are equal.
                    if (src2005User.Formater.Options.IgnoreCaseInNames)
                    {
                        // ToLower follows the current culture's casing rules.
                        result.Set(DiffCode.DefaultSchema, srcDefSchema.ToLower() != dstDefSchema.ToLower());
                    }
                    else
                    {
                        // Otherwise the strings are compared with !=, which is ordinal and
                        // case-sensitive, so "Sales" and "sales" differ.
                        result.Set(DiffCode.DefaultSchema, srcDefSchema != dstDefSchema);
                    }

                    // Login differences are not reported when either side is the "dbo" user,
                    // compared without regard to case, or when either database was loaded from a
                    // backup.
                    if
                        (
                        String.Compare(src2005User.Name, "dbo", StringComparison.OrdinalIgnoreCase) != 0 &&
                        String.Compare(dst2005User.Name, "dbo", StringComparison.OrdinalIgnoreCase) != 0 &&
                            obj.CurrentProject.SourceDatabase.DatabaseInfo.DiffSourceType != DiffDataSourceType.Backup &&
                            obj.CurrentProject.DestinationDatabase.DatabaseInfo.DiffSourceType != DiffDataSourceType.Backup
                            )
                    {
                        // Login names are always compared without regard to case, whatever the
                        // formatter option says.
                        result.Set(DiffCode.UserLogin, String.Compare(src2005User.Login, dst2005User.Login, StringComparison.OrdinalIgnoreCase) != 0);
                    }
                }
            }

            // When the login check is skipped, UserLogin keeps its value in the item the shared
            // check returned.
            return result;
        }

        /// <summary>
        /// Roles compare members below 2005. From 2005 on, the RoleType chooses between owner and
        /// members on one side and the default schema on the other.
        /// </summary>
        internal static DiffItem DetectDifferencesRole(CatalogObject obj)
        {
            if (obj == null)
                return new DiffItem(false);

            DiffItem result = DetectDifferencesObject(obj);

            // UNDEFINED goes to the 2005 branch, not the pre-2005 one.
            if (obj.CurrentProject.ComparisonCompatibilityLevel < SelsaRen.Common.Scripting.ServerCompatibilityLevel.SQL_2005
                && obj.CurrentProject.ComparisonCompatibilityLevel != SelsaRen.Common.Scripting.ServerCompatibilityLevel.UNDEFINED)
            {
                SqlRole srcSqlRole = obj.SqlObject1 as SqlRole;
                SqlRole dstSqlRole = obj.SqlObject2 as SqlRole;
                // Pre-2005 roles compare members only, and only when both sides are SqlRole.
                if (srcSqlRole != null && dstSqlRole != null)
                {
                    result.Set(DiffCode.Members, !ComparisonHelper.IsRoleMembersEqual(srcSqlRole, dstSqlRole));
                }
            }
            else
            {
                Sql2005Role src2005Role = obj.SqlObject1 as Sql2005Role;
                Sql2005Role dst2005Role = obj.SqlObject2 as Sql2005Role;
                // Both sides must be Sql2005Role, and only the source's RoleType is read to choose
                // the checks.
                if (src2005Role != null && dst2005Role != null)
                {
                    // Role type "R" selects owner and member checks. Any other role type compares
                    // only the default schema.
                    if (src2005Role.RoleType == "R")
                    {
                        // Owner differences are suppressed when the source role is a system
                        // object. Owner names here are compared exactly, not through the
                        // formatter's case option.
                        result.Set(DiffCode.Owner, !src2005Role.IsSystemObject && src2005Role.OwningPrincipalName != dst2005Role.OwningPrincipalName);
                        // Members are compared whatever the system-object state of the role.
                        result.Set(DiffCode.Members, !ComparisonHelper.IsRoleMembersEqual(src2005Role, dst2005Role));
                    }
                    else
                    {
                        // Unlike for users, no "dbo" substitution and no case option apply here.
                        result.Set(DiffCode.DefaultSchema, src2005Role.DefaultSchemaName != dst2005Role.DefaultSchemaName);
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Schemas compare only their owner beyond the shared flags. Pre-2005 projects that are not
        /// 2005-compatible get only the shared flags.
        /// </summary>
        internal static DiffItem DetectDifferencesSchema(CatalogObject obj)
        {
            if (obj == null)
                return new DiffItem(false);

            // The shared flags come first, and Owner is added below.
            DiffItem result = DetectDifferencesObject(obj);

            if (obj.CurrentProject.ComparisonCompatibilityLevel >= SelsaRen.Common.Scripting.ServerCompatibilityLevel.SQL_2005 || obj.CurrentProject.IsSql2005Compatible
                || obj.CurrentProject.ComparisonCompatibilityLevel == SelsaRen.Common.Scripting.ServerCompatibilityLevel.UNDEFINED)
            {
                Sql2005Schema src2005Schema = obj.SqlObject1 as Sql2005Schema;
                Sql2005Schema dst2005Schema = obj.SqlObject2 as Sql2005Schema;
                // Both sides must be Sql2005Schema for the owner check.
                if (src2005Schema != null && dst2005Schema != null)
                {
                    result.Set(DiffCode.Owner, !ComparisonHelper.IsOwningPrincipalsEqual(src2005Schema, dst2005Schema));
                }
            }
            return result;
        }

        /// <summary>
        /// XML schema collections compare their definition and owner from 2005, or for
        /// 2005-compatible projects. UNDEFINED is not named in the level test, unlike in the schema
        /// detector.
        /// </summary>
        internal static DiffItem DetectDifferencesXmlSchemaCollection(CatalogObject obj)
        {
            if (obj == null)
                return new DiffItem(false);

            DiffItem result = DetectDifferencesObject(obj);

            if (obj.CurrentProject.ComparisonCompatibilityLevel >= SelsaRen.Common.Scripting.ServerCompatibilityLevel.SQL_2005 || obj.CurrentProject.IsSql2005Compatible)
            {
                Sql2005XmlSchemaCollection src2005XmlScema = obj.SqlObject1 as Sql2005XmlSchemaCollection;
                Sql2005XmlSchemaCollection dst2005XmlScema = obj.SqlObject2 as Sql2005XmlSchemaCollection;
                if (src2005XmlScema != null && dst2005XmlScema != null)
                {
                    // Definitions are compared whole with the != operator.
                    result.Set(DiffCode.Definition, src2005XmlScema.Definition != dst2005XmlScema.Definition);
                    result.Set(DiffCode.Owner, !ComparisonHelper.IsOwningPrincipalsEqual(src2005XmlScema, dst2005XmlScema));
                }
            }
            return result;
        }

        /// <summary>
        /// Full-text catalogs take a 2005 branch or a pre-2005 branch. Both end with
        /// ExtendedProperties cleared when their casts succeed.
        /// </summary>
        internal static DiffItem DetectDifferencesFulltextCatalog(CatalogObject obj)
        {
            if (obj == null)
                return new DiffItem(false);

            DiffItem result = DetectDifferencesObject(obj);

            if (obj.CurrentProject.ComparisonCompatibilityLevel >= SelsaRen.Common.Scripting.ServerCompatibilityLevel.SQL_2005 || obj.CurrentProject.IsSql2005Compatible)
            {
                Sql2005FulltextCatalog src2005FulltextCatalog = obj.SqlObject1 as Sql2005FulltextCatalog;
                Sql2005FulltextCatalog dst2005FulltextCatalog = obj.SqlObject2 as Sql2005FulltextCatalog;
                if (src2005FulltextCatalog != null && dst2005FulltextCatalog != null)
                {
                    // If either side is a 2008 full-text catalog, path and data space are never
                    // reported as differences.
                    if (obj.SqlObject1 is Sql2008FulltextCatalog || obj.SqlObject2 is Sql2008FulltextCatalog)
                    {
                        // These two writes replace any earlier value, so a path or file-group
                        // change cannot show when a 2008 catalog is on either side.
                        result.Set(DiffCode.Path, false);
                        result.Set(DiffCode.DataSpace, false);
                    }
                    else
                    {
                        // Path and file-group names are compared with the != operator.
                        result.Set(DiffCode.Path, src2005FulltextCatalog.FulltextCatalogPath != dst2005FulltextCatalog.FulltextCatalogPath);
                        result.Set(DiffCode.DataSpace, src2005FulltextCatalog.FileGroupName != dst2005FulltextCatalog.FileGroupName);
                    }
                    // Default and AccentSensitivity are true when the two booleans differ.
                    result.Set(DiffCode.Default, !(src2005FulltextCatalog.IsDefault == dst2005FulltextCatalog.IsDefault));
                    result.Set(DiffCode.AccentSensitivity, !(src2005FulltextCatalog.IsAccentSensitivityOn == dst2005FulltextCatalog.IsAccentSensitivityOn));
                    result.Set(DiffCode.Owner, !ComparisonHelper.IsOwningPrincipalsEqual(src2005FulltextCatalog, dst2005FulltextCatalog));
                    // ExtendedProperties is forced off for full-text catalogs and overrides the
                    // result of the shared check. This only happens when both casts succeed.
                    result.Set(DiffCode.ExtendedProperties, false);
                }
            }
            else
            {
                // The pre-2005 branch compares the path alone.
                SqlFulltextCatalog srcFulltextCatalog = obj.SqlObject1 as SqlFulltextCatalog;
                SqlFulltextCatalog dstFulltextCatalog = obj.SqlObject2 as SqlFulltextCatalog;
                if (srcFulltextCatalog != null && dstFulltextCatalog != null)
                {
                    result.Set(DiffCode.Path, srcFulltextCatalog.FulltextCatalogPath != dstFulltextCatalog.FulltextCatalogPath);
                    // The pre-2005 branch clears ExtendedProperties in the same way, but only when
                    // both objects are SqlFulltextCatalog.
                    result.Set(DiffCode.ExtendedProperties, false);
                }
            }

            return result;
        }

        internal static DiffItem DetectDifferencesSynonym(CatalogObject obj)
        {
            if (obj == null)
                return new DiffItem(false);

            // The shared flags come first, and base object and owner are added below.
            DiffItem result = DetectDifferencesObject(obj);

            if (obj.CurrentProject.ComparisonCompatibilityLevel >= SelsaRen.Common.Scripting.ServerCompatibilityLevel.SQL_2005
                || obj.CurrentProject.IsSql2005Compatible
                || obj.CurrentProject.ComparisonCompatibilityLevel == SelsaRen.Common.Scripting.ServerCompatibilityLevel.UNDEFINED)
            {
                Sql2005Synonym src2005Synonym = obj.SqlObject1 as Sql2005Synonym;
                Sql2005Synonym dst2005Synonym = obj.SqlObject2 as Sql2005Synonym;
                // Both sides must be Sql2005Synonym. The level test names UNDEFINED as well as the
                // 2005 level and the compatibility flag.
                if (src2005Synonym != null && dst2005Synonym != null)
                {
                    // The base object name helper also receives the CatalogObject.
                    result.Set(DiffCode.BaseObject, !ComparisonHelper.IsSynonymBaseObjectNameEqual(src2005Synonym, dst2005Synonym, obj));
                    result.Set(DiffCode.Owner, !ComparisonHelper.IsOwningPrincipalsEqual(src2005Synonym, dst2005Synonym));
                }
            }

            return result;
        }

        internal static DiffItem DetectDifferencesExternalDataSource(CatalogObject obj)
        {
            if (obj == null)
                return new DiffItem(false);

            // The shared flags come first, and the five source settings below only add codes.
            DiffItem result = DetectDifferencesObject(obj);

            // The less-than-or-equal test takes in every level ordered at or below UNDEFINED,
            // along with 2016 and later and 2016-compatible projects.
            if (obj.CurrentProject.ComparisonCompatibilityLevel >= SelsaRen.Common.Scripting.ServerCompatibilityLevel.SQL_2016 || obj.CurrentProject.IsSql2016Compatible
                || obj.CurrentProject.ComparisonCompatibilityLevel <= SelsaRen.Common.Scripting.ServerCompatibilityLevel.UNDEFINED)
            {
                Sql2016ExternalDataSource src2016externalDataSource = obj.SqlObject1 as Sql2016ExternalDataSource;
                Sql2016ExternalDataSource dst2016externalDataSource = obj.SqlObject2 as Sql2016ExternalDataSource;
                // Both sides must be Sql2016ExternalDataSource. Each setting below is compared
                // with the != operator and gets its own code.
                if (src2016externalDataSource != null && dst2016externalDataSource != null)
                {
                    result.Set(DiffCode.CredentialName, src2016externalDataSource.CredentialName != dst2016externalDataSource.CredentialName);
                    result.Set(DiffCode.DatabaseName, src2016externalDataSource.DatabaseName != dst2016externalDataSource.DatabaseName);
                    result.Set(DiffCode.Location, src2016externalDataSource.Location != dst2016externalDataSource.Location);
                    result.Set(DiffCode.ResourceManagerLocation, src2016externalDataSource.ResourceManagerLocation != dst2016externalDataSource.ResourceManagerLocation);
                    result.Set(DiffCode.ShardMapName, src2016externalDataSource.ShardMapName != dst2016externalDataSource.ShardMapName);
                }
            }

            return result;
        }

        internal static DiffItem DetectDifferencesExternalFileFormat(CatalogObject obj)
        {
            if (obj == null)
                return new DiffItem(false);

            // The level test below matches the one for external data sources.
            DiffItem result = DetectDifferencesObject(obj);

            if (obj.CurrentProject.ComparisonCompatibilityLevel >= SelsaRen.Common.Scripting.ServerCompatibilityLevel.SQL_2016 || obj.CurrentProject.IsSql2016Compatible
                || obj.CurrentProject.ComparisonCompatibilityLevel <= SelsaRen.Common.Scripting.ServerCompatibilityLevel.UNDEFINED)
            {
                Sql2016ExternalFileFormat src2016externalFileFormat = obj.SqlObject1 as Sql2016ExternalFileFormat;
                Sql2016ExternalFileFormat dst2016externalFileFormat = obj.SqlObject2 as Sql2016ExternalFileFormat;
                // Both sides must be Sql2016ExternalFileFormat. The nine settings below are
                // compared one code each.
                if (src2016externalFileFormat != null && dst2016externalFileFormat != null)
                {
                    result.Set(DiffCode.DataCompression, src2016externalFileFormat.DataCompression != dst2016externalFileFormat.DataCompression);
                    result.Set(DiffCode.DateFormat, src2016externalFileFormat.DateFormat != dst2016externalFileFormat.DateFormat);
                    result.Set(DiffCode.Encoding, src2016externalFileFormat.Encoding != dst2016externalFileFormat.Encoding);
                    result.Set(DiffCode.FieldTerminator, src2016externalFileFormat.FieldTerminator != dst2016externalFileFormat.FieldTerminator);
                    result.Set(DiffCode.FormatType, src2016externalFileFormat.FormatType != dst2016externalFileFormat.FormatType);
                    result.Set(DiffCode.RowTerminator, src2016externalFileFormat.RowTerminator != dst2016externalFileFormat.RowTerminator);
                    result.Set(DiffCode.SerdeMethod, src2016externalFileFormat.SerdeMethod != dst2016externalFileFormat.SerdeMethod);
                    result.Set(DiffCode.StringDelimiter, src2016externalFileFormat.StringDelimiter != dst2016externalFileFormat.StringDelimiter);
                    // UseTypeDefault is true when the two values differ.
                    result.Set(DiffCode.UseTypeDefault, !(src2016externalFileFormat.UseTypeDefault == dst2016externalFileFormat.UseTypeDefault));
                }
            }

            return result;
        }

        internal static DiffItem DetectDifferencesSecurityPolicy(CatalogObject obj)
        {
            if (obj == null)
                return new DiffItem(false);

            // The shared flags come first, and the four policy codes below only add to them.
            DiffItem result = DetectDifferencesObject(obj);

            if (obj.CurrentProject.ComparisonCompatibilityLevel >= SelsaRen.Common.Scripting.ServerCompatibilityLevel.SQL_2016 || obj.CurrentProject.IsSql2016Compatible
                || obj.CurrentProject.ComparisonCompatibilityLevel <= SelsaRen.Common.Scripting.ServerCompatibilityLevel.UNDEFINED)
            {
                Sql2016SecurityPolicy src2016SecurityPolicy = obj.SqlObject1 as Sql2016SecurityPolicy;
                Sql2016SecurityPolicy dst2016SecurityPolicy = obj.SqlObject2 as Sql2016SecurityPolicy;
                // Both sides must be Sql2016SecurityPolicy for the predicate and state checks.
                if (src2016SecurityPolicy != null && dst2016SecurityPolicy != null)
                {
                    // Predicates go through a helper that takes the CatalogObject as its first
                    // argument.
                    result.Set(DiffCode.SecurityPolicyPredicate, !ComparisonHelper.IsSecurityPolicyPredicatesEqual(obj, src2016SecurityPolicy, dst2016SecurityPolicy));
                    result.Set(DiffCode.SecurityPolicyNotForReplication, !(src2016SecurityPolicy.NotForReplication == dst2016SecurityPolicy.NotForReplication));
                    // SecurityPolicyState is true when exactly one policy is enabled.
                    result.Set(DiffCode.SecurityPolicyState, !(src2016SecurityPolicy.IsEnabled == dst2016SecurityPolicy.IsEnabled));
                    result.Set(DiffCode.SecurityPolicySchemabinding, !(src2016SecurityPolicy.IsSchemabindingEnabled == dst2016SecurityPolicy.IsSchemabindingEnabled));
                }
            }

            return result;
        }

        internal static DiffItem DetectDifferencesDatabaseScopedCredential(CatalogObject obj)
        {
            if (obj == null)
                return new DiffItem(false);

            // Database-scoped credentials compare only the credential identity beyond the shared
            // flags.
            DiffItem result = DetectDifferencesObject(obj);

            if (obj.CurrentProject.ComparisonCompatibilityLevel >= SelsaRen.Common.Scripting.ServerCompatibilityLevel.SQL_2016 || obj.CurrentProject.IsSql2016Compatible
                || obj.CurrentProject.ComparisonCompatibilityLevel <= SelsaRen.Common.Scripting.ServerCompatibilityLevel.UNDEFINED)
            {
                Sql2016DatabaseScopedCredential src2016databaseScopedCredential = obj.SqlObject1 as Sql2016DatabaseScopedCredential;
                Sql2016DatabaseScopedCredential dst2016databaseScopedCredential = obj.SqlObject2 as Sql2016DatabaseScopedCredential;
                if (src2016databaseScopedCredential != null && dst2016databaseScopedCredential != null)
                {
                    // Identities are compared with the != operator.
                    result.Set(DiffCode.CredentialIdentity, src2016databaseScopedCredential.CredentialIdentity != dst2016databaseScopedCredential.CredentialIdentity);
                }
            }

            return result;
        }

        internal static DiffItem DetectDifferencesExternalResourcePool(CatalogObject obj)
        {
            if (obj == null)
                return new DiffItem(false);

            // The shared flags come first, and the pool settings below only add codes.
            DiffItem result = DetectDifferencesObject(obj);

            if (obj.CurrentProject.ComparisonCompatibilityLevel >= SelsaRen.Common.Scripting.ServerCompatibilityLevel.SQL_2016 || obj.CurrentProject.IsSql2016Compatible
                || obj.CurrentProject.ComparisonCompatibilityLevel <= SelsaRen.Common.Scripting.ServerCompatibilityLevel.UNDEFINED)
            {
                Sql2016ExternalResourcePool src2016resourcePool = obj.SqlObject1 as Sql2016ExternalResourcePool;
                Sql2016ExternalResourcePool dst2016resourcePool = obj.SqlObject2 as Sql2016ExternalResourcePool;
                if (src2016resourcePool != null && dst2016resourcePool != null)
                {
                    // MaxCpuPercent, MaxMemoryPercent and MaxProcesses each get a plain !=
                    // comparison.
                    result.Set(DiffCode.MaxCpuPercent, src2016resourcePool.MaxCpuPercent != dst2016resourcePool.MaxCpuPercent);
                    // When either affinity is null, the comparison is by reference. Two nulls are
                    // equal, and a null against a value is a difference.
                    if (src2016resourcePool.Affinity == null || dst2016resourcePool.Affinity == null)
                    {
                        result.Set(DiffCode.Affinity, src2016resourcePool.Affinity != dst2016resourcePool.Affinity);
                    }
                    else
                    {
                        // With both affinities present, only the CPU mask and processor group
                        // decide.
                        result.Set(DiffCode.Affinity, src2016resourcePool.Affinity.CpuMask != dst2016resourcePool.Affinity.CpuMask || src2016resourcePool.Affinity.ProcessorGroup != dst2016resourcePool.Affinity.ProcessorGroup);
                    }
                    //affinity doesn't need to be compared beside the cpu mask and amount of cores since node group/affinity is not a part of external resource pool
                    result.Set(DiffCode.MaxMemoryPercent, src2016resourcePool.MaxMemoryPercent != dst2016resourcePool.MaxMemoryPercent);
                    // MaxProcesses is written after the affinity check, and no later step changes
                    // it.
                    result.Set(DiffCode.MaxProcesses, src2016resourcePool.MaxProcesses != dst2016resourcePool.MaxProcesses);
                }
            }

            return result;
        }

        /// <summary>
        /// DDL trigger checks run from 2005, for 2005-compatible projects and for UNDEFINED.
        /// </summary>
        internal static DiffItem DetectDifferencesDDLTrigger(CatalogObject obj)
        {
            if (obj == null)
                return new DiffItem(false);

            // The shared flags come first. The CLR block below replaces Owner and Order when it
            // runs.
            DiffItem result = DetectDifferencesObject(obj);

            if (obj.CurrentProject.ComparisonCompatibilityLevel >= SelsaRen.Common.Scripting.ServerCompatibilityLevel.SQL_2005 || obj.CurrentProject.IsSql2005Compatible
                || obj.CurrentProject.ComparisonCompatibilityLevel == SelsaRen.Common.Scripting.ServerCompatibilityLevel.UNDEFINED)
            {
                Sql2005DDLTrigger src2005DDLTrigger = obj.SqlObject1 as Sql2005DDLTrigger;
                Sql2005DDLTrigger dst2005DDLTrigger = obj.SqlObject2 as Sql2005DDLTrigger;
                // Both sides must be Sql2005DDLTrigger for the body, ANSI, state, owner, order and
                // event-type checks.
                if (src2005DDLTrigger != null && dst2005DDLTrigger != null)
                {
                    // This holds whether the bodies are equal. Event types and order are compared
                    // below only when the bodies differ, so equal bodies leave those two flags as
                    // the base check left them.
                    bool encryptedFullModules = ComparisonHelper.IsBodiesEqual(obj, src2005DDLTrigger, dst2005DDLTrigger,obj.CurrentProject.Options);

                    // The variable holds body equality, so Body is set from its negation.
                    result.Set(DiffCode.Body, !encryptedFullModules);
                    result.Set(DiffCode.ANSI, !ComparisonHelper.IsAnsiEqual(src2005DDLTrigger, dst2005DDLTrigger));
                    // Disabled is true when exactly one trigger is disabled.
                    result.Set(DiffCode.Disabled, !(src2005DDLTrigger.IsDisabled == dst2005DDLTrigger.IsDisabled));
                    result.Set(DiffCode.Owner, !ComparisonHelper.IsOwningPrincipalsEqual(src2005DDLTrigger, dst2005DDLTrigger));
                    if (!encryptedFullModules)
                    {
                        // The order and event-type helpers are given the comparison level as an
                        // argument.
                        result.Set(DiffCode.Order, !ComparisonHelper.IsDDLTriggerOrderEqual(src2005DDLTrigger, dst2005DDLTrigger, obj, obj.CurrentProject.ComparisonCompatibilityLevel));
                        
                        // Event types use IsEventTypesCollectionsEqual, with Is2005EventTypesEqual
                        // as the item comparer.
                        result.Set(DiffCode.EventTypes, !ComparisonHelper.IsEventTypesCollectionsEqual(src2005DDLTrigger.EventTypes, dst2005DDLTrigger.EventTypes, obj, obj.CurrentProject.ComparisonCompatibilityLevel, ComparisonHelper.Is2005EventTypesEqual));
                    }

                }

                // For a CLR DDL trigger, owner and order are read through the 2005 DDL-trigger
                // casts, so both checks depend on the object also being a Sql2005DDLTrigger.
                Sql2005CLRDDLTrigger src2005CLRDDLTrigger = obj.SqlObject1 as Sql2005CLRDDLTrigger;
                Sql2005CLRDDLTrigger dst2005CLRDDLTrigger = obj.SqlObject2 as Sql2005CLRDDLTrigger;
                // The CLR block runs after the general block, so its Owner and Order replace the
                // general ones. Order is written here whatever the body comparison found.
                if (src2005CLRDDLTrigger != null && dst2005CLRDDLTrigger != null)
                {
                    // Assembly, class and method names are compared with the != operator.
                    result.Set(DiffCode.Assembly, src2005CLRDDLTrigger.AssemblyName != dst2005CLRDDLTrigger.AssemblyName);
                    result.Set(DiffCode.AssemblyClass, src2005CLRDDLTrigger.AssemblyClass != dst2005CLRDDLTrigger.AssemblyClass);
                    result.Set(DiffCode.AssemblyMethod, src2005CLRDDLTrigger.AssemblyMethod != dst2005CLRDDLTrigger.AssemblyMethod);
                    result.Set(DiffCode.Owner, !ComparisonHelper.IsOwningPrincipalsEqual(src2005DDLTrigger, dst2005DDLTrigger));
                    result.Set(DiffCode.Order, !ComparisonHelper.IsDDLTriggerOrderEqual(src2005DDLTrigger, dst2005DDLTrigger, obj, obj.CurrentProject.ComparisonCompatibilityLevel));
                }
            }

            return result;
        }

        /// <summary>
        /// Partition functions compare parameter type, boundary values and range side from 2005, or
        /// for 2005-compatible projects.
        /// </summary>
        internal static DiffItem DetectDifferencesPartitionFunction(CatalogObject obj)
        {
            if (obj == null)
                return new DiffItem(false);

            DiffItem result = DetectDifferencesObject(obj);

            if (obj.CurrentProject.ComparisonCompatibilityLevel >= SelsaRen.Common.Scripting.ServerCompatibilityLevel.SQL_2005 || obj.CurrentProject.IsSql2005Compatible)
            {
                Sql2005PartitionFunction src2005PF = obj.SqlObject1 as Sql2005PartitionFunction;
                Sql2005PartitionFunction dst2005PF = obj.SqlObject2 as Sql2005PartitionFunction;
                if (src2005PF != null && dst2005PF != null)
                {
                    // The parameter type is compared as its TypeStatement with the != operator.
                    result.Set(DiffCode.ParameterType, src2005PF.TypeStatement != dst2005PF.TypeStatement);
                    // Boundary values are compared as their ColList text, so any difference in
                    // that text, including order, counts.
                    result.Set(DiffCode.BoundaryValues, src2005PF.BoundaryValues.ColList != dst2005PF.BoundaryValues.ColList);
                    // Range is true when one function puts its boundary values on the right and
                    // the other does not.
                    result.Set(DiffCode.Range, !(src2005PF.BoundaryValueOnRight == dst2005PF.BoundaryValueOnRight));
                }
            }

            return result;
        }

        internal static DiffItem DetectDifferencesPartitionScheme(CatalogObject obj)
        {
            if (obj == null)
                return new DiffItem(false);

            // The shared flags come first, and the partition function and file groups are added
            // below.
            DiffItem result = DetectDifferencesObject(obj);

            if (obj.CurrentProject.ComparisonCompatibilityLevel >= SelsaRen.Common.Scripting.ServerCompatibilityLevel.SQL_2005 || obj.CurrentProject.IsSql2005Compatible)
            {
                Sql2005PartitionScheme src2005PS = obj.SqlObject1 as Sql2005PartitionScheme;
                Sql2005PartitionScheme dst2005PS = obj.SqlObject2 as Sql2005PartitionScheme;
                // Both sides must be Sql2005PartitionScheme for either check.
                if (src2005PS != null && dst2005PS != null)
                {
                    // Exactly one missing partition function is a difference. Two missing
                    // functions leave the flag as it was. Two present functions are compared by
                    // name using the source formatter's case option.
                    if ((src2005PS.PartitionFunction == null && dst2005PS.PartitionFunction != null)
                         || (src2005PS.PartitionFunction != null && dst2005PS.PartitionFunction == null))
                    {
                        result.Set(DiffCode.PartitionFunction, true);
                    }
                    else if (src2005PS.PartitionFunction != null && dst2005PS.PartitionFunction != null)
                    {
                        result.Set(DiffCode.PartitionFunction, !src2005PS.Formater.CaseOptedEqualNames(src2005PS.PartitionFunction.Name, dst2005PS.PartitionFunction.Name));
                    }

                    // File groups are compared through a helper whatever the partition-function
                    // result was.
                    result.Set(DiffCode.FileGroups, !ComparisonHelper.IsPartitionSchemeFileGroupsEqual(src2005PS, dst2005PS, obj));
                }
            }

            return result;
        }

        internal static DiffItem DetectDifferencesService(CatalogObject obj)
        {
            if (obj == null)
                return new DiffItem(false);

            // The shared flags come first, and queue, contracts and owner are added below.
            DiffItem result = DetectDifferencesObject(obj);

            if (obj.CurrentProject.ComparisonCompatibilityLevel >= SelsaRen.Common.Scripting.ServerCompatibilityLevel.SQL_2005 || obj.CurrentProject.IsSql2005Compatible)
            {
                Sql2005Service src2005S = obj.SqlObject1 as Sql2005Service;
                Sql2005Service dst2005S = obj.SqlObject2 as Sql2005Service;
                // Both sides must be Sql2005Service for any service check.
                if (src2005S != null && dst2005S != null)
                {
                    // Two missing queues are equal and one missing queue is a difference. Two
                    // present queues are compared by name with the source formatter's case option.
                    if (src2005S.Queue == null || dst2005S.Queue == null)
                    {
                        if (src2005S.Queue == null && dst2005S.Queue == null)
                        {
                            result.Set(DiffCode.Queue, false);
                        }
                        else
                        {
                            result.Set(DiffCode.Queue, true);
                        }
                    }
                    else
                    {
                        result.Set(DiffCode.Queue, !src2005S.Formater.CaseOptedEqualNames(src2005S.Queue.Name, dst2005S.Queue.Name));
                    }

                    // Contracts go through the columns-collection helper, with
                    // Is2005ContractInServicesEqual as the item comparer.
                    result.Set(DiffCode.Contracts, !ComparisonHelper.IsColumnsCollectionsEqual(src2005S.Contracts, dst2005S.Contracts, obj, ComparisonHelper.Is2005ContractInServicesEqual));
                    // Owner is compared through the shared owning-principal helper.
                    result.Set(DiffCode.Owner, !ComparisonHelper.IsOwningPrincipalsEqual(src2005S, dst2005S));
                }
            }

            return result;
        }

        internal static DiffItem DetectDifferencesRoute(CatalogObject obj)
        {
            if (obj == null)
                return new DiffItem(false);

            // The shared flags come first, and the route settings below only add codes.
            DiffItem result = DetectDifferencesObject(obj);

            if (obj.CurrentProject.ComparisonCompatibilityLevel >= SelsaRen.Common.Scripting.ServerCompatibilityLevel.SQL_2005 || obj.CurrentProject.IsSql2005Compatible)
            {
                Sql2005Route src2005R = obj.SqlObject1 as Sql2005Route;
                Sql2005Route dst2005R = obj.SqlObject2 as Sql2005Route;
                if (src2005R != null && dst2005R != null)
                {
                    // Remote service, broker instance, address and mirror address are each
                    // compared with the != operator, while lifetime goes through
                    // IsRouteLifetimeEqual.
                    result.Set(DiffCode.RemoteService, src2005R.RemoteServiceName != dst2005R.RemoteServiceName);
                    result.Set(DiffCode.BrokerInstance, src2005R.BrokerInstance != dst2005R.BrokerInstance);
                    // Lifetimes are passed to the helper as values, not as the two routes.
                    result.Set(DiffCode.Lifetime, !ComparisonHelper.IsRouteLifetimeEqual(src2005R.Lifetime, dst2005R.Lifetime));
                    result.Set(DiffCode.Address, src2005R.Address != dst2005R.Address);
                    result.Set(DiffCode.MirrorAddress, src2005R.MirrorAddress != dst2005R.MirrorAddress);
                    result.Set(DiffCode.Owner, !ComparisonHelper.IsOwningPrincipalsEqual(src2005R, dst2005R));
                }
            }

            return result;
        }

        internal static DiffItem DetectDifferencesQueue(CatalogObject obj)
        {
            if (obj == null)
                return new DiffItem(false);

            // The shared flags come first, and the queue settings below only add codes.
            DiffItem result = DetectDifferencesObject(obj);

            if (obj.CurrentProject.ComparisonCompatibilityLevel >= SelsaRen.Common.Scripting.ServerCompatibilityLevel.SQL_2005 || obj.CurrentProject.IsSql2005Compatible)
            {
                Sql2005Queue src2005Q = obj.SqlObject1 as Sql2005Queue;
                Sql2005Queue dst2005Q = obj.SqlObject2 as Sql2005Queue;
                if (src2005Q != null && dst2005Q != null)
                {
                    // Status follows whether enqueue is enabled and Retention whether retention is
                    // enabled, and each is true when the two sides differ.
                    result.Set(DiffCode.Status, !(src2005Q.IsEnqueueEnabled == dst2005Q.IsEnqueueEnabled));
                    result.Set(DiffCode.Retention, !(src2005Q.IsRetentionEnabled == dst2005Q.IsRetentionEnabled));

                    // Activation is compared only when at least one side has an activation
                    // procedure name. Otherwise Activation keeps its earlier value. Both
                    // ActivationProcedure values are read for Length here, so neither may be null.
                    if (src2005Q.ActivationProcedure.Length > 0 || dst2005Q.ActivationProcedure.Length > 0)
                    {
                        // Activation differs if any one of these differs: the enabled state, the
                        // procedure name (exact match), the max readers, or the execute-as
                        // principal. The principal is compared like an owner: both null counts as
                        // equal.
                        result.Set(DiffCode.Activation, !(
                                                src2005Q.IsActivationEnabled == dst2005Q.IsActivationEnabled
                                                && src2005Q.ActivationProcedure == dst2005Q.ActivationProcedure
                                                && src2005Q.MaxReaders == dst2005Q.MaxReaders
                                                && (src2005Q.ExecuteAsPrincipal != null && dst2005Q.ExecuteAsPrincipal != null ? src2005Q.Formater.CaseOptedEqualNames(src2005Q.ExecuteAsPrincipal.Name, dst2005Q.ExecuteAsPrincipal.Name) : (src2005Q.ExecuteAsPrincipal == null && dst2005Q.ExecuteAsPrincipal == null))
                                            )
                                        );
                    }
                    // DataSpace compares the data space names with the != operator.
                    result.Set(DiffCode.DataSpace, src2005Q.DataSpaceName != dst2005Q.DataSpaceName);
                    result.Set(DiffCode.Owner, !ComparisonHelper.IsOwningPrincipalsEqual(src2005Q, dst2005Q));
                }

                Sql2012Queue src2012Q = obj.SqlObject1 as Sql2012Queue;
                Sql2012Queue dst2012Q = obj.SqlObject2 as Sql2012Queue;
                // The poison-message check needs both sides to be Sql2012Queue and the project
                // level to be at least SQL 2012.
                if (src2012Q != null && dst2012Q != null && obj.CurrentProject.ComparisonCompatibilityLevel >= ServerCompatibilityLevel.SQL_2012)
                {
                    result.Set(DiffCode.PoisonMessageHandling, !(src2012Q.IsPoisonMessageHandlingEnabled == dst2012Q.IsPoisonMessageHandlingEnabled));
                }
            }

            return result;
        }

        internal static DiffItem DetectDifferencesMessageType(CatalogObject obj)
        {
            if (obj == null)
                return new DiffItem(false);

            // The shared flags come first, and validation, schema collection and owner are added
            // below.
            DiffItem result = DetectDifferencesObject(obj);

            if (obj.CurrentProject.ComparisonCompatibilityLevel >= SelsaRen.Common.Scripting.ServerCompatibilityLevel.SQL_2005 || obj.CurrentProject.IsSql2005Compatible)
            {
                Sql2005MessageType src2005MT = obj.SqlObject1 as Sql2005MessageType;
                Sql2005MessageType dst2005MT = obj.SqlObject2 as Sql2005MessageType;
                if (src2005MT != null && dst2005MT != null)
                {
                    // Validation is compared as its text with the != operator.
                    result.Set(DiffCode.Validation, src2005MT.ValidationText != dst2005MT.ValidationText);
                    // Exactly one null schema collection is a difference, and two nulls are equal.
                    // Two present collections are compared by name under the source formatter's
                    // case option.
                    result.Set(DiffCode.XmlSchemaCollection, ((src2005MT.XmlSchemaCollection == null || dst2005MT.XmlSchemaCollection == null) && src2005MT.XmlSchemaCollection != dst2005MT.XmlSchemaCollection)
                        || (src2005MT.XmlSchemaCollection != null && dst2005MT.XmlSchemaCollection != null && !src2005MT.Formater.CaseOptedEqualNames(src2005MT.XmlSchemaCollection.Name, dst2005MT.XmlSchemaCollection.Name)));
                    // Owner is compared through the shared owning-principal helper.
                    result.Set(DiffCode.Owner, !ComparisonHelper.IsOwningPrincipalsEqual(src2005MT, dst2005MT));
                }
            }

            return result;
        }

        internal static DiffItem DetectDifferencesContract(CatalogObject obj)
        {
            if (obj == null)
                return new DiffItem(false);

            // The shared flags come first, and message types and owner are added below.
            DiffItem result = DetectDifferencesObject(obj);

            if (obj.CurrentProject.ComparisonCompatibilityLevel >= SelsaRen.Common.Scripting.ServerCompatibilityLevel.SQL_2005 || obj.CurrentProject.IsSql2005Compatible)
            {
                Sql2005Contract src2005C = obj.SqlObject1 as Sql2005Contract;
                Sql2005Contract dst2005C = obj.SqlObject2 as Sql2005Contract;
                if (src2005C != null && dst2005C != null)
                {
                    // Message types are compared as ColList text in the same way.
                    result.Set(DiffCode.MessageTypes, src2005C.MessageTypes.ColList != dst2005C.MessageTypes.ColList);
                    // Owner is compared through the shared owning-principal helper.
                    result.Set(DiffCode.Owner, !ComparisonHelper.IsOwningPrincipalsEqual(src2005C, dst2005C));
                }
            }

            return result;
        }

        internal static DiffItem DetectDifferencesAssembly(CatalogObject obj)
        {
            if (obj == null)
                return new DiffItem(false);

            // The shared flags come first, and the assembly settings below only add codes.
            DiffItem result = DetectDifferencesObject(obj);

            if (obj.CurrentProject.ComparisonCompatibilityLevel >= SelsaRen.Common.Scripting.ServerCompatibilityLevel.SQL_2005 || obj.CurrentProject.IsSql2005Compatible)
            {
                Sql2005Assembly src2005A = obj.SqlObject1 as Sql2005Assembly;
                Sql2005Assembly dst2005A = obj.SqlObject2 as Sql2005Assembly;
                if (src2005A != null && dst2005A != null)
                {
                    // CLR names are compared only when both are non-empty. Otherwise CLRName keeps
                    // its earlier value.
                    if (!String.IsNullOrEmpty(src2005A.ClrName) && !String.IsNullOrEmpty(dst2005A.ClrName))
                    {
                        // CLR names are compared with the != operator when both are present.
                        result.Set(DiffCode.CLRName, src2005A.ClrName != dst2005A.ClrName);
                    }
                    // If either assembly lists files, the file lists are compared. The manifest
                    // file name is compared only when both lists are empty.
                    if (src2005A.Files.Count > 0 || dst2005A.Files.Count > 0)
                    {
                        // For example, a source with two files and a destination with none
                        // compares the file lists and leaves ManifestFile unset.
                        result.Set(DiffCode.Files, !ComparisonHelper.Is2005AssemblyFilesEqual(src2005A, dst2005A, obj));
                    }
                    else
                    {
                        // Manifest file names are compared with the != operator.
                        result.Set(DiffCode.ManifestFile, src2005A.ManifestFileName != dst2005A.ManifestFileName);                        
                    }
                    // PermissionSet is true when the two permission sets differ.
                    result.Set(DiffCode.PermissionSet, !(src2005A.PermissionSet == dst2005A.PermissionSet));
                    result.Set(DiffCode.Owner, !ComparisonHelper.IsOwningPrincipalsEqual(src2005A, dst2005A));
                }
            }
            return result;
        }

        internal static DiffItem DetectDifferencesEventNotification(CatalogObject obj)
        {
            if (obj == null)
                return new DiffItem(false);

            // The shared flags come first, and the notification settings below only add codes.
            DiffItem result = DetectDifferencesObject(obj);

            if (obj.CurrentProject.ComparisonCompatibilityLevel >= SelsaRen.Common.Scripting.ServerCompatibilityLevel.SQL_2005 || obj.CurrentProject.IsSql2005Compatible)
            {
                Sql2005EventNotification src2005EN = obj.SqlObject1 as Sql2005EventNotification;
                Sql2005EventNotification dst2005EN = obj.SqlObject2 as Sql2005EventNotification;
                if (src2005EN != null && dst2005EN != null)
                {
                    // Parent is true when the parent classes differ.
                    result.Set(DiffCode.Parent, !(src2005EN.ParentClass == dst2005EN.ParentClass));
                    // Service names and broker instances are compared with the != operator.
                    result.Set(DiffCode.Service, src2005EN.ServiceName != dst2005EN.ServiceName);
                    result.Set(DiffCode.BrokerInstance, src2005EN.BrokerInstance != dst2005EN.BrokerInstance);
                    // The queue is compared through the parent object's exact name, and only when
                    // both parents exist. One missing parent yields no difference.
                    result.Set(DiffCode.Queue, src2005EN.Parent != null && dst2005EN.Parent != null && src2005EN.Parent.Name != dst2005EN.Parent.Name);
                    // Event types use the columns-collection helper with Is2005EventTypesEqual, as
                    // CLR triggers do.
                    result.Set(DiffCode.EventTypes, !ComparisonHelper.IsColumnsCollectionsEqual(src2005EN.EventTypes, dst2005EN.EventTypes, obj, ComparisonHelper.Is2005EventTypesEqual));
                    // FanIn is true when exactly one notification has fan-in.
                    result.Set(DiffCode.FanIn, !(src2005EN.IsFanIn == dst2005EN.IsFanIn));
                }
            }

            return result;
        }

        internal static DiffItem DetectDifferencesRemoteServiceBinding(CatalogObject obj)
        {
            if (obj == null)
                return new DiffItem(false);

            // The shared flags come first, and the binding settings below only add codes.
            DiffItem result = DetectDifferencesObject(obj);

            if (obj.CurrentProject.ComparisonCompatibilityLevel >= SelsaRen.Common.Scripting.ServerCompatibilityLevel.SQL_2005 || obj.CurrentProject.IsSql2005Compatible)
            {
                Sql2005RemoteServiceBinding src2005RSB = obj.SqlObject1 as Sql2005RemoteServiceBinding;
                Sql2005RemoteServiceBinding dst2005RSB = obj.SqlObject2 as Sql2005RemoteServiceBinding;
                if (src2005RSB != null && dst2005RSB != null)
                {
                    // Remote service names are compared with the != operator.
                    result.Set(DiffCode.RemoteService, src2005RSB.RemoteServiceName != dst2005RSB.RemoteServiceName);

                    // Two missing remote principals are equal and one missing principal is a
                    // difference. Two present principals are compared by their qualified names
                    // exactly.
                    if (src2005RSB.RemotePrincipal == null && dst2005RSB.RemotePrincipal == null)
                    {
                        result.Set(DiffCode.RemotePrincipal, false);
                    }
                    else if (src2005RSB.RemotePrincipal != null && dst2005RSB.RemotePrincipal != null)
                    {
                        // Qualified names are compared with the != operator, not through the
                        // formatter's case option.
                        result.Set(DiffCode.RemotePrincipal, src2005RSB.RemotePrincipal.QualifiedName != dst2005RSB.RemotePrincipal.QualifiedName);
                    }
                    else
                    {
                        result.Set(DiffCode.RemotePrincipal, true);
                    }

                    // Anonymous is true when exactly one binding has anonymous on.
                    result.Set(DiffCode.Anonymous, !(src2005RSB.IsAnonymousOn == dst2005RSB.IsAnonymousOn));
                    result.Set(DiffCode.Owner, !ComparisonHelper.IsOwningPrincipalsEqual(src2005RSB, dst2005RSB));
                }
            }

            return result;
        }

        /// <summary>
        /// Search property lists are compared only from SQL 2012, with no compatibility-flag
        /// fallback.
        /// </summary>
        internal static DiffItem DetectDifferencesSearchPropertyList(CatalogObject obj)
        {
            if (obj == null)
                return new DiffItem(false);
            // The shared flags are computed even when the level is below 2012.
            DiffItem result = DetectDifferencesObject(obj);

            if (obj.CurrentProject.ComparisonCompatibilityLevel >= SelsaRen.Common.Scripting.ServerCompatibilityLevel.SQL_2012)
            {
                Sql2012SearchPropertyList searchPropertyListSrc = obj.SqlObject1 as Sql2012SearchPropertyList;
                Sql2012SearchPropertyList searchPropertyListDst = obj.SqlObject2 as Sql2012SearchPropertyList;
                if (searchPropertyListSrc != null && searchPropertyListDst != null)
                {
                    // The search properties are passed to the helper as collections, and Owner
                    // follows through the shared owning-principal helper.
                    result.Set(DiffCode.SearchPropertyList, !ComparisonHelper.IsSearchPropertyListEqual(searchPropertyListSrc.SearchProperties, searchPropertyListDst.SearchProperties));
                    result.Set(DiffCode.Owner, !ComparisonHelper.IsOwningPrincipalsEqual(searchPropertyListSrc, searchPropertyListDst));
                }
            }
            return result;
        }

        /// <summary>
        /// Database properties compare extended properties only. Permissions are not checked here,
        /// unlike DetectDifferencesObject.
        /// </summary>
        internal static DiffItem DetectDifferencesDatabaseProperties(CatalogObject obj)
        {
            if (obj == null)
                return new DiffItem(false);

            if (!obj.InBoth)
                return new DiffItem(false);

            SqlObject srcSqlObj = obj.SqlObject1;

            SqlObject dstSqlObj = obj.SqlObject2;

            DiffItem result = new DiffItem(false);

            // Only this one code is set. Every other code keeps the state that the item built with
            // false gives it.
            result.Set(DiffCode.ExtendedProperties, !ComparisonHelper.IsExPropertiesEqual(srcSqlObj, dstSqlObj, obj));

            return result;
        }

        /// <summary>
        /// Stop lists are compared only from SQL 2008.
        /// </summary>
        internal static DiffItem DetectDifferencesFulltextStoplist(CatalogObject obj)
        {
            if (obj == null)
                return new DiffItem(false);

            // The shared flags come first, and stop words and owner are added below.
            DiffItem result = DetectDifferencesObject(obj);

            if (obj.CurrentProject.ComparisonCompatibilityLevel >= SelsaRen.Common.Scripting.ServerCompatibilityLevel.SQL_2008)
            {
                Sql2008FullTextStopList stopListSrc = obj.SqlObject1 as Sql2008FullTextStopList;
                Sql2008FullTextStopList stopListDst = obj.SqlObject2 as Sql2008FullTextStopList;
                if (stopListSrc != null && stopListDst != null)
                {
                    // Stop words go to a helper that takes the two StopWords collections alone.
                    result.Set(DiffCode.StopWord, !ComparisonHelper.IsStopWordsEqual(stopListSrc.StopWords, stopListDst.StopWords));
                    // The owner of a stop list is compared by principal id, not by name.
                    result.Set(DiffCode.Owner, stopListSrc.PrincipalId != stopListDst.PrincipalId);
                }
            }
            return result;
        }

        /// <summary>
        /// Sequences are compared only from SQL 2012.
        /// </summary>
        internal static DiffItem DetectDifferencesSequence(CatalogObject obj)
        {
            if (obj == null)
                return new DiffItem(false);

            // The shared flags come first, and the sequence settings below only add codes.
            DiffItem result = DetectDifferencesObject(obj);

            if (obj.CurrentProject.ComparisonCompatibilityLevel >= SelsaRen.Common.Scripting.ServerCompatibilityLevel.SQL_2012)
            {
                Sql2012Sequence src2012Seq = obj.SqlObject1 as Sql2012Sequence;
                Sql2012Sequence dst2012Seq = obj.SqlObject2 as Sql2012Sequence;
                if (src2012Seq != null && dst2012Seq != null)
                {
                    // BaseType starts from the native type ids. The precision check below can then
                    // turn it on.
                    result.Set(DiffCode.BaseType, src2012Seq.NativeTypeId != dst2012Seq.NativeTypeId);
                    // Precision counts only when the source type name is "decimal" or "numeric".
                    // It can only turn BaseType on, never clear it. For example, a decimal(18)
                    // sequence against a decimal(10) sequence with the same type id is reported.
                    if (src2012Seq.NativeTypeName == "decimal" || src2012Seq.NativeTypeName == "numeric")
                    {
                        if (src2012Seq.Precision != dst2012Seq.Precision)
                            result.Set(DiffCode.BaseType, true);
                    }
                    // Start value, increment, minimum and maximum are each compared with the !=
                    // operator.
                    result.Set(DiffCode.StartValue, src2012Seq.StartValue != dst2012Seq.StartValue);
                    result.Set(DiffCode.Increment, src2012Seq.Increment != dst2012Seq.Increment);
                    result.Set(DiffCode.MinimumValue, src2012Seq.MinimumValue != dst2012Seq.MinimumValue);
                    result.Set(DiffCode.MaximumValue, src2012Seq.MaximumValue != dst2012Seq.MaximumValue);
                    // Cycle is true when exactly one sequence cycles.
                    result.Set(DiffCode.Cycle, !(src2012Seq.IsCycling == dst2012Seq.IsCycling));
                    // Cache size matters only when both sides are cached. Cached against uncached
                    // is always a difference, and two uncached sequences with different sizes are
                    // equal.
                    result.Set(DiffCode.Cache, (src2012Seq.IsCached != dst2012Seq.IsCached) || (src2012Seq.IsCached && !(src2012Seq.CacheSize == dst2012Seq.CacheSize)));
                }
            }
            return result;
        }

        /// <summary>
        /// Below SQL 2005 compatibility, credentials return a new item built with false, and even
        /// the extended-property and permission checks are skipped.
        /// </summary>
        internal static DiffItem DetectDifferencesCredential(CatalogObject obj)
        {
            if (obj == null)
                return new DiffItem(false);

            // The 2008 branch is tried first so that ProviderName is compared whenever 2008
            // compatibility applies. The 2005 branch compares Identity only.
            if (obj.CurrentProject.ComparisonCompatibilityLevel >= SelsaRen.Common.Scripting.ServerCompatibilityLevel.SQL_2008 || obj.CurrentProject.IsSql2008Compatible)
            {
                // The shared check is called inside each branch, so it runs only for projects that
                // pass one of the two tests.
                DiffItem result = DetectDifferencesObject(obj);
                Sql2008Credential src2008C = obj.SqlObject1 as Sql2008Credential;
                Sql2008Credential dst2008C = obj.SqlObject2 as Sql2008Credential;
                if (src2008C != null && dst2008C != null)
                {
                    // Identity and provider name are compared with the != operator.
                    result.Set(DiffCode.Identity, src2008C.Identity != dst2008C.Identity);
                    result.Set(DiffCode.ProviderName, src2008C.ProviderName != dst2008C.ProviderName);
                }
                return result;
            }
            else if (obj.CurrentProject.ComparisonCompatibilityLevel >= SelsaRen.Common.Scripting.ServerCompatibilityLevel.SQL_2005 || obj.CurrentProject.IsSql2005Compatible)
            {
                DiffItem result = DetectDifferencesObject(obj);
                Sql2005Credential src2005C = obj.SqlObject1 as Sql2005Credential;
                Sql2005Credential dst2005C = obj.SqlObject2 as Sql2005Credential;
                if (src2005C != null && dst2005C != null)
                {
                    // The 2005 branch sets Identity only, and ProviderName is never written for
                    // it.
                    result.Set(DiffCode.Identity, src2005C.Identity != dst2005C.Identity);
                }
                return result;
            }
            return new DiffItem(false);
        }
    }
}
