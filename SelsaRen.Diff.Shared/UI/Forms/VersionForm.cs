using System.Windows.Forms;
using SelsaRen.Diff.Shared.Properties;

namespace SelsaRen.Diff.Shared.UI.Forms
{
    /// <summary>
    /// The notice of the edition that runs, shown once per version (see MainForm.ShowVersionForm).
    /// </summary>
    public static class VersionForm
    {
        /// <summary>
        /// Shows that the Standard edition runs and that not all features are in it.
        /// </summary>
        public static void ShowForm(IWin32Window owner)
        {
            EditionNoticeForm.ShowNotice(owner, strings.StandardEdition, GuiStrings.NotAllFeaturesAvailableInStandard);
        }
    }
}
