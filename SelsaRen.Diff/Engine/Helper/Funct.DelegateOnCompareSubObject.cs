using SelsaRen.Common.Scripting;
using SelsaRen.Diff.Engine.Db.CatalogObjects;
namespace SelsaRen.Diff.Engine.Helper
{
	/// <summary>
    /// Compare SubObject delegate
    /// </summary>
    /// <param name="obj1">SubObject from source database</param>
    /// <param name="obj2">SubObject from target database</param>
    /// <param name="co">Catalog object reference</param>
    /// <returns>Returns TRUE if both subobjects are same; otherwise, returns FALSE</returns>
    public delegate bool DelegateOnCompareSubObjects( SqlSubObject obj1, SqlSubObject obj2, CatalogObject co );
}
