/*
 * Callback with no parameters and no result, named for changed options.
 */
namespace SelsaRen.Diff
{
	public delegate void OptionsChangedEvent();
}
