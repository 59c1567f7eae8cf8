using System;

namespace SelsaRen.Common.Logging.Logging
{
    /// <summary>
    /// The log of an add-in: it writes to the shared <see cref="Logger"/>, each entry tagged with
    /// the add-in's <see cref="Header"/>.
    /// </summary>
    public abstract class AddinLogger
    {
        /// <summary>The tag written before each entry (e.g. the add-in and its version).</summary>
        protected abstract string Header { get; set; }

        /// <summary>
        /// Writes an information message.
        /// </summary>
        public void Info(string message)
        {
            Logger.Info(Tagged(message));
        }

        /// <summary>
        /// Writes a warning.
        /// </summary>
        public void Warning(string message)
        {
            Logger.Warning(Tagged(message));
        }

        /// <summary>
        /// Writes an exception with its inner exceptions and stack trace.
        /// </summary>
        public void Exception(Exception ex)
        {
            if (ex != null)
            {
                Logger.Error(Tagged(ex.ToString()));
            }
        }

        private string Tagged(string message)
        {
            return string.IsNullOrEmpty(Header) ? message : Header + " " + message;
        }
    }
}
