using System;
using SelsaRen.Common.Db;

namespace SelsaRen.Common.MsSQL.Db
{
    /// <summary>
    /// A message of SQL Server: its number and severity class (above 10 is an error), or a line of
    /// text the program itself adds to the messages of a run.
    /// </summary>
    [Serializable]
    public class SqlServerMessage : BaseServerMessage
    {
        /// <summary>
        /// Creates an information message of the program.
        /// </summary>
        public SqlServerMessage(string message)
            : this(message, 0, 0, 0)
        {
        }

        /// <summary>
        /// Creates a message of the server.
        /// </summary>
        public SqlServerMessage(string message, int number, int severity, int scriptLine)
            : base(message, severity > 10, scriptLine)
        {
            Number = number;
            Severity = severity;
        }

        /// <summary>The message number.</summary>
        public int Number { get; }

        /// <summary>The severity class (0-25).</summary>
        public int Severity { get; }
    }
}
