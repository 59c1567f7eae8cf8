using System.Runtime.InteropServices;
using System.Windows.Forms;
using SelsaRen.Diff.Integration.UI.Controls.Compare;

namespace SelsaRen.Diff.Integration.Ssms.UI
{
    /// <summary>
    /// The add-in's compare tool window. The studio creates it by its class name
    /// (CreateToolWindow2 in SsmsManager.CreateCompareWindow); it hosts the compare control, which
    /// is then IntegrationCompareControl.Instance.
    /// </summary>
    [ComVisible(true)]
    public class SsmsAddinCompareControl : UserControl
    {
        private readonly IntegrationCompareControl compareControl;

        /// <summary>
        /// Creates the tool window with its compare control filling it.
        /// </summary>
        public SsmsAddinCompareControl()
        {
            compareControl = new IntegrationCompareControl();
            compareControl.Dock = DockStyle.Fill;
            Controls.Add(compareControl);
        }
    }
}
