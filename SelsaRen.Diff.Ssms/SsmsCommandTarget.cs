using System;
using System.IO;
using System.Windows.Forms;
using System.Reflection;
using System.Globalization;
using System.Threading;
using System.Collections.Generic;
using Extensibility;
using EnvDTE;
using EnvDTE80;
using SelsaRen.Diff.Integration;
using Application = System.Windows.Forms.Application;

namespace SelsaRen.Diff.Ssms
{
    /// <summary>
    /// The command target class used for SSMS integration
    /// </summary>
	public class SsmsCommandTarget:IDTExtensibility2,IDTCommandTarget
    {
        /// <summary>
        /// The ssms command target namespace
        /// </summary>
        public static string SSMS_COMMAND_TARGET_NAMESPACE = "SelsaRen.Diff.Ssms.SsmsCommandTarget";

        /// <summary>
        /// Displays the exception reporter.
        /// </summary>
        /// <param name="ex">The ex represents the Exception(Object</param>
        internal static void DisplayExceptionReporter(System.Exception ex)
        {
            string UserInfo = string.Empty;
            UserInfo = "Microsoft SQL Server Management Studio " + Application.ProductVersion;
            LogHelper.LogException("Reported Exception in SsmsCommandTarget.DisplayExceptionReporter();", ex);
        }

        /// <summary>
        /// Creates an instance of the command target
        /// </summary>
        public SsmsCommandTarget()
        {
            // Each construction replaces the static reference, so ActiveSsmsCommandTarget returns
            // the most recently created instance.
            activeSsmsCommandTarget = this;
            LogHelper.LogInformation("SelsaRen Diff Add-in loaded. Initializing.");

            //this is needed for the multi instance checking
            mut = new Mutex(true, "DiffAddin2012");
        }

        /// <summary>
        /// Executes the menu item
        /// </summary>
        /// <param name="CmdName">Menu item name</param>
        /// <param name="ExecuteOption">CommandExcec option</param>
        /// <param name="VariantIn">In variant arguments</param>
        /// <param name="VariantOut">Out variant arguments</param>
        /// <param name="Handled">Flag indicating wther the command is handled</param>
        public void Exec(string CmdName, vsCommandExecOption ExecuteOption, ref object VariantIn, ref object VariantOut, ref bool Handled)
        {
            if(ssmsCommandTargetObject!=null)
            {
                object[] param;
                param = new object[] { CmdName, ExecuteOption, VariantIn, VariantOut, Handled };

                try
                {
                    // The invariant culture is passed so argument conversion during late binding
                    // does not depend on the user's locale.
                    commandTargetType.InvokeMember("Exec", BindingFlags.InvokeMethod, null, ssmsCommandTargetObject, param, CultureInfo.InvariantCulture);
                }
                catch (System.Exception ex)
                {
                    // A failure in one menu command is logged and reported here, and does not
                    // propagate to the host.
                    LogHelper.LogException(string.Format(CultureInfo.InvariantCulture, "Error executing menu command {0};", CmdName), ex);
                    DisplayExceptionReporter(ex);
                }
            }

            Handled = false;
        }

        /// <summary>
        /// Update add-ins event handler
        /// </summary>
        /// <param name="custom">Custom arguments</param>
        public void OnAddInsUpdate(ref System.Array custom)
        {
        }

        /// <summary>
        /// Applicatoin shutdown event handler
        /// </summary>
        /// <param name="custom">Custom arguments</param>
        public void OnBeginShutdown(ref System.Array custom)
        {
        }

        /// <summary>
        /// Gets or setsthe ssms command target object
        /// </summary>
        public object SsmsCommandTargetObject { get { return ssmsCommandTargetObject; } set { ssmsCommandTargetObject = value; } }

        /// <summary>
        /// Gets or sets the SSMS Assembly
        /// </summary>
        public System.Reflection.Assembly SsmsAsm { get { return ssmsAsm; } set { ssmsAsm = value; } }

        /// <summary>
        /// Gets or sets the type of the command target
        /// </summary>
        public System.Type CommandTargetType { get { return commandTargetType; } set { commandTargetType = value; } }

        /// <summary>
        /// AddIn connection event handler
        /// </summary>
        /// <param name="Application">Application parameter</param>
        /// <param name="ConnectMode">Connect mode parameter</param>
        /// <param name="AddInInst">The add-in instance</param>
        /// <param name="custom">Custom arguments</param>
        public void OnConnection(object Application, ext_ConnectMode ConnectMode,object AddInInst, ref System.Array custom)
        {
            LogHelper.LogInformation("Diff Ssms Add-in Loader OnConnection invoked.");

            try
            {
                var targetFileName = string.Empty;
                string asmFolder = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
                // The "as" cast leaves addInInst null when the host passes something other than an
                // AddIn.
                addInInst = AddInInst as AddIn;

                //pick the right assembly
                string ssmsFolder = Path.GetDirectoryName(System.Windows.Forms.Application.ExecutablePath);
                // This throws if SqlWorkbench.Interfaces.dll is absent from the studio folder. The
                // catch below then logs it, and no library is loaded.
                System.Diagnostics.FileVersionInfo ssmsInfo = System.Diagnostics.FileVersionInfo.GetVersionInfo(
                    Path.Combine(ssmsFolder, "SqlWorkbench.Interfaces.dll"));

                switch (ssmsInfo.FileMajorPart)
                {
                    case 9:
                        // For major version 9 the build number picks the library. A build above
                        // 3000, such as 9.00.3042, loads SelsaRen.Diff.Ssms.dll. A build at or
                        // below it, such as 9.00.1399, loads SelsaRen.Diff.SsmsNoSp.dll.
                        targetFileName = ssmsInfo.FileBuildPart > 3000 ? "SelsaRen.Diff.Ssms.dll" : "SelsaRen.Diff.SsmsNoSp.dll";
                        break;

                    case 10:
                        targetFileName = "SelsaRen.Diff.Ssms2008.dll";
                        break;

                    case 11:
                        targetFileName = "SelsaRen.Diff.Ssms2012.dll";
                        break;

                    case 12:
                        targetFileName = "SelsaRen.Diff.Ssms2014.dll";
                        break;

                    default:
                        targetFileName = "SelsaRen.Diff.Ssms2008.dll";
                        break;
                }

                LogHelper.LogInformation(string.Format("Using {0}", Path.Combine(asmFolder, targetFileName)));
                // LoadFile loads the library from an explicit path. Its own dependencies in that
                // folder are not found by normal probing, which is why the resolve handler below
                // exists.
                ssmsAsm = Assembly.LoadFile(Path.Combine(asmFolder, targetFileName));

                // GetType returns null when the library has no type of this name. The constructor
                // lookup then throws, and the catch below logs it.
                commandTargetType = ssmsAsm.GetType(SSMS_COMMAND_TARGET_NAMESPACE);

                var ci = commandTargetType.GetConstructor(Type.EmptyTypes);

                // The type must have a public parameterless constructor, or ci is null and the
                // call fails into the catch below.
                ssmsCommandTargetObject = ci.Invoke(null);

                if (ssmsCommandTargetObject != null)
                {
                    object[] param;
                    param = new object[] {Application,ConnectMode, AddInInst, custom };

                    // The handler is attached before OnConnection is forwarded. Assemblies that
                    // the inner library needs while it connects can then be resolved through
                    // Assembly.Load. It is attached each time this point is reached.
                    AppDomain.CurrentDomain.AssemblyResolve += CurrentDomain_AssemblyResolve;

                    commandTargetType.InvokeMember("OnConnection", BindingFlags.InvokeMethod, null, ssmsCommandTargetObject, param, CultureInfo.InvariantCulture);
                }
            }
            catch (System.Exception ex)
            {
                LogHelper.LogException(string.Format(CultureInfo.InvariantCulture, "Exception on SsmsCommandTargetLoader.OnConnection:"), ex);
            }
        }

        /// <summary>
        /// These names are compared case-insensitively, both as prefixes and in "name.dll" form, in
        /// IgnorableAssembly.
        /// </summary>
        readonly string[] ignorableAssemblies = new string[] 
        {
                                            "Microsoft.SqlServer.ConnectionInfo.XmlSerializers",
                                            "Microsoft.SqlServer.Management.RegisteredServers.XmlSerializers",
                                            "Microsoft.SqlServer.Management.SDK.SqlStudio.XmlSerializers",
                                            "Microsoft.SqlServer.Management.Reports.XmlSerializers",
                                            "Microsoft.SqlServer.Management.SqlStudio.Explorer",
                                            "Microsoft.SqlServer.SqlEnum",
                                            "SelsaRen.Search.XmlSerializers",
        };

        /// <summary>
        /// Determines whether an assembly is ignorable
        /// </summary>
        /// <param name="assemblyName">Name of the assembly</param>
        /// <returns>
        /// <c>true</c> if the assembly is ignorable; otherwise, <c>false</c>
        /// </returns>
        private bool IgnorableAssembly(string assemblyName)
        {
            // A null or empty name counts as ignorable, so the resolver returns null for it and
            // never calls Load.
            if (string.IsNullOrEmpty(assemblyName))
            {
                return true;
            }

            // The name is lowered once, so every Contains check below matches regardless of case.
            string assemblyNameToCheck = assemblyName.ToLowerInvariant();

            // The check runs on the full display name, so satellite resource requests such as
            // "Foo.resources, Version=..." match here. The comma and space keep names that merely
            // contain ".resources" from matching.
            if (assemblyNameToCheck.Contains(".resources, "))
            {
                return true;
            }

            if (assemblyNameToCheck.Contains(".refactor."))
            {
                return true;
            }

            if (assemblyNameToCheck.Contains(".version."))
            {
                return true;
            }

            if (assemblyNameToCheck.Contains(".profile."))
            {
                return true;
            }

            if (assemblyNameToCheck.Contains(".complete."))
            {
                return true;
            }

            if (assemblyNameToCheck.Contains(".datadiff."))
            {
                return true;
            }

            if (assemblyNameToCheck.Contains(".search."))
            {
                return true;
            }

            foreach (var ignorableAssembly in ignorableAssemblies)
            {
                string ignorableToCheck = ignorableAssembly.ToLowerInvariant();

                // This is a prefix match on the display name, so every version and culture of a
                // listed assembly is ignored.
                if (assemblyNameToCheck.StartsWith(ignorableToCheck, StringComparison.OrdinalIgnoreCase))
                {
                    return true;
                }

                // This catches a path or file form that contains "name.dll", which the prefix test
                // misses.
                if (assemblyNameToCheck.Contains(string.Format(CultureInfo.InvariantCulture, "{0}.dll", ignorableToCheck)))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// resolving event handler
        /// </summary>
        /// <param name="sender">The sender</param>
        /// <param name="args">The resolve event arguments</param>
        /// <returns>The assembly holding resolved method, if any</returns>
        private Assembly CurrentDomain_AssemblyResolve(object sender, ResolveEventArgs args)
        {
            //don't bother resolving assemblies we don't care about
            string assemblyName = args.Name;

            if (IgnorableAssembly(assemblyName))
            {
                return null;
            }

            //try to see who's asking for the assembly before calling any .Load's that may retrigger resolving events
            //otherwise, the requesting assembly is often null
            Assembly requestingAssembly = null;

            try
            {
                // The property is read through reflection, so a runtime without RequestingAssembly
                // only leaves it null. It is read before any Load call, because a nested resolve
                // often reports a null requester.
                requestingAssembly = (Assembly)args.GetType().GetProperty("RequestingAssembly").GetValue(args, null);
            }
            catch (Exception)
            {
                //property may not exist on older versions of .net, just ignore
            }

            // Requests made by an ignorable assembly are not resolved either, even when the
            // requested name itself is not ignorable.
            if (requestingAssembly != null && IgnorableAssembly(requestingAssembly.FullName))
            {
                //not interested in what this component is asking for
                return null;
            }

            // All resolving is serialized on this lock, which guards both loadedAssemblies and
            // currentlyResolvingAssembly.
            lock (m_resolvingLock)
            {
                if (!loadedAssemblies.ContainsKey(assemblyName))
                {
                    // The lock is reentrant on the same thread, so it cannot stop the recursion
                    // that follows. Assembly.Load below can raise AssemblyResolve again for the
                    // same name on this thread. This check returns null for that inner request
                    // instead of recursing without end.
                    if (currentlyResolvingAssembly == assemblyName)
                    {
                        //circular reference detected, break now
                        return null;
                    }

                    try
                    {
                        currentlyResolvingAssembly = assemblyName;
                        var v = Assembly.Load(assemblyName);
                        if (v != null)
                        {
                            // Only successful loads are cached. A name that failed is tried again
                            // on its next request.
                            loadedAssemblies.Add(assemblyName, v);
                        }
                        return v;
                    }
                    catch (Exception)
                    {
                        return null;
                    }
                    finally
                    {
                        // The marker is cleared whether the load succeeded, returned null or
                        // threw. A later request for the same name is then not mistaken for a
                        // circular one.
                        currentlyResolvingAssembly = null;
                    }
                }

                // This is reached only for a name already cached, so the indexer cannot throw
                // here.
                return loadedAssemblies[assemblyName];
            }
        }

        /// <summary>
        /// keeps track of the threads that are currently resolving assemblies and assemblies that were loaded
        /// </summary>
        private readonly object m_resolvingLock = new object();
        /// <summary>
        /// The key is the requested display name exactly as given. The same assembly asked for
        /// under a different name string gets a separate entry.
        /// </summary>
        private Dictionary<string, Assembly> loadedAssemblies = new Dictionary<string, Assembly>();

        /// <summary>
        /// AddIn diconnection handler
        /// </summary>
        /// <param name="RemoveMode">Removed add-in mode</param>
        /// <param name="custom">Custom arguments</param>
        public void OnDisconnection(ext_DisconnectMode RemoveMode, ref System.Array custom)
        {
            if (ssmsCommandTargetObject != null)
            {
                object[] param;
                param = new object[] { RemoveMode, custom };

                // This forwards through the object's runtime type. Unlike Exec, it has no catch,
                // so an exception from the inner library reaches the host.
                ssmsCommandTargetObject.GetType().InvokeMember("OnDisconnection", BindingFlags.InvokeMethod, null, ssmsCommandTargetObject, param, CultureInfo.InvariantCulture);
            }
        }

        /// <summary>
        /// The SSMS connection complete handler
        /// </summary>
        /// <param name="custom">Custom arguments</param>
        public void OnStartupComplete(ref System.Array custom)
        {
            if (ssmsCommandTargetObject != null)
            {
                object[] param;
                param = new object[] { custom };

                // Exceptions from the inner library are not caught here and reach the host.
                ssmsCommandTargetObject.GetType().InvokeMember("OnStartupComplete", BindingFlags.InvokeMethod, null, ssmsCommandTargetObject, param, CultureInfo.InvariantCulture);
            }
        }
        
        /// <summary>
        /// Menu commands query status event handler
        /// </summary>
        /// <param name="CmdName">Name of the menu comamnd</param>
        /// <param name="NeededText">Needed commadn text</param>
        /// <param name="StatusOption">Command status</param>
        /// <param name="CommandText">Command text</param>
        public void QueryStatus(string CmdName, vsCommandStatusTextWanted NeededText, ref vsCommandStatus StatusOption, ref object CommandText)
        {
            DTE2 dte = null;
            bool sameInstance = false;

            // The command starts as supported but not enabled. It becomes enabled only when the
            // inner target exposes a DTE2Object property returning a DTE2.
            StatusOption = vsCommandStatus.vsCommandStatusSupported;

            if (ssmsCommandTargetObject != null)
            {
                // The "as" cast gives null when the property value is not a DTE2, so the command
                // then stays disabled.
                dte = ssmsCommandTargetObject.GetType().InvokeMember("DTE2Object", BindingFlags.GetProperty, null, ssmsCommandTargetObject, null, CultureInfo.InvariantCulture) as DTE2;
            }

            if (dte == null)
            {
                return;
            }

            sameInstance = true;

            if (sameInstance)
            {
                StatusOption = vsCommandStatus.vsCommandStatusSupported | vsCommandStatus.vsCommandStatusEnabled;
            }
        }

        /// <summary>
        /// Gets the active ssms command target
        /// </summary>
        public static SsmsCommandTarget ActiveSsmsCommandTarget
        {
            get
            {
                return activeSsmsCommandTarget;
            }
        }

        /// <summary>
        /// Delegate used to close the SSMS Connect to database dialog
        /// </summary>
        internal delegate void CloseConnectToDialogDialog();

        private const string FORUM_LINK = "http://www.vendor.example/forum/default.asp";
        private static Mutex mut;
        private static SsmsCommandTarget activeSsmsCommandTarget;
        private Control marshallingControl;
        private AddIn addInInst;

        /// <summary>
        /// Gets the IPC channel name
        /// </summary>
        public string IpcChannelName
        {
            get
            {
                return ipcChannelName;
            }
        }
        private readonly string ipcChannelName = "SelsaRen SSMS";
        /// <summary>
        /// The currently resolving assembly
        /// </summary>
        private string currentlyResolvingAssembly;

        private object ssmsCommandTargetObject;
        private System.Reflection.Assembly ssmsAsm;
        private System.Type commandTargetType;

        /// <summary>
        /// Delegate used to set connect to server
        /// </summary>
        /// <param name="serverName">Connection serever name</param>
        /// <param name="integratedAuth">Integrated authentications flag</param>
        /// <param name="logOn">Connection login</param>
        /// <param name="password">Connection password</param>
        public delegate void ConnectToServerDelegate(string serverName, bool integratedAuth, string logOn, string password);

        /// <summary>
        /// Gets or sets the marshalling control
        /// </summary>
        public Control MarshallingControl
        {
            get
            {
                return marshallingControl;
            }
            set
            {
                marshallingControl = value;
            }
        }
    }
}
