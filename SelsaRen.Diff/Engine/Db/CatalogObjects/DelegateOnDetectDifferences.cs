/*
 * Callback that takes a CatalogObject and returns the DiffItem for its differences.
 */
namespace SelsaRen.Diff.Engine.Db.CatalogObjects
{
	public delegate DiffItem DelegateOnDetectDifferences( CatalogObject obj );
}
