/*
 * Builds the SQL comment and Print lines that annotate generated synchronization scripts, each one
 * gated by a suppression flag in the options. Plain-text helpers produce single-line comments,
 * Print statements and a per-object banner. The action-based overloads first turn a
 * ScriptActionType and an ICommentableObject into summary text, using a format table that the
 * static constructor fills. ProcessSummary records that text in the project's summaries and also
 * writes it to the script as a comment and a Print.
 */
using System;
using System.Collections;
using System.Text;
using SelsaRen.Common.Scripting;

using SelsaRen.Diff.Shared.Engine.Helper;


namespace SelsaRen.Diff.Shared.Engine.Comments
{
    public abstract class CommentsHelper
    {
        /// <summary>
        /// Maps twelve ScriptActionType values to format strings that receive the object class name
        /// as {0} and the object name as {1}; the static constructor fills it and GetSummary reads
        /// it.
        /// </summary>
        private static Hashtable TopObjectsComments = new Hashtable();
        /// <summary>
        /// Maps the same twelve actions to the sub-object description strings.
        /// </summary>
        private static Hashtable SubObjectsComments = new Hashtable();

        /// <summary>
        /// Separator text, written as its own comment line above and below the object header.
        /// </summary>
        public static readonly string CommentLine = "=======================================================";
        /// <summary>
        /// Format string that GetScriptHeaderForObject fills with the object class name and the
        /// object name.
        /// </summary>
        public static readonly string CommentSyncScriptFor = Properties.strings.SynchronizationScriptFor;

        // Methods
        public static string GetCommentForEqualObjects(Engine.Options.Options options, string objectName)
        {
            // SuppressMessagesForEqual is checked first and on its own silences this message;
            // otherwise the text still passes through GetComment, so SuppressComments can also
            // remove it.
            if (options.SuppressMessagesForEqual)
                return "";
            System.Text.StringBuilder comment = new System.Text.StringBuilder();
            comment.AppendFormat(Properties.strings.SynchronizationSkippedFor, objectName);
            return GetComment(options, comment.ToString());
        }
        /// <summary>
        /// Builds the banner that opens each object's script: separator, header and separator as
        /// comment lines, then the header as a Print statement. Each part follows its own
        /// suppression flag, so with comments suppressed and prints on, only the Print line
        /// remains.
        /// </summary>
        public static string GetScriptHeaderForObject(Engine.Options.Options options, string objectName, SqlObjClass objectClass)
        {
            System.Text.StringBuilder commentHeader = new System.Text.StringBuilder("");
            commentHeader.AppendFormat(CommentSyncScriptFor, SqlHelper.SqlObjClassName(objectClass), objectName);

            System.Text.StringBuilder script = new System.Text.StringBuilder("");
            script.Append(GetComment(options, CommentLine));
            script.Append(GetComment(options, commentHeader.ToString()));
            script.Append(GetComment(options, CommentLine));
            // Only the Print copy has its single quotes doubled; the comment copies above use the
            // raw header.
            script.Append(GetPrint(options, commentHeader.ToString().Replace("'", "''")));
            // When every part was suppressed the builder is empty and no blank line is added, so a
            // fully silenced header adds nothing to the script.
            if (script.Length > 0)
                script.Append("\r\n");
            return script.ToString();
        }
        public static string GetPrint(Engine.Options.Options options, string printText)
        {
            if (options.SuppressPrintStatements)
                return "";
            System.Text.StringBuilder print = new System.Text.StringBuilder();
            // The text goes through SqlHelper.SqlQuoted and is placed after Print, and each
            // statement ends with CRLF.
            print.AppendFormat("Print {0}\r\n", SqlHelper.SqlQuoted(printText));
            return print.ToString();
        }
        public static string GetComment(Engine.Options.Options options, string commentText)
        {
            if (options.SuppressComments)
                return "";

            System.Text.StringBuilder comment = new System.Text.StringBuilder();
            // CRLF pairs are removed so that a multi-line message stays on a single -- line; for
            // example "a\r\nb" becomes "-- ab".
            comment.AppendFormat("-- {0}\r\n", commentText.Replace("\r\n", ""));
            return comment.ToString();
        }
        public static string GetCommentAndPrint(Engine.Options.Options options, string text)
        {
            // The comment comes first, then the Print; each half obeys its own suppression flag,
            // so either one may be empty.
            return GetComment(options, text) + GetPrint(options, text);
        }
        public static void ProcessSummary(CoreProject currentProject, ref System.Text.StringBuilder script, string text)
        {
            // The text is recorded in the project's summaries before the suppression flags are
            // consulted, so it is kept even when nothing is written to the script.
            currentProject.Summaries.Add(text);
            // for the summary add comment and print
            script.Append(GetComment(currentProject.Options, text));
            script.Append(GetPrint(currentProject.Options, text));
            // The test covers the whole builder, not only what was appended here, so a script that
            // already had content still gets a CRLF even when both the comment and the print were
            // suppressed.
            if (script.Length > 0)
                script.Append("\r\n");
        }
        public static void ProcessSummary(CoreProject currentProject, ref System.Text.StringBuilder script, string text,
            ObjectScriptType ScriptType)
        {
            // For any other script type nothing happens: the summary is neither recorded nor
            // written.
            if (ObjectScriptType.Definition == ScriptType)
                ProcessSummary(currentProject, ref script, text);
        }

        public static string GetMultiLineComment(string commentText)
        {
            System.Text.StringBuilder comment = new System.Text.StringBuilder();
            // No options are taken, so this block is produced whatever SuppressComments says; CRLF
            // pairs in the text are removed as in GetComment.
            comment.AppendFormat("/*\r\n{0}\r\n*//*\r\n", commentText.Replace("\r\n", ""));
            return comment.ToString();
        }

        /// <summary>
        /// Returns a lowercase display name for eleven object classes, with UserDefinedType shown
        /// as "data type"; any other class, such as Schema, throws ECaseException.
        /// </summary>
        internal static string CommentableClassName(SqlObjClass ObjClass)
        {
            switch (ObjClass)
            {
                case SqlObjClass.Table:
                    return "table";
                case SqlObjClass.Function:
                    return "function";
                case SqlObjClass.Procedure:
                    return "procedure";
                case SqlObjClass.View:
                    return "view";
                case SqlObjClass.Trigger:
                    return "trigger";
                case SqlObjClass.User:
                    return "user";
                case SqlObjClass.Role:
                    return "role";
                case SqlObjClass.Rule:
                    return "rule";
                case SqlObjClass.Default:
                    return "default";
                case SqlObjClass.ApplicationRole:
                    return "application role";
                case SqlObjClass.UserDefinedType:
                    return "data type";
                default:
                    throw new ECaseException(ObjClass);
            }
        }

        /// <summary>
        /// The action must be one of the twelve keys added in the static constructor; for any other
        /// action the Hashtable lookup yields null and AppendFormat throws ArgumentNullException.
        /// The object's CommentableObjectClassName and CommentableName are passed as arguments {0}
        /// and {1}.
        /// </summary>
        internal static string GetSummary(ScriptActionType action, ICommentableObject objectToProcess) 
        {
            System.Text.StringBuilder summary = new System.Text.StringBuilder();
            summary.AppendFormat((string)TopObjectsComments[action], objectToProcess.CommentableObjectClassName, objectToProcess.CommentableName);
            return summary.ToString();
        }
        /// <summary>
        /// Wraps the action summary in a Print statement, subject to SuppressPrintStatements.
        /// </summary>
        internal static string GetPrint(Options.Options options, ScriptActionType action, ICommentableObject objectToProcess)
        {
            return GetPrint(options, GetSummary(action, objectToProcess));
        }
        /// <summary>
        /// Emits the same summary text as the Print overload above, but as a -- comment line,
        /// subject to SuppressComments.
        /// </summary>
        internal static string GetComment(Options.Options options, ScriptActionType action, ICommentableObject objectToProcess)
        {
            return GetComment(options, GetSummary(action, objectToProcess));
        }

        /// <summary>
        /// Multi-line form of the same summary text; like the string overload, it ignores the
        /// options.
        /// </summary>
        internal static string GetMultiLineComment(ScriptActionType action, ICommentableObject objectToProcess)
        {
            return GetMultiLineComment(GetSummary(action, objectToProcess));
        }
        // Constructors
        static CommentsHelper()
        {
            // Runs once before the class is first used, so both tables are filled before any
            // GetSummary call; Hashtable.Add throws on a repeated key, so each action can appear
            // only once per table.
            TopObjectsComments.Add(ScriptActionType.Create, ScriptActionDescription.Create);
            TopObjectsComments.Add(ScriptActionType.Alter, ScriptActionDescription.Alter);
            TopObjectsComments.Add(ScriptActionType.Drop, ScriptActionDescription.Drop);
            TopObjectsComments.Add(ScriptActionType.Add, ScriptActionDescription.Add);
            TopObjectsComments.Add(ScriptActionType.Bind, ScriptActionDescription.Bind);
            TopObjectsComments.Add(ScriptActionType.Unbind, ScriptActionDescription.Unbind);
            TopObjectsComments.Add(ScriptActionType.Rebuild, ScriptActionDescription.Rebuild);
            TopObjectsComments.Add(ScriptActionType.Enable, ScriptActionDescription.Enable);
            TopObjectsComments.Add(ScriptActionType.Disable, ScriptActionDescription.Disable);
            TopObjectsComments.Add(ScriptActionType.Rename, ScriptActionDescription.Rename);
            TopObjectsComments.Add(ScriptActionType.RenameTwice, ScriptActionDescription.RenameTwice);
            TopObjectsComments.Add(ScriptActionType.ChangeRowGuid, ScriptActionDescription.ChangeRowGuid);

            SubObjectsComments.Add(ScriptActionType.Create, ScriptActionDescriptionForSubObjects.Create);
            SubObjectsComments.Add(ScriptActionType.Alter, ScriptActionDescriptionForSubObjects.Alter);
            SubObjectsComments.Add(ScriptActionType.Drop, ScriptActionDescriptionForSubObjects.Drop);
            SubObjectsComments.Add(ScriptActionType.Add, ScriptActionDescriptionForSubObjects.Add);
            SubObjectsComments.Add(ScriptActionType.Bind, ScriptActionDescriptionForSubObjects.Bind);
            SubObjectsComments.Add(ScriptActionType.Unbind, ScriptActionDescriptionForSubObjects.Unbind);
            SubObjectsComments.Add(ScriptActionType.Rebuild, ScriptActionDescriptionForSubObjects.Rebuild);
            SubObjectsComments.Add(ScriptActionType.Enable, ScriptActionDescriptionForSubObjects.Enable);
            SubObjectsComments.Add(ScriptActionType.Disable, ScriptActionDescriptionForSubObjects.Disable);
            SubObjectsComments.Add(ScriptActionType.Rename, ScriptActionDescriptionForSubObjects.Rename);
            SubObjectsComments.Add(ScriptActionType.RenameTwice, ScriptActionDescriptionForSubObjects.RenameTwice);
            SubObjectsComments.Add(ScriptActionType.ChangeRowGuid, ScriptActionDescriptionForSubObjects.ChangeRowGuid);
        }
    }
}
