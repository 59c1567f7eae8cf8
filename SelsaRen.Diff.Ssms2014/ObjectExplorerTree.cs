/*
 * Wraps the Object Explorer TreeView passed to the constructor so nodes can be found by their
 * context string and their children counted. Lazily loaded nodes are expanded on the spot by
 * pumping window messages until they finish loading. Lookups start at the root nodes when no
 * parent is given, and at the parent's children otherwise. The static half hooks
 * SsmsManager.NodeSelected to the Object Explorer selection event through reflection, picking one
 * of two hookup paths by whether a type can be found in the SqlWorkbench.Interfaces assembly.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Globalization;
using System.Reflection;
using EnvDTE;
using Microsoft.VisualStudio.CommandBars;
using SqlPackageBase.Interfaces;
using Microsoft.SqlServer.Management.UI.VSIntegration;
using Microsoft.SqlServer.Management.UI.VSIntegration.ObjectExplorer;
using ADI = SelsaRen.Diff.Integration;
using ADIUI = SelsaRen.Diff.Integration.UI;

namespace SelsaRen.Diff.Ssms
{
	public class ObjectExplorerTree
	{
		private const int propertiesCommandID = 525;
		private static readonly Guid propertiesCommandGuid = new Guid("F44A6FA5-53CF-4ee6-90D3-4360B26293F5");
        private static Dictionary<string, AddInMenuItemBase> menus =
            new Dictionary<string, AddInMenuItemBase>();

        /// <summary>
        /// Holds the TreeView from the constructor; GetChildNodeByContext and CountTreeNodes cast
        /// it back to TreeView, so setting another control type through MarshallingControl makes
        /// those casts fail.
        /// </summary>
        Control marshallingControl;

		private readonly string jobServerContextPattern = "Server[@Name='{0}']/JobServer";
		private readonly string serverContextPattern = "Server[@Name='{0}']";

		public ObjectExplorerTree(TreeView nativeObjectExplorer)
		{
			marshallingControl = nativeObjectExplorer;
        }

        /// <summary>
        /// Populates the menu according to which menu items are associated with the type of the node supplied.
        /// </summary>
        private static void PopulateObjectExplorerTreeNodeMenu(TreeNode objectExplorerTreeNode)
        {
            // Populate the menu
            IMenuHandler menuHandler = (IMenuHandler)objectExplorerTreeNode.GetType().InvokeMember("GetService", BindingFlags.InvokeMethod | BindingFlags.Instance | BindingFlags.Public, null, objectExplorerTreeNode, new object[] { typeof(IMenuHandler) }, CultureInfo.InvariantCulture);
            // The IMenuHandler comes from the node's public GetService method and is handed to its
            // non-public SetupMenuParent, both called through reflection, so this depends on the
            // node type having those members.
            objectExplorerTreeNode.GetType().InvokeMember("SetupMenuParent", BindingFlags.InvokeMethod | BindingFlags.Instance | BindingFlags.NonPublic, null, objectExplorerTreeNode, new object[] { menuHandler }, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Expands an object explorer tree view node asynchronously.
        /// </summary>
        /// <returns>true: the node expanded before making the call returned</returns>
        private bool ExpandObjectExplorerTreeNode(TreeNode objectExplorerTreeNode, bool populateMenu)
        {
            return ExpandObjectExplorerTreeNode(objectExplorerTreeNode, populateMenu, false);
        }

        /// <summary>
        /// Expands an object explorer tree view node asynchronously.
        /// </summary>
        /// <returns>true: the node expanded before making the call returned</returns>
        private bool ExpandObjectExplorerTreeNode(TreeNode objectExplorerTreeNode, bool populateMenu, bool expandChildren)
        {
            return ExpandObjectExplorerTreeNode(objectExplorerTreeNode, populateMenu, expandChildren, new List<Int32>());
        }

        /// <summary>
        /// Expands an object explorer tree view node asynchronously.
        /// </summary>
        /// <returns>true: the node expanded before making the call returned</returns>
        private  bool ExpandObjectExplorerTreeNode(TreeNode objectExplorerTreeNode, bool populateMenu, bool expandChildren, List<Int32> childIndices)
        {
            // Defaults mean children expanded from a menu-populating call also get their menus set
            // up, but never expand their own children.
            return ExpandObjectExplorerTreeNode(objectExplorerTreeNode, populateMenu, expandChildren, childIndices, true, false);
        }

        /// <summary>
        /// Expands an object explorer tree view node asynchronously.
        /// </summary>
        /// <returns>true: the node expanded before making the call returned</returns>
        private bool ExpandObjectExplorerTreeNode(TreeNode objectExplorerTreeNode, bool populateMenu, bool expandChildren, List<Int32> childIndices, bool inheritPopulateMenu)
        {
            return ExpandObjectExplorerTreeNode(objectExplorerTreeNode, populateMenu, expandChildren, childIndices, inheritPopulateMenu, false);
        }

        /// <summary>
        /// Expands an object explorer tree view node asynchronously.
        /// </summary>
        /// <returns>true: the node expanded before making the call returned</returns>
        private bool ExpandObjectExplorerTreeNode(TreeNode objectExplorerTreeNode, bool populateMenu, bool expandChildren, List<Int32> childIndices, bool inheritPopulateMenu, bool inheritExpandChildren)
        {
            // Only LazyNode instances are handled; any other node returns false untouched.
            LazyNode lazyNode = objectExplorerTreeNode as LazyNode;
            bool result = false;

            if (lazyNode != null)
            {
                if (lazyNode.Expandable)
                {
                    // Expand starts loading in the background; the loop below pumps the calling
                    // thread's messages until Expanding turns false, so the call blocks yet the UI
                    // keeps working and can re-enter.
                    lazyNode.Expand();

                    while (lazyNode.Expanding)
                    {
                        System.Windows.Forms.Application.DoEvents();
                    }

                    if (expandChildren)
                    {
                        foreach (LazyNode childLazyNode in lazyNode.Nodes)
                        {
                            // An empty index list means every child; otherwise only children whose
                            // Index is listed. Recursive calls pass an empty list, so the filter
                            // applies to the first level only.
                            if (childIndices.Count == 0 || childIndices.Contains(childLazyNode.Index))
                            {
                                // expandChildren is always true in this branch, so the child's
                                // expand flag is simply inheritExpandChildren. Example:
                                // populateMenu true with inherit flags true and false gives
                                // children that populate menus but do not expand further.
                                bool childPopulateMenu = (populateMenu) ? inheritPopulateMenu : false;
                                bool childExpandChildren = (expandChildren) ? inheritExpandChildren : false;
                                // result is overwritten per child, so it reflects the last
                                // matching child; with no matching children it stays false.
                                result = ExpandObjectExplorerTreeNode(childLazyNode, childPopulateMenu, childExpandChildren, new List<Int32>(), inheritPopulateMenu, inheritExpandChildren);
                            }
                        }
                    }
                    else
                    {
                        // An expandable node expanded without its children counts as success.
                        result = true;
                    }
                }

                if (populateMenu)
                {
                    // Menus are set up only on success, so a node that is not expandable, or whose
                    // last expanded child failed, gets no menu.
                    if (result)
                    {
                        PopulateObjectExplorerTreeNodeMenu(lazyNode);
                    }
                }
            }

            return result;
        }

		/// <summary>
		/// Returns the node whose context matches case-insensitively; with several matches the last
		/// one wins, since the loop does not stop early. Returns null and logs a warning when none
		/// match.
		/// </summary>
		public TreeNode GetChildNodeByContext(TreeNode parentNode, string objectName)
		{
			TreeNodeCollection parentNodes = null;
			TreeNode childNode = null;
			INodeInformation nodeInfo = null;
			string searchContext = null;

			if (parentNode == null)
			{
				parentNodes = (((TreeView)MarshallingControl) as TreeView).Nodes;
				searchContext = string.Format(serverContextPattern, objectName);
            }
            else
            {
				// Expanding first, without menus, blocks until the parent's children are loaded so
				// its Nodes collection is filled before the search.
				ExpandObjectExplorerTreeNode(parentNode,(bool)false);

                parentNodes = parentNode.Nodes;

                searchContext = string.Format(jobServerContextPattern, objectName);
            }

			foreach (TreeNode node in parentNodes)
			{
                // Each node's INodeInformation is fetched through its GetService method by
                // reflection; its Context string is what the pattern is compared with.
                nodeInfo = (INodeInformation)node.GetType().InvokeMember("GetService", BindingFlags.InvokeMethod, null, node, new object[] { typeof(INodeInformation) }, CultureInfo.InvariantCulture);

				if (string.Compare(nodeInfo.Context, searchContext, true) == 0)
				{
					childNode = node;
				}
			}

			if (childNode == null)
			{
				ADI.LogHelper.LogWarning(string.Format("GetChildNodeByContext: Explorer node with context '{0}' for object named '{1}' was not found.", searchContext, objectName));
			}

			return childNode;
		}

        /// <summary>
        /// Counts direct children only, not the whole subtree; a null parent counts the root nodes.
        /// Any exception is logged and 0 is returned, because the count is added only after the
        /// collection was obtained.
        /// </summary>
        public int CountTreeNodes(TreeNode parentNode)
        {
            TreeNodeCollection parentNodes = null;
            int result = 0;

            try
            {
                if (parentNode == null)
                {
                    parentNodes = (((TreeView)MarshallingControl) as TreeView).Nodes;
 
                }
                else
                {
					// Expansion is needed because a lazily loaded node reports no children before
					// it loads.
					ExpandObjectExplorerTreeNode(parentNode,(bool)false);

                    parentNodes = parentNode.Nodes;
                }

                result += parentNodes.Count;
            }
  
            catch (Exception ex)
            {
				ADI.LogHelper.LogException("Error in CountTreeNodes", ex);
            }

            return result;
        }

		public Control MarshallingControl
		{
			get { return marshallingControl;}
			// Replacing this with a control that is not a TreeView makes the node lookup and count
			// methods fail their casts.
			set { marshallingControl = value;}
		}


		public static void SetObjectExplorerEventProvider(IObjectExplorerService objectExplorer)
		{
			if (objectExplorer == null)
			{
				// Without the service, no handler is attached and nothing is logged.
				return;
			}

			ADI.LogHelper.LogInformation("Initializing Object Explorer event handlers.");

			// If this assembly exists, then the code must be running on SSMS prior to 2008 R2.
			Type interfaceType = Assembly.Load("SqlWorkbench.Interfaces").GetType("Microsoft.SqlServer.Management.UI.VSIntegration.ObjectExplorer.IObjectExplorerEventProvider");
			// Type.GetType on the loaded assembly returns null when the interface is absent, which
			// selects the newer hookup path.
			if (interfaceType != null)
			{
				InitializeObjectExplorerEventProviderPreR2(objectExplorer, interfaceType);
			}
			else // SSMS is 2008 R2 or newer
			{
				InitializeObjectExplorerEventProviderR2(objectExplorer);
			}
		}

		private static void InitializeObjectExplorerEventProviderPreR2(IObjectExplorerService objectExplorer, Type type)
		{
			try
			{
				ADI.LogHelper.LogInformation("SSMS prior to 2008 R2 found.");

				// NodeSelected must be public and static with a signature matching the event's
				// handler type, or CreateDelegate throws.
				MethodInfo target = typeof(SelsaRen.Diff.Ssms.SsmsLibrary.SsmsManager).GetMethod("NodeSelected", BindingFlags.Static | BindingFlags.Public);
				EventInfo eventInfo = type.GetEvent("SelectionChanged", BindingFlags.Instance | BindingFlags.Public);
				Delegate handlerDelegate = Delegate.CreateDelegate(eventInfo.EventHandlerType, target);

				eventInfo.AddEventHandler(objectExplorer, handlerDelegate);
			}
			catch (Exception ex)
			{
				ADI.LogHelper.LogException("(SsmsCommandTarget) Error initializing object explorer event provider, Pre-2008 R2", ex);
				// Rethrowing after logging makes the failure reach the caller of
				// SetObjectExplorerEventProvider.
				throw;
			}
		}

		private static void InitializeObjectExplorerEventProviderR2(IObjectExplorerService objectExplorer)
		{
			try
			{
				ADI.LogHelper.LogInformation("SSMS 2008 R2 or newer found.");

				Type interfaceType = Assembly.Load("Microsoft.SqlServer.Management.SqlStudio.Explorer").GetType("Microsoft.SqlServer.Management.SqlStudio.Explorer.ObjectExplorerService");
				MethodInfo target = typeof(SelsaRen.Diff.Ssms.SsmsLibrary.SsmsManager).GetMethod("NodeSelected", BindingFlags.Static | BindingFlags.Public);

				// initialize
				int selectedNodeCount;
				INodeInformation[] selectedNodeInfo;
				objectExplorer.GetSelectedNodes(out selectedNodeCount, out selectedNodeInfo);

				// The property is read from objectExplorer through the ObjectExplorerService type,
				// so the service object must be that type for GetValue to succeed.
				PropertyInfo containerInfo = interfaceType.GetProperty("Container", BindingFlags.Instance | BindingFlags.Public);
				object containerObject = containerInfo.GetValue(objectExplorer, null);
				PropertyInfo componentsInfo = containerObject.GetType().GetProperty("Components", BindingFlags.Instance | BindingFlags.Public);
				System.ComponentModel.ComponentCollection componentCollection = componentsInfo.GetValue(containerObject, null) as System.ComponentModel.ComponentCollection;
				object contextServiceObject = null;
				// The first component whose type name contains "ContextService" is taken; the name
				// check is case-sensitive.
				foreach (System.ComponentModel.Component comp in componentCollection)
				{
					if (comp.GetType().FullName.Contains("ContextService"))
					{
						contextServiceObject = comp;
						break;
					}
				}

				if (contextServiceObject == null)
				{
					// Raised inside the try, so it is logged and then rethrown like any other
					// hookup failure.
					throw new Exception("Can't find ObjectExplorer ContextService.");
				}

				// now link into the actual event that tells us when the context in the Object Explorer changes
				PropertyInfo serviceProvider = contextServiceObject.GetType().GetProperty("ObjectExplorerContext", BindingFlags.Instance | BindingFlags.Public);
				object provider = serviceProvider.GetValue(contextServiceObject, null);
				EventInfo eventInfo = provider.GetType().GetEvent("CurrentContextChanged", BindingFlags.Instance | BindingFlags.Public);
				Delegate handlerDelegate = Delegate.CreateDelegate(eventInfo.EventHandlerType, target);
				// Same static NodeSelected target as the older path, now attached to the context
				// provider's CurrentContextChanged event.
				eventInfo.AddEventHandler(provider, handlerDelegate);
			}
			catch (Exception ex)
			{
				ADI.LogHelper.LogException("(SsmsCommandTarget) Error initializing object explorer event provider, 2008 R2", ex);
				throw;
			}
		}

		private static SelsaRen.Common.Db.CurrentSession ConvertFromNodeParser(NodeInformationParser nodeParser)
		{
			// Passes true as the third argument exactly when the parser has no user name, and
			// forwards the user name, password and encryption flag unchanged.
			SelsaRen.Common.Db.CurrentSession result = new SelsaRen.Common.Db.CurrentSession(nodeParser.Server, nodeParser.Database, (nodeParser.Username == null), nodeParser.Username, nodeParser.Password, nodeParser.StoreEncryptedPassword);
			return result;
		}

		public void QueryStatus(string CmdName, vsCommandStatusTextWanted NeededText, ref vsCommandStatus StatusOption, ref Object CommandText)
		{
			// Every command name gets the same answer; NeededText and CommandText are neither read
			// nor changed.
			StatusOption = vsCommandStatus.vsCommandStatusSupported | vsCommandStatus.vsCommandStatusEnabled;
		}
	}
}
