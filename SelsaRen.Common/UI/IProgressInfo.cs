using System.Collections.Generic;
using SelsaRen.Common.UI.Controls;

namespace SelsaRen.Common.UI
{
    /// <summary>
    /// A long work that a progress window runs: its steps, start and cancel.
    /// </summary>
    public interface IProgressInfo
    {
        /// <summary>Asks the work to stop.</summary>
        void CancelWork();
        /// <summary>The names of the steps of the work.</summary>
        List<string> InitializeSteps();
        /// <summary>Runs the work; false when it was cancelled or failed.</summary>
        bool StartWork();
        /// <summary>The control that shows the steps, if any.</summary>
        IProgressUpdate ProgressUpdate { get; set; }
    }
}
