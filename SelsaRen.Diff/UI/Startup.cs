/*
 * Process entry point that chooses between the windowed application and the command-line
 * processor. The static constructor deletes a leftover assembly file and registers assembly
 * resolution before Main runs. Main wires up exception handlers, logging and the updater options
 * file, then scans the arguments to set GUI or CLI mode. After creating the root project and
 * checking prerequisites, it either runs the main form or hands the arguments to DiffCliProcessor.
 * CoreProject.IsGuiMode is the shared switch: CheckPrerequisites, CheckFolderWriteable and
 * DisplayException all branch on it, so it must be settled before they run.
 */
using SelsaRen.Common.Logging;
using SelsaRen.Common.Misc;
using SelsaRen.Common.UI;
using SelsaRen.Common.UI.Classes;
using SelsaRen.Common.UI.Forms;
using SelsaRen.Diff.Cli;
using SelsaRen.Diff.Engine;
using SelsaRen.Diff.Engine.Datasources;
using SelsaRen.Diff.Engine.Options;
using SelsaRen.Diff.Engine.SourceControls;
using SelsaRen.Diff.Properties;
using SelsaRen.Diff.UI.Forms;

using Microsoft.Win32;

using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;

namespace SelsaRen.Diff.UI
{
	/// <summary>
	/// Entry point of the application
	/// </summary>
	class Startup
    {
        #region Fields

        /// <summary>
        /// Created and held by StartGUI for the life of the process.
        /// </summary>
        private static Mutex mut;

        /// <summary>
        /// Load project on startup
        /// </summary>
        public static string ProjectOnLoad = string.Empty;

        /// <summary>
        /// Start application in GUI mode without comparison wizard
        /// </summary>
        public static bool NoComparisonWizard = false;

        /// <summary>
        /// Current project is temp project
        /// </summary>
        public static bool IsTempProject = false;

        /// <summary>
        /// Set only in CLI mode. DisplayException checks it for null so that errors raised before
        /// it exists still reach the error log file.
        /// </summary>
        private static DiffCliProcessor cli;

        #endregion Fields

        #region Constructors

        static Startup()
		{
            //This assembly is no longer needed (use for backwards compatibility with older versions)
            try
            {
                // Any failure, such as the file being absent or locked, is swallowed so startup
                // continues.
                File.Delete(
                    Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "SelsaRen.BackupCore.dll"));
            }
            catch { }

            BackupDatasource.SetupAssemblyResolver();
			// The handler looks for a requested assembly in the executable's folder first, then in
			// the add-in subfolders.
			AppDomain.CurrentDomain.AssemblyResolve += CurrentDomain_AssemblyResolve;	
		}

        #endregion Constructors

        #region Methods

        /// <summary>
        /// Application entry point
        /// </summary>
        /// <param name="args">GUI or CLI parameters</param>
		[STAThread]
		static int Main(string[] args)
		{
			Application.EnableVisualStyles();

			Application.ThreadException += Application_ThreadException;
			AppDomain.CurrentDomain.UnhandledException += CurrentDomain_UnhandledException;
			AppDomain.CurrentDomain.AssemblyResolve += CurrentDomain_AssemblyResolve;
            BackupDatasource.ConfigureActivation();
            InitUpdaterOptions();
            SelsaRen.Common.SourceControl.ProductInfoInternal.ProductName = ProductInfo.Instance.ProductName;

			// determine mode
			CoreProject.IsGuiMode = true;

            // logging
            AppLog.Logging = true;

            Logger.Level = LoggingLevel.Error;

            // Logs go under the temporary path. Folder creation failures from IO or access errors
            // are ignored, and logging then depends on the Logger's own handling.
            Logger.LogFolder = Path.Combine(Core.TemporaryPath, "Log");
            try
            {
                if (!Directory.Exists(Logger.LogFolder))
                {
                    Directory.CreateDirectory(Logger.LogFolder);
                }
            }
            catch (IOException) { }
            catch (UnauthorizedAccessException) { }

            // Spaces are stripped from the product name. For example, "A B Tool" gives
            // "ABTool.log".
            Logger.LogFileName = "" + SelsaRen.Common.Misc.ProductInfo.Instance.ProductName.Replace(" ", "") + ".log";

            Logger.Info("> > > > > > > > Application started  < < < < < < < <");

            // Each argument is classified on its own. The logging switch raises the log level
            // without changing mode. An existing file path not starting with "/" becomes
            // ProjectOnLoad; if there are several, the last one wins. The two GUI switches set
            // flags. Any other argument, such as an unknown switch or a path that does not exist,
            // switches to CLI mode. For example, "/gui_no_compwizard" keeps GUI mode, but "x.file"
            // that does not exist selects CLI.
            foreach (var arg in args)
            {
	            // logging console switch
	            if (DiffCliProcessor.LoggingMode.HasNameAs(arg))
	            {
                    AppLog.Logging = true;

                    // log everything in CLI
		            Logger.Level = LoggingLevel.ErrorAndDebugging;

                    LogHelper.LogSystemInfo();

					continue;
	            }

				// other switches will be ignored by GUI mode

				// first one in GUI is project
				if (!arg.StartsWith("/", StringComparison.OrdinalIgnoreCase) && File.Exists(arg))
				{
					ProjectOnLoad = arg;
				}
	            else if (string.Compare(arg, "/gui_no_compwizard", StringComparison.OrdinalIgnoreCase) == 0)
	            {
		            NoComparisonWizard = true;
	            }
                else if (string.Compare(arg, "/tempproj", StringComparison.OrdinalIgnoreCase) == 0)
                {
                    IsTempProject = true;
                }
                else
                {
                    Commons.ApplicationKind = ApplicationKind.CLI;
                    CoreProject.IsGuiMode = false;
                }
            }

            // The prerequisite checks receive the mode decided by the loop, so their messages go
            // to a dialog or to the console.
            Prerequisite.IsGUIMode = CoreProject.IsGuiMode;

			if (!CoreProject.IsGuiMode)
			{
                LogHostInfoOnStartup(false);

				// prepare console
				ComConsole.InitializeConsoleMode(args);
			}

			Commons.RootDiffProject = Commons.CreateProject();

            // do that after project is created - when we know if we are in CLI or not
            if (CoreProject.IsGuiMode)
            {
                // A non-zero result (1) ends the process before the source control setup or the
                // GUI starts.
                var result = CheckPrerequisites();
                if (result != 0)
                {
                    return result;
                }
            }

			_ = Commons.RootDiffProject;
            
            SrcControl.CleanupZombies();
            SrcControl.Init();

			// The GUI path returns 0 once the main form closes, whatever happened inside it.
			if (CoreProject.IsGuiMode)
			{
                Commons.ApplicationKind = ApplicationKind.Standalone;
				StartGUI();
				return 0;
			}

            // initialize defaults for cli
            GuiOptions.Instance.SetDefaults();

            cli = new DiffCliProcessor();

			// CLI use requires the pro edition and exits with code 11 otherwise, before any
			// prerequisite check.
			if (!Core.IsProVersion)
			{
				cli.WriteLine(strings.CliNotSupportedInStandard);

				return 11;
			}

            var res = CheckPrerequisites();
            if (res != 0)
            {
                return res;
            }

			// The finally block restores the console even when Process throws. The exception still
			// propagates to the unhandled-exception handler.
			try
			{
				return cli.Process(args);
			}
			finally
			{
				if (!CoreProject.IsGuiMode)
				{
					ComConsole.UninitializeConsoleMode();
				}
			}
		}

        /// <summary>
        /// Get subfolder of the app data folder where application is saving its configuration
        /// </summary>
        /// <returns>Application folder name</returns>
        private static string GetAppFolderName()
        {
            return Application.ProductName;
        }

        /// <summary>
        /// Assembly solver (GIT, HG, P4, SVN, TFS)
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args">Load assembly</param>
        /// <returns>Assembly</returns>
        private static Assembly CurrentDomain_AssemblyResolve(object sender, ResolveEventArgs args)
		{
			string baseDir = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
			string assemblyName = new AssemblyName(args.Name).Name;
			string dllPath = Path.Combine(baseDir, assemblyName + ".dll");

			if (!File.Exists(dllPath)) // If we can't find the file, look in the Addins folder
			{
                // Probed in list order under <exe folder>\Addins. The two folders with an x64 or
                // x86 subfolder chosen by process bitness come last. The first existing file wins.
                List<string> addinPaths = new List<string>
                {
                    "Git", "Mercurial", "Perforce", "SCLoader", "TFS"
                };


                addinPaths.Add(@"Subversion\" + (Environment.Is64BitProcess ? "x64" : "x86"));
                addinPaths.Add(@"Perforce\" + (Environment.Is64BitProcess ? "x64" : "x86"));

                foreach (var addinPath in addinPaths)
				{
					dllPath = Path.Combine(Path.Combine(baseDir, "Addins", addinPath),
						assemblyName + ".dll");

					if (File.Exists(dllPath))
					{
						return Assembly.LoadFrom(dllPath);
					}
				}

                // Returning null lets the runtime report the load failure normally.
                return null;
			}

			return Assembly.LoadFrom(dllPath);
		}

        /// <summary>
        /// Unhandled exception
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Unhandled exception object derived from Exception type</param>
		private static void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
		{
            Exception ex = e.ExceptionObject as Exception;
            
            // A thrown object that is not an Exception is shown only in GUI mode. In CLI mode
            // nothing is reported.
            if(ex == null)
            {
                if(CoreProject.IsGuiMode)
                {
                    MetroMessage.Warning(null, e.ExceptionObject.ToString(), MessageBoxButtons.OK);
                }
            }
            else
            {
                DisplayException(ex);
            }
        }

        /// <summary>
        /// Check prerequisites
        /// </summary>
        /// <returns>Check result</returns>
        private static int CheckPrerequisites()
        {
            var curDir = Options.GetDefaultWorkingDirectory();

            // The && short-circuits, so the prerequisite message check runs only when the working
            // directory is writeable. The return value is 0 when both checks pass and 1 otherwise.
            if (CheckFolderWriteable(curDir)
                && Prerequisite.CheckPreReqsMessage(true, true))
            {
                return 0;
            }

            return 1;
        }

        /// <summary>
        /// Check is folder writeable
        /// </summary>
        /// <param name="path">Directory path</param>
        /// <returns>true if folder is writeable, otherwise false</returns>
        public static bool CheckFolderWriteable(string path)
        {
            var res = Prerequisite.IsFolderWriteable(path);

            if (!res)
            {
                string msg = "The application's folder is read-only." + Environment.NewLine 
                    + "Please, rerun the application from a writeable folder.";

                // The warning goes to a dialog in GUI mode and to the console in CLI mode. The
                // caller still receives false.
                if (CoreProject.IsGuiMode)
                {
                    MetroMessage.Warning(null, msg, MessageBoxButtons.OK);
                }
                else
                {
                    SelsaRen.Common.Misc.Console.WriteLine(msg);
                }
            }

            return res;
        }

        /// <summary>
        /// Dot Net Framework 3.5 SP1
        /// </summary>
        /// <returns>true if Dot Net Framework 3.5 SP1 is installed, otherwise false</returns>
        private static bool IsFramework35SP1Installed()
        {
            bool result = false;
            using (var npFXKey =
                Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\NET Framework Setup\NDP\"))
            {
                // Only subkeys whose names start with "v" are inspected. A match needs a Version
                // beginning "3.5" and an SP value that is non-empty and not "0". For example,
                // Version "3.5…" with SP "1" gives true, and SP "0" gives false.
                foreach (var skName in npFXKey.GetSubKeyNames())
                {
                    if (skName.StartsWith("v"))
                    {
                        var skey = npFXKey.OpenSubKey(skName);
                        var skeyVal = (string)skey.GetValue("Version", "");
                        var skeySP = skey.GetValue("SP","").ToString();
                        if (!String.IsNullOrEmpty(skeyVal)
                            && skeyVal.StartsWith("3.5")
                            && !String.IsNullOrEmpty(skeySP)
                            && !String.Equals(skeySP, "0")
                            )
                        {
                            result = true;
                            break;
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Windows XP
        /// </summary>
        /// <returns></returns>
        private static bool IsWinXP()
        {
            string ver = Environment.OSVersion.Version.ToString();
            // Compares the string form of the OS version, so major.minor 5.0 or 5.1 counts as XP.
            if (ver.StartsWith("5.1") || ver.StartsWith("5.0"))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Initialize options for updater
        /// </summary>
        private static void InitUpdaterOptions()
        {
            try
            {
                // attempt to create folder for options
                string folderPath = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
                if (!folderPath.EndsWith("\\", StringComparison.OrdinalIgnoreCase))
                {
                    folderPath += "\\";
                }

                // Builds <LocalApplicationData>\SelsaRen\Common\Updater\, creating each level in
                // turn if it is missing.
                folderPath += "SelsaRen".Replace(" ", string.Empty) + "\\";

                if (!Directory.Exists(folderPath))
                {
                    Directory.CreateDirectory(folderPath);
                }

                folderPath += "Common\\";
                if (!Directory.Exists(folderPath))
                {
                    Directory.CreateDirectory(folderPath);
                }

                folderPath += "Updater\\";
                if (!Directory.Exists(folderPath))
                {
                    Directory.CreateDirectory(folderPath);
                }

                // finally create options file

                // determine file path
                var optionsPath = Path.Combine(folderPath, SelsaRen.Common.Misc.ProductInfo.Instance.ProductName + ".options");

                // The file is written only when absent, so an existing options file is never
                // overwritten.
                if (!File.Exists(optionsPath))
                {
                    // write string to file
                    var options = "<?xml version=\"1.0\"?>\r\n"
                    + "<AutoUpdater xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\" xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\">\r\n"
                    + "  <CheckAtStart>true</CheckAtStart>\r\n"
                    + "</AutoUpdater>";

                    File.WriteAllText(optionsPath, options);
                }
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
            }
        }
        
        /// <summary>
        /// Start the GUI
        /// </summary>
        private static void StartGUI()
        {
            Commons.SetTheme();

            mut = new Mutex(true, "AlneTor");
        
	        LogHostInfoOnStartup(true);

            // show nag upon start (in Standard only)
            try
            {
                // When the notice returns false, the method returns without opening the main form,
                // so Main still returns 0.
                var dlg = ActivationUI.ShowTrialNotice(null, Core.DiffActivationManager, null);
                if (!dlg)
                {
                    return;
                }
            }
            catch (System.ArgumentNullException )
            {

                if (IsWinXP())
                {
                    //Windows XP
                    MetroMessage.Warning(null, "This version of OS (" + Environment.OSVersion.Version.ToString() + ") is not supported", MessageBoxButtons.OK);
                    return;
                }
                else if (!IsFramework35SP1Installed())
                {
                    //.Net framework 3.5 SP1
                    MetroMessage.Warning(null, "Microsoft .NET 3.5 SP1 framework was not found. " +
                                                     "Please install the .NET 3.5 SP1 framework before running this application.", MessageBoxButtons.OK);
                    return;
                }
                else
                {
                    throw;
                }
            }

                // Blocks until the main form closes.
                Application.Run(new MainForm());
        }


        /// <summary>
        /// Displays exception based on product mode (GUI/CLI)
        /// </summary>
        /// <param name="e">The exception</param>
        internal static void DisplayException(Exception e)
        {
            // In CLI mode the message goes to the CLI error output, if the processor exists, and
            // to a new log file in the current directory. The stack trace is not written.
            if (!CoreProject.IsGuiMode)
            {
                string msg = e.Message;
                if (cli != null)
                {
                    cli.WriteErrorLine(msg);
                }

                Structure.WriteScript(CLIErrorFilePath, msg);

                return;
            }

            Commons.SetTheme();
            // In GUI mode the theme is applied before the crash dialog is shown.
            ErrorHandlingSupport.HandleCrash(null, e, true, null);
        }

        /// <summary>
        /// CLI error file path
        /// </summary>
        public static string CLIErrorFilePath
        {
            get
            {
                // The path is relative to the current working directory. Minor is padded to two
                // digits and Build to four. For example, version 3.4.12 gives "<entry
                // assembly>_3040012_<yyyyMMddHHmmss>.log".
                return string.Format(@".\{0}_{1}{2}{3}_{4}.log",
                    Assembly.GetEntryAssembly().GetName().Name,
                    ProductInfo.Instance.Version.Major,
                    ProductInfo.Instance.Version.Minor.ToString("00"),
                    ProductInfo.Instance.Version.Build.ToString("0000"),
                    DateTime.Now.ToString("yyyyMMddHHmmss"));
            }
        }

        /// <summary>
        /// Only the exception is used; the other parameters are not read.
        /// </summary>
        internal static void HandleUnknownError(Exception e, string options, string forum, string collationInfo)
        {
            DisplayException(e);
        }

        /// <summary>
        /// On unhandled exceptions
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Unhandled exception object derived from Exception type</param>
        private static void Application_ThreadException(object sender, ThreadExceptionEventArgs e)
        {
            DisplayException(e.Exception);
        }

        private static bool Is64BitProcess
        {
            get
            {
                return (IntPtr.Size == 8);
            }
        }

        /// <summary>
        /// Log host's info
        /// </summary>
	    private static void LogHostInfoOnStartup(bool isGui)
	    {
            // Called once per run: from Main in CLI mode and from StartGUI in GUI mode.
            Logger.Info("Application started (version " + ProductInfo.Instance.Version + ")");

            Logger.Info("OS info:");
		    Logger.Info("\tOS friendly name: {0}", OSFriendlyName());
		    Logger.Info("\tLanguage: {0}", CultureInfo.InstalledUICulture.EnglishName);
		    Logger.Info("\tIs 64-bit OS: {0}", Environment.Is64BitOperatingSystem);
		    Logger.Info("\tNumber of processors: {0}", Environment.ProcessorCount);

            Logger.Info(string.Format("Application started in {0} mode ({1}).", (isGui ? "GUI" : "CLI"), Core.EditionName));
        }

        public static string HKLM_GetString(string path, string key)
        {
            // Returns "" when the key is missing or on any exception. When only the value is
            // missing, GetValue yields null, which is returned as is.
            try
            {
                RegistryKey rk = Registry.LocalMachine.OpenSubKey(path);
                if (rk == null) return "";
                return (string)rk.GetValue(key);
            }
            catch { return ""; }
        }

	    private static string OSFriendlyName()
		{
            try
            {
                // For example, "Windows 10 Pro" with CSDVersion "Service Pack 1" gives "Microsoft
                // Windows 10 Pro Service Pack 1". A missing ProductName value makes StartsWith
                // throw inside the try, so the result is an empty string.
                string ProductName = HKLM_GetString(@"SOFTWARE\Microsoft\Windows NT\CurrentVersion", "ProductName");
                string CSDVersion = HKLM_GetString(@"SOFTWARE\Microsoft\Windows NT\CurrentVersion", "CSDVersion");
                if (ProductName != "")
                {
                    return (ProductName.StartsWith("Microsoft") ? "" : "Microsoft ") + ProductName +
                           (CSDVersion != "" ? " " + CSDVersion : "");
                }
            }
            catch { }

            return string.Empty;
	    }

        #endregion Methods
    }
}
