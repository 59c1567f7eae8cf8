/*
 * Defines an assembly-internal enum whose members Add, Update and Delete take the implicit values
 * 0, 1 and 2.
 */
namespace SelsaRen.Diff.Shared.Engine.SourceControls
{
    internal enum ScriptFileSyncAction
    {
        Add,
        Update,
        Delete
    }
}
