using System.Collections.Generic;
using System.IO;

namespace SelsaRen.Common.SsisLoader.Loaders
{
    /// <summary>
    /// A place packages are read from: it lists them and gives the XML (.dtsx) of each.
    /// </summary>
    internal abstract class PackageStore
    {
        /// <summary>
        /// Checks that the store can be reached; throws when it cannot.
        /// </summary>
        public abstract void Connect();

        /// <summary>
        /// The packages of the store.
        /// </summary>
        public abstract List<PackagesListItem> ListPackages();

        /// <summary>
        /// The package's XML.
        /// </summary>
        public abstract Stream OpenPackage(PackagesListItem item);
    }
}
