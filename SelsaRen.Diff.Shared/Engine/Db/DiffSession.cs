/*
 * Converts diff data source settings between DiffDatabaseInfo objects and XML, and decides when
 * two sets of settings point at the same source. ParseDatabaseInfoXml reads attributes from an
 * XmlElement into an existing object. It decrypts stored secrets and infers the source type when
 * no SourceType attribute exists. GetXmlString writes the attributes back and encrypts secrets
 * through WritePassword, while GetXmlStringForErrorReport writes a reduced element with no server,
 * login or credential attributes. AreDbInfoEqual dispatches on the source type to the snapshot,
 * folder, backup, source control or connection comparison. DiffSession itself only adds
 * constructors over DiffDatabaseInfo; every other member is static.
 */
using System;
using System.Text;
using System.Xml;
using SelsaRen.Diff.Shared.DiffCommon;
using SelsaRen.Diff.Shared.Engine.Helper;
using SelsaRen.Common.SC;
using Microsoft.Data.SqlClient;
using SelsaRen.Common.Scripting;

namespace SelsaRen.Diff.Shared.Engine.Db
{
    /// <summary>
    /// Diff session object.
    /// </summary>
    public class DiffSession : DiffDatabaseInfo
    {
        /// <summary>
        /// The default compatibility level.
        /// </summary>
        public const ScriptCompatibilityLevel DefaultCompatibilityLevel =
            ScriptCompatibilityLevel.SQLServer2017;

        /// <summary>
        /// Initializes a new instance of the <see cref="DiffSession"/> class.
        /// </summary>
        public DiffSession()
        {
            // A session built with no arguments starts with trusted (Windows) authentication
            // turned on.
            TrustedConnection = true;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DiffSession"/> class.
        /// </summary>
        /// <param name="dbInfo">The db region.</param>
        public DiffSession(DiffDatabaseInfo dbInfo)
        {
            // Clone runs after the implicit base parameterless constructor, so whatever it assigns
            // from dbInfo takes precedence over the base defaults.
            Clone(dbInfo);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DiffSession"/> class.
        /// </summary>
        /// <param name="serverName">Name of the server.</param>
        /// <param name="dbName">Name of the db.</param>
        /// <param name="trusted">if set to <c>true</c> [trusted].</param>
        /// <param name="userName">Name of the user.</param>
        /// <param name="password">The password.</param>
        /// <param name="storeEncryptedPassword">Store encrypted password.</param>
        /// <param name="authenticationMethod">Azure authentication method.</param>
        public DiffSession(string serverName, string dbName, bool trusted, string userName, string password, bool storeEncryptedPassword, SqlAuthenticationMethod authenticationMethod)
            : base(serverName, dbName, trusted, userName, password, storeEncryptedPassword, authenticationMethod)
        {
            // StoreEncryptedPassword is assigned from the argument after the base constructor has
            // finished, so this is the value the session ends up holding.
            StoreEncryptedPassword = storeEncryptedPassword;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DiffSession"/> class.
        /// </summary>
        /// <param name="serverName">Name of the server.</param>
        /// <param name="dbName">Name of the db.</param>
        /// <param name="trusted">if set to <c>true</c> [trusted].</param>
        /// <param name="userName">Name of the user.</param>
        /// <param name="password">The password.</param>
        /// <param name="storeEncryptedPassword">Store encrypted password.</param>
        public DiffSession(string serverName, string dbName, bool trusted, string userName, string password, bool storeEncryptedPassword)
            : base(serverName, dbName, trusted, userName, password, storeEncryptedPassword)
        {
        }

        /// <summary>
        /// Compares the data source information.
        /// </summary>
        /// <param name="db1">The first database.</param>
        /// <param name="db2">The second database</param>
        /// <returns>TRUE when db info are equal.</returns>
        internal static bool AreDbInfoEqual(DiffDatabaseInfo db1, DiffDatabaseInfo db2)
        {
            // A null on either side counts as not equal, even when both are null.
            // BackupInfoAreEqual and AreScInfoEqual dereference both arguments without a check of
            // their own, so they rely on this test.
            if (db1 == null || db2 == null) return false;

            // Sources of different kinds never match, so each case below compares only the fields
            // that matter for that kind.
            if (db1.DiffSourceType != db2.DiffSourceType) return false;

            switch (db1.DiffSourceType)
            {
                case DiffDataSourceType.Snapshot:
                    // Snapshots match on file name alone, ignoring case, so two paths that differ
                    // only in letter case count as equal.
                    return string.Compare(db1.SnapshotFilename, db2.SnapshotFilename,
                        StringComparison.OrdinalIgnoreCase) == 0;

                case DiffDataSourceType.ScriptFolder:
                    // Script folders must match both the path (ignoring case) and the
                    // compatibility level, so the same folder at another level counts as a
                    // different source.
                    return string.Compare(db1.LocalScriptPath, db2.LocalScriptPath,
                        StringComparison.OrdinalIgnoreCase) == 0
                           && db1.CompatibilityLevel == db2.CompatibilityLevel;

                case DiffDataSourceType.SourceControl:
                    // Source control settings are compared field by field through the
                    // ISCConnectionInfo view of both objects.
                    return AreScInfoEqual(db1, db2);

                case DiffDataSourceType.Backup:
                    {
                        // Backup sources are equal only when their backup file lists match.
                        return BackupInfoAreEqual(db1, db2);
                    }
                // Database, and any type not listed above, falls back to the connection-field
                // comparison.
                case DiffDataSourceType.Database:
                default:
                    return DbInfoAreEqual(db1, db2);
            }
        }

        /// <summary>
        /// Check whether backup information's are equal.
        /// </summary>
        /// <param name="db1">The db1.</param>
        /// <param name="db2">The db2.</param>
        /// <returns>
        ///   <c>true</c> if [backup information are equal] [the specified db1]; otherwise, <c>false</c>.
        /// </returns>
        private static bool BackupInfoAreEqual(DiffDatabaseInfo db1, DiffDatabaseInfo db2)
        {
            // When either list is null, the result is true only if both are null, so a null list
            // and an empty array differ.
            if (db1.BackupFiles == null || db2.BackupFiles == null)
            {
                return db1.BackupFiles == db2.BackupFiles;
            }
            // Lists of different lengths cannot match, and checking this first keeps the indexed
            // loop below within both arrays.
            if (db1.BackupFiles.Length != db2.BackupFiles.Length)
            {
                return false;
            }
            // Files are compared pairwise by position, ignoring case. ["a.bak","B.bak"] equals
            // ["A.BAK","b.bak"] but not ["b.bak","a.bak"], because order matters.
            for (int i = 0; i < db1.BackupFiles.Length; i++)
            {
                if (string.Compare(db1.BackupFiles[i],
                       db2.BackupFiles[i], StringComparison.OrdinalIgnoreCase) != 0)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Checks whether the database connection information are equal.
        /// </summary>
        /// <param name="db1">The first database.</param>
        /// <param name="db2">The second database</param>
        /// <returns>
        ///   <c>true</c> if the connection information are equal; otherwise, <c>false</c>.
        /// </returns>
        public static bool DbInfoAreEqual(DiffDatabaseInfo db1, DiffDatabaseInfo db2)
        {
            // Unlike AreDbInfoEqual, this public entry point guards against null itself.
            if (db1 == null || db2 == null) return false;

            // Because && binds tighter than ||, this is true when all five connection fields match
            // exactly, or else when both sides name the same non-empty snapshot file. The fields
            // are compared case-sensitively, so "SRV" and "srv" differ. Two empty snapshot names
            // never count as a match.
            return (db1.ServerName == db2.ServerName
                    && db1.DatabaseName == db2.DatabaseName
                    && db1.Login == db2.Login
                    && db1.Password == db2.Password
                    && db1.TrustedConnection == db2.TrustedConnection
                    || !string.IsNullOrEmpty(db1.SnapshotFilename)
                    && !string.IsNullOrEmpty(db2.SnapshotFilename)
                    && db1.SnapshotFilename == db2.SnapshotFilename
                    );
        }

        /// <summary>
        /// Compares the source control information.
        /// </summary>
        /// <param name="c1">The first connection info.</param>
        /// <param name="c2">The second connection info.</param>
        /// <returns>True if source control settings are equal; Otherwise false.</returns>
        internal static bool AreScInfoEqual(ISCConnectionInfo c1, ISCConnectionInfo c2)
        {
            // The native-driver flag is compared first because it decides below whether Password
            // or AuxProjectPath takes part. Both arguments must be non-null.
            if (c1.IsNative != c2.IsNative) return false;

            // Every string field uses ordinal, case-sensitive comparison. string.Compare treats
            // null as less than any string, so a null field and an empty field differ.
            if (string.Compare(c1.SourceControlType, c2.SourceControlType, StringComparison.Ordinal) != 0) return false;

            if (string.Compare(c1.Server, c2.Server, StringComparison.Ordinal) != 0) return false;

            if (string.Compare(c1.Label, c2.Label, StringComparison.Ordinal) != 0) return false;

            if (string.Compare(c1.Repository, c2.Repository, StringComparison.Ordinal) != 0) return false;

            if (string.Compare(c1.ProjectPath, c2.ProjectPath, StringComparison.Ordinal) != 0) return false;

            if (string.Compare(c1.UserName, c2.UserName, StringComparison.Ordinal) != 0) return false;

            if (string.Compare(c1.Depot, c2.Depot, StringComparison.Ordinal) != 0) return false;

            if (string.Compare(c1.Workspace, c2.Workspace, StringComparison.Ordinal) != 0) return false;

            if (string.Compare(c1.Branch, c2.Branch, StringComparison.Ordinal) != 0) return false;

            // The store flag is compared before the driver-specific field, so two sources that
            // differ only in whether the password is stored are not equal.
            if (c1.StoreEncryptedPassword != c2.StoreEncryptedPassword) return false;

            // Native connections compare the password, while non-native ones compare
            // AuxProjectPath instead. For non-native settings, a different password alone
            // therefore does not make them unequal.
            if (c1.IsNative)
            {
                if (string.Compare(c1.Password, c2.Password, StringComparison.Ordinal) != 0) return false;
            }
            else
            {
                if (string.Compare(c1.AuxProjectPath, c2.AuxProjectPath, StringComparison.Ordinal) != 0) return false;
            }

            return true;
        }

        /// <summary>
        /// Parses the database info XML.
        /// </summary>
        /// <param name="db">The db.</param>
        /// <param name="el">The el.</param>
        /// <param name="loadPassword">if set to <c>true</c> [load password].</param>
        /// <param name="processOnlyDbOptions">TRUE when ONLY prject connecton have to be created!</param>
        public static void ParseDatabaseInfoXml(DiffDatabaseInfo db, XmlElement el, bool loadPassword, bool processOnlyDbOptions)
        {
            // Passes false for use192bitDecryption, so secrets are decrypted with the Crypto
            // classes rather than Crypto2.
            ParseDatabaseInfoXml(db, el, loadPassword, processOnlyDbOptions, false);
        }

        /// <summary>
        /// Parses the database info XML.
        /// </summary>
        /// <param name="dbi">The database info.</param>
        /// <param name="el">XmlElement element from wich the database information is going to be extract from.</param>
        /// <param name="loadPassword">Determins whether to load password from the XmlElement element.</param>
        /// <param name="processOnlyDbOptions">determins wether to load only related datasource information i.e ignore the diff options.</param>
        /// <param name="use192bitDecryption">Use decrypt from Crypto2 (192 bit) instead of Crypto (128 bit).</param>
        public static void ParseDatabaseInfoXml(DiffDatabaseInfo dbi, XmlElement el, bool loadPassword, bool processOnlyDbOptions, bool use192bitDecryption)
        {
            // Basic connection attributes are read unconditionally. GetAttribute returns an empty
            // string for a missing attribute, so absent values become empty rather than null.
            dbi.ServerName = el.GetAttribute("ServerName");
            dbi.Login = el.GetAttribute("Login");
            dbi.DatabaseName = el.GetAttribute("DatabaseName");
            dbi.SnapshotFilename = el.GetAttribute("SnapshotName");
            // Only the exact text "1" turns the flag on; any other text, such as "true", leaves it
            // false.
            dbi.StoreEncryptedPassword = el.GetAttribute("StoreEncryptedPassword") == "1";

            // Without an explicit TrustedConnection attribute, trust is inferred from the login.
            // An empty Login turns trusted connection on, and any non-empty login turns it off.
            if (el.HasAttribute("TrustedConnection"))
                dbi.TrustedConnection = el.GetAttribute("TrustedConnection") == "1";
            else
                dbi.TrustedConnection = string.IsNullOrEmpty(dbi.Login);

            // The password changes only when the attribute exists and loadPassword is true;
            // otherwise the existing Password value is kept. The StoreEncryptedPassword flag read
            // above does not gate this.
            if (el.HasAttribute("Password"))
            {
                if (loadPassword)
                {
                    // Clearing the password first lets the emptiness test below detect that the
                    // machine-independent decryption failed or produced nothing.
                    dbi.Password = string.Empty;
                    // Any exception from the machine-independent decryption is swallowed so that
                    // the older decryption gets a chance. Exceptions from the fallback Decrypt
                    // call are not caught and reach the caller.
                    try
                    {
                        // use192bitDecryption picks Crypto2 over Crypto. GetXmlString encrypts
                        // with Crypto2, which only the true setting selects here.
                        if (use192bitDecryption)
                        {
                            dbi.Password = Crypto2.DecryptMachineIndepended(el.GetAttribute("Password"));
                        }
                        else
                        {
                            dbi.Password = Crypto.DecryptMachineIndepended(el.GetAttribute("Password"));
                        }
                    }
                    catch (Exception) { }
                    //try old crypt
                    if (string.IsNullOrEmpty(dbi.Password))
                    {
                        if (use192bitDecryption)
                        {
                            dbi.Password =
                              Crypto2.Decrypt(el.GetAttribute("Password"));
                        }
                        else
                        {
                            dbi.Password =
                              Crypto.Decrypt(el.GetAttribute("Password"));
                        }
                    }
                }
            }
            // AuthenticationMethod is parsed ignoring case, and an unrecognised name throws
            // ArgumentException out of this method.
            if (el.HasAttribute("AuthenticationMethod"))
                dbi.AuthenticationMethod = (SqlAuthenticationMethod)Enum.Parse(typeof(SqlAuthenticationMethod), el.GetAttribute("AuthenticationMethod"), true);

            // ClientId and RedirectUrl are written into the existing AzureInteractive object.
            // GetXmlString emits them only as a pair.
            if (el.HasAttribute("ClientId"))
                dbi.AzureInteractive.ClientId = el.GetAttribute("ClientId");

            if (el.HasAttribute("RedirectUrl"))
                dbi.AzureInteractive.RedirectUrl = el.GetAttribute("RedirectUrl");

            // With processOnlyDbOptions set, parsing ends here. Source type, timeouts, backup and
            // source control settings are not read, and DiffSourceType keeps its prior value.
            if (!processOnlyDbOptions)
            {
                if (el.HasAttribute("SourceType"))
                {
                    // Unlike AuthenticationMethod, SourceType is parsed case-sensitively.
                    // Enum.Parse also accepts a numeric string, and an unrecognised name throws.
                    dbi.DiffSourceType = (DiffDataSourceType)Enum.Parse(typeof(DiffDataSourceType), el.GetAttribute("SourceType"));

                    // Timeouts and encryption are read only for live databases. A missing or
                    // invalid number leaves the current value in place; for example, Timeout="-5"
                    // fails uint parsing and is ignored.
                    if (DiffDataSourceType.Database == dbi.DiffSourceType)
                    {
                        uint timeout = 0;
                        if (uint.TryParse(el.GetAttribute("Timeout"), out timeout))
                        {
                            dbi.Timeout = timeout;
                        }

                        uint executionTimeout;
                        if (uint.TryParse(el.GetAttribute("ExecutionTimeout"), out executionTimeout))
                        {
                            dbi.ExecutionTimeout = executionTimeout;
                        }

                        var encryptConnection = 0;
                        // Any integer other than 1 turns encryption off, but a non-numeric or
                        // missing value leaves the setting unchanged.
                        if (int.TryParse(el.GetAttribute("EncryptConnection"), out encryptConnection))
                        {
                            dbi.Encrypt = encryptConnection == 1;
                        }
                    }

                    // Backup sources keep their file list in child XML rather than in attributes.
                    // The early return skips every source control attribute and the type inference
                    // further down.
                    if (DiffDataSourceType.Backup == dbi.DiffSourceType)
                    {
                        //just read data
                        dbi.BackupFiles = dbi.BackupInfo.LoadFromXmlString(el.InnerXml).ToArray();
                        return;
                    }

                    // bUseSC stays false unless UseSourceControlIntegration is "1", so a
                    // SourceControl type without that attribute is downgraded to ScriptFolder
                    // below.
                    bool bUseSC = false;
                    // sc is the same object as dbi seen through ISCConnectionInfo, so assignments
                    // through either name change the same instance.
                    ISCConnectionInfo sc = dbi;
                    if (el.HasAttribute("UseSourceControlIntegration"))
                    {
                        bUseSC = el.GetAttribute("UseSourceControlIntegration") == "1";
                    }

                    sc.SourceControlType = el.GetAttribute("SourceControlType");
                    // The local path is held until the final source type is known. It goes to
                    // WorkingFolder for source control and to LocalScriptPath for a script folder.
                    string working = el.GetAttribute("LocalScriptPath");
                    sc.Label = el.GetAttribute("SourceControlLabel");
                    sc.ProjectPath = el.GetAttribute("SourceControlProject");
                    sc.Repository = el.GetAttribute("SourceControlRepository");
                    sc.Server = el.GetAttribute("SourceControlServer");
                    sc.UserName = el.GetAttribute("SourceControlUser");

                    // Depot, Workspace and the other optional attributes below are assigned only
                    // when present, so a missing attribute keeps the existing value instead of
                    // clearing it.
                    if (el.HasAttribute("SourceControlDepot"))
                        sc.Depot = el.GetAttribute("SourceControlDepot");

                    if (el.HasAttribute("SourceControlWorkspace"))
                        sc.Workspace = el.GetAttribute("SourceControlWorkspace");

                    if (el.HasAttribute("SourceControlBranch"))
                    {
                        sc.Branch = el.GetAttribute("SourceControlBranch");

                        // A branch attribute that is present but empty becomes "master"; a missing
                        // one leaves Branch unchanged.
                        if (string.IsNullOrEmpty(sc.Branch))
                        {
                            sc.Branch = "master";
                        }
                    }

                    // RepositoryType is parsed case-sensitively and throws on an unrecognised
                    // name.
                    if (el.HasAttribute("SourceControlRepositoryType"))
                        sc.RepositoryType = (RepositoryType)Enum.Parse(typeof(RepositoryType), el.GetAttribute("SourceControlRepositoryType").ToString());

                    if (el.HasAttribute("SourceControlKeyPairPath"))
                        sc.KeyPairPath = el.GetAttribute("SourceControlKeyPairPath");

                    // The passphrase follows the same two-step decryption as the database
                    // password. It is not gated by loadPassword, and sc.Passphrase is not cleared
                    // first, so the emptiness test also sees any value set earlier.
                    if (el.HasAttribute("SourceControlPassphrase"))
                    {
                        try
                        {
                            if (use192bitDecryption)
                            {
                                sc.Passphrase = Crypto2.DecryptMachineIndepended(el.GetAttribute("SourceControlPassphrase"));
                            }
                            else
                            {
                                sc.Passphrase = Crypto.DecryptMachineIndepended(el.GetAttribute("SourceControlPassphrase"));
                            }
                        }
                        catch (Exception) { }

                        //try old crypt
                        if (string.IsNullOrEmpty(sc.Passphrase))
                        {
                            if (use192bitDecryption)
                            {
                                sc.Passphrase = Crypto2.Decrypt(el.GetAttribute("SourceControlPassphrase"));
                            }
                            else
                            {
                                sc.Passphrase = Crypto.Decrypt(el.GetAttribute("SourceControlPassphrase"));
                            }
                        }
                    }

                    // When the store flag is present, the source control password is decrypted
                    // only if the flag is "1", the password attribute exists and loadPassword is
                    // true. A flag of "0" leaves Password untouched.
                    if (el.HasAttribute("SourceControlStoreEncryptedPassword"))
                    {
                        sc.StoreEncryptedPassword = el.GetAttribute("SourceControlStoreEncryptedPassword") == "1";

                        if (el.HasAttribute("SourceControlPassword") && sc.StoreEncryptedPassword)
                        {
                            if (loadPassword)
                            {
                                sc.Password = string.Empty;
                                try
                                {
                                    if (use192bitDecryption)
                                    {
                                        sc.Password = Crypto2.DecryptMachineIndepended(
                                           el.GetAttribute("SourceControlPassword"));
                                    }
                                    else
                                    {
                                        sc.Password = Crypto.DecryptMachineIndepended(
                                       el.GetAttribute("SourceControlPassword"));
                                    }
                                }
                                catch (Exception) { }
                                //try old crypt
                                if (string.IsNullOrEmpty(sc.Password))
                                {
                                    if (use192bitDecryption)
                                    {
                                        sc.Password =
                                          Crypto2.Decrypt(el.GetAttribute("SourceControlPassword"));
                                    }
                                    else
                                    {
                                        sc.Password =
                                          Crypto.Decrypt(el.GetAttribute("SourceControlPassword"));
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        // Without the store flag, the password attribute is taken as plain text
                        // (empty if absent) and the flag is cleared, regardless of loadPassword.
                        sc.Password = el.GetAttribute("SourceControlPassword");
                        sc.StoreEncryptedPassword = false;
                    }

                    // For example, SourceType="SourceControl" with UseSourceControlIntegration="0"
                    // ends up as a ScriptFolder whose path comes from LocalScriptPath.
                    if (DiffDataSourceType.SourceControl == dbi.DiffSourceType && !bUseSC)
                    {
                        dbi.DiffSourceType = DiffDataSourceType.ScriptFolder;
                    }
                    if (DiffDataSourceType.SourceControl == dbi.DiffSourceType)
                    {
                        // The source control working folder goes through TrimWorkingFolder,
                        // whereas the script-folder branch stores the path as read.
                        sc.WorkingFolder = dbi.TrimWorkingFolder(working);

                        // When NativeDriver is absent the connection defaults to native; once the
                        // attribute is present, only "1" keeps it native.
                        if (el.HasAttribute("NativeDriver"))
                            sc.IsNative = el.GetAttribute("NativeDriver") == "1";
                        else
                            sc.IsNative = true;

                        // dbi.IsNative reads the value just set through sc, since both names refer
                        // to one object.
                        if (!dbi.IsNative)
                            sc.AuxProjectPath = el.GetAttribute("AuxProjectPath");
                    }
                    else if (DiffDataSourceType.ScriptFolder == dbi.DiffSourceType)
                    {
                        dbi.LocalScriptPath = working;
                    }

                    // Collation and compatibility level are read only for script-based sources;
                    // Database and Snapshot types skip them.
                    switch (dbi.DiffSourceType)
                    {

                        case DiffDataSourceType.SourceControl:
                        case DiffDataSourceType.ScriptFolder:
                            {
                                dbi.DefaultCollation = el.GetAttribute("DefaultCollation");

                                // ParseServerVersion falls back to DefaultCompatibilityLevel for a
                                // missing or unrecognised value.
                                dbi.CompatibilityLevel =
                                   ParseServerVersion(
                                                el.GetAttribute("CompatibilityLevel"));
                            }
                            break;
                    }
                }
                else
                {
                    // With no SourceType attribute, the type is inferred: a snapshot name means
                    // Snapshot, otherwise Database.
                    if (string.IsNullOrEmpty(dbi.SnapshotFilename))
                        dbi.DiffSourceType = DiffDataSourceType.Database;
                    else
                        dbi.DiffSourceType = DiffDataSourceType.Snapshot;
                }
            }
        }

        /// <summary>
        /// Parses the server version used in report.
        /// </summary>
        /// <param name="s"></param>
        /// <returns></returns>
        private static ScriptCompatibilityLevel ParseServerVersion(string s)
        {
            // A missing attribute arrives as an empty string, which Enum.Parse rejects with
            // ArgumentException, so an absent level becomes the default. Numeric text, such as the
            // integer GetXmlString writes, parses back directly, even for values not named in the
            // enum.
            try
            {
                return (ScriptCompatibilityLevel)
                    Enum.Parse(typeof(ScriptCompatibilityLevel), s, true);
            }
            catch (ArgumentException)
            {
                return DefaultCompatibilityLevel;
            }
        }

        /// <summary>
        /// Gets the XML string for the report.
        /// </summary>
        /// <returns></returns>
        internal static string GetXmlStringForErrorReport(DiffDatabaseInfo db)
        {
            // Unlike GetXmlString, this writes only the source type and its type-specific
            // settings, with no server, database, login or credential attributes.
            StringBuilder sb = new StringBuilder();
            sb.Append("<Datasource ");
            sb.AppendFormat("SourceType=\"{0}\" ", db.DiffSourceType);
            switch (db.DiffSourceType)
            {
                case DiffDataSourceType.Database:
                    sb.AppendFormat("Timeout=\"{0}\" ", db.Timeout);
                    sb.AppendFormat("ExecutionTimeout=\"{0}\" ", db.ExecutionTimeout);
                    sb.AppendFormat("EncryptConnection=\"{0}\" ", db.Encrypt ? 1 : 0);
                    break;
                case DiffDataSourceType.SourceControl:
                case DiffDataSourceType.ScriptFolder:
                    sb.AppendFormat("DefaultCollation=\"{0}\" ", db.DefaultCollation);
                    // The compatibility level is written as its integer value, which
                    // ParseServerVersion accepts on the way back.
                    sb.AppendFormat("CompatibilityLevel=\"{0}\" ", (int)db.CompatibilityLevel);
                    break;
            }
            // For source control, only the provider type and the driver flag are added.
            if (DiffDataSourceType.SourceControl == db.DiffSourceType)
            {
                sb.AppendFormat("SourceControlType=\"{0}\" ", XmlHelper.XmlEncode(db.SourceControlType));
                sb.AppendFormat("NativeDriver=\"{0}\" ", db.IsNative ? "1" : "0");
            }
            // The element is always self-closing and ends with a CRLF.
            sb.Append("/>\r\n");
            return sb.ToString();
        }

        /// <summary>
        /// Gets the XML string.
        /// </summary>
        /// <returns></returns>
        public static string GetXmlString(DiffDatabaseInfo db, int index, bool processOnlyDbOptions, bool forceStorePassword)
        {
            // Builds a Database element in the form ParseDatabaseInfoXml reads. An index of -1
            // leaves out the Index attribute.
            StringBuilder sb = new StringBuilder();
            sb.Append("<Database ");
            if (index != -1)
                sb.AppendFormat("Index=\"{0}\" ", index);
            // Backup sources write no server, login or password attributes; their details go into
            // the element body further down.
            if (DiffDataSourceType.Backup != db.DiffSourceType)
            {
                sb.AppendFormat("ServerName=\"{0}\" ", XmlHelper.XmlEncode(db.ServerName));
                sb.AppendFormat("Login=\"{0}\" ", XmlHelper.XmlEncode(db.Login));
                sb.AppendFormat("DatabaseName=\"{0}\" ", XmlHelper.XmlEncode(db.DatabaseName));
                sb.AppendFormat("SnapshotName=\"{0}\" ", XmlHelper.XmlEncode(db.SnapshotFilename));
                sb.AppendFormat("TrustedConnection=\"{0}\" ", db.TrustedConnection ? "1" : "0");
                // WritePassword encrypts the database password with Crypto2 when
                // StoreEncryptedPassword or forceStorePassword is set; otherwise it writes only
                // the flag.
                WritePassword(sb, "StoreEncryptedPassword", "Password", db.StoreEncryptedPassword, db.Password, forceStorePassword);
                sb.AppendFormat("AuthenticationMethod=\"{0}\" ", db.AuthenticationMethod.ToString());

                // The Azure interactive values are written only when both are non-empty, so one
                // without the other is dropped.
                if (db.AzureInteractive != null && !string.IsNullOrEmpty(db.AzureInteractive.ClientId) && !string.IsNullOrEmpty(db.AzureInteractive.RedirectUrl))
                {
                    sb.AppendFormat("ClientId=\"{0}\" ", db.AzureInteractive.ClientId.ToString());
                    sb.AppendFormat("RedirectUrl=\"{0}\" ", db.AzureInteractive.RedirectUrl.ToString());
                }
            }
            sb.AppendFormat("SourceType=\"{0}\" ", db.DiffSourceType);
            if (DiffDataSourceType.Database == db.DiffSourceType)
            {
                sb.AppendFormat("Timeout=\"{0}\" ", db.Timeout);
                sb.AppendFormat("ExecutionTimeout=\"{0}\" ", db.ExecutionTimeout);
                sb.AppendFormat("EncryptConnection=\"{0}\" ", db.Encrypt ? 1 : 0);
            }
            // Backup output is not self-closing. The attribute list is closed, the BackupInfo XML
            // becomes the body, and the method returns early without any source control
            // attributes.
            if (DiffDataSourceType.Backup == db.DiffSourceType)
            {
                sb.Append(" >");
                sb.Append(db.BackupInfo.GetXmlString());
                sb.Append("</Database>");
                return sb.ToString();
            }
            else if (!processOnlyDbOptions)
            {
                // When processOnlyDbOptions is set, the element stops after the connection and
                // timeout attributes, matching the parser, which skips these attributes in that
                // mode.
                sb.AppendFormat("LocalScriptPath=\"{0}\" ", XmlHelper.XmlEncode(db.LocalScriptPath));
                switch (db.DiffSourceType)
                {
                    case DiffDataSourceType.SourceControl:
                    case DiffDataSourceType.ScriptFolder:
                        sb.AppendFormat("DefaultCollation=\"{0}\" ", db.DefaultCollation);
                        sb.AppendFormat("CompatibilityLevel=\"{0}\" ",
                            (int)db.CompatibilityLevel);
                        break;
                }
                // Source control attributes are written for every non-backup type when options are
                // included, so they are still present if the source is later read as
                // SourceControl.
                ISCConnectionInfo sc = db;
                sb.AppendFormat("SourceControlLabel=\"{0}\" ", XmlHelper.XmlEncode(sc.Label));
                sb.AppendFormat("SourceControlProject=\"{0}\" ", XmlHelper.XmlEncode(sc.ProjectPath));
                sb.AppendFormat("SourceControlRepository=\"{0}\" ", XmlHelper.XmlEncode(sc.Repository));
                sb.AppendFormat("SourceControlRepositoryType=\"{0}\" ", XmlHelper.XmlEncode(sc.RepositoryType.ToString()));
                sb.AppendFormat("SourceControlKeyPairPath=\"{0}\" ", XmlHelper.XmlEncode(sc.KeyPairPath));
                // The passphrase is always written encrypted, whatever the other store flags say.
                WritePassword(sb, "SourceControlStorePassphrase", "SourceControlPassphrase", true, sc.Passphrase, false);
                sb.AppendFormat("SourceControlServer=\"{0}\" ", XmlHelper.XmlEncode(sc.Server));
                sb.AppendFormat("SourceControlType=\"{0}\" ", db.SourceControlType);
                sb.AppendFormat("SourceControlUser=\"{0}\" ", XmlHelper.XmlEncode(sc.UserName));
                sb.AppendFormat("SourceControlDepot=\"{0}\" ", XmlHelper.XmlEncode(sc.Depot));
                sb.AppendFormat("SourceControlWorkspace=\"{0}\" ", XmlHelper.XmlEncode(sc.Workspace));
                sb.AppendFormat("SourceControlBranch=\"{0}\" ", XmlHelper.XmlEncode(sc.Branch));
                // The source control password is encrypted only when its own store flag is set;
                // forceStorePassword is not applied to it.
                WritePassword(sb, "SourceControlStoreEncryptedPassword", "SourceControlPassword",
                    sc.StoreEncryptedPassword, sc.Password, false);
                // The integration flag mirrors the type, so on reading, a SourceControl source
                // stays SourceControl instead of being downgraded to ScriptFolder.
                sb.AppendFormat("UseSourceControlIntegration=\"{0}\" ",
                    DiffDataSourceType.SourceControl == db.DiffSourceType ? "1" : "0");
                
                if (DiffDataSourceType.SourceControl == db.DiffSourceType)
                {
                    sb.AppendFormat("NativeDriver=\"{0}\" ", db.IsNative ? "1" : "0");
                    if (!db.IsNative)
                        sb.AppendFormat("AuxProjectPath=\"{0}\" ",
                            XmlHelper.XmlEncode(sc.AuxProjectPath));
                }
            }
            sb.Append("/>\r\n");
            return sb.ToString();
        }


        /// <summary>
        /// Writes the password.
        /// </summary>
        /// <param name="sb">The string builder.</param>
        /// <param name="keyStore">key Store</param>
        /// <param name="keyPassword">key password</param>
        /// <param name="store">if set to <c>true</c> [store].</param>
        /// <param name="password">The password.</param>
        /// <param name="forceStorePassword">if set to <c>true</c> [force store password].</param>
        private static void WritePassword(StringBuilder sb, string keyStore, string keyPassword,
          bool store, string password, bool forceStorePassword)
        {
            // s starts as the requested store flag and is cleared if encryption fails, so the
            // written flag reports whether an encrypted value was actually produced.
            bool s = store;
            string psw = string.Empty;
            // Encryption always uses Crypto2. A CryptographicException is absorbed, but any other
            // exception reaches the caller.
            if (s || forceStorePassword)
            {
                try
                {
                    psw = Crypto2.EncryptMachineIndepended(password);
                }
                catch (System.Security.Cryptography.CryptographicException)
                {
                    s = false;
                }
            }
            // Example: store false and force true with successful encryption writes flag "0" plus
            // the encrypted password. If encryption fails in that case, the flag is "0" and the
            // password attribute is written empty.
            sb.AppendFormat("{0}=\"{1}\" ", keyStore, s ? "1" : "0");
            // With neither store nor force set, only the flag "0" is written and the password
            // attribute is left out.
            if (s || forceStorePassword)
            {
                sb.AppendFormat("{0}=\"{1}\" ", keyPassword, psw);
            }
        }
    }
}
