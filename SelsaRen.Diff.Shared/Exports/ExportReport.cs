using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using SelsaRen.Common.ReactiveTelemetry;
using SelsaRen.Common.UI.Forms;
using SelsaRen.Diff.Shared.Common;
using SelsaRen.Diff.Shared.Properties;
using SelsaRen.Diff.Shared.UI;
using SelsaRen.Diff.Shared.UI.Forms;

namespace SelsaRen.Diff.Shared.Exports
{
    /// <summary>
    /// The report exports of the main window: the report options dialog gives the file, the
    /// report is written, and the user may open it.
    /// </summary>
    internal abstract class ExportReport : IBaseExporter
    {
        #region Properties
        /// <summary>
        /// The kind of report, which picks the options and the file name of the dialog.
        /// </summary>
        protected abstract OptionsType ReportType { get; }

        /// <summary>
        /// The side a schema report describes; None for the other reports.
        /// </summary>
        protected virtual ReportStructureHtmlOptionsForm.StructureHTMLType StructureType
        {
            get { return ReportStructureHtmlOptionsForm.StructureHTMLType.None; }
        }

        /// <summary>
        /// The report options of the project that the report uses.
        /// </summary>
        protected abstract StructureHtmlOptions ReportOptions { get; }

        /// <summary>
        /// The name the telemetry records for this export.
        /// </summary>
        protected abstract string TelemetryName { get; }

        /// <summary>
        /// The message shown once the report is written.
        /// </summary>
        protected abstract string CreatedMessage { get; }
        #endregion

        #region Methods
        /// <summary>
        /// Writes the report to the file.
        /// </summary>
        internal abstract void Write(string fileName);

        internal override void Export()
        {
            string fileName;
            using (ReportStructureHtmlOptionsForm optionsForm = new ReportStructureHtmlOptionsForm(ReportType))
            {
                optionsForm.HtmlStructureReportType = StructureType;
                if (optionsForm.ShowDialog(MainForm.Instance) != DialogResult.OK)
                {
                    return;
                }
                fileName = optionsForm.FullFileName;
            }

            Telemetry.Instance.FeatureClick(strings.ExportReports, TelemetryName, GenerateTelemetryData(ReportOptions));
            try
            {
                Write(fileName);
            }
            catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException)
            {
                MetroMessage.Exception(MainForm.Instance, ex);
                return;
            }

            OfferToOpen(fileName, CreatedMessage);
        }

        /// <summary>
        /// Tells that the file was written and opens it through the shell if the user wants.
        /// </summary>
        internal static void OfferToOpen(string fileName, string createdMessage)
        {
            DialogResult result = MetroMessage.Question(MainForm.Instance,
                string.Format(CultureInfo.CurrentCulture, createdMessage + ".\n\n{0}", GuiStrings.OpenFileInBrowser), MessageBoxButtons.YesNo);
            if (result != DialogResult.Yes)
            {
                return;
            }
            try
            {
                Process.Start(fileName);
            }
            catch (Exception ex) when (ex is Win32Exception || ex is FileNotFoundException || ex is ObjectDisposedException)
            {
                MetroMessage.Warning(MainForm.Instance, string.Format(CultureInfo.CurrentCulture, GuiStrings.CannotOpenFile, fileName) + ex.Message, MessageBoxButtons.OK);
            }
        }
        #endregion
    }
}
