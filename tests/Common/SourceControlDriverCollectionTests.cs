using System;
using System.ComponentModel;
using System.IO;
using SelsaRen.Common.SC;
using SelsaRen.Common.SourceControl.Interfaces;
using Xunit;

namespace SelsaRen.Tests.Common
{
    /// <summary>
    /// The source-control drivers are found in the assemblies under an Addins folder and looked
    /// up by their unique name.
    /// </summary>
    public class SourceControlDriverCollectionTests
    {
        [Fact]
        public void FindsTheDriversOfTheAddinsFolderByTheirUniqueName()
        {
            string addins = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"), "Addins");
            string git = Path.Combine(addins, "Git");
            Directory.CreateDirectory(git);
            try
            {
                // The test assembly is copied into a subfolder, so the scan has to look below
                // Addins. Of its types, only the driver counts.
                File.Copy(typeof(TestDriver).Assembly.Location, Path.Combine(git, "TestDriver.dll"));
                // A file that is not a managed assembly is passed over without failing the scan.
                File.WriteAllText(Path.Combine(addins, "native.dll"), "not an assembly");

                SourceControlDriverCollection drivers = new SourceControlDriverCollection(addins);

                Assert.Equal(1, drivers.Count);
                SourceControlDriver driver;
                // Lookup ignores case: "test git" finds "Test Git".
                Assert.True(drivers.TryGetValue("test git", out driver));
                Assert.Equal("Test Git", driver.Descriptor.UniqueName);
                Assert.IsType<TestDriver>(driver.Implementor);
                // Implementor returns the same instance each time it is read.
                Assert.Same(driver.Implementor, driver.Implementor);
                Assert.False(drivers.TryGetValue("Subversion", out driver));
                Assert.Null(driver);
            }
            finally
            {
                try
                {
                    // The GUID folder above Addins is deleted, not only Addins itself.
                    Directory.Delete(Path.GetDirectoryName(addins), true);
                }
                catch (IOException)
                {
                    // The copied assembly stays loaded; the temp folder is left then.
                }
                catch (UnauthorizedAccessException)
                {
                }
            }
        }

        [Fact]
        public void AFolderWithoutDriversGivesNone()
        {
            // A folder that does not exist gives an empty collection rather than an exception.
            SourceControlDriverCollection drivers = new SourceControlDriverCollection(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N")));

            Assert.Equal(0, drivers.Count);
        }
    }

    /// <summary>
    /// A driver as a plug-in has it; it is never logged in.
    /// </summary>
    [Description("Test Git")]
    public class TestDriver : ISourceControlImplementor
    {
        public ISourceControlFolder Root => null;
        public ISourceControlChangeSet ChangeSet => null;
        public ISourceControlResponse Login(string connectionString) { return null; }
        public void Logout() { }
        public void RemoveMapping(string localFolder) { }
    }
}
