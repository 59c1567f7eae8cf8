// Stand-in for the maker's update check (SelsaRen.Updater.ProductUpdater). The real one asks the
// maker's update server for a newer version and a licence renewal; that server can't be had, so
// this one finds no update and says so when the user asks.
using System.Windows.Forms;
using SelsaRen.Activation;
using SelsaRen.Common.UI;

namespace SelsaRen.Updater
{
    /// <summary>
    /// Checks for a newer version of the product.
    /// </summary>
    public static class ProductUpdater
    {
        /// <summary>
        /// The text shown when the user asks for updates.
        /// </summary>
        public const string NoUpdateServerMessage = "The update server can't be reached. No update is available.";

        /// <summary>
        /// Checks for updates on the user's request and tells the outcome.
        /// </summary>
        public static void CheckForUpdates(IWin32Window owner, ActivationManager activationManager)
        {
            MessageBox.Show(owner, NoUpdateServerMessage, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// The check at startup (when the options ask for it); true when the application should close to
        /// install an update. No update is found, so false.
        /// </summary>
        public static bool CheckForUpdatesAndRenewalAtStartup(IWin32Window owner, IUpdaterOptions options, ActivationManager activationManager)
        {
            return false;
        }
    }
}
