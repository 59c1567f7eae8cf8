using System;
using System.IO;
using System.Xml;
using System.Reflection;
using System.Xml.Serialization;
using System.Collections.Generic;
using System.Text;

namespace SelsaRen.Diff.Shared.Engine.Helper
{ 
    /// <summary>
    /// Helper class for XML operations.
    /// </summary>
    public class XmlHelper
    {
        #region Private methods
        /// <summary>
        /// Adds an attribute.
        /// </summary>
        /// <param name="doc">Xml document.</param>
        /// <param name="node">Xml node.</param>
        /// <param name="name">Attribute name.</param>
        /// <param name="value">Attribute value.</param>
        private static XmlAttribute AddAttribute(XmlDocument doc, XmlElement node, string name, string value)
        {
            XmlAttribute att = doc.CreateAttribute(name);
            att.Value = value;
            node.Attributes.SetNamedItem(att);
            return att;
        }

        /// <summary>
        /// Adds an element to the xml document.
        /// </summary>
        /// <param name="doc">Xml document.</param>
        /// <param name="node">Xml node.</param>
        /// <param name="name">Element name.</param>
        /// <param name="value">Element value.</param>
        /// <returns>An Xml element.</returns>
        private static XmlElement AddElement(XmlDocument doc, XmlElement node, string name, string value)
        {
            XmlElement element = doc.CreateElement(name);
            // Assigning InnerText escapes the text when the document is written.
            element.InnerText = (value ?? "").Trim();
            node.AppendChild(element);
            return element;
        }
        #endregion

        /// <summary>
        /// Escapes invalid xml characters in a given string.
        /// </summary>
        /// <param name="val">A string containing invalid xml characters.</param>
        /// <returns>Escaped string.</returns>
        internal static string XmlEncode(string val)
        {
            // Null becomes an empty string rather than throwing.
            string encoded = val;

            if (encoded == null)
                encoded = "";
            else
            {
                // The ampersand must be replaced first; otherwise the entities added by the later
                // replacements would have their own ampersands escaped.
                encoded = encoded.Replace("&", "&amp;");
                encoded = encoded.Replace("<", "&lt;");
                encoded = encoded.Replace(">", "&gt;");
                encoded = encoded.Replace("'", "&apos;");
                encoded = encoded.Replace("\"", "&quot;");
                string xmlString = string.Empty;
                for (int i = 0; i < encoded.Length; i++)
                {
                    char c = encoded[i];
                    // Tab, LF and CR are the only control characters allowed in XML 1.0 and are
                    // kept as is; so are both halves of a surrogate pair (a character outside the
                    // basic plane), while a lone half is written as a reference.
                    if (c == '\t' || c == '\n' || c == '\r')
                        xmlString += c;
                    else if (char.IsSurrogatePair(encoded, i) || i > 0 && char.IsSurrogatePair(encoded, i - 1))
                        xmlString += c;
                    else if (c < 0x20 || c > 0xD7FF && c < 0xE000 || c > 0xFFFD)
                        xmlString += string.Format("&#{0};", (int)c);
                    else
                        xmlString += c;
                }
                return xmlString;
            }

            return encoded;
        }
        /// <summary>
        /// Serializes a given object to the xml document.
        /// </summary>
        /// <param name="obj">An object instance.</param>
        /// <param name="doc">Xml document.</param>
        public static bool SerializeToXml(object obj, ref XmlDocument doc)
        {
            if (doc == null)
                doc = new XmlDocument();

            Type Obj = obj.GetType();
            XmlElement xeRoot = doc.CreateElement(Obj.Name);
            PropertyInfo[] properties = Obj.GetProperties();

            if (properties.Length != 0)
            {
                foreach (PropertyInfo property in properties)
                {
                    if (property.CanRead)
                    {
                        XmlElement propXmlElement = AddElement(doc, xeRoot, property.Name, property.GetValue(obj, null)?.ToString());
                        AddAttribute(doc, propXmlElement, "Type", property.PropertyType.Name);
                    }
                }
            }

            // AppendChild throws if the document already has a root element, so a reused document
            // must be empty.
            doc.AppendChild(xeRoot);
            return true;
        }

        /// <summary>
        /// Returns xml document as a string
        /// </summary>
        /// <param name="obj">Object to be serialized</param>
        /// <returns>Xml string</returns>
        public static string ObjectToXml(object obj)
        {
            XmlSerializer serializer = new XmlSerializer(obj.GetType());
            StringBuilder sb = new StringBuilder("");
            StringWriter sw = new StringWriter(sb);
            serializer.Serialize(sw, obj);
            // The text is read before Flush, which is harmless because StringWriter writes
            // straight into sb.
            string xml = sb.ToString();
            sw.Flush();
            sw.Close();
            return xml;
        }

        /// <summary>
        /// Deserializes xml document to object
        /// </summary>
        /// <param name="xml">Xml document</param>
        /// <param name="type">Object type</param>
        /// <returns>Object</returns>
        public static object ObjectFromXml(string xml, Type type)
        {
            XmlSerializer serializer = new XmlSerializer(type);
            using (TextReader reader = new StringReader(xml))
            {
                return serializer.Deserialize(reader);
            }
        }

        /// <summary>
        /// Copy XML element attributes from the source to the destination
        /// </summary>
        /// <param name="source">XML element with attributes</param>
        /// <param name="destination">XML element that requires attributes</param>
        public static void CopyAttributes(XmlElement source, XmlElement destination)
        {
            if (source.HasAttributes)
            {
                foreach (XmlAttribute attribute in source.Attributes)
                {
                    destination.SetAttribute(attribute.Name, attribute.Value);
                }
            }
        }

        /// <summary>
        /// Copy XML element value (innerxml or innertext), attributes
        /// </summary>
        /// <param name="source">XML element to copy</param>
        /// <param name="destination">XML element that requires copy</param>
        public static void CopyAttributesAndValue(XmlElement source, XmlElement destination)
        {
            CopyAttributes(source, destination);
            // Only leaf elements get their value copied here; CopyMapped copies children itself,
            // and copying InnerXml here as well would duplicate them.
            if (!source.HasChildNodes)
            {
                // An XmlElement always reports NodeType Element, so the default branch is the one
                // that runs.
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
        }

        /// <summary>
        /// Create new XML element with the same attributes and inner xml of the source
        /// </summary>
        /// <param name="xd">The xml document</param>
        /// <param name="source">The xml element that will be copied</param>
        /// <param name="destinationName">The new inner tag name</param>
        /// <returns>XML element that will be returned</returns>
        public static XmlElement GetCopyWithName(XmlDocument xd, XmlElement source, string destinationName)
        {
            XmlElement result = xd.CreateElement(destinationName);
            if (source.HasAttributes)
            {
                foreach (XmlAttribute item in source.Attributes)
                {
                    result.SetAttribute(item.Name, item.Value);
                }
            }
            // InnerXml is copied as is, so inner tags keep their names; only the top tag is
            // renamed.
            result.InnerXml = source.InnerXml;
            return result;
        }

        /// <summary>
        /// Internal DFS recursive rename topology
        /// </summary>
        /// <param name="x1">Old XML esement</param>
        /// <param name="doc2">New root XML elementr</param>
        /// <param name="x2">New XML element matching old XML element</param>
        /// <param name="map">Dictionary of elements names for rename, format OLDNAME-NEWNAME</param>
        private static void CopyMapped(XmlElement x1, XmlDocument doc2, XmlElement x2, Dictionary<string, string> map)
        {
            if (x1.HasChildNodes)
            {
                foreach (XmlNode child in x1.ChildNodes)
                {
                    string name;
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
                            XmlNode copy = doc2.CreateElement(name);
                            CopyAttributesAndValue(child as XmlElement, copy as XmlElement);
                            x2.AppendChild(copy);
                            CopyMapped(child as XmlElement, doc2, copy as XmlElement, map);
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Rename inner XML elements of xml string according to replacement rules
        /// for truncated output optimization
        /// </summary>
        /// <param name="xml">Input XML string to rename inner tags</param>
        /// <param name="names">Name replacement rules</param>
        /// <returns>Renamed XML element as string</returns>
        public static string RenameElements(string xml, string[][] names)
        {
            XmlDocument xd = new XmlDocument();
            xd.LoadXml(xml);
            return RenameElements(xd, names);
        }

        /// <summary>
        /// Rename inner XML elements of xml document according to replacement rules
        /// for truncated output optimization
        /// </summary>
        /// <param name="doc">Input XML document to rename inner tags</param>
        /// <param name="names">Name replacement rules</param>
        /// <returns>Renamed XML element as string</returns>
        public static string RenameElements(XmlDocument doc, string[][] names)
        {
            // Each rule is a pair {old, new}; later duplicates overwrite earlier ones, and a rule
            // shorter than two items throws.
            Dictionary<string, string> map = new Dictionary<string, string>();
            foreach (string[] item in names)
            {
                map[item[0]] = item[1];
            }

            XmlDocument result = new XmlDocument();
            string name;
            if (!map.TryGetValue(doc.DocumentElement.Name, out name))
                name = doc.DocumentElement.Name;
            XmlElement root = result.CreateElement(name);
            CopyAttributes(doc.DocumentElement, root);
            result.AppendChild(root);
            // Non-element children directly under the root are imported as they are.
            foreach (XmlNode node in doc.DocumentElement.ChildNodes)
            {
                XmlElement element = node as XmlElement;
                if (element == null)
                {
                    root.AppendChild(result.ImportNode(node, true));
                    continue;
                }
                if (!map.TryGetValue(element.Name, out name))
                    name = element.Name;
                if (name.Length == 0)
                    continue;
                XmlElement copy = result.CreateElement(name);
                CopyAttributesAndValue(element, copy);
                root.AppendChild(copy);
                CopyMapped(element, result, copy, map);
            }
            // Only the root element is returned, with no XML declaration.
            return result.DocumentElement.OuterXml;
        }

        /// <summary>
        /// Remove the header from XML
        /// </summary>
        /// <param name="xmlString">XML string to remove the header from</param>
        /// <returns>XML element without header</returns>
        public static string GetHeadlessXml(string xmlString)
        {
            XmlDocument xd = new XmlDocument();
            xd.LoadXml(xmlString);
            // OuterXml of the document element leaves out the declaration and anything outside the
            // root.
            return xd.DocumentElement.OuterXml;
        }

        /// <summary>
        /// Return formatted (indented) XmlElement as string
        /// </summary>
        /// <param name="xe">xml element to be String and formatted</param>
        /// <returns>Formatted XML element as string</returns>
        public static string GetFormattedXml(XmlElement xe)
        {
            using (var stringWriter = new StringWriter())
            {
                var xmlWriter = new XmlTextWriter(stringWriter);
                xmlWriter.Formatting = Formatting.Indented;
                xe.WriteTo(xmlWriter);
                // Closing the XmlTextWriter flushes it into stringWriter; reading stringWriter
                // before closing could return incomplete text.
                xmlWriter.Close();
                return stringWriter.ToString();
            }
        }

        /// <summary>
        /// Return formatted (indented) XmlDocument as string
        /// </summary>
        /// <param name="doc">xml document to be String and formatted</param>
        /// <returns>Formatted XML document as string</returns>
        public static string GetFormattedXml(XmlDocument doc)
        {
            using (var stringWriter = new StringWriter())
            {
                var xmlWriter = new XmlTextWriter(stringWriter);
                xmlWriter.Formatting = Formatting.Indented;
                doc.WriteTo(xmlWriter);
                xmlWriter.Close();
                return stringWriter.ToString();
                }
        }
    }
}
