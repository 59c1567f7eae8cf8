namespace SelsaRen.Diff.Shared.UI
{
    /// <summary>
    /// Application kind.
    /// </summary>
    public enum ApplicationKind
    {
        /// <summary>
        /// CLI application.
        /// </summary>
        CLI,

        /// <summary>
        /// Standalone application.
        /// </summary>
        Standalone,

        /// <summary>
        /// Addin application.
        /// </summary>
        Addin
    }
}
