/*
 * Holds one include/exclude flag for a filter condition and moves it to and from XML. The flag is
 * written as "1" or "0" and read back the same way.
 */
using System;
using System.Text;
using System.Xml;

namespace SelsaRen.Diff.Shared.Engine
{
    /// <summary>
    /// Filter condition
    /// </summary>
    public class FullFilterCondition
    {
        private bool exclude; // exclude / include
        public bool Exclude
        {
            get { return exclude; }
            set { exclude = value; }
        }
        
        /// <summary>
        /// AsXml
        /// </summary>
        public string AsXml
        {
            get
            {
                var res = new StringBuilder("");
                // The element carries only the Exclude attribute. Its body is just a line break
                // and a tab before the closing tag.
                res.AppendFormat("\t<FilterCondition Exclude=\"{0}\">", (Exclude ? "1" : "0"));
                res.Append("\r\n\t</FilterCondition>");
                return res.ToString();
            }
        }

        /// <summary>
        /// From Xml
        /// </summary>
        /// <param name="node">current node</param>
        public void FromXml(XmlNode node)
        {
            if (node.Attributes["Exclude"] != null)
            {
                // Only the exact text "1" sets exclude; any other value, such as "true", clears
                // it. A missing attribute leaves the current value.
                exclude = (string.Compare(node.Attributes["Exclude"].Value, "1", StringComparison.Ordinal) == 0);
            }
        }

        /// <summary>
        /// Clone
        /// </summary>
        public object Clone()
        {
            return MemberwiseClone();
        }
    }
}
