namespace SelsaRen.Diff.Shared.UI
{
    using System.ComponentModel;

    /// <summary>
    /// Export types.
    /// </summary>
    public enum ExportType
    {
        /// <summary>
        /// HTML simple report.
        /// </summary>
        [Description("HTML simple report")]
        HtmlSimple,
        
        /// <summary>
        /// HTML report.
        /// </summary>
        [Description("HTML report")]
        Html,

        /// <summary>
        /// HTML schema source report.
        /// </summary>
        [Description("HTML schema source report")]
        HtmlSchemaSource,
        
        /// <summary>
        /// HTML schema destination report.
        /// </summary>
        [Description("HTML schema destination report")]
        HtmlSchemaDestination,
        
        /// <summary>
        /// XML schema difference report.
        /// </summary>
        [Description("XML schema difference report")]
        XML,
        
        /// <summary>
        /// Excel report.
        /// </summary>
        [Description("Excel report")]
        Excel,

        /// <summary>
        /// Export to database
        /// </summary>
        [Description("Export to database")]
        Database,

        /// <summary>
        /// Export to SQL
        /// </summary>
        [Description("Export to SQL")]
        SQL,

        /// <summary>
        /// Export datasource
        /// </summary>
        [Description("Export datasource")]
        Datasource,

        /// <summary>
        /// Differential snapshot
        /// </summary>
        [Description("Differential snapshot")]
        DifferentialSnapshot
    };

    /// <summary>
    /// Supported session file types.
    /// </summary>
    public enum FileType
    {
        /// <summary>
        /// Backup session, 
        /// </summary>
        Backup,

        /// <summary>
        /// Session supported only by the console interface.
        /// </summary>
        SQL,

        /// <summary>
        /// Options supporded by the standalone and console interface. Used to accommodate for potentially
        /// the new set of options.
        /// </summary>
        Snapshot,

        /// <summary>
        /// Differential snapshot, used to store information between compared and synchronized database. This format
        /// is useful for processing offline differentials.
        /// </summary>
        DifferentialSnapshot
    }
}
