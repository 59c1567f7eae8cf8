using System.Text;
using SelsaRen.Diff.Shared.Common;
using SelsaRen.Diff.Shared.Properties;
using SelsaRen.Diff.Shared.UI.Forms;

namespace SelsaRen.Diff.Shared.Exports
{
    /// <summary>
    /// Exports the comparison results as XML.
    /// </summary>
    internal class ExportXml : ExportReport
    {
        protected override OptionsType ReportType
        {
            get { return OptionsType.XML; }
        }

        protected override StructureHtmlOptions ReportOptions
        {
            get { return RootDiffProject.ReportSettings.Xml; }
        }

        protected override string TelemetryName
        {
            get { return "XML_report"; }
        }

        protected override string CreatedMessage
        {
            get { return GuiStrings.XmlCreatedSuccessfully; }
        }

        internal override void Write(string fileName)
        {
            // UTF-8 without a byte order mark, matching the other report exports.
            new XmlReporter(ReportOptions).Write(fileName, new UTF8Encoding(false));
        }
    }
}
