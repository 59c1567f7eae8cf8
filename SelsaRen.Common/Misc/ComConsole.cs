using System;
using System.IO;
using System.Runtime.InteropServices;

namespace SelsaRen.Common.Misc
{
    /// <summary>
    /// Gives a windowed program started from a command prompt that prompt's console: on Windows
    /// it attaches to the console of the parent process and points the standard output there. On
    /// other systems the standard streams are used as they are.
    /// </summary>
    public static class ComConsole
    {
        private const int ATTACH_PARENT_PROCESS = -1;
        private static bool s_attached;

        [DllImport("kernel32.dll", SetLastError = true)]
        private static extern bool AttachConsole(int processId);

        [DllImport("kernel32.dll", SetLastError = true)]
        private static extern bool FreeConsole();

        private static bool IsWindows
        {
            get { return Environment.OSVersion.Platform == PlatformID.Win32NT; }
        }

        /// <summary>
        /// Attaches the console of the parent process for a command-line run.
        /// </summary>
        public static void InitializeConsoleMode(string[] args)
        {
            if (!IsWindows || s_attached)
            {
                return;
            }
            if (AttachConsole(ATTACH_PARENT_PROCESS))
            {
                s_attached = true;
                if (!System.Console.IsOutputRedirected)
                {
                    System.Console.SetOut(new StreamWriter(System.Console.OpenStandardOutput()) { AutoFlush = true });
                }
                if (!System.Console.IsErrorRedirected)
                {
                    System.Console.SetError(new StreamWriter(System.Console.OpenStandardError()) { AutoFlush = true });
                }
                // The prompt has already been written; start the output on a line of its own.
                System.Console.WriteLine();
            }
        }

        /// <summary>
        /// Releases the attached console at the end of a command-line run.
        /// </summary>
        public static void UninitializeConsoleMode()
        {
            if (!s_attached)
            {
                return;
            }
            System.Console.Out.Flush();
            FreeConsole();
            s_attached = false;
        }
    }
}
