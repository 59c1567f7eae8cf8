// Stand-in for SSMS's script factory: it opens query windows and tells the connection of the active one.
using System.Collections.Specialized;
using Microsoft.SqlServer.Management.UI.VSIntegration.Editors;

namespace SqlPackageBase.Interfaces
{
    /// <summary>
    /// Opens query windows.
    /// </summary>
    public interface IScriptFactory
    {
        /// <summary>
        /// Gets the connection of the active query window; null when no query window is open.
        /// </summary>
        CurrentlyActiveWndConnectionInfo CurrentlyActiveWndConnectionInfo { get; }

        /// <summary>
        /// Opens an empty query window connected to the server selected in Object Explorer.
        /// </summary>
        void CreateNewBlankScript(ScriptType scriptType);
    }

    /// <summary>
    /// The connection of a query window.
    /// </summary>
    public class CurrentlyActiveWndConnectionInfo
    {
        /// <summary>
        /// Creates the connection of a window.
        /// </summary>
        public CurrentlyActiveWndConnectionInfo(UIConnectionInfo connectionInfo)
        {
            UIConnectionInfo = connectionInfo;
        }

        /// <summary>
        /// Gets the connection as the connect dialog holds it.
        /// </summary>
        public UIConnectionInfo UIConnectionInfo { get; }
    }

    /// <summary>
    /// A connection as the connect dialog holds it.
    /// </summary>
    public class UIConnectionInfo
    {
        /// <summary>
        /// Gets or sets the server name.
        /// </summary>
        public string ServerName { get; set; }

        /// <summary>
        /// Gets the further options of the connection; "DATABASE" names the database.
        /// </summary>
        public NameValueCollection AdvancedOptions { get; } = new NameValueCollection();

        /// <summary>
        /// Gets or sets the authentication: 0 is Windows authentication, 1 a SQL Server login.
        /// </summary>
        public int AuthenticationType { get; set; }

        /// <summary>
        /// Gets or sets the login.
        /// </summary>
        public string UserName { get; set; }

        /// <summary>
        /// Gets or sets the password.
        /// </summary>
        public string Password { get; set; }

        /// <summary>
        /// Gets or sets whether the password is remembered.
        /// </summary>
        public bool PersistPassword { get; set; }
    }
}
