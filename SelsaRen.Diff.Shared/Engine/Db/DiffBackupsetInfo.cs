/*
 * Describes one backup set read from a backup file and judges whether it can serve as a data
 * source. It is built either from a parsed IBackup, which supplies server, database, date, type,
 * id and name, or from plain values with no IBackup, in which case Status is Invalid. For a
 * differential backup, GetCorrespondingBackup looks for a full backup of the same server and
 * database, first across the files of the owning DiffBackupFile's Parent collection and otherwise
 * in the backup's own Source. Status and StatusDescription turn that search into a Valid or
 * Warning result and a message. Clone copies all state into a new instance attached to another
 * backup file.
 */
using System;
using System.IO;
using SelsaRen.Engine;
using SelsaRen.Diff.Shared.Properties;

namespace SelsaRen.Diff.Shared.Engine.Db
{
    public class DiffBackupsetInfo : IBackupsetInfo
    {
        private readonly string filePath;
        private readonly IBackup backup;
        /// <summary>
        /// Not readonly because the BackupFile setter can reattach this set to another file;
        /// GetCorrespondingBackup reaches sibling files through it.
        /// </summary>
        private DiffBackupFile backupFile;
        private readonly string serverName;
        private readonly string databaseName;
        private readonly DateTime date;
        private readonly string backupType;
        /// <summary>
        /// Stays Guid.Empty unless the instance is built from an IBackup or cloned from one that
        /// was.
        /// </summary>
        private readonly Guid id = Guid.Empty;
        private readonly string name;

        private bool selected = false;
        
        /// <summary>
        /// Creates a new BackupsetInfo from a given backup.
        /// </summary>
        /// <param name="filePath"></param>
        public DiffBackupsetInfo(DiffBackupFile backupFile, IBackup backup, string filePath) 
            : this (backupFile, filePath)
        {
            // Every descriptive field is read from the backup once, here, and is not read again
            // later.
            this.backup = backup;
            this.serverName = backup.ServerName;
            this.databaseName = backup.DatabaseName;
            this.date = backup.StartDate;
            // The type is kept as its ToString text, so IsEqual compares types as strings.
            this.backupType = backup.Type.ToString();
            this.id = backup.BackupSetGuid;
            this.name = backup.BackupName;
        }

        /// <summary>
        /// Leaves backup null and name unset, so Status reports Invalid and StatusDescription
        /// explains why using the file path.
        /// </summary>
        public DiffBackupsetInfo(DiffBackupFile backupFile, string serverName, string databaseName, DateTime date, string type, string filePath)
            : this(backupFile, filePath)
        {
            this.serverName = serverName;
            this.databaseName = databaseName;
            this.date = date;
            this.backupType = type;
            this.id = Guid.Empty;
        }

        /// <summary>
        /// Clone another DiffBackupsetInfo.
        /// </summary>
        /// <param name="backupFile"></param>
        /// <param name="another"></param>
        private DiffBackupsetInfo(DiffBackupFile backupFile, DiffBackupsetInfo another)
            : this(backupFile, another.ServerName, another.DatabaseName, another.Date, another.BackupType, another.FilePath)
        {
            // The chained constructor copied only the public descriptive values; backup,
            // selection, id and name are copied here, and the same IBackup object is shared by
            // both instances.
            backup = another.backup;
            selected = another.Selected;
            id = another.Id;
            name = another.name;
        }

        /// <summary>
        /// End of every constructor chain: its body runs first, and the calling constructors then
        /// assign the readonly fields they know.
        /// </summary>
        private DiffBackupsetInfo(DiffBackupFile backupFile, string filePath)
        {
            this.backupFile = backupFile;
            this.filePath = filePath;
            backup = null;
            id = Guid.Empty;
            selected = false;
        }

        /// <summary>
        /// Gets whether this backupset is as another one as well.
        /// </summary>
        /// <param name="backupsetInfo"></param>
        /// <returns></returns>
        internal bool IsEqual(DiffBackupsetInfo backupsetInfo)
        {
            // Type, database and server are compared case-insensitively, the date exactly, and
            // then the Selected flag. FilePath, Id, Name and the backup object are not compared,
            // so sets from different files with the same header values count as equal.
            if (string.Compare(backupsetInfo.BackupType, this.BackupType, StringComparison.OrdinalIgnoreCase) != 0)
            {
                return false;
            }

            if (string.Compare(backupsetInfo.DatabaseName, this.DatabaseName, StringComparison.OrdinalIgnoreCase) != 0)
            {
                return false;
            }

            if (string.Compare(backupsetInfo.ServerName, this.ServerName, StringComparison.OrdinalIgnoreCase) != 0)
            {
                return false;
            }

            if (backupsetInfo.Date != this.Date)
            {
                return false;
            }

            // An otherwise identical set with a different selection is not equal.
            if (backupsetInfo.Selected != this.Selected)
            {
                return false;
            }

            return true;
        }

        #region IBackupsetInfo Members

        /// <summary>
        /// Sets the DiffBackupFile this instance belongs to.
        /// </summary>
        public DiffBackupFile BackupFile
        {
            // Write-only; lets the owner attach this set to a file after construction.
            set { this.backupFile = value; }
        }

        public Guid Id
        {
            get { return this.id; }
        }

        /// <summary>
        /// Gets the database name.
        /// </summary>
        public string DatabaseName
        {
            get { return this.databaseName; }
        }

        /// <summary>
        /// Gets the server name.
        /// </summary>
        public string ServerName
        {
            get { return this.serverName; }
        }

        /// <summary>
        /// Gets the backup type.
        /// </summary>
        public string BackupType
        {
            get { return backupType; }
        }

        public string Name
        {
            get { return name; }
        }

        /// <summary>
        /// Gets the creation date.
        /// </summary>
        public DateTime Date
        {
            get { return this.date; }
        }

        /// <summary>
        /// Gets a backup that can be applied before this one.
        /// </summary>
        /// <returns></returns>
        public IBackup GetCorrespondingBackup()
        {
            // Only differential backups look for a base; with no backup, or any other type, the
            // method returns null.
            if (backup != null && SelsaRen.Engine.BackupType.Differential == backup.Type)
            {
                // Searches every file in the owning collection, so a full backup loaded from a
                // different file can be matched.
                if (backupFile != null && backupFile.Parent != null)
                {
                    foreach (DiffBackupFile file in backupFile.Parent)
                    {
                        IBackupsetInfo[] backupsets = file.GetBackupsets();
                        foreach (DiffBackupsetInfo backupset in backupsets)
                        {
                            // The first full backup found, in file order then set order, wins.
                            // Server and database are compared with ==, so case matters here,
                            // unlike in IsEqual; backupset != this skips this instance itself.
                            if ((backupset != this) && backupset.Backup != null && SelsaRen.Engine.BackupType.Full == backupset.Backup.Type &&
                                backupset.Backup.ServerName == backup.ServerName && backupset.Backup.DatabaseName == backup.DatabaseName)
                            {
                                return backupset.Backup;
                            }
                        }
                    }
                }
                else
                {
                    // With no owning collection, it falls back to the other backups in
                    // backup.Source, skipping this backup by reference.
                    foreach (IBackup b in backup.Source)
                    {
                        if ((b != backup) && SelsaRen.Engine.BackupType.Full == b.Type && b.ServerName == backup.ServerName && b.DatabaseName == backup.DatabaseName)
                        {
                            return b;
                        }
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Gets the backupset's status.
        /// </summary>
        /// <value></value>
        public BackupsetStatus Status
        {
            get
            {
                if (Backup == null)
                {
                    return BackupsetStatus.Invalid;
                }

                switch (Backup.Type)
                {
                    case SelsaRen.Engine.BackupType.Full:
                        {
                            return BackupsetStatus.Valid;
                        }
                    case SelsaRen.Engine.BackupType.Differential:
                        {
                            // A differential with no full backup of the same server and database
                            // is flagged Warning rather than Invalid.
                            if (GetCorrespondingBackup() == null)
                            {
                                return BackupsetStatus.Warning;
                            }
                            return BackupsetStatus.Valid;
                        }
                    // Transaction log and any other type are Invalid here; StatusDescription gives
                    // log backups their own message.
                    default:
                        {
                            return BackupsetStatus.Invalid;
                        }
                }
            }
        }

        /// <summary>
        /// Gets the status description.
        /// </summary>
        /// <value></value>
        public string StatusDescription
        {
            get
            {
                if (Backup == null)
                {
                    // With no parsed backup, the message tells a missing path apart from a file
                    // that exists but was not read as a backup.
                    if (!File.Exists(filePath))
                    {
                        return string.Format(Shared.Properties.strings.FolderIsNotFound, filePath);
                    }

                    return string.Format(Shared.Properties.strings.FormatOfBackupFileIsNotRecognized, filePath);
                }

                switch (Backup.Type)
                {
                    case SelsaRen.Engine.BackupType.Full:
                        {
                            // no warning should be displayed even if the same database is loaded more than once - this is normal behavior
                            return string.Empty;
                        }
                    case SelsaRen.Engine.BackupType.Differential:
                        {
                            if (GetCorrespondingBackup() == null)
                            {
                                return Shared.Properties.strings.ThisBackupsetCantBeUsedFullBackupset;
                            }

                            return string.Empty;
                        }
                    case SelsaRen.Engine.BackupType.TransactionLog:
                        {
                            return Shared.Properties.strings.TransactionLogBackupCannotBeUsedDatasource;
                        }
                    default:
                        {
                            return "";
                        }
                }
            }
        }

        /// <summary>
        /// Gets or sets whether this instance is selected or not.
        /// </summary>
        public bool Selected
        {
            get { return this.selected; }
            set { this.selected = value; }
        }

        /// <summary>
        /// Gets the path of the file that contains the backupset.
        /// </summary>
        public string FilePath
        {
            get { return this.filePath; }
        }

        /// <summary>
        /// Gets the backup.
        /// </summary>
        public IBackup Backup
        {
            get { return this.backup; }
        }

        public string DisplayName
        {
            // Server and database are joined with a dot, e.g. server SRV and database Sales give
            // "SRV.Sales".
            get { return string.Format("{0}.{1}", ServerName, DatabaseName); }
        }

        #endregion

        /// <summary>
        /// Clones this instance of BackupsetInfo.
        /// </summary>
        /// <returns></returns>
        public DiffBackupsetInfo Clone(DiffBackupFile backupFile)
        {
            // The copy is attached to the given file instead of this one, so a copied collection
            // can hold sets tied to its own files.
            return new DiffBackupsetInfo(backupFile, this);
        }
    }
}
