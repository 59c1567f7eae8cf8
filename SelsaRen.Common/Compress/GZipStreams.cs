using System.IO;

namespace SelsaRen.Common.Compress.GZip
{
    /// <summary>
    /// Writes gzip (RFC 1952) compressed data to a stream; <c>Finish</c> writes the trailer.
    /// </summary>
    public class GZipOutputStream : ICSharpCode.SharpZipLib.GZip.GZipOutputStream
    {
        /// <summary>
        /// Creates the stream that compresses into <paramref name="baseOutputStream"/>.
        /// </summary>
        public GZipOutputStream(Stream baseOutputStream)
            : base(baseOutputStream)
        {
        }
    }

    /// <summary>
    /// Reads gzip (RFC 1952) compressed data from a stream.
    /// </summary>
    public class GZipInputStream : ICSharpCode.SharpZipLib.GZip.GZipInputStream
    {
        /// <summary>
        /// Creates the stream that decompresses <paramref name="baseInputStream"/>.
        /// </summary>
        public GZipInputStream(Stream baseInputStream)
            : base(baseInputStream)
        {
        }
    }
}
