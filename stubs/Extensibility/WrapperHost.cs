// Stand-in for the IDE wrapper host itself (SelsaRen.Common.Extensibility): a main window with the
// add-in's menu and an Object Explorer tree of servers and databases. It creates the add-in as the host
// does ('new', Initialize(), InitializeMenuInternal()) and raises the host's events: main window shown,
// server connected and disconnected, theme changed, window closed. Tests drive it through this class.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using SelsaRen.Common.Extensibility.Enums;
using SelsaRen.Common.Extensibility.Windows;
using SelsaRen.Common.MsSQL.Db;

namespace SelsaRen.Common.Extensibility
{
    /// <summary>
    /// The stand-in IDE that hosts one add-in.
    /// </summary>
    public class WrapperHost
    {
        private readonly TreeView m_tree = new TreeView { Dock = DockStyle.Fill, HideSelection = false };
        private readonly ToolStripMenuItem m_addInMenu = new ToolStripMenuItem("SelsaRen") { Visible = false };

        /// <summary>
        /// Creates the IDE's main window: SSMS 18 by default.
        /// </summary>
        public WrapperHost(IDE ide = IDE.SSMS, int version = 18)
        {
            IDE = ide;
            Version = version;
            MainWindow = new Form { Text = ide + " " + version + " (stand-in of the wrapper host)", Width = 900, Height = 650 };
            var menuStrip = new MenuStrip();
            var serverMenu = new ToolStripMenuItem("&Server");
            serverMenu.DropDownItems.Add("&Disconnect", null, (sender, e) => Disconnect(SelectedServer()));
            var themeMenu = new ToolStripMenuItem("&Theme");
            foreach (Theme theme in Enum.GetValues(typeof(Theme)))
            {
                themeMenu.DropDownItems.Add(theme.ToString(), null, (sender, e) => SetTheme(theme));
            }
            m_addInMenu.DropDownOpening += (sender, e) => ShowItems(m_addInMenu.DropDownItems, AddIn.Menu);
            menuStrip.Items.AddRange(new ToolStripItem[] { serverMenu, themeMenu, m_addInMenu });
            MainWindow.Controls.Add(m_tree);
            MainWindow.Controls.Add(menuStrip);
            MainWindow.MainMenuStrip = menuStrip;
            MainWindow.Load += (sender, e) => AddIn?.RaiseMainWindowShow();

            ObjectExplorer = new ObjectExplorer();
            ObjectExplorer.NodeSelecting += node => m_tree.SelectedNode = m_tree.Nodes.Cast<TreeNode>()
                .SelectMany(n => new[] { n }.Concat(n.Nodes.Cast<TreeNode>())).FirstOrDefault(n => n.Tag == node);
            m_tree.AfterSelect += (sender, e) => ObjectExplorer.SelectedSQLNode = (SQLNode)e.Node.Tag;
            m_tree.NodeMouseClick += Tree_NodeMouseClick;
        }

        #region Properties

        /// <summary>
        /// Gets the IDE's main window; the add-in's OnMainWindowShow is raised when it loads.
        /// </summary>
        public Form MainWindow { get; }

        /// <summary>
        /// Gets the IDE.
        /// </summary>
        public IDE IDE { get; }

        /// <summary>
        /// Gets the IDE's major version.
        /// </summary>
        public int Version { get; }

        /// <summary>
        /// Gets the IDE's theme.
        /// </summary>
        public Theme Theme { get; private set; } = Theme.Blue;

        /// <summary>
        /// Gets Object Explorer.
        /// </summary>
        public ObjectExplorer ObjectExplorer { get; }

        /// <summary>
        /// Gets the loaded add-in.
        /// </summary>
        public Wrapper AddIn { get; private set; }

        /// <summary>
        /// Gets the add-in windows that are open.
        /// </summary>
        public List<AddinWindow> Windows { get; } = new List<AddinWindow>();

        #endregion

        #region Add-in

        /// <summary>
        /// Loads the add-in class of the assembly as the host does: creates it, calls Initialize() and then
        /// InitializeMenuInternal(), and puts its menu into the main window.
        /// </summary>
        public Wrapper LoadAddIn(string assemblyPath)
        {
            var type = Assembly.LoadFrom(Path.GetFullPath(assemblyPath)).GetExportedTypes()
                .First(t => t.IsSubclassOf(typeof(Wrapper)) && !t.IsAbstract);
            var addIn = (Wrapper)Activator.CreateInstance(type);
            addIn.Host = this;
            AddIn = addIn;
            try
            {
                addIn.Initialize();
            }
            catch (Exception ex)
            {
                // The host logs an add-in whose start-up fails (here: the install's source-control
                // and engine files are not on this machine) and still shows its menus.
                Console.Error.WriteLine("The add-in's Initialize failed: " + ex.Message);
            }
            addIn.InitializeMenu();
            m_addInMenu.Visible = true;
            ShowItems(m_addInMenu.DropDownItems, addIn.Menu);
            if (MainWindow.Visible)
            {
                addIn.RaiseMainWindowShow();
            }
            return addIn;
        }

        /// <summary>
        /// Changes the IDE's theme and tells the add-in.
        /// </summary>
        public void SetTheme(Theme theme)
        {
            Theme = theme;
            AddIn?.RaiseThemeChanged(theme);
        }

        #endregion

        #region Menus

        /// <summary>
        /// Gets the paths of the visible items of the add-in's main menu, e.g. "Resources/About...".
        /// </summary>
        public IList<string> GetMenuItems()
        {
            return Paths(AddIn.Menu, string.Empty).Select(p => p.Key).ToList();
        }

        /// <summary>
        /// Clicks an item of the add-in's main menu given by its path.
        /// </summary>
        public void ClickMenu(string path)
        {
            Click(AddIn.Menu, path);
        }

        /// <summary>
        /// Gets the paths of the visible items of the add-in's menu for the selected node.
        /// </summary>
        public IList<string> GetNodeMenuItems()
        {
            return Paths(AddIn.NodeMenu, string.Empty).Select(p => p.Key).ToList();
        }

        /// <summary>
        /// Clicks an item of the add-in's menu for the selected node given by its path.
        /// </summary>
        public void ClickNodeMenu(string path)
        {
            Click(AddIn.NodeMenu, path);
        }

        private static IEnumerable<KeyValuePair<string, Item>> Paths(List<Item> items, string prefix)
        {
            items.ForEach(i => i.QueryStatus());
            foreach (var item in items.Where(i => i != Item.SEPARATOR && i.Visible))
            {
                string path = prefix + item.Caption;
                yield return new KeyValuePair<string, Item>(path, item);
                foreach (var child in Paths(item.Items, path + "/"))
                {
                    yield return child;
                }
            }
        }

        private static void Click(List<Item> items, string path)
        {
            var item = Paths(items, string.Empty).FirstOrDefault(p => p.Key == path).Value;
            if (item == null)
            {
                throw new ArgumentException(string.Format("No menu item '{0}'.", path));
            }
            item.Click();
        }

        /// <summary>
        /// Fills WinForms menu items from the add-in's items, after asking the add-in for their state.
        /// </summary>
        private static void ShowItems(ToolStripItemCollection target, List<Item> items)
        {
            target.Clear();
            foreach (var item in items)
            {
                item.QueryStatus();
                if (item == Item.SEPARATOR || item.BeginGroup)
                {
                    target.Add(new ToolStripSeparator());
                }
                if (item == Item.SEPARATOR || !item.Visible)
                {
                    continue;
                }
                var menuItem = new ToolStripMenuItem(item.Caption, item.Image, (sender, e) => item.Click())
                {
                    ToolTipText = item.ToolTip,
                    Checked = item.IsChecked,
                    Enabled = item.Enabled
                };
                ShowItems(menuItem.DropDownItems, item.Items);
                target.Add(menuItem);
            }
        }

        private void Tree_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            if (e.Button != MouseButtons.Right || AddIn == null)
            {
                return;
            }
            m_tree.SelectedNode = e.Node;
            var menu = new ContextMenuStrip();
            ShowItems(menu.Items, AddIn.NodeMenu);
            if (menu.Items.OfType<ToolStripMenuItem>().Any())
            {
                menu.Show(m_tree, e.Location);
            }
        }

        #endregion

        #region Object Explorer and windows

        /// <summary>
        /// Connects Object Explorer to a server, lists its databases and tells the add-in; a null user
        /// name means Windows authentication.
        /// </summary>
        public void Connect(string serverName, string userName, string password, params string[] databases)
        {
            var server = new SQLNode(serverName, ServerObjectType.Server, null, Session(serverName, string.Empty, userName, password));
            var serverNode = new TreeNode(serverName) { Tag = server };
            ObjectExplorer.Nodes.Add(server);
            foreach (var database in databases)
            {
                var node = new SQLNode(database, ServerObjectType.Database, server, Session(serverName, database, userName, password));
                ObjectExplorer.Nodes.Add(node);
                serverNode.Nodes.Add(new TreeNode(database) { Tag = node });
            }
            m_tree.Nodes.Add(serverNode);
            serverNode.Expand();
            AddIn?.RaiseServerConnection(server.Session, true);
        }

        /// <summary>
        /// Disconnects Object Explorer from a server and tells the add-in.
        /// </summary>
        public void Disconnect(string serverName)
        {
            var serverNode = m_tree.Nodes.Cast<TreeNode>().FirstOrDefault(n => n.Text == serverName);
            if (serverNode == null)
            {
                return;
            }
            var server = (SQLNode)serverNode.Tag;
            m_tree.Nodes.Remove(serverNode);
            ObjectExplorer.Nodes.RemoveAll(n => n == server || n.Parent == server);
            if (ObjectExplorer.SelectedSQLNode == server || ObjectExplorer.SelectedSQLNode?.Parent == server)
            {
                ObjectExplorer.SelectedSQLNode = null;
            }
            AddIn?.RaiseServerConnection(server.Session, false);
        }

        /// <summary>
        /// Selects the node of a server, or of one of its databases.
        /// </summary>
        public void SelectNode(string serverName, string databaseName = null)
        {
            var node = ObjectExplorer.Nodes.FirstOrDefault(n => (databaseName == null ? n.Parent == null && n.Name == serverName
                : n.Parent != null && n.Parent.Name == serverName && n.Name == databaseName));
            if (node == null)
            {
                throw new ArgumentException(string.Format("Object Explorer has no node {0} {1}.", serverName, databaseName));
            }
            ObjectExplorer.SelectedSQLNode = node;
        }

        private string SelectedServer()
        {
            var node = ObjectExplorer.SelectedSQLNode;
            return node == null ? null : (node.Parent ?? node).Name;
        }

        private static EFCurrentSession Session(string serverName, string databaseName, string userName, string password)
        {
            return new EFCurrentSession(new MsSQLConnectionInfo(serverName, databaseName, userName == null, userName ?? string.Empty, password ?? string.Empty), Guid.Empty);
        }

        /// <summary>
        /// Creates a hidden add-in window of the control, owned by the main window.
        /// </summary>
        internal AddinWindow NewAddinWindow(string caption, Control control)
        {
            var window = new AddinWindow(caption, control, MainWindow);
            Windows.Add(window);
            window.Form.Disposed += (sender, e) => Windows.Remove(window);
            return window;
        }

        /// <summary>
        /// Opens a query window with the text, titled with the caption and the session's server and database.
        /// </summary>
        internal void OpenNewQuery(string caption, string content, EFCurrentSession session)
        {
            var form = new Form { Text = caption + " - " + session.Session.ServerName + "." + session.Session.DatabaseName, Owner = MainWindow, Width = 700, Height = 500 };
            form.Controls.Add(new TextBox { Multiline = true, Dock = DockStyle.Fill, ScrollBars = ScrollBars.Both, Text = content });
            form.Show();
        }

        #endregion
    }
}
