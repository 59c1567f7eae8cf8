using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;

namespace SelsaRen.Common.SsisLoader.Loaders
{
    /// <summary>
    /// Reads a package's XML (.dtsx, any format version) into the package model.
    /// </summary>
    /// <remarks>
    /// Every XML element becomes an element of the model: its attributes, its DTS:Property
    /// children and the "property" items of its "properties" list become its properties, and the
    /// text of an element without children its "Value". A child with no attributes whose children
    /// all have one name (DTS:Executables, components, ...) is a collection of those children;
    /// any other child is a one-item collection; a child with neither attributes nor children is a
    /// property (left out when it is empty). The package's own collections take the names of the
    /// <see cref="PackageFilter"/>. Elements of a collection are paired by name when each has a
    /// distinct one, else by position.
    /// </remarks>
    internal class DtsxPackageLoader
    {
        /// <summary>
        /// The property that holds where the package was loaded from.
        /// </summary>
        public const string PackageLocationProperty = "PackageLocation";

        private static readonly Dictionary<string, string> CollectionNames = new Dictionary<string, string>
        {
            { "Executables", "Executables" }, { "Executable", "Executables" },
            { "ConnectionManagers", "ConnectionManager" }, { "ConnectionManager", "ConnectionManager" },
            { "Variables", "Variables" }, { "Variable", "Variables" },
            { "PrecedenceConstraints", "PrecedenceConstraint" }, { "PrecedenceConstraint", "PrecedenceConstraint" },
            { "EventHandlers", "EventInfo" }, { "EventHandler", "EventInfo" }, { "EventInfos", "EventInfo" }, { "EventInfo", "EventInfo" },
            { "LogProviders", "LogProvider" }, { "LogProvider", "LogProvider" },
            { "LoggingOptions", "LogEntryInfos" },
            { "Configurations", "Configurations" }, { "Configuration", "Configurations" },
            { "PackageParameters", "Parameters" }, { "PackageParameter", "Parameters" },
            { "ExtendedProperties", "ExtendedProperties" }, { "ExtendedProperty", "ExtendedProperties" }
        };

        private static readonly Dictionary<string, string> PropertyNames = new Dictionary<string, string>
        {
            { "ObjectName", NamedElement.NameProperty }, { "name", NamedElement.NameProperty }, { "DTSID", PackageVersion.IdProperty }
        };

        private readonly PackageFilter m_filter;
        private readonly bool m_needFullLoading;
        private readonly bool m_loadSystemVariables;

        /// <summary>
        /// Creates the loader. Collections the filter ignores are left out; without full loading
        /// only the package's own properties are read; system variables are read when asked.
        /// </summary>
        public DtsxPackageLoader(PackageFilter filter, bool needFullLoading, bool loadSystemVariables)
        {
            m_filter = filter;
            m_needFullLoading = needFullLoading;
            m_loadSystemVariables = loadSystemVariables;
        }

        /// <summary>
        /// Reads the package XML; <paramref name="packagePath"/> is kept as its PackageLocation.
        /// </summary>
        public PackageVersion Load(Stream stream, string packagePath)
        {
            XmlDocument document = new XmlDocument();
            document.XmlResolver = null;
            document.Load(stream);

            XmlElement root = document.DocumentElement;
            if (root == null || root.LocalName != "Executable")
            {
                throw new XmlException(string.Format("'{0}' is not an SSIS package: its root element is not DTS:Executable.", packagePath));
            }

            PackageVersion version = new PackageVersion();
            ReadProperties(root, version.Properties);
            version.Properties[PackageLocationProperty] = new Property(PackageLocationProperty, packagePath);
            if (m_needFullLoading)
            {
                ReadChildren(root, version, true);
            }

            return version;
        }

        /// <summary>
        /// Reads the element's attributes, DTS:Property children and text into properties.
        /// </summary>
        private static void ReadProperties(XmlElement node, PropertyHashTable properties)
        {
            foreach (XmlAttribute attribute in node.Attributes)
            {
                if (attribute.Prefix != "xmlns" && attribute.Name != "xmlns" && attribute.Prefix != "xml")
                {
                    AddProperty(properties, attribute.LocalName, attribute.Value);
                }
            }

            List<XmlElement> children = GetChildElements(node);
            foreach (XmlElement element in children)
            {
                if (IsPropertyElement(element))
                {
                    AddProperty(properties, GetPropertyName(element), element.InnerText);
                }
            }

            if (children.Count == 0 && node.InnerText.Length > 0)
            {
                AddProperty(properties, "Value", node.InnerText);
            }
        }

        /// <summary>
        /// Reads the child elements of the node into the element's collections.
        /// </summary>
        private void ReadChildren(XmlElement node, Element element, bool isPackage)
        {
            Dictionary<string, List<Element>> collections = new Dictionary<string, List<Element>>();
            foreach (XmlNode childNode in node.ChildNodes)
            {
                XmlElement child = childNode as XmlElement;
                if (child == null || IsPropertyElement(child))
                {
                    continue;
                }

                List<XmlElement> children = GetChildElements(child);
                if (child.LocalName == "properties" && children.Count > 0 && children.TrueForAll(IsPropertyElement))
                {
                    foreach (XmlElement item in children)
                    {
                        AddProperty(element.Properties, GetPropertyName(item), item.InnerText);
                    }

                    continue;
                }

                string collectionName = GetCollectionName(child.LocalName, isPackage);
                if (m_filter != null && m_filter.IsIgnored(collectionName))
                {
                    continue;
                }

                if (!child.HasAttributes && children.Count == 0)
                {
                    // An empty list (e.g. <DTS:Executables />) holds nothing to compare.
                    if (child.InnerText.Length > 0)
                    {
                        AddProperty(element.Properties, child.LocalName, child.InnerText);
                    }

                    continue;
                }

                List<XmlElement> items = GetItems(child, children);
                List<Element> collection;
                if (!collections.TryGetValue(collectionName, out collection))
                {
                    collection = new List<Element>();
                    collections.Add(collectionName, collection);
                }

                foreach (XmlElement item in items ?? new List<XmlElement> { child })
                {
                    if (m_loadSystemVariables || !IsSystemVariable(item))
                    {
                        collection.Add(ReadElement(item, collectionName));
                    }
                }
            }

            foreach (KeyValuePair<string, List<Element>> collection in collections)
            {
                ElementCollection elements = new ElementCollection(HaveDistinctNames(collection.Value) ? new[] { NamedElement.NameProperty } : new string[0]);
                elements.AddRange(collection.Value);
                element.Elements[collection.Key] = elements;
            }
        }

        private Element ReadElement(XmlElement node, string collectionName)
        {
            PropertyHashTable properties = new PropertyHashTable();
            ReadProperties(node, properties);

            Element element = properties.ContainsKey(NamedElement.NameProperty)
                ? new NamedElement(node.LocalName, collectionName)
                : new Element(node.LocalName, collectionName);
            foreach (KeyValuePair<string, Property> property in properties)
            {
                element.Properties[property.Key] = property.Value;
            }

            ReadChildren(node, element, false);
            return element;
        }

        /// <summary>
        /// The children of a list element (no attributes, children of one name that are not
        /// properties); null for any other element.
        /// </summary>
        private static List<XmlElement> GetItems(XmlElement node, List<XmlElement> children)
        {
            if (node.HasAttributes || children.Count == 0)
            {
                return null;
            }

            foreach (XmlElement item in children)
            {
                if (item.LocalName != children[0].LocalName || IsPropertyElement(item))
                {
                    return null;
                }
            }

            return children;
        }

        private static List<XmlElement> GetChildElements(XmlElement node)
        {
            List<XmlElement> children = new List<XmlElement>();
            foreach (XmlNode child in node.ChildNodes)
            {
                XmlElement element = child as XmlElement;
                if (element != null)
                {
                    children.Add(element);
                }
            }

            return children;
        }

        private static string GetCollectionName(string localName, bool isPackage)
        {
            if (localName == "DesignTimeProperties" || localName == "PackageVariables" || localName == "PackageVariable")
            {
                return isPackage ? "ControlFlowDiagrams" : "DataFlowDiagrams";
            }

            string name;
            return CollectionNames.TryGetValue(localName, out name) ? name : localName;
        }

        /// <summary>
        /// A DTS:Property element or an item of a "properties" list: a named value.
        /// </summary>
        private static bool IsPropertyElement(XmlElement node)
        {
            return (node.LocalName == "Property" || node.LocalName == "property") && GetPropertyName(node).Length > 0;
        }

        private static string GetPropertyName(XmlElement node)
        {
            foreach (XmlAttribute attribute in node.Attributes)
            {
                if (attribute.LocalName == "Name" || attribute.LocalName == "name")
                {
                    return attribute.Value;
                }
            }

            return string.Empty;
        }

        private static void AddProperty(PropertyHashTable properties, string name, string value)
        {
            string mapped;
            if (PropertyNames.TryGetValue(name, out mapped))
            {
                name = mapped;
            }

            properties[name] = new Property(name, value);
        }

        /// <summary>
        /// A variable of the System namespace, whether the namespace is an attribute or a
        /// DTS:Property.
        /// </summary>
        private static bool IsSystemVariable(XmlElement node)
        {
            if (node.LocalName != "Variable")
            {
                return false;
            }

            PropertyHashTable properties = new PropertyHashTable();
            ReadProperties(node, properties);
            Property ns;
            return properties.TryGetValue("Namespace", out ns) && string.Equals(ns.Value as string, "System", StringComparison.Ordinal);
        }

        private static bool HaveDistinctNames(List<Element> elements)
        {
            HashSet<string> names = new HashSet<string>();
            foreach (Element element in elements)
            {
                NamedElement named = element as NamedElement;
                if (named == null || named.Name == null || !names.Add(named.Name))
                {
                    return false;
                }
            }

            return elements.Count > 0;
        }
    }
}
