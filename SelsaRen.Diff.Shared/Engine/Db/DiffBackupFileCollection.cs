using System;
using System.Collections.Generic;
using SelsaRen.Engine;
using System.Globalization;
using System.Xml;

namespace SelsaRen.Diff.Shared.Engine.Db
{
    /// <summary>
    /// Represent a collection of backup files.
    /// </summary>
    public class DiffBackupFileCollection : BackupFileCollection
    {
        //Alerter for each item added
        public AddItem OnAddItem;

        /// <summary>
        /// Factory method
        /// </summary>
        /// <param name="filePath">Path to backup file</param>
        /// <returns>Object of type DiffBackupFile</returns>
        protected override IBackupFile CreateItem(string filePath)
        {
            // The callback runs before the file object exists. It receives only the path.
            if(OnAddItem != null)
            {
                OnAddItem(filePath);
            }
            return new DiffBackupFile(filePath, this);
        }

        /// <summary>
        /// Creates copy of this collection
        /// </summary>
        /// <returns>BackupFileCollection</returns>
        public override BackupFileCollection Clone()
        {
            DiffBackupFileCollection c = new DiffBackupFileCollection();
            Copy(c);
            return c;
        }

        /// <summary>
        /// Stores updates of parameters of this collection into argument (another) collection
        /// </summary>
        /// <param name="another">BackupFileCollection</param>
        public void Copy(BackupFileCollection another)
        {
            base.Copy(another);
        }

        /// <summary>
        /// Gets backup items as array of IBackup to be used in comparison
        /// </summary>
        /// <returns>Collection of IBackup items</returns>
        public IBackup[] GetBackups()
        {
            List<IBackup> lst = new List<IBackup>();

            DiffBackupsetInfo info = GetSelectedBackupset();
            if(info != null)
            {
                lst.Add(info.Backup);

                // A differential set also needs its corresponding backup, which is added second.
                // It is skipped when that backup cannot be found.
                if(info.Backup.Type == BackupType.Differential)
                {
                    IBackup backup = info.GetCorrespondingBackup();
                    if(backup != null)
                    {
                        lst.Add(backup);
                    }
                }
            }

            return GetBackupsAsList().ToArray();
        }

        /// <summary>
        /// Gets backup items as List of IBackup to be used in comparison
        /// </summary>
        /// <returns>Collection of IBackup items</returns>
        public List<IBackup> GetBackupsAsList()
        {
            // Holds no items when no set is selected. Otherwise the selected backup is first, with
            // at most one extra backup.
            List<IBackup> lst = new List<IBackup>();

            DiffBackupsetInfo info = GetSelectedBackupset();
            if(info != null)
            {
                lst.Add(info.Backup);

                if(info.Backup.Type == BackupType.Differential)
                {
                    IBackup backup = info.GetCorrespondingBackup();
                    if(backup != null)
                    {
                        lst.Add(backup);
                    }
                }
            }

            return lst;
        }

        /// <summary>
        /// Gets string representation of selected backup files.
        /// </summary>
        /// <returns>XML string</returns>
        public string GetXmlString()
        {
            XmlDocument doc = new XmlDocument();
            XmlElement elm = doc.CreateElement("Backupset");
            doc.AppendChild(elm);

            DiffBackupsetInfo sbs = GetSelectedBackupset();
            if(sbs != null)
            {
                XmlElement jt = doc.CreateElement("SelectedBackupset");
                elm.AppendChild(jt);

                XmlElement child = doc.CreateElement("Server");
                child.InnerText = sbs.ServerName;
                jt.AppendChild(child);

                child = doc.CreateElement("Database");
                child.InnerText = sbs.DatabaseName;
                jt.AppendChild(child);

                child = doc.CreateElement("Date");
                // The invariant culture keeps the date text readable by the invariant parse in
                // LoadFromXmlString, whatever the current culture is.
                child.InnerText = sbs.Date.ToString(CultureInfo.InvariantCulture);
                jt.AppendChild(child);

                child = doc.CreateElement("BackupType");
                child.InnerText = sbs.BackupType;
                jt.AppendChild(child);

                child = doc.CreateElement("FilePath");
                child.InnerText = sbs.FilePath;
                jt.AppendChild(child);
            }

            XmlElement files = doc.CreateElement("Files");
            doc.DocumentElement.AppendChild(files);

            foreach(IBackupFile bf in this)
            {
                XmlElement o = doc.CreateElement("File");
                o.InnerText = bf.FilePath;
                files.AppendChild(o);
            }

            // The root is Backupset, holding an optional SelectedBackupset and then Files.
            // LoadFromXmlString reads both of these nodes.
            return doc.DocumentElement.OuterXml;
        }

        /// <summary>
        /// Loads previously saved (serialized) backup files.
        /// </summary>
        /// <param name="xml">XML string</param>
        /// <returns>List of files</returns>
        public List<string> LoadFromXmlString(string xml)
        {
            // Any existing files are removed before restoring, so the result holds only what the
            // XML lists.
            this.Clear();
            var doc = new XmlDocument();
            // Malformed XML throws from here, after the collection has already been cleared.
            doc.LoadXml(xml);
            XmlNode fl = doc.DocumentElement.SelectSingleNode("Files");
            var list = new List<string>();

            if(fl != null)
            {
                foreach(XmlNode node in fl.ChildNodes)
                {
                    this.Add(node.InnerText);
                    list.Add(node.InnerText);
                }
            }

            XmlNode jt = doc.DocumentElement.SelectSingleNode("SelectedBackupset");
            if(jt != null)
            {
                string serverName;
                string databaseName;
                DateTime date;
                string bt;
                string fp;

                // A missing element, or a date that cannot be parsed, drops the saved selection
                // but keeps the restored file list.
                try
                {
                    serverName = jt.SelectSingleNode("Server").InnerText;
                    databaseName = jt.SelectSingleNode("Database").InnerText;
                    string d = jt.SelectSingleNode("Date").InnerText;
                    date = DateTime.Parse(d, CultureInfo.InvariantCulture);
                    bt = jt.SelectSingleNode("BackupType").InnerText;
                    fp = jt.SelectSingleNode("FilePath").InnerText;
                }
                    //Parameter is null
                catch(ArgumentNullException)
                {
                    return list;
                }
                    //Unable to parse result date value
                catch(FormatException)
                {
                    return list;
                }
                    //Err. Reading value
                catch(NullReferenceException)
                {
                    return list;
                }

                // The selection key applies only if the saved file path is still among the
                // restored files. It is resolved when that file is first read.
                DiffBackupFile bf = this[fp] as DiffBackupFile;
                if(bf != null)
                {
                    bf.SetSelectionKey(serverName, databaseName, date, bt);
                }
            }

            return list;
        }

        /// <summary>
        /// Gets server name of selected backupset
        /// </summary>
        public string ServerName
        {
            get
            {
                // Returns the first non-empty name. An unloaded file contributes its pending key's
                // name without being read.
                foreach(DiffBackupFile bf in this)
                {
                    string sname = bf.SelectedServerName;
                    if(!string.IsNullOrEmpty(sname))
                    {
                        return sname;
                    }
                }

                return "";
            }
        }

        /// <summary>
        /// Gets db name backupset
        /// </summary>
        public string DatabaseName
        {
            get
            {
                foreach(DiffBackupFile bf in this)
                {
                    string dname = bf.SelectedDatabaseName;
                    if(!string.IsNullOrEmpty(dname))
                    {
                        return dname;
                    }
                }

                return "";
            }
        }

        /// <summary>
        /// Gets whether can add mutiple bs from file
        /// </summary>
        public override bool AllowMultipleBackupsetSelection
        {
            get
            {
                // Only one backup set can be selected across the whole collection.
                return false;
            }
        }

        /// <summary>
        /// Gets selected backupset
        /// </summary>
        /// <returns>DiffBackupsetInfo object</returns>
        private DiffBackupsetInfo GetSelectedBackupset()
        {
            // The first selected set, in collection order, wins. This getter forces every file to
            // be read until it finds one.
            foreach(DiffBackupFile bf in this)
            {
                foreach(DiffBackupsetInfo backupsetInfo in bf.GetBackupsets())
                {
                    if(backupsetInfo.Selected)
                    {
                        return backupsetInfo;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Returns true if two collections are identical
        /// </summary>
        /// <param name="collection">Another collection</param>
        /// <returns>True if identical</returns>
        internal bool IsEqual(DiffBackupFileCollection collection)
        {
            // Files are matched by path and contents, regardless of order. Matches are not paired
            // one-to-one.
            if(this.Count != collection.Count)
            {
                return false;
            }

            foreach(DiffBackupFile file in this)
            {
                bool hasMatch = false;

                foreach(DiffBackupFile another in collection)
                {
                    if(file.IsEqual(another))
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

        /// <summary> Encapsulates Alert(string path) method </summary>
        /// <param name="path">Path to alert</param>
        public delegate void AddItem(string path);
    } // end of DiffBackupFileCollection class
} // end of SelsaRen.Diff.Shared.Engine.Db namespace
