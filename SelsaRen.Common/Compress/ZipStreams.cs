using System.IO;

namespace SelsaRen.Common.Compress.Zip
{
    /// <summary>
    /// Writes a zip archive to a stream, one entry after the other.
    /// </summary>
    public class ZipOutputStream : ICSharpCode.SharpZipLib.Zip.ZipOutputStream
    {
        /// <summary>
        /// Creates the archive written to <paramref name="baseOutputStream"/>.
        /// </summary>
        public ZipOutputStream(Stream baseOutputStream)
            : base(baseOutputStream)
        {
        }
    }

    /// <summary>
    /// An entry (file) of a zip archive.
    /// </summary>
    public class ZipEntry : ICSharpCode.SharpZipLib.Zip.ZipEntry
    {
        /// <summary>
        /// Creates the entry of a file name.
        /// </summary>
        public ZipEntry(string name)
            : base(name)
        {
        }
    }
}
