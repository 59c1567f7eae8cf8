/*
 * Runs a schema comparison for the main grid and exposes the compared catalog as grid rows and
 * counts. DoCompare prepares script-folder info for both sides and opens a modal progress dialog
 * with OnCompare attached as its start-work handler. When the dialog returns OK, DoCompare swaps
 * the temporary project in as the current one held in the shared Commons state. OnCompare reloads
 * script files, users and the catalog, then compares; the script-file errors it collects in
 * m_errsCreationScriptFolder are shown by DoCompare afterwards. UncheckFilteredOutObjects and
 * RestoreCheckStateForFilteredOutObjects work as a pair and share a list of the objects unchecked
 * in between.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.SqlClient;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraTreeList;
using SelsaRen.Common;
using SelsaRen.Common.Db;
using SelsaRen.Common.DbObjectCollection;
using SelsaRen.Common.Dependency;
using SelsaRen.Common.SC;
using SelsaRen.Common.Scripting;
using SelsaRen.Common.Shared;
using SelsaRen.Common.Text;
using SelsaRen.Common.UI.Forms;
using SelsaRen.Common.UI.MainGridFolder;
using SelsaRen.Common.UI.Metro;
using SelsaRen.Diff.Common;
using SelsaRen.Diff.Engine;
using SelsaRen.Diff.Engine.Datasources;
using SelsaRen.Diff.Engine.Db;
using SelsaRen.Diff.Engine.Db.CatalogObjects;
using SelsaRen.Diff.UI.Exports;
using SelsaRen.Diff.UI.Controls.MainGrid;
using SelsaRen.Diff.UI.Forms;
using Image = System.Drawing.Image;
using SelsaRen.Common.Logging;
using SelsaRen.Diff.Engine.SourceControls;
using System.Linq;

namespace SelsaRen.Diff.UI.Controls.MainGrid
{
	/// <summary>
	/// the ds for main grid
	/// </summary>
	public class MainGridDatasource
	{
		/// <summary>
		/// Information will be retrieved from Source Control
		/// </summary>
		private bool m_retrieveFilesFromSC =  false;

		/// <summary>
		/// the caption of main grid
		/// </summary>
		public string Caption
		{
			get
			{
				// The project name prefix is added only when a project exists. For a project named
				// "A&B", the caption becomes "A&&B - " followed by the product name, because
				// WinForms would otherwise read a single ampersand as a mnemonic marker and hide
				// it.
				string projectName = this.RootDiffProject.IsExists ? string.Format("{0} - ", RootDiffProject.ProjectName) : string.Empty;
		
				return string.Format("{0}{1}", projectName.Replace("&", "&&"), Application.ProductName);
			}
		}

		/// <summary>
		/// errors when creating script folders
		/// </summary>
		string m_errsCreationScriptFolder = string.Empty;

		/// <summary>
		/// m_lastDb1
		/// </summary>
		SelsaRen.Common.Db.IDatabaseInfo m_lastDb1;
		/// <summary>
		/// m_lastDb2
		/// </summary>
		SelsaRen.Common.Db.IDatabaseInfo m_lastDb2;
		/// <summary>
		/// m_isRefresh
		/// </summary>
		bool m_isRefresh;

		/// <summary>
		/// is exists
		/// </summary>
		public bool IsExists
		{
			get
			{
				return RootDiffProject.IsExists;
			}
		}

		/// <summary>
		/// the diff project
		/// </summary>
		internal DiffProject RootDiffProject
		{
			// The root project is stored in the shared Commons state, so every instance of this
			// class reads and replaces the same object.
			set { Commons.RootDiffProject = value; }
			get { return Commons.RootDiffProject; }
		}

		/// <summary>
		/// the database metadata catalog
		/// </summary>
		internal DatabaseMetadataCatalog DestinationDatabase
		{
			// Reads through Commons.CurrentProject, which DoCompare replaces after a successful
			// comparison, so the catalog returned follows whichever project was adopted last.
			get { return Commons.CurrentProject.DestinationDatabase; }
		}

		/// <summary>
		/// the core project
		/// </summary>
		internal CoreProject CP
		{
			get
			{
				return Commons.CurrentProject;
			}
		}


		/// <summary>
		/// progress bar
		/// </summary>
		SelsaRen.Diff.UI.Forms.DiffProgressForm m_progressBarFormForComparison;

		private bool IsOneDatasourceSCC
			{
			get
			{
				// True when either side is a source-control datasource whose connection is not
				// native. The cast to ISCConnectionInfo is reached only after the type is
				// confirmed as SourceControl, because && and || short-circuit.
				return ((Commons.TemporaryProject.Database1.DatabaseInfo.DiffSourceType == DiffDataSourceType.SourceControl && !((ISCConnectionInfo)Commons.TemporaryProject.Database1.DatabaseInfo).IsNative) ||
					(Commons.TemporaryProject.Database2.DatabaseInfo.DiffSourceType == DiffDataSourceType.SourceControl && !((ISCConnectionInfo)Commons.TemporaryProject.Database2.DatabaseInfo).IsNative));
			}
		}

		/// <summary>
		///TemporaryProject To CoreProject
		/// </summary>
		internal void TempProjectToCoreProject()
		{
			// The current project is freed only when it is a different object from the temporary
			// one; otherwise the project about to be adopted would itself be released.
			if (Commons.CurrentProject != null && Commons.CurrentProject != Commons.TemporaryProject)
				Commons.CurrentProject.Free();

			Commons.CurrentProject = Commons.TemporaryProject;
			RootDiffProject.SetProjectSource(Commons.CurrentProject);
			// Unlike the adoption inside DoCompare, this path also marks the root project as
			// existing, which Caption and IsExists read.
			RootDiffProject.IsExists = true;
		}

		/// <summary>
		/// set Pre postprocessing Script
		/// </summary>
		/// <param name="doClearOnly"></param>
		internal static void SetPrePostprocessingScript(bool doClearOnly)
		{
		}

		/// <summary>
		/// UncheckFiltered OutObjects
		/// </summary>
		/// <returns></returns>
		internal bool UncheckFilteredOutObjects()
		{
			bool hasCheckedObjects = false;
			// The list is cleared first, so RestoreCheckStateForFilteredOutObjects only re-checks
			// objects unchecked by the latest call.
			m_notFilterMatchedCheckedObjects.Clear();
			foreach (IStructureCollection t in CP.Catalog.CollectionsByObjectClass.Values)
			{
				// Collections that are not loaded are skipped, unless their caption contains
				// "extended properties".
				if (t.Loaded || t.Caption.Contains("extended properties"))
				{
					foreach (CatalogObject c in t)
					{
						if (c.Compared)
						{
							if (c.CheckedForSynchronize)
							{
								// An object stays checked only if it matches the object filter and
								// passes its collection's filter; otherwise it is unchecked and
								// remembered. Example: three checked, compared objects where one
								// fails a filter leave two checked and one in the list, and the
								// method returns true.
								if (c.FilterMatched && t.CheckFilter(c))
								{
									hasCheckedObjects = true;
								}
								else
								{
									c.CheckedForSynchronize = false;
									m_notFilterMatchedCheckedObjects.Add(c);
								}
							}
						}


					}

				}
			}
			// False means no compared object remained checked after filtering, which includes the
			// case where every collection was skipped.
			return hasCheckedObjects;
		}


		/// <summary>
		/// Restore Check State For FilteredOutObjects
		/// </summary>
		internal void RestoreCheckStateForFilteredOutObjects()
		{
			// Re-checks every object recorded by the last UncheckFilteredOutObjects call, then
			// empties the list, so a second call restores nothing.
			foreach (CatalogObject m_obj in m_notFilterMatchedCheckedObjects)
			{
				m_obj.CheckedForSynchronize = true;
			}
			m_notFilterMatchedCheckedObjects.Clear();
		}

		/// <summary>
		/// list of not Filter Matched and Checked Objects
		/// </summary>
		List<CatalogObject> m_notFilterMatchedCheckedObjects = new List<CatalogObject>();
		private bool AreDbInfoChanged()
		{
			// Compares the infos recorded at the end of the last DoCompare with the current
			// project's. On the first run m_lastDb1 is null, and DbInfoAreEqual treats null as
			// different, so the result is true.
			return !DbInfoAreEqual(m_lastDb1 as SelsaRen.Diff.Engine.Db.IDiffDatabaseInfo, Commons.CurrentProject.Database1.DatabaseInfo)
				    || !DbInfoAreEqual(m_lastDb2 as SelsaRen.Diff.Engine.Db.IDiffDatabaseInfo, Commons.CurrentProject.Database2.DatabaseInfo);
		}

		/// <summary>
		/// check whether two database infos are the same.
		/// </summary>
		/// <param name="db1"></param>
		/// <param name="db2"></param>
		/// <returns></returns>
		public static bool DbInfoAreEqual(SelsaRen.Diff.Engine.Db.IDiffDatabaseInfo db1, SelsaRen.Diff.Engine.Db.IDiffDatabaseInfo db2)
		{
			// A null on either side, including both, counts as different.
			if (db1 == null || db2 == null) return false;
			if (db1.SourceType != db2.SourceType) return false;

			// Script folders compare by compatibility level and local script path. Source-control
			// sources compare by compatibility level, label, project path, repository and server.
			// Any other type defers to the common Database.DbInfoAreEqual.
			if (db1.DiffSourceType == DiffDataSourceType.ScriptFolder)
			{
				if ((((IScriptFolderDatasource)db1).CompatibilityLevel != ((IScriptFolderDatasource)db2).CompatibilityLevel)
						 || (((IScriptFolderDatasource)db1).LocalScriptPath != ((IScriptFolderDatasource)db2).LocalScriptPath))
					return false;
			}
			else if (db1.DiffSourceType == DiffDataSourceType.SourceControl)
			{
				if ((((IScriptFolderDatasource)db1).CompatibilityLevel != ((IScriptFolderDatasource)db2).CompatibilityLevel)
					|| (((ISCConnectionInfo)db1).Label != ((ISCConnectionInfo)db2).Label)
					|| (((ISCConnectionInfo)db1).ProjectPath != ((ISCConnectionInfo)db2).ProjectPath)
					|| (((ISCConnectionInfo)db1).Repository != ((ISCConnectionInfo)db2).Repository)
					|| (((ISCConnectionInfo)db1).Server != ((ISCConnectionInfo)db2).Server))
					return false;
			}
			else
			{
				if (!SelsaRen.Common.Db.Database.DbInfoAreEqual(db1, db2))
					return false;
			}

			return true;
		}

		/// <summary>
		/// object is loaded
		/// </summary>
		bool m_ObjectsLoaded;
		/// <summary>
		/// time taken by the last comparison
		/// </summary>
		System.TimeSpan m_comparisonTime = System.TimeSpan.Zero;

		/// <summary>
		/// Save the project
		/// </summary>
		public bool Save()
		{
			// IsDirty is forced true before saving, and a flag still set afterwards is treated as
			// a save that did not complete, giving false.
			RootDiffProject.IsDirty = true;
			RootDiffProject.Save(Commons.CurrentProject);
			if (RootDiffProject.IsDirty)
				return false;
			return true;
		}

		/// <summary>
		/// Do the 'Save As...' of the project
		/// </summary>
		public void SaveAs()
		{
			RootDiffProject.SaveAs(Commons.CurrentProject);
		}       

		/// <summary>
		/// Prompt the user for the confirmation to save the project, when
		/// the project has been modified
		/// </summary>
		/// <returns>Simple messageBox dialog result</returns>
		public DialogResult PromptSaveChanges()
		{
			return RootDiffProject.PromptSaveChanges();
		}       
		/// <summary>
		/// Load the database schemas into grid
		/// </summary>
		/// <param name="mainForm">mainform</param>
		/// <param name="needRefresh">if or not refresh the collections</param>
		/// <param name="retrieveFilesFromSC">if refresh, if to retrieve files from source control on that refresh</param>
		/// <param name="OnObjectLoaded">the method to handle after objects are loaded</param>
		public void DoCompare(Form mainForm, bool needRefresh, bool retrieveFilesFromSC, Action OnObjectLoaded)
		{
			Logger.Info("DoCompare start");
			// Stored in a field because OnCompare reads it later, from the progress dialog's
			// start-work callback, rather than as a parameter.
			m_retrieveFilesFromSC = retrieveFilesFromSC;

			if (needRefresh)
			{
				// A refresh assigns Core.TempProject a new project built from the current one.
				// m_isRefresh below is passed on to the script-folder and catalog reloads in
				// OnCompare.
				Core.TempProject = CoreProject.NewProject(Commons.CurrentProject);
			}

			m_isRefresh = needRefresh;

			if (RootDiffProject.IsExists)
			{
				if (Core.StructureProject != null)
				{
					// A structure project holding more than 20000 catalog entries is replaced by a
					// new project, and a full collection is forced so the large catalog can be
					// reclaimed before the next comparison loads another.
					if (Core.StructureProject.Catalog.Count > 20000)
					{
						Core.StructureProject = CoreProject.NewProject();
						RootDiffProject.SetProjectSource(Core.StructureProject);
						System.GC.Collect();
						System.GC.WaitForPendingFinalizers();
					}
				}
				AreDbInfoChanged();

				//initialize script folder info
				if (Commons.TemporaryProject.Database1.DatabaseInfo.DiffSourceType == DiffDataSourceType.SourceControl
					|| Commons.TemporaryProject.Database1.DatabaseInfo.DiffSourceType == DiffDataSourceType.ScriptFolder)
				{
					// Script-folder info is created only for source-control or script-folder
					// sides, and only when none exists yet; live database sides are left
					// untouched.
					if (Commons.TemporaryProject.Database1.ScriptFolderInfo == null)
					{
						Commons.TemporaryProject.Database1.InitSF();
					}
				}
				if (Commons.TemporaryProject.Database2.DatabaseInfo.DiffSourceType == DiffDataSourceType.SourceControl
					|| Commons.TemporaryProject.Database2.DatabaseInfo.DiffSourceType == DiffDataSourceType.ScriptFolder)
				{
					if (Commons.TemporaryProject.Database2.ScriptFolderInfo == null)
						Commons.TemporaryProject.Database2.InitSF();
				}

				
				// The first argument is true when some script-based side has not loaded its script
				// folder yet. Short-circuiting keeps ScriptFolderInfo unread for live database
				// sides, where it was not initialized above.
				ComparisonProgressInfo comparisonInfo = new ComparisonProgressInfo(
					(((Commons.TemporaryProject.Database1.DatabaseInfo.DiffSourceType == DiffDataSourceType.SourceControl
					|| Commons.TemporaryProject.Database1.DatabaseInfo.DiffSourceType == DiffDataSourceType.ScriptFolder) && !Commons.TemporaryProject.Database1.ScriptFolderInfo.IsLoaded)
					||
					(Commons.TemporaryProject.Database2.DatabaseInfo.DiffSourceType == DiffDataSourceType.SourceControl
					|| Commons.TemporaryProject.Database2.DatabaseInfo.DiffSourceType == DiffDataSourceType.ScriptFolder) && !Commons.TemporaryProject.Database2.ScriptFolderInfo.IsLoaded), mainForm);
				
				m_progressBarFormForComparison = new Forms.DiffProgressForm(comparisonInfo, true);

				comparisonInfo.ProgressForm = m_progressBarFormForComparison;
				comparisonInfo.Project = Commons.TemporaryProject;
				// OnCompare is attached as the start-work handler, and an OK result from the
				// dialog is what marks the objects as loaded.
				comparisonInfo.OnStartWork += new ComparisonProgressInfo.DelegateOnStartWork(OnCompare);

				m_ObjectsLoaded = (DialogResult.OK == m_progressBarFormForComparison.ShowDialog(mainForm));
				m_progressBarFormForComparison = null;
				


				if (m_ObjectsLoaded)
				{
					// Adopts the temporary project as current and frees the previous one unless it
					// is the same object; IsExists is left as it was, unlike in
					// TempProjectToCoreProject.
					if (Commons.CurrentProject != null && Commons.CurrentProject != Commons.TemporaryProject)
						Commons.CurrentProject.Free();

					Commons.CurrentProject = Commons.TemporaryProject;
					RootDiffProject.SetProjectSource(Commons.CurrentProject);
			
					// The forced collection lets the freed project's memory be reclaimed before
					// the OnObjectLoaded callback runs.
					System.GC.Collect();
					System.GC.WaitForPendingFinalizers();

					if (OnObjectLoaded != null)
						OnObjectLoaded();
				}


				// Script-file errors gathered by OnCompare are logged and offered to the user only
				// after a successful load in GUI mode. Answering Yes opens them in a results
				// window; No just continues.
				if (m_ObjectsLoaded && !string.IsNullOrEmpty(m_errsCreationScriptFolder) && CoreProject.IsGuiMode)
				{
					Logger.Error(m_errsCreationScriptFolder);

					DialogResult result = MetroMessage.Warning(MainForm.Instance,
						Properties.strings.ThereWereErrorsWhenCreatingObjectsFromScriptFile,
						MessageBoxButtons.YesNo);

					switch (result)
					{
						case DialogResult.No:
							break;
						case DialogResult.Yes:
							using (SQLScriptResults frmScriptresults = new SQLScriptResults(m_errsCreationScriptFolder))
							{
								frmScriptresults.ShowIcon = false;
								frmScriptresults.Text = Properties.strings.ErrorsDetails;
								frmScriptresults.ShowDialog(MainForm.Instance);
							}
							break;
					}
				}

				AreDbInfoChanged();
				// Recorded from the current project after every DoCompare on an existing project;
				// when the dialog did not return OK this is still the previous project, and the
				// next AreDbInfoChanged compares against it.
				m_lastDb1 = Commons.CurrentProject.Database1.DatabaseInfo;
				m_lastDb2 = Commons.CurrentProject.Database2.DatabaseInfo;
			}
			Logger.Info("DoCompare end");
		}

		/// <summary>
		/// ReloadAndParseScriptFolder delegate
		/// </summary>
		/// <param name="refresh">if or not refresh the collections</param>
		/// <param name="doRetrievingFromSC">if refresh, if to retrieve files from source control on that refresh</param>
		/// <param name="errors">errors</param>
		private delegate void ReloadAndParseScriptFolderDelegate(bool refresh, bool doRetrievingFromSC, out string errors);

		/// <summary>
		/// Reload delegate
		/// </summary>
		/// <param name="forceRefresh">force refresh</param>
		/// <param name="ignoreLoadingScriptFolder">ignore Loading ScriptFolder</param>
		/// <returns></returns>
		private delegate bool ReloadDelegate(bool forceRefresh, bool ignoreLoadingScriptFolder);

		private void ApplyFilter(bool refillData)
		{
		}

		/// <summary>
		/// OnCompare
		/// </summary>
		/// <param name="project">project</param>
		/// <param name="mainForm">main form</param>
		private void OnCompare(CoreProject project, Form mainForm)
		{
			Logger.Info("OnCompare start");
			try
			{
				System.DateTime dateStart = System.DateTime.Now;
				StructureCatalog structureCatolog = (StructureCatalog)project.Structure;
				int stepCount = structureCatolog.CountReloadedItems + structureCatolog.CountComparedObjects
								+ structureCatolog.CountTargetOnly;                            

				bool isNoErrors = true;
				
				//parse and reload files from SC
				try
				{
					//retrieve files when the file list is not populated
					if (project.Database1.ScriptFolderInfo != null)
					{
						// Retrieval from source control is forced when either side's file list has
						// never been filled, even if the caller did not ask for it.
						m_retrieveFilesFromSC = m_retrieveFilesFromSC || project.Database1.ScriptFolderInfo.FilesToParse == null;
					}
					if (project.Database2.ScriptFolderInfo != null)
					{
						m_retrieveFilesFromSC = m_retrieveFilesFromSC || project.Database2.ScriptFolderInfo.FilesToParse == null;
					}

					// A non-native source-control side, when this runs off the UI thread, needs
					// the reload marshalled to mainForm's thread. Invoke writes the out parameter
					// back into the argument array, so the errors are read from index 2
					// afterwards.
					if (IsOneDatasourceSCC && mainForm.InvokeRequired)
					{
						object[] reloadArgs = new object[] { m_isRefresh, m_retrieveFilesFromSC, m_errsCreationScriptFolder };
						mainForm.Invoke(new ReloadAndParseScriptFolderDelegate(project.Structure.ReloadAndParseScriptFolder), reloadArgs);
						m_errsCreationScriptFolder = reloadArgs[2] as string;
					}
					else
						project.Structure.ReloadAndParseScriptFolder(m_isRefresh, m_retrieveFilesFromSC, out m_errsCreationScriptFolder);

					// Reset after a successful reload, so later comparisons do not retrieve again
					// unless the caller asks or a file list is missing.
					m_retrieveFilesFromSC = false;
				}
				catch (SourceControlErrorException ee)
				{
					// Each of these failures shows a warning (cancellation shows nothing) and
					// abandons the comparison before users or the catalog are reloaded.
					MetroMessage.Warning(MainForm.Instance, ee.Message);
					return;
				}
				catch (FileParsingException ee)
				{
					MetroMessage.Warning(MainForm.Instance, ee.Message);
					return;
				}
				catch (ECancelException)
				{
					//user has canceled parsing
					return;
				}
				catch (ApplicationException ae)
				{
					MetroMessage.Warning(MainForm.Instance, ae.Message);
					return;
				}
				catch (Exception ee)
				{
					// Errors whose message mentions a failed repository connection, a failed
					// folder listing or a host restriction are only shown, and the comparison
					// carries on with users and the catalog. Anything else is rethrown to the
					// outer handlers or to the caller.
					if (ee.Message.Contains("Unable to connect to a repository ") ||
						ee.Message.Contains("Could not get the list of items for the folder on the server") ||
						ee.Message.Contains("can only be used from host"))
					{
						MetroMessage.Warning(MainForm.Instance, ee.Message);
					}
					else
					{
						throw;
					}
				}

				//Reassigning filters for offline databases
				string ownerFilter = project.Structure.OwnersFilter.Filter.Items.Count == 0 ? string.Empty : project.Structure.OwnersFilter.AsXml;
				// The owners filter is captured as XML before ReloadUsers and written back
				// afterwards, but only if it had items, so an empty filter is never restored.
				try
				{
					if (!project.Structure.ReloadUsers())
					{
						return;
					}
				}
				catch (DiffApplicationException dae)
				{
					MetroMessage.Warning(MainForm.Instance, dae.Message);
					return;
				}
				if (!string.IsNullOrEmpty(ownerFilter))
				{
					project.Structure.OwnersFilter.AsXml = ownerFilter;
				}

				isNoErrors = true;
				// The catalog reload follows the same UI-thread rule as the script-folder reload.
				// A false result clears the catalog and stops before comparing.
				if (IsOneDatasourceSCC && mainForm.InvokeRequired)
					isNoErrors = (bool)mainForm.Invoke(new ReloadDelegate(((IMatchedObjectsCollection)project.Catalog).Reload), m_isRefresh, true);
				else
					isNoErrors = ((IMatchedObjectsCollection)project.Catalog).Reload(m_isRefresh, true);

				if (!isNoErrors)
				{
					project.Catalog.Clear();
                    return;
                }


				//load collections
				foreach (SqlObjClass oc in project.Structure.CollectionsByObjectClass.Keys)
				{
					// Each object class's collection is flagged as loaded according to the
					// project's Load option for that class, and UncheckFilteredOutObjects later
					// uses this flag to skip unloaded collections.
					IStructureCollection sc = project.Structure.CollectionByType(
						oc) as IStructureCollection;
					sc.SetLoaded(project.Options.Load[oc]);
				}


				// The profile is applied before Compare. Check states for equal objects are reset,
				// and the compared date updated, only after Compare succeeds.
				RootDiffProject.ApplyProfile(project);


				if (!project.Catalog.Compare())
				{
					return;
				}

				RootDiffProject.ResetCheckStateForEqualObjects(project);
				RootDiffProject.UpdateComparedDate();


				// The elapsed time covers the whole OnCompare run up to this point. The beep plays
				// only when sound notification is set for comparison, on its own or together with
				// synchronization.
				m_comparisonTime = System.DateTime.Now.Subtract(dateStart);
				if (GuiOptions.Instance.SoundNotification == SoundNotificationAction.AfterComparison
					|| GuiOptions.Instance.SoundNotification == SoundNotificationAction.AfterComparisonAndSync)
				{
					System.Media.SystemSounds.Beep.Play();
				}
				Logger.Info("OnCompare end");
			}
			catch (SqlException sqlE)
			{
				// These handlers only show the message over mainForm; exceptions of other types
				// propagate out of OnCompare.
				MetroMessage.Warning(mainForm, sqlE.Message);
			}
			catch (System.OutOfMemoryException oOfE)
			{
				MetroMessage.Warning(mainForm, oOfE.Message);
			}
			catch (NotEnoughRightsException nore)
			{
				MetroMessage.Warning(mainForm, nore.Message);
			}
			catch (InvalidOperationException inE)
			{
				MetroMessage.Warning(mainForm, inE.Message);
			}
			catch (ReloadingErrorException rers)
			{
				MetroMessage.Warning(mainForm, rers.Message);
			}
			catch (SourceControlErrorException scee)
			{
				MetroMessage.Warning(mainForm, scee.Message);
			}
			catch (DatasourceException de)
			{
				MetroMessage.Warning(mainForm, de.Message);
			}
		}

		
		/// <summary>
		/// Get BindingList Of GridRowObject
		/// </summary>
		/// <returns></returns>
		public BindingList<GridRowObject> GetRowObjectBindingList()
		{
			// Rows are built for compared objects that pass their collection's filter;
			// FilterMatched is not consulted here, unlike in the counts below.
			BindingList<GridRowObject> list = new BindingList<GridRowObject>();
			foreach (IStructureCollection t in Commons.CurrentProject.Catalog.CollectionsByObjectClass.Values)
			{
				foreach (CatalogObject c in t.AsICollection)
				{
					if (c.Compared)
					{
						if (t.CheckFilter(c))
						{
							list.Add(new GridRowObject(c));
						}
					}
				}
			}
			return list;
		}

		/// <summary>
		/// total object count
		/// </summary>
		/// <returns></returns>
		public int Count
		{
			get
			{
				// Counts every object in every collection, compared or not, so it can be larger
				// than the number of grid rows.
				int count = 0;
				foreach (IStructureCollection t in Commons.CurrentProject.Catalog.CollectionsByObjectClass.Values)
				{
					foreach (SelsaRen.Diff.Engine.Db.CatalogObjects.CatalogObject c in t.AsICollection)
					{
						count++;
					}
				}
				return count;
			}
		}

		/// <summary>
		/// filter out object count
		/// </summary>
		/// <returns></returns>
		public int FilteredOutCount
		{
			get
			{
				// Counts compared objects that pass their collection filter and also have
				// FilterMatched set. For 10 such compared, filter-passing objects of which 7
				// match, the result is 7.
				int count = 0;
				foreach (IStructureCollection t in Commons.CurrentProject.Catalog.CollectionsByObjectClass.Values)
				{
					foreach (SelsaRen.Diff.Engine.Db.CatalogObjects.CatalogObject c in t.AsICollection)
					{
						if (c.Compared)
						{
							if (t.CheckFilter(c))
							{
								if (c.FilterMatched)
								{
									count++;
								}
							}
						}
					}
				}
				return count;
			}
		}
		
		/// <summary>
		/// check count
		/// </summary>
		/// <returns></returns>
		public int CheckCount
		{
			get
			{
				// Adds one test to FilteredOutCount: the object must also be checked for
				// synchronization, so this count never exceeds FilteredOutCount.
				int count = 0;
				foreach (IStructureCollection t in Commons.CurrentProject.Catalog.CollectionsByObjectClass.Values)
				{
					foreach (SelsaRen.Diff.Engine.Db.CatalogObjects.CatalogObject c in t.AsICollection)
					{
						if (c.Compared)
						{
							if (t.CheckFilter(c))
							{
								if (c.FilterMatched)
								{
									if (c.CheckedForSynchronize)
									{
										count++;
									}
								}
							}
						}
					}
				}
				return count;
			}
		}
	}
}
