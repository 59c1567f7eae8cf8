using System;
using System.Globalization;

namespace SelsaRen.Diff.Shared.Engine.Db
{
    /// <summary>
    /// The header data of a snapshot file, read once from the file.
    /// </summary>
    public class SnapshotInfo : ISnapshotInfo
    {
        /// <summary>
        /// Reads the header of the snapshot; IsValid tells whether it could be read.
        /// </summary>
        public SnapshotInfo(Snapshot snapshot)
        {
            string serverName, databaseName;
            int serverVersion, databaseVersion;
            DateTime created;
            IsValid = snapshot.GetSnapshotInfo(out serverName, out serverVersion, out databaseName, out databaseVersion, out created);
            ServerName = serverName;
            DatabaseName = databaseName;
            DateCreated = created == DateTime.MinValue ? string.Empty : created.ToString(CultureInfo.CurrentCulture);
        }

        /// <summary>
        /// True when the snapshot's header was read.
        /// </summary>
        public bool IsValid { get; private set; }

        public string ServerName { get; private set; }

        public string DatabaseName { get; private set; }

        public string DateCreated { get; private set; }
    }
}
