/*
 * Stores the batch switch text for an HTML output level using a ReportStructureHtmlOptionsForm
 * opened with OptionsType.HTMLStructure. It uses the same options type as HtmlSourceOutput but
 * calls GetBatchContent without the extra true argument. SetBatchContent takes the text straight
 * from the unshown form. SetBatchContentWithSettings shows the form modally and stores the text
 * only when the user confirms.
 */
using System.Windows.Forms;
using static SelsaRen.Diff.Shared.UI.Commons;
using SelsaRen.Diff.Shared.UI.Controls.Batch;
using SelsaRen.Diff.Shared.UI;
using SelsaRen.Diff.Shared.UI.Forms;

namespace SelsaRen.Diff.Shared.Engine.Batch.Outputs
{
    public class HtmlDestinationOutput : IOutputType
    {
        public void SetBatchContent(OutputTypeLevel level)
        {
            using (ReportStructureHtmlOptionsForm reportStructureHtmlOptionsForm = new ReportStructureHtmlOptionsForm(OptionsType.HTMLStructure))
            {
                string batchContent = reportStructureHtmlOptionsForm.GetBatchContent(GetOutputLevel(level));
                OutputTypeManager.Instance.SetBatchContent(level, batchContent);
            }
        }

        public bool SetBatchContentWithSettings(OutputTypeLevel level)
        {
            using (ReportStructureHtmlOptionsForm reportStructureHtmlOptionsForm = new ReportStructureHtmlOptionsForm(OptionsType.HTMLStructure))
            {
                // Returns false and stores nothing unless the dialog ends with OK, so a cancelled
                // edit keeps the level's previous switches.
                if (reportStructureHtmlOptionsForm.ShowDialog() == DialogResult.OK)
                {
                    string batchContent = reportStructureHtmlOptionsForm.GetBatchContent(GetOutputLevel(level));
                    OutputTypeManager.Instance.SetBatchContent(level, batchContent);
                    return true;
                }
                return false;
            }
        }
    }
}
