/*
 * Declares a read-only owner, name and qualified name.
 */
namespace SelsaRen.Diff.Shared.Engine.Db
{
    public interface INamedObject
    {
        #region Properties
        string Owner { get; }

        string Name { get; }

        string QualifiedName { get; }
        #endregion
    }
}
