using System;
using System.Collections;
using System.Collections.Generic;

namespace SelsaRen.Common.Scripting
{
    /// <summary>
    /// A collection of SQL objects kept in load order and found by key (the object's
    /// <see cref="ISqlObject.Key"/>, compared without case).
    /// </summary>
    public partial class ObjectsCollection : IObjectsCollection
    {
        private readonly List<ISqlObject> m_list = new List<ISqlObject>();
        private readonly Dictionary<string, ISqlObject> m_byKey = new Dictionary<string, ISqlObject>(StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// The number of objects.
        /// </summary>
        public int Count
        {
            get { return m_list.Count; }
        }

        /// <summary>
        /// The object at the position.
        /// </summary>
        public ISqlObject this[int index]
        {
            get { return m_list[index]; }
        }

        /// <summary>
        /// The object of the key, or null.
        /// </summary>
        public ISqlObject this[string key]
        {
            get
            {
                ISqlObject obj;
                return key != null && m_byKey.TryGetValue(key, out obj) ? obj : null;
            }
        }

        /// <summary>
        /// The object of a key as <see cref="AsIDictionary"/> gives them (the number of a body), or null.
        /// </summary>
        public ISqlObject this[object key]
        {
            get { return key == null ? null : AsIDictionary[key] as ISqlObject; }
        }

        /// <summary>
        /// True when an object has the key as <see cref="AsIDictionary"/> gives them.
        /// </summary>
        public bool Contains(object key)
        {
            return key != null && AsIDictionary.Contains(key);
        }

        /// <summary>
        /// Adds an object; an object of the same key is replaced.
        /// </summary>
        public virtual void Add(ISqlObject obj)
        {
            ISqlObject old = this[obj.Key];
            if (old != null)
            {
                m_list[m_list.IndexOf(old)] = obj;
            }
            else
            {
                m_list.Add(obj);
            }
            m_byKey[obj.Key] = obj;
        }

        /// <summary>
        /// Removes an object.
        /// </summary>
        public virtual void Remove(ISqlObject obj)
        {
            if (m_list.Remove(obj))
            {
                m_byKey.Remove(obj.Key);
            }
        }

        /// <summary>
        /// Removes the object of the key.
        /// </summary>
        public void Remove(string key)
        {
            ISqlObject obj = this[key];
            if (obj != null)
            {
                Remove(obj);
            }
        }

        /// <summary>
        /// Removes every object.
        /// </summary>
        public virtual void Clear()
        {
            m_list.Clear();
            m_byKey.Clear();
        }

        /// <summary>
        /// True when an object of the key is held.
        /// </summary>
        public bool Contains(string key)
        {
            return key != null && m_byKey.ContainsKey(key);
        }

        /// <summary>
        /// The keys of the objects after a change of names (renames keep their old key otherwise).
        /// </summary>
        public void Rekey()
        {
            m_byKey.Clear();
            foreach (ISqlObject o in m_list)
            {
                m_byKey[o.Key] = o;
            }
        }

        /// <summary>
        /// The objects as a list.
        /// </summary>
        public IList<ISqlObject> Items
        {
            get { return m_list; }
        }

        /// <summary>
        /// The objects by key.
        /// </summary>
        public virtual IDictionary AsIDictionary
        {
            get
            {
                Hashtable h = new Hashtable(StringComparer.OrdinalIgnoreCase);
                foreach (ISqlObject o in Items)
                {
                    h[o.Key] = o;
                }
                return h;
            }
        }

        /// <summary>
        /// Copies the objects into an array.
        /// </summary>
        public void CopyTo(Array array, int index)
        {
            ((ICollection)m_list).CopyTo(array, index);
        }

        /// <summary>
        /// False: the collection is not synchronized.
        /// </summary>
        public bool IsSynchronized
        {
            get { return false; }
        }

        /// <summary>
        /// The object to lock on.
        /// </summary>
        public object SyncRoot
        {
            get { return this; }
        }

        /// <summary>
        /// Enumerates the objects in load order.
        /// </summary>
        public IEnumerator GetEnumerator()
        {
            return m_list.GetEnumerator();
        }
    }
}
