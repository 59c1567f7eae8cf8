using SelsaRen.Common.Exports;
using SelsaRen.Common.Shared;
using System.ComponentModel;

namespace SelsaRen.Diff.Exports
{
    /// <summary>
    /// Supported export types
    /// </summary>
    public enum ExportType
    {
        /// <summary>
        /// HTML simple report
        /// </summary>
        [Description( "HTML simple report" )]
        HtmlSimple              = 0x00,

        /// <summary>
        /// HTML report
        /// </summary>
        [Description( "HTML report" )]
        Html                    = 0x01,

        /// <summary>
        /// HTML schema source report
        /// </summary>
        [Description( "HTML schema source report" )]
        HtmlSchemaSource        = 0x02,

        /// <summary>
        /// HTML schema destination report
        /// </summary>
        [Description( "HTML schema destination report" )]
        HtmlSchemaDestination   = 0x03,

        /// <summary>
        /// XML schema difference
        /// </summary>
        [Description( "XML schema difference" )]
        XML                     = 0x04,

        /// <summary>
        /// Excel report
        /// </summary>
        [Description( "Excel report" )]
        Excel                   = 0x05,

        /// <summary>
        /// Export to database
        /// </summary>
        [Description( "Export to database" )]
        Database                = 0x06,

        /// <summary>
        /// Export to SQL
        /// </summary>
        [Description( "Export to SQL" )]
        SQL                     = 0x07,

        /// <summary>
        /// Export datasource
        /// </summary>
        [Description( "Export datasource" )]
        Datasource              = 0x08,

        /// <summary>
        /// Differential snapshot
        /// </summary>
        [Description( "Differential snapshot" )]
        DifferentialSnapshot    = 0x09
    }
}
