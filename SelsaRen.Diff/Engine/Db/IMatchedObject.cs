/*
 * An object matched across the two sides of a comparison, combining the check marks of IChecked
 * with the side tests of IDiffer. It gives a collection key built from owner and name, and it
 * compares and synchronizes itself using before and after writers. It also exposes a sequence
 * order, names, owners, qualified names per side, filter flags and its object class.
 */
using System.IO;

using SelsaRen.Common;
using SelsaRen.Common.Scripting;

namespace SelsaRen.Diff.Engine.Db
{
	public interface IMatchedObject: IChecked, IDiffer
	{
        string CollectionKey { get; }

        string BuildCollectionKey(string owner, string name);

        bool Compare();
		bool Synchronize(StreamWriter before, StreamWriter after);
		ulong SequenceOrder { get; }

		string Name { get; }
		string Owner { get; }
        string OwningPrincipal { get; }
        string Schema { get; }

		string Name1 { get; }
		string Name2 { get; }
		string NameSource { get; }
		string NameDestination { get; }

		string Owner1 { get; }
		string Owner2 { get; }
		string DisplayOwner1 { get; }
		string DisplayOwner2 { get; }
		string OwnerSource { get; }
		string OwnerDestination { get; }

		string QualifiedName1 { get; }
		string QualifiedName2 { get; }
		string QualifiedNameSource { get; }
		string QualifiedNameDestination { get; }

		bool FilterMatched { get; set; }
		bool FilterMatchedPrint { get; set; }

		SqlObjClass ObjectClass { get; }
		string ObjectType { get; }

		bool Compared { get; }
	}
}
