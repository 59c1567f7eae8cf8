/*
 * Extends IMatchedObjectsCollection with a read-only Differences item, a settable filter and its
 * XML form, a per-object filter check, and SetLoaded.
 */
using SelsaRen.Diff.Shared.Engine.Db.CatalogObjects;

namespace SelsaRen.Diff.Shared.Engine.Db
{
    public interface IStructureCollection: IMatchedObjectsCollection
	{
        DiffItem Differences{ get;}
        DiffItem DifferencesFilter { get; set; }
        bool CheckFilter(CatalogObject obj);
        string DifferencesFilterAsXml { get; set; }

        void SetLoaded(bool value);
	}
}
