/*
 * Describes one side of a diff: DiffSourceType selects which settings apply, whether the live
 * database connection fields inherited from MsSQLConnectionInfo, a script folder, source control
 * settings, a snapshot file or backup files. Clone and InitSC copy settings from another instance,
 * and Clone copies only the group that matches the source kind. For source control,
 * LocalScriptPath has no storage of its own and maps onto WorkingFolder. For Git and Mercurial it
 * adds the project path on read and strips it on write. Display and file-friendly names are worked
 * out on every read from whichever fields the current source kind uses.
 */
using SelsaRen.Common.MsSQL.Db;
using SelsaRen.Common.SC;
using SelsaRen.Common.Scripting;
using Microsoft.Data.SqlClient;
using System;
using System.IO;

namespace SelsaRen.Diff.Shared.Engine.Db
{
    /// <summary>
    /// the object represents database connection information for database in diff process
    /// </summary>
    public class DiffDatabaseInfo : MsSQLConnectionInfo, ISCConnectionInfo, IScriptFolderDatasource, IBackupDatasource
    {
        /// <summary>
        /// Type of the diff data source
        /// </summary>
        public DiffDataSourceType DiffSourceType { get; set; } = DiffDataSourceType.Database;

        /// <summary>
        /// snapshot filename (full path)
        /// </summary>
        public string SnapshotFilename { get; set; }

        /// <summary>
        /// copy configuration from an object
        /// </summary>
        /// <param name="dbInfo">database info object</param>
        public void Clone(DiffDatabaseInfo dbInfo)
        {
            // The kind is copied first because the LocalScriptPath setter used below reads
            // DiffSourceType to decide whether to write WorkingFolder or the plain script path
            // field.
            DiffSourceType = dbInfo.DiffSourceType;

            // Only the settings of the matching kind are copied, and every other member of this
            // object keeps its current value; for example, a snapshot source copies just
            // SnapshotFilename.
            if (dbInfo.DiffSourceType == DiffDataSourceType.ScriptFolder)
            {
                LocalScriptPath = dbInfo.LocalScriptPath;
                DefaultCollation = dbInfo.DefaultCollation;
                CompatibilityLevel = dbInfo.CompatibilityLevel;
            }
            else if (dbInfo.DiffSourceType == DiffDataSourceType.Backup)
            {
                BackupInfo = dbInfo.BackupInfo.Clone() as DiffBackupFileCollection;
            }
            else if (dbInfo.DiffSourceType == DiffDataSourceType.SourceControl)
            {
                // InitSC must run before LocalScriptPath is assigned, because it copies
                // SourceControlType and ProjectPath, which TrimWorkingFolder reads when it strips
                // the project path from the value assigned on the next line.
                InitSC(dbInfo);
                // DiffSourceType is already SourceControl here, so this assignment goes through
                // TrimWorkingFolder. It replaces the WorkingFolder that InitSC just copied with
                // its trimmed form.
                LocalScriptPath = dbInfo.WorkingFolder;
                DatabaseName = dbInfo.DatabaseName;
                DefaultCollation = dbInfo.DefaultCollation;
                CompatibilityLevel = dbInfo.CompatibilityLevel;
            }
            else if (dbInfo.DiffSourceType == DiffDataSourceType.Snapshot)
            {
                SnapshotFilename = dbInfo.SnapshotFilename;
            }
            else
            {
                // Database, and any kind not listed above, falls through to the inherited
                // CopyFrom.
                CopyFrom(dbInfo);
            }
        }

        /// <summary>
        /// copy source control configuration from an object
        /// </summary>
        /// <param name="info">source control connection info</param>
        public void InitSC(ISCConnectionInfo info)
        {
            // A null source is rejected before anything is changed, so a failed call leaves this
            // object untouched.
            if (info == null)
            {
                throw new ArgumentNullException();
            }

            AuxProjectPath = info.AuxProjectPath;
            IsNative = info.IsNative;
            DatabaseModel = info.DatabaseModel;
            Label = info.Label;
            // Password and StoreEncryptedPassword are the inherited members; the explicit
            // ISCConnectionInfo Password and StoreEncryptedPassword further down read and write
            // these same values.
            Password = info.Password;
            ProjectPath = info.ProjectPath;
            Repository = info.Repository;
            Server = info.Server;
            Branch = info.Branch;
            Depot = info.Depot;
            Workspace = info.Workspace;
            SourceControlType = info.SourceControlType;
            TfsPolicyChecked = info.TfsPolicyChecked;
            StoreEncryptedPassword = info.StoreEncryptedPassword;
            UserName = info.UserName;
            KeyPairPath = info.KeyPairPath;
            WorkingFolder = info.WorkingFolder;
            LastChangesFolder = info.LastChangesFolder;
            SourceControlFolder = info.SourceControlFolder;
            DatabaseForSysObjects = info.DatabaseForSysObjects;
            CustomScriptsFolderLocation = info.CustomScriptsFolderLocation;
            IsAzure = info.IsAzure;
            IsAmazon = info.IsAmazon;
            RepositoryType = info.RepositoryType;
            Passphrase = info.Passphrase;
        }

        /// <summary>
        /// display name of the data source
        /// </summary>
        public string DatasourceDisplayName => GetDisplayName(this);

        /// <summary>
        /// Used only when the source is not source control. It starts empty, and the setter turns
        /// null into an empty string, so the getter never returns null from this field.
        /// </summary>
        private string m_localScriptPath = string.Empty;
        /// <summary>
        /// path for script folder 
        /// </summary>
        public string LocalScriptPath
        {
            get
            {
                // For source control the script path is derived from WorkingFolder and ProjectPath
                // on each read, so changing either property changes what this getter returns.
                if (DiffDataSourceType.SourceControl == DiffSourceType)
                {
                    return GetWorkingFolder(this);
                }

                return m_localScriptPath;
            }
            set
            {
                // Setting and then reading round-trips. With a Git type and ProjectPath "/db",
                // setting "C:\wf\db" stores WorkingFolder "C:\wf\", and reading it back rebuilds
                // "C:\wf" + "\" + "db" = "C:\wf\db".
                if (DiffDataSourceType.SourceControl == DiffSourceType)
                {
                    WorkingFolder = TrimWorkingFolder(value);
                }
                else
                {
                    m_localScriptPath = TrimValue(value);
                }
            }
        }


        /// <summary>
        /// Joins the working folder with a normalised project path. For example, ProjectPath
        /// "$/proj/db/" becomes "$\proj\db\", then "$\proj\db", then "\proj\db", then "proj\db".
        /// With WorkingFolder "C:\wf\", the result is "C:\wf\proj\db".
        /// </summary>
        internal static string GetWorkingFolder(ISCConnectionInfo sc)
        {
            var type = sc.SourceControlType;
            // Contains is case-sensitive, so only type names containing "Git" or "Mercurial" with
            // that exact casing get the project path appended. Every other type returns
            // WorkingFolder unchanged.
            if (type.Contains("Git") || type.Contains("Mercurial"))
            {
                //cut project path from working folder
                var tmp = sc.ProjectPath.Trim();
                tmp = tmp.Replace("/", "\\");
                tmp = tmp.TrimEnd('\\');
                tmp = tmp.TrimStart('$');
                tmp = tmp.TrimStart('\\');
                // A project path made only of separators and "$" reduces to empty, and the working
                // folder is then returned as it is.
                if (string.IsNullOrEmpty(tmp))
                {
                    return sc.WorkingFolder;
                }
                return sc.WorkingFolder.TrimEnd('\\') + "\\" + tmp;
            }

            return sc.WorkingFolder;
        }

        /// <summary>
        /// Turns null into an empty string and trims whitespace from everything else, so callers
        /// always store a non-null value.
        /// </summary>
        private static string TrimValue(string text)
        {
            if (text == null) return string.Empty;
            return text.Trim();
        }

        /// <summary>
        /// Reverses GetWorkingFolder. It normalises the project path the same way and, if the
        /// trimmed input ends with it, cuts that suffix off. Types other than Git and Mercurial, or
        /// an empty project path, only get the whitespace trim.
        /// </summary>
        internal string TrimWorkingFolder(string fw)
        {
            fw = TrimValue(fw);

            var type = SourceControlType;
            if (type.Contains("Git") || type.Contains("Mercurial"))
            {
                var tmp = ProjectPath.Trim();
                tmp = tmp.Replace("/", "\\");
                tmp = tmp.TrimEnd('\\');
                tmp = tmp.TrimStart('$');
                tmp = tmp.TrimStart('\\');
                if (string.IsNullOrEmpty(tmp))
                {
                    return fw;
                }

                // The result keeps its trailing separator. For example, "C:\wf\proj\db" minus
                // "proj\db" gives "C:\wf\", and GetWorkingFolder trims that separator before
                // joining again. Input that does not end with the project path is stored
                // unchanged.
                if (fw.EndsWith(tmp))
                {
                    return fw.Substring(0, fw.Length - tmp.Length);
                }
                return fw;

            }
            return fw;
        }

        /// <summary>
        /// database name used for SYS objects
        /// </summary>
        public string DatabaseForSysObjects;

        /// <summary>
        /// constructor
        /// </summary>
        public DiffDatabaseInfo()
        {
        }

        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="serverName">server name</param>
        /// <param name="dbName">database name</param>
        /// <param name="trusted">trusted connection</param>
        /// <param name="userName">login</param>
        /// <param name="password">password</param>
        /// <param name="storeEncryptedPassword">are passwords stored or not</param>
        /// <param name="authenticationMethod">SqlAuthenticationMethod</param>
        public DiffDatabaseInfo(string serverName, string dbName, bool trusted, string userName, string password,
                                   bool storeEncryptedPassword,
                                   SqlAuthenticationMethod authenticationMethod)
        {
            // Unlike the overload below, this constructor also sets AuthenticationMethod; both
            // overloads assign the remaining connection fields in the same way.
            ServerName = serverName;
            DatabaseName = dbName;
            TrustedConnection = trusted;
            Login = userName;
            Password = password;
            StoreEncryptedPassword = storeEncryptedPassword;
            AuthenticationMethod = authenticationMethod;
        }

        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="serverName">server name</param>
        /// <param name="dbName">database name</param>
        /// <param name="trusted">trusted connection</param>
        /// <param name="userName">login</param>
        /// <param name="password">password</param>
        /// <param name="storeEncryptedPassword">are passwords stored or not</param>
        public DiffDatabaseInfo(string serverName, string dbName, bool trusted, string userName, string password,
                                   bool storeEncryptedPassword)
        {
            ServerName = serverName;
            // This overload leaves AuthenticationMethod at its default.
            DatabaseName = dbName;
            TrustedConnection = trusted;
            Login = userName;
            Password = password;
            StoreEncryptedPassword = storeEncryptedPassword;
        }

        /// <summary>
        /// it's Azure database
        /// </summary>
        public bool IsAzure { get; set; }

        /// <summary>
        /// it's Amazon database
        /// </summary>
        public bool IsAmazon { get; set; }

        /// <summary>
        /// Snapshot backup files
        /// </summary>
        public string[] BackupFiles { get; set; }

        /// <summary>
        /// Backup files
        /// </summary>
        public DiffBackupFileCollection BackupInfo { get; set; } = new DiffBackupFileCollection();

        /// <summary>
        /// Get the first backup file name
        /// </summary>
        /// <param name="dbi">database info object</param>
        public static string GetFirstBackupName(DiffDatabaseInfo dbi)
        {
            // A name is returned only for backup sources; every other kind gets an empty string.
            if (dbi.DiffSourceType == DiffDataSourceType.Backup)
            {
                // BackupFiles takes priority over BackupInfo. The loop returns on its first item,
                // so only the first entry the collection enumerates is used, and an empty
                // collection falls through to the empty string.
                if (dbi.BackupFiles != null && dbi.BackupFiles.Length > 0)
                {
                    return dbi.BackupFiles[0];
                }
                if (dbi.BackupInfo != null && dbi.BackupInfo.Count > 0)
                {
                    foreach (DiffBackupFile backupFile in dbi.BackupInfo)
                    {
                        return backupFile.FilePath;
                    }
                }
            }
            return String.Empty;
        }

        /// <summary>
        /// Get DB name
        /// </summary>
        /// <param name="dbi">database info object</param>
        public string GetDisplayName(DiffDatabaseInfo dbi)
        {
            // An instance method that reads only its argument; DatasourceDisplayName passes this
            // object in.
            string name;
            switch (dbi.DiffSourceType)
            {
                case DiffDataSourceType.Database:
                    {
                        name = dbi.DatabaseName;
                        break;
                    }
                case DiffDataSourceType.Snapshot:
                    {
                        name = dbi.SnapshotFilename;
                        break;
                    }
                case DiffDataSourceType.ScriptFolder:
                    {
                        name = dbi.LocalScriptPath;
                        break;
                    }
                case DiffDataSourceType.SourceControl:
                    {
                        // The Perforce check ignores case, so "Perforce" and "PERFORCE" both pair
                        // Server with Depot, while every other type pairs Server with Repository.
                        if (dbi.SourceControlType.Equals("perforce", StringComparison.InvariantCultureIgnoreCase))
                        {
                            name = dbi.Server + "/" + dbi.Depot;
                        }
                        else
                        {
                            name = dbi.Server + "/" + dbi.Repository;
                        }
                        // This collapses a doubled separator from the join. For example, Server
                        // "srv" and Repository "/repo" give "srv//repo", which becomes "srv/repo".
                        name = name.Replace("//", "/");
                        break;
                    }
                case DiffDataSourceType.Backup:
                    {
                        // Falls back to DatabaseName when neither BackupFiles nor BackupInfo
                        // yields a file path.
                        name = GetFirstBackupName(dbi);
                        if (string.IsNullOrEmpty(name))
                        {
                            name = dbi.DatabaseName;
                        }
                        break;
                    }
                default:
                    name = string.Empty;
                    break;
            }
            return name;
        }


        /// <summary>
        /// Builds a short name suited to file names, which differs from the display name: script
        /// folders give only their last folder name, and source control gives a flattened project
        /// path rather than the server.
        /// </summary>
        private static string GetDatasourceFriendlyName(DiffDatabaseInfo dbi)
        {
            var displayName = string.Empty;
            switch (dbi.DiffSourceType)
            {
                case DiffDataSourceType.Database:
                    {
                        displayName = dbi.DatabaseName;
                        break;
                    }
                case DiffDataSourceType.Snapshot:
                    {
                        displayName = dbi.SnapshotFilename;
                        break;
                    }
                case DiffDataSourceType.SourceControl:
                    {
                        // Project paths of three or more characters are flattened. For example,
                        // "$/proj/db" loses "$/" to become "proj/db", then "proj_db". Shorter
                        // paths, such as "$/", fall back to the repository.
                        if (!string.IsNullOrEmpty(dbi.ProjectPath) && dbi.ProjectPath.Length > 2)
                        {
                            displayName = dbi.ProjectPath.
                                Replace("$/", string.Empty).
                                Replace("$", string.Empty).
                                Replace("/", "_").
                                Replace("\\", "_");
                        }
                        else
                        {
                            if (!string.IsNullOrEmpty(dbi.Repository))
                            {
                                // Uses the text after the last '/'; for example, "org/repo" gives
                                // "repo", and a repository ending in '/' gives an empty name.
                                var tmp = dbi.Repository.Split('/');
                                if (tmp != null && tmp.Length > 0)
                                {
                                    displayName = tmp[tmp.Length - 1];
                                }
                            }
                        }
                    }
                    break;
                case DiffDataSourceType.ScriptFolder:
                    {
                        // DirectoryInfo.Name is the last path component, so "C:\scripts\db" gives
                        // "db".
                        var di = new DirectoryInfo(dbi.LocalScriptPath);
                        displayName = di.Name;
                        break;
                    }
                case DiffDataSourceType.Backup:
                    {
                        // Uses the collection's DatabaseName rather than a file path, unlike
                        // GetDisplayName for backups.
                        displayName = dbi.BackupInfo.DatabaseName;
                        break;
                    }
            }
            return displayName;
        }

        /// <summary>
        /// Get friendly name
        /// </summary>
        public string DatasourceFileFriendlyName => GetDatasourceFriendlyName(this);

        /// <summary>
        /// TFS policy checked
        /// </summary>
        public bool TfsPolicyChecked { get; set; }

        /// <summary>
        /// Server name
        /// </summary>
        public string Server { get; set; }

        /// <summary>
        /// login using for source control server
        /// </summary>
        public string UserName { get; set; }

        /// <summary>
        /// path to the key pair
        /// </summary>
        public string KeyPairPath { get; set; }

        /// <summary>
        /// passphrase
        /// </summary>
        public string Passphrase { get; set; }

        /// <summary>
        /// Repository
        /// </summary>
        public string Repository { get; set; }

        /// <summary>
        /// Branch
        /// </summary>
        public string Branch { get; set; }

        /// <summary>
        /// Project path
        /// </summary>
        public string ProjectPath { get; set; }

        /// <summary>
        /// Label
        /// </summary>
        public string Label { get; set; }

        /// <summary>
        /// Auxiliary project path
        /// </summary>
        public string AuxProjectPath { get; set; }

        /// <summary>
        /// repository type 
        /// </summary>
        public RepositoryType RepositoryType { get; set; }
        /// <summary>
        /// working folder
        /// </summary>
        public string WorkingFolder { get; set; }

        /// <summary>
        /// folder with last changes
        /// </summary>
        public string LastChangesFolder { get; set; }

        /// <summary>
        /// source control folder
        /// </summary>
        public string SourceControlFolder { get; set; }

        /// <summary>
        /// Custom scripts folder location network path
        /// </summary>
        public string CustomScriptsFolderLocation { get; set; }

        /// <summary>
        /// perforce depot
        /// </summary>
        public string Depot { get; set; }

        /// <summary>
        /// perforce workspace
        /// </summary>
        public string Workspace { get; set; }

        #region ISCConnectionInfo members

        string ISCConnectionInfo.ConnectionString
        {
            get
            {
                // A new ScConnectionInfo is built from this object, IsAzure and IsAmazon on every
                // read, so the string always reflects the current settings.
                var sci = new ScConnectionInfo();
                sci.Init(this, IsAzure, IsAmazon);
                return sci.ConnectionString;
            }
        }

        /// <summary>
        /// This explicit getter has no setter and returns the public DatabaseForSysObjects
        /// field through the interface.
        /// </summary>
        string ISCConnectionInfo.DatabaseForSysObjects => DatabaseForSysObjects;

        /// <summary>
        /// Likewise returns the public BackupInfo property; reading through the interface
        /// gives the collection set on the object.
        /// </summary>
        DiffBackupFileCollection IBackupDatasource.BackupInfo => BackupInfo;

        /// <summary>
        /// source control type
        /// </summary>
        public string SourceControlType { get; set; } = string.Empty;

        /// <summary>
        /// Defaults to true until InitSC copies a value from another source.
        /// </summary>
        public bool IsNative { get; set; } = true;

        /// <summary>
        /// Implemented explicitly so that the interface's read-write Password maps onto the
        /// inherited Password property.
        /// </summary>
        string ISCConnectionInfo.Password
        {
            get => Password;
            set => Password = value;
        }

        bool ISCConnectionInfo.StoreEncryptedPassword
        {
            get => StoreEncryptedPassword;
            set => StoreEncryptedPassword = value;
        }

        /// <summary>
        /// database model
        /// </summary>
        public DatabaseModel DatabaseModel { get; set; } = DatabaseModel.SQL;

        #endregion

        /// <summary>
        /// default collation
        /// </summary>
        public string DefaultCollation { get; set; } = Collations.DefaultCollation;

        /// <summary>
        /// compatibility level
        /// </summary>
        public ScriptCompatibilityLevel CompatibilityLevel { get; set; } = ScriptCompatibilityLevel.SQL140orLater;
    }
}
