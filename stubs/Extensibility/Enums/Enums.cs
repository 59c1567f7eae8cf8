// Stand-in for the enums of the IDE wrapper host (SelsaRen.Common.Extensibility.Enums).
namespace SelsaRen.Common.Extensibility.Enums
{
    /// <summary>
    /// The IDE that hosts the add-in.
    /// </summary>
    public enum IDE
    {
        /// <summary>SQL Server Management Studio.</summary>
        SSMS,
        /// <summary>Visual Studio.</summary>
        VisualStudio
    }

    /// <summary>
    /// The colour theme of the IDE.
    /// </summary>
    public enum Theme
    {
        /// <summary>The light theme.</summary>
        Light,
        /// <summary>The dark theme.</summary>
        Dark,
        /// <summary>The blue theme.</summary>
        Blue
    }

    /// <summary>
    /// Where an add-in window is placed.
    /// </summary>
    public enum WindowDocking
    {
        /// <summary>A window of its own, above the IDE's main window.</summary>
        Floating
    }

    /// <summary>
    /// The kind of an Object Explorer node.
    /// </summary>
    public enum ServerObjectType
    {
        /// <summary>No node is selected.</summary>
        None,
        /// <summary>A server.</summary>
        Server,
        /// <summary>A database.</summary>
        Database
    }
}
