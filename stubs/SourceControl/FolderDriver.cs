// Stand-in for the maker's source-control driver plug-ins (ISourceControlImplementor and its change
// set), whose servers can't be had here. Its repository is a folder on this machine: the
// connection's "Repository" names it. A commit copies the changed files into that folder and
// writes a line to its log; a label keeps a copy of what was committed under it. Both live in the
// repository's ".folder-sc" folder.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.Common;
using System.Globalization;
using System.IO;
using System.Linq;
using SelsaRen.Common.SourceControl.Interfaces;
using SelsaRen.Common.SourceControl.Interfaces.Types;

namespace SelsaRen.SourceControl.Folder
{
    /// <summary>
    /// A source-control driver whose repository is a local folder.
    /// </summary>
    [Description("Folder")]
    public class FolderDriver : ISourceControlImplementor
    {
        /// <summary>The folder of the repository that holds its log and labels.</summary>
        internal const string MetadataFolderName = ".folder-sc";

        // Local folders the repository folders are got into, by repository path relative to the root.
        private readonly Dictionary<string, string> m_mappings = new Dictionary<string, string>();

        /// <summary>The repository folder; null when logged out.</summary>
        internal string RepositoryFolder { get; private set; }

        /// <summary>The user named by the connection; written to the log.</summary>
        internal string User { get; private set; }

        /// <inheritdoc/>
        public ISourceControlFolder Root { get; private set; }

        /// <inheritdoc/>
        public ISourceControlChangeSet ChangeSet { get; private set; }

        /// <inheritdoc/>
        public ISourceControlResponse Login(string connectionString)
        {
            DbConnectionStringBuilder builder = new DbConnectionStringBuilder { ConnectionString = connectionString };
            string repository = builder.ContainsKey("Repository") ? (string)builder["Repository"] : null;
            if (string.IsNullOrEmpty(repository) || !Directory.Exists(ToLocal(repository)))
            {
                return new FolderResponse(string.Format(CultureInfo.CurrentCulture, "The repository folder '{0}' does not exist.", repository), true);
            }
            RepositoryFolder = ToLocal(repository);
            User = builder.ContainsKey("User") ? (string)builder["User"] : Environment.UserName;
            m_mappings.Clear();
            Root = new FolderRepositoryFolder(this, string.Empty);
            ChangeSet = new FolderChangeSet(this);
            return new FolderResponse(string.Format(CultureInfo.CurrentCulture, "Logged in to '{0}'.", RepositoryFolder), false);
        }

        /// <inheritdoc/>
        public void Logout()
        {
            RepositoryFolder = null;
            Root = null;
            ChangeSet = null;
        }

        /// <inheritdoc/>
        public void RemoveMapping(string localFolder)
        {
            foreach (string path in m_mappings.Where(m => string.IsNullOrEmpty(localFolder) || m.Value == ToLocal(localFolder)).Select(m => m.Key).ToList())
            {
                m_mappings.Remove(path);
            }
        }

        /// <summary>
        /// The number of commits in the repository's log.
        /// </summary>
        internal int Version
        {
            get
            {
                string log = MetadataPath("log");
                return File.Exists(log) ? File.ReadAllLines(log).Length : 0;
            }
        }

        /// <summary>
        /// A full local path of a path the program gives, whose separators may be '\'.
        /// </summary>
        internal static string ToLocal(string path)
        {
            return Path.GetFullPath(path.Replace('\\', Path.DirectorySeparatorChar)).TrimEnd(Path.DirectorySeparatorChar);
        }

        /// <summary>
        /// The path relative to the root ("Tables/dbo.T.sql") of a repository path ("$/Tables/dbo.T.sql");
        /// no path is the root.
        /// </summary>
        internal static string ToRelative(string repositoryPath)
        {
            return (repositoryPath ?? string.Empty).Trim().Replace('\\', '/').TrimStart('$').Trim('/');
        }

        /// <summary>
        /// Where an item of the repository is in the repository folder.
        /// </summary>
        internal string FullPath(string relativePath)
        {
            return Path.Combine(RepositoryFolder, relativePath.Replace('/', Path.DirectorySeparatorChar));
        }

        /// <summary>
        /// A path in the repository's log and labels folder.
        /// </summary>
        internal string MetadataPath(string relativePath)
        {
            return Path.Combine(RepositoryFolder, MetadataFolderName, relativePath.Replace('/', Path.DirectorySeparatorChar));
        }

        /// <summary>
        /// Maps a repository folder to a local folder; no local folder removes its mapping.
        /// </summary>
        internal void SetLocalPath(string relativePath, string localPath)
        {
            if (string.IsNullOrEmpty(localPath))
            {
                m_mappings.Remove(relativePath);
            }
            else
            {
                m_mappings[relativePath] = ToLocal(localPath);
            }
        }

        /// <summary>
        /// The local path of an item: the local folder of the nearest mapped folder above it and
        /// the rest of its path; empty when no folder above it is mapped.
        /// </summary>
        internal string GetLocalPath(string relativePath)
        {
            string folder = relativePath;
            string rest = string.Empty;
            while (true)
            {
                string local;
                if (m_mappings.TryGetValue(folder, out local))
                {
                    return rest.Length == 0 ? local : Path.Combine(local, rest.Replace('/', Path.DirectorySeparatorChar));
                }
                if (folder.Length == 0)
                {
                    return string.Empty;
                }
                int slash = folder.LastIndexOf('/');
                rest = folder.Substring(slash + 1) + (rest.Length == 0 ? string.Empty : "/" + rest);
                folder = slash < 0 ? string.Empty : folder.Substring(0, slash);
            }
        }

        /// <summary>
        /// The repository path relative to the root of a local file, found through the mappings;
        /// null when the file is in no mapped folder.
        /// </summary>
        internal string GetRelativePath(string localFile)
        {
            string full = ToLocal(localFile);
            foreach (KeyValuePair<string, string> mapping in m_mappings.OrderByDescending(m => m.Value.Length))
            {
                if (full.StartsWith(mapping.Value + Path.DirectorySeparatorChar, StringComparison.Ordinal))
                {
                    string rest = full.Substring(mapping.Value.Length + 1).Replace(Path.DirectorySeparatorChar, '/');
                    return mapping.Key.Length == 0 ? rest : mapping.Key + "/" + rest;
                }
            }
            return null;
        }

        /// <summary>
        /// Writes a commit or a label to the repository's log: number, time, user, comment and paths.
        /// </summary>
        internal void Log(string comment, IEnumerable<string> paths)
        {
            Directory.CreateDirectory(MetadataPath(string.Empty));
            string line = string.Join("\t", (Version + 1).ToString(CultureInfo.InvariantCulture), DateTime.UtcNow.ToString("u", CultureInfo.InvariantCulture),
                User, (comment ?? string.Empty).Replace('\t', ' ').Replace('\n', ' ').Replace('\r', ' '), string.Join(" ", paths));
            File.AppendAllText(MetadataPath("log"), line + Environment.NewLine);
        }

        /// <summary>
        /// Copies a folder's files into another folder, leaving out the log and labels folder;
        /// <paramref name="recursive"/> copies its subfolders too, <paramref name="overwrite"/>
        /// replaces files that are there.
        /// </summary>
        internal static void CopyFolder(string from, string to, bool recursive, bool overwrite)
        {
            Directory.CreateDirectory(to);
            foreach (string file in Directory.GetFiles(from))
            {
                string target = Path.Combine(to, Path.GetFileName(file));
                if (overwrite || !File.Exists(target))
                {
                    CopyFile(file, target);
                }
            }
            if (recursive)
            {
                foreach (string folder in Directory.GetDirectories(from).Where(d => Path.GetFileName(d) != MetadataFolderName))
                {
                    CopyFolder(folder, Path.Combine(to, Path.GetFileName(folder)), true, overwrite);
                }
            }
        }

        /// <summary>
        /// Copies a file, making its folder and replacing a read-only copy.
        /// </summary>
        internal static void CopyFile(string from, string to)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(to));
            if (File.Exists(to))
            {
                File.SetAttributes(to, FileAttributes.Normal);
            }
            File.Copy(from, to, true);
        }
    }

    /// <summary>
    /// The changes of local files gathered for the next commit into the folder repository.
    /// </summary>
    public class FolderChangeSet : ISourceControlChangeSet
    {
        private readonly FolderDriver m_driver;
        private readonly List<KeyValuePair<string, CommitChangeType>> m_changes = new List<KeyValuePair<string, CommitChangeType>>();

        /// <summary>
        /// Creates the change set of a logged-in driver.
        /// </summary>
        public FolderChangeSet(FolderDriver driver)
        {
            m_driver = driver;
        }

        /// <inheritdoc/>
        public ISourceControlResponse AddChangeForCommit(string localFile, CommitChangeType changeType)
        {
            if (m_driver.GetRelativePath(localFile) == null)
            {
                return new FolderResponse(string.Format(CultureInfo.CurrentCulture, "'{0}' is in no folder got from the repository.", localFile), true);
            }
            if (changeType != CommitChangeType.Delete && !File.Exists(FolderDriver.ToLocal(localFile)))
            {
                return new FolderResponse(string.Format(CultureInfo.CurrentCulture, "'{0}' does not exist.", localFile), true);
            }
            m_changes.Add(new KeyValuePair<string, CommitChangeType>(localFile, changeType));
            return new FolderResponse();
        }

        /// <summary>
        /// Copies the added and updated files of the working folder into the repository folder,
        /// deletes the deleted ones there and logs the commit with its comment. The repository is
        /// the folder itself, so <paramref name="push"/> has nothing more to send.
        /// </summary>
        public ISourceControlResponse CommitChanges(string workingFolder, string comment, bool push)
        {
            string folder = FolderDriver.ToLocal(workingFolder) + Path.DirectorySeparatorChar;
            List<KeyValuePair<string, CommitChangeType>> changes = m_changes.Where(c => FolderDriver.ToLocal(c.Key).StartsWith(folder, StringComparison.Ordinal)).ToList();
            if (changes.Count == 0)
            {
                return new FolderResponse("Nothing to commit", true);
            }
            FolderResponse response = new FolderResponse();
            List<string> committed = new List<string>();
            foreach (KeyValuePair<string, CommitChangeType> change in changes)
            {
                string path = m_driver.GetRelativePath(change.Key);
                string target = m_driver.FullPath(path);
                if (change.Value == CommitChangeType.Delete)
                {
                    if (File.Exists(target))
                    {
                        File.SetAttributes(target, FileAttributes.Normal);
                        File.Delete(target);
                    }
                }
                else
                {
                    FolderDriver.CopyFile(FolderDriver.ToLocal(change.Key), target);
                }
                committed.Add("$/" + path);
                response.Add(string.Format(CultureInfo.CurrentCulture, "{0} $/{1}", change.Value, path), false);
                m_changes.Remove(change);
            }
            m_driver.Log(comment, committed);
            return response;
        }
    }
}
