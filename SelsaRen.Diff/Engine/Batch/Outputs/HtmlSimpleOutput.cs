namespace SelsaRen.Diff.Engine.Batch.Outputs
{
    using SelsaRen.Diff.UI.Controls.Batch;
    using SelsaRen.Diff.Forms;

    /// <summary>
    /// Html output implementaion class
    /// </summary>
    public class HtmlSimpleOutput : IOutputType
    {
        /// <summary>
        /// Save the actual output cli options into the batch content object
        /// </summary>
        /// <param name="level"></param>
        public void SetBatchContent(OutputTypeLevel level)
        {
            // Uses the HTMLPlain option set and builds the switches from stored settings without
            // showing the form.
            using (var reportStructureHtmlOptionsForm = new ReportStructureHtmlOptionsForm(OptionsType.HTMLPlain) as ReportStructureHtmlOptionsForm)
            {
                // The false flag matches HtmlOutput and XmlOutput; only HtmlSourceOutput passes
                // true.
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
            using (var reportStructureHtmlOptionsForm = new ReportStructureHtmlOptionsForm(OptionsType.HTMLPlain) as ReportStructureHtmlOptionsForm)
            {
                // Only an OK result replaces the stored switches for this level; a cancel leaves
                // earlier content untouched.
                if (reportStructureHtmlOptionsForm.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    string batchContent = reportStructureHtmlOptionsForm.GetBatchContent(UI.Commons.GetOutputLevel(level), false);
                    OutputTypeManager.Instance.SetBatchContent(level, batchContent);

                    return true;
                }
            }

            // Returned on cancel, so the caller knows nothing was saved.
            return false;
        }
    }
}
