/*
 * Serves as the program's entry point, deciding from the command-line arguments whether to run the
 * WinForms GUI or the command-line processor, and preparing shared state for both. The static
 * constructor removes a leftover plugin DLL and hooks assembly resolution before Main runs. Main
 * then installs exception, exit and resolve handlers, sets up product info, updater options and
 * logging, parses the arguments into the static flags, starts telemetry, creates the root project
 * and checks prerequisites. GUI mode ends in StartGUI, which shows the trial notice and runs
 * MainForm; CLI mode needs the pro version and returns the processor's exit code.
 */
#region Usings

using SelsaRen.Diff.Shared.Cli;
using SelsaRen.Diff.Shared.Engine;
using SelsaRen.Diff.Shared.Engine.Datasources;
using SelsaRen.Diff.Shared.Engine.SourceControls;
using SelsaRen.Diff.Shared.Properties;
using SelsaRen.Diff.Shared.UI.Forms;
using SelsaRen.Diff.Shared.UI.Options;
using SelsaRen.Activation;
using SelsaRen.Common.Cli;
using SelsaRen.Common.Db;
using SelsaRen.Common.Logging;
using SelsaRen.Diff.Shared.DiffCommon;
using SelsaRen.Common.Misc;
using SelsaRen.Common.ReactiveTelemetry;
using SelsaRen.Common.UI;
using SelsaRen.Common.UI.Classes;
using SelsaRen.Common.UI.Forms;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Core = SelsaRen.Diff.Shared.Engine.Core;

#endregion

namespace SelsaRen.Diff.Shared.UI
{
    /// <summary>
    /// Holds the startup flags that Main's argument loop fills in, and the command-line processor
    /// that DisplayException writes errors to.
    /// </summary>
    public class Startup
    {
        #region Fields

        /// <summary>
        /// Created in Main only after GUI mode has been ruled out, so it stays null in GUI mode and
        /// during early startup; DisplayException therefore calls it with a null check.
        /// </summary>
        private static DiffCliProcessor cli;

        #endregion

        /// <summary>
        /// Only one instance of the application is allowed (multithread support)
        /// </summary>
        private Mutex s_mutex = new Mutex(true, "AlneTor");

        /// <summary>
        /// Set by the /tempproj switch.
        /// </summary>
        public static bool IsTempProject = false;

        /// <summary>
        /// Set by the /gui_no_compwizard switch.
        /// </summary>
        public static bool NoComparisonWizard = false;

        /// <summary>
        /// Path given as an existing file argument without a leading slash; when several are given,
        /// the last one wins. It stays empty when none is given.
        /// </summary>
        public static string ProjectOnLoad = string.Empty;

        #region Properties

        /// <summary>
        /// Log file in the current folder, named from the entry assembly name, the version and the
        /// local time. For example, an assembly "Tool" at version 3.2.15 gives .\Tool_3020015_
        /// followed by a 14-digit yyyyMMddHHmmss stamp and .log, because Minor is padded to two
        /// digits and Build to four. Each read uses DateTime.Now, so two reads can give different
        /// names.
        /// </summary>
        public static string CLIErrorFilePath
        {
            get
            {
                return string.Format(@".\{0}_{1}{2:00}{3:0000}_{4:yyyyMMddHHmmss}.log",
                    Assembly.GetEntryAssembly().GetName().Name,
                    ProductInfo.Instance.Version.Major, ProductInfo.Instance.Version.Minor, ProductInfo.Instance.Version.Build,
                    DateTime.Now);
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// True when pointers are eight bytes wide, that is, in a 64-bit process.
        /// </summary>
        private static bool Is64BitProcess
        {
            get { return IntPtr.Size == 8; }
        }

        /// <summary>
        /// Returns whether the folder passes Prerequisite.IsFolderWriteable. When it does not, the
        /// user is told: a warning dialog in GUI mode, a console line otherwise.
        /// </summary>
        public static bool CheckFolderWriteable(string path)
        {
            bool result = Prerequisite.IsFolderWriteable(path);
            if (!result)
            {
                string message = "The application's folder is read-only." + Environment.NewLine +
                    "Please, rerun the application from a writeable folder.";
                if (CoreProject.IsGuiMode)
                {
                    MetroMessage.Warning(null, message, MessageBoxButtons.OK);
                }
                else
                {
                    SelsaRen.Common.Misc.Console.WriteLine(message);
                }
            }
            return result;
        }

        /// <summary>
        /// Runs before Main's body, so the backup resolver and the AssemblyResolve hook are already
        /// in place at the first line of Main. The delete is attempted before the resolver setup;
        /// if the DLL is already loaded and locked, the exception is swallowed and startup
        /// continues.
        /// </summary>
        static Startup()
        {
            try
            {
                // Remove SelsaRen.BackupCore.dll copied from plugins folder if for some reason SelsaRen.Diff.App.exe.config
                // is not initialized at this point and DLL gets loaded before startup
                File.Delete(Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), @"SelsaRen.BackupCore.dll"));
            }
            catch
            {
                // DLL is loaded and we cannot remove it
            }

            // Perform static backup initialization
            BackupDatasource.SetupAssemblyResolver();

            // Catch unhandled assembly resolving
            AppDomain.CurrentDomain.AssemblyResolve +=
                CurrentDomain_AssemblyResolve;
        }

        /// <summary>
        /// Main program function
        /// </summary>
        /// <param name="args">Program command-line arguments</param>
        /// <returns>
        /// 0 in GUI mode
        /// > 0 if recognized error occurs in non-COM mode
        /// </returns>
        [STAThread]
        static public int Main(string[] args)
        {
            // Visual styles must be enabled before any control is created. ThreadException covers
            // UI-thread exceptions and UnhandledException covers all others; both are routed to
            // DisplayException.
            Application.EnableVisualStyles();
            Application.ThreadException += Application_ThreadException;

            AppDomain.CurrentDomain.UnhandledException += CurrentDomain_UnhandledException;

            // Catch unhandled assembly resolving
            AppDomain.CurrentDomain.AssemblyResolve +=
                CurrentDomain_AssemblyResolve;
            
            // Product info is set up first because the updater options, product name, log file
            // name and telemetry below all read ProductInfo.Instance.
            ProductInfo.Instance.Initialize(SelsaRenProductId.AlneTor, null);
            AppDomain.CurrentDomain.ProcessExit += CurrentDomain_ProcessExit;
            BackupDatasource.ConfigureActivation();
            
            //Set Updater options
            InitUpdaterOptions();

            //Set product name
            SelsaRen.Common.SourceControl.ProductInfoInternal.ProductName =
                ProductInfo.Instance.ProductName;

            // Startup assumes GUI mode with Info logging under Core.TemporaryPath\Log; the
            // argument loop below can switch to CLI mode or raise the level to Verbose.
            CoreProject.IsGuiMode = true;
            AppLog.Logging = true;
            Logger.Level = LoggingLevel.Info;
            Logger.LogFolder = Path.Combine(Core.TemporaryPath, @"Log");
            
            //Create the log folder if it does not exist
            try
            {
                // I/O and permission failures while creating the folder are ignored; any other
                // exception type still propagates.
                if (!Directory.Exists(Logger.LogFolder))
                {
                    Directory.CreateDirectory(Logger.LogFolder);
                }
            }
            catch (IOException)
            {
            }
            catch (UnauthorizedAccessException)
            {
            }

            // Spaces are removed from the product name, so a product called "My Tool" logs to
            // MyTool.log.
            Logger.LogFileName = string.Format(CultureInfo.InvariantCulture, "{0}.log",
                ProductInfo.Instance.ProductName.Replace(" ", ""));
            Logger.Info("> > > > > > > > Application started  < < < < < < < <");
            

            // Check whether the app was started from command line
            foreach (string arg in args)
            {
                // Each argument is tested in this order and the first match wins. Anything that is
                // not the logging switch, an existing file path without a leading slash,
                // /gui_no_compwizard or /tempproj switches the run to CLI mode. So running with no
                // arguments, or with only a project file, keeps GUI mode.
                if (DiffCliProcessor.LoggingMode.HasNameAs(arg))
                {
                    AppLog.Logging = true;
                    Logger.Level = LoggingLevel.Verbose;
                    LogHelper.LogSystemInfo();
                }
                else if (!arg.StartsWith("/", StringComparison.OrdinalIgnoreCase) && File.Exists(arg))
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
            // Copies the final mode decision to Prerequisite, so its checks report in the same
            // mode.
            Prerequisite.IsGUIMode = CoreProject.IsGuiMode;

            // If the tool is not in GUI mode try to initialize console
            if (!CoreProject.IsGuiMode)
            {
                // Console setup happens only in CLI mode and is undone in the finally block at the
                // end of Main.
                LogHostInfoOnStartup(false);
                ComConsole.InitializeConsoleMode(args);
            }

            // In CLI mode does not send telemetry events.
            InitTelemetry(Commons.ApplicationKind != ApplicationKind.Standalone);

            //Create project
            Commons.RootDiffProject = Commons.CreateProject();

            // If the tool is in GUI mode check Prerequisites
            if (CoreProject.IsGuiMode)
            {
                // In GUI mode prerequisites are checked here, before source-control setup; a
                // failure ends the program with exit code 1.
                var result = CheckPrerequisites();
                if (result != 0)
                {
                    return result;
                }
            }

            var tmpProject = Commons.RootDiffProject;

            //Clean up source control files and then initialize source controls
            SrcControl.CleanupZombies();
            // Leftover source-control files are cleaned up before the source controls are
            // initialized.
            SrcControl.Init();

            // GUI mode
            if (CoreProject.IsGuiMode)
            {
                // Marks the run as standalone GUI. Main returns 0 once StartGUI returns, that is,
                // after the main form closes or after the trial notice or an OS check stops
                // startup.
                Commons.ApplicationKind = ApplicationKind.Standalone;
                StartGUI();
                return 0;
            }

            // command-line mode
            GuiOptions.Instance.SetDefaults();
            // On the command-line path, option defaults are loaded and the processor is created. A
            // non-pro version exits with 11 and failed prerequisites exit with 1; otherwise the
            // processor's result is returned.
            cli = new DiffCliProcessor();
            if (!Core.IsProVersion)
            {
                cli.WriteLine(strings.CliNotSupportedInStandard);
                return 11;
            }

            var checkResult = CheckPrerequisites();
            if (checkResult != 0)
            {
                return checkResult;
            }

            // The finally block undoes the console setup even when Process throws.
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

        private static void Application_ThreadException(object sender, System.Threading.ThreadExceptionEventArgs e)
        {
            DisplayException(e.Exception);
        }

        /// <summary>
        /// In CLI mode only the exception message, not the stack trace, goes to the processor's
        /// error output (when the processor exists) and into a new log file named by
        /// CLIErrorFilePath. In GUI mode the theme is applied before the crash dialog is shown.
        /// </summary>
        internal static void DisplayException(Exception e)
        {
            if (!CoreProject.IsGuiMode)
            {
                string errorLog = e.Message;

                cli?.WriteErrorLine(errorLog);

                // write error log in the current folder
                Structure.WriteScript(CLIErrorFilePath, errorLog);
            }
            else
            {
                Commons.SetTheme();
                ErrorHandlingSupport.HandleCrash(null, e, true);
            }
        }

        /// <summary>
        /// Ignores its extra arguments and reports the exception like any other.
        /// </summary>
        internal static void HandleUnknownError(Exception e, string options, string forum, string collationInfo)
        {
            DisplayException(e);
        }

        /// <summary>
        /// Returns 0 when the default working directory is writeable and the prerequisite check
        /// passes, otherwise 1. The &amp;&amp; skips the prerequisite check once the folder check
        /// fails.
        /// </summary>
        private static int CheckPrerequisites()
        {
            return CheckFolderWriteable(Engine.Options.Options.GetDefaultWorkingDirectory()) &&
                   Prerequisite.CheckPreReqsMessage(true, true) ? 0 : 1;
        }

        /// <summary>
        /// Resolve plugin assemblies
        /// </summary>
        private static Assembly CurrentDomain_AssemblyResolve(object sender,
                            ResolveEventArgs args)
        {
            var path = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            var assemblyName = new AssemblyName(args.Name).Name;
            var folderPath = Path.Combine(path, assemblyName + ".dll");

            if (!File.Exists(folderPath))
            {
                var subFolders = new List<string>()
                {
                    "Git",
                    "Mercurial",
                    "Perforce",
                    "SCLoader",
                    "TFS"
                };

                // The architecture subfolder follows the running process, not the operating
                // system.
                var sub = Environment.Is64BitProcess ? "x64" : "x86";
                subFolders.Add("Subversion\\" + sub);
                subFolders.Add("Perforce\\" + sub);

                foreach(var subFolder in subFolders)
                {
                    folderPath = Path.Combine(Path.Combine(path, "Addins", subFolder), assemblyName + ".dll");
                    if (File.Exists(folderPath))
                    {
                        return Assembly.LoadFrom(folderPath);
                    }
                }

                return null;
            }
            return Assembly.LoadFrom(folderPath);
        }

        /// <summary>
        /// Stop reactive telemetry on process exit.
        /// </summary>
        private static void CurrentDomain_ProcessExit(object sender, EventArgs e)
        {
            //stop reactive client (and send all messages in the queue)
            Telemetry.Instance.Stop();
        }

        private static void CurrentDomain_UnhandledException(object sender,
                            UnhandledExceptionEventArgs e)
        {
            // Thrown objects that are not Exception instances are shown as text in GUI mode only;
            // in CLI mode they are not reported.
            if (e.ExceptionObject is Exception ex)
            {
                DisplayException(ex);
            }
            else if (CoreProject.IsGuiMode)
            {
                MetroMessage.Warning(null, e.ExceptionObject.ToString(), MessageBoxButtons.OK);
            }
        }

        private static string GetAppFolderName()
        {
            return Application.ProductName;
        }

        private static void InitTelemetry(bool isCli)
        {
            try
            {
                // Telemetry is labelled Trial or Registered from the activation state. Any failure
                // during setup is logged, and startup continues without telemetry.
                var regInfo = Core.DiffActivationManager.State == ActivationState.Trial ? "Trial" : "Registered";
                Telemetry.Instance.Initialize(regInfo, GuiOptions.Instance);
                Telemetry.Instance.Start(isCli);
            }
            catch
            {
                Logger.Error(@"Telemetry not initialized.");
            }
        }

        private static void InitUpdaterOptions()
        {
            try
            {
                // Creates each level of LocalAppData\SelsaRen\Common\Updater in turn. The options
                // file is written only if it is missing, so user settings are never overwritten.
                // All errors are just logged.
                var optionsContent = string.Empty;
                var appDataPath = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
                // Ensures a trailing backslash, because the folder levels below are appended by
                // plain string concatenation.
                if (!appDataPath.EndsWith(@"\", StringComparison.OrdinalIgnoreCase))
                {
                    appDataPath += @"\";
                }

                appDataPath += @"SelsaRen".Replace(" ", string.Empty) + @"\";
                if (!Directory.Exists(appDataPath))
                {
                    Directory.CreateDirectory(appDataPath);
                }

                appDataPath += @"Common\";
                if (!Directory.Exists(appDataPath))
                {
                    Directory.CreateDirectory(appDataPath);
                }

                appDataPath += @"Updater\";
                if (!Directory.Exists(appDataPath))
                {
                    Directory.CreateDirectory(appDataPath);
                }

                // The options file is named after the product with an .options extension inside
                // the Updater folder.
                appDataPath = Path.Combine(appDataPath, ProductInfo.Instance.ProductName + ".options");
                if (!File.Exists(appDataPath))
                {
                    optionsContent =
                        "<?xml version=\"1.0\"?>\r\n<AutoUpdater xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\" xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\">\r\n  <CheckAtStart>true</CheckAtStart>\r\n</AutoUpdater>";
                    File.WriteAllText(appDataPath, optionsContent);
                }
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
            }
        }

        /// <summary>
        /// Check if .NET Framework 3.5 and SP1 are installed
        /// </summary>
        /// <returns></returns>
        private static bool IsFramework35SP1Installed()
        {
            // Scans the NDP registry subkeys whose names start with "v" and stops at the first
            // whose Version starts with "3.5" and whose SP value is present and not "0". For
            // example, a key with Version 3.5.30729 and SP 1 gives true.
            var result = false;
            using (RegistryKey ndpKey =
                Registry.LocalMachine.OpenSubKey("SOFTWARE\\Microsoft\\NET Framework Setup\\NDP\\"))
            {
                foreach (string subKeyName in ndpKey.GetSubKeyNames())
                {
                    if (subKeyName.StartsWith("v"))
                    {
                        RegistryKey currentKey = ndpKey.OpenSubKey(subKeyName);
                        string dotNetVersion = (string)currentKey.GetValue("Version", "");
                        string dotNetSpVersion = currentKey.GetValue("SP", "").ToString();

                        if (!String.IsNullOrEmpty(dotNetVersion) && dotNetVersion.StartsWith("3.5") &&
                            !string.IsNullOrEmpty(dotNetSpVersion) && !string.Equals(dotNetSpVersion, "0"))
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
        /// Check if the operating system is Windows XP
        /// </summary>
        /// <returns></returns>
        private static bool IsWinXP()
        {
            // Compares the dotted version text by prefix, so "5.1.2600.0" matches while
            // "6.1.7601.0" does not.
            string osVersion = Environment.OSVersion.Version.ToString();

            //5.1 is Windows XP and later versions, but the same version is also given to Windows XP Media Center Edition
            //5.0 is Window 2000 and later and this version number is also given to Windows Me and Windows 98
            if (osVersion.StartsWith("5.1") || osVersion.StartsWith("5.0"))
            {
                return true;
            }

            return false;
        }
        /// <summary>
        /// Called with false from Main for CLI runs and with true from StartGUI.
        /// </summary>
        private static void LogHostInfoOnStartup(bool isGui)
        {
            Logger.Info("Application started (version " + ProductInfo.Instance.FormatVersion + ")");
            Logger.Info("OS info:");
            Logger.Info("	OS friendly name: {0}", OSFriendlyName());
            Logger.Info("	Language: {0}", CultureInfo.InstalledUICulture.EnglishName);
            Logger.Info("	Is 64-bit OS: {0}", Environment.Is64BitOperatingSystem);
            Logger.Info("	Number of processors: {0}", Environment.ProcessorCount);
            Logger.Info(string.Format("Application started in {0} mode.", isGui ? "GUI" : "CLI"));
        }
        private static string OSFriendlyName()
        {
            try
            {
                // When the value is missing from the registry, HKLM_GetString returns null.
                // result.StartsWith then throws, and the catch turns this into an empty string.
                string result = HKLM_GetString(@"SOFTWARE\Microsoft\Windows NT\CurrentVersion", "ProductName");
                string servicePack = HKLM_GetString(@"SOFTWARE\Microsoft\Windows NT\CurrentVersion", "CSDVersion");

                if (result != "")
                {
                    // Adds "Microsoft " when it is absent and appends the service pack after a
                    // space. For example, "Windows 7 Professional" with "Service Pack 1" becomes
                    // "Microsoft Windows 7 Professional Service Pack 1".
                    return (result.StartsWith("Microsoft") ? "" : "Microsoft ") +
                            result +
                            (servicePack != "" ? " " + servicePack : "");
                }

                return string.Empty;
            }
            catch
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Returns "" when the key path is missing, and null when the value name does not exist. A
        /// non-string value makes the cast throw, which the catch also turns into "".
        /// </summary>
        public static string HKLM_GetString(string path, string key)
        {
            try
            {
                RegistryKey rk = Registry.LocalMachine.OpenSubKey(path);
                if (rk == null)
                {
                    return "";
                }

                return (string)rk.GetValue(key);
            }
            catch { return ""; }
        }
        /// <summary>
        /// Applies the theme and logs host info before any dialog appears. If ShowTrialNotice
        /// returns false, GUI startup ends without showing the main form.
        /// </summary>
        private static void StartGUI()
        {
            Commons.SetTheme();
            LogHostInfoOnStartup(true);
            //Check activation
            try
            {
                if (!ActivationUI.ShowTrialNotice(null, Core.DiffActivationManager))
                {
                    return;
                }
            }
            catch (ArgumentNullException anuEx)
            {
                //Check and show message for Win XP SP2
                if (IsWinXP())
                {
                    // An ArgumentNullException from the trial notice is explained to the user as
                    // an unsupported OS when the version starts with 5.1 or 5.0, or as a missing
                    // .NET 3.5 SP1. When neither applies, it is rethrown to the
                    // unhandled-exception handlers.
                    MetroMessage.Warning(null,
                        string.Format("This version of OS ({0}) is not supported", Environment.OSVersion.Version),
                        MessageBoxButtons.OK);
                    return;
                }

                //Check and show message for NET FW v3.5 SP1
                if (!IsFramework35SP1Installed())
                {
                    MetroMessage.Warning(null,
                        "Microsoft .NET 3.5 SP1 framework was not found. Please install the .NET 3.5 SP1 framework before running this application.",
                        MessageBoxButtons.OK);
                    return;
                }

                //Print OsVersion exception if IsWinXP() and IsFramework35SP1Installed() are false
                throw anuEx;
            }

            // Blocks in the message loop until the main form closes.
            Application.Run(new MainForm());
        }

        #endregion
    }
}
