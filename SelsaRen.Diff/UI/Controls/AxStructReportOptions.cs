/*
 * A WinForms control that lets the user choose which comparison results go into a structure report
 * and turns those choices into command-line switches. It holds two option panels, one for SSIS
 * reports and one shared by the HTML, XML and Excel types, and assigning ReportType shows the
 * matching panel. LoadOptions copies the stored values from Commons.RootDiffProject.ReportSettings
 * into the check boxes and SaveOptions writes them back, with the RO property choosing the
 * settings slot for non-SSIS types. GetStructBatchContent builds the switch text from the non-SSIS
 * check boxes as they are at call time.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using SelsaRen.Diff.Forms;
using SelsaRen.Diff.Common;
using SelsaRen.Diff.Properties;

namespace SelsaRen.Diff.UI.Controls
{
    /// <summary>
    /// Represents a structure report's exporting options
    /// </summary>
    internal class AxStructReportOptions : AxDiffUserControl
    {
        #region Fields

        /// <summary>
        /// Assigning this field directly does not rearrange the panels; only the ReportType setter
        /// calls CheckInterface.
        /// </summary>
        private OptionsType m_reportType = OptionsType.HTMLDetailed;

        private Panel pnlExportOptions;
        private axInfoTip axInfoTipIncludeScripts;
        private axInfoTip axInfoTipCheckedOnly;
        private axInfoTip axInfoTipDestination;
        private axInfoTip axInfoTipSourceOnly;
        private axInfoTip axInfoTipEqual;
        private axInfoTip axInfoTipDifferent;
        private CheckEdit chkCheckedOnly;
        private CheckEdit chkDestinationOnly;
        private CheckEdit chkSourceOnly;
        private CheckEdit chkEqual;
        private LabelControl lblDifferenceType;
        private CheckEdit chkDifferent;
        private LabelControl lblReport;
        private CheckEdit chkIncludeScripts;
        private LabelControl lblSelection;
        private Panel pnlExportOptionsSSIS;
        private axInfoTip axInfoTipIncludeProperties;
        private axInfoTip axInfoTipDestinationSSIS;
        private axInfoTip axInfoTipSourceOnlySSIS;
        private axInfoTip axInfoTipEqualSSIS;
        private axInfoTip axInfoTipDifferentSSIS;
        private CheckEdit chkDestinationOnlySSIS;
        private CheckEdit chkSourceOnlySSIS;
        private CheckEdit chkEqualSSIS;
        private LabelControl lblType2;
        private CheckEdit chkDifferentSSIS;
        private LabelControl lblDetails2;
        private CheckEdit chkIncludeProperties;

        #endregion

        #region Construction

        /// <summary>
        /// Creates a new instance of the <see cref="AxStructReportOptions"/> object
        /// </summary>
        public AxStructReportOptions()
        {
            InitializeComponent();
            // Must follow InitializeComponent, because the info tip controls are created there and
            // are null before it.
            UpdateTooltips();
        }

        /// <summary>
        /// Each info tip gets only body text from GuiStrings and a null title; the first six belong
        /// to the general panel and the last five to the SSIS panel.
        /// </summary>
        private void UpdateTooltips()
        {
            axInfoTipCheckedOnly.CreateSuperTip(null, GuiStrings.IncludeOnlyCheckedObjects);
            axInfoTipDestination.CreateSuperTip(null, GuiStrings.IncludeDestinationOnlyObjects);
            axInfoTipDifferent.CreateSuperTip(null, GuiStrings.IncludeDifferentObjects);
            axInfoTipEqual.CreateSuperTip(null, GuiStrings.IncludeEqualObjects);
            axInfoTipSourceOnly.CreateSuperTip(null, GuiStrings.IncludeSourceOnlyObjects);
            axInfoTipIncludeScripts.CreateSuperTip(null, GuiStrings.IncludeScripts);
            axInfoTipDifferentSSIS.CreateSuperTip(null, GuiStrings.IncludeDifferentObjectsSSIS);
            axInfoTipEqualSSIS.CreateSuperTip(null, GuiStrings.IncludeEqualObjectsSSIS);
            axInfoTipSourceOnlySSIS.CreateSuperTip(null, GuiStrings.IncludeSourceOnlyObjectsSSIS);
            axInfoTipDestinationSSIS.CreateSuperTip(null, GuiStrings.IncludeDestinationOnlyObjectsSSIS);
            axInfoTipIncludeProperties.CreateSuperTip(null, GuiStrings.IncludeSSISProperties);
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets a type of the report's options
        /// </summary>
        public OptionsType ReportType
        {
            set
            {
                m_reportType = value;
                // Only the visible panel changes here; call LoadOptions afterwards so the check
                // boxes show the stored values for the new type.
                CheckInterface();
            }
            get
            {
                return m_reportType;
            }
        }

        #region Helpers

        /// <summary>
        /// Maps ReportType to its slot in ReportSettings. Any type not listed, SSIS included, falls
        /// to the Excel slot, so SSIS must be handled before this property is used. SaveOptions
        /// reads this value, edits it and assigns it back, which keeps the change stored whether
        /// the getter returns a copy or the stored object.
        /// </summary>
        private StructureHtmlOptions RO
        {
            get
            {
                switch (ReportType)
                {
                    case OptionsType.HTMLDetailed:
                        return Commons.RootDiffProject.ReportSettings.StructureDetailedHtml;
                    case OptionsType.HTMLPlain:
                        return Commons.RootDiffProject.ReportSettings.StructurePlainHtml;
                    case OptionsType.HTMLStructure:
                        return Commons.RootDiffProject.ReportSettings.StructureHtml;
                    case OptionsType.XML:
                        return Commons.RootDiffProject.ReportSettings.Xml;
                    default:
                        return Commons.RootDiffProject.ReportSettings.Excel;
                }
            }
            set
            {
                switch (ReportType)
                {
                    case OptionsType.HTMLDetailed:
                        Commons.RootDiffProject.ReportSettings.StructureDetailedHtml = value;
                        break;
                    case OptionsType.HTMLPlain:
                        Commons.RootDiffProject.ReportSettings.StructurePlainHtml = value;
                        break;
                    case OptionsType.HTMLStructure:
                        Commons.RootDiffProject.ReportSettings.StructureHtml = value;
                        break;
                    case OptionsType.XML:
                        Commons.RootDiffProject.ReportSettings.Xml = value;
                        break;
                    default:
                        Commons.RootDiffProject.ReportSettings.Excel = value;
                        break;
                }
            }
        }

        #endregion

        #endregion

        #region Methods

        /// <summary>
        /// Fills export options
        /// </summary>
        public void LoadOptions()
        {
            // Skipped at design time so the designer does not read project settings.
            if (DesignMode) return;

            // SSIS has its own settings object and its own check boxes; every other type goes
            // through RO.
            if (m_reportType == OptionsType.SSIS)
            {
                SSISHtmlOptions ro = Commons.RootDiffProject.ReportSettings.SSIS;

                chkDifferentSSIS.Checked = ro.Different;
                chkEqualSSIS.Checked = ro.Equal;
                chkSourceOnlySSIS.Checked = ro.SourceOnly;
                chkDestinationOnlySSIS.Checked = ro.DestinationOnly;
                chkIncludeProperties.Checked = ro.IncludeProperties;
            }
            else
            {
                // Each RO access evaluates the ReportType switch again and reads the same slot.
                chkDifferent.Checked = RO.Different;
                chkEqual.Checked = RO.Equal; 
                chkSourceOnly.Checked = RO.SourceOnly; 
                chkDestinationOnly.Checked = RO.DestinationOnly;
                chkCheckedOnly.Checked = RO.CheckedOnly;
                chkIncludeScripts.Checked = RO.IncludeScripts;
            }
        }

        /// <summary>
        /// Saves export options
        /// </summary>
        public void SaveOptions()
        {
            // As in LoadOptions, design time is skipped and the branch follows the current report
            // type.
            if (DesignMode) return;

            if (m_reportType == OptionsType.SSIS)
            {
                SSISHtmlOptions ro = Commons.RootDiffProject.ReportSettings.SSIS;
                ro.Different = chkDifferentSSIS.Checked;
                ro.Equal = chkEqualSSIS.Checked;
                ro.SourceOnly = chkSourceOnlySSIS.Checked;
                ro.DestinationOnly = chkDestinationOnlySSIS.Checked;
                ro.IncludeProperties = chkIncludeProperties.Checked;
                
                // Written back for the same reason as RO = ro below.
                Commons.RootDiffProject.ReportSettings.SSIS = ro;
            }
            else
            {
                var ro = RO;
                ro.Different = chkDifferent.Checked;
                ro.Equal = chkEqual.Checked;
                ro.SourceOnly = chkSourceOnly.Checked;
                ro.DestinationOnly = chkDestinationOnly.Checked;
                ro.CheckedOnly = chkCheckedOnly.Checked;
                ro.IncludeScripts = chkIncludeScripts.Checked;
    
                RO = ro;
            }
        }

        /// <summary>
        /// Processes switch's values changing
        /// </summary>
        private void chk_CheckedChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Gets batch content based on options for the given report type
        /// </summary>
        /// <param name="fullFileName">Output file name</param>
        /// <returns>Batch string content</returns>
        internal string GetStructBatchContent(string fullFileName, string outLevel, OptionsType reportType, bool isSchemaSource)
        {
            // The reportType argument only picks the switch names; the flags always come from the
            // general panel's check boxes, whatever ReportType is set to. For example, HTMLPlain
            // with outLevel "2" starts the text with " /output_type2:html_simple
            // /html_report_options2:". SSIS and any other unlisted type return an empty string.
            switch (reportType)
            {
                case OptionsType.HTMLPlain:
                    return GetBatchContent(string.Format(" /output_type{0}:html_simple /html_report_options{0}:", outLevel), fullFileName, outLevel);
                    
                case OptionsType.HTMLDetailed:
                    return GetBatchContent(string.Format(" /output_type{0}:html /html_report_options{0}:", outLevel), fullFileName, outLevel);

                case OptionsType.XML:
                    return GetBatchContent(string.Format(" /output_type{0}:xml /xml_export_options{0}:", outLevel), fullFileName, outLevel);

                case OptionsType.HTMLStructure:
                    // The schema report has separate output types for the source and destination
                    // side, chosen by isSchemaSource.
                    if(isSchemaSource)
                        return GetBatchContent(string.Format(" /output_type{0}:html_schema_source /html_schema_report_options{0}:", outLevel), fullFileName, outLevel);
                    return GetBatchContent(string.Format(" /output_type{0}:html_schema_destination /html_schema_report_options{0}:", outLevel), fullFileName, outLevel);
                    
                case OptionsType.Excel:
                    return GetBatchContent(string.Format(" /output_type{0}:excel /excel_report_options{0}:", outLevel), fullFileName, outLevel);
                    
                default:
                    return string.Empty;
            }
        }

        #region Helpers

        /// <summary>
        /// Appends one short flag per checked box, each with a leading space, in the fixed order e,
        /// d, s, t, co, is, then the quoted output name when a path is given. The final Replace
        /// removes the space after the colon so the first flag sits against the switch. Example:
        /// switchName " /output_type:html /html_report_options:", Equal and Different checked, path
        /// r.htm, level empty gives " /output_type:html /html_report_options: e d
        /// /output_name:\"r.htm\"", which becomes " /output_type:html /html_report_options:e d
        /// /output_name:\"r.htm\"". With no box checked the options switch ends at its colon.
        /// </summary>
        private string GetBatchContent(string switchName, string path, string level)
        {
            System.Text.StringBuilder str = new System.Text.StringBuilder(switchName);
            if (chkEqual.Checked) str.Append(" e");
            if (chkDifferent.Checked) str.Append(" d");
            if (chkSourceOnly.Checked) str.Append(" s");
            if (chkDestinationOnly.Checked) str.Append(" t");
            if (chkCheckedOnly.Checked) str.Append(" co");
            if (chkIncludeScripts.Checked) str.Append(" is");
            if ((string.IsNullOrEmpty(path) == false))
            {
                str.Append(string.Format(" /output_name{0}:\"{1}\"", level, path));
            }

            str.Replace(": ", ":");
            return str.ToString();
        }

        /// <summary>
        /// Shows one panel and docks it to fill the control, while the other is hidden and
        /// undocked, so the visible panel takes the whole area rather than its designer position.
        /// </summary>
        private void CheckInterface()
        {
            if (m_reportType == OptionsType.SSIS)
            {
                pnlExportOptions.Visible = false;
                pnlExportOptions.Dock = DockStyle.None;
                pnlExportOptionsSSIS.Visible = true;
                pnlExportOptionsSSIS.Dock = DockStyle.Fill;
            }
            else
            {
                pnlExportOptions.Visible = true;
                pnlExportOptionsSSIS.Dock = DockStyle.None;
                pnlExportOptions.Dock = DockStyle.Fill;
                pnlExportOptionsSSIS.Visible = false;
            }
        }
        #endregion

        #endregion

        #region Component Designer generated code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Disposes the designer components container, when present, before the base control
            // cleans up.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: both panels are added side by side until CheckInterface docks one of
        /// them. All check boxes start checked except Checked only. Only the general panel's boxes
        /// are wired to chk_CheckedChanged; the SSIS boxes have no handler.
        /// </summary>
        private void InitializeComponent()
        {
            this.pnlExportOptions = new System.Windows.Forms.Panel();
            this.axInfoTipIncludeScripts = new axInfoTip();
            this.axInfoTipCheckedOnly = new axInfoTip();
            this.axInfoTipDestination = new axInfoTip();
            this.axInfoTipSourceOnly = new axInfoTip();
            this.axInfoTipEqual = new axInfoTip();
            this.axInfoTipDifferent = new axInfoTip();
            this.chkCheckedOnly = new DevExpress.XtraEditors.CheckEdit();
            this.chkDestinationOnly = new DevExpress.XtraEditors.CheckEdit();
            this.chkSourceOnly = new DevExpress.XtraEditors.CheckEdit();
            this.chkEqual = new DevExpress.XtraEditors.CheckEdit();
            this.lblDifferenceType = new DevExpress.XtraEditors.LabelControl();
            this.chkDifferent = new DevExpress.XtraEditors.CheckEdit();
            this.lblReport = new DevExpress.XtraEditors.LabelControl();
            this.chkIncludeScripts = new DevExpress.XtraEditors.CheckEdit();
            this.lblSelection = new DevExpress.XtraEditors.LabelControl();
            this.pnlExportOptionsSSIS = new System.Windows.Forms.Panel();
            this.axInfoTipIncludeProperties = new axInfoTip();
            this.axInfoTipDestinationSSIS = new axInfoTip();
            this.axInfoTipSourceOnlySSIS = new axInfoTip();
            this.axInfoTipEqualSSIS = new axInfoTip();
            this.axInfoTipDifferentSSIS = new axInfoTip();
            this.chkDestinationOnlySSIS = new DevExpress.XtraEditors.CheckEdit();
            this.chkSourceOnlySSIS = new DevExpress.XtraEditors.CheckEdit();
            this.chkEqualSSIS = new DevExpress.XtraEditors.CheckEdit();
            this.lblType2 = new DevExpress.XtraEditors.LabelControl();
            this.chkDifferentSSIS = new DevExpress.XtraEditors.CheckEdit();
            this.lblDetails2 = new DevExpress.XtraEditors.LabelControl();
            this.chkIncludeProperties = new DevExpress.XtraEditors.CheckEdit();
            this.pnlExportOptions.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkCheckedOnly.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkDestinationOnly.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkSourceOnly.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkEqual.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkDifferent.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkIncludeScripts.Properties)).BeginInit();
            this.pnlExportOptionsSSIS.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkDestinationOnlySSIS.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkSourceOnlySSIS.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkEqualSSIS.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkDifferentSSIS.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkIncludeProperties.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // pnlExportOptions
            // 
            this.pnlExportOptions.Controls.Add(this.axInfoTipIncludeScripts);
            this.pnlExportOptions.Controls.Add(this.axInfoTipCheckedOnly);
            this.pnlExportOptions.Controls.Add(this.axInfoTipDestination);
            this.pnlExportOptions.Controls.Add(this.axInfoTipSourceOnly);
            this.pnlExportOptions.Controls.Add(this.axInfoTipEqual);
            this.pnlExportOptions.Controls.Add(this.axInfoTipDifferent);
            this.pnlExportOptions.Controls.Add(this.chkCheckedOnly);
            this.pnlExportOptions.Controls.Add(this.chkDestinationOnly);
            this.pnlExportOptions.Controls.Add(this.chkSourceOnly);
            this.pnlExportOptions.Controls.Add(this.chkEqual);
            this.pnlExportOptions.Controls.Add(this.lblDifferenceType);
            this.pnlExportOptions.Controls.Add(this.chkDifferent);
            this.pnlExportOptions.Controls.Add(this.lblReport);
            this.pnlExportOptions.Controls.Add(this.chkIncludeScripts);
            this.pnlExportOptions.Controls.Add(this.lblSelection);
            this.pnlExportOptions.Location = new System.Drawing.Point(0, 0);
            this.pnlExportOptions.Name = "pnlExportOptions";
            this.pnlExportOptions.Size = new System.Drawing.Size(219, 328);
            this.pnlExportOptions.TabIndex = 0;
            // 
            // axInfoTipIncludeScripts
            // 
            this.axInfoTipIncludeScripts.Cursor = System.Windows.Forms.Cursors.Default;
            this.axInfoTipIncludeScripts.Location = new System.Drawing.Point(128, 297);
            this.axInfoTipIncludeScripts.Name = "axInfoTipIncludeScripts";
            this.axInfoTipIncludeScripts.Size = new System.Drawing.Size(16, 16);
            this.axInfoTipIncludeScripts.TabIndex = 22;
            this.axInfoTipIncludeScripts.TabStop = false;
            this.axInfoTipIncludeScripts.TooltipText = null;
            this.axInfoTipIncludeScripts.TooltipTitle = null;
            // 
            // axInfoTipCheckedOnly
            // 
            this.axInfoTipCheckedOnly.Cursor = System.Windows.Forms.Cursors.Default;
            this.axInfoTipCheckedOnly.Location = new System.Drawing.Point(123, 220);
            this.axInfoTipCheckedOnly.Name = "axInfoTipCheckedOnly";
            this.axInfoTipCheckedOnly.Size = new System.Drawing.Size(16, 16);
            this.axInfoTipCheckedOnly.TabIndex = 21;
            this.axInfoTipCheckedOnly.TabStop = false;
            this.axInfoTipCheckedOnly.TooltipText = null;
            this.axInfoTipCheckedOnly.TooltipTitle = null;
            // 
            // axInfoTipDestination
            // 
            this.axInfoTipDestination.Cursor = System.Windows.Forms.Cursors.Default;
            this.axInfoTipDestination.Location = new System.Drawing.Point(136, 143);
            this.axInfoTipDestination.Name = "axInfoTipDestination";
            this.axInfoTipDestination.Size = new System.Drawing.Size(16, 16);
            this.axInfoTipDestination.TabIndex = 20;
            this.axInfoTipDestination.TabStop = false;
            this.axInfoTipDestination.TooltipText = null;
            this.axInfoTipDestination.TooltipTitle = null;
            // 
            // axInfoTipSourceOnly
            // 
            this.axInfoTipSourceOnly.Cursor = System.Windows.Forms.Cursors.Default;
            this.axInfoTipSourceOnly.Location = new System.Drawing.Point(115, 114);
            this.axInfoTipSourceOnly.Name = "axInfoTipSourceOnly";
            this.axInfoTipSourceOnly.Size = new System.Drawing.Size(16, 16);
            this.axInfoTipSourceOnly.TabIndex = 19;
            this.axInfoTipSourceOnly.TabStop = false;
            this.axInfoTipSourceOnly.TooltipText = null;
            this.axInfoTipSourceOnly.TooltipTitle = null;
            // 
            // axInfoTipEqual
            // 
            this.axInfoTipEqual.Cursor = System.Windows.Forms.Cursors.Default;
            this.axInfoTipEqual.Location = new System.Drawing.Point(85, 85);
            this.axInfoTipEqual.Name = "axInfoTipEqual";
            this.axInfoTipEqual.Size = new System.Drawing.Size(16, 16);
            this.axInfoTipEqual.TabIndex = 18;
            this.axInfoTipEqual.TabStop = false;
            this.axInfoTipEqual.TooltipText = null;
            this.axInfoTipEqual.TooltipTitle = null;
            // 
            // axInfoTipDifferent
            // 
            this.axInfoTipDifferent.Cursor = System.Windows.Forms.Cursors.Default;
            this.axInfoTipDifferent.Location = new System.Drawing.Point(102, 56);
            this.axInfoTipDifferent.Name = "axInfoTipDifferent";
            this.axInfoTipDifferent.Size = new System.Drawing.Size(16, 16);
            this.axInfoTipDifferent.TabIndex = 17;
            this.axInfoTipDifferent.TabStop = false;
            this.axInfoTipDifferent.TooltipText = null;
            this.axInfoTipDifferent.TooltipTitle = null;
            // 
            // chkCheckedOnly
            // 
            this.chkCheckedOnly.Location = new System.Drawing.Point(35, 217);
            this.chkCheckedOnly.Name = "chkCheckedOnly";
            this.chkCheckedOnly.Properties.AutoWidth = true;
            this.chkCheckedOnly.Properties.Caption = "Checked only";
            this.chkCheckedOnly.Size = new System.Drawing.Size(86, 19);
            this.chkCheckedOnly.TabIndex = 6;
            this.chkCheckedOnly.CheckedChanged += new System.EventHandler(this.chk_CheckedChanged);
            // 
            // chkDestinationOnly
            // 
            this.chkDestinationOnly.EditValue = true;
            this.chkDestinationOnly.Location = new System.Drawing.Point(35, 140);
            this.chkDestinationOnly.Margin = new System.Windows.Forms.Padding(3, 3, 3, 2);
            this.chkDestinationOnly.Name = "chkDestinationOnly";
            this.chkDestinationOnly.Properties.AutoWidth = true;
            this.chkDestinationOnly.Properties.Caption = "Destination only";
            this.chkDestinationOnly.Size = new System.Drawing.Size(99, 19);
            this.chkDestinationOnly.TabIndex = 5;
            this.chkDestinationOnly.CheckedChanged += new System.EventHandler(this.chk_CheckedChanged);
            // 
            // chkSourceOnly
            // 
            this.chkSourceOnly.EditValue = true;
            this.chkSourceOnly.Location = new System.Drawing.Point(35, 111);
            this.chkSourceOnly.Margin = new System.Windows.Forms.Padding(3, 3, 3, 2);
            this.chkSourceOnly.Name = "chkSourceOnly";
            this.chkSourceOnly.Properties.AutoWidth = true;
            this.chkSourceOnly.Properties.Caption = "Source only";
            this.chkSourceOnly.Size = new System.Drawing.Size(78, 19);
            this.chkSourceOnly.TabIndex = 4;
            this.chkSourceOnly.CheckedChanged += new System.EventHandler(this.chk_CheckedChanged);
            // 
            // chkEqual
            // 
            this.chkEqual.EditValue = true;
            this.chkEqual.Location = new System.Drawing.Point(35, 82);
            this.chkEqual.Margin = new System.Windows.Forms.Padding(3, 3, 3, 2);
            this.chkEqual.Name = "chkEqual";
            this.chkEqual.Properties.AutoWidth = true;
            this.chkEqual.Properties.Caption = "Equal";
            this.chkEqual.Size = new System.Drawing.Size(48, 19);
            this.chkEqual.TabIndex = 3;
            this.chkEqual.CheckedChanged += new System.EventHandler(this.chk_CheckedChanged);
            // 
            // lblDifferenceType
            // 
            this.lblDifferenceType.Appearance.Font = new System.Drawing.Font("Tahoma", 11.25F);
            this.lblDifferenceType.Appearance.Options.UseFont = true;
            this.lblDifferenceType.Location = new System.Drawing.Point(15, 15);
            this.lblDifferenceType.Margin = new System.Windows.Forms.Padding(3, 0, 3, 4);
            this.lblDifferenceType.Name = "lblDifferenceType";
            this.lblDifferenceType.Size = new System.Drawing.Size(34, 18);
            this.lblDifferenceType.TabIndex = 9;
            this.lblDifferenceType.Text = "Type";
            // 
            // chkDifferent
            // 
            this.chkDifferent.EditValue = true;
            this.chkDifferent.Location = new System.Drawing.Point(35, 53);
            this.chkDifferent.Margin = new System.Windows.Forms.Padding(3, 3, 3, 2);
            this.chkDifferent.Name = "chkDifferent";
            this.chkDifferent.Properties.AutoWidth = true;
            this.chkDifferent.Properties.Caption = "Different";
            this.chkDifferent.Size = new System.Drawing.Size(65, 19);
            this.chkDifferent.TabIndex = 2;
            this.chkDifferent.CheckedChanged += new System.EventHandler(this.chk_CheckedChanged);
            // 
            // lblReport
            // 
            this.lblReport.Appearance.Font = new System.Drawing.Font("Tahoma", 11.25F);
            this.lblReport.Appearance.Options.UseFont = true;
            this.lblReport.Location = new System.Drawing.Point(15, 256);
            this.lblReport.Margin = new System.Windows.Forms.Padding(3, 5, 3, 4);
            this.lblReport.Name = "lblReport";
            this.lblReport.Size = new System.Drawing.Size(42, 18);
            this.lblReport.TabIndex = 10;
            this.lblReport.Text = "Details";
            // 
            // chkIncludeScripts
            // 
            this.chkIncludeScripts.EditValue = true;
            this.chkIncludeScripts.Location = new System.Drawing.Point(35, 294);
            this.chkIncludeScripts.Name = "chkIncludeScripts";
            this.chkIncludeScripts.Properties.AutoWidth = true;
            this.chkIncludeScripts.Properties.Caption = "Include scripts";
            this.chkIncludeScripts.Size = new System.Drawing.Size(91, 19);
            this.chkIncludeScripts.TabIndex = 7;
            this.chkIncludeScripts.CheckedChanged += new System.EventHandler(this.chk_CheckedChanged);
            // 
            // lblSelection
            // 
            this.lblSelection.Appearance.Font = new System.Drawing.Font("Tahoma", 11.25F);
            this.lblSelection.Appearance.Options.UseFont = true;
            this.lblSelection.Location = new System.Drawing.Point(15, 179);
            this.lblSelection.Margin = new System.Windows.Forms.Padding(3, 6, 3, 4);
            this.lblSelection.Name = "lblSelection";
            this.lblSelection.Size = new System.Drawing.Size(56, 18);
            this.lblSelection.TabIndex = 11;
            this.lblSelection.Text = "Selection";
            // 
            // pnlExportOptionsSSIS
            // 
            this.pnlExportOptionsSSIS.Controls.Add(this.axInfoTipIncludeProperties);
            this.pnlExportOptionsSSIS.Controls.Add(this.axInfoTipDestinationSSIS);
            this.pnlExportOptionsSSIS.Controls.Add(this.axInfoTipSourceOnlySSIS);
            this.pnlExportOptionsSSIS.Controls.Add(this.axInfoTipEqualSSIS);
            this.pnlExportOptionsSSIS.Controls.Add(this.axInfoTipDifferentSSIS);
            this.pnlExportOptionsSSIS.Controls.Add(this.chkDestinationOnlySSIS);
            this.pnlExportOptionsSSIS.Controls.Add(this.chkSourceOnlySSIS);
            this.pnlExportOptionsSSIS.Controls.Add(this.chkEqualSSIS);
            this.pnlExportOptionsSSIS.Controls.Add(this.lblType2);
            this.pnlExportOptionsSSIS.Controls.Add(this.chkDifferentSSIS);
            this.pnlExportOptionsSSIS.Controls.Add(this.lblDetails2);
            this.pnlExportOptionsSSIS.Controls.Add(this.chkIncludeProperties);
            this.pnlExportOptionsSSIS.Location = new System.Drawing.Point(222, 0);
            this.pnlExportOptionsSSIS.Name = "pnlExportOptionsSSIS";
            this.pnlExportOptionsSSIS.Size = new System.Drawing.Size(219, 251);
            this.pnlExportOptionsSSIS.TabIndex = 1;
            // 
            // axInfoTipIncludeProperties
            // 
            this.axInfoTipIncludeProperties.Cursor = System.Windows.Forms.Cursors.Default;
            this.axInfoTipIncludeProperties.Location = new System.Drawing.Point(143, 220);
            this.axInfoTipIncludeProperties.Name = "axInfoTipIncludeProperties";
            this.axInfoTipIncludeProperties.Size = new System.Drawing.Size(16, 16);
            this.axInfoTipIncludeProperties.TabIndex = 22;
            this.axInfoTipIncludeProperties.TabStop = false;
            this.axInfoTipIncludeProperties.TooltipText = null;
            this.axInfoTipIncludeProperties.TooltipTitle = null;
            // 
            // axInfoTipDestinationSSIS
            // 
            this.axInfoTipDestinationSSIS.Cursor = System.Windows.Forms.Cursors.Default;
            this.axInfoTipDestinationSSIS.Location = new System.Drawing.Point(133, 143);
            this.axInfoTipDestinationSSIS.Name = "axInfoTipDestinationSSIS";
            this.axInfoTipDestinationSSIS.Size = new System.Drawing.Size(16, 16);
            this.axInfoTipDestinationSSIS.TabIndex = 20;
            this.axInfoTipDestinationSSIS.TabStop = false;
            this.axInfoTipDestinationSSIS.TooltipText = null;
            this.axInfoTipDestinationSSIS.TooltipTitle = null;
            // 
            // axInfoTipSourceOnlySSIS
            // 
            this.axInfoTipSourceOnlySSIS.Cursor = System.Windows.Forms.Cursors.Default;
            this.axInfoTipSourceOnlySSIS.Location = new System.Drawing.Point(112, 114);
            this.axInfoTipSourceOnlySSIS.Name = "axInfoTipSourceOnlySSIS";
            this.axInfoTipSourceOnlySSIS.Size = new System.Drawing.Size(16, 16);
            this.axInfoTipSourceOnlySSIS.TabIndex = 19;
            this.axInfoTipSourceOnlySSIS.TabStop = false;
            this.axInfoTipSourceOnlySSIS.TooltipText = null;
            this.axInfoTipSourceOnlySSIS.TooltipTitle = null;
            // 
            // axInfoTipEqualSSIS
            // 
            this.axInfoTipEqualSSIS.Cursor = System.Windows.Forms.Cursors.Default;
            this.axInfoTipEqualSSIS.Location = new System.Drawing.Point(85, 86);
            this.axInfoTipEqualSSIS.Name = "axInfoTipEqualSSIS";
            this.axInfoTipEqualSSIS.Size = new System.Drawing.Size(16, 16);
            this.axInfoTipEqualSSIS.TabIndex = 18;
            this.axInfoTipEqualSSIS.TabStop = false;
            this.axInfoTipEqualSSIS.TooltipText = null;
            this.axInfoTipEqualSSIS.TooltipTitle = null;
            // 
            // axInfoTipDifferentSSIS
            // 
            this.axInfoTipDifferentSSIS.Cursor = System.Windows.Forms.Cursors.Default;
            this.axInfoTipDifferentSSIS.Location = new System.Drawing.Point(101, 56);
            this.axInfoTipDifferentSSIS.Name = "axInfoTipDifferentSSIS";
            this.axInfoTipDifferentSSIS.Size = new System.Drawing.Size(16, 16);
            this.axInfoTipDifferentSSIS.TabIndex = 17;
            this.axInfoTipDifferentSSIS.TabStop = false;
            this.axInfoTipDifferentSSIS.TooltipText = null;
            this.axInfoTipDifferentSSIS.TooltipTitle = null;
            // 
            // chkDestinationOnlySSIS
            // 
            this.chkDestinationOnlySSIS.EditValue = true;
            this.chkDestinationOnlySSIS.Location = new System.Drawing.Point(35, 140);
            this.chkDestinationOnlySSIS.Margin = new System.Windows.Forms.Padding(3, 3, 3, 2);
            this.chkDestinationOnlySSIS.Name = "chkDestinationOnlySSIS";
            this.chkDestinationOnlySSIS.Properties.AutoWidth = true;
            this.chkDestinationOnlySSIS.Properties.Caption = "Destination only";
            this.chkDestinationOnlySSIS.Size = new System.Drawing.Size(99, 19);
            this.chkDestinationOnlySSIS.TabIndex = 3;
            // 
            // chkSourceOnlySSIS
            // 
            this.chkSourceOnlySSIS.EditValue = true;
            this.chkSourceOnlySSIS.Location = new System.Drawing.Point(35, 111);
            this.chkSourceOnlySSIS.Margin = new System.Windows.Forms.Padding(3, 3, 3, 2);
            this.chkSourceOnlySSIS.Name = "chkSourceOnlySSIS";
            this.chkSourceOnlySSIS.Properties.AutoWidth = true;
            this.chkSourceOnlySSIS.Properties.Caption = "Source only";
            this.chkSourceOnlySSIS.Size = new System.Drawing.Size(78, 19);
            this.chkSourceOnlySSIS.TabIndex = 2;
            // 
            // chkEqualSSIS
            // 
            this.chkEqualSSIS.EditValue = true;
            this.chkEqualSSIS.Location = new System.Drawing.Point(35, 82);
            this.chkEqualSSIS.Margin = new System.Windows.Forms.Padding(3, 3, 3, 2);
            this.chkEqualSSIS.Name = "chkEqualSSIS";
            this.chkEqualSSIS.Properties.AutoWidth = true;
            this.chkEqualSSIS.Properties.Caption = "Equal";
            this.chkEqualSSIS.Size = new System.Drawing.Size(48, 19);
            this.chkEqualSSIS.TabIndex = 1;
            // 
            // lblType2
            // 
            this.lblType2.Appearance.Font = new System.Drawing.Font("Tahoma", 11.25F);
            this.lblType2.Appearance.Options.UseFont = true;
            this.lblType2.Location = new System.Drawing.Point(15, 15);
            this.lblType2.Margin = new System.Windows.Forms.Padding(3, 0, 3, 4);
            this.lblType2.Name = "lblType2";
            this.lblType2.Size = new System.Drawing.Size(34, 18);
            this.lblType2.TabIndex = 9;
            this.lblType2.Text = "Type";
            // 
            // chkDifferentSSIS
            // 
            this.chkDifferentSSIS.EditValue = true;
            this.chkDifferentSSIS.Location = new System.Drawing.Point(35, 53);
            this.chkDifferentSSIS.Margin = new System.Windows.Forms.Padding(3, 3, 3, 2);
            this.chkDifferentSSIS.Name = "chkDifferentSSIS";
            this.chkDifferentSSIS.Properties.AutoWidth = true;
            this.chkDifferentSSIS.Properties.Caption = "Different";
            this.chkDifferentSSIS.Size = new System.Drawing.Size(65, 19);
            this.chkDifferentSSIS.TabIndex = 0;
            // 
            // lblDetails2
            // 
            this.lblDetails2.Appearance.Font = new System.Drawing.Font("Tahoma", 11.25F);
            this.lblDetails2.Appearance.Options.UseFont = true;
            this.lblDetails2.Location = new System.Drawing.Point(15, 179);
            this.lblDetails2.Margin = new System.Windows.Forms.Padding(3, 5, 3, 4);
            this.lblDetails2.Name = "lblDetails2";
            this.lblDetails2.Size = new System.Drawing.Size(42, 18);
            this.lblDetails2.TabIndex = 10;
            this.lblDetails2.Text = "Details";
            // 
            // chkIncludeProperties
            // 
            this.chkIncludeProperties.EditValue = true;
            this.chkIncludeProperties.Location = new System.Drawing.Point(35, 217);
            this.chkIncludeProperties.Name = "chkIncludeProperties";
            this.chkIncludeProperties.Properties.AutoWidth = true;
            this.chkIncludeProperties.Properties.Caption = "Include properties";
            this.chkIncludeProperties.Size = new System.Drawing.Size(109, 19);
            this.chkIncludeProperties.TabIndex = 4;
            // 
            // AxStructReportOptions
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.pnlExportOptionsSSIS);
            this.Controls.Add(this.pnlExportOptions);
            this.Name = "AxStructReportOptions";
            this.Size = new System.Drawing.Size(449, 328);
            this.pnlExportOptions.ResumeLayout(false);
            this.pnlExportOptions.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkCheckedOnly.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkDestinationOnly.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkSourceOnly.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkEqual.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkDifferent.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkIncludeScripts.Properties)).EndInit();
            this.pnlExportOptionsSSIS.ResumeLayout(false);
            this.pnlExportOptionsSSIS.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkDestinationOnlySSIS.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkSourceOnlySSIS.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkEqualSSIS.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkDifferentSSIS.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkIncludeProperties.Properties)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
