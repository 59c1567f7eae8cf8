using System.Text;
using SelsaRen.Diff.Shared.Common;
using SelsaRen.Diff.Shared.Properties;
using SelsaRen.Diff.Shared.UI.Forms;

namespace SelsaRen.Diff.Shared.Exports
{
    /// <summary>
    /// Exports the comparison as an HTML report: the simple one or the detailed (interactive) one.
    /// </summary>
    internal class ExportHtml : ExportReport
    {
        private readonly bool m_simple;

        /// <param name="simple">True for the HTML simple report, false for the detailed one.</param>
        internal ExportHtml(bool simple)
        {
            m_simple = simple;
        }

        protected override OptionsType ReportType
        {
            get { return m_simple ? OptionsType.HTMLPlain : OptionsType.HTMLDetailed; }
        }

        protected override StructureHtmlOptions ReportOptions
        {
            // The simple and detailed reports keep separate option sets, so changing one does not
            // affect the other.
            get { return m_simple ? RootDiffProject.ReportSettings.StructurePlainHtml : RootDiffProject.ReportSettings.StructureDetailedHtml; }
        }

        protected override string TelemetryName
        {
            get { return m_simple ? "Html_simple_report" : "Html_report"; }
        }

        protected override string CreatedMessage
        {
            get { return m_simple ? GuiStrings.HtmlSimpleCreatedSuccessfully : GuiStrings.HtmlCreatedSuccessfully; }
        }

        internal override void Write(string fileName)
        {
            // The reporter type follows m_simple, and the reporter is disposed once the file is
            // written.
            using (HtmlReporterBase reporter = m_simple
                ? (HtmlReporterBase)new HtmlReporter(ReportOptions)
                : new HtmlReporterDetailed(ReportOptions))
            {
                // UTF-8 without a byte order mark, as in the other file reports.
                reporter.WriteToFile(fileName, new UTF8Encoding(false));
            }
        }
    }
}
