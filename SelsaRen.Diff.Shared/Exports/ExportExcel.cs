using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Xml;
using SelsaRen.Diff.Shared.Common;
using SelsaRen.Diff.Shared.Engine;
using SelsaRen.Diff.Shared.Engine.Db;
using SelsaRen.Diff.Shared.Engine.Db.CatalogObjects;
using SelsaRen.Diff.Shared.Properties;
using SelsaRen.Diff.Shared.UI.Forms;

namespace SelsaRen.Diff.Shared.Exports
{
    /// <summary>
    /// The Excel report: an XML spreadsheet (SpreadsheetML) with the data sources, the header texts
    /// and one row per object the report options accept. In the main window it is an export; the
    /// command line writes it directly.
    /// </summary>
    internal class ExportExcel : ExportReport
    {
        #region Fields
        /// <summary>
        /// Every element and attribute of the workbook is written in this namespace.
        /// </summary>
        private const string SpreadsheetNamespace = "urn:schemas-microsoft-com:office:spreadsheet";

        private readonly CoreProject m_project;
        private readonly StructureHtmlOptions m_options;
        private readonly string m_author;
        private readonly string m_legal;
        #endregion

        #region Constructors
        /// <summary>
        /// The export of the main window, for the current project and the project's Excel options.
        /// </summary>
        internal ExportExcel()
            : this(CurrentProject, RootDiffProject.ReportSettings.Excel,
                   CurrentProject.Options.ScriptHeader.AuthorHeader, CurrentProject.Options.ScriptHeader.LegalHeader)
        {
        }

        /// <summary>
        /// Used directly by the command line, which supplies its own options and header texts
        /// instead of reading the current project's.
        /// </summary>
        internal ExportExcel(CoreProject project, StructureHtmlOptions options, string author, string legal)
        {
            m_project = project;
            m_options = options;
            m_author = author;
            m_legal = legal;
        }
        #endregion

        #region ExportReport
        protected override OptionsType ReportType
        {
            get { return OptionsType.Excel; }
        }

        protected override StructureHtmlOptions ReportOptions
        {
            get { return m_options; }
        }

        protected override string TelemetryName
        {
            get { return "Excel_report"; }
        }

        protected override string CreatedMessage
        {
            get { return GuiStrings.ExcelCreatedSuccessfully; }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Writes the spreadsheet to the file (overwritten).
        /// </summary>
        internal override void Write(string fileName)
        {
            AppLog.Info(strings.GeneratingExcelReport);
            // GetFullPath resolves a bare file name against the current directory.
            // GetDirectoryName returns null for a root path, hence the check.
            string folder = Path.GetDirectoryName(Path.GetFullPath(fileName));
            if (!string.IsNullOrEmpty(folder))
            {
                Directory.CreateDirectory(folder);
            }

            // UTF-8 without a byte order mark.
            XmlWriterSettings settings = new XmlWriterSettings { Encoding = new UTF8Encoding(false), Indent = true };
            using (XmlWriter xw = XmlWriter.Create(fileName, settings))
            {
                xw.WriteStartDocument();
                // This processing instruction marks the file as an Excel spreadsheet so that it
                // opens in Excel.
                xw.WriteProcessingInstruction("mso-application", "progid=\"Excel.Sheet\"");
                xw.WriteStartElement("Workbook", SpreadsheetNamespace);
                // Declares the ss prefix for the spreadsheet namespace. Attributes do not take the
                // default namespace, so without this the writer would make up its own prefix for
                // ss:ID, ss:Name and the others.
                xw.WriteAttributeString("xmlns", "ss", null, SpreadsheetNamespace);

                xw.WriteStartElement("Styles", SpreadsheetNamespace);
                xw.WriteStartElement("Style", SpreadsheetNamespace);
                // "Header" must match the StyleID that WriteRow writes for header cells.
                xw.WriteAttributeString("ID", SpreadsheetNamespace, "Header");
                xw.WriteStartElement("Font", SpreadsheetNamespace);
                xw.WriteAttributeString("Bold", SpreadsheetNamespace, "1");
                // Closes Font, Style and Styles, in that order.
                xw.WriteEndElement();
                xw.WriteEndElement();
                xw.WriteEndElement();

                xw.WriteStartElement("Worksheet", SpreadsheetNamespace);
                xw.WriteAttributeString("Name", SpreadsheetNamespace, strings.ExcelReport);
                xw.WriteStartElement("Table", SpreadsheetNamespace);

                // Source and destination rows are always written. The author and legal rows appear
                // only when set, so the header block has two to four rows.
                WriteRow(xw, false, HtmlReport.InSource, m_project.Database1.DatabaseInfo.DatasourceDisplayName);
                WriteRow(xw, false, HtmlReport.InDestination, m_project.Database2.DatabaseInfo.DatasourceDisplayName);
                if (!string.IsNullOrEmpty(m_author))
                {
                    WriteRow(xw, false, HtmlReport.CreatedBy, m_author);
                }
                if (!string.IsNullOrEmpty(m_legal))
                {
                    WriteRow(xw, false, HtmlReport.Legal, m_legal);
                }
                // A row with no cells separates the header block from the object table.
                WriteRow(xw, false);
                // These five headings must stay in the same order as the cells of each object row
                // below.
                WriteRow(xw, true, HtmlReport.ObjectsCompared, m_project.CurrentOwnerCaption, HtmlReport.Name, HtmlReport.DiffType, HtmlReport.DifferencesByObject);

                foreach (CatalogObject obj in XmlReporter.ReportedObjects(m_project, m_options))
                {
                    List<string> differences = new List<string>();
                    // Only the difference codes set on the object are listed, joined by ", ". The
                    // cell is empty when none are set.
                    foreach (DiffCode code in obj.DifferencesList)
                    {
                        if (obj.Diff.Get(code))
                        {
                            differences.Add(DiffItem.GetDescription(code));
                        }
                    }
                    WriteRow(xw, false, Engine.Helper.SqlHelper.SqlObjClassFullName(obj.ObjectClass), obj.Owner, obj.Name, XmlReporter.Status(obj), string.Join(", ", differences));
                }

                // Closes Table, Worksheet and Workbook.
                xw.WriteEndElement();
                xw.WriteEndElement();
                xw.WriteEndElement();
                xw.WriteEndDocument();
            }
        }

        /// <summary>
        /// Every cell is written as a String, including numbers, so Excel keeps the text exactly as
        /// given. Called with no cells, it writes an empty row.
        /// </summary>
        private static void WriteRow(XmlWriter xw, bool header, params string[] cells)
        {
            xw.WriteStartElement("Row", SpreadsheetNamespace);
            foreach (string cell in cells)
            {
                xw.WriteStartElement("Cell", SpreadsheetNamespace);
                if (header)
                {
                    xw.WriteAttributeString("StyleID", SpreadsheetNamespace, "Header");
                }
                xw.WriteStartElement("Data", SpreadsheetNamespace);
                xw.WriteAttributeString("Type", SpreadsheetNamespace, "String");
                // A null cell becomes an empty string. WriteString escapes markup characters.
                xw.WriteString(cell ?? string.Empty);
                xw.WriteEndElement();
                xw.WriteEndElement();
            }
            xw.WriteEndElement();
        }
        #endregion
    }
}
