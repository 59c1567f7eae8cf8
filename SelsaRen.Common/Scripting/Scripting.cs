using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Microsoft.Data.SqlClient;

namespace SelsaRen.Common.Scripting
{
    /// <summary>
    /// Where a catalog's objects come from: a live database, a folder of scripts, a backup.
    /// </summary>
    public interface IMetadataSource
    {
        /// <summary>The description of the database the source reads.</summary>
        DatabaseDescription Description { get; }

        /// <summary>
        /// Adds the objects of the source to the catalog; only the kinds of
        /// <paramref name="onlyClass"/> when it is not <see cref="SqlObjClass.None"/>.
        /// </summary>
        void Load(Scripting catalog, SqlObjClass onlyClass);
    }

    public partial interface IScripting
    {
        /// <summary>The object of the kind, owner and name, or null.</summary>
        ISqlObject GetObject(SqlObjClass objectClass, string owner, string name, bool ignoreCase);
        /// <summary>The object of the kind and name (any owner), or null.</summary>
        ISqlObject GetObject(SqlObjClass objectClass, string name, bool ignoreCase);
        /// <summary>The object of the kind and id, or null.</summary>
        ISqlObject GetObject(SqlObjClass objectClass, int id);
        /// <summary>The CREATE script of the object of the kind, owner and name.</summary>
        bool Script(SqlObjClass objectClass, string owner, string name, out string ddl);
        /// <summary>Every top object.</summary>
        ObjectsCollection Objects { get; }
        /// <summary>The description of the database.</summary>
        DatabaseDescription Description { get; }
        /// <summary>The format provider.</summary>
        IScriptFormatProvider FormatProvider { get; set; }
    }

    /// <summary>
    /// The catalog of a database's objects: a collection per kind, loaded from a source (a live
    /// database, a script folder, a backup) or from a snapshot, and written to snapshots.
    /// </summary>
    public partial class Scripting : IScripting
    {
        #region fields

        /// <summary>The kinds the catalog keeps a collection of, in script order.</summary>
        private static readonly SqlObjClass[] s_kinds =
        {
            SqlObjClass.Schema, SqlObjClass.User, SqlObjClass.Role, SqlObjClass.ApplicationRole, SqlObjClass.Assembly,
            SqlObjClass.Type, SqlObjClass.XmlSchemaCollection, SqlObjClass.PartitionFunction, SqlObjClass.PartitionScheme,
            SqlObjClass.FullTextCatalog, SqlObjClass.FullTextStopList, SqlObjClass.SearchPropertyList, SqlObjClass.Default,
            SqlObjClass.Rule, SqlObjClass.Sequence, SqlObjClass.Table, SqlObjClass.View, SqlObjClass.Function,
            SqlObjClass.Procedure, SqlObjClass.Trigger, SqlObjClass.DdlTrigger, SqlObjClass.Synonym,
            SqlObjClass.MessageType, SqlObjClass.Contract, SqlObjClass.Queue, SqlObjClass.Service, SqlObjClass.Route,
            SqlObjClass.RemoteServiceBinding, SqlObjClass.EventNotification, SqlObjClass.Credential,
            SqlObjClass.DatabaseScopedCredential, SqlObjClass.ExternalDataSource, SqlObjClass.ExternalFileFormat,
            SqlObjClass.ExternalResourcePool, SqlObjClass.SecurityPolicy,
            // Stays empty: the comparison makes the database's properties of ExProperties.
            SqlObjClass.DatabaseProperties,
        };

        /// <summary>
        /// The further collections the objects of a kind go into besides the collection of their
        /// kind: the collection of the roles (MixedRoles) holds the application roles too, Roles
        /// holds the database roles alone, Triggers every trigger.
        /// </summary>
        private static readonly Dictionary<SqlObjClass, SqlObjClass[]> s_alsoIn = new Dictionary<SqlObjClass, SqlObjClass[]>
        {
            { SqlObjClass.Role, new[] { SqlObjClass.Roles } },
            { SqlObjClass.ApplicationRole, new[] { SqlObjClass.MixedRoles } },
            { SqlObjClass.Trigger, new[] { SqlObjClass.Triggers } },
            { SqlObjClass.DdlTrigger, new[] { SqlObjClass.Triggers } },
        };

        private readonly Dictionary<SqlObjClass, ObjectsCollection> m_collections = new Dictionary<SqlObjClass, ObjectsCollection>();
        private readonly ObjectsCollection m_objects = new ObjectsCollection();
        private readonly SubObjectsCollection m_exProperties = new SubObjectsCollection();
        private IScriptFormatProvider m_formatProvider = new ScriptFormatProvider();
        private IMetadataSource m_source;

        #endregion

        #region construction

        /// <summary>
        /// An empty catalog.
        /// </summary>
        public Scripting()
        {
            foreach (SqlObjClass k in s_kinds.Concat(s_alsoIn.Values.SelectMany(c => c)))
            {
                m_collections[k] = new ObjectsCollection();
            }
        }

        #endregion

        #region events

        /// <summary>Raised to ask whether the load was cancelled.</summary>
        public event OnCheckCancel OnCheckCancel;
        /// <summary>Raised when a load stage starts.</summary>
        public event OnInitProgress OnInitProgress;
        /// <summary>Raised when a load stage advances.</summary>
        public event OnIncrementProgress OnIncrementProgress;

        /// <summary>Raises <see cref="OnCheckCancel"/>.</summary>
        public void CheckCancel()
        {
            OnCheckCancel?.Invoke();
        }

        /// <summary>Raises <see cref="OnInitProgress"/>.</summary>
        public void InitProgress(string text, int step, int max)
        {
            OnInitProgress?.Invoke(text, step, max, false);
        }

        /// <summary>Raises <see cref="OnIncrementProgress"/>.</summary>
        public void IncrementProgress(string text)
        {
            OnIncrementProgress?.Invoke(text);
        }

        #endregion

        #region properties

        /// <summary>The description of the database.</summary>
        public DatabaseDescription Description { get; } = new DatabaseDescription();

        /// <summary>The format provider the objects script with.</summary>
        public IScriptFormatProvider FormatProvider
        {
            get { return m_formatProvider; }
            set { m_formatProvider = value ?? new ScriptFormatProvider(); }
        }

        /// <summary>Whether encrypted modules of SQL Server 2000 are decrypted (no decryption is done here).</summary>
        public bool UseDecry { get; set; }

        /// <summary>Whether encrypted modules of SQL Server 2005 and later are decrypted (no decryption is done here).</summary>
        public bool UseDecry2005 { get; set; }

        /// <summary>The source the catalog loads from.</summary>
        public IMetadataSource Source
        {
            get { return m_source; }
        }

        /// <summary>Every top object.</summary>
        public ObjectsCollection Objects
        {
            get { return m_objects; }
        }

        /// <summary>The extended properties of the database.</summary>
        public SubObjectsCollection ExProperties
        {
            get { return m_exProperties; }
        }

        /// <summary>The collections by kind.</summary>
        public IDictionary<SqlObjClass, ObjectsCollection> CollectionsByObjectClass
        {
            get { return m_collections; }
        }

        /// <summary>The collection of the kind (aliases of the kind give the same collection), or null.</summary>
        public ObjectsCollection GetCollectionByObjectClass(SqlObjClass objectClass)
        {
            ObjectsCollection c;
            return m_collections.TryGetValue(objectClass, out c) ? c : null;
        }

        private ObjectsCollection C(SqlObjClass k)
        {
            return m_collections[k];
        }

        /// <summary>The tables.</summary>
        public ObjectsCollection Tables { get { return C(SqlObjClass.Table); } }
        /// <summary>The views.</summary>
        public ObjectsCollection Views { get { return C(SqlObjClass.View); } }
        /// <summary>The procedures.</summary>
        public ObjectsCollection Procedures { get { return C(SqlObjClass.Procedure); } }
        /// <summary>The functions.</summary>
        public ObjectsCollection Functions { get { return C(SqlObjClass.Function); } }
        /// <summary>The DML triggers.</summary>
        public ObjectsCollection Triggers { get { return C(SqlObjClass.Trigger); } }
        /// <summary>The bound defaults.</summary>
        public ObjectsCollection Defaults { get { return C(SqlObjClass.Default); } }
        /// <summary>The rules.</summary>
        public ObjectsCollection Rules { get { return C(SqlObjClass.Rule); } }
        /// <summary>The users.</summary>
        public ObjectsCollection Users { get { return C(SqlObjClass.User); } }
        /// <summary>The roles.</summary>
        public ObjectsCollection Roles { get { return C(SqlObjClass.Role); } }
        /// <summary>The application roles.</summary>
        public ObjectsCollection ApplicationRoles { get { return C(SqlObjClass.ApplicationRole); } }
        /// <summary>The user defined types.</summary>
        public ObjectsCollection Types { get { return C(SqlObjClass.Type); } }
        /// <summary>The schemas.</summary>
        public ObjectsCollection Schemas { get { return C(SqlObjClass.Schema); } }
        /// <summary>The synonyms.</summary>
        public ObjectsCollection Synonyms { get { return C(SqlObjClass.Synonym); } }
        /// <summary>The assemblies.</summary>
        public ObjectsCollection Assemblies { get { return C(SqlObjClass.Assembly); } }
        /// <summary>The XML schema collections.</summary>
        public ObjectsCollection XmlSchemaCollections { get { return C(SqlObjClass.XmlSchemaCollection); } }
        /// <summary>The full-text catalogs.</summary>
        public ObjectsCollection FulltextCatalogs { get { return C(SqlObjClass.FullTextCatalog); } }
        /// <summary>The DDL triggers.</summary>
        public ObjectsCollection DdlTriggers { get { return C(SqlObjClass.DdlTrigger); } }
        /// <summary>The queues.</summary>
        public ObjectsCollection Queues { get { return C(SqlObjClass.Queue); } }
        /// <summary>The services.</summary>
        public ObjectsCollection Services { get { return C(SqlObjClass.Service); } }
        /// <summary>The routes.</summary>
        public ObjectsCollection Routes { get { return C(SqlObjClass.Route); } }
        /// <summary>The message types.</summary>
        public ObjectsCollection MessageTypes { get { return C(SqlObjClass.MessageType); } }
        /// <summary>The contracts.</summary>
        public ObjectsCollection Contracts { get { return C(SqlObjClass.Contract); } }
        /// <summary>The sequences.</summary>
        public ObjectsCollection Sequences { get { return C(SqlObjClass.Sequence); } }
        /// <summary>The external data sources.</summary>
        public ObjectsCollection ExternalDataSources { get { return C(SqlObjClass.ExternalDataSource); } }
        /// <summary>The external resource pools.</summary>
        public ObjectsCollection ExternalResourcePools { get { return C(SqlObjClass.ExternalResourcePool); } }

        #endregion

        #region loading

        /// <summary>
        /// Sets a live database as the source.
        /// </summary>
        public void Init(SqlConnection connection)
        {
            Init(new SqlMetadataSource(connection));
        }

        /// <summary>
        /// Sets the source the catalog loads from.
        /// </summary>
        public void Init(IMetadataSource source)
        {
            m_source = source;
        }

        /// <summary>
        /// Empties the catalog and loads it from its source; false when it has none.
        /// </summary>
        public bool Reload()
        {
            ClearObjects();
            if (m_source == null)
            {
                return false;
            }
            Description.CopyFrom(m_source.Description);
            InitProgress("Loading " + Description.Name, 0, s_kinds.Length);
            m_source.Load(this, SqlObjClass.None);
            return true;
        }

        /// <summary>
        /// Reloads the catalog; true when it has a source.
        /// </summary>
        public bool ReloadObjectsList()
        {
            return Reload();
        }

        /// <summary>
        /// Reloads the objects of one kind (of each kind of a collection of several); true when it
        /// has a source.
        /// </summary>
        public bool ReloadObjectsList(SqlObjClass objectClass)
        {
            ObjectsCollection c = GetCollectionByObjectClass(objectClass);
            if (m_source == null || c == null)
            {
                return false;
            }
            foreach (ISqlObject o in c.Items.ToList())
            {
                RemoveObject((SqlObject)o);
            }
            foreach (SqlObjClass kind in new[] { objectClass }.Concat(s_alsoIn.Where(a => a.Value.Contains(objectClass)).Select(a => a.Key)))
            {
                m_source.Load(this, kind);
            }
            return true;
        }

        /// <summary>
        /// Empties the catalog and forgets its source.
        /// </summary>
        public void Free()
        {
            ClearObjects();
            m_source = null;
        }

        private void ClearObjects()
        {
            foreach (ObjectsCollection c in m_collections.Values)
            {
                c.Clear();
            }
            m_objects.Clear();
            m_exProperties.Clear();
        }

        /// <summary>
        /// Adds an object to the catalog: to the collection of its kind and to <see cref="Objects"/>.
        /// </summary>
        public void AddObject(SqlObject obj)
        {
            obj.Catalog = this;
            ObjectsCollection c = GetCollectionByObjectClass(obj.ObjectClass);
            if (c == null)
            {
                c = new ObjectsCollection();
                m_collections[obj.ObjectClass] = c;
            }
            c.Add(obj);
            foreach (SqlObjClass mixed in MixedCollectionsOf(obj.ObjectClass))
            {
                m_collections[mixed].Add(obj);
            }
            m_objects.Add(obj);
        }

        /// <summary>The further collections that hold the objects of the kind.</summary>
        internal static IEnumerable<SqlObjClass> MixedCollectionsOf(SqlObjClass objectClass)
        {
            SqlObjClass[] further;
            return s_alsoIn.TryGetValue(objectClass, out further) ? further : new SqlObjClass[0];
        }

        /// <summary>
        /// Removes an object from the catalog.
        /// </summary>
        public void RemoveObject(SqlObject obj)
        {
            GetCollectionByObjectClass(obj.ObjectClass)?.Remove(obj);
            foreach (SqlObjClass mixed in MixedCollectionsOf(obj.ObjectClass))
            {
                m_collections[mixed].Remove(obj);
            }
            m_objects.Remove(obj);
        }

        #endregion

        #region finding

        /// <summary>The object of the kind, owner and name, or null.</summary>
        public ISqlObject GetObject(SqlObjClass objectClass, string owner, string name, bool ignoreCase)
        {
            ObjectsCollection c = GetCollectionByObjectClass(objectClass);
            if (c == null || name == null)
            {
                return null;
            }
            ISqlObject exact = c[SqlObjClassNames.KeyName(objectClass) + "." + (owner ?? string.Empty) + "." + name];
            if (exact != null && (ignoreCase || (exact.Name == name && exact.Owner == (owner ?? string.Empty))))
            {
                return exact;
            }
            StringComparison cmp = ignoreCase ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal;
            return c.Items.FirstOrDefault(o => string.Equals(o.Name, name, cmp) && string.Equals(o.Owner, owner ?? string.Empty, cmp));
        }

        /// <summary>The object of the kind, owner and name (case as the options say), or null.</summary>
        public ISqlObject GetObject(SqlObjClass objectClass, string owner, string name)
        {
            return GetObject(objectClass, owner, name, FormatProvider.Options.IgnoreCaseInNames);
        }

        /// <summary>The object of the kind and name (any owner), or null.</summary>
        public ISqlObject GetObject(SqlObjClass objectClass, string name, bool ignoreCase)
        {
            ObjectsCollection c = GetCollectionByObjectClass(objectClass);
            StringComparison cmp = ignoreCase ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal;
            return c?.Items.FirstOrDefault(o => string.Equals(o.Name, name, cmp));
        }

        /// <summary>The object of the kind and id, or null.</summary>
        public ISqlObject GetObject(SqlObjClass objectClass, int id)
        {
            ObjectsCollection c = GetCollectionByObjectClass(objectClass);
            return c?.Items.FirstOrDefault(o => ((SqlObject)o).Id == id);
        }

        /// <summary>The CREATE script of the object of the kind, owner and name; false when there is none.</summary>
        public bool Script(SqlObjClass objectClass, string owner, string name, out string ddl)
        {
            ISqlObject o = GetObject(objectClass, owner, name, true);
            if (o == null)
            {
                ddl = string.Empty;
                return false;
            }
            return o.ScriptCreate(out ddl);
        }

        #endregion

        #region DDL triggers

        /// <summary>DISABLE TRIGGER for each enabled database DDL trigger (so a synchronization is not blocked by them).</summary>
        public string GetDisableDDLTriggersScript()
        {
            return DdlTriggersScript("DISABLE");
        }

        /// <summary>ENABLE TRIGGER for each enabled database DDL trigger, after the synchronization.</summary>
        public string GetEnableDDLTriggersScript()
        {
            return DdlTriggersScript("ENABLE");
        }

        private string DdlTriggersScript(string verb)
        {
            StringBuilder sb = new StringBuilder();
            foreach (SqlObject t in DdlTriggers)
            {
                if (!t.IsDisabled)
                {
                    sb.Append(verb).Append(" TRIGGER ").Append(FormatProvider.SquareQuoted(t.Name)).Append(" ON DATABASE").Append(FormatProvider.Go);
                }
            }
            return sb.ToString();
        }

        #endregion
    }
}
