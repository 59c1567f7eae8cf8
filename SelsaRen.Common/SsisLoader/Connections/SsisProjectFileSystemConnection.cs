namespace SelsaRen.Common.SsisLoader.Connections
{
    /// <summary>
    /// Integration Services project files (.dtproj) on disk.
    /// </summary>
    public class SsisProjectFileSystemConnection : Connection
    {
        /// <summary>
        /// Creates the connection to the given project files.
        /// </summary>
        public SsisProjectFileSystemConnection(string[] projectPaths)
        {
            ProjectPaths = projectPaths ?? new string[0];
        }

        /// <summary>
        /// The paths of the project files.
        /// </summary>
        public string[] ProjectPaths { get; private set; }

        /// <summary>
        /// The file system.
        /// </summary>
        public override StorageType StorageType
        {
            get { return StorageType.FileSystem; }
        }
    }
}
