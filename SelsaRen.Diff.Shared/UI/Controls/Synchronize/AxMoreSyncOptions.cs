/*
 * A user control that holds one link which opens the pre-sync options dialog. The link's Click
 * handler, wired in InitializeComponent, chooses which options object the dialog edits from the
 * kind of destination source in the current project.
 */
using System;
using SelsaRen.Diff.Shared.Engine.Db;
using SelsaRen.Diff.Shared.UI.Forms;
using DevExpress.XtraEditors;

namespace SelsaRen.Diff.Shared.UI.Controls.Synchronize
{
    /// <summary>
    /// User Control for More shared options
    /// </summary>
    internal partial class AxMoreSyncOptions : AxDiffUserControl
    {
        #region Constructor
        /// <summary>
        /// Constructor
        /// </summary>
        public AxMoreSyncOptions()
        {
            InitializeComponent();
        }
        #endregion

        #region Events

        private void LinklblMorePreSyncOptions_Click(object sender, EventArgs e)
        {
            // Only Database and SourceControl destinations open a dialog; for any other source
            // kind, the click does nothing.
            if (Commons.CurrentProject.DestinationDatabase.DatabaseInfo.DiffSourceType ==
                DiffDataSourceType.Database)
            {
                using (PreSyncOptionsForm PreSyncOptionsForm = new PreSyncOptionsForm(Commons.CurrentProjectOptions))
                {
                    PreSyncOptionsForm.ShowDialog();
                }
            }
            else if (Commons.CurrentProject.DestinationDatabase.DatabaseInfo.DiffSourceType ==
                     DiffDataSourceType.SourceControl)
            {
                // Source-control destinations edit the root project's synchronization wizard
                // options instead of the current project's options.
                using (PreSyncOptionsForm PreSyncOptionsForm =
                    new PreSyncOptionsForm(Commons.RootDiffProject.SynchronizationWizardOptions))
                {
                    PreSyncOptionsForm.ShowDialog();
                }
            }
        }
        #endregion
    }
}
