using SelsaRen.Common.Scripting;

namespace SelsaRen.Diff.Engine.Options
{
    #region Enumerations

    /// <summary>
    /// Processing types
    /// </summary>
    public enum ProcessingType
    {
        /// <summary>
        /// Processing by default
        /// </summary>
        None         = 0x00,

        /// <summary>
        /// Internal processing (if script contains invalid characters)
        /// </summary>
        Internal     = 0x01,

        /// <summary>
        /// External processing (using sqlcmd if available)
        /// </summary>
        External     = 0x02
    }

    /// <summary>
    /// Error handling
    /// </summary>
    public enum ErrorHandling
    {
        /// <summary>
        /// Abort synchronization
        /// </summary>
        Abort          = 0x01,

        /// <summary>
        /// Ignore error
        /// </summary>
        Ignore         = 0x02,
        
        /// <summary>
        /// Ask for what to do on error
        /// </summary>
        AskForConfirm  = 0x03
    }

    #endregion Enumerations
}
