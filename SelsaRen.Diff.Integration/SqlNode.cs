using SelsaRen.Common.Scripting;
using System;

namespace SelsaRen.Diff.Integration
{
    /// <summary>
    /// The <see cref="SqlNode"/> class is used as container class to pass information to SelsaRen Diff
    /// </summary>
    public class SqlNode
    {
        #region  Fields

        private string m_schemaName = string.Empty;
        /// <summary>
        /// This default session is replaced by every constructor.
        /// </summary>
        private Session m_session = new Session();

        #endregion  Fields

        #region  Constructors

        public SqlNode()
        {
            Init();
        }

        /// <summary>
        /// Constructs the instance of object.
        /// </summary>
        /// <param name="objectName">Name of object.</param>
        /// <param name="schemaName">Name of schema.</param>
        /// <param name="parentName">Name of parent object.</param>
        /// <param name="parentSchemaName">Name of parent schema.</param>
        /// <param name="type">Type of the object.</param>
        /// <param name="parentType">Type of the parent object.</param>
        /// <param name="session">Session.</param>
        public SqlNode(string objectName, string schemaName, string parentName,
            string parentSchemaName, string type, string parentType, Session session)
        {
            Init(objectName, schemaName, parentName, parentSchemaName, type, parentType, session);
        }

        /// <summary>
        /// Constructs the instance of object.
        /// </summary>
        /// <param name="sqlObject">The sql object.</param>
        public SqlNode(ISqlObject sqlObject, Session session)
        {
            Init(sqlObject, session);
        }

        /// <summary>
        /// Constructs the instance of object.
        /// </summary>
        /// <param name="sqlObject">The sql sub object.</param>
        public SqlNode(ISqlSubObject sqlObject, Session session)
        {
            Init(sqlObject, session);
        }
        #endregion  Constructors

        #region  Properties

        /// <summary>
        /// Gets or sets the database.
        /// </summary>
        /// <value>The database.</value>
        public string Database
        {
            // The connection properties pass straight through to the shared Session, so changes
            // are visible to every node that holds the same Session.
            get { return m_session.DatabaseName; }
            set { m_session.DatabaseName = value; }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is is sub object.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance is is sub object; otherwise, <c>false</c>.
        /// </value>
        public bool IsSubObject
        {
            // A node counts as a sub object only when ParentName is neither null nor empty.
            get { return !String.IsNullOrEmpty(ParentName); }
        }
        #region Part: Object

        /// <summary>
        /// Gets or sets the name of the object.
        /// </summary>
        /// <value>The name of the object.</value>
        public string ObjectName { get; set; }

        #endregion Part: Object

        #region Part: Parent

        /// <summary>
        /// Gets or sets the name of the parent.
        /// </summary>
        /// <value>The name of the parent.</value>
        public string ParentName { get; set; }

        /// <summary>
        /// Gets or sets the name of the parent schema.
        /// </summary>
        /// <value>The name of the parent schema.</value>
        public string ParentSchemaName { get; set; }

        /// <summary>
        /// Gets or sets the type of parent.
        /// </summary>
        /// <value>The type of parent.</value>
        public string ParentType { get; set; }

        #endregion Part: Parent

        /// <summary>
        /// Gets or sets the password.
        /// </summary>
        /// <value>The password.</value>
        public string Password
        {
            get { return m_session.Password; }
            set { m_session.Password = value; }
        }

        #region Part: Schema

        /// <summary>
        /// Gets or sets the name of the schema.
        /// </summary>
        /// <value>The name of the schema.</value>
        public string SchemaName
        {
            // An empty or null schema reads back as "dbo".
            get { return !String.IsNullOrEmpty(m_schemaName) ? m_schemaName : "dbo"; }
            set { m_schemaName = value; }
        }

        #endregion Part: Schema

        /// <summary>
        /// Gets or sets the server.
        /// </summary>
        /// <value>The server.</value>
        public string Server
        {
            get { return m_session.ServerName; }
            set { m_session.ServerName = value; }
        }

        /// <summary>
        /// Gets or sets the session.
        /// </summary>
        /// <value>The session.</value>
        public Session Session
        {
            get { return m_session; }
            set { m_session = value; }
        }

        /// <summary>
        /// Gets or sets the type.
        /// </summary>
        /// <value>The type.</value>
        public string Type { get; set; }

        /// <summary>
        /// Gets or sets the name of the user.
        /// </summary>
        /// <value>The name of the user.</value>
        public string UserName
        {
            get { return m_session.Login; }
            set { m_session.Login = value; }
        }
        #endregion  Properties

        #region Part: Methods

        /// <summary>
        /// An omitted session is replaced by a new default one, so Session is never null after this
        /// overload.
        /// </summary>
        private void Init(string objectName = "", string schemaName = "", string parentName = "", string parentSchemaName = "", 
            string type = "", string parentType = "", Session session = null)
        {
            ObjectName = objectName;
            SchemaName = schemaName;
            ParentName = parentName;
            ParentSchemaName = parentSchemaName;
            Type = type;
            ParentType = parentType;
            m_session = session;
            if(session == null)
                m_session = new Session();
        }
        
        /// <summary>
        /// Initializes new instance of <see cref="SqlNode"/> class.
        /// </summary>
        /// <param name="sqlObject">The sql object.</param>
        /// <param name="session">Session.</param>
        private void Init(ISqlObject sqlObject, Session session)
        {
            // Here the session is stored as given, so a null session leaves Session null, and the
            // connection properties then throw.
            ObjectName = sqlObject.Name;
            SchemaName = "";
            ParentName = "";
            ParentSchemaName = "";
            Type = sqlObject.ObjectClass.ToString();

            // Schema-scoped objects use their schema; all other objects use their owner as the
            // schema.
            if (sqlObject is Sql2005SchemaScopedObject)
            {
                SchemaName = ((Sql2005SchemaScopedObject)sqlObject).SchemaName;
            }
            else
            {
                SchemaName = sqlObject.Owner;
            }
            m_session = session;
        }

        /// <summary>
        /// Initializes new instance of <see cref="SqlNode"/> class
        /// </summary>
        /// <param name="sqlObject">The sql objeect.</param>
        /// <param name="session">Session.</param>
        private void Init(ISqlSubObject sqlObject, Session session)
        {
            ObjectName = sqlObject.Name;
            SchemaName = "";
            ParentName = "";
            ParentSchemaName = "";
            Type = sqlObject.ObjectClassName;
            // The schema is taken from the parent; a sub object without a parent keeps the empty
            // schema.
            ISqlObject parent = sqlObject.Parent;
            if (parent is Sql2005SchemaScopedObject)
            {
                SchemaName = ((Sql2005SchemaScopedObject)parent).SchemaName;
            }
            else if (parent != null)
            {
                SchemaName = parent.Owner;
            }
            if (parent != null)
            {
                // Both branches read the parent the same way; only the schema source differs,
                // depending on whether the parent is schema scoped.
                if (parent is Sql2005SchemaScopedObject)
                {
                    ParentName = parent.Name;
                    ParentSchemaName = ((Sql2005SchemaScopedObject)parent).SchemaName;
                    ParentType = parent.ObjectClass.ToString();
                }
                else
                {
                    ParentName = parent.Name;
                    ParentSchemaName = parent.Owner;
                    ParentType = parent.ObjectClass.ToString();
                }
            }
            m_session = session;
        }
        #endregion  Methods
    }
}
