/*
 * Shows four wizard steps as rows of an icon and a caption. Each row is styled by comparing its
 * fixed index with the current step. Earlier steps get a check image, the current step a run image
 * and bold text, and later steps no image. The constructor marks only the first row;
 * SetCurrentStep restyles all four.
 */
using SelsaRen.Diff.Shared.Common;
using SelsaRen.Diff.Shared.UI.Controls;
using DevExpress.Utils.Svg;
using System.Drawing;
using System.Windows.Forms;

namespace SelsaRen.Diff.Shared.UI.Controls.Synchronize
{
    public partial class axSyncWizardSteps : AxDiffUserControl
    {
        #region Constructors
        public axSyncWizardSteps()
        {
            InitializeComponent();

            // Only the first row is styled here; the other rows keep their designer state until
            // SetCurrentStep runs.
            ApplyStepSettings(picSyncDirection, lblSyncDirection, 0, 0);
        }
        #endregion
        
        #region Private methods

        /// <summary>
        /// Example: with current step 2, rows 0 and 1 get CHECK in regular text, row 2 gets RUN in
        /// bold, and row 3 gets no image.
        /// </summary>
        private void ApplyStepSettings(DevExpress.XtraEditors.PictureEdit picStepImage, 
            DevExpress.XtraEditors.LabelControl lblStepText, int currentStepIndex, int applyingStepIndex)
        {
            if (currentStepIndex < applyingStepIndex)
            {
                picStepImage.Image = null;
                // Building from the existing font keeps its family and size and changes only the
                // style.
                lblStepText.Font = new Font(lblStepText.Font, FontStyle.Regular);
            }
            else if (currentStepIndex == applyingStepIndex)
            {
                picStepImage.Image = ImageHelper.Instance[ImageHelper.Png16.RUN];
                lblStepText.Font = new Font(lblStepText.Font, FontStyle.Bold);
            }
            else if (currentStepIndex > applyingStepIndex)
            {
                picStepImage.Image = ImageHelper.Instance[ImageHelper.Png16.CHECK];
                lblStepText.Font = new Font(lblStepText.Font, FontStyle.Regular);
            }
        }

        #endregion

        #region Internal methods

        /// <summary>
        /// A stepIndex above 3 marks every row checked; a negative one leaves every row blank.
        /// </summary>
        internal void SetCurrentStep(int stepIndex)
        {

            // Indices 0 to 3 match the table rows: direction, dependencies, output options, then
            // summary.
            ApplyStepSettings(picSyncDirection, lblSyncDirection, stepIndex, 0);
            ApplyStepSettings(picDependencies, lblDependencies, stepIndex, 1);
            ApplyStepSettings(picOutputOptions, lblOutputOptions, stepIndex, 2);
            ApplyStepSettings(picSummaryAndWarnings, lblSummaryAndWarnings, stepIndex, 3);
        }

        #endregion

        #region Dispose
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                // Releases the designer's component container before the base control disposes
                // itself.
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

    }
}
