using System.CodeDom.Compiler;
using System.ServiceModel;
using System.Threading.Tasks;

namespace SelsaRen.Engine.Communication.EngineServerService
{
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [ServiceContract(ConfigurationName = "EngineServerService.IEngineServer")]
    public interface IEngineServer
    {
        [OperationContract(Action = "http://tempuri.org/IEngineServer/Ping", ReplyAction = "http://tempuri.org/IEngineServer/PingResponse")]
        void Ping();

        [OperationContract(Action = "http://tempuri.org/IEngineServer/Ping", ReplyAction = "http://tempuri.org/IEngineServer/PingResponse")]
        Task PingAsync();

        [OperationContract(Action = "http://tempuri.org/IEngineServer/OpenFile", ReplyAction = "http://tempuri.org/IEngineServer/OpenFileResponse")]
        bool OpenFile(uint sqlProcessId, short dbId, short fileId, string fileName);

        [OperationContract(Action = "http://tempuri.org/IEngineServer/OpenFile", ReplyAction = "http://tempuri.org/IEngineServer/OpenFileResponse")]
        Task<bool> OpenFileAsync(uint sqlProcessId, short dbId, short fileId, string fileName);

        [OperationContract(Action = "http://tempuri.org/IEngineServer/ReadFile", ReplyAction = "http://tempuri.org/IEngineServer/ReadFileResponse")]
        ReadFileResponse ReadFile(ReadFileRequest request);

        [OperationContract(Action = "http://tempuri.org/IEngineServer/ReadFile", ReplyAction = "http://tempuri.org/IEngineServer/ReadFileResponse")]
        Task<ReadFileResponse> ReadFileAsync(ReadFileRequest request);

        [OperationContract(Action = "http://tempuri.org/IEngineServer/CloseFile", ReplyAction = "http://tempuri.org/IEngineServer/CloseFileResponse")]
        void CloseFile(uint sqlProcessId, short dbId, short fileId, string fileName);

        [OperationContract(Action = "http://tempuri.org/IEngineServer/CloseFile", ReplyAction = "http://tempuri.org/IEngineServer/CloseFileResponse")]
        Task CloseFileAsync(uint sqlProcessId, short dbId, short fileId, string fileName);

        [OperationContract(Action = "http://tempuri.org/IEngineServer/ExitEngine", ReplyAction = "http://tempuri.org/IEngineServer/ExitEngineResponse")]
        void ExitEngine();

        [OperationContract(Action = "http://tempuri.org/IEngineServer/ExitEngine", ReplyAction = "http://tempuri.org/IEngineServer/ExitEngineResponse")]
        Task ExitEngineAsync();

        [OperationContract(Action = "http://tempuri.org/IEngineServer/ServiceVersion", ReplyAction = "http://tempuri.org/IEngineServer/ServiceVersionResponse")]
        string ServiceVersion();

        [OperationContract(Action = "http://tempuri.org/IEngineServer/ServiceVersion", ReplyAction = "http://tempuri.org/IEngineServer/ServiceVersionResponse")]
        Task<string> ServiceVersionAsync();
    }
}
