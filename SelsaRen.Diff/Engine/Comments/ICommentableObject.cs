/*
 * Lets an object describe itself in scripts: a class name and an object name, plus summary, print
 * and comment text, each chosen by ScriptActionType.
 */
using SelsaRen.Common.Scripting;

namespace SelsaRen.Diff.Engine.Comments
{
    public interface ICommentableObject
    {
        string CommentableObjectClassName { get; }

        string CommentableName { get; }

        string Summary(ScriptActionType action);

        string Print( ScriptActionType action );

        string Comment(ScriptActionType action);
    }
}
