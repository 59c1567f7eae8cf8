using System.Globalization;
using System.IO;

namespace SelsaRen.Common.Scripting
{
    public abstract partial class SqlObject
    {
        #region schema and ownership

        /// <summary>The schema's name (the owner).</summary>
        public virtual string SchemaName
        {
            get { return Owner; }
        }

        /// <summary>The schema's id.</summary>
        public int SchemaId { get { return Get<int>(); } set { Set(value); } }

        /// <summary>The schema object of the owner, from the catalog.</summary>
        public Sql2005Schema Schema
        {
            get { return Catalog?.GetObject(SqlObjClass.Schema, string.Empty, SchemaName, true) as Sql2005Schema; }
            set
            {
                if (value != null)
                {
                    Owner = value.Name;
                    SchemaId = value.Id;
                    m_key = null;
                }
            }
        }

        /// <summary>The name of the principal that owns the object, when it is set apart from the schema's owner.</summary>
        public string OwningPrincipalName { get { return Get<string>(); } set { Set(value); } }

        /// <summary>The principal that owns the object, from the catalog (user or role).</summary>
        public ISqlObject OwningPrincipal
        {
            get
            {
                if (string.IsNullOrEmpty(OwningPrincipalName) || Catalog == null)
                {
                    return null;
                }
                return Catalog.GetObject(SqlObjClass.User, string.Empty, OwningPrincipalName, true)
                    ?? Catalog.GetObject(SqlObjClass.Role, string.Empty, OwningPrincipalName, true)
                    ?? Catalog.GetObject(SqlObjClass.ApplicationRole, string.Empty, OwningPrincipalName, true);
            }
            set { OwningPrincipalName = value?.Name; }
        }

        /// <summary>The securable class of the object in ALTER AUTHORIZATION (OBJECT, SCHEMA, TYPE ...).</summary>
        protected virtual string AuthorizationClass
        {
            get { return "OBJECT"; }
        }

        /// <summary>
        /// Writes ALTER AUTHORIZATION to this object's owning principal (SCHEMA OWNER when none).
        /// </summary>
        public virtual bool AlterAuthorization(StreamWriter script)
        {
            if (Opt.IgnoreAuthorization)
            {
                return false;
            }
            string principal = string.IsNullOrEmpty(OwningPrincipalName) ? "SCHEMA OWNER" : Fmt.SquareQuoted(OwningPrincipalName);
            script.Write(string.Format(CultureInfo.InvariantCulture, "ALTER AUTHORIZATION ON {0}::{1} TO {2}", AuthorizationClass, QualifiedName, principal));
            script.Write(Fmt.Go);
            return true;
        }

        /// <summary>
        /// Writes ALTER AUTHORIZATION when this object's owning principal differs from the other's.
        /// </summary>
        public virtual bool AlterAuthorization(object other, StreamWriter script)
        {
            SqlObject o = other as SqlObject;
            if (o != null && Fmt.CaseOptedEqualNames(o.OwningPrincipalName, OwningPrincipalName))
            {
                return false;
            }
            return AlterAuthorization(script);
        }

        /// <summary>
        /// Writes ALTER AUTHORIZATION of the first object on the second one's name.
        /// </summary>
        public virtual bool AlterAuthorization(SqlObject target, StreamWriter script)
        {
            return AlterAuthorization((object)target, script);
        }

        #endregion
    }
}
