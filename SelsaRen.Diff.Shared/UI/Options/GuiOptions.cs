using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;
using SelsaRen.Diff.Shared.Engine;
using SelsaRen.Diff.Shared.UI.Controls;
using SelsaRen.Diff.Shared.UI.Controls.MainGrid;
using SelsaRen.Common.Editor;
using SelsaRen.Common.Logging;
using SelsaRen.Common.Misc;
using SelsaRen.Common.MsSQL.UI.Controls;
using SelsaRen.Common.Scripting;
using SelsaRen.Common.SC;
using SelsaRen.Common.UI;
using SelsaRen.Common.UI.Controls;
using SelsaRen.Common.UI.Forms;
using SelsaRen.Common.ReactiveTelemetry;

// ReSharper disable InconsistentNaming

namespace SelsaRen.Diff.Shared.UI.Options
{
	/// <summary>
	/// Options for the user interface
	/// </summary>
	[Serializable]
	public class GuiOptions: GuiOptionsBase, IEditorOptions, IUpdaterOptions, IThemeOptions, ITelemetryOptions
	{
		/// <summary>
		/// Editor settings have been upgraded to use the editor type enum
		/// </summary>
		/// <param name="go"></param>
		protected static void ConvertEditorSettings(GuiOptions go)
		{
			//If the options file was saved in an older format
			if (go.VersionFormat < CURRENT_VERSION)
			{
				//parse the editor into exe and command line arguments:
				String path;
				String cmd;
				// The combined editor string is split into an executable path and arguments. When
				// the split fails, both values stay as loaded.
				if (StrUtils.SplitCmdLine(go.OtherEditorString, out path, out cmd)) {
					go.OtherEditorString = path;
					go.OtherEditorArguments = cmd.Trim();
				}
			}
			// The version is stamped even when the split failed, so conversion is attempted at
			// most once per loaded object.
			go.VersionFormat = CURRENT_VERSION;
		}

        /// <summary>
        /// Contains generic options setting
        /// </summary>
        private const int CURRENT_VERSION = 1;
        private SelsaRen.Common.Editor.EditorType m_scriptEditor;
        /// <summary>
        /// Both folders are static and XmlIgnore, so they are never saved and start from the
        /// working directory on each run.
        /// </summary>
        private static String packageAddFolder = SelsaRen.Diff.Shared.Engine.Options.Options.GetDefaultWorkingDirectory();
        private static String projectFolder = SelsaRen.Diff.Shared.Engine.Options.Options.GetDefaultWorkingDirectory();
        private String otherEditorString;
        private String otherEditorArguments;
        private String selectedFolder;
        private readonly List<String> recentFolders = new List<string>();
        private SelsaRen.Common.UI.RecentFileList recentProjects;
        private string m_theme;
        private string m_colorSchemeName = "Blue";
        private bool m_autoRecompare;
        /// <summary>
        /// This records the telemetry setting as read from the file at load time.
        /// </summary>
        private static bool s_startupTelemetryState;
        protected Dictionary<string, string> m_exportTemplateMapper;

        public string EditorName => m_scriptEditor.ToString();

        /// <summary>
        /// Default root folder for package files to be added to a project
        /// </summary>
        [XmlIgnore]
        public static String PackageAddFolder {
            get { return packageAddFolder; }
            set { packageAddFolder = value; }
        }
        /// <summary>
        /// Default root folder for XML projects
        /// </summary>
        [XmlIgnore]
        public static String ProjectFolder {
            get { return projectFolder; }
            set { projectFolder = value; }
        }
        /// <summary>
        /// Last selected folder in open project folder browser
        /// </summary>
        public String SelectedFolder {
            get { return selectedFolder; }
            set { selectedFolder = value; }
        }
        /// <summary>
        /// Recently selected folders in open project folder browser
        /// </summary>
        public String[] RecentFolders {
            // A new array is returned each time, so changing it does not alter the stored list.
            // Assigning null leaves the list empty.
            get { return recentFolders.ToArray(); }
            set {
                recentFolders.Clear();
                if (value != null) recentFolders.AddRange(value);
            }
        }

        /// <summary>
        /// A null argument throws ArgumentNullException from AddRange, after the list has already
        /// been cleared.
        /// </summary>
        public void SetRecentFolders(IEnumerable<string> folders)
        {
            recentFolders.Clear();
            recentFolders.AddRange(folders);
        }

        private static void CheckRecentProjects(SelsaRen.Common.UI.RecentFileList recentProjects)
        {
            // Entries whose project file is missing are removed. The getter below runs this on
            // every read, so serialization and every caller see only existing files.
            foreach(var projectItem in recentProjects.GetArraySortedByPin())
            {
                if (!File.Exists(projectItem.FilePath))
                {
                    recentProjects.Remove(projectItem.FilePath);
                }
            }
        }

        /// <summary>
        /// Gets or sets RecentProjects
        /// </summary>
        public SelsaRen.Common.UI.RecentFileList RecentProjects
        {
            get
            {
                // A null list is replaced lazily, so the getter never returns null.
                if (recentProjects == null)
                {
                    recentProjects = new SelsaRen.Common.UI.RecentFileList();
                }
                else
                {
                    CheckRecentProjects(recentProjects);
                }
                return recentProjects;
            }
            set
            {
                recentProjects = value;
            }
        }

        /// <summary>
        /// Both checks go by CurrentEditorType, which is persisted through
        /// CurrentEditorTypeAsString.
        /// </summary>
        public bool IsOtherEditor => CurrentEditorType == SelsaRen.Common.Editor.EditorType.OTHER;
	    public bool IsSelsaRenEditor => CurrentEditorType == SelsaRen.Common.Editor.EditorType.SELSAREN;

	    /// <summary>
        /// Fires when the settings dialog wants some options to be hot, e.g. fonts
        /// </summary>
        public static EventHandler OptionsChanged;
        
	    public bool TelemetryOn { get; set; }

	    public event Action TelemetryOptionsChanged;

	    public string Theme {
            get { return m_theme; }
            set { m_theme = value; }
        }

        public bool IsAutoRecompare {
            get { return m_autoRecompare; }
            set { m_autoRecompare = value; }
        }

        protected static Func<GuiOptions> OnGetInstance;
        public string ColorSchemeName {
            get { return m_colorSchemeName; }
            set { m_colorSchemeName = value; }
        }

        /// <summary>
        /// Resets all options to default values
        /// </summary>
        public override void SetDefaults() {
            // Base defaults are applied first so the assignments below take precedence.
            base.SetDefaults();
            
            String exePath = Application.StartupPath;
            // general
            m_scriptEditor = SelsaRen.Common.Editor.EditorType.SELSAREN;
            showSystemDatabase = true;
            showExternalViewerInContextMenu = true;
            diffViewerExecutable = Path.Combine(exePath, "SelsaRen.Diff.ScriptDifferencesViewer.exe");
            diffViewerArguments = "{filepath1} {filepath2} {objectname1} {objectname2}";
            SetAxEditorsDefaults();
            ignoreCompOptionsWhenViewDDL = false;
            askSaveProjectOnWizardClose = false;
            askSaveProjectOnAppClose = true;
            askSaveProjectOnNewOpenProject = true;
            startupAction = StartupActionType.ShowWizard;
            m_colorSchemeName = "Blue";
            showDefaultQualification = false;
            // Author and Legal are stored in the current project options, so resetting defaults
            // also overwrites the current project's values.
            Author = SelsaRen.Diff.Shared.Properties.strings.InsertAuthorName;
            Legal = "[Insert legal tag]";
            defaultSyncScriptPath = SelsaRen.Diff.Shared.Engine.Options.Options.GetDefaultWorkingDirectory();
            defaultExportPath = SelsaRen.Diff.Shared.Engine.Options.Options.GetExportDirectory();
            m_defaultPackageDirectory = SelsaRen.Diff.Shared.Engine.Options.Options.GetDefaultWorkingDirectory();
            defaultSyncScriptFileName = String.Format("{0}{1}", SYNCHRONIZE, GENERAL_DEFAULT_TEMPLATE);
            isSaveLargeScript = true;
            diffViewerFontSize = 12;
            diffViewerFontName = "Courier New";
            pathToSaveLargeScript = Path.Combine(SelsaRen.Diff.Shared.Engine.Options.Options.GetDefaultWorkingDirectory(), String.Format("{0}{1}", SYNCHRONIZE, GENERAL_DEFAULT_TEMPLATE));
            appToShowLargeScript = string.Empty;
            showWarningDialog = true;
            Theme = Theming.GetDefaultTheme();
            CheckForUpdatesAtStartup = true;
            // The mapper is reset before the properties are refreshed from it. Swapping these two
            // lines would leave the properties holding the old templates.
            m_exportTemplateMapper = GetDefaultTemplateMapper();
            UpdateFileNameTemplateOptions();
            CurrentGroupView = AxDiffGrid.GroupView.ByDifferenceType;
            CurrentViewMode = AxDiffGrid.ViewMode.Centered;

            TelemetryOn = true;
        }

        public override void Copy(GuiOptions destination) {
			base.Copy(destination);
			destination.m_scriptEditor = this.m_scriptEditor;
			destination.showSystemDatabase = this.showSystemDatabase;
			destination.showExternalViewerInContextMenu = this.showExternalViewerInContextMenu;
			destination.diffViewerExecutable = this.diffViewerExecutable;
			destination.diffViewerArguments = this.diffViewerArguments;
			destination.otherEditorString = this.otherEditorString;
			destination.otherEditorArguments = this.otherEditorArguments;
			destination.ignoreCompOptionsWhenViewDDL = this.ignoreCompOptionsWhenViewDDL;
			destination.askSaveProjectOnWizardClose = this.askSaveProjectOnWizardClose;
            destination.askSaveProjectOnAppClose = this.askSaveProjectOnAppClose;
            destination.askSaveProjectOnNewOpenProject = this.askSaveProjectOnNewOpenProject;
			destination.startupAction = this.startupAction;
			destination.colorSchemeName = this.colorSchemeName;
			destination.m_colorSchemeName = this.m_colorSchemeName;
            destination.showDefaultQualification = this.showDefaultQualification;
            destination.Author = this.Author;
            destination.Legal = this.Legal;
            destination.UseHeaderDateTime = this.UseHeaderDateTime;
            destination.isSaveLargeScript = this.isSaveLargeScript;
            destination.diffViewerFontSize = this.diffViewerFontSize;
            destination.diffViewerFontName = this.diffViewerFontName;
            destination.pathToSaveLargeScript = this.pathToSaveLargeScript;
            destination.appToShowLargeScript = this.appToShowLargeScript;
            destination.showWarningDialog = this.showWarningDialog;
            destination.Theme = this.Theme;
            // The field is used rather than the property, so no pruning happens here. Both objects
            // then refer to the same list.
            destination.RecentProjects = this.recentProjects;
            destination.SoundNotification = this.m_soundNotification;
            destination.DefaultOptions = DefaultOptions;
            CopyExportTemplateMapper(destination);
        }

        protected virtual void CopyExportTemplateMapper(GuiOptions destination)
        {
            // Each assignment runs right to left. This object's property value is copied to the
            // destination, into the destination's mapper and back into this object's mapper.
            // Keys such as COMPARISON_SUMMARY are not copied.
            m_exportTemplateMapper[SYNC_SCRIPT] = destination.m_exportTemplateMapper[SYNC_SCRIPT] = destination.SyncScriptFileNameTemplate = SyncScriptFileNameTemplate;
            m_exportTemplateMapper[HTML_REPORT] = destination.m_exportTemplateMapper[HTML_REPORT] = destination.HtmlReportFileNameTemplate = HtmlReportFileNameTemplate;
            m_exportTemplateMapper[HTML_SIMPLE_REPORT] = destination.m_exportTemplateMapper[HTML_SIMPLE_REPORT] = destination.HtmlSimpleReportFileNameTemplate = HtmlSimpleReportFileNameTemplate;
            m_exportTemplateMapper[HTML_SOURCE_STRUCTURE] = destination.m_exportTemplateMapper[HTML_SOURCE_STRUCTURE] = destination.SourceStructureHtmlFileNameTemplate = SourceStructureHtmlFileNameTemplate;
            m_exportTemplateMapper[HTML_TARGET_STRUCTURE] = destination.m_exportTemplateMapper[HTML_TARGET_STRUCTURE] = destination.TargetStructureHtmlFileNameTemplate = TargetStructureHtmlFileNameTemplate;
            m_exportTemplateMapper[EXCEL_REPORT] = destination.m_exportTemplateMapper[EXCEL_REPORT] = destination.ExcelFileNameTemplate = ExcelFileNameTemplate;
            m_exportTemplateMapper[SQL_SCRIPT] = destination.m_exportTemplateMapper[SQL_SCRIPT] = destination.SqlScriptFileNameTemplate = SqlScriptFileNameTemplate;
            m_exportTemplateMapper[XML_EXPORT] = destination.m_exportTemplateMapper[XML_EXPORT] = destination.XmlFileNameTemplate = XmlFileNameTemplate;
            m_exportTemplateMapper[DIFF_SNAPSHOT] = destination.m_exportTemplateMapper[DIFF_SNAPSHOT] = destination.DiffSnapshotFileNameTemplate = DiffSnapshotFileNameTemplate;
            m_exportTemplateMapper[SSIS_DIFFERENCE_REPORT] = destination.m_exportTemplateMapper[SSIS_DIFFERENCE_REPORT] = destination.SsisDiffReportFileNameTemplate = SsisDiffReportFileNameTemplate;
        }
        /// <summary>
        /// Saves the options in the local application data directory
        /// </summary>
        public virtual void Save() {
            // The template properties are refreshed from the mapper before writing because the
            // mapper itself is XmlIgnore, and only the properties reach the file. A property
            // edited directly, without updating the mapper, is overwritten here. All ten keys must
            // be present in the mapper or this throws KeyNotFoundException.
            UpdateFileNameTemplateOptions();
            // The folder is created first so the file create and the write below cannot fail for a
            // missing directory.
            if (!Directory.Exists(Engine.Core.TemporaryPath)) Directory.CreateDirectory(Engine.Core.TemporaryPath);
            if (!File.Exists(Filename)) {
                // Disposing releases the handle immediately, before the StreamWriter opens the
                // same file.
                File.Create(Filename).Dispose();
            }
            using (var writer = new StreamWriter(Filename)) {
                try {
                    new XmlSerializer(typeof(GuiOptions)).Serialize(writer, this);
                } catch (IOException exc) {
                    Logger.Exception(exc);
                    return;
                }
                finally
                {
                    writer.Close();
                    TelemetryOptionsChanged?.Invoke();
                }
            }
            // The static OptionsChanged is raised only after a write that did not throw.
            if (OptionsChanged != null)
                OptionsChanged(this, EventArgs.Empty);
        }

        protected virtual void UpdateFileNameTemplateOptions()
        {
            SyncScriptFileNameTemplate = m_exportTemplateMapper[SYNC_SCRIPT];
            HtmlReportFileNameTemplate = m_exportTemplateMapper[HTML_REPORT];
            HtmlSimpleReportFileNameTemplate = m_exportTemplateMapper[HTML_SIMPLE_REPORT];
            SourceStructureHtmlFileNameTemplate = m_exportTemplateMapper[HTML_SOURCE_STRUCTURE];
            TargetStructureHtmlFileNameTemplate = m_exportTemplateMapper[HTML_TARGET_STRUCTURE];
            ExcelFileNameTemplate = m_exportTemplateMapper[EXCEL_REPORT];
            SqlScriptFileNameTemplate = m_exportTemplateMapper[SQL_SCRIPT];
            XmlFileNameTemplate = m_exportTemplateMapper[XML_EXPORT];
            DiffSnapshotFileNameTemplate = m_exportTemplateMapper[DIFF_SNAPSHOT];
            SsisDiffReportFileNameTemplate = m_exportTemplateMapper[SSIS_DIFFERENCE_REPORT];
        }

        protected virtual void SetAxEditorsDefaults()
        {
            otherEditorString = new MsSQLEditorOptions().DefaultOtherEditorString;
            otherEditorArguments = BaseEditorOptions.DefaultOtherEditorArgsString;
        }
		/// <summary>
		/// Gets the most recently saved options
		/// </summary>
		public static GuiOptions LastOptions {
			get {
				GuiOptions go = null;
				if (File.Exists(GuiOptionsBase.Filename))
				{
					// LastOptions reads and deserializes the file on every access and does no
					// caching. Callers that need a single shared object use Instance.
					object o = CreateFromFile(typeof(GuiOptions), GuiOptionsBase.Filename, true);
					if (o != null)
					{
						go = (GuiOptions)o;
						// Editor conversion runs only on options read from file. Defaults are
						// stamped with the current version below, so they never go through
						// conversion.
						ConvertEditorSettings(go);
						// The telemetry state is captured only when options come from the file.
						// With defaults it keeps its previous value.
						s_startupTelemetryState = go.TelemetryOn;
					}
				}
				if (go == null)
				{
					go = new GuiOptions();
					go.SetDefaults();
					go.VersionFormat = CURRENT_VERSION;
				}
				return go;
			}
		}

        /// <summary>
        /// Gets the path of the options file of the given product version
        /// </summary>
        private static string GetOptionsPath(string version)
        {
            // If building the path throws, the bare LocalApplicationData folder is returned.
            // File.Exists on a folder is false, so LoadRecentProjectList then returns null.
            // Example result: <LocalApplicationData>\SelsaRen\<ProductName>2014\Options.xml.
            string path = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
            try
            {
                path = Path.Combine(path, "SelsaRen");
                path = Path.Combine(path, ProductInfo.Instance.ProductName + version.ToString(CultureInfo.InvariantCulture));
                path = Path.Combine(path, "Options.xml");
            }
            catch
            {
            }
            return path;
        }

        /// <summary>
        /// Loads the recent projects from the given options file
        /// </summary>
        private static RecentFileList LoadRecentProjectList(string filename)
        {
            // Every failure returns null, including a missing file, bad XML or a failed cast, so
            // the caller can fall through to the next older version.
            if (!File.Exists(filename))
                return null;
            try
            {
                object o = CreateFromFile(typeof(GuiOptions), filename, true);
                if (o != null)
                {
                    GuiOptions options = o as GuiOptions;
                    if (options != null)
                        return options.RecentProjects;
                }
            }
            catch (Exception)
            {
            }
            return null;
        }

        /// <summary>
        /// Gets an instance of the options
        /// </summary>
        public static GuiOptions Instance {
            get {
                // When a provider is registered, its result replaces the cached instance on every
                // access. If it returns null, the instance is built from the options file as
                // though no provider existed.
                if (OnGetInstance != null)
                {
                    _instance = OnGetInstance();
                }
                if (_instance == null)
                {
                    // Outside GUI mode the options file is never read; the instance holds defaults
                    // only.
                    if (CoreProject.IsGuiMode) {
                        // load the most recently used projects
                        RecentFileList recentProjectsPrevVersion = null;
                        // only if there is no current version options file
                        if (!File.Exists(GuiOptionsBase.Filename))
                        {
                            // Older product versions are tried newest first, and the first list
                            // that loads wins. LoadRecentProjectList returns null for a missing or
                            // unreadable file, so the chain moves on to the next older version.
                            recentProjectsPrevVersion = LoadRecentProjectList(GetOptionsPath("2015"));
                            if (recentProjectsPrevVersion == null)
                            {
                                recentProjectsPrevVersion = LoadRecentProjectList(GetOptionsPath("2014"));
                                if (recentProjectsPrevVersion == null)
                                {
                                    recentProjectsPrevVersion = LoadRecentProjectList(GetOptionsPath("2013"));
                                    if (recentProjectsPrevVersion == null)
                                    {
                                        recentProjectsPrevVersion = LoadRecentProjectList(GetOptionsPath("2012"));
                                    }
                                }
                            }
                        }
                        // load the options
                        _instance = LastOptions;
                        // The arguments are converted from brace placeholders to percent
                        // placeholders on every load. A value already converted has no braces
                        // left, so repeating this does nothing. SetDefaults writes the brace form,
                        // so fresh defaults are converted here too. Example: "{filepath1}
                        // {filepath2}" becomes "%filepath1% %filepath2%".
                        _instance.DiffViewerArguments = _instance.DiffViewerArguments.Replace("{filepath1}", "%filepath1%");
                        _instance.DiffViewerArguments = _instance.DiffViewerArguments.Replace("{filepath2}", "%filepath2%");
                        _instance.DiffViewerArguments = _instance.DiffViewerArguments.Replace("{objectname1}", "%objectname1%");
                        _instance.DiffViewerArguments = _instance.DiffViewerArguments.Replace("{objectname2}", "%objectname2%");
                        // This replaces the list that LastOptions produced. That list is the
                        // default one, because no current options file existed when the older
                        // lists were searched.
                        if (recentProjectsPrevVersion != null)
                            _instance.RecentProjects = recentProjectsPrevVersion;
                        // set the compare options
                        Engine.Core.StructureProject.Options.AsXmlString = _instance.LastCoreOptions;
                        // set the db types to file name map
                        try
                        {
                            // The options file is read a second time as raw XML because these
                            // attributes are not applied through normal deserialization. When the
                            // file does not exist, Load throws and the empty catch skips this
                            // whole step.
                            XmlDocument doc = new XmlDocument();
                            // With a null resolver, external entities and DTDs referenced by the
                            // file are not fetched while it loads.
                            doc.XmlResolver = null;
                            doc.Load(GuiOptionsBase.Filename);
                            XmlElement elmMapDbTypeToFileName = doc.DocumentElement["MapDbTypeToFileName"];
                            if (elmMapDbTypeToFileName != null)
                            {
                                foreach (XmlNode node in elmMapDbTypeToFileName.ChildNodes)
                                {
                                    XmlElement elm = node as XmlElement;
                                    if (elm != null)
                                    {
                                        // Only the exact lowercase value "true" counts. "True" or
                                        // "1" leaves the item's extension unchanged.
                                        if (elm.HasAttribute("UseSqlExtension") &&
                                            elm.Attributes["UseSqlExtension"].Value == "true")
                                        {
                                            SqlObjClass? type = null;
                                            try
                                            {
                                                // The parse ignores case. An unknown type name
                                                // throws ArgumentException, which leaves type null
                                                // so the item is skipped. A missing Type attribute
                                                // throws NullReferenceException instead, and the
                                                // outer catch then ends the loop for all remaining
                                                // nodes.
                                                type = (SqlObjClass) Enum.Parse(typeof (SqlObjClass),
                                                    elm.Attributes["Type"].Value, true);
                                            }
                                            catch (ArgumentException)
                                            {
                                                // we could not parse the sql object class from saved Xml options
                                            }
                                            if (type.HasValue)
                                            {
                                                DbTypeToFileNameMapItem mapItem = Engine.Options.Options
                                                    .MapDbTypeToFileName[type.Value];
                                                if (mapItem != null)
                                                {
                                                    // This changes the shared global map entry, not a
                                                    // copy, so the ".sql" extension applies everywhere
                                                    // the map is used.
                                                    mapItem.Extension = ".sql";
                                                }
                                            }
                                        }
                                        else if (elm.HasAttribute("Folder") && elm.HasAttribute("Type"))
                                        {
                                            elm.Attributes["Folder"].Value = elm.Attributes["Folder"].Value.Replace(
                                                "{type}",
                                                elm.Attributes["Type"].Value);
                                        }
                                    }
                                }
                            }
                        }
                        catch
                        {
                        }
                    } else {
                        _instance = new GuiOptions();
                        _instance.SetDefaults();
                        _instance.VersionFormat = CURRENT_VERSION;
                    }
                }
                return _instance;
            }
        }

        /// <summary>
        /// The static instance is never written by XmlSerializer, which serializes instance members
        /// only.
        /// </summary>
        [NonSerialized]
        static GuiOptions _instance = null;
        /// <summary>
        /// Path where a large synchronization script is saved
        /// </summary>
        private string pathToSaveLargeScript = Path.Combine(SelsaRen.Diff.Shared.Engine.Options.Options.GetDefaultWorkingDirectory(), SYNCHRONIZE + GENERAL_DEFAULT_TEMPLATE);
        private string appToShowLargeScript = string.Empty;
        /// <summary>
        /// Indicate that end user can save large script in file
        /// </summary>
        private bool isSaveLargeScript = true;
        /// <summary>
        /// Last db selected for first database in SchemaDifference
        /// </summary>
        private string lastDbInfo1 = String.Empty;
        /// <summary>
        /// Last db selected for secont database in SchemaDifference
        /// </summary>
        private string lastDbInfo2 = String.Empty;
        /// <summary>
        /// Used compare engine options
        /// </summary>
        private string lastCoreOptions;
        /// <summary>
        /// Used options for loading data
        /// </summary>
        private string dataLoadingObjectTypes;
        /// <summary>
        /// Used options for loading structure
        /// </summary>
        private string structureLoadingObjectTypes;
        /// <summary>
        /// Used options for filtering structure
        /// </summary>
        private string structureUsingFilters;
        /// <summary>
        /// Used options for filtering difference type - only for loading structure
        /// </summary>
        private string structureDiffCodesFilter;
        /// <summary>
        /// Last used object patterns
        /// </summary>
        private string lastObjectPatterns;
        /// <summary>
        /// Last used data object selection
        /// </summary>
        private string lastDataObjectSelection;
        /// <summary>
        /// Last used object selection
        /// </summary>
        private string lastObjectSelection;
        /// <summary>
        /// Diff viewer executable path
        /// </summary>
        private string diffViewerExecutable;
        /// <summary>
        /// Diff viewer command line format
        /// </summary>
        private string diffViewerArguments;
        /// <summary>
        /// Indicates if user wants external diff viewer shown in result data difference context menu
        /// </summary>
        private bool showExternalViewerInContextMenu = true;
        /// <summary>
        /// Last used schema difference file
        /// </summary>
        private string lastUsedProjectFolder = "";
        /// <summary>
        /// Last path of saved/loaded script 
        /// </summary>
        private string lastUsedScriptPath = SelsaRen.Diff.Shared.Engine.Options.Options.GetDefaultWorkingDirectory();
        /// <summary>
        /// Last used database export form connection info
        /// </summary>
        private string lastUsedExportFormDbInfo;
        /// <summary>
        /// Last used database export type
        /// </summary>
        private SelsaRen.Diff.Shared.Engine.Db.DiffDataSourceType lastUsedExportType = Engine.Db.DiffDataSourceType.Snapshot;
        /// <summary>
        /// Last used database snapshot file path
        /// </summary>
        private string lastUsedExportSnapshotFolder = SelsaRen.Diff.Shared.Engine.Options.Options.GetDefaultWorkingDirectory();
        /// <summary>
        /// Last used source controll folder
        /// </summary>
        private string lastUsedExportSCFolder = SelsaRen.Diff.Shared.Engine.Options.Options.GetDefaultWorkingDirectory();
        /// <summary>
        /// The diff viewer font size - 12 default
        /// </summary>
        private int diffViewerFontSize = 12;
        /// <summary>
        /// The diff viewer font name - Courier New default
        /// </summary>
        private string diffViewerFontName = "Courier New";
        /// <summary>
        /// The directory used when storing/loading a difference package
        /// </summary>
        private string m_defaultPackageDirectory = SelsaRen.Diff.Shared.Engine.Options.Options.GetDefaultWorkingDirectory();
        /// <summary>
        /// The last used encoding
        /// </summary>
        private string m_encoding = "Unicode";
        private bool m_showScriptDiffView = true;
        private bool m_showObjectFilter = true;
        private bool m_showDiffByType = true;
        /// <summary>
        /// The default export path
        /// </summary>
        private string defaultExportPath = SelsaRen.Diff.Shared.Engine.Options.Options.GetExportDirectory();
        /// <summary>
        /// The default snc script path
        /// </summary>
        private string defaultSyncScriptPath = SelsaRen.Diff.Shared.Engine.Options.Options.GetDefaultWorkingDirectory();
        /// <summary>
        /// The latest synchronization directory used
        /// </summary>
        private string backupSelectionPath = SelsaRen.Diff.Shared.Engine.Options.Options.GetDefaultWorkingDirectory();
        /// <summary>
        /// Last used connection in the source controll export form
        /// </summary>
        private readonly SelsaRen.Common.SC.ScConnectionInfo lastUsedSCConnection = new SelsaRen.Common.SC.ScConnectionInfo();
        /// <summary>
        /// the latest used snapshot path
        /// </summary>
        private string m_lastUsedSnapshotPath = SelsaRen.Diff.Shared.Engine.Options.Options.GetDefaultWorkingDirectory();
        /// <summary>
        /// Indicate display startup dialog form at start up 
        /// </summary>
        private StartupActionType startupAction = StartupActionType.LastOpenedProject;
        private String m_lastShownEditionInfoVersion = "";
        /// <summary>
        /// Indicate displaying warning message about not supported Sql Opertaions from Core engine 
        /// </summary>
        private bool showWarningDialog = true;
        private bool m_showDifferenceFilter = true;
        /// <summary>
        /// The name of the last external color scheme
        /// </summary>
        private string colorSchemeName = "Blue";

        // to remember which groups were expanded in the result data grid
        public List<string> ExpandedGroups = new List<string>();
        public List<string> CollapsedObjectFilterNodes { get; set; } = new List<string>();

        private bool askSaveProjectOnAppClose = true;
        private bool askSaveProjectOnNewOpenProject = true;

        private SelsaRen.Common.SC.ScConnectionInfo[] recentSCConnections;

        /// <summary>
        /// Gets RecentSCConnections
        /// </summary>
        public SelsaRen.Common.SC.ScConnectionInfo[] RecentSCConnections {
            get { return recentSCConnections; }
            set { recentSCConnections = value; }
        }
        /// <summary>
        /// Gets/sets the path where a large script is saved
        /// </summary>
        public string PathToSaveLargeScript {
            get { return pathToSaveLargeScript; }
            set { pathToSaveLargeScript = value; }
        }
        /// <summary>
        /// Gets/sets the application used to show a large script
        /// </summary>
        public string AppToShowLargeScript {
            get { return appToShowLargeScript; }
            set { appToShowLargeScript = value; }
        }
        /// <summary>
        /// Gets/sets whether a large script is saved in a file
        /// </summary>
        public bool IsSaveLargeScript {
            get { return isSaveLargeScript; }
            set { isSaveLargeScript = value; }
        }
        /// <summary>
        /// Gets/sets the lastDbInfo1 property
        /// </summary>
        public string LastDbInfo1 {
            get { return lastDbInfo1; }
            set { lastDbInfo1 = value; }
        }
        /// <summary>
        /// Gets/sets the lastDbInfo2 property
        /// </summary>
        public string LastDbInfo2 {
            get { return lastDbInfo2; }
            set { lastDbInfo2 = value; }
        }
        /// <summary>
        /// Gets/sets the lastcoreoptions property
        /// </summary>
        public string LastCoreOptions {
            get { return lastCoreOptions; }
            set { lastCoreOptions = value; }
        }
        /// <summary>
        /// Gets/sets the dataloadingobjecttypes property
        /// </summary>
        public string DataLoadingObjectTypes {
            get { return dataLoadingObjectTypes; }
            set { dataLoadingObjectTypes = value; }
        }
        /// <summary>
        /// Gets/sets the structureloadingobjecttypes property
        /// </summary>
        public string StructureLoadingObjectTypes {
            get { return structureLoadingObjectTypes; }
            set { structureLoadingObjectTypes = value; }
        }
        /// <summary>
        /// Gets/sets the structureusingfilters property
        /// </summary>
        public string StructureUsingFilters {
            get { return structureUsingFilters; }
            set { structureUsingFilters = value; }
        }
        /// <summary>
        /// Gets/sets the structureDiffCodesFilter property
        /// </summary>
        public string StructureDiffCodesFilter {
            get { return structureDiffCodesFilter; }
            set { structureDiffCodesFilter = value; }
        }
        /// <summary>
        /// Gets/sets the lastObjectPatterns property
        /// </summary>
        public string LastObjectPatterns {
            get { return lastObjectPatterns; }
            set { lastObjectPatterns = value; }
        }
        /// <summary>
        /// Gets/sets the lastDataObject property
        /// </summary>
        public string LastDataObjectSelection {
            get { return lastDataObjectSelection; }
            set { lastDataObjectSelection = value; }
        }
        /// <summary>
        /// Gets/sets the last object selection property
        /// </summary>
        public string LastObjectSelection {
            get { return lastObjectSelection; }
            set { lastObjectSelection = value; }
        }
        /// <summary>
        /// Gets/sets the DiffViewerExecutable property
        /// </summary>
        public string DiffViewerExecutable {
            get { return diffViewerExecutable; }
            set { diffViewerExecutable = value; }
        }
        /// <summary>
        /// Gets/sets the DiffViewerArguments property
        /// </summary>
        public string DiffViewerArguments {
            get { return diffViewerArguments; }
            set { diffViewerArguments = value; }
        }
        /// <summary>
        /// Gets/sets the ShowExternalViewerInContextMenu property
        /// </summary>
        public bool ShowExternalViewerInContextMenu {
            get { return showExternalViewerInContextMenu; }
            set { showExternalViewerInContextMenu = value; }
        }
        /// <summary>
        /// Gets/sets the lastUsedSDPath property
        /// </summary>
        public string LastUsedProjectFolder {
            get { return lastUsedProjectFolder; }
            set { lastUsedProjectFolder = value; }
        }
        /// <summary>
        /// Gets/sets the lastUsedSDPath property
        /// </summary>
        public string LastUsedScriptPath {
            get { return lastUsedScriptPath; }
            set { lastUsedScriptPath = value; }
        }
        /// <summary>
        /// Gets/sets the LastUsedExportFormDbInfo property
        /// </summary>
        public string LastUsedExportFormDbInfo {
            get { return lastUsedExportFormDbInfo; }
            set { lastUsedExportFormDbInfo = value;}
        }
        /// <summary>
        /// Gets/sets the LastUsedExportType property
        /// </summary>
        public SelsaRen.Diff.Shared.Engine.Db.DiffDataSourceType LastUsedExportType
        {
            get { return lastUsedExportType; }
            set { lastUsedExportType = value; }
        }
        /// <summary>
        /// Gets/sets the LastUsedExportSnapshotFolder property
        /// </summary>
        public string LastUsedExportSnapshotFolder {
            get { return lastUsedExportSnapshotFolder; }
            set { lastUsedExportSnapshotFolder = value; }
        }
        /// <summary>
        /// Gets/sets the LastUsedExportSCFolder property
        /// </summary>
        public string LastUsedExportSCFolder {
            get { return lastUsedExportSCFolder; }
            set { lastUsedExportSCFolder = value; }
        }
        /// <summary>
        /// Gets/sets diff viewer font size
        /// </summary>
        public int DiffViewerFontSize {
            get { return diffViewerFontSize; }
            set {
                diffViewerFontSize = value;
            }
        }
        /// <summary>
        /// Gets/sets the diff viewer font name
        /// </summary>
        public string DiffViewerFontName {
            get { return diffViewerFontName; }
            set {
                diffViewerFontName = value;
            }
        }
        /// <summary>
        /// Gets or sets the default directory where the difference packages are saved and loaded
        /// </summary>
        public string DefaultPackageDirectory {
            get { return m_defaultPackageDirectory; }
            set { m_defaultPackageDirectory = value; }
        }
        /// <summary>
        /// Gets or the latest used encoding
        /// </summary>
        public string Encoding {
            get { return m_encoding; }
            set { m_encoding = value; }
        }
        /// <summary>
        /// Gets/sets the m_showScriptDiffView property
        /// </summary>
        public bool ShowScriptDiffView {
            get { return m_showScriptDiffView; }
            set { m_showScriptDiffView = value; }
        }
        /// <summary>
        /// Gets/sets the m_showObjectFilter property
        /// </summary>
        public bool ShowObjectFilter {
            get { return m_showObjectFilter; }
            set { m_showObjectFilter = value; }
        }
        /// <summary>
        /// Gets/sets the showDiffByType property
        /// </summary>
        public bool ShowDiffByType {
            get { return m_showDiffByType; }
            set { m_showDiffByType = value; }
        }

        public AxDiffGrid.GroupView CurrentGroupView { get; set; }
        public AxDiffGrid.ViewMode CurrentViewMode { get; set; }
        /// <summary>
        /// Gets/sets the default sync script path
        /// </summary>
        public virtual string DefaultExportPath {
            get { return defaultExportPath; }
            set { defaultExportPath = value; }
        }
        /// <summary>
        /// Gets/sets the default sync script path
        /// </summary>
        public string DefaultSyncScriptPath {
            get { return defaultSyncScriptPath; }
            set { defaultSyncScriptPath = value; }
        }
        /// <summary>
        /// Gets/sets the recalled synchronization script directory
        /// </summary>
        public string BackupSelectionPath {
            get { return backupSelectionPath; }
            set { backupSelectionPath = value; }
        }

        private string defaultSyncScriptFileName;
        /// <summary>
        /// Gets or sets the default batch file name
        /// </summary>
        public string DefaultSyncScriptFileName {
            get { return defaultSyncScriptFileName; }
            set { defaultSyncScriptFileName = value; }
        }
        /// <summary>
        /// Gets or sets the last used snapshot path
        /// </summary>
        public string LastUsedSnapshotPath {
            get { return m_lastUsedSnapshotPath; }
            set { m_lastUsedSnapshotPath = value; }
        }
        /// <summary>
        /// Constructor for GuiOptions
        /// </summary>
        public GuiOptions() {
            // DefaultExportPath is virtual. A derived override runs here before the derived
            // constructor body, so it must not depend on fields that constructor sets.
            LastUsedExportSnapshotFolder = DefaultExportPath;
            LastUsedExportSCFolder = DefaultExportPath;
            
            m_exportTemplateMapper = GetDefaultTemplateMapper();

            // Telemetry defaults to on. A deserialized file overwrites this value afterwards.
            TelemetryOn = true;
        }

        /// <summary>
        /// COMPARISON_SUMMARY, EXECUTABLE_INSTALLER, CSHARP_SOLUTION and AUTOMATION_SCRIPT exist
        /// only in this map; they have no saved property.
        /// </summary>
        protected virtual Dictionary<string, string> GetDefaultTemplateMapper()
        {
            return new Dictionary<string, string>
            {
                {SYNC_SCRIPT, String.Format("Synchronize{0}", GENERAL_DEFAULT_TEMPLATE)},
                {HTML_REPORT, String.Format("SchemaDifference{0}", GENERAL_DEFAULT_TEMPLATE)},
                {HTML_SIMPLE_REPORT, String.Format("SchemaDifference{0}", GENERAL_DEFAULT_TEMPLATE)},
                {HTML_SOURCE_STRUCTURE, String.Format("SourceStructure{0}", GENERAL_DEFAULT_TEMPLATE)},
                {HTML_TARGET_STRUCTURE, String.Format("DestinationStructure{0}", GENERAL_DEFAULT_TEMPLATE)},
                {EXCEL_REPORT, String.Format("SchemaDifference{0}", GENERAL_DEFAULT_TEMPLATE)},
                {SQL_SCRIPT, String.Format("ComparisonResults{0}", GENERAL_DEFAULT_TEMPLATE)},
                {XML_EXPORT, String.Format("SchemaDifference{0}", GENERAL_DEFAULT_TEMPLATE)},
                {COMPARISON_SUMMARY, String.Format("ComparisonSummary{0}", GENERAL_DEFAULT_TEMPLATE)},
                {EXECUTABLE_INSTALLER, String.Format("{0}{1}", SYNCHRONIZE, GENERAL_DEFAULT_TEMPLATE)},
                {CSHARP_SOLUTION, String.Format("{0}{1}", SYNCHRONIZE, GENERAL_DEFAULT_TEMPLATE)},
                {DIFF_SNAPSHOT, String.Format("{0}{1}", DIFF_SNAPSHOT_OSTRUCTURE, GENERAL_DEFAULT_TEMPLATE)},
                {AUTOMATION_SCRIPT, String.Format("{0}{1}", AUTOMATION_SCRIPT_TEMPLATE, GENERAL_DEFAULT_TEMPLATE)},
                {SSIS_DIFFERENCE_REPORT, String.Format("{0}{1}", SSIS_DIFFERENCE_REPORT_OSTRUCTURE, GENERAL_DEFAULT_TEMPLATE)}
            };
            
        }

        /// <summary>
        /// Saves options for updater 
        /// </summary>
        public void SaveUpdaterOptions()
        {
        }

        /// <summary>
        /// These strings are the keys of the mapper. Renaming one makes the lookups in
        /// UpdateFileNameTemplateOptions throw until GetDefaultTemplateMapper uses the new key.
        /// </summary>
        protected internal const String SYNC_SCRIPT = "Synchronization script";
        protected internal const String HTML_REPORT = "HTML interactive report";
        protected internal const String HTML_SIMPLE_REPORT = "HTML simple report";
        protected internal const String XML_EXPORT = "XML export";
        protected internal const String EXCEL_REPORT = "Excel report";
        protected internal const String HTML_SOURCE_STRUCTURE = "HTML source structure report";
        protected internal const String HTML_TARGET_STRUCTURE = "HTML destination structure report";
        internal const String DIFF_SNAPSHOT = "Differential snapshot";
        protected internal const String SQL_SCRIPT = "SQL script";
        internal const String SSIS_DIFFERENCE_REPORT = "SSIS difference report";
        protected internal const String COMPARISON_SUMMARY = "Comparison summary";
        protected internal const String COMPARISON_SUMMARY_TEMPLATE = "ComparisonSummary";
        internal const String EXECUTABLE_INSTALLER = "Executable installer";
        internal const String CSHARP_SOLUTION = "C# solution";
        protected internal const String AUTOMATION_SCRIPT = "Automation script";
        /// <summary>
        /// Appended to each base name. Example: the sync script default becomes
        /// "Synchronize_%date%_%time%".
        /// </summary>
        protected const String GENERAL_DEFAULT_TEMPLATE = "_%date%_%time%";
        protected const string SYNCHRONIZE = "Synchronize";
        protected const string SCHEMA_DIFFERENCE = "SchemaDifference";
        protected const string SOURCE_STRUCTURE = "SourceStructure";
        protected const string DESTINATION_STRUCTURE = "DestinationStructure";
        private const string DIFF_SNAPSHOT_OSTRUCTURE = "DiffSnapshot";
        protected const string COMPARISON_RESULTS = "ComparisonResults";
        private const string SSIS_DIFFERENCE_REPORT_OSTRUCTURE = "SSISDifferenceReport";
        protected const string AUTOMATION_SCRIPT_TEMPLATE = "AutomationScript";

        /// <summary>
        /// Maps the export types to their file name templates
        /// </summary>
        [XmlIgnore]
        public Dictionary<string, string> ExportTemplateMapper {
            get { return m_exportTemplateMapper; }
            set { m_exportTemplateMapper = value; }
        }

        /// <summary>
        /// This string form is the one serialized, because CurrentEditorType is XmlIgnore. Null or
        /// empty selects SELSAREN. An unknown name throws ArgumentException, and the match is
        /// case-sensitive.
        /// </summary>
        public string CurrentEditorTypeAsString {
			get {
				return CurrentEditorType.ToString();
			}
			set {
				if (String.IsNullOrEmpty(value)) 
                    CurrentEditorType = SelsaRen.Common.Editor.EditorType.SELSAREN;
                else
                    CurrentEditorType =
                        (SelsaRen.Common.Editor.EditorType) Enum.Parse(typeof (SelsaRen.Common.Editor.EditorType), value);
            }
		}

        /// <summary>
        /// Hidden from XML; the enum round-trips through its string form instead.
        /// </summary>
        [XmlIgnore]
        public SelsaRen.Common.Editor.EditorType CurrentEditorType
        {
            get { return m_scriptEditor; }
            set { m_scriptEditor = value; }
        }
        /// <summary>
        /// Gets or sets the value indicating if the updater runs at application startup
        /// </summary>
        public bool CheckForUpdatesAtStartup
        {
            get; 
            set;
        }

        public bool ShowPatches
        {
            get; 
            set;
        }

        public bool DontShowRenewal
        {
            get; 
            set;
        }
        /// <summary>
        /// Gets/sets the last used script editor string
        /// </summary>
        public String OtherEditorString {
            get { return otherEditorString; }
            set { otherEditorString = value; }
        }
        /// <summary>
        /// Gets/sets the last used script editor arguments string
        /// </summary>
        public String OtherEditorArguments {
            get { return otherEditorArguments; }
            set { otherEditorArguments = value; }
        }

		private bool showDefaultQualification;

	    public bool ShowDefaultQualification
	    {
	        get { return showDefaultQualification; }
	        set { showDefaultQualification = value; }
	    }

        /// <summary>
        /// This wraps a static global map. Deserializing any GuiOptions object replaces the map
        /// shared by the engine.
        /// </summary>
        public SelsaRen.Common.SC.DbTypeToFileNameMap MapDbTypeToFileName
        {
            get { return SelsaRen.Diff.Shared.Engine.Options.Options.MapDbTypeToFileName; }
            set { SelsaRen.Diff.Shared.Engine.Options.Options.MapDbTypeToFileName = value; }
        }

        public virtual string DefaultOptions {
            get { return SelsaRen.Diff.Shared.Engine.Options.Options.DefaultOptions.OptionsToXml(); }
            set
            {
                // Null restores the engine defaults instead of parsing.
                if (value != null)
                    SelsaRen.Diff.Shared.Engine.Options.Options.DefaultOptions.OptionsFromXml(value);
                else
                    SelsaRen.Diff.Shared.Engine.Options.Options.DefaultOptions.SetDefaults();
            }
        }

        /// <summary>
        /// Gets or sets UseHeader
        /// </summary>
        static private bool s_useHeader = false;
        /// <summary>
        /// The backing field is static, so every GuiOptions instance shares one value.
        /// </summary>
        public bool UseHeader {
            get { return s_useHeader; }
            set { s_useHeader = value; }
        }
        /// <summary>
        /// Author, Legal and UseHeaderDateTime live in the current project options, not in this
        /// object.
        /// </summary>
        public String Author {
            get { return Commons.CurrentProjectOptions.Author; }
            set { Commons.CurrentProjectOptions.Author = value; }
        }
        public String Legal {
            get { return Commons.CurrentProjectOptions.Legal; }
            set { Commons.CurrentProjectOptions.Legal = value; }
        }
        public bool UseHeaderDateTime {
            get { return Commons.CurrentProjectOptions.UseHeaderDateTime; }
            set { Commons.CurrentProjectOptions.UseHeaderDateTime = value; }
        }
        /// <summary>
        /// Gets or sets ShowSystemDatabase
        /// </summary>
        private bool showSystemDatabase;
        public bool ShowSystemDatabase {
            get { return showSystemDatabase; }
            set { showSystemDatabase = value; }
        }
        /// <summary>
        /// Gets or sets IgnoreCompOptionsWhenViewDDL
        /// </summary>
        private bool ignoreCompOptionsWhenViewDDL;
        public bool IgnoreCompOptionsWhenViewDDL {
            get { return ignoreCompOptionsWhenViewDDL; }
            // The setter also pushes the value into the structure project options, including
            // during deserialization.
            set { ignoreCompOptionsWhenViewDDL = value; SelsaRen.Diff.Shared.Engine.Core.StructureProject.Options.CommonGeneral.IgnoreOptions = value; }
        }
        /// <summary>
        /// Gets or sets StartupAction
        /// </summary>
        public StartupActionType StartupAction {
            get { return startupAction; }
            set { startupAction = value; }
        }
        /// <summary>
        /// Gets or sets ShowWizardOnStartup
        /// </summary>
        [XmlIgnore]
        public bool ShowWizardOnStartup {
            // Setting false selects None, so a previous LastOpenedProject choice is lost as well.
            get { return startupAction == StartupActionType.ShowWizard; }
            set {
                startupAction = value ? StartupActionType.ShowWizard : StartupActionType.None; 
            }
        }
        /// <summary>
        /// Gets or sets the latest version where user has seen the edition differences dialog 
        /// </summary>
        public String LastShownEditionInfoVersion {
            get { return m_lastShownEditionInfoVersion; }
            set { m_lastShownEditionInfoVersion = value; }
        }
        /// <summary>
        /// Gets or sets ShowWarningDialog
        /// </summary>
        public bool ShowWarningDialog {
            get { return showWarningDialog; }
            set { showWarningDialog = value; }
        }
        /// <summary>
        /// Gets or sets ShowDifferneceFilter
        /// </summary>
        public bool ShowDifferenceFilter {
            get { return m_showDifferenceFilter; }
            set { m_showDifferenceFilter = value;}
        }
        /// <summary>
        /// Gets or sets SoundNotification configuration options
        /// </summary>
        private SelsaRen.Diff.Shared.UI.Controls.SoundNotificationAction m_soundNotification;
        public SelsaRen.Diff.Shared.UI.Controls.SoundNotificationAction SoundNotification {
            get { return m_soundNotification; }
            set { m_soundNotification = value; }
        }
        /// <summary>
        /// Gets or sets SyncScriptFileNameTemplate
        /// </summary>
        private string m_syncScriptFileNameTemplate;
        public string SyncScriptFileNameTemplate {
            get { return m_syncScriptFileNameTemplate; }
            set { m_syncScriptFileNameTemplate = value; }
        }
        /// <summary>
        /// Gets or sets HtmlReportFileNameTemplate
        /// </summary>
        private string m_htmlReportFileNameTemplate;
        public string HtmlReportFileNameTemplate {
            get { return m_htmlReportFileNameTemplate; }
            set { m_htmlReportFileNameTemplate = value; }
        }
        /// <summary>
        /// Gets or sets HtmlSimpleReportFileNameTemplate
        /// </summary>
        private string m_htmlSimpleReportFileNameTemplate;
        public string HtmlSimpleReportFileNameTemplate {
            get { return m_htmlSimpleReportFileNameTemplate; }
            set { m_htmlSimpleReportFileNameTemplate = value; }
        }
        /// <summary>
        /// Gets or sets the m_isHtmlSource
        /// </summary>
        private bool m_isHtmlSource;
        public bool IsHtmlSource {
            get { return m_isHtmlSource; }
            set { m_isHtmlSource = value; }
        }
        /// <summary>
        /// Gets or sets XmlFileNameTemplate
        /// </summary>
        private string m_xmlFileNameTemplate;
        public string XmlFileNameTemplate {
            get { return m_xmlFileNameTemplate; }
            set { m_xmlFileNameTemplate = value; }
        }
        /// <summary>
        /// Gets or sets ExcelFileNameTemplate
        /// </summary>
        private string m_excelFileNameTemplate;
        public string ExcelFileNameTemplate {
            get { return m_excelFileNameTemplate;}
            set { m_excelFileNameTemplate = value;}
        }
        /// <summary>
        /// Gets or sets SourceStructureHtmlFileNameTemplate
        /// </summary>
        private string m_sourceStructureHtmlFileNameTemplate;
        public string SourceStructureHtmlFileNameTemplate {
            get { return m_sourceStructureHtmlFileNameTemplate; }
            set { m_sourceStructureHtmlFileNameTemplate = value; }
        }
        /// <summary>
        /// Gets or sets TargetStructureHtmlFileNameTemplate
        /// </summary>
        private string m_targetStructureHtmlFileNameTemplate;
        public string TargetStructureHtmlFileNameTemplate {
            get { return m_targetStructureHtmlFileNameTemplate; }
            set { m_targetStructureHtmlFileNameTemplate = value; }
        }
		/// <summary>
		/// Gets or sets SqlScriptFileNameTemplate
		/// </summary>
		private string m_sqlScriptFileNameTemplate;
		public string SqlScriptFileNameTemplate {
			get { return m_sqlScriptFileNameTemplate; }
			set { m_sqlScriptFileNameTemplate = value; }
		}
        /// <summary>
        /// Gets or sets DiffSnapshotFileNameTemplate
        /// </summary>
        private string m_diffSnapshotFileNameTemplate;
        public string DiffSnapshotFileNameTemplate {
            get { return m_diffSnapshotFileNameTemplate; }
            set { m_diffSnapshotFileNameTemplate = value; }
        }
        /// <summary>
        /// Gets or sets SsisDiffReportFileNameTemplate
        /// </summary>
        private string m_ssisDiffReportFileNameTemplate;
        public string SsisDiffReportFileNameTemplate {
            get { return m_ssisDiffReportFileNameTemplate; }
            set { m_ssisDiffReportFileNameTemplate = value; }
        }

        /// <summary>
        /// Gets or sets AskSaveProjectOnAppClose
        /// </summary>
        [XmlIgnore]
        public bool AskSaveProjectOnAppClose {
            get { return askSaveProjectOnAppClose; }
            set { askSaveProjectOnAppClose = value; }
        }

        /// <summary>
        /// Gets or sets AskSaveProjectOnWizardClose
        /// </summary>
        private bool askSaveProjectOnWizardClose;
        [XmlIgnore]
        public bool AskSaveProjectOnWizardClose {
            get { return true; }
            set { askSaveProjectOnWizardClose = value; }
        }
        /// <summary>
        /// Gets or sets AskSaveProjectOnNewOpenProject
        /// </summary>
        [XmlIgnore]
        public bool AskSaveProjectOnNewOpenProject {
            get { return askSaveProjectOnNewOpenProject; }
            set { askSaveProjectOnNewOpenProject = value; }
        }
        /// <summary>
        /// Gets/sets LastUsedSCConnection
        /// </summary>
        public SelsaRen.Common.SC.ScConnectionInfo LastUsedSCConnection {
            get {
                // A fresh copy is returned, so edits to it never reach the stored connection.
                // Assigning null resets the stored connection instead.
                var newConn = new ScConnectionInfo();
                newConn.Init(lastUsedSCConnection, false, false);
                return newConn;
            }
            set {
                if (value == null) 
                    lastUsedSCConnection.Reset();
                else
                    lastUsedSCConnection.Init(value, false, false);
            }
        }

        private bool viewWhiteSpacesInWinCmp;

        /// <summary>
        /// Whether to the view whitespaces option should be set in the WinDiff form
        /// </summary>
        [DefaultValue(false)]
        public bool ViewWhiteSpacesInWinCmp
        {
            get { return viewWhiteSpacesInWinCmp; }
            set { viewWhiteSpacesInWinCmp = value; }
        }
    }
}
