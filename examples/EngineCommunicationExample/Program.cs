using SelsaRen.Engine.Communication;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.ServiceModel;
using System.Text;

namespace EngineCommunicationExample
{
    /// <summary>
    /// Hosts <see cref="EngineServer"/> on this machine's loopback name, serving files from its events,
    /// and reads a file through <see cref="EngineController"/>; prints what it read.
    /// </summary>
    public static class Program
    {
        private const string LoopbackName = "localhost";

        /// <summary>
        /// EngineCommunicationExample &lt;file&gt; [&lt;bytes to read&gt;]
        /// </summary>
        public static int Main(string[] args)
        {
            if (args.Length < 1)
            {
                Console.Out.WriteLine("usage: EngineCommunicationExample <file> [<bytes to read>]");
                return 2;
            }
            string fileName = Path.GetFullPath(args[0]);
            // The default is 200 bytes. uint.Parse throws on a non-numeric argument.
            uint length = args.Length > 1 ? uint.Parse(args[1]) : 200;

            Dictionary<string, FileStream> openFiles = new Dictionary<string, FileStream>();
            EngineServer server = new EngineServer();
            server.OnPing += () => Console.Out.WriteLine("server: ping");
            server.OnOpenFile += (processId, dbId, fileId, name) =>
            {
                Console.Out.WriteLine("server: open {0} (process {1}, database {2}, file {3})", name, processId, dbId, fileId);
                // The server is a concurrent singleton, so calls may overlap. The lock keeps the
                // dictionary and each Seek-then-Read pair atomic.
                lock (openFiles)
                {
                    // Entries are keyed by path only; the process, database and file ids are
                    // ignored, and repeat opens reuse the stream.
                    if (!openFiles.ContainsKey(name))
                    {
                        // FileShare.ReadWrite allows opening a file that another process holds
                        // open for writing.
                        openFiles[name] = new FileStream(name, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                    }
                }
                return true;
            };
            server.OnReadFile += (uint processId, short dbId, short fileId, string name, ulong offset, uint count, out byte[] buffer, out uint readBytes) =>
            {
                // The buffer always has count bytes. Only the first readBytes bytes are valid.
                buffer = new byte[count];
                readBytes = 0;
                lock (openFiles)
                {
                    FileStream file;
                    if (!openFiles.TryGetValue(name, out file))
                    {
                        // An unopened name makes the client's ReadFile return false.
                        return false;
                    }
                    file.Seek((long)offset, SeekOrigin.Begin);
                    readBytes = (uint)file.Read(buffer, 0, (int)count);
                }
                Console.Out.WriteLine("server: read {0} bytes at {1} of {2}", readBytes, offset, name);
                return true;
            };
            server.OnCloseFile += (processId, dbId, fileId, name) =>
            {
                lock (openFiles)
                {
                    FileStream file;
                    if (openFiles.TryGetValue(name, out file))
                    {
                        file.Close();
                        openFiles.Remove(name);
                        Console.Out.WriteLine("server: closed {0}", name);
                    }
                }
            };
            server.OnExitEngine += () =>
            {
                Console.Out.WriteLine("server: exit");
                // The keys are copied because each CloseFile removes its entry during the loop.
                foreach (string name in new List<string>(openFiles.Keys))
                {
                    server.CloseFile(0, 0, 0, name);
                }
            };

            using (ServiceHost host = new ServiceHost(server, new Uri(EngineServer.GetUri(LoopbackName))))
            {
                host.AddServiceEndpoint(typeof(IEngineServer), EngineServer.GetTcpBinding(), "");
                host.Open();
                // mono leaves an ambient transaction behind after ServiceHost.Open()
                System.Transactions.Transaction.Current = null;
                Console.Out.WriteLine("server listening on {0}", EngineServer.GetUri(LoopbackName));

                // "localhost" is not remapped by the controller, so its URI matches the one the
                // host listens on.
                EngineController controller = new EngineController(LoopbackName);
                uint processId = (uint)Process.GetCurrentProcess().Id;
                byte[] buffer = null;
                uint readBytes = 0;
                // Evaluation stops at the first failing call; each failure is logged by the
                // controller.
                bool ok = controller.Ping(true) &&
                    controller.OpenFile(processId, 5, 1, fileName) &&
                    controller.ReadFile(processId, 5, 1, fileName, 0, length, out buffer, out readBytes);
                if (ok)
                {
                    Console.Out.WriteLine("read {0} bytes:", readBytes);
                    // Only the bytes read are decoded; binary content prints as replacement
                    // characters.
                    Console.Out.WriteLine(Encoding.UTF8.GetString(buffer, 0, (int)readBytes));
                    Console.Out.WriteLine("service version {0}, controller version {1}", controller.ServiceVersion(), controller.LocalVersion());
                }
                else
                {
                    Console.Out.WriteLine("the call failed (see the log in {0})", SelsaRen.Common.Logging.Logger.LogFilePath);
                }
                // This must run before host.Close so the call reaches the open host, whose handler
                // closes every open file.
                controller.ExitEngine();
                host.Close();
                return ok ? 0 : 1;
            }
        }
    }
}
