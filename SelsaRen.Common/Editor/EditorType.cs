namespace SelsaRen.Common.Editor
{
    /// <summary>
    /// The editor that scripts are opened in.
    /// </summary>
    public enum EditorType
    {
        /// <summary>The integrated SQL editor.</summary>
        SELSAREN,
        /// <summary>The integrated SQL editor (the same as <see cref="SELSAREN"/>).</summary>
        Integrated = SELSAREN,
        /// <summary>An editor the user names (its program and arguments).</summary>
        OTHER,
        /// <summary>An editor the user names (the same as <see cref="OTHER"/>).</summary>
        External = OTHER,
        /// <summary>SQL Server Management Studio 2005.</summary>
        SSMS_2005,
        /// <summary>SQL Server Management Studio 2008.</summary>
        SSMS_2008,
        /// <summary>SQL Server Management Studio 2012.</summary>
        SSMS_2012,
        /// <summary>SQL Server Management Studio 2014.</summary>
        SSMS_2014,
        /// <summary>SQL Server Management Studio 2016.</summary>
        SSMS_2016,
        /// <summary>SQL Server Management Studio 17.</summary>
        SSMS_2017,
        /// <summary>SQL Server Management Studio 18.</summary>
        SSMS_2019
    }

    /// <summary>
    /// The options that say which editor scripts are opened in.
    /// </summary>
    public interface IEditorOptions
    {
        /// <summary>The editor.</summary>
        EditorType CurrentEditorType { get; set; }

        /// <summary>The program of the editor the user names (<see cref="EditorType.OTHER"/>).</summary>
        string OtherEditorString { get; set; }

        /// <summary>Its arguments; %file% stands for the script's file.</summary>
        string OtherEditorArguments { get; set; }
    }
}
