/*
 * Maps the source type recorded in a metadata catalog to a datasource object: a snapshot file
 * reader or a backup reader, with every other type rejected.
 */
using System;
using SelsaRen.Diff.Shared.Engine.Db;
using SelsaRen.Diff.Shared.Engine.Datasources;
using SelsaRen.Diff.Shared.Properties;

namespace SelsaRen.Diff.Shared.Engine.Datasources
{
    /// <summary>
    /// Creates appropriate datasources services input e.g. snapshot, backup, database etc.
    /// </summary>
    internal static class DatasourceFactory
    {
        /// <summary>
        /// Creates datasource
        /// </summary>
        /// <param name="dbc">Metdata catalog meeded for information how to create the datasource</param>
        /// <returns>The created datasource</returns>
        public static IDatasource CreateDataSource(DatabaseMetadataCatalog dbc)
        {
            switch (dbc.DatabaseInfo.DiffSourceType)
            {
                case DiffDataSourceType.Snapshot:
                    {
                        return new SnapshotDataSource(dbc.DatabaseInfo.SnapshotFilename);
                    }
                case DiffDataSourceType.Backup:
                    {
                        // A non-empty list of file paths takes precedence; the prepared BackupInfo
                        // collection is used only when BackupFiles is null or empty.
                        if (dbc.DatabaseInfo.BackupFiles != null && dbc.DatabaseInfo.BackupFiles.Length > 0)
                        {
                            // An empty BackupSetId counts as none and picks the constructor that
                            // later loads the first backup in the files.
                            if (string.IsNullOrEmpty(dbc.BackupSetId))
                            {
                                return new BackupDatasource(dbc.DatabaseInfo.BackupFiles);
                            }
                            else
                            {
                                return new BackupDatasource(dbc.DatabaseInfo.BackupFiles, dbc.BackupSetId);
                            }
                        }
                        else
                        {
                            return new BackupDatasource(dbc.DatabaseInfo.BackupInfo);
                        }
                    }
                default:
                    {
                        // Any other DiffDataSourceType value ends in ArgumentException, and no
                        // datasource is created for it.
                        throw new ArgumentException(strings.UnknownDataSourceType);
                    }
            }
        }
    }
}
