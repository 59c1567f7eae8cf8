namespace SelsaRen.Common.ScriptMetadata
{
    /// <summary>
    /// The database a script folder stands for: its names, default schema, case sensitivity
    /// and server version.
    /// </summary>
    public class DatabaseInfo
    {
        /// <summary>The server name.</summary>
        public string ServerName { get; set; }
        /// <summary>The database name.</summary>
        public string DatabaseName { get; set; }
        /// <summary>The schema of unqualified names.</summary>
        public string DefaultSchema { get; set; } = "dbo";
        /// <summary>True when names compare with case.</summary>
        public bool IsCaseSensitive { get; set; }
        /// <summary>The server version (one of <see cref="ServerVersions"/>).</summary>
        public int ServerVersion { get; set; } = ServerVersions.Version150;
    }

    /// <summary>
    /// The server versions as numbers (SQL Server's compatibility levels).
    /// </summary>
    public static class ServerVersions
    {
        /// <summary>SQL Server 2000.</summary>
        public const int Version80 = 80;
        /// <summary>SQL Server 2005.</summary>
        public const int Version90 = 90;
        /// <summary>SQL Server 2008 R2.</summary>
        public const int Version105 = 105;
        /// <summary>SQL Server 2012.</summary>
        public const int Version110 = 110;
        /// <summary>SQL Server 2014.</summary>
        public const int Version120 = 120;
        /// <summary>SQL Server 2016.</summary>
        public const int Version130 = 130;
        /// <summary>SQL Server 2017.</summary>
        public const int Version140 = 140;
        /// <summary>SQL Server 2019.</summary>
        public const int Version150 = 150;
    }
}
