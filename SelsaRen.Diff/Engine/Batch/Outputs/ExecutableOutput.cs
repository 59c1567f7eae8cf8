/*
 * Builds the executable package fragment from a PackageForm in Executable mode and stores it
 * through OutputTypeManager under the given level, with or without first showing the dialog.
 */
using SelsaRen.Diff.UI.Controls.Batch;
using SelsaRen.Diff.UI.Forms;
using System.Windows.Forms;

namespace SelsaRen.Diff.Engine.Batch.Outputs
{
    public class ExecutableOutput : IOutputType
    {
        #region Methods

        public void SetBatchContent(OutputTypeLevel level)
        {
            // No dialog is shown here, so the fragment reflects the form's settings as
            // constructed.
            using (PackageForm packageForm = new PackageForm(PackageAction.Executable))
            {
                string content = packageForm.GetBatchContent(UI.Commons.GetOutputLevel(level));
                OutputTypeManager.Instance.SetBatchContent(level, content);
            }
        }

        public bool SetBatchContentWithSettings(OutputTypeLevel level)
        {
            using (PackageForm packageForm = new PackageForm(PackageAction.Executable))
            {
                // The content is stored and true returned only when the user confirms with OK.
                if (packageForm.ShowDialog() == DialogResult.OK)
                {
                    string content = packageForm.GetBatchContent(UI.Commons.GetOutputLevel(level));
                    OutputTypeManager.Instance.SetBatchContent(level, content);
                    return true;
                }
                return false;
            }
        }

        #endregion
    }
}
