using System;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using SelsaRen.Diff.Options;
using SelsaRen.Diff.Properties;
using SelsaRen.Diff.UI;
using SelsaRen.Common.Misc;
using SelsaRen.Common.Scripting;
using System.Globalization;
using System.Security;
using System.Text;
using SelsaRen.Common.UI;
#if !ALTOVA
using SelsaRen.Common.SC;
using SelsaRen.Common.UI.Forms;
using SelsaRen.Diff.SourceControl;
using SelsaRen.Diff.Engine;
#endif
using SelsaRen.Diff.Engine.Db;
using SelsaRen.Diff.Engine.Db.CatalogObjects;
using SelsaRen.Diff.Engine.Helper;
using SelsaRen.Diff.Engine.Options;
using SelsaRen.Diff.Engine.SourceControls;
using SelsaRen.Diff.Engine.SSIS;

namespace SelsaRen.Diff.Common
{
    public class DiffProject : DiffProjectBase, IDisposable
    {
        public const string StructureProjectExtension = "axds";

        internal static class Keys // to avoid mishappening typo when reading keys
        {
            public const string Profile = "Profile"; // used in older projects before TFS8440
            public const string ProfileOld = "CheckedProfile";
            public const string UsingFilters = "UsingFilters";
            public const string ObjectTypesToLoad = "ObjectTypesToLoad";
            public const string OwnerMapping = "OwnerMapping";
            public const string OwnerFilter = "OwnerFilter";
            public const string SynchronizationWizard = "SynchronizationWizard";
            public const string SynchronizationWizardOld = "SyncWizard";
            public const string ReportOptions = "ReportOptions";
            public const string ObjectsPatterns = "ObjectPatterns";
            public const string SyncDirection = "ComparisonDirection";
            public const string AppVersion = "AppVersion";
            public const string xsPackageLogon = "PackageLogon";
            public const string xsPackageLogon2 = "PackageLogon2";
            public const string PackageProjectAttribute = "IsPackageProject";
        }
        const string VERSION = "Version";
        public const string CURRENT_VERSION = "2";
        public const string NEW_VERSION = "3";

        internal bool IsSqlServerProject
        {
            get
            {
                return xe.Attributes[Keys.PackageProjectAttribute] == null ||
                    xe.Attributes[Keys.PackageProjectAttribute].Value.Equals("0");
            }
            set
            {
                xe.SetAttribute(Keys.PackageProjectAttribute, value ? "0" : "1");
            }
        }

        protected override string ProductName
        {
            get { return "AlneTor"; }
        }

        static string ProjectFilterStruct = string.Format(CultureInfo.CurrentCulture, strings.ProjectFilterStruct, StructureProjectExtension);

        string projectFolder;

        public override string ProjectFolder
        {
            get { return projectFolder; }
            set { projectFolder = value; }
        }

        bool m_ignoreObjectSelection;
        public bool IgnoreObjectSelection
        {
            get { return m_ignoreObjectSelection; }
            set { m_ignoreObjectSelection = value; }
        }
        public DiffProject():base()
        {
        }

        public DiffProject Clone()
        {
            var ret = new DiffProject();
            ret.SetProjectAsXml(GetProjectAsXml());
            return ret;
        }

        public static string GetProjectFilter()
        {
            return ProjectFilterStruct;
        }

        public override string CurrentExt
        {
            get
            {
                return "axds";
            }
        }

        private readonly SynchronizationWizardOptions synchronizationWizardOptions = new SynchronizationWizardOptions();
        public SynchronizationWizardOptions SynchronizationWizardOptions
        {
            get { return synchronizationWizardOptions; }
        }

        private ReportOptions reportOptions = new ReportOptions();
        public ReportOptions ReportSettings
        {
            get { return reportOptions; }
        }

        private string Options
        {
            get { return GetXmlElement("Options").InnerXml; }
            set { GetXmlElement("Options").InnerXml = value; }
        }

        public DateTime Processed
        {
            get
            {
                DateTime res = DateTime.MinValue;
                try
                {
                    res = DateTime.ParseExact(ProcessedAsString, "G",
                        CultureInfo.InvariantCulture);
                }
                catch
                {
                    try
                    {
                        res = DateTime.Parse(ProcessedAsString);
                    }
                    catch (ArgumentException) { }
                    catch (FormatException) { }
                }
                return res;
            }
            set { ProcessedAsString = value.ToString(CultureInfo.InvariantCulture); }
        }

        public string ProcessedAsString
        {
            get { return (xe.Attributes["Processed"] ?? doc.CreateAttribute("Processed")).Value; }
            set { xe.SetAttribute("Processed", value); }
        }

        private string LogonInfo
        {
            get { return GetXmlElement("Logon").InnerXml; }
            set { GetXmlElement("Logon").InnerXml = value; }
        }

        private string LogonInfo2
        {
            get { return GetXmlElement("Logon2").InnerXml; }
            set { GetXmlElement("Logon2").InnerXml = value; }
        }

        private string PackageLogonInfo
        {
            get { return GetXmlElement("PackageLogon").InnerXml; }
            set { GetXmlElement("PackageLogon").InnerXml = value; }
        }

        private string PackageLogonInfo2
        {
            get { return GetXmlElement("PackageLogon2").InnerXml; }
            set { GetXmlElement("PackageLogon2").InnerXml = value; }
        }

        private string ObjectTypesToLoad
        {
            get { return GetXmlElement(Profile, "ObjectTypesToLoad").InnerXml; }
            set
            {
                var nd = GetXmlElement(Profile, "ObjectTypesToLoad");
                Profile.PrependChild(nd);
                GetXmlElement(Profile, "ObjectTypesToLoad").InnerXml = Environment.NewLine + value;
            }
        }

        public XmlElement Profile
        {
            get
            {
                XmlElement profile = GetXmlElement(Keys.Profile);
                profile.SetAttribute(VERSION, NEW_VERSION);
                return profile;
            }
            set
            {
                if (value.Name != Keys.Profile && value.Name != Keys.ProfileOld)
                    throw new ProjectException(strings.ProfileHasInvalidFormat);

                XmlElement profile = Profile;
                XmlAttribute version = value.Attributes[VERSION];
                if (version == null)
                {
                    foreach (SqlObjClass c in TP.Catalog.CollectionsByObjectClass.Keys)
                    {
                        XmlElement element = value[c.ToString()];
                        if (element != null)
                        {
                            SetProfileAsXml(c, element.InnerXml);
                            SetUseFilter(c, element.GetAttribute("CompareAll") == "0");
                        }
                    }
                    XmlElement typesToLoad = value[Keys.ObjectTypesToLoad];
                    if (typesToLoad != null)
                        ObjectTypesToLoad = typesToLoad.InnerXml;
                }
                else
                {
                    profile.InnerXml = value.InnerXml;
                }
            }
        }

        public string ProfileAsXml
        {
            get { return Profile.OuterXml; }
            set
            {
                var xmlDoc = new XmlDocument();
                xmlDoc.LoadXml(value);
                Profile = xmlDoc.DocumentElement;
            }
        }

        public void ClearObjectsSelection()
        {
            for (int i = Profile.ChildNodes.Count - 1; i >= 0; i--)
            {
                XmlNode child = Profile.ChildNodes[i];
                XmlAttribute a = child.Attributes["Type"];
                if (a != null)
                {
                    Profile.RemoveChild(child);
                } else if (child.Name == "UsingFilters")
                {
                    Profile.RemoveChild(child);
                };
            };
            foreach (XmlNode child in xe.ChildNodes)
            {
                if (child.Name == "UsingFilters")
                {
                    xe.RemoveChild(child);
                    break;
                };
            };
        }
        
        public string GetCheckedAsXml(SqlObjClass objType)
        {
            if (Profile.ChildNodes != null)
                foreach (XmlNode child in Profile.ChildNodes)
                {
                    XmlAttribute a = child.Attributes["Type"];
                    if (a != null)
                        if (a.Value == ((long)objType).ToString())
                            return child.OuterXml;
                }
            return string.Empty;
        }

        public XmlNode GetCheckedAsXmlNode(SqlObjClass objType)
        {
            if (Profile.ChildNodes != null)
                foreach (XmlNode child in Profile.ChildNodes)
                {
                    XmlAttribute a = child.Attributes["Type"];
                    if (a != null)
                        if (a.Value == ((long)objType).ToString())
                            return child;
                }
            return null;
        }

        public void ClearProfileElements(SqlObjClass objType)
        {
            foreach (XmlNode child in Profile.ChildNodes)
            {
                XmlAttribute a = child.Attributes["Type"];
                if (a != null)
                    if (a.Value == ((long)objType).ToString())
                    {
                        Profile.RemoveChild(child);
                        break;
                    }
            }
        }

        public void SetProfileAsXml(SqlObjClass objType, string checkedAsXml)
        {
            ClearProfileElements(objType);

            if (!string.IsNullOrEmpty(checkedAsXml))
            {
                var xmlDoc = new XmlDocument();
                xmlDoc.LoadXml(checkedAsXml);
                XmlElement res = XmlHelper.GetCopyWithName(doc, xmlDoc.DocumentElement, xmlDoc.DocumentElement.Name);
                Profile.AppendChild(res);
            }
        }

        public void FillCheckedProfile(CoreProject project)
        {
            ICatalog ct = project.Catalog;
            FillObjectTypesToLoad(project);
            FillUseFilters(project);
            foreach (SqlObjClass c in ct.CollectionsByObjectClass.Keys)
            {
                var objs = (IMatchedObjectsCollection)ct.CollectionsByObjectClass[c];
				if (objs.Loaded || c == SqlObjClass.Constraint)
					SetProfileAsXml(c, objs.CheckedAsXml);
            }
        }

        /// <summary>
        /// returns the checked selection of the loaded object collections as XML
        /// </summary>
        /// <param name="project">source project</param>
        /// <returns>checked selection as XML</returns>
        public string GetObjectSelection(CoreProject project)
        {
            var sb = new StringBuilder();
            ICatalog ct = project.Catalog;
            foreach (SqlObjClass c in ct.CollectionsByObjectClass.Keys)
            {
                var objs = (IMatchedObjectsCollection)ct.CollectionsByObjectClass[c];
                if (objs.Loaded)
					sb.AppendLine(objs.CheckedAsXml);
            }
            return sb.ToString();
        }

        public void SetObjectSelection(string selection)
        {
            if (selection == null) return;
            var dc = new XmlDocument();
            XmlElement ndTemp = dc.CreateElement("temp");
            ndTemp.InnerXml = selection;
            foreach (XmlNode nd in ndTemp.ChildNodes)
            {
                if (nd is XmlElement && (nd as XmlElement).HasAttribute("Type"))
                {
                    var oc = (SqlObjClass)Convert.ToUInt64(nd.Attributes["Type"].Value);
                    SetProfileAsXml(oc, nd.OuterXml);
                }
            }
        }
        #region Datasource

        public DbTypeToFileNameMap GetMapDbTypeToFileName(int mapIndex)
        {
            if (mapIndex != 1 && mapIndex != 2)
                return null;
            
            var mp = ScriptFolderInfo.CreateDbTypeToFileNameMap();
            XmlElement el = GetXmlElement(xe, "MapDbTypeToFileName" + mapIndex);
            foreach (XmlNode pc in el.ChildNodes)
            {
                XmlAttribute attribute = pc.Attributes["Type"];
                if (attribute != null && !string.IsNullOrEmpty(attribute.Value))
                {
                    DbTypeToFileNameMapItem map = mp[attribute.Value];
                    if (map != null)
                    {
                        if (pc.Attributes["WriteToSubfolder"] != null)
                            map.WriteToSubfolder = string.Compare(pc.Attributes["WriteToSubfolder"].Value, "1", StringComparison.Ordinal) == 0;
                        if (pc.Attributes["FileName"] != null)
                            map.FileName = pc.Attributes["FileName"].Value;
                        if (pc.Attributes["Extension"] != null)
                            map.Extension = pc.Attributes["Extension"].Value;
                        if (pc.Attributes["Folder"] != null)
                            map.Folder = pc.Attributes["Folder"].Value;
                        if (pc.Attributes["IsIncluded"] != null)
                            map.IsIncluded = string.Compare(pc.Attributes["IsIncluded"].Value, "1", StringComparison.Ordinal) == 0;
                        else
                            map.IsIncluded = true;
                    }
                }
            }
            return mp;
        }

        public void SetMapDbTypeToFileName(int mapIndex, DbTypeToFileNameMap map)
        {
            if ((mapIndex != 1 && mapIndex != 2) || map == null)
                return;

            var el = GetXmlElement(xe, "MapDbTypeToFileName" + mapIndex);
            var sb = new StringBuilder("");
            foreach (DbTypeToFileNameMapItem p in map.Map)
            {
                sb.AppendFormat("\t<Item Type=\"{0}\" WriteToSubfolder=\"{1}\" FileName=\"{2}\" Extension=\"{3}\" Folder=\"{4}\" IsIncluded=\"{5}\" />\r\n",
                    p.Type, p.WriteToSubfolder ? "1" : "0", SecurityElement.Escape(p.FileName),
                    SecurityElement.Escape(p.Extension), SecurityElement.Escape(p.Folder), p.IsIncluded ? "1" : "0");
            }
            el.InnerXml = sb.ToString();
        }

        #endregion

        public DbTypeToFileNameMap MapDbTypeToFileName1
        {
            get { return GetMapDbTypeToFileName(1); }
            set { SetMapDbTypeToFileName(1, value); }
        }

        public DbTypeToFileNameMap MapDbTypeToFileName2
        {
            get { return GetMapDbTypeToFileName(2); }
            set { SetMapDbTypeToFileName(2, value); }
        }

        public void ApplyProfile(CoreProject project)
        {
            ApplyLoadingObjects(project);
            ICatalog ct = project.Catalog;
            foreach (SqlObjClass c in ct.CollectionsByObjectClass.Keys)
            {
                var objs = (IMatchedObjectsCollection)ct.CollectionsByObjectClass[c];
                objs.UpdateSelection(GetCheckedAsXml(c), project.Options.IgnoreNewObjects, project.Options.IncludeForSyncBitwise);
            }
        }

        public void ResetCheckStateForEqualObjects(CoreProject project)
        {
            ICatalog ct = project.Catalog;
            foreach (SqlObjClass c in ct.CollectionsByObjectClass.Keys)
            {
                var objs = (IMatchedObjectsCollection)ct.CollectionsByObjectClass[c];
                foreach (IMatchedObject obj in objs)
                {
                    if (obj.Compared && obj.Equal)
                        obj.CheckedForSynchronize = false;
                }
            }
        }

        public void UpdateComparedDate()
        {
            Processed = DateTime.Now;
            if (!IsNew)
            {
                var sp = new SampleProject { SuppressException = true };
                sp.LoadFromFile(FileName);
                sp.Processed = Processed;
                sp.Save(FileName);
            }
        }

        private void ApplyLoadingObjects(CoreProject p)
        {
            try
            {
                p.Options.StructureLoadingObjects.AsXml = ObjectTypesToLoad;

                foreach (IMatchedObjectsCollection objs in p.Catalog.CollectionsByObjectClass.Values)
                {
                    objs.CompareAll = true;
                }

                if (xe["UsingFilters"] != null || Profile["UsingFilters"] != null)
                {
                    foreach (IMatchedObjectsCollection item in p.Catalog.CollectionsByObjectClass.Values)
                    {
                        item.CompareAll = !GetUseFilter(item.ObjectClass);
                    }
                }
                else //there isn't UsingFilters in old structure project
                {
                    foreach (SqlObjClass c in p.Catalog.CollectionsByObjectClass.Keys)
                    {
                        var objs = (IMatchedObjectsCollection)p.Catalog.CollectionsByObjectClass[c];
                        string s = GetCheckedAsXml(c);

                        bool isUsedAttribute = false; //for new Structure project we use CompareAll attribute for check if element will be compared with all objects or only with CheckedAsXml
                        try
                        {
                            XmlNode xmlNode = GetCheckedAsXmlNode(c);
                            if (xmlNode != null)
                            {
                                XmlAttribute compareAll = xmlNode.Attributes["CompareAll"];
                                if (compareAll != null)
                                {
                                    objs.CompareAll = Convert.ToBoolean(Convert.ToInt16(compareAll.Value));
                                    isUsedAttribute = true;
                                }
                            }
                        }
                        catch { }

                        if (!isUsedAttribute)
                            objs.CompareAll = string.IsNullOrEmpty(s);
                    }
                }
            }
            catch (Exception)
            {
                throw new ProjectException(strings.ThisIsNotStructModeProfile);
            }
        }

        #region UseFilters

        public XmlElement UsingFilters
        {
            get { return GetUsingFiltersWithAccommodationToPrevVersion; }
            set { GetUsingFiltersWithAccommodationToPrevVersion.InnerXml = value.InnerXml; }
        }

        private XmlElement GetUsingFiltersWithAccommodationToPrevVersion
        { //accommodation to the change of the format TFS8440
            get
            {
                XmlNode unCatch = null;
                foreach (XmlNode node in xe)
                {
                    if (node.Name == "UsingFilters")
                    {
                        unCatch = node;
                        break;
                    };
                };
                XmlNode remember = null;
                foreach (XmlNode child in Profile.ChildNodes)
                {
                    if (child.Name == "UsingFilters")
                    {
                        remember = child;
                        break;
                    };
                };
                if (unCatch != null)
                {
                    xe.RemoveChild(unCatch);
                    if (remember == null) Profile.AppendChild(unCatch);
                };
                return GetXmlElement(Profile, "UsingFilters");
            }
        }
        
        public string UsingFiltersAsXml
        {
            get
            {
                return UsingFilters.OuterXml;
            }
            set
            {
                var nd = UsingFilters;
                nd.RemoveAllAttributes();
                if (!string.IsNullOrEmpty(value))
                {
                    var xmlDoc = new XmlDocument();
                    xmlDoc.LoadXml(value);
                    foreach (XmlAttribute attribute in xmlDoc.DocumentElement.Attributes)
                        nd.SetAttribute(attribute.Name, attribute.Value);
                }
            }
        }
        public bool GetUseFilter(SqlObjClass objType)
        {
            XmlAttribute attr = UsingFilters.Attributes[objType.ToString()];

            return attr != null && attr.Value == "1";
        }
        internal void SetUseFilter(SqlObjClass objType, bool useFilter)
        {
            UsingFilters.SetAttribute(objType.ToString(), useFilter ? "1" : "0");
        }
        #region public void ApplyUseFilters(CoreProject project)
        /// <summary>
        /// Apply UseFilters section to project
        /// </summary>
        /// <param name="project">project</param>
        public void ApplyUseFilters(CoreProject project)
        {
            foreach (var item in project.Catalog.CollectionsByObjectClass.Values)
            {
                    item.CompareAll = !GetUseFilter(item.ObjectClass);
            }
        }

        #endregion
        #region public void FillUseFilters(CoreProject project)
        /// <summary>
        /// Fill UseFilters section from to project
        /// </summary>
        /// <param name="project">project</param>
        public void FillUseFilters(CoreProject project)
        {
            foreach (var item in project.Catalog.CollectionsByObjectClass.Values)
            {
                    SetUseFilter(item.ObjectClass, !item.CompareAll);
            }
        }

        #endregion
        #endregion UseFilters

        public string OwnerMapping
        {
            get
            {
                return GetXmlElement("OwnerMapping").InnerXml;
            }
            set
            {
                GetXmlElement("OwnerMapping").InnerXml = value;
            }
        }

        public string OwnerFilter
        {
            get
            {
                return GetXmlElement("OwnerFilter").InnerXml;
            }
            set
            {
                GetXmlElement("OwnerFilter").InnerXml = value;
            }
        }

        private string SyncWizardSection
        {
            get
            {
                return GetXmlElement(Keys.SynchronizationWizard).InnerXml;
            }
            set
            {
                GetXmlElement(Keys.SynchronizationWizard).InnerXml = value;
            }
        }

        private string ReportOptionsSection
        {
            get
            {
                return GetXmlElement(Keys.ReportOptions).InnerXml;
            }
            set
            {
                GetXmlElement(Keys.ReportOptions).InnerXml = value;
            }
        }

        private string SyncDirection
        {
            get { return GetXmlElement(Keys.SyncDirection).InnerXml; }
            set { GetXmlElement(Keys.SyncDirection).InnerXml = value; }
        }

        public string AppVersion
        {
            get { return GetXmlElement(Keys.AppVersion).InnerXml; }
            set { GetXmlElement(Keys.AppVersion).InnerXml = value; }
        }

        public XmlElement ObjectPatterns
        {
            get { return GetXmlElement(Keys.ObjectsPatterns); }
            set { GetXmlElement(Keys.ObjectsPatterns).InnerXml = value.InnerXml; }
        }

        CoreProject projectSource;

        public void SetProjectSource(CoreProject project)
        {
            projectSource = project;
        }

        public static string GetNewProjectName(CoreProject tp)
        {
            var db1 = tp.Database1.DatabaseInfo;
            var db2 = tp.Database2.DatabaseInfo;

            var result = new StringBuilder();
            if (string.IsNullOrEmpty(db1.SnapshotFilename))
                result.Append(db1.DatabaseName);
            if (string.IsNullOrEmpty(db2.SnapshotFilename))
            {
                if (result.Length > 0)
                    result.Append('_');
                result.Append(db2.DatabaseName);
            }
            return result.ToString();
        }

        #region Save
        #region private void PrepareToSave(CoreProject project)
        private void PrepareToSave(CoreProject project)
        {
            projectSource = project;
        }

        #endregion

        /// <summary>
        /// Saves current document if project is not new.
        /// Otherwise, suggests to save document with new name.
        /// </summary>
        public void Save(CoreProject project)
        {
            if (IsNew)
            {
                SaveAs(project);
            }
            else
            {
                PrepareToSave(project);
                base.Save(FileName);
            }
        }

        #region public void SaveAs(CoreProject project)
        /// <summary>
        /// Prompts for new name, saves file under new name
        /// </summary>
        public void SaveAs(CoreProject project)
        {
            PrepareToSave(project);
            string fname = DialogHelper.ShowSaveFileDialog(null, GuiStrings.FileSaveProjectAs, Filter, FileName, ProjectFolder);
            if (!string.IsNullOrEmpty(fname))
            {
                fname = AppendExtensionToFileName(fname);
                base.Save(fname);
            }
        }

        private string AppendExtensionToFileName(string fileName)
        {
            if (!fileName.EndsWith(StructureProjectExtension))
            {
                fileName += "." + StructureProjectExtension;
            }
            return fileName;
        }

        #endregion
        #region public void SaveProfile(string profilePath, CoreProject project)
        public void SaveProfile(string profilePath, CoreProject project)
        {
            FillProjectDocument(project);
            if (!string.IsNullOrEmpty(profilePath))
                Structure.WriteScript(profilePath, XmlHelper.GetFormattedXml(Profile));
        }

        #endregion
        #region public void LoadProfile(string profilePath, CoreProject project)
        public void LoadProfile(string profilePath, CoreProject project)
        {
            if (!string.IsNullOrEmpty(profilePath))
            {
                ProfileAsXml = File.ReadAllText(profilePath);
                ApplyProfile(project);
            }
        }

        #endregion
        #endregion
        #region public void FillProjectDocument(CoreProject sourceProject)

        /// <summary>
        /// Fils the project from projec
        /// </summary>
        public void FillProjectDocument(CoreProject sourceProject)
        {
            projectSource = sourceProject;
            FillProjectDocument();
        }

        protected virtual Version GetProductVersion()
        {
            return ProductInfo.Instance.Version;
        }

        /// <summary>
        /// Fills the project document
        /// </summary>
        public override void FillProjectDocument()
        {
            Version = NEW_VERSION;
            AppName = "SelsaRen Diff";
            AppVersion = GetProductVersion().ToString();

            var sourceProject = projectSource;

            LogonInfo = sourceProject.Database1.AsXml;
            LogonInfo2 = sourceProject.Database2.AsXml;

            Options = sourceProject.Options.AsXmlString;

            FillCheckedProfile(sourceProject);

            OwnerMapping = sourceProject.Structure.OwnersMap.AsXml;
            OwnerFilter = sourceProject.Structure.OwnersFilter.AsXml;

            SyncWizardSection = SynchronizationWizardOptions.GetAsXml();
            ReportOptionsSection = ReportSettings.GetAsXml();

            SyncDirection = Convert.ToInt32(sourceProject.ComparisonDirection).ToString();

            if (!IsSqlServerProject)
            {
                PackageLogonInfo = TP.PackageProject.ConnectionMaster.GetXml(true);
                PackageLogonInfo2 = TP.PackageProject.ConnectionTarget.GetXml(false);
            }
        }

        #endregion
        #region public void FillObjectTypesToLoad(Project project)
        /// <summary>
        /// Fill ObjectTypesToLoad section to project
        /// </summary>
        /// <param name="project">project</param>
        public void FillObjectTypesToLoad(CoreProject project)
        {
            ObjectTypesToLoad = project.Options.StructureLoadingObjects.AsXml;
        }
        #endregion

        #region private void AssignDbXml(DatabaseMetadataCatalog db, string session)
        private void AssignDbXml(DatabaseMetadataCatalog db, string session)
        {
            try
            {
                if (Version == CURRENT_VERSION)
                    db.AsXml = session;
                else
                    db.ParseDatabaseInfoXml(session);
            }
            catch (System.Security.Cryptography.CryptographicException)
            {
                var message = string.Format(strings.CantDecryptPasswordFor + Environment.NewLine,
                    db.DatabaseInfo.ServerName, db.DatabaseInfo.DatabaseName);
                MetroMessage.Warning(null, message, MessageBoxButtons.OK);
            }
        }
        #endregion
        #region private bool ReadFromOldProject()
        private bool ReadFromOldProject()
        {
            var oldDiffProject = new DiffProject1();
            if (oldDiffProject.LoadFromXml(doc.DocumentElement.OuterXml))
            {
                synchronizationWizardOptions.SetXml(oldDiffProject.SyncWizard.GetAsXml());
                ProfileAsXml = oldDiffProject.CheckedProfileAsXml;
                FillProjectDocument(TP); // for correct SyncWizard saving
                ProfileAsXml = oldDiffProject.CheckedProfileAsXml; // for object types to load
                // remove deprecated sections
                RemoveSection(Keys.ProfileOld);
                RemoveSection(Keys.SynchronizationWizardOld);

                return true;
            }
            return false;
        }
        #endregion
        private void RemoveSection(string keyName)
        {
            var nd = xe[keyName];
            if (nd != null)
            {
                xe.RemoveChild(nd);
            }
        }

        #region public override bool ReadProjectDocument(bool firstTime)
        public override bool ReadProjectDocument(bool firstTime)
        {
            if (Version != CURRENT_VERSION && Version != NEW_VERSION && !ReadFromOldProject())
            {
                return false;
            }

            try
            {
                if (!firstTime && !IsExists)
                    return false;

                AssignDbXml(TP.Database1, LogonInfo);
                AssignDbXml(TP.Database2, LogonInfo2);
                
                bool ignoreOptions = TP.Options.CommonGeneral.IgnoreOptions;
                TP.Options.AsXmlString = Options;
                TP.Options.CommonGeneral.IgnoreOptions = ignoreOptions;
                TP.Options.DefaultDatabaseNameInited = true;

                TP.Structure.OwnersMap.AsXml = OwnerMapping;
                TP.Structure.OwnersFilter.AsXml = OwnerFilter;

                SynchronizationWizardOptions.SetXml(SyncWizardSection);
                ReportSettings.SetXml(ReportOptionsSection);
                if (!IgnoreObjectSelection)
                {
                    if (xe["UsingFilters"] != null || Profile["UsingFilters"] != null)
                        ApplyUseFilters(TP);
                    ApplyLoadingObjects(TP);
                }
                TP.MapDbTypeToFileName1 = MapDbTypeToFileName1;
                TP.MapDbTypeToFileName2 = MapDbTypeToFileName2;

                if (!IsSqlServerProject)
                {
                    XmlElement nd = GetXmlElement(Keys.xsPackageLogon);
                    if (nd != null)
                    {
                        TP.PackageProject.ConnectionMaster = SSISConnectionFactory.Get(nd);
                        if (TP.PackageProject.ConnectionMaster != null)
                            TP.PackageProject.ConnectionMaster.ParseXml(nd);
                    }

                    nd = GetXmlElement(Keys.xsPackageLogon2);
                    if (nd != null)
                    {
                        TP.PackageProject.ConnectionTarget = SSISConnectionFactory.Get(nd);
                        if (TP.PackageProject.ConnectionTarget != null)
                            TP.PackageProject.ConnectionTarget.ParseXml(nd);
                    }
                }

                try
                {
                    TP.ComparisonDirection = (ComparisonDirection)Convert.ToInt32(SyncDirection);
                }
                catch (FormatException) { }
                catch (OverflowException) { }

                return true;
            }
            catch (Exception)
            {
                throw new ProjectException(strings.WrongProjectStructure);
            }
        }
        #endregion

        public override string Filter
        {
            get { return GetProjectFilter(); }
        }

        public override void New()
        {
            var newLogon = new DiffSession { DatabaseName = string.Empty }; // not connected
            Comments = string.Empty;
            Name = "New Project";

            TP.Database1.DatabaseInfo.Clone(newLogon);
            TP.Database2.DatabaseInfo.Clone(newLogon);
            ObjectPatterns.RemoveAll();
            var sw = new SynchronizationWizardOptions();
            SynchronizationWizardOptions.SetXml(sw.GetAsXml());
            SynchronizationWizardOptions.SetDefaultSyncScriptPath();
            TP.Structure.OwnersFilter.Filter.Clear();
            TP.Structure.OwnersMap.OwnersMap.Clear();
            TP.Structure.OwnersMap.OwnersMap.Clear();
            TP.MapDbTypeToFileName1.InitFrom(Engine.Options.Options.MapDbTypeToFileName);
            TP.MapDbTypeToFileName2.InitFrom(Engine.Options.Options.MapDbTypeToFileName);
            TP.Options.OptionsFromXml(Engine.Options.Options.DefaultOptions.OptionsToXml());
            TP.ComparisonDirection = ComparisonDirection.FromMasterToTarget;
            TP.Options.DefaultDatabaseNameInited = false;
            ClearObjectsSelection();
            base.New();
        }

        public delegate string GenerateProjectName(CoreProject coreProject);

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected void Dispose(bool disposing)
        {
        }

        /// <summary>
        /// Ask for project save, project is considered IsNew
        /// </summary>
        /// <returns>true if project is not dirty or user wants to save or not</returns>
        public DialogResult PromptSaveChanges()
        {
            return PromptSaveChanges(true);
        }

        /// <summary>
        /// Ask for project cancel editing
        /// </summary>
        public DialogResult PromptCancelEditing()
        {
            var result = DialogResult.Cancel;
            if (IsDirty)
                result = MetroMessage.Question(null, "Do you want to cancel project editing?", MessageBoxButtons.YesNo);
            return result;
        }

        /// <summary>
        /// Ask for project save, project is considered IsNew
        /// </summary>
        /// <param name="showCancel">Can prompt be cancelled</param>
        /// <returns>True if Ok or No, false if cancelled</returns>
        public DialogResult PromptSaveChanges(bool showCancel)
        {
            var result = DialogResult.No;
            if (IsDirty)
            {
                var answer = IsExists && !IsNew ? " \"" + FileNameOnly + "\"" : string.Empty;
                result = MetroMessage.Question(null, $"Do you want to save changes to {FileTypeName.ToLower()}{answer}?", showCancel ? MessageBoxButtons.YesNoCancel : MessageBoxButtons.YesNo);
            }
            return result;
        }

        internal XmlDocument Doc
        {
            get
            {
                return doc;
            }
        }

        #region StructureProject Backup/Unbackup
        struct StoredState
        {
            public bool IsExists;
            public bool IsNew;
            public bool IsDirty;
            public string FileName;
            public string xmlContent;
        }
        static StoredState storedState = new StoredState();

        public static void Backup(DiffProject pr)
        {
            storedState.IsExists = pr.IsExists;
            storedState.IsNew = pr.IsNew;
            storedState.IsDirty = pr.IsDirty;
			storedState.FileName = pr.FileName;
            var writer = new StringWriter(new StringBuilder());
            if (pr.IsExists)
            {
                pr.FillProjectDocument();
                pr.Doc.Save(writer);
                storedState.xmlContent = writer.ToString();
            }
            else
            {
                storedState.xmlContent = string.Empty;
            }
        }

        public static void Unbackup(DiffProject pr)
        {
            if (storedState.IsExists)
            {
                pr.LoadFromXml(storedState.xmlContent);
            }
            pr.IsExists = storedState.IsExists;
            pr.IsNew = storedState.IsNew;
            pr.IsDirty = storedState.IsDirty;
			pr.FileName = storedState.FileName;
        }

        #endregion
    }
}
