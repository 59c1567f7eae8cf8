/*
 * Pairs two data-source editors, one for the source database and one for the destination, in a
 * single control. Both editors feed their option changes and message requests into this control's
 * own events. The buttons copy or swap connection sessions between the two sides. Apply validates
 * both editors, saves their options and connects Database1 and then Database2 of the temporary
 * project. It then checks rights and initialises each database.
 */
using SelsaRen.Common.UI;
using SelsaRen.Diff.Common;
using SelsaRen.Diff.Core.Project;
using SelsaRen.Diff.Engine;
using SelsaRen.Diff.Engine.Db;
using SelsaRen.Diff.Properties;
using SelsaRen.Diff.UI.Forms;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Windows.Forms;

namespace SelsaRen.Diff.UI.Controls.Compare
{
    public class AxConnectTo2DB : AxDiffUserControl
    {
        private TableLayoutPanel tlpButtons;
        private TableLayoutPanel tlpDataSource;
        private MetroButton btnClone;
        private MetroButton btnReverse;
        private MetroButton btnCloneBack;
        private MetroButton btnExportDataSource;
        /// <summary>
        /// The destination editor, placed in column 3 of tlpDataSource and flagged as non-source in
        /// the constructor.
        /// </summary>
        private AxConnectToDBDiff axConnectToDB2;
        /// <summary>
        /// The source editor, placed in column 0 of tlpDataSource; validation and connection always
        /// treat it as side one.
        /// </summary>
        private AxConnectToDBDiff axConnectToDB1;
        /// <summary>
        /// Re-raised for either child editor; with no subscriber the message is silently dropped.
        /// </summary>
        public event OnMetroMessageInfo ShowMetroMessageInfo;
        /// <summary>
        /// Re-raised for either child editor; with no subscriber the child receives
        /// DialogResult.Cancel.
        /// </summary>
        public event OnMetroMessageQuestion ShowMetroMessageQuestion;

        public delegate void OnMetroMessageInfo(IWin32Window owner, string infoMessage);

        public delegate DialogResult OnMetroMessageQuestion(IWin32Window owner, string question, MessageBoxButtons buttons);

        /// <summary>
        /// Gets the destination data source.
        /// </summary>
        /// <value>The destination data source.</value>
        public AxConnectToDBDiff DestinationDataSource
        {
            get { return axConnectToDB2; }
        }

        /// <summary>
        /// Gets the source data source.
        /// </summary>
        /// <value>The source data source.</value>
        public AxConnectToDBDiff SourceDataSource
        {
            get { return axConnectToDB1; }
        }

        /// <summary>
        /// Gets the required creation parameters when the control handle is created.
        /// </summary>
        protected override CreateParams CreateParams
        {
            get
            {
                var cp = base.CreateParams;
                cp.ExStyle |= 0x02000000;
                return cp;
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="AxConnectTo2DB"/> class.
        /// </summary>
        public AxConnectTo2DB()
        {
            InitializeComponent();

            // Images are assigned here because InitializeComponent sets every button's Image to
            // null.
            this.btnExportDataSource.Image = (Icons.ExportDataSourceXml).Large();
            this.btnClone.Image = Icons.CopyRight.Large();
            this.btnCloneBack.Image = Icons.CopyLeft.Large();
            this.btnReverse.Image = Icons.Transfer.Large();

            // The three copy/swap buttons have empty captions, so these tooltips are their only
            // text.
            this.btnClone.SetTooltip("Copy source to destination");
            this.btnReverse.SetTooltip("Reverse source and destination");
            this.btnCloneBack.SetTooltip("Copy destination to source");

            // Role flags match the true/false arguments later passed to each editor's
            // CheckCorrectness.
            this.axConnectToDB1.IsSourceDataSource = true;
            this.axConnectToDB2.IsSourceDataSource = false;

            // Both editors share one handler, so listeners see a single OptionsChanged whichever
            // side changed.
            this.axConnectToDB1.OptionsChanged += this.Ax_OptionsChanged;
            this.axConnectToDB2.OptionsChanged += this.Ax_OptionsChanged;

            this.axConnectToDB1.ShowMetroMessageInfo += AxConnectToDB_ShowMetroMessageInfo;
            this.axConnectToDB1.ShowMetroMessageQuestion += AxConnectToDB_ShowMetroMessageQuestion;

            this.axConnectToDB2.ShowMetroMessageInfo += AxConnectToDB_ShowMetroMessageInfo;
            this.axConnectToDB2.ShowMetroMessageQuestion += AxConnectToDB_ShowMetroMessageQuestion;
        }

        /// <summary>
        /// Checks the dbo rights.
        /// </summary>
        /// <returns></returns>
        public static bool CheckDboRights()
        {
            // A null or empty error string means the rights are sufficient. Otherwise the user is
            // asked Yes/No with no owner window, and only Yes lets the caller continue.
            string errorString = Commons.CheckDboRights(Commons.TemporaryProject);
            if (!(string.IsNullOrEmpty(errorString)))
                if (System.Windows.Forms.DialogResult.Yes != SelsaRen.Common.UI.Forms.MetroMessage.Question(null, errorString, MessageBoxButtons.YesNo))
                    return false;
            return true;
        }

        /// <summary>
        /// Returns false when validation fails, either connection fails, the rights prompt is
        /// declined, or the connecting thread is aborted.
        /// </summary>
        public bool Apply()
        {
            return TryToConnect();
        }

        /// <summary>
        /// Checks the correctness.
        /// </summary>
        /// <returns> Returns true if everything is ok </returns>
        public bool CheckCorrectness()
        {
            // Child editors must be read on the UI thread, so a call from a worker thread
            // re-enters through Invoke and unboxes the result.
            if (InvokeRequired)
                return (bool)Invoke(new CheckCorrectnessDelegate(CheckCorrectness));
            // Short-circuits, so the destination is not validated when the source already fails.
            if (!axConnectToDB1.CheckCorrectness(true) || !axConnectToDB2.CheckCorrectness(false))
                return false;

            // Only checked when both sides are source-control folders. For example, "C:\Repo\Db"
            // and "c:\repo\db" compare equal under OrdinalIgnoreCase and cause the throw.
            if (DiffDataSourceType.SourceControl == axConnectToDB1.DiffSourceType &&
                DiffDataSourceType.SourceControl == axConnectToDB2.DiffSourceType)
            {
                SelsaRen.Common.SC.ISCConnectionInfo sourceSession = axConnectToDB1.Session;
                SelsaRen.Common.SC.ISCConnectionInfo destSession = axConnectToDB2.Session;
                bool sameFolders = false;
                try
                {
                    DirectoryInfo di1 = new DirectoryInfo(sourceSession.WorkingFolder);
                    DirectoryInfo di2 = new DirectoryInfo(destSession.WorkingFolder);
                    sameFolders = string.Compare(di1.FullName, di2.FullName, System.StringComparison.OrdinalIgnoreCase) == 0;
                }
                catch (Exception) { }
                if (sameFolders)
                    throw new DiffApplicationException(GuiStrings.WorkingFoldersCannotBeSame);
            }
            return true;
        }

        [SuppressMessage("Microsoft.Security", "CA2122:DoNotIndirectlyExposeMethodsWithLinkDemands")]
        public void HideExportButton()
        {
            // The export button sits alone in column 0 of tlpButtons; the copy buttons keep their
            // own columns.
            btnExportDataSource.Visible = false;
        }

        public void LoadOptions(bool restoreLastDbs)
        {
            // Skipped in the designer because loading reads Commons project state.
            if (DesignMode)
                return;
            LoadSubOptions(restoreLastDbs);
        }

        public void LoadSubOptions(bool restoreLastDbs)
        {
            // Sessions are restored when the root project exists or the caller asks for the last
            // databases; both editors get the same flag.
            bool loadSessions = Commons.RootDiffProject.IsExists || restoreLastDbs;
            axConnectToDB1.LoadOptions(Commons.TemporaryProject.Database1.DatabaseInfo, loadSessions, true);
            axConnectToDB2.LoadOptions(Commons.TemporaryProject.Database2.DatabaseInfo, loadSessions, true);
        }

        public void SaveOptions()
        {
            // Same designer guard as LoadOptions, so designer serialisation never touches saved
            // options.
            if (DesignMode)
                return;
            axConnectToDB1.SaveOptions();
            axConnectToDB2.SaveOptions();
        }

        public void SetProductInfoForAddin(SelsaRen.Common.Misc.IProductInfo productInfo)
        {
            // Both sides receive the same product info object.
            axConnectToDB1.SetProductInfoForAddin(productInfo);
            axConnectToDB2.SetProductInfoForAddin(productInfo);
        }

        private void Ax_OptionsChanged()
        {
            this.RaiseOptionsChanged();
        }

        private void AxConnectToDB_ShowMetroMessageInfo(IWin32Window owner, string infoMessage)
        {
            ShowMetroMessageInfo?.Invoke(owner, infoMessage);
        }

        private DialogResult AxConnectToDB_ShowMetroMessageQuestion(IWin32Window owner, string question, MessageBoxButtons buttons)
        {
            if (ShowMetroMessageQuestion != null)
                return ShowMetroMessageQuestion(owner, question, buttons);
            return DialogResult.Cancel;
        }

        private void BtnClone_Click(object sender, EventArgs e)
        {
            // Copies the source session into the destination editor and leaves the source
            // unchanged.
            axConnectToDB2.Clone(axConnectToDB1.Session);
            RaiseOptionsChanged();
        }

        private void BtnCloneBack_Click(object sender, EventArgs e)
        {
            axConnectToDB1.Clone(axConnectToDB2.Session);
            RaiseOptionsChanged();
        }

        private void BtnExportDataSource_Click(object sender, EventArgs e)
        {
            ExportDataSource ex = new ExportDataSource();
            ex.ShowDialog();
        }

        private void BtnReverse_Click(object sender, EventArgs e)
        {
            // Swaps through a temporary editor that is never added to Controls. Without it, the
            // second Clone would overwrite the source before the destination could receive it.
            AxConnectToDBDiff tempCfs = new AxConnectToDBDiff();
            tempCfs.Clone(axConnectToDB1.Session);
            axConnectToDB1.Clone(axConnectToDB2.Session);
            axConnectToDB2.Clone(tempCfs.Session);
            RaiseOptionsChanged();
        }

        private delegate bool CheckCorrectnessDelegate();

        private bool OnConnect()
        {
            try
            {
                // The Connecting stage is started before validation, so it begins even when
                // validation then fails.
                Commons.TemporaryProject.StageStart(ProgressStage.Connecting, -1);
                if (!axConnectToDB1.CheckCorrectness(true) || !axConnectToDB2.CheckCorrectness(false))
                    return false;

                // Options are saved before connecting, so the settings persist even if a
                // connection fails afterwards.
                axConnectToDB1.SaveOptions();
                axConnectToDB2.SaveOptions();

                // Database1 takes the source session and Database2 the destination session; if the
                // first connection fails, the second is never attempted.
                if (!Commons.TryConnectToDatabase(Commons.TemporaryProject.Database1, axConnectToDB1.Session))
                    return false;

                if (!Commons.TryConnectToDatabase(Commons.TemporaryProject.Database2, axConnectToDB2.Session))
                    return false;

				// The rights check runs only after both connections have succeeded.
				if (!CheckDboRights())
                    return false;

                // Only a source-control side whose session is not native passes that session to
                // InitSF; every other side uses the parameterless overload.
                if (axConnectToDB1.DiffSourceType == DiffDataSourceType.SourceControl &&
                    !axConnectToDB1.Session.IsNative)
                    Commons.TemporaryProject.Database1.InitSF(axConnectToDB1.Session);
                else
                    Commons.TemporaryProject.Database1.InitSF();

                if (axConnectToDB2.DiffSourceType == DiffDataSourceType.SourceControl &&
                    !axConnectToDB2.Session.IsNative)
                    Commons.TemporaryProject.Database2.InitSF(axConnectToDB2.Session);
                else
                    Commons.TemporaryProject.Database2.InitSF();

                return true;
            }
            catch (ThreadAbortException)
            {
                // A thread abort during connecting is reported as false; any other exception
                // propagates to the caller.
                return false;
            }
        }

		private bool TryToConnect()
        {
            try
            {
                // Adds a second ThreadAbortException handler around OnConnect; other exceptions
                // still reach Apply's caller.
                return OnConnect();
            }
            catch (ThreadAbortException)
            {
                return false;
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Managed members are released only on explicit disposal; the base Dispose always
            // runs.
            if (disposing)
            {
                if (fu != null)
                    fu.Dispose();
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
            this.axConnectToDB2 = new SelsaRen.Diff.UI.Controls.Compare.AxConnectToDBDiff();
            this.axConnectToDB1 = new SelsaRen.Diff.UI.Controls.Compare.AxConnectToDBDiff();
            this.tlpButtons = new System.Windows.Forms.TableLayoutPanel();
            this.btnClone = new MetroButton();
            this.btnReverse = new MetroButton();
            this.btnCloneBack = new MetroButton();
            this.btnExportDataSource = new MetroButton();
            this.tlpDataSource = new System.Windows.Forms.TableLayoutPanel();
            this.tlpButtons.SuspendLayout();
            this.tlpDataSource.SuspendLayout();
            this.SuspendLayout();
            //
            // axConnectToDB2
            //
            this.axConnectToDB2.Appearance.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.axConnectToDB2.Appearance.Options.UseFont = true;
            this.axConnectToDB2.AutoSize = true;
            this.axConnectToDB2.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.axConnectToDB2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.axConnectToDB2.Location = new System.Drawing.Point(394, 3);
            this.axConnectToDB2.Name = "axConnectToDB2";
            this.axConnectToDB2.Size = new System.Drawing.Size(375, 281);
            this.axConnectToDB2.TabIndex = 1;
            //
            // axConnectToDB1
            //
            this.axConnectToDB1.Appearance.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.axConnectToDB1.Appearance.Options.UseFont = true;
            this.axConnectToDB1.AutoSize = true;
            this.axConnectToDB1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.axConnectToDB1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.axConnectToDB1.Location = new System.Drawing.Point(3, 3);
            this.axConnectToDB1.Name = "axConnectToDB1";
            this.axConnectToDB1.Size = new System.Drawing.Size(375, 281);
            this.axConnectToDB1.TabIndex = 0;
            //
            // tlpButtons
            //
            this.tlpButtons.BackColor = System.Drawing.Color.Transparent;
            this.tlpButtons.ColumnCount = 7;
            this.tlpButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 51F));
            this.tlpButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tlpButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tlpButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 49F));
            this.tlpButtons.Controls.Add(this.btnClone, 1, 0);
            this.tlpButtons.Controls.Add(this.btnReverse, 3, 0);
            this.tlpButtons.Controls.Add(this.btnCloneBack, 5, 0);
            this.tlpButtons.Controls.Add(this.btnExportDataSource, 0, 0);
            this.tlpButtons.Dock = System.Windows.Forms.DockStyle.Top;
            this.tlpButtons.Location = new System.Drawing.Point(0, 287);
            this.tlpButtons.Margin = new System.Windows.Forms.Padding(3, 1, 3, 3);
            this.tlpButtons.Name = "tlpButtons";
            this.tlpButtons.Padding = new System.Windows.Forms.Padding(0, 0, 16, 0);
            this.tlpButtons.RowCount = 4;
            this.tlpButtons.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpButtons.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpButtons.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpButtons.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 8F));
            this.tlpButtons.Size = new System.Drawing.Size(772, 144);
            this.tlpButtons.TabIndex = 6;
            //
            // btnClone
            //
            this.btnClone.AutoSize = true;
            this.btnClone.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.btnClone.Caption = "";
            this.btnClone.Checked = false;
            this.btnClone.Image = null;
            this.btnClone.Location = new System.Drawing.Point(284, 3);
            this.btnClone.Margin = new System.Windows.Forms.Padding(9, 3, 3, 3);
            this.btnClone.Name = "btnClone";
            this.btnClone.Size = new System.Drawing.Size(39, 38);
            this.btnClone.TabIndex = 6;
            this.btnClone.Click += new System.EventHandler(this.BtnClone_Click);
            //
            // btnReverse
            //
            this.btnReverse.AutoSize = true;
            this.btnReverse.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.btnReverse.Caption = "";
            this.btnReverse.Checked = false;
            this.btnReverse.Image = null;
            this.btnReverse.Location = new System.Drawing.Point(365, 4);
            this.btnReverse.Margin = new System.Windows.Forms.Padding(19, 4, 20, 0);
            this.btnReverse.Name = "btnReverse";
            this.btnReverse.Size = new System.Drawing.Size(39, 38);
            this.btnReverse.TabIndex = 7;
            this.btnReverse.Click += new System.EventHandler(this.BtnReverse_Click);
            //
            // btnCloneBack
            //
            this.btnCloneBack.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCloneBack.AutoSize = true;
            this.btnCloneBack.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.btnCloneBack.Caption = "";
            this.btnCloneBack.Checked = false;
            this.btnCloneBack.Image = null;
            this.btnCloneBack.Location = new System.Drawing.Point(448, 4);
            this.btnCloneBack.Margin = new System.Windows.Forms.Padding(4);
            this.btnCloneBack.Name = "btnCloneBack";
            this.btnCloneBack.Size = new System.Drawing.Size(39, 38);
            this.btnCloneBack.TabIndex = 8;
            this.btnCloneBack.Click += new System.EventHandler(this.BtnCloneBack_Click);
            //
            // btnExportDataSource
            //
            this.btnExportDataSource.AutoSize = true;
            this.btnExportDataSource.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.btnExportDataSource.Caption = "Export data source";
            this.btnExportDataSource.Checked = false;
            this.btnExportDataSource.Image = null;
            this.btnExportDataSource.Location = new System.Drawing.Point(0, 3);
            this.btnExportDataSource.Margin = new System.Windows.Forms.Padding(0, 3, 3, 3);
            this.btnExportDataSource.Name = "btnExportDataSource";
            this.btnExportDataSource.Size = new System.Drawing.Size(146, 38);
            this.btnExportDataSource.TabIndex = 9;
            this.btnExportDataSource.Click += new System.EventHandler(this.BtnExportDataSource_Click);
            //
            // tlpDataSource
            //
            this.tlpDataSource.BackColor = System.Drawing.Color.Transparent;
            this.tlpDataSource.ColumnCount = 4;
            this.tlpDataSource.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tlpDataSource.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 5F));
            this.tlpDataSource.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 5F));
            this.tlpDataSource.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tlpDataSource.Controls.Add(this.axConnectToDB2, 3, 0);
            this.tlpDataSource.Controls.Add(this.axConnectToDB1, 0, 0);
            this.tlpDataSource.Dock = System.Windows.Forms.DockStyle.Top;
            this.tlpDataSource.Location = new System.Drawing.Point(0, 0);
            this.tlpDataSource.Name = "tlpDataSource";
            this.tlpDataSource.RowCount = 1;
            this.tlpDataSource.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpDataSource.Size = new System.Drawing.Size(772, 287);
            this.tlpDataSource.TabIndex = 7;
            //
            // AxConnectTo2DB
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.tlpButtons);
            this.Controls.Add(this.tlpDataSource);
            this.Name = "AxConnectTo2DB";
            this.Size = new System.Drawing.Size(772, 394);
            this.tlpButtons.ResumeLayout(false);
            this.tlpButtons.PerformLayout();
            this.tlpDataSource.ResumeLayout(false);
            this.tlpDataSource.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion

    }
}
