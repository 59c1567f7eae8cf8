namespace SelsaRen.Common.SsisLoader.Connections
{
    /// <summary>
    /// Packages deployed to the SSISDB catalog of a SQL Server (2012 and later).
    /// </summary>
    public class SsisDbCatalogConnection : ServerConnection
    {
        /// <summary>
        /// Creates the connection; a null login means Windows authentication.
        /// </summary>
        public SsisDbCatalogConnection(string serverName, string login, string password)
            : base(serverName, login, password)
        {
        }

        /// <summary>
        /// The SSISDB catalog.
        /// </summary>
        public override StorageType StorageType
        {
            get { return StorageType.SsisDbCatalog; }
        }
    }
}
