namespace SelsaRen.Diff.Shared.UI.Controls
{
    using System.Windows.Forms;
    using SelsaRen.Common.UI.Controls;

    /// <summary>
    /// Interface for controls that can be updated regarding compare/synchronize progress
    /// </summary>
    public interface IDiffProgressUpdate : IProgressUpdate, IWin32Window
    {
        /// <summary>
        /// Method that updates current compare/synchronize phase
        /// </summary>
        /// <param name="text">Current phase text</param>
        /// <param name="progress">Phase's progress, if less then 0, it will not update it</param>
        void SetProgress(string text, int progress = -1);
    }
}
