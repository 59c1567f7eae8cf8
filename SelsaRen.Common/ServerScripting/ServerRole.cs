using SelsaRen.Common.Scripting;

namespace SelsaRen.Common.ServerScripting
{
    /// <summary>
    /// A server role.
    /// </summary>
    public class ServerRole : SqlObject
    {
        /// <summary>
        /// A server role.
        /// </summary>
        public ServerRole()
        {
            objectClass = SqlObjClass.Role;
        }

        /// <summary>The name (server roles have no schema).</summary>
        public override string QualifiedName
        {
            get { return Fmt.SquareQuoted(Name); }
        }

        /// <summary>SERVER ROLE.</summary>
        protected override string SqlKeyword
        {
            get { return "SERVER ROLE"; }
        }

        /// <summary>The condition that is true when the role exists.</summary>
        public override string ExistsStatement
        {
            get { return "EXISTS (SELECT 1 FROM sys.server_principals WHERE type = 'R' AND name = N" + Fmt.SqlQuoted(Name) + ")"; }
        }
    }
}
