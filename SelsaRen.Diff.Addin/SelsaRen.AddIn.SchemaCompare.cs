/*
 * Plugs a schema comparison tool into a host IDE through the Wrapper base class and keeps the
 * add-in's own libraries loadable inside the host process. Initialize runs first: it sets up
 * product info and logging, collects the names of assemblies that the add-in's libraries
 * reference, and puts CurrentDomain_AssemblyResolve at the front of the domain's AssemblyResolve
 * handlers. When the host's main window shows, a DiffIntegrator is created for the main-menu
 * commands, connection events are hooked and the current theme is applied. The Object Explorer
 * submenu turns the selected database node's connection into a DiffDatabaseInfo and hands it to
 * one shared compare control, which is created with its floating window on first use and disposed
 * when that window closes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using SelsaRen.Diff.Integration;
using SelsaRen.Diff.Integration.UI.Controls.Compare;
using SelsaRen.Diff.Shared.Engine.Db;
using SelsaRen.Diff.Shared.UI;
using SelsaRen.Common.Extensibility;
using SelsaRen.Common.Extensibility.Enums;
using SelsaRen.Common.Extensibility.Windows;
using SelsaRen.Common.Logging.Logging;
using SelsaRen.Common.Misc;
using SelsaRen.Common.ReactiveTelemetry;
using SelsaRen.Common.UI;
using Microsoft.VisualStudio.Utilities;
using Control = System.Windows.Forms.Control;
using SearchOption = System.IO.SearchOption;

namespace SelsaRen.Diff.Addin
{
    public class Addin : Wrapper
    {
        /// <summary>
        /// The single compare control shared by both Object Explorer commands; null until the first
        /// Set as source/destination and again after its window closes, which is how SetSources
        /// knows to build a new window.
        /// </summary>
        private IntegrationCompareControl m_addinCompareControl;
        /// <summary>
        /// Created in Addin_OnMainWindowShow because it needs MainWindow; every main-menu handler
        /// dereferences it, so it must exist before those items are clicked.
        /// </summary>
        private DiffIntegrator m_diffIntegrator;
        private Item m_miLaunch;
        private Item m_miResources;
        private Item m_miHelp;
        private Item m_miSendLogs;
        private Item m_miSupportCenter;
        private Item m_miProductPage;
        private Item m_miAbout;
        private Item m_miContactUs;
        private Item m_miActivate;
        private Item m_miGetUpdates;

        /// <summary>
        /// Object Explorer submenu parent; it has no click handler and only carries the two child
        /// commands and the visibility check.
        /// </summary>
        private Item m_oiSchemaCompare;
        private Item m_oiSetAsSource;
        private Item m_oiSetAsDestination;

        private readonly Guid m_cmdSetGuid = new Guid("6AAF0BB5-5123-4B28-8F1A-5E4767406541");
        private readonly Guid m_wrapperGuid = new Guid("83CA0804-C7C6-4E1D-BE5A-6D6DCCA8B233");

        private Theme m_theme;

        /// <summary>
        /// Referenced-assembly names collected by FillDependingAssemblyList; the resolver only
        /// probes for a requested name whose full display name appears here or matches m_diffAssm.
        /// </summary>
        private readonly List<AssemblyName> m_addinAssemblies = new List<AssemblyName>();
        /// <summary>
        /// Set by FillDependingAssemblyList before the resolver is registered, so the resolver can
        /// read its FullName without a null check.
        /// </summary>
        private Assembly m_diffAssm;
        /// <summary>
        /// Guards both dictionaries below, since AssemblyResolve can be raised on any thread.
        /// </summary>
        private readonly object m_resolvingLock = new object();
        /// <summary>
        /// Assemblies already resolved through the counted path, keyed by the lower-cased full
        /// display name of the request.
        /// </summary>
        private readonly Dictionary<string, Assembly> m_loadedAssemblies = new Dictionary<string, Assembly>();
        /// <summary>
        /// Number of resolve attempts per lower-cased full display name; 1 means Assembly.Load, 2
        /// means a file search under Addins, and anything higher gives up. Counts are never
        /// lowered.
        /// </summary>
        private readonly Dictionary<string, int> m_resolvingAssemblies = new Dictionary<string, int>();

        private event Action<Session> EFServerConnected;
        private event Action<Session> EFServerDisconnected;

        /// <summary>
        /// True only when the host is Visual Studio with major version 16; SetSources uses it to
        /// create the compare control and window inside a system-aware DPI scope.
        /// </summary>
        public bool IsVS2019 => IDE == global::SelsaRen.Common.Extensibility.Enums.IDE.VisualStudio && Version == 16;

        /// <summary>
        /// Gets the command set <see cref="Guid" />
        /// </summary>
        public override Guid CmdSetGuid => m_cmdSetGuid;

        /// <summary>
        /// Gets the product <see cref="SelsaRenProductId" />
        /// </summary>
        public override SelsaRenProductId ProductId => SelsaRenProductId.SqlDiffIntegration;

        /// <summary>
        /// Gets an integer, representing the IDEs and IDE versions the product supports.
        /// </summary>
        public override uint ProductSupportedIde => 8188u;

        /// <summary>
        /// Gets the wrapper unique <see cref="Guid" />
        /// </summary>
        public override Guid WrapperGuid => m_wrapperGuid;

        /// <summary>
        /// Gets the <see cref="Version" /> of your product.
        /// </summary>
        /// <returns></returns>
        public override Version ProductVersion
        {
            // Reports the add-in assembly's own version rather than the host's, because
            // GetExecutingAssembly is this code's assembly.
            get
            {
                var assembly = Assembly.GetExecutingAssembly();
                return assembly.GetName().Version;
            }
        }

        /// <summary>
        /// Knot method. Always called after the wrapper class is instantiated with 'new ()' and before any other method.
        /// </summary>
        public override void Initialize()
        {
            // Only handlers are registered here; the integrator and theme wait for the main
            // window, and the compare control is released on window close.
            OnMainWindowShow += Addin_OnMainWindowShow;
            Window.OnClose += WindowOnClose;

            // Product info and logging are set before ResolveAssemblies, which logs every
            // referenced assembly name it collects.
            Commons.ApplicationKind = ApplicationKind.Addin;
            // Inside a host the entry assembly is the host's: the product and its logs are the add-in's.
            ProductInfo.Instance.Initialize(ProductId, Assembly.GetExecutingAssembly());
            SelsaRen.Activation.UI.Misc.ProductInfo.SetApplicationAssembly(Assembly.GetExecutingAssembly());
            DiffLogger.LogFolder = LogHelper.GetSettingsFolder();

            // Must run before any type from the dependent libraries is touched, so the resolver
            // and its name list are in place when the runtime first fails to find one of them.
            ResolveAssemblies();

            //Disable MVO check because of possible incompatibilities with different Microsoft.NET.Sql.Managed.SqlProvider.Pack.dll versions
            NeedMvoCheck = false;
        }

        private void WindowOnClose(Window window)
        {
            // Any AddinWindow closing releases the control; nulling the field makes the next Set
            // as source/destination build a fresh control and window.
            if (!(window is AddinWindow)) return;

            if (m_addinCompareControl != null)
            {
                m_addinCompareControl.Dispose();
                m_addinCompareControl = null;
            }
        }

        private void Addin_OnMainWindowShow()
        {
            // MainWindow is only usable once the host has shown it, so the integrator cannot be
            // created in Initialize.
            m_diffIntegrator = new DiffIntegrator(MainWindow);

            // Connection changes from the host are forwarded through OnServerConnected and
            // OnServerDisconnected.
            OnServerConnect += OnServerConnected;
            OnServerDisconnect += OnServerDisconnected;

            //Theming
            OnThemeChanged -= Addin_OnThemeChanged;
            // Unsubscribing first keeps a single theme handler even if the main window show event
            // is raised more than once.
            OnThemeChanged += Addin_OnThemeChanged;
            m_theme = Theme;
            // The initial theme is applied directly; later changes go through
            // Addin_OnThemeChanged, which skips repeats.
            ApplyTheme(m_theme);
        }

        private void OnServerDisconnected(EFCurrentSession efSession)
        {
            // Wraps the host session in a Session object and re-raises it on the add-in's private
            // event; nothing is raised when no handler is attached.
            EFServerDisconnected?.Invoke(new Session(efSession.Session));
        }

        private void OnServerConnected(EFCurrentSession efSession)
        {
            EFServerConnected?.Invoke(new Session(efSession.Session));
        }

        /// <summary>
        /// Sets the initial <see cref="Item" /> list to the <see cref="Wrapper.Menu" />. Method is called by the abstract <see cref="Wrapper" /> only when the <see cref="Wrapper.Initialize()" /> is
        /// finished.
        /// </summary>
        protected override void InitializeMenuInternal()
        {
            InitMainMenu();
            InitObjectExplorerMenu();
        }

        /// <summary>
        /// Populates the main menu
        /// </summary>
        private void InitMainMenu()
        {
            // Tags telemetry with the host kind and major version, for example
            // Host:VisualStudio_16.
            Telemetry.Instance.Config(nameof(Addin), $"Host:{IDE}_{Version}");

            m_miLaunch = new Item("Launch", Images.SchemaCompare, MifLaunch, "", false, false, true);
            // Resources has no click handler; it only serves as the parent of the help, support
            // and licensing items added below.
            m_miResources = new Item("Resources", null, null, "", false, false, true);
            m_miHelp = new Item("Help", Images.Help, MifHelp, "", false, false, true);
            m_miSendLogs = new Item("Send logs", Images.SendLogs, MifSendLogs, "", false, false, true);
            m_miSupportCenter = new Item("Support center", Images.SupportCenter, MifSupportCenter, "", false, false, true);
            m_miProductPage = new Item("Product page", Images.ProductPage, MifProductPage, "", false, false, true);
            m_miAbout = new Item("About...", Images.About, MifAbout, "", false, false, true);
            m_miContactUs = new Item("Contact us", Images.ContactUs, MifContactUs, "", false, false, true);
            m_miActivate = new Item("Activate", Images.Activate, MifActivate, "", false, false, true);
            m_miGetUpdates = new Item("Get updates...", Images.GetUpdates, MifGetUpdates, "", false, false, true);

            // Two separators split the submenu into three groups: help and support links, about
            // and contact, then activation and updates.
            m_miResources.Items.Add(m_miHelp);
            m_miResources.Items.Add(m_miSendLogs);
            m_miResources.Items.Add(m_miSupportCenter);
            m_miResources.Items.Add(m_miProductPage);
            m_miResources.Items.Add(Item.SEPARATOR);
            m_miResources.Items.Add(m_miAbout);
            m_miResources.Items.Add(m_miContactUs);
            m_miResources.Items.Add(Item.SEPARATOR);
            m_miResources.Items.Add(m_miActivate);
            m_miResources.Items.Add(m_miGetUpdates);

            // Top-level layout is Launch, a separator, then the Resources submenu.
            Menu.Add(m_miLaunch);
            Menu.Add(Item.SEPARATOR);
            Menu.Add(m_miResources);
        }

        /// <summary>
        /// Populates the object explorer submenu
        /// </summary>
        private void InitObjectExplorerMenu()
        {
            m_oiSchemaCompare = new Item("Schema compare", Images.SchemaCompare, null, "", false, false, true);
            m_oiSetAsSource = new Item("Set as source", Images.SetAsSource, MifSetAsSource, "", false, false, true);
            m_oiSetAsDestination = new Item("Set as destination", Images.SetAsDestination, MifSetAsDestination, "", false, false, true);

            m_oiSchemaCompare.Items.Add(m_oiSetAsSource);
            m_oiSchemaCompare.Items.Add(m_oiSetAsDestination);
            // Visibility is re-evaluated each time the host queries the item's status, so the
            // submenu follows the current selection.
            m_oiSchemaCompare.OnQueryStatus += SetObjectExplorerMenuItemsVisibility;

            NodeMenu.Add(m_oiSchemaCompare);
        }

        #region Main menu item handlers        

        private void MifLaunch(Item item)
        {
            m_diffIntegrator.Launch();
        }

        private void MifHelp(Item item)
        {
            m_diffIntegrator.Help();
        }

        private void MifSendLogs(Item item)
        {
            m_diffIntegrator.SendLogs();
        }

        private void MifSupportCenter(Item item)
        {
            m_diffIntegrator.SupportCenter();
        }

        private void MifProductPage(Item item)
        {
            m_diffIntegrator.ProductPage();
        }

        private void MifAbout(Item item)
        {
            m_diffIntegrator.About();
        }

        private void MifContactUs(Item item)
        {
            m_diffIntegrator.ContactUs();
        }

        private void MifActivate(Item item)
        {
            m_diffIntegrator.Activate();
        }

        private void MifGetUpdates(Item item)
        {
            // Passes false to CheckForUpdates; the flag's meaning lies in DiffIntegrator.
            m_diffIntegrator.CheckForUpdates(false);
        }

        #endregion

        /// <summary>
        /// Sets the selected Object Explorer database as the source (true) or destination (false)
        /// of the comparison, creating the compare window on first use.
        /// </summary>
        private void SetSources(bool isSource)
        {
            try
            {
                // With nothing selected the command does nothing; a selected node whose Session
                // chain is null throws NullReferenceException, which the first catch turns into a
                // prompt to pick a database.
                if (ObjectExplorer.SelectedSQLNode == null) return;

                var mssqlConnectionInfo = ObjectExplorer.SelectedSQLNode.Session.Session;
                // Integrated authentication is assumed when the connection has no login; the
                // as-cast yields null when Init returns anything other than a DiffDatabaseInfo,
                // and the method then returns without a message.
                var dbInfo =
                    DiffSessionEx.Init(mssqlConnectionInfo.ServerName, mssqlConnectionInfo.DatabaseName,
                        string.IsNullOrEmpty(mssqlConnectionInfo.Login), mssqlConnectionInfo.Login, 
                        mssqlConnectionInfo.Password, mssqlConnectionInfo.StoreEncryptedPassword, mssqlConnectionInfo.AuthenticationMethod) as DiffDatabaseInfo;

                if (dbInfo == null) return;

                // When a compare window is already open, only the chosen side is updated and no
                // second window is created.
                if (m_addinCompareControl != null)
                {
                    if (isSource)
                        m_addinCompareControl.SetSourceDatabase(dbInfo);
                    else
                        m_addinCompareControl.SetDestinationDatabase(dbInfo);
                    return;
                }

                // On version 16 of the host the control is built inside a system-aware DPI scope;
                // otherwise it is built under the current DPI context.
                if (IsVS2019)
                {
                    using (DpiAwareness.EnterDpiScope(DpiAwarenessContext.SystemAware))
                        m_addinCompareControl = new IntegrationCompareControl();
                }
                else
                    m_addinCompareControl = new IntegrationCompareControl();

                AddinWindow compareWindow;
                if (IsVS2019)
                {
                    using (DpiAwareness.EnterDpiScope(DpiAwarenessContext.SystemAware))
                    {
                        // Each new window gets a fresh brace-formatted GUID as its identifier, so
                        // closing and reopening never reuses an id.
                        compareWindow = NewAddinWindow("Schema compare", Guid.NewGuid().ToString("B"), m_addinCompareControl, WindowDocking.Floating);

                        // The window stays hidden when GetActiveNode finds no selected node with a
                        // session, and is shown otherwise.
                        if (GetActiveNode() == null)
                            compareWindow.Hide();
                        else
                            compareWindow.Show(true);
                    }
                }
                else
                {
                    compareWindow = NewAddinWindow("Schema compare", Guid.NewGuid().ToString("B"), m_addinCompareControl, WindowDocking.Floating);

                    if (GetActiveNode() == null)
                        compareWindow.Hide();
                    else
                        compareWindow.Show(true);
                }

                // The new control receives the database read before the window was created.
                if (isSource)
                    m_addinCompareControl.SetSourceDatabase(dbInfo);
                else
                    m_addinCompareControl.SetDestinationDatabase(dbInfo);

                // The selection is then read a second time, after the window has been created and
                // possibly shown, and the same side is set again from whatever node is selected
                // now.
                if (ObjectExplorer.SelectedSQLNode == null) return;

                mssqlConnectionInfo = ObjectExplorer.SelectedSQLNode.Session.Session;
                dbInfo =
                    DiffSessionEx.Init(mssqlConnectionInfo.ServerName, mssqlConnectionInfo.DatabaseName,
                        string.IsNullOrEmpty(mssqlConnectionInfo.Login), mssqlConnectionInfo.Login,
                        mssqlConnectionInfo.Password, mssqlConnectionInfo.StoreEncryptedPassword, mssqlConnectionInfo.AuthenticationMethod) as DiffDatabaseInfo;

                if (dbInfo == null) return;

                if (m_addinCompareControl != null)
                {
                    if (isSource)
                        m_addinCompareControl.SetSourceDatabase(dbInfo);
                    else
                        m_addinCompareControl.SetDestinationDatabase(dbInfo);
                }
            }
            catch (NullReferenceException nex)
            {
                // Shown for NullReferenceException, for example when the selected node or its
                // session chain is null while being read.
                DiffMessage.Info(@"Select a database to initiate schema comparison");
                DiffLogger.Instance.Exception(nex);
            }
            catch (Exception ex)
            {
                // Any other failure is reported with the main window as owner and also logged.
                DiffMessage.Exception(MainWindow, ex);
                DiffLogger.Instance.Exception(ex);
            }
        }

        private void MifSetAsSource(Item item)
        {
            SetSources(true);
        }

        private void MifSetAsDestination(Item item)
        {
            SetSources(false);
        }

        /// <summary>
        /// Gets the active node.
        /// </summary>
        /// <returns></returns>
        private SqlNode GetActiveNode()
        {
            // Builds a SqlNode snapshot of the current Object Explorer selection, or returns null
            // when no node is selected or the selected node has no session.
            string type = null;
            string parentType = null;
            string schema = null;
            string parentName = null;
            string parentSchema = null;

            if (ObjectExplorer.SelectedSQLNode?.Session == null) return null;

            // With a parent node, its name, schema and type are copied; otherwise only the
            // ParentName string is available and parentSchema and parentType stay null.
            if (ObjectExplorer.SelectedSQLNode.Parent != null)
            {
                parentName = ObjectExplorer.SelectedSQLNode.Parent.Name;
                parentSchema = ObjectExplorer.SelectedSQLNode.Parent.Schema;
                parentType = ObjectExplorer.SelectedSQLNode.Parent.Type;
            }
            else
            {
                parentName = ObjectExplorer.SelectedSQLNode.ParentName;
            }

            type = ObjectExplorer.SelectedSQLNode.Type;
            schema = ObjectExplorer.SelectedSQLNode.Schema;

            return new SqlNode(ObjectExplorer.SelectedSQLNode.Name, schema, parentName, parentSchema, type,
                parentType, new Session(ObjectExplorer.SelectedSQLNode.Session.Session));
        }

        /// <summary>
        /// Sets the active node.
        /// </summary>
        /// <param name="node">The node.</param>
        private void SetActiveNode(SqlNode node)
        {
            // Maps a SqlNode back to a host node with an empty server-type GUID and selects it;
            // the selection is left unchanged when the host finds no match.
            if (node == null) return;

            var session = new EFCurrentSession(node.Session.CurrentSession, Guid.Empty);
            var activeNode = ObjectExplorer.GetNode(session, node.Type, node.SchemaName, node.ObjectName, node.ParentName);

            if (activeNode != null)
                ObjectExplorer.SelectedSQLNode = activeNode;
        }

        private void NewQueryWindow(string caption = "", string content = "", Session session = null)
        {
            if (session != null)
            {
                // An empty ServerType maps to Guid.Empty; a non-empty value must be in GUID format
                // or the Guid constructor throws FormatException.
                var serverType = Guid.Empty;
                if (!string.IsNullOrEmpty(session.ServerType)) serverType = new Guid(session.ServerType);
                OpenNewQuery(caption, content, new EFCurrentSession(session.CurrentSession, serverType));
            }
            else
                OpenNewQuery(caption, content, new EFCurrentSession());
        }

        /// <summary>
        /// Shows the object explorer menu item only for database nodes
        /// </summary>
        private void SetObjectExplorerMenuItemsVisibility(object s, EventArgs e)
        {
            // Makes the submenu visible only when the selected node is a database; every early
            // return leaves the previous visibility unchanged.
            ServerObjectType nodeType;

            if (s == null || ObjectExplorer == null) return;

            var item = s as Item;

            if (item == null) return;

            // SSMS reports the node type directly, while other hosts require a selected SQL node
            // and read its ObjType.
            if (IDE == Common.Extensibility.Enums.IDE.SSMS)
                nodeType = ObjectExplorer.SelectedNodeType;
            else
            {
                var sqlNode = ObjectExplorer.SelectedSQLNode;

                if (sqlNode == null) return;

                nodeType = sqlNode.ObjType;
            }

            item.Visible = nodeType == ServerObjectType.Database;
        }

        #region AssemblyResolve
        private Assembly CurrentDomain_AssemblyResolve(object sender, ResolveEventArgs args)
        {
            // Strips version, culture and public key token so the file-system probes below can use
            // the simple name.
            var assmName = new AssemblyName(args.Name).Name;

            // Satellite resource and serializer assemblies are never resolved here; returning null
            // lets the runtime go on to the next handler.
            if (assmName.ToLower().EndsWith("resources") || assmName.ToLower().EndsWith("xmlserializers"))
                return null;

            // The full display name is kept for the referenced-list check and as the cache key, so
            // version, culture and token must match, ignoring case.
            var searchParam = args.Name;
            var isReferencedAssm = false;

            DiffLogger.Instance.Info($"Resolving: {assmName}");

            // First probe is name.dll beside the add-in; when that file is missing, the Addins
            // subfolders are tried in list order, with the Subversion and Perforce folders picked
            // by process bitness.
            var dir = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            var filePath = Path.Combine(dir, $"{assmName}.dll");
            // An existing SelsaRen.Engine.Core.dll beside the add-in is deliberately not loaded
            // here; that request falls through to the explicit mapping onto the x86 file further
            // down.
            if (!File.Exists(filePath))
            {
                //Try to load the addin dll from Addins folder
                var addinFolders = new List<string> { "Git", "Mercurial", "SCLoader", "TFS" };

                // SVN folder
                addinFolders.Add("Subversion\\" + (Environment.Is64BitProcess ? "x64" : "x86"));

                // P4 folder
                addinFolders.Add("Perforce\\" + (Environment.Is64BitProcess ? "x64" : "x86"));

                // After this loop misses, filePath is left at the last folder tried, but the
                // checks below only look at assmName.
                foreach (var folder in addinFolders)
                {
                    filePath = Path.Combine(Path.Combine(dir, "Addins", folder), $"{assmName}.dll");
                    if (File.Exists(filePath)) return Assembly.LoadFrom(filePath);
                }
            }
            else if (filePath !=
                     Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location),
                         "SelsaRen.Engine.Core.dll")) return Assembly.LoadFrom(filePath);

            // Tries the x86 file and, if loading it throws, the x64 file; if both fail the error
            // is logged and null is returned.
            if (assmName.ToUpper() == "SELSAREN.BACKUPCORE")
            {
                Assembly assembly = null;

                try
                {
                    //Load x86, if fails, then x64
                    var assemblyPath = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location),
                        "SelsaRen.BackupCorex86.dll");

                    try
                    {
                        assembly = Assembly.LoadFrom(assemblyPath);
                        DiffLogger.Instance.Info("RESOLVED ASSEMBLY  with Assembly.Load -" + assemblyPath);
                    }
                    catch (Exception)
                    {
                        assemblyPath = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location),
                            "SelsaRen.BackupCorex64.dll");

                        assembly = Assembly.LoadFrom(assemblyPath);
                        DiffLogger.Instance.Info("RESOLVED ASSEMBLY  with Assembly.Load -" + assemblyPath);
                    }
                }
                catch (Exception ex)
                {
                    DiffLogger.Instance.Exception(ex);
                }

                return assembly;
            }

            // SelsaRen.Engine is always taken from the add-in folder; a load failure is logged and
            // null is returned.
            if (assmName.ToUpper() == "SELSAREN.ENGINE")
            {
                Assembly assembly = null;

                try
                {
                    var assemblyPath = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location),
                        "SelsaRen.Engine.dll");

                    assembly = Assembly.LoadFrom(assemblyPath);
                    DiffLogger.Instance.Info("RESOLVED ASSEMBLY  with Assembly.Load -" + assemblyPath);
                }
                catch (Exception ex)
                {
                    DiffLogger.Instance.Exception(ex);
                }

                return assembly;
            }

            // Maps the bitness-free engine core name onto the x86 file that ResolveAssemblies
            // already loaded up front.
            if (assmName.ToUpper() == "SELSAREN.ENGINE.CORE")
            {
                Assembly assembly = null;

                try
                {
                    var assemblyPath = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location),
                        "SelsaRen.Engine.Corex86.dll");

                    assembly = Assembly.LoadFrom(assemblyPath);
                    DiffLogger.Instance.Info("RESOLVED ASSEMBLY  with Assembly.Load -" + assemblyPath);
                }
                catch (Exception ex)
                {
                    DiffLogger.Instance.Exception(ex);
                }

                return assembly;
            }

            // Only names taken from the add-in's libraries, or the integration assembly itself,
            // reach the counted loader; anything else is left to other handlers.
            foreach (var refAssm in m_addinAssemblies)
                if (string.Equals(refAssm.FullName, searchParam, StringComparison.InvariantCultureIgnoreCase))
                {
                    isReferencedAssm = true;
                    break;
                }

            if (!isReferencedAssm && !string.Equals(m_diffAssm.FullName, searchParam, StringComparison.InvariantCultureIgnoreCase))
            {
                DiffLogger.Instance.Info("Assembly is not found in referenced assembly list");
                return null;
            }

            // Monitor locks are re-entrant, so a nested resolve of the same name raised by
            // Assembly.Load on this thread can enter again and see the raised count.
            lock (m_resolvingLock)
            {
                // Already-loaded assemblies skip the counting entirely and are returned from the
                // cache at the end.
                if (!m_loadedAssemblies.ContainsKey(searchParam.ToLower()))
                {
                    if (!m_resolvingAssemblies.ContainsKey(searchParam.ToLower()))
                        m_resolvingAssemblies.Add(searchParam.ToLower(), 1);
                    else
                        m_resolvingAssemblies[searchParam.ToLower()]++;

                    // Example: the first request for a name sets the count to 1 and calls
                    // Assembly.Load; if that raises AssemblyResolve again for the same name, the
                    // nested call sees 2 and searches Addins; a third attempt gives up.
                    int resolvingAssemblyCount = m_resolvingAssemblies[searchParam.ToLower()];

                    try
                    {
                        Assembly assembly;

                        switch (resolvingAssemblyCount)
                        {
                            case 1:
                                DiffLogger.Instance.Info("Assembly.Load -" + searchParam);
                                assembly = Assembly.Load(searchParam);
                                DiffLogger.Instance.Info("RESOLVED ASSEMBLY  with Assembly.Load -" + searchParam);
                                break;
                            case 2:
                                var assemblyFolder = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
                                // This return leaves the whole method with null and does not cache
                                // anything.
                                if (!Directory.Exists(assemblyFolder)) return null;

                                var tempResolvingDir = "Addins";
                                var tempResolvingAssmName = searchParam.Split(',')[0];
                                var tempFileName = Path.Combine(assemblyFolder, tempResolvingDir);

                                // Searches every subfolder of Addins and stops at the first file
                                // whose name matches, ignoring case; a missing Addins folder
                                // throws and ends in the catch below.
                                foreach (var name in Directory.GetFiles(tempFileName, "*.dll", SearchOption.AllDirectories))
                                {
                                    // The last backslash-separated segment is the bare file name.
                                    var nameToCheck = name.Split('\\')[name.Split('\\').Length - 1];

                                    DiffLogger.Instance.Info("tempFileName - " + nameToCheck + " - " + $"{tempResolvingAssmName}.dll");

                                    if (!string.Equals(nameToCheck, $"{tempResolvingAssmName}.dll", StringComparison.InvariantCultureIgnoreCase)) continue;

                                    tempFileName = name;
                                    break;
                                }

                                // When no file matched, tempFileName still holds the Addins folder
                                // path, LoadFrom throws, and the catch returns null.
                                DiffLogger.Instance.Info("Assembly.LoadFrom -" + tempFileName);
                                assembly = Assembly.LoadFrom(tempFileName);
                                DiffLogger.Instance.Info("RESOLVED ASSEMBLY  with Assembly.LoadFrom -" + tempFileName);
                                break;
                            // Reached from the third request onward, because counts are never
                            // lowered.
                            default:
                                DiffLogger.Instance.Warning($"Unable to resolve assembly '{searchParam}';");
                                return null;
                        }

                        // Re-checked because a nested resolve of the same name may already have
                        // cached an assembly.
                        if (assembly != null && !m_loadedAssemblies.ContainsKey(searchParam.ToLower()))
                            m_loadedAssemblies.Add(searchParam.ToLower(), assembly);

                        return assembly;
                    }
                    catch (Exception ex)
                    {
                        DiffLogger.Instance.Exception(ex);
                        return null;
                    }
                }

                // Serves repeat requests without loading again.
                return m_loadedAssemblies[searchParam.ToLower()];
            }
        }
        #endregion

        /// <summary>
        /// Loads the given library from location and records it as m_diffAssm, then appends the
        /// referenced-assembly names of that library, the integration library and the two libraries
        /// under Addins\SCLoader, logging each name it adds.
        /// </summary>
        private void FillDependingAssemblyList(string location, string subAssmName)
        {
            // LoadFile loads the exact file without binding context probing; only its metadata is
            // needed to list references.
            m_diffAssm = Assembly.LoadFile(Path.Combine(location, subAssmName));

            DiffLogger.Instance.Info("= = = = = Referenced assemblies of " + subAssmName + " = = = = =");

            foreach (var assmName in m_diffAssm.GetReferencedAssemblies())
            {
                m_addinAssemblies.Add(assmName);
                DiffLogger.Instance.Info(assmName.FullName);
            }

            var sDiffAssmName = "SelsaRen.Diff.Integration.dll";
            DiffLogger.Instance.Info($"= = = = = Referenced assemblies of {sDiffAssmName} = = = = =");
            // A missing file or a load failure throws out of this method and therefore out of
            // Initialize.
            foreach (var assmName in Assembly.LoadFile(Path.Combine(location, sDiffAssmName)).GetReferencedAssemblies())
                if (!m_addinAssemblies.Contains(assmName))
                {
                    m_addinAssemblies.Add(assmName);
                    DiffLogger.Instance.Info(assmName.FullName);
                }

            var sourceControlLoaderAssemblyName = "SelsaRen.Common.SC.dll";
            DiffLogger.Instance.Info($"= = = = = Referenced assemblies of {sourceControlLoaderAssemblyName} = = = = =");
            foreach (var assmName in Assembly.LoadFile(Path.Combine(Path.Combine(location, "Addins\\SCLoader"), sourceControlLoaderAssemblyName)).GetReferencedAssemblies())
                if (!m_addinAssemblies.Contains(assmName))
                {
                    m_addinAssemblies.Add(assmName);
                    DiffLogger.Instance.Info(assmName.FullName);
                }

            var sourceControlTFSAssemblyName = "SelsaRen.SourceControl.TFS.dll";
            DiffLogger.Instance.Info($"= = = = = Referenced assemblies of {sourceControlTFSAssemblyName} = = = = =");
            foreach (var assmName in Assembly.LoadFile(Path.Combine(Path.Combine(location, "Addins\\SCLoader"), sourceControlTFSAssemblyName)).GetReferencedAssemblies())
                if (!m_addinAssemblies.Contains(assmName))
                {
                    m_addinAssemblies.Add(assmName);
                    DiffLogger.Instance.Info(assmName.FullName);
                }
        }

        private void ResolveAssemblies()
        {
            // The library lists are filled before the resolver is registered, because the resolver
            // reads m_diffAssm and the name list.
            var dir = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            var subAssemblyName = "SelsaRen.Diff.Integration.dll";
            FillDependingAssemblyList(dir, subAssemblyName);

            // The x86 engine core is loaded up front; a request for SelsaRen.Engine.Core is
            // otherwise mapped to this same file by the resolver.
            Assembly.LoadFrom(Path.Combine(dir, "SelsaRen.Engine.Corex86.dll"));

            // Puts this add-in's resolver first: it reads the AssemblyResolve event's backing
            // field through reflection, removes every handler found there, adds
            // CurrentDomain_AssemblyResolve, then adds the old handlers back in their original
            // order.
            var domain = AppDomain.CurrentDomain;
            var eventInf = domain.GetType().GetEvent("AssemblyResolve");
            domain.GetType().GetFields(BindingFlags.Instance | BindingFlags.NonPublic);
            // The backing field is looked up as AssemblyResolve first and as _AssemblyResolve
            // second, since runtimes name it differently; if neither exists, fieldInf is null and
            // the next line throws.
            var fieldInf = domain.GetType().GetField(eventInf.Name, BindingFlags.Instance | BindingFlags.NonPublic) ?? domain.GetType().GetField("_" + eventInf.Name, BindingFlags.Instance | BindingFlags.NonPublic);
            var obj = fieldInf.GetValue(domain) as Delegate;
            // The field value is null while no handler is registered yet; there is then nothing to
            // move behind this add-in's handler.
            var delegateList = obj?.GetInvocationList() ?? new Delegate[0];
            // Handlers must be removed before the add-in's handler is added, so that they are
            // re-added after it and the add-in's handler is asked first.
            foreach (var del in delegateList) AppDomain.CurrentDomain.AssemblyResolve -= (ResolveEventHandler)del;

            AppDomain.CurrentDomain.AssemblyResolve += CurrentDomain_AssemblyResolve;

            // Earlier handlers still run, but only after CurrentDomain_AssemblyResolve.
            foreach (var del in delegateList) AppDomain.CurrentDomain.AssemblyResolve += (ResolveEventHandler)del;
        }

        private void Addin_OnThemeChanged(Theme theme)
        {
            // A repeat of the current theme is ignored, so themes are only re-applied on a real
            // change.
            if (m_theme == theme) return;
            
            m_theme = theme;
            ApplyTheme(m_theme);
        }

        public void ApplyTheme(Theme theme)
        {
            AddinTheme themeClass;

            // Blue and any unlisted Theme value share the default case.
            switch (theme)
            {
                case Theme.Light:
                    themeClass = new AddinTheme("Office 2013");
                    break;
                case Theme.Dark:
                    themeClass = new AddinTheme("Visual Studio 2013 Dark");
                    break;
                case Theme.Blue:
                default:
                    themeClass = new AddinTheme("Visual Studio 2013 Blue");
                    break;
            }

            // The chosen theme name is applied globally through Theming.ApplyThemes.
            Theming.ApplyThemes(themeClass);
        }

        /// <summary>
        /// Carries a theme name to Theming.ApplyThemes; the parameterless constructor keeps the
        /// dark theme name set on the field.
        /// </summary>
        private class AddinTheme : IThemeOptions
        {
            private string m_theme = "Visual Studio 2013 Dark";

            public AddinTheme()
            {

            }
            public AddinTheme(string theme)
            {
                m_theme = theme;
            }
            public string Theme
            {
                get { return m_theme; }
                set { m_theme = value; }
            }
        }
    }
}
