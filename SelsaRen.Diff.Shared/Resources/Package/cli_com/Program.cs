using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Text;

namespace SelsaRen.Package.Cli
{
    /// <summary>
    /// Console launcher shipped beside a generated package as NAME.com: it starts NAME.exe from
    /// the same folder with the same arguments, relays its output to the console and returns its
    /// exit code, so the windowed package can be run from a command prompt or a batch file.
    /// </summary>
    internal static class Program
    {
        private static int Main(string[] args)
        {
            string exe = Path.ChangeExtension(Assembly.GetEntryAssembly().Location, ".exe");
            if (!File.Exists(exe))
            {
                Console.Error.WriteLine("Cannot find " + exe);
                return 2;
            }
            StringBuilder arguments = new StringBuilder();
            foreach (string arg in args)
            {
                arguments.Append('"').Append(arg.Replace("\"", "\\\"")).Append("\" ");
            }
            ProcessStartInfo start = new ProcessStartInfo(exe, arguments.ToString().TrimEnd());
            start.UseShellExecute = false;
            start.RedirectStandardOutput = true;
            start.RedirectStandardError = true;
            using (Process process = Process.Start(start))
            {
                process.OutputDataReceived += (s, e) => { if (e.Data != null) Console.WriteLine(e.Data); };
                process.ErrorDataReceived += (s, e) => { if (e.Data != null) Console.Error.WriteLine(e.Data); };
                process.BeginOutputReadLine();
                process.BeginErrorReadLine();
                process.WaitForExit();
                return process.ExitCode;
            }
        }
    }
}
