/*
 * A Windows Forms user control that edits two column-association settings: whether columns with
 * similar names are associated, and the similarity threshold as a percentage. LoadOptions copies
 * both values from TO into the checkbox and numeric box, LoadDefaultOptions resets them to
 * unchecked and 80, and SaveOptions writes them back to TO. Load and save both return early in
 * design mode. The threshold box is enabled only while the checkbox is checked, and edits to
 * either control call SetDirty.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using SelsaRen.Diff.Properties;

using Janus.Windows.UI.Tab;
using Janus.Windows.EditControls;

using SelsaRen.Common.CommonLib2.Support;

namespace SelsaRen.Diff.UI.Controls.Compare
{
    /// <summary>
    /// Specifies advanced options for associating columns
    /// </summary>
    class AxAssociateColumnsOptions : AxDiffUserControl
    {
        private UIGroupBox gbxRenaming;
        private AxDiffNumericUpDown nudSimilarityDegree;
        private Label lblSimilarity;
        private UICheckBox chkAssociateSimilar;
        private UIGroupBox gbxPage;
        private Label lblOneTo99;
        private AxDescription axDescription;

        private System.ComponentModel.Container components = null;

        #region Properties
        /// <summary>
        /// The background style of the groupbox
        /// </summary>
        [Category("SelsaRen")]
        public BackgroundStyle BackgroundStyle
        {
            get { return this.gbxPage.BackgroundStyle; }
            set { this.gbxPage.BackgroundStyle = value; }
        }

        /// <summary>
        /// The value of the similarity degree
        /// </summary>
        [Category("SelsaRen")]
        private int SimilarityDegree
        {
            get
            {
                // Convert.ToInt32 rounds the decimal Value to the nearest integer, with ties going
                // to the even number, so 80.5 becomes 80.
                return Convert.ToInt32(this.nudSimilarityDegree.Value);
            }

            set
            {
                // The box is set up with Minimum 1 and Maximum 99 in InitializeComponent, so
                // values assigned here are expected to fall within that range.
                this.nudSimilarityDegree.Value = value;
            }

        }

        /// <summary>
        /// The value of the `Associate Similar` checkbox
        /// </summary>
        [Category("SelsaRen")]
        private bool AssociateSimilar
        {
            get
            {
                return this.chkAssociateSimilar.Checked;
            }

            set
            {
                this.chkAssociateSimilar.Checked = value;
                // The threshold box is enabled or disabled along with the checkbox, matching
                // CheckInterface.
                this.nudSimilarityDegree.Enabled = this.chkAssociateSimilar.Checked;
            }
        }
        #endregion

        #region Methods

        public void LoadOptions()
        {
            // This guard stops the designer from reading TO.
            if (DesignMode)
            {
                return;
            }

            this.AssociateSimilar = TO.AssociateSimilar;
            this.SimilarityDegree = TO.DegreeOfSimilarity;
            // CheckInterface runs again after both values are set, so the enabled state matches
            // the loaded checkbox.
            this.CheckInterface();
        }

        /// <summary>
        /// Loads the controls with defaults
        /// </summary>
        public void LoadDefaultOptions()
        {
            this.AssociateSimilar = false;
            // The value 80 matches the designer's initial Value and the "80%" default that the
            // constructor registers.
            this.SimilarityDegree = 80;
            this.CheckInterface();
        }

        /// <summary>
        /// Saves the user settings
        /// </summary>
        public void SaveOptions()
        {
            if (this.DesignMode)
            {
                return;
            }

            TO.AssociateSimilar = this.AssociateSimilar;
            TO.DegreeOfSimilarity = this.SimilarityDegree;
        }
        #endregion

        public AxAssociateColumnsOptions()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();
            // This registers "80%" as the default shown for the threshold box, the same value
            // LoadDefaultOptions restores.
            this.axDescription.SetDefaultValue(this.nudSimilarityDegree, "80%");
        }

        #region Overriden methods

        protected override void ApplyUILanguage()
        {
            // The base language is applied first, so the localized strings below replace the
            // designer's English captions and descriptions.
            base.ApplyUILanguage();
            this.gbxRenaming.Text = ControlStrings.RenamedColumnDetection;
            this.chkAssociateSimilar.Text = ControlStrings.AssociateColumns;
            this.axDescription.SetDescription(this.chkAssociateSimilar, ControlStrings.AssociateColumnsDesc);
            this.axDescription.SetDescription(this.nudSimilarityDegree, ControlStrings.SimilarityThresholdDesc);
            this.lblSimilarity.Text = ControlStrings.SimilarityThreshold;
            this.lblOneTo99.Text = ControlStrings.OneTo99;
        }

        #endregion

        private void CheckInterface()
        {
            this.nudSimilarityDegree.Enabled = this.chkAssociateSimilar.Checked;
        }

        private void chkAssociateSimilar_CheckedChanged(object sender, EventArgs e)
        {
            this.CheckInterface();
            // SetDirty marks the page as changed so the caller knows there are unsaved edits.
            this.SetDirty();
        }

        private void nudSimilarityDegree_Leave(object sender, EventArgs e)
        {
            // Only the upper bound is clamped when focus leaves; a typed value above 99 is pulled
            // back to 99.
            if(this.nudSimilarityDegree.Value > this.nudSimilarityDegree.Maximum)
            {
                this.nudSimilarityDegree.Value = this.nudSimilarityDegree.Maximum;
            }
        }

        private void nudSimilarityDegree_ValueChanged(object sender, EventArgs e)
        {
            this.SetDirty();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Renvevio code

        /// <summary>
        /// gbxPage fills the control, with gbxRenaming docked at the top and the description panel
        /// at the bottom; the threshold box starts disabled at 80.
        /// </summary>
        private void InitializeComponent()
        {
            this.gbxRenaming = new Janus.Windows.EditControls.UIGroupBox();
            this.nudSimilarityDegree = new SelsaRen.Diff.UI.Controls.AxDiffNumericUpDown();
            this.lblSimilarity = new System.Windows.Forms.Label();
            this.chkAssociateSimilar = new Janus.Windows.EditControls.UICheckBox();
            this.lblOneTo99 = new System.Windows.Forms.Label();
            this.gbxPage = new Janus.Windows.EditControls.UIGroupBox();
            this.axDescription = new SelsaRen.Diff.UI.Controls.AxDescription();
            ((System.ComponentModel.ISupportInitialize)(this.gbxRenaming)).BeginInit();
            this.gbxRenaming.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gbxPage)).BeginInit();
            this.gbxPage.SuspendLayout();
            this.SuspendLayout();
            // 
            // gbxRenaming
            // 
            this.gbxRenaming.BackColor = System.Drawing.Color.Transparent;
            this.gbxRenaming.Controls.Add(this.nudSimilarityDegree);
            this.gbxRenaming.Controls.Add(this.lblSimilarity);
            this.gbxRenaming.Controls.Add(this.chkAssociateSimilar);
            this.gbxRenaming.Controls.Add(this.lblOneTo99);
            this.gbxRenaming.Dock = System.Windows.Forms.DockStyle.Top;
            this.gbxRenaming.ForeColor = System.Drawing.Color.Navy;
            this.gbxRenaming.FormatStyle.ForeColor = System.Drawing.Color.Navy;
            this.gbxRenaming.FrameStyle = Janus.Windows.EditControls.FrameStyle.Flat;
            this.gbxRenaming.Location = new System.Drawing.Point(0, 10);
            this.gbxRenaming.Name = "gbxRenaming";
            this.gbxRenaming.Size = new System.Drawing.Size(338, 75);
            this.gbxRenaming.TabIndex = 1;
            this.gbxRenaming.Text = "Renamed Column Detection";
            // 
            // nudSimilarityDegree
            // 
            this.axDescription.SetDescription(this.nudSimilarityDegree, "A percentage similarity applied . 100 percent - the names are equal (case insensi" +
                    "tive). 0 percent - the names are completely different.");
            this.nudSimilarityDegree.Enabled = false;
            this.nudSimilarityDegree.Location = new System.Drawing.Point(209, 38);
            this.nudSimilarityDegree.Maximum = 99;
            this.nudSimilarityDegree.Minimum = 1;
            this.nudSimilarityDegree.Name = "nudSimilarityDegree";
            this.nudSimilarityDegree.Size = new System.Drawing.Size(40, 20);
            this.nudSimilarityDegree.TabIndex = 2;
            this.axDescription.SetTitle(this.nudSimilarityDegree, "Similarity Threshold (%)");
            this.nudSimilarityDegree.Value = 80;
            this.nudSimilarityDegree.ValueChanged += new System.EventHandler(this.nudSimilarityDegree_ValueChanged);
            this.nudSimilarityDegree.Leave += new System.EventHandler(this.nudSimilarityDegree_Leave);
            // 
            // lblSimilarity
            // 
            this.lblSimilarity.BackColor = System.Drawing.Color.Transparent;
            this.lblSimilarity.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lblSimilarity.Location = new System.Drawing.Point(32, 40);
            this.lblSimilarity.Name = "lblSimilarity";
            this.lblSimilarity.Size = new System.Drawing.Size(171, 18);
            this.lblSimilarity.TabIndex = 1;
            this.lblSimilarity.Text = "Similarity Threshold (%):";
            // 
            // chkAssociateSimilar
            // 
            this.chkAssociateSimilar.BackColor = System.Drawing.Color.Transparent;
            this.axDescription.SetDescription(this.chkAssociateSimilar, "Set the degree of similarity in column names. SelsaRen Diff uses algorithms for in" +
                    "distinct matching, similar to SOUNDEX.");
            this.chkAssociateSimilar.ForeColor = System.Drawing.SystemColors.ControlText;
            this.chkAssociateSimilar.Location = new System.Drawing.Point(16, 18);
            this.chkAssociateSimilar.Name = "chkAssociateSimilar";
            this.chkAssociateSimilar.Size = new System.Drawing.Size(248, 18);
            this.chkAssociateSimilar.TabIndex = 1;
            this.chkAssociateSimilar.Text = "Associa&te Columns Having Similar Names";
            this.axDescription.SetTitle(this.chkAssociateSimilar, "");
            this.chkAssociateSimilar.CheckedChanged += new System.EventHandler(this.chkAssociateSimilar_CheckedChanged);
            // 
            // lblOneTo99
            // 
            this.lblOneTo99.BackColor = System.Drawing.Color.Transparent;
            this.lblOneTo99.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lblOneTo99.Location = new System.Drawing.Point(251, 40);
            this.lblOneTo99.Name = "lblOneTo99";
            this.lblOneTo99.Size = new System.Drawing.Size(69, 18);
            this.lblOneTo99.TabIndex = 3;
            this.lblOneTo99.Text = "(1 to 99)";
            // 
            // gbxPage
            // 
            this.gbxPage.BackColor = System.Drawing.SystemColors.Control;
            this.gbxPage.BackgroundStyle = Janus.Windows.EditControls.BackgroundStyle.Panel;
            this.gbxPage.Controls.Add(this.axDescription);
            this.gbxPage.Controls.Add(this.gbxRenaming);
            this.gbxPage.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbxPage.FrameStyle = Janus.Windows.EditControls.FrameStyle.None;
            this.gbxPage.Location = new System.Drawing.Point(0, 0);
            this.gbxPage.Name = "gbxPage";
            this.gbxPage.Padding = new System.Windows.Forms.Padding(0, 10, 10, 0);
            this.gbxPage.Size = new System.Drawing.Size(348, 280);
            this.gbxPage.TabIndex = 0;
            // 
            // axDescription
            // 
            this.axDescription.BackColor = System.Drawing.Color.Transparent;
            this.axDescription.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.axDescription.Location = new System.Drawing.Point(0, 145);
            this.axDescription.Name = "axDescription";
            this.axDescription.ShowTabs = false;
            this.axDescription.Size = new System.Drawing.Size(338, 135);
            this.axDescription.TabIndex = 2;
            this.axDescription.TabStop = false;
            // 
            // AxAssociateColumnsOptions
            // 
            this.Controls.Add(this.gbxPage);
            this.Name = "AxAssociateColumnsOptions";
            this.Size = new System.Drawing.Size(348, 280);
            ((System.ComponentModel.ISupportInitialize)(this.gbxRenaming)).EndInit();
            this.gbxRenaming.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gbxPage)).EndInit();
            this.gbxPage.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        
        #endregion
    }
}
