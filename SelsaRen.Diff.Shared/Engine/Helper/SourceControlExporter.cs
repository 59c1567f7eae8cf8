/*
 * Exports generated database scripts into a folder tracked by a source control system, reached
 * through the shared SrcControl.Instance connection. Connect validates the connection info,
 * connects if needed and locates the repository folder, which the later hooks require. When the
 * file list is ready, the folder is mapped to the export root. Each file is then classed as an add
 * or an update by looking it up in the repository, and an SCSynchronizer is built from those
 * actions. After the files are written, the synchronizer pushes the changes; if none was built,
 * the top-level folders and files are added directly. Cleanup restores the folder's previous local
 * path.
 */
using SelsaRen.Common.Scripting;
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using SelsaRen.Common.MsSQL.Db;
using SelsaRen.Common.SC;
using SelsaRen.Diff.Shared.Engine.SourceControls;
using SelsaRen.Common.SourceControl.Interfaces;
using SelsaRen.Common.MsSQL;
using SelsaRen.Common.SourceControl.Interfaces.Actions;
using SelsaRen.Common.UI;
using SelsaRen.Diff.Shared.Properties;

namespace SelsaRen.Diff.Shared.Engine.Helper
{
    internal class SourceControlExporter : SourceControlExporterBase
    {
        #region Fields (5)


        /// <summary>
        /// Repository folder found by Connect; OnBeforeWritingToFiles throws if it is still null.
        /// </summary>
        private ISourceControlFolder scFolder;

        /// <summary>
        /// Local path the folder had before OnFileListGenerated remapped it; Cleanup restores it
        /// whenever it is non-null.
        /// </summary>
        private string oldWorkingFolder;

        /// <summary>
        /// Add and update actions planned per file; cleared at the start of each file-list pass,
        /// and the same list instance is handed to the synchronizer.
        /// </summary>
        private readonly List<ScriptFolderAction> actions = new List<ScriptFolderAction>();

        /// <summary>
        /// Built at the end of OnFileListGenerated; while it is null, OnAfterWritingToFiles falls
        /// back to adding items one by one.
        /// </summary>
        private SCSynchronizer synchronizer;

        /// <summary>
        /// Tells Cleanup whether a pending checkout must be undone; it is cleared before every undo
        /// so an undo is not repeated.
        /// </summary>
        private bool checkOutDone;

        #endregion Fields

        #region Constructors (1)

        public SourceControlExporter(CoreProject project, MsSQLConnectionInfo dbInfo, string rootScriptsFolder, DbTypeToFileNameMap scriptsMap, IProgressInfo pi)
            : base(project, dbInfo, rootScriptsFolder, scriptsMap, pi)
        {
        }

        #endregion Constructors

        #region Properties (1)

        protected override string DataSourceName
        {
            get { return strings.NativeSourceControlDatasourceName; }
        }

        #endregion Properties

        #region Methods (9)

        /// <summary>
        /// Resets the per-run state and requires an earlier successful Connect before the base
        /// class continues.
        /// </summary>
        protected override void OnBeforeWritingToFiles()
        {
            oldWorkingFolder = null;
            checkOutDone = false;
            if (scFolder == null)
            {
                throw new InvalidOperationException();
            }

            base.OnBeforeWritingToFiles();
        }

        /// <summary>
        /// Plans the source control action for every generated file; it returns false only when the
        /// user cancels a prompt.
        /// </summary>
        protected override Boolean OnFileListGenerated(SortedList<string, SqlObject> list)
        {
            Project.StageStart(ProgressStage.CheckingOut, -1L);
            string message = String.Format(strings.AnalyzingFolder, scFolder.RepositoryPath);
            UpdateProgressText(message);
            Project.UpdateProgress(message);
            // With these starting values no prompt is shown: doForAll stays true, so every file
            // already under source control is queued for update, and askAgain only changes inside
            // the prompt branch.
            bool doForAll = true, askAgain = false;
            actions.Clear();
            // Saved before the remap so that Cleanup can put the folder back.
            oldWorkingFolder = scFolder.LocalPath;

            try
            {
                // Points the repository folder at the export root so that repository paths line up
                // with the generated files.
                scFolder.SetLocalPath(RootFolder, true);
            }
            catch (Exception)
            {
                // A failed SetLocalPath is tolerated only when the folder already reports
                // RootFolder as its local path by exact ordinal match; if the path differs or
                // reading LocalPath throws, throw; rethrows the original exception.
                bool needThrow = false;
                try
                {
                    if (string.Compare(scFolder.LocalPath, RootFolder, StringComparison.Ordinal) != 0)
                    {
                        needThrow = true;
                    }
                }
                catch (Exception)
                {
                    needThrow = true;
                }
                if (needThrow)
                    throw;
            }

                    var fileList = new List<string>();

                    // The SortedList keys are full local file paths, visited in sorted order.
                    foreach (string file in list.Keys)
                    {
                        string repPath = GetRepositoryPath(file);
                        // A node that is missing, or is not a file, yields null and is planned as
                        // an add; otherwise the file is planned as an update.
                        ISourceControlFile scFile = scFolder.Find(repPath) as ISourceControlFile;

                        if (scFile == null)
                        {
                                actions.Add(new ScriptFolderAction(RootFolder, ScriptFileSyncAction.Add, list[file])
                                {
                                    FilePath = file
                                });
                        }
                        else
                        {
                            if (askAgain)
                            {
                                message = string.Format(strings.FileUnderSourceControlFmt, file);
                                AskUserEventArgs args = new AskUserEventArgs(message, MessageBoxIcon.Warning, MessageBoxButtons.YesNoCancel);
                                OnAskUser(args);
                                if (args.Result == DialogResult.Cancel)
                                    return false;
                                doForAll = args.Result == DialogResult.Yes;
                                askAgain = !args.DoNotAskAgain;
                            }
                            if (!doForAll)
                            {
                                // Declined files are gathered here and removed after the loop,
                                // because removing keys from list while enumerating list.Keys
                                // would break the enumeration.
                                fileList.Add(file);
                            }
                            else
                            {
                                ISourceControlFolder parent = scFile.Parent;
                                if (parent != null)
                                {
                                    // The file's parent repository folder is mapped to the file's
                                    // own local directory when the two differ ignoring case, e.g.
                                    // for C:\Out\Tables\a.sql the parent is mapped to
                                    // C:\Out\Tables.
                                    string needLocalPath = Path.GetDirectoryName(file);
                                    if (string.Compare(parent.LocalPath, needLocalPath, StringComparison.OrdinalIgnoreCase) != 0)
                                    {
                                        try
                                        {
                                            parent.SetLocalPath(needLocalPath, false);
                                        }
                                        catch (Exception)
                                        {
                                            // Same tolerance as for the root folder: the error is
                                            // swallowed only if the parent already has the wanted
                                            // path by ordinal comparison.
                                            bool needThrow = false;
                                            try
                                            {
                                                if (string.Compare(parent.LocalPath, needLocalPath, StringComparison.Ordinal) != 0)
                                                {
                                                    needThrow = true;
                                                }
                                            }
                                            catch (Exception)
                                            {
                                                needThrow = true;
                                            }
                                            if (needThrow)
                                                throw;
                                        }
                                    }
                                }
                                actions.Add(new ScriptFolderAction(RootFolder, ScriptFileSyncAction.Update, list[file])
                                {
                                    FilePath = file
                                });
                            }
                        }
                    }
                    // The caller's SortedList object is modified directly, so the declined files
                    // are gone from it after this call.
                    foreach (string file in fileList)
                    {
                        list.Remove(file);
                    }
                    // The synchronizer gets the same actions list instance, so that list's
                    // contents are what DoUpdateFiles later applies.
                    synchronizer = new SCSynchronizer(scFolder, actions)
                    {
                        Comment = "SelsaRen Diff exporting"
                    };

            return true;
        }

        /// <summary>
        /// Runs the base step first, then pushes the written files to source control.
        /// </summary>
        protected override void OnAfterWritingToFiles()
        {
            Project.StageStart(ProgressStage.UpdatingInSC, -1L);
            base.OnAfterWritingToFiles();
            // Fallback when no synchronizer was built: only the direct children of RootFolder are
            // added, each folder and file in its own call, and every response goes through
            // ProcessResult, so the first error ends the loop with an exception.
            if (synchronizer == null)
            {
                string[] folders = Directory.GetDirectories(RootFolder);
                string[] files = Directory.GetFiles(RootFolder);
                // The progress range covers one step per top-level folder and file, e.g. 2 folders
                // and 3 files give a maximum of 5.
                int itemCount = files.Length + folders.Length;
                InitProgress(strings.StartingUpdateDotted, 0, itemCount);
                if (itemCount > 0)
                {
                    foreach (string folder in Directory.GetDirectories(RootFolder))
                    {
                        // Progress text is only updated for folder paths starting with a dot;
                        // every folder is still added.
                        if (folder.StartsWith("."))
                        {
                            IncrementProgress(string.Format(strings.ExportingFolderDotted, folder));
                        }
                        ISourceControlResponse response = scFolder.AddFolder(folder, Comment);
                        ProcessResult(response, strings.ThereWasEerrorWhileAddingFolderToSourceControl);
                    }
                    foreach (string file in Directory.GetFiles(RootFolder))
                    {
                        IncrementProgress(string.Format(strings.ExportingFileDotted, file));
                        ISourceControlResponse response = scFolder.AddFile(file, Comment);
                        ProcessResult(response, strings.ThereWasErrorWhileAddingFileToSourceControl);
                    }
                    return;
                }
            }
            else
            {
                #region SourceControlUpdating
                try
                {
                    #region 1) SC: File update
                    // Applies the planned add and update actions.
                    synchronizer.DoUpdateFiles();
                    #endregion
                }
                finally
                {
                    // Errors in this block are swallowed so that they cannot replace an exception
                    // thrown by DoUpdateFiles.
                    try
                    {
                        // dummy undo ckeck out: current SourceControlAPI interface implementation updates
                        // working folder on every undo check out so this is a way to update every thing 
                        // in one call
                        checkOutDone = false;
                        UpdateProgressText(strings.FinalizingDotted);
                        scFolder.UndoCheckOut(SourceControlUndoCheckoutAction.UndoCheckout, true);
                        IncrementProgress(null);
                        
                    }
                    catch (Exception)
                    {
                    }
                }
                #endregion
            }
        }

        /// <summary>
        /// Throws SourceControlErrorException only for a non-empty error response; when operation
        /// text is given it comes first, with the server's message on the next line.
        /// </summary>
        private static void ProcessResult(ISourceControlResponse response, string operation)
        {
            if (!response.IsEmpty && response.IsError)
            {
                string errMessage;
                if (string.IsNullOrEmpty(operation))
                    errMessage = response.ErrorMessage;
                else
                    errMessage = operation + Environment.NewLine + response.ErrorMessage;
                throw new SourceControlErrorException(errMessage);
            }
        }

        /// <summary>
        /// Accepts only native connection info, selects the implementor on the shared
        /// SrcControl.Instance, connects only when it is not already connected, and sets scFolder;
        /// each failure is reported as an exception.
        /// </summary>
        public override void Connect(ISCConnectionInfo connectionInfo)
        {
            if (connectionInfo == null || !connectionInfo.IsNative)
            {
                throw new ArgumentException(strings.CannotConnectToSourceControlConnectionInfoIncorrect);
            }
            // Progress range is 0 to 100; the later UpdateProgress call only moves it to 1.
            InitProgress(string.Format(strings.ConnectingToDotted, connectionInfo.Server), 0, 100);

            EncodingStyle = DbTypeToFileNameMapItem.GetEncodingStyle(connectionInfo);

            if (!SrcControl.Instance.SetActiveSourceControlImplementor(connectionInfo.SourceControlType))
            {
                throw new SourceControlErrorException(SrcControl.Instance.ErrorMessage);
            }
            if (!SrcControl.Instance.IsConnected)
            {
                // The connection string and working folder are set only for a new connection; an
                // existing connection keeps its earlier settings.
                SrcControl.Instance.SetConnectionString(connectionInfo);
                SrcControl.Instance.SetWorkingFolder(connectionInfo.WorkingFolder);
                if (!SrcControl.Instance.Connect())
                {
                    string errMessage = string.Format(strings.CanNotConnectToSC, connectionInfo.Server)
                                        + Environment.NewLine + SrcControl.Instance.ErrorMessage;
                    throw new SourceControlErrorException(errMessage);
                }
            }

            UpdateProgress(string.Format(strings.LoadingProject2, connectionInfo.ProjectPath), 1);

            if (!string.IsNullOrEmpty(connectionInfo.ProjectPath))
            {
                scFolder = SrcControl.Instance.FindRepositoryNodeWhenTreeDoesntExpanded(connectionInfo.ProjectPath);
                // This runs only when ProjectPath is given. If the lookup returns null,
                // the not-found check below reports it.
                if (scFolder != null)
                    scFolder.SetLocalPath(connectionInfo.SourceControlFolder, true);
            }
            // scFolder is only reassigned when ProjectPath is given, so with an empty path a
            // folder left by an earlier Connect on this instance stays in use; on a fresh instance
            // the not-found error is thrown.
            if (scFolder == null)
            {
                string errMessage = string.Format(strings.ProjectPathIsNotFound, connectionInfo.ProjectPath);
                throw new SourceControlErrorException(errMessage);
            }
        }
        
        /// <summary>
        /// Strips RootFolder and its separator from a path under it, e.g. RootFolder C:\Out (length
        /// 6, no trailing backslash) gives startPos 7, so C:\Out\Tables\a.sql becomes Tables\a.sql;
        /// the path must start with RootFolder.
        /// </summary>
        private string GetRelativePath(string filePath)
        {
            int startPos = RootFolder.Length;
            if (!RootFolder.EndsWith("\\", StringComparison.Ordinal))
                startPos++;
            return filePath.Substring(startPos);
        }

        /// <summary>
        /// Joins the repository folder path and the relative path with forward slashes, e.g.
        /// root/db plus Tables\a.sql gives root/db/Tables/a.sql.
        /// </summary>
        private string GetRepositoryPath(string filePath)
        {
            return scFolder.RepositoryPath + "/" + GetRelativePath(filePath).Replace('\\', '/');
        }
        /// <summary>
        /// Undoes a pending checkout and restores the saved local path, each in its own try so one
        /// failure does not skip the other. It then clears oldWorkingFolder so a second Cleanup
        /// skips the restore, and finally calls the base cleanup.
        /// </summary>
        protected override void Cleanup()
        {
            if (checkOutDone)
            {
                try
                {
                    checkOutDone = false;
                    scFolder.UndoCheckOut(SourceControlUndoCheckoutAction.UndoCheckout, true);
                }
                catch (Exception)
                {
                }
            }
            try
            {
                if (oldWorkingFolder != null)
                {
                    scFolder.SetLocalPath(oldWorkingFolder, true);
                }
            }
            catch (Exception)
            {
                // No exceptions on cleanup
            }
            oldWorkingFolder = null;
            base.Cleanup();
        }

        #endregion Methods
    }
}
