/*
 * Gives the owner, name and qualified name of a database object.
 */
namespace SelsaRen.Diff.Engine.Db
{
	public interface INamedObject
	{
		string Owner { get; }
		string Name { get; }
		string QualifiedName { get; }
	}
}
