/*
 * Saves and restores the current project format, which is version "1", using named sections of the
 * base project's XML document, and can also save or load the object-selection profile as a
 * standalone file. The fill methods read from CP, which must be set first through PrepareToSave,
 * FillProjectDocument(CoreProject) or the property itself. ReadProjectDocument loads the sections
 * into TP, the shared temporary project. When the document's Version is not "1", it first hands
 * the document to DiffProject0 and rewrites it in the current layout. CheckedProfile holds the
 * object-type loading list as its first child, followed by one element per object class, each
 * identified by a numeric Type attribute. UsingFilters records each class's flag as an attribute
 * set to "1" or "0".
 */
using System;
using System.Globalization;
using System.IO;
using System.Text;
using System.Xml;
using Microsoft.Win32;
using SelsaRen.Diff.Shared.Engine;
using SelsaRen.Diff.Shared.Engine.Db;
using SelsaRen.Diff.Shared.Engine.Helper;
using SelsaRen.Diff.Shared.Engine.Db.CatalogObjects;
using SelsaRen.Diff.Shared.UI;
using SelsaRen.Common.UI.Forms;
using SelsaRen.Common.Logging;
using SelsaRen.Common.Db;
using SelsaRen.Common.MsSQL.Db;
using System.Security.Cryptography;
using System.Windows.Forms;
using SelsaRen.Common.SourceControl;
using SelsaRen.Diff.Shared.Cli;
using SelsaRen.Common.Scripting;
using SelsaRen.Diff.Shared.Properties;

namespace SelsaRen.Diff.Shared.Common
{
    /// <summary>
    /// Diff project
    /// </summary>
    public class DiffProject1 : Project, IDisposable
    {
        #region constants

        /// <summary>
        /// These are the element names of the sections stored in the project document.
        /// </summary>
        private static class Keys
        {
            public const string CheckedProfile = "CheckedProfile";
            public const string UsingFilters = "UsingFilters";
            public const string ObjectTypesToLoad = "ObjectTypesToLoad";
            public const string OwnerMapping = "OwnerMapping";
            public const string OwnerFilter = "OwnerFilter";
            public const string SyncWizard = "SyncWizard";
            public const string ReportOptions = "ReportOptions";
            public const string ObjectsPatterns = "ObjectPatterns";
        }

        /// <summary>
        /// Extension
        /// </summary>
        public const string ExtStruct = "axds";

        /// <summary>
        /// The value "1" marks the current layout, both in the project's Version and in the Version
        /// attribute on CheckedProfile.
        /// </summary>
        private const string VERSION = "Version";
        private const string CURRENT_VERSION = "1";

        #endregion

        /// <summary>
        /// This field is not readonly because ReadFromOldProject replaces it with the old project's
        /// instance.
        /// </summary>
        private SynchronizationWizardOptions syncWizard = new SynchronizationWizardOptions();

        private readonly ReportOptions reportOptions = new ReportOptions();

        private static string ProjectFilterStruct =
            string.Format(CultureInfo.CurrentCulture, strings.ProjectFilterStruct, ExtStruct);

        /// <summary>
        /// Occurs when a name for a new project has to be generated
        /// </summary>
        public event GenerateProjectName OnGenerateProjectName;

        /// <summary>
        /// Gets/Sets the name of the product
        /// </summary>
        protected override string ProductName => "AlneTor";
        
        /// <summary>
        /// Gets the filter for SelsaRen Diff projects
        /// </summary>
        public static string GetProjectFilter()
        {
            return ProjectFilterStruct;
        }

        /// <summary>
        /// Extension. Must be overriden in inheritors
        /// </summary>
        public override string CurrentExt => ExtStruct;

        internal SynchronizationWizardOptions SyncWizard => syncWizard;

        internal ReportOptions ReportSettings => reportOptions;

        private string Options
        {
            get => GetXmlElement(XS_OPTIONS_PROFILE).InnerXml;
            set => GetXmlElement(XS_OPTIONS_PROFILE).InnerXml = value;
        }

        private string LogonInfo
        {
            get => GetXmlElement(XS_LOGON).InnerXml;
            set => GetXmlElement(XS_LOGON).InnerXml = value;
        }

        private string LogonInfo2
        {
            get => GetXmlElement(XS_LOGON2).InnerXml;
            set => GetXmlElement(XS_LOGON2).InnerXml = value;
        }

        private string ObjectTypesToLoad
        {
            get => GetXmlElement(CheckedProfile, Keys.ObjectTypesToLoad).InnerXml;
            set
            {
                // PrependChild moves the existing element to the front, so the loading list always
                // comes before the per-class selection elements that SetCheckedAsXml appends.
                XmlElement child = GetXmlElement(CheckedProfile, Keys.ObjectTypesToLoad);
                CheckedProfile.PrependChild(child);
                // The list is stored with a leading newline, as in the old layout.
                GetXmlElement(CheckedProfile, Keys.ObjectTypesToLoad).InnerXml = string.Format("{0}{1}", Environment.NewLine, value);
            }
        }

        /// <summary>
        /// Gets or sets the project settings for objetcs selection into XmlDocument
        /// </summary>
        public XmlElement CheckedProfile
        {
            get
            {
                XmlElement element = GetXmlElement(Keys.CheckedProfile);
                // Every read of the profile stamps Version="1" on it, so anything written out
                // through this getter, such as the file from SaveProfile, carries the current
                // version.
                element.SetAttribute(VERSION, CURRENT_VERSION);
                return element;
            }
            set
            {
                // A root element with any other name is rejected with ProjectException.
                if (value.Name != Keys.CheckedProfile)
                {
                    throw new ProjectException(strings.ProfileHasInvalidFormat);
                }
                XmlElement profile = CheckedProfile;
                XmlAttribute version = value.Attributes[VERSION];
                // In the legacy layout, each class's element is named after the class. Its inner
                // XML, which must be a single element because SetCheckedAsXml parses it, becomes
                // that class's selection. A CompareAll attribute equal to "0" turns the class's
                // use-filter flag on, and any other value or a missing attribute turns it off.
                if (version == null) //old project profile has not version field
                {
                    // Only classes known to TP's catalog are imported, and elements for any other
                    // names are ignored.
                    foreach (SqlObjClass objCls in TP.Catalog.CollectionsByObjectClass.Keys)
                    {
                        XmlElement checkedByObjClass = value[objCls.ToString()];
                        if (checkedByObjClass != null)
                        {
                            SetCheckedAsXml(objCls, checkedByObjClass.InnerXml);
                            SetUseFilter(objCls, checkedByObjClass.GetAttribute("CompareAll") == "0");
                        }
                    }
                    XmlElement objTypes = value[Keys.ObjectTypesToLoad];
                    if (objTypes != null)
                    {
                        ObjectTypesToLoad = objTypes.InnerXml;
                    }
                }
                else if (version.Value == CURRENT_VERSION)
                {
                    // With a matching version, the inner content is copied wholesale. Any other
                    // version value leaves the profile unchanged.
                    profile.InnerXml = value.InnerXml;
                }
            }
        }

        /// <summary>
        /// Gets or sets the project object selection profile
        /// </summary>
        public string CheckedProfileAsXml
        {
            get
            {
                return CheckedProfile.OuterXml;
            }
            set
            {
                XmlDocument doc = new XmlDocument();
                // Text that is not well-formed makes LoadXml throw XmlException.
                doc.LoadXml(value);
                CheckedProfile = doc.DocumentElement;
            }
        }

        /// <summary>
        /// Gets object selection profile for the specified object type
        /// </summary>
        public string GetCheckedAsXml(SqlObjClass objType)
        {
            if (CheckedProfile.ChildNodes != null)
            {
                // This returns the first child whose Type attribute equals the class's numeric
                // value, so a value of 8 matches Type="8". Children without a Type attribute, such
                // as the loading list, are skipped, and an empty string is returned when nothing
                // matches.
                foreach (XmlNode node in CheckedProfile.ChildNodes)
                {
                    XmlAttribute typeAttr = node.Attributes["Type"]; //type
                    if (typeAttr != null)
                    {
                        if (typeAttr.Value == ((long)objType).ToString(CultureInfo.CurrentCulture))
                        {
                            return node.OuterXml;
                        }
                    }
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// Sets object selection profile for the specified object type
        /// </summary>
        public void SetCheckedAsXml(SqlObjClass objType, string checkedAsXml)
        {
            // At most one existing element for the class is removed. The break ends the loop
            // straight after RemoveChild, so the loop does not keep enumerating a collection that
            // was just changed.
            foreach (XmlNode node in CheckedProfile.ChildNodes)
            {
                XmlAttribute typeAttr = node.Attributes["Type"]; //type
                if (typeAttr != null)
                {
                    if (typeAttr.Value == ((long)objType).ToString(CultureInfo.InvariantCulture))
                    {
                        CheckedProfile.RemoveChild(node);
                        break;
                    }
                }
            }
            // A null or empty argument leaves the class with no element, and a later read of it
            // returns an empty string.
            if (! string.IsNullOrEmpty(checkedAsXml))
            {
                XmlDocument doc = new XmlDocument();
                doc.LoadXml(checkedAsXml);
                // The parsed element belongs to a different XmlDocument and cannot be appended to
                // m_doc directly. So a new element is created in m_doc and the attributes and
                // content are copied onto it.
                XmlElement elem = m_doc.CreateElement(doc.DocumentElement.Name);
                foreach (XmlAttribute a in doc.DocumentElement.Attributes)
                {
                    elem.SetAttribute(a.Name, a.Value);
                }
                elem.InnerXml = doc.DocumentElement.InnerXml;
                // Appending puts the element after the loading list, which the ObjectTypesToLoad
                // setter keeps first.
                CheckedProfile.AppendChild(elem);
            }
        }

        /// <summary>
        /// Fills checked profile
        /// </summary>
        public void FillCheckedProfile()
        {
            ICatalog catalog = CP.Catalog;
            FillObjectTypesToLoad();
            FillUseFilters();
            foreach (SqlObjClass t in catalog.CollectionsByObjectClass.Keys)
            {
                IMatchedObjectsCollection moc = (IMatchedObjectsCollection)catalog.CollectionsByObjectClass[t];
                // A collection that is not loaded keeps the selection already stored for its class
                // instead of being wiped.
                if (moc.Loaded)
                {
                    SetCheckedAsXml(t, moc.CheckedAsXml);
                }
            }
        }

        /// <summary>
        /// Apply previously saved checked profile
        /// </summary>
        /// <param name="project">Project into which to apply checked profile</param>
        public void ApplyCheckedProfile(CoreProject project)
        {
            ApplyLoadingObjects(project);
            ICatalog catalog = project.Catalog;
            foreach (SqlObjClass t in catalog.CollectionsByObjectClass.Keys)
            {
                IMatchedObjectsCollection moc = (IMatchedObjectsCollection)catalog.CollectionsByObjectClass[t];
                // Every class is updated, even one with no stored element, in which case an empty
                // string is passed.
                moc.UpdateSelection(GetCheckedAsXml(t), false, 0);
            }
        }

        private void ApplyLoadingObjects(CoreProject p)
        {
            try
            {
                p.Options.StructureLoadingObjects.AsXml = ObjectTypesToLoad;
            }
            catch (XmlException)
            {
                // An XmlException from the loading list is rethrown as a ProjectException.
                throw new ProjectException(strings.ThisIsNotStructModeProfile);
            }
        }

        #region using filters
        /// <summary>
        /// Gets or sets the project settings for "use filter" state by objects type
        /// </summary>
        public XmlElement UsingFilters
        {
            get => GetXmlElement(Keys.UsingFilters);
            // Only the inner XML of value is copied. The flags are attributes, so the ones already
            // on the stored element stay as they are.
            set => GetXmlElement(Keys.UsingFilters).InnerXml = value.InnerXml;
        }

        /// <summary>
        /// Gets or sets the project "use filter" profile
        /// </summary>
        public string UsingFiltersAsXml
        {
            get
            {
                return UsingFilters.OuterXml;
            }
            set
            {
                XmlElement filters = UsingFilters;
                // All existing flags are cleared first, so an empty value leaves no flags at all.
                // Otherwise, the root attributes of the parsed XML become the new flags.
                filters.RemoveAllAttributes();
                if (!string.IsNullOrEmpty(value))
                {
                    XmlDocument doc = new XmlDocument();
                    doc.LoadXml(value);
                    foreach (XmlAttribute a in doc.DocumentElement.Attributes)
                    {
                        filters.SetAttribute(a.Name, a.Value);
                    }
                }
            }
        }

        /// <summary>
        /// Gets setting for "use filter" state for the specified object type
        /// </summary>
        public bool GetUseFilter(SqlObjClass objType)
        {
            XmlAttribute attr = UsingFilters.Attributes[objType.ToString()];
            // A missing attribute, or any value other than "1", counts as false.
            return attr != null && attr.Value == "1";
        }

        /// <summary>
        /// Sets setting for "use filter" state for the specified object type
        /// </summary>
        public void SetUseFilter(SqlObjClass objType, bool useFilter)
        {
            UsingFilters.SetAttribute(objType.ToString(), useFilter ? "1" : "0");
        }

        /// <summary>
        /// Apply value of "use filter" state for the corresponding collections of the specified database
        /// </summary>
        /// <param name="project">Project</param>
        public void ApplyUseFilters(CoreProject project)
        {
            foreach (IMatchedObjectsCollection collection in project.Catalog.CollectionsByObjectClass.Values)
            {
                // CompareAll is the inverse of the use-filter flag, so a class with no stored flag
                // ends up with CompareAll set to true.
                collection.CompareAll = !GetUseFilter(collection.ObjectClass);
            }
        }

        /// <summary>
        /// Takes value of "use filter" option for the corresponding collections
        /// </summary>
        public void FillUseFilters()
        {
            foreach (IMatchedObjectsCollection moc in CP.Catalog.CollectionsByObjectClass.Values)
            {
                // Flags are taken from CP's collections, which stores one attribute per class.
                SetUseFilter(moc.ObjectClass, !moc.CompareAll);
            }
        }
        #endregion

        #region owners filters and mappings

        /// <summary>
        /// Gets or sets the project object owners mapping profile
        /// </summary>
        public string OwnerMapping
        {
            get => GetXmlElement(Keys.OwnerMapping).InnerXml;
            set => GetXmlElement(Keys.OwnerMapping).InnerXml = value;
        }

        /// <summary>
        /// Gets or sets the project object owners filter profile
        /// </summary>
        public string OwnerFilter
        {
            get => GetXmlElement(Keys.OwnerFilter).InnerXml;
            set => GetXmlElement(Keys.OwnerFilter).InnerXml = value;
        }

        #endregion

        #region Patterns

        /// <summary>
        /// Gets or sets the object name pattern (inclusion or exclusion).
        /// </summary>
        /// <value>
        /// The object name pattern.
        /// </value>
        public XmlElement ObjectPatterns
        {
            get => GetXmlElement(Keys.ObjectsPatterns);
            // Only the inner XML of value is copied into the stored element.
            set => GetXmlElement(Keys.ObjectsPatterns).InnerXml = value.InnerXml;
        }

        #endregion

        private string SyncWizardSection
        {
            get => GetXmlElement(Keys.SyncWizard).InnerXml;
            set => GetXmlElement(Keys.SyncWizard).InnerXml = value;
        }

        private string ReportOptionsSection
        {
            get => GetXmlElement(Keys.ReportOptions).InnerXml;
            set => GetXmlElement(Keys.ReportOptions).InnerXml = value;
        }

        private static CoreProject TP => Core.TempProject;
 
        /// <summary>
        /// This stays null until it is assigned, and every fill method reads through CP.
        /// </summary>
        private CoreProject projectSource;
        /// <summary>
        /// Gets Core Project
        /// </summary>
        public CoreProject CP
        {
            get => projectSource;
            set => projectSource = value;
        }

        /// <summary>
        /// Gets the name for a new project.
        /// </summary>
        /// <returns>New project name</returns>
        public static string GetNewProjectName(CoreProject tp)
        {
            DiffDatabaseInfo di1 = tp.Database1.DatabaseInfo;
            DiffDatabaseInfo di2 = tp.Database2.DatabaseInfo;
            StringBuilder buf = new StringBuilder();
            // Only databases that are not snapshots contribute a name. For example, "Sales" and
            // "SalesDev" give "Sales_SalesDev", a snapshot on the first side gives "SalesDev", and
            // snapshots on both sides give an empty string.
            if (string.IsNullOrEmpty(di1.SnapshotFilename))
            {
                buf.Append(di1.DatabaseName);
            }
            if (string.IsNullOrEmpty(di2.SnapshotFilename)) {
                if (buf.Length > 0)
                {
                    buf.Append('_');
                }
                buf.Append(di2.DatabaseName);
            }
            return buf.ToString();
        }

        /// <summary>
        /// Prepare project to save
        /// </summary>
        /// <param name="project">CoreProject</param>
        public void PrepareToSave(CoreProject project)
        {
            // The project becomes CP. A new project is then named by the event handler if one is
            // attached, and otherwise gets the resource default.
            projectSource = project;
            if (IsNew)
            {
                Name = OnGenerateProjectName != null ? OnGenerateProjectName(project) : strings.NewProject;
            }
        }

        /// <summary>
        /// Save or update profile
        /// </summary>
        public void Save(CoreProject project)
        {
            PrepareToSave(project);
            // Save and SaveAs run the same two steps, writing to the base FileName.
            SaveProfile(FileName, project);
        }

        /// <summary>
        /// Save project as specified name
        /// </summary>
        public void SaveAs(CoreProject project)
        {
            PrepareToSave(project);
            // This is identical to Save: CP is set, the project may be named, and the profile is
            // written to FileName.
            SaveProfile(FileName, project);
        }

        /// <summary>
        /// Save the profile as specified name
        /// </summary>
        public void SaveProfile(string profilePath, CoreProject project)
        {
            // The whole document is refilled from project first, but only the formatted
            // CheckedProfile element is written to the path. An empty path refills the document
            // and writes nothing.
            FillProjectDocument(project);
            if (!(string.IsNullOrEmpty(profilePath)))
            {
                UI.Structure.WriteScript(profilePath, XmlHelper.GetFormattedXml(CheckedProfile));
            }
        }

        /// <summary>
        /// Load the profile as specified name
        /// </summary>
        public void LoadProfile(string profilePath, CoreProject project)
        {
            if (! string.IsNullOrEmpty(profilePath))
            {
                // The file goes through the CheckedProfile setter, so it can hold either the
                // legacy or the version-1 layout, and then the profile is applied to project. An
                // empty path does nothing.
                CheckedProfileAsXml = File.ReadAllText(profilePath);
                ApplyCheckedProfile(project);
            }
        }

        /// <summary>
        /// Fills profile with specified project
        /// </summary>
        public void FillProjectDocument(CoreProject coreProject)
        {
            projectSource = coreProject;
            FillProjectDocument();
        }

        /// <summary>
        /// Fills profile with specified project
        /// </summary>
        public override void FillProjectDocument()
        {
            //Set current version
            Version = CURRENT_VERSION;
            // Version is set before anything else. FillCheckedProfile also writes the loading list
            // and the use-filter flags.
            LogonInfo = CP.Database1.AsXml;
            LogonInfo2 = CP.Database2.AsXml;
            Options = CP.Options.AsXmlString;
            FillCheckedProfile();
            OwnerMapping = CP.Structure.OwnersMap.AsXml;
            OwnerFilter = CP.Structure.OwnersFilter.AsXml;
            SyncWizardSection = SyncWizard.GetAsXml();
            ReportOptionsSection = ReportSettings.GetAsXml();
        }

        /// <summary>
        /// Fills objects types for loading
        /// </summary>
        public void FillObjectTypesToLoad()
        {
            ObjectTypesToLoad = CP.Options.StructureLoadingObjects.AsXml;
        }
        
        /// <summary>
        /// Unlike the old layout, a password that cannot be decrypted is only logged here, and no
        /// message box is shown.
        /// </summary>
        private void AssignDbXml(DatabaseMetadataCatalog db, string session)
        {
            try
            {
                db.AsXml = session;
            }
            catch (CryptographicException)
            {
                Logger.Info(string.Format(CultureInfo.CurrentCulture, strings.CantDecryptPasswordFor + Environment.NewLine,
                    db.DatabaseInfo.ServerName,
                    db.DatabaseInfo.DatabaseName));
            }
        }

        private void ReadFromOldProject()
        {
            DiffProject0 pr = new DiffProject0();
            // The current document is reparsed by DiffProject0, which reads the old section
            // layout.
            pr.LoadFromXml(m_doc.DocumentElement.OuterXml);
            syncWizard = pr.SyncWizard;
            // The old profile has no Version attribute, so it is imported through the legacy
            // branch of the setter.
            CheckedProfileAsXml = pr.CheckedProfileAsXml;
            // This rewrites every section from TP and makes TP the CP. Its FillCheckedProfile
            // overwrites the selections for TP's loaded collections.
            FillProjectDocument(TP);
            // The old profile is assigned a second time so that its selections replace the ones
            // just written from TP.
            CheckedProfileAsXml = pr.CheckedProfileAsXml;
        }

        /// <summary>
        /// Reads checked profile from project data
        /// </summary>
        public override bool ReadProjectDocument(bool firstTime)
        {
            // Conversion runs before the existence check, so an old document is converted even
            // when the method then returns false.
            if (Version != CURRENT_VERSION)
            {
                ReadFromOldProject();
            }
            
            try
            {
                if (!firstTime && !IsExists)
                {
                    return false;
                }

                AssignDbXml(TP.Database1, LogonInfo);
                AssignDbXml(TP.Database2, LogonInfo2);
                // IgnoreOptions is saved and put back, so the value already in TP survives the
                // options loaded from the project.
                bool ignoreFlag = TP.Options.CommonGeneral.IgnoreOptions;
                TP.Options.AsXmlString = Options;
                TP.Options.CommonGeneral.IgnoreOptions = ignoreFlag;
                TP.Structure.OwnersMap.AsXml = OwnerMapping;
                TP.Structure.OwnersFilter.AsXml = OwnerFilter;
                SyncWizard.SetXml(SyncWizardSection);
                ReportSettings.SetXml(ReportOptionsSection);
                // Use-filter flags and the loading list are applied here. Object selections are
                // applied separately by ApplyCheckedProfile.
                ApplyUseFilters(TP);
                ApplyLoadingObjects(TP);
                return true;
            }
            catch (XmlException)
            {
                // Malformed XML in any section is reported as a ProjectException about the
                // project's structure.
                throw new ProjectException(strings.WrongProjectStructure);
            }
        }

        #region event handlers

        /// <summary>
        /// Delegate method to generate new project name
        /// </summary>
        /// <param name="coreProject">CorePproject</param>
        /// <returns></returns>
        public delegate string GenerateProjectName(CoreProject coreProject);

        #region Dispose
        // implements IDisposable
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Clearing the event drops every subscriber, so the project no longer holds
                // references to them.
                OnGenerateProjectName = null;
            }
        }
        #endregion
        #endregion event handlers

        /// <summary>
        /// Gets the filter for profiles
        /// </summary>
        public override string Filter
        {
            get
            {
                return GetProjectFilter();
            }
        }

        /// <summary>
        /// Initialize data for creating new project
        /// </summary>
        public override void New()
        {
            BaseConnectionInfo ddi = new MsSQLConnectionInfo();
            ddi.DatabaseName = string.Empty;
            Comments = string.Empty;
            Name = string.Empty;
            TP.Database1.DatabaseInfo.CopyFrom(ddi);
            TP.Database2.DatabaseInfo.CopyFrom(ddi);
            // The stored object-name patterns are also cleared for a new project, which the old
            // layout does not do.
            ObjectPatterns.RemoveAll();
            base.New();
        }
    }
}
