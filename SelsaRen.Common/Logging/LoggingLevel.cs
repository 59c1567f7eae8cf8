namespace SelsaRen.Common.Logging
{
    /// <summary>
    /// How much the <see cref="Logger"/> writes. A message is written when its level is at most the logger's level.
    /// </summary>
    public enum LoggingLevel
    {
        /// <summary>Nothing is written.</summary>
        NoLogging = 0,
        /// <summary>Errors and exceptions only.</summary>
        Error = 1,
        /// <summary>Errors and warnings.</summary>
        Warning = 2,
        /// <summary>Errors, warnings and information.</summary>
        Info = 3,
        /// <summary>The same as <see cref="Info"/>.</summary>
        Information = Info,
        /// <summary>Errors, warnings, information and debugging traces.</summary>
        ErrorAndDebugging = 4,
        /// <summary>Everything, traces included.</summary>
        Verbose = 5,
        /// <summary>The same as <see cref="Verbose"/>.</summary>
        All = Verbose
    }
}
