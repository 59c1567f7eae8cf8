/*
 * Builds T-SQL text that brings a destination table's columns in line with a source column:
 * adding, dropping, altering and renaming columns, and adding or dropping ROWGUIDCOL. Each public
 * SyncScript method starts with the formatter's ProcessSummary for its action, then an optional IF
 * guard from the CheckBefore helpers, which combine the table's ExistsStatement with
 * GetExistsStatement. Each then appends the DDL and ends with the formatter's Delimiter. Formatter
 * options decide whether guards appear and whether user types, collations, defaults and bound
 * defaults are written, and ScriptCompatibility picks the catalog view and the version-dependent
 * keywords. SyncScriptAdd also removes the default it writes inline from the CatalogTable's
 * MatchedDefaults, so generating that script changes shared state.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;

using SelsaRen.Common.Scripting;
using SelsaRen.Diff.Shared.Engine.Db.CatalogObjects;

namespace SelsaRen.Diff.Shared.Engine.Helper
{
    /// <summary>
    /// Helper class for table column synchronization.
    /// </summary>
    abstract class ColumnsAlterHelper
    {
        /// <summary>
        /// Generates exists statement.
        /// </summary>
        /// <param name="TableDestination">Destination table object.</param>
        /// <param name="ColumnSource">Source column object.</param>
        /// <returns>Generated exists statement.</returns>
        internal static string GetExistsStatement(SqlTable TableDestination, SqlColumn ColumnSource)
        {
            // Compatibility values below 90 query the syscolumns table through its [id] column.
            // The value -110 is kept out of that branch and, like 90 and above, falls through to
            // sys.columns with [object_id]. In both forms the column and table names pass through
            // SqlQuoted and get an N prefix, which makes them Unicode string literals.
            if ((int) TableDestination.Formater.Options.ScriptCompatibility < 90
                && (int) TableDestination.Formater.Options.ScriptCompatibility != -110)
            {
                return String.Format(CultureInfo.InvariantCulture, "EXISTS(SELECT * FROM syscolumns WHERE [name]=N{0} AND [id]=OBJECT_ID(N{1}))",
                    ColumnSource.Formater.SqlQuoted(ColumnSource.Name), TableDestination.Formater.SqlQuoted(TableDestination.QualifiedName));
            }
            return String.Format(CultureInfo.InvariantCulture, "EXISTS(SELECT * FROM sys.columns WHERE [name]=N{0} AND [object_id]=OBJECT_ID(N{1}))",
                ColumnSource.Formater.SqlQuoted(ColumnSource.Name), TableDestination.Formater.SqlQuoted(TableDestination.QualifiedName));
        }

        /// <summary>
        /// Generates check before add statement.
        /// </summary>
        /// <param name="TableDestination">Destination table object.</param>
        /// <param name="ColumnSource">Source column object.</param>
        /// <returns>Generated check before add statement.</returns>
        internal static string CheckBeforeAddStatement(SqlTable TableDestination, SqlColumn ColumnSource)
        {
            // The guard is emitted only when the script type is not Drop and CheckForExistence is
            // set; otherwise the empty string lets the ALTER run unconditionally. The condition is
            // that the table exists and the column does not. The trailing CRLF makes the next
            // statement the body of the IF.
            IScriptFormatProvider scriptFormatProvider = TableDestination.Formater;
            if (scriptFormatProvider.Options.ScriptType != ObjectScriptType.Drop
                && scriptFormatProvider.Options.CheckForExistence)
            {
                return String.Format(CultureInfo.InvariantCulture, "IF ({0}) AND NOT ({1})\r\n",
                    TableDestination.ExistsStatement, GetExistsStatement(TableDestination, ColumnSource));
            }
            else
                return "";
        }

        /// <summary>
        /// Generates check before alter statement.
        /// </summary>
        /// <param name="TableDestination">Destination table object.</param>
        /// <param name="ColumnSource">Source column object.</param>
        /// <returns>Generated check before alter statement.</returns>
        internal static string CheckBeforeAlterStatement(SqlTable TableDestination, SqlColumn ColumnSource)
        {
            // Same rule as the add guard, except that the column must already exist. The alter and
            // ROWGUIDCOL scripts use this guard.
            IScriptFormatProvider scriptFormatProvider = TableDestination.Formater;
            if (scriptFormatProvider.Options.ScriptType != ObjectScriptType.Drop
                && scriptFormatProvider.Options.CheckForExistence)
            {
                return String.Format(CultureInfo.InvariantCulture, "IF ({0}) AND ({1})\r\n",
                    TableDestination.ExistsStatement, GetExistsStatement(TableDestination, ColumnSource));
            }
            else
                return "";
        }

        /// <summary>
        /// Generates check before rename statement.
        /// </summary>
        /// <param name="TableDestination">Destination table object.</param>
        /// <param name="ColumnSource">Source column object.</param>
        /// <param name="ColumnDestination">Destination column object.</param>
        /// <returns>Generated check before rename statement.</returns>
        internal static string CheckBeforeRenameStatement(SqlTable TableDestination, SqlColumn ColumnSource, SqlColumn ColumnDestination)
        {
            // The rename guard requires three things: the table exists, the old name
            // (ColumnDestination) exists, and the new name (ColumnSource) does not yet exist. Note
            // the argument order: the destination column fills {1} and the source column fills
            // {2}.
            IScriptFormatProvider scriptFormatProvider = TableDestination.Formater;
            if (scriptFormatProvider.Options.ScriptType != ObjectScriptType.Drop
                && scriptFormatProvider.Options.CheckForExistence)
            {
                return String.Format(CultureInfo.InvariantCulture, "IF ({0}) AND ({1}) AND NOT ({2})\r\n", TableDestination.ExistsStatement, GetExistsStatement(TableDestination, ColumnDestination), GetExistsStatement(TableDestination,ColumnSource));
            }
            else
                return "";
        }


        #region sync statements
        /// <summary>
        /// Generates column addition script.
        /// </summary>
        /// <param name="TableDestination">Destination table object.</param>
        /// <param name="ColumnSource">Source column object.</param>
        /// <param name="catTable">Instance of CatalogTable</param>
        public static string SyncScriptAdd(SqlTable TableDestination, SqlColumn ColumnSource, CatalogTable catTable)
        {      
            // The script is built in a fixed order: summary, optional guard, ALTER TABLE ... ADD,
            // then the delimiter. The guard is plain text prefixed to the ALTER, so it must come
            // right before it.
            StringBuilder Script = new StringBuilder();
            Script.Append(ColumnSource.Formater.ProcessSummary(ScriptActionType.Create,ColumnSource));
            Script.Append(CheckBeforeAddStatement(TableDestination, ColumnSource));
           
            // A computed column is written as its name followed by the expression that
            // ComputedDefinition appends. Type, collation, nullability, default, ROWGUIDCOL and
            // identity are skipped for it.
            if (ColumnSource.IsComputed)
            {
                Script.AppendFormat(CultureInfo.InvariantCulture, "ALTER TABLE {0}\r\n\tADD {1} ",
                    ColumnSource.Parent.QualifiedName, ColumnSource.QualifiedName);
                ColumnSource.ComputedDefinition(Script);
            }
            else
            {
                // The default clause is collected in sbDefault first, because it has to be decided
                // before the type is written but must appear after NULL/NOT NULL in the statement.
                Script.AppendFormat(CultureInfo.InvariantCulture, "ALTER TABLE {0}",
                    ColumnSource.Parent.QualifiedName);
                StringBuilder sbDefault = new StringBuilder("");
                // Defaults are considered in two cases: a NOT NULL column that is not an identity,
                // or a nullable column that has a default constraint. Adding a NOT NULL column to
                // a table with rows needs a value, and an identity supplies its own. For example,
                // a nullable column with no constraint, or a NOT NULL identity, gets no default
                // clause.
                if (!ColumnSource.IsNullable && !ColumnSource.IsIdentity
                    || ColumnSource.IsNullable && ColumnSource.DefaultConstraint != null)
                {
                    SqlDefaultConstraint sdf = ColumnSource.DefaultConstraint;
                    // The explicit-default path is taken when the constraint body is non-blank or
                    // DefaultId is positive. Otherwise the else branch may generate a default
                    // instead.
                    if ((sdf != null && sdf.Body.Trim().Length > 0)
                        || ColumnSource.DefaultId > 0)
                    {
                        // Default is either an inline SqlDefaultConstraint or a bound SqlDefault.
                        // Each kind is checked separately with an "as" cast.
                        SqlDefaultConstraint sdf0 = ColumnSource.Default as SqlDefaultConstraint;
                        if (sdf0 != null)
                        {
                            // Throughout this file IgnoreOptions overrides every Ignore* flag.
                            // When it is set, defaults, user types and collations are written
                            // whatever the individual flags say.
                            if (!ColumnSource.Formater.Options.IgnoreDefaults || ColumnSource.Formater.Options.IgnoreOptions)
                            {
                                if (sdf0.Body.Trim().Length > 0)
                                {
                                    // For example, a constraint named DF_T_c with body (0)
                                    // produces a new line, a tab, then CONSTRAINT [DF_T_c] DEFAULT
                                    // (0).
                                    sbDefault.AppendFormat(CultureInfo.InvariantCulture, "\r\n\tCONSTRAINT [{0}] DEFAULT {1}",
                                        sdf0.Name, sdf0.Body);
                                    // WITH VALUES is added only for nullable columns, and only
                                    // when the project option AddWithValues is set. For a NOT NULL
                                    // column, SQL Server fills existing rows with the default
                                    // anyway.
                                    if (ColumnSource.IsNullable && catTable.CurrentProject.Options.AddWithValues)
                                    {
                                        sbDefault.Append(" WITH VALUES");
                                    }
                                    // Removes the MatchedDefaults entry whose source side is this
                                    // same constraint object, compared by reference. The loop
                                    // breaks right after Remove, so enumeration never continues
                                    // over a collection that was just modified.
                                    foreach (string key in catTable.MatchedDefaults.Keys)
                                    {
                                        MatchedTablesSubobjects mts =
                                            (MatchedTablesSubobjects) catTable.MatchedDefaults[key];
                                        if (mts.InSource && mts.SubObjSource == sdf0)
                                        {
                                            catTable.MatchedDefaults.Remove(key);
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                        SqlDefault sdf1 = ColumnSource.Default as SqlDefault;
                        if (sdf1 != null)
                        {
                            if (!ColumnSource.Formater.Options.IgnoreBoundDefaults || ColumnSource.Formater.Options.IgnoreOptions)
                            {
                                if (sdf1.Body.Body.Trim().Length > 0)
                                {
                                }
                            }
                        }
                    }
                    else
                    {
                        // This branch is reached when no usable explicit default exists. It adds
                        // an unnamed DEFAULT only when the project option
                        // ProcessDatasourcesAsNotEmpty is set and the column reports a generated
                        // value. Otherwise sbDefault stays empty.
                        string defaultvalue;

                        if (catTable.CurrentProject.Options.ProcessDatasourcesAsNotEmpty
                            && ColumnSource.GenerateMostComfortableDefaultValue(out defaultvalue))
                        {
                            sbDefault.AppendFormat(CultureInfo.InvariantCulture, "\r\n\tDEFAULT {0}", defaultvalue);
                        }
                    }
                }
                // The column name is written before its type; the branches below append the type
                // text.
                Script.AppendFormat(CultureInfo.InvariantCulture, "\r\n\tADD {0} ",ColumnSource.QualifiedName);
                // Records whether a user type name was written. The SPARSE, COLUMN_SET and
                // FILESTREAM attributes below are appended only after a base type.
                bool userTypeWritten = false;
                if (!ColumnSource.Formater.Options.IgnoreUserDefinedDataTypes || ColumnSource.Formater.Options.IgnoreOptions)
                {
                    if (ColumnSource.HasUserType)
                    {
                        userTypeWritten = true;
                        Script.Append(ColumnSource.UserTypeName);
                        // Among user types, only sysname gets a COLLATE clause, and only when
                        // IncludeCollation is set. The comparison uses ToLower, so SYSNAME also
                        // matches.
                        if (ColumnSource.UserTypeName.ToLower() == "sysname"
                            && ColumnSource.IncludeCollation)
                        {
                            Script.AppendFormat(CultureInfo.InvariantCulture, " COLLATE {0}", ColumnSource.Collation);
                        }
                    }
                    else
                    {
                        Script.Append(ColumnSource.TypeStatement);
                        if (!ColumnSource.Formater.Options.IgnoreCollations || ColumnSource.Formater.Options.IgnoreOptions)
                        {
                            // Collation is written only when it is non-empty and the compatibility
                            // value is 80 or higher.
                            if (ColumnSource.Collation.Length > 0
                                && (int)ColumnSource.Formater.Options.ScriptCompatibility >= 80)
                            {
                                Script.AppendFormat(CultureInfo.InvariantCulture, " COLLATE {0}", ColumnSource.Collation);
                            }
                        }
                    }
                }
                else
                {
                    // When user types are ignored, the base TypeStatement is always used and
                    // HasUserType is not consulted.
                    Script.Append(ColumnSource.TypeStatement);
                    if (!ColumnSource.Formater.Options.IgnoreCollations || ColumnSource.Formater.Options.IgnoreOptions)
                    {
                        if (ColumnSource.Collation.Length > 0 && (int)ColumnSource.Formater.Options.ScriptCompatibility >= 80)
                        {
                            Script.AppendFormat(CultureInfo.InvariantCulture, " COLLATE {0}", ColumnSource.Collation);
                        }
                    }
                }
                
                // These attributes need compatibility 105 or higher, a base type, and a column
                // object of type Sql2008Column. Several may be appended in sequence.
                if (!userTypeWritten && (int)TableDestination.Formater.Options.ScriptCompatibility >= 105)
                {
                    Sql2008Column sq = ColumnSource as Sql2008Column;
                    if (sq != null)
                    {
                        if (sq.IsSparse) Script.Append(" SPARSE");
                        if (sq.IsColumnSet) Script.Append(" COLUMN_SET FOR ALL_SPARSE_COLUMNS");
                        if (sq.IsFilestream) Script.Append(" FILESTREAM");
                    }
                }

                // The final clause order is type, COLLATE, sparse/filestream attributes, NULL or
                // NOT NULL, default, ROWGUIDCOL, then IDENTITY.
                Script.AppendFormat(CultureInfo.InvariantCulture, " {0}",
                    ColumnSource.IsNullable ? "NULL" : "NOT NULL");
                Script.Append(sbDefault.ToString());
                // At compatibility -110, ROWGUIDCOL and NOT FOR REPLICATION are left out, while
                // IDENTITY itself is still written.
                if (ColumnSource.IsRowGuidCol && (int)ColumnSource.Formater.Options.ScriptCompatibility != -110)
                    Script.Append("\r\n\tROWGUIDCOL");
                if (ColumnSource.IsIdentity)
                {
                    // For example, seed 1 and increment 1 give IDENTITY(1, 1), on a new line
                    // indented with a tab.
                    Script.AppendFormat(CultureInfo.InvariantCulture, "\r\n\tIDENTITY({0}, {1})",
                        ColumnSource.IdentSeed, ColumnSource.IdentIncr);
                    if (ColumnSource.IsIdentityNotForReplication && (int)ColumnSource.Formater.Options.ScriptCompatibility != -110)
                        Script.Append(" NOT FOR REPLICATION");
                }
            }
            // The delimiter ends both the computed and the regular branch.
            Script.Append(ColumnSource.Formater.Delimiter);


            return Script.ToString();
        }

        /// <summary>
        /// Generates script for ROWGUID option drop.
        /// </summary>
        /// <param name="TableDestination">Destination table object.</param>
        /// <param name="ColumnSource">Source column object.</param>
        /// <param name="ColumnDestination">Destination column object.</param>
        public static string SyncScriptDropRowguid(SqlTable TableDestination, SqlColumn ColumnSource, SqlColumn ColumnDestination)
        {
            // Returns an empty string unless the destination column currently has ROWGUIDCOL. The
            // guard checks for the column under the source column's name, and the ALTER also uses
            // the source column's QualifiedName.
            StringBuilder Script = new StringBuilder("");
            if (ColumnDestination.IsRowGuidCol)
            {
                Script.Append(ColumnSource.Formater.ProcessSummary(ScriptActionType.AlterRowguidOption,ColumnSource));
                Script.Append(CheckBeforeAlterStatement(TableDestination, ColumnSource));
                Script.AppendFormat(CultureInfo.InvariantCulture, "ALTER TABLE {0}\r\n\tALTER COLUMN {1} {2} ROWGUIDCOL",
                    TableDestination.QualifiedName, ColumnSource.QualifiedName, "DROP");
                Script.Append(ColumnSource.Formater.Delimiter);
            }
            return Script.ToString();
        }

        /// <summary>
        /// Generates script for ROWGUID option creation.
        /// </summary>
        /// <param name="TableDestination">Destination table object.</param>
        /// <param name="ColumnSource">Source column object.</param>
        public static string SyncScriptCreateRowguid(SqlTable TableDestination, SqlColumn ColumnSource)
        {
            // Returns an empty string unless the source column is marked ROWGUIDCOL. Otherwise it
            // mirrors the drop form, with ADD in place of DROP.
            StringBuilder Script = new StringBuilder("");
            if (ColumnSource.IsRowGuidCol)
            {
                Script.Append(ColumnSource.Formater.ProcessSummary(ScriptActionType.AlterRowguidOption,ColumnSource));
                Script.Append(CheckBeforeAlterStatement(TableDestination, ColumnSource));
                Script.AppendFormat(CultureInfo.InvariantCulture, "ALTER TABLE {0}\r\n\tALTER COLUMN {1} {2} ROWGUIDCOL",
                    TableDestination.QualifiedName, ColumnSource.QualifiedName, "ADD");
                Script.Append(ColumnSource.Formater.Delimiter);
            }
            return Script.ToString();
        }

        /// <summary>
        /// Generates script for column drop.
        /// </summary>
        /// <param name="TableSource">Source table object.</param>
        /// <param name="ColumnDestination">Destination column object.</param>
        public static string SyncScriptDrop(SqlTable TableSource, SqlColumn ColumnDestination)
        {
            // Unlike the other scripts, this one uses the column's own CheckBeforeDropStatement
            // instead of a helper in this class. The table name comes from the TableSource
            // argument, and the whole statement is written on one line before the delimiter.
            StringBuilder Script = new StringBuilder();
            Script.Append(ColumnDestination.Formater.ProcessSummary(ScriptActionType.Drop,ColumnDestination));
            Script.Append(ColumnDestination.CheckBeforeDropStatement);
            Script.AppendFormat(CultureInfo.InvariantCulture, "ALTER TABLE {0} DROP COLUMN {1}{2}",
                TableSource.QualifiedName, ColumnDestination.QualifiedName, ColumnDestination.Formater.Delimiter);

            return Script.ToString();
        }

        /// <summary>
        /// Gets column default value.
        /// </summary>
        /// <param name="Column">Source column.</param>
        public static string GetDefaultValue(SqlColumn Column)
        {
            // Returns null for a null column. Otherwise it returns the default body the options
            // allow, or a generated value. Unlike SyncScriptAdd, it null-checks Body, Formater and
            // Options, and it does not consult ProcessDatasourcesAsNotEmpty.
            string retValue = null;
            if (Column == null) return null;

            SqlDefaultConstraint sdfc = Column.DefaultConstraint;
            // Because && binds tighter than ||, a positive DefaultId is enough on its own to enter
            // this block, even when there is no constraint.
            if (sdfc != null && sdfc.Body != null && sdfc.Body.Trim().Length > 0 || Column.DefaultId > 0)
            {
                if (Column.Default != null && Column.Formater != null && Column.Formater.Options != null)
                {
                    SqlDefaultConstraint sdf0 = Column.Default as SqlDefaultConstraint;
                    if (sdf0 != null)
                    {
                        if (!Column.Formater.Options.IgnoreDefaults || Column.Formater.Options.IgnoreOptions)
                        {
                            if (sdf0.Body != null && sdf0.Body.Trim().Length > 0)
                            {
                                retValue = sdf0.Body;
                            }
                        }
                    }
                    // Default is a single object, so at most one of the two casts succeeds. For a
                    // bound default, the text is the Body string inside its Body object.
                    SqlDefault sdf1 = Column.Default as SqlDefault;
                    if (sdf1 != null)
                    {
                        if (!Column.Formater.Options.IgnoreBoundDefaults || Column.Formater.Options.IgnoreOptions)
                        {
                            if (sdf1.Body != null && sdf1.Body.Body != null && sdf1.Body.Body.Trim().Length > 0)
                            {
                                retValue = sdf1.Body.Body;
                            }
                        }
                    }
                }
            }
            // The fallback also covers the case where an explicit default exists but the options
            // suppress it. The out argument overwrites retValue whatever the call returns.
            if (retValue == null)
            {
                Column.GenerateMostComfortableDefaultValue(out retValue);
            }

            return retValue;
        }

        /// <summary>
        /// Generates script for column alteration.
        /// </summary>
        /// <param name="TableDestination">Destination table object.</param>
        /// <param name="ColumnSource">Source column object.</param>
        /// <param name="ColumnDestination">Destination column object.</param>
        public static string SyncScriptAlterColumn(CatalogTable ct, SqlTable TableDestination, SqlColumn ColumnSource, SqlColumn ColumnDestination)
        {
            // This overload always asks for NULL values to be filled before a NOT NULL change.
            return SyncScriptAlterColumn(ct, TableDestination, ColumnSource, ColumnDestination, true);
        }

        /// <summary>
        /// Generates script for column alteration.
        /// </summary>
        /// <param name="TableDestination">Destination table object.</param>
        /// <param name="ColumnSource">Source column object.</param>
        /// <param name="ColumnDestination">Destination column object.</param>
        /// <param name="updateNotNulls">Update NOT NULLs in values to existing values</param>
        public static string SyncScriptAlterColumn(CatalogTable ct, SqlTable TableDestination, SqlColumn ColumnSource, SqlColumn ColumnDestination, bool updateNotNulls)
        {
            // The script is built in this order: summary, an optional UPDATE for NULLs, the guard,
            // then ALTER COLUMN with type and nullability. Defaults, identity and ROWGUIDCOL are
            // not written here.
            StringBuilder Script = new StringBuilder("");
            Script.Append(ColumnSource.Formater.ProcessSummary(ScriptActionType.Alter,ColumnSource));
            // The UPDATE is needed only when a nullable destination column becomes NOT NULL,
            // because existing NULLs would make the ALTER COLUMN fail. It is skipped when
            // updateNotNulls is false or when either column is null.
            if (updateNotNulls &&
                    ColumnDestination != null &&
                    ColumnSource != null &&
                    !ColumnSource.IsNullable && ColumnDestination.IsNullable)
            {
                // The UPDATE is suppressed when the column appears in any source-side foreign key,
                // with names compared through the project's case option. For example, an FK on
                // CustomerId suppresses it for a column named customerid when names compare
                // case-insensitively. When IgnoreForeignKeys is set, this scan is skipped and the
                // UPDATE is always written.
                bool inFkAcross = false;
                if (!ColumnSource.Formater.Options.IgnoreForeignKeys)
                {
                    foreach (MatchedTablesSubobjects mo in ct.MatchedForeignKeys.Values)
                    {
                        if (mo.InSource)
                        {
                            SqlForeignKey sfk = mo.SubObjSource as SqlForeignKey;
                            if (sfk != null)
                            {
                                foreach (IColumn c in sfk.FKColumns)
                                {
                                    if (ct.CurrentProject.CaseOptedEqualNames(c.Name, ColumnSource.Name))
                                    {
                                        inFkAcross = true;
                                        break;
                                    }
                                }
                                if (inFkAcross)
                                    break;
                            }
                        }
                    }
                }
                if (!inFkAcross)
                {
                    // Column {1} appears twice in the statement. For example, this gives UPDATE
                    // [dbo].[T] SET [c]=(0) WHERE [c] IS NULL, followed by its own delimiter.
                    Script.AppendFormat(CultureInfo.InvariantCulture, "UPDATE {0} SET {1}={2} WHERE {1} IS NULL",
                        TableDestination.QualifiedName, ColumnSource.QualifiedName,
                        GetDefaultValue(ColumnSource));
                    Script.Append(ColumnSource.Formater.Delimiter);
                }
            }

            // The guard is placed after the UPDATE, so it covers only the ALTER COLUMN statement.
            Script.Append(CheckBeforeAlterStatement(TableDestination, ColumnSource));

            Script.AppendFormat(CultureInfo.InvariantCulture, "ALTER TABLE {0}\r\n\t ALTER COLUMN {1} ",
                TableDestination.QualifiedName, ColumnSource.QualifiedName);

            // The type rules match SyncScriptAdd, with one difference: the collation here is not
            // gated on compatibility 80 or higher.
            if (!ColumnSource.Formater.Options.IgnoreUserDefinedDataTypes || ColumnSource.Formater.Options.IgnoreOptions)
            {
                if (ColumnSource.HasUserType)
                {
                    Script.Append(ColumnSource.UserTypeName);
                    if (ColumnSource.UserTypeName.ToLower() == "sysname"
                        && ColumnSource.IncludeCollation)
                    {
                        Script.AppendFormat(CultureInfo.InvariantCulture, " COLLATE {0}", ColumnSource.Collation);
                    }
                }
                else
                {
                    Script.Append(ColumnSource.TypeStatement);
                    if (!ColumnSource.Formater.Options.IgnoreCollations || ColumnSource.Formater.Options.IgnoreOptions)
                    {
                        if (ColumnSource.Collation.Length > 0)
                        {
                            Script.AppendFormat(CultureInfo.InvariantCulture, " COLLATE {0}", ColumnSource.Collation);
                        }
                    }
                }
            }
            else
            {
                Script.Append(ColumnSource.TypeStatement);
                if (!ColumnSource.Formater.Options.IgnoreCollations || ColumnSource.Formater.Options.IgnoreOptions)
                {
                    if (ColumnSource.Collation.Length > 0)
                    {
                        Script.AppendFormat(CultureInfo.InvariantCulture, " COLLATE {0}", ColumnSource.Collation);
                    }
                }
            }
            // Unlike SyncScriptAdd, SPARSE is appended even after a user type name. COLUMN_SET and
            // FILESTREAM are never written here.
            if ((int)TableDestination.Formater.Options.ScriptCompatibility >= 105)
            {
                Sql2008Column sq = ColumnSource as Sql2008Column;
                if (sq != null && sq.IsSparse) Script.Append(" SPARSE");
            }

            if (ColumnSource.IsNullable)
            {
                Script.Append(" NULL");
            }
            else
            {
                Script.Append(" NOT NULL");
            }

            Script.Append(ColumnSource.Formater.Delimiter);


            return Script.ToString();
        }

        /// <summary>
        /// Generates script for column renaming.
        /// </summary>
        /// <param name="TableDestination">Destination table object.</param>
        /// <param name="ColumnSource">Source column object.</param>
        /// <param name="ColumnDestination">Destination column object.</param>
        public static string SyncScriptRenameColumn(SqlTable TableDestination, SqlColumn ColumnSource, SqlColumn ColumnDestination)
        {
            // sp_rename receives the old name as table plus destination column, and the new name
            // as the source column's bare Name. The result is one guarded EXEC followed by the
            // delimiter.
            StringBuilder Script = new StringBuilder("");
            Script.Append(ColumnSource.Formater.ProcessSummary(ScriptActionType.RenameColumn,ColumnSource));
            Script.Append(CheckBeforeRenameStatement(TableDestination, ColumnSource, ColumnDestination));
            Script.AppendFormat(CultureInfo.InvariantCulture, "EXEC sp_rename N{0}, N{1}, 'COLUMN'{2}",
                ColumnSource.Formater.SqlQuoted(TableDestination.QualifiedName + "." + ColumnDestination.QualifiedName),
                ColumnSource.Formater.SqlQuoted(ColumnSource.Name), ColumnSource.Formater.Delimiter);

            return Script.ToString();
        }

        /// <summary>
        /// Generates script for column renaming.
        /// This script 'workaround' the sp_rename limitation when source and destination names
        /// differ only in case.
        /// </summary>
        /// <param name="TableDestination">Destination table object.</param>
        /// <param name="ColumnSource">Source column object.</param>
        /// <param name="ColumnDestination">Destination column object.</param>
        public static string SyncScriptRenameColumnTwice(SqlTable TableDestination, SqlColumn ColumnSource, SqlColumn ColumnDestination)
        {
            // Renames through a temporary name, tmp_ followed by the source name. For example,
            // destination Id and source ID give Id to tmp_ID, then tmp_ID to ID. The second old
            // name is built with SquareQuoted, because the temporary column has no object of its
            // own.
            StringBuilder Script = new StringBuilder("");
            IScriptFormatProvider scriptFormatProvider = TableDestination.Formater;
            Script.Append(scriptFormatProvider.ProcessSummary(ScriptActionType.TwiceRenameColumn, ColumnSource));
            string CheckBeforeRename = CheckBeforeRenameStatement(TableDestination, ColumnSource, ColumnDestination);
            // When a guard exists, both EXECs are wrapped in BEGIN/END so the single IF covers
            // them. Inside the block, each EXEC is indented with Tab and ended with Cr, and the
            // delimiter comes only after END. Without a guard, each EXEC gets its own delimiter.
            if (CheckBeforeRename.Length > 0)
            {
                Script.AppendFormat(CultureInfo.InvariantCulture, "{0}BEGIN\r\n",
                    CheckBeforeRename);
                Script.AppendFormat(CultureInfo.InvariantCulture, "{3}EXEC sp_rename N{0}, N{1}, 'COLUMN'{2}",
                    scriptFormatProvider.SqlQuoted(TableDestination.QualifiedName + "." + ColumnDestination.QualifiedName),
                    scriptFormatProvider.SqlQuoted("tmp_" + ColumnSource.Name), scriptFormatProvider.Cr, scriptFormatProvider.Tab);
                Script.AppendFormat(CultureInfo.InvariantCulture, "{3}EXEC sp_rename N{0}, N{1}, 'COLUMN'{2}",
                    scriptFormatProvider.SqlQuoted(TableDestination.QualifiedName + "." + scriptFormatProvider.SquareQuoted("tmp_" + ColumnSource.Name)),
                    scriptFormatProvider.SqlQuoted(ColumnSource.Name), scriptFormatProvider.Cr, scriptFormatProvider.Tab);
                Script.AppendFormat(CultureInfo.InvariantCulture, "END{0}", TableDestination.Formater.Delimiter);
            }
            else
            {
                Script.AppendFormat(CultureInfo.InvariantCulture, "EXEC sp_rename N{0}, N{1}, 'COLUMN'{2}",
                    scriptFormatProvider.SqlQuoted(TableDestination.QualifiedName + "." + ColumnDestination.QualifiedName),
                    scriptFormatProvider.SqlQuoted("tmp_" + ColumnSource.Name), scriptFormatProvider.Delimiter);
                Script.AppendFormat(CultureInfo.InvariantCulture, "EXEC sp_rename N{0}, N{1}, 'COLUMN'{2}",
                    scriptFormatProvider.SqlQuoted(TableDestination.QualifiedName + "." + scriptFormatProvider.SquareQuoted("tmp_" + ColumnSource.Name)),
                    scriptFormatProvider.SqlQuoted(ColumnSource.Name), scriptFormatProvider.Delimiter);
            }

            return Script.ToString();
        }



        #endregion
    }
}
