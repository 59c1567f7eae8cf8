/*
 * Declares the settable script-folder path, default collation and ScriptCompatibilityLevel of a
 * script-folder datasource.
 */
using SelsaRen.Diff.Shared.Engine.Db.CatalogObjects;
using SelsaRen.Common.Scripting;

namespace SelsaRen.Diff.Shared.Engine.Db
{
    public interface IScriptFolderDatasource
    {
        string LocalScriptPath { get; set; }
        string DefaultCollation { get; set; }
        ScriptCompatibilityLevel CompatibilityLevel { get; set; }
    }
}
