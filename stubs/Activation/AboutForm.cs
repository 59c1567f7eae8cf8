// Stand-in for the about box of the licence library (SelsaRen.Activation.UI.AboutForm): the product,
// its version and its licence state, which the stand-in always gives as not activated.
using System.Reflection;
using System.Windows.Forms;
using SelsaRen.Activation.UI.Misc;

namespace SelsaRen.Activation.UI
{
    /// <summary>
    /// The about box of a product.
    /// </summary>
    public static class AboutForm
    {
        /// <summary>
        /// Shows the product (its name, or the product assembly's when none is given), its version and its
        /// licence state; the number of licences when one is given (not negative).
        /// </summary>
        public static void Show(IWin32Window owner, ActivationManager manager, string productName, int numberOfLicenses)
        {
            Assembly assembly = ProductInfo.ApplicationAssembly ?? Assembly.GetEntryAssembly() ?? Assembly.GetExecutingAssembly();
            AssemblyName name = assembly.GetName();
            string text = string.Format("{0}\nVersion {1}\n\nLicence: {2}", productName ?? name.Name, name.Version,
                manager == null ? ActivationState.NotActivated : manager.State);
            if (numberOfLicenses >= 0)
            {
                text += string.Format("\nLicences: {0}", numberOfLicenses);
            }
            MessageBox.Show(owner, text, "About", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
    }
}
