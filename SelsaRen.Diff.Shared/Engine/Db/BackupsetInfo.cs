/*
 * Declares read-only views of a backup and of one backup set, which BackupsetStatus grades.
 * Selected is the only writable member.
 */
using System;

namespace SelsaRen.Diff.Shared.Engine.Db
{
    /// <summary>
    /// Implicit values Valid = 0, Warning = 1 and Invalid = 2, so a default status is Valid.
    /// </summary>
    public enum BackupsetStatus
    {
        Valid,
        Warning,
        Invalid
    }

    public interface IBackupInfo
    {
        string DatabaseName { get; }
        string ServerVersion { get; }
    }

    public interface IBackupsetInfo
    {
        string ServerName { get; }
        string DatabaseName { get; }
        string BackupType { get; }
        string FilePath { get; }
        DateTime Date { get; }
        BackupsetStatus Status { get; }
        string StatusDescription { get; }
        bool Selected { get; set; }
    }

}
