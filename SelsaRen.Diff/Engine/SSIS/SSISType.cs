namespace SelsaRen.Diff.Engine.SSIS
{
    /// <summary>
    /// Supported SSIS types
    /// </summary>
    public enum SSISType
    {
        /// <summary>
        /// SSIS
        /// </summary>
        SSIS                                = 0x01,

        /// <summary>
        /// Package in SSIS
        /// </summary>
        Package                             = 0x02,

        /// <summary>
        /// SQL server package in SSIS
        /// </summary>
        SQLServerPackage                    = 0x03,

        /// <summary>
        /// SSISDB SQL server catalog
        /// </summary>
        SSISDBCatalog                       = 0x04,

        /// <summary>
        /// SSIS project file
        /// </summary>
        SSISProjectFile                     = 0x05
    }
}
