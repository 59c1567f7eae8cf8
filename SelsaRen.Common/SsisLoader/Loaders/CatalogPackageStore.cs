using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.IO.Compression;
using Microsoft.Data.SqlClient;

namespace SelsaRen.Common.SsisLoader.Loaders
{
    /// <summary>
    /// Packages deployed to the SSISDB catalog. A package's path is "folder\project\package.dtsx";
    /// its XML is taken from the deployed project file (.ispac, a zip) that catalog.get_project
    /// returns.
    /// </summary>
    internal class CatalogPackageStore : PackageStore
    {
        /// <summary>
        /// Sorted by folder, project and package, so the list comes back in path order.
        /// </summary>
        private const string ListPackagesSql =
            "SELECT f.name AS folder_name, pr.name AS project_name, p.name AS package_name " +
            "FROM SSISDB.catalog.packages p " +
            "JOIN SSISDB.catalog.projects pr ON pr.project_id = p.project_id " +
            "JOIN SSISDB.catalog.folders f ON f.folder_id = pr.folder_id " +
            "ORDER BY f.name, pr.name, p.name";

        private readonly ServerConnection m_connection;
        /// <summary>
        /// Package path to its folder, project and package names, matched ignoring case. Filled by
        /// ListPackages; OpenPackage finds only the items listed there.
        /// </summary>
        private readonly Dictionary<string, string[]> m_locations = new Dictionary<string, string[]>(StringComparer.OrdinalIgnoreCase);
        /// <summary>
        /// Project file bytes by "folder\project", so a project's packages share one download.
        /// </summary>
        private readonly Dictionary<string, byte[]> m_projects = new Dictionary<string, byte[]>(StringComparer.OrdinalIgnoreCase);

        public CatalogPackageStore(ServerConnection connection)
        {
            m_connection = connection;
        }

        public override void Connect()
        {
            // Opens and at once closes a connection, only to check that SSISDB can be reached.
            using (m_connection.Open("SSISDB"))
            {
            }
        }

        public override List<PackagesListItem> ListPackages()
        {
            List<PackagesListItem> items = new List<PackagesListItem>();
            // Both caches are reset, so listing again picks up projects deployed since.
            m_locations.Clear();
            m_projects.Clear();
            using (SqlConnection connection = m_connection.Open("SSISDB"))
            using (SqlCommand command = new SqlCommand(ListPackagesSql, connection))
            using (SqlDataReader reader = command.ExecuteReader())
            {
                while (reader.Read())
                {
                    string[] location = { (string)reader["folder_name"], (string)reader["project_name"], (string)reader["package_name"] };
                    string path = string.Join("\\", location);
                    // The indexer is used, so a repeated path replaces the earlier entry instead
                    // of throwing.
                    m_locations[path] = location;
                    items.Add(new PackagesListItem(path));
                }
            }

            return items;
        }

        public override Stream OpenPackage(PackagesListItem item)
        {
            string[] location;
            if (!m_locations.TryGetValue(item.PackagePath, out location))
            {
                throw new FileNotFoundException(string.Format("Package '{0}' is not in the SSISDB catalog of server {1}.", item.PackagePath, m_connection.ServerName));
            }

            using (ZipArchive project = new ZipArchive(new MemoryStream(GetProject(location[0], location[1])), ZipArchiveMode.Read))
            {
                foreach (ZipArchiveEntry entry in project.Entries)
                {
                    // Entry names in the archive are compared after unescaping. For example,
                    // "Load%20Orders.dtsx" matches "Load Orders.dtsx". The full entry name must
                    // equal the package name.
                    if (string.Equals(Uri.UnescapeDataString(entry.FullName), location[2], StringComparison.OrdinalIgnoreCase))
                    {
                        // Copied into memory so the stream stays readable after the archive is
                        // disposed.
                        MemoryStream package = new MemoryStream();
                        using (Stream data = entry.Open())
                        {
                            data.CopyTo(package);
                        }

                        package.Position = 0;
                        return package;
                    }
                }
            }

            throw new FileNotFoundException(string.Format("Package '{0}' is not in its deployed project.", item.PackagePath));
        }

        /// <summary>
        /// The deployed project file, read once per project.
        /// </summary>
        private byte[] GetProject(string folder, string project)
        {
            // Built the same way as the listed paths, ignoring case.
            string key = folder + "\\" + project;
            byte[] data;
            if (!m_projects.TryGetValue(key, out data))
            {
                using (SqlConnection connection = m_connection.Open("SSISDB"))
                using (SqlCommand command = new SqlCommand("catalog.get_project", connection))
                {
                    command.CommandType = CommandType.StoredProcedure;
                    command.Parameters.Add("@folder_name", SqlDbType.NVarChar, 128).Value = folder;
                    command.Parameters.Add("@project_name", SqlDbType.NVarChar, 128).Value = project;
                    data = (byte[])command.ExecuteScalar();
                }

                m_projects[key] = data;
            }

            return data;
        }
    }
}
