namespace SelsaRen.Diff.Shared.UI
{
    using SelsaRen.Diff.Shared.Engine;
    using SelsaRen.Diff.Shared.Engine.Helper;
    using SelsaRen.Common.Scripting;
    using System;
    using System.Collections.Generic;
    using System.Text;
    using System.Text.RegularExpressions;

    /// <summary>
    /// Singleton replacer for tags based on the RegEx.
    /// </summary>
    public class TagsHelper
    {
        /// <summary>
        /// Lazy creates one shared instance on first use. All callers share its state, so values
        /// set by one caller are still there for the next.
        /// </summary>
        private static readonly Lazy<TagsHelper> s_lazyInstance =
        new Lazy<TagsHelper>(
        () =>
        {
            return new TagsHelper();
        });

        private string m_template = string.Empty;
        private string m_server = string.Empty;
        private string m_server2 = string.Empty;
        private string m_database = string.Empty;
        private string m_database2 = string.Empty;
        private string m_user = string.Empty;
        private string m_password = string.Empty;
        private string m_file = string.Empty;
        private SqlObjClass m_objectType;
        private string m_objectOwner = string.Empty;
        private string m_objectName = string.Empty;
        private int m_major;
        private int m_minor;
        private int m_build;

        private TagsHelper()
        {
        }

        /// <summary>
        /// Sets only the server and database names of both sides; all other fields keep their
        /// earlier values.
        /// </summary>
        internal void Init(CoreProject project)
        {
            Server = project.Database1.DatabaseInfo.ServerName;
            Database = project.Database1.DatabaseInfo.DatabaseName;
            Server2 = project.Database2.DatabaseInfo.ServerName;
            Database2 = project.Database2.DatabaseInfo.DatabaseName;
        }

        /// <summary>
        /// The singleton instance for Tags Helper.
        /// </summary>
        public static TagsHelper Instance
        {
            get
            {
                return s_lazyInstance.Value;
            }
        }
        
        /// <summary>
        /// Gets or sets the major number.
        /// </summary>
        public int Major
        {
            get { return m_major; }
            set { m_major = value; }
        }
        
        /// <summary>
        /// Gets or sets the minor number.
        /// </summary>
        public int Minor
        {
            get { return m_minor; }
            set { m_minor = value; }
        }

        /// <summary>
        /// Gets or sets the build number.
        /// </summary>
        public int Build
        {
            get { return m_build; }
            set { m_build = value; }
        }

        /// <summary>
        /// Gets or sets the Tags template.
        /// </summary>
        public string Template
        {
            get { return m_template; }
            set { m_template = value; }
        }
        
        /// <summary>
        /// Gets or sets the Server Name (of the first database).
        /// </summary>
        public string Server
        {
            get { return m_server; }
            set { m_server = value; }
        }

        /// <summary>
        /// Gets or sets the Server 2 Name (of the second database).
        /// </summary>
        public string Server2
        {
            get { return m_server2; }
            set { m_server2 = value; }
        }
        
        /// <summary>
        /// Gets or sets the Database Name.
        /// </summary>
        public string Database
        {
            get { return m_database; }
            set { m_database = value; }
        }

        /// <summary>
        /// Gets or sets the Database 2 Name.
        /// </summary>
        public string Database2
        {
            get { return m_database2; }
            set { m_database2 = value; }
        }

        /// <summary>
        /// Gets or sets the user name.
        /// </summary>
        public string User
        {
            get { return m_user; }
            set { m_user = value; }
        }

        /// <summary>
        /// Gets or sets the password.
        /// </summary>
        public string Pwd
        {
            get { return m_password; }
            set { m_password = value; }
        }
        
        /// <summary>
        /// Gets or sets the File.
        /// </summary>
        public string File
        {
            get { return m_file; }
            set { m_file = value; }
        }

        /// <summary>
        /// Gets or sets the Object Type.
        /// </summary>
        public SqlObjClass ObjType
        {
            get { return m_objectType; }
            set { m_objectType = value; }
        }

        /// <summary>
        /// Gets or sets the Objects Owner.
        /// </summary>
        public string ObjOwner
        {
            get { return m_objectOwner; }
            set { m_objectOwner = value; }
        }

        /// <summary>
        /// Gets or sets the Object Name.
        /// </summary>
        public string ObjName
        {
            get { return m_objectName; }
            set { m_objectName = value; }
        }
        
        /// <summary>
        /// The extension is added only when the processed name is not empty, so an empty template
        /// gives an empty string rather than ".sql".
        /// </summary>
        private string GetFormattedFileName(string extension = null)
        {
            string fileName = GetName().Trim();

            if (!string.IsNullOrEmpty(fileName) &&
                !string.IsNullOrEmpty(extension))
            {
                return fileName + "." + extension;
            }

            return fileName;
        }

        /// <summary>
        /// Gets Automation Script Name
        /// </summary>
        /// <returns></returns>
        internal string GetAutomationScriptName()
        {
            return GetFormattedFileName();
        }

        /// <summary>
        /// Gets Solution Name
        /// </summary>
        /// <returns></returns>
        public string GetSolutionName()
        {
            return GetFormattedFileName("sln");
        }

        /// <summary>
        /// Gets Executable Name
        /// </summary>
        /// <returns></returns>
        public string GetExecutableName()
        {
            return GetFormattedFileName("exe");
        }

        /// <summary>
        /// Gets HTML report name
        /// </summary>
        /// <returns></returns>
        public string GetHtmlName()
        {
            return GetFormattedFileName("html");
        }

        /// <summary>
        /// Gets XML report name
        /// </summary>
        /// <returns></returns>
        public string GetXmlName()
        {
            return GetFormattedFileName("xml");
        }

        /// <summary>
        /// Gets Diff Snapshot Name
        /// </summary>
        /// <returns></returns>
        public string GetDiffSnapshotName()
        {
            return GetFormattedFileName("axdsn");
        }

        /// <summary>
        /// Gets synchronization script name
        /// </summary>
        /// <returns></returns>
        public string GetSyncScriptName()
        {
            return GetFormattedFileName("sql");
        }

        /// <summary>
        /// Gets comparison summary name
        /// </summary>
        /// <returns></returns>
        public string GetComparisonSummaryName()
        {
            return GetFormattedFileName("log");
        }

        /// <summary>
        /// Gets the processed name.
        /// </summary>
        /// <returns></returns>
        public string GetName()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(m_template);
            
            // Matching is case-sensitive. Here %Server% and %Database% without a number take the
            // second database's values, while the numbered tags name each side explicitly.
            sb.Replace("%Server%", m_server2);
            sb.Replace("%server1%", m_server);
            sb.Replace("%server2%", m_server2);
            sb.Replace("%Database%", m_database2);
            sb.Replace("%database1%", m_database);
            sb.Replace("%database2%", m_database2);
            // These find nothing left to replace, since the earlier lines already removed the same
            // tags.
            sb.Replace("%server1%", m_server);
            sb.Replace("%database1%", m_database);
            // The time uses hyphens because colons cannot appear in file names. Each tag reads the
            // clock separately.
            sb.Replace("%date%", DateTime.Now.ToString("yyyyMMdd"));
            sb.Replace("%time%", DateTime.Now.ToString("HH-mm-ss"));
            sb.Replace("%Date%", DateTime.Now.ToString("yyyyMMdd"));
            sb.Replace("%Time%", DateTime.Now.ToString("HH-mm-ss"));

            // The result is passed through EncodeFileName because it is used as a file name.
            return FileHelper.EncodeFileName(sb.ToString());
        }

        /// <summary>
        /// Gets the name when using custom tags
        /// </summary>
        /// <param name="custom">Custom tags</param>
        /// <returns>String</returns>
        public string GetCustom(string custom)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(custom);

            // Unlike GetName, the unnumbered tags here take the first database's values. Date and
            // time use MM-dd-yyyy and HH:mm:ss, which are not file-name safe.
            sb.Replace("%Server%", m_server);
            sb.Replace("%Database%", m_database);
            sb.Replace("{username}", m_user);
            sb.Replace("%date%", DateTime.Now.ToString("MM-dd-yyyy"));
            sb.Replace("%time%", DateTime.Now.ToString("HH:mm:ss"));

            return sb.ToString();
        }

        /// <summary>
        /// Replaces tags based on the new implementation based on the Regular Expression and case insensitive approach.
        /// </summary>
        /// <param name="input">Input string.</param>
        /// <returns>String with replaced tags.</returns>
        public string ReplaceTagsAsCaseInsensitive(string input)
        {
            // Keys act as regex patterns, and values act as replacement patterns, in which $ has
            // special meaning.
            var replacementList = new Dictionary<string, string>
            {
                { "%server%", Server2 },
                { "%database%", Database2 },
                { "%server1%", Server },
                { "%database1%", Database },
                { "%server2%", Server2 },
                { "%database2%", Database2 },
                { "%date%", DateTime.Now.ToString("yyyyMMdd") },
                { "%time%", DateTime.Now.ToString("HH-mm-ss") }
            };

            // "%server%" cannot match inside "%server1%" because the closing percent sign must
            // follow directly, so the order of entries does not matter.
            foreach (KeyValuePair<string, string> pair in replacementList)
            {
                input = Regex.Replace(input, pair.Key, pair.Value, RegexOptions.IgnoreCase);
            }

            return input;
        }

        /// <summary>
        /// Gets the full processed name.
        /// </summary>
        /// <returns></returns>
        public string GetFull()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(m_template);

            sb.Replace("%Server%", m_server);
            sb.Replace("%Database%", m_database);
            sb.Replace("{username}", m_user);
            sb.Replace("%date%", DateTime.Now.ToString("MM-dd-yyyy"));
            sb.Replace("%time%", DateTime.Now.ToString("HH:mm:ss"));

            sb.Replace("{owner}", m_objectOwner);
            // With an empty owner, a template like "X.{owner}.{objectname}" becomes "X..name".
            // Collapsing ".." turns that into "X.name", but it also affects any other ".." in the
            // string.
            if (string.IsNullOrEmpty(m_objectOwner))
            {
                // owner is part of the name but object has no owner, clean resulting name..
                sb.Replace("..", ".");
            }

            sb.Replace("{objectname}", m_objectName);
            // This second replacement only catches {owner} text brought in by the object name.
            sb.Replace("{owner}", m_objectOwner);
            sb.Replace("{majorversion}", string.Format("{0}", m_major));
            // Example: major 3, minor 5 and build 42 give 3, 05 and 0042.
            sb.Replace("{minorversion}", string.Format("{0:00}", m_minor));
            sb.Replace("{build}", string.Format("{0:0000}", m_build));
            
            return sb.ToString();
        }

        /// <summary>
        /// Replaces old tags with new ones. Used when SSDT is selected.
        /// </summary>
        /// <param name="old">String with old tags</param>
        /// <returns>String with new tags</returns>
        public static string ReplaceOldTags(string old)
        {
            // Null input returns null.
            if (old == null) return old;

            // Only the first PackageAppName option is rewritten; the rest of the text keeps its
            // tags.
            Regex packageAppName = new Regex("<Option id=\"PackageAppName\" val=\"[^\"]+\"/>");
            Match match = packageAppName.Match(old);

            if (match == null || !match.Success) return old;

            string matchString = match.ToString();

            matchString = matchString.Replace("{databasename}", "%Database%");
            matchString = matchString.Replace("{servername}", "%Server%");
            matchString = matchString.Replace("{date}", "%Date%");
            matchString = matchString.Replace("{time}", "%Time%");

            // String.Replace changes every occurrence of the matched text, not just the first.
            return old.Replace(match.ToString(), matchString);
        }
    }
}
