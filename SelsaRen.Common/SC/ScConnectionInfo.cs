using System;
using System.Data.Common;
using System.Globalization;
using System.Xml.Serialization;

namespace SelsaRen.Common.SC
{
    /// <summary>
    /// A source-control connection kept on its own (e.g. the last one used, in the options file),
    /// and the builder of a driver's connection string.
    /// </summary>
    [Serializable]
    public class ScConnectionInfo : ISCConnectionInfo
    {
        /// <summary>
        /// Creates an empty connection.
        /// </summary>
        public ScConnectionInfo()
        {
            // Reset gives every string property an empty string rather than null, with IsNative
            // true and DatabaseModel SQL, so ConnectionString and ToString work on a new instance.
            Reset();
        }

        #region ISCConnectionInfo members

        /// <inheritdoc/>
        public string SourceControlType { get; set; }
        /// <inheritdoc/>
        public bool IsNative { get; set; }
        /// <inheritdoc/>
        public string Server { get; set; }
        /// <inheritdoc/>
        public string UserName { get; set; }
        /// <summary>The password; not written when the connection is kept in a settings file.</summary>
        [XmlIgnore]
        public string Password { get; set; }
        /// <inheritdoc/>
        public bool StoreEncryptedPassword { get; set; }
        /// <inheritdoc/>
        public string KeyPairPath { get; set; }
        /// <summary>The passphrase of the key pair; not written when the connection is kept in a settings file.</summary>
        [XmlIgnore]
        public string Passphrase { get; set; }
        /// <inheritdoc/>
        public string Repository { get; set; }
        /// <inheritdoc/>
        public RepositoryType RepositoryType { get; set; }
        /// <inheritdoc/>
        public string Branch { get; set; }
        /// <inheritdoc/>
        public string ProjectPath { get; set; }
        /// <inheritdoc/>
        public string AuxProjectPath { get; set; }
        /// <inheritdoc/>
        public string Label { get; set; }
        /// <inheritdoc/>
        public string Depot { get; set; }
        /// <inheritdoc/>
        public string Workspace { get; set; }
        /// <inheritdoc/>
        public bool TfsPolicyChecked { get; set; }
        /// <inheritdoc/>
        public string WorkingFolder { get; set; }
        /// <inheritdoc/>
        public string LastChangesFolder { get; set; }
        /// <inheritdoc/>
        public string SourceControlFolder { get; set; }
        /// <inheritdoc/>
        public string CustomScriptsFolderLocation { get; set; }
        /// <inheritdoc/>
        public DatabaseModel DatabaseModel { get; set; }
        /// <inheritdoc/>
        public bool IsAzure { get; set; }
        /// <inheritdoc/>
        public bool IsAmazon { get; set; }
        /// <inheritdoc/>
        public string DatabaseForSysObjects { get; set; }

        /// <summary>
        /// The settings as <c>key=value;...</c> for the driver; empty values are left out.
        /// </summary>
        [XmlIgnore]
        public string ConnectionString
        {
            get
            {
                // The builder quotes any value that holds ';', '=' or quotes, so a password such
                // as "a;b" stays one value and does not split the string.
                DbConnectionStringBuilder builder = new DbConnectionStringBuilder();
                Add(builder, "Type", SourceControlType);
                Add(builder, "Server", Server);
                Add(builder, "User", UserName);
                Add(builder, "Password", Password);
                Add(builder, "KeyPair", KeyPairPath);
                Add(builder, "Passphrase", Passphrase);
                Add(builder, "Repository", Repository);
                // None is treated like an empty value and left out; any other member is written by
                // its enum name.
                if (RepositoryType != RepositoryType.None)
                {
                    Add(builder, "RepositoryType", RepositoryType.ToString());
                }
                Add(builder, "Branch", Branch);
                Add(builder, "Project", ProjectPath);
                Add(builder, "Depot", Depot);
                Add(builder, "Workspace", Workspace);
                Add(builder, "WorkingFolder", WorkingFolder);
                // The Azure and Amazon keys are written only when true, so a false flag shows as
                // an absent key, never as "False".
                if (IsAzure)
                {
                    Add(builder, "Azure", bool.TrueString);
                }
                if (IsAmazon)
                {
                    Add(builder, "Amazon", bool.TrueString);
                }
                // Only the keys added above are written. IsNative, StoreEncryptedPassword,
                // AuxProjectPath, Label, TfsPolicyChecked, the folder settings other than
                // WorkingFolder, DatabaseModel and DatabaseForSysObjects never appear in it.
                return builder.ConnectionString;
            }
        }

        #endregion

        private static void Add(DbConnectionStringBuilder builder, string key, string value)
        {
            // Null and empty are both left out, so a setting that is blank never reaches the
            // driver as "Key=". A connection straight after Reset gives an empty string, since
            // RepositoryType is None and both flags are false.
            if (!string.IsNullOrEmpty(value))
            {
                builder[key] = value;
            }
        }

        /// <summary>
        /// Copies the settings of another connection; <paramref name="isAzure"/> and
        /// <paramref name="isAmazon"/> tell what kind of database it belongs to.
        /// </summary>
        public void Init(ISCConnectionInfo info, bool isAzure, bool isAmazon)
        {
            // The check runs before any property is set, so a null argument leaves this connection
            // unchanged.
            if (info == null)
            {
                throw new ArgumentNullException("info");
            }
            SourceControlType = info.SourceControlType;
            IsNative = info.IsNative;
            Server = info.Server;
            UserName = info.UserName;
            Password = info.Password;
            StoreEncryptedPassword = info.StoreEncryptedPassword;
            KeyPairPath = info.KeyPairPath;
            Passphrase = info.Passphrase;
            Repository = info.Repository;
            RepositoryType = info.RepositoryType;
            Branch = info.Branch;
            ProjectPath = info.ProjectPath;
            AuxProjectPath = info.AuxProjectPath;
            Label = info.Label;
            Depot = info.Depot;
            Workspace = info.Workspace;
            TfsPolicyChecked = info.TfsPolicyChecked;
            WorkingFolder = info.WorkingFolder;
            LastChangesFolder = info.LastChangesFolder;
            SourceControlFolder = info.SourceControlFolder;
            CustomScriptsFolderLocation = info.CustomScriptsFolderLocation;
            DatabaseModel = info.DatabaseModel;
            DatabaseForSysObjects = info.DatabaseForSysObjects;
            // These two come from the arguments, not from info; whatever info holds for them is
            // not copied.
            IsAzure = isAzure;
            IsAmazon = isAmazon;
        }

        /// <summary>
        /// Clears every setting.
        /// </summary>
        public void Reset()
        {
            SourceControlType = string.Empty;
            IsNative = true;
            Server = string.Empty;
            UserName = string.Empty;
            Password = string.Empty;
            StoreEncryptedPassword = false;
            KeyPairPath = string.Empty;
            Passphrase = string.Empty;
            Repository = string.Empty;
            RepositoryType = RepositoryType.None;
            Branch = string.Empty;
            ProjectPath = string.Empty;
            AuxProjectPath = string.Empty;
            Label = string.Empty;
            Depot = string.Empty;
            Workspace = string.Empty;
            TfsPolicyChecked = false;
            WorkingFolder = string.Empty;
            LastChangesFolder = string.Empty;
            SourceControlFolder = string.Empty;
            CustomScriptsFolderLocation = string.Empty;
            DatabaseModel = DatabaseModel.SQL;
            DatabaseForSysObjects = string.Empty;
            IsAzure = false;
            IsAmazon = false;
        }

        /// <inheritdoc/>
        public override string ToString()
        {
            // The invariant culture keeps the text the same on every machine. Type "X", server "S"
            // and repository "R" give "X: S/R".
            return string.Format(CultureInfo.InvariantCulture, "{0}: {1}/{2}", SourceControlType, Server, Repository);
        }
    }
}
