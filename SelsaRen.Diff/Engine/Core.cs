using System;
using System.Management;
using System.Data.SqlClient;
using System.Windows.Forms;
using System.Globalization;
using System.IO;
using SelsaRen.Common.UI;
using SelsaRen.Common.Scripting;
using SelsaRen.Common.Logging;
using SelsaRen.Activation;
using SelsaRen.Activation.ActivationManagers;
using SelsaRen.Diff.Engine.Db;
using SelsaRen.Diff.Engine.Db.CatalogObjects;
using SelsaRen.Diff.Engine.Helper;
using SelsaRen.Diff.Engine.SourceControls;
using SelsaRen.Diff.Properties;
using SelsaRen.SourceControl.Git;
using SelsaRen.SourceControl.Git.API;
using SelsaRen.Common.SC;

namespace SelsaRen.Diff.Engine
{
    public abstract class Core : DiffBaseClass
    {
        #region Diff static properties

        private static IProgressInfo s_snapshotProgress;

        #endregion
        #region ActivationManagers

        public static ActivationManager DiffActivationManager 
        {
            get
            {
                try
                {
                #pragma warning disable 618
                    return Diff2019ActivationManager.Instance;
                #pragma warning restore 618
                }
                catch (Exception)
                {
                    return null;
                }
            }
        }
        
        public static bool IsEvaluation
        {
            get
            {
                #if (EVALUATION)
                return true;
                #else
                return false;
                #endif
            }
        }

        public static bool IsProVersion
        {
            get
            {
                #if (STANDARD)
                return false;
                #else
                return true;
                #endif
            }
        }

        public static string EditionName
        {
            get
            {
                if (DiffActivationManager.State == ActivationState.Activated)
                {
                    switch (DiffActivationManager.Version)
                    {
                        case ActivationVersion.Standard:
                            return strings.StandardEdition;
                        case ActivationVersion.Professional:
                            return strings.ProEdition;
                    }
                }
                if (DiffActivationManager.State == ActivationState.Evaluation)
                {
                    int daysLeft = DiffActivationManager.TrialDaysLeft;
                    return "Evaluation (" + daysLeft + (daysLeft == 1 ? " day" : " days") + " left)";
                }
                return strings.Unknown;
            }
        }

        public static bool IsSupportedDatasourceType(DiffDataSourceType sourceType)
        {
            return IsProVersion || sourceType == DiffDataSourceType.Database || sourceType == DiffDataSourceType.Snapshot;
        }

        #endregion
        #region Temporary directory used by application

        public static string TemporaryPath
        {
            get
            {
                string folder = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
                try
                {
                    folder = Path.Combine(folder, "SelsaRen");
                    folder = Path.Combine(folder, "SelsaRen Diff");
                    if (!Directory.Exists(folder))
                        Directory.CreateDirectory(folder);
                }
                catch
                {
                }
                return folder;
            }
        }

        #endregion
        #region Project

        public static CoreProject TempProject
        {
            get
            {
                return s_tempProject;
            }
            set
            {
                s_tempProject = value;
            }
        }

        public static CoreProject StructureProject
        {
            get
            {
                return s_structureProject;
            }
            set
            {
                s_structureProject = value;
            }
        }

        public static CoreProject NewProject()
        {
            StructureProject = CoreProject.NewProject();
            return StructureProject;
        }
        #endregion
        #region Snapshot

        public static bool CreateSnapshot(IDiffDatabaseInfo dbInfo
            , string targetFileName
            , DelegateOnConsoleWriteLine consoleWriteLine
            , DbTypeToFileNameMap map
            , bool isDifferential = false
            , IDiffDatabaseInfo destinationDb = null)
        {
            AppLog.Info("Generation Snapshot started");
            var initialTime = DateTime.Now;
            bool okay = true;

            try
            {
                Scripting scripting = new Scripting();
                if (s_structureProject != null)
                {
                    s_structureProject.StageStart(ProgressStage.Reloading, -1);
                }

                scripting.OnCheckCancel += CheckCancelSnapshot;
                scripting.OnInitProgress += InitProgressSnapshot;
                scripting.OnIncrementProgress += IncrementProgressSnapshot;
                InitSnapshotProgress(strings.CreatingSnapshotDotted, 0, 150);

                scripting.UseDecry = true;
                scripting.UseDecry2005 = true;

                if (dbInfo != null)
                {
                    switch (dbInfo.DiffSourceType)
                    {
                        case DiffDataSourceType.ScriptFolder:
                        case DiffDataSourceType.SourceControl:
                            {
                                UpdateSnapshotProgress(strings.ReloadingScriptFolderDotted);
                                ScriptFolderInfo scriptFolderInfo = new ScriptFolderInfo();
                                scriptFolderInfo.Project = s_structureProject;
                                scriptFolderInfo.Catalog = scripting;
                                scriptFolderInfo.SetFolderPath(((IScriptFolderDatasource)dbInfo).LocalScriptPath, true);
                                scriptFolderInfo.Init(dbInfo);
                                scriptFolderInfo.ReloadFolder(true, map, null);
                                scripting = scriptFolderInfo.Catalog;
                                scripting.Reload();
                            }
                            break;
                        case DiffDataSourceType.Backup:
                            UpdateSnapshotProgress(strings.ReloadingTheBackup);
                            IDiffDatasource datasource = new SelsaRen.Diff.Engine.Datasources.BackupDatasource(((IBackupDatasource)dbInfo).BackupInfo);
                            datasource.Load(false, scripting);
                            break;
                        case DiffDataSourceType.Database:
                            UpdateSnapshotProgress(String.Format(strings.ConnectingToDotted, (dbInfo.DatabaseName)));
                            scripting.Init(new SqlConnection(dbInfo.ConnectionString));
                            scripting.Reload();
                            break;
                    }
                }

                if (s_structureProject != null)
                {
                    s_structureProject.StageStart(ProgressStage.GenerationSnapshot, -1);
                }
                if (dbInfo != null && (dbInfo.DiffSourceType == DiffDataSourceType.ScriptFolder ||
                        dbInfo.DiffSourceType == DiffDataSourceType.SourceControl))
                {
                    string compatibilityLevel;
                    SelsaRen.Common.Scripting.ScriptCompatibilityLevel defaultCompatibilityLevel;
                    string serverName;
                    string databaseName;
                    DatabaseSettingsInfo.Load(((IScriptFolderDatasource)dbInfo).LocalScriptPath, out compatibilityLevel, out defaultCompatibilityLevel, out serverName, out databaseName);
                    scripting.Description.Name = databaseName;
                    scripting.Description.ServerName = serverName;
                }
                if (isDifferential)
                {
                    try
                    {
                        foreach (IMatchedObjectsCollection matchedObjectsCollection in StructureProject.Catalog.CollectionsByObjectClass.Values)
                        {
                            foreach (CatalogObject obj in matchedObjectsCollection)
                            {
                                if (obj.CheckedForSynchronize)
                                {
                                    if (obj.InSourceOnly || obj.Different)
                                    {
                                        SqlObject scrObj = scripting.Objects[obj.SqlObject1.Key] as SqlObject;
                                        scrObj.IsDifferential = true;
                                        scrObj.ObjectsState = obj.InSourceOnly ? SelsaRen.Common.Scripting.SqlObject.ObjectState.InSourceOnly : SelsaRen.Common.Scripting.SqlObject.ObjectState.InBoth;
                                        scrObj.SyncScript = obj.SyncScript;
                                    }

                                }
                            }
                        }

                        if (destinationDb != null)
                        {
                            scripting.Description.Collation = ((IScriptFolderDatasource)destinationDb).DefaultCollation;
                            scripting.Description.Name = destinationDb.DatabaseName;
                            scripting.Description.ServerName = destinationDb.ServerName;
                        }
                    }
                    catch (Exception ex)
                    {
                        Logger.Exception(ex);
                    }
                }
                scripting.CreateSnapshot3(targetFileName);
            }
            catch (ECancelException)
            {
                if (consoleWriteLine != null)
                {
                    consoleWriteLine(strings.AbortedBecauseCancelPressed);
                }
                okay = false;
            }
            finally
            {
                TimeSpan timeElapsed = DateTime.Now.Subtract(initialTime);
                AppLog.Info(String.Format(CultureInfo.CurrentCulture, strings.GenerationSnapshotFinishedTime, timeElapsed.TotalMilliseconds));
            }
            return okay;
        }

        private static void InitSnapshotProgress(string progressText, int min, int max)
        {
            if (s_structureProject != null)
            {
                s_structureProject.UpdateProgress(progressText);
            }
            Application.DoEvents();
        }

        private static void UpdateSnapshotProgress(string progressText)
        {
            if (s_structureProject != null)
            {
                s_structureProject.UpdateProgress(progressText);
            }
        }

        private static void InitProgressSnapshot(string text, int step, int max, bool useLoop)
        {
            if (s_structureProject != null)
            {
                s_structureProject.UpdateProgress(text);
            }
            UpdateSnapshotProgress(text);
        }

        private static void IncrementProgressSnapshot(string text)
        {
            // do nothing
        }

        private static void CheckCancelSnapshot()
        {
            Application.DoEvents();
            if (s_snapshotProgress != null)
            {
                throw new ECancelException();
            }
        }
        #endregion
        #region Construction

        protected Core() { }
#endregion
        #region Static constructor

        static Core()
        {
        }
        #endregion

        private static CoreProject s_tempProject;
        private static CoreProject s_structureProject;
    }
}
