namespace SelsaRen.Diff.Shared.UI.Controls.Compare
{
    /// <summary>
    /// Currently used only for Data compare, decorator for uncomparable 
    /// table
    /// </summary>
    public class UncomparableObjectDecorator
    {
        private string name;
        /// <summary>
        /// Gets or sets name of database object
        /// </summary>
        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        private string owner;
        /// <summary>
        /// Gets or sets owner of database object
        /// </summary>
        public string Owner
        {
            get { return owner; }
            set { owner = value; }
        }

        /// <summary>
        /// Stays independent of Name; changing Name does not update the mapped name.
        /// </summary>
        private string mapToName;
        /// <summary>
        /// Gets or sets name of database object that is mapped to
        /// </summary>
        public string MapToName
        {
            get { return mapToName; }
            set { mapToName = value; }
        }

        private string mapToOwner;
        /// <summary>
        /// Gets or sets owner of database object that is mapped to
        /// </summary>
        public string MapToOwner
        {
            get { return mapToOwner; }
            set { mapToOwner = value; }
        }

        /// <summary>
        /// Set only at construction or through the setter; nothing here re-evaluates it when the
        /// filter changes.
        /// </summary>
        bool filterMatched;
        /// <summary>
        /// Gets or sets whether filter is matched
        /// </summary>
        public bool FilterMatched
        {
            get { return filterMatched; }
            set { filterMatched = value; }
        }

        /// <summary>
        /// Gets full name of the object, in owner.name format
        /// </summary>
        public string FullName
        {
            get
            {
                // Brackets give the SQL Server quoted identifier form, e.g. owner "dbo" and name
                // "Orders" give "[dbo].[Orders]". A null Owner or Name formats as empty, giving
                // "[].[Orders]", with no exception.
                return string.Format(
                    System.Globalization.CultureInfo.InvariantCulture,
                    "[{0}].[{1}]",
                    Owner,
                    Name);
            }
        }

        /// <summary>
        /// Initializes object
        /// </summary>
        /// <param name="name">Name of database object</param>
        /// <param name="owner">Owner of database object</param>
        /// <param name="filterMatched">Whether filter is matched</param>
        public UncomparableObjectDecorator(string name, string owner, bool filterMatched)
            : base()
        {
            // MapToName and MapToOwner are not set here and stay null until assigned, so callers
            // must check them before use.
            Name = name;
            Owner = owner;
            FilterMatched = filterMatched;
        }
    }
}
