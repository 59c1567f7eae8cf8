/*
 * Exports database object scripts into a local folder bound to a source-control repository folder
 * and records them there. Connect must run first: it activates the chosen source-control
 * implementation, connects if needed and looks up the repository folder, and
 * OnBeforeWritingToFiles throws without it. OnFileListGenerated rebinds local paths, checks each
 * generated file against the repository and builds add or update actions for a synchronizer.
 * OnAfterWritingToFiles runs that synchronizer and then undoes checkouts. Cleanup restores the
 * folder's earlier local path.
 */
using System;
using System.Collections.Generic;
using System.IO;
using SelsaRen.Common.SC;
using SelsaRen.Diff.Engine.Synchronizers;
using SelsaRen.Diff.Properties;
using SelsaRen.Common.Shared;
using SelsaRen.Common.Scripting;
using SelsaRen.Common.UI;
using SelsaRen.Common.Db;
using System.Windows.Forms;
using SelsaRen.Diff.Engine.SourceControls;
using SelsaRen.Common.SourceControl.Interfaces;
using System.Security.Cryptography;
using SelsaRen.Common.SourceControl.Interfaces.Actions;


namespace SelsaRen.Diff.Engine.Helper
{
    internal class SourceControlExporter : SourceControlExporterBase
    {
        /// <summary>
        /// Repository folder found by Connect; it stays null until a Connect call finds the project
        /// path.
        /// </summary>
        private ISourceControlFolder scFolder;
        /// <summary>
        /// Local path that scFolder had before OnFileListGenerated rebound it to RootFolder;
        /// Cleanup restores it only when it is not null.
        /// </summary>
        private string oldWorkingFolder;

        /// <summary>
        /// Built at the end of OnFileListGenerated; while it is null, OnAfterWritingToFiles adds
        /// the top-level items of RootFolder directly instead.
        /// </summary>
        private SCSynchronizer synchronizer;
        /// <summary>
        /// Cleared and refilled on each OnFileListGenerated call, and passed to the synchronizer
        /// built from it.
        /// </summary>
        private readonly List<ScriptFolderAction> actions = new List<ScriptFolderAction>();

        public SourceControlExporter(CoreProject project, IDatabaseInfo dbInfo, string rootScriptsFolder, DbTypeToFileNameMap scriptsMap, IProgressInfo pi) :
            base(project, dbInfo, rootScriptsFolder, scriptsMap, pi)
        {
        }

        /// <summary>
        /// Cleanup undoes checkouts only while this is true.
        /// </summary>
        private bool checkOutDone = false;

        /// <summary>
        /// Resets the per-export state and requires a prior successful Connect.
        /// </summary>
        protected override void OnBeforeWritingToFiles()
        {
            oldWorkingFolder = null;
            checkOutDone = false;
            if (scFolder == null)
                throw new InvalidOperationException();
            base.OnBeforeWritingToFiles();
        }


        protected override string DataSourceName
        {
            get { return strings.NativeSourceControlDatasourceName; }
        }

        /// <summary>
        /// Returns false to cancel the export when the user picks Cancel; otherwise it returns
        /// true, possibly after removing declined files from the list.
        /// </summary>
        protected override bool OnFileListGenerated(SortedList<string, SqlObject> list)
        {
            this.Project.StageStart(ProgressStage.CheckingOut, -1);
            string message = string.Format(strings.AnalyzingFolder, scFolder.RepositoryPath);
            UpdateProgressText(message);
            this.Project.UpdateProgress(message);
            bool bFileExists = true;
            bool bRememberConfirmationOption = false;

            actions.Clear();
            oldWorkingFolder = scFolder.LocalPath;


            try
            {
                // Rebinding can throw; the error is ignored when the local path already equals
                // RootFolder by a case-sensitive comparison. If it differs, or reading it fails
                // too, the error is rethrown.
                scFolder.SetLocalPath(RootFolder, true);
            }
            catch (Exception)
            {
                bool isFatalError = false;
                try
                {
                    if (String.Compare(scFolder.LocalPath, RootFolder, StringComparison.Ordinal) != 0)
                        isFatalError = true;
                }
                catch (Exception)
                {
                    isFatalError = true;
                }
                if (isFatalError)
                    throw;
            }


            List<string> toRemove = new List<string>();

            // Files that have no repository counterpart become Add actions; files that exist may
            // be confirmed with the user and become Update actions.
            foreach (string fileName in list.Keys)
            {
                string fileRepoPath = GetRepositoryPath(fileName);
                ISourceControlFile repoFile = scFolder.Find(fileRepoPath) as ISourceControlFile;
                if (repoFile == null)
                {
                    ScriptFolderAction action = new ScriptFolderAction(RootFolder, ScriptFileSyncAction.Add, list[fileName], null);
                    action.FilePath = fileName;
                    actions.Add(action);
                }
                else
                {
                    // Prompts only while this flag is true. Yes keeps the file, No drops it, and
                    // Cancel aborts the export. Ticking DoNotAskAgain stops later prompts, and the
                    // last answer then applies to the remaining files.
                    if (bRememberConfirmationOption)
                    {
                        message = string.Format(strings.FileUnderSourceControlFmt, fileName);
                        AskUserEventArgs ea = new AskUserEventArgs(message,
                             MessageBoxIcon.Exclamation,
                             MessageBoxButtons.YesNoCancel);
                        OnAskUser(ea);
                        if (ea.Result == DialogResult.Cancel)
                        {
                            return false;
                        }
                        bFileExists = ea.Result == DialogResult.Yes;
                        bRememberConfirmationOption = !ea.DoNotAskAgain;
                    }

                    if (!bFileExists)
                    {
                        // Declined files are collected here and removed after the loop, because
                        // the list cannot change while its Keys are being enumerated.
                        toRemove.Add(fileName);
                        continue;
                    }

                    ISourceControlFolder repoParentFolder = repoFile.Parent;
                    if (repoParentFolder != null)
                    {
                        // When the repository parent's local path differs from the file's
                        // directory (compared without case), the parent is rebound without saving.
                        // Failures follow the same ignore-or-rethrow rule as above.
                        string newParentLocalPath = Path.GetDirectoryName(fileName);
                        if (String.Compare(repoParentFolder.LocalPath, newParentLocalPath, StringComparison.OrdinalIgnoreCase) != 0)
                        {
                            try
                            {
                                repoParentFolder.SetLocalPath(newParentLocalPath, false);
                        }
                            catch (Exception)
                        {
                            bool isFatalError = false;
                            try
                            {
                                if (String.Compare(repoParentFolder.LocalPath, newParentLocalPath, StringComparison.Ordinal) != 0)
                                    isFatalError = true;
                            }
                            catch (Exception)
                            {
                                isFatalError = true;
                            }
                            if (isFatalError)
                                throw;
                        }
                    }
                    }
                    ScriptFolderAction action = new ScriptFolderAction(RootFolder, ScriptFileSyncAction.Update, list[fileName], null);
                    action.FilePath = fileName;
                    actions.Add(action);
                }
            }
            foreach (string fileToRemove in toRemove)
            {
                list.Remove(fileToRemove);
            }
            // The synchronizer takes the actions list built above, so both export paths share
            // those actions.
            synchronizer = new SCSynchronizer(scFolder, actions);
            synchronizer.Comment = "SelsaRen Diff exporting";

            return true;
        }

        /// <summary>
        /// Runs after the base class has written the files, then records them in source control.
        /// </summary>
        protected override void OnAfterWritingToFiles()
        {
            this.Project.StageStart(ProgressStage.UpdatingInSC, -1);
            base.OnAfterWritingToFiles();
            if (synchronizer == null)
            {
                // Fallback used when no synchronizer exists: each top-level directory and file of
                // RootFolder is added on its own. totalItems sizes the progress range.
                String[] dirs = Directory.GetDirectories(RootFolder);
                String[] files = Directory.GetFiles(RootFolder);
                int totalItems = files.Length + dirs.Length;
                InitProgress(strings.StartingUpdateDotted, 0,  totalItems);
                if (totalItems > 0)
                {
                    foreach (string folderPath in Directory.GetDirectories(RootFolder))
                    {
                        // Folder progress advances only for paths starting with "."; file progress
                        // advances for every file.
                        if (folderPath.StartsWith("."))
                        {
                            IncrementProgress(String.Format(strings.ExportingFolderDotted, folderPath));
                        }
                        ISourceControlResponse response = scFolder.AddFolder(folderPath, this.Comment);
                        // A failed add throws SourceControlErrorException and stops the remaining
                        // adds.
                        ProcessResult(response, strings.ThereWasEerrorWhileAddingFolderToSourceControl);
                    }

                    foreach (string filePath in Directory.GetFiles(RootFolder))
                    {
                        IncrementProgress(String.Format(strings.ExportingFileDotted, filePath));
                        ISourceControlResponse response = scFolder.AddFile(filePath, this.Comment);
                        ProcessResult(response, strings.ThereWasErrorWhileAddingFileToSourceControl);
                    }
                }
                return;
            }
            
            // The finally block undoes checkouts and gets the latest version even if DoUpdateFiles
            // throws. Errors from that undo are swallowed so the original exception still
            // propagates.
            try
            {
                synchronizer.DoUpdateFiles();
            }
            finally
            {
                try
                {
                    checkOutDone = false;
                    UpdateProgressText(strings.FinalizingDotted);
                    scFolder.UndoCheckOut(SourceControlUndoCheckoutAction.GetLatestVersion, true);
                    IncrementProgress(null);
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// Throws only for a non-empty response that reports an error. When an operation text is
        /// given, it becomes the first line of the message and the server error follows on the next
        /// line.
        /// </summary>
        private static void ProcessResult(ISourceControlResponse response, string operation)
        {
            if (!response.IsEmpty && response.IsError)
            {
                string msg;
                if (string.IsNullOrEmpty(operation))
                {
                    msg = response.ErrorMessage;
                }
                else
                {
                    msg = operation + Environment.NewLine + response.ErrorMessage;
                }
                throw new SourceControlErrorException(msg);
            }
        }

        /// <summary>
        /// Accepts only native connection info. It reports progress on a range of 0 to 100 and
        /// takes the encoding style from the connection before connecting.
        /// </summary>
        public override void Connect(ISCConnectionInfo connectionInfo)
        {
            if (connectionInfo == null || !connectionInfo.IsNative)
                throw new ArgumentException(strings.CannotConnectToSourceControlConnectionInfoIncorrect);

            InitProgress(string.Format(strings.ConnectingToDotted, connectionInfo.Server), 0, 100);

            EncodingStyle = DbTypeToFileNameMapItem.GetEncodingStyle(connectionInfo);

            if (!SrcControl.Instance.SetActiveSourceControlImplementor(connectionInfo.SourceControlType))
                throw new SourceControlErrorException(SrcControl.Instance.ErrorMessage);

            // An existing connection is reused as is, so the connection string and working folder
            // are set only when not yet connected.
            if (!SrcControl.Instance.IsConnected)
            {
                SrcControl.Instance.SetConnectionString(connectionInfo);
                SrcControl.Instance.SetWorkingFolder(connectionInfo.WorkingFolder);
                if (!SrcControl.Instance.Connect())
                {
                    string msg = string.Format(strings.CanNotConnectToSC, connectionInfo.Server) + Environment.NewLine + SrcControl.Instance.ErrorMessage;
                    throw new SourceControlErrorException(msg);
                }
            }


            UpdateProgress(string.Format(strings.LoadingProject2, connectionInfo.ProjectPath), 1);
            if (!string.IsNullOrEmpty(connectionInfo.ProjectPath))
            {
                // With an empty ProjectPath no lookup happens. scFolder then keeps any value from
                // an earlier Connect, and the check below throws only if it is still null.
                scFolder = SrcControl.Instance.FindRepositoryNodeWhenTreeDoesntExpanded(connectionInfo.ProjectPath);
                if (scFolder != null)
                    scFolder.SetLocalPath(connectionInfo.SourceControlFolder, bSaveFolder: true);
            }
            if (scFolder == null)
            {
                string msg = string.Format(strings.ProjectPathIsNotFound, connectionInfo.ProjectPath);
                throw new SourceControlErrorException(msg);
            }
        }

        /// <summary>
        /// Strips RootFolder and one separator from the path, so filePath must lie under
        /// RootFolder. Example: RootFolder "C:\out" (6 chars) gives skipLength 7, so
        /// "C:\out\Tables\a.sql" becomes "Tables\a.sql".
        /// </summary>
        private string GetRelativePath(string filePath)
        {
            int skipLength = RootFolder.Length;
            if (!RootFolder.EndsWith("\\", StringComparison.Ordinal))
                skipLength++;
            return filePath.Substring(skipLength);
        }


        /// <summary>
        /// Example: with RepositoryPath "$/Proj", "C:\out\Tables\a.sql" maps to
        /// "$/Proj/Tables/a.sql", with backslashes turned into forward slashes.
        /// </summary>
        private string GetRepositoryPath(string filePath)
        {
            return scFolder.RepositoryPath + "/" + GetRelativePath(filePath).Replace('\\', '/');
        }

        /// <summary>
        /// Each step swallows its own errors so that the working folder restore and base.Cleanup
        /// still run.
        /// </summary>
        protected override void Cleanup()
        {
            if (checkOutDone)
            {
                try
                {
                    checkOutDone = false;
                    scFolder.UndoCheckOut(SourceControlUndoCheckoutAction.GetLatestVersion, true);
                }
                catch (Exception)
                {
                }
            }
            try
            {
                if (oldWorkingFolder != null)
                    scFolder.SetLocalPath(oldWorkingFolder, true);
            }
            catch (Exception)
            {
            }
            // Cleared so that a repeated Cleanup does not rebind the folder a second time.
            oldWorkingFolder = null;
            base.Cleanup();
        }
    }
}
