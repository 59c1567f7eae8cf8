/*
 * Lets the user edit an SSIS connection through the embedded AxIntegrationServices control. The
 * constructor loads the passed connection into the control. The OK button validates and tests the
 * input, saves the options and takes the control's connection as the result before closing with
 * OK. Callers then read Connection and Packages. F1 or the title-bar help button opens the help
 * page.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using SelsaRen.Diff.Shared.DiffCommon;
using SelsaRen.Diff.Shared.Engine.SSIS;
using SelsaRen.Diff.Shared.Common;
using SelsaRen.Diff.Shared.UI.Controls;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using SelsaRen.Common.Logging;
using SelsaRen.Common.UI;

namespace SelsaRen.Diff.Shared.UI.Forms
{
    public partial class IntegrationServicesForm : XtraForm
    {
        private SSISConnection m_connection;


        #region page "form"

        public IntegrationServicesForm(SSISConnection con)
        {
            InitializeComponent();
            Theming.EnableTextEditContextMenuTheme(this);            

            // When DesignMode is true, m_connection stays null and the control gets no options.
            if (DesignMode)
                return;

            m_connection = con;
            usrIntegrationServices.LoadOptions(con);
        }
        #endregion

        #region ConnectionProperties
        public SSISConnection Connection
        {
            get { return m_connection; }
        }

        /// <summary>
        /// Reads through m_connection, so it throws if the connection was never set.
        /// </summary>
        public List<Package> Packages
        {
            get { return m_connection.Packages; }
        }
        #endregion

        #region events
        private void btnConnect_Click(object sender, EventArgs e)
        {
            using (new WaitingOperation(this))
            {
                var directory = System.IO.Directory.GetCurrentDirectory();
                // The checks run with the startup path as the working directory. The caller's
                // directory is put back on both the success and failure paths.
                System.IO.Directory.SetCurrentDirectory(Application.StartupPath);

                // The && skips the connection test when the input check fails. On failure the form
                // stays open with no DialogResult set.
                if (usrIntegrationServices.CheckCorrectness(false) && usrIntegrationServices.InitAndCheckConnect())
                {
                    usrIntegrationServices.SaveOptions();
                    // Replaces the connection passed to the constructor, so Connection returns the
                    // control's object.
                    this.m_connection = usrIntegrationServices.Connection;
                    DialogResult = DialogResult.OK;
                    System.IO.Directory.SetCurrentDirectory(directory);
                    Close();
                }
                System.IO.Directory.SetCurrentDirectory(directory);
            }
        }
        #endregion

        private void FormIntegrationServices_Activated(object sender, EventArgs e)
        {
            btnConnect.Focus();
        }

        private void FormIntegrationServices_Shown(object sender, EventArgs e)
        {
            usrIntegrationServices.UpdateFocus();
        }

        private void IntegrationServicesForm_Load(object sender, EventArgs e)
        {
            Logger.Info("Integration services form");
        }

        private void btnCancel1_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void IntegrationServicesForm_HelpButtonClicked(object sender, System.ComponentModel.CancelEventArgs e)
        {
            Commons.GoToHelpPage();
        }

        /// <summary>
        /// The form gets this before its child controls because KeyPreview is set.
        /// </summary>
        private void IntegrationServicesForm_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F1)
            {
                Commons.GoToHelpPage();
            }
        }
    }
}
