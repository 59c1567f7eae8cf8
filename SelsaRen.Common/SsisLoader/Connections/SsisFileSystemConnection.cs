namespace SelsaRen.Common.SsisLoader.Connections
{
    /// <summary>
    /// Package files (.dtsx) on disk.
    /// </summary>
    public class SsisFileSystemConnection : Connection
    {
        /// <summary>
        /// Creates the connection to the given package files.
        /// </summary>
        public SsisFileSystemConnection(string[] packagePaths)
        {
            PackagePaths = packagePaths ?? new string[0];
        }

        /// <summary>
        /// The paths of the package files.
        /// </summary>
        public string[] PackagePaths { get; private set; }

        /// <summary>
        /// The file system.
        /// </summary>
        public override StorageType StorageType
        {
            get { return StorageType.FileSystem; }
        }
    }
}
