using System.Windows.Forms;
using SelsaRen.Diff.Shared.Properties;

namespace SelsaRen.Diff.Shared.UI.Forms
{
    /// <summary>
    /// The notice of the unlicensed community edition.
    /// </summary>
    public static class CommunityEditionForm
    {
        /// <summary>
        /// Shows what the community edition can do.
        /// </summary>
        public static void ShowForm(IWin32Window owner)
        {
            EditionNoticeForm.ShowNotice(owner, Application.ProductName, strings.CommunityEditionCanConnectOnly);
        }
    }
}
