using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using SelsaRen.Diff.Shared.Common;
using SelsaRen.Diff.Shared.Engine.Db;
using SelsaRen.Diff.Shared.UI;
using SelsaRen.Diff.Shared.UI.Controls.Compare;

namespace SelsaRen.Diff.Integration.UI.Controls.Compare
{
    /// <summary>
    /// The add-ins' compare window: the program's two data source panel, filled by "Set as
    /// source" and "Set as destination", and a Compare button that hands both data sources to
    /// SelsaRen Diff as a temporary project, which the program opens and compares at once.
    /// </summary>
    public class IntegrationCompareControl : UserControl
    {
        #region Part: Constants

        private const string APPLICATION_FILE_NAME = "SelsaRenDiff.exe";

        #endregion

        #region Part: Fields

        private AxConnectTo2DB axConnectTo2DB;
        private TableLayoutPanel tlpButtons;
        private DevExpress.XtraEditors.SimpleButton btnCompare;

        #endregion

        #region Part: Constructor

        /// <summary>
        /// Creates the control and makes it the <see cref="Instance"/>. The program's projects are
        /// made first when the host has none, since the data source panel reads them.
        /// </summary>
        public IntegrationCompareControl()
        {
            if (Commons.RootDiffProject == null)
            {
                Commons.RootDiffProject = Commons.CreateProject();
            }

            InitializeComponent();

            axConnectTo2DB.ShowMetroMessageInfo += AxConnectTo2DB_ShowMetroMessageInfo;
            axConnectTo2DB.ShowMetroMessageQuestion += AxConnectTo2DB_ShowMetroMessageQuestion;
            axConnectTo2DB.LoadOptions(false);

            Instance = this;
        }

        #endregion

        #region Part: Properties

        /// <summary>
        /// The compare control created last; null until the first one is created.
        /// </summary>
        public static IntegrationCompareControl Instance { get; private set; }

        /// <summary>
        /// The host's window that shows this control.
        /// </summary>
        public object ParentIntegrationWindow { get; set; }

        #endregion

        #region Part: Public methods

        /// <summary>
        /// Returns an image embedded in this assembly by its full resource name (an .ico gives its
        /// bitmap); null when there is no such resource.
        /// </summary>
        public static Image GetImageFromResources(string resourceName)
        {
            using (var stream = Assembly.GetExecutingAssembly().GetManifestResourceStream(resourceName))
            {
                if (stream == null)
                {
                    return null;
                }

                if (resourceName.EndsWith(".ico", StringComparison.OrdinalIgnoreCase))
                {
                    using (var icon = new Icon(stream))
                    {
                        return icon.ToBitmap();
                    }
                }

                // The bitmap is copied so that it does not depend on the stream closed here.
                using (var image = Image.FromStream(stream))
                {
                    return new Bitmap(image);
                }
            }
        }

        /// <summary>
        /// Puts the given database on the source side.
        /// </summary>
        public void SetSourceDatabase(DiffDatabaseInfo dbInfo)
        {
            axConnectTo2DB.SourceDataSource.Clone(dbInfo);
        }

        /// <summary>
        /// Puts the given database on the destination side.
        /// </summary>
        public void SetDestinationDatabase(DiffDatabaseInfo dbInfo)
        {
            axConnectTo2DB.DestinationDataSource.Clone(dbInfo);
        }

        /// <summary>
        /// Releases the control; the <see cref="Instance"/> is cleared when it is this one.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && Instance == this)
            {
                Instance = null;
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Part: Private methods

        private void BtnCompare_Click(object sender, EventArgs e)
        {
            try
            {
                if (!axConnectTo2DB.CheckCorrectness())
                {
                    return;
                }

                var appPath = Path.Combine(Path.GetDirectoryName(new Uri(Assembly.GetExecutingAssembly().CodeBase).LocalPath),
                    APPLICATION_FILE_NAME);
                if (!File.Exists(appPath))
                {
                    DiffMessage.Warning(this, @"SelsaRen Diff application could not be found at " + appPath);
                    return;
                }

                // The data sources go into a project file that the program opens as a temporary
                // project (it deletes the file) and compares without showing its wizard.
                var coreProject = Commons.TemporaryProject;
                coreProject.Database1.DatabaseInfo.Clone(axConnectTo2DB.SourceDataSource.Session);
                coreProject.Database2.DatabaseInfo.Clone(axConnectTo2DB.DestinationDataSource.Session);

                var project = Commons.CreateProject();
                project.SetProjectSource(coreProject);
                var projectFileName = Path.Combine(Path.GetTempPath(),
                    Guid.NewGuid().ToString("N") + "." + DiffProject.DiffProjectExtension);
                project.Save(projectFileName);

                // The project is named relative to its folder, since the program takes an argument
                // that begins with '/' for a switch.
                Process.Start(new ProcessStartInfo(appPath, "\"" + Path.GetFileName(projectFileName) + "\" /tempproj /gui_no_compwizard")
                {
                    WorkingDirectory = Path.GetDirectoryName(projectFileName)
                });
            }
            catch (Exception ex)
            {
                DiffMessage.Exception(this, ex);
                DiffLogger.Instance.Exception(ex);
            }
        }

        private void AxConnectTo2DB_ShowMetroMessageInfo(IWin32Window owner, string infoMessage)
        {
            DiffMessage.Info(owner, infoMessage);
        }

        private DialogResult AxConnectTo2DB_ShowMetroMessageQuestion(IWin32Window owner, string question, MessageBoxButtons buttons)
        {
            return DiffMessage.Question(owner, question, buttons);
        }

        private void InitializeComponent()
        {
            this.axConnectTo2DB = new AxConnectTo2DB();
            this.tlpButtons = new TableLayoutPanel();
            this.btnCompare = new DevExpress.XtraEditors.SimpleButton();
            this.tlpButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // axConnectTo2DB
            // 
            this.axConnectTo2DB.Dock = DockStyle.Fill;
            this.axConnectTo2DB.Name = "axConnectTo2DB";
            this.axConnectTo2DB.TabIndex = 0;
            // 
            // tlpButtons
            // 
            this.tlpButtons.ColumnCount = 2;
            this.tlpButtons.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.tlpButtons.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 110F));
            this.tlpButtons.Controls.Add(this.btnCompare, 1, 0);
            this.tlpButtons.Dock = DockStyle.Bottom;
            this.tlpButtons.Height = 40;
            this.tlpButtons.Name = "tlpButtons";
            this.tlpButtons.RowCount = 1;
            this.tlpButtons.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            this.tlpButtons.TabIndex = 1;
            // 
            // btnCompare
            // 
            this.btnCompare.Dock = DockStyle.Fill;
            this.btnCompare.Name = "btnCompare";
            this.btnCompare.TabIndex = 0;
            this.btnCompare.Text = "Compare";
            this.btnCompare.Click += new EventHandler(this.BtnCompare_Click);
            // 
            // IntegrationCompareControl
            // 
            this.Controls.Add(this.axConnectTo2DB);
            this.Controls.Add(this.tlpButtons);
            this.Name = "IntegrationCompareControl";
            this.Size = new Size(900, 560);
            this.tlpButtons.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
