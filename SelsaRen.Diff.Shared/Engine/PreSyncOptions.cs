/*
 * Static steps run around synchronization: a snapshot of the destination database, a diff snapshot
 * of the source compared with the destination, a rollback script, and a recursive folder copy. The
 * rollback script is produced by temporarily reversing the comparison direction and disabling
 * backup, then restoring both. Every step reads its settings from Commons.CurrentProject and
 * Commons.CurrentProjectOptions. The three generating methods rethrow any failure as a plain
 * Exception that carries only the message.
 */
using System;
using System.IO;
using SelsaRen.Common.Logging;
using SelsaRen.Common.UI.Forms;
using SelsaRen.Diff.Shared.Engine.Helper;
using System.Windows.Forms;
using SelsaRen.Diff.Shared.UI;
using SelsaRen.Common.Cli;

namespace SelsaRen.Diff.Shared.Engine
{
    internal class PreSyncOptions
    {
        internal static void CreateSnapshot()
        {
            try
            {
                // The destination database is saved to the snapshot folder and file name from the
                // project options.
                Core.CreateSnapshot(Commons.CurrentProject.DestinationDatabase.DatabaseInfo, Path.Combine(Commons.CurrentProjectOptions.SnapshotFilePath, Commons.CurrentProjectOptions.SnapshotFileName), null, null, false, null);
            }
            catch (Exception ex)
            {
                // Only the message survives; the original exception type and stack trace are not
                // passed on.
                throw new Exception(ex.Message);
            }
        }

        internal static void CreateDiffSnapshot()
        {
            try
            {
                // Uses the source database together with the destination database info;
                // DiffSnapshotFileName is passed as it is, not joined with a folder.
                Core.CreateSnapshot(Commons.CurrentProject.SourceDatabase.DatabaseInfo, Commons.CurrentProjectOptions.DiffSnapshotFileName, null, Commons.CurrentProject.MapDbTypeToFileName1, true, Commons.CurrentProject.DestinationDatabase.DatabaseInfo);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        internal static void CreateRollbackScript()
        {
            try
            {
                // Synchronize then writes a script for the direction opposite to the current one;
                // the finally block swaps the direction back.
                ReverseDirections();
                bool backup = Commons.CurrentProjectOptions.Backup;
                // Backup is turned off for the rollback script. Backup and the direction are
                // restored even if Synchronize throws.
                Commons.CurrentProjectOptions.Backup = false;
                try
                {
                    Commons.CurrentProject.Catalog.Synchronize(Path.Combine(Commons.CurrentProjectOptions.RollbackScriptFilePath, Commons.CurrentProjectOptions.RollbackScriptFileName), Commons.GetEncoding(), true);
                }
                finally
                {
                    Commons.CurrentProjectOptions.Backup = backup;
                    ReverseDirections();
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Toggles between the two directions; any value other than FromMasterToTarget becomes
        /// FromMasterToTarget.
        /// </summary>
        private static void ReverseDirections()
        {
            if (Commons.CurrentProject.ComparisonDirection == ComparisonDirection.FromMasterToTarget)
                Commons.CurrentProject.ComparisonDirection = ComparisonDirection.FromTargetToMaster;
            else
                Commons.CurrentProject.ComparisonDirection = ComparisonDirection.FromMasterToTarget;
        }

        /// <summary>
        /// Copies every file and subfolder of sourceDirName into destDirName, overwriting existing
        /// files. If the source is missing, GUI mode shows a warning and returns without copying,
        /// while command-line mode throws CliException with code 16.
        /// </summary>
        internal static void CopyScriptsFolder(string sourceDirName, string destDirName)
        {
            DirectoryInfo directory = new DirectoryInfo(sourceDirName);
            if (!directory.Exists)
            {
                if (CoreProject.IsGuiMode)
                {
                    MetroMessage.Warning(null, "Source directory does not exist or could not be found: " + sourceDirName, MessageBoxButtons.OK);
                }
                else
                {
                    throw new CliException(16, "Source directory does not exist or could not be found: " + sourceDirName);
                }

                return;
            }

            // Subfolders are listed before the destination is created, so a destination placed
            // directly inside the source is not copied into itself at this level.
            DirectoryInfo[] directories = directory.GetDirectories();

            if (!Directory.Exists(destDirName))
            {
                Directory.CreateDirectory(destDirName);
            }

            FileInfo[] files = directory.GetFiles();

            foreach (FileInfo file in files)
            {
                string tempPath = Path.Combine(destDirName, file.Name);
                file.CopyTo(tempPath, true);
            }

            foreach (DirectoryInfo subDirectory in directories)
            {
                string tempPath = Path.Combine(destDirName, subDirectory.Name);
                // Each nesting level recurses with matching source and destination paths, so the
                // folder tree is reproduced one level at a time.
                CopyScriptsFolder(subDirectory.FullName, tempPath);
            }
        }
    }
}
