namespace SelsaRen.Diff.Shared.UI
{
    /// <summary>
    /// Comparison mode
    /// </summary>
    public enum ComparisonMode
    {
        /// <summary>
        /// Comparing database only
        /// </summary>
        DATABASE,
        
        /// <summary>
        /// Comparing packages only
        /// </summary>
        PACKAGE,
        
        /// <summary>
        /// Default mode
        /// </summary>
        NONE
    }
}
