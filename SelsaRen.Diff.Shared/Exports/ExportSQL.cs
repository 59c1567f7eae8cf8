using System;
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
    /// Exports the comparison results as a SQL script that creates the data dictionary tables and
    /// fills them.
    /// </summary>
    internal class ExportSQL : IBaseExporter
    {
        internal override void Export()
        {
            string fileName;
            using (SaveFileDialog dialog = new SaveFileDialog())
            {
                dialog.Filter = FileFactory.SQL_SCRIPT_FILTER;
                dialog.FileName = "ComparisonResults.sql";
                if (dialog.ShowDialog(MainForm.Instance) != DialogResult.OK)
                {
                    return;
                }
                fileName = dialog.FileName;
            }

            Telemetry.Instance.FeatureClick(strings.ExportReports, "Export_to_SQL", null);
            // Taken after the file dialog closes, so the reported time covers only the export.
            DateTime started = DateTime.Now;
            try
            {
                SqlScriptExporter.Export(fileName);
            }
            catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException)
            {
                MetroMessage.Exception(MainForm.Instance, ex);
                return;
            }
            // The cast truncates the elapsed time, so 1234.7 ms is reported as 1234.
            ExportReport.OfferToOpen(fileName, string.Format(CultureInfo.CurrentCulture, strings.ExportingFinishedTime,
                fileName, (long)DateTime.Now.Subtract(started).TotalMilliseconds));
        }
    }
}
