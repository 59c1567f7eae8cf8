using System.Collections.Generic;
using SelsaRen.Common.UI.Controls;

namespace SelsaRen.Common.UI
{
    /// <summary>
    /// A progress that long work reports to: its range, position and text, and the steps of the work.
    /// </summary>
    public interface IProgressInfo
    {
        /// <summary>Sets the text that tells what is being done.</summary>
        void SetText(string text);
        /// <summary>Sets the lower end of the range.</summary>
        void SetMin(int minValue);
        /// <summary>Sets the upper end of the range.</summary>
        void SetMax(int maxValue);
        /// <summary>Moves to a position.</summary>
        void SetTo(int value);
        /// <summary>Moves one step on.</summary>
        void Inc();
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
