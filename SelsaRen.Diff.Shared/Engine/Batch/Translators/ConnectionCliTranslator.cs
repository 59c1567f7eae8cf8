/*
 * Builds the command-line switches describing one side of a comparison. GetConnectionInfo chooses
 * the project's master or target catalog from a number, stores it in m_dmc, and dispatches on its
 * data source type. One helper exists per type: live database, script folder, source control,
 * snapshot or backup. Each helper reads m_dmc, or dbInfo for databases, and puts the side number
 * into every switch name, for example /server1 or /snapshot2. GetConnectionInfo must run first,
 * because the helpers depend on the catalog it has just stored.
 */
using System;
using System.Text;
using System.Globalization;
using SelsaRen.Diff.Shared.DiffCommon;
using SelsaRen.Diff.Shared.Engine.Db;
using SelsaRen.Diff.Shared.Engine.SourceControls;
using SelsaRen.Common.SC;

namespace SelsaRen.Diff.Shared.Engine.Batch.Translators
{
    public abstract class ConnectionCliTranslator : CliTranslator
    {
        /// <summary>
        /// Shared across calls, so it holds the catalog chosen by the most recent
        /// GetConnectionInfo.
        /// </summary>
        protected DatabaseMetadataCatalog m_dmc = null;
        /// <summary>
        /// The number decides both the catalog and the suffix of every switch. 1 selects Master and
        /// 2 selects Target.
        /// </summary>
        protected string GetConnectionInfo(DiffDatabaseInfo dbInfo, int comparisonType)
        {

            // A value other than 1 or 2 leaves m_dmc as the previous call left it. It is null only
            // if no earlier call set it.
            switch (comparisonType.ToString())
            {
                case @"1":
                    m_dmc = Cp.Databases(ConnectionIndex.Master);
                    break;
                case @"2":
                    m_dmc = Cp.Databases(ConnectionIndex.Target);
                    break;
            }

            if (m_dmc == null)
            {
                return string.Empty;
            }

            switch (m_dmc.DatabaseInfo.DiffSourceType)
            {
                case DiffDataSourceType.Database:
                    return DatabaseSourceInfo(dbInfo, comparisonType.ToString());
                case DiffDataSourceType.ScriptFolder:
                    return ScriptFolderSourceInfo(comparisonType.ToString());
                case DiffDataSourceType.SourceControl:
                    return SourceControlSourceInfo(comparisonType.ToString());
                case DiffDataSourceType.Snapshot:
                    return SnapshotSourceInfo(comparisonType.ToString());
                case DiffDataSourceType.Backup:
                    return BackupSourceInfo(comparisonType.ToString());
            }

            // Source types not listed above give an empty string.
            return String.Empty;

        }

        private String BackupSourceInfo(string comparisonType)
        {
            StringBuilder sb = new StringBuilder();
            if (m_dmc != null)
            {
                // Each backup file with a non-empty path is written quoted and followed by a
                // space.
                BackupFileCollection bfc = (m_dmc.DatabaseInfo as DiffSession).BackupInfo;
                if (bfc != null && bfc.Count > 0)
                {
                    foreach (DiffBackupFile file in bfc)
                    {
                        string filePath = file.FilePath;
                        if (!string.IsNullOrEmpty(filePath))
                        {
                            sb.Append(string.Format(@"""{0}"" ", filePath));
                        }
                    }
                }
                // Two files give ' /backup1:"x.bak" "y.bak" ' with a trailing space. With no files
                // the result is ' /backup1:'.
                return String.Format(CultureInfo.InvariantCulture, @" /backup{0}:{1}", comparisonType, sb);
            }
            return String.Empty;
        }

        private String DatabaseSourceInfo(DiffDatabaseInfo dbInfo, string comparisonType)
        {
            // For side 1 the text has no leading space, for example '/server1:"S" /database1:"D"'.
            String connectionInfo = String.Format(CultureInfo.InvariantCulture, @"/server{0}:""{1}"" /database{0}:""{2}""",
                                                  comparisonType,
                                                  dbInfo.ServerName,dbInfo.DatabaseName);

            // Side 2 gets the same switches with a leading space.
            if (comparisonType == @"2")
            {
                connectionInfo = String.Format(CultureInfo.InvariantCulture,
                                               @" /server{0}:""{1}"" /database{0}:""{2}""",
                                               comparisonType,
                                               dbInfo.ServerName,
                                               dbInfo.DatabaseName);
            }


            // The trusted setting comes from the project's Database1 or Database2, while the names
            // and credentials come from dbInfo.
            bool isTrustedConnection = comparisonType == @"1"
                                           ? Cp.Database1.DatabaseInfo.TrustedConnection
                                           : Cp.Database2.DatabaseInfo.TrustedConnection;
            // Login and password are written, quoted, only for connections not marked trusted.
            if (!isTrustedConnection)
            {
                connectionInfo += String.Format(CultureInfo.InvariantCulture, @" /user{0}:""{1}"" /password{0}:""{2}""",
                                                comparisonType,
                                                dbInfo.Login,
                                                dbInfo.Password);
            }

            return connectionInfo;
        }

        private String ScriptFolderSourceInfo(string comparisonType)
        {
            
            // The catalog's display name is written as the script folder path, followed by its
            // collation and compatibility level.
            return String.Format(@" /script_folder{0}:""{1}"" /collation{0}:""{2}"" /compatibility_level{0}:""{3}""", comparisonType,
                                m_dmc.DatabaseInfo.DatasourceDisplayName, m_dmc.DatabaseInfo.DefaultCollation, m_dmc.DatabaseInfo.CompatibilityLevel    
                                );
        }

        private String SnapshotSourceInfo(string comparisonType)
        {
            // Writes the snapshot file name from the chosen catalog.
            return String.Format(@" /snapshot{0}:""{1}""", comparisonType, m_dmc.DatabaseInfo.SnapshotFilename);
        }

        private String SourceControlSourceInfo(string comparisonType)
        {
            StringBuilder sb = new StringBuilder();

            // Returns an empty string when the catalog has no database info or that info is not
            // source-control info.
            if (m_dmc.DatabaseInfo != null)
            {
                ISCConnectionInfo scInfo = m_dmc.DatabaseInfo as ISCConnectionInfo;
                if (scInfo is null)
                {
                    return String.Empty;

                }

                // The type is lowercased and its spaces removed, so "Team Foundation Server"
                // becomes "teamfoundationserver".
                sb.AppendFormat(@" /sourcecontrol_type{0}:""{1}""", comparisonType, scInfo.SourceControlType.ToLower().Replace(@" ", string.Empty));
                if (!string.IsNullOrEmpty(scInfo.Server))
                {
                    // A server switch is written only for the TFS and Perforce spellings, and only
                    // when a server is set.
                    if (scInfo.SourceControlType.ToLower().Replace(@" ", string.Empty) == @"teamfoundationserver" ||
                        scInfo.SourceControlType.ToLower() == @"tfs" ||
                        scInfo.SourceControlType.ToLower() == @"perforce")
                    {
                        sb.AppendFormat(@" /sourcecontrol_server{0}:""{1}""", comparisonType, scInfo.Server);
                    }
                }
                // User and password switches are always written, even when their values are empty.
                sb.AppendFormat(@" /sourcecontrol_user{0}:""{1}""", comparisonType, scInfo.UserName);
                sb.AppendFormat(@" /sourcecontrol_password{0}:""{1}""", comparisonType, scInfo.Password);

                // TFS types get no repository switch. The checks below compare with exact case, so
                // "Subversion" and "Perforce" must match as written.
                if (scInfo.SourceControlType.ToLower().Replace(@" ", string.Empty) != @"teamfoundationserver" &&
                    scInfo.SourceControlType.ToLower() != @"tfs")
                {
                    // For Subversion the server value is written as the repository.
                    if (scInfo.SourceControlType == @"Subversion")
                    {
                        sb.AppendFormat(@" /sourcecontrol_repository{0}:""{1}""", comparisonType, scInfo.Server);
                    }
                    else if (scInfo.SourceControlType == @"Perforce")
                    {
                        // For Perforce, depot "D" and repository "R" give "D/R". A blank
                        // repository gives just "D".
                        var repositoryPath = string.IsNullOrWhiteSpace(scInfo.Repository) ? string.Empty : @"/" + scInfo.Repository;
                        sb.AppendFormat(@" /sourcecontrol_repository{0}:""{1}{2}""", comparisonType, scInfo.Depot, repositoryPath);
                    }
                    else
                    {
                        // Other types get "server/repository". An empty repository still leaves
                        // the trailing slash.
                        sb.AppendFormat(@" /sourcecontrol_repository{0}:""{1}/{2}""", comparisonType, scInfo.Server, scInfo.Repository);
                    }
                }
                if (!string.IsNullOrEmpty(scInfo.WorkingFolder))
                {
                    // The folder switch is left out when the working folder equals this side's
                    // default temporary folder.
                    if (scInfo.WorkingFolder != (comparisonType == @"1" ? SrcControl.SourceControlTempFolder1 : SrcControl.SourceControlTempFolder2))
                    {
                        sb.AppendFormat(@" /sourcecontrol_folder{0}:""{1}""", comparisonType, scInfo.WorkingFolder);
                    }
                }
                // The project switch takes the workspace for Perforce, the repository for
                // Subversion and the project path for everything else.
                if (scInfo.SourceControlType == @"Perforce")
                {
                    sb.AppendFormat(@" /sourcecontrol_project{0}:""{1}""", comparisonType, scInfo.Workspace);
                }
                else if (scInfo.SourceControlType == @"Subversion")
                {
                    sb.AppendFormat(@" /sourcecontrol_project{0}:""{1}""", comparisonType, scInfo.Repository);
                }
                else
                {
                    sb.AppendFormat(@" /sourcecontrol_project{0}:""{1}""", comparisonType, scInfo.ProjectPath);
                }

                // The label switch is added only when a non-blank label is set.
                if (!string.IsNullOrWhiteSpace(scInfo.Label))
                {
                    sb.AppendFormat(@" /get_sources_by_label{0}:""{1}""", comparisonType, scInfo.Label);
                }

                // Collation and compatibility level are always appended last for source-control
                // sides.
                sb.AppendFormat(@" /collation{0}:""{1}"" /compatibility_level{0}:""{2}""", comparisonType,m_dmc.DatabaseInfo.DefaultCollation, m_dmc.DatabaseInfo.CompatibilityLevel);

            }
            return sb.ToString();
        }
    }
}
