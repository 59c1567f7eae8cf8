namespace SelsaRen.Diff.Engine.Db;

using SelsaRen.Common.Db;
using SelsaRen.Common.Logging;
using SelsaRen.Common.SC;
using SelsaRen.Common.Scripting;
using SelsaRen.Diff.Engine.Comments;
using SelsaRen.Diff.Engine.Db.CatalogObjects;
using SelsaRen.Diff.Engine.Helper;
using SelsaRen.Diff.Engine.Parser;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using System.Text.RegularExpressions;

/// <summary>
/// Database catalog
/// </summary>
public partial class StructureCatalog : IStructureCatalog
{
    /// <summary>
    /// Used to log source control info
    /// </summary>
    /// <param name="dbCatalog">Database metadata</param>
    private void LogScInfo(DatabaseMetadataCatalog dbCatalog)
    {
        Logger.Info("	Source type: Source control");
        // The casts assume DatabaseInfo implements both ISCConnectionInfo and
        // IScriptFolderDatasource for a source-control side; otherwise this throws
        // InvalidCastException.
        Logger.Info("	SC sys: {0}", ((ISCConnectionInfo)dbCatalog.DatabaseInfo).SourceControlType);
        Logger.Info("	Repository: {0}", ((ISCConnectionInfo)dbCatalog.DatabaseInfo).Repository);
        Logger.Info("	Compatibility level: {0}", ((IScriptFolderDatasource)dbCatalog.DatabaseInfo).CompatibilityLevel);
        Logger.Info("	SC collation: {0}", ((IScriptFolderDatasource)dbCatalog.DatabaseInfo).DefaultCollation);
    }

    /// <summary>
    /// Used to log database info
    /// </summary>
    /// <param name="dbCatalog">Database metadata</param>
    private void LogDbInfo(DatabaseMetadataCatalog dbCatalog)
    {
        // Writes one tab-indented line per property so the database side lines up under its
        // heading in the log.
        Logger.Info("	Source type: Database");
        Logger.Info("	Server version: {0}", dbCatalog.ServerVersion);
        Logger.Info("	Server name: {0}", dbCatalog.DatabaseInfo.ServerName);
        Logger.Info("	Database name: {0}", dbCatalog.DatabaseInfo.DatabaseName);
        Logger.Info("	Trusted connection: {0}", dbCatalog.DatabaseInfo.TrustedConnection);
        // Compatibility level and collation are read through IScriptFolderDatasource, so even a
        // live database's DatabaseInfo must implement it or this cast throws.
        Logger.Info("	Compatibility level: {0}", ((IScriptFolderDatasource)dbCatalog.DatabaseInfo).CompatibilityLevel);
        Logger.Info("	Collation: {0}", ((IScriptFolderDatasource)dbCatalog.DatabaseInfo).DefaultCollation);
        Logger.Info("	Execution timeout: {0}", dbCatalog.DatabaseInfo.ExecutionTimeout);
    }

    /// <summary>
    /// A filter which can be used to find objects with guid names
    /// </summary>
    private static readonly Regex isGuid = new("^[0-9a-fA-F]{32}$", RegexOptions.Compiled);

    /// <summary>
    /// Parent dependency
    /// </summary>
    internal class ParentDep
    {
        /// <summary>
        /// Item
        /// </summary>
        private readonly CatalogObject obj;

        /// <summary>
        /// Parent object
        /// </summary>
        private readonly CatalogObject parent;

        /// <summary>
        /// Initialize class
        /// </summary>
        /// <param name="obj">Object</param>
        /// <param name="parent">Parent object</param>
        internal ParentDep(CatalogObject obj, CatalogObject parent)
        {
            // Both references are stored as given; null is not rejected here.
            this.obj = obj;
            this.parent = parent;
        }

        /// <summary>
        /// Parent dependency
        /// </summary>
        internal CatalogObject Obj => this.obj;

        /// <summary>
        /// Parent object
        /// </summary>
        internal CatalogObject Parent => this.parent;
    }

    /// <summary>
    /// Retrieves modification script
    /// </summary>
    /// <returns>Modification script</returns>
    public delegate string DelegateAddModificationScript();

    /// <summary>
    /// Reloads and parses script folder
    /// </summary>
    /// <param name="refresh">Boolean value indicating whether refresh is needed</param>
    /// <param name="doRetrievingFromSc">Boolean value indicating whether to retrieve from source control</param>
    /// <param name="errors">Errors</param>
    private delegate void ReloadAndParseScriptFolderDelegate(bool refresh, bool doRetrievingFromSc, StringBuilder errors);
}
