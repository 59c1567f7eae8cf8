/*
 * Saves scripted database metadata to a snapshot file and reads it back. SaveSnapshot writes the
 * scripter's XML to a temporary file and gzips its UTF-8 bytes into a second temporary file while
 * hashing the text with SHA-1. It then writes a 1000-character header, a HASH line and the base64
 * of the compressed data to the target file. An instance reverses this lazily: GetStream decodes,
 * decompresses and checks the hash on its first call, caches the resulting temporary stream and
 * rewinds it on every call. GetSnapshotInfo reads the database element's attributes from that
 * stream.
 */
using System;
using System.Security.Cryptography;
using System.Text;
using System.IO;
using System.Xml;
using ICSharpCode.SharpZipLib.GZip;
using SelsaRen.Common.Scripting;
using SelsaRen.Common.Misc;
using SelsaRen.Diff.Shared.Common;
using SelsaRen.Diff.Shared.Properties;

namespace SelsaRen.Diff.Shared.Engine.Db
{
    /// <summary>
    /// The object handles saving and opening Snapshot files.
    /// These files containt all information about database objects (tables, procedures, sources...)
    /// It is saved to be used later for comparison with another databases or snapshots
    /// </summary>
    public class Snapshot : IDisposable
    {
        /// <summary>
        /// Sets the size of the work buffers and of the temporary file buffers; 4096 base64
        /// characters decode to exactly 3072 bytes.
        /// </summary>
        private const int BUFFER_SIZE = 4096;
        private readonly string m_fileName;
        private bool m_disposed; // to detect redundant calls
        /// <summary>
        /// Holds the decompressed XML in a delete-on-close temporary file. It is created on the
        /// first GetStream call and released by Dispose.
        /// </summary>
        private System.IO.FileStream m_stream;
        /// <summary>
        /// Recorded when the file is first decoded and reported by GetSnapshotInfo; it stays
        /// MinValue until then.
        /// </summary>
        private DateTime m_lastWriteTime = DateTime.MinValue;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="fileName"></param>
        public Snapshot(string fileName)
        {
            m_fileName = fileName;
        }

        /// <summary>
        /// Full path to the snaphot file
        /// </summary>
        public string FileName => m_fileName;

        /// <summary>
        /// The function returns snapshot stream for specified file by specified filename
        /// </summary>
        /// <returns></returns>
        public Stream GetStream()
        {
            // The file is decoded only once per instance, and later calls return the same stream
            // rewound to the start. A caller that disposes it breaks later calls, which Seek on
            // that object.
            if (m_stream == null)
                m_stream = GetSnapshotStream(m_fileName);
            m_stream.Seek(0, SeekOrigin.Begin);
            return m_stream;
        }

        /// <summary>
        /// The function returns snapshot information (production database name, snapshot, snapshot version...)
        /// </summary>
        /// <param name="serverName"></param>
        /// <param name="serverVersion"></param>
        /// <param name="dbName"></param>
        /// <param name="dbVersion"></param>
        /// <param name="snapshotLastWriteTime"></param>
        /// <returns></returns>
        public bool GetSnapshotInfo(out string serverName, out int serverVersion, out string dbName, out int dbVersion,
            out DateTime snapshotLastWriteTime)
        {
            bool isOk;
            // The out values are set first, so a failed call still returns empty names, zero
            // versions and MinValue.
            dbVersion = 0;
            dbName = string.Empty;
            serverVersion = 0;
            serverName = string.Empty;
            snapshotLastWriteTime = DateTime.MinValue;
            try
            {
                XmlReader reader = new XmlTextReader(GetStream()) { XmlResolver = null };
                bool databaseSectionFound = false;
                while (reader.Read())
                {
                    XmlNodeType nType = reader.NodeType;

                    if (nType == XmlNodeType.Element)
                    {
                        // The element name is matched case-insensitively, and the loop stops on
                        // the first such element, so the reader still sits on it when its
                        // attributes are read below.
                        if (string.Compare(reader.Name, "database", StringComparison.OrdinalIgnoreCase) == 0)
                        {
                            databaseSectionFound = true;
                        }
                        if (databaseSectionFound)
                            break;
                    }
                }
                if (!databaseSectionFound)
                    throw new DiffApplicationException(strings.InvalidSnapshotFile);
                // A missing or non-numeric version attribute makes int.Parse throw, and the catch
                // then turns that into a false result.
                dbVersion = int.Parse(reader.GetAttribute("dbversion"));
                dbName = reader.GetAttribute("dbname");
                serverVersion = int.Parse(reader.GetAttribute("serverversion"));
                serverName = reader.GetAttribute("servername");
                snapshotLastWriteTime = m_lastWriteTime;
                isOk = true;
            }
            catch
            {
                isOk = false;
            }
            return isOk;
        }

        /// <summary>
        /// Clears the object - deletes stream
        /// </summary>
        public void Dispose()
        {
            // A second call does nothing. Closing the cached stream also deletes its temporary
            // file, because CreateFileStream opens it with DeleteOnClose.
            if (!m_disposed)
            {
                if (m_stream != null)
                {
                    m_stream.Close();
                    m_stream.Dispose();
                    m_stream = null;
                }

                m_disposed = true;
            }
        }

        /// <summary>
        /// The function saves snapshot to the file on the disk
        /// </summary>
        /// <param name="scripter"></param>
        /// <param name="fileName"></param>
        /// <exception cref="DiffApplicationException"></exception>
        public static void SaveSnapshot(Scripting scripter, string fileName)
        {
            // An IndexOutOfRangeException from any step is swallowed by the outer catch, so the
            // method then returns normally, and if the target file was already being written it
            // has been deleted by the inner handler.
            try
            {
                // The first temporary file receives the uncompressed XML from the scripter, and it
                // is rewound so it can be read as text.
                using (var stream = CreateFileStream())
                {
                    scripter.CreateSnapshot2(stream);
                    stream.Seek(0, SeekOrigin.Begin);
                    
                    // now compress it
                    var reader = new StreamReader(stream);
                    // A third as many chars as bytes, so their UTF-8 form (at most three bytes
                    // per char) or UTF-16 form always fits the byte buffer.
                    var chars = new char[BUFFER_SIZE / 3]; // chars
                    var buffer = new byte[BUFFER_SIZE]; // bytes
                    // The second temporary file collects the gzip output, which is base64-encoded
                    // into the target file after compression finishes.
                    using (Stream zipped = CreateFileStream())
                    {
                        using (var gzipStream = new GZipOutputStream(zipped))
                        {
                            var hashProvider = new SHA1CryptoServiceProvider();
                            while (!reader.EndOfStream)
                            {
                                int count = reader.Read(chars, 0, chars.Length);
                                if (count == 0)
                                {
                                    break;
                                }
                                // The compressed data is the UTF-8 form of the text, and
                                // GetSnapshotStream writes these same bytes back out after
                                // decompressing.
                                int byteCount = Encoding.UTF8.GetBytes(chars, 0, count, buffer, 0);
                                gzipStream.Write(buffer, 0, byteCount);
                                // calculate hash
                                byteCount = Encoding.Unicode.GetBytes(chars, 0, count, buffer, 0);
                                // The hash is taken over the UTF-16 form of the same characters.
                                // GetSnapshotStream rebuilds that form from the decompressed text,
                                // so the two hashes match only if the text is unchanged.
                                hashProvider.TransformBlock(buffer, 0, byteCount, buffer, 0);
                            }
                            // Finish writes the remaining compressed data and the gzip trailer, so
                            // zipped holds the complete gzip data before it is rewound and encoded
                            // below.
                            gzipStream.Finish();
                            hashProvider.TransformFinalBlock(buffer, 0, 0);
                            string hash = Convert.ToBase64String(hashProvider.Hash);

                            using (var writer = new StreamWriter(fileName))
                            {
                                try
                                {
                                    var sb = new StringBuilder();
                                    // The header begins with the product name, the format version
                                    // and a second line; all of it is padding for the fixed
                                    // 1000-character block that readers skip.
                                    sb.Append($@"{ProductInfo.Instance.ProductName} {ProductInfo.Instance.FormatVersion}");
                                    sb.Append("\r\n");
                                    sb.Append(@"http://www.vendor.example");
                                    sb.Append("\r\n");
                                    // This pads the header to 1000 characters in all. For example,
                                    // a 40-character header gets a 960-character padding string.
                                    // GetSnapshotStream expects the HASH line to start at
                                    // character 1000.
                                    sb.Append(" ".PadRight(1000 - sb.Length));
                                    writer.Write(sb.ToString());
                                    writer.Write("\r\nHASH:");
                                    writer.Write(hash);
                                    writer.Write("\r\n");
                                    zipped.Seek(0, SeekOrigin.Begin);

                                    var base64chars = new char[BUFFER_SIZE];
                                    //we need even count of buffer size for Base64 encoding/decoding
                                    int tmpCount = (buffer.Length / 4) * 3;

                                    int cnt;
                                    while ((cnt = zipped.Read(buffer, 0, tmpCount)) > 0)
                                    {
                                        int bytes = Convert.ToBase64CharArray(buffer, 0,
                                            cnt, base64chars, 0);
                                        writer.Write(base64chars, 0, bytes);
                                    }

                                    writer.Flush();
                                    writer.Close();
                                }
                                catch (Exception)
                                {
                                    // On any write failure the partial target file is closed and
                                    // deleted, with a failed delete ignored, and the original
                                    // exception is rethrown.
                                    writer.Close();
                                    try
                                    {
                                        System.IO.File.Delete(fileName);
                                    }
                                    catch (Exception)
                                    {
                                        //ignore
                                    }
                                    throw;
                                }
                            }
                        }
                    }
                }
            }
            catch (IndexOutOfRangeException)
            {
                // ignored! 
            }
        }

        /// <summary>
        /// The function creates file on the disk
        /// </summary>
        /// <returns></returns>
        private static FileStream CreateFileStream()
        {
            // Each call makes a new randomly named file in Core.TemporaryPath and creates the
            // folder if it is missing. The file is removed when the stream is closed.
            var fi = System.IO.Path.Combine(Core.TemporaryPath ,System.IO.Path.GetRandomFileName());
            if (!Directory.Exists(Core.TemporaryPath))
            {
                // is more safe
                Directory.CreateDirectory(Core.TemporaryPath);
            }
            var fs = new FileStream(fi, FileMode.Create, FileAccess.ReadWrite, FileShare.Read, BUFFER_SIZE, FileOptions.DeleteOnClose);
            return fs;
        }

        /// <summary>
        /// The function returns snapshot file stream which is saved on the disk
        /// </summary>
        /// <param name="fileName">file path in the file system</param>
        /// <returns></returns>
        private FileStream GetSnapshotStream(string fileName)
        {
            // Reads the first 4096 characters as the header block. It then checks the HASH line,
            // decodes the base64 body into a gzip temporary file and decompresses that into a new
            // temporary file, which it returns rewound. On hash mismatch it throws.
            using (StreamReader reader = new StreamReader(fileName))
            {
                m_lastWriteTime = System.IO.File.GetLastWriteTime(fileName);
                char[] chars = new char[BUFFER_SIZE];
                int count = reader.Read(chars, 0, chars.Length);
                StringBuilder header = new StringBuilder();
                header.Append(chars, 0, count);
                string headerString = header.ToString();

                // The first read must reach past the 1000-character header block, or the file is
                // rejected.
                if (headerString.Length <= 1000)
                {
                    throw new DiffApplicationException(strings.SnapshotFileHasIncorrectHeader);
                }

                string lastSection = headerString.Substring(1000, headerString.Length - 1000);
                // Given the layout SaveSnapshot writes, the text after the block is "\r\nHASH:" +
                // hash + "\r\n" + base64. So for a hash of length L, the start is 2 + 5 = 7 and
                // the end is 7 + L + 2 = 9 + L. Base64 text contains no line breaks, so the last
                // "\r\n" is the one after the hash.
                int hashStartIndex = lastSection.IndexOf("HASH:", StringComparison.Ordinal) + "HASH:".Length;
                int hashEndIndex = lastSection.LastIndexOf("\r\n", StringComparison.Ordinal) + "\r\n".Length;
                //validate hash
                if (hashStartIndex < 0 || hashEndIndex < hashStartIndex)
                {
                    throw new DiffApplicationException(strings.SnapshotFileDoesNotHaveHash);
                }

                // The length hashEndIndex - 9 equals L. For a SHA-1 hash, which is 28 base64
                // characters, this takes 28 characters starting at 7.
                string savedHash = lastSection.Substring(hashStartIndex, hashEndIndex - 9);

                // clear header
                header.Remove(0, 1000 + hashEndIndex);
                // This temporary file collects the decoded gzip bytes, which are rewound and
                // decompressed below.
                using (Stream zipped = CreateFileStream())
                {
                    while (!reader.EndOfStream)
                    {
                        // The read count is capped at chars.Length - header.Length, so the
                        // buffered text grows to exactly 4096 characters, a multiple of 4, before
                        // it is decoded. Any base64 text already left after the HASH line counts
                        // toward that total.
                        count = reader.Read(chars, header.Length, chars.Length - header.Length);
                        header.Append(chars, header.Length, count);
                        if (header.Length >= BUFFER_SIZE)
                        {
                            if (header.Length > 2)
                            {
                                byte[] buffer = Convert.FromBase64String(header.ToString());
                                zipped.Write(buffer, 0, buffer.Length);
                            }
                            header.Length = 0;
                        }
                    }
                    // Decodes whatever base64 text remains after the last full 4096-character
                    // block.
                    if (header.Length > 2)
                    {
                        byte[] buffer = Convert.FromBase64String(header.ToString());
                        zipped.Write(buffer, 0, buffer.Length);
                    }
                    zipped.Seek(0, SeekOrigin.Begin);

                    // Created outside the try so the catch can dispose it, which also deletes its
                    // temporary file, before rethrowing.
                    FileStream returnStream = CreateFileStream();
                    try
                    {
                        using (var debugStream = new GZipInputStream(zipped))
                        {
                            int maxCount = 4096;
                            var localBuffer = new byte[maxCount];
                            var localChars = new char[maxCount];
                            var hashBuffer = new byte[8192];
                            // The decoder is stateful and called with flush false, so a UTF-8
                            // sequence split across two 4096-byte reads is completed on the next
                            // read instead of being garbled.
                            Decoder decoder = Encoding.UTF8.GetDecoder();
                            Encoding encoding = Encoding.Unicode;
                            var cryptoProvider = new SHA1CryptoServiceProvider();
                            while ((maxCount = debugStream.Read(localBuffer, 0, localBuffer.Length)) > 0)
                            {
                                int charrCount = decoder.GetChars(localBuffer, 0, maxCount, localChars, 0, false);
                                // The raw decompressed bytes go into the returned stream; the
                                // decoded characters are used only to rebuild the UTF-16 form for
                                // hashing. That form needs at most 2 × 4096 bytes, which fits
                                // hashBuffer.
                                returnStream.Write(localBuffer, 0, maxCount);
                                charrCount = encoding.GetBytes(localChars, 0, charrCount, hashBuffer, 0);
                                cryptoProvider.TransformBlock(hashBuffer, 0, charrCount, hashBuffer, 0);
                            }
                            cryptoProvider.TransformFinalBlock(localBuffer, 0, 0);
                            string newHash = Convert.ToBase64String(cryptoProvider.Hash);
                            // The comparison is ordinal, so any change to the text or to the saved
                            // hash line rejects the file.
                            if (string.Compare(savedHash, newHash, StringComparison.Ordinal) != 0)
                            {
                                throw new DiffApplicationException(strings.SnapshotFileHasIncorrectHashValue);
                            }

                        }
                    }
                    catch (Exception)
                    {
                        returnStream?.Dispose();
                        throw;
                    }

                    // The returned stream is flushed and rewound so GetStream's caller can read
                    // the XML from the start.
                    returnStream.Flush();
                    returnStream.Seek(0, SeekOrigin.Begin);
                    return returnStream;
                }
            }
        }
    }
}
