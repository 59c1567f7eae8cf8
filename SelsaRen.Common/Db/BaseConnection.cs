using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.Common;
using System.Globalization;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;

namespace SelsaRen.Common.Db
{
    /// <summary>
    /// A connection to a database that runs scripts: a script is cut into batches at the lines
    /// that hold only GO (outside comments and quoted text), and the batches run one after the
    /// other on the connection. What the server answers is kept in <see cref="SQLServerMessages"/>.
    /// </summary>
    public abstract class BaseConnection : IDisposable
    {
        private static readonly Regex s_goLine = new Regex(@"^\s*GO(?:\s+(?<count>\d+))?\s*(?:--.*)?$",
            RegexOptions.IgnoreCase | RegexOptions.CultureInvariant);

        private readonly List<BaseServerMessage> m_messages = new List<BaseServerMessage>();
        private DbConnection m_connection;

        /// <summary>
        /// Raised after each batch of a script, with the percentage of the batches done.
        /// </summary>
        public event ProgressChangedEventHandler ProgressChanged;

        #region Properties

        /// <summary>The open connection; null before <see cref="Connect"/>.</summary>
        public DbConnection Connection
        {
            get { return m_connection; }
        }

        /// <summary>Whether the connection is open.</summary>
        public bool Connected
        {
            get { return m_connection != null && m_connection.State == ConnectionState.Open; }
        }

        /// <summary>The messages of the server since the connection was made or the messages were cleared.</summary>
        public List<BaseServerMessage> SQLServerMessages
        {
            get { return m_messages; }
        }

        /// <summary>
        /// The line of the script (from 1) where the batch that runs now starts.
        /// </summary>
        protected int CurrentBatchLine { get; private set; }

        /// <summary>
        /// The seconds a batch may run; 0 for no limit.
        /// </summary>
        protected virtual int CommandTimeout
        {
            get { return 30; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Creates the provider's connection to the database (not yet open).
        /// </summary>
        protected abstract DbConnection CreateConnection();

        /// <summary>
        /// Opens the connection.
        /// </summary>
        public virtual void Connect()
        {
            if (m_connection == null)
            {
                m_connection = CreateConnection();
            }
            if (m_connection.State != ConnectionState.Open)
            {
                m_connection.Open();
            }
        }

        /// <summary>
        /// Closes the connection; a later <see cref="Connect"/> makes a new one.
        /// </summary>
        public virtual void CloseConnection()
        {
            if (m_connection != null)
            {
                m_connection.Close();
                m_connection.Dispose();
                m_connection = null;
            }
        }

        /// <summary>
        /// Forgets the messages of the server.
        /// </summary>
        public void ClearErrors()
        {
            m_messages.Clear();
        }

        /// <summary>
        /// Runs a query and returns the first column of its first row.
        /// </summary>
        public object ExecuteScalar(string sql)
        {
            if (!Connected)
            {
                Connect();
            }
            using (DbCommand command = CreateCommand(sql))
            {
                return command.ExecuteScalar();
            }
        }

        /// <summary>
        /// Runs a script file (its encoding is read from its byte order mark, UTF-8 without one).
        /// </summary>
        public void ExecuteScriptFile(string fileName, bool stopOnError)
        {
            ExecuteScript(File.ReadAllText(fileName, Encoding.UTF8), stopOnError);
        }

        /// <summary>
        /// Runs a script batch by batch. A batch that fails adds its errors to
        /// <see cref="SQLServerMessages"/>; the next batches still run unless
        /// <paramref name="stopOnError"/> is set.
        /// </summary>
        public void ExecuteScript(string script, bool stopOnError)
        {
            if (!Connected)
            {
                Connect();
            }
            IList<ScriptBatch> batches = SplitBatches(script);
            for (int i = 0; i < batches.Count; i++)
            {
                ScriptBatch batch = batches[i];
                CurrentBatchLine = batch.Line;
                bool failed = false;
                for (int run = 0; run < batch.Count && !failed; run++)
                {
                    try
                    {
                        using (DbCommand command = CreateCommand(batch.Text))
                        {
                            command.ExecuteNonQuery();
                        }
                    }
                    catch (DbException ex)
                    {
                        OnBatchError(ex);
                        failed = true;
                    }
                }
                ProgressChanged?.Invoke(this, new ProgressChangedEventArgs((i + 1) * 100 / batches.Count, null));
                if (failed && stopOnError)
                {
                    break;
                }
            }
        }

        /// <summary>
        /// Keeps the error of a failed batch as a message.
        /// </summary>
        protected virtual void OnBatchError(DbException error)
        {
            m_messages.Add(new BaseServerMessage(error.Message, true, CurrentBatchLine));
        }

        private DbCommand CreateCommand(string sql)
        {
            DbCommand command = m_connection.CreateCommand();
            command.CommandText = sql;
            command.CommandType = CommandType.Text;
            command.CommandTimeout = CommandTimeout;
            return command;
        }

        /// <summary>
        /// Cuts a script into its batches at the lines that hold only GO (with an optional count
        /// and comment). A GO inside a block comment or quoted text does not count; empty batches
        /// are left out.
        /// </summary>
        private static IList<ScriptBatch> SplitBatches(string script)
        {
            List<ScriptBatch> batches = new List<ScriptBatch>();
            if (string.IsNullOrEmpty(script))
            {
                return batches;
            }
            string[] lines = script.Replace("\r\n", "\n").Replace('\r', '\n').Split('\n');
            StringBuilder text = new StringBuilder();
            int start = 1;
            LexState state = new LexState();
            for (int i = 0; i < lines.Length; i++)
            {
                Match go = state.IsCode ? s_goLine.Match(lines[i]) : Match.Empty;
                if (go.Success)
                {
                    int count = go.Groups["count"].Success ? int.Parse(go.Groups["count"].Value, CultureInfo.InvariantCulture) : 1;
                    AddBatch(batches, text, start, count);
                    start = i + 2;
                    continue;
                }
                if (text.Length == 0 && lines[i].Trim().Length == 0)
                {
                    start = i + 2;
                    continue;
                }
                text.Append(lines[i]).Append("\r\n");
                state.Scan(lines[i]);
            }
            AddBatch(batches, text, start, 1);
            return batches;
        }

        private static void AddBatch(List<ScriptBatch> batches, StringBuilder text, int line, int count)
        {
            string batch = text.ToString().TrimEnd();
            text.Length = 0;
            if (batch.Length > 0 && count > 0)
            {
                batches.Add(new ScriptBatch(batch, line, count));
            }
        }

        /// <inheritdoc/>
        public void Dispose()
        {
            CloseConnection();
        }

        #endregion

        /// <summary>
        /// Tracks, line by line, whether the script is inside a block comment or quoted text.
        /// </summary>
        private sealed class LexState
        {
            private int m_commentDepth;
            private char m_quote;

            public bool IsCode
            {
                get { return m_commentDepth == 0 && m_quote == '\0'; }
            }

            public void Scan(string line)
            {
                for (int i = 0; i < line.Length; i++)
                {
                    char c = line[i];
                    char next = i + 1 < line.Length ? line[i + 1] : '\0';
                    if (m_commentDepth > 0)
                    {
                        if (c == '*' && next == '/')
                        {
                            m_commentDepth--;
                            i++;
                        }
                        else if (c == '/' && next == '*')
                        {
                            m_commentDepth++;
                            i++;
                        }
                    }
                    else if (m_quote != '\0')
                    {
                        if (c == m_quote)
                        {
                            if (next == m_quote)
                            {
                                i++;
                            }
                            else
                            {
                                m_quote = '\0';
                            }
                        }
                    }
                    else if (c == '-' && next == '-')
                    {
                        return;
                    }
                    else if (c == '/' && next == '*')
                    {
                        m_commentDepth++;
                        i++;
                    }
                    else if (c == '\'' || c == '"')
                    {
                        m_quote = c;
                    }
                    else if (c == '[')
                    {
                        m_quote = ']';
                    }
                }
            }
        }

        /// <summary>
        /// One batch of a script: its text, the line (from 1) it starts on and how often it runs.
        /// </summary>
        private sealed class ScriptBatch
        {
            public ScriptBatch(string text, int line, int count)
            {
                Text = text;
                Line = line;
                Count = count;
            }

            /// <summary>The text of the batch.</summary>
            public string Text { get; }

            /// <summary>The line of the script (from 1) the batch starts on.</summary>
            public int Line { get; }

            /// <summary>How often the batch runs (GO n).</summary>
            public int Count { get; }
        }
    }
}
