/*
 * Declares a private parameterless, void-returning delegate type nested in the ribbon form.
 */
using System.Windows.Forms;

namespace SelsaRen.Diff.UI.Forms
{
    public partial class MainForm : DevExpress.XtraBars.Ribbon.RibbonForm
    {
        private delegate void ShowCommunityFormDelegate();
    }
}
