using System;

namespace SelsaRen.Common.Cli
{
    /// <summary>
    /// An error that ends a command-line run; <see cref="ExitCode"/> becomes the process exit code.
    /// </summary>
    [Serializable]
    public class CliException : Exception
    {
        /// <summary>
        /// Creates the error with its exit code and message.
        /// </summary>
        public CliException(int exitCode, string message)
            : base(message)
        {
            ExitCode = exitCode;
        }

        /// <summary>
        /// Creates the error with its exit code, message and the exception that caused it.
        /// </summary>
        public CliException(int exitCode, string message, Exception innerException)
            : base(message, innerException)
        {
            ExitCode = exitCode;
        }

        /// <summary>
        /// Creates the error with its exit level and message.
        /// </summary>
        public CliException(ErrorLevel level, string message)
            : this((int)level, message)
        {
        }

        /// <summary>
        /// Creates the error with its exit level, message and the exception that caused it.
        /// </summary>
        public CliException(ErrorLevel level, string message, Exception innerException)
            : this((int)level, message, innerException)
        {
        }

        /// <summary>
        /// The exit code of the run (see <see cref="CliCodes"/>).
        /// </summary>
        public int ExitCode { get; }
    }
}
