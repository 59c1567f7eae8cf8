namespace SelsaRen.Common.SsisLoader
{
    /// <summary>
    /// Packages stored in the msdb database of a SQL Server.
    /// </summary>
    public class SsisSqlServerConnection : ServerConnection
    {
        /// <summary>
        /// Creates the connection; a null login means Windows authentication.
        /// </summary>
        public SsisSqlServerConnection(string serverName, string login, string password)
            : base(serverName, login, password)
        {
        }

        /// <summary>
        /// The msdb package store.
        /// </summary>
        public override StorageType StorageType
        {
            get { return StorageType.SqlServer; }
        }
    }
}
