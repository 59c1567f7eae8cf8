/*
 * Describes one prerequisite to show to the user: a name, an explanatory comment and any number of
 * download links, each a Link with display text, URL and optional comment. ADO and MsScript build
 * a new filled-in instance on every read, so callers can change the result without affecting later
 * reads. Prerequisite returns these objects when a check finds something missing.
 */
using System;
using System.Collections.Generic;

namespace SelsaRen.Diff.Shared.DiffCommon
{
    public class PrerequisiteInfo
    {
        public PrerequisiteInfo()
        {
            name = string.Empty;
        }

        /// <summary>
        /// links must not be null, because AddRange throws on null. Comment stays empty through its
        /// field initializer.
        /// </summary>
        public PrerequisiteInfo(String name, IEnumerable<Link> links)
        {
            this.name = name;
            this.links.AddRange(links);
        }


        private string name;

        public string Name
        {
            get { return name; }
            set { name = value; }
        }
        /// <summary>
        /// The list reference never changes, but callers add entries through Links.
        /// </summary>
        private readonly List<Link> links = new List<Link>();

        public List<Link> Links
        {
            get { return links; }
        }


        private string comment = string.Empty;

        public string Comment
        {
            get { return comment; }
            set { comment = value; }
        }

        /// <summary>
        /// A new object is built on each read, so changes made by one caller are not seen by the
        /// next.
        /// </summary>
        public static PrerequisiteInfo ADO
        {
            get
            {
                PrerequisiteInfo pi = new PrerequisiteInfo();
                pi.Name = "Microsoft Data Access Components";
                pi.Comment = "MDAC (ADO) 2.8 or greater is a required prerequisite of this software.";
                pi.Links.Add(new Link("Microsoft Data Access Components (MDAC) 2.8",
                                      "http://www.microsoft.com/downloads/details.aspx?FamilyID=6c050fe3-c795-4b7d-b037-185d0506396c&DisplayLang=en"));
                return pi;
            }
        }

        public static PrerequisiteInfo MsScript
        {
            get
            {
                PrerequisiteInfo pi = new PrerequisiteInfo
                                          {
                                              Name = "Microsoft Script Runtime",
                                              Comment = "Microsoft Windows Script is a required prerequisite of this software."
                                          };
                pi.Links.Add(
                    new Link("Windows Script Control", "http://www.microsoft.com/downloads/details.aspx?FamilyId=D7E31492-2595-49E6-8C02-1426FEC693AC&displaylang=en"));

                return pi;
            }
        }

        #region Internal Link class

        //Purpose: For being able to generate links from the prerequisites.
        public class Link
        {
            /// <summary>
            /// All three texts start empty.
            /// </summary>
            public Link()
                : this(string.Empty, string.Empty) { }

            /// <summary>
            /// Comment ends up empty through the chained constructor.
            /// </summary>
            public Link(String text, String url)
                : this(text, url, string.Empty)
            {
                dispayName = text;
                downloadPath = url;
            }

            public Link(String text, String url, String comment)
            {
                dispayName = text;
                downloadPath = url;
                this.comment = comment;
            }

            private string dispayName;

            public string DispayName
            {
                get { return dispayName; }
                set { dispayName = value; }
            }

            private string downloadPath;

            public string DownloadPath
            {
                get { return downloadPath; }
                set { downloadPath = value; }
            }

            private string comment;

            public string Comment
            {
                get { return comment; }
                set { comment = value; }
            }
        }

        #endregion        
    }
}
