using System;

namespace SelsaRen.Common.Db
{
    /// <summary>
    /// Where a database is: its server and name, and the connection string that reaches it.
    /// </summary>
    [Serializable]
    public abstract class BaseConnectionInfo
    {
        /// <summary>The server (with instance and port when needed).</summary>
        public string ServerName { get; set; } = string.Empty;

        /// <summary>The database.</summary>
        public string DatabaseName { get; set; } = string.Empty;

        /// <summary>The connection string built from the settings.</summary>
        public abstract string ConnectionString { get; }

        /// <summary>
        /// Takes the settings of another connection.
        /// </summary>
        public virtual void CopyFrom(BaseConnectionInfo source)
        {
            if (source == null)
            {
                throw new ArgumentNullException("source");
            }
            ServerName = source.ServerName;
            DatabaseName = source.DatabaseName;
        }

        /// <inheritdoc/>
        public override string ToString()
        {
            return string.IsNullOrEmpty(DatabaseName) ? ServerName : ServerName + "." + DatabaseName;
        }
    }
}
