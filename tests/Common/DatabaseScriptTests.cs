using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.IO;
using System.Linq;
using SelsaRen.Common.Db;
using Xunit;

namespace SelsaRen.Tests.Common
{
    /// <summary>
    /// Running a script file through a database connection: the batches between the GO lines
    /// run in order on the connection, and a failing batch is reported with its script line.
    /// </summary>
    public class DatabaseScriptTests
    {
        /// <summary>
        /// The batches end at a GO line, matched in any case, with optional spaces and a trailing
        /// line comment. A GO inside a block comment, a string literal or a bracketed name does not
        /// split. The bracketed name may hold an escaped "]]". "go 2" runs the batch before it
        /// twice. Blank lines between batches are dropped. The last batch runs without a closing
        /// GO.
        /// </summary>
        private const string Script =
            "-- header\r\n" +
            "CREATE TABLE a (x int)\r\n" +
            "GO\r\n" +
            "\r\n" +
            "/* a comment that holds\r\n" +
            "GO\r\n" +
            "*/\r\n" +
            "PRINT 'GO'\r\n" +
            "go 2\r\n" +
            "INSERT INTO a VALUES ('\r\n" +
            "GO\r\n" +
            "')\r\n" +
            "GO\r\n" +
            "FAIL now\r\n" +
            "  GO  -- done\r\n" +
            "SELECT [x\r\n" +
            "GO]] ] FROM a\r\n";

        [Fact]
        public void RunsTheBatchesOfAScriptFileInOrderAndReportsAFailingOneWithItsLine()
        {
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".sql");
            // The file is written as UTF-16 with a byte-order mark, so reading it back must honour
            // the mark.
            File.WriteAllText(file, Script, System.Text.Encoding.Unicode);
            try
            {
                using (RecordingDatabase db = new RecordingDatabase())
                {
                    List<int> progress = new List<int>();
                    db.ProgressChanged += (s, e) => progress.Add(e.ProgressPercentage);

                    // With false, the batch after the failing one still runs. With true, further
                    // below, the run ends at the failing batch.
                    db.ExecuteScriptFile(file, false);

                    Assert.Equal(new[]
                    {
                        "-- header\r\nCREATE TABLE a (x int)",
                        "/* a comment that holds\r\nGO\r\n*/\r\nPRINT 'GO'",
                        "/* a comment that holds\r\nGO\r\n*/\r\nPRINT 'GO'",
                        "INSERT INTO a VALUES ('\r\nGO\r\n')",
                        "FAIL now",
                        "SELECT [x\r\nGO]] ] FROM a"
                    }, db.Executed);
                    BaseServerMessage error = Assert.Single(db.SQLServerMessages);
                    Assert.True(error.IsError);
                    Assert.Equal("failed: FAIL now", error.Message);
                    // "FAIL now" is the 14th line of Script, counted from 1.
                    Assert.Equal(14, error.ScriptLine);
                    Assert.Equal(100, progress.Last());

                    // The errors are cleared so that Single below counts only the second run.
                    db.ClearErrors();
                    db.Executed.Clear();
                    db.ExecuteScript(Script, true);
                    Assert.Equal("FAIL now", db.Executed.Last());
                    Assert.Single(db.SQLServerMessages);
                }
            }
            finally
            {
                File.Delete(file);
            }
        }

        /// <summary>
        /// A database whose connection records the commands it is given; a command starting with
        /// FAIL throws as a failing batch does.
        /// </summary>
        private sealed class RecordingDatabase : BaseConnection
        {
            internal readonly List<string> Executed = new List<string>();

            protected override DbConnection CreateConnection()
            {
                // Every connection records into the same list, so batches run on any connection
                // made by the database show up in Executed.
                return new RecordingConnection(Executed);
            }
        }

        private sealed class RecordingConnection : DbConnection
        {
            private readonly List<string> m_executed;
            private ConnectionState m_state = ConnectionState.Closed;

            internal RecordingConnection(List<string> executed)
            {
                m_executed = executed;
            }

            public override string ConnectionString { get; set; } = string.Empty;
            public override string Database => "test";
            public override string DataSource => "test";
            public override string ServerVersion => "1.0";
            public override ConnectionState State => m_state;
            public override void ChangeDatabase(string databaseName) { }
            public override void Close() { m_state = ConnectionState.Closed; }
            public override void Open() { m_state = ConnectionState.Open; }
            protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel) { throw new NotSupportedException(); }
            protected override DbCommand CreateDbCommand() { return new RecordingCommand(m_executed); }
        }

        private sealed class RecordingCommand : DbCommand
        {
            private readonly List<string> m_executed;

            internal RecordingCommand(List<string> executed)
            {
                m_executed = executed;
            }

            public override string CommandText { get; set; }
            public override int CommandTimeout { get; set; }
            public override CommandType CommandType { get; set; }
            public override bool DesignTimeVisible { get; set; }
            public override UpdateRowSource UpdatedRowSource { get; set; }
            protected override DbConnection DbConnection { get; set; }
            protected override DbParameterCollection DbParameterCollection => null;
            protected override DbTransaction DbTransaction { get; set; }
            public override void Cancel() { }
            public override void Prepare() { }
            protected override DbParameter CreateDbParameter() { throw new NotSupportedException(); }
            protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior) { throw new NotSupportedException(); }
            /// <summary>
            /// ExecuteScalar goes through ExecuteNonQuery so that either call path is recorded and
            /// can fail.
            /// </summary>
            public override object ExecuteScalar() { return ExecuteNonQuery(); }

            public override int ExecuteNonQuery()
            {
                m_executed.Add(CommandText);
                if (CommandText.StartsWith("FAIL", StringComparison.Ordinal))
                {
                    throw new BatchFailedException("failed: " + CommandText);
                }
                return 0;
            }
        }

        /// <summary>
        /// This derives from DbException, as a provider's error does, and the runner reports it as
        /// an error message with its script line.
        /// </summary>
        private sealed class BatchFailedException : DbException
        {
            internal BatchFailedException(string message) : base(message) { }
        }
    }
}
