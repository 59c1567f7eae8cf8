using System;
using System.Globalization;
using System.Windows.Forms;
using SelsaRen.Common.ReactiveTelemetry;
using SelsaRen.Common.UI.Forms;
using SelsaRen.Diff.Shared.Engine;
using SelsaRen.Diff.Shared.Properties;
using SelsaRen.Diff.Shared.UI;
using SelsaRen.Diff.Shared.UI.Forms;

namespace SelsaRen.Diff.Shared.Exports
{
    /// <summary>
    /// Saves a differential snapshot: the source's snapshot reduced to what differs from the
    /// destination (the command line's /dsn).
    /// </summary>
    internal class ExportDifferentialSnapshot : IBaseExporter
    {
        internal override void Export()
        {
            string fileName;
            using (SaveFileDialog dialog = new SaveFileDialog())
            {
                dialog.Filter = FileFactory.DIFF_SNAPSHOT_FILTER;
                dialog.Title = GuiStrings.SaveSnapshot;
                // Invariant culture keeps the default file name the same whatever the user's
                // regional settings.
                dialog.FileName = string.Format(CultureInfo.InvariantCulture, "DifferentialSnapshot_{0}.axdsn", Commons.FormattedDate);
                if (dialog.ShowDialog(MainForm.Instance) != DialogResult.OK)
                {
                    return;
                }
                fileName = dialog.FileName;
            }

            // Sent only after a file has been chosen, so a cancelled dialog leaves no telemetry.
            Telemetry.Instance.FeatureClick(strings.ExportReports, "Differential_snapshot", null);
            bool created;
            try
            {
                // Passing the destination's info reduces the snapshot to what differs from the
                // destination.
                created = Core.CreateSnapshot(CurrentProject.SourceDatabase.DatabaseInfo, fileName, null,
                    CurrentProject.MapDbTypeToFileName1, true, CurrentProject.DestinationDatabase.DatabaseInfo);
            }
            catch (Exception ex)
            {
                // On failure only this warning is shown, and no success message follows.
                MetroMessage.Warning(MainForm.Instance, string.Format(CultureInfo.CurrentCulture, GuiStrings.CannotCreateSnapshot, ex.Message));
                return;
            }
            // A false result without an exception shows no message at all.
            if (created)
            {
                MetroMessage.Info(MainForm.Instance, strings.SnapshotWasSuccessfullyCreated);
            }
        }
    }
}
