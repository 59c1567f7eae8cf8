/*
 * Builds pieces of T-SQL change scripts and converts between SQL object classes and their text
 * forms. The constants hold batch separators and an error-handling scheme: a #error_status temp
 * table is created, a transaction is opened, each batch is followed by a check that rolls back,
 * flags the table and turns NOEXEC on, and a footer commits and turns NOEXEC off again. The script
 * header methods write an optional comment block and then the session SET options those checks
 * depend on. The value formatters turn CLR and SqlTypes values into grid text or T-SQL literals,
 * and share the hex and date helpers at the end. The object class mappings come in pairs (internal
 * names and display names, each to and from SqlObjClass), and collection keys are built from a
 * class, an owner and a name.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using System.Globalization;
using SelsaRen.Diff.Shared.Engine;
using SelsaRen.Common.Scripting;
using SelsaRen.Diff.Shared.Common;
using SelsaRen.Diff.Shared.Properties;

namespace SelsaRen.Diff.Shared.Engine.Helper
{
    /// <summary>
    /// SQL helper methods plus build-in error handling extensions
    /// </summary>
    public static class SqlHelper
    {
        /// <summary>
        /// Line break used throughout the generated scripts; every constant here uses CRLF, so
        /// ends-with checks such as those in AppendDelimiterIfNotEmpty can match exactly.
        /// </summary>
        internal const string CR = "\r\n";
        internal const string CR2 = "\r\n\r\n";
        internal const string Go = "GO\r\n";
        /// <summary>
        /// Full batch separator: a line break that ends the current statement, GO on its own line,
        /// then a blank line. AppendDelimiterIfNotEmpty uses it when the script does not already
        /// end in a line break.
        /// </summary>
        internal const string Delimiter = "\r\nGO\r\n\r\n";

        internal const string ERRHNDL_HEADER =
            "\r\nBEGIN TRAN\r\nGO\r\n\r\n";

        /// <summary>
        /// Commits unconditionally and then turns NOEXEC off. If an error block has already rolled
        /// back, the COMMIT is only compiled while NOEXEC is still on, and the SET NOEXEC OFF after
        /// it restores normal execution for the batches that follow.
        /// </summary>
        internal const string ERRHNDL_FOOTER =
            "COMMIT\r\nGO\r\n\r\nSET NOEXEC OFF\r\nGO\r\n\r\n";

        /// <summary>
        /// Drops any #error_status table left from an earlier run in the same session before
        /// creating it again, so a stale error row cannot flag a new run. A temp table persists
        /// across GO batches in one session, which lets later batches insert into it and test it.
        /// </summary>
        internal const string ErrorHandlingBegin =
            "\r\nIF EXISTS(SELECT * FROM " +
            "tempdb..sysobjects WHERE id=OBJECT_ID('tempdb..#error_status'))" +
            "\r\nBEGIN\r\n\tDROP TABLE #error_status\r\nEND\r\nGO\r\n" +
            "CREATE TABLE #error_status (has_error int)\r\nGO\r\n";

        /// <summary>
        /// Records that an error happened. It needs the table created by ErrorHandlingBegin earlier
        /// in the same session.
        /// </summary>
        internal const string ErrorHandlingRaise =
            "INSERT INTO #error_status (has_error) VALUES (1)\r\n";

        /// <summary>
        /// Only the condition is given: the caller appends the statement that should run when any
        /// error row has been recorded.
        /// </summary>
        internal const string ErrorHandlingCheck =
            "IF EXISTS(SELECT * FROM #error_status)\r\n";

        /// <summary>
        /// Ends the scheme by removing the temp table after the caller has tested it with
        /// ErrorHandlingCheck.
        /// </summary>
        internal const string ErrorHandlingEnd =
            "DROP TABLE #error_status\r\n";

        internal const string ErrorHandlingRaiseSingleLine =
            "INSERT INTO #error_status (has_error) VALUES (1)";

        internal const string ERRHNDL_BLOCK_WITH_RAISE =
            "IF @@ERROR<>0 OR @@TRANCOUNT=0 BEGIN\r\n\tIF @@TRANCOUNT>0\r\n\t\tROLLBACK\r\n" +
            "\tINSERT INTO #error_status (has_error) VALUES (1)\r\n\tSET NOEXEC ON\r\nEND\r\nGO\r\n\r\n";

        /// <summary>
        /// Same check and rollback as the block above, without the #error_status insert, so it can
        /// be used where that temp table was never created.
        /// </summary>
        internal const string ERRHNDL_BLOCK_WITHOUT_COMMENT =
            "IF @@ERROR<>0 OR @@TRANCOUNT=0 BEGIN\r\n\tIF @@TRANCOUNT>0\r\n\t\tROLLBACK\r\n" +
            "\t\r\n\tSET NOEXEC ON\r\nEND\r\nGO\r\n\r\n";

        /// <summary>
        /// One-line form of the raise block with the same logic, for scripts that keep each check
        /// on a single line.
        /// </summary>
        internal const string ERRHNDL_BLOCK_WITH_RAISE_SINGLE_LINE =
            "IF @@ERROR<>0 OR @@TRANCOUNT=0 BEGIN IF @@TRANCOUNT>0 ROLLBACK " +
            "INSERT INTO #error_status (has_error) VALUES (1) SET NOEXEC ON END\r\nGO\r\n";

        /// <summary>
        /// One-line form of the block without the #error_status insert.
        /// </summary>
        internal const string ERRHNDL_BLOCK_WITHOUT_COMMENT_SINGLE_LINE =
            "IF @@ERROR<>0 OR @@TRANCOUNT=0 BEGIN IF @@TRANCOUNT>0 ROLLBACK SET NOEXEC ON END\r\nGO\r\n";

        /// <summary>
        /// Returns the same text as ERRHNDL_HEADER.
        /// </summary>
        internal static string ErrorHeader
        {
            get
            {
                return ERRHNDL_HEADER;
            }
        }

        internal static string ErrorFooter
        {
            get
            {
                return "\r\nIF @@TRANCOUNT>0\r\n\tCOMMIT\r\n\r\nSET NOEXEC OFF\r\nGO\r\n\r\n";
            }
        }

        /// <summary>
        /// Format object value for displaying in find,compare grid, etc.
        /// </summary>
        /// <param name="val">Object value</param>
        /// <returns></returns>
        public static string FormatValueForDisplay(Object val)
        {
            // Null and DBNull are tested first so that the type tests below never see them. Unlike
            // GetFormatedValue, no result is quoted: a DateTime comes out as yyyyMMdd
            // HH:mm:ss.fff, for example 13:05:09.007 for the time part, and a byte array as 0x
            // followed by uppercase hex. Floating-point and decimal values use the invariant
            // culture, so 1.5 never shows as 1,5; types not listed fall back to Convert.ToString
            // with the current culture.
            if (null == val || val is DBNull)
                return "NULL";
            else if (val is string)
                return (string)val;
            else if (val is bool)
                return ((bool)val) ? "1" : "0";
            else if (val is DateTime)
                return ISOFormatedDateTime((DateTime)val, true, true);
            else if (val is Guid)
                return val.ToString();
            else if (val is byte[])
                return "0x" + Bytes2HEX((byte[])val);
            else if (val is double)
                return ((double)val).ToString(CultureInfo.InvariantCulture);
            else if (val is float)
                return ((float)val).ToString(CultureInfo.InvariantCulture);
            else if (val is Int16)
                return ((Int16)val).ToString();
            else if (val is Int32)
                return ((Int32)val).ToString();
            else if (val is Int64)
                return ((Int64)val).ToString();
            else if (val is decimal)
                return ((decimal)val).ToString(CultureInfo.InvariantCulture);
            else
                return Convert.ToString(val);
        }

        /// <summary>
        /// Format object value for T-SQL script generation
        /// </summary>
        /// <param name="val">Object value</param>
        /// <returns></returns>
        public static string GetFormatedValue(object val)
        {
            // Strings, dates and guids are put inside quotes. Other values are written in a
            // culture-independent form.
            if (IsNull(val) || (val is System.Data.SqlTypes.INullable && ((System.Data.SqlTypes.INullable)val).IsNull))
                return "NULL";

            // SqlString is quoted like string. Its null case has already been handled by the
            // INullable test, so ToString here returns the text itself, and an apostrophe is
            // doubled: it's becomes 'it''s'.
            if (val is string || val is System.Data.SqlTypes.SqlString)
                return SqlQuoted(val.ToString());

            // Booleans become the bit literals 1 and 0, not true and false.
            if (val is bool)
                return ((bool)val) ? "1" : "0";
            // Millisecond precision in the unseparated yyyyMMdd form, written with the invariant
            // culture so that the digits and separators do not depend on the machine's regional
            // settings.
            if (val is DateTime)
                return SqlQuoted(((DateTime)val).ToString("yyyyMMdd HH:mm:ss.fff", CultureInfo.InvariantCulture));
            if (val is Guid)
                return SqlQuoted(val.ToString());
            // Binary values become an unquoted hexadecimal literal; an empty array gives just 0x.
            if (val is byte[])
                return "0x" + Bytes2HEX((byte[])val);

            // Numbers and any remaining types, including non-null SqlTypes other than SqlString,
            // are converted with the invariant culture, so a decimal 1.5 is written as 1.5, never
            // 1,5.
            return Convert.ToString(val, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// True for a CLR null and for DBNull.Value; SqlTypes nulls are not detected here, which is
        /// why GetFormatedValue also tests INullable.
        /// </summary>
        internal static bool IsNull(object value)
        {
            return value == null || Convert.IsDBNull(value);
        }

        /// <summary>
        /// Brackets an identifier and doubles any closing bracket inside it: a]b becomes [a]]b].
        /// val must not be null.
        /// </summary>
        internal static string SquareQuoted(string val)
        {
            return @"[" + val.Replace("]", "]]") + @"]";
        }

        /// <summary>
        /// Makes a T-SQL string literal by doubling single quotes: it's becomes 'it''s'. val must
        /// not be null.
        /// </summary>
        internal static string SqlQuoted(string val)
        {
            return "'" + val.Replace("'", "''") + "'";
        }

        /// <summary>
        /// Produces [owner].[name], or only [name] when owner is null or empty; for example, dbo
        /// and Orders give [dbo].[Orders].
        /// </summary>
        internal static string BuildQualifiedName(string owner, string name)
        {
            string qname = "";

            if (!string.IsNullOrEmpty(owner))
                qname += SquareQuoted(owner) + ".";

            qname += SquareQuoted(name);

            return qname;
        }

        internal static string BuildQualifiedName(string name)
        {
            return BuildQualifiedName("", name);
        }

        /// <summary>
        /// sql must not be null. An empty script is left empty, so no leading GO is produced.
        /// </summary>
        internal static void AppendDelimiterIfNotEmpty(ref string sql)
        {
            if (sql.Length == 0)
                return;

            // A script that already ends in a line break followed by GO and a blank line is left
            // alone, so repeated calls never stack GO lines. The required \r or \n before GO keeps
            // text that merely ends in ...GO from counting.
            if (sql.EndsWith("\rGO\r\n\r\n", StringComparison.Ordinal) || sql.EndsWith("\nGO\r\n\r\n", StringComparison.Ordinal))
                return;

            // A script that already ends in a line break only needs GO and a blank line, so SELECT
            // 1 with a trailing CRLF gets GO plus CRLF CRLF appended. Otherwise the full Delimiter
            // adds the break first, so SELECT 1 becomes SELECT 1, CRLF, GO, CRLF, CRLF.
            if (sql.EndsWith("\n", StringComparison.Ordinal) || sql.EndsWith("\r", StringComparison.Ordinal))
                sql = sql + Go + CR;
            else
                sql = sql + Delimiter;
        }

        /// <summary>
        /// Brackets are removed before matching, so [nvarchar] counts. The match is case-sensitive,
        /// so NVARCHAR returns false.
        /// </summary>
        internal static bool TypeHasLength(string TypeName)
        {
            switch (TypeName.Replace("[", "").Replace("]", ""))
            {
                case "decimal":
                case "numeric":
                case "varchar":
                case "char":
                case "nvarchar":
                case "nchar":
                case "binary":
                case "varbinary":
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Same bracket stripping and case-sensitive match as TypeHasLength. The date and time
        /// types listed here are not length types, so BuildTypeStatement never adds a scale to
        /// them.
        /// </summary>
        internal static bool TypeHasScale(string TypeName)
        {
            switch (TypeName.Replace("[", "").Replace("]", ""))
            {
                case "decimal":
                case "numeric":
                case "date":
                case "time":
                case "datetime2":
                case "smalldatetime":
                case "datetimeoffset":
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Get sql object class by string name
        /// </summary>
        /// <param name="className">SQL object class</param>
        /// <returns></returns>
        public static SqlObjClass SqlObjClassByName(string className)
        {
            // Maps the internal class names, which are spelled the same as the enum members, to
            // SqlObjClass. SqlObjClassName and enum ToString produce these names, so their output
            // reads back through this switch.
            switch (className)
            {       
                case "Function":
                    return SqlObjClass.Function;
                case "View":
                    return SqlObjClass.View;
                case "Table":
                    return SqlObjClass.Table;
                case "DataType":
                    return SqlObjClass.DataType;
                case "Procedure":
                    return SqlObjClass.Procedure;
                case "Role":
                    return SqlObjClass.Role;
                case "Default":
                    return SqlObjClass.Default;
                case "Rule":
                    return SqlObjClass.Rule;
                case "Trigger":
                    return SqlObjClass.Trigger;
                case "AppRole":
                    return SqlObjClass.AppRole;
                case "User":
                    return SqlObjClass.User;
                case "Schema":
                    return SqlObjClass.Schema;
                case "XmlSchemaCollection":
                    return SqlObjClass.XmlSchemaCollection;
                case "FulltextCatalog":
                    return SqlObjClass.FulltextCatalog;
                case "Synonym":
                    return SqlObjClass.Synonym;
                case "Credential":
                    return SqlObjClass.Credential;
                case "DDLTrigger":
                    return SqlObjClass.DDLTrigger;
                case "PartitionFunction":
                    return SqlObjClass.PartitionFunction;
                case "PartitionScheme":
                    return SqlObjClass.PartitionScheme;
                case "Service":
                    return SqlObjClass.Service;
                case "Route":
                    return SqlObjClass.Route;
                case "Queue":
                    return SqlObjClass.Queue;
                case "MessageType":
                    return SqlObjClass.MessageType;
                case "Contract":
                    return SqlObjClass.Contract;
                case "Assembly":
                    return SqlObjClass.Assembly;
                case "Certificate":
                    return SqlObjClass.Certificate;
                case "EventNotification":
                    return SqlObjClass.EventNotification;
                case "RemoteServiceBinding":
                    return SqlObjClass.RemoteServiceBinding;
                case "FulltextStoplist":
                    return SqlObjClass.FulltextStoplist;
                case "Sequence":
                    return SqlObjClass.Sequence;
                case "SearchPropertyList":
                    return SqlObjClass.SearchPropertyList;
                case "DatabaseExtendedProperties":
                    return SqlObjClass.DatabaseExtendedProperties;
                case "ExternalDataSource":
                    return SqlObjClass.ExternalDataSource;
                case "ExternalFileFormat":
                    return SqlObjClass.ExternalFileFormat;
                case "SecurityPolicy":
                    return SqlObjClass.SecurityPolicy;
                case "DatabaseScopedCredential":
                    return SqlObjClass.DatabaseScopedCredential;
                case "ExternalResourcePool":
                    return SqlObjClass.ExternalResourcePool;
                // Any unknown, differently cased or null name gives Bad instead of throwing.
                default:
                    return SqlObjClass.Bad;
            }
        }

        /// <summary>
        /// Get sql object class name from SqlObjClass enum value
        /// </summary>
        /// <param name="objClass">SQL object class</param>
        /// <returns></returns>
        public static string SqlObjClassName(SqlObjClass objClass)
        {
            // Explicit cases are given for some classes; every other value, including Bad, falls
            // through to the enum member name, which for these classes equals the spelling
            // SqlObjClassByName expects.
            switch (objClass)
            {
                case SqlObjClass.Table:
                    return "Table";
                case SqlObjClass.Procedure:
                    return "Procedure";
                case SqlObjClass.View:
                    return "View";
                case SqlObjClass.Function:
                    return "Function";
                case SqlObjClass.DataType:
                    return "DataType";
                case SqlObjClass.Trigger:
                    return "Trigger";
                case SqlObjClass.User:
                    return "User";
                case SqlObjClass.Role:
                    return "Role";
                case SqlObjClass.Rule:
                    return "Rule";
                case SqlObjClass.Default:
                    return "Default";
                case SqlObjClass.AppRole:
                    return "AppRole";
                case SqlObjClass.FulltextStoplist:
                    return "FulltextStoplist";
                case SqlObjClass.DatabaseExtendedProperties:
                    return "DatabaseExtendedProperties";
                case SqlObjClass.ExternalDataSource:
                    return "ExternalDataSource";
                case SqlObjClass.ExternalFileFormat:
                    return "ExternalFileFormat";
                case SqlObjClass.DatabaseScopedCredential:
                    return "DatabaseScopedCredential";
                case SqlObjClass.SecurityPolicy:
                    return "SecurityPolicy";
                case SqlObjClass.ExternalResourcePool:
                    return "ExternalResourcePool";
            }

            return objClass.ToString();
        }

        /// <summary>
        /// Get sql object class full name from SqlObjClass enum value
        /// </summary>
        /// <param name="objClass">SQL object class</param>
        /// <returns></returns>
        public static string SqlObjClassFullName(SqlObjClass objClass)
        {
            // Display names with spaces and lowercase words, such as Data type or DDL trigger;
            // SqlObjClassFromString maps such names back, and SqlObjClassFullNameMultiple builds
            // plurals from them.
            switch (objClass)
            {
                case SqlObjClass.Table:
                    return "Table";
                case SqlObjClass.Procedure:
                    return "Procedure";
                case SqlObjClass.View:
                    return "View";
                case SqlObjClass.Function:
                    return "Function";
                case SqlObjClass.DataType:
                    return "Data type";
                case SqlObjClass.Trigger:
                    return "Trigger";
                case SqlObjClass.User:
                    return "User";
                case SqlObjClass.Role:
                    return "Role";
                case SqlObjClass.Rule:
                    return "Rule";
                case SqlObjClass.Default:
                    return "Default";
                case SqlObjClass.Schema:
                    return "Schema";
                case SqlObjClass.AppRole:
                    return "Application role";
                case SqlObjClass.XmlSchemaCollection:
                    return "XML schema collection";
                case SqlObjClass.Assembly:
                    return "Assembly";
                case SqlObjClass.Certificate:
                    return "Certificate";
                case SqlObjClass.Credential:
                    return "Credential";
                case SqlObjClass.DDLTrigger:
                    return "DDL trigger";
                case SqlObjClass.EventNotification:
                    return "Event notification";
                case SqlObjClass.FulltextCatalog:
                    return "Fulltext catalog";
                case SqlObjClass.FulltextStoplist:
                    return "Fulltext stoplist";
                case SqlObjClass.Synonym:
                    return "Synonym";
                case SqlObjClass.Contract:
                    return "Contract";
                case SqlObjClass.MessageType:
                    return "Message type";
                case SqlObjClass.Queue:
                    return "Queue";
                case SqlObjClass.PartitionFunction:
                    return "Partition function";
                case SqlObjClass.PartitionScheme:
                    return "Partition scheme";
                case SqlObjClass.RemoteServiceBinding:
                    return "Remote service binding";
                case SqlObjClass.Route:
                    return "Route";
                case SqlObjClass.Service:
                    return "Service";
                case SqlObjClass.Sequence:
                    return "Sequence";
                case SqlObjClass.SearchPropertyList:
                    return "Search property list";
                case SqlObjClass.DatabaseExtendedProperties:
                    return "Database extended properties";
                case SqlObjClass.ExternalDataSource:
                    return "External data source";
                case SqlObjClass.ExternalFileFormat:
                    return "External file format";
                case SqlObjClass.DatabaseScopedCredential:
                    return "Database scoped credential";
                case SqlObjClass.SecurityPolicy:
                    return "Security policy";
                case SqlObjClass.ExternalResourcePool:
                    return "External resource pool";
            }

            // Values with no case, such as Bad, fall back to the enum member name.
            return objClass.ToString();
        }

        /// <summary>
        /// Get SqlObjClass enum value from string
        /// </summary>
        /// <param name="objClass">Object class name as string</param>
        /// <returns></returns>
        public static SqlObjClass SqlObjClassFromString(string objClass)
        {
            // Reads back display names in the form SqlObjClassFullName produces, such as Data
            // type, not the internal names SqlObjClassByName takes; DataType therefore gives Bad
            // here.
            switch (objClass)
            {
                case "Data type":
                    return SqlObjClass.DataType;
                case "Default":
                    return SqlObjClass.Default;
                case "Fulltext catalog":
                    return SqlObjClass.FulltextCatalog;
                case "Function":
                    return SqlObjClass.Function;
                case "Procedure":
                    return SqlObjClass.Procedure;
                case "Role":
                    return SqlObjClass.Role;
                case "Rule":
                    return SqlObjClass.Rule;
                case "Table":
                    return SqlObjClass.Table;
                case "Trigger":
                    return SqlObjClass.Trigger;
                case "User":
                    return SqlObjClass.User;
                case "View":
                    return SqlObjClass.View;
                case "Assembly":
                    return SqlObjClass.Assembly;
                case "Application role":
                    return SqlObjClass.AppRole;
                case "Contract":
                    return SqlObjClass.Contract;
                case "Credential":
                    return SqlObjClass.Credential;
                case "DDL trigger":
                    return SqlObjClass.DDLTrigger;
                case "Event notification":
                    return SqlObjClass.EventNotification;
                case "Fulltext stoplist":
                    return SqlObjClass.FulltextStoplist;
                case "Message type":
                    return SqlObjClass.MessageType;
                case "Partition function":
                    return SqlObjClass.PartitionFunction;
                case "Partition scheme":
                    return SqlObjClass.PartitionScheme;
                case "Queue":
                    return SqlObjClass.Queue;
                case "Remote service binding":
                    return SqlObjClass.RemoteServiceBinding;
                case "Route":
                    return SqlObjClass.Route;
                case "Schema":
                    return SqlObjClass.Schema;
                case "Search property list":
                    return SqlObjClass.SearchPropertyList;
                case "Sequence":
                    return SqlObjClass.Sequence;
                case "Service":
                    return SqlObjClass.Service;
                case "Synonym":
                    return SqlObjClass.Synonym;
                case "XML schema collection":
                    return SqlObjClass.XmlSchemaCollection;
                case "Database extended properties":
                    return SqlObjClass.DatabaseExtendedProperties;
                case "External data source":
                    return SqlObjClass.ExternalDataSource;
                case "External file format":
                    return SqlObjClass.ExternalFileFormat;
                case "Database scoped credential":
                    return SqlObjClass.DatabaseScopedCredential;
                case "Security policy":
                    return SqlObjClass.SecurityPolicy;
                case "External resource pool":
                    return SqlObjClass.ExternalResourcePool;
                // Any spelling or casing without a case above, and null, gives Bad.
                default:
                    return SqlObjClass.Bad;
            }
        }

        /// <summary>
        /// Get object name with lowercase.
        /// </summary>
        /// <param name="objClass">Object type</param>
        /// <returns>Object type name in lowercase.</returns>
        public static string GetObjectNameLowercase(string objClass)
        {
            // Names with a fixed uppercase acronym are kept or rewritten so that XML and DDL
            // survive. The comparisons are ordinal and case-sensitive, so Xml Index becomes XML
            // index, while xml index reaches ToLower unchanged.
            if (objClass.Equals("DDL trigger") || objClass.Equals("XML schema collection"))
                return objClass;
            if (objClass.Equals("Xml Index"))
                return "XML index";
            if (objClass.Equals("Xml Schema Collection"))
                return "XML schema collection";

            // Everything else is lowercased with the current culture: Partition function becomes
            // partition function. objClass must not be null.
            return objClass.ToLower();
        }

        /// <summary>
        /// Get sql object class full name from multiple SqlObjClass enum value
        /// Uses to get object type group name
        /// </summary>
        /// <param name="objClass">SQL object class</param>
        /// <returns></returns>
        public static string SqlObjClassFullNameMultiple(SqlObjClass objClass)
        {
            // Assembly gets its irregular plural, and DatabaseExtendedProperties is already
            // plural; every other class appends s to its display name, so Data type becomes Data
            // types.
            if (objClass == SqlObjClass.Assembly) return "Assemblies";
            
            else if(objClass == SqlObjClass.DatabaseExtendedProperties)
                return SqlObjClassFullName(objClass);

            else return SqlObjClassFullName(objClass) + "s";
        }

        /// <summary>
        /// Opens a block comment only when headers are enabled; TSQLScriptHeaderBottom closes it
        /// under the same condition, so the two must be read from the same options.
        /// </summary>
        internal static string TSQLScriptHeaderTop(CoreProject currentProject)
        {
            if (currentProject.Options.ScriptHeader.UseHeader)
                return "/* ------------------------------------------------------------\r\n\r\n";
            else
                return string.Empty;
        }

        /// <summary>
        /// With the header enabled, this writes the description line and the optional lines, and
        /// closes the comment that TSQLScriptHeaderTop opened. The SET block after it is written in
        /// every case.
        /// </summary>
        internal static string TSQLScriptHeaderBottom(CoreProject currentProject)
        {
            StringBuilder header = new StringBuilder();
            if (currentProject.Options.ScriptHeader.UseHeader)
            {
                // The destination server and database are named first, because the script changes
                // the destination to match the source; CR is passed as the fourth argument and
                // used twice, giving a blank line after the description.
                header.AppendFormat(@"     Make {0}.{1} equal {2}.{3}{4}{4}", currentProject.DestinationDatabase.DatabaseInfo.ServerName, currentProject.DestinationDatabase.DatabaseInfo.DatabaseName, currentProject.SourceDatabase.DatabaseInfo.ServerName, currentProject.SourceDatabase.DatabaseInfo.DatabaseName, CR);

                if (true == currentProject.Options.ScriptHeader.UseAuthorHeader)
                    header.Append("   Author:\t" + currentProject.Options.ScriptHeader.AuthorHeader + CR);
                if (true == currentProject.Options.ScriptHeader.UseDateTimeHeader)
                    header.Append("   Date and time:\t" + DateTime.Now + CR);
                if (true == currentProject.Options.ScriptHeader.UseLegalHeader)
                    header.Append("   Legal:\t" + currentProject.Options.ScriptHeader.LegalHeader + CR);

                header.Append("   ------------------------------------------------------------ */\r\n\r\n");
            }
            // Turns NOEXEC off at the start, so a session left with NOEXEC on by an earlier failed
            // script still executes this one.
            header.Append("SET NOEXEC OFF\r\n" +
                "SET ANSI_WARNINGS ON\r\n");
            // SET XACT_ABORT ON makes a run-time error roll back the whole transaction; the error
            // blocks detect that through @@TRANCOUNT=0. The trailing GO puts these settings in
            // their own batch ahead of the script body.
            header.Append("SET XACT_ABORT ON\r\n" +
                "SET IMPLICIT_TRANSACTIONS OFF\r\n" +
                "SET ARITHABORT ON\r\n" +
                "SET NOCOUNT ON\r\n" +
                "SET QUOTED_IDENTIFIER ON\r\n" +
                "SET NUMERIC_ROUNDABORT OFF\r\n" +
                "SET CONCAT_NULL_YIELDS_NULL ON\r\n" +
                "SET ANSI_NULLS ON\r\n" +
                "SET ANSI_PADDING ON\r\n");
            header.Append(Go);
            return header.ToString();
        }

        /// <summary>
        /// The order matters: the object list is placed between the comment opener from the top
        /// part and the closer in the bottom part, and it is dropped when headers are off, because
        /// no comment would then enclose it.
        /// </summary>
        internal static string TSQLScriptHeader(CoreProject currentProject, string objectsList)
        {
            return
                TSQLScriptHeaderTop(currentProject) +
                ((currentProject.Options.ScriptHeader.UseHeader)?objectsList:"") +
                TSQLScriptHeaderBottom(currentProject);
        }

        /// <summary>
        /// TypeName is kept as given, brackets included. decimal with 18 and 2 gives decimal(18,
        /// 2), nvarchar with 50 gives nvarchar(50), and int or datetime2 come back unchanged
        /// because they are not length types.
        /// </summary>
        internal static string BuildTypeStatement(string TypeName, int Prec, int Scale)
        {
            string type = TypeName;

            // A scale is added only inside the length parentheses, so only types that pass both
            // tests (decimal and numeric) get two numbers.
            if(TypeHasLength(TypeName))
            {
                type = type + "(" + Prec.ToString();
                if(TypeHasScale(TypeName))
                {
                    type = type + ", " + Scale.ToString();
                }
                type = type + ")";
            }
            return type;
        }

        /// <summary>
        /// The listed classes return false, and every other value, including Bad and any class not
        /// listed, returns true.
        /// </summary>
        internal static bool IsSqlObjClassSupportsSchema(SqlObjClass sqlClass)
        {
            switch (sqlClass)
            {
                case SqlObjClass.Role:
                case SqlObjClass.User:
                case SqlObjClass.Schema:
                case SqlObjClass.FulltextCatalog:
                case SqlObjClass.DDLTrigger:
                case SqlObjClass.PartitionFunction:
                case SqlObjClass.PartitionScheme:
                case SqlObjClass.Service:
                case SqlObjClass.Route:
                case SqlObjClass.MessageType:
                case SqlObjClass.Contract:
                case SqlObjClass.EventNotification:
                case SqlObjClass.RemoteServiceBinding:
                case SqlObjClass.FulltextStoplist:
                case SqlObjClass.DatabaseScopedCredential:
                    return false;
                default:
                    return true;
            }
        }

        /// <summary>
        /// Build collection key by object type, owner and name
        /// Uses to get object in dependency panel or source control grid
        /// </summary>
        /// <param name="type"></param>
        /// <param name="owner"></param>
        /// <param name="name"></param>
        /// <returns></returns>
        public static string BuildCollectionKey(string type, string owner, string name)
        {
            // The name is required, but the owner is optional.
            if (string.IsNullOrEmpty(name))
                throw new DiffApplicationException(strings.CollectionItemNeedToHaveName);

            // A missing or empty owner is written as the word NULL, so Table with dbo and Orders
            // gives Table.dbo.Orders, and Table with no owner gives Table.NULL.Orders.
            return string.Format("{0}.{1}.{2}", type, !string.IsNullOrEmpty(owner) ? owner : "NULL", name);
        }

        /// <summary>
        /// Build collection key by object type, owner and name
        /// </summary>
        /// <param name="objectClass"></param>
        /// <param name="owner"></param>
        /// <param name="name"></param>
        /// <returns></returns>
        public static string BuildCollectionKey(SqlObjClass objectClass, string owner, string name)
        {
            if (string.IsNullOrEmpty(name))
                throw new DiffApplicationException(strings.CollectionItemNeedToHaveName);

            // The class is written as its enum member name, for example DataType, not the display
            // name Data type. A key from this overload matches one from the string overload only
            // when the same spelling is passed there.
            return string.Format("{0}.{1}.{2}", objectClass, !string.IsNullOrEmpty(owner) ? owner : "NULL", name);
        }

        /// <summary>
        /// Check is one enum bit type set exists in bitfiled value
        /// </summary>
        /// <param name="bitsfield">Bits field in integer</param>
        /// <param name="bitsval">Bit type to search</param>
        /// <returns></returns>
        internal static bool CheckBit(object bitsfield, object bitsval)
        {
            // Both arguments may be enums or integers; Convert.ToUInt64 throws an
            // OverflowException for negative values.
            ulong bitsfieldValue = Convert.ToUInt64(bitsfield);
            ulong bitsvalValue = Convert.ToUInt64(bitsval);

            // True only when every bit of bitsval is set: field 6 with value 2 gives 6 AND 2 = 2,
            // so true; value 3 gives 6 AND 3 = 2, which is not 3, so false. A bitsval of 0 is
            // always true.
            return ((bitsfieldValue & bitsvalValue) == bitsvalValue);
        }

        /// <summary>
        /// Returns uppercase hex with no separators: bytes 0A and FF give 0AFF. An empty array
        /// gives an empty string; data must not be null.
        /// </summary>
        internal static string Bytes2HEX(byte[] data)
        {
            // The array is converted in blocks of 1,000,000 bytes. For 2,500,000 bytes, TheCount
            // is 2, the loop converts two full blocks, and the check below converts the last
            // 500,000 bytes starting at offset 2,000,000.
            int BlockSize = 1000000;
            int TheCount = data.Length / BlockSize;
            string res = "";

            int i = 0;
            for (i = 0; i < TheCount; i++)
            {
                res = res + BitConverter.ToString(data, i * BlockSize, BlockSize).Replace("-", "");
            }
            // i equals TheCount after the loop, so this picks up the partial tail; when the length
            // is an exact multiple of the block size, nothing is left and the call is skipped.
            if (data.Length > i * BlockSize)
                res = res + BitConverter.ToString(data, i * BlockSize, data.Length - i * BlockSize).Replace("-", "");

            return res;
        }

        /// <summary>
        /// Builds the date as yyyy, MM and dd joined by DateSeparator. The time part is then
        /// written as HH:mm:ss from the DateTime fields. With WithMilliseconds, ".fff" is added,
        /// padded by TwoZeroFirst.
        /// </summary>
        internal static string ISOFormatedDateTime(DateTime dt, string DateSeparator, bool WithTime, bool WithMilliseconds)
        {
            // With an empty separator this gives the compact yyyyMMdd form that
            // FormatValueForDisplay shows; a separator such as - puts it between the year, month
            // and day.
            string IsoFormat = dt.ToString("yyyy" + DateSeparator + "MM" + DateSeparator + "dd");
            if (WithTime)
            {
                // Each time field is padded to two digits by ZeroFirst, so 7 hours, 5 minutes and
                // 9 seconds give 07:05:09.
                IsoFormat = IsoFormat + " " + ZeroFirst(dt.Hour) + ":" + ZeroFirst(dt.Minute) + ":" + ZeroFirst(dt.Second);
                if (WithMilliseconds)
                {
                    IsoFormat = IsoFormat + "." + TwoZeroFirst(dt.Millisecond);
                }
            }
            return IsoFormat;
        }

        /// <summary>
        /// Uses no date separator, giving yyyyMMdd followed by the optional time.
        /// </summary>
        internal static string ISOFormatedDateTime(DateTime dt, bool WithTime, bool WithMilliseconds)
        {
            return ISOFormatedDateTime(dt, "", WithTime, WithMilliseconds);
        }

        /// <summary>
        /// Pads to two digits: 7 becomes 07, and 10 or more is returned as it is.
        /// </summary>
        private static string ZeroFirst(int val)
        {
            if (val >= 10) return val.ToString(); else return "0" + val.ToString();
        }

        /// <summary>
        /// Pads milliseconds to three digits: 5 becomes 005, 45 becomes 045, and 123 stays 123.
        /// </summary>
        private static string TwoZeroFirst(int val)
        {
            if (val < 10) return "00" + val.ToString();
            else
                if (val < 100) return "0" + val.ToString();
            else return val.ToString();
        }
    }
}
