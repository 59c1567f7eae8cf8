using System;

namespace SelsaRen.Common.Db
{
    /// <summary>
    /// A message the database server gave while a script ran: an error or an information message
    /// (e.g. PRINT), with the line of the script it belongs to.
    /// </summary>
    [Serializable]
    public class BaseServerMessage
    {
        /// <summary>
        /// Creates the message.
        /// </summary>
        public BaseServerMessage(string message, bool isError, int scriptLine)
        {
            Message = message ?? string.Empty;
            IsError = isError;
            ScriptLine = scriptLine;
        }

        /// <summary>The text of the message.</summary>
        public string Message { get; }

        /// <summary>Whether the message tells of an error.</summary>
        public virtual bool IsError { get; }

        /// <summary>The line of the script (from 1) the message belongs to; 0 when it belongs to none.</summary>
        public int ScriptLine { get; }

        /// <inheritdoc/>
        public override string ToString()
        {
            return Message;
        }
    }
}
