/*
 * Callback that gives a yes or no answer about comparing a given IMatchedObject.
 */
namespace SelsaRen.Diff.Engine.Db.CatalogObjects
{
    internal delegate bool DelegateCanCompareObject(IMatchedObject objectToBeCompared);
}
