/*
 * Normalizes SQL object bodies so two scripts can be compared as text. It strips comments, with
 * nested-block handling chosen by server version, collapses whitespace around punctuation, trims
 * one trailing line break and rewrites owner and schema names through ScriptTools. OptedBody is
 * the main path: ManageOwners builds name-handling parameters from the parent object's owner and
 * mapping, ReformatBodyInSqlObject applies them, then CutComments and ReduceBlanks run for
 * comparison scripts, and TrimLastCr finishes. The ISqlObject path temporarily installs a shared
 * static options set that PrepareOptions fills from a caller's options. ReplaceCreateByAlter turns
 * the first CREATE outside comments into ALTER, and two further classes hold localized action
 * labels.
 */
using System;
using System.IO;
using System.Text;
using SelsaRen.Common.Dependency;
using SelsaRen.Common.Dependency.ServerParser;
using SelsaRen.Diff.Shared.Engine.Options;
using SelsaRen.Diff.Shared.Properties;
using SelsaRen.Common.Logging;
using SelsaRen.Common.Scripting;
using ScriptMetadataConstants = SelsaRen.Common.Scripting.ScriptMetadataConstants;

namespace SelsaRen.Diff.Shared.Engine.Helper
{
    /// <summary>
    /// Declared abstract so it cannot be instantiated; every member is static.
    /// </summary>
    internal abstract class BodiesHelper
    {
        /// <summary>
        /// Removes at most one trailing line break, which can be two characters. For example,
        /// "abc\r\n" and "abc\n\n" become "abc", and "abc\n" also becomes "abc" through the
        /// one-character check. A one-character string is returned unchanged, and the two-character
        /// string "\r\n" fails the first length test and only loses its final "\n".
        /// </summary>
        internal static string TrimLastCr(string src)
        {
            if (src.Length > 2)
            {
                // TrimEnd empties the two-character tail only when both characters are CR or LF,
                // in any order.
                string tmp = src.Substring(src.Length - 2).TrimEnd("\r\n".ToCharArray());
                if (tmp.Length == 0)
                    return src.Substring(0, src.Length - 2);
            }
            // Reached when the tail was not a two-character break. It drops a single final CR or
            // LF.
            if (src.Length > 1)
            {
                string tmp = src.Substring(src.Length - 1).TrimEnd("\r\n".ToCharArray());
                if (tmp.Length == 0)
                    return src.Substring(0, src.Length - 1);
            }
            return src;
        }

        /// <summary>
        /// Comments are cut before blanks are reduced. ReduceBlanks turns line breaks into spaces,
        /// so a "--" comment would otherwise have no line end and would swallow the rest of the
        /// body.
        /// </summary>
        internal static string FormatBodyForComparison(IScriptFormatProvider formater,
                                                       string body,
                                                       int serverVersion)

        {
            if (formater.Options.IgnoreComments)
            {
                body = CutComments(body, CommentsCompatibilityLevel(serverVersion));
            }

            if (formater.Options.IgnoreSpace)
            {
                ReduceBlanks(formater, ref body);
            }

            return body;
        }

        /// <summary>
        /// Comments are ignored when the option is on, except for an encrypted body whose database
        /// reports version 90 or higher. When there is no parent SqlObject or database, encrypted
        /// bodies still have their comments cut.
        /// </summary>
        private static bool IgnoreComments(SqlBody body)
        {
            bool ignoreEncrypted = false;
            var sqlObject = body.Parent as SqlObject;

            // A version of 90 or higher, known only through the parent's database, is what exempts
            // encrypted bodies.
            if (sqlObject != null && sqlObject.Db != null && sqlObject.Db.ServerVersion >= 90)
            {
                ignoreEncrypted = true;
            }

            return body.Formater.Options.IgnoreComments &&
                (!body.IsEncrypted || !ignoreEncrypted);
        }

        /// <summary>
        /// Falls back to 90 when the body has no parent SqlObject or that object has no database.
        /// CommentsCompatibilityLevel then yields Sql90, so the nested-comment parser is used.
        /// </summary>
        internal static int ServerVersion(SqlBody body)
        {
            var sqlObject = body.Parent as SqlObject;

            if (sqlObject != null && sqlObject.Db != null)
            {
                return sqlObject.Db.ServerVersion;
            }

            return 90;
        }

        /// <summary>
        /// Maps a numeric server version to the comment-parsing level. 100 and above map to Sql105,
        /// exactly 90 maps to Sql90, and every other value, including 80 or 95, maps to Sql80.
        /// </summary>
        internal static ScriptCompatibilityLevel CommentsCompatibilityLevel(int serverVersion)
        {
            if (serverVersion >= 100)
                return ScriptCompatibilityLevel.Sql105;

            return serverVersion == 90
                ? ScriptCompatibilityLevel.Sql90
                : ScriptCompatibilityLevel.Sql80;
        }

        /// <summary>
        /// By-ref convenience wrapper so callers can reduce a local script in place.
        /// </summary>
        internal static void ReduceBlanks(IScriptFormatProvider formater, ref string sql)
        {
            sql = ReduceBlanks(formater, sql);
        }

        /// <summary>
        /// The order of replacements matters. The formatter's own line-break sequence is folded to
        /// "\n" first, so an existing CRLF does not become two breaks when lone "\r" is mapped
        /// next. Every "\n" is then expanded back to formater.Cr. With Cr as "\r\n", "a\rb\r\nc\n"
        /// becomes "a\r\nb\r\nc\r\n".
        /// </summary>
        public static string NormalizeLinefeed(IScriptFormatProvider formater, string sql)
        {
            return sql.Replace(formater.Cr, "\n").Replace("\r", "\n").Replace("\n", formater.Cr);
        }



        private static string ReduceBlanks(IScriptFormatProvider formater, string sql)
        {
            var sqlResult = ReduceBlanksInternal(formater, sql);
            return sqlResult;
        }

        /// <summary>
        /// Collapses all whitespace to single spaces and then removes spaces touching commas,
        /// quotes and parentheses. Quote and bracket contents get no special treatment, so spaces
        /// beside a quote inside a literal are also dropped. For example, "SELECT  a ,\tb FROM ( t
        /// )" becomes "SELECT a,b FROM(t)".
        /// </summary>
        private static string ReduceBlanksInternal(IScriptFormatProvider formater, string sql)
        {
            // A null input also comes back as an empty string, not as null.
            if (string.IsNullOrEmpty(sql))
                return string.Empty;

            string trimmed = sql.Trim(" \r\n\t".ToCharArray());

            // Tabs and line breaks become spaces before the double-space collapse, so a mixed run
            // such as " \r\n\t" ends up as one space.
            RecursiveReplace(ref trimmed, "\t", " ");
            RecursiveReplace(ref trimmed, "\r", " ");
            RecursiveReplace(ref trimmed, "\n", " ");
            RecursiveReplace(ref trimmed, "  ", " ");
            // The punctuation rules run after the collapse. Each rule loops until no match
            // remains, so a space on either side of the character is removed.
            RecursiveReplace(ref trimmed, ", ", ",");
            RecursiveReplace(ref trimmed, " ,", ",");
            RecursiveReplace(ref trimmed, " '", "'");
            RecursiveReplace(ref trimmed, "' ", "'");
            RecursiveReplace(ref trimmed, " )", ")");
            RecursiveReplace(ref trimmed, ") ", ")");
            RecursiveReplace(ref trimmed, " (", "(");
            RecursiveReplace(ref trimmed, "( ", "(");

            return trimmed;
        }

        internal static int GetLastComment(ref StringBuilder cur, int start)
        {
            int lastpos = -1;
            for (var ch_pos = start; ch_pos < cur.Length; ch_pos++)
            {
                char ch = cur[ch_pos];
                switch (ch)
                {
                    // brackets
                    case '[':
                        ch_pos++;
                        for (; ch_pos < cur.Length; ch_pos++)
                            if (cur[ch_pos] != ']')
                            {
                                if (cur[ch_pos] == '*' && ch_pos + 1 < cur.Length && cur[ch_pos + 1] == '/')
                                {
                                    lastpos = ch_pos + 1;
                                    break;
                                }
                            }
                            else
                            {
                                // A single ']' ends the name. A doubled one is consumed as a pair
                                // and scanning continues.
                                if (ch_pos + 1 >= cur.Length || cur[ch_pos + 1] != ']')
                                    break;
                                ch_pos++;
                            }
                        break;
                    // quotes
                    case '\'':
                        // Same skipping as brackets but for single-quoted literals, where "''" is
                        // the escape.
                        ch_pos++;
                        for (; ch_pos < cur.Length; ch_pos++)
                            if (cur[ch_pos] != '\'')
                            {
                                if (cur[ch_pos] == '*' && ch_pos + 1 < cur.Length && cur[ch_pos + 1] == '/')
                                {
                                    lastpos = ch_pos + 1;
                                    break;
                                }
                            }
                            else
                            {
                                if (ch_pos + 1 >= cur.Length || cur[ch_pos + 1] != '\'')
                                    break;
                                ch_pos++;
                            }
                        break;

                    case '/':
                        if (ch_pos + 1 < cur.Length && cur[ch_pos + 1] == '*')
                        {
                            if (lastpos >= 0)
                            {
                                //if there is comment before this one, return it!
                                return lastpos;
                            }
                            ch_pos++;
                        }
                        break;
                    case '*':
                        if (ch_pos + 1 < cur.Length && cur[ch_pos + 1] == '/')
                        {
                            lastpos = ch_pos + 1;
                            ch_pos++;
                        }
                        break;

                    // comment line
                    case '-':
                        // A line comment after a recorded close ends the region there, the same
                        // way a new block opener does.
                        if (ch_pos + 1 < cur.Length && cur[ch_pos + 1] == '-')
                        {
                            if (lastpos >= 0)
                            {
                                //if there is block comment before this one, return it!
                                return lastpos;
                            }
                        }
                        break;
                }
            }

            return lastpos;
        }

        // for 2005 only The method returns last comment or lastpostion if active statement
        // start - position of trailing /* for last comment
        // corrects eol
        // returns -1 - no comments
        internal static int GetLastComment2005(ref StringBuilder cur, int start, out int startTrimChars)
        {
            //we have to find matching end brace - */

            int cur_pos = start;
            int last_comment_level_count = 1;

            startTrimChars = 0;
            bool eolBoth = CutCommentWithCR(start - 2, ref cur, out startTrimChars);

            //find last comment
            for (; cur_pos < cur.Length; cur_pos++)
            {
                char ch = cur[cur_pos];
                switch (ch)
                {
                    case '*':
                        if (cur_pos + 1 < cur.Length && cur[cur_pos + 1] == '/')
                        {
                            last_comment_level_count--;
                            if (last_comment_level_count <= 0)
                            {
                                //return last comment and cut EOL after it if such not exists before
                                if (eolBoth && cur_pos + 2 < cur.Length)
                                {
                                    if (cur[cur_pos + 2] == '\r' || cur[cur_pos + 2] == '\n')
                                    {
                                        if (cur_pos + 3 < cur.Length)
                                        {
                                            if (cur[cur_pos + 3] == '\r' || cur[cur_pos + 3] == '\n')
                                            {
                                                return cur_pos + 3;
                                            }
                                        }
                                        return cur_pos + 2;
                                    }
                                }
                                return cur_pos + 1;
                            }
                            cur_pos++;
                        }
                        break;
                    case '/':
                        if (cur_pos + 1 < cur.Length && cur[cur_pos + 1] == '*')
                        {
                            cur_pos++;
                            last_comment_level_count++;
                        }
                        break;
                }
            }

            // An unclosed comment reports no blanks to trim before it.
            startTrimChars = 0;
            return -1; //no comments at last statement
        }

        //startTrimChars - how many eol or blanks cut before this last comment
        //returns do we have space from start to 2 chars before beg
        private static bool CutCommentWithCR(int beg, ref StringBuilder src, out int startTrimChars)
        {
            // Scans backward from the character before beg. On success, startTrimChars counts only
            // spaces and tabs, never the line break itself.
            startTrimChars = 0;
            for (var cur_pos = beg - 1; cur_pos >= 0; cur_pos--)
            {
                // A CR or LF before any other non-blank means the comment opens its own line.
                if (src[cur_pos] == '\n' || src[cur_pos] == '\r')
                {
                    return true;
                }

                // Any other non-blank character means code precedes the comment on this line, so
                // the count is reset and nothing is trimmed.
                if (src[cur_pos] != '\r' && src[cur_pos] != '\t' && src[cur_pos] != ' ')
                {
                    startTrimChars = 0;
                    return false;
                }

                startTrimChars += 1;
            }

            // Reaching the start of the text counts as being on its own line.
            return true;
        }

        /// <summary>
        /// Copies the body with block and line comments removed. Bracketed, single-quoted and
        /// double-quoted sections are copied verbatim, with doubled delimiters as escapes, so
        /// comment markers inside them survive. A null or empty body is returned as is.
        /// </summary>
        internal static string CutComments(string body, ScriptCompatibilityLevel compatibility)
        {
            if (body == null || body.Length <= 0)
                return body;

            var res = new StringBuilder("", body.Length);
            // A mutable copy is built because the comment finders take the input by reference.
            var input = new StringBuilder(body);

            for (var pos = 0; pos < input.Length; pos++)
            {
                char ch = input[pos];
                switch (ch)
                {
                    // comment mode
                    case '/':
                        if (pos + 1 < input.Length && input[pos + 1] == '*')
                        {
                            //comment block found
                            //find matching end!
                            int startTrimChars = 0;
                            // The Sql90-or-later levels use the nesting-aware parser. Only that
                            // parser reports blanks to trim, so startTrimChars stays 0 on the
                            // older path.
                            var commentStart = (compatibility >= ScriptCompatibilityLevel.Sql90)
                                           ? GetLastComment2005(ref input, pos + 2, out startTrimChars)
                                           : GetLastComment(ref input, pos + 2);

                            // commentStart is the last index to skip, and the loop increment moves
                            // past it.
                            if (commentStart > 0)
                            {
                                pos = commentStart;
                                // Removes the indentation already copied before a comment that
                                // stands alone on its line. The length check keeps Remove inside
                                // the output.
                                if (startTrimChars > 0 && res.Length >= startTrimChars)
                                {
                                    res.Remove(res.Length - startTrimChars, startTrimChars);
                                }
                            }
                            else
                            {
                                // An unclosed block comment swallows everything to the end of the
                                // input.
                                pos = input.Length - 1;
                            }
                        }
                        else
                        {
                            res.Append(ch);
                        }
                        break;
                    case '-':
                        if (pos + 1 < input.Length && input[pos + 1] == '-')
                        {
                            //one line commnet found
                            //removing commented lat before currnet
                            int start_remove_char = 0;
                            // Only the returned flag is used here. It decides whether the line
                            // break after the comment is dropped with it.
                            bool eolBoth = CutCommentWithCR(pos, ref input, out start_remove_char);
                            pos++;
                            // Advances to the first CR or LF after the comment text, or to the end
                            // of input.
                            for (; pos < input.Length && input[pos] != '\n' && input[pos] != '\r'; pos++)
                                ;

                            // Own-line comment: the line break is dropped too. For CRLF, pos moves
                            // onto the '\n' so the loop increment passes both characters. "a\r\n--
                            // x\r\nb" becomes "a\r\nb".
                            if (eolBoth)
                            {
                                if (pos < input.Length && input[pos] == '\r' && pos + 1 < input.Length && input[pos + 1] == '\n')
                                    pos++; //GH-I-73
                            }
                            else if (pos >= 0)
                            {
                                // Code precedes the comment, so pos steps back and the loop
                                // increment lands on the line break, which is then copied. "a --
                                // x\r\nb" becomes "a \r\nb".
                                pos--;
                                if (pos > 0 && input[pos] == '\r')
                                    pos--;
                            }
                        }
                        else
                        {
                            res.Append(ch);
                        }
                        break;

                    // collecting mode  qoutes, brackets --------------------------------------------------------------
                    case '[':
                        res.Append(input[pos]);
                        pos++;
                        for (; pos < input.Length; pos++)
                            if (input[pos] != ']')
                            {
                                res.Append(input[pos]);
                            }
                            else
                            {
                                res.Append(input[pos]);
                                if (pos + 1 >= input.Length || input[pos + 1] != ']')
                                    break;
                                pos++;
                            }
                        break;
                    // quotes
                    case '\'':
                        res.Append(input[pos]);
                        pos++;
                        for (; pos < input.Length; pos++)
                            if (input[pos] != '\'')
                            {
                                res.Append(input[pos]);
                            }
                            else
                            {
                                res.Append(input[pos]);
                                if (pos + 1 >= input.Length || input[pos + 1] != '\'')
                                    break;
                                pos++;
                            }
                        break;
                    // Double-quoted identifiers are treated like brackets, with "\"\"" as the
                    // escape.
                    case '"':
                        res.Append(input[pos]);
                        pos++;
                        for (; pos < input.Length; pos++)
                            if (input[pos] != '\"')
                            {
                                res.Append(input[pos]);
                            }
                            else
                            {
                                res.Append(input[pos]);
                                if (pos + 1 >= input.Length || input[pos + 1] != '\"')
                                    break;
                                pos++;
                            }
                        break;
                    default:
                        res.Append(ch);
                        break;
                }
            }


            return res.ToString();
        }
        /// <summary>
        /// Shared options installed temporarily on formatters by ReformatBodyInSqlObject. It holds
        /// default Options until PrepareOptions copies a caller's settings into it, and each
        /// PrepareOptions call overwrites it.
        /// </summary>
        static Engine.Options.Options specificOptions = new Engine.Options.Options(); 
        /// <summary>
        /// A single Replace pass can leave matches behind. For example, three spaces become two
        /// after one "  " to " " pass, so the loop repeats until no ordinal match remains. This
        /// ends only because each replacement used here is shorter than the text it replaces.
        /// </summary>
        private static void RecursiveReplace(ref string sql, string oldpart, string newpart)
        {

            while (sql.IndexOf(oldpart, StringComparison.Ordinal) >= 0)
                sql = sql.Replace(oldpart, newpart);
        }
        /// <summary>
        /// Copies the caller's options through their XML form so the caller's object is not
        /// altered. It then forces settings that keep scripting to the body alone: no comments,
        /// prints, existence checks, indexes, permissions or other side objects.
        /// </summary>
        internal static void PrepareOptions(Engine.Options.Options originalOptions)
        {
            specificOptions.OptionsFromXml(originalOptions.AsXmlString);
            specificOptions.IgnoreANSIOptions = true;
            specificOptions.IgnoreExtendedProperties = true;
            specificOptions.IgnoreFullTextIndexes = true;
            specificOptions.IgnoreIndexes = true;
            specificOptions.IgnorePermissions = true;
            specificOptions.IgnoreStatistics = true;
            specificOptions.IgnoreDmlTriggersOrder = true;
            specificOptions.IgnoreEnabledState = true;
            specificOptions.SuppressComments = true;
            specificOptions.SuppressPrintStatements = true;
            specificOptions.IncludeError = false;
            specificOptions.CheckForExistence = false;
            specificOptions.IgnoreUniques = true;
            specificOptions.UseBlankDelimiter = true;
        }

        /// <summary>
        /// Scripts an object with the shared specificOptions and then rewrites owner and object
        /// names. The original formatter options are restored in finally, so they come back even if
        /// scripting or name handling throws.
        /// </summary>
        internal static string ReformatBodyInSqlObject(ISqlObject obj, ObjectNameHandlingParameters reformatNamesParameters, bool addWithEncryption)
        {
            IScriptingOptions formaterOptions = obj.Formater.Options;

            obj.Formater.Options = specificOptions;
            string script = string.Empty;
            try
            {
                //Table Trigger will be cleared of owner
                switch (obj)
                {
                    case SqlCommentedObject commentedObject:
                    {
                        // Commented objects script only their bodies into memory. The writer is
                        // flushed before seeking to 0 so the buffered text is in the stream when
                        // it is read back.
                        MemoryStream memStream = new MemoryStream();
                        StreamWriter memWriter = new StreamWriter(memStream);
                        commentedObject.Bodies.ScriptCreate(memWriter);
                        memWriter.Flush();
                        memStream.Seek(0, System.IO.SeekOrigin.Begin);
                        ScriptFormatProvider.MemoryStreamToString(memStream, out script);
                        memWriter.Close();

                        // Both the object-class check and the cast must succeed before the
                        // parent-name handling applies.
                        SqlTrigger trigger = obj as SqlTrigger;

                        if (obj.ObjectClass == ScriptMetadataConstants.ObjectClass.Trigger && trigger != null)
                        {
                            // Second parameter set for the trigger's parent table: Skip with no
                            // quoting, so references to the parent are rewritten along with the
                            // trigger's own name.
                            ObjectNameHandlingParameters triggerParentReformatNamesParameters = new ObjectNameHandlingParameters()
                            {
                                Including = IncludingType.Skip,
                                Delimiter = QuoteType.None,
                                Rule = DelimitingRule.All
                            };

                            if (trigger.Parent != null)
                            {
                                triggerParentReformatNamesParameters.ObjectName = trigger.Parent.Name;
                                triggerParentReformatNamesParameters.ObjectOwnerSchema = trigger.Parent.Owner;
                            }

                            script = ScriptTools.HandleObjectNames(script, reformatNamesParameters, triggerParentReformatNamesParameters, addWithEncryption, postAlterParsingNeeded: true);
                        }
                        else
                        {
                            // Non-trigger commented objects use only the caller's name parameters.
                            script = ScriptTools.HandleObjectNames(script, reformatNamesParameters, addWithEncryption);
                        }

                        break;
                    }
                    default:
                        // Any other object is scripted as a full CREATE script before name
                        // handling.
                        obj.ScriptCreate(out script);
                        script = ScriptTools.HandleObjectNames(script, reformatNamesParameters, addWithEncryption);
                        break;
                }
            }
            finally
            {
                obj.Formater.Options = formaterOptions;
            }
            return script;
        }

        /// <summary>
        /// Starts from the raw body so that, if HandleObjectNames throws, the exception is
        /// discarded and the unmodified body is returned.
        /// </summary>
        internal static string ReformatBodyInSqlObject(SqlBody obj, ObjectNameHandlingParameters reformatNamesParameters, bool addWithEncryption)
        {
            string script = obj.Body;
            try
            {
                script = ScriptTools.HandleObjectNames(obj.Body, reformatNamesParameters, addWithEncryption);
            }
            catch
            {
            }

            return script;
        }

        /// <summary>
        /// Overrides the default name parameters only when owners are managed and the script type
        /// is Schema. Add modes produce Replace with the owner. RemoveOwners produces Skip. For
        /// example, with AddOwnersExceptDbo, owner "sales" gets Replace and "dbo" keeps
        /// defaultParam. A mapped owner takes precedence over the real one.
        /// </summary>
        internal static ObjectNameHandlingParameters GetObjectNameHandlingParamsForSync(ISqlObject obj, ObjectNameHandlingParameters defaultParam)
        {
            // 0 keeps defaultParam, 1 adds owners and 2 removes them.
            int optionType = 0;//NOACTION
            if (obj.Formater.Options.ManageOwners && obj.Formater.Options.ScriptType == ObjectScriptType.Schema)
            {
                // If the options are not the concrete Options type, the cast yields null, no case
                // matches and defaultParam is returned.
                switch ((obj.Formater.Options as Options.Options)?.IncludingOwnersType)
                {
                    case IncludingOwners.AddOwners:
                        optionType = 1;
                        break;
                    case IncludingOwners.AddOwnersExceptOwner:
                        // Owner is added only when it differs from the formatter's current user.
                        if (obj.Owner != obj.Formater.CurrentUser)
                        {
                            optionType = 1;
                        }
                        break;
                    case IncludingOwners.AddOwnersExceptDbo:
                        if (obj.Owner != "dbo")
                        {
                            optionType = 1;
                        }
                        break;
                    case IncludingOwners.RemoveOwners:
                        optionType = 2;
                        break;
                }
            }

            ObjectNameHandlingParameters namesParams;
            switch (optionType)
            {
                case 1://ADD
                    namesParams = new ObjectNameHandlingParameters
                    {
                        Including = IncludingType.Replace,
                        Delimiter = QuoteType.None,
                        Rule = DelimitingRule.Needed,
                        ObjectOwnerSchema = !string.IsNullOrEmpty(obj.MappedOwner) ? obj.MappedOwner : obj.Owner,
                        ObjectName = obj.Name
                    };
                    break;
                case 2://DELETE
                    namesParams = new ObjectNameHandlingParameters
                    {
                        Including = IncludingType.Skip,
                        Delimiter = QuoteType.None,
                        Rule = DelimitingRule.Needed,
                        ObjectOwnerSchema = !string.IsNullOrEmpty(obj.MappedOwner) ? obj.MappedOwner : obj.Owner,
                        ObjectName = obj.Name
                    };
                    break;
                default:
                    namesParams = defaultParam;
                    break;
            }

            return namesParams;
        }

        /// <summary>
        /// The default parameters depend on mapping. When the parent is mapped to a different
        /// owner, it uses Skip with the mapped owner; otherwise it uses None with the current
        /// owner. GetObjectNameHandlingParamsForSync may then replace this with add or remove
        /// behavior.
        /// </summary>
        internal static string ManageOwners(SqlBody obj)
        {
            ObjectNameHandlingParameters defaultParam = new ObjectNameHandlingParameters
            {
                Delimiter = QuoteType.None,
                Rule = DelimitingRule.Needed
            };

            if (!string.IsNullOrEmpty(obj.Parent.MappedOwner) && obj.Parent.Owner != obj.Parent.MappedOwner)
            {
                defaultParam.Including = IncludingType.Skip;
                defaultParam.ObjectOwnerSchema = obj.Parent.MappedOwner;
            }
            else
            {
                defaultParam.Including = IncludingType.None;
                defaultParam.ObjectOwnerSchema = obj.Parent.Owner;
            }

            defaultParam.ObjectName = obj.Parent.Name;

            var namesParams = GetObjectNameHandlingParamsForSync(obj.Parent, defaultParam);

            return ReformatBodyInSqlObject(obj, namesParams, obj.Formater.Options.AddWithEncryption);
        }

        /// <summary>
        /// Main normalization path for a body. Owner handling always runs. Comment cutting and
        /// blank reduction apply only to Comparison scripts with IgnoreOptions off, and comments go
        /// first for the same reason as in FormatBodyForComparison.
        /// </summary>
        internal static string OptedBody(SqlBody obj, ObjectScriptType ScriptType)
        {
            string script = ManageOwners(obj);

            if (IgnoreComments(obj) && !obj.Formater.Options.IgnoreOptions && ScriptType == ObjectScriptType.Comparison)
            {
                script = CutComments(script, CommentsCompatibilityLevel(ServerVersion(obj)));
            }

            if (obj.Formater.Options.IgnoreSpace && !obj.Formater.Options.IgnoreOptions && ScriptType == ObjectScriptType.Comparison)
            {
                ReduceBlanks(obj.Formater, ref script);
            }
            // The final trim removes one trailing line break so bodies that differ only in a last
            // newline compare equal.
            return TrimLastCr(script);
        }

        /// <summary>
        /// Returns the start of the last non-overlapping ordinal occurrence that begins before
        /// position, or -1. For example, "--" in "a--b--c" with position 4 gives 1, since the match
        /// at 4 does not begin before 4.
        /// </summary>
        private static int LastIndexOf(string subString, string inputString, int position)
        {
            int Found = -1;
            int CurIndex = 0;
            while (CurIndex < position)
            {
                CurIndex = inputString.IndexOf(subString, CurIndex, StringComparison.Ordinal);
                if (CurIndex < 0)
                {
                    break;
                }
                else if (CurIndex < position)
                {
                    Found = CurIndex;
                    // Searching resumes after the whole match, so occurrences never overlap: "---"
                    // yields 0, not 1.
                    CurIndex += subString.Length;
                }
            }

            return Found;
        }

        /// <summary>
        /// Reports whether position falls inside the last block comment or line comment opened
        /// before it. It returns false for a position outside the string.
        /// </summary>
        private static bool IsPositionInsideComments(int position, string inputScript)
        {
            if (position < 0 || position > inputScript.Length - 1)
                return false;

            //looking for block comments
            int Lastnonblock = LastIndexOf("/*", inputScript, position);
            if (Lastnonblock >= 0)
            {
                int FirstnonBlock = inputScript.IndexOf("*/", Lastnonblock, StringComparison.Ordinal);
                if (FirstnonBlock > position)
                {
                    return true;
                }
            }

            Lastnonblock = LastIndexOf("--", inputScript, position);
            if (Lastnonblock >= 0)
            {
                // Likewise, a "--" on the last line with no line break after it is not reported as
                // inside.
                int FirstnonBlock = inputScript.IndexOfAny("\r\n".ToCharArray(), Lastnonblock);
                if (FirstnonBlock > position)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Case-insensitive search that returns the index just past the match, or -1. The inner
        /// loop stops at the end of str, so a match cut off there still counts, and the result can
        /// exceed str.Length. ReplaceCreateByAlter's loop test then ends its scan.
        /// </summary>
        private static int FindChar(string str, string findPart, int startPos)
        {
            int inputSize = str.Length;
            for (; startPos < inputSize; startPos++)
            {
                if (Char.ToUpper(str[startPos]) == Char.ToUpper(findPart[0]))
                {
                    bool found = true;
                    for (int i = 1; i < findPart.Length && startPos + i < inputSize; i++)
                    {
                        if (Char.ToUpper(str[startPos + i]) != Char.ToUpper(findPart[i]))
                        {
                            found = false;
                            break;
                        }
                    }
                    if (found)
                    {
                        return startPos + findPart.Length;//case Match found
                    }
                }
            }

            return -1;//case no match
        }

        /// <summary>
        /// This method will replace first CREATE token into first ALTER
        /// and even though still need to parse body further. 
        /// </summary>
        /// <param name="inputScript">object body</param>
        /// <returns></returns>
        internal static string ReplaceCreateByAlter(string inputScript)
        {
            // Index of the 'C' to replace. Staying negative keeps the scan going.
            int charToModify = -1;//no replace performed
            int posScript = 0;
            int scriptLen = inputScript.Length;

            // FindChar returns -1 when a comment never ends, which stops the scan with nothing
            // replaced.
            while (posScript >= 0 && posScript < scriptLen && charToModify < 0)
            {
                char ch = inputScript[posScript++];
                switch (ch)
                {
                    case '-': // oneline comment?
                        // For "--", the scan jumps past the next "\n" so the rest of the line is
                        // ignored.
                        if (posScript < scriptLen && inputScript[posScript++] == '-')
                        {
                            //okay one line comment
                            posScript = FindChar(inputScript, "\n", posScript);
                        }
                        break;
                    case '/':
                        if (posScript < scriptLen && inputScript[posScript++] == '*')
                        {
                            //okay multiline comment
                            posScript = FindChar(inputScript, "*/", posScript);
                        }
                        break;
                    case 'c': 
                        //we found letter c, let's see it might be create
                    case 'C':
                        {
                            const string createKeyword = "CREATE";

                            // Requires six characters from the 'C' onward before comparing the
                            // rest of the keyword.
                            bool correctMatch = posScript - 1 + createKeyword.Length <= scriptLen;
                            for (int i = 1; correctMatch && i < createKeyword.Length && posScript + i - 1 < scriptLen; i++)
                            {
                                if (Char.ToUpper(inputScript[posScript + i - 1]) != Char.ToUpper(createKeyword[i]))
                                {
                                    //no match
                                    correctMatch = false;
                                    break;
                                }
                            }

                            if (correctMatch)
                            {
                                //0-based index of 'C', as the position was already increased
                                charToModify = posScript - 1;
                            }
                            break;
                        }
                }
            }

            // The six characters of CREATE are replaced by the five of ALTER, so the text after
            // the keyword is unchanged.
            if (charToModify >= 0)
            {
                return inputScript.Substring(0, charToModify)
                       + "ALTER"
                       + inputScript.Substring(charToModify + "CREATE".Length);
            }
            // No CREATE was found outside comments, so the script is logged and returned
            // unchanged.
            Logger.Warning("ReplaceCreateByAlter didn't detect CREATE statement:{0}", inputScript);
            return inputScript;
        }
    }

    /// <summary>
    /// Localized action labels for top-level objects. The values are read once from GuiStrings when
    /// the class is first initialized, so later changes to what GuiStrings returns are not seen.
    /// </summary>
    internal abstract class ScriptActionDescription
    {
        public static readonly string Create = GuiStrings.ActionCreate;
        public static readonly string Alter = GuiStrings.ActionAlter;
        public static readonly string Drop = GuiStrings.ActionDrop;
        public static readonly string Add = GuiStrings.ActionAdd;//non subObjects
        public static readonly string Bind = GuiStrings.ActionBind;
        public static readonly string Unbind = GuiStrings.ActionUnbind;
        public static readonly string Rebuild = GuiStrings.ActionRebuild;
        public static readonly string Enable = GuiStrings.ActionEnable;//non subObjects
        public static readonly string Disable = GuiStrings.ActionDisable;//non subObjects
        public static readonly string Rename = GuiStrings.ActionRename;
        public static readonly string RenameTwice = GuiStrings.ActionRenameTwice;
        public static readonly string ChangeRowGuid = GuiStrings.ActionChangeROWGUIDCOL;
        public static readonly string AlterAuthorization = GuiStrings.ActionAlterAuthorizationFor;//non subObjects
        public static readonly string DropRoleMembers = GuiStrings.ActionDropMembersFor;//non subObjects
        public static readonly string SyncRoleMembers = GuiStrings.ActionAddVMembersFor;//non subObjects
    }

    /// <summary>
    /// Sub-object variants of the same labels, whose resources carry "on", "to" or "from" forms.
    /// AlterAuthorization reuses the same resource as the top-level class.
    /// </summary>
    internal abstract class ScriptActionDescriptionForSubObjects
    {
        public static readonly string Create = GuiStrings.ActionCreateOn;
        public static readonly string Alter = GuiStrings.ActionAlterOn;
        public static readonly string Drop = GuiStrings.ActionDropFrom;
        public static readonly string Add = GuiStrings.ActionAddTo;
        public static readonly string Bind = GuiStrings.ActionBindTo;
        public static readonly string Unbind = GuiStrings.ActionUnbindFrom;
        public static readonly string Rebuild = GuiStrings.ActionRebuildOn;
        public static readonly string Enable = GuiStrings.ActionEnableOn;
        public static readonly string Disable = GuiStrings.ActionDisableOn;
        public static readonly string Rename = GuiStrings.ActionRenameOn;
        public static readonly string RenameTwice = GuiStrings.ActionRenameOnTwice;
        public static readonly string ChangeRowGuid = GuiStrings.ActionChangeROWGUIDCOLOn;
        public static readonly string AlterAuthorization = GuiStrings.ActionAlterAuthorizationFor;//non subObjects
        public static readonly string ChangeDisabledState = GuiStrings.ActionChangeCheckStateForOn;
    }
}
