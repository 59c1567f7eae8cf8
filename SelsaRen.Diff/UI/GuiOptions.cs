/*
 * Holds the user-level settings of the diff application's GUI and saves them as one XML file
 * through XmlSerializer. XmlSerializer writes the public read-write properties and fields that are
 * not marked XmlIgnore. The static Instance property builds one shared object. In GUI mode it
 * loads the file through LastOptions, upgrades the editor settings, rewrites the diff viewer
 * placeholders, and pushes loaded values into engine-wide state; outside GUI mode it uses
 * defaults. Several properties hold nothing themselves and forward to shared project or engine
 * objects, so loading the file changes those too. Export file-name templates live in a dictionary
 * keyed by export kind, and SaveGuiOptions copies them into ten serializable string properties
 * before writing and then raises OptionsChanged.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;
using SelsaRen.Diff.Properties;
using SelsaRen.Common.UI;
using SelsaRen.Common.Scripting;
using SelsaRen.Common.UI.Forms;
using SelsaRen.Common.UI.Controls;
using SelsaRen.Common.Logging;
using SelsaRen.Diff.UI.Controls;
using SelsaRen.Diff.UI.Controls.MainGrid;
using System.Globalization;
using SelsaRen.Common.Editor;
using SelsaRen.Common.Misc;
using SelsaRen.Common.SC;

namespace SelsaRen.Diff.UI
{
    /// <summary>
    /// Filename, VersionFormat, CreateFromFile and the base SetDefaults and Copy are not declared
    /// here, so they come from GuiOptionsBase or its ancestors. XmlSerializer ignores the
    /// Serializable attribute, so the XML file written by SaveGuiOptions does not depend on it.
    /// </summary>
    [Serializable()]
    public class GuiOptions : GuiOptionsBase, IEditorOptions, IUpdaterOptions, IThemeOptions
    {
        /// <summary>
        /// Format number stamped into each loaded or default object. ConvertEditorSettings upgrades
        /// any object whose VersionFormat is lower, so raising this number makes files saved under
        /// the old number go through the editor-string split once more on their next load.
        /// </summary>
        private const int CURRENT_VERSION = 1;
        /// <summary>
        /// Readonly, so the list object is never replaced. SetRecentFolders and the RecentFolders
        /// setter both clear it and refill it in place.
        /// </summary>
        private readonly List<string> recentFolders = new List<string>();
        /// <summary>
        /// Same value that SetDefaults assigns, so an object built by XmlSerializer and one reset
        /// by SetDefaults start with the same scheme.
        /// </summary>
        private string m_colorSchemeName = "Blue";

        /// <summary>
        /// Starts as the default working directory joined with Synchronize_%date%_%time%. The
        /// %date% and %time% tokens stay in the string literally here.
        /// </summary>
        private string pathToSaveLargeScript =
                    System.IO.Path.Combine(
                        SelsaRen.Diff.Engine.Options.Options.GetDefaultWorkingDirectory(), string.Format("{0}{1}", SYNCHRONIZE, GENERAL_DEFAULT_TEMPLATE));
        //windows command and its arguments
        private string appToShowLargeScript = string.Empty;

        private bool isSaveLargeScript = true;
        private string lastDbInfo1 = string.Empty;
        private string lastDbInfo2 = string.Empty;

        /// <summary>
        /// Backing field for CurrentEditorType, EditorName and the IsOtherEditor and
        /// IsSelsaRenEditor checks. Being private, it reaches the file only through
        /// CurrentEditorTypeAsString.
        /// </summary>
        private SelsaRen.Common.Editor.EditorType m_scriptEditor;

        private bool showSystemDatabase;
        private bool showExternalViewerInContextMenu = true;
        private string diffViewerExecutable;
        private string diffViewerArguments;

        /// <summary>
        /// Holds the string that Instance hands to StructureProject.Options.AsXmlString right after
        /// the options are loaded.
        /// </summary>
        private string lastCoreOptions;
        private string dataLoadingObjectTypes;
        private string structureLoadingObjectTypes;
        private string structureUsingFilters;
        private string structureDiffCodesFilter;
        private string lastObjectPatterns;
        private string lastDataObjectSelection;
        private string lastObjectSelection;
        private string lastUsedExportFormDbInfo;

        private string otherEditorString;
        private string otherEditorArguments;
        private string selectedFolder;
        private string lastUsedProjectFolder = "";
        /// <summary>
        /// Static, so every instance shares it, and XmlSerializer skips it because it skips static
        /// members. Each process therefore starts from the default working directory again.
        /// </summary>
        static string packageAddFolder = Engine.Options.Options.GetDefaultWorkingDirectory();
        private string lastUsedScriptPath = SelsaRen.Diff.Engine.Options.Options.GetDefaultWorkingDirectory();
        /// <summary>
        /// Static like packageAddFolder: shared by all instances, not written to the options file,
        /// and reset to the default working directory at type initialization.
        /// </summary>
        static string projectFolder = Engine.Options.Options.GetDefaultWorkingDirectory();
        /// <summary>
        /// Stays null until the RecentProjects getter first creates it or a setter stores a list.
        /// </summary>
        private SelsaRen.Common.UI.RecentFileList recentProjects;

        /// <summary>
        /// Snapshot is the starting export source until a loaded file or a caller changes it.
        /// </summary>
        private SelsaRen.Diff.Engine.Db.DiffDataSourceType lastUsedExportType = Engine.Db.DiffDataSourceType.Snapshot;
        private string lastUsedExportSnapshotFolder = SelsaRen.Diff.Engine.Options.Options.GetDefaultWorkingDirectory();
        private string lastUsedExportSCFolder = SelsaRen.Diff.Engine.Options.Options.GetDefaultWorkingDirectory();

        /// <summary>
        /// These font defaults match the values SetDefaults assigns, so both paths produce a
        /// 12-point Courier New viewer font.
        /// </summary>
        private int diffViewerFontSize = 12;
        private string diffViewerFontName = "Courier New";
        private string m_defaultPackageDirectory = SelsaRen.Diff.Engine.Options.Options.GetDefaultWorkingDirectory();
        private string m_encoding = "Unicode";

        private bool m_showScriptDiffView = true;
        private bool m_showObjectFilter = true;
        private bool m_showDiffByType = true;
        private string m_theme;

        /// <summary>
        /// Public field, so XmlSerializer writes and reads it directly as a list of strings.
        /// </summary>
        public List<string> ExpandedGroups = new List<string>();
        public List<string> CollapsedObjectFilterNodes { get; set; } = new List<string> ();

        /// <summary>
        /// The initializer gives LastOpenedProject, but SetDefaults switches this to ShowWizard. An
        /// object reset to defaults therefore starts with the wizard, while one built only by the
        /// constructor does not.
        /// </summary>
        private StartupActionType startupAction = StartupActionType.LastOpenedProject;
        private string m_lastShownEditionInfoVersion = "";

        /// <summary>
        /// Static, so handlers stay attached across instances, and XmlSerializer does not write it.
        /// SaveGuiOptions invokes it after a successful write.
        /// </summary>
        public static EventHandler OptionsChanged;

        #region Constants

        /// <summary>
        /// Display names of the export kinds. They also serve as the keys of
        /// m_exportTemplateMapper, so changing a text here changes the key that every lookup and
        /// Copy uses.
        /// </summary>
        internal const string SYNC_SCRIPT = "Synchronization script";
        internal const string HTML_REPORT = "HTML interactive report";
        internal const string HTML_SIMPLE_REPORT = "HTML simple report";
        internal const string XML_EXPORT = "XML export";
        internal const string EXCEL_REPORT = "Excel report";
        internal const string HTML_SOURCE_STRUCTURE = "HTML source structure report";
        internal const string HTML_TARGET_STRUCTURE = "HTML destination structure report";
        internal const string DIFF_SNAPSHOT = "Differential snapshot";
        internal const string SQL_SCRIPT = "SQL script";
        internal const string SSIS_DIFFERENCE_REPORT = "SSIS difference report";
        internal const string COMPARISON_SUMMARY = "Comparison summary";
        internal const string COMPARISON_SUMMARY_TEMPLATE = "ComparisonSummary";
        internal const string EXECUTABLE_INSTALLER = "Executable installer";
        internal const string CSHARP_SOLUTION = "C# solution";
        internal const string AUTOMATION_SCRIPT = "Automation script";

        /// <summary>
        /// Suffix appended to each template base name. For example, SYNCHRONIZE followed by this
        /// gives Synchronize_%date%_%time%.
        /// </summary>
        private const string GENERAL_DEFAULT_TEMPLATE = "_%date%_%time%";

        //file template name parameters
        private const string SYNCHRONIZE = "Synchronize";
        /// <summary>
        /// Base names combined with GENERAL_DEFAULT_TEMPLATE in GetDefaultTemplateMapper. Several
        /// export kinds reuse the same base name.
        /// </summary>
        private const string SCHEMA_DIFFERENCE = "SchemaDifference";
        private const string SOURCE_STRUCTURE = "SourceStructure";
        private const string DESTINATION_STRUCTURE = "DestinationStructure";
        private const string DIFFERENTIAL_SNAPSHOT = "DiffSnapshot";
        private const string COMPARISON_RESULTS = "ComparisonResults";
        private const string SSIS_DIFFERENCE_REPORT_TEMPLATE = "SSISDifferenceReport";
        private const string AUTOMATION_SCRIPT_TEMPLATE = "AutomationScript";

        #endregion

        /// <summary>
        /// Upgrades a freshly loaded object in place. The split is attempted only for objects older
        /// than CURRENT_VERSION, because the &amp;&amp; short-circuits. When SplitCmdLine returns
        /// true, its path output replaces OtherEditorString and its argument output, trimmed,
        /// becomes OtherEditorArguments; when it returns false, both strings stay as loaded. The
        /// version is stamped afterwards in every case, so a later save records the new format and
        /// the split is not repeated.
        /// </summary>
        protected static void ConvertEditorSettings(GuiOptions go)
        {
            string path;
            string arguments;
            if (go.VersionFormat < CURRENT_VERSION && StrUtils.SplitCmdLine(go.OtherEditorString, out path, out arguments))
            {
                go.OtherEditorString = path;
                go.OtherEditorArguments = arguments.Trim();
            }

            go.VersionFormat = CURRENT_VERSION;
        }

        /// <summary>
        /// Returns the enum member's name, for example SELSAREN_EDITOR after SetDefaults.
        /// </summary>
        public string EditorName
        {
            get
            {
                return m_scriptEditor.ToString();
            }

        }

        /// <summary>
        /// A static property, so the serializer neither saves nor restores it; it mirrors the
        /// static field for the whole process.
        /// </summary>
        public static string PackageAddFolder
        {
            get { return packageAddFolder; }
            set { packageAddFolder = value; }
        }

        public static string ProjectFolder
        {
            get { return projectFolder; }
            set { projectFolder = value; }
        }

        public string SelectedFolder
        {
            get { return selectedFolder; }
            set { selectedFolder = value; }
        }

        /// <summary>
        /// Replaces the contents rather than the list, keeping the readonly field valid. Any
        /// enumerable can be passed; a null argument makes AddRange throw after the list has
        /// already been cleared.
        /// </summary>
        internal void SetRecentFolders(IEnumerable<string> folders)
        {
            recentFolders.Clear();
            recentFolders.AddRange(folders);
        }

        /// <summary>
        /// The getter returns a new array from ToArray, so editing that array leaves the stored
        /// folders unchanged. The setter treats null as an empty list. XmlSerializer saves and
        /// restores the folders through this array property.
        /// </summary>
        public string[] RecentFolders
        {
            get { return recentFolders.ToArray(); }
            set
            {
                recentFolders.Clear();
                if (value != null) recentFolders.AddRange(value);
            }
        }

        /// <summary>
        /// Removes every entry whose FilePath does not name an existing file at the moment of the
        /// call, checking each one with File.Exists.
        /// </summary>
        private static void CheckRecentProjects(SelsaRen.Common.UI.RecentFileList recentProjects)
        {
            foreach (var file in recentProjects.GetArraySortedByPin())
            {
                if (!File.Exists(file.FilePath))
                {
                    recentProjects.Remove(file.FilePath);
                }
            }
        }
        /// <summary>
        /// The first read creates an empty list; every later read prunes entries whose files are
        /// gone, so each get touches the file system, including the get XmlSerializer performs
        /// while saving. Because a missing list is always created, the getter never returns null,
        /// even right after the setter stored null.
        /// </summary>
        public SelsaRen.Common.UI.RecentFileList RecentProjects
        {
            get
            {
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
        /// True only when CurrentEditorType is OTHER_EDITOR; IsSelsaRenEditor below works the same
        /// way for SELSAREN_EDITOR.
        /// </summary>
        public bool IsOtherEditor
        {
            get
            {
                return CurrentEditorType == EditorType.OTHER_EDITOR;
            }
        }
        public bool IsSelsaRenEditor
        {
            get
            {
                return CurrentEditorType == EditorType.SELSAREN_EDITOR;
            }
        }

        // GUI - Theme
        public string Theme
        {
            // Null until SetDefaults fills it from Theming.GetDefaultTheme or a loaded file sets
            // it.
            get
            {
                return m_theme;
            }
            set
            {
                m_theme = value;
            }
        }

        public string ColorSchemeName
        {
            get
            {
                return m_colorSchemeName;
            }
            set
            {
                m_colorSchemeName = value;
            }
        }

        /// <summary>
        /// Where to save large script
        /// </summary>
        public string PathToSaveLargeScript
        {
            get { return pathToSaveLargeScript; }
            set { pathToSaveLargeScript = value; }
        }

        public string AppToShowLargeScript
        {
            get { return appToShowLargeScript; }
            set { appToShowLargeScript = value; }
        }

        public bool IsSaveLargeScript
        {
            get { return isSaveLargeScript; }
            set { isSaveLargeScript = value; }
        }

        #region Load Dialog static variables
        /// <summary>
        /// Last settings insert in database page of export wizard
        /// </summary>
        public string LastDbInfo1
        {
            get { return lastDbInfo1; }
            set { lastDbInfo1 = value; }
        }
        public string LastDbInfo2
        {
            get { return lastDbInfo2; }
            set { lastDbInfo2 = value; }
        }

        /// <summary>
        /// Instance copies this value into StructureProject.Options.AsXmlString after loading the
        /// file.
        /// </summary>
        public string LastCoreOptions
        {
            get { return lastCoreOptions; }
            set { lastCoreOptions = value; }
        }

        public string DataLoadingObjectTypes
        {
            get { return dataLoadingObjectTypes; }
            set { dataLoadingObjectTypes = value; }
        }

        public string StructureLoadingObjectTypes
        {
            get { return structureLoadingObjectTypes; }
            set { structureLoadingObjectTypes = value; }
        }

        public string StructureUsingFilters
        {
            get { return structureUsingFilters; }
            set { structureUsingFilters = value; }
        }

        public string StructureDiffCodesFilter
        {
            get { return structureDiffCodesFilter; }
            set { structureDiffCodesFilter = value; }
        }

        public string LastObjectPatterns
        {
            get { return lastObjectPatterns; }
            set { lastObjectPatterns = value; }
        }

        public string LastDataObjectSelection
        {
            get { return lastDataObjectSelection; }
            set { lastDataObjectSelection = value; }
        }

        public string LastObjectSelection
        {
            get { return lastObjectSelection; }
            set { lastObjectSelection = value; }
        }

        public string DiffViewerExecutable
        {
            get { return diffViewerExecutable; }
            set { diffViewerExecutable = value; }
        }

        public string DiffViewerArguments
        {
            get { return diffViewerArguments; }
            set { diffViewerArguments = value; }
        }

        public bool ShowExternalViewerInContextMenu
        {
            get { return showExternalViewerInContextMenu; }
            set { showExternalViewerInContextMenu = value; }
        }

        /// <summary>
        /// Last Used Project Folder settings 
        /// </summary>
        public string LastUsedProjectFolder
        {
            get { return lastUsedProjectFolder; }
            set { lastUsedProjectFolder = value; }
        }

        public string LastUsedScriptPath
        {
            get { return lastUsedScriptPath; }
            set { lastUsedScriptPath = value; }
        }

        #endregion

        #region Export Dialog variables

        public string LastUsedExportFormDbInfo
        {
            get { return lastUsedExportFormDbInfo; }
            set { lastUsedExportFormDbInfo = value; }
        }

        public Engine.Db.DiffDataSourceType LastUsedExportType
        {
            get { return lastUsedExportType; }
            set { lastUsedExportType = value; }
        }

        public string LastUsedExportSnapshotFolder
        {
            get { return lastUsedExportSnapshotFolder; }
            set { lastUsedExportSnapshotFolder = value; }
        }

        public string LastUsedExportSCFolder
        {
            get { return lastUsedExportSCFolder; }
            set { lastUsedExportSCFolder = value; }
        }
        #endregion

        public int DiffViewerFontSize
        {
            get { return diffViewerFontSize; }
            set { diffViewerFontSize = value; }
        }

        public string DiffViewerFontName
        {
            get { return diffViewerFontName; }
            set { diffViewerFontName = value; }
        }

        public string DefaultPackageDirectory
        {
            get { return m_defaultPackageDirectory; }
            set { m_defaultPackageDirectory = value; }
        }

        public string Encoding
        {
            get { return m_encoding; }
            set { m_encoding = value; }
        }

        public bool ShowScriptDiffView
        {
            get { return m_showScriptDiffView; }
            set { m_showScriptDiffView = value; }
        }

        public bool ShowObjectFilter
        {
            get { return m_showObjectFilter; }
            set { m_showObjectFilter = value; }
        }

        public bool ShowDiffByType
        {
            get { return m_showDiffByType; }
            set { m_showDiffByType = value; }
        }

        /// <summary>
        /// Auto properties whose values come from SetDefaults (ByDifferenceType and Centered). An
        /// object built only by the constructor keeps the enum's zero member.
        /// </summary>
        public AxDiffGrid.GroupView CurrentGroupView { get; set; }

        public AxDiffGrid.ViewMode CurrentViewMode { get; set; }

        /// <summary>
        /// Backed by the static s_useHeader, so every GuiOptions instance reads and writes the same
        /// flag. Deserializing a file therefore changes it for all instances.
        /// </summary>
        public bool UseHeader
        {
            set
            {
                s_useHeader = value;
            }
            get
            {
                return s_useHeader;
            }
        }

        /// <summary>
        /// Holds no state of its own: it reads and writes Commons.CurrentProjectOptions. Saving
        /// therefore records the current project's value, and loading the file overwrites that
        /// project's value. Legal and UseHeaderDateTime below work the same way.
        /// </summary>
        public string Author
        {
            get
            {
                return Commons.CurrentProjectOptions.Author;
            }
            set
            {
                Commons.CurrentProjectOptions.Author = value;
            }
        }

        public string Legal
        {
            get
            {
                return Commons.CurrentProjectOptions.Legal;
            }
            set
            {
                Commons.CurrentProjectOptions.Legal = value;
            }
        }

        public bool UseHeaderDateTime
        {
            get
            {
                return Commons.CurrentProjectOptions.UseHeaderDateTime;
            }
            set
            {
                Commons.CurrentProjectOptions.UseHeaderDateTime = value;
            }
        }

        public bool ShowSystemDatabase
        {
            get
            {
                return showSystemDatabase;
            }
            set
            {
                showSystemDatabase = value;
            }
        }
        private bool ignoreCompOptionsWhenViewDDL;
        /// <summary>
        /// The setter also pushes the value into
        /// StructureProject.Options.CommonGeneral.IgnoreOptions. SetDefaults and Copy assign the
        /// field directly, so they change only this object and leave the engine flag as it was.
        /// </summary>
        public bool IgnoreCompOptionsWhenViewDDL
        {
            get { return ignoreCompOptionsWhenViewDDL; }
            set {
                ignoreCompOptionsWhenViewDDL = value;
                 Engine.Core.StructureProject.Options.CommonGeneral.IgnoreOptions = value;
            }
        }

        public StartupActionType StartupAction
        {
            get
            {
                return startupAction;
            }
            set
            {
                startupAction = value;
            }
        }

        /// <summary>
        /// Not serialized; it is a view over startupAction, which is saved through StartupAction.
        /// </summary>
        [XmlIgnore]
        public bool ShowWizardOnStartup
        {
            get
            {
                return (startupAction == StartupActionType.ShowWizard);
            }
            set
            {
                // Setting true stores ShowWizard and setting false stores DoNotStartAutomaticly.
                // If the saved action was LastOpenedProject, setting this to false replaces it,
                // and reading it back gives false.
                startupAction = (value ? StartupActionType.ShowWizard : StartupActionType.DoNotStartAutomaticly);
            }
        }

        public string LastShownEditionInfoVersion
        {
            get
            {
                return m_lastShownEditionInfoVersion;
            }
            set
            {
                m_lastShownEditionInfoVersion = value;
            }
        }

        private bool showWarningDialog = true;
        public bool ShowWarningDialog
        {
            get { return showWarningDialog; }
            set { showWarningDialog = value; }
        }

        private bool m_showDifferenceFilter = true;
        public bool ShowDifferenceFilter
        {
            get { return m_showDifferenceFilter; }
            set { m_showDifferenceFilter = value; }
        }

        private SoundNotificationAction m_soundNotification;
        public SoundNotificationAction SoundNotification
        {
            get { return m_soundNotification; }
            set { m_soundNotification = value; }
        }

        #region Export templates

        /// <summary>
        /// Serializable mirrors of entries in m_exportTemplateMapper. UpdateFileNameTemplateOptions
        /// fills them from the dictionary, and Copy writes them back into it. Only ten of the
        /// dictionary's fourteen kinds have a field here.
        /// </summary>
        private string m_syncScriptFileNameTemplate;
        private string m_htmlReportFileNameTemplate;
        private string m_htmlSimpleReportFileNameTemplate;
        private string m_xmlFileNameTemplate;
        private string m_excelFileNameTemplate;
        private string m_sourceStructureHtmlFileNameTemplate;
        private string m_targetStructureHtmlFileNameTemplate;
        private string m_sqlScriptFileNameTemplate;
        private string m_diffSnapshotFileNameTemplate;
        private string m_ssisDiffReportFileNameTemplate;

        public string SyncScriptFileNameTemplate
        {
            get { return m_syncScriptFileNameTemplate; }
            set { m_syncScriptFileNameTemplate = value; }
        }
        public string HtmlReportFileNameTemplate
        {
            get { return m_htmlReportFileNameTemplate; }
            set { m_htmlReportFileNameTemplate = value; }
        }
        public string HtmlSimpleReportFileNameTemplate
        {
            get { return m_htmlSimpleReportFileNameTemplate; }
            set { m_htmlSimpleReportFileNameTemplate = value; }
        }
        public string XmlFileNameTemplate
        {
            get { return m_xmlFileNameTemplate; }
            set { m_xmlFileNameTemplate = value; }
        }
        public string ExcelFileNameTemplate
        {
            get { return m_excelFileNameTemplate; }
            set { m_excelFileNameTemplate = value; }
        }
        public string SourceStructureHtmlFileNameTemplate
        {
            get { return m_sourceStructureHtmlFileNameTemplate; }
            set { m_sourceStructureHtmlFileNameTemplate = value; }
        }
        public string TargetStructureHtmlFileNameTemplate
        {
            get { return m_targetStructureHtmlFileNameTemplate; }
            set { m_targetStructureHtmlFileNameTemplate = value; }
        }
        public string SqlScriptFileNameTemplate
        {
            get { return m_sqlScriptFileNameTemplate; }
            set { m_sqlScriptFileNameTemplate = value; }
        }
        public string DiffSnapshotFileNameTemplate
        {
            get { return m_diffSnapshotFileNameTemplate; }
            set { m_diffSnapshotFileNameTemplate = value; }
        }
        public string SsisDiffReportFileNameTemplate
        {
            get { return m_ssisDiffReportFileNameTemplate; }
            set { m_ssisDiffReportFileNameTemplate = value; }
        }
        #endregion

        private bool askSaveProjectOnAppClose = true;

        /// <summary>
        /// Marked XmlIgnore, so the value is not saved; each run starts from the initializer value
        /// until code or SetDefaults changes it.
        /// </summary>
        [XmlIgnore]
        public bool AskSaveProjectOnAppClose
        {
            get { return askSaveProjectOnAppClose; }
            set { askSaveProjectOnAppClose = value; }
        }

        private bool askSaveProjectOnWizardClose;

        [XmlIgnore]
        public bool AskSaveProjectOnWizardClose
        {
            get
            {
                return true;
            }
            set { askSaveProjectOnWizardClose = value; }
        }

        private bool askSaveProjectOnNewOpenProject = true;

        /// <summary>
        /// Also XmlIgnore: it lasts only for the current process and starts as true.
        /// </summary>
        [XmlIgnore]
        public bool AskSaveProjectOnNewOpenProject
        {
            get { return askSaveProjectOnNewOpenProject; }
            set { askSaveProjectOnNewOpenProject = value; }
        }
        private bool showDefaultQualification = false;

        public bool ShowDefaultQualification
        {
            get { return showDefaultQualification; }
            set { showDefaultQualification = value; }
        }

        /// <summary>
        /// Readonly, so this object stays the same for the object's whole life.
        /// LastUsedSCConnection updates it through Init and Reset instead of replacing it.
        /// </summary>
        private readonly ScConnectionInfo lastUsedSCConnection = new ScConnectionInfo();

        /// <summary>
        /// Static storage behind UseHeader, shared by every instance.
        /// </summary>
        private static bool s_useHeader = false;
        /// <summary>
        /// Field initializers run before the constructor body, so the constructor sees this value
        /// when it seeds both export folders.
        /// </summary>
        private string defaultExportPath = SelsaRen.Diff.Engine.Options.Options.GetExportDirectory();
        private string defaultSyncScriptPath =
            Engine.Options.Options.GetDefaultWorkingDirectory();
        private string backupSelectionPath =
           Engine.Options.Options.GetDefaultWorkingDirectory();

        /// <summary>
        /// Both export folders start at GetExportDirectory because DefaultExportPath already holds
        /// that value. The mapper is created here because UpdateFileNameTemplateOptions,
        /// SaveGuiOptions and Copy index it without a null check. XmlSerializer also calls this
        /// parameterless constructor before it assigns the loaded properties.
        /// </summary>
        public GuiOptions()
        {
            LastUsedExportSnapshotFolder = DefaultExportPath;
            LastUsedExportSCFolder = DefaultExportPath;
            m_exportTemplateMapper = GetDefaultTemplateMapper();
        }

        /// <summary>
        /// Resets this object and, through Author and Legal, the current project's options. The
        /// base defaults run first, and the assignments below follow them. The mapper is rebuilt
        /// before UpdateFileNameTemplateOptions, so the ten template properties come out as the
        /// default patterns; for example, SyncScriptFileNameTemplate becomes
        /// Synchronize_%date%_%time%.
        /// </summary>
        public override void SetDefaults()
        {
            base.SetDefaults();

            string startupPath = System.Windows.Forms.Application.StartupPath;
            m_scriptEditor = SelsaRen.Common.Editor.EditorType.SELSAREN_EDITOR;
            showSystemDatabase = true;

            showExternalViewerInContextMenu = true;

            // The viewer path is the application's startup folder joined with a backslash and the
            // executable name, built by string concatenation rather than Path.Combine.
            diffViewerExecutable = startupPath + @"\" + "SelsaRen.Diff.ScriptDifferencesViewer.exe";
            // The placeholders are stored here in brace form. Instance turns them into percent
            // form when it loads the options.
            diffViewerArguments = "{filepath1} {filepath2} {objectname1} {objectname2}";
            otherEditorString = SelsaRen.Common.UI.Controls.AxEditors.DefaultOtherEditorString;
            otherEditorArguments = SelsaRen.Common.UI.Controls.AxEditors.DefaultOtherEditorArgsString;

            ignoreCompOptionsWhenViewDDL = false;
            askSaveProjectOnWizardClose = false;
            askSaveProjectOnAppClose = true;
            askSaveProjectOnNewOpenProject = true;

            startupAction = StartupActionType.ShowWizard;

            m_colorSchemeName = "Blue";

            showDefaultQualification = false;

            // Both go through the properties, so these texts land in Commons.CurrentProjectOptions
            // and not in this object.
            Author = SelsaRen.Diff.Properties.strings.InsertAuthorName;
            Legal = "[Insert legal tag]";

            defaultSyncScriptPath = Engine.Options.Options.GetDefaultWorkingDirectory();
            defaultExportPath = Engine.Options.Options.GetExportDirectory();
            m_defaultPackageDirectory = Engine.Options.Options.GetDefaultWorkingDirectory();

            // Gives Synchronize_%date%_%time%, the same pattern as the sync-script entry of the
            // template mapper.
            defaultSyncScriptFileName = string.Format("{0}{1}", SYNCHRONIZE, GENERAL_DEFAULT_TEMPLATE);

            isSaveLargeScript = true;
            diffViewerFontSize = 12;
            diffViewerFontName = "Courier New";

            // Same value as the field initializer, so a reset restores the original large-script
            // path.
            pathToSaveLargeScript =
                System.IO.Path.Combine(
                        Engine.Options.Options.GetDefaultWorkingDirectory(), string.Format("{0}{1}", SYNCHRONIZE, GENERAL_DEFAULT_TEMPLATE));

            appToShowLargeScript = string.Empty;

            showWarningDialog = true;
            Theme = SelsaRen.Common.UI.Theming.GetDefaultTheme();
            CheckForUpdatesAtStartup = true;
            // The mapper is replaced with a new default dictionary, which discards any templates
            // edited earlier, and the properties are then refreshed from it.
            m_exportTemplateMapper = GetDefaultTemplateMapper();
            UpdateFileNameTemplateOptions();
            CurrentGroupView = AxDiffGrid.GroupView.ByDifferenceType;
            CurrentViewMode = AxDiffGrid.ViewMode.Centered;
        }

        /// <summary>
        /// Copies this object's settings into destination after the base class has copied its own.
        /// Most values are copied field to field, so IgnoreCompOptionsWhenViewDDL skips the engine
        /// push. Author, Legal and UseHeaderDateTime go through properties, but both objects map
        /// them to Commons.CurrentProjectOptions, so those assignments write the value back to the
        /// same place.
        /// </summary>
        public override void Copy(GuiOptions destination)
        {
            base.Copy(destination);
            destination.m_scriptEditor = m_scriptEditor;
            destination.showSystemDatabase = showSystemDatabase;
            destination.showExternalViewerInContextMenu = showExternalViewerInContextMenu;

            destination.diffViewerExecutable = diffViewerExecutable;
            destination.diffViewerArguments = diffViewerArguments;
            destination.otherEditorString = otherEditorString;
            destination.otherEditorArguments = otherEditorArguments;

            destination.ignoreCompOptionsWhenViewDDL = ignoreCompOptionsWhenViewDDL;

            destination.askSaveProjectOnWizardClose = askSaveProjectOnWizardClose;
            destination.askSaveProjectOnAppClose = askSaveProjectOnAppClose;
            destination.askSaveProjectOnNewOpenProject = askSaveProjectOnNewOpenProject;

            destination.startupAction = startupAction;

            destination.m_colorSchemeName = m_colorSchemeName;

            destination.showDefaultQualification = showDefaultQualification;

            destination.Author = Author;
            destination.Legal = Legal;
            destination.UseHeaderDateTime = UseHeaderDateTime;

            destination.isSaveLargeScript = isSaveLargeScript;
            destination.diffViewerFontSize = diffViewerFontSize;
            destination.diffViewerFontName = diffViewerFontName;

            destination.pathToSaveLargeScript = pathToSaveLargeScript;
            destination.appToShowLargeScript = appToShowLargeScript;

            destination.showWarningDialog = showWarningDialog;

            destination.Theme = Theme;

            // Assignment is right-associative. This object's template property goes into
            // destination's property, then into destination's mapper entry, then into this
            // object's own mapper entry. For example, a SyncScriptFileNameTemplate of
            // Synchronize_%date%_%time% ends up in all four places. A null property puts null into
            // both dictionaries.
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
        /// Writes this object to Filename. Template properties are refreshed from the mapper first,
        /// because the dictionary itself is internal and never reaches the file.
        /// Engine.Core.TemporaryPath is created when it is absent.
        /// </summary>
        public void SaveGuiOptions()
        {
            UpdateFileNameTemplateOptions();

            if (!Directory.Exists(Engine.Core.TemporaryPath))
            {
                Directory.CreateDirectory(Engine.Core.TemporaryPath);
            }

            // An empty file is created and its handle released at once, so the file exists and is
            // closed before the writer opens it.
            if (!File.Exists(Filename))
            {
                File.Create(Filename).Dispose();
            }

            using (StreamWriter writer = new StreamWriter(Filename))
            {
                // Only IOException is caught: it is logged, and the method returns before
                // OptionsChanged is raised, so listeners hear only about saves that completed.
                // Other exceptions, such as the InvalidOperationException XmlSerializer raises for
                // serialization errors, propagate after the finally block closes the writer.
                try
                {
                    XmlSerializer ser = new XmlSerializer(typeof(GuiOptions));
                    ser.Serialize(writer, this);
                }
                catch (System.IO.IOException e)
                {
                    Logger.Exception(e);
                    return;
                }
                finally
                {
                    writer.Close();
                }
            }

            // Raised after the using block has closed the writer, so a handler that reads Filename
            // sees the finished file.
            if (OptionsChanged != null)
            {
                OptionsChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Copies ten mapper entries into their serializable properties. The indexer throws
        /// KeyNotFoundException for a missing key; each key read here is present in the default
        /// mapper. The summary, installer, C# solution and automation-script entries have no
        /// property and are not copied.
        /// </summary>
        private void UpdateFileNameTemplateOptions()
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

        /// <summary>
        /// Reads the file again on every access; nothing is cached here. A loaded object goes
        /// through ConvertEditorSettings. If the file is missing or CreateFromFile yields null, a
        /// default object stamped with CURRENT_VERSION is returned instead, so the result is never
        /// null.
        /// </summary>
        public static GuiOptions LastOptions
        {
            get
            {
                GuiOptions go = null;
                if (File.Exists(Filename))
                {
                    object o = CreateFromFile(typeof(GuiOptions), Filename, true);
                    if (o != null)
                    {
                        go = (GuiOptions)o;
                        ConvertEditorSettings(go);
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
        /// Holds the object built by Instance. Once it is set, every later Instance access returns
        /// it without reading the file again.
        /// </summary>
        [NonSerialized()]
        private static GuiOptions _instance = null;


        /// <summary>
        /// Use only in serialization - do not use it!.
        /// Please use Options.Instance!
        /// </summary>
        public DbTypeToFileNameMap MapDbTypeToFileName
        {
            // Forwards to the engine-wide map, so the map is written and read along with this file
            // while this object holds no copy of it.
            get
            {
                return Engine.Options.Options.MapDbTypeToFileName;
            }
            set
            {
                Engine.Options.Options.MapDbTypeToFileName = value;
            }
        }

        /// <summary>
        /// Written to the file as the string OptionsToXml produces. On load, a non-null string is
        /// parsed back into the engine default options, and a null value resets them with
        /// SetDefaults.
        /// </summary>
        public string DefaultOptions
        {
            get
            {
                return Engine.Options.Options.DefaultOptions.OptionsToXml();
            }
            set
            {
                if (value != null)
                {
                    Engine.Options.Options.DefaultOptions.OptionsFromXml(value);
                }
                else
                {
                    Engine.Options.Options.DefaultOptions.SetDefaults();
                }
            }
        }

        /// <summary>
        /// This builds a path like
        /// &lt;LocalAppData&gt;\SelsaRen\&lt;ProductName&gt;&lt;version&gt;\Options.xml. If
        /// combining fails, the catch hides the error and only the partly built path is returned.
        /// </summary>
        private static string GetOptionsPath(string version)
        {
            // For a version argument of 2014, the product folder name is ProductName immediately
            // followed by 2014, with no separator.
            string optionFile = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
            try
            {
                optionFile = Path.Combine(optionFile, "SelsaRen");
                optionFile = Path.Combine(optionFile, ProductInfo.Instance.ProductName +
                    version.ToString(CultureInfo.InvariantCulture));
                optionFile = Path.Combine(optionFile, "Options.xml");
            }
            catch
            {
            }
            return optionFile;
        }

        /// <summary>
        /// Returns null when the file is missing or when reading it throws. A file that does load
        /// always yields a list, because the RecentProjects getter creates an empty one when none
        /// was stored. An old file with no projects therefore still ends the fallback search in
        /// Instance. Its entries are also pruned of missing files by that getter.
        /// </summary>
        private static SelsaRen.Common.UI.RecentFileList LoadRecentProjectList(string filename)
        {
            if (!File.Exists(filename))
            {
                return null;
            }

            try
            {
                object o = CreateFromFile(typeof(GuiOptions), filename, true);
                if (o != null)
                {
                    GuiOptions go = o as GuiOptions;
                    if (go != null)
                    {
                        return go.RecentProjects;
                    }
                }
            }
            catch (Exception)
            {
            }
            return null;
        }

        /// <summary>
        /// Builds the shared object on first access. In GUI mode the order matters: older
        /// recent-project lists are read before LastOptions loads the current file, the loaded
        /// object is patched next, and engine state is updated from it last.
        /// </summary>
        public static GuiOptions Instance
        {
            get
            {
                if (_instance == null)
                {
                    if (SelsaRen.Diff.Engine.CoreProject.IsGuiMode)
                    {
                        //load recent projects only once 
                        SelsaRen.Common.UI.RecentFileList recentProjects = null;
                        // Older files are searched only when the current options file does not
                        // exist yet. The search goes from newest to oldest (2015, 2014, 2013, then
                        // 2012), and the first file that loads ends it.
                        if (!File.Exists(Filename))
                        {
                            recentProjects = LoadRecentProjectList(GetOptionsPath("2015"));
                            if (recentProjects == null)
                            {
                                //check previous versions
                                recentProjects = LoadRecentProjectList(GetOptionsPath("2014"));
                                if (recentProjects == null)
                                {
                                    recentProjects = LoadRecentProjectList(GetOptionsPath("2013"));
                                    if (recentProjects == null)
                                    {
                                        recentProjects = LoadRecentProjectList(GetOptionsPath("2012"));
                                    }
                                }
                            }
                        }

                        _instance = LastOptions;
                        // Converts brace placeholders to percent placeholders. For example, the
                        // SetDefaults text {filepath1} {filepath2} {objectname1} {objectname2}
                        // becomes %filepath1% %filepath2% %objectname1% %objectname2%. A value
                        // already in percent form passes through unchanged.
                        _instance.DiffViewerArguments = _instance.DiffViewerArguments.Replace("{filepath1}", "%filepath1%").
                             Replace("{filepath2}", "%filepath2%").Replace("{objectname1}", "%objectname1%").
                             Replace("{objectname2}", "%objectname2%");
                        // An imported list replaces the list LastOptions produced. When the
                        // current file already existed, recentProjects is still null here, so the
                        // loaded list is kept.
                        if (recentProjects != null)
                        {
                            _instance.RecentProjects = recentProjects;
                        }
                        // Pushes the saved core options into the engine's structure project before
                        // any project work starts.
                        SelsaRen.Diff.Engine.Core.StructureProject.Options.AsXmlString = _instance.LastCoreOptions;

                        // Reads the same file a second time as raw XML to inspect the
                        // MapDbTypeToFileName entries. Any failure here is swallowed, including a
                        // missing file on first run or a parse error, so the options already
                        // loaded stay in effect.
                        try
                        {
                            XmlDocument doc = new XmlDocument();
                            doc.Load(Filename);
                            XmlElement element = doc.DocumentElement["MapDbTypeToFileName"];
                            if (element != null)
                            {
                                foreach (XmlNode node1 in element.ChildNodes)
                                {
                                    XmlElement node = node1 as XmlElement;
                                    if (node != null)
                                    {
                                        // An entry whose UseSqlExtension is exactly the text true
                                        // gives the matching engine map item the .sql extension.
                                        // Type is parsed case-insensitively; an unknown name
                                        // raises ArgumentException, which leaves type empty and
                                        // skips the entry. A missing Type attribute throws outside
                                        // the inner catch and ends the whole loop through the
                                        // outer one.
                                        if (node.HasAttribute("UseSqlExtension") && node.Attributes["UseSqlExtension"].Value == "true")
                                        {
                                            SqlObjClass? type = null;
                                            try
                                            {
                                                type = (SqlObjClass)Enum.Parse(typeof(SqlObjClass), node.Attributes["Type"].Value, true);
                                            }
                                            catch (ArgumentException)
                                            { }
                                            if (type.HasValue)
                                            {
                                                DbTypeToFileNameMapItem it = Engine.Options.Options.MapDbTypeToFileName[type.Value];
                                                if (it != null)
                                                    it.Extension = ".sql";
                                            }
                                        }
                                        else if (node.HasAttribute("Folder") && node.HasAttribute("Type"))
                                        {
                                            // The {type} token in the Folder attribute is replaced
                                            // with the type name inside the loaded XmlDocument.
                                            // For example, a Folder value of {type}s with Type
                                            // Table becomes Tables.
                                            node.Attributes["Folder"].Value = node.Attributes["Folder"].Value.Replace("{type}", node.Attributes["Type"].Value);
                                        }
                                    }
                                }
                            }
                        }
                        catch
                        {
                        }
                    }
                    else
                    {
                        // Without the GUI, no file is read: the object holds defaults and the
                        // current format number.
                        _instance = new GuiOptions();
                        _instance.SetDefaults();
                        _instance.VersionFormat = CURRENT_VERSION;
                    }
                }
                return _instance;
            }
        }

        private ScConnectionInfo[] recentSCConnections;

        /// <summary>
        /// Stores and returns the array as given, null included; no copy is made here.
        /// </summary>
        public ScConnectionInfo[] RecentSCConnections
        {
            get
            {
                return recentSCConnections;
            }
            set
            {
                recentSCConnections = value;
            }
        }

        /// <summary>
        /// The getter builds a new ScConnectionInfo each time and initializes it from the stored
        /// field, so callers receive a different object from the one held here. The setter resets
        /// the stored object for null and otherwise initializes it from value.
        /// </summary>
        public ScConnectionInfo LastUsedSCConnection
        {
            get
            {
                var connectionInfo = new ScConnectionInfo();
                connectionInfo.Init(this.lastUsedSCConnection, false, false);
                return connectionInfo;
            }
            set
            {
                if (value == null)
                {
                    lastUsedSCConnection.Reset();
                    return;
                }
                lastUsedSCConnection.Init(value, false, false);
            }
        }

        private bool viewWhiteSpacesInWinCmp = false;

        /// <summary>
        /// XmlSerializer leaves this element out of the file when the value equals the DefaultValue
        /// of false.
        /// </summary>
        [System.ComponentModel.DefaultValue(false)]
        public bool ViewWhiteSpacesInWinCmp
        {
            get { return viewWhiteSpacesInWinCmp; }
            set { viewWhiteSpacesInWinCmp = value; }
        }

        public string DefaultExportPath
        {
            get
            {
                return defaultExportPath;
            }
            set
            {
                defaultExportPath = value;
            }
        }

        public string DefaultSyncScriptPath
        {
            get
            {
                return defaultSyncScriptPath;
            }
            set
            {
                defaultSyncScriptPath = value;
            }
        }

        public string BackupSelectionPath
        {
            get
            {
                return backupSelectionPath;
            }
            set
            {
                backupSelectionPath = value;
            }
        }

        /// <summary>
        /// Assigned by SetDefaults. An object built only by the constructor keeps null until a
        /// loaded file or a caller sets it.
        /// </summary>
        private string defaultSyncScriptFileName;
        public string DefaultSyncScriptFileName
        {
            get
            {
                return defaultSyncScriptFileName;
            }
            set
            {
                defaultSyncScriptFileName = value;
            }
        }
        private string m_lastUsedSnapshotPath = Engine.Options.Options.GetDefaultWorkingDirectory();
        public string LastUsedSnapshotPath
        {
            get { return m_lastUsedSnapshotPath; }
            set { m_lastUsedSnapshotPath = value; }
        }

        /// <summary>
        /// Builds a new dictionary on every call, mapping 14 kinds each to a base name plus
        /// GENERAL_DEFAULT_TEMPLATE. Some kinds share a pattern: the HTML, simple HTML, Excel and
        /// XML reports all get SchemaDifference_%date%_%time%, and the installer and C# solution
        /// share Synchronize_%date%_%time% with the sync script. A repeated key would make the
        /// initializer's Add throw ArgumentException.
        /// </summary>
        private Dictionary<string, string> GetDefaultTemplateMapper()
        {
            return new Dictionary<string, string>
            {
                //this order must be like on template page (Main Window)
                { SYNC_SCRIPT, string.Format("{0}{1}", SYNCHRONIZE, GENERAL_DEFAULT_TEMPLATE)},
                { HTML_REPORT, string.Format("{0}{1}", SCHEMA_DIFFERENCE, GENERAL_DEFAULT_TEMPLATE) },
                { HTML_SIMPLE_REPORT, string.Format("{0}{1}", SCHEMA_DIFFERENCE, GENERAL_DEFAULT_TEMPLATE) },
                { HTML_SOURCE_STRUCTURE, string.Format("{0}{1}", SOURCE_STRUCTURE, GENERAL_DEFAULT_TEMPLATE) },
                { HTML_TARGET_STRUCTURE, string.Format("{0}{1}", DESTINATION_STRUCTURE, GENERAL_DEFAULT_TEMPLATE) },
                { EXCEL_REPORT, string.Format("{0}{1}", SCHEMA_DIFFERENCE, GENERAL_DEFAULT_TEMPLATE) },
                { SQL_SCRIPT, string.Format("{0}{1}", COMPARISON_RESULTS, GENERAL_DEFAULT_TEMPLATE) },
                { XML_EXPORT, string.Format("{0}{1}", SCHEMA_DIFFERENCE, GENERAL_DEFAULT_TEMPLATE) },
                {COMPARISON_SUMMARY, string.Format("{0}{1}", COMPARISON_SUMMARY_TEMPLATE, GENERAL_DEFAULT_TEMPLATE) },
                { EXECUTABLE_INSTALLER, string.Format("{0}{1}", SYNCHRONIZE, GENERAL_DEFAULT_TEMPLATE) },
                { CSHARP_SOLUTION, string.Format("{0}{1}", SYNCHRONIZE, GENERAL_DEFAULT_TEMPLATE) },
                { DIFF_SNAPSHOT, string.Format("{0}{1}", DIFFERENTIAL_SNAPSHOT, GENERAL_DEFAULT_TEMPLATE) },
                { AUTOMATION_SCRIPT, string.Format("{0}{1}", AUTOMATION_SCRIPT_TEMPLATE, GENERAL_DEFAULT_TEMPLATE) },
                { SSIS_DIFFERENCE_REPORT, string.Format("{0}{1}", SSIS_DIFFERENCE_REPORT_TEMPLATE, GENERAL_DEFAULT_TEMPLATE) }
            };
        }

        public void SaveUpdaterOptions()
        { }

        /// <summary>
        /// Created by the constructor and replaced by SetDefaults. Copy updates this dictionary on
        /// both the source and the destination objects.
        /// </summary>
        private Dictionary<string, string> m_exportTemplateMapper;

        /// <summary>
        /// Internal, so XmlSerializer neither writes nor reads it; its values reach the file only
        /// through the ten template properties.
        /// </summary>
        internal Dictionary<string, string> ExportTemplateMapper
        {
            get { return m_exportTemplateMapper; }
            set { m_exportTemplateMapper = value; }
        }

        /// <summary>
        /// This string form is what gets serialized in place of CurrentEditorType, which is
        /// XmlIgnore. An empty value falls back to the SelsaRen editor. An unknown name throws from
        /// Enum.Parse.
        /// </summary>
        public string CurrentEditorTypeAsString
        {
            get
            {
                return CurrentEditorType.ToString();
            }
            set
            {
                if (string.IsNullOrEmpty(value))
                {
                    CurrentEditorType = EditorType.SELSAREN_EDITOR;
                }
                else
                {
                    CurrentEditorType = (EditorType)Enum.Parse(typeof(EditorType), value);
                }
            }
        }

        /// <summary>
        /// Excluded from the file; it shares m_scriptEditor with EditorName and the IsOtherEditor
        /// and IsSelsaRenEditor checks.
        /// </summary>
        [XmlIgnore()]
        public EditorType CurrentEditorType
        {
            get
            {
                return m_scriptEditor;
            }
            set
            {
                m_scriptEditor = value;
            }
        }

        /// <summary>
        /// CheckForUpdatesAtStartup becomes true only through SetDefaults or a loaded file.
        /// ShowPatches and DontShowRenewal start as false.
        /// </summary>
        public bool CheckForUpdatesAtStartup { get; set; }
        public bool ShowPatches { get; set; }
        public bool DontShowRenewal { get; set; }
        /// <summary>
        /// After ConvertEditorSettings upgrades an old file, this holds only the path part of the
        /// editor command, and the rest moves to OtherEditorArguments.
        /// </summary>
        public string OtherEditorString
        {
            get
            {
                return otherEditorString;
            }
            set
            {
                otherEditorString = value;
            }
        }
        public string OtherEditorArguments
        {
            get
            {
                return otherEditorArguments;
            }
            set
            {
                otherEditorArguments = value;
            }
        }
    }

}
