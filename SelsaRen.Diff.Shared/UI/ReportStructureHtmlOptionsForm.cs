/*
 * Shows the export options dialog for HTML, Excel, XML and SSIS reports and picks where the report
 * file goes. The constructor copies the project's source and destination database and server names
 * into the shared TagsHelper instance. SetExtensionAndFilter then chooses a template, a suggested
 * file name and a save filter for the report type. OK runs that choice again, shows a save dialog,
 * stores the chosen folder and path in static fields, saves the options control's settings and
 * closes with OK. GetBatchContent later joins the stored folder and name and passes them to the
 * options control, so ReportType and HtmlStructureReportType should be set before OK is pressed.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using SelsaRen.Common.UI.Forms;
using SelsaRen.Diff.Shared.UI.Controls;
using SelsaRen.Diff.Shared.UI.Forms;
using SelsaRen.Diff.Shared.UI.Options;

namespace SelsaRen.Diff.Shared.UI
{
    /// <summary>
    /// Options dialog for HTML, Excel, XML and SSIS reports; OK asks for a save path, which is kept
    /// in static fields shared by all instances.
    /// </summary>
    internal class ReportStructureHtmlOptionsForm : XtraForm
    {
        /// <summary>
        /// Static, so the last chosen file name and folder survive between dialogs and are read
        /// through SelectedFolder and FullFileName.
        /// </summary>
        private static string s_extension;
        /// <summary>
        /// Static like s_extension; the value is display text, a pipe, then a pattern, which is the
        /// format SaveFileDialog.Filter expects.
        /// </summary>
        private static string s_filter;
        /// <summary>
        /// Holds a generated name without a folder until a save is confirmed, and the full chosen
        /// path after that; every instance sees the same value.
        /// </summary>
        private static string s_fileName;
        private StructureHTMLType m_htmlStructureType = StructureHTMLType.None;
        /// <summary>
        /// Matches the report type the designer gives the options control, so both agree until the
        /// constructor sets the real type.
        /// </summary>
        private OptionsType m_reportType = OptionsType.HTMLDetailed;

        private Button btnOK;
        private Button btnCancel;
        private AxStructReportOptions axStructReportOptions;
        private Container components;
        private TableLayoutPanel tableLayoutPanel1;
        private Panel usrBottomBar;


        /// <summary>
        /// Selects the source or destination structure template when the report type is
        /// HTMLStructure.
        /// </summary>
        public enum StructureHTMLType
        {
            None = 0,
            Source = 1,
            Destination = 2
        }
        
        /// <summary>
        /// Reads the source and destination databases of Commons.CurrentProject without null
        /// checks, so a project with both sides loaded must exist before the dialog is built.
        /// </summary>
        internal ReportStructureHtmlOptionsForm(OptionsType reportType)
        {
            // Must run before ReportType is assigned, because the setter writes to
            // axStructReportOptions, which is only created here.
            InitializeComponent();
            ReportType = reportType;

            // The source and destination names are set before SetExtensionAndFilter, because the
            // generated file name is built from these tags.
            TagsHelper.Instance.Database = Commons.CurrentProject.SourceDatabase.DatabaseInfo.DatabaseName;
            TagsHelper.Instance.Database2 = Commons.CurrentProject.DestinationDatabase.DatabaseInfo.DatabaseName;
            TagsHelper.Instance.Server = Commons.CurrentProject.SourceDatabase.DatabaseInfo.ServerName;
            TagsHelper.Instance.Server2 = Commons.CurrentProject.DestinationDatabase.DatabaseInfo.ServerName;
            SetExtensionAndFilter();
        }
        
        /// <summary>
        /// Also pushes the type to the options control. Setting it after construction does not
        /// update the suggested name; OK recomputes it.
        /// </summary>
        public OptionsType ReportType
        {
            get { return m_reportType; }
            set
            {
                m_reportType = value;
                axStructReportOptions.ReportType = value;
            }
        }
        
        /// <summary>
        /// Only used for HTMLStructure; with None no template or file name is chosen for that type.
        /// </summary>
        public StructureHTMLType HtmlStructureReportType
        {
            get { return m_htmlStructureType; }
            // Has no effect on its own; the new value is used when OK calls SetExtensionAndFilter
            // again.
            set { m_htmlStructureType = value; }
        }
        /// <summary>
        /// Initialized once per process from the default export path, then replaced by the folder
        /// of each confirmed save.
        /// </summary>
        private static string s_selectedFolder = GuiOptions.Instance.DefaultExportPath;
        internal static string SelectedFolder
        {
            get { return s_selectedFolder; }
        }

        /// <summary>
        /// An instance property that returns the static field, so it gives the last path saved from
        /// any instance, or the generated name if no save was confirmed.
        /// </summary>
        internal string FullFileName
        {
            get { return s_fileName; }
        }

        /// <summary>
        /// Called from OnLoad after the Load handlers run, so it replaces the designer's fixed
        /// title; the default branch covers Excel and any type not listed.
        /// </summary>
        private void ApplyUILanguage()
        {
            switch (ReportType)
            {
                case OptionsType.HTMLDetailed:
                    Text = Properties.GuiStrings.HtmlReportOptions;
                    break;
                case OptionsType.HTMLPlain:
                    Text = Properties.GuiStrings.HtmlPlainReportOptions;
                    break;
                case OptionsType.HTMLStructure:
                    Text = Properties.GuiStrings.SchemaStructureOptions;
                    break;
                case OptionsType.XML:
                    Text = Properties.GuiStrings.XmlOptions;
                    break;
                // SSIS reuses the HTML report title.
                case OptionsType.SSIS:
                    Text = Properties.GuiStrings.HtmlReportOptions;
                    break;
                default:
                    Text = Properties.GuiStrings.ExcelReportOptions;
                    break;
            }
            
            btnOK.Text = Properties.GuiStrings.Ok;
            btnCancel.Text = Properties.GuiStrings.Cancel;
        }

        private void frmReportOptions_Load(object sender, System.EventArgs e)
        {                     
            // Runs from base.OnLoad, so the control's saved settings are loaded before
            // ApplyUILanguage sets the captions.
            axStructReportOptions.LoadOptions();
        }

        private void btnOK_Click(object sender, System.EventArgs e)
        {
            using (SaveFileDialog fileDialog = new SaveFileDialog())
            {
                try
                {
                    // Ensures the initial folder exists; a failure only warns and the dialog still
                    // opens.
                    Directory.CreateDirectory(s_selectedFolder);
                }
                catch (Exception ex)
                {
                    MetroMessage.Warning(ex.Message + Environment.NewLine + s_selectedFolder, MessageBoxButtons.OK);
                }

                // Recomputed here because ReportType or HtmlStructureReportType may have changed
                // after construction.
                SetExtensionAndFilter();
                    
                fileDialog.Title = "Save as";
                fileDialog.InitialDirectory = s_selectedFolder;
                // For HTMLStructure with None, or a type that reaches the default branch,
                // SetExtensionAndFilter sets no new name, so this shows the path from the previous
                // save.
                fileDialog.FileName = s_fileName;
                fileDialog.Filter = s_filter;
                    
                // Resetting DialogResult keeps the form open, as the OK button would otherwise
                // close it with OK.
                if (fileDialog.ShowDialog() == DialogResult.Cancel)
                {
                    DialogResult = DialogResult.None;
                    return;  
                }
                // s_fileName now holds the full path picked, not the generated name.
                s_selectedFolder = Path.GetDirectoryName(fileDialog.FileName);
                s_fileName = fileDialog.FileName;
            }
            
            // Options are saved only after a path is confirmed; cancelling the save dialog leaves
            // them unsaved and the form stays open.
            axStructReportOptions.SaveOptions();
            DialogResult = DialogResult.OK;
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            // Adds nothing to the base behaviour; closing is never cancelled here.
            base.OnClosing(e);
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            ApplyUILanguage();
        }

        /// <summary>
        /// Before any save, s_fileName is a bare generated name, so Path.Combine puts it in the
        /// folder: C:\out with report.html gives C:\out\report.html.
        /// </summary>
        internal string GetBatchContent(string outLevel, bool isHtmlSchemaSource = false)
        {
            // Path.Combine returns the second argument when it is rooted, so after a save this
            // yields the chosen full path.
            return axStructReportOptions.GetStructBatchContent(System.IO.Path.Combine(s_selectedFolder, s_fileName), outLevel, ReportType, isHtmlSchemaSource);
        }

        private void SetExtensionAndFilter()
        {
            switch (m_reportType)
            {
                case OptionsType.HTMLPlain:
                    SetHtmlParameters();
                    // Looks the template up by a fixed key in ExportTemplateMapper; each case
                    // assigns Template before asking TagsHelper for a name.
                    TagsHelper.Instance.Template = GuiOptions.Instance.ExportTemplateMapper["HTML simple report"];
                    s_fileName = TagsHelper.Instance.GetHtmlName();
                    break;
                case OptionsType.HTMLDetailed:
                    SetHtmlParameters();
                    TagsHelper.Instance.Template = GuiOptions.Instance.ExportTemplateMapper[GuiOptions.HTML_REPORT];
                    s_fileName = TagsHelper.Instance.GetHtmlName();
                    break;                
                case OptionsType.HTMLStructure:
                    SetHtmlParameters();
                    // Only Source and Destination have branches here, so None keeps the extension
                    // and filter from SetHtmlParameters but leaves Template and s_fileName as they
                    // were.
                    switch (m_htmlStructureType)
                    {
                        case StructureHTMLType.Source:
                        TagsHelper.Instance.Template = GuiOptions.Instance.ExportTemplateMapper["HTML source structure report"];
                        s_fileName = TagsHelper.Instance.GetHtmlName();
						break;
						case StructureHTMLType.Destination:
                        TagsHelper.Instance.Template = GuiOptions.Instance.ExportTemplateMapper["HTML destination structure report"];
                        s_fileName = TagsHelper.Instance.GetHtmlName();
						break;
                    }
                    break;
                // Excel and XML set a template and XML extension; HTML cases get their extension
                // and filter from SetHtmlParameters.
                case OptionsType.Excel:
                    TagsHelper.Instance.Template = GuiOptions.Instance.ExportTemplateMapper[GuiOptions.EXCEL_REPORT];
                    s_fileName = TagsHelper.Instance.GetXmlName();
                    s_extension = ".xml";
                    s_filter = "XML for Excel (*.xml)| *.xml";
                    break;
                case OptionsType.XML:
                    TagsHelper.Instance.Template = GuiOptions.Instance.ExportTemplateMapper["XML export"];
                    s_fileName = TagsHelper.Instance.GetXmlName();
                    s_extension = ".xml";
                    s_filter = "XML file (*.xml)| *.xml";
                    break;
                case OptionsType.SSIS:
                    SetHtmlParameters();
                    // SSIS takes a fixed name with no template and the HTML filter.
                    s_fileName = "SSISDifferenceReport";                    
                    break;
                // Leaves the previous filter in place; only the extension is cleared.
                default:
                    s_extension = string.Empty;
                    break;
            }            
        }

        private void SetHtmlParameters()
        {
            // Shared by HTMLPlain, HTMLDetailed, HTMLStructure and SSIS, so all four offer the
            // same HTML filter in the save dialog.
            s_extension = ".html";
            s_filter = "HTML file (*.html)| *.html";
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout: the options control fills the form above a bottom bar, where OK and
        /// Cancel sit after a percent-width column that pushes them right. AcceptButton and
        /// CancelButton let Enter start btnOK_Click and Escape close with Cancel.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(ReportStructureHtmlOptionsForm));
            btnOK = new Button();
            btnCancel = new Button();
            tableLayoutPanel1 = new TableLayoutPanel();
            axStructReportOptions = new AxStructReportOptions();
            usrBottomBar = new Panel();
            usrBottomBar.SuspendLayout();
            tableLayoutPanel1.SuspendLayout();
            SuspendLayout();
            // 
            // usrBottomBar
            // 
            usrBottomBar.Controls.Add(tableLayoutPanel1);
            usrBottomBar.Dock = DockStyle.Bottom;
            usrBottomBar.Location = new Point(1, 316);
            usrBottomBar.Size = new Size(370, 41);
            // 
            // btnOK
            // 
            btnOK.BackColor = Color.White;
            btnOK.DialogResult = DialogResult.OK;
            btnOK.Dock = DockStyle.Fill;
            btnOK.FlatAppearance.BorderColor = Color.FromArgb(171, 171, 171);
            btnOK.FlatAppearance.MouseDownBackColor = Color.FromArgb(187, 187, 187);
            btnOK.FlatAppearance.MouseOverBackColor = Color.FromArgb(223, 223, 223);
            btnOK.FlatStyle = FlatStyle.Flat;
            btnOK.ForeColor = Color.FromArgb(38, 38, 38);
            btnOK.Location = new Point(191, 3);
            btnOK.Name = "btnOK";
            btnOK.Size = new Size(75, 25);
            btnOK.TabIndex = 2;
            btnOK.Text = "OK";
            btnOK.UseVisualStyleBackColor = false;
            btnOK.Click += new EventHandler(btnOK_Click);
            // 
            // btnCancel
            // 
            btnCancel.BackColor = Color.White;
            btnCancel.DialogResult = DialogResult.Cancel;
            btnCancel.Dock = DockStyle.Fill;
            btnCancel.FlatAppearance.BorderColor = Color.FromArgb(171, 171, 171);
            btnCancel.FlatAppearance.MouseDownBackColor = Color.FromArgb(187, 187, 187);
            btnCancel.FlatAppearance.MouseOverBackColor = Color.FromArgb(223, 223, 223);
            btnCancel.FlatStyle = FlatStyle.Flat;
            btnCancel.ForeColor = Color.FromArgb(38, 38, 38);
            btnCancel.Location = new Point(272, 3);
            btnCancel.Name = "btnCancel";
            btnCancel.Size = new Size(75, 25);
            btnCancel.TabIndex = 3;
            btnCancel.Text = "Cancel";
            btnCancel.UseVisualStyleBackColor = false;
            // 
            // tableLayoutPanel1
            // 
            tableLayoutPanel1.ColumnCount = 3;
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100f));
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle());
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle());
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 20f));
            tableLayoutPanel1.Controls.Add(btnOK, 1, 0);
            tableLayoutPanel1.Controls.Add(btnCancel, 2, 0);
            tableLayoutPanel1.Dock = DockStyle.Fill;
            tableLayoutPanel1.Location = new Point(10, 5);
            tableLayoutPanel1.Name = "tableLayoutPanel1";
            tableLayoutPanel1.RowCount = 1;
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 100f));
            tableLayoutPanel1.Size = new Size(350, 31);
            tableLayoutPanel1.TabIndex = 0;
            // 
            // axStructReportOptions
            // 
            axStructReportOptions.BackColor = Color.White;
            axStructReportOptions.Dock = DockStyle.Fill;
            axStructReportOptions.Location = new Point(1, 48);
            axStructReportOptions.Name = "axStructReportOptions";
            axStructReportOptions.ReportType = OptionsType.HTMLDetailed;
            axStructReportOptions.Size = new Size(370, 268);
            axStructReportOptions.TabIndex = 14;
            // 
            // ReportStructureHtmlOptionsForm
            // 
            AcceptButton = btnOK;
            AutoScaleMode = AutoScaleMode.None;
            BackColor = Color.White;
            CancelButton = btnCancel;
            ClientSize = new Size(372, 358);
            Controls.Add(axStructReportOptions);
            Controls.Add(usrBottomBar);
            HelpButton = true;
            Icon = (Icon)resources.GetObject("$this.Icon");
            KeyPreview = true;
            Name = "ReportStructureHtmlOptionsForm";
            StartPosition = FormStartPosition.CenterScreen;
            Text = "HTML report options";
            Load += new EventHandler(frmReportOptions_Load);
            Controls.SetChildIndex(usrBottomBar, 0);
            Controls.SetChildIndex(axStructReportOptions, 0);
            usrBottomBar.ResumeLayout(false);
            tableLayoutPanel1.ResumeLayout(false);
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
