using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using SelsaRen.Diff.Shared.Common;
using SelsaRen.Diff.Shared.Properties;
using SelsaRen.Diff.Shared.UI.Controls.Synchronize;
using SelsaRen.Diff.Shared.UI.Options;

namespace SelsaRen.Diff.Shared.UI.Forms
{
    /// <summary>
    /// The package output of a saved batch (C# solution or .NET executable): the package options
    /// of the current project and the output folder, turned into command line switches.
    /// </summary>
    internal class PackageForm : Form
    {
        #region Fields
        private readonly PackageAction m_action;
        private readonly OutputNet m_output = new OutputNet();
        private readonly TextBox m_folder = new TextBox();
        #endregion

        #region Constructor
        public PackageForm(PackageAction action)
        {
            m_action = action;
            Text = action == PackageAction.CSharp ? "C# solution options" : ".NET executable options";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = MaximizeBox = ShowInTaskbar = false;
            ClientSize = new Size(560, 420);

            m_output.Dock = DockStyle.Fill;
            // CSharp maps to the wizard's CSharp output; any other action maps to NetExecutable.
            m_output.CheckInterface(action == PackageAction.CSharp
                ? SynchronizationWizardOptions.OutputAction.CSharp
                : SynchronizationWizardOptions.OutputAction.NetExecutable);
            // Without a current project the control keeps its own initial values and Ok saves
            // nothing to a project.
            if (Commons.CurrentProjectOptions != null)
            {
                m_output.LoadOptions(Commons.CurrentProjectOptions);
            }

            // The folder starts from the last folder accepted in this form.
            m_folder.Text = GuiOptions.Instance.DefaultPackageDirectory;
            m_folder.Dock = DockStyle.Fill;
            Button browse = new Button { Text = "...", Width = 30, Dock = DockStyle.Right };
            browse.Click += Browse_Click;
            Panel folderRow = new Panel { Dock = DockStyle.Top, Height = m_folder.PreferredHeight + 2 };
            folderRow.Controls.Add(m_folder);
            folderRow.Controls.Add(browse);
            Label folderCaption = new Label { Text = "Output folder", Dock = DockStyle.Top, AutoSize = true };

            FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 36 };
            Button cancel = new Button { Text = GuiStrings.Cancel, DialogResult = DialogResult.Cancel };
            // The form closes with OK once Ok_Click has stored the options and the folder.
            Button ok = new Button { Text = GuiStrings.Ok, DialogResult = DialogResult.OK };
            ok.Click += Ok_Click;
            buttons.Controls.Add(cancel);
            buttons.Controls.Add(ok);
            // Added first so it fills what is left after buttons at the bottom, then the caption
            // and the folder row at the top.
            Controls.Add(m_output);
            Controls.Add(folderRow);
            Controls.Add(folderCaption);
            Controls.Add(buttons);
            AcceptButton = ok;
            CancelButton = cancel;
        }
        #endregion

        #region Methods
        /// <summary>
        /// The command line switches of the package output at the output level ("" or "2").
        /// </summary>
        public string GetBatchContent(string outputLevel)
        {
            // The folder is passed exactly as typed, and the output control's current values are
            // used whether or not Ok was pressed.
            return m_action == PackageAction.CSharp
                ? m_output.GetCSharpBatchContent(outputLevel, m_folder.Text)
                : m_output.GetExeBatchContent(outputLevel, m_folder.Text);
        }

        private void Ok_Click(object sender, EventArgs e)
        {
            if (Commons.CurrentProjectOptions != null)
            {
                m_output.SaveOptions(Commons.CurrentProjectOptions);
            }
            GuiOptions.Instance.DefaultPackageDirectory = m_folder.Text;
        }

        private void Browse_Click(object sender, EventArgs e)
        {
            using (FolderBrowserDialog dialog = new FolderBrowserDialog())
            {
                // A missing or blank folder leaves the dialog at its own start location.
                if (Directory.Exists(m_folder.Text))
                {
                    dialog.SelectedPath = m_folder.Text;
                }
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    m_folder.Text = dialog.SelectedPath;
                }
            }
        }
        #endregion
    }
}
