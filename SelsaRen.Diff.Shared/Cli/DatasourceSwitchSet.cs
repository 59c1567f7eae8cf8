/*
 * Groups the command-line switches that describe one side of a comparison and decides which kind
 * of data source they select. The constructor stores the switches and builds two tables: each data
 * source type's full list of switches, and the single key switch whose presence selects that type.
 * GetSourceTypeFromSwitches and the parameterless CheckIncompatibleSwitches both pick the first
 * type whose key switch is applied, so they agree on the chosen type. CheckIncompatibleSwitches
 * rejects switches that belong only to other types, and ValidateSwitches then applies the per-type
 * rules on required and mutually exclusive switches.
 */
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using SelsaRen.Common.Cli;
using SelsaRen.Diff.Shared.Engine.Db;
using SelsaRen.Diff.Shared.Properties;

namespace SelsaRen.Diff.Shared.Cli
{
    internal class DatasourceSwitchSet
    {
        /// <summary>
        /// File with snapshot
        /// </summary>
        public readonly CliStringSwitch SnapshotFile;

        /// <summary>
        /// Backup file list; it is the key switch for the Backup type, so applying it selects that
        /// type.
        /// </summary>
        public readonly CliMultiStringSwitch BackupFiles;

        /// <summary>
        /// Backup set; ValidateSwitches accepts it only when BackupFiles is also applied.
        /// </summary>
        public readonly CliStringSwitch BackupSet;

        /// <summary>
        /// <para>Server name</para>
        /// </summary>
        public readonly CliStringSwitch ServerName;

        /// <summary>
        /// <para>Database name</para>
        /// </summary>
        public readonly CliStringSwitch DatabaseName;

        /// <summary>
        /// <para>User</para>
        /// </summary>
        public readonly CliStringSwitch User;

        /// <summary>
        /// <para>Password</para>
        /// </summary>
        public readonly CliStringSwitch Password;

        /// <summary>
        /// <para>Windows Authentication</para>
        /// </summary>
        public readonly CliBooleanSwitch ActiveDirectory;

        /// <summary>
        /// <para>Folder where is accessible repository</para>
        /// </summary>
        public readonly CliStringSwitch ScFolder;

        /// <summary>
        /// <para>Source control type - Subversion, Git, Mercurial, Perforce, TFS</para>
        /// </summary>
        public readonly CliEnumSwitch ScType;

        /// <summary>
        /// <para>Server to be used to login to the source control system</para>
        /// </summary>
        public readonly CliStringSwitch ScServer;

        /// <summary>
        /// <para>Username to be used to login to the source control system</para>
        /// </summary>
        public readonly CliStringSwitch ScUser;

        /// <summary>
        /// <para>Password to be used to login to the source control system</para>
        /// </summary>
        public readonly CliStringSwitch ScPassword;

        /// <summary>
        /// <para>Repository where database is under source control</para>
        /// </summary>
        public readonly CliStringSwitch ScRepository;

        /// <summary>
        /// <para>Project is under source control which is linked to the repository</para>
        /// </summary>
        public readonly CliStringSwitch ScProject;

        /// <summary>
        /// <para>Apply label if it is the case</para>
        /// </summary>
        public readonly CliStringSwitch ScLabel;

        /// <summary>
        /// <para>Branch in the source control system</para>
        /// </summary>
        public readonly CliStringSwitch ScBranch;

        /// <summary>
        /// <para>Source control script folder</para>
        /// </summary>
        public readonly CliStringSwitch ScriptFolder;

        /// <summary>
        /// Collation switch shared by the ScriptFolder and SourceControl lists, so it is compatible
        /// with either type.
        /// </summary>
        public readonly CliStringSwitch Collation;

        /// <summary>
        /// Compatibility level shared by ScriptFolder and SourceControl; ValidateSwitches accepts
        /// only the seven levels listed there.
        /// </summary>
        public readonly CliEnumSwitch CompatibilityLevel;

        /// <summary>
        /// When applied, ValidateSwitches skips the check that the script folder already exists.
        /// </summary>
        public readonly CliBooleanSwitch ExportDataSource;

        /// <summary>
        /// Every switch allowed with each data source type; a switch may sit in more than one list,
        /// as Collation and CompatibilityLevel do.
        /// </summary>
        private readonly Dictionary<DiffDataSourceType, CliSwitch[]> mapTypeToSwitches = new Dictionary<DiffDataSourceType, CliSwitch[]>();
        /// <summary>
        /// The one switch per type whose presence selects that type; the SourceControl entry is
        /// ScType, which may be null, so lookups that enumerate it test for null first.
        /// </summary>
        private readonly Dictionary<DiffDataSourceType, CliSwitch> mapTypeToKeySwitch = new Dictionary<DiffDataSourceType, CliSwitch>();

        /// <summary>
        /// Parameter order is not field order: scb is the branch and scl the label, while the
        /// fields assign ScLabel before ScBranch, so callers must pass them in this parameter
        /// order.
        /// </summary>
        public DatasourceSwitchSet(
            CliStringSwitch snap, 
            CliStringSwitch srv,
            CliStringSwitch db, 
            CliStringSwitch user, 
            CliStringSwitch psw, 
            CliBooleanSwitch ad,
            CliStringSwitch scf,
            CliEnumSwitch sct,
            CliStringSwitch scs,
            CliStringSwitch scu,
            CliStringSwitch scp,
            CliStringSwitch scr,
            CliStringSwitch scj,
            CliStringSwitch scb,
            CliStringSwitch scl,
            CliStringSwitch sf,
            CliStringSwitch collation,
            CliEnumSwitch compatibilityLevel,
            CliMultiStringSwitch backupFiles,
            CliStringSwitch bs,
            CliBooleanSwitch exportDatasource)
        {
            SnapshotFile = snap;
            BackupFiles = backupFiles;
            BackupSet = bs;
            ServerName = srv;
            DatabaseName = db;
            User = user;
            Password = psw;
            ActiveDirectory = ad;
            ScFolder = scf;
            ScType = sct;
            ScServer = scs;
            ScUser = scu;
            ScPassword = scp;
            ScRepository = scr;
            ScProject = scj;
            ScLabel = scl;
            ScBranch = scb;
            ScriptFolder = sf;
            Collation = collation;
            CompatibilityLevel = compatibilityLevel;
            ExportDataSource = exportDatasource;

            // The tables are filled after every field is assigned, because the arrays and
            // SourceControlSwitches read those fields at this moment.
            mapTypeToSwitches.Add(DiffDataSourceType.Database, new CliSwitch[] {ServerName, DatabaseName, User, Password, ActiveDirectory});
            mapTypeToSwitches.Add(DiffDataSourceType.ScriptFolder, new CliSwitch[] {ScriptFolder, Collation, CompatibilityLevel});
            mapTypeToSwitches.Add(DiffDataSourceType.Snapshot, new CliSwitch[] {SnapshotFile});
            mapTypeToSwitches.Add(DiffDataSourceType.SourceControl, SourceControlSwitches);
            mapTypeToSwitches.Add(DiffDataSourceType.Backup, new CliSwitch[] { BackupFiles, BackupSet });

            mapTypeToKeySwitch.Add(DiffDataSourceType.Database, DatabaseName);
            mapTypeToKeySwitch.Add(DiffDataSourceType.ScriptFolder, ScriptFolder);
            mapTypeToKeySwitch.Add(DiffDataSourceType.Snapshot, SnapshotFile);
            mapTypeToKeySwitch.Add(DiffDataSourceType.SourceControl, ScType);
            mapTypeToKeySwitch.Add(DiffDataSourceType.Backup, BackupFiles);
        }

        /// <summary>
        /// True when any one of the five location switches is applied; source control counts
        /// through ScFolder, not through its key switch ScType.
        /// </summary>
        public bool IsDatasourceSpecified()
        {
            return SnapshotFile.IsApplied ||
                   DatabaseName.IsApplied ||
                   ScriptFolder.IsApplied ||
                   ScFolder.IsApplied ||
                   BackupFiles.IsApplied;
        }

        /// <summary>
        /// Builds a new array on each read; when ScType is null it is left out so that loops
        /// calling IsApplied on list members never meet a null entry.
        /// </summary>
        private CliSwitch[] SourceControlSwitches => ScType == null
            ? new CliSwitch[] {ScFolder, ScLabel, ScPassword, ScProject, ScRepository, ScServer, ScUser, Collation, CompatibilityLevel}
            : new CliSwitch[] {ScFolder, ScLabel, ScPassword, ScProject, ScRepository, ScServer, ScType, ScUser, Collation, CompatibilityLevel};


        /// <summary>
        /// Returns the switch list for a type; a type outside the five registered ones throws
        /// KeyNotFoundException from the dictionary.
        /// </summary>
        public CliSwitch[] this[DiffDataSourceType type] => mapTypeToSwitches[type];

        /// <summary>
        /// Uses the first applied key switch in the dictionary's enumeration order as the chosen
        /// data source and checks the rest against it; break stops after that one type, and if no
        /// key switch is applied nothing is checked.
        /// </summary>
        public void CheckIncompatibleSwitches()
        {
            foreach (DiffDataSourceType type in mapTypeToKeySwitch.Keys)
            {
                CliSwitch sw = mapTypeToKeySwitch[type];
                if (sw != null && sw.IsApplied)
                {
                    CheckIncompatibleSwitches(sw, type);
                    break;
                }
            }
        }

        /// <summary>
        /// Passing null as the applied switch makes an error message name the data source type
        /// rather than a switch.
        /// </summary>
        public void CheckIncompatibleSwitches(DiffDataSourceType type)
        {
            CheckIncompatibleSwitches(null, type);
        }

        /// <summary>
        /// Checks the switches of one chosen type; keySwitchMustBeApplied lets callers require the
        /// type's key switch, otherwise only the dependency rules below run.
        /// </summary>
        public void ValidateSwitches(DiffDataSourceType key, bool keySwitchMustBeApplied)
        {
            CliSwitch keySwitch = mapTypeToKeySwitch[key];

            if (keySwitchMustBeApplied && !keySwitch.IsApplied)
            {
                DiffCliProcessor.IllegalArgument(string.Format(CultureInfo.CurrentCulture, CliStrings.SwitchMustBeSpecified, keySwitch.DisplayName));
            }

            switch (key)
            {
                case DiffDataSourceType.Database:
                    {
                        // A password without a user is reported, naming the password as typed and
                        // the user by its display name.
                        if (Password.IsApplied && !User.IsApplied)
                        {
                            string message = string.Format(
                                CultureInfo.InvariantCulture,
                                CliStrings.SwitchMustBeUsedWithSwitch,
                                Password.AppliedName,
                                User.DisplayName);
                            DiffCliProcessor.IllegalArgument(message);
                        }
                        break;
                    }

                case DiffDataSourceType.Backup:
                    {
                        // A backup set can only be used together with backup files
                        if (BackupSet.IsApplied && !BackupFiles.IsApplied)
                        {
                            // Argument order is absent switch first, dependent switch second; the
                            // message prints them the other way round.
                            MissingADependentSwitchError(BackupFiles, BackupSet);
                        }
                        break;
                    }

                case DiffDataSourceType.SourceControl:
                    {
                        // The level is compared as an int against the seven accepted enum values;
                        // any other applied value is rejected with BAD_PARAMETER.
                        if (CompatibilityLevel.IsApplied 
                            && (int)CompatibilityLevel.Value != (int)SelsaRen.Common.SourceControl.CompatibilityLevel.SQL_Server_2005 && (int)CompatibilityLevel.Value != (int)SelsaRen.Common.SourceControl.CompatibilityLevel.SQL_Server_2019
                            && (int)CompatibilityLevel.Value != (int)SelsaRen.Common.SourceControl.CompatibilityLevel.SQL_Server_2012 && (int)CompatibilityLevel.Value != (int)SelsaRen.Common.SourceControl.CompatibilityLevel.SQL_Server_2008R2
                            && (int)CompatibilityLevel.Value != (int)SelsaRen.Common.SourceControl.CompatibilityLevel.SQL_Server_2014 && (int)CompatibilityLevel.Value != (int)SelsaRen.Common.SourceControl.CompatibilityLevel.SQL_Server_2016
                            && (int)CompatibilityLevel.Value != (int)SelsaRen.Common.SourceControl.CompatibilityLevel.SQL_Server_2017)
                        {
                            throw new CliException(ErrCode.BAD_PARAMETER,
                                string.Format(CultureInfo.CurrentCulture, CliStrings.SwitchHasIncorrectValue, CompatibilityLevel.DisplayName));
                        }

                        // Each flag is set by a case-insensitive match of the provider's enum
                        // name, so at most one is true; an unmatched name leaves all five false.
                        bool isSvn = false;
                        bool isTfs = false;
                        bool isHg = false;
                        bool isGit = false;
                        bool isP4 = false;
                        string sourceControlProvider = ScType.Value.ToString();

                        if (string.Equals(sourceControlProvider, "subversion", System.StringComparison.InvariantCultureIgnoreCase))
                        {
                            isSvn = true;
                        }

                        if (string.Equals(sourceControlProvider, "teamfoundationserver", System.StringComparison.InvariantCultureIgnoreCase))
                        {
                            isTfs = true;
                        }

                        if (string.Equals(sourceControlProvider, "git", System.StringComparison.InvariantCultureIgnoreCase))
                        {
                            isGit = true;
                        }

                        if (string.Equals(sourceControlProvider, "mercurial", System.StringComparison.InvariantCultureIgnoreCase))
                        {
                            isHg = true;
                        }

                        if (string.Equals(sourceControlProvider, "perforce", System.StringComparison.InvariantCultureIgnoreCase))
                        {
                            isP4 = true;
                        }

                        // Display name used only in the error messages below; any provider not
                        // matched earlier falls to the last branch.
                        string scolProviderName;
                        if (isSvn)
                        {
                            scolProviderName = "Subersion";
                        }
                        else if (isHg)
                        {
                            scolProviderName = "Mercurial";
                        }
                        else if (isTfs)
                        {
                            scolProviderName = "Team Foundation Server";
                        }
                        else if (isP4)
                        {
                            scolProviderName = "Perforce";
                        }
                        else
                        {
                            scolProviderName = "Git";
                        }

                        // Server rule: required when isTfs or isP4, rejected when isSvn, isGit or
                        // isHg, and neither for an unmatched provider. For example isGit with
                        // ScServer applied throws INCOMPAT_PARAMS.
                        if (!ScServer.IsApplied)
                        {
                            if (isTfs || isP4)
                            {
                                DiffCliProcessor.IllegalArgument(string.Format(CultureInfo.CurrentCulture, CliStrings.SwitchMustBeSpecified, ScServer.DisplayName));
                            }
                        }
                        else if (isSvn || isGit || isHg)
                        {
                            throw new CliException(ErrCode.INCOMPAT_PARAMS, string.Format(CultureInfo.CurrentCulture, "The switch '{0}' is not applicable with {1} source control system.", ScServer.DisplayName, scolProviderName));
                        }


                        // Repository rule: required for all matched providers except isTfs, and
                        // rejected when isTfs is set.
                        if (!ScRepository.IsApplied)
                        {
                            if (isSvn || isHg || isGit || isP4)
                            {
                                DiffCliProcessor.IllegalArgument(string.Format(CultureInfo.CurrentCulture, CliStrings.SwitchMustBeSpecified, ScRepository.DisplayName));
                            }
                        }
                        else if (isTfs)
                        {
                            throw new CliException(ErrCode.INCOMPAT_PARAMS, string.Format(CultureInfo.CurrentCulture, "The switch '{0}' is not applicable with {1} source control system.", ScRepository.DisplayName, scolProviderName));
                        }


                        // A project is required only when isP4; no provider rejects it.
                        if (!ScProject.IsApplied)
                        {
                            if (isP4)
                            {
                                DiffCliProcessor.IllegalArgument(string.Format(CultureInfo.CurrentCulture, CliStrings.SwitchMustBeSpecified, ScProject.DisplayName));
                            }
                        }


                        // The user is required for every provider except isTfs, including an
                        // unmatched one.
                        if (!ScUser.IsApplied && !isTfs)
                        {
                            DiffCliProcessor.IllegalArgument(string.Format(CultureInfo.CurrentCulture, CliStrings.SwitchMustBeSpecified, ScUser.DisplayName));
                        }
                        break;
                    }

                case DiffDataSourceType.ScriptFolder:
                    {
                        // Same seven-level check as for SourceControl.
                        if (CompatibilityLevel.IsApplied
                            && (int)CompatibilityLevel.Value != (int) SelsaRen.Common.SourceControl.CompatibilityLevel.SQL_Server_2005 && (int)CompatibilityLevel.Value != (int)SelsaRen.Common.SourceControl.CompatibilityLevel.SQL_Server_2019
                            && (int)CompatibilityLevel.Value != (int)SelsaRen.Common.SourceControl.CompatibilityLevel.SQL_Server_2012 && (int)CompatibilityLevel.Value != (int)SelsaRen.Common.SourceControl.CompatibilityLevel.SQL_Server_2008R2
                            && (int)CompatibilityLevel.Value != (int)SelsaRen.Common.SourceControl.CompatibilityLevel.SQL_Server_2014 && (int)CompatibilityLevel.Value != (int)SelsaRen.Common.SourceControl.CompatibilityLevel.SQL_Server_2016
                            && (int)CompatibilityLevel.Value != (int)SelsaRen.Common.SourceControl.CompatibilityLevel.SQL_Server_2017)
                        {
                            throw new CliException(ErrCode.BAD_PARAMETER,
                                string.Format(CultureInfo.CurrentCulture, CliStrings.SwitchHasIncorrectValue, CompatibilityLevel.DisplayName));
                        }

                        // A collation must be one that Collations.IsKnownCollation accepts; the
                        // cast assumes the switch value is a string.
                        if (Collation.IsApplied && !Collations.IsKnownCollation((string) Collation.Value))
                        {
                            throw new CliException(ErrCode.BAD_PARAMETER,
                                string.Format(CultureInfo.CurrentCulture, CliStrings.SwitchHasIncorrectValue, Collation.AppliedName));
                        }

                        // keySwitch is ScriptFolder here, so its value is the folder path;
                        // Directory.Exists returns false for an empty or invalid path as well as a
                        // missing one.
                        if (!ExportDataSource.IsApplied && !Directory.Exists(keySwitch.Value.ToString()))
                        {
                            throw new CliException(ErrCode.BAD_PARAMETER,
                                string.Format(CultureInfo.CurrentCulture, CliStrings.SwitchHasIncorrectValue + " - " + CliStrings.InvalidFolderPath, ScriptFolder.AppliedName));
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// Always throws MISSING_PARAMETER, so callers need not handle a return.
        /// </summary>
        private static void MissingADependentSwitchError(CliSwitch absentSwitch, CliSwitch sw2)
        {
            throw new CliException(ErrCode.MISSING_PARAMETER,
                               string.Format("Switch /{0} is missing its dependent switch /{1}. Type AlneTor.com /? for help",
                                             sw2.FullName, absentSwitch.FullName));
        }
        /// <summary>
        /// Walks every other type's switch list and throws on the first applied switch that is not
        /// also in the chosen type's list. Example: with ScriptFolder chosen, an applied Collation
        /// found in the SourceControl list passes because ScriptFolder lists it too, while an
        /// applied ServerName from the Database list throws INCOMPAT_PARAMS.
        /// </summary>
        private void CheckIncompatibleSwitches(CliSwitch appliedDatasource, DiffDataSourceType type)
        {
            foreach (DiffDataSourceType curType in mapTypeToSwitches.Keys)
            {
                if (curType != type)
                {
                    CliSwitch[] switches = mapTypeToSwitches[curType];

                    foreach (CliSwitch sw in switches)
                    {
                        if (sw.IsApplied && !IsCompatible(sw, type))
                        {
                            // With no applied key switch the message names the data source type;
                            // otherwise it names the key switch and the conflicting one.
                            if (appliedDatasource == null)
                            {
                                string message = string.Format(CultureInfo.InvariantCulture, CliStrings.SwitchIsNotCompatibleWithDatasource, sw.AppliedName, type);
                                throw new CliException(ErrCode.INCOMPAT_PARAMS, message);
                            }

                            throw new CliException(ErrCode.INCOMPAT_PARAMS, string.Format(CliStrings.SwitchMayNotBeUsedAlongWithSwitch, appliedDatasource.AppliedName, sw.AppliedName));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Membership test by == against the type's list; it is linear, and the lists hold at most
        /// ten switches.
        /// </summary>
        private bool IsCompatible(CliSwitch sw, DiffDataSourceType type)
        {
            foreach (CliSwitch compSwitch in mapTypeToSwitches[type])
            {
                if (sw == compSwitch)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Same first-applied-key-switch rule as the parameterless CheckIncompatibleSwitches, so
        /// both settle on the same type; null key switches are skipped and defaultValue is returned
        /// when none is applied.
        /// </summary>
        public DiffDataSourceType GetSourceTypeFromSwitches(DiffDataSourceType defaultValue)
        {
            foreach (DiffDataSourceType type in mapTypeToKeySwitch.Keys)
            {
                CliSwitch sw = mapTypeToKeySwitch[type];
                if (sw != null && sw.IsApplied)
                {
                    return type;
                }
            }

            return defaultValue;
        }
    }
}
