/*
 * Rebuilds the catalog that pairs objects of the two compared databases, and runs the comparison
 * over those pairs. Reload clears the catalog and refreshes both sides' metadata. It does this in
 * two parallel threads when both sides are databases or backups, and one side after the other
 * otherwise. It then flags known built-in objects as system objects and calls Match.
 * MatchTargetObject and MatchSourceObject look up counterparts by owner and name, and the
 * CreateCatalog methods register each pair in both its per-class collection and the flat Objects
 * collection. Compare then walks every per-class collection, compares the selected pairs, fills
 * Compared and caches the result counts that the Count properties return.
 */
using System;
using System.Collections;
using System.Text;
using System.Threading;

using SelsaRen.Common.Db;
using SelsaRen.Common.Scripting;
using SelsaRen.Diff.Engine.Db.CatalogObjects;
using SelsaRen.Diff.Engine.Helper;

using SelsaRen.Common.Exceptions;

using SelsaRen.Common.Logging;
using SelsaRen.Diff.ExceptionHandling;
using SelsaRen.Diff.Properties;
using SelsaRen.Diff.SQLParser;

// disable missing XML comment warning
#pragma warning disable 1591

namespace SelsaRen.Diff.Engine.Db
{
	/// <summary>
	/// Catalog of database structure objects
	/// </summary>
	public partial class StructureCatalog : IStructureCatalog
	{

		#region Methods

        /// <summary>
        /// Rebuilds OwnersFilter from the user lists of both connections and adds each user with a
        /// true flag. It returns false only when the user cancels. Other exceptions propagate after
        /// the completion message is logged.
        /// </summary>
        public bool ReloadUsers()
		{
            AppLog.Info(strings.ReloadingUsersSchemas);

            bool result = true;

			CurrentProject.StageStart(ProgressStage.Reloading, -1);

			try
			{
                // The filter is emptied before any list is read, so a cancelled run leaves it
                // holding only the users added before the cancel.
                OwnersFilter.Clear();
                
                // Visits ConnectionIndex values 1 and 2, one per compared side. A user present on
                // both sides is passed to AddNew once for each side.
                for (int i = 1; i < 3; i++)
				{
					string[] users = currentProject.Databases((ConnectionIndex) i).GetUsersList();

					// A null user list is skipped, so a side that returns none adds nothing to the
					// filter.
					if (users != null)
					{
						foreach (string user in users)
						{
							// Cancellation is checked once per user. The ECancelException raised
							// here is caught below and turns into a false result.
							CurrentProject.CheckCancel();
							
                            OwnersFilter.AddNew(true, user);
						}
					}
				}
			}
			catch (ECancelException e)
			{
				CurrentProject.HandleCancel(e);
				result = false;
			}
			finally
			{
                // Logged in finally, so the completion message appears after a cancel and before
                // any other exception propagates.
                AppLog.Info(strings.UsersSchemasListReloaded);
			}

			return result;
		}


		/// <summary>
		/// Lookup appropriate object in destination database
		/// According to the selected matching strategy, owner of the object 
		/// could be matched
		/// </summary>
		/// <param name="objMaster">Source object</param>
		/// <param name="targetCatalog">Target catalog</param>
		/// <returns>Appropriate object in destination database</returns>
		private SqlObject MatchTargetObject(SqlObject objMaster, IScripting targetCatalog)
		{
            SqlObject ret = null;

			// Server states, event sessions, server-scoped objects, database principals, schemas,
			// SqlRole instances, and roles when either server version is below 90, all bypass the
			// owner-matching strategy. They are looked up by class, owner and name, and then by
			// class and name alone.
			if (objMaster.ObjectClass == SqlObjClass.State ||
			    objMaster.ObjectClass == SqlObjClass.EventSession ||
			    objMaster is ISql2005ServerScopedObject ||
			    objMaster is ISql2005DatabasePrincipal ||
			    objMaster is Sql2005Schema ||
			    (objMaster.ObjectClass == SqlObjClass.Role
				    && (currentProject.Database1.ServerVersion < 90 || currentProject.Database2.ServerVersion < 90)) ||
			    objMaster is SqlRole)
			{
				// Database principals must be matched using Owner and including IgnoreCaseInNames option.
				// Do not use OwnersMapping.CreateOwnerListForMatch here
				ret = targetCatalog.GetObject(objMaster.ObjectClass, objMaster.Owner, objMaster.Name,
											  currentProject.Options.IgnoreCaseInNames) as SqlObject;
				// The fallback ignores the owner. A principal whose owner differs in the target is
				// still paired as long as the names match under the IgnoreCaseInNames rule.
				if (ret == null)
				{
					ret = targetCatalog.GetObject(objMaster.ObjectClass, objMaster.Name, currentProject.Options.IgnoreCaseInNames) as SqlObject;
				}

				// Returns straight away. On this path the Matched flag of the found object is not
				// consulted, unlike in the MapOwners branch below.
				return ret;
			}

			// The project option picks how owners must relate for a pair to form.
			MatchingOwners mo = currentProject.Options.MatchingObjOwners;

			switch (mo)
			{
				// EqualOwners: only an object with the same owner and name counts. There is no
				// name-only fallback, so a different owner leaves the result null.
				case MatchingOwners.EqualOwners:
					ret = targetCatalog.GetObject(objMaster.ObjectClass, objMaster.Owner, objMaster.Name, 
						currentProject.Options.IgnoreCaseInNames) as SqlObject;

					break;

				case MatchingOwners.MapOwners:

					// The source owner is expanded into a candidate list. When the map returns
					// null, the list holds only the object's own owner.
					string[] maped_owners = OwnersMap.GetMappedOwners(objMaster.Owner);

					if (maped_owners == null)
					{
						maped_owners = new string[1];
						maped_owners[0] = objMaster.Owner;
					}
					else
					{
						// The object's own owner goes first and the mapped owners are shifted one
						// slot right. For example, owner a mapped to b and c gives the order a, b,
						// c.
						string[] sqlObjects = new string[maped_owners.Length + 1];
						maped_owners.CopyTo(sqlObjects, 1);
						sqlObjects[0] = objMaster.Owner;

						maped_owners = sqlObjects;
					}

					// Candidates are tried in order, and the first found object not already
					// Matched wins. If none qualifies, ret keeps the last lookup's result, which
					// may be null or an object that is already matched.
					foreach (string owner in maped_owners)
					{
						ret = targetCatalog.GetObject(objMaster.ObjectClass, owner, objMaster.Name,
												   currentProject.Options.IgnoreCaseInNames) as SqlObject;

						if (
							// found
							ret != null
							// but not already used in match
							&& !ret.Matched
							)
						{
							break;
						}
					}

					break;

				// Any other strategy tries owner and name first and falls back to name only, the
				// same as the principal branch above.
				default:
					ret = targetCatalog.GetObject(objMaster.ObjectClass, objMaster.Owner, objMaster.Name, 
						currentProject.Options.IgnoreCaseInNames) as SqlObject;

					if (ret == null)
					{
						ret = targetCatalog.GetObject(objMaster.ObjectClass, objMaster.Name, currentProject.Options.IgnoreCaseInNames) as SqlObject;
					}

					break;
			}

			return ret;
		}


		/// <summary>
		/// Lookup appropriate object in source database
		/// According to the selected matching strategy, owner of the object 
		/// could be matched
		/// </summary>
		/// <param name="objTarget">Destination object</param>
		/// <param name="masterCatalog">Source catalog</param>
		/// <returns>Appropriate object in source database</returns>
		private SqlObject MatchSourceObject(SqlObject objTarget, IScripting masterCatalog)
		{
			// Server-scoped objects, principals, schemas and pre-90 roles are never matched from
			// the target side, so null is returned for them. Server states, event sessions and
			// SqlRole instances are not in this list and go on to the checks below.
			if (objTarget is ISql2005ServerScopedObject ||
			    objTarget is ISql2005DatabasePrincipal ||
			    objTarget is Sql2005Schema ||
			    (objTarget.ObjectClass == SqlObjClass.Role
				    && (currentProject.Database1.ServerVersion < 90 || currentProject.Database2.ServerVersion < 90)))
			{
				return null;
			}

			SqlObject ret = null;

			// Only MapOwners performs a reverse lookup. With any other strategy the method returns
			// null for every object.
			if (currentProject.Options.MatchingObjOwners == MatchingOwners.MapOwners)
			{
				// Uses the target-to-source direction of the owner map. The target's own owner is
				// tried first, then each mapped source owner in the order the map returns them.
				string[] maped_owners = OwnersMap.GetMappedOwnersTargetToSource(objTarget.Owner);
				if (maped_owners == null)
				{
					maped_owners = new string[1];
					maped_owners[0] = objTarget.Owner;
				}
				else
				{
					string[] sqlObjects = new string[maped_owners.Length + 1];
					maped_owners.CopyTo(sqlObjects, 1);
					sqlObjects[0] = objTarget.Owner;

					maped_owners = sqlObjects;
				}

				// The first found source object that is not yet Matched ends the search. Otherwise
				// ret holds the last lookup's result.
				foreach (string owner in maped_owners)
				{
					ret = masterCatalog.GetObject(objTarget.ObjectClass, owner, objTarget.Name,
											   currentProject.Options.IgnoreCaseInNames) as SqlObject;

					if (
						// found
						ret != null
						// and not used before in matching
						&& !ret.Matched
						)
					{
						break;
					}
				}
			}

			return ret;
		}


		/// <summary>
		/// Create new instance of CatalogTable class
		/// </summary>
		/// <param name="sqlobj1">Source SqlTable object</param>
		/// <param name="sqlobj2">Destination SqlTable object</param>
		/// <returns>New instance of CatalogTable</returns>
		public CatalogTable CreateCatalogTable(SqlTable sqlobj1, SqlTable sqlobj2)
		{
			// Create new instance of CatalogTable class
			var table = new CatalogTable(sqlobj1, sqlobj2, currentProject);

			// If owners isn't equal, map owners
			if ((sqlobj1 != null) && (sqlobj2 != null)
					 && (sqlobj1.Owner != sqlobj2.Owner))
			{
				// Each side records the other side's owner when the owners differ. For example,
				// source dbo.T paired with target sales.T gives the source MappedOwner sales and
				// the target MappedOwner dbo. When either side is null, nothing is mapped.
				sqlobj1.MappedOwner = sqlobj2.Owner;
				sqlobj2.MappedOwner = sqlobj1.Owner;
			}

			// Add object to MatchedObjectsCollection
			this[SqlObjClass.Table].Add(table);

			// The pair is registered twice: once in the Table collection and once in the flat
			// Objects collection that Compare later reads the result counts from.
			Objects.Add(table);

            return table;
		}


		/// <summary>
		/// Create new instance of CatalogObject class depending of SqlObjClass
		/// </summary>
		/// <param name="objClass">Type of catalog object</param>
		/// <param name="sqlobj1">Source SqlTable object</param>
		/// <param name="sqlobj2">Destination SqlTable object</param>
		/// <returns>New instance of CatalogObject</returns>
		public CatalogObject CreateCatalogObject(SqlObjClass objClass, SqlObject sqlobj1, SqlObject sqlobj2)
		{
			// Delegates to the private builder, which also creates CatalogTable instances for the
			// Table class.
			return CreateCatalogObjectInstance(objClass, sqlobj1, sqlobj2);
		}


		/// <summary>
		/// Create new instance of CatalogObject class depending of SqlObjClass
		/// </summary>
		/// <param name="ObjClass">Type of catalog object</param>
		/// <param name="sqlobj1">Source SqlTable object</param>
		/// <param name="sqlobj2">Destination SqlTable object</param>
		/// <returns>New instance of CatalogObject</returns>
		private CatalogObject CreateCatalogObjectInstance(SqlObjClass ObjClass, SqlObject sqlobj1, SqlObject sqlobj2)
		{
			CatalogObject co;
			// Tables need the CatalogTable subclass. For that class each side must be a SqlTable
			// or null, otherwise the cast throws InvalidCastException.
			if (ObjClass == SqlObjClass.Table)
			{
				co = new CatalogTable((SqlTable) sqlobj1, (SqlTable) sqlobj2, currentProject);
			}
			else
			{
				co = new CatalogObject(sqlobj1, sqlobj2, ObjClass, currentProject);
			}

			// Uses the same owner cross-mapping as CreateCatalogTable, and only when both sides
			// exist and their owners differ.
			if (sqlobj1 != null && sqlobj2 != null && sqlobj1.Owner != sqlobj2.Owner)
			{
				sqlobj1.MappedOwner = sqlobj2.Owner;
				sqlobj2.MappedOwner = sqlobj1.Owner;
			}

			// Adds the new object to the collection for its class and to Objects, so per-class
			// loops and catalog-wide counts both see it.
			this[ObjClass].Add(co);
			Objects.Add(co);

			return co;
		}

		#endregion Methods

		#region IObject Members
        /// <summary>
        /// Objects that matched using matching algorithm
        /// </summary>
		public IMatchedObjectsCollection Compared
		{
			// Compare fills this with every pair whose Compared flag is set. It is cleared at the
			// start of each Compare run and again on cancel.
			get { return comparedObjects; }
		}

		/// <summary>
		/// Type of catalog object
		/// </summary>
		public SqlObjClass ObjectClass
		{
			// Fixed to All, and the setter discards any value, so the catalog always reports
			// itself as spanning every object class.
			get { return SqlObjClass.All; }
			set { }
		}

		/// <summary>
		/// Name of database catalog
		/// </summary>
		public string Caption
		{
			// A fixed caption. Assignments are ignored.
			get { return "StructureObjects"; }
			set { }
		}

		/// <summary>
		/// Flag to indicate that object is already loaded
		/// </summary>
		public bool Loaded
		{
			// Reflects the reloaded field. Reload sets it only after Match has run, with no cancel
			// and no early false return.
			get { return reloaded; }
		}
		#endregion

		//-----------------------------------------------------------

		#region IDbCatalog Members
        /// <summary>
        /// Reload database structure objects
        /// </summary>
        /// <returns>Flag that indicate are all objects successful reloaded</returns>
        public bool Reload()
        {
            // Defaults: no preselected objects, force a refresh, and load script folders rather
            // than skipping them.
            return Reload(null, true, false);
        }

        /// <summary>
        /// Reload database structure objects
        /// </summary>
        /// <returns>Flag that indicate are all objects successful reloaded</returns>
        public bool Reload(bool forceRefresh, bool ignoreLoadingScriptFolder)
		{
			// Forwards with no preselected objects.
			return Reload(null, forceRefresh, ignoreLoadingScriptFolder);
		}

        /// <summary>
        /// We are predicting another half of the count
        /// Because comparing progress is going through two phases
        /// 
        /// At first phase we compare objects, and at second we load sql server
        /// Because of this we have to predict count of items for reloading and add it to count of items for comparing
        /// </summary>
        public int CountReloadedItems
        {
            get
            {
                // The estimate depends only on the comparison compatibility level. The two figures
                // are fixed and are not counted from the loaded catalogs.
                if (currentProject.ComparisonCompatibilityLevel >= ScriptCompatibilityLevel.SQLServer2005)
                {
                    // For Sql server versions 2005 and up
                    return 130;
                }
                else
                {
                    // For sql server below 2005
                    return 40;
                }
            }
        }

		/// <summary>
		/// Reload database structure objects
		/// </summary>
		/// <param name="objects">Preselected objects for reload</param>
		/// <returns>Flag that indicate are all objects successful reloaded</returns>
		public bool Reload(ArrayList objects)
		{
			// Uses the same refresh defaults as the parameterless overload, with the given
			// preselected list.
			return Reload(objects, true, false);
		}

		/// <summary>
		/// Reload provided scripter and handle resource pool ('master.sys.resource_governor_external_resource_pools') if not appropriate.
		/// </summary>
		/// <param name="s">Scripter to reload.</param>
		/// <returns><see langword="true"/> if scripter reloaded successfully; otherwise <see langword="false"/>.</returns>
		internal bool ReloadScripter(Scripting s)
		{
			// The current ExternalResourcePool load flag is saved and forced off for the reload.
			// It is restored in finally, so the scripter's options are unchanged afterwards even
			// if Reload throws.
			bool loadResourcePool = s.FormatProvider.Options.Load[SqlObjClass.ExternalResourcePool];
			s.FormatProvider.Options.Load[SqlObjClass.ExternalResourcePool] = false;

            try
            {
                return s.Reload();
            }
			finally
			{
				s.FormatProvider.Options.Load[SqlObjClass.ExternalResourcePool] = loadResourcePool;
			}
		}

        /// <summary>
        /// Function for thread that reloads source database
        /// </summary>
        private void ReloadSourceInThread(object objForceRefresh)
        {
            // Thread.Start passes its argument as object, so the refresh flag is unboxed here.
            bool forceRefresh = (bool)objForceRefresh;

			try
			{
                // A live connection builds a new catalog and reloads it through ReloadScripter,
                // storing that result. Other modes reload their data source and leave
                // sourceReloadResult as it was.
                if (currentProject.Database1.ConnectionMode == DiffDatabaseConnectionMode.LiveDatabase)
				{
					currentProject.Database1.InitCatalog();

					sourceReloadResult = ReloadScripter(currentProject.Database1.Catalog);
				}
				else
				{
					currentProject.Database1.ReloadDatasource(forceRefresh);
				}
			}
			catch (Exception e)
			{
				// The exception is stored instead of thrown, because Reload on the calling thread
				// polls this field and rethrows it there.
				sourceReloadException = e;
			}
        }

        /// <summary>
        /// Function for thread that reloads destination database
        /// </summary>
        private void ReloadDestinationInThread(object objForceRefresh)
        {
            // Mirror of the source worker for the second database. It writes
            // destinationReloadResult and destinationReloadException.
            bool forceRefresh = (bool)objForceRefresh;

			try
			{
				if (currentProject.Database2.ConnectionMode == DiffDatabaseConnectionMode.LiveDatabase)
				{
					currentProject.Database2.InitCatalog();

					destinationReloadResult = ReloadScripter(currentProject.Database2.Catalog);
				}
				else
				{
					currentProject.Database2.ReloadDatasource(forceRefresh);
				}
			}
			catch (Exception e)
			{
				// Stored for Reload to rethrow on the calling thread, the same as the source side.
				destinationReloadException = e;
			}
        }

		/// <summary>
		/// Reload database structure objects
		/// </summary>
		/// <param name="objects">Preselected objects for reload</param>
		/// <param name="forceRefresh">Use cached data or not</param>
		/// <param name="ignoreLoadingScriptFolder"></param>
		/// <returns>Flag that indicate are all objects successful reloaded</returns>
		public bool Reload(ArrayList objects, bool forceRefresh, bool ignoreLoadingScriptFolder) // exceptions are rethrown
		{
			bool ret = true;

			// The catalog is cleared before any loading starts.
			Clear();
			AppLog.Info(strings.ReloadingDbMetadataStarted);
			currentProject.StageStart(ProgressStage.Reloading, -1);
			// Collects output from script folder parsing for both sides. It is passed along, but
			// this method does not read it afterwards.
			StringBuilder sb = new StringBuilder();
			try
			{
				// AlwaysCreate2005Objects is switched on if either side reports server version 90
				// or above, or if either side is a script folder or source control. Nothing here
				// switches it off, so it stays on for later reloads.
				if (currentProject.Database1.ServerVersion >= 90 || currentProject.Database2.ServerVersion >= 90
					|| (currentProject.Database1.DatabaseInfo.DiffSourceType == DiffDataSourceType.ScriptFolder)
                    || (currentProject.Database1.DatabaseInfo.DiffSourceType == DiffDataSourceType.SourceControl)
                    || (currentProject.Database2.DatabaseInfo.DiffSourceType == DiffDataSourceType.ScriptFolder)
                    || (currentProject.Database2.DatabaseInfo.DiffSourceType == DiffDataSourceType.SourceControl)
					)
				{
					currentProject.Options.AlwaysCreate2005Objects = true;
				}

				// With ReloadObjectsToScripter off, no metadata is reloaded. Only the Matched
				// marks on the existing catalog objects are cleared so Match can pair them again.
				if (currentProject.Options.ReloadObjectsToScripter)
				{
                    bool reloadedInThreads = false;

                    // If both sources are a database or a backup. Then start threads for reloading both 
                    if (CurrentProject.Database1.DatabaseInfo.DiffSourceType == DiffDataSourceType.Database ||
                        CurrentProject.Database1.DatabaseInfo.DiffSourceType == DiffDataSourceType.Backup)
                    {
                        if (CurrentProject.Database2.DatabaseInfo.DiffSourceType == DiffDataSourceType.Database ||
                            CurrentProject.Database2.DatabaseInfo.DiffSourceType == DiffDataSourceType.Backup)
                        {
                            // Both sides load at the same time, each on its own named thread, with
                            // forceRefresh passed as the start argument.
                            Thread sourceThread = new Thread(ReloadSourceInThread);
                            sourceThread.Name = "ReloadSourceInThread";
                            sourceThread.Start(forceRefresh);

                            Thread destinationThread = new Thread(ReloadDestinationInThread);
                            destinationThread.Name = "ReloadDestinationInThread";
                            destinationThread.Start(forceRefresh);

                            // Polls every 100 ms while either thread runs. The first cancel or
                            // exception found ends Reload after the other thread is aborted. The
                            // source side is checked before the destination side on each pass.
                            while (sourceThread.IsAlive || destinationThread.IsAlive)
                            {
                                // If source reload is cancelled. Abort the other thread and cancel reloading.
                                if (!sourceReloadResult)
                                {
                                    destinationThread.Abort();
                                    return false;
                                }

                                // If error occurred in source thread. Abort the other thread and rethrow the error
                                if (sourceReloadException != null)
                                {
                                    destinationThread.Abort();
                                    throw sourceReloadException;
                                }

                                // If destination reload is cancelled. Abort the other thread and cancel reloading.
                                if (!destinationReloadResult)
                                {
                                    sourceThread.Abort();
                                    return false;
                                }

                                // If error occurred in destination thread. Abort the other thread and rethrow the error
                                if (destinationReloadException != null)
                                {
                                    sourceThread.Abort();
                                    throw destinationReloadException;
                                }

                                // Sleep to allow threads to finish.
                                Thread.Sleep(100);
                            }

                            // These checks run again after both threads finish, because a worker
                            // may set a field just before the loop condition ends the loop.
                            if (!sourceReloadResult || !destinationReloadResult)
                            {
                                return false;
                            }

                            if (sourceReloadException != null)
                            {
                                throw sourceReloadException;
                            }

                            if (destinationReloadException != null)
                            {
                                throw destinationReloadException;
                            }

                            // Tells the sequential path below to skip itself.
                            reloadedInThreads = true;
                        }
                    }

                    // The sequential path runs whenever either side is neither a database nor a
                    // backup, for example a script folder compared with a live database.
                    if (!reloadedInThreads)
                    {
                        #region Reload First Database

                        // A live side gets progress updates, a message, a new catalog and a
                        // reload. Other connection modes reload their data source and only log.
                        if (currentProject.Database1.ConnectionMode == DiffDatabaseConnectionMode.LiveDatabase)
                        {
                            // GUI mode always updates total progress. Console mode does so, with
                            // an indent, only for sources that are neither script folders nor
                            // source control.
                            if (CoreProject.IsGuiMode)
                            {
                                currentProject.UpdateTotalProgress(string.Format(strings.Reloading, currentProject.Database1.DatabaseInfo.DatasourceDisplayName));
                            }
                            else if (currentProject.Database1.DatabaseInfo.DiffSourceType != DiffDataSourceType.ScriptFolder &&
                                     currentProject.Database1.DatabaseInfo.DiffSourceType != DiffDataSourceType.SourceControl)
                            {
                                currentProject.UpdateTotalProgress("\t" + string.Format(strings.Reloading, currentProject.Database1.DatabaseInfo.DatasourceDisplayName));
                            }

                            currentProject.UpdateProgress(string.Format(strings.Reloading, currentProject.Database1.DatabaseInfo.DatasourceDisplayName));

                            CurrentProject.Message("\t" + string.Format(strings.ReloadingMetadataFor, currentProject.Database1.DatabaseInfo.DatasourceDisplayName));

                            currentProject.Database1.InitCatalog();

                            // Script folder and source control sources are parsed from their files
                            // unless ignoreLoadingScriptFolder is set. In that case the catalog is
                            // reloaded through the scripter like a database.
                            if (CurrentProject.Database1.DatabaseInfo.DiffSourceType == DiffDataSourceType.ScriptFolder ||
                                CurrentProject.Database1.DatabaseInfo.DiffSourceType == DiffDataSourceType.SourceControl)
                            {
                                if (!ignoreLoadingScriptFolder)
                                {
                                    // forceRefresh is passed for both refresh parameters. Parsing
                                    // leaves ret unchanged, so only a scripter reload can stop
                                    // Reload at the check below.
                                    CurrentProject.Database1.ReloadAndParseScriptFolder(forceRefresh, forceRefresh, sb);
                                }
                                else
                                {
                                    ret = ReloadScripter(currentProject.Database1.Catalog);
                                }
                            }
                            else
                            {
                                ret = ReloadScripter(currentProject.Database1.Catalog);
                            }

                            // A false scripter result ends Reload at once with false. Matching is
                            // skipped and reloaded is not set.
                            if (!ret)
                            {
                                return false;
                            }

                            AppLog.Info(string.Format(strings.ReloadedMetadataFromLiveDb, currentProject.Database1.DatabaseInfo.DatabaseName));
                        }
                        else
                        {
                            // Non-live modes log only for backups and snapshots. Any other source
                            // type reloads without a log line.
                            currentProject.Database1.ReloadDatasource(forceRefresh);

                            if (CurrentProject.Database1.DatabaseInfo.DiffSourceType == DiffDataSourceType.Backup)
                            {
                                AppLog.Info(string.Format(strings.ReloadedMetadataFromBackup, currentProject.Database1.DatabaseInfo.DatasourceDisplayName));
                            }
                            else if (CurrentProject.Database1.DatabaseInfo.DiffSourceType == DiffDataSourceType.Snapshot)
                            {
                                AppLog.Info(string.Format(strings.ReloadedMetadataFromSnapshot, currentProject.Database1.DatabaseInfo.SnapshotFilename));
                            }
                        }

                        #endregion Reload First Database

                        #region Reload Second Database

                        // The second side follows the same steps as the first, reading Database2
                        // throughout.
                        if (currentProject.Database2.ConnectionMode == DiffDatabaseConnectionMode.LiveDatabase)
                        {
                            if (CoreProject.IsGuiMode)
                            {
                                currentProject.UpdateTotalProgress(string.Format(strings.Reloading, currentProject.Database2.DatabaseInfo.DatasourceDisplayName));
                            }
                            else if (currentProject.Database2.DatabaseInfo.DiffSourceType != DiffDataSourceType.ScriptFolder &&
                                     currentProject.Database2.DatabaseInfo.DiffSourceType != DiffDataSourceType.SourceControl)
                            {
                                currentProject.UpdateTotalProgress("\t" + string.Format(strings.Reloading, currentProject.Database2.DatabaseInfo.DatasourceDisplayName));
                            }

                            currentProject.UpdateProgress(string.Format(strings.Reloading, currentProject.Database2.DatabaseInfo.DatasourceDisplayName));

                            CurrentProject.Message("\t" + string.Format(strings.ReloadingMetadataFor, currentProject.Database2.DatabaseInfo.DatasourceDisplayName));

                            currentProject.Database2.InitCatalog();

                            if (CurrentProject.Database2.DatabaseInfo.DiffSourceType == DiffDataSourceType.ScriptFolder ||
                                CurrentProject.Database2.DatabaseInfo.DiffSourceType == DiffDataSourceType.SourceControl)
                            {
                                if (!ignoreLoadingScriptFolder)
                                {
                                    // After parsing, a blank message separates the script folder
                                    // output.
                                    CurrentProject.Database2.ReloadAndParseScriptFolder(forceRefresh, forceRefresh, sb);
                                    CurrentProject.Message(" ");
                                }
                                else
                                {
                                    ret = ReloadScripter(currentProject.Database2.Catalog);
                                }
                            }
                            else
                            {
                                ret = ReloadScripter(currentProject.Database2.Catalog);
                            }

                            // Stops before matching on a false scripter result, as for the first
                            // side.
                            if (!ret)
                            {
                                return false;
                            }

                            AppLog.Info(string.Format(strings.ReloadedMetadataFromLiveDb, currentProject.Database2.DatabaseInfo.DatabaseName));
                        }
                        else
                        {
                            currentProject.Database2.ReloadDatasource(forceRefresh);
                            // Unlike the first side, any non-backup source here is logged with the
                            // snapshot message.
                            if (CurrentProject.Database2.DatabaseInfo.DiffSourceType == DiffDataSourceType.Backup)
                            {
                                AppLog.Info(string.Format(strings.ReloadedMetadataFromBackup, currentProject.Database2.DatabaseInfo.DatasourceDisplayName));
                            }
                            else
                            {
                                AppLog.Info(string.Format(strings.ReloadedMetadataFromSnapshot, currentProject.Database2.DatabaseInfo.SnapshotFilename));
                            }
                        }
                        #endregion Reload Second Database
                    }
                }
                else
				{
					// Clears the previous pairing marks on both loaded catalogs.
					ClearMatched(currentProject.Database1.Catalog.Objects);
					ClearMatched(currentProject.Database2.Catalog.Objects);
				}

				// For DbVersion 90 or above, the sysdiagrams table and the default external
				// resource pool are flagged as system objects. Lookups use the catalogs' string
				// keys, and a missing object is skipped.
				if (currentProject.Database1.DbVersion >= 90)
				{
                    SqlObject sys = currentProject.Database1.Catalog.Tables[@"Table.dbo.sysdiagrams"] as SqlObject;
					if (sys != null)
					{												
                        sys.IsSystemObject = true;
                        
                    }
                    sys = currentProject.Database1.Catalog.ExternalResourcePools[@"ExternalResourcePool..default"] as SqlObject;
                    if (sys != null)
                    {
                        sys.IsSystemObject = true;
                    }
                }
				if (currentProject.Database2.DbVersion >= 90)
				{
                    SqlObject sys = currentProject.Database2.Catalog.Tables[@"Table.dbo.sysdiagrams"] as SqlObject;
					if (sys != null)
					{
                        sys.IsSystemObject = true;
					}
                    sys = currentProject.Database2.Catalog.ExternalResourcePools[@"ExternalResourcePool..default"] as SqlObject;
                    if (sys != null)
                    {
                        sys.IsSystemObject = true;
                    }
                }

#region mark function schema as system one based on version
				// Below version 90, the system_function_schema schema, looked up with an empty
				// owner, is flagged as system instead.
				if (currentProject.Database1.DbVersion < 90)
				{
                    ISqlObject obj = currentProject.Database1.Catalog.GetObject(SqlObjClass.Schema, String.Empty, @"system_function_schema");
                    if (obj != null)
                    {
                        obj.IsSystemObject = true;
                    }
                }
				if (currentProject.Database2.DbVersion < 90)
				{
                    ISqlObject obj = currentProject.Database2.Catalog.GetObject(SqlObjClass.Schema, String.Empty, @"system_function_schema");
                    if (obj != null)
                    {
                        obj.IsSystemObject = true;
                    }
                }
#endregion

                // Services whose names equal one of three fixed built-in service names are flagged
                // as system. String.Equals compares ordinally and case-sensitively, so a name
                // differing only in case stays a user object.
                foreach (Sql2005Service serv in currentProject.Database1.Catalog.Services)
                {
                    if (String.Equals(serv.Name, @"http://schemas.microsoft.com/SQL/Notifications/EventNotificationService"))
                    {
                        serv.IsSystemObject = true;
                        continue;
                    }
                            
                    if (String.Equals(serv.Name, @"http://schemas.microsoft.com/SQL/Notifications/QueryNotificationService"))
                    {
                        serv.IsSystemObject = true;
                        continue;
                    }
                            
                    if (String.Equals(serv.Name, @"http://schemas.microsoft.com/SQL/ServiceBroker/ServiceBroker"))
                    {
                        serv.IsSystemObject = true;
                    }
                }
                
                // Applies the same service rule to the second catalog.
                foreach (Sql2005Service serv in currentProject.Database2.Catalog.Services)
                {
					if (String.Equals(serv.Name, @"http://schemas.microsoft.com/SQL/Notifications/EventNotificationService"))
                    {
                        serv.IsSystemObject = true;
                        continue;
                    }
                            
                    if (String.Equals(serv.Name, @"http://schemas.microsoft.com/SQL/Notifications/QueryNotificationService"))
                    {
                        serv.IsSystemObject = true;
                        continue;
                    }
                            
                    if (String.Equals(serv.Name, @"http://schemas.microsoft.com/SQL/ServiceBroker/ServiceBroker"))
                    {
                        serv.IsSystemObject = true;
                    }
                }

                // External data sources whose TypeName is exactly REMOTE_DATA_ARCHIVE are flagged
                // as system on each side.
                foreach (Sql2016ExternalDataSource xds in currentProject.Database1.Catalog.ExternalDataSources)
                {
                    if (xds.TypeName.Equals(@"REMOTE_DATA_ARCHIVE"))
                    {
                        xds.IsSystemObject = true;
                        continue;
                    }
                }
                
                foreach (Sql2016ExternalDataSource xds in currentProject.Database2.Catalog.ExternalDataSources)
                {
                    if (xds.TypeName.Equals(@"REMOTE_DATA_ARCHIVE"))
                    {
                        xds.IsSystemObject = true;
                        continue;
                    }
                }

				// Temporal history tables on both sides are flagged as system before matching
				// begins.
				MarkHistoryTablesAsSystem(currentProject.Database1.Catalog);
				MarkHistoryTablesAsSystem(currentProject.Database2.Catalog);

                if (CoreProject.IsGuiMode)
                {
				    currentProject.UpdateTotalProgress(strings.MatchingObjectsDotted);
                }

				// Matching progress is sized by the number of per-class collections.
				currentProject.StageStart(ProgressStage.Matching, CollectionsByObjectClass.Count);

				// Match's result becomes the return value and replaces the ret set during loading.
				ret = Match();
				
				currentProject.UpdateTotalProgress();
				AppLog.Info(strings.MetadataReloadingHaveBeenFinished);
				// Both databases are marked for reparsing after every reload that reaches this
				// point.
				currentProject.Database1.NeedReparsing = true;
				currentProject.Database2.NeedReparsing = true;
				SetCompatibilityLevel();

				reloaded = true;
			}
			catch (ECancelException e)
			{
				// A cancel during any step is reported through HandleCancel and becomes false.
				// Other exceptions, including those rethrown from the worker threads, propagate to
				// the caller.
				CurrentProject.HandleCancel(e);
				ret = false;
			}

			return ret;
		}


		/// <summary>
		/// Flags every Sql2016Table whose IsHistoryTable is true as a system object. Other table
		/// types are left unchanged.
		/// </summary>
		private void MarkHistoryTablesAsSystem(Scripting scripting)
		{
			foreach (SqlTable t in scripting.Tables)
			{
				Sql2016Table tableV13 = t as Sql2016Table;

				if (tableV13 != null && tableV13.IsHistoryTable)
				{
					tableV13.IsSystemObject = true;
				}
			}
		}


		/// <summary>
		/// Check specified owner against owners filter
		/// </summary>
		/// <param name="owner">Specified owner</param>
		/// <param name="dbIndex">Index of database</param>
		/// <returns>True if owner should be included, false otherwise</returns>
		public bool CheckOwner(string owner, ConnectionIndex dbIndex)
		{
			// If owner is empty
			if (string.IsNullOrEmpty(owner))
			{
				// Null or empty owners always pass.
				return true;
			}

			// With a SQL 2005 compatible project every owner passes, whatever the filter strategy.
			if (currentProject.IsSql2005Compatible)
			{
				return true;
			}

			// CurrentOwner accepts that connection's current user, or any owner when the database
			// is offline. SelectedOwners checks the list rebuilt by ReloadUsers. Any other
			// strategy rejects.
			switch (currentProject.Options.CompareObjectsOwnedBy)
			{
                case FilteringOwners.AllOwners:
					return true;
				case FilteringOwners.CurrentOwner:

                    return (owner == currentProject.Databases(dbIndex).CurrentUser) || currentProject.Databases(dbIndex).IsOffline;

				case FilteringOwners.SelectedOwners:
					return OwnersFilter.Contains(owner);
				default:
					return false;
			}
		}


		/// <summary>
		/// Check owner of the object against owners filter
		/// </summary>
		/// <param name="obj">Instance of IMatchedObject interface</param>
		/// <returns>True if owner should be included, false otherwise</returns>
		public bool CheckOwner(IMatchedObject obj)
		{
			// An object with an empty combined Owner passes without any filtering.
			if (obj.Owner.Length <= 0)
			{
				return true;
			}

			if (currentProject.IsSql2005Compatible)
			{
				return true;
			}

			switch (currentProject.Options.CompareObjectsOwnedBy)
			{
				case FilteringOwners.AllOwners:

					return true;

				case FilteringOwners.CurrentOwner:

					// Both sides must pass. For example, Owner1 must be the first database's
					// current user (or that database offline), and Owner2 must meet the same test
					// against the second database.
					return (( obj.Owner1 == currentProject.Database1.CurrentUser ) || currentProject.Database1.IsOffline)
						&& 
						( ( obj.Owner2 == currentProject.Database2.CurrentUser ) || currentProject.Database2.IsOffline);

				case FilteringOwners.SelectedOwners:

					// SelectedOwners requires both sides' owners to be in the filter. One side's
					// owner alone is not enough.
					return OwnersFilter.Contains(obj.Owner1) && OwnersFilter.Contains(obj.Owner2);

				default:
					return false;
			}

		}

		/// <summary>
		/// Count all checked and searched for comparison objects
		/// </summary>
		public int CountComparedObjects
		{
			get
			{
				var countAllObjectsForComparison = 0;

                // Counts every object of a collection, not only the checked ones, when the
                // collection compares all or has at least one checked object. For example, a
                // collection of 10 with 1 checked adds 10, and with none checked and no CompareAll
                // it adds 0.
                foreach (MatchedObjectsCollection col in CollectionsByObjectClass.Values)
				{
					if (col.Count > 0)
					{
						// If searching for comparison or checked for comparison.
						if (col.CompareAll || col.CountCheckedForComparison > 0)
						{
							countAllObjectsForComparison += col.Count;
						}
					}
				}

				return countAllObjectsForComparison;
			}
		}

		/// <summary>
		/// Start comparison of objects
		/// </summary>
		/// <returns>Flag that indicate are all objects successful compared</returns>
		public bool Compare()
		{
			AppLog.Info(strings.ComparingObjects + ":");
			// The comparing stage is sized by the catalog-wide checked count.
			CurrentProject.StageStart(ProgressStage.Comparing, CountCheckedForComparison);
			bool ret = true;
			int j = 0;

			// Ignoring file groups forces IgnoreDataCompression on as well. It is not restored
			// when the run ends.
			if (currentProject.Options.IgnoreFileGroups)
			{
				currentProject.Options.IgnoreDataCompression = true;
			}

			// IgnoreNewObjects clears the catalog's CompareAll flag before any collection is
			// processed.
			if (currentProject.Options.IgnoreNewObjects)
			{
				CompareAll = false;
			}

			// The user's ScriptCompatibility is saved and replaced by the comparison level for the
			// whole run. The finally block restores it even after a cancel or an exception.
			ScriptCompatibilityLevel slv = currentProject.Options.ScriptCompatibility;
			currentProject.Options.ScriptCompatibility = currentProject.ComparisonCompatibilityLevel;
            // Runs after the level switch, so the prepared options see the comparison
            // compatibility level.
            BodiesHelper.PrepareOptions(CurrentProject.Options);
			int countOperationsForComparison = 0;

			#region Compare

            // If messages are not in IsRecompare mode, prepare comparison headers to be sent to the outputs
			if (! CoreProject.IsGuiMode && ! IsRecompare)
			{
				// Console-mode header, printed only for a first comparison and not for a
				// recompare.
				currentProject.Message(@"-------------------------------------------------------------------------------");
				currentProject.Message(@"Comparing objects:");
				currentProject.Message(@"-------------------------------------------------------------------------------");
			}
			try
			{
                // Emptied first so that it holds only the current run's pairs.
                Compared.Clear();

                foreach (MatchedObjectsCollection col in CollectionsByObjectClass.Values)
				{
					// A class caption is printed only for collections that will compare at least
					// one object.
					if (col.Count > 0)
					{
						// If searching for comparison or checked for comparison.
						if (col.CompareAll || col.CountCheckedForComparison > 0)
						{
							if (! IsRecompare)
							{
								CurrentProject.Message(string.Format("\t{0}:", col.Caption));
							}
						}
					}

					foreach (CatalogObject cobj in col)
					{
						// Cancellation is checked on every 100th object, counted across all
						// collections rather than per collection: objects 0, 100, 200 and so on.
						if (j++%100 == 0)
						{
							CurrentProject.CheckCancel();
						}

						// An object is compared when its collection compares all, when it is
						// checked and the list is an include list, or when it is unchecked and the
						// list is an exclude list. With TreatListAsExclude on, a checked object is
						// skipped.
						if (col.CompareAll || // compare all
						    (cobj.CheckedForComparison && !currentProject.Options.CommonGeneral.TreatListAsExclude) || // (include list and checked) or
						    (!cobj.CheckedForComparison && currentProject.Options.CommonGeneral.TreatListAsExclude) // (exclude list and unchecked)
						)
						{
                            // Database objects are shown by name alone, and all others are
                            // qualified with their owner.
                            if (CoreProject.IsGuiMode)
                            {
							    currentProject.UpdateTotalProgress(string.Format(strings.Comparing, (cobj.ObjectClass == SqlObjClass.Database) ? currentProject.GetQualifiedName(String.Empty, cobj.Name) : currentProject.GetQualifiedName(cobj.Owner, cobj.Name)));
                                currentProject.UpdateProgress(string.Format(strings.Comparing, (cobj.ObjectClass == SqlObjClass.Database) ? currentProject.GetQualifiedName(String.Empty, cobj.Name) : currentProject.GetQualifiedName(cobj.Owner, cobj.Name)));
                            }
                            else if (! IsRecompare)
                            {
                                currentProject.UpdateTotalProgress(string.Format("\t\t{0}", (cobj.ObjectClass == SqlObjClass.Database) ? currentProject.GetQualifiedName(String.Empty, cobj.Name) : currentProject.GetQualifiedName(cobj.Owner, cobj.Name)));
								CurrentProject.Message(string.Format("\t\t{0}", (cobj.ObjectClass == SqlObjClass.Database) ? currentProject.GetQualifiedName(String.Empty, cobj.Name) : currentProject.GetQualifiedName(cobj.Owner, cobj.Name)));
                            }

							// Runs the comparison for this single pair.
							cobj.Compare();

                            // Only pairs whose Compared flag is set afterwards add to the total
                            // and go into Compared.
                            if(cobj.Compared)
                            {
                                 countOperationsForComparison++;
                                 Compared.Add(cobj);
                            }
						}
					}

					// A blank line closes each collection that printed a caption.
					if (col.Count > 0)
					{
						// If searching for comparison or checked for comparison.
						if (col.CompareAll || col.CountCheckedForComparison > 0)
						{
							if (! IsRecompare)
							{
								CurrentProject.Message(" ");
							}
						}
					}
				}

                if (!IsRecompare)
                {
                    CurrentProject.Message(String.Format("\t{0} objects are successfully compared", countOperationsForComparison.ToString("n0")));
                    CurrentProject.Message(" ");
                    CurrentProject.Message(@"-------------------------------------------------------------------------------");
                    CurrentProject.Message(" ");
                }

                // Result counts are taken from Objects only when the loop completes. After a
                // cancel they keep the values from the previous run.
                m_countMasterOnly = Objects.CountMasterOnly;
				m_ñountNotEqual = Objects.CountNotEqual;
				m_ñountEqual = Objects.CountEqual;
				m_ñountTargetOnly = Objects.CountTargetOnly;
				m_countDiffer = Objects.CountDiffer;
			}
			catch (ECancelException e)
			{
                // On cancel the partial Compared list is dropped before the cancel is handled.
                this.Compared.Clear();
				CurrentProject.HandleCancel(e);
				ret = false;
			}
				#endregion Compare
			finally
			{
				currentProject.Options.ScriptCompatibility = slv;

				// LogComparingDetails runs on every exit path, including a cancel.
				LogComparingDetails();
			}

			return ret;
		}


		/// <summary>
		/// Reset all AlneTor objects to an unselected state
		/// </summary>
		/// <returns>true if OK, or false if any exceptions</returns>
		public bool ResetCheckedForComparison()
		{
			// Delegates to the flat Objects collection, which covers every class.
			return Objects.ResetCheckedForComparison();
		}


		/// <summary>
		/// Count already selected objects to be skipped in synchronization
		/// </summary>
		public int CountCheckedForSynchronize
		{
			get
			{
				// Read live from Objects on every access.
				return Objects.CountCheckedForSynchronize;
			}
		}


		/// <summary>
		/// Count of objects checked for comparison
		/// </summary>
		public int CountCheckedForComparison
		{
			get
			{
				return Objects.CountCheckedForComparison;
			}
		}


		/// <summary>
		/// Count checked for comparison and different objects
		/// </summary>
		public int CountCheckedAndDiffer
		{
			get
			{
				return Objects.CountCheckedAndDiffer;
			}
		}


		public int CountDiffer
		{
			// Returns the value cached by the last completed Compare. It does not change until
			// another run completes.
			get { return m_countDiffer; }
		}

		public int CountNotEqual
		{
			// Also cached by Compare, so it stays stale after a cancel or a new Reload.
			get { return m_ñountNotEqual; }
		}

		public int CountEqual
		{
			get { return m_ñountEqual; }
		}

		public int CountMasterOnly
		{
			// Copied from Objects.CountMasterOnly when Compare finishes its loop.
			get { return m_countMasterOnly; }
		}

		public int CountTargetOnly
		{
			get { return m_ñountTargetOnly; }
		}

		#endregion
    }
}
