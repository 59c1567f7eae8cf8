using System;
using SelsaRen.Engine;

namespace SelsaRen.Common.BackupMetadata
{
    /// <summary>
    /// The metadata of a database read from backup sets, as the scripting engine loads it: it
    /// holds the database the backup reader restored in memory until it is disposed.
    /// </summary>
    public class BackupMetadataSource : IDisposable
    {
        /// <summary>
        /// Creates the source of a database restored from backup sets.
        /// </summary>
        public BackupMetadataSource(IOfflineDatabase database)
        {
            if (database == null)
            {
                throw new ArgumentNullException("database");
            }
            Database = database;
        }

        /// <summary>The database restored from the backup sets; null once disposed.</summary>
        public IOfflineDatabase Database { get; private set; }

        /// <summary>
        /// Releases the restored database.
        /// </summary>
        public void Dispose()
        {
            if (Database != null)
            {
                Database.Dispose();
                Database = null;
            }
        }
    }
}
