namespace SelsaRen.Common.SourceControl.Interfaces
{
    /// <summary>
    /// A file or folder in a source-control repository, as a driver shows it.
    /// </summary>
    public interface ISourceControlItem
    {
        /// <summary>The name of the item.</summary>
        string Name { get; }
        /// <summary>The path of the item in the repository, with '/' separators.</summary>
        string RepositoryPath { get; }
        /// <summary>The local path the item is got into.</summary>
        string LocalPath { get; }
        /// <summary>The folder that holds the item; null for the root.</summary>
        ISourceControlFolder Parent { get; }
        /// <summary>Whether the item changed in the repository since it was read, so it must be found again.</summary>
        bool IsObsoleted { get; }
        /// <summary>Whether another user works on the item (it is checked out or locked).</summary>
        bool IsBusy { get; }
        /// <summary>The user who works on the item when it is busy.</summary>
        string LockedBy { get; }
    }
}
