/*
 * Expands placeholder tags in name templates into server, database, user, object and version
 * values, and builds file names with fixed extensions. One shared instance, created on first
 * access to Instance, holds all values, so whatever one caller sets through Init or the properties
 * is what the next caller sees. GetName and ReplaceTagsAsCaseInsensitive use numbered server and
 * database tags, and the bare %Server% and %Database% take the second pair. GetCustom and GetFull
 * use the first pair along with brace tags. ReplaceOldTags rewrites brace tags inside one XML
 * option into the percent form.
 */
using SelsaRen.Diff.Engine.Helper;
using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;


namespace SelsaRen.Diff.UI
{
    #region Class TagsHelper

    /// <summary>
    /// Helper class for handling file tags
    /// </summary>
    class TagsHelper
    {
        #region Variable
        string m_template = string.Empty;
        string m_server = string.Empty;
        string m_server2 = string.Empty;
        string m_database = string.Empty;
        string m_database2 = string.Empty;
        string m_user = string.Empty;
        string m_password = string.Empty;        
        string m_file = string.Empty;
        string m_objectOwner = string.Empty;
        string m_objectName = string.Empty;
        /// <summary>
        /// Object type for the current item. No method shown reads it.
        /// </summary>
        SelsaRen.Common.Scripting.SqlObjClass m_objectType;
        /// <summary>
        /// Version parts used by GetFull; the minor part is padded to 2 digits and the build to 4.
        /// </summary>
        int m_major = 0;
        int m_minor = 0;
        int m_build = 0;
        #endregion

        #region C'tor
        /// <summary>
        /// Lazy creates the instance once, on the first read of Instance.
        /// </summary>
        private static readonly Lazy<TagsHelper> s_lazyInstance = new Lazy<TagsHelper>(() =>
        {
            return new TagsHelper();
        });
                
        private TagsHelper()
        {
        }

        public static TagsHelper Instance
        {
            get
            {
                return s_lazyInstance.Value;
            }
        }

        #endregion

        #region Properties

        public int Major
        {
            get { return m_major; }
            set { m_major = value; }
        }

        public int Minor
        {
            get { return m_minor; }
            set { m_minor = value; }
        }

        public int Build
        {
            get { return m_build; }
            set { m_build = value; }
        }
        
        public string Template
        {
            get { return m_template; }
            set { m_template = value; }
        }
        
        public string Server
        {
            get { return m_server; }
            set { m_server = value; }
        }

        public string Server2
        {
            get { return m_server2; }
            set { m_server2 = value; }
        }

        public string Database
        {
            get { return m_database; }
            set { m_database = value; }
        }

        public string Database2
        {
            get { return m_database2; }
            set { m_database2 = value; }
        }

        public string User
        {
            get { return m_user; }
            set { m_user = value; }
        }

        public string Pwd
        {
            get { return m_password; }
            set { m_password = value; }
        }

        public string File
        {
            get { return m_file; }
            set { m_file = value; }
        }

        public SelsaRen.Common.Scripting.SqlObjClass ObjType
        {
            get { return m_objectType; }
            set { m_objectType = value; }
        }

        public string ObjOwner
        {
            get { return m_objectOwner; }
            set { m_objectOwner = value; }
        }

        public string ObjName
        {
            get { return m_objectName; }
            set { m_objectName = value; }
        }
        #endregion        

        #region Methods

        /// <summary>
        /// Server and Database come from the first database's info. Server2 comes from the Server
        /// property of the second database's info, and Database2 from its DatabaseName.
        /// </summary>
        internal void Init(SelsaRen.Diff.Engine.CoreProject project)
        {
            Server = project.Database1.DatabaseInfo.ServerName;
            Database = project.Database1.DatabaseInfo.DatabaseName;

            Server2 = project.Database2.DatabaseInfo.Server;
            Database2 = project.Database2.DatabaseInfo.DatabaseName;
        }

        /// <summary>
        /// Trims the expanded name and adds the extension only when both are non-empty. For
        /// example, template "%database1%_%date%" with database Sales and extension "sql" gives
        /// "Sales_" followed by an eight-digit date and ".sql". An empty template gives "" with no
        /// extension.
        /// </summary>
        private string GetFormattedFileName(string extension = null)
        {
            var name = GetName().Trim();
            if (!string.IsNullOrEmpty(name) && !string.IsNullOrEmpty(extension))
            {
                name += "." + extension;
            }

            return name;
        }
                
        /// <summary>
        /// Gets automation script name
        /// </summary>
        internal string GetAutomationScriptName()
        {
            // Same expansion as the other getters, but with no extension.
            return GetFormattedFileName();
        }

        /// <summary>
        /// Gets solution file name (.sln file)       
        /// </summary>
        public string GetSolutionName()
        {
            return GetFormattedFileName("sln");
        }

        /// <summary>
        /// Gets executable file name (.exe file)
        /// </summary>
        public string GetExecutableName()
        {
            return GetFormattedFileName("exe");
        }

        /// <summary>
        /// Gets execution summary file name (.html file)
        /// </summary>
        public string GetHtmlName()
        {
            return GetFormattedFileName("html");
        }

        /// <summary>
        /// Gets Xml report file name (.xml file)
        /// </summary>
        public string GetXmlName()
        {
            return GetFormattedFileName("xml");
        }

        /// <summary>
        /// Gets diff snapshot file name (.axdsn file)
        /// </summary>
        public string GetDiffSnapshotName()
        {
            return GetFormattedFileName("axdsn");
        }

        /// <summary>
        /// Gets synchronization script file name (.sql file)
        /// </summary>
        public string GetSyncScriptName()
        {
            return GetFormattedFileName("sql");
        }

        /// <summary>
        /// Gets summary file name (.log file)
        /// </summary>
        internal string GetComparisonSummaryName()
        {
            return GetFormattedFileName("log");
        }

        /// <summary>
        /// Returns file name by given tags
        /// </summary>
        public string GetName()
        {       
            // StringBuilder.Replace is ordinal and case-sensitive, so %Server%, %server1% and
            // %server2% are separate tags, and a tag in any other casing, such as %SERVER%, stays
            // as written. The bare %Server% and %Database% take the second pair. For example, with
            // Server2 B, "%Server%_%server1%" and Server A gives "B_A".
            StringBuilder sb = new StringBuilder();
            sb.Append(m_template);
            sb.Replace("%Server%", m_server2);  
            sb.Replace("%server1%", m_server);
            sb.Replace("%server2%", m_server2);
            sb.Replace("%Database%", m_database2);  
            sb.Replace("%database1%", m_database);
            sb.Replace("%database2%", m_database2);
            sb.Replace("%server1%", m_server);
            sb.Replace("%database1%", m_database);
            // The date and time formats avoid characters that are not allowed in file names; each
            // tag reads the clock separately.
            sb.Replace("%date%", DateTime.Now.ToString("yyyyMMdd"));
            sb.Replace("%time%", DateTime.Now.ToString("HH-mm-ss"));
            sb.Replace("%Date%", DateTime.Now.ToString("yyyyMMdd"));
            sb.Replace("%Time%", DateTime.Now.ToString("HH-mm-ss"));
            
            string fileName =  sb.ToString();
            
            // The expanded text passes through FileHelper.EncodeFileName before it is returned.
            return FileHelper.EncodeFileName(fileName);
        }

        /// <summary>
        /// Uses the first server and database and the {username} tag. Its dates use MM-dd-yyyy and
        /// its times contain colons, and unlike GetName the result is not passed through
        /// EncodeFileName.
        /// </summary>
        public string GetCustom(string custom)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(custom);
            sb.Replace("%Server%", m_server);
            sb.Replace("%Database%", m_database);
            sb.Replace("{username}", m_user);
            sb.Replace("%date%", System.DateTime.Now.ToString("MM-dd-yyyy"));
            sb.Replace("%time%", System.DateTime.Now.ToString("HH:mm:ss"));  
            return sb.ToString();
        }
        
        /// <summary>
        /// Replace tags case insensitive
        /// </summary>
        /// <param name="input">Item to edit</param>
        public string ReplaceTagsAsCaseInsensitive(string input)
        {
            // The keys are used as regular expressions, in which % is literal. %server% does not
            // match inside %server1%, because the pattern needs a % right after "server". Bare
            // tags map to the second pair, as in GetName.
            Dictionary<string, string> replacement_mapper = new Dictionary<string, string>()
            {
                { @"%server%", m_server2 }, { @"%database%", m_database2 }, { @"%server1%", m_server }, { @"%database1%", m_database },
                { @"%server2%", m_server2 }, {@"%database2%", m_database2}, { @"%date%", System.DateTime.Now.ToString("yyyyMMdd") },
                { @"%time%", System.DateTime.Now.ToString("HH-mm-ss") }
            };

            // With IgnoreCase, %SERVER% and %Server% are both replaced here.
            foreach (var replacement in replacement_mapper)
                input = Regex.Replace(input, replacement.Key, replacement.Value, RegexOptions.IgnoreCase);

            return input;
        }

        /// <summary>
        /// Expands the template with the first server and database, the user, object owner and
        /// name, and version parts. For example, major 3, minor 5 and build 42 give "3", "05" and
        /// "0042".
        /// </summary>
        public string GetFull()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(m_template);
            sb.Replace("%Server%", m_server);
            sb.Replace("%Database%", m_database);
            sb.Replace("{username}", m_user);
            sb.Replace("%date%", System.DateTime.Now.ToString("MM-dd-yyyy"));
            sb.Replace("%time%", System.DateTime.Now.ToString("HH:mm:ss"));  
            sb.Replace("{owner}", this.m_objectOwner);       
            // With no owner, a template such as "%Database%.{owner}.{objectname}" would leave
            // "Sales..Orders"; collapsing ".." gives "Sales.Orders". Every ".." in the text is
            // collapsed, not only the one next to the owner.
            if (String.IsNullOrEmpty(this.m_objectOwner))
            {
                sb.Replace("..", ".");
            }
            sb.Replace("{objectname}", this.m_objectName);
            sb.Replace("{owner}", this.m_objectOwner);           
            sb.Replace("{majorversion}", string.Format("{0}", this.m_major));
            sb.Replace("{minorversion}", string.Format("{0:00}", this.m_minor));
            sb.Replace("{build}", string.Format("{0:0000}", this.m_build));
            return sb.ToString();
        }
        #endregion
        
        /// <summary>
        /// Replace old tags with new ones
        /// </summary>
        /// <param name="old">Old string</param>
        /// <returns>Edited string</returns>
        public static String ReplaceOldTags(String old)
        {
            // A null input is returned as is.
            if (old == null)
            {
                return old;
            }
             // Matches only a PackageAppName option with a non-empty, quote-free val. Only the
             // first match is rewritten.
             Regex regex = new Regex("<Option id=\"PackageAppName\" val=\"[^\"]+\"/>");
            Match m = regex.Match(old);
            if (m == null || !m.Success)
            {
                return old;
            }
            var v = m.ToString();
            // For example, val="App_{databasename}_{date}" becomes val="App_%Database%_%Date%".
            v = v.Replace("{databasename}", "%Database%");
            v = v.Replace("{servername}", "%Server%");
            v = v.Replace("{date}", "%Date%");
            v = v.Replace("{time}", "%Time%");
            // Replaces every occurrence of the matched text in the input.
            return old.Replace(m.ToString(), v);
        }
    }
    #endregion    
}
