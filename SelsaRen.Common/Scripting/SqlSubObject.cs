using System;
using System.Globalization;

namespace SelsaRen.Common.Scripting
{
    public abstract partial class SqlSubObject
    {
        /// <summary>The object that holds this one.</summary>
        public ISqlObject Parent { get; set; }

        /// <summary>The parent as a scripted object.</summary>
        protected SqlObject ParentObject
        {
            get { return Parent as SqlObject; }
        }

        /// <summary>The owner of the parent.</summary>
        public override string Owner
        {
            get { return Parent != null ? Parent.Owner : base.Owner; }
            set { base.Owner = value; }
        }

        /// <summary>The format provider of the sub-object: its own, else its parent's.</summary>
        public override IScriptFormatProvider Formater
        {
            get { return OwnFormater ?? Parent?.Formater ?? ScriptFormatProvider.Default; }
            set { base.Formater = value; }
        }

        /// <summary>The quoted name of the sub-object.</summary>
        public override string QualifiedName
        {
            get { return Fmt.SquareQuoted(Name); }
        }

        /// <summary>The key: the parent's key, the kind and the name.</summary>
        public override string Key
        {
            get { return (Parent != null ? Parent.Key : string.Empty) + "/" + SqlObjClassNames.KeyName(ObjectClass) + "." + Name; }
        }

        /// <summary>The parent's qualified name.</summary>
        protected string ParentName
        {
            get { return Parent != null ? Parent.QualifiedName : string.Empty; }
        }

        /// <summary>
        /// True when the other sub-object is of the same kind and name (names compared as the options say).
        /// </summary>
        public virtual bool Matches(ISqlObject other)
        {
            return other != null && other.ObjectClass == ObjectClass && Fmt.CaseOptedEqualNames(other.Name, Name);
        }

        /// <summary>
        /// The condition that is true when the constraint exists.
        /// </summary>
        public override string ExistsStatement
        {
            get
            {
                return string.Format(CultureInfo.InvariantCulture,
                    "EXISTS (SELECT 1 FROM sys.objects WHERE name = N{0} AND parent_object_id = OBJECT_ID(N{1}))",
                    Fmt.SqlQuoted(Name), Fmt.SqlQuoted(ParentName));
            }
        }

        /// <summary>
        /// "IF EXISTS (...)" and a line break, written before the DROP of the sub-object.
        /// </summary>
        public virtual string CheckBeforeDropStatement
        {
            get { return "IF " + ExistsStatement + Fmt.Cr; }
        }

        /// <summary>
        /// The DROP of a constraint.
        /// </summary>
        public override string DropStatement
        {
            get { return string.Format(CultureInfo.InvariantCulture, "ALTER TABLE {0} DROP CONSTRAINT {1}", ParentName, QualifiedName); }
        }
    }
}
