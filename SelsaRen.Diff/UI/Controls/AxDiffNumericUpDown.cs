using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace SelsaRen.Diff.UI.Controls
{
    /// <summary>
    /// Numeric up-down control based on the spin editor
    /// </summary>
    public class AxDiffNumericUpDown : DevExpress.XtraEditors.SpinEdit 
    {
        /// <summary>
        /// Stays null because InitializeComponent creates nothing, so the check in Dispose skips
        /// it.
        /// </summary>
        private IContainer components;

        /// <summary>
        /// Default constructor
        /// </summary>
        public AxDiffNumericUpDown()
        {
            // Adds no behaviour to the spin editor it is built on.
            InitializeComponent();
        }

        #region Dispose

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Only managed components are released here; base disposal of the editor always runs.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        private void InitializeComponent()
        {
        }
    }
}
