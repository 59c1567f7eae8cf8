/*
 * Three states for a backup set, ranging from Valid through Warning to Invalid.
 */
namespace SelsaRen.Diff.Engine.Db
{
	public enum BackupsetStatus
	{
		Valid,
		Warning,
		Invalid
	}
}
