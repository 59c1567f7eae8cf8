using System;

namespace SelsaRen.Common.SsisLoader
{
    /// <summary>
    /// An error of SSIS package loading or comparison, with what failed and how grave it is.
    /// </summary>
    [Serializable]
    public class SsisPackageComparisonEngineException : ApplicationException
    {
        /// <summary>
        /// Creates the exception with its message.
        /// </summary>
        public SsisPackageComparisonEngineException(ExceptionType exceptionType, ExceptionSeverity exceptionSeverity, string message)
            : this(exceptionType, exceptionSeverity, message, null)
        {
        }

        /// <summary>
        /// Creates the exception with its message and the error that caused it.
        /// </summary>
        public SsisPackageComparisonEngineException(ExceptionType exceptionType, ExceptionSeverity exceptionSeverity, string message, Exception innerException)
            : base(message, innerException)
        {
            ExceptionType = exceptionType;
            ExceptionSeverity = exceptionSeverity;
        }

        /// <summary>
        /// What failed.
        /// </summary>
        public ExceptionType ExceptionType { get; private set; }

        /// <summary>
        /// How grave the failure is.
        /// </summary>
        public ExceptionSeverity ExceptionSeverity { get; private set; }

        /// <summary>
        /// True when the work was stopped by the user.
        /// </summary>
        public bool Canceled
        {
            get { return ExceptionType == ExceptionType.CANCELED; }
        }
    }
}
