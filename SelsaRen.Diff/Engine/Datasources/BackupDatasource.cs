/*
 * Loads database metadata from backups for a diff and feeds it into a Scripting object. A
 * datasource is built from a backup-file collection or from file paths, with or without a backup
 * set id. Load picks the backups to read, opens them together as an offline database through
 * CoreEngineer, and has Scripting reload from it. When the chosen backup is a differential, Load
 * also adds the matching full backup of the same server and database, and fails if there is none.
 * The metadata source exists only while Load runs, and rights, engine and not-supported errors are
 * rethrown as DatasourceException.
 */
using System.Collections.Generic;

using SelsaRen.Common;
using SelsaRen.Common.BackupMetadata;
using SelsaRen.Common.Scripting;
using SelsaRen.Common.Scripting.Metadata;
using SelsaRen.Diff.Engine.Db;
using SelsaRen.Diff.Properties;
using SelsaRen.Engine;

namespace SelsaRen.Diff.Engine.Datasources
{
    /// <summary>
    /// BackupDatasource class
    /// </summary>
    internal class BackupDatasource : IDatasource
    {
        #region Fields (4)

        
        /// <summary>
        /// Set only by the collection constructor; Load reads it only when m_files is null.
        /// </summary>
        private readonly DiffBackupFileCollection m_backupInfo;
        /// <summary>
        /// Backup file paths; when non-null, Load enumerates backups from these files and ignores
        /// m_backupInfo.
        /// </summary>
        private readonly string[] m_files;
        /// <summary>
        /// Holds the offline-database metadata only while Load runs; a normal return disposes and
        /// clears it.
        /// </summary>
        private BackupMetadataSource m_backupMetadataSource;
        /// <summary>
        /// Compared case-insensitively with each backup's set GUID text and its name; "last" in any
        /// case picks the final backup enumerated when nothing matches.
        /// </summary>
        private readonly string m_backupSetId;
        #endregion Fields 

        #region Constructors (3)

        /// <summary>
        /// Constructs instance of a BackupDatasource class
        /// </summary>
        /// <param name="info"> Info about backup </param>
        public BackupDatasource(DiffBackupFileCollection info)
        {
            m_backupInfo = info;
            m_files = null;
            m_backupSetId = null;
        }

        /// <summary>
        /// Sets up handling for assembly not found exceptions<br />
        /// This is necessary for using new features on systems<br />
        /// that have not yet run security update KB928365
        /// </summary>
        public static void SetupAssemblyResolver()
        {
            AssemblyResolver.SetupAssemblyResolver();
        }

        /// <summary>
        /// Configures the activation.
        /// </summary>
        public static void ConfigureActivation()
        {
        }

        /// <summary>
        /// Constructs instance of a BackupDatasource class
        /// </summary>
        /// <param name="files"> Backup files </param>
        public BackupDatasource(string[] files)
        {
            m_backupInfo = null;
            m_files = files;
            m_backupSetId = null;
        }


        /// <summary>
        /// Constructs instance of a BackupDatasource class
        /// </summary>
        /// <param name="files"> Backup files </param>
        /// <param name="backupSetId">Backup set id</param>
        public BackupDatasource(string[] files, string backupSetId)
        {
            m_backupInfo = null;
            m_files = files;
            m_backupSetId = backupSetId;
        }

        #endregion Constructors 

        #region Properties (1)

        /// <summary>
        /// Gets DiffDataSourceType 
        /// </summary>
        public DiffDataSourceType DatasourceType
        {
            get { return DiffDataSourceType.Backup; }
        }

        #endregion Properties 

        #region Methods (3)

        // Public Methods (3) 

        /// <summary>
        /// Load data from source and feed it into supplied Scripting object
        /// </summary>
        /// <param name="forceRefresh"> Should data in this datasource be 
        /// refreshed from underlying storage </param>
        /// <param name="scripting"> Scripting object to use </param>
        /// <exception cref="DatasourceException">
        ///  Thrown if load fails for whatever reason </exception>
        public void Load(bool forceRefresh, Scripting scripting)
        {
            // A forced refresh drops the previous metadata source reference before anything is
            // reloaded.
            if (forceRefresh)
            {
                Free();
            }
            // Freed on every call before any backup is read, even when the load below then throws.
            scripting.Free();
            try
            {
                if(m_files != null)
                {
                    // With a set id the backups are searched for a match; without one the first
                    // backup in the files is taken.
                    if (!string.IsNullOrEmpty(m_backupSetId))
                    {
                        IBackupSource backupSource = CoreEngineer.CreateBackupSource(m_files);
                        List<IBackup> backups = new List<IBackup>();
                        IBackup last = null;
                        foreach (IBackup backup in backupSource)
                        {
                            // Updated on every pass so the "last" fallback can use the final
                            // backup when no set matches.
                            last = backup;
                            if ( string.Equals(backup.BackupSetGuid.ToString(), m_backupSetId, System.StringComparison.InvariantCultureIgnoreCase) ||
                                 string.Equals(backup.BackupName, m_backupSetId, System.StringComparison.InvariantCultureIgnoreCase))
                            {
                                backups.Add(backup);

                                // A match that is not a differential is enough on its own.
                                if(backup.Type != BackupType.DatabaseDifferential)
                                    break;

                                // A differential needs its base, the first full database backup
                                // with the same server and database name, so the list ends up as
                                // differential then full.
                                foreach(IBackup full in backupSource)
                                {
                                    if (full.Type == BackupType.DatabaseFull && full.ServerName == backup.ServerName && full.DatabaseName == backup.DatabaseName)
                                    {
                                        backups.Add(full);
                                        break;
                                    }
                                }

                                if (backups.Count > 1)
                                    break;

                                // Reached only when a matched differential has no full backup, so
                                // the search stops with an error and does not look at further
                                // sets.
                                throw new DatasourceException(string.Format("'{0}' backup set cannot be used since the corresponding full database backup set was not found", m_backupSetId));
                            }
                        }
                        // No match: the id "last" falls back to the final backup seen, paired with
                        // a full backup in the same way, and any other id fails. Example: for
                        // backups A (full) then B (differential of A), "last" picks B and then
                        // adds A.
                        if(backups.Count == 0)
                        {
                            if(last != null && string.Equals(m_backupSetId, "last", System.StringComparison.InvariantCultureIgnoreCase))
                            {
                                backups.Add(last);
                                if(last.Type == BackupType.DatabaseDifferential)
                                {
                                    foreach (IBackup full in backupSource)
                                    {
                                        if (full.Type == BackupType.DatabaseFull && full.ServerName == last.ServerName && full.DatabaseName == last.DatabaseName)
                                        {
                                            backups.Add(full);
                                            break;
                                        }
                                    }
                                    if(backups.Count <= 1)
                                        throw new DatasourceException(string.Format("'{0}' backup set cannot be used since the corresponding full database backup set was not found", m_backupSetId));
                                }
                            }
                            else
                                throw new DatasourceException(string.Format("Cannot find '{0}' backup set in backup files", m_backupSetId));
                        }

                        // The one or two selected backups are opened together as a single offline
                        // database.
                        m_backupMetadataSource = new BackupMetadataSource(CoreEngineer.CreateOfflineDatabase(backups));

                    }
                    else
                    {
                        IBackup first = null;
                        List<IBackup> backups = new List<IBackup>();
                        IBackupSource backupSource = CoreEngineer.CreateBackupSource(m_files);
                        // Only the first backup enumerated is kept; the loop breaks at once.
                        foreach (IBackup backup in backupSource)
                        {
                            first = backup;
                            backups.Add(backup);
                            break;
                        }
                        // Without a set id the first backup in the files is used; files that
                        // hold no backups make the load fail.
                        if (first == null)
                            throw new DatasourceException(strings.ThereIsNoSelectedBackupset);
                        // As in the set-id path, a differential first backup needs a full backup
                        // of the same server and database.
                        if (first.Type == BackupType.DatabaseDifferential)
                        {
                            foreach (IBackup backup in backupSource)
                            {
                                if (backup.Type == BackupType.DatabaseFull && backup.ServerName == first.ServerName && backup.DatabaseName == first.DatabaseName)
                                {
                                    backups.Add(backup);
                                    break;
                                }
                            }
                            if (backups.Count <= 1)
                                throw new DatasourceException(string.Format("'{0}' backup set cannot be used since the corresponding full database backup set was not found", m_backupSetId));
                        }

                        m_backupMetadataSource = new BackupMetadataSource(CoreEngineer.CreateOfflineDatabase(backups));
                    }
                    // Reload runs after Init and before the metadata source is disposed below.
                    scripting.Init((IMetadataSource) m_backupMetadataSource);
                    scripting.Reload();
                }
                else
                {
                    // Collection path: every backup the collection returns is used as given, with
                    // no differential-to-full pairing here.
                    IBackup[] backups = m_backupInfo.GetBackups();
                    if (backups.Length == 0)
                    {
                        throw new DatasourceException(strings.ThereIsNoSelectedBackupset);
                    }

                    m_backupMetadataSource =
                        new BackupMetadataSource(CoreEngineer.CreateOfflineDatabase(System.Array.AsReadOnly(backups)));
                    scripting.Init((IMetadataSource)m_backupMetadataSource);
                    scripting.Reload();
                }
                // Once Scripting has reloaded, the source is disposed and cleared, so a later
                // Dispose has nothing left to release on this path.
                if (m_backupMetadataSource != null)
                {
                    m_backupMetadataSource.Dispose();
                    m_backupMetadataSource = null;
                }
            }
            catch (NotEnoughRightsException ex)
            {
                // The failure is wrapped with a generic load message, and the original exception
                // is kept as the inner exception.
                throw new DatasourceException(strings.UnableToLoadBackup, ex);
            }
            catch (EngineException ex)
            {
                throw new DatasourceException(strings.UnableToLoadBackup, ex);
            }
            catch(System.NotSupportedException ex)
            {
                throw new DatasourceException(strings.UnableToLoadBackup, ex);
            }
        }

        /// <summary>
        /// Free occupied resources
        /// </summary>
        public void Free()
        {
            // Only drops the reference; unlike Dispose it does not dispose the metadata source.
            m_backupMetadataSource = null;
        }

        /// <summary>
        /// Dispose used resources
        /// </summary>
        public void Dispose()
        {
            // A source is still held here only when Load threw after creating it and before the
            // cleanup at its end.
            if (m_backupMetadataSource != null)
            {
                m_backupMetadataSource.Dispose();
            }
        }
        #endregion Methods 
    }

}
