namespace SelsaRen.Diff.Engine.Batch.Outputs
{
    using SelsaRen.Diff.UI.Controls.Batch;
    using SelsaRen.Diff.Forms;

    /// <summary>
    /// Html output implementaion class
    /// </summary>
    public class HtmlDestinationOutput : IOutputType
    {
        /// <summary>
        /// Save the actual output cli options into the batch content object
        /// </summary>
        /// <param name="level"></param>
        public void SetBatchContent(OutputTypeLevel level)
        {
            // Builds the switches from the form's stored settings without showing it, so the saved
            // job keeps the last chosen structure report options.
            using (var reportStructureHtmlOptionsForm = new ReportStructureHtmlOptionsForm(OptionsType.HTMLStructure) as ReportStructureHtmlOptionsForm)
            {
                // The false flag is what this class passes where HtmlSourceOutput passes true,
                // although both use the HTMLStructure option set.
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
            using (var reportStructureHtmlOptionsForm = new ReportStructureHtmlOptionsForm(OptionsType.HTMLStructure) as ReportStructureHtmlOptionsForm)
            {
                // On Cancel nothing is written, so the earlier content for this level stays in
                // place and false is returned.
                if (reportStructureHtmlOptionsForm.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    string batchContent = reportStructureHtmlOptionsForm.GetBatchContent(UI.Commons.GetOutputLevel(level), false);
                    OutputTypeManager.Instance.SetBatchContent(level, batchContent);

                    return true;
                }
            }
            // Also reached when the dialog is cancelled or closed.
            return false;
        }
    }
}
