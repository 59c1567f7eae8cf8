/*
 * Stores a comparison project as an XML document and moves its settings between that document and
 * the session project returned by Core.TempProject. Saving goes through FillProjectDocument, which
 * needs the CoreProject held in projectSource and writes logons, options, object selection, owner
 * settings, wizard and report options and the comparison direction into sections.
 * ReadProjectDocument reverses this into TP, first sending documents whose Version is neither "2"
 * nor "3" through an older-format reader. The Profile section holds one element per object type
 * with a numeric Type attribute, plus UsingFilters flags and ObjectTypesToLoad, and several
 * getters rewrite the document while reading it. A single static slot lets Backup and Unbackup
 * snapshot and restore one project.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using System.IO;
using SelsaRen.Common.Db;
using SelsaRen.Diff.Shared.Engine;
using SelsaRen.Diff.Shared.Engine.Db;
using SelsaRen.Diff.Shared.Engine.Db.CatalogObjects;
using SelsaRen.Diff.Shared.Engine.Helper;
using SelsaRen.Diff.Shared.Engine.SourceControls;
using SelsaRen.Diff.Shared.Properties;
using SelsaRen.Diff.Shared.UI;
using SelsaRen.Common.SourceControl;
using SelsaRen.Common.UI;
using SelsaRen.Common.Scripting;
using SelsaRen.Common.SC;
using SelsaRen.Common.UI.Forms;
using SelsaRen.Common.Misc;
using SelsaRen.Diff.Shared.Properties;
using SelsaRen.Diff.Shared.Engine.SSIS;

namespace SelsaRen.Diff.Shared.Common
{
	public class DiffProject : Project, IDisposable
	{
		#region Keys
		/// <summary>
		/// XML element and attribute names used in the project document; ProfileOld and
		/// SynchronizationWizardOld are older names, accepted by the Profile setter and removed
		/// after migration in ReadFromOldProject.
		/// </summary>
		protected internal static class Keys
		{
			public const string Profile = "Profile";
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
		#endregion

		#region Constructor
		public DiffProject()
		{
		}

		public DiffProject Clone()
		{
			// The copy is made by round-tripping this project's XML through GetProjectAsXml and
			// SetProjectAsXml on a new instance.
			DiffProject pr = new DiffProject();
			pr.SetProjectAsXml(this.GetProjectAsXml());
			return pr;
		}

		public void Dispose()
		{
			// Dispose of the managed and unmanaged resources used
			Dispose(true);

			// Tell the garbage collector not to call the finalizer
			GC.SuppressFinalize(this);
		}

		protected void Dispose(bool disposing)
		{
		}

		public System.Windows.Forms.DialogResult PromptSaveChanges()
		{
			return PromptSaveChanges(true);
		}

		public System.Windows.Forms.DialogResult PromptCancelEditing()
		{
			// Only a dirty project gets the question and its Yes or No answer; a clean project
			// yields Cancel, unlike PromptSaveChanges, which yields No in that case.
			System.Windows.Forms.DialogResult result = System.Windows.Forms.DialogResult.Cancel;

			if (IsDirty)
			{
				result = MetroMessage.Question(null, "Do you want to cancel project editing?", MessageBoxButtons.YesNo);
			}

			return result;
		}

		public System.Windows.Forms.DialogResult PromptSaveChanges(bool showCancel)
		{
			// Asks only when IsDirty, otherwise the answer is No, so callers treat a clean project
			// as nothing to save. The quoted file name is added only for a project that exists and
			// is not new; with showCancel false the dialog offers just Yes and No.
			DialogResult result = System.Windows.Forms.DialogResult.No;

			if (IsDirty)
			{
				string TempName = IsExists && !IsNew ? " \"" + FileNameOnly + "\"" : string.Empty;
				result = MetroMessage.Question(null, $"Do you want to save changes to {FileTypeName.ToLower()}{TempName}?", showCancel ? MessageBoxButtons.YesNoCancel : MessageBoxButtons.YesNo);
			}

			return result;
		}

		#endregion

		/// <summary>
		/// Attribute name stamped on the Profile element; its presence is what marks an incoming
		/// profile as the current layout in the Profile setter.
		/// </summary>
		protected const string VERSION = "Version";

		/// <summary>
		/// Version "2" is still read, and AssignDbXml loads its logons through AsXml; "3" is what
		/// FillProjectDocument writes and what reading Profile stamps. Any other version goes
		/// through ReadFromOldProject.
		/// </summary>
		public const string CURRENT_VERSION = "2";
		public const string NEW_VERSION = "3";

		/// <summary>
		/// Gets the project setting for whether it is a SQL Server project or not.
		/// </summary>
        internal bool IsSqlServerProject
		{
			get
			{
                // With no attribute the project counts as SQL Server; otherwise only the exact
                // text "0" gives true, so "1" or any other value gives false. The setter writes
                // "0" for true and "1" for false.
                if (xe.Attributes[Keys.PackageProjectAttribute] != null)
                {
                    return xe.Attributes[Keys.PackageProjectAttribute].Value.Equals("0");
                }

                return true;
			}
			set
			{
                xe.SetAttribute(Keys.PackageProjectAttribute, value ? "0" : "1");
			}
		}

		#region Internal DiffProject

		/// <summary>
		/// One static slot shared by every DiffProject: each Backup overwrites the previous
		/// snapshot, whichever project it came from.
		/// </summary>
		private static DiffProject.StoredState storedState;

		/// <summary>
		/// Generator interface for project name.
		/// </summary>
		/// <param name="coreProject"> core project as facade them generate project name. </param>
		/// <returns> Project name. </returns>
		public delegate string GenerateProjectName(CoreProject coreProject);

		#endregion

		#region Structure Project
		public const string StructureProjectExtension = "axds";
		#endregion

		#region Diff Project
		public const string DiffProjectExtension = "axds";

		protected override string ProductName
		{
			get { return "AlneTor"; }
		}

		private CoreProject projectSource;

		private string projectFolder;

		public override string ProjectFolder
		{
            get { return this.projectFolder; }
            set { this.projectFolder = value; }
		}

		private bool m_ignoreObjectSelection = false;

		public bool IgnoreObjectSelection
		{
			get { return m_ignoreObjectSelection; }
			set { m_ignoreObjectSelection = value; }
		}

		/// <summary>
		/// Built once when the type is initialized, using the current culture at that moment.
		/// </summary>
		private static string ProjectFilterStruct = string.Format(System.Globalization.CultureInfo.CurrentCulture, strings.ProjectFilterStruct, DiffProject.DiffProjectExtension);

		public static string GetProjectFilter()
		{
			return ProjectFilterStruct;
		}

		#endregion

		#region Project - general settings
		public override string CurrentExt
		{
			get { return DiffProjectExtension; }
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

		protected string Options
		{
			get { return GetXmlElement(XS_OPTIONS_PROFILE).InnerXml; }
			set { GetXmlElement(XS_OPTIONS_PROFILE).InnerXml = value; }
		}

		public DateTime Processed
		{
			get
			{
				DateTime x = System.DateTime.MinValue;

				// The invariant format the setter writes is read first and exactly; the current
				// culture is tried as a fallback for values written by older builds. If both
				// fail, the result is DateTime.MinValue.
				try
				{
					x = DateTime.ParseExact(ProcessedAsString, "G", CultureInfo.InvariantCulture);
				}
				catch
				{
					try
					{
						x = DateTime.Parse(ProcessedAsString);
					}
					catch (ArgumentException)
					{
					}
					catch (FormatException)
					{
					}
				}

				return x;
			}
			set
			{
				// Formatting with the invariant culture uses the "G" pattern, which is what the
				// getter's ParseExact expects, so a value written here reads back unchanged to the
				// second.
				ProcessedAsString = value.ToString(CultureInfo.InvariantCulture);
			}
		}

		public string ProcessedAsString
		{
			// When the attribute is absent, the value comes from a new attribute that is never
			// attached, so reading does not add Processed to the document.
			get { return (xe.Attributes["Processed"] ?? m_doc.CreateAttribute("Processed")).Value; }
			set { xe.SetAttribute("Processed", value); }
		}
		#endregion

		#region Project - storage sections (views)
		protected string LogonInfo
		{
			get { return GetXmlElement(XS_LOGON).InnerXml; }
			set { GetXmlElement(XS_LOGON).InnerXml = value; }
		}

		protected string LogonInfo2
		{
			get { return GetXmlElement(XS_LOGON2).InnerXml; }
			set { GetXmlElement(XS_LOGON2).InnerXml = value; }
		}

		private string PackageLogonInfo
		{
			get { return GetXmlElement(Keys.xsPackageLogon).InnerXml; }
			set { GetXmlElement(Keys.xsPackageLogon).InnerXml = value; }
		}

		private string PackageLogonInfo2
		{
			get { return GetXmlElement(Keys.xsPackageLogon2).InnerXml; }
			set { GetXmlElement(Keys.xsPackageLogon2).InnerXml = value; }
		}

		protected string ObjectTypesToLoad
		{
			get { return GetXmlElement(Profile, Keys.ObjectTypesToLoad).InnerXml; }
			set
			{
				// PrependChild on the existing child moves it to the first position in Profile;
				// its content is then replaced by a newline followed by value.
				XmlElement e = GetXmlElement(Profile, Keys.ObjectTypesToLoad);
				Profile.PrependChild(e);

				GetXmlElement(Profile, Keys.ObjectTypesToLoad).InnerXml =
						System.Environment.NewLine + value;
			}
		}

		private CoreProject TP
		{
			// Every use of TP reads Core.TempProject anew, so loading and filling always act on
			// whichever session project is current at that moment.
			get { return SelsaRen.Diff.Shared.Engine.Core.TempProject; }
		}

		/// <summary>
		/// Gets project profile.
		/// </summary>
		public virtual XmlElement Profile
		{
			get
			{
				XmlElement xe = GetXmlElement(Keys.Profile);

				// Each read stamps Version="3", so merely reading the profile marks it as the new
				// layout, and callers such as GetCheckedAsXml rewrite the attribute on every call.
				xe.SetAttribute(VERSION, DiffProject.NEW_VERSION);

				return xe;
			}

			set
			{
				// Only a Profile or the older CheckedProfile root is accepted; anything else
				// throws ProjectException.
				if (value.Name != Keys.Profile && value.Name != Keys.ProfileOld)
					throw new ProjectException(strings.ProfileHasInvalidFormat);

				XmlElement xe = this.Profile;

				// No Version attribute means the old layout, where each object type is a child
				// named by the type's ToString text; its content becomes that type's selection and
				// CompareAll="0" turns the type's filter on. Existing profile content is not
				// cleared in this branch.
				XmlAttribute xa = value.Attributes[VERSION];
				if (xa == null)
				{
					//old profile
					foreach (SqlObjClass so in TP.Catalog.CollectionsByObjectClass.Keys)
					{
						XmlElement p = value[so.ToString()];
						if (p != null)
						{
							SetProfileAsXml(so, p.InnerXml);
							SetUseFilter(so, p.GetAttribute("CompareAll") == "0");
						}
					}

					XmlElement olt = value["ObjectTypesToLoad"];
					if (olt != null)
						ObjectTypesToLoad = olt.InnerXml;
				}
				else
				{
					// Current layout: the whole content of this profile is replaced by the
					// incoming one.
					xe.InnerXml = value.InnerXml;
				}
			}
		}

        /// <summary>
        /// Gets or sets profile as XML string.
        /// </summary>
        public string ProfileAsXml
        {
            get { return this.Profile.OuterXml; }
            set
            {
                XmlDocument doc = new XmlDocument();
                // Malformed text makes LoadXml throw before the profile is touched.
                doc.LoadXml(value);
                this.Profile = doc.DocumentElement;
            }
        }

		/// <summary>
		/// Gets object selection as XML string.
		/// </summary>
		/// <param name="objType">Database object type.</param>
		/// <returns></returns>
		public string GetCheckedAsXml(SqlObjClass objType)
		{
			XmlNode child;

			// Children are matched by comparing their Type attribute with the type's numeric value
			// as a long, e.g. a type whose value is 8 matches Type="8"; the first match wins, and
			// an empty result means the type has no stored selection.
			if (Profile.ChildNodes != null)
			{
				foreach (XmlNode childNode in Profile.ChildNodes)
				{
					child = childNode.Attributes["Type"];
					if (child != null)
					{
						if (child.Value == ((long)objType).ToString())
							return childNode.OuterXml;
					}
				}
			}

			return string.Empty;
		}

		/// <summary>
		/// Gets object selection as XML node.
		/// </summary>
		/// <param name="objType">Database object type.</param>
		/// <returns></returns>
		public XmlNode GetCheckedAsXmlNode(SqlObjClass objType)
		{
			// Same search as GetCheckedAsXml but returns the node itself, or null, so callers can
			// read its attributes such as CompareAll.
			if (Profile.ChildNodes != null)
			{
				foreach (XmlNode childNode in Profile.ChildNodes)
				{
					XmlNode child = childNode.Attributes["Type"];
					if (child != null)
					{
						if (child.Value == ((long)objType).ToString())
							return childNode;
					}
				}
			}

			return null;
		}

		/// <summary>
		/// Remoove profile elements by type. Element is invisible in profile while user don't browse node.
		/// </summary>
		/// <param name="objType">Database object type.</param>
		public void ClearProfileElements(SqlObjClass objType)
		{
			foreach (XmlNode childNode in Profile.ChildNodes)
			{
				XmlNode child = childNode.Attributes["Type"];
				if (child != null)
				{
					if (child.Value == ((long)objType).ToString())
					{
						// Only the first matching element is removed; returning right after
						// RemoveChild also stops the foreach over a collection that has just
						// changed.
						Profile.RemoveChild(childNode);

						return;
					}
				}
			}
		}

		/// <summary>
		/// Sets object selection as XML in profile.
		/// </summary>
		/// <param name="objType">Database object type.</param>
		public void SetProfileAsXml(SqlObjClass objType, string checkedAsXml)
		{
			// Clearing first keeps at most one element per type as long as every write comes
			// through here; null or empty input leaves the type with no entry.
			ClearProfileElements(objType);

			if (!string.IsNullOrEmpty(checkedAsXml))
			{
				XmlDocument doc = new XmlDocument();
				doc.LoadXml(checkedAsXml);
				// The parsed element belongs to a temporary document, so a copy made for m_doc is
				// appended instead.
				XmlElement node = XmlHelper.GetCopyWithName(m_doc, doc.DocumentElement, doc.DocumentElement.Name);
				Profile.AppendChild(node);
			}
		}

		/// <summary>
		/// Clears objects selection.
		/// </summary>
		public void ClearObjectsSelection()
		{
			// A single call removes every typed selection element and UsingFilters element from
			// Profile, and one UsingFilters from the project element.
			foreach (XmlNode child in Profile.ChildNodes.Cast<XmlNode>().ToList())
			{
				// The children were copied into a list beforehand, so removing from Profile inside
				// this loop does not disturb the iteration.
				XmlNode childAtr = child.Attributes["Type"];
				if (childAtr != null)
				{
					Profile.RemoveChild(child);
					continue;
				}
				if (child.Name.Equals("UsingFilters"))
				{
					Profile.RemoveChild(child);
					continue;
				}
			}
			foreach (XmlNode child in xe.ChildNodes)
			{
				if (child.Name.Equals("UsingFilters"))
				{
					xe.RemoveChild(child);
					// The loop stops after the first removal, since continuing a foreach over
					// xe.ChildNodes after RemoveChild would walk a changed collection.
					break;
				}
			}
		}

		/// <summary>
		/// Fills checkedProfile from project.
		/// </summary>
		public void FillCheckedProfile(CoreProject project)
		{
			ICatalog catalog = project.Catalog;

			// Loading types are written first, then filter flags, then selections. Only loaded
			// collections, plus the Other type in every case, overwrite their entry; types whose
			// collection was not loaded keep whatever entry the profile already holds.
			FillObjectTypesToLoad(project);

			FillUseFilters(project);

			foreach (SqlObjClass type in catalog.CollectionsByObjectClass.Keys)
			{
				IMatchedObjectsCollection col = (IMatchedObjectsCollection)catalog.CollectionsByObjectClass[type];
				if (col.Loaded || (ulong)type == (ulong)DatabaseObjectType.Other)
				{
					SetProfileAsXml(type, col.CheckedAsXml);
				}
			}
		}

		/// <summary>
		/// Gets object selection.
		/// </summary>
		/// <param name="project">Project as source.</param>
		/// <returns></returns>
		public string GetObjectSelection(CoreProject project)
		{
			// Concatenates the CheckedAsXml of each loaded collection, one per line; the result
			// has no single root, which is why SetObjectSelection wraps it in a temporary element.
			// Unlike FillCheckedProfile, the Other type is included only when loaded.
			StringBuilder sb = new StringBuilder();

			ICatalog catalog = project.Catalog;

			foreach (SqlObjClass type in catalog.CollectionsByObjectClass.Keys)
			{
				IMatchedObjectsCollection col = (IMatchedObjectsCollection)catalog.CollectionsByObjectClass[type];
				if (col.Loaded)
				{
					sb.AppendLine(col.CheckedAsXml);
				}
			}

			return sb.ToString();
		}

		/// <summary>
		/// Sets object selection.
		/// </summary>
		/// <param name="selection">Selection (xml).</param>
		public virtual void SetObjectSelection(string selection)
		{
			// null is ignored; text with no typed elements changes nothing.
			if (selection == null)
				return;

			XmlDocument d = new XmlDocument();
			// The temporary wrapper gives the sibling elements a parent so InnerXml can parse
			// them.
			XmlElement x = d.CreateElement("temp");
			x.InnerXml = selection;

			foreach (XmlNode node in x.ChildNodes)
			{
				if (node is XmlElement && (node as XmlElement).HasAttribute("Type"))
				{
					// Type must be unsigned integer text, e.g. Type="8" replaces the stored entry
					// for type 8, while non-numeric text throws. Types absent from selection keep
					// their old entries.
					SqlObjClass type = (SqlObjClass)Convert.ToUInt64(node.Attributes["Type"].Value);
					SetProfileAsXml(type, node.OuterXml);
				}
			}
		}

		/// <summary>
		/// Gets section "MapDbTypeToFileName" from project file.
		/// </summary>
        /// <param name="mapIndex"> Index of the map.</param>
		/// <returns>Map as DbTypeToFileNameMap object.</returns>
		public DbTypeToFileNameMap GetMapDbTypeToFileName(int mapIndex)
		{
			// Only maps 1 and 2 exist; any other index yields null.
			if (mapIndex != 1 && mapIndex != 2)
				return null;

			// Starts from the default map, so only item types known there can be overridden; XML
			// items whose Type the map does not know are skipped, and absent attributes keep the
			// default values.
			DbTypeToFileNameMap map = ScriptFolderInfo.CreateDbTypeToFileNameMap();
			XmlElement xe = GetXmlElement(this.xe, "MapDbTypeToFileName" + mapIndex);
			foreach (XmlNode child in xe.ChildNodes)
			{
				XmlAttribute at = child.Attributes["Type"];
				if (at != null && !string.IsNullOrEmpty(at.Value))
				{
					DbTypeToFileNameMapItem item = map[at.Value];
					if (item != null)
					{
						// Ordinal comparison with "1": "1" means true, while "0", "true" or any
						// other text means false.
						if (child.Attributes["WriteToSubfolder"] != null)
							item.WriteToSubfolder = string.Compare(child.Attributes["WriteToSubfolder"].Value, "1", StringComparison.Ordinal) == 0;

						if (child.Attributes["FileName"] != null)
							item.FileName = child.Attributes["FileName"].Value;

						if (child.Attributes["Extension"] != null)
							item.Extension = child.Attributes["Extension"].Value;

						if (child.Attributes["Folder"] != null)
							item.Folder = child.Attributes["Folder"].Value;

						// Unlike the other attributes, IsIncluded is forced to true when absent
						// rather than keeping the default.
						if (child.Attributes["IsIncluded"] != null)
							item.IsIncluded = string.Compare(child.Attributes["IsIncluded"].Value, "1", StringComparison.Ordinal) == 0;
						else
							item.IsIncluded = true;
					}
				}
			}

			return map;
		}

		/// <summary>
		/// Sets section "MapDbTypeToFileName" to project file.
		/// </summary>
		/// <param name="mapIndex">Index of the map.</param>
		/// <param name="map">Map.</param>
		public void SetMapDbTypeToFileName(int mapIndex, DbTypeToFileNameMap map)
		{
			// An invalid index or a null map leaves the section untouched.
			if ((mapIndex != 1 && mapIndex != 2) || map == null)
				return;

			XmlElement xe = GetXmlElement(this.xe, "MapDbTypeToFileName" + mapIndex);

			StringBuilder builder = new StringBuilder("");
			foreach (DbTypeToFileNameMapItem item in map.Map)
			{
				// The values are escaped before they are inserted into the XML text.
				builder.AppendFormat("\t<Item Type=\"{0}\" WriteToSubfolder=\"{1}\" " +
					"FileName=\"{2}\" Extension=\"{3}\" Folder=\"{4}\" IsIncluded=\"{5}\" />\r\n",
					item.Type,
					item.WriteToSubfolder ? "1" : "0",
					System.Security.SecurityElement.Escape(item.FileName),
					System.Security.SecurityElement.Escape(item.Extension),
					System.Security.SecurityElement.Escape(item.Folder),
                    item.IsIncluded ? "1" : "0");
			}

			// The built text replaces the whole section, so item types not in map disappear from
			// it; booleans are written as "1" or "0" to match what GetMapDbTypeToFileName reads.
			xe.InnerXml = builder.ToString();
		}

		/// <summary>
		/// Gets MapDbTypeToFileName1 from project file.
		/// </summary>
		/// <value>Map as DbTypeToFileNameMap object.</value>
		public DbTypeToFileNameMap MapDbTypeToFileName1
		{
			// Each get builds a fresh map from the document, so changes to the returned object are
			// stored only when it is assigned back.
			get { return GetMapDbTypeToFileName(1); }
			set { SetMapDbTypeToFileName(1, value); }
		}

		/// <summary>
		/// Gets MapDbTypeToFileName2 from project file.
		/// </summary>
		/// <value>Map as DbTypeToFileNameMap object.</value>
		public DbTypeToFileNameMap MapDbTypeToFileName2
		{
			get { return GetMapDbTypeToFileName(2); }
			set { SetMapDbTypeToFileName(2, value); }
		}

		/// <summary>
		/// Applying profile to project.
		/// </summary>
		/// <param name="project">Project as TargetProject.</param>
		public void ApplyProfile(CoreProject project)
		{
			// ApplyLoadingObjects runs first and sets the loading types and CompareAll of every
			// collection; each collection then receives its stored selection XML, or an empty
			// string when the profile holds none for that type.
			ApplyLoadingObjects(project);
			ICatalog catalog = project.Catalog;

			foreach (SqlObjClass type in catalog.CollectionsByObjectClass.Keys)
			{
				IMatchedObjectsCollection col = (IMatchedObjectsCollection)catalog.CollectionsByObjectClass[type];
				col.UpdateSelection(GetCheckedAsXml(type), project.Options.IgnoreNewObjects,
					project.Options.IncludeForSyncBitwise);
			}
		}

		/// <summary>
		/// Reset check state for objects that is equal.
		/// </summary>
		public void ResetCheckStateForEqualObjects(CoreProject project)
		{
			ICatalog catalog = project.Catalog;

			foreach (SqlObjClass type in catalog.CollectionsByObjectClass.Keys)
			{
				IMatchedObjectsCollection col = (IMatchedObjectsCollection)catalog.CollectionsByObjectClass[type];
				foreach (IMatchedObject m in col)
				{
					// Only objects that were compared and found equal are unchecked; differing or
					// not yet compared objects keep their check state.
					if (m.Compared && m.Equal)
					{
						m.CheckedForSynchronize = false;
					}
				}
			}
		}

		public void UpdateComparedDate()
		{
			// The new time goes into this document and, for a project with a file, into that file
			// through a separate SampleProject that loads it, changes only Processed and saves it,
			// so other unsaved edits in this instance are not written.
			Processed = System.DateTime.Now;

			if (!IsNew)
			{
				SampleProject sp = new SampleProject();
				sp.SuppressException = true;
				sp.LoadFromFile(FileName);
				sp.Processed = Processed;
				sp.Save(FileName);
			}
		}

		/// <summary>
		/// Applies loading objects.
		/// </summary>
		/// <param name="p">Project as parent.</param>
		private void ApplyLoadingObjects(CoreProject p)
		{
			try
			{
				// Every collection starts at CompareAll true, so a type without a stored flag
				// compares everything.
				p.Options.StructureLoadingObjects.AsXml = ObjectTypesToLoad;

				foreach (IMatchedObjectsCollection c in p.Catalog.CollectionsByObjectClass.Values)
				{
					c.CompareAll = true;
				}

				// With UsingFilters in either place, CompareAll is the inverse of the stored
				// filter flag: flag "1" gives false.
				if (xe["UsingFilters"] != null || this.Profile["UsingFilters"] != null)
				{
					foreach (IMatchedObjectsCollection col in p.Catalog.CollectionsByObjectClass.Values)
					{
						col.CompareAll = !GetUseFilter(col.ObjectClass);
					}
				}
				else
				{
					//for compatibility with previous version of profile
					foreach (SqlObjClass type in p.Catalog.CollectionsByObjectClass.Keys)
					{
						IMatchedObjectsCollection col = (IMatchedObjectsCollection)p.Catalog.CollectionsByObjectClass[type];

						// When no usable CompareAll attribute exists, a type with no stored
						// selection compares all objects and a type with a selection is filtered.
						string s = GetCheckedAsXml(type);

						bool comparisonTagFound = false;
						try
						{
							XmlNode xn = this.GetCheckedAsXmlNode(type);
							if(xn != null)
							{ 
								XmlAttribute xtag = xn.Attributes["CompareAll"];
								if (xtag != null)
								{
									// The text goes through Int16 then Boolean: "0" gives false,
									// "1" or "2" give true; text that fails to convert is
									// swallowed and the fallback below applies.
									col.CompareAll = Convert.ToBoolean(Convert.ToInt16(xtag.Value));
									comparisonTagFound = true;
								}
							}
						}
						catch
						{

						}
						
						// fallback to old behavior
						if(!comparisonTagFound)
							col.CompareAll = string.IsNullOrEmpty(s);
					}
				}

			}
			catch (Exception)
			{
				// Any failure, such as unreadable ObjectTypesToLoad text, is reported as
				// ProjectException, and collections may already be partly updated.
				throw new ProjectException(strings.ThisIsNotStructModeProfile);
			}
		}

		/// <summary>
		/// Usings the filters.
		/// </summary>
		public XmlElement UsingFilters
		{
			get
			{
				// Reading this property can move a UsingFilters element out of xe into Profile, so
				// it changes the document.
				return GetUsingFiltersWithAccommodationToPrevVersion;
			}

			set
			{
				// Only the child content of value is copied; the per-type flags are attributes and
				// are set through SetUseFilter or UsingFiltersAsXml.
				GetUsingFiltersWithAccommodationToPrevVersion.InnerXml = value.InnerXml;
			}
		}

		private XmlElement GetUsingFiltersWithAccommodationToPrevVersion
		{
			get
			{
				// If section previously stored in "Options" then remove from there and
				// store them in the "Profile" section.
				XmlNode usingFiltersPrevVersionNode = null;
				foreach (XmlNode item in xe)
				{
					if (item.Name == "UsingFilters")
					{
						usingFiltersPrevVersionNode = item;
						break;
					}
				}

				XmlNode usingFilterCurrentProfileNode = null;
				foreach (XmlNode item in Profile.ChildNodes)
				{
					if (item.Name == "UsingFilters")
					{
						usingFilterCurrentProfileNode = item;
						break;
					}
				}

				// When both places hold UsingFilters, the one under xe is dropped and the Profile
				// one wins; when only xe has one, it is moved into Profile unchanged.
				if (usingFiltersPrevVersionNode != null)
				{
					this.xe.RemoveChild(usingFiltersPrevVersionNode);
					if (usingFilterCurrentProfileNode == null)
					{
						Profile.AppendChild(usingFiltersPrevVersionNode);
					}
				}

				return GetXmlElement(this.Profile, "UsingFilters");
			}
		}

		/// <summary>
		/// Gets project filters as XML string.
		/// </summary>
		public string UsingFiltersAsXml
		{
			get { return UsingFilters.OuterXml; }

			set
			{
				XmlElement e = UsingFilters;

				// All existing flags are dropped first, so null or empty text leaves every type
				// unfiltered; otherwise the root's attributes are copied one by one and its child
				// content is ignored.
				e.RemoveAllAttributes();

				if (!string.IsNullOrEmpty(value))
				{
					XmlDocument doc = new XmlDocument();
					doc.LoadXml(value);

					foreach (XmlAttribute attr in doc.DocumentElement.Attributes)
					{
						e.SetAttribute(attr.Name, attr.Value);
					}
				}
			}
		}

		/// <summary>
		/// Gets if use filter for database object type.
		/// </summary>
		public bool GetUseFilter(SqlObjClass objType)
		{
			// The attribute name is objType.ToString(); only the exact value "1" means filtered,
			// and an absent attribute means not filtered.
			XmlAttribute xa = UsingFilters.Attributes[objType.ToString()];
			return xa != null && xa.Value == "1";
		}

		/// <summary>
		/// Sets value if use filter for database object type.
		/// </summary>
		internal void SetUseFilter(SqlObjClass objType, bool useFilter)
		{
			UsingFilters.SetAttribute(objType.ToString(), useFilter ? "1" : "0");
		}

		/// <summary>
		/// Applies filtering to project.
		/// </summary>
		/// <param name="project">Project as target.</param>
		public void ApplyUseFilters(CoreProject project)
		{
			foreach (IMatchedObjectsCollection col in project.Catalog.CollectionsByObjectClass.Values)
			{
				// ApplyUseFilters and FillUseFilters are inverses: CompareAll false stores "1",
				// and "1" restores CompareAll false.
				col.CompareAll = !GetUseFilter(col.ObjectClass);
			}
		}

		/// <summary>
		/// Fills filters from project.
		/// </summary>
		/// <param name="project">Project as source.</param>
		public void FillUseFilters(CoreProject project)
		{
			foreach (IMatchedObjectsCollection col in project.Catalog.CollectionsByObjectClass.Values)
			{
				SetUseFilter(col.ObjectClass, !col.CompareAll);
			}
		}

		/// <summary>
		/// Gets Owner Mapping section from project file.
		/// </summary>
		public string OwnerMapping
		{
			get { return GetXmlElement(Keys.OwnerMapping).InnerXml; }
			set { GetXmlElement(Keys.OwnerMapping).InnerXml = value; }
		}

		/// <summary>
		/// Gets Owner Filter section from project file.
		/// </summary>
		public string OwnerFilter
		{
			get { return GetXmlElement(Keys.OwnerFilter).InnerXml; }
			set { GetXmlElement(Keys.OwnerFilter).InnerXml = value; }
		}

		/// <summary>
		/// Gets Synchronization Wizard section from project file.
		/// </summary>
		protected string SyncWizardSection
		{
			get { return GetXmlElement(Keys.SynchronizationWizard).InnerXml; }
			set { GetXmlElement(Keys.SynchronizationWizard).InnerXml = value; }
		}

		protected string ReportOptionsSection
		{
			get { return GetXmlElement(Keys.ReportOptions).InnerXml; }
			set { GetXmlElement(Keys.ReportOptions).InnerXml = value; }
		}

		/// <summary>
		/// Gets comparison direction section from project file.
		/// </summary>
		protected string SyncDirection
		{
			get { return GetXmlElement(Keys.SyncDirection).InnerXml; }
			set { GetXmlElement(Keys.SyncDirection).InnerXml = value; }
		}

		/// <summary>
		/// Gets version section from project file.
		/// </summary>
		public string AppVersion
		{
			get { return GetXmlElement(Keys.AppVersion).InnerXml; }
			set { GetXmlElement(Keys.AppVersion).InnerXml = value; }
		}

		/// <summary>
		/// Gets patterns from project file.
		/// </summary>
		/// <returns>Reference to custom XML section object.</returns>
		public XmlElement ObjectPatterns
		{
			get { return GetXmlElement(Keys.ObjectsPatterns); }
			set { GetXmlElement(Keys.ObjectsPatterns).InnerXml = value.InnerXml; }
		}

		public void SetProjectSource(CoreProject project)
		{
			// FillProjectDocument() reads projectSource, so this or Save, SaveAs, SaveProfile or
			// FillProjectDocument(project) must have run first.
			projectSource = project;
		}

		#region Functions
		public static string GetNewProjectName(CoreProject tp)
		{
			// Names come only from live databases: live "Sales" and "Stage" give "Sales_Stage",
			// live "Sales" with a snapshot gives "Sales", and two snapshots give an empty string.
			DiffDatabaseInfo dbi1 = tp.Database1.DatabaseInfo;
			DiffDatabaseInfo dbi2 = tp.Database2.DatabaseInfo;

			StringBuilder builder = new StringBuilder();
			if (string.IsNullOrEmpty(dbi1.SnapshotFilename))
			{
				builder.Append(dbi1.DatabaseName);
			}

			if (string.IsNullOrEmpty(dbi2.SnapshotFilename))
			{
				if (builder.Length > 0)
				{
					builder.Append('_');
				}

				builder.Append(dbi2.DatabaseName);
			}

			return builder.ToString();
		}

		/// <summary>
		/// Prepares to save.
		/// </summary>
		private void PrepareToSave(CoreProject project)
		{
			projectSource = project;
		}

		/// <summary>
		/// Saves the specified project.
		/// </summary>
		/// <param name="project">The project.</param>
		public void Save(SelsaRen.Diff.Shared.Engine.CoreProject project)
		{
			// A new project has no file yet, so saving goes through SaveAs and its dialog.
			if (IsNew)
			{
				this.SaveAs(project);
			}
			else
			{
				this.PrepareToSave(project);
                this.Save(this.FileName);
            }
		}

        /// <summary>
        /// Saves the internal.
        /// </summary>
        /// <param name="filename">The filename.</param>
        protected void SaveInternal(string filename)
        {
            this.Save(filename);
        }

		/// <summary>
		/// Saves as the specified project.
		/// </summary>
		/// <param name="project">The project.</param>
		public void SaveAs(CoreProject project)
		{
			PrepareToSave(project);

			string s = DialogHelper.ShowSaveFileDialog(null, GuiStrings.FileSaveProjectAs, this.Filter, FileName, ProjectFolder);

			// An empty result means the dialog was cancelled and nothing is written, though
			// projectSource has already been replaced.
			if (!string.IsNullOrEmpty(s))
			{
				s = AppendExtensionToFileName(s);

				Save(s);
			}
		}

		protected string Filename
		{
			get { return this.FileName; }
		}

		private string AppendExtensionToFileName(string fileName)
		{
			// For example "report" becomes "report.axds", while "report.axds" is kept as is.
			if (!fileName.EndsWith(DiffProjectExtension))
			{
				fileName += "." + DiffProjectExtension;
			}
			return fileName;
		}

		/// <summary>
		/// Saves the profile.
		/// </summary>
		/// <param name="profilePath">The profile path.</param>
		/// <param name="project">The project.</param>
		public void SaveProfile(string profilePath, CoreProject project)
		{
			// The whole project document is refilled even when profilePath is empty, so the
			// written Profile reflects the current selection; only the Profile element goes to the
			// file.
			FillProjectDocument(project);
			if (!string.IsNullOrEmpty(profilePath))
			{
				Structure.WriteScript(profilePath, XmlHelper.GetFormattedXml(Profile));
			}
		}

		/// <summary>
		/// Loads the profile.
		/// </summary>
		/// <param name="profilePath">The profile path.</param>
		/// <param name="project">The project.</param>
		public void LoadProfile(string profilePath, CoreProject project)
		{
			if (!string.IsNullOrEmpty(profilePath))
			{
				// Goes through ProfileAsXml, so both old and new profile layouts are accepted
				// before the profile is applied to project.
				ProfileAsXml = File.ReadAllText(profilePath);
				ApplyProfile(project);
			}
		}

		/// <summary>
		/// Store project params into project document.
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
	    
		public override void FillProjectDocument()
		{
			// Writing always stamps version 3, so a file read as version 2 is saved in the new
			// layout.
			Version = NEW_VERSION;
			// Set version of the application that created this
			AppName = "SelsaRen Diff";
			AppVersion = GetProductVersion().ToString();
			// projectSource must be set; when it is null the first dereference below throws.
			CoreProject p = projectSource;

			LogonInfo = p.Database1.AsXml;
			LogonInfo2 = p.Database2.AsXml;
            
			Options = p.Options.AsXmlString;
			
			FillCheckedProfile(p);
			OwnerMapping = p.Structure.OwnersMap.AsXml;
			OwnerFilter = p.Structure.OwnersFilter.AsXml;
			this.SyncWizardSection = this.SynchronizationWizardOptions.GetAsXml();
            this.ReportOptionsSection = this.ReportSettings.GetAsXml();
            // The direction is stored as its integer value, which ReadProjectDocument parses back
            // with Convert.ToInt32.
            this.SyncDirection = ((int)p.ComparisonDirection).ToString();

			if (!IsSqlServerProject)
			{
                // Package connections are taken from TP's package project rather than p, and only
                // for a project that is not a SQL Server project.
                this.PackageLogonInfo = TP.PackageProject.ConnectionMaster.GetXml(true);
                this.PackageLogonInfo2 = TP.PackageProject.ConnectionTarget.GetXml(false);
			}
		}

		public void FillObjectTypesToLoad(CoreProject project)
		{
			ObjectTypesToLoad = project.Options.StructureLoadingObjects.AsXml;
		}

		/// <summary>
		/// Assigns the db XML.
		/// </summary>
		/// <param name="db">The db.</param>
		/// <param name="session">The session.</param>
		private void AssignDbXml(DatabaseMetadataCatalog db, string session)
		{
			try
			{
				// Version 2 logons are assigned through AsXml; later versions go through
				// ParseDatabaseInfoXml.
				if (Version == "2")
				{
					db.AsXml = session;
				}
				else
				{
					db.ParseDatabaseInfoXml(session);
				}
			}
			catch (System.Security.Cryptography.CryptographicException)
			{
				// A password that cannot be decrypted does not stop loading: the user is warned
				// with the server and database names and the rest of the project is read.
				string pattern = strings.CantDecryptPasswordFor + Environment.NewLine;
				string message = string.Format(pattern, db.DatabaseInfo.ServerName, db.DatabaseInfo.DatabaseName);

				MetroMessage.Warning(null, message, System.Windows.Forms.MessageBoxButtons.OK);
			}
		}

		private bool ReadFromOldProject()
		{
			// try to parse from old structure
			DiffProject1 Pr = new DiffProject1();

			// The older-format reader parses the current document; false from it makes
			// ReadProjectDocument return false.
			if (Pr.LoadFromXml(m_doc.DocumentElement.OuterXml))
			{
				// change profile structure here
				this.synchronizationWizardOptions.SetXml(Pr.SyncWizard.GetAsXml());
				this.ProfileAsXml = Pr.CheckedProfileAsXml;

				// FillProjectDocument(TP) rewrites every section in the current layout and sets
				// projectSource to TP; it also rebuilds Profile from TP's collections, which is
				// why the old selection is assigned again right after.
				FillProjectDocument(TP);
				this.ProfileAsXml = Pr.CheckedProfileAsXml;
				// Old section names are removed only after their contents have been carried over.
				RemoveSection(Keys.ProfileOld);
				RemoveSection(Keys.SynchronizationWizardOld);
				
				return true;
			}
			return false;
		}

		private void RemoveSection(string keyName)
		{
			XmlElement e = xe[keyName];
			if(e != null)
				xe.RemoveChild(e);
		}

		/// <summary>
		/// Read project from XML.
		/// </summary>
		public override bool ReadProjectDocument(bool firstTime)
		{
			// After a successful migration Version is "3", so AssignDbXml below takes the
			// ParseDatabaseInfoXml path.
			if (Version != CURRENT_VERSION && Version != NEW_VERSION)
			{
				if (!ReadFromOldProject())
					return false;
			}

			try
			{
				// firstTime skips the file existence check; on later reads a file that does not
				// exist returns false before TP is touched.
				if (!firstTime)
				{
					if (!IsExists)
						return false;
				}

				AssignDbXml(TP.Database1, LogonInfo);
				AssignDbXml(TP.Database2, LogonInfo2);

				// The session's IgnoreOptions flag survives loading: it is saved, the stored
				// options are applied, then it is put back, so a true flag stays true even if the
				// file holds false.
				bool ignoreOptions = TP.Options.CommonGeneral.IgnoreOptions;
				TP.Options.AsXmlString = Options;
				TP.Options.CommonGeneral.IgnoreOptions = ignoreOptions;

				TP.Options.DefaultDatabaseNameInited = true;

				TP.Structure.OwnersMap.AsXml = OwnerMapping;
				TP.Structure.OwnersFilter.AsXml = OwnerFilter;
				this.SynchronizationWizardOptions.SetXml(this.SyncWizardSection);
				this.ReportSettings.SetXml(this.ReportOptionsSection);

				// With IgnoreObjectSelection set, the filter flags, loading types and CompareAll
				// values in TP are left as they are.
				if (!IgnoreObjectSelection)
				{
					if (xe["UsingFilters"] != null || this.Profile["UsingFilters"] != null)
						ApplyUseFilters(TP);
					ApplyLoadingObjects(TP);
				}
				
				TP.MapDbTypeToFileName1 = MapDbTypeToFileName1;
				TP.MapDbTypeToFileName2 = MapDbTypeToFileName2;

				// Load SSIS package connection properties if this is a package project
				if (!this.IsSqlServerProject)
				{
					XmlElement xeConn;

					xeConn = this.GetXmlElement(Keys.xsPackageLogon);
					// Each connection is created from its section by SSISConnectionFactory; when
					// the factory returns null the connection stays null and no parsing is done.
					if (xeConn != null)
					{
						TP.PackageProject.ConnectionMaster = SSISConnectionFactory.Get(xeConn);
						if (TP.PackageProject.ConnectionMaster != null)
						{
							TP.PackageProject.ConnectionMaster.ParseXml(xeConn);
						}
					}

					xeConn = this.GetXmlElement(Keys.xsPackageLogon2);
					if (xeConn != null)
					{
						TP.PackageProject.ConnectionTarget = SSISConnectionFactory.Get(xeConn);
						if (TP.PackageProject.ConnectionTarget != null)
						{
							TP.PackageProject.ConnectionTarget.ParseXml(xeConn);
						}
					}
				}

				try
				{
					// A direction that is not an integer or does not fit is ignored, leaving TP's
					// previous direction.
					TP.ComparisonDirection = (ComparisonDirection)(Convert.ToInt32(SyncDirection));
				}
				catch (FormatException)
				{
				}
				catch (OverflowException)
				{
				}

				return true;
			}
			catch (Exception)
			{
				// Any other failure inside this block surfaces as ProjectException; failures in
				// ReadFromOldProject above are not wrapped.
				throw new ProjectException(strings.WrongProjectStructure);
			}
		}

		#endregion

		public override string Filter
		{
			get { return DiffProject.GetProjectFilter(); }
		}

		public override void New()
		{
			// The session project and this document are reset before base.New runs.
			ProcessNewProjectInternal();
			base.New();
		}

		protected virtual void ProcessNewProjectInternal()
		{
			// One empty session is cloned into both database slots, so the two start out alike and
			// without a database name.
			DiffDatabaseInfo db = new DiffSession();
			db.DatabaseName = string.Empty;
			Comments = string.Empty;
			Name = "New Project";
			TP.Database1.DatabaseInfo.Clone(db);
			TP.Database2.DatabaseInfo.Clone(db);
			this.ObjectPatterns.RemoveAll();

			// Wizard options are reset from a fresh instance's XML, then the default sync script
			// path is set.
			SynchronizationWizardOptions wo = new SynchronizationWizardOptions();
			this.SynchronizationWizardOptions.SetXml(wo.GetAsXml());
			this.SynchronizationWizardOptions.SetDefaultSyncScriptPath();

			TP.Structure.OwnersFilter.Filter.Clear();
			TP.Structure.OwnersMap.OwnersMap.Clear();
			TP.Structure.OwnersMap.OwnersMap.Clear();
			TP.MapDbTypeToFileName1.InitFrom(SelsaRen.Diff.Shared.Engine.Options.Options.MapDbTypeToFileName);
			TP.MapDbTypeToFileName2.InitFrom(SelsaRen.Diff.Shared.Engine.Options.Options.MapDbTypeToFileName);
			// Options come from the defaults, and DefaultDatabaseNameInited is left false here,
			// whereas ReadProjectDocument sets it true.
			TP.Options.OptionsFromXml(SelsaRen.Diff.Shared.Engine.Options.Options.DefaultOptions.OptionsToXml());
			TP.ComparisonDirection = ComparisonDirection.FromMasterToTarget;
			TP.Options.DefaultDatabaseNameInited = false;

			// The object selection is cleared last, after the other sections are reset.
			this.ClearObjectsSelection();
		}

        internal System.Xml.XmlDocument Doc
        {
            get { return m_doc; }
        }
		#endregion

		public static void Backup(DiffProject pr)
		{
			// Flags and file name are always recorded; the document XML is kept only for a project
			// that exists, and FillProjectDocument() runs first, so that project's projectSource
			// must already be set.
			storedState.IsExists = pr.IsExists;
			storedState.IsNew = pr.IsNew;
			storedState.IsDirty = pr.IsDirty;
			storedState.FileName = pr.FileName;
			System.IO.StringWriter sw = new System.IO.StringWriter(new System.Text.StringBuilder());
			if (pr.IsExists)
			{
				pr.FillProjectDocument();
				pr.Doc.Save(sw);
				storedState.xmlContent = sw.ToString();
			}
			else
				storedState.xmlContent = string.Empty;
		}

		public static void Unbackup(DiffProject pr)
		{
			// The document is reloaded only if it existed at backup time; flags and file name are
			// assigned after the reload, so the backed-up values are final whatever LoadFromXml
			// left in them. Without a prior Backup, the default struct gives false flags and a
			// null file name.
			if (storedState.IsExists)
			{
				pr.LoadFromXml(storedState.xmlContent);
			}

			pr.IsExists = storedState.IsExists;
			pr.IsNew = storedState.IsNew;
			pr.IsDirty = storedState.IsDirty;
			pr.FileName = storedState.FileName;
		}

		/// <summary>
		/// Value type held in the static storedState field; Backup assigns its fields in place.
		/// </summary>
		private struct StoredState
		{
			public bool IsExists;
			public bool IsNew;
			public bool IsDirty;
			public string FileName;
			public string xmlContent;
		}
	}
}
