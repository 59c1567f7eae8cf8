using System;
using System.Collections.Generic;
using System.Linq;
using SelsaRen.Diff.Engine.Db;
using SelsaRen.Common.Dependency;
using SelsaRen.Common.Scripting;
using SelsaRen.Diff.Engine.Db.CatalogObjects;

namespace SelsaRen.Diff.UI.Controls.Synchronize
{
    /// <summary>
    /// Wrapper class that stores information needed for dependency display 
    /// </summary>
    class DependentObject
    {
        private ISqlObject m_sqlObject = null;
        private bool m_isDependent = true;
        private string m_name = string.Empty;

        /// <summary>
        /// Default constructor 
        /// </summary>
        /// <param name="sqlObject">ISqlObject representing dependency</param>
        public DependentObject(ISqlObject sqlObject)
        {
            // Passing null here leaves Name returning an empty string and Object returning null.
            m_sqlObject = sqlObject;
        }

        /// <summary>
        /// Constructor for those dependencies that can not be resolved (like deleted objects)
        /// </summary>
        /// <param name="name">object name</param>
        public DependentObject(string name)
        {
            m_name = name;
        }

        /// <summary>
        /// Type of dependecy: whether dependant object is dependent on this one, or object is dependent on dependend one
        /// </summary>
        public string DependencyType
        {
            get
            {
                // The label depends only on m_isDependent, which starts true.
                if (m_isDependent)
                    return "Depends on:";
                else return "Referenced by:";
            }
        }

        public ISqlObject Object
        {
            get { return m_sqlObject; }
        }

        public string Name
        {
            get
            {
                // A resolved object's own name takes precedence; unresolved dependencies fall back
                // to the name given to the string constructor.
                if (m_sqlObject != null)
                    return m_sqlObject.Name;
                else return m_name;
            }
        }

    }

    /// <summary>
    /// Wrapper class for CatalogObject that also has Dependency informations
    /// </summary>
    class CatalogObjectWithDependencies
    {
        private CatalogObject m_catalogObject;
        private DependentObject[] m_dependencies;

        public string Name
        {
            // Name, Object and Type all read from the wrapped catalog object.
            get { return m_catalogObject.Name; }
        }


        public CatalogObject Object
        {
            get { return m_catalogObject; }
        }

        public SqlObjClass Type
        {
            get { return m_catalogObject.ObjectClass; }
        }

        public DependentObject[] Dependencies
        {
            get 
            {
                return m_dependencies;
            }
        }

        /// <summary>
        /// creats wrapper for catalog object using corresponding database class
        /// </summary>
        /// <param name="catalogObject">catalog object to wrat</param>
        public CatalogObjectWithDependencies(CatalogObject catalogObject)
        {
            DependencyArray dependencyArr = null;
            List<DependentObject> dependencyList = new List<DependentObject>();

            m_catalogObject = catalogObject;

            // Objects that exist in the source are resolved against the source database; all
            // others are resolved against the destination database, using the matching side's SQL
            // object.
            dependencyArr = m_catalogObject.InSource 
                ? Commons.CurrentProject.SourceDatabase.GetObjectDependencies(m_catalogObject.SqlObjectSource ) 
                : Commons.CurrentProject.DestinationDatabase.GetObjectDependencies(m_catalogObject.SqlObjectDestination);

            if (dependencyArr != null)
            {
                // Dependencies without a scripter object cannot be resolved, so only their name is
                // kept. The cast assumes every such entry is an ObjectRef; any other type throws
                // InvalidCastException.
                foreach (Dependency dep in dependencyArr)
                    if (dep.ScripterSqlObject == null)
                        dependencyList.Add(new DependentObject(((ObjectRef)dep).ObjectName));
                    else
                        dependencyList.Add(new DependentObject(dep.ScripterSqlObject));
            }
            // Dependencies is never null: when no dependency array is returned, it is an empty
            // array.
            m_dependencies = dependencyList.ToArray();
        }

    }
}
