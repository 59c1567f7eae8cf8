using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using SelsaRen.Common.UI.Classes;

namespace SelsaRen.Common.MergeDiff.UI.Classes
{
    /// <summary>
    /// Colours the syntax of the texts in the panes of the script comparison session
    /// (<see cref="Elements.MergedSessionUI"/>): keywords, comments, strings, and XML tags.
    /// </summary>
    public static class SyntaxHighlighter
    {
        /// <summary>
        /// s_sqlKeywords matches these only as whole words, in any case, so SELECTED or MYTABLE are
        /// not coloured.
        /// </summary>
        private const string SqlKeywords = @"ADD|ALL|ALTER|AND|ANY|AS|ASC|AUTHORIZATION|BEGIN|BETWEEN|BIGINT|BINARY|BIT|BREAK|BY|CASCADE|CASE|CATCH|CHAR|CHECK|CLUSTERED|COLLATE|COLUMN|COMMIT|CONSTRAINT|CONTINUE|CREATE|CROSS|CURSOR|DATABASE|DATE|DATETIME|DATETIME2|DECIMAL|DECLARE|DEFAULT|DELETE|DESC|DISTINCT|DROP|ELSE|END|EXEC|EXECUTE|EXISTS|FLOAT|FOR|FOREIGN|FROM|FULL|FUNCTION|GO|GRANT|GROUP|HAVING|IDENTITY|IF|IN|INDEX|INNER|INSERT|INT|INTO|IS|JOIN|KEY|LEFT|LIKE|MONEY|NCHAR|NOCHECK|NONCLUSTERED|NOT|NULL|NUMERIC|NVARCHAR|OBJECT_ID|OFF|ON|OR|ORDER|OUTER|OUTPUT|PRIMARY|PRINT|PROC|PROCEDURE|REFERENCES|RETURN|RETURNS|REVOKE|RIGHT|ROLLBACK|SCHEMA|SELECT|SET|SMALLINT|TABLE|THEN|TINYINT|TRAN|TRANSACTION|TRIGGER|TRUNCATE|TRY|TYPE|UNION|UNIQUE|UNIQUEIDENTIFIER|UPDATE|USE|VALUES|VARBINARY|VARCHAR|VIEW|WHEN|WHERE|WHILE|WITH|XML";

        private static readonly Regex s_sqlKeywords = new Regex(@"\b(" + SqlKeywords + @")\b", RegexOptions.IgnoreCase | RegexOptions.Compiled);
        /// <summary>
        /// N marks a Unicode literal. A doubled quote stays inside the match, so 'it''s' is one
        /// string.
        /// </summary>
        private static readonly Regex s_sqlStrings = new Regex(@"N?'([^']|'')*'", RegexOptions.Compiled);
        private static readonly Regex s_sqlComments = new Regex(@"--[^\n]*|/\*.*?\*/", RegexOptions.Singleline | RegexOptions.Compiled);
        private static readonly Regex s_xmlTags = new Regex(@"</?[\w:.-]+|/?>", RegexOptions.Compiled);
        /// <summary>
        /// The lookahead colours a name only when = follows it directly, and the = itself keeps its
        /// colour.
        /// </summary>
        private static readonly Regex s_xmlAttributes = new Regex(@"\b[\w:.-]+(?==)", RegexOptions.Compiled);
        private static readonly Regex s_xmlValues = new Regex(@"""[^""]*""", RegexOptions.Compiled);
        private static readonly Regex s_xmlComments = new Regex(@"<!--.*?-->", RegexOptions.Singleline | RegexOptions.Compiled);

        /// <summary>The language of the left pane.</summary>
        public static SyntaxHighlightLanguage LeftLanguage { get; set; }

        /// <summary>The language of the right pane.</summary>
        public static SyntaxHighlightLanguage RightLanguage { get; set; }

        /// <summary>
        /// Colours both panes of the session by their languages.
        /// </summary>
        public static void SyntaxHighlightAllTextViewers()
        {
            if (!Elements.IsInitialized)
            {
                return;
            }
            TextDifferencesUI panes = Elements.MergedSessionUI.TextDifferenceUI;
            Highlight(panes.LeftTextViewer, LeftLanguage);
            Highlight(panes.RightTextViewer, RightLanguage);
        }

        /// <summary>
        /// Colours the text of a pane by a language (the backgrounds that mark differences stay).
        /// </summary>
        public static void Highlight(RichTextBox viewer, SyntaxHighlightLanguage language)
        {
            string text = viewer.Text;
            int selectionStart = viewer.SelectionStart;
            int selectionLength = viewer.SelectionLength;
            // Resetting everything to ForeColor first clears the colours of a previous pass.
            viewer.SelectAll();
            viewer.SelectionColor = viewer.ForeColor;
            // Passes run in order and a later one overwrites an earlier one. Comments, coloured
            // last, stay green over keywords inside them: '-- SELECT' is all green.
            switch (language)
            {
                case SyntaxHighlightLanguage.Text:
                    break;
                case SyntaxHighlightLanguage.XML:
                    Colour(viewer, s_xmlTags.Matches(text), Color.Blue);
                    Colour(viewer, s_xmlAttributes.Matches(text), Color.Red);
                    Colour(viewer, s_xmlValues.Matches(text), Color.DarkBlue);
                    Colour(viewer, s_xmlComments.Matches(text), Color.Green);
                    break;
                // Any language other than Text and XML is coloured as SQL.
                default:
                    Colour(viewer, s_sqlKeywords.Matches(text), Color.Blue);
                    Colour(viewer, s_sqlStrings.Matches(text), Color.Red);
                    Colour(viewer, s_sqlComments.Matches(text), Color.Green);
                    break;
            }
            // Colouring moves the selection, so the user's selection is put back.
            viewer.Select(selectionStart, selectionLength);
        }

        private static void Colour(RichTextBox viewer, MatchCollection matches, Color color)
        {
            foreach (Match match in matches)
            {
                viewer.Select(match.Index, match.Length);
                viewer.SelectionColor = color;
            }
        }
    }
}
