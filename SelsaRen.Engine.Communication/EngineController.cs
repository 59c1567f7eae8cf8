/*
 * Client-side proxy that lets a caller reach the engine's WCF service over TCP. The constructor
 * turns a server or instance name into a net.tcp address through EngineServer.GetUri. GetClient
 * builds each client from that address with EngineServer.GetTcpBinding, so the client uses the
 * same binding definition as the service. Every call goes through the base class's Execute.
 * OpenFile and ReadFile also start a 30-second timer that keeps pinging the service.
 */
using SelsaRen.Common.Logging;
using System;
using System.Reflection;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Timers;

using EngineConstants = SelsaRen.Engine.Communication.EngineServerService;

namespace SelsaRen.Engine.Communication
{
    public class EngineController : Ssc.Communication.ControllerBase<EngineConstants.EngineServerClient, EngineConstants.IEngineServer>
    {
        /// <summary>
        /// Treated as the local machine when it appears as the host part, alongside "(local)" and
        /// ".".
        /// </summary>
        const string DEFAULT_INSTANCE_NAME = "MSSQLSERVER";
        /// <summary>
        /// Created idle in the constructor. InitializePingTimer replaces and starts it on the first
        /// OpenFile or ReadFile, after which it fires Ping(false) every 30 seconds.
        /// </summary>
        private Timer m_pingTimer;
        private EndpointAddress m_serviceAddress;

        public EngineController(string machineAddress)
        {
            string serviceUri = EngineServer.GetUri(ExtractMachineAddress(machineAddress));

            m_serviceAddress = new EndpointAddress(serviceUri);
            m_pingTimer = new Timer();
        }

        public void ExitEngine()
        {
            try
            {
                // Failures are logged and swallowed, so the caller gets no signal about whether
                // the engine received the request.
                Execute<bool>((client) => { client.ExitEngine(); return true; }, 1, 1000);
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
            }
        }

        public string LocalVersion()
        {
            // Reports this assembly's version trimmed to Major.Minor.Build.
            // EngineServer.ServiceVersion uses the same three-part form, which lets UpdateNeeded
            // compare the two.
            var version = Assembly.GetExecutingAssembly().GetName().Version;
            return $"{version.Major}.{version.Minor}.{version.Build}";
        }

        public bool OpenFile(uint sqlProcessId, short dbId, short fileId, string fileName)
        {
            InitializePingTimer();

            try
            {
                return Execute((client) => client.OpenFile(sqlProcessId, dbId, fileId, fileName), 3, 1000);
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
                return false;
            }
        }

        /// <summary>
        /// Returns true only when the call completes without throwing. logErrors lets the
        /// background timer ping without logging.
        /// </summary>
        public bool Ping(bool logErrors)
        {
            try
            {
                return Execute<bool>((client) => { client.Ping(); return true; }, 1, 1000);
            }
            catch (Exception ex)
            {
                if (logErrors)
                {
                    Logger.Exception(ex);
                }

                return false;
            }
        }

        public bool ReadFile(uint sqlProcessId, short dbId, short fileId, string fileName, ulong offset, uint length, out byte[] buffer, out uint readBytes)
        {
            InitializePingTimer();

            // Assigned first because out parameters must be set on every path, including the catch
            // branch.
            buffer = null;
            readBytes = 0;

            try
            {
                // An out parameter cannot be used inside a lambda, so the results are captured in
                // locals and copied out after the call.
                byte[] temp = null;
                uint readTemp = 0;
                bool result = Execute((client) => client.ReadFile(sqlProcessId, dbId, fileId, fileName, offset, length, out temp, out readTemp), 3, 1000);
                buffer = temp;
                readBytes = readTemp;
                return result;
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
                return false;
            }
        }

        public string ServiceVersion()
        {
            // There is no try/catch here, so any exception from Execute reaches the caller.
            return Execute((client) => client.ServiceVersion(), 3, 1000);
        }

        public bool UpdateNeeded()
        {
            string serviceVersion = "";
            // Like ServiceVersion, this call is not guarded, so a failed call propagates out of
            // UpdateNeeded.
            Execute<bool>((client) => { serviceVersion = client.ServiceVersion(); return true; }, 3, 1000);

            Version localParsed, serviceParsed;
            if (Version.TryParse(this.LocalVersion(), out localParsed) && Version.TryParse(serviceVersion, out serviceParsed))
            {
                // True only when the local version is newer than the service's. For example, local
                // "1.3.0" against service "1.2.10" gives true, while "1.2.9" against "1.2.10"
                // gives false.
                return localParsed.CompareTo(serviceParsed) > 0;
            }

            // This fallback runs when either string does not parse. It does a culture-aware string
            // comparison, so any non-empty local version compares greater than an empty reply.
            return this.LocalVersion().CompareTo(serviceVersion) > 0;
        }

        protected override EngineConstants.EngineServerClient GetClient()
        {
            return new EngineConstants.EngineServerClient(EngineServer.GetTcpBinding(), this.m_serviceAddress);
        }

        private string ExtractMachineAddress(string serverInstanceAddress)
        {
            // Keeps only the host part of a "host\instance" name, after trimming surrounding
            // whitespace. Example: " .\SQLEXPRESS " becomes ".", which maps to
            // Environment.MachineName.
            serverInstanceAddress = serverInstanceAddress.Trim().Split('\\')[0];
            if (serverInstanceAddress.Equals("(local)", StringComparison.InvariantCultureIgnoreCase) ||
                serverInstanceAddress.Equals(".", StringComparison.InvariantCultureIgnoreCase) ||
                serverInstanceAddress.Equals(Environment.MachineName, StringComparison.InvariantCultureIgnoreCase) ||
                serverInstanceAddress.Equals(DEFAULT_INSTANCE_NAME, StringComparison.InvariantCultureIgnoreCase))
            {
                return Environment.MachineName;
            }
            else
            {
                return serverInstanceAddress;
            }
        }

        private void InitializePingTimer()
        {
            // A new timer is built only when none is running, so repeated OpenFile or ReadFile
            // calls do not stack timers.
            if (!(m_pingTimer?.Enabled ?? false))
            {
                m_pingTimer = new Timer()
                {
                    Interval = TimeSpan.FromSeconds(30).TotalMilliseconds
                };

                m_pingTimer.Elapsed -= m_pingTimer_Elapsed;
                m_pingTimer.Elapsed += m_pingTimer_Elapsed;

                m_pingTimer.Start();
            }
        }

        /// <summary>
        /// Runs on a thread-pool thread. Failures are not logged, because Ping(false) only returns
        /// false.
        /// </summary>
        private void m_pingTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            Ping(false);
        }
    }
}
