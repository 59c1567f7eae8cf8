using System;
using Microsoft.Data.SqlClient;

namespace SelsaRen.Common.SsisLoader
{
    /// <summary>
    /// The package store of the SSIS service of a server. The service keeps its packages in the
    /// "MSDB" folder, the msdb database of the server's SQL Server, which is reached with Windows
    /// authentication.
    /// </summary>
    public class SsisServerConnection : ServerConnection
    {
        /// <summary>
        /// The name of the service's store folder that holds the msdb packages.
        /// </summary>
        public const string MsdbSource = "MSDB";

        /// <summary>
        /// Creates the connection to the SSIS service of the given version on the server.
        /// </summary>
        public SsisServerConnection(string serverName, SsisVersion version)
            : base(serverName, null, null)
        {
            Version = version;
        }

        /// <summary>
        /// The SQL Server version of the service.
        /// </summary>
        public SsisVersion Version { get; private set; }

        /// <summary>
        /// The SSIS service package store.
        /// </summary>
        public override StorageType StorageType
        {
            get { return StorageType.SsisServer; }
        }

        /// <summary>
        /// True when the server runs SQL Server of the given version; <paramref name="serverVersion"/>
        /// is the product version the server reports (e.g. "13.00.5026"), or empty when it cannot be
        /// reached.
        /// </summary>
        public static bool IsServerInstalled(string serverName, SsisVersion version, out string serverVersion)
        {
            serverVersion = string.Empty;
            try
            {
                using (SqlConnection connection = new SsisServerConnection(serverName, version).Open("msdb"))
                {
                    serverVersion = connection.ServerVersion;
                }
            }
            catch (Exception ex)
            {
                SelsaRen.Common.Logging.Logger.Exception(ex);
                return false;
            }

            return GetMajorVersion(serverVersion) == (int)version;
        }

        /// <summary>
        /// The major number of a product version such as "10.50.1600"; 0 when it has none.
        /// </summary>
        internal static int GetMajorVersion(string productVersion)
        {
            int major;
            string[] parts = (productVersion ?? string.Empty).Split('.');
            return int.TryParse(parts[0], out major) ? major : 0;
        }
    }
}
