// Part of the stand-in for the maker's source-control driver plug-ins: the folders, files and
// labels of the folder repository (ISourceControlFolder, ISourceControlFile,
// ISourceControlLabelCollection). Nobody else works on the repository, so nothing is ever locked,
// busy or obsolete.
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using SelsaRen.Common.SourceControl.Interfaces;
using SelsaRen.Common.SourceControl.Interfaces.Actions;

namespace SelsaRen.SourceControl.Folder
{
    /// <summary>
    /// A file or folder of the folder repository, by its path relative to the root.
    /// </summary>
    public abstract class FolderRepositoryItem : ISourceControlItem
    {
        /// <summary>
        /// Creates the item of a path relative to the root ("" is the root).
        /// </summary>
        protected FolderRepositoryItem(FolderDriver driver, string relativePath)
        {
            Driver = driver;
            RelativePath = relativePath;
        }

        /// <summary>The driver the item was found with.</summary>
        protected FolderDriver Driver { get; }

        /// <summary>The path relative to the root, with '/' separators.</summary>
        protected string RelativePath { get; }

        /// <summary>Where the item is in the repository folder.</summary>
        protected string FullPath
        {
            get { return Driver.FullPath(RelativePath); }
        }

        /// <summary>The name of the item; the root is "$".</summary>
        public string Name
        {
            get { return RelativePath.Length == 0 ? "$" : RelativePath.Substring(RelativePath.LastIndexOf('/') + 1); }
        }

        /// <inheritdoc/>
        public string RepositoryPath
        {
            get { return RelativePath.Length == 0 ? "$" : "$/" + RelativePath; }
        }

        /// <inheritdoc/>
        public string LocalPath
        {
            get { return Driver.GetLocalPath(RelativePath); }
        }

        /// <inheritdoc/>
        public ISourceControlFolder Parent
        {
            get
            {
                if (RelativePath.Length == 0)
                {
                    return null;
                }
                int slash = RelativePath.LastIndexOf('/');
                return new FolderRepositoryFolder(Driver, slash < 0 ? string.Empty : RelativePath.Substring(0, slash));
            }
        }

        /// <inheritdoc/>
        public bool IsObsoleted
        {
            get { return false; }
        }

        /// <inheritdoc/>
        public bool IsBusy
        {
            get { return false; }
        }

        /// <inheritdoc/>
        public string LockedBy
        {
            get { return string.Empty; }
        }

        /// <summary>
        /// An error answer that names the item.
        /// </summary>
        protected FolderResponse Error(string format, params object[] args)
        {
            return new FolderResponse(string.Format(CultureInfo.CurrentCulture, format, args), true);
        }
    }

    /// <summary>
    /// A folder of the folder repository.
    /// </summary>
    public class FolderRepositoryFolder : FolderRepositoryItem, ISourceControlFolder
    {
        /// <summary>
        /// Creates the folder of a path relative to the root ("" is the root).
        /// </summary>
        public FolderRepositoryFolder(FolderDriver driver, string relativePath)
            : base(driver, relativePath)
        {
        }

        /// <inheritdoc/>
        public string Version
        {
            get { return Driver.Version.ToString(CultureInfo.InvariantCulture); }
        }

        /// <summary>
        /// The folder or file at a repository path ("$/Tables/dbo.T.sql"); null when the repository
        /// folder has none under this folder.
        /// </summary>
        public ISourceControlItem Find(string repositoryPath)
        {
            string path = FolderDriver.ToRelative(repositoryPath);
            if ((RelativePath.Length > 0 && path != RelativePath && !path.StartsWith(RelativePath + "/")) ||
                path.Split('/').Contains(FolderDriver.MetadataFolderName))
            {
                return null;
            }
            if (Directory.Exists(Driver.FullPath(path)))
            {
                return new FolderRepositoryFolder(Driver, path);
            }
            return File.Exists(Driver.FullPath(path)) ? new FolderRepositoryFile(Driver, path) : null;
        }

        /// <inheritdoc/>
        public void SetLocalPath(string localPath, bool recursive)
        {
            Driver.SetLocalPath(RelativePath, localPath);
        }

        /// <inheritdoc/>
        public ISourceControlResponse Get(bool recursive, bool overwrite)
        {
            if (string.IsNullOrEmpty(LocalPath))
            {
                return Error("{0} has no local folder.", RepositoryPath);
            }
            return GetLatestVersion(LocalPath, recursive, overwrite);
        }

        /// <inheritdoc/>
        public ISourceControlResponse GetLatestVersion(string localFolder, bool recursive, bool overwrite)
        {
            FolderDriver.CopyFolder(FullPath, FolderDriver.ToLocal(localFolder), recursive, overwrite);
            return new FolderResponse(string.Format(CultureInfo.CurrentCulture, "Got {0} into '{1}'.", RepositoryPath, localFolder), false);
        }

        /// <inheritdoc/>
        public ISourceControlResponse GetByLabel(string label, string localFolder, bool recursive, bool overwrite)
        {
            string labelled = Driver.MetadataPath("labels/" + label + "/" + RelativePath);
            if (!Directory.Exists(labelled))
            {
                return Error("{0} has no label '{1}'.", RepositoryPath, label);
            }
            FolderDriver.CopyFolder(labelled, FolderDriver.ToLocal(localFolder), recursive, overwrite);
            return new FolderResponse(string.Format(CultureInfo.CurrentCulture, "Got {0} at label '{1}' into '{2}'.", RepositoryPath, label, localFolder), false);
        }

        /// <summary>
        /// Copies a local folder with its files into the repository under this folder and logs it.
        /// </summary>
        public ISourceControlResponse AddFolder(string localFolder, string comment)
        {
            string local = FolderDriver.ToLocal(localFolder);
            if (!Directory.Exists(local))
            {
                return Error("'{0}' does not exist.", localFolder);
            }
            FolderDriver.CopyFolder(local, Path.Combine(FullPath, Path.GetFileName(local)), true, true);
            Driver.Log(comment, new[] { RepositoryPath + "/" + Path.GetFileName(local) });
            return new FolderResponse();
        }

        /// <summary>
        /// Copies a local file into the repository under this folder and logs it.
        /// </summary>
        public ISourceControlResponse AddFile(string localFile, string comment)
        {
            string local = FolderDriver.ToLocal(localFile);
            if (!File.Exists(local))
            {
                return Error("'{0}' does not exist.", localFile);
            }
            FolderDriver.CopyFile(local, Path.Combine(FullPath, Path.GetFileName(local)));
            Driver.Log(comment, new[] { RepositoryPath + "/" + Path.GetFileName(local) });
            return new FolderResponse();
        }

        /// <summary>
        /// Keeps a copy of the folder as it is now under the label, and logs it. Only the latest
        /// version is kept, so it is the only one that can be labelled.
        /// </summary>
        public ISourceControlResponse AddLabel(string label, string version, string comment)
        {
            if (version != Version)
            {
                return Error("{0} is at version {1}, not {2}.", RepositoryPath, Version, version);
            }
            FolderDriver.CopyFolder(FullPath, Driver.MetadataPath("labels/" + label + "/" + RelativePath), true, true);
            Driver.Log(comment, new[] { "label " + label + " " + RepositoryPath });
            return new FolderResponse();
        }

        /// <summary>
        /// Nothing is locked here: with <paramref name="getLocalCopy"/> the folder is got into its
        /// local folder.
        /// </summary>
        public ISourceControlResponse CheckOut(bool recursive, bool getLocalCopy, string comment, bool exclusive)
        {
            return getLocalCopy ? Get(recursive, true) : new FolderResponse();
        }

        /// <summary>
        /// Nothing is locked here: the local folder gets the repository's files again.
        /// </summary>
        public ISourceControlResponse UndoCheckOut(SourceControlUndoCheckoutAction action, bool recursive)
        {
            return string.IsNullOrEmpty(LocalPath) ? new FolderResponse() : Get(recursive, true);
        }
    }

    /// <summary>
    /// A file of the folder repository.
    /// </summary>
    public class FolderRepositoryFile : FolderRepositoryItem, ISourceControlFile
    {
        /// <summary>
        /// Creates the file of a path relative to the root.
        /// </summary>
        public FolderRepositoryFile(FolderDriver driver, string relativePath)
            : base(driver, relativePath)
        {
        }

        /// <inheritdoc/>
        public bool IsLocked
        {
            get { return false; }
        }

        /// <summary>
        /// The labels that kept a copy of the file.
        /// </summary>
        public ISourceControlLabelCollection Labels
        {
            get
            {
                string labels = Driver.MetadataPath("labels");
                return new FolderLabels(Directory.Exists(labels)
                    ? Directory.GetDirectories(labels).Select(Path.GetFileName).Where(l => File.Exists(LabelledPath(l))).ToList()
                    : new List<string>());
            }
        }

        /// <inheritdoc/>
        public ISourceControlResponse GetByLabel(string label, string localFolder, bool overwrite)
        {
            if (!File.Exists(LabelledPath(label)))
            {
                return Error("{0} has no label '{1}'.", RepositoryPath, label);
            }
            return Get(LabelledPath(label), localFolder, overwrite);
        }

        /// <inheritdoc/>
        public ISourceControlResponse GetLatestVersion(string localFolder, bool overwrite)
        {
            return Get(FullPath, localFolder, overwrite);
        }

        private string LabelledPath(string label)
        {
            return Driver.MetadataPath("labels/" + label + "/" + RelativePath);
        }

        private FolderResponse Get(string from, string localFolder, bool overwrite)
        {
            string target = Path.Combine(FolderDriver.ToLocal(localFolder), Name);
            if (overwrite || !File.Exists(target))
            {
                FolderDriver.CopyFile(from, target);
            }
            return new FolderResponse(string.Format(CultureInfo.CurrentCulture, "Got {0} into '{1}'.", RepositoryPath, localFolder), false);
        }
    }

    /// <summary>
    /// The labels of a file of the folder repository.
    /// </summary>
    public class FolderLabels : ISourceControlLabelCollection
    {
        private readonly List<string> m_labels;

        /// <summary>
        /// Creates the collection of the labels.
        /// </summary>
        public FolderLabels(List<string> labels)
        {
            m_labels = labels;
        }

        /// <inheritdoc/>
        public string Find(string name)
        {
            return m_labels.FirstOrDefault(l => l == name);
        }

        /// <inheritdoc/>
        public IEnumerator<string> GetEnumerator()
        {
            return m_labels.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
