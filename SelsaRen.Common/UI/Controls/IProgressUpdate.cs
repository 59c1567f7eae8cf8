namespace SelsaRen.Common.UI.Controls
{
    /// <summary>
    /// A control that shows which step of a work is running.
    /// </summary>
    public interface IProgressUpdate
    {
        /// <summary>Marks a step as the running one.</summary>
        void StartStep(int step);
    }
}
