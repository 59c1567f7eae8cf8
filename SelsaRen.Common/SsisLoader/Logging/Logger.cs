using System.IO;
using System.Text;

namespace SelsaRen.Common.SsisLoader.Logging
{
    /// <summary>
    /// The exception log of an SSIS comparison: a text file that each exception is appended to.
    /// It is an instance, unlike the application's static SelsaRen.Common.Logging.Logger.
    /// </summary>
    public class Logger
    {
        private readonly string m_fileName;
        private readonly MessageFormatter m_formatter;

        /// <summary>
        /// Creates a log that appends to the file, one line per exception in the given form.
        /// </summary>
        public Logger(string fileName, MessageFormatter formatter)
        {
            m_fileName = fileName;
            m_formatter = formatter ?? new DefaultFileFormatter();
        }

        /// <summary>
        /// Appends the exception to the log file.
        /// </summary>
        public void Write(SsisPackageComparisonEngineException exception)
        {
            File.AppendAllText(m_fileName, m_formatter.Format(exception) + System.Environment.NewLine, Encoding.UTF8);
        }
    }
}
