/*
 * Stores the structure-compare project's settings in named sections of the base project's XML
 * document and reads them back. The fill methods take their values from CP, which is the shared
 * structure project: logon XML for both databases, options, owner mapping and filter,
 * synchronization-wizard state, the list of object types to load, and each object class's
 * selection. ReadProjectDocument goes the other way and loads those sections into TP, which is the
 * shared temporary project, and then finishes with ApplyProfile. In this layout, each class's
 * selection sits inside CheckedProfile in an element named after the class's ToString text.
 */
using System;
using Microsoft.Win32;
using SelsaRen.Diff.Shared.Engine;
using SelsaRen.Diff.Shared.Engine.Db;
using SelsaRen.Diff.Shared.Engine.Db.CatalogObjects;
using SelsaRen.Diff.Shared.UI;
using SelsaRen.Common.UI.Forms;
using SelsaRen.Common.Db;
using SelsaRen.Common.Logging;
using System.Globalization;
using System.Security.Cryptography;
using System.Xml;
using System.Windows.Forms;
using SelsaRen.Common.MsSQL.Db;
using SelsaRen.Common.Scripting;
using SelsaRen.Diff.Shared.Properties;
using SelsaRen.Diff.Shared.Cli;

namespace SelsaRen.Diff.Shared.Common
{
    #region Old project framework

    /// <summary>
    /// Reads and writes the older project layout. Selections here are keyed by element name, and
    /// CheckedProfile carries no version attribute.
    /// </summary>
    internal class DiffProject0 : Project
    {
        #region Constants

        /// <summary>
        /// These are the names of the document sections this layout reads and writes.
        /// </summary>
        private const string xsCheckedProfile = "CheckedProfile";
        private const string xsObjectTypesToLoad = "ObjectTypesToLoad";
        private const string xsOwnerMapping = "OwnerMapping";
        private const string xsOwnerFilter = "OwnerFilter";
        private const string xsSyncWizard = "SyncWizard";
        private const string xsObjectsPatterns = "ObjectPatterns";

        #endregion

        #region Members

        /// <summary>
        /// Gets current extension
        /// </summary>
        public override string CurrentExt => "axds";

        /// <summary>
        /// Gets the filter for projects
        /// </summary>
        public static string GetProjectFilter()
        {   
            return ProjectFilterStruct;
        }

        /// <summary>
        /// ReadProjectDocument fills this instance through SetXml, and DiffProject1 takes the same
        /// instance over when it converts an old project.
        /// </summary>
        internal SynchronizationWizardOptions SyncWizard => syncWizard;

        private readonly SynchronizationWizardOptions syncWizard = new SynchronizationWizardOptions();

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
            get => GetXmlElement(CheckedProfile, xsObjectTypesToLoad).InnerXml;
            // A newline is put in front of the value before it is stored, so the element's content
            // starts on its own line. For example, "<A/>" is stored as a newline followed by
            // "<A/>".
            set => GetXmlElement(CheckedProfile, xsObjectTypesToLoad).InnerXml = string.Format("{0}{1}", Environment.NewLine, value);
        }

        /// <summary>
        /// Gets the project settings for objetcs selection into XmlDocument
        /// </summary>
        public XmlElement CheckedProfile => GetXmlElement(xsCheckedProfile);

        /// <summary>
        /// Gets the project object selection profile
        /// </summary>
        public string CheckedProfileAsXml => CheckedProfile.OuterXml;

        /// <summary>
        /// Gets or sets the project object owners mapping profile
        /// </summary>
        public string OwnerMapping
        {
            get => GetXmlElement(xsOwnerMapping).InnerXml;
            set => GetXmlElement(xsOwnerMapping).InnerXml = value;
        }

        /// <summary>
        /// Gets or sets the project object owners filter profile
        /// </summary>
        public string OwnerFilter
        {
            get => GetXmlElement(xsOwnerFilter).InnerXml;
            set => GetXmlElement(xsOwnerFilter).InnerXml = value;
        }

        /// <summary>
        /// Gets object selection profile for the specified object type
        /// </summary>
        public string GetCheckedAsXml(SqlObjClass objType)
        {
            // The element is found by the enum's ToString text, so renaming an enum member would
            // break lookups in profiles that were already saved.
            return GetXmlElement(CheckedProfile, objType.ToString()).InnerXml;
        }

        /// <summary>
        /// Sets object selection profile for the specified object type
        /// </summary>
        public void SetCheckedAsXml(SqlObjClass objType, string checkedAsXml)
        {
            // This replaces the whole content of that class's element, again with a leading
            // newline.
            GetXmlElement(CheckedProfile, objType.ToString()).InnerXml = string.Format("{0}{1}", Environment.NewLine, checkedAsXml);
        }

        private string WizardInfoSynchronization
        {
            get => GetXmlElement(xsSyncWizard).InnerXml;
            set => GetXmlElement(xsSyncWizard).InnerXml = value;
        }

        #endregion

        private static CoreProject TP => Core.TempProject;

        /// <summary>
        /// Gets Core Project
        /// </summary>
        public static CoreProject CP => Core.StructureProject;

        /// <summary>
        /// The resource template is formatted with the extension once, when the type is
        /// initialized.
        /// </summary>
        internal static string ProjectFilterStruct = string.Format(CultureInfo.CurrentCulture, strings.ProjectFilterStruct, "axds");

        /// <summary>
        /// Fills profile with object selection settings (excluding object selections)
        /// </summary>
        public void FillProjectDocumentBesidesCheckedProfile()
        {
            // Everything here is read from CP, the structure project, and none of it from TP.
            LogonInfo = CP.Database1.AsXml;
            LogonInfo2 = CP.Database2.AsXml;
            Options = CP.Options.AsXmlString;
            OwnerMapping = CP.Structure.OwnersMap.AsXml;
            OwnerFilter = CP.Structure.OwnersFilter.AsXml;
            WizardInfoSynchronization = SyncWizard.GetAsXml();
            // This runs after Options was serialized on the line above, so the saved options keep
            // the earlier value and only the live CP options are changed.
            CP.Options.CommonGeneral.TreatListAsExclude = false;
            ObjectTypesToLoad = CP.Options.StructureLoadingObjects.AsXml;
        }

        /// <summary>
        /// Fills profile with all settings
        /// </summary>
        public override void FillProjectDocument()
        {
            // Settings are written first and selections second. FillCheckedProfile then writes
            // ObjectTypesToLoad a second time with the same source.
            FillProjectDocumentBesidesCheckedProfile();
            FillCheckedProfile();
        }

        /// <summary>
        /// Fills checked profile
        /// </summary>
        public void FillCheckedProfile()
        {
            ICatalog catalog = CP.Catalog;
            // The loading list is written here as well, so a call to FillCheckedProfile on its own
            // still stores it.
            ObjectTypesToLoad = CP.Options.StructureLoadingObjects.AsXml;

            // Every class in the catalog is written, and each write replaces that class's previous
            // element.
            foreach (SqlObjClass t in catalog.CollectionsByObjectClass.Keys)
            {
                IMatchedObjectsCollection moc = (IMatchedObjectsCollection)catalog.CollectionsByObjectClass[t];
                SetCheckedAsXml(t, moc.CheckedAsXml);
            }
        }

        /// <summary>
        /// Assigning logon XML can throw CryptographicException when a stored password cannot be
        /// decrypted. The exception is caught, logged and shown as a warning, so loading continues
        /// with whatever state the assignment left behind.
        /// </summary>
        private void AssignDbXml(DatabaseMetadataCatalog db, string session)
        {
            try
            {
                db.AsXml = session;
            }
            catch (CryptographicException)
            {
                // The server and database names are taken from db as it stands after the failed
                // assignment.
                string warningMessage = string.Format
                    (CultureInfo.CurrentCulture, strings.CantDecryptPasswordFor + " \r\n",
                    db.DatabaseInfo.ServerName, db.DatabaseInfo.DatabaseName);

                Logger.Info(warningMessage);

                // A null owner is passed for the message box.
                MetroMessage.Warning(null, warningMessage, MessageBoxButtons.OK);
            }
        }

        /// <summary>
        /// Reads checked profile from project data
        /// </summary>
        public override bool ReadProjectDocument(bool firstTime)
        {
            try
            {
                // Except on the first read, a project that does not exist returns false and leaves
                // TP untouched.
                if (!firstTime && !IsExists)
                {
                    return false;
                }

                AssignDbXml(TP.Database1, LogonInfo);
                AssignDbXml(TP.Database2, LogonInfo2);
                TP.Options.AsXmlString = Options;
                TP.Structure.OwnersMap.AsXml = OwnerMapping;
                TP.Structure.OwnersFilter.AsXml = OwnerFilter;
                SyncWizard.SetXml(WizardInfoSynchronization);
                // This runs after the options are assigned, so the loading list saved in
                // CheckedProfile is the last thing written to StructureLoadingObjects.
                ApplyProfile(TP);
                return true;
            }
            catch (XmlException)
            {
                // The XmlException is replaced by a plain Exception carrying the resource message,
                // and the original is not kept as the inner exception.
                throw new Exception(strings.WrongProjectStructure);
            }
        }        

        /// <summary>
        /// Apply project profile
        /// </summary>
        public void ApplyProfile(CoreProject p)
        {
            try
            {                
                // If the stored list is empty, the project's current loading setting is left as it
                // is.
                if (!string.IsNullOrEmpty(ObjectTypesToLoad))
                {
                    p.Options.StructureLoadingObjects.AsXml = ObjectTypesToLoad;
                }

                ICatalog catalog = p.Catalog;

                foreach (SqlObjClass t in catalog.CollectionsByObjectClass.Keys)
                {
                    IMatchedObjectsCollection moc = (IMatchedObjectsCollection)catalog.CollectionsByObjectClass[t];

                    string s = GetCheckedAsXml(t);

                    // If a class has no stored selection, the selection already in its collection
                    // is kept.
                    if (!string.IsNullOrEmpty(s))
                    {
                        moc.UpdateSelection(s, false, 0);
                    }
                }
            }
            catch (XmlException)
            {
                // Malformed profile XML is reported as a profile that does not belong to structure
                // mode.
                throw new Exception(strings.ThisIsNotStructModeProfile);
            }
        }

        public override string Filter
        {
            get
            {
                return GetProjectFilter();
            }
        }

        /// <summary>
        /// Both database infos in TP are reset from a fresh connection info whose database name is
        /// empty, and the name and comments are cleared before the base reset.
        /// </summary>
        public override void New()
        {
            MsSQLConnectionInfo mssi = new MsSQLConnectionInfo();
            mssi.DatabaseName = string.Empty;
            Comments = string.Empty;
            Name = string.Empty;
            TP.Database1.DatabaseInfo.CopyFrom(mssi);
            TP.Database2.DatabaseInfo.CopyFrom(mssi);
            base.New();
        }
    }
    #endregion
}
