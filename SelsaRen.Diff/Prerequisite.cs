using System;
using System.Windows.Forms;
using System.Data.Common;
using System.Reflection;
using IO = System.IO;

using SelsaRen.Common.UI;
using SelsaRen.Common.Sql.ConnectionInfo;
using SelsaRen.Diff.DiffCommon;

namespace SelsaRen.Diff
{
	/// <summary>
	/// This class describes system pre-requisites.
	/// </summary>
	public class Prerequisite
	{
		internal const string LinkToRequirements = "http://www.vendor.example/requirements.asp";
		private const string linkMDAC = "http://msdn.microsoft.com/data/ref/mdac/downloads/";
		private static readonly Version minAdoVersion = new Version(2, 8);

		#region Constructor
		/// <summary>
		/// Private constructor. Static class.
		/// </summary>
		private Prerequisite()
		{
		}
		#endregion

		/// <summary>
		/// Check folder for write operations.
		/// </summary>
		/// <param name="path"></param>
		/// <returns></returns>
		public static bool IsFolderWriteable(string path)
		{
			try
			{
				// Any file with this name in the folder is overwritten and then deleted.
				string testFilePath = path + "\\test_file.tmp";

				using (IO.FileStream testFile = IO.File.Create(testFilePath, 1024))
				{
					byte[] infoTest = new System.Text.UTF8Encoding(true).GetBytes("Test");
					testFile.Write(infoTest, 0, infoTest.Length);
				}
				IO.File.Delete(testFilePath);
				return true;
			}
			catch
			{
				// Any failure counts as not writeable, including a failed delete.
				return false;
			}
		}

		/// <summary>
		/// Picks how CheckPreReqsMessage reports a failure: a message box when true, the console
		/// otherwise.
		/// </summary>
		public static bool IsGUIMode = true;

		/// <summary>
		/// Short version of ADO version string: v2.70
		/// </summary>
		public static string ADOVersion = "";
		/// <summary>
		/// Full version of ADO version string: Microsoft Data Access Components (MDAC) 2.70.7713.10
		/// </summary>
		public static string Message = "";

		/// <summary>
		/// Reports Message only on failure. Message is left as it was when all checks pass.
		/// </summary>
		public static bool CheckPreReqsMessage(
			bool checkADO,
			bool checkWHS)
		{
			bool res = CheckPreReqs(checkADO, checkWHS);
			if (!res)
			{
				if (IsGUIMode)
				{
                    SelsaRen.Common.UI.Forms.MetroMessage.Warning(null, Message, MessageBoxButtons.OK);
				}
				else
				{
					SelsaRen.Common.Misc.Console.WriteLine(Message);
				}
			}
			return res;
		}
		/// <summary>
		/// Check pre-requsites according to the desired options
		/// </summary>
		/// <param name="checkADO">Check for ADO.NET version</param>
		/// <param name="checkWHS">Check for Windows Scripting</param>
		/// <returns></returns>
		public static bool CheckPreReqs(
			bool checkADO,
			bool checkWHS)
		{
			int missingCount = 0;
			bool res = true;

			System.Text.StringBuilder sb = new System.Text.StringBuilder();

			if (checkWHS && MissingMSScriptRuntime())
			{
				missingCount++;
				sb.Append("MISSING PRE-REQUISITE ");
				sb.Append(missingCount);
				sb.Append(": Attempting to use Microsoft Script Runtime (scrrun.dll) Component.  Microsoft Windows Script is a required prerequisite of this product\n");
				sb.Append("To download this software see http://msdn.microsoft.com/library/default.asp?url=/downloads/list/webdev.asp \n\n");
				res = false;
			}
			// The header is inserted at position 0 in reverse order, giving "There are N
			// pre-requisite(s) for <product> missing on this computer".
			if (!res)
			{
				sb.Insert(0, " missing on this computer\n\n");
				sb.Insert(0, Application.ProductName);
				sb.Insert(0, " pre-requisite(s) for ");
				sb.Insert(0, missingCount);
				sb.Insert(0, "There are ");
				sb.AppendFormat("More information on SelsaRen software Pre-requisites can be found on the Download section of vendor.example see {0}.", LinkToRequirements);
				Message = sb.ToString();
			}
			return res;
		}

		private static bool MissingMSScriptRuntime()
		{
			// A missing ProgID, a failed creation or a failed call all count as missing.
			Type tpScripting = Type.GetTypeFromProgID("Scripting.FileSystemObject");
			if (tpScripting != null)
			{
				try
				{
					object icScript = Activator.CreateInstance(tpScripting);
					tpScripting.InvokeMember("GetTempName", BindingFlags.InvokeMethod, null, icScript, null);
					return false;
				}
				catch
				{
				}
			}

			return true;
		}

		/// <summary>
		/// Returns null when the runtime is present and PrerequisiteInfo.MsScript when it is
		/// missing.
		/// </summary>
		public static PrerequisiteInfo IsMSScriptRuntimeInstalled()
		{
			if (MissingMSScriptRuntime())
				return PrerequisiteInfo.MsScript;
			return null;
		} 

		private static bool IsDotNet2SpInstalled(int servicePackNumber)
		{
			try {
				// A missing key makes key null. The NullReferenceException this causes is a
				// SystemException, so the method returns false.
				using (Microsoft.Win32.RegistryKey key =
					Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"Software\Microsoft\NET Framework Setup\NDP\v2.0.50727")) {
					// GetValueKind throws IOException when the value is absent. The value must be
					// a DWORD that is at least servicePackNumber.
					if (key.GetValueKind("SP") == Microsoft.Win32.RegistryValueKind.DWord) {
						int value = (int)key.GetValue("SP");
						if (value >= servicePackNumber) {
							return true;
						}
					}
				}
			}
			catch (System.SystemException) {
				// registry exception => return false
			}
			return false;
		}

		/// <summary>
		/// gets the result of an attempt to determine if Microsoft .NET Framework 2.0 Service Pack 1(SP1) is installed 
		/// either returns null if Microsoft .NET Framework 2.0 SP1 and above is installed, else returns PrerequisiteInfo.
		/// Detection is based on effort to read the following registry key:
		/// [HKEY_LOCAL_MACHINE\Software\Microsoft\NET Framework Setup\NDP\v2.0.50727]
		/// If \SP value exists and is DWORD with a value of 1 or greater, Microsoft .NET 
		/// Framework 2.0 SP1 or above is installed.
		/// </summary>
		/// <returns></returns>
		public static PrerequisiteInfo IsDotNet2Sp1Installed()
		{
			// Null means the prerequisite is met.
			if (IsDotNet2SpInstalled(1))
				return null;

			PrerequisiteInfo res = new PrerequisiteInfo();
			res.Name = "Microsoft .NET Framework 2.0 SP1";
			res.Comment =
				"Microsoft .NET Framework 2.0 SP1 or greater is a required prerequisite of this software.";
			res.Links.Add(new PrerequisiteInfo.Link(
				"Microsoft .NET Framework 2.0 Service Pack 1",
				"http://www.microsoft.com/downloads/details.aspx?familyid=79BC3B77-E02C-4AD3-AACF-A7633F706BA5&displaylang=en"));
			return res;
		}
	}
}
