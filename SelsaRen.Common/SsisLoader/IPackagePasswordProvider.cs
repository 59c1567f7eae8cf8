namespace SelsaRen.Common.SsisLoader
{
    /// <summary>
    /// Gives the password of a password-protected package while packages are loaded.
    /// </summary>
    public interface IPackagePasswordProvider
    {
        /// <summary>
        /// The password of the package at <paramref name="path"/> of the given store; empty when
        /// none is known.
        /// </summary>
        string GetPassword(Connection packageConnection, StorageType storageType, string path);
    }
}
