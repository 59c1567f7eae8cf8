using System;
using System.Windows.Forms;

namespace SelsaRen.Common.UI.Controls
{
    /// <summary>
    /// The base of the products' user controls: it sets the texts of the control in the user's
    /// language when the control loads.
    /// </summary>
    public class AxUserControl : UserControl
    {
        /// <summary>
        /// Sets the texts of the control in the user's language; at run time it is called on load.
        /// </summary>
        protected virtual void ApplyUILanguage()
        {
        }

        /// <summary>
        /// Sets the texts before the control is shown.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            if (!DesignMode)
            {
                ApplyUILanguage();
            }
            base.OnLoad(e);
        }
    }
}
