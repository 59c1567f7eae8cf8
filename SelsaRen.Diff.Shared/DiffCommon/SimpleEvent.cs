/*
 * Two parameterless void delegate types with identical signatures that are still distinct types.
 */
namespace SelsaRen.Diff.Shared.DiffCommon
{
    public delegate void OptionsChangedEvent();
    public delegate void SimpleEvent();
}
