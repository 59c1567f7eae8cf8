/*
 * Declares a catalog of matched objects that can reload, or synchronize to a stream, to a file or
 * to a returned script string. It exposes its objects, the previously compared objects, and
 * per-SqlObjClass collections through an indexer, a method or a Hashtable.
 */
using System.Collections.Generic;
using System.Collections;
using System.Text;
using System.IO;
using SelsaRen.Diff.Shared.Engine.Db.CatalogObjects;
using SelsaRen.Common.Scripting;

namespace SelsaRen.Diff.Shared.Engine.Db
{
    public interface ICatalog:IMatchedObjectsCollection
    {
        bool Reload(ArrayList objects);

        /// <summary>
        /// Synchronizes data to stream.
        /// </summary>
        /// <param name="stream">Output stream</param>
        bool Synchronize(Stream stream);
        bool Synchronize(string fileName);
        /// <summary>
        /// This overload differs from Synchronize(string) only by out, so a caller must write out
        /// to get the script text back rather than pass a file name.
        /// </summary>
        bool Synchronize(out string script);
        /// <summary>
        /// isRollback is optional and false when omitted, so a call with only a file name and an
        /// encoding binds here.
        /// </summary>
        bool Synchronize(string fileName, Encoding encoding, bool isRollback = false);
        bool Synchronize(Stream stream, Encoding encoding, bool isRollback = false);

        IMatchedObjectsCollection Objects { get; }
        /// <summary>
        /// List that contain previously compared object from last time
        /// </summary>
        IMatchedObjectsCollection Compared { get; }
        /// <summary>
        /// The indexer and CollectionByType take the same SqlObjClass key.
        /// </summary>
        IMatchedObjectsCollection this[SqlObjClass objectClass]{ get; }
        IMatchedObjectsCollection CollectionByType(SqlObjClass objectType);
        Hashtable CollectionsByObjectClass { get; }
    }
}
