/*
 * Holds the commit comment and label name for a synchronization wizard. LoadOptions copies both
 * values from a SynchronizationWizardOptions into the memo and text editors, and SaveOptions
 * writes them back; both do nothing in design mode.
 */
using SelsaRen.Diff.Shared.Common;
using System;
using System.Windows.Forms;

namespace SelsaRen.Diff.Shared.UI.Controls.Synchronize
{
    internal partial class AxCommentsAndLabel : AxDiffUserControl
    {
        #region Constructor
        public AxCommentsAndLabel()
        {
            InitializeComponent();
        }
        #endregion

        #region Language translation
        protected override void ApplyUILanguage()
        {
            base.ApplyUILanguage();
        }
        #endregion

        public void LoadOptions(SynchronizationWizardOptions wi)
        {
            // Skipped at design time, so the designer never reads the options object.
            if (DesignMode)
                return;

            axMetroTextBox.Text = wi.SourceControlComments;
            edtLabel.Text = wi.SourceControlLabelName;
        }

        public void SaveOptions(SynchronizationWizardOptions wi)
        {
            if (DesignMode)
                return;

            wi.SourceControlComments = axMetroTextBox.Text;
            wi.SourceControlLabelName = edtLabel.Text;
        }

        internal bool CheckLabel()
        {
            // True when the label text holds at least one space; an empty label gives false.
            return edtLabel.Text.Contains(" ");
        }

        public bool IsLabelAvailable
        {
            set 
            {
                // The caption and editor are always shown or hidden together.
                lblLabel.Visible = edtLabel.Visible = value;
            }
        }

        #region Dispose
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion
    }
}
