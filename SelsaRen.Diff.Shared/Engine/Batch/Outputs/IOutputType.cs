using SelsaRen.Diff.Shared.UI.Controls.Batch;

namespace SelsaRen.Diff.Shared.Engine.Batch.Outputs
{
    /// <summary>
    /// Fills batch output content at a given level; the settings variant reports whether custom
    /// settings were applied.
    /// </summary>
    public interface IOutputType
    {
        /// <summary>
        /// Uses the default format for the level without consulting settings.
        /// </summary>
        void SetBatchContent(OutputTypeLevel level);
        /// <summary>
        /// Sets the batch content on proper level
        /// </summary>
        /// <param name="level">Output level</param>
        /// <returns>Return true if there was a settings, false if is default format</returns>
        bool SetBatchContentWithSettings(OutputTypeLevel level);
    }
}
