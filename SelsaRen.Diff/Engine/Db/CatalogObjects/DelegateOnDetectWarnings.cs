/*
 * Same shape as DelegateOnDetectDifferences: takes a CatalogObject and returns a DiffItem, here
 * for warnings.
 */
namespace SelsaRen.Diff.Engine.Db.CatalogObjects
{
	public delegate DiffItem DelegateOnDetectWarnings(CatalogObject obj);
}
