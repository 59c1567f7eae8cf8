using System;
using System.ComponentModel;

namespace SelsaRen.Diff.UI
{
    /// <summary>
    /// Type of the application
    /// </summary>
    public enum ApplicationKind
    {
        /// <summary>
        /// Command line application
        /// </summary>
        CLI = 0x00,

        /// <summary>
        /// Standalone application
        /// </summary>
        Standalone = 0x01,

        /// <summary>
        /// SSMS/Visual Studio addin
        /// </summary>
        Addin = 0x02
    }

    /// <summary>
    /// Comparison mode
    /// </summary>
    internal enum ComparisonMode
    {
        /// <summary>
        /// Database comparison
        /// </summary>
        DATABASE = 0x00,

        /// <summary>
        /// Package comparison
        /// </summary>
        PACKAGE = 0x01,

        /// <summary>
        /// No comparison
        /// </summary>
        NONE = 0x02
    }

    /// <summary>
    /// Database file types
    /// </summary>
    public enum DbFileType
    {
        /// <summary>
        /// Rows data
        /// </summary>
        [Description( "Rows data" )]
        RowsData = 0x00,

        /// <summary>
        /// Log
        /// </summary>
        [Description( "Log" )]
        Log = 0x01,

        /// <summary>
        /// Filestream data
        /// </summary>
        [Description( "Filestream data" )]
        FilestreamData = 0x02
    }

    /// <summary>
    /// Startup action the settings
    /// </summary>
    public enum StartupActionType
    {
        /// <summary>
        /// Show wizard
        /// </summary>
        ShowWizard = 0x00,

        /// <summary>
        /// Load last opened project
        /// </summary>
        LastOpenedProject = 0x01,

        /// <summary>
        /// Do nothing
        /// </summary>
        None = -1
    }

    /// <summary>
    /// Handles a tag event
    /// </summary>
    /// <param name="tag">Tag</param>
    internal delegate void TagsEventHandler( string tag );
}
