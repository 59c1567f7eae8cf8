/*
 * Represents one SSIS package entry of a connection: its path, checked state, optional password
 * and loading error, saved to and read from a small XML element. Reload builds a new
 * PackageCompare for the connection's package type. It applies the SSIS option filters, connects
 * to the matching source (file system, SSIS server, SQL Server, SSISDB catalog or a project's
 * packages) and reloads the metadata. InitPackageVersion instead takes an existing PackageCompare
 * and copies this package's version, error and source from its loaded list. Setting PackageVersion
 * overwrites Name and Guid, which otherwise start as the file name of Path.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SelsaRen.Common.SsisLoader;
using SelsaRen.Diff.Shared.Engine.Options;
using SelsaRen.Diff.Shared.Engine.Helper;
using SelsaRen.Common.SsisLoader.Connections;
using SelsaRen.Common.SsisLoader.Loaders;
using SelsaRen.Common.SsisLoader.MetadataModels.SsisModel;
using System.Xml;
using System.IO;

namespace SelsaRen.Diff.Shared.Engine.SSIS
{
    public class Package
    {
        /// <summary>
        /// Owning connection; it supplies the package type, the password-storage setting and the
        /// package list, and Reload uses it as the password provider.
        /// </summary>
        private SSISConnection m_connection;
        /// <summary>
        /// Null until Reload creates a new instance or InitPackageVersion stores a shared one.
        /// </summary>
        private PackageCompare m_packageCompare;
        private PackageVersion m_packageVersion;
        /// <summary>
        /// Kept only so that PrepareFilters can read the ignore flags during Reload.
        /// </summary>
        private SSISOptions m_packageOptions;

        public Package(SSISConnection c, string path, Exception loadingException, bool chk)
        {
            Path = path;
            Checked = chk;
            m_connection = c;
            LoadingException = loadingException;

            // A package that failed to load is never left checked, whatever chk says.
            if (loadingException != null)
            {
                Checked = false;
            }

            // Name starts as the file name of Path; assigning PackageVersion may replace it later.
            InitName();
        }

        /// <summary>
        /// Runs the four-argument constructor first, so the Checked and Name rules above apply here
        /// too.
        /// </summary>
        public Package(SSISConnection c, string path, Exception loadingException, bool chk, string password)
            : this(c, path, loadingException, chk)
        {
            Password = password;
        }

        /// <summary>
        /// Builds a package from an element written by GetXml; Name is derived only after ParseXml
        /// has set Path.
        /// </summary>
        internal Package(SSISConnection c, XmlElement el)
        {
            m_connection = c;
            ParseXml(el);
            InitName();
        }

        /// <summary>
        /// Copies only the stored fields and the loading error onto a new connection.
        /// PackageVersion, Guid, Source and the PackageCompare are not carried over, so Reload or
        /// InitPackageVersion has to run again.
        /// </summary>
        internal Package(SSISConnection c, Package p)
        {
            m_connection = c;
            Path = p.Path;
            Checked = p.Checked;
            Password = p.Password;
            LoadingException = p.LoadingException;
            InitName();
        }

        public string Path { get; set; }
        public bool Checked { get; set; }
        public string Password { get; set; }
        public string Name { get; set; }
        public string Guid { get; set; }
        public string Source { get; set; }
        public Exception LoadingException { get; set; }

        public PackageVersion PackageVersion
        {
            get
            {
                return m_packageVersion;
            }

            set
            {
                m_packageVersion = value;

                // Assigning null keeps the previous Name and Guid rather than clearing them.
                if (m_packageVersion != null)
                {
                    Name = m_packageVersion.Name;
                    Guid = m_packageVersion.ID;
                }
            }
        }

        public PackageCompare PackageCompare
        {
            get
            {
                return m_packageCompare;
            }
        }

        public string GetXml()
        {
            // Checked is written as True or False, which bool.Parse in ParseXml reads back. The
            // password is stored encrypted with DiffCommon.Crypto2 only when the connection allows
            // storing passwords and one is set; otherwise the attribute is empty, and reading it
            // back gives an empty Password.
            return string.Format("<Package Path=\"{0}\" Password=\"{1}\" Checked=\"{2}\" />",
                XmlHelper.XmlEncode(Path),
                m_connection.StorePackagePassword && !string.IsNullOrEmpty(Password) ? DiffCommon.Crypto2.Encrypt(Password) : string.Empty,
                Checked.ToString());
        }

        public void ParseXml(XmlElement el)
        {
            // A null element leaves every field unchanged.
            if (el != null)
            {
                Path = el.GetAttribute("Path");

                string password = el.GetAttribute("Password");

                // An empty or missing attribute gives an empty Password, not null.
                if (string.IsNullOrEmpty(password))
                {
                    Password = string.Empty;
                }
                else
                {
                    Password = DiffCommon.Crypto2.Decrypt(password);
                }

                // GetAttribute returns an empty string for a missing attribute and bool.Parse
                // throws on that, so an element without Checked fails here.
                Checked = bool.Parse(el.GetAttribute("Checked"));
            }
        }

        public void Reload(SSISOptions packageOptions)
        {
            // Has to be stored before PrepareFilters runs, because that method reads the ignore
            // flags from this field.
            m_packageOptions = packageOptions;

            // Each call throws away any earlier PackageCompare, including one shared through
            // InitPackageVersion.
            m_packageCompare = new PackageCompare();
            m_packageCompare.PackagePasswordProvider = m_connection;
            m_packageCompare.Initialize(null, SSISConnection.LocalPath2005, SSISConnection.LocalPath2008, SSISConnection.LocalPath2012, SSISConnection.LocalPath2014, SSISConnection.LocalPath2016, SSISConnection.LocalPath2017, SSISConnection.LocalPath2019);
            // Filters are set after Initialize and before any metadata is loaded, so the reload at
            // the end uses them.
            PrepareFilters();

            // Stays null unless the SSISDB catalog case narrows the load to checked packages.
            List<PackagesListItem> bgPckgs = null;

            // Each case casts the connection to the subtype for its PackageType, so a mismatched
            // pair throws InvalidCastException. A type with no case connects to nothing but still
            // reaches ReloadPackageMetadata.
            switch (m_connection.PackageType)
            {
                case SSISType.Package:
                    {
                        // Only this package's own Path is loaded from the file system.
                        m_packageCompare.ConnectToFileSystem(new SsisFileSystemConnection(new string[] { this.Path }));
                    }
                    break;

                case SSISType.SSIS:
                    {
                        SSISServerSSISConnection c = (SSISServerSSISConnection)m_connection;
                        m_packageCompare.ConnectToSsisServer(new SsisServerConnection(c.Server, c.ServerVersion));
                    }
                    break;

                case SSISType.SQLServerPackage:
                    {
                        SQLServerSSISConnection c = (SQLServerSSISConnection)m_connection;

                        // With no login, null is passed for both user name and password instead of
                        // the stored values.
                        if (string.IsNullOrEmpty(c.SqlServer.Login))
                        {
                            m_packageCompare.ConnectToSsisSqlServer(new SsisSqlServerConnection(c.SqlServer.ServerName, null, null));
                        }
                        else
                        {
                            m_packageCompare.ConnectToSsisSqlServer(new SsisSqlServerConnection(c.SqlServer.ServerName, c.SqlServer.Login, c.SqlServer.Password));
                        }
                    }
                    break;

                case SSISType.SSISDBCatalog:
                    {
                        SSISDBCatalogSSISConnection c = (SSISDBCatalogSSISConnection)m_connection;

                        // Same credential rule as in the SQL Server case.
                        if (string.IsNullOrEmpty(c.SqlServer.Login))
                        {

                            m_packageCompare.ConnectToSsisDbCatalog(new SsisDbCatalogConnection(c.SqlServer.ServerName, null, null));
                        }
                        else
                        {
                            m_packageCompare.ConnectToSsisDbCatalog(new SsisDbCatalogConnection(c.SqlServer.ServerName, c.SqlServer.Login, c.SqlServer.Password));
                        }

                        List<Package> packages = new List<Package>();
                        packages.AddRange(m_connection.Packages.Where(x => x.Checked));
                        // The list is narrowed only when some packages are unchecked; when all are
                        // checked, bgPckgs stays null.
                        if (packages.Count != m_connection.Packages.Count)
                        {
                            bgPckgs = new List<PackagesListItem>();
                            // Fills BackgroundLoadingPackagesList so that the checked paths can be
                            // matched below.
                            m_packageCompare.GetPackagesInformation();
                            foreach (Package p in packages)
                            {
                                // For each checked package, the first entry whose path matches
                                // (ignoring case) is kept, and checked packages with no entry are
                                // skipped. Example: five packages with two checked give at most
                                // two items.
                                foreach (PackagesListItem i in m_packageCompare.BackgroundLoadingPackagesList)
                                {
                                    if (string.Equals(p.Path, i.PackagePath, StringComparison.InvariantCultureIgnoreCase))
                                    {
                                        bgPckgs.Add(i);
                                        break;
                                    }
                                }
                            }
                        }
                    }
                    break;

                case SSISType.SSISProjectFile:
                    {
                        SSISProjectConnection c = (SSISProjectConnection)m_connection;

                        SsisProjectFileSystemConnection conn = new SsisProjectFileSystemConnection(new string[] { c.ProjectFile });
                        SsisProjectMetadataLoader pmetadataLoader = new SsisProjectMetadataLoader();
                        pmetadataLoader.ConnectToFileSystem(conn);
                        pmetadataLoader.ReloadProjectMetadata(false);

                        // Only the first loaded project is used, so an empty ProjectMetadataList
                        // throws at index 0.
                        SsisProjectMetadata pMetadata = pmetadataLoader.ProjectMetadataList[0];
                        // Each manifest package name is joined to the project file's directory,
                        // and all of them are loaded together. Example: a project at
                        // proj/Main.dtproj with a package Load.dtsx gives proj/Load.dtsx.
                        SsisFileSystemConnection fileConn = new SsisFileSystemConnection(pMetadata.DeploymentModelSpecificContent.Manifest.Project.Packages.Select(x => System.IO.Path.Combine(System.IO.Path.GetDirectoryName(pMetadata.Path), x.Name)).ToArray());
                        m_packageCompare.ConnectToFileSystem(fileConn);
                    }
                    break;
            }

            // System variables are loaded only when the options do not ignore them; bgPckgs is
            // non-null only in the narrowed SSISDB case.
            m_packageCompare.ReloadPackageMetadata(true, !packageOptions.IgnoreSystemVariables, bgPckgs);
        }

        /// <summary>
        /// Finds this package among the loaded list by path, ignoring case, and takes its metadata
        /// version, its loading error and, for server items, its source. When no entry matches, the
        /// version stays unchanged.
        /// </summary>
        public void InitPackageVersion(PackageCompare packageCompare)
        {
            // Replaces the stored PackageCompare with the caller's instance; nothing is loaded
            // here, so only entries already in its list can match.
            m_packageCompare = packageCompare;

            foreach (PackagesListItem item in m_packageCompare.BackgroundLoadingPackagesList)
            {
                // Matching here uses the current culture, while Reload matches with the invariant
                // culture.
                if (string.Equals(item.PackagePath, this.Path, StringComparison.CurrentCultureIgnoreCase))
                {
                    // The setter also copies the version's Name and ID into Name and Guid.
                    PackageVersion = item.PackageVersion;
                    // Overwritten even when the entry has no error, which clears any earlier one.
                    LoadingException = item.LoadingException;
                    SsisPackagesListItem sourceSsisPackage = item as SsisPackagesListItem;

                    // Other item types leave Source as it was.
                    if (sourceSsisPackage != null)
                    {
                        this.Source = sourceSsisPackage.Source;
                    }

                    break;
                }
            }
        }

        private void InitName()
        {
            try
            {
                // A null Path gives a null Name, for example for a package built from a null
                // element.
                Name = System.IO.Path.GetFileName(Path);
            }
            catch (Exception ex)
            {
                SelsaRen.Common.Logging.Logger.Exception(ex);
            }
        }

        private void PrepareFilters()
        {
            // Without a filter collection, no option is applied.
            if (m_packageCompare.Filter == null)
            {
                return;
            }

            // Each known filter key that exists is set to Ignore when its option is on and to
            // Include otherwise; keys missing from the collection are skipped, so their options
            // have no effect.
            if (m_packageCompare.Filter.Contains("Configurations"))
            {
                m_packageCompare.Filter["Configurations"].FilterValue = m_packageOptions.IgnoreConfiguration ? FilterValueType.Ignore : FilterValueType.Include;
            }

            if (m_packageCompare.Filter.Contains("ConnectionManager"))
            {
                m_packageCompare.Filter["ConnectionManager"].FilterValue = m_packageOptions.IgnoreConnectionManagers ? FilterValueType.Ignore : FilterValueType.Include;
            }

            if (m_packageCompare.Filter.Contains("ControlFlowDiagrams"))
            {
                m_packageCompare.Filter["ControlFlowDiagrams"].FilterValue = m_packageOptions.IgnoreControlFlowDiagrams ? FilterValueType.Ignore : FilterValueType.Include;
            }

            if (m_packageCompare.Filter.Contains("DataFlowDiagrams"))
            {
                m_packageCompare.Filter["DataFlowDiagrams"].FilterValue = m_packageOptions.IgnoreDataFlowDiargams ? FilterValueType.Ignore : FilterValueType.Include;
            }

            if (m_packageCompare.Filter.Contains("EventInfo"))
            {
                m_packageCompare.Filter["EventInfo"].FilterValue = m_packageOptions.IgnoreEvenHandlers ? FilterValueType.Ignore : FilterValueType.Include;
            }

            if (m_packageCompare.Filter.Contains("Executables"))
            {
                m_packageCompare.Filter["Executables"].FilterValue = m_packageOptions.IgnoreExecutables ? FilterValueType.Ignore : FilterValueType.Include;
            }

            if (m_packageCompare.Filter.Contains("ExtendedProperties"))
            {
                m_packageCompare.Filter["ExtendedProperties"].FilterValue = m_packageOptions.IgnoreExtendedPropertiesSSIS ? FilterValueType.Ignore : FilterValueType.Include;
            }

            if (m_packageCompare.Filter.Contains("LogProvider"))
            {
                m_packageCompare.Filter["LogProvider"].FilterValue = m_packageOptions.IgnoreLogProviders ? FilterValueType.Ignore : FilterValueType.Include;
            }

            if (m_packageCompare.Filter.Contains("LogEntryInfos"))
            {
                m_packageCompare.Filter["LogEntryInfos"].FilterValue = m_packageOptions.IgnoreLogEntryInformation ? FilterValueType.Ignore : FilterValueType.Include;
            }

            if (m_packageCompare.Filter.Contains("PrecedenceConstraint"))
            {
                m_packageCompare.Filter["PrecedenceConstraint"].FilterValue = m_packageOptions.IgnorePrecedenceConstraints ? FilterValueType.Ignore : FilterValueType.Include;
            }

            if (m_packageCompare.Filter.Contains("Parameters"))
            {
                // The Parameters filter follows the IgnoreProjectParameters option.
                m_packageCompare.Filter["Parameters"].FilterValue = m_packageOptions.IgnoreProjectParameters ? FilterValueType.Ignore : FilterValueType.Include;
            }

            if (m_packageCompare.Filter.Contains("Variables"))
            {
                m_packageCompare.Filter["Variables"].FilterValue = m_packageOptions.IgnoreVariables ? FilterValueType.Ignore : FilterValueType.Include;
            }
        }
    }
}
