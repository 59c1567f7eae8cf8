namespace SelsaRen.Common.SourceControl.Interfaces.Types
{
    /// <summary>
    /// What happened to a local file that a commit sends.
    /// </summary>
    public enum CommitChangeType
    {
        /// <summary>The file is new.</summary>
        Add,
        /// <summary>The file changed.</summary>
        Update,
        /// <summary>The file was deleted.</summary>
        Delete
    }
}
