namespace SelsaRen.Common.SourceControl.Interfaces
{
    /// <summary>
    /// A file in a source-control repository.
    /// </summary>
    public interface ISourceControlFile : ISourceControlItem
    {
        /// <summary>Whether the file is locked.</summary>
        bool IsLocked { get; }

        /// <summary>The labels the file has.</summary>
        ISourceControlLabelCollection Labels { get; }

        /// <summary>
        /// Gets the file as it was at a label into a local folder.
        /// </summary>
        ISourceControlResponse GetByLabel(string label, string localFolder, bool overwrite);

        /// <summary>
        /// Gets the latest version of the file into a local folder.
        /// </summary>
        ISourceControlResponse GetLatestVersion(string localFolder, bool overwrite);
    }
}
