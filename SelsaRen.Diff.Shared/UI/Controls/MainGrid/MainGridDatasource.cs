/*
 * Backs the main comparison grid with data from the current comparison project held in Commons.
 * DoCompare builds or reuses a temporary project, shows a modal progress form whose start-work
 * event runs OnCompare, and on success makes the temporary project current. OnCompare then reloads
 * sources, users and catalog objects, applies load settings and the profile, compares, and records
 * telemetry. The row list, counts and check-state helpers walk the current catalog's collections
 * using each collection's filter together with the objects' Compared, FilterMatched and
 * CheckedForSynchronize flags. Some state spans calls: DoCompare sets the refresh flag and
 * SC-retrieval flag that OnCompare reads, and OnCompare stores parse errors that DoCompare
 * reports.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Media;
using System.Windows.Forms;
using System.Data.SqlClient;

using SelsaRen.Diff.Shared.Common;
using SelsaRen.Diff.Shared.Engine;
using SelsaRen.Diff.Shared.Engine.Datasources;
using SelsaRen.Diff.Shared.Engine.Db;
using SelsaRen.Diff.Shared.Engine.Db.CatalogObjects;
using SelsaRen.Diff.Shared.Engine.SourceControls;
using SelsaRen.Diff.Shared.Engine.Options;
using SelsaRen.Diff.Shared.UI.Forms;
using SelsaRen.Diff.Shared.Properties;
using SelsaRen.Diff.Shared.UI.ProgressInfos;
using SelsaRen.Diff.Shared.UI.Options;
using SelsaRen.Common.UI.Forms;
using SelsaRen.Common.SC;
using SelsaRen.Common.Logging;
using SelsaRen.Common.Scripting;
using SelsaRen.Common.ReactiveTelemetry;

namespace SelsaRen.Diff.Shared.UI.Controls.MainGrid
{
    public class MainGridDatasource
    {
        /// <summary>
        /// working DiffProject reference
        /// </summary>
        internal DiffProject RootDiffProject { get { return Commons.RootDiffProject; } set { Commons.RootDiffProject = value; } }

        /// <summary>
        /// Read-only view of the destination catalog of whatever project is current in Commons at
        /// the time of the call, so it follows the project swap done after a successful comparison.
        /// </summary>
        internal DatabaseMetadataCatalog DestinationDatabase
        {
            get { return Commons.CurrentProject.DestinationDatabase; }
        }

        /// <summary>
        /// Connection infos of the last compared sources, stored at the end of DoCompare and
        /// compared against the current project by AreDbInfoChanged.
        /// </summary>
        private SelsaRen.Common.Db.BaseConnectionInfo m_lastDb1 = null;
        private SelsaRen.Common.Db.BaseConnectionInfo m_lastDb2 = null;
        /// <summary>
        /// Set by DoCompare from needRefresh and passed by OnCompare to both the script-folder
        /// reload and the catalog reload.
        /// </summary>
        private bool m_isRefresh = false;

        /// <summary>
        /// Indicates whether the objects of current source are loaded
        /// </summary>
        protected bool m_ObjectsLoaded = false;

        /// <summary>
        /// Error text produced while parsing script folder files; OnCompare fills it through an out
        /// argument and DoCompare shows it after the progress dialog closes.
        /// </summary>
        private string m_errsCreationScriptFolder = string.Empty;

        /// <summary>
        /// Held only while the comparison progress dialog is open; cleared right after ShowDialog
        /// returns.
        /// </summary>
        private DiffProgressForm m_progressBarFormForComparison = null;

        /// <summary>
        /// Objects unchecked by UncheckFilteredOutObjects, kept so
        /// RestoreCheckStateForFilteredOutObjects can check them again.
        /// </summary>
        private List<CatalogObject> m_notFilterMatchedCheckedObjects = new List<CatalogObject>();

        /// <summary>
        /// Whether should retrieve files from SC for comparison (return latest version of file, if needed)
        /// </summary>
        private bool m_retrieveFilesFromSC;

        public MainGridDatasource()
        {
        }

        public virtual string Caption
        {
            get
            {
                // The project name prefix appears only when the root project exists.
                string prj = RootDiffProject.IsExists ? string.Format("{0} - ", RootDiffProject.ProjectName) : string.Empty;

                // Ampersands in the project name are doubled so Windows Forms shows them literally
                // instead of as a mnemonic marker; for example "Sales & Ops" gives "Sales && Ops -
                // " followed by the product name, which is not escaped.
                return string.Format("{0}{1}", prj.Replace("&", "&&"), Application.ProductName);
            }
        }

        public virtual bool IsExists
        {
            get
            {
                return RootDiffProject.IsExists;
            }
        }

        /// <summary>
        /// Structure project reference
        /// </summary>
        public CoreProject CP { get { return Commons.CurrentProject; } }

        /// <summary>
        /// Tells whether are any files from source control explored in temporary project reference
        /// </summary>
        private bool IsOneDatasourceSCC
        {
            get
            {
                // True when either side of the temporary project is a source control datasource
                // that is not native; OnCompare uses this to decide whether reloads must be
                // marshalled to the UI thread.
                return (Commons.TemporaryProject.Database1.DatabaseInfo.DiffSourceType == DiffDataSourceType.SourceControl &&
                    !Commons.TemporaryProject.Database1.DatabaseInfo.IsNative) ||
                    (Commons.TemporaryProject.Database2.DatabaseInfo.DiffSourceType == DiffDataSourceType.SourceControl &&
                    !Commons.TemporaryProject.Database2.DatabaseInfo.IsNative);
            }
        }

        /// <summary>
        /// Sets temporary core project as an main core project following instantiation of temporary proje ct
        /// during comparison
        /// </summary>
        public virtual void TempProjectToCoreProject()
        {
            // The old project is freed only if it differs from the temporary one, so the project
            // about to become current is not freed.
            if (Commons.CurrentProject != null && Commons.CurrentProject != Commons.TemporaryProject)
                Commons.CurrentProject.Free();

            // Same swap as the success branch of DoCompare, but unconditional.
            Commons.CurrentProject = Commons.TemporaryProject;

            //Set information for main project
            RootDiffProject.SetProjectSource(Commons.CurrentProject);

            //Project created, existing
            RootDiffProject.IsExists = true;
        }

        /// <summary>
        /// Whether master to target comparison direction
        /// </summary>
        /// <returns></returns>
        public virtual bool IsMasterToTarget()
        {
            // Compares the current project's direction with FromMasterToTarget.
            return (CP.ComparisonDirection == ComparisonDirection.FromMasterToTarget);
        }

        public virtual string GetDatasourceName(bool isSource)
        {
            // isSource true selects Database1, otherwise Database2.
            DatabaseMetadataCatalog d = isSource ? CP.Database1 : CP.Database2;
            string res = string.Empty;
            switch (d.DatabaseInfo.DiffSourceType)
            {
                case DiffDataSourceType.Database:
                    // For a live database the name is server and database joined by a dot, for
                    // example "SRV01.Sales".
                    res = d.DatabaseInfo.ServerName + "." + d.DatabaseInfo.DatabaseName;
                    break;
                case DiffDataSourceType.Snapshot:
                    res = d.DatabaseInfo.SnapshotFilename;
                    break;
                //Source control
                case DiffDataSourceType.SourceControl:
                // Source control and backup sources share the display name field.
                case DiffDataSourceType.Backup:
                    res = d.DatabaseInfo.DatasourceDisplayName;
                    break;
                //Script folder
                case DiffDataSourceType.ScriptFolder:
                    res = d.DatabaseInfo.LocalScriptPath;
                    break;
            }

            // Any source type not handled above yields an empty string.
            return res;
        }

        internal static void SetPrePostprocessingScript(bool doClearOnly)
        {
        }

        /// <summary>
        /// Uncheck all objects which are not matching filter criteria
        /// </summary>
        /// <returns>Whether are checked objects that match filter criteria</returns>
        public virtual bool UncheckFilteredOutObjects()
        {
            // Stays false unless at least one compared, checked object passes both filters.
            bool res = false;

            // Clearing here means a second call before RestoreCheckStateForFilteredOutObjects
            // drops the earlier list, and those objects then cannot be re-checked; calls should
            // come in pairs.
            m_notFilterMatchedCheckedObjects.Clear();

            foreach (IStructureCollection c in CP.Catalog.CollectionsByObjectClass.Values)
            {
                // Only loaded collections are visited, except that a collection whose caption
                // contains "extended properties" is visited even when not loaded.
                if (c.Loaded || c.Caption.Contains("extended properties"))
                {
                    foreach (CatalogObject obj in c)
                    {
                        if (obj.Compared && obj.CheckedForSynchronize)
                        {
                            // An object counts as matching only if its own FilterMatched flag is
                            // set and its collection's filter accepts it; otherwise it is
                            // unchecked and remembered.
                            if (obj.FilterMatched && c.CheckFilter(obj))
                            {
                                res = true;
                            }
                            else
                            {
                                obj.CheckedForSynchronize = false;
                                m_notFilterMatchedCheckedObjects.Add(obj);
                            }
                        }
                    }
                }
            }

            return res;
        }

        public virtual void RestoreCheckStateForFilteredOutObjects()
        {
            // Puts back the check state for exactly the objects recorded by the last
            // UncheckFilteredOutObjects call, then forgets them so a repeated restore does
            // nothing.
            foreach (CatalogObject obj in m_notFilterMatchedCheckedObjects)
            {
                obj.CheckedForSynchronize = true;
            }

            m_notFilterMatchedCheckedObjects.Clear();
        }

        private bool AreDbInfoChanged()
        {
            // Compares the infos stored at the end of the last DoCompare with the current
            // project's infos; the stored values are cast to DiffDatabaseInfo, which yields null
            // for any other connection info type.
            return !DiffSession.AreDbInfoEqual(m_lastDb1 as DiffDatabaseInfo, Commons.CurrentProject.Database1.DatabaseInfo) ||
                !DiffSession.AreDbInfoEqual(m_lastDb2 as DiffDatabaseInfo, Commons.CurrentProject.Database2.DatabaseInfo);
        }

        public virtual bool Save()
        {
            // Marking the project dirty first makes RootDiffProject.Save act even when nothing
            // changed.
            RootDiffProject.IsDirty = true;
            RootDiffProject.Save(Commons.CurrentProject);

            // Success is judged by the dirty flag after saving: true only when Save cleared it,
            // false if it is still set.
            if (RootDiffProject.IsDirty)
                return false;
            else
                return true;
        }

        public virtual void SaveAs()
        {
            RootDiffProject.SaveAs(Commons.CurrentProject);
        }

        public virtual DialogResult PromptSaveChanges()
        {
            return RootDiffProject.PromptSaveChanges();
        }


        /// <summary>
        /// Performs comparison with the current settings.
        /// </summary>
        /// <param name="retrieveFilesFromSC">Retrieves files from SC for comparison (return latest version of file, if needed)</param>
        public virtual void DoCompare(Form mainForm, bool needRefresh, bool retrieveFilesFromSC, Action OnObjectLoaded)
        {
            // Flow: prepare script-folder info for both sides, show the modal progress form that
            // runs OnCompare, then on OK make the temporary project current, notify the caller and
            // report any script parse errors.
            Logger.Info("DoCompare start");

            // Stored in a field because OnCompare, called through the progress form's event, reads
            // and updates it.
            m_retrieveFilesFromSC = retrieveFilesFromSC;

            //Init structure project if it is not created
            if (needRefresh)
            {
                // A refresh builds a fresh project from the current one before comparing.
                Core.TempProject = CoreProject.NewProject(Commons.CurrentProject);
            }

            //needRefresh is incorrect when is coming from load and bring differences snapshot
            m_isRefresh = needRefresh;

            // Nothing is compared, and the last-compared infos are not updated, when the root
            // project does not exist yet.
            if (RootDiffProject.IsExists)
            {
                //force resource cleaning on several compare occurence
                if (Core.StructureProject != null && Core.StructureProject.Catalog.Count > 20000)
                {
                    // Above 20000 catalog objects the structure project is replaced by a new empty
                    // one and a full garbage collection is forced to release memory between
                    // repeated comparisons.
                    Core.StructureProject = CoreProject.NewProject();
                    RootDiffProject.SetProjectSource(Core.StructureProject);
                    GC.Collect();
                    GC.WaitForPendingFinalizers();
                }

                // Script folder info must exist for source control and script folder sides before
                // the progress info below reads its IsLoaded flag; without InitSF that expression
                // would dereference null.
                if (Commons.TemporaryProject.Database1.DatabaseInfo.DiffSourceType == DiffDataSourceType.SourceControl || Commons.TemporaryProject.Database1.DatabaseInfo.DiffSourceType == DiffDataSourceType.ScriptFolder)
                {
                    if (Commons.TemporaryProject.Database1.ScriptFolderInfo == null)
                        Commons.TemporaryProject.Database1.InitSF();
                }

                if (Commons.TemporaryProject.Database2.DatabaseInfo.DiffSourceType == DiffDataSourceType.SourceControl || Commons.TemporaryProject.Database2.DatabaseInfo.DiffSourceType == DiffDataSourceType.ScriptFolder)
                {
                    if (Commons.TemporaryProject.Database2.ScriptFolderInfo == null)
                        Commons.TemporaryProject.Database2.InitSF();
                }

                // Because && binds tighter than ||, the flag is true when either side is a source
                // control or script folder source whose script folder is not yet loaded.
                ComparisonProgressInfo comparisonProgressInfo =
                    new ComparisonProgressInfo((Commons.TemporaryProject.Database1.DatabaseInfo.DiffSourceType == DiffDataSourceType.SourceControl ||
                                                Commons.TemporaryProject.Database1.DatabaseInfo.DiffSourceType == DiffDataSourceType.ScriptFolder) &&
                                               !Commons.TemporaryProject.Database1.ScriptFolderInfo.IsLoaded ||
                                               (Commons.TemporaryProject.Database2.DatabaseInfo.DiffSourceType == DiffDataSourceType.SourceControl ||
                                                Commons.TemporaryProject.Database2.DatabaseInfo.DiffSourceType == DiffDataSourceType.ScriptFolder) &&
                                               !Commons.TemporaryProject.Database2.ScriptFolderInfo.IsLoaded
                                                , mainForm);
                //sychronization not available
                m_progressBarFormForComparison = new DiffProgressForm(comparisonProgressInfo, true);
                // The progress info needs the form and the project before the dialog starts, since
                // its start-work event calls OnCompare with that project.
                comparisonProgressInfo.ProgressForm = m_progressBarFormForComparison;
                comparisonProgressInfo.Project = Commons.TemporaryProject;
                comparisonProgressInfo.OnStartWork += OnCompare;
                // ShowDialog blocks until the progress work finishes; only an OK result counts as
                // objects loaded.
                m_ObjectsLoaded = DialogResult.OK == m_progressBarFormForComparison.ShowDialog(mainForm);
                //Free Reference
                m_progressBarFormForComparison = null;

                //Assign temp to active!!!!!!!!!!!
                if (m_ObjectsLoaded)
                {
                    // On success the temporary project becomes current, the old one being freed
                    // first unless it is the same object.
                    if (Commons.CurrentProject != null && Commons.CurrentProject != Commons.TemporaryProject)
                        Commons.CurrentProject.Free();

                    Commons.CurrentProject = Commons.TemporaryProject;

                    //Set information for main project
                    RootDiffProject.SetProjectSource(Commons.CurrentProject);

                    //Force garbage collector cleaning (MEMBERS SHOULD BE CLEANED IN FREE METHODS)                    
                    GC.Collect();
                    // Waiting for finalizers after Collect lets objects of the freed project
                    // finish cleanup before the grid is rebuilt.
                    GC.WaitForPendingFinalizers();

                    // The caller's callback runs only after a successful load, once the current
                    // project has been switched.
                    if (OnObjectLoaded != null)
                    {
                        OnObjectLoaded();
                    }
                }

                    // Script parse errors are shown only after a successful load and only in GUI
                    // mode; they are always logged first.
                    if (m_ObjectsLoaded && !string.IsNullOrEmpty(m_errsCreationScriptFolder) && CoreProject.IsGuiMode)
                    {
                        Logger.Error(m_errsCreationScriptFolder);

                        // Yes opens a details window with the full error text; No just continues.
                        DialogResult confirm = MetroMessage.Warning(MainForm.Instance, strings.ThereWereErrorsWhenCreatingObjectsFromScriptFile, MessageBoxButtons.YesNo);

                        switch (confirm)
                        {
                            case DialogResult.No:
                                break;
                            case DialogResult.Yes:
                                using (SQLScriptResults results = new SQLScriptResults(m_errsCreationScriptFolder))
                                {
                                    results.ShowIcon = false;
                                    results.Text = strings.ErrorsDetails;
                                    results.ShowDialog(MainForm.Instance);
                                }
                                break;
                        }

                    }

                //Compare is done in another thread
                m_lastDb1 = Commons.CurrentProject.Database1.DatabaseInfo;
                // These are recorded whether or not the load succeeded, as the baseline for
                // AreDbInfoChanged.
                m_lastDb2 = Commons.CurrentProject.Database2.DatabaseInfo;
            }

            Logger.Info("DoCompare end");
        }

        private Dictionary<string, string> GetTelemetryData(CoreProject project)
        {
            // Source and destination types are added first, read from CP, while option values come
            // from the given project.
            Dictionary<string, string> telemetryData = new Dictionary<string, string>();

            telemetryData.Add("Source_data_source_Type", CP.SourceDatabase.DatabaseInfo.DiffSourceType.ToString());
            telemetryData.Add("Destination_data_source_Type", CP.DestinationDatabase.DatabaseInfo.DiffSourceType.ToString());

            // Get settings for various panels
            foreach (OptionGroup optionGroup in project.Options.AllOptions)
            {
                foreach (System.Collections.DictionaryEntry option in optionGroup.OptionsList)
                {
                    // When two option groups share a key, the first group's value is kept; the
                    // check also keeps Dictionary.Add from throwing on a duplicate key.
                    if (!telemetryData.ContainsKey(option.Key.ToString()))
                    {
                        telemetryData.Add(option.Key.ToString(), optionGroup.GetOptionAsString(option.Key.ToString()));
                    }
                }
            }

            return telemetryData;
        }

        /// <summary>
        /// Matches ReloadAndParseScriptFolder so it can be passed to Control.Invoke; the out
        /// argument is read back from the argument array after the call.
        /// </summary>
        private delegate void ReloadAndParseScriptFolderDelegate(bool refresh, bool doRetrievingFromSC, out string errors);
        /// <summary>
        /// Handling of comparison (currently in the worker thread) ...
        /// </summary>
        private void OnCompare(CoreProject project, Form mainForm)
        {
            // Steps in order: reload script folders, reload users keeping the owners filter,
            // reload catalog objects, apply load settings and profile, compare, reset check state
            // of equal objects, update the compared date and optionally beep; most failures show a
            // warning and stop.
            Logger.Info("OnCompare start");

            using (FeatureSensor sensor = new FeatureSensor("Comparison_wizard", "Database_compare"))
            {
                try
                {
                    DateTime recentReloaded = DateTime.Now;

                    StructureCatalog structure = (StructureCatalog)project.Structure;
                    int shown = structure.CountReloadedItems + structure.CountComparedObjects + structure.CountTargetOnly;

                    string ownersForReset;
                    bool objectsLoaded;

                    try
                    {
                        //Retrieve for SC work in both server's part ...
                        if (project.Database1.ScriptFolderInfo != null)
                        {
                            // Retrieval from source control is forced whenever a side has script
                            // folder info but no list of files to parse yet.
                            m_retrieveFilesFromSC |= (project.Database1.ScriptFolderInfo.FilesToParse == null);
                        }
                        if (project.Database2.ScriptFolderInfo != null)
                        {
                            m_retrieveFilesFromSC |= (project.Database2.ScriptFolderInfo.FilesToParse == null);
                        }

                        // When a non-native source control side is involved and this runs off the
                        // UI thread, the reload is marshalled onto the form's thread; otherwise it
                        // runs directly.
                        if (IsOneDatasourceSCC && mainForm.InvokeRequired)
                        {
                            object[] reloadArgs = new object[] { m_isRefresh, m_retrieveFilesFromSC, m_errsCreationScriptFolder };
                            mainForm.Invoke(new ReloadAndParseScriptFolderDelegate(project.Structure.ReloadAndParseScriptFolder),
                                reloadArgs);
                            // Control.Invoke works on a copy of the arguments, so the out error
                            // text is taken back from the array's third slot.
                            m_errsCreationScriptFolder = reloadArgs[2] as string;
                        }
                        else
                        {
                            project.Structure.ReloadAndParseScriptFolder(m_isRefresh, m_retrieveFilesFromSC, out m_errsCreationScriptFolder);
                        }

                        // Reset after a successful reload so later comparisons only fetch from
                        // source control when asked again or when file lists are missing.
                        m_retrieveFilesFromSC = false;

                    }
                    catch (SourceControlErrorException sce)
                    {
                        MetroMessage.Warning(MainForm.Instance, sce.Message, MessageBoxButtons.OK);

                        return;
                    }
                    catch (FileParsingException ex)
                    {
                        MetroMessage.Warning(MainForm.Instance, ex.Message, MessageBoxButtons.OK);
                        return;
                    }
                    catch (ECancelException)
                    {
                        //if user hit cancel from initial_catalog prompt, stop loading
                        return;
                    }
                    catch (ApplicationException apex)
                    {
                        MetroMessage.Warning(MainForm.Instance, apex.Message, MessageBoxButtons.OK);
                        return;
                    }
                    catch (Exception ex)
                    {
                        // Exceptions whose messages contain these connection phrases are shown as
                        // warnings and the comparison goes on; any other exception is rethrown
                        // unchanged.
                        if (ex.Message.Contains("Unable to connect to a repository ") || ex.Message.Contains("Could not get the list of items for the folder on the server") || ex.Message.Contains("can only be used from host"))
                        {
                            MetroMessage.Warning(MainForm.Instance, ex.Message, MessageBoxButtons.OK);
                        }
                        else
                        {
                            throw;
                        }
                    }

                    // The owners filter is saved as XML only when it has items, and an empty
                    // filter is stored as an empty string.
                    ownersForReset = project.Structure.OwnersFilter.Filter.Items.Count == 0 ?
                        string.Empty : project.Structure.OwnersFilter.AsXml;

                    //Reload users to be able at least decorate data (color) only when is impossible to connect to database
                    try
                    {
                        // A false result from ReloadUsers ends the comparison without a message.
                        if (!project.Structure.ReloadUsers())
                            return;
                    }
                    catch (DiffApplicationException dapex)
                    {
                        MetroMessage.Warning(MainForm.Instance, dapex.Message, MessageBoxButtons.OK);
                        return;
                    }

                    // Reapplying the saved XML after ReloadUsers keeps the owners filter the
                    // project had before the reload.
                    if (!string.IsNullOrEmpty(ownersForReset))
                        project.Structure.OwnersFilter.AsXml = ownersForReset;

                    objectsLoaded = true;

                    //Reload source and target objects
                    if (IsOneDatasourceSCC && mainForm.InvokeRequired)
                        objectsLoaded = (bool)mainForm.Invoke(new ReloadDelegate(project.Catalog.Reload),
                            m_isRefresh, true);
                    else
                        objectsLoaded = project.Catalog.Reload(m_isRefresh, true);

                    if (!objectsLoaded)
                    {
                        // On a failed reload the catalog is cleared so no partly loaded objects
                        // stay behind.
                        project.Catalog.Clear();
                        return;
                    }

                    foreach (SqlObjClass c in project.Structure.CollectionsByObjectClass.Keys)
                    {
                        IStructureCollection coll = project.Structure.CollectionByType(c) as IStructureCollection;

                        // Each collection's loaded flag follows the project's per-class load
                        // option before comparing.
                        coll.SetLoaded(project.Options.Load[c]);
                    }

                    //Performs dynamic project settings due to possible profile changes
                    //to not reset load settings
                    RootDiffProject.ApplyProfile(project);

                    // Telemetry is attached after the profile is applied, so it reflects the final
                    // option values.
                    sensor.AddData(GetTelemetryData(project));

                    //Performs comparison between source and target objects
                    if (!project.Catalog.Compare())
                        return;

                    //Reset of the check state of the objects, which are equal.
                    RootDiffProject.ResetCheckStateForEqualObjects(project);

                    //Changes compared date
                    RootDiffProject.UpdateComparedDate();

                    // Beeps only when sound is set for after comparison or after comparison and
                    // synchronization.
                    if (GuiOptions.Instance.SoundNotification == SoundNotificationAction.AfterComparison ||
                        GuiOptions.Instance.SoundNotification == SoundNotificationAction.AfterComparisonAndSync)
                        SystemSounds.Beep.Play();

                    Logger.Info("OnCompare end");

                    return;
                }
                catch (SqlException ex)
                {
                    // Errors from here on are shown with the main form as owner, while the inner
                    // handlers above use MainForm.Instance.
                    MetroMessage.Warning(mainForm, ex.Message, MessageBoxButtons.OK);

                    return;
                }
                catch (OutOfMemoryException ex)
                {
                    MetroMessage.Warning(mainForm, ex.Message, MessageBoxButtons.OK);
                }
                catch (NotEnoughRightsException ex)
                {
                    MetroMessage.Warning(mainForm, ex.Message, MessageBoxButtons.OK);

                    return;
                }
                catch (InvalidOperationException ex)
                {
                    MetroMessage.Warning(mainForm, ex.Message, MessageBoxButtons.OK);

                    return;
                }
                catch (ReloadingErrorException ex)
                {
                    MetroMessage.Warning(mainForm, ex.Message, MessageBoxButtons.OK);

                    return;
                }
                catch (SourceControlErrorException ex)
                {
                    MetroMessage.Warning(mainForm, ex.Message, MessageBoxButtons.OK);

                    return;
                }
                catch (DatasourceException ex)
                {
                    MetroMessage.Warning(mainForm, ex.Message, MessageBoxButtons.OK);

                    return;
                }
            }
        }

        private delegate bool ReloadDelegate(bool forceRefresh, bool ignoreLoadingScriptFolder);

        public virtual BindingList<GridRowObjectBase> GetRowObjectBindingList()
        {
            // Rows include compared objects that pass their collection's filter; unlike the counts
            // below, FilterMatched is not checked here.
            BindingList<GridRowObjectBase> res = new BindingList<GridRowObjectBase>();

            foreach (IStructureCollection scoll in Commons.CurrentProject.Catalog.CollectionsByObjectClass.Values)
            {
                foreach (CatalogObject obj in scoll.AsICollection)
                {
                    if (obj.Compared && scoll.CheckFilter(obj))
                    {
                        res.Add(new GridRowObject(obj));
                    }
                }
            }
            return res;
        }

        public virtual int Count
        {
            get
            {
                // Counts every object in every collection, compared or not.
                int res = 0;
                foreach (IStructureCollection scoll in Commons.CurrentProject.Catalog.CollectionsByObjectClass.Values)
                {
                    foreach (CatalogObject obj in scoll.AsICollection)
                    {
                        res++;
                    }
                }
                return res;
            }
        }

        /// <summary>
        /// Returns count of objects that are filtered out.
        /// </summary>
        public virtual int FilteredOutCount
        {
            get
            {
                // Counts objects that are not compared, fail their collection's filter, or are not
                // filter-matched; for example 10 objects of which 6 pass all three tests give 4.
                int res = 0;
                foreach (IStructureCollection scoll in Commons.CurrentProject.Catalog.CollectionsByObjectClass.Values)
                {
                    foreach (CatalogObject obj in scoll.AsICollection)
                    {
                        if (!(obj.Compared && scoll.CheckFilter(obj) && obj.FilterMatched))
                        {
                            res++;
                        }
                    }
                }
                return res;
            }
        }


        /// <summary>
        /// Returns count of checked objects.
        /// </summary>
        public virtual int CheckCount
        {
            get
            {
                // Counts objects that pass the same three tests as FilteredOutCount and are also
                // checked; in the example above, if 4 of the 6 are checked the result is 4.
                int res = 0;
                foreach (IStructureCollection scoll in Commons.CurrentProject.Catalog.CollectionsByObjectClass.Values)
                {
                    foreach (CatalogObject obj in scoll.AsICollection)
                    {
                        if (obj.Compared && scoll.CheckFilter(obj) && obj.FilterMatched && obj.CheckedForSynchronize)
                        {
                            res++;
                        }
                    }
                }
                return res;
            }
        }


    }
}
