namespace SelsaRen.Diff.Shared.Engine.SSIS
{
    /// <summary>
    /// Package types supported 
    /// </summary>
    public enum SSISType
    {
        /// <summary>
        /// Package source stored as a file.
        /// </summary>
        SSIS = 1,

        /// <summary>
        /// Package source is in-place or legacy designed package.
        /// </summary>
        Package,

        /// <summary>
        /// Package source is stored on sql-server msdb database.
        /// </summary>
        SQLServerPackage,

        /// <summary>
        /// Package source is stored in SSISDB catalog.
        /// </summary>
        SSISDBCatalog,

        /// <summary>
        /// Package source is stored in an ISPAC project file.
        /// </summary>
        SSISProjectFile
    }
}
