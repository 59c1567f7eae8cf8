// Stand-in for SSMS's service cache (Microsoft.SqlServer.Management.UI.VSIntegration): the studio's
// services that an add-in reaches through static members. The stand-in host (SsmsStandIn.SsmsHost) fills them.
using System;
using System.Windows.Forms;
using EnvDTE80;
using SqlPackageBase.Interfaces;

namespace Microsoft.SqlServer.Management.UI.VSIntegration
{
    /// <summary>
    /// The studio's services, set by the host before it loads an add-in.
    /// </summary>
    public static class ServiceCache
    {
        /// <summary>
        /// Gets the studio's service provider (it serves the Object Explorer service).
        /// </summary>
        public static IServiceProvider ServiceProvider { get; internal set; }

        /// <summary>
        /// Gets the studio's automation model.
        /// </summary>
        public static DTE2 ExtensibilityModel { get; internal set; }

        /// <summary>
        /// Gets the factory of query windows.
        /// </summary>
        public static IScriptFactory ScriptFactory { get; internal set; }

        /// <summary>
        /// Gets the studio's main window.
        /// </summary>
        public static IWin32Window MainShellWindow { get; internal set; }
    }
}

namespace Microsoft.SqlServer.Management.UI.VSIntegration.Editors
{
    /// <summary>
    /// The kinds of script a new query window holds.
    /// </summary>
    public enum ScriptType
    {
        /// <summary>A Transact-SQL query.</summary>
        Sql
    }
}
