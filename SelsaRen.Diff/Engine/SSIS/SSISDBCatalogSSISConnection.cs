/*
 * Describes a package source in a SQL Server SSISDB catalog. The server name and either Windows or
 * SQL login credentials are held in a CurrentSession. Connect and CheckConnect wrap those settings
 * in an SsisDbCatalogConnection and give it to the engine from InitPackageCompare through
 * ConnectToSsisDbCatalog. The XML attributes match the SQL Server package connection, so both read
 * and write settings the same way.
 */
using SelsaRen.Common.Db;
using SelsaRen.Common.Logging;
using SelsaRen.Common.SsisLoader;
using SelsaRen.Common.SsisLoader.Connections;
using SelsaRen.Diff.Engine.Helper;
using System;
using System.Linq;
using System.Xml;

namespace SelsaRen.Diff.Engine.SSIS
{
    class SSISDBCatalogSSISConnection : SSISConnection
    {
        /// <summary>
        /// ParsePropertyString replaces this object, so SqlServer returns the newly parsed session
        /// only after parsing.
        /// </summary>
        private CurrentSession m_sqlServer;
        public SSISDBCatalogSSISConnection()
        {
            m_sqlServer = new CurrentSession();
            PackageType = SSISType.SSISDBCatalog;
        }
        public IDatabaseInfo SqlServer { get { return m_sqlServer; } }
        public override string ShortConnectionTypeDescription
        {
            get { return "SSISDB Catalog"; }
        }
        public override string ShortConnectionDatasourceDescription
        {
            get
            {
                string packageName = string.Empty;
                //if single package selected, add 
                var selectedPackages = Packages.Where(x => x.Checked);
                // Server DB1 with one checked package Load gives DB1(Load). Any other count of
                // checked packages gives DB1.
                if (selectedPackages.Count() == 1)
                    packageName = selectedPackages.ElementAt(0).Name;

                if (string.IsNullOrEmpty(packageName))
                    return SqlServer.ServerName;
                return String.Format("{0}({1})", SqlServer.ServerName, packageName);
            }
        }
        public override bool CheckConnect()
        {
            InitPackageCompare();

            SsisDbCatalogConnection connection;
            // Windows authentication passes null credentials; SQL authentication passes the stored
            // login and password.
            if (SqlServer.TrustedConnection)
                connection = new SsisDbCatalogConnection(SqlServer.ServerName, null, null);
            else
                connection = new SsisDbCatalogConnection(SqlServer.ServerName, SqlServer.Login, SqlServer.Password);

            m_packageCompare.ConnectToSsisDbCatalog(connection);
            // Failures here, or in connecting, are not caught and reach the caller.
            m_packageCompare.GetPackagesList();

            return true;
        }

        public override bool Connect()
        {
            try
            {
                InitPackageCompare();

                SsisDbCatalogConnection connection;
                if (SqlServer.TrustedConnection)
                    connection = new SsisDbCatalogConnection(SqlServer.ServerName, null, null);
                else
                    connection = new SsisDbCatalogConnection(SqlServer.ServerName, SqlServer.Login, SqlServer.Password);

                m_packageCompare.ConnectToSsisDbCatalog(connection);

                return true;
            }
            catch (Exception ex)
            {
                // A failure is logged and reported only through the false result. ErrorMessage is
                // not set here, so ReloadPackagesList falls back to its role-based or generic
                // text.
                Logger.Error("Connect package compare of PackageContainer failed:");
                Logger.Exception(ex);
            }

            return false;
        }

        public override object Clone()
        {
            // The copy from the base Clone owns a separate CurrentSession, and this session is
            // passed to its Clone to bring the server settings over.
            SSISDBCatalogSSISConnection result = base.Clone() as SSISDBCatalogSSISConnection;
            if (result != null)
                result.SqlServer.Clone(m_sqlServer);
            return result;
        }

        protected override SSISConnection GetNewSSISConnection()
        {
            return new SSISDBCatalogSSISConnection();
        }

        protected override string GetPropertyString()
        {
            // The password is written through Crypto2.Encrypt only when storing is enabled and SQL
            // authentication is used. Login is written only for SQL authentication.
            return string.Format("TrustedConnection=\"{0}\" StoreEncryptedPassword=\"{1}\" Password=\"{2}\" Login=\"{3}\" Server=\"{4}\"", 
                m_sqlServer.TrustedConnection.ToString(),
                m_sqlServer.StoreEncryptedPassword.ToString(), 
                (m_sqlServer.StoreEncryptedPassword && !m_sqlServer.TrustedConnection) ? Crypto2.Encrypt(m_sqlServer.Password) : string.Empty,
                !m_sqlServer.TrustedConnection ? XmlHelper.XmlEncode(m_sqlServer.Login) : string.Empty,
                XmlHelper.XmlEncode(m_sqlServer.ServerName));
        }

        protected override void ParsePropertyString(XmlElement props)
        {
            // A new session makes any missing attribute take its CurrentSession default.
            m_sqlServer = new CurrentSession();
            if (props.HasAttribute("TrustedConnection"))
                m_sqlServer.TrustedConnection = bool.Parse(props.GetAttribute("TrustedConnection"));

            if (props.HasAttribute("StoreEncryptedPassword"))
                m_sqlServer.StoreEncryptedPassword = bool.Parse(props.GetAttribute("StoreEncryptedPassword"));

            if (props.HasAttribute("Server"))
                m_sqlServer.ServerName = props.GetAttribute("Server");

            // Login and Password are read only for SQL authentication, so TrustedConnection has to
            // be parsed before this check. An empty Password is left unset.
            if (!m_sqlServer.TrustedConnection)
            {
                if (props.HasAttribute("Password"))
                {
                    string encPassword = props.GetAttribute("Password");
                    if (!String.IsNullOrEmpty(encPassword))
                        m_sqlServer.Password = Crypto2.Decrypt(encPassword);
                }

                if (props.HasAttribute("Login"))
                    m_sqlServer.Login = props.GetAttribute("Login");
            }
        }
    }
}
