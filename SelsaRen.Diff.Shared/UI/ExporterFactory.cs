/*
 * Turns a menu choice into an export run. DoHtmlReportSsis asks for an output path through an
 * options dialog, writes the SSIS report from the root project's report settings, then offers to
 * open the file. Export maps an ExportType to a concrete exporter and calls its Export method.
 * Both methods are static and keep no state of their own; what they read comes from the shared
 * Commons project, and MainForm.Instance owns the dialogs.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using SelsaRen.Common.UI.Forms;
using SelsaRen.Diff.Shared.Common;
using SelsaRen.Diff.Shared.Exports;
using SelsaRen.Diff.Shared.Properties;
using SelsaRen.Diff.Shared.UI.Forms;
using SelsaRen.Common.ReactiveTelemetry;
using SelsaRen.Common.UI;

namespace SelsaRen.Diff.Shared.UI
{
    /// <summary>
    /// Factory class for exports
    /// </summary>
    public class ExporterFactory
    {
        /// <summary>
        /// Do HTML report for SSIS
        /// </summary>
        public static void DoHtmlReportSsis()
        {
            // The click is recorded before the dialog opens, so it is counted even when the user
            // cancels.
            Telemetry.Instance.FeatureClick(strings.ExportReports, "Html_report_for_SSIS", null);

            string fileName = string.Empty;

            // The form is disposed when the using block ends, so FullFileName is copied out first;
            // a cancel returns before any report is written.
            using (ReportStructureHtmlOptionsForm outputFileForm = new(OptionsType.SSIS))
            {
                if (outputFileForm.ShowDialog(MainForm.Instance) != DialogResult.OK)
                {
                    return;
                }

                fileName = outputFileForm.FullFileName;
            }

            // Only the path is taken from the dialog here; the report content comes from
            // Commons.RootDiffProject.ReportSettings.SSIS.
            HtmlSSISReport report = new(Commons.RootDiffProject.ReportSettings.SSIS, null);
            string fullName = fileName;
            report.WriteToFile(fullName);

            DialogResult result = MetroMessage.Question(MainForm.Instance, string.Format(GuiStrings.HtmlCreatedSuccessfully + ".\n\n{0}", GuiStrings.OpenFileInBrowser), MessageBoxButtons.YesNo);

            if (result == DialogResult.Yes)
            {
                // Each of the three caught exception types gives the same warning: the
                // CannotOpenFile text with the path, followed by the exception message. Any other
                // exception type propagates.
                try
                {
                    System.Diagnostics.Process.Start(fullName);
                }
                catch (Win32Exception ex)
                {
                    MetroMessage.Warning(MainForm.Instance, string.Format(CultureInfo.CurrentCulture, GuiStrings.CannotOpenFile, fullName) + ex.Message, MessageBoxButtons.OK);
                }
                catch (ObjectDisposedException ex)
                {
                    MetroMessage.Warning(MainForm.Instance, string.Format(CultureInfo.CurrentCulture, GuiStrings.CannotOpenFile, fullName) + ex.Message, MessageBoxButtons.OK);
                }
                catch (FileNotFoundException ex)
                {
                    MetroMessage.Warning(MainForm.Instance, string.Format(CultureInfo.CurrentCulture, GuiStrings.CannotOpenFile, fullName) + ex.Message, MessageBoxButtons.OK);
                }
            }
        }

        /// <summary>
        /// Do export
        /// </summary>
        /// <param name="exportType">Type of export</param>
        public static void Export(ExportType exportType)
        {
            // Stays null for Datasource and for any value not listed, so the final null check
            // skips the call.
            IBaseExporter exporter = null;

            switch (exportType)
            {
                case ExportType.HtmlSimple:
                    // The flag picks the HTML variant: true for HtmlSimple, false for Html.
                    exporter = new ExportHtml(true);
                    break;
                case ExportType.Html:
                    exporter = new ExportHtml(false);
                    break;
                case ExportType.HtmlSchemaSource:
                    // The flag picks the side: true for the source schema, false for the
                    // destination.
                    exporter = new ExportHtmlSchema(true);
                    break;
                case ExportType.HtmlSchemaDestination:
                    exporter = new ExportHtmlSchema(false);
                    break;
                case ExportType.XML:
                    exporter = new ExportXml();
                    break;
                case ExportType.Excel:
                    exporter = new ExportExcel();
                    break;
                case ExportType.Database:
                    exporter = new ExportDatabase();
                    break;
                case ExportType.SQL:
                    exporter = new ExportSQL();
                    break;
                case ExportType.Datasource:
                    // Datasource shows its own dialog directly instead of going through
                    // IBaseExporter.
                    new ExportDataSource().ShowDialog();
                    break;
                case ExportType.DifferentialSnapshot:
                    exporter = new ExportDifferentialSnapshot();
                    break;
            }

            if (exporter != null)
            {
                exporter.Export();
            }
        }
    }
}
