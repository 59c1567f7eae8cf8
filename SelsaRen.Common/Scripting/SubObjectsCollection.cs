using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace SelsaRen.Common.Scripting
{
    /// <summary>
    /// The sub-objects of an object (columns, indexes, keys, permissions ...), in order and by key.
    /// </summary>
    public partial class SubObjectsCollection : ObjectsCollection
    {
        /// <summary>
        /// A collection of the sub-objects of <paramref name="owner"/>.
        /// </summary>
        public SubObjectsCollection(ISqlObject owner)
        {
            Owner = owner;
        }

        /// <summary>
        /// A collection without owner.
        /// </summary>
        public SubObjectsCollection()
        {
        }

        /// <summary>The object the sub-objects belong to.</summary>
        public ISqlObject Owner { get; private set; }

        /// <summary>
        /// Adds a sub-object and makes the owner its parent.
        /// </summary>
        public override void Add(ISqlObject obj)
        {
            ISqlSubObject sub = obj as ISqlSubObject;
            if (sub != null && Owner != null && sub.Parent == null)
            {
                sub.Parent = Owner;
            }
            base.Add(obj);
        }

        /// <summary>
        /// The names of the sub-objects, comma separated, in order.
        /// </summary>
        public string NamesList
        {
            get { return string.Join(",", Items.Select(o => o.Name)); }
        }

        /// <summary>
        /// The names of the sub-objects as a column list: quoted, with DESC where the column is descending.
        /// </summary>
        public string ColList
        {
            get
            {
                return string.Join(", ", Items.Select(o =>
                {
                    ISqlIndexColumn ic = o as ISqlIndexColumn;
                    string n = ScriptFormatProvider.Default.SquareQuoted(o.Name);
                    return ic != null && ic.IsDescending ? n + " DESC" : n;
                }));
            }
        }
    }

    /// <summary>
    /// The columns of a table, view or table type.
    /// </summary>
    public partial class ColumnsCollection : SubObjectsCollection
    {
        /// <summary>
        /// A column collection of <paramref name="owner"/>.
        /// </summary>
        public ColumnsCollection(ISqlObject owner) : base(owner)
        {
        }

        /// <summary>
        /// A column collection without owner.
        /// </summary>
        public ColumnsCollection()
        {
        }

        /// <summary>The column at the position.</summary>
        public new IColumn this[int index]
        {
            get { return (IColumn)base[index]; }
        }

        /// <summary>The column of the key, or null.</summary>
        public new IColumn this[string key]
        {
            get { return base[key] as IColumn; }
        }

        /// <summary>
        /// The column of the name (compared without case), or null.
        /// </summary>
        public SqlColumn ByName(string name)
        {
            foreach (ISqlObject o in Items)
            {
                if (string.Equals(o.Name, name, StringComparison.OrdinalIgnoreCase))
                {
                    return o as SqlColumn;
                }
            }
            return null;
        }
    }
}
