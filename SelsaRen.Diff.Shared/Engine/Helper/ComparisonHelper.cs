/*
 * Static equality predicates decide whether two versions of a database object, one from each
 * compared database, count as the same under the project's comparison options. Per-item predicates
 * for columns, parameters, indexes, keys, constraints, bodies and other parts are passed as
 * delegates to collection matchers, which compare counts and then search side 2 for a match to
 * each side-1 item. Options are read from one side's formatter, so an ignore option turns its
 * check into true. Checks for newer server features run only when the scripting level allows them
 * and both sides have the runtime type that carries the data. Body comparison also records which
 * bodies differ in the catalog object's DifferentBodies map.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Data;

using SelsaRen.Common.Scripting;
using SelsaRen.Common.MergeDiff;

using SelsaRen.Diff.Shared.Engine.Db;
using SelsaRen.Diff.Shared.Engine.Db.CatalogObjects;

namespace SelsaRen.Diff.Shared.Engine.Helper
{
    /// <summary>
    /// Static equality rules used while comparing two versions of a database object. Every method
    /// answers "equal for this comparison", so an option that ignores a feature makes the matching
    /// check return true instead of failing it.
    /// </summary>
    internal static class ComparisonHelper
    {
        /// <summary>
        /// Native type names used in the fallback branch of IsParametersEqual. Parameters of these
        /// integer types compare only type id and direction, and their precision and scale are
        /// never read, so a stray precision value on an int parameter cannot cause a difference.
        /// </summary>
        private const string BIT = "bit";
        private const string INT = "int";
        private const string TINY_INT = "tinyint";
        private const string SMALL_INT = "smallint";
        private const string BIG_INT = "bigint";

        /// <summary>
        /// Multiset-style check: equal counts, and every item of col1 must match some item of col2
        /// under the comparer. Items of col2 are not used up, so duplicates in col1 can all match
        /// one item of col2. Two empty collections are equal.
        /// </summary>
        internal static bool IsSubObjectsCollectionsEqual(SubObjectsCollection col1, SubObjectsCollection col2, CatalogObject co, DelegateOnCompareSubObjects comparer)
        {
            // The count check is what makes the one-way search below meaningful. Without it, col1
            // being a subset of col2 would pass.
            if (col1.Count != col2.Count)
            {
                return false;
            }

            // Each side-1 item scans side 2 until the comparer first returns true, so the cost
            // grows with the product of the two counts. Example: col1 = [x, x] and col2 = [x, y]
            // pass, because the counts are 2 and 2, both x find the first x, and y is never
            // needed.
            foreach (SqlSubObject sso1 in col1)
            {
                bool found = false;
                foreach (SqlSubObject sso2 in col2)
                {
                    // Side-1 items are always passed as the first argument, which matters for the
                    // comparers in this class that read options, formatters or catalog data from
                    // their first argument only.
                    if (comparer(sso1, sso2, co))
                    {
                        found = true;
                        break;
                    }
                }

                if (found == false)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Same search as IsSubObjectsCollectionsEqual but over IColumn items, so any ICollection
        /// of columns, parameters or event types can be passed.
        /// </summary>
        internal static bool IsColumnsCollectionsEqual(
            ICollection col1,
            ICollection col2,
            CatalogObject co,
            DelegateOnCompareColumns comparer)
        {
            // The counts come from the collections exactly as passed, so a caller that filters
            // beforehand, as IsDDLTriggerOrderEqual does for one side, has the filtered count
            // compared here.
            if (col1.Count != col2.Count)
            {
                return false;
            }

            // The typed foreach casts each element to IColumn; an element of another type throws
            // InvalidCastException instead of being skipped, so callers must pass only column-like
            // items.
            foreach (IColumn c1 in col1)
            {
                bool found = false;
                foreach (IColumn c2 in col2)
                {
                    if (comparer(c1, c2, co))
                    {
                        found = true;
                        break;
                    }
                }

                if (found == false)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Same algorithm as IsColumnsCollectionsEqual, typed for ColumnsCollection and the
        /// extended delegate used by parameter comparison.
        /// </summary>
        internal static bool IsColumnsCollectionsEqualEx(
            ColumnsCollection col1, 
            ColumnsCollection col2, 
            CatalogObject co, 
            DelegateOnCompareColumnsEx comparer)
        {
            // Only the delegate type differs from IsColumnsCollectionsEqual; the parameter
            // comparison for commented objects goes through this overload with IsParametersEqual
            // as its comparer.
            if (col1.Count != col2.Count)
            {
                return false;
            }

            foreach (IColumn c1 in col1)
            {
                bool found = false;
                foreach (IColumn c2 in col2)
                {
                    if (comparer(c1, c2, co))
                    {
                        found = true;
                        break;
                    }
                }

                if (found == false)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Compares only the set of column names, not their order or attributes. The case rule
        /// comes from the first column's formatter.
        /// </summary>
        internal static bool IsColumnsNamesCollectionsEqual(ColumnsCollection col1, ColumnsCollection col2)
        {
            if (col1.Count != col2.Count)
            {
                return false;
            }

            // Example: ["A", "B"] against ["b", "a"] is equal when IgnoreCaseInNames is set, since
            // only membership of each name is tested and positions are never read.
            foreach (IColumn c1 in col1)
            {
                bool found = false;
                foreach (IColumn c2 in col2)
                {
                    // string.Compare with a bool argument applies the current culture; the case
                    // flag is read from each c1's formatter on every pass of the outer loop rather
                    // than once for the whole collection.
                    if (string.Compare(c1.Name, c2.Name, c1.Formater.Options.IgnoreCaseInNames) == 0)
                    {
                        found = true;
                        break;
                    }
                }

                if (found == false)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Event types that the target compatibility level cannot script are dropped from both
        /// sides before comparing. Example: two extra events only valid on a newer server do not
        /// count as a difference when comparing at an older level.
        /// </summary>
        internal static bool IsEventTypesCollectionsEqual(
            ICollection col1,
            ICollection col2,
            CatalogObject co,
            ScriptCompatibilityLevel scl,
            DelegateOnCompareColumns comparer)
        {
            // Filtered copies are built so that the input collections stay unchanged and can be
            // reused by the caller after this check.
            List<IColumn> filteredCol1 = new List<IColumn>();
            List<IColumn> filteredCol2 = new List<IColumn>();
            // The foreach casts every element to Sql2005EventType, so both collections must hold
            // only event types; anything else throws before any comparison is made.
            foreach (Sql2005EventType type1 in col1)
            {
                if (CompatibilityHelper.IsEventTypeCompatible(type1, scl))
                {
                    filteredCol1.Add(type1);
                }
            }
            foreach (Sql2005EventType type2 in col2)
            {
                if (CompatibilityHelper.IsEventTypeCompatible(type2, scl))
                {
                    filteredCol2.Add(type2);
                }
            }

            // Counts are taken after filtering, so unsupported event types never change the
            // result.
            if (filteredCol1.Count != filteredCol2.Count)
            {
                return false;
            }

            // Same one-way search as the other collection matchers, now run over the filtered
            // lists, so each compatible side-1 event needs some compatible side-2 event that the
            // comparer accepts.
            foreach (IColumn c1 in filteredCol1)
            {
                bool found = false;
                foreach (IColumn c2 in filteredCol2)
                {
                    if (comparer(c1, c2, co))
                    {
                        found = true;
                        break;
                    }
                }

                if (found == false)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Core column equality used for tables, views and functions. It returns at the first
        /// difference, and it reads options from obj1's formatter only.
        /// </summary>
        internal static bool IsColumnsEqual(IColumn obj1, IColumn obj2, CatalogObject co)
        {
            IScriptFormatProvider formater = obj1.Formater;

            // Only SqlColumn carries the attributes compared below; these casts decide whether the
            // pair is compared at all or settled by the null rules that follow.
            SqlColumn c1 = obj1 as SqlColumn;
            SqlColumn c2 = obj2 as SqlColumn;
            // Two non-SqlColumn values are treated as equal, while a SqlColumn against a
            // non-SqlColumn is different.
            if (c1 == null && c2 == null)
            {
                return true;
            }
            else if (c1 == null || c2 == null)
            {
                return false;
            }

            // Graph node and edge tables get hidden columns generated by the server. A column
            // whose name starts with one of these prefixes is reported as equal without any
            // further check.
            CatalogTable ct = co as CatalogTable;
            // Only a CatalogTable carries the node and edge flags, so for views, functions and
            // other owners the prefix shortcut is skipped and every column goes through the full
            // checks.
            if (ct != null)
            {
                // Rebuilt on every call; it stays empty for tables that are neither node nor edge,
                // and the prefix scan below then does nothing.
                List<string> ignoredColumns = new List<string>();
                if (ct.IsNode)
                {
                    ignoredColumns.AddRange(new[] { "graph_id_", "$node_id_" });
                }
                if (ct.IsEdge)
                {
                    // A table flagged both node and edge gets both lists; graph_id_ then appears
                    // twice, which only repeats the same prefix test.
                    ignoredColumns.AddRange(new[] { 
                        "graph_id_", "$edge_id_",
                        "from_obj_id_", "from_id_", "$from_id_",
                        "to_obj_id_", "to_id_", "$to_id_"
                    });
                }

                // Only obj1's name is tested against the prefixes; obj2 is not inspected.
                foreach (string ignoredColumn in ignoredColumns)
                {
                    // StartsWith without a comparison argument is culture-sensitive and
                    // case-sensitive, so a name differing only in case from a prefix is not
                    // skipped. An edge column named with $from_id_ plus any suffix returns true
                    // here before its name or type is looked at.
                    if (obj1.Name.StartsWith(ignoredColumn))
                    { // ignore columns created by sql server
                        return true;
                    }
                }
            }

            // The name check comes after the graph-column shortcut, so generated columns with
            // server-chosen suffixes still match.
            if (!formater.CaseOptedEqualNames(obj1.Name, obj2.Name))
            {
                // Name case follows the formatter's own rule in CaseOptedEqualNames rather than a
                // fixed culture setting, so a renamed column fails here before any type is
                // compared.
                return false;
            }
            //--
            if (c1.IsComputed != c2.IsComputed)
            {
                // A computed column against a plain one is a difference that no ignore option can
                // hide.
                return false;
            }
            // For computed columns, the data type is derived from the expression, so the
            // normalized expression text is compared instead of the type.
            if (c1.IsComputed)
            {
                // The two expressions go through the formatter's normalized-body comparison, so
                // differences that the normalization removes do not fail here, while any other
                // change in the expression does.
                if (!formater.CaseOptedEqualNormalizedBodies(c1.ComputedText, c2.ComputedText))
                {
                    return false;
                }

                // Persisted and its nullability are only meaningful at 2005-level scripting or the
                // 2000-with-dependencies mode. There, a column that is not a Sql2005Column counts
                // as different.
                if ((formater.Options.ScriptCompatibility >= ScriptCompatibilityLevel.Sql2005)
                    || (formater.Options.ScriptCompatibility == ScriptCompatibilityLevel.Sql2000WithDependencies))
                {
                    // Both sides are needed as Sql2005Column because the persisted flag lives on
                    // that type.
                    Sql2005Column sql2005SrcColumn = c1 as Sql2005Column;
                    Sql2005Column sql2005DestColumn = c2 as Sql2005Column;

                    if (sql2005SrcColumn == null || sql2005DestColumn == null)
                    {
                        // At these levels a column lacking the 2005 attributes is reported as
                        // different, even when everything compared so far matched.
                        return false;
                    }

                    if (sql2005SrcColumn.IsPersisted != sql2005DestColumn.IsPersisted)
                    {
                        return false;
                    }

                    // A persisted computed column can change its nullability through its
                    // expression, as in the example below, so nullability is compared only when
                    // persisted.
                    if (sql2005SrcColumn.IsPersisted && (c1.IsNullable != c2.IsNullable))
                    {
                        // fn calc(val) as isnull(val, 'xxx')
                        return false;
                    }
                }
            }
            else
            {
                // Plain columns always compare nullability.
                if (c1.IsNullable != c2.IsNullable)
                {
                    // Nullability has no ignore option here, so NULL against NOT NULL on a plain
                    // column always fails.
                    return false;
                }
                // when source is 2000 target is 2000 scriptCompatibility is Sql2000WithDependencies
                // RowGuidCol is not supported
                if ((formater.Options.ScriptCompatibility != ScriptCompatibilityLevel.Sql2000WithDependencies)
                    && (c1.IsRowGuidCol != c2.IsRowGuidCol))
                {
                    return false;
                }

                // The full native type is compared when UDTs are ignored or neither side uses one.
                // Otherwise only the UDT identity is compared, in the else branch.
                if (formater.Options.IgnoreUserDefinedDataTypes || (!c1.HasUserType && !c2.HasUserType))
                {
                    // With collations ignored, or below the Sql2000 level, collation differences
                    // leave the columns equal and the inner test is not run.
                    if ((!formater.Options.IgnoreCollations)
                        && (formater.Options.ScriptCompatibility >= ScriptCompatibilityLevel.Sql2000))
                    {
                        // Collation is skipped for xml columns unless their type statements
                        // already differ. For any other type it is compared exactly.
                        if ((c1.NativeTypeName != "xml" && c2.NativeTypeName != "xml") || 
                            ((c1.NativeTypeName == "xml" || c2.NativeTypeName == "xml") && c1.TypeStatement != c2.TypeStatement))
                        {
                            // Example: two nvarchar(50) columns with different collations fail
                            // here, while two xml columns with equal type statements skip the test
                            // even when their Collation values differ.
                            if (c1.Collation != c2.Collation) //--
                            {
                                return false;
                            }
                        }
                        
                    }

                    //--
                    if (c1.IsBlob != c2.IsBlob && c1.TypeStatement != c2.TypeStatement)
                    {
                        // A blob flag difference is tolerated when the type statement texts are
                        // the same, so only a visible change in the declared type fails at this
                        // step.
                        return false;
                    }

                    //--
                    if (c1.NativeTypeName != c2.NativeTypeName
                        || c1.Precision != c2.Precision
                        || c1.Scale != c2.Scale)
                    {
                        // Example: decimal columns with Precision 10 and 18 fail only when the
                        // statements also differ, as with decimal(10,2) against decimal(18,2);
                        // when both statements read the same, the differing facets are accepted.
                        if (c1.TypeStatement != c2.TypeStatement)
                        {
                            return false;
                        }
                    }

                    //--				
                    if (!formater.Options.IgnoreIdentity)
                    {
                        // With IgnoreIdentity set the whole block is skipped. Otherwise a mismatch
                        // of the identity flag fails at once, and when the flags agree, differing
                        // IdentIncr or IdentSeed values fail unless seed and increment are
                        // ignored.
                        if (c1.IsIdentity == c2.IsIdentity)
                        {
                            if (!formater.Options.IgnoreIdentitySeedAndIncrement
                                && (c1.IdentIncr != c2.IdentIncr || c1.IdentSeed != c2.IdentSeed))
                            {
                                return false;
                            }
                        }
                        else
                        {
                            return false;
                        }
                    }
                }
                else
                {
                    //--
                    if (formater.CompareStrings(c1.UserTypeName, c2.UserTypeName, formater.Options.IgnoreCaseInNames) != 0)
                    {
                        // The user type names differ, so each type is resolved by id in its own
                        // project database's catalog. The columns still match when both types
                        // resolve and their qualified names compare equal under the case option.
                        ISqlObject udt1 = co.CurrentProject.Database1.Catalog.GetObject(SqlObjClass.@Type, c1.UserTypeId);
                        ISqlObject udt2 = co.CurrentProject.Database2.Catalog.GetObject(SqlObjClass.@Type, c2.UserTypeId);

                        // When either lookup fails, only the id 256 case below is accepted, and it
                        // returns true at once, so the 2005, 2008 and 2016 checks that follow are
                        // never run for that pair.
                        if (udt1 != null && udt2 != null)
                        {
                        if (formater.CompareStrings(udt1.QualifiedName, udt2.QualifiedName, formater.Options.IgnoreCaseInNames) != 0)
                        {
                            return false;
                        }
                    }
                        else if (c1.UserTypeId == c2.UserTypeId && c1.UserTypeId == 256)
                        {
                            // predefined alias types NTEXT ;)
                            return true;
                        }
                        else
                        {
                            // Any other user type that cannot be resolved on either side makes the
                            // columns different.
                            return false;
                        }
                    }
                }

                //--
                if ((formater.Options.ScriptCompatibility >= ScriptCompatibilityLevel.Sql2005)
                    || (formater.Options.ScriptCompatibility == ScriptCompatibilityLevel.Sql2000WithDependencies))
                {
                    // This block runs for every plain column at these levels, whichever type
                    // branch ran above, and a side that is not Sql2005Column fails the comparison.
                    Sql2005Column sql2005SrcColumn = c1 as Sql2005Column;
                    Sql2005Column sql2005DestColumn = c2 as Sql2005Column;

                    if (sql2005SrcColumn == null || sql2005DestColumn == null)
                    {
                        return false;
                    }

                    // Same condition as the native-type branch above, so columns compared by user
                    // type skip the XML and length checks that follow.
                    if (formater.Options.IgnoreUserDefinedDataTypes || (!c1.HasUserType && !c2.HasUserType))
                    {
                        if (sql2005SrcColumn.IsXmlDocument != sql2005DestColumn.IsXmlDocument)
                        {
                            return false;
                        }

                        // An xml column bound to one schema collection differs from one bound to
                        // another collection, or to none, even when IsXmlDocument agrees.
                        if (!formater.CaseOptedEqualNames(
                            sql2005SrcColumn.XmlCollectionName, 
                            sql2005DestColumn.XmlCollectionName))
                        {
                            return false;
                        }

                        // MaxLength may differ if the type statements match, so equivalent length
                        // spellings such as "nvarchar(max)" written two ways are not reported.
                        if (sql2005SrcColumn.MaxLength != sql2005DestColumn.MaxLength && sql2005SrcColumn.TypeStatement != sql2005DestColumn.TypeStatement)
                        { // SUM?BITS: 83B second cond becouse of "nvarchar(max)" vs "nvarchar(4000)"
                            return false;
                        }
                    }

                    //--
                    if (sql2005SrcColumn.IsPersisted != sql2005DestColumn.IsPersisted)
                    {
                        // Plain columns check IsPersisted here, since the computed branch that
                        // also compares it is not taken for them.
                        return false;
                    }
                }

                //--
                if ((formater.Options.ScriptCompatibility >= ScriptCompatibilityLevel.Sql2008))
                {
                    // Unlike the 2005 block, a pair where either side is not a Sql2008Column skips
                    // these three flags instead of failing.
                    Sql2008Column sql2008SrcColumn = c1 as Sql2008Column;
                    Sql2008Column sql2008DestColumn = c2 as Sql2008Column;

                    if (sql2008SrcColumn != null && sql2008DestColumn != null)
                    {
                        if (sql2008SrcColumn.IsSparse != sql2008DestColumn.IsSparse)
                        {
                            return false;
                        }

                        if (sql2008SrcColumn.IsFilestream != sql2008DestColumn.IsFilestream)
                        {
                            return false;
                        }

                        if (sql2008SrcColumn.IsColumnSet != sql2008DestColumn.IsColumnSet)
                        {
                            return false;
                        }
                    }
                }

                //--
                if ((formater.Options.ScriptCompatibility >= ScriptCompatibilityLevel.Sql2016))
                {
                    // At 2016 level masking is compared only when both sides are Sql2016Column; a
                    // mixed pair skips the check and stays equal.
                    Sql2016Column sql2016SrcColumn = c1 as Sql2016Column;
                    Sql2016Column sql2016DestColumn = c2 as Sql2016Column;

                    if (sql2016SrcColumn != null && sql2016DestColumn != null)
                    {
                        if (sql2016SrcColumn.IsMasked != sql2016DestColumn.IsMasked)
                        {
                            return false;
                        }

                        // Masking function names compare case-insensitively. A mismatch counts
                        // only when at least one side has a non-empty function; for example null
                        // against an empty string compares unequal, yet both count as empty, so no
                        // difference is reported.
                        if (string.Compare(sql2016SrcColumn.MaskingFunction, sql2016DestColumn.MaskingFunction, StringComparison.InvariantCultureIgnoreCase) != 0)
                        {
                            //if one has masking and other doesn't
                            if( !string.IsNullOrEmpty(sql2016SrcColumn.MaskingFunction) || !string.IsNullOrEmpty(sql2016DestColumn.MaskingFunction))
                                return false;
                        }
                    }
                }
            }
            // Computed columns arrive here straight from their own branch, so they skip the
            // user-type, collation, identity, 2005, 2008 and 2016 checks of the plain branch.
            return true;
        }

        /// <summary>
        /// Type-definition equality used for columns of table types and similar definitions. Unlike
        /// IsColumnsEqual, it has no tolerance for equal type statements.
        /// </summary>
        internal static bool IsTypeDefsEqual(IColumn obj1, IColumn obj2)
        {
            IScriptFormatProvider formater = obj1.Formater;

            SqlColumn c1 = obj1 as SqlColumn;
            SqlColumn c2 = obj2 as SqlColumn;
            // Same null pairing as IsColumnsEqual: two values that are not SqlColumn are equal,
            // while one alone is different.
            if (c1 == null && c2 == null)
            {
                return true;
            }
            else if (c1 == null || c2 == null)
            {
                return false;
            }

            // Type.
            if (formater.Options.IgnoreUserDefinedDataTypes || (!c1.HasUserType && !c2.HasUserType))
            {
                // Without user types in play, differing native type names fail at once; there is
                // no fallback to equal type statements as in IsColumnsEqual.
                if (c1.NativeTypeName != c2.NativeTypeName)
                {
                    return false;
                }

                // For decimal and numeric, the "length" slot is checked through Precision, so
                // Length is not compared for them.
                bool isDecimalTypeName = c1.NativeTypeName == "decimal" || c1.NativeTypeName == "numeric";

                // SqlHelper decides which facets a type has; c1's type name is enough here because
                // both names were just found equal.
                if (SqlHelper.TypeHasLength(c1.NativeTypeName))
                {
                    if (isDecimalTypeName)
                    {
                        // Example: decimal(10,2) against decimal(12,2) fails on Precision, and
                        // Length is never read for decimal or numeric.
                        if (c1.Precision != c2.Precision)
                        {
                            return false;
                        }
                    }
                    else
                    {
                        if (c1.Length != c2.Length)
                        {
                            return false;
                        }
                    }
                }

                // Scale is compared only for types that have one, so a Scale value carried by
                // other types does not matter.
                if (SqlHelper.TypeHasScale(c1.NativeTypeName))
                {
                    if (c1.Scale != c2.Scale)
                    {
                        return false;
                    }
                }

                // Both sides must be Sql2005Column for these checks. Otherwise they are skipped,
                // not failed.
                if (formater.Options.ScriptCompatibility >= ScriptCompatibilityLevel.Sql2005)
                {
                    Sql2005Column scl1 = c1 as Sql2005Column;
                    Sql2005Column scp1 = c2 as Sql2005Column;
                    // Both sides must be Sql2005Column; a mixed pair skips the XML, persisted and
                    // MaxLength checks rather than failing, unlike IsColumnsEqual.
                    if (scl1 != null && scp1 != null)
                    {
                        if (scl1.IsXmlDocument != scp1.IsXmlDocument)
                        {
                            return false;
                        }

                        // Collection names follow the formatter's case rule, as in IsColumnsEqual.
                        if (!formater.CaseOptedEqualNames(scl1.XmlCollectionName, scp1.XmlCollectionName))
                        {
                            return false;
                        }

                        if (scl1.IsPersisted != scp1.IsPersisted)
                        {
                            return false;
                        }

                        // Length
                        if (SqlHelper.TypeHasLength(c1.NativeTypeName)
                            && !isDecimalTypeName //decimal Length == Precision
                            && scl1.MaxLength != scp1.MaxLength)
                        { //(SUM:BITS!:ss) compare 
                            // MaxLength must agree as well as Length for length types other than
                            // decimal and numeric, with no tolerance for equal type statements.
                            return false;
                        }
                    }

                    // Nested in the 2005 block but outside its cast test, so at 2008 level these
                    // flags are checked even when the 2005 casts failed, as long as both sides are
                    // Sql2008Column.
                    if (formater.Options.ScriptCompatibility >= ScriptCompatibilityLevel.Sql2008)
                    {
                        Sql2008Column sql2008col1 = obj1 as Sql2008Column;
                        Sql2008Column sql2008col2 = obj2 as Sql2008Column;
                        if (sql2008col1 != null && sql2008col2 != null)
                        {
                            if (sql2008col1.IsSparse != sql2008col2.IsSparse)
                            {
                                return false;
                            }

                            if (sql2008col1.IsFilestream != sql2008col2.IsFilestream)
                            {
                                return false;
                            }

                            if (sql2008col1.IsColumnSet != sql2008col2.IsColumnSet)
                            {
                                return false;
                            }
                        }
                    }
                }
            }
            else
            {
                //--
                if (formater.CompareStrings(c1.UserTypeName, c2.UserTypeName, formater.Options.IgnoreCaseInNames) != 0)
                {
                    // User types compare by name only here, with no catalog lookup of qualified
                    // names as IsColumnsEqual does.
                    return false;
                }

                // For user types only the sparse flag is compared at 2008 level; filestream and
                // column-set flags are not read.
                if (formater.Options.ScriptCompatibility >= ScriptCompatibilityLevel.Sql2008)
                {
                    Sql2008Column sql2008col1 = obj1 as Sql2008Column;
                    Sql2008Column sql2008col2 = obj2 as Sql2008Column;
                    if (sql2008col1 != null && sql2008col2 != null)
                    {
                        if (sql2008col1.IsSparse != sql2008col2.IsSparse)
                        {
                            return false;
                        }
                    }
                }
            }

            // IsIdentity & IsComputed & IsNullable
            if ((formater.Options.IgnoreIdentity
                || c1.IsIdentity == c2.IsIdentity)
                && c1.IsComputed == c2.IsComputed
                && c1.IsNullable == c2.IsNullable)
            {
                // Identity is skipped when ignored, and the computed and nullable flags must
                // match. The result then rests on ComputedText compared exactly, with case and
                // spacing significant, unlike the normalized comparison in IsColumnsEqual.
                return c1.ComputedText == c2.ComputedText;
            }

            // Reached when the identity, computed or nullable flags differ.
            return false;
        }

        /// <summary>
        /// Column equality for any tabled object. Each column must match under IsColumnsEqual, and
        /// unless column order is ignored the joined name lists must also be identical.
        /// </summary>
        internal static bool IsEqualColumns(ITabledObject t1, ITabledObject t2, CatalogObject co)
        {
            // Columns
            if (!IsColumnsCollectionsEqual(t1.Columns, t2.Columns, co, new DelegateOnCompareColumns(IsColumnsEqual)))
            {
                // IsColumnsEqual is the per-column delegate, so the graph shortcuts and every
                // level check apply before column order is considered.
                return false;
            }

            // Column names order.
            IScriptFormatProvider formater = ((ISqlObject)t1).Formater;
            // NamesList encodes the order, so columns [a,b] and [b,a] pass the set check above and
            // fail here.
            if (!formater.Options.IgnoreColumnOrders
                && formater.CompareStrings(t1.Columns.NamesList, t2.Columns.NamesList, formater.Options.IgnoreCaseInNames) != 0)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Positional comparison of key or index column lists through the table's column mapping.
        /// Column i on side 1 must be mapped to column i on side 2.
        /// </summary>
        internal static bool IsColumnNamesEqualAccordingMapping(
            ColumnsCollection cl1,
            ColumnsCollection cl2,
            CatalogTable co)
        {
            // Key lists of different lengths differ before any mapping lookup is made.
            if (cl1.Count != cl2.Count)
            {
                return false;
            }
            // Positions are compared one by one. Example: with mapping a to a and b to b, the
            // side-2 list [b, a] fails at position 0 against [a, b], because the pair naming a
            // maps to a, not b.
            for (int i = 0; i < cl1.Count; i++)
            {
                IColumn c1 = cl1[i];
                IColumn c2 = cl2[i];

                // A null column on either side at any position makes the lists different.
                if (c1 != null && c2 != null)
                {
                    // The scan stops at the first mapped pair whose source name matches c1. A pair
                    // that exists only in the master or only in the target and names c1 or c2
                    // means that column has no counterpart, so the lists differ.
                    foreach (MatchedColumns pair in co.MatchedColumns.Values)
                    {
                        if (pair.InBoth)
                        {
                            // The case rule comes from the project options, not from a formatter,
                            // and the comparison uses the invariant culture.
                            if (string.Compare(pair.Column1.Name, c1.Name, 
                                (co.CurrentProject.Options.IgnoreCaseInNames) ? StringComparison.InvariantCultureIgnoreCase : StringComparison.InvariantCulture) == 0)
                            {
                                // Example: with mapping a to x, side-1 column a at position 0
                                // passes against side-2 column x but fails against any other
                                // side-2 name.
                                if (string.Compare(pair.Column2.Name, c2.Name, 
                                    (co.CurrentProject.Options.IgnoreCaseInNames) ? StringComparison.InvariantCultureIgnoreCase : StringComparison.InvariantCulture) != 0)
                                {
                                    return false;
                                }
                                else if (!co.CurrentProject.Options.IgnoreIndexSortOrder)
                                {
                                    // Sort direction is compared only when both columns are index
                                    // columns; other column types pass this step, and with index
                                    // sort order ignored it is not compared at all.
                                    ISqlIndexColumn ic1 = c1 as ISqlIndexColumn;
                                    ISqlIndexColumn ic2 = c2 as ISqlIndexColumn;
                                    if (ic1 != null && ic2 != null && ic1.IsDescending != ic2.IsDescending)
                                    {
                                        return false;
                                    }
                                }

                                // If no pair names c1, the position is accepted without a check.
                                break; // from 'foreach (MatchedColumns pair in ...'
                            }
                        }
                        else if (pair.InMaster)
                        {
                            // The scan follows the order MatchedColumns.Values yields, so when the
                            // both-sides pair naming c1 comes first, the break above ends the scan
                            // before these one-sided pairs are read.
                            if (string.Compare(pair.Column1.Name, c1.Name, 
                                (co.CurrentProject.Options.IgnoreCaseInNames) ? StringComparison.InvariantCultureIgnoreCase : StringComparison.InvariantCulture) == 0)
                            {
                                return false;
                            }
                        }
                        else if (pair.InTarget)
                        {
                            if (string.Compare(pair.Column2.Name, c2.Name, 
                                (co.CurrentProject.Options.IgnoreCaseInNames) ? StringComparison.InvariantCultureIgnoreCase : StringComparison.InvariantCulture) == 0)
                            {
                                return false;
                            }
                        }
                    }
                }
                else
                {
                    // A missing column at any position makes the whole list different.
                    return false;
                }
            }
            // Every position passed, either through a both-sides pair or because no pair named c1.
            return true;
        }

        /// <summary>
        /// SUM:BITS: ignore case
        /// </summary>
        internal static bool IsColumnNamesEqualAccordingMapping(
            string c1,
            string c2,
            ICollection values,
            bool ignoreCaseInNames,            
            bool columnsMatchedByDefault)
        {
            // A null name or a null pair collection always gives false.
            if (c1 != null && c2 != null && values != null)
            {
                if (columnsMatchedByDefault)
                {
                    // Default matching pairs columns by name, so plain name equality under the
                    // case rule decides and the pair collection is not read.
                    return string.Compare(c1, c2,
                        (ignoreCaseInNames) ? StringComparison.InvariantCultureIgnoreCase : StringComparison.InvariantCulture) == 0;
                }

                // foreach by pairs!
                foreach (MatchedColumns pair in values)
                {
                    // Only pairs present on both sides are read; the first pair whose side-1 name
                    // equals c1 decides the result either way.
                    if (pair.InBoth)
                    {
                        if (string.Compare(pair.Column1.Name, c1,
                            (ignoreCaseInNames) ? StringComparison.InvariantCultureIgnoreCase : StringComparison.InvariantCulture) == 0)
                        {
                            if (string.Compare(pair.Column2.Name, c2,
                                (ignoreCaseInNames) ? StringComparison.InvariantCultureIgnoreCase : StringComparison.InvariantCulture) == 0)
                            {
                                return true;
                            }
                            else
                            {
                                return false;
                            }

                        }
                    }
                }

            }
            else
            {
                return false;
            }

            // No both-sides pair names c1, as for a column that exists only on side 1, so the
            // names are not considered equal.
            return false;
        }

        /// <summary>
        /// Compares the first column-set column of each table by name. Having none on both sides is
        /// equal; having one on only one side is not.
        /// </summary>
        internal static bool IsXmlColumnSetEqual(Sql2008Table t1, Sql2008Table t2)
        {
            Sql2008Column clm1 = null;
            // The typed foreach casts every column to Sql2008Column, so both tables must hold only
            // that column type; only the first column-set column of each table is kept.
            foreach (Sql2008Column clm in t1.Columns)
            {
                if (clm.IsColumnSet)
                {
                    clm1 = clm;
                    break;
                }
            }

            Sql2008Column clm2 = null;
            foreach (Sql2008Column clm in t2.Columns)
            {
                if (clm.IsColumnSet)
                {
                    clm2 = clm;
                    break;
                }
            }

            if (clm1 == null && clm2 == null)
            {
                return true;
            }

            if (clm1 == null || clm2 == null)
            {
                return false;
            }

            IScriptFormatProvider formater = t1.Formater;
            // Only the names are compared, under the case rule from t1's formatter; other
            // attributes of the column-set column are not compared here.
            return formater.CompareStrings(clm1.Name, clm2.Name, formater.Options.IgnoreCaseInNames) == 0;
        }

        /// <summary>
        /// Extended-property equality. Several shortcuts run before any real check, so the order of
        /// the steps matters.
        /// </summary>
        internal static bool IsExPropertiesEqual(SqlSubObject obj1, SqlSubObject obj2, CatalogObject co)
        {
            SqlExProperty eprop1 = obj1 as SqlExProperty;
            SqlExProperty eprop2 = obj2 as SqlExProperty;

            // Two values that are not extended properties are equal, as in the other sub-object
            // comparers.
            if (eprop1 == null && eprop2 == null)
            {
                return true;
            }

            // it is not worth to compare equivalent ex properties because:
            // - one is supported for 8 (?8; 800; 80x) and the other for 9 (and higher)!
            // - one is from msdb*.Database and the other from *.db.Database (when project properties are set to compare 
            //   any database with any (not just compatible) databases) 
            if (eprop1.IgnorePropertyForScript)
            {
                // Only side 1's flag opens this shortcut: an ignored property on side 1 matches a
                // missing or ignored property, while an ignored property on side 2 alone goes
                // through the full checks.
                if (eprop2 == null || (eprop2 != null && eprop2.IgnorePropertyForScript == true))
                {
                    return true;
                }
            }

            // This follows the shortcut above, so a null paired with an ignored property never
            // reaches it.
            if ((eprop2 == null && eprop1 != null) || (eprop1 == null && eprop2 != null))
            {
                return false;
            }

            // The formatter is read from obj1 here, so obj1 must not be null at this point.
            IScriptFormatProvider formater = obj1.Formater;

            // Because this test follows the null pairing, a property against a missing one is
            // reported even with extended properties ignored, unless side 1 is flagged to be
            // ignored for script.
            if (formater.Options.IgnoreExtendedProperties)
            {
                return true;
            }

            // Property names follow the case option before schema levels and values are examined.
            if (formater.CompareStrings(eprop1.Name, eprop2.Name, formater.Options.IgnoreCaseInNames) != 0)
            {
                return false;
            }

            // 1:SchemaType:SchemaName
            if (!IsSchemasEqual(eprop1, eprop2))
            {
                return false;
            }

            // 2:ObjType:ObjName
            string value1 = GetStringValue(eprop1);
            string value2 = GetStringValue(eprop2);

            // With IgnoreSpace each value is rewritten by ReduceBlanks through its ref argument
            // before the final comparison, so runs of blanks do not count as a difference.
            if (formater.Options.IgnoreSpace)
            {
                BodiesHelper.ReduceBlanks(formater, ref value1);
                BodiesHelper.TrimLastCr(value1);

                BodiesHelper.ReduceBlanks(formater, ref value2);
                BodiesHelper.TrimLastCr(value2);
            }

            // Level 1 and level 2 names follow eprop1's case option, while the level types and the
            // value compare exactly; at each level two nulls count as equal.
            return IsObjectsEqual(eprop1.FormatedLevel1Type, eprop2.FormatedLevel1Type) &&
                IsObjectsEqual(eprop1.FormatedLevel1Name, eprop2.FormatedLevel1Name, eprop1.Formater.Options.IgnoreCaseInNames) &&
                IsObjectsEqual(eprop1.Level2Type, eprop2.Level2Type) &&
                IsObjectsEqual(eprop1.Level2Name, eprop2.Level2Name, eprop1.Formater.Options.IgnoreCaseInNames) &&
                IsObjectsEqual(value1, value2);
        }

        /// <summary>
        /// Converts a property value to text for comparison. A one-element array gives that
        /// element, and longer arrays concatenate their elements with no separator. For example,
        /// {"a","bc"} and {"ab","c"} both become "abc". A null value gives null.
        /// </summary>
        private static string GetStringValue(SqlExProperty prop)
        {
            string value = null;
            if (prop != null && prop.Value != null)
            {
                // Arrays are flattened to text; any other value uses its own ToString.
                if (prop.Value.GetType().IsArray)
                {
                    Array arr = prop.Value as Array;

                    if (arr != null)
                    {
                        // A single null element leaves value null, so it compares equal to a
                        // property with no value at all.
                        if (arr.Length == 1)
                        {
                            object obj = arr.GetValue(0);

                            if (obj != null)
                            {
                                value = obj.ToString();
                            }
                        }
                        else // array to set
                        {
                            StringBuilder sb = new StringBuilder();

                            // GetLength(0) bounds the loop by the first dimension; null elements
                            // are skipped, so {"a", null, "b"} gives "ab".
                            for (int i = 0; i < arr.GetLength(0); i++)
                            {
                                object obj = arr.GetValue(i);

                                if (obj != null)
                                {
                                    sb.Append(obj.ToString());
                                }
                            }

                            // The concatenation is returned at once and is never null, even when
                            // all elements were null.
                            return sb.ToString();
                        }
                    }
                }
                else
                {
                    value = prop.Value.ToString();
                }
            }
            return value;
        }

        /// <summary>
        /// Case-sensitive form, used for the level types and the property value.
        /// </summary>
        private static bool IsObjectsEqual(object obj1, object obj2)
        {
            return IsObjectsEqual(obj1, obj2, false);
        }
        /// <summary>
        /// Reference-equal or both-null values are equal. Otherwise ToString results are compared,
        /// lower-cased invariantly when ignoreCase is true.
        /// </summary>
        private static bool IsObjectsEqual(object obj1, object obj2, bool ignoreCase)
        {
            // The == operator on object is reference equality, so two distinct boxed values that
            // hold the same data fall through to the text comparison.
            if (obj1 == obj2)
            {
                return true;
            }

            if (obj1 != null && obj2 != null)
            {
                if (ignoreCase)
                {
                    // Example: "Table1" and "TABLE1" both lower to "table1" and are equal when
                    // ignoreCase is true.
                    return obj1.ToString().ToLower(CultureInfo.InvariantCulture) ==
                        obj2.ToString().ToLower(CultureInfo.InvariantCulture);
                }
                else
                {
                    return obj1.ToString() == obj2.ToString();
                }
            }
            // Exactly one side is null.
            return false;
        }

        /// <summary>
        /// Checks schema types and names.
        /// </summary>
        private static bool IsSchemasEqual(SqlExProperty prop1, SqlExProperty prop2)
        {
            // Level 0 types must agree exactly before the level 0 names are considered.
            if (!IsObjectsEqual(prop1.FormatedLevel0Type, prop2.FormatedLevel0Type))
            {
                return false;
            }
            // Differing level 0 names are accepted in most cases; only USER and SCHEMA levels
            // whose names do not equal their own parents' owners fail.
            if (!IsObjectsEqual(prop1.FormatedLevel0Name, prop2.FormatedLevel0Name))
            {
                string prop1Level0Type = prop1.Level0Type as string;
                if (prop1Level0Type != null)
                {
                    // For USER or SCHEMA levels, each side's level 0 name must equal its own
                    // parent's owner. Otherwise differing names are treated as different objects.
                    switch (prop1Level0Type)
                    {
                        case "USER":
                        case "SCHEMA":
                            {
                                // user ALPHA and user BETA have the same eprops
                                string level0name1 = prop1.Level0Name as string;
                                string level0name2 = prop2.Level0Name as string;
                                if (level0name1 != null && level0name2 != null)
                                {
                                    // Example: side 1 names A on a parent owned by A and side 2
                                    // names B on a parent owned by B, so they pass; side 2 naming
                                    // B on a parent owned by C fails.
                                    if (level0name1 != prop1.Parent.Owner
                                        || level0name2 != prop2.Parent.Owner)
                                    {
                                        // SchemaName should be either 'dbo' or same as schema
                                        return false;
                                    }
                                }
                                break;
                            }
                    }
                }
                // 'dbo' could be changed to user 'Schema N'
                return true;
            }
            // The level 0 names are equal.
            return true;
        }

        /// <summary>
        /// Permission equality: state, type, grantee and column list. The grantee follows the case
        /// option, and the column list is compared exactly.
        /// </summary>
        internal static bool IsPermissionsEqual(SqlSubObject obj1, SqlSubObject obj2, CatalogObject co)
        {
            SqlPermission perm1 = obj1 as SqlPermission;
            SqlPermission perm2 = obj2 as SqlPermission;

            if (perm1 == null && perm2 == null)
            {
                return true;
            }

            if (perm1 == null && perm2 != null || perm1 != null && perm2 == null)
            {
                return false;
            }

            IScriptFormatProvider formater = obj1.Formater;

            // Checked after the null pairing, so a permission against a missing one stays
            // different even with permissions ignored.
            if (formater.Options.IgnorePermissions)
            {
                return true;
            }

            // State and type compare by their text forms, exactly and with case kept.
            if (perm1.PermissionStateText != perm2.PermissionStateText)
            {
                return false;
            }

            if (perm1.PermissionTypeText != perm2.PermissionTypeText)
            {
                return false;
            }

            // The case option is read from perm1's formatter and applied by invariant upper-casing
            // of both grantee names.
            if (perm1.Formater.Options.IgnoreCaseInNames)
            {
                if (perm1.UserName.ToUpper(CultureInfo.InvariantCulture) != perm2.UserName.ToUpper(CultureInfo.InvariantCulture))
                {
                    return false;
                }
            }
            else if (perm1.UserName != perm2.UserName)
            {
                return false;
            }

            // The column list text is compared ordinally, so any difference in order or case
            // within the text counts.
            if (perm1.ColumnsList != perm2.ColumnsList)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        ///  SUM:BITS: Indexes compare.
        /// </summary>
        internal static bool IsIndexesEqual(SqlSubObject obj1, SqlSubObject obj2, CatalogObject co)
        {
            SqlIndex ind1 = obj1 as SqlIndex;
            SqlIndex ind2 = obj2 as SqlIndex;
            if (ind1 == null && ind2 == null)
            {
                return true;
            }

            // Either side may be null here, so the formatter is taken from whichever exists before
            // the ignore option is tested.
            IScriptFormatProvider formater = (obj1 ?? obj2).Formater;
            if (formater.Options.IgnoreIndexes)
            {
                return true;
            }

            // Reached only when indexes are not ignored; with them ignored, an index paired with a
            // missing one was already reported equal.
            if (ind1 == null || ind2 == null)
            {
                return false;
            }

            // Used later to skip the lock options on memory-optimized tables.
            bool isOptimisedTable = false;
            CatalogTable ct = co as CatalogTable;
            if (ct != null)
            {
                // Indexes that start with the generated graph prefix are created by the server, so
                // they always match.
                if (ct.IsGraphTable && ind1.Name.StartsWith("GRAPH_UNIQUE_INDEX_"))
                {
                    // Only ind1's name is tested, so a generated graph index on side 1 matches
                    // whatever it is paired with.
                    return true; // ignore
                }
                isOptimisedTable = ct.IsMemoryOptimized;
            }

            // Names are skipped when index names are ignored, so two indexes with different names
            // but equal definitions can pair up.
            if (!formater.Options.IgnoreIndexesName
                && formater.CompareStrings(ind1.Name, ind2.Name, formater.Options.IgnoreCaseInNames) != 0)
            {
                return false;
            }
            //--
            if (ind1.IsDisabled != ind2.IsDisabled)
            {
                // The disabled state has no ignore option and always counts.
                return false;
            }

            Sql2012Index sql2012Index1 = ind1 as Sql2012Index;
            Sql2012Index sql2012Index2 = ind2 as Sql2012Index;
            // Stays false for index objects that are not Sql2012Index.
            bool columnStoreIndex1 = false;
            if (sql2012Index1 != null)
            {
                columnStoreIndex1 = sql2012Index1.IsColumnstoreIndex;
            }
            bool columnStoreIndex2 = false;
            if (sql2012Index2 != null)
            {
                columnStoreIndex2 = sql2012Index2.IsColumnstoreIndex;
            }

            // if table is memory optimized then Clustered attributes makes no sense
            if (!(ind1.IsClustered && columnStoreIndex1 && ind2.IsClustered && columnStoreIndex2)
                && formater.CompareStrings(ind1.ColList, ind2.ColList, formater.Options.IgnoreCaseInNames) != 0)
            {
                // The column lists are skipped only when both indexes are clustered columnstore
                // indexes. Example: two clustered columnstore indexes with different ColList pass,
                // while a clustered rowstore pair must have matching lists.
                return false;
            }

            // Hash status is read from ind1 only, and later turns off the secondary attribute and
            // lock checks for both sides.
            bool isHashIndex = ind1.IsHashIndex;

            Sql2008Index sql2008Index1 = ind1 as Sql2008Index;
            Sql2008Index sql2008Index2 = ind2 as Sql2008Index;
            // The 2008 checks need both sides as Sql2008Index; otherwise they are skipped and the
            // general checks below decide.
            if (formater.Options.ScriptCompatibility >= ScriptCompatibilityLevel.Sql2008)
            {
                if (sql2008Index1 != null && sql2008Index2 != null)
                {
                    // A spatial index against an ordinary one always fails at this level.
                    if (sql2008Index1.IsSpatialIndex != sql2008Index2.IsSpatialIndex)
                    {
                        return false;
                    }

                    // Spatial indexes are fully decided inside this block and return without
                    // reaching the general checks below.
                    if (sql2008Index1.IsSpatialIndex) // spatial indexes have its own unique attributes
                    {
                        //SpatialIndexAttributes
                        if (!formater.Options.IgnoreFillfactor && sql2008Index1.FillFactor != sql2008Index2.FillFactor)
                        {
                            // The spatial path has its own copies of the fill factor, lock,
                            // secondary-attribute and filegroup checks, each under the same ignore
                            // option as the general checks.
                            return false;
                        }
                        if (!formater.Options.IgnoreIndexLock)
                        {
                            if (sql2008Index1.AllowRowLocks != sql2008Index2.AllowRowLocks)
                            {
                                return false;
                            }

                            if (sql2008Index1.AllowPageLocks != sql2008Index2.AllowPageLocks)
                            {
                                return false;
                            }
                        }

                        if (!formater.Options.IgnoreSecondaryAttributes)
                        {
                            if (sql2008Index1.IsPadIndex != sql2008Index2.IsPadIndex)
                            {
                                return false;
                            }

                            if (sql2008Index1.IgnoreDupKeys != sql2008Index2.IgnoreDupKeys)
                            {
                                return false;
                            }

                            if (sql2008Index1.NoRecompute != sql2008Index2.NoRecompute)
                            {
                                return false;
                            }
                        }

                        // Filegroups go through CompareFileGroupStatement, so an explicit primary
                        // filegroup equals an omitted one.
                        if (!formater.Options.IgnoreFileGroups && !CompareFileGroupStatement(sql2008Index1.FileGroupStatement, sql2008Index2.FileGroupStatement, formater))
                        {
                            return false;
                        }

                        //SpatialIndexTable
                        if (!sql2008Index1.SpatialIndexType.Equals(sql2008Index2.SpatialIndexType))
                        {
                            // The spatial index type is compared through Equals on side 1's value.
                            return false;
                        }

                        //BoundingBox
                        if (sql2008Index1.BoundingBoxXMin != sql2008Index2.BoundingBoxXMin ||
                            sql2008Index1.BoundingBoxYMin != sql2008Index2.BoundingBoxYMin ||
                            sql2008Index1.BoundingBoxXMax != sql2008Index2.BoundingBoxXMax ||
                            sql2008Index1.BoundingBoxYMax != sql2008Index2.BoundingBoxYMax)
                        {
                            // Bounding box coordinates must be identical; no tolerance is applied.
                            return false;
                        }

                        //GridsAndSizes
                        if (sql2008Index1.CellsPerObject != sql2008Index2.CellsPerObject)
                        {
                            // Cells per object must match exactly before the grid densities are
                            // compared.
                            return false;
                        }

                        // Grid levels use culture-sensitive comparison with case kept.
                        if (string.Compare(sql2008Index1.Level1Grid, sql2008Index2.Level1Grid, StringComparison.CurrentCulture) != 0
                            || string.Compare(sql2008Index1.Level2Grid, sql2008Index2.Level2Grid, StringComparison.CurrentCulture) != 0
                            || string.Compare(sql2008Index1.Level3Grid, sql2008Index2.Level3Grid, StringComparison.CurrentCulture) != 0
                            || string.Compare(sql2008Index1.Level4Grid, sql2008Index2.Level4Grid, StringComparison.CurrentCulture) != 0)
                        {
                            return false;
                        }

                        // Auto-grid and columnstore flags are compared at 2012 level when both
                        // sides are Sql2012Index.
                        if (formater.Options.ScriptCompatibility >= ScriptCompatibilityLevel.Sql2012)
                        {
                            if (sql2012Index1 != null && sql2012Index2 != null)
                            {
                                if (sql2012Index1.UsedAutoGrid != sql2012Index2.UsedAutoGrid)
                                {
                                    return false;
                                }
                                if (sql2012Index1.IsColumnstoreIndex != sql2012Index2.IsColumnstoreIndex)
                                {
                                    return false;
                                }
                            }
                        }
                        return true; // case when column is defined in "SpatialParameters" ignore any
                    }
                    else
                    {
                        // Compression is passed the destination formatter. The filter text is
                        // compared only when both sides have a filter.
                        if (!IsDataCompressionOptionEqual(
                            sql2008Index1.PhysicalPartitions,
                             sql2008Index2.PhysicalPartitions,
                              sql2008Index2.Formater))
                        {
                            return false;
                        }

                        // A filtered index against an unfiltered one always fails.
                        if (sql2008Index1.HasFilter != sql2008Index2.HasFilter)
                        {
                            return false;
                        }
                        if (sql2008Index1.HasFilter && sql2008Index2.HasFilter)
                        {
                            // Filter text goes through side 1's formatter's normalized-body
                            // comparison.
                            if (!sql2008Index1.Formater.CaseOptedEqualNormalizedBodies(sql2008Index1.FilterDefinition, sql2008Index2.FilterDefinition))
                            {
                                return false;
                            }
                        }
                    }
                }
            }

            //--
            if (ind1.IsClustered != ind2.IsClustered)
            {
                // Clustered and unique flags have no ignore option.
                return false;
            }

            //--
            if (ind1.IsUnique != ind2.IsUnique)
            {
                return false;
            }

            // Filegroups support for indexes are available starting with 8.x - need to test further
            if (!formater.Options.IgnoreFileGroups && (formater.Options.ScriptCompatibility != ScriptCompatibilityLevel.Sql2000WithDependencies) && !CompareFileGroupStatement(ind1.FileGroupStatement, ind2.FileGroupStatement, formater))
            {
                // Skipped when filegroups are ignored and also in Sql2000WithDependencies mode.
                return false;
            }

            // FillFactor is not supported for Sql2000 projects	
            if (!formater.Options.IgnoreFillfactor && (formater.Options.ScriptCompatibility != ScriptCompatibilityLevel.Sql2000WithDependencies) && ind1.FillFactor != ind2.FillFactor)
            {
                // Fill factor is likewise skipped in Sql2000WithDependencies mode.
                return false;
            }

            // For in-memory optimized table these attributes are ignored
            bool isMemoryOptimized = false;
            if (ct != null)
            {
                // Same value as isOptimisedTable above, read again for the checks below.
                isMemoryOptimized = ct.IsMemoryOptimized;
            }

            // Hash indexes skip the padding, duplicate-key and recompute flags. Memory-optimized
            // tables also skip NoRecompute.
            if (!formater.Options.IgnoreSecondaryAttributes && !isHashIndex)
            {
                // Pad index is skipped in Sql2000WithDependencies mode; duplicate-key handling is
                // always compared in this block.
                if ((formater.Options.ScriptCompatibility != ScriptCompatibilityLevel.Sql2000WithDependencies) && ind1.IsPadIndex != ind2.IsPadIndex)
                {
                    return false;
                }
                if (ind1.IgnoreDupKeys != ind2.IgnoreDupKeys)
                {
                    return false;
                }
                if (!isMemoryOptimized && ind1.NoRecompute != ind2.NoRecompute)
                {
                    return false;
                }
            }

            // Sql2005Index
            Sql2005Index sql2005Index1 = ind1 as Sql2005Index;
            Sql2005Index sql2005Index2 = ind2 as Sql2005Index;
            // The 2005 checks need both sides as Sql2005Index; a mixed pair skips them and is
            // decided by the earlier checks.
            if (formater.Options.ScriptCompatibility >= ScriptCompatibilityLevel.Sql2005)
            {
                if (sql2005Index1 != null && sql2005Index2 != null)
                {
                    // Included columns must match as a name set, and also in order unless column
                    // order is ignored.
                    if (!IsColumnsNamesCollectionsEqual(sql2005Index1.IncludedColumns, sql2005Index2.IncludedColumns))
                    {
                        // Example: included columns [a, b] against [b, a] pass this set test, then
                        // fail the ordered list test below unless column order is ignored.
                        return false;
                    }

                    // SUM:BITS:ss comparing according to not reordered columnAndIndex
                    if (!formater.Options.IgnoreColumnOrders
                        && formater.CompareStrings(sql2005Index1.IncludedColList, sql2005Index2.IncludedColList, formater.Options.IgnoreCaseInNames) != 0)
                    {
                        return false;
                    }

                    // Fill factor is compared again for 2005-level indexes, under the same ignore
                    // option.
                    if (!formater.Options.IgnoreFillfactor && sql2005Index1.FillFactor != sql2005Index2.FillFactor)
                    {
                        return false;
                    }

                    if (!formater.Options.IgnoreSecondaryAttributes && !isHashIndex)
                    {
                        if (sql2005Index1.IsPadIndex != sql2005Index2.IsPadIndex)
                        {
                            return false;
                        }
                        if (sql2005Index1.IgnoreDupKeys != sql2005Index2.IgnoreDupKeys)
                        {
                            return false;
                        }
                        if (!isMemoryOptimized && sql2005Index1.NoRecompute != sql2005Index2.NoRecompute)
                        {
                            return false;
                        }
                    }

                    //Sql2012Index
                    Sql2012Index sql2012Index = ind1 as Sql2012Index;
                    // The brace-less ifs below form one chain: lock options are compared only when
                    // neither index is columnstore, the table is not memory-optimized, ind1 is not
                    // hash and index locks are not ignored.
                    Sql2012Index sql2012DestIndex = ind2 as Sql2012Index;

                    //Do not compare these attributes for memory optimized table
                    if (!isOptimisedTable && !isHashIndex)
                    {
                        //these attributes do not apply to Columnstore indexes

                        //if at least the first is not columnstore
                        if (sql2012Index == null || (sql2012Index != null && !sql2012Index.IsColumnstoreIndex))

                            //if at least secont is not columnstore
                            if (sql2012DestIndex == null || (sql2012DestIndex != null && !sql2012DestIndex.IsColumnstoreIndex))

                                if (!formater.Options.IgnoreIndexLock)
                                {
                                    if (sql2005Index1.AllowRowLocks != sql2005Index2.AllowRowLocks)
                                    {
                                        return false;
                                    }
                                    if (sql2005Index1.AllowPageLocks != sql2005Index2.AllowPageLocks)
                                    {
                                        return false;
                                    }
                                }
                    }

                    //Sql2014.Hash Indexes
                    Sql2014Index sql2014Index = ind1 as Sql2014Index;
                    Sql2014Index sql2014Index2 = ind2 as Sql2014Index;
                    
                    // Hash flag and bucket count are compared only when both sides are
                    // Sql2014Index.
                    if (sql2014Index != null && sql2014Index2 != null)
                    {
                        // Hash flag and bucket count are compared even on memory-optimized tables;
                        // unlike the primary key check, bucket count is compared for non-hash
                        // indexes too.
                        if (sql2014Index.IsHashIndex != sql2014Index2.IsHashIndex)
                        {
                            return false;
                        }

                        if (sql2014Index.BucketCount != sql2014Index2.BucketCount)
                        {
                            return false;
                        }
                    }
                }
            }
            // Every check that applied to this pair passed.
            return true;
        }

        /// <summary>
        /// Compares data compression per partition. Partitions are grouped by upper-cased
        /// compression name, and each group's set of partition numbers must match.
        /// </summary>
        internal static bool IsDataCompressionOptionEqual(SubObjectsCollection physicalPartitions1, SubObjectsCollection physicalPartitions2,
            IScriptFormatProvider formater)
        {
            // Ignoring filegroups also turns off compression checks.
            if (formater.Options.IgnoreFileGroups || formater.Options.IgnoreDataCompression)
            {
                return true;
            }

            // Each map groups partition numbers under their compression name.
            Dictionary<string, List<int>> list1 = new Dictionary<string, List<int>>();
            Dictionary<string, List<int>> list2 = new Dictionary<string, List<int>>();

            // The typed foreach casts each element to Sql2008Partition.
            foreach (Sql2008Partition p1 in physicalPartitions1)
            {
                // Upper-casing makes "page" and "PAGE" one key.
                string dataCompression = p1.DataCompression.ToUpper(CultureInfo.InvariantCulture);
                if (list1.ContainsKey(dataCompression))
                {
                    list1[dataCompression].Add(p1.PartitionNumber);
                }
                else
                {
                    List<int> val = new List<int>();
                    val.Add(p1.PartitionNumber);
                    list1.Add(dataCompression, val);
                }
            }

            foreach (Sql2008Partition p2 in physicalPartitions2)
            {
                // This conversion uses the current culture, while side 1 uses the invariant
                // culture. Both feed the same key comparison.
                string dataCompression = p2.DataCompression.ToUpper();
                if (list2.ContainsKey(dataCompression))
                {
                    list2[dataCompression].Add(p2.PartitionNumber);
                }
                else
                {
                    List<int> val = new List<int>();
                    val.Add(p2.PartitionNumber);
                    list2.Add(dataCompression, val);
                }
            }

            // A side that is entirely "NONE" is cleared, so it compares equal to a side with no
            // partitions. Example: {NONE:[1,2]} versus {} gives equal, while {NONE:[1],PAGE:[2]}
            // is kept.
            if (list1.Count == 1 && list1.ContainsKey("NONE"))
            {
                list1.Clear();
            }
            if (list2.Count == 1 && list2.ContainsKey("NONE"))
            {
                list2.Clear();
            }

            // Example: side 1 {PAGE:[1,2]} against side 2 {PAGE:[1], ROW:[2]} fails here on key
            // count, 1 against 2.
            if (list1.Count != list2.Count)
            {
                return false;
            }
            else
            {
                foreach (string key in list1.Keys)
                {
                    if (!list2.ContainsKey(key))
                    {
                        return false;
                    }

                    List<int> val1 = list1[key];
                    List<int> val2 = list2[key];
                    // Groups of different size differ before their numbers are checked.
                    if (val1.Count != val2.Count)
                    {
                        return false;
                    }

                    // Numbers are matched without being used up; with equal counts, [1,1] against
                    // [1,2] passes because both 1s find a match.
                    foreach (int i in val1)
                    {
                        bool found = false;
                        foreach (int j in val2)
                        {
                            if (i == j)
                            {
                                found = true;
                                break;
                            }
                        }

                        if (!found)
                        {
                            return false;
                        }
                    }

                }
            }

            // The same compression names hold matching partition numbers on both sides.
            return true;
        }

        /// <summary>
        /// Statistics equality: name, column count, ordered column list and, when both sides have
        /// it, NoRecompute.
        /// </summary>
        internal static bool IsStatisticsEqual(SqlSubObject obj1, SqlSubObject obj2, CatalogObject co)
        {
            SqlStatistics st1 = obj1 as SqlStatistics;
            SqlStatistics st2 = obj2 as SqlStatistics;
            if (st1 == null && st2 == null)
            {
                return true;
            }

            // Either side may be null here, so the formatter comes from whichever object exists.
            IScriptFormatProvider formater = (obj1 ?? obj2).Formater;
            if (formater.Options.IgnoreStatistics)
            {
                return true;
            }

            if (st2 == null && st1 != null || st1 == null && st2 != null)
            {
                return false;
            }

            if (formater.CompareStrings(st1.Name, st2.Name, formater.Options.IgnoreCaseInNames) != 0)
            {
                return false;
            }

            // Column counts are compared before the list text, so lists of different lengths fail
            // early.
            if (st1.Columns.Count != st2.Columns.Count)
            {
                return false;
            }

            // The column list text keeps order, so statistics on (a, b) and (b, a) differ.
            if (formater.CompareStrings(st1.Columns.ColList, st2.Columns.ColList, formater.Options.IgnoreCaseInNames) != 0)
            {
                return false;
            }

            Sql2014Statistics sql2014Statistics = obj1 as Sql2014Statistics;
            Sql2014Statistics sql2014Statistics2 = obj2 as Sql2014Statistics;

            // NoRecompute is compared only when both sides are Sql2014Statistics.
            if (sql2014Statistics != null && sql2014Statistics2 != null)
            {
                if (sql2014Statistics.NoRecompute != sql2014Statistics2.NoRecompute)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Primary key equality. On tables, the columns go through the column mapping; on other
        /// objects, the column list text is compared.
        /// </summary>
        internal static bool IsPrimaryKeysEqual(SqlSubObject obj1, SqlSubObject obj2, CatalogObject co)
        {

            SqlPrimaryKey pk1 = obj1 as SqlPrimaryKey;
            SqlPrimaryKey pk2 = obj2 as SqlPrimaryKey;
            if (pk1 == null && pk2 == null)
            {
                return true;
            }

            IScriptFormatProvider formater = (obj1 ?? obj2).Formater;
            if (formater.Options.IgnorePrimaryKeys)
            {
                return true;
            }

            if (pk1 == null && pk2 != null || pk1 != null && pk2 == null)
            {
                return false;
            }

            // Constraint names are compared unless ignored, and checked a second time below with
            // CaseOptedEqualNames.
            if (!formater.Options.IgnoreConstraintNames
                && formater.CompareStrings(pk1.Name, pk2.Name, formater.Options.IgnoreCaseInNames) != 0)
            {
                return false;
            }

            CatalogTable ct = co as CatalogTable;
            // For tables the key columns go through the table's column mapping, so a renamed but
            // mapped column still matches at its position.
            if (ct != null)
            {
                // SUM:BITS: here is sturcture column map already for table columns not for pk
                if (!IsColumnNamesEqualAccordingMapping(pk1.Columns, pk2.Columns, ct))
                {
                    return false;
                }
            }
            else
            {
                // Outside tables the column list text is compared under the case option.
                if (formater.CompareStrings(pk1.ColList, pk2.ColList, formater.Options.IgnoreCaseInNames) != 0)
                {
                    return false;
                }
            }

            // Clustered state has no ignore option.
            if (pk1.IsClustered != pk2.IsClustered)
            {
                return false;
            }

            //----
            if (!formater.Options.IgnoreConstraintNames
                && !formater.CaseOptedEqualNames(pk1.Name, pk2.Name))
            {
                return false;
            }

            // Filegroups support for constraints are available starting with 8.x - need to test further
            if (!formater.Options.IgnoreFileGroups && (formater.Options.ScriptCompatibility != ScriptCompatibilityLevel.Sql2000WithDependencies) && !CompareFileGroupStatement(pk1.FileGroupStatement, pk2.FileGroupStatement, formater))
            {
                // Skipped when filegroups are ignored and in Sql2000WithDependencies mode.
                return false;
            }

            //----
            if (!formater.Options.IgnoreFillfactor && pk1.FillFactor != pk2.FillFactor)
            {
                // Fill factor has no Sql2000WithDependencies exception here, unlike the index
                // comparison.
                return false;
            }

            Sql2005PrimaryKey sql2005srcpk = pk1 as Sql2005PrimaryKey;
            Sql2005PrimaryKey sql2005destpk = pk2 as Sql2005PrimaryKey;
            // If either table is memory-optimized, the lock options are not compared.
            bool isMemoryOptimized = false;
            // Memory optimization is taken from either catalog table side that is a Sql2014Table,
            // so one memory-optimized side is enough.
            if (ct != null)
            {
                if (ct.Table1 != null)
                {
                    Sql2014Table t = ct.Table1 as Sql2014Table;
                    if (t!=null && t.IsMemoryOptimized)
                    {
                        isMemoryOptimized = true;
                    }
                }

                if (ct.Table2 != null)
                {
                    Sql2014Table t = ct.Table2 as Sql2014Table;
                    if (t != null && t.IsMemoryOptimized)
                    {
                        isMemoryOptimized = true;
                    }
                }
            }

            // Lock options need the 2005 level, both sides as Sql2005PrimaryKey, a table that is
            // not memory-optimized and index locks not ignored.
            if ((formater.Options.ScriptCompatibility >= ScriptCompatibilityLevel.Sql2005)
                && sql2005srcpk != null && sql2005destpk != null && !isMemoryOptimized && !formater.Options.IgnoreIndexLock)
            {
                if (sql2005srcpk.AllowRowLocks != sql2005destpk.AllowRowLocks)
                {
                    return false;
                }
                if (sql2005srcpk.AllowPageLocks != sql2005destpk.AllowPageLocks)
                {
                    return false;
                }
            }

            //--
            Sql2008PrimaryKey sql2008srcpk = pk1 as Sql2008PrimaryKey;
            Sql2008PrimaryKey sql2008destpk = pk2 as Sql2008PrimaryKey;
            if (formater.Options.ScriptCompatibility >= ScriptCompatibilityLevel.Sql2008)
            {
                if (sql2008srcpk != null && sql2008destpk != null)
                {
                    // Compression goes through the same per-partition grouping as indexes, using
                    // the destination formatter's options.
                    if (!IsDataCompressionOptionEqual(sql2008srcpk.PhysicalPartitions, sql2008destpk.PhysicalPartitions,
                       sql2008destpk.Formater))
                    {
                        return false;
                    }
                }
            }

            //--
            Sql2014PrimaryKey sql2014srcpk = pk1 as Sql2014PrimaryKey;
            Sql2014PrimaryKey sql2014destpk = pk2 as Sql2014PrimaryKey;
            if (formater.Options.ScriptCompatibility >= ScriptCompatibilityLevel.Sql2014)
            {
                if (sql2014srcpk != null && sql2014destpk != null)
                {
                    // Bucket count matters only for hash keys; two non-hash keys with different
                    // bucket counts pass.
                    if (sql2014srcpk.IsHashIndex != sql2014destpk.IsHashIndex)
                    {
                        return false;
                    }
                    if (sql2014srcpk.IsHashIndex && sql2014srcpk.BucketCount != sql2014destpk.BucketCount)
                    {
                        return false;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Subset of IsPrimaryKeysEqual without filegroup, fill factor, lock or compression checks,
        /// so that only the key shape and type-relevant flags are compared.
        /// </summary>
        internal static bool IsPrimaryKeysDataTypeEqual(SqlSubObject obj1, SqlSubObject obj2, CatalogObject co)
        {

            SqlPrimaryKey pk1 = obj1 as SqlPrimaryKey;
            SqlPrimaryKey pk2 = obj2 as SqlPrimaryKey;
            if (pk1 == null && pk2 == null)
            {
                return true;
            }

            // Formatter from whichever side exists, as in IsPrimaryKeysEqual.
            IScriptFormatProvider formater = (obj1 ?? obj2).Formater;
            if (formater.Options.IgnorePrimaryKeys)
            {
                return true;
            }

            if (pk1 == null && pk2 != null || pk1 != null && pk2 == null)
            {
                return false;
            }

            if (!formater.Options.IgnoreConstraintNames
                && formater.CompareStrings(pk1.Name, pk2.Name, formater.Options.IgnoreCaseInNames) != 0)
            {
                return false;
            }

            CatalogTable ct = co as CatalogTable;
            // Columns go through the mapping for tables and through list text otherwise, exactly
            // as in IsPrimaryKeysEqual.
            if (ct != null)
            {
                // SUM:BITS: here is sturcture column map already for table columns not for pk
                if (!IsColumnNamesEqualAccordingMapping(pk1.Columns, pk2.Columns, ct))
                {
                    return false;
                }
            }
            else
            {
                if (formater.CompareStrings(pk1.ColList, pk2.ColList, formater.Options.IgnoreCaseInNames) != 0)
                {
                    return false;
                }
            }

            if (pk1.IsClustered != pk2.IsClustered)
            {
                return false;
            }

            //----
            if (!formater.Options.IgnoreConstraintNames
                && !formater.CaseOptedEqualNames(pk1.Name, pk2.Name))
            {
                return false;
            }

            //--
            Sql2014PrimaryKey sql2014srcpk = pk1 as Sql2014PrimaryKey;
            Sql2014PrimaryKey sql2014destpk = pk2 as Sql2014PrimaryKey;
            // The hash rules are the same as in IsPrimaryKeysEqual.
            if (formater.Options.ScriptCompatibility >= ScriptCompatibilityLevel.Sql2014)
            {
                if (sql2014srcpk != null && sql2014destpk != null)
                {
                    if (sql2014srcpk.IsHashIndex != sql2014destpk.IsHashIndex)
                    {
                        return false;
                    }
                    if (sql2014srcpk.IsHashIndex && sql2014srcpk.BucketCount != sql2014destpk.BucketCount)
                    {
                        return false;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Unique constraint equality. When co is not a table, the columns are not compared at all;
        /// only the name check is repeated.
        /// </summary>
        internal static bool IsUniquesEqual(SqlSubObject obj1, SqlSubObject obj2, CatalogObject co)
        {
            SqlUnique u1 = obj1 as SqlUnique;
            SqlUnique u2 = obj2 as SqlUnique;
            if (u1 == null && u2 == null)
            {
                return true;
            }

            IScriptFormatProvider formater = (obj1 ?? obj2).Formater;
            if (formater.Options.IgnoreUniques)
            {
                return true;
            }
            if (u1 == null && u2 != null || u1 != null && u2 == null)
            {
                return false;
            }

            if (!formater.Options.IgnoreConstraintNames
                && formater.CompareStrings(u1.Name, u2.Name, formater.Options.IgnoreCaseInNames) != 0)
            {
                return false;
            }

            CatalogTable ct = co as CatalogTable;
            // For tables the columns go through the mapping; otherwise the name check is repeated
            // and the columns are not compared.
            if (ct != null)
            {
                // SUM:BITS: here is sturcture column map already for table columns not for uc
                if (!IsColumnNamesEqualAccordingMapping(u1.Columns, u2.Columns, ct))
                {
                    return false;
                }
            }
            else
            {
                // SUM:BITS: for not table constraints (BUGS!)
                if (!formater.Options.IgnoreConstraintNames
                && formater.CompareStrings(u1.Name, u2.Name, formater.Options.IgnoreCaseInNames) != 0)
                {
                    return false;
                }
            }

            // Clustered state has no ignore option.
            if (u1.IsClustered != u2.IsClustered)
            {
                return false;
            }
            if (!formater.Options.IgnoreFileGroups && (formater.Options.ScriptCompatibility != ScriptCompatibilityLevel.Sql2000WithDependencies) && !CompareFileGroupStatement(u1.FileGroupStatement, u2.FileGroupStatement, formater))
            {
                return false;
            }


            //----
            if (!formater.Options.IgnoreFillfactor && u1.FillFactor != u2.FillFactor)
            {
                return false;
            }

            // WithNoCheck counts unless ignored.
            if (!formater.Options.IgnoreWithNoCheck && u1.WithNoCheck != u2.WithNoCheck)
            { // For java client
                return false;
            }

            return true;
        }

        /// <summary>
        /// XML index equality. The general index rules apply first, then the indexed column and the
        /// primary/secondary kind. Secondary indexes also compare their kind and the primary XML
        /// index they use.
        /// </summary>
        internal static bool Is2005XmlIndexesEqual(SqlSubObject obj1, SqlSubObject obj2, CatalogObject co)
        {
            Sql2005XmlIndex ind1 = obj1 as Sql2005XmlIndex;
            Sql2005XmlIndex ind2 = obj2 as Sql2005XmlIndex;
            if (ind1 == null && ind2 == null)
            {
                return true;
            }

            IScriptFormatProvider formater = (obj1 ?? obj2).Formater;
            if (formater.Options.IgnoreIndexes)
            {
                return true;
            }

            if (ind2 == null && ind1 != null || ind1 == null && ind2 != null)
            {
                return false;
            }

            // IsIndexesEqual gets the original sub-objects; its own ignore and null checks repeat
            // these, and its general index rules apply before the XML-specific ones.
            if (!IsIndexesEqual(obj1, obj2, co))
            {
                return false;
            }

            // The indexed xml column name follows the case option.
            if (formater.CompareStrings(ind1.ColumnName, ind2.ColumnName, formater.Options.IgnoreCaseInNames) != 0)
            {
                return false;
            }

            if (ind1.IsPrimary != ind2.IsPrimary)
            {
                return false;
            }

            if (!ind1.IsPrimary)
            {
                // Secondary indexes also compare their kind and the primary XML index they are
                // built on.
                if (ind1.SecondaryType != ind2.SecondaryType)
                {
                    return false;
                }
                if (formater.CompareStrings(ind1.UsingXmlIndexName, ind2.UsingXmlIndexName, formater.Options.IgnoreCaseInNames) != 0)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Foreign key equality. On tables, the key columns and referenced columns go through the
        /// column mappings.
        /// </summary>
        internal static bool IsForeignKeysEqual(SqlSubObject obj1, SqlSubObject obj2, CatalogObject co)
        {
            SqlForeignKey fk1 = obj1 as SqlForeignKey;
            SqlForeignKey fk2 = obj2 as SqlForeignKey;
            if (fk1 == null && fk2 == null)
            {
                return true;
            }
            IScriptFormatProvider formater = (obj1 ?? obj2).Formater;
            if (formater.Options.IgnoreForeignKeys)
            {
                return true;
            }

            if (fk1 == null && fk2 != null || fk1 != null && fk2 == null)
            {
                return false;
            }

            // 1.
            if (!formater.Options.IgnoreConstraintNames
                && formater.CompareStrings(fk1.Name, fk2.Name, formater.Options.IgnoreCaseInNames) != 0)
            {
                return false;
            }

            CatalogTable ct = co as CatalogTable;
            if (ct != null)
            {
                // 2.
                if (!IsColumnNamesEqualAccordingMapping(fk1.FKColumns, fk2.FKColumns, ct))
                {
                    // Key columns match by position through the current table's mapping.
                    return false;
                }

                // 3.
                bool isRefColumnsEqual = false;
                // The referenced columns must be matched through the project's table pair for the
                // two referenced tables. When no paired table entry exists, the keys are
                // different.
                foreach (CatalogTable countProjTable in ct.CurrentProject.Structure.CollectionByType(SqlObjClass.Table))
                {
                    // Scans every table pair in the project; only pairs in both databases are
                    // read, matched by reference to the two referenced tables.
                    if (countProjTable.InBoth)
                    {
                        if (countProjTable.Table1 == fk1.RefTable
                            && countProjTable.Table2 == fk2.RefTable)
                        {
                            // Referenced columns use that referenced table pair's own mapping, not
                            // the current table's.
                            if (!IsColumnNamesEqualAccordingMapping(fk1.RefColumns, fk2.RefColumns, countProjTable))
                            {
                                return false;
                            }
                            isRefColumnsEqual = true;
                            break;
                        }
                    }
                }
                if (!isRefColumnsEqual)
                {
                    // No both-sides pair links the two referenced tables, so the keys differ.
                    return false;
                }
            }
            else
            {
                // Outside tables both column lists are compared as text.
                if (formater.CompareStrings(fk1.FKColumns.ColList, fk2.FKColumns.ColList, formater.Options.IgnoreCaseInNames) != 0)
                {
                    return false;
                }

                if (formater.CompareStrings(fk1.RefColumns.ColList, fk2.RefColumns.ColList, formater.Options.IgnoreCaseInNames) != 0)
                {
                    return false;
                }
            }

            //--
            string qName1 = fk1.RefTable.Formater.BuildQualifiedName(fk1.RefTable.Owner, fk1.RefTable.Name);
            string qName2 = fk2.RefTable.Formater.BuildQualifiedName(fk2.RefTable.Owner, fk2.RefTable.Name);
            // When the qualified referenced names differ, the names must still match and one owner
            // must equal the other side's mapped owner.
            if (!formater.CaseOptedEqualNames(qName1, qName2))
            {
                // Example: side 1 references dbo.T and side 2 app.T with side 2's MappedOwner set
                // to dbo; the names agree and side 1's owner equals side 2's mapped owner, so the
                // keys match.
                if (!formater.CaseOptedEqualNames(fk1.RefTable.Name, fk2.RefTable.Name))
                {
                    return false;
                }

                // SUM:BITS: object owner and filter name could be a subject to mapping
                if (fk2.RefTable.MappedOwner == null || fk1.RefTable.MappedOwner == null)
                {
                    // Without a mapped owner on both referenced tables, differing qualified names
                    // are a difference.
                    return false;
                }
                if (!formater.CaseOptedEqualNames(fk1.RefTable.Owner, fk2.RefTable.MappedOwner) && !formater.CaseOptedEqualNames(fk1.RefTable.MappedOwner, fk2.RefTable.Owner))
                {
                    return false;
                }
            }

            //--
            if (!formater.Options.IgnoreForeignKeysActions)
            {
                // At 2005 level and above, cascade flags and action types are compared directly.
                if (formater.Options.ScriptCompatibility >= ScriptCompatibilityLevel.Sql2005)
                {
                    // At 2005 level and above, cascade flags are compared directly.
                    if (fk1.DeleteCascade != fk2.DeleteCascade)
                    {
                        return false;
                    }

                    if (fk1.UpdateCascade != fk2.UpdateCascade)
                    {
                        return false;
                    }

                    if (fk1.DeleteActionType != fk2.DeleteActionType)
                    {
                        return false;
                    }
                    if (fk1.UpdateActionType != fk2.UpdateActionType)
                    {
                        return false;
                    }

                }
                else if (fk1.Formater.Options.ScriptCompatibility >= ScriptCompatibilityLevel.Sql2000)
                {
                    // Below 2005, with the level read from fk1's formatter, a cascade with a
                    // SetDefault or SetNull action counts as no cascade. Example: DeleteCascade
                    // true with SetNull against DeleteCascade false gives false on both sides and
                    // passes.
                    bool deleteCascade1 = fk1.DeleteCascade &&
                        (fk1.DeleteActionType != SqlReferentialAction.SetDefault) &&
                        (fk1.DeleteActionType != SqlReferentialAction.SetNull);
                    bool deleteCascade2 = fk2.DeleteCascade &&
                        (fk2.DeleteActionType != SqlReferentialAction.SetDefault) &&
                        (fk2.DeleteActionType != SqlReferentialAction.SetNull);
                    if (deleteCascade1 != deleteCascade2)
                    {
                        return false;
                    }

                    bool updateCascade1 = fk1.UpdateCascade &&
                        (fk1.UpdateActionType != SqlReferentialAction.SetDefault) &&
                        (fk1.UpdateActionType != SqlReferentialAction.SetNull);
                    bool updateCascade2 = fk2.UpdateCascade &&
                        (fk2.UpdateActionType != SqlReferentialAction.SetDefault) &&
                        (fk2.UpdateActionType != SqlReferentialAction.SetNull);
                    if (updateCascade1 != updateCascade2)
                    {
                        return false;
                    }
                }
            }

            //--
            if (!formater.Options.IgnoreWithNoCheck && fk1.WithNoCheck != fk2.WithNoCheck)
            { // For java client
                return false;
            }

            // Not-for-replication counts unless ignored.
            if (!formater.Options.IgnoreNotForReplication && fk1.NotForReplication != fk2.NotForReplication)
            { // For java client
                return false;
            }

            // Enabled state counts unless ignored.
            if (!formater.Options.IgnoreEnabledState && fk1.IsDisabled != fk2.IsDisabled)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Equality for references seen from the referenced side: key columns, referenced columns
        /// and the owning foreign-key table.
        /// </summary>
        internal static bool IsReferencesEqual(SqlSubObject obj1, SqlSubObject obj2, CatalogObject co)
        {
            SqlReference r1 = obj1 as SqlReference;
            SqlReference r2 = obj2 as SqlReference;
            if (r1 == null && r2 == null)
            {
                return true;
            }
            IScriptFormatProvider formater = (obj1 ?? obj2).Formater;
            if (formater.Options.IgnoreForeignKeys)
            {
                return true;
            }

            if (r2 == null && r1 != null || r1 == null && r2 != null)
            {
                return false;
            }

            // 1.
            if (!formater.Options.IgnoreConstraintNames
                && formater.CompareStrings(r1.Name, r2.Name, formater.Options.IgnoreCaseInNames) != 0)
            {
                return false;
            }

            // 2.
            if (formater.CompareStrings(r1.FKColumns.ColList, r2.FKColumns.ColList, formater.Options.IgnoreCaseInNames) != 0)
            {
                // Key and referenced column lists compare as text under the case option; no column
                // mapping is used here.
                return false;
            }
            // 3.
            if (formater.CompareStrings(r1.RefColumns.ColList, r2.RefColumns.ColList, formater.Options.IgnoreCaseInNames) != 0)
            {
                return false;
            }

            //--
            // 4.
            if (!formater.CaseOptedEqualNames(r1.FKTable.QualifiedName, r2.FKTable.QualifiedName))
            {
                // The owning table's qualified name must match; there is no owner-mapping fallback
                // as in IsForeignKeysEqual.
                return false;
            }

            //--
            if (!formater.Options.IgnoreForeignKeysActions &&
                formater.Options.ScriptCompatibility >= ScriptCompatibilityLevel.Sql2000)
            {
                // Cascade flags count at Sql2000 level and above unless key actions are ignored,
                // and action types also count from 2005.
                if (r1.DeleteCascade != r2.DeleteCascade)
                {
                    return false;
                }
                if (r1.UpdateCascade != r2.UpdateCascade)
                {
                    return false;
                }

                // Action types beyond the cascade flags are only compared at 2005 level and above.
                if (formater.Options.ScriptCompatibility >= ScriptCompatibilityLevel.Sql2005)
                {
                    if (r1.DeleteActionType != r2.DeleteActionType)
                    {
                        return false;
                    }
                    if (r1.UpdateActionType != r2.UpdateActionType)
                    {
                        return false;
                    }
                }
            }

            //--
            if (!formater.Options.IgnoreWithNoCheck && r1.WithNoCheck != r2.WithNoCheck)
            { // For java client
                return false;
            }

            if (!formater.Options.IgnoreNotForReplication && r1.NotForReplication != r2.NotForReplication)
            { // For java client
                return false;
            }

            return true;
        }

        /// <summary>
        /// Full-text index equality. The catalog is only compared when both sides have one; owner
        /// and table are not compared.
        /// </summary>
        internal static bool IsFulltextIndexesEqual(SqlSubObject obj1, SqlSubObject obj2)
        {
            SqlFulltextIndex ind1 = obj1 as SqlFulltextIndex;
            SqlFulltextIndex ind2 = obj2 as SqlFulltextIndex;
            if (ind1 == null && ind2 == null)
            {
                return true;
            }

            IScriptFormatProvider formater = (obj1 ?? obj2).Formater;
            if (formater.Options.IgnoreFullTextIndexes)
            {
                return true;
            }

            if (ind1 == null && ind2 != null || ind1 != null && ind2 == null)
            {
                return false;
            }

            if (!formater.Options.IgnoreIndexesName
                && formater.CompareStrings(ind1.Name, ind2.Name, formater.Options.IgnoreCaseInNames) != 0)
            {
                return false;
            }

            // The indexed column list compares as text under the case option.
            if (formater.CompareStrings(ind1.ColList, ind2.ColList, formater.Options.IgnoreCaseInNames) != 0)
            {
                return false;
            }

            // A key index on one side only is a difference.
            if (ind1.UniqueIndex == null && ind2.UniqueIndex != null || ind1.UniqueIndex != null && ind2.UniqueIndex == null)
            {
                return false;
            }

            if (ind1.UniqueIndex != null && ind2.UniqueIndex != null)
            {
                if (formater.CompareStrings(ind1.UniqueIndex.Name, ind2.UniqueIndex.Name, formater.Options.IgnoreCaseInNames) != 0)
                {
                    return false;
                }
            }

            // Catalog names compare only when both sides have a catalog; a catalog on one side
            // only passes.
            if (ind1.FulltextCatalog != null && ind2.FulltextCatalog != null
                && formater.CompareStrings(ind1.FulltextCatalog.Name, ind2.FulltextCatalog.Name, formater.Options.IgnoreCaseInNames) != 0)
            {
                // 'Owner' & 'IncludedTable' cannot be a subject of comparison since object owner and constraint table could be mapped
                return false;
            }

            if (formater.Options.ScriptCompatibility >= ScriptCompatibilityLevel.Sql2005)
            {
                Sql2005FulltextIndex sql2005Index1 = ind1 as Sql2005FulltextIndex;
                Sql2005FulltextIndex sql2005Index2 = ind2 as Sql2005FulltextIndex;
                if (sql2005Index1 != null && sql2005Index2 != null)
                {
                    // Change tracking compares by text at 2005 level when both sides are
                    // Sql2005FulltextIndex.
                    if (sql2005Index1.ChangeTrackingStateText != sql2005Index2.ChangeTrackingStateText)
                    {
                        return false;
                    }
                }
            }

            if (formater.Options.ScriptCompatibility >= ScriptCompatibilityLevel.Sql2012)
            {
                Sql2012FulltextIndex sql2012Index1 = ind1 as Sql2012FulltextIndex;
                Sql2012FulltextIndex sql2012Index2 = ind2 as Sql2012FulltextIndex;
                if (sql2012Index1 != null && sql2012Index2 != null)
                {
                    // Search property list names follow ind1's formatter's case rule.
                    if (!ind1.Formater.CaseOptedEqualNames(sql2012Index1.SearchPropertyListName, sql2012Index2.SearchPropertyListName))
                    {
                        return false;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Parameter equality. Position and name must match, and type rules depend on whether the
        /// parameter uses an alias or user type.
        /// </summary>
        internal static bool IsParametersEqual(IColumn obj1, IColumn obj2, CatalogObject co)
        {
            SqlParameter prm1 = obj1 as SqlParameter;
            SqlParameter prm2 = obj2 as SqlParameter;
            if (prm1 == null && prm2 == null)
            {
                return true;
            }

            if (prm2 == null && prm1 != null || prm1 == null && prm2 != null)
            {
                return false;
            }

            // ColumnId encodes position, so a reordered parameter list fails even with equal
            // names.
            if (prm1.ColumnId != prm2.ColumnId)
            {
                return false;
            }

            IScriptFormatProvider formater = obj1.Formater;
            // Name case follows the option from obj1's formatter.
            if (formater.CompareStrings(prm1.Name, prm2.Name, formater.Options.IgnoreCaseInNames) != 0)
            {
                return false;
            }

            // NativeTypeId differing from UserTypeId marks a user or alias type; that branch
            // compares by type identity.
            if (prm1.NativeTypeId != prm1.UserTypeId)
            {
                // For this native type both type ids must match exactly; no name or catalog lookup
                // is used.
                if (prm1.NativeTypeId == 0xF0)// 'sql_variant'
                {
                    if (prm1.NativeTypeId != prm2.NativeTypeId || prm1.UserTypeId != prm2.UserTypeId)
                    {
                        return false;
                    }
                }
                else if (formater.CompareStrings(prm1.UserTypeName, prm2.UserTypeName, formater.Options.IgnoreCaseInNames) != 0)
                {
                    // Type names differ, so each type is resolved by id in its own project
                    // database and compared by qualified name.
                    ISqlObject srcUDT = co.CurrentProject.Database1.Catalog.GetObject(SqlObjClass.@Type, prm1.UserTypeId);
                    ISqlObject destUDT = co.CurrentProject.Database2.Catalog.GetObject(SqlObjClass.@Type, prm2.UserTypeId);
                    if (srcUDT != null && destUDT != null)
                    {
                    if (formater.CompareStrings(srcUDT.QualifiedName, destUDT.QualifiedName, formater.Options.IgnoreCaseInNames) != 0)
                    {
                        return false;
                    }
                }
                    else if (prm1.UserTypeId == prm2.UserTypeId && prm1.UserTypeId == 256)
                    {
                        // predefined alias types NTEXT ;
                        return true;
                    }
                    else
                    {
                        // Any other type that cannot be resolved on either side is a difference.
                        return false;
                    }
                }
                // Direction is compared here for user types; the id 256 case above returns before
                // it, skipping the direction and 2005 checks.
                if (prm1.IsOutput != prm2.IsOutput)
                {
                    return false;
                }
            }
            else
            {
                // This native branch returns at once, so the XML and MaxLength checks below are
                // not run for it.
                if (prm1.NativeTypeName == "sql_variant")
                {
                    if (prm1.NativeTypeId != prm2.NativeTypeId || prm1.IsOutput != prm2.IsOutput)
                    {
                        return false;
                    }
                    return true;
                }

                // For native types, the type class decides which facets count. Most classes
                // compare only type id and direction; the remaining non-integer types also compare
                // precision and scale.
                ClassOfNativeType ct = SqlDataType.ClassNativeType(prm1.NativeTypeName, true);
                // ClassNativeType maps the name to a class; the first two case groups make the
                // same test.
                switch (ct)
                {
                    case ClassOfNativeType.Length:
                        if (prm1.NativeTypeId != prm2.NativeTypeId || prm1.IsOutput != prm2.IsOutput)
                        {
                            return false;
                        }
                        break;
                    case ClassOfNativeType.FixedLength:
                    case ClassOfNativeType.FixedPrecision:
                    case ClassOfNativeType.IdenticalLength:
                    case ClassOfNativeType.VariableOrMax:
                        if (prm1.NativeTypeId != prm2.NativeTypeId || prm1.IsOutput != prm2.IsOutput)
                        {
                            return false;
                        }
                        break;

                    // parameterTypeName == native
                    default:
                        switch (prm1.NativeTypeName)
                        {
                            case BIT:
                            case INT:
                            case TINY_INT:
                            case SMALL_INT:
                            case BIG_INT:
                                if (prm1.NativeTypeId != prm2.NativeTypeId || prm1.IsOutput != prm2.IsOutput)
                                {
                                    return false;
                                }
                                break;
                            default:
                                // Types reaching this branch also compare Precision and Scale, so
                                // a Scale of 2 against 3 fails.
                                if (prm1.NativeTypeId != prm2.NativeTypeId
                                    || prm1.Precision != prm2.Precision
                                    || prm1.Scale != prm2.Scale
                                    || prm1.IsOutput != prm2.IsOutput)
                                {
                                    return false;
                                }
                                break;
                        }
                        break;
                }

            }

            Sql2005Parameter sql2005prm1 = prm1 as Sql2005Parameter;
            Sql2005Parameter sql2005prm2 = prm2 as Sql2005Parameter;
            // XML and length checks need the 2005 level and both sides as Sql2005Parameter.
            if (formater.Options.ScriptCompatibility >= ScriptCompatibilityLevel.Sql2005)
            {
                if (sql2005prm1 != null && sql2005prm2 != null)
                {
                    if (sql2005prm1.IsXmlDocument != sql2005prm2.IsXmlDocument)
                    {
                        return false;
                    }
                    // XML schema collections are resolved by id in each project side and compared
                    // by exact name. A collection found on only one side makes the parameters
                    // different.
                    if (sql2005prm1.XmlCollectionId > 0 || sql2005prm2.XmlCollectionId > 0)
                    {
                        // Schema collections are looked up through the project-level catalog, not
                        // the per-database catalogs used for user types.
                        ICatalog catalog = co.CurrentProject.Catalog;
                        if (catalog != null)
                        {
                            Sql2005XmlSchemaCollection schema1 = null;
                            Sql2005XmlSchemaCollection schema2 = null;
                            // Both sides are searched in the same pass; if several entries share
                            // an id, the last one found wins.
                            foreach (CatalogObject cobj in catalog.CollectionByType(SqlObjClass.XMLSchemaColl))
                            {
                                if (cobj.InMaster)
                                {
                                    Sql2005XmlSchemaCollection sch = cobj.SqlObject1 as Sql2005XmlSchemaCollection;
                                    if (sch != null && sch.Id == sql2005prm1.XmlCollectionId)
                                    {
                                        schema1 = sch;
                                    }
                                }
                                if (cobj.InTarget)
                                {
                                    Sql2005XmlSchemaCollection sch = cobj.SqlObject2 as Sql2005XmlSchemaCollection;
                                    if (sch != null && sch.Id == sql2005prm2.XmlCollectionId)
                                    {
                                        schema2 = sch;
                                    }
                                }
                            }
                            if ((schema1 == null && schema2 != null) || (schema1 != null && schema2 == null))
                            {
                                return false;
                            }
                            else if (schema1 != null && schema2 != null)
                            {
                                // Names compare ordinally, so case differences count here whatever
                                // the case option says.
                                if (string.Compare(schema1.Name, schema2.Name, StringComparison.Ordinal) != 0)
                                {
                                    return false;
                                }
                            }
                        }
                    }

                    // Length
                    if (prm1.NativeTypeId != 42 // datetime2
                        && prm1.NativeTypeId != 106 // decimal
                        && prm1.NativeTypeId != 108 // numeric
                        && prm1.NativeTypeId != 43 // datetimeoffset
                        && prm1.NativeTypeId != 59 // real
                            // SUM:BITS: length is always 0 if it is sql2000 union bla-xml-data else precission
                        && sql2005prm1.MaxLength != sql2005prm2.MaxLength)
                    {
                        // MaxLength must agree for every native type id except those listed.
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Compares all bodies of two objects and records, per key, which bodies differ in
        /// co.DifferentBodies for later display.
        /// </summary>
        internal static bool IsBodiesEqual(
            CatalogObject co,
            SqlCommentedObject obj1,
            SqlCommentedObject obj2,
            Shared.Engine.Options.Options opts)
        {
            // When decryption is off and encrypted objects are to be treated as different, an
            // encrypted body on either side stops the comparison before DifferentBodies is cleared.
            if (!CoreProject.UseDecry)
            {
                if (opts.TreatEncryptedObjectsAsDifferent && (HasEncryptedBody(obj1) || HasEncryptedBody(obj2)))
                {
                    return false;
                }
            }

            // Cleared before any body is compared, so the map reflects only this call.
            co.DifferentBodies.Clear();
            bool isBodiesEqual = true;

            // With one body per side, the result is stored under key 0.
            if (obj1.Bodies.Count == 1 && obj2.Bodies.Count == 1)
            {
                // A single-body pair compares obj1.Body with obj2.Body rather than looking bodies
                // up by key.
                if (!IsBodiesEqual(
                    obj1.Body, obj1,
                    obj2.Body, obj2,
                    opts))
                {
                    isBodiesEqual = false;
                    co.DifferentBodies[0] = true;
                }
            }
            else
            {
                // Keys are taken from obj1 only. A key missing in obj2 is marked different, and
                // bodies only in obj2 are caught by the count check below.
                foreach (object key in obj1.Bodies.AsIDictionary.Keys) // "ugly" links
                {
                    if (!co.DifferentBodies.ContainsKey(key))
                    {
                        // Every side-1 key gets an entry, false until a difference is found.
                        co.DifferentBodies.Add(key, false);
                    }

                    SqlBody body1 = obj1.Bodies[key] as SqlBody;
                    SqlBody body2 = null;
                    if (obj2.Bodies.Contains(key))
                    {
                        body2 = obj2.Bodies[key] as SqlBody;
                    }
                    else
                    {
                        // The pair call below then receives a null body2 and returns false, unless
                        // body1 is also missing.
                        co.DifferentBodies[key] = true;
                    }

                    if (!IsBodiesEqual(
                        body1, obj1,
                        body2, obj2,
                        opts))
                    {
                        isBodiesEqual = false;
                        co.DifferentBodies[key] = true;
                    }
                }

                if (obj1.Bodies.Count != obj2.Bodies.Count)
                {
                    // Extra bodies on side 2 make the result false without adding keys to
                    // DifferentBodies.
                    isBodiesEqual = false;
                }
            }

            return isBodiesEqual;
        }

        /// <summary>
        /// True when any body on the object is flagged encrypted; entries that are not SqlBody are
        /// skipped.
        /// </summary>
        private static bool HasEncryptedBody(SqlCommentedObject obj)
        {
            foreach (object key in obj.Bodies.AsIDictionary.Keys)
            {
                SqlBody body = obj.Bodies[key] as SqlBody;
                if (body != null && body.IsEncrypted)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Compares one pair of bodies. A quick raw comparison runs first; if it fails, both bodies
        /// are reformatted with normalized object names and compared again.
        /// </summary>
        internal static bool IsBodiesEqual(
            SqlSubObject obj1, SqlCommentedObject parentObj1,
            SqlSubObject obj2, SqlCommentedObject parentObj2,
            Shared.Engine.Options.Options opts)
        {
            SqlBody body1 = obj1 as SqlBody;
            SqlBody body2 = obj2 as SqlBody;
            if (body1 == null && body2 == null)
            {
                return true;
            }

            if (body2 == null && body1 != null || body1 == null && body2 != null)
            {
                return false;
            }

            // Case options come from obj1's formatter for both the quick and the final comparison.
            IScriptFormatProvider format = obj1.Formater;

            // Add/Ignore extra blanks, ignore blank lines
            bool addWithEncryption = false;
            // When only the encryption flag differs and that option is ignored, the reformatted
            // bodies are built with the encryption clause added, so the flag alone is not a
            // difference.
            if (body1.IsEncrypted != body2.IsEncrypted)
            {
                if (opts.IgnoreWithEncryption)
                {
                    addWithEncryption = true;
                }
            }

            string v1 = string.Empty;
            string v2 = string.Empty;

            // Any exception while formatting leaves v1 and v2 at their last assigned values, which
            // the final comparison then uses.
            try
            {
                // v1 and v2 should contain object body (without beginning and trailing blank)
                if (opts.IgnoreReformattingObjectNames)
                {
                    // With this option the raw bodies of both sides are formatted with each side's
                    // formatter and server version, and there is no quick raw comparison first.
                    v1 = BodiesHelper.TrimLastCr(BodiesHelper.FormatBodyForComparison(parentObj1.Formater, body1.Body, parentObj1.Db.ServerVersion));
                    v2 = BodiesHelper.TrimLastCr(BodiesHelper.FormatBodyForComparison(parentObj2.Formater,  body2.Body, parentObj2.Db.ServerVersion));
                }
                else
                {
                    bool areEqual = false;

                    v1 = body1.Body;
                    v2 = body2.Body;

                    // The quick test upper-cases both raw bodies when case is ignored; an exact
                    // match returns true without reformatting.
                    if (format.Options.IgnoreCase)
                    {
                        // IgnoreCaseInNames is handled in function (v1 and v2 already formatted in function below)
                        areEqual = v1.ToUpper(CultureInfo.InvariantCulture) == v2.ToUpper(CultureInfo.InvariantCulture);
                    }
                    else
                    {
                        areEqual = v1 == v2;
                    }

                    if (areEqual)
                    {
                        return true;
                    }

                    // this method apply formater.FormatSqlBodyForCompare()
                    // parsed object name and passed that parameter cannot be null (tsql)
                    // to support renames we have to use reformated body here
                    v1 = BodiesHelper.TrimLastCr(BodiesHelper.FormatBodyForComparison(parentObj1.Formater, FormatObjectName(parentObj1, false, addWithEncryption), parentObj1.Db.ServerVersion));
                    // Side 2 uses the mapped owner, so bodies that differ only by a mapped schema
                    // name compare equal.
                    v2 = BodiesHelper.TrimLastCr(BodiesHelper.FormatBodyForComparison(parentObj2.Formater, FormatObjectName(parentObj2, true, addWithEncryption), parentObj2.Db.ServerVersion));
                }
            }
            catch (Exception)
            { }

            // The final test uses the same case rule as the quick test, now on the formatted or
            // last assigned texts.
            if (format.Options.IgnoreCase)
            {
                // IgnoreCaseInNames is handled in function (v1 and v2 already formatted in function below)
                return v1.ToUpper(CultureInfo.InvariantCulture) == v2.ToUpper(CultureInfo.InvariantCulture);
            }
            else
            {
                return v1 == v2;
            }
        }

        /// <summary>
        /// Builds the bracket-delimited, owner-qualified name used to rewrite an object's body
        /// before comparison. The name is lower-cased when names ignore case.
        /// </summary>
        private static string FormatObjectName(ISqlObject obj, bool useMappedOwner, bool addWithEncryption)
        {
            // The settings ask for owner and name, bracket delimiters, delimited only where
            // required.
            SelsaRen.Common.Dependency.ObjectNameHandlingParameters hp = new SelsaRen.Common.Dependency.ObjectNameHandlingParameters();
            hp.Including = SelsaRen.Common.Dependency.IncludingType.Both;
            hp.Delimiter = SelsaRen.Common.Dependency.QuoteType.Bracket;
            hp.Rule = SelsaRen.Common.Dependency.DelimitingRule.DelimitRequired;
            if (useMappedOwner)
            {
                // Falls back to the real owner when no mapped owner is set.
                hp.ObjectOwnerSchema = string.IsNullOrEmpty(obj.MappedOwner) ? obj.Owner : obj.MappedOwner;
            }
            else
            {
                hp.ObjectOwnerSchema = obj.Owner; //SUM:BITS:X/X needed for synonyms
            }
            // Lower-casing only the name means bodies differing in its case compare equal; the
            // owner keeps its case.
            hp.ObjectName = obj.Formater.Options.IgnoreCaseInNames ? 
                obj.Name.ToLower(CultureInfo.InvariantCulture) : obj.Name;
            // The object's body is rewritten with this name, and with the encryption clause added
            // when requested.
            return BodiesHelper.ReformatBodyInSqlObject(obj, hp, addWithEncryption);
        }

        /// <summary>
        /// Default constraint equality: normalized body, target column through the mapping, then
        /// name and flags.
        /// </summary>
        internal static bool IsDefaultConstraintsEqual(SqlSubObject obj1, SqlSubObject obj2, CatalogObject co)
        {
            SqlDefaultConstraint dc1 = obj1 as SqlDefaultConstraint;
            SqlDefaultConstraint dc2 = obj2 as SqlDefaultConstraint;
            if (dc1 == null && dc2 == null)
            {
                return true;
            }

            IScriptFormatProvider formater = (obj1 ?? obj2).Formater;
            if (formater.Options.IgnoreDefaults)
            {
                return true;
            }

            if (dc2 == null && dc1 != null || dc1 == null && dc2 != null)
            {
                return false;
            }

            // Bodies compare first, through the formatter's normalized-body comparison.
            if (!formater.CaseOptedEqualNormalizedBodies(dc1.Body, dc2.Body))
            {
                return false;
            }

            CatalogTable ct = co as CatalogTable;
            if (ct == null)
            {
                // Outside tables the column names compare directly under the case rule.
                if (!formater.CaseOptedEqualNames(dc1.ColumnName, dc2.ColumnName))
                {
                    return false;
                }
            }
            else
            {
                // For tables the string overload of the mapping check is used, with the project's
                // case option and default-matching flag.
                if (!IsColumnNamesEqualAccordingMapping(
                    dc1.ColumnName,
                    dc2.ColumnName,
                    ct.MatchedColumns.Values,
                    co.CurrentProject.Options.IgnoreCaseInNames,
                    ct.ColumnsMatchedByDefault))
                {
                    return false;
                }
            }

            // Names count unless constraint names are ignored.
            if (!formater.Options.IgnoreConstraintNames && !formater.CaseOptedEqualNames(dc1.Name, dc2.Name))
            {
                return false;
            }

            if (!formater.Options.IgnoreWithNoCheck && dc1.WithNoCheck != dc2.WithNoCheck)
            { // For java client
                return false;
            }

            if (!formater.Options.IgnoreNotForReplication && dc1.NotForReplication != dc2.NotForReplication)
            { // For java client
                return false;
            }

            return true;
        }

        /// <summary>
        /// Check constraints compare by normalized body, then name and the no-check, replication
        /// and enabled flags, each under its ignore option.
        /// </summary>
        internal static bool IsCheckConstraintsEqual(SqlSubObject obj1, SqlSubObject obj2, CatalogObject co)
        {
            SqlCheckConstraint chck1 = obj1 as SqlCheckConstraint;
            SqlCheckConstraint chck2 = obj2 as SqlCheckConstraint;
            if (chck1 == null && chck2 == null)
            {
                return true;
            }

            IScriptFormatProvider formater = (obj1 ?? obj2).Formater;
            if (formater.Options.IgnoreChecks)
            {
                return true;
            }

            if (chck2 == null && chck1 != null || chck1 == null && chck2 != null)
            {
                return false;
            }

            if (!formater.CaseOptedEqualNormalizedBodies(chck1.Body, chck2.Body))
            {
                return false;
            }

            if (!formater.Options.IgnoreConstraintNames && !formater.CaseOptedEqualNames(chck1.Name, chck2.Name))
            {
                return false;
            }

            if (!formater.Options.IgnoreWithNoCheck && chck1.WithNoCheck != chck2.WithNoCheck)
            { // For java client
                return false;
            }

            if (!formater.Options.IgnoreNotForReplication && chck1.NotForReplication != chck2.NotForReplication)
            { // For java client
                return false;
            }

            if (!formater.Options.IgnoreEnabledState && chck1.IsDisabled != chck2.IsDisabled)
            { // For java client
                return false;
            }

            return true;
        }

        /// <summary>
        /// Bound rules and defaults are compared by exact name and column, with case always kept.
        /// </summary>
        internal static bool IsBoundRulesEqual(SqlSubObject obj1, SqlSubObject obj2, CatalogObject co)
        {
            SqlBoundRule br1 = obj1 as SqlBoundRule;
            SqlBoundRule br2 = obj2 as SqlBoundRule;
            if (br1 == null && br2 == null)
            {
                return true;
            }

            IScriptFormatProvider formater = (obj1 ?? obj2).Formater;
            if (formater.Options.IgnoreBoundRules)
            {
                return true;
            }

            if (br2 == null && br1 != null || br1 == null && br2 != null)
            {
                return false;
            }

            // Names and columns compare with ==, so case always counts here.
            if (br1.Name != br2.Name)
            {
                return false;
            }
            if (br1.ColumnName != br2.ColumnName)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Same rules as IsBoundRulesEqual, for bound defaults: exact name and column, with case
        /// kept.
        /// </summary>
        internal static bool IsBoundDefaultsEqual(SqlSubObject obj1, SqlSubObject obj2, CatalogObject co)
        {
            SqlBoundDefault bd1 = obj1 as SqlBoundDefault;
            SqlBoundDefault bd2 = obj2 as SqlBoundDefault;
            if (bd1 == null && bd2 == null)
            {
                return true;
            }

            IScriptFormatProvider formater = (obj1 ?? obj2).Formater;
            if (formater.Options.IgnoreBoundDefaults)
            {
                return true;
            }

            if (bd2 == null && bd1 != null || bd1 == null && bd2 != null)
            {
                return false;
            }

            if (bd1.Name != bd2.Name)
            {
                return false;
            }
            if (bd1.ColumnName != bd2.ColumnName)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Contracts in a service compare through IsContractsEqual; a contract on one side only is
        /// a difference.
        /// </summary>
        internal static bool Is2005ContractInServicesEqual(IColumn obj1, IColumn obj2, CatalogObject co)
        {
            Sql2005ContractInService s2005c1 = obj1 as Sql2005ContractInService;
            Sql2005ContractInService s2005c2 = obj2 as Sql2005ContractInService;

            if (s2005c1 == null && s2005c2 == null)
            {
                return true;
            }

            if (s2005c2 == null && s2005c1 != null || s2005c1 == null && s2005c2 != null)
            {
                return false;
            }

            if ((s2005c1.Contract != null && s2005c2.Contract == null) || (s2005c1.Contract == null && s2005c2.Contract != null))
            {
                return false;
            }
            else if (!IsContractsEqual(s2005c1.Contract, s2005c2.Contract))
            {
                // Reached with both contracts set or both null; IsContractsEqual returns false for
                // two nulls, so that case also fails.
                return false;
            }

            return true;
        }

        /// <summary>
        /// Contracts are equal when message-type lists, names and owning principals match. A null
        /// on either side is unequal, even when both are null.
        /// </summary>
        internal static bool IsContractsEqual(Sql2005Contract obj1, Sql2005Contract obj2)
        {
            if (obj1 != null && obj2 != null)
            {
                // Message-type lists compare as text, exactly.
                if (obj1.MessageTypes.ColList != obj2.MessageTypes.ColList)
                {
                    return false;
                }
                if (!obj1.Formater.CaseOptedEqualNames(obj1.Name, obj2.Name))
                {
                    return false;
                }
                // A principal on one side only, or differing principal names, fail.
                if ((obj1.OwningPrincipal == null && obj2.OwningPrincipal != null) || (obj1.OwningPrincipal != null && obj2.OwningPrincipal == null)
                    || (obj1.OwningPrincipal != null && obj2.OwningPrincipal != null && !obj1.Formater.CaseOptedEqualNames(obj1.OwningPrincipal.Name, obj2.OwningPrincipal.Name)))
                {
                    return false;
                }
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Event types for other objects compare by name only; position and first/last flags are
        /// not read, unlike IsEventTypesEqual.
        /// </summary>
        internal static bool Is2005EventTypesEqual(IColumn obj1, IColumn obj2, CatalogObject co)
        {
            Sql2005EventType et1 = obj1 as Sql2005EventType;
            Sql2005EventType et2 = obj2 as Sql2005EventType;

            if (et1 == null && et2 == null)
            {
                return true;
            }

            if (et2 == null && et1 != null || et1 == null && et2 != null)
            {
                return false;
            }

            IScriptFormatProvider formater = obj1.Formater;
            if (formater.CompareStrings(et1.Name, et2.Name, formater.Options.IgnoreCaseInNames) != 0)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Message types in a contract must match in name, id and both sender flags.
        /// </summary>
        internal static bool Is2005MessageTypeInContractsEqual(IColumn obj1, IColumn obj2)
        {
            Sql2005MessageTypeInContract m2005mt1 = obj1 as Sql2005MessageTypeInContract;
            Sql2005MessageTypeInContract m2005mt2 = obj2 as Sql2005MessageTypeInContract;

            if (m2005mt1 == null && m2005mt2 == null)
            {
                return true;
            }

            if (m2005mt2 == null && m2005mt1 != null || m2005mt1 == null && m2005mt2 != null)
            {
                return false;
            }

            IScriptFormatProvider formater = obj1.Formater;
            if (formater.CompareStrings(m2005mt1.Name, m2005mt2.Name, formater.Options.IgnoreCaseInNames) != 0)
            {
                return false;
            }

            if (m2005mt1.MessageTypeId != m2005mt2.MessageTypeId)
            {
                return false;
            }

            if (m2005mt1.IsSentByInitiator != m2005mt2.IsSentByInitiator)
            {
                return false;
            }

            if (m2005mt1.IsSentByTarget != m2005mt2.IsSentByTarget)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Assembly files are compared byte for byte through the multiset check.
        /// </summary>
        internal static bool Is2005AssemblyFilesEqual(Sql2005Assembly obj1, Sql2005Assembly obj2, CatalogObject co)
        {
            // Assembly files compare as a multiset through the per-file overload below.
            return IsSubObjectsCollectionsEqual(obj1.Files, obj2.Files, co, new DelegateOnCompareSubObjects(Is2005AssemblyFilesEqual));
        }

        internal static bool Is2005AssemblyFilesEqual(SqlSubObject obj1, SqlSubObject obj2, CatalogObject co)
        {
            Sql2005AssemblyFile asmFile1 = obj1 as Sql2005AssemblyFile;
            Sql2005AssemblyFile asmFile2 = obj2 as Sql2005AssemblyFile;

            if (asmFile1 == null && asmFile2 == null)
            {
                return true;
            }

            if (asmFile2 == null && asmFile1 != null || asmFile1 == null && asmFile2 != null)
            {
                return false;
            }

            if (asmFile1.Content.Length != asmFile2.Content.Length || asmFile1.Content.Length != asmFile2.Content.Length)
            {
                return false;
            }

            // SequenceEqual compares the content element by element.
            return asmFile1.Content.SequenceEqual(asmFile2.Content);
        }

        /// <summary>
        /// Only obj1's option is read; the properties then pair up through the multiset check.
        /// </summary>
        internal static bool IsExPropertiesEqual(SqlObject obj1, SqlObject obj2, CatalogObject co)
        {
            if (obj1.Formater.Options.IgnoreExtendedProperties)
            {
                return true;
            }

            return IsSubObjectsCollectionsEqual(obj1.ExProperties, obj2.ExProperties, co, new DelegateOnCompareSubObjects(IsExPropertiesEqual));
        }

        /// <summary>
        /// Extended properties of statistics are left out. Every other property on side 1 needs an
        /// equal non-statistics property on side 2, and the non-statistics counts must match.
        /// </summary>
        internal static bool IsExPropertiesEqualIgnoreStatistics(SqlObject obj1, SqlObject obj2, CatalogObject co)
        {
            if (obj1.Formater.Options.IgnoreExtendedProperties)
            {
                return true;
            }

            int statCount1 = 0;
            int statCount2 = 0;

            // The first pass needs a match among side 2's non-statistics properties for every
            // side-1 property not on a statistics object, tested through Parent; the counting
            // passes below use ParentSubObject.
            foreach (SqlExProperty eprop1 in obj1.ExProperties)
            {
                bool found = false;
                if (!(eprop1.Parent is SqlStatistics))
                {
                    foreach (SqlSubObject eprop2 in obj2.ExProperties)
                    {
                        if (!(eprop2.Parent is SqlStatistics) && IsExPropertiesEqual(eprop1, eprop2, co))
                        {
                            found = true;
                            break;
                        }
                    }

                    if (!found)
                    {
                        return false;
                    }
                }
            }

            // Compare Statistics
            foreach (SqlExProperty eprop1 in obj1.ExProperties)
            {
                if (eprop1.ParentSubObject != null && eprop1.ParentSubObject is SqlStatistics)
                {
                    statCount1 += 1;
                }
            }

            foreach (SqlExProperty eprop2 in obj2.ExProperties)
            {
                if (eprop2.ParentSubObject != null && eprop2.ParentSubObject is SqlStatistics)
                {
                    statCount2 += 1;
                }
            }

            // Example: side 1 with three properties, one on statistics, against side 2 with two,
            // none on statistics, gives 3 - 1 = 2 - 0, so the counts agree.
            if ((obj1.ExProperties.Count - statCount1) != (obj2.ExProperties.Count - statCount2))
            {
                return false;
            }
            //--

            return true;
        }

        /// <summary>
        /// Below 2005, permissions on types are not compared.
        /// </summary>
        internal static bool IgnoreExtendedPermissions(SqlObjClass objClass, ScriptCompatibilityLevel compLevel)
        {
            // 1. src = Sql2005 (and higher), dest = Sql2000 
            //    => execute, select, insert, update permissions --> ewery permission has with GRANT_WITH_GRANT_OPTION flag on SECOND edit!
            // 2. dest = Sql2000 and src table (dest column) has custom permissions 

            if (compLevel < ScriptCompatibilityLevel.Sql2005)
            {
                // Below the 2005 level, permissions on types are ignored; any other class or level
                // returns false.
                if (objClass == SqlObjClass.@Type)
                {
                    return true;
                }
            }
            return false;
        }

        internal static bool IsPermissionsEqual(SqlObject obj1, SqlObject obj2, CatalogObject co)
        {
            if (obj1.Formater.Options.IgnorePermissions)
            {
                return true;
            }

            // Uses the project's comparison level rather than the formatter's scripting level.
            if (IgnoreExtendedPermissions(co.ObjectClass, co.CurrentProject.ComparisonCompatibilityLevel))
            {
                return true;
            }

            return IsSubObjectsCollectionsEqual(obj1.Permissions, obj2.Permissions, co, new DelegateOnCompareSubObjects(IsPermissionsEqual));
        }

        internal static bool IsIndexesEqual(IIndexedObject obj1, IIndexedObject obj2, CatalogObject co)
        {
            // obj1 is cast to ISqlObject only to read the ignore option.
            ISqlObject iso = obj1 as ISqlObject;
            if (iso.Formater.Options.IgnoreIndexes)
            {
                return true;
            }
            return IsSubObjectsCollectionsEqual(
                    obj1.Indexes, obj2.Indexes, co,
                    new DelegateOnCompareSubObjects(IsIndexesEqual));
        }

        internal static bool IsAnsiEqual(SqlTable obj1, SqlTable obj2)
        {
            if (obj1.Formater.Options.IgnoreANSIOptions)
            {
                return true;
            }

            // ANSI nulls and quoted identifier settings must both agree.
            if ((obj1.IsAnsiNullsOn == obj2.IsAnsiNullsOn)
                && (obj1.IsQuotedIdentifierOn == obj2.IsQuotedIdentifierOn))
            {
                return true;
            }
            return false;
        }

        internal static bool IsStatisticsEqual(SqlTable obj1, SqlTable obj2, CatalogObject co)
        {
            if (obj1.Formater.Options.IgnoreStatistics)
            {
                return true;
            }

            return IsSubObjectsCollectionsEqual(obj1.Statistics, obj2.Statistics, co, new DelegateOnCompareSubObjects(IsStatisticsEqual));
        }

        internal static bool IsBoundDefaultsEqual(SqlTable obj1, SqlTable obj2, CatalogObject co)
        {
            if (obj1.Formater.Options.IgnoreBoundDefaults)
            {
                return true;
            }
            return IsSubObjectsCollectionsEqual(
                obj1.BoundDefaults, obj2.BoundDefaults, co,
                new DelegateOnCompareSubObjects(IsBoundDefaultsEqual));
        }

        internal static bool IsBoundRulesEqual(SqlTable obj1, SqlTable obj2, CatalogObject co)
        {
            if (obj1.Formater.Options.IgnoreBoundRules)
            {
                return true;
            }
            return IsSubObjectsCollectionsEqual(
                obj1.BoundRules, obj2.BoundRules, co,
                new DelegateOnCompareSubObjects(IsBoundRulesEqual));
        }

        /// <summary>
        /// Same steps as IsEqualColumns, for tables.
        /// </summary>
        internal static bool IsColumnsEqual(SqlTable obj1, SqlTable obj2, CatalogObject co)
        {
            // Compare columns.
            if (!IsColumnsCollectionsEqual(obj1.Columns, obj2.Columns, co, new DelegateOnCompareColumns(IsColumnsEqual)))
            {
                return false;
            }

            // Compare column names order.
            IScriptFormatProvider formater = obj1.Formater;
            if (!formater.Options.IgnoreColumnOrders
                && formater.CompareStrings(obj1.Columns.NamesList, obj2.Columns.NamesList, formater.Options.IgnoreCaseInNames) != 0)
            {
                return false;
            }

            return true;
        }

        internal static bool IsDefaultConstraintsEqual(SqlTable obj1, SqlTable obj2, CatalogObject co)
        {
            if (obj1.Formater.Options.IgnoreDefaults)
            {
                return true;
            }

            return IsSubObjectsCollectionsEqual(
                    obj1.Defaults, obj2.Defaults, co,
                    new DelegateOnCompareSubObjects(IsDefaultConstraintsEqual));
        }

        internal static bool IsCheckConstraintsEqual(SqlTable obj1, SqlTable obj2, CatalogObject co)
        {
            if (obj1.Formater.Options.IgnoreChecks)
            {
                return true;
            }

            return IsSubObjectsCollectionsEqual(
                    obj1.Checks, obj2.Checks, co,
                    new DelegateOnCompareSubObjects(IsCheckConstraintsEqual));
        }

        internal static bool IsFileGroupsEqual(SqlTable obj1, SqlTable obj2)
        {
            IScriptFormatProvider formater = obj1.Formater;
            if (formater.Options.IgnoreFileGroups)
            {
                return true;
            }
            // The filestream filegroup is compared at 2008 level; a null name counts as empty.
            if (formater.Options.ScriptCompatibility >= ScriptCompatibilityLevel.Sql2005)
            {
                Sql2008Table sql2008Table1 = obj1 as Sql2008Table;
                Sql2008Table sql2008Table2 = obj2 as Sql2008Table;
                // The filestream filegroup is checked at 2008 level when both sides are
                // Sql2008Table.
                if (formater.Options.ScriptCompatibility >= ScriptCompatibilityLevel.Sql2008
                    && sql2008Table1 != null && sql2008Table2 != null)
                {
                    if (sql2008Table1.FileStreamGroup != null && sql2008Table2.FileStreamGroup == null
                        || sql2008Table1.FileStreamGroup == null && sql2008Table2.FileStreamGroup != null)
                    {
                        // A filestream filegroup object on one side only is a difference.
                        return false;
                    }

                    // The filegroup object's name is used when attached, else the stored name.
                    string fileStreamName1 = (sql2008Table1.FileStreamGroup != null) ? sql2008Table1.FileStreamGroup.Name : sql2008Table1.FileStreamGroupName;
                    string fileStreamName2 = (sql2008Table2.FileStreamGroup != null) ? sql2008Table2.FileStreamGroup.Name : sql2008Table2.FileStreamGroupName;

                    if (fileStreamName1 == null)
                    {
                        // A missing name on either side is treated as empty, so two tables without
                        // one compare equal.
                        fileStreamName1 = "";
                    }
                    if (fileStreamName2 == null)
                    {
                        fileStreamName2 = "";
                    }
                    if (formater.CompareStrings(fileStreamName1, fileStreamName2, formater.Options.IgnoreCaseInNames) != 0)
                    {
                        return false;
                    }
                }
            }
            string fileGroupImageStatement1 = obj1.FileGroupImageStatement;
            string fileGroupImageStatement2 = obj2.FileGroupImageStatement;
            Sql2012Table sqlTable1 = obj1 as Sql2012Table;
            Sql2012Table sqlTable2 = obj2 as Sql2012Table;
            // For a FileTable on either side, the image filegroup statements are not compared.
            if (sqlTable1 != null && sqlTable1.IsFileTable || sqlTable2 != null && sqlTable2.IsFileTable)
            {
                // Blanking both image statements takes them out of the comparison.
                fileGroupImageStatement1 = string.Empty;
                fileGroupImageStatement2 = string.Empty;
            }


            // The data filegroup goes through CompareFileGroupStatement, the image filegroup
            // through a plain case-opted comparison.
            if (CompareFileGroupStatement(obj1.FileGroupStatement, obj2.FileGroupStatement, formater) &&
                formater.CompareStrings(fileGroupImageStatement1, fileGroupImageStatement2, formater.Options.IgnoreCaseInNames) == 0)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// "[PRIMARY]" and "PRIMARY" are treated as the empty default, so an explicit primary
        /// filegroup equals an omitted one. A null statement cannot be passed here.
        /// </summary>
        internal static bool CompareFileGroupStatement(string fileGroupStatement1, string fileGroupStatement2, IScriptFormatProvider formater)
        {
            // ToLower uses the current culture. Example: "[PRIMARY]" becomes empty and equals an
            // omitted filegroup, while "[FG1]" against "[fg1]" depends on IgnoreCaseInNames.
            if (fileGroupStatement1.ToLower().Equals("[primary]") || fileGroupStatement1.ToLower().Equals("primary"))
            {
                fileGroupStatement1 = String.Empty;
            }
            if (fileGroupStatement2.ToLower().Equals("[primary]") || fileGroupStatement2.ToLower().Equals("primary"))
            {
                fileGroupStatement2 = String.Empty;
            }

            if (formater.CompareStrings(fileGroupStatement1, fileGroupStatement2, formater.Options.IgnoreCaseInNames) == 0)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        internal static bool IsForeignKeysEqual(SqlTable obj1, SqlTable obj2, CatalogObject co)
        {
            if (obj1.Formater.Options.IgnoreForeignKeys)
            {
                return true;
            }

            return IsSubObjectsCollectionsEqual(
                obj1.ForeignKeys, obj2.ForeignKeys, co,
                new DelegateOnCompareSubObjects(IsForeignKeysEqual));
        }

        /// <summary>
        /// Table identity equality. Seed and increment are compared unless ignored. The first
        /// identity column on side 1 must have a same-named identity column on side 2, matched
        /// invariantly case-insensitive, with the same not-for-replication flag unless that is
        /// ignored.
        /// </summary>
        internal static bool IsIdentitiesEqual(SqlTable obj1, SqlTable obj2)
        {
            IScriptFormatProvider formater = obj1.Formater;
            if (formater.Options.IgnoreIdentity)
            {
                return true;
            }

            // Both tables must agree on having an identity; with none on either side they are
            // equal.
            if (obj1.HasIdentity == obj2.HasIdentity)
            {
                if (!obj1.HasIdentity)
                {
                    return true;
                }

                if (!formater.Options.IgnoreIdentitySeedAndIncrement)
                {
                    if (obj1.IdentIncr != obj2.IdentIncr)
                    {
                        return false;
                    }

                    if (obj1.IdentSeed != obj2.IdentSeed)
                    {
                        return false;
                    }
                }

                //  IsIdentityNotForReplication is equal for a pair of columns
                foreach (SqlColumn c1 in obj1.Columns)
                {
                    if (c1.IsIdentity)
                    {
                        foreach (SqlColumn c2 in obj2.Columns)
                        {
                            // Names match by invariant upper-casing, whatever the case option
                            // says.
                            if (c2.Name.ToUpper(CultureInfo.InvariantCulture) == c1.Name.ToUpper(CultureInfo.InvariantCulture))
                            {
                                // A same-named identity column with agreeing not-for-replication
                                // flags, unless that flag is ignored, gives true; a failing match
                                // ends the search.
                                if (c2.IsIdentity == c1.IsIdentity
                                    && (formater.Options.IgnoreNotForReplication
                                    || (c2.IsIdentityNotForReplication == c1.IsIdentityNotForReplication)))
                                {
                                    return true;
                                }
                                break;
                            }
                        }
                        // Only the first identity column is checked. If none is found, or there is
                        // no match, the result is false.
                        break;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// A null catalog table is never equal.
        /// </summary>
        internal static bool IsPrimaryKeysEqual(CatalogTable ct)
        {
            if (ct == null)
            {
                // A null catalog table gives false rather than an exception.
                return false;
            }

            // This overload reads the option from the project, not a formatter.
            if (ct.CurrentProject.Options.IgnorePrimaryKeys)
            {
                return true;
            }

            // Primary keys of both catalog table sides pair up as a multiset.
            return IsSubObjectsCollectionsEqual(
                ct.Table1.PrimaryKeys, ct.Table2.PrimaryKeys, ct,
                new DelegateOnCompareSubObjects(IsPrimaryKeysEqual));
        }

        internal static bool IsUniquesEqual(SqlTable obj1, SqlTable obj2, CatalogObject co)
        {
            if (obj1.Formater.Options.IgnoreUniques)
            {
                return true;
            }

            return IsSubObjectsCollectionsEqual(
                obj1.Uniques, obj2.Uniques, co,
                new DelegateOnCompareSubObjects(IsUniquesEqual));
        }

        internal static bool IsXmlIndexesEqual(Sql2005Table obj1, Sql2005Table obj2, CatalogObject co)
        {
            if (obj1.Formater.Options.IgnoreIndexes)
            {
                return true;
            }

            return IsSubObjectsCollectionsEqual(
                     obj1.XmlIndexes, obj2.XmlIndexes, co,
                     new DelegateOnCompareSubObjects(Is2005XmlIndexesEqual));
        }

        internal static bool IsFulltextIndexesEqual(SqlTable obj1, SqlTable obj2)
        {
            if (obj1.Formater.Options.IgnoreFullTextIndexes)
            {
                return true;
            }
            // Delegates to the sub-object comparer, which repeats the ignore check and handles a
            // missing index on either side.
            return IsFulltextIndexesEqual(obj1.FulltextIndex, obj2.FulltextIndex);
        }

        internal static bool IsFulltextIndexesEqual(Sql2005View obj1, Sql2005View obj2)
        {
            if (obj1.Formater.Options.IgnoreFullTextIndexes)
            {
                return true;
            }
            return IsFulltextIndexesEqual(obj1.FulltextIndex, obj2.FulltextIndex);
        }

        internal static bool IsPhysicalPartitionEqual(SqlSubObject obj1, SqlSubObject obj2, CatalogObject co)
        {
            // Used as the per-partition comparer for table partitions.
            Sql2008Partition srcP = obj1 as Sql2008Partition;
            Sql2008Partition destP = obj2 as Sql2008Partition;

            if (srcP == null && destP == null)
            {
                return true;
            }

            if (destP == null && srcP != null || srcP == null && destP != null)
            {
                return false;
            }

            // Compression names are compared exactly, with case kept.
            if (co.CurrentProject.Options.IgnoreDataCompression == false && srcP.DataCompression != destP.DataCompression)
            {
                return false;
            }

            if (srcP.PartitionNumber != destP.PartitionNumber)
            {
                return false;
            }

            return true;
        }

        internal static bool Is2008PhysicalPartitionsEqual(SqlTable obj1, SqlTable obj2, CatalogObject co)
        {
            IScriptFormatProvider formater = obj1.Formater;
            if (formater.Options.IgnoreFileGroups)
            {
                return true;
            }

            Sql2008Table sql2008Table1 = obj1 as Sql2008Table;
            Sql2008Table sql2008Table2 = obj2 as Sql2008Table;
            // Below 2008, or without Sql2008Table on both sides, partitions are not compared.
            if (formater.Options.ScriptCompatibility >= ScriptCompatibilityLevel.Sql2008
                && sql2008Table1 != null && sql2008Table2 != null)
            {
                if (sql2008Table1.PhysicalPartitions == null && sql2008Table2.PhysicalPartitions == null)
                {
                    return true;
                }

                if ((sql2008Table1.PhysicalPartitions != null && sql2008Table2.PhysicalPartitions == null)
                    || (sql2008Table1.PhysicalPartitions == null && sql2008Table2.PhysicalPartitions != null))
                {
                    return false;
                }

                // One partition of type NONE against none on the other side counts as equal.
                if ((sql2008Table1.PhysicalPartitions.Count == 0 && sql2008Table2.PhysicalPartitions.Count == 1 && sql2008Table2.PhysicalPartitions.OfType<Sql2008Partition>().FirstOrDefault().DataCompression.ToUpper(CultureInfo.InvariantCulture) == "NONE")
                 || (sql2008Table2.PhysicalPartitions.Count == 0 && sql2008Table1.PhysicalPartitions.Count == 1 && sql2008Table1.PhysicalPartitions.OfType<Sql2008Partition>().FirstOrDefault().DataCompression.ToUpper(CultureInfo.InvariantCulture) == "NONE"))
                {
                    // Example: no partitions on side 1 against one NONE partition on side 2 is
                    // equal; one PAGE partition against none is not.
                    return true;
                }

                // Otherwise partitions pair up by compression name and number as a multiset.
                return IsSubObjectsCollectionsEqual(
                        sql2008Table1.PhysicalPartitions, sql2008Table2.PhysicalPartitions, co,
                        new DelegateOnCompareSubObjects(IsPhysicalPartitionEqual));
            }
            return true;
        }

        internal static bool IsChangeTrackingEqual(Sql2008Table obj1, Sql2008Table obj2, CatalogObject co)
        {
            if (co.CurrentProject.Options.IgnoreChangeTracking)
            {
                return true;
            }

            // Change tracking flags count only at 2008 level and above.
            if (obj1.Formater.Options.ScriptCompatibility >= ScriptCompatibilityLevel.Sql2008)
            {
                if (obj1.ChangeTrackingEnabled != obj2.ChangeTrackingEnabled)
                    return false;
                if (obj1.TrackColumnsUpdatedEnabled != obj2.TrackColumnsUpdatedEnabled) return false;
            }

            return true;
        }

        internal static bool IsLockEscalationEqual(Sql2008Table obj1, Sql2008Table obj2, CatalogObject co)
        {
            if (co.CurrentProject.Options.IgnoreLockEscalation)
            {
                return true;
            }

            if (obj1.Formater.Options.ScriptCompatibility >= ScriptCompatibilityLevel.Sql2008)
            {
                // Lock escalation text compares ordinally, so case counts.
                if (string.Compare(obj1.LockEscalation, obj2.LockEscalation, StringComparison.Ordinal) != 0)
                    return false;
            }

            return true;
        }

        internal static bool IsFileTableEqual(Sql2012Table obj1, Sql2012Table obj2)
        {
            // FileTable status must simply agree.
            return obj1.IsFileTable == obj2.IsFileTable;
        }

        internal static bool IsFileTableCollationEqual(Sql2012Table obj1, Sql2012Table obj2)
        {
            if (obj1.Formater.Options.IgnoreCollations)
            {
                return true;
            }

            // FileTable collation compares ordinally ignoring case, unless collations are ignored.
            return string.Compare(obj1.FiletableCollation, obj2.FiletableCollation, StringComparison.OrdinalIgnoreCase) == 0;
        }
        internal static bool IsFileTableDirectoryEqual(Sql2012Table obj1, Sql2012Table obj2)
        {
            // The directory name compares ordinally ignoring case, with no ignore option.
            return string.Compare(obj1.FiletableDirectory, obj2.FiletableDirectory, StringComparison.OrdinalIgnoreCase) == 0;
        }

        internal static bool IsFileTableNameSpaceEqual(Sql2012Table obj1, Sql2012Table obj2)
        {
            // Compares the FileTable namespace enabled flag.
            return obj1.IsFiletableEnabled == obj2.IsFiletableEnabled;
        }


        /// <summary>
        /// Without partition functions on both sides, the joined filegroup lists are compared. With
        /// the option to ignore next filegroups, only the first Fanout filegroups are compared by
        /// position.
        /// </summary>
        internal static bool IsPartitionSchemeFileGroupsEqual(Sql2005PartitionScheme obj1, Sql2005PartitionScheme obj2, CatalogObject co)
        {
            if (obj1.PartitionFunction == null || obj2.PartitionFunction == null)
            {
                // Without a partition function on either side, the joined filegroup lists compare
                // as one string under the case rule.
                return obj1.Formater.CaseOptedEqualNames(obj1.FileGroupsList, obj2.FileGroupsList);
            }

            int fgCount1 = 0;
            int fgCount2 = 0;
            // Example: fanout 3 with filegroups [A, B, C, D] against [A, B, C] passes when next
            // filegroups are ignored, since only 3 positions are compared; otherwise the counts 4
            // and 3 differ.
            if (co.CurrentProject.Options.IgnoreNextFileGroups)
            {
                fgCount1 = obj1.PartitionFunction.Fanout;
                fgCount2 = obj2.PartitionFunction.Fanout;
            }
            else
            {
                fgCount1 = obj1.FileGroups.Count;
                fgCount2 = obj2.FileGroups.Count;
            }

            if (fgCount1 != fgCount2)
            {
                return false;
            }

            for (int i = 0; i < fgCount1; i++)
            {
                // Filegroups are cast to Sql2005FileGroup and compared by position.
                if (
                    !obj1.Formater.CaseOptedEqualNames(((Sql2005FileGroup)obj1.FileGroups[i]).Name,
                                                      ((Sql2005FileGroup)obj2.FileGroups[i]).Name))
                {
                    return false;
                }
            }
            return true;
        }

        internal static bool IsAnsiEqual(SqlCommentedObject obj1, SqlCommentedObject obj2)
        {
            if (obj1.Formater.Options.IgnoreANSIOptions)
            {
                return true;
            }

            if ((obj1.IsAnsiNullsOn == obj2.IsAnsiNullsOn)
                && (obj1.IsQuotedIdentifierOn == obj2.IsQuotedIdentifierOn))
            {
                return true;
            }
            return false;
        }

        internal static bool IsParametersEqual(SqlCommentedObject obj1, SqlCommentedObject obj2, CatalogObject co)
        {
            // Parameters pair up through the extended column matcher with IsParametersEqual as
            // comparer.
            return IsColumnsCollectionsEqualEx(
                            obj1.Parameters, obj2.Parameters, co,
                            new DelegateOnCompareColumnsEx(IsParametersEqual));
        }

        internal static bool IsTriggerOrderEqual(SqlTrigger obj1, SqlTrigger obj2)
        {
            if (obj1.Formater.Options.IgnoreDmlTriggersOrder)
            {
                return true;
            }

            // All six first and last flags for insert, update and delete must agree.
            if (obj1.IsFirstInsert != obj2.IsFirstInsert
                || obj1.IsFirstUpdate != obj2.IsFirstUpdate
                || obj1.IsFirstDelete != obj2.IsFirstDelete
                || obj1.IsLastInsert != obj2.IsLastInsert
                || obj1.IsLastUpdate != obj2.IsLastUpdate
                || obj1.IsLastDelete != obj2.IsLastDelete)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// When only one trigger is 2012-level, its event types are filtered to the compatibility
        /// level before comparing. When both are the same level, nothing is filtered.
        /// </summary>
        internal static bool IsDDLTriggerOrderEqual(
            Sql2005DDLTrigger obj1,
            Sql2005DDLTrigger obj2,
            CatalogObject co,
            ScriptCompatibilityLevel scl)
        {
            // First, Last
            Sql2012DdlTrigger obj1Sql2012DdlTrigger = obj1 as Sql2012DdlTrigger;
            Sql2012DdlTrigger obj2Sql2012DdlTrigger = obj2 as Sql2012DdlTrigger;

            // Only a 2012-level trigger is filtered, so only its list can lose event types the
            // level cannot script.
            if (obj1Sql2012DdlTrigger != null && obj2Sql2012DdlTrigger == null)
            {
                List<IColumn> filteredObj1 = new List<IColumn>();//SUM:BITS:XXX we have to remove bef compare
                foreach (Sql2005EventType type1 in obj1Sql2012DdlTrigger.EventTypes)
                {
                    if (CompatibilityHelper.IsEventTypeCompatible(type1, scl))
                    {
                        filteredObj1.Add(type1);
                    }
                }
                // Side 1 filtered, side 2 as stored.
                return IsColumnsCollectionsEqual(filteredObj1, obj2.EventTypes, co,
                            new DelegateOnCompareColumns(IsEventTypesEqual));
            }
            else if (obj1Sql2012DdlTrigger == null && obj2Sql2012DdlTrigger != null)
            {
                List<IColumn> filteredObj2 = new List<IColumn>();
                foreach (Sql2005EventType type2 in obj2Sql2012DdlTrigger.EventTypes)
                {
                    if (CompatibilityHelper.IsEventTypeCompatible(type2, scl))
                    {
                        filteredObj2.Add(type2);
                    }
                }
                return IsColumnsCollectionsEqual(obj1.EventTypes, filteredObj2, co,
                    new DelegateOnCompareColumns(IsEventTypesEqual));
            }
            else
            {
                // Same level on both sides: lists compare unfiltered.
                return IsColumnsCollectionsEqual(obj1.EventTypes, obj2.EventTypes, co,
                            new DelegateOnCompareColumns(IsEventTypesEqual));
            }
        }

        /// <summary>
        /// Event types must match in position, first/last order and name.
        /// </summary>
        internal static bool IsEventTypesEqual(IColumn obj1, IColumn obj2, CatalogObject co)
        {
            Sql2005EventType et1 = obj1 as Sql2005EventType;
            Sql2005EventType et2 = obj2 as Sql2005EventType;

            if (et1 == null && et2 == null)
            {
                return true;
            }

            if (et2 == null && et1 != null || et1 == null && et2 != null)
            {
                return false;
            }

            // ColumnId encodes position, so event types in another order fail.
            if (et1.ColumnId != et2.ColumnId)
            {
                return false;
            }

            // First and last order flags must agree.
            if (et1.EventIsFirst != et2.EventIsFirst || et1.EventIsLast != et2.EventIsLast)
            {
                return false;
            }

            IScriptFormatProvider formater = obj1.Formater;
            if (formater.CompareStrings(et1.Name, et2.Name, formater.Options.IgnoreCaseInNames) != 0)
            {
                return false;
            }

            return true;
        }

        internal static bool IsStatisticsEqual(SqlView obj1, SqlView obj2, CatalogObject co)
        {
            if (obj1.Formater.Options.IgnoreStatistics)
            {
                return true;
            }

            return IsSubObjectsCollectionsEqual(obj1.Statistics, obj2.Statistics, co, new DelegateOnCompareSubObjects(IsStatisticsEqual));
        }

        internal static bool IsColumnsEqual(SqlFunction obj1, SqlFunction obj2, CatalogObject co)
        {
            // Columns
            if (!IsColumnsCollectionsEqual(obj1.Columns, obj2.Columns, co, new DelegateOnCompareColumns(IsColumnsEqual)))
            {
                return false;
            }

            // Column names order.
            if (!obj1.Formater.Options.IgnoreColumnOrders
                && obj1.Formater.CompareStrings(obj1.Columns.NamesList, obj2.Columns.NamesList, obj1.Formater.Options.IgnoreCaseInNames) != 0)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// db_owner is treated as always containing dbo, so a list with dbo added implicitly still
        /// matches. Copies are made so the roles' own member maps are not changed. Any exception is
        /// reported as equal.
        /// </summary>
        internal static bool IsRoleMembersEqual(SqlRole obj1, SqlRole obj2)
        {
            try
            {
                // Member maps are used as given unless dbo has to be added, in which case a copy
                // is made.
                IDictionary<string, string> srcMembers = obj1.Members;
                IDictionary<string, string> destMembers = obj2.Members;

                // db_owner on side 1 gets dbo added when missing.
                if (obj1.Formater.CompareStrings(obj1.Name, "db_owner", obj1.Formater.Options.IgnoreCaseInNames) == 0)
                    if (!srcMembers.ContainsKey("dbo"))
                    {
                        srcMembers = new Dictionary<string, string>(srcMembers);
                        srcMembers.Add("dbo", "dbo");
                    }
                if (obj2.Formater.CompareStrings(obj2.Name, "db_owner", obj2.Formater.Options.IgnoreCaseInNames) == 0)
                    if (!destMembers.ContainsKey("dbo"))
                    {
                        destMembers = new Dictionary<string, string>(destMembers);
                        destMembers.Add("dbo", "dbo");
                    }

                // Member counts must agree after dbo is added.
                if (srcMembers.Count != destMembers.Count)
                {
                    return false;
                }

                // Side 1's values are looked up among side 2's keys.
                foreach (string destMemb in srcMembers.Values)
                {
                    if (!destMembers.ContainsKey(destMemb))
                    {
                        return false;
                    }
                }
            }
            catch
            {
            }
            // Reached after all members are found, and also after any exception in the block
            // above.
            return true;
        }

        internal static bool IsOwningPrincipalsEqual(ISql2005SchemaScopedObject obj1, ISql2005SchemaScopedObject obj2)
        {
            // Only this overload honours the authorization ignore option; the overloads below
            // always compare principals.
            if (obj1.Formater.Options.IgnoreAuthorization)
            {
                return true;
            }

            if (obj1.OwningPrincipal == null && obj2.OwningPrincipal != null)
            {
                return false;
            }

            if (obj1.OwningPrincipal != null && obj2.OwningPrincipal == null)
            {
                return false;
            }

            if (obj1.OwningPrincipal != null && obj2.OwningPrincipal != null && !obj1.Formater.CaseOptedEqualNames(obj1.OwningPrincipal.Name, obj2.OwningPrincipal.Name))
            {
                return false;
            }

            return true;
        }

        internal static bool IsOwningPrincipalsEqual(ISql2005Schema obj1, ISql2005Schema obj2)
        {
            if (obj1.OwningPrincipal == null && obj2.OwningPrincipal != null)
            {
                return false;
            }

            if (obj1.OwningPrincipal != null && obj2.OwningPrincipal == null)
            {
                return false;
            }

            if (obj1.OwningPrincipal != null && obj2.OwningPrincipal != null && !obj1.Formater.CaseOptedEqualNames(obj1.OwningPrincipal.Name, obj2.OwningPrincipal.Name))
            {
                return false;
            }

            return true;
        }

        internal static bool IsOwningPrincipalsEqual(ISql2005ServerScopedObject obj1, ISql2005ServerScopedObject obj2)
        {
            if (obj1.OwningPrincipal == null && obj2.OwningPrincipal != null)
            {
                return false;
            }

            if (obj1.OwningPrincipal != null && obj2.OwningPrincipal == null)
            {
                return false;
            }

            if (obj1.OwningPrincipal != null && obj2.OwningPrincipal != null && !obj1.Formater.CaseOptedEqualNames(obj1.OwningPrincipal.Name, obj2.OwningPrincipal.Name))
            {
                return false;
            }

            return true;
        }

        internal static bool IsOwningPrincipalsEqual(Sql2012SearchPropertyList obj1, Sql2012SearchPropertyList obj2)
        {
            if (obj1.OwningPrincipal == null && obj2.OwningPrincipal != null)
            {
                return false;
            }

            if (obj1.OwningPrincipal != null && obj2.OwningPrincipal == null)
            {
                return false;
            }

            if (obj1.OwningPrincipal != null && obj2.OwningPrincipal != null && !obj1.Formater.CaseOptedEqualNames(obj1.OwningPrincipal.Name, obj2.OwningPrincipal.Name))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Two lifetimes that are both in the past (UTC) count as equal, since both routes have
        /// expired. Otherwise they must be identical.
        /// </summary>
        internal static bool IsRouteLifetimeEqual(DateTime lifetime1, DateTime lifetime2)
        {
            // DateTime comparison ignores Kind, so the lifetimes are compared with this value as
            // given.
            DateTime now = DateTime.Now.ToUniversalTime();
            if (lifetime1 < now && lifetime2 < now)
            {
                return true;
            }

            return lifetime1 == lifetime2;
        }

        /// <summary>
        /// Search properties are paired by exact name. A same-named property with a different id,
        /// GUID or description fails at once.
        /// </summary>
        internal static bool IsSearchPropertyListEqual(SubObjectsCollection searchProperties1, SubObjectsCollection searchProperties2)
        {
            if (searchProperties1.Count != searchProperties2.Count)
            {
                return false;
            }

            foreach (Sql2012SearchProperty searchProperty1 in searchProperties1)
            {
                bool found = false;
                foreach (Sql2012SearchProperty searchProperty2 in searchProperties2)
                {
                    // Names compare with the current culture, case-sensitively.
                    if (string.Equals(searchProperty1.Name, searchProperty2.Name, StringComparison.CurrentCulture))
                    {
                        if (searchProperty1.IntId == searchProperty2.IntId && searchProperty1.PropertyGuid == searchProperty2.PropertyGuid
                            && string.Equals(searchProperty1.Description, searchProperty2.Description, StringComparison.CurrentCulture))
                        {
                            found = true;
                            break;
                        }
                        else
                        {
                            // A same-named property with different details fails at once instead
                            // of looking further.
                            return false;
                        }
                    }
                }

                if (!found)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Each matched stop word is removed from the second list, so duplicates must occur the
        /// same number of times on both sides.
        /// </summary>
        internal static bool IsStopWordsEqual(SubObjectsCollection stopWords1, SubObjectsCollection stopWords2)
        {
            if (stopWords1.Count != stopWords2.Count)
            {
                return false;
            }

            // Copies are made so that removing matched words leaves the input collections
            // unchanged.
            List<Sql2008StopWord> stopWordList1 = stopWords1.Cast<Sql2008StopWord>().ToList();
            List<Sql2008StopWord> stopWordList2 = stopWords2.Cast<Sql2008StopWord>().ToList();

            for (int i = 0; i < stopWordList1.Count; i++)
            {
                bool found = false;
                for (int j = 0; j < stopWordList2.Count; j++)
                {
                    // Words match on language id and ordinal text, so case counts.
                    if (stopWordList1[i].LanguageId == stopWordList2[j].LanguageId && string.Equals(stopWordList1[i].StopWord, stopWordList2[j].StopWord, StringComparison.Ordinal))
                    {
                        found = true;
                        // Removing the match means each side-2 word is used once. Example: [a, a]
                        // against [a, b] fails on the second a.
                        stopWordList2.RemoveAt(j);
                        break;
                    }
                }

                if (!found)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// With server and database ignored, only the last two dot-separated parts are compared.
        /// For example, "srv.db.dbo.T" and "dbo.T" both reduce to schema "dbo" and object "T".
        /// </summary>
        internal static bool IsSynonymBaseObjectNameEqual(Sql2005Synonym syn1, Sql2005Synonym syn2, CatalogObject co)
        {
            if (co.CurrentProject.Options.IgnoreServerAndDatabaseInSynonyms)
            {
                // Parts are split on '.' and reversed, so index 0 is the object name and index 1
                // the schema.
                string[] parts1 = Enumerable.Reverse(syn1.BaseObjectName.Split('.')).ToArray();
                string[] parts2 = Enumerable.Reverse(syn2.BaseObjectName.Split('.')).ToArray();

                string objName1 = parts1.Length >= 1 ? parts1[0] : "";
                string schema1 = parts1.Length >= 2 ? parts1[1] : "";
                string objName2 = parts2.Length >= 1 ? parts2[0] : "";
                string schema2 = parts2.Length >= 2 ? parts2[1] : "";

                if (!syn1.Formater.CaseOptedEqualNames(objName1, objName2))
                {
                    return false;
                }
                if (!syn1.Formater.CaseOptedEqualNames(schema1, schema2))
                {
                    return false;
                }
            }
            else if (!syn1.Formater.CaseOptedEqualNames(syn1.BaseObjectName, syn2.BaseObjectName))
            {
                // Without the option the whole base name compares under the case rule.
                return false;
            }

            return true;
        }

        internal static bool IsTypeDefsEqual(SqlDataType obj1, SqlDataType obj2)
        {
            if (obj1 == null && obj2 == null)
            {
                return true;
            }
            if (obj2 == null && obj1 != null || obj1 == null && obj2 != null)
            {
                return false;
            }

            // Native type, nullability, scale and precision must all agree.
            if (obj1.NativeType != obj2.NativeType)
            {
                return false;
            }
            if (obj1.AllowNulls != obj2.AllowNulls)
            {
                return false;
            }
            if (obj1.Scale != obj2.Scale)
            {
                return false;
            }
            if (obj1.Precision != obj2.Precision)
            {
                return false;
            }

            Sql2005Type st1 = obj1 as Sql2005Type;
            Sql2005Type st2 = obj2 as Sql2005Type;
            // Assembly name, class and MaxLength count only when both sides are Sql2005Type.
            if (st1 != null && st2 != null)
            {
                // Assembly name and class compare with ==, so case counts.
                if (st1.AssemblyName != st2.AssemblyName)
                {
                    return false;
                }
                if (st1.AssemblyClass != st2.AssemblyClass)
                {
                    return false;
                }

                // MaxLength is compared except for precision-class native types.
                if (SqlDataType.ClassNativeType(st1.NativeType, true) != ClassOfNativeType.Precision &&
                    st1.MaxLength != st2.MaxLength)
                {
                    return false;
                }
            }

            return true;
        }

        internal static bool IsSecurityPolicyPredicatesEqual(CatalogObject co, Sql2016SecurityPolicy obj1, Sql2016SecurityPolicy obj2)
        {
            // Predicates pair up through the multiset check.
            return IsSubObjectsCollectionsEqual(
                obj1.Predicates,
                obj2.Predicates,
                co,
                new DelegateOnCompareSubObjects(IsSecurityPolicyPredicateEqual));
        }

        /// <summary>
        /// Security predicates are equal when type, operation, target and definition match. A
        /// definition that differs in text is parsed into expression trees and compared
        /// structurally, because the server stores an expanded form of the function.
        /// </summary>
        internal static bool IsSecurityPolicyPredicateEqual(SqlSubObject obj1, SqlSubObject obj2, CatalogObject co)
        {
            Sql2016SecurityPolicyPredicate rulePredicate1 = obj1 as Sql2016SecurityPolicyPredicate;
            Sql2016SecurityPolicyPredicate rulePredicate2 = obj2 as Sql2016SecurityPolicyPredicate;

            // Any side that is not a predicate, including two nulls, is a difference here, unlike
            // the other sub-object comparers.
            if (rulePredicate1 != null && rulePredicate2 != null)
            {
                if (rulePredicate1.PredicateTypeDesc != rulePredicate2.PredicateTypeDesc)
                {
                    return false;
                }
                //In database, sql server will expand the function definition.
                //For that reason, we need to compare the function tree
                if (rulePredicate1.PredicateDefinition != rulePredicate2.PredicateDefinition)
                {
                    SelsaRen.Common.Dependency.ExpressionNode rootNode1;
                    SelsaRen.Common.Dependency.ExpressionNode rootNode2 = null;
                    // Both definitions are parsed into expression trees and compared with Equals
                    // on the root node.
                    rootNode1 = SelsaRen.Common.Dependency.ServerParser.ScriptTools.GetExpressionTree(rulePredicate1.PredicateDefinition);
                    rootNode2 = SelsaRen.Common.Dependency.ServerParser.ScriptTools.GetExpressionTree(rulePredicate2.PredicateDefinition);


                    if (!rootNode1.Equals(rootNode2))
                    {
                        return false;
                    }
                }
                // Operation and target qualified name compare exactly.
                if (rulePredicate1.OperationDesc != rulePredicate2.OperationDesc)
                {
                    return false;
                }
                if (rulePredicate1.TargetObject.QualifiedName != rulePredicate2.TargetObject.QualifiedName)
                {
                    return false;
                }
            }
            else
            {
                return false;
            }

            return true;
        }
    }
}
