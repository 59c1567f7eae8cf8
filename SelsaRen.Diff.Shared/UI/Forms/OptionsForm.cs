using System;
using System.Drawing;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using SelsaRen.Common.MsSQL.UI.Controls;
using SelsaRen.Common.UI;
using SelsaRen.Common.UI.Controls;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using SelsaRen.Diff.Shared.Engine;
using SelsaRen.Diff.Shared.Engine.Db;
using SelsaRen.Diff.Shared.Engine.Helper;
using SelsaRen.Diff.Shared.UI.Options;
using SelsaRen.Diff.Shared.UI.Controls;
using SelsaRen.Common.UI.Forms;
using SelsaRen.Common.Db;
using SelsaRen.Common.ReactiveTelemetry;
using SelsaRen.Diff.Shared.Properties;
using SelsaRen.Common.MsSQL.Db;

namespace SelsaRen.Diff.Shared.UI.Forms
{
	public partial class OptionsForm : XtraForm
	{
		private const string ANSI = "Ansi";
		private const string DATABASE_VARIABLE = "_%database1%";
		private const string DATABASE_VARIABLE_2 = "_%database2%";
		private const string DATE_VARIABLE = "_%date%";
		private const string SERVER_VARIABLE = "_%server1%";
		private const string SERVER_VARIABLE_2 = "_%server2%";
		private const string TIME_VARIABLE = "_%time%";
		public const string UNICODE = "Unicode";
		private const string UTF7 = "UTF7";
		private const string UTF8 = "UTF8";
		private readonly SizeF r_defaultDimension = new SizeF(6F, 13F);
		/// <summary>
		///     Options container
		/// </summary>
		public GuiOptions m_optionsCopy = new GuiOptions();
		public string m_previousTheme;
		/// <summary>
		///     Store custom variable while the form is opened.
		/// </summary>
		public Dictionary<string, string> m_tempMapper;

		private List<string> m_changedNames = new List<string>();

		/// <summary>
		///	    Collection of available encodings
		/// </summary>
		private readonly List<String> r_encodings = new List<string>() { UNICODE, ANSI, UTF7, UTF8};

		public OptionsForm()
		{
			// Creates the option controls before InitializeComponent, because the designer code
			// adds axDiffGeneralOptions1, axDifferencesViewer1 and axEditors1 to their pages and
			// would otherwise add null references.
			InitializeUI();

			InitializeComponent();

			if (DesignMode)
				return;

			// Save default options
			GuiOptions.Instance.Copy(m_optionsCopy);

			ApplyUILanguage();
			SetDefaultTab();
			FillInComboForOutputTypes();
			cmbOutputType.EditValueChanging += cmbOutputType_EditValueChanging;
			UpdateTooltips();
			InitVariables();
			// Runs after FillInComboForOutputTypes so that cmbOutputType.Text already names the
			// first output type used for the lookup.
			SetVariable();
			SetIcons();
			Theming.EnableTextEditContextMenuTheme(this);
			accordionControl1.ElementClick += AccordionControl1OnElementClick;
			
		}

		private void AccordionControl1OnElementClick(object sender, DevExpress.XtraBars.Navigation.ElementClickEventArgs e)
		{
			// Marks clicks with any button other than the left as handled so they do not change
			// the selected page.
			if (e.MouseButton != MouseButtons.Left)
			{
				e.Handled = true;
			}
		}

		public static MsSQLConnectionInfo Session => Commons.CurrentProject.DestinationDatabase.DatabaseInfo;

		/// <summary>
		///     Property for axDiffGeneralOptions
		/// </summary>
		public axDiffGeneralOptions axDiffGeneralOptions
		{
			get { return axDiffGeneralOptions1; }
			set { axDiffGeneralOptions1 = value; }
		}

		/// <summary>
		///     Property for axDifferencesViewer
		/// </summary>
		public AxDifferencesViewer axDifferencesViewer
		{
			get { return axDifferencesViewer1; }
			set { axDifferencesViewer1 = value; }
		}

		protected override CreateParams CreateParams
		{
			get
			{
				CreateParams cp = base.CreateParams;
				// Sets WS_EX_COMPOSITED so the whole form is painted double-buffered, which
				// reduces flicker when the navigation frame switches pages.
				cp.ExStyle |= 0x02000000;
				return cp;
			}
		}

		/// <summary>
		///     Synchronization route UI
		/// </summary>
		public virtual void InitializeUI()
		{
			axDiffGeneralOptions1 = new axDiffGeneralOptions();
			axDifferencesViewer1 = new AxDifferencesViewer();

			axEditors1 = new MsSQLEditorOptions();
			this.axEditors1.OnEditorRender += this.AxEditors1_OnEditorRender;
		}

		/// <summary>
		///     Open a form on output export step
		/// </summary>
		public DialogResult ShowDialogInOutputStep(IWin32Window owner)
		{
			accordionControl1.SelectedElement = elOutput;
			return ShowDialog(owner);
		}

		/// <summary>
		///     Set UI text based on the language resources
		/// </summary>
		protected void ApplyUILanguage()
		{
			btnOK.Text = GuiStrings.Ok.Replace("&", string.Empty);
			btnCancel.Text = GuiStrings.Cancel.Replace("&", string.Empty);
			btnDefaults.Text = "Defaults";

			axInfoTipExport.CreateSuperTip(ControlStrings.ExportFolder, ControlStrings.ExportFolderDesc);
			axInfoTipOutput.CreateSuperTip(ControlStrings.OutputType, ControlStrings.OutputTypeDesc);
			axInfoTipEncoding.CreateSuperTip(ControlStrings.TipEncoding, ControlStrings.TipEncodingDesc);

			
		}

		protected override void OnClosing(CancelEventArgs e)
		{
			base.OnClosing(e);

			if (DesignMode)
				return;

			// OK has already saved in btnOK_Click. Every other close, including Cancel, Escape and
			// the title-bar button, restores the options copied when the form opened.
			if (DialogResult != DialogResult.OK)
				CancelChanges();
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);

			if (!DesignMode)
				LoadOptions();
		}

		private void accordionControl1_SelectedElementChanged(object sender, DevExpress.XtraBars.Navigation.SelectedElementChangedEventArgs e)
		{
			if (e.Element == elGeneral)
			{
				optionsFrame.SelectedPage = pageGeneral;
				return;
			}

			if (e.Element == elDiffView)
			{
				optionsFrame.SelectedPage = pageDiffViewer;
				return;
			}

			if (e.Element == elOutput)
			{
				optionsFrame.SelectedPage = pageOutput;
			}
		}

		/// <summary>
		///     Calling action
		/// </summary>
		public virtual void AxEditors1_OnEditorRender(out BaseConnectionInfo databaseInfo, out string path)
		{
			// With no temporary project, the editor preview uses a new DiffSession in place of the
			// destination database.
			databaseInfo = Commons.TemporaryProject != null
				? Commons.TemporaryProject.DestinationDatabase.DatabaseInfo
				: new DiffSession();

			path = Path.Combine(GuiOptions.Instance.DefaultSyncScriptPath, "output.sql");
		}

		private void btnBrowseExport_Click(object sender, EventArgs e)
		{
			XtraFolderBrowserDialog dialog = new XtraFolderBrowserDialog();
			dialog.SelectedPath = edtExportFolder.Text;

			if (dialog.ShowDialog(this) == DialogResult.OK)
			{
				edtExportFolder.Text = dialog.SelectedPath;
			}
		}

		/// <summary>
		///     Canel button event
		/// </summary>
		public virtual void btnCancel_Click(object sender, EventArgs e)
		{
			// Restores the theme captured when the general options control loaded, so a theme
			// previewed in the dialog is not kept after Cancel.
			GuiOptions.Instance.Theme = m_previousTheme;

			CancelChanges();

			DialogResult = DialogResult.Cancel;
		}

		/// <summary>
		///     Default button event
		/// </summary>
		public virtual void btnDefaults_Click(object sender, EventArgs e)
		{
			Telemetry.Instance.FeatureClick("Options_form", "Defaults");

			//Set GuiOptions variables to default
			GuiOptions.Instance.SetDefaults();
			//Set user controls variables to default
			axDiffGeneralOptions1.SetDefaults();
			//Set combobox index to 0
			cmbOutputType.SelectedIndex = 0;
			//Replace m_tempMapper to default value
			m_tempMapper = new Dictionary<string, string>(GuiOptions.Instance.ExportTemplateMapper);
			//Fill in axVariables1 object with variables
			SetVariable();
			//Load variables to the UI
			LoadOptions();
			// Set default encoding
			cmdEncoding.EditValue = UNICODE;
		}

		private void btnOK_Click(object sender, EventArgs e)
		{
			if (!DoCheckAndSaveOptions())
				return;

			Telemetry.Instance.Config("Options_form", "Settings", GetTelemetryData());

			DialogResult = DialogResult.OK;
		}

		/// <summary>
		///     On Cancel we need to set back changed options
		/// </summary>
		public virtual void CancelChanges()
		{
			m_optionsCopy.Copy(GuiOptions.Instance);
			LoadOptions();
		}

		/// <summary>
		///     Method for preview duplicated variables
		/// </summary>
		private void CheckDuplicateVariables()
		{
			// Each variable is counted by its token without the leading underscore, for example
			// "%time%", so occurrences written with or without the underscore are both counted.
			// When there are two or more, the last underscored occurrence is removed, or the last
			// bare one when none is underscored, one per call.
			var variable = TIME_VARIABLE.Replace("_", "");
			if (Regex.Matches(axVariables1.Text, variable).Count > 1)
			{
				axVariables1.Text = RemoveLastVariable(axVariables1.Text, TIME_VARIABLE);
			}

			variable = DATE_VARIABLE.Replace("_", "");
			if (Regex.Matches(axVariables1.Text, variable).Count > 1)
			{
				axVariables1.Text = RemoveLastVariable(axVariables1.Text, DATE_VARIABLE);
			}

			variable = DATABASE_VARIABLE.Replace("_", "");
			if (Regex.Matches(axVariables1.Text, variable).Count > 1)
			{
				axVariables1.Text = RemoveLastVariable(axVariables1.Text, DATABASE_VARIABLE);
			}

			variable = DATABASE_VARIABLE_2.Replace("_", "");
			if (Regex.Matches(axVariables1.Text, variable).Count > 1)
			{
				axVariables1.Text = RemoveLastVariable(axVariables1.Text, DATABASE_VARIABLE_2);
			}

			variable = SERVER_VARIABLE.Replace("_", "");
			if (Regex.Matches(axVariables1.Text, variable).Count > 1)
			{
				axVariables1.Text = RemoveLastVariable(axVariables1.Text, SERVER_VARIABLE);
			}

			variable = SERVER_VARIABLE_2.Replace("_", "");
			if (Regex.Matches(axVariables1.Text, variable).Count > 1)
			{
				axVariables1.Text = RemoveLastVariable(axVariables1.Text, SERVER_VARIABLE_2);
			}
		}

		/// <summary>
		///     Removes the last underscored occurrence of the variable, or the last bare one.
		/// </summary>
		private static string RemoveLastVariable(string text, string underscored)
		{
			int index = text.LastIndexOf(underscored, StringComparison.Ordinal);
			if (index >= 0)
				return text.Remove(index, underscored.Length);
			string bare = underscored.Substring(1);
			return text.Remove(text.LastIndexOf(bare, StringComparison.Ordinal), bare.Length);
		}

		/// <summary>
		/// Fires while the old output type is still selected, so the edited template is stored
		/// under the previous key before SelectedIndexChanged loads the new one.
		/// </summary>
		private void cmbOutputType_EditValueChanging(object sender, ChangingEventArgs e)
		{
			UpdateTempMapper();
		}

		private void cmbOutputType_SelectedIndexChanged(object sender, EventArgs e)
		{
			SetTempVariable();
		}

		/// <summary>
		/// Apply and save all options.
		/// </summary>
		private bool DoCheckAndSaveOptions()
		{
			return SaveOptions();
		}

		/// <summary>
		///     Fills in the combobox with all available output types.
		/// </summary>
		public virtual void FillInComboForOutputTypes()
		{
			cmbOutputType.Properties.Items.Clear();
			foreach (string text in GuiOptions.Instance.ExportTemplateMapper.Keys)
			{
				cmbOutputType.Properties.Items.Add(text);
			}

			// Each output type's template is edited in this working copy. The shared
			// ExportTemplateMapper is replaced only when SaveOptions succeeds.
			m_tempMapper = new Dictionary<string, string>(GuiOptions.Instance.ExportTemplateMapper);
			// Setting index 0 raises SelectedIndexChanged, which loads the first type's template
			// into axVariables1. The mapper must already be assigned at this point.
			cmbOutputType.SelectedIndex = 0;
			cmbOutputType.Properties.DropDownRows = GuiOptions.Instance.ExportTemplateMapper.Count;
		}

		/// <summary>
		/// Finds a non-public field on the parent's runtime type by exact name via reflection. It
		/// returns null when no field matches or the field is not a Control.
		/// </summary>
		private Control GeControlByName(Control parent, string name)
		{
			var type = parent.GetType();
			var bindings = BindingFlags.Instance | BindingFlags.Static | BindingFlags.NonPublic;
			FieldInfo[] items = type.GetFields(bindings);

			foreach (var item in items)
			{
				if (item.Name == name)
				{
					return item.GetValue(parent) as Control;
				}
			}
			return null;
		}
		public virtual void generalOptions_Load(object sender, EventArgs e)
		{
			m_previousTheme = GuiOptions.Instance.Theme;
		}

		/// <summary>
		///     Initialize axVariables class with current session variables
		/// </summary>
		private void InitVariables()
		{
			var variables = new List<Variable>();

			variables.Add(new Variable("Time", "Time", TIME_VARIABLE, ImageHelper.Instance[ImageHelper.Png16.CLOCK]));
			variables.Add(new Variable("Date", "Date", DATE_VARIABLE, ImageHelper.Instance[ImageHelper.Png16.CALENDAR]));
			variables.Add(new Variable("Database 2", "Target database name", DATABASE_VARIABLE_2, ImageHelper.Instance[ImageHelper.Png16.DATABASE]));
			variables.Add(new Variable("Database 1", "Source database name", DATABASE_VARIABLE, ImageHelper.Instance[ImageHelper.Png16.DATABASE]));
			variables.Add(new Variable("Server 2", "SQL Server address of a target database", SERVER_VARIABLE_2, ImageHelper.Instance[ImageHelper.Png16.SERVER]));
			variables.Add(new Variable("Server 1", "SQL Server address of a source database", SERVER_VARIABLE, ImageHelper.Instance[ImageHelper.Png16.SERVER]));

			axVariables1.SetVariables(variables);
			//Preview button action
			axVariables1.OnRenderPreview += RenderPreview;

			// Populate encoding values
			cmdEncoding.Properties.DataSource = null;
			cmdEncoding.Properties.DataSource = r_encodings;
		}

		/// <summary>
		///     Load form options
		/// </summary>
		public virtual void LoadOptions()
		{
			//Set startup page control data
			axDiffGeneralOptions1.LoadOptions();

			//Set choices for difference viewer
			axDifferencesViewer1.LoadOptions();

			//Load settings for DDL editor
			axEditors1.LoadOptions(GuiOptions.Instance);

			//Set default folder
			edtExportFolder.Text = GuiOptions.Instance.DefaultExportPath;

			//Set encoding
			cmdEncoding.EditValue = GuiOptions.Instance.Encoding;
			// When the stored encoding is not one of r_encodings, the lookup leaves EditValue
			// null. The raw stored text is then placed in the editor instead.
			if (cmdEncoding.EditValue == null)
			{
				cmdEncoding.Text = GuiOptions.Instance.Encoding;
			}

			// in case we don't have valid encoding in the GUI Options
			if (cmdEncoding.Text == string.Empty)
			{
				cmdEncoding.SelectedText = GuiOptions.Instance.Encoding;
			}
		}

		private void OptionsForm_HelpButtonClicked(object sender, System.ComponentModel.CancelEventArgs e)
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

		/// <summary>
		///     Preview handler for the axVariables control.
		/// </summary>
		private string RenderPreview(string text)
		{
			//Check for duplicate variables
			CheckDuplicateVariables();

			//If output string is empty

			if (Commons.TemporaryProject == null || string.IsNullOrEmpty(text))
				return string.Empty;

			StringBuilder sb = new StringBuilder();
			sb.Append(text);

			//Replacing varialbes with project documents

			var database1 = Commons.TemporaryProject.SourceDatabase.DatabaseInfo.DatabaseName;
			var database2 = Commons.TemporaryProject.DestinationDatabase.DatabaseInfo.DatabaseName;

			// A database name that is empty falls back to "master" so the preview never shows an
			// empty segment.
			if (string.IsNullOrEmpty(database1))
				database1 = "master";

			if (string.IsNullOrEmpty(database2))
				database2 = "master";

			TagsHelper.Instance.Database = database1;

			// The underscored forms are replaced first. If the bare token were replaced first,
			// "_%server1%" would become "_" plus the name and the prefixed pass would never match.
			// For example, "Sync_%date%" becomes "Sync_20240131".
			sb.Replace(SERVER_VARIABLE, "_" + Commons.TemporaryProject.SourceDatabase.DatabaseInfo.ServerName);
			sb.Replace(DATABASE_VARIABLE, "_" + database1);
			sb.Replace(SERVER_VARIABLE_2, "_" + Commons.TemporaryProject.DestinationDatabase.DatabaseInfo.ServerName);
			sb.Replace(DATABASE_VARIABLE_2, "_" + database2);
			sb.Replace(DATE_VARIABLE, DateTime.Now.ToString("_yyyyMMdd"));
			sb.Replace(TIME_VARIABLE, DateTime.Now.ToString("_HH-mm-ss"));

			// This second pass handles tokens typed without the leading underscore, which get the
			// value with no separator.
			sb.Replace(SERVER_VARIABLE.Substring(1), Commons.TemporaryProject.SourceDatabase.DatabaseInfo.ServerName);
			sb.Replace(DATABASE_VARIABLE.Substring(1), database1);
			sb.Replace(SERVER_VARIABLE_2.Substring(1), Commons.TemporaryProject.DestinationDatabase.DatabaseInfo.ServerName);
			sb.Replace(DATABASE_VARIABLE_2.Substring(1), database2);
			sb.Replace(DATE_VARIABLE.Substring(1), DateTime.Now.ToString("yyyyMMdd"));
			sb.Replace(TIME_VARIABLE.Substring(1), DateTime.Now.ToString("HH-mm-ss"));

			//To avoid forbidden symbols in the file name
			return FileHelper.EncodeFileName(sb.ToString());
		}

		/// <summary>
		///     Save GUI options to xml
		/// </summary>
		public virtual bool SaveOptions()
		{
			//Set theme
			Commons.SetTheme();

			//Save startup page data
			axDiffGeneralOptions1.SaveOptions();

			//Settings for difference viewer
			axDifferencesViewer1.SaveOptions();

			//Settings for DDL editor
			axEditors1.SaveOptions(GuiOptions.Instance);

			// The control settings are persisted here, before the encoding, template and export
			// folder are validated. Those three are assigned to GuiOptions.Instance only
			// afterwards.
			GuiOptions.Instance.Save();

			//Save last used encoding
			try
			{
				// A null EditValue throws here, and the catch below reports it on the Output page
				// and keeps the dialog open.
				GuiOptions.Instance.Encoding = (cmdEncoding.EditValue).ToString();

				// Captures the template currently in the editor, which no combo change event has
				// stored yet.
				UpdateTempMapper();
				GuiOptions.Instance.ExportTemplateMapper = new Dictionary<string, string>(m_tempMapper);
			}
			catch (DirectoryNotFoundException exc)
			{
				optionsFrame.SelectedPage = pageOutput;
				MetroMessage.Warning(this, exc.Message, MessageBoxButtons.OK);
				return false;
			}
			catch (Exception exc)
			{
				optionsFrame.SelectedPage = pageOutput;
				MetroMessage.Warning(this, exc.Message, MessageBoxButtons.OK);
				return false;
			}
			//Export folder
			string exportFolder = edtExportFolder.Text.Trim();
			try
			{
				// CreateDirectory does nothing if the folder already exists. It throws for an
				// empty, invalid or inaccessible path, and the path is then left unsaved.
				Directory.CreateDirectory(exportFolder);
				GuiOptions.Instance.DefaultExportPath = exportFolder;
			}
			catch (DirectoryNotFoundException exc)
			{
				optionsFrame.SelectedPage = pageOutput;
				MetroMessage.Warning(this, exc.Message, MessageBoxButtons.OK);
				edtExportFolder.Select();
				return false;
			}
			catch (Exception exc)
			{
				optionsFrame.SelectedPage = pageOutput;
				MetroMessage.Warning(this, exc.Message + Environment.NewLine + exportFolder, MessageBoxButtons.OK);
				edtExportFolder.Select();
				return false;
			}
			return true;
		}

		private Dictionary<string, string> GetTelemetryData()
		{
			var telemetryData = new Dictionary<string, string>
			{
				{ "Startup_action", GuiOptions.Instance.StartupAction.ToString() },
				{ "Ignore_comparison_options", GuiOptions.Instance.IgnoreCompOptionsWhenViewDDL.ToString() },
				{ "Warning_dialog", GuiOptions.Instance.ShowWarningDialog.ToString() },
				{ "Play_a_sound", GuiOptions.Instance.SoundNotification.ToString() },
				{ "Theme", GuiOptions.Instance.Theme.Replace(" ", "_")},
				{ "Show_external_difference_viewer", GuiOptions.Instance.ShowExternalViewerInContextMenu.ToString() },
				{ "OutputType", GuiOptions.Instance.LastUsedExportType.ToString() },
				{ "Usage_statistics", GuiOptions.Instance.TelemetryOn.ToString() },
				{"Encoding", GuiOptions.Instance.Encoding},
				{"Editor_type", GuiOptions.Instance.CurrentEditorType.ToString()}
			};

			foreach (var name in m_changedNames)
			{
				// One entry is added per name in m_changedNames. A duplicate name would make
				// Dictionary.Add throw.
				telemetryData.Add($"{name.Replace(" ", "_")}_default_name", "Changed");
			}

			return telemetryData;
		}

		/// <summary>
		///     Puts a mark next to tab, to show that it is selected as startup tab
		/// </summary>
		private void SetDefaultTab()
		{
			accordionControl1.SelectedElement = elGeneral;
		}

		private void SetIcons()
		{
			edtExportFolder.Properties.Buttons[0].ImageOptions.Image = Icons.open.Small();
		}

		/// <summary>
		///     Set temporary variables on cmbOutputType_SelectedIndexChanged
		/// </summary>
		private void SetTempVariable()
		{
			string template = string.Empty;
			// A missing or empty template leaves the editor text unchanged, so the previous type's
			// text stays visible.
			if (m_tempMapper.TryGetValue(cmbOutputType.Text, out template))
			{
				if (!string.IsNullOrEmpty(template))
				{
					axVariables1.Text = template;
				}
			}
		}

		/// <summary>
		///     If there is valid temp mapper elements initiallize axVariables with its values.
		/// </summary>
		public virtual void SetVariable()
		{
			string template = string.Empty;
			// Reads the saved mapper rather than m_tempMapper, so unsaved edits are not shown.
			if (GuiOptions.Instance.ExportTemplateMapper.TryGetValue(cmbOutputType.Text, out template))
			{
				if (!string.IsNullOrEmpty(template))
				{
					axVariables1.Text = template;
				}
			}
		}

		/// <summary>
		///     Temp Mapper is used to keep changes for each output type. Main GUIOptions.Instance set when Ok or Default pressed
		/// </summary>
		public void UpdateTempMapper()
		{
			m_tempMapper[cmbOutputType.Text] = axVariables1.Text;
		}

		/// <summary>
		///     Set tool-tips for UI elements
		/// </summary>
		private void UpdateTooltips()
		{
			axInfoTipEncoding.CreateSuperTip(ControlStrings.TipEncoding, ControlStrings.TipEncodingDesc);
			axInfoTipExport.CreateSuperTip(ControlStrings.ExportFolder, ControlStrings.ExportFolderDesc);
			axInfoTipOutput.CreateSuperTip(ControlStrings.OutputType, ControlStrings.OutputTypeDesc);
		}
	}
}
