/*
 * Stores the batch switch text for the executable package output. Both methods build a PackageForm
 * for PackageAction.Executable, ask it for the text for the given level, and hand that text to
 * OutputTypeManager. SetBatchContent reads the text without showing the form.
 * SetBatchContentWithSettings first shows the form as a modal dialog.
 */
using System.Windows.Forms;
using static SelsaRen.Diff.Shared.UI.Commons;
using SelsaRen.Diff.Shared.UI.Controls.Batch;
using SelsaRen.Diff.Shared.UI.Forms;

namespace SelsaRen.Diff.Shared.Engine.Batch.Outputs
{
    public class ExecutableOutput : IOutputType
    {
        public void SetBatchContent(OutputTypeLevel level)
        {
            using (PackageForm packageForm = new PackageForm(PackageAction.Executable))
            {
                string batchContent = packageForm.GetBatchContent(GetOutputLevel(level));
                OutputTypeManager.Instance.SetBatchContent(level, batchContent);
            }
        }
        public bool SetBatchContentWithSettings(OutputTypeLevel level)
        {
            using (PackageForm packageForm = new PackageForm(PackageAction.Executable))
            {
                // Only OK stores new content and returns true. Cancel or close returns false and
                // leaves the level's earlier content as it was.
                if (packageForm.ShowDialog() == DialogResult.OK)
                {
                    string batchContent = packageForm.GetBatchContent(GetOutputLevel(level));
                    OutputTypeManager.Instance.SetBatchContent(level, batchContent);
                    return true;
                }
                return false;
            }
        }
    }
}
