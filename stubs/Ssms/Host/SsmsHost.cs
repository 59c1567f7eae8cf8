// Stand-in for SQL Server Management Studio itself: a main window with a menu, an Object Explorer and
// a tool-window area, that loads an add-in as the studio does (OnConnection, OnStartupComplete,
// QueryStatus/Exec on a menu click, OnBeginShutdown and OnDisconnection). Tests drive it through
// this class: load the add-in, list and click its menus, select a node, read the tool windows.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using EnvDTE;
using EnvDTE80;
using Extensibility;
using Microsoft.SqlServer.Management.UI.VSIntegration;
using Microsoft.SqlServer.Management.UI.VSIntegration.Editors;
using Microsoft.SqlServer.Management.UI.VSIntegration.ObjectExplorer;
using SqlPackageBase.Interfaces;

namespace SsmsStandIn
{
    /// <summary>
    /// The stand-in studio.
    /// </summary>
    public class SsmsHost : IServiceProvider
    {
        /// <summary>
        /// The class that the SSMS add-in registers for the studio to create.
        /// </summary>
        public const string DefaultAddInClass = "SelsaRen.Diff.Ssms.SsmsCommandTarget";

        private readonly ObjectExplorerService m_objectExplorer = new ObjectExplorerService();
        private readonly ContextMenuStrip m_nodeMenu = new ContextMenuStrip();
        private object m_addIn;
        private int m_queryCount;

        /// <summary>
        /// Creates the studio's window and services and puts them into the <see cref="ServiceCache"/>.
        /// </summary>
        public SsmsHost()
        {
            MainWindow = new Form { Text = "SQL Server Management Studio (stand-in)", Width = 1100, Height = 750 };
            var menuStrip = new MenuStrip();
            ToolWindowArea = new TabControl { Dock = DockStyle.Fill };
            var split = new SplitContainer { Dock = DockStyle.Fill, FixedPanel = FixedPanel.Panel1 };
            split.Panel1.Controls.Add(m_objectExplorer.Tree);
            split.Panel2.Controls.Add(ToolWindowArea);
            MainWindow.Controls.Add(split);
            MainWindow.Controls.Add(menuStrip);
            MainWindow.MainMenuStrip = menuStrip;
            MainWindow.Load += (sender, e) => split.SplitterDistance = 280;

            Dte = new DteStandIn(this);
            Commands = new CommandsStandIn(this);
            Windows = new WindowsStandIn(this);
            MenuBar = new CommandBarStandIn("MenuBar", menuStrip.Items, Dte.Proxy);
            CommandBars = new CommandBarsStandIn(MenuBar);
            var file = MenuBar.AddControl(true, "&File", null);
            file.PopupBar.Name = "File";
            file.PopupBar.AddControl(false, "New &Query", null).Clicked = () => ServiceCache.ScriptFactory.CreateNewBlankScript(ScriptType.Sql);
            file.PopupBar.AddControl(false, "E&xit", null).Clicked = MainWindow.Close;
            MenuBar.AddControl(true, "&Tools", null).PopupBar.Name = "Tools";

            ServiceCache.ServiceProvider = this;
            ServiceCache.ExtensibilityModel = (DTE2)Dte.Proxy;
            ServiceCache.ScriptFactory = new ScriptFactoryStandIn(this);
            ServiceCache.MainShellWindow = MainWindow;

            m_objectExplorer.Tree.NodeMouseClick += Tree_NodeMouseClick;
            MainWindow.FormClosing += (sender, e) => UnloadAddIn(ext_DisconnectMode.ext_dm_HostShutdown);
        }

        #region Properties

        /// <summary>
        /// Gets the main window.
        /// </summary>
        public Form MainWindow { get; }

        /// <summary>
        /// Gets the Object Explorer tree.
        /// </summary>
        public TreeView ObjectExplorer
        {
            get { return m_objectExplorer.Tree; }
        }

        /// <summary>
        /// Gets the tool-window area: a tab for each tool window and query window.
        /// </summary>
        public TabControl ToolWindowArea { get; }

        /// <summary>
        /// Gets the controls of the open tool windows and query windows.
        /// </summary>
        public IList<Control> ToolWindows
        {
            get { return ToolWindowArea.TabPages.Cast<TabPage>().Select(p => p.Controls[0]).ToList(); }
        }

        /// <summary>
        /// Gets the application object handed to the add-in.
        /// </summary>
        public DteStandIn Dte { get; }

        /// <summary>
        /// Gets the named commands.
        /// </summary>
        public CommandsStandIn Commands { get; }

        /// <summary>
        /// Gets the windows.
        /// </summary>
        public WindowsStandIn Windows { get; }

        /// <summary>
        /// Gets the main menu bar.
        /// </summary>
        public CommandBarStandIn MenuBar { get; }

        /// <summary>
        /// Gets the command bars.
        /// </summary>
        public CommandBarsStandIn CommandBars { get; }

        #endregion

        #region Add-in

        /// <summary>
        /// Loads an add-in as the studio does at its start: creates the class, connects it and tells it
        /// that the start is complete. The add-in's own assemblies are found beside it.
        /// </summary>
        public void LoadAddIn(string assemblyPath, string className = DefaultAddInClass)
        {
            var assembly = Assembly.LoadFrom(Path.GetFullPath(assemblyPath));
            m_addIn = assembly.CreateInstance(className);
            if (m_addIn == null)
            {
                throw new ArgumentException(string.Format("{0} has no class {1}.", assemblyPath, className));
            }
            var addInObject = new AddInStandIn(m_addIn);
            Array custom = new object[0];
            ((IDTExtensibility2)m_addIn).OnConnection(Dte.Proxy, ext_ConnectMode.ext_cm_Startup, addInObject.Proxy, ref custom);
            ((IDTExtensibility2)m_addIn).OnStartupComplete(ref custom);
        }

        /// <summary>
        /// Unloads the add-in: at the studio's shutdown it is first told that the shutdown begins.
        /// </summary>
        public void UnloadAddIn(ext_DisconnectMode mode = ext_DisconnectMode.ext_dm_UserClosed)
        {
            if (m_addIn == null)
            {
                return;
            }
            var addIn = (IDTExtensibility2)m_addIn;
            m_addIn = null;
            Array custom = new object[0];
            if (mode == ext_DisconnectMode.ext_dm_HostShutdown)
            {
                addIn.OnBeginShutdown(ref custom);
            }
            addIn.OnDisconnection(mode, ref custom);
        }

        /// <summary>
        /// Runs a named command of the add-in when its status says it is enabled.
        /// </summary>
        public void ExecCommand(string commandName)
        {
            var target = m_addIn as IDTCommandTarget;
            if (target == null)
            {
                return;
            }
            var status = vsCommandStatus.vsCommandStatusUnsupported;
            object commandText = null;
            target.QueryStatus(commandName, vsCommandStatusTextWanted.vsCommandStatusTextWantedNone, ref status, ref commandText);
            if ((status & vsCommandStatus.vsCommandStatusEnabled) == 0)
            {
                return;
            }
            object variantIn = null;
            object variantOut = null;
            bool handled = false;
            target.Exec(commandName, vsCommandExecOption.vsCommandExecOptionDoDefault, ref variantIn, ref variantOut, ref handled);
        }

        #endregion

        #region Menus

        /// <summary>
        /// Gets the paths of the main menu's items, e.g. "Tools/Options", without the '&amp;' marks.
        /// </summary>
        public IList<string> GetMenuItems()
        {
            return Paths(MainWindow.MainMenuStrip.Items, string.Empty).Select(p => p.Key).ToList();
        }

        /// <summary>
        /// Clicks a main menu item given by its path.
        /// </summary>
        public void ClickMenu(string path)
        {
            Click(Paths(MainWindow.MainMenuStrip.Items, string.Empty), path);
        }

        /// <summary>
        /// Gets the paths of the items that the add-ins put into the selected node's context menu.
        /// </summary>
        public IList<string> GetNodeMenuItems()
        {
            return Paths(SelectedNodeMenu().GetMenuItems(), string.Empty).Select(p => p.Key).ToList();
        }

        /// <summary>
        /// Clicks an item of the selected node's context menu given by its path.
        /// </summary>
        public void ClickNodeMenu(string path)
        {
            Click(Paths(SelectedNodeMenu().GetMenuItems(), string.Empty), path);
        }

        private HierarchyObject SelectedNodeMenu()
        {
            var node = ObjectExplorer.SelectedNode as LazyNode;
            if (node == null)
            {
                throw new InvalidOperationException("No node is selected in Object Explorer.");
            }
            return (HierarchyObject)node.GetService(typeof(IMenuHandler));
        }

        private static IEnumerable<KeyValuePair<string, ToolStripMenuItem>> Paths(System.Collections.IEnumerable items, string prefix)
        {
            foreach (var item in items.OfType<ToolStripMenuItem>())
            {
                string path = prefix + item.Text.Replace("&", string.Empty);
                yield return new KeyValuePair<string, ToolStripMenuItem>(path, item);
                foreach (var child in Paths(item.DropDownItems, path + "/"))
                {
                    yield return child;
                }
            }
        }

        private static void Click(IEnumerable<KeyValuePair<string, ToolStripMenuItem>> items, string path)
        {
            var item = items.FirstOrDefault(p => string.Equals(p.Key, path, StringComparison.OrdinalIgnoreCase)).Value;
            if (item == null)
            {
                throw new ArgumentException(string.Format("No menu item '{0}'.", path));
            }
            item.PerformClick();
        }

        private void Tree_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            if (e.Button != MouseButtons.Right)
            {
                return;
            }
            ObjectExplorer.SelectedNode = e.Node;
            var items = SelectedNodeMenu().GetMenuItems();
            if (items.Length > 0)
            {
                m_nodeMenu.Items.Clear();
                m_nodeMenu.Items.AddRange(items);
                m_nodeMenu.Show(ObjectExplorer, e.Location);
            }
        }

        #endregion

        #region Object Explorer and windows

        /// <summary>
        /// Connects Object Explorer to a server and lists its databases; a null user name means
        /// Windows authentication.
        /// </summary>
        public void Connect(string serverName, string userName, string password, params string[] databases)
        {
            m_objectExplorer.AddServer(serverName, userName, password, databases);
        }

        /// <summary>
        /// Selects the node of a server, or of one of its databases.
        /// </summary>
        public void SelectNode(string serverName, string databaseName = null)
        {
            var node = ObjectExplorer.Nodes.Cast<TreeNode>().FirstOrDefault(n => ((NodeInformation)((LazyNode)n).GetService(typeof(INodeInformation))).Connection.ServerName == serverName);
            if (node != null && databaseName != null)
            {
                node = node.Nodes.Cast<TreeNode>().FirstOrDefault(n => n.Text == databaseName);
            }
            if (node == null)
            {
                throw new ArgumentException(string.Format("Object Explorer has no node {0} {1}.", serverName, databaseName));
            }
            ObjectExplorer.SelectedNode = node;
        }

        /// <summary>
        /// Shows a tool window's tab and selects it, or hides it.
        /// </summary>
        public void ShowToolWindow(TabPage page, bool visible)
        {
            if (!visible)
            {
                ToolWindowArea.TabPages.Remove(page);
                return;
            }
            if (!ToolWindowArea.TabPages.Contains(page))
            {
                ToolWindowArea.TabPages.Add(page);
            }
            ToolWindowArea.SelectedTab = page;
        }

        /// <summary>
        /// Opens an empty query window connected to the server (and database) selected in Object
        /// Explorer; with nothing selected it opens unconnected.
        /// </summary>
        public void OpenQueryWindow()
        {
            var node = ObjectExplorer.SelectedNode as LazyNode;
            var info = node == null ? null : (NodeInformation)node.GetService(typeof(INodeInformation));
            CurrentlyActiveWndConnectionInfo connection = null;
            string caption = "SQLQuery" + ++m_queryCount + ".sql";
            if (info != null)
            {
                var uiConnection = new UIConnectionInfo
                {
                    ServerName = info.Connection.ServerName,
                    AuthenticationType = info.Connection.UseIntegratedSecurity ? 0 : 1,
                    UserName = info.Connection.UserName,
                    Password = info.Connection.Password
                };
                if (info.Database != null)
                {
                    uiConnection.AdvancedOptions.Add("DATABASE", info.Database);
                }
                connection = new CurrentlyActiveWndConnectionInfo(uiConnection);
                caption += " - " + info.Connection.ServerName + (info.Database == null ? string.Empty : "." + info.Database);
            }
            var page = new TabPage(caption) { Tag = connection };
            page.Controls.Add(new TextBox { Multiline = true, Dock = DockStyle.Fill, ScrollBars = ScrollBars.Both });
            ShowToolWindow(page, true);
        }

        /// <summary>
        /// Serves the Object Explorer service.
        /// </summary>
        public object GetService(Type serviceType)
        {
            return serviceType == typeof(IObjectExplorerService) ? m_objectExplorer : null;
        }

        #endregion

        /// <summary>
        /// The script factory: it opens query windows and tells the connection of the selected one.
        /// </summary>
        private class ScriptFactoryStandIn : IScriptFactory
        {
            private readonly SsmsHost m_host;

            public ScriptFactoryStandIn(SsmsHost host)
            {
                m_host = host;
            }

            public CurrentlyActiveWndConnectionInfo CurrentlyActiveWndConnectionInfo
            {
                get { return m_host.ToolWindowArea.SelectedTab?.Tag as CurrentlyActiveWndConnectionInfo; }
            }

            public void CreateNewBlankScript(ScriptType scriptType)
            {
                m_host.OpenQueryWindow();
            }
        }
    }
}
