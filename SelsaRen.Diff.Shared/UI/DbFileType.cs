using System.ComponentModel;

namespace SelsaRen.Diff.Shared.UI
{
    /// <summary>
    /// Database file types.
    /// </summary>
    public enum DbFileType
    {
        /// <summary>
        /// Rows data (ndf).
        /// </summary>
        [Description("Rows data")]
        RowsData,

        /// <summary>
        /// Log (ldf).
        /// </summary>
        [Description("Log")]
        Log,

        /// <summary>
        /// Filestream data.
        /// </summary>
        [Description("Filestream data")]
        FilestreamData
    }
}
