/*
 * Stores the batch switch text for the HTML output built from a ReportStructureHtmlOptionsForm
 * opened with OptionsType.HTMLDetailed. Both methods read the text for the level with
 * GetBatchContent and pass it to OutputTypeManager. SetBatchContent does this without showing the
 * form. SetBatchContentWithSettings does it only after the user accepts the modal dialog.
 */
using System.Windows.Forms;
using static SelsaRen.Diff.Shared.UI.Commons;
using SelsaRen.Diff.Shared.UI.Controls.Batch;
using SelsaRen.Diff.Shared.UI;
using SelsaRen.Diff.Shared.UI.Forms;

namespace SelsaRen.Diff.Shared.Engine.Batch.Outputs
{
    public class HtmlOutput : IOutputType
    {
        public void SetBatchContent(OutputTypeLevel level)
        {
            using (ReportStructureHtmlOptionsForm reportStructureHtmlOptionsForm = new ReportStructureHtmlOptionsForm(OptionsType.HTMLDetailed))
            {
                string batchContent = reportStructureHtmlOptionsForm.GetBatchContent(GetOutputLevel(level));
                OutputTypeManager.Instance.SetBatchContent(level, batchContent);
            }
        }

        public bool SetBatchContentWithSettings(OutputTypeLevel level)
        {
            using (ReportStructureHtmlOptionsForm reportStructureHtmlOptionsForm = new ReportStructureHtmlOptionsForm(OptionsType.HTMLDetailed))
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
