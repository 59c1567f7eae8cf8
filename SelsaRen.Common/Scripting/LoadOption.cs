using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Xml;

namespace SelsaRen.Common.Scripting
{
    /// <summary>
    /// Which object kinds are loaded: one flag per kind.
    /// </summary>
    public partial class LoadOption
    {
        private readonly Dictionary<SqlObjClass, bool> m_flags = new Dictionary<SqlObjClass, bool>();
        private readonly bool m_default;

        /// <summary>
        /// Options where kinds without a flag are not loaded.
        /// </summary>
        public LoadOption() : this(false)
        {
        }

        /// <summary>
        /// Options where kinds without a flag are loaded as <paramref name="loadByDefault"/> says.
        /// </summary>
        public LoadOption(bool loadByDefault)
        {
            m_default = loadByDefault;
        }

        /// <summary>Adds a kind that is loaded.</summary>
        public virtual void Add(SqlObjClass objectClass)
        {
            m_flags[objectClass] = true;
        }

        /// <summary>Adds a kind with its flag.</summary>
        public virtual void Add(SqlObjClass objectClass, bool initialValue)
        {
            m_flags[objectClass] = initialValue;
        }

        /// <summary>Removes a kind's flag.</summary>
        public virtual void Remove(SqlObjClass objectClass)
        {
            m_flags.Remove(objectClass);
        }

        /// <summary>Removes every flag.</summary>
        public virtual void Clear()
        {
            m_flags.Clear();
        }

        /// <summary>True when the kind is loaded.</summary>
        public virtual bool this[SqlObjClass objectClass]
        {
            get
            {
                bool value;
                return m_flags.TryGetValue(objectClass, out value) ? value : m_default;
            }
            set { m_flags[objectClass] = value; }
        }

        /// <summary>Copies the flags into another option set.</summary>
        public virtual void CopyTo(LoadOption destination)
        {
            destination.Clear();
            foreach (KeyValuePair<SqlObjClass, bool> p in m_flags)
            {
                destination.Add(p.Key, p.Value);
            }
        }

        /// <summary>Copies the flags of another option set.</summary>
        public virtual void CopyFrom(LoadOption destination)
        {
            foreach (SqlObjClass c in Enum.GetValues(typeof(SqlObjClass)))
            {
                this[c] = destination[c];
            }
        }

        /// <summary>Loads every kind.</summary>
        public virtual void CheckAll()
        {
            foreach (SqlObjClass c in Enum.GetValues(typeof(SqlObjClass)))
            {
                this[c] = true;
            }
        }

        /// <summary>Loads no kind.</summary>
        public virtual void UncheckAll()
        {
            foreach (SqlObjClass c in Enum.GetValues(typeof(SqlObjClass)))
            {
                this[c] = false;
            }
        }

        /// <summary>The flags as XML: &lt;load&gt;&lt;class name="..." value="..."/&gt;...&lt;/load&gt;.</summary>
        public virtual string AsXml
        {
            get
            {
                StringBuilder sb = new StringBuilder("<load>");
                foreach (KeyValuePair<SqlObjClass, bool> p in m_flags)
                {
                    sb.AppendFormat(CultureInfo.InvariantCulture, "<class name=\"{0}\" value=\"{1}\"/>", p.Key, p.Value);
                }
                return sb.Append("</load>").ToString();
            }
            set
            {
                if (string.IsNullOrEmpty(value))
                {
                    return;
                }
                XmlDocument doc = new XmlDocument();
                doc.LoadXml(value);
                foreach (XmlElement e in doc.GetElementsByTagName("class"))
                {
                    SqlObjClass c;
                    if (Enum.TryParse(e.GetAttribute("name"), out c))
                    {
                        this[c] = bool.Parse(e.GetAttribute("value"));
                    }
                }
            }
        }
    }
}
