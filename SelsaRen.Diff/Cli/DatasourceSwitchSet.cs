/*
 * Groups the command-line switches that describe one data source (database, script folder,
 * snapshot, source control or backup) and checks that they are used together consistently. The
 * constructor builds two tables: for each source type, the switches allowed with it, and for each
 * type the one key switch whose presence selects it. GetSourceTypeFromSwitches and the
 * parameterless CheckIncompatibleSwitches walk the key-switch table and act on the first applied
 * key switch they meet, while the other overload checks against a type the caller names.
 * ValidateSwitches then enforces the rules for each type. Errors are raised through
 * DiffCliProcessor.IllegalArgument or as a CliException carrying a numeric code.
 */
using System.Collections.Generic;
using System.Globalization;

using SelsaRen.Common.Cli;
using SelsaRen.Diff.Engine.Db;
using SelsaRen.Diff.Properties;

namespace SelsaRen.Diff.Cli
{
	internal class DatasourceSwitchSet
	{
		public readonly CliStringSwitch SnapshotFile;
		public readonly CliMultiStringSwitch BackupFiles;
		public readonly CliStringSwitch BackupSet;
		public readonly CliStringSwitch ServerName;
		public readonly CliStringSwitch DatabaseName;
		public readonly CliStringSwitch User;
		public readonly CliStringSwitch Password;
		public readonly CliBooleanSwitch ActiveDirectory;
		public readonly CliStringSwitch ScFolder;
		public readonly CliEnumSwitch ScType;
		public readonly CliStringSwitch ScServer;
		public readonly CliStringSwitch ScUser;
		public readonly CliStringSwitch ScPassword;
		public readonly CliStringSwitch ScRepository;
		public readonly CliStringSwitch ScProject;
		public readonly CliStringSwitch ScLabel;
		public readonly CliStringSwitch ScBranch;
		public readonly CliStringSwitch ScriptFolder;
		public readonly CliStringSwitch Collation;
		public readonly CliEnumSwitch CompatibilityLevel;
		public readonly CliBooleanSwitch ExportDataSource;

		private readonly Dictionary<DiffDataSourceType, CliSwitch[]> mapTypeToSwitches = new Dictionary<DiffDataSourceType, CliSwitch[]>(); // key: ds type; value: the set of compatible switches;
		private readonly Dictionary<DiffDataSourceType, CliSwitch> mapTypeToKeySwitch = new Dictionary<DiffDataSourceType, CliSwitch>(); // key: ds type; value: the switch uniquely identifying this data source type

		/// <summary>
		/// Stores the given switch objects and builds both lookup tables from them. Later checks
		/// read IsApplied and Value through these same references, so they see whatever state the
		/// switches hold at check time.
		/// </summary>
		public DatasourceSwitchSet(CliStringSwitch snap, CliStringSwitch srv, CliStringSwitch db, CliStringSwitch user, CliStringSwitch psw, CliBooleanSwitch ad,
			CliStringSwitch scf, CliEnumSwitch sct, CliStringSwitch scs, CliStringSwitch scu, CliStringSwitch scp, CliStringSwitch scr, CliStringSwitch scj, 
			CliStringSwitch scb, CliStringSwitch scl, CliStringSwitch sf, CliStringSwitch collation, CliEnumSwitch compatibilityLevel, CliMultiStringSwitch backupFiles, 
			CliStringSwitch bs, CliBooleanSwitch exportDatasource)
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

			// set up the switches that are compatible with a particular ds type
			mapTypeToSwitches.Add(DiffDataSourceType.Database, new[] { ServerName, DatabaseName, User, Password, ActiveDirectory });
			mapTypeToSwitches.Add(DiffDataSourceType.ScriptFolder, new[] { ScriptFolder, Collation, CompatibilityLevel });
			mapTypeToSwitches.Add(DiffDataSourceType.Snapshot, new[] { SnapshotFile });
			// SourceControlSwitches is read only after ScType has been assigned above, so its null
			// test sees the value passed in.
			mapTypeToSwitches.Add(DiffDataSourceType.SourceControl, SourceControlSwitches);
			mapTypeToSwitches.Add(DiffDataSourceType.Backup, new[] { BackupFiles, BackupSet });

			// the switch that uniquely identifies a particular ds type
			mapTypeToKeySwitch.Add(DiffDataSourceType.Database, DatabaseName);
			mapTypeToKeySwitch.Add(DiffDataSourceType.ScriptFolder, ScriptFolder);
			mapTypeToKeySwitch.Add(DiffDataSourceType.Snapshot, SnapshotFile);
			// Source control is selected by the ScType switch, not by ScFolder.
			mapTypeToKeySwitch.Add(DiffDataSourceType.SourceControl, ScType);
			mapTypeToKeySwitch.Add(DiffDataSourceType.Backup, BackupFiles);
		}

		/// <summary>
		/// Returns true if any of the switches standing for a ds are specified; false if no ds switch is specified.
		/// </summary>
		public bool IsDatasourceSpecified()
		{
			// Source control counts here through ScFolder, whereas the key-switch table uses
			// ScType. A database counts only through DatabaseName, so server, user or password
			// alone give false.
			return SnapshotFile.IsApplied || DatabaseName.IsApplied || ScriptFolder.IsApplied || ScFolder.IsApplied || BackupFiles.IsApplied;
		}

		private CliSwitch[] SourceControlSwitches
		{
            get
            {
                // A null ScType is left out of the array, so the loops in
                // CheckIncompatibleSwitches never call IsApplied on a null entry.
                if (ScType == null)
                {
                    return new[] { ScFolder, ScLabel, ScPassword, ScProject, ScRepository, ScServer, ScUser, Collation, CompatibilityLevel };
                }
                else
                {
                    return new[] { ScFolder, ScLabel, ScPassword, ScProject, ScRepository, ScServer, ScType, ScUser, Collation, CompatibilityLevel };                    
                }
            }
        }

		public CliSwitch[] this[DiffDataSourceType type]
		{
			// A type with no entry in the table throws KeyNotFoundException from the dictionary.
			get { return mapTypeToSwitches[type]; }
		}

		/// <summary>
		/// Checks if the specified data sources types have corresponding switches specified; if not, throws exception immediately
		/// </summary>
		/// <param name="key">required ds type</param>
		/// <param name="keySwitchMustBeApplied">if true, the ds type switch is required</param>
		/// <exception cref="CliException"></exception>
		public void ValidateSwitches(DiffDataSourceType key, bool keySwitchMustBeApplied)
		{
			CliSwitch ksw = mapTypeToKeySwitch[key]; // e.g. this data source's type is being checked - extracts the switch corresponding to the type we want to check right now

			// if the ds switch is required but it is not applied
			if (keySwitchMustBeApplied && !ksw.IsApplied)
			{
				DiffCliProcessor.IllegalArgument(string.Format(System.Globalization.CultureInfo.CurrentCulture, CliStrings.SwitchMustBeSpecified, ksw.DisplayName));
			}

			switch (key)
			{
				case DiffDataSourceType.Database:
					// A password is accepted only together with an explicit user. A user alone, or
					// ActiveDirectory, passes this check.
					if (Password.IsApplied && !User.IsApplied)
					{
						string s = string.Format(System.Globalization.CultureInfo.InvariantCulture, CliStrings.SwitchMustBeUsedWithSwitch, Password.AppliedName, User.DisplayName);
						DiffCliProcessor.IllegalArgument(s);
					}
					break;

				case DiffDataSourceType.Backup:
					// BackupSet depends on BackupFiles. Applying it alone throws code 6 through
					// MissingADependentSwitchError.
					if (BackupSet.IsApplied && !BackupFiles.IsApplied)
					{
						MissingADependentSwitchError(BackupFiles, BackupSet); 
					}
					break;

				case DiffDataSourceType.SourceControl:
                    // Any applied compatibility level outside the seven listed (2005, 2008, 2012,
                    // 2014, 2016, 2017, 2019) throws code 7. The values are compared as ints.
                    if (CompatibilityLevel.IsApplied && (int)CompatibilityLevel.Value != (int)DiffDatabaseCompatilibityLevel.Sql2019 &&
                    (int)CompatibilityLevel.Value != (int)DiffDatabaseCompatilibityLevel.Sql2017 &&(int)CompatibilityLevel.Value != (int)DiffDatabaseCompatilibityLevel.Sql2016 && 
                    (int)CompatibilityLevel.Value != (int)DiffDatabaseCompatilibityLevel.Sql2005 && (int)CompatibilityLevel.Value != (int)DiffDatabaseCompatilibityLevel.Sql2008 &&
                    (int)CompatibilityLevel.Value != (int)DiffDatabaseCompatilibityLevel.Sql2012 && (int)CompatibilityLevel.Value != (int)DiffDatabaseCompatilibityLevel.Sql2014)
                    {
						throw new CliException(7, string.Format(System.Globalization.CultureInfo.CurrentCulture, CliStrings.SwitchHasIncorrectValue, CompatibilityLevel.DisplayName));
                    }

                    // determine source control type
                    bool subversion = false, tfs = false, mercurial = false, git = false, perforce = false;
                    // The value is matched as text, ignoring case, so "GIT" and "git" both set
                    // git. A value matching none of the five names leaves every flag false.
                    string scType = ScType.Value.ToString();
                    if (string.Equals(scType, "subversion", System.StringComparison.InvariantCultureIgnoreCase))
                    {
                        subversion = true;
                    }
                    if (string.Equals(scType, "teamfoundationserver", System.StringComparison.InvariantCultureIgnoreCase))
                    {
                        tfs = true;
                    }
                    if (string.Equals(scType, "git", System.StringComparison.InvariantCultureIgnoreCase))
                    {
                        git = true;
                    }
                    if (string.Equals(scType, "mercurial", System.StringComparison.InvariantCultureIgnoreCase))
                    {
                        mercurial = true;
                    }
                    if (string.Equals(scType, "perforce", System.StringComparison.InvariantCultureIgnoreCase))
                    {
                        perforce = true;
                    }

                    // repoName is used only in error messages. Any type not matched above,
                    // including an unknown value, is labelled Git.
                    string repoName = null;
                    if (subversion)
                    {
                        repoName = "Subversion";
                    }
                    else
                    {
                        if (mercurial)
                            repoName = "Mercurial";
                        else
                        {
                            if (tfs)
                                repoName = "Team Foundation Server";
                            else
                            {
                                if (perforce)
                                    repoName = "Perforce";
                                else
                                    repoName = "Git";
                            }
                        }
                    }

                    //SERVER
                    if (!ScServer.IsApplied)
                    {
                        // A server is required for Team Foundation Server and Perforce. For an
                        // unrecognised type, nothing in this block requires or rejects it.
                        if (tfs || perforce)
                        {
                            DiffCliProcessor.IllegalArgument(string.Format(System.Globalization.CultureInfo.CurrentCulture, CliStrings.SwitchMustBeSpecified,
                                 ScServer.DisplayName));
                        }                        
                    }
                    else
                    {
                        // Supplying a server to Subversion, Git or Mercurial throws code 4.
                        if (subversion || git || mercurial)
                        {
                            throw new CliException(4, string.Format(System.Globalization.CultureInfo.CurrentCulture,
                                "The switch '{0}' is not applicable with {1} source control system.", ScServer.DisplayName, repoName));
                        }
                    }

                    //REPOSITORY
                    if (!ScRepository.IsApplied)
                    {
                        // Every recognised type except Team Foundation Server needs a repository,
                        // and Team Foundation Server rejects one with code 4.
                        if (subversion || mercurial || git || perforce)
                        {
                            DiffCliProcessor.IllegalArgument(string.Format(System.Globalization.CultureInfo.CurrentCulture, CliStrings.SwitchMustBeSpecified,
                                ScRepository.DisplayName));
                        }
                    }
                    else
                    {
                        if (tfs)
                        {
                            throw new CliException(4, string.Format(System.Globalization.CultureInfo.CurrentCulture,
                                "The switch '{0}' is not applicable with {1} source control system.", ScRepository.DisplayName, repoName));
                        }
                    }

                    //PROJECT
                    if (!ScProject.IsApplied)
                    {
                        // Only Perforce requires a project, and no type rejects one.
                        if (perforce)
                        {
                            DiffCliProcessor.IllegalArgument(string.Format(System.Globalization.CultureInfo.CurrentCulture, CliStrings.SwitchMustBeSpecified, 
                                ScProject.DisplayName));
                        }
                    }

                    //USER
                    if (!ScUser.IsApplied && !tfs)
                    {
                        // A user is required unless the type is Team Foundation Server, so an
                        // unrecognised type also needs one.
                        DiffCliProcessor.IllegalArgument(string.Format(System.Globalization.CultureInfo.CurrentCulture, CliStrings.SwitchMustBeSpecified, ScUser.DisplayName));
                    }
                    break;
				case DiffDataSourceType.ScriptFolder:
                    // issue error if unsupported database compatibility level is specified
                    if (CompatibilityLevel.IsApplied && (int)CompatibilityLevel.Value != (int)DiffDatabaseCompatilibityLevel.Sql2019 &&
                    (int)CompatibilityLevel.Value != (int)DiffDatabaseCompatilibityLevel.Sql2017 &&(int)CompatibilityLevel.Value != (int)DiffDatabaseCompatilibityLevel.Sql2016 && 
                    (int)CompatibilityLevel.Value != (int)DiffDatabaseCompatilibityLevel.Sql2005 && (int)CompatibilityLevel.Value != (int)DiffDatabaseCompatilibityLevel.Sql2008 &&
                    (int)CompatibilityLevel.Value != (int)DiffDatabaseCompatilibityLevel.Sql2012 && (int)CompatibilityLevel.Value != (int)DiffDatabaseCompatilibityLevel.Sql2014)
                    {
						throw new CliException(7, string.Format(System.Globalization.CultureInfo.CurrentCulture, CliStrings.SwitchHasIncorrectValue, CompatibilityLevel.DisplayName));
                    }

					// make sure the collation is valid
					if (Collation.IsApplied && !Collations.IsKnownCollation((string) Collation.Value))
					{
						// The collation must be in the list known to Collations. Otherwise code 7
						// is thrown, naming the switch as the user typed it.
						throw new CliException(7, string.Format(System.Globalization.CultureInfo.CurrentCulture, CliStrings.SwitchHasIncorrectValue, Collation.AppliedName));
					}

					// make sure that if the output folder isn't specified, the path must exist
					if (ExportDataSource.IsApplied)
						break; // the folder must either exist or the user must let the app know it may create the folder path with the /ExportDataSource switch

					// Here ksw is the ScriptFolder switch, because it was looked up from the same
					// key that chose this case. The folder must already exist unless
					// ExportDataSource was applied above.
					if (!System.IO.Directory.Exists(ksw.Value.ToString()))
					{
						throw new CliException(7, string.Format(System.Globalization.CultureInfo.CurrentCulture, 
							CliStrings.SwitchHasIncorrectValue + " - " + CliStrings.InvalidFolderPath, ScriptFolder.AppliedName));
					}

					break;
			}
		}

		private static void MissingADependentSwitchError(CliSwitch absentSwitch, CliSwitch sw2)
		{
			// Always throws, so the caller never continues past it. The first argument is the
			// missing switch and the second is the one that needs it.
			throw new CliException(6, "Switch /" + sw2.FullName + " is missing its dependent switch /" + absentSwitch.FullName + ". Type AlneTor.com /? for help");
		}

		/// <summary>
		/// Checks that none of specified switches collides with the specified ds type.
		/// </summary>
		/// <param name="appliedDatasource">specified switch amongst the type's required ones</param>
		/// <param name="type">specified ds type</param>
		/// <exception cref="CliException"></exception>
		private void CheckIncompatibleSwitches(CliSwitch appliedDatasource, DiffDataSourceType type)
		{
			// Scans the switch lists of every other type. A switch applied there is an error only
			// if it is also absent from the list for type, so Collation and CompatibilityLevel,
			// shared by script folder and source control, pass between those two.
			foreach (DiffDataSourceType dst in mapTypeToSwitches.Keys)
			{
				if (dst == type)
					continue;
				CliSwitch[] switchesForThisType = mapTypeToSwitches[dst];
				foreach (CliSwitch sw in switchesForThisType)
				{
					if (sw.IsApplied)
					{
						if (!IsCompatible(sw, type))
						{
							if (appliedDatasource == null) // the type check is based on the specified ds type
							{
								string msg = string.Format(System.Globalization.CultureInfo.InvariantCulture, CliStrings.SwitchIsNotCompatibleWithDatasource, sw.AppliedName, type);
								throw new CliException(4, msg);
							}
							else
							{
								// Example: ScriptFolder is applied together with ServerName.
								// ServerName appears in the database list but not in the
								// script-folder list, so code 4 is thrown naming both switches.
								throw new CliException(4, string.Format(CliStrings.SwitchMayNotBeUsedAlongWithSwitch, appliedDatasource.AppliedName, sw.AppliedName));
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Returns true if the specified switch is compatible with specified ds type.
		/// </summary>
		private bool IsCompatible(CliSwitch sw, DiffDataSourceType type)
		{
			// A linear search of the type's array, comparing with ==. A type with no entry throws
			// KeyNotFoundException.
			foreach (CliSwitch s2 in mapTypeToSwitches[type])
			{
				if (sw == s2)
					return true;
			}
			return false;
		}

		/// <summary>
		/// Returns the data source type corresponding to the switch specified.
		/// </summary>
		public DiffDataSourceType GetSourceTypeFromSwitches(DiffDataSourceType defaultValue)
		{
			// Returns the first type whose key switch is applied, in the dictionary's enumeration
			// order. If none is applied, defaultValue is returned unchanged.
			foreach (DiffDataSourceType dst in mapTypeToKeySwitch.Keys)
			{
				CliSwitch sw = mapTypeToKeySwitch[dst];
				// The null test skips a key switch that was never supplied, such as a null ScType.
				if (sw != null && sw.IsApplied)
				{
					return dst;
				}
			}
			return defaultValue;
		}

		public void CheckIncompatibleSwitches()
		{
			// Finds the chosen data source by its applied key switch and checks all other applied
			// switches against it. Only the first applied key switch is used, and if none is
			// applied nothing is checked.
			foreach (DiffDataSourceType dst in mapTypeToKeySwitch.Keys)
			{
				CliSwitch sw = mapTypeToKeySwitch[dst];
				if (sw != null && sw.IsApplied)
				{
					CheckIncompatibleSwitches(sw, dst);
					return;
				}
			}
		}

		public void CheckIncompatibleSwitches(DiffDataSourceType type)
		{
			// Passing null makes the private check name the type itself in its error instead of a
			// conflicting key switch.
			CheckIncompatibleSwitches(null, type);
		}
	}
}
