/*
 * Builds and runs a CREATE DATABASE statement for a SQL Server target. The constructor connects
 * once to learn whether the server is Azure and which compatibility level to use. On non-Azure
 * servers it also reads a folder from a metadata query, which becomes the path of the initial data
 * and log files. Callers then edit DatabaseFiles, DatabaseName, Collation and CompatibilityLevel.
 * GenerateCreationScript turns these into SQL text, and CreateDatabase reconnects to run it and
 * returns a message for success or failure. On Azure the script leaves out every file clause.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using SelsaRen.Diff.Engine.Db;

namespace SelsaRen.Diff.UI
{
    public class SQLDatabase
    {
        /// <summary>
        /// Connection made in the constructor. It is closed after construction and after each
        /// Execute; Execute reconnects it when needed.
        /// </summary>
        private SelsaRen.Common.Db.Database m_dbConnection = null;

        public string Collation { get; set; } = Collations.DefaultCollation;
        /// <summary>
        /// The server's DBVersion replaces this default when MakeConnection succeeds.
        /// </summary>
        public int CompatibilityLevel { get; set; } = 150; //SQL Server 2019

        public List<DatabaseFile> DatabaseFiles { get; private set; } = new List<DatabaseFile>();
        public string DatabaseName { get; set; } = string.Empty;
        /// <summary>
        /// Set only by MakeConnection. It selects the short Azure form of the script and skips the
        /// file list.
        /// </summary>
        public bool IsAzure { get; private set; }
        /// <summary>
        /// Folder used for the initial files and for files added later by AddFile. Changing it does
        /// not move files already in the list.
        /// </summary>
        public string LocalPath { get; set; } = string.Empty;

        public SQLDatabase(SelsaRen.Common.Db.IDatabaseInfo dbInfo)
        {
            
            // Must run before GetInitialFiles, because it sets the IsAzure and LocalPath values
            // that call relies on.
            this.m_dbConnection = this.MakeConnection(dbInfo);
            if (!this.IsAzure) 
                this.DatabaseFiles = this.GetInitialFiles();            
        }

        public void AddFile()
        {
            // New data files take the current LocalPath and the file name ".ndf". Their logical
            // name stays unset until the caller fills it in.
            this.DatabaseFiles.Add(new DatabaseFile() { FileType = DbFileType.RowsData, Filegroup = "Primary", FilePath = this.LocalPath, FileName = ".ndf" });      
        }

        public bool CreateDatabase(out string message)
        {
            string sql = this.GenerateCreationScript();
            // Returns true only when the script ran. The message then holds the success text;
            // otherwise it holds the exception message.
            return this.Execute(sql, out message);
        }

        public string GenerateCreationScript()
        {
            StringBuilder sb = new StringBuilder();
            // The database name is bracket-quoted. "ON PRIMARY" appears only off Azure, because
            // only then do file clauses follow it.
            sb.Append(string.Format("CREATE DATABASE {0} {1} ", QuoteIdentifier(this.DatabaseName), IsAzure ? string.Empty : "ON PRIMARY"));

            if (!IsAzure)
            {
                ProcessMdf(sb);
                ProcessFilegroups(sb);
                ProcessFilestreams(sb);
                ProcessLogs(sb);
            }
            
            sb.Append(string.Format("COLLATE {0} ", this.Collation));
            // The ALTER runs in the same batch after the CREATE. For example, name Sales on Azure
            // with level 150 gives "CREATE DATABASE [Sales]  COLLATE … ALTER DATABASE [Sales] SET
            // COMPATIBILITY_LEVEL = 150".
            sb.Append(string.Format("ALTER DATABASE {0} SET COMPATIBILITY_LEVEL = {1} ", QuoteIdentifier(this.DatabaseName), this.CompatibilityLevel));
            return sb.ToString();
        }

        private bool Execute(string sql, out string msg)
        {
            bool success = false;
            try
            {
                if (!this.m_dbConnection.Connected)
                {
                    this.m_dbConnection.Connect();                                        
                }

                m_dbConnection.ExecuteScalar(sql);
                // Reached only when ExecuteScalar did not throw.
                success = true;
                msg = string.Format(SelsaRen.Diff.Properties.strings.DbSuccessfullyCreated, this.DatabaseName, m_dbConnection.DatabaseInfo.ServerName);
                
                return success;
            }
            catch(Exception ex)
            {
                msg = ex.Message;
                return success;
            }
            finally
            {
                // Closes on both outcomes, leaving the connection ready for the next Execute to
                // reconnect.
                this.m_dbConnection.CloseConnection();
            }
        }

        private List<DatabaseFile> GetInitialFiles()
        {
            // The data file sits at index 0 and the log at index 1. ProcessMdf reads from index 0,
            // while the filegroup, filestream and log loops start at index 1.
            DatabaseFile mdf = new DatabaseFile() { FileType = DbFileType.RowsData, Filegroup = "Primary", FilePath = this.LocalPath, FileName = ".mdf" };
            DatabaseFile ldf = new DatabaseFile() { LogicalName = "_log", FileType = DbFileType.Log, Filegroup = "n/a", FilePath = this.LocalPath, FileName = "_log.ldf" };

            List<DatabaseFile> files = new List<DatabaseFile>();
            files.Add(mdf);
            files.Add(ldf);

            // Fills DatabaseFiles directly as well as returning the list; the constructor then
            // assigns the same list again.
            DatabaseFiles = files;
            return files;
        }

        private SelsaRen.Common.Db.Database MakeConnection(SelsaRen.Common.Db.IDatabaseInfo dbInfo)
        {
            SelsaRen.Common.Db.Database db = new SelsaRen.Common.Db.Database();
            try
            {
                // The connection settings come from dbInfo through Clone on the new object's
                // DatabaseInfo.
                db.DatabaseInfo.Clone(dbInfo);
                db.Connect();

                IsAzure = db.IsSQLAzure;
                CompatibilityLevel = db.DBVersion;

                if(!IsAzure)
                    LocalPath = Path.GetDirectoryName(db.ExecuteScalar(MetaDataQueries.sql_filepath()).ToString());

                return db;
            }
            catch(Exception ex)
            {
                // Failures reach the constructor, so no SQLDatabase is created without a working
                // first connection.
                throw ex;
            }
            finally
            {
                // Runs even on success, so the returned object is already disconnected.
                db.CloseConnection();
            }
        }        

        private void ProcessFilegroups(StringBuilder sb)
        {            
            // Filegroup names are compared case-insensitively, and a null name counts as empty.
            // Each group is written once, at its first file; later files of that group fail Add
            // and are skipped by the outer loop.
            HashSet<string> groups = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            for (int i = 1; i < DatabaseFiles.Count; i++)
            {
                DatabaseFile dbf = DatabaseFiles[i];                
                if (dbf.FileType == DbFileType.RowsData && !dbf.IsOnPrimary && groups.Add(dbf.Filegroup ?? string.Empty))
                {
                    sb.Append(", ");
                    sb.Append(string.Format("FILEGROUP {0} ", QuoteIdentifier(dbf.Filegroup)));
                    // Collects every file of the group from its first file onward. Files at
                    // indexes 2 and 4 in FG1 give "FILEGROUP [FG1] (…) , (…)": the first has no
                    // leading comma (j == i), and later ones get ", ".
                    for (int j = i; j < DatabaseFiles.Count; j++)
                    {
                        DatabaseFile member = DatabaseFiles[j];
                        if (member.FileType == DbFileType.RowsData && !member.IsOnPrimary && string.Equals(member.Filegroup ?? string.Empty, dbf.Filegroup ?? string.Empty, StringComparison.OrdinalIgnoreCase))
                            sb.Append(string.Format("{0}(NAME = {1}, FILENAME = '{2}') ", j > i ? ", " : string.Empty, QuoteIdentifier(member.LogicalName), EscapeLiteral(Path.Combine(member.FilePath, member.FileName))));
                    }
                }
            }
        }

        private void ProcessFilestreams(StringBuilder sb)
        {
            HashSet<string> groups = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            for (int i = 1; i < DatabaseFiles.Count; i++)
            {
                DatabaseFile dbf = DatabaseFiles[i];
                // Same grouping as for row data files, but for filestream files. The primary
                // filter does not apply here.
                if (dbf.FileType == DbFileType.FilestreamData && groups.Add(dbf.Filegroup ?? string.Empty))
                {
                    sb.Append(", ");
                    sb.Append(string.Format("FILEGROUP {0} CONTAINS FILESTREAM ", QuoteIdentifier(dbf.Filegroup)));
                    for (int j = i; j < DatabaseFiles.Count; j++)
                    {
                        DatabaseFile member = DatabaseFiles[j];
                        if (member.FileType == DbFileType.FilestreamData && string.Equals(member.Filegroup ?? string.Empty, dbf.Filegroup ?? string.Empty, StringComparison.OrdinalIgnoreCase))
                            sb.Append(string.Format("{0}(NAME = {1}, FILENAME = '{2}') ", j > i ? ", " : string.Empty, QuoteIdentifier(member.LogicalName), EscapeLiteral(Path.Combine(member.FilePath, member.FileName))));
                    }
                }
            }
        }

        private void ProcessLogs(StringBuilder sb)
        {            
            int index = 0;
            // Written whenever the server is not Azure. The file at index 1 from GetInitialFiles
            // is the first log file that can follow it.
            sb.AppendLine("LOG ON ");
            for (int i = 1; i < DatabaseFiles.Count; i++)
            {
                DatabaseFile dbf = DatabaseFiles[i];
                if (dbf.FileType == DbFileType.Log)
                {
                    // Commas go only between log entries, never before the first.
                    if (index > 0)
                        sb.Append(",");

                    sb.Append(string.Format("(NAME = {0}, FILENAME = '{1}') ", QuoteIdentifier(dbf.LogicalName), EscapeLiteral(Path.Combine(dbf.FilePath, dbf.FileName))));
                    index++;
                }
            }
        }

        private void ProcessMdf(StringBuilder sb)
        {            
            int index = 0;
            // Takes every row data file marked primary, starting at index 0, separated by commas.
            for (int i = 0; i < DatabaseFiles.Count; i++)
            {
                DatabaseFile dbf = DatabaseFiles[i];
                if (dbf.FileType == DbFileType.RowsData && dbf.IsOnPrimary)
                {
                    if (index > 0)
                        sb.Append(",");

                    sb.Append(string.Format("(NAME = {0}, FILENAME = '{1}') ", QuoteIdentifier(dbf.LogicalName), EscapeLiteral(Path.Combine(dbf.FilePath, dbf.FileName))));
                    index++;
                }
            }
        }

        private static string QuoteIdentifier(string name)
        {
            // Doubles each closing bracket and wraps the name in brackets. For example, a]b
            // becomes [a]]b], and null becomes [].
            return "[" + (name ?? string.Empty).Replace("]", "]]") + "]";
        }

        private static string EscapeLiteral(string value)
        {
            // Doubles single quotes so the value fits in a quoted SQL literal; for example, it's
            // becomes it''s.
            return (value ?? string.Empty).Replace("'", "''");
        }
    }  
}
