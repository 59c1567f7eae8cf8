using SelsaRen.Engine.Communication;
using System;
using System.IO;
using System.ServiceModel;
using System.Text;
using System.Threading;
using Xunit;

namespace SelsaRen.Tests.EngineCommunication
{
    /// <summary>
    /// EngineController and EngineServer talking over the engine's TCP endpoint on this machine.
    /// </summary>
    public class EngineCommunicationTests
    {
        /// <summary>
        /// This exposes the host the controller's client connects to.
        /// </summary>
        private class AddressOfController : EngineController
        {
            public AddressOfController(string machineAddress) : base(machineAddress)
            {
            }

            public string Host
            {
                get { return GetClient().Endpoint.Address.Uri.Host; }
            }
        }

        private static ServiceHost OpenHost(EngineServer server)
        {
            // The URI and binding come from EngineServer's own helpers, so the endpoint is the one
            // a controller for "localhost" reaches.
            ServiceHost host = new ServiceHost(server, new Uri(EngineServer.GetUri("localhost")));
            host.AddServiceEndpoint(typeof(IEngineServer), EngineServer.GetTcpBinding(), "");
            host.Open();
            // mono leaves an ambient transaction behind after ServiceHost.Open()
            System.Transactions.Transaction.Current = null;
            return host;
        }

        [Fact]
        public void ControllerReadsAFileThroughTheServerOnLoopback()
        {
            string path = Path.GetTempFileName();
            File.WriteAllText(path, "0123456789abcdef");
            string opened = null, closed = null;
            EngineServer server = new EngineServer();
            server.OnOpenFile += (processId, dbId, fileId, name) => { opened = name + "|" + dbId + "|" + fileId; return true; };
            // Reading 100 bytes from offset 10 of "0123456789abcdef" yields 6 bytes. Only the
            // first readBytes bytes of the buffer are valid.
            server.OnReadFile += (uint processId, short dbId, short fileId, string name, ulong offset, uint length, out byte[] buffer, out uint readBytes) =>
            {
                buffer = new byte[length];
                using (FileStream file = File.OpenRead(name))
                {
                    file.Seek((long)offset, SeekOrigin.Begin);
                    readBytes = (uint)file.Read(buffer, 0, (int)length);
                }
                return true;
            };
            // ExitEngine closes the file through the server. Because closed is checked right after
            // ExitEngine returns, the close must run within that call.
            server.OnExitEngine += () => server.CloseFile(1, 2, 3, path);
            server.OnCloseFile += (processId, dbId, fileId, name) => closed = name;

            ServiceHost host = OpenHost(server);
            try
            {
                EngineController controller = new EngineController("localhost");
                byte[] buffer;
                uint readBytes;
                Assert.True(controller.Ping(true));
                Assert.True(controller.OpenFile(1, 2, 3, path));
                Assert.Equal(path + "|2|3", opened);
                Assert.True(controller.ReadFile(1, 2, 3, path, 10, 100, out buffer, out readBytes));
                Assert.Equal("abcdef", Encoding.ASCII.GetString(buffer, 0, (int)readBytes));
                Assert.Null(System.Transactions.Transaction.Current);   // the calls leave no ambient transaction behind
                controller.ExitEngine();
                Assert.Equal(path, closed);
            }
            finally
            {
                // The host is closed in finally so the fixed endpoint is free for the next test.
                host.Close();
                File.Delete(path);
            }
        }

        [Fact]
        public void ControllerTriesAgainUntilTheServerIsUpAndRethrowsWhenItNeverIs()
        {
            EngineController controller = new EngineController("localhost");
            // No host is open yet, so a single call throws and Ping(false) returns false.
            Assert.ThrowsAny<Exception>(() => controller.ServiceVersion());   // mono: SocketException; .NET: EndpointNotFoundException
            Assert.False(controller.Ping(false));

            EngineServer server = new EngineServer();
            server.OnOpenFile += (processId, dbId, fileId, name) => true;
            ServiceHost host = null;
            // The host opens about 300 ms later on another thread, so OpenFile has to keep trying
            // until the server is up.
            Thread starter = new Thread(() => { Thread.Sleep(300); host = OpenHost(server); });
            starter.Start();
            try
            {
                Assert.True(controller.OpenFile(1, 2, 3, "a.mdf"));
            }
            finally
            {
                // The join comes before Close so that host has been assigned.
                starter.Join();
                host.Close();
            }
        }

        [Theory]
        [InlineData(@".\SQLEXPRESS")]
        [InlineData(@"(local)\SQLEXPRESS")]
        public void LocalServerNamesWithAnInstanceAddressThisMachine(string serverName)
        {
            Assert.Equal(Environment.MachineName, new AddressOfController(serverName).Host, StringComparer.OrdinalIgnoreCase);
        }

        [Fact]
        public void RemoteServerNameLosesItsInstance()
        {
            // A remote server keeps its host name and loses the instance part.
            Assert.Equal("dbhost", new AddressOfController(@"dbhost\INST1").Host);
        }
    }
}
