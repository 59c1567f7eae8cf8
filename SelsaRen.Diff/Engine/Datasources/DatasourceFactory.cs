using System;

using SelsaRen.Diff.Properties;
using SelsaRen.Diff.Engine.Db;
using SelsaRen.Common.Scripting;

namespace SelsaRen.Diff.Engine.Datasources
{
    /// <summary>
    /// DatasourceFactory class
    /// </summary>
    internal static class DatasourceFactory
    {
        /// <summary>
        /// Constructs type specific IDatasource instance
        /// from supplied DatabaseConnectionInfo instance
        /// </summary>
        /// <param name="dbc"> DatabaseConnectionInfo to use for IDatasource construction </param>
        /// <returns> type specific IDatasource instance </returns>
        public static IDatasource CreateDataSource(DatabaseMetadataCatalog dbc)
        {
            // Backup files take priority over the prepared BackupInfo, and the set id is passed on
            // only when it is non-empty.
            switch (dbc.DatabaseInfo.DiffSourceType)
            {
                case DiffDataSourceType.Snapshot:
                    return new SnapshotDataSource(dbc.DatabaseInfo.SnapshotFilename);
                case DiffDataSourceType.Backup:
                    if (dbc.DatabaseInfo.BackupFiles != null && dbc.DatabaseInfo.BackupFiles.Length > 0)
                    {
                        if (string.IsNullOrEmpty(dbc.BackupSetId))
                            return new BackupDatasource(dbc.DatabaseInfo.BackupFiles);

                        return new BackupDatasource(dbc.DatabaseInfo.BackupFiles, dbc.BackupSetId);
                    }
                    // Used when no backup files are listed; a null BackupInfo would only fail
                    // later, during Load.
                    return new BackupDatasource(dbc.DatabaseInfo.BackupInfo);
                default:
                    // Any source type other than Snapshot or Backup is rejected.
                    throw new ArgumentException(strings.UnknownDataSourceType);
            }
        }

    }
}
