/*
 * Exception for internal compare engine failures, built from a message and an inner exception.
 */
using System;
using System.Security.Permissions;

namespace SelsaRen.Common.SsisCompareEngine
{
    [Serializable]
    internal class SsisCompareEngineInternalException : ApplicationException
    {
        public SsisCompareEngineInternalException(string message, Exception innerException): base(message, innerException)
        { }
    }
}
