/*
 * Produces the C# package output fragment for a given output level from a PackageForm and stores
 * it in OutputTypeManager. It does this either straight from the form's settings or only after the
 * user confirms the dialog.
 */
using SelsaRen.Diff.UI.Controls.Batch;
using SelsaRen.Diff.UI.Forms;
using System.Windows.Forms;

namespace SelsaRen.Diff.Engine.Batch.Outputs
{
    public class CSharpOutput : IOutputType
    {
        #region Methods

        public void SetBatchContent(OutputTypeLevel level)
        {
            using (PackageForm packageForm = new PackageForm(PackageAction.CSharp))
            {
                OutputTypeManager.Instance.SetBatchContent(level, packageForm.GetBatchContent(UI.Commons.GetOutputLevel(level)));
            }
        }

        public bool SetBatchContentWithSettings(OutputTypeLevel level)
        {
            using (PackageForm packageForm = new PackageForm(PackageAction.CSharp))
            {
                // Any result other than OK stores nothing and returns false; the using block
                // disposes the form in either case.
                if (packageForm.ShowDialog() == DialogResult.OK)
                {
                    OutputTypeManager.Instance.SetBatchContent(level, packageForm.GetBatchContent(UI.Commons.GetOutputLevel(level)));
                    return true;
                }
                return false;
            }
        }

        #endregion
    }
}
