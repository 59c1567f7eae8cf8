/*
 * Writes compared objects' DDL scripts to files and opens them in an external difference viewer.
 * ViewDifferences(CatalogObject) writes each side's DDL to two fixed script files, checks that the
 * configured viewer exists, builds the viewer arguments, and hands off to the overload that starts
 * the process. WriteScript has an array form that concatenates the parts and a string form that
 * writes the file. Startup also uses the string form to write the CLI error log.
 */
using SelsaRen.Common.Cli;
using SelsaRen.Common.Logging;
using SelsaRen.Common.UI.Forms;
using SelsaRen.Diff.Engine;
using SelsaRen.Diff.Engine.Db.CatalogObjects;
using SelsaRen.Diff.Properties;
using SelsaRen.Diff.UI.Forms;
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace SelsaRen.Diff.UI
{
	/// <summary>
	/// Helper class for calling the methods
	/// </summary>
	internal static class Structure
	{
        /// <summary>
        /// Opens diff viewer and displays differences between two objects
        /// </summary>
		internal static void ViewDifferences(CatalogObject obj)
		{
			if (obj == null)
			{
				return;
			}

			string fileName1 = CmdLines.ScriptFileName1;
			string fileName2 = CmdLines.ScriptFileName2;

			// A side where the object is absent gets an empty file, so both script files always
			// exist. They are written before the viewer check, so they are refreshed even when no
			// viewer is configured.
			WriteScript(fileName1, obj.InMaster ? obj.DDL1 : string.Empty);
            WriteScript(fileName2, obj.InTarget ? obj.DDL2 : string.Empty);

            if (string.IsNullOrEmpty(GuiOptions.Instance.DiffViewerExecutable)
                || !File.Exists(GuiOptions.Instance.DiffViewerExecutable))
            {
                MetroMessage.Info(null, GuiStrings.ExternalViewerCannotBeFound);
                return;
            }
			

			var diffViewerArguments = CmdLines.GetDiffViewerArguments(fileName1, fileName2, 
				obj.InMaster ? obj.QualifiedName1 : string.Empty, obj.InTarget ? obj.QualifiedName2 : string.Empty);

			// The project's IgnoreSpace option is appended after the generated arguments,
			// separated by a space.
			ViewDifferences(GuiOptions.Instance.DiffViewerExecutable, string.Format("{0} {1}", diffViewerArguments,  obj.CurrentProject.Options.IgnoreSpace));
		}

        /// <summary>
        /// Launch diff viewer
        /// </summary>
        /// <param name="diffViewerExecutable">Diff viewer executable</param>
        /// <param name="diffViewerArguments">Diff viewer arguments</param>
        internal static void ViewDifferences(string diffViewerExecutable, string diffViewerArguments)
		{
			// Launch failures from a Win32 error, a missing file or an invalid operation are
			// logged and shown as the "viewer cannot be found" message. Other exceptions propagate
			// to the caller.
			try
			{
			    Logger.Info(string.Format("Calling external viewer from location '{0}' with arguments '{1}'", diffViewerExecutable, diffViewerArguments));

				Process.Start(diffViewerExecutable, diffViewerArguments);
			}
			catch (Win32Exception ex)
			{
			    Logger.Error("Error while calling external difference viewer: " + ex);
                MetroMessage.Info(null, GuiStrings.ExternalViewerCannotBeFound);
			}
			catch (FileNotFoundException ex)
			{
                Logger.Error("Error while calling external difference viewer: " + ex);
                MetroMessage.Info(null, GuiStrings.ExternalViewerCannotBeFound);
			}
			catch (InvalidOperationException ex)
			{
                Logger.Error("Error while calling external difference viewer: " + ex);
                MetroMessage.Info(null, GuiStrings.ExternalViewerCannotBeFound);
			}
		}
       
        /// <summary>
        /// Write diff script to file
        /// </summary>
        /// <param name="fileName">Script file location</param>
        /// <param name="ss">Array of string to write in to script file</param>
        internal static void WriteScript(string fileName, string[] ss)
		{
			// A null or empty array still truncates the file to empty.
			if (ss == null || ss.Length <= 0)
			{
				File.WriteAllText(fileName, string.Empty);

				return;
			}

			// Parts are joined with no separator, so any line breaks must already be inside the
			// strings.
			var sb = new StringBuilder();
			foreach (string curr in ss)
			{
				sb.Append(curr);
			}

			WriteScript(fileName, sb.ToString());
		}

        /// <summary>
        /// Open script file
        /// </summary>
        /// <param name="fileName">Script file</param>
        /// <param name="s">String to write to script file</param>
        internal static void WriteScript(string fileName, string s)
		{
			// Null or empty content produces an empty file with no byte-order mark. Non-empty
			// content overwrites the file as UTF-16 with a byte-order mark.
			if (string.IsNullOrEmpty(s))
			{
				File.WriteAllText(fileName, s);
			}
			else
			{
				using (var sw = new StreamWriter(fileName, false, Encoding.Unicode))
				{
					sw.Write(s);
				}
			}
		}
	}
}
