/*
 * Combines IDatabaseInfo, ISCConnectionInfo, script-folder and backup details into one data source
 * description. It adds a source type, cloning from another instance, display and file-friendly
 * names, and ValidateSettings.
 */
using SelsaRen.Common.Db;
using SelsaRen.Common.SC;

namespace SelsaRen.Diff.Engine.Db
{
    public interface IDiffDatabaseInfo : IDatabaseInfo, ISCConnectionInfo, IScriptFolderDatasource, IBackupDatasource
    {
        DiffDataSourceType DiffSourceType {get; set;}

        void Clone(IDiffDatabaseInfo dbInfo);
        string DatasourceDisplayName { get; }
        string DatasourceFileFriendlyName { get; }
		void ValidateSettings();
    }
}
