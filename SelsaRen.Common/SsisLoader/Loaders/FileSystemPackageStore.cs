using System.Collections.Generic;
using System.IO;
using SelsaRen.Common.SsisLoader.Connections;

namespace SelsaRen.Common.SsisLoader.Loaders
{
    /// <summary>
    /// Package files on disk; each path of the connection is one package.
    /// </summary>
    internal class FileSystemPackageStore : PackageStore
    {
        private readonly SsisFileSystemConnection m_connection;

        public FileSystemPackageStore(SsisFileSystemConnection connection)
        {
            m_connection = connection;
        }

        /// <summary>
        /// Files need no connection; a missing file fails when it is loaded.
        /// </summary>
        public override void Connect()
        {
        }

        public override List<PackagesListItem> ListPackages()
        {
            List<PackagesListItem> items = new List<PackagesListItem>();
            foreach (string path in m_connection.PackagePaths)
            {
                items.Add(new PackagesListItem(path));
            }

            return items;
        }

        public override Stream OpenPackage(PackagesListItem item)
        {
            return File.OpenRead(item.PackagePath);
        }
    }
}
