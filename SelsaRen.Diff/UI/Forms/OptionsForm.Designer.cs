using DevExpress.Utils;

namespace SelsaRen.Diff.UI.Forms
{
    using SelsaRen.Common.UI.Controls;
    using SelsaRen.Common.UI.Forms;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.IO;
    using System.Linq;
    using System.Text;
    using System.Text.RegularExpressions;
    using System.Windows.Forms;

    internal class OptionsForm : DevExpress.XtraEditors.XtraForm
    {
        private const string ANSI = "Ansi";
        private const string DATABASE_VARIABLE = "_%database1%";//Database variable name
        private const string DATABASE_VARIABLE_2 = "_%database2%";//Database variable name
        private const string DATE_VARIABLE = "_%date%";//Date variable name
        private const string SERVER_VARIABLE = "_%server1%";//Server variable name
        private const string SERVER_VARIABLE_2 = "_%server2%";//Server variable name
        private const string TIME_VARIABLE = "_%time%";//Time variable name
        private const string UNICODE = "Unicode";
        private const string UTF7 = "UTF7";
        private const string UTF8 = "UTF8";
        private readonly SizeF r_defaultDimension = new SizeF(6f, 13f);
        private readonly List<string> r_encodings = new List<string>() { UNICODE, ANSI, UTF7, UTF8 };
        private string m_previousTheme;
        private GuiOptions m_optionsCopy = new GuiOptions();
        private Dictionary<string, string> m_tempMapper;

        internal OptionsForm()
        {
            InitializeComponent();

            if (this.DesignMode)
            {
                return;
            }

            GuiOptions.Instance.Copy(m_optionsCopy);
            ApplyUILanguage();
            SetDefaultTab();
            FillInComboForOutputTypes();
            cmbOutputType.EditValueChanging += cmbOutputType_EditValueChanging;
            UpdateTooltips();
            InitVariables();
            SetVariable();
            SetIcons();

            axEditors1.OnEditorRender += AxEditors1_OnEditorRender;

            Common.UI.Theming.EnableTextEditContextMenuTheme(this);
        }

        #region Properties

        private static Common.Db.IDatabaseInfo Session => Commons.CurrentProject.DestinationDatabase.DatabaseInfo;

        #endregion

        #region Methods

        public DialogResult ShowDialogInOutputStep(IWin32Window owner)
        {
            accordionControl1.SelectedElement = elOutput;
            return ShowDialog(owner);
        }

        protected void ApplyUILanguage()
        {
            btnOK.Text = SelsaRen.Diff.Properties.GuiStrings.Ok.Replace("&", string.Empty);
            btnCancel.Text = SelsaRen.Diff.Properties.GuiStrings.Cancel.Replace("&", string.Empty);
            btnDefaults.Text = "Defaults";

            axInfoTipExport.CreateSuperTip(SelsaRen.Diff.Properties.ControlStrings.ExportFolder, SelsaRen.Diff.Properties.ControlStrings.ExportFolderDesc);
            axInfoTipOutput.CreateSuperTip(SelsaRen.Diff.Properties.ControlStrings.OutputType, SelsaRen.Diff.Properties.ControlStrings.OutputTypeDesc);
            axInfoTipEncoding.CreateSuperTip(SelsaRen.Diff.Properties.ControlStrings.TipEncoding, SelsaRen.Diff.Properties.ControlStrings.TipEncodingDesc);
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            base.OnClosing(e);

            if (this.DesignMode || this.DialogResult != DialogResult.OK)
            {
                return;
            }

            if (!DoCheckAndSaveOptions())
            {
                e.Cancel = true;
            }
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (!this.DesignMode)
            {
                LoadOptions();
            }
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
        }

        private void accordionControl1_SelectedElementChanged(object sender, DevExpress.XtraBars.Navigation.SelectedElementChangedEventArgs e)
        {
            if (e.Element == elGeneral)
            {
                optionsFrame.SelectedPage = pageGeneral;
            }
            else if (e.Element == elDiffView)
            {
                optionsFrame.SelectedPage = pageDiffViewer;
            }
            else if (e.Element == elOutput)
            {
                optionsFrame.SelectedPage = pageOutput;
            }
        }

        private void AxEditors1_OnEditorRender(out Common.Db.IDatabaseInfo databaseInfo, out string path)
        {
            if (Commons.TemporaryProject == null)
            {
                databaseInfo = new Diff.Engine.Db.DiffSession();
            }
            else
            {
                databaseInfo = Commons.TemporaryProject.DestinationDatabase.DatabaseInfo;
            }
            path = Path.Combine(GuiOptions.Instance.DefaultSyncScriptPath, "output.sql");
        }

        private void btnBrowseExport_Click(object sender, EventArgs e)
        {
            DevExpress.XtraEditors.XtraFolderBrowserDialog folderBrowserDialog = new DevExpress.XtraEditors.XtraFolderBrowserDialog();
            folderBrowserDialog.SelectedPath = edtExportFolder.Text;

            if (folderBrowserDialog.ShowDialog(this) == DialogResult.OK)
            {
                edtExportFolder.Text = folderBrowserDialog.SelectedPath;
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            GuiOptions.Instance.Theme = m_previousTheme;
            CancelChanges();
            this.DialogResult = DialogResult.Cancel;
        }

        private void btnDefaults_Click(object sender, EventArgs e)
        {
            GuiOptions.Instance.SetDefaults();
            axDiffGeneralOptions1.SetDefaults();
            cmbOutputType.SelectedIndex = 0;
            m_tempMapper = new Dictionary<string, string>(GuiOptions.Instance.ExportTemplateMapper);
            SetVariable();
            LoadOptions();
            cmdEncoding.EditValue = UNICODE;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            if (!DoCheckAndSaveOptions())
            {
                return;
            }
            DialogResult = DialogResult.OK;
        }

        private void CancelChanges()
        {
            m_optionsCopy.Copy(GuiOptions.Instance);
            LoadOptions();
        }

        private void CheckDuplicateVariables()
        {
            var text = TIME_VARIABLE.Replace("_", "");

            if (Regex.Matches(axVariables1.Text, text).Count > 1)
            {
                axVariables1.Text = RemoveLastVariable(axVariables1.Text, TIME_VARIABLE);
            }

            text = DATE_VARIABLE.Replace("_", "");

            if (Regex.Matches(axVariables1.Text, text).Count > 1)
            {
                axVariables1.Text = RemoveLastVariable(axVariables1.Text, DATE_VARIABLE);
            }

            text = DATABASE_VARIABLE.Replace("_", "");

            if (Regex.Matches(axVariables1.Text, text).Count > 1)
            {
                axVariables1.Text = RemoveLastVariable(axVariables1.Text, DATABASE_VARIABLE);
            }

            text = DATABASE_VARIABLE_2.Replace("_", "");

            if (Regex.Matches(axVariables1.Text, text).Count > 1)
            {
                axVariables1.Text = RemoveLastVariable(axVariables1.Text, DATABASE_VARIABLE_2);
            }

            text = SERVER_VARIABLE.Replace("_", "");

            if (Regex.Matches(axVariables1.Text, text).Count > 1)
            {
                axVariables1.Text = RemoveLastVariable(axVariables1.Text, SERVER_VARIABLE);
            }

            text = SERVER_VARIABLE_2.Replace("_", "");

            if (Regex.Matches(axVariables1.Text, text).Count > 1)
            {
                axVariables1.Text = RemoveLastVariable(axVariables1.Text, SERVER_VARIABLE_2);
            }
        }

        private static string RemoveLastVariable(string text, string underscored)
        {
            int index = text.LastIndexOf(underscored, StringComparison.Ordinal);
            if (index >= 0)
                return text.Remove(index, underscored.Length);
            string bare = underscored.Substring(1);
            return text.Remove(text.LastIndexOf(bare, StringComparison.Ordinal), bare.Length);
        }

        private void cmbOutputType_EditValueChanging(object sender, DevExpress.XtraEditors.Controls.ChangingEventArgs e)
        {
            UpdateTempMapper();
        }

        private void cmbOutputType_SelectedIndexChanged(object sender, EventArgs e)
        {
            SetTempVariable();
        }

        private bool DoCheckAndSaveOptions()
        {
            return SaveOptions();
        }

        private void FillInComboForOutputTypes()
        {
            cmbOutputType.Properties.Items.Clear();

            foreach (var key in GuiOptions.Instance.ExportTemplateMapper.Keys)
            {
                cmbOutputType.Properties.Items.Add(key);
            }
            m_tempMapper = new Dictionary<string, string>(GuiOptions.Instance.ExportTemplateMapper);
            cmbOutputType.SelectedIndex = 0;
            cmbOutputType.Properties.DropDownRows = GuiOptions.Instance.ExportTemplateMapper.Count;
        }

        private Control GeControlByName(Control parent, string name)
        {
            var controlType = parent.GetType();
            var fields = controlType.GetFields(System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Static);
            foreach (var f in fields)
            {
                if (f.Name == name)
                {
                    return f.GetValue(parent) as Control;
                }
            }

            return null;
        }

        private void generalOptions_Load(object sender, EventArgs e)
        {
            m_previousTheme = GuiOptions.Instance.Theme;
        }

        private void InitVariables()
        {
            List<Variable> varList = new List<Variable>();
            varList.Add(new Variable("Time", "Time", TIME_VARIABLE, ImageHelper.Instance[ImageHelper.Png16.CLOCK]));
            varList.Add(new Variable("Date", "Date", DATE_VARIABLE, ImageHelper.Instance[ImageHelper.Png16.CALENDAR]));
            varList.Add(new Variable("Database 2", "Target database name", DATABASE_VARIABLE_2, ImageHelper.Instance[ImageHelper.Png16.DATABASE]));
            varList.Add(new Variable("Database 1", "Source database name", DATABASE_VARIABLE, ImageHelper.Instance[ImageHelper.Png16.DATABASE]));
            varList.Add(new Variable("Server 2", "SQL Server address of a target database", SERVER_VARIABLE_2, ImageHelper.Instance[ImageHelper.Png16.SERVER]));
            varList.Add(new Variable("Server 1", "SQL Server address of a source database", SERVER_VARIABLE, ImageHelper.Instance[ImageHelper.Png16.SERVER]));

            axVariables1.SetVariables(varList);
            axVariables1.OnRenderPreview += RenderPreview;
            cmdEncoding.Properties.DataSource = null;
            cmdEncoding.Properties.DataSource = r_encodings;
        }

        private void LoadOptions()
        {
            axDiffGeneralOptions1.LoadOptions();
            axDifferencesViewer1.LoadOptions();

            axEditors1.LoadOptions(GuiOptions.Instance, Session, "test.sql");

            edtExportFolder.Text = GuiOptions.Instance.DefaultExportPath;
            cmdEncoding.EditValue = GuiOptions.Instance.Encoding;

            if (cmdEncoding.EditValue == null)
            {
                cmdEncoding.Text = GuiOptions.Instance.Encoding;
            }

            if (cmdEncoding.Text == string.Empty)
            {
                cmdEncoding.SelectedText = GuiOptions.Instance.Encoding;
            }
        }

        private void OptionsForm_HelpButtonClicked(object sender, CancelEventArgs e)
        {
            Commons.GoToHelpPage();
        }

        private void OptionsForm_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F1)
            {
                Commons.GoToHelpPage();
            }
        }

        private string RenderPreview(string text)
        {
            CheckDuplicateVariables();

            if (Commons.TemporaryProject == null || string.IsNullOrEmpty(text))
            {
                return string.Empty;
            }
            var output = new StringBuilder();
            output.Append(text);

            // Get a database names
            var sourceDbName = Commons.TemporaryProject.SourceDatabase.DatabaseInfo.DatabaseName;
            var targetDbName = Commons.TemporaryProject.DestinationDatabase.DatabaseInfo.DatabaseName;
            if (string.IsNullOrEmpty(sourceDbName))
            {
                sourceDbName = "master";
            }

            if (string.IsNullOrEmpty(targetDbName))
            {
                targetDbName = "master";
            }

            TagsHelper.Instance.Database = sourceDbName;
            output.Replace(SERVER_VARIABLE, "_" + Commons.TemporaryProject.SourceDatabase.DatabaseInfo.ServerName);
            output.Replace(DATABASE_VARIABLE, "_" + sourceDbName);
            output.Replace(SERVER_VARIABLE_2, "_" + Commons.TemporaryProject.DestinationDatabase.DatabaseInfo.ServerName);
            output.Replace(DATABASE_VARIABLE_2, "_" + targetDbName);
            output.Replace(DATE_VARIABLE, DateTime.Now.ToString("_yyyyMMdd"));

            output.Replace(TIME_VARIABLE, DateTime.Now.ToString("_HH-mm-ss"));
            output.Replace(SERVER_VARIABLE.Substring(1), Commons.TemporaryProject.SourceDatabase.DatabaseInfo.ServerName);
            output.Replace(DATABASE_VARIABLE.Substring(1), sourceDbName);
            output.Replace(SERVER_VARIABLE_2.Substring(1), Commons.TemporaryProject.DestinationDatabase.DatabaseInfo.ServerName);
            output.Replace(DATABASE_VARIABLE_2.Substring(1), targetDbName);
            output.Replace(DATE_VARIABLE.Substring(1), DateTime.Now.ToString("yyyyMMdd"));
            output.Replace(TIME_VARIABLE.Substring(1), DateTime.Now.ToString("HH-mm-ss"));

            return Diff.Engine.Helper.FileHelper.EncodeFileName(output.ToString());
        }

        private bool SaveOptions()
        {
            Commons.SetTheme();
            axDiffGeneralOptions1.SaveOptions();
            axDifferencesViewer1.SaveOptions();

            axEditors1.SaveOptions(GuiOptions.Instance);

            GuiOptions.Instance.SaveGuiOptions();

            try
            {
                GuiOptions.Instance.Encoding = (cmdEncoding.EditValue).ToString();
                UpdateTempMapper();
                GuiOptions.Instance.ExportTemplateMapper = new Dictionary<string, string>(m_tempMapper);
            }
            catch (DirectoryNotFoundException ex)
            {
                optionsFrame.SelectedPage = pageOutput;

                MetroMessage.Warning(this, ex.Message, MessageBoxButtons.OK);
                return false;
            }
            catch (Exception ex)
            {
                optionsFrame.SelectedPage = pageOutput;
                MetroMessage.Warning(this, ex.Message, MessageBoxButtons.OK);
                return false;
            }

            var dir = edtExportFolder.Text.Trim();
            try
            {
                Directory.CreateDirectory(dir);
                GuiOptions.Instance.DefaultExportPath = dir;
            }
            catch (DirectoryNotFoundException ex)
            {
                optionsFrame.SelectedPage = pageOutput;
                MetroMessage.Warning(this, ex.Message, MessageBoxButtons.OK);
                edtExportFolder.Select();
                return false;
            }
            catch (Exception ex)
            {
                optionsFrame.SelectedPage = pageOutput;
                MetroMessage.Warning(this, ex.Message + Environment.NewLine + dir, MessageBoxButtons.OK);
                edtExportFolder.Select();
                return false;
            }

            return true;
        }

        private void SetDefaultTab()
        {
            accordionControl1.SelectedElement = elGeneral;
        }

        private void SetIcons()
        {
            edtExportFolder.Properties.Buttons[0].ImageOptions.Image = SelsaRen.Common.UI.Icons.Folder.Small();
        }

        private void SetTempVariable()
        {
            string value = string.Empty;
            if (m_tempMapper.TryGetValue(cmbOutputType.Text, out value))
            {
                if (!string.IsNullOrEmpty(value))
                {
                    axVariables1.Text = value;
                }
            }
        }

        private void SetVariable()
        {
            string value = string.Empty;
            if (GuiOptions.Instance.ExportTemplateMapper.TryGetValue(cmbOutputType.Text, out value))
            {
                if (!string.IsNullOrEmpty(value))
                {
                    axVariables1.Text = value;
                }
            }
        }

        private void UpdateTempMapper()
        {
            m_tempMapper[cmbOutputType.Text] = axVariables1.Text;
        }

        private void UpdateTooltips()
        {
            axInfoTipEncoding.CreateSuperTip(SelsaRen.Diff.Properties.ControlStrings.TipEncoding, SelsaRen.Diff.Properties.ControlStrings.TipEncodingDesc);
            axInfoTipExport.CreateSuperTip(SelsaRen.Diff.Properties.ControlStrings.ExportFolder, SelsaRen.Diff.Properties.ControlStrings.ExportFolderDesc);
            axInfoTipOutput.CreateSuperTip(SelsaRen.Diff.Properties.ControlStrings.OutputType, SelsaRen.Diff.Properties.ControlStrings.OutputTypeDesc);
        }

        #endregion

        #region IDispose Members

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OptionsForm));
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.pageHeader3 = new SelsaRen.Diff.UI.Controls.PageHeader();
            this.pageHeader2 = new SelsaRen.Diff.UI.Controls.PageHeader();
            this.pageHeader1 = new SelsaRen.Diff.UI.Controls.PageHeader();
            this.panel1 = new System.Windows.Forms.Panel();
            this.accordionControl1 = new DevExpress.XtraBars.Navigation.AccordionControl();
            this.accordionControlElement1 = new DevExpress.XtraBars.Navigation.AccordionControlElement();
            this.elGeneral = new DevExpress.XtraBars.Navigation.AccordionControlElement();
            this.elDiffView = new DevExpress.XtraBars.Navigation.AccordionControlElement();
            this.elOutput = new DevExpress.XtraBars.Navigation.AccordionControlElement();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.btnOK = new DevExpress.XtraEditors.SimpleButton();
            this.btnDefaults = new DevExpress.XtraEditors.SimpleButton();
            this.btnCancel = new DevExpress.XtraEditors.SimpleButton();
            this.optionsFrame = new DevExpress.XtraBars.Navigation.NavigationFrame();
            this.pageGeneral = new DevExpress.XtraBars.Navigation.NavigationPage();
            this.axDiffGeneralOptions1 = new SelsaRen.Diff.UI.Controls.axDiffGeneralOptions();
            this.pageDiffViewer = new DevExpress.XtraBars.Navigation.NavigationPage();
            this.lblExternal = new SelsaRen.Diff.UI.Controls.axLabelEx();
            this.axDifferencesViewer1 = new SelsaRen.Diff.UI.Controls.AxDifferencesViewer();
            this.pageOutput = new DevExpress.XtraBars.Navigation.NavigationPage();
            this.gbxPageOutput = new DevExpress.XtraEditors.GroupControl();
            this.tableLayoutPanel5 = new System.Windows.Forms.TableLayoutPanel();
            this.axLabelEx2 = new SelsaRen.Diff.UI.Controls.axLabelEx();
            this.axEditors1 = new SelsaRen.Common.UI.Controls.AxEditors();
            this.tableLayoutPanel4 = new System.Windows.Forms.TableLayoutPanel();
            this.axLabelEx1 = new SelsaRen.Diff.UI.Controls.axLabelEx();
            this.lblEncoding = new DevExpress.XtraEditors.LabelControl();
            this.cmdEncoding = new DevExpress.XtraEditors.LookUpEdit();
            this.axInfoTipEncoding = new SelsaRen.Diff.UI.Controls.axInfoTip();
            this.tableLayoutPanel3 = new System.Windows.Forms.TableLayoutPanel();
            this.edtExportFolder = new DevExpress.XtraEditors.ButtonEdit();
            this.lblFileLocations = new SelsaRen.Diff.UI.Controls.axLabelEx();
            this.lblExportFolder = new DevExpress.XtraEditors.LabelControl();
            this.lblOutput = new DevExpress.XtraEditors.LabelControl();
            this.lblFileName = new DevExpress.XtraEditors.LabelControl();
            this.cmbOutputType = new DevExpress.XtraEditors.ComboBoxEdit();
            this.axInfoTipExport = new SelsaRen.Diff.UI.Controls.axInfoTip();
            this.axInfoTipOutput = new SelsaRen.Diff.UI.Controls.axInfoTip();
            this.axVariables = new SelsaRen.Common.UI.Controls.AxVariables();
            this.axVariables1 = new SelsaRen.Common.UI.Controls.AxVariables();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.accordionControl1)).BeginInit();
            this.tableLayoutPanel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.optionsFrame)).BeginInit();
            this.optionsFrame.SuspendLayout();
            this.pageGeneral.SuspendLayout();
            this.pageDiffViewer.SuspendLayout();
            this.pageOutput.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gbxPageOutput)).BeginInit();
            this.gbxPageOutput.SuspendLayout();
            this.tableLayoutPanel5.SuspendLayout();
            this.tableLayoutPanel4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cmdEncoding.Properties)).BeginInit();
            this.tableLayoutPanel3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.edtExportFolder.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbOutputType.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 7;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(10, 5);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 1;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(850, 31);
            this.tableLayoutPanel1.TabIndex = 2;
            // 
            // pageHeader3
            // 
            this.pageHeader3.BackColor = System.Drawing.Color.Transparent;
            this.pageHeader3.Description = "Output";
            this.pageHeader3.Dock = System.Windows.Forms.DockStyle.Top;
            this.pageHeader3.Location = new System.Drawing.Point(8, 0);
            this.pageHeader3.Name = "pageHeader3";
            this.pageHeader3.Padding = new System.Windows.Forms.Padding(4);
            this.pageHeader3.Size = new System.Drawing.Size(604, 50);
            this.pageHeader3.TabIndex = 47;
            // 
            // pageHeader2
            // 
            this.pageHeader2.BackColor = System.Drawing.Color.Transparent;
            this.pageHeader2.Description = "Difference viewer";
            this.pageHeader2.Dock = System.Windows.Forms.DockStyle.Top;
            this.pageHeader2.Location = new System.Drawing.Point(8, 0);
            this.pageHeader2.Name = "pageHeader2";
            this.pageHeader2.Padding = new System.Windows.Forms.Padding(4);
            this.pageHeader2.Size = new System.Drawing.Size(604, 50);
            this.pageHeader2.TabIndex = 46;
            // 
            // pageHeader1
            // 
            this.pageHeader1.BackColor = System.Drawing.Color.Transparent;
            this.pageHeader1.Description = "General options";
            this.pageHeader1.Dock = System.Windows.Forms.DockStyle.Top;
            this.pageHeader1.Location = new System.Drawing.Point(8, 0);
            this.pageHeader1.Name = "pageHeader1";
            this.pageHeader1.Padding = new System.Windows.Forms.Padding(4);
            this.pageHeader1.Size = new System.Drawing.Size(604, 50);
            this.pageHeader1.TabIndex = 1;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.accordionControl1);
            this.panel1.Controls.Add(this.tableLayoutPanel2);
            this.panel1.Controls.Add(this.optionsFrame);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(795, 625);
            this.panel1.TabIndex = 12;
            // 
            // accordionControl1
            // 
            this.accordionControl1.AllowItemSelection = true;
            this.accordionControl1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left)));
            this.accordionControl1.AnimationType = DevExpress.XtraBars.Navigation.AnimationType.Simple;
            this.accordionControl1.Elements.AddRange(new DevExpress.XtraBars.Navigation.AccordionControlElement[] {
            this.accordionControlElement1});
            this.accordionControl1.Location = new System.Drawing.Point(10, 10);
            this.accordionControl1.Margin = new System.Windows.Forms.Padding(0, 0, 3, 3);
            this.accordionControl1.Name = "accordionControl1";
            this.accordionControl1.Padding = new System.Windows.Forms.Padding(10, 10, 0, 0);
            this.accordionControl1.ScrollBarMode = DevExpress.XtraBars.Navigation.ScrollBarMode.Touch;
            this.accordionControl1.ShowToolTips = false;
            this.accordionControl1.Size = new System.Drawing.Size(126, 575);
            this.accordionControl1.TabIndex = 6;
            this.accordionControl1.TabStop = false;
            this.accordionControl1.Text = "accordionControl1";
            this.accordionControl1.SelectedElementChanged += new DevExpress.XtraBars.Navigation.SelectedElementChangedEventHandler(this.accordionControl1_SelectedElementChanged);
            // 
            // accordionControlElement1
            // 
            this.accordionControlElement1.Elements.AddRange(new DevExpress.XtraBars.Navigation.AccordionControlElement[] {
            this.elGeneral,
            this.elDiffView,
            this.elOutput});
            this.accordionControlElement1.Expanded = true;
            this.accordionControlElement1.HeaderVisible = false;
            this.accordionControlElement1.Name = "accordionControlElement1";
            this.accordionControlElement1.Text = "Element1";
            // 
            // elGeneral
            // 
            this.elGeneral.Name = "elGeneral";
            this.elGeneral.Style = DevExpress.XtraBars.Navigation.ElementStyle.Item;
            this.elGeneral.Text = "General";
            // 
            // elDiffView
            // 
            this.elDiffView.Name = "elDiffView";
            this.elDiffView.Style = DevExpress.XtraBars.Navigation.ElementStyle.Item;
            this.elDiffView.Text = "Difference viewer";
            // 
            // elOutput
            // 
            this.elOutput.Name = "elOutput";
            this.elOutput.Style = DevExpress.XtraBars.Navigation.ElementStyle.Item;
            this.elOutput.Text = "Output";
            // 
            // tableLayoutPanel2
            // 
            this.tableLayoutPanel2.ColumnCount = 4;
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel2.Controls.Add(this.btnOK, 2, 1);
            this.tableLayoutPanel2.Controls.Add(this.btnDefaults, 0, 1);
            this.tableLayoutPanel2.Controls.Add(this.btnCancel, 3, 1);
            this.tableLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.tableLayoutPanel2.Location = new System.Drawing.Point(0, 585);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            this.tableLayoutPanel2.Padding = new System.Windows.Forms.Padding(5);
            this.tableLayoutPanel2.RowCount = 1;
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 0F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel2.Size = new System.Drawing.Size(795, 40);
            this.tableLayoutPanel2.TabIndex = 5;
            // 
            // btnOK
            // 
            this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOK.Location = new System.Drawing.Point(631, 8);
            this.btnOK.Name = "btnOK";
            this.btnOK.ShowFocusRectangle = DevExpress.Utils.DefaultBoolean.False;
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 6;
            this.btnOK.Text = "OK";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnDefaults
            // 
            this.btnDefaults.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnDefaults.Location = new System.Drawing.Point(8, 8);
            this.btnDefaults.Name = "btnDefaults";
            this.btnDefaults.ShowFocusRectangle = DevExpress.Utils.DefaultBoolean.False;
            this.btnDefaults.Size = new System.Drawing.Size(75, 23);
            this.btnDefaults.TabIndex = 5;
            this.btnDefaults.Text = "Defaults";
            this.btnDefaults.Click += new System.EventHandler(this.btnDefaults_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(712, 8);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.ShowFocusRectangle = DevExpress.Utils.DefaultBoolean.False;
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 7;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // optionsFrame
            // 
            this.optionsFrame.AllowTransitionAnimation = DevExpress.Utils.DefaultBoolean.False;
            this.optionsFrame.Controls.Add(this.pageGeneral);
            this.optionsFrame.Controls.Add(this.pageDiffViewer);
            this.optionsFrame.Controls.Add(this.pageOutput);
            this.optionsFrame.Location = new System.Drawing.Point(139, 0);
            this.optionsFrame.Margin = new System.Windows.Forms.Padding(0);
            this.optionsFrame.Name = "optionsFrame";
            this.optionsFrame.Pages.AddRange(new DevExpress.XtraBars.Navigation.NavigationPageBase[] {
            this.pageGeneral,
            this.pageDiffViewer,
            this.pageOutput});
            this.optionsFrame.SelectedPage = this.pageDiffViewer;
            this.optionsFrame.Size = new System.Drawing.Size(666, 613);
            this.optionsFrame.TabIndex = 3;
            this.optionsFrame.Text = "navigationFrame1";
            // 
            // pageGeneral
            // 
            this.pageGeneral.Caption = "pageGeneral";
            this.pageGeneral.Controls.Add(this.axDiffGeneralOptions1);
            this.pageGeneral.Name = "pageGeneral";
            this.pageGeneral.Padding = new System.Windows.Forms.Padding(9, 14, 0, 0);
            this.pageGeneral.Size = new System.Drawing.Size(666, 613);
            // 
            // axDiffGeneralOptions1
            // 
            this.axDiffGeneralOptions1.AutoSize = true;
            this.axDiffGeneralOptions1.Dock = System.Windows.Forms.DockStyle.Top;
            this.axDiffGeneralOptions1.Location = new System.Drawing.Point(9, 14);
            this.axDiffGeneralOptions1.MaximumSize = new System.Drawing.Size(0, 400);
            this.axDiffGeneralOptions1.MinimumSize = new System.Drawing.Size(0, 350);
            this.axDiffGeneralOptions1.Name = "axDiffGeneralOptions1";
            this.axDiffGeneralOptions1.Size = new System.Drawing.Size(657, 350);
            this.axDiffGeneralOptions1.TabIndex = 0;
            this.axDiffGeneralOptions1.Load += new System.EventHandler(this.generalOptions_Load);
            // 
            // pageDiffViewer
            // 
            this.pageDiffViewer.Controls.Add(this.lblExternal);
            this.pageDiffViewer.Controls.Add(this.axDifferencesViewer1);
            this.pageDiffViewer.Name = "pageDiffViewer";
            this.pageDiffViewer.Size = new System.Drawing.Size(666, 613);
            // 
            // lblExternal
            // 
            this.lblExternal.AutoSize = true;
            this.lblExternal.Header = "External differences viewer";
            this.lblExternal.InfoDescription = resources.GetString("lblExternal.InfoDescription");
            this.lblExternal.InfoText = "Startup action";
            this.lblExternal.Location = new System.Drawing.Point(11, 14);
            this.lblExternal.Margin = new System.Windows.Forms.Padding(11, 10, 0, 0);
            this.lblExternal.MinimumSize = new System.Drawing.Size(10, 10);
            this.lblExternal.Name = "lblExternal";
            this.lblExternal.ShowInfoTip = false;
            this.lblExternal.Size = new System.Drawing.Size(206, 18);
            this.lblExternal.TabIndex = 2;
            this.lblExternal.TabStop = false;
            // 
            // axDifferencesViewer1
            // 
            this.axDifferencesViewer1.Appearance.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.axDifferencesViewer1.Appearance.Options.UseFont = true;
            this.axDifferencesViewer1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.axDifferencesViewer1.Location = new System.Drawing.Point(31, 39);
            this.axDifferencesViewer1.Margin = new System.Windows.Forms.Padding(35, 9, 3, 3);
            this.axDifferencesViewer1.Name = "axDifferencesViewer1";
            this.axDifferencesViewer1.Size = new System.Drawing.Size(568, 175);
            this.axDifferencesViewer1.TabIndex = 1;
            // 
            // pageOutput
            // 
            this.pageOutput.Caption = "pageOutput";
            this.pageOutput.Controls.Add(this.gbxPageOutput);
            this.pageOutput.Margin = new System.Windows.Forms.Padding(0);
            this.pageOutput.Name = "pageOutput";
            this.pageOutput.Size = new System.Drawing.Size(666, 613);
            // 
            // gbxPageOutput
            // 
            this.gbxPageOutput.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.gbxPageOutput.Controls.Add(this.tableLayoutPanel5);
            this.gbxPageOutput.Controls.Add(this.tableLayoutPanel4);
            this.gbxPageOutput.Controls.Add(this.tableLayoutPanel3);
            this.gbxPageOutput.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbxPageOutput.Location = new System.Drawing.Point(0, 0);
            this.gbxPageOutput.Margin = new System.Windows.Forms.Padding(0);
            this.gbxPageOutput.Name = "gbxPageOutput";
            this.gbxPageOutput.ShowCaption = false;
            this.gbxPageOutput.Size = new System.Drawing.Size(666, 613);
            this.gbxPageOutput.TabIndex = 0;
            this.gbxPageOutput.Text = "groupControl1";
            // 
            // tableLayoutPanel5
            // 
            this.tableLayoutPanel5.ColumnCount = 4;
            this.tableLayoutPanel5.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel5.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel5.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel5.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel5.Controls.Add(this.axLabelEx2, 0, 0);
            this.tableLayoutPanel5.Controls.Add(this.axEditors1, 0, 1);
            this.tableLayoutPanel5.Dock = System.Windows.Forms.DockStyle.Top;
            this.tableLayoutPanel5.Location = new System.Drawing.Point(0, 227);
            this.tableLayoutPanel5.Name = "tableLayoutPanel5";
            this.tableLayoutPanel5.Padding = new System.Windows.Forms.Padding(10, 7, 0, 0);
            this.tableLayoutPanel5.RowCount = 4;
            this.tableLayoutPanel5.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel5.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel5.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel5.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel5.Size = new System.Drawing.Size(666, 326);
            this.tableLayoutPanel5.TabIndex = 106;
            // 
            // axLabelEx2
            // 
            this.axLabelEx2.AutoSize = true;
            this.axLabelEx2.Header = "Output format and editor";
            this.axLabelEx2.InfoDescription = resources.GetString("axLabelEx2.InfoDescription");
            this.axLabelEx2.InfoText = "Startup action";
            this.axLabelEx2.Location = new System.Drawing.Point(10, 7);
            this.axLabelEx2.Margin = new System.Windows.Forms.Padding(0);
            this.axLabelEx2.MinimumSize = new System.Drawing.Size(10, 10);
            this.axLabelEx2.Name = "axLabelEx2";
            this.axLabelEx2.ShowInfoTip = false;
            this.axLabelEx2.Size = new System.Drawing.Size(196, 18);
            this.axLabelEx2.TabIndex = 0;
            this.axLabelEx2.TabStop = false;
            // 
            // axEditors1
            // 
            this.axEditors1.BuiltInEditorName = "Integrated editor ";
            this.tableLayoutPanel5.SetColumnSpan(this.axEditors1, 4);
            this.axEditors1.Location = new System.Drawing.Point(10, 25);
            this.axEditors1.Margin = new System.Windows.Forms.Padding(0, 0, 7, 0);
            this.axEditors1.MvoCheck = true;
            this.axEditors1.Name = "axEditors1";
            this.tableLayoutPanel5.SetRowSpan(this.axEditors1, 3);
            this.axEditors1.Size = new System.Drawing.Size(650, 312);
            this.axEditors1.TabIndex = 4;
            // 
            // tableLayoutPanel4
            // 
            this.tableLayoutPanel4.ColumnCount = 4;
            this.tableLayoutPanel4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.tableLayoutPanel4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 63F));
            this.tableLayoutPanel4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 506F));
            this.tableLayoutPanel4.Controls.Add(this.axLabelEx1, 0, 0);
            this.tableLayoutPanel4.Controls.Add(this.lblEncoding, 1, 1);
            this.tableLayoutPanel4.Controls.Add(this.cmdEncoding, 2, 1);
            this.tableLayoutPanel4.Controls.Add(this.axInfoTipEncoding, 3, 1);
            this.tableLayoutPanel4.Dock = System.Windows.Forms.DockStyle.Top;
            this.tableLayoutPanel4.Location = new System.Drawing.Point(0, 175);
            this.tableLayoutPanel4.Name = "tableLayoutPanel4";
            this.tableLayoutPanel4.Padding = new System.Windows.Forms.Padding(10, 0, 0, 0);
            this.tableLayoutPanel4.RowCount = 2;
            this.tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel4.Size = new System.Drawing.Size(666, 52);
            this.tableLayoutPanel4.TabIndex = 105;
            // 
            // axLabelEx1
            // 
            this.axLabelEx1.AutoSize = true;
            this.tableLayoutPanel4.SetColumnSpan(this.axLabelEx1, 4);
            this.axLabelEx1.Header = "Output file options";
            this.axLabelEx1.InfoDescription = resources.GetString("axLabelEx1.InfoDescription");
            this.axLabelEx1.InfoText = "Startup action";
            this.axLabelEx1.Location = new System.Drawing.Point(10, 0);
            this.axLabelEx1.Margin = new System.Windows.Forms.Padding(0);
            this.axLabelEx1.MinimumSize = new System.Drawing.Size(10, 10);
            this.axLabelEx1.Name = "axLabelEx1";
            this.axLabelEx1.ShowInfoTip = false;
            this.axLabelEx1.Size = new System.Drawing.Size(150, 18);
            this.axLabelEx1.TabIndex = 8;
            this.axLabelEx1.TabStop = false;
            // 
            // lblEncoding
            // 
            this.lblEncoding.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblEncoding.Location = new System.Drawing.Point(30, 30);
            this.lblEncoding.Margin = new System.Windows.Forms.Padding(10, 4, 0, 4);
            this.lblEncoding.Name = "lblEncoding";
            this.lblEncoding.Size = new System.Drawing.Size(53, 18);
            this.lblEncoding.TabIndex = 0;
            this.lblEncoding.Text = "Encoding:";
            // 
            // cmdEncoding
            // 
            this.cmdEncoding.Location = new System.Drawing.Point(86, 30);
            this.cmdEncoding.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.cmdEncoding.MinimumSize = new System.Drawing.Size(144, 22);
            this.cmdEncoding.Name = "cmdEncoding";
            this.cmdEncoding.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cmdEncoding.Properties.DropDownRows = 4;
            this.cmdEncoding.Properties.NullText = "";
            this.cmdEncoding.Properties.PopupFormMinSize = new System.Drawing.Size(128, 0);
            this.cmdEncoding.Properties.PopupSizeable = false;
            this.cmdEncoding.Properties.ShowFooter = false;
            this.cmdEncoding.Size = new System.Drawing.Size(144, 20);
            this.cmdEncoding.TabIndex = 3;
            // 
            // axInfoTipEncoding
            // 
            this.axInfoTipEncoding.Location = new System.Drawing.Point(237, 34);
            this.axInfoTipEncoding.Margin = new System.Windows.Forms.Padding(4, 8, 3, 3);
            this.axInfoTipEncoding.Name = "axInfoTipEncoding";
            this.axInfoTipEncoding.Size = new System.Drawing.Size(14, 15);
            this.axInfoTipEncoding.TabIndex = 32;
            this.axInfoTipEncoding.TabStop = false;
            this.axInfoTipEncoding.TooltipText = null;
            this.axInfoTipEncoding.TooltipTitle = null;
            // 
            // tableLayoutPanel3
            // 
            this.tableLayoutPanel3.ColumnCount = 7;
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel3.Controls.Add(this.edtExportFolder, 2, 4);
            this.tableLayoutPanel3.Controls.Add(this.lblFileLocations, 0, 3);
            this.tableLayoutPanel3.Controls.Add(this.lblExportFolder, 1, 4);
            this.tableLayoutPanel3.Controls.Add(this.lblOutput, 1, 5);
            this.tableLayoutPanel3.Controls.Add(this.lblFileName, 1, 6);
            this.tableLayoutPanel3.Controls.Add(this.cmbOutputType, 2, 5);
            this.tableLayoutPanel3.Controls.Add(this.axInfoTipExport, 3, 4);
            this.tableLayoutPanel3.Controls.Add(this.axInfoTipOutput, 3, 5);
            this.tableLayoutPanel3.Controls.Add(this.axVariables, 3, 6);
            this.tableLayoutPanel3.Controls.Add(this.axVariables1, 2, 6);
            this.tableLayoutPanel3.Dock = System.Windows.Forms.DockStyle.Top;
            this.tableLayoutPanel3.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel3.Name = "tableLayoutPanel3";
            this.tableLayoutPanel3.Padding = new System.Windows.Forms.Padding(9, 14, 0, 0);
            this.tableLayoutPanel3.RowCount = 7;
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel3.Size = new System.Drawing.Size(666, 175);
            this.tableLayoutPanel3.TabIndex = 0;
            // 
            // edtExportFolder
            // 
            this.edtExportFolder.Location = new System.Drawing.Point(128, 41);
            this.edtExportFolder.Margin = new System.Windows.Forms.Padding(4, 9, 5, 3);
            this.edtExportFolder.MinimumSize = new System.Drawing.Size(0, 22);
            this.edtExportFolder.Name = "edtExportFolder";
            this.edtExportFolder.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Glyph)});
            this.edtExportFolder.Properties.ButtonsStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.edtExportFolder.Size = new System.Drawing.Size(440, 20);
            this.edtExportFolder.TabIndex = 0;
            this.edtExportFolder.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.btnBrowseExport_Click);
            // 
            // lblFileLocations
            // 
            this.lblFileLocations.AutoSize = true;
            this.tableLayoutPanel3.SetColumnSpan(this.lblFileLocations, 3);
            this.lblFileLocations.Header = "File locations and templates";
            this.lblFileLocations.InfoDescription = resources.GetString("lblFileLocations.InfoDescription");
            this.lblFileLocations.InfoText = "Startup action";
            this.lblFileLocations.Location = new System.Drawing.Point(9, 14);
            this.lblFileLocations.Margin = new System.Windows.Forms.Padding(0);
            this.lblFileLocations.MinimumSize = new System.Drawing.Size(10, 10);
            this.lblFileLocations.Name = "lblFileLocations";
            this.lblFileLocations.ShowInfoTip = false;
            this.lblFileLocations.Size = new System.Drawing.Size(210, 18);
            this.lblFileLocations.TabIndex = 7;
            this.lblFileLocations.TabStop = false;
            // 
            // lblExportFolder
            // 
            this.lblExportFolder.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblExportFolder.Location = new System.Drawing.Point(30, 37);
            this.lblExportFolder.Margin = new System.Windows.Forms.Padding(1, 5, 0, 0);
            this.lblExportFolder.Name = "lblExportFolder";
            this.lblExportFolder.Size = new System.Drawing.Size(94, 27);
            this.lblExportFolder.TabIndex = 0;
            this.lblExportFolder.Text = "Export folder:";
            // 
            // lblOutput
            // 
            this.lblOutput.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblOutput.Location = new System.Drawing.Point(30, 64);
            this.lblOutput.Margin = new System.Windows.Forms.Padding(1, 0, 0, 0);
            this.lblOutput.Name = "lblOutput";
            this.lblOutput.Size = new System.Drawing.Size(94, 28);
            this.lblOutput.TabIndex = 0;
            this.lblOutput.Text = "Output type:";
            // 
            // lblFileName
            // 
            this.lblFileName.Dock = System.Windows.Forms.DockStyle.Left;
            this.lblFileName.Location = new System.Drawing.Point(30, 99);
            this.lblFileName.Margin = new System.Windows.Forms.Padding(1, 7, 0, 0);
            this.lblFileName.Name = "lblFileName";
            this.lblFileName.Size = new System.Drawing.Size(94, 13);
            this.lblFileName.TabIndex = 0;
            this.lblFileName.Text = "File name template:";
            // 
            // cmbOutputType
            // 
            this.cmbOutputType.Location = new System.Drawing.Point(128, 67);
            this.cmbOutputType.Margin = new System.Windows.Forms.Padding(4, 3, 3, 3);
            this.cmbOutputType.MinimumSize = new System.Drawing.Size(440, 22);
            this.cmbOutputType.Name = "cmbOutputType";
            this.cmbOutputType.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cmbOutputType.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            this.cmbOutputType.Size = new System.Drawing.Size(440, 22);
            this.cmbOutputType.TabIndex = 1;
            this.cmbOutputType.SelectedIndexChanged += new System.EventHandler(this.cmbOutputType_SelectedIndexChanged);
            // 
            // axInfoTipExport
            // 
            this.axInfoTipExport.Location = new System.Drawing.Point(575, 44);
            this.axInfoTipExport.Margin = new System.Windows.Forms.Padding(2, 12, 3, 3);
            this.axInfoTipExport.Name = "axInfoTipExport";
            this.axInfoTipExport.Size = new System.Drawing.Size(14, 16);
            this.axInfoTipExport.TabIndex = 102;
            this.axInfoTipExport.TabStop = false;
            this.axInfoTipExport.TooltipText = null;
            this.axInfoTipExport.TooltipTitle = null;
            // 
            // axInfoTipOutput
            // 
            this.axInfoTipOutput.Location = new System.Drawing.Point(575, 70);
            this.axInfoTipOutput.Margin = new System.Windows.Forms.Padding(2, 6, 3, 3);
            this.axInfoTipOutput.Name = "axInfoTipOutput";
            this.axInfoTipOutput.Size = new System.Drawing.Size(14, 16);
            this.axInfoTipOutput.TabIndex = 103;
            this.axInfoTipOutput.TabStop = false;
            this.axInfoTipOutput.TooltipText = null;
            this.axInfoTipOutput.TooltipTitle = null;
            // 
            // axVariables
            // 
            this.axVariables.Appearance.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.axVariables.Appearance.Options.UseFont = true;
            this.axVariables.AutoSize = true;
            this.axVariables.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.axVariables.Location = new System.Drawing.Point(573, 92);
            this.axVariables.Margin = new System.Windows.Forms.Padding(0);
            this.axVariables.Name = "axVariables";
            this.axVariables.Size = new System.Drawing.Size(0, 0);
            this.axVariables.TabIndex = 98;
            this.axVariables.TabStop = false;
            // 
            // axVariables1
            // 
            this.axVariables1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.axVariables1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.axVariables1.Location = new System.Drawing.Point(126, 93);
            this.axVariables1.Margin = new System.Windows.Forms.Padding(2, 1, 1, 3);
            this.axVariables1.MinimumSize = new System.Drawing.Size(446, 74);
            this.axVariables1.Name = "axVariables1";
            this.axVariables1.Padding = new System.Windows.Forms.Padding(0, 0, 2, 0);
            this.axVariables1.Size = new System.Drawing.Size(446, 94);
            this.axVariables1.TabIndex = 2;
            // 
            // OptionsForm
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(795, 625);
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.HelpButton = true;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "OptionsForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Options";
            this.HelpButtonClicked += new System.ComponentModel.CancelEventHandler(this.OptionsForm_HelpButtonClicked);
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.OptionsForm_KeyUp);
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.accordionControl1)).EndInit();
            this.tableLayoutPanel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.optionsFrame)).EndInit();
            this.optionsFrame.ResumeLayout(false);
            this.pageGeneral.ResumeLayout(false);
            this.pageGeneral.PerformLayout();
            this.pageDiffViewer.ResumeLayout(false);
            this.pageDiffViewer.PerformLayout();
            this.pageOutput.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gbxPageOutput)).EndInit();
            this.gbxPageOutput.ResumeLayout(false);
            this.tableLayoutPanel5.ResumeLayout(false);
            this.tableLayoutPanel5.PerformLayout();
            this.tableLayoutPanel4.ResumeLayout(false);
            this.tableLayoutPanel4.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cmdEncoding.Properties)).EndInit();
            this.tableLayoutPanel3.ResumeLayout(false);
            this.tableLayoutPanel3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.edtExportFolder.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbOutputType.Properties)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private System.ComponentModel.IContainer components;
        private SelsaRen.Diff.UI.Controls.PageHeader pageHeader2;
        private SelsaRen.Diff.UI.Controls.PageHeader pageHeader3;
        private SelsaRen.Diff.UI.Controls.PageHeader pageHeader1;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Panel panel1;
        private DevExpress.XtraBars.Navigation.AccordionControl accordionControl1;
        private DevExpress.XtraBars.Navigation.AccordionControlElement accordionControlElement1;
        private DevExpress.XtraBars.Navigation.AccordionControlElement elGeneral;
        private DevExpress.XtraBars.Navigation.AccordionControlElement elDiffView;
        private DevExpress.XtraBars.Navigation.AccordionControlElement elOutput;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
        private DevExpress.XtraEditors.SimpleButton btnOK;
        private DevExpress.XtraEditors.SimpleButton btnDefaults;
        private DevExpress.XtraEditors.SimpleButton btnCancel;
        private DevExpress.XtraBars.Navigation.NavigationFrame optionsFrame;
        private DevExpress.XtraBars.Navigation.NavigationPage pageGeneral;
        private DevExpress.XtraBars.Navigation.NavigationPage pageDiffViewer;
        private SelsaRen.Diff.UI.Controls.AxDifferencesViewer axDifferencesViewer1;
        private DevExpress.XtraBars.Navigation.NavigationPage pageOutput;
        private DevExpress.XtraEditors.GroupControl gbxPageOutput;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel3;
        private SelsaRen.Diff.UI.Controls.axLabelEx lblFileLocations;
        private DevExpress.XtraEditors.LabelControl lblExportFolder;
        private DevExpress.XtraEditors.LabelControl lblOutput;
        private DevExpress.XtraEditors.ComboBoxEdit cmbOutputType;
        private SelsaRen.Diff.UI.Controls.axLabelEx lblExternal;
        private DevExpress.XtraEditors.ButtonEdit edtExportFolder;
        private SelsaRen.Diff.UI.Controls.axInfoTip axInfoTipExport;
        private SelsaRen.Diff.UI.Controls.axInfoTip axInfoTipOutput;
        private DevExpress.XtraEditors.LabelControl lblFileName;
        private SelsaRen.Common.UI.Controls.AxVariables axVariables;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel4;
        private SelsaRen.Diff.UI.Controls.axLabelEx axLabelEx1;
        private DevExpress.XtraEditors.LabelControl lblEncoding;
        private DevExpress.XtraEditors.LookUpEdit cmdEncoding;
        private SelsaRen.Diff.UI.Controls.axInfoTip axInfoTipEncoding;
        private SelsaRen.Diff.UI.Controls.axDiffGeneralOptions axDiffGeneralOptions1;
        private SelsaRen.Common.UI.Controls.AxVariables axVariables1;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel5;
        private SelsaRen.Diff.UI.Controls.axLabelEx axLabelEx2;
        private SelsaRen.Common.UI.Controls.AxEditors axEditors1;
    }
}
