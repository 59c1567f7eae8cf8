using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Microsoft.Data.SqlClient;
using SelsaRen.Common.MsSQL.Db;
using SelsaRen.Common.UI.Forms;

namespace SelsaRen.Common.MsSQL.UI.Controls
{
    /// <summary>
    /// The editor of a SQL Server connection: server, authentication, login, password and database,
    /// with the check that the connection opens. It edits <see cref="Session"/>.
    /// </summary>
    public class MsSQLConnectionControl : XtraUserControl
    {
        /// <summary>
        /// These texts are both the items shown in the authentication list and the values
        /// SaveOptions, UpdateFields and AuthenticationName compare the selection with.
        /// </summary>
        private const string WindowsAuthentication = "Windows Authentication";
        private const string SqlServerAuthentication = "SQL Server Authentication";
        private const string AzurePassword = "Azure Active Directory - Password";
        private const string AzureIntegrated = "Azure Active Directory - Integrated";
        private const string AzureInteractive = "Azure Active Directory - Universal with MFA";

        private readonly TableLayoutPanel m_layout = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2, AutoSize = true };
        private readonly ComboBox m_server = new ComboBox { Dock = DockStyle.Fill };
        private readonly ComboBox m_authentication = new ComboBox { Dock = DockStyle.Fill, DropDownStyle = ComboBoxStyle.DropDownList };
        private readonly TextBox m_login = new TextBox { Dock = DockStyle.Fill };
        private readonly TextBox m_password = new TextBox { Dock = DockStyle.Fill, UseSystemPasswordChar = true };
        private readonly CheckBox m_rememberPassword = new CheckBox { Text = "Remember password", AutoSize = true };
        private readonly ComboBox m_database = new ComboBox { Dock = DockStyle.Fill };
        private readonly LinkLabel m_browse = new LinkLabel { Text = "Browse for servers", AutoSize = true };
        private readonly LinkLabel m_options = new LinkLabel { Text = "Azure options", AutoSize = true };
        private readonly Label m_databaseLabel = new Label { Text = "Database:", AutoSize = true, Anchor = AnchorStyles.Left };
        private bool m_azureAuthenticationEnabled = true;
        /// <summary>
        /// True while Initialize fills the fields, so the change handlers neither save a
        /// half-filled Session nor raise events.
        /// </summary>
        private bool m_loading;

        /// <summary>
        /// Creates the editor of a new session.
        /// </summary>
        public MsSQLConnectionControl()
        {
            AddRow("Server:", m_server);
            AddRow("Authentication:", m_authentication);
            AddRow("Login:", m_login);
            AddRow("Password:", m_password);
            AddRow(string.Empty, m_rememberPassword);
            // Added without AddRow so that IsServerOnly can hide this label together with the
            // field.
            m_layout.Controls.Add(m_databaseLabel);
            m_layout.Controls.Add(m_database);
            FlowLayoutPanel links = new FlowLayoutPanel { AutoSize = true, Dock = DockStyle.Fill };
            links.Controls.Add(m_browse);
            links.Controls.Add(m_options);
            AddRow(string.Empty, links);
            Controls.Add(m_layout);
            // Filled before the handlers are attached and before Session exists. Selecting the
            // first item here raises no OptionsChanged, whose SaveOptions would need Session.
            FillAuthentications();

            m_authentication.SelectedIndexChanged += (s, e) => { UpdateFields(); RaiseOptionsChanged(); };
            m_server.TextChanged += (s, e) => RaiseOptionsChanged();
            m_login.TextChanged += (s, e) => RaiseOptionsChanged();
            m_password.TextChanged += (s, e) => RaiseOptionsChanged();
            // A database change raises DatabaseChanged instead of OptionsChanged.
            m_database.TextChanged += (s, e) =>
            {
                if (!m_loading)
                {
                    SaveOptions();
                    DatabaseChanged?.Invoke();
                }
            };
            // The server is queried again every time the list drops down.
            m_database.DropDown += (s, e) => FillDatabases();
            m_browse.LinkClicked += (s, e) => BrowseServers();
            m_options.LinkClicked += (s, e) => ShowAzureSqlConnectionOptionsForm();
            Session = new MsSQLConnectionInfo();
            UpdateFields();
        }

        /// <summary>Raised when the user changes the connection.</summary>
        public event Action OptionsChanged;

        /// <summary>Raised when the user changes the database.</summary>
        public event Action DatabaseChanged;

        /// <summary>The edited connection.</summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public MsSQLConnectionInfo Session { get; private set; }

        /// <summary>True when the authentication can be chosen.</summary>
        public bool AuthenticationFieldEnabled
        {
            get { return m_authentication.Enabled; }
            set { m_authentication.Enabled = value; }
        }

        /// <summary>True when the Azure Active Directory authentications are offered.</summary>
        public bool AzureAuthenticationEnabled
        {
            get { return m_azureAuthenticationEnabled; }
            set
            {
                m_azureAuthenticationEnabled = value;
                FillAuthentications();
            }
        }

        /// <summary>True when the database can be edited.</summary>
        public bool DatabaseFieldEnabled
        {
            get { return m_database.Enabled; }
            set { m_database.Enabled = value; }
        }

        /// <summary>True when the server can be edited.</summary>
        public bool ServerFieldEnabled
        {
            get { return m_server.Enabled; }
            set { m_server.Enabled = value; }
        }

        /// <summary>True when only a server is asked for (no database).</summary>
        public bool IsServerOnly
        {
            get { return !m_database.Visible; }
            set
            {
                m_database.Visible = !value;
                m_databaseLabel.Visible = !value;
            }
        }

        /// <summary>A setting of the forms that host the editor; it changes nothing in the editor.</summary>
        public bool MvoCheck { get; set; }

        /// <summary>True when the "remember password" box is shown.</summary>
        public bool RememberPasswordVisible
        {
            get { return m_rememberPassword.Visible; }
            set { m_rememberPassword.Visible = value; }
        }

        /// <summary>True when the link that lists the servers of the network is shown.</summary>
        public bool ShowBrowseLink
        {
            get { return m_browse.Visible; }
            set { m_browse.Visible = value; }
        }

        /// <summary>True when the link to the Azure options is shown.</summary>
        public bool ShowOptionsLink
        {
            get { return m_options.Visible; }
            set { m_options.Visible = value; }
        }

        /// <summary>True when the system databases are listed too.</summary>
        public bool ShowSystemDatabases { get; set; }

        /// <summary>
        /// Edits a copy of a connection (the fields show it).
        /// </summary>
        public void Initialize(MsSQLConnectionInfo connectionInfo)
        {
            // A fresh object each time, so editing does not change the caller's connection. A
            // reference to the previous Session no longer follows the fields. Null starts a blank
            // session.
            Session = new MsSQLConnectionInfo();
            if (connectionInfo != null)
            {
                Session.CopyFrom(connectionInfo);
            }
            m_loading = true;
            try
            {
                m_server.Text = Session.ServerName;
                m_login.Text = Session.Login;
                m_password.Text = Session.Password;
                m_rememberPassword.Checked = Session.StoreEncryptedPassword;
                m_database.Text = Session.DatabaseName;
                // A name missing from the list, such as an Azure method while Azure is not
                // offered, leaves no selection. Windows Authentication, the first item, is then
                // used.
                m_authentication.SelectedItem = AuthenticationName(Session);
                if (m_authentication.SelectedIndex < 0)
                {
                    m_authentication.SelectedIndex = 0;
                }
            }
            finally
            {
                m_loading = false;
            }
            // Enables login and password for the loaded authentication even when the selection did
            // not change and no SelectedIndexChanged ran.
            UpdateFields();
        }

        /// <summary>
        /// Puts what the fields hold into <see cref="Session"/>.
        /// </summary>
        public void SaveOptions()
        {
            // Server and database are trimmed; login and password are kept exactly as typed.
            Session.ServerName = m_server.Text.Trim();
            Session.DatabaseName = IsServerOnly ? string.Empty : m_database.Text.Trim();
            Session.Login = m_login.Text;
            Session.Password = m_password.Text;
            Session.StoreEncryptedPassword = m_rememberPassword.Checked;
            // No selection counts as Windows Authentication.
            string authentication = m_authentication.SelectedItem as string ?? WindowsAuthentication;
            Session.TrustedConnection = authentication == WindowsAuthentication;
            // E.g. SQL Server Authentication gives TrustedConnection false and SqlPassword;
            // Windows Authentication gives true and NotSpecified.
            Session.AuthenticationMethod = authentication == AzurePassword ? SqlAuthenticationMethod.ActiveDirectoryPassword
                : authentication == AzureIntegrated ? SqlAuthenticationMethod.ActiveDirectoryIntegrated
                : authentication == AzureInteractive ? SqlAuthenticationMethod.ActiveDirectoryInteractive
                : authentication == SqlServerAuthentication ? SqlAuthenticationMethod.SqlPassword
                : SqlAuthenticationMethod.NotSpecified;
        }

        /// <summary>
        /// True when the fields hold what a connection needs: a server, a login where the authentication
        /// needs one, and a database unless only a server is asked for. Unless
        /// <paramref name="silent"/>, what is missing is shown.
        /// </summary>
        public bool ValidateUserInput(bool silent)
        {
            SaveOptions();
            // Checked in this order, and only the first missing value is reported. Whether a login
            // is needed comes from m_login.Enabled, which UpdateFields sets. The password is never
            // required.
            string missing = string.IsNullOrEmpty(Session.ServerName) ? "Enter the server."
                : m_login.Enabled && string.IsNullOrEmpty(Session.Login) ? "Enter the login."
                : !IsServerOnly && string.IsNullOrEmpty(Session.DatabaseName) ? "Enter the database."
                : null;
            if (missing != null && !silent)
            {
                MetroMessage.Warning(this, missing);
            }
            return missing == null;
        }

        /// <summary>
        /// Opens a connection with <see cref="Session"/>; shows why when it fails.
        /// </summary>
        public bool CheckConnection()
        {
            SaveOptions();
            try
            {
                Cursor = Cursors.WaitCursor;
                // The connection is only opened and closed again. Any exception counts as failure
                // and is shown.
                using (SqlConnection connection = new SqlConnection(Session.ConnectionString))
                {
                    connection.Open();
                }
                return true;
            }
            catch (Exception ex)
            {
                MetroMessage.Exception(this, ex);
                return false;
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Shows the Azure Active Directory settings (client id and redirect URL) of the session's server
        /// for editing.
        /// </summary>
        public void ShowAzureSqlConnectionOptionsForm()
        {
            SaveOptions();
            // Edits go to a clone, so Cancel leaves Session's settings as they were.
            AzureInteractiveClient client = (Session.AzureInteractive ?? new AzureInteractiveClient()).Clone();
            using (Form form = new Form { Text = "Azure options", FormBorderStyle = FormBorderStyle.FixedDialog, StartPosition = FormStartPosition.CenterParent, AutoSize = true, AutoSizeMode = AutoSizeMode.GrowAndShrink, MinimizeBox = false, MaximizeBox = false })
            {
                TableLayoutPanel layout = new TableLayoutPanel { ColumnCount = 2, AutoSize = true, Dock = DockStyle.Fill };
                TextBox clientId = new TextBox { Text = client.ClientId, Width = 300 };
                TextBox redirectUrl = new TextBox { Text = client.RedirectUrl, Width = 300 };
                Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK };
                Button cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
                layout.Controls.Add(new Label { Text = "Client id:", AutoSize = true });
                layout.Controls.Add(clientId);
                layout.Controls.Add(new Label { Text = "Redirect URL:", AutoSize = true });
                layout.Controls.Add(redirectUrl);
                layout.Controls.Add(ok);
                layout.Controls.Add(cancel);
                form.Controls.Add(layout);
                form.AcceptButton = ok;
                form.CancelButton = cancel;
                if (form.ShowDialog(this) == DialogResult.OK)
                {
                    // On OK the settings are tied to the server now in the field, set on Session
                    // and saved to AzureInteractiveOptions.
                    client.ServerName = Session.ServerName;
                    client.ClientId = clientId.Text.Trim();
                    client.RedirectUrl = redirectUrl.Text.Trim();
                    Session.AzureInteractive = client;
                    AzureInteractiveOptions.Instance.Save(client);
                    RaiseOptionsChanged();
                }
            }
        }

        /// <summary>
        /// The table has two columns and fills row by row, so each call adds one row: the caption,
        /// then the control.
        /// </summary>
        private void AddRow(string caption, Control control)
        {
            m_layout.Controls.Add(new Label { Text = caption, AutoSize = true, Anchor = AnchorStyles.Left });
            m_layout.Controls.Add(control);
        }

        private void FillAuthentications()
        {
            // The selection is kept across the refill when its item is still offered. Otherwise,
            // e.g. an Azure method after Azure is turned off, it falls back to the first item,
            // Windows Authentication.
            object selected = m_authentication.SelectedItem;
            m_authentication.Items.Clear();
            m_authentication.Items.Add(WindowsAuthentication);
            m_authentication.Items.Add(SqlServerAuthentication);
            if (m_azureAuthenticationEnabled)
            {
                m_authentication.Items.AddRange(new object[] { AzurePassword, AzureIntegrated, AzureInteractive });
            }
            m_authentication.SelectedItem = selected;
            if (m_authentication.SelectedIndex < 0)
            {
                m_authentication.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// The Azure methods map by themselves. Any other method, SqlPassword or NotSpecified, is
        /// decided by TrustedConnection alone.
        /// </summary>
        private static string AuthenticationName(MsSQLConnectionInfo session)
        {
            switch (session.AuthenticationMethod)
            {
                case SqlAuthenticationMethod.ActiveDirectoryPassword:
                    return AzurePassword;
                case SqlAuthenticationMethod.ActiveDirectoryIntegrated:
                    return AzureIntegrated;
                case SqlAuthenticationMethod.ActiveDirectoryInteractive:
                    return AzureInteractive;
                default:
                    return session.TrustedConnection ? WindowsAuthentication : SqlServerAuthentication;
            }
        }

        private void UpdateFields()
        {
            string authentication = m_authentication.SelectedItem as string;
            // A login is needed for SQL Server, Azure password and Azure interactive; a password
            // only for the first two. Windows and Azure integrated need neither, and Remember
            // password follows the password field.
            bool needsLogin = authentication == SqlServerAuthentication || authentication == AzurePassword || authentication == AzureInteractive;
            m_login.Enabled = needsLogin;
            m_password.Enabled = authentication == SqlServerAuthentication || authentication == AzurePassword;
            m_rememberPassword.Enabled = m_password.Enabled;
        }

        private void RaiseOptionsChanged()
        {
            if (m_loading)
            {
                return;
            }
            SaveOptions();
            OptionsChanged?.Invoke();
        }

        /// <summary>
        /// Lists the databases of the server in the database field (the system databases only when
        /// <see cref="ShowSystemDatabases"/>).
        /// </summary>
        private void FillDatabases()
        {
            SaveOptions();
            if (string.IsNullOrEmpty(Session.ServerName))
            {
                return;
            }
            // A copy with no database, so the list comes even when the typed database doesn't
            // exist. Session keeps its database.
            MsSQLConnectionInfo server = new MsSQLConnectionInfo();
            server.CopyFrom(Session);
            server.DatabaseName = string.Empty;
            List<string> names = new List<string>();
            try
            {
                Cursor = Cursors.WaitCursor;
                using (SqlConnection connection = new SqlConnection(server.ConnectionString))
                using (SqlCommand command = new SqlCommand("SELECT name FROM sys.databases WHERE @all = 1 OR database_id > 4 ORDER BY name", connection))
                {
                    command.Parameters.Add("@all", SqlDbType.Bit).Value = ShowSystemDatabases;
                    connection.Open();
                    using (SqlDataReader reader = command.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            names.Add(reader.GetString(0));
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // On failure the list ends up empty.
                MetroMessage.Exception(this, ex);
            }
            finally
            {
                Cursor = Cursors.Default;
            }
            // The typed text is kept across the refill of the items.
            string text = m_database.Text;
            m_database.Items.Clear();
            m_database.Items.AddRange(names.ToArray());
            m_database.Text = text;
        }

        private void BrowseServers()
        {
            try
            {
                Cursor = Cursors.WaitCursor;
                // Lists the SQL Server instances that answer on the local network. The form waits
                // until the search ends.
                DataTable servers = System.Data.Sql.SqlDataSourceEnumerator.Instance.GetDataSources();
                m_server.Items.Clear();
                foreach (DataRow row in servers.Rows)
                {
                    // A default instance has no instance name and is listed as the server alone; a
                    // named one is listed as SERVER\INSTANCE.
                    string instance = row["InstanceName"] as string;
                    m_server.Items.Add(string.IsNullOrEmpty(instance) ? row["ServerName"].ToString() : row["ServerName"] + "\\" + instance);
                }
                // The list is dropped down only when something was found.
                m_server.DroppedDown = m_server.Items.Count > 0;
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
