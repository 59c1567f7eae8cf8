/*
 * Turns the command line of the comparison tool into settings on the shared project held by
 * UI.Commons, then hands control to Cli2Core. The constructor builds the switch objects and, when
 * source control drivers are registered, a runtime enum of their names; CreateSwitches groups
 * every switch into help categories. Process decides whether the run compares databases or
 * integration services packages, validates switch combinations in CheckSwitchesInconsistence,
 * prints notes and warnings, and starts the engine. The Apply methods copy switch values into CO
 * and the report settings, and with a project file most of them keep the project's values unless
 * their own switch was typed.
 */
using System;
using System.ComponentModel;
using System.Reflection;
using System.Reflection.Emit;
using System.Text;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Windows.Forms;

using SelsaRen.Common.Cli;
using SelsaRen.Common.License;
using SelsaRen.Common.Scripting;
using SelsaRen.Common.SC;
using SelsaRen.Common.SsisLoader;
using SelsaRen.Diff.Common;
using SelsaRen.Diff.Engine;
using SelsaRen.Diff.Engine.Helper;
using SelsaRen.Diff.Engine.Objects;
using SelsaRen.Diff.Engine.Options;
using SelsaRen.Diff.Engine.Db;
using SelsaRen.Diff.Engine.Db.CatalogObjects;

namespace SelsaRen.Diff.Cli
{
	/// <summary>
	/// Owns every switch instance and overrides CreateSwitches and Process from CliProcessor. The
	/// Apply methods read UI.Commons.CurrentProject and RootDiffProject, so they only work once a
	/// project has been set up.
	/// </summary>
	class DiffCliProcessor : CliProcessor
	{
		#region [ Error codes ] ...

		/// <summary>
		/// Static, so one instance is shared by every processor. AreNonGUISwitchesInitialized skips
		/// these three when deciding whether any working switch was typed.
		/// </summary>
		internal static CliBooleanSwitch LoggingMode = new CliBooleanSwitch("lg", "logging", SelsaRen.Diff.Properties.CliStrings.Logging);
		internal static CliBooleanSwitch ProfilingMode = new CliBooleanSwitch("pe", "profiling", SelsaRen.Diff.Properties.CliStrings.ProfilingMode);
		internal static CliBooleanSwitch TraceMode = new CliBooleanSwitch("tt", "trace", SelsaRen.Diff.Properties.CliStrings.TimeTrace);

		#endregion

		#region [ Constants ] ...

		/// <summary>
		/// Exit code raised by ValidateDatabaseBackup when /bu names a file instead of a folder.
		/// </summary>
		public const int ILLEGAL_ARGUMENT = 2;
		public const int NO_PERMISSIONS = 5;
		#endregion

		#region [ Switches and strings ] ...
		#region [ Non-GUI switches ] ...
		/// <summary>
		/// Integration services package sources, one pair per kind: the 1 switch is the source side
		/// and the 2 switch the destination side. In package mode CheckSwitchesInconsistence allows
		/// at most one of the five kinds per side.
		/// </summary>
		internal readonly CliStringSwitch SwitchIncludeSsisPackages1 = new CliStringSwitch("isps1", "integration_services_packages1", SelsaRen.Diff.Properties.CliStrings.SSISPackages1);
		internal readonly CliStringSwitch SwitchIncludeSsisPackages2 = new CliStringSwitch("isps2", "integration_services_packages2", SelsaRen.Diff.Properties.CliStrings.SSISPackages2);
		internal readonly CliMultiStringSwitch SwitchIncludeFilePackages1 = new CliMultiStringSwitch("pfs1", "package_files1", SelsaRen.Diff.Properties.CliStrings.SSISPackageFiles1);
		internal readonly CliMultiStringSwitch SwitchIncludeFilePackages2 = new CliMultiStringSwitch("pfs2", "package_files2" , SelsaRen.Diff.Properties.CliStrings.SSISPackageFiles2);
		internal readonly CliStringSwitch SwitchIncludeSqlServerPackages1 = new CliStringSwitch("ssp1", "sql_server_packages1" , SelsaRen.Diff.Properties.CliStrings.SSISServerPackages1);
		internal readonly CliStringSwitch SwitchIncludeSqlServerPackages2 = new CliStringSwitch("ssp2", "sql_server_packages2", SelsaRen.Diff.Properties.CliStrings.SSISServerPackages2);
		internal readonly CliStringSwitch SwitchIncludeSSISDBCatalogPackages1 = new CliStringSwitch("sdbp1", "ssisdb_catalog_packages1", SelsaRen.Diff.Properties.CliStrings.SSISDBCatalogPackages1);
		internal readonly CliStringSwitch SwitchIncludeSSISDBCatalogPackages2 = new CliStringSwitch("sdbp2", "ssisdb_catalog_packages2", SelsaRen.Diff.Properties.CliStrings.SSISDBCatalogPackages2);
		internal readonly CliStringSwitch SwitchIncludeSSISProjectPackages1 = new CliStringSwitch("sspr1", "ssis_project_file1", SelsaRen.Diff.Properties.CliStrings.SSISProjectFile1);
		internal readonly CliStringSwitch SwitchIncludeSSISProjectPackages2 = new CliStringSwitch("sspr2", "ssis_project_file2", SelsaRen.Diff.Properties.CliStrings.SSISProjectFile2);
		
		/// <summary>
		/// Backup folder for structure sync. ApplyBackup turns backup off when the switch is absent
		/// or given as none, and ValidateDatabaseBackup rejects any value that has an extension.
		/// </summary>
		internal readonly CliCustomBackupSwitch BU = new CliCustomBackupSwitch("bu", "backup", SelsaRen.Diff.Properties.strings.UserBackupPath);
		/// <summary>
		/// Connection switches for the source (1) and destination (2). For each side, database,
		/// snapshot, source control folder, script folder and backup are mutually exclusive, as
		/// CheckSwitchesInconsistence enforces.
		/// </summary>
		readonly CliStringSwitch SN1 = new CliStringSwitch("sn1", "snapshot1", SelsaRen.Diff.Properties.strings.SourceSnapshot);
		readonly CliStringSwitch SN2 = new CliStringSwitch("sn2", "snapshot2", SelsaRen.Diff.Properties.strings.DestinationSnapshot);
		/// <summary>
		/// The server name defaults to (local) when it is not given.
		/// </summary>
		readonly CliStringSwitch S1 = new CliStringSwitch("s1", "server1", SelsaRen.Diff.Properties.strings.SourceServerName, "(local)");
		readonly CliStringSwitch S2 = new CliStringSwitch("s2", "server2", SelsaRen.Diff.Properties.strings.DestinationServerName, "(local)");
		readonly CliStringSwitch U1 = new CliStringSwitch("u1", "user1", SelsaRen.Diff.Properties.strings.SourceLogin, "", true);
		readonly CliStringSwitch U2 = new CliStringSwitch("u2", "user2", SelsaRen.Diff.Properties.strings.DestinationLogin, "", true);
		readonly CliStringSwitch P1 = new CliStringSwitch("p1", "password1", SelsaRen.Diff.Properties.strings.SourcePassword, "", true);
		readonly CliStringSwitch P2 = new CliStringSwitch("p2", "password2", SelsaRen.Diff.Properties.strings.DestinationPassword, "", true);
		readonly CliStringSwitch D1 = new CliStringSwitch("d1", "database1", SelsaRen.Diff.Properties.strings.SourceDatabaseName);
		readonly CliStringSwitch D2 = new CliStringSwitch("d2", "database2", SelsaRen.Diff.Properties.strings.DestinationDatabaseName);
		/// <summary>
		/// Passed with the other connection switches of its side into that side's
		/// DatasourceSwitchSet.
		/// </summary>
		CliBooleanSwitch AD1 = new CliBooleanSwitch("ad1", "activedirectory1", SelsaRen.Diff.Properties.CliStrings.ActiveDirectory1Desc);
		CliBooleanSwitch AD2 = new CliBooleanSwitch("ad2", "activedirectory2", SelsaRen.Diff.Properties.CliStrings.ActiveDirectory2Desc);
		readonly CliStringSwitch SCF1 = new CliStringSwitch("scf1", "sourcecontrol_folder1", SelsaRen.Diff.Properties.CliStrings.SourceControlFolder1);
		readonly CliStringSwitch SCF2 = new CliStringSwitch("scf2", "sourcecontrol_folder2" , SelsaRen.Diff.Properties.CliStrings.SourceControlFolder2);
		readonly CliStringSwitch SF1 = new CliStringSwitch("sf1", "script_folder1", SelsaRen.Diff.Properties.CliStrings.ScriptFolder1);
		readonly CliStringSwitch SF2 = new CliStringSwitch("sf2", "script_folder2" , SelsaRen.Diff.Properties.CliStrings.ScriptFolder2);
		#region [ Getting collation info ] ...
		/// <summary>
		/// Collation and compatibility level also belong to each side's DatasourceSwitchSet; the
		/// compatibility level defaults to the SQL2005 member of CliServerVersion.
		/// </summary>
		readonly CliStringSwitch C1 = new CliStringSwitch("c1", "collation1", SelsaRen.Diff.Properties.CliStrings.DefaultCollation1);
		readonly CliStringSwitch C2 = new CliStringSwitch("c2", "collation2" , SelsaRen.Diff.Properties.CliStrings.DefaultCollation2);
		readonly CliEnumSwitch CL1 = new CliEnumSwitch("cl1", "compatibility_level1" , SelsaRen.Diff.Properties.CliStrings.CompatibilityLevel1, typeof(CliServerVersion), CliServerVersion.SQL2005);
		readonly CliEnumSwitch CL2 = new CliEnumSwitch("cl2", "compatibility_level2" , SelsaRen.Diff.Properties.CliStrings.CompatibilityLevel2, typeof(CliServerVersion), CliServerVersion.SQL2005);
		#endregion
		#endregion	
		/// <summary>
		/// Backup set names, paired with the multi-value backup file lists B1 and B2. B1 and B2
		/// count as a data source in the one-source-per-side checks and in IsOnlyHtmlToHelpApplied.
		/// </summary>
		internal readonly CliStringSwitch m_bs1 = new CliStringSwitch("bs1", "backup_set1", SelsaRen.Diff.Properties.strings.SourceBackupSet);
		internal readonly CliStringSwitch m_bs2 = new CliStringSwitch("bs2", "backup_set2", SelsaRen.Diff.Properties.strings.DestinationBackupSet);
		internal CliMultiStringSwitch B1 = new CliMultiStringSwitch("b1", "backup1", SelsaRen.Diff.Properties.strings.SourceBackupFile);
		internal CliMultiStringSwitch B2 = new CliMultiStringSwitch("b2", "backup2", SelsaRen.Diff.Properties.strings.DestinationBackupFile);
		#region [ Output and sync options ] ...
		internal readonly CliStringSwitchWithoutDefault SNFP = new CliStringSwitchWithoutDefault("snfp", "snapshot_file_path", SelsaRen.Diff.Properties.strings.SnapshotFilePath);
		#endregion
		#region [ Output filter options ] ...
		/// <summary>
		/// Package switches are copied into CO.Package by ApplyPackageOptions, each one only when
		/// it was typed, so package settings loaded from a project survive unless overridden.
		/// </summary>
		CliStringSwitch m_indicateDefaultDatabase = new CliStringSwitch("ddb", "indicate_default_db", SelsaRen.Diff.Properties.CliStrings.IndicateDefaultDatabase);
		CliStringSwitch m_packAuthor = new CliStringSwitch("pkaa", "package_author", SelsaRen.Diff.Properties.CliStrings.PackageAuthor);
		CliStringSwitch m_packComments = new CliStringSwitch("pkac", "package_comments", SelsaRen.Diff.Properties.CliStrings.PackageComments);
		CliStringSwitch m_packName = new CliStringSwitch("pknm", "package_name", SelsaRen.Diff.Properties.CliStrings.PackageName);
		CliStringSwitch m_packCopy = new CliStringSwitch("pkco", "package_company", SelsaRen.Diff.Properties.CliStrings.PackageCompany);
		CliBooleanSwitch m_packCreateComFile = new CliBooleanSwitch("ccf", "create_com", SelsaRen.Diff.Properties.CliStrings.CreateComFile, false);
		CliBooleanSwitch m_packCreateDatFile = new CliBooleanSwitch("cdf", "create_dat", SelsaRen.Diff.Properties.CliStrings.CreateDatFile, false);
		CliBooleanSwitch m_packCreateManifestFile = new CliBooleanSwitch("cmf", "create_mfs", SelsaRen.Diff.Properties.CliStrings.CreateManifestFile, false);
		/// <summary>
		/// The default, ask, maps to ErrorHandling.AskForConfirm in ApplyPackageOptions.
		/// </summary>
		CliEnumSwitch m_packErr = new CliEnumSwitch("pke", "package_error", SelsaRen.Diff.Properties.CliStrings.PackageErrorHandling, typeof(PackageErrorHandling), PackageErrorHandling.ask);
		CliStringSwitch m_packLegal = new CliStringSwitch("pkal", "package_legal", SelsaRen.Diff.Properties.CliStrings.PackageLegal);
		CliBooleanSwitch m_packOpenSolutionInVisualStudio = new CliBooleanSwitch("ovs", "open_in_vs", SelsaRen.Diff.Properties.CliStrings.OpenSolutionInVisualStudio, false);
		CliBooleanSwitch m_packRunExecutableNow = new CliBooleanSwitch("ren", "run_exe_now", SelsaRen.Diff.Properties.CliStrings.RunExeNow, false);
		CliBooleanSwitch m_packUseCompression = new CliBooleanSwitch("pkcm", "package_compression", SelsaRen.Diff.Properties.CliStrings.UseCompression, false);
		CliEnumSwitch m_packVisualStudioVersion = new CliEnumSwitch("vsv", "vs_ver", SelsaRen.Diff.Properties.CliStrings.VisualStudioVersion, typeof(VisualStudioVersion), VisualStudioVersion.VS2019);
		/// <summary>
		/// Warning handling with default IgnoreWarnings, exposed read-only through WarnHandling.
		/// </summary>
		CliEnumSwitch m_wh = new CliEnumSwitch("wh", "warnings_handling", SelsaRen.Diff.Properties.CliStrings.WarningHandling, typeof(WarningHandling), WarningHandling.IgnoreWarnings);
		#endregion
		#region [ New options ]

		/// <summary>
		/// Placeholders registered instead of SCT1 and SCT2 when no source control drivers exist.
		/// They keep the same short and long names, so the switch is still recognised, and their
		/// help text carries the not-available note.
		/// </summary>
		readonly CliStringSwitch SCT1Empty = new CliStringSwitch("sct1", "sourcecontrol_type1", SelsaRen.Diff.Properties.CliStrings.SourceControlType1 + SelsaRen.Diff.Properties.CliStrings.SourceControlNotAvailableNow, string.Empty);				
		readonly CliStringSwitch SCT2Empty = new CliStringSwitch("sct2", "sourcecontrol_type2", SelsaRen.Diff.Properties.CliStrings.SourceControlType2 + SelsaRen.Diff.Properties.CliStrings.SourceControlNotAvailableNow, string.Empty);
			
		/// <summary>
		/// Built in the constructor over the runtime driver enum. They stay null when no drivers
		/// are registered, which is why every check tests SCT1 == null or SCT2 == null before
		/// IsApplied.
		/// </summary>
		internal CliEnumSwitch SCT1;
		internal CliEnumSwitch SCT2;

		internal readonly CliStringSwitch FolderMapping1 = new CliStringSwitch("fm1", "folder_mapping1", SelsaRen.Diff.Properties.CliStrings.FolderMappingFile1);
		internal readonly CliStringSwitch FolderMapping2 = new CliStringSwitch("fm2", "folder_mapping2", SelsaRen.Diff.Properties.CliStrings.FolderMappingFile2);
		/// <summary>
		/// Owner handling, read only by ApplyStructSyncOptions; the members are not flags, so one
		/// value is chosen.
		/// </summary>
		readonly CliEnumSwitch MO = new CliEnumSwitch("mo", "manage_owners", SelsaRen.Diff.Properties.CliStrings.ManageOwnersDesc, typeof(MOS), MOS.None);

		/// <summary>
		/// Column association: AssociateSimilar is on only when the switch is typed with a value
		/// other than none, and its integer becomes DegreeOfSimilarity.
		/// </summary>
		internal CliIntegerSwitchEx AC = new CliIntegerSwitchEx("ac", "associate_columns", SelsaRen.Diff.Properties.strings.DegreeOfSimilarity);
		internal CliStringSwitch Author = new CliStringSwitch("auth", "author", SelsaRen.Diff.Properties.CliStrings.AuthorDesc);
		internal CliBooleanSwitch CopyFolderBeforeSync = new CliBooleanSwitch("bsf", "backup_script_folder", "Create a destination script folder backup", false);
		internal CliStringSwitch CopyFolderDirectory  = new CliStringSwitch("bsfp", "backup_script_folder_path", "Full path to the folder for the script folder backup", string.Empty);
		internal CliBooleanSwitch CreateRollbackScriptBeforeSync = new CliBooleanSwitch("crbs", "create_rollback_script_before_sync", SelsaRen.Diff.Properties.CliStrings.CreateRollbackScriptDesc, false);
		internal CliBooleanSwitch CreateSnapshotBeforeSync = new CliBooleanSwitch("csnp", "create_snapshot_before_sync", SelsaRen.Diff.Properties.CliStrings.CreateSnapshotDesc, false);
		/// <summary>
		/// The collection CreateSwitches fills and returns. CheckSwitchesInconsistence queries it
		/// by category, and IsOnlyHtmlToHelpApplied queries it by switch name.
		/// </summary>
		internal CliSwitchCollection csc = new CliSwitchCollection();
		/// <summary>
		/// Its presence alone flips ComparisonDirection in ApplySynchronizationOptions; it takes no
		/// value that is read.
		/// </summary>
		internal CliBooleanSwitch DestinationToSource = new CliBooleanSwitch("dts", "destination_to_source", SelsaRen.Diff.Properties.CliStrings.ChangeTheSyncDirection);
		/// <summary>
		/// CheckSwitchesInconsistence rejects any name whose extension is not exactly .axdsn.
		/// </summary>
		internal CliStringSwitch DifferentialSnapshotFileName = new CliStringSwitch("dsn", "diff_snapshot", "Full file name of the differential snapshot (contains only different and missing objects) along with the extension '.axdsn'");
		internal CliEnumSwitch Encoding = new CliEnumSwitch("enc", "encoding", SelsaRen.Diff.Properties.CliStrings.SetEncoding, typeof(Encodings), Encodings.Unicode);
		internal CliMultiStringSwitch Exclude = new CliMultiStringSwitch("exc", "exclude", SelsaRen.Diff.Properties.CliStrings.ExcludeDescription);
		/// <summary>
		/// Export mode. VerifySwitchesForExport makes it exclusive with the output, sync and
		/// selection switches, and FillOmittedSwitches skips the destination server and login notes
		/// when it is on.
		/// </summary>
		internal CliBooleanSwitch ExportDatasource = new CliBooleanSwitch("ex", "export", SelsaRen.Diff.Properties.CliStrings.ExportDatasource);
		internal CliStringSwitch	ExportToDbDatabaseName = new CliStringSwitch("edb_db", "export_to_db_dbname", "Database name of database where comparison results will be inserted");
		internal CliStringSwitch	ExportToDbPassword = new CliStringSwitch("edb_p", "export_to_db_password", "Password of database where comparison results will be inserted");
		internal CliStringSwitch	ExportToDbServerName = new CliStringSwitch("edb_s", "export_to_db_server", "Server name of database where comparison results will be inserted", "(local)");
		internal CliStringSwitch	ExportToDbUsername = new CliStringSwitch("edb_u", "export_to_db_username", "Username of database where comparison results will be inserted");
		/// <summary>
		/// The default combines IgnoreCase, IgnoreDatabaseExtendedProperties, IgnoreInvalidObjects,
		/// IgnoreSystemObjects and IgnoreWhiteSpace: 0x0008 | 0x0040 | 0x0100 | 0x2000 | 0x8000 =
		/// 0xA148.
		/// </summary>
		internal CliEnumSwitch IG = new CliEnumSwitch("ig", "ignore_general", SelsaRen.Diff.Properties.strings.SetOfGeneralIgnoreOptions, typeof(IGS), IGS.Default);
		internal static CliBooleanSwitch IgnoreParsingErrors = new CliBooleanSwitch("ipe", "ignore_parsing_errors", SelsaRen.Diff.Properties.CliStrings.IgnoreParsErrors);
		internal CliBooleanSwitch IgnoreProjectObjectSelectionSettings = new CliBooleanSwitch("ipos", "ignore_project_object_selection", SelsaRen.Diff.Properties.CliStrings.IgnoreProjObjSelection);
		/// <summary>
		/// Marked hidden in the constructor. ShowWarnings reports when it is used together with a
		/// project file or /o.
		/// </summary>
		internal CliStringSwitch IncList = new CliStringSwitch("i", "includes", SelsaRen.Diff.Properties.CliStrings.SelectionProfilePath);
		/// <summary>
		/// Each value has the form type:pattern:pattern... and is handled by ApplyIncludeExclude.
		/// Include is processed before Exclude.
		/// </summary>
		internal CliMultiStringSwitch Include = new CliMultiStringSwitch("inc", "include", SelsaRen.Diff.Properties.CliStrings.IncludeDescription);
		internal CliEnumSwitch ITA = new CliEnumSwitch("ita", "ignore_table_attributes", SelsaRen.Diff.Properties.strings.SetOfTableAttributesIgnoreOptions, typeof(ITAS), ITAS.Default);
		internal CliStringSwitch Legal = new CliStringSwitch("leg", "legal", SelsaRen.Diff.Properties.CliStrings.LegalDesc);
		internal CliEnumSwitch m_excel_report_options = new CliEnumSwitch("exco", "excel_report_options", SelsaRen.Diff.Properties.CliStrings.SetOfExelReportOptions, typeof(Exros), Exros.Default);
		internal CliEnumSwitch m_excel_report_options2 = new CliEnumSwitch("exco2", "excel_report_options2", SelsaRen.Diff.Properties.CliStrings.SetOfExelReportOptions, typeof(Exros), Exros.Default);
		internal CliEnumSwitch m_structure_report_options = new CliEnumSwitch("hsro", "html_schema_report_options", SelsaRen.Diff.Properties.CliStrings.SetOfSchemaHtmlReportOptions, typeof(SHROS), SHROS.Default);
		internal CliEnumSwitch m_structure_report_options2 = new CliEnumSwitch("hsro2", "html_schema_report_options2", SelsaRen.Diff.Properties.CliStrings.SetOfSchemaHtmlReportOptions, typeof(SHROS), SHROS.Default);
		internal CliEnumSwitch m_xml_report_options = new CliEnumSwitch("xeo", "xml_export_options", SelsaRen.Diff.Properties.CliStrings.SetOfXmlExportOptions, typeof(SHROS), SHROS.Default);
		internal CliEnumSwitch m_xml_report_options2 = new CliEnumSwitch("xeo2", "xml_export_options2", SelsaRen.Diff.Properties.CliStrings.SetOfXmlExportOptions, typeof(SHROS), SHROS.Default);
		/// <summary>
		/// A bitwise set of object types, marked hidden in the constructor. ShowWarnings warns when
		/// it is given together with a project file.
		/// </summary>
		internal CliStringBitwise ObjType = new CliStringBitwise("o", "object_types", SelsaRen.Diff.Properties.CliStrings.BitwiseSetOfObjectType);
		internal CliEnumSwitch OE = new CliEnumSwitch("oe", "output_elements", SelsaRen.Diff.Properties.strings.SetOfScriptFormatOptions, typeof(SFS), SFS.Default);
		internal CliStringSwitch OFS = new CliStringSwitch("ofs", "objects_filter_settings", SelsaRen.Diff.Properties.CliStrings.SelectionProfilePath);
		internal CliStringSwitch OM = new CliStringSwitch("sm", "schema_mapping", SelsaRen.Diff.Properties.strings.OwnersMappingFilePath);
		/// <summary>
		/// The default selects Missing, Additional and Different (0x01 | 0x02 | 0x04 = 7), so every
		/// compared object is marked for sync.
		/// </summary>
		internal CliEnumSwitch OTS = new CliEnumSwitch("ots", "objects_to_synchronize", SelsaRen.Diff.Properties.CliStrings.ObjectsToSynchronize, typeof(OTSS), OTSS.Default);
		internal CliStringSwitch OutName = new CliStringSwitch("on", "output_name", SelsaRen.Diff.Properties.strings.SyncScriptPath);
		internal CliStringSwitch OutName2 = new CliStringSwitch("on2", "output_name2", SelsaRen.Diff.Properties.strings.SyncScriptPath2);
		/// <summary>
		/// Primary output format, default sql. OutType2 has no default (null), so a second output
		/// exists only when /ot2 is typed.
		/// </summary>
		internal CliEnumSwitch OutType = new CliEnumSwitch("ot", "output_type", SelsaRen.Diff.Properties.CliStrings.OutputFormat, typeof(Formats), Formats.sql);
		internal CliEnumSwitch OutType2 = new CliEnumSwitch("ot2", "output_type2", SelsaRen.Diff.Properties.CliStrings.OutputFormat2, typeof(Formats), null);
		/// <summary>
		/// Project file. It must end in .axds and exist. When it is given, several Apply methods
		/// return early unless their own switch was also typed, keeping the project's saved values.
		/// </summary>
		internal CliStringSwitch PF = new CliStringSwitch("pr", "project", SelsaRen.Diff.Properties.CliStrings.ProjectFilePath);
		internal readonly CliStringSwitchWithoutDefault PostScriptFile = new CliStringSwitchWithoutDefault("postfp", "postscript_file_path", SelsaRen.Diff.Properties.strings.PostprocessingScriptFilePath);
		internal readonly CliStringSwitchWithoutDefault PreScriptFile = new CliStringSwitchWithoutDefault("prefp", "prescript_file_path", SelsaRen.Diff.Properties.strings.PreprocessingScriptFilePath);
		/// <summary>
		/// Added to the Additional category by CreateSwitches rather than to one of the named
		/// option groups.
		/// </summary>
		internal CliBooleanSwitch ReturnErrorCodeOnEqual = new CliBooleanSwitch("rece",
			"return_error_code_on_equal",
			"Forces return code 102 – no differences detected, if the compared data sources are equal, otherwise the application returns 0 return code - success",
			false);
		/// <summary>
		/// Split into folder and file name by ApplyPreSyncOptions for database destinations; it
		/// requires /crbs.
		/// </summary>
		internal CliStringSwitch RollbackScriptFileName = new CliStringSwitch("rsfn", "rollback_script_file_name", SelsaRen.Diff.Properties.CliStrings.RollbackScriptFileNameDesc, string.Empty);
		internal CliStringSwitch SCB1 = new CliStringSwitch("scb1", "sourcecontrol_branch1", SelsaRen.Diff.Properties.CliStrings.SourceControlBranch1);
		internal CliStringSwitch SCB2 = new CliStringSwitch("scb2", "sourcecontrol_branch2", SelsaRen.Diff.Properties.CliStrings.SourceControlBranch2);
		internal CliStringSwitch SCJ1 = new CliStringSwitch("scj1", "sourcecontrol_project1", SelsaRen.Diff.Properties.CliStrings.SourceControlProject1);
		internal CliStringSwitch SCJ2 = new CliStringSwitch("scj2", "sourcecontrol_project2", SelsaRen.Diff.Properties.CliStrings.SourceControlProject2);
		internal CliStringSwitch SCL1 = new CliStringSwitch("scl1", "get_sources_by_label1", SelsaRen.Diff.Properties.CliStrings.GetSourcesByLabel1);
		internal CliStringSwitch SCL2 = new CliStringSwitch("scl2", "get_sources_by_label2", SelsaRen.Diff.Properties.CliStrings.GetSourcesByLabel2);
		internal CliStringSwitch SCP1 = new CliStringSwitch("scp1", "sourcecontrol_password1", SelsaRen.Diff.Properties.CliStrings.SourceControlPassword1, "", true);
		internal CliStringSwitch SCP2 = new CliStringSwitch("scp2", "sourcecontrol_password2", SelsaRen.Diff.Properties.CliStrings.SourceControlPassword2, "", true);
		internal CliStringSwitch SCR1 = new CliStringSwitch("scr1", "sourcecontrol_repository1", SelsaRen.Diff.Properties.CliStrings.SourceControlRepository1);
		internal CliStringSwitch SCR2 = new CliStringSwitch("scr2", "sourcecontrol_repository2", SelsaRen.Diff.Properties.CliStrings.SourceControlRepository2);
		internal CliStringSwitch SCS1 = new CliStringSwitch("scs1", "sourcecontrol_server1", SelsaRen.Diff.Properties.CliStrings.SourceControlServer1);
		internal CliStringSwitch SCS2 = new CliStringSwitch("scs2", "sourcecontrol_server2", SelsaRen.Diff.Properties.CliStrings.SourceControlServer2);
		internal CliStringSwitch SCSC = new CliStringSwitch("scsc", "sourcecontrol_sync_comments", SelsaRen.Diff.Properties.CliStrings.SourceControlSyncComments);
		internal CliStringSwitch SCSL = new CliStringSwitch("scsl", "sourcecontrol_sync_label", SelsaRen.Diff.Properties.CliStrings.SourceControlSyncLabel);
		internal CliStringSwitch SCU1 = new CliStringSwitch("scu1", "sourcecontrol_user1", SelsaRen.Diff.Properties.CliStrings.SourceControlUser1);
		internal CliStringSwitch SCU2 = new CliStringSwitch("scu2", "sourcecontrol_user2", SelsaRen.Diff.Properties.CliStrings.SourceControlUser2);
		internal CliEnumSwitch SHRO = new CliEnumSwitch("hro", "html_report_options", SelsaRen.Diff.Properties.strings.SetOfStructHtmlReportOptions, typeof(SHROS), SHROS.Default);
		internal CliEnumSwitch SHRO2 = new CliEnumSwitch("hro2", "html_report_options2", SelsaRen.Diff.Properties.strings.SetOfStructHtmlReportOptions, typeof(SHROS), SHROS.Default);
		/// <summary>
		/// Used as a snapshot path before sync; it requires /csnp, and an empty file name part
		/// raises code 9 in ApplyPreSyncOptions.
		/// </summary>
		internal CliStringSwitch SnapshotFileName = new CliStringSwitch("sfn", "snapshot_file_name", SelsaRen.Diff.Properties.CliStrings.SnapshotFileNameDesc, string.Empty);
		internal CliEnumSwitch SSO = new CliEnumSwitch("sso", "struct_sync_options", SelsaRen.Diff.Properties.CliStrings.SetOfStructSynchronizationOptions, typeof(SSOS), SSOS.Default);
		/// <summary>
		/// Path of the sync change log. The token %datetime% is replaced by ApplyPostSyncOptions,
		/// and the switch requires /sync.
		/// </summary>
		internal CliStringSwitch SummaryOutputPath = new CliStringSwitch("suo", "summary_output", string.Format(SelsaRen.Diff.Properties.strings.SyncSymmaryOutputPathDescription, UI.Commons.LocalAppChangesLogFileName));
		internal CliBooleanSwitch Sync = new CliBooleanSwitch("sync", "synchronize", SelsaRen.Diff.Properties.strings.ExecuteScript);
		/// <summary>
		/// A numeric include mask or the word ALL. It requires a project file and may not be
		/// combined with /ig:ino.
		/// </summary>
		internal CliStringBitwise SyncNewObjects = new CliStringBitwise("sno", "sync_new_objects", SelsaRen.Diff.Properties.CliStrings.SyncNewObjects);
		internal readonly CliStringSwitch ComparisonSummaryOutputPath = new CliStringSwitch("cso", "comparison_summary_output", SelsaRen.Diff.Properties.strings.ComparisonSummaryOutputPath);
		internal CliStringSwitch SyncReport = new CliStringSwitch("srpt", "synchronization_report", SelsaRen.Diff.Properties.CliStrings.SyncReportPath);
		/// <summary>
		/// Marked hidden in the constructor and listed among the switches that conflict with
		/// export.
		/// </summary>
		internal CliBooleanSwitch TE = new CliBooleanSwitch("te", "treat_list_as_exclude", SelsaRen.Diff.Properties.CliStrings.TreatAsExclude);
		internal CliStringSwitch WarningsOutputPath = new CliStringSwitch("wao", "warnings_output", string.Format(SelsaRen.Diff.Properties.strings.WarningsOutputPathDescription, UI.Commons.LocalAppWarningsLogFileName));
		/// <summary>
		/// CheckSwitchesInconsistence requires that the parent directory of this path already
		/// exists.
		/// </summary>
		internal CliStringSwitch ActionsOutputPath = new CliStringSwitch("aco", "actions_output", SelsaRen.Diff.Properties.CliStrings.ActionsOutputPathDesc);
		internal CliStringSwitch ExecutionResultsPath = new CliStringSwitch("ero", "execution_results_output", SelsaRen.Diff.Properties.CliStrings.ExecutionResultsPathDesc);
		internal CliStringSwitch DependenciesOutputPath = new CliStringSwitch("dpo", "dependencies_output", SelsaRen.Diff.Properties.CliStrings.DependenciesOutputPath);
		#region [ Enums ]
		/// <summary>
		/// Output encoding with short aliases; the default is Unicode, and FillOmittedSwitches
		/// notes when none was typed.
		/// </summary>
		internal enum Encodings
		{
			[CliAlias("a")]Ansi,
			[CliAlias("u")]Unicode,
			[CliAlias("u7")]UTF7,
			[CliAlias("u8")]UTF8
		}
		internal enum PackageErrorHandling
		{
			abort,
			ignore,
			ask
		}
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
		internal enum WarningHandling
		{
			/// <summery>
			/// aliases: [dft], [iw]
			/// This value is associated with default value
			/// </summery>
			[CliAlias("iw")]
			[CliDescription("IgnoreWarningsDesc", typeof(SelsaRen.Diff.Properties.CliStrings))]
			IgnoreWarnings = 0,
			[CliAlias("amh")]
			[CliDescription("AbortOnMediumOrHighDesc", typeof(SelsaRen.Diff.Properties.CliStrings))]
			AbortOnMediumOrHighWarnings = 1,
			[CliAlias("ah")]
			[CliDescription("AbortOnHighDesc", typeof(SelsaRen.Diff.Properties.CliStrings))]
			AbortOnHighWarnings = 2,
			[CliAlias("dft")]
			[CliDescription("DefaultWarningsDescription", typeof(SelsaRen.Diff.Properties.CliStrings))]
			Default = IgnoreWarnings
		}
		/// <summary>
		/// html and html_simple choose between the detailed and the plain HTML settings in the
		/// report Apply methods. html_schema_source and html_schema_destination are the only output
		/// types that /hsro and /hsro2 accept.
		/// </summary>
		internal enum Formats
		{
			[CliAlias("s")] sql,
			[CliAlias("h")] html,
			[CliAlias("hs")] html_simple,
			[CliAlias("hss")] html_schema_source,
			[CliAlias("hsd")] html_schema_destination,
			[CliAlias("x")] xml,
			[CliAlias("e")] excel,
			[CliAlias("cs")] csharp,
			[CliAlias("ne")] net_executable,
			[CliAlias("scr")] sql_compare_results,
			[CliAlias("db")] database
		}
		/// <summary>
		/// Each member is a single bit, up to 0x010000. ApplyStructOtherComparisonOptions tests
		/// every bit on its own, so combining aliases turns on several ignores at once.
		/// </summary>
		[Flags]
		enum IGS
		{
			[CliAlias("n")] None = 0x0000,
			[CliAlias("iao")] IgnoreANSIOption = 0x0001,
			[CliAlias("iau")] IgnoreAuthorization = 0x0002,
			[CliAlias("ibrd")] IgnoreBoundRulesAndDefaults = 0x0004,
			[CliAlias("ic")] IgnoreCase = 0x0008,
			[CliAlias("icin")] IgnoreCaseInNames = 0x0010,
			[CliAlias("icm")] IgnoreComments = 0x0020,
			[CliAlias("idep")] IgnoreDatabaseExtendedProperties = 0x0040,
			[CliAlias("iep")] IgnoreExtendedProperties = 0x0080,
			[CliAlias("iio")] IgnoreInvalidObjects = 0x0100,
			[CliAlias("ino")] IgnoreNewObjects = 0x0200,
			[CliAlias("ip")] IgnorePermissions = 0x0400,
			[CliAlias("irt")] IgnoreReplicationTriggers = 0x0800,
			[CliAlias("isds")] IgnoreServerAndDatabaseInSynonyms = 0x1000,
			[CliAlias("iso")] IgnoreSystemObjects = 0x2000,
			[CliAlias("ito")] IgnoreTriggerOrder = 0x4000,
			[CliAlias("iws")] IgnoreWhiteSpace = 0x8000,
			[CliAlias("iwe")] IgnoreWithEncryption = 0x010000,
			[CliAlias("dft")] [CliDescription("IgnoreGeneralOptionsDefaultValueHelp", typeof(SelsaRen.Diff.Properties.CliStrings))]
			Default = IgnoreCase | IgnoreDatabaseExtendedProperties | IgnoreInvalidObjects | IgnoreSystemObjects | IgnoreWhiteSpace,
		}
		/// <summary>
		/// Default = IgnoreColumnOrder | IgnoreDataspaces | IgnoreFillfactor = 0x08 | 0x20 | 0x80 =
		/// 0xA8. IgnoreCheckDefaultConstraints drives both defaults and checks, and
		/// IgnoreDataspaces drives IgnoreFileGroups in ApplyIgnoreTableAttributes.
		/// </summary>
		[Flags]
		enum ITAS
		{
			[CliAlias("n")] None = 0x0000,
			[CliAlias("ict")] IgnoreChangeTracking = 0x0001,
			[CliAlias("icdc")] IgnoreCheckDefaultConstraints = 0x0002,
			[CliAlias("iclt")] IgnoreCollations = 0x0004,
			[CliAlias("ico")] IgnoreColumnOrder = 0x0008,
			[CliAlias("icn")] IgnoreConstraintNames = 0x0010,
			[CliAlias("ids")] IgnoreDataspaces = 0x020,
			[CliAlias("idc")] IgnoreDataCompression = 0x040,
			[CliAlias("ifc")] IgnoreFillfactor = 0x0080,
			[CliAlias("ifk")] IgnoreForeignKeys = 0x0100,
			[CliAlias("ifka")] IgnoreForeignKeysActions = 0x0200,
			[CliAlias("ifti")] IgnoreFullTextIndexes = 0x0400,
			[CliAlias("iid")] IgnoreIdentity = 0x0800,
			[CliAlias("iisi")] IgnoreIdentitySeedAndIncrement = 0x1000,
			[CliAlias("ii")] IgnoreIndexes = 0x2000,
			[CliAlias("iin")] IgnoreIndexesNames = 0x4000,
			[CliAlias("ipl")] IgnoreIndexLock = 0x8000,
			[CliAlias("iiso")] IgnoreIndexSortOrder = 0x010000,
			[CliAlias("ile")] IgnoreLockEscalation = 0x020000,
			[CliAlias("infg")] IgnoreNextFileGroups = 0x040000,
			[CliAlias("infr")] IgnoreNotForReplication = 0x080000,
			[CliAlias("ipk")] IgnorePrimaryKeys = 0x0100000,
			[CliAlias("iaic")] IgnoreSecondaryAttributes = 0x0200000,
			[CliAlias("is")] IgnoreStatistics = 0x0400000,
			[CliAlias("iuc")] IgnoreUniqueConstraints = 0x0800000,
			[CliAlias("iut")] IgnoreUserDefinedDatatypes = 0x1000000,
			[CliAlias("iwnc")] IgnoreWithNoCheck = 0x2000000,
			[CliAlias("dft")] [CliDescription("IgnoreTableOptionsDefaultValueHelp", typeof(SelsaRen.Diff.Properties.CliStrings))]
			Default = IgnoreColumnOrder | IgnoreDataspaces | IgnoreFillfactor,
		}
		/// <summary>
		/// Not a flags enum. ApplyStructSyncOptions tests the members in order None, ExcludeAlways,
		/// ExcludeNotConnectedUser, ExcludeNotDatabaseOwner, Include, and the first match wins.
		/// </summary>
		enum MOS
		{
			[CliAlias("n")] None,
			[CliAlias("ea")] ExcludeAlways,
			[CliAlias("encu")] ExcludeNotConnectedUser,
			[CliAlias("endo")] ExcludeNotDatabaseOwner,
			[CliAlias("i")] Include
		}
		/// <summary>
		/// Three independent bits tested in ApplyObjectsToSync. The default 0x07 selects all three
		/// object states.
		/// </summary>
		[Flags]
		enum OTSS
		{
			[CliAlias("m")] Missing = 0x01,
			[CliAlias("a")] Additional = 0x02,
			[CliAlias("d")] Different = 0x04,
			[CliAlias("dft")] [CliDescription("ObjectsToSynchronizeDefaultValueHelp", typeof(SelsaRen.Diff.Properties.CliStrings))]
			Default = Additional | Different | Missing,
		}
		/// <summary>
		/// Default = Comments | PrintStatements = 0x18. Author, date-time header and legal text are
		/// off unless typed, which also makes /auth and /leg fail their dependency check.
		/// </summary>
		[Flags]
		enum SFS
		{
			[CliAlias("n")] None = 0x0000,
			[CliAlias("a")] Author = 0x000001,
			[CliAlias("dt")] DateTime = 0x000002,
			[CliAlias("l")] Legal = 0x000004,
			[CliAlias("cmt")] Comments = 0x000008,
			[CliAlias("ps")] PrintStatements = 0x000010,
			[CliAlias("dft")] [CliDescription("ScriptFormatDefaultValueHelp", typeof(SelsaRen.Diff.Properties.CliStrings))]
			Default = Comments | PrintStatements,
		}
		/// <summary>
		/// The members copy the SHROS values, so the Excel switches can be tested with SHROS
		/// members in the report Apply methods and the bits line up. The default is 0x0F, as in
		/// SHROS.
		/// </summary>
		[Flags]
		enum Exros
		{
			[CliAlias("e")] Equal = (int)SHROS.Equal,
			[CliAlias("d")] Different = (int)SHROS.Different,
			[CliAlias("s")] Source = (int)SHROS.Source,
			[CliAlias("t")] Destination = (int)SHROS.Destination,
			[CliAlias("co")] CheckedOnly = (int)SHROS.CheckedOnly,
			[CliAlias("is")] IncludeScripts = (int)SHROS.IncludeScripts,
			[CliAlias("dft")] [CliDescription("ReportOptionsDefaultValueHelp", typeof(SelsaRen.Diff.Properties.CliStrings))]
			Default = Different | Equal | Destination | Source,
		}
		/// <summary>
		/// Default = Different | Equal | Destination | Source = 0x0F. CheckedOnly and
		/// IncludeScripts stay off unless typed.
		/// </summary>
		[Flags]
		enum SHROS
		{
			[CliAlias("e")] Equal = 0x0001,
			[CliAlias("d")] Different = 0x0002,
			[CliAlias("s")] Source = 0x0004,
			[CliAlias("t")] Destination = 0x0008,
			[CliAlias("co")] CheckedOnly = 0x0010,
			[CliAlias("is")] IncludeScripts = 0x0020,
			[CliAlias("dft")] [CliDescription("ReportOptionsDefaultValueHelp", typeof(SelsaRen.Diff.Properties.CliStrings))]
			Default = Different | Equal | Destination | Source,
		}
		/// <summary>
		/// Default = IgnorePreProcessingScriptFailure | IncludeDependentDatabaseObjects |
		/// IncludeTransactionHandling | ScriptUseDatabase = 0x10 | 0x20 | 0x40 | 0x80 = 0xF0.
		/// </summary>
		[Flags]
		enum SSOS
		{
			[CliAlias("n")] None = 0x0000,
			[CliAlias("awe")] AddWithEncryption = 0x000001,
			[CliAlias("awv")] AddWithValues = 0x000002,
			[CliAlias("cfoe")] CheckForObjectExistence = 0x000004,
			[CliAlias("ddt")] DisableDDLTriggers = 0x000008,
			[CliAlias("ippsf")] IgnorePreProcessingScriptFailure = 0x000010,
			[CliAlias("iddo")] IncludeDependentDatabaseObjects = 0x000020,
			[CliAlias("ith")] IncludeTransactionHandling = 0x000040,
			[CliAlias("sud")] ScriptUseDatabase = 0x000080,
			[CliAlias("udc")] UseDROPandCREATE = 0x000100,
			[CliAlias("udct")] UseDropAndCreateTables = 0x000200,
			[CliAlias("dft")] [CliDescription("StructureSyncOptionsDefaultValueHelp", typeof(SelsaRen.Diff.Properties.CliStrings))]
			Default = IncludeDependentDatabaseObjects | IncludeTransactionHandling | ScriptUseDatabase | IgnorePreProcessingScriptFailure
		}
		#endregion
		#endregion
		#endregion
		#region [ Class data ] ...
		/// <summary>
		/// Per-side bundles of connection switches. They are used to check incompatible switches
		/// and to infer each side's data source type when no project file is given.
		/// </summary>
		public readonly DatasourceSwitchSet DatasourceSwitches1;
		public readonly DatasourceSwitchSet DatasourceSwitches2;
		public readonly SSISDatasourceSwitchSet SSISDatasourceSwitches1;
		public readonly SSISDatasourceSwitchSet SSISDatasourceSwitches2;
		/// <summary>
		/// The runtime enum of driver names that SCT1 and SCT2 parse against; it stays null when no
		/// drivers are registered.
		/// </summary>
		private readonly Type sourceControlTypes;
		#endregion
		#region [ Constructor ] ...
		/// <summary>
		/// Initializes a new instance of the DiffCliProcessor class
		/// </summary>
		public DiffCliProcessor()
		{
			// The driver collection is read once here. With zero drivers no enum is built, and
			// SCT1 and SCT2 remain null for the whole lifetime of the processor.
			SourceControlDriverCollection sourceControlDrivers = SourceControlDriverCollection.Instance;
			if (sourceControlDrivers.Count > 0)
			{
				AssemblyName aName = new AssemblyName("NDEnum");
				aName.Version = new Version("1.0.0.0");

				// AssemblyBuilderAccess.Run makes a dynamic assembly that lives only in the
				// current AppDomain and cannot be saved, so the enum exists only for this process.
				AssemblyBuilder ab = AppDomain.CurrentDomain.DefineDynamicAssembly(aName, AssemblyBuilderAccess.Run);
				ModuleBuilder mod = ab.DefineDynamicModule(aName.Name);
                
				// The enum is public with an Int32 underlying type. Its literals take the values
				// 0, 1, 2 and so on, in the order the collection enumerates its drivers.
				EnumBuilder eb = mod.DefineEnum("SourceControlDriver", TypeAttributes.Public, typeof(Int32));
                
				// The DescriptionAttribute(string) constructor is fetched once and reused for each
				// literal. It carries the driver's unique name unchanged, since the literal name
				// itself is altered.
				Type d = typeof(System.ComponentModel.DescriptionAttribute);
				ConstructorInfo cinfo = d.GetConstructor(new Type[]{typeof(string)});

				int i = 0;
				foreach (SourceControlDriver driver in sourceControlDrivers)
				{
					CustomAttributeBuilder cab = new CustomAttributeBuilder(cinfo, new object[]{driver.Descriptor.UniqueName});

					// The literal name is the unique name lower-cased with the invariant culture
					// and with spaces removed. A driver named My Driver that is enumerated first
					// becomes the literal mydriver with value 0; other characters are kept as they
					// are.
					FieldBuilder fb = eb.DefineLiteral(driver.Descriptor.UniqueName.ToLower(CultureInfo.InvariantCulture).Replace(" ", string.Empty), i);

					fb.SetCustomAttribute(cab);

					i++;					
				}
                
				// CreateType finalises the enum before any switch uses it. The two switches get
				// null as their default, so a side has no source control type unless one is typed.
				sourceControlTypes = eb.CreateType();
				SCT1 = new CliEnumSwitch("sct1", "sourcecontrol_type1", SelsaRen.Diff.Properties.CliStrings.SourceControlType1, sourceControlTypes, null);			
				SCT2 = new CliEnumSwitch("sct2", "sourcecontrol_type2", SelsaRen.Diff.Properties.CliStrings.SourceControlType2, sourceControlTypes, null);			
			}
            // SCT1 and SCT2 may be null at this point. ExportDatasource is shared by both sets, so
            // export is visible to either side's checks.
            DatasourceSwitches1 = new DatasourceSwitchSet(SN1, S1, D1, U1, P1, AD1, SCF1, SCT1, SCS1, SCU1, SCP1, SCR1, SCJ1, SCB1, SCL1, SF1, C1, CL1, B1, m_bs1, ExportDatasource);
            DatasourceSwitches2 = new DatasourceSwitchSet(SN2, S2, D2, U2, P2, AD2, SCF2, SCT2, SCS2, SCU2, SCP2, SCR2, SCJ2, SCB2, SCL2, SF2, C2, CL2, B2, m_bs2, ExportDatasource);
            SSISDatasourceSwitches1 = new SSISDatasourceSwitchSet(SwitchIncludeSsisPackages1, SwitchIncludeFilePackages1, SwitchIncludeSqlServerPackages1, SwitchIncludeSSISDBCatalogPackages1, SwitchIncludeSSISProjectPackages1);
            SSISDatasourceSwitches2 = new SSISDatasourceSwitchSet(SwitchIncludeSsisPackages2, SwitchIncludeFilePackages2, SwitchIncludeSqlServerPackages2, SwitchIncludeSSISDBCatalogPackages2, SwitchIncludeSSISProjectPackages2);
			// ObjType, IncList and TE are marked hidden. ShowWarnings still reports when ObjType
			// or IncList is used.
			ObjType.Hidden = true;
			IncList.Hidden = true;
			TE.Hidden = true;
		}
		#endregion

		#region [ DiffCliProcessor Members ] ...

		#region [ Properties ] ...

		public object IgnoreCase { get; private set; }

		/// <summary>
		/// Each read goes back to UI.Commons.CurrentProjectOptions, so the Apply methods write into
		/// whatever options object is current when they run, not one captured earlier.
		/// </summary>
		internal static Diff.Engine.Options.Options CO
		{
			get { return UI.Commons.CurrentProjectOptions; }
		}
		internal CliSwitchCollection Csc
		{
			get { return csc; }
		}
		internal CliEnumSwitch WarnHandling { get { return m_wh; } }
		internal CliStringSwitch PackageName { get { return m_packName; } }

		protected override string AppOptionsAsString { get { return String.Empty; } }
		protected override string ProductSupportForum { get { return @"http://support.example/forum_topics.asp?FID=17"; } }

		#endregion

		#endregion
		/// <summary>
		/// Parses with the invariant culture and turns null, format and overflow failures into a
		/// false return with realError set to errString, leaving dest at 0. For example, 12 gives
		/// 12 and true, abc gives false, and a twenty-digit number overflows long and gives false.
		/// </summary>
		public static bool StringToLong(string source, string errString, out long dest, out string realError)
		{
			dest = 0;
			try
			{
				dest = long.Parse(source, CultureInfo.InvariantCulture);
				realError = "";
				return true;
			}
			catch (ArgumentNullException) { realError = errString; return false; }
			catch (FormatException) { realError = errString; return false; }
			catch (OverflowException) { realError = errString; return false; }
		}
		#region [ Ignore switches overriding ] ...
		/// <summary>
		/// Copies every table attribute bit from /ita into CO.StructureComparisonIgnoredTables.
		/// With a project file and no /ita it returns at once; otherwise each field is assigned
		/// from the switch, whether or not /ita was typed.
		/// </summary>
		public void ApplyIgnoreTableAttributes()
		{
			if (!ITA.IsApplied && PF.IsApplied)
				return;
			Diff.Engine.Options.OptionsStructureComparisonIgnoredTables tables = CO.StructureComparisonIgnoredTables;
			tables.IgnoreIndexSortOrder = ITA.HasValueOf(ITAS.IgnoreIndexSortOrder);
			// Defaults and checks both follow the single IgnoreCheckDefaultConstraints bit, so
			// they cannot be set apart from the command line.
			tables.IgnoreDefaults = ITA.HasValueOf(ITAS.IgnoreCheckDefaultConstraints);
			tables.IgnoreChecks = ITA.HasValueOf(ITAS.IgnoreCheckDefaultConstraints);
			tables.IgnoreCollations = ITA.HasValueOf(ITAS.IgnoreCollations);
			tables.IgnoreColumnOrders = ITA.HasValueOf(ITAS.IgnoreColumnOrder);
			tables.IgnoreConstraintNames = ITA.HasValueOf(ITAS.IgnoreConstraintNames);
			tables.IgnoreDataCompression = ITA.HasValueOf(ITAS.IgnoreDataCompression);
			// The dataspaces bit drives the IgnoreFileGroups option.
			tables.IgnoreFileGroups = ITA.HasValueOf(ITAS.IgnoreDataspaces);
			tables.IgnoreFillfactor = ITA.HasValueOf(ITAS.IgnoreFillfactor);
			tables.IgnoreForeignKeysActions = ITA.HasValueOf(ITAS.IgnoreForeignKeysActions);
			tables.IgnoreForeignKeys = ITA.HasValueOf(ITAS.IgnoreForeignKeys);
			tables.IgnoreFullTextIndexes = ITA.HasValueOf(ITAS.IgnoreFullTextIndexes);
			tables.IgnoreIdentity = ITA.HasValueOf(ITAS.IgnoreIdentity);
			tables.IgnoreIdentitySeedAndIncrement = ITA.HasValueOf(ITAS.IgnoreIdentitySeedAndIncrement);
			tables.IgnoreIndexes = ITA.HasValueOf(ITAS.IgnoreIndexes);
			tables.IgnoreIndexesName = ITA.HasValueOf(ITAS.IgnoreIndexesNames);
			tables.IgnoreNotForReplication = ITA.HasValueOf(ITAS.IgnoreNotForReplication);
			tables.IgnoreIndexLock = ITA.HasValueOf(ITAS.IgnoreIndexLock);
			tables.IgnoreLockEscalation = ITA.HasValueOf(ITAS.IgnoreLockEscalation);
			tables.IgnorePrimaryKeys = ITA.HasValueOf(ITAS.IgnorePrimaryKeys);
			tables.IgnoreSecondaryAttributes = ITA.HasValueOf(ITAS.IgnoreSecondaryAttributes);
			tables.IgnoreStatistics = ITA.HasValueOf(ITAS.IgnoreStatistics);
			tables.IgnoreUniques = ITA.HasValueOf(ITAS.IgnoreUniqueConstraints);
			tables.IgnoreUserDefinedDataTypes = ITA.HasValueOf(ITAS.IgnoreUserDefinedDatatypes);
			tables.IgnoreWithNoCheck = ITA.HasValueOf(ITAS.IgnoreWithNoCheck);
            tables.IgnoreChangeTracking = ITA.HasValueOf(ITAS.IgnoreChangeTracking);
            tables.IgnoreNextFileGroups = ITA.HasValueOf(ITAS.IgnoreNextFileGroups);
		}
		#endregion
		#region [ Override Switches methods ] ...
		/// <summary>
		/// Overrides CO.Package field by field, only for switches that were typed, with one
		/// exception: OpenProjectInVs is reset on every call. Text switches such as author or
		/// company also turn on their matching Use flag.
		/// </summary>
		public void ApplyPackageOptions()
		{
			if (m_packUseCompression.IsApplied)
				CO.Package.NetCompression = m_packUseCompression.BooleanValue;
			if (m_packErr.IsApplied)
			{
				// abort and ignore map directly. Any other value, which here can only be ask,
				// becomes AskForConfirm.
				if (m_packErr.HasValueOf(PackageErrorHandling.abort))
					CO.Package.PackTransaction = ErrorHandling.Abort;
				else if (m_packErr.HasValueOf(PackageErrorHandling.ignore))
					CO.Package.PackTransaction = ErrorHandling.Ignore;
				else
					CO.Package.PackTransaction = ErrorHandling.AskForConfirm;
			}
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
			if (m_packVisualStudioVersion.IsApplied)
			{
				// Each enum member maps to the engine value with the same year. The final else is
				// reached only if no member matched, and it also picks the 2019 value.
				if (m_packVisualStudioVersion.HasValueOf(VisualStudioVersion.VS2005))
					CO.Package.VSVersion = Diff.Engine.Options.VisualStudioVersion.VisualStudio2005;
				else if (m_packVisualStudioVersion.HasValueOf(VisualStudioVersion.VS2008))
					CO.Package.VSVersion = Diff.Engine.Options.VisualStudioVersion.VisualStudio2008;
				else if (m_packVisualStudioVersion.HasValueOf(VisualStudioVersion.VS2010))
					CO.Package.VSVersion = Diff.Engine.Options.VisualStudioVersion.VisualStudio2010;
				else if (m_packVisualStudioVersion.HasValueOf(VisualStudioVersion.VS2012))
					CO.Package.VSVersion = Diff.Engine.Options.VisualStudioVersion.VisualStudio2012;
				else if (m_packVisualStudioVersion.HasValueOf(VisualStudioVersion.VS2013))
					CO.Package.VSVersion = Diff.Engine.Options.VisualStudioVersion.VisualStudio2013;
				else if (m_packVisualStudioVersion.HasValueOf(VisualStudioVersion.VS2015))
					CO.Package.VSVersion = Diff.Engine.Options.VisualStudioVersion.VisualStudio2015;
				else if (m_packVisualStudioVersion.HasValueOf(VisualStudioVersion.VS2017))
					CO.Package.VSVersion = Diff.Engine.Options.VisualStudioVersion.VisualStudio2017;
				else if (m_packVisualStudioVersion.HasValueOf(VisualStudioVersion.VS2019))
					CO.Package.VSVersion = Diff.Engine.Options.VisualStudioVersion.VisualStudio2019;
				else
					CO.Package.VSVersion = Diff.Engine.Options.VisualStudioVersion.VisualStudio2019;
			}
			if (m_indicateDefaultDatabase.IsApplied)
			{
				CO.Package.PackIsDefaultDb = true;
				CO.Package.PackDefaultDb = m_indicateDefaultDatabase.StringValue;
			}
			if (m_packCreateManifestFile.IsApplied)
				CO.Package.CopyManifestFile = m_packCreateManifestFile.BooleanValue;
			if (m_packCreateDatFile.IsApplied)
				CO.Package.CopyDatFile=m_packCreateDatFile.BooleanValue;
			if (m_packCreateComFile.IsApplied)
				CO.Package.CopyComFile=m_packCreateComFile.BooleanValue;
			// Reset to false on every call, unlike the other fields, so a project's saved value
			// never opens the solution; only a typed /ovs can turn it on.
			CO.Package.OpenProjectInVs = false;
			if (m_packRunExecutableNow.IsApplied)
				CO.Package.RunInstaller = m_packRunExecutableNow.BooleanValue;
			if (m_packOpenSolutionInVisualStudio.IsApplied)
				CO.Package.OpenProjectInVs = m_packOpenSolutionInVisualStudio.BooleanValue;
			if (m_packName.IsApplied)
			{
				CO.Package.UsePackageAppName = true;
				CO.Package.PackageAppName = m_packName.StringValue;
			}
		}
		/// <summary>
		/// Replaces the token %datetime% in the warnings and summary log paths with the local time
		/// as yyyyMMddHHmmss. For example, w_%datetime%.log becomes w_ followed by 14 digits and
		/// then .log. The replacement is case-sensitive, so %DATETIME% stays as typed.
		/// </summary>
		public void ApplyPostSyncOptions()
		{
			if (this.WarningsOutputPath.IsApplied)
			{
				UI.Commons.LocalAppWarningsLogFileName = WarningsOutputPath.StringValue.Replace("%datetime%", DateTime.Now.ToString("yyyyMMddHHmmss"));
			}

			if (this.SummaryOutputPath.IsApplied)
			{
				UI.Commons.LocalAppChangesLogFileName = SummaryOutputPath.StringValue.Replace("%datetime%", DateTime.Now.ToString("yyyyMMddHHmmss"));
			}
		}
		/// <summary>
		/// Chooses by the destination's data source type. Database destinations get rollback script
		/// and snapshot settings in CO, script folder and source control destinations get backup
		/// settings in the sync wizard options, and any other type changes nothing. It dereferences
		/// CurrentProject.DestinationDatabase, so that must already exist.
		/// </summary>
		public void ApplyPreSyncOptions()
		{
			if (UI.Commons.CurrentProject.DestinationDatabase.DatabaseInfo.DiffSourceType == DiffDataSourceType.Database)
			{
				// Only applied on database sync
				CO.CreateRollbackScriptPriorSync = this.CreateRollbackScriptBeforeSync.BooleanValue;
				// Both flags are assigned from BooleanValue unconditionally, so the project's
				// values for them are overwritten on each database run.
				CO.CreateSnapshotPriorSync = this.CreateSnapshotBeforeSync.BooleanValue;

				if (RollbackScriptFileName.IsApplied)
				{
					// For example, C:\out\rb.sql gives the folder C:\out and the file rb.sql. A
					// value ending in a separator, such as C:\out\, gives an empty file name and
					// code 9. A bare rb.sql gives an empty folder.
					CO.RollbackScriptFilePath = Path.GetDirectoryName(RollbackScriptFileName.StringValue);
					CO.RollbackScriptFileName = Path.GetFileName(RollbackScriptFileName.StringValue);

					if (String.IsNullOrEmpty(CO.RollbackScriptFileName))
						throw new CliException(9, SelsaRen.Diff.Properties.CliStrings.RollbackScriptFileNameDesc);
				}

				if (SnapshotFileName.IsApplied)
				{
					CO.SnapshotFilePath = Path.GetDirectoryName(SnapshotFileName.StringValue);
					CO.SnapshotFileName = Path.GetFileName(SnapshotFileName.StringValue);

					if (String.IsNullOrEmpty(CO.SnapshotFileName))
						throw new CliException(9, SelsaRen.Diff.Properties.CliStrings.SnapshotFileNameDesc);
				}
			}
			else if (UI.Commons.CurrentProject.DestinationDatabase.DatabaseInfo.DiffSourceType == DiffDataSourceType.ScriptFolder ||
					 UI.Commons.CurrentProject.DestinationDatabase.DatabaseInfo.DiffSourceType == DiffDataSourceType.SourceControl)
			{
				// Both wizard flags are assigned unconditionally from BooleanValue, so /csnp means
				// a script backup here rather than a database snapshot.
				UI.Commons.RootDiffProject.SynchronizationWizardOptions.BackupScriptsBeforeSynchronization = this.CreateSnapshotBeforeSync.BooleanValue;
				UI.Commons.RootDiffProject.SynchronizationWizardOptions.CopyScriptFolder = this.CopyFolderBeforeSync.BooleanValue;

				if (SnapshotFileName.IsApplied)
				{
					// The whole value is stored rather than split, as it is in the database
					// branch. Only an empty value raises code 9.
					UI.Commons.RootDiffProject.SynchronizationWizardOptions.BackupScriptsSnapshotFilePath = SnapshotFileName.StringValue;
					if (String.IsNullOrEmpty(UI.Commons.RootDiffProject.SynchronizationWizardOptions.BackupScriptsSnapshotFilePath))
						throw new CliException(9, SelsaRen.Diff.Properties.CliStrings.SnapshotFileNameDesc);
				}

				if (CopyFolderBeforeSync.IsApplied)
				{
					// The folder is copied only when /bsf itself was typed.
					// CheckSwitchesInconsistence already rejects /bsfp without /bsf.
					UI.Commons.RootDiffProject.SynchronizationWizardOptions.CopyScriptFolderDirectory = CopyFolderDirectory.StringValue;
				}
			}
		}
		/// <summary>
		/// For each report switch that was typed, reads the matching settings object, overwrites
		/// its six filter flags from the switch bits, turns on all seven report sections, and
		/// stores the object back into RootDiffProject.ReportSettings.
		/// </summary>
		public void ApplyReportOptions()
		{
			if (SHRO.IsApplied)
			{
				StructureHtmlOptions op = null;
				// html_simple selects the plain HTML settings. Every other output type starts from
				// the detailed HTML settings object.
				if(OutType.HasValueOf(Formats.html_simple))
					op = UI.Commons.RootDiffProject.ReportSettings.StructurePlainHtml;
				else
					op = UI.Commons.RootDiffProject.ReportSettings.StructureDetailedHtml;
				// The six filter flags mirror the SHRO bits. For example, /hro:d sets Different
				// and clears Equal, SourceOnly, DestinationOnly, CheckedOnly and IncludeScripts.
				op.Different = SHRO.HasValueOf(SHROS.Different);
				op.Equal = SHRO.HasValueOf(SHROS.Equal);
				op.SourceOnly = SHRO.HasValueOf(SHROS.Source);
				op.DestinationOnly = SHRO.HasValueOf(SHROS.Destination);
				op.CheckedOnly = SHRO.HasValueOf(SHROS.CheckedOnly);
				op.IncludeScripts = SHRO.HasValueOf(SHROS.IncludeScripts);
				// All report sections are forced on, whatever the project had stored.
				op.ComparisonResultsByObject = true;
				op.ObjectsCompared = true;
				op.ComparisonOptions = true;
				op.ReportOptions = true;
				op.ComparisonSummary = true;
				op.DifferencesByObject = true;
				op.SummaryReport = true;
				// The result is stored according to the output type: plain HTML, XML, or detailed
				// HTML for anything else. For xml, the stored object is the one read from the
				// detailed settings.
				if(OutType.HasValueOf(Formats.html_simple))
					UI.Commons.RootDiffProject.ReportSettings.StructurePlainHtml = op;
				else if (OutType.HasValueOf(Formats.xml))
					UI.Commons.RootDiffProject.ReportSettings.Xml = op;
				else
					UI.Commons.RootDiffProject.ReportSettings.StructureDetailedHtml = op;
			}
			// Schema HTML report options. CheckSwitchesInconsistence has already ensured that
			// /hsro appears only with an html_schema output type.
			if (m_structure_report_options.IsApplied)
			{
				var op = UI.Commons.RootDiffProject.ReportSettings.StructureHtml;
				op.Different = m_structure_report_options.HasValueOf(SHROS.Different);
				op.Equal = m_structure_report_options.HasValueOf(SHROS.Equal);
				op.SourceOnly = m_structure_report_options.HasValueOf(SHROS.Source);
				op.DestinationOnly = m_structure_report_options.HasValueOf(SHROS.Destination);
				op.CheckedOnly = m_structure_report_options.HasValueOf(SHROS.CheckedOnly);
				op.IncludeScripts = m_structure_report_options.HasValueOf(SHROS.IncludeScripts);
				op.ComparisonResultsByObject = true;
				op.ObjectsCompared = true;
				op.ComparisonOptions = true;
				op.ReportOptions = true;
				op.ComparisonSummary = true;
				op.DifferencesByObject = true;
				op.SummaryReport = true;
				UI.Commons.RootDiffProject.ReportSettings.StructureHtml = op;
			}
			// The Excel switch uses Exros, whose members share SHROS values, so testing it with
			// SHROS members reads the intended bits.
			if (this.m_excel_report_options.IsApplied)
			{
				StructureHtmlOptions op = UI.Commons.RootDiffProject.ReportSettings.Excel;
				op.Different = m_excel_report_options.HasValueOf(SHROS.Different);
				op.Equal = m_excel_report_options.HasValueOf(SHROS.Equal);
				op.SourceOnly = m_excel_report_options.HasValueOf(SHROS.Source);
				op.DestinationOnly = m_excel_report_options.HasValueOf(SHROS.Destination);
				op.CheckedOnly = m_excel_report_options.HasValueOf(SHROS.CheckedOnly);
				op.IncludeScripts = m_excel_report_options.HasValueOf(SHROS.IncludeScripts);
				op.ComparisonResultsByObject = true;
				op.ObjectsCompared = true;
				op.ComparisonOptions = true;
				op.ReportOptions = true;
				op.ComparisonSummary = true;
				op.DifferencesByObject = true;
				op.SummaryReport = true;
				UI.Commons.RootDiffProject.ReportSettings.Excel = op;
			}
			// XML export options use SHROS directly and always write to ReportSettings.Xml,
			// independent of the output type.
			if (m_xml_report_options.IsApplied)
			{
				StructureHtmlOptions op = UI.Commons.RootDiffProject.ReportSettings.Xml;
				op.Different = m_xml_report_options.HasValueOf(SHROS.Different);
				op.Equal = m_xml_report_options.HasValueOf(SHROS.Equal);
				op.SourceOnly = m_xml_report_options.HasValueOf(SHROS.Source);
				op.DestinationOnly = m_xml_report_options.HasValueOf(SHROS.Destination);
				op.CheckedOnly = m_xml_report_options.HasValueOf(SHROS.CheckedOnly);
				op.IncludeScripts = m_xml_report_options.HasValueOf(SHROS.IncludeScripts);
				op.ComparisonResultsByObject = true;
				op.ObjectsCompared = true;
				op.ComparisonOptions = true;
				op.ReportOptions = true;
				op.ComparisonSummary = true;
				op.DifferencesByObject = true;
				op.SummaryReport = true;
				UI.Commons.RootDiffProject.ReportSettings.Xml = op;
			}
		}
		/// <summary>
		/// With a project file and no /oe, the project's script format is kept. Otherwise, for the
		/// default 0x18, comments and print statements stay on while author, date-time header and
		/// legal text are turned off.
		/// </summary>
		public void ApplyScriptFormat()
		{
			if (!OE.IsApplied && PF.IsApplied)
				return;
			Diff.Engine.Options.OptionsCommonOutputScript script = CO.CommonOutputScript;
			// The suppress options are the inverse of their bits: a cleared Comments bit
			// suppresses comments.
			script.SuppressComments = !OE.HasValueOf(SFS.Comments);
			CO.UseAuthor = OE.HasValueOf(SFS.Author);
			// The chained assignment writes the date-time flag into both CO and the current
			// project's ScriptHeader, so the two agree.
			CO.UseHeaderDateTime = UI.Commons.CurrentProject.Options.ScriptHeader.UseDateTimeHeader = OE.HasValueOf(SFS.DateTime);
			CO.UseLegal = OE.HasValueOf(SFS.Legal);
			script.SuppressPrintStatements = !OE.HasValueOf(SFS.PrintStatements);
		}
		/// <summary>
		/// Counterpart of ApplyReportOptions for the second output's switches hro2, hsro2 and
		/// exco2. It has no XML branch, and it chooses plain or detailed HTML by testing OutType.
		/// </summary>
		public void ApplySecondaryReportOptions()
		{
			if (SHRO2.IsApplied)
			{
				StructureHtmlOptions op = null;
				if (OutType.HasValueOf(Formats.html_simple))
					op = UI.Commons.RootDiffProject.ReportSettings.StructurePlainHtml;
				else
					op = UI.Commons.RootDiffProject.ReportSettings.StructureDetailedHtml;
				op.Different = SHRO2.HasValueOf(SHROS.Different);
				op.Equal = SHRO2.HasValueOf(SHROS.Equal);
				op.SourceOnly = SHRO2.HasValueOf(SHROS.Source);
				op.DestinationOnly = SHRO2.HasValueOf(SHROS.Destination);
				op.CheckedOnly = SHRO2.HasValueOf(SHROS.CheckedOnly);
				op.IncludeScripts = SHRO2.HasValueOf(SHROS.IncludeScripts);
				op.ComparisonResultsByObject = true;
				op.ObjectsCompared = true;
				op.ComparisonOptions = true;
				op.ReportOptions = true;
				op.ComparisonSummary = true;
				op.DifferencesByObject = true;
				op.SummaryReport = true;
				if (OutType.HasValueOf(Formats.html_simple))
					UI.Commons.RootDiffProject.ReportSettings.StructurePlainHtml = op;
				else
					UI.Commons.RootDiffProject.ReportSettings.StructureDetailedHtml = op;
			}
			if (m_structure_report_options2.IsApplied)
			{
				var op = UI.Commons.RootDiffProject.ReportSettings.StructureHtml;
				op.Different = m_structure_report_options2.HasValueOf(SHROS.Different);
				op.Equal = m_structure_report_options2.HasValueOf(SHROS.Equal);
				op.SourceOnly = m_structure_report_options2.HasValueOf(SHROS.Source);
				op.DestinationOnly = m_structure_report_options2.HasValueOf(SHROS.Destination);
				op.CheckedOnly = m_structure_report_options2.HasValueOf(SHROS.CheckedOnly);
				op.IncludeScripts = m_structure_report_options2.HasValueOf(SHROS.IncludeScripts);
				op.ComparisonResultsByObject = true;
				op.ObjectsCompared = true;
				op.ComparisonOptions = true;
				op.ReportOptions = true;
				op.ComparisonSummary = true;
				op.DifferencesByObject = true;
				op.SummaryReport = true;
				UI.Commons.RootDiffProject.ReportSettings.StructureHtml = op;
			}
			if (this.m_excel_report_options2.IsApplied)
			{
				StructureHtmlOptions op = UI.Commons.RootDiffProject.ReportSettings.Excel;
				op.Different = m_excel_report_options2.HasValueOf(SHROS.Different);
				op.Equal = m_excel_report_options2.HasValueOf(SHROS.Equal);
				op.SourceOnly = m_excel_report_options2.HasValueOf(SHROS.Source);
				op.DestinationOnly = m_excel_report_options2.HasValueOf(SHROS.Destination);
				op.CheckedOnly = m_excel_report_options2.HasValueOf(SHROS.CheckedOnly);
				op.IncludeScripts = m_excel_report_options2.HasValueOf(SHROS.IncludeScripts);
				op.ComparisonResultsByObject = true;
				op.ObjectsCompared = true;
				op.ComparisonOptions = true;
				op.ReportOptions = true;
				op.ComparisonSummary = true;
				op.DifferencesByObject = true;
				op.SummaryReport = true;
				UI.Commons.RootDiffProject.ReportSettings.Excel = op;
			}
		}
		/// <summary>
		/// Acts only when /sno was typed. A numeric value is stored as the bitwise include mask,
		/// and the text ALL in any letter case stores a fixed all-types mask. Any other text leaves
		/// CO.IncludeForSyncBitwise unchanged, without an error.
		/// </summary>
		public void ApplySpecificSynchronizationOptions()
		{
			if(!SyncNewObjects.IsApplied)
				return;

			long value = 0;
			// long.TryParse here uses the current culture, unlike StringToLong, which parses with
			// the invariant culture.
			if(long.TryParse(SyncNewObjects.Value.ToString(), out value))
				CO.IncludeForSyncBitwise = value;
			else if(SyncNewObjects.Value.ToString().ToUpperInvariant() == "ALL")
			{
                long AllBitWiseValue = 131962064859645;
                CO.IncludeForSyncBitwise = AllBitWiseValue;
			}
		}
		/// <summary>
		/// With a project file and no /ig it keeps the project's values. Otherwise every general
		/// ignore option in CO is rewritten from the IG bits, including the two bound options that
		/// sit on the tables settings.
		/// </summary>
		public void ApplyStructOtherComparisonOptions()
		{
			if (!IG.IsApplied && PF.IsApplied)
				return;
			OptionsStructureComparisonIgnoredOthers others = CO.StructureComparisonIgnoredOthers;
			others.IgnoreCaseInNames = IG.HasValueOf(IGS.IgnoreCaseInNames);
			others.IgnoreExtendedProperties = IG.HasValueOf(IGS.IgnoreExtendedProperties);
			others.IgnoreComments = IG.HasValueOf(IGS.IgnoreComments);
			others.IgnoreSpace = IG.HasValueOf(IGS.IgnoreWhiteSpace);
			others.IgnoreCase = IG.HasValueOf(IGS.IgnoreCase);
			others.IgnoreANSIOptions = IG.HasValueOf(IGS.IgnoreANSIOption);
			others.IgnorePermissions = IG.HasValueOf(IGS.IgnorePermissions);
            others.IgnoreReplicationTriggers = IG.HasValueOf(IGS.IgnoreReplicationTriggers);
			others.IgnoreDmlTriggersOrder = IG.HasValueOf(IGS.IgnoreTriggerOrder);
			others.IgnoreWithEncryption = IG.HasValueOf(IGS.IgnoreWithEncryption);

			Diff.Engine.Options.OptionsStructureComparisonIgnoredTables ignoredTables = CO.StructureComparisonIgnoredTables;
			// One bit drives both bound defaults and bound rules through the chained assignment.
			// Both live on the tables options, not on others.
			ignoredTables.IgnoreBoundDefaults = ignoredTables.IgnoreBoundRules =  IG.HasValueOf(IGS.IgnoreBoundRulesAndDefaults);

			others.IgnoreSystemObjects = IG.HasValueOf(IGS.IgnoreSystemObjects);
			others.IgnoreServerAndDatabaseInSynonyms = IG.HasValueOf(IGS.IgnoreServerAndDatabaseInSynonyms);
			others.IgnoreDatabaseProperties = IG.HasValueOf(IGS.IgnoreDatabaseExtendedProperties);
			others.IgnoreAuthorization = IG.HasValueOf(IGS.IgnoreAuthorization);
			others.IgnoreInvalidObjects = IG.HasValueOf(IGS.IgnoreInvalidObjects);

			others.IgnoreNewObjects = IG.HasValueOf(IGS.IgnoreNewObjects);
		}
	  /// <summary>
	  /// With a project file and no /sso it keeps the project's values. Otherwise each structure
	  /// sync option in CO is set from its SSO bit.
	  /// </summary>
	  public void ApplyStructureSynchronizationOptions()
		{
			if (!SSO.IsApplied && PF.IsApplied)
				return;
			OptionsStructureSynchronization op = CO.StructureSynchronization;
			op.IncludeDependentObjects = SSO.HasValueOf(SSOS.IncludeDependentDatabaseObjects);
			op.UseDropCreateInsteadOfAlter = SSO.HasValueOf(SSOS.UseDROPandCREATE);
			op.AddWithEncryption = SSO.HasValueOf(SSOS.AddWithEncryption);
			op.AddWithValues = SSO.HasValueOf(SSOS.AddWithValues);
			op.CheckForExistence = SSO.HasValueOf(SSOS.CheckForObjectExistence);
			op.UseDropCreateInsteadOfAlterTables = SSO.HasValueOf(SSOS.UseDropAndCreateTables);
			op.DisableDdlTriggers = SSO.HasValueOf(SSOS.DisableDDLTriggers);
			op.IgnorePreProcessingScriptFailure = SSO.HasValueOf(SSOS.IgnorePreProcessingScriptFailure);
			op.ScriptUseForDatabase = SSO.HasValueOf(SSOS.ScriptUseDatabase);
			// Transaction handling is stored in CommonGeneral.IncludeError, not in the structure
			// synchronization options.
			CO.CommonGeneral.IncludeError = SSO.HasValueOf(SSOS.IncludeTransactionHandling);
		}
		/// <summary>
		/// Keeps the project's direction when a project file is given without /dts. Otherwise the
		/// direction is DestinationToSource if /dts was typed and SourceToDestination if not.
		/// </summary>
		public void ApplySynchronizationOptions()
		{
			if (!DestinationToSource.IsApplied && PF.IsApplied)
				return;
			UI.Commons.CurrentProject.ComparisonDirection = DestinationToSource.IsApplied ? ComparisonDirection.DestinationToSource : ComparisonDirection.SourceToDestination;
		}
		#endregion

		/// <summary>
		/// Returns true as soon as any typed switch is found other than the three static diagnostic
		/// ones. The loop variable shadows the field csc, and the comparison is by reference
		/// against the static instances.
		/// </summary>
		public bool AreNonGUISwitchesInitialized()
		{
			foreach (CliSwitch csc in this.Csc)
			{
				if (csc.IsApplied && csc != DiffCliProcessor.TraceMode && csc != DiffCliProcessor.ProfilingMode && csc != DiffCliProcessor.LoggingMode)
					return true;
			}
			return false;
		}

		#region [ CliProcessor implementation ] ...

		#region [ Constants ] ...
		#endregion
		#region [ Public methods ] ...

		public void WriteErrorLine(string s)
		{
			// The localized Error format receives a newline as argument 0 and the message as
			// argument 1, and is formatted with the invariant culture.
			Write(string.Format(CultureInfo.InvariantCulture, SelsaRen.Diff.Properties.CliStrings.Error, Environment.NewLine, s));
		}
		public void WriteWarningLine(string s)
		{
			// Null or empty messages are dropped. Others are prefixed by GetWarningLine and
			// written only through the verbose channel.
			if (!string.IsNullOrEmpty(s))
				WriteVerboseLine(GetWarningLine(s));
		}

		#endregion
		#region [ Internal methods ] ...
		/// <summary>
		/// Never returns normally: it throws a CliException with code 6 that carries err.
		/// </summary>
		internal static void IllegalArgument(string err)
		{
			throw new CliException(6, err);
		}
		#region [ Apply ] ...
		internal void ApplyAssociate()
		{
			// With a project file and no /ac the project's association settings stay. Otherwise
			// DegreeOfSimilarity takes IntegerValue even when association ends up off.
			if (!AC.IsApplied && PF.IsApplied)
				return;
			CO.StructureRenaming.AssociateSimilar = AC.IsApplied && !AC.IsNoneApplied;
			CO.StructureRenaming.DegreeOfSimilarity = AC.IntegerValue;
		}
		internal void ApplyBackup()
		{
			// With a project file and no /bu the project's backup settings stay. Otherwise backup
			// is on only when /bu was typed with a value other than none; in every other case the
			// path is cleared.
			if (!BU.IsApplied && PF.IsApplied)
				return;
			if (BU.IsNoneApplied || !BU.IsApplied)
			{
				CO.StructureSynchronizationBackup.Backup = false;
				CO.StructureSynchronizationBackup.BackupPath = string.Empty;
			}
			else
			{
				CO.StructureSynchronizationBackup.Backup = true;
				CO.StructureSynchronizationBackup.BackupPath = BU.StringValue;
			}
		}
		/// <summary>
		/// Object classes whose objects ApplyIncludeExclude has already reset. The list lives as
		/// long as the processor, so a class reset while handling Include is not reset again while
		/// handling Exclude, and a later call sees the classes from earlier ones.
		/// </summary>
		readonly List<SqlObjClass> processedTypes = new List<SqlObjClass>();
        /// <summary>
        /// For each value of the switch, resolves the type part to one or more catalog collections,
        /// then includes (check true) or excludes (check false) objects by the remaining
        /// colon-separated patterns. It returns at once when the switch was not typed.
        /// </summary>
        internal void ApplyIncludeExclude(CliMultiStringSwitch si, bool check)
		{
			if (!si.IsApplied)
				return;
			foreach (string s in si.StringArray)
			{
				var collections = new List<IMatchedObjectsCollection>();
				// For example, the entry 4:a:b splits into the type part 4 and the patterns a and
				// b. An entry with no colon gives an empty pattern list.
				string[] parts = s.Split(':');
				string objTypeS = parts[0];
				string errorString = string.Format(CultureInfo.CurrentCulture,
					SelsaRen.Diff.Properties.strings.ObjectTypeShouldBeBitwiseConstant, objTypeS);
				long l;
				string realError;
				// A non-numeric type part is either All, meaning the whole catalog object
				// collection, or a class name resolved by SqlHelper.SqlObjClassByName, where 0
				// means unknown and raises INVALID_VALUE.
				if (!StringToLong(objTypeS, errorString, out l, out realError))
				{
					if (string.Compare(objTypeS, "All", StringComparison.OrdinalIgnoreCase) == 0)
						collections.Add(UI.Commons.CurrentProject.Catalog.Objects);
					else
					{
						l = (long)SqlHelper.SqlObjClassByName(objTypeS);
						if (l == 0)
							throw new CliException(CliException.INVALID_VALUE, errorString);
						else
							collections.Add(UI.Commons.CurrentProject.Catalog.CollectionByType((SqlObjClass)l));
					}
				}
				else
				{
					// A numeric type part is a mask, and a class is picked when all of its bits
					// lie inside it. With mask 5, classes valued 1, 4 or 5 qualify, while 2 does
					// not, since 2 & 5 is 0, not 2.
					foreach (SqlObjClass objClass in UI.Commons.CurrentProject.Catalog.CollectionsByObjectClass.Keys)
					{
						long ll = (long)objClass;
						if ((ll & l) == ll)
							collections.Add(UI.Commons.CurrentProject.Catalog.CollectionByType(objClass));
					}
				}
				string[] tab = new string[parts.Length - 1];
				Array.Copy(parts, 1, tab, 0, parts.Length - 1);
				foreach (IMatchedObjectsCollection collection in collections)
				{
					// The first time a class is met, all its objects are set to !check: unchecked
					// for Include and checked for Exclude. The patterns then work from that
					// starting point, and later entries for the same class only add or remove
					// objects by pattern.
					if (!processedTypes.Contains(collection.ObjectClass))
					{
						foreach (IMatchedObject o in collection)
							o.CheckedForComparison = !check;
						processedTypes.Add(collection.ObjectClass);
					}
					if (check)
						collection.Include(tab);
					else
						collection.Exclude(tab);
				}
				// For Include, every class not handled so far has CompareAll cleared and all its
				// objects unchecked, so only the included types take part. These classes are not
				// added to processedTypes, so this step repeats for each entry.
				if (check)
				{
					foreach (SqlObjClass objClass in UI.Commons.CurrentProject.Catalog.CollectionsByObjectClass.Keys)
					{
						if (!processedTypes.Contains(objClass))
						{
							IMatchedObjectsCollection collection = UI.Commons.CurrentProject.Catalog.CollectionByType(objClass);
							if (collection != null)
							{
								collection.CompareAll = false;
								foreach (IMatchedObject o in collection)
									o.CheckedForComparison = !check;
							}							
						}
					}
				}
			}
		}
		internal void ApplyIncludeExclude()
		{
			// Include must run before Exclude. The first pass decides which classes start from
			// unchecked, and Exclude then removes objects from that selection.
			ApplyIncludeExclude(Include, true);
			ApplyIncludeExclude(Exclude, false);
		}
		/// <summary>
		/// Rebuilds CheckedForSynchronize for every compared object from the OTS bits. The
		/// parameter only gates whether anything happens at all.
		/// </summary>
		internal void ApplyObjectsToSync(CliEnumSwitch si)
		{
			if (!si.IsApplied)
				return;
			bool diff = OTS.HasValueOf(OTSS.Different);
			bool mis = OTS.HasValueOf(OTSS.Missing);
			bool add = OTS.HasValueOf(OTSS.Additional);
			foreach (IMatchedObject m in UI.Commons.CurrentProject.Catalog.Compared)
			{
				m.CheckedForSynchronize = false;
				// && binds tighter than ||, so an object is picked when it is different and d is
				// set, source-only and m is set, or target-only and a is set. With the default of
				// all three, every compared object is checked.
				if  (diff && m.Different || mis && m.InSourceOnly || add && m.InTargetOnly)
					m.CheckedForSynchronize = true;
			}
		}
		internal void ApplyObjectsToSync()
		{
			ApplyObjectsToSync(OTS);
		}
		/// <summary>
		/// Applies the option switches in a fixed order. ApplyStructSyncOptions runs before
		/// ApplyStructureSynchronizationOptions, and both write CO. ApplyPreSyncOptions comes last
		/// and reads CurrentProject.DestinationDatabase, so the project's data sources must be set
		/// up first. ApplyIncludeExclude, ApplyObjectsToSync and ApplySecondaryReportOptions are
		/// not part of this sequence.
		/// </summary>
		internal void ApplyOverrideSwitches()
		{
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
		internal void ApplyStructSyncOptions()
		{
			// ManageOwners is set after the project check. With a project file and no /mo, the
			// project's ManageOwners value is kept.
			if (!MO.IsApplied && PF.IsApplied)
				return;
			// ManageOwners starts true exactly when /mo was typed. The chain then either clears it
			// for None or keeps it and sets the owner including type. When /mo is absent and no
			// project is given, ManageOwners ends up false.
			CO.ManageOwners = this.MO.IsApplied;
			if (MO.HasValueOf(MOS.None))
				CO.ManageOwners = false;
			else if (MO.HasValueOf(MOS.ExcludeAlways))
				CO.OwnersIncludingType = IncludingOwners.ExcludeAlways;
			else if (MO.HasValueOf(MOS.ExcludeNotConnectedUser))
				CO.OwnersIncludingType = IncludingOwners.ExcludeIfDifferentFromConnected;
			else if (MO.HasValueOf(MOS.ExcludeNotDatabaseOwner))
				CO.OwnersIncludingType = IncludingOwners.ExcludeIfDifferentFromDbo;
			else if (MO.HasValueOf(MOS.Include))
				CO.OwnersIncludingType = IncludingOwners.Include;
		}
		#endregion
		#endregion
		#region [ Protected methods ] ...

		protected static string GetWarningLine(string s)
		{
			// The localized Warning prefix is joined to the text without a separator.
			return SelsaRen.Diff.Properties.CliStrings.Warning + s;
		}
		/// <summary>
		/// Validates switch combinations before any work starts and throws a CliException with a
		/// specific code on the first problem found. Package runs only check source exclusivity and
		/// allowed categories. Database runs check exclusivity, dependencies between switches, file
		/// extensions and paths, and, without a project, that each side names a data source.
		/// </summary>
		protected void CheckSwitchesInconsistence()
		{
			if (PF.IsApplied)
			{
				// The extension test is ordinal and case-sensitive: project.axds passes, while
				// project.AXDS fails with INVALID_FORMAT before the existence check runs.
				if(Path.GetExtension(PF.StringValue)!=".axds")
					throw new CliException(CliException.INVALID_FORMAT, string.Format(CultureInfo.CurrentCulture,
						SelsaRen.Diff.Properties.CliStrings.InvalidExtension));
				if (!File.Exists(PF.StringValue))
					throw new CliException(ERROR_FILE_NOT_FOUND, string.Format(CultureInfo.CurrentCulture,
						SelsaRen.Diff.Properties.CliStrings.ProjectFileNotFound, PF.Value));

			}
			// IsSqlServerProject was set in Process before this runs, from the project file's
			// IsPackageProject attribute or from the package source switches.
			if (!UI.Commons.RootDiffProject.IsSqlServerProject)
			{
				CheckIncompatibleSwitches(SSISDatasourceSwitches1.SwitchIncludeFilePackages, SSISDatasourceSwitches1.SwitchIncludeSqlServerPackages, SSISDatasourceSwitches1.SwitchIncludeSSISDBCatalogPackages, SSISDatasourceSwitches1.SwitchIncludeSsisPackages, SSISDatasourceSwitches1.SwitchIncludeSSISProjectPackages);
				CheckIncompatibleSwitches(SSISDatasourceSwitches2.SwitchIncludeFilePackages, SSISDatasourceSwitches2.SwitchIncludeSqlServerPackages, SSISDatasourceSwitches2.SwitchIncludeSSISDBCatalogPackages, SSISDatasourceSwitches2.SwitchIncludeSsisPackages, SSISDatasourceSwitches2.SwitchIncludeSSISProjectPackages);
				string incompatibleSwitchError = "The switch '{0}' is not compatible with the integration services data source";
				// Switches in these categories are rejected in package mode unless they appear in
				// the allowed list. The SSIS connection category is not in the list, so package
				// source switches always pass.
				string[] grps = new string[]{SelsaRen.Diff.Properties.strings.ConnectionOptions, SelsaRen.Diff.Properties.strings.SpecificOptions, SelsaRen.Diff.Properties.strings.GeneralSyncOptions, SelsaRen.Diff.Properties.strings.StructureCompOptions, SelsaRen.Diff.Properties.strings.StructureReportOptions, SelsaRen.Diff.Properties.strings.StructureSyncOptions, SelsaRen.Diff.Properties.CliStrings.PackageOptions };
				List<CliSwitch> allowedSwitchesToUseInSSISMode = new List<CliSwitch>(new CliSwitch[]{PF, OutName, Author, Legal});
				foreach (string grpName in grps)
					foreach (CliSwitch csi in csc.ExtractCliSwitchesByCategory(grpName))
					{
						if(!allowedSwitchesToUseInSSISMode.Contains(csi) && csi.IsApplied)
							throw new CliException(CliException.INCOMPATIBLE_SWITCH, string.Format(incompatibleSwitchError, csi.DisplayName));
					}
		 }
		 else
		 {

				// At most one data source kind per side: database, snapshot, source control
				// folder, script folder or backup.
				CheckIncompatibleSwitches(D1, SN1, SCF1, SF1, B1);
				CheckIncompatibleSwitches(D2, SN2, SCF2, SF2, B2);

				if (IG.IsApplied && IG.HasValueOf(IGS.IgnoreNewObjects) && SyncNewObjects.IsApplied)
					throw new CliException(CliException.INCOMPATIBLE_SWITCH, string.Format("Switches /sno and /ig:ino cannot be used together. Type AlneTor.com /? for help"));

				// Each side's switch set then runs its own incompatibility checks.
				DatasourceSwitches1.CheckIncompatibleSwitches();
				DatasourceSwitches2.CheckIncompatibleSwitches();

				ValidateDatabaseBackup();

				if (ExportDatasource.IsApplied)
					VerifySwitchesForExport();

				if (DifferentialSnapshotFileName.IsApplied && Path.GetExtension(DifferentialSnapshotFileName.StringValue) != ".axdsn")
					throw new CliException(CliException.INVALID_VALUE, string.Format(CultureInfo.CurrentCulture,
							SelsaRen.Diff.Properties.CliStrings.InvalidExtensionDifferentialSnapshot));

				// Argument 0 is the dependent switch and argument 1 the switch it needs; every
				// dependency error below uses DEPENDENCY_ERROR with this text.
				const string dependsFormat = "Switch /{0} is missing its dependent switch /{1}. Type AlneTor.com /? for help";

				// /hsro needs /ot set to html_schema_source or html_schema_destination; the next
				// block applies the same rule to /hsro2 and /ot2.
				if(m_structure_report_options.IsApplied && !OutType.HasValueOf(Formats.html_schema_source) && !OutType.HasValueOf(Formats.html_schema_destination))
				{
					string all = string.Format("/{0}:{1} or /{2}:{3}", OutType.FullName, Formats.html_schema_source, OutType.FullName, Formats.html_schema_destination);
					throw new CliException(CliException.DEPENDENCY_ERROR, string.Format(dependsFormat, m_structure_report_options.AppliedName, all));
				}
				if (m_structure_report_options2.IsApplied && !OutType2.HasValueOf(Formats.html_schema_source) && !OutType2.HasValueOf(Formats.html_schema_destination))
				{
					string all = string.Format("/{0}:{1} or /{2}:{3}", OutType2.FullName, Formats.html_schema_source, OutType2.FullName, Formats.html_schema_destination);
					throw new CliException(CliException.DEPENDENCY_ERROR, string.Format(dependsFormat, m_structure_report_options2.AppliedName, all));
				}
				// Snapshot, rollback script, folder backup, summary log and warnings log are only
				// accepted together with /sync.
				if (!Sync.IsApplied)
				{
					if (this.CreateSnapshotBeforeSync.IsApplied)
						throw new CliException(CliException.DEPENDENCY_ERROR, string.Format(dependsFormat, CreateSnapshotBeforeSync.FullName, Sync.FullName));
					if (this.CreateRollbackScriptBeforeSync.IsApplied)
						throw new CliException(CliException.DEPENDENCY_ERROR, string.Format(dependsFormat, CreateRollbackScriptBeforeSync.FullName, Sync.FullName));
					if (this.CopyFolderBeforeSync.IsApplied)
						throw new CliException(CliException.DEPENDENCY_ERROR, string.Format(dependsFormat, CopyFolderBeforeSync.FullName, Sync.FullName));
					if (this.SummaryOutputPath.IsApplied)
						throw new CliException(CliException.DEPENDENCY_ERROR, string.Format(dependsFormat, SummaryOutputPath.FullName, Sync.FullName));
					if (this.WarningsOutputPath.IsApplied)
						throw new CliException(CliException.DEPENDENCY_ERROR, string.Format(dependsFormat, WarningsOutputPath.FullName, Sync.FullName));
				}
				// /pknm typed with an empty value stops with code 9.
				if (m_packName.IsApplied && String.IsNullOrEmpty(m_packName.StringValue))
				{
					throw new CliException(9, string.Format("Value for {0} switch cannot be empty", m_packName.AppliedName));
				}
				// Each file name switch needs its enabling switch: /sfn needs /csnp, /rsfn needs
				// /crbs, and /bsfp needs /bsf.
				if (!this.CreateSnapshotBeforeSync.IsApplied && SnapshotFileName.IsApplied)
					throw new CliException(CliException.DEPENDENCY_ERROR, string.Format(dependsFormat, SnapshotFileName.FullName, CreateSnapshotBeforeSync.FullName));
				if (!this.CreateRollbackScriptBeforeSync.IsApplied && RollbackScriptFileName.IsApplied)
					throw new CliException(CliException.DEPENDENCY_ERROR, string.Format(dependsFormat, RollbackScriptFileName.FullName, CreateRollbackScriptBeforeSync.FullName));
				if (!this.CopyFolderBeforeSync.IsApplied && CopyFolderDirectory.IsApplied)
					throw new CliException(CliException.DEPENDENCY_ERROR, string.Format(dependsFormat, CopyFolderDirectory.FullName, CopyFolderBeforeSync.FullName));

				// /auth and /leg need /oe with the a or l bit respectively; without /oe at all
				// they are rejected too.
				if (!OE.IsApplied || !OE.HasValueOf(SFS.Author))
					if (Author.IsApplied)
						throw new CliException(CliException.DEPENDENCY_ERROR, string.Format(dependsFormat, Author.FullName, OE.FullName));
				if (!OE.IsApplied || !OE.HasValueOf(SFS.Legal))
					if (Legal.IsApplied)
						throw new CliException(CliException.DEPENDENCY_ERROR, string.Format(dependsFormat, Legal.FullName, OE.FullName));
				if (ActionsOutputPath.IsApplied)
				{
					string path = ActionsOutputPath.StringValue;
					// For example, C:\out\actions.txt passes only if C:\out exists. A bare
					// actions.txt has an empty directory name, Directory.Exists returns false, and
					// FILE_NOT_FOUND is raised, as it is for a blank value.
					bool parentDirExists = !String.IsNullOrWhiteSpace(path) && Directory.Exists(Path.GetDirectoryName(path));
					if (!parentDirExists)
						throw new CliException(CliException.FILE_NOT_FOUND, "The specified file's parent directory does not exist");
				}
				// Without a project file, /sno is rejected, each side must name a data source
				// unless exporting, and each side's switches are validated against the type
				// inferred from them, with Database as the fallback.
				if (!PF.IsApplied)
				{
					if (SyncNewObjects.IsApplied)
						throw new CliException(CliException.DEPENDENCY_ERROR, string.Format(dependsFormat, SyncNewObjects.FullName, PF.FullName));
					if (!ExportDatasource.IsApplied)
					{
						if (!D1.IsApplied && !SN1.IsApplied && !SF1.IsApplied && (SCT1 == null || !SCT1.IsApplied) && !B1.IsApplied)
							IllegalArgument(string.Format(CultureInfo.InvariantCulture, SelsaRen.Diff.Properties.CliStrings.OneOfFourSwitchesMustBeSpecified,
															D1.ShortName, SN1.ShortName, SF1.ShortName, SCF1.ShortName));
						if (!D2.IsApplied && !SN2.IsApplied && !SF2.IsApplied && (SCT2 == null || !SCT2.IsApplied) && !B2.IsApplied)
							IllegalArgument(string.Format(SelsaRen.Diff.Properties.CliStrings.OneOfFourSwitchesMustBeSpecified,
															D2.ShortName, SN2.ShortName, SF2.ShortName, SCF2.ShortName));
					}
					DiffDataSourceType diffType = DatasourceSwitches1.GetSourceTypeFromSwitches(DiffDataSourceType.Database);
					DatasourceSwitches1.ValidateSwitches(diffType, true);

					diffType = DatasourceSwitches2.GetSourceTypeFromSwitches(DiffDataSourceType.Database);
					DatasourceSwitches2.ValidateSwitches(diffType, true);

				}
			}
		}
		/// <summary>
		/// Registers every switch in its help category and returns the filled collection. The
		/// connection category differs only in whether the real driver enum switches or their
		/// string placeholders occupy the source control type slot.
		/// </summary>
		protected override CliSwitchCollection CreateSwitches()
		{
			// With drivers present the real enum switches are registered; otherwise SCT1Empty and
			// SCT2Empty take the same slot with the same names.
			if (SCT1 != null)
			{
				csc.AddCategory(SelsaRen.Diff.Properties.strings.ConnectionOptions, SelsaRen.Diff.Properties.strings.ConnectionOptions).AddRange(
					new CliSwitch[]
					{
						S1, S2, D1, D2, U1, U2, P1, P2, AD1, AD2, SN1, SN2, SCF1, SCF2, SCT1, SCT2, SCS1, SCS2, SCU1, SCU2, SCP1, SCP2, SCR1, SCR2, SCB1, SCB2, SCJ1, SCJ2, SCL1, SCL2, SF1, SF2, C1, C2, CL1, CL2, B1, B2, m_bs1, m_bs2
					}
				);
			}
			else
			{
				csc.AddCategory(SelsaRen.Diff.Properties.strings.ConnectionOptions, SelsaRen.Diff.Properties.strings.ConnectionOptions).AddRange(
					new CliSwitch[]
					{
						S1, S2, D1, D2, U1, U2, P1, P2, AD1, AD2, SN1, SN2, SCF1, SCF2, SCT1Empty, SCT2Empty, SCS1, SCS2, SCU1, SCU2, SCP1, SCP2, SCR1, SCR2, SCB1, SCB2, SCJ1, SCJ2, SCL1, SCL2, SF1, SF2, C1, C2, CL1, CL2, B1, B2, m_bs1, m_bs2
					}
				);
			}

			csc.AddCategory(SelsaRen.Diff.Properties.strings.SSISConnectionOptions, SelsaRen.Diff.Properties.strings.SSISConnectionOptions).AddRange(
				new CliSwitch[]
						{
							SwitchIncludeSsisPackages1, SwitchIncludeSsisPackages2, SwitchIncludeFilePackages1, SwitchIncludeFilePackages2, this.SwitchIncludeSqlServerPackages1, SwitchIncludeSqlServerPackages2, SwitchIncludeSSISDBCatalogPackages1, SwitchIncludeSSISDBCatalogPackages2, SwitchIncludeSSISProjectPackages1, SwitchIncludeSSISProjectPackages2
						}
				);
			csc.AddCategory(SelsaRen.Diff.Properties.strings.SpecificOptions, SelsaRen.Diff.Properties.strings.SpecificOptions).AddRange(
					new CliSwitch[]
					{
						PF, ExportDatasource, OutType, OutType2, ObjType, Include, Exclude, OTS, IncList, OFS, TE, IgnoreProjectObjectSelectionSettings, OutName, OutName2, FolderMapping1, FolderMapping2, OE, Author, Legal, DifferentialSnapshotFileName
					}
				);
			csc.AddCategory(SelsaRen.Diff.Properties.strings.GeneralSyncOptions, SelsaRen.Diff.Properties.strings.GeneralSyncOptions).AddRange(
				new CliSwitch[] 
				{
					Encoding, Sync, BU, SyncNewObjects, CreateSnapshotBeforeSync, SnapshotFileName, CreateRollbackScriptBeforeSync, RollbackScriptFileName, CopyFolderBeforeSync, CopyFolderDirectory, DestinationToSource, PreScriptFile, PostScriptFile, SCSC, SCSL, m_wh, SummaryOutputPath, WarningsOutputPath, DependenciesOutputPath, ExecutionResultsPath, ActionsOutputPath
				}
			);
			csc.AddCategory(SelsaRen.Diff.Properties.strings.StructureCompOptions, SelsaRen.Diff.Properties.strings.StructureCompOptions).AddRange(
				new CliSwitch[] 
				{
					OM, AC, IG, ITA, IgnoreParsingErrors, ComparisonSummaryOutputPath
				});
			csc.AddCategory(SelsaRen.Diff.Properties.strings.StructureSyncOptions, SelsaRen.Diff.Properties.strings.StructureSyncOptions).AddRange(
				new CliSwitch[] 
				{
					MO, SSO
				}
			);
			csc.AddCategory(SelsaRen.Diff.Properties.strings.StructureReportOptions, SelsaRen.Diff.Properties.strings.StructureReportOptions).AddRange(
				new CliSwitch[] 
				{
					SHRO, SHRO2, m_structure_report_options, m_structure_report_options2, m_xml_report_options, m_xml_report_options2, m_excel_report_options, m_excel_report_options2, ExportToDbServerName, ExportToDbDatabaseName, ExportToDbUsername, ExportToDbPassword
				});
			csc.AddCategory(SelsaRen.Diff.Properties.CliStrings.PackageOptions, SelsaRen.Diff.Properties.CliStrings.PackageOptions).AddRange
			(
				new CliSwitch[]
				{
					m_packUseCompression, m_packErr, m_packAuthor, m_packCopy, m_packLegal, m_packComments, m_packName, m_packVisualStudioVersion, m_indicateDefaultDatabase, m_packCreateManifestFile ,m_packCreateDatFile, m_packCreateComFile, m_packRunExecutableNow, m_packOpenSolutionInVisualStudio
				}
			);
			// TraceMode and SyncReport are marked hidden, and these three are added without a
			// named category.
			TraceMode.Hidden = true;
			SyncReport.Hidden = true;
			csc.Add(TraceMode);
			csc.Add(LoggingMode);
			csc.Add(SyncReport);
			// ReturnErrorCodeOnEqual goes into the category named Additional, which is looked up
			// by name rather than created here.
			CliCategory category = csc.GetCategory("Additional");
			category.Add(ReturnErrorCodeOnEqual);
			return csc;
		}
		/// <summary>
		/// Database runs only: prints verbose notes about switches that were left out, such as a
		/// missing server, login, output type or encoding, and missing report options when both
		/// outputs share a format. Package runs return at once.
		/// </summary>
		protected void FillOmittedSwitches()
		{
			if (!UI.Commons.RootDiffProject.IsSqlServerProject)
				return;
			WriteVerboseLine(" ");
			WriteVerboseLine(SelsaRen.Diff.Properties.strings.AnalizingParameters);
			if (!PF.IsApplied)
			{
				if (D1.IsApplied)
				{
					if (!S1.IsApplied)
						WriteVerboseLine("\t" + SelsaRen.Diff.Properties.strings.NoSourceServerSpecified);
					if (!U1.IsApplied)
						WriteVerboseLine("\t" + SelsaRen.Diff.Properties.strings.NoSourceSecurity);
				}
				if (D2.IsApplied)
				{
					// In export mode the destination server and login notes are skipped.
					if (!S2.IsApplied && !ExportDatasource.IsApplied)
						WriteVerboseLine("\t" + SelsaRen.Diff.Properties.strings.NoTargetServerSpecified);
					if (!U2.IsApplied && !ExportDatasource.IsApplied)
						WriteVerboseLine("\t" + SelsaRen.Diff.Properties.strings.NoTargetSecurity);
				}
			}
			if (!ExportDatasource.IsApplied && !OutType.IsApplied)
				WriteVerboseLine("\t" + SelsaRen.Diff.Properties.strings.NoOutputType);
			if(!Encoding.IsApplied)
				WriteVerboseLine("\t" + SelsaRen.Diff.Properties.CliStrings.NoOutputEncoding);
			if (OutType.IsApplied && OutType2.IsApplied)
			{
				// For example, /ot:html with /ot2:hs counts as two HTML outputs, and /ot:x with
				// /ot2:x as equal types; either way a note is printed for each of /hro and /hro2
				// that is missing.
				bool outType1IsHtml = ((Formats)OutType.Value == Formats.html_simple || (Formats)OutType.Value == Formats.html);
				bool outType2IsHtml = ((Formats)OutType2.Value == Formats.html_simple || (Formats)OutType2.Value == Formats.html);
				if ((outType1IsHtml && outType2IsHtml) || object.Equals(OutType.Value, OutType2.Value))
				{
					if (!this.SHRO.IsApplied)
						WriteVerboseLine("\t" + string.Format(SelsaRen.Diff.Properties.CliStrings.NoReportOptionsSpecified, "primary"));
					if (!this.SHRO2.IsApplied)
						WriteVerboseLine("\t" + string.Format(SelsaRen.Diff.Properties.CliStrings.NoReportOptionsSpecified, "secondary"));
				}
			}
		}

		protected override void InitializeAndValidateOptions(CliSwitchCollection switches)
		{
		}
		protected override void OnWriteReturnCodes()
		{
			// The base codes are printed first, then the helper prints this processor's codes
			// wrapped to the console width.
			base.OnWriteReturnCodes();
			CliOutputHelper coh = new CliOutputHelper(this);
			coh.PrintReturnCodes(CliSwitch.ConsoleWidth);
		}
		/// <summary>
		/// Decides between a database run and a package run, returns 0 early for a bare
		/// help-to-HTML request, validates the switches, prints notes and warnings, and then
		/// returns the result of Cli2Core.EntryPoint.
		/// </summary>
		protected override int Process()
		{
			if (PF.IsApplied)
			{
				// Any failure while reading the project is swallowed here;
				// CheckSwitchesInconsistence reports a wrong extension or a missing project file
				// afterwards.
				try
				{
					// Only the first element is inspected. If its IsPackageProject attribute is
					// exactly 1, the run becomes a package comparison; otherwise the loop stops
					// and the flag keeps its previous value.
					using (System.Xml.XmlReader r = System.Xml.XmlReader.Create(PF.StringValue))
					{
						while (r.Read())
						{
							if (r.NodeType == System.Xml.XmlNodeType.Element)
							{
								string packProject = r.GetAttribute("IsPackageProject");
								if (!string.Equals(packProject, "1"))
								{
									break;
								}
								UI.Commons.RootDiffProject.IsSqlServerProject = false;
								break;
							}
						}
					}
				}
				catch (Exception) { }
			}
			else
			{
				// Without a project file, the run is a database comparison only when neither side
				// has a package source switch.
				UI.Commons.RootDiffProject.IsSqlServerProject = !SSISDatasourceSwitches1.IsDatasourceSpecified() && !SSISDatasourceSwitches2.IsDatasourceSpecified();
			}
			// A help-to-HTML request with no data source on either side ends the run with 0 before
			// any validation.
			if (IsOnlyHtmlToHelpApplied())
				return 0;
			CheckSwitchesInconsistence();
			FillOmittedSwitches();
			ShowWarnings();
			// Cli2Core receives this processor, so the switch values and Apply methods are reached
			// from there.
			return new Cli2Core(this).EntryPoint();
		}
		protected virtual void ShowWarnings()
		{
			// /o together with a project file warns that it overrides the project's selection, and
			// /i warns whenever a project file or /o is also present.
			if (PF.IsApplied || ObjType.IsApplied)
			{
				if (PF.IsApplied && ObjType.IsApplied)
					WriteWarningLine(string.Format(CultureInfo.CurrentCulture, "\t" + SelsaRen.Diff.Properties.CliStrings.SwitchOverridesSelection, ObjType.AppliedName));
				if (IncList.IsApplied)
					WriteWarningLine(string.Format(CultureInfo.CurrentCulture, "\t" + SelsaRen.Diff.Properties.CliStrings.SwitchOverridesProjectAndTypes, IncList.AppliedName));
			}
		}
		#endregion
		#region [ Private methods ] ...

		/// <summary>
		/// Throws INCOMPATIBLE_SWITCH when both switches were typed; the message names them by the
		/// names actually typed.
		/// </summary>
		static void CheckIncompatibleSwitches(CliSwitch si1, CliSwitch si2)
		{
			if (si1.IsApplied && si2.IsApplied)
				throw new CliException(CliException.INCOMPATIBLE_SWITCH, string.Format(CultureInfo.InvariantCulture, SelsaRen.Diff.Properties.CliStrings.SwitchMayNotBeUsedAlongWithSwitch,
													si1.AppliedName, si2.AppliedName));
		}

		/// <summary>
		/// Throws on the second typed switch it finds, naming it together with the first typed one,
		/// so any number of untyped switches and one typed switch pass.
		/// </summary>
		private static void CheckIncompatibleSwitches(params CliSwitch[] switches)
		{
			CliSwitch applied = null;
			foreach (CliSwitch cli in switches)
			{
				if (cli.IsApplied)
				{
					if (applied == null)
						applied = cli;
					else
						throw new CliException(CliException.INCOMPATIBLE_SWITCH, string.Format(CultureInfo.InvariantCulture, SelsaRen.Diff.Properties.CliStrings.SwitchMayNotBeUsedAlongWithSwitch,
													applied.AppliedName, cli.AppliedName));
				}
			}
		}
		/// <summary>
		/// Treats the first argument as the first typed switch only if it was typed. It returns the
		/// single typed switch, or null when none was typed, and throws as soon as a second one is
		/// found.
		/// </summary>
		private static CliSwitch CheckIncompatibleSwitches(CliSwitch firstAppliedSwitch, params CliSwitch[] switches)
		{
			if (!firstAppliedSwitch.IsApplied)
				firstAppliedSwitch = null;
			foreach (CliSwitch cli in switches)
			{
				if (cli.IsApplied)
				{
					if (firstAppliedSwitch == null)
						firstAppliedSwitch = cli;
					else
						throw new CliException(CliException.INCOMPATIBLE_SWITCH, string.Format(CultureInfo.InvariantCulture, SelsaRen.Diff.Properties.CliStrings.SwitchMayNotBeUsedAlongWithSwitch,
													firstAppliedSwitch.AppliedName, cli.AppliedName));
				}
			}
			return firstAppliedSwitch;
		}
		/// <summary>
		/// Unlike ApplyIncludeExclude, a numeric value is used directly as one SqlObjClass, not as
		/// a mask. When no collection matches, InvalidBitwiseConstant is raised.
		/// </summary>
		private static IMatchedObjectsCollection GetCollectionByType(string objType)
		{
			IMatchedObjectsCollection mpc = null;
			string errorString = string.Format(CultureInfo.CurrentCulture, SelsaRen.Diff.Properties.strings.ObjectTypeShouldBeBitwiseConstant, objType);
			long l;
			string realError;
			if (!StringToLong(objType, errorString, out l, out realError))
			{
				if (string.Compare(objType, "All", StringComparison.OrdinalIgnoreCase) == 0)
					mpc = UI.Commons.CurrentProject.Catalog.Objects;
				else
				{
					l = (long)SqlHelper.SqlObjClassByName(objType);
					if (l == 0)
						throw new CliException(CliException.INVALID_VALUE, errorString);
				}
			}
			if (mpc == null)
				mpc = UI.Commons.CurrentProject.Catalog.CollectionByType((SqlObjClass)l);
			if (mpc == null)
				throw new CliException(CliException.INVALID_VALUE, string.Format(CultureInfo.CurrentCulture,
					SelsaRen.Diff.Properties.strings.InvalidBitwiseConstant, objType));
			return mpc;
		}

		private bool IsOnlyHtmlToHelpApplied()
		{
			// The help-to-HTML switch is looked up by its short name first and then by its long
			// name, since either may be the key.
			CliSwitch csHtml = Csc["hth"];
			if (csHtml == null)
				csHtml = Csc["help_to_html"];
			bool noDatasourceSpecified = !D1.IsApplied && !SN1.IsApplied && !SF1.IsApplied && (SCT1 == null || !SCT1.IsApplied) && !B1.IsApplied &&
										!D2.IsApplied && !SN2.IsApplied && !SF2.IsApplied && (SCT2 == null || !SCT2.IsApplied) && !B2.IsApplied;  
			// True only when the help switch was typed and neither side has a database, snapshot,
			// script folder, source control type or backup switch.
			return (csHtml != null && csHtml.IsApplied) && noDatasourceSpecified;
		}
		private void ValidateDatabaseBackup()
		{
			if (BU.IsApplied)
			{
				// Path.HasExtension decides: D:\bak passes, D:\bak\db.bak stops with
				// ILLEGAL_ARGUMENT, and so does a folder name with a dot such as D:\bak.v2.
				bool hasExtension = Path.HasExtension(BU.StringValue);
				if (hasExtension)
					throw new CliException(ILLEGAL_ARGUMENT, String.Format("/{0} switch requires only the folder location, filename is not required", BU.AppliedName));
			}
		}
		private void VerifySwitchesForExport()
		{
			// Export needs a source data source or a project file, and otherwise fails through
			// IllegalArgument naming the database switch.
			if (!DatasourceSwitches1.IsDatasourceSpecified() && !PF.IsApplied)
				IllegalArgument(string.Format(CultureInfo.CurrentCulture, SelsaRen.Diff.Properties.CliStrings.SwitchMustBeSpecified,
					D1.DisplayName));
			// The destination's database switch, as returned by the set's indexer, may not
			// accompany export.
			CheckIncompatibleSwitches(ExportDatasource, DatasourceSwitches2[DiffDataSourceType.Database]);
			// With export typed as the first argument, any typed switch from this list raises
			// INCOMPATIBLE_SWITCH, so export runs cannot also produce output, sync, or change the
			// comparison and selection options.
			CheckIncompatibleSwitches(ExportDatasource, OutType, OutName, this.Sync, OM, MO, BU, IG, AC, ITA, DestinationToSource, SSO, OE, SHRO, SHRO2, Include, Exclude, OTS, ObjType, IncList, TE);
		}

		#endregion

		#endregion
	}
}
