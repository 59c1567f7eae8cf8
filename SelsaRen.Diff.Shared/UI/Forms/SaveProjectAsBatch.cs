using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using SelsaRen.Common.ReactiveTelemetry;
using SelsaRen.Common.UI.Forms;
using SelsaRen.Diff.Shared.Engine.Batch;
using SelsaRen.Diff.Shared.Engine.Batch.Translators;
using SelsaRen.Diff.Shared.Properties;
using SelsaRen.Diff.Shared.UI.Controls.Batch;

namespace SelsaRen.Diff.Shared.UI.Forms
{
    /// <summary>
    /// Saves the current comparison as a batch file that runs the command line: with the project
    /// file or with all connections and options as switches, synchronizing at once or not, and
    /// with a primary and a secondary output.
    /// </summary>
    internal class SaveProjectAsBatch : Form
    {
        #region Fields
        private readonly CheckBox m_useProject = new CheckBox();
        private readonly CheckBox m_syncNow = new CheckBox();
        private readonly CheckBox m_primary = new CheckBox();
        private readonly CheckBox m_secondary = new CheckBox();
        private readonly axBatchOutputType m_primaryType = new axBatchOutputType();
        private readonly axBatchOutputType m_secondaryType = new axBatchOutputType();
        private readonly TextBox m_outputPath = new TextBox();
        private readonly TextBox m_preview = new TextBox();
        /// <summary>
        /// All edits go straight into the shared generator model, so Cancel does not undo them.
        /// </summary>
        private BatchModelTranslator Model => BatchScriptGenerator.Instance.Model;
        #endregion

        #region Constructor
        public SaveProjectAsBatch()
        {
            Text = "Save as batch";
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = ShowInTaskbar = false;
            ClientSize = new Size(720, 560);

            m_useProject.Text = "Use the project file";
            m_syncNow.Text = "Synchronize now";
            m_primary.Text = "Primary output";
            m_secondary.Text = "Secondary output";
            foreach (CheckBox box in new[] { m_useProject, m_syncNow, m_primary, m_secondary })
            {
                box.AutoSize = true;
            }
            m_primaryType.OutputLevel = OutputTypeLevel.Primary;
            m_secondaryType.OutputLevel = OutputTypeLevel.Secondary;
            m_primaryType.Height = m_secondaryType.Height = 90;
            m_primaryType.Dock = m_secondaryType.Dock = DockStyle.Top;
            m_outputPath.Dock = DockStyle.Top;
            m_preview.Dock = DockStyle.Fill;
            m_preview.Multiline = true;
            m_preview.ReadOnly = true;
            m_preview.ScrollBars = ScrollBars.Vertical;

            FlowLayoutPanel options = new FlowLayoutPanel { Dock = DockStyle.Top, Height = 30 };
            options.Controls.AddRange(new Control[] { m_useProject, m_syncNow });
            Label outputCaption = new Label { Text = "Console output file", Dock = DockStyle.Top, AutoSize = true };

            FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 36 };
            Button cancel = new Button { Text = GuiStrings.Cancel, DialogResult = DialogResult.Cancel };
            // No DialogResult here, so the form stays open when saving stops early or fails.
            Button save = new Button { Text = GuiStrings.Ok };
            save.Click += Save_Click;
            buttons.Controls.Add(cancel);
            buttons.Controls.Add(save);

            // Added first so it fills the space left after the bottom buttons and the controls
            // docked at the top.
            Controls.Add(m_preview);
            Controls.Add(m_outputPath);
            Controls.Add(outputCaption);
            Controls.Add(m_secondaryType);
            Controls.Add(m_secondary);
            Controls.Add(m_primaryType);
            Controls.Add(m_primary);
            Controls.Add(options);
            Controls.Add(buttons);
            AcceptButton = save;
            CancelButton = cancel;

            // Each box writes into the model at once; the preview follows through
            // Model.PropertyChanged.
            m_useProject.CheckedChanged += (sender, e) => Model.IsProjectFile = m_useProject.Checked;
            m_syncNow.CheckedChanged += (sender, e) => Model.IsSynchronizeNow = m_syncNow.Checked;
            m_primary.CheckedChanged += (sender, e) => { Model.IsPrimaryOutputType = m_primary.Checked; m_primaryType.Enabled = m_primary.Checked; };
            m_secondary.CheckedChanged += (sender, e) => { Model.IsSecondaryOutputType = m_secondary.Checked; m_secondaryType.Enabled = m_secondary.Checked; };
            m_outputPath.TextChanged += (sender, e) => Model.OutputPath = m_outputPath.Text;
            m_primaryType.OutputTypeChanged += UpdatePreview;
            m_secondaryType.OutputTypeChanged += UpdatePreview;
            // Each output type control asks whether a tag is already used by the other;
            // Equals(object, object) is also true when both tags are null.
            m_primaryType.OnCheckOppositeOutputType += tag => Equals(tag, m_secondaryType.CurrentTag);
            m_secondaryType.OnCheckOppositeOutputType += tag => Equals(tag, m_primaryType.CurrentTag);
            // The model outlives this form, so the handler is removed in Dispose; otherwise a
            // closed form would keep rebuilding its preview.
            Model.PropertyChanged += Model_PropertyChanged;
        }
        #endregion

        #region Methods
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // The handlers are already attached, so each assignment writes the same value back
            // into the model.
            m_useProject.Checked = Model.IsProjectFile;
            m_syncNow.Checked = Model.IsSynchronizeNow;
            m_primary.Checked = Model.IsPrimaryOutputType;
            m_secondary.Checked = Model.IsSecondaryOutputType;
            // A box that stays unchecked raises no CheckedChanged, so the enabled state is set
            // here directly.
            m_primaryType.Enabled = m_primary.Checked;
            m_secondaryType.Enabled = m_secondary.Checked;
            m_outputPath.Text = Model.OutputPath;
            m_primaryType.SetPrimaryOutputTypeOnStart();
            m_secondaryType.SetSecondaryOutputTypeOnStart();
            // Setting values that did not change raises no event, so the preview is built once
            // here.
            UpdatePreview();
        }

        private void Model_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            UpdatePreview();
        }

        private void UpdatePreview()
        {
            m_preview.Text = BatchLine();
        }

        private static string BatchLine()
        {
            // The command is quoted so a path with spaces stays one argument; the arguments are
            // appended with no separator added.
            return string.Format("\"{0}\"{1}", BatchScriptGenerator.Instance.ApplicationCom, BatchScriptGenerator.Instance.ApplicationArgs);
        }

        private void Save_Click(object sender, EventArgs e)
        {
            // Batch files that use the project file need it on disk; if it is still missing after
            // saving, nothing is written and the form stays open.
            if (Model.IsProjectFile && !File.Exists(Commons.RootDiffProject.FileName))
            {
                Model.ProjectFileName = BatchScriptGenerator.Instance.SaveProjectAndGetFileName();
                if (!File.Exists(Commons.RootDiffProject.FileName))
                {
                    return;
                }
            }
            using (SaveFileDialog dialog = new SaveFileDialog())
            {
                dialog.Filter = "Batch file (*.bat)|*.bat";
                dialog.FileName = "SelsaRenDiff.bat";
                if (dialog.ShowDialog(this) != DialogResult.OK)
                {
                    return;
                }
                try
                {
                    // The file holds the same line as the preview, followed by a line break.
                    File.WriteAllText(dialog.FileName, BatchLine() + Environment.NewLine, Encoding.Default);
                }
                catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException)
                {
                    MetroMessage.Exception(this, ex);
                    return;
                }
                // The batch file name is kept only after a successful write.
                BatchScriptGenerator.Instance.BatchScriptFileName = dialog.FileName;
            }
            // Usage is recorded only when a batch file was actually saved.
            Telemetry.Instance.FeatureClick(strings.ExportReports, strings.TelemetrySaveAsBatchFeatureExport, null);
            DialogResult = DialogResult.OK;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                Model.PropertyChanged -= Model_PropertyChanged;
            }
            base.Dispose(disposing);
        }
        #endregion
    }
}
