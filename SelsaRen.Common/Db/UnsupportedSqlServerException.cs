using System;
using System.Globalization;
using SelsaRen.Common.Misc;

namespace SelsaRen.Common.Db
{
    /// <summary>
    /// The server's version is one the product does not work with.
    /// </summary>
    [Serializable]
    public class UnsupportedSqlServerException : Exception
    {
        /// <summary>
        /// Creates the error for a server and the version it reported.
        /// </summary>
        public UnsupportedSqlServerException(string serverName, string serverVersion)
            : base(string.Format(CultureInfo.InvariantCulture, "The SQL Server version {0} of the server {1} is not supported", serverVersion, serverName))
        {
            ServerName = serverName;
            ServerVersion = serverVersion;
        }

        /// <summary>The server.</summary>
        public string ServerName { get; }

        /// <summary>The version the server reported.</summary>
        public string ServerVersion { get; }

        /// <summary>
        /// The message for the user, naming the product.
        /// </summary>
        public string ConstructProductMessage()
        {
            return string.Format(CultureInfo.CurrentCulture, "{0} does not support the SQL Server version {1} of the server '{2}'.",
                ProductInfo.Instance.ProductName, ServerVersion, ServerName);
        }
    }
}
