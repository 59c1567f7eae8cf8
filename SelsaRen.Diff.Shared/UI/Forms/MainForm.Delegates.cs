/*
 * Declares a private no-argument, void delegate type inside the main form.
 */
using DevExpress.XtraBars.Ribbon;

namespace SelsaRen.Diff.Shared.UI.Forms
{
    public partial class MainForm : RibbonForm
    {
        #region Delegates

        private delegate void ShowCommunityFormDelegate();

        #endregion
    }
}
