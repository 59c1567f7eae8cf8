/*
 * Loads every script file selected by a file-name map from one folder, parses them into a metadata
 * source and hands that source to the shared scripting catalog and the project's structure
 * catalog. SetFolderPath fixes the folder and clears cached results when it changes. ReloadFolder
 * and GetObjects load only when nothing is loaded, a refresh is forced or the previous load
 * failed. Parser messages pass through a filter before they join the error list, and that list is
 * replayed as text to each ReloadFolder caller. Init, Project and Catalog must be set and a folder
 * chosen before loading, or the calls fail.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using SelsaRen.Diff.Common;
using SelsaRen.Diff.Engine.Comments;
using SelsaRen.Diff.Engine.Db;
using SelsaRen.Diff.Engine.Helper;
using SelsaRen.Diff.Engine.SourceControls;
using SelsaRen.Diff.Properties;
using SelsaRen.Diff.Resources;
using SelsaRen.Common.Db;
using SelsaRen.Common.Dependency;
using SelsaRen.Common.Diagnostics;
using SelsaRen.Common.SC;
using SelsaRen.Common.Scripting;
using SelsaRen.Common.ScriptMetadata;
using SelsaRen.Common.UI;

namespace SelsaRen.Diff.Engine.SourceControls
{
	/// <summary>
	/// Loads and parses the scripts of a script folder.
	/// </summary>
	public class ScriptFolderInfo : ProgressHelper
	{
		/// <summary>
		/// Holds DirectoryInfo.FullName of the chosen folder; while it is null ReloadFolder throws
		/// InvalidOperationException.
		/// </summary>
		private string folderPath = null;
		private DatabaseInfo dbInfo = null;
		private Scripting catalog = null;
        private CoreProject project = null;

		private MetadataSource metadataSource = null;
		
		/// <summary>
		/// Keys are compared ignoring case, and only catalog objects with ScriptIndex &gt;= 0 are
		/// stored.
		/// </summary>
		private readonly Dictionary< string, SqlObject > scriptObjects = new Dictionary< string, SqlObject >( StringComparer.OrdinalIgnoreCase );
		private readonly List< Exception > errors = new List<Exception>();

		/// <summary>
		/// Starts true so the first ReloadFolder loads; IsLoaded is its negation and ReloadInternal
		/// clears it.
		/// </summary>
		private bool needReload = true;
		/// <summary>
		/// Set when a reload fails with an ordinary exception, so the next ReloadFolder reloads
		/// even when not forced.
		/// </summary>
		private bool isParsingErrorDetected = false;
		/// <summary>
		/// Error text of the last reload, appended to each caller's builder, including calls that
		/// did not reload.
		/// </summary>
		StringBuilder lastErrors = new StringBuilder();
		private IScriptFolderDatasource datasource;

        /// <summary>
        /// Rebuilt by each reload; nulled when the folder changes or ClearParsedFiles runs, so
        /// FilesToParse may return null.
        /// </summary>
        private IList<string> filesToParse = null;   

		public virtual void Init( IDiffDatabaseInfo connectionInfo )
		{
            // Only the file list is reset here; parsed objects remain until Clear.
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

        public CoreProject Project
        {
            set { project = value; }
        }

        public bool NeedReload
        {
            set { needReload = value; }
        }

        /// <summary>
        /// Paths are compared after normalising to a full path and ignoring case, so switching from
        /// "C:\Scripts" to "c:\scripts" keeps the cached results unless forceRefresh is true.
        /// </summary>
        public void SetFolderPath(string newPath, bool forceRefresh)
		{
			if( newPath != null )
			{
				DirectoryInfo diFolderPath = null;
				try
				{
					diFolderPath = new DirectoryInfo( newPath );
				}
				catch( ArgumentException )
				{
					throw new ScriptFolderException( "The specified script folder has an incorrent folder path or has been damaged.\r\nScript folder path cannot be empty" );
				}
                catch (Exception ex)
                {
                    // The message depends on whether the session reads a plain script folder or a
                    // source-control working folder.
                    DiffSession session = datasource as DiffSession;
                    if (session.DiffSourceType == DiffDataSourceType.ScriptFolder)
                    {
                        throw new DiffApplicationException(strings.SpecifiedScriptFolderIsNotCorrect, ex);
                    }
                    if (session.DiffSourceType == DiffDataSourceType.SourceControl)
                    {
                        throw new DiffApplicationException(String.Format(strings.SpecifiedLocalWorkingFolderIsNotCorrect, newPath), ex);
                    }
                }

				if( String.Compare( folderPath, diFolderPath.FullName, StringComparison.OrdinalIgnoreCase ) != 0 )
				{
					// A different folder makes earlier parse results stale, so a refresh is
					// forced.
					forceRefresh = true;
					folderPath = diFolderPath.FullName;
					//set to null to be recreated
					filesToParse = null;
				}
			}
			else
			{
				folderPath = null;
				forceRefresh = true;
			}
			if( forceRefresh )
			{
				Clear();
			}
		}

		public int DbVersion
		{
			get
			{
				return (int) datasource.CompatibilityLevel;
			}
		}
		/// <summary>
		/// Leaves filesToParse and isParsingErrorDetected untouched; the next ReloadFolder reloads
		/// because needReload becomes true.
		/// </summary>
		public void Clear()
		{
			this.dbInfo = null;
			this.scriptObjects.Clear();
			this.errors.Clear();
			this.lastErrors = new StringBuilder();

			needReload = true;
		}

		// Read all script files and process into Shared MetadataSource 
		public void ReloadFolder( bool forceRefresh, DbTypeToFileNameMap map, StringBuilder sbErrors)
		{
			if(FolderPath == null)
			{
				throw new System.InvalidOperationException();
			}

			// Clear runs before loading, so a failed load leaves nothing half-cached.
			if( !this.IsLoaded || forceRefresh || isParsingErrorDetected )
			{
				this.Clear();

				try
				{
					ReloadInternal(map, lastErrors);
					isParsingErrorDetected = false;
				}
				catch( ECancelException )
				{
					throw;
				}
				catch(SourceControlErrorException ex)
				{
					// Rethrown as a new exception that carries only the original message.
					throw new SourceControlErrorException(ex.Message);
				}
				catch( Exception )
				{
					// Records the failure so the next call retries instead of trusting partial
					// state.
					isParsingErrorDetected = true;
					throw;
				}
			}
			if (sbErrors != null) //may be null if not necessary
			{
				sbErrors.Append(lastErrors.ToString());
			}
		}

		/// <summary>
		/// Adjusts the wording of a parser message, drops the listed kinds of ignored-statement
		/// notices and records every other non-empty message as a FileParsingException.
		/// </summary>
		private void ProcessParseErrors(string error)
		{
			if (!string.IsNullOrEmpty(error))
			{
                // Turns a literal backslash-n sequence in the text into a real line break.
                error = error.Replace("errors:\\n", "errors:\n");
				error = error.Replace("is duplicate. It ignored.", "is duplicated. It's ignored.");
                error = error.Replace(": Parsing errors: Error :", ": Parsing errors:");

				// Each pattern below marks a notice about a statement the parser skipped; those
				// notices are discarded and never reach the error list.
				if (error.Contains("DROP statement is ignored for") && error.Contains("Object does not exist"))
				{
					return;
				}
				if(error.Contains("is ignored: object already exists."))
				{
					return;
				}
                if (error.Contains("Alter operation ignored for the object") || error.Contains("Alter operation was ignored for object"))
				{
					return;
				}
				if(error.Contains("ForeignKey") && error.Contains("ignored. Table"))
				{
					return;
				}
				if(error.Contains("Trigger") && error.Contains("ignored. Table or view"))
				{
					return;
				}
				if(error.Contains("Ignored index column of index"))
				{
					return;
				}
				if(error.Contains("Extended property ignored") || error.Contains("Ignore extended property"))
				{
					return;
				}
				if(error.Contains("Unknown type CREATE SEQUENCE in PermissionType expression"))
				{
					return;
				}
				errors.Add(new FileParsingException(error));
			}
		}

        protected void CheckCancel()
        {
            if (project != null)
            {
                project.CheckCancel(); 
            }
        }

		/// <summary>
		/// Order matters: dbInfo must exist before GetFilesInternal, because subfolder names are
		/// built from its server and database names.
		/// </summary>
		private bool ReloadInternal( DbTypeToFileNameMap map, StringBuilder sbErrors)
		{
            dbInfo = InitDbInfo();

            // project must already be set; a null project throws here.
            project.StageStart(ProgressStage.LoadingScriptFolder, -1);
			filesToParse = GetFilesInternal(0, map);

            if(filesToParse == null)
            {
                filesToParse = new List<string>();
            }

            // An empty folder still gets one empty temporary file, so MetadataSource receives at
            // least one input; if creating it fails with IOException the list stays empty.
            if(filesToParse.Count == 0)
            {
                try
                {
                    string tempPath = Path.GetTempFileName();
                    File.WriteAllBytes(tempPath, new byte[0]);
                    filesToParse.Add(tempPath);
                }
                catch(IOException) { }
            }

            InitProgress(strings.ReloadingFolder + FolderPath, 0, filesToParse.Count);

            try
			{
                metadataSource = new MetadataSource(filesToParse);

                // The description is filled in before catalog.Init, so parsing uses this
                // collation, case rule, name and version.
                metadataSource.Description.Collation = datasource.DefaultCollation;
				metadataSource.Description.IsCaseInsensitive = !dbInfo.IsCaseSensitive;
				metadataSource.Description.Name = dbInfo.DatabaseName;
				metadataSource.Description.Version = (int)datasource.CompatibilityLevel;
				metadataSource.Description.ServerVersion = (int)datasource.CompatibilityLevel;

				// Every parser message is routed to ProcessParseErrors.
				metadataSource.OnParseError = this.ProcessParseErrors;

				catalog.FormatProvider.Options.ScriptCompatibility = datasource.CompatibilityLevel;
				// Frees the previous contents before the catalog is initialised from the new
				// source.
				catalog.Free();
                catalog.Init(metadataSource);

                (project.Structure as SelsaRen.Diff.Engine.Db.StructureCatalog).ReloadScripter(catalog);
            }
			catch(DirectoryNotFoundException ex)
			{
				// A missing directory or file is recorded as an error instead of thrown; loading
				// then continues with whatever the catalog holds.
				errors.Add(ex);
			}
			catch(FileNotFoundException ex)
			{
				errors.Add(ex);
			}
			catch(ECancelException)
			{
				throw;
			}
			catch(Exception)
			{
				throw;
			}
			
			foreach(SqlObject obj in catalog.Objects)
			{
                // Objects with a negative ScriptIndex are left out; objects sharing a key
                // overwrite one another, so the last one wins.
                if (obj.ScriptIndex >= 0)
                { 
				    scriptObjects[obj.Key] = obj;
                }
			}
			
			if (sbErrors != null)
			{
				foreach (Exception exc in errors)
				{
					// Writes one line per recorded exception, using only its message.
					sbErrors.AppendFormat("{0}\n", exc.Message);
				}
			}

			needReload = false;

			// True only when nothing was recorded; ReloadFolder does not inspect this value.
			return errors.Count == 0;
		}

		private void InitProgress(string text, int step, int max, bool useLoop)
		{
            project.UpdateProgress(text);
        }

		/// <summary>
		/// Gets the script files from the folder.
		/// </summary>
		/// <param name="type">Type.</param>
		protected virtual IList< string > GetFilesInternal(SqlObjClass type, DbTypeToFileNameMap map)
		{
			return GetFilesFromFolder(type, map);
		}

		/// <summary>
		/// For each included map item, searches the base folder, or a subfolder named by
		/// BuildFileName, for top-level files matching "*" plus the item's extension. Paths found
		/// by several items are added once, compared ignoring case.
		/// </summary>
		protected IList< string > GetFilesFromFolder(SqlObjClass type, DbTypeToFileNameMap map)
		{
            Dictionary<string, string> files = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

            foreach (var mapItem in map.Items)
			{
			    var path = FolderPath;

                if (mapItem.IsIncluded) 
				{
					if(mapItem.WriteToSubfolder)
					{
                        // Uses dbInfo, so it is valid only after InitDbInfo has run.
                        path += "\\" + mapItem.BuildFileName(this.dbInfo.ServerName, this.dbInfo.DatabaseName);
					}

					if (Directory.Exists(path))
					{
						string[] foldersFiles = Directory.GetFiles(path, "*" + mapItem.Extension);
						for (int i = 0; i < foldersFiles.Length; i++)
						{
                            if(!files.ContainsKey(foldersFiles[i]))
                            {
                                files.Add(foldersFiles[i], foldersFiles[i]);
                            }
						}
					}
				}
			}

            return new List< string >(files.Keys);
        }

		internal bool IsLoaded
		{
			get
			{
				return !needReload;
			}
		}
		
		private DatabaseInfo InitDbInfo()
		{
			DatabaseInfo localInfo = new DatabaseInfo();

			IDatabaseInfo info = datasource as IDatabaseInfo;

			// Without IDatabaseInfo the names fall back to "s1" and "d1"; case sensitivity always
			// follows the default collation.
			localInfo.ServerName = ( info == null ) ? "s1" : info.ServerName; 
			localInfo.DatabaseName = ( info == null ) ? "d1" : info.DatabaseName;
			localInfo.DefaultSchema = "dbo";
			localInfo.IsCaseSensitive = Collations.IsCaseSensitive( datasource.DefaultCollation );

			switch(datasource.CompatibilityLevel)
			{
				case ScriptCompatibilityLevel.SQLServer80:
					localInfo.ServerVersion = ServerVersions.Sql2K;
					break;
				case ScriptCompatibilityLevel.SQLServer90:
					localInfo.ServerVersion = ServerVersions.Sql2K5;
					break;
				case ScriptCompatibilityLevel.SQLServer105:
					localInfo.ServerVersion = ServerVersions.Sql2K8;
					break;
                case ScriptCompatibilityLevel.SQLServer110:
                    localInfo.ServerVersion = ServerVersions.Sql2012;
                    break;
                case ScriptCompatibilityLevel.SQLServer120:
                    localInfo.ServerVersion = ServerVersions.Sql2014;
                    break;
                case ScriptCompatibilityLevel.SQLServer130:
                    localInfo.ServerVersion = ServerVersions.Sql2016;
					break;
                case ScriptCompatibilityLevel.SQLServer140:
                    localInfo.ServerVersion = ServerVersions.Sql2017;
                    break;
                case ScriptCompatibilityLevel.SQLServer150:
                    localInfo.ServerVersion = ServerVersions.Sql_2019_And_Azure;
                    break;				
				// Any compatibility level not listed above maps to Sql2K.
				default:
					localInfo.ServerVersion = ServerVersions.Sql2K; 
				break;
			}

			return localInfo;
		}

		public IObjectsCollection GetObjects(SqlObjClass objClass, DbTypeToFileNameMap map)
		{
			// Loads lazily without forcing, and passes null so the error text is not collected.
			ReloadFolder(false, map, null);
			return catalog.GetCollectionByObjectClass(objClass);
        }

        public IList<string> FilesToParse
        {
            get
            {
                return filesToParse;
            }
        }

        public void ClearParsedFiles()
        {
            filesToParse = null;
        }
    }
}
