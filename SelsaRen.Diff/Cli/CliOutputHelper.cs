/*
 * Formats the command-line output for the diff tool: warning reports built from the current
 * project's warnings, and a table of return codes. Warning text goes through the owning
 * DiffCliProcessor's WriteLine, and the detailed report is also appended to the local warnings log
 * file. The return-code table is written directly to Console. PrintReturnCodes takes names and
 * descriptions from ExtractReturnCodes and wraps each description with SplitTextToLines and
 * AddWithSpace, so that continuation rows line up under the first row.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Text;
using SelsaRen.Diff.Engine;
using SelsaRen.Diff.Engine.Comments;
using SelsaRen.Diff.Properties;
using SelsaRen.Diff.UI;

namespace SelsaRen.Diff.Cli
{
	internal class CliOutputHelper
	{
		#region Private fields
		/// <summary>
		/// Receives every message sent through PrintMessage; the constructor sets it once.
		/// </summary>
		private DiffCliProcessor m_cli;
		/// <summary>
		/// Separator row printed between the sections of both warning reports.
		/// </summary>
		internal const string DASHES = "-------------------------------------------------------------------------------";
		#endregion
		#region Init
		internal CliOutputHelper(DiffCliProcessor cli)
		{
			m_cli = cli;
		} 
		#endregion

		#region Internal methods for outputting info

		/// <summary>
		/// Builds the whole report in one StringBuilder and emits it in a single call, so the
		/// console and the log file get identical text. Sections run High, Medium, Low, and a
		/// priority with no warnings gets no header.
		/// </summary>
		public void OutputWarningsVerbose()
		{
			var project = Commons.CurrentProject;
			var sb = new StringBuilder();
			sb.AppendLine(" ");
			sb.AppendLine(DASHES);
			sb.AppendLine(" ");
			sb.AppendLine("Warnings:");

			if (project.Warnings.GetWarningsByPriority(WarningPriority.High).Length > 0)
			{
				sb.AppendLine(DASHES);
				sb.AppendLine(string.Format("High: {0}", project.Warnings.GetWarningsByPriority(WarningPriority.High).Length));
				sb.AppendLine(DASHES);
				foreach (Warning warning in project.Warnings.GetWarningsByPriority(WarningPriority.High))
				{
					// Square brackets are removed from object names, so [dbo].[T] prints as dbo.T.
					sb.AppendLine(warning.ObjectName.Replace("[", string.Empty).Replace("]", string.Empty));
					// Only high-priority descriptions get a tab after each embedded newline, which
					// keeps their continuation lines indented under the dash.
					sb.AppendLine(string.Format("\t - {0}", warning.Description.Replace("\n", "\n\t")));
					sb.AppendLine(" ");
				}
			}
			if (project.Warnings.GetWarningsByPriority(WarningPriority.Medium).Length > 0)
			{
				sb.AppendLine(DASHES);
				sb.AppendLine(string.Format("Medium: {0}", project.Warnings.GetWarningsByPriority(WarningPriority.Medium).Length));
				sb.AppendLine(DASHES);
				foreach (Warning warning in project.Warnings.GetWarningsByPriority(WarningPriority.Medium))
				{
					sb.AppendLine(warning.ObjectName.Replace("[", string.Empty).Replace("]", string.Empty));
					sb.AppendLine(string.Format("\t - {0}", warning.Description));
					sb.AppendLine(" ");
				}
			}
			if (project.Warnings.GetWarningsByPriority(WarningPriority.Low).Length > 0)
			{
				sb.AppendLine(DASHES);
				sb.AppendLine(string.Format("Low: {0}", project.Warnings.GetWarningsByPriority(WarningPriority.Low).Length));
				sb.AppendLine(DASHES);
				foreach (Warning warning in project.Warnings.GetWarningsByPriority(WarningPriority.Low))
				{
					sb.AppendLine(warning.ObjectName.Replace("[", string.Empty).Replace("]", string.Empty));
					sb.AppendLine(string.Format("\t - {0}", warning.Description));
					sb.AppendLine(" ");
				}
			}
			sb.AppendLine(DASHES);
			ConsoleWriteLineAndLogIt(sb.ToString());
		}

		/// <summary>
		/// Short form: prints only the per-priority counts and skips any priority whose count is
		/// zero. Nothing is written to the log file.
		/// </summary>
		public void OutputWarnings()
		{
			var project = Commons.CurrentProject;
			PrintMessage(" ");
			PrintMessage(DASHES);
			PrintMessage("Warnings:");
			PrintMessage(DASHES);

			if (project.Warnings.GetWarningsByPriority(WarningPriority.High).Length > 0)
			{
				PrintMessage(string.Format("\tHigh:\t{0}", project.Warnings.GetWarningsByPriority(WarningPriority.High).Length));
			}
			if (project.Warnings.GetWarningsByPriority(WarningPriority.Medium).Length > 0)
			{
				PrintMessage(string.Format("\tMedium:\t{0}", project.Warnings.GetWarningsByPriority(WarningPriority.Medium).Length));
			}
			if (project.Warnings.GetWarningsByPriority(WarningPriority.Low).Length > 0)
			{
				PrintMessage(string.Format("\tLow:\t{0}", project.Warnings.GetWarningsByPriority(WarningPriority.Low).Length));
			}
			PrintMessage(DASHES);
			PrintMessage(" ");
		}

		/// <summary>
		/// Codes are numbered from 101 in the dictionary's order, matching OutputFileCreatingFailed
		/// = 101 and ObjectsAreEqual = 102 in DiffErrorCodes, so adding an entry out of order
		/// shifts every later number.
		/// </summary>
		public void PrintReturnCodes(int consoleWidth)
		{
			// Each row is "code - name", padded with spaces to column 33, then ": " and the
			// description starting at column 35. For example, code 101 with name X gives "101 - X"
			// (7 characters) followed by 26 spaces.
			var dictionary = ExtractReturnCodes();

			int leftMargin = 3;
			int descriptionStartsFrom = 33;
			int returnCode = DiffErrorCodes.OutputFileCreatingFailed;
			foreach (KeyValuePair<string, string> keyValuePair in dictionary)
			{
				StringBuilder sb = new StringBuilder();
				// A single-digit code would get a leading space to keep the dashes aligned; codes
				// counted up from 101 always use the second format.
				var tmp = (returnCode.ToString().Length == 1) ? " {0} - {1}" : "{0} - {1}";
				string firstString = string.Format(tmp, returnCode, keyValuePair.Key);
				// If the first part is longer than 33 characters this value is negative,
				// AddWithSpace returns an empty string, and the colon follows the name directly.
				int numberOfWhiteSpaces = descriptionStartsFrom - firstString.Length;
				sb.Append(firstString);
				sb.Append(AddWithSpace(numberOfWhiteSpaces));
				sb.Append(": ");
				StringCollection descriptions = new StringCollection();
				// At a console width of 80 this gives 80 - 33 - 3 - 1 = 43 characters per
				// description row.
				int widthToSplit = (consoleWidth - descriptionStartsFrom - leftMargin) - 1;
				SplitTextToLines(descriptions, keyValuePair.Value, widthToSplit);
				sb.Append(descriptions[0]);
				// Further rows each start on a new line indented 35 spaces, so they sit under the
				// text after ": ".
				if (descriptions.Count > 1)
				{
					for (int i = 1; i < descriptions.Count; i++)
					{
						sb.Append("\n");
						sb.Append(AddWithSpace(descriptionStartsFrom + 2));
						sb.Append(descriptions[i]);
					}
				}
				Console.WriteLine(sb.ToString());
				returnCode++;
			}
		}

		#endregion

		#region Private methods
		private void PrintMessage(string msg)
		{
			m_cli.WriteLine(msg);
		}
		
		/// <summary>
		/// Writes through the CLI first, then appends the same text to the local warnings log file.
		/// </summary>
		private void ConsoleWriteLineAndLogIt(string message)
		{
			PrintMessage(message);
			Commons.WriteToFile(message, Commons.LocalAppWarningsLogFileName);
		}

		/// <summary>
		/// Keys are return-code names and values are their descriptions; a repeated key would make
		/// Add throw ArgumentException.
		/// </summary>
		public static Dictionary<string, string> ExtractReturnCodes()
		{
			Dictionary<string, string> dict = new Dictionary<string, string>();

			dict.Add(CliStrings.OutputFileCreatingFailed, CliStrings.OutputFileCreatingFailedDescription);
			dict.Add(CliStrings.ObjecstAreEqual, CliStrings.ObjecstAreEqualDescription);
			return dict;
		}

		/// <summary>
		/// A count of zero or less yields an empty string.
		/// </summary>
		static string AddWithSpace(int numberOfWhiteSpaces)
		{
			StringBuilder sb = new StringBuilder();
			for (int i = 0; i < numberOfWhiteSpaces; i++)
			{
				sb.Append(" ");
			}
			return sb.ToString();
		}

		/// <summary>
		/// Greedy wrap on single spaces: words join the current line until the next word plus its
		/// space would exceed lineWidth, and then the line is flushed. With width 10, "alpha beta
		/// gamma" gives "alpha beta" (exactly 10) and "gamma".
		/// </summary>
		static void SplitTextToLines(StringCollection lines, string text, int lineWidth)
		{
			string[] words = text.Split(new char[] { ' ' });

			StringBuilder oneLine = new StringBuilder();

			foreach (string word in words)
			{
				if (oneLine.Length > lineWidth ||
					oneLine.Length + word.Length + 1 > lineWidth)
				{
					lines.Add(oneLine.ToString());
					oneLine.Length = 0;
				}

				if(oneLine.Length > 0)
				{
					oneLine.Append(' ');
				}

				string newWord = word;
				// A word longer than the width is cut into width-sized lines and its remainder
				// continues the current line. lineWidth must be at least 1 for this loop to
				// shorten the word.
				while (newWord.Length > lineWidth)
				{
					lines.Add(newWord.Substring(0, lineWidth));
					newWord = newWord.Substring(lineWidth);
				}
				oneLine.Append(newWord);
			}

			// Flushes the last partial line; empty text leaves the collection empty.
			if (oneLine.Length > 0)
			{
				lines.Add(oneLine.ToString());
			} 
		}

		#endregion
	}
}
