using System.ComponentModel;

namespace SelsaRen.Diff.UI.Controls
{
    /// <summary>
    /// Actions for sound notification
    /// </summary>
    public enum SoundNotificationAction
    {
        /// <summary>
        /// Never play sound
        /// </summary>
        [Description( "Never" )]
        Never               = 0x00,

        /// <summary>
        /// After comparison play sound
        /// </summary>
        [Description( "After comparison" )]
        AfterComparison     = 0x01,

        /// <summary>
        /// After synchronization play sound
        /// </summary>
        [Description( "After synchronization" )]
        AfterSync           = 0x02,

        /// <summary>
        /// Play sound both after comparison and after synchronization
        /// </summary>
        [Description( "After comparison and synchronization" )]
        AfterComparisonAndSync    = 0x03
    }
}
