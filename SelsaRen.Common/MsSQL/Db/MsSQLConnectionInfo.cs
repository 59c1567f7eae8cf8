using System;
using System.Xml.Serialization;
using Microsoft.Data.SqlClient;
using SelsaRen.Common.Db;
using SelsaRen.Common.Misc;

namespace SelsaRen.Common.MsSQL.Db
{
    /// <summary>
    /// The connection to a SQL Server database with all its settings: login or Windows or Azure
    /// Active Directory authentication, timeouts, encryption and pooling.
    /// </summary>
    [Serializable]
    public class MsSQLConnectionInfo : CurrentSession
    {
        /// <summary>
        /// Creates an empty connection with Windows authentication.
        /// </summary>
        public MsSQLConnectionInfo()
        {
        }

        /// <summary>
        /// Creates the connection to a database.
        /// </summary>
        public MsSQLConnectionInfo(string serverName, string databaseName, bool trustedConnection, string login, string password)
            : base(serverName, databaseName, trustedConnection, login, password, false)
        {
        }

        /// <summary>
        /// Creates the connection to a database with an authentication method.
        /// </summary>
        public MsSQLConnectionInfo(string serverName, string databaseName, bool trustedConnection, string login, string password,
            SqlAuthenticationMethod authenticationMethod)
            : base(serverName, databaseName, trustedConnection, login, password, false)
        {
            AuthenticationMethod = authenticationMethod;
        }

        /// <summary>
        /// Creates the connection to a database with an authentication method, whether the
        /// password is stored with the project and whether connections are pooled.
        /// </summary>
        public MsSQLConnectionInfo(string serverName, string databaseName, bool trustedConnection, string login, string password,
            SqlAuthenticationMethod authenticationMethod, bool storeEncryptedPassword, bool pooling)
            : base(serverName, databaseName, trustedConnection, login, password, storeEncryptedPassword)
        {
            AuthenticationMethod = authenticationMethod;
            Pooling = pooling;
        }

        #region Properties

        /// <summary>How the login is checked; NotSpecified means Windows or SQL Server authentication (see <see cref="CurrentSession.TrustedConnection"/>).</summary>
        public SqlAuthenticationMethod AuthenticationMethod { get; set; } = SqlAuthenticationMethod.NotSpecified;

        /// <summary>The settings of an interactive Azure Active Directory login.</summary>
        public AzureInteractiveClient AzureInteractive { get; set; } = new AzureInteractiveClient();

        /// <summary>The name the connection is shown under.</summary>
        public string ConnectionName { get; set; } = string.Empty;

        /// <summary>Whether the connection is encrypted.</summary>
        public bool Encrypt { get; set; }

        /// <summary>The seconds to wait for the connection.</summary>
        public uint Timeout { get; set; } = 15;

        /// <summary>The seconds a command may run; 0 for no limit.</summary>
        public uint ExecutionTimeout { get; set; } = 7200;

        /// <summary>Whether connections are pooled.</summary>
        public bool Pooling { get; set; } = true;

        #endregion

        /// <inheritdoc/>
        protected override SqlConnectionStringBuilder CreateBuilder()
        {
            SqlConnectionStringBuilder builder;
            switch (AuthenticationMethod)
            {
                case SqlAuthenticationMethod.NotSpecified:
                case SqlAuthenticationMethod.SqlPassword:
                    builder = base.CreateBuilder();
                    break;
                default:
                    builder = new SqlConnectionStringBuilder();
                    builder.DataSource = ServerName ?? string.Empty;
                    if (!string.IsNullOrEmpty(DatabaseName))
                    {
                        builder.InitialCatalog = DatabaseName;
                    }
                    builder.Authentication = AuthenticationMethod;
                    if (AuthenticationMethod == SqlAuthenticationMethod.ActiveDirectoryInteractive)
                    {
                        if (AzureInteractive != null && !string.IsNullOrEmpty(AzureInteractive.Login))
                        {
                            builder.UserID = AzureInteractive.Login;
                        }
                    }
                    else if (AuthenticationMethod != SqlAuthenticationMethod.ActiveDirectoryIntegrated &&
                             AuthenticationMethod != SqlAuthenticationMethod.ActiveDirectoryManagedIdentity &&
                             AuthenticationMethod != SqlAuthenticationMethod.ActiveDirectoryMSI &&
                             AuthenticationMethod != SqlAuthenticationMethod.ActiveDirectoryDefault)
                    {
                        builder.UserID = Login ?? string.Empty;
                        builder.Password = Password ?? string.Empty;
                    }
                    break;
            }
            builder.ConnectTimeout = (int)Math.Min(Timeout, int.MaxValue);
            builder.Pooling = Pooling;
            builder.Encrypt = Encrypt ? SqlConnectionEncryptOption.Mandatory : SqlConnectionEncryptOption.Optional;
            builder.TrustServerCertificate = !Encrypt;
            builder.ApplicationName = ProductInfo.Instance.ProductName;
            return builder;
        }

        /// <summary>
        /// Takes the settings of another connection, all of them when it is a SQL Server one.
        /// </summary>
        public override void CopyFrom(BaseConnectionInfo source)
        {
            base.CopyFrom(source);
            MsSQLConnectionInfo info = source as MsSQLConnectionInfo;
            if (info != null)
            {
                AuthenticationMethod = info.AuthenticationMethod;
                AzureInteractive = info.AzureInteractive == null ? null : info.AzureInteractive.Clone();
                ConnectionName = info.ConnectionName;
                Encrypt = info.Encrypt;
                Timeout = info.Timeout;
                ExecutionTimeout = info.ExecutionTimeout;
                Pooling = info.Pooling;
            }
        }
    }
}
