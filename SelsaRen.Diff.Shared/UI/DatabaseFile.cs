namespace SelsaRen.Diff.Shared.UI
{
    /// <summary>
    /// Describes one file of a database. IsOnPrimary compares Filegroup with "Primary" by exact,
    /// case-sensitive match, so "PRIMARY" yields false, and a null Filegroup throws when
    /// IsOnPrimary is read.
    /// </summary>
    public class DatabaseFile
    {
        /// <summary>
        /// File group name
        /// </summary>
        public string Filegroup { get; set; }
        /// <summary>
        /// File name
        /// </summary>
        public string FileName { get; set; }
        /// <summary>
        /// File path
        /// </summary>
        public string FilePath { get; set; }
        /// <summary>
        /// File type
        /// </summary>
        public DbFileType FileType { get; set; }
        /// <summary>
        /// True if the file is on primary file group; otherwise false.
        /// </summary>
        public bool IsOnPrimary => Filegroup.Equals("Primary");
        /// <summary>
        /// File logical name
        /// </summary>
        public string LogicalName { get; set; }

        public DatabaseFile()
        {
        }
    }
}
