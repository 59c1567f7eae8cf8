// Stand-in for the maker's SQL Server backup-file reader (SelsaRen.Engine). The reader of the
// backup format is not to be had here: the stand-in checks that each file exists and is a
// Microsoft Tape Format file (as SQL Server backups are), then answers that it can't read it.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace SelsaRen.Engine
{
    /// <summary>
    /// Opens SQL Server backup files.
    /// </summary>
    public static class CoreEngineer
    {
        /// <summary>
        /// The backup sets of a group of backup files. This build can't read them: it throws
        /// <see cref="EngineException"/>.
        /// </summary>
        public static IBackupSource CreateBackupSource(IEnumerable<string> files)
        {
            if (files == null)
            {
                throw new ArgumentNullException("files");
            }
            foreach (string file in files)
            {
                CheckBackupFile(file);
            }
            throw new EngineException("SQL Server backup files can't be read: the backup reader is not part of this build.");
        }

        /// <summary>
        /// A database restored in memory from backup sets. This build can't make one: it throws
        /// <see cref="EngineException"/>.
        /// </summary>
        public static IOfflineDatabase CreateOfflineDatabase(IEnumerable<IBackup> backups)
        {
            if (backups == null)
            {
                throw new ArgumentNullException("backups");
            }
            throw new EngineException("SQL Server backup files can't be read: the backup reader is not part of this build.");
        }

        private static void CheckBackupFile(string file)
        {
            byte[] head = new byte[4];
            int read;
            try
            {
                using (FileStream stream = new FileStream(file, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                {
                    read = stream.Read(head, 0, head.Length);
                }
            }
            catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException)
            {
                throw new EngineException(ex.Message);
            }
            // A Microsoft Tape Format file starts with its tape header block, "TAPE".
            if (read < head.Length || Encoding.ASCII.GetString(head) != "TAPE")
            {
                throw new EngineException(string.Format(CultureInfo.CurrentCulture, "The file [{0}] is not a SQL Server backup file.", file));
            }
        }
    }
}
