/*
 * Gives a snapshot's server name, database name and creation date, all as strings.
 */
namespace SelsaRen.Diff.Engine
{
	public interface ISnapshotInfo
	{
		string ServerName { get; }
		string DatabaseName { get; }
		string DateCreated { get; }
	}
}
