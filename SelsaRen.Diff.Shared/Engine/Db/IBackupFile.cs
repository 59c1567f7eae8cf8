/*
 * Declares a backup file with its path, validity, error text, backup sets and owning collection,
 * plus copying it into another collection.
 */
namespace SelsaRen.Diff.Shared.Engine.Db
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
