using System.ComponentModel;
using System.ServiceModel;
using System.Threading.Tasks;

namespace SelsaRen.Engine.Communication.EngineServerService
{
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class EngineServerClient : System.ServiceModel.ClientBase<IEngineServer>, IEngineServer
    {

        public EngineServerClient()
        {
        }

        public EngineServerClient(string endpointConfigurationName) :
                base(endpointConfigurationName)
        {
        }

        public EngineServerClient(string endpointConfigurationName, string remoteAddress) :
                base(endpointConfigurationName, remoteAddress)
        {
        }

        public EngineServerClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) :
                base(endpointConfigurationName, remoteAddress)
        {
        }

        public EngineServerClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) :
                base(binding, remoteAddress)
        {
        }

        public void Ping()
        {
            base.Channel.Ping();
        }

        public System.Threading.Tasks.Task PingAsync()
        {
            return base.Channel.PingAsync();
        }

        public bool OpenFile(uint sqlProcessId, short dbId, short fileId, string fileName)
        {
            return base.Channel.OpenFile(sqlProcessId, dbId, fileId, fileName);
        }

        public System.Threading.Tasks.Task<bool> OpenFileAsync(uint sqlProcessId, short dbId, short fileId, string fileName)
        {
            return base.Channel.OpenFileAsync(sqlProcessId, dbId, fileId, fileName);
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        ReadFileResponse IEngineServer.ReadFile(ReadFileRequest request)
        {
            return base.Channel.ReadFile(request);
        }

        public bool ReadFile(uint sqlProcessId, short dbId, short fileId, string fileName, ulong offset, uint length, out byte[] buffer, out uint readBytes)
        {
            ReadFileRequest inValue = new ReadFileRequest();
            inValue.sqlProcessId = sqlProcessId;
            inValue.dbId = dbId;
            inValue.fileId = fileId;
            inValue.fileName = fileName;
            inValue.offset = offset;
            inValue.length = length;
            ReadFileResponse retVal = ((IEngineServer)(this)).ReadFile(inValue);
            buffer = retVal.buffer;
            readBytes = retVal.readBytes;
            return retVal.ReadFileResult;
        }

        public Task<ReadFileResponse> ReadFileAsync(ReadFileRequest request)
        {
            return base.Channel.ReadFileAsync(request);
        }

        public void CloseFile(uint sqlProcessId, short dbId, short fileId, string fileName)
        {
            base.Channel.CloseFile(sqlProcessId, dbId, fileId, fileName);
        }

        public System.Threading.Tasks.Task CloseFileAsync(uint sqlProcessId, short dbId, short fileId, string fileName)
        {
            return base.Channel.CloseFileAsync(sqlProcessId, dbId, fileId, fileName);
        }

        public void ExitEngine()
        {
            base.Channel.ExitEngine();
        }

        public System.Threading.Tasks.Task ExitEngineAsync()
        {
            return base.Channel.ExitEngineAsync();
        }

        public string ServiceVersion()
        {
            return base.Channel.ServiceVersion();
        }

        public System.Threading.Tasks.Task<string> ServiceVersionAsync()
        {
            return base.Channel.ServiceVersionAsync();
        }
    }
}
