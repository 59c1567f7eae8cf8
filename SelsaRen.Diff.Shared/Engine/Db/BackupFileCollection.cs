using System.Collections;
using System.Collections.Generic;

namespace SelsaRen.Diff.Shared.Engine.Db
{
    /// <summary>
    /// A collection of backup files
    /// </summary>
    public abstract class BackupFileCollection : ICollection<IBackupFile>
    {
        /// <summary>
        /// Keys are full file paths compared without regard to case, so "C:\A.bak" and "c:\a.bak"
        /// count as one file.
        /// </summary>
        private readonly Dictionary<string, IBackupFile> m_dic = new Dictionary<string, IBackupFile>(System.StringComparer.OrdinalIgnoreCase);

        protected BackupFileCollection()
        {
        }

        #region ICollection<...>

        /// <summary>
        /// Creates a new backup file ande add it to this collection.
        /// </summary>
        /// <param name="filePath"></param>
        public void Add(string filePath)
        {
            // Normalising through FileInfo makes relative paths and differently written paths
            // resolve to one key. An invalid or empty path throws here, before the collection
            // changes.
            var info = new System.IO.FileInfo(filePath);

            string fileName = info.FullName;

            // A path already present is silently ignored, so AddRange can be given overlapping
            // lists without failing.
            if (m_dic.ContainsKey(fileName))
            {
                return;
            }

            IBackupFile item = CreateItem(fileName);
            // The key is the item's own FilePath, not fileName, so CreateItem must keep the path
            // it was given or later lookups will miss the entry.
            m_dic.Add(item.FilePath, item);
        }

        /// <summary>
        /// Creates new backup files and adds them to this collection.
        /// </summary>
        /// <param name="items"></param>
        public void AddRange(string[] items)
        {
            foreach (string filePath in items)
            {
                Add(filePath);
            }
        }

        /// <summary>
        /// Creates a backup file from a given physical file.
        /// </summary>
        /// <param name="filePath"></param>
        /// <returns></returns>
        protected abstract IBackupFile CreateItem(string filePath);

        /// <summary>
        /// Unlike Add(string), this overload throws ArgumentException on a duplicate path, and it
        /// uses the item's path as given, without normalising it.
        /// </summary>
        public void Add(IBackupFile item)
        {
            if (m_dic.ContainsKey(item.FilePath))
            {
                throw new System.ArgumentException();
            }

            m_dic.Add(item.FilePath, item);
        }

        public void Clear()
        {
            m_dic.Clear();
        }

        public bool Contains(IBackupFile item)
        {
            IBackupFile currentItem;
            // This is true only when the exact same instance is stored under that path; a
            // different object with an equal path counts as absent.
            return m_dic.TryGetValue(item.FilePath, out currentItem) && item == currentItem && m_dic.ContainsKey(item.FilePath);
        }

        public void CopyTo(IBackupFile[] array, int arrayIndex)
        {
            m_dic.Values.CopyTo(array, arrayIndex);
        }

        /// <summary>
        /// Removal goes by path alone, so any item with the same path removes the stored one, even
        /// if it is a different instance.
        /// </summary>
        public bool Remove(IBackupFile item)
        {
            return m_dic.Remove(item.FilePath);
        }

        public int Count
        {
            get { return m_dic.Count; }
        }

        public bool IsReadOnly
        {
            get { return false; }
        }

        IEnumerator<IBackupFile> IEnumerable<IBackupFile>.GetEnumerator()
        {
            // The enumeration order is the dictionary's value order, which is not guaranteed to
            // match the order in which files were added.
            return m_dic.Values.GetEnumerator();
        }

        public IEnumerator GetEnumerator()
        {
            return ((IEnumerable<IBackupFile>)this).GetEnumerator();
        }

        #endregion

        /// <summary>
        /// Clones this collection.
        /// </summary>
        /// <returns></returns>
        public abstract BackupFileCollection Clone();

        /// <summary>
        /// Gets whether users can select more than one backupset per each source at the same time.
        /// </summary>
        public abstract bool AllowMultipleBackupsetSelection { get; }

        /// <summary>
        /// Gets a backup file from it file path. 
        /// </summary>
        /// <param name="fileName"></param>
        /// <returns></returns>
        protected IBackupFile this[string fileName]
        {
            get
            {
                IBackupFile item;
                m_dic.TryGetValue(fileName, out item);
                return item;
            }
        }

        /// <summary>
        /// Clones this collection to a given one.
        /// </summary>
        /// <returns></returns>
        protected void Copy(BackupFileCollection another)
        {
            another.Clear();
            foreach (IBackupFile item in m_dic.Values)
            {
                // Each item is copied into the target through CopyTo(another), so the clones
                // belong to the new collection. The items are written straight to the target's
                // dictionary, which skips the duplicate check in Add.
                another.m_dic.Add(item.FilePath, item.CopyTo(another));
            }
        }
    }
}
