/*
 * A catalog of matched objects that can be reloaded from a list and synchronized. Synchronize
 * writes to a stream, a file or an out string, and the encoding overloads take isRollback, which
 * defaults to false. Per-class collections come from the SqlObjClass indexer, from
 * CollectionByType or from the CollectionsByObjectClass hashtable.
 */
using System.Collections;
using System.IO;
using System.Text;

using SelsaRen.Diff.Engine.Db.CatalogObjects;
using SelsaRen.Common.Scripting;

namespace SelsaRen.Diff.Engine.Db
{
	public interface ICatalog : IMatchedObjectsCollection
	{
		bool Reload(ArrayList objects);

		bool Synchronize(Stream stream);
		bool Synchronize(string fileName);
		bool Synchronize(out string script);
		bool Synchronize(string fileName, Encoding encoding, bool isRollback = false);
		bool Synchronize(Stream stream, Encoding encoding, bool isRollback = false);

        IMatchedObjectsCollection Objects { get; }
        IMatchedObjectsCollection Compared { get; }
        IMatchedObjectsCollection this[SqlObjClass objectClass] { get; }
		IMatchedObjectsCollection CollectionByType(SqlObjClass objectType);
	
        Hashtable CollectionsByObjectClass { get; }
	}
}
