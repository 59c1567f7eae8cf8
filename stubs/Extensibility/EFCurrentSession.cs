// Stand-in for the IDE wrapper host's connection of an Object Explorer node (SelsaRen.Common.Extensibility).
using System;
using SelsaRen.Common.MsSQL.Db;

namespace SelsaRen.Common.Extensibility
{
    /// <summary>
    /// The connection of an Object Explorer node, or of a query window.
    /// </summary>
    public class EFCurrentSession
    {
        /// <summary>
        /// Creates an empty connection.
        /// </summary>
        public EFCurrentSession() : this(new MsSQLConnectionInfo(), Guid.Empty)
        {
        }

        /// <summary>
        /// Creates the connection of a server of the given type.
        /// </summary>
        public EFCurrentSession(MsSQLConnectionInfo session, Guid serverType)
        {
            Session = session;
            ServerType = serverType;
        }

        /// <summary>
        /// Gets the server, database and login.
        /// </summary>
        public MsSQLConnectionInfo Session { get; }

        /// <summary>
        /// Gets the type of the server; empty for SQL Server.
        /// </summary>
        public Guid ServerType { get; }
    }
}
