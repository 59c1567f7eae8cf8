using Microsoft.Data.SqlClient;

namespace SelsaRen.Common.SsisLoader
{
    /// <summary>
    /// A package store on a SQL Server, reached with a login or, when the login is null, with
    /// Windows authentication.
    /// </summary>
    public abstract class ServerConnection : Connection
    {
        /// <summary>
        /// Creates the connection; a null login means Windows authentication.
        /// </summary>
        protected ServerConnection(string serverName, string login, string password)
        {
            ServerName = serverName;
            Login = login;
            Password = password;
        }

        /// <summary>
        /// The SQL Server name (server\instance).
        /// </summary>
        public string ServerName { get; private set; }

        /// <summary>
        /// The SQL login; null for Windows authentication.
        /// </summary>
        public string Login { get; private set; }

        /// <summary>
        /// The password of the SQL login.
        /// </summary>
        public string Password { get; private set; }

        /// <summary>
        /// Opens a connection to the given database of the server.
        /// </summary>
        internal SqlConnection Open(string database)
        {
            SqlConnectionStringBuilder builder = new SqlConnectionStringBuilder();
            builder.DataSource = ServerName;
            builder.InitialCatalog = database;
            if (string.IsNullOrEmpty(Login))
            {
                builder.IntegratedSecurity = true;
            }
            else
            {
                builder.UserID = Login;
                builder.Password = Password ?? string.Empty;
            }

            SqlConnection connection = new SqlConnection(builder.ConnectionString);
            try
            {
                connection.Open();
            }
            catch
            {
                connection.Dispose();
                throw;
            }

            return connection;
        }
    }
}
