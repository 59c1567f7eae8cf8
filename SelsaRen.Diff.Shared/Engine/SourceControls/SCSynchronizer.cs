/*
 * Synchronizes a list of script file actions with a source-control working copy. The constructor
 * registers the root folder under the empty key of the folder cache and binds each action to the
 * source-control file found at the root's repository path plus its relative path. UpdateFiles
 * queues each Add, Update or Delete action in the shared SrcControl.Instance change set and
 * commits them all in one call from the root's local path. Commit errors are sorted by message
 * text: they become a warning in GUI mode and an exception otherwise, or are ignored when there
 * was nothing to commit. Folder creation walks each relative path one segment at a time and caches
 * every folder it finds or adds.
 */
using SelsaRen.Diff.Shared.Engine.Comments;
using SelsaRen.Diff.Shared.Engine.Helper;
using SelsaRen.Diff.Shared.Properties;
using SelsaRen.Diff.Shared.UI;
using SelsaRen.Diff.Shared.UI.Forms;
using SelsaRen.Common;
using SelsaRen.Common.Logging;
using SelsaRen.Common.SC;
using SelsaRen.Common.SourceControl.Interfaces;
using SelsaRen.Common.SourceControl.Interfaces.Actions;
using SelsaRen.Common.SourceControl.Interfaces.Types;
using SelsaRen.Common.UI.Forms;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;

namespace SelsaRen.Diff.Shared.Engine.SourceControls
{
    class SCSynchronizer : ScSynchronizerBase
    {
        /// <summary>
        /// Cache of source-control folders keyed by relative folder path with backslash separators,
        /// built up in CreateFolders; the empty key holds the root, and UpdateIfObsolete replaces
        /// entries whose folder object has gone stale.
        /// </summary>
        readonly Dictionary<string, ISourceControlFolder> folders = new Dictionary<string, ISourceControlFolder>();
        readonly ISourceControlFolder root;

        public SCSynchronizer(ISourceControlFolder root, IList<ScriptFolderAction> actions)
            : base(actions)
        {
            this.root = root;
            folders.Add(string.Empty, root);
            // Binding in the constructor sets ScFile on every action before IsLockedByCurrentUser
            // or GetWarning read it.
            BindFileToSC();
        }

        private void BindFileToSC()
        {
            foreach (var action in actions)
            {
                // Relative paths use backslashes but repository paths use forward slashes, so
                // "Tables\dbo.T.sql" is looked up as root.RepositoryPath + "/Tables/dbo.T.sql".
                string relativePath = action.RelativePath.Replace('\\', '/');
                string absolutePath = root.RepositoryPath + "/" + relativePath;
                // The "as" cast leaves ScFile null when the path is missing or names a folder;
                // IsLockedByCurrentUser then returns false and GetWarning returns no warning.
                var scFile = root.Find(absolutePath) as ISourceControlFile;
                action.ScFile = scFile;
            }
        }

        protected override void SetLabel()
        {
            // A null or empty label name skips labeling entirely.
            if (!string.IsNullOrEmpty(LabelName))
            {
                // The label is applied to the root at its current Version; a null response counts
                // as success, and only a response with IsError set throws.
                ISourceControlResponse resp = root.AddLabel(LabelName, root.Version, Comment);
                if (resp != null && resp.IsError) throw CreateAddLabelException(root, resp);
            }
        }

        private ISourceControlFolder CreateFolder(ISourceControlFolder folder, string name, string tempPath)
        {
            // AddFolder is given a local directory named after the folder inside tempPath; an
            // existing directory of that name is reused rather than recreated.
            string path = Path.Combine(tempPath, name);
            if (!Directory.Exists(path)) Directory.CreateDirectory(path);
			var response = folder.AddFolder(path, Comment);
            if (response.IsError)
            {
				string message = string.Format(strings.CanNotAddFolder, name,
                    folder.RepositoryPath, response.ErrorMessage);
                throw new SourceControlErrorException(message);
            }
            // After adding, the folder is looked up again under the parent so the caller gets the
            // repository's own item; if it can't be found, an exception is thrown instead of
            // returning null.
            string folderPath = folder.RepositoryPath + "/" + name;
            var createdFolder = folder.Find(folderPath) as ISourceControlFolder;
            if (createdFolder == null)
            {
                string msg = string.Format(strings.CanNotFindFolder, name, folder.RepositoryPath);
                throw new SourceControlErrorException(msg);
            }
            return createdFolder;
        }

        /// <summary>
        /// If the folder is flagged obsolete, it is fetched again from the root by its repository
        /// path, and the cache entry under relativeFolderName is replaced; the root's empty key is
        /// never overwritten. A folder that is not obsolete is returned as is, and a refetch that
        /// finds nothing throws.
        /// </summary>
        private ISourceControlFolder UpdateIfObsolete(string relativeFolderName, ISourceControlFolder folder)
        {
            if (folder.IsObsoleted)
            {
                var updatedFolder = root.Find(folder.RepositoryPath) as ISourceControlFolder;
                if (updatedFolder == null)
                {
                    string msg = string.Format(strings.FolderIsNotFound, folder.RepositoryPath);
                    throw new SourceControlErrorException(msg);
                }

                if (!string.IsNullOrEmpty(relativeFolderName))
                {
                    folders[relativeFolderName] = updatedFolder;
                }

                folder = updatedFolder;
            }
            return folder;
        }

        /// <summary>
        /// Same refresh for a single file: an obsolete item is fetched again by repository path,
        /// and a miss throws. No cache is involved, so the caller has to store the result.
        /// </summary>
        private ISourceControlFile UpdateIfObsolete(ISourceControlFile scFile)
        {
            if (scFile.IsObsoleted)
            {
                var updatedFolder = root.Find(scFile.RepositoryPath) as ISourceControlFile;
                if (updatedFolder == null)
                {
                    string msg = string.Format(strings.FolderIsNotFound, scFile.RepositoryPath);
                    throw new SourceControlErrorException(msg);
                }
                scFile = updatedFolder;
            }
            return scFile;
        }

        protected override bool IsLockedByCurrentUser(ScriptFolderAction file)
        {
            if (file.ScFile != null)
            {
                // The refreshed item is written back onto the action so later reads see the
                // current lock state.
                file.ScFile = UpdateIfObsolete(file.ScFile);
                return file.ScFile.IsLocked;
            }
            return false;
        }

        /// <summary>
        /// Walks each action's directory one segment at a time. For "Tables\Sub\x.sql" the segments
        /// are "Tables" and "Sub", with keys "Tables" and "Tables\Sub"; each segment is taken from
        /// the cache, or found under its parent, or created there. A file in the root gives an
        /// empty directory name, which splits to one empty segment whose key "" hits the root
        /// entry.
        /// </summary>
        private void CreateFolders(string temporaryLocalPath)
        {
            foreach (ScriptFolderAction action in actions)
            {
                string folderPath = Path.GetDirectoryName(action.RelativePath);
                string[] folderNames = folderPath.Split('\\');
                ISourceControlFolder parentFolder = root;
                string accumulatedPath = null;
                foreach(string folderName in folderNames)
                {
                    if (string.IsNullOrEmpty(accumulatedPath)) 
                        accumulatedPath = folderName;
                    else
                        accumulatedPath = accumulatedPath + "\\" + folderName;
                    // A cache hit skips the repository lookup; because every folder found or
                    // created is cached, each folder is resolved at most once even when many
                    // actions share it.
                    if (folders.TryGetValue(accumulatedPath, out ISourceControlFolder foundFolder))
                    {
                        parentFolder = foundFolder;
                        continue;
                    }
                    string absoluteFolderPath = parentFolder.RepositoryPath + "/" + folderName;
                    ISourceControlItem scItem = parentFolder.Find(absoluteFolderPath);
                    foundFolder = scItem as ISourceControlFolder;
                    // Only a missing folder, or an item that isn't a folder, leads to
                    // CreateFolder, which throws if the add fails.
                    if (foundFolder == null)
                    {
                        foundFolder = CreateFolder(parentFolder, folderName, temporaryLocalPath);
                    }
                    parentFolder = foundFolder;
                    folders.Add(accumulatedPath, parentFolder);
                }
            }
        }

        /// <summary>
        /// Since CommitChanges is adding a file twice in the commit changes
        ///  as it excludes the file, the way to add all files to the
        ///  Source Control is to give a directory file path. It basically
        ///  adds all the files
        /// </summary>
        public void DoUpdateFiles()
        {
            UpdateFiles();
        }

        /// <summary>
        /// Adds files to change set, then commit changes for that
        /// change 
        /// </summary>
        protected override void UpdateFiles()
        {
            // Cleared first so a message from an earlier commit doesn't outlive it; it is set
            // again only when a GUI-mode check-in fails.
            SrcControl.Instance.CommitErrorMsg = string.Empty;

            foreach (ScriptFolderAction file in actions)
            {
                // Actions with any other FileAction value are not queued. Responses for Add and
                // Update are not inspected, and a failed Delete is only logged, so the commit
                // still runs.
                switch (file.FileAction)
                {
                    case ScriptFileSyncAction.Add:
                        if (CoreProject.IsGuiMode)
                            IncrementProgress(strings.Processing);
                        SrcControl.Instance.ChangeSet.AddChangeForCommit(file.FilePath, CommitChangeType.Add);
                        break;
                    case ScriptFileSyncAction.Update:
                        if (CoreProject.IsGuiMode)
                            IncrementProgress(strings.Processing);
                        SrcControl.Instance.ChangeSet.AddChangeForCommit(file.FilePath, CommitChangeType.Update);
                        break;
                    case ScriptFileSyncAction.Delete:
                        if (CoreProject.IsGuiMode)
                            IncrementProgress(strings.Processing);
                        var delete = SrcControl.Instance.ChangeSet.AddChangeForCommit(file.FilePath, CommitChangeType.Delete);
                        if (delete.IsError) Logger.Error($"Error in AddChangeForCommit for file {file.FileName}. {delete.ErrorMessage}");
                        break;
                }
            }
            // Everything queued above is committed together from the root's local path with the
            // synchronizer's comment.
            ISourceControlResponse result = SrcControl.Instance.ChangeSet.CommitChanges(root.LocalPath, Comment, true);
            if (result.IsError)
            {
                // Three outcomes: a "new remote head" push error asks the user to pull first;
                // "Nothing to commit" or "No changes added to commit" counts as success and
                // returns silently; any other error is a check-in failure.
                if (result.ErrorMessage.Contains("push creates new remote head"))
                {
                    if (CoreProject.IsGuiMode)
                    {
                        // In GUI mode the warning replaces the exception and the method returns
                        // normally, so callers see no failure from this path.
                        MetroMessage.Warning(MainForm.Instance, "Synchronization to Source Control could not be done to specific label. Please pull the latest changes before synchronization", MessageBoxButtons.OK);
                        return;
                    }

                    throw new SourceControlErrorException("Synchronization to Source Control could not be done to specific label. Please pull the latest changes before synchronization", root, result);
                }
                else if (!result.ErrorMessage.Contains("Nothing to commit") && !result.ErrorMessage.Contains("No changes added to commit"))
                {
                    if (CoreProject.IsGuiMode)
                    {
                        // GUI mode shows a warning, stores the error text in CommitErrorMsg for
                        // later display, logs it and returns without throwing; outside GUI mode
                        // the error is logged and then thrown.
                        MetroMessage.Warning(MainForm.Instance, string.Format("Check-in failed for root '{0}'",
                            root.LocalPath), MessageBoxButtons.OK);
                        SrcControl.Instance.CommitErrorMsg = string.Format("Check-in failed. {0}", result.ErrorMessage);
                        Logger.Error(result.ErrorMessage);
                        return;
                    }

                    Logger.Error(result.ErrorMessage);
                    throw new SourceControlErrorException(strings.CheckInFailed, root, result);
                }
            }
        }

        public override void DoCheckOut()
        {
            UpdateProgressText(strings.CheckingOutFilesDotted);
            // An error whose message contains the "no new commits" text is tolerated; any other
            // error throws.
            ISourceControlResponse result = root.CheckOut(true, true, string.Empty, true);
            if (result.IsError)
            {
				if(!result.ErrorMessage.Contains(strings.GitAndMercNoNewCommitsMessage))
				{
					throw new SourceControlErrorException(strings.CheckOutFailed, root, result);
				}
            }
        }

        public override void UndoCheckOut()
        {
            UpdateProgressText(strings.UndoingCheckOutOfFiles);
            // The undo response is not checked, so a failed undo raises nothing here.
            root.UndoCheckOut(SourceControlUndoCheckoutAction.PhysicallyUndo, true);
        }

        /// <summary>
        /// Creates folders on destination to store new files there
        /// </summary>
        private void CreateFolders()
        {
            // A fresh GUID-named temporary directory per call keeps the local folders handed to
            // AddFolder apart between runs.
            DirectoryInfo di = new DirectoryInfo(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString()));
            di.Create();
            try
            {
                CreateFolders(di.FullName);
            }
            finally
            {
                // Cleanup runs even if folder creation throws, and delete failures are swallowed
                // so they can't hide the original exception.
                if (di.Exists)
                {
                    try
                    {
                        di.Delete(true);
                    }
                    catch (Exception) { }
                }
            }
        }

        /// <summary>
        /// A warning is returned only when the bound item exists and IsBusy is set. The message
        /// names the item and LockedBy, using the file or the folder text depending on the item's
        /// type, and the warning has high priority and is flagged as a locked source-control file.
        /// Otherwise the result is null.
        /// </summary>
        public override Warning GetWarning(ScriptFolderAction folderAction)
        {
            var item = folderAction.ScFile;
            if (item != null && item.IsBusy)
            {
                string msg;
                if (item is ISourceControlFile)
                    msg = string.Format(strings.FileIsLocked, item.RepositoryPath, item.LockedBy);
                else
                    msg = string.Format(strings.FolderIsLocked, item.RepositoryPath, item.LockedBy);
                Warning warning = new Warning(0, WarningPriority.High, msg, item, null);
                warning.IsSourceControlFileLocked = true;
                return warning;
            }

            return null;
        }

        /// <summary>
        /// Creates add label to source control exception
        /// </summary>
        /// <param name="folder">The folder that is labeled</param>
        /// <param name="response">The response message from the source control</param>
        /// <returns>SourceControl error exception</returns>
        private static SourceControlErrorException CreateAddLabelException(ISourceControlFolder folder, ISourceControlResponse response)
        {
            return new SourceControlErrorException(strings.ThereWasErrorWhenLabelingScriptsFolder, folder, response);
        }
    }
}
