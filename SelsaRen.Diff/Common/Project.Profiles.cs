/*
 * Saves a structure-comparison project into an XML document and loads it back. Saving copies the
 * structure project's connection info, options, owner mapping and filter, wizard settings and
 * per-object-class checked selections into named elements. Loading pushes those elements into the
 * temporary project and then applies the checked profile. The checked profile is one element with
 * a child per object class, named by the enum's ToString, next to the object-types-to-load child.
 */
using System;
using SelsaRen.Common.Scripting;
using System.Xml;
using SelsaRen.Diff.Engine;
using SelsaRen.Diff.Engine.Db;
using SelsaRen.Diff.Engine.Db.CatalogObjects;
using SelsaRen.Common.Misc;
using SelsaRen.Common.Db;
using SelsaRen.Common.Logging;
using SelsaRen.Diff.Properties;
using System.Globalization;

namespace SelsaRen.Diff.Common
{
	internal class DiffProject : Project
	{
		private const string xsCheckedProfile = "CheckedProfile";
		private const string xsObjectTypesToLoad = "ObjectTypesToLoad";
		private const string xsOwnerMapping = "OwnerMapping";
		private const string xsOwnerFilter = "OwnerFilter";
		private const string xsSyncWizard = "SyncWizard";
		private const string xsObjectsPatterns = "ObjectPatterns";

		/// <summary>
		/// Built once at type load with the current culture, inserting the extension into the
		/// resource template.
		/// </summary>
		internal static string ProjectFilterStruct = string.Format(CultureInfo.CurrentCulture, strings.ProjectFilterStruct, "axds");
		
		public override string CurrentExt
		{
			get { return "axds"; }
		}

		public static string GetProjectFilter()
		{
			return ProjectFilterStruct;
		}

		#region props

		internal SynchronizationWizardOptions SyncWizard
		{
			get { return syncWizard; }
		}

        #endregion

		#region private props

		private string Options
		{
			get { return base.GetXmlElement("Options").InnerXml; }
			set { base.GetXmlElement("Options").InnerXml = value; }
		}

		private string LogonInfo
		{
			get { return base.GetXmlElement("Logon").InnerXml; }
			set { base.GetXmlElement("Logon").InnerXml = value; }
		}

		private string LogonInfo2
		{
			get { return base.GetXmlElement("Logon2").InnerXml; }
			set { base.GetXmlElement("Logon2").InnerXml = value; }
		}

		private string ObjectTypesToLoad
		{
			get { return base.GetXmlElement(CheckedProfile, xsObjectTypesToLoad).InnerXml; }
			// The setter puts a newline before the value, so the stored text starts on its own
			// line inside the element.
			set { base.GetXmlElement(CheckedProfile, xsObjectTypesToLoad).InnerXml = Environment.NewLine + value; }
		}

		#endregion

		#region public props

		public XmlElement CheckedProfile
		{
			get { return base.GetXmlElement(xsCheckedProfile); }
		}

		public string CheckedProfileAsXml
		{
			get { return CheckedProfile.OuterXml; }
		}

		public string OwnerMapping
		{
			get { return base.GetXmlElement(xsOwnerMapping).InnerXml; }
			set { base.GetXmlElement(xsOwnerMapping).InnerXml = value; }
		}

		public string OwnerFilter
		{
			get { return base.GetXmlElement(xsOwnerFilter).InnerXml; }
			set { base.GetXmlElement(xsOwnerFilter).InnerXml = value; }
		}
		
		#endregion

		#region methods

		#region Checked profile

		/// <summary>
		/// An empty string here makes ApplyProfile leave that class's selection unchanged.
		/// </summary>
		public string GetCheckedAsXml(SqlObjClass objType)
		{
			return base.GetXmlElement(CheckedProfile, objType.ToString()).InnerXml;
		}

		public void SetCheckedAsXml(SqlObjClass objType, string checkedAsXml)
		{
			base.GetXmlElement(CheckedProfile, objType.ToString()).InnerXml = Environment.NewLine + checkedAsXml;
		}

		private string WizardInfoSynchronization
		{
			get { return base.GetXmlElement(xsSyncWizard).InnerXml; }
			set { base.GetXmlElement(xsSyncWizard).InnerXml = value; }		
		}
		
		#endregion

		#endregion

		#region static members

		/// <summary>
		/// Target of every read in ReadProjectDocument, while CP is the source of every write in
		/// the Fill methods.
		/// </summary>
		private static CoreProject TP
		{
			get { return Core.TempProject; }
		}

		public static CoreProject CP
		{
			get { return Core.StructureProject; }
		}

		#endregion

		#region base project methods

		/// <summary>
		/// Fills every section except the per-class selections, so callers can save settings
		/// without touching them.
		/// </summary>
		public void FillProjectDocumentBesidesCheckedProfile()
		{
			LogonInfo = CP.Database1.AsXml;
			LogonInfo2 = CP.Database2.AsXml;
			Options = CP.Options.AsXmlString;
			OwnerMapping = CP.Structure.OwnersMap.AsXml;
			OwnerFilter = CP.Structure.OwnersFilter.AsXml;
			WizardInfoSynchronization = SyncWizard.GetAsXml();
			ObjectTypesToLoad = CP.Options.StructureLoadingObjects.AsXml;
		}

		public override void FillProjectDocument()
		{
			FillProjectDocumentBesidesCheckedProfile();
			FillCheckedProfile();
		}

		/// <summary>
		/// Each collection in the structure catalog writes its checked state to a child element
		/// named after its class.
		/// </summary>
		public void FillCheckedProfile()
		{
			ICatalog cat = CP.Catalog;
			ObjectTypesToLoad = CP.Options.StructureLoadingObjects.AsXml;
			foreach (SqlObjClass cls in cat.CollectionsByObjectClass.Keys)
			{
				IMatchedObjectsCollection rd = (IMatchedObjectsCollection) cat.CollectionsByObjectClass[cls];
				SetCheckedAsXml(cls, rd.CheckedAsXml);
			}
		}

		/// <summary>
		/// A CryptographicException is logged and shown as a warning naming the server and
		/// database, and loading then continues.
		/// </summary>
		private void AssignDbXml(DatabaseMetadataCatalog db, string session)
		{
			try
			{
				db.AsXml = session;
			}
			catch (System.Security.Cryptography.CryptographicException)
            {
                string msg = string.Format(CultureInfo.CurrentCulture, strings.CantDecryptPasswordFor + " \r\n",
					((IDatabaseInfo)db.DatabaseInfo).ServerName,
					((IDatabaseInfo)db.DatabaseInfo).DatabaseName);
                Logger.Info(msg);
                SelsaRen.Common.UI.Forms.MetroMessage.Warning(null, msg,
                    System.Windows.Forms.MessageBoxButtons.OK);
            }
		}

		public override bool ReadProjectDocument(bool firstTime)
		{
			try
			{
				// On a first-time read the existence check is skipped and loading always proceeds.
				if (!firstTime
					&& !IsExists)
					return false;

				AssignDbXml(TP.Database1, LogonInfo);
				AssignDbXml(TP.Database2, LogonInfo2);
				TP.Options.AsXmlString = Options;
				TP.Structure.OwnersMap.AsXml = OwnerMapping;
				TP.Structure.OwnersFilter.AsXml = OwnerFilter;
				SyncWizard.SetXml(WizardInfoSynchronization);
				// Runs after Options is assigned, so a non-empty object-types profile overrides
				// the loading objects that Options carried.
				ApplyProfile(TP);
				return true;
			}
			catch (XmlException)
			{
				// Only XmlException from the steps here is remapped; ApplyProfile throws its own
				// message, which passes through unchanged.
				throw new System.Exception(strings.WrongProjectStructure);
			}
		}

        public void ApplyProfile(CoreProject p)
		{
			try
			{
				// An absent or empty object-types element keeps the project's current loading
				// objects.
				if (!string.IsNullOrEmpty(ObjectTypesToLoad))
				{
					p.Options.StructureLoadingObjects.AsXml = ObjectTypesToLoad;
				}

				ICatalog cat = p.Catalog;
				// Classes are taken from the target catalog, so profile entries for classes it
				// lacks are ignored.
				foreach (SqlObjClass cls in cat.CollectionsByObjectClass.Keys)
				{
					IMatchedObjectsCollection rd = (IMatchedObjectsCollection)cat.CollectionsByObjectClass[cls];
					string checkedAsXml = GetCheckedAsXml(cls);
					if (!string.IsNullOrEmpty(checkedAsXml))
					{
						rd.UpdateSelection(checkedAsXml, false, 0L);
					}
				}
			}
			catch(XmlException)
			{
				// Malformed selection XML is reported as a profile that does not belong to
				// structure mode.
				throw new System.Exception(strings.ThisIsNotStructModeProfile);
			}
		}

		public override string Filter
		{
			get { return GetProjectFilter(); }
		}

		public override void New()
		{
			// A fresh session whose database name is empty, used to reset both databases'
			// connection info.
			IDatabaseInfo new_coredif = new CurrentSession();
			new_coredif.DatabaseName = string.Empty;

			Comments = string.Empty;
			Name = string.Empty;

			((IDatabaseInfo)TP.Database1.DatabaseInfo).Clone(new_coredif);
			((IDatabaseInfo)TP.Database2.DatabaseInfo).Clone(new_coredif);
			// Called after the connection info and the name and comment fields are cleared.
			base.New();
		}

		#endregion

		#region private members

        /// <summary>
        /// Created with the project and reused across saves and loads: saving serializes it and
        /// ReadProjectDocument loads XML into it.
        /// </summary>
        private SynchronizationWizardOptions syncWizard = new SynchronizationWizardOptions();

		#endregion
	}
}
