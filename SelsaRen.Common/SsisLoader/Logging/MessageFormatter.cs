namespace SelsaRen.Common.SsisLoader.Logging
{
    /// <summary>
    /// Turns an SSIS loading or comparison exception into the text that is logged.
    /// </summary>
    public abstract class MessageFormatter
    {
        /// <summary>
        /// The text for the exception.
        /// </summary>
        public abstract string Format(SsisPackageComparisonEngineException exception);
    }
}
