namespace SelsaRen.Diff.Shared.UI.Forms
{
    /// <summary>
    /// Denotes different options to open form with.
    /// </summary>
    public enum OptionsType
    {
        /// <summary>
        /// Default html plain report options.
        /// </summary>
        HTMLPlain,
        
        /// <summary>
        /// Default html detailed report options.
        /// </summary>
        HTMLDetailed,
        
        /// <summary>
        /// Default html structure report options.
        /// </summary>
        HTMLStructure,
        
        /// <summary>
        /// Default excel report options.
        /// </summary>
        Excel,
        
        /// <summary>
        /// Default xml report options.
        /// </summary>
        XML,
        
        /// <summary>
        /// Default ssis report options.
        /// </summary>
        SSIS
    }
}
