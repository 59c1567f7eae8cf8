/*
 * Names sub-actions with the same values as SummaryActionType: Create 0, Drop 1, Alter 2.
 */
namespace SelsaRen.Diff.Engine.Comments
{
	public enum SummarySubActionType
	{
        Create = 0,
        Drop = 1,
		Alter = 2
	}
}
