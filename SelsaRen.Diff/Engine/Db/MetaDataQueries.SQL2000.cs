/*
 * Returns fixed SQL text for three catalog queries: database users that are neither SQL roles nor
 * application roles, schemas, and the physical names of data files (type 0).
 */
namespace SelsaRen.Diff.Engine.Db
{
    using Helper;
    internal abstract class MetaDataQueries : DiffBaseClass
    {
        internal static string sql_dbusers()
        {
            string s = @"SELECT /*xp_qv*/ CAST(uid as int) uid,
       name,
       issqluser
FROM dbo.sysusers
WHERE (issqlrole=0) AND (isapprole=0)
ORDER BY name
";
            return s;
        }

        internal static string sql_schemas()
        {
            // schema_id is aliased to uid, the same column name that sql_dbusers returns.
            string s = @"SELECT schema_id uid,
       name
FROM sys.schemas
ORDER BY name
";
            return s;
        }

        internal static string sql_filepath()
        {
            string s = "select physical_name from sys.database_files where type = 0";
            return s;
        }
    }
}
