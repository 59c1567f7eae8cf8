/*
 * Wraps an OwnerFilterTable and forwards adding, lookup, clearing and XML conversion to it.
 */
namespace SelsaRen.Diff.Engine
{
    public class OwnerFilter
    {
        private OwnerFilterTable ownerFilter;

        internal OwnerFilter()
        {
            ownerFilter = new OwnerFilterTable();
        }

        public OwnerFilterTable Filter
        {
            get
            {
                return ownerFilter;
            }
            // Null is ignored, so the table created in the constructor can only be replaced by
            // another non-null table, and the forwarding members can always dereference it.
            set
            {
                if (value == null)
                {
                    return;
                }
                else
                {
                    ownerFilter = value;
                }
            }
        }

        public bool Add(bool isChecked, string user)
        {
            return ownerFilter.Add(isChecked, user);
        }

        /// <summary>
        /// Behaves exactly like Add and returns what the table's Add returns.
        /// </summary>
        public bool AddNew(bool isChecked, string user)
        {
            return Add(isChecked, user);
        }

        public string AsXml
        {
            get
            {
                return ownerFilter.AsXml;
            }
            set
            {
                ownerFilter.AsXml = value;
            }
        }

        public bool Contains(string userName)
        {
            return ownerFilter.Contains(userName);
        }

        public void Clear()
        {
            ownerFilter.Clear();
        }
    }
}
