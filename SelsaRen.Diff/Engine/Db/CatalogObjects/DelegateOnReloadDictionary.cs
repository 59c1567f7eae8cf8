/*
 * Callback to reload the dictionary for one SqlObjClass, which reports its outcome as a bool.
 */
using SelsaRen.Common.Scripting;

namespace SelsaRen.Diff.Engine.Db.CatalogObjects
{
    internal delegate bool DelegateOnReloadDictionary( SqlObjClass objectClass);
}
