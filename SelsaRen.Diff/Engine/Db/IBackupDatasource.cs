/*
 * Exposes the collection of backup files that a data source reads from.
 */
namespace SelsaRen.Diff.Engine.Db
{
	public interface IBackupDatasource
	{
		DiffBackupFileCollection BackupInfo { get; }
	}
}
