/*
 * Hooks into SQL Server Management Studio's Object Explorer to add a context menu to database
 * nodes and to pass node selections and menu clicks on to subscribers. The first NodeSelected call
 * attaches tree_AfterSelect to the Object Explorer tree. Each later selection reads the selected
 * node, adds the root menu and its child items to a Database node that lacks them, records the
 * menu in the shared menu list, and raises OnNodeSelected with an SsmsNodeContext built from the
 * node's context path and connection. Other helpers open files and query windows through DTE,
 * create or re-show the single compare tool window, and give it a tab picture through OLE.
 * SsmsObjectExplorerGuids and SsmsCommandIDs hold fixed identifiers.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using System.Windows.Forms;

using EnvDTE;
using EnvDTE80;

using Microsoft.Win32;

using Microsoft.SqlServer.Management.Common;
using Microsoft.SqlServer.Management.UI.VSIntegration;
using Microsoft.SqlServer.Management.UI.VSIntegration.ObjectExplorer;

using Microsoft.VisualStudio.CommandBars;

using SelsaRen.Diff.Integration;
using SelsaRen.Diff.Shared.UI;
using SelsaRen.Diff.Integration.UI.Controls.Compare;

namespace SelsaRen.Diff.Ssms.SsmsLibrary
{
    /// <summary>
    /// Manages SSMS addin integration with SelsaRen Diff by traversing context and menu items for particular objects
    /// </summary>
    public static class SsmsManager
    {
        #region Fields

        /// <summary>
        /// Taken by both SetEnabledStatus overloads, OpenDocument and OpenQuery, so their changes
        /// to menus and documents do not interleave; the selection and event paths do not take it.
        /// </summary>
        private static object Padlock = new object();
        /// <summary>
        /// Backing delegate for OnNodeSelected; its accessors replace it with
        /// Interlocked.CompareExchange instead of locking.
        /// </summary>
        private static EventHandler<SsmsNodeSelectedEventArgs> nodeSelected;
        /// <summary>
        /// Backing delegate for OnMenuItemClicked, updated the same way and invoked only through
        /// MenuItemClicked.
        /// </summary>
        private static EventHandler<SsmsMenuClickEventArgs> menuItemClicked;
        /// <summary>
        /// Holds every root menu added by AddToContextMenu, paired with its menu name; SsmsMenus
        /// hands out this same list instance, so callers see later additions.
        /// </summary>
        private static List<KeyValuePair<string, SsmsMenu>> menuList = new List<KeyValuePair<string, SsmsMenu>>();
        /// <summary>
        /// Last node reported as selected by Object Explorer; backs CurrentNodeInfo and is replaced
        /// only when the selection is non-empty.
        /// </summary>
        private static INodeInformation selectedNodeInfo;
        /// <summary>
        /// Becomes true once tree_AfterSelect is attached to the Object Explorer tree, so later
        /// NodeSelected calls return early and the handler is never attached twice.
        /// </summary>
        private static bool synchronousEventAdded = false;

        #endregion

        #region Methods
        /// <summary>
        /// With PreserveSig false, a failing HRESULT from the native call is raised as an exception
        /// instead of being returned, and ppvObj receives the created picture.
        /// </summary>
        [DllImport("olepro32.dll", PreserveSig = false)]
        public static extern void OleCreatePictureIndirect(ref PICTDESC pPictDesc, ref Guid riid,
            bool fOwn, out stdole.IPictureDisp ppvObj);

        public static MenuItem[] GetMenuItems()
        {
            return null;
        }

        /// <summary>
        /// Occurs when a node is selected in Object Explorer
        /// </summary>
        public static event EventHandler<SsmsNodeSelectedEventArgs> OnNodeSelected
        {
            // Lock-free add: read the current delegate, build a combined copy, and publish it only
            // if the field still holds what was read; if another thread changed it in between,
            // CompareExchange returns the newer value and the loop retries with it.
            add
            {
                EventHandler<SsmsNodeSelectedEventArgs> oldHandler;
                EventHandler<SsmsNodeSelectedEventArgs> current = nodeSelected;
                do
                {
                    oldHandler = current;
                    EventHandler<SsmsNodeSelectedEventArgs> newHandler =
                        (EventHandler<SsmsNodeSelectedEventArgs>)Delegate.Combine(oldHandler, value);
                    // CompareExchange returns whatever the field held before the call, so equality
                    // with oldHandler means this thread's swap took effect.
                    current = System.Threading.Interlocked.CompareExchange(ref nodeSelected, newHandler, oldHandler);
                } while (current != oldHandler);
            }
            // Same retry loop as add, using Delegate.Remove; removing the last subscriber leaves
            // the field null, which tree_AfterSelect treats as having no subscribers.
            remove
            {
                EventHandler<SsmsNodeSelectedEventArgs> oldHandler;
                EventHandler<SsmsNodeSelectedEventArgs> current = nodeSelected;
                do
                {
                    oldHandler = current;
                    EventHandler<SsmsNodeSelectedEventArgs> newHandler =
                        (EventHandler<SsmsNodeSelectedEventArgs>)Delegate.Remove(oldHandler, value);
                    current = System.Threading.Interlocked.CompareExchange(ref nodeSelected, newHandler, oldHandler);
                } while (current != oldHandler);
            }
        }

        /// <summary>
        /// Used to receive notification when a node has been selected in Object Explorer
        /// </summary>
        /// <param name="sender">The object that triggered this event</param>
        /// <param name="e">NodesChangedEventArgs containing event data</param>
        public static void NodeSelected(object sender, NodesChangedEventArgs e)
        {
            // After one successful run the AfterSelect handler is in place, so every later
            // notification returns here; if an earlier run failed, the flag is still false and the
            // hook is tried again.
            if (synchronousEventAdded) return;

            try
            {
                var objectExplorerService =
                    (IObjectExplorerService)ServiceCache.ServiceProvider.GetService(typeof(IObjectExplorerService));

                // The service does not expose its TreeView, so it is read from a private instance
                // field by reflection; the field name "tree" is tried first and
                // "objectExplorerTree" second.
                var treeViewField = objectExplorerService.GetType().GetField("tree",
                System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
                if (treeViewField == null)
                {
                         treeViewField = objectExplorerService.GetType().GetField("objectExplorerTree",
                         System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
                }
                // If neither field exists, treeViewField is null here; the resulting exception
                // goes to the catch below and leaves the flag unset.
                var domainTreeView = (TreeView)treeViewField.GetValue(objectExplorerService);

                domainTreeView.AfterSelect += new TreeViewEventHandler(tree_AfterSelect);

                // Set only after the handler is attached, so a failure above never marks the hook
                // as done.
                synchronousEventAdded = true;
            }
            catch(Exception exception)
            {
                LogHelper.LogException("(SsmsManager) Error handling NodeSelected single call", exception);
            }
        }

        /// <summary>
        /// Runs for each selection in the hooked tree; it asks the Object Explorer service for the
        /// selected nodes instead of using the TreeView event data.
        /// </summary>
        private static void tree_AfterSelect(object sender, TreeViewEventArgs e)
        {
            try
            {
                var objectExplorerService =
                    (IObjectExplorerService)ServiceCache.ServiceProvider.GetService(typeof(IObjectExplorerService));

                int count = 0;
                INodeInformation[] nodes;
                INodeInformation current = null;

                objectExplorerService.GetSelectedNodes(out count, out nodes);

                // Only the first selected node is used; when count is zero, current stays null and
                // the earlier CurrentNodeInfo is kept.
                if (count > 0)
                {
                    current = nodes[0];
                    CurrentNodeInfo = current;
                }

                if (current == null)
                {
                    LogHelper.LogWarning("(SsmsManager) Nothing selected in Object Explorer but AfterSelect was triggered");
                    return;
                }

                // The menu is added before subscribers run, so the SsmsMenus list carried in the
                // event arguments already includes a menu created for this node.
                AddToContextMenu(current);

                // Copying the delegate into a local means that a subscriber removed on another
                // thread after the null check cannot turn the call into a null invocation.
                EventHandler<SsmsNodeSelectedEventArgs> handler = nodeSelected;
                if (handler != null)
                {
                    var nodeContext = new SsmsNodeContext(current.Context, current.Connection);
                    var menuItems = SsmsMenus;
                    SsmsNodeSelectedEventArgs selectedNode = new SsmsNodeSelectedEventArgs(nodeContext, menuItems);
                    // The node itself is passed as sender; an exception thrown by a subscriber is
                    // caught and logged below instead of reaching the tree.
                    handler(current, selectedNode);
                }

            }
            catch (Exception exception)
            {
                LogHelper.LogException("(SsmsManager) Error handling Object Explorer tree AfterSelect", exception);
            }
        }


        /// <summary>
        /// Occurs when an SsmsMenu menu item is invoked/selected
        /// </summary>
        public static event EventHandler<SsmsMenuClickEventArgs> OnMenuItemClicked
        {
            add
            {
                EventHandler<SsmsMenuClickEventArgs> _oldHandler;
                //Ensure the new handle is added in an atomic operation
                EventHandler<SsmsMenuClickEventArgs> _current = menuItemClicked;
                do
                {
                    _oldHandler = _current;
                    EventHandler<SsmsMenuClickEventArgs> _newHandler =
                        (EventHandler<SsmsMenuClickEventArgs>)Delegate.Combine(_oldHandler, value);
                    _current = System.Threading.Interlocked.CompareExchange(ref menuItemClicked, _newHandler, _oldHandler);
                }
                while (_current != _oldHandler);
            }
            remove
            {
                EventHandler<SsmsMenuClickEventArgs> _oldHandler;
                //Ensure the handle is removed in an atomic operation
                EventHandler<SsmsMenuClickEventArgs> _current = menuItemClicked;
                do
                {
                    _oldHandler = _current;
                    EventHandler<SsmsMenuClickEventArgs> _newHandler =
                        (EventHandler<SsmsMenuClickEventArgs>)Delegate.Remove(_oldHandler, value);
                    _current = System.Threading.Interlocked.CompareExchange(ref menuItemClicked, _newHandler, _oldHandler);
                }
                while (_current != _oldHandler);
            }
        }

        /// <summary>
        /// Used to receive notification when a new SsmsMenu item is selected
        /// </summary>
        /// <param name="sender">The menu item that was clicked</param>
        /// <param name="e">Event Arguments triggered after the SsmsMenu item has been clicked</param>
        public static void MenuItemClicked(object sender, SsmsMenuClickEventArgs e)
        {
            // Raises OnMenuItemClicked with the caller's sender and arguments unchanged; with no
            // subscribers the call does nothing.
            EventHandler<SsmsMenuClickEventArgs> handler = menuItemClicked;
            if (handler != null)
            {
               handler(sender, e);
            }
        }

        /// <summary>
        /// Gets the list of SsmsMenu items.
        /// </summary>
        public static List<KeyValuePair<string, SsmsMenu>> SsmsMenus
        {
            get
            {
                // Returns the live list, not a copy; adding or removing entries through it changes
                // what later OnNodeSelected events carry.
                return menuList;
            }
        }

        /// <summary>
        /// Returns the node type from the SSMS Object Explore context
        /// </summary>
        public static string GetNodeType(string contextInfo)
        {
            // Quoted values may contain '/', so each quoted run, quotes included, is first swapped
            // for a $index$ placeholder; then the path is split on '/' and the placeholders are
            // restored. The pattern needs at least one non-quote character between the quotes, so
            // an empty '' is not matched.
            Regex regexQuotes = new Regex(@"['][^']+[']");
            MatchCollection quotesMatches = regexQuotes.Matches(contextInfo);

            if (quotesMatches != null && quotesMatches.Count > 0)
            {
                // Working from the last match backwards keeps the Index of every earlier match
                // valid, because only text after that match changes length.
                for (int matchIndex = quotesMatches.Count - 1; matchIndex >= 0; matchIndex--)
                {
                    Match quotesMatch = quotesMatches[matchIndex];
                    if (quotesMatch.Index == 0)
                    {
                        contextInfo = String.Format("${0}$", matchIndex)
                            + (contextInfo.Length != quotesMatch.Length ? contextInfo.Substring(quotesMatch.Length) : String.Empty);
                    }
                    else
                    {
                        contextInfo = contextInfo.Substring(0, quotesMatch.Index) + String.Format("${0}$", matchIndex)
                            + (contextInfo.Length != (quotesMatch.Index + quotesMatch.Length) ? contextInfo.Substring(quotesMatch.Index + quotesMatch.Length) : String.Empty);
                    }
                }
            }

            // For "Server[@Name='a/b']/Database[@Name='d']" the text is now
            // "Server[@Name=$0$]/Database[@Name=$1$]", so it splits into exactly two segments,
            // whose placeholders the loop below restores.
            var nodeTypes = contextInfo.Split('/');
            for (int nodeTypeIndex = 0; nodeTypeIndex < nodeTypes.Length; nodeTypeIndex++)
            {
                string nodeTypeString = nodeTypes[nodeTypeIndex];
                for (int matchIndex = 0; matchIndex < quotesMatches.Count; matchIndex++)
                {
                    nodeTypeString = nodeTypeString.Replace(String.Format("${0}$", matchIndex), quotesMatches[matchIndex].Value);
                }
                nodeTypes[nodeTypeIndex] = nodeTypeString;
            }

            string nodeType = null;
            // The node type is the last segment's text before its first '[', or the whole segment
            // when it has no bracket; "Database[@Name='d']" gives "Database".
            if (!nodeTypes[nodeTypes.Length - 1].Contains("["))
            {
                nodeType = nodeTypes[nodeTypes.Length - 1];
            }
            else
            {
                nodeType = nodeTypes[nodeTypes.Length - 1].Substring(0, nodeTypes[nodeTypes.Length - 1].IndexOf("["));
            }

            // A Folder node takes its parent segment's type as a prefix, so at least two segments
            // are required here; under "Database[...]" the result starts as "Database_Folder".
            if (nodeType == "Folder")
            {
                string folderString = nodeTypes[nodeTypes.Length - 1];
                if (!nodeTypes[nodeTypes.Length - 2].Contains("["))
                {
                    nodeType = nodeTypes[nodeTypes.Length - 2] + "_" + nodeType;
                }
                else
                {
                    nodeType = nodeTypes[nodeTypes.Length - 2].Substring(0, nodeTypes[nodeTypes.Length - 2].IndexOf("[")) + "_" + nodeType;
                }
                if (folderString.Contains("@Type"))
                {
                    // The offset 7 is the length of "@Type='", so the text from there up to the
                    // segment's last quote is appended; "Folder[@Type='Tables']" under a Database
                    // segment yields "Database_Folder_Tables".
                    nodeType = nodeType + "_" + folderString.Substring(folderString.IndexOf("@Type") + 7, folderString.LastIndexOf("'", StringComparison.Ordinal) - folderString.IndexOf("@Type") - 7);
                }
            }
            return nodeType;
        }

        /// <summary>
        /// Packs a name, a caption and an image into the description that GetChildMenus collects.
        /// </summary>
        private static SsmsMenuItemDescription CreateMenuItemDescription(string name, string text, string nodetype, bool breakBefore,
            System.Drawing.Image image)
        {
            return new SsmsMenuItemDescription
            {
                Name = name,
                Text = text,
                Image = image,
                BreakBefore = false
            };
        }

        private static List<SsmsMenuItemDescription> GetChildMenus(string nodetype)
        {
            var childs = new List<SsmsMenuItemDescription>();

            // Only a node type equal to "Database", ignoring case, gets children, namely the
            // source and destination items; any other type returns an empty list.
            if (String.Compare(nodetype, "Database", System.StringComparison.OrdinalIgnoreCase) == 0)
            {
                childs.Add(CreateMenuItemDescription("SetAsSourceDatabase", "Set As Source Database", nodetype, false, ImageHelper.Instance[ImageHelper.Png16.Database_source]));
                childs.Add(CreateMenuItemDescription("SetAsDestinationDatabase", "Set As Destination Database", nodetype, false, ImageHelper.Instance[ImageHelper.Png16.Database_destination]));
            }

            return childs;
        }

        private static void AddToContextMenu(INodeInformation nodeInfo)
        {
            try
            {
                // The node also acts as a service provider. Its IMenuHandler is cast to
                // HierarchyObject to attach children and to IWinformsMenuHandler to read the items
                // already present. A failed cast lands in the catch and is only logged.
                var handler = (IServiceProvider) nodeInfo;
                var oeMenu = (HierarchyObject)handler.GetService(typeof(IMenuHandler));
                var nodeType = GetNodeType(nodeInfo.Context);

                //if database context menu is not selected exit
                if (String.Compare(nodeType, "Database", System.StringComparison.OrdinalIgnoreCase) != 0)
                    return;

                // Only one root description is built, but the loop below handles any number of
                // them.
                var menuDescriptions = new List<SsmsMenuDescription>();

                SsmsMenuDescription diffDatabaseMenu = default(SsmsMenuDescription);
                diffDatabaseMenu.Name = @"menuDiffDatabase";
                diffDatabaseMenu.Text = @"SelsaRen Diff";
                diffDatabaseMenu.NodeType = nodeType;
                diffDatabaseMenu.BreakBefore = false;
                // The resource image is copied into a new Bitmap that becomes the menu's icon.
                diffDatabaseMenu.Image = new System.Drawing.Bitmap((Image)IntegrationCompareControl.GetImageFromResources("SelsaRen.Diff.Integration.UI.Context_Menu_Icon.png"));
                diffDatabaseMenu.MenuItemDescriptions = GetChildMenus(nodeType);
                menuDescriptions.Add(diffDatabaseMenu);

                foreach (var menuDescription in menuDescriptions)
                {
                    //verify that the child menus havent already been loaded

                    foreach (System.Windows.Forms.ToolStripItem item in
                        ((IWinformsMenuHandler) oeMenu).GetMenuItems())
                    {
                        // A name match with an item already on this node's menu means the menu was
                        // added on an earlier selection. The method therefore returns before
                        // creating a duplicate or adding another menuList entry, and the return
                        // also skips any remaining descriptions.
                        if (item.Name == menuDescription.Name)
                            return;
                    }


                    //add the new context menu
                    var diffRootMenu = new SsmsMenu(menuDescription.Name, menuDescription.Text, menuDescription.NodeType, menuDescription.BreakBefore, menuDescription.Image, menuDescription.Shortcut)
                    {
                        Parent = nodeInfo
                    };

                    //create the child menu items from a list of known menu items
                    foreach (var menuItemDescription in menuDescription.MenuItemDescriptions)
                    {
                        // The children come straight from the description list; for a Database
                        // node these are the two items from GetChildMenus.
                        diffRootMenu.AddNewMenuItem(menuItemDescription.Name, menuItemDescription.Text, menuItemDescription.BreakBefore, menuItemDescription.Image, menuItemDescription.Shortcut);
                    }

                    // The key is the constant root name, so each node that receives the menu adds
                    // another entry with the same key.
                    menuList.Add(new KeyValuePair<string, SsmsMenu>(menuDescription.Name, diffRootMenu));
                    oeMenu.AddChild(menuDescription.Name, diffRootMenu);
                }
            }
            catch (Exception e)
            {
                // Errors are logged and swallowed, so a menu failure does not stop
                // tree_AfterSelect from raising OnNodeSelected.
                LogHelper.LogException("Error loading SSMS Object Explorer context menus.", e);
            }
        }

        /// <summary>
        /// Getter and Setter of the node information of the Object Explorer tree node currently selected
        /// </summary>
        internal static INodeInformation CurrentNodeInfo
        {
            // Written by tree_AfterSelect; being internal, it can only be read or replaced from
            // within this assembly.
            get { return selectedNodeInfo; }
            set { selectedNodeInfo = value; }
        }

        /// <summary>
        /// Set (Disabled/enabled) flag for SSMS Explorer Node items
        /// </summary>
        /// <param name="menu">The explorer node menu to set the flag on</param>
        /// <param name="enabled">
        /// True to set enabled flag on,
        /// False to set enabled flag off. 
        /// </param>
        /// <seealso cref="Microsoft.SqlServer.Management.UI.VSIntegration.ObjectExplorer.HierarchyObject"/>
        public static void SetEnabledStatus(SsmsMenu menu, bool enabled)
        {
            // Both overloads take Padlock, so enabling a root menu and enabling one of its items
            // are serialized with each other and with the document helpers.
            lock (Padlock)
            {
                // Enabled is set on menu.RootMenuItem.Value, not on the SsmsMenu object itself.
                var oeMenu = menu.RootMenuItem.Value;
                oeMenu.Enabled = enabled;
            }
        }

        /// <summary>
        /// Set (Disabled/enabled) flag for SSMS Explorer menu items
        /// </summary>
        /// <param name="menuItem">THe menu item to set the flag on</param>
        /// <param name="enabled">
        /// True to set enabled flag on,
        /// False to set enabled flag off. 
        /// </param>
        public static void SetEnabledStatus(SsmsMenuItem menuItem, bool enabled)
        {
            lock (Padlock)
            {
                menuItem.Enabled = enabled;
            }
        }

        /// <summary>
        /// Open existing document for file path
        /// </summary>
        /// <param name="path">path to file to open document for</param>
        public static void OpenDocument(string path)
        {
            lock (Padlock)
            {
                var @dte = ServiceCache.ExtensibilityModel.DTE as DTE2;
                // openFile function opens Visual Studio tag as preview instead of direct document and we need to force     opening for diff page.
                @dte.ItemOperations.OpenFile(path, "{00000000-0000-0000-0000-000000000000}");
            }
        }

        /// <summary>
        /// Opens new query document and add existing sql as content
        /// </summary>
        /// <param name="sql">sql text to add in new document</param>
        /// <param name="useExistingWindow">opens or reuse existing active document</param>
        public static void OpenQuery(string sql, bool useExistingWindow)
        {
            lock (Padlock)
            {
                var @dte = ServiceCache.ExtensibilityModel.DTE as DTE2;
                var changedDoc = @dte.ActiveDocument;

                // A new blank SQL script is created when reuse is not requested or no document is
                // active. Creating it makes it the active document, which is why ActiveDocument is
                // read again.
                if ((!useExistingWindow || changedDoc == null))
                {
                    var scriptFactory = ServiceCache.ScriptFactory;
                    scriptFactory.CreateNewBlankScript(Microsoft.SqlServer.Management.UI.VSIntegration.Editors.ScriptType.Sql);
                    changedDoc = @dte.ActiveDocument;
                }

                // The text goes into the selection of whichever document was chosen; with
                // useExistingWindow true and a document already open, the SQL lands in that
                // document rather than in a new one.
                var currentSelection = changedDoc.Selection as TextSelection;
                currentSelection.Insert(sql, (int)vsInsertFlags.vsInsertFlagsInsertAtStart);
            }
        }

        /// <summary>
        /// Creates a new window for displaying compare control. Singleton pattern is used for this function.
        /// If window already exists just control is returned.
        /// </summary>
        /// <returns>Active instance of compare control instance</returns>
        public static IntegrationCompareControl CreateCompareWindow(DTE2 application, AddIn addinInstance)
        {
            // Only one compare window is kept. While IntegrationCompareControl.Instance is set,
            // its stored parent window is re-shown with the same layout steps used for a new
            // window, and no tool window is created.
            if (IntegrationCompareControl.Instance != null)
            {
                // For DTE versions starting with "201" the window is maximized; for any other
                // version it is turned into a document window.
                if (IsSsms2012(application))
                {
                    ((EnvDTE.Window)IntegrationCompareControl.Instance.ParentIntegrationWindow).WindowState =
                        vsWindowState.vsWindowStateMaximize;
                    LogHelper.LogWarning("IsSsms2012 maximized");
                }
                else
                {
                    ((EnvDTE.Window)IntegrationCompareControl.Instance.ParentIntegrationWindow).SetKind(vsWindowType.vsWindowTypeDocument);
                }

                try
                {
                    // Docking changes are skipped for an auto-hidden window, and any exception
                    // from these property setters is ignored, so the window is still made visible.
                    if (!((EnvDTE.Window)IntegrationCompareControl.Instance.ParentIntegrationWindow).AutoHides)
                    {
                        ((EnvDTE.Window)IntegrationCompareControl.Instance.ParentIntegrationWindow).IsFloating = false;
                        ((EnvDTE.Window)IntegrationCompareControl.Instance.ParentIntegrationWindow).Linkable = false;
                    }
                }
                    // ReSharper disable once EmptyGeneralCatchClause
                catch (Exception)
                {
                }
                ((EnvDTE.Window)IntegrationCompareControl.Instance.ParentIntegrationWindow).Visible = true;
                return IntegrationCompareControl.Instance;
            }

            // This fixed identifier is wrapped in braces and passed to CreateToolWindow2 as the
            // tool window's class identifier.
            var typeOfClsid = new Guid("{97a26a87-db0b-4c11-af83-1d49c5f46362}");
            var windows2 = application.Windows as Windows2;
            // If the window collection is not a Windows2, nothing is created and Instance, which
            // was null on entry, is returned.
            if (windows2 != null)
            {
                object programmableObject = null;
                var executingAssembly = System.Reflection.Assembly.GetExecutingAssembly();

                LogHelper.LogWarning("CreateToolWindow2 called");
                // The control is hosted by type name from this assembly's file; programmableObject
                // is passed by ref as the call requires and is not used afterwards.
                var window = windows2.CreateToolWindow2(addinInstance, executingAssembly.Location,
                    "SelsaRen.Diff.Integration.Ssms.UI.SsmsAddinCompareControl",
                    "SelsaRen Diff", "{" + typeOfClsid + "}",
                    ref programmableObject);

                try
                {
                    // The tab picture is set before the window is stored and shown; only
                    // DllNotFoundException is caught here, so any other failure leaves the method.
                    SetTabPicture(window, new System.Drawing.Bitmap((Image)IntegrationCompareControl.GetImageFromResources("SelsaRen.Diff.Integration.UI.App.ico")));
                }
                // Without olepro32.dll (mono) the tab goes without its picture.
                catch (DllNotFoundException)
                {
                }

                // Needs Instance to be non-null once CreateToolWindow2 has returned; storing the
                // window on it lets the early branch above find and re-show it on the next call.
                IntegrationCompareControl.Instance.ParentIntegrationWindow = window;

                if (IsSsms2012(application))
                {
                    window.WindowState = vsWindowState.vsWindowStateMaximize;
                    LogHelper.LogWarning("IsSsms2012 maximized");
                }
                else
                {
                    window.SetKind(vsWindowType.vsWindowTypeDocument);
                }

                try
                {

                    if (!window.AutoHides)
                    {
                        window.IsFloating = false;
                        window.Linkable = false;
                    }
                }
                    // ReSharper disable once EmptyGeneralCatchClause
                catch (Exception)
                {
                }
                window.Visible = true;
            }

            return IntegrationCompareControl.Instance;
        }

        internal static bool IsSsms2012(DTE2 dte)
        {
            // True for any DTE Version string that begins with "201", compared ignoring case;
            // every other version string gives false.
            return dte.Version.StartsWith("201", StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Set tab picture for window
        /// </summary>
        /// <param name="toolWindow">window refernce</param>
        /// <param name="toolWindowPicture">picture for selected window</param>
        public static void SetTabPicture(EnvDTE.Window toolWindow, Bitmap toolWindowPicture)
        {
            // Both arguments are checked before any native handle is created, so a null argument
            // never leaves a bitmap handle behind.
            if (toolWindow == null)
            {
                throw new ArgumentNullException("toolWindow");
            }
            if (toolWindowPicture == null)
            {
                throw new ArgumentNullException("toolWindowPicture");
            }
            Guid iidIPictureDisp = new Guid("7BF80980-BF32-101A-8BBB-00AA00300CAB");
            PICTDESC pictdesc = new PICTDESC(toolWindowPicture);
            stdole.IPictureDisp pictureDisp = null;
            // With fOwn true, the picture object takes ownership of the bitmap handle that
            // PICTDESC created and frees it when the picture is released.
            OleCreatePictureIndirect(ref pictdesc, ref iidIPictureDisp, true, out pictureDisp);
            toolWindow.SetTabPicture(pictureDisp);
        }

        /// <summary>
        /// Managed copy of the native picture description. C# structs keep their declaration order
        /// by default, so the field order has to match the native layout.
        /// </summary>
        public struct PICTDESC
        {
            //Picture Types
            //PICTYPE_UNINITIALIZED   = -1
            //PICTYPE_NONE            = 0
            //PICTYPE_BITMAP          = 1
            //PICTYPE_METAFILE        = 2
            //PICTYPE_ICON            = 3
            //PICTYPE_ENHMETAFILE     = 4

            private Int32 cbSizeOfStruct;
            private Int32 picType;
            private IntPtr hbitmap;
            private IntPtr hpalette;
            private Int32 unused;

            public PICTDESC(Bitmap bmp)
            {
                //If the HBITMAP passed into the PICTDESC is not NULL, 
                //the default palette created for this bitmap is stored in the hpal member.
                if (bmp == null)
                    throw new ArgumentNullException("bmp");

                // The native call reads the structure size from this field, so it is computed from
                // the managed layout instead of being written as a fixed number.
                cbSizeOfStruct = Marshal.SizeOf(typeof(PICTDESC));
                picType = 1; //PICTYPE_BITMAP
                hpalette = IntPtr.Zero;
                unused = 0;
                // GetHbitmap creates a new GDI bitmap handle from the Bitmap; that handle is what
                // the picture object will own.
                hbitmap = bmp.GetHbitmap();
            }
        }

        #endregion
    }

    /// <summary>
    /// Represent Object Explorer node context menu.
    /// Passed as value in event handler when menu selected or double clicked
    /// </summary>
    public class SsmsNodeContext
    {
        public string Server { get; set; }
        public string Database { get; set; }
        public string Schema { get; set; }
        public string NodeName { get; set; }
        public string NodeType { get; set; }
        public string ServerVersion { get; set; }
        public string UserName { get; set; }
        public string Password { get; set; }
        public bool IntegratedSecurity { get; set; }
        public string ConnectionString { get; set; }
        public string FullContext { get; set; }

        public SsmsNodeContext(string context, SqlOlapConnectionInfoBase connection)
        {
            const int STATUS_NODETYPE = 0;
            const int STATUS_NODENAME = 1;
            const int STATUS_SCHEMANAME = 2;
            const int STATUS_INSIDEBRACKETS = 3;
            const int STATUS_BEGINNODEINFO = 4;
            const int STATUS_NODENAMEVALUE = 5;
            const int STATUS_SCHEMANAMEVALUE = 6;

            // Segments are read left to right. NodeName and NodeType are overwritten by each one,
            // so they end with the last segment's values, while Database and Schema keep the last
            // value any segment set.
            var contexts = context.Split('/');
            foreach (var ctx in contexts)
            {
                // All parser state is reset per segment, so a value never carries over from one
                // segment to the next.
                int status = STATUS_NODETYPE;
                string nodename = "";
                string objectname = "";
                string attribName = "";
                string attribValue = "";
                string schemaname = "";

                int index;
                for (index = 0; ; index++)
                {

                    if (index >= ctx.Length)
                        break;
                    var ch = ctx[index];

                    switch (status)
                    {
                        // Characters before the first '[' form the node type.
                        case STATUS_NODETYPE:
                            if (ch == '[')
                                status = STATUS_INSIDEBRACKETS;
                            else
                                nodename += ch;
                            break;

                        // Inside brackets only '@' matters. ']' ends the segment by pushing index
                        // past the end, because the break here only leaves the switch.
                        case STATUS_INSIDEBRACKETS:
                            if (ch == ']')
                            {
                                index = ctx.Length; // break the infinite loop 
                                break;
                            }
                            if (ch == '@')
                                status = STATUS_BEGINNODEINFO;

                            break;

                        // Collects the attribute name up to '='; only Name and Schema lead to
                        // value states, and any other attribute returns to bracket scanning.
                        case STATUS_BEGINNODEINFO:
                            if (ch == '=')
                            {
                                if (attribName == "Name")
                                {
                                    attribName = "";
                                    status = STATUS_NODENAMEVALUE;
                                }
                                else if (attribName == "Schema")
                                {
                                    attribName = "";
                                    status = STATUS_SCHEMANAMEVALUE;
                                }
                                else
                                    status = STATUS_INSIDEBRACKETS;
                            }
                            else
                                attribName += ch;

                            break;

                        // Skips to the opening quote of the Name value.
                        case STATUS_NODENAMEVALUE:
                            if (ch == '\'')
                                status = STATUS_NODENAME;
                            break;

                        case STATUS_NODENAME:
                            if (ch == '\'')
                            {
                                // Inside a Name value a doubled quote stands for a single quote
                                // character: "a''b" yields "a'b", and the second quote is skipped
                                // by advancing index.
                                if (ctx[index + 1] == '\'')
                                {
                                    objectname += ch;
                                    index += 1;
                                }
                                else
                                    status = STATUS_INSIDEBRACKETS;
                            }
                            else
                                objectname += ch;

                            break;

                        case STATUS_SCHEMANAMEVALUE:
                            if (ch == '\'')
                                status = STATUS_SCHEMANAME;
                            break;

                        // A Schema value ends at its first quote; doubled quotes are not treated
                        // specially here.
                        case STATUS_SCHEMANAME:
                            if (ch == '\'')
                                status = STATUS_INSIDEBRACKETS;
                            else
                                schemaname += ch;

                            break;
                    }
                }

                NodeName = objectname;
                NodeType = nodename;

                // A segment of type "Server" sets Server and one of type "Database" sets Database
                // from that segment's Name value.
                if (NodeType == "Server")
                {
                    NodeType = "Server";
                    Server = NodeName;
                }
                if (NodeType == "Database")
                    Database = NodeName;
                if (schemaname.Length > 0)
                    Schema = schemaname;
            }

            // Fix for SQL Server 2012 when connection info stored in Object Explorer Tree
            Server = connection.ServerName;
            // Server has just been replaced by the connection's server name regardless of the
            // path. For Database, the path value wins, and the connection's database name is used
            // only when no segment supplied a non-empty one.
            Database = string.IsNullOrEmpty(Database) ? connection.DatabaseName : Database;
            // ServerVersion stays null when the connection reports no version; otherwise it holds
            // the version's string form.
            ServerVersion = connection.ServerVersion == null ? null : connection.ServerVersion.ToString();
            UserName = connection.UserName;
            Password = connection.Password;
            IntegratedSecurity = connection.UseIntegratedSecurity;
            ConnectionString = connection.ConnectionString;
            FullContext = context;
        }

    }

    /// <summary>
    /// Holds fixed identifiers as static fields; the constructor can overwrite them from same-named
    /// public fields of another object.
    /// </summary>
    public class SsmsObjectExplorerGuids
    {
        public static readonly Guid Package = new Guid("A4B8E50B-6DC3-400d-97CD-732ADD1F3140");

        public static readonly Guid ExplorerWindow = new Guid("D114938F-591C-46cf-A785-500A82D97410");

        public static readonly Guid CmdSet = new Guid("90CE56CA-BCAF-4cd8-9FA9-E231BFBD5EAC");

        public static readonly Guid GuidGroup = new Guid("B574F3B6-89B8-4b45-9255-E393C072441B");

        public static readonly Guid ContextMenuItem = new Guid("C5BBAB7B-C802-400e-BC12-AEEE514739DB");

        public static readonly Guid GuidDialog = new Guid("CDBF7F0F-89C0-4389-95BB-6D222320EF63");

        public static readonly Guid StandardCommandSet97 = new Guid("5efc7975-14bc-11cf-9b2b-00aa00573819");

        public static readonly Guid RegisteredServerWindow = new Guid("C609F647-F1B1-4bbc-92D0-04EDF0BC6FCF");

        public static readonly Guid DsrefPropertyGuidForType = new Guid("58DF95B8-3154-4aab-8EBC-B4BFA1BEE2C3");

        public static readonly Guid NotifyItemChanged = new Guid("1989FCAD-FEDB-4c03-B71C-9B59E51F6A36");

        public static readonly Guid ObjectExplorerService = new Guid("26E139FB-2DD3-49c1-BE58-3F8DA45DBA3A");

        public static readonly Guid GuidSchemaView = new Guid(0xc6878855, 0x3c1b, 0x4392, 0x97, 2, 0x29, 0x81, 0x5b, 0x3f, 0xc5, 0x6f);

        public static readonly Guid VSHierarchyWindow = new Guid(0x7d960b07, 0x7af8, 0x11d0, 0x8e, 0x5e, 0, 0xa0, 0xc9, 0x11, 0, 90);

        /// <summary>
        /// Initializes Guids based on the value field type.
        /// </summary>
        public SsmsObjectExplorerGuids(Object explorerValueInstance)
        {
            try
            {
                Type type = explorerValueInstance.GetType();
                System.Reflection.FieldInfo[] fieldInfo = type.GetFields();

                foreach (System.Reflection.FieldInfo info in fieldInfo)
                {
                    // Each public field value of the given object is turned into a Guid through
                    // its string form and written to the field of the same name here. Because
                    // these fields are static, SetValue ignores the instance passed.
                    var guid = new Guid(info.GetValue(explorerValueInstance).ToString());
                    GetType().GetField(info.Name).SetValue(this, guid);
                }
            }
            catch (Exception)
            {
            }
        }
    }

    /// <summary>
    /// SSMS registered command ids
    /// </summary>
    public static class SsmsCommandIDs
    {
        /// <summary>
        /// Values are written in decimal with their hex form in trailing comments; Copy and Cut are
        /// written in hex directly.
        /// </summary>
        public static readonly int Stop = 514; //0x0202
        public static readonly int Disconnect = 516; //0x0204
        public static readonly int MyDelete = 517; //0x0205
        public static readonly int NewConnection = 513; //0x0201
        public static readonly int Refresh = 189; //0x00bd
        public static readonly int Rename = 150; //0x0096
        public static readonly int Search = 523; //0x020b
        public static readonly int Filter = 524; //0x020c
        public static readonly int Properties = 525; //0x020d
        public static readonly int ConnectOeInFileMenu = 526; //0x020e
        public static readonly int DisconnectOeInFileMenu = 527; //0x020f
        public static readonly int ConnectQueryToRegSvr = 528; //0x0210
        public static readonly int ConnectOeToRegSvr = 529; //0x0211
        public static readonly int ConnectToSql = 530; //0x0212
        public static readonly int ConnectToAs = 531; //0x0213
        public static readonly int ConnectToSqlCe = 532; //0x0214
        public static readonly int ConnectToReport = 533; //0x0215
        public static readonly int ConnectToDts = 534; //0x0216
        public static readonly int ShowRegisteredServers = 768; //0x0300
        public static readonly int ShowExplorer = 512; //0x0200
        public static readonly int SqlRegisteredServers = 545; //0x0221
        public static readonly int OlapRegisteredServers = 546; //0x0222
        public static readonly int SqlCeRegisteredServers = 547; //0x0223
        public static readonly int ReportRegisteredServers = 548; //0x0224
        public static readonly int DtsRegisteredServers = 549; //0x0225
        public static readonly int SqlRegisteredServersInView = 550; //0x0226
        public static readonly int OlapRegisteredServersInView = 551; //0x0227
        public static readonly int SqlCeRegisteredServersInView = 552; //0x0228
        public static readonly int ReportRegisteredServersInView = 553; //0x0229
        public static readonly int DtsRegisteredServersInView = 560; //0x0230
        public static readonly int Copy = 0x0F;
        public static readonly int Cut = 0x10;
    }

}
