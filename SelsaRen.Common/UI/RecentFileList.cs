using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Serialization;

namespace SelsaRen.Common.UI
{
    /// <summary>
    /// A file in the list of recently used files.
    /// </summary>
    [Serializable]
    public class RecentFile
    {
        /// <summary>Creates an empty entry (for the serializer).</summary>
        public RecentFile()
        {
        }

        /// <summary>Creates the entry of a file.</summary>
        public RecentFile(string filePath)
        {
            FilePath = filePath;
        }

        /// <summary>The full path of the file.</summary>
        [XmlAttribute]
        public string FilePath { get; set; }

        /// <summary>True when the user pinned the file to the list.</summary>
        [XmlAttribute]
        public bool Pinned { get; set; }
    }

    /// <summary>
    /// The recently used files, the most recent first; saved with the options.
    /// </summary>
    [Serializable]
    public class RecentFileList : IEnumerable<RecentFile>
    {
        private readonly List<RecentFile> m_files = new List<RecentFile>();

        /// <summary>The number of files in the list.</summary>
        public int Count
        {
            get { return m_files.Count; }
        }

        /// <summary>The file at a position (0 is the most recent).</summary>
        public RecentFile this[int index]
        {
            get { return m_files[index]; }
        }

        /// <summary>
        /// Adds an entry at the end (as the serializer reads the list); an entry of a file already
        /// in the list is skipped.
        /// </summary>
        public void Add(RecentFile file)
        {
            if (file != null && IndexOf(file.FilePath) < 0)
            {
                m_files.Add(file);
            }
        }

        /// <summary>
        /// Puts a file at the top of the list as the most recent; a file already in the list moves
        /// there and keeps its pin.
        /// </summary>
        public void AddFirst(string filePath)
        {
            int index = IndexOf(filePath);
            RecentFile file = index < 0 ? new RecentFile(filePath) : m_files[index];
            if (index >= 0)
            {
                m_files.RemoveAt(index);
            }
            m_files.Insert(0, file);
        }

        /// <summary>
        /// Removes a file from the list; false when it was not in it.
        /// </summary>
        public bool Remove(string filePath)
        {
            int index = IndexOf(filePath);
            if (index < 0)
            {
                return false;
            }
            m_files.RemoveAt(index);
            return true;
        }

        /// <summary>
        /// The files, the pinned ones first, each group in the order of the list.
        /// </summary>
        public RecentFile[] GetArraySortedByPin()
        {
            return m_files.Where(f => f.Pinned).Concat(m_files.Where(f => !f.Pinned)).ToArray();
        }

        /// <summary>Goes through the files, the most recent first.</summary>
        public IEnumerator<RecentFile> GetEnumerator()
        {
            return m_files.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        private int IndexOf(string filePath)
        {
            return m_files.FindIndex(f => string.Equals(f.FilePath, filePath, StringComparison.OrdinalIgnoreCase));
        }
    }
}
