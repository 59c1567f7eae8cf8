using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Reflection;
using System.Xml;
using System.Xml.Serialization;

namespace SelsaRen.Diff.Engine.Helper
{
    /// <summary>
    /// Helper funcitons for xml handling
    /// </summary>
    public class XmlHelper
    {
        /// <summary>
        /// Adds an attribute to xml element
        /// </summary>
        /// <param name="doc"> Xml document </param>
        /// <param name="node"> Xml element </param>
        /// <param name="name">Attribute name</param>
        /// <param name="value">Attribute value</param>
        /// <returns></returns>
        private static XmlAttribute AddAttribute(XmlDocument doc, XmlElement node, string name, string value)
        {
            XmlAttribute attr = doc.CreateAttribute(name);
            attr.Value = value;
            node.Attributes.SetNamedItem(attr);
            return attr;
        }

        /// <summary>
        /// Adds an element to the specified root xml element
        /// </summary>
        /// <param name="doc"> Xml document </param>
        /// <param name="node"> Xml element</param>
        /// <param name="name"> Name of new xml node</param>
        /// <param name="value">Node value</param>
        /// <returns></returns>
        private static XmlElement AddElement(XmlDocument doc, XmlElement node, string name, string value)
        {
            XmlElement element = doc.CreateElement(name);
            element.InnerText = (value ?? "").Trim();
            node.AppendChild(element);
            return element;
        }

        /// <summary>
        /// Escapes the five XML markup characters and writes any character outside the XML 1.0
        /// allowed ranges as a numeric character reference; null gives an empty string.
        /// </summary>
        internal static string XmlEncode(string val)
        {
            string ret = val;

            if (val == null)
            {
                ret = "";
            }
            else
            {
                ret = ret.Replace("&", "&amp;");
                ret = ret.Replace("<", "&lt;");
                ret = ret.Replace(">", "&gt;");
                ret = ret.Replace("'", "&apos;");
                ret = ret.Replace("\"", "&quot;");

                string attrib = string.Empty;

                for (int i = 0; i < ret.Length; i++)
                {
                    char c = ret[i];
                    // Tab, LF and CR are the only control characters XML 1.0 allows, so they pass
                    // through unchanged; so do both halves of a surrogate pair (a character outside
                    // the basic plane), while a lone half is written as a reference.
                    if (c == 9 || c == 10 || c == 13)
                        attrib += c.ToString();
                    else if (char.IsSurrogatePair(ret, i) || i > 0 && char.IsSurrogatePair(ret, i - 1))
                        attrib += c.ToString();
                    else if (32 <= c && c <= 0xD7FF)
                        attrib += c.ToString();
                    else if (0xE000 <= c && c <= 0xFFFD)
                        attrib += c.ToString();
                    else
                        attrib += string.Format("&#{0};", (int)c);
                }

                return attrib;
            }

            return ret;
        }

        /// <summary>
        /// Transforms an object to an xml element (without serialization)
        /// </summary>
        /// <param name="obj"> Object to transform </param>
        /// <param name="doc"> Result element </param>
        /// <returns>Indication of success of transformation</returns>
        public static bool SerializeToXml(object obj, ref XmlDocument doc)
        {
            // A null document is replaced by a new one, which the caller receives through the ref
            // parameter.
            if (doc == null)
            {
                doc = new XmlDocument();
            }

            Type myType = obj.GetType();

            XmlElement root = doc.CreateElement(myType.Name);

            PropertyInfo[] propertyInfo = myType.GetProperties();

            if (propertyInfo.Length == 0)
            {
                // The root is appended in both branches; a document that already has a root
                // element will reject a second one.
                doc.AppendChild(root);
                return true;
            }
            else
            {
                foreach (PropertyInfo pinfo in propertyInfo)
                {
                    if (pinfo.CanRead)
                    {
                        // A property whose value is null is written as an empty element.
                        XmlElement member = AddElement(doc, root, pinfo.Name, pinfo.GetValue(obj, null)?.ToString());
                        AddAttribute(doc, member, "Type", pinfo.PropertyType.Name);
                    }
                }

                doc.AppendChild(root);
                return true;
            }
        }

        /// <summary>
        /// Object to xml.
        /// </summary>
        /// <param name="obj">The obj.</param>
        /// <returns></returns>
        public static string ObjectToXml(object obj)
        {
            XmlSerializer serializer = new XmlSerializer(obj.GetType());
            StringBuilder stream = new StringBuilder("");
            StringWriter writer = new StringWriter(stream);

            serializer.Serialize(writer, obj);
            // The text is read before the writer is closed; StringWriter writes straight into the
            // builder, so nothing is lost.
            string ret = stream.ToString();

            writer.Flush();
            writer.Close();
            return ret;
        }

        /// <summary>
        /// Transform a xml text to an object (using serialization)
        /// </summary>
        /// <param name="xml"> Xml text to be transformed </param>
        /// <param name="type">Type of object in xml</param>
        /// <returns></returns>
        public static object ObjectFromXml(string xml, Type type)
        {
            XmlSerializer serializer = new XmlSerializer(type);

            StringReader reader = new StringReader(xml);
            return serializer.Deserialize(reader);
        }

        /// <summary>
        /// Copies all the attributes from source to destination.
        /// </summary>
        /// <param name="source"> Source xml element </param>
        /// <param name="destination">Destination xml element</param>
        public static void CopyAttributes(XmlElement source, XmlElement destination)
        {
            if (source.HasAttributes)
            {
                foreach (XmlAttribute attr in source.Attributes)
                {
                    destination.SetAttribute(attr.Name, attr.Value);
                }
            }
        }

        /// <summary>
        /// Copies all the attributes and value from source to destination.
        /// </summary>
        /// <param name="source"> Source xml element </param>
        /// <param name="destination">Destination xml element</param>
        public static void CopyAttributesAndValue(XmlElement source, XmlElement destination)
        {
            CopyAttributes(source, destination);

            // The value is copied only for elements without children; for a childless element this
            // copies its inner XML, and CopyMapped rebuilds child nodes separately.
            if (!source.HasChildNodes)
                switch (source.NodeType)
                {
                    case XmlNodeType.Text:
                        destination.InnerText = source.InnerText;
                        break;
                    default:
                        destination.InnerXml = source.InnerXml;
                        break;
                }
        }

        /// <summary>
        /// Gets a copy of source element with different specified element name
        /// </summary>
        /// <param name="xd"> Xml document </param>
        /// <param name="source">Source element</param>
        /// <param name="destinationName">Destination name for copied element</param>
        public static XmlElement GetCopyWithName(XmlDocument xd, XmlElement source, string destinationName)
        {
            XmlElement destination;
            destination = xd.CreateElement(destinationName);
            if (source.HasAttributes)
                foreach (XmlAttribute attr in source.Attributes)
                {
                    destination.SetAttribute(attr.Name, attr.Value);
                }
            destination.InnerXml = source.InnerXml;
            return destination;
        }

        /// <summary>
        /// Copy mapped.
        /// </summary>
        /// <param name="x1">The x1.</param>
        /// <param name="doc2">The doc2.</param>
        /// <param name="x2">The x2.</param>
        /// <param name="map">The map.</param>
        private static void CopyMapped(XmlElement x1, XmlDocument doc2, XmlElement x2, Dictionary<string, string> map)
        {
            if (x1.HasChildNodes)
            {
                foreach (XmlNode child in x1.ChildNodes)
                {
                    string name;

                    // Names missing from the map keep their original name.
                    if (!map.TryGetValue(child.Name, out name))
                        name = child.Name;

                    switch (child.NodeType)
                    {
                        // Text nodes are recreated as text; elements are copied with mapped names and
                        // other node types are imported as they are.
                        case XmlNodeType.Text:
                            x2.AppendChild(doc2.CreateTextNode(child.InnerText));
                            break;
                        default:
                            if (!(child is XmlElement))
                            {
                                x2.AppendChild(doc2.ImportNode(child, true));
                                break;
                            }
                            // An element mapped to an empty name no longer exists and is left out.
                            if (name.Length == 0)
                                break;
                            XmlElement node = doc2.CreateElement(name);
                            CopyAttributesAndValue(child as XmlElement, node);
                            x2.AppendChild(node);
                            CopyMapped(child as XmlElement, doc2, node, map);
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Renames the elements.
        /// </summary>
        /// <param name="xml">The XML.</param>
        /// <param name="names">The names.</param>
        /// <returns></returns>
        public static string RenameElements(string xml, string[][] names)
        {
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(xml);
            return RenameElements(doc, names);
        }

        /// <summary>
        /// Renames the elements.
        /// </summary>
        /// <param name="doc">The doc.</param>
        /// <param name="names">The names.</param>
        /// <returns></returns>
        public static string RenameElements(XmlDocument doc, string[][] names)
        {
            Dictionary<string, string> nameMapping = new Dictionary<string, string>();

            foreach (string[] kvp in names)
            {
                // A repeated source name is not an error; the last mapping given wins.
                nameMapping[kvp[0]] = kvp[1];
            }

            XmlDocument newDoc = new XmlDocument();

            string name;

            // The root element is renamed through the same mapping as its descendants.
            if (!nameMapping.TryGetValue(doc.DocumentElement.Name, out name))
                name = doc.DocumentElement.Name;

            XmlElement rootElement = newDoc.CreateElement(name);
            CopyAttributes(doc.DocumentElement, rootElement);
            newDoc.AppendChild(rootElement);

            // Non-element children directly under the root are imported as they are.
            foreach (XmlNode node in doc.DocumentElement.ChildNodes)
            {
                XmlElement child = node as XmlElement;
                if (child == null)
                {
                    rootElement.AppendChild(newDoc.ImportNode(node, true));
                    continue;
                }
                string childName;

                if (!nameMapping.TryGetValue(child.Name, out childName))
                    childName = child.Name;
                if (childName.Length == 0)
                    continue;

                XmlElement element = newDoc.CreateElement(childName);
                CopyAttributesAndValue(child, element);
                rootElement.AppendChild(element);
                CopyMapped(child, newDoc, element, nameMapping);
            }

            // Only the root's outer XML is returned, so the XML declaration is dropped.
            return newDoc.DocumentElement.OuterXml;
        }

        /// <summary>
        /// Gets the headless XML.
        /// </summary>
        /// <param name="xmlString">The XML string.</param>
        /// <returns></returns>
        public static string GetHeadlessXml(string xmlString)
        {
            XmlDocument xDoc = new XmlDocument();
            xDoc.LoadXml(xmlString);
            // Returns the root element without the XML declaration or any other prolog nodes.
            return xDoc.DocumentElement.OuterXml;
        }

        /// <summary>
        /// Gets the formatted XML.
        /// </summary>
        /// <param name="xe">The XE.</param>
        /// <returns></returns>
        public static string GetFormattedXml(XmlElement xe)
        {
            using (StringWriter sw = new StringWriter())
            {
                XmlTextWriter xtw = new XmlTextWriter(sw);
                xtw.Formatting = Formatting.Indented;
                xe.WriteTo(xtw);
                xtw.Close();

                return sw.ToString();
            }
        }
        
        /// <summary>
        /// Gets the formatted XML.
        /// </summary>
        /// <param name="doc">The doc.</param>
        /// <returns></returns>
        public static string GetFormattedXml(XmlDocument doc)
        {
            using (StringWriter sw = new StringWriter())
            {
                XmlTextWriter xtw = new XmlTextWriter(sw);
                xtw.Formatting = Formatting.Indented;
                doc.WriteTo(xtw);
                xtw.Close();

                return sw.ToString();
            }
        }
    }
}
