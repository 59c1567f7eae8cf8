using System;
using System.IO;

namespace SelsaRen.Common.Misc
{
    /// <summary>
    /// Helpers for text.
    /// </summary>
    public static class StrUtils
    {
        /// <summary>
        /// Splits a command line into the program and its arguments. A quoted program ends at its
        /// closing quote; otherwise the program is the shortest start of the line that names an
        /// existing file, or that ends in ".exe", or the text before the first space. False when
        /// the line is empty.
        /// </summary>
        public static bool SplitCmdLine(string commandLine, out string path, out string arguments)
        {
            path = null;
            arguments = null;
            string line = commandLine == null ? string.Empty : commandLine.Trim();
            if (line.Length == 0)
            {
                return false;
            }
            if (line[0] == '"')
            {
                int close = line.IndexOf('"', 1);
                if (close < 0)
                {
                    path = line.Substring(1);
                    arguments = string.Empty;
                }
                else
                {
                    path = line.Substring(1, close - 1);
                    arguments = line.Substring(close + 1);
                }
                return true;
            }
            int end = -1;
            for (int space = line.IndexOf(' '); space >= 0 && end < 0; space = line.IndexOf(' ', space + 1))
            {
                string start = line.Substring(0, space);
                if (File.Exists(start) || start.EndsWith(".exe", StringComparison.OrdinalIgnoreCase))
                {
                    end = space;
                }
            }
            if (end < 0)
            {
                end = File.Exists(line) ? line.Length : line.IndexOf(' ');
            }
            if (end < 0)
            {
                end = line.Length;
            }
            path = line.Substring(0, end);
            arguments = line.Substring(end);
            return true;
        }
    }
}
