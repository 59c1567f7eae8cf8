/*
 * Builds connection info for the diff engine. Init passes all its arguments unchanged to a new
 * DiffSession and returns that object as an MsSQLConnectionInfo.
 */
using SelsaRen.Common.Db;
using SelsaRen.Common.MsSQL.Db;
using SelsaRen.Common.Scripting;
using SelsaRen.Diff.Shared.Engine.Db;
using Microsoft.Data.SqlClient;
using System.Xml.Serialization;

namespace SelsaRen.Diff.Integration
{
    public class DiffSessionEx
    {
        public static MsSQLConnectionInfo Init(string serverName, string dbName, bool trusted, string userName,
            string password, bool storeEncryptedPassword, SqlAuthenticationMethod authenticationMethod)
        {
            return new DiffSession(serverName, dbName, trusted, userName, password, storeEncryptedPassword, authenticationMethod);
        }
    }
}
