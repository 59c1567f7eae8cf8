/*
 * Exports server messages, or text already gathered, to a file whose format is picked by its
 * extension. The messages are joined into one string, loaded into a RichEditControl and saved by
 * the action that matches the extension. m_formats lists the same extensions for validation and
 * for the dialog filter. Callers should call IsExtensionValid before SaveResults, because an
 * unknown extension throws there.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using DevExpress.XtraRichEdit;
using DevExpress.XtraRichEdit.API.Native;
using SelsaRen.Common.Db;
using System.Windows.Forms;

namespace SelsaRen.Diff.Shared.Common
{
    /// <summary>
    /// Exports message text to a file whose format comes from the extension; m_formats also drives
    /// the save dialog filter.
    /// </summary>
    class ExecutionResultsReporter
    {
        /// <summary>
        /// The comparer ignores case, so ".TXT" is valid. These keys must match the ones in
        /// SaveResults, or a valid extension would throw KeyNotFoundException there.
        /// </summary>
        private static Dictionary<string, string> m_formats = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
            {
                {".txt", "Text file"},
                {".docx", "Word document"},
                {".html", "HTML page" },
                {".pdf", "PDF document" }
            };

        public static bool IsExtensionValid(string filePath)
        {
            // GetExtension keeps the dot and returns an empty string when the path has no
            // extension, so such a path is reported invalid.
            var ext = Path.GetExtension(filePath);
            return m_formats.ContainsKey(ext);
        }

        public static void SaveResults(IEnumerable<BaseServerMessage> msgs, string filePath)
        {
            // An empty sequence writes no file at all.
            if (!msgs.Any())
                return;

            // format messages
            string messages = msgs.Select(m => m.Message)
                .Aggregate<string, string>(null, (x, y) => x = x + y + System.Environment.NewLine);

            // Each message is followed by a newline, the last one included: "a" and "b" give "a",
            // newline, "b", newline. The null seed adds nothing, because concatenating null yields
            // an empty string.
            SaveResults(messages, filePath);
        }

        public static void SaveResults(string messages, string filePath)
        {
            // create rich text control and add messages
            var richEdit = new RichEditControl();
            richEdit.ActiveViewType = RichEditViewType.Simple;
            // The text must be set before saving, because the save reads it from the control.
            richEdit.Text = messages;

            SaveResults(richEdit, filePath);
        }

        public static void SaveResults(RichEditControl richEditControl, string filePath)
        {
            // The actions capture richEditControl, so this table is built again on each call.
            var saveDictionary = new Dictionary<string, Action<string>>(StringComparer.OrdinalIgnoreCase)
                {
                    {".txt", (s) => richEditControl.SaveDocument(s, DocumentFormat.PlainText) },
                    {".docx", (s) => richEditControl.SaveDocument(s, DocumentFormat.OpenXml) },
                    {".html", (s) => richEditControl.SaveDocument(s, DocumentFormat.Html) },
                    {".pdf", (s) => richEditControl.ExportToPdf(s) }
                };

            var ext = Path.GetExtension(filePath);
            // An unknown extension throws KeyNotFoundException, so check with IsExtensionValid
            // first.
            saveDictionary[ext](filePath);
        }

        public static string GetSaveDialogFilter()
        {
            // Gives "Text file|*.txt|Word document|*.docx|...", in the order of the dictionary
            // entries.
            return m_formats.Select(f => string.Format("{0}|*{1}", f.Value, f.Key))
                .Aggregate((x, y) => x = x + "|" + y);
        }
    }
}
