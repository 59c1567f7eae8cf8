namespace SelsaRen.Common.Scripting
{
    /// <summary>
    /// The database a catalog was read from: its name, server, collation and versions.
    /// </summary>
    public class DatabaseDescription
    {
        /// <summary>The description of objects that belong to no catalog.</summary>
        public static readonly DatabaseDescription Empty = new DatabaseDescription();

        /// <summary>The database name.</summary>
        public string Name { get; set; }
        /// <summary>The server name.</summary>
        public string ServerName { get; set; }
        /// <summary>The default collation.</summary>
        public string Collation { get; set; }
        /// <summary>True when names and data compare without case.</summary>
        public bool IsCaseInsensitive { get; set; } = true;
        /// <summary>The compatibility level of the database (80, 90, 100 ...).</summary>
        public int Version { get; set; } = 150;
        /// <summary>The version of the server (80, 90, 100 ...).</summary>
        public int ServerVersion { get; set; } = 150;
        /// <summary>True for an Amazon RDS instance.</summary>
        public bool IsRDS { get; set; }

        /// <summary>
        /// Copies every value from another description.
        /// </summary>
        public void CopyFrom(DatabaseDescription other)
        {
            Name = other.Name;
            ServerName = other.ServerName;
            Collation = other.Collation;
            IsCaseInsensitive = other.IsCaseInsensitive;
            Version = other.Version;
            ServerVersion = other.ServerVersion;
            IsRDS = other.IsRDS;
        }
    }
}
