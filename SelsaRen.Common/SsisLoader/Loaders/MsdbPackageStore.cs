using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using Microsoft.Data.SqlClient;

namespace SelsaRen.Common.SsisLoader.Loaders
{
    /// <summary>
    /// Packages saved in msdb (the SQL Server package store). Folders and packages are read with
    /// the store's procedures: sp_ssis_* on SQL Server 2008 and later, sp_dts_* on SQL Server 2005.
    /// A package's path is its folder path and name, e.g. "Sales\Load Orders"; packages of the root
    /// folder have their name only.
    /// </summary>
    internal class MsdbPackageStore : PackageStore
    {
        private static readonly Guid RootFolderId = Guid.Empty;

        private readonly ServerConnection m_connection;
        private readonly string m_source;
        /// <summary>
        /// Package path to its folder id and package name, matched ignoring case. Filled by
        /// ListPackages and needed by OpenPackage.
        /// </summary>
        private readonly Dictionary<string, KeyValuePair<Guid, string>> m_locations = new Dictionary<string, KeyValuePair<Guid, string>>(StringComparer.OrdinalIgnoreCase);
        /// <summary>
        /// Connect must run before listing or opening for a SQL Server 2005 server to get the right
        /// procedures.
        /// </summary>
        private string m_procedurePrefix = "sp_ssis_";

        /// <summary>
        /// Creates the store; with a source, the packages are listed as items of that SSIS service
        /// store folder.
        /// </summary>
        public MsdbPackageStore(ServerConnection connection, string source)
        {
            m_connection = connection;
            m_source = source;
        }

        /// <summary>
        /// Opens msdb once and picks the procedures of the server's version.
        /// </summary>
        public override void Connect()
        {
            using (SqlConnection connection = m_connection.Open("msdb"))
            {
                // Only a SQL Server 2005 major version switches to sp_dts_; any other version
                // keeps sp_ssis_.
                if (SsisServerConnection.GetMajorVersion(connection.ServerVersion) == (int)SsisVersion.SQL2005)
                {
                    m_procedurePrefix = "sp_dts_";
                }
            }
        }

        public override List<PackagesListItem> ListPackages()
        {
            List<PackagesListItem> items = new List<PackagesListItem>();
            m_locations.Clear();
            using (SqlConnection connection = m_connection.Open("msdb"))
            {
                // The listing starts at the root folder id and walks down from there.
                ListFolder(connection, RootFolderId, string.Empty, items);
            }

            return items;
        }

        public override Stream OpenPackage(PackagesListItem item)
        {
            KeyValuePair<Guid, string> location;
            if (!m_locations.TryGetValue(item.PackagePath, out location))
            {
                throw new FileNotFoundException(string.Format("Package '{0}' is not in msdb of server {1}.", item.PackagePath, m_connection.ServerName));
            }

            using (SqlConnection connection = m_connection.Open("msdb"))
            using (SqlCommand command = CreateProcedureCommand(connection, "getpackage"))
            {
                command.Parameters.Add("@name", SqlDbType.NVarChar, 128).Value = location.Value;
                command.Parameters.Add("@folderid", SqlDbType.UniqueIdentifier).Value = location.Key;
                using (SqlDataReader reader = command.ExecuteReader())
                {
                    // A package row that is missing, or whose data is null, throws rather than
                    // returning an empty stream.
                    if (!reader.Read() || reader.IsDBNull(reader.GetOrdinal("packagedata")))
                    {
                        throw new FileNotFoundException(string.Format("Package '{0}' has no data in msdb of server {1}.", item.PackagePath, m_connection.ServerName));
                    }

                    // The bytes are taken into memory before the reader and connection close.
                    return new MemoryStream((byte[])reader["packagedata"]);
                }
            }
        }

        /// <summary>
        /// Adds the packages of the folder, then those of its subfolders.
        /// </summary>
        private void ListFolder(SqlConnection connection, Guid folderId, string folderPath, List<PackagesListItem> items)
        {
            using (SqlCommand command = CreateProcedureCommand(connection, "listpackages"))
            {
                command.Parameters.Add("@folderid", SqlDbType.UniqueIdentifier).Value = folderId;
                using (SqlDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        string name = (string)reader["name"];
                        // For example, folder "Sales" and package "Load Orders" give "Sales\Load
                        // Orders". A root-folder package gets its name only.
                        string path = folderPath.Length == 0 ? name : folderPath + "\\" + name;
                        m_locations[path] = new KeyValuePair<Guid, string>(folderId, name);
                        // With a source, each item also carries the SSIS service folder it was
                        // listed under.
                        items.Add(m_source == null ? new PackagesListItem(path) : new SsisPackagesListItem(path, m_source));
                    }
                }
            }

            // Subfolders are gathered first and walked after this reader is closed, because the
            // one connection is reused for each nested call.
            List<KeyValuePair<Guid, string>> subfolders = new List<KeyValuePair<Guid, string>>();
            using (SqlCommand command = CreateProcedureCommand(connection, "listfolders"))
            {
                command.Parameters.Add("@parentfolderid", SqlDbType.UniqueIdentifier).Value = folderId;
                using (SqlDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        subfolders.Add(new KeyValuePair<Guid, string>((Guid)reader["folderid"], (string)reader["foldername"]));
                    }
                }
            }

            // Depth first: a folder's packages come before those of its subfolders.
            foreach (KeyValuePair<Guid, string> subfolder in subfolders)
            {
                ListFolder(connection, subfolder.Key, folderPath.Length == 0 ? subfolder.Value : folderPath + "\\" + subfolder.Value, items);
            }
        }

        private SqlCommand CreateProcedureCommand(SqlConnection connection, string procedure)
        {
            // For example, "listfolders" gives "msdb.dbo.sp_ssis_listfolders", or
            // "msdb.dbo.sp_dts_listfolders" on SQL Server 2005.
            SqlCommand command = new SqlCommand("msdb.dbo." + m_procedurePrefix + procedure, connection);
            command.CommandType = CommandType.StoredProcedure;
            return command;
        }
    }
}
