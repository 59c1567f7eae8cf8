/*
 * A WinForms user control for choosing which comparison result categories go into a structure
 * report, and for turning those choices into command-line switch text. It holds two panels of
 * matching check boxes: one for SSIS reports and one for every other report type. Setting
 * ReportType decides which panel is shown. LoadOptions copies the project's stored settings for
 * the current ReportType into the boxes, and SaveOptions writes the boxes back; for non-SSIS types
 * both go through RO. GetStructBatchContent builds its switch string only from the non-SSIS boxes.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using SelsaRen.Diff.Shared.Common;
using SelsaRen.Diff.Shared.UI.Forms;
using SelsaRen.Diff.Shared.Properties;
using System.Text;

namespace SelsaRen.Diff.Shared.UI.Controls
{
	public class AxStructReportOptions : AxDiffUserControl
	{
		/// <summary>
		/// UpdateTooltips must run after InitializeComponent, because it uses the info-tip controls
		/// that InitializeComponent creates.
		/// </summary>
		public AxStructReportOptions()
		{
			InitializeComponent();

			UpdateTooltips();
		}

		/// <summary>
		/// The setter swaps the visible panel straight away through CheckInterface. Until
		/// ReportType is assigned, CheckInterface has not run, so both panels keep the layout set
		/// by the designer.
		/// </summary>
		public SelsaRen.Diff.Shared.UI.Forms.OptionsType ReportType
		{
			get
			{
				return m_reportType;
			}
			set
			{
				m_reportType = value;
				CheckInterface();
			}
		}

		#region UI

		private System.Windows.Forms.Panel pnlExportOptions;
		private SelsaRen.Diff.Shared.UI.Controls.axInfoTip axInfoTipIncludeScripts;
		private SelsaRen.Diff.Shared.UI.Controls.axInfoTip axInfoTipCheckedOnly;
		private SelsaRen.Diff.Shared.UI.Controls.axInfoTip axInfoTipDestination;
		private SelsaRen.Diff.Shared.UI.Controls.axInfoTip axInfoTipSourceOnly;
		private SelsaRen.Diff.Shared.UI.Controls.axInfoTip axInfoTipEqual;
		private SelsaRen.Diff.Shared.UI.Controls.axInfoTip axInfoTipDifferent;
		protected DevExpress.XtraEditors.CheckEdit chkCheckedOnly;
		protected DevExpress.XtraEditors.CheckEdit chkDestinationOnly;
		protected DevExpress.XtraEditors.CheckEdit chkSourceOnly;
		protected DevExpress.XtraEditors.CheckEdit chkEqual;
		private DevExpress.XtraEditors.LabelControl lblDifferenceType;
		protected DevExpress.XtraEditors.CheckEdit chkDifferent;
		private DevExpress.XtraEditors.LabelControl lblReport;
		protected DevExpress.XtraEditors.CheckEdit chkIncludeScripts;
		private DevExpress.XtraEditors.LabelControl lblSelection;
		private System.Windows.Forms.Panel pnlExportOptionsSSIS;
		private SelsaRen.Diff.Shared.UI.Controls.axInfoTip axInfoTipIncludeProperties;
		private SelsaRen.Diff.Shared.UI.Controls.axInfoTip axInfoTipDestinationSSIS;
		private SelsaRen.Diff.Shared.UI.Controls.axInfoTip axInfoTipSourceOnlySSIS;
		private SelsaRen.Diff.Shared.UI.Controls.axInfoTip axInfoTipEqualSSIS;
		private SelsaRen.Diff.Shared.UI.Controls.axInfoTip axInfoTipDifferentSSIS;
		private DevExpress.XtraEditors.CheckEdit chkDestinationOnlySSIS;
		private DevExpress.XtraEditors.CheckEdit chkSourceOnlySSIS;
		private DevExpress.XtraEditors.CheckEdit chkEqualSSIS;
		private DevExpress.XtraEditors.LabelControl lblType2;
		private DevExpress.XtraEditors.CheckEdit chkDifferentSSIS;
		private DevExpress.XtraEditors.LabelControl lblDetails2;
		private DevExpress.XtraEditors.CheckEdit chkIncludeProperties;

		/// <summary>
		/// Starts as HTMLDetailed, so RO, LoadOptions and SaveOptions work on the detailed HTML
		/// settings until ReportType is set.
		/// </summary>
		private SelsaRen.Diff.Shared.UI.Forms.OptionsType m_reportType = SelsaRen.Diff.Shared.UI.Forms.OptionsType.HTMLDetailed;
		#endregion

		#region Methods

		/// <summary>
		/// Gives each info icon its tooltip text from the GuiStrings resources, with a null title,
		/// for both the standard and the SSIS panel.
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

		/// <summary>
		/// Maps ReportType to one StructureHtmlOptions slot in the project's report settings. The
		/// default branch covers Excel and also any other value, including SSIS, so callers must
		/// handle SSIS before reaching RO. The setter stores a value back into the same slot the
		/// getter reads.
		/// </summary>
		private SelsaRen.Diff.Shared.Common.StructureHtmlOptions RO
		{
			get
			{
				switch (ReportType)
				{
					case SelsaRen.Diff.Shared.UI.Forms.OptionsType.HTMLDetailed:
						return Commons.RootDiffProject.ReportSettings.StructureDetailedHtml;
					case SelsaRen.Diff.Shared.UI.Forms.OptionsType.HTMLPlain:
						return Commons.RootDiffProject.ReportSettings.StructurePlainHtml;
					case SelsaRen.Diff.Shared.UI.Forms.OptionsType.HTMLStructure:
						return Commons.RootDiffProject.ReportSettings.StructureHtml;
					case SelsaRen.Diff.Shared.UI.Forms.OptionsType.XML:
						return Commons.RootDiffProject.ReportSettings.Xml;
					default:
						return Commons.RootDiffProject.ReportSettings.Excel;
				}
			}
			set
			{
				switch (ReportType)
				{
					case SelsaRen.Diff.Shared.UI.Forms.OptionsType.HTMLDetailed:
						Commons.RootDiffProject.ReportSettings.StructureDetailedHtml = value;
						break;
					case SelsaRen.Diff.Shared.UI.Forms.OptionsType.HTMLPlain:
						Commons.RootDiffProject.ReportSettings.StructurePlainHtml = value;
						break;
					case SelsaRen.Diff.Shared.UI.Forms.OptionsType.HTMLStructure:
						Commons.RootDiffProject.ReportSettings.StructureHtml = value;
						break;
					case SelsaRen.Diff.Shared.UI.Forms.OptionsType.XML:
						Commons.RootDiffProject.ReportSettings.Xml = value;
						break;
					default:
						Commons.RootDiffProject.ReportSettings.Excel = value;
						break;
				}
			}
		}

		/// <summary>
		/// Returns at design time so the designer never touches the project settings. The SSIS
		/// branch reads its own settings object; the other branch reads through RO.
		/// </summary>
		public virtual void LoadOptions()
		{
			if (DesignMode)
				return;

			if (m_reportType == SelsaRen.Diff.Shared.UI.Forms.OptionsType.SSIS)
			{
				SelsaRen.Diff.Shared.Common.SSISHtmlOptions Options = Commons.RootDiffProject.ReportSettings.SSIS;

				chkDifferentSSIS.Checked = Options.Different;
				chkEqualSSIS.Checked = Options.Equal;
				chkSourceOnlySSIS.Checked = Options.SourceOnly;
				chkDestinationOnlySSIS.Checked = Options.DestinationOnly;
				chkIncludeProperties.Checked = Options.IncludeProperties;
			}
			else
			{
				// Each RO read selects the slot again by ReportType, so all six boxes come from
				// the same slot as long as ReportType does not change partway through.
				chkDifferent.Checked = RO.Different;
				chkEqual.Checked = RO.Equal;
				chkSourceOnly.Checked = RO.SourceOnly;
				chkDestinationOnly.Checked = RO.DestinationOnly;
				chkCheckedOnly.Checked = RO.CheckedOnly;
				chkIncludeScripts.Checked = RO.IncludeScripts;
			}
		}

		/// <summary>
		/// Mirrors LoadOptions. Each branch reads the settings object, copies the box states into
		/// it, then assigns it back to the slot it came from.
		/// </summary>
		public virtual void SaveOptions()
		{
			if (DesignMode)
				return;

			if (m_reportType == SelsaRen.Diff.Shared.UI.Forms.OptionsType.SSIS)
			{
				var Options = Commons.RootDiffProject.ReportSettings.SSIS;

				Options.Different = chkDifferentSSIS.Checked;
				Options.Equal = chkEqualSSIS.Checked;
				Options.SourceOnly = chkSourceOnlySSIS.Checked;
				Options.DestinationOnly = chkDestinationOnlySSIS.Checked;
				Options.IncludeProperties = chkIncludeProperties.Checked;
				Commons.RootDiffProject.ReportSettings.SSIS = Options;
			}
			else
			{
				// The edited object is assigned back through RO below, which stores it in the slot
				// that matches the current ReportType.
				var Params = RO;

				Params.Different = chkDifferent.Checked;
				Params.Equal = chkEqual.Checked;
				Params.SourceOnly = chkSourceOnly.Checked;
				Params.DestinationOnly = chkDestinationOnly.Checked;
				Params.CheckedOnly = chkCheckedOnly.Checked;
				Params.IncludeScripts = chkIncludeScripts.Checked;
				RO = Params;
			}
		}

		private void chk_CheckedChanged(object sender, EventArgs e)
		{
			
		}

		/// <summary>
		/// Picks the output type and the option-switch name from the reportType argument, not from
		/// the ReportType property. HTMLStructure splits on isSchemaSource into source and
		/// destination schema output; SSIS and any unlisted type return an empty string. For
		/// example, with outLevel "2" and HTMLPlain, the prefix is " /output_type2:html_simple
		/// /html_report_options2:".
		/// </summary>
		public string GetStructBatchContent(string fullFileName, string outLevel, SelsaRen.Diff.Shared.UI.Forms.OptionsType reportType, bool isSchemaSource)
		{
			switch (reportType)
			{
				case SelsaRen.Diff.Shared.UI.Forms.OptionsType.HTMLPlain:
					return GetBatchContent(String.Format(" /output_type{0}:html_simple /html_report_options{0}:", outLevel), fullFileName, outLevel);
				case SelsaRen.Diff.Shared.UI.Forms.OptionsType.HTMLDetailed:
					return GetBatchContent(String.Format(" /output_type{0}:html /html_report_options{0}:", outLevel), fullFileName, outLevel);
				case SelsaRen.Diff.Shared.UI.Forms.OptionsType.XML:
					return GetBatchContent(String.Format(" /output_type{0}:xml /xml_export_options{0}:", outLevel), fullFileName, outLevel);
				case SelsaRen.Diff.Shared.UI.Forms.OptionsType.HTMLStructure:
					if (isSchemaSource)
					{
						return GetBatchContent(String.Format(" /output_type{0}:html_schema_source /html_schema_report_options{0}:", outLevel), fullFileName, outLevel);
					}
					else
					{
						return GetBatchContent(String.Format(" /output_type{0}:html_schema_destination /html_schema_report_options{0}:", outLevel), fullFileName, outLevel);
					}
				case SelsaRen.Diff.Shared.UI.Forms.OptionsType.Excel:
					return GetBatchContent(String.Format(" /output_type{0}:excel /excel_report_options{0}:", outLevel), fullFileName, outLevel);
				default:
					return String.Empty;
			}
		}

		/// <summary>
		/// Appends a space-led code for each checked non-SSIS box, in the fixed order e, d, s, t,
		/// co, is. It then adds a quoted output name, using the same level suffix, when path is not
		/// empty.
		/// </summary>
		private string GetBatchContent(string switchName, string path, string level)
		{
			StringBuilder Result = new StringBuilder(switchName);
						
			if (chkEqual.Checked)
			{
				Result.Append(" e");
			}
			if (chkDifferent.Checked)
			{
				Result.Append(" d");
			}
			if (chkSourceOnly.Checked)
			{
				Result.Append(" s");
			}
			if (chkDestinationOnly.Checked)
			{
				Result.Append(" t");
			}
			if (chkCheckedOnly.Checked)
			{
				Result.Append(" co");
			}
			if (chkIncludeScripts.Checked)
			{
				Result.Append(" is");
			}
			if (!string.IsNullOrEmpty(path))
			{
				Result.Append(String.Format(" /output_name{0}:\"{1}\"", level, path));
			}
			// Joins the first code to the preceding colon. With Equal and Different checked, an
			// empty level and path r.html, " /html_report_options: e d /output_name:\"r.html\""
			// becomes " /html_report_options:e d /output_name:\"r.html\"".
			Result.Replace(": ", ":");
			return Result.ToString();
		}
		
		/// <summary>
		/// Shows one panel docked to Fill and hides the other with no docking, so only the panel
		/// that matches ReportType fills the control.
		/// </summary>
		private void CheckInterface()
		{
			if (m_reportType == SelsaRen.Diff.Shared.UI.Forms.OptionsType.SSIS)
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

		/// <summary>
		/// Disposes the designer components container, if there is one, before the base cleanup.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}

			base.Dispose(disposing);
		}

		/// <summary>
		/// Designer layout. Every check box starts checked except Checked only. Only the six
		/// non-SSIS boxes have a CheckedChanged handler. The SSIS panel sits to the right of the
		/// standard panel until CheckInterface docks one of them.
		/// </summary>
		private void InitializeComponent()
		{
			this.pnlExportOptions = new System.Windows.Forms.Panel();
			this.axInfoTipIncludeScripts = new SelsaRen.Diff.Shared.UI.Controls.axInfoTip();
			this.axInfoTipCheckedOnly = new SelsaRen.Diff.Shared.UI.Controls.axInfoTip();
			this.axInfoTipDestination = new SelsaRen.Diff.Shared.UI.Controls.axInfoTip();
			this.axInfoTipSourceOnly = new SelsaRen.Diff.Shared.UI.Controls.axInfoTip();
			this.axInfoTipEqual = new SelsaRen.Diff.Shared.UI.Controls.axInfoTip();
			this.axInfoTipDifferent = new SelsaRen.Diff.Shared.UI.Controls.axInfoTip();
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
			this.axInfoTipIncludeProperties = new SelsaRen.Diff.Shared.UI.Controls.axInfoTip();
			this.axInfoTipDestinationSSIS = new SelsaRen.Diff.Shared.UI.Controls.axInfoTip();
			this.axInfoTipSourceOnlySSIS = new SelsaRen.Diff.Shared.UI.Controls.axInfoTip();
			this.axInfoTipEqualSSIS = new SelsaRen.Diff.Shared.UI.Controls.axInfoTip();
			this.axInfoTipDifferentSSIS = new SelsaRen.Diff.Shared.UI.Controls.axInfoTip();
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
