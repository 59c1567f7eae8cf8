/*
 * Exception type that datasources throw for load failures, with a message alone or wrapping the
 * lower-level error that caused it.
 */
using System;
using SelsaRen.Common.Scripting;
using SelsaRen.Common.Scripting.Metadata;
using SelsaRen.Engine;

namespace SelsaRen.Diff.Shared.Engine.Datasources
{
    [Serializable]
    internal class DatasourceException : Exception
    {
        public DatasourceException(string message) : base(message)
        {
        }
        public DatasourceException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
