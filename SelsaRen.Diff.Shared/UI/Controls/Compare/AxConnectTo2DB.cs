/*
 * Hosts two connection panels side by side, the left one as the comparison source and the right
 * one as the destination, with buttons below to copy either side onto the other, swap them, or
 * export a data source. The constructor marks which panel is the source and relays their option
 * changes and message requests through this control's own events. Apply runs the connect sequence:
 * validate both panels, save their options, connect Database1 and Database2 of
 * Commons.TemporaryProject, confirm rights, then initialize each database. LoadOptions and
 * SaveOptions pass straight through to the two panels, pairing panel 1 with Database1 and panel 2
 * with Database2.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using SelsaRen.Common.ReactiveTelemetry;
using SelsaRen.Common.SC;
using SelsaRen.Common.UI.Forms;
using SelsaRen.Diff.Shared.Common;
using SelsaRen.Diff.Shared.DiffCommon;
using SelsaRen.Diff.Shared.Engine;
using SelsaRen.Diff.Shared.Engine.Db;
using SelsaRen.Diff.Shared.UI.Forms;
using SelsaRen.Diff.Shared.Properties;
using DevExpress.Skins;
using DevExpress.LookAndFeel;
using Telemetry = SelsaRen.Common.ReactiveTelemetry.Telemetry;
using SelsaRen.Common.UI;

namespace SelsaRen.Diff.Shared.UI.Controls.Compare
{
    public class AxConnectTo2DB : AxDiffUserControl
    {
        private System.Windows.Forms.TableLayoutPanel tlpButtons;
        private System.Windows.Forms.TableLayoutPanel tlpDataSource;
        private DevExpress.XtraEditors.SimpleButton btnClone;
        private DevExpress.XtraEditors.SimpleButton btnReverse;
        private DevExpress.XtraEditors.SimpleButton btnCloneBack;
        private MetroButton btnExportDataSource;
        private AxConnectToDBDiff axConnectToDB2;
        private AxConnectToDBDiff axConnectToDB1;

        /// <summary>
        /// Lets CheckCorrectness call itself back on the UI thread through Control.Invoke when it
        /// is reached from another thread.
        /// </summary>
        protected delegate bool CheckCorrectnessDelegate();

        public delegate void OnMetroMessageInfo(IWin32Window owner, string infoMessage);

        public delegate DialogResult OnMetroMessageQuestion(IWin32Window owner, string question, MessageBoxButtons buttons);

        /// <summary>
        /// Both panels raise their message requests through these two events, so a host must
        /// subscribe for any panel message to reach the user.
        /// </summary>
        public event OnMetroMessageInfo ShowMetroMessageInfo;
        public event OnMetroMessageQuestion ShowMetroMessageQuestion;

        public AxConnectTo2DB()
        {
            InitializeComponent();
            btnExportDataSource.Image = Icons.Export.Large();

            btnClone.Image = Icons.AddSquare.Large48();
            btnCloneBack.Image = Icons.RemoveSquare.Large48();
            btnReverse.Image = Icons.IoExchange.Large48();

            btnClone.ToolTip = "Copy source to destination";
            btnReverse.ToolTip = "Reverse source and destination";
            btnCloneBack.ToolTip = "Copy destination to source";

            // The source flag set here matches the true argument later passed to panel 1's
            // CheckCorrectness and its pairing with Database1.
            axConnectToDB1.IsSourceDataSource = true;
            axConnectToDB2.IsSourceDataSource = false;

            // Both panels share one handler, so a change on either side raises this control's
            // single OptionsChanged notification.
            axConnectToDB1.OptionsChanged += Ax_OptionsChanged;
            axConnectToDB2.OptionsChanged += Ax_OptionsChanged;

            axConnectToDB1.ShowMetroMessageInfo += AxConnectToDB_ShowMetroMessageInfo;
            axConnectToDB1.ShowMetroMessageQuestion += AxConnectToDB_ShowMetroMessageQuestion;
            axConnectToDB2.ShowMetroMessageInfo += AxConnectToDB_ShowMetroMessageInfo;
            axConnectToDB2.ShowMetroMessageQuestion += AxConnectToDB_ShowMetroMessageQuestion;
        }

        public void HideSqlControls()
        {
            tlpButtons.Visible = false;
            tlpDataSource.Visible = false;
        }

        /// <summary>
        /// Hides the same two panels as HideSqlControls, so the two methods have the same effect.
        /// </summary>
        public void HideExcessControls()
        {
            tlpDataSource.Visible = false;
            tlpButtons.Visible = false;
        }

        public AxConnectToDBDiff DestinationDataSource => axConnectToDB2;

        public AxConnectToDBDiff SourceDataSource => axConnectToDB1;

        /// <summary>
        /// Reduce flickering while the control is loading
        /// </summary>
        protected override CreateParams CreateParams
        {
            get
            {
                var cp = base.CreateParams;
                // The flag applies to the whole window, so child controls are painted bottom to
                // top into one double-buffered image.
                cp.ExStyle |= 0x02000000;   // Turn on WS_EX_COMPOSITED
                return cp;
            }
        }
        /// <summary>
        /// Method to check rights of connecting user
        /// </summary>
        /// <returns></returns>
        public static bool CheckDboRights()
        {
            // A null or empty result means no rights problem. Otherwise the text is shown as a
            // Yes/No question with no owner window, and only Yes lets the connect go on.
            var sTemp = Commons.CheckDboRights(Commons.TemporaryProject);
            if (!string.IsNullOrEmpty(sTemp))
            {
                if (DialogResult.Yes != MetroMessage.Question(null, sTemp, MessageBoxButtons.YesNo)) return false;
            }

            return true;
        }

        /// <summary>
        /// Check ability for connection
        /// </summary>
        /// <returns>true - is ability and you can connect, else - false </returns>
        public bool Apply()
        {
            return TryToConnect();
        }

        public virtual bool CheckCorrectness()
        {
            // Off the UI thread, the call is marshalled with a blocking Invoke and the boxed bool
            // it returns is unwrapped.
            if (InvokeRequired)
                return (bool) Invoke(new CheckCorrectnessDelegate(CheckCorrectness));

            // The destination panel is not validated when the source panel already fails, because
            // || stops at the first false.
            if (!axConnectToDB1.CheckCorrectness(true) || !axConnectToDB2.CheckCorrectness(false))
                return false;

            // The working-folder clash is checked only when both sides are source control. Paths
            // are compared as resolved full names with case ignored, so "C:\Repo" and "c:\repo"
            // count as the same folder.
            if (axConnectToDB1.DiffSourceType == DiffDataSourceType.SourceControl && axConnectToDB2.DiffSourceType == DiffDataSourceType.SourceControl)
            {
                var axConnectToSc1 = axConnectToDB1.Session;
                var axConnectToSc2 = axConnectToDB2.Session;

                bool failed = false;

                // Any exception while building the paths, such as an invalid folder string, leaves
                // failed false, so the check passes.
                try
                {
                    var dir1 = new DirectoryInfo(axConnectToSc1.WorkingFolder);
                    var dir2 = new DirectoryInfo(axConnectToSc2.WorkingFolder);

                    failed = string.Compare(dir1.FullName, dir2.FullName, StringComparison.OrdinalIgnoreCase) == 0;
                }
                catch (Exception)
                {
                    // ignored
                }

                // A clash is reported by throwing rather than by returning false, so callers must
                // be ready for DiffApplicationException.
                if (failed)
                    throw new DiffApplicationException(GuiStrings.WorkingFoldersCannotBeSame);
            }

            return true;
        }

        public void HideExportButton()
        {
            btnExportDataSource.Visible = false;
        }

        /// <summary>
        /// Load options
        /// </summary>
        /// <param name="restoreLastDbs">Restore last connected database names</param>
        public virtual void LoadOptions(bool restoreLastDbs)
        {
            // Stops the designer from reaching Commons while the control is being edited.
            if (DesignMode)
                return;


            LoadSubOptions(restoreLastDbs);
        }

        /// <summary>
        /// Load data sources options
        /// </summary>
        /// <param name="restoreLastDbs">Restore last connected database names</param>
        public void LoadSubOptions(bool restoreLastDbs)
        {
            // An existing root project forces restoring the last databases even when the caller
            // passed false.
            var restore = Commons.RootDiffProject.IsExists || restoreLastDbs;

            axConnectToDB1.LoadOptions(Commons.TemporaryProject.Database1.DatabaseInfo, restore, true);
            axConnectToDB2.LoadOptions(Commons.TemporaryProject.Database2.DatabaseInfo, restore, true);
        }

        /// <summary>
        /// Save control options
        /// </summary>
        public virtual void SaveOptions()
        {
            if (DesignMode)
                return;

            axConnectToDB1.SaveOptions();
            axConnectToDB2.SaveOptions();
        }

        private void Ax_OptionsChanged()
        {
            RaiseOptionsChanged();
        }

        private void AxConnectToDB_ShowMetroMessageInfo(IWin32Window owner, string infoMessage) =>
            ShowMetroMessageInfo?.Invoke(owner, infoMessage);

        private DialogResult AxConnectToDB_ShowMetroMessageQuestion(IWin32Window owner, string question, MessageBoxButtons buttons)
        {
            // With no subscriber, every question is answered Cancel.
            if (ShowMetroMessageQuestion != null)
                return ShowMetroMessageQuestion(owner, question, buttons);
            else
                return DialogResult.Cancel;
        }

        public virtual void BtnClone_Click(object sender, EventArgs e)
        {
            // Only the session settings are copied, and the source panel is left unchanged. The
            // OptionsChanged notification follows so the host sees the new destination.
            axConnectToDB2.Clone(axConnectToDB1.Session);
            RaiseOptionsChanged();
        }

        public virtual void BtnCloneBack_Click(object sender, EventArgs e)
        {
            axConnectToDB1.Clone(axConnectToDB2.Session);
            RaiseOptionsChanged();
        }

        public virtual void BtnExportDataSource_Click(object sender, EventArgs e)
        {
            Telemetry.Instance.FeatureEnter(
                        "Comparison_wizard",
                        "Data_source_export",
                        null);
            var skin = CommonSkins.GetSkin(UserLookAndFeel.Default);
            // The button stays highlighted and checked while the modal dialog is open. ShowDialog
            // blocks until the dialog closes, and then the normal colours are restored.
            btnExportDataSource.MetroGalleryControl.BackColor = skin.Colors["Highlight"];
            btnExportDataSource.Checked = true;
            new ExportDataSource().ShowDialog();
            btnExportDataSource.MetroGalleryControl.BackColor = skin.Colors["Control"];
            btnExportDataSource.Checked = false;
        }

        public virtual void BtnReverse_Click(object sender, EventArgs e)
        {
            // A throwaway panel keeps a copy of the source session. Without it, copying the
            // destination into panel 1 would overwrite the source before panel 2 could receive it.
            var axConnectToDBtemp = new AxConnectToDBDiff();
            axConnectToDBtemp.Clone(axConnectToDB1.Session);
            axConnectToDB1.Clone(axConnectToDB2.Session);
            axConnectToDB2.Clone(axConnectToDBtemp.Session);

            RaiseOptionsChanged();
        }

        protected virtual bool OnConnect()
        {
            try
            {
                // The Connecting stage starts before validation, so it is already reported even
                // when validation returns false.
                Commons.TemporaryProject.StageStart(ProgressStage.Connecting, -1L);

                if (!axConnectToDB1.CheckCorrectness(true) || !axConnectToDB2.CheckCorrectness(false))
                    return false;

                // Options are saved before any connection attempt, so they are kept even if a
                // connection fails.
                axConnectToDB1.SaveOptions();
                axConnectToDB2.SaveOptions();

                // Each panel's session connects its own project database in turn. A failure on
                // Database1 returns before Database2 is tried.
                if (!Commons.TryConnectToDatabase(Commons.TemporaryProject.Database1, axConnectToDB1.Session))
                    return false;

                if (!Commons.TryConnectToDatabase(Commons.TemporaryProject.Database2, axConnectToDB2.Session))
                    return false;

                // The rights check runs only after both connections have succeeded.
                if (!CheckDboRights()) return false;

                // if one of the session index is source control data source and that session
                // is not connected to native database, an attempt should be made to connect
                // to source control database in order to retrieve connected database options
                if (axConnectToDB1.DiffSourceType == DiffDataSourceType.SourceControl &&
                        !axConnectToDB1.Session.IsNative)
                    Commons.TemporaryProject.Database1.InitSF(axConnectToDB1.Session);
                else
                    Commons.TemporaryProject.Database1.InitSF();

                // The same rule as for Database1 applies here: only a non-native source-control
                // session is passed in, and every other case initializes without a session.
                if (axConnectToDB2.DiffSourceType == DiffDataSourceType.SourceControl &&
                        !axConnectToDB2.Session.IsNative)
                    Commons.TemporaryProject.Database2.InitSF(axConnectToDB2.Session);
                else
                    Commons.TemporaryProject.Database2.InitSF();

                return true;
            }
            catch (System.Threading.ThreadAbortException)
            {
                return false;
            }
        }

        /// <summary>
        /// Try to connect to selected databases or parse data from selected files
        /// </summary>
        private bool TryToConnect()
        {
            try
            {
                // OnConnect is virtual, so a derived control's version runs here. The extra catch
                // still turns a thread abort raised from that override into false.
                return OnConnect();
            }
            catch (System.Threading.ThreadAbortException)
            {
                return false;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The two panels take the 50% columns at each end of a one-row table. Because
        /// tlpDataSource is added to Controls after tlpButtons, it is docked first at the top, and
        /// the button row docks beneath it.
        /// </summary>
        private void InitializeComponent()
        {
            axConnectToDB2 = new AxConnectToDBDiff();
            axConnectToDB1 = new AxConnectToDBDiff();
            tlpButtons = new System.Windows.Forms.TableLayoutPanel();
            btnClone = new DevExpress.XtraEditors.SimpleButton();
            btnReverse = new DevExpress.XtraEditors.SimpleButton();
            btnCloneBack = new DevExpress.XtraEditors.SimpleButton();
            btnExportDataSource = new MetroButton();
            tlpDataSource = new System.Windows.Forms.TableLayoutPanel();
            tlpButtons.SuspendLayout();
            tlpDataSource.SuspendLayout();
            SuspendLayout();
            // 
            // axConnectToDB2
            // 
            axConnectToDB2.Appearance.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 204);
            axConnectToDB2.Appearance.Options.UseFont = true;
            axConnectToDB2.AutoSize = true;
            axConnectToDB2.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            axConnectToDB2.Dock = System.Windows.Forms.DockStyle.Fill;
            axConnectToDB2.Location = new System.Drawing.Point(394, 3);
            axConnectToDB2.Name = "axConnectToDB2";
            axConnectToDB2.Size = new System.Drawing.Size(375, 281);
            axConnectToDB2.TabIndex = 1;
            // 
            // axConnectToDB1
            // 
            axConnectToDB1.Appearance.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 204);
            axConnectToDB1.Appearance.Options.UseFont = true;
            axConnectToDB1.AutoSize = true;
            axConnectToDB1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            axConnectToDB1.Dock = System.Windows.Forms.DockStyle.Fill;
            axConnectToDB1.Location = new System.Drawing.Point(3, 3);
            axConnectToDB1.Name = "axConnectToDB1";
            axConnectToDB1.Size = new System.Drawing.Size(375, 281);
            axConnectToDB1.TabIndex = 0;
            // 
            // tlpButtons
            // 
            tlpButtons.BackColor = System.Drawing.Color.Transparent;
            tlpButtons.ColumnCount = 7;
            tlpButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 51F));
            tlpButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            tlpButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            tlpButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            tlpButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            tlpButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            tlpButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 49F));
            tlpButtons.Controls.Add(btnClone, 1, 0);
            tlpButtons.Controls.Add(btnReverse, 3, 0);
            tlpButtons.Controls.Add(btnCloneBack, 5, 0);
            tlpButtons.Controls.Add(btnExportDataSource, 0, 0);
            tlpButtons.Dock = System.Windows.Forms.DockStyle.Top;
            tlpButtons.Location = new System.Drawing.Point(0, 287);
            tlpButtons.Margin = new System.Windows.Forms.Padding(3, 1, 3, 3);
            tlpButtons.Name = "tlpButtons";
            tlpButtons.Padding = new System.Windows.Forms.Padding(0, 0, 16, 0);
            tlpButtons.RowCount = 4;
            tlpButtons.RowStyles.Add(new System.Windows.Forms.RowStyle());
            tlpButtons.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            tlpButtons.RowStyles.Add(new System.Windows.Forms.RowStyle());
            tlpButtons.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 8F));
            tlpButtons.Size = new System.Drawing.Size(772, 144);
            tlpButtons.TabIndex = 6;
            // 
            // btnClone
            // 
            btnClone.AutoSize = true;
            btnClone.Image = null;
            btnClone.Location = new System.Drawing.Point(284, 3);
            btnClone.Margin = new System.Windows.Forms.Padding(9, 3, 3, 3);
            btnClone.Name = "btnClone";
            btnClone.Size = new System.Drawing.Size(39, 38);
            btnClone.TabIndex = 6;
            btnClone.Click += BtnClone_Click;
            // 
            // btnReverse
            // 
            btnReverse.AutoSize = true;
            btnReverse.Image = null;
            btnReverse.Location = new System.Drawing.Point(365, 4);
            btnReverse.Margin = new System.Windows.Forms.Padding(19, 4, 20, 0);
            btnReverse.Name = "btnReverse";
            btnReverse.Size = new System.Drawing.Size(39, 38);
            btnReverse.TabIndex = 7;
            btnReverse.Click += BtnReverse_Click;
            // 
            // btnCloneBack
            // 
            btnCloneBack.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            btnCloneBack.AutoSize = true;
            btnCloneBack.Image = null;
            btnCloneBack.Location = new System.Drawing.Point(448, 4);
            btnCloneBack.Margin = new System.Windows.Forms.Padding(4);
            btnCloneBack.Name = "btnCloneBack";
            btnCloneBack.Size = new System.Drawing.Size(39, 38);
            btnCloneBack.TabIndex = 8;
            btnCloneBack.Click += BtnCloneBack_Click;
            // 
            // btnExportDataSource
            // 
            btnExportDataSource.AutoSize = true;
            btnExportDataSource.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            btnExportDataSource.Caption = "Export data source";
            btnExportDataSource.Checked = false;
            btnExportDataSource.Image = null;
            btnExportDataSource.Location = new System.Drawing.Point(0, 3);
            btnExportDataSource.Margin = new System.Windows.Forms.Padding(0, 3, 3, 3);
            btnExportDataSource.Name = "btnExportDataSource";
            btnExportDataSource.Size = new System.Drawing.Size(146, 38);
            btnExportDataSource.TabIndex = 9;
            btnExportDataSource.Click += BtnExportDataSource_Click;
            // 
            // tlpDataSource
            // 
            tlpDataSource.BackColor = System.Drawing.Color.Transparent;
            tlpDataSource.ColumnCount = 4;
            tlpDataSource.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            tlpDataSource.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 5F));
            tlpDataSource.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 5F));
            tlpDataSource.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            tlpDataSource.Controls.Add(axConnectToDB2, 3, 0);
            tlpDataSource.Controls.Add(axConnectToDB1, 0, 0);
            tlpDataSource.Dock = System.Windows.Forms.DockStyle.Top;
            tlpDataSource.Location = new System.Drawing.Point(0, 0);
            tlpDataSource.Name = "tlpDataSource";
            tlpDataSource.RowCount = 1;
            tlpDataSource.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            tlpDataSource.Size = new System.Drawing.Size(772, 287);
            tlpDataSource.TabIndex = 7;
            // 
            // AxConnectTo2DB
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            Controls.Add(tlpButtons);
            Controls.Add(tlpDataSource);
            Name = "AxConnectTo2DB";
            Size = new System.Drawing.Size(772, 394);
            tlpButtons.ResumeLayout(false);
            tlpButtons.PerformLayout();
            tlpDataSource.ResumeLayout(false);
            tlpDataSource.PerformLayout();
            ResumeLayout(false);
        }
    }
}
