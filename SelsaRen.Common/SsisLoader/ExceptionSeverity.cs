namespace SelsaRen.Common.SsisLoader
{
    /// <summary>
    /// How grave an SSIS loading or comparison exception is, from the least to the most grave.
    /// </summary>
    public enum ExceptionSeverity
    {
        /// <summary>A detail was skipped; the work goes on.</summary>
        LOW,
        /// <summary>A part (an element or a package) was skipped; the work goes on.</summary>
        MEDIUM,
        /// <summary>The comparison cannot give a result.</summary>
        ComparisonError,
        /// <summary>The work cannot start, e.g. a needed service is missing.</summary>
        Critical,
        /// <summary>The work stopped.</summary>
        FATAL
    }
}
