namespace SelsaRen.Diff.Shared.UI.Controls.Batch
{
    /// <summary>
    /// Output types
    /// </summary>
    public enum OutputTypeLevel
    {
        /// <summary>
        /// Primary log types
        /// </summary>
        Primary = 1,

        /// <summary>
        /// Secondary log types
        /// </summary>
        Secondary
    }
}
