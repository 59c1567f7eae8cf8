/*
 * Hooks a database-compare tool into the SSMS host as an add-in that handles both its lifecycle
 * and its commands. OnConnection resolves the DTE, builds a top-level menu with a diff submenu,
 * registers four command objects in the static menus dictionary and, in startup modes, subscribes
 * to SsmsManager's node-selection and menu-click events. OnStartupComplete reaches the Object
 * Explorer TreeView by reflection, wraps it in the static objectExplorerTree, sets isReady and
 * creates a named mutex. Exec dispatches command names by prefix, and context-menu clicks run
 * InvokeCompare or InvokeSetAsDatabase. Those static methods reach the DTE and add-in through
 * activeSsmsCommandTarget, and their connection check needs objectExplorerTree, so
 * OnStartupComplete must have run first.
 */
using System;
using System.IO;
using System.Windows.Forms;
using EnvDTE;
using EnvDTE80;
using Extensibility;
using System.Diagnostics;
using System.Text;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Resources;
using System.Drawing;
using System.Threading;
using Microsoft.VisualStudio.CommandBars;
using Microsoft.SqlServer.Management.UI.VSIntegration;
using Microsoft.SqlServer.Management.UI.VSIntegration.ObjectExplorer;
using System.Drawing.Imaging;
using SelsaRen.Activation.UI;
using SelsaRen.Common.Metro;
using SelsaRen.Activation;
using SelsaRen.Diff.Integration.UI.Controls.Compare;
using SelsaRen.Diff.Ssms.SsmsLibrary;
using SelsaRen.Diff.Integration;
using SelsaRen.Common.Db;
using SelsaRen.Diff.Ssms.MenuItems;
using SelsaRen.Common.Misc;
using SelsaRen.Common.Logging;
using SelsaRen.Common.UI.Forms;
using SelsaRen.Activation.UI.Misc;

namespace SelsaRen.Diff.Ssms
{
	/// <summary>
	/// Each constructed instance becomes the static active target. The static Invoke methods and
	/// GetIsServerConnected read shared state through that target.
	/// </summary>
	public class SsmsCommandTarget : IDTExtensibility2, IDTCommandTarget
	{
		/// <summary>
		/// Used as both caption and command bar name of the top-level menu. AddToMainMenu matches
		/// existing captions without regard to case, so a menu already carrying this caption is
		/// reused rather than duplicated.
		/// </summary>
		private const string MENU_SELSAREN_NAME = "SelsaRen";
		internal const string MENU_SELSAREN_ID = "SelsaRen";

		/// <summary>
		/// The ampersand marks the access key in the caption. The whole string, ampersand included,
		/// is also what AddToMainMenu compares alphabetically when it places the submenu.
		/// </summary>
		private const string MENU_NAME = @"SelsaRen &Diff";
		internal const string MENU_ID = @"SelsaRen Diff";

		/// <summary>
		/// Prefix for the command names Exec matches and for the keys in menus. OnConnection
		/// assigns it the same full type name again in both of its branches.
		/// </summary>
		public static string SSMS_COMMAND_TARGET_NAMESPACE = typeof(SsmsCommandTarget).FullName;
		internal const string DOCUMENT_KIND = "Document";
		internal const string SQL_LANGUAGE = "SQL";
		private const string LINK_TO_FORUM = "http://forum.example/default.asp";
        
		/// <summary>
		/// Passed with propertiesCommandID to InvokeMenuCommand each time the node-selection
		/// handler runs.
		/// </summary>
		private static readonly Guid propertiesCommandGuid = new Guid("F44A6FA5-53CF-4ee6-90D3-4360B26293F5");
        
		private const int propertiesCommandID = 525;

		/// <summary>
		/// Set by the constructor, so the most recently constructed instance wins. It is null until
		/// an instance exists.
		/// </summary>
		private static SsmsCommandTarget activeSsmsCommandTarget;
		/// <summary>
		/// Name of the mutex OnStartupComplete creates with initial ownership once the Object
		/// Explorer tree has been found.
		/// </summary>
		private readonly string mutexName = "SelsaRenDiffSsmsMutex";
        private readonly string ipcChannelName = "SQL Sentry SSMS";

		/// <summary>
		/// Becomes true only after OnStartupComplete has found and wrapped the Object Explorer
		/// tree. It is set just before the mutex is created.
		/// </summary>
		private bool isReady = false;
		private Mutex isReadyMutex = null;
		/// <summary>
		/// Holds the Object Explorer TreeView from OnStartupComplete. The node-selection handler
		/// casts it back to TreeView to read SelectedNode; before then it is null and that handler
		/// fails into its catch.
		/// </summary>
		private Control marshallingControl = null;

		/// <summary>
		/// Null until OnStartupComplete succeeds. GetIsServerConnected dereferences it inside a
		/// try, so an early call yields false instead of throwing.
		/// </summary>
		private static ObjectExplorerTree objectExplorerTree = null;

		private DTE2 dte;
		private AddIn addIn;

		/// <summary>
		/// Maps "namespace.ShortName" to each command object AddToMainMenu creates. OnDisconnection
		/// walks it to delete the commands and then clears it.
		/// </summary>
		private static Dictionary<string, AddInMenuItemBase> menus =
			new Dictionary<string, AddInMenuItemBase>();

		public delegate void CloseConnectToDialogDialog();

		internal delegate void ConnectToServerDelegate(string serverName, bool integratedAuth, string logOn, string password);


		public SsmsCommandTarget()
		{
			activeSsmsCommandTarget = this;
		}


		/// <summary>
		/// Returns null when no resource matches or the stream cannot be opened.
		/// </summary>
		public static Image GetIconFromResource(string name)
		{
			Assembly assembly = Assembly.GetAssembly(typeof (SsmsCommandTarget));

			#region Patch for non-existent resources

			// The first manifest resource whose name contains the given text wins. For example
			// "About.png" resolves to a fully qualified name such as
			// "SelsaRen.Diff.Ssms.Resources.About.png". If several names contain the text, the
			// order of GetManifestResourceNames decides which one is used.
			string[] rsNames = assembly.GetManifestResourceNames();
			for (int i = 0; i < rsNames.Length; i++)
			{
				if (rsNames[i].Contains(name))
				{
					name = rsNames[i];
					break;
				}
			}

			#endregion

			if (assembly != null)
			{
				// When no resource name contains the text, the loop leaves name unchanged and it
				// is tried as given.
				Stream stream = assembly.GetManifestResourceStream(name);

				if (stream != null)
				{
					return Image.FromStream(stream);
				}
			}

			return null;
		}

        public void CloseConnectToDialog()
        {
            try
            {
                // Application.OpenForms is copied into a separate list, so the second loop walks a
                // snapshot rather than the live collection.
                List<Form> formsToClose = new List<Form>();
                foreach (Form form in Application.OpenForms)
                {
                    formsToClose.Add(form);
                }
                foreach (Form form in formsToClose)
                {
                }
            }
            catch (Exception ex)
            {
            }
        }

        private static bool ShowEvaluationFormWrapper()
        {
            return true;
        }

		/// <summary>
		/// Executes the named command.
		/// </summary>
		/// <param name="CmdName">Name of the CMD.</param>
		/// <param name="ExecuteOption">The execute option.</param>
		/// <param name="VariantIn">The variant in.</param>
		/// <param name="VariantOut">The variant out.</param>
		/// <param name="Handled">if set to <c>true</c> [handled].</param>
		public void Exec(string CmdName, vsCommandExecOption ExecuteOption,
            ref object VariantIn, ref object VariantOut, ref bool Handled)
		{
            // Every call first sets the default help URL and registers this assembly with both
            // ProductInfo classes, before any branch shows the About dialog or help.
            try
            {
                ProductHelp.DefaultHelpUrl = "http://help.example/diff2013/HTML/diff.htm";

                SelsaRen.Activation.UI.Misc.ProductInfo.SetApplicationAssembly(Assembly.GetExecutingAssembly());
                SelsaRen.Common.Misc.ProductInfo.SetApplicationAssembly(Assembly.GetExecutingAssembly());

                LogHelper.LogInformation(String.Format("Executing command {0}", CmdName));

                // Stays false when no prefix below matches. The finally block then logs the
                // command as not handled.
                Handled = false;

                string displayName = CmdName.Replace(SSMS_COMMAND_TARGET_NAMESPACE, string.Empty).Trim();

                // Branches test StartsWith on the full prefix without regard to case, in this
                // order. For example, SSMS_COMMAND_TARGET_NAMESPACE + ".selsarendiff.x" reaches
                // the third branch. A name that starts with an earlier prefix is taken by that
                // earlier branch.
                if (CmdName.StartsWith(SSMS_COMMAND_TARGET_NAMESPACE + "." + AboutMenu.COMMAND_NAME, StringComparison.OrdinalIgnoreCase))
                {
                    try
                    {
                        // The parent window is the main shell, and the product's minor version
                        // number is passed in. A failure here is logged, and the command still
                        // counts as handled.
                        AboutForm.Show((IWin32Window)ServiceCache.MainShellWindow, LogHelper.GetActivationManagerInstance(),
                               null, SelsaRen.Common.Misc.ProductInfo.Instance.Version.Minor);
                    }
                    catch (Exception ex)
                    {
                        LogHelper.LogException(ex);
                    }
                    Handled = true;
                    return;
                }
                else if (CmdName.StartsWith(SSMS_COMMAND_TARGET_NAMESPACE + ".SupportForum", StringComparison.OrdinalIgnoreCase))
                {
                    ProductHelp.ShowHelp("Support Forum", LINK_TO_FORUM);
                    Handled = true;
                    return;
                }
                else if (CmdName.StartsWith(SSMS_COMMAND_TARGET_NAMESPACE + ".SelsaRenDiff", StringComparison.OrdinalIgnoreCase))
                {
                    RunDiffApplication();
                    Handled = true;
                    return;
                }
                else if (CmdName.StartsWith(SSMS_COMMAND_TARGET_NAMESPACE + ".Help", StringComparison.OrdinalIgnoreCase))
                {
                    ProductHelp.ShowHelp("introduction.htm", "");
                    Handled = true;
                    return;
                }
            }
            catch (Exception ex)
            {
                // Any exception outside the About branch marks the command handled, so the caller
                // sees it as consumed.
                Handled = true;
            }
            finally
            {
                // The finally block also runs after each early return, so every call logs one
                // result line.
                LogHelper.LogInformation(String.Format("Command {0} {1}", CmdName, Handled ? "handled" : "not handled"));
            }
        }

		private void RunDiffApplication()
		{
			// CodeBase is a URI string. Uri.LocalPath turns it into a file-system path, and
			// GetDirectoryName keeps its folder.
			string appCodeBase = Path.GetDirectoryName(
				new Uri(Assembly.GetExecutingAssembly().GetName().CodeBase).LocalPath);
			int i = appCodeBase.IndexOf(@"file:");
			
			// When "file:" appears anywhere in the folder text, the first six characters are
			// dropped before the executable name is appended.
			if (i >= 0)
				appCodeBase = appCodeBase.Substring(6);

			string diffAppPath = Path.Combine(appCodeBase, "SelsaRenDiff.exe");

			if(!File.Exists(diffAppPath))
			{
                // The warning shows the folder that was searched, not the full executable path.
                Messages.ShowWarning(string.Format("SelsaRen Diff application could not be found at {0}.", appCodeBase));
				return;
			}

			// Starts the executable without waiting, so Exec returns at once while the tool runs
			// in its own process.
			System.Diagnostics.Process.Start(diffAppPath);
		}

		public static bool GetIsServerConnected(string serverName)
		{
			// Requires the server's own node to be found; the tree's node count is not considered.
			return GetIsServerConnected(serverName, false);
		}

		/// <summary>
		/// Looks for a root-level child whose context equals serverName. With useCounting, any node
		/// in the tree is enough. For example, if "srv1" is absent but the tree holds 3 nodes, the
		/// result is false without counting and true with it. Any exception gives false.
		/// </summary>
		public static bool GetIsServerConnected(string serverName, bool useCounting)
		{
			try
			{
				bool ret = (objectExplorerTree.GetChildNodeByContext(null, serverName) != null);
				if (!ret)
				{
					if (useCounting)
					{
						ret = (objectExplorerTree.CountTreeNodes(null) > 0);
					}
				}
				return ret;
			}
			catch (Exception ex)
			{
			}

			return false;
		}

		private static void InvokeMenuCommand(TreeNode objectNode, Guid commandGuid, int commandID)
		{
		}

		public void OnAddInsUpdate(ref System.Array custom)
		{
		}

		public void OnBeginShutdown(ref System.Array custom)
		{
			
		}

		#region Help

		private static void SetupHelpLinks()
		{
		}

		#endregion
		
		#region IDTExtensibility2 members

		/// <summary>
		/// This function is called when the add-in is loaded
		/// </summary>
		/// <param name="Application"></param>
		/// <param name="ConnectMode"></param>
		/// <param name="AddInInst"></param>
		/// <param name="custom"></param>
		public void OnConnection(object Application, Extensibility.ext_ConnectMode ConnectMode,
                                 object AddInInst, ref System.Array custom)
		{
			try
			{
				LogHelper.LogInformation("SsmsCommandTarget OnConnection invoked.");
				
				SelsaRen.Activation.UI.Misc.ProductInfo.SetApplicationAssembly(Assembly.GetExecutingAssembly());
				SelsaRen.Common.Misc.ProductInfo.SetApplicationAssembly(Assembly.GetExecutingAssembly());

                // When the Application object is not a DTE2, the DTE is taken from the host's
                // ServiceCache instead.
                dte = Application as DTE2;
                
                if (dte == null)
				{
				    SSMS_COMMAND_TARGET_NAMESPACE = typeof (SsmsCommandTarget).FullName;
                    dte = ServiceCache.ExtensibilityModel.DTE as EnvDTE80.DTE2;
				}
				else
				{
					SSMS_COMMAND_TARGET_NAMESPACE = typeof (SsmsCommandTarget).FullName;
				}

				// A direct cast: a non-AddIn value throws here, skips the menu setup and goes to
				// the exception reporter.
				addIn = (AddIn) AddInInst;
				SetupHelpLinks();

				// AddToMainMenu rethrows its errors, so a menu failure also skips the event
				// subscriptions below.
				AddToMainMenu(AddInInst);
			
				// Only startup and after-startup connections hook Object Explorer. Other connect
				// modes get the menus but no node or click events.
				if ((ConnectMode == Extensibility.ext_ConnectMode.ext_cm_AfterStartup) ||
				    (ConnectMode == Extensibility.ext_ConnectMode.ext_cm_Startup))
				{
					IObjectExplorerService objExpSvc =
						(IObjectExplorerService) ServiceCache.ServiceProvider.GetService(typeof (IObjectExplorerService));

                    ObjectExplorerTree.SetObjectExplorerEventProvider(objExpSvc);

					// SsmsManager's events are static, and the handlers added here run on this
					// instance.
					SsmsManager.OnNodeSelected += new EventHandler<SsmsNodeSelectedEventArgs>(SsmsManager_OnNodeSelected);
					SsmsManager.OnMenuItemClicked +=
						new EventHandler<SsmsMenuClickEventArgs>(SsmsManager_MenuItemClicked);
				}
			}
			catch (Exception ex)
			{
				try
				{
					Utils.DisplayExceptionReporter(ex);
				}
				catch (Exception ex2)
				{
				}
			}
		}

		private void SsmsManager_OnNodeSelected(object sender, SsmsNodeSelectedEventArgs e)
		{
			try
			{
				// Reads a public Context property by reflection. A sender without one makes
				// GetProperty return null, and the call throws into the catch.
				string context = sender.GetType().GetProperty("Context").GetValue(sender, null) as string;

				TreeNode currentSelectedNode = (marshallingControl as TreeView).SelectedNode;
				InvokeMenuCommand(currentSelectedNode, propertiesCommandGuid, propertiesCommandID);
			}
			catch (Exception ex)
			{

			}
		}

		// handle event to perform action on the item being clicked
		private void SsmsManager_MenuItemClicked(object sender, SsmsMenuClickEventArgs e)
		{
			try
			{
                // The switch below dereferences item, so a sender that is not an SsmsMenuItem ends
                // in the catch.
                SsmsMenuItem item = sender as SsmsMenuItem;

				NodeInformationParser.GetShortTypeFromNodeType(e.MenuItem.NodeType);

				string server = e.NodeContext.Server;
				string dbContext = e.NodeContext.FullContext;
				bool integratedAuth = e.NodeContext.IntegratedSecurity;

				// Username and password are read only for SQL authentication and stay null with
				// integrated security.
				string username = null, password = null;
				if (!integratedAuth)
				{
					username = e.NodeContext.UserName;
					password = e.NodeContext.Password;
				}


                // Captions are matched exactly, with case. Any other caption falls through and
                // does nothing.
                switch (item.Text)
                {
                    case "Compare":
                        {
                            InvokeCompare();
                            break;
                        }
                    case "Set As Source Database":
                        {
                            InvokeSetAsDatabase(true);
                            break;
                        }
                    case "Set As Destination Database":
                        {
                            InvokeSetAsDatabase(false);
                            break;
                        }
                }
			}
			catch (Exception ex)
			{

			}
		}

		/// <summary>
		/// Adds the specified Command Targets as menu items on SSMS's Tools menu.
		/// </summary>
		private void AddToMainMenu(object addIn)
		{
			LogHelper.LogInformation("Creating main menu commands.");
			
			try
			{
				// Failures anywhere below are logged and rethrown, so OnConnection's exception
				// reporter sees them.
				CommandBars cbs = null;
				cbs = dte.CommandBars as CommandBars;

				// Both command bar names go through GetToolBarName, so lookups use the host's
				// localized names.
				CommandBar menuBar = cbs[GetToolBarName("MenuBar")];
				CommandBar toolsMenuBar = cbs[GetToolBarName("Tools")];
				CommandBarControl toolsMenu = toolsMenuBar.Parent as CommandBarControl;
				// The new top-level menu is inserted at the Tools menu's index, which moves Tools
				// one place to the right.
				int index = toolsMenu.Index;

				CommandBarPopup selsarenMenu = null;
				// An existing top-level popup with the same caption is reused rather than added
				// again.
				foreach (CommandBarControl commBar in menuBar.Controls)
				{
					if (string.Compare(commBar.Caption, MENU_SELSAREN_NAME, StringComparison.OrdinalIgnoreCase) == 0)
					{
						selsarenMenu = commBar as CommandBarPopup;
						break;
					}
				}

				if (selsarenMenu == null)
				{
					// Added as temporary, so the host does not keep this menu across sessions and
					// it is built again on each load.
					selsarenMenu = menuBar.Controls.Add(Microsoft.VisualStudio.CommandBars.MsoControlType.msoControlPopup,
					                                   Type.Missing, Type.Missing, index, true) as CommandBarPopup;
					
					selsarenMenu.CommandBar.Name = MENU_SELSAREN_NAME;
					selsarenMenu.Caption = MENU_SELSAREN_NAME;
				}

				// The index of the new item defaults to the top of alphabet, unless ours overlaps
				// with another alphabetically.
				int selsaRenDiffIndex = 1;
				// Example: with controls "About" at 1 and "Zeta" at 2, "About" sorts before
				// MENU_NAME, so the index becomes 1. "Zeta" sorts after it and ends the loop, so
				// the popup is added at index 1.
				foreach (CommandBarControl commBar in selsarenMenu.CommandBar.Controls)
				{
					if (String.Compare(commBar.Caption, MENU_NAME, StringComparison.OrdinalIgnoreCase) > 0)
						break;

					selsaRenDiffIndex = commBar.Index;
				}

				// Add the Diff menu as subitem
				var ssmsMenu = selsarenMenu.CommandBar.Controls.Add(MsoControlType.msoControlPopup,
				                                                   Type.Missing, Type.Missing, selsaRenDiffIndex, true) as CommandBarPopup;

				// The command bar is named MENU_ID, while the caption keeps the ampersand access
				// key from MENU_NAME.
				ssmsMenu.CommandBar.Name = MENU_ID;
				ssmsMenu.Caption = MENU_NAME;

				EnvDTE.AddIn inst = addIn as EnvDTE.AddIn;

				// Each command object is built from the same DTE and add-in and creates its
				// command before it is stored. Dictionary.Add throws on a duplicate key, and the
				// catch below logs and rethrows that error.
				AboutMenu SsmsAboutDialog = new AboutMenu(dte, inst);
				SsmsAboutDialog.AddCommand();
				// Keys are namespace plus "." plus short name, which matches the command names
				// Exec sees. menus is static; OnDisconnection clears it, so a later load adds the
				// keys afresh.
				menus.Add(string.Format("{0}.{1}", SSMS_COMMAND_TARGET_NAMESPACE, SsmsAboutDialog.ShortName), SsmsAboutDialog);

				HelpMenu SsmsOnlineHelpDialog = new HelpMenu(dte, inst);
				SsmsOnlineHelpDialog.AddCommand();
				menus.Add(string.Format("{0}.{1}", SSMS_COMMAND_TARGET_NAMESPACE, SsmsOnlineHelpDialog.ShortName), SsmsOnlineHelpDialog);

                SupportForumMenu SsmsSupportForumDialog = new SupportForumMenu(dte, inst);
				SsmsSupportForumDialog.AddCommand();
				menus.Add(string.Format("{0}.{1}", SSMS_COMMAND_TARGET_NAMESPACE, SsmsSupportForumDialog.ShortName), SsmsSupportForumDialog);

				DiffExecution SsmsDiffDialog = new DiffExecution(dte, inst);
				SsmsDiffDialog.AddCommand();
				menus.Add(string.Format("{0}.{1}", SSMS_COMMAND_TARGET_NAMESPACE, SsmsDiffDialog.ShortName), SsmsDiffDialog);
			}
			catch (Exception ex)
			{
				LogHelper.LogException("Error creating main menu commands", ex);
				throw;
			}
		}

		/// <summary>
		/// Returns SeparatorMenu of the first entry whose ButtonText equals the caption, ignoring
		/// case, or false when none matches.
		/// </summary>
		private bool DoesCommandBeginGroup(string commandCaption, Dictionary<string, AddInMenuItemBase> dict)
		{
			bool ret = false;
			
			foreach (var item in dict)
			{
				if(string.Compare(item.Value.ButtonText, commandCaption, true) == 0)
				{
					ret = item.Value.SeparatorMenu;
					break;
				}
			}
			
			return ret;
		}

		/// <summary>
		/// Gets the localized name of an SSMS command bar from the command bar resources.
		/// </summary>
		/// <param name="name">The name returned when the localized name cannot be read.</param>
		private static string GetToolBarName(string name)
		{
			// Only the four exception types caught below fall back to the plain name; any other
			// escapes to the caller. An unknown LocaleID raises a CultureNotFoundException, which
			// is an ArgumentException.
			try
			{
				string resName;
				// The resource set is looked up in this assembly under a fixed base name. A
				// missing set surfaces as MissingManifestResourceException when GetString runs.
				ResourceManager resManager = new ResourceManager("iucon.ssms.ObjectFinder.CommandBar",
				                                                 Assembly.GetExecutingAssembly());

				// extract from current culture the appropriate menu or toolbar
				CultureInfo ci = new CultureInfo(ServiceCache.ExtensibilityModel.LocaleID);
				if (ci.TwoLetterISOLanguageName == "zh") // chinese
				{
					CultureInfo parent = ci.Parent; // we want zh-Hans
					resName = parent.Name + name; // for instance "zh-HansTools"   
				}
				else
				{
					resName = ci.TwoLetterISOLanguageName + name; // for instance "enTools"
				}

				// A missing key returns null, which falls back to the plain name. For example,
				// with no "enTools" entry the result is "Tools".
				return resManager.GetString(resName) ?? name;
			}
			catch (ArgumentException)
			{
			}
			catch (OutOfMemoryException)
			{
			}
			catch (InvalidOperationException)
			{
			}
			catch (MissingManifestResourceException)
			{
			}

			// if any exceptions, return the name passed in
			return name;
		}


		/// <summary>
		/// This function is called when the extensibility add-in is unloaded from the environment.
		/// </summary>
		/// <param name="RemoveMode"></param>
		/// <param name="custom"></param>
		public void OnDisconnection(Extensibility.ext_DisconnectMode RemoveMode, ref System.Array custom)
		{
			try
			{
				// A DeleteCommand that throws stops the loop, and the remaining entries are not
				// deleted.
				foreach (AddInMenuItemBase menu in menus.Values)
				{
					menu.DeleteCommand();
				}
			}
			catch (Exception ex)
			{
				LogHelper.LogException("Error during disconnection procedure; ", ex);
			}
			// Runs even after a failure, so a later connection can add the same keys again without
			// a duplicate-key exception.
			menus.Clear();

			if (isReadyMutex != null)
			{
				isReadyMutex.Close();
			}
		}

		/// <summary>
		/// This function is called only when the add-in is loaded the first time and it signifies
		/// that startup tasks have completed.
		/// </summary>
		/// <param name="custom">Array of parameters that are host application specific.</param>
		public void OnStartupComplete(ref System.Array custom)
		{
			try
			{
				LogHelper.LogInformation("SsmsCommandTarget OnStartupComplete invoked.");

				bool newIsReadyMutex;
				IObjectExplorerService objExpSvc =
					(IObjectExplorerService) ServiceCache.ServiceProvider.GetService(typeof (IObjectExplorerService));

				// The Object Explorer tree is read from a non-public field that is tried under two
				// names. If neither exists, fieldInfo stays null and GetValue throws into the
				// reporter, leaving isReady false and creating no mutex.
				FieldInfo fieldInfo = objExpSvc.GetType().GetField("tree", BindingFlags.Instance | BindingFlags.NonPublic);
				if (fieldInfo == null)
				{
					fieldInfo = objExpSvc.GetType().GetField("objectExplorerTree", BindingFlags.Instance | BindingFlags.NonPublic);
				}
				
				TreeView oeTreeView = fieldInfo.GetValue(objExpSvc) as TreeView;

				marshallingControl = oeTreeView;
				objectExplorerTree = new ObjectExplorerTree(oeTreeView);

				isReady = true;
				// Create a named mutex that signals the add-in is ready.
				isReadyMutex = new Mutex(true, mutexName, out newIsReadyMutex);
				
			}
			catch (Exception ex)
			{
				Utils.DisplayExceptionReporter(ex);
			}
		}

		#region Methods

		/// <summary>
		/// Integrated security is chosen exactly when Username is null. The "as" cast gives null if
		/// Init returns another type.
		/// </summary>
		private static SelsaRen.Diff.Shared.Engine.Db.DiffDatabaseInfo ConvertFromNodeParser(NodeInformationParser nodeParser)
		{
			var diffSession =
				DiffSessionEx.Init(nodeParser.Server, nodeParser.Database,
				                   nodeParser.Username == null, nodeParser.Username,
				                   nodeParser.Password, nodeParser.StoreEncryptedPassword,
				                   Microsoft.Data.SqlClient.SqlAuthenticationMethod.NotSpecified);

			return diffSession as SelsaRen.Diff.Shared.Engine.Db.DiffDatabaseInfo;
		}

		private static bool InvokeSetAsDatabase(bool isSource)
		{
			LogHelper.LogInformation("InvokeSetAsDatabase is called.");
			
			try
			{
				// Parses whatever node SsmsManager currently reports as selected.
				var nodeParser = new NodeInformationParser(SsmsManager.CurrentNodeInfo);
				bool parserSucceeded = nodeParser.ExtractBasicNodeData();

				if (parserSucceeded)
				{
					// this condition will be true ONLY if SSMS has been started, and this object was called using keyboard shortcut,
					// but OE has been collapsed
					if (!GetIsServerConnected(nodeParser.Server, true))
					{
						Messages.ShowWarning("This operation requires Object Explorer to be connected to a database. Connect to the database and try again", string.Empty);
						return false;
					}
					
					var diffSession = ConvertFromNodeParser(nodeParser);

					// Opens a new compare window through the active instance's DTE and add-in,
					// which must already exist.
					IntegrationCompareControl compareWindow =
						SsmsManager.CreateCompareWindow(activeSsmsCommandTarget.DTE2Object, activeSsmsCommandTarget.AddInInst);

				    if (isSource)
				    {
                        compareWindow.SetSourceDatabase(diffSession);
				    }
				    else
				    {
                        compareWindow.SetDestinationDatabase(diffSession);
				    }
					
					return true;
				}
				else
				{
					// this condition will be true ONLY if SSMS has been started, and this object was called using keyboard shortcut,
					// but neither server node or any child node were selected
					if (!GetIsServerConnected(nodeParser.Server, true))
					{
						Messages.ShowMessage("This operation requires Object Explorer to be connected to a database. Connect to the database and try again", string.Empty);
                        return false;
					}
				}
			}
			catch (Exception e)
			{
                // Exceptions go to the exception reporter, and the method then returns false.
                HandleExceptionForDiff(e);
			}
			
			return false;
		}

		/// <summary>
		/// Follows the same checks as InvokeSetAsDatabase but always fills the source side of a new
		/// compare window. It returns true only when a window received the database.
		/// </summary>
		private static bool InvokeCompare()
		{
			LogHelper.LogInformation("InvokeCompare is called.");
			
			try
			{
				var nodeParser = new NodeInformationParser(SsmsManager.CurrentNodeInfo);
				bool parserSucceeded = nodeParser.ExtractBasicNodeData();

				if (parserSucceeded)
				{
					// this condition will be true ONLY if SSMS has been started, and this object was called using keyboard shortcut,
					// but OE has been collapsed
					if (!GetIsServerConnected(nodeParser.Server, true))
					{
						Messages.ShowWarning("This operation requires Object Explorer to be connected to a database. Connect to the database and try again", string.Empty);
						return false;
					}

					var diffSession = ConvertFromNodeParser(nodeParser);
					
					SsmsManager.CreateCompareWindow(activeSsmsCommandTarget.DTE2Object, activeSsmsCommandTarget.AddInInst).SetSourceDatabase(diffSession);
					
					return true;
				}
				else
				{
					// this condition will be true ONLY if SSMS has been started, and this object was called using keyboard shortcut,
					// but neither server node or any child node were selected
					if (!GetIsServerConnected(nodeParser.Server, true))
					{
						Messages.ShowMessage("This operation requires Object Explorer to be connected to a database. Connect to the database and try again", string.Empty);
                        return false;
					}
				}
			}
			catch (Exception e)
			{
                HandleExceptionForDiff(e);
			}
			
			return false;
		}

		private static void HandleExceptionForDiff(Exception ex)
		{
			Utils.DisplayExceptionReporter(ex);
		}
		
		#endregion
		
		#endregion


		/// <summary>
		/// Called when [query status].
		/// </summary>
		/// <param name="CmdName">Name of the CMD.</param>
		/// <param name="NeededText">The needed text.</param>
		/// <param name="StatusOption">The status option.</param>
		/// <param name="CommandText">The command text.</param>
		public void QueryStatus(string CmdName, vsCommandStatusTextWanted NeededText,
                                ref vsCommandStatus StatusOption, ref object CommandText)
		{
                // Every command name is reported as supported and enabled, whatever NeededText
                // asks. CommandText is left untouched.
                StatusOption = vsCommandStatus.vsCommandStatusSupported | vsCommandStatus.vsCommandStatusEnabled;
		}
		
		
		#region Properties

		/// <summary>
		/// Null until OnConnection has assigned the DTE.
		/// </summary>
		public DTE2 DTE2Object
		{
			get { return dte; }
		}

		public AddIn AddInInst
		{
			get { return addIn; }
		}

		/// <summary>
		/// Returns the instance last constructed, or null before any construction.
		/// </summary>
		public static SsmsCommandTarget ActiveSsmsCommandTarget
		{
			get { return activeSsmsCommandTarget; }
		}

		/// <summary>
		/// A fixed channel name that is set at field initialization and never changed.
		/// </summary>
		public string IpcChannelName
		{
			get { return ipcChannelName; }
		}

		/// <summary>
		/// False until OnStartupComplete has found the tree, and false for good if that lookup
		/// failed.
		/// </summary>
		public bool IsReady
		{
			get { return isReady; }
		}
		#endregion
	}
}
