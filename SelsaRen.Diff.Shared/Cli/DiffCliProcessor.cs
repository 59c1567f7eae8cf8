/*
 * Turns the console switches of the comparison tool into checked settings. Every switch is a
 * field, CreateSwitches groups the switches into help categories, and the Apply methods copy their
 * values onto the shared project state in UI.Commons. The constructor builds a run-time enum of
 * installed source-control drivers and bundles the numbered switches for each side into switch-set
 * objects. Process works out whether the run compares databases or integration services packages,
 * stops early for help-only runs, and otherwise calls CheckSwitchesInconsistence,
 * FillOmittedSwitches and ShowWarnings before handing itself to Cli2Core. With a /pr project, most
 * Apply methods leave a setting alone unless its own switch is given.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Reflection.Emit;
using System.ComponentModel;
using System.Globalization;
using System.Windows.Forms;
using SelsaRen.Common.Cli;
using SelsaRen.Common.SC;
using SelsaRen.Common.Scripting;
using SelsaRen.Diff.Shared.UI;
using SelsaRen.Diff.Shared.Common;
using SelsaRen.Diff.Shared.Engine.Options;
using SelsaRen.Diff.Shared.Engine.Db;
using SelsaRen.Diff.Shared.Engine;
using SelsaRen.Common.ReactiveTelemetry;
using SelsaRen.Diff.Shared.Engine.Db.CatalogObjects;
using System.Linq;
using System.Xml;
namespace SelsaRen.Diff.Shared.Cli
{
    internal class DiffCliProcessor : CliProcessor
    {
        #region Exceptions
        /// <summary>
        /// ValidateDatabaseBackup passes this exit code to CliException. The other checks in this
        /// class take their codes from CliCodes.
        /// </summary>
        public const int ILLEGAL_ARGUMENT = 2;
        public const int NO_PERMISSIONS = 5;
        #endregion Exceptions

        /// <summary>
        /// Holds the side-one connection switches and is built once in the constructor.
        /// CheckSwitchesInconsistence asks this set to work out its source type and to validate
        /// itself. VerifySwitchesForExport asks it whether any data source is named.
        /// </summary>
        public readonly DatasourceSwitchSet DatasourceSwitches1;
        /// <summary>
        /// Side-two counterpart of DatasourceSwitches1. VerifySwitchesForExport reads its database
        /// switch through the indexer so it can refuse that switch next to an export.
        /// </summary>
        public readonly DatasourceSwitchSet DatasourceSwitches2;
        /// <summary>
        /// Holds the side-one package source switches. Without a project file, Process calls
        /// IsDatasourceSpecified on both package sets to decide IsSqlServerProject.
        /// CheckSwitchesInconsistence allows at most one of the five package switches on each side.
        /// </summary>
        public readonly SSISDatasourceSwitchSet SSISDatasourceSwitches1;
        public readonly SSISDatasourceSwitchSet SSISDatasourceSwitches2;
        /// <summary>
        /// Enum switches over the run-time driver type. They stay null when no source-control
        /// driver is installed, so this class reads them through ?. or behind the null check in
        /// CreateSwitches.
        /// </summary>
        internal CliEnumSwitch SCT1;
        internal CliEnumSwitch SCT2;
        /// <summary>
        /// The enum type built in the constructor, with one member per driver. It stays null when
        /// the driver collection is empty.
        /// </summary>
        private readonly Type sourceControlTypes;

        /// <summary>
        /// Takes a backup folder, not a file. ValidateDatabaseBackup rejects any value with an
        /// extension, and VerifySwitchesForExport refuses the switch next to /ex. ApplyBackup
        /// treats its none value the same as an omitted switch.
        /// </summary>
        internal readonly CliCustomBackupSwitch BU = new CliCustomBackupSwitch("bu", "backup", Properties.strings.UserBackupPath);

        #region Comparison
        internal readonly CliStringSwitch FolderMapping1 = new CliStringSwitch("fm1", "folder_mapping1", SelsaRen.Diff.Shared.Properties.CliStrings.FolderMappingFile1);
        internal readonly CliStringSwitch FolderMapping2 = new CliStringSwitch("fm2", "folder_mapping2", SelsaRen.Diff.Shared.Properties.CliStrings.FolderMappingFile2);
        /// <summary>
        /// Backup-set switches for each side. They go into the DatasourceSwitchSet objects together
        /// with the backup file switches B1 and B2.
        /// </summary>
        internal readonly CliStringSwitch m_bs1 = new CliStringSwitch("bs1", "backup_set1", Properties.strings.SourceBackupSet);
        internal readonly CliStringSwitch m_bs2 = new CliStringSwitch("bs2", "backup_set2", Properties.strings.DestinationBackupSet);
        internal readonly CliStringSwitchWithoutDefault PostScriptFile = new CliStringSwitchWithoutDefault("postfp", "postscript_file_path", Properties.strings.PostprocessingScriptFilePath);
        internal readonly CliStringSwitchWithoutDefault PreScriptFile = new CliStringSwitchWithoutDefault("prefp", "prescript_file_path", Properties.strings.PreprocessingScriptFilePath);
        internal readonly CliStringSwitchWithoutDefault SNFP = new CliStringSwitchWithoutDefault("snfp", "snapshot_file_path", Properties.strings.SnapshotFilePath);
        /// <summary>
        /// Integer switch that also accepts a none value. ApplyAssociate turns similar-column
        /// matching on only when the switch is given and is not none, and copies IntegerValue as
        /// the degree either way.
        /// </summary>
        internal CliIntegerSwitchEx AC = new CliIntegerSwitchEx("ac", "associate_columns", Properties.strings.DegreeOfSimilarity);
        internal CliStringSwitch Author = new CliStringSwitch("auth", "author", Properties.CliStrings.AuthorDesc);
        /// <summary>
        /// Side one's backup file source. CheckSwitchesInconsistence refuses it together with /d1,
        /// /sn1, /scf1 or /sf1, because each side may name only one kind of source.
        /// </summary>
        internal CliMultiStringSwitch B1 = new CliMultiStringSwitch("b1", "backup1", Properties.strings.SourceBackupFile);
        internal CliMultiStringSwitch B2 = new CliMultiStringSwitch("b2", "backup2", Properties.strings.DestinationBackupFile);
        internal CliStringSwitch ComparisonSummaryOutputPath = new CliStringSwitch("cso", "comparison_summary_output", Properties.strings.ComparisonSummaryOutputPath);
        /// <summary>
        /// Defaults to false. It is accepted only with /sync, and ApplyPreSyncOptions reads it only
        /// for script folder and source-control destinations.
        /// </summary>
        internal CliBooleanSwitch CopyFolderBeforeSync = new CliBooleanSwitch("bsf", "backup_script_folder", "Create a destination script folder backup", false);
        /// <summary>
        /// Empty by default. CheckSwitchesInconsistence refuses it without /bsf, and
        /// ApplyPreSyncOptions copies it only when /bsf is given.
        /// </summary>
        internal CliStringSwitch CopyFolderDirectory = new CliStringSwitch("bsfp", "backup_script_folder_path", "Full path to the folder for the script folder backup", string.Empty);
        /// <summary>
        /// Both before-sync switches default to false and need /sync. For a database destination,
        /// ApplyPreSyncOptions copies their values whether or not they were given. /csnp also
        /// drives the script backup for folder and source-control destinations.
        /// </summary>
        internal CliBooleanSwitch CreateRollbackScriptBeforeSync = new CliBooleanSwitch("crbs", "create_rollback_script_before_sync", SelsaRen.Diff.Shared.Properties.CliStrings.CreateRollbackScriptDesc, false);
        internal CliBooleanSwitch CreateSnapshotBeforeSync = new CliBooleanSwitch("csnp", "create_snapshot_before_sync", SelsaRen.Diff.Shared.Properties.CliStrings.CreateSnapshotDesc, false);
        /// <summary>
        /// The switch collection that CreateSwitches fills and returns. It exists from field
        /// initialization. AreNonGUISwitchesInitialized, GetTelemetryData, IsOnlyHtmlToHelpApplied
        /// and the package compatibility check all read from this same object.
        /// </summary>
        internal CliSwitchCollection csc = new CliSwitchCollection();
        /// <summary>
        /// Only the presence of this switch matters. ApplySynchronizationOptions tests IsApplied
        /// and never reads BooleanValue.
        /// </summary>
        internal CliBooleanSwitch DestinationToSource = new CliBooleanSwitch("dts", "destination_to_source", SelsaRen.Diff.Shared.Properties.CliStrings.ChangeTheSyncDirection);
        /// <summary>
        /// CheckSwitchesInconsistence accepts this switch only when the path ends in the exact
        /// lower-case extension .axdsn.
        /// </summary>
        internal CliStringSwitch DifferentialSnapshotFileName = new CliStringSwitch("dsn", "diff_snapshot", "Full file name of the differential snapshot (contains only different and missing objects) along with the extension '.axdsn'");
        /// <summary>
        /// Defaults to Unicode. FillOmittedSwitches prints a hint when the switch is omitted.
        /// </summary>
        internal CliEnumSwitch Encoding = new CliEnumSwitch("enc", "encoding", SelsaRen.Diff.Shared.Properties.CliStrings.SetEncoding, typeof (Encodings), Encodings.Unicode);
        /// <summary>
        /// Each value has the form type:name1:name2. ApplyIncludeExclude handles these values with
        /// check set to false, after all /inc values, and an export refuses this switch.
        /// </summary>
        internal CliMultiStringSwitch Exclude = new CliMultiStringSwitch ("exc", "exclude", SelsaRen.Diff.Shared.Properties.CliStrings.ExcludeDescription);
        /// <summary>
        /// Shared by both DatasourceSwitchSet objects. When given, CheckSwitchesInconsistence runs
        /// VerifySwitchesForExport and drops the rule that each side must name a source.
        /// FillOmittedSwitches then also skips the destination server, login and output type hints.
        /// </summary>
        internal CliBooleanSwitch ExportDatasource = new CliBooleanSwitch("ex", "export", SelsaRen.Diff.Shared.Properties.CliStrings.ExportDatasource);
        /// <summary>
        /// The four export-to-database switches are registered in the report options category, so
        /// CheckSwitchesInconsistence refuses them in an integration services run. The server name
        /// defaults to (local).
        /// </summary>
        internal CliStringSwitch ExportToDbDatabaseName = new CliStringSwitch("edb_db", "export_to_db_dbname", "Database name of database where comparison results will be inserted");
        internal CliStringSwitch ExportToDbPassword = new CliStringSwitch("edb_p", "export_to_db_password", "Password of database where comparison results will be inserted");
        internal CliStringSwitch ExportToDbServerName = new CliStringSwitch("edb_s", "export_to_db_server", "Server name of database where comparison results will be inserted", "(local)");
        internal CliStringSwitch ExportToDbUsername = new CliStringSwitch("edb_u", "export_to_db_username", "Username of database where comparison results will be inserted");

        /// <summary>
        /// Defaults to IGS.Default. ApplyStructOtherComparisonOptions writes every general ignore
        /// flag from it, and a value containing ino cannot be combined with /sno.
        /// </summary>
        internal CliEnumSwitch IG = new CliEnumSwitch("ig", "ignore_general", Properties.strings.SetOfGeneralIgnoreOptions, typeof (IGS), IGS.Default);
        /// <summary>
        /// Registered in the specific options category, so CheckSwitchesInconsistence refuses it in
        /// an integration services run.
        /// </summary>
        internal CliBooleanSwitch IgnoreProjectObjectSelectionSettings = new CliBooleanSwitch("ipos", "ignore_project_object_selection", Properties.CliStrings.IgnoreProjObjSelection);
        /// <summary>
        /// Hidden from help in the constructor but still registered and parsed. ShowWarnings warns
        /// that it overrides both the project and /o, and an export refuses it.
        /// </summary>
        internal CliStringSwitch IncList = new CliStringSwitch("i", "includes", Properties.CliStrings.SelectionProfilePath);
        internal CliMultiStringSwitch Include = new CliMultiStringSwitch("inc", "include", SelsaRen.Diff.Shared.Properties.CliStrings.IncludeDescription);
        /// <summary>
        /// Defaults to ITAS.Default, which is column order, data spaces and fill factor.
        /// ApplyIgnoreTableAttributes reads it.
        /// </summary>
        internal CliEnumSwitch ITA = new CliEnumSwitch("ita", "ignore_table_attributes", Properties.strings.SetOfTableAttributesIgnoreOptions, typeof (ITAS), ITAS.Default);
        internal CliStringSwitch Legal = new CliStringSwitch("leg", "legal", Properties.CliStrings.LegalDesc);
        /// <summary>
        /// Schema report filters for the primary output. CheckSwitchesInconsistence requires /ot to
        /// be html_schema_source or html_schema_destination, and ApplyReportOptions writes the
        /// filters to the StructureHtml settings.
        /// </summary>
        internal CliEnumSwitch m_structure_report_options = new CliEnumSwitch("hsro", "html_schema_report_options", SelsaRen.Diff.Shared.Properties.CliStrings.SetOfSchemaHtmlReportOptions, typeof (SHROS), SHROS.Default);
        /// <summary>
        /// Secondary counterpart of /hsro. It is checked against /ot2 and written by
        /// ApplySecondaryReportOptions to the same StructureHtml settings.
        /// </summary>
        internal CliEnumSwitch m_structure_report_options2 = new CliEnumSwitch("hsro2", "html_schema_report_options2", SelsaRen.Diff.Shared.Properties.CliStrings.SetOfSchemaHtmlReportOptions, typeof (SHROS), SHROS.Default);
        /// <summary>
        /// XML report filters. No /ot value is required for them. ApplyReportOptions applies them
        /// after /hro, so on the XML settings they override the /hro filters.
        /// </summary>
        internal CliEnumSwitch m_xml_report_options = new CliEnumSwitch("xeo", "xml_export_options", SelsaRen.Diff.Shared.Properties.CliStrings.SetOfXmlExportOptions, typeof (SHROS), SHROS.Default);
        internal CliEnumSwitch m_xml_report_options2 = new CliEnumSwitch("xeo2", "xml_export_options2", SelsaRen.Diff.Shared.Properties.CliStrings.SetOfXmlExportOptions, typeof (SHROS), SHROS.Default);
        /// <summary>
        /// Hidden bitwise switch. ShowWarnings warns when it is combined with a project, and an
        /// export refuses it.
        /// </summary>
        internal CliStringBitwise ObjType = new CliStringBitwise("o", "object_types", Properties.CliStrings.BitwiseSetOfObjectType);
        /// <summary>
        /// Defaults to SFS.Default, 0x18, which turns on comments and print statements. /auth and
        /// /leg are accepted only when this value contains the matching a or l flag.
        /// </summary>
        internal CliEnumSwitch OE = new CliEnumSwitch("oe", "output_elements", Properties.strings.SetOfScriptFormatOptions, typeof (SFS), SFS.Default);
        internal CliStringSwitch OFS = new CliStringSwitch("ofs", "objects_filter_settings", Properties.CliStrings.SelectionProfilePath);
        internal CliStringSwitch OM = new CliStringSwitch("sm", "schema_mapping", Properties.strings.OwnersMappingFilePath);
        /// <summary>
        /// Defaults to all three groups. ApplyObjectsToSync reads these flags to decide which
        /// compared objects stay marked for synchronization.
        /// </summary>
        internal CliEnumSwitch OTS = new CliEnumSwitch("ots", "objects_to_synchronize", Properties.CliStrings.ObjectsToSynchronize, typeof (OTSS), OTSS.Default);
        internal CliStringSwitch OutName = new CliStringSwitch("on", "output_name", Properties.strings.SyncScriptPath);
        internal CliStringSwitch OutName2 = new CliStringSwitch("on2", "output_name2", Properties.strings.SyncScriptPath2);
        /// <summary>
        /// Defaults to sql, yet FillOmittedSwitches still prints a hint when /ot is not given and
        /// no export runs. Its value also decides which HTML settings /hro and /hro2 write to, and
        /// an export refuses it.
        /// </summary>
        internal CliEnumSwitch OutType = new CliEnumSwitch("ot", "output_type", Properties.CliStrings.OutputFormat, typeof (Formats), Formats.sql);
        /// <summary>
        /// Built with no default value. FillOmittedSwitches reads it for the two-output hint, and
        /// CheckSwitchesInconsistence reads it for the /hsro2 dependency.
        /// </summary>
        internal CliEnumSwitch OutType2 = new CliEnumSwitch("ot2", "output_type2", Properties.CliStrings.OutputFormat2, typeof (Formats), null);
        /// <summary>
        /// The project file switch. Most Apply methods return early when it is given and their own
        /// switch is not, so the project's saved settings survive. Without it, those methods write
        /// the switch defaults. CheckSwitchesInconsistence requires the extension .axds and an
        /// existing file.
        /// </summary>
        internal CliStringSwitch PF = new CliStringSwitch("pr", "project", Properties.CliStrings.ProjectFilePath);

        /// <summary>
        /// With this switch, equal sources end with code 102 rather than 0.
        /// </summary>
        internal CliBooleanSwitch ReturnErrorCodeOnEqual = new CliBooleanSwitch("rece", "return_error_code_on_equal", "Forces return code 102 – no differences detected, if the compared data sources are equal, otherwise the application returns 0 return code - success", false);
        /// <summary>
        /// Empty by default and accepted only with /crbs. For a database destination,
        /// ApplyPreSyncOptions splits the value into a folder and a file name and rejects an empty
        /// name.
        /// </summary>
        internal CliStringSwitch RollbackScriptFileName = new CliStringSwitch("rsfn", "rollback_script_file_name", Properties.CliStrings.RollbackScriptFileNameDesc, string.Empty);

        internal CliStringSwitch SCB1 = new CliStringSwitch("scb1", "sourcecontrol_branch1", Properties.CliStrings.SourceControlBranch1);
        internal CliStringSwitch SCB2 = new CliStringSwitch("scb2", "sourcecontrol_branch2", Properties.CliStrings.SourceControlBranch2);
        internal CliStringSwitch SCJ1 = new CliStringSwitch("scj1", "sourcecontrol_project1", Properties.CliStrings.SourceControlProject1);
        internal CliStringSwitch SCJ2 = new CliStringSwitch("scj2", "sourcecontrol_project2", Properties.CliStrings.SourceControlProject2);
        internal CliStringSwitch SCL1 = new CliStringSwitch("scl1", "get_sources_by_label1", Properties.CliStrings.GetSourcesByLabel1);
        internal CliStringSwitch SCL2 = new CliStringSwitch("scl2", "get_sources_by_label2", Properties.CliStrings.GetSourcesByLabel2);
        internal CliStringSwitch SCP1 = new CliStringSwitch("scp1", "sourcecontrol_password1", Properties.CliStrings.SourceControlPassword1, "", true);
        internal CliStringSwitch SCP2 = new CliStringSwitch("scp2", "sourcecontrol_password2", Properties.CliStrings.SourceControlPassword2, "", true);
        internal CliStringSwitch SCR1 = new CliStringSwitch("scr1", "sourcecontrol_repository1", Properties.CliStrings.SourceControlRepository1);
        internal CliStringSwitch SCR2 = new CliStringSwitch("scr2", "sourcecontrol_repository2", Properties.CliStrings.SourceControlRepository2);
        internal CliStringSwitch SCS1 = new CliStringSwitch("scs1", "sourcecontrol_server1", Properties.CliStrings.SourceControlServer1);
        internal CliStringSwitch SCS2 = new CliStringSwitch("scs2", "sourcecontrol_server2", Properties.CliStrings.SourceControlServer2);
        internal CliStringSwitch SCSC = new CliStringSwitch("scsc", "sourcecontrol_sync_comments", Properties.CliStrings.SourceControlSyncComments);
        internal CliStringSwitch SCSL = new CliStringSwitch("scsl", "sourcecontrol_sync_label", Properties.CliStrings.SourceControlSyncLabel);

        /// <summary>
        /// Plain string switches registered under the names sct1 and sct2 in place of SCT1 and SCT2
        /// when no driver is installed. Their description adds the not-available text, and their
        /// default is empty.
        /// </summary>
        internal CliStringSwitch SCT1Empty = new CliStringSwitch("sct1", "sourcecontrol_type1", Properties.CliStrings.SourceControlType1 + Properties.CliStrings.SourceControlNotAvailableNow, string.Empty);
        internal CliStringSwitch SCT2Empty = new CliStringSwitch("sct2", "sourcecontrol_type2", Properties.CliStrings.SourceControlType2 + Properties.CliStrings.SourceControlNotAvailableNow, string.Empty);
        internal CliStringSwitch SCU1 = new CliStringSwitch("scu1", "sourcecontrol_user1", Properties.CliStrings.SourceControlUser1);
        internal CliStringSwitch SCU2 = new CliStringSwitch("scu2", "sourcecontrol_user2", Properties.CliStrings.SourceControlUser2);
        /// <summary>
        /// Primary HTML report filters. ApplyReportOptions writes them to the plain or the detailed
        /// HTML settings, chosen by /ot, and an export refuses them.
        /// </summary>
        internal CliEnumSwitch SHRO = new CliEnumSwitch("hro", "html_report_options", Properties.strings.SetOfStructHtmlReportOptions, typeof (SHROS), SHROS.Default);
        internal CliEnumSwitch SHRO2 = new CliEnumSwitch("hro2", "html_report_options2", Properties.strings.SetOfStructHtmlReportOptions, typeof (SHROS), SHROS.Default);
        /// <summary>
        /// Empty by default and accepted only with /csnp. A database destination needs a file name
        /// in the path, while other destinations store the path whole.
        /// </summary>
        internal CliStringSwitch SnapshotFileName = new CliStringSwitch("sfn", "snapshot_file_name", Properties.CliStrings.SnapshotFileNameDesc, string.Empty);
        /// <summary>
        /// Defaults to SSOS.Default, 0xf0. ApplyStructureSynchronizationOptions reads nine of its
        /// flags into the sync options, and the tenth, ith, into CommonGeneral.IncludeError.
        /// </summary>
        internal CliEnumSwitch SSO = new CliEnumSwitch("sso", "struct_sync_options", Properties.CliStrings.SetOfStructSynchronizationOptions, typeof (SSOS), SSOS.Default);
        /// <summary>
        /// The help text is formatted with LocalAppChangesLogFileName when this field is
        /// initialized, so it shows that value and not one set later by ApplyPostSyncOptions. The
        /// switch needs /sync and accepts %datetime% in its path.
        /// </summary>
        internal CliStringSwitch SummaryOutputPath = new CliStringSwitch("suo", "summary_output", string.Format(Properties.strings.SyncSymmaryOutputPathDescription, UI.Commons.LocalAppChangesLogFileName));

        /// <summary>
        /// Package file switches for each side. Each side may use only one of its five package
        /// source switches.
        /// </summary>
        internal CliMultiStringSwitch SwitchIncludeFilePackages1 = new CliMultiStringSwitch("pfs1", "package_files1", SelsaRen.Diff.Shared.Properties.CliStrings.SSISPackageFiles1);
        internal CliMultiStringSwitch SwitchIncludeFilePackages2 = new CliMultiStringSwitch("pfs2", "package_files2", SelsaRen.Diff.Shared.Properties.CliStrings.SSISPackageFiles2);
        internal CliStringSwitch SwitchIncludeSqlServerPackages1 = new CliStringSwitch("ssp1", "sql_server_packages1", SelsaRen.Diff.Shared.Properties.CliStrings.SSISServerPackages1);
        internal CliStringSwitch SwitchIncludeSqlServerPackages2 = new CliStringSwitch("ssp2", "sql_server_packages2", SelsaRen.Diff.Shared.Properties.CliStrings.SSISServerPackages2);
        internal CliStringSwitch SwitchIncludeSSISDBCatalogPackages1 = new CliStringSwitch("sdbp1", "ssisdb_catalog_packages1", SelsaRen.Diff.Shared.Properties.CliStrings.SSISDBCatalogPackages1);
        internal CliStringSwitch SwitchIncludeSSISDBCatalogPackages2 = new CliStringSwitch("sdbp2", "ssisdb_catalog_packages2", SelsaRen.Diff.Shared.Properties.CliStrings.SSISDBCatalogPackages2);
        internal CliStringSwitch SwitchIncludeSsisPackages1 = new CliStringSwitch("isps1", "integration_services_packages1", SelsaRen.Diff.Shared.Properties.CliStrings.SSISPackages1);
        internal CliStringSwitch SwitchIncludeSsisPackages2 = new CliStringSwitch("isps2", "integration_services_packages2", SelsaRen.Diff.Shared.Properties.CliStrings.SSISPackages2);
        internal CliStringSwitch SwitchIncludeSSISProjectPackages1 = new CliStringSwitch("sspr1", "ssis_project_file1", SelsaRen.Diff.Shared.Properties.CliStrings.SSISProjectFile1);
        internal CliStringSwitch SwitchIncludeSSISProjectPackages2 = new CliStringSwitch("sspr2", "ssis_project_file2", SelsaRen.Diff.Shared.Properties.CliStrings.SSISProjectFile2);
        /// <summary>
        /// The before-sync and after-sync output switches are accepted only with this switch, and
        /// an export refuses it.
        /// </summary>
        internal CliBooleanSwitch Sync = new CliBooleanSwitch("sync", "synchronize", Properties.strings.ExecuteScript);
        /// <summary>
        /// Accepts a number or ALL. It needs a /pr project and cannot be combined with an /ig value
        /// that contains ino.
        /// </summary>
        internal CliStringBitwise SyncNewObjects = new CliStringBitwise("sno", "sync_new_objects", SelsaRen.Diff.Shared.Properties.CliStrings.SyncNewObjects);
        /// <summary>
        /// CreateSwitches hides it from help and adds it outside any category.
        /// </summary>
        internal CliStringSwitch SyncReport = new CliStringSwitch("srpt", "synchronization_report", SelsaRen.Diff.Shared.Properties.CliStrings.SyncReportPath);
        /// <summary>
        /// Hidden from help in the constructor. An export refuses it.
        /// </summary>
        internal CliBooleanSwitch TE = new CliBooleanSwitch("te", "treat_list_as_exclude", SelsaRen.Diff.Shared.Properties.CliStrings.TreatAsExclude);

        /// <summary>
        /// Works like SummaryOutputPath. The help text embeds the warnings log name that is current
        /// at field initialization, and the switch needs /sync.
        /// </summary>
        internal CliStringSwitch WarningsOutputPath = new CliStringSwitch("wao", "warnings_output", string.Format(Properties.strings.WarningsOutputPathDescription, UI.Commons.LocalAppWarningsLogFileName));

        /// <summary>
        /// Collation switches for each side. They go into the DatasourceSwitchSet objects.
        /// </summary>
        private readonly CliStringSwitch C1 = new CliStringSwitch("c1", "collation1", SelsaRen.Diff.Shared.Properties.CliStrings.DefaultCollation1);
        private readonly CliStringSwitch C2 = new CliStringSwitch("c2", "collation2", SelsaRen.Diff.Shared.Properties.CliStrings.DefaultCollation2);
        /// <summary>
        /// The compatibility level switches default to SQL2005 on both sides.
        /// </summary>
        private readonly CliEnumSwitch CL1 = new CliEnumSwitch("cl1", "compatibility_level1", SelsaRen.Diff.Shared.Properties.CliStrings.CompatibilityLevel1, typeof (CliServerVersion), CliServerVersion.SQL2005);
        private readonly CliEnumSwitch CL2 = new CliEnumSwitch("cl2", "compatibility_level2", SelsaRen.Diff.Shared.Properties.CliStrings.CompatibilityLevel2, typeof (CliServerVersion), CliServerVersion.SQL2005);
        /// <summary>
        /// Database name switches, one source kind for each side. Without a project,
        /// FillOmittedSwitches prints server and login hints when /d1 is given without /s1 or /u1.
        /// </summary>
        private readonly CliStringSwitch D1 = new CliStringSwitch("d1", "database1", Properties.strings.SourceDatabaseName);
        private readonly CliStringSwitch D2 = new CliStringSwitch("d2", "database2", Properties.strings.DestinationDatabaseName);
        /// <summary>
        /// Defaults to None, which ApplyStructSyncOptions turns into ManageOwners false.
        /// </summary>
        private readonly CliEnumSwitch MO = new CliEnumSwitch("mo", "manage_owners", Properties.CliStrings.ManageOwnersDesc, typeof (MOS), MOS.None);
        private readonly CliStringSwitch P1 = new CliStringSwitch("p1", "password1", Properties.strings.SourcePassword, "", true);
        private readonly CliStringSwitch P2 = new CliStringSwitch("p2", "password2", Properties.strings.DestinationPassword, "", true);
        /// <summary>
        /// Object classes that ApplyIncludeExclude has already reset. ApplyIncludeExclude only adds
        /// to this list, so its contents carry from the include pass into the exclude pass.
        /// </summary>
        private readonly List<SqlObjClass> processedTypes = new List<SqlObjClass>();
        /// <summary>
        /// The server switches default to (local). With no /s1 or /s2, FillOmittedSwitches only
        /// prints a hint.
        /// </summary>
        private readonly CliStringSwitch S1 = new CliStringSwitch("s1", "server1", Properties.strings.SourceServerName, "(local)");
        private readonly CliStringSwitch S2 = new CliStringSwitch("s2", "server2", Properties.strings.DestinationServerName, "(local)");

        /// <summary>
        /// Boolean switches for each side. They go into the DatasourceSwitchSet objects next to the
        /// login and password switches.
        /// </summary>
        private CliBooleanSwitch AD1 = new CliBooleanSwitch("ad1", "activedirectory1", SelsaRen.Diff.Shared.Properties.CliStrings.ActiveDirectory1Desc);
        private CliBooleanSwitch AD2 = new CliBooleanSwitch("ad2", "activedirectory2", SelsaRen.Diff.Shared.Properties.CliStrings.ActiveDirectory2Desc);
        /// <summary>
        /// Source-control folder switches. In the one-source rule each one counts as its side's
        /// source kind, next to /d, /sn, /sf and /b.
        /// </summary>
        private readonly CliStringSwitch SCF1 = new CliStringSwitch("scf1", "sourcecontrol_folder1", Properties.CliStrings.SourceControlFolder1);
        private readonly CliStringSwitch SCF2 = new CliStringSwitch("scf2", "sourcecontrol_folder2", Properties.CliStrings.SourceControlFolder2);
        /// <summary>
        /// Script folder switches, one source kind for each side. A side also counts as named when
        /// its script folder switch is given.
        /// </summary>
        private readonly CliStringSwitch SF1 = new CliStringSwitch("sf1", "script_folder1", Properties.CliStrings.ScriptFolder1);
        private readonly CliStringSwitch SF2 = new CliStringSwitch("sf2", "script_folder2", Properties.CliStrings.ScriptFolder2);
        /// <summary>
        /// Snapshot switches, one source kind for each side.
        /// </summary>
        private readonly CliStringSwitch SN1 = new CliStringSwitch("sn1", "snapshot1", Properties.strings.SourceSnapshot);
        private readonly CliStringSwitch SN2 = new CliStringSwitch("sn2", "snapshot2", Properties.strings.DestinationSnapshot);
        private readonly CliStringSwitch U1 = new CliStringSwitch("u1", "user1", Properties.strings.SourceLogin, "", true);
        private readonly CliStringSwitch U2 = new CliStringSwitch("u2", "user2", Properties.strings.DestinationLogin, "", true);

        private CliEnumSwitch m_excel_report_options = new CliEnumSwitch("exco", "excel_report_options", SelsaRen.Diff.Shared.Properties.CliStrings.SetOfExelReportOptions, typeof (Exros), Exros.Default);
        private CliEnumSwitch m_excel_report_options2 = new CliEnumSwitch("exco2", "excel_report_options2", SelsaRen.Diff.Shared.Properties.CliStrings.SetOfExelReportOptions, typeof (Exros), Exros.Default);
        /// <summary>
        /// ApplyPackageOptions turns on PackIsDefaultDb when this switch is given and stores its
        /// text as the default database.
        /// </summary>
        private CliStringSwitch m_indicateDefaultDatabase = new CliStringSwitch("ddb", "indicate_default_db", SelsaRen.Diff.Shared.Properties.CliStrings.IndicateDefaultDatabase);
        private CliStringSwitch m_packAuthor = new CliStringSwitch("pkaa", "package_author", SelsaRen.Diff.Shared.Properties.CliStrings.PackageAuthor);
        private CliStringSwitch m_packComments = new CliStringSwitch("pkac", "package_comments", SelsaRen.Diff.Shared.Properties.CliStrings.PackageComments);
        private CliStringSwitch m_packName = new CliStringSwitch("pknm", "package_name", SelsaRen.Diff.Shared.Properties.CliStrings.PackageName);
        private CliStringSwitch m_packCopy = new CliStringSwitch("pkco", "package_company", SelsaRen.Diff.Shared.Properties.CliStrings.PackageCompany);
        /// <summary>
        /// The three file creation switches default to false. ApplyPackageOptions copies their
        /// boolean values only when they are given, so a given switch can also turn an option off.
        /// </summary>
        private CliBooleanSwitch m_packCreateComFile = new CliBooleanSwitch("ccf", "create_com", SelsaRen.Diff.Shared.Properties.CliStrings.CreateComFile, false);
        private CliBooleanSwitch m_packCreateDatFile = new CliBooleanSwitch("cdf", "create_dat", SelsaRen.Diff.Shared.Properties.CliStrings.CreateDatFile, false);
        private CliBooleanSwitch m_packCreateManifestFile = new CliBooleanSwitch("cmf", "create_mfs", SelsaRen.Diff.Shared.Properties.CliStrings.CreateManifestFile, false);
        /// <summary>
        /// Defaults to ask. ApplyPackageOptions maps abort and ignore, and any other value becomes
        /// AskForConfirm.
        /// </summary>
        private CliEnumSwitch m_packErr = new CliEnumSwitch("pke", "package_error", SelsaRen.Diff.Shared.Properties.CliStrings.PackageErrorHandling, typeof (PackageErrorHandling), PackageErrorHandling.ask);
        private CliStringSwitch m_packLegal = new CliStringSwitch("pkal", "package_legal", SelsaRen.Diff.Shared.Properties.CliStrings.PackageLegal);
        /// <summary>
        /// ApplyPackageOptions resets OpenProjectInVs on each run and sets it from this switch only
        /// when the switch is given.
        /// </summary>
        private CliBooleanSwitch m_packOpenSolutionInVisualStudio = new CliBooleanSwitch("ovs", "open_in_vs", SelsaRen.Diff.Shared.Properties.CliStrings.OpenSolutionInVisualStudio, false);
        private CliBooleanSwitch m_packRunExecutableNow = new CliBooleanSwitch("ren", "run_exe_now", SelsaRen.Diff.Shared.Properties.CliStrings.RunExeNow, false);
        private CliBooleanSwitch m_packUseCompression = new CliBooleanSwitch("pkcm", "package_compression", SelsaRen.Diff.Shared.Properties.CliStrings.UseCompression, false);
        /// <summary>
        /// Defaults to VS2019. ApplyPackageOptions maps each member to the engine enum by name.
        /// </summary>
        private CliEnumSwitch m_packVisualStudioVersion = new CliEnumSwitch("vsv", "vs_ver", SelsaRen.Diff.Shared.Properties.CliStrings.VisualStudioVersion, typeof (VisualStudioVersion), VisualStudioVersion.VS2019);
        /// <summary>
        /// Defaults to IgnoreWarnings and is exposed through WarnHandling. It is registered in the
        /// general sync options category.
        /// </summary>
        private CliEnumSwitch m_wh = new CliEnumSwitch("wh", "warnings_handling", SelsaRen.Diff.Shared.Properties.CliStrings.WarningHandling, typeof (WarningHandling), WarningHandling.IgnoreWarnings);

        /// <summary>
        /// Output path switches in the general sync options category. CheckSwitchesInconsistence
        /// requires the actions path to have an existing parent folder.
        /// </summary>
        internal CliStringSwitch ActionsOutputPath = new CliStringSwitch("aco", "actions_output", Properties.CliStrings.ActionsOutputPathDesc);
        internal CliStringSwitch ExecutionResultsPath = new CliStringSwitch("ero", "execution_results_output", Properties.CliStrings.ExecutionResultsPathDesc);
        internal CliStringSwitch DependenciesOutputPath = new CliStringSwitch("dpo", "dependencies_output", Properties.CliStrings.DependenciesOutputPath);
        #endregion

        /// <summary>
        /// Builds an enum type at run time with one member per registered source-control driver, so
        /// the help output and the parser of /sct1 and /sct2 list exactly the installed drivers. If
        /// the collection is empty, no type is built and SCT1 and SCT2 stay null; CreateSwitches
        /// then registers SCT1Empty and SCT2Empty under the same names instead.
        /// </summary>
        public DiffCliProcessor()
        {
            #region Create source control switch information for console help
            // The driver collection is a shared singleton. Its count alone decides between a real
            // enum switch and the plain string switches.
            SourceControlDriverCollection driverCollection = SourceControlDriverCollection.Instance;
            if (driverCollection.Count > 0)
            {
                // Each construction defines a new in-memory assembly with this fixed name and
                // version. Run access means the assembly can be executed but not saved.
                AssemblyName assemblyName = new AssemblyName("NDEnum");
                assemblyName.Version = new Version("1.0.0.0");
                AssemblyBuilder asmBuilder = AppDomain.CurrentDomain.DefineDynamicAssembly(assemblyName, AssemblyBuilderAccess.Run);
                ModuleBuilder modBuilder = asmBuilder.DefineDynamicModule("NDEnum");
                // A public enum backed by int, so each driver's position in the loop becomes its
                // numeric value.
                EnumBuilder enumBuilder = modBuilder.DefineEnum("SourceControlDriver", TypeAttributes.Public, typeof (int));
                Type descrType = typeof (DescriptionAttribute);
                // Finds the DescriptionAttribute constructor that takes one string. Every member's
                // attribute reuses it.
                ConstructorInfo ctorInfo = descrType.GetConstructor(new Type[] {typeof (string)});
                // Members get the values 0, 1, 2 and so on, in the order the collection enumerates
                // the drivers.
                int cnt = 0;
                foreach (SourceControlDriver driver in driverCollection)
                {
                    // The Description attribute keeps the driver's unique name exactly as written,
                    // next to the normalized member name.
                    CustomAttributeBuilder builder =
                        new CustomAttributeBuilder(ctorInfo, new object[] {driver.Descriptor.UniqueName});
                    // A member name is the driver's unique name in invariant lower case with
                    // spaces removed. For example, "My Driver" becomes "mydriver". Two drivers
                    // whose names differ only in case or spaces would give the same member name.
                    FieldBuilder fieldBuilder = 
                        enumBuilder.DefineLiteral(driver.Descriptor.UniqueName.ToLower(CultureInfo.InvariantCulture).Replace(" ", string.Empty), cnt);
                    fieldBuilder.SetCustomAttribute(builder);
                    cnt++;
                }
                // CreateType completes the enum, and no member can be added after this point.
                this.sourceControlTypes = enumBuilder.CreateType();
                // A null default is passed, so these enum switches carry no default value.
                SCT1 = new CliEnumSwitch("sct1", "sourcecontrol_type1", Properties.CliStrings.SourceControlType1, sourceControlTypes, null);
                SCT2 = new CliEnumSwitch("sct2", "sourcecontrol_type2", Properties.CliStrings.SourceControlType2, sourceControlTypes, null);
            }
            #endregion
            // Both data source sets share the one ExportDatasource switch. Each set gets its own
            // side-numbered switches, and SCT1 or SCT2 may be null here when no driver is
            // installed.
            DatasourceSwitches1 = new DatasourceSwitchSet(SN1, S1, D1, U1, P1, AD1, SCF1, SCT1, SCS1, SCU1, SCP1, SCR1, SCJ1, SCB1, SCL1, SF1, C1, CL1, B1, m_bs1, ExportDatasource);
            DatasourceSwitches2 = new DatasourceSwitchSet(SN2, S2, D2, U2, P2, AD2, SCF2, SCT2, SCS2, SCU2, SCP2, SCR2, SCJ2, SCB2, SCL2, SF2, C2, CL2, B2, m_bs2, ExportDatasource);
            // Package switch sets for each side. Process and CheckSwitchesInconsistence read them.
            SSISDatasourceSwitches1 = new SSISDatasourceSwitchSet(SwitchIncludeSsisPackages1, SwitchIncludeFilePackages1, SwitchIncludeSqlServerPackages1, SwitchIncludeSSISDBCatalogPackages1, SwitchIncludeSSISProjectPackages1);
            SSISDatasourceSwitches2 = new SSISDatasourceSwitchSet(SwitchIncludeSsisPackages2, SwitchIncludeFilePackages2, SwitchIncludeSqlServerPackages2, SwitchIncludeSSISDBCatalogPackages2, SwitchIncludeSSISProjectPackages2);
            // Hidden switches are still registered in CreateSwitches and still parsed. They only
            // drop out of the help listing.
            ObjType.Hidden = true;
            IncList.Hidden = true;
            TE.Hidden = true;
        }

        public object IgnoreCase { get; private set; }

        /// <summary>
        /// Every Apply method writes into this shared options object, so they act on whichever
        /// project is current when they run.
        /// </summary>
        internal static Options CO
        {
            get
            {
                return UI.Commons.CurrentProjectOptions;
            }
        }

        /// <summary>
        /// Exposes the same collection instance that CreateSwitches fills, for GetTelemetryData and
        /// GetTextFromExitCode.
        /// </summary>
        internal CliSwitchCollection Csc
        {
            get
            {
                return csc;
            }
        }

        internal CliEnumSwitch WarnHandling
        {
            get
            {
                return m_wh;
            }
        }

        internal CliStringSwitch PackageName
        {
            get
            {
                return m_packName;
            }
        }

        /// <summary>
        /// These four switches are static, so every processor instance shares them. Setting Hidden
        /// on TraceMode in CreateSwitches changes the shared object, and
        /// AreNonGUISwitchesInitialized compares against these instances by reference.
        /// </summary>
        internal static CliBooleanSwitch IgnoreParsingErrors = new CliBooleanSwitch("ipe", "ignore_parsing_errors", SelsaRen.Diff.Shared.Properties.CliStrings.IgnoreParsErrors);
        internal static CliBooleanSwitch LoggingMode = new CliBooleanSwitch("lg", "logging", SelsaRen.Diff.Shared.Properties.CliStrings.Logging);
        internal static CliBooleanSwitch ProfilingMode = new CliBooleanSwitch("pe", "profiling", SelsaRen.Diff.Shared.Properties.CliStrings.ProfilingMode);
        internal static CliBooleanSwitch TraceMode = new CliBooleanSwitch("tt", "trace", SelsaRen.Diff.Shared.Properties.CliStrings.TimeTrace);

        /// <summary>
        /// Parses with the invariant culture. A null, badly formed or out-of-range value returns
        /// false with errString, and dest stays 0. For example, "32" gives 32, while "abc" and
        /// "9223372036854775808" both fail.
        /// </summary>
        public static bool StringToLong(string source, string errString, out long dest, out string realError)
        {
            // Set before parsing so that the out value is 0 on every failure path.
            dest = 0;
            try
            {
                // The default integer style allows white space around the number and a leading
                // sign. So " -5 " parses to -5, while "1,000" and "0x10" fail.
                dest = long.Parse(source, CultureInfo.InvariantCulture);
                realError = "";
                return true;
            }
            catch (ArgumentNullException)
            {
                // Every failure returns the caller's message unchanged, so callers get one text
                // for a null, malformed or too large value.
                realError = errString;
                return false;
            }
            catch (FormatException)
            {
                realError = errString;
                return false;
            }
            catch (OverflowException)
            {
                realError = errString;
                return false;
            }
        }

        /// <summary>
        /// With a project, an omitted /ita keeps the project's table settings. Without one, the
        /// default set (column order, data spaces, fill factor) is applied.
        /// </summary>
        public void ApplyIgnoreTableAttributes()
        {
            // The early return happens only with a project. Without one, an omitted /ita still
            // writes the switch's default set.
            if (!ITA.IsApplied && PF.IsApplied)
            {
                return;
            }
            // Every flag below is assigned, so none keeps its earlier value. For example, /ita:ico
            // turns column order on and every other table flag off, including data spaces and fill
            // factor from the default.
            var ignoredTables = CO.StructureComparisonIgnoredTables;
            ignoredTables.IgnoreIndexSortOrder = ITA.HasValueOf(ITAS.IgnoreIndexSortOrder);
            // The single icdc flag drives both the default and the check constraint settings.
            ignoredTables.IgnoreDefaults = ITA.HasValueOf(ITAS.IgnoreCheckDefaultConstraints);
            ignoredTables.IgnoreChecks = ITA.HasValueOf(ITAS.IgnoreCheckDefaultConstraints);
            ignoredTables.IgnoreCollations = ITA.HasValueOf(ITAS.IgnoreCollations);
            ignoredTables.IgnoreColumnOrders = ITA.HasValueOf(ITAS.IgnoreColumnOrder);
            ignoredTables.IgnoreConstraintNames = ITA.HasValueOf(ITAS.IgnoreConstraintNames);
            ignoredTables.IgnoreDataCompression = ITA.HasValueOf(ITAS.IgnoreDataCompression);
            ignoredTables.IgnoreFileGroups = ITA.HasValueOf(ITAS.IgnoreDataspaces);
            ignoredTables.IgnoreFillfactor = ITA.HasValueOf(ITAS.IgnoreFillfactor);
            ignoredTables.IgnoreForeignKeysActions = ITA.HasValueOf(ITAS.IgnoreForeignKeysActions);
            ignoredTables.IgnoreForeignKeys = ITA.HasValueOf(ITAS.IgnoreForeignKeys);
            ignoredTables.IgnoreFullTextIndexes = ITA.HasValueOf(ITAS.IgnoreFullTextIndexes);
            ignoredTables.IgnoreIdentity = ITA.HasValueOf(ITAS.IgnoreIdentity);
            ignoredTables.IgnoreIdentitySeedAndIncrement = ITA.HasValueOf(ITAS.IgnoreIdentitySeedAndIncrement);
            ignoredTables.IgnoreIndexes = ITA.HasValueOf(ITAS.IgnoreIndexes);
            ignoredTables.IgnoreIndexesName = ITA.HasValueOf(ITAS.IgnoreIndexesNames);
            ignoredTables.IgnoreNotForReplication = ITA.HasValueOf(ITAS.IgnoreNotForReplication);
            ignoredTables.IgnoreIndexLock = ITA.HasValueOf(ITAS.IgnoreIndexLock);
            ignoredTables.IgnoreLockEscalation = ITA.HasValueOf(ITAS.IgnoreLockEscalation);
            ignoredTables.IgnorePrimaryKeys = ITA.HasValueOf(ITAS.IgnorePrimaryKeys);
            ignoredTables.IgnoreSecondaryAttributes = ITA.HasValueOf(ITAS.IgnoreSecondaryAttributes);
            ignoredTables.IgnoreStatistics = ITA.HasValueOf(ITAS.IgnoreStatistics);
            ignoredTables.IgnoreUniques = ITA.HasValueOf(ITAS.IgnoreUniqueConstraints);
            ignoredTables.IgnoreUserDefinedDataTypes = ITA.HasValueOf(ITAS.IgnoreUserDefinedDatatypes);
            ignoredTables.IgnoreWithNoCheck = ITA.HasValueOf(ITAS.IgnoreWithNoCheck);
            ignoredTables.IgnoreChangeTracking = ITA.HasValueOf(ITAS.IgnoreChangeTracking);
            ignoredTables.IgnoreNextFileGroups = ITA.HasValueOf(ITAS.IgnoreNextFileGroups);
        }

        /// <summary>
        /// Each package option changes the project only when its switch is given, except
        /// OpenProjectInVs.
        /// </summary>
        public void ApplyPackageOptions()
        {
            // Compression changes only when /pkcm is given, and then it takes the switch's boolean
            // value.
            if (m_packUseCompression.IsApplied)
            {
                CO.Package.NetCompression = m_packUseCompression.BooleanValue;
            }
            // Any value other than abort or ignore becomes ask-for-confirmation.
            if (m_packErr.IsApplied)
            {
                // The values are tested in order, and the first match wins.
                if (m_packErr.HasValueOf(PackageErrorHandling.abort))
                {
                    CO.Package.PackTransaction = ErrorHandling.Abort;
                }
                else if (m_packErr.HasValueOf(PackageErrorHandling.ignore))
                {
                    CO.Package.PackTransaction = ErrorHandling.Ignore;
                }
                else
                {
                    CO.Package.PackTransaction = ErrorHandling.AskForConfirm;
                }
            }
            // A given text switch turns on its use flag and stores the text. No branch here turns
            // a use flag off, so an omitted switch keeps the project's setting.
            if (m_packAuthor.IsApplied)
            {
                CO.Package.UseAuthor = true;
                CO.Package.Author = m_packAuthor.StringValue;
            }
            if (m_packCopy.IsApplied)
            {
                CO.Package.UseCompany = true;
                CO.Package.Company = m_packCopy.StringValue;
            }
            if (m_packLegal.IsApplied)
            {
                CO.Package.UseLegal = true;
                CO.Package.Legal = m_packLegal.StringValue;
            }
            if (m_packComments.IsApplied)
            {
                CO.Package.UseComments = true;
                CO.Package.Comments = m_packComments.StringValue;
            }
            // Maps the switch enum to the engine enum by name. Any unmatched value falls back to
            // 2019.
            if (m_packVisualStudioVersion.IsApplied)
            {
                if (m_packVisualStudioVersion.HasValueOf(VisualStudioVersion.VS2005))
                {
                    CO.Package.VSVersion = SelsaRen.Diff.Shared.Engine.Options.VisualStudioVersion.VisualStudio2005;
                }
                else if (m_packVisualStudioVersion.HasValueOf(VisualStudioVersion.VS2008))
                {
                    CO.Package.VSVersion = SelsaRen.Diff.Shared.Engine.Options.VisualStudioVersion.VisualStudio2008;
                }
                else if (m_packVisualStudioVersion.HasValueOf(VisualStudioVersion.VS2010))
                {
                    CO.Package.VSVersion = SelsaRen.Diff.Shared.Engine.Options.VisualStudioVersion.VisualStudio2010;
                }
                else if (m_packVisualStudioVersion.HasValueOf(VisualStudioVersion.VS2012))
                {
                    CO.Package.VSVersion = SelsaRen.Diff.Shared.Engine.Options.VisualStudioVersion.VisualStudio2012;
                }
                else if (m_packVisualStudioVersion.HasValueOf(VisualStudioVersion.VS2013))
                {
                    CO.Package.VSVersion = SelsaRen.Diff.Shared.Engine.Options.VisualStudioVersion.VisualStudio2013;
                }
                else if (m_packVisualStudioVersion.HasValueOf(VisualStudioVersion.VS2015))
                {
                    CO.Package.VSVersion = SelsaRen.Diff.Shared.Engine.Options.VisualStudioVersion.VisualStudio2015;
                }
                else if (m_packVisualStudioVersion.HasValueOf(VisualStudioVersion.VS2017))
                {
                    CO.Package.VSVersion = SelsaRen.Diff.Shared.Engine.Options.VisualStudioVersion.VisualStudio2017;
                }
                else if (m_packVisualStudioVersion.HasValueOf(VisualStudioVersion.VS2019))
                {
                    CO.Package.VSVersion = SelsaRen.Diff.Shared.Engine.Options.VisualStudioVersion.VisualStudio2019;
                }
                else
                {
                    CO.Package.VSVersion = SelsaRen.Diff.Shared.Engine.Options.VisualStudioVersion.VisualStudio2019;
                }
            }

            // Setting a default database also turns on its use flag. The same holds for author,
            // company, legal text, comments and package name.
            if (m_indicateDefaultDatabase.IsApplied)
            {
                CO.Package.PackIsDefaultDb = true;
                CO.Package.PackDefaultDb = m_indicateDefaultDatabase.StringValue;
            }
            // Unlike the text switches, these copy BooleanValue, so a given switch can also set
            // the option to false.
            if (m_packCreateManifestFile.IsApplied)
            {
                CO.Package.CopyManifestFile = m_packCreateManifestFile.BooleanValue;
            }
            if (m_packCreateDatFile.IsApplied)
            {
                CO.Package.CopyDatFile = m_packCreateDatFile.BooleanValue;
            }
            if (m_packCreateComFile.IsApplied)
            {
                CO.Package.CopyComFile = m_packCreateComFile.BooleanValue;
            }
            // OpenProjectInVs is reset to false on every run, so the solution opens only when /ovs
            // asks for it.
            CO.Package.OpenProjectInVs = false;
            // RunInstaller changes only when /ren is given. Otherwise it keeps its earlier value.
            if (m_packRunExecutableNow.IsApplied)
            {
                CO.Package.RunInstaller = m_packRunExecutableNow.BooleanValue;
            }
            if (m_packOpenSolutionInVisualStudio.IsApplied)
            {
                CO.Package.OpenProjectInVs = m_packOpenSolutionInVisualStudio.BooleanValue;
            }
            if (m_packName.IsApplied)
            {
                CO.Package.UsePackageAppName = true;
                CO.Package.PackageAppName = m_packName.StringValue;
            }
        }

        /// <summary>
        /// %datetime% becomes a 14-digit yyyyMMddHHmmss local time stamp, so "log_%datetime%.txt"
        /// becomes "log_" followed by 14 digits and ".txt". Each path reads the clock separately,
        /// so the two stamps can differ.
        /// </summary>
        public void ApplyPostSyncOptions()
        {
            // The new names go into UI.Commons, not into CO. The replacement is case-sensitive and
            // covers every occurrence, so %DATETIME% is left as written and
            // "a_%datetime%_%datetime%" gets two stamps.
            if (WarningsOutputPath.IsApplied)
            {
                UI.Commons.LocalAppWarningsLogFileName = WarningsOutputPath.StringValue.Replace("%datetime%", DateTime.Now.ToString("yyyyMMddHHmmss"));
            }
            if (SummaryOutputPath.IsApplied)
            {
                UI.Commons.LocalAppChangesLogFileName = SummaryOutputPath.StringValue.Replace("%datetime%", DateTime.Now.ToString("yyyyMMddHHmmss"));
            }
        }

        /// <summary>
        /// Reads the destination type of the loaded project, so it must run after the project or
        /// switches have set it up. Destination types other than database, script folder and source
        /// control take nothing from these switches.
        /// </summary>
        public void ApplyPreSyncOptions()
        {
            // Database destinations get these settings on CO. Script folder and source-control
            // destinations get them on RootDiffProject.SynchronizationWizardOptions.
            if (UI.Commons.CurrentProject.DestinationDatabase.DatabaseInfo.DiffSourceType == DiffDataSourceType.Database)
            {
                // Both flags are copied whether or not their switches were given, so an omitted
                // switch writes false over the project's value.
                CO.CreateRollbackScriptPriorSync = CreateRollbackScriptBeforeSync.BooleanValue;
                CO.CreateSnapshotPriorSync = CreateSnapshotBeforeSync.BooleanValue;

                if (RollbackScriptFileName.IsApplied)
                {
                    // For a database destination the path is split into folder and name. A path
                    // ending in a separator, such as "C:\out\", leaves an empty name and is
                    // rejected.
                    CO.RollbackScriptFilePath = System.IO.Path.GetDirectoryName(RollbackScriptFileName.StringValue);
                    // For example, "C:\out\roll.sql" gives the folder "C:\out" and the name
                    // "roll.sql". A bare "roll.sql" gives an empty folder and is still accepted.
                    CO.RollbackScriptFileName = System.IO.Path.GetFileName(RollbackScriptFileName.StringValue);

                    if (string.IsNullOrEmpty(CO.RollbackScriptFileName))
                    {
                        throw new CliException(CliCodes.NO_FILE, Properties.CliStrings.RollbackScriptFileNameDesc);
                    }
                }
                if (SnapshotFileName.IsApplied)
                {
                    // The snapshot path is split the same way as the rollback path, and only an
                    // empty file name is rejected.
                    CO.SnapshotFilePath = System.IO.Path.GetDirectoryName(SnapshotFileName.StringValue);
                    CO.SnapshotFileName = System.IO.Path.GetFileName(SnapshotFileName.StringValue);

                    if (string.IsNullOrEmpty(CO.SnapshotFileName))
                    {
                        throw new CliException(CliCodes.NO_FILE, Properties.CliStrings.SnapshotFileNameDesc);
                    }
                }
            }
            else if (UI.Commons.CurrentProject.DestinationDatabase.DatabaseInfo.DiffSourceType == DiffDataSourceType.ScriptFolder ||
                    UI.Commons.CurrentProject.DestinationDatabase.DatabaseInfo.DiffSourceType == DiffDataSourceType.SourceControl)
            {
                // Here too the values are copied whether or not the switches were given, so an
                // omitted switch writes false.
                UI.Commons.RootDiffProject.SynchronizationWizardOptions.BackupScriptsBeforeSynchronization =
                    CreateSnapshotBeforeSync.BooleanValue;
                UI.Commons.RootDiffProject.SynchronizationWizardOptions.CopyScriptFolder =
                    CopyFolderBeforeSync.BooleanValue;
                if (SnapshotFileName.IsApplied)
                {
                    // Script folder and source-control destinations keep the full path as given.
                    // Only an empty value is rejected.
                    UI.Commons.RootDiffProject.SynchronizationWizardOptions.BackupScriptsSnapshotFilePath =
                    SnapshotFileName.StringValue;

                    if (string.IsNullOrEmpty(UI.Commons.RootDiffProject.SynchronizationWizardOptions.BackupScriptsSnapshotFilePath))
                    {
                        throw new CliException(CliCodes.NO_FILE, Properties.CliStrings.SnapshotFileNameDesc);
                    }
                }
                // The folder is copied only with /bsf. CheckSwitchesInconsistence has already
                // refused /bsfp without /bsf.
                if (CopyFolderBeforeSync.IsApplied)
                {
                    UI.Commons.RootDiffProject.SynchronizationWizardOptions.CopyScriptFolderDirectory =
                        CopyFolderDirectory.StringValue;
                }
            }
        }

        /// <summary>
        /// /hro writes to the plain or the detailed HTML settings, chosen by the primary /ot. For
        /// XML output, the settings object taken from the detailed HTML report is stored as the XML
        /// settings.
        /// </summary>
        public void ApplyReportOptions()
        {
            // The six content filters are replaced as a set, so any flag left out of /hro turns
            // that filter off.
            if (SHRO.IsApplied)
            {
                StructureHtmlOptions sho = null;
                // For example, /ot:hs edits the plain HTML settings, while /ot:h, /ot:x or any
                // other value edits the detailed ones.
                if (OutType.HasValueOf(Formats.html_simple))
                {
                    sho = UI.Commons.RootDiffProject.ReportSettings.StructurePlainHtml;
                }
                else
                {
                    sho = UI.Commons.RootDiffProject.ReportSettings.StructureDetailedHtml;
                }
                sho.Different = SHRO.HasValueOf(SHROS.Different);
                sho.Equal = SHRO.HasValueOf(SHROS.Equal);
                sho.SourceOnly = SHRO.HasValueOf(SHROS.Source);
                sho.DestinationOnly = SHRO.HasValueOf(SHROS.Destination);
                sho.CheckedOnly = SHRO.HasValueOf(SHROS.CheckedOnly);
                sho.IncludeScripts = SHRO.HasValueOf(SHROS.IncludeScripts);
                // The report section flags are always forced on. Only the six content filters come
                // from the switch.
                sho.ComparisonResultsByObject = true;
                sho.ObjectsCompared = true;
                sho.ComparisonOptions = true;
                sho.ReportOptions = true;
                sho.ComparisonSummary = true;
                sho.DifferencesByObject = true;
                sho.SummaryReport = true;

                // Stores the edited object back. With /ot:x the detailed settings are stored as
                // Xml, so the /xeo block below starts from the /hro filters.
                if (OutType.HasValueOf(Formats.html_simple))
                {
                    UI.Commons.RootDiffProject.ReportSettings.StructurePlainHtml = sho;
                }
                else if (OutType.HasValueOf(Formats.xml))
                {
                    UI.Commons.RootDiffProject.ReportSettings.Xml = sho;
                }
                else
                {
                    UI.Commons.RootDiffProject.ReportSettings.StructureDetailedHtml = sho;
                }
            }
            // Schema report filters go to StructureHtml whatever /ot is.
            // CheckSwitchesInconsistence has already required a schema value for /ot.
            if (m_structure_report_options.IsApplied)
            {
                StructureHtmlOptions dho = UI.Commons.RootDiffProject.ReportSettings.StructureHtml;
                dho.Different = m_structure_report_options.HasValueOf(SHROS.Different);
                dho.Equal = m_structure_report_options.HasValueOf(SHROS.Equal);
                dho.SourceOnly = m_structure_report_options.HasValueOf(SHROS.Source);
                dho.DestinationOnly = m_structure_report_options.HasValueOf(SHROS.Destination);
                dho.CheckedOnly = m_structure_report_options.HasValueOf(SHROS.CheckedOnly);
                dho.IncludeScripts = m_structure_report_options.HasValueOf(SHROS.IncludeScripts);
                dho.ComparisonResultsByObject = true;
                dho.ObjectsCompared = true;
                dho.ComparisonOptions = true;
                dho.ReportOptions = true;
                dho.ComparisonSummary = true;
                dho.DifferencesByObject = true;
                dho.SummaryReport = true;
                UI.Commons.RootDiffProject.ReportSettings.StructureHtml = dho;
            }
            // The Excel filters are tested with SHROS values, and Exros uses the same bits.
            if (m_excel_report_options.IsApplied)
            {
                StructureHtmlOptions dho = UI.Commons.RootDiffProject.ReportSettings.Excel;
                dho.Different = m_excel_report_options.HasValueOf(SHROS.Different);
                dho.Equal = m_excel_report_options.HasValueOf(SHROS.Equal);
                dho.SourceOnly = m_excel_report_options.HasValueOf(SHROS.Source);
                dho.DestinationOnly = m_excel_report_options.HasValueOf(SHROS.Destination);
                dho.CheckedOnly = m_excel_report_options.HasValueOf(SHROS.CheckedOnly);
                dho.IncludeScripts = m_excel_report_options.HasValueOf(SHROS.IncludeScripts);
                dho.ComparisonResultsByObject = true;
                dho.ObjectsCompared = true;
                dho.ComparisonOptions = true;
                dho.ReportOptions = true;
                dho.ComparisonSummary = true;
                dho.DifferencesByObject = true;
                dho.SummaryReport = true;
                UI.Commons.RootDiffProject.ReportSettings.Excel = dho;
            }
            // Runs after the /hro block. So with /ot:x and both /hro and /xeo given, the /xeo
            // filters replace the six filters that /hro just stored.
            if (m_xml_report_options.IsApplied)
            {
                StructureHtmlOptions dho = UI.Commons.RootDiffProject.ReportSettings.Xml;
                dho.Different = m_xml_report_options.HasValueOf(SHROS.Different);
                dho.Equal = m_xml_report_options.HasValueOf(SHROS.Equal);
                dho.SourceOnly = m_xml_report_options.HasValueOf(SHROS.Source);
                dho.DestinationOnly = m_xml_report_options.HasValueOf(SHROS.Destination);
                dho.CheckedOnly = m_xml_report_options.HasValueOf(SHROS.CheckedOnly);
                dho.IncludeScripts = m_xml_report_options.HasValueOf(SHROS.IncludeScripts);
                dho.ComparisonResultsByObject = true;
                dho.ObjectsCompared = true;
                dho.ComparisonOptions = true;
                dho.ReportOptions = true;
                dho.ComparisonSummary = true;
                dho.DifferencesByObject = true;
                dho.SummaryReport = true;
                UI.Commons.RootDiffProject.ReportSettings.Xml = dho;
            }
        }

        /// <summary>
        /// With a project, an omitted /oe keeps the project's script format. Comments and print
        /// statements are stored as suppress flags, so the switch value is negated.
        /// </summary>
        public void ApplyScriptFormat()
        {
            if (!OE.IsApplied && PF.IsApplied)
            {
                return;
            }
            // With the default 0x18, comments and print statements are not suppressed, and the
            // author, date-time and legal flags are false. /oe:n suppresses comments and print
            // statements and clears the other three flags.
            OptionsCommonOutputScript ocos = CO.CommonOutputScript;
            ocos.SuppressComments = !OE.HasValueOf(SFS.Comments);
            CO.UseAuthor = OE.HasValueOf(SFS.Author);
            // Stores the date-time choice both in the current options and in the project's script
            // header.
            CO.UseHeaderDateTime = UI.Commons.CurrentProject.Options.ScriptHeader.UseDateTimeHeader =
                                   OE.HasValueOf(SFS.DateTime);
            CO.UseLegal = OE.HasValueOf(SFS.Legal);
            ocos.SuppressPrintStatements = !OE.HasValueOf(SFS.PrintStatements);
        }

        /// <summary>
        /// Second-output counterpart of ApplyReportOptions. The target object is still chosen by
        /// the primary /ot, and there is no XML branch.
        /// </summary>
        public void ApplySecondaryReportOptions()
        {
            // The same six filters are written as in ApplyReportOptions, and the report section
            // flags are forced on.
            if (SHRO2.IsApplied)
            {
                StructureHtmlOptions sho = null;
                if (OutType.HasValueOf(Formats.html_simple))
                {
                    sho = UI.Commons.RootDiffProject.ReportSettings.StructurePlainHtml;
                }
                else
                {
                    sho = UI.Commons.RootDiffProject.ReportSettings.StructureDetailedHtml;
                }
                sho.Different = SHRO2.HasValueOf(SHROS.Different);
                sho.Equal = SHRO2.HasValueOf(SHROS.Equal);
                sho.SourceOnly = SHRO2.HasValueOf(SHROS.Source);
                sho.DestinationOnly = SHRO2.HasValueOf(SHROS.Destination);
                sho.CheckedOnly = SHRO2.HasValueOf(SHROS.CheckedOnly);
                sho.IncludeScripts = SHRO2.HasValueOf(SHROS.IncludeScripts);
                sho.ComparisonResultsByObject = true;
                sho.ObjectsCompared = true;
                sho.ComparisonOptions = true;
                sho.ReportOptions = true;
                sho.ComparisonSummary = true;
                sho.DifferencesByObject = true;
                sho.SummaryReport = true;
                if (OutType.HasValueOf(Formats.html_simple))
                {
                    UI.Commons.RootDiffProject.ReportSettings.StructurePlainHtml = sho;
                }
                else
                {
                    UI.Commons.RootDiffProject.ReportSettings.StructureDetailedHtml = sho;
                }
            }
            // Writes to the same StructureHtml settings as /hsro, so whichever of the two methods
            // runs later decides the result.
            if (m_structure_report_options2.IsApplied)
            {
                StructureHtmlOptions dho = UI.Commons.RootDiffProject.ReportSettings.StructureHtml;
                dho.Different = m_structure_report_options2.HasValueOf(SHROS.Different);
                dho.Equal = m_structure_report_options2.HasValueOf(SHROS.Equal);
                dho.SourceOnly = m_structure_report_options2.HasValueOf(SHROS.Source);
                dho.DestinationOnly = m_structure_report_options2.HasValueOf(SHROS.Destination);
                dho.CheckedOnly = m_structure_report_options2.HasValueOf(SHROS.CheckedOnly);
                dho.IncludeScripts = m_structure_report_options2.HasValueOf(SHROS.IncludeScripts);
                dho.ComparisonResultsByObject = true;
                dho.ObjectsCompared = true;
                dho.ComparisonOptions = true;
                dho.ReportOptions = true;
                dho.ComparisonSummary = true;
                dho.DifferencesByObject = true;
                dho.SummaryReport = true;
                UI.Commons.RootDiffProject.ReportSettings.StructureHtml = dho;
            }
            // /exco2 writes to the same Excel settings as /exco.
            if (m_excel_report_options2.IsApplied)
            {
                StructureHtmlOptions dho = UI.Commons.RootDiffProject.ReportSettings.Excel;
                dho.Different = m_excel_report_options2.HasValueOf(SHROS.Different);
                dho.Equal = m_excel_report_options2.HasValueOf(SHROS.Equal);
                dho.SourceOnly = m_excel_report_options2.HasValueOf(SHROS.Source);
                dho.DestinationOnly = m_excel_report_options2.HasValueOf(SHROS.Destination);
                dho.CheckedOnly = m_excel_report_options2.HasValueOf(SHROS.CheckedOnly);
                dho.IncludeScripts = m_excel_report_options2.HasValueOf(SHROS.IncludeScripts);
                dho.ComparisonResultsByObject = true;
                dho.ObjectsCompared = true;
                dho.ComparisonOptions = true;
                dho.ReportOptions = true;
                dho.ComparisonSummary = true;
                dho.DifferencesByObject = true;
                dho.SummaryReport = true;
                UI.Commons.RootDiffProject.ReportSettings.Excel = dho;
            }
        }

        /// <summary>
        /// Accepts either a number or the word ALL in any case. Any other text leaves
        /// IncludeForSyncBitwise unchanged.
        /// </summary>
        public void ApplySpecificSynchronizationOptions()
        {
            // Without /sno the current value is kept, with or without a project.
            // CheckSwitchesInconsistence has already required /pr for this switch.
            if (!SyncNewObjects.IsApplied)
                return;

            long typeValue = 0;

            // TryParse here uses the current culture, unlike StringToLong. For example, /sno:12
            // stores 12 and /sno:all stores the fixed mask, while /sno:abc changes nothing.
            if (long.TryParse(SyncNewObjects.Value.ToString(), out typeValue))
            {
                CO.IncludeForSyncBitwise = typeValue;
            }
            else if (SyncNewObjects.Value.ToString().ToUpperInvariant() == "ALL")
            {
                // The fixed mask stored for ALL.
                var allValue = 131962064859645;
                CO.IncludeForSyncBitwise = allValue;
            }
        }

        /// <summary>
        /// With a project, an omitted /ig keeps the project's settings. Without one, the switch's
        /// default set is written.
        /// </summary>
        public void ApplyStructOtherComparisonOptions()
        {
            // Without a project, an omitted /ig writes IGS.Default: ignore case, database extended
            // properties, invalid objects, system objects and white space.
            if (!IG.IsApplied && PF.IsApplied)
            {
                return;
            }
            // Every general ignore flag is assigned from the switch, so an applied /ig replaces
            // the whole set. For example, /ig:iws turns off ignore case, which the default had on.
            OptionsStructureComparisonIgnoredOthers oscio = CO.StructureComparisonIgnoredOthers;
            oscio.IgnoreCaseInNames = IG.HasValueOf(IGS.IgnoreCaseInNames);
            oscio.IgnoreExtendedProperties = IG.HasValueOf(IGS.IgnoreExtendedProperties);
            oscio.IgnoreComments = IG.HasValueOf(IGS.IgnoreComments);
            oscio.IgnoreSpace = IG.HasValueOf(IGS.IgnoreWhiteSpace);
            oscio.IgnoreCase = IG.HasValueOf(IGS.IgnoreCase);
            oscio.IgnoreANSIOptions = IG.HasValueOf(IGS.IgnoreANSIOption);
            oscio.IgnorePermissions = IG.HasValueOf(IGS.IgnorePermissions);
            oscio.IgnoreReplicationTriggers = IG.HasValueOf(IGS.IgnoreReplicationTriggers);
            oscio.IgnoreDmlTriggersOrder = IG.HasValueOf(IGS.IgnoreTriggerOrder);
            oscio.IgnoreWithEncryption = IG.HasValueOf(IGS.IgnoreWithEncryption);
            // The bound rules and defaults flags live on the table options.
            // ApplyIgnoreTableAttributes runs later in ApplyOverrideSwitches and does not touch
            // these two.
            OptionsStructureComparisonIgnoredTables oscit = CO.StructureComparisonIgnoredTables;
            // One flag controls both bound defaults and bound rules.
            oscit.IgnoreBoundDefaults = oscit.IgnoreBoundRules = IG.HasValueOf(IGS.IgnoreBoundRulesAndDefaults);
            oscio.IgnoreSystemObjects = IG.HasValueOf(IGS.IgnoreSystemObjects);
            oscio.IgnoreServerAndDatabaseInSynonyms = IG.HasValueOf(IGS.IgnoreServerAndDatabaseInSynonyms);
            oscio.IgnoreDatabaseProperties = IG.HasValueOf(IGS.IgnoreDatabaseExtendedProperties);
            oscio.IgnoreAuthorization = IG.HasValueOf(IGS.IgnoreAuthorization);
            oscio.IgnoreInvalidObjects = IG.HasValueOf(IGS.IgnoreInvalidObjects);
            oscio.IgnoreNewObjects = IG.HasValueOf(IGS.IgnoreNewObjects);
        }

        /// <summary>
        /// With a project, an omitted /sso keeps the project's options. Without one, the default
        /// 0xf0 sets the four flags from 0x10 to 0x80.
        /// </summary>
        public void ApplyStructureSynchronizationOptions()
        {
            if (!SSO.IsApplied && PF.IsApplied)
            {
                return;
            }
            // For example, /sso:udc sets only UseDropCreateInsteadOfAlter, clears the other eight
            // sync flags and turns IncludeError off.
            OptionsStructureSynchronization oss = CO.StructureSynchronization;
            oss.IncludeDependentObjects = SSO.HasValueOf(SSOS.IncludeDependentDatabaseObjects);
            oss.UseDropCreateInsteadOfAlter = SSO.HasValueOf(SSOS.UseDROPandCREATE);
            oss.AddWithEncryption = SSO.HasValueOf(SSOS.AddWithEncryption);
            oss.AddWithValues = SSO.HasValueOf(SSOS.AddWithValues);
            oss.CheckForExistence = SSO.HasValueOf(SSOS.CheckForObjectExistence);
            oss.UseDropCreateInsteadOfAlterTables = SSO.HasValueOf(SSOS.UseDropAndCreateTables);
            oss.DisableDdlTriggers = SSO.HasValueOf(SSOS.DisableDDLTriggers);
            oss.IgnorePreProcessingScriptFailure = SSO.HasValueOf(SSOS.IgnorePreProcessingScriptFailure);
            oss.ScriptUseForDatabase = SSO.HasValueOf(SSOS.ScriptUseDatabase);
            // Transaction handling is stored as the general IncludeError option rather than on the
            // sync options object.
            CO.CommonGeneral.IncludeError = SSO.HasValueOf(SSOS.IncludeTransactionHandling);
        }

        /// <summary>
        /// Without a project, the direction is always reset: destination to source only with /dts,
        /// otherwise source to destination.
        /// </summary>
        public void ApplySynchronizationOptions()
        {
            // With a project, /dts switches the direction to destination to source, and without
            // /dts the project's direction is kept. No switch here forces source to destination on
            // a project.
            if (!DestinationToSource.IsApplied && PF.IsApplied)
            {
                return;
            }
            UI.Commons.CurrentProject.ComparisonDirection =
                DestinationToSource.IsApplied
                    ? SelsaRen.Diff.Shared.Engine.ComparisonDirection.FromTargetToMaster
                    : SelsaRen.Diff.Shared.Engine.ComparisonDirection.FromMasterToTarget;
        }

        /// <summary>
        /// True when any switch other than trace, profiling and logging was given.
        /// </summary>
        public bool AreNonGUISwitchesInitialized()
        {
            // The comparisons are by reference against the shared static switches, so only those
            // exact instances are skipped. For example, a run with only /tt and /lg returns false.
            foreach (CliSwitch bcs in csc)
                if (bcs.IsApplied && bcs != TraceMode && bcs != ProfilingMode && bcs != LoggingMode)
                    return true;
            return false;
        }

        public void WriteErrorLine(string s)
        {
            // The error format receives a newline and then the message. The line goes through
            // Write, not the verbose channel.
            Write(string.Format(CultureInfo.InvariantCulture, Properties.CliStrings.Error, Environment.NewLine, s));
        }

        public void WriteWarningLine(string s)
        {
            // Null or empty messages are dropped. Any other message gets the warning prefix and
            // goes to the verbose output.
            if (!string.IsNullOrEmpty(s))
                WriteVerboseLine(GetWarningLine(s));
        }

        internal static void IllegalArgument(string err)
        {
            // Always throws, so code after a call to IllegalArgument does not run.
            throw new CliException(CliCodes.ILLEGAL_ARGUMENT, err);
        }

        /// <summary>
        /// Matching of similar columns turns on only when /ac is given with a value other than
        /// none. The degree is copied in either case.
        /// </summary>
        internal void ApplyAssociate()
        {
            // With a project and no /ac, both matching and degree keep the project's values.
            if (!AC.IsApplied && PF.IsApplied)
            {
                return;
            }
            CO.StructureRenaming.AssociateSimilar = AC.IsApplied && !AC.IsNoneApplied;
            // The degree is copied even when matching stays off.
            CO.StructureRenaming.DegreeOfSimilarity = AC.IntegerValue;
        }

        /// <summary>
        /// Backup stays off unless /bu is given with a path. Without a project, an omitted /bu also
        /// clears any backup path.
        /// </summary>
        internal void ApplyBackup()
        {
            // With a project and no /bu, the backup keeps the project's setting.
            if (!BU.IsApplied && PF.IsApplied)
            {
                return;
            }
            OptionsStructureSynchronizationBackup ossb = CO.StructureSynchronizationBackup;
            // For example, /bu:C:\bak turns backup on with that folder. /bu with its none value
            // turns backup off and clears the path.
            if (BU.IsNoneApplied || !BU.IsApplied)
            {
                ossb.Backup = false;
                ossb.BackupPath = string.Empty;
            }
            else
            {
                ossb.Backup = true;
                ossb.BackupPath = BU.StringValue;
            }
        }

        /// <summary>
        /// Each value has the form "type:name1:name2...". The type is a numeric bitmask, the word
        /// All (any case), or an object class name. The remaining tokens are passed to Include or
        /// Exclude. Because the value is split on ':', names cannot contain a colon.
        /// </summary>
        internal void ApplyIncludeExclude(CliMultiStringSwitch si, bool check)
        {
            // When the switch is absent, every checked state stays as it was.
            if (!si.IsApplied)
            {
                return;
            }
            foreach (string err in si.StringArray)
            {
                // A new list is built for each value, so the collections one value selects never
                // carry over to the next.
                List<IMatchedObjectsCollection> unionSources = new List<IMatchedObjectsCollection>();
                // For example, "4:a:b" gives the type "4" and the names a and b. "4" alone gives
                // the type "4" with no names.
                string[] znacky = err.Split(new[] { ':' });
                string typZnacky = znacky[0];
                string errString = string.Format(CultureInfo.CurrentCulture,
                                      Properties.strings.ObjectTypeShouldBeBitwiseConstant, typZnacky);
                long value;
                string realErr;
                // realErr is filled but not read here. Only the success flag decides the branch,
                // and a failed parse means the type is a word.
                if (!StringToLong(
                        typZnacky, 
                        errString, 
                        out value, 
                        out realErr))
                {
                    // All adds the catalog's Objects collection as one unit.
                    if (String.Compare(typZnacky, "All", StringComparison.OrdinalIgnoreCase) == 0)
                        unionSources.Add(UI.Commons.CurrentProject.Catalog.Objects);
                    else
                    {
                        // A name that maps to Bad is treated as unknown and rejected with the
                        // bitmask error text.
                        value = (long) SelsaRen.Diff.Shared.Engine.Helper.SqlHelper.SqlObjClassByName(typZnacky);
                        // An unknown name is rejected with the same text a bad number would get.
                        if (value == (long) SqlObjClass.Bad)
                        {
                            throw new CliException(CliCodes.INVALID_BITWIZE_CONSTANT_VALUE,
                                                   errString);
                        }
                        unionSources.Add(UI.Commons.CurrentProject.Catalog.CollectionByType((SqlObjClass) value));
                    }
                }
                else
                {
                    // A numeric type picks every catalog class whose bits are all present in the
                    // mask. For example, a mask of 6 picks the classes with values 2, 4 and 6, but
                    // not 8.
                    foreach (SqlObjClass objClass in UI.Commons.CurrentProject.Catalog.CollectionsByObjectClass.Keys)
                    {
                        // By this test, a class whose value is 0 is picked by every mask.
                        long classValue = (long) objClass;
                        if ((classValue & value) == classValue)
                        {
                            unionSources.Add(UI.Commons.CurrentProject.Catalog.CollectionByType(objClass));
                        }
                    }
                }

                // Keeps the tokens after the type. A value with no ':' leaves an empty array.
                string[] pomZnacky = new string[znacky.Length - 1];
                Array.Copy(znacky, 1, pomZnacky, 0, znacky.Length - 1);
                // For an include, the objects of each picked collection are unchecked once and
                // Include then adds the named ones. For an exclude, they are checked once and
                // Exclude removes the named ones.
                foreach (IMatchedObjectsCollection ms in unionSources)
                {
                    // The first time a class is touched, every object in it is reset: unchecked
                    // for an include, checked for an exclude. Later values for the same class then
                    // add to or remove from that state instead of starting over. processedTypes is
                    // shared by both calls, so an exclude on a class that an include already
                    // touched does not reset it.
                    if (!processedTypes.Contains(ms.ObjectClass))
                    {
                        foreach (IMatchedObject imo in ms)
                            imo.CheckedForComparison = !check;
                        processedTypes.Add(ms.ObjectClass);
                    }
                    if (check)
                        ms.Include(pomZnacky);
                    else
                        ms.Exclude(pomZnacky);
                }

                // all other collections will be marked as not checked for comparison
                if (check)
                {
                    // Runs after each /inc value. For example, /inc:4:a with classes 2, 4 and 8
                    // resets class 4 and passes a to its Include, and it clears classes 2 and 8
                    // with CompareAll false. A later value naming class 2 then resets and includes
                    // it as usual.
                    foreach (SqlObjClass sot in UI.Commons.CurrentProject.Catalog.CollectionsByObjectClass.Keys)
                    {
                        if (!processedTypes.Contains(sot))
                        {
                            IMatchedObjectsCollection col =
                                UI.Commons.CurrentProject.Catalog.CollectionByType(sot);
                            // A null collection is skipped.
                            if (col != null)
                            {
                                col.CompareAll = false;
                                foreach (IMatchedObject imo in col)
                                    imo.CheckedForComparison = !check;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Include runs before Exclude, so exclusions cut objects out of the included set and never
        /// the other way round.
        /// </summary>
        internal void ApplyIncludeExclude()
        {
            ApplyIncludeExclude(Include, true);
            ApplyIncludeExclude(Exclude, false);
        }

        /// <summary>
        /// Clears the sync mark on every compared object, then marks those in the chosen groups.
        /// The flags are read from OTS.
        /// </summary>
        internal void ApplyObjectsToSync(CliEnumSwitch si)
        {
            if (!si.IsApplied)
            {
                return;
            }

            bool val_d = OTS.HasValueOf(OTSS.Different);
            bool val_m = OTS.HasValueOf(OTSS.Missing);
            bool val_a = OTS.HasValueOf(OTSS.Additional);

            // For example, with /ots:m only objects that exist in the source alone stay marked.
            // Different and destination-only objects are cleared.
            foreach (IMatchedObject imo in UI.Commons.CurrentProject.Catalog.Compared)
            {
                imo.CheckedForSynchronize = false;
                if ((val_d && imo.Different) || (val_m && imo.InSourceOnly) || (val_a && imo.InDestinationOnly))
                {
                    imo.CheckedForSynchronize = true;
                }
            }
        }

        internal void ApplyObjectsToSync()
        {
            // Passes OTS, so the same switch decides whether the method runs and which groups are
            // marked.
            ApplyObjectsToSync(OTS);
        }

        /// <summary>
        /// Switches override project options in this order. ApplyPreSyncOptions runs last because
        /// it reads the destination type of the loaded project.
        /// </summary>
        internal void ApplyOverrideSwitches()
        {
            // ApplyStructOtherComparisonOptions writes the bound rules and defaults flags before
            // ApplyIgnoreTableAttributes, which leaves them alone. Include, exclude,
            // objects-to-sync and the secondary report options are separate entry points and are
            // not part of this sequence.
            ApplyAssociate();
            ApplyBackup();
            ApplyStructSyncOptions();
            ApplyStructOtherComparisonOptions();
            ApplyIgnoreTableAttributes();
            ApplySynchronizationOptions();
            ApplySpecificSynchronizationOptions();
            ApplyPostSyncOptions();
            ApplyStructureSynchronizationOptions();
            ApplyScriptFormat();
            ApplyReportOptions();
            ApplyPackageOptions();
            ApplyPreSyncOptions();
        }

        /// <summary>
        /// ManageOwners is set from MO.IsApplied after the project check, so with a project file
        /// and no /mo the project's value is kept. The value checks then run in
        /// order, and the first match wins. Include leaves ManageOwners true.
        /// </summary>
        internal void ApplyStructSyncOptions()
        {
            if (!MO.IsApplied && PF.IsApplied)
            {
                return;
            }
            // Without a project and without /mo, this line sets false, and the None default then
            // returns at once. With /mo:ea, for example, ManageOwners stays true and the owner
            // mode becomes ExcludeAlways.
            CO.ManageOwners = MO.IsApplied;
            if (MO.HasValueOf(MOS.None))
            {
                CO.ManageOwners = false;
                return;
            }
            if (MO.HasValueOf(MOS.ExcludeAlways))
            {
                CO.OwnersIncludingType = IncludingOwners.ExcludeAlways;
                return;
            }
            if (MO.HasValueOf(MOS.ExcludeNotConnectedUser))
            {
                CO.OwnersIncludingType = IncludingOwners.ExcludeIfDifferentFromConnected;
                return;
            }
            if (MO.HasValueOf(MOS.ExcludeNotDatabaseOwner))
            {
                CO.OwnersIncludingType = IncludingOwners.ExcludeIfDifferentFromDbo;
                return;
            }
            if (MO.HasValueOf(MOS.Include))
            {
                CO.OwnersIncludingType = IncludingOwners.Include;
                return;
            }
        }

        protected static string GetWarningLine(string s)
        {
            // The prefix is joined directly to the text, with no separator added here.
            return Properties.CliStrings.Warning + s;
        }

        /// <summary>
        /// Validates switch combinations before anything runs. It throws a CliException on the
        /// first conflict, so the user sees only one problem per run.
        /// </summary>
        protected void CheckSwitchesInconsistence()
        {
            // Process has already tried to read this file and ignored any error, so a missing or
            // misnamed project is reported here.
            if (PF.IsApplied
               )
            {
                // The extension comparison is case-sensitive and exact, so "x.AXDS" is rejected.
                if (Path.GetExtension(PF.StringValue) != ".axds")
                {
                    throw new CliException(CliCodes.INVALID_FILE,
                                           string.Format(CultureInfo.CurrentCulture,
                                                         Properties.CliStrings.InvalidExtension));
                }
                if (!File.Exists(PF.StringValue))
                {
                    throw new CliException(CliCodes.NO_FILE,
                                           string.Format(CultureInfo.CurrentCulture,
                                                         Properties.CliStrings.ProjectFileNotFound, PF.Value));
                }
            }
            // For integration services runs, each side may use only one package source. Apart from
            // PF, OutName, Author and Legal, every switch in the listed categories is refused. The
            // database checks below are then skipped.
            if (!UI.Commons.RootDiffProject.IsSqlServerProject)
            {
                // With five switches, C# binds this call to the overload that takes a leading
                // CliSwitch, because both params overloads apply and that one declares more
                // parameters. The switch it returns is discarded.
                CheckIncompatibleSwitches(SSISDatasourceSwitches1.SwitchIncludeFilePackages, SSISDatasourceSwitches1.SwitchIncludeSqlServerPackages, SSISDatasourceSwitches1.SwitchIncludeSSISDBCatalogPackages, SSISDatasourceSwitches1.SwitchIncludeSsisPackages, SSISDatasourceSwitches1.SwitchIncludeSSISProjectPackages);
                CheckIncompatibleSwitches(SSISDatasourceSwitches2.SwitchIncludeFilePackages, SSISDatasourceSwitches2.SwitchIncludeSqlServerPackages, SSISDatasourceSwitches2.SwitchIncludeSSISDBCatalogPackages, SSISDatasourceSwitches2.SwitchIncludeSsisPackages, SSISDatasourceSwitches2.SwitchIncludeSSISProjectPackages);

                // Format text for the refusal, where {0} receives the display name of the switch.
                string inco = "The switch '{0}' is not compatible with the integration services data source";

                // The compatibility rule works on category names, so moving a switch into or out
                // of one of these categories in CreateSwitches changes whether it is allowed with
                // package sources. The SSIS connection category is not listed, so its switches
                // stay allowed.
                string[] grpsToCheck =
                {Properties.strings.ConnectionOptions, Properties.strings.SpecificOptions, Properties.strings.GeneralSyncOptions, Properties.strings.StructureCompOptions, Properties.strings.StructureReportOptions, Properties.strings.StructureSyncOptions, Properties.CliStrings.PackageOptions};
                // All four sit in the specific options category, which is checked, so they are
                // listed here to stay allowed.
                List<CliSwitch> permitedSwitches = new List<CliSwitch> { PF, OutName, Author, Legal };


                foreach (var grp in grpsToCheck)
                {
                    foreach (var csw in csc.ExtractCliSwitchesByCategory(grp))
                    {
                        // For example, /sync with /pfs1 is refused here, because Sync sits in the
                        // general sync options category.
                        if (!permitedSwitches.Contains(csw) && csw.IsApplied)
                            throw new CliException(CliCodes.INCOMPATIBLE_SWITCHES,
                                string.Format(inco,
                                              csw.DisplayName));
                    }
                }  
                return;
            }

            // Each side may name only one kind of source: database, snapshot, source-control
            // folder, script folder or backup.
            CheckIncompatibleSwitches(D1, SN1, SCF1, SF1, B1);
            CheckIncompatibleSwitches(D2, SN2, SCF2, SF2, B2);
            // /ig containing ino together with /sno is rejected before the per-side checks run.
            if (IG.IsApplied && IG.HasValueOf(IGS.IgnoreNewObjects) && SyncNewObjects.IsApplied)
            {
                throw new CliException(CliCodes.INCOMPATIBLE_SWITCHES,
                                       "Switches /sno and /ig:ino cannot be used together. Type AlneTor.com /? for help");
            }
            // Each switch set then checks its own combinations, before the backup folder and
            // export rules run.
            DatasourceSwitches1.CheckIncompatibleSwitches();
            DatasourceSwitches2.CheckIncompatibleSwitches();
            ValidateDatabaseBackup();
            if (ExportDatasource.IsApplied)
                VerifySwitchesForExport();

            if (DifferentialSnapshotFileName.IsApplied)
            {
                // This refusal uses the INVALID_BITWIZE_CONSTANT_VALUE code, the same code as a
                // bad object type.
                if (System.IO.Path.GetExtension(DifferentialSnapshotFileName.StringValue) != ".axdsn")
                {
                    throw new CliException(CliCodes.INVALID_BITWIZE_CONSTANT_VALUE,
                                           string.Format(CultureInfo.CurrentCulture,
                                                         Properties.CliStrings.InvalidExtensionDifferentialSnapshot));
                }
            }

            // {0} is the switch that was given and {1} is the switch it depends on.
            string missingSwitchMessage = "Switch /{0} is missing its dependent switch /{1}. Type AlneTor.com /? for help";

            // Each schema report option switch depends on its own /ot or /ot2 value being one of
            // the two schema HTML formats.
            if (m_structure_report_options.IsApplied && !OutType.HasValueOf(Formats.html_schema_source) && !OutType.HasValueOf(Formats.html_schema_destination))
            {
                // The message lists both accepted values by their enum names.
                string outTypeOptions = string.Format("/{0}:{1} or /{2}:{3}", OutType.FullName, Formats.html_schema_source.ToString(), OutType.FullName, Formats.html_schema_destination.ToString());
                throw new CliException(CliCodes.ILLEGAL_ARGUMENT,
                                       string.Format(missingSwitchMessage,
                                                     m_structure_report_options.AppliedName, outTypeOptions));
            }
            if (m_structure_report_options2.IsApplied && !OutType2.HasValueOf(Formats.html_schema_source) && !OutType2.HasValueOf(Formats.html_schema_destination))
            {
                string outTypeOptions = string.Format("/{0}:{1} or /{2}:{3}", OutType2.FullName, Formats.html_schema_source.ToString(), OutType2.FullName, Formats.html_schema_destination.ToString());
                throw new CliException(CliCodes.ILLEGAL_ARGUMENT,
                                       string.Format(missingSwitchMessage,
                                                     m_structure_report_options2.AppliedName, outTypeOptions));
            }
            // Every before-sync and after-sync output switch requires /sync.
            if (!Sync.IsApplied)
            {
                // For example, /csnp without /sync is refused here, before /sfn is checked against
                // /csnp.
                if (CreateSnapshotBeforeSync.IsApplied)
                {
                    throw new CliException(CliCodes.ILLEGAL_ARGUMENT,
                                           string.Format(missingSwitchMessage,
                                                         CreateSnapshotBeforeSync.FullName, Sync.FullName));
                }
                if (CreateRollbackScriptBeforeSync.IsApplied)
                {
                    throw new CliException(CliCodes.ILLEGAL_ARGUMENT,
                                           string.Format(missingSwitchMessage,
                                                         CreateRollbackScriptBeforeSync.FullName, Sync.FullName));
                }
                if (CopyFolderBeforeSync.IsApplied)
                {
                    throw new CliException(CliCodes.ILLEGAL_ARGUMENT,
                                           string.Format(missingSwitchMessage,
                                                         CopyFolderBeforeSync.FullName, Sync.FullName));
                }
                if (SummaryOutputPath.IsApplied)
                {
                    throw new CliException(CliCodes.ILLEGAL_ARGUMENT,
                                           string.Format(missingSwitchMessage,
                                                         SummaryOutputPath.FullName, Sync.FullName));
                }
                if (WarningsOutputPath.IsApplied)
                {
                    throw new CliException(CliCodes.ILLEGAL_ARGUMENT,
                                           string.Format(missingSwitchMessage,
                                                         WarningsOutputPath.FullName, Sync.FullName));
                }
            }
            // A package name given as an empty value is rejected with the no-file code.
            if (m_packName.IsApplied)
            {
                if (string.IsNullOrEmpty(m_packName.StringValue))
                    throw new CliException(CliCodes.NO_FILE, string.Format("Value for {0} switch cannot be empty", m_packName.AppliedName));
            }
            // A file name switch requires its enabling switch. For example, /sfn needs /csnp,
            // /rsfn needs /crbs and /bsfp needs /bsf.
            if (!CreateSnapshotBeforeSync.IsApplied && SnapshotFileName.IsApplied)
            {
                throw new CliException(CliCodes.ILLEGAL_ARGUMENT,
                                       string.Format(missingSwitchMessage,
                                                     SnapshotFileName.FullName,
                                                     CreateSnapshotBeforeSync.FullName));
            }
            if (!CreateRollbackScriptBeforeSync.IsApplied && RollbackScriptFileName.IsApplied)
            {
                throw new CliException(CliCodes.ILLEGAL_ARGUMENT,
                                       string.Format(missingSwitchMessage,
                                                     RollbackScriptFileName.FullName,
                                                     CreateRollbackScriptBeforeSync.FullName));
            }
            if (!CopyFolderBeforeSync.IsApplied && CopyFolderDirectory.IsApplied)
            {
                throw new CliException(CliCodes.ILLEGAL_ARGUMENT,
                                       string.Format(missingSwitchMessage,
                                                     CopyFolderDirectory.FullName,
                                                     CopyFolderBeforeSync.FullName));
            }
            // /auth and /leg each need /oe, and the /oe value must include the matching flag (a or
            // l).
            if (!OE.IsApplied || !OE.HasValueOf(SFS.Author))
            {
                // For example, /auth with /oe:cmt is refused, while /auth with /oe:a is accepted.
                if (Author.IsApplied)
                {
                    throw new CliException(CliCodes.ILLEGAL_ARGUMENT, string.Format(missingSwitchMessage, Author.FullName, OE.FullName));
                }
            }
            if (!OE.IsApplied || !OE.HasValueOf(SFS.Legal))
            {
                if (Legal.IsApplied)
                {
                    throw new CliException(CliCodes.ILLEGAL_ARGUMENT,
                                           string.Format(missingSwitchMessage,
                                                         Legal.FullName, OE.FullName));
                }
            }
            if (ActionsOutputPath.IsApplied)
            {
                // For example, C:\out\acts.txt passes only if the folder C:\out exists.
                string filePath = ActionsOutputPath.StringValue;
                // A bare file name such as "out.txt" has an empty parent directory.
                // Directory.Exists returns false for that, so the switch needs a path with an
                // existing folder.
                bool isDirValid = !string.IsNullOrWhiteSpace(filePath) &&
                                    Directory.Exists(Path.GetDirectoryName(filePath));
                if (!isDirValid)
                    throw new CliException(CliCodes.NO_FILE, "The specified file's parent directory does not exist");
            }

            // Without a project, /sno is refused, because it only applies on top of a project.
            // Each side must also name a source unless the run is an export.
            if (!PF.IsApplied)
            {
                if (SyncNewObjects.IsApplied)
                {
                    throw new CliException(CliCodes.ILLEGAL_ARGUMENT,
                                           string.Format(missingSwitchMessage,
                                                         SyncNewObjects.FullName, PF.FullName));
                }
                if (!ExportDatasource.IsApplied)
                {
                    // A side counts as named when /d, /sn, /sf or /b is given, or the /sct switch
                    // of an installed driver.
                    if (!D1.IsApplied && !SN1.IsApplied && !SF1.IsApplied && SCT1?.IsApplied != true && !B1.IsApplied)
                        IllegalArgument(
                            string.Format(CultureInfo.InvariantCulture, Properties.CliStrings.OneOfFourSwitchesMustBeSpecified,
                                          D1.ShortName, SN1.ShortName, SF1.ShortName, SCF1.ShortName));

                    if (!D2.IsApplied && !SN2.IsApplied && !SF2.IsApplied && SCT2?.IsApplied != true && !B2.IsApplied)
                        IllegalArgument(
                            string.Format(Properties.CliStrings.OneOfFourSwitchesMustBeSpecified,
                                          D2.ShortName, SN2.ShortName, SF2.ShortName, SCF2.ShortName)); 
                }
                // The source type is worked out from the switches given, with Database as the
                // fallback, and then each side is validated against that type.
                DiffDataSourceType sourceType = DatasourceSwitches1.GetSourceTypeFromSwitches(DiffDataSourceType.Database);
                // The source type is worked out and validated for side one before side two, so a
                // side-one problem is reported first.
                DatasourceSwitches1.ValidateSwitches(sourceType, true);
                sourceType = DatasourceSwitches2.GetSourceTypeFromSwitches(DiffDataSourceType.Database);
                DatasourceSwitches2.ValidateSwitches(sourceType, true);
            }
        }

        /// <summary>
        /// Specifies the default values for the switches utilized by SelsaRen Diff
        /// </summary>
        /// <returns>The object that defines all the switches required by SelsaRen Diff CLI</returns>
        protected override CliSwitchCollection CreateSwitches()
        {
            // SCT1 is null when no source-control driver is installed; the plain string
            // placeholders keep sct1 and sct2 listed in the help.
            if (SCT1 != null)
            {
                // The category name is passed twice. CheckSwitchesInconsistence later finds
                // switches by that same name.
                csc.AddCategory(Properties.strings.ConnectionOptions, Properties.strings.ConnectionOptions).AddRange(
                    new CliSwitch[]
                    {
                        S1, S2, D1, D2, U1, U2, P1, P2, AD1, AD2, SN1, SN2, SCF1, SCF2, SCT1, SCT2, SCS1, SCS2, SCU1, SCU2, SCP1,
                        SCP2, SCR1, SCR2, SCB1, SCB2, SCJ1, SCJ2, SCL1, SCL2, SF1, SF2, C1, C2, CL1,
                        CL2,
                        B1, B2, m_bs1, m_bs2
                    });
            }
            else
            {
                csc.AddCategory(Properties.strings.ConnectionOptions, Properties.strings.ConnectionOptions).AddRange(
                    new CliSwitch[]
                    {
                        S1, S2, D1, D2, U1, U2, P1, P2, AD1, AD2, SN1, SN2, SCF1, SCF2, SCT1Empty, SCT2Empty, SCS1, SCS2, SCU1,
                        SCU2, SCP1, SCP2, SCR1, SCR2, SCB1, SCB2, SCJ1, SCJ2, SCL1, SCL2, SF1, SF2, C1, C2, CL1,
                        CL2,
                        B1, B2, m_bs1, m_bs2
                    });
            }

            csc.AddCategory(Properties.strings.SSISConnectionOptions,Properties.strings.SSISConnectionOptions).AddRange(new CliSwitch[]
            {
                SwitchIncludeSsisPackages1,SwitchIncludeSsisPackages2,SwitchIncludeFilePackages1,SwitchIncludeFilePackages2,SwitchIncludeSqlServerPackages1,SwitchIncludeSqlServerPackages2,SwitchIncludeSSISDBCatalogPackages1,SwitchIncludeSSISDBCatalogPackages2,SwitchIncludeSSISProjectPackages1,SwitchIncludeSSISProjectPackages2
            });            
            
            // PF, OutName, Author and Legal sit here. They are the only switches in the checked
            // categories that package sources allow, and /o, /i and /te are registered here even
            // though they are hidden.
            csc.AddCategory(Properties.strings.SpecificOptions, Properties.strings.SpecificOptions).AddRange(
                new CliSwitch[]
                    {
                        PF, ExportDatasource, OutType, OutType2, ObjType, Include, Exclude, OTS, IncList, OFS, TE, 
                        IgnoreProjectObjectSelectionSettings, OutName, OutName2, FolderMapping1, FolderMapping2, OE, Author, 
                        Legal, DifferentialSnapshotFileName
                    });
            // Sync and all the switches that depend on it are grouped in this category.
            csc.AddCategory(Properties.strings.GeneralSyncOptions, Properties.strings.GeneralSyncOptions).AddRange(
                new CliSwitch[]
                    {
                        Encoding, Sync, BU, SyncNewObjects, CreateSnapshotBeforeSync, SnapshotFileName,
                        CreateRollbackScriptBeforeSync, RollbackScriptFileName, CopyFolderBeforeSync, CopyFolderDirectory,
                        DestinationToSource, PreScriptFile, PostScriptFile,
                        SCSC, SCSL, 
                        m_wh, SummaryOutputPath, WarningsOutputPath, DependenciesOutputPath, ExecutionResultsPath, ActionsOutputPath
                    });
            // IgnoreParsingErrors is the shared static instance.
            csc.AddCategory(Properties.strings.StructureCompOptions, Properties.strings.StructureCompOptions).AddRange(
                new CliSwitch[] {OM, AC, IG, ITA, IgnoreParsingErrors, ComparisonSummaryOutputPath});
            csc.AddCategory(Properties.strings.StructureSyncOptions, Properties.strings.StructureSyncOptions).AddRange(
                new CliSwitch[] {MO, SSO});
            // Besides the report filters, the export-to-database switches belong to this category.
            csc.AddCategory(Properties.strings.StructureReportOptions, Properties.strings.StructureReportOptions).AddRange(
                new CliSwitch[] {SHRO,
                SHRO2, m_structure_report_options, m_structure_report_options2,
                m_xml_report_options, m_xml_report_options2,
                    m_excel_report_options, m_excel_report_options2,ExportToDbServerName,ExportToDbDatabaseName,
                    ExportToDbUsername,ExportToDbPassword
                });

            // Every package option is registered in this category, so an integration services run
            // refuses each of them.
            csc.AddCategory(Properties.CliStrings.PackageOptions, Properties.CliStrings.PackageOptions).
                AddRange(new CliSwitch[]
                             {
                                 m_packUseCompression, m_packErr, m_packAuthor, m_packCopy, m_packLegal, m_packComments,
                                 m_packName, m_packVisualStudioVersion, m_indicateDefaultDatabase, m_packCreateManifestFile
                                 , m_packCreateDatFile, m_packCreateComFile, m_packRunExecutableNow,
                                 m_packOpenSolutionInVisualStudio
                             });
            // Trace and the sync report are parsed but hidden from help. Logging stays visible.
            TraceMode.Hidden = true;
            SyncReport.Hidden = true;
            // Added without a category. AreNonGUISwitchesInitialized skips TraceMode and
            // LoggingMode but still counts SyncReport.
            csc.Add(TraceMode);
            csc.Add(LoggingMode);
            csc.Add(SyncReport);

            // ReturnErrorCodeOnEqual goes in the "Additional" category, which is created on first
            // use if absent.
            CliCategory additionalCategory = csc.GetCategory("Additional");
            additionalCategory.Add(ReturnErrorCodeOnEqual);
            // Returns the csc field itself, the same object that Csc exposes.
            return csc;
        }

        /// <summary>
        /// Prints hints only and never changes a switch. It is skipped entirely for integration
        /// services runs.
        /// </summary>
        protected void FillOmittedSwitches()
        {
            // No hint at all is printed for integration services runs.
            if (!UI.Commons.RootDiffProject.IsSqlServerProject)
                return;
            WriteVerboseLine(" ");
            WriteVerboseLine(Properties.strings.AnalizingParameters);
            // Server and login hints appear only without a project, when the switches are the only
            // source of connection details.
            if (!PF.IsApplied)
            {
                if (D1.IsApplied)
                {
                    if (!S1.IsApplied)
                    {
                        WriteVerboseLine("\t" + Properties.strings.NoSourceServerSpecified);
                    }
                    if (!U1.IsApplied)
                    {
                        WriteVerboseLine("\t" + Properties.strings.NoSourceSecurity);
                    }
                }
                if (D2.IsApplied)
                {
                    // The destination hints are left out during an export.
                    if (!S2.IsApplied && !ExportDatasource.IsApplied)
                    {
                        WriteVerboseLine("\t" + Properties.strings.NoTargetServerSpecified);
                    }
                    if (!U2.IsApplied && !ExportDatasource.IsApplied)
                    {
                        WriteVerboseLine("\t" + Properties.strings.NoTargetSecurity);
                    }
                }
            }

            // For example, /ex without /ot prints no output type hint, while a plain comparison
            // without /ot does print one.
            if (!ExportDatasource.IsApplied && !OutType.IsApplied)
            {
                WriteVerboseLine("\t" + Properties.strings.NoOutputType);
            }
            if (!Encoding.IsApplied)
            {
                WriteVerboseLine("\t" + Properties.CliStrings.NoOutputEncoding);
            }
            // The two-output hint appears when both outputs are HTML variants or are the same
            // format.
            if (OutType.IsApplied && OutType2.IsApplied)
            {
                // For example, /ot:h with /ot2:hs counts as two HTML outputs and prints the hints,
                // while /ot:sql with /ot2:h prints none.
                bool src1 = (Formats) OutType.Value == Formats.html_simple || (Formats) OutType.Value == Formats.html;
                bool src2 = (Formats) OutType2.Value == Formats.html_simple || (Formats) OutType2.Value == Formats.html;
                if ((src1 && src2) || OutType.Value == OutType2.Value)
                {
                    if (!SHRO.IsApplied)
                    {
                        WriteVerboseLine("\t" + string.Format(Properties.CliStrings.NoReportOptionsSpecified, "primary"));
                    }
                    if (!SHRO2.IsApplied)
                    {
                        WriteVerboseLine("\t" + string.Format(Properties.CliStrings.NoReportOptionsSpecified, "secondary"));
                    }
                }
            }
        }

        /// <summary>
        /// Does nothing here. This class validates switches from Process.
        /// </summary>
        protected override void InitializeAndValidateOptions(CliSwitchCollection switches)
        {
        }

        protected override void OnWriteReturnCodes()
        {
            // The base return codes print first, then the helper's list at console width.
            base.OnWriteReturnCodes();
            var helper = new CliOutputHelper(this);
            helper.PrintReturnCodes(CliSwitch.ConsoleWidth);
        }

        /// <summary>
        /// The order matters. The project type must be known before CheckSwitchesInconsistence and
        /// FillOmittedSwitches run, because both branch on IsSqlServerProject. Help-to-HTML alone
        /// stops before any validation.
        /// </summary>
        protected override int Process()
        {
            // Telemetry records the applied switches before any validation, so a run that is later
            // rejected is recorded too. A duplicate telemetry key would throw here, before
            // anything else runs.
            Telemetry.Instance.Config("CLI", "UsedSwitches", GetTelemetryData());
            // Stays 0 for a help-only run.
            int retVal = 0;

            //Determine if it's project or package project
            if (PF.IsApplied)
            {
                // Any exception while reading is swallowed, including a missing file, and
                // IsSqlServerProject is left unchanged. CheckSwitchesInconsistence then reports a
                // missing file.
                try
                {
                    // Only the first element of the project file is read. If its IsPackageProject
                    // attribute is exactly "1", the run is treated as an integration services
                    // project. Any other value, or no attribute, leaves the flag as it was.
                    using (XmlReader reader = XmlReader.Create(PF.StringValue))
                    {
                        while (reader.Read())
                        {
                            if (reader.NodeType == XmlNodeType.Element)
                            {
                                string pkgProj = reader.GetAttribute("IsPackageProject");
                                // The comparison is ordinal, so "1" matches but " 1" and "true" do
                                // not.
                                if (!string.Equals(pkgProj, "1")) break;

                                UI.Commons.RootDiffProject.IsSqlServerProject = false;
                                break;
                            }
                        }
                    }
                }
                catch (Exception)
                {
                }

            }
            else
            {
                // Without a project file, the run counts as a SQL Server comparison unless some
                // integration services package switch is given for either side.
                UI.Commons.RootDiffProject.IsSqlServerProject = !SSISDatasourceSwitches1.IsDatasourceSpecified() && !SSISDatasourceSwitches2.IsDatasourceSpecified();
            }

            // A help-only run skips validation, hints, warnings and the exit-code telemetry.
            if (IsOnlyHtmlToHelpApplied())
            {
                return retVal;
            }
            // Validation throws CliException on the first conflict, so FillOmittedSwitches and the
            // later steps run only when the switches are accepted.
            CheckSwitchesInconsistence();
            FillOmittedSwitches();
            ShowWarnings();
            // Cli2Core receives this processor, and its return value becomes the exit code.
            retVal = new Cli2Core(this).EntryPoint();

            Telemetry.Instance.Config("CLI.ExitCode", GetTextFromExitCode(retVal));
            return retVal;
        }

        /// <summary>
        /// Maps an exit code to its registered name for telemetry. If no code matches, Find returns
        /// null and reading Name throws; the catch turns that into an empty string.
        /// </summary>
        private string GetTextFromExitCode(int exitCode)
        {
            // The list holds the registered codes, followed by the added ObjectsAreEqual entry.
            // Find returns the first match, so the ObjectsAreEqual name is used only if no
            // registered code shares its value.
            var returnCodes = Csc.ExtractReturnCodes().ToList();

            /* We are adding one return code that is not added in CLI because it's missing in normal CLI mode
             Since we want to have one object for logging to telemetry we are adding it here. */
            returnCodes.Add(new CliSwitchCollection.ReturnCode(DiffErrorCodes.ObjectsAreEqual, "ObjectsAreEqual", ReturnErrorCodeOnEqual.Description));

            try
            {
                return returnCodes.Find(code => code.Code == exitCode).Name;
            }
            catch
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Collects telemetry pairs from every applied switch. Dictionary.Add throws on a duplicate
        /// key, so the keys that applied switches report must not overlap.
        /// </summary>
        private Dictionary<string, string> GetTelemetryData()
        {
            var data = new Dictionary<string, string>();
            foreach (var switchElement in this.Csc)
            {
                // Switches that were not applied add nothing.
                if (switchElement.IsApplied)
                {
                    var switchData = switchElement.GetTelemetryData();
                    foreach (var keyValuePair in switchData)
                    {
                        data.Add(keyValuePair.Key, keyValuePair.Value);
                    }
                }
            }

            return data;
        }

        /// <summary>
        /// Warns only when a project or /o is present: /o overrides the project's selection, and /i
        /// overrides both.
        /// </summary>
        protected virtual void ShowWarnings()
        {
            // For example, /i alone returns here with no warning, because neither /pr nor /o is
            // given.
            if (!PF.IsApplied && !ObjType.IsApplied)
            {
                return;
            }
            // When both are present, /o replaces the project's object selection.
            if (PF.IsApplied && ObjType.IsApplied)
            {
                WriteWarningLine(string.Format(CultureInfo.CurrentCulture,
                                               "\t" + Properties.CliStrings.SwitchOverridesSelection,
                                               ObjType.AppliedName));
            }
            // Once past the first check, /i warns with or without a project.
            if (IncList.IsApplied)
            {
                WriteWarningLine(string.Format(CultureInfo.CurrentCulture,
                                               "\t" + Properties.CliStrings.SwitchOverridesProjectAndTypes,
                                               IncList.AppliedName));
            }
        }

        /// <summary>
        /// Two-switch form: it throws only when both switches are applied.
        /// </summary>
        private static void CheckIncompatibleSwitches(CliSwitch si1, CliSwitch si2)
        {
            // If neither switch is applied, or only one, the check passes without output.
            if (si1.IsApplied && si2.IsApplied)
            {
                throw new CliException(CliCodes.INCOMPATIBLE_SWITCHES,
                                       string.Format(CultureInfo.InvariantCulture,
                                                     Properties.CliStrings.SwitchMayNotBeUsedAlongWithSwitch,
                                                     si1.AppliedName, si2.AppliedName));
            }
        }

        /// <summary>
        /// Allows at most one of the given switches. The error names the first applied switch and
        /// the next applied one.
        /// </summary>
        private static void CheckIncompatibleSwitches(params CliSwitch[] switches)
        {
            // The argument order decides the message. With /d1, /sf1 and /b1 all given, the error
            // names /d1 and /sf1.
            CliSwitch firstAppliedSwitch = null;
            foreach (CliSwitch si in switches)
            {
                if (!si.IsApplied)
                {
                    continue;
                }
                if (firstAppliedSwitch == null)
                {
                    firstAppliedSwitch = si;
                }
                else
                {
                    throw new CliException(CliCodes.INCOMPATIBLE_SWITCHES,
                                           string.Format(CultureInfo.InvariantCulture,
                                                         Properties.CliStrings.SwitchMayNotBeUsedAlongWithSwitch,
                                                         firstAppliedSwitch.AppliedName, si.AppliedName));
                }
            }
        }

        /// <summary>
        /// Like the params overload, but it seeds the check with firstAppliedSwitch. It returns the
        /// single applied switch, or null if none is applied.
        /// </summary>
        private static CliSwitch CheckIncompatibleSwitches(CliSwitch firstAppliedSwitch, params CliSwitch[] switches)
        {
            // A seed that is not applied is dropped, so it never appears in the message.
            if (!firstAppliedSwitch.IsApplied)
            {
                firstAppliedSwitch = null;
            }
            foreach (CliSwitch si in switches)
            {
                if (!si.IsApplied)
                {
                    continue;
                }
                if (firstAppliedSwitch == null)
                {
                    firstAppliedSwitch = si;
                }
                else
                {
                    throw new CliException(CliCodes.INCOMPATIBLE_SWITCHES,
                                           string.Format(CultureInfo.InvariantCulture,
                                                         Properties.CliStrings.SwitchMayNotBeUsedAlongWithSwitch,
                                                         firstAppliedSwitch.AppliedName, si.AppliedName));
                }
            }
            // In VerifySwitchesForExport the seed is applied, so any applied switch in the list
            // throws.
            return firstAppliedSwitch;
        }

        /// <summary>
        /// A numeric value is cast directly to one object class, not used as a mask. A name that
        /// maps to Bad, or a class with no collection, raises the invalid-constant error.
        /// </summary>
        private static IMatchedObjectsCollection GetCollectionByType(string objType)
        {
            // Unlike ApplyIncludeExclude, a number such as 6 picks the single class with value 6,
            // not every class within the mask.
            IMatchedObjectsCollection result = null;
            string errString = string.Format(CultureInfo.CurrentCulture,
                                  Properties.strings.ObjectTypeShouldBeBitwiseConstant, objType);
            long value;
            string realErr;
            if (!StringToLong(
                    objType, 
                    errString, 
                    out value, 
                    out realErr))
            {
                if (String.Compare(objType, "All", StringComparison.OrdinalIgnoreCase) == 0)
                    result = UI.Commons.CurrentProject.Catalog.Objects;
                else
                {
                    value = (long) SelsaRen.Diff.Shared.Engine.Helper.SqlHelper.SqlObjClassByName(objType);
                    if (value == (long) SqlObjClass.Bad)
                    {
                        throw new CliException(CliCodes.INVALID_BITWIZE_CONSTANT_VALUE,
                                               errString);
                    }
                }
            }
            // Reached for a number or a known name. All has already set result.
            if (result == null)
            {
                result = UI.Commons.CurrentProject.Catalog.CollectionByType((SqlObjClass) value);
            }
            // A number or name that has no collection in the catalog is refused with the
            // invalid-constant text.
            if (result == null)
            {
                throw new CliException(CliCodes.INVALID_BITWIZE_CONSTANT_VALUE,
                                       string.Format(CultureInfo.CurrentCulture,
                                                     Properties.strings.InvalidBitwiseConstant, objType));
            }
            return result;
        }

        /// <summary>
        /// Treats the run as help-only only when hth or help_to_html is given and no data source
        /// switch names either side.
        /// </summary>
        private bool IsOnlyHtmlToHelpApplied()
        {
            // Looks the switch up by short name first, then by long name, so either lookup key
            // works.
            CliSwitch trn_hth = csc["hth"];
            if (trn_hth == null)
                trn_hth = csc["help_to_html"];
            // sources is true when no side names a data source. So /hth with /d1 goes on to a full
            // run.
            bool sources = !D1.IsApplied && !SN1.IsApplied && !SF1.IsApplied && SCT1?.IsApplied != true && !B1.IsApplied &&
                           !D2.IsApplied && !SN2.IsApplied && !SF2.IsApplied && SCT2?.IsApplied != true && !B2.IsApplied;
            return trn_hth != null && trn_hth.IsApplied && sources;
        }

        /// <summary>
        /// /bu takes a folder only. Any path with an extension is rejected, including a folder name
        /// with a dot in it, such as "C:\v1.2".
        /// </summary>
        private void ValidateDatabaseBackup()
        {
            if (BU.IsApplied)
            {
                // For example, C:\bak passes, while C:\bak\db.bak is rejected.
                bool hasExtension = System.IO.Path.HasExtension(this.BU.StringValue);
                if (hasExtension)
                {
                    // Uses this class's ILLEGAL_ARGUMENT constant and names the switch by
                    // AppliedName.
                    throw new CliException(ILLEGAL_ARGUMENT, $"/{this.BU.AppliedName} switch requires only the folder location, filename is not required");
                }
            }
        }

        /// <summary>
        /// An export reads one data source and writes it out. It needs a source-side data source or
        /// a project, and it cannot be combined with the destination database or with any
        /// comparison, sync or report switch.
        /// </summary>
        private void VerifySwitchesForExport()
        {

            // For example, /ex with /d1 is accepted, and /ex with /pr alone also passes this
            // check.
            if (!DatasourceSwitches1.IsDatasourceSpecified() && !PF.IsApplied)
                IllegalArgument(
                    string.Format(CultureInfo.CurrentCulture, Properties.CliStrings.SwitchMustBeSpecified,
                                  D1.DisplayName));
            // Only the side-two database switch is refused here. Other side-two sources are not
            // part of this check.
            CheckIncompatibleSwitches(ExportDatasource, DatasourceSwitches2[DiffDataSourceType.Database]);

            // Every comparison, sync, report and selection switch in this list is refused next to
            // an export.
            CheckIncompatibleSwitches(ExportDatasource,
                                      OutType, OutName, Sync, OM, MO, BU, IG, AC, ITA, DestinationToSource, SSO, OE,
                                      SHRO, SHRO2, Include, Exclude, OTS, ObjType, IncList, TE);
        }

        /// <summary>
        /// Encoding choices for /enc, each with a short alias. Unicode is the default.
        /// </summary>
        internal enum Encodings
        {
            [CliAlias("a")]
            Ansi,
            [CliAlias("u")]
            Unicode,
            [CliAlias("u7")]
            UTF7,
            [CliAlias("u8")]
            UTF8
        }

        /// <summary>
        /// Same bit layout as SHROS, whose values the Excel switches are checked against.
        /// </summary>
        [Flags]
        private enum Exros
        {
            [CliAlias("e")]
            Equal = 0x1,
            [CliAlias("d")]
            Different = 0x2,
            [CliAlias("s")]
            Source = 0x4,
            [CliAlias("t")]
            Destination = 0x8,
            [CliAlias("co")]
            CheckedOnly = 0x10,
            [CliAlias("is")]
            IncludeScripts = 0x20,
            /// <summary>
            /// The default is 0xF: equal, different, source-only and destination-only, with no
            /// checked-only filter and no scripts.
            /// </summary>
            [CliAlias("dft")]
            [CliDescription("ReportOptionsDefaultValueHelp", typeof(Properties.CliStrings))]
            Default =
                0x1 +
                0x2 +
                0x4 +
                0x8
        }

        /// <summary>
        /// html_simple selects the plain HTML report settings. Both schema formats are what /hsro
        /// and /hsro2 require.
        /// </summary>
        internal enum Formats
        {
            /// <summary>
            /// sql is the default value of /ot.
            /// </summary>
            [CliAlias("s")]
            sql,
            [CliAlias("h")]
            html,
            [CliAlias("hs")]
            html_simple,
            [CliAlias("hss")]
            html_schema_source,
            [CliAlias("hsd")]
            html_schema_destination,
            [CliAlias("x")]
            xml,
            [CliAlias("e")]
            excel,
            [CliAlias("cs")]
            csharp,
            [CliAlias("ne")]
            net_executable,
            [CliAlias("scr")]
            sql_compare_results,
            [CliAlias("db")]
            database
        }

        /// <summary>
        /// Flags for /ig. They combine bitwise, so a value with ic and iws is 0x8008.
        /// </summary>
        [Flags]
        private enum IGS
        {
            [CliAlias("n")]
            None = 0x0,
            [CliAlias("iao")]
            IgnoreANSIOption = 0x1,
            [CliAlias("iau")]
            IgnoreAuthorization = 0x2,
            /// <summary>
            /// ApplyStructOtherComparisonOptions maps this one flag to both IgnoreBoundDefaults and
            /// IgnoreBoundRules on the table options.
            /// </summary>
            [CliAlias("ibrd")]
            IgnoreBoundRulesAndDefaults = 0x4,
            [CliAlias("ic")]
            IgnoreCase = 0x8,
            [CliAlias("icin")]
            IgnoreCaseInNames = 0x10,
            [CliAlias("icm")]
            IgnoreComments = 0x20,
            [CliAlias("idep")]
            IgnoreDatabaseExtendedProperties = 0x40,
            [CliAlias("iep")]
            IgnoreExtendedProperties = 0x80,
            [CliAlias("iio")]
            IgnoreInvalidObjects = 0x100,
            /// <summary>
            /// An /ig value with this flag is refused together with /sno.
            /// </summary>
            [CliAlias("ino")]
            IgnoreNewObjects = 0x200,
            [CliAlias("ip")]
            IgnorePermissions = 0x400,
            [CliAlias("irt")]
            IgnoreReplicationTriggers = 0x800,
            [CliAlias("isds")]
            IgnoreServerAndDatabaseInSynonyms = 0x1000,
            [CliAlias("iso")]
            IgnoreSystemObjects = 0x2000,
            [CliAlias("ito")]
            IgnoreTriggerOrder = 0x4000,
            [CliAlias("iws")]
            IgnoreWhiteSpace = 0x8000,
            [CliAlias("iwe")]
            IgnoreWithEncryption = 0x10000,
            /// <summary>
            /// The default is 0xA148: ignore case, database extended properties, invalid objects,
            /// system objects and white space.
            /// </summary>
            [CliAlias("dft")]
            [CliDescription("IgnoreGeneralOptionsDefaultValueHelp", typeof(Properties.CliStrings))]
            Default =
                0x8 +
                0x40 +
                0x100 +
                0x2000 +
                0x8000
        }

        /// <summary>
        /// Flags for /ita. Each flag maps to one table ignore option, except icdc, which maps to
        /// two.
        /// </summary>
        [Flags]
        private enum ITAS
        {
            [CliAlias("n")]
            None = 0x0,
            [CliAlias("ict")]
            IgnoreChangeTracking = 0x0001,
            [CliAlias("icdc")]
            IgnoreCheckDefaultConstraints = 0x0002,
            [CliAlias("iclt")]
            IgnoreCollations = 0x0004,
            [CliAlias("ico")]
            IgnoreColumnOrder = 0x0008,
            [CliAlias("icn")]
            IgnoreConstraintNames = 0x0010,
            [CliAlias("ids")]
            IgnoreDataspaces = 0x0020,
            [CliAlias("idc")]
            IgnoreDataCompression = 0x0040,
            [CliAlias("ifc")]
            IgnoreFillfactor = 0x0080,
            [CliAlias("ifk")]
            IgnoreForeignKeys = 0x0100,
            [CliAlias("ifka")]
            IgnoreForeignKeysActions = 0x0200,
            [CliAlias("ifti")]
            IgnoreFullTextIndexes = 0x0400,
            [CliAlias("iid")]
            IgnoreIdentity = 0x0800,
            [CliAlias("iisi")]
            IgnoreIdentitySeedAndIncrement = 0x1000,
            [CliAlias("ii")]
            IgnoreIndexes = 0x2000,
            [CliAlias("iin")]
            IgnoreIndexesNames = 0x4000,
            [CliAlias("ipl")]
            IgnoreIndexLock = 0x8000,
            [CliAlias("iiso")]
            IgnoreIndexSortOrder = 0x10000,
            [CliAlias("ile")]
            IgnoreLockEscalation = 0x20000,
            [CliAlias("infg")]
            IgnoreNextFileGroups = 0x40000,
            [CliAlias("infr")]
            IgnoreNotForReplication = 0x80000,
            [CliAlias("ipk")]
            IgnorePrimaryKeys = 0x100000,
            [CliAlias("iaic")]
            IgnoreSecondaryAttributes = 0x200000,
            [CliAlias("is")]
            IgnoreStatistics = 0x400000,
            [CliAlias("iuc")]
            IgnoreUniqueConstraints = 0x800000,
            [CliAlias("iut")]
            IgnoreUserDefinedDatatypes = 0x1000000,
            [CliAlias("iwnc")]
            IgnoreWithNoCheck = 0x2000000,
            /// <summary>
            /// The default is 0xA8: column order, data spaces and fill factor.
            /// </summary>
            [CliAlias("dft")]
            [CliDescription("IgnoreTableOptionsDefaultValueHelp", typeof(Properties.CliStrings))]
            Default =
                0x8 +
                0x20 +
                0x80
        }

        /// <summary>
        /// Checked in this order by ApplyStructSyncOptions, where None turns owner management off.
        /// </summary>
        private enum MOS
        {
            /// <summary>
            /// None is the first member, with the value 0, and it is the default of /mo.
            /// </summary>
            [CliAlias("n")]
            None,
            [CliAlias("ea")]
            ExcludeAlways,
            [CliAlias("encu")]
            ExcludeNotConnectedUser,
            [CliAlias("endo")]
            ExcludeNotDatabaseOwner,
            [CliAlias("i")]
            Include
        }

        /// <summary>
        /// Flags for /ots. For example, missing plus different is 5.
        /// </summary>
        [Flags]
        private enum OTSS
        {
            /// <summary>
            /// Missing matches objects found only in the source, and Additional matches objects
            /// found only in the destination.
            /// </summary>
            [CliAlias("m")]
            Missing = 0x1,
            [CliAlias("a")]
            Additional = 0x2,
            [CliAlias("d")]
            Different = 0x4,
            /// <summary>
            /// The default is 7, which selects every group.
            /// </summary>
            [CliAlias("dft")]
            [CliDescription("ObjectsToSynchronizeDefaultValueHelp", typeof(Properties.CliStrings))]
            Default = 0x1 + 0x2 + 0x4
        }

        /// <summary>
        /// Package error modes, declared without aliases. ApplyPackageOptions maps abort and ignore
        /// and treats any other value as ask.
        /// </summary>
        internal enum PackageErrorHandling
        {
            abort,
            ignore,
            ask
        }

        /// <summary>
        /// Flags for /oe. The Author and Legal flags gate /auth and /leg.
        /// </summary>
        [Flags]
        private enum SFS
        {
            [CliAlias("n")]
            None = 0x0,
            [CliAlias("a")]
            Author = 0x1,
            [CliAlias("dt")]
            DateTime = 0x2,
            [CliAlias("l")]
            Legal = 0x4,
            [CliAlias("cmt")]
            Comments = 0x8,
            [CliAlias("ps")]
            PrintStatements = 0x10,
            /// <summary>
            /// The default is 0x18: comments and print statements on, and author, date-time and
            /// legal text off.
            /// </summary>
            [CliAlias("dft")]
            [CliDescription("ScriptFormatDefaultValueHelp", typeof(Properties.CliStrings))]
            Default =
                0x8 +
                0x10
        }

        /// <summary>
        /// Filter flags that every report switch is tested against, including the Excel switches
        /// declared with Exros.
        /// </summary>
        [Flags]
        private enum SHROS
        {
            [CliAlias("e")]
            Equal = 0x1,
            [CliAlias("d")]
            Different = 0x2,
            [CliAlias("s")]
            Source = 0x4,
            [CliAlias("t")]
            Destination = 0x8,
            [CliAlias("co")]
            CheckedOnly = 0x10,
            [CliAlias("is")]
            IncludeScripts = 0x20,
            /// <summary>
            /// 0xF means equal, different, source-only and destination-only, with checked-only and
            /// scripts off.
            /// </summary>
            [CliAlias("dft")]
            [CliDescription("ReportOptionsDefaultValueHelp", typeof(Properties.CliStrings))]
            Default =
                0x1 +
                0x2 +
                0x4 +
                0x8
        }

        /// <summary>
        /// Flags for /sso.
        /// </summary>
        [Flags]
        private enum SSOS
        {
            [CliAlias("n")]
            None = 0x0,
            [CliAlias("awe")]
            AddWithEncryption = 0x0001,
            [CliAlias("awv")]
            AddWithValues = 0x0002,
            [CliAlias("cfoe")]
            CheckForObjectExistence = 0x0004,
            [CliAlias("ddt")]
            DisableDDLTriggers = 0x0008,
            [CliAlias("ippsf")]
            IgnorePreProcessingScriptFailure = 0x0010,
            [CliAlias("iddo")]
            IncludeDependentDatabaseObjects = 0x0020,
            /// <summary>
            /// ith is not stored on the sync options. ApplyStructureSynchronizationOptions writes
            /// it to CommonGeneral.IncludeError.
            /// </summary>
            [CliAlias("ith")]
            IncludeTransactionHandling = 0x0040,
            [CliAlias("sud")]
            ScriptUseDatabase = 0x0080,
            /// <summary>
            /// udc and udct set separate options: UseDropCreateInsteadOfAlter and
            /// UseDropCreateInsteadOfAlterTables.
            /// </summary>
            [CliAlias("udc")]
            UseDROPandCREATE = 0x0100,
            [CliAlias("udct")]
            UseDropAndCreateTables = 0x0200,
            /// <summary>
            /// The default is 0xf0: IgnorePreProcessingScriptFailure,
            /// IncludeDependentDatabaseObjects, IncludeTransactionHandling and ScriptUseDatabase.
            /// </summary>
            [CliAlias("dft")]
            [CliDescription("StructureSyncOptionsDefaultValueHelp", typeof(Properties.CliStrings))]
            Default =
                0xf0
        }

        /// <summary>
        /// ApplyPackageOptions maps each member by name, so a new version also needs a branch
        /// there; otherwise it falls back to 2019.
        /// </summary>
        public enum VisualStudioVersion
        {
            VS2005,
            VS2008,
            VS2010,
            VS2012,
            VS2013,
            VS2015,
            VS2017,
            VS2019
        }

        /// <summary>
        /// Choices for /wh, each with an alias and a help description.
        /// </summary>
        internal enum WarningHandling
        {
            [CliAlias("iw")]
            [CliDescription("IgnoreWarningsDesc", typeof (Properties.CliStrings))]
            IgnoreWarnings,
            [CliAlias("amh")]
            [CliDescription("AbortOnMediumOrHighDesc", typeof (Properties.CliStrings))]
            AbortOnMediumOrHighWarnings,
            [CliAlias("ah")]
            [CliDescription("AbortOnHighDesc", typeof (Properties.CliStrings))]
            AbortOnHighWarnings,
            /// <summary>
            /// Default is an alias with the same value as IgnoreWarnings.
            /// </summary>
            [CliAlias("dft")]
            [CliDescription("DefaultWarningsDescription", typeof(Properties.CliStrings))]
            Default = IgnoreWarnings
        }

    }
}
