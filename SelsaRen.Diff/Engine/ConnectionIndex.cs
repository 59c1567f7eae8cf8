/*
 * Identifies the two connections starting at 1, so Master is 1 and Target is 2.
 */
namespace SelsaRen.Diff.Engine
{
    public enum ConnectionIndex
    {
        Master = 1,
        Target
    }
}
