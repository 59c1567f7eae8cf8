using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using SelsaRen.Common.Db;
using SelsaRen.Common.Editor;
using SelsaRen.Common.MergeDiff.UI.Classes;
using SelsaRen.Common.MsSQL.Db;
using SelsaRen.Common.UI.Classes;
using SelsaRen.Common.UI.Forms;

namespace SelsaRen.Common.MsSQL.UI.Classes
{
    /// <summary>
    /// The SQL Server connection a script is opened on in an editor.
    /// </summary>
    public class MsSQLEditorConnection
    {
        /// <summary>Creates the editor connection of a connection.</summary>
        public MsSQLEditorConnection(MsSQLConnectionInfo connectionInfo)
        {
            ConnectionInfo = connectionInfo;
        }

        /// <summary>The connection.</summary>
        public MsSQLConnectionInfo ConnectionInfo { get; private set; }
    }

    /// <summary>
    /// Opens a SQL script in the editor the options name: the integrated editor, SQL Server Management
    /// Studio on the script's connection, or the program the user names.
    /// </summary>
    public static class MsSQLEditor
    {
        /// <summary>
        /// Opens a script file in the editor the options name, with a caption.
        /// </summary>
        public static void ShowEditor(IWin32Window owner, IEditorOptions options, string fileName, MsSQLEditorConnection connection, string caption)
        {
            try
            {
                switch (options.CurrentEditorType)
                {
                    case EditorType.SELSAREN:
                        new IntegratedEditorForm(fileName, connection, caption).Show(owner);
                        break;
                    case EditorType.OTHER:
                        // With no arguments set, the path is passed alone in quotes. Otherwise
                        // every %file% is replaced by the bare path, so any quotes must be in the
                        // arguments: -n "%file%" gives -n "C:\a b.sql".
                        string arguments = string.IsNullOrEmpty(options.OtherEditorArguments) ? "\"%file%\"" : options.OtherEditorArguments;
                        // A program that can't be found or started raises Win32Exception, shown as
                        // a warning below. Other exceptions reach the caller.
                        Process.Start(options.OtherEditorString, arguments.Replace("%file%", fileName));
                        break;
                    default:
                        // Every type other than the integrated editor and OTHER starts SSMS, with
                        // sqlwb.exe only for SSMS_2005. The program is named without a path.
                        Process.Start(options.CurrentEditorType == EditorType.SSMS_2005 ? "sqlwb.exe" : "ssms.exe", SsmsArguments(fileName, connection));
                        break;
                }
            }
            catch (Win32Exception ex)
            {
                MetroMessage.Warning(owner, string.Format("The editor can't be started: {0}", ex.Message));
            }
        }

        /// <summary>
        /// The command line of SQL Server Management Studio: the server, database and login of the
        /// connection, then the script.
        /// </summary>
        private static string SsmsArguments(string fileName, MsSQLEditorConnection connection)
        {
            StringBuilder sb = new StringBuilder();
            // Without a server name no connection switches are passed, and SSMS only opens the
            // file. The database goes in only with a server, and no password is ever passed.
            MsSQLConnectionInfo info = connection == null ? null : connection.ConnectionInfo;
            if (info != null && !string.IsNullOrEmpty(info.ServerName))
            {
                // E.g. server srv\s1, database Sales and Windows authentication give -S "srv\s1"
                // -d "Sales" -E "C:\x.sql".
                sb.AppendFormat("-S \"{0}\" ", info.ServerName);
                if (!string.IsNullOrEmpty(info.DatabaseName))
                {
                    sb.AppendFormat("-d \"{0}\" ", info.DatabaseName);
                }
                sb.Append(info.TrustedConnection ? "-E " : string.Format("-U \"{0}\" ", info.Login));
            }
            sb.AppendFormat("\"{0}\"", fileName);
            return sb.ToString();
        }

        /// <summary>
        /// The integrated editor: the script with its syntax coloured, to save or to run on the
        /// connection (batch by batch, with the server's messages shown after).
        /// </summary>
        private sealed class IntegratedEditorForm : Form
        {
            private readonly RichTextBox m_text;
            private readonly MsSQLEditorConnection m_connection;
            private string m_fileName;

            public IntegratedEditorForm(string fileName, MsSQLEditorConnection connection, string caption)
            {
                m_fileName = fileName;
                m_connection = connection;
                Text = string.IsNullOrEmpty(caption) ? Path.GetFileName(fileName) : caption;
                ClientSize = new Size(900, 600);
                StartPosition = FormStartPosition.CenterParent;
                m_text = new RichTextBox { Dock = DockStyle.Fill, WordWrap = false, AcceptsTab = true, Font = new Font(FontFamily.GenericMonospace, 10f) };
                // A missing file opens an empty script, and Save then creates it at that path.
                m_text.Text = File.Exists(fileName) ? File.ReadAllText(fileName) : string.Empty;
                // Colour is applied once, on load; typing does not recolour.
                SyntaxHighlighter.Highlight(m_text, SyntaxHighlightLanguage.MsSqlServer);
                ToolStrip tools = new ToolStrip();
                tools.Items.Add("Save", null, (s, e) => Save(false));
                tools.Items.Add("Save as...", null, (s, e) => Save(true));
                ToolStripItem execute = tools.Items.Add("Execute", null, (s, e) => Execute());
                // Execute is enabled only when there is a server name, which Execute relies on
                // when it reads m_connection.ConnectionInfo.
                execute.Enabled = connection != null && connection.ConnectionInfo != null && !string.IsNullOrEmpty(connection.ConnectionInfo.ServerName);
                Controls.Add(m_text);
                Controls.Add(tools);
            }

            private void Save(bool askName)
            {
                // Save asks for a name when there is none yet. A cancelled dialog writes nothing
                // and keeps the old name.
                if (askName || string.IsNullOrEmpty(m_fileName))
                {
                    using (SaveFileDialog dialog = new SaveFileDialog { Filter = "SQL files (*.sql)|*.sql|All files (*.*)|*.*", FileName = m_fileName })
                    {
                        if (dialog.ShowDialog(this) != DialogResult.OK)
                        {
                            return;
                        }
                        m_fileName = dialog.FileName;
                    }
                }
                // Encoding.UTF8 writes a byte-order mark at the start of the file.
                File.WriteAllText(m_fileName, m_text.Text, Encoding.UTF8);
            }

            private void Execute()
            {
                if (MetroMessage.Question(this, string.Format("Run the script on {0}?", m_connection.ConnectionInfo), MessageBoxButtons.YesNo) != DialogResult.Yes)
                {
                    return;
                }
                Cursor = Cursors.WaitCursor;
                try
                {
                    using (MsSQLConnection connection = new MsSQLConnection(m_connection.ConnectionInfo))
                    {
                        connection.ExecuteScript(m_text.Text, false);
                        string messages = string.Join(Environment.NewLine, connection.SQLServerMessages.Select(m => m.ToString()));
                        // Any error among the server's messages shows all of them in a results
                        // dialog. Otherwise they go in an info box, or a plain note when there are
                        // none.
                        if (connection.SQLServerMessages.Any(m => m.IsError))
                        {
                            using (SQLScriptResults results = new SQLScriptResults(messages) { Text = "Errors" })
                            {
                                results.ShowDialog(this);
                            }
                        }
                        else
                        {
                            MetroMessage.Info(this, string.IsNullOrEmpty(messages) ? "The script ran without errors." : messages);
                        }
                    }
                }
                catch (Exception ex)
                {
                    MetroMessage.Exception(this, ex);
                }
                finally
                {
                    Cursor = Cursors.Default;
                }
            }
        }
    }
}
