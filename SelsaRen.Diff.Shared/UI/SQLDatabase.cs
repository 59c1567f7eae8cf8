/*
 * Builds and runs a CREATE DATABASE statement for a SQL Server target, described by a list of
 * database files. The constructor connects once to learn whether the server is Azure, its version
 * (the starting compatibility level) and a default data directory. It then closes that connection
 * and, for non-Azure servers, seeds the list with a primary data file and a log file. Callers may
 * edit the list or call AddFile, then call GenerateCreationScript or CreateDatabase; each call
 * rebuilds the script from the current properties. The stored connection is reopened only inside
 * Execute and closed again afterwards.
 */
namespace SelsaRen.Diff.Shared.UI
{
    using System;
    using SelsaRen.Common.MsSQL.Db;
    using SelsaRen.Diff.Shared.Engine.Db;
    using System.IO;
    using System.Text;
    using SelsaRen.Diff.Shared.Properties;
    using System.Collections.Generic;

    /// <summary>
    /// Wrapper for database that is being "created"
    /// </summary>
    public class SQLDatabase
    {
        /// <summary>
        /// Linked list of database files. 
        /// First will be MDF, second LOG. After that, no restrictions about order.
        /// File types and names are showed in the DatabaseWizard UI.
        /// </summary>
        public List<DatabaseFile> DatabaseFiles { get; private set; } = new List<DatabaseFile>();

        /// <summary>
        /// Collation to be used on database creation.
        /// </summary>
        public string Collation { get; set; } = Collations.DefaultCollation;

        /// <summary>
        /// Db compatibility level.
        /// </summary>
        public int CompatibilityLevel { get; set; } = 150;
        
        /// <summary>
        /// Database name.
        /// </summary>
        public string DatabaseName { get; set; } = string.Empty;

        /// <summary>
        /// Database path from the server that is currently being treated.
        /// </summary>
        public string LocalPath { get; set; } = string.Empty;

        /// <summary>
        /// Says wether the database is on SQL Azure.
        /// </summary>
        public bool IsAzure { get; private set; }

        /// <summary>
        /// Holds the connection settings taken from the constructor's argument; it stays closed
        /// between calls, so Execute connects on demand.
        /// </summary>
        private MsSQLConnection m_dbConnection;

        /// <summary>
        /// Makes SQLDatabase object out of connection info.
        /// </summary>
        /// <param name="dbInfo">Connection info</param>
        public SQLDatabase(MsSQLConnectionInfo dbInfo)
        {
            // Must run first, because it sets IsAzure, CompatibilityLevel and LocalPath, which the
            // check below and GetInitialFiles read.
            m_dbConnection = MakeConnection(dbInfo);

            // Azure databases keep an empty file list, since the script writes no file clauses for
            // them.
            if (!IsAzure)
            {
                DatabaseFiles = GetInitialFiles();
            }
        }
        
        /// <summary>
        /// Adds blank db file to the list.
        /// </summary>
        public void AddFile()
        {
            // The new entry starts as a rows-data file in the "Primary" filegroup at LocalPath,
            // and its name holds only the extension until it is changed.
            DatabaseFiles.Add(
                        new DatabaseFile
                        {
                            FileType = DbFileType.RowsData,
                            Filegroup = "Primary",
                            FilePath = LocalPath,
                            FileName = ".ndf"
                        });
        }
        
        /// <summary>
        /// Generates and executes the SQL command for database creation.
        /// </summary>
        /// <returns>True if database is created, false otherwise</returns>
        public bool CreateDatabase(out string message)
        {
            // The script is rebuilt here, so changes made after construction to the file list,
            // name, collation or level take effect.
            string sql = GenerateCreationScript();

            // False means the statement or the connection failed; message then holds the exception
            // text instead of the success text.
            return Execute(sql, out message);
        }

        /// <summary>
        /// Generates a creation script for a database.
        /// </summary>
        /// <returns></returns>
        public string GenerateCreationScript()
        {
            // create db
            StringBuilder sb = new StringBuilder();

            // For Azure no ON PRIMARY is written, so the statement runs straight on to COLLATE.
            sb.Append(
            string.Format(
                "CREATE DATABASE [{0}] {1} ",
                QuoteIdentifier(DatabaseName),
                (IsAzure ? string.Empty : "ON PRIMARY")));

            // The order matters: primary data files must follow ON PRIMARY, each extra filegroup
            // clause begins with a comma, and LOG ON comes last before COLLATE. Example: an mdf, a
            // log and one ndf in filegroup FG2 give "ON PRIMARY (mdf) , FILEGROUP [FG2] (ndf) LOG
            // ON (log) COLLATE …".
            if (!IsAzure)
            {
                ProcessMdf(sb);
                ProcessFilegroups(sb);
                ProcessFilestreams(sb);
                ProcessLogs(sb);
            }

            // add collation

            sb.Append(
                    string.Format(
                    "COLLATE {0} ",
                    Collation));


            // add compatibility level

            sb.Append(
                    string.Format(
                    "ALTER DATABASE [{0}] SET COMPATIBILITY_LEVEL = {1} ",
                    QuoteIdentifier(DatabaseName),
                    CompatibilityLevel));

            // The ALTER DATABASE follows the CREATE in the same text with no batch separator, so
            // Execute sends both as one command.
            return sb.ToString();
        }

        private static string QuoteIdentifier(string name)
        {
            // Doubles closing brackets so that a name can sit inside [ ]: a]b becomes a]]b; null
            // stays null.
            return name?.Replace("]", "]]");
        }

        private static string QuoteLiteral(string value)
        {
            // Doubles single quotes for use inside '...' literals: a'b becomes a''b; null stays
            // null.
            return value?.Replace("'", "''");
        }

        private bool Execute(string sql, out string msg)
        {
            bool result = false;
            try
            {
                // Execute may be called more than once, and MakeConnection leaves the connection
                // closed.
                if (!m_dbConnection.Connected)
                {
                    m_dbConnection.Connect();
                }

                m_dbConnection.ExecuteScalar(sql);
                result = true;
                // The success message is built only after ExecuteScalar returns without throwing;
                // its returned value is not used.
                msg = String.Format(strings.DbSuccessfullyCreated,
                    DatabaseName,
                    m_dbConnection.DatabaseInfo.ServerName);
            }
            catch (Exception ex)
            {
                msg = ex.Message;
            }
            finally
            {
                // The connection is closed on both the success and the failure path, so it is not
                // left open between calls.
                m_dbConnection.CloseConnection();
            }
            

            return result;
        }

        private List<DatabaseFile> GetInitialFiles()
        {
            // The names hold only suffixes, and this primary data file gets no logical name here.
            DatabaseFile mdf = new DatabaseFile
            {
                FileType = DbFileType.RowsData,
                Filegroup = "Primary",
                FilePath = LocalPath,
                FileName = ".mdf"
            };


            // The log sits at index 1, after the primary data file, and ProcessLogs scans from
            // index 1, so the log is included.
            DatabaseFile log = new DatabaseFile
            {
                LogicalName = "_log",
                FileType = DbFileType.Log,
                Filegroup = "n/a",
                FilePath = LocalPath,
                FileName = "_log.ldf"
            };

            List<DatabaseFile> dbFiles = new List<DatabaseFile>();
            dbFiles.Add(mdf);
            dbFiles.Add(log);

            // The constructor also assigns the returned list, and both assignments refer to the
            // same list object.
            DatabaseFiles = dbFiles;

            return dbFiles;
        }

        private MsSQLConnection MakeConnection(MsSQLConnectionInfo dbInfo)
        {
            MsSQLConnection conn = new MsSQLConnection();

            try
            {
                conn.DatabaseInfo.CopyFrom(dbInfo);

                // Any failure here leaves the constructor by exception, after the finally block
                // has closed the connection.
                conn.Connect();

                IsAzure = conn.IsSQLAzure;
                // Replaces the default of 150 with the value the connection reports as DBVersion.
                CompatibilityLevel = conn.DBVersion;

                if (!IsAzure)
                {
                    // Keeps only the folder of the path that the metadata query returns; for
                    // example, D:\Sql\x.mdf gives D:\Sql.
                    LocalPath = Path.GetDirectoryName(conn.ExecuteScalar(MetaDataQueries.sql_filepath()).ToString());
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                conn.CloseConnection();
            }

            return conn;
        }

        private void ProcessFilegroups(StringBuilder sb)
        {
            // The set ignores case, so FG1 and fg1 produce a single clause; a null filegroup
            // counts as the empty name.
            HashSet<string> emittedGroups = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

            // Index 0 is the primary data file, which ProcessMdf handles.
            for (int i = 1; i < DatabaseFiles.Count; i++)
            {
                DatabaseFile file = DatabaseFiles[i];

                // Only rows-data files off the primary filegroup get a FILEGROUP clause, one
                // clause per filegroup listing all of its files.
                if (file.FileType == DbFileType.RowsData &&
                    !file.IsOnPrimary &&
                    emittedGroups.Add(file.Filegroup ?? string.Empty))
                {
                    sb.Append(", ");
                    sb.Append(
                    string.Format(
                    "FILEGROUP [{0}] ",
                    QuoteIdentifier(file.Filegroup)));

                    // The inner scan starts at i because i is where the group was first seen, so
                    // no earlier index can hold a member. Example: [mdf, log, A in FG1, B in FG2,
                    // C in fg1] writes FILEGROUP [FG1] with A and C, then FILEGROUP [FG2] with B.
                    for (int j = i; j < DatabaseFiles.Count; j++)
                    {
                        DatabaseFile member = DatabaseFiles[j];

                        if (member.FileType == DbFileType.RowsData &&
                            !member.IsOnPrimary &&
                            string.Equals(member.Filegroup ?? string.Empty, file.Filegroup ?? string.Empty, StringComparison.OrdinalIgnoreCase))
                        {
                            // The file at i is always the first match, so a comma goes before each
                            // later member only.
                            if (j > i)
                            {
                                sb.Append(", ");
                            }

                            sb.Append(
                            string.Format(
                            "(NAME = [{0}], FILENAME = '{1}') ",
                            QuoteIdentifier(member.LogicalName),
                            QuoteLiteral(Path.Combine(member.FilePath, member.FileName))));
                        }
                    }
                }
            }
        }

        private void ProcessFilestreams(StringBuilder sb)
        {
            HashSet<string> emittedGroups = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

            // Filestream files are grouped the same way, without the primary-filegroup check, and
            // each clause is marked CONTAINS FILESTREAM.
            for (int i = 1; i < DatabaseFiles.Count; i++)
            {
                DatabaseFile file = DatabaseFiles[i];

                if (file.FileType == DbFileType.FilestreamData &&
                    emittedGroups.Add(file.Filegroup ?? string.Empty))
                {
                    sb.Append(", ");
                    sb.Append(
                        string.Format(
                        "FILEGROUP [{0}] CONTAINS FILESTREAM ",
                        QuoteIdentifier(file.Filegroup)));

                    for (int j = i; j < DatabaseFiles.Count; j++)
                    {
                        DatabaseFile member = DatabaseFiles[j];

                        if (member.FileType == DbFileType.FilestreamData &&
                            string.Equals(member.Filegroup ?? string.Empty, file.Filegroup ?? string.Empty, StringComparison.OrdinalIgnoreCase))
                        {
                            if (j > i)
                            {
                                sb.Append(", ");
                            }

                            sb.Append(
                            string.Format(
                            "(NAME = [{0}], FILENAME = '{1}') ",
                            QuoteIdentifier(member.LogicalName),
                            QuoteLiteral(Path.Combine(member.FilePath, member.FileName))));
                        }
                    }
                }
            }
        }

        private void ProcessLogs(StringBuilder sb)
        {
            int processed = 0;
            sb.AppendLine("LOG ON ");

            // Starts at 1 because index 0 holds the primary data file.
            for (int i = 1; i < DatabaseFiles.Count; i++)
            {
                DatabaseFile file = DatabaseFiles[i];

                if (file.FileType == DbFileType.Log)
                {
                    // Commas go only between log entries, so the first one follows LOG ON
                    // directly.
                    if (processed > 0)
                    {
                        sb.Append(",");
                    }

                    sb.Append(
                    string.Format(
                    "(NAME = [{0}], FILENAME = '{1}') ",
                     QuoteIdentifier(file.LogicalName),
                     QuoteLiteral(Path.Combine(file.FilePath, file.FileName))));

                    processed++;
                }
            }
        }

        private void ProcessMdf(StringBuilder sb)
        {
            int processed = 0;

            // Starts at 0 because the primary data file is listed here, along with any other
            // rows-data files on the primary filegroup.
            for (int i = 0; i < DatabaseFiles.Count; i++)
            {
                DatabaseFile file = DatabaseFiles[i];

                if (file.FileType == DbFileType.RowsData &&
                    file.IsOnPrimary)
                {
                    // Commas go only between entries, so the first one follows ON PRIMARY
                    // directly.
                    if (processed > 0)
                    {
                        sb.Append(",");
                    }

                    sb.Append(
                    string.Format(
                    "(NAME = [{0}], FILENAME = '{1}') ",
                     QuoteIdentifier(file.LogicalName),
                     QuoteLiteral(Path.Combine(file.FilePath, file.FileName))));

                    processed++;
                }
            }
        }
    }
}
