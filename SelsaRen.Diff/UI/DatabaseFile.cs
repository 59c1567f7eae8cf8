using System;
using System.Linq;

namespace SelsaRen.Diff.UI
{
    /// <summary>
    /// db file info (from .mdf, .ndf, .ldf, .bak)
    /// </summary>
    public class DatabaseFile
    {
        /// <summary>
        /// Gets or sets filegroup (primary/secondary or none for logs or backups)
        /// </summary>
        public string Filegroup { get; set; }
        /// <summary>
        /// Gets or sets file name
        /// </summary>
        public string FileName { get; set; }
        /// <summary>
        /// Gets or sets file path
        /// </summary>
        public string FilePath { get; set; }
        /// <summary>
        /// Gets or sets file type (Database/Log)
        /// </summary>
        public DbFileType FileType { get; set; }
        /// <summary>
        /// Gets when database file is .mdf or primary .ndf
        /// </summary>
        public bool IsOnPrimary { get { return Filegroup.Equals("Primary"); } }
        /// <summary>
        /// Gets or sets logical file name
        /// </summary>
        public string LogicalName { get; set; }
    }
}
