using System.Collections.Generic;
using SelsaRen.Common.UI;
using SelsaRen.Common.UI.Controls;

namespace SelsaRen.Diff.Shared.Cli
{
    /// <summary>
    /// We should implement <see cref="IProgressInfo"/> because some of functionalities require this parameter
    /// </summary>
    internal class CliProgress : IProgressInfo
    {
        /// <summary>
        /// <see cref="DiffCliProcessor"/>
        /// </summary>
        private readonly DiffCliProcessor cli;

        /// <summary>
        /// See <see cref="CliProgress"/>
        /// </summary>
        /// <param name="cli"></param>
        public CliProgress(DiffCliProcessor cli)
        {
            this.cli = cli;
        }

        /// <summary>
        /// Progress messages only appear in verbose console output; min, max, step and cancel calls
        /// have nothing to draw on a console and are ignored.
        /// </summary>
        public void SetText(string text)
        {
            cli.WriteVerboseLine(text);
        }

        public void SetMin(int minValue)
        {
            // No need to implement
        }

        public void SetMax(int maxValue)
        {
            // No need to implement
        }

        public void SetTo(int value)
        {
            // No need to implement
        }

        public void Inc()
        {
            // No need to implement
        }

        public void CancelWork()
        {
            // No need to implement
        }

        public List<string> InitializeSteps()
        {
            return new List<string>();
        }

        public bool StartWork()
        {
            // Always reports that work may start, so callers never block waiting for a user
            // confirmation.
            return true;
        }

        public bool StopNeeded
        {
            // Never asks a running operation to stop, and the setter discards any request, so a
            // command-line run always continues to completion.
            get { return false; }
            set { }
        }

        public IProgressUpdate ProgressUpdate { get; set; } = null;
    }
}
