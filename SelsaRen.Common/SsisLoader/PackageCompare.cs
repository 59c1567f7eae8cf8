using System;
using System.Collections.Generic;
using System.IO;
using SelsaRen.Common.SsisLoader.Connections;
using SelsaRen.Common.SsisLoader.Loaders;
using SelsaRen.Common.UI;

namespace SelsaRen.Common.SsisLoader
{
    /// <summary>
    /// Loads the packages of one store (files, msdb, an SSIS service or the SSISDB catalog) into the
    /// package model that the comparison engine compares.
    /// </summary>
    public class PackageCompare
    {
        private Connection m_connection;
        private PackageStore m_store;

        /// <summary>
        /// Creates the loader with every kind of package content included.
        /// </summary>
        public PackageCompare()
        {
            Filter = new PackageFilter();
            BackgroundLoadingPackagesList = new PackagesListItemList();
        }

        /// <summary>
        /// Gives the passwords of password-protected packages.
        /// </summary>
        public IPackagePasswordProvider PackagePasswordProvider { get; set; }

        /// <summary>
        /// The kinds of package content that are loaded; set it before the packages are loaded.
        /// </summary>
        public PackageFilter Filter { get; private set; }

        /// <summary>
        /// The packages of the store, as last listed or loaded.
        /// </summary>
        public PackagesListItemList BackgroundLoadingPackagesList { get; private set; }

        /// <summary>
        /// Prepares the SSIS libraries of each version (<see cref="SsisLibraryManager"/>); the
        /// progress is the caller's own (the program's progress window follows its stages).
        /// </summary>
        public void Initialize(IProgressInfo progressInfo, string localPath2005, string localPath2008, string localPath2012,
            string localPath2014, string localPath2016, string localPath2017, string localPath2019)
        {
            Initialize(localPath2005, localPath2008, localPath2012, localPath2014, localPath2016, localPath2017, localPath2019);
        }

        /// <summary>
        /// Prepares the SSIS libraries of each version (<see cref="SsisLibraryManager"/>). The
        /// paths name each version's library folder; the XML package reader needs none of them.
        /// </summary>
        public void Initialize(string localPath2005, string localPath2008, string localPath2012,
            string localPath2014, string localPath2016, string localPath2017, string localPath2019)
        {
            SsisLibraryManager.Initialize();
        }

        /// <summary>
        /// Uses the given package files.
        /// </summary>
        public void ConnectToFileSystem(SsisFileSystemConnection connection)
        {
            Connect(connection, new FileSystemPackageStore(connection));
        }

        /// <summary>
        /// Uses the package store of the server's SSIS service (its MSDB folder).
        /// </summary>
        public void ConnectToSsisServer(SsisServerConnection connection)
        {
            Connect(connection, new MsdbPackageStore(connection, SsisServerConnection.MsdbSource));
        }

        /// <summary>
        /// Uses the packages saved in msdb of the SQL Server.
        /// </summary>
        public void ConnectToSsisSqlServer(SsisSqlServerConnection connection)
        {
            Connect(connection, new MsdbPackageStore(connection, null));
        }

        /// <summary>
        /// Uses the packages deployed to the SSISDB catalog of the SQL Server.
        /// </summary>
        public void ConnectToSsisDbCatalog(SsisDbCatalogConnection connection)
        {
            Connect(connection, new CatalogPackageStore(connection));
        }

        /// <summary>
        /// Lists the packages of the store into <see cref="BackgroundLoadingPackagesList"/>, without
        /// loading them.
        /// </summary>
        public void GetPackagesList()
        {
            PackagesListItemList items = new PackagesListItemList();
            items.AddRange(ListPackages());
            BackgroundLoadingPackagesList = items;
        }

        /// <summary>
        /// Lists the packages of the store with their paths, as <see cref="GetPackagesList"/>.
        /// </summary>
        public void GetPackagesInformation()
        {
            GetPackagesList();
        }

        /// <summary>
        /// Loads every package of the store, with all its content and system variables.
        /// </summary>
        public void ReloadPackageMetadata()
        {
            ReloadPackageMetadata(true, true, null);
        }

        /// <summary>
        /// Loads the given packages, or all packages of the store when <paramref name="packages"/>
        /// is null, into <see cref="BackgroundLoadingPackagesList"/>. A package that fails keeps
        /// its error in LoadingException and the others are still loaded. Without full loading only
        /// the packages' own properties are read.
        /// </summary>
        public void ReloadPackageMetadata(bool needFullLoading, bool loadSystemVariables, List<PackagesListItem> packages)
        {
            CheckConnected();
            PackagesListItemList items = new PackagesListItemList();
            items.AddRange(packages ?? ListPackages());

            DtsxPackageLoader loader = new DtsxPackageLoader(Filter, needFullLoading, loadSystemVariables);
            foreach (PackagesListItem item in items)
            {
                LoadPackage(loader, item);
            }

            BackgroundLoadingPackagesList = items;
        }

        private void Connect(Connection connection, PackageStore store)
        {
            m_connection = null;
            m_store = null;
            try
            {
                store.Connect();
            }
            catch (Exception ex)
            {
                ServerConnection server = connection as ServerConnection;
                throw new SsisPackageComparisonEngineException(ExceptionType.CONNECTION, ExceptionSeverity.Critical,
                    string.Format("Error connecting to {0} {1}. Error message {2}", connection.StorageType, server != null ? server.ServerName : string.Empty, ex.Message), ex);
            }

            m_connection = connection;
            m_store = store;
        }

        private List<PackagesListItem> ListPackages()
        {
            CheckConnected();
            try
            {
                return m_store.ListPackages();
            }
            catch (Exception ex)
            {
                throw new SsisPackageComparisonEngineException(ExceptionType.LoadPackageListFailed, ExceptionSeverity.Critical,
                    string.Format("Error getting {0} packages list. Error message {1}.", m_connection.StorageType, ex.Message), ex);
            }
        }

        private void CheckConnected()
        {
            if (m_store == null)
            {
                throw new SsisPackageComparisonEngineException(ExceptionType.CONNECTION, ExceptionSeverity.Critical, "No package store is connected.");
            }
        }

        private void LoadPackage(DtsxPackageLoader loader, PackagesListItem item)
        {
            bool withPassword = PackagePasswordProvider != null
                && !string.IsNullOrEmpty(PackagePasswordProvider.GetPassword(m_connection, m_connection.StorageType, item.PackagePath));
            SelsaRen.Common.Logging.Logger.Trace("Loading package '{0}' from {1}, with password = {2}.", item.PackagePath, m_connection.StorageType, withPassword);

            try
            {
                using (Stream stream = m_store.OpenPackage(item))
                {
                    item.PackageVersion = loader.Load(stream, item.PackagePath);
                }

                item.LoadingException = null;
            }
            catch (Exception ex)
            {
                item.PackageVersion = null;
                item.LoadingException = new SsisPackageComparisonEngineException(ExceptionType.LOADING, ExceptionSeverity.MEDIUM,
                    string.Format("Package {0} wasn't loaded due to loading error. Error details: {1}", item.PackagePath, ex.Message), ex);
                SelsaRen.Common.Logging.Logger.Exception(item.LoadingException);
            }
        }
    }
}
