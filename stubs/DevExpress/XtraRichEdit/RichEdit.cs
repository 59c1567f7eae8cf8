// Stand-in for the DevExpress WinForms suite (DevExpress.XtraRichEdit): a text document control
// built on the WinForms RichTextBox that saves its text as plain text, HTML, a Word (OpenXML)
// document or a PDF, written from the callers.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Text;
using System.Windows.Forms;

namespace DevExpress.XtraRichEdit
{
    /// <summary>Document formats.</summary>
    public enum DocumentFormat { Undefined, PlainText, Rtf, Html, OpenXml, Mht, WordML, OpenDocument, Doc }

    /// <summary>How the document is shown (kept as given).</summary>
    public enum RichEditViewType { PrintLayout, Draft, Simple }

    /// <summary>A text document control.</summary>
    public class RichEditControl : RichTextBox
    {
        /// <summary>How the document is shown (kept as given).</summary>
        public RichEditViewType ActiveViewType { get; set; }

        /// <summary>Saves the text in a format.</summary>
        public void SaveDocument(string fileName, DocumentFormat format)
        {
            switch (format)
            {
                case DocumentFormat.Rtf:
                    SaveFile(fileName, RichTextBoxStreamType.RichText);
                    break;
                case DocumentFormat.Html:
                    File.WriteAllText(fileName, "<!DOCTYPE html>\r\n<html><head><meta charset=\"utf-8\"></head><body><pre>" + WebUtility.HtmlEncode(Text) + "</pre></body></html>", Encoding.UTF8);
                    break;
                // Each line becomes one unformatted paragraph, unlike DevExpress, which keeps the
                // document's formatting.
                case DocumentFormat.OpenXml:
                    WriteDocx(fileName, Lines);
                    break;
                // Mht, WordML, OpenDocument, Doc and Undefined all land here as plain UTF-8 text,
                // unlike DevExpress, which writes each as its own format.
                default:
                    File.WriteAllText(fileName, Text, Encoding.UTF8);
                    break;
            }
        }

        /// <summary>Saves the text as a PDF document.</summary>
        public void ExportToPdf(string fileName)
        {
            // Only plain lines are written, Courier, 60 per page, non-ASCII as '?'; DevExpress
            // exports the laid-out, formatted document.
            WritePdf(fileName, Lines);
        }

        private static void WriteDocx(string fileName, string[] lines)
        {
            using (FileStream file = File.Create(fileName))
            using (ZipArchive zip = new ZipArchive(file, ZipArchiveMode.Create))
            {
                Write(zip, "[Content_Types].xml", "<?xml version=\"1.0\" encoding=\"UTF-8\"?><Types xmlns=\"http://schemas.openxmlformats.org/package/2006/content-types\"><Default Extension=\"rels\" ContentType=\"application/vnd.openxmlformats-package.relationships+xml\"/><Default Extension=\"xml\" ContentType=\"application/xml\"/><Override PartName=\"/word/document.xml\" ContentType=\"application/vnd.openxmlformats-officedocument.wordprocessingml.document.main+xml\"/></Types>");
                Write(zip, "_rels/.rels", "<?xml version=\"1.0\" encoding=\"UTF-8\"?><Relationships xmlns=\"http://schemas.openxmlformats.org/package/2006/relationships\"><Relationship Id=\"rId1\" Type=\"http://schemas.openxmlformats.org/officeDocument/2006/relationships/officeDocument\" Target=\"word/document.xml\"/></Relationships>");
                StringBuilder body = new StringBuilder();
                foreach (string line in lines)
                {
                    body.Append("<w:p><w:r><w:t xml:space=\"preserve\">").Append(WebUtility.HtmlEncode(line)).Append("</w:t></w:r></w:p>");
                }
                Write(zip, "word/document.xml", "<?xml version=\"1.0\" encoding=\"UTF-8\"?><w:document xmlns:w=\"http://schemas.openxmlformats.org/wordprocessingml/2006/main\"><w:body>" + body + "</w:body></w:document>");
            }
        }

        private static void Write(ZipArchive zip, string name, string content)
        {
            using (StreamWriter writer = new StreamWriter(zip.CreateEntry(name).Open(), new UTF8Encoding(false)))
            {
                writer.Write(content);
            }
        }

        private static void WritePdf(string fileName, string[] lines)
        {
            const int linesPerPage = 60;
            List<string> objects = new List<string>();
            int pageCount = Math.Max(1, (lines.Length + linesPerPage - 1) / linesPerPage);
            objects.Add("<< /Type /Catalog /Pages 2 0 R >>");
            StringBuilder kids = new StringBuilder();
            for (int p = 0; p < pageCount; p++)
            {
                kids.Append(4 + p * 2).Append(" 0 R ");
            }
            objects.Add("<< /Type /Pages /Kids [" + kids + "] /Count " + pageCount + " >>");
            objects.Add("<< /Type /Font /Subtype /Type1 /BaseFont /Courier >>");
            for (int p = 0; p < pageCount; p++)
            {
                StringBuilder content = new StringBuilder("BT /F1 9 Tf 40 800 Td 12 TL\n");
                for (int i = p * linesPerPage; i < Math.Min(lines.Length, (p + 1) * linesPerPage); i++)
                {
                    content.Append('(').Append(EscapePdf(lines[i])).Append(") '\n");
                }
                content.Append("ET");
                objects.Add("<< /Type /Page /Parent 2 0 R /MediaBox [0 0 595 842] /Resources << /Font << /F1 3 0 R >> >> /Contents " + (5 + p * 2) + " 0 R >>");
                objects.Add("<< /Length " + Encoding.ASCII.GetByteCount(content.ToString()) + " >>\nstream\n" + content + "\nendstream");
            }
            using (MemoryStream output = new MemoryStream())
            {
                List<long> offsets = new List<long>();
                WriteAscii(output, "%PDF-1.4\n");
                for (int i = 0; i < objects.Count; i++)
                {
                    offsets.Add(output.Position);
                    WriteAscii(output, (i + 1) + " 0 obj\n" + objects[i] + "\nendobj\n");
                }
                long xref = output.Position;
                StringBuilder table = new StringBuilder("xref\n0 " + (objects.Count + 1) + "\n0000000000 65535 f \n");
                foreach (long offset in offsets)
                {
                    table.Append(offset.ToString("0000000000", CultureInfo.InvariantCulture)).Append(" 00000 n \n");
                }
                table.Append("trailer\n<< /Size " + (objects.Count + 1) + " /Root 1 0 R >>\nstartxref\n" + xref + "\n%%EOF\n");
                WriteAscii(output, table.ToString());
                File.WriteAllBytes(fileName, output.ToArray());
            }
        }

        private static string EscapePdf(string text)
        {
            StringBuilder result = new StringBuilder();
            foreach (char c in text ?? string.Empty)
            {
                if (c == '(' || c == ')' || c == '\\')
                {
                    result.Append('\\');
                }
                result.Append(c < 128 ? c : '?');
            }
            return result.ToString();
        }

        private static void WriteAscii(Stream stream, string text)
        {
            byte[] bytes = Encoding.ASCII.GetBytes(text);
            stream.Write(bytes, 0, bytes.Length);
        }
    }
}

namespace DevExpress.XtraRichEdit.API.Native
{
    /// <summary>A document of a rich edit control (its text).</summary>
    public interface Document
    {
        /// <summary>The text.</summary>
        string Text { get; set; }
    }
}

namespace DevExpress.XtraRichEdit.Model
{
    /// <summary>Placeholder of the document model namespace (named by a using).</summary>
    internal static class ModelNamespace
    {
    }
}

namespace DevExpress.XtraRichEdit.Export.OpenDocument
{
    /// <summary>Placeholder of the OpenDocument export namespace (named by a using).</summary>
    internal static class OpenDocumentNamespace
    {
    }
}
