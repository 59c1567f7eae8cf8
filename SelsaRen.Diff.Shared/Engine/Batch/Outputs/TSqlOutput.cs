/*
 * Builds the output type and output name switches for a SQL script output. SetBatchContent writes
 * them without asking the user. It picks a template, fills in a default script path when none is
 * set, and replaces a file name that still equals the template with TagsHelper's generated name.
 * SetBatchContentWithSettings asks for the path through a save dialog. Both methods set m_level
 * first, because OutputType and OutputName embed it in the switch names.
 */
using System.IO;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using SelsaRen.Diff.Shared.UI;
using static SelsaRen.Diff.Shared.UI.Commons;
using SelsaRen.Diff.Shared.UI.Controls.Batch;
using SelsaRen.Diff.Shared.UI.Options;

namespace SelsaRen.Diff.Shared.Engine.Batch.Outputs
{
    public class TSqlOutput : IOutputType
    {
        /// <summary>
        /// Remembers the level passed to the last call. The switch-building properties read it, so
        /// it must be set before they are read.
        /// </summary>
        private OutputTypeLevel m_level;

        /// <summary>
        /// Reading this property opens a modal save dialog every time, so read it only once per
        /// call.
        /// </summary>
        private string OutputName
        {
            get
            {
                using (XtraSaveFileDialog saveFileDialog = new XtraSaveFileDialog())
                {
                    // Starts the dialog in the folder and with the file name of the current sync
                    // script path, when there is one.
                    if (!string.IsNullOrEmpty(RootDiffProject.SynchronizationWizardOptions.ScriptPath))
                    {
                        FileInfo syncScriptPath = new FileInfo(RootDiffProject.SynchronizationWizardOptions.ScriptPath);
                        saveFileDialog.FileName = syncScriptPath.Name;
                        saveFileDialog.InitialDirectory = syncScriptPath.DirectoryName;
                    }
                    saveFileDialog.Filter = @"SQL script file|*.sql";
                    saveFileDialog.Title = @"Save as";
                    // If the dialog is cancelled, the switch falls back to the current script
                    // path, which may be empty when none was set.
                    if (saveFileDialog.ShowDialog() == DialogResult.OK)
                    {
                        return $@" /output_name{GetOutputLevel(m_level)}:""{saveFileDialog.FileName}""";
                    }
                    return $@" /output_name{GetOutputLevel(m_level)}:""{RootDiffProject.SynchronizationWizardOptions.ScriptPath}""";
                }
            }
        }
        private string OutputType => $@" /output_type{GetOutputLevel(m_level)}:sql";
        public void SetBatchContent(OutputTypeLevel level)
        {
            // Sets the template before the file-name check below, which compares the script name
            // with it.
            TagsHelper.Instance.Template = GuiOptions.Instance.ExportTemplateMapper[@"Synchronization script"];
            if (string.IsNullOrEmpty(RootDiffProject.SynchronizationWizardOptions.ScriptPath))
            {
                RootDiffProject.SynchronizationWizardOptions.SetDefaultSyncScriptPath();
            }
            string fileName = Path.GetFileName(RootDiffProject.SynchronizationWizardOptions.ScriptPath);
            // When the file name still equals the template text, it is replaced by TagsHelper's
            // generated name in the same folder.
            if (!string.IsNullOrEmpty(fileName) && fileName.Equals(TagsHelper.Instance.Template))
            {
                RootDiffProject.SynchronizationWizardOptions.ScriptPath = Path.Combine(Path.GetDirectoryName(RootDiffProject.SynchronizationWizardOptions.ScriptPath), TagsHelper.Instance.GetName());
            }
            m_level = level;
            OutputTypeManager.Instance.SetBatchContent(m_level, $@"{OutputType}" + $@" /output_name{GetOutputLevel(m_level)}:""{RootDiffProject.SynchronizationWizardOptions.ScriptPath}""");
        }

        public bool SetBatchContentWithSettings(OutputTypeLevel level)
        {
            m_level = level;
            // Reads OutputType, then OutputName, so the dialog opens only after m_level holds the
            // new level.
            string batchContent = $@"{OutputType}{OutputName}";
            OutputTypeManager.Instance.SetBatchContent(m_level, batchContent);
            // Returns true even when the dialog was cancelled, because a fallback path is always
            // written.
            return true;
        }
    }
}
