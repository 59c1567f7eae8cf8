using System.IO;
using System.Linq;
using SelsaRen.Common.Extensibility;
using SelsaRen.Diff.Integration.UI.Controls.Compare;
using SelsaRen.Diff.Shared.UI.Controls.Compare;
using Xunit;

namespace SelsaRen.Tests.Addin
{
    /// <summary>
    /// The wrapper add-in (009) with the integration library (008), loaded by the host stand-in.
    /// </summary>
    public class SchemaCompareAddinTests
    {
        /// <summary>
        /// The add-in as the host loads it. Its Initialize also loads the source-control loader, TFS
        /// and engine assemblies of an installed add-in folder, which nothing here builds; the host
        /// logs that and goes on.
        /// </summary>
        [Fact]
        public void AddIn_InTheHost_ShowsItsMenusAndPutsTheSelectedDatabasesIntoTheCompareWindow()
        {
            var host = new WrapperHost();
            try
            {
                host.LoadAddIn(typeof(SelsaRen.Diff.Addin.Addin).Assembly.Location);
                host.MainWindow.Show();
                Assert.Contains("Launch", host.GetMenuItems());
                Assert.Contains("Resources/About...", host.GetMenuItems());
                Assert.Contains("Resources/Activate", host.GetMenuItems());

                // Object Explorer's node menu is there for databases only.
                host.Connect("localhost", null, null, "db1", "db2");
                host.SelectNode("localhost");
                Assert.Empty(host.GetNodeMenuItems());
                host.SelectNode("localhost", "db1");
                host.ClickNodeMenu("Schema compare/Set as source");
                host.SelectNode("localhost", "db2");
                host.ClickNodeMenu("Schema compare/Set as destination");

                var window = Assert.Single(host.Windows);
                var panel = IntegrationCompareControl.Instance.Controls.OfType<AxConnectTo2DB>().Single();
                Assert.Equal("localhost", panel.SourceDataSource.Session.ServerName);
                Assert.Equal("db1", panel.SourceDataSource.Session.DatabaseName);
                Assert.Equal("db2", panel.DestinationDataSource.Session.DatabaseName);
                // The host's Windows authentication sessions carry an empty login.
                Assert.True(panel.SourceDataSource.Session.TrustedConnection);
            }
            finally
            {
                host.MainWindow.Dispose();
            }
        }
    }
}
