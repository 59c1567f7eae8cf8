// Stand-in for the connection info that SSMS keeps for each Object Explorer connection
// (Microsoft.SqlServer.Management.Common.SqlOlapConnectionInfoBase). The served SMO package has this
// type, but it needs Microsoft.Data.SqlClient 6, while the program is built on 5.2.2.
using System;
using System.Data.SqlClient;

namespace Microsoft.SqlServer.Management.Common
{
    /// <summary>
    /// The server, login and database of one connection.
    /// </summary>
    public class SqlOlapConnectionInfoBase
    {
        /// <summary>
        /// Creates the connection info of a server; a null user name means Windows authentication.
        /// </summary>
        public SqlOlapConnectionInfoBase(string serverName, string userName, string password)
        {
            ServerName = serverName;
            UserName = userName;
            Password = password;
            UseIntegratedSecurity = userName == null;
        }

        /// <summary>
        /// Gets or sets the server name.
        /// </summary>
        public string ServerName { get; set; }

        /// <summary>
        /// Gets or sets the database the connection opens; empty for the server's default.
        /// </summary>
        public string DatabaseName { get; set; } = string.Empty;

        /// <summary>
        /// Gets or sets the SQL Server login.
        /// </summary>
        public string UserName { get; set; }

        /// <summary>
        /// Gets or sets the password of the login.
        /// </summary>
        public string Password { get; set; }

        /// <summary>
        /// Gets or sets whether Windows authentication is used.
        /// </summary>
        public bool UseIntegratedSecurity { get; set; }

        /// <summary>
        /// Gets the server's version; null until the server has been queried.
        /// </summary>
        public Version ServerVersion { get; set; }

        /// <summary>
        /// Gets the connection string of this connection.
        /// </summary>
        public string ConnectionString
        {
            get
            {
                var builder = new SqlConnectionStringBuilder { DataSource = ServerName, IntegratedSecurity = UseIntegratedSecurity };
                if (!string.IsNullOrEmpty(DatabaseName))
                {
                    builder.InitialCatalog = DatabaseName;
                }
                if (!UseIntegratedSecurity)
                {
                    builder.UserID = UserName;
                    builder.Password = Password;
                }
                return builder.ConnectionString;
            }
        }
    }
}
