/*
 * Formats command-line text for the diff tool. It produces warning reports read from
 * Commons.CurrentProject and a table of return codes with their descriptions. Warning output goes
 * through the DiffCliProcessor passed to the constructor, and the verbose report is also written
 * to the file named by Commons.LocalAppWarningsLogFileName. PrintReturnCodes places each code and
 * title in a fixed column. It then word-wraps the description to the console width with
 * SplitTextToLines and indents the continuation lines under the first.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Text;
using SelsaRen.Diff.Shared.Engine.Comments;
using SelsaRen.Diff.Shared.Properties;
using SelsaRen.Diff.Shared.UI;

namespace SelsaRen.Diff.Shared.Cli
{
    class CliOutputHelper
    {
        /// <summary>
        /// Separator line printed between the sections of each report.
        /// </summary>
        internal const string DASHES = "-------------------------------------------------------------------------------";

        /// <summary>
        /// Output target used by PrintMessage; set once by the constructor.
        /// </summary>
        private DiffCliProcessor m_cli;

        internal CliOutputHelper(DiffCliProcessor cli)
        {
            m_cli = cli;
        }

        /// <summary>
        /// Method use to output warnings to console
        /// </summary>
        public void OutputWarningsVerbose()
        {
            // The whole report is built in one buffer and handed once to ConsoleWriteLineAndLogIt,
            // which prints it and also writes it to the warnings log file.
            var project = Commons.CurrentProject;
            StringBuilder stringBuilder = new StringBuilder();
            stringBuilder.AppendLine(" ");
            stringBuilder.AppendLine(DASHES);
            stringBuilder.AppendLine(" ");
            stringBuilder.AppendLine("Warnings:");
            // Priorities are listed High, then Medium, then Low. Each gets a header with its count
            // followed by one entry per warning, and a priority with no warnings is left out
            // entirely.
            if (project.Warnings.GetWarningsByPriority(WarningPriority.High).Length > 0)
            {
                stringBuilder.AppendLine(DASHES);
                stringBuilder.AppendLine(string.Format("High: {0}", project.Warnings.GetWarningsByPriority(WarningPriority.High).Length));
                stringBuilder.AppendLine(DASHES);

                foreach (Warning warning in project.Warnings.GetWarningsByPriority(WarningPriority.High))
                {
                    // Square brackets are removed from the object name, so a name such as
                    // [dbo].[T] prints as dbo.T.
                    stringBuilder.AppendLine(warning.ObjectName.Replace("[", string.Empty).Replace("]", string.Empty));
                    // A tab is added after each newline inside a high-priority description, so its
                    // continuation lines stay indented under the entry.
                    stringBuilder.AppendLine(string.Format("\t - {0}", warning.Description.Replace("\n", "\n\t")));
                    stringBuilder.AppendLine(" ");
                }
            }

            if (project.Warnings.GetWarningsByPriority(WarningPriority.Medium).Length > 0)
            {
                stringBuilder.AppendLine(DASHES);
                stringBuilder.AppendLine(string.Format("Medium: {0}", project.Warnings.GetWarningsByPriority(WarningPriority.Medium).Length));
                stringBuilder.AppendLine(DASHES);

                foreach (Warning warning in project.Warnings.GetWarningsByPriority(WarningPriority.Medium))
                {
                    stringBuilder.AppendLine(warning.ObjectName.Replace("[", string.Empty).Replace("]", string.Empty));
                    stringBuilder.AppendLine(string.Format("\t - {0}", warning.Description));
                    stringBuilder.AppendLine(" ");
                }
            }

            if (project.Warnings.GetWarningsByPriority(WarningPriority.Low).Length > 0)
            {
                stringBuilder.AppendLine(DASHES);
                stringBuilder.AppendLine(string.Format("Low: {0}", project.Warnings.GetWarningsByPriority(WarningPriority.Low).Length));
                stringBuilder.AppendLine(DASHES);

                foreach (Warning warning in project.Warnings.GetWarningsByPriority(WarningPriority.Low))
                {
                    stringBuilder.AppendLine(warning.ObjectName.Replace("[", string.Empty).Replace("]", string.Empty));
                    stringBuilder.AppendLine(string.Format("\t - {0}", warning.Description));
                    stringBuilder.AppendLine(" ");
                }
            }

            stringBuilder.AppendLine(DASHES);

            ConsoleWriteLineAndLogIt(stringBuilder.ToString());
        }

        /// <summary>
        /// Method use to output warnings to console
        /// </summary>
        public void OutputWarnings()
        {
            // Short form: prints only the count for each priority, line by line through
            // PrintMessage, and writes nothing to the log file.
            var project = Commons.CurrentProject;

            PrintMessage(" ");
            PrintMessage(DASHES);
            PrintMessage("Warnings:");
            PrintMessage(DASHES);

            // A priority with zero warnings prints no line, so with no warnings only the header
            // and separators appear.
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
        /// Prints one line per entry of ExtractReturnCodes, numbered upward from
        /// DiffErrorCodes.OutputFileCreatingFailed; consoleWidth limits how far the wrapped
        /// description may run.
        /// </summary>
        public void PrintReturnCodes(int consoleWidth)
        {
            var returnCodes = ExtractReturnCodes();

            /// calculate maxReturnCodeLength
            var maxReturnCodeLength = 0;
            foreach (string code in returnCodes.Keys)
                maxReturnCodeLength = Math.Max(maxReturnCodeLength, code.Length);

            var codeValueSeparatorLength = 3;
            var returnCodeValueColumnStartPosition = 33;
            // Codes are assigned by position: the first entry enumerated gets 101 and the next
            // 102, so the entries of ExtractReturnCodes line up with the DiffErrorCodes values
            // only in that order.
            int currentReturnCode = DiffErrorCodes.OutputFileCreatingFailed;

            foreach (KeyValuePair<string, string> pair in returnCodes)
            {
                var line = new StringBuilder();
                /// write code+title, left-padded with space
                string codePrefixFormat = currentReturnCode.ToString().Length == 1 ? " {0} - {1}" : "{0} - {1}";
                // For code 101 and a key 'X' this gives '101 - X', which is 7 characters; a
                // one-digit code would get an extra leading space.
                string codePrefix = string.Format(codePrefixFormat, currentReturnCode, pair.Key);
                /// calculate whitespace needed between code and value
                int whitespaceNumber = returnCodeValueColumnStartPosition - codePrefix.Length;
                /// write whitespace
                line.Append(codePrefix);
                // Pads the prefix to column 33 (33 - 7 = 26 spaces in the example), so ': ' and
                // the value start at the same column on every line. A prefix longer than 33 gets
                // no padding, because AddWithSpace returns an empty string for a negative count.
                line.Append(AddWithSpace(whitespaceNumber));
                line.Append(": ");

                var lines = new StringCollection();
                // Room left for the description after the 33-character column, the 3-character
                // separator allowance and one spare character; on an 80-column console this is 80
                // - 33 - 3 - 1 = 43.
                var wordWrapLength = consoleWidth - returnCodeValueColumnStartPosition - codeValueSeparatorLength - 1;
                SplitTextToLines(lines, pair.Value, wordWrapLength);

                /// write value
                line.Append(lines[0]);
                // Each further wrapped line starts on a new line indented by 35 spaces, the column
                // where the text after ': ' began.
                if (lines.Count > 1)
                {
                    for (int i = 1; i < lines.Count; i++)
                    {
                        line.Append("\n");
                        line.Append(AddWithSpace(returnCodeValueColumnStartPosition + 2));
                        line.Append(lines[i]);
                    }
                }

                // Written with Console.WriteLine directly, not through the DiffCliProcessor used
                // by the warning methods.
                Console.WriteLine(line.ToString());
                currentReturnCode++;
            }
        }

        private void PrintMessage(string msg)
        {
            m_cli.WriteLine(msg);
        }

        /// <summary>
        /// Sends the message to the CLI output and writes the same text to the warnings log file.
        /// </summary>
        private void ConsoleWriteLineAndLogIt(string message)
        {
            PrintMessage(message);
            Commons.WriteToFile(message, Commons.LocalAppWarningsLogFileName);
        }

        /// <summary>
        /// Maps each return code title to its description; PrintReturnCodes numbers the entries in
        /// enumeration order starting at 101.
        /// </summary>
        public static Dictionary<string, string> ExtractReturnCodes()
        {
            var returnCodes = new Dictionary<string, string>();
            returnCodes.Add(CliStrings.OutputFileCreatingFailed, CliStrings.OutputFileCreatingFailedDescription);
            returnCodes.Add(CliStrings.ObjecstAreEqual, CliStrings.ObjecstAreEqualDescription);

            return returnCodes;
        }     

        /// <summary>
        /// Returns a string of the given number of spaces; a zero or negative count yields an empty
        /// string.
        /// </summary>
        private static string AddWithSpace(int numberOfWhiteSpaces)
        {
            var stringSpace = new StringBuilder();
            for (int i = 0; i < numberOfWhiteSpaces; i++)
                stringSpace.Append(" ");

            return stringSpace.ToString();
        }

        /// <summary>
        /// Greedy word wrap: words split on single spaces are appended to the current line, which
        /// is flushed to lines when the next word plus its separating space would exceed lineWidth.
        /// </summary>
        private static void SplitTextToLines(StringCollection lines, String text, Int32 lineWidth)
        {
            var words = text.Split(' ');
            var line = new StringBuilder();

            foreach (string s in words)
            {
                // With lineWidth 10 and 'one two three', 'one two' is 7 characters. Adding '
                // three' would make 13, so 'one two' is flushed and 'three' starts the next line.
                if (line.Length > lineWidth || line.Length + s.Length + 1 > lineWidth)
                {
                    lines.Add(line.ToString());
                    line.Length = 0;
                }

                if (line.Length > 0)
                    line.Append(' ');

                string next = s;
                // A word longer than lineWidth is cut into lineWidth-sized pieces, each added as
                // its own line, and the remainder begins the current line.
                while (next.Length > lineWidth)
                {
                    lines.Add(next.Substring(0, lineWidth));
                    next = next.Substring(lineWidth);
                }

                line.Append(next);
            }

            // Adds the last partial line; an empty tail adds nothing.
            if (line.Length > 0)
                lines.Add(line.ToString());
        }

    }
}
