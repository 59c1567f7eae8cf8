using System;
using System.Text;
using System.Xml.Serialization;
using SelsaRen.Common.MsSQL.Db;
using Microsoft.Data.SqlClient;

namespace SelsaRen.Diff.Integration
{
    /// <summary>
    /// Use this class to define the connection parameters.  
    /// Session object was introduced since it was required by SelsaRen Compare
    /// </summary>
    [Serializable]
    public class Session
    {
        #region Part: Fields

        /// <summary>
        /// Connection info is kept out of binary serialization, so after deserialization it is null
        /// until CurrentSession rebuilds it.
        /// </summary>
        [NonSerialized]
        private MsSQLConnectionInfo m_currentSession;
        private string m_databaseName;
        private string m_login;
        private string m_password;
        private string m_serverName;
        private string m_serverType;
        private string m_authClientId;
        private string m_authRedirectUrl;
        private SqlAuthenticationMethod m_authntication;
        #endregion Part: Fields

        #region Part: Constructors

        public Session()
        {
            // Must be created before the setters below run, because each setter writes through to
            // it.
            m_currentSession = new MsSQLConnectionInfo();
            ServerName = "";
            DatabaseName = "";
        }

        /// <summary>
        /// Constructs the instance of object from its connection string. This actually constructs instance from SQL Connection object.
        /// </summary>
        /// <param name="connectionString">Text can be given in this format "Data Source=tcp:server_name\instance; initial catalog=database_name; User ID=UserID; Password=Password". If you have passwords with special characters, please enclose password in double quotes.</param>
        public Session(string connectionString)
        {
            var sqlConnectionStringBuilder = new SqlConnectionStringBuilder(connectionString);
            // Authentication method, server type and Azure settings in the string are dropped; an
            // empty User ID leads to a trusted connection.
            Init(sqlConnectionStringBuilder.DataSource, sqlConnectionStringBuilder.InitialCatalog,
                sqlConnectionStringBuilder.UserID, sqlConnectionStringBuilder.Password, null);
        }

        /// <summary>
        /// Constructs the instance of object. This constructs instance using individual connection data.
        /// </summary>
        /// <param name="serverName">Name of server.</param>
        /// <param name="databaseName">Database name.</param>
        /// <param name="login">Login user name.</param>
        /// <param name="password">Login password.</param>
        /// <param name="serverType">Type of the server.</param>
        public Session(string serverName, string databaseName, string login, string password, string serverType = null)
        {
            Init(serverName, databaseName, login, password, serverType);
        }

        /// <summary>
        /// Constructs object using Shared library's CurrentSession
        /// </summary>
        /// <param name="currentSession">Connection info of compare connection.</param>
        /// <param name="serverType">Type of the server.</param>
        public Session(MsSQLConnectionInfo currentSession, string serverType = null)
        {
            if (currentSession == null)
            {
                // A null argument gives an empty trusted session instead of an exception.
                Init(string.Empty, string.Empty, string.Empty, string.Empty, null);
                return;
            }

            // AzureInteractive is read without a null check, so it must be set on the given
            // connection info.
            Init(currentSession.ServerName, currentSession.DatabaseName, currentSession.Login,
                currentSession.Password, serverType, currentSession.AuthenticationMethod, 
                currentSession.AzureInteractive.ClientId, currentSession.AzureInteractive.RedirectUrl);
        }

        #endregion Part: Constructors

        #region Part: Properties

        /// <summary>
        /// Gets the Connection string.
        /// </summary>
        /// <value>The connection string.</value>
        public string ConnectionString
        {
            get 
            { 
                // Trusted mode follows an empty Login, as in Init.
                return new MsSQLConnectionInfo(ServerName, DatabaseName, string.IsNullOrEmpty(Login), Login, Password).ConnectionString; 
            }
        }

        /// <summary>
        /// Gets or sets the instance of <see cref="MsSQLConnectionInfo"/>.
        /// </summary>
        /// <value>The current session.</value>
        [XmlIgnore]
        public MsSQLConnectionInfo CurrentSession
        {
            get
            {
                if (m_currentSession == null)
                {
                    // The rebuilt connection info does not get the authentication method or the
                    // Azure settings.
                    if (string.IsNullOrEmpty(Login))
                    {
                        m_currentSession = new MsSQLConnectionInfo(ServerName, DatabaseName, true, string.Empty, string.Empty);
                    }
                    else
                    {
                        m_currentSession = new MsSQLConnectionInfo(ServerName, DatabaseName, false, Login, Password);
                    }
                }
                return m_currentSession;
            }
            set
            {
                // Throws NullReferenceException on null; the object passed in is not stored, only
                // its values are copied.
                if (value.TrustedConnection)
                {
                    ServerName = value.ServerName;
                    DatabaseName = value.DatabaseName;
                    // Clearing Login also switches the inner connection info to trusted mode.
                    Login = null;
                    Password = null;
                }
                else
                {
                    ServerName = value.ServerName;
                    DatabaseName = value.DatabaseName;
                    Login = value.Login;
                    Password = value.Password;
                    CurrentSession.TrustedConnection = false;
                }
            }
        }

        /// <summary>
        /// Gets or sets the name of the database.
        /// </summary>
        /// <value>The name of the database.</value>
        public string DatabaseName
        {
            get { return m_databaseName; }
            set
            {
                m_databaseName = value;
                // Write-through setters go through CurrentSession, which rebuilds the connection
                // info on a deserialized instance.
                CurrentSession.DatabaseName = value;
            }
        }

        /// <summary>
        /// Gets or sets the login.
        /// </summary>
        /// <value>The login.</value>
        public string Login
        { 
            get { return m_login; }
            set
            {
                m_login = value;
                CurrentSession.Login = value;
                // Setting a login does not turn trusted mode off by itself; Init and the
                // CurrentSession setter set the connection info as non-trusted.
                if (string.IsNullOrEmpty(value))
                {
                    CurrentSession.TrustedConnection = true;
                    // An empty login is stored as null, so Login never returns an empty string.
                    m_login = null;
                }
            }
        }

        /// <summary>
        /// Gets or sets the password.
        /// </summary>
        /// <value>The password.</value>
        public string Password
        {
            get
            {
                return m_password;
            }
            set
            {
                m_password = value;
                CurrentSession.Password = value;
                // An empty password is stored as null, while the inner connection info keeps the
                // empty string.
                if (string.IsNullOrEmpty(value))
                {
                    m_password = null;
                }
            }
        }

        /// <summary>
        /// Gets or sets the name of the server.
        /// </summary>
        /// <value>The name of the server.</value>
        public string ServerName
        {
            get { return m_serverName; }
            set
            {
                m_serverName = value;
                CurrentSession.ServerName = value;
            }
        }

        /// <summary>
        /// Gets or sets the type of the server.
        /// </summary>
        /// <value>The server type.</value>
        public string ServerType
        {
            get { return m_serverType; }
            set { m_serverType = value; }
        }

        /// <summary>
        /// Gets or sets the authentication client identifier
        /// </summary>
        /// <value>
        /// The authentication client identifier.
        /// </value>
        public string AuthClientId
        {
            get { return m_authClientId; }
            set { m_authClientId = value; }
        }

        /// <summary>
        /// Gets or sets the authentication redirect URL.
        /// </summary>
        /// <value>
        /// The authentication redirect URL.
        /// </value>
        public string AuthRedirectUrl
        {
            get { return m_authRedirectUrl; }
            set { m_authRedirectUrl = value; }
        }

        /// <summary>
        /// Gets or sets the authentication.
        /// </summary>
        /// <value>
        /// The authentication.
        /// </value>
        public SqlAuthenticationMethod AuthenticationMethod
        {
            get { return m_authntication; }
            set { m_authntication = value; }
        }

        /// <summary>
        /// Gets the sql connection.
        /// </summary>
        /// <value>The sql connection.</value>
        [XmlIgnore]
        public SqlConnection SqlConnection
        {
            // Opens a new connection on each read; the caller owns it and must dispose it. An
            // Active Directory method replaces Windows authentication.
            get { return GetConnection(ServerName, DatabaseName, Login, Password, AuthenticationMethod == SqlAuthenticationMethod.NotSpecified ? null : "Integrated Security=False;Authentication=" + AuthenticationMethod); }
        }

        /// <summary>
        /// Gets the trusted connection.
        /// </summary>
        /// <value>The trusted connection.</value>
        public bool TrustedConnection
        {
            // Comes from the inner connection info, not from Login, so it can be stale after
            // setter changes.
            get { return CurrentSession.TrustedConnection; }
        }

        #endregion Part: Properties

        #region Part: Methods

        #region Part: Public

        /// <summary>
        /// Returns a ConnectionString based on the specified server, database, and security info
        /// 
        /// If the received userName is null, the integrated security flag will be used
        /// in the returned connection string, otherwise the userName and password will be used
        /// (so ensure your password is correct before calling this)
        /// 
        /// If the extraOptions are given, they will be added to the end of the connectionString, for example
        /// the extraOptions might contain "packet size=4096;access token=something"
        /// 
        /// This allows easy connections to most servers without requiring a user to know
        /// how to format the server-specific connection string.
        /// </summary>
        /// <param name="server">Name of server.</param>
        /// <param name="databaseName">Database name.</param>
        /// <param name="userName">User name.</param>
        /// <param name="password">Login password.</param>
        /// <param name="extraOptions">Additional options.</param>
        /// <returns></returns>
        public static string GetConnectionString(string server, string databaseName, string userName, string password, string extraOptions)
        {
            var sb = new StringBuilder();
            sb.AppendFormat(@"data source={0};", server);

            if (userName == null)
            {
                if (password != null)
                {
                    // An integrated-security string cannot also carry a password, so this
                    // combination is rejected.
                    throw new ArgumentException("password should also be null when integrated authentication is desired");
                }
                sb.Append("integrated security=SSPI");
            }
            else
            {
                // Quotes in the password are doubled; for example pa"ss becomes User
                // ID=u;password="pa""ss". A null password is left out, as Active Directory
                // methods without one reject the keyword.
                sb.AppendFormat("User ID={0}", userName);
                if (password != null)
                    sb.AppendFormat(";password=\"{0}\"", password.Replace("\"", "\"\""));
            }

            if (extraOptions != null)
            {
                // Extra options are appended unchanged, before the catalog, so a later initial
                // catalog value takes precedence.
                sb.AppendFormat(";{0}", extraOptions);
            }
            if (!string.IsNullOrEmpty(databaseName))
            {
                // The database name is placed inside single quotes without escaping, so a name
                // containing a quote breaks the string.
                sb.AppendFormat(@";initial catalog='{0}'", databaseName);
            }
            return sb.ToString();
        }
        #endregion Part: Public

        #region Part: Private

        /// <summary>
        /// Gets the connection.
        /// </summary>
        /// <param name="server">Name of server.</param>
        /// <param name="databaseName">Database name.</param>
        /// <param name="userName">User name.</param>
        /// <param name="password">Login password.</param>
        /// <param name="extraOptions">Additional options.</param>
        /// <returns></returns>
        private SqlConnection GetConnection(string server, string databaseName, string userName, string password, string extraOptions = null)
        {
            // An empty user name is turned into null so that integrated security is chosen.
            if (string.IsNullOrEmpty(userName))
                userName = null;     // use integrated authentication flag

            if (string.IsNullOrEmpty(password))
                password = null;


            var connectionString = GetConnectionString(server, databaseName, userName, password, extraOptions);

            var realCon = new SqlConnection(connectionString);
            try
            {
                realCon.Open();
            }
            catch (Exception ex)
            {
                // The password is masked with the same length before it goes into the error text,
                // for example "abc" becomes "***".
                password = password == null ? null : new string('*', password.Length);
                connectionString = GetConnectionString(server, databaseName, userName, password, extraOptions);
                // The original exception is not kept as the inner exception, and realCon is not
                // disposed on failure.
                throw new InvalidOperationException(
                    string.Format("Could not connect to server with message: {0}.\n Connection string: {1}",
                    ex.Message, connectionString));
            }
            return realCon;
        }

        /// <summary>
        /// Initializes the specified server name.
        /// </summary>
        /// <param name="serverName">Name of the server.</param>
        /// <param name="databaseName">Name of the database.</param>
        /// <param name="login">The login.</param>
        /// <param name="password">The password.</param>
        /// <param name="serverType">Type of the server.</param>
        /// <param name="authentication">Authentication Method</param>
        /// <param name="authClientID">Authentication Client Id</param>
        /// <param name="authRedirectUrl">Authentication Redirect Url</param>
        private void Init(string serverName, string databaseName, string login, string password, string serverType = null,
            SqlAuthenticationMethod authentication = SqlAuthenticationMethod.NotSpecified, string authClientID = "", string authRedirectUrl = "")
        {
            // The fresh connection info must exist before the write-through setters run; it is
            // replaced again below.
            m_currentSession = new MsSQLConnectionInfo();

            ServerName = serverName;
            DatabaseName = databaseName;
            Login = login;
            Password = password;
            ServerType = serverType;           
            AuthenticationMethod = authentication;
            AuthClientId = authClientID;
            AuthRedirectUrl = authRedirectUrl;
            
            // An empty login gives a trusted connection, and the authentication method passed in
            // is not applied to it.
            if (string.IsNullOrEmpty(login))
            {
                m_currentSession = new MsSQLConnectionInfo(ServerName, DatabaseName, true, string.Empty, string.Empty);
            }
            else
            {
                m_currentSession = new MsSQLConnectionInfo(ServerName, DatabaseName, false, Login, Password, AuthenticationMethod);


                // Azure client settings are copied only for interactive Active Directory
                // authentication.
                if (AuthenticationMethod == SqlAuthenticationMethod.ActiveDirectoryInteractive)
                {
                    m_currentSession.AzureInteractive.ClientId = AuthClientId;
                    m_currentSession.AzureInteractive.RedirectUrl = AuthRedirectUrl;
                    m_currentSession.AzureInteractive.ServerName = ServerName;
                    m_currentSession.AzureInteractive.Login = Login;
                }
            }
        }

        #endregion Part: Private

        #endregion Part: Methods
    }
}
