using System;

namespace SelsaRen.Common.Scripting
{
    /// <summary>
    /// Thrown by a cancel check to stop a running load or comparison.
    /// </summary>
    [Serializable]
    public class ECancelException : Exception
    {
        /// <summary>
        /// The operation was cancelled.
        /// </summary>
        public ECancelException() : base("The operation was cancelled.")
        {
        }

        /// <summary>
        /// The operation was cancelled, with a message.
        /// </summary>
        public ECancelException(string message) : base(message)
        {
        }
    }

    /// <summary>
    /// The login may not read the metadata of the database (SQL Server error 229, permission
    /// denied).
    /// </summary>
    [Serializable]
    public class NotEnoughRightsException : Exception
    {
        /// <summary>
        /// Creates the error with its message and the error that caused it.
        /// </summary>
        public NotEnoughRightsException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }

    /// <summary>
    /// The objects the source returned could not be read into the catalog.
    /// </summary>
    [Serializable]
    public class ReloadingErrorException : Exception
    {
        /// <summary>
        /// Creates the error with its message and the error that caused it.
        /// </summary>
        public ReloadingErrorException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }

    /// <summary>
    /// An object the comparison matches with the objects of the other catalog.
    /// </summary>
    public interface IScriptableObject : ISqlObject
    {
        /// <summary>True when the object was matched.</summary>
        bool Matched { get; set; }
    }

    /// <summary>
    /// Constants of the engine.
    /// </summary>
    public static class EngineConstants
    {
        /// <summary>
        /// The server versions that are no SQL Server version number.
        /// </summary>
        public enum ServerVersion
        {
            /// <summary>SQL Server 2014.</summary>
            SqlServer2014 = ScriptCompatibilityLevel.Sql2014,
            /// <summary>Azure SQL Database.</summary>
            Azure = ScriptCompatibilityLevel.Sql2019Azure,
            /// <summary>Azure SQL Database V12.</summary>
            AzureV12 = ScriptCompatibilityLevel.Sql2022Azure,
        }
    }
}
