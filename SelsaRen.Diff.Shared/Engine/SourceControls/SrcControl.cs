/*
 * Holds the process-wide source control session: the selected driver's implementor, its connection
 * state and the last error text. Callers pick a driver with SetActiveSourceControlImplementor,
 * pass connection details with SetConnectionString and, if needed, SetWorkingFolder, then call
 * Connect. Failures return false and leave the reason in ErrorMessage instead of throwing. Static
 * helpers manage a per-process temp folder under Core.TemporaryPath named by process id, and
 * CleanupZombies removes such folders left behind by processes that are no longer running.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using SelsaRen.Common.Logging;
using SelsaRen.Common.SC;
using SelsaRen.Common.Scripting;
using SelsaRen.Diff.Shared.UI;
using SelsaRen.Common.SourceControl;
using SelsaRen.Common.SourceControl.Interfaces;

namespace SelsaRen.Diff.Shared.Engine.SourceControls
{
	public class SrcControl
	{
		private ISourceControlImplementor implementor = null;
		bool isConnect = false;
		string errorMsg = string.Empty;
		string m_connectionString = string.Empty;
		ISCConnectionInfo m_connectionInfo;

		private string m_workingFolder = string.Empty;
		private string driverName = string.Empty;
		SourceControlDriver currentDriver = null;
		string user = string.Empty;
		string m_commitErrorMsg = string.Empty;
		/// <summary>
		/// Computed once at type initialisation; for example, process 4120 uses
		/// &lt;TemporaryPath&gt;\temp\4120.
		/// </summary>
		static string m_sourceControlTempFolder = Path.Combine(Core.TemporaryPath, 
			Path.Combine("temp", Process.GetCurrentProcess().Id.ToString()));

		/// <summary>
		/// Connection string of the last successful login, which Connect compares to decide whether
		/// the open session can be reused.
		/// </summary>
		string prevUsedConnectionString = null;

		private SrcControl() { }

		public static string SourceControlTempFolder1
		{
			get { return Path.Combine(m_sourceControlTempFolder, "Source\\SourceControl"); }
		}
		public static string SourceControlTempFolder2
		{
			get { return Path.Combine(m_sourceControlTempFolder, "Destination\\SourceControl"); }
		}
		public static string SourceControlTempFolderExport
		{
			get { return Path.Combine(m_sourceControlTempFolder, "Export\\SourceControl"); }
		}

		public ISourceControlImplementor Implementor
		{
			get { return implementor; }
		}

		private static SrcControl instance = null;
		public static SrcControl Instance
		{
			get
			{
				// Created on first access. The constructor is private, so this is the only
				// instance.
				if (instance == null)
				{
					instance = new SrcControl();
				}
				return instance;
			}
		}

		public bool IsSVN
		{
			// These checks match substrings of the driver's unique name and require an implementor
			// to be set.
			get { return implementor != null && driverName.Contains("Subversion"); }
		}

		public bool IsPerforce
		{
			get { return implementor != null && driverName.Contains("Perforce"); }
		}

		public bool IsTFS
		{
			get { return implementor != null && driverName.Contains("Team"); }
		}

		public bool SetActiveSourceControlImplementor(string uniqueName)
		{
			bool valid = false;
			try
			{
				currentDriver = null;
				// An unknown name leaves currentDriver null, so implementor becomes null and the
				// method reports the driver as missing.
				SourceControlDriverCollection.Instance.TryGetValue(uniqueName, out currentDriver);

				implementor = currentDriver?.Implementor;
				if (implementor != null)
				{
					valid = true;
					// Kept for the IsSVN, IsPerforce and IsTFS checks and for the driver-specific
					// unmapping in Disconnect.
					driverName = uniqueName;
				}
				else
				{
					errorMsg = string.Format(Properties.strings.SourceControlDriverDoesntExist, uniqueName);
					valid = false;
				}
			}
			catch (System.Reflection.TargetInvocationException te)
			{
				// Exceptions raised while loading a driver arrive wrapped, so the inner message is
				// used when there is one. If the lookup throws, implementor keeps its previous
				// value.
				if (te.InnerException != null)
				{
					errorMsg = te.InnerException.Message;
				}
				else
				{
					errorMsg = te.Message;
				}
			}
			catch (TypeInitializationException ex)
			{
				if (ex.InnerException != null)
				{
					errorMsg = ex.InnerException.Message;
				}
				else
				{
					errorMsg = ex.Message;
				}
			}
			catch (Exception ex)
			{
				errorMsg = ex.Message;
			}

			return valid;
		}

		/// <summary>
		/// Logs in to the active source control with the connection set by SetConnectionString. A
		/// session already open with the same connection is kept. Returns false and fills
		/// ErrorMessage when there is no active source control or the login fails.
		/// </summary>
		public bool Connect()
		{
			if (implementor == null)
			{
				errorMsg = string.Format(Properties.strings.CanNotConnectToSC, m_connectionInfo?.Server);
				return false;
			}
			// The session is reused only while still connected with the same connection string. In
			// every other case the code logs out first and logs in again.
			if (isConnect && prevUsedConnectionString == m_connectionString)
			{
				return true;
			}
			Disconnect();
			try
			{
				ISourceControlResponse response = implementor.Login(m_connectionString);
				// A null response counts as success. An error without text falls back to a message
				// that names the server.
				if (response != null && response.IsError)
				{
					errorMsg = string.IsNullOrEmpty(response.ErrorMessage) ? string.Format(Properties.strings.CanNotConnectToSC, m_connectionInfo?.Server) : response.ErrorMessage;
					return false;
				}
				isConnect = true;
				prevUsedConnectionString = m_connectionString;
				errorMsg = string.Empty;
				return true;
			}
			catch (Exception ex)
			{
				errorMsg = ex.Message;
				return false;
			}
		}

		public bool IsConnected
		{
			get { return isConnect; }
		}

		public string ErrorMessage
		{
			get { return errorMsg; }
		}

		public string CommitErrorMsg
		{
			get { return m_commitErrorMsg; }
			set { m_commitErrorMsg = value; }
		}

		public ISourceControlChangeSet ChangeSet
		{
			get { return implementor.ChangeSet; }
		}

		public string CurrentUser
		{
			get { return user; }
		}

		public void Disconnect()
		{
			if (isConnect)
			{
				// Perforce and TFS drivers have their workspace mapping removed before logout. For
				// TFS this is the folder last passed to SetWorkingFolder.
				if (driverName.Contains("Perforce"))
				{
					implementor.RemoveMapping(string.Empty);
				}
				if (driverName.Contains("Team"))
				{
					implementor.RemoveMapping(m_workingFolder);
				}
				implementor.Logout();
				isConnect = false;
			}
		}

		public void SetWorkingFolder(string wrkFolder)
		{
			m_workingFolder = wrkFolder;
		}

		public void SetConnectionString(ISCConnectionInfo ci)
		{
			m_connectionString = ci.ConnectionString;
			m_connectionInfo = ci;
		}
		
		public ISourceControlFolder RootFolder
		{
			// Null while disconnected, even when a driver is selected.
			get { return  IsConnected ? implementor?.Root : null; }
		}

		/// <summary>
		/// Find repository node by full path when tree is not expand
		/// </summary>
		/// <param name="fullPath"></param>
		public ISourceControlFolder FindRepositoryNodeWhenTreeDoesntExpanded(string fullPath)
		{
			string name = implementor.Root.Name;

			// When the root has an empty name, the path "$" returns the root.
			if (string.IsNullOrEmpty(name) && fullPath.Equals("$"))
			{
				return implementor.Root;
			}
			else if (string.Equals(implementor.Root.Name, fullPath, StringComparison.OrdinalIgnoreCase))
			{
				return implementor.Root;
			}
			else
			{
				// A path that matches the root name, ignoring case, returned the root above.
				// Deeper paths go through Find, and a result that is not a folder becomes null.
				return implementor.Root.Find(fullPath) as ISourceControlFolder;
			}
		}


		public static void Init()
		{
			IOHelper.CreateDirectory(SourceControlTempFolderExport);
			IOHelper.CreateDirectory(SourceControlTempFolder1);
			IOHelper.CreateDirectory(SourceControlTempFolder2);			
		}
		
		public static void CleanupZombies()
		{
			Logger.Info("Cleanup SC temp folder");

			// Scans the shared temp parent, one level above this process's own folder.
			string tmpDir = Path.Combine(Core.TemporaryPath, Path.Combine(new string[] { "temp" }));
			if (!Directory.Exists(tmpDir))
			{
				return;
			}

			System.Collections.Generic.Dictionary<int, string> filteredPaths = new Dictionary<int, string>();
			var paths = System.IO.Directory.GetDirectories(tmpDir, "*", System.IO.SearchOption.TopDirectoryOnly);
			foreach (string path in paths)
			{
				string dirName = Path.GetFileName(path);

				int id;
				// Only folders named by a number are candidates: "4120" is one, "logs" is not.
				if (Int32.TryParse(dirName, out id))
				{
					filteredPaths.Add(id, path);
				}
			}

			Process[] localAll = Process.GetProcesses();
			foreach (Process proc in localAll)
			{
				// A folder whose id belongs to a running process, including this one, is kept.
				if (filteredPaths.ContainsKey(proc.Id))
				{
					// Remove id from suspicious list
					filteredPaths.Remove(proc.Id);
				}
			}

			// Delete everything else
			foreach (string path in filteredPaths.Values)
			{
				try
				{
					DirectoryInfo dirToDelete = new DirectoryInfo(path);
					
					foreach (FileInfo file in dirToDelete.GetFiles("*", SearchOption.AllDirectories))
					{
						try
						{
							// Clearing the read-only flag first lets such files be deleted. Any
							// failure abandons that folder and moves on to the next one.
							file.IsReadOnly = false;
							file.Delete();
						}
						catch (Exception e)
						{ 
							throw e; 
						}
					}
					Directory.Delete(path, true);
				}
				catch { }
			}

			Logger.Info("Cleanup SC temp folder finished");
		}
	}
}
