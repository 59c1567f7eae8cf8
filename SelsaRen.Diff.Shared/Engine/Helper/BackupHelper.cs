/*
 * Builds T-SQL text that backs up the destination database and a matching script that restores it
 * from that backup if an error was recorded. BackupScript is the entry point: it reads the project
 * options, then chains optional kill and single-user sections, a dump-device section from
 * GetDiskScript, and the BACKUP statement, while filling a restore script. The two scripts share
 * the temp table #error_status, which the backup script creates and the restore script checks and
 * then drops. GetDiskScript also sets BackupFilepath, so that property is only meaningful after
 * BackupScript has run with a BackupPath configured.
 */
using System.Globalization;
using System.Text;

namespace SelsaRen.Diff.Shared.Engine.Helper
{
    class BackupHelper
    {
        #region Comments placed in the backup and restore scripts

        /// <summary>
        /// Static switch shared by all instances; while it is false, GetKillScript returns an empty
        /// string and no connection-killing section is added.
        /// </summary>
        static bool appendKillStatement = false;

        /// <summary>
        /// Gates both the single-user section of the backup script and the multi-user section of
        /// the restore script, so the two are always added or left out together.
        /// </summary>
        static bool appendSwitchToSingleUser = false;
        
        /// <summary>
        /// Localized texts are read once, when the class is first used, and passed to
        /// CommentsHelper so each section prints a progress comment.
        /// </summary>
        private static readonly string CommentSwitchToMultiUser = Properties.strings.SwitchingDatabaseToMultiUserState;
        private static readonly string CommentSwitchToSingleUser = Properties.strings.SwitchingDatabaseToSingleUserState;
        private static readonly string CommentKillUsers = Properties.strings.KillingAllActiveConnections;
        private static readonly string CommentBackup = Properties.strings.BackingUpDatabase;
        private static readonly string CommentRestore = Properties.strings.RestoringDatabase;

        #endregion

        /// <summary>
        /// Stays empty unless GetDiskScript runs with a non-empty BackupPath option.
        /// </summary>
        private string m_backupFilepath = string.Empty;
        protected readonly CoreProject CurrentProject;

        internal BackupHelper(CoreProject currentProject)
        {
            CurrentProject = currentProject;
        }

        /// <summary>
        /// Casts the ScriptCompatibility option to int and compares it with 90; any value at or
        /// above 90 gives true.
        /// </summary>
        internal bool IsSQL2005CompatibleTarget
        {
            get
            {
                if ((int)CurrentProject.Options.ScriptCompatibility >= 90)
                    return true;
                return false;
            }
        }

        internal string BackupFilepath
        {
            get { return m_backupFilepath; }
        }

        /// <summary>
        /// Chooses which catalog the device-existence check in GetDiskScript queries.
        /// </summary>
        internal string SysdevicesTableName
        {
            get
            {
                if (IsSQL2005CompatibleTarget)
                    return "sys.backup_devices";
                else
                    return "master..sysdevices";
            }
        }

        /// <summary>
        /// Returns the script that kills all the currently logged on connections
        /// </summary>
        private string GetKillScript(string dbName)
        {
            if (!appendKillStatement)
                return "";
            StringBuilder killScript = new StringBuilder("");

            //append comment
            killScript.Append(Comments.CommentsHelper.GetCommentAndPrint(
                CurrentProject.Options,
                CommentKillUsers));

            // The whole batch is one N'...' literal passed to sp_executesql, so every quote inside
            // it is doubled; the cursor yields one KILL statement per session attached to the
            // database and runs each.
            killScript.Append("EXEC sp_executesql N'\r\n");
            killScript.Append("DECLARE @spid smallint;\r\n");
            killScript.Append("DECLARE @sql_string nvarchar(100);\r\n");
            killScript.Append("DECLARE CRSPIDS CURSOR LOCAL FAST_FORWARD READ_ONLY FOR\r\n");
            killScript.Append("\tSELECT N''KILL ''+CAST(p.spid AS varchar(10)) AS sql_string\r\n");
            killScript.Append("\t\tFROM sysprocesses p INNER JOIN sysdatabases d ON p.dbid = d.dbid\r\n");
            // Quotes in the name are quadrupled because they sit in a literal inside a literal:
            // O'Neil is written as O''''Neil, the outer literal turns it into O''Neil, and the
            // inner comparison then matches O'Neil.
            killScript.AppendFormat("\t\tWHERE d.name = ''{0}'';\r\n", (dbName ?? string.Empty).Replace("'", "''''"));
            killScript.Append("OPEN CRSPIDS\r\n");
            killScript.Append("FETCH CRSPIDS INTO @sql_string\r\n");
            killScript.Append("WHILE @@FETCH_STATUS=0\r\n");
            killScript.Append("BEGIN\r\n");
            killScript.Append("\tEXEC sp_executesql @sql_string\r\n");
            killScript.Append("\tFETCH CRSPIDS INTO @sql_string\r\n");
            killScript.Append("END\r\n");
            killScript.Append("'\r\n");
            // GO ends the batch so the following ALTER DATABASE runs on its own.
            killScript.Append("\r\nGO\r\n\r\n");
            return killScript.ToString();
        }

        /// <summary>
        /// Returns the script that switches current target database to single user mode
        /// </summary>
        static private string GetSwitchToSingleUserScript(string dbName)
        {
            if (!appendSwitchToSingleUser)
                return "";
            StringBuilder switchToSingleUserScript = new StringBuilder("");

            // ROLLBACK IMMEDIATE rolls back other sessions' open transactions so the switch does
            // not wait for them.
            switchToSingleUserScript.AppendFormat("ALTER DATABASE {0}\r\n", SqlHelper.SquareQuoted(dbName));
            switchToSingleUserScript.Append("\tSET SINGLE_USER\r\n");
            switchToSingleUserScript.Append("\tWITH ROLLBACK IMMEDIATE\r\n");
            switchToSingleUserScript.Append("\r\nGO\r\n\r\n");
            return switchToSingleUserScript.ToString();
        }

        /// <summary>
        /// Returns the script that switches current target database to multi user mode
        /// </summary>
        private string GetSwitchToMultiUserScript(string dbName)
        {
            // Keyed on the same flag as the single-user switch, so the restore only returns the
            // database to multi-user mode when the backup script put it in single-user mode.
            if (!appendSwitchToSingleUser) 
                return "";
            StringBuilder switchToMultiUserScript = new StringBuilder("");

            //append comment
            switchToMultiUserScript.Append(Comments.CommentsHelper.GetCommentAndPrint(
                CurrentProject.Options,
                CommentSwitchToMultiUser));

            switchToMultiUserScript.AppendFormat("ALTER DATABASE {0}\r\n", SqlHelper.SquareQuoted(dbName));
            switchToMultiUserScript.Append("\tSET MULTI_USER\r\n");
            switchToMultiUserScript.Append("\tWITH ROLLBACK IMMEDIATE\r\n");
            switchToMultiUserScript.Append("\r\nGO\r\n\r\n");
            return switchToMultiUserScript.ToString();
        }

        /// <summary>
        /// Generates the disk name and assembles the script part in charge for creating the disk file
        /// </summary>
        /// <param name="dbName">name of the target database</param>
        private string GetDiskScript(string dbName, out string diskName)
        {
            StringBuilder diskScript						= new StringBuilder("");
            StringBuilder diskNameBuilder = new StringBuilder("");

            // Adding the time down to the millisecond gives each run its own device and file name,
            // for example AlneTorBackup_Sales_2024_3_5_14_7_9_42.
            System.DateTime now = System.DateTime.Now;
            // Invariant culture keeps the numbers in plain digits; the characters removed below
            // would otherwise end up in a name that is written unquoted into the device statements
            // and also used as a file name.
            diskNameBuilder.AppendFormat(CultureInfo.InvariantCulture, 
                "AlneTorBackup_{0}_{1}_{2}_{3}_{4}_{5}_{6}_{7}",
                dbName, now.Year, now.Month, now.Day, now.Hour, now.Minute, now.Second, now.Millisecond);
            diskNameBuilder.Replace("/", string.Empty);
            diskNameBuilder.Replace("\\", string.Empty);
            diskNameBuilder.Replace(".", string.Empty);
            diskNameBuilder.Replace("<", string.Empty);
            diskNameBuilder.Replace(">", string.Empty);
            diskNameBuilder.Replace("&", string.Empty);
            diskNameBuilder.Replace("#", string.Empty);
            diskNameBuilder.Replace("@", string.Empty);
            diskNameBuilder.Replace("!", string.Empty);
            diskNameBuilder.Replace(",", string.Empty);
            diskNameBuilder.Replace("$", string.Empty);
            diskNameBuilder.Replace("%", string.Empty);
            diskNameBuilder.Replace("^", string.Empty);
            diskNameBuilder.Replace("*", string.Empty);
            diskNameBuilder.Replace("+", string.Empty);
            diskNameBuilder.Replace("?", string.Empty);
            diskNameBuilder.Replace("|", string.Empty);
            diskNameBuilder.Replace(":", string.Empty);
            diskNameBuilder.Replace(";", string.Empty);
            diskNameBuilder.Replace("'", string.Empty);
            diskNameBuilder.Replace("\"".ToString() + "\"".ToString(), string.Empty);
            diskNameBuilder.Replace("~", string.Empty);
            diskNameBuilder.Replace(")", string.Empty);
            diskNameBuilder.Replace("(", string.Empty);
            diskNameBuilder.Replace(")", string.Empty);
            diskNameBuilder.Replace("-", string.Empty);
            diskNameBuilder.Replace(" ", string.Empty);

            diskName = diskNameBuilder.ToString();
            // Only with a configured BackupPath is a named dump device created; otherwise
            // BackupScript backs up to a bare file name and this method returns an empty string.
            if (CurrentProject.Options.BackupPath.Length > 0)
            {
                //remove the disk device from SQL if it exists
                diskScript.AppendFormat("IF (SELECT Count(*) FROM {0} WHERE name = '{1}') > 0\r\n",
                    SysdevicesTableName, diskName);
                // An existing device of the same name is dropped first; DELFILE also deletes its
                // physical file.
                diskScript.AppendFormat("BEGIN\r\n\tEXEC sp_dropdevice '{0}', 'DELFILE'\r\nEND\r\n", diskName);
                diskScript.AppendFormat(
                    "EXEC sp_addumpdevice @devtype = 'disk', @logicalname = '{0}', @physicalname = '{1}\\{2}.bak'\r\n",
                        diskName, CurrentProject.Options.BackupPath.TrimEnd("\\".ToCharArray()).Replace("'", "''"), diskName);
                diskScript.Append("\r\nGO\r\n\r\n");
                // Path.Combine builds the same file path for callers, exposed through
                // BackupFilepath.
                m_backupFilepath = System.IO.Path.Combine(CurrentProject.Options.BackupPath, diskName) + ".bak"; 
            }
            return diskScript.ToString();
        }

        /// <summary>
        /// Generate the backup script
        /// </summary>
        /// <param name="scriptBackup">Backup script</param>
        /// <param name="scriptRestore">Restore script</param>
        internal bool BackupScript(out string scriptBackup, out string scriptRestore)
        {
            // Constant false, returned on both paths, so callers always receive the same value.
            const bool sql80Comp = false;
            StringBuilder backupBuilder = new StringBuilder("");
            StringBuilder restoreBuilder = new StringBuilder("");

            // With the ScriptBackupCode option off, both scripts come back as empty strings.
            if (!CurrentProject.Options.ScriptBackupCode)
            {
                scriptBackup = backupBuilder.ToString();
                scriptRestore = restoreBuilder.ToString();
                return sql80Comp;
            }
            string dbName = CurrentProject.DestinationDatabase.DatabaseInfo.DatabaseName;

            // A temp table lives only for its connection, so the restore script's check can see
            // #error_status only if it runs on the same connection as the backup script.
            backupBuilder.Append("\r\nIF EXISTS(SELECT * FROM tempdb..sysobjects WHERE id=OBJECT_ID('tempdb..#error_status'))\r\nBEGIN\r\n\tDROP TABLE #error_status\r\nEND\r\nGO\r\n");
            backupBuilder.Append("CREATE TABLE #error_status (has_error int)\r\nGO\r\n");

            // Order matters: connections are killed before the single-user switch, and the device
            // must exist before BACKUP names it.
            backupBuilder.Append(GetKillScript(dbName));
            backupBuilder.Append(GetSwitchToSingleUserScript(dbName));
            backupBuilder.Append(
                Comments.CommentsHelper.GetCommentAndPrint(CurrentProject.Options,
                CommentBackup + " " + dbName));
            string diskName = "";
            backupBuilder.Append(GetDiskScript(dbName, out diskName));
            backupBuilder.AppendFormat("BACKUP DATABASE {0}\r\n", SqlHelper.SquareQuoted(dbName));
             // Uses the same test as GetDiskScript, so TO names the device exactly when it was
             // created.
             if (CurrentProject.Options.BackupPath.Length > 0)
            {
                backupBuilder.AppendFormat("\tTO {0}\r\n", diskName);
            }
            else
            {
                backupBuilder.AppendFormat("\tTO DISK = '{0}.bak'\r\n", diskName);
            }
            // COPY_ONLY is added only when the server version is at least 90; it takes a backup
            // that leaves the regular backup sequence unchanged.
            if (CurrentProject.DestinationDatabase.ServerVersion >= 90)
            {
                backupBuilder.AppendFormat("\tWITH COPY_ONLY\r\n", diskName);
            }
            backupBuilder.Append("GO\r\n\r\n");
            // If the backup batch fails, NOEXEC ON makes the server compile but not execute every
            // later batch on this connection.
            backupBuilder.Append("IF @@ERROR <> 0\r\n\tSET NOEXEC ON\r\n");

            //restore script generation
            restoreBuilder.AppendFormat("USE master{0}{1}", "\r\n", "GO\r\n");
            // Neither script inserts rows into #error_status, so the restore runs only if
            // something executed between them adds one.
            restoreBuilder.Append("IF EXISTS(SELECT * FROM #error_status)\r\n");
            restoreBuilder.Append("BEGIN\r\n");
            restoreBuilder.Append(
                    Comments.CommentsHelper.GetCommentAndPrint(
                        CurrentProject.Options,
                        CommentRestore + SqlHelper.SquareQuoted(dbName)));
            restoreBuilder.AppendFormat("\tRESTORE DATABASE {0}\r\n",
                SqlHelper.SquareQuoted(dbName));
            // Mirrors the backup's TO clause so the restore reads from the same device or file.
            if (CurrentProject.Options.BackupPath.Length > 0)
            {
                restoreBuilder.AppendFormat("\t\tFROM {0}\r\n", diskName);
            }
            else
            {
                restoreBuilder.AppendFormat("\t\tFROM DISK = '{0}.bak'\r\n", diskName);
            }
            restoreBuilder.Append("END\r\n");
            restoreBuilder.Append("GO\r\n");
            // Multi-user mode is restored after the RESTORE batch, then the temp table is dropped.
            restoreBuilder.Append(GetSwitchToMultiUserScript(dbName));
            restoreBuilder.Append("DROP TABLE #error_status\r\n");
            restoreBuilder.Append("GO\r\n");

            scriptBackup = backupBuilder.ToString();
            scriptRestore = restoreBuilder.ToString();
            return sql80Comp;
        }
    }
}
