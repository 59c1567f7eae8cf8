/*
 * Represents one backup file whose backupsets are read on first demand, holding a pending
 * selection until then. A SelectionKey set beforehand picks a backupset by identity, by id or
 * name, or as the first or last one. That key is applied while LoadBackupSets walks the engine's
 * backup source, and the load leaves at most one backupset selected. Members that need the list
 * (ErrorStatus, IsValid, BackupsetInfoList, GetBackupsets) load it through EnsureLoaded.
 * SelectedServerName and SelectedDatabaseName do not load it and answer from the pending key
 * instead. A missing file, an empty source or an EngineException is stored as an error message
 * rather than thrown.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using SelsaRen.Engine;

namespace SelsaRen.Diff.Shared.Engine.Db
{
    /// <summary>
    /// File containing a number of backupsets.
    /// </summary>
    public class DiffBackupFile : IBackupFile
    {
        /// <summary>Backup file's collection (parent)</summary>
        private readonly BackupFileCollection m_parent;
        
        /// <summary> Backup file path</summary>
        private readonly string m_filePath;

        /// <summary>
        /// If file is not yet loaded then this is key used for selection
        /// </summary>
        private SelectionKey m_selectionKey;

        /// <summary>
        /// Backupsets in this file
        /// </summary>
        private List<IBackupsetInfo> m_lst;

        /// <summary> Status of reading backup file </summary>
        private string m_errorStatus;

        /// <summary> Initializes a new instance of the DiffBackupFile class. </summary>
        /// <param name="filePath">Path to backup file.</param>
        /// <param name="p">Collection (parent)</param>
        public DiffBackupFile(string filePath, BackupFileCollection p)
        {
            m_filePath = filePath;
            m_parent = p;
        }

        /// <summary> Gets server name of selected backupset. </summary>
        public string SelectedServerName
        {
            // Reading this does not load the file: before loading it reports the pending key's
            // server name, and after loading the selected backupset's, or an empty string if none
            // is selected.
            get
            {
                if(IsLoaded)
                {
                    foreach(var backupset in GetBackupsets())
                    {
                        if(backupset.Selected)
                        {
                            return backupset.ServerName;
                        }
                    }
                }
                else
                {
                    return m_selectionKey.ServerName;
                }
                return string.Empty;
            }
        }

        /// <summary> Gets database name of selected backupset. </summary>
        public string SelectedDatabaseName
        {
            // Works like SelectedServerName: it answers from the pending key until the file is
            // loaded, then from the selected backupset, or gives an empty string when nothing is
            // selected.
            get
            {
                if(IsLoaded)
                {
                    foreach(var backupset in GetBackupsets())
                    {
                        if(backupset.Selected)
                        {
                            return backupset.DatabaseName;
                        }
                    }
                }
                else
                {
                    return m_selectionKey.DatabaseName;
                }
                return string.Empty;
            }
        }

        /// <summary> Returns true if actual backupset is selected. </summary>
        public bool Selected
        {
            // An unloaded file reports false even when a selection key is pending, because the key
            // only becomes a selected backupset during loading.
            get
            {
                if(IsLoaded)
                {
                    foreach(var backupset in GetBackupsets())
                    {
                        if(backupset.Selected)
                        {
                            return true;
                        }
                    }
                }
                return false;
            }
        }

        /// <summary> Gets path to file. </summary>
        public string FilePath
        {
            get
            {
                return m_filePath;
            }
        }

        /// <summary> Gets error status. Used for reading backup files. </summary>
        public string ErrorStatus
        {
            // Forces a load, so the message reflects the single load attempt; null or empty means
            // no error was recorded.
            get
            {
                EnsureLoaded();
                return m_errorStatus;
            }
        }

        /// <summary> Gets whether is file is valid. Reading backup files. </summary>
        public bool IsValid
        {
            // Forces a load; a file counts as valid when no error text was stored, so a file with
            // zero backupsets is invalid because loading records an error for it.
            get
            {
                EnsureLoaded();
                return string.IsNullOrEmpty(m_errorStatus);
            }
        }

        /// <summary> Gets whether file is loaded. </summary>
        public bool IsLoaded
        {
            // True once EnsureLoaded has created the list, even if reading then failed, so a
            // failed file stays loaded and is not read again.
            get
            {
                return m_lst != null;
            }
        }

        /// <summary> Gets parent for this file;</summary>
        public BackupFileCollection Parent
        {
            get
            {
                return m_parent;
            }
        }

        /// <summary> Gets list of backupsets. </summary>
        public List<IBackupsetInfo> BackupsetInfoList
        {
            // Returns the live list, so changes made through it affect this file; GetBackupsets
            // returns a copy instead.
            get
            {
                EnsureLoaded();
                return m_lst;
            }
        }

        /// <summary> Gets collection of available backupsets in this BackupFile.. </summary>
        /// <returns>And array of backupsets</returns>
        public IBackupsetInfo[] GetBackupsets()
        {
            // ToArray gives a snapshot, so callers may iterate while selection flags change, but
            // adding or removing items has no effect here.
            EnsureLoaded();
            return m_lst.ToArray();
        }

        /// <summary>
        /// Creates copy of this backup file
        /// </summary>
        /// <param name="c">Collection (parent)</param>
        /// <returns>Copy of this backup file</returns>
        public IBackupFile CopyTo(BackupFileCollection c)
        {
            // The copy points at the new collection, so the file's items report the new parent.
            DiffBackupFile file = new DiffBackupFile(m_filePath, c);
            if(m_lst == null)
            {
                // An unloaded file has no list or error to copy, so only the pending selection
                // carries over and the copy loads the file itself when first needed.
                file.m_selectionKey = m_selectionKey;
            }
            else
            {
                file.m_lst = new List<IBackupsetInfo>();

                // Each item is cloned with the new file as its owner, so selection flags in the
                // copy are independent of this file's; the cast holds because loading only adds
                // DiffBackupsetInfo items.
                foreach(DiffBackupsetInfo backupsetInfo in m_lst)
                {
                    file.m_lst.Add((IBackupsetInfo)backupsetInfo.Clone(file));
                }

                file.m_errorStatus = m_errorStatus;
            }
            return file;
        }

        /// <summary>
        /// Sets the selection key
        /// </summary>
        /// <param name="serverName">Server name</param>
        /// <param name="databaseName">Database name</param>
        /// <param name="dt">Backup date</param>
        /// <param name="type">Backup type</param>
        public void SetSelectionKey(string serverName, string databaseName, DateTime dt, string type)
        {
            // A key set after loading has no effect on selection, since the key is only consulted
            // inside LoadBackupSets.
            m_selectionKey = new SelectionKey(serverName, databaseName, dt, type);
        }

        /// <summary>
        /// Sets the selection key
        /// </summary>
        /// <param name="id">id of backup set</param>
        public void SetSelectionKey(string id)
        {
            // "last" in any letter case selects the final backupset, a null or empty id selects
            // the first, and any other text is matched against each backupset's Id or Name.
            if(string.Equals("last", id, StringComparison.InvariantCultureIgnoreCase))
            {
                m_selectionKey = new SelectionKey(true);
            }
            else
            {
                m_selectionKey = new SelectionKey(id);
            }
        }

        /// <summary>
        /// Returns true if two files are identical
        /// </summary>
        /// <param name="backupFile">Another file</param>
        /// <returns>True if identical</returns>
        internal bool IsEqual(DiffBackupFile backupFile)
        {
            // Forces both files to load; files with different backupset counts or paths (compared
            // ignoring case) are unequal at once.
            if(BackupsetInfoList.Count != backupFile.BackupsetInfoList.Count)
            {
                return false;
            }

            if(String.Compare(FilePath, backupFile.FilePath, StringComparison.OrdinalIgnoreCase) != 0)
            {
                return false;
            }

            // Matching is not one-to-one: with equal counts, a file holding [x, x] equals one
            // holding [x, y] because both x items find the same match.
            foreach(DiffBackupsetInfo info in BackupsetInfoList)
            {
                bool hasMatch = false;
                foreach(DiffBackupsetInfo matchItem in backupFile.BackupsetInfoList)
                {
                    if(info.IsEqual(matchItem))
                    {
                        hasMatch = true;
                        break;
                    }
                }

                if(hasMatch == false)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Reads this backup file
        /// </summary>
        private void EnsureLoaded()
        {
            // The list is created before reading so that IsLoaded turns true and the loop in
            // LoadBackupSets can clear selections in it. As a result, reading is attempted once
            // per instance even if it fails or throws.
            if(m_lst == null)
            {
                m_lst = new List<IBackupsetInfo>();
                LoadBackupSets();
            }
        }

        /// <summary>
        /// Reads list of backupsets
        /// </summary>
        private void LoadBackupSets()
        {
            try
            {
                var files = new[] { m_filePath };

                // A missing file leaves the list empty and records a message that names the path.
                if(!System.IO.File.Exists(m_filePath))
                {
                    m_errorStatus = string.Format("Specified backup file [{0}] not found", m_filePath);
                    return;
                }

                var list = new System.Collections.ObjectModel.ReadOnlyCollection<string>(files);
                // The engine source is built over a one-element read-only list holding just this
                // file's path.
                IBackupSource src = CoreEngineer.CreateBackupSource(list);

                IBackupsetInfo lastBs = null;
                // Stays true unless the source yields at least one backup, so an empty source is
                // reported as an invalid backup file.
                bool allInvalid = true;

                bool isFirst = true;
                foreach(IBackup bs in src)
                {
                    allInvalid = false;
                    
                    DiffBackupsetInfo info = new DiffBackupsetInfo(this, bs, bs.MediaName);
                    
                    // && binds tighter than ||, so a set is chosen either when it is the first one
                    // and the key asks for the first, or when the key matches it.
                    if(isFirst && m_selectionKey.IsFirst || m_selectionKey.IsIdenticalTo(info))
                    {
                        // Earlier selections are cleared so that only the newest match stays
                        // selected.
                        foreach(var item in m_lst)
                        {
                            item.Selected = false;
                        }

                        info.Selected = true;
                        // The default key matches nothing and is neither first nor last, so later
                        // backupsets and the "last" step cannot override this choice.
                        m_selectionKey = new SelectionKey();
                    }

                    m_lst.Add(info);

                    lastBs = info;
                    isFirst = false;
                }

                // Runs after enumeration because the last backupset is only known then; for
                // example, with three sets and the key "last", the third is selected and the first
                // two are cleared.
                if(m_selectionKey.IsLast && lastBs != null)
                {
                    foreach(var item in m_lst)
                    {
                        item.Selected = false;
                    }

                    lastBs.Selected = true;
                    m_selectionKey = new SelectionKey();
                }

                if(allInvalid)
                {
                    m_errorStatus = "This file is not valid backup file.";
                }
            }
            catch(EngineException ex)
            {
                m_errorStatus = ex.Message;
            }
        }

        /// <summary>
        /// Holds one pending selection in one of three forms: server, database, date and type; an
        /// id or name, where an empty id means the first; or the last. Its default value has
        /// m_isValid false, so it matches no backupset and works as the consumed state.
        /// </summary>
        private struct SelectionKey
        {
            private readonly string m_serverName;
            private readonly string m_databaseName;
            private readonly DateTime m_date;
            private readonly string m_type;
            private readonly string m_id;
            private readonly bool m_isFirst;
            private readonly bool m_isLast;
            private readonly bool m_isValid;

            public SelectionKey(string s, string d, DateTime date, string type)
            {
                m_serverName = s;
                m_databaseName = d;
                m_date = date;
                m_type = type;
                m_id = string.Empty;
                m_isFirst = false;
                m_isValid = true;
                m_isLast = false;
            }

            public SelectionKey(string id)
            {
                m_serverName = string.Empty;
                m_databaseName = string.Empty;
                m_date = DateTime.MinValue;
                m_type = string.Empty;
                m_id = id;
                m_isLast = false;

                if(string.IsNullOrEmpty(id))
                {
                    m_isFirst = true;
                }
                else
                {
                    m_isFirst = false;
                }
                m_isValid = true;
            }

            public SelectionKey(bool isLast)
            {
                m_serverName = string.Empty;
                m_databaseName = string.Empty;
                m_date = DateTime.MinValue;
                m_type = string.Empty;
                m_isLast = isLast;
                m_isFirst = false;
                m_id = string.Empty;
                m_isValid = true;
            }

            public bool IsFirst
            {
                get
                {
                    return m_isFirst;
                }
            }

            public string Id
            {
                get
                {
                    return m_id;
                }
            }

            public string ServerName
            {
                get
                {
                    return m_serverName;
                }
            }

            public string DatabaseName
            {
                get
                {
                    return m_databaseName;
                }
            }

            public bool IsLast
            {
                get
                {
                    return m_isLast;
                }
            }

            public bool IsIdenticalTo(IBackupsetInfo bi)
            {
                // The invalid check makes the default key and an unset key match nothing.
                if(bi == null || !m_isValid)
                {
                    return false;
                }

                // A non-empty id takes precedence over the identity fields, and only
                // DiffBackupsetInfo items can match it.
                if(!string.IsNullOrEmpty(m_id))
                {
                    DiffBackupsetInfo info = bi as DiffBackupsetInfo;
                    if(info != null)
                    {
                        // Given the id "3", a backupset matches when its Id converts to "3",
                        // ignoring case, or when its Name is exactly "3" under current-culture
                        // comparison.
                        if(string.Equals(m_id, info.Id.ToString(), StringComparison.InvariantCultureIgnoreCase))
                        {
                            return true;
                        }
                        if(string.Equals(m_id, info.Name, StringComparison.CurrentCulture))
                        {
                            return true;
                        }
                    }

                    return false;
                }

                // identity properties
                if(m_databaseName != bi.DatabaseName)
                {
                    return false;
                }

                if(m_serverName != bi.ServerName)
                {
                    return false;
                }

                if(m_date != bi.Date)
                {
                    return false;
                }

                if(m_type != bi.BackupType)
                {
                    return false;
                }
                return true;
            }
        }
    }
}
