namespace SelsaRen.Common.SsisLoader
{
    /// <summary>
    /// The state of the SSIS library of each SQL Server version after
    /// <see cref="PackageCompare.Initialize(string, string, string, string, string, string, string)"/>:
    /// an empty error text means that packages of that version can be loaded.
    /// </summary>
    /// <remarks>
    /// The packages are read from their XML (.dtsx) form by this library itself, so no SSIS runtime
    /// has to be installed in the version folders the program names, and no version fails.
    /// </remarks>
    public static class SsisLibraryManager
    {
        /// <summary>The error of the SQL Server 2005 library; empty when it is usable.</summary>
        public static string Instance2005Error { get; private set; }
        /// <summary>The error of the SQL Server 2008 library; empty when it is usable.</summary>
        public static string Instance2008Error { get; private set; }
        /// <summary>The error of the SQL Server 2012 library; empty when it is usable.</summary>
        public static string Instance2012Error { get; private set; }
        /// <summary>The error of the SQL Server 2014 library; empty when it is usable.</summary>
        public static string Instance2014Error { get; private set; }
        /// <summary>The error of the SQL Server 2016 library; empty when it is usable.</summary>
        public static string Instance2016Error { get; private set; }
        /// <summary>The error of the SQL Server 2017 library; empty when it is usable.</summary>
        public static string Instance2017Error { get; private set; }
        /// <summary>The error of the SQL Server 2019 library; empty when it is usable.</summary>
        public static string Instance2019Error { get; private set; }

        /// <summary>
        /// Makes every version's package reader ready; the built-in XML reader serves them all.
        /// </summary>
        internal static void Initialize()
        {
            Instance2005Error = string.Empty;
            Instance2008Error = string.Empty;
            Instance2012Error = string.Empty;
            Instance2014Error = string.Empty;
            Instance2016Error = string.Empty;
            Instance2017Error = string.Empty;
            Instance2019Error = string.Empty;
        }
    }
}
