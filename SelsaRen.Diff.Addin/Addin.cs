/*
 * Hosts the SelsaRen Diff add-in inside an IDE wrapper. Initialize wires the window events, points
 * the logger at a per-IDE log file and installs a custom assembly resolver. The main-window event
 * then creates the DiffIntegrator and subscribes to server connect and disconnect. The main menu
 * and the Object Explorer menu forward their clicks to DiffIntegrator. The two Object Explorer
 * commands share one compare control, which is created with a docked window on first use and
 * reused until that window closes. The resolver relies on FillDependingAssemblyList having
 * collected the accepted reference names first, and keeps a per-name cache and attempt counter
 * under one lock.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

using SelsaRen.Common;
using SelsaRen.Common.Db;
using SelsaRen.Common.Extensibility;
using SelsaRen.Common.Extensibility.Enums;
using SelsaRen.Common.Extensibility.Windows;
using SelsaRen.Common.Misc;
using SelsaRen.Common.Updater;
using SelsaRen.Diff.Integration;
using SelsaRen.Diff.Integration.UI.Controls.Compare;

namespace SelsaRen.Diff.Addin
{
	/// <summary>
	/// Class for the SelsaRen Diff add-in
	/// </summary>
	[SuppressMessage("Microsoft.Usage", "CA1001:TypesThatOwnDisposableFieldsShouldBeDisposable")]
	public class Addin : Wrapper
	{
		#region Constants
		/// <summary>
		/// Returned by CmdSetGuid; it is readonly and set once, so the command set keeps the same
		/// identity on every run.
		/// </summary>
		private readonly Guid m_cmdSetGuid = new Guid("6AAF0BB5-5123-4B28-8F1A-5E4767406541");

		/// <summary>
		/// Constant identity returned by WrapperGuid; like m_cmdSetGuid it never changes after
		/// construction.
		/// </summary>
		private readonly Guid m_wrapperGuid = new Guid("83CA0804-C7C6-4E1D-BE5A-6D6DCCA8B233");

		/// <summary>
		/// Referenced assembly names collected once by FillDependingAssemblyList.
		/// CurrentDomain_AssemblyResolve only handles a general request whose full name matches one
		/// of these or the Integration assembly itself.
		/// </summary>
		private readonly List<AssemblyName> m_addinAssemblies = new List<AssemblyName>();

		// helper objects for resolving assemblies bound to mixed assemblies which don't have strong assembly names
		private readonly object m_resolvingLock = new object();

		/// <summary>
		/// Cache of assemblies already resolved, keyed by the lower-cased full name so that
		/// requests differing only in case share one entry; read and written only inside
		/// m_resolvingLock.
		/// </summary>
		private readonly Dictionary<string, Assembly> m_loadedAssemblies = new Dictionary<string, Assembly>();

		/// <summary>
		/// Resolution attempts per lower-cased full name. A count of 1 means try Assembly.Load, 2
		/// means search the Addins folder, and anything higher gives up. Nothing here resets the
		/// count, so a name that failed twice stays unresolved.
		/// </summary>
		private readonly Dictionary<string, int> m_resolvingAssemblies = new Dictionary<string, int>();
		#endregion
		#region Fields
		/// <summary>
		/// SelsaRen Diff compare control
		/// </summary>
		private IntegrationCompareControl m_addinCompareControl = null;

		/// <summary>
		/// Provides common functionality related to the integration
		/// of SelsaRen DIff in another applications
		/// </summary>
		private DiffIntegrator m_diffIntegrator = null;

		/// <summary>
		/// Launch SelsaRen Diff menu item
		/// </summary>
		private Item m_miLaunch = null;

		/// <summary>
		/// Parent of the Resources submenu; it has no handler of its own and only groups the help,
		/// support, about, activation and update items.
		/// </summary>
		private Item m_miResources = null;

		private Item m_miHelp = null;

		private Item m_miSendLogs = null;

		private Item m_miSupportCenter = null;

		private Item m_miProductPage = null;

		private Item m_miAbout = null;

		/// <summary>
		/// Contact us item
		/// </summary>
		private Item m_miContactUs = null;

		private Item m_miActivate = null;

		private Item m_miGetUpdates = null;

		/// <summary>
		/// Launch SelsaRen Diff object explorer -> One object menu item
		/// </summary>
		private Item m_oiSchemaCompare = null;
		private Item m_oiSetAsSource = null;

		private Item m_oiSetAsDestination = null;

		/// <summary>
		/// Integration assembly loaded with Assembly.LoadFile in FillDependingAssemblyList. Its
		/// FullName is also accepted by the resolver, and it stays null until Initialize has run.
		/// </summary>
		private Assembly m_diffAssm;

		#endregion

		#region Add-in overrided properties
		/// <summary>
		/// Command Set GUID
		/// </summary>
		public override Guid CmdSetGuid
		{
			get
			{
				return m_cmdSetGuid;
			}
		}

		/// <summary>
		/// Basic information associated with the product (e.g. product name, company name, version, etc.)
		/// </summary>
		public override IProductInfo ProductInfo
		{
			get { return DiffInfo.Instance; }
		}

		/// <summary>
		/// IDE which the product supports
		/// </summary>
		public override uint ProductSupportedIde
		{
			get { return 15360u; }
		}

		/// <summary>
		/// Wrapper GUID
		/// </summary>
		public override Guid WrapperGuid
		{
			get
			{
				return m_wrapperGuid;
			}
		}
		#endregion

		#region  Add-in overridden methods
		/// <summary>
		/// Initialize addin
		/// </summary>
		public override void Initialize()
		{
			// The main-window handler is where DiffIntegrator is created, so menu handlers only
			// work after the host has shown its main window.
			this.OnMainWindowShow += Addin_OnMainWindowShow;
			Window.OnClose += WindowOnClose;

			// The file name combines IDE and Version, so each host and version writes its own file
			// in the shared folder from GetSettingsFolder.
			DiffLogger.LogFileName = LogFileName();
			DiffLogger.LogFolder = GetSettingsFolder();
			// Collects the accepted reference names and puts CurrentDomain_AssemblyResolve first
			// in the resolve chain; this happens before the main-window event creates any
			// Integration object.
			ResolveAssemblies();
		}

		private string GetSettingsFolder()
		{
			// Produces LocalApplicationData, then the company name, then SelsaRenAddinsLogs; the
			// backslash between the last two is written literally, so the path is Windows-style.
			string folderName = string.Format("{0}\\{1}", SelsaRen.Common.Misc.IProductInfo.CompanyName, "SelsaRenAddinsLogs");
			return System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData),
				 folderName);
		}

		/// <summary>
		/// Gets the log file name.
		/// </summary>
		/// <returns>Log file name.</returns>
		public string LogFileName()
		{
			// The IDE text and Version are joined with no separator before ".log" is appended;
			// GetIdeVersion returns object, so string.Format calls ToString on it.
			return string.Format("{0}.log", GetIdeVersion());
		}

		private object GetIdeVersion()
		{
			return this.IDE.ToString() + this.Version;
		}

		private void WindowOnClose(Window window)
		{
			// Only add-in windows matter here; other window types are ignored.
			if (!(window is AddinWindow)) return;

			// Disposing and clearing the control makes the next Set as source or Set as
			// destination build a fresh control and window instead of targeting the closed one.
			if (m_addinCompareControl != null)
			{
				m_addinCompareControl.Dispose();
				m_addinCompareControl = null;
			}
		}

		private void Addin_OnMainWindowShow()
		{
			// DiffIntegrator needs the main window, which is why it is created here and not in
			// Initialize; a menu handler run before this point would find it null.
			m_diffIntegrator = new DiffIntegrator(this.MainWindow);
			// Connect and disconnect notifications are forwarded as Session objects through the
			// private events declared below.
			this.OnServerConnect += OnServerConnected;
			this.OnServerDisconnect += OnServerDisconnected;

			//Checks for updates on startup
			ProductUpdater.CheckForUpdatesAtStartup(this.MainWindow, DiffInfo.Instance);
		}

		private void OnServerDisconnected(EFCurrentSession efSession)
		{
			// The host session is wrapped in a Session with a null second argument, and nothing is
			// raised when no subscriber is attached.
			if (EFServerDisconnected != null)
				EFServerDisconnected(new Session(efSession.Session,null));
		}
		private void OnServerConnected(EFCurrentSession efSession)
		{
			if (EFServerConnected != null)
				EFServerConnected(new Session(efSession.Session,null));
		}
		/// <summary>
		/// Private events that carry Session wrappers of connect and disconnect notifications; only
		/// code inside this class can subscribe to them.
		/// </summary>
		private event Action<Session> EFServerConnected;
		private event Action<Session> EFServerDisconnected;

		protected override void InitializeMenuInternal()
		{
			InitMainMenu();
			InitObjectExplorerMenu();
		}

		private void InitMainMenu()
		{
			//******************** Launch Menu Item ******************************//
			m_miLaunch = new Item("Launch",
								  SelsaRen.Diff.Integration.Images.SchemaCompare,
								  MifLaunch);

			//********************** Resources Menu Item ************************//
			m_miResources = new Item("Resources");

			// Each item pairs a caption, an icon from the Integration image set and a handler that
			// forwards to m_diffIntegrator; About has no icon.
			m_miHelp = new Item("Help",
									SelsaRen.Diff.Integration.Images.Help,
									MifHelp);

			m_miSendLogs = new Item("Send logs",
									SelsaRen.Diff.Integration.Images.SendLogs,
									MifSendLogs);

			m_miSupportCenter = new Item("Support center",
								SelsaRen.Diff.Integration.Images.SupportCenter,
								MifSupportCenter);

			m_miProductPage = new Item("Product page",
								SelsaRen.Diff.Integration.Images.ProductPage,
								MifProductPage);

			m_miAbout = new Item("About...", null, MifAbout);

			m_miContactUs = new Item("Contact us",
								SelsaRen.Diff.Integration.Images.ContactUs,
								MifContactUs);

			m_miActivate = new Item("Activate",
									SelsaRen.Diff.Integration.Images.Activate,
									MifActivate);

			m_miGetUpdates = new Item("Get updates...",
									SelsaRen.Diff.Integration.Images.GetUpdates,
									MifGetUpdates);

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

			Menu.Add(m_miLaunch);
			Menu.Add(Item.SEPARATOR);
			Menu.Add(m_miResources);
		}

		private void InitObjectExplorerMenu()
		{
			// The root node item has no click handler; it only groups the source and destination
			// commands.
			m_oiSchemaCompare = new Item("Schema compare", SelsaRen.Diff.Integration.Images.SchemaCompare);

			m_oiSetAsSource = new Item("Set as source", SelsaRen.Diff.Integration.Images.SetAsSource, MifSetAsSource);
			m_oiSetAsDestination = new Item("Set as destination", SelsaRen.Diff.Integration.Images.SetAsDestination, MifSetAsDestination);
			m_oiSchemaCompare.Items.Add(m_oiSetAsSource);
			m_oiSchemaCompare.Items.Add(m_oiSetAsDestination);
			// Recomputed on each status query, so the item is hidden unless a database node is
			// selected.
			m_oiSchemaCompare.OnQueryStatus += new Action<object, EventArgs>(SetObjectExplorerMenuItemsVisibility);
			NodeMenu.Add(m_oiSchemaCompare);
		}

		/// <summary>
		/// The Mif handlers ignore the clicked item and call DiffIntegrator, which is null until
		/// the main window has been shown.
		/// </summary>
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
			m_diffIntegrator.CheckForUpdates(false);
		}

		private void MifSetAsSource(Item item)
        {
            // Connection details come from the selected Object Explorer node; the third argument
            // is true exactly when the session has no Login.
            CurrentSession session = ObjectExplorer.SelectedSQLNode.Session.Session;
            IDatabaseInfo sourceDb = SelsaRen.Diff.Integration.DiffSessionEx.Init(session.ServerName, session.DatabaseName, 
						session.Login == null, session.Login, session.Password, session.StoreEncryptedPassword);
            // An existing compare control is reused: only its source changes, and no new window is
            // opened.
            if (m_addinCompareControl != null)
			{
				m_addinCompareControl.SetSourceDatabase(sourceDb);
				return;
			}

			// First use: create the compare control and host it in a new bottom-docked window,
			// identified by a fresh GUID formatted with braces.
			m_addinCompareControl = m_diffIntegrator.Compare();
            AddinWindow diffWindow = NewAddinWindow("Schema compare", Guid.NewGuid().ToString("B"),
                                                    m_addinCompareControl, WindowDocking.DockBottom);

			// GetActiveNode returns null when nothing is selected or the node has no session; the
			// window is then created hidden, and otherwise it is shown.
			if (GetActiveNode() == null)
				diffWindow.Hide();
			else
				diffWindow.Show(true);

			m_addinCompareControl.SetSourceDatabase(sourceDb);
		}

		/// <summary>
		/// Mirror of MifSetAsSource that fills the destination side of the same shared control. A
		/// source and a destination picked in either order therefore end up in one control while
		/// its window stays open.
		/// </summary>
		private void MifSetAsDestination(Item item)
		{
            CurrentSession session = ObjectExplorer.SelectedSQLNode.Session.Session;
            IDatabaseInfo destDb = SelsaRen.Diff.Integration.DiffSessionEx.Init(session.ServerName, session.DatabaseName,
						session.Login == null, session.Login, session.Password, session.StoreEncryptedPassword);
            if (m_addinCompareControl != null)
            {
                m_addinCompareControl.SetDestinationDatabase(destDb);
                return; 
            }

            m_addinCompareControl = m_diffIntegrator.Compare();
            AddinWindow diffWindow = NewAddinWindow("Schema compare", Guid.NewGuid().ToString("B"), 
                                                    m_addinCompareControl, WindowDocking.DockBottom);

			if (GetActiveNode() == null)
				diffWindow.Hide();
			else
				diffWindow.Show(true);

			m_addinCompareControl.SetDestinationDatabase(destDb);
		}

		/// <summary>
		/// Returns a SqlNode snapshot of the selected Object Explorer node, or null if nothing is
		/// selected or the node has no session.
		/// </summary>
		private SqlNode GetActiveNode()
		{
			string type = null;
            string parentType = null;
			string tableName = null;
            string parentTableName = null;
            string schema = null;
			
			if (ObjectExplorer.SelectedSQLNode == null || ObjectExplorer.SelectedSQLNode.Session == null)
				return null;


			// With a Parent node, the parent's Name, Schema and Type fill parentTableName,
			// tableName and parentType. Without one, only the node's ParentName is used and the
			// other two stay null.
			if (ObjectExplorer.SelectedSQLNode.Parent != null)
			{
				parentTableName = ObjectExplorer.SelectedSQLNode.Parent.Name;
				tableName = ObjectExplorer.SelectedSQLNode.Parent.Schema;
				parentType = ObjectExplorer.SelectedSQLNode.Parent.Type;
			}
			else
			{
				parentTableName = ObjectExplorer.SelectedSQLNode.ParentName;
			}


			type = ObjectExplorer.SelectedSQLNode.Type;
			schema = ObjectExplorer.SelectedSQLNode.Schema;

			// The session is wrapped with a null second argument, as in the server event
			// forwarders.
			return new SqlNode(
				ObjectExplorer.SelectedSQLNode.Name,
				schema,
				parentTableName,
				tableName,
				type,
				parentType,
                new Session(ObjectExplorer.SelectedSQLNode.Session.Session, null));
		}

		private void SetActiveNode(SqlNode node)
		{
			if (node == null)
				return;

			var efSession = new EFCurrentSession(node.Session.CurrentSession, Guid.Empty);
			var sNode = ObjectExplorer.GetNode(efSession, node.Type, node.SchemaName, node.ObjectName, node.ParentName);
			if (sNode != null)
				ObjectExplorer.SelectedSQLNode = sNode;
		}

		private void NewQueryWindow(string caption = "", string content = "", Session session = null)
		{
            if (session != null)
            {
				Guid serverType = Guid.Empty;
                if (!string.IsNullOrEmpty(session.ServerType))
				    serverType = new Guid(session.ServerType);
                OpenNewQuery(caption, content, new EFCurrentSession(session.CurrentSession, serverType));
            }
            else
                OpenNewQuery(caption, content, new EFCurrentSession());

		}

		/// <summary>
		/// OnQueryStatus handler that decides whether the Schema compare root is visible.
		/// </summary>
		private void SetObjectExplorerMenuItemsVisibility(object s, EventArgs e)
		{
			ServerObjectType currentLevel = ServerObjectType.Object;

			if (s == null || ObjectExplorer == null)
				return;

			Item menu = s as Item;
			if (menu == null)
				return;
			
			string menuText = menu.Text;

			// Only SSMS reports a node type. In any other IDE currentLevel stays Object, so the
			// Schema compare item is hidden there.
			if (IDE == IDE.SSMS)
				currentLevel = ObjectExplorer.SelectedNodeType;

			// The caption is compared exactly and case-sensitively, so renaming the item in
			// InitObjectExplorerMenu would stop this check from matching it.
			if (string.Equals(menu.Text, "Schema compare"))
			{
				//Hide root item depending on selected object
				menu.Visible = (currentLevel == ServerObjectType.Database);
			}
			return;
		}

		#endregion

		/// <summary>
		/// Resolver that ResolveAssemblies places first in the AppDomain chain. Four names are
		/// loaded from fixed files next to this assembly. Other names are handled only if they are
		/// in m_addinAssemblies or match m_diffAssm; for any other name it returns null.
		/// </summary>
		System.Reflection.Assembly CurrentDomain_AssemblyResolve(object sender, ResolveEventArgs args)
		{

			string orgName = args.Name;
			bool isValid = false;
			LogHelper.LogInformation(string.Format("Resolving: {0}", orgName));
			// The short name is everything before the first comma, e.g. "SharpSvn, Version=...,
			// Culture=neutral" gives "SharpSvn".
			var shortName = args.Name.Split(new char[] { ',' })[0];
			// Matched case-sensitively, unlike the two SelsaRen names below, which are upper-cased
			// first.
			if (shortName == "SharpSvn")
			{
				Assembly svnAssembly = null;
				try
				{
					// Addins\SVNx86\SharpSvn.dll is tried first. If that load throws, the SVNx64
					// copy is tried, and if that also throws the outer catch logs the error and
					// null is returned.
					string assemblyPath = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "Addins");
					assemblyPath = Path.Combine(assemblyPath, "SVNx86");
					assemblyPath = Path.Combine(assemblyPath, "SharpSvn.dll");
					try
					{
						svnAssembly = Assembly.LoadFrom(assemblyPath);
						LogHelper.LogInformation("RESOLVED ASSEMBLY  with Assembly.Load -" + assemblyPath);

					}
					catch (Exception exception)
					{
						assemblyPath = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "Addins");
						assemblyPath = Path.Combine(assemblyPath, "SVNx64");
						assemblyPath = Path.Combine(assemblyPath, "SharpSvn.dll");

						svnAssembly = Assembly.LoadFrom(assemblyPath);
						LogHelper.LogInformation("RESOLVED ASSEMBLY  with Assembly.Load -" + assemblyPath);
					}
				}
				catch (Exception e)
				{
					LogHelper.LogException(string.Format(CultureInfo.InvariantCulture, "Error while resolving assembly '{0}';", orgName), e);
				}
				return svnAssembly;
			}

			if (shortName.ToUpper() == "SELSAREN.BACKUPCORE")
			{
				Assembly dacFxAssembly = null;
				try
				{
					// Same x86-then-x64 fallback, but with two differently named files in this
					// assembly's own folder instead of subfolders.
					string assemblyPath = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "SelsaRen.BackupCorex86.dll");
					try
					{
						dacFxAssembly = Assembly.LoadFrom(assemblyPath);
						LogHelper.LogInformation("RESOLVED ASSEMBLY  with Assembly.Load -" + assemblyPath);

					}
					catch (Exception exception)
					{
						assemblyPath = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "SelsaRen.BackupCorex64.dll");

						dacFxAssembly = Assembly.LoadFrom(assemblyPath);
						LogHelper.LogInformation("RESOLVED ASSEMBLY  with Assembly.Load -" + assemblyPath);
					}
				}
				catch (Exception e)
				{
					LogHelper.LogException(string.Format(CultureInfo.InvariantCulture, "Error while resolving assembly '{0}';", orgName), e);
				}
				return dacFxAssembly;
			}

			if (shortName.ToUpper() == "SELSAREN.ENGINE")
			{
				Assembly selsaRenEngine = null;
				try
				{
					// Only one candidate file; on failure the error is logged and null is
					// returned.
					string assemblyPath = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "SelsaRen.Engine.dll");

					selsaRenEngine = Assembly.LoadFrom(assemblyPath);
					LogHelper.LogInformation("RESOLVED ASSEMBLY  with Assembly.Load -" + assemblyPath);


				}
				catch (Exception e)
				{
					LogHelper.LogException(string.Format(CultureInfo.InvariantCulture, "Error while resolving assembly '{0}';", orgName), e);
				}

				return selsaRenEngine;
			}

			if (shortName == "p4api.net")
			{
				Assembly p4ApiNetAssembly = null;
				try
				{
					// Same fallback pattern, using Addins\Perforcex86 and then Addins\Perforcex64.
					string assemblyPath = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "Addins");
					assemblyPath = Path.Combine(assemblyPath, "Perforcex86");
					assemblyPath = Path.Combine(assemblyPath, "p4api.net.dll");
					try
					{
						p4ApiNetAssembly = Assembly.LoadFrom(assemblyPath);
						LogHelper.LogInformation("RESOLVED ASSEMBLY  with Assembly.Load -" + assemblyPath);

					}
					catch (Exception exception)
					{
						assemblyPath = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "Addins");
						assemblyPath = Path.Combine(assemblyPath, "Perforcex64");
						assemblyPath = Path.Combine(assemblyPath, "p4api.net.dll");

						p4ApiNetAssembly = Assembly.LoadFrom(assemblyPath);
						LogHelper.LogInformation("RESOLVED ASSEMBLY  with Assembly.Load -" + assemblyPath);
					}
				}
				catch (Exception e)
				{
					LogHelper.LogException(string.Format(CultureInfo.InvariantCulture, "Error while resolving assembly '{0}';", orgName), e);
				}
				return p4ApiNetAssembly;
			}

			// Full names are compared ignoring case, so version, culture and public key token must
			// all match a collected reference.
			foreach (AssemblyName assembly in m_addinAssemblies)
			{
				if (string.Equals(assembly.FullName, orgName, StringComparison.InvariantCultureIgnoreCase))
				{
					isValid = true;
					break;
				}
			}
			if (!isValid)
			{
				// Needs m_diffAssm, which ResolveAssemblies sets before attaching this handler.
				if (!string.Equals(m_diffAssm.FullName, orgName, StringComparison.InvariantCultureIgnoreCase))
				{
					LogHelper.LogInformation("Assembly is not found in referenced assembly list");
					return null;
				}
			}

			// The lock serialises resolution across threads. Monitor locks are re-entrant, so a
			// nested resolve raised on the same thread by Assembly.Load below still enters.
			lock (m_resolvingLock)
			{
				// Cached assemblies go straight to the else branch without touching the attempt
				// counter.
				if (!m_loadedAssemblies.ContainsKey(orgName.ToLower()))
				{
					if (!m_resolvingAssemblies.ContainsKey(orgName.ToLower()))
					{
						m_resolvingAssemblies.Add(orgName.ToLower(), 1);
					}
					else
					{
						m_resolvingAssemblies[orgName.ToLower()]++;
					}

					// Example: the first request for a name gets status 1 and calls Assembly.Load.
					// If that load raises this event again for the same name, the nested call gets
					// status 2 and searches the Addins folder, and a third request returns null.
					int resolvingAssemblyStatus = m_resolvingAssemblies[orgName.ToLower()];

					try
					{
						Assembly tempAssembly = null;
						switch (resolvingAssemblyStatus)
						{
							case 1:
								LogHelper.LogInformation("Assembly.Load -" + orgName);
								tempAssembly = Assembly.Load(orgName);
								LogHelper.LogInformation("RESOLVED ASSEMBLY  with Assembly.Load -" + orgName);
								break;

							case 2:
								var assemblyLocation = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
								// Returning here leaves the counter at 2, so later requests for
								// this name reach the default branch.
								if (!Directory.Exists(assemblyLocation)) return null;

								const string folderName = "Addins";
								var fileName = orgName.Split(new char[] { ',' })[0];
								var path = Path.Combine(assemblyLocation, folderName);
								// Searches every subfolder of Addins for a file named after the
								// short name plus .dll, ignoring case, and the first match wins.
								// If none matches, path still names the Addins folder, LoadFrom
								// throws and the catch returns null.
								foreach (string fullFileName in Directory.GetFiles(path, "*.dll", SearchOption.AllDirectories))
								{
									// The file name is the text after the last backslash.
									string[] temp = fullFileName.Split('\\');
									string tempFileName = temp[temp.Length - 1];
									LogHelper.LogInformation("tempFileName - " + tempFileName + " - " + string.Format("{0}.dll", fileName));
									if (string.Equals(tempFileName, string.Format("{0}.dll", fileName), StringComparison.InvariantCultureIgnoreCase))
									{
										path = fullFileName;
										break;
									}
								}

								LogHelper.LogInformation("Assembly.LoadFrom -" + path);
								tempAssembly = Assembly.LoadFrom(path);
								LogHelper.LogInformation("RESOLVED ASSEMBLY  with Assembly.LoadFrom -" + path);
								break;

							default:
								LogHelper.LogWarning(string.Format(CultureInfo.InvariantCulture, "Unable to resolve assembly '{0}';", orgName));
								return null;
						}

						// Only successful loads are cached; the ContainsKey check covers a nested
						// call that already cached the same name.
						if (tempAssembly != null)
						{
							if (!m_loadedAssemblies.ContainsKey(orgName.ToLower()))
								m_loadedAssemblies.Add(orgName.ToLower(), tempAssembly);
						}

						return tempAssembly;
					}
					catch (Exception e)
					{
						LogHelper.LogException(string.Format(CultureInfo.InvariantCulture, "Error while resolving assembly '{0}';", orgName), e);
						return null;
					}
				}
				else
				{
					return m_loadedAssemblies[orgName.ToLower()];
				}
			}
		}
		/// <summary>
		/// Loads the Integration, Common.SC and TFS source-control assemblies with
		/// Assembly.LoadFile and records the names they reference; the TFS assembly is read from
		/// the Addins subfolder.
		/// </summary>
		private void FillDependingAssemblyList(string location, string subAssmName)
		{
			// Kept in m_diffAssm so the resolver also accepts requests for the Integration
			// assembly itself.
			m_diffAssm = Assembly.LoadFile(Path.Combine(location, subAssmName));
			string temp;
			LogHelper.LogInformation("= = = = = Referenced assemblies of " + subAssmName + " = = = = =");
			foreach (AssemblyName assembly in m_diffAssm.GetReferencedAssemblies())
			{
				m_addinAssemblies.Add(assembly);
				LogHelper.LogInformation(assembly.FullName);
			}


			temp = "SelsaRen.Diff.Integration.dll";
			LogHelper.LogInformation(string.Format("= = = = = Referenced assemblies of {0} = = = = =", temp));
			var diffIntegrationAssm = Assembly.LoadFile(Path.Combine(location, temp));
			foreach (AssemblyName assembly in diffIntegrationAssm.GetReferencedAssemblies())
			{
				if (!m_addinAssemblies.Contains(assembly))
				{
					m_addinAssemblies.Add(assembly);
					LogHelper.LogInformation(assembly.FullName);
				}
			}

			temp = "SelsaRen.Common.SC.dll";
			LogHelper.LogInformation(string.Format("= = = = = Referenced assemblies of {0} = = = = =", temp));
			var commonSCAssm = Assembly.LoadFile(Path.Combine(location, temp));
			foreach (AssemblyName assembly in commonSCAssm.GetReferencedAssemblies())
			{
				if (!m_addinAssemblies.Contains(assembly))
				{
					m_addinAssemblies.Add(assembly);
					LogHelper.LogInformation(assembly.FullName);
				}
			}

			temp = "SelsaRen.SourceControl.TFS.dll";
			LogHelper.LogInformation(string.Format("= = = = = Referenced assemblies of {0} = = = = =", temp));
			var commonTFSSCAssm = Assembly.LoadFile(Path.Combine(Path.Combine(location, "Addins"), temp));
			foreach (AssemblyName assembly in commonTFSSCAssm.GetReferencedAssemblies())
			{
				if (!m_addinAssemblies.Contains(assembly))
				{
					m_addinAssemblies.Add(assembly);
					LogHelper.LogInformation(assembly.FullName);
				}
			}
		}
		/// <summary>
		/// Puts CurrentDomain_AssemblyResolve at the front of the AppDomain's AssemblyResolve
		/// chain.
		/// </summary>
		private void ResolveAssemblies()
		{

			var location = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
			string diffAssemblyName = "SelsaRen.Diff.Integration.dll";

			FillDependingAssemblyList(location, diffAssemblyName);

			AppDomain appDomain = AppDomain.CurrentDomain;
			// The event's backing delegate is private, so its field is found by reflection: first
			// under the event's own name, then with a leading underscore.
			var resolveEvent = appDomain.GetType().GetEvent("AssemblyResolve");
			var f = appDomain.GetType().GetFields(
						  System.Reflection.BindingFlags.Instance |
						  System.Reflection.BindingFlags.NonPublic);
			System.Reflection.FieldInfo fieldInfo = appDomain.GetType().GetField(
				   resolveEvent.Name,
				   System.Reflection.BindingFlags.NonPublic |
				   System.Reflection.BindingFlags.Instance);

			if (fieldInfo == null)
			{
				fieldInfo = appDomain.GetType().GetField(
					"_" + resolveEvent.Name,
					System.Reflection.BindingFlags.NonPublic |
					System.Reflection.BindingFlags.Instance);
			}

			// Existing handlers are removed, this class's handler is added, and then the old ones
			// are re-added in their original order. This handler is therefore invoked first, and
			// the others keep their relative order.
			Delegate handlers = (Delegate)fieldInfo.GetValue(appDomain);
			// With no handlers attached, the empty list makes the remove and re-add loops do
			// nothing.
			Delegate[] tempList = handlers != null ? handlers.GetInvocationList() : new Delegate[0];
			foreach (Delegate tempMethod in tempList)
			{
				AppDomain.CurrentDomain.AssemblyResolve -= (ResolveEventHandler)tempMethod;
			}

			System.AppDomain.CurrentDomain.AssemblyResolve += CurrentDomain_AssemblyResolve;
			foreach (Delegate tempMethod in tempList)
			{
				AppDomain.CurrentDomain.AssemblyResolve += (ResolveEventHandler)tempMethod;
			}
		}
	}
}
