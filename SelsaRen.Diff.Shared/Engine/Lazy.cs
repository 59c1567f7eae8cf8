/*
 * Declares a console-line callback, a delegate that builds a qualified name from owner and name,
 * and read-only snapshot details.
 */
namespace SelsaRen.Diff.Shared.Engine
{
    public delegate void DelegateOnConsoleWriteLine(string msg);
    public delegate string DelegateOnGetQualifiedName(string owner, string name);
    public interface ISnapshotInfo
    {
        string ServerName { get; }
        string DatabaseName { get; }
        string DateCreated { get; }
    }
}
