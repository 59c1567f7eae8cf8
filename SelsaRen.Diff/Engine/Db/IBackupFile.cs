/*
 * Describes one backup file: its path, validity and error status, the backup sets it holds, the
 * collection that owns it, and CopyTo for another collection.
 */
using SelsaRen.Common.Remote;
using SelsaRen.Common.Scripting;

namespace SelsaRen.Diff.Engine.Db
{
    public interface IBackupFile
	{
        string FilePath { get; }
		string ErrorStatus { get; }
        bool IsValid { get; }

        IBackupsetInfo[] GetBackupsets();
        
        BackupFileCollection Parent { get; }

        IBackupFile CopyTo(BackupFileCollection c);
	}
}
