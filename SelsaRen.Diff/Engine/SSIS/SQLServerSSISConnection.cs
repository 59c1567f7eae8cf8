/*
 * Describes a package source stored in a SQL Server instance. The server name and either Windows
 * or SQL login credentials are kept in a CurrentSession. Connect and CheckConnect wrap those
 * settings in an SsisSqlServerConnection and pass it to the PackageCompare that the base
 * InitPackageCompare creates. GetPropertyString and ParsePropertyString use the same attribute
 * names, so the settings survive the base class's XML round trip.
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
    class SQLServerSSISConnection : SSISConnection
    {
        /// <summary>
        /// ParsePropertyString swaps in a new instance, so a reference taken through SqlServer
        /// before parsing will not show the loaded settings.
        /// </summary>
        private CurrentSession m_sqlServer;
        public SQLServerSSISConnection()
        {
            m_sqlServer = new CurrentSession();
            // The base GetXml writes this as the Type attribute, and SSISConnectionFactory reads
            // it back to recreate this class.
            PackageType = SSISType.SQLServerPackage;
        }
        public IDatabaseInfo SqlServer { get { return m_sqlServer; } }

        public override string ShortConnectionTypeDescription
        {
            get { return "SQL Server"; }
        }

        public override string ShortConnectionDatasourceDescription
        {
            get
            {
                string packageName = string.Empty;
                //if single package selected, add 
                var selectedPackages = Packages.Where(x => x.Checked);
                // Only exactly one checked package adds its name. Server SRV with one checked
                // package Sales gives SRV(Sales); zero or two checked packages give SRV alone.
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

            SsisSqlServerConnection connection;
            // Under Windows authentication, null is passed for login and password, so any stored
            // credentials are left out.
            if (SqlServer.TrustedConnection)
                connection = new SsisSqlServerConnection(SqlServer.ServerName, null, null);
            else
                connection = new SsisSqlServerConnection(SqlServer.ServerName, SqlServer.Login, SqlServer.Password);

            m_packageCompare.ConnectToSsisSqlServer(connection);
            // Unlike Connect, this method lets any failure in connecting or listing reach the
            // caller as an exception.
            m_packageCompare.GetPackagesList();

            return true;
        }

        public override bool Connect()
        {
            try
            {
                InitPackageCompare();

                SsisSqlServerConnection connection;
                if (SqlServer.TrustedConnection)
                    connection = new SsisSqlServerConnection(SqlServer.ServerName, null, null);
                else
                    connection = new SsisSqlServerConnection(SqlServer.ServerName, SqlServer.Login, SqlServer.Password);

                m_packageCompare.ConnectToSsisSqlServer(connection);

                return true;
            }
            catch (Exception ex)
            {
                // ReloadPackagesList builds its user-facing text from ErrorMessage when Connect
                // returns false.
                ErrorMessage = ex.Message;

                Logger.Error("Connect package compare of PackageContainer failed:");
                Logger.Exception(ex);
            }

            return false;
        }

        public override object Clone()
        {
            // The base Clone builds the copy through GetNewSSISConnection, so the copy already
            // owns its own CurrentSession. This session is handed to that copy's Clone to carry
            // the server settings across.
            SQLServerSSISConnection result = base.Clone() as SQLServerSSISConnection;
            if (result != null)
                result.SqlServer.Clone(m_sqlServer);
            return result;
        }

        protected override SSISConnection GetNewSSISConnection()
        {
            return new SQLServerSSISConnection();
        }

        protected override string GetPropertyString()
        {
            // The password goes through Crypto2.Encrypt and is written only when
            // StoreEncryptedPassword is on and SQL authentication is used. Login is written only
            // for SQL authentication; otherwise both attributes are empty.
            return string.Format("TrustedConnection=\"{0}\" StoreEncryptedPassword=\"{1}\" Password=\"{2}\" Login=\"{3}\" Server=\"{4}\"", 
                m_sqlServer.TrustedConnection.ToString(),
                m_sqlServer.StoreEncryptedPassword.ToString(),
                (m_sqlServer.StoreEncryptedPassword && !m_sqlServer.TrustedConnection) ? Crypto2.Encrypt(m_sqlServer.Password) : string.Empty,
                !m_sqlServer.TrustedConnection ? XmlHelper.XmlEncode(m_sqlServer.Login) : string.Empty, 
                XmlHelper.XmlEncode(m_sqlServer.ServerName));
        }

        protected override void ParsePropertyString(XmlElement props)
        {
            // Starting from a new session means an attribute missing from the XML leaves the
            // CurrentSession default rather than an earlier value.
            m_sqlServer = new CurrentSession();
            if (props.HasAttribute("TrustedConnection"))
                m_sqlServer.TrustedConnection = bool.Parse(props.GetAttribute("TrustedConnection"));

            if (props.HasAttribute("StoreEncryptedPassword"))
                m_sqlServer.StoreEncryptedPassword = bool.Parse(props.GetAttribute("StoreEncryptedPassword"));

            if (props.HasAttribute("Server"))
                m_sqlServer.ServerName = props.GetAttribute("Server");

            // TrustedConnection must already be parsed here because it decides whether Password
            // and Login are read at all. An empty Password attribute is not decrypted.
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
