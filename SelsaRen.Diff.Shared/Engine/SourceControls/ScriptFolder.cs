/*
 * Supports script folders kept in source control. DatabaseSettingsInfo reads and writes a small
 * DatabaseSettings.xml that holds the collation, compatibility level, server name and database
 * name, falling back to defaults. SCFolderInfo connects through the shared SrcControl instance,
 * fetches the project into the working folder (by label, by a Git or Mercurial get, or as the
 * latest version) and lists the script files that match each map item. ScSynchronizerBase runs a
 * sync in a fixed order: it sets up progress, calls the script generator callback, runs the
 * derived UpdateFiles, then calls SetLabel. ScriptFolderAction describes the action on one file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using SelsaRen.Common.Logging;
using SelsaRen.Common.Scripting;
using SelsaRen.Common.SC;
using SelsaRen.Common.SourceControl;
using SelsaRen.Common.SourceControl.Interfaces;
using SelsaRen.Common.UI;
using SelsaRen.Diff.Shared.Engine.Comments;
using SelsaRen.Diff.Shared.Engine.Db;
using SelsaRen.Diff.Shared.Engine.Helper;
using SelsaRen.Diff.Shared.Properties;

namespace SelsaRen.Diff.Shared.Engine.SourceControls
{
    public class ScriptFolderException : Exception
    {
        public ScriptFolderException(string message) : base(message) { }
    }

    /// <summary>
    /// Instance wrapper around the static Load and Save. Its fields start as the default collation,
    /// Sql150 and empty names, the same defaults that the static Load assigns.
    /// </summary>
    public class DatabaseSettingsInfo
    {
        #region Properties

        public string Collation
        {
            get { return collation; }
            set { collation = value; }
        }
        
        public ScriptCompatibilityLevel ServerVersion
        {
            get { return serverVersion; }
            set { serverVersion = value; }
        }

        public string ServerName
        {
            get { return serverName; }
            set { serverName = value; }
        }

        public string DatabaseName
        {
            get { return databaseName; }
            set { databaseName = value; }
        }

        /// <summary>
        /// folderPath stays empty until the instance Load sets it, so before that this is the bare
        /// "DatabaseSettings.xml".
        /// </summary>
        public string FilePath => Path.Combine(folderPath ?? "", DatabaseSettingsFileName);

        #endregion
        #region Fileds

        /// <summary>
        /// This name is combined with a folder path by FilePath, Load and Save, so all three point
        /// at the same file.
        /// </summary>
        public static readonly string DatabaseSettingsFileName = "DatabaseSettings.xml";

        private string collation = SelsaRen.Diff.Shared.Engine.Db.Collations.DefaultCollation;

        private ScriptCompatibilityLevel serverVersion = ScriptCompatibilityLevel.Sql150;

        private string serverName = "";
        private string databaseName = "";

        /// <summary>
        /// Only the instance Load assigns this field. Save(string) writes to the folder it is given
        /// and leaves this field as it was.
        /// </summary>
        private string folderPath = "";

        #endregion
        #region Ctor

        public DatabaseSettingsInfo()
        {
        }

        #endregion
        #region Public methods

        /// <summary>
        /// Every output is reset to its default before anything else, so a false result leaves the
        /// caller with the defaults. False comes from a missing file, or from an exception such as
        /// malformed XML when the document loads.
        /// </summary>
        public static bool Load(string folderPath, out string collation,
            out ScriptCompatibilityLevel serverVersion, out string serverName, out string databaseName)
        {
            string filePath = Path.Combine(folderPath ?? "", DatabaseSettingsFileName);

            collation = Collations.DefaultCollation;
            serverVersion = ScriptCompatibilityLevel.Sql150;
            serverName = "";
            databaseName = "";

            if (!File.Exists(filePath))
            {
                return false;
            }

            try
            {
                XmlDocument document = new XmlDocument();
                document.Load(filePath);
                // The first child is skipped when it is an XML declaration. For example, in "<?xml
                // ...?><DatabaseSettings>…" the root is child index 1.
                XmlNode topNode = document.ChildNodes[0];
                if (topNode is XmlDeclaration && document.ChildNodes.Count > 1)
                {
                    topNode = document.ChildNodes[1];
                }
                //load data
                foreach (XmlNode node in topNode.ChildNodes)
                {
                    // Comments and text nodes are skipped. Element names are compared without
                    // regard to case, unknown elements are ignored, and a repeated element
                    // overwrites the value taken from an earlier one.
                    XmlElement tableElement = node as XmlElement;
                    if (tableElement == null)
                    {
                        continue;
                    }
                    if (String.Compare(tableElement.Name, "Collation", StringComparison.OrdinalIgnoreCase) == 0)
                    {
                        // An unrecognised collation name is ignored, so the default collation
                        // stays.
                        if (Collations.IsKnownCollation(tableElement.InnerText))
                        {
                            collation = tableElement.InnerText;
                        }
                    }
                    else if (String.Compare(tableElement.Name, "ServerVersion", StringComparison.OrdinalIgnoreCase) == 0)
                    {
                        // Only the names below or a defined enum member name change the version;
                        // any other text keeps Sql150.
                        // Sql2011 and Sql2012 both map to Sql110.
                        if (String.Compare(tableElement.InnerText, "Sql70", StringComparison.OrdinalIgnoreCase) == 0)
                        {
                            serverVersion = ScriptCompatibilityLevel.Sql70;
                        }
                        else if (String.Compare(tableElement.InnerText, "Sql2000", StringComparison.OrdinalIgnoreCase) == 0)
                        {
                            serverVersion = ScriptCompatibilityLevel.Sql80;
                        }
                        else if (String.Compare(tableElement.InnerText, "Sql2005", StringComparison.OrdinalIgnoreCase) == 0)
                        {
                            serverVersion = ScriptCompatibilityLevel.Sql90;
                        }
                        else if (String.Compare(tableElement.InnerText, "Sql2008", StringComparison.OrdinalIgnoreCase) == 0)
                        {
                            serverVersion = ScriptCompatibilityLevel.Sql105;
                        }
                        else if (String.Compare(tableElement.InnerText, "Sql2012", StringComparison.OrdinalIgnoreCase) == 0
                            || String.Compare(tableElement.InnerText, "Sql2011", StringComparison.OrdinalIgnoreCase) == 0)
                        {
                            serverVersion = ScriptCompatibilityLevel.Sql110;
                        }
                        else if (String.Compare(tableElement.InnerText, "Sql2014", StringComparison.OrdinalIgnoreCase) == 0)
                        {
                            serverVersion = ScriptCompatibilityLevel.Sql120;
                        }
                        else if (String.Compare(tableElement.InnerText, "Sql2016", StringComparison.OrdinalIgnoreCase) == 0)
                        {
                            serverVersion = ScriptCompatibilityLevel.Sql130;
                        }
                        else if (String.Compare(tableElement.InnerText, "Sql2017", StringComparison.OrdinalIgnoreCase) == 0)
                        {
                            serverVersion = ScriptCompatibilityLevel.Sql140;
                        }
                        else if (String.Compare(tableElement.InnerText, "Sql2019", StringComparison.OrdinalIgnoreCase) == 0)
                        {
                            serverVersion = ScriptCompatibilityLevel.Sql150;
                        }
                        else if (Enum.TryParse(tableElement.InnerText, true, out ScriptCompatibilityLevel parsedVersion)
                            && Enum.IsDefined(typeof(ScriptCompatibilityLevel), parsedVersion))
                        {
                            serverVersion = parsedVersion;
                        }
                    }
                    else if (String.Compare(tableElement.Name, "ServerName", StringComparison.OrdinalIgnoreCase) == 0)
                    {
                        // Server and database names are taken exactly as written, with no
                        // validation.
                        serverName = tableElement.InnerText;
                    }
                    else if (String.Compare(tableElement.Name, "DatabaseName", StringComparison.OrdinalIgnoreCase) == 0)
                    {
                        databaseName = tableElement.InnerText;
                    }
                }
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// The out arguments write straight into the fields. After a false result the fields hold
        /// the defaults, not their earlier values.
        /// </summary>
        public bool Load(string folderPath)
        {
            this.folderPath = folderPath;
            return Load(folderPath, out collation, out serverVersion, out serverName, out databaseName);
        }

        /// <summary>
        /// Always writes the four elements Collation, ServerVersion, ServerName and DatabaseName
        /// under the root DatabaseSettings. serverName and databaseName must not be null, because
        /// ToString is called on them.
        /// </summary>
        public static void Save(string folderPath, string collation,
            ScriptCompatibilityLevel serverVersion, string serverName, string databaseName)
        {
            string filePath = Path.Combine(folderPath ?? "", DatabaseSettingsFileName);
            //remove readonly attribute (if exists)
            if (File.Exists(filePath))
            {
                // The read-only flag is cleared first so that document.Save can overwrite a file
                // that source control has left read-only.
                File.SetAttributes(filePath, File.GetAttributes(filePath) & ~FileAttributes.ReadOnly);
            }
            XmlDocument document = new XmlDocument();
            XmlElement topNode = document.CreateElement("DatabaseSettings");
            document.AppendChild(topNode);
            //Collation
            XmlElement tableNode = document.CreateElement("Collation");
            tableNode.InnerText = collation;
            topNode.AppendChild(tableNode);
            //ServerVersion
            tableNode = document.CreateElement("ServerVersion");
            tableNode.InnerText = serverVersion.ToString();
            topNode.AppendChild(tableNode);
            //Server name
            tableNode = document.CreateElement("ServerName");
            tableNode.InnerText = serverName.ToString();
            topNode.AppendChild(tableNode);
            //Database name
            tableNode = document.CreateElement("DatabaseName");
            tableNode.InnerText = databaseName.ToString();
            topNode.AppendChild(tableNode);
            document.Save(filePath);
        }

        /// <summary>
        /// Saves the current fields into the given folder. The stored folderPath is not updated.
        /// </summary>
        public void Save(string folderPath)
        {
            Save(folderPath, collation, serverVersion, serverName, databaseName);
        }
        #endregion
    }

    /// <summary>
    /// Keeps the connection info as ISCConnectionInfo for the source control code in derived
    /// classes. Init must run before any member that reads m_connectionInfo.
    /// </summary>
    public abstract class ScFolderInfoBase : ScriptFolderInfo
    {
        protected ISCConnectionInfo m_connectionInfo;

        public override void Init(DiffDatabaseInfo connectionInfo)
        {
            base.Init(connectionInfo);
            m_connectionInfo = connectionInfo;
        }

        public abstract bool ReloadFile(string fileName);
    }

    /// <summary>
    /// Base for source control synchronizers. Derived classes supply check-out, undo, warnings,
    /// file updates and optional labelling, while Synchronize fixes the order in which they run.
    /// </summary>
    abstract class ScSynchronizerBase : ProgressHelper, IDisposable
    {
        internal delegate void OnGenerateScriptFolder(List<ScriptFolderAction> actions, IProgressInfo pi);

        internal delegate void SynchronizeDelegate(string comment, string labelName,
            OnGenerateScriptFolder generateScriptFolder,
            List<ScriptFolderAction> actions);

        /// <summary>
        /// This list comes from the constructor and is separate from the list that Synchronize
        /// receives as a parameter, which is the one used for progress and generation.
        /// </summary>
        protected readonly IList<ScriptFolderAction> actions;

        private string comment = string.Empty;
        private string labelName = string.Empty;

        protected ScSynchronizerBase(IList<ScriptFolderAction> actions)
        {
            this.actions = actions;
        }
        /// <summary>
        /// The finalizer passes false so that an overridden Dispose(bool) can skip managed cleanup.
        /// The base Dispose(bool) does nothing.
        /// </summary>
        ~ScSynchronizerBase()
        {
            Dispose(false);
        }
        public string Comment { get => comment; set => comment = value; } 
        public string LabelName => labelName;

        protected abstract bool IsLockedByCurrentUser(ScriptFolderAction file);

        protected abstract void UpdateFiles();
        public abstract void DoCheckOut();
        public abstract void UndoCheckOut();
        public abstract Warning GetWarning(ScriptFolderAction folderAction);
        /// <summary>
        /// Only SourceControlErrorException is swallowed, and only when suppressException is true.
        /// Any other exception always propagates.
        /// </summary>
        public void UndoCheckOut(bool suppressException)
        {
            try
            {
                UndoCheckOut();
            }
            catch (SourceControlErrorException)
            {
                if (!suppressException)
                {
                    throw;
                }
            }
        }

        public void Synchronize(string comment, string labelName,
            OnGenerateScriptFolder generateScriptFolder,
            List<ScriptFolderAction> actions)
        {
            try
            {
                // Comment and label are stored first so that UpdateFiles and SetLabel can read
                // them later in this call.
                this.comment = comment;
                this.labelName = labelName;
                if (CoreProject.IsGuiMode)
                {
                    // The progress range is twice the action count. For example, 10 actions give a
                    // range of 0 to 20.
                    InitProgress(strings.Starting, 0, 2 * actions.Count);
                }
                else
                {
                    InitProgress(" ", 0, 0);
                    InitProgress(CliStrings.SynchronizingFilesToScRepo, 0, 2 * actions.Count);
                }
                // The checking-out stage is announced before the generator runs, and the updating
                // stage before UpdateFiles runs.
                Core.StructureProject.StageStart(ProgressStage.CheckingOut, -1);
                if (generateScriptFolder != null)
                {
                    // The generator is optional. It receives the actions and the Progress object
                    // so it can report its work.
                    generateScriptFolder(actions, Progress);
                }
                Core.StructureProject.StageStart(ProgressStage.UpdatingInSC, -1);
                if (CoreProject.IsGuiMode)
                {
                    // In GUI mode UpdateFiles runs on a thread-pool thread. This thread waits in
                    // 200 ms slices and pumps messages with DoEvents so the window stays
                    // responsive. An exception from the worker is captured and thrown here once
                    // the worker is done.
                    ManualResetEvent doneEvent = new ManualResetEvent(false);
                    Exception updateError = null;
                    ThreadPool.QueueUserWorkItem((state) =>
                    {
                        try
                        {
                            UpdateFiles();
                        }
                        catch (Exception e)
                        {
                            updateError = e;
                        }
                        finally
                        {
                            doneEvent.Set();
                        }
                    });
                    while (!doneEvent.WaitOne(200))
                    {
                        Application.DoEvents();
                    }
                    if (updateError != null)
                    {
                        throw updateError;
                    }
                }
                else
                {
                    UpdateFiles();
                }
                // SetLabel runs only after UpdateFiles has finished without an exception. The base
                // version does nothing.
                SetLabel();
            }
            catch (Exception ex)
            {
                // Exceptions raised here are logged as warnings and rethrown to the caller.
                Logger.Warning(ex.Message);
                throw;
            }
        }

        protected virtual void SetLabel()
        { }

        #region IDisposable Members

        /// <summary>
        /// Standard dispose pattern: it runs the disposing path and stops the finalizer from
        /// running later.
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        { }

        #endregion
    }

    [Serializable]
    class FileParsingException : Exception
    {
        public FileParsingException(string message) : base(message) { }
        /// <summary>
        /// The serialization constructor lets the exception be rebuilt from serialized data, which
        /// goes with the Serializable attribute.
        /// </summary>
        public FileParsingException(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }
    /// <summary>
    /// Information about one child folder of script folder for schema project.
    /// </summary>
    /// 
    public class SCFolderInfo : ScFolderInfoBase
    {
        #region ScriptFolderInfo Members

        /// <summary>
        /// The object type is ignored. The files for every type come from one source control fetch
        /// that is filtered by the map.
        /// </summary>
        protected override IList<string> GetFilesInternal(SqlObjClass type, DbTypeToFileNameMap map)
        {
            return GetFilesNative(map);
        }

        #endregion

        #region ScFolderInfoBase Members

        /// <summary>
        /// Fetches one file again and returns what GetFileNative returns.
        /// </summary>
        public override bool ReloadFile(string fileName)
        {
            return GetFileNative(fileName);
        }

        #endregion

        /// <summary>
        /// A null or empty response counts as success. Only a response marked as an error throws,
        /// and it carries that error's message.
        /// </summary>
        private static void ProcessError(ISourceControlResponse response)
        {
            if (response != null && !response.IsEmpty && response.IsError)
            {
                throw new SourceControlErrorException(response.ErrorMessage);
            }
        }

        /// <summary>
        /// A file is fetched straight into the working folder. A folder goes into a subfolder of
        /// the same name; for example, folder "Tables" with working folder C:\wf goes to
        /// C:\wf\Tables.
        /// </summary>
        private void ProcessOneItemByLabel(ISourceControlItem item)
        {
            if (item is ISourceControlFile File)
            {
                ProcessError(File.GetByLabel(m_connectionInfo.Label, m_connectionInfo.WorkingFolder, true));
            }
            else if (item is ISourceControlFolder folder)
            {
                string localPath = m_connectionInfo.WorkingFolder + @"\" + folder.Name;
                ProcessError(folder.GetByLabel(m_connectionInfo.Label, localPath, true, true));
            }
        }

        /// <summary>
        /// Same path rules as ProcessOneItemByLabel, but this fetches the latest version instead of
        /// a label.
        /// </summary>
        private void ProcessOneItemLatestVersion(ISourceControlItem item)
        {
            if (item is ISourceControlFile file)
            {
                ProcessError(file.GetLatestVersion(m_connectionInfo.WorkingFolder, true));
            }
            else if (item is ISourceControlFolder folder)
            {
                string localPath = m_connectionInfo.WorkingFolder + @"\" + folder.Name;
                ProcessError(folder.GetLatestVersion(localPath, true, true));
            }
        }

        /// <summary>
        /// Nothing happens when the working folder does not exist. Files at every depth are made
        /// writable and deleted, and a failure on any file stops the method with an exception.
        /// Top-level subfolders are then deleted recursively, and failures there are ignored.
        /// </summary>
        public void ClearFolder()
        {
            if (!Directory.Exists(m_connectionInfo.WorkingFolder))
            {
                return;
            }
            DirectoryInfo di = new DirectoryInfo(m_connectionInfo.WorkingFolder);
            foreach (FileInfo file in di.GetFiles("*", SearchOption.AllDirectories))
            {
                try
                {
                    file.IsReadOnly = false;
                    file.Delete();
                }
                catch (Exception e)
                {
                    throw e;
                }
            }
            foreach (DirectoryInfo dir in di.GetDirectories())
            {
                try
                {
                    dir.Delete(true);
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// For Git and Mercurial the project path is treated as a path inside the working folder.
        /// For example, ProjectPath "$/db/scripts/" becomes "db\scripts", and with working folder
        /// "C:\wf\" the result is "C:\wf\db\scripts". A project path of "/" reduces to empty and
        /// gives the plain working folder. The type check is case-sensitive.
        /// </summary>
        internal string GetWorkingFolder()
        {
            string sourceControlType = m_connectionInfo.SourceControlType;
            if (sourceControlType.Contains("Git") || sourceControlType.Contains("Mercurial"))
            {
                string path = m_connectionInfo.ProjectPath.Trim();
                path = path.Replace("/", "\\");
                path = path.TrimEnd('\\');
                path = path.TrimStart('$');
                path = path.TrimStart('\\');
                if (string.IsNullOrEmpty(path))
                {
                    return m_connectionInfo.WorkingFolder;
                }
                else
                {
                    return m_connectionInfo.WorkingFolder.TrimEnd('\\') + "\\" + path;
                }
            }
            else
            {
                return m_connectionInfo.WorkingFolder;
            }
        }

        /// <summary>
        /// Activates the implementor, connects, finds and maps the project folder, fetches it, then
        /// gathers the matching files. The controller is always disconnected at the end, whether
        /// the method succeeds or fails.
        /// </summary>
        private IList<string> GetFilesNative(DbTypeToFileNameMap map)
        {
            SrcControl scController = SrcControl.Instance;
            if (scController.SetActiveSourceControlImplementor(m_connectionInfo.SourceControlType))
            {
                scController.SetConnectionString(m_connectionInfo);
                scController.SetWorkingFolder(m_connectionInfo.WorkingFolder);
                // The folder is emptied before the fetch for every type except Team Foundation
                // Server and Git. Team Foundation Server is emptied later, and only when a label
                // is used.
                if (!m_connectionInfo.SourceControlType.Contains("Team Foundation Server")
                    && !m_connectionInfo.SourceControlType.Contains("Git"))
                {
                    ClearFolder();
                }
                try
                {
                    if (!scController.Connect())
                    {
                        string message = string.Format(strings.ErrorConnectionToSC,
                            m_connectionInfo.Server, scController.ErrorMessage);
                        throw new SourceControlErrorException(message);
                    }
                    ISourceControlFolder folder;
                    folder = scController.FindRepositoryNodeWhenTreeDoesntExpanded(m_connectionInfo.ProjectPath);
                    if (folder == null)
                    {
                        throw new SourceControlErrorException(string.Format(strings.ProjectNotFound, m_connectionInfo.ProjectPath));
                    }
                    try
                    {
                        folder.SetLocalPath(m_connectionInfo.WorkingFolder, true);
                    }
                    catch (Exception e)
                    {
                        throw new SourceControlErrorException(e.Message);
                    }
                    // An empty branch becomes "master" for anything other than TFS. The value is
                    // written back into the connection info, so it stays after this call.
                    if (string.IsNullOrEmpty(m_connectionInfo.Branch) && !scController.IsTFS)
                    {
                        m_connectionInfo.Branch = "master";
                    }
                    // The fetch mode is chosen in order: a label wins, then a Git or Mercurial
                    // get, and otherwise the latest version is fetched into the working folder.
                    if (!string.IsNullOrEmpty(m_connectionInfo.Label))
                    {
                        if (m_connectionInfo.SourceControlType.Contains("Team Foundation Server"))
                        {
                            ClearFolder();
                            // To force the Get() to overwrite the working directory
                            // Removes the mapping so that the source control gives no message
                            // And overwrites the working folder
                            scController.Implementor.RemoveMapping(m_connectionInfo.WorkingFolder);
                        }
                        ProcessError(folder.GetByLabel(m_connectionInfo.Label, m_connectionInfo.WorkingFolder, true,
                            true));
                    }
                    else if (m_connectionInfo.SourceControlType.Contains("Mercurial")
                        || m_connectionInfo.SourceControlType.Contains("Git"))
                    {
                        ProcessError(folder.Get(true, true));
                    }
                    else
                    {
                        ProcessError(folder.GetLatestVersion(m_connectionInfo.WorkingFolder, true, true));
                    }
                    // Keys ignore case, so a file matched by several map items is listed once. For
                    // example, two items with the same folder and extension add each file only
                    // once.
                    Dictionary<string, string> files = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
                    foreach (DbTypeToFileNameMapItem item in map.Items)
                    {
                        string path = GetWorkingFolder();
                        if (item.WriteToSubfolder)
                        {
                            // When the item writes to a subfolder, the subfolder name is whatever
                            // BuildFileName returns for empty arguments. Map items whose folder
                            // does not exist are skipped.
                            path += @"\" + item.BuildFileName("", "", null, null);
                        }
                        if (!Directory.Exists(path))
                        {
                            continue;
                        }
                        //load all files
                        foreach (string file in Directory.GetFiles(path, "*" + item.Extension))
                        {
                            if (!files.ContainsKey(file))
                            {
                                files.Add(file, file);
                            }
                        }
                    }
                    return new List<string>(files.Keys);
                }
                catch (SourceControlErrorException ex)
                {
                    Logger.Exception(ex);
                    throw new SourceControlErrorException(ex.Message);
                }
                catch (Exception e)
                {
                    Logger.Exception(e);
                    return null;
                }
                finally
                {
                    scController.Disconnect();
                }
            }
            // Reached only when the implementor for the configured type could not be activated.
            // The controller's error message is used.
            throw new SourceControlErrorException(scController.ErrorMessage);
        }
        /// <summary>
        /// Unlike GetFilesNative, this does not clear the folder. The file is looked up at
        /// ProjectPath + "/" + fileName. If no file is found, nothing is fetched and the result is
        /// still true. False comes only when a label is set and the file does not carry that label.
        /// </summary>
        private bool GetFileNative(string fileName)
        {
            SrcControl scController = SrcControl.Instance;
            if (scController.SetActiveSourceControlImplementor(m_connectionInfo.SourceControlType))
            {
                scController.SetConnectionString(m_connectionInfo);
                scController.SetWorkingFolder(m_connectionInfo.WorkingFolder);
                try
                {
                    if (!scController.Connect())
                    {
                        string message = string.Format(strings.ErrorConnectionToSC,
                            m_connectionInfo.Server, scController.ErrorMessage);
                        throw new SourceControlErrorException(message);
                    }
                    ISourceControlFolder folder;
                    folder = scController.FindRepositoryNodeWhenTreeDoesntExpanded(m_connectionInfo.ProjectPath);
                    if (folder == null)
                    {
                        throw new SourceControlErrorException(string.Format(strings.ProjectNotFound, m_connectionInfo.ProjectPath));
                    }
                    try
                    {
                        folder.SetLocalPath(m_connectionInfo.WorkingFolder, true);
                    }
                    catch (Exception e)
                    {
                        throw new SourceControlErrorException(e.Message);
                    }
                    ISourceControlFile file = folder.Find(m_connectionInfo.ProjectPath + @"/" + fileName) as ISourceControlFile;
                    if (file != null)
                    {
                        if (!string.IsNullOrEmpty(m_connectionInfo.Label))
                        {
                            if (file.Labels.Find(m_connectionInfo.Label) == null)
                            {
                                return false;
                            }
                            ProcessError(file.GetByLabel(m_connectionInfo.Label, m_connectionInfo.WorkingFolder, true));
                        }
                        else
                        {
                            ProcessError(file.GetLatestVersion(m_connectionInfo.WorkingFolder, true));
                        }
                    }
                }
                finally
                {
                    scController.Disconnect();
                }
            }
            else
            {
                throw new SourceControlErrorException(scController.ErrorMessage);
            }
            return true;
        }
    }

    /// <summary>
    /// Action for one file (script folder)
    /// </summary>
    internal class ScriptFolderAction
    {
        /// <summary>
        /// The source and destination objects, the action and the root folder are fixed at
        /// construction. The file path, file name and source control file are set later through
        /// properties.
        /// </summary>
        private readonly ScriptFileSyncAction fileAction;
        private readonly SqlObject sourceObject;
        private readonly SqlObject destinationObject;
        private string filePath;
        private string m_filename;
        ISourceControlFile scFile;
        private readonly string rootFolder;
        private readonly bool isDbSettingsInfoFile;

        /// <summary>
        /// Used for object scripts: obj is the source object and scriptObject the optional
        /// destination object. isDbSettingsInfoFile stays false on this path.
        /// </summary>
        internal ScriptFolderAction(string rootFolder, ScriptFileSyncAction fileAction, SqlObject obj, SqlObject scriptObject = null)
        {
            this.rootFolder = rootFolder;
            this.fileAction = fileAction;
            sourceObject = obj;
            destinationObject = scriptObject;
        }

        private ScriptFolderAction(string rootFolder, ScriptFileSyncAction fileAction)
        {
            this.rootFolder = rootFolder;
            this.fileAction = fileAction;
            sourceObject = null;
            destinationObject = null;
            isDbSettingsInfoFile = true;
        }

        /// <summary>
        /// The only way to build an action with isDbSettingsInfoFile set. Such an action has no
        /// source or destination object.
        /// </summary>
        internal static ScriptFolderAction CreateDbInfoAction(string rootFolder, ScriptFileSyncAction fileAction)
        {
            return new ScriptFolderAction(rootFolder, fileAction);
        }

        public ScriptFileSyncAction FileAction
        {
            get
            {
                ScriptFileSyncAction tmp = fileAction;
                // An Add is reported as Update once a source control file is attached, since the
                // file already exists there.
                if (tmp == ScriptFileSyncAction.Add && scFile != null)
                {
                    return ScriptFileSyncAction.Update;
                }
                return fileAction;
            }
        }
        public SqlObject SourceObject => sourceObject;
        public SqlObject DestinationObject => destinationObject;
        public string FilePath { get => filePath; set => filePath = value; }
        public string FileName { get => m_filename; set => m_filename = value; }

        /// <summary>
        /// Strips the root folder plus one separator from filePath. For example, root "C:\wf" and
        /// file "C:\wf\Tables\a.sql" give n = 5 + 1 = 6 and "Tables\a.sql"; root "C:\wf\" also
        /// gives 6. filePath must be set and longer than n, or Substring throws.
        /// </summary>
        public string RelativePath
        {
            get
            {
                int n = rootFolder.Length;
                if (!rootFolder.EndsWith("\\", StringComparison.Ordinal))
                {
                    n++;
                }
                return filePath.Substring(n);
            }
        }

        public ISourceControlFile ScFile { get => scFile; set => scFile = value; }
        internal bool IsDbSettingsInfoFile => isDbSettingsInfoFile;

        public override string ToString()
        {
            // A null source prints as "null". A null destination is formatted by string.Format as
            // empty text.
            var src = sourceObject == null ? "null" : sourceObject.QualifiedName;
            return string.Format("{0}: src-{1}, dst-{2}", fileAction, src, destinationObject);
        }
    }
}
