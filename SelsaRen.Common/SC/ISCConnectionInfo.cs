namespace SelsaRen.Common.SC
{
    /// <summary>
    /// Where the scripts of a database live in source control, and how to log in there.
    /// </summary>
    public interface ISCConnectionInfo
    {
        /// <summary>The unique name of the source-control driver (e.g. "Git").</summary>
        string SourceControlType { get; set; }
        /// <summary>Whether the driver is one of the product's own (not a loaded plug-in).</summary>
        bool IsNative { get; set; }
        /// <summary>The server.</summary>
        string Server { get; set; }
        /// <summary>The login.</summary>
        string UserName { get; set; }
        /// <summary>The password.</summary>
        string Password { get; set; }
        /// <summary>Whether the password is stored (encrypted) with the project.</summary>
        bool StoreEncryptedPassword { get; set; }
        /// <summary>The path to the key pair of an SSH login.</summary>
        string KeyPairPath { get; set; }
        /// <summary>The passphrase of the key pair.</summary>
        string Passphrase { get; set; }
        /// <summary>The repository.</summary>
        string Repository { get; set; }
        /// <summary>The kind of repository.</summary>
        RepositoryType RepositoryType { get; set; }
        /// <summary>The branch.</summary>
        string Branch { get; set; }
        /// <summary>The project (folder in the repository) that holds the scripts.</summary>
        string ProjectPath { get; set; }
        /// <summary>An auxiliary project path.</summary>
        string AuxProjectPath { get; set; }
        /// <summary>The label to get the scripts at; the latest version when empty.</summary>
        string Label { get; set; }
        /// <summary>The Perforce depot.</summary>
        string Depot { get; set; }
        /// <summary>The Perforce workspace.</summary>
        string Workspace { get; set; }
        /// <summary>Whether the TFS check-in policy was checked.</summary>
        bool TfsPolicyChecked { get; set; }
        /// <summary>The local folder the repository is got into.</summary>
        string WorkingFolder { get; set; }
        /// <summary>The folder that holds the last changes.</summary>
        string LastChangesFolder { get; set; }
        /// <summary>The source-control folder.</summary>
        string SourceControlFolder { get; set; }
        /// <summary>The network location of the custom scripts folder.</summary>
        string CustomScriptsFolderLocation { get; set; }
        /// <summary>How the scripts are kept.</summary>
        DatabaseModel DatabaseModel { get; set; }
        /// <summary>Whether the database is an Azure one.</summary>
        bool IsAzure { get; set; }
        /// <summary>Whether the database is an Amazon one.</summary>
        bool IsAmazon { get; set; }
        /// <summary>The database whose system objects are used.</summary>
        string DatabaseForSysObjects { get; }
        /// <summary>The settings as the driver's connection string.</summary>
        string ConnectionString { get; }
    }
}
