namespace SelsaRen.Diff.Shared.Properties {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public class CliStrings {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal CliStrings() {
        }

        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("SelsaRen.Diff.Shared.Properties.CliStrings", typeof(CliStrings).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }

        public static string AbortOnHigh {
            get {
                return ResourceManager.GetString("AbortOnHigh", resourceCulture);
            }
        }

        public static string AbortOnHighDesc {
            get {
                return ResourceManager.GetString("AbortOnHighDesc", resourceCulture);
            }
        }

        public static string AbortOnMediumOrHigh {
            get {
                return ResourceManager.GetString("AbortOnMediumOrHigh", resourceCulture);
            }
        }

        public static string AbortOnMediumOrHighDesc {
            get {
                return ResourceManager.GetString("AbortOnMediumOrHighDesc", resourceCulture);
            }
        }

        public static string ActionsOutputPathDesc {
            get {
                return ResourceManager.GetString("ActionsOutputPathDesc", resourceCulture);
            }
        }

        public static string ActiveDirectory1Desc {
            get {
                return ResourceManager.GetString("ActiveDirectory1Desc", resourceCulture);
            }
        }

        public static string ActiveDirectory2Desc {
            get {
                return ResourceManager.GetString("ActiveDirectory2Desc", resourceCulture);
            }
        }

        public static string AllObjectsWillBeIncluded {
            get {
                return ResourceManager.GetString("AllObjectsWillBeIncluded", resourceCulture);
            }
        }

        public static string AppliedFolderMappingFile {
            get {
                return ResourceManager.GetString("AppliedFolderMappingFile", resourceCulture);
            }
        }

        public static string AppliedIncludesFile {
            get {
                return ResourceManager.GetString("AppliedIncludesFile", resourceCulture);
            }
        }

        public static string AppliedObjectsFilterSettings {
            get {
                return ResourceManager.GetString("AppliedObjectsFilterSettings", resourceCulture);
            }
        }

        public static string AuthorDesc {
            get {
                return ResourceManager.GetString("AuthorDesc", resourceCulture);
            }
        }

        public static string BadFormatOfSwitch {
            get {
                return ResourceManager.GetString("BadFormatOfSwitch", resourceCulture);
            }
        }

        public static string BitwiseSetOfObjectType {
            get {
                return ResourceManager.GetString("BitwiseSetOfObjectType", resourceCulture);
            }
        }

        public static string CantCreateSnapshotFile {
            get {
                return ResourceManager.GetString("CantCreateSnapshotFile", resourceCulture);
            }
        }

        public static string ChangeTheSyncDirection {
            get {
                return ResourceManager.GetString("ChangeTheSyncDirection", resourceCulture);
            }
        }

        public static string CombinedNoneOrDefaultArg {
            get {
                return ResourceManager.GetString("CombinedNoneOrDefaultArg", resourceCulture);
            }
        }

        public static string ComparisonSummary {
            get {
                return ResourceManager.GetString("ComparisonSummary", resourceCulture);
            }
        }

        public static string ComparisonSummary_Header {
            get {
                return ResourceManager.GetString("ComparisonSummary_Header", resourceCulture);
            }
        }

        public static string ComparisonSummary_ObjectTypeHeader {
            get {
                return ResourceManager.GetString("ComparisonSummary_ObjectTypeHeader", resourceCulture);
            }
        }

        public static string ComparisonSummary_ObjectTypeTotal {
            get {
                return ResourceManager.GetString("ComparisonSummary_ObjectTypeTotal", resourceCulture);
            }
        }

        public static string CompatibilityLevel1 {
            get {
                return ResourceManager.GetString("CompatibilityLevel1", resourceCulture);
            }
        }

        public static string CompatibilityLevel2 {
            get {
                return ResourceManager.GetString("CompatibilityLevel2", resourceCulture);
            }
        }

        public static string Connecting {
            get {
                return ResourceManager.GetString("Connecting", resourceCulture);
            }
        }

        public static string ConnectingTo {
            get {
                return ResourceManager.GetString("ConnectingTo", resourceCulture);
            }
        }

        public static string ConnectionFailed {
            get {
                return ResourceManager.GetString("ConnectionFailed", resourceCulture);
            }
        }

        public static string CreateComFile {
            get {
                return ResourceManager.GetString("CreateComFile", resourceCulture);
            }
        }

        public static string CreateDatFile {
            get {
                return ResourceManager.GetString("CreateDatFile", resourceCulture);
            }
        }

        public static string CreateManifestFile {
            get {
                return ResourceManager.GetString("CreateManifestFile", resourceCulture);
            }
        }

        public static string CreateRollbackScriptDesc {
            get {
                return ResourceManager.GetString("CreateRollbackScriptDesc", resourceCulture);
            }
        }

        public static string CreateSnapshotDesc {
            get {
                return ResourceManager.GetString("CreateSnapshotDesc", resourceCulture);
            }
        }

        public static string DefaultCollation1 {
            get {
                return ResourceManager.GetString("DefaultCollation1", resourceCulture);
            }
        }

        public static string DefaultCollation2 {
            get {
                return ResourceManager.GetString("DefaultCollation2", resourceCulture);
            }
        }

        public static string DefaultWarningsDescription {
            get {
                return ResourceManager.GetString("DefaultWarningsDescription", resourceCulture);
            }
        }

        public static string DependenciesOutputPath {
            get {
                return ResourceManager.GetString("DependenciesOutputPath", resourceCulture);
            }
        }

        public static string DestinationDataSourceForExportNotSpecified {
            get {
                return ResourceManager.GetString("DestinationDataSourceForExportNotSpecified", resourceCulture);
            }
        }

        public static string DirectoryAlreadyExists {
            get {
                return ResourceManager.GetString("DirectoryAlreadyExists", resourceCulture);
            }
        }

        public static string DuplicateArg {
            get {
                return ResourceManager.GetString("DuplicateArg", resourceCulture);
            }
        }

        public static string DuplicateSwitch {
            get {
                return ResourceManager.GetString("DuplicateSwitch", resourceCulture);
            }
        }

        public static string Error {
            get {
                return ResourceManager.GetString("Error", resourceCulture);
            }
        }

        public static string ErrorDuringCompare {
            get {
                return ResourceManager.GetString("ErrorDuringCompare", resourceCulture);
            }
        }

        public static string ErrorDuringSyncGeneration {
            get {
                return ResourceManager.GetString("ErrorDuringSyncGeneration", resourceCulture);
            }
        }

        public static string ExcludeDescription {
            get {
                return ResourceManager.GetString("ExcludeDescription", resourceCulture);
            }
        }

        public static string ExecutionResultsPathDesc {
            get {
                return ResourceManager.GetString("ExecutionResultsPathDesc", resourceCulture);
            }
        }

        public static string ExportDatasource {
            get {
                return ResourceManager.GetString("ExportDatasource", resourceCulture);
            }
        }

        public static string ExportToScriptFolderFailed {
            get {
                return ResourceManager.GetString("ExportToScriptFolderFailed", resourceCulture);
            }
        }

        public static string ExportToSnapshotFailed {
            get {
                return ResourceManager.GetString("ExportToSnapshotFailed", resourceCulture);
            }
        }

        public static string FailedToLoadFolderMapping {
            get {
                return ResourceManager.GetString("FailedToLoadFolderMapping", resourceCulture);
            }
        }

        public static string FailedToLoadObjectsFilterSettings {
            get {
                return ResourceManager.GetString("FailedToLoadObjectsFilterSettings", resourceCulture);
            }
        }

        public static string FolderMappingFile1 {
            get {
                return ResourceManager.GetString("FolderMappingFile1", resourceCulture);
            }
        }

        public static string FolderMappingFile2 {
            get {
                return ResourceManager.GetString("FolderMappingFile2", resourceCulture);
            }
        }

        public static string GetSourcesByLabel1 {
            get {
                return ResourceManager.GetString("GetSourcesByLabel1", resourceCulture);
            }
        }

        public static string GetSourcesByLabel2 {
            get {
                return ResourceManager.GetString("GetSourcesByLabel2", resourceCulture);
            }
        }

        public static string IgnoreGeneralOptionsDefaultValueHelp {
            get {
                return ResourceManager.GetString("IgnoreGeneralOptionsDefaultValueHelp", resourceCulture);
            }
        }

        public static string IgnoreGeneralOptionsMySQLDefaultValueHelp {
            get {
                return ResourceManager.GetString("IgnoreGeneralOptionsMySQLDefaultValueHelp", resourceCulture);
            }
        }

        public static string IgnoreParsErrors {
            get {
                return ResourceManager.GetString("IgnoreParsErrors", resourceCulture);
            }
        }

        public static string IgnoreProjObjSelection {
            get {
                return ResourceManager.GetString("IgnoreProjObjSelection", resourceCulture);
            }
        }

        public static string IgnoreTableOptionsDefaultValueHelp {
            get {
                return ResourceManager.GetString("IgnoreTableOptionsDefaultValueHelp", resourceCulture);
            }
        }

        public static string IgnoreTableOptionsMySQLDefaultValueHelp {
            get {
                return ResourceManager.GetString("IgnoreTableOptionsMySQLDefaultValueHelp", resourceCulture);
            }
        }

        public static string IgnoreWarnings {
            get {
                return ResourceManager.GetString("IgnoreWarnings", resourceCulture);
            }
        }

        public static string IgnoreWarningsDesc {
            get {
                return ResourceManager.GetString("IgnoreWarningsDesc", resourceCulture);
            }
        }

        public static string IncludeDescription {
            get {
                return ResourceManager.GetString("IncludeDescription", resourceCulture);
            }
        }

        public static string IndicateDefaultDatabase {
            get {
                return ResourceManager.GetString("IndicateDefaultDatabase", resourceCulture);
            }
        }

        public static string InvalidExtension {
            get {
                return ResourceManager.GetString("InvalidExtension", resourceCulture);
            }
        }

        public static string InvalidExtensionDifferentialSnapshot {
            get {
                return ResourceManager.GetString("InvalidExtensionDifferentialSnapshot", resourceCulture);
            }
        }

        public static string InvalidExtensionMySQL {
            get {
                return ResourceManager.GetString("InvalidExtensionMySQL", resourceCulture);
            }
        }

        public static string InvalidFolderPath {
            get {
                return ResourceManager.GetString("InvalidFolderPath", resourceCulture);
            }
        }

        public static string LegalDesc {
            get {
                return ResourceManager.GetString("LegalDesc", resourceCulture);
            }
        }

        public static string Logging {
            get {
                return ResourceManager.GetString("Logging", resourceCulture);
            }
        }

        public static string ManageOwnersDesc {
            get {
                return ResourceManager.GetString("ManageOwnersDesc", resourceCulture);
            }
        }

        public static string MissingADependentSwitchMySQL {
            get {
                return ResourceManager.GetString("MissingADependentSwitchMySQL", resourceCulture);
            }
        }

        public static string MissingOutputExtension {
            get {
                return ResourceManager.GetString("MissingOutputExtension", resourceCulture);
            }
        }

        public static string MissingOutputTypeForOutputName {
            get {
                return ResourceManager.GetString("MissingOutputTypeForOutputName", resourceCulture);
            }
        }

        public static string MissingOutputTypeForOutputName2 {
            get {
                return ResourceManager.GetString("MissingOutputTypeForOutputName2", resourceCulture);
            }
        }

        public static string MSSCCICompliantNotSupported {
            get {
                return ResourceManager.GetString("MSSCCICompliantNotSupported", resourceCulture);
            }
        }

        public static string NoCheckedObjectsForSync {
            get {
                return ResourceManager.GetString("NoCheckedObjectsForSync", resourceCulture);
            }
        }

        public static string NoObjectsToSynchronize {
            get {
                return ResourceManager.GetString("NoObjectsToSynchronize", resourceCulture);
            }
        }

        public static string NoOutputEncoding {
            get {
                return ResourceManager.GetString("NoOutputEncoding", resourceCulture);
            }
        }

        public static string NoReportOptionsSpecified {
            get {
                return ResourceManager.GetString("NoReportOptionsSpecified", resourceCulture);
            }
        }

        public static string ObjecstAreEqual {
            get {
                return ResourceManager.GetString("ObjecstAreEqual", resourceCulture);
            }
        }

        public static string ObjecstAreEqualDescription {
            get {
                return ResourceManager.GetString("ObjecstAreEqualDescription", resourceCulture);
            }
        }

        public static string ObjectsToSynchronize {
            get {
                return ResourceManager.GetString("ObjectsToSynchronize", resourceCulture);
            }
        }

        public static string ObjectsToSynchronizeDefaultValueHelp {
            get {
                return ResourceManager.GetString("ObjectsToSynchronizeDefaultValueHelp", resourceCulture);
            }
        }

        public static string OneOfFourSwitchesMustBeSpecified {
            get {
                return ResourceManager.GetString("OneOfFourSwitchesMustBeSpecified", resourceCulture);
            }
        }

        public static string OpenSolutionInVisualStudio {
            get {
                return ResourceManager.GetString("OpenSolutionInVisualStudio", resourceCulture);
            }
        }

        public static string OutputFileCreatingFailed {
            get {
                return ResourceManager.GetString("OutputFileCreatingFailed", resourceCulture);
            }
        }

        public static string OutputFileCreatingFailedDescription {
            get {
                return ResourceManager.GetString("OutputFileCreatingFailedDescription", resourceCulture);
            }
        }

        public static string OutputFormat {
            get {
                return ResourceManager.GetString("OutputFormat", resourceCulture);
            }
        }

        public static string OutputFormat2 {
            get {
                return ResourceManager.GetString("OutputFormat2", resourceCulture);
            }
        }

        public static string OutputTypesAreSame {
            get {
                return ResourceManager.GetString("OutputTypesAreSame", resourceCulture);
            }
        }

        public static string OwnerMappingFileNotFound {
            get {
                return ResourceManager.GetString("OwnerMappingFileNotFound", resourceCulture);
            }
        }

        public static string OwnersMappingHasInvalidFormat {
            get {
                return ResourceManager.GetString("OwnersMappingHasInvalidFormat", resourceCulture);
            }
        }

        public static string PackageAuthor {
            get {
                return ResourceManager.GetString("PackageAuthor", resourceCulture);
            }
        }

        public static string PackageComments {
            get {
                return ResourceManager.GetString("PackageComments", resourceCulture);
            }
        }

        public static string PackageCompany {
            get {
                return ResourceManager.GetString("PackageCompany", resourceCulture);
            }
        }

        public static string PackageErrorHandling {
            get {
                return ResourceManager.GetString("PackageErrorHandling", resourceCulture);
            }
        }

        public static string PackageLegal {
            get {
                return ResourceManager.GetString("PackageLegal", resourceCulture);
            }
        }

        public static string PackageName {
            get {
                return ResourceManager.GetString("PackageName", resourceCulture);
            }
        }

        public static string PackageOptions {
            get {
                return ResourceManager.GetString("PackageOptions", resourceCulture);
            }
        }

        public static string ProfileHasInvalidFormat {
            get {
                return ResourceManager.GetString("ProfileHasInvalidFormat", resourceCulture);
            }
        }

        public static string ProfileNotFound {
            get {
                return ResourceManager.GetString("ProfileNotFound", resourceCulture);
            }
        }

        public static string ProfilingMode {
            get {
                return ResourceManager.GetString("ProfilingMode", resourceCulture);
            }
        }

        public static string ProjectFileNotFound {
            get {
                return ResourceManager.GetString("ProjectFileNotFound", resourceCulture);
            }
        }

        public static string ProjectFilePath {
            get {
                return ResourceManager.GetString("ProjectFilePath", resourceCulture);
            }
        }

        public static string ProjectFilePathMySQL {
            get {
                return ResourceManager.GetString("ProjectFilePathMySQL", resourceCulture);
            }
        }

        public static string ReportOptionsDefaultValueHelp {
            get {
                return ResourceManager.GetString("ReportOptionsDefaultValueHelp", resourceCulture);
            }
        }

        public static string ReportWasSuccessfullyGenerated {
            get {
                return ResourceManager.GetString("ReportWasSuccessfullyGenerated", resourceCulture);
            }
        }

        public static string ReturnErrorCodeOnEqualDesc {
            get {
                return ResourceManager.GetString("ReturnErrorCodeOnEqualDesc", resourceCulture);
            }
        }

        public static string RollbackScriptFileNameDesc {
            get {
                return ResourceManager.GetString("RollbackScriptFileNameDesc", resourceCulture);
            }
        }

        public static string RunExeNow {
            get {
                return ResourceManager.GetString("RunExeNow", resourceCulture);
            }
        }

        public static string SavingTheContentTo {
            get {
                return ResourceManager.GetString("SavingTheContentTo", resourceCulture);
            }
        }

        public static string ScriptFolder1 {
            get {
                return ResourceManager.GetString("ScriptFolder1", resourceCulture);
            }
        }

        public static string ScriptFolder2 {
            get {
                return ResourceManager.GetString("ScriptFolder2", resourceCulture);
            }
        }

        public static string ScriptFormatDefaultValueHelp {
            get {
                return ResourceManager.GetString("ScriptFormatDefaultValueHelp", resourceCulture);
            }
        }

        public static string SelectionProfilePath {
            get {
                return ResourceManager.GetString("SelectionProfilePath", resourceCulture);
            }
        }

        public static string SetEncoding {
            get {
                return ResourceManager.GetString("SetEncoding", resourceCulture);
            }
        }

        public static string SetOfExelReportOptions {
            get {
                return ResourceManager.GetString("SetOfExelReportOptions", resourceCulture);
            }
        }

        public static string SetOfSchemaHtmlReportOptions {
            get {
                return ResourceManager.GetString("SetOfSchemaHtmlReportOptions", resourceCulture);
            }
        }

        public static string SetOfScriptDatabaseNames {
            get {
                return ResourceManager.GetString("SetOfScriptDatabaseNames", resourceCulture);
            }
        }

        public static string SetOfStructSynchronizationOptions {
            get {
                return ResourceManager.GetString("SetOfStructSynchronizationOptions", resourceCulture);
            }
        }

        public static string SetOfXmlExportOptions {
            get {
                return ResourceManager.GetString("SetOfXmlExportOptions", resourceCulture);
            }
        }

        public static string SnapshotCreated {
            get {
                return ResourceManager.GetString("SnapshotCreated", resourceCulture);
            }
        }

        public static string SnapshotFileNameDesc {
            get {
                return ResourceManager.GetString("SnapshotFileNameDesc", resourceCulture);
            }
        }

        public static string SomeFilesInFolderAreReadOnly {
            get {
                return ResourceManager.GetString("SomeFilesInFolderAreReadOnly", resourceCulture);
            }
        }

        public static string SourceControlBranch1 {
            get {
                return ResourceManager.GetString("SourceControlBranch1", resourceCulture);
            }
        }

        public static string SourceControlBranch2 {
            get {
                return ResourceManager.GetString("SourceControlBranch2", resourceCulture);
            }
        }

        public static string SourceControlDriverNotFound {
            get {
                return ResourceManager.GetString("SourceControlDriverNotFound", resourceCulture);
            }
        }

        public static string SourceControlFolder1 {
            get {
                return ResourceManager.GetString("SourceControlFolder1", resourceCulture);
            }
        }

        public static string SourceControlFolder2 {
            get {
                return ResourceManager.GetString("SourceControlFolder2", resourceCulture);
            }
        }

        public static string SourceControlNotAvailableNow {
            get {
                return ResourceManager.GetString("SourceControlNotAvailableNow", resourceCulture);
            }
        }

        public static string SourceControlPassword1 {
            get {
                return ResourceManager.GetString("SourceControlPassword1", resourceCulture);
            }
        }

        public static string SourceControlPassword2 {
            get {
                return ResourceManager.GetString("SourceControlPassword2", resourceCulture);
            }
        }

        public static string SourceControlProject1 {
            get {
                return ResourceManager.GetString("SourceControlProject1", resourceCulture);
            }
        }

        public static string SourceControlProject2 {
            get {
                return ResourceManager.GetString("SourceControlProject2", resourceCulture);
            }
        }

        public static string SourceControlProjectNotFound {
            get {
                return ResourceManager.GetString("SourceControlProjectNotFound", resourceCulture);
            }
        }

        public static string SourceControlRepository1 {
            get {
                return ResourceManager.GetString("SourceControlRepository1", resourceCulture);
            }
        }

        public static string SourceControlRepository2 {
            get {
                return ResourceManager.GetString("SourceControlRepository2", resourceCulture);
            }
        }

        public static string SourceControlServer1 {
            get {
                return ResourceManager.GetString("SourceControlServer1", resourceCulture);
            }
        }

        public static string SourceControlServer2 {
            get {
                return ResourceManager.GetString("SourceControlServer2", resourceCulture);
            }
        }

        public static string SourceControlSyncComments {
            get {
                return ResourceManager.GetString("SourceControlSyncComments", resourceCulture);
            }
        }

        public static string SourceControlSyncLabel {
            get {
                return ResourceManager.GetString("SourceControlSyncLabel", resourceCulture);
            }
        }

        public static string SourceControlType1 {
            get {
                return ResourceManager.GetString("SourceControlType1", resourceCulture);
            }
        }

        public static string SourceControlType2 {
            get {
                return ResourceManager.GetString("SourceControlType2", resourceCulture);
            }
        }

        public static string SourceControlUser1 {
            get {
                return ResourceManager.GetString("SourceControlUser1", resourceCulture);
            }
        }

        public static string SourceControlUser2 {
            get {
                return ResourceManager.GetString("SourceControlUser2", resourceCulture);
            }
        }

        public static string SSISDBCatalogPackages1 {
            get {
                return ResourceManager.GetString("SSISDBCatalogPackages1", resourceCulture);
            }
        }

        public static string SSISDBCatalogPackages2 {
            get {
                return ResourceManager.GetString("SSISDBCatalogPackages2", resourceCulture);
            }
        }

        public static string SSISPackageFiles1 {
            get {
                return ResourceManager.GetString("SSISPackageFiles1", resourceCulture);
            }
        }

        public static string SSISPackageFiles2 {
            get {
                return ResourceManager.GetString("SSISPackageFiles2", resourceCulture);
            }
        }

        public static string SSISPackages1 {
            get {
                return ResourceManager.GetString("SSISPackages1", resourceCulture);
            }
        }

        public static string SSISPackages2 {
            get {
                return ResourceManager.GetString("SSISPackages2", resourceCulture);
            }
        }

        public static string SSISProjectFile1 {
            get {
                return ResourceManager.GetString("SSISProjectFile1", resourceCulture);
            }
        }

        public static string SSISProjectFile2 {
            get {
                return ResourceManager.GetString("SSISProjectFile2", resourceCulture);
            }
        }

        public static string SSISServerPackages1 {
            get {
                return ResourceManager.GetString("SSISServerPackages1", resourceCulture);
            }
        }

        public static string SSISServerPackages2 {
            get {
                return ResourceManager.GetString("SSISServerPackages2", resourceCulture);
            }
        }

        public static string StructureSyncOptionsDefaultValueHelp {
            get {
                return ResourceManager.GetString("StructureSyncOptionsDefaultValueHelp", resourceCulture);
            }
        }

        public static string StructureSyncOptionsMySQLDefaultValueHelp {
            get {
                return ResourceManager.GetString("StructureSyncOptionsMySQLDefaultValueHelp", resourceCulture);
            }
        }

        public static string SwitchHasIncorrectValue {
            get {
                return ResourceManager.GetString("SwitchHasIncorrectValue", resourceCulture);
            }
        }

        public static string SwitchInconsistancyError {
            get {
                return ResourceManager.GetString("SwitchInconsistancyError", resourceCulture);
            }
        }

        public static string SwitchIsNotCompatibleWithDatasource {
            get {
                return ResourceManager.GetString("SwitchIsNotCompatibleWithDatasource", resourceCulture);
            }
        }

        public static string SwitchMayNotBeUsedAlongWithSwitch {
            get {
                return ResourceManager.GetString("SwitchMayNotBeUsedAlongWithSwitch", resourceCulture);
            }
        }

        public static string SwitchMustBeSpecified {
            get {
                return ResourceManager.GetString("SwitchMustBeSpecified", resourceCulture);
            }
        }

        public static string SwitchMustBeSpecifiedSFSC {
            get {
                return ResourceManager.GetString("SwitchMustBeSpecifiedSFSC", resourceCulture);
            }
        }

        public static string SwitchMustBeUsedWithSwitch {
            get {
                return ResourceManager.GetString("SwitchMustBeUsedWithSwitch", resourceCulture);
            }
        }

        public static string SwitchOverridesProjectAndTypes {
            get {
                return ResourceManager.GetString("SwitchOverridesProjectAndTypes", resourceCulture);
            }
        }

        public static string SwitchOverridesSelection {
            get {
                return ResourceManager.GetString("SwitchOverridesSelection", resourceCulture);
            }
        }

        public static string SynchronizationFailed {
            get {
                return ResourceManager.GetString("SynchronizationFailed", resourceCulture);
            }
        }

        public static string SynchronizationNotSupportedIfBackup {
            get {
                return ResourceManager.GetString("SynchronizationNotSupportedIfBackup", resourceCulture);
            }
        }

        public static string SynchronizationNotSupportedIfSourceControl {
            get {
                return ResourceManager.GetString("SynchronizationNotSupportedIfSourceControl", resourceCulture);
            }
        }

        public static string SynchronizationSucceeded {
            get {
                return ResourceManager.GetString("SynchronizationSucceeded", resourceCulture);
            }
        }

        public static string SynchronizingFilesToScRepo {
            get {
                return ResourceManager.GetString("SynchronizingFilesToScRepo", resourceCulture);
            }
        }

        public static string SyncingObjectsToDatabase {
            get {
                return ResourceManager.GetString("SyncingObjectsToDatabase", resourceCulture);
            }
        }

        public static string SyncNewObjects {
            get {
                return ResourceManager.GetString("SyncNewObjects", resourceCulture);
            }
        }

        public static string SyncReportPath {
            get {
                return ResourceManager.GetString("SyncReportPath", resourceCulture);
            }
        }

        public static string SyncWasCompletedSuccessfully {
            get {
                return ResourceManager.GetString("SyncWasCompletedSuccessfully", resourceCulture);
            }
        }

        public static string TimeTrace {
            get {
                return ResourceManager.GetString("TimeTrace", resourceCulture);
            }
        }

        public static string TreatAsExclude {
            get {
                return ResourceManager.GetString("TreatAsExclude", resourceCulture);
            }
        }

        public static string UseCompression {
            get {
                return ResourceManager.GetString("UseCompression", resourceCulture);
            }
        }

        public static string UseFKey {
            get {
                return ResourceManager.GetString("UseFKey", resourceCulture);
            }
        }

        public static string VisualStudioVersion {
            get {
                return ResourceManager.GetString("VisualStudioVersion", resourceCulture);
            }
        }

        public static string Warning {
            get {
                return ResourceManager.GetString("Warning", resourceCulture);
            }
        }

        public static string WarningHandling {
            get {
                return ResourceManager.GetString("WarningHandling", resourceCulture);
            }
        }

        public static string WrongFileExtension {
            get {
                return ResourceManager.GetString("WrongFileExtension", resourceCulture);
            }
        }
    }
}
