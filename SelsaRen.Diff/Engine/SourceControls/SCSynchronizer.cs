/*
 * Keeps a set of script-folder actions in step with a source-control working root. The constructor
 * binds each action to its versioned file, looked up from the root's repository path. The
 * overridden hooks then label the root, report and refresh lock state, and check out or undo.
 * UpdateFiles queues every action into the shared SrcControl change set and commits it under the
 * root's local path. The folders cache holds folder handles by relative path; CreateFolders fills
 * it and UpdateIfObsolete rewrites its entries when a handle goes stale.
 */
using System;
using System.Collections.Generic;
using System.IO;
using SelsaRen.Diff.Common;
using SelsaRen.Diff.Engine.Comments;
using SelsaRen.Diff.Core;
using SelsaRen.Diff.Properties;
using SelsaRen.Diff.UI.Forms;
using SelsaRen.Common.Logging;
using SelsaRen.Common.SC;
using SelsaRen.Common.SourceControl.Interfaces;
using SelsaRen.Common.SourceControl.Interfaces.Actions;
using SelsaRen.Common.SourceControl.Interfaces.Types;
using SelsaRen.Common.UI.Forms;
using System.Windows.Forms;

namespace SelsaRen.Diff.Engine.SourceControls
{
    /// <summary>
    /// Class to work sync folder with source control.  
    /// </summary>
    class SCSynchronizer : ScSynchronizerBase
    {
        /// <summary>
        /// Working root; every refresh of a stale file or folder handle is looked up again from
        /// here.
        /// </summary>
        private readonly ISourceControlFolder root;
        /// <summary>
        /// Keys are relative folder paths joined with '\', such as "Tables\Sub". The default
        /// comparer is case-sensitive, so "Tables" and "tables" would be separate entries.
        /// </summary>
        private readonly Dictionary<string, ISourceControlFolder> folders = new Dictionary<string, ISourceControlFolder>();

        public SCSynchronizer(ISourceControlFolder root, IList<ScriptFolderAction> actions)
            : base(actions)
        {
            this.root = root;
            // The empty key maps to the root, so actions directly in the root need no folder
            // lookup.
            folders.Add(string.Empty, root);

            // Runs in the constructor, so every action has ScFile set, or null, before any hook
            // reads it.
            BindFileToSC();
        }

        private void BindFileToSC()
        {
            foreach (ScriptFolderAction action in actions)
            {
                // Repository paths use '/', while relative paths use '\'.
                string path = action.RelativePath.Replace('\\', '/');

                // For example, RepositoryPath "/repo/db" and RelativePath "Tables\dbo.T.sql" give
                // "/repo/db/Tables/dbo.T.sql".
                string repositoryPath = root.RepositoryPath + "/" + path;

                // The cast yields null when nothing is found or the item is a folder. A null
                // ScFile makes IsLockedByCurrentUser return false and GetWarning return null.
                ISourceControlFile versionedFile = root.Find(repositoryPath) as ISourceControlFile;
                action.ScFile = versionedFile;
            }
        }
        protected override void SetLabel()
        {
            if (!string.IsNullOrEmpty(LabelName))
            {
                // The label goes on the root's current version. A null response counts as success;
                // only a response flagged IsError throws.
                ISourceControlResponse response = root.AddLabel(LabelName, root.Version, Comment);
                if (response != null)
                {
                    if (response.IsError)
                    {
                        throw CreateAddLabelException(root, response);
                    }
                }
            }
        }

        /// <summary>
        /// AddFolder takes a local path, so an empty local directory is created under tempPath
        /// first. The added folder is then looked up again in the repository.
        /// </summary>
        private ISourceControlFolder CreateFolder(ISourceControlFolder folder, string name, string tempPath)
        {
            string folderPath = Path.Combine(tempPath, name);
            if (!Directory.Exists(folderPath))
            {
                Directory.CreateDirectory(folderPath);
            }

            // An error response throws with the folder name, the parent's repository path and the
            // service's message.
            ISourceControlResponse response = folder.AddFolder(folderPath, this.Comment);

            if (response.IsError)
            {
                string msg = string.Format(strings.CanNotAddFolder, name, folder.RepositoryPath, response.ErrorMessage);
                throw new SourceControlErrorException(msg);
            }

            string repositoryPath = folder.RepositoryPath + "/" + name;
            // Looking the folder up after adding it confirms it exists under the parent; a missing
            // result throws instead of returning null.
            ISourceControlFolder dir = folder.Find(repositoryPath) as ISourceControlFolder;
            if (dir == null)
            {
                string msg = string.Format(strings.CanNotFindFolder, name, folder.RepositoryPath);
                throw new SourceControlErrorException(msg);
            }

            return dir;
        }

        /// <summary>
        /// An obsolete folder handle is replaced by a fresh lookup from the root, and the cache
        /// entry is updated. The root itself, under the empty key, is not replaced in the cache.
        /// </summary>
        private ISourceControlFolder UpdateIfObsolete(string relativeFolderName, ISourceControlFolder folder)
        {
            if (folder.IsObsoleted)
            {
                // The stale handle's repository path is searched from the root, not from the stale
                // folder.
                ISourceControlFolder checkedOut = root.Find(folder.RepositoryPath) as ISourceControlFolder;
                if (checkedOut == null)
                {
                    string msg = string.Format(strings.FolderIsNotFound, folder.RepositoryPath);
                    throw new SourceControlErrorException(msg);
                }

                if (!string.IsNullOrEmpty(relativeFolderName))
                {
                    folders[relativeFolderName] = checkedOut;
                }
                folder = checkedOut;
            }

            return folder;
        }

        private ISourceControlFile UpdateIfObsolete(ISourceControlFile scFile)
        {
            if (scFile.IsObsoleted)
            {
                // Same refresh for files, which are not cached; the caller stores the returned
                // handle.
                ISourceControlFile checkedOutFile = root.Find(scFile.RepositoryPath) as ISourceControlFile;
                if (checkedOutFile == null)
                {
                    string msg = string.Format(strings.FolderIsNotFound, scFile.RepositoryPath);
                    throw new SourceControlErrorException(msg);
                }
                scFile = checkedOutFile;
            }
            return scFile;
        }

        /// <summary>
        /// A stale file handle is refreshed before its lock state is read.
        /// </summary>
        protected override bool IsLockedByCurrentUser(ScriptFolderAction file)
        {
            if (file.ScFile != null)
            {

                // The refreshed handle is written back, so later calls on this action need no
                // second lookup.
                file.ScFile = UpdateIfObsolete(file.ScFile);
                return file.ScFile.IsLocked;
            }
            return false;
        }

        /// <summary>
        /// Walks each action's directory chain and caches folders by their cumulative key, for
        /// example "Tables\Sub". Folders that do not exist in the repository are created.
        /// </summary>
        private void CreateFolders(string temporaryLocalPath)
        {
            foreach (ScriptFolderAction action in actions)
            {
                // "Tables\Sub\x.sql" gives "Tables\Sub", split into "Tables" and "Sub". A file
                // directly in the root gives an empty string, which splits into one empty name.
                // Its key becomes "", which finds the root in the cache and skips the lookup.
                string relativePath = Path.GetDirectoryName(action.RelativePath);
                string[] folderNames = relativePath.Split('\\');

                ISourceControlFolder currentFolder = root;
                string key = null;
                foreach (string folderName in folderNames)
                {
                    if (string.IsNullOrEmpty(key))
                    {
                        key = folderName;
                    }
                    else
                    {
                        // Keys accumulate, so "Sub" under "Tables" and "Sub" under "Views" get
                        // separate entries.
                        key += ('\\' + folderName);
                    }

                    ISourceControlFolder key2 = null;
                    // The cache persists across actions, so a parent shared by many files is
                    // resolved once.
                    if (folders.TryGetValue(key, out key2))
                    {
                        currentFolder = key2;
                        continue;
                    }
                    string reposRequiredFolderName = currentFolder.RepositoryPath + '/' + folderName;
                    // A found item is reused only when it is a folder; anything else leads to
                    // creating the folder.
                    ISourceControlItem itemFoldr = currentFolder.Find(reposRequiredFolderName);
                    key2 = itemFoldr as ISourceControlFolder;
                    if (key2 == null)
                    {
                        key2 = CreateFolder(currentFolder, folderName, temporaryLocalPath);
                    }
                    currentFolder = key2;
                    // TryGetValue just missed this key, so Add never meets a duplicate.
                    folders.Add(key, currentFolder);
                }
            }
        }

        public void DoUpdateFiles()
        {
            UpdateFiles();
        }

        /// <summary>
        /// Every file is queued into one change set and then committed together. A failed Add or
        /// Update moves on to the next file. A failed Delete is only logged.
        /// </summary>
        protected override void UpdateFiles()
        {
            // Cleared at the start of each run; only a failed commit in GUI mode sets it again.
            SrcControl.Instance.CommitErrorMsg = string.Empty;
            foreach (ScriptFolderAction file in actions)
            {

                switch (file.FileAction)
                {
                    case ScriptFileSyncAction.Add:
                        {
                            if(CoreProject.IsGuiMode)
                            {
                                IncrementProgress(Properties.strings.Processing);
                            }

                            // Add actions queue AddOrUpdate. Whether or not the result is an
                            // error, nothing else is done for this file.
                            var addChangeResult = SrcControl.Instance.ChangeSet.AddChangeForCommit(file.FilePath, CommitChangeType.AddOrUpdate);
                            if (addChangeResult.IsError)
                            {
                                continue;
                            }
                            break;
                        }
                    case ScriptFileSyncAction.Update:
                        {
                            if (CoreProject.IsGuiMode)
                            {
                                IncrementProgress(Properties.strings.Processing);
                            }

                            // Update actions queue a plain Update change.
                            ISourceControlResponse addChangeResult = SrcControl.Instance.ChangeSet.AddChangeForCommit(file.FilePath, CommitChangeType.Update);
                           
                            if (addChangeResult.IsError)
                            {
                                continue;
                            }
                            break;
                        }
                    case ScriptFileSyncAction.Delete:
                        {
                            if ((CoreProject.IsGuiMode))
                            {
                                IncrementProgress(Properties.strings.Processing);
                            }

                            // Delete actions queue a Delete change; failures are logged with the
                            // file name and the message.
                            var addChangeResult = SrcControl.Instance.ChangeSet.AddChangeForCommit(file.FilePath, CommitChangeType.Delete);
                          
                            if (addChangeResult.IsError)
                            {
                                Logger.Error(string.Format("Error in AddChangeForCommit for file {0}. {1}", file.FileName, addChangeResult.ErrorMessage));
                            }
                        }
                        break;
                }
            }

            // Commits everything under the root's local path in one call.
            ISourceControlResponse result = SrcControl.Instance.ChangeSet.CommitChanges(root.LocalPath, Comment, true, 10);

            // Errors are sorted by message text. A new remote head gets its own message. Messages
            // saying nothing was to be committed are accepted silently. Any other error is
            // reported.
            if(result.IsError)
            {
                // A push that would create a new remote head shows a warning in GUI mode. Outside
                // the GUI it throws.
                if(result.ErrorMessage.Contains("push creates new remote head"))
                {
                    if (CoreProject.IsGuiMode)
                    {
                        // In GUI mode only a warning is shown, and the method returns normally.
                        MetroMessage.Warning(MainForm.Instance, "Synchronization to Source Control could not be done to specific label. Please pull the latest changes before synchronization", MessageBoxButtons.OK); 
                    }
                    else
                    {
                        throw new SourceControlErrorException("Synchronization to Source Control could not be done to specific label. Please pull the latest changes before synchronization", root, result);
                    }
                }
                else if (!result.ErrorMessage.Contains("Nothing to commit") && !result.ErrorMessage.Contains("No changes added to commit"))
                {
                    if (CoreProject.IsGuiMode)
                    {
                        // The GUI path warns, stores the message in CommitErrorMsg and logs it,
                        // without throwing.
                        MetroMessage.Warning(MainForm.Instance, string.Format("Check-in failed for root '{0}'", root.LocalPath), MessageBoxButtons.OK);
                        SrcControl.Instance.CommitErrorMsg = $"Check-in failed. {result.ErrorMessage}";
                        Logger.Error(result.ErrorMessage);
                    }
                    else
                    {
                        Logger.Error(result.ErrorMessage);
                        // Outside the GUI the error is logged and then thrown with the root and
                        // the full response.
                        throw new SourceControlErrorException(strings.CheckInFailed, root, result);
                    }
                }
            }           
        }

        public override void DoCheckOut()
        {
            UpdateProgressText(strings.CheckingOutFilesDotted);
            // Any error whose message lacks the no-new-commits text throws CheckOutFailed with the
            // root and the response.
            ISourceControlResponse r = root.CheckOut(true, true, string.Empty, true, 0);
            // A "no new commits" response is not a failure.
            if (r.IsError && !r.ErrorMessage.Contains(strings.GitAndMercNoNewCommitsMessage))
            {
                throw new SourceControlErrorException(strings.CheckOutFailed, root, r);
            }
        }

        public override void UndoCheckOut()
        {
            UpdateProgressText(strings.UndoingCheckOutOfFiles);
            // The returned value is not inspected, so this method reports no error from the undo.
            root.UndoCheckOut(SourceControlUndoCheckoutAction.Undo, true);
        }

        /// <summary>
        /// The temporary local folder is removed in finally. Failures while deleting it are
        /// ignored.
        /// </summary>
        private void CreateFolders()
        {
            // A new GUID under the system temp path gives a separate folder for each call. The
            // empty local folders that CreateFolder passes to AddFolder are made inside it.
            DirectoryInfo temporaryLocalPath = new DirectoryInfo(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString()));
            temporaryLocalPath.Create();
            try
            {
                CreateFolders(temporaryLocalPath.FullName);
            }
            finally
            {
                if (temporaryLocalPath.Exists)
                {
                    try
                    {
                        temporaryLocalPath.Delete(true);
                    }
                    catch (Exception)
                    {
                        //don't care
                    }
                }
            }
        }

        /// <summary>
        /// Only items that are busy produce a warning. The message differs for a file and a folder.
        /// </summary>
        public override Warning GetWarning(ScriptFolderAction folderAction)
        {
            var versionedItem = folderAction.ScFile;
            // An action with no bound item, or one that is not busy, produces no warning.
            if (versionedItem != null && versionedItem.IsBusy)
            {
                string msg;
                if (versionedItem is ISourceControlFile)
                {
                    msg = string.Format(strings.FileIsLocked, versionedItem.RepositoryPath, versionedItem.LockedBy);
                }
                else
                {
                    msg = string.Format(strings.FolderIsLocked, versionedItem.RepositoryPath, versionedItem.LockedBy);
                }

                // The warning carries the versioned item and is marked as a source-control lock
                // warning.
                Warning warning = new Warning(0, WarningPriority.High, msg, versionedItem, null);
                warning.IsSourceControlFileLocked = true;
                return warning;
            }
            return null;
        }

        /// <summary>
        /// Builds the exception SetLabel throws, carrying the labeled folder and the failed
        /// response.
        /// </summary>
        private static SourceControlErrorException CreateAddLabelException(ISourceControlFolder folder, ISourceControlResponse response)
        {
            return new SourceControlErrorException(strings.ThereWasErrorWhenLabelingScriptsFolder, folder, response);
        }
    }
}
