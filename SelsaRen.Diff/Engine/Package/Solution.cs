/*
 * Builds a stand-alone C# Windows Forms package around a SQL script from text templates embedded
 * in this assembly, replacing {%#...%} placeholders with the project's package options. Save
 * writes the solution, project, .com, .dat, manifest, source and resx files. In project mode they
 * go to Path for the user; otherwise they go to a temporary folder and their paths are collected
 * into lists. Compile then passes those lists to the compiler and can delete the temporary folder,
 * so Save must run before Compile on the same instance. TestForOverwrite reports which of the
 * expected output files already exist.
 */
using System;
using System.Collections;
using System.Reflection;
using System.IO;
using System.Text;
using System.Resources;
using System.Collections.Generic;
using System.IO.Compression;

using SelsaRen.Common.Misc;

namespace SelsaRen.Diff.Engine.Package
{
    public class Solution
    {
        #region Constants
        /// <summary>
        /// Message formats for the wrapping ApplicationException; {0} is the resource key or the
        /// file name.
        /// </summary>
        const string ErrorExtractResources = "Error extracting resource: {0}";
        const string ErrorSavingResources = "Error on saving resource: {0}";

        /// <summary>
        /// Prefix of every embedded resource name; the full name is prefix, dot and key, e.g.
        /// "SelsaRen.Diff.Resources.Package.solution_sln".
        /// </summary>
        const string RS_NAMESPACE = "SelsaRen.Diff.Resources.Package";

        const string RS_SOLUTION = "solution_sln";
        const string RS_PROJECT = "project_csproj";
        const string RS_MANIFEST = "app_exe_manifest";

        /// <summary>
        /// Copied byte for byte into the project folder as &lt;name&gt;.com.
        /// </summary>
        const string RSCLI = "cli_com";
        const string RSDAT = "script_dat";

        /// <summary>
        /// Resource keys double as output file names: every "_" becomes ".", so "AssemblyInfo_cs"
        /// is saved as "AssemblyInfo.cs".
        /// </summary>
        const string RSFILE1 = "AssemblyInfo_cs";
        const string RSFILE2 = "DatabaseInfo_cs";
        const string RSFILE4 = "PackageOptions_cs";
        const string RSFILE5 = "PackageOptions_resx";

        const string RSFILE8 = "About_cs";
        const string RSFILE9 = "About_resx";

        const string MAIN_FORM_FILE = "Main_cs";
        const string MAIN_FORM_RESX_FILE = "Main_resx";
        const string METRO_MESSAGE_BOX_FILE = "MetroMessages_cs";
        const string METRO_MESSAGE_BOX_RESX_FILE = "MetroMessages_resx";
        const string METRO_PROGRESS_BAR = "MetroProgressBar_cs";
        const string METRO_PROGRESS_BAR_RESX = "MetroProgressBar_resx";


        const string RSFILE12 = "OutputHelper_cs";
        const string RSFILE13 = "ProgressDialog_cs";
        const string RSFILE14 = "ProgressDialog_resx";
        const string RSFILE15 = "ProgressEventArgs_cs";
        const string RSRESOURCEHELPER = "Options_cs";
        /// <summary>
        /// Two variants of the same file; only one is written, chosen by m_isExe, and the
        /// "CsProject" or "NetExe" tag is stripped, so either one is saved as "ScriptExecutor.cs".
        /// </summary>
        const string RSFILE17a = "ScriptExecutorCsProject_cs";
        const string RSFILE17b = "ScriptExecutorNetExe_cs";
        const string RSFILE18 = "Startup_cs";
        const string RSFILE19 = "SqlBatchParserEx_cs";

        const string RSFILE20 = "ErrorList_cs";
        const string RSFILE21 = "ErrorList_resx";

        const string RSFILE22 = "Logger_cs";

        /// <summary>
        /// Inserted at {%#ISZIPUSING%} only when NetCompression is on; otherwise that placeholder
        /// becomes empty.
        /// </summary>
        const string ZIPUSING =
            "using System.IO.Compression;\r\n" +
            "using System.Windows.Forms;";

        /// <summary>
        /// Entry-point type passed to CompileAssembly; it matches the "SelsaRen.Package" namespace
        /// substituted into the templates.
        /// </summary>
        const string MAIN_CLASS = "SelsaRen.Package.Startup";
        #endregion

        #region Fields

        string m_name = "SQLPackage";
        /// <summary>
        /// Starts as the working directory at construction; the constructor does not set it, and
        /// Save falls back to "." if it has been set empty.
        /// </summary>
        string m_path = Environment.CurrentDirectory;
        string m_pathSql = string.Empty;
        /// <summary>
        /// True writes a project under m_path for the user; false writes under TempPath and records
        /// files for Compile.
        /// </summary>
        bool m_isProject = true;

        bool m_isExe;
        CoreProject m_proj;

        /// <summary>
        /// Set by Save and read by Compile; while still empty, Compile's File.Exists checks skip
        /// the copies.
        /// </summary>
        string m_datFile = string.Empty;
        string m_manifestFile = string.Empty;
        string m_comFile = string.Empty;

        /// <summary>
        /// Filled only when m_isProject is false and cleared at the start of each Save; resource
        /// entries are "file,logicalName" pairs.
        /// </summary>
        readonly List<string> m_sourceFiles = new List<string>();
        readonly List<string> m_resourceFiles = new List<string>();
        #endregion

        #region Constructor
        public Solution(string name, string pathSql, bool isProject, CoreProject proj, bool isExe)
        {
            m_name = name;
            m_pathSql = pathSql;

            m_isProject = isProject;
            m_proj = proj;
            m_isExe = isExe;
        }
        #endregion

        #region Properties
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
        /// Recomputed on each read, e.g.
        /// LocalApplicationData\SelsaRen\&lt;ProductName&gt;\solution_temp_directory; Compile
        /// deletes this whole tree when asked to remove sources.
        /// </summary>
        static string TempPath
        {
            get
            {
                string sPath =
                    Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
                string suffix = string.Format("SelsaRen\\{0}",
                    ProductInfo.Instance.ProductName);
                string path = System.IO.Path.Combine(sPath, suffix);
                path = System.IO.Path.Combine(path, "solution_temp_directory");
                return path;
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Returns true when none of the checked files exist; otherwise it returns false and
        /// fileList holds one existing path per line. Paths are derived from netName, not from
        /// Path: for "C:\out\Pkg.sln" the folder is "C:\out\Pkg\", giving "C:\out\Pkg.sln",
        /// "C:\out\Pkg\Pkg.csproj", "C:\out\Pkg\Pkg.com" and so on.
        /// </summary>
        public bool TestForOverwrite(out string fileList, string netName)
        {
            bool result = true;
            List<string> files = new List<string>();
            string tmp;

            string dir = System.IO.Path.GetDirectoryName(netName);

            tmp = netName;
            files.Add(tmp);

            // A bare name has no directory part, so "Pkg" is checked as ".\Pkg\Pkg.csproj"
            // relative to the working directory.
            if (string.IsNullOrEmpty(dir))
            {
                dir = ".";
            }

            dir = dir + "\\" + System.IO.Path.GetFileNameWithoutExtension(netName) + "\\";

            tmp = dir + System.IO.Path.GetFileNameWithoutExtension(netName) + ".csproj";
            files.Add(tmp);

            tmp = dir + System.IO.Path.GetFileNameWithoutExtension(netName) + ".com";
            files.Add(tmp);

            tmp = dir + System.IO.Path.GetFileNameWithoutExtension(netName) + ".dat";
            files.Add(tmp);

            tmp = dir + System.IO.Path.GetFileNameWithoutExtension(netName) + ".exe.manifest";
            files.Add(tmp);

            tmp = dir + RSFILE1.Replace("_", ".");
            files.Add(tmp);

            tmp = dir + RSFILE2.Replace("_", ".");
            files.Add(tmp);

            tmp = dir + RSFILE4.Replace("_", ".");
            files.Add(tmp);

            tmp = dir + RSFILE5.Replace("_", ".");
            files.Add(tmp);

            tmp = dir + RSFILE8.Replace("_", ".");
            files.Add(tmp);

            tmp = dir + RSFILE9.Replace("_", ".");
            files.Add(tmp);

            tmp = dir + MAIN_FORM_FILE.Replace("_", ".");
            files.Add(tmp);

            tmp = dir + MAIN_FORM_RESX_FILE.Replace("_", ".");
            files.Add(tmp);

            tmp = dir + METRO_MESSAGE_BOX_FILE.Replace("_", ".");
            files.Add(tmp);

            tmp = dir + METRO_MESSAGE_BOX_RESX_FILE.Replace("_", ".");
            files.Add(tmp);

            tmp = dir + RSFILE12.Replace("_", ".");
            files.Add(tmp);

            tmp = dir + RSFILE13.Replace("_", ".");
            files.Add(tmp);

            tmp = dir + RSFILE14.Replace("_", ".");
            files.Add(tmp);

            tmp = dir + RSFILE15.Replace("_", ".");
            files.Add(tmp);

            tmp = dir + RSRESOURCEHELPER.Replace("_", ".");
            files.Add(tmp);

            // Applies the same renaming as CreateSourceFile, so the name checked is the name Save
            // writes.
            if (m_isExe)
            {
                tmp = dir + RSFILE17b.Replace("_", ".").Replace("NetExe", "");
            }
            else
            {
                tmp = dir + RSFILE17a.Replace("_", ".").Replace("CsProject", "");
            }

            files.Add(tmp);

            tmp = dir + RSFILE18.Replace("_", ".");
            files.Add(tmp);

            StringBuilder sb = new StringBuilder();

            // No early exit: every file is tested, so the list reports all the existing ones.
            foreach (string s in files)
            {
                if (File.Exists(s))
                {
                    result = false;
                    sb.AppendLine(s);
                }
            }

            fileList = sb.ToString();
            return result;
        }

        /// <summary>
        /// Writes the solution file into the base folder, then everything else into a subfolder
        /// named after the package. It also records the .com, .dat and manifest paths and, in
        /// non-project mode, the source and resource lists that Compile reads.
        /// </summary>
        public void Save()
        {
            if (string.IsNullOrEmpty(m_path))
            {
                m_path = ".";
            }

            StringBuilder sb = new StringBuilder();
            m_sourceFiles.Clear();
            m_resourceFiles.Clear();

            // save solution file

            string path = m_path;

            // In non-project mode the build happens in the temporary folder instead of m_path.
            if (!m_isProject)
            {
                path = TempPath;
            }

            // 260 characters is the classic Windows path limit; the check runs before anything is
            // written, so an over-long name fails early.
            if ((path + m_name + ".sln").Length >= 260)
            {
                // this file will be to long, show exception
                throw new PathTooLongException();
            }

            // FOLDER and NAME both take the package name, so the project folder matches the one
            // created below.
            sb.Append(ExtractFromResources(RS_NAMESPACE, RS_SOLUTION));
            sb.Replace("{%#SOLUTION_FORMAT_VERSION%}", m_proj.Options.Package.SolutionFormatVersion);
            sb.Replace("{%#SOLUTION_VS_VERSION%}", m_proj.Options.Package.SolutionVSVersion);

            sb.Replace("{%#FOLDER%}", m_name);
            sb.Replace("{%#NAME%}", m_name);

            if (!Directory.Exists(path))
            {
                Directory.CreateDirectory(path);
            }

            SaveFile(path, m_name + ".sln", sb.ToString());
            // Clears the builder so it can be reused for the project template.
            sb.Length = 0;

            // save project file

            path = path + "\\" + m_name;
            // trim point at the end of path, file name can be with zero
            // length at the end
            path = path.TrimEnd('.');

            if (!Directory.Exists(path))
            {
                Directory.CreateDirectory(path);
            }

            sb.Append(ExtractFromResources(RS_NAMESPACE, RS_PROJECT));
            // The option value replaces the whole attribute, including its name, not only the
            // version inside it.
            sb.Replace("ToolsVersion=\"{%#TOOLS_VERSION%}\"", m_proj.Options.Package.ToolsVersion);
            sb.Replace("{%#NAME%}", m_name);
            sb.Replace("{%#NMSPACE%}", "SelsaRen.Package");

            SaveFile(path, m_name + ".csproj", sb.ToString());
            sb.Length = 0;


            // save cli file
            ExtractCom(RS_NAMESPACE, RSCLI, path + "\\" + m_name + ".com");
            // Recorded after extraction so that Compile can copy the file next to the executable.
            m_comFile = path + "\\" + m_name + ".com";

            // extract dat file
            m_datFile = path + "\\" + m_name + ".dat";
            // The path is recorded even though SaveScript writes nothing when PathSql is empty;
            // Compile checks File.Exists before copying it.
            SaveScript(path + "\\" + m_name + ".dat");

            // save manifest file
            CreateAppManifestFile(RS_MANIFEST, m_name + ".exe.manifest", path);
            m_manifestFile = path + "\\" + m_name + ".exe.manifest";


            // save source files

            CreateSourceFile(RSFILE1, path);
            CreateSourceFile(RSFILE2, path);
            CreateSourceFile(RSFILE4, path);

            CreateSourceFile(RSFILE8, path);

            CreateSourceFile(RSFILE12, path);
            CreateSourceFile(RSFILE13, path);
            CreateSourceFile(RSFILE15, path);

            if (m_isExe)
            {
                CreateSourceFile(RSFILE17b, path);
            }
            else
            {
                CreateSourceFile(RSFILE17a, path);
            }

            CreateSourceFile(RSFILE18, path);
            CreateSourceFile(RSFILE19, path);

            CreateSourceFile(RSFILE20, path);
            CreateSourceFile(RSFILE22, path);

            CreateSourceFile(MAIN_FORM_FILE, path);
            CreateSourceFile(METRO_MESSAGE_BOX_FILE, path);
            CreateSourceFile(METRO_PROGRESS_BAR, path);

            CreateSourceFile(RSRESOURCEHELPER, path);

            // Non-project mode embeds the script as a resource, e.g. for name "Pkg" the entry is
            // "...\Pkg\Pkg.dat,SelsaRen.Package.Pkg.dat".
            if (!m_isProject)
            {
                string nfo = path + "\\" + m_name + ".dat" + ",SelsaRen.Package." + m_name + ".dat";
                m_resourceFiles.Add(nfo);
            }

            // create resource file
            CreateResourceFile(RSFILE5, path);

            CreateResourceFile(RSFILE9, path);

            CreateResourceFile(RSFILE21, path);

            CreateResourceFile(MAIN_FORM_RESX_FILE, path);
            CreateResourceFile(METRO_MESSAGE_BOX_RESX_FILE, path);

            CreateResourceFile(RSFILE14, path);
            CreateResourceFile(METRO_PROGRESS_BAR_RESX, path);
        }

        /// <summary>
        /// Compiles result files, if any
        /// </summary>
        public void Compile(bool isRemoveSource, string netExeName)
        {
            string[] fileSource = m_sourceFiles.ToArray();
            string[] fileRes = m_resourceFiles.ToArray();
            // Framework assemblies referenced when compiling the generated Windows Forms
            // application.
            string[] libs = { "System.dll", "System.Data.dll", "System.Drawing.dll", "System.Windows.Forms.dll", "System.XML.dll" };
            string exeFilePath = System.IO.Path.GetDirectoryName(netExeName);

            // A bare executable name has no directory, so the side files are copied into the
            // working directory.
            if (string.IsNullOrEmpty(exeFilePath))
            {
                exeFilePath = Environment.CurrentDirectory;
            }

            // Each optional side file is copied next to the executable, overwriting an existing
            // copy, and only if Save actually produced it.
            if (m_proj.Options.Package.CopyDatFile && File.Exists(m_datFile))
            {
                File.Copy(m_datFile, exeFilePath + "\\" + System.IO.Path.GetFileName(m_datFile), true);
            }

            if (m_proj.Options.Package.CopyComFile && File.Exists(m_comFile))
            {
                File.Copy(m_comFile, exeFilePath + "\\" + System.IO.Path.GetFileName(m_comFile), true);
            }

            if (m_proj.Options.Package.CopyManifestFile && File.Exists(m_manifestFile))
            {
                File.Copy(m_manifestFile, exeFilePath + "\\" + System.IO.Path.GetFileName(m_manifestFile), true);
            }

            // In project mode Save records no files, so both arrays passed here are empty.
            SelsaRen.Diff.Engine.Package.Compile.CompileAssembly(fileSource, fileRes, libs, MAIN_CLASS, netExeName, m_manifestFile, m_datFile, true, "/target:winexe");

            // Deletes the whole TempPath tree, which is where non-project Save writes.
            if (isRemoveSource)
            {
                // delete all temp files
                Solution.RmDir(TempPath);
            }
        }
        #endregion

        #region Utility functions
        /// <summary>
        /// Reads an embedded template as text; any failure, including a missing resource
        /// (GetManifestResourceStream returns null), is rethrown as ApplicationException naming the
        /// key.
        /// </summary>
        static string ExtractFromResources(string nameSpace, string resourceName)
        {
            string toReturn;

            try
            {
                Assembly asm = Assembly.GetExecutingAssembly();
                Stream stream = asm.GetManifestResourceStream(nameSpace + "." + resourceName);
                StreamReader reader = new StreamReader(stream);

                toReturn = reader.ReadToEnd();
                reader.Close();
                stream.Close();
            }
            catch (Exception e)
            {
                throw new ApplicationException(
                    string.Format(ErrorExtractResources, resourceName), e);
            }

            return toReturn;
        }

        /// <summary>
        /// Copies exactly stream.Length bytes, one at a time, to a new or truncated file.
        /// PathTooLongException passes through unwrapped so callers see it as they would from
        /// Save's own check; other errors are wrapped.
        /// </summary>
        static void ExtractCom(string nameSpace, string resourceName, string filename)
        {
            try
            {
                Assembly asm = Assembly.GetExecutingAssembly();
                Stream stream = asm.GetManifestResourceStream(nameSpace + "." + resourceName);
                BinaryReader reader = new BinaryReader(stream);
                FileStream fileStream = File.Create(filename);

                BinaryWriter writer = new BinaryWriter(fileStream);

                for (int i = 0; i < stream.Length; i++)
                {
                    byte by = reader.ReadByte();
                    writer.Write(by);
                }

                writer.Close();
                fileStream.Close();
                reader.Close();
                stream.Close();
            }
            catch (PathTooLongException)
            {
                throw;
            }
            catch (Exception e)
            {
                throw new ApplicationException(
                    string.Format(ErrorExtractResources, resourceName), e);
            }
        }

        /// <summary>
        /// Overwrites any existing file, and WriteLine adds a newline after the body.
        /// </summary>
        static void SaveFile(string path, string name, string body)
        {
            try
            {
                using (StreamWriter writer = new StreamWriter(path + "\\" + name))
                {
                    writer.WriteLine(body);
                    writer.Flush();
                    writer.Close();
                }
            }
            catch (PathTooLongException)
            {
                throw;
            }
            catch (Exception e)
            {
                throw new ApplicationException(
                    string.Format(ErrorSavingResources, name), e);
            }
        }

        /// <summary>
        /// Best-effort recursive delete: file failures are swallowed, so a locked file stays behind
        /// and the final non-recursive Directory.Delete then fails silently too.
        /// </summary>
        static void RmDir(string path)
        {
            foreach (string s in Directory.GetFiles(path))
            {
                try
                {
                    File.Delete(s);
                }
                catch
                {
                }
            }

            foreach (string s in Directory.GetDirectories(path))
            {
                Solution.RmDir(s);
            }

            try
            {
                Directory.Delete(path);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Turns a .resx into a binary .resources file beside it, e.g. "About.resx" to
        /// "About.resources", which is the file named in m_resourceFiles.
        /// </summary>
        static void ConvertResource(string file)
        {
            ResXResourceReader reader = new ResXResourceReader(file);
            IResourceWriter writer = new ResourceWriter(file.Replace(".resx", ".resources"));

            foreach (DictionaryEntry de in reader)
            {
                writer.AddResource(de.Key.ToString(), de.Value);
            }

            writer.Close();
            reader.Close();
        }

        /// <summary>
        /// Replaces every known placeholder in the template; a template that lacks a given
        /// placeholder is unaffected, because Replace of absent text does nothing.
        /// </summary>
        void CreateSourceFile(string resname, string path)
        {
            string s = resname;
            StringBuilder sb = new StringBuilder(Solution.ExtractFromResources(Solution.RS_NAMESPACE, s));
            sb.Replace("{%#NAME%}", m_name);
            sb.Replace("{%#NAMESPACE%}", "SelsaRen.Package");

            sb.Replace("{%#APP_NAME%}", ProductInfo.Instance.ProductName);
            sb.Replace("{%#APP_VERSION%}", ProductInfo.Instance.FormatVersion);
            // Uses the current culture's format, so the stamped date text depends on the machine
            // generating the package.
            sb.Replace("{%#GENERATE_DATE%}", DateTime.Now.ToString());

            // The dat-check snippet is inserted only when building in the temporary folder with
            // CopyDatFile on, with the .dat file name substituted into it.
            if (!m_isProject && m_proj.Options.Package.CopyDatFile)
            {
                string tmp = Solution.ExtractFromResources(Solution.RS_NAMESPACE, "CheckForDatFile")
                    .Replace("{%DATNAME%}", m_name + ".dat");

                sb.Replace("{%DATCHECK%}", tmp);
            }
            else
            {
                sb.Replace("{%DATCHECK%}", string.Empty);
            }

            // The compressed-script snippet is chosen this way: CopyDatFile off uses variant 2;
            // CopyDatFile on in non-project mode uses variant 3; CopyDatFile on in project mode
            // keeps the default variant.
            if (m_proj.Options.Package.NetCompression)
            {
                string tmp = ExtractFromResources(RS_NAMESPACE, "ScriptNameCompessedImplementation");

                if (m_proj.Options.Package.CopyDatFile)
                {
                    if (!m_isProject)
                    {
                        tmp = ExtractFromResources(RS_NAMESPACE, "ScriptNameCompessedImplementation3");
                    }
                }
                else
                {
                    tmp = ExtractFromResources(RS_NAMESPACE, "ScriptNameCompessedImplementation2");
                }

                sb.Replace("{%#ISZIPSOURCE%}", tmp);
                sb.Replace("{%#ISZIPUSING%}", Solution.ZIPUSING);
            }
            else
            {
                sb.Replace("{%#ISZIPSOURCE%}", string.Empty);
                sb.Replace("{%#ISZIPUSING%}", string.Empty);
            }

            sb.Replace("{%#DEFAULTDB%}", m_proj.Options.Package.PackDefaultDb);
            sb.Replace("{%#ISDEFAULTDB%}", m_proj.Options.Package.PackIsDefaultDb ? "true" : "false");

            // TagsHelper is a shared instance; these fields must be set before GetName builds the
            // application name, and they stay set afterwards.
            UI.TagsHelper.Instance.Template = m_proj.Options.Package.PackageAppName;

            UI.TagsHelper.Instance.Server = m_proj.SourceDatabase.DatabaseInfo.ServerName;
            UI.TagsHelper.Instance.Server2 = m_proj.DestinationDatabase.DatabaseInfo.ServerName;
            UI.TagsHelper.Instance.Database = m_proj.SourceDatabase.DatabaseInfo.DatabaseName;
            UI.TagsHelper.Instance.Database2 = m_proj.DestinationDatabase.DatabaseInfo.DatabaseName;

            sb.Replace("{%#APPNAME%}", UI.TagsHelper.Instance.GetName());
            sb.Replace("{%#AUTHOR%}", m_proj.Options.Package.Author);
            // Any "(c)" in the company text becomes "©".
            sb.Replace("{%#COPYRIGHT%}", m_proj.Options.Package.Company.Replace("(c)", "©"));
            sb.Replace("{%#LEGAL%}", m_proj.Options.Package.Legal);
            sb.Replace("{%#COMMENTS%}", m_proj.Options.Package.Comments);

            sb.Replace("{%#ISAPPNAME%}", m_proj.Options.Package.UsePackageAppName ? "true" : "false");
            sb.Replace("{%#ISAUTHOR%}", m_proj.Options.Package.UseAuthor ? "true" : "false");
            sb.Replace("{%#ISCOPYRIGHT%}", m_proj.Options.Package.UseCompany ? "true" : "false");
            sb.Replace("{%#ISLEGAL%}", m_proj.Options.Package.UseLegal ? "true" : "false");
            sb.Replace("{%#ISCOMMENTS%}", m_proj.Options.Package.UseComments ? "true" : "false");

            sb.Replace("{%#COMPRESSION%}", m_proj.Options.Package.NetCompression ? "true" : "false");

            // Defaults map to Ask; a value of 1 gives Abort and 2 gives Ignore. If the cast
            // throws, or the value is outside 1 to 3, the default "ErrorHandling.Ask" stays.
            int transIndex = 3;
            string transValue = "ErrorHandling.Ask";

            // for safety, in case options changed to unexpected state
            try
            {
                transIndex = (int)m_proj.Options.Package.PackTransaction;
            }
            catch
            {
            }

            if (transIndex == 1)
            {
                transValue = "ErrorHandling.Abort";
            }
            else if (transIndex == 2)
            {
                transValue = "ErrorHandling.Ignore";
            }
            else if (transIndex == 3)
            {
                transValue = "ErrorHandling.Ask";
            }

            sb.Replace("{%#TRANSACTION%}", transValue);

            // Done after substitution, so it changes only the output file name and not the
            // template that was read.
            if (resname.Contains("CsProject"))
            {
                resname = resname.Replace("CsProject", "");
            }
            else if (resname.Contains("NetExe"))
            {
                resname = resname.Replace("NetExe", "");
            }

            sb.Replace("{%#LOGGING_LEVEL%}", m_proj.Options.Package.UseLogging ? "LoggingLevel.All" : "LoggingLevel.NoLogging");
            // Wrapped as a C# verbatim literal, so backslashes in the directory need no escaping
            // in the generated code.
            sb.Replace("{%#LOGGING_DIR%}", "@\"" + m_proj.Options.Package.LoggingDirectory + "\"");

            SaveFile(path, resname.Replace("_", "."), sb.ToString());

            // Only non-project mode records the file for Compile.
            if (!m_isProject)
            {
                m_sourceFiles.Add(path + "\\" + resname.Replace("_", "."));
            }

            sb = null;
        }

        /// <summary>
        /// Saves the resx template as it is; in non-project mode it also records the resource as
        /// "path\X.resources,SelsaRen.Package.X.resources" and converts it.
        /// </summary>
        void CreateResourceFile(string resname, string path)
        {
            StringBuilder sb = new StringBuilder(Solution.ExtractFromResources(Solution.RS_NAMESPACE, resname));
            SaveFile(path, resname.Replace("_", "."), sb.ToString());
            sb.Length = 0;

            if (!m_isProject)
            {
                // "About_resx" becomes "About.resources" with the logical name
                // "SelsaRen.Package.About.resources".
                string tmp = path + "\\" + resname.Replace("_resx", ".resources") + ",SelsaRen.Package." +
                    resname.Replace("_resx", ".resources");
                m_resourceFiles.Add(tmp);
                ConvertResource(path + "\\" + resname.Replace("_", "."));
            }
        }

        /// <summary>
        /// The NAME placeholder gets the file name without ".exe.manifest", e.g. "Pkg.exe.manifest"
        /// gives "Pkg".
        /// </summary>
        void CreateAppManifestFile(string resname, string filename, string path)
        {
            StringBuilder sb = new StringBuilder(Solution.ExtractFromResources(Solution.RS_NAMESPACE, resname));
            sb.Replace("{%#NAME%}", filename.Replace(".exe.manifest", ""));
            SaveFile(path, filename, sb.ToString());
            sb.Length = 0;
        }

        /// <summary>
        /// Does nothing when PathSql is empty; otherwise it copies the script as it is, or
        /// compresses it when NetCompression is on.
        /// </summary>
        void SaveScript(string pathToScript)
        {
            if (!string.IsNullOrEmpty(m_pathSql))
            {
                if (m_proj.Options.Package.NetCompression)
                {
                    // Deleted first because each block below is appended to the file.
                    if (File.Exists(pathToScript))
                    {
                        File.Delete(pathToScript);
                    }

                    using (StreamReader reader = new StreamReader(m_pathSql))
                    {
                        // Each block of up to 32768 characters is gzipped on its own and written
                        // as one base64 line, so the .dat holds one line per block that decodes by
                        // itself. For example, a 70000-character script gives three lines of
                        // 32768, 32768 and 4464 characters before compression.
                        while (!reader.EndOfStream)
                        {
                            char[] chr = new char[32768];
                            int blockLen = reader.ReadBlock(chr, 0, 32768);

                            byte[] bBuffer = Encoding.UTF8.GetBytes(chr, 0, blockLen);

                            MemoryStream ms = new MemoryStream();
                            GZipStream gs = new GZipStream(ms, CompressionMode.Compress);
                            gs.Write(bBuffer, 0, bBuffer.Length);
                            gs.Flush();
                            // The gzip stream must be closed before ToArray so that its final data
                            // is in the memory stream.
                            gs.Close();

                            byte[] bCompressed = ms.ToArray();
                            string sCompressed = Convert.ToBase64String(bCompressed);

                            // Reopened in append mode for each block, which adds one line after
                            // the earlier ones.
                            using (StreamWriter writer = new StreamWriter(pathToScript, true))
                            {
                                writer.WriteLine(sCompressed);
                            }
                        }
                    }
                }
                else
                {
                    try
                    {
                        // Without compression the script is copied as it is, overwriting any
                        // earlier .dat.
                        File.Copy(m_pathSql, pathToScript, true);
                    }
                    catch (PathTooLongException)
                    {
                        throw;
                    }
                    catch (Exception e)
                    {
                        throw new ApplicationException(e.Message, e);
                    }
                }
            }
        }
        #endregion
    }
}
