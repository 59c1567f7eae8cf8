// Stand-in for the maker's SQL Server backup-file reader (SelsaRen.Engine): the kinds of backup set.
namespace SelsaRen.Engine
{
    /// <summary>
    /// The kind of a backup set in a SQL Server backup file.
    /// </summary>
    public enum BackupType
    {
        /// <summary>A full database backup.</summary>
        Full = 1,
        /// <summary>The same as <see cref="Full"/>.</summary>
        FullDatabaseBackup = Full,
        /// <summary>A differential backup (the changes since the last full one).</summary>
        Differential = 2,
        /// <summary>A transaction log backup.</summary>
        TransactionLog = 3,
        /// <summary>The same as <see cref="TransactionLog"/>.</summary>
        LogBackup = TransactionLog
    }
}
