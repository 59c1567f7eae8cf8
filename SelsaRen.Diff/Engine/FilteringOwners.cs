/*
 * Chooses which owners a filter covers: the current owner, the selected owners or all owners.
 */
namespace SelsaRen.Diff.Engine
{
	public enum FilteringOwners
	{
		CurrentOwner,
		SelectedOwners,
		AllOwners
	}
}
