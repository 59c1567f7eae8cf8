/*
 * Stores the batch switch text for an HTML output using a ReportStructureHtmlOptionsForm opened
 * with OptionsType.HTMLStructure. It differs from HtmlDestinationOutput only in passing true as
 * the second argument of GetBatchContent. SetBatchContent reads the text without showing the form.
 * SetBatchContentWithSettings shows the form modally and stores the text only on OK.
 */
using System.Windows.Forms;
using static SelsaRen.Diff.Shared.UI.Commons;
using SelsaRen.Diff.Shared.UI.Controls.Batch;
using SelsaRen.Diff.Shared.UI;
using SelsaRen.Diff.Shared.UI.Forms;

namespace SelsaRen.Diff.Shared.Engine.Batch.Outputs
{
    public class HtmlSourceOutput : IOutputType
    {
        public void SetBatchContent(OutputTypeLevel level)
        {
            using (ReportStructureHtmlOptionsForm reportStructureHtmlOptionsForm = new ReportStructureHtmlOptionsForm(OptionsType.HTMLStructure))
            {
                // The extra true argument is the only difference from HtmlDestinationOutput, which
                // builds the same form type.
                string batchContent = reportStructureHtmlOptionsForm.GetBatchContent(GetOutputLevel(level), true);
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
                    string batchContent = reportStructureHtmlOptionsForm.GetBatchContent(GetOutputLevel(level), true);
                    OutputTypeManager.Instance.SetBatchContent(level, batchContent);
                    return true;
                }
                return false;
            }
        }
    }
}
