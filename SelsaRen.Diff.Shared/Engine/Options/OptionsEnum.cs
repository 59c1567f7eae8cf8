namespace SelsaRen.Diff.Shared.Engine.Options
{
    /// <summary>
    /// Processing type.
    /// </summary>
    public enum ProcessingType
    {
        /// <summary>
        /// Processing type is not set.
        /// </summary>
        None,

        /// <summary>
        /// Processing is internal using ado.net.
        /// </summary>
        Internal,

        /// <summary>
        /// Processing is external using sqlcmd.
        /// </summary>
        External,
    }
    /// <summary>
    /// Enumeration of possible error handling ways during synchronization.
    /// </summary>
    public enum ErrorHandling
    {
        /// <summary>
        /// Abort synchronization when a synchronization error occurs.
        /// </summary>
        Abort = 1,
        
        /// <summary>
        /// Ignore synchronization error and continue execution.
        /// </summary>
        Ignore = 2,

        /// <summary>
        /// Ask for confirm how to handle erros during synchronization occurs.
        /// </summary>
        AskForConfirm = 3,
    };

    /// <summary>
    /// Visual Studio version
    /// </summary>
    public enum VisualStudioVersion
    {
        /// <summary>
        /// Visual Studio 2005
        /// </summary>
        [System.ComponentModel.Description("Visual Studio 2005")]
        VisualStudio2005,

        /// <summary>
        /// Visual Studio 2008
        /// </summary>
        [System.ComponentModel.Description("Visual Studio 2008")]
        VisualStudio2008,

        /// <summary>
        /// Visual Studio 2010
        /// </summary>
        [System.ComponentModel.Description("Visual Studio 2010")]
        VisualStudio2010,

        /// <summary>
        /// Visual Studio 2012
        /// </summary>
        [System.ComponentModel.Description("Visual Studio 2012")]
        VisualStudio2012,

        /// <summary>
        /// Visual Studio 2013
        /// </summary>
        [System.ComponentModel.Description("Visual Studio 2013")]
        VisualStudio2013,

        /// <summary>
        /// Visual Studio 2015
        /// </summary>
        [System.ComponentModel.Description("Visual Studio 2015")]
        VisualStudio2015,

        /// <summary>
        /// Visual Studio 2017
        /// </summary>
        [System.ComponentModel.Description("Visual Studio 2017")]
        VisualStudio2017,

        /// <summary>
        /// Visual Studio 2019
        /// </summary>
        [System.ComponentModel.Description("Visual Studio 2019")]
        VisualStudio2019,
    }
}
