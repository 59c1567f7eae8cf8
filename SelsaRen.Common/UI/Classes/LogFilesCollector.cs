using System;
using System.IO;
using System.IO.Compression;
using System.Windows.Forms;
using SelsaRen.Common.Logging;
using SelsaRen.Common.UI.Forms;

namespace SelsaRen.Common.UI.Classes
{
    /// <summary>
    /// Packs the log files into one zip file that the user can send to support.
    /// </summary>
    public static class LogFilesCollector
    {
        /// <summary>
        /// Asks where to save the zip, then packs every log file (*.log) of the log folder into it and
        /// says where it is. Nothing is written when the user cancels.
        /// </summary>
        public static void PackLogFiles(IWin32Window owner)
        {
            using (SaveFileDialog dialog = new SaveFileDialog())
            {
                dialog.Filter = "Zip files (*.zip)|*.zip";
                dialog.FileName = string.Format("Logs_{0:yyyyMMdd_HHmmss}.zip", DateTime.Now);
                if (dialog.ShowDialog(owner) != DialogResult.OK)
                {
                    return;
                }
                try
                {
                    int count = PackLogFiles(Logger.LogFolder, dialog.FileName);
                    MetroMessage.Info(owner, string.Format("{0} log file(s) were packed into {1}", count, dialog.FileName));
                }
                catch (Exception ex)
                {
                    Logger.Exception(ex);
                    MetroMessage.Exception(owner, ex);
                }
            }
        }

        /// <summary>
        /// Packs the log files (*.log) of a folder into a zip file, which is replaced when it exists;
        /// returns how many were packed.
        /// </summary>
        public static int PackLogFiles(string logFolder, string zipFileName)
        {
            int count = 0;
            using (FileStream stream = new FileStream(zipFileName, FileMode.Create, FileAccess.Write))
            using (ZipArchive zip = new ZipArchive(stream, ZipArchiveMode.Create))
            {
                if (Directory.Exists(logFolder))
                {
                    foreach (string file in Directory.GetFiles(logFolder, "*.log"))
                    {
                        ZipArchiveEntry entry = zip.CreateEntry(Path.GetFileName(file));
                        // The log may be open for writing: it is read with sharing allowed.
                        using (FileStream input = new FileStream(file, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                        using (Stream output = entry.Open())
                        {
                            input.CopyTo(output);
                        }
                        count++;
                    }
                }
            }
            return count;
        }
    }
}
