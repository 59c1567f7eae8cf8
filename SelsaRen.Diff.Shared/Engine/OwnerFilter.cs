/*
 * Thin wrapper that forwards adding, lookup, clearing and XML persistence of owner filter entries
 * to an OwnerFilterTable created in the constructor.
 */
#region

using System;

#endregion

namespace SelsaRen.Diff.Shared.Engine
{
    public class OwnerFilter
    {
        #region Fields

        private OwnerFilterTable ownerFilter;
        #endregion

        #region Constructors

        internal OwnerFilter()
        {
            this.ownerFilter = new OwnerFilterTable();
        }

        #endregion

        #region Properties

        public OwnerFilterTable Filter
        {
            get { return ownerFilter; }
            set
            {
                // A null assignment is ignored, so the wrapped table is never replaced by null and
                // every forwarding call can rely on it.
                if (value == null) return;
                
                ownerFilter = value;
            }
        }

        #endregion

        #region Methods

        public bool Add(bool isChecked, string user)
        {
            return (ownerFilter.Add(isChecked, user));
        }

        /// <summary>
        /// Identical to Add, including its return value.
        /// </summary>
        public bool AddNew(bool isChecked, string user)
        {
            return this.Add(isChecked, user);
        }
        
        public string AsXml
        {
            get { return ownerFilter.AsXml; }
            set { ownerFilter.AsXml = value; }
        }

        public bool Contains(string userName)
        {
            return ownerFilter.Contains(userName);
        }

        public void Clear()
        {
            ownerFilter.Clear();
        }
        #endregion
    }
}
