namespace SelsaRen.Common.SsisLoader
{
    /// <summary>
    /// Where packages are stored.
    /// </summary>
    public enum StorageType
    {
        /// <summary>Package files (.dtsx) on disk.</summary>
        FileSystem,
        /// <summary>The msdb database of a SQL Server.</summary>
        SqlServer,
        /// <summary>The package store of an SSIS service.</summary>
        SsisServer,
        /// <summary>The SSISDB catalog of a SQL Server.</summary>
        SsisDbCatalog
    }
}
