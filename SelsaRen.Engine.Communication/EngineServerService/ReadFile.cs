using System.CodeDom.Compiler;
using System.Diagnostics;
using System.ServiceModel;

namespace SelsaRen.Engine.Communication.EngineServerService
{
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [DebuggerStepThrough]
    [MessageContract(WrapperName = "ReadFile", WrapperNamespace = "http://tempuri.org/", IsWrapped = true)]
    public class ReadFileRequest
    {
        [MessageBodyMember(Namespace = "http://tempuri.org/", Order = 0)]
        public uint sqlProcessId;

        [MessageBodyMember(Namespace = "http://tempuri.org/", Order = 1)]
        public short dbId;

        [MessageBodyMember(Namespace = "http://tempuri.org/", Order = 2)]
        public short fileId;

        [MessageBodyMember(Namespace = "http://tempuri.org/", Order = 3)]
        public string fileName;

        [MessageBodyMember(Namespace = "http://tempuri.org/", Order = 4)]
        public ulong offset;

        [MessageBodyMember(Namespace = "http://tempuri.org/", Order = 5)]
        public uint length;

        public ReadFileRequest()
        {
        }

        public ReadFileRequest(uint sqlProcessId, short dbId, short fileId, string fileName, ulong offset, uint length)
        {
            this.sqlProcessId = sqlProcessId;
            this.dbId = dbId;
            this.fileId = fileId;
            this.fileName = fileName;
            this.offset = offset;
            this.length = length;
        }
    }

    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [DebuggerStepThrough]
    [MessageContract(WrapperName = "ReadFileResponse", WrapperNamespace = "http://tempuri.org/", IsWrapped = true)]
    public class ReadFileResponse
    {
        [MessageBodyMember(Namespace = "http://tempuri.org/", Order = 0)]
        public bool ReadFileResult;

        [MessageBodyMember(Namespace = "http://tempuri.org/", Order = 1)]
        public byte[] buffer;

        [MessageBodyMember(Namespace = "http://tempuri.org/", Order = 2)]
        public uint readBytes;

        public ReadFileResponse()
        {
        }

        public ReadFileResponse(bool ReadFileResult, byte[] buffer, uint readBytes)
        {
            this.ReadFileResult = ReadFileResult;
            this.buffer = buffer;
            this.readBytes = readBytes;
        }
    }
}
