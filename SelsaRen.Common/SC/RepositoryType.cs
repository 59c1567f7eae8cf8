namespace SelsaRen.Common.SC
{
    /// <summary>
    /// The kind of repository a source-control connection points at.
    /// </summary>
    public enum RepositoryType
    {
        /// <summary>Not set.</summary>
        None = 0,
        /// <summary>A Git repository.</summary>
        Git = 1
    }
}
