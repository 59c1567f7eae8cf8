namespace SelsaRen.Diff.Engine.Batch.Outputs
{
    using SelsaRen.Diff.UI.Controls.Batch;
    using SelsaRen.Diff.Forms;
    
    /// <summary>
    /// Xml output implementaion class
    /// </summary>
    public class XmlOutput : IOutputType
    {
        /// <summary>
        /// Save the actual output cli options into the batch content object
        /// </summary>
        /// <param name="level"></param>
        public void SetBatchContent(OutputTypeLevel level)
        {
            using (var reportStructureHtmlOptionsForm = new ReportStructureHtmlOptionsForm(OptionsType.XML) as ReportStructureHtmlOptionsForm)
            {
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
            using (var reportStructureHtmlOptionsForm = new ReportStructureHtmlOptionsForm(OptionsType.XML) as ReportStructureHtmlOptionsForm)
            {
                if (reportStructureHtmlOptionsForm.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    string batchContent = reportStructureHtmlOptionsForm.GetBatchContent(UI.Commons.GetOutputLevel(level), false);
                    OutputTypeManager.Instance.SetBatchContent(level, batchContent);
                    return true;
                }
            }

            return false;
        }
    }
}
