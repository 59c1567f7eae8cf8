// The SSMS stand-in host program: SsmsHost.exe ADDIN.dll [SERVER [DATABASE ...]]
// It connects Object Explorer to the server (Windows authentication; default localhost with master
// and model), loads the add-in's class SelsaRen.Diff.Ssms.SsmsCommandTarget and shows the studio.
using System;
using System.Linq;
using System.Windows.Forms;

namespace SsmsStandIn
{
    /// <summary>
    /// Starts the stand-in studio.
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// Starts the stand-in studio with the add-in given on the command line.
        /// </summary>
        [STAThread]
        public static int Main(string[] args)
        {
            if (args.Length == 0)
            {
                Console.Error.WriteLine("usage: SsmsHost.exe ADDIN.dll [SERVER [DATABASE ...]]");
                return 2;
            }
            Application.EnableVisualStyles();
            var host = new SsmsHost();
            string server = args.Length > 1 ? args[1] : "localhost";
            string[] databases = args.Length > 2 ? args.Skip(2).ToArray() : new[] { "master", "model" };
            host.Connect(server, null, null, databases);
            host.LoadAddIn(args[0]);
            Application.Run(host.MainWindow);
            return 0;
        }
    }
}
