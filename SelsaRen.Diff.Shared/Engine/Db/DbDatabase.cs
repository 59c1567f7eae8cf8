namespace SelsaRen.Diff.Shared.Engine.Db
{
    /// <summary>
    /// The database version codes a data source reports (DatabaseMetadataCatalog.DbVersion): the
    /// compatibility level of SQL Server, or the negative codes of Azure SQL Database.
    /// </summary>
    public static class DbDatabase
    {
        /// <summary>
        /// SQL Server 2005 (compatibility level 90).
        /// </summary>
        public const int VersionSql2005 = 90;

        /// <summary>
        /// Azure SQL Database (the code set when the server reports no version).
        /// </summary>
        public const int VersionSqlAzure = -110;

        /// <summary>
        /// Azure SQL Database V12.
        /// </summary>
        public const int VersionSqlAzureV12 = -120;
    }
}
