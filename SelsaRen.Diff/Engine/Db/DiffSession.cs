/*
 * Holds the settings for one side of a schema comparison: a live database, a snapshot, a script
 * folder, a source control repository or a backup set. The class extends CurrentSession for the
 * database connection fields and forwards every source control field to one ScConnectionInfo
 * instance that it owns. DiffSourceType decides which members are in force; for example,
 * LocalScriptPath reads and writes the source control working folder when the type is
 * SourceControl and a plain field otherwise. Static helpers build display and file-friendly names,
 * compare two sessions, and round-trip settings through XML attributes. GetXmlString writes those
 * attributes and ParseDatabaseInfoXml reads them back, with password attributes encrypted on write
 * and decrypted with a fallback on read.
 */
using System;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using SelsaRen.Common.Db;
using SelsaRen.Common.Scripting;
using SelsaRen.Common.SC;
using SelsaRen.Diff.Engine;
using SelsaRen.Diff.Engine.Helper;
using SelsaRen.Common.UI;
using SelsaRen.Engine.Base.Objects.SC;

namespace SelsaRen.Diff.Engine.Db
{
    /// <summary>
    /// Database fields live in the base class, and source control fields live in r_scConnection, so
    /// a session carries the fields of every source type at once even though only those of
    /// DiffSourceType are used.
    /// </summary>
    public class DiffSession : CurrentSession, IDiffDatabaseInfo
    {
        /// <summary>
        /// Only TrustedConnection is set here; the field initializers below give a Database source
        /// type, an empty script path and the SQLServer2017 compatibility level.
        /// </summary>
        public DiffSession() => TrustedConnection = true;

        /// <summary>
        /// Copies another session through Clone, which copies the base database fields first and
        /// then only the members that belong to the source's DiffSourceType.
        /// </summary>
        public DiffSession(IDiffDatabaseInfo dbInfo) => Clone(dbInfo);

        /// <summary>
        /// Initializes a new instance of the DiffSession class.
        /// </summary>
        /// <param name="serverName"></param>
        /// <param name="dbName"></param>
        /// <param name="trusted"></param>
        /// <param name="userName"></param>
        /// <param name="password"></param>
        /// <param name="storeEncryptedPassword"></param>
        /// <param name="authenticationMethod"></param>
        public DiffSession(string serverName, string dbName, bool trusted, string userName, string password, bool storeEncryptedPassword, SqlAuthenticationMethod authenticationMethod) : base(serverName, dbName, trusted, userName, password, authenticationMethod, true) => StoreEncryptedPassword = storeEncryptedPassword;

        /// <summary>
        /// Initializes a new instance of the DiffSession class
        /// instance on a specified server and database with an option to store an encrypted password.
        /// </summary>
        /// <param name="serverName"></param>
        /// <param name="dbName"></param>
        /// <param name="trusted"></param>
        /// <param name="userName"></param>
        /// <param name="password"></param>
        /// <param name="storeEncryptedPassword"></param>
        public DiffSession(string serverName, string dbName, bool trusted, string userName, string password, bool storeEncryptedPassword) : base(serverName, dbName,trusted, userName, password, storeEncryptedPassword)
        {

        }

        /// <summary>
        /// Data source
        /// </summary>
        public DiffDataSourceType DiffSourceType
        {
            get => sourceType;
            // Keeps the base SourceType in step with this richer enum. Database and Snapshot map
            // one to one, and every other value, including ScriptFolder, SourceControl and Backup,
            // maps to DacPac on the base class.
            set
            {
                sourceType = value;
                if (value == DiffDataSourceType.Database)
                    SourceType = DataSourceType.Database;
                else if (value == DiffDataSourceType.Snapshot)
                    SourceType = DataSourceType.Snapshot;
                else
                    SourceType = DataSourceType.DacPac;
            }
        }

        /// <summary>
        /// Source control connection information.
        /// </summary>
        public ScConnectionInfo ScConnectionInfo { get { return r_scConnection; } }

		/// <summary>
		/// Builds the folder where scripts live on disk. For Git or Mercurial (a case-sensitive
		/// substring match on the type name), the normalized project path is appended to the
		/// working folder. For example, WorkingFolder "C:\repo\" and ProjectPath "$/db/scripts/"
		/// become "$\db\scripts\", then "db\scripts", giving "C:\repo\db\scripts". Any other source
		/// control type returns WorkingFolder unchanged.
		/// </summary>
		internal static string GetWorkingFolder(ISCConnectionInfo sc)
		{
			string srcControlType = sc.SourceControlType;
			if (srcControlType.Contains("Git") || srcControlType.Contains("Mercurial"))
			{
				string pp = sc.ProjectPath.Trim();
				// Slashes are converted before trimming so that a trailing "/" is removed by
				// TrimEnd. The '$' is trimmed before the leading separator so that a "$/" prefix
				// disappears completely.
				pp = pp.Replace("/", "\\");
				pp = pp.TrimEnd('\\');
				pp = pp.TrimStart('$');
				pp = pp.TrimStart('\\');
				// A project path that trims to empty means the repository root, so the working
				// folder is returned as is, without an added separator.
				if (string.IsNullOrEmpty(pp))
				{
					return sc.WorkingFolder;
				}
				return sc.WorkingFolder.TrimEnd('\\') + "\\" + pp;
			}
			return sc.WorkingFolder;
		}

        /// <summary>
        /// Instance form used by LocalScriptPath; it resolves the folder from the session's own
        /// connection.
        /// </summary>
        internal string GetWorkingFolder()
        {
			return GetWorkingFolder(r_scConnection);
        }

        /// <summary>
        /// Reverses GetWorkingFolder: it strips the normalized project path from the end of a full
        /// path so that only the working folder is stored. For example, "C:\repo\db\scripts" with
        /// ProjectPath "db/scripts" gives "C:\repo\"; the leftover separator does no harm because
        /// GetWorkingFolder trims it before joining. If the path does not end with the project
        /// path, the trimmed input is returned unchanged.
        /// </summary>
        internal string TrimWorkingFolder(string fw)
        {
			// A null input becomes an empty string here, so the checks below never see null.
			fw = TrimValue(fw);
			string srcControlType = r_scConnection.SourceControlType;
			if (srcControlType.Contains("Git") || srcControlType.Contains("Mercurial"))
			{
				string pp = r_scConnection.ProjectPath.Trim();
				pp = pp.Replace("/", "\\");
				pp = pp.TrimEnd('\\');
				pp = pp.TrimStart('$');
				pp = pp.TrimStart('\\');
				if (!string.IsNullOrEmpty(pp))
				{
					if (fw.EndsWith(pp))
					{
						return fw.Substring(0, fw.Length - pp.Length);
					}
				}
			}
			return fw;
        }

        /// <summary>
        /// For SourceControl sources, the setter stores the path with its project path suffix
        /// trimmed, and the getter adds the suffix back. Assigning "C:\repo\db\scripts" therefore
        /// reads back as the same path, with separators normalized to backslashes. For other source
        /// types it is a trimmed plain field.
        /// </summary>
        public string LocalScriptPath
        {
            get
            {
                if (DiffDataSourceType.SourceControl == DiffSourceType)
                {
                    return GetWorkingFolder();
                }
                return localScriptPath;
            }

            set
            {
                if (DiffDataSourceType.SourceControl == DiffSourceType)
                {
                    r_scConnection.WorkingFolder = TrimWorkingFolder(value);
                }
                else
                {
                    localScriptPath = TrimValue(value);
                }
            }
        }
        
        public string DefaultCollation
        {
            get
            {
                // A null or empty stored value reads back as Collations.DefaultCollation, so
                // clearing the property restores the default rather than exposing an empty string.
                if (string.IsNullOrEmpty(defaultCollation))
                {
                    return Collations.DefaultCollation;
                }
                return defaultCollation;
            }
            set => defaultCollation = value;
        }
        
        public ScriptCompatibilityLevel CompatibilityLevel
        {
            get => compatibilityLevel;
            set => compatibilityLevel = value;
        }

        /// <summary>
        /// Trims the value and turns null into an empty string; LocalScriptPath and
        /// TrimWorkingFolder depend on this so that they never store or inspect null.
        /// </summary>
        private static string TrimValue(string text)
        {
            if (text == null)
            {
                return string.Empty;
            }
            return text.Trim();
        }

        /// <summary>
        /// Backed by its own field, not by r_scConnection; the
        /// ISCConnectionInfo.StoreEncryptedPassword property reads the connection instead, so the
        /// two values can differ.
        /// </summary>
        public bool SourceControlStoreEncryptedPassword
        {
            get => sourceControlStoreEncryptedPassword;
            set => sourceControlStoreEncryptedPassword = value;
        }

        /// <summary>
        /// The order matters. The base database fields are copied first, then DiffSourceType is
        /// set, because the LocalScriptPath setter used below branches on the type that is already
        /// set. Each branch then copies only the members of that source type and returns.
        /// </summary>
        public void Clone(IDiffDatabaseInfo dbInfo)
        {
            Clone((IDatabaseInfo)dbInfo);
            DiffSourceType = dbInfo.DiffSourceType;
            if (dbInfo.DiffSourceType == DiffDataSourceType.ScriptFolder)
            {
                // The type is already ScriptFolder at this point, so the setter writes the plain
                // field rather than the source control working folder.
                LocalScriptPath = ((IScriptFolderDatasource)dbInfo).LocalScriptPath;
                DefaultCollation = ((IScriptFolderDatasource)dbInfo).DefaultCollation;
                CompatibilityLevel = ((IScriptFolderDatasource)dbInfo).CompatibilityLevel;
                return;
            }
            if (DiffDataSourceType.Backup == dbInfo.DiffSourceType)
            {
                // Stores the result of BackupInfo.Clone() rather than the source's collection
                // object itself.
                m_backupInfo = ((IBackupDatasource)dbInfo).BackupInfo.Clone() as DiffBackupFileCollection;
                return;
            }
            if (DiffDataSourceType.SourceControl == dbInfo.DiffSourceType)
            {
                // Init receives this session's IsAzure and IsAmazon flags. The LocalScriptPath
                // setter trims against r_scConnection's current type and project path, so it has
                // to run after Init.
                r_scConnection.Init((ISCConnectionInfo)dbInfo, IsAzure, IsAmazon);
                LocalScriptPath = ((ISCConnectionInfo)dbInfo).WorkingFolder;
                DatabaseName = ((IDatabaseInfo)dbInfo).DatabaseName;
                DefaultCollation = ((IScriptFolderDatasource)dbInfo).DefaultCollation;
                CompatibilityLevel = ((IScriptFolderDatasource)dbInfo).CompatibilityLevel;
                return;
            }
            // For Database, Snapshot and any other type, leftover source control settings are
            // cleared before the database fields are copied again through the interface.
            r_scConnection.Reset();
            ((IDatabaseInfo)this).Clone((IDatabaseInfo)dbInfo);
        }

        public string DatasourceDisplayName => GetDisplayName(this);

        public string DatasourceFileFriendlyName => GetDatasourceFriendlyName(this);

        public static void ValidateSettings(ISCConnectionInfo ci)
        {
        }


        /// <summary>
        /// Validates all settings of underlying SC connection
        /// </summary>
        public void ValidateSettings()
        {
			if (DiffDataSourceType.SourceControl == DiffSourceType)
			{
				ValidateSettings(this);
			}
        }


        /// <summary>
        /// Returns a "centered" description for backup, sc or script folder sessions
        /// </summary>
        /// <param name="dbi"></param>
        /// <returns></returns>
        public static string GetDisplayName(IDiffDatabaseInfo dbi)
        {
            string ret;

            // Picks the one field that identifies the source to a user; any type not listed, such
            // as DacPac, yields an empty string.
            switch (dbi.DiffSourceType)
            {
                case DiffDataSourceType.Database:
                    ret = dbi.DatabaseName;
                    break;

                case DiffDataSourceType.Snapshot:
                    ret = dbi.SnapshotFilename;
                    break;

                case DiffDataSourceType.ScriptFolder:
                    ret = ((IScriptFolderDatasource)dbi).LocalScriptPath;
                    break;

				case DiffDataSourceType.SourceControl:
					// Perforce is matched case-insensitively and identifies its source by Depot;
					// every other source control type uses Repository.
					if (dbi.SourceControlType.Equals("perforce", StringComparison.InvariantCultureIgnoreCase))
					{
						ret = dbi.Server + "/" + dbi.Depot;
					}
					else
					{
						ret = dbi.Server + "/" + dbi.Repository;
					}
					// Collapses the double slash left when Server ends with "/", for example
					// "host/" and "repo" joined into "host//repo" becomes "host/repo".
					ret = ret.Replace("//", "/");
					break;

                case DiffDataSourceType.Backup:
                    // Falls back to DatabaseName when the backup set lists no file.
                    ret = GetFirstBackupName(dbi);
                    if (string.IsNullOrEmpty(ret))
                    {
                        ret = dbi.DatabaseName;
                    }
                    break;

                default:
                    ret = string.Empty;
                    break;
            }
            return ret;
        }

        /// <summary>
        /// Prefers the BackupFiles array and otherwise takes the first entry of BackupInfo; the
        /// loop returns on its first pass, so it acts as "first or nothing". Non-backup sources,
        /// and backups with neither list filled, yield an empty string.
        /// </summary>
        public static string GetFirstBackupName(IDiffDatabaseInfo dbi)
        {
            if (dbi.DiffSourceType == DiffDataSourceType.Backup)
            {
                if (dbi.BackupFiles != null && dbi.BackupFiles.Length > 0)
                {
                    return dbi.BackupFiles[0];
                }
                if (dbi.BackupInfo != null && dbi.BackupInfo.Count > 0)
                {
                    foreach (DiffBackupFile bfi in dbi.BackupInfo)
                    {
                        return bfi.FilePath;
                    }
                }
            }
            return string.Empty;
        }


        /// <summary>
        /// Builds a short name that is suitable for a file name. Any source type not listed, such
        /// as DacPac, yields an empty string.
        /// </summary>
        private static string GetDatasourceFriendlyName(IDiffDatabaseInfo dbi)
        {
            string ret = string.Empty;

            switch (dbi.DiffSourceType)
            {
                case DiffDataSourceType.Database:
                    ret = dbi.DatabaseName;
                    break;

                case DiffDataSourceType.Snapshot:
                    ret = dbi.SnapshotFilename;
                    break;

                case DiffDataSourceType.SourceControl:
                    // Only project paths longer than two characters are used, so a bare "$/" falls
                    // through to the repository name. For example, "$/Db/Main" becomes "Db/Main"
                    // and then "Db_Main".
                    if (!string.IsNullOrEmpty(dbi.ProjectPath) && dbi.ProjectPath.Length > 2)
                    {
                        ret = dbi.ProjectPath.Replace("$/", string.Empty).Replace("$", string.Empty).Replace("/", "_").Replace("\\", "_");
                    }
                    else if (!string.IsNullOrEmpty(dbi.Repository))
                    {
                        string[] tmp = dbi.Repository.Split('/');

                        if (tmp != null && tmp.Length > 0)
                        {
                            ret = tmp[tmp.Length - 1];
                        }
                    }
                    break;

                case DiffDataSourceType.ScriptFolder:
                    // DirectoryInfo.Name gives the last folder of the path, for example
                    // "C:\Scripts\Prod" gives "Prod".
                    ret = new DirectoryInfo(((IScriptFolderDatasource)dbi).LocalScriptPath).Name;
                    break;

                case DiffDataSourceType.Backup:
                    ret = ((IBackupDatasource)dbi).BackupInfo.DatabaseName;
                    break;
            }

            return ret;
        }

        /// <summary>
        /// Sessions of different source types are never equal. Snapshot files and script folders
        /// compare their paths ordinally and case-insensitively, source control uses
        /// AreScInfoEqual, and Database, Backup and any other type are delegated to
        /// Database.DbInfoAreEqual.
        /// </summary>
        internal static bool AreDbInfoEqual(IDiffDatabaseInfo db1, IDiffDatabaseInfo db2)
        {
            if (db1.DiffSourceType != db2.DiffSourceType)
            {
                return false;
            }

            switch (db1.DiffSourceType)
            {
                case DiffDataSourceType.Snapshot:
                    {
                        return string.Compare(db1.SnapshotFilename, db2.SnapshotFilename, StringComparison.OrdinalIgnoreCase) == 0;
                    }

                case DiffDataSourceType.ScriptFolder:
                    {
                        return string.Compare(((IScriptFolderDatasource)db1).LocalScriptPath, ((IScriptFolderDatasource)db2).LocalScriptPath, StringComparison.OrdinalIgnoreCase) == 0;
                    }

                case DiffDataSourceType.SourceControl:
                    {
                        return AreScInfoEqual(db1, db2);
                    }

                default:
                    {
                        return Database.DbInfoAreEqual(db1, db2);
                    }
            }
        }

        /// <summary>
        /// All fields are compared ordinally and are case-sensitive. The working folder is not
        /// compared, so sessions that differ only in it are equal.
        /// </summary>
        internal static bool AreScInfoEqual(ISCConnectionInfo c1, ISCConnectionInfo c2)
        {
            // IsNative is compared first because the last check picks between Password and
            // AuxProjectPath using c1's flag alone, and that choice is valid only when both flags
            // agree.
            if (c1.IsNative != c2.IsNative)
            {
                return false;
            }

            if (string.Compare(c1.SourceControlType, c2.SourceControlType, StringComparison.Ordinal) != 0)
            {
                return false;
            }

            if (string.Compare(c1.Server, c2.Server, StringComparison.Ordinal) != 0)
            {
                return false;
            }

            if (string.Compare(c1.Label, c2.Label, StringComparison.Ordinal) != 0)
            {
                return false;
            }

            if (string.Compare(c1.Repository, c2.Repository, StringComparison.Ordinal) != 0)
            {
                return false;
            }

            if (string.Compare(c1.ProjectPath, c2.ProjectPath, StringComparison.Ordinal) != 0)
            {
                return false;
            }

            if (string.Compare(c1.UserName, c2.UserName, StringComparison.Ordinal) != 0)
            {
                return false;
            }

            if (string.Compare(c1.Depot, c2.Depot, StringComparison.Ordinal) != 0)
            {
                return false;
            }

            if (string.Compare(c1.Workspace, c2.Workspace, StringComparison.Ordinal) != 0)
            {
                return false;
            }

            if (string.Compare(c1.Branch, c2.Branch, StringComparison.Ordinal) != 0)
            {
                return false;
            }

            if (c1.StoreEncryptedPassword != c2.StoreEncryptedPassword)
            {
                return false;
            }

            // Native drivers compare the password; non-native drivers compare AuxProjectPath
            // instead and ignore the password entirely.
            if (c1.IsNative)
            {
                if (string.Compare(c1.Password, c2.Password, StringComparison.Ordinal) != 0)
                {
                    return false;
                }
            }
            else
            {
                if (string.Compare(c1.AuxProjectPath, c2.AuxProjectPath, StringComparison.Ordinal) != 0)
                {
                    return false;
                }
            }
            return true;
        }

		/// <summary>
		/// Used by ParseServerVersion when the stored level cannot be parsed; the
		/// compatibilityLevel field is initialized to the same member.
		/// </summary>
		public const ScriptCompatibilityLevel DefaultCompatibilityLevel = ScriptCompatibilityLevel.SQLServer2017;

		private bool sourceControlStoreEncryptedPassword;
        private string defaultCollation;

        /// <summary>
        /// Owned for the whole life of the session and never replaced; Clone changes it in place
        /// through Init and Reset, and all source control properties forward to it.
        /// </summary>
        private readonly ScConnectionInfo r_scConnection = new ScConnectionInfo();
        #region ISCConnectionInfo Explicit interface implementation
        /// <summary>
        /// These explicit members are reachable only through an ISCConnectionInfo reference, such
        /// as the sci variable in ParseDatabaseInfoXml; each one reads or writes r_scConnection
        /// directly.
        /// </summary>
        string ISCConnectionInfo.CustomScriptsFolderLocation { get => r_scConnection.CustomScriptsFolderLocation; set => r_scConnection.CustomScriptsFolderLocation = value; }
        string ISCConnectionInfo.SourceControlType { get => r_scConnection.SourceControlType; set => r_scConnection.SourceControlType = value; }
        string ISCConnectionInfo.Server { get => r_scConnection.Server; set => r_scConnection.Server = value; }
        string ISCConnectionInfo.UserName { get => r_scConnection.UserName; set => r_scConnection.UserName = value; }
        string ISCConnectionInfo.Password { get => r_scConnection.Password; set => r_scConnection.Password = value; }
        string ISCConnectionInfo.Repository { get => r_scConnection.Repository; set => r_scConnection.Repository = value; }
        string ISCConnectionInfo.ProjectPath { get => r_scConnection.ProjectPath; set => r_scConnection.ProjectPath = value; }
        string ISCConnectionInfo.Label { get => r_scConnection.Label; set => r_scConnection.Label = value; }
        string ISCConnectionInfo.AuxProjectPath { get => r_scConnection.AuxProjectPath; set => r_scConnection.AuxProjectPath = value; }
        string ISCConnectionInfo.SourceControlFolder { get => r_scConnection.SourceControlFolder; set => r_scConnection.SourceControlFolder = value; }
        string ISCConnectionInfo.Depot { get => r_scConnection.Depot; set => r_scConnection.Depot = value; }
        string ISCConnectionInfo.Branch { get => r_scConnection.Branch; set => r_scConnection.Branch = value; }

        /// <summary>
        /// Gets or sets the Workspace.
        /// </summary>
        string ISCConnectionInfo.Workspace { get => r_scConnection.Workspace; set => r_scConnection.Workspace = value; }

        /// <summary>
        /// Gets or sets the ConnectionString.
        /// </summary>
        string ISCConnectionInfo.ConnectionString=> r_scConnection.ConnectionString;

        #endregion

        #region ISCConnection properties
        public string DatabaseForSysObjects { get; private set;}

        /// <summary>
        /// Forwards to r_scConnection; AreScInfoEqual, ParseDatabaseInfoXml and GetXmlString all
        /// branch on this flag to choose between the password and AuxProjectPath.
        /// </summary>
        public bool IsNative { get => r_scConnection.IsNative;set => r_scConnection.IsNative=value;}

        /// <summary>
        /// Database model.
        /// </summary>
        public DatabaseModel DatabaseModel 
        { 
            get => r_scConnection.DatabaseModel;
            set => r_scConnection.DatabaseModel = value;
        }

        /// <summary>
        /// Repository type.
        /// </summary>
        public RepositoryType RepositoryType 
        { 
            get => r_scConnection.RepositoryType;
            set => r_scConnection.RepositoryType = value;
        }

        /// <summary>
        /// Gets or sets the StoreEncryptedPassword.
        /// </summary>
        bool ISCConnectionInfo.StoreEncryptedPassword { get => r_scConnection.StoreEncryptedPassword; set => r_scConnection.StoreEncryptedPassword = value; }

        /// <summary>
        /// Gets or sets the WorkingFolder.
        /// </summary> 
        string ISCConnectionInfo.WorkingFolder { get => r_scConnection.WorkingFolder; set => r_scConnection.WorkingFolder = value; }

        /// <summary>
        /// Gets or sets the LastChangesFolder.
        /// </summary>
        public string LastChangesFolder { get; set; }
        #endregion

        /// <summary>
        /// Starts as an empty collection, so BackupInfo is non-null for a new session.
        /// </summary>
        private DiffBackupFileCollection m_backupInfo = new DiffBackupFileCollection();
        public BackupFileCollection BackupInfo
        {
            get { return m_backupInfo; }
            // The setter stores value.Clone() rather than the caller's object.
            set { m_backupInfo = value.Clone() as DiffBackupFileCollection; }
        }
        /// <summary>
        /// Default source type. Clone and ParseDatabaseInfoXml set it through the DiffSourceType
        /// property so that the base SourceType follows.
        /// </summary>
        private DiffDataSourceType sourceType = DiffDataSourceType.Database;
        private string localScriptPath = string.Empty;
        private ScriptCompatibilityLevel compatibilityLevel=ScriptCompatibilityLevel.SQLServer2017;

        /// <summary>
        /// Keeps the default decryption path, SelsaRen.Diff.DiffCommon.Crypto, by passing false for
        /// use192bitDecryption.
        /// </summary>
        public static void ParseDatabaseInfoXml(IDiffDatabaseInfo db, XmlElement el, bool loadPassword, bool processOnlyDbOptions)
        {
            ParseDatabaseInfoXml(db, el, loadPassword, processOnlyDbOptions, false);
        }

        /// <summary>
        /// Reads one saved database element into db. Connection and authentication attributes are
        /// always read, while the source type and its options are read only when
        /// processOnlyDbOptions is false. XmlElement.GetAttribute returns an empty string for a
        /// missing attribute, so absent text fields become "" rather than null.
        /// </summary>
        public static void ParseDatabaseInfoXml(IDiffDatabaseInfo db, XmlElement el, bool loadPassword, bool processOnlyDbOptions, bool use192bitDecryption)
        {
            IDatabaseInfo dbi = db;
            dbi.ServerName = el.GetAttribute("ServerName");
            dbi.Login = el.GetAttribute("Login");
            dbi.DatabaseName = el.GetAttribute("DatabaseName");
            dbi.SnapshotFilename = el.GetAttribute("SnapshotName");

            // Only the exact text "1" counts as true; a missing attribute gives false.
            dbi.StoreEncryptedPassword = (el.GetAttribute("StoreEncryptedPassword") == "1");

            // When the attribute is missing, an empty login is taken to mean integrated
            // authentication.
            if (el.HasAttribute("TrustedConnection"))
                dbi.TrustedConnection = el.GetAttribute("TrustedConnection") == "1";
            else
                dbi.TrustedConnection = string.IsNullOrEmpty(db.Login);

            #region Passwords

            if (el.HasAttribute("Password"))
            {
                if (loadPassword)
                {
                    // The password is cleared first so that a failed first decryption leaves it
                    // empty and triggers the second attempt; a stale value would otherwise skip
                    // the fallback. Errors from the first call are ignored, but the second call is
                    // outside the try, so its exceptions reach the caller.
                    dbi.Password = string.Empty;
					try
					{
						if (use192bitDecryption)
						{
							dbi.Password = Crypto2.DecryptMachineIndepended(el.GetAttribute("Password"));
						}
						else
						{
							dbi.Password = SelsaRen.Diff.DiffCommon.Crypto.DecryptMachineIndepended(el.GetAttribute("Password"));
						}
                    }
                    catch (Exception)
                    {
                    }

                    if (string.IsNullOrEmpty(dbi.Password))
                    {
                        if (use192bitDecryption)
                        {
                            dbi.Password = Crypto2.Decrypt(el.GetAttribute("Password"));
                        }
                        else
                        {
                            dbi.Password = SelsaRen.Diff.DiffCommon.Crypto.Decrypt(el.GetAttribute("Password"));
                        }
                    }
                }
            }
            #endregion

            if (el.HasAttribute("AuthenticationMethod"))
            {
                // Parsed case-insensitively; a value that names no member makes Enum.Parse throw.
                dbi.AuthenticationMethod =
                    (SqlAuthenticationMethod)Enum.Parse(typeof(SqlAuthenticationMethod),
                        el.GetAttribute("AuthenticationMethod"), true);
            }

            //Azure AD Interactive authentication
            if (el.HasAttribute("ClientId"))
                dbi.AzureInteractive.ClientId = el.GetAttribute("ClientId");

            if (el.HasAttribute("RedirectUrl"))
                dbi.AzureInteractive.RedirectUrl = el.GetAttribute("RedirectUrl");


           

            // When processOnlyDbOptions is true, parsing stops here, and the source type and all
            // source control fields keep their current values.
            if (!processOnlyDbOptions)
            {
                if (el.HasAttribute("SourceType"))
                {
                    // This parse is case-sensitive, unlike AuthenticationMethod, so a name in
                    // different casing throws.
                    db.DiffSourceType = (DiffDataSourceType)Enum.Parse(typeof(DiffDataSourceType),
                        el.GetAttribute("SourceType"));

                    if (DiffDataSourceType.Database == db.DiffSourceType)
                    {
                        // Each option is replaced only when its text parses, so a missing or
                        // malformed attribute keeps the current value; EncryptConnection is true
                        // only for 1.
                        uint to = 0;
                        if (uint.TryParse(el.GetAttribute("Timeout"), out to))
                            db.Timeout = to;

                        int exeTo = 0;
                        if (int.TryParse(el.GetAttribute("ExecutionTimeout"), out exeTo))
                            db.ExecutionTimeout = exeTo;

                        int encrypt = 0;
                        if (int.TryParse(el.GetAttribute("EncryptConnection"), out encrypt))
                            db.Encrypt = encrypt == 1;
                    }

                    if (DiffDataSourceType.Backup == db.DiffSourceType)
                    {
                        // A backup element keeps its files as child XML, which the collection
                        // loads; the returned names fill BackupFiles. The method then returns, so
                        // source control attributes are never read for backups.
                        db.BackupFiles = db.BackupInfo.LoadFromXmlString(el.InnerXml).ToArray<string>();
                        return;
                    }

                    // Stays false unless UseSourceControlIntegration is exactly "1"; a
                    // SourceControl type without it is turned into ScriptFolder further down.
                    bool useScInteg = false;

                    ISCConnectionInfo sci = db;

                    if (el.HasAttribute("UseSourceControlIntegration"))
                    {
                        useScInteg = el.GetAttribute("UseSourceControlIntegration") == "1";
                    }
                    // Source control attributes are read for every non-backup type, because
                    // GetXmlString writes them for every non-backup type whenever it writes more
                    // than the database options.
                    sci.SourceControlType = el.GetAttribute("SourceControlType");

                    string lsp = el.GetAttribute("LocalScriptPath");
                    sci.Label = el.GetAttribute("SourceControlLabel");
                    sci.ProjectPath = el.GetAttribute("SourceControlProject");
                    sci.Repository = el.GetAttribute("SourceControlRepository");
                    sci.Server = el.GetAttribute("SourceControlServer");
                    sci.UserName = el.GetAttribute("SourceControlUser");
                    if (el.HasAttribute("SourceControlDepot"))
                    {
                        sci.Depot = el.GetAttribute("SourceControlDepot");
                    }
                    if (el.HasAttribute("SourceControlWorkspace"))
                    {
                        sci.Workspace = el.GetAttribute("SourceControlWorkspace");
                    }
                    // An attribute that is present but empty becomes "master", while a missing
                    // attribute leaves Branch unchanged.
                    if (el.HasAttribute("SourceControlBranch"))
                    {
                        sci.Branch = el.GetAttribute("SourceControlBranch");
                        if (string.IsNullOrEmpty(sci.Branch))
                        {
                            sci.Branch = "master";
                        }
                    }

                    if (el.HasAttribute("SourceControlRepositoryType"))
                    {
                        // Case-sensitive parse; a value that names no member throws.
                        sci.RepositoryType =
                            (RepositoryType)
                                Enum.Parse(typeof (RepositoryType),
                                    el.GetAttribute("SourceControlRepositoryType").ToString());
                    }

                   

                    if (el.HasAttribute("SourceControlKeyPairPath"))
                    {
                        sci.KeyPairPath = el.GetAttribute("SourceControlKeyPairPath");
                    }


                    if (el.HasAttribute("SourceControlPassphrase"))
                    {
                        // Uses the same two-step decryption as the database password, but it runs
                        // regardless of loadPassword, and Passphrase is not cleared before the
                        // first attempt.
                        try
                        {
                            if (use192bitDecryption)
                            {
                                sci.Passphrase = Crypto2.DecryptMachineIndepended(el.GetAttribute("SourceControlPassphrase"));
                            }
                            else
                            {
                                sci.Passphrase = SelsaRen.Diff.DiffCommon.Crypto.DecryptMachineIndepended(el.GetAttribute("SourceControlPassphrase"));
                            }
                        }
                        catch (Exception)
                        {
                        }
                        if (string.IsNullOrEmpty(sci.Passphrase))
                        {
                            if (use192bitDecryption)
                            {
                                sci.Passphrase = Crypto2.Decrypt(el.GetAttribute("SourceControlPassphrase"));
                            }
                            else
                            {
                                sci.Passphrase = SelsaRen.Diff.DiffCommon.Crypto.Decrypt(el.GetAttribute("SourceControlPassphrase"));
                            }
                        }
                    }

                    // With the flag attribute present, the password is decrypted only when the
                    // flag is "1" and loadPassword is true; a flag of "0" leaves Password
                    // untouched. With the flag missing, SourceControlPassword is taken as plain
                    // text (empty if absent), and storing is turned off.
                    if (el.HasAttribute("SourceControlStoreEncryptedPassword"))
                    {
                        sci.StoreEncryptedPassword = el.GetAttribute("SourceControlStoreEncryptedPassword") == "1";

                        if (el.HasAttribute("SourceControlPassword"))
                        {
                            if (sci.StoreEncryptedPassword)
                            {
                                if (loadPassword)
                                {
                                    sci.Password = string.Empty;
                                    try
                                    {
                                        if (use192bitDecryption)
                                        {
                                            sci.Password = Crypto2.DecryptMachineIndepended(el.GetAttribute("SourceControlPassword"));
                                        }
                                        else
                                        {
                                            sci.Password = SelsaRen.Diff.DiffCommon.Crypto.DecryptMachineIndepended(el.GetAttribute("SourceControlPassword"));
                                        }
                                    }
                                    catch (Exception)
                                    {
                                    }
                                    if (string.IsNullOrEmpty(sci.Password))
                                    {
                                        if (use192bitDecryption)
                                        {
                                            sci.Password = Crypto2.Decrypt(el.GetAttribute("SourceControlPassword"));
                                        }
                                        else
                                        {
                                            sci.Password = SelsaRen.Diff.DiffCommon.Crypto.Decrypt(el.GetAttribute("SourceControlPassword"));
                                        }
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        sci.Password = el.GetAttribute("SourceControlPassword");
                        sci.StoreEncryptedPassword = false;
                    }

                    // Without the integration flag, a saved SourceControl entry is treated as a
                    // plain script folder that uses the same LocalScriptPath.
                    if (DiffDataSourceType.SourceControl == db.DiffSourceType)
                    {
                        if (!useScInteg)
                        {
                            db.DiffSourceType = DiffDataSourceType.ScriptFolder;
                        }
                    }

                    if (DiffDataSourceType.SourceControl == db.DiffSourceType)
                    {
                        // Only for source control does the script path become the working folder.
                        // The saved path includes the project path, which is trimmed before storing.
                        sci.WorkingFolder = db is DiffSession ds ? ds.TrimWorkingFolder(lsp) : lsp;
                        // A missing NativeDriver attribute means the native driver.
                        if (el.HasAttribute("NativeDriver"))
                        {
                            sci.IsNative = el.GetAttribute("NativeDriver") == "1";
                        }
                        else
                        {
                            sci.IsNative = true;
                        }
                        // AuxProjectPath is read only for non-native drivers, matching what
                        // GetXmlString writes and what AreScInfoEqual compares.
                        if (!((ISCConnectionInfo)db).IsNative)
                        {
                            sci.AuxProjectPath = el.GetAttribute("AuxProjectPath");
                        }

                        db.ValidateSettings();
                    }
                    else if (DiffDataSourceType.ScriptFolder == db.DiffSourceType)
                    {
                        ((IScriptFolderDatasource)db).LocalScriptPath = lsp;
                    }

                    // Collation and compatibility level apply only to script-based sources. A
                    // missing CompatibilityLevel is an empty string, which ParseServerVersion
                    // turns into the default.
                    switch (db.DiffSourceType)
                    {
                        case DiffDataSourceType.SourceControl:
                        case DiffDataSourceType.ScriptFolder:
                        {
                            ((IScriptFolderDatasource) db).DefaultCollation = el.GetAttribute("DefaultCollation");
                            ((IScriptFolderDatasource) db).CompatibilityLevel =
                                ParseServerVersion(el.GetAttribute("CompatibilityLevel"));
                            break;
                        }
                    }
                }
                else
                {
                    if (String.IsNullOrEmpty(dbi.SnapshotFilename))
                    {
                        db.DiffSourceType = DiffDataSourceType.Database;
                    }
                    else
                    {
                        db.DiffSourceType = DiffDataSourceType.Snapshot;
                    }
                }
            }
        }

        /// <summary>
        /// Accepts member names case-insensitively or numeric text such as the integer that
        /// GetXmlString writes; numeric text parses even when no member has that number. Null,
        /// empty or unknown names throw an ArgumentException subtype and fall back to
        /// DefaultCompatibilityLevel.
        /// </summary>
        private static ScriptCompatibilityLevel ParseServerVersion(string s)
        {
            try
            {
                return (ScriptCompatibilityLevel)Enum.Parse(typeof(ScriptCompatibilityLevel), s, true);
            }
            catch (ArgumentException)
            {
                return DefaultCompatibilityLevel;
            }
        }

        /// <summary>
        /// Return XML representation of session for the debug report
        /// </summary>
        /// <param name="db"></param>
        /// <returns></returns>
        internal static string GetXmlStringForErrorReport(IDiffDatabaseInfo db)
        {
            // Writes only the source type and its per-type options; no server name, login, path,
            // repository or password attribute is added. The element is named Datasource, not
            // Database.
            StringBuilder sb = new StringBuilder();

            sb.Append("<Datasource ");
            sb.AppendFormat("SourceType=\"{0}\" ", db.DiffSourceType);

            switch (db.DiffSourceType)
            {
                case DiffDataSourceType.Database:
                    {
                        sb.AppendFormat("Timeout=\"{0}\" ", db.Timeout);
                        sb.AppendFormat("ExecutionTimeout=\"{0}\" ", db.ExecutionTimeout);
                        sb.AppendFormat("EncryptConnection=\"{0}\" ", (db.Encrypt ? 1 : 0));
                        break;
                    }
                case DiffDataSourceType.SourceControl:
                case DiffDataSourceType.ScriptFolder:
                    {
                        sb.AppendFormat("DefaultCollation=\"{0}\" ", ((IScriptFolderDatasource)db).DefaultCollation);
                        sb.AppendFormat("CompatibilityLevel=\"{0}\" ", (int)((IScriptFolderDatasource)db).CompatibilityLevel);
                        break;
                    }
            }

            if(DiffDataSourceType.SourceControl == db.DiffSourceType)
            {
                sb.AppendFormat("SourceControlType=\"{0}\" ", XmlHelper.XmlEncode(((ISCConnectionInfo)db).SourceControlType));
                sb.AppendFormat("NativeDriver=\"{0}\" ", (((ISCConnectionInfo)db).IsNative ? "1" : "0"));
            }

            sb.Append("/>\r\n");

            return sb.ToString();
        }

        /// <summary>
        /// Serializes database into an XML string
        /// </summary>
        /// <param name="db">Database to serialize</param>
        /// <param name="index"></param>
        /// <param name="processOnlyDbOptions"></param>
        /// <param name="forceStorePassword"> </param>
        /// <returns>XML string</returns>
        public static string GetXmlString(IDiffDatabaseInfo db, int index, bool processOnlyDbOptions, bool forceStorePassword)
        {
            // Mirrors ParseDatabaseInfoXml: every attribute it reads is written here under the
            // same name, and passwords go through WritePassword.
            StringBuilder sb = new StringBuilder();
            IDatabaseInfo dbi = db;

            sb.Append("<Database ");
            // Passing -1 leaves out the Index attribute.
            if (index != -1)
            {
                sb.AppendFormat("Index=\"{0}\" ", index);
            }

            // Backup sources skip all connection and authentication attributes;
            // ParseDatabaseInfoXml would then read them as empty strings.
            if (DiffDataSourceType.Backup != db.DiffSourceType)
            {
                sb.AppendFormat("ServerName=\"{0}\" ", XmlHelper.XmlEncode(dbi.ServerName));
                sb.AppendFormat("Login=\"{0}\" ", XmlHelper.XmlEncode(dbi.Login));
                sb.AppendFormat("DatabaseName=\"{0}\" ", XmlHelper.XmlEncode(dbi.DatabaseName));
                sb.AppendFormat("SnapshotName=\"{0}\" ", XmlHelper.XmlEncode(dbi.SnapshotFilename));
                sb.AppendFormat("TrustedConnection=\"{0}\" ", dbi.TrustedConnection ? "1" : "0");
                
                
                // Only the database password honours forceStorePassword; both source control
                // secrets pass false.
                WritePassword(sb, "StoreEncryptedPassword", "Password", dbi.StoreEncryptedPassword, dbi.Password, forceStorePassword);
                sb.AppendFormat("AuthenticationMethod=\"{0}\" ", dbi.AuthenticationMethod);
                // The Azure pair is written only when both values are non-empty, so a half-filled
                // pair is dropped.
                if (dbi.AzureInteractive != null && !string.IsNullOrEmpty(dbi.AzureInteractive.ClientId) && !string.IsNullOrEmpty(dbi.AzureInteractive.RedirectUrl))
                {
                    sb.AppendFormat("ClientId=\"{0}\" ", XmlHelper.XmlEncode(dbi.AzureInteractive.ClientId));
                    sb.AppendFormat("RedirectUrl=\"{0}\" ", XmlHelper.XmlEncode(dbi.AzureInteractive.RedirectUrl));
                }
            }

            sb.AppendFormat("SourceType=\"{0}\" ", db.DiffSourceType);

            if (DiffDataSourceType.Database == db.DiffSourceType)
            {
                sb.AppendFormat("Timeout=\"{0}\" ", db.Timeout);
                sb.AppendFormat("ExecutionTimeout=\"{0}\" ", db.ExecutionTimeout);
                sb.AppendFormat("EncryptConnection=\"{0}\" ", (db.Encrypt ? 1 : 0));
            }

            // Backups close with an explicit end tag because their file list is written as child
            // XML, which ParseDatabaseInfoXml reads back through InnerXml.
            if (DiffDataSourceType.Backup == db.DiffSourceType)
            {
                sb.Append(" >");
                sb.Append(db.BackupInfo.GetXmlString());
                sb.Append("</Database>");
                return sb.ToString();
            }
            // Same cut-off as in ParseDatabaseInfoXml, so a database-only string round-trips
            // without touching source fields.
            if (!processOnlyDbOptions)
            {
                // For SourceControl this is the combined working folder plus project path from the
                // getter; ParseDatabaseInfoXml trims the project path off again through
                // TrimWorkingFolder.
                sb.AppendFormat("LocalScriptPath=\"{0}\" ", XmlHelper.XmlEncode(((IScriptFolderDatasource)db).LocalScriptPath));

                switch (db.DiffSourceType)
                {
                    case DiffDataSourceType.SourceControl:
                    case DiffDataSourceType.ScriptFolder:
                        {
                            sb.AppendFormat("DefaultCollation=\"{0}\" ", ((IScriptFolderDatasource)db).DefaultCollation);
                            sb.AppendFormat("CompatibilityLevel=\"{0}\" ", (int)((IScriptFolderDatasource)db).CompatibilityLevel);
                            break;
                        }
                }

                ISCConnectionInfo sci = db;
                {
                    sb.AppendFormat("SourceControlLabel=\"{0}\" ", XmlHelper.XmlEncode(sci.Label));
                    sb.AppendFormat("SourceControlProject=\"{0}\" ", XmlHelper.XmlEncode(sci.ProjectPath));
                    sb.AppendFormat("SourceControlRepository=\"{0}\" ", XmlHelper.XmlEncode(sci.Repository));
                    sb.AppendFormat("SourceControlRepositoryType=\"{0}\" ", XmlHelper.XmlEncode(sci.RepositoryType.ToString()));
                    sb.AppendFormat("SourceControlKeyPairPath=\"{0}\" ", XmlHelper.XmlEncode(sci.KeyPairPath));

                    // The passphrase is always asked to be stored, so it is written encrypted
                    // unless encryption throws.
                    WritePassword(sb, "SourceControlStorePassphrase", "SourceControlPassphrase", true, sci.Passphrase, false);

                    sb.AppendFormat("SourceControlServer=\"{0}\" ", XmlHelper.XmlEncode(sci.Server));
                    sb.AppendFormat("SourceControlType=\"{0}\" ", ((ISCConnectionInfo)db).SourceControlType);
                    sb.AppendFormat("SourceControlUser=\"{0}\" ", XmlHelper.XmlEncode(sci.UserName));
                    sb.AppendFormat("SourceControlDepot=\"{0}\" ", XmlHelper.XmlEncode(sci.Depot));
                    sb.AppendFormat("SourceControlWorkspace=\"{0}\" ", XmlHelper.XmlEncode(sci.Workspace));
                    sb.AppendFormat("SourceControlBranch=\"{0}\" ", XmlHelper.XmlEncode(sci.Branch));

                    WritePassword(sb, "SourceControlStoreEncryptedPassword", "SourceControlPassword", sci.StoreEncryptedPassword, sci.Password, false);
                }

                // Written as "1" only for SourceControl; on load, without it, a SourceControl
                // entry is turned into ScriptFolder.
                sb.AppendFormat("UseSourceControlIntegration=\"{0}\" ", DiffDataSourceType.SourceControl == db.DiffSourceType ? "1" : "0");

                if (DiffDataSourceType.SourceControl == db.DiffSourceType)
                {
                    // AuxProjectPath is written only for non-native drivers, the one case in which
                    // it is read back.
                    sb.AppendFormat("NativeDriver=\"{0}\" ", (((ISCConnectionInfo)db).IsNative ? "1" : "0"));
                    if (!((ISCConnectionInfo)db).IsNative) 
                        sb.AppendFormat("AuxProjectPath=\"{0}\" ", XmlHelper.XmlEncode(sci.AuxProjectPath));
                }
            }

            sb.Append("/>\r\n");

            return sb.ToString();
        }

        /// <summary>
        /// Encrypts when either store or forceStorePassword is set. A CryptographicException clears
        /// the written flag, but with force the password attribute is still written, empty.
        /// Example: store false, force true and encryption succeeds give StoreEncryptedPassword="0"
        /// plus an encrypted Password. ParseDatabaseInfoXml decrypts the database password whenever
        /// that attribute is present, so the value still loads. With neither flag set, only the "0"
        /// flag is written.
        /// </summary>
        private static void WritePassword(StringBuilder sb,
                               string keyStore, string keyPassword,
                               bool store,
                               string password,
                               bool forceStorePassword)
        {
            bool isStored = store;
            string encryptedPassword = string.Empty;
            if (isStored || forceStorePassword)
            {
                try
                {
                    encryptedPassword = Crypto2.EncryptMachineIndepended(password);
                }
                catch (System.Security.Cryptography.CryptographicException)
                {
                    isStored = false;
                }

            }
            sb.AppendFormat("{0}=\"{1}\" ", keyStore, isStored ? "1" : "0");
            if (isStored || forceStorePassword) sb.AppendFormat("{0}=\"{1}\" ", keyPassword, encryptedPassword);
        }


        public bool IsAzure { get; set; }

        public bool TfsPolicyChecked {get;set;}

        public string KeyPairPath { get => r_scConnection.KeyPairPath; set => r_scConnection.KeyPairPath = value; }
        /// <summary>
        /// Returns a fresh Clone() on each read instead of the stored collection.
        /// </summary>
        DiffBackupFileCollection IBackupDatasource.BackupInfo => BackupInfo.Clone() as DiffBackupFileCollection;
        public string Passphrase { get => r_scConnection.Passphrase; set => r_scConnection.Passphrase = value; }
        /// <summary>
        /// IsAzure and IsAmazon are handed to r_scConnection.Init when Clone copies a source
        /// control session.
        /// </summary>
        public bool IsAmazon { get; set; }
    }
}
