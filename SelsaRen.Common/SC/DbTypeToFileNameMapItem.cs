using System;
using System.Globalization;
using System.Text;
using SelsaRen.Common.Scripting;

namespace SelsaRen.Common.SC
{
    /// <summary>
    /// Where the scripts of one object class live in a script folder: the subfolder, the file
    /// name pattern and the extension. The patterns may hold the tags {server}, {database},
    /// {owner} and {objectname}.
    /// </summary>
    public class DbTypeToFileNameMapItem
    {
        #region constants

        /// <summary>The file name pattern of a new item: the owner and the name of the object.</summary>
        public const string DefaultFileName = "{owner}.{objectname}";

        /// <summary>The extension of a new item.</summary>
        public const string DefaultExtension = ".sql";

        private const string ServerTag = "{server}";
        private const string DatabaseTag = "{database}";
        private const string OwnerTag = "{owner}";
        private const string ObjectNameTag = "{objectname}";

        /// <summary>Characters a Windows file name can't hold.</summary>
        private const string InvalidFileNameChars = "\\/:*?\"<>|";

        /// <summary>Characters the escaped style writes as %XX besides the invalid ones.</summary>
        private const string ReservedChars = "%@#";

        #endregion

        #region fields

        private readonly SqlObjClass m_type;
        private readonly string m_defaultFolder;

        #endregion

        #region constructors

        /// <summary>
        /// Creates the item of an object class whose scripts are written to their own subfolder,
        /// one file per object named by its owner and name.
        /// </summary>
        public DbTypeToFileNameMapItem(SqlObjClass type, string folder)
        {
            m_type = type;
            m_defaultFolder = folder ?? string.Empty;
            Reset();
        }

        #endregion

        #region properties

        /// <summary>The object class the item maps.</summary>
        public SqlObjClass Type
        {
            get { return m_type; }
        }

        /// <summary>The subfolder pattern (used when <see cref="WriteToSubfolder"/> is set).</summary>
        public string Folder { get; set; }

        /// <summary>The file name pattern, without the extension.</summary>
        public string FileName { get; set; }

        /// <summary>The extension of the script files, with its dot (".sql").</summary>
        public string Extension { get; set; }

        /// <summary>True when the scripts are written to <see cref="Folder"/>, else to the root folder.</summary>
        public bool WriteToSubfolder { get; set; }

        /// <summary>True when the objects of the class are read and written at all.</summary>
        public bool IsIncluded { get; set; }

        #endregion

        #region methods

        /// <summary>
        /// Puts back the values the item was created with.
        /// </summary>
        internal void Reset()
        {
            Folder = m_defaultFolder;
            FileName = DefaultFileName;
            Extension = DefaultExtension;
            WriteToSubfolder = true;
            IsIncluded = true;
        }

        /// <summary>
        /// Takes the folder, file name, extension and flags of another item.
        /// </summary>
        internal void CopyFrom(DbTypeToFileNameMapItem item)
        {
            if (item == null || ReferenceEquals(item, this))
            {
                return;
            }
            Folder = item.Folder;
            FileName = item.FileName;
            Extension = item.Extension;
            WriteToSubfolder = item.WriteToSubfolder;
            IsIncluded = item.IsIncluded;
        }

        /// <summary>
        /// The path of an object's script relative to the root folder, with the names written in
        /// the default style; see <see cref="BuildFileName(FileNameEncodingStyle, string, string, string, string)"/>.
        /// </summary>
        public string BuildFileName(string server, string database, string owner, string name)
        {
            return BuildFileName(FileNameEncodingStyle.Default, server, database, owner, name);
        }

        /// <summary>
        /// The path of an object's script relative to the root folder: the subfolder (when
        /// <see cref="WriteToSubfolder"/> is set), the file name and the extension, the tags
        /// replaced by the names written in <paramref name="style"/>. With neither owner nor name
        /// it is the subfolder alone (empty when the item writes to the root folder). An empty
        /// owner drops the "{owner}." of the pattern.
        /// </summary>
        public string BuildFileName(FileNameEncodingStyle style, string server, string database, string owner, string name)
        {
            string folder = WriteToSubfolder ? Expand(Folder, style, server, database, owner, name) : string.Empty;
            if (owner == null && name == null)
            {
                return folder;
            }
            string file = Expand(FileName, style, server, database, owner, name) + Extension;
            return folder.Length == 0 ? file : folder + "\\" + file;
        }

        /// <summary>
        /// How the names are written into file names in the scripts of a source-control
        /// connection: escaped for Perforce, which reserves % @ # * in file names; else the default.
        /// </summary>
        public static FileNameEncodingStyle GetEncodingStyle(ISCConnectionInfo connectionInfo)
        {
            if (connectionInfo != null && connectionInfo.SourceControlType != null &&
                connectionInfo.SourceControlType.IndexOf("Perforce", StringComparison.OrdinalIgnoreCase) >= 0)
            {
                return FileNameEncodingStyle.Escaped;
            }
            return FileNameEncodingStyle.Default;
        }

        private static string Expand(string pattern, FileNameEncodingStyle style, string server, string database, string owner, string name)
        {
            if (string.IsNullOrEmpty(pattern))
            {
                return string.Empty;
            }
            StringBuilder sb = new StringBuilder(pattern);
            if (string.IsNullOrEmpty(owner))
            {
                sb.Replace(OwnerTag + ".", string.Empty);
            }
            sb.Replace(ServerTag, Encode(server, style));
            sb.Replace(DatabaseTag, Encode(database, style));
            sb.Replace(OwnerTag, Encode(owner, style));
            sb.Replace(ObjectNameTag, Encode(name, style));
            return sb.ToString();
        }

        private static string Encode(string value, FileNameEncodingStyle style)
        {
            if (string.IsNullOrEmpty(value))
            {
                return string.Empty;
            }
            StringBuilder sb = new StringBuilder(value.Length);
            foreach (char c in value)
            {
                bool invalid = c < ' ' || InvalidFileNameChars.IndexOf(c) >= 0;
                if (style == FileNameEncodingStyle.Escaped && (invalid || ReservedChars.IndexOf(c) >= 0))
                {
                    sb.Append('%').Append(((int)c).ToString("X2", CultureInfo.InvariantCulture));
                }
                else
                {
                    sb.Append(invalid ? '_' : c);
                }
            }
            return sb.ToString();
        }

        #endregion
    }
}
