/*
 * Checks runtime prerequisites: it activates the ADO connection and scripting file system COM
 * components, reads the .NET 2.0 service pack level from the registry, and tests whether a folder
 * accepts writes. CheckPreReqs builds a numbered report of missing items into the static Message.
 * CheckPreReqsMessage shows that report as a warning dialog or a console line, depending on
 * IsGUIMode. ADOVersion and Message are shared static state, and a successful check leaves the
 * previous Message text in place.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Reflection;
using System.Text;
using System.Windows.Forms;

using Microsoft.Win32;

using SelsaRen.Common.MsSQL;
using SelsaRen.Common.UI.Forms;

namespace SelsaRen.Diff.Shared.DiffCommon
{
	public class Prerequisite
	{
        internal const string LinkToRequirements = "http://www.vendor.example/requirements.asp";

        private const string linkMDAC = "http://msdn.microsoft.com/data/ref/mdac/downloads/";

        /// <summary>
        /// Only static members are used, so no instances are created.
        /// </summary>
        private Prerequisite() { }

        public static bool IsFolderWriteable(string path)
        {
            try
            {
                // The probe file is joined with a backslash. An existing file of that name is
                // overwritten and then deleted. Any exception while creating, writing or deleting
                // yields false.
                string filename = path + @"\test_file.tmp";
                using (FileStream fs = File.Create(filename, 1024))
                {
                    byte[] info = new UTF8Encoding(true).GetBytes("Test");
                    fs.Write(info, 0, info.Length);
                }
                // Some files doesn't remove from info. For this we try to delete them here.
                File.Delete(filename);

                return true;
            }
            catch
            {
                return false;
            }
        }


        //*****************************************************************************
        //***************************** PREREQUISITE CHECK ****************************
        //*****************************************************************************

        public static bool IsGUIMode = true;

        public static bool CheckPreReqsMessage(bool checkADO, bool checkWHS)
        {
            // The report is shown only on failure; the return value is passed through unchanged.
            bool noErrors = CheckPreReqs(checkADO, checkWHS);
            if (!noErrors)
            {
                if (IsGUIMode)
                {
                    MetroMessage.Warning(null, Message, MessageBoxButtons.OK);
                }
                else
                {
                    SelsaRen.Common.Misc.Console.WriteLine(Message);
                }
            }
            return noErrors;
        }

        /// <summary>
        /// Set by MissingADO to the version text read from the component, or left empty when none
        /// could be read.
        /// </summary>
        public static string ADOVersion = "";
        private static readonly Version minAdoVersion = new Version("2.8");
        /// <summary>
        /// Holds the last failure report built by CheckPreReqs.
        /// </summary>
        public static string Message = "";
        public static bool CheckPreReqs(bool checkADO, bool checkWHS)
        {
            // Numbers each missing item in the report, and the final count goes into the header.
            int cnt = 0;
            bool noErrors = true;
            StringBuilder sb = new StringBuilder();

            //If ADO is needed then check if not missing or outdated then add to message
            if (checkADO && MissingADO())
            {
                cnt++;
                sb.Append("MISSING PRE-REQUISITE ");
                sb.Append(cnt);
                sb.Append(": Microsoft Data Access Components (ADO) ");
                sb.Append(minAdoVersion);
                sb.Append(" or greater is a required prerequisite of this product. Installed version: ");
                sb.Append(ADOVersion);
                sb.Append("\nTo download this software see ");
                sb.Append(linkMDAC);
                sb.Append(" \n\n");

                noErrors = false;
            }

            //If WSP is needed then check if not missing then add to message
            if (checkWHS && MissingMSScriptRuntime())
            {
                cnt++;
                sb.Append("MISSING PRE-REQUISITE ");
                sb.Append(cnt);
                sb.Append(": Attempting to use Microsoft Script Runtime (scrrun.dll) Component.  Microsoft Windows Script is a required prerequisite of this product\n");
                sb.Append("To download this software see http://msdn.microsoft.com/library/default.asp?url=/downloads/list/webdev.asp \n\n");

                noErrors = false;
            }


            //If there are errors then add info about pre-reqs
            if (!noErrors)
            {
                // The header pieces are inserted at position 0 in reverse order. With two missing
                // items the text starts "There are 2 pre-requisite(s) for <product name> missing
                // on this computer", followed by both items.
                sb.Insert(0, " missing on this computer\n\n");
                sb.Insert(0, Application.ProductName);
                sb.Insert(0, " pre-requisite(s) for ");
                sb.Insert(0, cnt);
                sb.Insert(0, "There are ");
                sb.AppendFormat("More information on SelsaRen software Pre-requisites can be found on the Download section of www.vendor.example see {0}.",
                    LinkToRequirements);

                Message = sb.ToString();
            }

            return noErrors;
        }

        /// <summary>
        /// Reads the ADO version from the COM connection class; missing, unreadable or older than
        /// minAdoVersion counts as missing.
        /// </summary>
        private static bool MissingADO()
        {
            // Cleared first so a failed read does not report the version from an earlier call.
            ADOVersion = "";
            Type obj;
            try
            {
                obj = Type.GetTypeFromProgID("ADODB.Connection");
            }
            catch (NotImplementedException)
            {
                // A runtime without COM activation (mono) has no ADO component to check.
                return false;
            }
            // A ProgID that is not registered gives null and counts as missing. A failed
            // activation or an unparsable version also falls through to true. A version of "2.8"
            // or "6.1" passes, while "2.7" is reported as missing.
            if (obj != null)
            {
                try
                {
                    object instance = Activator.CreateInstance(obj);
                    ADOVersion = Convert.ToString(obj.InvokeMember("Version", BindingFlags.GetProperty, null, instance, null));
                    return new Version(ADOVersion) < minAdoVersion;
                }
                catch
                {
                }
            }
            return true;
        }

        private static bool MissingMSScriptRuntime()
        {
            Type obj;
            try
            {
                obj = Type.GetTypeFromProgID("Scripting.FileSystemObject");
            }
            catch (NotImplementedException)
            {
                // A runtime without COM activation (mono) has no Windows Script component to check.
                return false;
            }
            if (obj != null)
            {
                try
                {
                    object instance = Activator.CreateInstance(obj);
                    // Calling a method proves the component can actually be used, not merely that
                    // it is registered.
                    obj.InvokeMember("GetTempName", BindingFlags.InvokeMethod, null, instance, null);
                    return false;
                }
                catch
                {
                }
            }
            return true;
        }
        /// <summary>
        /// Despite the name, this returns a description only when the runtime is missing and null
        /// when it is present.
        /// </summary>
        public static PrerequisiteInfo IsMSScriptRuntimeInstalled()
        {
            if (MissingMSScriptRuntime())
            {
                return PrerequisiteInfo.MsScript;
            }
            return null;
        }

        private static bool IsDotNet2SpInstalled(int servicePackNumber)
        {
            try
            {
                // A missing key gives null, and the resulting NullReferenceException is a
                // SystemException; a missing "SP" value makes GetValueKind throw. Both end in
                // false, as does a value that is not a DWORD.
                using (RegistryKey regKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(
                        @"Software\Microsoft\NET Framework Setup\NDP\v2.0.50727"))
                {
                    if (regKey.GetValueKind("SP") == RegistryValueKind.DWord)
                    {
                        int spNo = (int)regKey.GetValue("SP");
                        // For example, a stored SP of 2 with servicePackNumber 1 returns true.
                        if (spNo >= servicePackNumber)
                        {
                            return true;
                        }
                    }
                }
            }
            catch (SystemException)
            {
                //Ignore
            }
            return false;
        }

        /// <summary>
        /// Returns null when SP1 or later is installed; otherwise it returns a new description with
        /// one download link.
        /// </summary>
        public static PrerequisiteInfo IsDotNet2Sp1Installed()
        {
            if (IsDotNet2SpInstalled(1))
            {
                return null;
            }
            PrerequisiteInfo pi = new PrerequisiteInfo();
            pi.Name = "Microsoft .NET Framework 2.0 SP1";
            pi.Comment = "Microsoft .NET Framework 2.0 SP1 or greater is a required prerequisite of this software.";
            pi.Links.Add(new PrerequisiteInfo.Link("Microsoft .NET Framework 2.0 Service Pack 1",
                "http://www.microsoft.com/downloads/details.aspx?familyid=79BC3B77-E02C-4AD3-AACF-A7633F706BA5&displaylang=en"));

            return pi;
        }
	}
}
