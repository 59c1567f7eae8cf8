/*
 * Stores a database snapshot as a text file and loads it back as a readable XML stream.
 * SaveSnapshot has a Scripting object write XML to a temporary file. It gzips that XML as UTF-8
 * while hashing the UTF-16 form of the same characters with SHA-1, then writes a padded
 * 1000-character header, the Base64 hash and the gzip data as Base64. On the first GetStream call
 * an instance reverses this in GetSnapshotStream, verifies the hash and keeps the decompressed
 * stream until Dispose. Intermediate files come from CreateFileStream and are deleted when their
 * streams close.
 */
namespace SelsaRen.Diff.Engine.Db
{
    #region Using Directives

    using System;
    using System.Data;
    using System.Xml;
    using System.IO;
    using System.Security.Cryptography;

    using Properties;
    using ICSharpCode.SharpZipLib.GZip;
    using SelsaRen.Common.Scripting;
    using System.Text;
    using SelsaRen.Diff.Common;

    #endregion

    public class Snapshot : IDisposable
    {
        #region Fields

        /// <summary>
        /// 3072 gzip bytes encode to exactly 4096 Base64 chars, so chunks of this size line up on
        /// whole Base64 quartets when saving and loading.
        /// </summary>
        private const int BUFFER_SIZE = 1024 * 4;
        private readonly string m_fileName;
        private bool m_disposed;
        /// <summary>
        /// Decompressed snapshot XML, created by the first GetStream call and shared by every later
        /// call; null before that and after Dispose.
        /// </summary>
        private FileStream m_stream;
        /// <summary>
        /// Last write time of the snapshot file, set when GetSnapshotStream loads it; MinValue
        /// until then.
        /// </summary>
        private DateTime m_lastWriteTime = DateTime.MinValue;

        #endregion

        #region Constructor

        public Snapshot(string fileName)
        {
            m_fileName = fileName;
        }
        #endregion

        #region Properties

        public string FileName
        {
            get { return m_fileName; }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// The file is loaded and verified only on the first call, and the cached stream is rewound
        /// on each call, so a caller still reading an earlier result loses its position.
        /// </summary>
        public Stream GetStream()
        {
            if (m_stream == null)
            {
                m_stream = GetSnapshotStream(m_fileName);
            }

            m_stream.Seek(0, SeekOrigin.Begin);
            return m_stream;
        }

        /// <summary>
        /// Returns false, with all outputs at their empty defaults, when anything fails: a missing
        /// file, a bad header, a hash mismatch, no database element, or a missing or non-numeric
        /// version attribute. The catch swallows every exception.
        /// </summary>
        public bool GetSnapshotInfo(out string serverName, out int serverVersion, out string dbName, out int dbVersion, out DateTime snapshotLastWriteTime)
        {
            bool ok = false;

            dbVersion = 0;
            dbName = string.Empty;
            serverVersion = 0;
            serverName = string.Empty;
            snapshotLastWriteTime = DateTime.MinValue;

            try
            {
                // Only the first element named database, matched without regard to case, is
                // sought; with a null XmlResolver no external resources are resolved.
                XmlReader reader = new XmlTextReader(GetStream()) { XmlResolver = null };
                bool finished = false;
                while (reader.Read())
                {
                    XmlNodeType nType = reader.NodeType;
                    switch (nType)
                    {
                        case XmlNodeType.Element:
                            if (string.Compare(reader.Name, "database", StringComparison.OrdinalIgnoreCase) == 0)
                            {
                                finished = true;
                            }
                            break;
                    }

                    if (finished)
                        break;
                }

                if (!finished)
                {
                    throw new DiffApplicationException(strings.InvalidSnapshotFile);
                }

                // The reader is still positioned on the database element here; int.Parse throws on
                // a missing attribute, which turns into a false result.
                dbVersion = int.Parse(reader.GetAttribute("dbversion"));
                dbName = reader.GetAttribute("dbname");
                serverVersion = int.Parse(reader.GetAttribute("serverversion"));
                serverName = reader.GetAttribute("servername");
                // m_lastWriteTime was filled by the GetStream call that loaded the file.
                snapshotLastWriteTime = m_lastWriteTime;
                ok = true;
            }
            catch
            {
                ok = false;
            }

            return ok;
        }

        /// <summary>
        /// Closing the cached stream deletes its temporary file, because CreateFileStream opens it
        /// with DeleteOnClose; repeated calls do nothing.
        /// </summary>
        public void Dispose()
        {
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
        /// The output layout is a product name and version header padded to 1000 characters, then
        /// "\r\nHASH:" with the 28-character Base64 SHA-1, a CRLF, and the gzip data as one
        /// unbroken Base64 run. If writing fails, the partial file is deleted and the exception
        /// rethrown.
        /// </summary>
        public static void SaveSnapshot(Scripting scripter, string fileName)
        {
            try
            {
                using (Stream xmlStream = CreateFileStream())
                {
                    scripter.CreateSnapshot2(xmlStream);
                    xmlStream.Seek(0, SeekOrigin.Begin);

                    // Decoding to characters lets the same text be encoded as UTF-8 for storage
                    // and as UTF-16 for the hash.
                    StreamReader reader = new StreamReader(xmlStream);
                    char[] readBuffer = new char[1024];
                    byte[] utf8StreamBuffer = new byte[BUFFER_SIZE];

                    using (Stream fStream = CreateFileStream())
                    {
                        using (GZipOutputStream ostream = new GZipOutputStream(fStream))
                        {
                            SHA1CryptoServiceProvider sha1 = new SHA1CryptoServiceProvider();

                            while (!reader.EndOfStream)
                            {
                                int charsRead = reader.Read(readBuffer, 0, readBuffer.Length);
                                if (charsRead == 0)
                                    break;

                                // 1024 chars encode to at most 3072 UTF-8 bytes and 2048 UTF-16
                                // bytes, both within the 4096-byte buffer.
                                int utf8BytesRead = Encoding.UTF8.GetBytes(readBuffer, 0, charsRead, utf8StreamBuffer, 0);
                                ostream.Write(utf8StreamBuffer, 0, utf8BytesRead);

                                // The hash covers the UTF-16LE bytes of the characters, not the
                                // stored UTF-8 bytes; GetSnapshotStream re-encodes to UTF-16
                                // before hashing so both sides agree.
                                utf8BytesRead = Encoding.Unicode.GetBytes(readBuffer, 0, charsRead, utf8StreamBuffer, 0);
                                sha1.TransformBlock(utf8StreamBuffer, 0, utf8BytesRead, utf8StreamBuffer, 0);
                            }

                            // Finish writes the gzip trailer without closing fStream, which is
                            // read again below to produce the Base64 body.
                            ostream.Finish();
                            sha1.TransformFinalBlock(utf8StreamBuffer, 0, 0);

                            string hashString = Convert.ToBase64String(sha1.Hash);

                            using (StreamWriter writer = new StreamWriter(fileName))
                            {
                                try
                                {
                                    StringBuilder fileHeader = new StringBuilder();
                                    fileHeader.Append(string.Format("{0} {1}", ((SelsaRen.Common.Misc.IProductInfo)SelsaRen.Common.Misc.ProductInfo.Instance).ProductName, ((SelsaRen.Common.Misc.IProductInfo)SelsaRen.Common.Misc.ProductInfo.Instance).FormatVersion));
                                    fileHeader.Append("\r\n");
                                    fileHeader.Append("http://www.product.example");
                                    fileHeader.Append("\r\n");

                                    // Minimal header size is 1Kb
                                    fileHeader.Append(" ".PadRight(1000 - fileHeader.Length));

                                    // For a header of n characters with n below 1000, the padding
                                    // adds 1000 - n spaces, so exactly 1000 characters precede
                                    // "\r\nHASH:", the fixed offset that GetSnapshotStream cuts
                                    // at.
                                    writer.Write(fileHeader.ToString());
                                    writer.Write("\r\nHASH:");
                                    writer.Write(hashString);
                                    writer.Write("\r\n");
                                    fStream.Seek(0, SeekOrigin.Begin);

                                    char[] tmpCharBuffer = new char[BUFFER_SIZE];
                                    int bytesRead;

                                    // Each read takes 3072 bytes (4096 / 4 * 3), a multiple of 3,
                                    // so every full chunk encodes to 4096 Base64 chars without
                                    // padding and the chunks join into one valid string; only the
                                    // last chunk may end in '='.
                                    int maxBytesToRead = utf8StreamBuffer.Length / 4 * 3;
                                    while ((bytesRead = fStream.Read(utf8StreamBuffer, 0, maxBytesToRead)) > 0)
                                    {
                                        int charsConverted = Convert.ToBase64CharArray(utf8StreamBuffer, 0, bytesRead, tmpCharBuffer, 0);
                                        writer.Write(tmpCharBuffer, 0, charsConverted);
                                    }

                                    writer.Flush();
                                    writer.Close();
                                }
                                catch (Exception)
                                {
                                    // The writer is closed before the delete so the file is no
                                    // longer held open; a failed delete is ignored and the
                                    // original exception is rethrown.
                                    writer.Close();
                                    try
                                    {
                                        File.Delete(fileName);
                                    }
                                    catch (Exception)
                                    {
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
                // sometimes this appears when scriping some special DBs :(
                throw;
            }
        }
        #endregion

        #region Private Methods

        private static FileStream CreateFileStream()
        {
            // Each call gets a random file name under Core.TemporaryPath; the directory is created
            // when it is missing.
            string tempFile = Path.Combine(Core.TemporaryPath, System.IO.Path.GetRandomFileName());

            if (!Directory.Exists(Core.TemporaryPath))
            {
                Directory.CreateDirectory(Core.TemporaryPath);
            }

            // DeleteOnClose removes the file when the stream is closed or disposed, so whoever
            // disposes the returned stream also cleans up the file.
            FileStream fStream = new FileStream(tempFile, FileMode.Create, FileAccess.ReadWrite, FileShare.Read, BUFFER_SIZE, FileOptions.DeleteOnClose);
            return fStream;
        }

        /// <summary>
        /// Reverses SaveSnapshot and returns the decompressed UTF-8 XML in a temporary file
        /// positioned at 0. Throws DiffApplicationException for a short header, a missing hash or a
        /// hash mismatch.
        /// </summary>
        private FileStream GetSnapshotStream(string fileName)
        {
            using (StreamReader reader = new StreamReader(fileName))
            {
                m_lastWriteTime = File.GetLastWriteTime(fileName);

                char[] readBuffer = new char[BUFFER_SIZE];
                // This first read of up to 4096 chars must hold the 1000-char header, the hash
                // line and the start of the Base64 body.
                int charsRead = reader.Read(readBuffer, 0, readBuffer.Length);

                StringBuilder sb = new StringBuilder();
                sb.Append(readBuffer, 0, charsRead);
                string headerString = sb.ToString();
                if (headerString.Length <= 1000)
                {
                    throw new DiffApplicationException(strings.SnapshotFileHasIncorrectHeader);
                }

                string hashString = headerString.Substring(1000, headerString.Length - 1000);
                int hashStartPos = hashString.IndexOf("HASH:", StringComparison.Ordinal) + "HASH:".Length;
                // The Base64 body contains no CRLF, so the last CRLF in this first chunk ends the
                // hash line.
                int hashEndPos = hashString.LastIndexOf("\r\n", StringComparison.Ordinal) + "\r\n".Length;
                if (hashStartPos < 0 || hashEndPos < hashStartPos)
                    throw new DiffApplicationException(strings.SnapshotFileDoesNotHaveHash);

                // After the 1000-char prefix the text is "\r\nHASH:" plus 28 hash chars plus
                // "\r\n", so hashStartPos = 2 + 5 = 7 and hashEndPos = 7 + 28 + 2 = 37. The length
                // 37 - 9 = 28, because 9 counts the 7 chars before the hash and the 2 after it.
                string originalHash = hashString.Substring(hashStartPos, hashEndPos - 9);
                // Dropping the header and hash line leaves only the body chars already read in sb:
                // 4096 - 1037 = 3059 when the first read filled the buffer.
                sb.Remove(0, 1000 + hashEndPos);

                using (Stream gzipStream = CreateFileStream())
                {
                    while (!reader.EndOfStream)
                    {
                        // New chars land in readBuffer just past the sb.Length chars that sb
                        // already holds, so sb grows to at most 4096 chars. Each full chunk is
                        // therefore a multiple of 4 chars counted from the start of the body and
                        // decodes on its own.
                        charsRead = reader.Read(readBuffer, sb.Length, readBuffer.Length - sb.Length);
                        sb.Append(readBuffer, sb.Length, charsRead);

                        if (sb.Length >= BUFFER_SIZE)
                        {
                            if (sb.Length > 2)
                            {
                                byte[] data = Convert.FromBase64String(sb.ToString());
                                gzipStream.Write(data, 0, data.Length);
                            }

                            sb.Length = 0;
                        }
                    }

                    // Decodes the remaining tail; a leftover of two characters or fewer is not
                    // decoded.
                    if (sb.Length > 2)
                    {
                        byte[] data = Convert.FromBase64String(sb.ToString());
                        gzipStream.Write(data, 0, data.Length);
                    }

                    gzipStream.Seek(0, SeekOrigin.Begin);

                    FileStream snapshotStream = CreateFileStream();
                    try
                    {
                        using (GZipInputStream istream = new GZipInputStream(gzipStream))
                        {
                            int bufferSize = BUFFER_SIZE;
                            byte[] tunedBuffer = new byte[bufferSize];
                            char[] utfBuffer = new char[bufferSize];
                            byte[] streamBuffer = new byte[bufferSize * 2];

                            Decoder utf8Decoder = Encoding.UTF8.GetDecoder();
                            Encoding utf16Encoding = Encoding.Unicode;
                            SHA1CryptoServiceProvider sha1 = new SHA1CryptoServiceProvider();

                            while ((bufferSize = istream.Read(tunedBuffer, 0, tunedBuffer.Length)) > 0)
                            {
                                // With flush set to false, a multi-byte UTF-8 sequence split
                                // across two reads is carried into the next call instead of being
                                // decoded in pieces.
                                int utfCharacters = utf8Decoder.GetChars(tunedBuffer, 0, bufferSize, utfBuffer, 0, false);

                                // The raw decompressed UTF-8 bytes go to the returned stream; the
                                // decoded chars serve only to rebuild the UTF-16 bytes that the
                                // saved hash covers.
                                snapshotStream.Write(tunedBuffer, 0, bufferSize);
                                utfCharacters = utf16Encoding.GetBytes(utfBuffer, 0, utfCharacters, streamBuffer, 0);
                                sha1.TransformBlock(streamBuffer, 0, utfCharacters, streamBuffer, 0);
                            }

                            sha1.TransformFinalBlock(tunedBuffer, 0, 0);
                            string sha1Hash = Convert.ToBase64String(sha1.Hash);
                            // Ordinal comparison with the hash taken from the header; any change
                            // to the body or to the stored hash text fails here.
                            if (string.Compare(originalHash, sha1Hash, StringComparison.Ordinal) != 0)
                            {
                                throw new DiffApplicationException(strings.SnapshotFileHasIncorrectHashValue);
                            }
                        }
                    }
                    catch (Exception)
                    {
                        if (snapshotStream != null)
                        {
                            // Disposing the half-filled stream deletes its temporary file before
                            // the exception propagates.
                            snapshotStream.Dispose();
                        }

                        throw;
                    }

                    snapshotStream.Flush();
                    snapshotStream.Seek(0, SeekOrigin.Begin);

                    // Returned open and rewound, while gzipStream's temporary file is deleted when
                    // the using block ends. For GetStream, the Snapshot instance owns this stream
                    // until Dispose.
                    return snapshotStream;
                }
            }
        }

        #endregion
    }
}
