namespace SelsaRen.Diff.UI.Controls.Batch
{
    /// <summary>
    /// Levels of output types
    /// </summary>
    public enum OutputTypeLevel
    {
        /// <summary>
        /// Primary output
        /// </summary>
        Primary     = 0x01,

        /// <summary>
        /// Secondary output
        /// </summary>
        Secondary   = 0x02
    }
}
