/*
 * Describes one backup set in a file: server, database, backup type, path, date, status and status
 * text, plus a settable Selected flag.
 */
using System;

namespace SelsaRen.Diff.Engine.Db
{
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
