namespace SelsaRen.Diff.Shared.Engine.Helper
{
    using System.IO;

    using SelsaRen.Common.Scripting;

    using SelsaRen.Diff.Shared.Engine.Db.CatalogObjects;
    /// <summary>
    /// Handler for compare events to compare columns.
    /// </summary>
    /// <remarks>
    /// <para>If columns are equal return value should be true. Otherwise, if certain objects
    /// are different metadata return value should be false.</para>
    /// </remarks>
    public delegate bool DelegateOnCompareColumns(IColumn obj1, IColumn obj2, CatalogObject co);


    /// <summary>
    /// Same signature as DelegateOnCompareColumns, but a distinct delegate type: an instance of one
    /// cannot be assigned to the other without wrapping, though the same method or lambda converts
    /// to either. Unlike its sibling, no rule is documented here for what a true or false return
    /// means, so handlers should not assume the sibling's convention applies.
    /// </summary>
    public delegate bool DelegateOnCompareColumnsEx(IColumn obj1, IColumn obj2, CatalogObject co);

    /// <summary>
    /// Handler for compare events to compare sub objects.
    /// </summary>
    /// <remarks>
    /// <para>If sub objects are equal return value should be true. Otherwise, if certain 
    /// objects are different metadata return value should be false.</para>
    /// </remarks>
    public delegate bool DelegateOnCompareSubObjects(SqlSubObject obj1, SqlSubObject obj2, CatalogObject co);

    /// <summary>
    /// Handler for generation of alter script.
    /// </summary>
    /// <remarks>
    /// <para>Use this event to generate alter script.</para>
    /// <para>Return value should be true to skip script generation associated with this catalog object. 
    /// Otherwise, return value should be false to accept script generation.</para>
    /// </remarks>
    public delegate bool DelegateOnGenerateAlterScript(CatalogObject obj, StreamWriter scriptBefore,
        StreamWriter scriptAfter);
}
