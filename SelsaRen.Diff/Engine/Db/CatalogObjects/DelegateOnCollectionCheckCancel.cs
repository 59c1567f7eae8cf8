/*
 * Callback with no parameters and no result, named for cancelling a collection check.
 */
namespace SelsaRen.Diff.Engine.Db.CatalogObjects
{
    internal delegate void DelegateOnCollectionCheckCancel();
}
