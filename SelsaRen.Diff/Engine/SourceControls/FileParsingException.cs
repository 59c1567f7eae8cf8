/*
 * Exception that carries only a message and can be rebuilt from serialized data.
 */
using System;
using System.Runtime.Serialization;
using SelsaRen.Diff.Engine.Helper;

namespace SelsaRen.Diff.Engine.SourceControls
{
    [Serializable]
    class FileParsingException : Exception
    {
        public FileParsingException(string message)
            : base(message)
        {
        }

        /// <summary>
        /// Deserialization constructor, used by the runtime to rebuild the exception from stored
        /// data.
        /// </summary>
        public FileParsingException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
