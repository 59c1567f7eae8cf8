using System;
using SelsaRen.Common.Scripting;
using SelsaRen.Engine;

namespace SelsaRen.Common.BackupMetadata
{
    /// <summary>
    /// The metadata of a database read from backup sets, as the scripting engine loads it: it
    /// holds the database the backup reader restored in memory until it is disposed.
    /// </summary>
    public class BackupMetadataSource : IMetadataSource, IDisposable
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

        /// <summary>The description of the restored database.</summary>
        public DatabaseDescription Description { get; } = new DatabaseDescription();

        /// <summary>
        /// Adds the objects of the restored database to the catalog. The backup reader of this
        /// build exposes no catalog of the database it restores: it throws
        /// <see cref="EngineException"/>.
        /// </summary>
        public void Load(Scripting.Scripting catalog, SqlObjClass onlyClass)
        {
            if (Database == null)
            {
                throw new ObjectDisposedException("BackupMetadataSource");
            }
            throw new EngineException("The objects of a database restored from backup sets can't be read: the backup reader is not part of this build.");
        }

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
