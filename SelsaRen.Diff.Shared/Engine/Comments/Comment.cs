/*
 * Declares what an object exposes to be described in scripts: a class name, a name, and three
 * texts per ScriptActionType. The sub-object form adds its parent's name.
 */
using SelsaRen.Common.Scripting;

namespace SelsaRen.Diff.Shared.Engine.Comments
{
    public interface ICommentableObject
    {
        string CommentableObjectClassName { get; }
        string CommentableName { get; }
        string Summary(ScriptActionType action);
        string Print(ScriptActionType action);
        string Comment(ScriptActionType action);
    }

    public interface ICommentableSubObject: ICommentableObject
    {
        string CommentableParentName { get; }
    }
}
