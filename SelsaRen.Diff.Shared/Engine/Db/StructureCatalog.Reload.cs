/*
 * Reloads the metadata of the two sides of a comparison and pairs their objects. Each side can be
 * a live connection, a backup, a snapshot, a script folder or a source-control repository. When
 * both sides are databases or backups, two worker threads reload them at once and report through
 * shared result and exception fields, which the calling thread polls. Otherwise the sides load one
 * after the other. After loading, known built-in objects on each side are flagged as system
 * objects and matching runs. Helper methods find an object's counterpart in the other catalog,
 * wrap pairs into catalog entries, apply owner filters and count the objects that take part in a
 * comparison.
 */
using SelsaRen.Common.Scripting;
using SelsaRen.Common.SourceControl;
using SelsaRen.Diff.Shared.Engine.Db.CatalogObjects;
using System;
using System.Collections;
using SelsaRen.Diff.Shared.Engine.SourceControls;
using System.Threading;
using SelsaRen.Diff.Shared.Properties;

namespace SelsaRen.Diff.Shared.Engine.Db
{
    public partial class StructureCatalog : IStructureCatalog, ICatalog, IMatchedObjectsCollection, ICollection, IEnumerable, IDisposable
    {
        #region IStructureCatalog Members

        public IMatchedObjectsCollection Compared
        {
            get { return comparedObjects; }
        }

        #endregion IStructureCatalog Members

        #region IMatchedObjectsCollection Members

        public SelsaRen.Common.Scripting.SqlObjClass ObjectClass
        {
            // Reports class 0 for the whole catalog and discards assignments, so callers always
            // read the same value.
            get { return (SqlObjClass)0; }
            set { }
        }

        public string Caption
        {
            // Fixed caption; the setter discards any value given.
            get { return "StructureObjects"; }
            set { }
        }

        public bool Loaded
        {
            // Becomes true at the end of a complete run of the main Reload overload. Early false
            // returns and cancels in that method do not set it.
            get { return reloaded; }
        }

        public bool Reload()
        {
            // Full refresh that also loads script folders; the null list is passed through to the
            // main overload.
            return Reload(null, true, false);
        }

        public bool Reload(bool forceRefresh, bool ignoreLoadingScriptFolder)
        {
            return Reload(null, forceRefresh, ignoreLoadingScriptFolder);
        }

        public int CountReloadedItems
        {
            get
            {
                // The item count is fixed per compatibility level: a level of 90 or above gives
                // 130, and any lower level gives 40.
                if ((int)currentProject.ComparisonCompatibilityLevel >= 90)
                    return 130;
                else
                    return 40;
            }
        }

        public bool Reload(ArrayList objects)
        {
            return Reload(objects, true, false);
        }

        public void ReloadAndParseScriptFolder(bool refresh, bool doRetrievingFromSC, out string errors)
        {
            // One builder gathers parse errors from both sides in order, so the caller receives a
            // single combined text.
            System.Text.StringBuilder parsingError = new System.Text.StringBuilder();

            // In GUI mode with no main form there is nothing to marshal calls onto, so the method
            // returns empty errors without parsing either side.
            if (CoreProject.IsGuiMode && SelsaRen.Diff.Shared.UI.Forms.MainForm.Instance == null)
            {
                errors = string.Empty;
                return;
            }

            // A non-native source-control side in GUI mode is parsed on the UI thread when the
            // caller is on another thread. Invoke blocks until the call finishes and passes the
            // same builder, so errors still collect. That path skips the working-folder assignment
            // and the progress message of the other branch.
            if (CoreProject.IsGuiMode &&
                currentProject.Database1.DatabaseInfo.DiffSourceType == DiffDataSourceType.SourceControl &&
                !currentProject.Database1.DatabaseInfo.IsNative &&
                SelsaRen.Diff.Shared.UI.Forms.MainForm.Instance.InvokeRequired)
            {
                SelsaRen.Diff.Shared.UI.Forms.MainForm.Instance.Invoke(new ReloadAndParseScriptFolderDelegate(currentProject.Database1.ReloadAndParseScriptFolder), refresh, doRetrievingFromSC, parsingError);
            }
            else
            {
                if (currentProject.Database1.DatabaseInfo.DiffSourceType == DiffDataSourceType.SourceControl)
                {
                    // Side one is pointed at the first temporary source-control folder and side
                    // two at the second, so each side has its own folder property.
                    currentProject.Database1.DatabaseInfo.WorkingFolder = SrcControl.SourceControlTempFolder1;
                }
                if (currentProject.Database1.DatabaseInfo.DiffSourceType == DiffDataSourceType.ScriptFolder)
                {
                    currentProject.Message(string.Format("\tLoading and parsing script folder '{0}'",
                        currentProject.Database1.DatabaseInfo.DatasourceDisplayName));
                }
                else if (currentProject.Database1.DatabaseInfo.DiffSourceType == DiffDataSourceType.SourceControl)
                {
                    currentProject.Message(string.Format("\tLoading and parsing source control repository '{0}'",
                                                         currentProject.Database1.DatabaseInfo.DatasourceDisplayName));
                }

                // Appends any parse errors for side one to the shared builder.
                currentProject.Database1.ReloadAndParseScriptFolder(refresh, doRetrievingFromSC, parsingError);
            }

            // A line break is added only when side one produced errors, which keeps side two's
            // errors on a new line and leaves an error-free result empty.
            if (parsingError.Length > 0)
            {
                parsingError.AppendLine();
            }

            if (CoreProject.IsGuiMode &&
                currentProject.Database2.DatabaseInfo.DiffSourceType == DiffDataSourceType.SourceControl &&
                !currentProject.Database2.DatabaseInfo.IsNative &&
                SelsaRen.Diff.Shared.UI.Forms.MainForm.Instance.InvokeRequired)
            {
                SelsaRen.Diff.Shared.UI.Forms.MainForm.Instance.Invoke(new ReloadAndParseScriptFolderDelegate(currentProject.Database2.ReloadAndParseScriptFolder), refresh, doRetrievingFromSC, parsingError);
            }
            else
            {
                if (currentProject.Database2.DatabaseInfo.DiffSourceType == DiffDataSourceType.SourceControl)
                {
                    // Same folder assignment as side one, but using the second temporary folder.
                    currentProject.Database2.DatabaseInfo.WorkingFolder = SrcControl.SourceControlTempFolder2;
                }
                if (currentProject.Database2.DatabaseInfo.DiffSourceType == DiffDataSourceType.ScriptFolder)
                {
                    currentProject.Message(string.Format("\tLoading and parsing script folder '{0}'",
                        currentProject.Database2.DatabaseInfo.DatasourceDisplayName));
                }
                else if (currentProject.Database2.DatabaseInfo.DiffSourceType == DiffDataSourceType.SourceControl)
                {
                    currentProject.Message(string.Format("\tLoading and parsing source control repository '{0}'",
                        currentProject.Database2.DatabaseInfo.DatasourceDisplayName));
                }

                // Appends side two's errors after side one's.
                currentProject.Database2.ReloadAndParseScriptFolder(refresh, doRetrievingFromSC, parsingError);
            }

            if (parsingError.Length > 0)
            {
                // The header is inserted at the front once, after both sides are parsed, and only
                // if some error text exists. The format receives a newline as its argument.
                parsingError.Insert(0, string.Format(strings.ScriptFolderErrorHeader, Environment.NewLine));
            }

            // The result is an empty string when neither side reported errors.
            errors = parsingError.ToString();
        }

        public bool ReloadUsers()
        {
            AppLog.Info(strings.ReloadingUsersSchemas);
            // Stays true unless the user cancels while names are being added.
            bool init = true;
            CurrentProject.StageStart(ProgressStage.Reloading);
            try
            {
                // The filter is emptied first, so after a cancel it holds only the names added
                // before the cancel point.
                OwnersFilter.Clear();
                // Visits connection indexes 1 and 2 and adds the user names of both into one
                // filter. A side that returns null is skipped, and a name present on both sides is
                // passed to AddNew twice.
                for (int i = 1; i < 3; i++)
                {
                    string[] usersNames = currentProject.Databases((ConnectionIndex)i).GetUsersList();
                    if (usersNames != null)
                    {
                        foreach (string s in usersNames)
                        {
                            // Checks for cancellation before each name so long lists can be
                            // interrupted; the ECancelException it throws is caught below.
                            CurrentProject.CheckCancel();
                            OwnersFilter.AddNew(true, s);
                        }
                    }
                }
            }
            catch (ECancelException ex)
            {
                CurrentProject.HandleCancel(ex);
                init = false;
            }
            finally
            {
                // Logged on both the normal and the cancelled path.
                AppLog.Info(strings.UsersSchemasListReloaded);
            }

            return init;
        }

        #endregion IMatchedObjectsCollection Members

        /// <summary>
        /// Finds the counterpart of a master-side object in the target catalog and returns null
        /// when none is found.
        /// </summary>
        private SqlObject MatchTargetObject(SqlObject objMaster, IScripting targetCatalog)
        {
            SqlObject objTarget = null;
            // These kinds bypass the owner-matching option: servers, databases, server-scoped
            // objects, database principals, schemas, roles, and rules when either server version
            // is below 90. They first try an owner-and-name lookup, then fall back to a lookup by
            // name alone.
            if (objMaster.ObjectClass == (SqlObjClass)SqlObjClass2005.Server ||
                objMaster.ObjectClass == (SqlObjClass)SqlObjClass2005.Database
                || objMaster is ISql2005ServerScopedObject
                || objMaster is ISql2005DatabasePrincipal || objMaster is Sql2005Schema
                || (objMaster.ObjectClass == (SqlObjClass)SqlObjClass2000.SQL_RULE &&
                    (currentProject.Database1.ServerVersion < 90 ||
                     currentProject.Database2.ServerVersion < 90)) || objMaster is SqlRole)
            {
                objTarget = targetCatalog.GetObject(objMaster.ObjectClass, objMaster.Owner, objMaster.Name, currentProject.Options.IgnoreCaseInNames) as SqlObject;
                if (objTarget == null)
                {
                    objTarget = targetCatalog.GetObject(objMaster.ObjectClass, objMaster.Name, currentProject.Options.IgnoreCaseInNames) as SqlObject;
                }
                return objTarget;
            }
            switch (currentProject.Options.MatchingObjOwners)
            {
                case MatchingOwners.EqualOwners:
                    // Exact owner only, with no fallback, so an object whose owner differs between
                    // sides yields null.
                    objTarget = targetCatalog.GetObject(objMaster.ObjectClass, objMaster.Owner, objMaster.Name, currentProject.Options.IgnoreCaseInNames) as SqlObject;
                    break;

                case MatchingOwners.MapOwners:
                    // Builds the list of candidate owners from the owner map.
                    string[] owners = this.OwnersMap.GetMappedOwners(objMaster.Owner);
                    if (owners == null)
                    {
                        owners = new string[1];
                        owners[0] = objMaster.Owner;
                    }
                    else
                    {
                        // The object's own owner goes first, ahead of the mapped owners. If owner
                        // a maps to b and c, the search order is a, b, c.
                        string[] newOwners = new string[owners.Length + 1];
                        owners.CopyTo(newOwners, 1);
                        newOwners[0] = objMaster.Owner;
                        owners = newOwners;
                    }
                    // Stops at the first candidate found that is not yet matched. If none
                    // qualifies, objTarget keeps the result of the last lookup, which can be null
                    // or an object that is already matched.
                    foreach (string s in owners)
                    {
                        objTarget = targetCatalog.GetObject(objMaster.ObjectClass, s, objMaster.Name, currentProject.Options.IgnoreCaseInNames) as SqlObject;
                        if (objTarget != null && !objTarget.Matched)
                            break;
                    }
                    break;

                default:
                    // Any other setting behaves like the exempt kinds above: owner and name first,
                    // then name alone.
                    objTarget = targetCatalog.GetObject(objMaster.ObjectClass, objMaster.Owner, objMaster.Name, currentProject.Options.IgnoreCaseInNames) as SqlObject;
                    if (objTarget == null)
                    {
                        objTarget = targetCatalog.GetObject(objMaster.ObjectClass, objMaster.Name, currentProject.Options.IgnoreCaseInNames) as SqlObject;
                    }
                    break;
            }
            return objTarget;
        }

        /// <summary>
        /// Reverse lookup from a target-side object into the master catalog. The excluded kinds in
        /// the first check return null. Under any owner-matching setting other than MapOwners, no
        /// lookup runs and the result is null.
        /// </summary>
        private SqlObject MatchSourceObject(SqlObject objTarget, IScripting masterCatalog)
        {
            if (objTarget is ISql2005ServerScopedObject ||
                objTarget is ISql2005DatabasePrincipal || objTarget is Sql2005Schema
                || (objTarget.ObjectClass == (SqlObjClass)SqlObjClass2000.SQL_RULE &&
                    (currentProject.Database1.ServerVersion < 90 ||
                     currentProject.Database2.ServerVersion < 90)))
                return null;
            SqlObject objMaster = null;
            if (currentProject.Options.MatchingObjOwners == MatchingOwners.MapOwners)
            {
                string[] owners = OwnersMap.GetMappedOwnersTargetToSource(objTarget.Owner);
                if (owners == null)
                {
                    owners = new string[1];
                    owners[0] = objTarget.Owner;
                }
                else
                {
                    // Same ordering as the forward lookup, but built from the target-to-source
                    // map: the target's own owner first, then its mapped owners.
                    string[] newOwners = new string[owners.Length + 1];
                    owners.CopyTo(newOwners, 1);
                    newOwners[0] = objTarget.Owner;
                    owners = newOwners;
                }
                foreach (string s in owners)
                {
                    objMaster = masterCatalog.GetObject(objTarget.ObjectClass, s, objTarget.Name, currentProject.Options.IgnoreCaseInNames) as SqlObject;
                    // The first unmatched hit wins. Otherwise the last lookup's result is
                    // returned.
                    if (objMaster != null && !objMaster.Matched)
                        break;
                }
            }
            return objMaster;
        }

        /// <summary>
        /// Wraps a pair of tables in a CatalogTable. Either table may be null for an object that
        /// exists on one side only. The entry is registered in the user-table collection and in the
        /// flat Objects list.
        /// </summary>
        public CatalogTable CreateCatalogTable(SqlTable sqlobj1, SqlTable sqlobj2)
        {
            CatalogTable newObj = new CatalogTable(sqlobj1, sqlobj2, currentProject);
            if (sqlobj1 != null && sqlobj2 != null)
            {
                // Compares owners by ordinal string equality. When both sides exist under
                // different owners, each side records the other's owner. For example, dbo on one
                // side and sales on the other gives MappedOwner sales and dbo respectively.
                if (sqlobj1.Owner != sqlobj2.Owner)
                {
                    sqlobj1.MappedOwner = sqlobj2.Owner;
                    sqlobj2.MappedOwner = sqlobj1.Owner;
                }
            }
            this[(SqlObjClass)SqlObjClass2000.USER_TABLE].Add(newObj);
            this.Objects.Add(newObj);
            return newObj;
        }

        public CatalogObject CreateCatalogObject(SqlObjClass objClass, SqlObject sqlobj1, SqlObject sqlobj2)
        {
            // Public entry point to the private factory below.
            return CreateCatalogObjectInstance(objClass, sqlobj1, sqlobj2);
        }

        private CatalogObject CreateCatalogObjectInstance(SqlObjClass ObjClass, SqlObject sqlobj1, SqlObject sqlobj2)
        {
            CatalogObject newObj;
            // User tables get the table wrapper. The casts throw InvalidCastException if a
            // non-null argument is not a SqlTable; null arguments pass through the cast.
            if (ObjClass == (SqlObjClass)SqlObjClass2000.USER_TABLE)
            {
                newObj = new CatalogTable((SqlTable)sqlobj1, (SqlTable)sqlobj2, currentProject);
            }
            else
            {
                newObj = new CatalogObject(sqlobj1, sqlobj2, ObjClass, currentProject);
            }

            if (sqlobj1 != null && sqlobj2 != null)
            {
                if (sqlobj1.Owner != sqlobj2.Owner)
                {
                    sqlobj1.MappedOwner = sqlobj2.Owner;
                    sqlobj2.MappedOwner = sqlobj1.Owner;
                }
            }
            // Each entry is registered twice: once in its class collection, which the matching
            // stage and the CountComparedObjects property iterate, and once in the flat list.
            this[ObjClass].Add(newObj);
            this.Objects.Add(newObj);
            return newObj;
        }

        /// <summary>
        /// Returns false when a side fails to load or the user cancels. Any other exception,
        /// including one caught on a worker thread and rethrown here, reaches the caller.
        /// </summary>
        public bool Reload(ArrayList objects, bool forceRefresh, bool ignoreLoadingScriptFolder)
        {
            bool init = true;
            // Clears the previous comparison before any loading starts.
            Clear();
            AppLog.Info(strings.ReloadingDbMetadataStarted);
            CurrentProject.StageStart(ProgressStage.Reloading);
            try
            {
                System.Text.StringBuilder parsingError = new System.Text.StringBuilder();
                // Forces creation of 2005-style objects when either server version is 90 or above,
                // or when either side is a script folder or source control. This method sets the
                // option to true and never sets it back.
                if (currentProject.Database1.ServerVersion >= 90 ||
                    currentProject.Database2.ServerVersion >= 90
                    || currentProject.Database1.DatabaseInfo.DiffSourceType == DiffDataSourceType.ScriptFolder
                    || currentProject.Database1.DatabaseInfo.DiffSourceType == DiffDataSourceType.SourceControl
                    || currentProject.Database2.DatabaseInfo.DiffSourceType == DiffDataSourceType.ScriptFolder
                    || currentProject.Database2.DatabaseInfo.DiffSourceType == DiffDataSourceType.SourceControl
                    )
                {
                    currentProject.Options.AlwaysCreate2005Objects = true;
                }
                // When this option is off, both catalogs are reused as already loaded, and only
                // their matched flags are cleared in the else branch below.
                if (currentProject.Options.ReloadObjectsToScripter)
                {
                    bool reloadedInParallel = false;
                    // The parallel path is taken only when both sides are a Database or a Backup.
                    if (this.CurrentProject.Database1.DatabaseInfo.DiffSourceType == DiffDataSourceType.Database ||
                        this.CurrentProject.Database1.DatabaseInfo.DiffSourceType == DiffDataSourceType.Backup)
                    {
                        if (this.CurrentProject.Database2.DatabaseInfo.DiffSourceType == DiffDataSourceType.Database
                            || this.CurrentProject.Database2.DatabaseInfo.DiffSourceType == DiffDataSourceType.Backup)
                        {

                            // forceRefresh is passed boxed, because the thread start method takes
                            // a single object argument.
                            Thread t1 = new Thread(ReloadSourceInThread);
                            t1.Name = "ReloadSourceInThread";
                            t1.Start(forceRefresh);

                            Thread t2 = new Thread(ReloadDestinationInThread);
                            t2.Name = "ReloadDestinationInThread";
                            t2.Start(forceRefresh);

                            // Polls every 100 ms while either worker runs. A false result or a
                            // stored exception on one side aborts the other worker and ends the
                            // method at once. This method does not reset those fields, so they
                            // must read true and null before the threads start.
                            while (t1.IsAlive || t2.IsAlive)
                            {
                                if (!sourceReloadResult)
                                {
                                    //source reload returned False
                                    t2.Abort();
                                    return false;
                                }
                                else if (sourceReloadException != null)
                                {
                                    //source reload returned an exception
                                    t2.Abort();
                                    throw sourceReloadException;
                                }
                                else if (!destinationReloadResult)
                                {
                                    //destination reload returned False
                                    t1.Abort();
                                    return false;
                                }
                                else if (destinationReloadException != null)
                                {
                                    //destination reload returned an exception
                                    t1.Abort();
                                    throw destinationReloadException;
                                }

                                Thread.Sleep(100);
                            }

                            // Checks again after both threads have ended. A worker can set its
                            // result between the last poll and the loop condition, and the loop
                            // body may not run at all.
                            if (!sourceReloadResult)
                                return false;
                            if (sourceReloadException != null)
                                throw sourceReloadException;
                            if (!destinationReloadResult)
                                return false;
                            if (destinationReloadException != null)
                                throw destinationReloadException;

                            reloadedInParallel = true;
                        }
                    }

                    // Serial path: side one is loaded completely before side two.
                    if (!reloadedInParallel)
                    {
                        if (currentProject.Database1.ConnectionMode == ConnectionMode.SQLConnection)
                        {
                            // In GUI mode the total-progress line is always updated. Outside GUI
                            // mode, only sides that are neither a script folder nor source control
                            // get a tab-indented line.
                            if (CoreProject.IsGuiMode)
                                currentProject.UpdateTotalProgress(string.Format(strings.Reloading,
                                    currentProject.Database1.DatabaseInfo.DatasourceDisplayName));
                            else if (currentProject.Database1.DatabaseInfo.DiffSourceType != DiffDataSourceType.ScriptFolder && currentProject.Database1.DatabaseInfo.DiffSourceType != DiffDataSourceType.SourceControl)
                                currentProject.UpdateTotalProgress("\t" +
                                    string.Format(strings.Reloading,
                                                  currentProject.Database1.DatabaseInfo.DatasourceDisplayName));
                            currentProject.UpdateProgress(string.Format(strings.Reloading,
                                currentProject.Database1.DatabaseInfo.DatasourceDisplayName));
                            this.CurrentProject.Message("\t" +
                                string.Format(strings.ReloadingMetadataFor,
                                              currentProject.Database1.DatabaseInfo.DatasourceDisplayName));
                            // The catalog is initialised before either the parse or the scripter
                            // reload fills it.
                            currentProject.Database1.InitCatalog();
                            // Script-folder and source-control sides are parsed unless
                            // ignoreLoadingScriptFolder is set. forceRefresh serves as both the
                            // refresh flag and the retrieve-from-source-control flag. Parse errors
                            // collect in parsingError and do not change init. Every other case
                            // reloads through ReloadScripter.
                            if ((this.CurrentProject.Database1.DatabaseInfo.DiffSourceType == DiffDataSourceType.ScriptFolder ||
                                this.CurrentProject.Database1.DatabaseInfo.DiffSourceType == DiffDataSourceType.SourceControl) &&
                                !ignoreLoadingScriptFolder)
                            {
                                this.CurrentProject.Database1.ReloadAndParseScriptFolder(forceRefresh, forceRefresh, parsingError);
                            }
                            else
                                init = ReloadScripter(currentProject.Database1.Catalog);
                            // Returns without matching, so reloaded stays unset by this run.
                            if (!init)
                            {
                                return false;
                            }
                            AppLog.Info(string.Format(strings.ReloadedMetadataFromLiveDb,
                                currentProject.Database1.DatabaseInfo.DatabaseName));
                        }
                        else
                        {
                            // Other connection modes load through ReloadDatasource. Side one logs
                            // a message only for Backup and Snapshot sources.
                            currentProject.Database1.ReloadDatasource(forceRefresh);
                            if (this.CurrentProject.Database1.DatabaseInfo.DiffSourceType == DiffDataSourceType.Backup)
                            {
                                AppLog.Info(string.Format(strings.ReloadedMetadataFromBackup, currentProject.Database1.DatabaseInfo.DatasourceDisplayName));
                            }
                            else if (this.CurrentProject.Database1.DatabaseInfo.DiffSourceType == DiffDataSourceType.Snapshot)
                            {
                                AppLog.Info(string.Format(strings.ReloadedMetadataFromSnapshot, currentProject.Database1.DatabaseInfo.SnapshotFilename));
                            }
                        }

                        if (currentProject.Database2.ConnectionMode == ConnectionMode.SQLConnection)
                        {
                            if (CoreProject.IsGuiMode)
                                currentProject.UpdateTotalProgress(string.Format(strings.Reloading,
                                    currentProject.Database2.DatabaseInfo.DatasourceDisplayName));
                            else if (currentProject.Database2.DatabaseInfo.DiffSourceType != DiffDataSourceType.ScriptFolder && currentProject.Database2.DatabaseInfo.DiffSourceType != DiffDataSourceType.SourceControl)
                                currentProject.UpdateTotalProgress("\t" +
                                    string.Format(strings.Reloading,
                                                  currentProject.Database2.DatabaseInfo.DatasourceDisplayName));
                            currentProject.UpdateProgress(
                                string.Format(strings.Reloading, currentProject.Database2.DatabaseInfo.DatasourceDisplayName));
                            this.CurrentProject.Message("\t" +
                                string.Format(strings.ReloadingMetadataFor,
                                              currentProject.Database2.DatabaseInfo.DatasourceDisplayName));
                            currentProject.Database2.InitCatalog();
                            if ((this.CurrentProject.Database2.DatabaseInfo.DiffSourceType == DiffDataSourceType.ScriptFolder ||
                                this.CurrentProject.Database2.DatabaseInfo.DiffSourceType == DiffDataSourceType.SourceControl) &&
                                !ignoreLoadingScriptFolder)
                            {
                                this.CurrentProject.Database2.ReloadAndParseScriptFolder(forceRefresh, forceRefresh, parsingError);
                                // Prints an empty message after side two's parse output.
                                this.CurrentProject.Message(" ");
                            }
                            else
                                init = ReloadScripter(currentProject.Database2.Catalog);
                            if (!init)
                            {
                                return false;
                            }
                            AppLog.Info(string.Format(strings.ReloadedMetadataFromLiveDb,
                                currentProject.Database2.DatabaseInfo.DatabaseName));
                        }
                        else
                        {
                            currentProject.Database2.ReloadDatasource(forceRefresh);
                            // Unlike side one, any source type other than Backup logs the snapshot
                            // message here.
                            if (this.CurrentProject.Database2.DatabaseInfo.DiffSourceType == DiffDataSourceType.Backup)
                            {
                                AppLog.Info(string.Format(strings.ReloadedMetadataFromBackup, currentProject.Database2.DatabaseInfo.DatasourceDisplayName));
                            }
                            else
                            {
                                AppLog.Info(string.Format(strings.ReloadedMetadataFromSnapshot, currentProject.Database2.DatabaseInfo.SnapshotFilename));
                            }
                        }
                    }
                }
                else
                {
                    // Reuses the loaded catalogs; clearing the matched flags lets Match pair the
                    // objects again from scratch.
                    ClearMatched(currentProject.Database1.Catalog.Objects);
                    ClearMatched(currentProject.Database2.Catalog.Objects);
                }
                // For a database version of 90 or above, two fixed keyed entries are flagged as
                // system objects when present. A missing key gives null and is skipped.
                if (currentProject.Database1.DbVersion >= 90)
                {
                    SqlObject obj = currentProject.Database1.Catalog.Tables["Table.dbo.sysdiagrams"] as SqlObject;
                    if (obj != null)
                        obj.IsSystemObject = true;
                    obj = currentProject.Database1.Catalog.ExternalResourcePools["ExternalResourcePool..default"] as SqlObject;
                    if (obj != null)
                        obj.IsSystemObject = true;
                }
                if (currentProject.Database2.DbVersion >= 90)
                {
                    SqlObject obj = currentProject.Database2.Catalog.Tables["Table.dbo.sysdiagrams"] as SqlObject;
                    if (obj != null)
                        obj.IsSystemObject = true;
                    obj = currentProject.Database2.Catalog.ExternalResourcePools["ExternalResourcePool..default"] as SqlObject;
                    if (obj != null)
                        obj.IsSystemObject = true;
                }
                // Below version 90, a stored procedure with an empty owner and this fixed name is
                // flagged instead, when present.
                if (currentProject.Database1.DbVersion < 90)
                {
                    SelsaRen.Common.Scripting.ISqlObject systFS = currentProject.Database1.Catalog.GetObject((SqlObjClass)SqlObjClass2000.STORED_PROCEDURE, string.Empty, "system_function_schema");
                    if (systFS != null)
                        systFS.IsSystemObject = true;
                }
                if (currentProject.Database2.DbVersion < 90)
                {
                    SelsaRen.Common.Scripting.ISqlObject systFS = currentProject.Database2.Catalog.GetObject((SqlObjClass)SqlObjClass2000.STORED_PROCEDURE, string.Empty, "system_function_schema");
                    if (systFS != null)
                        systFS.IsSystemObject = true;
                }
                // Three fixed service names are flagged as system objects on each side.
                // string.Equals compares ordinally, so the case must match exactly.
                foreach (Sql2005Service service in currentProject.Database1.Catalog.Services)
                {
                    if (string.Equals(service.Name, "http://schemas.microsoft.com/SQL/Notifications/EventNotificationService"))
                    {
                        service.IsSystemObject = true;
                    }
                    else if (string.Equals(service.Name, "http://schemas.microsoft.com/SQL/Notifications/QueryNotificationService"))
                    {
                        service.IsSystemObject = true;
                    }
                    else if (string.Equals(service.Name, "http://schemas.microsoft.com/SQL/ServiceBroker/ServiceBroker"))
                    {
                        service.IsSystemObject = true;
                    }
                }
                foreach (Sql2005Service service in currentProject.Database2.Catalog.Services)
                {
                    if (string.Equals(service.Name, "http://schemas.microsoft.com/SQL/Notifications/EventNotificationService"))
                    {
                        service.IsSystemObject = true;
                    }
                    else if (string.Equals(service.Name, "http://schemas.microsoft.com/SQL/Notifications/QueryNotificationService"))
                    {
                        service.IsSystemObject = true;
                    }
                    else if (string.Equals(service.Name, "http://schemas.microsoft.com/SQL/ServiceBroker/ServiceBroker"))
                    {
                        service.IsSystemObject = true;
                    }
                }
                // External data sources whose TypeName exactly equals this value, case included,
                // are flagged as system objects.
                foreach (Sql2016ExternalDataSource eds in currentProject.Database1.Catalog.ExternalDataSources)
                {
                    if (eds.TypeName.Equals("REMOTE_DATA_ARCHIVE"))
                    {
                        eds.IsSystemObject = true;
                    }
                }
                foreach (Sql2016ExternalDataSource eds in currentProject.Database2.Catalog.ExternalDataSources)
                {
                    if (eds.TypeName.Equals("REMOTE_DATA_ARCHIVE"))
                    {
                        eds.IsSystemObject = true;
                    }
                }

                // Runs after loading on both sides, so flags set here are in place before matching
                // starts.
                MarkHistoryTablesAsSystem(currentProject.Database1.Catalog);
                MarkHistoryTablesAsSystem(currentProject.Database2.Catalog);

                if (CoreProject.IsGuiMode)
                    currentProject.UpdateTotalProgress(strings.MatchingObjectsDotted);
                // The matching stage is sized by the number of per-class collections.
                currentProject.StageStart(ProgressStage.Matching, CollectionsByObjectClass.Count);
                // Match's result becomes the return value. Even when it returns false, the
                // remaining steps still run and reloaded is set.
                init = Match();
                currentProject.UpdateTotalProgress();
                AppLog.Info(strings.MetadataReloadingHaveBeenFinished);
                // Both sides are marked for reparsing after every completed reload.
                currentProject.Database1.NeedReparsing = true;
                currentProject.Database2.NeedReparsing = true;
                SetCompatibilityLevel();
                reloaded = true;
            }
            catch (ECancelException ex)
            {
                // A cancel anywhere in the try block lands here. Any other exception type is not
                // caught.
                CurrentProject.HandleCancel(ex);
                init = false;
            }
            return init;
        }

        /// <summary>
        /// Only Sql2016Table instances flagged as history tables are changed; other tables are
        /// skipped.
        /// </summary>
        private void MarkHistoryTablesAsSystem(Scripting scripting)
        {
            foreach (SqlTable table in scripting.Tables)
            {
                Sql2016Table t2016 = table as Sql2016Table;
                if (t2016 != null && t2016.IsHistoryTable)
                    t2016.IsSystemObject = true;
            }
        }

        /// <summary>
        /// Reloads a catalog with synonym loading switched off, then restores the previous setting
        /// in finally so it survives an exception from Reload. If synonyms were set to load, they
        /// are off during Reload and on again afterwards.
        /// </summary>
        internal bool ReloadScripter(Scripting s)
        {
            bool needLoadStmtSyn = s.FormatProvider.Options.Load[SqlObjClass.Synonym];
            s.FormatProvider.Options.Load[SqlObjClass.Synonym] = false;
            try
            {
                return s.Reload();
            }
            finally
            {
                s.FormatProvider.Options.Load[SqlObjClass.Synonym] = needLoadStmtSyn;
            }
        }

        private void ReloadSourceInThread(object objForceRefresh)
        {
            // The boxed argument from Thread.Start is unboxed here; it must be a bool or the cast
            // throws before the try block.
            bool forceRefresh = (bool)objForceRefresh;
            try
            {
                if (currentProject.Database1.ConnectionMode == ConnectionMode.SQLConnection)
                {
                    currentProject.Database1.InitCatalog();
                    sourceReloadResult = ReloadScripter(currentProject.Database1.Catalog);
                }
                else
                {
                    currentProject.Database1.ReloadDatasource(forceRefresh);
                }
            }
            catch (Exception ex)
            {
                sourceReloadException = ex;
            }
        }

        private void ReloadDestinationInThread(object objForceRefresh)
        {
            bool forceRefresh = (bool)objForceRefresh;
            try
            {
                if (currentProject.Database2.ConnectionMode == ConnectionMode.SQLConnection)
                {
                    currentProject.Database2.InitCatalog();
                    destinationReloadResult = ReloadScripter(currentProject.Database2.Catalog);
                }
                else
                {
                    currentProject.Database2.ReloadDatasource(forceRefresh);
                }
            }
            catch (Exception ex)
            {
                destinationReloadException = ex;
            }
        }


        /// <summary>
        /// Decides whether one side's owner passes the owner filter. A null or empty owner always
        /// passes, and so does every owner in a project that is Sql2005 compatible.
        /// </summary>
        public bool CheckOwner(string owner, ConnectionIndex dbIndex)
        {
            if (string.IsNullOrEmpty(owner) || currentProject.IsSql2005Compatible)
                return true;
            switch (currentProject.Options.CompareObjectsOwnedBy)
            {
                case FilteringOwners.AllOwners:
                    return true;

                // Passes when the owner is that side's current user, or when that side is offline.
                case FilteringOwners.CurrentOwner:
                    return owner == currentProject.Databases(dbIndex).CurrentUser
                        || currentProject.Databases(dbIndex).IsOffline;

                case FilteringOwners.SelectedOwners:
                    // Passes only owners present in the filter that ReloadUsers fills.
                    return OwnersFilter.Contains(owner);
                // Any option value not handled above excludes the owner.
                default:
                    return false;
            }
        }

        /// <summary>
        /// Pair version of the check: Owner1 and Owner2 must both pass the same test. Only the
        /// combined Owner is tested for being empty.
        /// </summary>
        public bool CheckOwner(IMatchedObject obj)
        {
            if (obj.Owner.Length == 0 || currentProject.IsSql2005Compatible)
                return true;

            switch (currentProject.Options.CompareObjectsOwnedBy)
            {
                case FilteringOwners.AllOwners:
                    return true;

                case FilteringOwners.CurrentOwner:
                    return (obj.Owner1 == currentProject.Database1.CurrentUser
                        || currentProject.Database1.IsOffline)
                        && (obj.Owner2 == currentProject.Database2.CurrentUser
                            || currentProject.Database2.IsOffline);

                case FilteringOwners.SelectedOwners:
                    return OwnersFilter.Contains(obj.Owner1) && OwnersFilter.Contains(obj.Owner2);
                default:
                    return false;
            }
        }
        #region Public properties

        /// <summary>
        /// Adds the sizes of the non-empty class collections that either compare everything or have
        /// at least one checked item. Collections of 5 with CompareAll, 3 with nothing checked, and
        /// 0 give a total of 5.
        /// </summary>
        public int CountComparedObjects
        {
            get
            {
                int count = 0;
                foreach (MatchedObjectsCollection hashtable in CollectionsByObjectClass.Values)
                {
                    if (hashtable.Count > 0)
                    {
                        if (hashtable.CompareAll || hashtable.CountCheckedForComparison > 0)
                        {
                            count += hashtable.Count;
                        }
                    }
                }
                return count;
            }
        }
        #endregion Public properties
    }
}
