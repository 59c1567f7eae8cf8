/*
 * Loads schema metadata from database backups into a Scripting engine. It picks the backups from
 * one of three inputs: a prepared backup file collection, plain file paths, or file paths plus a
 * backup set ID. Load wraps the chosen backups in an offline database through CoreEngineer and
 * hands the resulting BackupMetadataSource to Scripting.Init and Reload. It then disposes that
 * source at once, so afterwards the metadata lives only in the Scripting engine. A log backup is
 * never loaded alone: it is paired with a full database backup of the same server and database, or
 * loading fails. Engine, rights and not-supported errors are rewrapped as DatasourceException.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SelsaRen.Diff.Shared.Engine.Db;
using SelsaRen.Common.BackupMetadata;
using SelsaRen.Common.Scripting;
using SelsaRen.Common.Scripting.Metadata;
using SelsaRen.Engine;
using SelsaRen.Diff.Shared.Properties;

namespace SelsaRen.Diff.Shared.Engine.Datasources
{
    /// <summary>
    /// Datasource used for backup files
    /// </summary>
    internal class BackupDatasource : IDatasource
    {
        /// <summary>
        /// Collection of backup files holding information about location, backup type etc.
        /// </summary>
        private readonly DiffBackupFileCollection m_backupInfo;
        /// <summary>
        /// Collection of backup files paths
        /// </summary>
        private readonly string[] m_files;
        /// <summary>
        /// Backup metadata source
        /// </summary>
        private BackupMetadataSource m_backupMetadataSource;
        /// <summary>
        /// The Backup Set ID if more Backup Sets are stored in more files
        /// </summary>
        private readonly string m_backupSetId;

        /// <summary>
        /// Construct a datasource from backup files
        /// </summary>
        /// <param name="info">Backup files datasource refers to</param>
        public BackupDatasource(DiffBackupFileCollection info)
        {
            // Each constructor sets exactly one of m_backupInfo and m_files; Load uses m_files
            // when it is not null and otherwise reads m_backupInfo.
            m_backupInfo = info;
            m_files = null;
            m_backupSetId = null;
        }


        /// <summary>
        /// Sets up the engine assembly resolver
        /// </summary>
        public static void SetupAssemblyResolver()
        {
            AssemblyResolver.SetupAssemblyResolver();
        }

        public static void ConfigureActivation()
        {
        }

        /// <summary>
        /// Construct a datasource from backup file paths
        /// </summary>
        /// <param name="files">Backup file paths</param>
        public BackupDatasource(string[] files)
        {
            m_backupInfo = null;
            m_files = files;
            m_backupSetId = null;
        }

        /// <summary>
        /// Construct a datasource from backup file paths and a backup set
        /// </summary>
        /// <param name="files">Backup file paths</param>
        /// <param name="backupSetId">Backup set guid, name or "last"</param>
        public BackupDatasource(string[] files, string backupSetId)
        {
            m_backupInfo = null;
            m_files = files;
            m_backupSetId = backupSetId;
        }

        /// <summary>
        /// Datasource type
        /// </summary>
        public DiffDataSourceType DatasourceType
        {
            get { return DiffDataSourceType.Backup; }
        }

        /// <summary>
        /// Load metadata from backup files into Scripting engine
        /// </summary>
        /// <param name="forceRefresh">Pass always true</param>
        /// <param name="scripting">Scripting engine</param>
        public void Load(bool forceRefresh, Scripting scripting)
        {
            // With forceRefresh only the metadata source reference is dropped, while the engine's
            // own Free runs on every call before any backup is read.
            if (forceRefresh)
                Free();

            scripting.Free();
            try
            {
                if (m_files != null)
                {
                    // An empty set ID counts as none and falls to the branch that uses only the
                    // first backup in the files.
                    if (!string.IsNullOrEmpty (m_backupSetId))
                    {
                        var backupSource = CoreEngineer.CreateBackupSource(m_files);
                        var backups = new List<IBackup>();
                        IBackup last = null;
                        // The scan stops at the first backup whose set GUID string or name equals
                        // the ID, ignoring case, so later matches are never read; last keeps the
                        // final backup seen and is used only when nothing matches.
                        foreach (var backup in backupSource)
                        {
                            last = backup;
                            if (string.Equals (backup.BackupSetGuid.ToString (), m_backupSetId, StringComparison.InvariantCultureIgnoreCase) ||
                                string.Equals (backup.BackupName, m_backupSetId, StringComparison.InvariantCultureIgnoreCase))
                            {
                                backups.Add(backup);

                                // full backup
                                if (backup.Type != BackupType.LogBackup)
                                {
                                    break;
                                }

                                //we look "backward" for deferrential or full backup
                                foreach (var backup2 in backupSource)
                                {
                                    if (backup2.Type == BackupType.FullDatabaseBackup &&
                                        backup2.ServerName == backup.ServerName &&
                                        backup2.DatabaseName == backup.DatabaseName)
                                    {
                                        backups.Add (backup2);
                                        break;
                                    }
                                }

                                // A count above one means a full backup was found; otherwise the
                                // log backup has no base and Load throws.
                                if (backups.Count > 1)
                                {
                                    break;
                                }
                                else
                                {
                                    throw new DatasourceException(string.Format("'{0}' backup set cannot be used since the corresponding full database backup set was not found", m_backupSetId));
                                }
                            }
                        }

                        if (backups.Count == 0)
                        {
                            // Fallback for "last": with files holding Full(A) then Log(A) and no
                            // set actually named last, last is Log(A), the rescan finds Full(A),
                            // and the list becomes [Log(A), Full(A)]; files with no backups leave
                            // last null and end in the not-found exception.
                            if (last != null && string.Equals(m_backupSetId, "last", StringComparison.InvariantCultureIgnoreCase))
                            {
                                backups.Add(last);

                                if (last.Type == BackupType.LogBackup)
                                {
                                    //we look "backward" for deferrential or full backup
                                    foreach (var backup2 in backupSource)
                                    {
                                        if (backup2.Type == BackupType.FullDatabaseBackup &&
                                            backup2.ServerName == last.ServerName &&
                                            backup2.DatabaseName == last.DatabaseName)
                                        {
                                            backups.Add(backup2);
                                            break;
                                        }
                                    }

                                    if (backups.Count <= 1)
                                    {
                                        throw new DatasourceException(string.Format("'{0}' backup set cannot be used since the corresponding full database backup set was not found", m_backupSetId));
                                    }
                                }
                            }
                            else
                            {
                                throw new DatasourceException(string.Format("Cannot find '{0}' backup set in backup files", m_backupSetId));
                            }
                        }

                        m_backupMetadataSource =
                          new BackupMetadataSource(CoreEngineer.CreateOfflineDatabase(backups));
                    }
                    else
                    {
                        // Without a set ID only the first backup in the files is used, plus a
                        // matching full backup when that first one is a log backup.
                        IBackup firstFullBackup = null;
                        var source = new List<IBackup>();
                        var backupSource = CoreEngineer.CreateBackupSource(m_files);

                        // first backup
                        foreach (var backup in backupSource)
                        {
                            firstFullBackup = backup;
                            source.Add(backup);
                            break;
                        }

                        if (firstFullBackup == null)
                            throw new DatasourceException(strings.ThereIsNoSelectedBackupset);

                        //if log backup, we need to select a full backup also
                        if (firstFullBackup.Type == BackupType.LogBackup)
                        {
                            //we look "backward" for deferrential or full backup
                            foreach (var backup2 in backupSource)
                            {
                                if (backup2.Type == BackupType.FullDatabaseBackup &&
                                    backup2.ServerName == firstFullBackup.ServerName &&
                                    backup2.DatabaseName == firstFullBackup.DatabaseName)
                                {
                                    source.Add (backup2);
                                    break;
                                }
                            }

                            if (source.Count <= 1)
                            {
                                throw new DatasourceException(string.Format("'{0}' backup set cannot be used since the corresponding full database backup set was not found", m_backupSetId));
                            }
                        }

                        m_backupMetadataSource =
                          new BackupMetadataSource(CoreEngineer.CreateOfflineDatabase(source));
                    }
                }
                else
                {
                    // The prepared collection is passed through whole, with no log-to-full
                    // pairing; only an empty collection is rejected.
                    IBackup[] backupInfo = m_backupInfo.GetBackups();
                    if (backupInfo.Length == 0)
                        throw new DatasourceException(strings.ThereIsNoSelectedBackupset);

                    m_backupMetadataSource =
                      new BackupMetadataSource(CoreEngineer.CreateOfflineDatabase(Array.AsReadOnly(backupInfo)));
                }

                // The metadata source is disposed only after Init and Reload have used it, and it
                // is nulled so Dispose later finds nothing to release.
                scripting.Init(m_backupMetadataSource);
                scripting.Reload();

                if (m_backupMetadataSource != null)
                {
                    m_backupMetadataSource.Dispose();
                    m_backupMetadataSource = null;
                }
            }
            catch (NotEnoughRightsException ex)
            {
                // DatasourceException derives from Exception directly, so the ones thrown above
                // pass these handlers unchanged; only the three caught types are rewrapped with
                // the UnableToLoadBackup message.
                throw new DatasourceException(strings.UnableToLoadBackup, ex);
            }
            catch (EngineException ex)
            {
                throw new DatasourceException(strings.UnableToLoadBackup, ex);
            }
            catch (NotSupportedException ex)
            {
                throw new DatasourceException(strings.UnableToLoadBackup, ex);
            }
        }

        /// <summary>
        /// Delete metadata
        /// </summary>
        public void Free()
        {
            // Only the reference is cleared here; Load itself disposes the source it creates.
            m_backupMetadataSource = null;
        }

        public void Dispose()
        {
            // Load nulls the source after disposing it, so after a completed Load nothing is left
            // to release here.
            if (m_backupMetadataSource != null)
            {
                m_backupMetadataSource.Dispose();
            }
        }
    }
}
