/*
 * Builds the batch switches for the XML report from an options form opened with OptionsType.XML,
 * and stores them in OutputTypeManager under the given level. SetBatchContent reads the form's
 * current settings without showing it. SetBatchContentWithSettings shows the dialog first and
 * stores content only on OK.
 */
using System.Windows.Forms;
using static SelsaRen.Diff.Shared.UI.Commons;
using SelsaRen.Diff.Shared.UI.Controls.Batch;
using SelsaRen.Diff.Shared.UI;
using SelsaRen.Diff.Shared.UI.Forms;

namespace SelsaRen.Diff.Shared.Engine.Batch.Outputs
{
    /// <summary>
    /// Differs from HtmlOutput and HtmlSimpleOutput only in passing OptionsType.XML to the shared
    /// form type.
    /// </summary>
    public class XmlOutput : IOutputType
    {
        /// <summary>
        /// Takes the XML form's current settings without showing it.
        /// </summary>
        public void SetBatchContent(OutputTypeLevel level)
        {
            using (ReportStructureHtmlOptionsForm reportStructureHtmlOptionsForm = new ReportStructureHtmlOptionsForm(OptionsType.XML))
            {
                // The same level both picks the form's output, through GetOutputLevel, and keys
                // the stored content.
                string batchContent = reportStructureHtmlOptionsForm.GetBatchContent(GetOutputLevel(level));
                OutputTypeManager.Instance.SetBatchContent(level, batchContent);
            }
        }

        public bool SetBatchContentWithSettings(OutputTypeLevel level)
        {
            using (ReportStructureHtmlOptionsForm reportStructureHtmlOptionsForm = new ReportStructureHtmlOptionsForm(OptionsType.XML))
            {
                // Only OK stores new content. Cancelling returns false and keeps the previous
                // switches.
                if (reportStructureHtmlOptionsForm.ShowDialog() == DialogResult.OK)
                {
                    // The form is still undisposed here, so its settings are read after the dialog
                    // closes but before the using block disposes it.
                    string batchContent = reportStructureHtmlOptionsForm.GetBatchContent(GetOutputLevel(level));
                    OutputTypeManager.Instance.SetBatchContent(level, batchContent);
                    return true;
                }
                return false;
            }
        }
    }
}
