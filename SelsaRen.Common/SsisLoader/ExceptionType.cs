namespace SelsaRen.Common.SsisLoader
{
    /// <summary>
    /// What failed when an SSIS loading or comparison exception was raised.
    /// </summary>
    public enum ExceptionType
    {
        /// <summary>A package or its metadata could not be loaded.</summary>
        LOADING,
        /// <summary>The package store could not be reached.</summary>
        CONNECTION,
        /// <summary>The list of packages of a store could not be read.</summary>
        LoadPackageListFailed,
        /// <summary>No package of one side could be paired with a package of the other.</summary>
        NoMappedPackages,
        /// <summary>Integration Services of the needed version are not available.</summary>
        IncompatibleIntegrationService,
        /// <summary>The work was stopped by the user.</summary>
        CANCELED
    }
}
