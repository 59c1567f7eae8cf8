namespace SelsaRen.Diff.Shared.UI.Controls
{
    using System.ComponentModel;
    /// <summary>
    /// Sound notification action.
    /// </summary>
    public enum SoundNotificationAction
    {
        /// <summary>
        /// Never notify.
        /// </summary>
        [Description("Never")]
        Never,

        /// <summary>
        /// After comparison.
        /// </summary>
        [Description("After comparison")]
        AfterComparison,
        
        /// <summary>
        /// After synchronization.
        /// </summary>
        [Description("After synchronization")]
        AfterSync,
        
        /// <summary>
        /// After comparison and synchronization
        /// </summary>
        [Description("After comparison and synchronization")]
        AfterComparisonAndSync
    }
}
