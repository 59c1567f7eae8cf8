/*
 * Wraps a set of extended properties in a role-derived catalog object so that database-level
 * extended properties can be scripted through the same create and drop calls as other catalog
 * objects. The constructor copies every property it is given, and the script methods emit only
 * those properties.
 */
using System.IO;

using SelsaRen.Common.Scripting;

namespace SelsaRen.Diff.Shared.Engine.Db.CatalogObjects
{
    /// <summary>
    /// Represents a fake database role catalog object, used to extract database 
    /// extended properties in scripts.
    /// </summary>
    public class SqlDatabaseProperties : SelsaRen.Common.ServerScripting.ServerRole
    {
        #region construction

        public SqlDatabaseProperties(IObjectsCollection exProperties)
        {
            // The object class is a fixed value set once here, and the ObjectClass override below
            // returns it unchanged.
            this.objectClass = (SqlObjClass)0x20000000000L;
            this.Name = "Database extended properties ";

            // Each item is cast to SqlExProperty as it is read, so the collection is expected to
            // hold only that type.
            foreach (SqlExProperty exProperty in exProperties)
            {
                this.AddExtendedProperty(exProperty);
            }
        }

        #endregion

        #region properties

        public override string ObjectClassName
        {
            get { return "SQLDatabaseProperties"; }
        }
        
        public override SqlObjClass ObjectClass
        {
            get { return this.objectClass; }
        }

        public override string ExistsStatement
        {
            // No existence check is scripted for this object, so callers get an empty statement.
            get { return string.Empty; }
        }

        #endregion
        
        #region methods
        
        /// <summary>
        /// Creation writes only the extended property statements to the stream and reports success
        /// unconditionally.
        /// </summary>
        public override bool ScriptCreate(StreamWriter script)
        {
            this.CreateExProperties(script);
            return true;
        }

        /// <summary>
        /// Dropping likewise writes only the extended property drop statements and returns true.
        /// </summary>
        public override bool ScriptDrop(StreamWriter script)
        {
            this.DropExProperties(script);
            return true;
        }

        #endregion
    }
}
