using SelsaRen.Common.SourceControl.Interfaces.Types;

namespace SelsaRen.Common.SourceControl.Interfaces
{
    /// <summary>
    /// The changes of local files gathered for one commit.
    /// </summary>
    public interface ISourceControlChangeSet
    {
        /// <summary>
        /// Adds a change of a local file; returns the answer of the driver.
        /// </summary>
        ISourceControlResponse AddChangeForCommit(string localFile, CommitChangeType changeType);

        /// <summary>
        /// Commits the gathered changes of the working folder; <paramref name="push"/> also sends
        /// them to the server (distributed repositories).
        /// </summary>
        ISourceControlResponse CommitChanges(string workingFolder, string comment, bool push);
    }
}
