// Stand-in for the maker's SQL Server backup-file reader (SelsaRen.Engine): a backup set as the reader lists it.
using System;

namespace SelsaRen.Engine
{
    /// <summary>
    /// A backup set in SQL Server backup files.
    /// </summary>
    public interface IBackup
    {
        /// <summary>The server the backup was taken on.</summary>
        string ServerName { get; }
        /// <summary>The database that was backed up.</summary>
        string DatabaseName { get; }
        /// <summary>When the backup started.</summary>
        DateTime StartDate { get; }
        /// <summary>The kind of backup.</summary>
        BackupType Type { get; }
        /// <summary>The id of the backup set.</summary>
        Guid BackupSetGuid { get; }
        /// <summary>The name given to the backup set.</summary>
        string BackupName { get; }
        /// <summary>The name of the media (file) that holds it.</summary>
        string MediaName { get; }
        /// <summary>The source the backup set was read from.</summary>
        IBackupSource Source { get; }
    }
}
