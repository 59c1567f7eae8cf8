/*
 * Shows two package-selection panels side by side, source on the left and destination on the
 * right, each holding an SSISConnection. Fill loads both panels from a PackageProject's master and
 * target connections, and the three buttons copy one side onto the other or swap them.
 * CheckConnection validates one side on demand. ConnectionMaster and ConnectionTarget expose
 * whatever each panel holds now, which after a copy or swap can differ from the project's own
 * connections.
 */
using SelsaRen.Common.UI;
using SelsaRen.Common.UI.Forms;
using SelsaRen.Diff.Shared.Engine.SSIS;
using SelsaRen.Diff.Shared.Properties;
using System;
using System.Windows.Forms;

namespace SelsaRen.Diff.Shared.UI.Controls.Compare
{
    public partial class axConnectTo2Pkg : UserControl
    {
        /// <summary>
        /// Project last passed to Fill; its two connections seed the panels.
        /// </summary>
        PackageProject m_project;

        public axConnectTo2Pkg()
        {
            InitializeComponent();

            InitButtons();
        }

        private void InitButtons()
        {
            btnClone.Image = Icons.arrow_large_left.Large();
            btnCloneBack.Image = Icons.arrow_large_right.Large();
            btnReverse.Image = Icons.exchange_large.Large();

            // These literal tooltips apply until Fill replaces them with the GuiStrings texts.
            btnClone.SetTooltip("Copy source to destination");
            btnReverse.SetTooltip("Reverse source and destination");
            btnCloneBack.SetTooltip("Copy destination to source");
        }

        public void Fill(PackageProject project)
        {
            m_project = project;

            // The designer leaves each panel's Connection null, so the other members here rely on
            // this call having supplied one.
            axPackageSelection1.Fill(m_project.ConnectionMaster);
            axPackageSelection2.Fill(m_project.ConnectionTarget);

            btnClone.SetTooltip(GuiStrings.CopySourceToDestination);
            btnReverse.SetTooltip(GuiStrings.ReverseSourceAndDestination);
            btnCloneBack.SetTooltip(GuiStrings.CopyDestinationToSource);
        }

        public bool CheckConnection(bool silentMode, bool isSource)
        {
            // With nothing checked this returns false early. In silent mode no message is shown,
            // neither here nor for the existence check below.
            bool result = isSource ? axPackageSelection1.Connection.GetCountCheckedPackages() > 0 : axPackageSelection2.Connection.GetCountCheckedPackages() > 0;
            if (!result)
            {
                string text = isSource ? GuiStrings.SourceInformationMissing : GuiStrings.DestinationInformationMissing;
                // Ensures the missing-information sentence ends with a period before the blank
                // line and the select-a-package prompt are appended.
                if (!text.EndsWith(".")) { text += "."; }

                if (!silentMode) { MetroMessage.Info(this, text + Environment.NewLine + Environment.NewLine + GuiStrings.SelectAtLeastOnePackage); }
                return false;
            }

            // Runs only once at least one package is checked; its result is returned even in
            // silent mode.
            result = isSource ? axPackageSelection1.Connection.CheckIfPackagesExist() : axPackageSelection2.Connection.CheckIfPackagesExist();
            if (!result && !silentMode)
            {
                string message = isSource ? GuiStrings.SourceInformationMissing : GuiStrings.DestinationInformationMissing;
                message += Environment.NewLine + Environment.NewLine;
                message += GuiStrings.PackagesDoNotExistAtLocation;

                MetroMessage.Info(this, message);
            }

            return result;
        }

        public SSISConnection ConnectionMaster
        {
            get
            {
                return axPackageSelection1.Connection;
            }
        }

        public SSISConnection ConnectionTarget
        {
            get
            {
                return axPackageSelection2.Connection;
            }
        }

        private void btnClone_Click(object sender, EventArgs e)
        {
            axPackageSelection2.Fill(axPackageSelection1.Connection);
        }

        private void btnReverse_Click(object sender, EventArgs e)
        {
            // Snapshot the source before panel 1 is refilled with the destination, so the former
            // source can still be moved into panel 2.
            SSISConnection cMaster = axPackageSelection1.Connection.Clone() as SSISConnection;
            axPackageSelection1.Fill(axPackageSelection2.Connection);
            axPackageSelection2.Fill(cMaster);
        }

        private void btnCloneBack_Click(object sender, EventArgs e)
        {
            axPackageSelection1.Fill(axPackageSelection2.Connection);
        }
    }
}
