namespace SelsaRen.Common.SsisCompareEngine.Export
{
    /// <summary>
    /// Represents the export types (XML, HTML, Excel).
    /// </summary>
    public enum SsisComparisonResultExportType
    {
        /// <summary>
        /// XML export type.
        /// </summary>
        EXPORT_XML = 0,
        /// <summary>
        /// HTML export type.
        /// </summary>
        EXPORT_HTML,
        /// <summary>
        /// Excel export type.
        /// </summary>
        EXPORT_XLS
    }
}
