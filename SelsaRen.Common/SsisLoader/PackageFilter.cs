using System.Collections.ObjectModel;

namespace SelsaRen.Common.SsisLoader
{
    /// <summary>
    /// Whether one kind of package content (a collection such as "Variables") is loaded.
    /// </summary>
    public class PackageFilterItem
    {
        /// <summary>
        /// Creates the item for the named collection; it is included.
        /// </summary>
        public PackageFilterItem(string name)
        {
            Name = name;
            FilterValue = FilterValueType.Include;
        }

        /// <summary>
        /// The name of the collection.
        /// </summary>
        public string Name { get; private set; }

        /// <summary>
        /// Whether the collection is loaded.
        /// </summary>
        public FilterValueType FilterValue { get; set; }
    }

    /// <summary>
    /// The kinds of package content that loading can leave out, by collection name.
    /// </summary>
    public class PackageFilter : KeyedCollection<string, PackageFilterItem>
    {
        /// <summary>
        /// The collections of a package that can be left out.
        /// </summary>
        public static readonly string[] CollectionNames =
        {
            "Configurations", "ConnectionManager", "ControlFlowDiagrams", "DataFlowDiagrams", "EventInfo", "Executables",
            "ExtendedProperties", "LogProvider", "LogEntryInfos", "PrecedenceConstraint", "Parameters", "Variables"
        };

        /// <summary>
        /// Creates the filter with every collection included.
        /// </summary>
        public PackageFilter()
        {
            foreach (string name in CollectionNames)
            {
                Add(new PackageFilterItem(name));
            }
        }

        /// <summary>
        /// True when the named collection is set to be left out.
        /// </summary>
        public bool IsIgnored(string collectionName)
        {
            return Contains(collectionName) && this[collectionName].FilterValue == FilterValueType.Ignore;
        }

        /// <summary>
        /// The key of an item is its collection name.
        /// </summary>
        protected override string GetKeyForItem(PackageFilterItem item)
        {
            return item.Name;
        }
    }
}
