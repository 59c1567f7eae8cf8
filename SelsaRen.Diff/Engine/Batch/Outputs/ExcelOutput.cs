/*
 * Gets the Excel report fragment from a ReportStructureHtmlOptionsForm opened in Excel mode and
 * passes it to OutputTypeManager under the given level. SetBatchContent reads the form without
 * showing it; SetBatchContentWithSettings shows it modally first.
 */
using SelsaRen.Diff.Forms;
using SelsaRen.Diff.UI.Controls.Batch;
using System.Windows.Forms;

namespace SelsaRen.Diff.Engine.Batch.Outputs
{
    public class ExcelOutput : IOutputType
    {
        #region Methods

        public void SetBatchContent(OutputTypeLevel level)
        {
            using (ReportStructureHtmlOptionsForm optionsForm = new ReportStructureHtmlOptionsForm(OptionsType.Excel))
            {
                // UI.Commons.GetOutputLevel translates the output level before the form formats
                // its content.
                string content = optionsForm.GetBatchContent(UI.Commons.GetOutputLevel(level), false);
                OutputTypeManager.Instance.SetBatchContent(level, content);
            }
        }

        public bool SetBatchContentWithSettings(OutputTypeLevel level)
        {
            using (ReportStructureHtmlOptionsForm optionsForm = new ReportStructureHtmlOptionsForm(OptionsType.Excel))
            {
                // Only an OK result stores the content and returns true; otherwise nothing
                // changes.
                if (optionsForm.ShowDialog() == DialogResult.OK)
                {
                    string content = optionsForm.GetBatchContent(UI.Commons.GetOutputLevel(level), false);
                    OutputTypeManager.Instance.SetBatchContent(level, content);
                    return true;
                }
                return false;
            }
        }

        #endregion
    }
}
