namespace SelsaRen.Common.SourceControl.Interfaces
{
    /// <summary>
    /// A source-control driver: a plug-in assembly in the Addins folder has a public class with a
    /// parameterless constructor that implements it.
    /// </summary>
    public interface ISourceControlImplementor
    {
        /// <summary>
        /// Logs in with a connection string (see <see cref="SelsaRen.Common.SC.ScConnectionInfo.ConnectionString"/>).
        /// </summary>
        ISourceControlResponse Login(string connectionString);

        /// <summary>
        /// Logs out.
        /// </summary>
        void Logout();

        /// <summary>The root folder of the repository once logged in.</summary>
        ISourceControlFolder Root { get; }

        /// <summary>The changes gathered for the next commit.</summary>
        ISourceControlChangeSet ChangeSet { get; }

        /// <summary>
        /// Removes the mapping of a local folder to the repository (all mappings when empty).
        /// </summary>
        void RemoveMapping(string localFolder);
    }
}
