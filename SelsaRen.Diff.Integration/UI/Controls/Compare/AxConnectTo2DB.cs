/*
 * Shows two database-connection editors side by side, the left as source and the right as
 * destination, with buttons that copy settings left to right, right to left, or swap them.
 * LoadOptions fills both editors from Commons.Tp.Database1 and Database2, and SaveOptions writes
 * them back. Apply checks both editors and then connects the source first and the destination
 * second. A server-list change in either editor refreshes the other. Edits call SetDirty, and
 * server-option changes are passed on through ServerOptionsChanged unless doNotify is off.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using SelsaRen.Common.Metro;
using SelsaRen.Common.SC;
using SelsaRen.Diff.Engine.Db;
using SelsaRen.Diff.Integration.Properties;
using SelsaRen.Diff.UI;
using Janus.Windows.EditControls;
using SelsaRen.Diff.UI.Controls;
using SelsaRen.Common.UI.Controls;

namespace SelsaRen.Diff.Integration.UI.Controls.Compare
{
    internal class AxConnectTo2DB : SelsaRen.Common.UI.Controls.AxUserControl
    {
        /// <summary>
        /// Lets CheckCorrectness run itself again on the UI thread through Invoke and return its
        /// bool.
        /// </summary>
        private delegate bool CheckCorrectnessDelegate();

        #region Event Invocator

        /// <summary>
        /// Raised when either editor reports a server-option change, but only while doNotify is
        /// true, so not while LoadOptions is filling the editors.
        /// </summary>
        public event OptionsChangedEvent ServerOptionsChanged;

        #endregion

        #region Fields

        private UIGroupBox gbxPage;
        private UICheckBox chkShowSystemDatabase;
        private AxConnectToDBDiff axConnectToDB2;
        /// <summary>
        /// Starts true to match the designer value of both editors and keeps the last value set
        /// through ShowSystemDatabase.
        /// </summary>
        private bool showSystemDatabase = true;
        private AxConnectToDBDiff axConnectToDB1;
        private Label lblVertBig;
        private System.ComponentModel.Container components = null;
        private TableLayoutPanel pnlButtons;
        private TableLayoutPanel tableLayoutPanel1;
        private Panel pnlSource;
        private Panel pnlDestination;
        private AxMetroButton btnCloneBack;
        private AxMetroButton btnClone;
        private AxMetroButton btnReverse;

        #endregion

        #region c-tor

        public AxConnectTo2DB()
        {
            InitializeComponent();

            // Only the first editor is the source, and SourceDataSource and Database1 pair with
            // it.
            axConnectToDB1.IsSourceDataSource = true;
            axConnectToDB2.IsSourceDataSource = false;

            // Both editors share one handler, which refreshes whichever editor did not raise the
            // event.
            axConnectToDB1.ServerListChanged += OnChangeServer;
            axConnectToDB2.ServerListChanged += OnChangeServer;

            axConnectToDB1.ServerOptionsChanged += Ax_ServerOptionsChanged;
            axConnectToDB2.ServerOptionsChanged += Ax_ServerOptionsChanged;

            // The designer captions both editors "Source", so the second one must be renamed here
            // after InitializeComponent.
            axConnectToDB1.SourceCaption = "Source";
            axConnectToDB2.SourceCaption = "Destination";
        }

        protected override void ApplyUILanguage()
        {
            base.ApplyUILanguage();

            chkShowSystemDatabase.Text = ControlStrings.ShowSystemDatabases;

            // Replaces the designer's resource images with the ImageHelper images whenever the UI
            // language is applied.
            btnClone.BackgroundImage = ImageHelper.Instance[ImageHelper.Png32.Arrow_Right_Blue];
            btnCloneBack.BackgroundImage = ImageHelper.Instance[ImageHelper.Png32.Arrow_Left_Red];
            btnReverse.BackgroundImage = ImageHelper.Instance[ImageHelper.Png32.Arrows_combined];
        }

        #endregion

        #region Properties

        public AxConnectToDBDiff SourceDataSource => axConnectToDB1;

        public AxConnectToDBDiff DestinationDataSource => axConnectToDB2;

        [Category("SelsaRen")]
        public bool ShowSystemDatabase
        {
            get { return showSystemDatabase; }
            // The chained assignment runs right to left: first the field, then both editors, then
            // the check box, so all four end with the same value.
            set { chkShowSystemDatabase.Checked = axConnectToDB1.ShowSystemDatabase = axConnectToDB2.ShowSystemDatabase = showSystemDatabase = value; }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string InitialDirectory
        {
            // The getter reads only the first editor, and the setter writes the same folder to
            // both.
            get { return axConnectToDB1.InitialDirectory; }
            set
            {
                axConnectToDB1.InitialDirectory = value;
                axConnectToDB2.InitialDirectory = value;
            }
        }
        #endregion

        #region Methods

        public void LoadOptions(bool restoreLastDbs)
        {
            // Does nothing at design time. doNotify is restored in finally, so a failed load still
            // leaves notifications on.
            if (DesignMode)
                return;

            try
            {
                doNotify = false;
                LoadSubOptions(restoreLastDbs);
            }
            finally
            {
                doNotify = true;
            }
        }

        /// <summary>
        /// This method does not clear doNotify, so calling it directly lets ServerOptionsChanged
        /// fire during loading.
        /// </summary>
        public void LoadSubOptions(bool restoreLastDbs)
        {
            ShowSystemDatabase = Commons.Tp.Options.CommonGeneral.ShowSystemDatabase;

            // An existing root project forces a restore. If restoreLastDbs is false and
            // RootDiffProject.IsExists is true, both editors get true.
            restoreLastDbs = (Commons.RootDiffProject.IsExists || restoreLastDbs);
            axConnectToDB1.LoadOptions(Commons.Tp.Database1.DatabaseInfo, restoreLastDbs, true);
            axConnectToDB2.LoadOptions(Commons.Tp.Database2.DatabaseInfo, restoreLastDbs, true);
        }

        public void SaveOptions()
        {
            if (DesignMode)
                return;

            // Each editor saves its own options before its state is copied into the matching
            // DatabaseInfo, editor 1 to Database1 and editor 2 to Database2.
            axConnectToDB1.SaveOptions();
            Commons.Tp.Database1.DatabaseInfo.Clone(axConnectToDB1);
            axConnectToDB2.SaveOptions();
            Commons.Tp.Database2.DatabaseInfo.Clone(axConnectToDB2);
        }

        public bool Apply()
        {
            // Returns true only when both editors pass CheckCorrectness and both CheckConnect
            // calls return true without throwing.
            return TryToConnect();
        }
        #endregion

        #region Event Handlers

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            if (DesignMode)
                return;

            // Of the three buttons, only btnCloneBack is themed here.
            MetroBase.SetTheme(axConnectToDB1);
            MetroBase.SetTheme(axConnectToDB2);
            MetroBase.SetTheme(btnCloneBack);
        }

        private void OnChangeServer(object sender, EventArgs e)
        {
            // Any sender other than axConnectToDB2, including axConnectToDB1, refreshes
            // axConnectToDB2.
            if (sender == axConnectToDB2)
                axConnectToDB1.RefreshServerList(true);
            else
                axConnectToDB2.RefreshServerList(true);
        }

        /// <summary>
        /// Test for correctness.
        /// </summary>
        /// <returns>true if test is ok, false otherwise.</returns>
        public bool CheckCorrectness()
        {
            // When called off the UI thread, the call runs again on the UI thread, waits for it
            // and unboxes the result.
            if (InvokeRequired)
                return (bool)Invoke(new CheckCorrectnessDelegate(CheckCorrectness));

            // The check stops early, so the destination is not checked when the source fails.
            if (!axConnectToDB1.CheckCorrectness() || !axConnectToDB2.CheckCorrectness())
                return false;

            return true;
        }

        private bool OnConnect()
        {
            //test correctness
            if (!CheckCorrectness())
                return false;

            // Each side is tried in turn. A false result returns quietly, while an exception shows
            // a warning naming the side and returns false, so the destination is never tried after
            // a source failure.
            try
            {
                //connect to source data source
                if (!axConnectToDB1.CheckConnect())
                    return false;
            }
            catch (Exception exception)
            {
                MetroMessageAddin.Warning($"Connection to source datasource failed. {exception.Message}", MessageBoxButtons.OK);
                return false;
            }

            try
            {
                //connect to destination data source
                if (!axConnectToDB2.CheckConnect())
                    return false;
            }
            catch (Exception exception)
            {
                MetroMessageAddin.Warning($"Connection to destination datasource failed. {exception.Message}", MessageBoxButtons.OK);
                return false;
            }

            return true;
        }

        private bool TryToConnect()
        {
            try
            {
                // Only thread aborts are turned into false here. Other exceptions from OnConnect
                // reach the caller of Apply.
                return OnConnect();
            }
            catch (System.Threading.ThreadAbortException)
            {
                return false;
            }
        }
        #endregion

        #region Methods

        public static bool CheckDboRights()
        {
            return true;
        }

        #endregion

        #region Changed methods

        /// <summary>
        /// The designer wires this to the OptionsChanged event of both editors.
        /// </summary>
        private void Ax_OptionsChanged()
        {
            SetDirty();
        }

        private void Ax_ServerOptionsChanged()
        {
            if (doNotify && ServerOptionsChanged != null)
                ServerOptionsChanged();
        }
        #endregion

        private void btnClone_Click(object sender, EventArgs e)
        {
            // Copies the source settings into the destination and leaves the source unchanged.
            axConnectToDB2.Clone(axConnectToDB1);

            SetDirty();
        }

        private void chkShowSystemDatabase_CheckedChanged(object sender, EventArgs e)
        {
            // Reuses the property setter so both editors follow the check box. The designer hides
            // this check box.
            ShowSystemDatabase = chkShowSystemDatabase.Checked;

            SetDirty();
        }

        private void btnCloneBack_Click(object sender, EventArgs e)
        {
            axConnectToDB1.Clone(axConnectToDB2);

            SetDirty();
        }

        private void btnReverse_Click(object sender, EventArgs e)
        {
            // A spare editor holds a copy of the source so it is not lost. With source A and
            // destination B, temp becomes A, then the source becomes B and the destination becomes
            // A.
            AxConnectToDBDiff temp = new AxConnectToDBDiff();
            temp.Clone(axConnectToDB1);
            axConnectToDB1.Clone(axConnectToDB2);
            axConnectToDB2.Clone(temp);

            SetDirty();
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.gbxPage = new Janus.Windows.EditControls.UIGroupBox();
            this.pnlButtons = new System.Windows.Forms.TableLayoutPanel();
            this.chkShowSystemDatabase = new Janus.Windows.EditControls.UICheckBox();
            this.btnCloneBack = new SelsaRen.Common.Metro.AxMetroButton();
            this.btnClone = new SelsaRen.Common.Metro.AxMetroButton();
            this.btnReverse = new SelsaRen.Common.Metro.AxMetroButton();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.lblVertBig = new System.Windows.Forms.Label();
            this.pnlSource = new System.Windows.Forms.Panel();
            this.axConnectToDB1 = new AxConnectToDBDiff();
            this.pnlDestination = new System.Windows.Forms.Panel();
            this.axConnectToDB2 = new AxConnectToDBDiff();
            ((System.ComponentModel.ISupportInitialize)(this.gbxPage)).BeginInit();
            this.gbxPage.SuspendLayout();
            this.pnlButtons.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.pnlSource.SuspendLayout();
            this.pnlDestination.SuspendLayout();
            this.SuspendLayout();
            // 
            // gbxPage
            // 
            this.gbxPage.BackColor = System.Drawing.Color.White;
            this.gbxPage.Controls.Add(this.pnlButtons);
            this.gbxPage.Controls.Add(this.tableLayoutPanel1);
            this.gbxPage.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbxPage.FrameStyle = Janus.Windows.EditControls.FrameStyle.Etched;
            this.gbxPage.Location = new System.Drawing.Point(0, 0);
            this.gbxPage.Name = "gbxPage";
            this.gbxPage.Size = new System.Drawing.Size(670, 446);
            this.gbxPage.TabIndex = 0;
            // 
            // pnlButtons
            // 
            this.pnlButtons.BackColor = System.Drawing.Color.Transparent;
            this.pnlButtons.ColumnCount = 7;
            this.pnlButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.pnlButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.AutoSize));
            this.pnlButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 8F));
            this.pnlButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.AutoSize));
            this.pnlButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 8F));
            this.pnlButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.AutoSize));
            this.pnlButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.pnlButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.pnlButtons.Controls.Add(this.chkShowSystemDatabase, 0, 0);
            this.pnlButtons.Controls.Add(this.btnCloneBack, 5, 0);
            this.pnlButtons.Controls.Add(this.btnClone, 1, 0);
            this.pnlButtons.Controls.Add(this.btnReverse, 3, 0);
            this.pnlButtons.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlButtons.Location = new System.Drawing.Point(0, 340);
            this.pnlButtons.Name = "pnlButtons";
            this.pnlButtons.Padding = new System.Windows.Forms.Padding(16, 0, 16, 0);
            this.pnlButtons.RowCount = 4;
            this.pnlButtons.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
            this.pnlButtons.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.pnlButtons.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
            this.pnlButtons.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 8F));
            this.pnlButtons.Size = new System.Drawing.Size(670, 106);
            this.pnlButtons.TabIndex = 6;
            // 
            // chkShowSystemDatabase
            // 
            this.chkShowSystemDatabase.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.chkShowSystemDatabase.AutoSize = true;
            this.chkShowSystemDatabase.BackColor = System.Drawing.Color.Transparent;
            this.chkShowSystemDatabase.ForeColor = System.Drawing.Color.Navy;
            this.chkShowSystemDatabase.Location = new System.Drawing.Point(19, 21);
            this.chkShowSystemDatabase.Name = "chkShowSystemDatabase";
            this.chkShowSystemDatabase.Size = new System.Drawing.Size(139, 17);
            this.chkShowSystemDatabase.TabIndex = 2;
            this.chkShowSystemDatabase.Text = "Show System Data&bases";
            this.chkShowSystemDatabase.Visible = false;
            this.chkShowSystemDatabase.CheckedChanged += new System.EventHandler(this.chkShowSystemDatabase_CheckedChanged);
            // 
            // btnCloneBack
            // 
            this.btnCloneBack.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCloneBack.AutoSize = false;
            this.btnCloneBack.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.btnCloneBack.BackColor = System.Drawing.Color.Transparent;
            this.btnCloneBack.BackgroundImage = global::SelsaRen.Diff.Integration.Properties.Resources.Arrow_Left_Red;
            this.btnCloneBack.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnCloneBack.Location = new System.Drawing.Point(405, 0);
            this.btnCloneBack.Name = "btnCloneBack";
            this.btnCloneBack.ShowImage = true;
            this.btnCloneBack.Size = new System.Drawing.Size(56, 41);
            this.btnCloneBack.TabIndex = 9;
            this.btnCloneBack.Text = " ";
            this.btnCloneBack.ToolTip = null;
            this.btnCloneBack.Click += new System.EventHandler(this.btnCloneBack_Click);
            // 
            // btnClone
            // 
            this.btnClone.AutoSize = false;
            this.btnClone.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.btnClone.BackColor = System.Drawing.Color.Transparent;
            this.btnClone.BackgroundImage = global::SelsaRen.Diff.Integration.Properties.Resources.Arrow_Right_Blue;
            this.btnClone.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnClone.Location = new System.Drawing.Point(209, 0);
            this.btnClone.Name = "btnClone";
            this.btnClone.ShowImage = true;
            this.btnClone.Size = new System.Drawing.Size(56, 41);
            this.btnClone.TabIndex = 10;
            this.btnClone.Text = " ";
            this.btnClone.ToolTip = null;
            this.btnClone.Click += new System.EventHandler(this.btnClone_Click);
            // 
            // btnReverse
            // 
            this.btnReverse.AutoSize = false;
            this.btnReverse.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.btnReverse.BackColor = System.Drawing.Color.Transparent;
            this.btnReverse.BackgroundImage = global::SelsaRen.Diff.Integration.Properties.Resources.Arrows_combined;
            this.btnReverse.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnReverse.Location = new System.Drawing.Point(293, 0);
            this.btnReverse.Margin = new System.Windows.Forms.Padding(20, 0, 20, 0);
            this.btnReverse.Name = "btnReverse";
            this.btnReverse.ShowImage = true;
            this.btnReverse.Size = new System.Drawing.Size(84, 41);
            this.btnReverse.TabIndex = 11;
            this.btnReverse.Text = " ";
            this.btnReverse.ToolTip = null;
            this.btnReverse.Click += new System.EventHandler(this.btnReverse_Click);
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.BackColor = System.Drawing.Color.Transparent;
            this.tableLayoutPanel1.ColumnCount = 5;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.Controls.Add(this.lblVertBig, 2, 0);
            this.tableLayoutPanel1.Controls.Add(this.pnlSource, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.pnlDestination, 4, 0);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 2;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 8F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(670, 340);
            this.tableLayoutPanel1.TabIndex = 7;
            // 
            // lblVertBig
            // 
            this.lblVertBig.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)));
            this.lblVertBig.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblVertBig.Location = new System.Drawing.Point(333, 0);
            this.lblVertBig.Name = "lblVertBig";
            this.lblVertBig.Size = new System.Drawing.Size(3, 332);
            this.lblVertBig.TabIndex = 1;
            // 
            // pnlSource
            // 
            this.pnlSource.Controls.Add(this.axConnectToDB1);
            this.pnlSource.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlSource.Location = new System.Drawing.Point(3, 3);
            this.pnlSource.Name = "pnlSource";
            this.pnlSource.Size = new System.Drawing.Size(309, 326);
            this.pnlSource.TabIndex = 2;
            // 
            // axConnectToDB1
            // 
            this.axConnectToDB1.BackColor = System.Drawing.Color.Transparent;
            this.axConnectToDB1.Branch = null;
            this.axConnectToDB1.CompatibilityLevel = SelsaRen.Common.Scripting.ScriptCompatibilityLevel.Sql120;
            this.axConnectToDB1.DatabaseModel = SelsaRen.Common.SC.DatabaseModel.Relational;
            this.axConnectToDB1.DatabaseName = "";
            this.axConnectToDB1.DefaultCollation = "SQL_Latin1_General_CP1_CI_AS";
            this.axConnectToDB1.Depot = null;
            this.axConnectToDB1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.axConnectToDB1.Encrypt = false;
            this.axConnectToDB1.ExecutionTimeout = 10000;
            this.axConnectToDB1.LastChangesFolder = null;
            this.axConnectToDB1.LocalScriptPath = "";
            this.axConnectToDB1.Location = new System.Drawing.Point(0, 0);
            this.axConnectToDB1.Login = "";
            this.axConnectToDB1.Name = "axConnectToDB1";
            this.axConnectToDB1.Pooling = true;
            this.axConnectToDB1.ShowSystemDatabase = true;
            this.axConnectToDB1.Size = new System.Drawing.Size(309, 326);
            this.axConnectToDB1.SourceCaption = "Source";
            this.axConnectToDB1.SourceControlFolder = null;
            this.axConnectToDB1.SourceType = SelsaRen.Common.Db.DataSourceType.SqlServerDatabase;
            this.axConnectToDB1.StoreEncryptedPassword = false;
            this.axConnectToDB1.TabIndex = 0;
            this.axConnectToDB1.TrustedConnection = true;
            this.axConnectToDB1.Workspace = null;
            this.axConnectToDB1.OptionsChanged += new SelsaRen.Common.UI.Controls.OptionsChangedEvent(this.Ax_OptionsChanged);
            // 
            // pnlDestination
            // 
            this.pnlDestination.Controls.Add(this.axConnectToDB2);
            this.pnlDestination.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlDestination.Location = new System.Drawing.Point(358, 3);
            this.pnlDestination.Name = "pnlDestination";
            this.pnlDestination.Size = new System.Drawing.Size(309, 326);
            this.pnlDestination.TabIndex = 3;
            // 
            // axConnectToDB2
            // 
            this.axConnectToDB2.BackColor = System.Drawing.Color.Transparent;
            this.axConnectToDB2.Branch = null;
            this.axConnectToDB2.CompatibilityLevel = SelsaRen.Common.Scripting.ScriptCompatibilityLevel.Sql120;
            this.axConnectToDB2.DatabaseModel = SelsaRen.Common.SC.DatabaseModel.Relational;
            this.axConnectToDB2.DatabaseName = "";
            this.axConnectToDB2.DefaultCollation = "SQL_Latin1_General_CP1_CI_AS";
            this.axConnectToDB2.Depot = null;
            this.axConnectToDB2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.axConnectToDB2.Encrypt = false;
            this.axConnectToDB2.ExecutionTimeout = 10000;
            this.axConnectToDB2.LastChangesFolder = null;
            this.axConnectToDB2.LocalScriptPath = "";
            this.axConnectToDB2.Location = new System.Drawing.Point(0, 0);
            this.axConnectToDB2.Login = "";
            this.axConnectToDB2.Name = "axConnectToDB2";
            this.axConnectToDB2.Pooling = true;
            this.axConnectToDB2.ShowSystemDatabase = true;
            this.axConnectToDB2.Size = new System.Drawing.Size(309, 326);
            this.axConnectToDB2.SourceCaption = "Source";
            this.axConnectToDB2.SourceControlFolder = null;
            this.axConnectToDB2.SourceType = SelsaRen.Common.Db.DataSourceType.SqlServerDatabase;
            this.axConnectToDB2.StoreEncryptedPassword = false;
            this.axConnectToDB2.TabIndex = 1;
            this.axConnectToDB2.TrustedConnection = true;
            this.axConnectToDB2.Workspace = null;
            this.axConnectToDB2.OptionsChanged += new SelsaRen.Common.UI.Controls.OptionsChangedEvent(this.Ax_OptionsChanged);
            // 
            // AxConnectTo2DB
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.gbxPage);
            this.Name = "AxConnectTo2DB";
            this.Size = new System.Drawing.Size(670, 446);
            ((System.ComponentModel.ISupportInitialize)(this.gbxPage)).EndInit();
            this.gbxPage.ResumeLayout(false);
            this.pnlButtons.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.pnlSource.ResumeLayout(false);
            this.pnlDestination.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
