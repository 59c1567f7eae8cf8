using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using SelsaRen.Common.Scripting;

namespace SelsaRen.Common.SC
{
    /// <summary>
    /// The layout of a script folder: for each object class, where its scripts are and how their
    /// files are named. In XML (the options file, a folder mapping file) each item is an element
    /// with the attributes Type, WriteToSubfolder, FileName, Extension, Folder and IsIncluded, as
    /// the project file keeps them.
    /// </summary>
    public class DbTypeToFileNameMap : IXmlSerializable
    {
        #region fields

        private const string ItemElement = "Item";

        private readonly List<DbTypeToFileNameMapItem> m_items = new List<DbTypeToFileNameMapItem>();

        #endregion

        #region properties

        /// <summary>The items, in the order they were added.</summary>
        public ReadOnlyCollection<DbTypeToFileNameMapItem> Items
        {
            get { return m_items.AsReadOnly(); }
        }

        /// <summary>The items (the same as <see cref="Items"/>).</summary>
        public ReadOnlyCollection<DbTypeToFileNameMapItem> Map
        {
            get { return Items; }
        }

        /// <summary>The item of the object class, or null.</summary>
        public DbTypeToFileNameMapItem this[SqlObjClass type]
        {
            get { return m_items.Find(item => item.Type == type); }
        }

        /// <summary>The item of the object class named (any of its names, case ignored), or null.</summary>
        public DbTypeToFileNameMapItem this[string typeName]
        {
            get
            {
                SqlObjClass type;
                if (string.IsNullOrEmpty(typeName) || !Enum.TryParse(typeName, true, out type))
                {
                    return null;
                }
                return this[type];
            }
        }

        #endregion

        #region methods

        /// <summary>
        /// Adds the item of an object class.
        /// </summary>
        public void Add(DbTypeToFileNameMapItem item)
        {
            if (item == null)
            {
                throw new ArgumentNullException("item");
            }
            m_items.Add(item);
        }

        /// <summary>
        /// Takes the settings of every item of <paramref name="map"/>; the items of classes this
        /// map lacks are added as copies. Nothing changes for a null map.
        /// </summary>
        public void InitFrom(DbTypeToFileNameMap map)
        {
            if (map == null || ReferenceEquals(map, this))
            {
                return;
            }
            foreach (DbTypeToFileNameMapItem item in map.m_items)
            {
                DbTypeToFileNameMapItem own = this[item.Type];
                if (own == null)
                {
                    own = new DbTypeToFileNameMapItem(item.Type, item.Folder);
                    m_items.Add(own);
                }
                own.CopyFrom(item);
            }
        }

        /// <summary>
        /// Puts every item back to the values it was created with.
        /// </summary>
        public void Reset()
        {
            foreach (DbTypeToFileNameMapItem item in m_items)
            {
                item.Reset();
            }
        }

        /// <summary>
        /// Takes the settings of the items in an XML file (a folder mapping file, an options or
        /// project file): every element with a Type attribute.
        /// </summary>
        public void ImportFromFile(string path)
        {
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.Load(path);
            foreach (XmlElement element in doc.SelectNodes("//*[@Type]"))
            {
                ReadItem(element);
            }
        }

        private void ReadItem(XmlElement element)
        {
            string typeName = element.GetAttribute("Type");
            DbTypeToFileNameMapItem item = this[typeName];
            if (item == null)
            {
                SqlObjClass type;
                if (string.IsNullOrEmpty(typeName) || !Enum.TryParse(typeName, true, out type))
                {
                    return;
                }
                item = new DbTypeToFileNameMapItem(type, typeName);
                m_items.Add(item);
            }
            if (element.HasAttribute("WriteToSubfolder"))
            {
                item.WriteToSubfolder = element.GetAttribute("WriteToSubfolder") == "1";
            }
            if (element.HasAttribute("FileName"))
            {
                item.FileName = element.GetAttribute("FileName");
            }
            if (element.HasAttribute("Extension"))
            {
                item.Extension = element.GetAttribute("Extension");
            }
            if (element.HasAttribute("Folder"))
            {
                item.Folder = element.GetAttribute("Folder");
            }
            if (element.HasAttribute("IsIncluded"))
            {
                item.IsIncluded = element.GetAttribute("IsIncluded") == "1";
            }
        }

        #endregion

        #region IXmlSerializable members

        /// <summary>No schema.</summary>
        public XmlSchema GetSchema()
        {
            return null;
        }

        /// <summary>
        /// Reads the items of the element the reader is on, and moves past it.
        /// </summary>
        public void ReadXml(XmlReader reader)
        {
            XmlElement element = new XmlDocument().ReadNode(reader) as XmlElement;
            if (element == null)
            {
                return;
            }
            foreach (XmlNode node in element.ChildNodes)
            {
                XmlElement child = node as XmlElement;
                if (child != null)
                {
                    ReadItem(child);
                }
            }
        }

        /// <summary>
        /// Writes one Item element per item.
        /// </summary>
        public void WriteXml(XmlWriter writer)
        {
            foreach (DbTypeToFileNameMapItem item in m_items)
            {
                writer.WriteStartElement(ItemElement);
                writer.WriteAttributeString("Type", SqlObjClassNames.KeyName(item.Type));
                writer.WriteAttributeString("WriteToSubfolder", item.WriteToSubfolder ? "1" : "0");
                writer.WriteAttributeString("FileName", item.FileName ?? string.Empty);
                writer.WriteAttributeString("Extension", item.Extension ?? string.Empty);
                writer.WriteAttributeString("Folder", item.Folder ?? string.Empty);
                writer.WriteAttributeString("IsIncluded", item.IsIncluded ? "1" : "0");
                writer.WriteEndElement();
            }
        }

        #endregion
    }
}
