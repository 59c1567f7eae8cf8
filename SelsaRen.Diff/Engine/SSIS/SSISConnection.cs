/*
 * Base for a saved SSIS package source. It keeps the package list with per-package passwords,
 * writes and reads its settings as an SSISConnection XML element, and loads the package list
 * through a PackageCompare engine. Subclasses supply the source-specific attributes, the way to
 * reach the store, and a blank instance for Clone. ReloadPackagesList drives loading: it calls the
 * subclass Connect, which rebuilds m_packageCompare through InitPackageCompare, then asks that
 * engine for the list and turns each entry into a Package. Errors go into m_errorMessage, which
 * subclasses share through ErrorMessage and which is cleared at the start of each reload.
 */
using System;
using SelsaRen.Common.Logging;
using System.Collections.Generic;
using System.Text;
using System.Xml;
using System.IO;
using System.Linq;
using SelsaRen.Common;
using SelsaRen.Common.SsisLoader;
using SelsaRen.Common.SsisLoader.Connections;

namespace SelsaRen.Diff.Engine.SSIS
{
    /// <summary>
    /// Represents the SSIS package connection
    /// </summary>
    public abstract class SSISConnection : ICloneable, IPackagePasswordProvider
    {
        /// <summary>
        /// This is the XML attribute name for StorePackagePassword on the Properties element. It is
        /// separate from the StoreEncryptedPassword attribute that subclasses write for the server
        /// password.
        /// </summary>
        public const string STORE_ENCRYPTED_PASSWORD_ATTRIBUTE = "StorePackagePassword";
        #region Constructors

        /// <summary>
        /// Packages starts empty and StorePackagePassword starts true. ParseXml changes the flag
        /// only when the attribute is present.
        /// </summary>
        public SSISConnection()
        {
            Packages = new List<Package>();
            StorePackagePassword = true;
        }

        #endregion

        #region Properties
        /// <summary>
        /// These are folders beside the executing assembly's file, one per SSIS version. They are
        /// passed together to PackageCompare.Initialize so the engine can load version-specific
        /// libraries.
        /// </summary>
        public static string LocalPath2005 = Path.Combine(Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location), "SSIS2005");
        public static string LocalPath2008 = Path.Combine(Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location), "SSIS2008");
        public static string LocalPath2012 = Path.Combine(Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location), "SSIS2012");
        public static string LocalPath2014 = Path.Combine(Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location), "SSIS2014");
        public static string LocalPath2016 = Path.Combine(Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location), "SSIS2016");
        public static string LocalPath2017 = Path.Combine(Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location), "SSIS2017");
        public static string LocalPath2019 = Path.Combine(Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location), "SSIS2017");
        public bool StorePackagePassword { get; set; }
        public SSISType PackageType { get; set; }
        public List<Package> Packages { get; set; }
        /// <summary>
        /// This is shared between subclass Connect methods, which may set it, and
        /// ReloadPackagesList, which reads it to build the message returned after a failed connect.
        /// </summary>
        internal string ErrorMessage 
        {
            get { return m_errorMessage; }
            set { m_errorMessage = value; }
        }
        #endregion

        #region Abstract Properties

        /// <summary>
        /// Subclasses build the datasource text from their server name, adding a package name only
        /// when exactly one package is checked.
        /// </summary>
        public abstract string ShortConnectionTypeDescription { get; }
        public abstract string ShortConnectionDatasourceDescription { get; }

        #endregion
        /// <summary>
        /// Returns the stored password for the selected package
        /// </summary>        
        public string GetPassword(Connection packageConnection, StorageType storageType, string path)
        {
            // This is the IPackagePasswordProvider lookup the engine reaches through
            // PackagePasswordProvider. It matches only on path, case-insensitively, and takes the
            // first hit. For example, C:\P\A.dtsx finds a package stored as c:\p\a.dtsx. An
            // unknown path returns an empty string.
            Package packageDetails = null;
            foreach (Package package in Packages)
            {
                if (string.Compare(package.Path, path, true) == 0)
                {
                    packageDetails = package;
                    break;
                }
            }

            if (packageDetails != null)
                return packageDetails.Password;

            return String.Empty;
        }

        #region Methods

        /// <summary>
        /// Check if SSIS package connection is valid
        /// </summary>
        public abstract bool CheckConnect();

        /// <summary>
        /// Connects to package
        /// </summary>
        public abstract bool Connect();


        /// <summary>
        /// Configures the connection properties
        /// </summary>
        protected abstract string GetPropertyString();

        /// <summary>
        /// This receives the Properties element whose attributes GetPropertyString produced, so
        /// both must agree on attribute names and formats.
        /// </summary>
        protected abstract void ParsePropertyString(XmlElement props);

        /// <summary>
        /// Clone relies on this to get an empty instance of the concrete type before copying shared
        /// state into it.
        /// </summary>
        protected abstract SSISConnection GetNewSSISConnection();

        /// <summary>
        /// Gets the name of packages associated with this connection
        /// </summary>
        /// <param name="el">Connection element from XML</param>
        public static string GetPackages(XmlElement el)
        {
            // Package elements are found at any depth under el. File names are joined with
            // semicolons, so paths C:\a\x.dtsx and D:\y.dtsx give x.dtsx;y.dtsx. Any exception
            // stops collection quietly and returns what was gathered so far.
            StringBuilder sb = new StringBuilder();
            try
            {
                XmlNodeList packages = el.GetElementsByTagName("Package");

                foreach (XmlNode packageNode in packages)
                {
                    XmlElement packageElement = packageNode as XmlElement;

                    if (packageElement != null)
                    {
                        string path = packageElement.GetAttribute("Path");
                        if (!string.IsNullOrEmpty(path))
                        {
                            sb.Append(Path.GetFileName(path));
                            sb.Append(";");
                        }
                    }
                }
            }
            catch (Exception) { }
            // This drops the separator added after the last name. No paths gives an empty string.
            if (sb.Length > 0 && sb[sb.Length - 1] == ';') sb.Remove(sb.Length - 1, 1);
            return sb.ToString();
        }

        /// <summary>
        /// Paths are collected first so that the single-package case can return the full path.
        /// </summary>
        public static string GetPackages2(XmlElement el)
        {
            System.Collections.Specialized.StringCollection packagePaths = new System.Collections.Specialized.StringCollection();
            StringBuilder sb = new StringBuilder();
            try
            {
                XmlNodeList packages = el.GetElementsByTagName("Package");

                foreach (XmlNode packageNode in packages)
                {
                    XmlElement packageElement = packageNode as XmlElement;

                    if (packageElement != null)
                    {
                        string path = packageElement.GetAttribute("Path");
                        if (!string.IsNullOrEmpty(path))
                        {
                            packagePaths.Add(path);
                        }
                    }
                }
            }
            catch (Exception) { }
            // One package returns its full path, for example C:\a\x.dtsx. Several return file
            // names joined by "; ", as in x.dtsx; y.dtsx.
            if (packagePaths.Count == 1)
            {
                return packagePaths[0];
            }
            foreach (string path in packagePaths)
            {
                sb.Append(Path.GetFileName(path));
                sb.Append("; ");
            }
            // This trims the final "; " pair; the length check guards the two-character lookback.
            if (sb.Length > 1 && sb[sb.Length - 1] == ' ' && sb[sb.Length - 2] == ';')
            {
                sb.Remove(sb.Length - 2, 2);
            }
            return sb.ToString();
        }
        /// <summary>
        /// Only checked packages count. One checked package gives its full path, several give file
        /// names on separate lines, and none gives an empty string.
        /// </summary>
        public string GetPackagesDisplay()
        {
            System.Collections.Specialized.StringCollection packagePaths = new System.Collections.Specialized.StringCollection();
            StringBuilder sb = new StringBuilder();
            foreach (Package package in Packages)
            {
                if (package.Checked)
                {
                    packagePaths.Add(package.Path);
                }
            }
            if (packagePaths.Count == 1)
            {
                return packagePaths[0];
            }
            bool firstLoop = true;
            foreach (string path in packagePaths)
            {
                if (!firstLoop)
                {
                    sb.Append(Environment.NewLine);
                }
                sb.Append(Path.GetFileName(path));
                firstLoop = false;
            }
            return sb.ToString();
        }

        public int GetCountCheckedPackages()
        {
            return Enumerable.Count(Packages, p => p.Checked);
        }

        /// <summary>
        /// Generates connection name
        /// </summary>
        public string GetElementName(bool isSource)
        {
            // The source side gets PackageLogon and the other side gets PackageLogon2.
            return string.Format("PackageLogon{0}", isSource ? string.Empty : "2");
        }

        /// <summary>
        /// Returns the xml that represents the connection
        /// </summary>
        public string GetXml(bool isSource)
        {
            StringBuilder sb = new StringBuilder();
            // Type is written as the enum's integer value, and the factory's Enum.Parse accepts
            // that numeric text. The Properties element carries StorePackagePassword first, then
            // the subclass attributes. The output looks like <SSISConnection Type="n"><Properties
            // StorePackagePassword="True" Server="..."/>, followed by one line per Package and a
            // closing tag.
            sb.Append(string.Format("<SSISConnection Type=\"{0}\">\r\n", ((int)this.PackageType).ToString()));
            sb.Append(string.Format("<Properties {2}=\"{0}\" {1}/>\r\n", this.StorePackagePassword.ToString(), GetPropertyString(), STORE_ENCRYPTED_PASSWORD_ATTRIBUTE));
            foreach (Package package in this.Packages)
                sb.AppendLine(package.GetXml());
            sb.Append("</SSISConnection>\r\n");
            return sb.ToString();
        }

        /// <summary>
        /// Sets the properties of the connection from XML
        /// </summary>
        /// <param name="el"></param>
        public void ParseXml(XmlElement el)
        {
            // The list is reset before anything is read, so packages from earlier parsing never
            // remain, even when the element holds no SSISConnection.
            Packages = new List<Package>();

            XmlNodeList connectionNodes = el.GetElementsByTagName("SSISConnection");

            // Only the first SSISConnection element found under el is read.
            if (connectionNodes != null && connectionNodes.Count > 0)
            {
                XmlElement connectionNode = connectionNodes[0] as XmlElement;
                if (connectionNode != null)
                {
                    XmlElement propertiesElement = connectionNode["Properties"];

                    if (propertiesElement != null)
                    {
                        // bool.ToString in GetXml writes True or False, which bool.Parse reads
                        // back; any other text throws.
                        if (propertiesElement.HasAttribute(STORE_ENCRYPTED_PASSWORD_ATTRIBUTE))
                            this.StorePackagePassword = bool.Parse(propertiesElement.GetAttribute(STORE_ENCRYPTED_PASSWORD_ATTRIBUTE));

                        ParsePropertyString(propertiesElement);
                    }

                    XmlNodeList packagesList = connectionNode.GetElementsByTagName("Package");
                    if (packagesList != null)
                    {
                        // Each Package is built with this connection as its owner, matching how
                        // Clone and ReloadPackagesList create packages.
                        foreach (XmlElement packageElement in packagesList)
                        {
                            Package package = new Package(this, packageElement);
                            Packages.Add(package);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// This returns true when at least one SSIS version library loaded without error, meaning
        /// one of the seven version error strings is empty. The exception thrown when all seven are
        /// set, and any failure in Initialize, end in the catch, which logs and returns false.
        /// </summary>
        public static bool CheckIntegrationServiceInstalled()
        {
            try
            {
                Logger.Info("Check if Integration Services are installed");
                PackageCompare pckComp = new PackageCompare();
                pckComp.Initialize(null, SSISConnection.LocalPath2005, SSISConnection.LocalPath2008, SSISConnection.LocalPath2012, SSISConnection.LocalPath2014, SSISConnection.LocalPath2016, SSISConnection.LocalPath2017, SSISConnection.LocalPath2019);
                if (!String.IsNullOrEmpty(SsisLibraryManager.Instance2005Error) && !String.IsNullOrEmpty(SsisLibraryManager.Instance2008Error) && !String.IsNullOrEmpty(SsisLibraryManager.Instance2012Error) && !String.IsNullOrEmpty(SsisLibraryManager.Instance2014Error) && !String.IsNullOrEmpty(SsisLibraryManager.Instance2016Error) && !String.IsNullOrEmpty(SsisLibraryManager.Instance2017Error) && !String.IsNullOrEmpty(SsisLibraryManager.Instance2019Error))
                {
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
        /// Returns copy of current connection
        /// </summary>
        public virtual object Clone()
        {
            // The copy gets its own Package objects tied to the new connection. ErrorMessage, the
            // engine and the loaded flag are not copied, so the first ReloadPackagesList on the
            // copy connects and loads again. Subclasses copy their own fields after calling this.
            SSISConnection newConnection = GetNewSSISConnection();
            newConnection.StorePackagePassword = this.StorePackagePassword;
            newConnection.PackageType = this.PackageType;
            foreach (Package package in Packages)
                newConnection.Packages.Add(new Package(newConnection, package));
            return newConnection;
        }

        #endregion

        #region private

        /// <summary>
        /// Package-list loading records its errors here, while subclass Connect methods reach it
        /// through ErrorMessage.
        /// </summary>
        private string m_errorMessage = String.Empty;
        /// <summary>
        /// Flags if the package list loaded and servers as cache for loading package list
        /// </summary>
        private bool m_packageListLoaded = false;
        /// <summary>
        /// Every subclass Connect replaces this with a new engine from InitPackageCompare. The
        /// catch blocks in ReloadPackagesList also replace it after some failures.
        /// </summary>
        protected SelsaRen.Common.SsisLoader.PackageCompare m_packageCompare;

        #endregion



        /// <summary>
        /// Retrieves a list of packages from the server
        /// </summary>
        public bool ReloadPackagesList(bool forceReload)
        {
            // Clearing the message first means any message read after this call comes from this
            // call alone.
            m_errorMessage = string.Empty;
            // Once a load has succeeded, a call without forceReload returns true at once without
            // connecting.
            if (forceReload || !m_packageListLoaded)
            {
                if (this.Connect())
                {
                    try
                    {
                        // Project files refresh their metadata, while other package types ask the
                        // engine for its package list. In both cases the result is read from
                        // BackgroundLoadingPackagesList.
                        if (this.PackageType == SSISType.SSISProjectFile)
                            m_packageCompare.ReloadPackageMetadata();
                        else
                            m_packageCompare.GetPackagesList();

                        PackagesListItemList packageList = m_packageCompare.BackgroundLoadingPackagesList;

                        // The old list is cleared only after the engine call has returned, so an
                        // exception thrown by that call leaves the previous packages in place.
                        Packages.Clear();

                        foreach (PackagesListItem value in packageList)
                            this.Packages.Add(new Package(this, value.PackagePath, value.LoadingException, true));
                    }
                    catch (SsisPackageComparisonEngineException ex)
                    {
                        //Protection from bug in he engine - the PackageContainer could stay in wrong condition
                        m_packageCompare = null;
                        // The engine is rebuilt with the version library paths before the message
                        // is worked out, so the next call starts from a new PackageCompare.
                        GC.Collect();
                        GC.WaitForFullGCComplete();
                        m_packageCompare = new PackageCompare();
                        m_packageCompare.PackagePasswordProvider = this;
                        m_packageCompare.Initialize(LocalPath2005, LocalPath2008, LocalPath2012, LocalPath2014, LocalPath2016, LocalPath2017, LocalPath2019);

                        // For an inner message such as "Connect to SSIS service on machine M
                        // failed: Access is denied. More", failedPos points at "failed:". The
                        // first part runs through "failed", and the second part is the text up to
                        // the next dot, trimmed. The result is "Connect to SSIS service on machine
                        // M failed.\nReason: Access is denied.".
                        if (ex.InnerException != null && ex.InnerException.Message.Contains("Connect to SSIS service on machine") && ex.InnerException.Message.Contains(" failed"))
                        {
                            int failedPos = ex.InnerException.Message.IndexOf("failed:", StringComparison.CurrentCultureIgnoreCase);
                            int dotPos = ex.InnerException.Message.IndexOf('.', failedPos + 7);
                            if (failedPos >= 0 && dotPos >= 0)
                            {
                                string firstPart = ex.InnerException.Message.Substring(0, failedPos + 6);
                                string secondPart = ex.InnerException.Message.Substring(failedPos + 7, dotPos - (failedPos + 7)).Trim();
                                m_errorMessage = (firstPart.Length > 0 && secondPart.Length > 0) ? string.Format(System.Globalization.CultureInfo.CurrentCulture, "{0}.\nReason: {1}.", firstPart, secondPart) : "Connect to SSIS service on machine failed";
                            }
                            else
                                m_errorMessage = "Connect to SSIS service on machine failed";
                            return false;
                        }
                        else if (ex.Message.Contains("Incorrect password"))
                        {//Accept this exception
                            // This returns success, but the list is not marked loaded, so the next
                            // call without forceReload tries again.
                            return true;
                        }
                        else if (ex.ExceptionType == ExceptionType.SqlError)
                        {
                            // When only the msdb stored procedure for listing packages is missing,
                            // the message stays empty and the method falls through to logging and
                            // returning false.
                            if (ex.InnerException == null || !ex.InnerException.Message.Contains("Could not find stored procedure 'msdb.dbo.sp_dts_listpackages'"))
                            {
                                // The inner message is preferred. A package that is not valid XML
                                // is reported as a permissions problem on the folder and DTSX
                                // files.
                                m_errorMessage = ex.InnerException != null ? ex.InnerException.Message : ex.Message;
                                if (m_errorMessage != null && m_errorMessage.Contains("Unable to load the package as XML because of package does not have a valid XML format"))
                                    m_errorMessage = "Connection has failed:\r\nCheck permissions for the directory, the package and the DTSX files";
                            }
                        }
                        else
                            m_errorMessage = ex.Message;

                        Logger.Error("ReloadPackagesList PackageContainer failed:");
                        Logger.Exception(ex);
                        return false;
                    }
                    catch (FileNotFoundException ex)
                    {
                        // A missing file or a failed type initializer is reported as SSIS not
                        // installed. Unlike the other catches, the engine is not rebuilt here.
                        m_errorMessage = "Connection Failed: It is possible that Integration services is not installed.";
                        Logger.Error("ReloadPackagesList PackageContainer failed:");
                        Logger.Exception(ex);
                        return false;
                    }
                    catch (TypeInitializationException ex)
                    {
                        m_errorMessage = "Connection Failed: It is possible that Integration services is not installed.";
                        Logger.Error("ReloadPackagesList PackageContainer failed:");
                        Logger.Exception(ex);
                        return false;
                    }
                    catch (Exception ex)
                    {
                        //Protection from bug in he engine - the PackageContainer could stay in wrong condition
                        m_packageCompare = null;
                        GC.Collect();
                        GC.WaitForFullGCComplete();
                        // Any other exception also gets a new engine, and its own message becomes
                        // the error text.
                        m_packageCompare = new PackageCompare();
                        m_packageCompare.PackagePasswordProvider = this;
                        m_packageCompare.Initialize(LocalPath2005, LocalPath2008, LocalPath2012, LocalPath2014, LocalPath2016, LocalPath2017, LocalPath2019);

                        m_errorMessage = ex.Message;
                        Logger.Error("ReloadPackagesList PackageContainer failed:");
                        Logger.Exception(ex);
                        return false;
                    }

                    // This is the only place the list is marked loaded.
                    m_packageListLoaded = true;
                    return true;
                }
                else
                {
                    // When Connect fails, the role check runs first. A process outside the
                    // Administrators role always gets the access-denied text, whatever Connect
                    // reported.
                    System.Security.Principal.WindowsPrincipal windowsPrincipal = new System.Security.Principal.WindowsPrincipal(System.Security.Principal.WindowsIdentity.GetCurrent());
                    if (!windowsPrincipal.IsInRole(System.Security.Principal.WindowsBuiltInRole.Administrator))
                    {
                        m_errorMessage = string.Format("Access is denied for the selected SSIS package store." + System.Environment.NewLine + System.Environment.NewLine + "By default, only administrators have access to SQL Server Integration Services." + System.Environment.NewLine + System.Environment.NewLine + "On Windows Vista and later, the process must be running with administrator privileges in order to connect to SQL Server Integration Services");
                        return false;
                    }
                    else if (ErrorMessage.Length > 0)
                    {
                        // Text from Connect that starts with the library-initialization error gets
                        // a not-installed header line followed by the original text. Other text is
                        // prefixed with "Couldn't connect to SSIS."
                        if (ErrorMessage.StartsWith("Could not initialize SSIS libraries"))
                        {
                            m_errorMessage = String.Format("Integration services is not installed.{1}{0}", ErrorMessage, Environment.NewLine);
                        }
                        else
                            m_errorMessage = string.Format("Couldn't connect to SSIS. {0}", ErrorMessage);
                    }
                    else
                        m_errorMessage = "Couldn't connect to SSIS";
                }
                return false;
            }
            return true;
        }

        /// <summary>
        /// Subclasses call this at the start of Connect and CheckConnect, before any ConnectTo call
        /// on m_packageCompare. It sets this object as the password provider so the engine can ask
        /// GetPassword for package passwords.
        /// </summary>
        protected void InitPackageCompare()
        {
            m_packageCompare = new PackageCompare();
            m_packageCompare.PackagePasswordProvider = this;
            
            m_packageCompare.Initialize(null, SSISConnection.LocalPath2005, SSISConnection.LocalPath2008, SSISConnection.LocalPath2012, SSISConnection.LocalPath2014, SSISConnection.LocalPath2016, SSISConnection.LocalPath2017, SSISConnection.LocalPath2019);
        }


    }
}
