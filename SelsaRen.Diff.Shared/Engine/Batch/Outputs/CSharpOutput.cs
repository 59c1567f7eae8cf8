using SelsaRen.Diff.Shared.UI;
using SelsaRen.Diff.Shared.UI.Controls.Batch;
using SelsaRen.Diff.Shared.UI.Forms;

namespace SelsaRen.Diff.Shared.Engine.Batch.Outputs
{
    /// <summary>
    /// The CSharp output.
    /// </summary>
    public class CSharpOutput : IOutputType
    {
        /// <summary>
        /// Sets the CSharp output and uses default values for its properties.
        /// </summary>
        /// <param name="level">The output type level whether it's primary or secondary.</param>
        public void SetBatchContent(OutputTypeLevel level)
        {
            // A form is created only to read its default batch content; it is never shown and is
            // disposed afterwards.
            using (PackageForm csharpOutput = new PackageForm(PackageAction.CSharp))
            {
                OutputTypeManager.Instance.SetBatchContent(level, csharpOutput.GetBatchContent(Commons.GetOutputLevel(level)));
            }
        }

        /// <summary>
        /// Sets/Changes the CSharp output.
        /// </summary>
        /// <param name="level">The output type level whether it's primary or secondary.</param>
        public bool SetBatchContentWithSettings(OutputTypeLevel level)
        {
            using (PackageForm csharpOutput = new PackageForm(PackageAction.CSharp))
            {
                // Content is stored only when the user confirms; cancelling leaves the existing
                // content for this level unchanged and returns false.
                if (csharpOutput.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    OutputTypeManager.Instance.SetBatchContent(level, csharpOutput.GetBatchContent(Commons.GetOutputLevel(level)));
                    return true;
                }
                return false;
            }
        }
    }
}
