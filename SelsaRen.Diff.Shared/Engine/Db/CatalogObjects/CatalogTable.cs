/*
 * Compares a source and a destination table and works out how the change can be scripted, keeping
 * one keyed set of match results for each kind of table member, such as columns, unique keys,
 * foreign keys, checks and defaults. The constructor creates those sets empty, binds the check
 * delegates and removes default constraints with empty bodies from both input tables, so the
 * tables are changed before any comparison runs. Helper properties read the matched-column
 * results, the project options and the server and compatibility levels. NeedFullRecreate chains
 * these helpers in a fixed order and returns true at the first reason a drop-and-create is needed
 * instead of an alter. CanAlterIfHasComputedColumns caches its answer separately for each
 * comparison direction.
 */
using SelsaRen.Diff.Shared.Engine.Helper;
using SelsaRen.Common.Dependency;
using SelsaRen.Common.Dependency.ServerParser;
using SelsaRen.Common.Scripting;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;

namespace SelsaRen.Diff.Shared.Engine.Db.CatalogObjects
{
    /// <summary>
    /// Compares database tables
    /// </summary>
    public sealed partial class CatalogTable : CatalogObject
    {
        #region Fields (8) 

        //matched columns
        private readonly Hashtable matchedColumns;
        /// <summary>
        /// Exposed read/write through ColumnsMatchedByDefault; the constructor leaves it at its
        /// default of false.
        /// </summary>
        private bool columnsMatchedByDefault;
        /// <summary>
        /// Each matched* table starts empty in the constructor and is handed out as the same
        /// instance through its Matched* property, so callers share and can change it.
        /// </summary>
        private readonly Hashtable matchedUniques;
        private readonly Hashtable matchedForeignKeys;
        private readonly Hashtable matchedReferences;
        private readonly Hashtable matchedChecks;
        private readonly Hashtable matchedDefaults;
        private readonly Hashtable matchedBoundRules;
        private Hashtable matchedBoundDefaults;
        private readonly Hashtable matchedXmlIndexes;
        private readonly Hashtable matchedStatistics;
        private readonly Hashtable matchedExProperties;

        /// <summary>
        /// Cached results of CanAlterIfHasComputedColumns, one for each comparison direction: the 2
        /// field is used when CurrentProject.Master2Target is true and the 1 field otherwise; null
        /// means not yet computed.
        /// </summary>
        private bool? canAlterIfHasComputedColumns1;
        private bool? canAlterIfHasComputedColumns2;

        //Delegates
        private readonly DelegateAdditionalDiffCheck checkIndexedConstraint;
        /// <summary>
        /// Like the field above, each of these read-only delegates is bound once in the constructor
        /// to the Check* method of the same name on this instance.
        /// </summary>
        private readonly DelegateAdditionalDiffCheck checkColumnConstraint;
        private readonly DelegateAdditionalDiffCheck checkDefaultConstraint;
        private readonly DelegateAdditionalDiffCheck checkReference;
        private readonly DelegateAdditionalDiffCheck checkBoundObject;
        /// <summary>
        /// These two delegates are not assigned in the constructor and stay null until something
        /// sets them.
        /// </summary>
        private DelegateAdditionalColumnsMapping additionalColumnsMapping;
        private DelegateAdditionalTableProcessing additionalTableProcessing;

        #endregion Fields

        #region Properties (48) 

        /// <summary>
        /// Gets matched columns
        /// </summary>
        public Hashtable MatchedColumns => matchedColumns;

        /// <summary>
        /// Gets if columns are matched by default
        /// </summary>
        public bool ColumnsMatchedByDefault { get => columnsMatchedByDefault; set => columnsMatchedByDefault = value; }

        /// <summary>
        /// Gets matched unique indexes and key constraints
        /// </summary>
        public Hashtable MatchedUniques => matchedUniques;

        /// <summary>
        /// Gets matched foreign keys
        /// </summary>
        public Hashtable MatchedForeignKeys => matchedForeignKeys;

        /// <summary>
        /// Gets matched references
        /// </summary>
        public Hashtable MatchedReferences => matchedReferences;

        /// <summary>
        /// Gets matched chekc constraints
        /// </summary>
        public Hashtable MatchedChecks => matchedChecks;

        /// <summary>
        /// Gets matched defaults
        /// </summary>
        public Hashtable MatchedDefaults => matchedDefaults;

        /// <summary>
        /// Gets matched bound rules
        /// </summary>
        public Hashtable MatchedBoundRules => matchedBoundRules;

        /// <summary>
        /// Gets matched bound defaults
        /// </summary>
        public Hashtable MatchedBoundDefaults => matchedBoundDefaults;

        /// <summary>
        /// Gets matched xml indexes
        /// </summary>
        public Hashtable MatchedXmlIndexes => matchedXmlIndexes;

        /// <summary>
        /// Gets matched statistics
        /// </summary>
        public Hashtable MatchedStatistics => matchedStatistics;

        /// <summary>
        /// Gets matched extended properties
        /// </summary>
        public Hashtable MatchedExProperties => matchedExProperties;

        /// <summary>
        /// Gets whether destination table is external
        /// </summary>
        public bool IsDestinationTableExternal => (int)CurrentProject.ComparisonCompatibilityLevel < 130 ?
            false : DestinationObject is Sql2016Table destinationTable && (destinationTable.IsExternal || destinationTable.IsRemoteDataArchiveEnabled);

        /// <summary>
        /// Is one of the objects memory optimized
        /// </summary>
        internal bool IsMemoryOptimized
        {
            get
            {
                // The destination is checked first, then the source; a side that is null or not a
                // Sql2014Table counts as not memory-optimized, so the result is true when either
                // table is.
                if (DestinationObject != null && DestinationObject is Sql2014Table destinationTable && destinationTable.IsMemoryOptimized)
                {
                    return true;
                }

                if (SourceObject != null && SourceObject is Sql2014Table sourceTable && sourceTable.IsMemoryOptimized)
                {
                    return true;
                }

                return false;
            }
        }

        /// <summary>
        /// True when either side is a Sql2017Table flagged as a graph table; IsNode and IsEdge
        /// below apply the same either-side rule to their own flags.
        /// </summary>
        internal bool IsGraphTable
        {
            get
            {
                if (DestinationObject != null && DestinationObject is Sql2017Table destinationTable && destinationTable.IsGraphTable)
                {
                    return true;
                }

                if (SourceObject != null && SourceObject is Sql2017Table sourceTable && sourceTable.IsGraphTable)
                {
                    return true;
                }

                return false;
            }
        }

        internal bool IsNode
        {
            get
            {
                if (DestinationObject != null && DestinationObject is Sql2017Table destinationTable && destinationTable.IsNode)
                {
                    return true;
                }

                if (SourceObject != null && SourceObject is Sql2017Table sourceTable && sourceTable.IsNode)
                {
                    return true;
                }

                return false;
            }
        }

        internal bool IsEdge
        {
            get
            {
                if (DestinationObject != null && DestinationObject is Sql2017Table destinationTable && destinationTable.IsEdge)
                {
                    return true;
                }

                if (SourceObject != null && SourceObject is Sql2017Table sourceTable && sourceTable.IsEdge)
                {
                    return true;
                }

                return false;
            }
        }

        /// <summary>
        /// Both constraint lists are created by their field initializers, so they are never null.
        /// </summary>
        internal readonly List<SqlSubObject> createdSqlConstraints = new List<SqlSubObject>();

        internal readonly List<SqlSubObject> droppedSqlConstraints = new List<SqlSubObject>();

        /// <summary>
        /// The two tables go to the base as the compared pair with object class Table;
        /// ClearBrokenDefaults skips whichever of them is null.
        /// </summary>
        public CatalogTable(SqlTable obj1, SqlTable obj2, CoreProject currentProject)
            : base(obj1, obj2, SqlObjClass.Table, currentProject)
        {
            // Nothing in the constructor fills these tables; they only get their empty instances
            // here.
            matchedColumns = new Hashtable();
            matchedUniques = new Hashtable();
            matchedForeignKeys = new Hashtable();
            matchedReferences = new Hashtable();
            matchedChecks = new Hashtable();
            matchedDefaults = new Hashtable();
            matchedBoundRules = new Hashtable();
            matchedBoundDefaults = new Hashtable();
            matchedXmlIndexes = new Hashtable();
            matchedStatistics = new Hashtable();
            matchedExProperties = new Hashtable();

            checkIndexedConstraint = CheckIndexedConstraint;
            checkColumnConstraint = CheckColumnConstraint;
            checkDefaultConstraint = CheckDefaultConstraint;
            checkReference = CheckReference;
            checkBoundObject = CheckBoundObject;

            // Runs after the delegates are bound and edits the Defaults collections of the
            // caller's table objects in place.
            ClearBrokenDefaults(obj1);
            ClearBrokenDefaults(obj2);
        }

        /// <summary>
        /// Removes default constraints without body
        /// </summary>
        private void ClearBrokenDefaults(SqlTable obj)
        {
            if (obj != null)
            {
                // Keys are collected first and removed in a second pass, so the Defaults
                // collection is not changed while its keys are being enumerated.
                List<string> keysToRemove = new List<string>();
                foreach (string key in obj.Defaults.AsIDictionary.Keys)
                {
                    SqlDefaultConstraint defaultConstraint = obj.Defaults[key] as SqlDefaultConstraint;
                    // Only SqlDefaultConstraint entries whose Body is null or empty are removed;
                    // entries of any other type stay.
                    if (defaultConstraint != null && string.IsNullOrEmpty(((SqlColumnConstraint)defaultConstraint).Body))
                    {
                        keysToRemove.Add(key);
                    }
                }

                foreach (string key in keysToRemove)
                {
                    obj.Defaults.Remove(key);
                }
            }
        }

        internal override SubObjectsCollection GetMembersCollectionByClassName(string name, SqlObject obj)
        {
            // The base lookup takes priority; the table-specific names below are tried only when
            // it returns null.
            SubObjectsCollection collection = base.GetMembersCollectionByClassName(name, obj);
            if (collection == null)
            {
                // Names are matched exactly and case-sensitively; an unknown name, or an obj that
                // is not a SqlTable, leaves the result null.
                SqlTable table = obj as SqlTable;
                if (table != null)
                {
                    if (name == "Permission")
                    {
                        collection = table.Permissions;
                    }
                    else if (name == "Index")
                    {
                        collection = table.Indexes;
                    }
                    else if (name == "Unique")
                    {
                        collection = table.Uniques;
                    }
                    else if (name == "Check Constraint")
                    {
                        collection = table.Checks;
                    }
                    else if (name == "Default Constraint")
                    {
                        collection = table.Defaults;
                    }
                    else if (name == "Bound Default")
                    {
                        collection = table.BoundDefaults;
                    }
                    else if (name == "Bound Rule")
                    {
                        collection = table.BoundRules;
                    }
                    else if (name == "Foreign Key")
                    {
                        collection = table.ForeignKeys;
                    }
                    else if (name == "Reference")
                    {
                        collection = table.References;
                    }
                    else if (name == "Extended Property")
                    {
                        collection = table.ExProperties;
                    }
                    else if (name == "Statistics")
                    {
                        collection = table.Statistics;
                    }
                    else if (name == "Primary Key")
                    {
                        collection = table.PrimaryKeys;
                    }
                    else if (name == "Xml Index")
                    {
                        // Xml indexes are read only from Sql2005Table objects, so for any other
                        // table type this name also yields null.
                        Sql2005Table table2005 = obj as Sql2005Table;
                        if (table2005 != null)
                        {
                            collection = table2005.XmlIndexes;
                        }
                    }
                }
            }

            return collection;
        }

        /// <summary>
        /// Gets count of destination columns that are neither dropped nor computed
        /// </summary>
        private int DataColumnCount
        {
            get
            {
                if (MatchedColumns == null)
                {
                    return 0;
                }

                // A missing or non-SqlTable destination gives 0, which NeedFullRecreate treats as
                // a reason to recreate.
                SqlTable destinationObject = DestinationObject as SqlTable;

                if (destinationObject == null)
                {
                    return 0;
                }

                // Starts from all destination columns and subtracts one for each matched column
                // marked Drop or whose destination column is computed; for example, 3 destination
                // columns with one dropped and one computed give 1.
                int count = destinationObject.Columns.Count;
                foreach (MatchedColumns matchedColumn in MatchedColumns.Values)
                {
                    if (SqlHelper.CheckBit(matchedColumn.TypeOfChanging, TypeOfChange.Drop) ||
                        (matchedColumn.InDestination && matchedColumn.ColumnDestination.IsComputed))

                    {
                        count--;
                    }
                }

                return count;
            }
        }

        /// <summary>
        /// Gets if table destination table has computed columns that need to create
        /// </summary>
        public bool HasComputedColumnsToCreate
        {
            get
            {
                // Returns true at the first source-side column that carries both the Computed and
                // Create flags.
                foreach (MatchedColumns matchedColumn in MatchedColumns.Values)
                {
                    if (matchedColumn.InSource &&
                        SqlHelper.CheckBit(matchedColumn.TypeOfChanging, TypeOfChange.Computed) &&
                        SqlHelper.CheckBit(matchedColumn.TypeOfChanging, TypeOfChange.Create))
                    {
                        return true;
                    }
                }

                return false;
            }
        }

        /// <summary>
        /// Gets whether columns are reordered
        /// </summary>
        public bool ColumnOrderChanged
        {
            get
            {
                // Builds the expected column order as a comma-separated list of names and compares
                // it with the source table's ColumnOrderList string; any difference in that text
                // counts as a change.
                StringBuilder tempString = new StringBuilder("");
                SortedList tempOrderedList = new SortedList(); 
                
                // First pass covers columns present in the destination, keyed by destination
                // ColumnId, so the SortedList returns them in destination order; the first entry
                // for an id wins.
                foreach (MatchedColumns matchedColumn in MatchedColumns.Values)
                {
                    if (matchedColumn.InDestination)
                    {
                        // Unchanged columns found on both sides are listed under their source
                        // name.
                        if (SqlHelper.CheckBit(matchedColumn.TypeOfChanging, TypeOfChange.None) &&
                            !tempOrderedList.ContainsKey(matchedColumn.ColumnDestination.ColumnId) && matchedColumn.InSource)
                        {
                            tempOrderedList.Add(matchedColumn.ColumnDestination.ColumnId, matchedColumn.ColumnSource.Name); 
                        }
                        else
                        {
                            // Renamed columns also take their source name, so a rename by itself
                            // does not show up as a reorder.
                            if (SqlHelper.CheckBit(matchedColumn.TypeOfChanging, TypeOfChange.Rename) || SqlHelper.CheckBit(matchedColumn.TypeOfChanging, TypeOfChange.RenameTwice))
                            {
                                if (!tempOrderedList.ContainsKey(matchedColumn.ColumnDestination.ColumnId) && matchedColumn.InSource)
                                {
                                    tempOrderedList.Add(matchedColumn.ColumnDestination.ColumnId, matchedColumn.ColumnSource.Name);
                                    continue;
                                }
                            }

                            // Any other destination column that is neither dropped nor newly
                            // created keeps its destination name; dropped and created columns are
                            // left out of this pass.
                            if (!SqlHelper.CheckBit(matchedColumn.TypeOfChanging, TypeOfChange.Drop) &&
                                !SqlHelper.CheckBit(matchedColumn.TypeOfChanging, TypeOfChange.Create) &&
                                !tempOrderedList.ContainsKey(matchedColumn.ColumnDestination.ColumnId))
                            {
                                tempOrderedList.Add(matchedColumn.ColumnDestination.ColumnId, matchedColumn.ColumnDestination.Name);
                            }
                        }
                    }
                }
                
                // SortedList enumerates its keys in ascending order, so names are joined in
                // ColumnId order with ", " between them.
                foreach (object tempOrder in tempOrderedList.Keys) 
                {
                    if(tempString.Length > 0) 
                    {
                        tempString.Append(", ");
                    }
                    tempString.Append((tempOrderedList[tempOrder] as string)); 
                }

                // The second pass reuses the list for created source columns, keyed by source
                // ColumnId, so they are appended after all kept columns in source order.
                tempOrderedList.Clear();

                foreach (MatchedColumns matchedColumn in MatchedColumns.Values)
                {
                    if (SqlHelper.CheckBit(matchedColumn.TypeOfChanging, TypeOfChange.Create) && matchedColumn.InSource)
                    {
                        tempOrderedList.Add(matchedColumn.ColumnSource.ColumnId, matchedColumn.ColumnSource.Name); 
                    }
                }
                    
                foreach (object tempOrder in tempOrderedList.Keys)
                {
                    if(tempString.Length > 0) 
                    {
                        tempString.Append(", ");
                    }
                    tempString.Append((tempOrderedList[tempOrder] as string)); 
                }
                
                // For example, kept columns A (id 1) and B (id 2) plus a created C give "A, B, C";
                // if the source lists "A, C, B", the order counts as changed.
                SqlTable tempOrderSource = this.SourceObject as SqlTable;
                if (tempOrderSource.ColumnOrderList != tempString.ToString())
                {
                    return true;
                }
                return false;
            }
        }

        private bool HasColumnsToRecreate
        {
            get
            {
                // A non-computed column marked both Drop and Create is rebuilt rather than
                // altered, which forces a rebuild of the whole table.
                foreach (MatchedColumns matchedColumn in MatchedColumns.Values)
                {
                    if (SqlHelper.CheckBit(matchedColumn.TypeOfChanging, TypeOfChange.Drop) &&
                        SqlHelper.CheckBit(matchedColumn.TypeOfChanging, TypeOfChange.Create) &&
                        !SqlHelper.CheckBit(matchedColumn.TypeOfChanging, TypeOfChange.Computed)
                        )
                    {
                        return true;
                    }

                    // When the destination server version is 80 or below, altering a column whose
                    // destination native type id is one of those listed below also forces
                    // recreation.
                    if (CurrentProject.DestinationDatabase.ServerVersion <= 80)
                    {
                        if (SqlHelper.CheckBit(matchedColumn.TypeOfChanging, TypeOfChange.Alter))
                        {
                            switch (matchedColumn.ColumnDestination.NativeTypeId)
                            {
                                case 34: // image
                                case 35: // text
                                case 99: // ntext
                                case 189: // timestamp
                                    return true;
                            }
                        }
                    }
                }

                return false;
            }
        }

        /// <summary>
        /// Whether XML schema has been changed in columns
        /// </summary>
        private bool DiffXmlSchemasInColumns
        {
            get
            {
                // Below compatibility level 90, XML schema collections are not compared at all.
                if ((int)CurrentProject.SynchronizeCompatibilityLevel < 90)
                {
                    return false;
                }

                foreach (MatchedColumns matchedColumn in MatchedColumns.Values)
                {
                    // Only columns on both sides that are Sql2005Column instances are compared; a
                    // different XmlCollectionName on any one of them is enough.
                    if (matchedColumn.InBoth)
                    {
                        Sql2005Column col1 = matchedColumn.ColumnSource as Sql2005Column;
                        Sql2005Column col2 = matchedColumn.ColumnDestination as Sql2005Column;

                        if (col1 != null && col2 != null && //not Variant columns
                            col1.XmlCollectionName != col2.XmlCollectionName)
                        {
                            return true;
                        }
                    }
                }

                return false;
            }
        }

        /// <summary>
        /// Whether XML Column set has been changed in columns
        /// </summary>
        private bool DiffXmlColumnSet
        {
            get
            {
                // Follows the same pattern as the XML schema check, with level 105 and
                // Sql2008Column.IsColumnSet in its place.
                if ((int)CurrentProject.SynchronizeCompatibilityLevel < 105)
                {
                    return false;
                }

                foreach (MatchedColumns matchedColumn in MatchedColumns.Values)
                {
                    if (matchedColumn.InBoth)
                    {
                        Sql2008Column col1 = matchedColumn.ColumnSource as Sql2008Column;
                        Sql2008Column col2 = matchedColumn.ColumnDestination as Sql2008Column;

                        if (col1 != null && col2 != null && //not Variant columns
                            col1.IsColumnSet != col2.IsColumnSet)
                        {
                            return true;
                        }
                    }
                }

                return false;
            }
        }

        private bool AddedNotNullWithoutDefault
        {
            get
            {
                // True when a column exists only in the source and is not identity, timestamp,
                // computed or nullable, and has no default constraint object and a DefaultId of
                // zero or less. NeedFullRecreate acts on it only when data sources are treated as
                // not empty.
                foreach (MatchedColumns matchedColumn in MatchedColumns.Values)
                {
                    if (matchedColumn.InSourceOnly && matchedColumn.ColumnSource != null &&
                        !matchedColumn.ColumnSource.IsIdentity && !matchedColumn.ColumnSource.IsTimestamp &&
                        !matchedColumn.ColumnSource.IsComputed && !matchedColumn.ColumnSource.IsNullable &&
                        //no one Default Constraint are connected to this column
                        matchedColumn.ColumnSource.DefaultConstraint == null && matchedColumn.ColumnSource.DefaultId <= 0
                        )
                    {
                        return true;
                    }
                }

                return false;
            }
        }

        /// <summary>
        /// Properties whether filestream columns need to recreate
        /// </summary>
        private bool NeedRecreateFilestreamColumns
        {
            get
            {
                if ((int)CurrentProject.SynchronizeCompatibilityLevel < 105)
                {
                    return false;
                }

                // A column on both sides that ComparisonHelper reports as unequal forces
                // recreation only if either side is filestream; equal filestream columns are
                // ignored.
                foreach (MatchedColumns matchedColumn in MatchedColumns.Values)
                {
                    if (matchedColumn.InBoth)
                    {
                        Sql2008Column col1 = matchedColumn.ColumnSource as Sql2008Column;
                        Sql2008Column col2 = matchedColumn.ColumnDestination as Sql2008Column;

                        if (col1 != null && col2 != null && //not "Variant" columns
                            !ComparisonHelper.IsColumnsEqual(col1, col2, this))
                        {
                            if (col1.IsFilestream || col2.IsFilestream)
                            {
                                return true;
                            }
                        }

                    }
                }

                return false;
            }
        }

        /// <summary>
        /// Properties whether bound default "not null" column is added
        /// </summary>
        private bool BoundDefaultNotNullColumnIsAdded()
        {
            // Looks for a source column that is not computed, nullable or identity and that is
            // either new or nullable in the destination, so that it arrives or becomes not null.
            foreach (MatchedColumns matchedColumn in MatchedColumns.Values)
            {
                if (matchedColumn.InSource &&
                    matchedColumn.ColumnSource != null &&
                    !matchedColumn.ColumnSource.IsComputed &&
                    !matchedColumn.ColumnSource.IsNullable &&
                    !matchedColumn.ColumnSource.IsIdentity)
                {
                    if (!matchedColumn.InBoth || matchedColumn.ColumnDestination.IsNullable)
                    {
                        SqlDefault sqlDefault = matchedColumn.ColumnSource.Default as SqlDefault;
                        if (sqlDefault != null)
                        {//bound default
                            // The bound default counts unless IgnoreBoundDefaults is set, and
                            // IgnoreOptions overrides that setting; a body that is blank after
                            // trimming never counts.
                            if (!matchedColumn.ColumnSource.Formater.Options.IgnoreBoundDefaults
                                || matchedColumn.ColumnSource.Formater.Options.IgnoreOptions)
                            {
                                if (sqlDefault.Body.Body.Trim().Length > 0)
                                {
                                    return true;
                                }
                            }
                        }
                    }
                }
            }

            return false;
        }

        private bool CanAlterIfHasComputedColumns
        {
            get
            {
                // The cache is picked by direction, so a result computed for one direction is
                // never reused for the other.
                bool? canAlter = CurrentProject.Master2Target
                    ? canAlterIfHasComputedColumns2
                    : canAlterIfHasComputedColumns1;

                if (!canAlter.HasValue)
                {
                    // Maps each computed destination column to the other destination columns its
                    // expression names.
                    Dictionary<string, Dictionary<string, SqlColumn>> dic = GetComputedColumnsMap(TableDestination);

                    foreach (MatchedColumns matchedCol in this.MatchedColumns.Values)
                    {
                        // Only columns whose change is exactly Alter, with no other flag combined,
                        // are checked, because this is an equality test and not a bit test.
                        if (TypeOfChange.Alter == matchedCol.TypeOfChanging)
                        {
                            foreach (var depends in dic)
                            {
                                // An altered column referenced by a computed column blocks
                                // altering unless that computed column is itself being dropped;
                                // for example, if computed Total uses Price and Price is altered
                                // while Total stays, the result is false and is cached.
                                if (depends.Value.ContainsKey(matchedCol.ColumnDestination.Name))
                                {
                                    MatchedColumns droppedCol = null;
                                    // Finds the matched entry for the computed column by an
                                    // ordinal, case-sensitive name comparison on the destination
                                    // side.
                                    foreach (MatchedColumns col in this.MatchedColumns.Values)
                                    {
                                        if (col.InDestination && String.Compare(depends.Key, col.ColumnDestination.Name, StringComparison.Ordinal) == 0)
                                        {
                                            droppedCol = col;
                                            break;
                                        }
                                    }
                                    if (droppedCol != null)
                                    {
                                        if ((droppedCol.TypeOfChanging & TypeOfChange.Drop) == TypeOfChange.Drop)
                                            continue;
                                        CanAlterIfHasComputedColumns = false;
                                        return false;
                                    }

                                    // A computed column with no matched entry also blocks
                                    // altering.
                                    CanAlterIfHasComputedColumns = false;
                                    return false;
                                }
                            }
                        }
                    }

                    // No blocking dependency was found, so true is cached for this direction and
                    // returned.
                    canAlter = CanAlterIfHasComputedColumns = true;
                }

                return canAlter.Value;
            }
            set
            {
                if (CurrentProject.Master2Target)
                {
                    canAlterIfHasComputedColumns2 = value;
                }
                else
                {
                    canAlterIfHasComputedColumns1 = value;
                }
            }
        }

        private static Dictionary<string, Dictionary<string, SqlColumn>> GetComputedColumnsMap(SqlTable table)
        {
            // Keys are computed column names compared ordinally; Dictionary.Add throws if two
            // computed columns have the same name under that comparison.
            Dictionary<string, Dictionary<string, SqlColumn>> dic = new Dictionary<string, Dictionary<string, SqlColumn>>(StringComparer.Ordinal);

            foreach (SqlColumn col in table.Columns)
            {
                if (col.IsComputed)
                {
                    Dictionary<string, SqlColumn> innerDic = new Dictionary<string, SqlColumn>(StringComparer.Ordinal);
                    dic.Add(col.Name, innerDic);
                    ExpressionNode tree = null;
                    // An expression that fails to parse leaves tree null, so that computed column
                    // maps to an empty set and never blocks altering.
                    try
                    {
                        tree = ScriptTools.GetExpressionTree(col.ComputedText);
                    }
                    catch (System.Exception)
                    {
                        //ignore - the computed expression could not be parsed
                    }

                    FindDependedColumns(col, tree, table.Columns, innerDic);
                }
            }

            return dic;
        }

        private static void FindDependedColumns(SqlColumn cc, SelsaRen.Common.Dependency.ExpressionNode node, ColumnsCollection col, Dictionary<string, SqlColumn> dic)
        {
            // Walks the expression tree depth-first; each identifier node adds every table column
            // whose name exactly equals its ColumnName, except the computed column itself, and
            // skips names already present.
            if (node != null)
            {
                SelsaRen.Common.Dependency.IdentifierNode iN = node as SelsaRen.Common.Dependency.IdentifierNode;
                if (iN != null)
                {
                    foreach (SqlColumn columns in col)
                    {
                        if (cc != columns && String.Compare(columns.Name, iN.ColumnName, StringComparison.Ordinal) == 0
                            && !dic.ContainsKey(columns.Name))
                        {
                            dic.Add(columns.Name, columns);
                        }
                    }
                }

                foreach (SelsaRen.Common.Dependency.ExpressionNode child in node.Childs)
                {
                    FindDependedColumns(cc, child, col, dic);
                }
            }
        }

        /// <summary>
        /// Gets whether tables differs just in filegroup statement.
        /// </summary>
        private bool DiffJustInFileGroupStatement
        {
            get
            {
                // The formatting options of Table1 govern every comparison below.
                IScriptFormatProvider Formater = Table1.Formater;
                if (Formater.Options.IgnoreFileGroups)
                {
                    //Option of ignored filegroups is set - any difference in filegroup statements is ignored
                    return true;
                }

                // The result is true only when FileGroupStatement differs while
                // FileGroupImageStatement matches, after the filestream checks pass; names are
                // compared according to IgnoreCaseInNames.
                Sql2008Table obj1 = this.obj1 as Sql2008Table;
                Sql2008Table obj2 = this.obj2 as Sql2008Table;
                // From script compatibility 105, with both tables as Sql2008Table, a filestream
                // filegroup present on only one side, or named differently, counts as a difference
                // beyond the filegroup statement.
                if ((int)Formater.Options.ScriptCompatibility >= 105 &&
                    obj1 != null && obj2 != null)
                {
                    if ((obj1.FileStreamGroup != null && obj2.FileStreamGroup == null) ||
                        (obj1.FileStreamGroup == null && obj2.FileStreamGroup != null))
                    {
                        return false;
                    }
                    else if (obj1.FileStreamGroup != null && obj2.FileStreamGroup != null &&
                        Formater.CompareStrings(obj1.FileStreamGroup.Name, obj2.FileStreamGroup.Name, Formater.Options.IgnoreCaseInNames) != 0)
                    {
                        return false;
                    }
                }

                //2 objects differs just in filegroup statement
                return (Formater.CompareStrings(Table1.FileGroupStatement, Table2.FileGroupStatement, Formater.Options.IgnoreCaseInNames) != 0 &&
                        Formater.CompareStrings(Table1.FileGroupImageStatement, Table2.FileGroupImageStatement, Formater.Options.IgnoreCaseInNames) == 0);
            }
        }

        /// <summary>
        /// Gets whether table need full recreate.
        /// </summary>
        public bool NeedFullRecreate
        {
            get
            {
                // Each check below returns true on its first hit, so the result is the OR of all
                // of them, and later properties are not evaluated once one matches.
                if (!InBoth)
                {
                    return true; //table not exist in both databases
                }

                //Intra dictionary reason
                if (DiffFilegroups)
                {
                    // A filegroup difference is tolerated only when it lies purely in the
                    // filegroup statement and the source has a primary key that the destination
                    // lacks; for example, the same filestream group and a different
                    // FileGroupStatement, with a source key and no destination key, go on to the
                    // next check.
                    if (!DiffJustInFileGroupStatement || TableSource.PrimaryKey == null || TableDestination.PrimaryKey != null)
                    {
                        return true;
                    }
                }

                if (DiffAnsi)
                {
                    return true;
                }

                // Uses the count left after dropped and computed destination columns, so a table
                // whose only data columns are being dropped is also rebuilt.
                if (DataColumnCount < 1)
                {
                    return true; //destination table has no any column
                }

                // SS2000 reasons begin
                if (HasColumnsToRecreate)
                {
                    return true;
                }

                // SS2000 reasons end

                if (DiffIdentities && Table1.IdentityColumn != null)
                {
                    // An identity difference forces recreation only when Table1 has an identity
                    // column.
                    return true;
                }

                // A column order change matters only together with a column difference, and then
                // only when IgnoreColumnOrders is off; a system-versioning difference forces it
                // whatever that option says.
                if (ColumnOrderChanged && DiffColumns)
                {
                    if (Diff.Get(CatalogObjects.DiffCode.SystemVersioning) || !CurrentProject.Options.IgnoreColumnOrders)
                    {
                        return true;
                    }
                }

                //just in source table has computed columns that will not be altered
                if (DiffColumns && Different && TableSource.HasComputedColumns && TableDestination.HasComputedColumns && !CanAlterIfHasComputedColumns)
                {
                    // Needs computed columns in both tables, a column difference and a refusal
                    // from CanAlterIfHasComputedColumns, whose evaluation may fill its
                    // per-direction cache.
                    return true;
                }

                if (DiffXmlSchemasInColumns)
                {
                    return true;
                }

                if (DiffXmlColumnSet)
                {
                    return true;
                }

                // A not-null column without any default would leave existing rows without a value,
                // so it forces recreation only when ProcessDatasourcesAsNotEmpty is set.
                if (AddedNotNullWithoutDefault && CurrentProject.Options.ProcessDatasourcesAsNotEmpty)
                {
                    return true;
                }

                if (NeedRecreateFilestreamColumns)
                {
                    return true;
                }

                if (BoundDefaultNotNullColumnIsAdded())
                {
                    return true;
                }

                if (DiffMemoryOptimizedTable)
                {
                    return true;
                }

                // Primary key differences force recreation only when script compatibility equals
                // the value -110.
                if (DiffPrimaryKeys && (int)TableSource.Formater.Options.ScriptCompatibility == -110)
                {
                    return true;
                }

                // The UseDropCreateInsteadOfAlterTables option forces recreation for every table
                // pair that gets this far.
                if (CurrentProject.Options.UseDropCreateInsteadOfAlterTables)
                {
                    return true;
                }

                if (DiffExternalTable)
                {
                    return true;
                }

                // A memory-optimized destination is always rebuilt, even when
                // DiffMemoryOptimizedTable is false.
                if (TableDestination is Sql2014Table destinationTable && destinationTable.IsMemoryOptimized)
                {
                    return true;
                }

                // At script compatibility 130 and above, an external table on either side or a
                // stretch-database difference forces recreation.
                if ((int)TableSource.Formater.Options.ScriptCompatibility >= 130)
                {
                    Sql2016Table t1 = this.Table1 as Sql2016Table;
                    Sql2016Table t2 = this.Table2 as Sql2016Table;
                    if ((t1 != null && t1.IsExternal) || (t2 != null && t2.IsExternal))
                    {
                        return true;
                    }

                    if (Diff.Get(CatalogObjects.DiffCode.StretchDatabase))
                    {
                        return true;
                    }
                }

                return false; //no matter
            }
        }

        /// <summary>
        /// Shorthands over the Diff flags, read by NeedFullRecreate.
        /// </summary>
        private bool DiffFilegroups => Diff.Get(CatalogObjects.DiffCode.DataSpace);

        private bool DiffMemoryOptimizedTable => Diff.Get(CatalogObjects.DiffCode.MemoryOptimizedTable);

        private bool DiffExternalTable => Diff.Get(CatalogObjects.DiffCode.ExternalTable);
        #endregion Properties
    }
}
