using System.IO;
using SelsaRen.Common.Scripting;
using SelsaRen.Diff.Engine.Db.CatalogObjects;

namespace SelsaRen.Diff.Engine.Helper
{
	/// <summary>
    /// Generate alter script delegate
    /// </summary>
    /// <param name="obj">Catalog object</param>
    /// <param name="scriptBefore">Before script</param>
    /// <param name="scriptAfter">After script</param>
    /// <returns>Returns TRUE is scripts are sucessfully generated; otherwise, returns FALSE</returns>
    public delegate bool DelegateOnGenerateAlterScript( CatalogObject obj, StreamWriter scriptBefore, StreamWriter scriptAfter );
}
