using System;
using System.Data.Common;
using System.Globalization;
using Microsoft.Data.SqlClient;
using SelsaRen.Common.Db;

namespace SelsaRen.Common.MsSQL.Db
{
    /// <summary>
    /// A connection to a SQL Server database that runs scripts batch by batch and keeps the
    /// server's errors and information messages with the lines of the script they belong to.
    /// </summary>
    public class MsSQLConnection : BaseConnection
    {
        /// <summary>
        /// Creates a connection with empty settings (see <see cref="DatabaseInfo"/>).
        /// </summary>
        public MsSQLConnection()
            : this(null)
        {
        }

        /// <summary>
        /// Creates a connection to a database (a copy of its settings is kept).
        /// </summary>
        public MsSQLConnection(MsSQLConnectionInfo databaseInfo)
        {
            DatabaseInfo = new MsSQLConnectionInfo();
            if (databaseInfo != null)
            {
                DatabaseInfo.CopyFrom(databaseInfo);
            }
        }

        /// <summary>The settings of the connection.</summary>
        public MsSQLConnectionInfo DatabaseInfo { get; }

        /// <summary>The open SQL Server connection; null before <see cref="BaseConnection.Connect"/>.</summary>
        public new SqlConnection Connection
        {
            get { return (SqlConnection)base.Connection; }
        }

        /// <summary>
        /// The compatibility level of the server's version (e.g. 150 for SQL Server 2019).
        /// </summary>
        public int DBVersion
        {
            get
            {
                string version = Convert.ToString(ExecuteScalar("SELECT CAST(SERVERPROPERTY('ProductVersion') AS nvarchar(128))"), CultureInfo.InvariantCulture);
                int dot = version.IndexOf('.');
                int major;
                return int.TryParse(dot < 0 ? version : version.Substring(0, dot), NumberStyles.Integer, CultureInfo.InvariantCulture, out major)
                    ? major * 10
                    : 0;
            }
        }

        /// <summary>
        /// Whether the server is an Azure SQL Database.
        /// </summary>
        public bool IsSQLAzure
        {
            get { return Convert.ToInt32(ExecuteScalar("SELECT CAST(SERVERPROPERTY('EngineEdition') AS int)"), CultureInfo.InvariantCulture) == 5; }
        }

        /// <inheritdoc/>
        protected override int CommandTimeout
        {
            get { return (int)Math.Min(DatabaseInfo.ExecutionTimeout, int.MaxValue); }
        }

        /// <inheritdoc/>
        protected override DbConnection CreateConnection()
        {
            SqlConnection connection = new SqlConnection(DatabaseInfo.ConnectionString);
            connection.InfoMessage += OnInfoMessage;
            return connection;
        }

        private void OnInfoMessage(object sender, SqlInfoMessageEventArgs e)
        {
            foreach (SqlError error in e.Errors)
            {
                SQLServerMessages.Add(new SqlServerMessage(error.Message, error.Number, error.Class, ScriptLineOf(error)));
            }
        }

        /// <inheritdoc/>
        protected override void OnBatchError(DbException error)
        {
            SqlException sqlError = error as SqlException;
            if (sqlError == null)
            {
                base.OnBatchError(error);
                return;
            }
            foreach (SqlError item in sqlError.Errors)
            {
                SQLServerMessages.Add(new SqlServerMessage(item.Message, item.Number, item.Class, ScriptLineOf(item)));
            }
        }

        private int ScriptLineOf(SqlError error)
        {
            return error.LineNumber > 0 ? CurrentBatchLine + error.LineNumber - 1 : CurrentBatchLine;
        }
    }
}
