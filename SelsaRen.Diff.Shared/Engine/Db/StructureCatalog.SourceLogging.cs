/*
 * Holds helpers of StructureCatalog for describing a comparison source. These are a compiled
 * pattern for 32-digit hex strings, a recursive size count for a script folder, two routines that
 * log either source-control or database source details, a delegate type for reloading a script
 * folder, and a small pair class linking a catalog object to its parent.
 */
using System.Text;
using SelsaRen.Diff.Shared.Engine.Db.CatalogObjects;
using SelsaRen.Common.Scripting;
using SelsaRen.Diff.Shared.Engine.Comments;
using SelsaRen.Diff.Shared.Engine.Helper;
using SelsaRen.Common.Db;
using System.Text.RegularExpressions;
using SelsaRen.Diff.Shared.Engine.Db;
using SelsaRen.Common.UI;
using System.IO;
using SelsaRen.Common.Dependency;
using SelsaRen.Common.SourceControl;
using SelsaRen.Common.Logging;
namespace SelsaRen.Diff.Shared.Engine.Db
{
    public partial class StructureCatalog : IStructureCatalog
    {
        /// <summary>
        /// Anchored at both ends, so only exactly 32 hex digits in either case match. A hyphenated
        /// 36-character GUID does not match.
        /// </summary>
        private static readonly Regex isGuid = new Regex(@"^[0-9a-fA-F]{32}$", RegexOptions.Compiled);

        /// <summary>
        /// Adds up file lengths in bytes for this folder and, by recursion, every subfolder. An
        /// empty tree gives 0. Any IO exception from listing files or folders propagates to the
        /// caller.
        /// </summary>
        private long GetScriptFolderSize(DirectoryInfo directoryInfo)
        {
            long directorySize = 0;

            FileInfo[] fileInfos = directoryInfo.GetFiles();

            foreach (FileInfo file in fileInfos)
            {
                directorySize += file.Length;
            }

            DirectoryInfo[] subDirectories = directoryInfo.GetDirectories();

            foreach (DirectoryInfo subDirectory in subDirectories)
            {
                directorySize += GetScriptFolderSize(subDirectory);
            }

            return directorySize;
        }

        /// <summary>
        /// Logs the source-control description of a source, each line tab-indented to nest under a
        /// caller's heading.
        /// </summary>
        private void LogScInfo(DatabaseMetadataCatalog dbCatalog)
        {
            Logger.Info("\tSource type: Source control");
            Logger.Info("\tSC sys: {0}", dbCatalog.DatabaseInfo.SourceControlType);
            Logger.Info("\tRepository: {0}", dbCatalog.DatabaseInfo.Repository);
            Logger.Info("\tCompatibility level: {0}", dbCatalog.DatabaseInfo.CompatibilityLevel);
            Logger.Info("\tSC collation: {0}", dbCatalog.DatabaseInfo.DefaultCollation);
        }

        /// <summary>
        /// Logs the live-database description of a source, using the same tab-indented layout as
        /// LogScInfo.
        /// </summary>
        private void LogDbInfo(DatabaseMetadataCatalog dbCatalog)
        {
            Logger.Info("\tSource type: Database");
            Logger.Info("\tServer version: {0}", dbCatalog.ServerVersion);
            Logger.Info("\tServer name: {0}", dbCatalog.DatabaseInfo.ServerName);
            Logger.Info("\tDatabase name: {0}", dbCatalog.DatabaseInfo.DatabaseName);
            Logger.Info("\tTrusted connection: {0}", dbCatalog.DatabaseInfo.TrustedConnection);
            Logger.Info("\tCompatibility level: {0}", dbCatalog.DatabaseInfo.CompatibilityLevel);
            Logger.Info("\tCollation: {0}", dbCatalog.DatabaseInfo.DefaultCollation);
            Logger.Info("\tExecution timeout: {0}", dbCatalog.DatabaseInfo.ExecutionTimeout);
        }

        /// <summary>
        /// Signature for a reload of the script folder that reports problems by appending to the
        /// supplied StringBuilder.
        /// </summary>
        private delegate void ReloadAndParseScriptFolderDelegate(bool refresh, bool doRetrievingFromSC, StringBuilder errors);

        /// <summary>
        /// Immutable pair of a catalog object and its parent, both fixed at construction.
        /// </summary>
        internal class ParentDep
        {
            private readonly CatalogObject obj;
            private readonly CatalogObject parent;
            internal ParentDep(CatalogObject obj, CatalogObject parent)
            {
                this.obj = obj;
                this.parent = parent;
            }
            internal CatalogObject Obj
            {
                get
                {
                    return obj;
                }
            }
            internal CatalogObject Parent
            {
                get
                {
                    return parent;
                }
            }
        }

        public delegate string DelegateAddModificationScript();
    }
}
