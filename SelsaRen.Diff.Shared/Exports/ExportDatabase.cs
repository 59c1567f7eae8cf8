using System.Drawing;
using System.Windows.Forms;
using SelsaRen.Common.MsSQL.Db;
using SelsaRen.Common.MsSQL.UI.Controls;
using SelsaRen.Common.ReactiveTelemetry;
using SelsaRen.Diff.Shared.Common;
using SelsaRen.Diff.Shared.Properties;
using SelsaRen.Diff.Shared.UI;
using SelsaRen.Diff.Shared.UI.Forms;

namespace SelsaRen.Diff.Shared.Exports
{
    /// <summary>
    /// Exports the comparison results into a database: the user picks the server and database, and
    /// the data dictionary script with the results is run there.
    /// </summary>
    internal class ExportDatabase : IBaseExporter
    {
        /// <summary>
        /// If the connection dialog is cancelled, nothing is exported and no telemetry is sent.
        /// </summary>
        internal override void Export()
        {
            MsSQLConnectionInfo target = AskForDatabase();
            if (target == null)
            {
                return;
            }
            Telemetry.Instance.FeatureClick(strings.ExportReports, "Export_to_database", null);
            new SqlScriptExporter(RootDiffProject, CurrentProject, target).ExportToDatabase();
        }

        /// <summary>
        /// Shows the connection dialog; null when it is cancelled.
        /// </summary>
        private static MsSQLConnectionInfo AskForDatabase()
        {
            using (Form dialog = new Form())
            using (MsSQLConnectionControl connection = new MsSQLConnectionControl())
            {
                // The caption's "&" marks a mnemonic in a menu. A form's title bar does not
                // process mnemonics and would show the "&" as text, so it is removed.
                dialog.Text = GuiStrings.Export.Replace("&", string.Empty);
                dialog.FormBorderStyle = FormBorderStyle.FixedDialog;
                dialog.StartPosition = FormStartPosition.CenterParent;
                dialog.MinimizeBox = dialog.MaximizeBox = dialog.ShowInTaskbar = false;
                dialog.ClientSize = new Size(420, 260);

                connection.Dock = DockStyle.Fill;
                connection.Initialize(new MsSQLConnectionInfo());

                FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 36 };
                Button cancel = new Button { Text = GuiStrings.Cancel, DialogResult = DialogResult.Cancel };
                Button ok = new Button { Text = GuiStrings.Ok };
                // The OK button has no DialogResult of its own. The dialog stays open until the
                // input validates and the connection succeeds, and only then are the options saved
                // and the dialog closed.
                ok.Click += (sender, e) =>
                {
                    if (connection.ValidateUserInput(false) && connection.CheckConnection())
                    {
                        connection.SaveOptions();
                        dialog.DialogResult = DialogResult.OK;
                    }
                };
                // The panel flows right to left, so Cancel, which is added first, ends up
                // rightmost.
                buttons.Controls.Add(cancel);
                buttons.Controls.Add(ok);
                // The Fill control is added before the bottom-docked panel. Docking then lays out
                // the button strip first, and the connection control takes only the space that is
                // left.
                dialog.Controls.Add(connection);
                dialog.Controls.Add(buttons);
                dialog.AcceptButton = ok;
                dialog.CancelButton = cancel;

                return dialog.ShowDialog(MainForm.Instance) == DialogResult.OK ? connection.Session : null;
            }
        }
    }
}
