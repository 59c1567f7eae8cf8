using SelsaRen.Diff.Shared.UI;
using SelsaRen.Diff.Shared.UI.Controls.Batch;
using SelsaRen.Diff.Shared.UI.Forms;

namespace SelsaRen.Diff.Shared.Engine.Batch.Outputs
{
    /// <summary>
    /// The Excel output.
    /// </summary>
    public class ExcelOutput : IOutputType
    {
        /// <summary>
        /// Sets the Excel output and uses default values for its properties.
        /// </summary>
        /// <param name="level">The output type level whether it's primary or secondary.</param>
        public void SetBatchContent(OutputTypeLevel level)
        {
            using (ReportStructureHtmlOptionsForm excelOutput = new ReportStructureHtmlOptionsForm(OptionsType.Excel))
            {
                // The false argument is passed the same way in both methods so default and
                // dialog-driven content match.
                string batchContent = excelOutput.GetBatchContent(Commons.GetOutputLevel(level), false);
                OutputTypeManager.Instance.SetBatchContent(level, batchContent);
            }
        }

        /// <summary>
        /// Sets/Changes the Excel output.
        /// </summary>
        /// <param name="level">The output type level whether it's primary or secondary.</param>
        public bool SetBatchContentWithSettings(OutputTypeLevel level)
        {
            using (ReportStructureHtmlOptionsForm excelOutput = new ReportStructureHtmlOptionsForm(OptionsType.Excel))
            {
                // Content is only replaced when the dialog returns OK; otherwise the previous
                // setting for this level stays.
                if (excelOutput.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    string batchContent = excelOutput.GetBatchContent(Commons.GetOutputLevel(level), false);
                    OutputTypeManager.Instance.SetBatchContent(level, batchContent);
                    return true;
                }

                return false;
            }
        }
    }
}
