/*
 * One dependency row for the grid, backed either by a scripted SQL object or by a bare name. Name
 * and Object read from the SQL object when there is one; Name falls back to the stored name.
 */
using SelsaRen.Common.Scripting;

namespace SelsaRen.Diff.Shared.UI.Controls.Synchronize
{
    public class DependentObject
    {
        private ISqlObject m_sqlObject;
        /// <summary>
        /// Nothing in the class changes this flag, so DependencyType always returns "Depends on:".
        /// </summary>
        private bool m_isDependent = true;
        protected string m_name = string.Empty;

        /// <summary>
        /// m_name stays empty here, but Name reads the SQL object instead.
        /// </summary>
        public DependentObject(ISqlObject sqlObject)
        {
            this.m_sqlObject = sqlObject;
        }
        /// <summary>
        /// Object returns null for rows built this way.
        /// </summary>
        public DependentObject(string name)
        {
            this.m_name = name;
        }

        #region Public Properties

        public string DependencyType
        {
            get
            {
                if (!m_isDependent)
                    return "Referenced by:";
                return "Depends on:";
            }
        }
        public virtual object Object
        {
            get
            {
                return m_sqlObject;
            }
        }

        public virtual int TypeIcon
        {
            get
            {
                // Rows built from a name alone have no scripted object to read the class from, so
                // they get -1, the index grids use for no image.
                return m_sqlObject != null ? GridSource.GetTypeIcon(m_sqlObject.ObjectClass) : -1;
            }
        }
        public virtual string Name
        {
            get
            {
                if (m_sqlObject != null)
                    return m_sqlObject.Name;
                return m_name;
            }
        }

        #endregion
    }
}
