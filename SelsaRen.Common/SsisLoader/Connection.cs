namespace SelsaRen.Common.SsisLoader
{
    /// <summary>
    /// A package store that a <see cref="PackageCompare"/> connects to.
    /// </summary>
    public abstract class Connection
    {
        /// <summary>
        /// The kind of the store.
        /// </summary>
        public abstract StorageType StorageType { get; }
    }
}
