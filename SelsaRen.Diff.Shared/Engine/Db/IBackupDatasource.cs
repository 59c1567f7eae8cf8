/*
 * Exposes a datasource's backup files as one DiffBackupFileCollection.
 */
namespace SelsaRen.Diff.Shared.Engine.Db
{
    public interface IBackupDatasource
    {
        DiffBackupFileCollection BackupInfo { get; }
    }
}
