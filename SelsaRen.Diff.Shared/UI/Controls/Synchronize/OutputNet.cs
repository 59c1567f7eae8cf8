/*
 * Builds the output page of a synchronization wizard, with check boxes for two output kinds: an
 * executable package or a C# solution. CheckInterface switches which rows and tips are shown for
 * the chosen action. LoadOptions and SaveOptions copy the check box states to and from
 * options.Package, and pass the same options object to the embedded database-properties control.
 * The two batch methods turn the same check box states, the child control's switch text and the
 * package translator's switch text into a command-line switch string. The check boxes are the only
 * state these methods share, so a batch string reflects whatever the user last ticked, visible or
 * not.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using SelsaRen.Diff.Shared.Common;
using SelsaRen.Diff.Shared.Engine.Batch;
using SelsaRen.Diff.Shared.Engine.Batch.Translators;
using SelsaRen.Diff.Shared.Engine.Options;
using SelsaRen.Diff.Shared.Properties;

namespace SelsaRen.Diff.Shared.UI.Controls.Synchronize
{
    /// <summary>
    /// Output page
    /// </summary>
    public class OutputNet : UserControl
    {
        #region fields

        /// <summary>
        /// Designer container; Dispose releases it only when it is non-null.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private DevExpress.XtraEditors.LabelControl lblOutputProcessing;
        private System.Windows.Forms.TableLayoutPanel tlpPage;
        private System.Windows.Forms.TableLayoutPanel tlpOutputProcessing;
        /// <summary>
        /// Embedded child control that holds the database settings; load, save and switch text for
        /// that part are delegated to it.
        /// </summary>
        private AxPackDatabaseProperties packDatabaseProperties;
        /// <summary>
        /// Each of the three row panels pairs one check box with its info tip, so CheckInterface
        /// can hide or show a whole row with a single Visible flag.
        /// </summary>
        private System.Windows.Forms.TableLayoutPanel tlpCreateCom;
        private axInfoTip axInfoTipCreateComFile;
        private DevExpress.XtraEditors.CheckEdit cbCreateComFile;
        private System.Windows.Forms.TableLayoutPanel tlpCreateManifest;
        private axInfoTip axInfoTipCreateManifestFile;
        private DevExpress.XtraEditors.CheckEdit cbCreateManifestFile;
        private System.Windows.Forms.TableLayoutPanel tlpCreateDat;
        private axInfoTip axInfoTipCreateDatFile;
        private DevExpress.XtraEditors.CheckEdit cbCreateDatFile;
        /// <summary>
        /// The designer starts this box checked; LoadOptions overwrites that with the stored value.
        /// </summary>
        private DevExpress.XtraEditors.CheckEdit chkRun;
        private axInfoTip axInfoTipRunNow;
        /// <summary>
        /// Also starts checked in the designer and is read only by the C# batch string.
        /// </summary>
        private DevExpress.XtraEditors.CheckEdit chkOpenInVS;
        private axInfoTip axInfoTipOpenInVS;

        #endregion

        #region constructors

        public OutputNet()
        {
            // Every field is created here, and the other methods use the fields without null
            // checks.
            InitializeComponent();
        }

        #endregion

        #region public methods

        /// <summary>
        /// Update interface based on selected action
        /// </summary>
        /// <param name="action">Selected action</param>
        public void CheckInterface(SynchronizationWizardOptions.OutputAction action)
        {
            // Only the executable and C# actions change the page. Any other action leaves
            // visibility, captions and tips as they were.
            if (action == SynchronizationWizardOptions.OutputAction.NetExecutable)
            {
                // The caption comes from the resource strings and replaces the one set in the
                // designer.
                chkRun.Text = ControlStrings.RunExeNow;
                // The command-line, script and manifest rows apply only to executable output, so
                // they are shown here and hidden for C#.
                tlpCreateCom.Visible = true;
                tlpCreateDat.Visible = true;
                tlpCreateManifest.Visible = true;

                chkRun.Visible = true;
                axInfoTipRunNow.Visible = true;

                // Hiding the box keeps its checked state, which SaveOptions still writes back.
                chkOpenInVS.Visible = false;
                axInfoTipOpenInVS.Visible = false;

                // Tips are created each time this action is selected rather than once at
                // construction.
                UpdateTooltipsNet();
            }
            else if(action == SynchronizationWizardOptions.OutputAction.CSharp)
            {
                // Only the caption of the Visual Studio box is refreshed; the run box keeps
                // whatever caption it last had.
                chkOpenInVS.Text = ControlStrings.OpenInVS;
                chkRun.Visible = false;
                axInfoTipRunNow.Visible = false;
                chkOpenInVS.Visible = true;
                axInfoTipOpenInVS.Visible = true;

                tlpCreateCom.Visible = false;
                tlpCreateDat.Visible = false;
                tlpCreateManifest.Visible = false;

                UpdateTooltipsCSharp();
            }
        }
        /// <summary>
        /// Sets the title and body of the four tips shown for executable output. The designer
        /// leaves every tip's TooltipTitle and TooltipText null, and the Visual Studio tip is not
        /// touched here.
        /// </summary>
        private void UpdateTooltipsNet()
        {
            axInfoTipRunNow.CreateSuperTip("Run executable now", "This option runs the package immediately upon generating");
            axInfoTipCreateComFile.CreateSuperTip("Create CLI executable file", "This option creates a CLI (Command Line Interface) executable which can be run using the command line for further automation");
            axInfoTipCreateDatFile.CreateSuperTip("Create script file", "This option creates a .dat file which containts SQL code for creating new or updating the existing database");
            axInfoTipCreateManifestFile.CreateSuperTip("Create manifest file", "This option creates a .manifest file that contains the information regarding OS compatibility versions that this application is designed to work with and sets the Windows User Account Control level to allow the application to run without any additional permissions");
        }
        /// <summary>
        /// Sets only the Visual Studio tip, which is the only tip left visible for C# output.
        /// </summary>
        private void UpdateTooltipsCSharp()
        {
            axInfoTipOpenInVS.CreateSuperTip("Open solution in Visual Studio", "This option opens generated C# solution in Visual Studio upon creating");
        }

        /// <summary>
        /// Load settings from Options object
        /// </summary>
        /// <param name="options">Options object</param>
        internal void LoadOptions(Engine.Options.Options options)
        {
            // Hidden checkboxes are loaded as well, so the choices for the other output type
            // survive a switch between actions.
            chkRun.Checked = options.Package.RunInstaller;
            chkOpenInVS.Checked = options.Package.OpenProjectInVs;
            cbCreateComFile.Checked = options.Package.CopyComFile;
            cbCreateManifestFile.Checked = options.Package.CopyManifestFile;
            cbCreateDatFile.Checked = options.Package.CopyDatFile;
            // The child control reads its own part from the same options object.
            packDatabaseProperties.LoadOptions(options);
        }


        /// <summary>
        /// Save settings to Options structure
        /// </summary>
        /// <param name="options">Options entity</param>
        internal void SaveOptions(Engine.Options.Options options)
        {
            // All five flags are saved whether or not their controls are visible for the current
            // action.
            options.Package.RunInstaller = chkRun.Checked;
            options.Package.OpenProjectInVs = chkOpenInVS.Checked;
            options.Package.CopyComFile = cbCreateComFile.Checked;
            options.Package.CopyManifestFile = cbCreateManifestFile.Checked;
            options.Package.CopyDatFile = cbCreateDatFile.Checked;
            // Saves the child control's part into the same options object, after the five flags.
            packDatabaseProperties.SaveOptions(options);
        }

        /// <summary>
        /// Builds the switch string for executable output. Every switch starts with a space, so the
        /// result can be appended straight after other text. Example: with outputLevel "2",
        /// fileName "Pkg" and only the run box checked, the result is "
        /// /output_type2:net_executable /run_exe_now", then the database and package switches, then
        /// " /output_name2:\"Pkg\"".
        /// </summary>
        internal string GetExeBatchContent(string outputLevel, string fileName)
        {
            var batchBuilder = new System.Text.StringBuilder();

            // The level is placed directly after the switch name. For example, an empty
            // outputLevel gives " /output_type:net_executable".
            batchBuilder.Append(string.Format(" /output_type{0}:net_executable", outputLevel));
            batchBuilder.Append(chkRun.Checked ? " /run_exe_now" : string.Empty);
            batchBuilder.Append(cbCreateComFile.Checked ? " /create_com" : string.Empty);
            batchBuilder.Append(cbCreateDatFile.Checked ? " /create_dat" : string.Empty);
            batchBuilder.Append(cbCreateManifestFile.Checked ? " /create_mfs" : string.Empty);
            // The child's switch text is appended as it is, with no separator added here.
            batchBuilder.Append(packDatabaseProperties.BatchContent);

            // This text comes from the shared translator instance, not from any control on this
            // page.
            batchBuilder.Append(PackageOptionsCliTranslator.Instance.BatchContent);
            // A null or empty name adds no /output_name switch.
            if (!string.IsNullOrEmpty(fileName))
            {
                // The name is wrapped in quotes so a path containing spaces stays one argument.
                batchBuilder.Append(string.Format(" /output_name{0}:\"{1}\"", outputLevel, fileName));
            }
            // Unchecked boxes add string.Empty. With every box clear and no file name, the result
            // is only the type switch followed by the two appended strings.
            return batchBuilder.ToString();
        }

        /// <summary>
        /// Builds the switch string for C# output. Only the Visual Studio flag is taken from this
        /// page; the run and file flags are not emitted.
        /// </summary>
        internal string GetCSharpBatchContent(string outputLevel, string fileName)
        {
            var batchBuilder = new System.Text.StringBuilder();

            batchBuilder.Append(string.Format(" /output_type{0}:csharp", outputLevel));
            // The run and file check boxes are ignored here, even if they are still checked from
            // an earlier executable selection.
            batchBuilder.Append(chkOpenInVS.Checked ? " /open_in_vs" : string.Empty);
            batchBuilder.Append(packDatabaseProperties.BatchContent);

            // Here the name switch comes before the package switches, the reverse of the order in
            // the executable string.
            if (!string.IsNullOrEmpty(fileName))
            {
                batchBuilder.Append(string.Format(" /output_name{0}:\"{1}\"", outputLevel, fileName));
            }
            // The package switches come last, after the optional name switch.
            batchBuilder.Append(PackageOptionsCliTranslator.Instance.BatchContent);
            return batchBuilder.ToString();
        }
        #endregion

        #region protected methods
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                // Disposes the designer container. Child controls in Controls are disposed by the
                // base call below.
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region private methods
        /// <summary>
        /// InitializeComponent 
        /// </summary>
        private void InitializeComponent()
        {
            this.tlpPage = new System.Windows.Forms.TableLayoutPanel();
            this.tlpCreateManifest = new System.Windows.Forms.TableLayoutPanel();
            this.axInfoTipCreateManifestFile = new axInfoTip();
            this.cbCreateManifestFile = new DevExpress.XtraEditors.CheckEdit();
            this.tlpOutputProcessing = new System.Windows.Forms.TableLayoutPanel();
            this.chkRun = new DevExpress.XtraEditors.CheckEdit();
            this.axInfoTipRunNow = new axInfoTip();
            this.chkOpenInVS = new DevExpress.XtraEditors.CheckEdit();
            this.axInfoTipOpenInVS = new axInfoTip();
            this.packDatabaseProperties = new AxPackDatabaseProperties();
            this.tlpCreateCom = new System.Windows.Forms.TableLayoutPanel();
            this.axInfoTipCreateComFile = new axInfoTip();
            this.cbCreateComFile = new DevExpress.XtraEditors.CheckEdit();
            this.tlpCreateDat = new System.Windows.Forms.TableLayoutPanel();
            this.axInfoTipCreateDatFile = new axInfoTip();
            this.cbCreateDatFile = new DevExpress.XtraEditors.CheckEdit();
            this.lblOutputProcessing = new DevExpress.XtraEditors.LabelControl();
            this.tlpPage.SuspendLayout();
            this.tlpCreateManifest.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cbCreateManifestFile.Properties)).BeginInit();
            this.tlpOutputProcessing.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkRun.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkOpenInVS.Properties)).BeginInit();
            this.tlpCreateCom.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cbCreateComFile.Properties)).BeginInit();
            this.tlpCreateDat.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cbCreateDatFile.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // tlpPage
            // 
            this.tlpPage.AutoSize = true;
            this.tlpPage.BackColor = System.Drawing.Color.Transparent;
            this.tlpPage.ColumnCount = 2;
            this.tlpPage.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tlpPage.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpPage.Controls.Add(this.tlpCreateManifest, 1, 3);
            this.tlpPage.Controls.Add(this.tlpOutputProcessing, 0, 0);
            this.tlpPage.Controls.Add(this.packDatabaseProperties, 1, 4);
            this.tlpPage.Controls.Add(this.tlpCreateCom, 1, 1);
            this.tlpPage.Controls.Add(this.tlpCreateDat, 1, 2);
            this.tlpPage.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlpPage.Location = new System.Drawing.Point(0, 0);
            this.tlpPage.Margin = new System.Windows.Forms.Padding(3, 0, 3, 3);
            this.tlpPage.Name = "tlpPage";
            this.tlpPage.RowCount = 5;
            this.tlpPage.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpPage.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpPage.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpPage.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpPage.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpPage.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tlpPage.Size = new System.Drawing.Size(572, 216);
            this.tlpPage.TabIndex = 2;
            // 
            // tlpCreateManifest
            // 
            this.tlpCreateManifest.ColumnCount = 2;
            this.tlpCreateManifest.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpCreateManifest.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpCreateManifest.Controls.Add(this.axInfoTipCreateManifestFile, 1, 0);
            this.tlpCreateManifest.Controls.Add(this.cbCreateManifestFile, 0, 0);
            this.tlpCreateManifest.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlpCreateManifest.Location = new System.Drawing.Point(20, 97);
            this.tlpCreateManifest.Margin = new System.Windows.Forms.Padding(0);
            this.tlpCreateManifest.Name = "tlpCreateManifest";
            this.tlpCreateManifest.RowCount = 1;
            this.tlpCreateManifest.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpCreateManifest.Size = new System.Drawing.Size(555, 24);
            this.tlpCreateManifest.TabIndex = 103;
            // 
            // axInfoTipCreateManifestFile
            // 
            this.axInfoTipCreateManifestFile.BackColor = System.Drawing.Color.Transparent;
            this.axInfoTipCreateManifestFile.Cursor = System.Windows.Forms.Cursors.Default;
            this.axInfoTipCreateManifestFile.Location = new System.Drawing.Point(127, 0);
            this.axInfoTipCreateManifestFile.Margin = new System.Windows.Forms.Padding(0);
            this.axInfoTipCreateManifestFile.MaximumSize = new System.Drawing.Size(24, 24);
            this.axInfoTipCreateManifestFile.MinimumSize = new System.Drawing.Size(24, 24);
            this.axInfoTipCreateManifestFile.Name = "axInfoTipCreateManifestFile";
            this.axInfoTipCreateManifestFile.Size = new System.Drawing.Size(24, 24);
            this.axInfoTipCreateManifestFile.TabIndex = 102;
            this.axInfoTipCreateManifestFile.TabStop = false;
            this.axInfoTipCreateManifestFile.TooltipText = null;
            this.axInfoTipCreateManifestFile.TooltipTitle = null;
            // 
            // cbCreateManifestFile
            // 
            this.cbCreateManifestFile.Dock = System.Windows.Forms.DockStyle.Left;
            this.cbCreateManifestFile.Location = new System.Drawing.Point(8, 0);
            this.cbCreateManifestFile.Margin = new System.Windows.Forms.Padding(8, 0, 3, 3);
            this.cbCreateManifestFile.Name = "cbCreateManifestFile";
            this.cbCreateManifestFile.Properties.AutoWidth = true;
            this.cbCreateManifestFile.Properties.Caption = "Create manifest file";
            this.cbCreateManifestFile.Size = new System.Drawing.Size(116, 21);
            this.cbCreateManifestFile.TabIndex = 102;
            // 
            // tlpOutputProcessing
            // 
            this.tlpOutputProcessing.AutoSize = true;
            this.tlpOutputProcessing.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tlpOutputProcessing.ColumnCount = 4;
            this.tlpPage.SetColumnSpan(this.tlpOutputProcessing, 2);
            this.tlpOutputProcessing.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tlpOutputProcessing.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpOutputProcessing.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpOutputProcessing.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 379F));
            this.tlpOutputProcessing.Controls.Add(this.chkRun, 1, 0);
            this.tlpOutputProcessing.Controls.Add(this.axInfoTipRunNow, 2, 0);
            this.tlpOutputProcessing.Controls.Add(this.chkOpenInVS, 1, 1);
            this.tlpOutputProcessing.Controls.Add(this.axInfoTipOpenInVS, 3, 1);
            this.tlpOutputProcessing.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlpOutputProcessing.Location = new System.Drawing.Point(0, 0);
            this.tlpOutputProcessing.Margin = new System.Windows.Forms.Padding(0, 0, 3, 0);
            this.tlpOutputProcessing.Name = "tlpOutputProcessing";
            this.tlpOutputProcessing.RowCount = 2;
            this.tlpOutputProcessing.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpOutputProcessing.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpOutputProcessing.Size = new System.Drawing.Size(572, 49);
            this.tlpOutputProcessing.TabIndex = 0;
            // 
            // chkRun
            // 
            this.chkRun.Dock = System.Windows.Forms.DockStyle.Left;
            this.chkRun.EditValue = true;
            this.chkRun.Location = new System.Drawing.Point(28, 3);
            this.chkRun.Margin = new System.Windows.Forms.Padding(8, 3, 3, 3);
            this.chkRun.Name = "chkRun";
            this.chkRun.Properties.AutoWidth = true;
            this.chkRun.Properties.Caption = "Run executable now";
            this.chkRun.Size = new System.Drawing.Size(120, 19);
            this.chkRun.TabIndex = 5;
            // 
            // axInfoTipRunNow
            // 
            this.axInfoTipRunNow.BackColor = System.Drawing.Color.Transparent;
            this.axInfoTipRunNow.Cursor = System.Windows.Forms.Cursors.Default;
            this.axInfoTipRunNow.Location = new System.Drawing.Point(151, 0);
            this.axInfoTipRunNow.Margin = new System.Windows.Forms.Padding(0);
            this.axInfoTipRunNow.MaximumSize = new System.Drawing.Size(24, 24);
            this.axInfoTipRunNow.MinimumSize = new System.Drawing.Size(24, 24);
            this.axInfoTipRunNow.Name = "axInfoTipRunNow";
            this.axInfoTipRunNow.Size = new System.Drawing.Size(24, 24);
            this.axInfoTipRunNow.TabIndex = 101;
            this.axInfoTipRunNow.TabStop = false;
            this.axInfoTipRunNow.TooltipText = null;
            this.axInfoTipRunNow.TooltipTitle = null;
            // 
            // chkOpenInVS
            // 
            this.tlpOutputProcessing.SetColumnSpan(this.chkOpenInVS, 2);
            this.chkOpenInVS.Dock = System.Windows.Forms.DockStyle.Left;
            this.chkOpenInVS.EditValue = true;
            this.chkOpenInVS.Location = new System.Drawing.Point(28, 27);
            this.chkOpenInVS.Margin = new System.Windows.Forms.Padding(8, 2, 3, 3);
            this.chkOpenInVS.Name = "chkOpenInVS";
            this.chkOpenInVS.Properties.AutoWidth = true;
            this.chkOpenInVS.Properties.Caption = "Open solution in Visual Studio";
            this.chkOpenInVS.Size = new System.Drawing.Size(162, 19);
            this.chkOpenInVS.TabIndex = 102;
            // 
            // axInfoTipOpenInVS
            // 
            this.axInfoTipOpenInVS.BackColor = System.Drawing.Color.Transparent;
            this.axInfoTipOpenInVS.Cursor = System.Windows.Forms.Cursors.Default;
            this.axInfoTipOpenInVS.Location = new System.Drawing.Point(193, 25);
            this.axInfoTipOpenInVS.Margin = new System.Windows.Forms.Padding(0);
            this.axInfoTipOpenInVS.MaximumSize = new System.Drawing.Size(24, 24);
            this.axInfoTipOpenInVS.MinimumSize = new System.Drawing.Size(24, 24);
            this.axInfoTipOpenInVS.Name = "axInfoTipOpenInVS";
            this.axInfoTipOpenInVS.Size = new System.Drawing.Size(24, 24);
            this.axInfoTipOpenInVS.TabIndex = 103;
            this.axInfoTipOpenInVS.TabStop = false;
            this.axInfoTipOpenInVS.TooltipText = null;
            this.axInfoTipOpenInVS.TooltipTitle = null;
            // 
            // packDatabaseProperties
            // 
            this.packDatabaseProperties.Dock = System.Windows.Forms.DockStyle.Fill;
            this.packDatabaseProperties.Location = new System.Drawing.Point(22, 121);
            this.packDatabaseProperties.Margin = new System.Windows.Forms.Padding(2, 0, 3, 3);
            this.packDatabaseProperties.Name = "packDatabaseProperties";
            this.packDatabaseProperties.Size = new System.Drawing.Size(550, 92);
            this.packDatabaseProperties.TabIndex = 1;
            // 
            // tlpCreateCom
            // 
            this.tlpCreateCom.ColumnCount = 2;
            this.tlpCreateCom.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpCreateCom.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpCreateCom.Controls.Add(this.axInfoTipCreateComFile, 1, 0);
            this.tlpCreateCom.Controls.Add(this.cbCreateComFile, 0, 0);
            this.tlpCreateCom.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlpCreateCom.Location = new System.Drawing.Point(20, 49);
            this.tlpCreateCom.Margin = new System.Windows.Forms.Padding(0);
            this.tlpCreateCom.Name = "tlpCreateCom";
            this.tlpCreateCom.RowCount = 1;
            this.tlpCreateCom.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpCreateCom.Size = new System.Drawing.Size(555, 24);
            this.tlpCreateCom.TabIndex = 2;
            // 
            // axInfoTipCreateComFile
            // 
            this.axInfoTipCreateComFile.BackColor = System.Drawing.Color.Transparent;
            this.axInfoTipCreateComFile.Cursor = System.Windows.Forms.Cursors.Default;
            this.axInfoTipCreateComFile.Location = new System.Drawing.Point(158, 0);
            this.axInfoTipCreateComFile.Margin = new System.Windows.Forms.Padding(0);
            this.axInfoTipCreateComFile.MaximumSize = new System.Drawing.Size(24, 24);
            this.axInfoTipCreateComFile.MinimumSize = new System.Drawing.Size(24, 24);
            this.axInfoTipCreateComFile.Name = "axInfoTipCreateComFile";
            this.axInfoTipCreateComFile.Size = new System.Drawing.Size(24, 24);
            this.axInfoTipCreateComFile.TabIndex = 102;
            this.axInfoTipCreateComFile.TabStop = false;
            this.axInfoTipCreateComFile.TooltipText = null;
            this.axInfoTipCreateComFile.TooltipTitle = null;
            // 
            // cbCreateComFile
            // 
            this.cbCreateComFile.Dock = System.Windows.Forms.DockStyle.Left;
            this.cbCreateComFile.Location = new System.Drawing.Point(8, 3);
            this.cbCreateComFile.Margin = new System.Windows.Forms.Padding(8, 3, 3, 3);
            this.cbCreateComFile.Name = "cbCreateComFile";
            this.cbCreateComFile.Properties.AutoWidth = true;
            this.cbCreateComFile.Properties.Caption = "Create CLI executable file";
            this.cbCreateComFile.Size = new System.Drawing.Size(147, 18);
            this.cbCreateComFile.TabIndex = 102;
            // 
            // tlpCreateDat
            // 
            this.tlpCreateDat.ColumnCount = 2;
            this.tlpCreateDat.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpCreateDat.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpCreateDat.Controls.Add(this.axInfoTipCreateDatFile, 0, 0);
            this.tlpCreateDat.Controls.Add(this.cbCreateDatFile, 0, 0);
            this.tlpCreateDat.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlpCreateDat.Location = new System.Drawing.Point(20, 73);
            this.tlpCreateDat.Margin = new System.Windows.Forms.Padding(0);
            this.tlpCreateDat.Name = "tlpCreateDat";
            this.tlpCreateDat.RowCount = 1;
            this.tlpCreateDat.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tlpCreateDat.Size = new System.Drawing.Size(555, 24);
            this.tlpCreateDat.TabIndex = 3;
            // 
            // axInfoTipCreateDatFile
            // 
            this.axInfoTipCreateDatFile.BackColor = System.Drawing.Color.Transparent;
            this.axInfoTipCreateDatFile.Cursor = System.Windows.Forms.Cursors.Default;
            this.axInfoTipCreateDatFile.Location = new System.Drawing.Point(112, 0);
            this.axInfoTipCreateDatFile.Margin = new System.Windows.Forms.Padding(0);
            this.axInfoTipCreateDatFile.MaximumSize = new System.Drawing.Size(24, 24);
            this.axInfoTipCreateDatFile.MinimumSize = new System.Drawing.Size(24, 24);
            this.axInfoTipCreateDatFile.Name = "axInfoTipCreateDatFile";
            this.axInfoTipCreateDatFile.Size = new System.Drawing.Size(24, 24);
            this.axInfoTipCreateDatFile.TabIndex = 104;
            this.axInfoTipCreateDatFile.TabStop = false;
            this.axInfoTipCreateDatFile.TooltipText = null;
            this.axInfoTipCreateDatFile.TooltipTitle = null;
            // 
            // cbCreateDatFile
            // 
            this.cbCreateDatFile.Location = new System.Drawing.Point(8, 1);
            this.cbCreateDatFile.Margin = new System.Windows.Forms.Padding(8, 1, 3, 3);
            this.cbCreateDatFile.Name = "cbCreateDatFile";
            this.cbCreateDatFile.Properties.AutoWidth = true;
            this.cbCreateDatFile.Properties.Caption = "Create script file";
            this.cbCreateDatFile.Size = new System.Drawing.Size(101, 19);
            this.cbCreateDatFile.TabIndex = 105;
            // 
            // lblOutputProcessing
            // 
            this.lblOutputProcessing.Appearance.Options.UseFont = true;
            this.lblOutputProcessing.Location = new System.Drawing.Point(1, 0);
            this.lblOutputProcessing.Margin = new System.Windows.Forms.Padding(1, 0, 3, 0);
            this.lblOutputProcessing.Name = "lblOutputProcessing";
            this.lblOutputProcessing.Padding = new System.Windows.Forms.Padding(0, 0, 0, 4);
            this.lblOutputProcessing.Size = new System.Drawing.Size(89, 17);
            this.lblOutputProcessing.TabIndex = 0;
            this.lblOutputProcessing.Text = "Processing options";
            this.lblOutputProcessing.Visible = false;
            // 
            // OutputNet
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.tlpPage);
            this.Name = "OutputNet";
            this.Size = new System.Drawing.Size(572, 216);
            this.tlpPage.ResumeLayout(false);
            this.tlpPage.PerformLayout();
            this.tlpCreateManifest.ResumeLayout(false);
            this.tlpCreateManifest.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cbCreateManifestFile.Properties)).EndInit();
            this.tlpOutputProcessing.ResumeLayout(false);
            this.tlpOutputProcessing.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkRun.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkOpenInVS.Properties)).EndInit();
            this.tlpCreateCom.ResumeLayout(false);
            this.tlpCreateCom.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cbCreateComFile.Properties)).EndInit();
            this.tlpCreateDat.ResumeLayout(false);
            this.tlpCreateDat.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cbCreateDatFile.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
