using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Runtime.CompilerServices;
using System.Text;

namespace SelsaRen.Common.Scripting
{
    public abstract partial class SqlObject
    {
        #region nested types

        /// <summary>
        /// How a differential snapshot marks an object.
        /// </summary>
        public enum ObjectState
        {
            /// <summary>Unchanged.</summary>
            Normal = 0,
            /// <summary>Only in the source.</summary>
            InSourceOnly,
            /// <summary>In both.</summary>
            InBoth,
            /// <summary>Added since the base snapshot.</summary>
            Added,
            /// <summary>Changed since the base snapshot.</summary>
            Modified,
        }

        #endregion

        #region fields

        /// <summary>
        /// The kind of the object; set by the constructors of the kinds.
        /// </summary>
        protected internal SqlObjClass objectClass;

        private readonly SortedDictionary<string, object> m_values = new SortedDictionary<string, object>(StringComparer.Ordinal);
        private readonly SortedDictionary<string, SubObjectsCollection> m_collections = new SortedDictionary<string, SubObjectsCollection>(StringComparer.Ordinal);
        private IScriptFormatProvider m_formater;
        private string m_key;

        #endregion

        #region values

        /// <summary>
        /// Reads a value of the object; the default of the type when it was never set.
        /// </summary>
        protected T Get<T>(T defaultValue = default(T), [CallerMemberName] string name = null)
        {
            object value;
            return m_values.TryGetValue(name, out value) && value is T ? (T)value : defaultValue;
        }

        /// <summary>
        /// Sets a value of the object.
        /// </summary>
        protected void Set<T>(T value, [CallerMemberName] string name = null)
        {
            if (value == null)
            {
                m_values.Remove(name);
            }
            else
            {
                m_values[name] = value;
            }
        }

        /// <summary>
        /// The sub-object collection of the name, made on first use.
        /// </summary>
        protected ColumnsCollection Coll([CallerMemberName] string name = null)
        {
            SubObjectsCollection c;
            if (!m_collections.TryGetValue(name, out c))
            {
                c = new ColumnsCollection(this);
                m_collections[name] = c;
            }
            return c as ColumnsCollection;
        }

        /// <summary>
        /// The sub-object collection of the name, for readers that fill it by name.
        /// </summary>
        internal SubObjectsCollection CollectionFor(string name)
        {
            if (name == "Bodies" && this is SqlCommentedObject module)
            {
                return module.Bodies;
            }
            return Coll(name);
        }

        /// <summary>
        /// Called before a snapshot writes the object's values, for values kept elsewhere.
        /// </summary>
        protected internal virtual void BeforeSnapshot()
        {
        }

        /// <summary>
        /// Every value that was set, by name (what a snapshot holds of the object).
        /// </summary>
        public IDictionary<string, object> Values
        {
            get { return m_values; }
        }

        /// <summary>
        /// Every sub-object collection, by name.
        /// </summary>
        public IDictionary<string, SubObjectsCollection> Collections
        {
            get { return m_collections; }
        }

        #endregion

        #region identity

        /// <summary>The object's name.</summary>
        public virtual string Name { get { return Get<string>(string.Empty); } set { Set(value); } }

        /// <summary>The owner (schema) of the object; empty for objects without one.</summary>
        public virtual string Owner { get { return Get<string>(string.Empty); } set { Set(value); } }

        /// <summary>The owner used in scripts when owners are mapped; the owner when not set.</summary>
        public virtual string MappedOwner { get { return Get<string>() ?? Owner; } set { Set(value); } }

        /// <summary>The object's id in its database.</summary>
        public virtual int Id { get { return Get<int>(); } set { Set(value); } }

        /// <summary>The kind of the object.</summary>
        public virtual SqlObjClass ObjectClass
        {
            get { return objectClass; }
        }

        /// <summary>The display name of the kind ("Table", "View" ...).</summary>
        public virtual string ObjectClassName
        {
            get { return SqlObjClassNames.DisplayName(ObjectClass); }
        }

        /// <summary>The word of the kind in CREATE and DROP statements.</summary>
        protected virtual string SqlKeyword
        {
            get { return ObjectClassName.ToUpperInvariant(); }
        }

        /// <summary>The key the object is found by in its collection ("Class.owner.name").</summary>
        public virtual string Key
        {
            get { return m_key ?? (m_key = BuildKey()); }
        }

        /// <summary>
        /// Builds the key from the kind, owner and name.
        /// </summary>
        protected virtual string BuildKey()
        {
            return SqlObjClassNames.KeyName(ObjectClass) + "." + Owner + "." + Name;
        }

        /// <summary>
        /// Builds the key anew after the name or owner changed.
        /// </summary>
        public void RebuildKey()
        {
            m_key = null;
            Catalog?.GetCollectionByObjectClass(ObjectClass)?.Rekey();
            foreach (SqlObjClass mixed in Scripting.MixedCollectionsOf(ObjectClass))
            {
                Catalog?.GetCollectionByObjectClass(mixed)?.Rekey();
            }
        }

        /// <summary>The quoted, owner-qualified name used in scripts.</summary>
        public virtual string QualifiedName
        {
            get { return Fmt.BuildQualifiedName(MappedOwner, Name); }
        }

        /// <summary>True for objects SQL Server itself ships.</summary>
        public virtual bool IsSystemObject { get { return Get<bool>(); } set { Set(value); } }

        /// <summary>The object's position in the script order.</summary>
        public long Order { get { return Get<long>(); } set { Set(value); } }

        /// <summary>The number (1-based) of the script file the object came from; 0 when not from a file.</summary>
        public int ScriptIndex { get { return Get<int>(); } set { Set(value); } }

        /// <summary>True when the object was matched with an object of the other catalog.</summary>
        public bool Matched { get; set; }

        /// <summary>The synchronization script a differential snapshot keeps for the object.</summary>
        public string SyncScript { get { return Get<string>(); } set { Set(value); } }

        /// <summary>True when the object belongs to a differential snapshot.</summary>
        public bool IsDifferential { get { return Get<bool>(); } set { Set(value); } }

        /// <summary>How a differential snapshot marks the object.</summary>
        public ObjectState ObjectsState { get { return Get<ObjectState>(); } set { Set(value); } }

        /// <summary>The catalog the object belongs to.</summary>
        public Scripting Catalog { get; set; }

        /// <summary>The description of the object's database.</summary>
        public DatabaseDescription Db
        {
            get { return Catalog != null ? Catalog.Description : DatabaseDescription.Empty; }
        }

        /// <summary>The format provider scripts are written with: the object's own, else its catalog's, else the default one.</summary>
        public virtual IScriptFormatProvider Formater
        {
            get { return OwnFormater ?? ScriptFormatProvider.Default; }
            set { m_formater = value; }
        }

        /// <summary>The object's own format provider, else its catalog's; null when it has neither.</summary>
        protected IScriptFormatProvider OwnFormater
        {
            get { return m_formater ?? Catalog?.FormatProvider; }
        }

        /// <summary>The format provider, a default one when none is set.</summary>
        protected IScriptFormatProvider Fmt
        {
            get { return Formater ?? ScriptFormatProvider.Default; }
        }

        /// <summary>The options of the format provider.</summary>
        protected IScriptingOptions Opt
        {
            get { return Fmt.Options ?? ScriptingOptions.Default; }
        }

        /// <summary>The compatibility level scripts are written for.</summary>
        protected ScriptCompatibilityLevel Level
        {
            get { return Opt.ScriptCompatibility; }
        }

        #endregion

        #region sub-objects

        /// <summary>The permissions on the object.</summary>
        public ColumnsCollection Permissions { get { return Coll(); } }

        /// <summary>The extended properties of the object.</summary>
        public ColumnsCollection ExProperties { get { return Coll(); } }

        /// <summary>
        /// Adds an extended property.
        /// </summary>
        public void AddExtendedProperty(SqlExProperty property)
        {
            ExProperties.Add(property);
        }

        #endregion

        #region scripting

        /// <summary>
        /// The CREATE statement of the object (without GO).
        /// </summary>
        public virtual string CreateStatement
        {
            get { return string.Format(CultureInfo.InvariantCulture, "CREATE {0} {1}", SqlKeyword, QualifiedName); }
        }

        /// <summary>
        /// The DROP statement of the object (without GO).
        /// </summary>
        public virtual string DropStatement
        {
            get { return string.Format(CultureInfo.InvariantCulture, "DROP {0} {1}", SqlKeyword, QualifiedName); }
        }

        /// <summary>
        /// The condition that is true when the object exists.
        /// </summary>
        public virtual string ExistsStatement
        {
            get
            {
                return string.Format(CultureInfo.InvariantCulture,
                    "EXISTS (SELECT 1 FROM sys.objects WHERE object_id = OBJECT_ID(N{0}))", Fmt.SqlQuoted(QualifiedName));
            }
        }

        /// <summary>
        /// Writes the CREATE script: the statement, GO, the permissions and extended properties.
        /// </summary>
        public virtual bool ScriptCreate(StreamWriter script)
        {
            string create = CreateStatement;
            if (string.IsNullOrEmpty(create))
            {
                return false;
            }
            WriteParserComment(script);
            script.Write(create.TrimEnd());
            script.Write(Fmt.Go);
            ScriptCreatePermissions(script);
            CreateExProperties(script);
            return true;
        }

        /// <summary>
        /// Writes the comment that tells the dependency parser which object the script belongs
        /// to (only top objects, and only when the options ask for it).
        /// </summary>
        protected void WriteParserComment(StreamWriter script)
        {
            if (!(this is SqlSubObject))
            {
                script.Write(Fmt.GetCommentForParser(this));
            }
        }

        /// <summary>
        /// Returns the CREATE script.
        /// </summary>
        public bool ScriptCreate(out string script)
        {
            return ScriptToString(ScriptCreate, out script);
        }

        /// <summary>
        /// Writes the DROP script.
        /// </summary>
        public virtual bool ScriptDrop(StreamWriter script)
        {
            string drop = DropStatement;
            if (string.IsNullOrEmpty(drop))
            {
                return false;
            }
            script.Write(drop);
            script.Write(Fmt.Go);
            return true;
        }

        /// <summary>
        /// Returns the DROP script.
        /// </summary>
        public bool ScriptDrop(out string script)
        {
            return ScriptToString(ScriptDrop, out script);
        }

        /// <summary>
        /// Runs a script writer into a string.
        /// </summary>
        protected static bool ScriptToString(Func<StreamWriter, bool> writer, out string script)
        {
            using (MemoryStream ms = new MemoryStream())
            {
                StreamWriter sw = new StreamWriter(ms, new UTF8Encoding(false));
                bool result = writer(sw);
                sw.Flush();
                ScriptFormatProvider.MemoryStreamToString(ms, out script);
                return result;
            }
        }

        /// <summary>
        /// Writes "IF EXISTS (...)" before a DROP, when the options ask for the check.
        /// </summary>
        public virtual void ScriptCheckBeforeDrop(StreamWriter script)
        {
            if (Opt.CheckObjectBeforeDrop)
            {
                script.Write("IF " + ExistsStatement + Fmt.Cr);
            }
        }

        /// <summary>
        /// Writes the GRANT / DENY statements of the object's permissions.
        /// </summary>
        public virtual void ScriptCreatePermissions(StreamWriter script)
        {
            if (Opt.IgnorePermissions)
            {
                return;
            }
            foreach (SqlPermission p in Permissions)
            {
                p.ScriptCreate(script);
            }
        }

        /// <summary>
        /// Writes the REVOKE statements of the object's permissions.
        /// </summary>
        public virtual void DropPermissions(StreamWriter script)
        {
            if (Opt.IgnorePermissions)
            {
                return;
            }
            foreach (SqlPermission p in Permissions)
            {
                p.ScriptDrop(script);
            }
        }

        /// <summary>
        /// Writes sp_addextendedproperty for each extended property.
        /// </summary>
        public virtual void CreateExProperties(StreamWriter script)
        {
            if (Opt.IgnoreExtendedProperties)
            {
                return;
            }
            foreach (SqlExProperty p in ExProperties)
            {
                p.ScriptCreate(script);
            }
        }

        /// <summary>
        /// Writes sp_dropextendedproperty for each extended property.
        /// </summary>
        public virtual void DropExProperties(StreamWriter script)
        {
            if (Opt.IgnoreExtendedProperties)
            {
                return;
            }
            foreach (SqlExProperty p in ExProperties)
            {
                p.ScriptDrop(script);
            }
        }

        /// <summary>
        /// The object's name for messages.
        /// </summary>
        public override string ToString()
        {
            return QualifiedName;
        }

        #endregion
    }
}

namespace SelsaRen.Common.Scripting
{
    public abstract partial class SqlObject
    {
        /// <summary>
        /// Writes the CREATE or the DROP script of each object of the collection.
        /// </summary>
        protected static void ScriptAll(SubObjectsCollection collection, StreamWriter script, bool create)
        {
            foreach (ISqlObject o in collection)
            {
                if (create)
                {
                    o.ScriptCreate(script);
                }
                else
                {
                    o.ScriptDrop(script);
                }
            }
        }
    }
}
