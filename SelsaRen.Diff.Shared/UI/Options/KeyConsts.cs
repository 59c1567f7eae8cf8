/*
 * Holds string keys as compile-time constants in one abstract class that declares only const
 * fields, so it is never instantiated and each key is read through the type, as in
 * KeyConsts.FileExit. Because the fields are const, the compiler copies each value into every
 * place that reads it, so code using a constant only sees a changed value after that code is
 * rebuilt. The name of a constant and its value often match but not always, so code comparing
 * against stored or received text must go by the value, not the name.
 */
namespace SelsaRen.Diff.Shared.UI.Options
{
    #region Key constants (for shortcuts and controls)

    /// <summary>
    /// Key consts class, to be used with conjunction OptionsBase class
    /// </summary>
    internal abstract class KeyConsts
    {
        /// <summary>
        /// In this group each value repeats its constant's name exactly, so the text any lookup
        /// sees is the name itself; renaming a constant does not change its value.
        /// </summary>
        internal const string FileProjectWizard = "FileProjectWizard";
        internal const string FileNewProject = "FileNewProject";
        internal const string FileEditProject = "FileEditProject";
        internal const string FileOpenProject = "FileOpenProject";
        internal const string FileSaveProject = "FileSaveProject";
        internal const string FileSaveProjectAs = "FileSaveProjectAs";
        /// <summary>
        /// FilePrintPreview and FilePrint drop the File prefix in their values, which are
        /// "PrintPreview" and "Print", so searching for the name text will not find where these
        /// keys are matched.
        /// </summary>
        internal const string FilePrintPreview = "PrintPreview";
        internal const string FilePrint = "Print";
        internal const string FileExit = "FileExit";

        internal const string FileExportSelected = "FileExportSelected";
        internal const string FileImportSelected = "FileImportSelected";
        internal const string FileRecentProject = "FileRecentProject";

        internal const string ToolsExportDataSource = "ToolsExportDataSource";

        internal const string RunRefresh = "RunRefresh";
        internal const string RunSynchronize = "RunSynchronize";

        internal const string HelpContents = "HelpContents";
        internal const string HelpIndex = "HelpIndex";
        internal const string HelpShowTips = "HelpShowTips";
        /// <summary>
        /// The value "HelpReleaseNotes" lacks the Show part of the constant's name.
        /// </summary>
        internal const string HelpShowReleaseNotes = "HelpReleaseNotes";
        internal const string HelpCheckUpdate = "HelpCheckUpdate";
        internal const string HelpActivateProduct = "HelpActivateProduct";
        internal const string HelpWebsite = "HelpWebsite";
        internal const string HelpOnlineSupport = "HelpOnlineSupport";
        internal const string HelpContactUs = "HelpContactUs";
        internal const string HelpAbout = "HelpAbout";
        internal const string HelpPurchase = "HelpPurchase";

        internal const string ToolsLoadOptions = "ToolsLoadOptions";
        internal const string ToolsOptions = "ToolsOptions";

        internal const string ToolsHTMLReport = "ToolsHTMLReport";
        internal const string HTMLReportSummary = "HTMLReportSummary";
        internal const string DifferentialSnapshot = "DifferentialSnapshot";
        internal const string ToolsXMLReport = "ToolsXMLReport";

        internal const string ProjectDefaults = "ProjectDefaults";

        internal const string ToolsViewIdenticalObjects = "ToolsViewIdenticalObjects";
        internal const string ToolsViewIncomparableObjects = "ToolsViewIncomparableObjects";
        
        internal const string DiffIdentical = "DiffIdentical";
        /// <summary>
        /// DiffSourceOnly has the value "DiffAdditional" and DiffDestinationOnly below has
        /// "DiffMissing", so their text differs from their names; changing either value changes the
        /// key every reader gets, while renaming the constant leaves the key as it was.
        /// </summary>
        internal const string DiffSourceOnly = "DiffAdditional";
        internal const string DiffDifferent = "DiffDifferent";
        internal const string DiffDestinationOnly = "DiffMissing";
        
        /// <summary>
        /// One constant per object kind, each value equal to its name; all values in this class are
        /// distinct, and a new entry that reused an existing value would share its key with that
        /// other constant.
        /// </summary>
        internal const string ObjectFunction = "ObjectFunction";
        internal const string ObjectDataType = "ObjectDataType";
        internal const string ObjectDefault = "ObjectDefault";
        internal const string ObjectProcedure = "ObjectProcedure";
        internal const string ObjectRule = "ObjectRule";
        internal const string ObjectTable = "ObjectTable";
        internal const string ObjectTrigger = "ObjectTrigger";
        internal const string ObjectView = "ObjectView";
        internal const string ObjectRole = "ObjectRole";
        internal const string ObjectUser = "ObjectUser";
        internal const string ObjectSchema = "ObjectSchema";
        internal const string ObjectXmlSchemaCollection = "ObjectXmlSchemaCollection";
        internal const string ObjectFulltextCatalog = "ObjectFulltextCatalog"; 
        internal const string ObjectSynonym = "ObjectSynonym"; 
        internal const string ObjectCredential = "ObjectCredential"; 
        internal const string ObjectDDLTrigger = "ObjectDDLTrigger";
        internal const string ObjectPartitionFunction = "ObjectPartitionFunction";
        internal const string ObjectPartitionScheme = "ObjectPartitionScheme";
        internal const string ObjectRemoteServiceBinding = "ObjectRemoteServiceBinding"; 
        internal const string ObjectEventNotification = "ObjectEventNotification";
        internal const string ObjectExternalDataSource = "ObjectExternalDataSource";
        internal const string ObjectExternalFileFormat = "ObjectExternalFileFormat";
        internal const string ObjectService = "ObjectService";
        internal const string ObjectRoute = "ObjectRoute";
        internal const string ObjectQueue = "ObjectQueue";
        internal const string ObjectMessageType = "ObjectMessageType";
        internal const string ObjectContract = "ObjectContract";
        internal const string ObjectAssembly = "ObjectAssembly";
        internal const string ObjectFulltextStoplist = "ObjectFulltextStoplist";
        internal const string ObjectSearchPropertyList = "ObjectSearchPropertyList";
        internal const string ObjectSequence = "ObjectSequence";

        /// <summary>
        /// Tree and grid display keys; each value equals its name.
        /// </summary>
        internal const string ExpandTree = "ExpandTree";
        internal const string CollapseTree = "CollapseTree";
        internal const string FilterRowVisible = "FilterRowVisible";
        internal const string GroupByBoxVisible = "GroupByBoxVisible";
        internal const string MultiColumnGroup = "MultiColumnGroup";
        internal const string MultiColumnSort = "MultiColumnSort";
        internal const string ColumnChooser = "ColumnChooser";

        //Skins (Themes)
        internal const string ThemeOfficeXP = "ThemeOfficeXP";
        internal const string ThemeOffice2003 = "ThemeOffice2003";

        //View menu
        internal const string ViewStatusBar = "ViewStatusBar";
        internal const string ViewOutlookBar = "ViewOutlookBar";
        internal const string ViewObjectCountBar = "ViewObjectCountBar";
        internal const string ViewCustomizeToolbars = "ViewCustomizeToolbars";
        internal const string ViewCompareIt = "ViewCompareIt";
        internal const string ViewDifferencesPanel = "ViewDifferencesPanel";
        /// <summary>
        /// This value is a phrase with spaces, "Differences Viewer Toolbar", unlike the single-word
        /// keys around it.
        /// </summary>
        internal const string ViewDifferencesViewerToolbar = "Differences Viewer Toolbar";
        /// <summary>
        /// The value carries a "cmd" prefix that the constant's name does not.
        /// </summary>
        internal const string ViewDifferencesFilter = "cmdViewDifferencesFilter";

        //Diff Gui
        internal const string SelectAll = "SelectAll";
        internal const string CheckSelected = "CheckSelected";
        internal const string UncheckSelected = "UncheckSelected";
        internal const string CheckAll = "CheckAll";
        internal const string UncheckAll= "UncheckAll";
        internal const string SynchronizeChecked = "SynchronizeChecked";

        internal const string ScriptMaster = "ScriptMaster";
        internal const string ScriptTarget = "ScriptTarget";
        /// <summary>
        /// The value "ViewDifferences" is also the start of "ViewDifferencesPanel", so the two keys
        /// are only told apart by comparing whole strings, not by prefix.
        /// </summary>
        internal const string ViewDifferences="ViewDifferences";

        /// <summary>
        /// The 2000 and 2005 suffixes are part of the key text, and each Select key has a Deselect
        /// key with the same suffix.
        /// </summary>
        internal const string SelectAllTypes2000 = "SelectAllTypes2000";
        internal const string DeselectAllTypes2000 = "DeselectAllTypes2000";
        internal const string SelectAllTypes2005 = "SelectAllTypes2005";
        internal const string DeselectAllTypes2005 = "DeselectAllTypes2005";

        internal const string ManageProjects = "ManageProjects";
        internal const string EditCurrentProject = "EditCurrentProject";
        internal const string ViewObjectFilter = "ViewObjectFilter";

        /// <summary>
        /// Stands in its own group; like most keys here its value is exactly its name.
        /// </summary>
        internal const string ViewSourceControlProjectStatus = "ViewSourceControlProjectStatus";

    }
    #endregion
}
