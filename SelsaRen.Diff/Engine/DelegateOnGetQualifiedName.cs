/*
 * Builds a qualified name string from an owner and a name.
 */
namespace SelsaRen.Diff.Engine
{
    public delegate string DelegateOnGetQualifiedName(string owner, string name);
}
