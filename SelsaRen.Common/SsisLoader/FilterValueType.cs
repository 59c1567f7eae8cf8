namespace SelsaRen.Common.SsisLoader
{
    /// <summary>
    /// Whether a kind of package content is loaded.
    /// </summary>
    public enum FilterValueType
    {
        /// <summary>The content is loaded and compared.</summary>
        Include,
        /// <summary>The content is left out when packages are loaded.</summary>
        Ignore
    }
}
