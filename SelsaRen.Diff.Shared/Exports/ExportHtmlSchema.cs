using System.Text;
using SelsaRen.Diff.Shared.Common;
using SelsaRen.Diff.Shared.Properties;
using SelsaRen.Diff.Shared.UI;
using SelsaRen.Diff.Shared.UI.Forms;

namespace SelsaRen.Diff.Shared.Exports
{
    /// <summary>
    /// Exports the schema report of one side of the comparison as HTML.
    /// </summary>
    internal class ExportHtmlSchema : ExportReport
    {
        private readonly bool m_isSource;

        /// <param name="isSource">True for the source's schema, false for the destination's.</param>
        internal ExportHtmlSchema(bool isSource)
        {
            m_isSource = isSource;
        }

        protected override OptionsType ReportType
        {
            get { return OptionsType.HTMLStructure; }
        }

        protected override ReportStructureHtmlOptionsForm.StructureHTMLType StructureType
        {
            get { return m_isSource ? ReportStructureHtmlOptionsForm.StructureHTMLType.Source : ReportStructureHtmlOptionsForm.StructureHTMLType.Destination; }
        }

        protected override StructureHtmlOptions ReportOptions
        {
            // Source and destination share one option set. Only m_isSource and StructureType tell
            // the two exports apart.
            get { return RootDiffProject.ReportSettings.StructureHtml; }
        }

        protected override string TelemetryName
        {
            get { return m_isSource ? "Html_schema_source_report" : "Html_schema_destination_report"; }
        }

        protected override string CreatedMessage
        {
            get { return GuiStrings.HtmlSchemaReportCreatedSuccessfully; }
        }

        internal override void Write(string fileName)
        {
            // m_isSource selects which side's schema the report describes.
            using (HtmlStructureReporter reporter = new HtmlStructureReporter(ReportOptions, null, m_isSource))
            {
                reporter.WriteToFile(fileName, new UTF8Encoding(false));
            }
        }
    }
}
