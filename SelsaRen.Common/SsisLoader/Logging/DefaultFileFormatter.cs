using System;
using System.Globalization;
using System.Text;

namespace SelsaRen.Common.SsisLoader.Logging
{
    /// <summary>
    /// One log line per exception: time, severity, type and message, followed by the messages of
    /// the inner exceptions.
    /// </summary>
    public class DefaultFileFormatter : MessageFormatter
    {
        /// <summary>
        /// E.g. "2024-01-31 10:00:00 MEDIUM LOADING: Package 'a' was not loaded. Inner: file not found".
        /// </summary>
        public override string Format(SsisPackageComparisonEngineException exception)
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendFormat(CultureInfo.InvariantCulture, "{0:yyyy-MM-dd HH:mm:ss} {1} {2}: {3}",
                DateTime.Now, exception.ExceptionSeverity, exception.ExceptionType, exception.Message);

            for (Exception inner = exception.InnerException; inner != null; inner = inner.InnerException)
            {
                sb.Append(" Inner: ");
                sb.Append(inner.Message);
            }

            return sb.ToString();
        }
    }
}
