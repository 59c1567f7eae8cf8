/*
 * Builds the command-line switches that describe where one side of a comparison reads its schema
 * from. GetConnectionInfo picks the master or target catalog of the current project by the side
 * number, keeps it in m_dmc and hands off to one builder per source type. Each builder returns a
 * string of switches whose names carry the side number, such as /server1 or /snapshot2. The
 * builders read m_dmc, so they depend on GetConnectionInfo setting it first.
 */
using System.Globalization;
using System.Text;
using SelsaRen.Common.Db;
using SelsaRen.Common.SC;
using SelsaRen.Diff.Engine.Db;
using SelsaRen.Diff.Engine.SourceControls;
using SelsaRen.Diff.UI;

namespace SelsaRen.Diff.Engine.Batch.Translators
{
    /// <summary>
    /// Connections translator base class
    /// </summary>
    public abstract class ConnectionCliTranslator : CliTranslator
    {
        /// <summary>
        /// Database metadata catalog
        /// </summary>
        protected DatabaseMetadataCatalog m_dmc;

        /// <summary>
        /// Get connection information
        /// </summary>
        /// <param name="dbInfo">Database information</param>
        /// <param name="comparisonType">Master or target database</param>
        /// <returns></returns>
        protected string GetConnectionInfo(IDiffDatabaseInfo dbInfo, int comparisonType)
        {
            // The side number is matched as text: 1 selects the master catalog and 2 the target.
            // Any other value leaves m_dmc as an earlier call set it, or null on a first call.
            switch (comparisonType.ToString())
            {
                case "1":
                    m_dmc = Cp.Databases(ConnectionIndex.Master);
                    break;
                case "2":
                    m_dmc = Cp.Databases(ConnectionIndex.Target);
                    break;
            }
            // With no catalog for the side, no connection switches are produced.
            if (m_dmc == null)
            {
                return string.Empty;
            }

            // Only the backup and database builders use dbInfo; the others read everything from
            // m_dmc. A source type not listed here yields an empty string.
            switch (m_dmc.DatabaseInfo.DiffSourceType)
            {
                case DiffDataSourceType.Backup:
                    return BackupSourceInfo(dbInfo, comparisonType.ToString());
                case DiffDataSourceType.Database:
                    return DatabaseSourceInfo(dbInfo, comparisonType.ToString());
                case DiffDataSourceType.ScriptFolder:
                    return ScriptFolderSourceInfo(comparisonType.ToString());
                case DiffDataSourceType.SourceControl:
                    return SourceControlSourceInfo(comparisonType.ToString());
                case DiffDataSourceType.Snapshot:
                    return SnapshotSourceInfo(comparisonType.ToString());
            }
            return string.Empty;
        }

        /// <summary>
        /// Return a string containing database backup source information
        /// </summary>
        private string BackupSourceInfo(IDatabaseInfo dbInfo, string comparisonType)
        {
            // Collects every backup file path, each quoted and followed by a space, so the value
            // is not wrapped in quotes again below.
            var databaseName = new StringBuilder();
            if (m_dmc != null)
            {
                var backupInfo = (m_dmc.DatabaseInfo as DiffSession).BackupInfo;

                if (backupInfo != null && backupInfo.Count > 0)
                {
                    foreach (DiffBackupFile file in backupInfo)
                    {
                        // Files with an empty path are skipped. For a.bak and b.bak on side 1 the
                        // result is /backup1:"a.bak" "b.bak" with a trailing space; with no files
                        // the switch is still emitted with an empty value.
                        if (!string.IsNullOrEmpty(file.FilePath))
                        {
                            databaseName.Append(string.Format("\"{0}\" ", file.FilePath));
                        }
                    }
                }
                return string.Format(CultureInfo.InvariantCulture, " /backup{0}:{1}", comparisonType, databaseName);
            }
            return string.Empty;
        }
        
        /// <summary>
        /// Return a string with containing source information
        /// </summary>
        private string DatabaseSourceInfo(IDatabaseInfo dbInfo, string comparisonType)
        {
            // Side 1 gets no leading space and side 2 does. For side 2, server S and database D
            // give /server2:"S" /database2:"D" with a space in front.
            string sourceInfo = string.Format(CultureInfo.InvariantCulture,
                "/server{0}:\"{1}\" /database{0}:\"{2}\"", comparisonType, dbInfo.ServerName, dbInfo.DatabaseName);

            if (comparisonType == "2")
            {
                sourceInfo = string.Format(CultureInfo.InvariantCulture,
                    " /server{0}:\"{1}\" /database{0}:\"{2}\"", comparisonType, dbInfo.ServerName, dbInfo.DatabaseName);
            }

            // The login mode is read from the project's own Database1 or Database2, not from
            // dbInfo.
            bool trusted = comparisonType == "1"
                ? Cp.Database1.DatabaseInfo.TrustedConnection
                : Cp.Database2.DatabaseInfo.TrustedConnection;

            // User and password switches are added only when that TrustedConnection flag is false.
            if (!trusted)
            {
				// The login and password are quoted, so values with spaces stay single
				// arguments.
				sourceInfo += string.Format(CultureInfo.InvariantCulture, " /user{0}:\"{1}\" /password{0}:\"{2}\"", comparisonType, dbInfo.Login, dbInfo.Password);
            }
            return sourceInfo;
        }

        /// <summary>
        /// Return a string containing script folder source information
        /// </summary>
        private string ScriptFolderSourceInfo(string comparisonType)
        {
            // The folder path comes from the display name; collation and compatibility level
            // require the source to implement IScriptFolderDatasource.
            return string.Format(" /script_folder{0}:\"{1}\" /collation{0}:\"{2}\" /compatibility_level{0}:\"{3}\"",
                                                             comparisonType, m_dmc.DatabaseInfo.DatasourceDisplayName,
                                                             ((IScriptFolderDatasource)m_dmc.DatabaseInfo).DefaultCollation,
                                                             ((IScriptFolderDatasource)m_dmc.DatabaseInfo).CompatibilityLevel);
        }

        /// <summary>
        /// Return a string containing snapshot source information
        /// </summary>
        private string SnapshotSourceInfo(string comparisonType)
        {
            return string.Format(" /snapshot{0}:\"{1}\"", comparisonType,
                                 ((IDatabaseInfo)m_dmc.DatabaseInfo).SnapshotFilename);
        }

        /// <summary>
        /// Return a string containing source control source information
        /// </summary>
        private string SourceControlSourceInfo(string comparisonType)
        {
            // Returns an empty string when the source has no database info or is not an
            // ISCConnectionInfo.
            var srcInfo = new StringBuilder();

            if (m_dmc.DatabaseInfo != null)
            {
                var cnfInfo = m_dmc.DatabaseInfo as ISCConnectionInfo;
                if (cnfInfo == null)
                {
                    return string.Empty;
                }

                // The type is lowercased with spaces removed, so Team Foundation Server becomes
                // teamfoundationserver.
                srcInfo.AppendFormat(" /sourcecontrol_type{0}:\"{1}\"", comparisonType,
                                     cnfInfo.SourceControlType.ToLower().Replace(" ", string.Empty));
                if (!string.IsNullOrEmpty(cnfInfo.Server))
                {
                    // A server switch is written only for Team Foundation Server or Perforce, and
                    // only when a server is set.
                    if (cnfInfo.SourceControlType.ToLower().Replace(" ", string.Empty) == "teamfoundationserver" ||
                        cnfInfo.SourceControlType.ToLower() == "tfs" || cnfInfo.SourceControlType.ToLower() == "perforce")
                    {
                        srcInfo.AppendFormat(" /sourcecontrol_server{0}:\"{1}\"", comparisonType, cnfInfo.Server);
                    }
                }
                // User and password switches are always written, even when empty.
                srcInfo.AppendFormat(" /sourcecontrol_user{0}:\"{1}\"", comparisonType,
                                     cnfInfo.UserName);
                srcInfo.AppendFormat(" /sourcecontrol_password{0}:\"{1}\"", comparisonType,
                                     cnfInfo.Password);

                // No repository switch is written for Team Foundation Server. The checks below
                // compare the type with exact case, unlike the lowercased checks above.
                if (cnfInfo.SourceControlType.ToLower().Replace(" ", string.Empty) != "teamfoundationserver" &&
                    cnfInfo.SourceControlType.ToLower() != "tfs")
                {
                    if (cnfInfo.SourceControlType == "Subversion")
                    {
                        srcInfo.AppendFormat(" /sourcecontrol_repository{0}:\"{1}\"", comparisonType,
                                         cnfInfo.Server);
                    }
                    else if (cnfInfo.SourceControlType == "Perforce")
                    {
                        // Perforce joins the depot and the repository with a slash, so depot
                        // //depot and repository main give //depot/main; a blank repository leaves
                        // just the depot.
                        string repository = string.IsNullOrWhiteSpace(cnfInfo.Repository) ? 
                            string.Empty : '/' + cnfInfo.Repository;
                        srcInfo.AppendFormat(" /sourcecontrol_repository{0}:\"{1}{2}\"", comparisonType,
                                             cnfInfo.Depot, repository);
                    }
                    else
                    {
                    // Other types join server and repository with a slash.
                    srcInfo.AppendFormat(" /sourcecontrol_repository{0}:\"{1}/{2}\"", comparisonType,
                                         cnfInfo.Server, cnfInfo.Repository);
                    }
                }
                if (!string.IsNullOrEmpty(cnfInfo.WorkingFolder))
                {
                    // The folder switch is written only when the working folder differs from the
                    // default temp folder of the same side.
                    if (cnfInfo.WorkingFolder != (comparisonType == "1"
                        ? SrcControl.SourceControlTempFolder1
						: SrcControl.SourceControlTempFolder2))
					{
						srcInfo.AppendFormat(" /sourcecontrol_folder{0}:\"{1}\"", comparisonType,
                                         cnfInfo.WorkingFolder);
                    }

                }
                // The project value is the workspace for Perforce, the repository for Subversion
                // and the project path otherwise.
                if (cnfInfo.SourceControlType == "Perforce")
                {
					srcInfo.AppendFormat(" /sourcecontrol_project{0}:\"{1}\"", comparisonType,
										 cnfInfo.Workspace);
				}
                else if (cnfInfo.SourceControlType == "Subversion")
                {
					srcInfo.AppendFormat(" /sourcecontrol_project{0}:\"{1}\"", comparisonType,
										 cnfInfo.Repository);
				}
				else
				{
					srcInfo.AppendFormat(" /sourcecontrol_project{0}:\"{1}\"", comparisonType,
										 cnfInfo.ProjectPath);
				}

                // A label switch is added only when the label is not blank.
                if (!string.IsNullOrWhiteSpace(cnfInfo.Label))
                {
                    srcInfo.AppendFormat(" /get_sources_by_label{0}:\"{1}\"", comparisonType,
                                         cnfInfo.Label);
                }

                // Collation and compatibility level are always appended, which requires the source
                // to implement IScriptFolderDatasource.
                srcInfo.AppendFormat(" /collation{0}:\"{1}\" /compatibility_level{0}:\"{2}\"", comparisonType,
                                     ((IScriptFolderDatasource) m_dmc.DatabaseInfo).DefaultCollation,
                                     ((IScriptFolderDatasource)m_dmc.DatabaseInfo).CompatibilityLevel);
            }
            return srcInfo.ToString();
        }
    }
}
