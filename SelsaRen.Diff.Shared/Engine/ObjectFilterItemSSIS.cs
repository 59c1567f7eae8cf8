/*
 * A single entry in the object filter: a checked flag, a display name, an optional icon, an
 * optional list of child entries and an optional filter condition string. Its role as a status
 * filter is fixed at construction from the name, and it writes itself to and reads itself from an
 * ObjectFilter XML element.
 */
using System;
using System.Drawing;
using System.Xml;
using SelsaRen.Diff.Shared.Engine.Helper;
using System.Text;
using System.Collections.Generic;

namespace SelsaRen.Diff.Shared.Engine
{
    internal class ObjectFilterItemSSIS
    {
        private bool m_check;
        private string m_name;
        private readonly Image m_image;
        private List<ObjectFilterItemSSIS> items;

        /// <summary>
        /// Leaves the name null and the item unchecked, with none of the four status flags set.
        /// </summary>
        public ObjectFilterItemSSIS()
        {
            m_check = false;
            IsStatusFilterItem = true;
            IsStatusEqualFilterItem = false;
            IsStatusNotEqualFilterItem = false;
            IsStatusMissingFilterItem = false;
            IsStatusAddedFilterItem = false;
        }

        public ObjectFilterItemSSIS(bool check, string name, Image image)
        {
            m_check = check;
            m_name = name;
            m_image = image;
            IsStatusFilterItem = true;
            IsStatusEqualFilterItem = false;
            IsStatusNotEqualFilterItem = false;
            IsStatusMissingFilterItem = false;
            IsStatusAddedFilterItem = false;
            // Compared ignoring case, so "equal" also sets IsStatusEqualFilterItem; a name such as
            // "Elements" sets none of them. The flags are not derived again when Name changes
            // later.
            if (String.Compare(m_name, "Different", StringComparison.OrdinalIgnoreCase) == 0)
            {
                IsStatusNotEqualFilterItem = true;
            }
            else if (String.Compare(m_name, "Equal", StringComparison.OrdinalIgnoreCase) == 0)
            {
                IsStatusEqualFilterItem = true;
            }
            else if (String.Compare(m_name, "Missing", StringComparison.OrdinalIgnoreCase) == 0)
            {
                IsStatusMissingFilterItem = true;
            }
            else if (String.Compare(m_name, "Added", StringComparison.OrdinalIgnoreCase) == 0)
            {
                IsStatusAddedFilterItem = true;
            }
        }

        public List<ObjectFilterItemSSIS> Items
        {
            get
            {
                return items;
            }
            set
            {
                items = value;
            }
        }

        public bool Check
        {
            get
            {
                return m_check;
            }
            set
            {
                m_check = value;
            }
        }

        public string Name
        {
            get
            {
                return m_name;
            }
            set
            {
                m_name = value;
            }
        }

        /// <summary>
        /// The same constant for every item.
        /// </summary>
        public string Category
        {
            get
            {
                return "All";
            }
        }

        /// <summary>
        /// Set to true by both constructors, whatever the name.
        /// </summary>
        public bool IsStatusFilterItem { get; set; }

        public bool IsStatusEqualFilterItem { get; set; }

        public bool IsStatusNotEqualFilterItem { get; set; }

        public bool IsStatusMissingFilterItem { get; set; }

        public bool IsStatusAddedFilterItem { get; set; }

        public Image Image
        {
            get
            {
                return m_image;
            }
        }

        public string FilterCondition { get; set; }

        /// <summary>
        /// The getter XML-encodes the condition, and the setter stores the value unchanged. FromXml
        /// passes InnerText, which the XML parser has already decoded, so Export followed by Import
        /// gives back the same condition.
        /// </summary>
        public string FilterConditionAsXML
        {
            get
            {
                return (XmlHelper.XmlEncode(FilterCondition));
            }
            set
            {
                FilterCondition = value;
            }
        }

        public string AsXml
        {
            get
            {
                StringBuilder builder = new StringBuilder();
                // Example: Check true and Name "Equal" give <ObjectFilter Checked="1"
                // Type="Equal">. Only the condition is encoded; Name is written as it is.
                builder.AppendFormat("\t<ObjectFilter Checked=\"{0}\" Type=\"{1}\">\r\n", (Check ? "1" : "0"), Name);
                builder.AppendFormat("\t\t<FilterCondition>{0}</FilterCondition>\r\n", FilterConditionAsXML);
                builder.Append("\r\n\t</ObjectFilter>\r\n");
                return (builder.ToString());
            }
        }

        /// <summary>
        /// A missing Checked attribute keeps the current flag, and only the exact value "1" checks
        /// the item, so "true" unchecks it. A missing FilterCondition keeps the current condition.
        /// Type is not read here; the caller picks the item.
        /// </summary>
        public void FromXml(XmlNode node)
        {
            if (node.Attributes["Checked"] != null)
                m_check = String.Compare(node.Attributes["Checked"].Value, "1", StringComparison.Ordinal) == 0;

            XmlNode filterNode = node.SelectSingleNode("FilterCondition");
            if (filterNode != null)
                FilterConditionAsXML = filterNode.InnerText;
        }
    }
}
