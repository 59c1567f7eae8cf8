/*
 * Keeps a project as an XmlDocument whose data lives under one root element, plus the FileName,
 * IsNew, IsExists and IsDirty flags. Loading runs LoadFromFile, New, DoLoad, LoadFromXml,
 * SetProjectAsXml and CheckProjectDTD, then the subclass's ReadProjectDocument copies the document
 * into its own settings. Saving runs Save and DoSave; GetProjectAsXml stamps Version and AppName
 * and calls FillProjectDocument so the subclass writes its settings back into the document. Backup
 * takes a snapshot of the flags and serialized XML that Unbackup later restores. Subclasses supply
 * the two document methods, the extension and the dialog filter.
 */
using System;
using SelsaRen.Common.Misc;
using SelsaRen.Common.MsSQL;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Schema;

namespace SelsaRen.Diff.Shared.Common
{
    public abstract class Project
    {
        #region INNER DECLARATIONS

        /// <summary>
        /// Snapshot written by Backup and read by Unbackup; xmlContent is empty when the project
        /// did not exist at backup time.
        /// </summary>
        private struct StoredState
        {
            public bool IsNew;
            public bool IsExists;
            public bool IsDirty;
            public String FileName;
            public String xmlContent;
        }

        public delegate void FileActionEvent(String filename);

        #endregion

        public const string CANT_DECRYPT_PASSWORD = @"Cannot decrypt password for {0}.{1} database";

        protected const string XS_LOGON = "Logon";
        protected const string XS_LOGON2 = "Logon2";
        protected const string XS_OPTIONS_PROFILE = "Options";
        public string FileTypeName;

        public abstract string CurrentExt { get; }
        
        public abstract string Filter { get; }

        public abstract void FillProjectDocument();

        public abstract bool ReadProjectDocument(bool firstTime);

        /// <summary>
        /// Every attribute accessor below reads and writes the element returned by xe inside this
        /// document. SetProjectAsXml replaces its content on load and clears it when reading fails.
        /// </summary>
        protected XmlDocument m_doc = new XmlDocument();

        private StoredState m_storedState;

        /// <summary>
        /// Filled the first time RootElementName is read and reused afterwards, so a later change
        /// to ProductName does not change the root name.
        /// </summary>
        private string m_xsCachedProject = string.Empty;

        public Project()
        {
            IsNew = true;
            FileTypeName = "Project";
        }

        public Project(string fileTypeName)
            : this()
        {
            FileTypeName = fileTypeName;
        }

        protected string AppName
        {
            get { return xe.Attributes["Application"].ToString(); }
            set { xe.SetAttribute("Application", value); }
        }

        public string Comments
        {
            // When the attribute is absent, a new unattached attribute supplies an empty Value, so
            // the getter returns "" without changing the document; Name works the same way.
            get { return (xe.Attributes["Comments"] ?? m_doc.CreateAttribute("Comments")).Value; }
            set { xe.SetAttribute("Comments", value); }
        }

        protected string DefaultFileName
        {
            // For example, FileTypeName "Project" with CurrentExt "axds" gives "New Project.axds".
            get { return string.Format("New {0}.{1}", FileTypeName, CurrentExt); }
        }
        public string FileName { get; set; }

        protected string FileNameOnly
        {
            get { return Path.GetFileName(FileName); }
        }

        public bool IsDirty { get; set; }

        public bool IsExists { get; set; }

        public bool IsNew { get; set; }
        
        public string Name
        {
            get { return (xe.Attributes["Name"] ?? m_doc.CreateAttribute("Name")).Value; }
            set { xe.SetAttribute("Name", value); }
        }

        protected virtual string ProductName
        {
            get
            { return ProductInfo.Instance.ProductName; }
        }

        public virtual string ProjectFolder
        {
            // The default ignores assigned values and always reports the process's current
            // directory.
            get { return Environment.CurrentDirectory; }
            set { }
        }

        public string ProjectName
        {
            get
            {
                if (!IsNew)
                    return Path.GetFileName(FileName);
                // A project that has not been loaded or saved is shown as "*" instead of a file
                // name.
                return "*";
            }
        }

        protected virtual string RootElementName
        {
            get
            {
                if (string.IsNullOrEmpty(m_xsCachedProject))
                    m_xsCachedProject = XmlConvert.EncodeName((ProductName + "Project").Replace(" ", string.Empty));

                return m_xsCachedProject;
            }
        }

        protected string Version
        {
            // Unlike Name and Comments, reading this throws when the attribute is missing.
            get { return xe.Attributes["Version"].Value; }
            set { xe.SetAttribute("Version", value); }
        }

        protected XmlElement xe
        {
            get
            {
                // The lookup checks only the document's top-level nodes. If the document already
                // has a root with another name, an element with this name is appended under that
                // root; an empty document gets it as its root.
                XmlElement el;
                el = m_doc[RootElementName];
                if (el != null)
                    return el;
                if (m_doc.DocumentElement != null)
                {
                    m_doc.DocumentElement.AppendChild(m_doc.CreateElement(RootElementName));
                    return m_doc.DocumentElement[RootElementName];
                }

                m_doc.AppendChild(m_doc.CreateElement(RootElementName));
                return m_doc[RootElementName];
            }
        }

        /// <summary>
        /// When the project exists, FillProjectDocument first pushes current settings into the
        /// document so the saved XML matches memory; otherwise only the flags and file name are
        /// kept.
        /// </summary>
        public void Backup()
        {
            m_storedState.IsExists = IsExists;
            m_storedState.IsNew = IsNew;
            m_storedState.IsDirty = IsDirty;
            m_storedState.FileName = FileName;

            StringWriter sr = new StringWriter(new StringBuilder());
            if (IsExists)
            {
                FillProjectDocument();
                m_doc.Save(sr);
                m_storedState.xmlContent = sr.ToString();
            }
            else
            {
                m_storedState.xmlContent = string.Empty;
            }
        }

		public event FileActionEvent FileOpen;
		public event FileActionEvent FileSave;

        /// <summary>
        /// Returns false without touching any state when the file is missing. Otherwise New resets
        /// the name and flags before loading. A parse or read failure surfaces as an exception from
        /// LoadFromXml rather than as false. FileOpen is raised only after success.
        /// </summary>
        public bool LoadFromFile(string fileName)
        {
            if (File.Exists(fileName))
            {
                New();
                if (DoLoad(fileName))
                {
                    FileName = fileName;
					if (FileOpen != null)
						FileOpen(fileName);
                    return true;
                }
            }
            return false;
        }

        public bool LoadFromXml(string projectXml)
        {
            // For example, FileTypeName "Project" gives the prefix "Can't load project. ", which
            // is put before every error text below.
            string errMsg = string.Format("Can't load {0}. ", FileTypeName.ToLower());
            string error;
            try
            {
                error = SetProjectAsXml(projectXml);
            }
            catch (Exception ex)
            {
                // Only the message of the caught exception is carried into the new one.
                throw new Exception(errMsg + ex.Message);
            }

            if (!string.IsNullOrEmpty(error))
            {
                throw new Exception(errMsg + error);
            }
            else
            {
                FileName = FileName;
                IsNew = false;
                IsDirty = false;
                IsExists = true;
                return true;
            }
        }

        /// <summary>
        /// Only the file name and two flags are reset; the XML document and IsDirty keep their
        /// current values.
        /// </summary>
        public virtual void New()
        {
            FileName = DefaultFileName;
            IsNew = true;
            IsExists = false;
        }

        public void Save(string fileName)
        {
            // A missing target directory is created first. The flags change only after DoSave
            // returns, so a failed write leaves the project marked as before and FileSave is not
            // raised.
            FileInfo fi = new FileInfo(fileName);
            if (!fi.Directory.Exists)
            {
                fi.Directory.Create();
            }

            String absName = fi.FullName;
            DoSave(absName);
            FileName = absName;
            IsNew = false;
            IsDirty = false;
            IsExists = true;

			if (FileSave != null)
				FileSave(absName);
        }

        public void Unbackup()
        {
            // LoadFromXml is skipped for a snapshot of a non-existent project. The flags are then
            // overwritten from the snapshot because loading sets its own values. Without an
            // earlier Backup, the snapshot holds defaults: IsExists false and FileName null.
            if (m_storedState.IsExists)
            {
                LoadFromXml(m_storedState.xmlContent);
            }
            IsExists = m_storedState.IsExists;
            IsNew = m_storedState.IsNew;
            IsDirty = m_storedState.IsDirty;
            FileName = m_storedState.FileName;

        }

        /// <summary>
        /// Reads the whole text once with DTD validation. An error-severity event makes
        /// ValidationHandler throw, and that or any parse exception is caught and turned into
        /// false; warnings are ignored.
        /// </summary>
        protected bool CheckProjectDTD(string projectAsXml)
        {
            XmlTextReader tr = new XmlTextReader(new StringReader(projectAsXml));
            tr.XmlResolver = null;
            XmlReaderSettings settings = new XmlReaderSettings();
            settings.ValidationType = ValidationType.DTD;
            settings.ValidationEventHandler += new ValidationEventHandler(ValidationHandler);
            XmlReader reader = XmlReader.Create(tr, settings);

            try
            {
                do { } while (reader.Read());
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        protected virtual bool DoLoad(string fileName)
        {
            return LoadFromXml(File.ReadAllText(fileName));
        }

        protected virtual void DoSave(string fileName)
        {
            // Called only for its side effects on the document; the returned string is not used
            // because the whole document is formatted and written, in UTF-16.
            GetProjectAsXml();

            File.WriteAllText(fileName, Engine.Helper.XmlHelper.GetFormattedXml(m_doc), Encoding.Unicode);
        }

        protected virtual string GetProjectAsXml()
        {
            Version = ProductInfo.Instance.Version.ToString();
            AppName = ProductName;
            FillProjectDocument();

            // Only the root project element is returned, not any enclosing document element.
            return xe.OuterXml;
        }

        protected XmlElement GetXmlElement(String s)
        {
            return GetXmlElement(xe, s);
        }

        /// <summary>
        /// Get-or-create for a direct child element of RootElement; deeper descendants with the
        /// same name are not found.
        /// </summary>
        protected XmlElement GetXmlElement(XmlElement RootElement, String s)
        {
            XmlElement el;
            el = RootElement[s];
            if (el != null)
                return el;

            RootElement.AppendChild(m_doc.CreateElement(s));
            return RootElement[s];
        }

        protected virtual string SetProjectAsXml(string value)
        {
            // The structure check runs before LoadXml, so rejected text leaves the current
            // document untouched. An empty string return means success.
            if (!CheckProjectDTD(value))
                return "Wrong project structure.";
            m_doc.LoadXml(value);
            try
            {
                return ReadProjectDocument(true) ? string.Empty : "Error while reading configuration from the project.";
            }
            catch (Exception ex)
            {
                // The half-read document is cleared only when ReadProjectDocument throws; a false
                // return keeps the loaded XML.
                m_doc.RemoveAll();
                return ex.Message;
            }

        }

        protected void ValidationHandler(object sender, ValidationEventArgs args)
        {
            // Throwing here aborts the read loop in CheckProjectDTD, which then reports false.
            if (args.Severity == XmlSeverityType.Error)
                throw new Exception("Invalid project format");
        }
    }
}
