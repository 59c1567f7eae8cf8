/*
 * Include is 0, and the next three values, 1 to 3, decide when owners are excluded.
 */
namespace SelsaRen.Diff.Engine
{
	public enum IncludingOwners
	{
		Include = 0,
		ExcludeAlways,
		ExcludeIfDifferentFromConnected,
		ExcludeIfDifferentFromDbo
	}
}
