/*
 * Names the kinds of file: backup, SQL, snapshot and differential snapshot.
 */
namespace SelsaRen.Diff
{
    public enum FileType
	{
		Backup,
		SQL,
		Snapshot,
		DifferentialSnapshot
    }
}
