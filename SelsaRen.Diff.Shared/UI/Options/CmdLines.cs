using System;
using System.IO;
using System.Text;
using SelsaRen.Common.UI.Classes;

namespace SelsaRen.Diff.Shared.UI.Options
{
    /// <summary>
    /// Temp file names and argument building for the external compare viewer.
    /// </summary>
    public static class CmdLines
    {
        /// <summary>
        /// GetDDLScriptFileName
        /// </summary>
        public static string ScriptDDLFileName
        {
            get
            {
                // This is a fixed name, so every caller shares one file and a later write replaces
                // an earlier one.
                return Path.Combine(Path.GetTempPath(), "ScriptDDL.sql");
            }
        }

        /// <summary>
        /// GetScriptFileName1
        /// </summary>
        public static string ScriptFileName1
        {
            get
            {
                // GetTempFileName creates an empty ".tmp" file on disk and the ".sql" name is a
                // second file beside it. Each read therefore leaves one stray temp file.
                return Path.GetTempFileName() + ".sql";
            }
        }

        /// <summary>
        /// GetScriptFileName2
        /// </summary>
        public static string ScriptFileName2
        {
            get
            {
                return Path.GetTempFileName() + ".sql";
            }
        }

        /// <summary>
        /// Generates command line arguments for comparision using external program from options
        /// </summary>
        /// <param name="scriptFileName1">Source script file name</param>
        /// <param name="scriptFileName2">Destination script file name</param>
        /// <param name="name1">Source script name</param>
        /// <param name="name2">Destination script name</param>
        /// <param name="language">Highlight language for external viewer with syntax highlighting</param>
        /// <returns>Command line arguments</returns>
        public static string GetDiffViewerArguments(string scriptFileName1,
            string scriptFileName2,
            string name1,
            string name2,
            SyntaxHighlightLanguage language = SyntaxHighlightLanguage.TSQL)
        {
            // Uses the argument template the user configured in the options.
            return GetDiffViewerArguments(GuiOptions.Instance.DiffViewerArguments,
                scriptFileName1,
                scriptFileName2,
                name1,
                name2,
                language);
        }

        /// <summary>
        /// Generates command line arguments for comparision using external program
        /// </summary>
        /// <param name="s">Command line argument template with marked up tokens for replacement</param>
        /// <param name="filename1">Source script file name</param>
        /// <param name="filename2">Destination script file name</param>
        /// <param name="name1">Source script name</param>
        /// <param name="name2">Destination script name</param>
        /// <param name="language">Highlight language for external viewer with syntax highlighting</param>
        /// <returns></returns>
        public static string GetDiffViewerArguments(string s,
            string filename1,
            string filename2,
            string name1,
            string name2,
            SyntaxHighlightLanguage language = SyntaxHighlightLanguage.TSQL
            )
        {
            // Replaces %filepath1%, %filepath2%, %objectname1% and %objectname2% in the template.
            // Tokens that are absent are ignored. For example, "%filepath1% %filepath2%" with
            // "a.sql" and "b.sql" and SQL gives "a.sql b.sql SQL".
            var sb = new StringBuilder(s);
            sb.Replace("%filepath1%", filename1);
            sb.Replace("%filepath2%", filename2);
            // A missing name is shown as "Source" or "Destination" so the viewer's pane titles are
            // never blank.
            if (string.IsNullOrEmpty(name1))
            {
                sb.Replace("%objectname1%", "Source");
            }
            else
            {
                sb.Replace("%objectname1%", name1);
            }

            if (string.IsNullOrEmpty(name2))
            {
                sb.Replace("%objectname2%", "Destination");
            }
            else
            {
                sb.Replace("%objectname2%", name2);
            }

            // The language enum name is always appended last, whatever the template contains.
            sb.Append(" " + language);

            return sb.ToString();
        }
    }
}
