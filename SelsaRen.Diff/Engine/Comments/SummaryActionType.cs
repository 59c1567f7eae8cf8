/*
 * Names the summary actions Create, Drop and Alter, fixed at 0, 1 and 2.
 */
namespace SelsaRen.Diff.Engine.Comments
{
	public enum SummaryActionType
	{
		Create = 0,
		Drop = 1,
		Alter = 2
	}
}
