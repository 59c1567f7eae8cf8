namespace SelsaRen.Diff.Shared.UI.Controls.Batch
{
    partial class axBatchOutputType
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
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
            this.lcMain = new DevExpress.XtraLayout.LayoutControl();
            this.btnExeSettings = new MetroButton();
            this.btnExe = new MetroButton();
            this.btnXmlSettings = new MetroButton();
            this.btnXml = new MetroButton();
            this.btnExcelSettings = new MetroButton();
            this.btnExcel = new MetroButton();
            this.btnCsharpSettings = new MetroButton();
            this.btnCsharp = new MetroButton();
            this.btnHtmlDestinationSettings = new MetroButton();
            this.btnHtmlSimpleSettings = new MetroButton();
            this.btnHtmlSourceSettings = new MetroButton();
            this.btnHtmlDestination = new MetroButton();
            this.btnHtmlSimple = new MetroButton();
            this.btnSyncScript = new MetroButton();
            this.btnHtmlSettings = new MetroButton();
            this.btnHtmlSource = new MetroButton();
            this.btnSyncScriptSettings = new MetroButton();
            this.btnHtml = new MetroButton();
            this.layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
            this.lciSyncScriptSettings = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem3 = new DevExpress.XtraLayout.LayoutControlItem();
            this.lciHtmllSourceSettings = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem5 = new DevExpress.XtraLayout.LayoutControlItem();
            this.lciHtmlSettings = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem3 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.layoutControlItem7 = new DevExpress.XtraLayout.LayoutControlItem();
            this.lciHtmlDestinationSettings = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem9 = new DevExpress.XtraLayout.LayoutControlItem();
            this.lciHtmlSimpleSettings = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem5 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.layoutControlItem11 = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem7 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.layoutControlItem13 = new DevExpress.XtraLayout.LayoutControlItem();
            this.lciExcelSettings = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem1 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.lciCSharpSettings = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem2 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.emptySpaceItem4 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.emptySpaceItem6 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.layoutControlItem2 = new DevExpress.XtraLayout.LayoutControlItem();
            this.lciXmlSettings = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem6 = new DevExpress.XtraLayout.LayoutControlItem();
            this.lciExeInstallerSettings = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem8 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.emptySpaceItem9 = new DevExpress.XtraLayout.EmptySpaceItem();
            ((System.ComponentModel.ISupportInitialize)(this.lcMain)).BeginInit();
            this.lcMain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciSyncScriptSettings)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciHtmllSourceSettings)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciHtmlSettings)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem7)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciHtmlDestinationSettings)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem9)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciHtmlSimpleSettings)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem11)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem7)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem13)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciExcelSettings)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciCSharpSettings)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciXmlSettings)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciExeInstallerSettings)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem8)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem9)).BeginInit();
            this.SuspendLayout();
            // 
            // lcMain
            // 
            this.lcMain.AllowCustomization = false;
            this.lcMain.Controls.Add(this.btnExeSettings);
            this.lcMain.Controls.Add(this.btnExe);
            this.lcMain.Controls.Add(this.btnXmlSettings);
            this.lcMain.Controls.Add(this.btnXml);
            this.lcMain.Controls.Add(this.btnExcelSettings);
            this.lcMain.Controls.Add(this.btnExcel);
            this.lcMain.Controls.Add(this.btnCsharpSettings);
            this.lcMain.Controls.Add(this.btnCsharp);
            this.lcMain.Controls.Add(this.btnHtmlDestinationSettings);
            this.lcMain.Controls.Add(this.btnHtmlSimpleSettings);
            this.lcMain.Controls.Add(this.btnHtmlSourceSettings);
            this.lcMain.Controls.Add(this.btnHtmlDestination);
            this.lcMain.Controls.Add(this.btnHtmlSimple);
            this.lcMain.Controls.Add(this.btnSyncScript);
            this.lcMain.Controls.Add(this.btnHtmlSettings);
            this.lcMain.Controls.Add(this.btnHtmlSource);
            this.lcMain.Controls.Add(this.btnSyncScriptSettings);
            this.lcMain.Controls.Add(this.btnHtml);
            this.lcMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lcMain.Location = new System.Drawing.Point(0, 0);
            this.lcMain.Name = "lcMain";
            this.lcMain.OptionsView.UseParentAutoScaleFactor = true;
            this.lcMain.Root = this.layoutControlGroup1;
            this.lcMain.Size = new System.Drawing.Size(398, 197);
            this.lcMain.TabIndex = 1;
            this.lcMain.Text = "layoutControl1";
            // 
            // btnExeSettings
            // 
            this.btnExeSettings.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.btnExeSettings.Caption = "";
            this.btnExeSettings.Checked = false;
            this.btnExeSettings.Image = null;
            this.btnExeSettings.Location = new System.Drawing.Point(337, 118);
            this.btnExeSettings.Margin = new System.Windows.Forms.Padding(0);
            this.btnExeSettings.Name = "btnExeSettings";
            this.btnExeSettings.Size = new System.Drawing.Size(36, 34);
            this.btnExeSettings.TabIndex = 17;
            this.btnExeSettings.Tag = "Exe";
            this.btnExeSettings.Click += new System.EventHandler(this.btnSettingsClick);
            // 
            // btnExe
            // 
            this.btnExe.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.btnExe.Caption = "Executable installer";
            this.btnExe.Checked = false;
            this.btnExe.Image = null;
            this.btnExe.Location = new System.Drawing.Point(184, 118);
            this.btnExe.Margin = new System.Windows.Forms.Padding(4);
            this.btnExe.Name = "btnExe";
            this.btnExe.Size = new System.Drawing.Size(149, 34);
            this.btnExe.TabIndex = 16;
            this.btnExe.Tag = "Exe";
            // 
            // btnXmlSettings
            // 
            this.btnXmlSettings.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.btnXmlSettings.Caption = "";
            this.btnXmlSettings.Checked = false;
            this.btnXmlSettings.Image = null;
            this.btnXmlSettings.Location = new System.Drawing.Point(68, 118);
            this.btnXmlSettings.Margin = new System.Windows.Forms.Padding(0);
            this.btnXmlSettings.Name = "btnXmlSettings";
            this.btnXmlSettings.Size = new System.Drawing.Size(36, 34);
            this.btnXmlSettings.TabIndex = 15;
            this.btnXmlSettings.Tag = "XML";
            this.btnXmlSettings.Click += new System.EventHandler(this.btnSettingsClick);
            // 
            // btnXml
            // 
            this.btnXml.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.btnXml.Caption = "XML";
            this.btnXml.Checked = false;
            this.btnXml.Image = null;
            this.btnXml.Location = new System.Drawing.Point(2, 118);
            this.btnXml.Margin = new System.Windows.Forms.Padding(4);
            this.btnXml.Name = "btnXml";
            this.btnXml.Size = new System.Drawing.Size(62, 34);
            this.btnXml.TabIndex = 14;
            this.btnXml.Tag = "XML";
            // 
            // btnExcelSettings
            // 
            this.btnExcelSettings.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.btnExcelSettings.Appearance.Options.UseBackColor = true;
            this.btnExcelSettings.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.btnExcelSettings.Caption = "";
            this.btnExcelSettings.Checked = false;
            this.btnExcelSettings.Image = null;
            this.btnExcelSettings.Location = new System.Drawing.Point(77, 156);
            this.btnExcelSettings.Margin = new System.Windows.Forms.Padding(0);
            this.btnExcelSettings.Name = "btnExcelSettings";
            this.btnExcelSettings.Size = new System.Drawing.Size(36, 39);
            this.btnExcelSettings.TabIndex = 7;
            this.btnExcelSettings.Tag = "Excel";
            this.btnExcelSettings.Visible = false;
            this.btnExcelSettings.Click += new System.EventHandler(this.btnSettingsClick);
            // 
            // btnExcel
            // 
            this.btnExcel.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.btnExcel.Appearance.Options.UseBackColor = true;
            this.btnExcel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.btnExcel.Caption = "Excel";
            this.btnExcel.Checked = false;
            this.btnExcel.Image = null;
            this.btnExcel.Location = new System.Drawing.Point(2, 156);
            this.btnExcel.Margin = new System.Windows.Forms.Padding(12, 12, 8, 12);
            this.btnExcel.Name = "btnExcel";
            this.btnExcel.Size = new System.Drawing.Size(71, 39);
            this.btnExcel.TabIndex = 3;
            this.btnExcel.Tag = "Excel";
            this.btnExcel.Click += new System.EventHandler(this.btnOutputType_Click);
            // 
            // btnCsharpSettings
            // 
            this.btnCsharpSettings.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.btnCsharpSettings.Appearance.Options.UseBackColor = true;
            this.btnCsharpSettings.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.btnCsharpSettings.Caption = "";
            this.btnCsharpSettings.Checked = false;
            this.btnCsharpSettings.Image = null;
            this.btnCsharpSettings.Location = new System.Drawing.Point(290, 81);
            this.btnCsharpSettings.Margin = new System.Windows.Forms.Padding(0);
            this.btnCsharpSettings.Name = "btnCsharpSettings";
            this.btnCsharpSettings.Size = new System.Drawing.Size(37, 33);
            this.btnCsharpSettings.TabIndex = 13;
            this.btnCsharpSettings.Tag = "CSharp";
            this.btnCsharpSettings.Visible = false;
            this.btnCsharpSettings.Click += new System.EventHandler(this.btnSettingsClick);
            // 
            // btnCsharp
            // 
            this.btnCsharp.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.btnCsharp.Appearance.Options.UseBackColor = true;
            this.btnCsharp.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.btnCsharp.Caption = "C# solution";
            this.btnCsharp.Checked = false;
            this.btnCsharp.Image = null;
            this.btnCsharp.Location = new System.Drawing.Point(184, 81);
            this.btnCsharp.Margin = new System.Windows.Forms.Padding(12);
            this.btnCsharp.Name = "btnCsharp";
            this.btnCsharp.Size = new System.Drawing.Size(102, 33);
            this.btnCsharp.TabIndex = 10;
            this.btnCsharp.Tag = "CSharp";
            this.btnCsharp.Click += new System.EventHandler(this.btnOutputType_Click);
            // 
            // btnHtmlDestinationSettings
            // 
            this.btnHtmlDestinationSettings.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.btnHtmlDestinationSettings.Appearance.Options.UseBackColor = true;
            this.btnHtmlDestinationSettings.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.btnHtmlDestinationSettings.Caption = "";
            this.btnHtmlDestinationSettings.Checked = false;
            this.btnHtmlDestinationSettings.Image = null;
            this.btnHtmlDestinationSettings.Location = new System.Drawing.Point(323, 42);
            this.btnHtmlDestinationSettings.Margin = new System.Windows.Forms.Padding(0);
            this.btnHtmlDestinationSettings.Name = "btnHtmlDestinationSettings";
            this.btnHtmlDestinationSettings.Size = new System.Drawing.Size(35, 35);
            this.btnHtmlDestinationSettings.TabIndex = 12;
            this.btnHtmlDestinationSettings.Tag = "HtmlDestination";
            this.btnHtmlDestinationSettings.Visible = false;
            this.btnHtmlDestinationSettings.Click += new System.EventHandler(this.btnSettingsClick);
            // 
            // btnHtmlSimpleSettings
            // 
            this.btnHtmlSimpleSettings.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.btnHtmlSimpleSettings.Appearance.Options.UseBackColor = true;
            this.btnHtmlSimpleSettings.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.btnHtmlSimpleSettings.Caption = "";
            this.btnHtmlSimpleSettings.Checked = false;
            this.btnHtmlSimpleSettings.Image = null;
            this.btnHtmlSimpleSettings.Location = new System.Drawing.Point(117, 81);
            this.btnHtmlSimpleSettings.Margin = new System.Windows.Forms.Padding(0);
            this.btnHtmlSimpleSettings.Name = "btnHtmlSimpleSettings";
            this.btnHtmlSimpleSettings.Size = new System.Drawing.Size(35, 33);
            this.btnHtmlSimpleSettings.TabIndex = 6;
            this.btnHtmlSimpleSettings.Tag = "HTMLSimple";
            this.btnHtmlSimpleSettings.Visible = false;
            this.btnHtmlSimpleSettings.Click += new System.EventHandler(this.btnSettingsClick);
            // 
            // btnHtmlSourceSettings
            // 
            this.btnHtmlSourceSettings.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.btnHtmlSourceSettings.Appearance.Options.UseBackColor = true;
            this.btnHtmlSourceSettings.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.btnHtmlSourceSettings.Caption = "";
            this.btnHtmlSourceSettings.Checked = false;
            this.btnHtmlSourceSettings.Image = null;
            this.btnHtmlSourceSettings.Location = new System.Drawing.Point(296, 2);
            this.btnHtmlSourceSettings.Margin = new System.Windows.Forms.Padding(0);
            this.btnHtmlSourceSettings.Name = "btnHtmlSourceSettings";
            this.btnHtmlSourceSettings.Size = new System.Drawing.Size(37, 36);
            this.btnHtmlSourceSettings.TabIndex = 11;
            this.btnHtmlSourceSettings.Tag = "HtmlSource";
            this.btnHtmlSourceSettings.Visible = false;
            this.btnHtmlSourceSettings.Click += new System.EventHandler(this.btnSettingsClick);
            // 
            // btnHtmlDestination
            // 
            this.btnHtmlDestination.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.btnHtmlDestination.Appearance.Options.UseBackColor = true;
            this.btnHtmlDestination.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.btnHtmlDestination.Caption = "HTML destination";
            this.btnHtmlDestination.Checked = false;
            this.btnHtmlDestination.Image = null;
            this.btnHtmlDestination.Location = new System.Drawing.Point(184, 42);
            this.btnHtmlDestination.Margin = new System.Windows.Forms.Padding(12);
            this.btnHtmlDestination.Name = "btnHtmlDestination";
            this.btnHtmlDestination.Size = new System.Drawing.Size(135, 35);
            this.btnHtmlDestination.TabIndex = 9;
            this.btnHtmlDestination.Tag = "HtmlDestination";
            this.btnHtmlDestination.Click += new System.EventHandler(this.btnOutputType_Click);
            // 
            // btnHtmlSimple
            // 
            this.btnHtmlSimple.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.btnHtmlSimple.Appearance.Options.UseBackColor = true;
            this.btnHtmlSimple.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.btnHtmlSimple.Caption = "HTML simple";
            this.btnHtmlSimple.Checked = false;
            this.btnHtmlSimple.Image = null;
            this.btnHtmlSimple.Location = new System.Drawing.Point(2, 81);
            this.btnHtmlSimple.Margin = new System.Windows.Forms.Padding(12);
            this.btnHtmlSimple.Name = "btnHtmlSimple";
            this.btnHtmlSimple.Size = new System.Drawing.Size(111, 33);
            this.btnHtmlSimple.TabIndex = 2;
            this.btnHtmlSimple.Tag = "HTMLSimple";
            this.btnHtmlSimple.Click += new System.EventHandler(this.btnOutputType_Click);
            // 
            // btnSyncScript
            // 
            this.btnSyncScript.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.btnSyncScript.Caption = "Sync script";
            this.btnSyncScript.Checked = true;
            this.btnSyncScript.Image = null;
            this.btnSyncScript.Location = new System.Drawing.Point(2, 2);
            this.btnSyncScript.Margin = new System.Windows.Forms.Padding(12);
            this.btnSyncScript.Name = "btnSyncScript";
            this.btnSyncScript.Size = new System.Drawing.Size(102, 36);
            this.btnSyncScript.TabIndex = 0;
            this.btnSyncScript.Tag = "TSQL";
            this.btnSyncScript.Click += new System.EventHandler(this.btnOutputType_Click);
            // 
            // btnHtmlSettings
            // 
            this.btnHtmlSettings.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.btnHtmlSettings.Appearance.Options.UseBackColor = true;
            this.btnHtmlSettings.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.btnHtmlSettings.Caption = "";
            this.btnHtmlSettings.Checked = false;
            this.btnHtmlSettings.Image = null;
            this.btnHtmlSettings.Location = new System.Drawing.Point(77, 42);
            this.btnHtmlSettings.Margin = new System.Windows.Forms.Padding(0);
            this.btnHtmlSettings.Name = "btnHtmlSettings";
            this.btnHtmlSettings.Size = new System.Drawing.Size(36, 35);
            this.btnHtmlSettings.TabIndex = 5;
            this.btnHtmlSettings.Tag = "HTML";
            this.btnHtmlSettings.Visible = false;
            this.btnHtmlSettings.Click += new System.EventHandler(this.btnSettingsClick);
            // 
            // btnHtmlSource
            // 
            this.btnHtmlSource.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.btnHtmlSource.Appearance.Options.UseBackColor = true;
            this.btnHtmlSource.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.btnHtmlSource.Caption = "HTML source";
            this.btnHtmlSource.Checked = false;
            this.btnHtmlSource.Image = null;
            this.btnHtmlSource.Location = new System.Drawing.Point(184, 2);
            this.btnHtmlSource.Margin = new System.Windows.Forms.Padding(12);
            this.btnHtmlSource.Name = "btnHtmlSource";
            this.btnHtmlSource.Size = new System.Drawing.Size(108, 36);
            this.btnHtmlSource.TabIndex = 8;
            this.btnHtmlSource.Tag = "HtmlSource";
            this.btnHtmlSource.Click += new System.EventHandler(this.btnOutputType_Click);
            // 
            // btnSyncScriptSettings
            // 
            this.btnSyncScriptSettings.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.btnSyncScriptSettings.Appearance.Options.UseBackColor = true;
            this.btnSyncScriptSettings.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.btnSyncScriptSettings.Caption = "";
            this.btnSyncScriptSettings.Checked = false;
            this.btnSyncScriptSettings.Image = null;
            this.btnSyncScriptSettings.Location = new System.Drawing.Point(108, 2);
            this.btnSyncScriptSettings.Margin = new System.Windows.Forms.Padding(0);
            this.btnSyncScriptSettings.Name = "btnSyncScriptSettings";
            this.btnSyncScriptSettings.Size = new System.Drawing.Size(33, 36);
            this.btnSyncScriptSettings.TabIndex = 4;
            this.btnSyncScriptSettings.Tag = "TSQL";
            this.btnSyncScriptSettings.Visible = false;
            this.btnSyncScriptSettings.Click += new System.EventHandler(this.btnSettingsClick);
            // 
            // btnHtml
            // 
            this.btnHtml.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.btnHtml.Appearance.Options.UseBackColor = true;
            this.btnHtml.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.btnHtml.Caption = "HTML";
            this.btnHtml.Checked = false;
            this.btnHtml.Image = null;
            this.btnHtml.Location = new System.Drawing.Point(2, 42);
            this.btnHtml.Margin = new System.Windows.Forms.Padding(12);
            this.btnHtml.Name = "btnHtml";
            this.btnHtml.Size = new System.Drawing.Size(71, 35);
            this.btnHtml.TabIndex = 1;
            this.btnHtml.Tag = "HTML";
            this.btnHtml.Click += new System.EventHandler(this.btnOutputType_Click);
            // 
            // layoutControlGroup1
            // 
            this.layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.layoutControlGroup1.GroupBordersVisible = false;
            this.layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem1,
            this.lciSyncScriptSettings,
            this.layoutControlItem3,
            this.lciHtmllSourceSettings,
            this.layoutControlItem5,
            this.lciHtmlSettings,
            this.emptySpaceItem3,
            this.layoutControlItem7,
            this.lciHtmlDestinationSettings,
            this.layoutControlItem9,
            this.lciHtmlSimpleSettings,
            this.emptySpaceItem5,
            this.layoutControlItem11,
            this.emptySpaceItem7,
            this.layoutControlItem13,
            this.lciExcelSettings,
            this.emptySpaceItem1,
            this.lciCSharpSettings,
            this.emptySpaceItem2,
            this.emptySpaceItem4,
            this.emptySpaceItem6,
            this.layoutControlItem2,
            this.lciXmlSettings,
            this.layoutControlItem6,
            this.lciExeInstallerSettings,
            this.emptySpaceItem8,
            this.emptySpaceItem9});
            this.layoutControlGroup1.Name = "layoutControlGroup1";
            this.layoutControlGroup1.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.layoutControlGroup1.Size = new System.Drawing.Size(398, 197);
            this.layoutControlGroup1.TextVisible = false;
            // 
            // layoutControlItem1
            // 
            this.layoutControlItem1.Control = this.btnSyncScript;
            this.layoutControlItem1.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem1.MinSize = new System.Drawing.Size(50, 25);
            this.layoutControlItem1.Name = "layoutControlItem1";
            this.layoutControlItem1.Size = new System.Drawing.Size(106, 40);
            this.layoutControlItem1.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem1.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem1.TextVisible = false;
            // 
            // lciSyncScriptSettings
            // 
            this.lciSyncScriptSettings.Control = this.btnSyncScriptSettings;
            this.lciSyncScriptSettings.Location = new System.Drawing.Point(106, 0);
            this.lciSyncScriptSettings.MaxSize = new System.Drawing.Size(37, 40);
            this.lciSyncScriptSettings.MinSize = new System.Drawing.Size(37, 40);
            this.lciSyncScriptSettings.Name = "lciSyncScriptSettings";
            this.lciSyncScriptSettings.Size = new System.Drawing.Size(37, 40);
            this.lciSyncScriptSettings.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.lciSyncScriptSettings.TextSize = new System.Drawing.Size(0, 0);
            this.lciSyncScriptSettings.TextVisible = false;
            // 
            // layoutControlItem3
            // 
            this.layoutControlItem3.Control = this.btnHtmlSource;
            this.layoutControlItem3.Location = new System.Drawing.Point(182, 0);
            this.layoutControlItem3.MinSize = new System.Drawing.Size(5, 5);
            this.layoutControlItem3.Name = "layoutControlItem3";
            this.layoutControlItem3.Size = new System.Drawing.Size(112, 40);
            this.layoutControlItem3.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem3.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem3.TextVisible = false;
            // 
            // lciHtmllSourceSettings
            // 
            this.lciHtmllSourceSettings.Control = this.btnHtmlSourceSettings;
            this.lciHtmllSourceSettings.Location = new System.Drawing.Point(294, 0);
            this.lciHtmllSourceSettings.MinSize = new System.Drawing.Size(5, 5);
            this.lciHtmllSourceSettings.Name = "lciHtmllSourceSettings";
            this.lciHtmllSourceSettings.Size = new System.Drawing.Size(41, 40);
            this.lciHtmllSourceSettings.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.lciHtmllSourceSettings.TextSize = new System.Drawing.Size(0, 0);
            this.lciHtmllSourceSettings.TextVisible = false;
            // 
            // layoutControlItem5
            // 
            this.layoutControlItem5.Control = this.btnHtml;
            this.layoutControlItem5.Location = new System.Drawing.Point(0, 40);
            this.layoutControlItem5.MinSize = new System.Drawing.Size(5, 5);
            this.layoutControlItem5.Name = "layoutControlItem5";
            this.layoutControlItem5.Size = new System.Drawing.Size(75, 39);
            this.layoutControlItem5.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem5.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem5.TextVisible = false;
            // 
            // lciHtmlSettings
            // 
            this.lciHtmlSettings.Control = this.btnHtmlSettings;
            this.lciHtmlSettings.Location = new System.Drawing.Point(75, 40);
            this.lciHtmlSettings.MinSize = new System.Drawing.Size(5, 5);
            this.lciHtmlSettings.Name = "lciHtmlSettings";
            this.lciHtmlSettings.Size = new System.Drawing.Size(40, 39);
            this.lciHtmlSettings.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.lciHtmlSettings.TextSize = new System.Drawing.Size(0, 0);
            this.lciHtmlSettings.TextVisible = false;
            // 
            // emptySpaceItem3
            // 
            this.emptySpaceItem3.AllowHotTrack = false;
            this.emptySpaceItem3.Location = new System.Drawing.Point(115, 40);
            this.emptySpaceItem3.Name = "emptySpaceItem3";
            this.emptySpaceItem3.Size = new System.Drawing.Size(67, 39);
            this.emptySpaceItem3.TextSize = new System.Drawing.Size(0, 0);
            // 
            // layoutControlItem7
            // 
            this.layoutControlItem7.Control = this.btnHtmlDestination;
            this.layoutControlItem7.Location = new System.Drawing.Point(182, 40);
            this.layoutControlItem7.MinSize = new System.Drawing.Size(5, 5);
            this.layoutControlItem7.Name = "layoutControlItem7";
            this.layoutControlItem7.Size = new System.Drawing.Size(139, 39);
            this.layoutControlItem7.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem7.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem7.TextVisible = false;
            // 
            // lciHtmlDestinationSettings
            // 
            this.lciHtmlDestinationSettings.Control = this.btnHtmlDestinationSettings;
            this.lciHtmlDestinationSettings.Location = new System.Drawing.Point(321, 40);
            this.lciHtmlDestinationSettings.MinSize = new System.Drawing.Size(5, 5);
            this.lciHtmlDestinationSettings.Name = "lciHtmlDestinationSettings";
            this.lciHtmlDestinationSettings.Size = new System.Drawing.Size(39, 39);
            this.lciHtmlDestinationSettings.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.lciHtmlDestinationSettings.TextSize = new System.Drawing.Size(0, 0);
            this.lciHtmlDestinationSettings.TextVisible = false;
            // 
            // layoutControlItem9
            // 
            this.layoutControlItem9.Control = this.btnHtmlSimple;
            this.layoutControlItem9.Location = new System.Drawing.Point(0, 79);
            this.layoutControlItem9.MinSize = new System.Drawing.Size(5, 5);
            this.layoutControlItem9.Name = "layoutControlItem9";
            this.layoutControlItem9.Size = new System.Drawing.Size(115, 37);
            this.layoutControlItem9.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem9.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem9.TextVisible = false;
            // 
            // lciHtmlSimpleSettings
            // 
            this.lciHtmlSimpleSettings.Control = this.btnHtmlSimpleSettings;
            this.lciHtmlSimpleSettings.Location = new System.Drawing.Point(115, 79);
            this.lciHtmlSimpleSettings.MinSize = new System.Drawing.Size(5, 5);
            this.lciHtmlSimpleSettings.Name = "lciHtmlSimpleSettings";
            this.lciHtmlSimpleSettings.Size = new System.Drawing.Size(39, 37);
            this.lciHtmlSimpleSettings.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.lciHtmlSimpleSettings.TextSize = new System.Drawing.Size(0, 0);
            this.lciHtmlSimpleSettings.TextVisible = false;
            // 
            // emptySpaceItem5
            // 
            this.emptySpaceItem5.AllowHotTrack = false;
            this.emptySpaceItem5.Location = new System.Drawing.Point(154, 79);
            this.emptySpaceItem5.Name = "emptySpaceItem5";
            this.emptySpaceItem5.Size = new System.Drawing.Size(28, 37);
            this.emptySpaceItem5.TextSize = new System.Drawing.Size(0, 0);
            // 
            // layoutControlItem11
            // 
            this.layoutControlItem11.Control = this.btnCsharp;
            this.layoutControlItem11.Location = new System.Drawing.Point(182, 79);
            this.layoutControlItem11.MinSize = new System.Drawing.Size(5, 5);
            this.layoutControlItem11.Name = "layoutControlItem11";
            this.layoutControlItem11.Size = new System.Drawing.Size(106, 37);
            this.layoutControlItem11.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem11.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem11.TextVisible = false;
            this.layoutControlItem11.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
            // 
            // emptySpaceItem7
            // 
            this.emptySpaceItem7.AllowHotTrack = false;
            this.emptySpaceItem7.Location = new System.Drawing.Point(115, 154);
            this.emptySpaceItem7.MinSize = new System.Drawing.Size(104, 24);
            this.emptySpaceItem7.Name = "emptySpaceItem7";
            this.emptySpaceItem7.Size = new System.Drawing.Size(283, 43);
            this.emptySpaceItem7.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.emptySpaceItem7.TextSize = new System.Drawing.Size(0, 0);
            // 
            // layoutControlItem13
            // 
            this.layoutControlItem13.Control = this.btnExcel;
            this.layoutControlItem13.Location = new System.Drawing.Point(0, 154);
            this.layoutControlItem13.MinSize = new System.Drawing.Size(5, 5);
            this.layoutControlItem13.Name = "layoutControlItem13";
            this.layoutControlItem13.Size = new System.Drawing.Size(75, 43);
            this.layoutControlItem13.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem13.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem13.TextVisible = false;
            // 
            // lciExcelSettings
            // 
            this.lciExcelSettings.Control = this.btnExcelSettings;
            this.lciExcelSettings.Location = new System.Drawing.Point(75, 154);
            this.lciExcelSettings.MinSize = new System.Drawing.Size(5, 5);
            this.lciExcelSettings.Name = "lciExcelSettings";
            this.lciExcelSettings.Size = new System.Drawing.Size(40, 43);
            this.lciExcelSettings.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.lciExcelSettings.TextSize = new System.Drawing.Size(0, 0);
            this.lciExcelSettings.TextVisible = false;
            // 
            // emptySpaceItem1
            // 
            this.emptySpaceItem1.AllowHotTrack = false;
            this.emptySpaceItem1.Location = new System.Drawing.Point(143, 0);
            this.emptySpaceItem1.Name = "emptySpaceItem1";
            this.emptySpaceItem1.Size = new System.Drawing.Size(39, 40);
            this.emptySpaceItem1.TextSize = new System.Drawing.Size(0, 0);
            // 
            // lciCSharpSettings
            // 
            this.lciCSharpSettings.Control = this.btnCsharpSettings;
            this.lciCSharpSettings.Location = new System.Drawing.Point(288, 79);
            this.lciCSharpSettings.MinSize = new System.Drawing.Size(5, 5);
            this.lciCSharpSettings.Name = "lciCSharpSettings";
            this.lciCSharpSettings.Size = new System.Drawing.Size(41, 37);
            this.lciCSharpSettings.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.lciCSharpSettings.TextSize = new System.Drawing.Size(0, 0);
            this.lciCSharpSettings.TextVisible = false;
            this.lciCSharpSettings.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
            // 
            // emptySpaceItem2
            // 
            this.emptySpaceItem2.AllowHotTrack = false;
            this.emptySpaceItem2.Location = new System.Drawing.Point(335, 0);
            this.emptySpaceItem2.Name = "emptySpaceItem2";
            this.emptySpaceItem2.Size = new System.Drawing.Size(63, 40);
            this.emptySpaceItem2.TextSize = new System.Drawing.Size(0, 0);
            // 
            // emptySpaceItem4
            // 
            this.emptySpaceItem4.AllowHotTrack = false;
            this.emptySpaceItem4.Location = new System.Drawing.Point(360, 40);
            this.emptySpaceItem4.Name = "emptySpaceItem4";
            this.emptySpaceItem4.Size = new System.Drawing.Size(38, 39);
            this.emptySpaceItem4.TextSize = new System.Drawing.Size(0, 0);
            // 
            // emptySpaceItem6
            // 
            this.emptySpaceItem6.AllowHotTrack = false;
            this.emptySpaceItem6.Location = new System.Drawing.Point(329, 79);
            this.emptySpaceItem6.Name = "emptySpaceItem6";
            this.emptySpaceItem6.Size = new System.Drawing.Size(69, 37);
            this.emptySpaceItem6.TextSize = new System.Drawing.Size(0, 0);
            // 
            // layoutControlItem2
            // 
            this.layoutControlItem2.Control = this.btnXml;
            this.layoutControlItem2.Location = new System.Drawing.Point(0, 116);
            this.layoutControlItem2.Name = "layoutControlItem2";
            this.layoutControlItem2.Size = new System.Drawing.Size(66, 38);
            this.layoutControlItem2.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem2.TextVisible = false;
            // 
            // lciXmlSettings
            // 
            this.lciXmlSettings.Control = this.btnXmlSettings;
            this.lciXmlSettings.Location = new System.Drawing.Point(66, 116);
            this.lciXmlSettings.Name = "lciXmlSettings";
            this.lciXmlSettings.Size = new System.Drawing.Size(40, 38);
            this.lciXmlSettings.TextSize = new System.Drawing.Size(0, 0);
            this.lciXmlSettings.TextVisible = false;
            // 
            // layoutControlItem6
            // 
            this.layoutControlItem6.Control = this.btnExe;
            this.layoutControlItem6.Location = new System.Drawing.Point(182, 116);
            this.layoutControlItem6.Name = "layoutControlItem6";
            this.layoutControlItem6.Size = new System.Drawing.Size(153, 38);
            this.layoutControlItem6.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem6.TextVisible = false;
            this.layoutControlItem6.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
            // 
            // lciExeInstallerSettings
            // 
            this.lciExeInstallerSettings.Control = this.btnExeSettings;
            this.lciExeInstallerSettings.Location = new System.Drawing.Point(335, 116);
            this.lciExeInstallerSettings.Name = "lciExeInstallerSettings";
            this.lciExeInstallerSettings.Size = new System.Drawing.Size(40, 38);
            this.lciExeInstallerSettings.TextSize = new System.Drawing.Size(0, 0);
            this.lciExeInstallerSettings.TextVisible = false;
            this.lciExeInstallerSettings.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
            // 
            // emptySpaceItem8
            // 
            this.emptySpaceItem8.AllowHotTrack = false;
            this.emptySpaceItem8.Location = new System.Drawing.Point(106, 116);
            this.emptySpaceItem8.Name = "emptySpaceItem8";
            this.emptySpaceItem8.Size = new System.Drawing.Size(76, 38);
            this.emptySpaceItem8.TextSize = new System.Drawing.Size(0, 0);
            // 
            // emptySpaceItem9
            // 
            this.emptySpaceItem9.AllowHotTrack = false;
            this.emptySpaceItem9.Location = new System.Drawing.Point(375, 116);
            this.emptySpaceItem9.Name = "emptySpaceItem9";
            this.emptySpaceItem9.Size = new System.Drawing.Size(23, 38);
            this.emptySpaceItem9.TextSize = new System.Drawing.Size(0, 0);
            // 
            // axBatchOutputType
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.lcMain);
            this.Margin = new System.Windows.Forms.Padding(12);
            this.Name = "axBatchOutputType";
            this.Size = new System.Drawing.Size(398, 197);
            ((System.ComponentModel.ISupportInitialize)(this.lcMain)).EndInit();
            this.lcMain.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciSyncScriptSettings)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciHtmllSourceSettings)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciHtmlSettings)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem7)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciHtmlDestinationSettings)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem9)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciHtmlSimpleSettings)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem11)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem7)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem13)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciExcelSettings)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciCSharpSettings)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciXmlSettings)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciExeInstallerSettings)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem8)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem9)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private MetroButton btnHtmlDestination;
        private MetroButton btnHtmlDestinationSettings;
        private MetroButton btnHtml;
        private MetroButton btnHtmlSettings;
        private MetroButton btnHtmlSource;
        private MetroButton btnHtmlSourceSettings;
        private MetroButton btnCsharp;
        private MetroButton btnCsharpSettings;
        private MetroButton btnHtmlSimple;
        private MetroButton btnHtmlSimpleSettings;
        private MetroButton btnExcel;
        private MetroButton btnExcelSettings;
        private MetroButton btnSyncScriptSettings;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem3;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem5;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem7;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
        protected DevExpress.XtraLayout.LayoutControlItem layoutControlItem11;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem13;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem3;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem5;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem7;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem9;
        private DevExpress.XtraLayout.LayoutControlItem lciHtmlDestinationSettings;
        private DevExpress.XtraLayout.LayoutControlItem lciHtmlSettings;
        private DevExpress.XtraLayout.LayoutControlItem lciHtmllSourceSettings;
        private DevExpress.XtraLayout.LayoutControlItem lciHtmlSimpleSettings;
        private DevExpress.XtraLayout.LayoutControlItem lciExcelSettings;
        protected DevExpress.XtraLayout.LayoutControlItem lciCSharpSettings;
        private DevExpress.XtraLayout.LayoutControlItem lciSyncScriptSettings;
        private DevExpress.XtraLayout.LayoutControl lcMain;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem1;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem2;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem4;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem6;
        private MetroButton btnExeSettings;
        private MetroButton btnExe;
        private MetroButton btnXmlSettings;
        private MetroButton btnXml;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem2;
        private DevExpress.XtraLayout.LayoutControlItem lciXmlSettings;
        protected DevExpress.XtraLayout.LayoutControlItem layoutControlItem6;
        protected DevExpress.XtraLayout.LayoutControlItem lciExeInstallerSettings;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem8;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem9;
        private MetroButton btnSyncScript;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
    }
}
