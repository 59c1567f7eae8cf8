/*
 * Builds snapshot files from a database, backup, script folder or source control location, and
 * exposes activation-based checks on which data source types the running edition may use.
 * CreateSnapshot loads the source into a Scripting catalog, can mark objects chosen in the current
 * StructureProject comparison as added or modified, and then writes the file. StructureProject is
 * static state shared by all callers: the snapshot code reads it for progress stages and
 * differential marks, and NewProject replaces it. Progress and cancel callbacks raised by the
 * catalog go through private static handlers that forward text to StructureProject when it is set.
 */
#region

using System;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using SelsaRen.Diff.Shared.Engine.Datasources;
using SelsaRen.Diff.Shared.Engine.Db;
using SelsaRen.Diff.Shared.Engine.Db.CatalogObjects;
using SelsaRen.Diff.Shared.Engine.Helper;
using SelsaRen.Diff.Shared.Engine.SourceControls;
using SelsaRen.Diff.Shared.Properties;
using SelsaRen.Activation;
using SelsaRen.Common.Db;
using SelsaRen.Common.Scripting;
using Microsoft.Data.SqlClient;
using SelsaRen.Common.UI;
using SelsaRen.Common.SC;
using SelsaRen.Common.Logging;

#endregion

namespace SelsaRen.Diff.Shared.Engine
{
    /// <summary>
    /// In this class will be method, variable and propertes added for drop
    /// and create snapshot, also it you have something common for SQL DIFF 
    /// don't add for some specific form. Add for this Core class. 
    /// </summary>
    public abstract class Core : DiffBaseClass
    {
        #region Propertys

        /// <summary>
        /// Activation manager
        /// </summary>
        public static ActivationManager DiffActivationManager
        {
            get
            {
                // Any exception from obtaining the activation manager yields null instead of
                // propagating.
                try
                {
                    return ActivationManager.Instance(null);
                }
                catch (Exception)
                {
                    return null;
                }

            }
        }

        /// <summary>
        /// Indicates is current SQL DIFF version is evaluation.
        /// </summary>
        public static bool IsEvaluation
        {
            get
            {
                return DiffActivationManager.State == ActivationState.Evaluation;
            }
        }

        /// <summary>
        /// Indicates is version evaluation or pro version
        /// </summary>
        public static bool IsProVersion
        {
            get
            {
                // && binds tighter than ||, so this is true for a registered AlneTor or for any
                // evaluation state.
                return DiffActivationManager.Version == ActivationVersion.AlneTor
                       && DiffActivationManager.State == ActivationState.Registered
                       || DiffActivationManager.State == ActivationState.Evaluation;
            }
        }

        /// <summary>
        /// Is the provided type supported for the current application version
        /// </summary>
        /// <param name="sourceType"></param>
        /// <returns></returns>
        public static bool IsSupportedDatasourceType(DiffDataSourceType sourceType)
        {
            // When IsProVersion is false, only live databases and snapshots are allowed; for
            // example Backup or ScriptFolder returns false for a registered activation that is not
            // AlneTor.
            return (IsProVersion || (sourceType == DiffDataSourceType.Database ||
                                     sourceType == DiffDataSourceType.Snapshot));
        }

        /// <summary>
        /// Temporary file path for products
        /// </summary>
        public static string TemporaryPath
        {
            get
            {
                // Returns LocalApplicationData\SelsaRen\SelsaRen Diff. If creating the folder
                // fails, the combined path is still returned even though it may not exist.
                string tempPath = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
                try
                {
                    tempPath = System.IO.Path.Combine(tempPath, "SelsaRen");
                    tempPath = System.IO.Path.Combine(tempPath, "SelsaRen Diff");
                    if (!Directory.Exists(tempPath))
                    {
                        Directory.CreateDirectory(tempPath);
                    }
                }
                catch
                {
                }
                return tempPath;
            }
        }

        public static CoreProject TempProject { get; set; }

        /// <summary>
        /// Read by CreateSnapshot for progress stages and, in differential mode, for the objects to
        /// mark; the progress calls skip it when it is null.
        /// </summary>
        public static CoreProject StructureProject { get; set; }
        #endregion

        #region Project handling
        public static CoreProject NewProject()
        {
            // Replaces the shared project, so later snapshots report progress to the new instance
            // and read their selections from it.
            StructureProject = CoreProject.NewProject();
            return StructureProject;
        }
        #endregion

        #region Snapshot Methods

        /// <summary>
        /// Checked by the cancel callback: while it holds a value, the next cancel check aborts the
        /// snapshot.
        /// </summary>
        private static IProgressInfo s_snapshotProgress;

        /// <summary>
        /// Returns true when the snapshot was written and false when it was cancelled through the
        /// catalog's cancel callback; other exceptions propagate after the elapsed time is logged.
        /// When dbInfo is null, no source is loaded before the catalog is written.
        /// </summary>
        public static bool CreateSnapshot(DiffDatabaseInfo dbInfo, string targetFileName,
                                          DelegateOnConsoleWriteLine consoleWriteLine, DbTypeToFileNameMap map,
                                          bool isDifferential = false, DiffDatabaseInfo destinationDb = null)
        {
            AppLog.Info("Generation Snapshot started");
            var captureStarted = DateTime.Now;
            bool finishedOk = true;
            try
            {
                Scripting catalog = new Scripting();

                if (StructureProject != null)
                    StructureProject.StageStart(ProgressStage.Reloading, -1);

                // Handlers are attached before any loading, so the reloads below report progress
                // and can be cancelled.
                catalog.OnCheckCancel +=
                    new OnCheckCancel(CheckCancelSnapshot);
                catalog.OnInitProgress +=
                    new OnInitProgress(InitProgressSnapshot);
                catalog.OnIncrementProgress +=
                    new OnIncrementProgress(IncrementProgressSnapshot);

                // Shows the first progress text and pumps pending window messages so the UI
                // repaints before the long load starts.
                InitSnapshotProgress(strings.CreatingSnapshotDotted, 0, 150);

                catalog.UseDecry = true;
                catalog.UseDecry2005 = true;

                if (dbInfo != null)
                {
                    switch (dbInfo.DiffSourceType)
                    {
                        case DiffDataSourceType.SourceControl:
                        case DiffDataSourceType.ScriptFolder:
                        {
                            UpdateSnapshotProgress(strings.ReloadingScriptFolderDotted);
                            ScriptFolderInfo scriptFolder = new ScriptFolderInfo();

                            scriptFolder.Project = StructureProject;
                            scriptFolder.Catalog = catalog;
                            scriptFolder.SetFolderPath(dbInfo.LocalScriptPath, true);
                            scriptFolder.Init(dbInfo);
                            scriptFolder.ReloadFolder(true, map, null);
                            // Takes the catalog held by scriptFolder after ReloadFolder, so the
                            // reload and the snapshot below work on that instance.
                            catalog = scriptFolder.Catalog;
                            catalog.Reload();
                        }
                            break;

                        case DiffDataSourceType.Backup:
                        {
                            UpdateSnapshotProgress(strings.ReloadingTheBackup);
                            // The backup is loaded straight into the existing catalog.
                            new BackupDatasource(dbInfo.BackupInfo).Load(false, catalog);
                        }
                            break;

                        case DiffDataSourceType.Database:
                        {
                            UpdateSnapshotProgress(string.Format(strings.ConnectingToDotted,
                                                                 dbInfo.DatabaseName));
                            // The catalog gets a new connection built from the stored connection
                            // string and is then reloaded from the live database.
                            catalog.Init(new SqlConnection(dbInfo.ConnectionString));
                            catalog.Reload();
                        }
                            break;
                    }
                }

                // The progress stage switches from loading to writing once the source is in the
                // catalog.
                if (StructureProject != null)
                    StructureProject.StageStart(ProgressStage.GenerationSnapshot, -1);

                if (dbInfo != null)
                {
                    if (dbInfo.DiffSourceType == DiffDataSourceType.ScriptFolder ||
                        dbInfo.DiffSourceType == DiffDataSourceType.SourceControl)
                    {
                        string first, second, third;
                        // Script folders carry their database settings beside the scripts; the
                        // third value becomes the catalog name and the second the server name,
                        // while the first value and the level are not used here.
                        DatabaseSettingsInfo.Load(dbInfo.LocalScriptPath, out first, out var level, out second,
                                                  out third);
                        catalog.Description.Name = third;
                        catalog.Description.ServerName = second;
                    }
                }

                // Differential mode copies the user's selections from the current comparison. Each
                // object checked for synchronization that exists only in the source or differs is
                // looked up in the new catalog by its source key and flagged with its state and
                // sync script. For example, an object present only in the source becomes Added,
                // and a changed one becomes Modified.
                if (isDifferential)
                {
                    try
                    {
                        foreach (IMatchedObjectsCollection col in StructureProject.Catalog.CollectionsByObjectClass.Values)
                        {
                            foreach (CatalogObject mo in col)
                            {
                                if (mo.CheckedForSynchronize)
                                {
                                    if (mo.InSourceOnly || mo.Different)
                                    {
                                        SqlObject sourceObject1 =
                                            catalog.Objects[mo.SqlObject1.Key] as SqlObject;
                                        sourceObject1.IsDifferential = true;
                                        sourceObject1.ObjectsState = mo.InSourceOnly
                                                                         ? SqlObject.ObjectState.Added
                                                                         : SqlObject.ObjectState.Modified;
                                        sourceObject1.SyncScript = mo.SyncScript;
                                    }
                                }
                            }
                        }

                        // The description then names the destination database, server and
                        // collation instead of the source's.
                        if (destinationDb != null)
                        {
                            catalog.Description.Collation = destinationDb.DefaultCollation;
                            catalog.Description.Name = destinationDb.DatabaseName;
                            catalog.Description.ServerName = destinationDb.ServerName;
                        }
                    }
                    catch (Exception ex)
                    {
                        // Failures in the differential pass are logged and not rethrown, so the
                        // snapshot is still written with whatever marks were applied before the
                        // failure.
                        Logger.Exception(ex);
                    }
                }

                // Any exception other than ECancelException leaves this method after the finally
                // block logs the duration.
                catalog.CreateSnapshot3(targetFileName);
            }
            catch (ECancelException)
            {
                if (consoleWriteLine != null)
                    consoleWriteLine(strings.AbortedBecauseCancelPressed);

                finishedOk = false;
            }
            finally
            {
                // The duration is logged on every exit path, including cancellation and unhandled
                // errors.
                TimeSpan captureDuration = DateTime.Now.Subtract(captureStarted);
                AppLog.Info(string.Format(CultureInfo.CurrentCulture,
                                          strings.GenerationSnapshotFinishedTime,
                                          captureDuration.TotalMilliseconds));
            }

            return finishedOk;
        }

        /// <summary>
        /// Forwards the text to the project when one is set and pumps window messages so the UI
        /// updates before work continues.
        /// </summary>
        private static void InitSnapshotProgress(string progressText, int min, int max)
        {
            if (StructureProject != null)
                StructureProject.UpdateProgress(progressText);
            Application.DoEvents();
        }

        private static void UpdateSnapshotProgress(string progressText)
        {
            if (StructureProject != null)
                StructureProject.UpdateProgress(progressText);
        }

        /// <summary>
        /// Catalog callback for a new progress phase; only the text is passed on to the project.
        /// </summary>
        private static void InitProgressSnapshot(string text, int step, int max, bool useLoop)
        {
            if (StructureProject != null)
                StructureProject.UpdateProgress(text);

            UpdateSnapshotProgress(text);
        }

        private static void IncrementProgressSnapshot(string text)
        {
        }

        /// <summary>
        /// Called by the catalog during long work. It pumps window messages, then throws
        /// ECancelException when s_snapshotProgress is set, which CreateSnapshot turns into a false
        /// result.
        /// </summary>
        private static void CheckCancelSnapshot()
        {
            Application.DoEvents();
            if (s_snapshotProgress != null)
                throw (new ECancelException());
        }
        #endregion
    }
}
