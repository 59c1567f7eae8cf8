namespace SelsaRen.Diff.Engine.Batch.Outputs
{
    using SelsaRen.Diff.UI.Controls.Batch;
    using SelsaRen.Diff.Forms;

    /// <summary>
    /// Html output implementaion class
    /// </summary>
    public class HtmlOutput : IOutputType
    {
        /// <summary>
        /// Save the actual output cli options into the batch content object
        /// </summary>
        /// <param name="level"></param>
        public void SetBatchContent(OutputTypeLevel level)
        {
            // Uses the HTMLDetailed option set; the switches come from stored settings and no
            // dialog is shown.
            using (var reportStructureHtmlOptionsForm = new ReportStructureHtmlOptionsForm(OptionsType.HTMLDetailed) as ReportStructureHtmlOptionsForm)
            {
                // The level is turned into the switch suffix, so primary and secondary outputs get
                // different switch names.
                string batchContent = reportStructureHtmlOptionsForm.GetBatchContent(UI.Commons.GetOutputLevel(level), false);
                OutputTypeManager.Instance.SetBatchContent(level, batchContent);
            }

        }

        /// <summary>
        /// Save the actual output cli options into the batch content object
        /// </summary>
        /// <param name="level"></param>
        public bool SetBatchContentWithSettings(OutputTypeLevel level)
        {
            using (var reportStructureHtmlOptionsForm = new ReportStructureHtmlOptionsForm(OptionsType.HTMLDetailed) as ReportStructureHtmlOptionsForm)
            {
                // Only an OK result replaces the stored switches for this level; a cancel keeps
                // the earlier content.
                if (reportStructureHtmlOptionsForm.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    string batchContent = reportStructureHtmlOptionsForm.GetBatchContent(UI.Commons.GetOutputLevel(level), false);
                    OutputTypeManager.Instance.SetBatchContent(level, batchContent);

                    return true;
                }
            }

            // Returned on cancel, telling the caller that no new content was saved.
            return false;
        }
    }
}
