/*
 * Shows two package-selection panels side by side, source on the left and destination on the
 * right, with three buttons underneath. Fill loads each panel from a PackageProject, and the
 * ConnectionMaster and ConnectionTarget properties read the panels' current connections back.
 * CheckConnection reports whether a side has any checked packages. The buttons copy one side's
 * connection into the other or swap them, always by refilling a panel. Fill should run before
 * CheckConnection or the buttons, because the designer starts both panels with a null Connection.
 */
using System;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using SelsaRen.Common.UI;
using SelsaRen.Diff.Engine.SSIS;
using SelsaRen.Diff.Properties;
using SelsaRen.Diff.UI.Controls.Compare;
using SelsaRen.Common.UI.Forms;

namespace SelsaRen.Diff.UI.Controls.Compare
{
    /// <summary>
    ///     User control for Connect to Package to Package
    /// </summary>
    public partial class axConnectTo2Pkg : UserControl
    {
        /// <summary>
        /// Set by Fill and not read anywhere else in this control.
        /// </summary>
        private PackageProject m_project;

        /// <summary>
        ///     Initializes new instance of <see cref="axConnectTo2Pkg" /> class
        /// </summary>
        public axConnectTo2Pkg()
        {
            InitializeComponent();
            InitButtons();
        }

        /// <summary>
        /// The tooltips set here are literal texts, and Fill later replaces them with the
        /// GuiStrings versions.
        /// </summary>
        private void InitButtons()
        {
            btnClone.Image = Icons.ArrowRight.Large();
            btnCloneBack.Image = Icons.ArrowLeft.Large();
            btnReverse.Image = Icons.ArrowReverse.Large();

            btnClone.SetTooltip("Copy source to destination");
            btnReverse.SetTooltip("Reverse source and destination");
            btnCloneBack.SetTooltip("Copy destination to source");
        }

        /// <summary>
        /// Fill the lists with project data
        /// </summary>
        public void Fill(PackageProject project)
        {
            m_project = project;
            // The master connection goes to the left (source) panel and the target connection to
            // the right (destination) panel.
            axPackageSelection1.Fill(m_project.ConnectionMaster);
            axPackageSelection2.Fill(m_project.ConnectionTarget);

            btnClone.SetTooltip(GuiStrings.CopySourceToDestination);
            btnReverse.SetTooltip(GuiStrings.ReverseSourceAndDestination);
            btnCloneBack.SetTooltip(GuiStrings.CopyDestinationToSource);
        }

        /// <summary>
        /// Check if is connection established
        /// </summary>
        public bool CheckConnection(bool silentMode, bool isSource)
        {
            bool returnValue = false;

            // isSource picks the panel: true checks the left one, false the right one.
            if (isSource)
            {
                returnValue = axPackageSelection1.Connection.GetCountCheckedPackages() > 0;
            }
            else
            {
                returnValue = axPackageSelection2.Connection.GetCountCheckedPackages() > 0;
            }

            // In silent mode nothing is shown, but the same result is still returned to the
            // caller.
            if (!silentMode)
            {
                if (!returnValue)
                {
                    string message = isSource
                        ? GuiStrings.SourceInformationMissing
                        : GuiStrings.DestinationInformationMissing;
                    // A message without a final period gets one, so the sentence ends cleanly
                    // before the blank line and the "select at least one package" hint.
                    if (!message.EndsWith("."))
                    {
                        message += ".";
                    }
                    MetroMessage.Info(this, message + Environment.NewLine + Environment.NewLine + GuiStrings.SelectAtLeastOnePackage);
                }
            }

            return returnValue;
        }

        /// <summary>
        ///     Returns connection for master project
        /// </summary>
        public SSISConnection ConnectionMaster
        {
            get { return axPackageSelection1.Connection; }
        }

        /// <summary>
        ///     Returns connection for target project
        /// </summary>
        public SSISConnection ConnectionTarget
        {
            get { return axPackageSelection2.Connection; }
        }

        /// <summary>
        /// Clone source side into destination
        /// </summary>
        private void btnClone_Click(object sender, EventArgs e)
        {
            axPackageSelection2.Fill(axPackageSelection1.Connection);
        }

        /// <summary>
        /// Clone destination side into source
        /// </summary>
        private void btnCloneBack_Click(object sender, EventArgs e)
        {
            axPackageSelection1.Fill(axPackageSelection2.Connection);
        }

        /// <summary>
        /// Reverse packages
        /// </summary>
        private void btnReverse_Click(object sender, EventArgs e)
        {
            // A copy of the source connection is taken before panel 1 is refilled, so panel 2
            // receives the former source rather than whatever panel 1 holds after its refill.
            SSISConnection temp = axPackageSelection1.Connection.Clone() as SSISConnection;
            
            axPackageSelection1.Fill(axPackageSelection2.Connection);
            axPackageSelection2.Fill(temp);
        }
    }
}
