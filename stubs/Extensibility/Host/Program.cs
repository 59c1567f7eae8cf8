// The stand-in host program of the IDE wrapper host: ExtensibilityHost.exe ADDIN.dll [SERVER [DATABASE ...]]
// It loads the add-in, shows the main window and then connects Object Explorer to the server
// (Windows authentication; default localhost with master and model).
using System;
using System.Linq;
using System.Windows.Forms;

namespace SelsaRen.Common.Extensibility
{
    /// <summary>
    /// Starts the stand-in IDE.
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// Starts the stand-in IDE with the add-in given on the command line.
        /// </summary>
        [STAThread]
        public static int Main(string[] args)
        {
            if (args.Length == 0)
            {
                Console.Error.WriteLine("usage: ExtensibilityHost.exe ADDIN.dll [SERVER [DATABASE ...]]");
                return 2;
            }
            Application.EnableVisualStyles();
            var host = new WrapperHost();
            string server = args.Length > 1 ? args[1] : "localhost";
            string[] databases = args.Length > 2 ? args.Skip(2).ToArray() : new[] { "master", "model" };
            host.LoadAddIn(args[0]);
            host.MainWindow.Shown += (sender, e) => host.Connect(server, null, null, databases);
            Application.Run(host.MainWindow);
            return 0;
        }
    }
}
