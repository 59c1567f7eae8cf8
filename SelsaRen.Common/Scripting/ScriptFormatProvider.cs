using System;
using System.Globalization;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;

namespace SelsaRen.Common.Scripting
{
    /// <summary>
    /// Formats T-SQL scripts: quoting, literals, comments, PRINTs, batch separators and the
    /// comparison of names and bodies, as the options say.
    /// </summary>
    public partial class ScriptFormatProvider : IScriptFormatProvider
    {
        /// <summary>The provider of objects that were given none.</summary>
        public static readonly ScriptFormatProvider Default = new ScriptFormatProvider();

        private IScriptingOptions m_options = new ScriptingOptions();

        #region events

        /// <summary>Raised to add WITH ENCRYPTION.</summary>
        public event AddWithEncryption OnAddWithEncryption;
        /// <summary>Raised to qualify names.</summary>
        public event QualifyObjectNames QualifyObjectNames;
        /// <summary>Raised to unqualify names.</summary>
        public event UnqualifyObjectNames UnqualifyObjectNames;
        /// <summary>Raised to split a module's source.</summary>
        public event ParseBody OnParseBody;
        /// <summary>Raised to normalize an expression.</summary>
        public event NormalizeExpression OnNormalizeExpression;
        /// <summary>Raised to compare two expressions.</summary>
        public event CompareExpressions OnCompareExpressions;

        #endregion

        #region properties

        /// <summary>The options.</summary>
        public IScriptingOptions Options
        {
            get { return m_options; }
            set { m_options = value ?? new ScriptingOptions(); }
        }

        /// <summary>The summaries collected while scripting; null to collect none.</summary>
        public ISummaryCollection Summaries { get; set; }

        /// <summary>The user the scripts run as.</summary>
        public string CurrentUser { get; set; }

        /// <summary>The indentation.</summary>
        public string Tab { get { return "\t"; } }

        /// <summary>
        /// What ends a statement of a script: the batch separator, or only a line break when the
        /// options ask for a blank delimiter (the statement goes inside EXEC or a BEGIN ... END).
        /// </summary>
        public string Delimiter { get { return Options.UseBlankDelimiter ? Cr : Go; } }

        /// <summary>The line break.</summary>
        public string Cr { get { return "\r\n"; } }

        /// <summary>Two line breaks.</summary>
        public string Cr2 { get { return "\r\n\r\n"; } }

        /// <summary>The batch separator with its line breaks.</summary>
        public string Go { get { return "\r\nGO\r\n"; } }

        /// <summary>The batch separator without a leading line break.</summary>
        public string GoWithoutFirstCr { get { return "GO\r\n"; } }

        /// <summary>The start of the error handling: a table that records failed batches.</summary>
        public string ErrorHandlingHeader
        {
            get
            {
                return "IF OBJECT_ID(N'tempdb..#tmpErrors') IS NOT NULL DROP TABLE #tmpErrors" + Go
                    + "CREATE TABLE #tmpErrors (Error int)" + Go
                    + "SET XACT_ABORT ON" + Go
                    + "SET TRANSACTION ISOLATION LEVEL READ COMMITTED" + Go
                    + "BEGIN TRANSACTION" + Go;
            }
        }

        /// <summary>The end of the error handling: commit when no batch failed.</summary>
        public string ErrorHandlingFooter
        {
            get
            {
                return "IF EXISTS (SELECT * FROM #tmpErrors) ROLLBACK TRANSACTION" + Go
                    + "IF @@TRANCOUNT > 0 BEGIN" + Cr
                    + "PRINT 'The database update succeeded'" + Cr
                    + "COMMIT TRANSACTION" + Cr
                    + "END" + Cr
                    + "ELSE PRINT 'The database update failed'" + Go
                    + "DROP TABLE #tmpErrors" + Go;
            }
        }

        /// <summary>The error check after each batch.</summary>
        public string ErrorHandlingBlock
        {
            get
            {
                return "IF @@ERROR <> 0 AND @@TRANCOUNT > 0 ROLLBACK TRANSACTION" + Go
                    + "IF @@TRANCOUNT = 0 BEGIN INSERT INTO #tmpErrors (Error) SELECT 1 BEGIN TRANSACTION END" + Go;
            }
        }

        #endregion

        #region summaries and comments

        /// <summary>The summary of an action on a top object, e.g. "Create table [dbo].[T]".</summary>
        public string GetSummaryForObject(ScriptActionType action, ISqlObject obj)
        {
            return string.Format(CultureInfo.InvariantCulture, "{0} {1} {2}", ActionText(action), obj.ObjectClassName.ToLowerInvariant(), obj.QualifiedName);
        }

        /// <summary>True for full-text indexes, whose summary leaves out the name.</summary>
        public bool IsSubObjectWithoutName(ISqlSubObject obj)
        {
            return string.Equals(obj.ObjectClassName, "Fulltext Index", StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>The summary of an action on a sub-object, e.g. "Add column [C] on [dbo].[T]".</summary>
        public string GetSummaryForObject(ScriptActionType action, ISqlSubObject obj)
        {
            string parent = obj.Parent != null ? obj.Parent.QualifiedName : string.Empty;
            return IsSubObjectWithoutName(obj)
                ? string.Format(CultureInfo.InvariantCulture, "{0} {1} on {2}", ActionText(action), obj.ObjectClassName.ToLowerInvariant(), parent)
                : string.Format(CultureInfo.InvariantCulture, "{0} {1} {2} on {3}", ActionText(action), obj.ObjectClassName.ToLowerInvariant(), obj.Name, parent);
        }

        private static string ActionText(ScriptActionType action)
        {
            return action.ToString();
        }

        /// <summary>
        /// The comment that tells the parser which object a script belongs to; empty unless the
        /// options ask for it.
        /// </summary>
        public string GetCommentForParser(ISqlObject obj)
        {
            if (!Options.AddOwnerCommentForParser || obj == null)
            {
                return string.Empty;
            }
            return "/*@object " + obj.Key + "*/" + Cr;
        }

        /// <summary>Writes the comment for the parser.</summary>
        public void GetCommentForParser(StreamWriter script, ISqlObject obj)
        {
            script.Write(GetCommentForParser(obj));
        }

        /// <summary>Records the summary and returns its PRINT and comment with GO.</summary>
        public string ProcessSummary(ScriptActionType action, ISqlObject obj)
        {
            string parser = GetCommentForParser(obj);
            if (parser.Length > 0)
            {
                return parser;
            }
            string summary = GetSummaryForObject(action, obj);
            AddSummary(summary, action, obj as SqlObject);
            string text = GetPrintAndComment(summary);
            return text.Length > 0 ? text.TrimEnd('\r', '\n') + Go : string.Empty;
        }

        /// <summary>Records the summary of a sub-object and returns its PRINT and comment with GO.</summary>
        public string ProcessSummary(ScriptActionType action, ISqlSubObject obj)
        {
            string summary = GetSummaryForObject(action, obj);
            AddSummary(summary, action, obj as SqlSubObject);
            string text = GetPrintAndComment(summary);
            return text.Length > 0 ? text.TrimEnd('\r', '\n') + Go : string.Empty;
        }

        /// <summary>The PRINT and comment of an action.</summary>
        public string GetPrintAndComment(ScriptActionType action, ISqlObject obj)
        {
            return GetPrintAndComment(GetSummaryForObject(action, obj));
        }

        /// <summary>The PRINT and comment of an action on a sub-object.</summary>
        public string GetPrintAndComment(ScriptActionType action, ISqlSubObject obj)
        {
            return GetPrintAndComment(GetSummaryForObject(action, obj));
        }

        /// <summary>A comment line; empty when comments are suppressed.</summary>
        public string GetComment(string text)
        {
            return Options.SuppressComments ? string.Empty : "-- " + text + Cr;
        }

        /// <summary>A PRINT statement; empty when PRINTs are suppressed.</summary>
        public string GetPrint(string text)
        {
            return Options.SuppressPrintStatements ? string.Empty : "PRINT N" + SqlQuoted(text) + Cr;
        }

        /// <summary>A comment and a PRINT of the text.</summary>
        public string GetPrintAndComment(string text)
        {
            return GetComment(text) + GetPrint(text);
        }

        /// <summary>The header comment of an object's script.</summary>
        public string GetScriptHeaderForObject(ISqlObject obj)
        {
            return GetComment(obj.ObjectClassName + " " + obj.QualifiedName);
        }

        /// <summary>Records a summary of a top object.</summary>
        public void AddSummary(string summary, ScriptActionType action, SqlObject topObject)
        {
            Summaries?.Add(summary, action, topObject);
        }

        /// <summary>Records a summary of a sub-object.</summary>
        public void AddSummary(string summary, ScriptActionType action, SqlSubObject subObject)
        {
            Summaries?.Add(summary, action, subObject);
        }

        #endregion

        #region quoting and literals

        /// <summary>The text as a string literal: 'text' with quotes doubled.</summary>
        public string SqlQuoted(string name)
        {
            return "'" + (name ?? string.Empty).Replace("'", "''") + "'";
        }

        /// <summary>The name in square brackets, with ] doubled.</summary>
        public string SquareQuoted(string name)
        {
            return "[" + (name ?? string.Empty).Replace("]", "]]") + "]";
        }

        /// <summary>The quoted owner-qualified name; the name alone when there is no owner.</summary>
        public string BuildQualifiedName(string owner, string name)
        {
            return string.IsNullOrEmpty(owner) ? SquareQuoted(name) : SquareQuoted(owner) + "." + SquareQuoted(name);
        }

        /// <summary>The quoted name.</summary>
        public string BuildQualifiedName(string name)
        {
            return SquareQuoted(name);
        }

        /// <summary>A type with its length or precision and scale.</summary>
        public string BuildTypeStatement(string typeName, int prec, int scale)
        {
            return BuildTypeStatement(typeName, prec, scale, false, true);
        }

        /// <summary>A type with its length or precision and scale.</summary>
        public string BuildTypeStatement(string typeName, int prec, int scale, bool quoteTypeName)
        {
            return BuildTypeStatement(typeName, prec, scale, false, quoteTypeName);
        }

        /// <summary>
        /// A type with its length (char, binary kinds; -1 is max), its precision and scale
        /// (decimal, numeric) or its fractional precision (time kinds).
        /// </summary>
        public string BuildTypeStatement(string typeName, int prec, int scale, bool assignZeroScale, bool quoteTypeName)
        {
            string t = (typeName ?? string.Empty).ToLowerInvariant();
            string name = quoteTypeName ? SquareQuoted(typeName) : typeName;
            switch (t)
            {
                case "char":
                case "varchar":
                case "nchar":
                case "nvarchar":
                case "binary":
                case "varbinary":
                    return name + "(" + (prec < 0 ? "max" : prec.ToString(CultureInfo.InvariantCulture)) + ")";
                case "decimal":
                case "numeric":
                    return name + "(" + prec.ToString(CultureInfo.InvariantCulture) + ", " + scale.ToString(CultureInfo.InvariantCulture) + ")";
                case "float":
                    return prec > 0 && prec != 53 ? name + "(" + prec.ToString(CultureInfo.InvariantCulture) + ")" : name;
                case "time":
                case "datetime2":
                case "datetimeoffset":
                    return scale != 7 || assignZeroScale ? name + "(" + scale.ToString(CultureInfo.InvariantCulture) + ")" : name;
                default:
                    return name;
            }
        }

        /// <summary>True for null and DBNull.</summary>
        public bool IsNull(object obj)
        {
            return obj == null || obj is DBNull;
        }

        /// <summary>A value as a T-SQL literal.</summary>
        public string GetFormatedValue(object obj)
        {
            if (IsNull(obj))
            {
                return "NULL";
            }
            if (obj is string s)
            {
                return "N" + SqlQuoted(s);
            }
            if (obj is bool b)
            {
                return b ? "1" : "0";
            }
            if (obj is byte[] bytes)
            {
                return Bytes2HEX(bytes);
            }
            if (obj is DateTime d)
            {
                return SqlQuoted(d.ToString("yyyy-MM-ddTHH:mm:ss.fff", CultureInfo.InvariantCulture));
            }
            if (obj is Guid g)
            {
                return SqlQuoted(g.ToString());
            }
            IFormattable f = obj as IFormattable;
            return f != null ? f.ToString(null, CultureInfo.InvariantCulture) : SqlQuoted(obj.ToString());
        }

        /// <summary>Bytes as a 0x literal.</summary>
        public string Bytes2HEX(byte[] data)
        {
            StringBuilder sb = new StringBuilder("0x", 2 + (data == null ? 0 : data.Length * 2));
            if (data != null)
            {
                foreach (byte b in data)
                {
                    sb.Append(b.ToString("X2", CultureInfo.InvariantCulture));
                }
            }
            return sb.ToString();
        }

        /// <summary>Bytes as a 0x literal, a line break and backslash after each block of bytes.</summary>
        public string Bytes2HEXByBlocks(byte[] data, int blockSize)
        {
            StringBuilder sb = new StringBuilder("0x");
            for (int i = 0; data != null && i < data.Length; i++)
            {
                if (blockSize > 0 && i > 0 && i % blockSize == 0)
                {
                    sb.Append("\\" + Cr);
                }
                sb.Append(data[i].ToString("X2", CultureInfo.InvariantCulture));
            }
            return sb.ToString();
        }

        /// <summary>Removes control characters.</summary>
        public string RemoveWrongCharacters(string inputString)
        {
            if (inputString == null)
            {
                return null;
            }
            StringBuilder sb = new StringBuilder(inputString.Length);
            foreach (char c in inputString)
            {
                if (!char.IsControl(c) || c == '\r' || c == '\n' || c == '\t')
                {
                    sb.Append(c);
                }
            }
            return sb.ToString();
        }

        /// <summary>Wraps a script into EXEC sp_executesql.</summary>
        public string EncloseInExecuteSql(string script)
        {
            return "EXEC sp_executesql N" + SqlQuoted(script);
        }

        /// <summary>A short hash of the text (hex of a 32-bit FNV-1a).</summary>
        public string SimpleHashOf(string source)
        {
            uint h = 2166136261;
            foreach (char c in source ?? string.Empty)
            {
                h = (h ^ c) * 16777619;
            }
            return h.ToString("X8", CultureInfo.InvariantCulture);
        }

        #endregion

        #region comparison

        /// <summary>Compares two strings, null as empty.</summary>
        public int CompareStrings(string string1, string string2, bool ignoreCase)
        {
            return string.Compare(string1 ?? string.Empty, string2 ?? string.Empty,
                ignoreCase ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal);
        }

        /// <summary>Compares two names, without case when the options say so.</summary>
        public bool CaseOptedEqualNames(string name1, string name2)
        {
            return CompareStrings(name1, name2, Options.IgnoreCaseInNames) == 0;
        }

        /// <summary>
        /// Compares two bodies: without case, white space or comments when the options say so.
        /// </summary>
        public bool CaseOptedEqualBodies(string body1, string body2)
        {
            return CompareStrings(PrepareBody(body1), PrepareBody(body2), Options.IgnoreCase) == 0;
        }

        /// <summary>
        /// Compares two expressions: through the comparison handler when one is set, else after
        /// normalizing both.
        /// </summary>
        public bool CaseOptedEqualNormalizedBodies(string body1, string body2)
        {
            if (OnCompareExpressions != null && body1 != null && body2 != null)
            {
                return OnCompareExpressions(body1, body2);
            }
            string n1, n2;
            NormalizeExpression(body1 ?? string.Empty, out n1);
            NormalizeExpression(body2 ?? string.Empty, out n2);
            return CaseOptedEqualBodies(n1, n2);
        }

        private string PrepareBody(string body)
        {
            string b = body ?? string.Empty;
            if (Options.IgnoreComments)
            {
                b = Regex.Replace(b, @"/\*.*?\*/|--[^\r\n]*", string.Empty, RegexOptions.Singleline);
            }
            if (Options.IgnoreSpace)
            {
                b = Regex.Replace(b, @"\s+", string.Empty);
            }
            else
            {
                b = b.Replace("\r\n", "\n").TrimEnd();
            }
            return b;
        }

        /// <summary>
        /// Normalizes an expression through the handler when one is set, else by removing the
        /// outer parentheses and the white space.
        /// </summary>
        public bool NormalizeExpression(string source, out string normalized)
        {
            if (OnNormalizeExpression != null)
            {
                return OnNormalizeExpression(source, out normalized);
            }
            string s = Regex.Replace(source ?? string.Empty, @"\s+", string.Empty);
            while (s.Length > 1 && s[0] == '(' && s[s.Length - 1] == ')' && Balanced(s.Substring(1, s.Length - 2)))
            {
                s = s.Substring(1, s.Length - 2);
            }
            normalized = s;
            return true;
        }

        private static bool Balanced(string s)
        {
            int depth = 0;
            foreach (char c in s)
            {
                depth += c == '(' ? 1 : c == ')' ? -1 : 0;
                if (depth < 0)
                {
                    return false;
                }
            }
            return depth == 0;
        }

        #endregion

        #region module text

        /// <summary>The object's CREATE script with names qualified by the handler, when one is set.</summary>
        public string GetQualifiedScript(ISqlObject obj)
        {
            string script;
            obj.ScriptCreate(out script);
            return QualifyObjectNames != null ? QualifyObjectNames(obj, script) : script;
        }

        /// <summary>The object's CREATE script with names unqualified by the handler, when one is set.</summary>
        public string GetUnqualifiedScript(ISqlObject obj)
        {
            string script;
            obj.ScriptCreate(out script);
            return UnqualifyObjectNames != null ? UnqualifyObjectNames(obj, script) : script;
        }

        /// <summary>
        /// Splits a module's source into the header (up to and including AS) and the body; through
        /// the handler when one is set.
        /// </summary>
        public bool ParseBody(string source, out string header, out string body)
        {
            if (OnParseBody != null)
            {
                return OnParseBody(source, out header, out body);
            }
            Match m = Regex.Match(source ?? string.Empty, @"^(.*?\bAS\b)(.*)$", RegexOptions.Singleline | RegexOptions.IgnoreCase);
            header = m.Success ? m.Groups[1].Value : string.Empty;
            body = m.Success ? m.Groups[2].Value : source ?? string.Empty;
            return m.Success;
        }

        /// <summary>
        /// Adds WITH ENCRYPTION to a module's script: through the handler when one is set, else
        /// before the AS that ends the header.
        /// </summary>
        public string AddWithEncryption(string script)
        {
            if (OnAddWithEncryption != null)
            {
                return OnAddWithEncryption(script);
            }
            string header, body;
            if (!ParseBody(script, out header, out body) || Regex.IsMatch(header, @"\bENCRYPTION\b", RegexOptions.IgnoreCase))
            {
                return script;
            }
            Match with = Regex.Match(header, @"\bWITH\b", RegexOptions.IgnoreCase);
            string head = header.Substring(0, header.Length - 2);
            head = with.Success ? head.Insert(with.Index + 4, " ENCRYPTION,") : head.TrimEnd() + Cr + "WITH ENCRYPTION" + Cr;
            return head + "AS" + body;
        }

        #endregion

        #region helpers

        /// <summary>
        /// The text a script writer wrote into a memory stream, in the encoding its byte order mark
        /// names (UTF-8 without one).
        /// </summary>
        public static void MemoryStreamToString(MemoryStream stream, out string text)
        {
            // The writer may have used the script encoding (UTF-16 with its byte order mark) or UTF-8.
            using (StreamReader reader = new StreamReader(new MemoryStream(stream.ToArray()), new UTF8Encoding(false), true))
            {
                text = reader.ReadToEnd();
            }
        }

        #endregion
    }
}
