/*
 * Extends ICommentableObject with the name of a parent, for objects that belong to another object.
 */
namespace SelsaRen.Diff.Engine.Comments
{
    public interface ICommentableSubObject : ICommentableObject
    {
        string CommentableParentName { get; }
    }
}
