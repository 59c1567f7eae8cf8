using System.Windows.Forms;
using SelsaRen.Activation;
using SelsaRen.Activation.UI;
using SelsaRen.Common.Misc;
using SelsaRen.Common.UI.Forms;

namespace SelsaRen.Common.UI.Classes
{
    /// <summary>
    /// The licence windows: the notice at startup, the activation window and the about box. They show
    /// what the activation manager says; none of them changes the licence.
    /// </summary>
    public static class ActivationUI
    {
        /// <summary>The text of the notice when the product is not activated.</summary>
        public const string NotActivatedNotice = "This copy is not activated. It runs as the unlicensed edition: comparisons of live databases and snapshots only, no command line.";

        /// <summary>The text of the activation window.</summary>
        public const string ActivationNotAvailable = "This copy is not activated, and it can't be activated here: no activation service is available.";

        /// <summary>
        /// Shows the notice of the licence state when the product is neither activated nor registered.
        /// True when the program goes on: the unlicensed edition always does.
        /// </summary>
        public static bool ShowTrialNotice(IWin32Window owner, ActivationManager manager)
        {
            if (manager == null || (manager.State != ActivationState.Activated && manager.State != ActivationState.Registered))
            {
                MetroMessage.Info(owner, NotActivatedNotice);
            }
            return true;
        }

        /// <summary>
        /// Shows the activation window.
        /// </summary>
        public static void ShowActivation(IWin32Window owner, ActivationManager manager, bool useSkins)
        {
            MetroMessage.Info(owner, ActivationNotAvailable);
        }

        /// <summary>
        /// Shows the about box: the product, its version and its licence state; the number of licences
        /// when one is given (not -1).
        /// </summary>
        public static void ShowAbout(IWin32Window owner, ActivationManager manager, int numberOfLicenses)
        {
            AboutForm.Show(owner, manager, ProductInfo.Instance.ProductName, numberOfLicenses);
        }
    }
}
