namespace SelsaRen.Diff.Engine.Batch.Outputs
{
    using SelsaRen.Diff.UI.Controls.Batch;
    using SelsaRen.Diff.Forms;

    /// <summary>
    /// Html output implementaion class
    /// </summary>
    public class HtmlSourceOutput : IOutputType
    {
        /// <summary>
        /// Save the actual output cli options into the batch content object
        /// </summary>
        /// <param name="level"></param>
        public void SetBatchContent(OutputTypeLevel level)
        {
            // Shares the HTMLStructure option set with HtmlDestinationOutput; the true flag below
            // is the only difference between them.
            using (var reportStructureHtmlOptionsForm = new ReportStructureHtmlOptionsForm(OptionsType.HTMLStructure) as ReportStructureHtmlOptionsForm)
            {
                // True here, while HtmlDestinationOutput passes false, which is how the two
                // structure reports get different switches.
                string batchContent = reportStructureHtmlOptionsForm.GetBatchContent(UI.Commons.GetOutputLevel(level), true);
                OutputTypeManager.Instance.SetBatchContent(level, batchContent);
            }
        }

        /// <summary>
        /// Save the actual output cli options into the batch content object
        /// </summary>
        /// <param name="level"></param>
        public bool SetBatchContentWithSettings(OutputTypeLevel level)
        {
            using (var reportStructureHtmlOptionsForm = new ReportStructureHtmlOptionsForm(OptionsType.HTMLStructure) as ReportStructureHtmlOptionsForm)
            {
                // Only an OK result replaces the stored switches; on cancel the earlier content
                // stays.
                if (reportStructureHtmlOptionsForm.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    string batchContent = reportStructureHtmlOptionsForm.GetBatchContent(UI.Commons.GetOutputLevel(level), true);
                    OutputTypeManager.Instance.SetBatchContent(level, batchContent);

                    return true;
                }
            }

            return false;
        }
    }
}
