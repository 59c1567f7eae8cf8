using System;
using Microsoft.Data.SqlClient;

namespace SelsaRen.Common.Db
{
    /// <summary>
    /// The connection of a session to a SQL Server database: server, database and login
    /// (Windows authentication when trusted).
    /// </summary>
    [Serializable]
    public class CurrentSession : BaseConnectionInfo
    {
        /// <summary>
        /// Creates an empty session with Windows authentication.
        /// </summary>
        public CurrentSession()
        {
        }

        /// <summary>
        /// Creates the session of a database.
        /// </summary>
        public CurrentSession(string serverName, string databaseName, bool trustedConnection, string login, string password, bool storeEncryptedPassword)
        {
            ServerName = serverName ?? string.Empty;
            DatabaseName = databaseName ?? string.Empty;
            TrustedConnection = trustedConnection;
            Login = login ?? string.Empty;
            Password = password ?? string.Empty;
            StoreEncryptedPassword = storeEncryptedPassword;
        }

        /// <summary>Whether Windows authentication is used rather than the login and password.</summary>
        public bool TrustedConnection { get; set; } = true;

        /// <summary>The SQL Server login.</summary>
        public string Login { get; set; } = string.Empty;

        /// <summary>The password of the login.</summary>
        public string Password { get; set; } = string.Empty;

        /// <summary>Whether the password is stored (encrypted) with the project.</summary>
        public bool StoreEncryptedPassword { get; set; }

        /// <summary>
        /// The SqlClient connection string of the session.
        /// </summary>
        public override string ConnectionString
        {
            get { return CreateBuilder().ConnectionString; }
        }

        /// <summary>
        /// The connection string builder with the server, database and login set.
        /// </summary>
        protected virtual SqlConnectionStringBuilder CreateBuilder()
        {
            SqlConnectionStringBuilder builder = new SqlConnectionStringBuilder();
            builder.DataSource = ServerName ?? string.Empty;
            if (!string.IsNullOrEmpty(DatabaseName))
            {
                builder.InitialCatalog = DatabaseName;
            }
            if (TrustedConnection)
            {
                builder.IntegratedSecurity = true;
            }
            else
            {
                builder.UserID = Login ?? string.Empty;
                builder.Password = Password ?? string.Empty;
            }
            return builder;
        }

        /// <summary>
        /// Takes the settings of another connection, the login too when it is a session.
        /// </summary>
        public override void CopyFrom(BaseConnectionInfo source)
        {
            base.CopyFrom(source);
            CurrentSession session = source as CurrentSession;
            if (session != null)
            {
                TrustedConnection = session.TrustedConnection;
                Login = session.Login;
                Password = session.Password;
                StoreEncryptedPassword = session.StoreEncryptedPassword;
            }
        }
    }
}
