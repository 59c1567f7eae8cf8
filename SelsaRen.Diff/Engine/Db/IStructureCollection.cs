/*
 * Adds a DiffItem of differences to a matched object collection, with a settable filter in
 * DiffItem and XML form, a filter check per CatalogObject, and SetLoaded.
 */
using SelsaRen.Diff.Engine.Db.CatalogObjects;

namespace SelsaRen.Diff.Engine.Db
{
    public interface IStructureCollection : IMatchedObjectsCollection
    {
        DiffItem Differences { get; }
        DiffItem DifferencesFilter { get; set; }

        bool CheckFilter(CatalogObject obj);

        string DifferencesFilterAsXml { get; set; }

        void SetLoaded(bool value);
    }
}
