namespace SelsaRen.Diff.Shared.Engine
{
    /// <summary>
    /// Constants of the comparison engine.
    /// </summary>
    public static class EngineConstants
    {
        /// <summary>
        /// Server versions as DatabaseMetadataCatalog reports them: compatibility levels, and the
        /// negative codes of Azure SQL Database.
        /// </summary>
        public enum ServerVersion
        {
            AzureV12 = Db.DbDatabase.VersionSqlAzureV12,
            Azure = Db.DbDatabase.VersionSqlAzure,
            SqlServer2014 = 120
        }
    }
}
