// Part of the stand-in for the maker's update service (SelsaRen.Common.UpdaterService): what a
// product tells the update check about itself.
using System;

namespace SelsaRen.Common.UpdaterService
{
    /// <summary>
    /// A product as the update check sees it.
    /// </summary>
    public interface IProductInfo
    {
        /// <summary>The product's name.</summary>
        string Name { get; }

        /// <summary>Where the update manifest of the product is.</summary>
        string UpdateManifestLocation { get; }

        /// <summary>The installed version.</summary>
        Version Version { get; }

        /// <summary>True when the product says it is activated.</summary>
        bool isAppActivated { get; }
    }
}
