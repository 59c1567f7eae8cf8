using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Xml;
using ICSharpCode.SharpZipLib.GZip;

namespace SelsaRen.Common.Scripting
{
    public partial class Scripting
    {
        #region snapshot

        /// <summary>
        /// Writes the whole catalog as XML to the stream: the database description, every object
        /// with its values and sub-objects, and the database's extended properties.
        /// </summary>
        public void CreateSnapshot2(Stream stream)
        {
            // No byte order mark. CloseOutput is false, so the caller's stream stays open after
            // the writer is disposed and CreateSnapshot3 can still read its MemoryStream.
            XmlWriterSettings settings = new XmlWriterSettings { Encoding = new UTF8Encoding(false), Indent = true, CloseOutput = false };
            using (XmlWriter w = XmlWriter.Create(stream, settings))
            {
                w.WriteStartDocument();
                w.WriteStartElement("snapshot");
                w.WriteAttributeString("version", "1");
                w.WriteStartElement("database");
                w.WriteAttributeString("dbname", Description.Name ?? string.Empty);
                w.WriteAttributeString("servername", Description.ServerName ?? string.Empty);
                // Invariant culture here matches the invariant int.Parse in LoadSnapshot.
                w.WriteAttributeString("dbversion", Description.Version.ToString(CultureInfo.InvariantCulture));
                w.WriteAttributeString("serverversion", Description.ServerVersion.ToString(CultureInfo.InvariantCulture));
                w.WriteAttributeString("collation", Description.Collation ?? string.Empty);
                // LoadSnapshot treats any value other than "0" as case-insensitive, and that
                // includes a missing attribute.
                w.WriteAttributeString("caseinsensitive", Description.IsCaseInsensitive ? "1" : "0");
                foreach (ISqlObject o in m_objects)
                {
                    WriteObject(w, (SqlObject)o);
                }
                // Database-level extended properties get their own element after all objects.
                // LoadSnapshot reads them into m_exProperties, not through AddObject.
                w.WriteStartElement("exproperties");
                foreach (ISqlObject o in m_exProperties)
                {
                    WriteObject(w, (SqlObject)o);
                }
                w.WriteEndElement();
                w.WriteEndElement();
                w.WriteEndElement();
                w.WriteEndDocument();
            }
            // This runs after the writer is disposed, so everything the writer buffered has
            // already reached the stream.
            stream.Flush();
        }

        /// <summary>
        /// Writes the catalog to a snapshot file: a 1000 character header, the SHA-1 of the XML
        /// (as UTF-16) and the gzipped XML in Base64, the form the snapshot reader expects.
        /// </summary>
        public void CreateSnapshot3(string fileName)
        {
            byte[] xml;
            using (MemoryStream ms = new MemoryStream())
            {
                CreateSnapshot2(ms);
                xml = ms.ToArray();
            }
            // The XML is turned back into text once, and both the hash and the payload below are
            // built from that text.
            string text = new UTF8Encoding(false).GetString(xml);
            string hash;
            using (SHA1 sha = SHA1.Create())
            {
                // The hash covers the UTF-16 bytes of the text, while the zipped payload holds its
                // UTF-8 bytes. A reader has to unzip, decode, re-encode as UTF-16 and then hash to
                // match, so changing either encoding breaks the check.
                hash = Convert.ToBase64String(sha.ComputeHash(Encoding.Unicode.GetBytes(text)));
            }
            byte[] zipped;
            using (MemoryStream ms = new MemoryStream())
            {
                using (GZipOutputStream gz = new GZipOutputStream(ms))
                {
                    // Disposing the gzip stream leaves ms open; ms is closed by its own using.
                    gz.IsStreamOwner = false;
                    byte[] utf8 = Encoding.UTF8.GetBytes(text);
                    gz.Write(utf8, 0, utf8.Length);
                    // Writes the remaining compressed data and the gzip trailer before ms is read.
                    gz.Finish();
                }
                zipped = ms.ToArray();
            }
            using (StreamWriter writer = new StreamWriter(fileName))
            {
                string header = "SelsaRen Diff snapshot\r\n" + (Description.Name ?? string.Empty) + "\r\n";
                // For the name "Sales" the header is 31 characters, so 969 spaces are added.
                // PadRight never shortens, so a header longer than 1000 characters is written
                // whole.
                writer.Write(header.PadRight(1000));
                writer.Write("\r\nHASH:");
                writer.Write(hash);
                writer.Write("\r\n");
                writer.Write(Convert.ToBase64String(zipped));
            }
        }

        /// <summary>
        /// Empties the catalog and loads it from a snapshot's XML.
        /// </summary>
        public void LoadSnapshot(Stream stream)
        {
            // The catalog is emptied before parsing, so a load that throws leaves it empty or only
            // partly filled.
            ClearObjects();
            m_source = null;
            // With no resolver, DTDs and external entities named in the file are not fetched.
            XmlDocument doc = new XmlDocument { XmlResolver = null };
            try
            {
                doc.Load(stream);
            }
            catch (XmlException ex)
            {
                // XML errors surface as FormatException, the same type the parse failures below
                // throw.
                throw new FormatException(ex.Message, ex);
            }
            XmlElement db = doc.DocumentElement?["database"];
            if (db == null)
            {
                throw new FormatException("The snapshot has no database element.");
            }
            Description.Name = db.GetAttribute("dbname");
            Description.ServerName = db.GetAttribute("servername");
            // A missing attribute reads as an empty string, and int.Parse then throws
            // FormatException.
            Description.Version = int.Parse(db.GetAttribute("dbversion"), CultureInfo.InvariantCulture);
            Description.ServerVersion = int.Parse(db.GetAttribute("serverversion"), CultureInfo.InvariantCulture);
            Description.Collation = db.GetAttribute("collation");
            Description.IsCaseInsensitive = db.GetAttribute("caseinsensitive") != "0";
            foreach (XmlNode n in db.ChildNodes)
            {
                XmlElement e = n as XmlElement;
                if (e == null)
                {
                    continue;
                }
                if (e.Name == "object")
                {
                    AddObject(ReadObject(e));
                }
                else if (e.Name == "exproperties")
                {
                    foreach (XmlElement p in e.GetElementsByTagName("object"))
                    {
                        m_exProperties.Add(ReadObject(p));
                    }
                }
            }
        }

        private static void WriteObject(XmlWriter w, SqlObject o)
        {
            // Called on every object, sub-objects included, before its values and collections are
            // read.
            o.BeforeSnapshot();
            w.WriteStartElement("object");
            // ReadObject looks this name up only in the assembly that holds Scripting, so a type
            // from another assembly cannot be loaded back.
            w.WriteAttributeString("type", o.GetType().FullName);
            w.WriteAttributeString("class", ((long)o.ObjectClass).ToString(CultureInfo.InvariantCulture));
            foreach (KeyValuePair<string, object> v in o.Values)
            {
                w.WriteStartElement("value");
                w.WriteAttributeString("name", v.Key);
                object value = v.Value;
                if (value is byte[] bytes)
                {
                    w.WriteAttributeString("type", "binary");
                    w.WriteString(Convert.ToBase64String(bytes));
                }
                else if (value is Enum)
                {
                    w.WriteAttributeString("type", value.GetType().FullName);
                    // An enum is stored as its Int64 number together with the enum's full type
                    // name, and ReadValue restores it with Enum.ToObject.
                    w.WriteString(Convert.ToInt64(value, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture));
                }
                else
                {
                    // This is the TypeCode name, such as "Int32" or "String". ReadValue reads back
                    // only the codes it lists, so a new value type needs a case there too.
                    w.WriteAttributeString("type", Type.GetTypeCode(value.GetType()).ToString());
                    // DateTime uses the round-trip "o" format and is read back with RoundtripKind,
                    // so its Kind is kept.
                    w.WriteString(value is DateTime d ? d.ToString("o", CultureInfo.InvariantCulture) : Convert.ToString(value, CultureInfo.InvariantCulture));
                }
                w.WriteEndElement();
            }
            foreach (KeyValuePair<string, SubObjectsCollection> c in o.Collections)
            {
                // An empty collection writes no element at all.
                if (c.Value.Count == 0)
                {
                    continue;
                }
                w.WriteStartElement("collection");
                w.WriteAttributeString("name", c.Key);
                foreach (ISqlObject sub in c.Value)
                {
                    WriteObject(w, (SqlObject)sub);
                }
                w.WriteEndElement();
            }
            w.WriteEndElement();
        }

        private static SqlObject ReadObject(XmlElement e)
        {
            // Only types from this assembly that derive from SqlObject are created; any other name
            // ends the load with FormatException.
            Type t = typeof(Scripting).Assembly.GetType(e.GetAttribute("type"), false);
            if (t == null || !typeof(SqlObject).IsAssignableFrom(t))
            {
                throw new FormatException("Unknown object type " + e.GetAttribute("type") + " in the snapshot.");
            }
            // The type needs a public parameterless constructor.
            SqlObject o = (SqlObject)Activator.CreateInstance(t);
            o.objectClass = (SqlObjClass)long.Parse(e.GetAttribute("class"), CultureInfo.InvariantCulture);
            foreach (XmlNode n in e.ChildNodes)
            {
                XmlElement c = n as XmlElement;
                if (c == null)
                {
                    continue;
                }
                if (c.Name == "value")
                {
                    // When a value name repeats, the later value overwrites the earlier one.
                    o.Values[c.GetAttribute("name")] = ReadValue(c.GetAttribute("type"), c.InnerText);
                }
                else if (c.Name == "collection")
                {
                    string name = c.GetAttribute("name");
                    SubObjectsCollection coll = o.CollectionFor(name);
                    foreach (XmlNode sn in c.ChildNodes)
                    {
                        // Elements other than "object" inside a collection are ignored.
                        if (sn is XmlElement se && se.Name == "object")
                        {
                            coll.Add(ReadObject(se));
                        }
                    }
                }
            }
            return o;
        }

        private static object ReadValue(string type, string text)
        {
            switch (type)
            {
                case "binary":
                    return Convert.FromBase64String(text);
                case "String":
                    return text;
                case "Boolean":
                    return bool.Parse(text);
                case "Int32":
                    return int.Parse(text, CultureInfo.InvariantCulture);
                case "Byte":
                    return byte.Parse(text, CultureInfo.InvariantCulture);
                case "Int64":
                    return long.Parse(text, CultureInfo.InvariantCulture);
                case "Double":
                    return double.Parse(text, CultureInfo.InvariantCulture);
                case "Decimal":
                    return decimal.Parse(text, CultureInfo.InvariantCulture);
                case "DateTime":
                    return DateTime.Parse(text, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind);
                default:
                    // Enum types are looked up first in this assembly, then through Type.GetType.
                    Type et = typeof(Scripting).Assembly.GetType(type, false) ?? Type.GetType(type, false);
                    if (et != null && et.IsEnum)
                    {
                        return Enum.ToObject(et, long.Parse(text, CultureInfo.InvariantCulture));
                    }
                    throw new FormatException("Unknown value type " + type + " in the snapshot.");
            }
        }

        #endregion
    }
}
