/*
 * Warning priorities spaced at 0, 50 and 100, so they compare and sort as plain integers.
 */
namespace SelsaRen.Diff.Engine.Comments
{
	public enum WarningPriority
	{
		Low = 0,
		Medium = 50,
		High = 100
	}
}
