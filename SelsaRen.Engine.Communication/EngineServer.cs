/*
 * Hosts the engine side of the WCF contract. A single service instance, configured for concurrent
 * calls, turns each incoming operation into an event that the hosting code subscribes to. The
 * static GetTcpBinding and GetUri define the unsecured net.tcp binding and address, which
 * EngineController also uses to connect. ErrorHandler, added as a service behavior, attaches
 * itself to every channel dispatcher. It reports unhandled exceptions through its own event and
 * turns them into plain SOAP faults for the client.
 */
using SelsaRen.Common.Logging;
using System;
using System.Reflection;
using System.ServiceModel;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;

namespace SelsaRen.Engine.Communication
{
    /// <summary>
    /// InstanceContextMode.Single with ConcurrencyMode.Multiple means one object serves all clients
    /// and calls may run on several threads at once. Event handlers must therefore tolerate
    /// concurrent invocation.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, MaxItemsInObjectGraph = Int32.MaxValue,ConcurrencyMode = System.ServiceModel.ConcurrencyMode.Multiple)]
    public class EngineServer : IEngineServer
    {
        #region Static
        public const string SERVER_ADDRESS = "SelsaRenLogCore";
        /// <summary>
        /// Fixed port used by GetUri for both the controller's address and this service's address.
        /// </summary>
        public const int SERVICE_PORT = 65100;

        public static NetTcpBinding GetTcpBinding()
        {
            // EngineController.GetClient uses this binding too, so limits set here also apply to
            // the requests it sends. Messages over 10 MB are rejected.
            return new NetTcpBinding()
            {
                Security = { Mode = SecurityMode.None },
                MaxConnections = 50,            // Maximum number of connections pooled for this endpoint.
                MaxReceivedMessageSize = 10 * 1024 * 1024,       // 10MB, the maximum overall size of the incoming message.
                MaxBufferSize = 10 * 1024 * 1024, // 10MB, The maximum size for any buffer used in the channel.
                MaxBufferPoolSize = 10 * 1024 * 1024,  //10MB, Keep this one large, as we'll reuse the buffers if we can.
                ReceiveTimeout = new TimeSpan(0, 10, 0), // Increase this one to stop it from timing out when a debugger happens to be attached
                CloseTimeout = new TimeSpan(0, 10, 0),
                OpenTimeout = new TimeSpan(0, 10, 0),
                SendTimeout = new TimeSpan(0, 10, 0),
                //Using buffered transfermode as the size of the message is limited
                TransferMode = System.ServiceModel.TransferMode.Buffered,
                // Receive reader quotes
                ReaderQuotas =
                {
                    MaxBytesPerRead = Int32.MaxValue,
                    MaxStringContentLength = Int32.MaxValue,
                    MaxNameTableCharCount = Int32.MaxValue,
                    MaxDepth = Int32.MaxValue,
                    MaxArrayLength = Int32.MaxValue
                },
            };
        }

        public static string GetUri(string machineAddress)
        {
            return $"net.tcp://{machineAddress}:{SERVICE_PORT}/{SERVER_ADDRESS}";
        }

        #endregion

        /// <summary>
        /// A named delegate is needed because ReadFile's out parameters cannot be expressed with
        /// Func or Action.
        /// </summary>
        public delegate bool ReadFileDelegate(uint sqlProcessId, short dbId, short fileId, string fileName, ulong offset, uint length, out byte[] buffer, out uint readBytes);

        #region Events
        /// <summary>
        /// Each operation maps to one event. With no subscriber the operation does nothing, and
        /// operations that return bool report false.
        /// </summary>
        public event Action<uint, short, short, string> OnCloseFile;

        public event Action OnExitEngine;

        public event Func<uint, short, short, string, bool> OnOpenFile;

        public event Action OnPing;

        public event ReadFileDelegate OnReadFile;
        #endregion

        public void CloseFile(uint sqlProcessId, short dbId, short fileId, string fileName)
        {
            try
            {
                // Handler exceptions are logged here rather than sent back as a fault.
                this.OnCloseFile?.Invoke(sqlProcessId, dbId, fileId, fileName);
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
            }
        }

        public void ExitEngine()
        {
            // Unlike CloseFile, this does not catch handler exceptions. They reach WCF, where
            // ErrorHandler turns them into a fault.
            this.OnExitEngine?.Invoke();
        }

        public bool OpenFile(uint sqlProcessId, short dbId, short fileId, string fileName)
        {
            try
            {
                // If several handlers are subscribed, the value returned is that of the last one
                // invoked.
                return this.OnOpenFile != null ? this.OnOpenFile(sqlProcessId, dbId, fileId, fileName) : false;
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
                return false;
            }
        }

        public void Ping()
        {
            this.OnPing?.Invoke();
        }

        public bool ReadFile(uint sqlProcessId, short dbId, short fileId, string fileName, ulong offset, uint length, out byte[] buffer, out uint readBytes)
        {
            // Pre-assigned because out parameters must be set on every path, including the
            // no-subscriber branch.
            buffer = null;
            readBytes = 0;

            try
            {
                return this.OnReadFile != null ? this.OnReadFile(sqlProcessId, dbId, fileId, fileName, offset, length, out buffer, out readBytes) : false;
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
                return false;
            }
        }

        public string ServiceVersion()
        {
            // Uses the entry assembly, meaning the hosting executable's version rather than this
            // library's. It is formatted as Major.Minor.Build to match
            // EngineController.LocalVersion.
            var version = Assembly.GetEntryAssembly().GetName().Version;
            return $"{version.Major}.{version.Minor}.{version.Build}";
        }
    }

    /// <summary>
    /// Combines a WCF error hook with a service behavior. Adding it to a host's behaviors makes
    /// ApplyDispatchBehavior register it as an error handler.
    /// </summary>
    public class ErrorHandler : IErrorHandler, IServiceBehavior
    {
        public event Action<Exception> OnExceptionOccurred;

        public bool HandleError(Exception exception)
        {
            if (this.OnExceptionOccurred != null)
                this.OnExceptionOccurred(exception);

            // Returning true tells WCF the error is handled, so it does not abort the session or
            // instance context.
            return true;
        }

        public void ProvideFault(Exception error, System.ServiceModel.Channels.MessageVersion version, ref System.ServiceModel.Channels.Message fault)
        {
            // Faults already meant for the client are left as WCF built them.
            if (error is FaultException)
                return;

            // Only the exception message is sent; the type and stack trace stay on the server.
            FaultException faultException = new FaultException(error.Message);
            System.ServiceModel.Channels.MessageFault faultMessage = faultException.CreateMessageFault();
            fault = System.ServiceModel.Channels.Message.CreateMessage(version, faultMessage, null);
        }

        public void AddBindingParameters(ServiceDescription serviceDescription, ServiceHostBase serviceHostBase,
            System.Collections.ObjectModel.Collection<ServiceEndpoint> endpoints, System.ServiceModel.Channels.BindingParameterCollection bindingParameters)
        {
        }

        public void ApplyDispatchBehavior(ServiceDescription serviceDescription, ServiceHostBase serviceHostBase)
        {
            foreach (ChannelDispatcherBase cdb in serviceHostBase.ChannelDispatchers)
            {
                ChannelDispatcher cd = cdb as ChannelDispatcher;
                if (cd != null)
                {
                    // Entries that are not a ChannelDispatcher are skipped, since only
                    // ChannelDispatcher carries an ErrorHandlers list.
                    cd.ErrorHandlers.Add(this);
                }
            }
        }

        public void Validate(ServiceDescription serviceDescription, ServiceHostBase serviceHostBase)
        {
        }
    }
}
