/*
 * Exception type, visible only inside this assembly, for datasource failures, carrying a message
 * and optionally the underlying cause.
 */
using System;

namespace SelsaRen.Diff.Engine.Datasources
{
    [Serializable]
    class DatasourceException : Exception
    {
        public DatasourceException(string message) : base(message)
        {
        }

        /// <summary>
        /// Keeps the caught exception as InnerException so its details and stack trace stay
        /// available after wrapping.
        /// </summary>
        public DatasourceException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
