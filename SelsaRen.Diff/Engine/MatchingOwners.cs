/*
 * Chooses how owners are matched, with values starting at 0: equal owners, ignored owners or
 * mapped owners.
 */
namespace SelsaRen.Diff.Engine
{
    #region MatchingOwners

	public enum MatchingOwners
	{
		EqualOwners = 0,
		IgnoreOwners,
		MapOwners
	}

	#endregion
}
