/*
 * Supplies SQL text for the metadata queries; each method returns a fixed query string, and two of
 * them expose a uid column next to the name.
 */
using SelsaRen.Diff.Shared.Engine.Helper;

namespace SelsaRen.Diff.Shared.Engine.Db
{
    internal abstract class MetaDataQueries : DiffBaseClass
    {

        internal static string sql_dbusers()
        {
            var sql = @"SELECT /*xp_qv*/ CAST(uid as int) uid,
       name,
       issqluser
FROM dbo.sysusers
WHERE (issqlrole=0) AND (isapprole=0)
ORDER BY name
";
            return sql;
        }

        internal static string sql_schemas()
        {
            // schema_id is aliased as uid, so the result has the same column names as the users
            // query above.
            var sql = @"SELECT schema_id uid,
       name
FROM sys.schemas
ORDER BY name
";
            return sql;
        }

        internal static string sql_filepath()
        {
            var sql = "select physical_name from sys.database_files where type = 0";
            return sql;
        }

    }
}
