// Stand-in for the maker's SQL Server backup-file reader (SelsaRen.Engine): its errors.
using System;

namespace SelsaRen.Engine
{
    /// <summary>
    /// The backup files can't be read.
    /// </summary>
    [Serializable]
    public class EngineException : Exception
    {
        /// <summary>
        /// Creates the error.
        /// </summary>
        public EngineException(string message)
            : base(message)
        {
        }
    }
}
