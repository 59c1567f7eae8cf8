using System.Collections.Generic;

namespace SelsaRen.Diff.DiffCommon
{
    /// <summary>
    /// Prerequisite info class
    /// </summary>
    public class PrerequisiteInfo
    {
        /// <summary>
        /// Prerequisite name
        /// </summary>
        private string name;

        /// <summary>
        /// Prerequisite links
        /// </summary>
        private readonly List<Link> links = new List<Link>();

        /// <summary>
        /// Prerequisite comment
        /// </summary>
        private string comment = string.Empty;

        /// <summary>
        /// Constructor
        /// </summary>
        public PrerequisiteInfo()
        {
            // Name starts empty and Links starts empty, so a new instance never has a null name or
            // a null list.
            name = string.Empty;
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="name">Prerequisite name</param>
        /// <param name="links">Prerequisite links</param>
        public PrerequisiteInfo(string name, IEnumerable<Link> links)
        {
            this.name = name;
            // The links are copied into this instance's own list, so later changes to the passed
            // sequence are not seen. A null sequence makes AddRange throw ArgumentNullException,
            // and a null name is stored as given.
            this.links.AddRange(links);
        }

        /// <summary>
        /// Gets or sets Prerequizite name
        /// </summary>
        public string Name
        {
            get
            {
                return name;
            }
            set
            {
                name = value;
            }
        }

        /// <summary>
        /// Gets or sets Prerequisite comment
        /// </summary>
        public string Comment
        {
            get
            {
                return comment;
            }
            set
            {
                comment = value;
            }
        }

        /// <summary>
        /// Gets Prerequisite links
        /// </summary>
        public List<Link> Links
        {
            // This returns the live list, with no setter. Callers add or remove links in place, as
            // ADO and MsScript do.
            get { return links; }
        }

        /// <summary>
        /// Gets ADO PrerequisiteInfo
        /// </summary>
        public static PrerequisiteInfo ADO
        {
            get
            {
                // A new instance is built on every get, so a caller can change the result without
                // affecting later reads.
                PrerequisiteInfo adoPrerequisite = new PrerequisiteInfo();

                // Comment replaces the empty default. The single link is added to the list owned
                // by the instance.
                adoPrerequisite.Name = "Microsoft Data Access Components";
                adoPrerequisite.Comment = "MDAC (ADO) 2.8 or greater is a required prerequisite of this software.";
                adoPrerequisite.Links.Add(new Link("Microsoft Data Access Components (MDAC) 2.8", "http://www.microsoft.com/downloads/details.aspx?FamilyID=6c050fe3-c795-4b7d-b037-185d0506396c&DisplayLang=en"));

                return adoPrerequisite;
            }
        }

        /// <summary>
        /// Gets MsScript PrerequisiteInfo
        /// </summary>
        public static PrerequisiteInfo MsScript
        {
            get
            {
                // This also builds a fresh instance on every get, in the same way as ADO.
                PrerequisiteInfo msScriptPrerequisite = new PrerequisiteInfo();

                msScriptPrerequisite.Name = "Microsoft Script Runtime";
                msScriptPrerequisite.Comment = "Microsoft Windows Script is a required prerequisite of this software.";
                msScriptPrerequisite.Links.Add(new Link("Windows Script Control", "http://www.microsoft.com/downloads/details.aspx?FamilyId=D7E31492-2595-49E6-8C02-1426FEC693AC&displaylang=en"));

                return msScriptPrerequisite;
            }
        }

        /// <summary>
        /// Class for link info
        /// </summary>
        public class Link
        {
            /// <summary>
            /// Link display name
            /// </summary>
            private string dispayName;

            /// <summary>
            /// Link URL
            /// </summary>
            private string downloadPath;

            /// <summary>
            /// Comment
            /// </summary>
            private string comment;

            /// <summary>
            /// Constructor
            /// </summary>
            public Link() : this(string.Empty, string.Empty)
            {
            }

            /// <summary>
            /// Constructor
            /// </summary>
            /// <param name="text">Display name</param>
            /// <param name="url">URL</param>
            public Link(string text, string url) : this(text, url, string.Empty)
            {
                // This body runs after the chained three-argument constructor, which has already
                // set these fields and set the comment to an empty string.
                dispayName = text;
                downloadPath = url;
            }

            /// <summary>
            /// Constructor
            /// </summary>
            /// <param name="text">Display name</param>
            /// <param name="url">URL</param>
            /// <param name="comment">Comment</param>
            public Link(string text, string url, string comment)
            {
                // Values are stored as given, so any of them may be null.
                dispayName = text;
                downloadPath = url;
                this.comment = comment;
            }

            /// <summary>
            /// Gets or sets Display name
            /// </summary>
            public string DispayName
            {
                get
                {
                    return dispayName;
                }
                set
                {
                    dispayName = value;
                }
            }

            /// <summary>
            /// Gets or sets Link URL
            /// </summary>
            public string DownloadPath
            {
                get
                {
                    return downloadPath;
                }
                set
                {
                    downloadPath = value;
                }
            }

            /// <summary>
            /// Gets or sets Comment
            /// </summary>
            public string Comment
            {
                get
                {
                    return comment;
                }
                set
                {
                    comment = value;
                }
            }
        }
    }
}
