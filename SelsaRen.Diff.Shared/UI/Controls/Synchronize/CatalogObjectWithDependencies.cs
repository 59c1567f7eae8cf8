/*
 * Wraps a catalog object as a grid row. Name, icon and synchronize check are read straight from
 * that object, and a fixed array of dependency rows is built once in the constructor. Dependencies
 * come from the source database when the object exists there, and from the destination database
 * otherwise.
 */
using System.Collections.Generic;
using SelsaRen.Diff.Shared.Engine.Db.CatalogObjects;
using SelsaRen.Diff.Shared.UI;

namespace SelsaRen.Diff.Shared.UI.Controls.Synchronize
{
	public class CatalogObjectWithDependencies
	{
		private CatalogObject m_catalogObject;
		protected DependentObject[] m_dependencies;

		#region Public Properties
		public virtual string Name
		{
			get
			{
				return m_catalogObject.Name;
			}
		}
		public virtual object Object
		{
			get
			{
				return m_catalogObject;
			}
		}
		public virtual bool CheckedForSynchronize
		{
			get
			{
				return m_catalogObject.CheckedForSynchronize;
			}
			set
			{
				m_catalogObject.CheckedForSynchronize = value;
			}
		}

		public virtual int TypeIcon
		{
			get
			{
				return GridSource.GetTypeIcon(m_catalogObject.ObjectClass);
			}
		}
		public DependentObject[] Dependencies
		{
			get
			{
				return m_dependencies;
			}
		}

		#endregion

        /// <summary>
        /// Leaves both fields null, so derived classes must set them or override every member that
        /// reads them; otherwise Name, CheckedForSynchronize and TypeIcon throw on the null catalog
        /// object.
        /// </summary>
        protected CatalogObjectWithDependencies()
        {
        }
		public CatalogObjectWithDependencies(CatalogObject catalogObject)
		{
			SelsaRen.Common.Dependency.DependencyArray dependencyArray = null;

			List<DependentObject> dependencies = new List<DependentObject>();			
			this.m_catalogObject = catalogObject;

			if (m_catalogObject.InSource)
				dependencyArray = Commons.CurrentProject.SourceDatabase.GetObjectDependencies(m_catalogObject.SqlObjectSource);
			else
				dependencyArray = Commons.CurrentProject.DestinationDatabase.GetObjectDependencies(m_catalogObject.SqlObjectDestination);

			// A null result gives an empty Dependencies array, never null.
			if (dependencyArray != null)
            {
				foreach (SelsaRen.Common.Dependency.Dependency dependency in dependencyArray)
				{
					// Entries without a scripted object are cast to ObjectRef and kept by name
					// only; that cast throws if such an entry is some other Dependency type.
					if (dependency.ScripterSqlObject == null)
					{
						dependencies.Add(new DependentObject(((SelsaRen.Common.Dependency.ObjectRef)dependency).ObjectName));
					}
					else
					{
						dependencies.Add(new DependentObject(dependency.ScripterSqlObject));
					}
				}
            }

			m_dependencies = dependencies.ToArray();
		}
	}
}
