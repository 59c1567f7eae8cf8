using System;
using System.Collections.Generic;

namespace SelsaRen.Common.SsisLoader
{
    /// <summary>
    /// One package of a store: its path and, once loaded, its metadata or the error that stopped
    /// its loading.
    /// </summary>
    public class PackagesListItem
    {
        /// <summary>
        /// Creates the entry of the package at the given path of its store.
        /// </summary>
        public PackagesListItem(string packagePath)
        {
            PackagePath = packagePath;
        }

        /// <summary>
        /// The path of the package in its store: a file path, or folder\name on a server.
        /// </summary>
        public string PackagePath { get; private set; }

        /// <summary>
        /// The loaded metadata; null until loaded or when loading failed.
        /// </summary>
        public PackageVersion PackageVersion { get; internal set; }

        /// <summary>
        /// The error of the last load; null when it succeeded.
        /// </summary>
        public Exception LoadingException { get; internal set; }
    }

    /// <summary>
    /// A package of an SSIS service store, with the store folder it comes from.
    /// </summary>
    public class SsisPackagesListItem : PackagesListItem
    {
        /// <summary>
        /// Creates the entry of a package of the given store folder.
        /// </summary>
        public SsisPackagesListItem(string packagePath, string source)
            : base(packagePath)
        {
            Source = source;
        }

        /// <summary>
        /// The top folder of the service's store that holds the package, e.g. "MSDB".
        /// </summary>
        public string Source { get; private set; }
    }

    /// <summary>
    /// The packages of a store.
    /// </summary>
    public class PackagesListItemList : List<PackagesListItem>
    {
    }
}
