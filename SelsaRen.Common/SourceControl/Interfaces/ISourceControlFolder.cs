using SelsaRen.Common.SourceControl.Interfaces.Actions;

namespace SelsaRen.Common.SourceControl.Interfaces
{
    /// <summary>
    /// A folder in a source-control repository.
    /// </summary>
    public interface ISourceControlFolder : ISourceControlItem
    {
        /// <summary>The version (revision) the folder is at.</summary>
        string Version { get; }

        /// <summary>
        /// The item at a repository path under this folder, or null.
        /// </summary>
        ISourceControlItem Find(string repositoryPath);

        /// <summary>
        /// Sets the local folder the folder maps to; <paramref name="recursive"/> maps the items under it too.
        /// </summary>
        void SetLocalPath(string localPath, bool recursive);

        /// <summary>
        /// Gets the folder into its local path.
        /// </summary>
        ISourceControlResponse Get(bool recursive, bool overwrite);

        /// <summary>
        /// Gets the latest version of the folder into a local folder.
        /// </summary>
        ISourceControlResponse GetLatestVersion(string localFolder, bool recursive, bool overwrite);

        /// <summary>
        /// Gets the folder as it was at a label into a local folder.
        /// </summary>
        ISourceControlResponse GetByLabel(string label, string localFolder, bool recursive, bool overwrite);

        /// <summary>
        /// Adds a local folder to the repository under this folder.
        /// </summary>
        ISourceControlResponse AddFolder(string localFolder, string comment);

        /// <summary>
        /// Adds a local file to the repository under this folder.
        /// </summary>
        ISourceControlResponse AddFile(string localFile, string comment);

        /// <summary>
        /// Labels the folder at a version.
        /// </summary>
        ISourceControlResponse AddLabel(string label, string version, string comment);

        /// <summary>
        /// Checks the folder out for editing.
        /// </summary>
        ISourceControlResponse CheckOut(bool recursive, bool getLocalCopy, string comment, bool exclusive);

        /// <summary>
        /// Undoes a check-out.
        /// </summary>
        ISourceControlResponse UndoCheckOut(SourceControlUndoCheckoutAction action, bool recursive);
    }
}
