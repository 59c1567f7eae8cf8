/*
 * Saves a list of server messages, or plain text, to a file whose format is picked by the file
 * extension. The message overload joins the texts and passes them to the string overload. That
 * overload loads the text into a RichEditControl in simple view, and the control overload writes
 * it out through a handler keyed by extension. IsExtensionValid and GetSaveDialogFilter both read
 * the same four extensions as that handler table.
 */
using System.Collections.Generic;
using SelsaRen.Common.Db;
using System.IO;
using System.Linq;
using System;
using DevExpress.XtraRichEdit;

namespace SelsaRen.Diff.Common
{
   class ExecutionResultsReporter
   {
      /// <summary>
      /// Keys are compared case-insensitively, so "Report.PDF" is valid and is saved by the ".pdf"
      /// handler.
      /// </summary>
      private static Dictionary<string, string> m_formats = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase) {
      { ".txt", "Text file" },
      { ".docx", "Word document" },
      { ".html", "HTML page" },
      { ".pdf" , "PDF document" }};

      public static bool IsExtensionValid(string filePath)
      {
         // Path.GetExtension keeps the leading dot and takes only the last extension, so
         // "a.tar.pdf" gives ".pdf"; a name with no extension gives an empty string and the result
         // is false.
         string extension = Path.GetExtension(filePath);

         return m_formats.ContainsKey(extension);
      }

      public static void SaveResults(IEnumerable<SQLServerMessage> msgs, string filePath)
      {
         // Aggregate without a seed throws on an empty sequence, so an empty message list returns
         // here and no file is created.
         if (!msgs.Any())
         {
            return;
         }

         // The separator is added only between messages, so the last message has no trailing
         // newline; for messages "a" and "b" the text is "a" + newline + "b".
         string results = msgs.Select(m => m.Message).Aggregate((x, y) => x + Environment.NewLine + y);

         SaveResults(results, filePath);
      }

      public static void SaveResults(string messages, string filePath)
      {
         RichEditControl richEditControl = new RichEditControl();
         richEditControl.ActiveViewType = DevExpress.XtraRichEdit.RichEditViewType.Simple;
         richEditControl.Text = messages;

         SaveResults(richEditControl, filePath);
      }

      public static void SaveResults(RichEditControl richEditControl, string filePath)
      {
         Dictionary<string, Action<string>> formatHandlers = new Dictionary<string, Action<string>>(StringComparer.OrdinalIgnoreCase)
         {
            { ".txt", s => richEditControl.SaveDocument(s, DevExpress.XtraRichEdit.DocumentFormat.PlainText) },
            { ".docx", s => richEditControl.SaveDocument(s, DevExpress.XtraRichEdit.DocumentFormat.OpenXml) },
            { ".html", s => richEditControl.SaveDocument(s, DevExpress.XtraRichEdit.DocumentFormat.Html) },
            { ".pdf", s => richEditControl.ExportToPdf(s) }
         };

         string extension = Path.GetExtension(filePath);
         // An extension outside the four keys makes the indexer throw KeyNotFoundException, so
         // IsExtensionValid is the check to run first.
         formatHandlers[extension](filePath);
      }

      public static string GetSaveDialogFilter()
      {
         // Each entry becomes "label|*ext" and entries are joined with "|", e.g. "Text
         // file|*.txt|Word document|*.docx", in the dictionary's enumeration order.
         return m_formats.Select(f => f.Value + "|*" + f.Key).Aggregate((x, y) => x += "|" + y);
      }
   }
}
