/*
 * Plain callback with no parameters and no result.
 */
namespace SelsaRen.Diff
{
	public delegate void SimpleEvent();
}
