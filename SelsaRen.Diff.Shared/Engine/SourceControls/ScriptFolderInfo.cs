/*
 * Turns a folder of SQL script files into a parsed object catalog and keeps it until a reload is
 * required. Init supplies the datasource, SetFolderPath the folder, and the Project and Catalog
 * setters the objects a reload writes into; all four are read during loading. ReloadFolder decides
 * whether to reparse. ReloadInternal collects files through the type-to-file map, builds a
 * MetadataSource described from the datasource, reinitializes the catalog and the project's
 * scripter, then indexes the objects that came from files. Parse errors are filtered by
 * ProcessParseErrors, kept as exceptions and text, and appended to the caller's builder on every
 * ReloadFolder call.
 */
using SelsaRen.Diff.Shared.Common;
using SelsaRen.Diff.Shared.Engine.Db;
using SelsaRen.Diff.Shared.Engine.Helper;
using SelsaRen.Diff.Shared.Properties;
using SelsaRen.Common;
using SelsaRen.Common.Db;
using SelsaRen.Common.Dependency;
using SelsaRen.Common.Logging;
using SelsaRen.Common.SC;
using SelsaRen.Common.Scripting;
using SelsaRen.Common.Scripting.Metadata;
using SelsaRen.Common.ScriptMetadata;
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using SelsaRen.Common.MsSQL.UI;
using SelsaRen.Common.MsSQL.UI.Classes;

namespace SelsaRen.Diff.Shared.Engine.SourceControls
{
    /// <summary>
    /// Contains information about script folder
    /// </summary>
    public partial class ScriptFolderInfo : ProgressHelper
    {
        #region fields

        /// <summary>
        /// Keys come from SqlObject.Key and compare case-sensitively, so objects of a case-sensitive
        /// database whose keys differ only by case are kept apart.
        /// </summary>
        private readonly Dictionary<string, SqlObject> scriptObjects = new Dictionary<string, SqlObject>(StringComparer.Ordinal);
        /// <summary>
        /// Exceptions from the latest load: parse errors that pass the filter, plus missing-file
        /// and missing-directory failures. Clear empties it.
        /// </summary>
        private readonly List<Exception> errors = new List<Exception>();
        private string folderPath;
        /// <summary>
        /// True until ReloadInternal finishes; IsLoaded returns its inverse, and Clear or the
        /// NeedReload setter turns it back on.
        /// </summary>
        private bool needReload = true;
        private DatabaseInfo dbInfo;
        private Scripting catalog;
        private CoreProject project;
        private MetadataSource metadataSource;
        /// <summary>
        /// Text of the latest load's errors. It is replaced by Clear and appended to the caller's
        /// builder even when no reparse happens, so repeated calls report the same errors again.
        /// </summary>
        private StringBuilder lastErrors = new StringBuilder();
        /// <summary>
        /// Set when a reload throws anything other than a cancel or source-control error, which
        /// forces the next ReloadFolder to reparse even if the folder looks loaded.
        /// </summary>
        private bool isParsingErrorDetected;
        private IScriptFolderDatasource datasource;
        /// <summary>
        /// File list from the latest load. It is set to null when the folder path changes or
        /// ClearParsedFiles runs, and replaced on every reload.
        /// </summary>
        private IList<string> filesToParse;

        #endregion

        #region public members
        /// <summary>
        /// Drops the cached file list and stores the connection as the datasource; DbVersion,
        /// InitDbInfo and ReloadInternal all read it, so Init has to come before any reload.
        /// </summary>
        public virtual void Init(DiffDatabaseInfo connectionInfo)
        {
            ClearParsedFiles();
            datasource = connectionInfo;
        }

        public string FolderPath
        {
            get
            {
                return folderPath;
            }
        }

        /// <summary>
        /// Gets the catalog
        /// </summary>
        public Scripting Catalog
        {
            get
            {
                return catalog;
            }
            set
            {
                catalog = value;
            }
        }

        /// <summary>
        /// Sets the reference to project instance
        /// </summary>
        public CoreProject Project
        {
            set
            {
                project = value;
            }
        }
        /// <summary>
        /// Sets the flag that established will be reloaded
        /// </summary>
        public bool NeedReload
        {
            set
            {
                needReload = value;
            }
        }

        public void SetFolderPath(string newPath, bool forceRefresh)
        {
            // A non-null path is normalized through DirectoryInfo.FullName and compared
            // case-insensitively, so "C:\Scripts" and "c:\scripts" count as the same folder and
            // don't force a refresh. A null path clears the folder and always forces a refresh.
            if (newPath != null)
            {
                DirectoryInfo di = null;
                try
                {
                    di = new DirectoryInfo(newPath);
                }
                // Folder path is incorrect or folder may have been damaged
                catch (ArgumentException)
                {
                    throw new ScriptFolderException("The specified script folder has an incorrent folder path " +
                        "or has been damaged.\r\nScript folder path cannot be empty");
                }
                catch (Exception ex)
                {
                    // Which error is raised depends on whether the session compares a script
                    // folder or a source-control working folder.
                    var session = this.datasource as DiffSession;
                    if (session.DiffSourceType == DiffDataSourceType.ScriptFolder)
                    {
                        throw new DiffApplicationException(strings.SpecifiedScriptFolderIsNotCorrect, ex);
                    }
                    else if (session.DiffSourceType == DiffDataSourceType.SourceControl)
                    {
                        throw new DiffApplicationException(string.Format(strings.SpecifiedLocalWorkingFolderIsNotCorrect, newPath), ex);
                    }
                }
                // A different folder forces a refresh and drops the old file list.
                if (string.Compare(folderPath, di.FullName, StringComparison.OrdinalIgnoreCase) != 0)
                {
                    forceRefresh = true;
                    folderPath = di.FullName;
                    filesToParse = null;
                }
            }
            else
            {
                folderPath = null;
                forceRefresh = true;
            }

            // Clear resets parsed objects and errors but leaves folderPath and filesToParse alone.
            if (forceRefresh) Clear();
        }

        /// <summary>
        /// database version .
        /// </summary>
        public int DbVersion
        {
            get
            {
                // The compatibility level enum is returned as its integer value.
                return (int)datasource.CompatibilityLevel;
            }
        }
        /// <summary>
        /// Clears all the established in the info
        /// </summary>
        public void Clear()
        {
            // The catalog, the folder path, the file list and isParsingErrorDetected are left
            // unchanged; only the parsed state and errors are reset.
            dbInfo = null;
            scriptObjects.Clear();
            errors.Clear();
            lastErrors = new StringBuilder();
            needReload = true;
        }

        /// <summary>
        /// Reloads the folder: re-parses the content
        /// </summary>
        /// <param name="forceRefresh">True to do re-parsing no matter what's its state or false to do 
        /// re-parsing only of the folder is changed from the last parse attempt</param>
        public void ReloadFolder(bool forceRefresh, DbTypeToFileNameMap map, StringBuilder sbErrors)
        {
            // A folder path must be set first through SetFolderPath.
            if (FolderPath == null)
            {
                throw new InvalidOperationException();
            }

            // Reparses when not yet loaded, when forced, or after a failed parse. For example, a
            // second call with forceRefresh false after a good load skips parsing and only appends
            // lastErrors.
            if (!IsLoaded || forceRefresh || isParsingErrorDetected)
            {
                Clear();
                try
                {
                    ReloadInternal(map, lastErrors);
                    isParsingErrorDetected = false;
                }
                catch (ECancelException)
                {
                    throw;
                }
                catch (SourceControlErrorException ex)
                {
                    // The source-control error is raised again as a new exception built from its
                    // message alone.
                    throw new SourceControlErrorException(ex.Message);
                }
                catch (Exception)
                {
                    // needReload stays true here because Clear set it and ReloadInternal never
                    // reached its end; the flag also makes the next call reparse.
                    isParsingErrorDetected = true;
                    throw;
                }
            }

            if (sbErrors != null)
            {
                sbErrors.Append(lastErrors.ToString());
            }
        }

        /// <summary>
        /// Called by the metadata source for each parse error. It normalizes the wording, drops
        /// known harmless categories such as ignored drops of missing objects, ignored overloads
        /// and ignored constraints, and records everything else as a FileParsingException. Null or
        /// empty text is ignored.
        /// </summary>
        private void ProcessParseErrors(string error)
        {
            if (string.IsNullOrEmpty(error)) return;

            // Turns a literal backslash-n sequence into a real newline before the checks below
            // run.
            error = error.Replace("errors:\\n", "errors:\n");
            error = error.Replace("is duplicate. It ignored.", "is duplicated. It's ignored.");
            error = error.Replace(": Parsing errors: Error :", ": Parsing errors:");

            //alter/create procedure
            if (error.Contains("DROP statement is ignored for") && error.Contains("Object does not exist"))
                return;

            //overload
            if (error.Contains("is ignored: object already exists."))
                return;

            if (error.Contains("Alter operation ignored for the object") || error.Contains("Alter operation was ignored for object"))
                return;

            //constraint duplicate
            if (error.Contains("ForeignKey") && error.Contains("ignored. Table"))
                return;

            //sp_help object resulted in error invalid column
            //index simple names may conflict with known types
            if (error.Contains("Trigger") && error.Contains("ignored. Table or view"))
                return;

            //invalid column
            if (error.Contains("Ignored index column of index"))
                return;

            //invalid table
            if (error.Contains("Extended property ignored") || error.Contains("Ignore extended property"))
                return;

            //permissions warning
            if (error.Contains("Unknown type CREATE SEQUENCE in PermissionType expression"))
                return;

            //constraint problem
            if (error.Contains(" ignored. ") && error.Contains(" not found."))
                return;

            errors.Add(new FileParsingException(error));
        }

        protected void CheckCancel()
        {
            // Without a project there is nothing to cancel, so the call does nothing.
            if (project != null) project.CheckCancel();
        }

        private bool ReloadInternal(DbTypeToFileNameMap map, StringBuilder sbErrors)
        {
            // dbInfo has to be built first because GetFilesFromFolder uses its server and database
            // names to build subfolder names.
            dbInfo = InitDbInfo();
            project.StageStart(ProgressStage.LoadingScriptFolder, -1);
            filesToParse = GetFilesInternal(SqlObjClass.Undefined, map);
            if (filesToParse == null)
            {
                filesToParse = new List<string>();
            }

            if (filesToParse.Count == 0)
            {
                //This must be done in order to parse folder even if empty
                //Without this, nothing would display in comparison result
                try
                {
                    // The placeholder is an empty temporary file, so the metadata source gets
                    // exactly one input; if it can't be created, the list stays empty.
                    string fileName = Path.GetTempFileName();
                    File.WriteAllBytes(fileName, new byte[0]);
                    filesToParse.Add(fileName);
                }
                catch (IOException) { }
            }


            // The progress range runs over the file count, including any placeholder file.
            InitProgress(strings.ReloadingFolder + FolderPath, 0, filesToParse.Count);

            try
            {
                metadataSource = new MetadataSource(filesToParse);
                metadataSource.Description.Collation = datasource.DefaultCollation;
                // Case-insensitive parsing is the inverse of dbInfo.IsCaseSensitive, which
                // InitDbInfo derives from the datasource's default collation.
                metadataSource.Description.IsCaseInsensitive = !dbInfo.IsCaseSensitive;
                metadataSource.Description.Name = dbInfo.DatabaseName;
                metadataSource.Description.Version = (int)datasource.CompatibilityLevel;
                metadataSource.Description.ServerVersion = (int)datasource.CompatibilityLevel;
                // Parse errors from this source go through the filter into errors.
                metadataSource.OnParseError = ProcessParseErrors;

                catalog.FormatProvider.Options.ScriptCompatibility = datasource.CompatibilityLevel;
                // The catalog is freed, initialized from the new source, and then handed to the
                // project's structure scripter, in that order.
                catalog.Free();
                catalog.Init(metadataSource);
                ((StructureCatalog)project.Structure).ReloadScripter(catalog);
            }
            catch (DirectoryNotFoundException ex)
            {
                // A missing directory or file is recorded instead of thrown, and the load still
                // completes and counts as loaded.
                errors.Add(ex);
            }
            catch (FileNotFoundException ex)
            {
                errors.Add(ex);
            }
            catch (ECancelException)
            {
                throw;
            }
            catch (Exception)
            {
                throw;
            }

            foreach (SqlObject obj in catalog.Objects)
            {
                //Objects that are coming and apexfile are pseudo objected which has script index -1
                //and they shouldn't be assigned to the object array, because comparison use the whole object catalog
                //not only the objects from the files
                if (obj.ScriptIndex >= 0)
                {
                    // Dictionary.Add throws on a repeated key under the ordinal comparer; that
                    // exception leaves this method and ReloadFolder sets isParsingErrorDetected.
                    scriptObjects.Add(obj.Key, obj);
                }
            }

            if (sbErrors != null)
            {
                foreach (Exception ex in errors)
                {
                    sbErrors.AppendFormat("{0}\n", ex.Message);
                }
            }
            // The folder counts as loaded even when errors were collected; the return value only
            // reports whether there were any.
            needReload = false;
            return errors.Count == 0;
        }

        private void InitProgress(string text, int step, int max, bool useLoop)
        {
            // This four-argument overload passes only the text to the project's progress display.
            project.UpdateProgress(text);
        }


        #endregion

        #region private helpers

        protected virtual IList<string> GetFilesInternal(SqlObjClass type, DbTypeToFileNameMap map)
        {
            // Overridable source of the files to parse; by default the folder on disk is scanned.
            return GetFilesFromFolder(type, map);
        }

        protected IList<string> GetFilesFromFolder(SqlObjClass type, DbTypeToFileNameMap map)
        {
            // Keys ignore case, so a path matched by several map items, for example two items
            // sharing ".sql" in the same folder, is listed once.
            Dictionary<string, string> list = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            foreach (DbTypeToFileNameMapItem item in map.Items)
            {
                // Reset for each item so one item's subfolder is never nested under another's.
                string folder = FolderPath;
                
                if (item.IsIncluded)
                {
                    if (item.WriteToSubfolder)
                    {
                        // Items flagged WriteToSubfolder are looked up in a subfolder whose name
                        // BuildFileName produces from the server and database names.
                        folder = Path.Combine(folder, item.BuildFileName(dbInfo.ServerName, dbInfo.DatabaseName, null, null));
                    }

                    // Excluded items and folders that don't exist add no files.
                    if (Directory.Exists(folder))
                    {
                        foreach (string path in Directory.GetFiles(folder, "*" + item.Extension))
                        {
                            if (!list.ContainsKey(path))
                            {
                                list.Add(path, path);
                            }
                        }
                    }
                }
            }

            return new List<string>(list.Keys);
        }

        #endregion

        #region internal members

        /// <summary>
        /// Gets whether the folder is loaded (parsed, all the files inside it
        /// has been processed)
        /// </summary>
        internal bool IsLoaded
        {
            get
            {
                return !needReload;
            }
        }

        #endregion

        #region private members

        /// <summary>
        /// Builds the database description used for parsing. Server and database names come from
        /// the datasource when it is a BaseConnectionInfo, and otherwise are the fixed names "s1"
        /// and "d1". The default schema is dbo, and case sensitivity follows the default collation.
        /// Each compatibility level maps to one server version, for example SQLServer2008 to
        /// Version105, and any unlisted level falls back to Version80.
        /// </summary>
        private DatabaseInfo InitDbInfo()
        {
            DatabaseInfo dbData = new DatabaseInfo();

            BaseConnectionInfo currDbInfo = (this.datasource as BaseConnectionInfo);

            dbData.ServerName = currDbInfo == null ? "s1" : currDbInfo.ServerName;
            dbData.DatabaseName = currDbInfo == null ? "d1" : currDbInfo.DatabaseName;
            dbData.DefaultSchema = "dbo";
            dbData.IsCaseSensitive = Collations.IsCaseSensitive(this.datasource.DefaultCollation);
            switch (datasource.CompatibilityLevel)
            {
                case ScriptCompatibilityLevel.SQLServer2000:
                    dbData.ServerVersion = ServerVersions.Version80;
                    break;
                case ScriptCompatibilityLevel.SQLServer2005:
                    dbData.ServerVersion = ServerVersions.Version90;
                    break;
                case ScriptCompatibilityLevel.SQLServer2008:
                    dbData.ServerVersion = ServerVersions.Version105;
                    break;
                case ScriptCompatibilityLevel.SQLServer2012:
                    dbData.ServerVersion = ServerVersions.Version110;
                    break;
                case ScriptCompatibilityLevel.SQLServer2014:
                    dbData.ServerVersion = ServerVersions.Version120;
                    break;
                case ScriptCompatibilityLevel.SQLServer2016:
                    dbData.ServerVersion = ServerVersions.Version130;
                    break;
                case ScriptCompatibilityLevel.SQLServer2017:
                    dbData.ServerVersion = ServerVersions.Version140;
                    break;
                case ScriptCompatibilityLevel.SQLServer2019:
                    dbData.ServerVersion = ServerVersions.Version150;
                    break;
                default:
                    dbData.ServerVersion = ServerVersions.Version80;
                    break;
            }

            return dbData;
        }

        #endregion

        #region public properties

        /// <summary>
        /// Gets the list of all objects of the requested type
        /// </summary>
        /// <param name="objClass">Type of the object requested</param>
        /// <param name="map">map between sqlobject types and files where they are scripted</param>
        /// <returns>The collection of the objects of the desired type</returns>
        public IObjectsCollection GetObjects(SqlObjClass objClass, DbTypeToFileNameMap map)
        {
            // Loads lazily: parsing happens only if the folder isn't loaded or the last parse
            // failed, and errors are not collected because no builder is passed.
            ReloadFolder(false, map, null);

            return catalog.GetCollectionByObjectClass(objClass);
        }

        public IList<string> FilesToParse
        {
            get { return filesToParse; }
        }

        #endregion

        #region global operations

        public void ClearParsedFiles()
        {
            // FilesToParse returns null after this until the next load fills the list again.
            filesToParse = null;
        }

        #endregion
    }
}
