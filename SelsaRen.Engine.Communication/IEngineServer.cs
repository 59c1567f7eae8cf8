/*
 * Service contract that EngineServer implements and that clients call over the net.tcp endpoint.
 * Each operation is a request/reply call.
 */
using System.ServiceModel;

namespace SelsaRen.Engine.Communication
{
    [ServiceContract]
    public interface IEngineServer
    {
        [OperationContract]
        void Ping();

        [OperationContract]
        bool OpenFile(uint sqlProcessId, short dbId, short fileId, string fileName);

        /// <summary>
        /// The out parameters travel back in the reply message alongside the bool result.
        /// </summary>
        [OperationContract]
        bool ReadFile(uint sqlProcessId, short dbId, short fileId, string fileName, ulong offset, uint length, out byte[] buffer, out uint readBytes);

        [OperationContract]
        void CloseFile(uint sqlProcessId, short dbId, short fileId, string fileName);

        [OperationContract]
        void ExitEngine();

        [OperationContract]
        string ServiceVersion();
    }
}
