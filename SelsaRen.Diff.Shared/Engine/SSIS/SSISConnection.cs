/*
 * Keeps the settings for one side of an SSIS package comparison and loads the list of packages
 * available at that source. The abstract SSISConnection holds the package list, answers package
 * password requests, saves and restores its settings as XML, and reloads the package list through
 * a PackageCompare engine. Each subclass supplies its own server credentials, its connect logic
 * and its own attributes on the Properties element. SSISConnectionFactory reads the saved Type
 * attribute to choose which subclass to create. Connect or CheckConnect must run
 * InitPackageCompare before m_packageCompare is used; ReloadPackagesList does this by calling
 * Connect first.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Security.Principal;
using System.Xml;
using SelsaRen.Common.Logging;
using SelsaRen.Common.SsisLoader;
using System.Text;
using System.Reflection;
using SelsaRen.Diff.Shared.DiffCommon;
using SelsaRen.Common.UI;

namespace SelsaRen.Diff.Shared.Engine.SSIS
{
    /// <summary>
    /// Connection to packages deployed in an SSISDB catalog, using SQL Server credentials that are
    /// held in m_sqlServer and saved through GetPropertyString and ParsePropertyString.
    /// </summary>
    internal class SSISDBCatalogSSISConnection : SSISConnection
    {
        /// <summary>
        /// ParsePropertyString replaces this object outright, so a reference taken earlier from
        /// SqlServer no longer reflects later parsed settings.
        /// </summary>
        private SelsaRen.Common.MsSQL.Db.MsSQLConnectionInfo m_sqlServer;

        public SSISDBCatalogSSISConnection()
        {
            m_sqlServer = new SelsaRen.Common.MsSQL.Db.MsSQLConnectionInfo();
            // GetXml writes PackageType as the Type attribute, and SSISConnectionFactory uses it
            // to rebuild this same subclass.
            PackageType = SSISType.SSISDBCatalog;
        }

        public SelsaRen.Common.MsSQL.Db.MsSQLConnectionInfo SqlServer
        {
            get { return m_sqlServer; }
        }


        public override string ShortConnectionTypeDescription
        {
            get { return "SSISDB Catalog"; }
        }

        public override string ShortConnectionDatasourceDescription
        {
            get
            {
                string strPackage = string.Empty;
                // The label is the server name alone unless exactly one package is checked. For
                // example, with server SRV and only Pkg1 checked it returns "SRV(Pkg1)"; with two
                // checked, or none, it returns just "SRV".
                var x = Packages.Where(p => p.Checked);

                if (x.Count() == 1)
                {
                    strPackage = x.ElementAt(0).Name;
                }

                if (string.IsNullOrEmpty(strPackage))
                    return SqlServer.ServerName;

                return string.Format("{0}({1})", SqlServer.ServerName, strPackage);
            }
        }

        /// <summary>
        /// Unlike Connect, this has no try block, so connection or listing failures reach the
        /// caller as exceptions. It also asks the engine for the package list as a test.
        /// </summary>
        public override bool CheckConnect()
        {
            InitPackageCompare();

            SelsaRen.Common.SsisLoader.Connections.SsisDbCatalogConnection sqlServerConnection;

            if (SqlServer.TrustedConnection)
            {
                // For Windows authentication, null login and password are passed instead of the
                // stored values.
                sqlServerConnection = new SelsaRen.Common.SsisLoader.Connections.SsisDbCatalogConnection(SqlServer.ServerName, null, null);
            }
            else
            {
                sqlServerConnection = new SelsaRen.Common.SsisLoader.Connections.SsisDbCatalogConnection(SqlServer.ServerName, SqlServer.Login, SqlServer.Password);
            }

            m_packageCompare.ConnectToSsisDbCatalog(sqlServerConnection);

            // The list is not read here; the call only needs to succeed, and any failure throws.
            m_packageCompare.GetPackagesList();

            return true;
        }

        /// <summary>
        /// Returns false after logging any exception. ErrorMessage is left as it was, so after
        /// ReloadPackagesList clears it, an administrator sees that method's generic "Couldn't
        /// connect to SSIS" text.
        /// </summary>
        public override bool Connect()
        {
            try
            {
                InitPackageCompare();
                var sqlServerConnection = SqlServer.TrustedConnection ?
                new SelsaRen.Common.SsisLoader.Connections.SsisDbCatalogConnection(SqlServer.ServerName, null, null) :
                new SelsaRen.Common.SsisLoader.Connections.SsisDbCatalogConnection(SqlServer.ServerName, SqlServer.Login, SqlServer.Password);
                  
                m_packageCompare.ConnectToSsisDbCatalog(sqlServerConnection);
                return true;
            }
            catch (Exception ex)
            {
               Logger.Error("Connect package compare of PackageContainer failed:");
               Logger.Exception(ex);
            }
            return false;
        }

        public override object Clone()
        {
            // base.Clone builds the copy through GetNewSSISConnection, which returns this
            // subclass, so the cast succeeds. CopyFrom then copies the credentials into the
            // clone's own info object.
            SSISDBCatalogSSISConnection o = base.Clone() as SSISDBCatalogSSISConnection;
            if (o != null)
            {
                o.SqlServer.CopyFrom(m_sqlServer);
            }
            return o;
        }

        protected override SSISConnection GetNewSSISConnection()
        {
            return new SSISDBCatalogSSISConnection();
        }

        protected override string GetPropertyString()
        {
            // Produces the attribute text that GetXml places inside the Properties element.
            // Password is written encrypted only when StoreEncryptedPassword is set and Windows
            // authentication is off; otherwise it is empty. Login is empty for Windows
            // authentication. The bools format as "True"/"False", which bool.Parse reads back.
            return string.Format("TrustedConnection=\"{0}\" StoreEncryptedPassword=\"{1}\" Password=\"{2}\" Login=\"{3}\" Server=\"{4}\"", m_sqlServer.TrustedConnection,
                m_sqlServer.StoreEncryptedPassword,
                (m_sqlServer.StoreEncryptedPassword && !m_sqlServer.TrustedConnection) ? Crypto2.Encrypt(m_sqlServer.Password) : string.Empty,
                !m_sqlServer.TrustedConnection ? Engine.Helper.XmlHelper.XmlEncode(m_sqlServer.Login) : string.Empty,
                Engine.Helper.XmlHelper.XmlEncode(m_sqlServer.ServerName));
        }

        protected override void ParsePropertyString(XmlElement props)
        {
            // Starting from a fresh info object means an attribute missing from the XML leaves
            // that setting at the object's default rather than at a previously loaded value.
            m_sqlServer = new SelsaRen.Common.MsSQL.Db.MsSQLConnectionInfo();
            if (props.HasAttribute("TrustedConnection"))
            {
                // bool.Parse throws FormatException if the attribute text is not a valid boolean.
                m_sqlServer.TrustedConnection = bool.Parse(props.GetAttribute("TrustedConnection"));
            }
            if (props.HasAttribute("StoreEncryptedPassword"))
            {
                m_sqlServer.StoreEncryptedPassword = bool.Parse(props.GetAttribute("StoreEncryptedPassword"));
            }
            if (props.HasAttribute("Server"))
            {
                m_sqlServer.ServerName = props.GetAttribute("Server");
            }

            // TrustedConnection is read first because it decides whether Login and Password are
            // read at all.
            if (!m_sqlServer.TrustedConnection)
            {
                if (props.HasAttribute("Password"))
                {
                    string encryptedPassword = props.GetAttribute("Password");
                    // An empty Password attribute, as written when the password is not stored, is
                    // skipped so Decrypt is never called on it.
                    if (!string.IsNullOrEmpty(encryptedPassword))
                    {
                        m_sqlServer.Password = Crypto2.Decrypt(encryptedPassword);
                    }
                }
                if (props.HasAttribute("Login"))
                {
                    m_sqlServer.Login = props.GetAttribute("Login");
                }
            }
        }
    }

    /// <summary>
    /// Connection to packages stored on a SQL Server instance. It matches the SSISDB catalog class,
    /// but it connects through ConnectToSsisSqlServer and keeps the failure text in ErrorMessage.
    /// </summary>
    internal class SQLServerSSISConnection : SSISConnection
    {
        private SelsaRen.Common.MsSQL.Db.MsSQLConnectionInfo m_sqlServer;

        public SQLServerSSISConnection()
        {
            m_sqlServer = new SelsaRen.Common.MsSQL.Db.MsSQLConnectionInfo();
            PackageType = SSISType.SQLServerPackage;
        }

        public SelsaRen.Common.MsSQL.Db.MsSQLConnectionInfo SqlServer
        {
            get
            {
                return m_sqlServer;
            }
        }


        public override string ShortConnectionTypeDescription
        {
            get
            {
                return "SQL Server";
            }
        }

        /// <summary>
        /// Same label rule as the catalog connection: "SRV(Pkg1)" when exactly one package is
        /// checked, otherwise the server name alone.
        /// </summary>
        public override string ShortConnectionDatasourceDescription
        {
            get
            {
                string strPackage = string.Empty;
                var x = Packages.Where(p => p.Checked);

                if (x.Count() == 1)
                {
                    strPackage = x.ElementAt(0).Name;
                }

                if (string.IsNullOrEmpty(strPackage))
                    return SqlServer.ServerName;

                return string.Format("{0}({1})", SqlServer.ServerName, strPackage);
            }
        }

        /// <summary>
        /// Exceptions propagate to the caller. A successful return means the engine both connected
        /// and listed packages.
        /// </summary>
        public override bool CheckConnect()
        {
            InitPackageCompare();

            SsisSqlServerConnection sqlServerConnection;

            if (SqlServer.TrustedConnection)
            {
                sqlServerConnection = new SsisSqlServerConnection(SqlServer.ServerName, null, null);
            }
            else
            {
                sqlServerConnection = new SsisSqlServerConnection(SqlServer.ServerName, SqlServer.Login, SqlServer.Password);
            }

            m_packageCompare.ConnectToSsisSqlServer(sqlServerConnection);

            m_packageCompare.GetPackagesList();

            return true;
        }

        public override bool Connect()
        {
            try
            {
                InitPackageCompare();
                // Both branches create an SsisSqlServerConnection, so the cast back from the
                // ServerConnection variable always yields that object.
                SelsaRen.Common.SsisLoader.ServerConnection sqlServerConnection = SqlServer.TrustedConnection ?
                      new SsisSqlServerConnection(SqlServer.ServerName, null, null) :
                      new SsisSqlServerConnection(SqlServer.ServerName, SqlServer.Login, SqlServer.Password);
                m_packageCompare.ConnectToSsisSqlServer(sqlServerConnection as SsisSqlServerConnection);
                return true;
            }
            catch (Exception ex)
            {
                // ReloadPackagesList builds its user-facing text from this message. It checks for
                // the "Could not initialize SSIS libraries" prefix to detect missing Integration
                // Services.
                ErrorMessage = ex.Message;
                Logger.Error("Connect package compare of PackageContainer failed:");
                Logger.Exception(ex);
            }
            return false;
        }

        public override object Clone()
        {
            // The cast succeeds because GetNewSSISConnection returns this subclass. Credentials
            // are copied into the clone's own info object.
            SQLServerSSISConnection o = base.Clone() as SQLServerSSISConnection;
            if (o != null)
            {
                o.SqlServer.CopyFrom(m_sqlServer);
            }
            return o;
        }

        protected override SSISConnection GetNewSSISConnection()
        {
            return new SQLServerSSISConnection();
        }

        protected override string GetPropertyString()
        {
            // Uses the same attribute layout and rules as the catalog connection, so saved
            // settings read back through ParsePropertyString.
            return string.Format("TrustedConnection=\"{0}\" StoreEncryptedPassword=\"{1}\" Password=\"{2}\" Login=\"{3}\" Server=\"{4}\"", m_sqlServer.TrustedConnection,
                m_sqlServer.StoreEncryptedPassword,
                (m_sqlServer.StoreEncryptedPassword && !m_sqlServer.TrustedConnection) ? Crypto2.Encrypt(m_sqlServer.Password) : string.Empty,
                !m_sqlServer.TrustedConnection ? Engine.Helper.XmlHelper.XmlEncode(m_sqlServer.Login) : string.Empty,
                Engine.Helper.XmlHelper.XmlEncode(m_sqlServer.ServerName));
        }

        protected override void ParsePropertyString(XmlElement props)
        {
            // A fresh info object means missing attributes take the defaults rather than earlier
            // values. TrustedConnection is read before it gates the Login and Password attributes.
            m_sqlServer = new SelsaRen.Common.MsSQL.Db.MsSQLConnectionInfo();
            if (props.HasAttribute("TrustedConnection"))
            {
                m_sqlServer.TrustedConnection = bool.Parse(props.GetAttribute("TrustedConnection"));
            }
            if (props.HasAttribute("StoreEncryptedPassword"))
            {
                m_sqlServer.StoreEncryptedPassword = bool.Parse(props.GetAttribute("StoreEncryptedPassword"));
            }
            if (props.HasAttribute("Server"))
            {
                m_sqlServer.ServerName = props.GetAttribute("Server");
            }

            if (!m_sqlServer.TrustedConnection)
            {
                if (props.HasAttribute("Password"))
                {
                    string encryptedPassword = props.GetAttribute("Password");
                    // An empty Password attribute means no password was stored, so decryption is
                    // skipped.
                    if (!string.IsNullOrEmpty(encryptedPassword))
                    {
                        m_sqlServer.Password = Crypto2.Decrypt(encryptedPassword);
                    }
                }
                if (props.HasAttribute("Login"))
                {
                    m_sqlServer.Login = props.GetAttribute("Login");
                }
            }
        }
    }
    /// <summary>
    /// Implements IPackagePasswordProvider so that the PackageCompare engine can ask this object
    /// for package passwords through GetPassword.
    /// </summary>
    public abstract class SSISConnection : ICloneable, IPackagePasswordProvider
    {
        /// <summary>
        /// GetXml writes StorePackagePassword under this attribute name on the Properties element,
        /// and ParseXml reads it back.
        /// </summary>
        public const string STORE_ENCRYPTED_PASSWORD_ATTRIBUTE = "StorePackagePassword";

        /// <summary>
        /// Set only at the end of a successful ReloadPackagesList, so that later calls without
        /// forceReload can return at once without reconnecting.
        /// </summary>
        private bool m_packageListLoaded;
        /// <summary>
        /// Null until InitPackageCompare runs, which happens in Connect or CheckConnect.
        /// ReloadPackagesList replaces it after some failures.
        /// </summary>
        protected PackageCompare m_packageCompare;

        /// <summary>
        /// ReloadPackagesList clears this at the start and fills it when it builds a failure
        /// message.
        /// </summary>
        private string m_errorMessage = string.Empty;

        public SSISConnection()
        {
            Packages = new List<Package>();
            // Defaults to true; ParseXml overrides it only when the saved attribute is present.
            StorePackagePassword = true;
        }

        public abstract string ShortConnectionTypeDescription
        {
            get;
        }

        public bool StorePackagePassword
        {
            get;
            set;
        }

        public abstract string ShortConnectionDatasourceDescription
        {
            get;
        }

        public SSISType PackageType
        {
            get;
            set;
        }

        /// <summary>
        /// ParseXml replaces this list, and ReloadPackagesList clears and refills it from the
        /// server.
        /// </summary>
        public List<Package> Packages
        {
            get;
            set;
        }

        internal string ErrorMessage
        {
            get { return m_errorMessage; }
            set { m_errorMessage = value; }
        }

        /// <summary>
        /// Finds the first package whose Path matches path, ignoring case, and returns that
        /// package's stored password. It returns an empty string when no package matches.
        /// </summary>
        public string GetPassword(SelsaRen.Common.SsisLoader.Connection packageConnection, StorageType storageType, string path)
        {
            Package package = null;

            foreach (Package p in Packages)
            {
                if (string.Compare(p.Path, path, true) == 0)
                {
                    package = p;
                    break;
                }
            }

            if (package != null)
            {
                return package.Password;
            }

            return string.Empty;
        }
      
        /// <summary>
        /// Each folder sits beside the running assembly, one per SSIS version. All of them are
        /// passed to PackageCompare.Initialize.
        /// </summary>
        public static string LocalPath2005 = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "SSIS2005");
        public static string LocalPath2008 = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "SSIS2008");
        public static string LocalPath2012 = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "SSIS2012");
        public static string LocalPath2014 = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "SSIS2014");
        public static string LocalPath2016 = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "SSIS2016");
        public static string LocalPath2017 = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "SSIS2017");
        public static string LocalPath2019 = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "SSIS2019");

        /// <summary>
        /// Joins the file names from the Path attributes of all Package elements at any depth under
        /// el. For example, Paths "C:\a\x.dtsx" and "D:\y.dtsx" give "x.dtsx;y.dtsx". Empty Path
        /// attributes are skipped.
        /// </summary>
        public static string GetPackages(XmlElement el)
        {
            StringBuilder sb = new StringBuilder();
            try
            {
                foreach (XmlNode xn in el.GetElementsByTagName("Package"))
                {
                    XmlElement e = xn as XmlElement;
                    if (e != null)
                    {
                        string v = e.GetAttribute("Path");
                        if (!string.IsNullOrEmpty(v))
                        {
                            sb.Append(Path.GetFileName(v));
                            sb.Append(";");
                        }
                    }
                }
            }
            catch (Exception)
            {
                //ignore invalid document type, assume all other params are correct
            }

            //remove last ';'
            if (sb.Length > 0)
            {
                if (sb[sb.Length - 1] == ';')
                {
                    sb.Remove(sb.Length - 1, 1);
                }
            }

            return sb.ToString();
        }

        /// <summary>
        /// Returns the full path when there is exactly one package. Otherwise it returns file names
        /// joined by "; ", for example "x.dtsx; y.dtsx", or an empty string when there are none.
        /// </summary>
        public static string GetPackages2(XmlElement el)
        {
            StringCollection sc = new StringCollection();
            StringBuilder sb = new StringBuilder();
            try
            {
                foreach (XmlNode xn in el.GetElementsByTagName("Package"))
                {
                    XmlElement e = xn as XmlElement;
                    if (e != null)
                    {
                        string v = e.GetAttribute("Path");
                        if (!string.IsNullOrEmpty(v))
                        {
                            sc.Add(v);
                        }
                    }
                }
            }
            catch (Exception)
            {
                //ignore invalid document type, assume all other params are correct
            }

            if (sc.Count == 1)
            {
                return sc[0];
            }
            else
            {
                foreach (string s in sc)
                {
                    sb.Append(Path.GetFileName(s));
                    sb.Append("; ");
                }
                //remove last ';'
                if (sb.Length > 1)
                {
                    if (sb[sb.Length - 1] == ' ' && sb[sb.Length - 2] == ';')
                    {
                        sb.Remove(sb.Length - 2, 2);
                    }
                }
                return sb.ToString();
            }
        }

        /// <summary>
        /// Covers checked packages only. One package gives its full path; several give file names,
        /// one per line; none gives an empty string.
        /// </summary>
        public string GetPackagesDisplay()
        {
            StringCollection sc = new StringCollection();

            StringBuilder sb = new StringBuilder();
            foreach (Package p in Packages)
            {
                if (p.Checked)
                {
                    sc.Add(p.Path);
                }
            }

            if (sc.Count == 1)
            {
                return sc[0];
            }

            bool firstString = true;
            foreach (string s in sc)
            {
                if (!firstString)
                {
                    sb.Append(Environment.NewLine);
                }

                sb.Append(Path.GetFileName(s));
                firstString = false;
            }

            return sb.ToString();
        }

        public int GetCountCheckedPackages()
        {
            return Packages.Count(p => p.Checked);
        }

        /// <summary>
        /// Only file-based packages are checked on disk. Every package in the list must exist,
        /// checked or not, and an empty list counts as existing.
        /// </summary>
        public bool CheckIfPackagesExist()
        {
            if (PackageType != SSISType.Package)
            {
                return true;
            }

            return !Packages.Any(p => !File.Exists(p.Path));
        }

        public abstract bool CheckConnect();
        public abstract bool Connect();

        public string GetElementName(bool isSource)
        {
            // Gives "PackageLogon" for the source side and "PackageLogon2" for the other side.
            return string.Format("PackageLogon{0}", isSource ? string.Empty : "2");
        }

        public string GetXml(bool isSource)
        {
            StringBuilder sb = new StringBuilder();
            // Type is written as the enum's integer value; Enum.Parse in SSISConnectionFactory
            // accepts this numeric text.
            sb.Append(string.Format("<SSISConnection Type=\"{0}\">\r\n", ((int)PackageType).ToString()));
            // The subclass property text is inserted raw into the Properties element, so each
            // subclass must XML-encode its own values.
            sb.Append(string.Format("<Properties {2}=\"{0}\" {1}/>\r\n", StorePackagePassword.ToString(), GetPropertyString(), STORE_ENCRYPTED_PASSWORD_ATTRIBUTE));
            foreach (Package p in Packages)
            {
                sb.AppendLine(p.GetXml());
            }
            sb.Append("</SSISConnection>\r\n");
            return sb.ToString();
        }

        /// <summary>
        /// Reads only the first SSISConnection element found under el. Packages is replaced with an
        /// empty list even when no such element exists.
        /// </summary>
        public void ParseXml(XmlElement el)
        {
            Packages = new List<Package>();

            XmlNodeList connections = el.GetElementsByTagName("SSISConnection");
            if (connections != null)
            {
                if (connections.Count > 0)
                {
                    XmlElement con = connections[0] as XmlElement;
                    if (con != null)
                    {
                        XmlElement conProperties = con["Properties"];
                        if (conProperties != null)
                        {
                            if (conProperties.HasAttribute(STORE_ENCRYPTED_PASSWORD_ATTRIBUTE))
                            {
                                StorePackagePassword = bool.Parse(conProperties.GetAttribute(STORE_ENCRYPTED_PASSWORD_ATTRIBUTE));
                            }
                            // Subclass credentials are parsed only when a Properties child exists;
                            // otherwise they keep their current values.
                            ParsePropertyString(conProperties);
                        }
                        // Package elements are found at any depth under the connection element.
                        // Each one becomes a Package owned by this connection.
                        XmlNodeList packages = con.GetElementsByTagName("Package");
                        if (packages != null)
                        {
                            foreach (XmlElement e in packages)
                            {
                                Package p = new Package(this, e);
                                Packages.Add(p);
                            }
                        }
                    }
                }
            }
        }

        protected abstract string GetPropertyString();
        protected abstract void ParsePropertyString(XmlElement props);

        /// <summary>
        /// Initializes a throwaway engine to probe the libraries. It returns false only when
        /// Initialize throws or every version reports an error string, so one usable version is
        /// enough for true.
        /// </summary>
        public static bool CheckIntegrationServiceInstalled()
        {
            try
            {
                Logger.Info("Check if Integration Services are installed");
                PackageCompare temp = new PackageCompare();
                temp.Initialize(null, LocalPath2005, LocalPath2008, LocalPath2012, LocalPath2014, LocalPath2016, LocalPath2017, LocalPath2019);
                if (!string.IsNullOrEmpty(SsisLibraryManager.Instance2005Error) &&
                    !string.IsNullOrEmpty(SsisLibraryManager.Instance2008Error) &&
                    !string.IsNullOrEmpty(SsisLibraryManager.Instance2012Error) &&
                    !string.IsNullOrEmpty(SsisLibraryManager.Instance2014Error) &&
                    !string.IsNullOrEmpty(SsisLibraryManager.Instance2016Error) &&
                    !string.IsNullOrEmpty(SsisLibraryManager.Instance2017Error) &&
                    !string.IsNullOrEmpty(SsisLibraryManager.Instance2019Error))
                {
                    // When all versions fail, the 2016 error text becomes the exception message,
                    // and the catch below logs it.
                    throw new ApplicationException(SsisLibraryManager.Instance2016Error);
                }
            }
            catch (Exception ex)
            {
                Logger.Error("CheckIntegrationServiceInstalled failed:");
                Logger.Exception(ex);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Packages are rebuilt with the clone as their owner. The engine, the loaded flag and
        /// ErrorMessage are not copied, so the clone must connect on its own before it reloads.
        /// </summary>
        public virtual object Clone()
        {
            SSISConnection o = GetNewSSISConnection();

            o.StorePackagePassword = StorePackagePassword;
            o.PackageType = PackageType;
            foreach (Package p in Packages)
            {
                o.Packages.Add(new Package(o, p));
            }

            return o;
        }

        protected abstract SSISConnection GetNewSSISConnection();

        /// <summary>
        /// Reloads list of packages that are on the server
        /// </summary>
        /// <param name="forceReload">If true, list will be reloaded from server. If false and list
        /// have been already reloaded before, no reload will be made</param>
        /// <returns></returns>
        public bool ReloadPackagesList(bool forceReload)
        {
            // Cleared first so that a message left from an earlier call cannot show up after this
            // one.
            m_errorMessage = string.Empty;

            if (!forceReload)
            {
                if (m_packageListLoaded)
                {
                    return true;
                }
            }

            // Connect creates a fresh PackageCompare each time, so every reload works on a new
            // engine.
            bool connected = Connect();
            if (!connected)
            {
                WindowsPrincipal principal = new WindowsPrincipal(WindowsIdentity.GetCurrent());
                // A non-administrator gets the access-denied explanation whatever the actual
                // failure was.
                if (!principal.IsInRole(WindowsBuiltInRole.Administrator))
                {
                    m_errorMessage = string.Format("Access is denied for the selected SSIS package store." + Environment.NewLine + Environment.NewLine +
                                                   "By default, only administrators have access to SQL Server Integration Services." + Environment.NewLine +
                                                   Environment.NewLine +
                                                   "On Windows Vista and later, the process must be running with administrator privileges in order to connect to SQL Server Integration Services");
                    return false;
                }
                else
                {
                    if (ErrorMessage.Length > 0)
                    {
                        // This prefix marks a failure to load the SSIS libraries, which is
                        // reported as Integration Services not being installed.
                        if (ErrorMessage.StartsWith("Could not initialize SSIS libraries"))
                        {
                            m_errorMessage = string.Format("Integration services is not installed.{1}{0}", ErrorMessage, Environment.NewLine);
                        }
                        else
                        {
                            m_errorMessage = string.Format("Couldn't connect to SSIS. {0}", ErrorMessage);
                        }
                    }
                    else
                    {
                        m_errorMessage = "Couldn't connect to SSIS";
                    }
                }

                return false;
            }

            try
            {
                // Project files reload their metadata, while other types request the package list.
                // In both cases the results are then read from BackgroundLoadingPackagesList.
                if (PackageType == SSISType.SSISProjectFile)
                {
                    m_packageCompare.ReloadPackageMetadata();
                }
                else
                {
                    m_packageCompare.GetPackagesList();
                }
                PackagesListItemList packagesList = m_packageCompare.BackgroundLoadingPackagesList;
                // The list is cleared only after the engine call returns, so a failure in that
                // call leaves the previous packages in place.
                Packages.Clear();

                foreach (PackagesListItem item in packagesList)
                {
                    // Each item's loading exception is carried into its Package, so one unreadable
                    // package does not fail the whole list.
                    Packages.Add(new Package(this, item.PackagePath, item.LoadingException, true));
                }
            }
            catch (SsisPackageComparisonEngineException ssisEngineEx)
            {
                // Drops the engine, forces a full garbage collection and builds a new engine with
                // this object as password provider, so the next attempt starts fresh.
                m_packageCompare = null;
                GC.Collect();
                GC.WaitForFullGCComplete();
                m_packageCompare = new PackageCompare();
                m_packageCompare.PackagePasswordProvider = this;
                m_packageCompare.Initialize(LocalPath2005, LocalPath2008, LocalPath2012, LocalPath2014, LocalPath2016, LocalPath2017, LocalPath2019);

                if (
                    (ssisEngineEx.InnerException != null) &&
                    (ssisEngineEx.InnerException.Message.Contains("Connect to SSIS service on machine")) &&
                    (ssisEngineEx.InnerException.Message.Contains(" failed"))
                    )
                {
                    // Worked example: "Connect to SSIS service on machine SRV failed: Access is
                    // denied." gives msg1 "Connect to SSIS service on machine SRV failed" (six
                    // characters past index1) and msg2 "Access is denied" (from after "failed:" up
                    // to the next '.'). The result is "Connect to SSIS service on machine SRV
                    // failed.\nReason: Access is denied.".
                    int index1 = ssisEngineEx.InnerException.Message.IndexOf("failed:", StringComparison.CurrentCultureIgnoreCase);
                    int index2 = ssisEngineEx.InnerException.Message.IndexOf('.', index1 + 7);
                    if ((index1 >= 0) && (index2 >= 0))
                    {
                        string msg1 = ssisEngineEx.InnerException.Message.Substring(0, index1 + 6);
                        string msg2 = ssisEngineEx.InnerException.Message.Substring(index1 + 7, index2 - (index1 + 7)).Trim();
                        if ((msg1.Length > 0) && (msg2.Length > 0))
                        {
                            m_errorMessage = string.Format(System.Globalization.CultureInfo.CurrentCulture, "{0}.\nReason: {1}.", msg1, msg2);
                        }
                        else
                        {
                            m_errorMessage = "Connect to SSIS service on machine failed";
                        }
                    }
                    else
                    {
                        m_errorMessage = "Connect to SSIS service on machine failed";
                    }
                    return false;
                }

                // A wrong package password counts as success. It returns true without refilling
                // Packages and without setting m_packageListLoaded, so the next call without
                // forceReload reconnects.
                if (ssisEngineEx.Message.Contains("Incorrect password"))
                {
                    return true;
                }

                if (ssisEngineEx.ExceptionType == ExceptionType.LoadPackageListFailed)
                {
                    // When the failure is only the missing listing stored procedure,
                    // m_errorMessage stays empty and false is returned with no text.
                    if (!((ssisEngineEx.InnerException != null) &&
                          (ssisEngineEx.InnerException.Message.Contains("Could not find stored procedure 'msdb.dbo.sp_dts_listpackages'"))))
                    {
                        // The inner exception's message is preferred. An invalid-XML package error
                        // is replaced with a hint to check directory and file permissions.
                        m_errorMessage = ssisEngineEx.InnerException != null ? ssisEngineEx.InnerException.Message : ssisEngineEx.Message;
                        if (m_errorMessage != null)
                        {
                            if (m_errorMessage.Contains("Unable to load the package as XML because of package does not have a valid XML format"))
                                m_errorMessage = "Connection has failed:\r\nCheck permissions for the directory, the package and the DTSX files";
                        };
                    };
                }
                else
                {
                    m_errorMessage = ssisEngineEx.Message;
                }

                Logger.Error("ReloadPackagesList PackageContainer failed:");
                Logger.Exception(ssisEngineEx);

                return false;
            }
            catch (FileNotFoundException ex)
            {
                // These two catches report a missing install but keep the current engine, unlike
                // the other catches, which rebuild it.
                this.m_errorMessage = "Connection Failed: It is possible that Integration services is not installed.";
                Logger.Error("ReloadPackagesList PackageContainer failed:");
                Logger.Exception(ex);

                return false;
            }
            catch (TypeInitializationException ex)
            {
                this.m_errorMessage = "Connection Failed: It is possible that Integration services is not installed.";
                Logger.Error("ReloadPackagesList PackageContainer failed:");
                Logger.Exception(ex);

                return false;
            }
            catch (Exception te)
            {
                // Any other failure rebuilds the engine in the same way as the engine-exception
                // path, then reports the raw message.
                m_packageCompare = null;
                GC.Collect();
                GC.WaitForFullGCComplete();
                m_packageCompare = new PackageCompare();
                m_packageCompare.PackagePasswordProvider = this;
                m_packageCompare.Initialize(LocalPath2005, LocalPath2008, LocalPath2012, LocalPath2014, LocalPath2016, LocalPath2017, LocalPath2019);

                m_errorMessage = te.Message;
                Logger.Error("ReloadPackagesList PackageContainer failed:");
                Logger.Exception(te);
                return false;

            }
            // Only this path marks the list as loaded.
            m_packageListLoaded = true;
            return true;
        }

        /// <summary>
        /// Replaces any earlier engine. The password provider is assigned before Initialize runs.
        /// </summary>
        protected void InitPackageCompare()
        {
            m_packageCompare = new PackageCompare();
            m_packageCompare.PackagePasswordProvider = this;
            m_packageCompare.Initialize(null, LocalPath2005, LocalPath2008, LocalPath2012, LocalPath2014, LocalPath2016, LocalPath2017, LocalPath2019);
        }
    }

    public static class SSISConnectionFactory
    {
        /// <summary>
        /// Reads the Type attribute of the first SSISConnection element and returns an empty
        /// connection of the matching subclass. Its settings still have to be loaded with ParseXml.
        /// </summary>
        public static SSISConnection Get(XmlElement el)
        {
            SSISConnection con = null;
            XmlNodeList nodeCon = el.GetElementsByTagName("SSISConnection");
            if (nodeCon != null)
            {
                if (nodeCon.Count > 0)
                {
                    XmlElement e = nodeCon[0] as XmlElement;
                    if (e != null)
                    {
                        // Enum.Parse accepts the numeric text that GetXml writes and throws
                        // ArgumentException for empty or unknown text. A valid type not listed
                        // below, or a missing element, leaves con null.
                        switch ((SSISType)Enum.Parse(typeof(SSISType), e.GetAttribute("Type")))
                        {
                            case SSISType.SQLServerPackage:
                                con = new SQLServerSSISConnection();
                                break;

                            case SSISType.Package:
                                con = new FileSSISConnection();
                                break;

                            case SSISType.SSIS:
                                con = new SSISServerSSISConnection();
                                break;

                            case SSISType.SSISDBCatalog:
                                con = new SSISDBCatalogSSISConnection();
                                break;

                            case SSISType.SSISProjectFile:
                                con = new SSISProjectConnection();
                                break;
                        }
                    }
                }
            }

            return con;
        }
    }

}
