/*
 * Lets the user choose where one side of a comparison comes from: a backup, a database, a script
 * folder, a snapshot or source control. It then shows the matching child connection control on a
 * navigation frame. A change to the combo value runs LoadConnectionParameters, which writes the
 * type into a session, selects the page through CheckInterface, swaps the active child and reloads
 * it. Session resolves to the active child's DiffSession, so loading, cloning and saving all act
 * on whichever child is current. LoadSession and SaveOptions copy between that session and
 * Database1 or Database2 of the temporary project, chosen by the side set through
 * IsSourceDataSource. The backup child's message requests are passed on to the host through two
 * events.
 */
using SelsaRen.Common.UI.Classes;
using SelsaRen.Diff.Shared.Engine.Db;
using SelsaRen.Diff.Shared.Properties;
using SelsaRen.Diff.Shared.UI.Controls.Compare.Connect;
using SelsaRen.Diff.Shared.UI.Forms;
using DevExpress.XtraBars.Navigation;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace SelsaRen.Diff.Shared.UI.Controls.Compare
{
    /// <summary>
    /// Each of the five children keeps its own DiffSession, so switching the source type changes
    /// which session object Session returns instead of converting one session into another.
    /// </summary>
    public class AxConnectToDBDiff : AxDiffUserControl
    {
        #region Global variables
        /// <summary>
        /// Defaults to the source side until IsSourceDataSource is set; it decides both the label
        /// caption and which project database LoadSession and SaveOptions read or write.
        /// </summary>
        private bool m_isSource = true;
        private bool m_loadingState = true;
        private DiffSession m_session = new DiffSession();
        /// <summary>
        /// The child whose session Session exposes and whose LoadSession is called; it is set to
        /// the database child in the constructor and replaced only in LoadConnectionParameters.
        /// </summary>
        private Connect.IConnectControl m_connectControl;

        #endregion

        #region Designer variables

        private System.ComponentModel.IContainer components;
        private DevExpress.XtraEditors.XtraFolderBrowserDialog folderBrowserDialog;
        private DevExpress.XtraEditors.LabelControl lblSourceType;
        /// <summary>
        /// Its EditValue holds a DiffDataSourceType value rather than display text, because
        /// UpdateDataSourceCombo adds each item with its enum value and an image index.
        /// </summary>
        private DevExpress.XtraEditors.ImageComboBoxEdit cmbSourceType;
        /// <summary>
        /// Holds one page per source type, each page containing one child control; CheckInterface
        /// changes SelectedPage, and transition animation is turned off in InitializeComponent.
        /// </summary>
        private DevExpress.XtraBars.Navigation.NavigationFrame navFrame;
        private DevExpress.XtraBars.Navigation.NavigationPage navPageDatabase;
        private Connect.AxConnectToDatabase axConnectToDatabase;
        private DevExpress.XtraBars.Navigation.NavigationPage navPageSf;
        private Connect.AxConnectToScriptFolder axConnectToScriptFolder;
        private DevExpress.XtraBars.Navigation.NavigationPage navPageSc;
        private Connect.AxConnectToSourceControl axConnectToSourceControl;
        private DevExpress.XtraBars.Navigation.NavigationPage navPageBackup;
        private DevExpress.XtraBars.Navigation.NavigationPage navPageSnapshot;
        private Connect.axConnectToBackup axConnectToBackup;
        private Connect.AxConnectToSnapshot axConnectToSnapshot;
        private DevExpress.XtraLayout.LayoutControl layoutControl1;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem2;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem3;

        #endregion

        #region Delegates declaration

        public delegate void InitialDirectoryUpdated(string path);
        /// <summary>
        /// The backup child's info event is subscribed with a handler of this signature, so the
        /// owner and message pass through unchanged.
        /// </summary>
        public delegate void OnMetroMessageInfo(IWin32Window owner, string infoMessage);
        /// <summary>
        /// The backup child's question event is subscribed with a handler of this signature, so the
        /// host's button choice goes straight back to that child.
        /// </summary>
        public delegate DialogResult OnMetroMessageQuestion(IWin32Window owner, string question, MessageBoxButtons buttons);

        #endregion

        #region Events declaration

        public InitialDirectoryUpdated OnInitialDirectoryUpdated;

        /// <summary>
        /// Raised when the backup child asks for an information message; if no host subscribes,
        /// nothing is shown.
        /// </summary>
        public event OnMetroMessageInfo ShowMetroMessageInfo;
        /// <summary>
        /// The host's answer to the backup child's question is returned to that child through the
        /// handler below.
        /// </summary>
        public event OnMetroMessageQuestion ShowMetroMessageQuestion;

        #endregion

        #region Properties

        /// <summary>
        /// Hidden from designer serialization, so InitializeComponent never stores a source type;
        /// the value exists only through the combo at runtime.
        /// </summary>
        [Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public DiffDataSourceType DiffSourceType
        {
            // The getter reads the active child's session while the setter writes the combo box,
            // so a value set here reaches Session.DiffSourceType only after the combo's
            // EditValueChanged handler runs LoadConnectionParameters.
            get { return Session.DiffSourceType; }
            set { cmbSourceType.EditValue = value; }
        }

        /// <summary>
        /// Returns the active child's session rather than a field of this control, so the same
        /// property can yield a different object after each type switch.
        /// </summary>
        public DiffSession Session
        {
            get
            {
                // The first read of Session must come after the constructor has set
                // m_connectControl, since this dereferences it before the null-conditional below;
                // a null DiffSession on the active child is replaced with a fresh one, so callers
                // always get a non-null session.
                if (m_connectControl.DiffSession == null)
                {
                    m_connectControl.DiffSession = new DiffSession();
                }
                return m_connectControl?.DiffSession;
            }
        }

        /// <summary>
        /// Write-only: the side is pushed to every child that has an IsSource flag, and to the
        /// script folder and source control children for collation as well.
        /// </summary>
        internal bool IsSourceDataSource
        {
            set
            {
                m_isSource = value;
                axConnectToDatabase.IsSource = m_isSource;
                axConnectToSourceControl.IsSource = m_isSource;
                axConnectToSourceControl.SetIsSourceForCollation(m_isSource);
                axConnectToScriptFolder.IsSource = m_isSource;
                axConnectToScriptFolder.SetIsSourceForCollation(m_isSource);
                // The backup child gets no side here; CheckCorrectness passes the side to it as an
                // argument instead.
                axConnectToSnapshot.IsSource = m_isSource;
            }
        }

        /// <summary>
        /// Exposes the active child, so callers see a different control after the source type
        /// changes.
        /// </summary>
        public IConnectControl ConnectionControl
        {
            get { return m_connectControl; }
        }
        #endregion

        #region Main
        public AxConnectToDBDiff()
        {
            InitializeComponent();
            if (DesignMode)
            {
                return;
            }
            //Ax8167 - when using some connection methos, Azure Authentication option does not appear
            axConnectToDatabase.AzureAuthEnabled = true;
            // The database child is the active one until a source type is chosen in the combo.
            m_connectControl = axConnectToDatabase;
            // A failure while filling the combo is ignored, so the panel still builds, with
            // possibly no items.
            try
            {
                UpdateDataSourceCombo();
            }
            catch (Exception)
            {
            }
            // The handler is attached only after the combo is filled, so the initial selection
            // does not trigger a load.
            cmbSourceType.EditValueChanged += new EventHandler(cmbSourceType_SelectedIndexChanged);

            //Axios 2691 - Support for metro message boxes
            axConnectToBackup.ShowMetroMessageInfo += AxConnectToBackup_ShowMetroMessageInfo;
            axConnectToBackup.ShowMetroMessageQuestion += AxConnectToBackup_ShowMetroMessageQuestion;
        }

        /// <summary>
        /// Forwards to the host's handler when one is attached; otherwise the message is dropped
        /// without being shown.
        /// </summary>
        private void AxConnectToBackup_ShowMetroMessageInfo(IWin32Window owner, string infoMessage)
        {
            ShowMetroMessageInfo?.Invoke(owner, infoMessage);
        }

        private DialogResult AxConnectToBackup_ShowMetroMessageQuestion(IWin32Window owner, string question, MessageBoxButtons buttons)
        {
            // When no handler is attached, the backup child's question is answered with Cancel.
            return ShowMetroMessageQuestion?.Invoke(owner, question, buttons) ?? DialogResult.Cancel;
        }

        #endregion

        #region Methods
        /// <summary>
        /// Validates the correctness of the current values
        /// </summary>
        /// <returns>True/False</returns>
        public bool CheckCorrectness(bool isSource)
        {
            // Unsupported types fail before any child is asked, so the switch below sees only
            // types that IsSupportedDatasourceType accepts.
            if (Engine.Core.IsSupportedDatasourceType(DiffSourceType) == false)
            {
                return false;
            }
            // Each case delegates to the child matching the type; DatabaseAndSnapshot and any
            // other value reach default and return false.
            switch (DiffSourceType)
            {
                case DiffDataSourceType.Database:
                    // Only the add-in checks the live connection here; ValidateSession still
                    // decides the result.
                    if (Commons.ApplicationKind == ApplicationKind.Addin)
                    {
                        Commons.CheckConnection(Session);
                    }
                    return axConnectToDatabase.ValidateSession();
                case DiffDataSourceType.SourceControl:
                    return axConnectToSourceControl.ValidateSession();
                case DiffDataSourceType.ScriptFolder:
                    return axConnectToScriptFolder.ValidateSession();
                case DiffDataSourceType.Backup:
                    string errorMessage = string.Empty;
                    // Backup uses its own check and the error text it returns is discarded; the
                    // isSource argument is passed through rather than the stored m_isSource.
                    return axConnectToBackup.ValidateBackup(false, out errorMessage, true, isSource);
                case DiffDataSourceType.Snapshot:
                    return axConnectToSnapshot.ValidateSession();
                default:
                    return false;
            }
        }
        /// <summary>
        /// Validates and loads the parameters from the DiffDatabaseInfo object
        /// </summary>
        /// <param name="dbInfo">DiffDatabaseInfo object which keeps source/destination data</param>
        public void Clone(DiffDatabaseInfo dbInfo)
        {
            // Cloning always treats the data as correct and populates, then reselects the child
            // from the combo value.
            LoadOptions(dbInfo, true, true);
            // LoadOptions raises the combo change, and so reselects the child and raises
            // OptionsChanged, only if the combo value actually changes; this second call does both
            // in every case.
            LoadConnectionParameters();
        }
        /// <summary>
        /// Validates and loads the parameters from the DiffDatabaseInfo object
        /// </summary>
        /// <param name="dbInfo">DiffDatabaseInfo object which keeps source/destination data</param>
        public void LoadOptions(DiffDatabaseInfo dbInfo, bool dbInfoIsCorrect, bool doPopulate)
        {
            // Loading may be nested, so the previous flag is restored in finally rather than reset
            // to false; the flag stays set while the combo change and child reload below run.
            bool previousVal = m_loadingState;
            m_loadingState = true;
            try
            {
                // An unsupported source type is rewritten to Database in the caller's dbInfo
                // itself, not only in this panel.
                if (Engine.Core.IsSupportedDatasourceType(dbInfo.DiffSourceType) == false)
                {
                    dbInfo.DiffSourceType = DiffDataSourceType.Database;
                }
                // Setting the source type first switches the combo and therefore the active child,
                // so the Clone below writes into the session of the child that matches dbInfo.
                DiffSourceType = dbInfo.DiffSourceType;
                Session?.Clone(dbInfo);
                // Selecting the page again here covers the case where the combo value was already
                // equal to dbInfo's type, so no change event ran.
                CheckInterface();
                // The active child then refreshes its fields from the session that was just cloned
                // from dbInfo.
                m_connectControl.LoadSession();
            }
            finally
            {
                m_loadingState = previousVal;
            }
        }
        /// <summary>
        /// Load project settings
        /// </summary>
        public void LoadSession()
        {
            // Without a temporary project nothing is copied, and the active child keeps the
            // session it already has.
            if (Commons.TemporaryProject == null)
            {
                return;
            }
            // The source panel reads Database1 and the destination panel reads Database2, chosen
            // by the side set through IsSourceDataSource.
            var dbInfo = m_isSource ? Commons.TemporaryProject.Database1.DatabaseInfo : Commons.TemporaryProject.Database2.DatabaseInfo;
            // The copy goes into whichever child is active when this is called; from the Load
            // handler that is the database child unless a type was chosen earlier.
            Session.Clone(dbInfo);
        }
        /// <summary>
        /// Saves user selected settings
        /// </summary>
        public void SaveOptions()
        {
            if (DesignMode)
            {
                return;
            }
            // For an unsupported type nothing is saved, and the project's database info is left
            // unchanged.
            if (Engine.Core.IsSupportedDatasourceType(DiffSourceType) == false)
            {
                return;
            }
            // Snapshot has no case here, so its child saves nothing before the session is copied
            // back into the project.
            switch (DiffSourceType)
            {
                case DiffDataSourceType.ScriptFolder:
                    axConnectToScriptFolder.SaveSession();
                    break;
                case DiffDataSourceType.SourceControl:
                    axConnectToSourceControl.SaveSession();
                    break;
                case DiffDataSourceType.Database:
                    axConnectToDatabase.SaveSession();
                    break;
                case DiffDataSourceType.Backup:
                    axConnectToBackup.SaveSession();
                    break;
            }
            // SaveOptions expects Commons.TemporaryProject to be set, unlike LoadSession, which
            // returns early when it is null.
            var dbInfo = m_isSource ? Commons.TemporaryProject.Database1.DatabaseInfo : Commons.TemporaryProject.Database2.DatabaseInfo;
            // This is the reverse of LoadSession: the project's database info for this side is
            // overwritten from the active child's session.
            dbInfo.Clone(Session);
        }
        #endregion

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Loading ends once the base Load event, and with it AxConnectToDBDiff_Load, has run.
            m_loadingState = false;            
        }

        #region Control events

        /// <summary>
        /// Attached to the Load event in InitializeComponent, so it runs once when the control is
        /// first shown.
        /// </summary>
        private void AxConnectToDBDiff_Load(object sender, EventArgs e)
        {
            // Captions depend on m_isSource, so IsSourceDataSource has to be set before the
            // control loads for the correct label to appear.
            GetSizesScaledAndSetCaptions();
            // The project session is loaded before LoadConnectionParameters, which reloads the
            // active child from it.
            LoadSession();
            LoadConnectionParameters();
            // Options changes from the children are forwarded only after the initial load, so that
            // load does not report changes from them.
            axConnectToBackup.OptionsChanged += RaiseOptionsChanged;
            axConnectToDatabase.OptionsChanged += RaiseOptionsChanged;
            axConnectToSourceControl.OptionsChanged += RaiseOptionsChanged;
            axConnectToScriptFolder.OptionsChanged += RaiseOptionsChanged;
            axConnectToSnapshot.OptionsChanged += RaiseOptionsChanged;
        }

        /// <summary>
        /// Despite its name, the constructor attaches this handler to EditValueChanged, so every
        /// change to the combo value reselects and reloads the child.
        /// </summary>
        private void cmbSourceType_SelectedIndexChanged(object sender, EventArgs e)
        {
            LoadConnectionParameters();
        }

        #endregion

        /// <summary>
        /// Enable/disable option controls based on project Edition
        /// </summary>
        private void CheckInterface()
        {
            // For an unsupported type the user is told it needs another edition and the combo
            // falls back to Database; the switch below still uses the re-read DiffSourceType.
            if (Engine.Core.IsSupportedDatasourceType(DiffSourceType) == false)
            {
                // The notice uses the combo's display text, taken from the captions added in
                // UpdateDataSourceCombo.
                EditionNoticeForm.Show(this, cmbSourceType.Text + " " + GuiStrings.ProEditionDataSourceInfo);
                // Changing EditValue raises EditValueChanged, so LoadConnectionParameters can run
                // again from inside this call before the page switch below.
                cmbSourceType.EditValue = DiffDataSourceType.Database;
            }
            try
            {
                // Layout is suspended while the page changes and is resumed with a layout pass in
                // finally, even if setting the page throws.
                SuspendLayout();
                switch (DiffSourceType)
                {
                    case DiffDataSourceType.ScriptFolder:
                        navFrame.SelectedPage = navPageSf;
                        break;
                    case DiffDataSourceType.SourceControl:
                        navFrame.SelectedPage = navPageSc;
                        break;
                    case DiffDataSourceType.Backup:
                        navFrame.SelectedPage = navPageBackup;
                        break;
                    case DiffDataSourceType.Database:
                        navFrame.SelectedPage = navPageDatabase;
                        break;
                    case DiffDataSourceType.Snapshot:
                        navFrame.SelectedPage = navPageSnapshot;
                        break;
                    case DiffDataSourceType.DatabaseAndSnapshot:
                        // DatabaseAndSnapshot leaves whichever page was already shown.
                        break;
                }
            }
            finally
            {
                ResumeLayout(true);
            }
        }

        #region Private methods
        private void GetSizesScaledAndSetCaptions()
        {
            // Both branches apply the same spacing; only the label text differs between the source
            // and destination sides.
            if (m_isSource)
            {
                lblSourceType.Text = ControlStrings.SourceDataSourceColon;

                // The spacing values 8 and 40 go through ScaleDPIControl, so they follow the
                // display scaling handled by HighDpi.
                layoutControlItem2.Spacing = new DevExpress.XtraLayout.Utils.Padding(ScaleDPIControl(8), ScaleDPIControl(40), 0, 0);
            }
            else
            {
                lblSourceType.Text = ControlStrings.DestinationDataSourceColon;

                layoutControlItem2.Spacing = new DevExpress.XtraLayout.Utils.Padding(ScaleDPIControl(8), ScaleDPIControl(40), 0, 0);
            }
            // This padding is in raw pixels and is not DPI scaled, unlike the spacing above.
            navPageSnapshot.Padding = new Padding(38, 4, 12, 122);
        }

        /// <summary>
        /// Loads the connection parameters
        /// </summary>
        private void LoadConnectionParameters()
        {
            // An empty combo is treated as Database, so the session always gets a concrete source
            // type before CheckInterface picks the page.
            Session.DiffSourceType = (DiffDataSourceType)(cmbSourceType.EditValue ?? DiffDataSourceType.Database);
            CheckInterface();
            // The active child follows the session's source type; DatabaseAndSnapshot matches no
            // case here and keeps whichever child was active before.
            switch (Session.DiffSourceType)
            {
                case DiffDataSourceType.Snapshot:
                    m_connectControl = axConnectToSnapshot;
                    break;
                case DiffDataSourceType.Database:
                    m_connectControl = axConnectToDatabase;
                    break;
                case DiffDataSourceType.SourceControl:
                    m_connectControl = axConnectToSourceControl;
                    break;
                case DiffDataSourceType.ScriptFolder:
                    m_connectControl = axConnectToScriptFolder;
                    break;
                case DiffDataSourceType.Backup:
                    m_connectControl = axConnectToBackup;
                    break;
            }

            // The newly chosen child reloads its fields from its own session, and listeners are
            // told of the change even when the type is unchanged.
            m_connectControl.LoadSession();

            RaiseOptionsChanged();
        }
        /// <summary>
        /// Routes every size in this control through HighDpi.GetSizeDpiScaled, so all scaling
        /// follows the same rule.
        /// </summary>
        private int ScaleDPIControl(int size)
        {
            return HighDpi.GetSizeDpiScaled(size);
        }
        #endregion

        #region Private methods

        private void UpdateDataSourceCombo()
        {
            // The handler is removed and re-added around the refill so that clearing and restoring
            // the selection does not reload the connection settings; finally re-attaches it even
            // if filling fails.
            cmbSourceType.SelectedIndexChanged -= cmbSourceType_SelectedIndexChanged;

            try
            {
                // The current value is read before Clear, because clearing the items and nulling
                // EditValue would otherwise lose it.
                object selectedItem = cmbSourceType.EditValue;
                cmbSourceType.Properties.Items.Clear();
                cmbSourceType.EditValue = null;
                // The numbers passed to Items.Add below are indexes into this shared 16-pixel
                // image list.
                cmbSourceType.Properties.SmallImages = ImageHelper.Instance.ImageList16;
                // Items are added in alphabetical order of caption, and each one stores its enum
                // value as the item value returned by EditValue.
                cmbSourceType.Properties.Items.Add("Backup", DiffDataSourceType.Backup, 18);
                cmbSourceType.Properties.Items.Add("Database", DiffDataSourceType.Database, 17);
                cmbSourceType.Properties.Items.Add("Script folder", DiffDataSourceType.ScriptFolder, 44);
                cmbSourceType.Properties.Items.Add("Snapshot", DiffDataSourceType.Snapshot, 20);
                cmbSourceType.Properties.Items.Add("Source control", DiffDataSourceType.SourceControl, 19);
                // The previous selection is kept across the refill, with Database as the default
                // when nothing was selected.
                cmbSourceType.EditValue = selectedItem ?? DiffDataSourceType.Database;
            }
            finally
            {
                cmbSourceType.SelectedIndexChanged += cmbSourceType_SelectedIndexChanged;
            }
        }

        #endregion

        #region Component Designer generated code

        /// <summary>
        /// Builds a layout with the label and combo on one 26-pixel row and the navigation frame
        /// below, with one page per child. Only the script folder child receives a preset
        /// DiffSession; the others start with null and get a fresh session the first time Session
        /// reads them while they are active. The designer's IsSource values and label text are
        /// overwritten at runtime by IsSourceDataSource and GetSizesScaledAndSetCaptions.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            SelsaRen.Diff.Shared.Engine.Db.DiffSession diffSession1 = new SelsaRen.Diff.Shared.Engine.Db.DiffSession();
            SelsaRen.Common.MsSQL.Db.AzureInteractiveClient azureInteractiveClient1 = new SelsaRen.Common.MsSQL.Db.AzureInteractiveClient();
            SelsaRen.Diff.Shared.Engine.Db.DiffBackupFileCollection diffBackupFileCollection1 = new SelsaRen.Diff.Shared.Engine.Db.DiffBackupFileCollection();
            this.folderBrowserDialog = new DevExpress.XtraEditors.XtraFolderBrowserDialog(this.components);
            this.lblSourceType = new DevExpress.XtraEditors.LabelControl();
            this.layoutControl1 = new DevExpress.XtraLayout.LayoutControl();
            this.navFrame = new DevExpress.XtraBars.Navigation.NavigationFrame();
            this.navPageDatabase = new DevExpress.XtraBars.Navigation.NavigationPage();
            this.axConnectToDatabase = new SelsaRen.Diff.Shared.UI.Controls.Compare.Connect.AxConnectToDatabase();
            this.navPageSf = new DevExpress.XtraBars.Navigation.NavigationPage();
            this.axConnectToScriptFolder = new SelsaRen.Diff.Shared.UI.Controls.Compare.Connect.AxConnectToScriptFolder();
            this.navPageSc = new DevExpress.XtraBars.Navigation.NavigationPage();
            this.axConnectToSourceControl = new SelsaRen.Diff.Shared.UI.Controls.Compare.Connect.AxConnectToSourceControl();
            this.navPageBackup = new DevExpress.XtraBars.Navigation.NavigationPage();
            this.axConnectToBackup = new SelsaRen.Diff.Shared.UI.Controls.Compare.Connect.axConnectToBackup();
            this.navPageSnapshot = new DevExpress.XtraBars.Navigation.NavigationPage();
            this.axConnectToSnapshot = new SelsaRen.Diff.Shared.UI.Controls.Compare.Connect.AxConnectToSnapshot();
            this.cmbSourceType = new DevExpress.XtraEditors.ImageComboBoxEdit();
            this.layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem2 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem3 = new DevExpress.XtraLayout.LayoutControlItem();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).BeginInit();
            this.layoutControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.navFrame)).BeginInit();
            this.navFrame.SuspendLayout();
            this.navPageDatabase.SuspendLayout();
            this.navPageSf.SuspendLayout();
            this.navPageSc.SuspendLayout();
            this.navPageBackup.SuspendLayout();
            this.navPageSnapshot.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cmbSourceType.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).BeginInit();
            this.SuspendLayout();
            // 
            // lblSourceType
            // 
            this.lblSourceType.Appearance.Font = new System.Drawing.Font("Tahoma", 11.25F);
            this.lblSourceType.Appearance.Options.UseFont = true;
            this.lblSourceType.Location = new System.Drawing.Point(2, 2);
            this.lblSourceType.MaximumSize = new System.Drawing.Size(84, 0);
            this.lblSourceType.Name = "lblSourceType";
            this.lblSourceType.Size = new System.Drawing.Size(84, 18);
            this.lblSourceType.StyleController = this.layoutControl1;
            this.lblSourceType.TabIndex = 2;
            this.lblSourceType.Text = "Destination:";
            // 
            // layoutControl1
            // 
            this.layoutControl1.AllowCustomization = false;
            this.layoutControl1.Controls.Add(this.navFrame);
            this.layoutControl1.Controls.Add(this.cmbSourceType);
            this.layoutControl1.Controls.Add(this.lblSourceType);
            this.layoutControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.layoutControl1.Location = new System.Drawing.Point(0, 0);
            this.layoutControl1.Name = "layoutControl1";
            this.layoutControl1.OptionsView.UseParentAutoScaleFactor = true;
            this.layoutControl1.Root = this.layoutControlGroup1;
            this.layoutControl1.Size = new System.Drawing.Size(352, 240);
            this.layoutControl1.TabIndex = 6;
            this.layoutControl1.Text = "layoutControl1";
            // 
            // navFrame
            // 
            this.navFrame.AllowTransitionAnimation = DevExpress.Utils.DefaultBoolean.False;
            this.navFrame.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.navFrame.Controls.Add(this.navPageDatabase);
            this.navFrame.Controls.Add(this.navPageSf);
            this.navFrame.Controls.Add(this.navPageSc);
            this.navFrame.Controls.Add(this.navPageBackup);
            this.navFrame.Controls.Add(this.navPageSnapshot);
            this.navFrame.Location = new System.Drawing.Point(0, 28);
            this.navFrame.Margin = new System.Windows.Forms.Padding(3, 0, 3, 3);
            this.navFrame.Name = "navFrame";
            this.navFrame.Padding = new System.Windows.Forms.Padding(2, 0, 0, 0);
            this.navFrame.Pages.AddRange(new DevExpress.XtraBars.Navigation.NavigationPageBase[] {
            this.navPageDatabase,
            this.navPageSf,
            this.navPageSc,
            this.navPageBackup,
            this.navPageSnapshot});
            this.navFrame.SelectedPage = this.navPageDatabase;
            this.navFrame.Size = new System.Drawing.Size(350, 210);
            this.navFrame.TabIndex = 5;
            this.navFrame.Text = "navigationFrame1";
            // 
            // navPageDatabase
            // 
            this.navPageDatabase.Caption = "navPageDatabase";
            this.navPageDatabase.Controls.Add(this.axConnectToDatabase);
            this.navPageDatabase.Name = "navPageDatabase";
            this.navPageDatabase.Padding = new System.Windows.Forms.Padding(4, 0, 4, 2);
            this.navPageDatabase.Size = new System.Drawing.Size(350, 210);
            // 
            // axConnectToDatabase
            // 
            this.axConnectToDatabase.AzureAuthEnabled = false;
            this.axConnectToDatabase.DiffSession = null;
            this.axConnectToDatabase.Dock = System.Windows.Forms.DockStyle.Fill;
            this.axConnectToDatabase.IsSource = false;
            this.axConnectToDatabase.Location = new System.Drawing.Point(4, 0);
            this.axConnectToDatabase.Margin = new System.Windows.Forms.Padding(0, 3, 3, 3);
            this.axConnectToDatabase.Name = "axConnectToDatabase";
            this.axConnectToDatabase.Size = new System.Drawing.Size(342, 208);
            this.axConnectToDatabase.TabIndex = 0;
            // 
            // navPageSf
            // 
            this.navPageSf.Caption = "navPageSf";
            this.navPageSf.Controls.Add(this.axConnectToScriptFolder);
            this.navPageSf.Name = "navPageSf";
            this.navPageSf.Padding = new System.Windows.Forms.Padding(4, 2, 2, 2);
            this.navPageSf.Size = new System.Drawing.Size(350, 210);
            // 
            // axConnectToScriptFolder
            // 
            diffSession1.AuthenticationMethod = Microsoft.Data.SqlClient.SqlAuthenticationMethod.NotSpecified;
            azureInteractiveClient1.ClientId = "";
            azureInteractiveClient1.Login = "";
            azureInteractiveClient1.RedirectUrl = "";
            azureInteractiveClient1.ServerName = "";
            diffSession1.AzureInteractive = azureInteractiveClient1;
            diffSession1.BackupFiles = new string[0];
            diffSession1.BackupInfo = diffBackupFileCollection1;
            diffSession1.CompatibilityLevel = SelsaRen.Common.Scripting.ScriptCompatibilityLevel.Version140;
            diffSession1.DatabaseModel = SelsaRen.Common.SC.DatabaseModel.Dedicated;
            diffSession1.DatabaseName = "";
            diffSession1.DefaultCollation = "SQL_Latin1_General_CP1_CI_AS";
            diffSession1.DiffSourceType = SelsaRen.Diff.Shared.Engine.Db.DiffDataSourceType.Database;
            diffSession1.Encrypt = false;
            diffSession1.ExecutionTimeout = ((uint)(7200u));
            diffSession1.IsAmazon = false;
            diffSession1.IsAzure = false;
            diffSession1.IsNative = true;
            diffSession1.KeyPairPath = "";
            diffSession1.LastChangesFolder = null;
            diffSession1.LocalScriptPath = "";
            diffSession1.Login = "";
            diffSession1.Passphrase = "";
            diffSession1.Password = "";
            diffSession1.Pooling = true;
            diffSession1.RepositoryType = SelsaRen.Common.SC.RepositoryType.None;
            diffSession1.ServerName = "(local)";
            diffSession1.SnapshotFilename = null;
            diffSession1.StoreEncryptedPassword = false;
            diffSession1.TfsPolicyChecked = false;
            diffSession1.Timeout = ((uint)(15u));
            diffSession1.TrustedConnection = true;
            this.axConnectToScriptFolder.DiffSession = diffSession1;
            this.axConnectToScriptFolder.Dock = System.Windows.Forms.DockStyle.Fill;
            this.axConnectToScriptFolder.IsSource = false;
            this.axConnectToScriptFolder.Location = new System.Drawing.Point(4, 2);
            this.axConnectToScriptFolder.Margin = new System.Windows.Forms.Padding(0, 3, 3, 3);
            this.axConnectToScriptFolder.Name = "axConnectToScriptFolder";
            this.axConnectToScriptFolder.Padding = new System.Windows.Forms.Padding(3, 2, 1, 0);
            this.axConnectToScriptFolder.Size = new System.Drawing.Size(344, 206);
            this.axConnectToScriptFolder.TabIndex = 28;
            // 
            // navPageSc
            // 
            this.navPageSc.Caption = "navPageSc";
            this.navPageSc.Controls.Add(this.axConnectToSourceControl);
            this.navPageSc.Name = "navPageSc";
            this.navPageSc.Padding = new System.Windows.Forms.Padding(0, 2, 2, 2);
            this.navPageSc.Size = new System.Drawing.Size(350, 210);
            // 
            // axConnectToSourceControl
            // 
            this.axConnectToSourceControl.DiffSession = null;
            this.axConnectToSourceControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.axConnectToSourceControl.IsSource = false;
            this.axConnectToSourceControl.Location = new System.Drawing.Point(0, 2);
            this.axConnectToSourceControl.Margin = new System.Windows.Forms.Padding(4);
            this.axConnectToSourceControl.Name = "axConnectToSourceControl";
            this.axConnectToSourceControl.Size = new System.Drawing.Size(348, 206);
            this.axConnectToSourceControl.TabIndex = 29;
            // 
            // navPageBackup
            // 
            this.navPageBackup.Caption = "navPageBackup";
            this.navPageBackup.Controls.Add(this.axConnectToBackup);
            this.navPageBackup.Name = "navPageBackup";
            this.navPageBackup.Padding = new System.Windows.Forms.Padding(0, 2, 2, 2);
            this.navPageBackup.Size = new System.Drawing.Size(350, 210);
            // 
            // axConnectToBackup
            // 
            this.axConnectToBackup.DiffSession = null;
            this.axConnectToBackup.Dock = System.Windows.Forms.DockStyle.Fill;
            this.axConnectToBackup.IsSource = false;
            this.axConnectToBackup.Location = new System.Drawing.Point(0, 2);
            this.axConnectToBackup.Margin = new System.Windows.Forms.Padding(0);
            this.axConnectToBackup.Name = "axConnectToBackup";
            this.axConnectToBackup.Padding = new System.Windows.Forms.Padding(2, 0, 0, 0);
            this.axConnectToBackup.Size = new System.Drawing.Size(348, 206);
            this.axConnectToBackup.TabIndex = 1;
            // 
            // navPageSnapshot
            // 
            this.navPageSnapshot.Caption = "navPageSnapshot";
            this.navPageSnapshot.Controls.Add(this.axConnectToSnapshot);
            this.navPageSnapshot.Name = "navPageSnapshot";
            this.navPageSnapshot.Padding = new System.Windows.Forms.Padding(0, 0, 2, 2);
            this.navPageSnapshot.Size = new System.Drawing.Size(350, 210);
            // 
            // axConnectToSnapshot
            // 
            this.axConnectToSnapshot.DiffSession = null;
            this.axConnectToSnapshot.Dock = System.Windows.Forms.DockStyle.Fill;
            this.axConnectToSnapshot.IsSource = false;
            this.axConnectToSnapshot.Location = new System.Drawing.Point(0, 0);
            this.axConnectToSnapshot.Margin = new System.Windows.Forms.Padding(3, 0, 3, 3);
            this.axConnectToSnapshot.Name = "axConnectToSnapshot";
            this.axConnectToSnapshot.Padding = new System.Windows.Forms.Padding(2, 0, 0, 0);
            this.axConnectToSnapshot.Size = new System.Drawing.Size(348, 208);
            this.axConnectToSnapshot.TabIndex = 0;
            // 
            // cmbSourceType
            // 
            this.cmbSourceType.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cmbSourceType.Location = new System.Drawing.Point(88, 2);
            this.cmbSourceType.Margin = new System.Windows.Forms.Padding(0, 3, 0, 3);
            this.cmbSourceType.MaximumSize = new System.Drawing.Size(258, 0);
            this.cmbSourceType.MinimumSize = new System.Drawing.Size(0, 22);
            this.cmbSourceType.Name = "cmbSourceType";
            this.cmbSourceType.Properties.AllowFocused = false;
            this.cmbSourceType.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cmbSourceType.Properties.DropDownRows = 5;
            this.cmbSourceType.Size = new System.Drawing.Size(258, 22);
            this.cmbSourceType.StyleController = this.layoutControl1;
            this.cmbSourceType.TabIndex = 3;
            // 
            // layoutControlGroup1
            // 
            this.layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.layoutControlGroup1.GroupBordersVisible = false;
            this.layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem1,
            this.layoutControlItem2,
            this.layoutControlItem3});
            this.layoutControlGroup1.Name = "layoutControlGroup1";
            this.layoutControlGroup1.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.layoutControlGroup1.Size = new System.Drawing.Size(352, 240);
            this.layoutControlGroup1.TextVisible = false;
            // 
            // layoutControlItem1
            // 
            this.layoutControlItem1.Control = this.lblSourceType;
            this.layoutControlItem1.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem1.Name = "layoutControlItem1";
            this.layoutControlItem1.Size = new System.Drawing.Size(88, 26);
            this.layoutControlItem1.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem1.TextVisible = false;
            // 
            // layoutControlItem2
            // 
            this.layoutControlItem2.Control = this.cmbSourceType;
            this.layoutControlItem2.Location = new System.Drawing.Point(88, 0);
            this.layoutControlItem2.Name = "layoutControlItem2";
            this.layoutControlItem2.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 2, 2);
            this.layoutControlItem2.Size = new System.Drawing.Size(264, 26);
            this.layoutControlItem2.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem2.TextVisible = false;
            // 
            // layoutControlItem3
            // 
            this.layoutControlItem3.Control = this.navFrame;
            this.layoutControlItem3.Location = new System.Drawing.Point(0, 26);
            this.layoutControlItem3.Name = "layoutControlItem3";
            this.layoutControlItem3.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 2, 2, 2);
            this.layoutControlItem3.Size = new System.Drawing.Size(352, 214);
            this.layoutControlItem3.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem3.TextVisible = false;
            // 
            // AxConnectToDBDiff
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.layoutControl1);
            this.Margin = new System.Windows.Forms.Padding(7);
            this.Name = "AxConnectToDBDiff";
            this.Size = new System.Drawing.Size(352, 240);
            this.Load += new System.EventHandler(this.AxConnectToDBDiff_Load);
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).EndInit();
            this.layoutControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.navFrame)).EndInit();
            this.navFrame.ResumeLayout(false);
            this.navPageDatabase.ResumeLayout(false);
            this.navPageSf.ResumeLayout(false);
            this.navPageSc.ResumeLayout(false);
            this.navPageBackup.ResumeLayout(false);
            this.navPageSnapshot.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.cmbSourceType.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
