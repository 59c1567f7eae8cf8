/*
 * Gives a backup's database name and server version, both as strings.
 */
namespace SelsaRen.Diff.Engine.Db
{
	public interface IBackupInfo
	{
		string DatabaseName {get;}
		string ServerVersion {get;}
	}
}
