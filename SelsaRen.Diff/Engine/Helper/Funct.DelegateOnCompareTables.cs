using SelsaRen.Diff.Engine.Db.CatalogObjects;
using SelsaRen.Common.Scripting;
namespace SelsaRen.Diff.Engine.Helper {
	/// <summary>
    /// Compare columns delegate
    /// </summary>
    /// <param name="obj1">Column from source database</param>
    /// <param name="obj2">Column from target database</param>
    /// <param name="co">Catalog object reference</param>
    /// <returns>Returns TRUE if all column properties are same; otherwise, returns FALSE</returns>
    public delegate bool DelegateOnCompareColumns( IColumn obj1, IColumn obj2, CatalogObject co );

    /// <summary>
    /// Has the same signature as DelegateOnCompareColumns, so a method fitting one fits the other,
    /// but the two delegate types cannot be assigned to each other without wrapping.
    /// </summary>
    public delegate bool DelegateOnCompareColumnsEx( IColumn obj1, IColumn obj2, CatalogObject co );
}
