using System.Drawing;
using SelsaRen.Common.SC;

namespace SelsaRen.Common.SourceControl.UI.Forms
{
    /// <summary>
    /// What the source-control wizard starts from: the product it runs in, the connection it
    /// shows first, the script folder layout and the window icon.
    /// </summary>
    public class WizardParameters
    {
        /// <summary>
        /// Creates the parameters; <paramref name="connection"/>, <paramref name="map"/> and
        /// <paramref name="icon"/> may be null.
        /// </summary>
        public WizardParameters(string productName, ISCConnectionInfo connection, DbTypeToFileNameMap map, Icon icon)
        {
            ProductName = productName;
            Connection = connection;
            Map = map;
            Icon = icon;
        }

        /// <summary>The name of the product (shown in the wizard's caption).</summary>
        public string ProductName { get; }

        /// <summary>The connection shown first, or null.</summary>
        public ISCConnectionInfo Connection { get; }

        /// <summary>The layout of the scripts in the repository, or null for the default one.</summary>
        public DbTypeToFileNameMap Map { get; }

        /// <summary>The icon of the wizard's window, or null.</summary>
        public Icon Icon { get; }
    }
}
