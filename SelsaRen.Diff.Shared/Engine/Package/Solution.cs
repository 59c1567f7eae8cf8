using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.IO.Compression;
using System.Reflection;
using System.Resources;
using System.Text;
using System.Windows.Forms;
using System.Collections.Generic;
using SelsaRen.Diff.Shared.UI;
using SelsaRen.Diff.Shared.UI.Forms;
using SelsaRen.Common.Misc;

namespace SelsaRen.Diff.Shared.Engine.Package
{
    /// <summary>
    /// Represents a solution that packages a synchronization script
    /// </summary>
    public class Solution
    {
        /// <summary>
        /// Default name of the solution
        /// </summary>
        private string m_name = "SQLPackage";

        /// <summary>
        /// The path where the solution is saved
        /// </summary>
        private string m_path = Environment.CurrentDirectory;

        /// <summary>
        /// The .sql file which will be packaged
        /// </summary>
        private string m_pathSql = string.Empty;

        /// <summary>
        /// Determines if project will be used
        /// </summary>
        private bool m_isProject = true;

        /// <summary>
        /// Determines if saved solution is exe file
        /// </summary>
        private bool m_isExe;

        /// <summary>
        /// The message that will be shown to the user in case of an extraction exception
        /// </summary>
        private const string ErrorExtractResources = "Error extracting resource: {0}";

        /// <summary>
        /// The message that will be shown to the user in case of resource saving exception
        /// </summary>
        private const string ErrorSavingResources = "Error on saving resource: {0}";

        /// <summary>
        /// The resource name space
        /// </summary>
        private const string RS_NAMESPACE = "SelsaRen.Diff.Shared.Resources.Package";

        /// <summary>
        /// Solution resource name in the resource assembly
        /// </summary>
        private const string RS_SOLUTION = "solution_sln";

        /// <summary>
        /// Project resource name in the resource assembly
        /// </summary>
        private const string RS_PROJECT = "project_csproj";

        /// <summary>
        /// Manifest filename
        /// </summary>
        private const string RS_MANIFEST = "app_exe_manifest";

        /// <summary>
        /// Com resource name in the resource assembly
        /// </summary>
        private const string RSCLI = "cli_com";

        /// <summary>
        /// Script data file in the resource assembly
        /// </summary>
        private const string RSDAT = "script_dat";

        /// <summary>
        /// First file name in the resource assembly
        /// </summary>
        private const string RSFILE1 = "AssemblyInfo_cs";

        /// <summary>
        /// Second file name in the resource assembly
        /// </summary>
        private const string RSFILE2 = "DatabaseInfo_cs";

        /// <summary>
        /// Fourth file name in the resource assembly
        /// </summary>
        private const string RSFILE4 = "PackageOptions_cs";

        /// <summary>
        /// Fifth file name in the resource assembly
        /// </summary>
        private const string RSFILE5 = "PackageOptions_resx";

        /// <summary>
        /// Eight file name in the resource assembly
        /// </summary>
        private const string RSFILE8 = "About_cs";

        /// <summary>
        /// Nineth file name in the resource assembly
        /// </summary>
        private const string RSFILE9 = "About_resx";

        /// <summary>
        /// Main form file name in the resource assembly
        /// </summary>
        private const string MAIN_FORM_FILE = "Main_cs";

        /// <summary>
        /// Main form resource file name in the resource assembly
        /// </summary>
        private const string MAIN_FORM_RESX_FILE = "Main_resx";

        /// <summary>
        /// Message box file name in the resource assembly
        /// </summary>
        private const string METRO_MESSAGE_BOX_FILE = "MetroMessages_cs";

        /// <summary>
        /// Message box resource file name in the resource assembly
        /// </summary>
        private const string METRO_MESSAGE_BOX_RESX_FILE = "MetroMessages_resx";

        /// <summary>
        /// Progress bar file name in the resource assembly
        /// </summary>
        private const string METRO_PROGRESS_BAR = "MetroProgressBar_cs";

        /// <summary>
        /// Progress bar resource file name in the resource assembly
        /// </summary>
        private const string METRO_PROGRESS_BAR_RESX = "MetroProgressBar_resx";

        /// <summary>
        /// Twelve file name in the resource assembly
        /// </summary>
        private const string RSFILE12 = "OutputHelper_cs";

        /// <summary>
        /// Thirteen file name in the resource assembly
        /// </summary>
        private const string RSFILE13 = "ProgressDialog_cs";

        /// <summary>
        /// Progress dialog resource file name in the resource assembly
        /// </summary>
        private const string RSFILE14 = "ProgressDialog_resx";

        /// <summary>
        /// Progress event arguments file name in the resource assembly
        /// </summary>
        private const string RSFILE15 = "ProgressEventArgs_cs";

        /// <summary>
        /// Options file name in the resource assembly
        /// </summary>
        private const string RSRESOURCEHELPER = "Options_cs";

        /// <summary>
        /// Script executor file name project in the resource assembly
        /// </summary>
        private const string RSFILE17a = "ScriptExecutorCsProject_cs";

        /// <summary>
        /// Script Executors file name exe in the resource assembly
        /// </summary>
        private const string RSFILE17b = "ScriptExecutorNetExe_cs";

        /// <summary>
        /// Startup file name in the resource assembly
        /// </summary>
        private const string RSFILE18 = "Startup_cs";

        /// <summary>
        /// Batch parser file name in the resource assembly
        /// </summary>
        private const string RSFILE19 = "SqlBatchParserEx_cs";

        /// <summary>
        /// ErrorList file name in the resource assembly
        /// </summary>
        private const string RSFILE20 = "ErrorList_cs";

        /// <summary>
        /// ErrorList.resx file name in the resource assembly
        /// </summary>
        private const string RSFILE21 = "ErrorList_resx";

        /// <summary>
        /// Logger file name in the resource assembly
        /// </summary>
        private const string RSFILE22 = "Logger_cs";

        /// <summary>
        /// Database info embedded resource file
        /// </summary>
        private const string DBRESOURCE = "DBResource_resx";

        /// <summary>
        /// Zip using directive
        /// </summary>
        private const string ZIPUSING = "using System.IO.Compression;\r\nusing System.Windows.Forms;";

        /// <summary>
        /// The full name of the main class of current sample
        /// </summary>
        private const string MAIN_CLASS = "SelsaRen.Package.Startup";

        /// <summary>
        /// The project whose options are used for the package
        /// </summary>
        private CoreProject m_proj;

        /// <summary>
        /// Array containing all files needed for compilation
        /// </summary>
        private readonly List<string> m_sourceFiles = new List<string>();

        /// <summary>
        /// Array containing resources src files needed for compilation in non project mode
        /// </summary>
        private readonly List<string> m_resourceFiles = new List<string>();
        
        /// <summary>
        /// The filename of the .dat file
        /// </summary>
        private string m_datFile = string.Empty;

        /// <summary>
        /// The filename of the .exe.manifest file
        /// </summary>
        private string m_manifestFile = string.Empty;

        /// <summary>
        /// The filename of the .com file
        /// </summary>
        private string m_comFile = string.Empty;

        /// <summary>
        /// Constructor of the class
        /// </summary>
        public Solution(string name, string pathSql, bool isProject, CoreProject proj, bool isExe = false)
        {
            m_name = name;
            m_pathSql = pathSql;
            m_isProject = isProject;
            m_proj = proj;
            m_isExe = isExe;
        }

        internal string Name
        {
            get { return m_name; }
            set { m_name = value; }
        }

        internal string Path
        {
            get { return m_path; }
            set { m_path = value; }
        }

        internal string PathSql
        {
            get { return m_pathSql; }
            set { m_pathSql = value; }
        }

        internal bool IsProject
        {
            get { return m_isProject; }
            set { m_isProject = value; }
        }

        /// <summary>
        /// Gets path to SelsaRen Diff temp folder
        /// </summary>
        private static string TempPath
        {
            get
            {
                string localAppData = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
                string relativePath = string.Format(@"SelsaRen\{0}", ProductInfo.Instance.ProductName);
                string temp = System.IO.Path.Combine(localAppData, relativePath);
                temp = System.IO.Path.Combine(temp, "solution_temp_directory");
                return temp;
            }
        }

        /// <summary>
        /// Tests if there is a file apart from those created by generator that would be overwritten on save
        /// </summary>
        /// <param name="fileList">User friendly list of files that will be overwritten</param>
        /// <param name="netName">The name of the main exe file</param>
        /// <returns></returns>
        public bool TestForOverwrite(out string fileList, string netName)
        {
            bool success = true;
            List<string> files = new List<string>();
            // A bare file name has no directory part, so "." is used to check for the project
            // folder under the current directory.
            string dir = System.IO.Path.GetDirectoryName(netName);
            string file = netName;
            files.Add(file);
            if (string.IsNullOrEmpty(dir))
            {
                dir = ".";
            }
            // The list has to match the names that Save writes under <dir>\<name>\, and is only
            // correct if netName's base name equals m_name. Resource files and the parser,
            // ErrorList and Logger sources are not checked.
            dir = dir + "\\" + System.IO.Path.GetFileNameWithoutExtension(netName) + "\\";
            file = dir + System.IO.Path.GetFileNameWithoutExtension(netName) + ".csproj";
            files.Add(file);
            file = dir + System.IO.Path.GetFileNameWithoutExtension(netName) + ".com";
            files.Add(file);
            file = dir + System.IO.Path.GetFileNameWithoutExtension(netName) + ".dat";
            files.Add(file);
            file = dir + System.IO.Path.GetFileNameWithoutExtension(netName) + ".exe.manifest";
            files.Add(file);
            file = dir + RSFILE1.Replace("_", ".");
            files.Add(file);
            file = dir + RSFILE2.Replace("_", ".");
            files.Add(file);
            file = dir + RSFILE4.Replace("_", ".");
            files.Add(file);
            file = dir + RSFILE5.Replace("_", ".");
            files.Add(file);
            file = dir + RSFILE8.Replace("_", ".");
            files.Add(file);
            file = dir + RSFILE9.Replace("_", ".");
            files.Add(file);
            file = dir + MAIN_FORM_FILE.Replace("_", ".");
            files.Add(file);
            file = dir + MAIN_FORM_RESX_FILE.Replace("_", ".");
            files.Add(file);
            file = dir + METRO_MESSAGE_BOX_FILE.Replace("_", ".");
            files.Add(file);
            file = dir + METRO_MESSAGE_BOX_RESX_FILE.Replace("_", ".");
            files.Add(file);
            file = dir + RSFILE12.Replace("_", ".");
            files.Add(file);
            file = dir + RSFILE13.Replace("_", ".");
            files.Add(file);
            file = dir + RSFILE14.Replace("_", ".");
            files.Add(file);
            file = dir + RSFILE15.Replace("_", ".");
            files.Add(file);
            file = dir + RSRESOURCEHELPER.Replace("_", ".");
            files.Add(file);
            if (m_isExe)
            {
                file = dir + RSFILE17b.Replace("_", ".").Replace("NetExe", "");
            }
            else
            {
                file = dir + RSFILE17a.Replace("_", ".").Replace("CsProject", "");
            }
            files.Add(file);
            file = dir + RSFILE18.Replace("_", ".");
            files.Add(file);
            StringBuilder list = new StringBuilder();
            foreach (string val in files)
            {
                if (File.Exists(val))
                {
                    success = false;
                    list.AppendLine(val);
                }
            }
            fileList = list.ToString();
            return success;
        }

        /// <summary>
        /// Saves this solution to the disk
        /// </summary>
        public void Save()
        {
            if (string.IsNullOrEmpty(m_path))
            {
                m_path = ".";
            }
            StringBuilder builder = new StringBuilder();
            m_sourceFiles.Clear();
            m_resourceFiles.Clear();
            string path = m_path;
            // In non-project mode everything is written under TempPath and compiled from there, so
            // m_path is not used for the files in that mode.
            if (!m_isProject)
            {
                path = TempPath;
            }
            // The 260 limit is the classic Windows MAX_PATH; the check runs before anything is
            // written so an overlong name fails early instead of leaving a half-written solution.
            // Only the .sln path is measured, not the deeper project files.
            if ((path + this.m_name + ".sln").Length >= 260)
            {
                throw new PathTooLongException();
            }
            // create solution file
            builder.Append(ExtractFromResources(RS_NAMESPACE, RS_SOLUTION));
            // The solution and project templates use {%#...%} placeholders; any placeholder left
            // unreplaced stays as literal text in the written file.
            builder.Replace("{%#SOLUTION_FORMAT_VERSION%}", m_proj.Options.Package.SolutionFormatVersion);
            builder.Replace("{%#SOLUTION_VS_VERSION%}", m_proj.Options.Package.SolutionVSVersion);
            builder.Replace("{%#FOLDER%}", m_name);
            builder.Replace("{%#NAME%}", m_name);
            if (!Directory.Exists(path))
            {
                Directory.CreateDirectory(path);
            }
            SaveFile(path, m_name + ".sln", builder.ToString());
            builder.Length = 0;
            path = path + "\\" + m_name;
            // Trailing dots are trimmed because Windows drops them from folder names, so "Pkg."
            // would name the same folder as "Pkg"; without the trim, later string-built paths
            // would not match the folder on disk.
            path = path.TrimEnd(new char[] { '.' });
            if (!Directory.Exists(path))
            {
                Directory.CreateDirectory(path);
            }
            // create project file
            builder.Append(ExtractFromResources(RS_NAMESPACE, RS_PROJECT));
            // The whole attribute is replaced, not just the value, so ToolsVersion must hold a
            // complete attribute text such as ToolsVersion="15.0", or an empty string to drop it.
            builder.Replace("ToolsVersion=\"{%#TOOLS_VERSION%}\"", m_proj.Options.Package.ToolsVersion);
            builder.Replace("{%#NAME%}", m_name);
            builder.Replace("{%#NMSPACE%}", "SelsaRen.Package");
            SaveFile(path, m_name + ".csproj", builder.ToString());
            builder.Length = 0;
            // create com file
            ExtractCom(RS_NAMESPACE, RSCLI, path + "\\" + m_name + ".com");
            // m_comFile, m_datFile and m_manifestFile are set here so that Compile can copy them
            // next to the executable; Compile must therefore run after Save on the same instance.
            m_comFile = path + "\\" + m_name + ".com";

            // create data file
            m_datFile = path + "\\" + m_name + ".dat";
            SaveScript(path + "\\" + m_name + ".dat");
            // create app manifest file
            CreateAppManifestFile(RS_MANIFEST, m_name + ".exe.manifest", path);
            m_manifestFile = path + "\\" + m_name + ".exe.manifest";
            // create AssemblyInfo file
            CreateSourceFile(RSFILE1, path);
            // create DatabaseInfo file
            CreateSourceFile(RSFILE2, path);
            // create Options file
            CreateSourceFile(RSFILE4, path);
            // create About file
            CreateSourceFile(RSFILE8, path);
            // create OutputHelper file
            CreateSourceFile(RSFILE12, path);
            // create ProgressDialog file
            CreateSourceFile(RSFILE13, path);
            // create ProgressEventArgs file
            CreateSourceFile(RSFILE15, path);
            // create ScriptExecutor file
            if (m_isExe)
            {
                CreateSourceFile(RSFILE17b, path);
            }
            else
            {
                CreateSourceFile(RSFILE17a, path);
            }
            // create Startup file
            CreateSourceFile(RSFILE18, path);
            // create SqlParserEx file
            CreateSourceFile(RSFILE19, path);
            // create ErrorList file
            CreateSourceFile(RSFILE20, path);
            // create Logger file
            CreateSourceFile(RSFILE22, path);
            // create UI files
            CreateSourceFile(MAIN_FORM_FILE, path);
            CreateSourceFile(METRO_MESSAGE_BOX_FILE, path);
            CreateSourceFile(METRO_PROGRESS_BAR, path);
            CreateSourceFile(RSRESOURCEHELPER, path);
            // in non project mode
            if (!m_isProject)
            {
                // The "file,name" form pairs a file on disk with the manifest resource name it
                // gets in the executable, here "SelsaRen.Package.<name>.dat"; the startup
                // templates must look the script up under that same name.
                string script = path + "\\" + m_name + ".dat,SelsaRen.Package." + m_name + ".dat";
                m_resourceFiles.Add(script);
            }
            // embed database info file
            CreateResourceFile(DBRESOURCE, path);
            // embed options into binary
            CreateResourceFile(RSFILE5, path);
            // embed About into binary
            CreateResourceFile(RSFILE9, path);
            // embed ErrorList into binary
            CreateResourceFile(RSFILE21, path);
            // embed MainForm into binary
            CreateResourceFile(MAIN_FORM_RESX_FILE, path);
            CreateResourceFile(METRO_MESSAGE_BOX_RESX_FILE, path);
            CreateResourceFile(RSFILE14, path);
            CreateResourceFile(METRO_PROGRESS_BAR_RESX, path);
        }


        /// <summary>
        /// Compile the current object to .Net SQL executor
        /// </summary>
        public void Compile(bool isRemoveSource, string netExeName)
        {
            // The lists are filled by Save, and only in non-project mode, so in project mode both
            // arrays are empty.
            string[] files = m_sourceFiles.ToArray();
            string[] resFiles = m_resourceFiles.ToArray();
            string[] assemblies = new string[] { "System.dll", "System.Data.dll", "System.Drawing.dll", "System.Windows.Forms.dll", "System.Xml.dll" };
            string path = System.IO.Path.GetDirectoryName(netExeName);
            if (string.IsNullOrEmpty(path))
            {
                path = Environment.CurrentDirectory;
            }
            // Each optional file is copied only if Save actually produced it, and any existing
            // copy is overwritten.
            if (m_proj.Options.Package.CopyDatFile && File.Exists(m_datFile))
            {
                File.Copy(m_datFile, path + "\\" + System.IO.Path.GetFileName(m_datFile), true);
            }
            if (m_proj.Options.Package.CopyComFile && File.Exists(m_comFile))
            {
                File.Copy(m_comFile, path + "\\" + System.IO.Path.GetFileName(m_comFile), true);
            }
            if (m_proj.Options.Package.CopyManifestFile && File.Exists(m_manifestFile))
            {
                File.Copy(m_manifestFile, path + "\\" + System.IO.Path.GetFileName(m_manifestFile), true);
            }

            // Get the icon of the main form and save it for the executable
            ComponentResourceManager resources = new ComponentResourceManager(typeof(MainForm));
            Icon icon = (Icon)resources.GetObject("$this.Icon");
            // File.OpenWrite does not truncate, so a shorter icon written over an older, longer
            // file would leave trailing bytes from the old one. If the icon is null an empty file
            // is left, or the old file is kept unchanged.
            using (FileStream fs = File.OpenWrite(TempPath + "\\SelsaRen_Diff.ico"))
            {
                if (icon != null)
                {
                    icon.Save(fs);
                }
            }
            // The icon file must still exist when this call runs; the temp folder is removed only
            // afterwards.
            SelsaRen.Diff.Shared.Engine.Package.Compile.CompileAssembly(files, resFiles, assemblies, MAIN_CLASS, netExeName, m_manifestFile, m_datFile, true, "/target:winexe -win32icon:\"" + TempPath + "\\SelsaRen_Diff.ico\"");
            // RmDir removes all of TempPath, including the generated sources and the icon file, so
            // a later Compile has to be preceded by a new Save.
            if (isRemoveSource)
            {
                // Clean up. Remove some resources extracted
                RmDir(TempPath);
            }
        }

        /// <summary>
        /// Get resource text value
        /// </summary>
        /// <param name="nameSpace">The space name</param>
        /// <param name="resourceName">The resource name</param>
        private static string ExtractFromResources(string nameSpace, string resourceName)
        {
            string result = "";
            // extract it and put inside the result string
            try
            {
                Assembly assembly = Assembly.GetExecutingAssembly();
                // GetManifestResourceStream returns null for an unknown name; the StreamReader
                // then throws, and that error is re-thrown here wrapped with the resource name.
                Stream resourceStream = assembly.GetManifestResourceStream(nameSpace + "." + resourceName);
                StreamReader streamReader = new StreamReader(resourceStream);
                result = streamReader.ReadToEnd();
                streamReader.Close();
                resourceStream.Close();
            }
            catch (Exception exc)
            {
                throw new ApplicationException(string.Format(ErrorExtractResources, resourceName), exc);
            }
            return result;
        }

        /// <summary>
        /// Save .com file
        /// </summary>
        private static void ExtractCom(string nameSpace, string resourceName, string filename)
        {
            try
            {
                Assembly assembly = Assembly.GetExecutingAssembly();
                Stream resourceStream = assembly.GetManifestResourceStream(nameSpace + "." + resourceName);
                BinaryReader reader = new BinaryReader(resourceStream);
                FileStream fileStream = File.Create(filename);
                BinaryWriter writer = new BinaryWriter(fileStream);
                // Copies byte by byte until the resource's length is reached, which needs a stream
                // whose Length is known; a manifest resource stream has one.
                for (int i = 0; i < resourceStream.Length; ++i)
                {
                    byte c = reader.ReadByte();
                    writer.Write(c);
                }
                writer.Close();
                fileStream.Close();
                reader.Close();
                resourceStream.Close();
            }
            catch (PathTooLongException)
            {
                throw;
            }
            catch (Exception exc)
            { 
                throw new ApplicationException(string.Format(ErrorExtractResources, resourceName), exc);
            }
        }

        /// <summary>
        /// Generic method for saving source files
        /// </summary>
        private static void SaveFile(string path, string name, string body)
        {
            try
            {
                using (StreamWriter writer = new StreamWriter(path + "\\" + name))
                {
                    // WriteLine appends a line break after the template body, so every generated
                    // file ends with one extra newline.
                    writer.WriteLine(body);
                    writer.Flush();
                    writer.Close();
                }
            }
            catch (PathTooLongException)
            {
                throw;
            }
            catch (Exception exc)
            {
                throw new ApplicationException(string.Format(ErrorSavingResources, name), exc);
            }
        }

        /// <summary>
        /// Clean up used directory by all temporary files
        /// </summary>
        private static void RmDir(string path)
        {
            // delete all files in the path
            foreach (string file in Directory.GetFiles(path))
            {
                try
                {
                    File.Delete(file);
                }
                catch
                {
                    // there is nothing we can do.
                    // just hope that the user will manually cleanup his mess
                }
            }
            // iterate on all folders found in the given path
            foreach (string dir in Directory.GetDirectories(path))
            {
                RmDir(dir);
            }
            //delete current path (it should be empty)
            try
            {
                Directory.Delete(path);
            }
            catch
            {
                // there is nothing we can do.
                // just hope that the user will manually cleanup his mess
            }
        }

        /// <summary>
        /// Converts a .resx file to a compiled .resources file
        /// </summary>
        private static void ConvertResource(string file)
        {
            ResXResourceReader reader = new ResXResourceReader(file);
            IResourceWriter writer = new ResourceWriter(file.Replace(".resx", ".resources"));
            foreach (System.Collections.DictionaryEntry value in reader)
            {
                writer.AddResource(value.Key.ToString(), value.Value);
            }
            writer.Close();
            reader.Close();
        }

        /// <summary>
        /// Create a source file from given resource
        /// </summary>
        /// <param name="resname">The name of the resource to extract</param>
        /// <param name="path">The path where the file will be saved</param>
        private void CreateSourceFile(string resname, string path)
        {
            string resource = resname;
            StringBuilder builder = new StringBuilder(ExtractFromResources(RS_NAMESPACE, resource));
            builder.Replace("{%#NAME%}", m_name);
            builder.Replace("{%#NAMESPACE%}", "SelsaRen.Package");
            builder.Replace("{%#APP_NAME%}", ProductInfo.Instance.ProductName);
            builder.Replace("{%#APP_VERSION%}", ProductInfo.Instance.FormatVersion);
            builder.Replace("{%#GENERATE_DATE%}", DateTime.Now.ToString());

            // The check that the .dat file exists is inserted only for a compiled executable that
            // ships the .dat beside it; in project mode, or when the file is embedded, the
            // placeholder is emptied.
            if (!m_isProject && m_proj.Options.Package.CopyDatFile)
            {
                builder.Replace("{%DATCHECK%}", ExtractFromResources(RS_NAMESPACE, "CheckForDatFile").Replace("{%DATNAME%}", m_name + ".dat"));
            }
            else
            {
                builder.Replace("{%DATCHECK%}", string.Empty);
            }

            // The reader variant for a compressed script depends on where the script lives: the
            // default is used for a project with a copied .dat, variant 3 for an executable with a
            // copied .dat, and variant 2 when the .dat is not copied. The "Compessed" spelling
            // must match the resource names exactly.
            if (m_proj.Options.Package.NetCompression)
            {
                string compressedImplementation = ExtractFromResources(RS_NAMESPACE, "ScriptNameCompessedImplementation");
                if (m_proj.Options.Package.CopyDatFile)
                {
                    if (!m_isProject)
                    {
                        compressedImplementation = ExtractFromResources(RS_NAMESPACE, "ScriptNameCompessedImplementation3");
                    }
                }
                else
                {
                    compressedImplementation = ExtractFromResources(RS_NAMESPACE, "ScriptNameCompessedImplementation2");
                }
                builder.Replace("{%#ISZIPSOURCE%}", compressedImplementation);
                builder.Replace("{%#ISZIPUSING%}", ZIPUSING);
            }
            else
            {
                builder.Replace("{%#ISZIPSOURCE%}", string.Empty);
                builder.Replace("{%#ISZIPUSING%}", string.Empty);
            }
            builder.Replace("{%#DEFAULTDB%}", m_proj.Options.Package.PackDefaultDb);
            builder.Replace("{%#ISDEFAULTDB%}", m_proj.Options.Package.PackIsDefaultDb ? "true" : "false");
            TagsHelper.Instance.Template = m_proj.Options.Package.PackageAppName;
            TagsHelper.Instance.Server = m_proj.SourceDatabase.DatabaseInfo.ServerName;
            TagsHelper.Instance.Server2 = m_proj.DestinationDatabase.DatabaseInfo.ServerName;
            TagsHelper.Instance.Database = m_proj.SourceDatabase.DatabaseInfo.DatabaseName;
            TagsHelper.Instance.Database2 = m_proj.DestinationDatabase.DatabaseInfo.DatabaseName;
            builder.Replace("{%#APPNAME%}", TagsHelper.Instance.GetName());
            builder.Replace("{%#AUTHOR%}", m_proj.Options.Package.Author);
            builder.Replace("{%#COPYRIGHT%}", m_proj.Options.Package.Company.Replace("(c)", "©"));
            builder.Replace("{%#LEGAL%}", m_proj.Options.Package.Legal);
            builder.Replace("{%#COMMENTS%}", m_proj.Options.Package.Comments);
            builder.Replace("{%#ISAPPNAME%}", m_proj.Options.Package.UsePackageAppName ? "true" : "false");
            builder.Replace("{%#ISAUTHOR%}", m_proj.Options.Package.UseAuthor ? "true" : "false");
            builder.Replace("{%#ISCOPYRIGHT%}", m_proj.Options.Package.UseCompany ? "true" : "false");
            builder.Replace("{%#ISLEGAL%}", m_proj.Options.Package.UseLegal ? "true" : "false");
            builder.Replace("{%#ISCOMMENTS%}", m_proj.Options.Package.UseComments ? "true" : "false");
            builder.Replace("{%#COMPRESSION%}", m_proj.Options.Package.NetCompression ? "true" : "false");
            // The default of 3 maps to Ask. If the cast throws, or gives a value other than 1, 2
            // or 3, error handling stays on Ask.
            int tran = 3;
            string onError = "ErrorHandling.Ask";
            try
            {
                tran = (int)m_proj.Options.Package.PackTransaction;
            }
            catch
            {
            }
            if (tran == 1)
            {
                onError = "ErrorHandling.Abort";
            }
            else if (tran == 2)
            {
                onError = "ErrorHandling.Ignore";
            }
            else if (tran == 3)
            {
                onError = "ErrorHandling.Ask";
            }
            builder.Replace("{%#TRANSACTION%}", onError);
            // The project and exe variants of the executor resource are both saved under the same
            // name, for example ScriptExecutorNetExe_cs becomes ScriptExecutor.cs;
            // TestForOverwrite predicts that same name.
            if (resname.Contains("CsProject"))
            {
                resname = resname.Replace("CsProject", "");
            }
            else if (resname.Contains("NetExe"))
            {
                resname = resname.Replace("NetExe", "");
            }
            builder.Replace("{%#LOGGING_LEVEL%}", m_proj.Options.Package.UseLogging ? "LoggingLevel.All" : "LoggingLevel.NoLogging");
            // The directory is wrapped in @"..." so that backslashes are taken literally in the
            // generated C#; a double quote in the path would break the generated code.
            builder.Replace("{%#LOGGING_DIR%}", "@\"" + m_proj.Options.Package.LoggingDirectory + "\"");
            SaveFile(path, resname.Replace("_", "."), builder.ToString());
            if (!m_isProject)
            {
                // Sources are collected for the compiler only in non-project mode; in project mode
                // the .csproj lists the files itself.
                m_sourceFiles.Add(path + "\\" + resname.Replace("_", "."));
            }
            builder = null;
        }

        /// <summary>
        /// Create a resorce form embedded file from given resource
        /// </summary>
        /// <param name="resname">The name of the resource to extract</param>
        /// <param name="path">The path where the file will be saved</param>
        private void CreateResourceFile(string resname, string path)
        {
            StringBuilder builder = new StringBuilder(ExtractFromResources(RS_NAMESPACE, resname));
            SaveFile(path, resname.Replace("_", "."), builder.ToString());
            builder.Length = 0;
            if (!m_isProject)
            {
                // For example, Main_resx is registered as
                // "<path>\Main.resources,SelsaRen.Package.Main.resources", which pairs the
                // converted file with its embedded resource name.
                string resources = path + "\\" + resname.Replace("_resx", ".resources") + ",SelsaRen.Package." + resname.Replace("_resx", ".resources");
                m_resourceFiles.Add(resources);
                ConvertResource(path + "\\" + resname.Replace("_", "."));
            }
        }

        /// <summary>
        /// Create a application manifest file
        /// </summary>
        /// <param name="resname">The name of the resource to extract</param>
        /// <param name="filename">The name of the file being saved</param>
        /// <param name="path">The path where the file will be saved</param>
        private void CreateAppManifestFile(string resname, string filename, string path)
        {
            StringBuilder builder = new StringBuilder(ExtractFromResources(RS_NAMESPACE, resname));
            builder.Replace("{%#NAME%}", filename.Replace(".exe.manifest", ""));
            SaveFile(path, filename, builder.ToString());
            builder.Length = 0;
        }

        private void SaveScript(string pathToScript)
        {
            // With no script path, no .dat is written, although m_datFile is still set.
            if (!string.IsNullOrEmpty(m_pathSql))
            {
                if (m_proj.Options.Package.NetCompression)
                {
                    if (File.Exists(pathToScript))
                    {
                        File.Delete(pathToScript);
                    }
                    // Each block of up to 32768 chars is encoded to UTF-8, gzipped on its own and
                    // written as one Base64 line, so the reader has to decompress line by line
                    // rather than as one stream. The .dat is deleted first because the writer
                    // appends.
                    using (StreamReader reader = new StreamReader(m_pathSql))
                    {
                        while (!reader.EndOfStream)
                        {
                            char[] buffer = new char[32768];
                            int read = reader.ReadBlock(buffer, 0, 32768);
                            byte[] value = Encoding.UTF8.GetBytes(buffer, 0, read);
                            MemoryStream stream = new MemoryStream();
                            GZipStream gzStream = new GZipStream(stream, CompressionMode.Compress);
                            gzStream.Write(value, 0, value.Length);
                            // The GZipStream is closed before ToArray so that the gzip footer is
                            // written; without that the data would be incomplete.
                            gzStream.Flush();
                            gzStream.Close();
                            byte[] result = stream.ToArray();
                            string compressedValue = Convert.ToBase64String(result);
                            using (StreamWriter writer = new StreamWriter(pathToScript, true))
                            {
                                writer.WriteLine(compressedValue);
                            }
                        }
                    }
                }
                else
                {
                    try
                    {
                        File.Copy(m_pathSql, pathToScript, true);
                    }
                    catch (PathTooLongException)
                    {
                        throw;
                    }
                    catch (Exception exc)
                    {
                        throw new ApplicationException(exc.Message, exc);
                    }
                }
            }
        }
    }
}
