/*
 * Keeps a set of owner user names, each with a checked flag, keyed by user name, and converts it
 * to and from OwnerFilter XML. Add keeps the first entry for a name, the AsXml setter replaces the
 * contents from XML, and Copy gives a copy whose entries are separate objects.
 */
using System;
using System.Text;
using System.Collections.Generic;
using System.Xml;
using SelsaRen.Diff.Shared.Engine.Helper;

namespace SelsaRen.Diff.Shared.Engine
{
    public class OwnerFilterItem
    {
        public bool IsChecked { get; set; }
        public string UserName { get; set; }

        public OwnerFilterItem(bool isChecked, string userName)
        {
            this.IsChecked = isChecked;
            this.UserName = userName;
        }
    }

    public class OwnerFilterTable
    {
        private Dictionary<string, OwnerFilterItem> filterItems;

        internal OwnerFilterTable()
        {
            filterItems = new Dictionary<string, OwnerFilterItem>();
        }

        /// <summary>
        /// A duplicate returns false and leaves the existing flag as it was. Keys use the default
        /// dictionary comparer, so "Sa" and "sa" are separate entries, and a null name makes the
        /// dictionary throw ArgumentNullException.
        /// </summary>
        public bool Add(bool isChecked, string user)
        {
            if (filterItems.ContainsKey(user))
                return false;
            filterItems.Add(user, new OwnerFilterItem(isChecked, user));
            return true;
        }

        public String AsXml
        {
            get
            {
                StringBuilder result = new StringBuilder();
                result.Append("<OwnerFilter>\r\n");

                foreach (OwnerFilterItem item in filterItems.Values)
                {
                    result.AppendFormat("\t<User Checked=\"{0}\" UserName=\"{1}\" />\r\n", (item.IsChecked ? "1" : "0"), XmlHelper.XmlEncode(item.UserName));    
                }
                result.Append("</OwnerFilter>\r\n");
                return result.ToString();
            }
            set
            {
                // Null or empty input leaves the current entries in place rather than clearing
                // them.
                if (String.IsNullOrEmpty(value))
                    return;

                Clear();
                XmlDocument doc = new XmlDocument();
                doc.XmlResolver = null;
                doc.LoadXml(value);
                // This pass reads User elements inside an OwnerFilter child of the root, and the
                // next one reads User elements directly under the root, as the getter writes them.
                // Both go through Add, so a name seen twice keeps its first flag.
                foreach (XmlElement element in doc.DocumentElement.SelectNodes("./OwnerFilter/User"))
                {
                    // GetAttribute returns an empty string for a missing attribute, so only an
                    // explicit "1" marks the user as checked.
                    bool isChecked = "1" == element.GetAttribute("Checked");
                    string userName = element.GetAttribute("UserName");
                    Add(isChecked, userName);
                }
                foreach (XmlElement element in doc.DocumentElement.SelectNodes("./User"))
                {
                    bool isChecked = "1" == element.GetAttribute("Checked");
                    string userName = element.GetAttribute("UserName");
                    Add(isChecked, userName);
                }
            }
        }

        /// <summary>
        /// Null or empty names count as present; IsChecked is not consulted, so unchecked users
        /// also match.
        /// </summary>
        public bool Contains(string userName)
        {
            if (String.IsNullOrEmpty(userName))
                return true;
            return filterItems.ContainsKey(userName);
        }

        public void Clear()
        {
            filterItems.Clear();
        }

        /// <summary>
        /// New item objects are created, so changing a flag in the copy leaves the original
        /// unchanged.
        /// </summary>
        public OwnerFilterTable Copy()
        {
            OwnerFilterTable ft = new OwnerFilterTable();
            foreach (OwnerFilterItem item in filterItems.Values)
            {
                ft.filterItems.Add(item.UserName, new OwnerFilterItem(item.IsChecked, item.UserName));
            }
            return ft;
        }

        /// <summary>
        /// Returns the dictionary's live value collection, which reflects later Add and Clear
        /// calls.
        /// </summary>
        public System.Collections.Generic.ICollection<OwnerFilterItem> Items
        {
            get
            {
                return filterItems.Values;
            }
        }
    }
}
