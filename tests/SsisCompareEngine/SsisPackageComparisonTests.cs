using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using SelsaRen.Common.SsisCompareEngine;
using SelsaRen.Common.SsisCompareEngine.Export;
using SelsaRen.Common.SsisLoader;
using SelsaRen.Common.SsisLoader.Connections;
using SelsaRen.Common.SsisLoader.Loaders;
using Xunit;

namespace SelsaRen.Tests.SsisCompareEngine
{
    /// <summary>
    /// SSIS package comparison: .dtsx files loaded by PackageCompare, compared by
    /// PackageCompareEngine and exported by ExportHelper, as the program's SSIS comparison joins
    /// them. One class, so the engine's static comparison flags are never set by two tests at once.
    /// </summary>
    public class SsisPackageComparisonTests : IDisposable
    {
        /// <summary>
        /// A unique folder per test instance keeps the .dtsx files of different tests apart.
        /// </summary>
        private readonly string m_folder = Path.Combine(Path.GetTempPath(), "SsisTests" + Guid.NewGuid().ToString("N"));

        public SsisPackageComparisonTests()
        {
            Directory.CreateDirectory(m_folder);
            // These flags are static and outlive a test; one test below turns IgnoreCase on and
            // relies on this reset for the next one.
            ComparisonOperator.IgnoreCase = false;
            ComparisonOperator.IgnoreLeadingTrailingSpaces = false;
            ComparisonOperator.IgnoreWhiteSpaces = false;
        }

        public void Dispose()
        {
            Directory.Delete(m_folder, true);
        }

        [Fact]
        public void TwoPackageVersionsAreComparedWithoutIgnoredPropertiesAndExportedToXmlHtmlAndXls()
        {
            // The versions differ in BatchSize, in OldFlag against NewFlag, and in the data flow
            // only by DTSID and lineageId (101 against 202).
            string v1 = Write("v1.dtsx", Dtsx("Orders", Variable("BatchSize", "100") + Variable("OldFlag", "0"), DataFlow("Load", "Load orders", "101")));
            string v2 = Write("v2.dtsx", Dtsx("Orders", Variable("BatchSize", "500") + Variable("NewFlag", "1"), DataFlow("Load", "Load orders", "202")));

            VersionComparisonResult result = new PackageCompareEngine().ComparisonResults(Load(v1), Load(v2));

            Assert.Equal(ComparisonStatus.Different, result.Status);
            // Both of these exports are loaded as XML; HTML is checked as plain text below.
            foreach (SsisComparisonResultExportType type in new[] { SsisComparisonResultExportType.EXPORT_XML, SsisComparisonResultExportType.EXPORT_XLS })
            {
                string file = Path.Combine(m_folder, "result-" + type);
                ExportHelper.Export(result, file, type, false);

                XElement package = XElement.Load(file);
                Assert.Equal("Package", package.Name.LocalName);
                XElement batchSize = NamedElement(package, "BatchSize");
                // The export writes Different, SourceOnly and DestinationOnly, while the in-memory
                // results use NotEqual, Missing and NotInSource; both sets must be
                // ComparisonStatus names.
                Assert.Equal(ComparisonStatus.Different, Status(batchSize));
                Assert.Equal("100", batchSize.Descendants("Value").Single().Element("LeftValue").Value);
                Assert.Equal("500", batchSize.Descendants("Value").Single().Element("RightValue").Value);
                Assert.Equal(ComparisonStatus.SourceOnly, Status(NamedElement(package, "OldFlag")));
                Assert.Equal(ComparisonStatus.DestinationOnly, Status(NamedElement(package, "NewFlag")));
                // The data flow differs only in its identifiers and lineage: ignored properties.
                Assert.Equal(ComparisonStatus.Identical, Status(NamedElement(package, "Load")));
                // Ignored properties are left out of the export altogether, not just marked equal.
                Assert.DoesNotContain(package.Descendants(), e => e.Name.LocalName == "ID" || e.Name.LocalName == "lineageId");
            }

            string html = Path.Combine(m_folder, "result.html");
            ExportHelper.Export(result, html, SsisComparisonResultExportType.EXPORT_HTML, true);
            string text = File.ReadAllText(html);
            Assert.Contains("Element: BatchSize", text);
            Assert.Contains("LeftValue: 100", text);
            Assert.Contains("RightValue: 500", text);
            // The identical data flow is not written as an element line in the HTML.
            Assert.DoesNotContain("Element: Load,", text);
        }

        [Fact]
        public void StatusesTellAddedRemovedChangedAndEqualElementsWithTheNamesTheProgramUses()
        {
            string left = Write("left.dtsx", Dtsx("P", Variable("Same", "1") + Variable("Changed", "a") + Variable("Removed", "x"), string.Empty));
            string right = Write("right.dtsx", Dtsx("P", Variable("Same", "1") + Variable("Changed", "b") + Variable("Added", "y"), string.Empty));

            VersionComparisonResult result = new PackageCompareEngine().ComparisonResults(Load(left), Load(right));

            ElementComparisonResult[] variables = result.ElementComparisonResults["Variables"];
            Assert.Equal(ComparisonStatus.Identical, StatusOf(variables, "Same"));
            Assert.Equal(ComparisonStatus.NotEqual, StatusOf(variables, "Changed"));
            Assert.Equal(ComparisonStatus.Missing, StatusOf(variables, "Removed"));
            Assert.Equal(ComparisonStatus.NotInSource, StatusOf(variables, "Added"));
            Assert.Equal(ComparisonStatus.Modified, result.Status);
            // The four are Same, Changed, Removed and Added, with each name counted once across
            // both sides.
            Assert.Equal(4, variables.Length);

            // Static flag; the constructor resets it for the next test.
            ComparisonOperator.IgnoreCase = true;
            string upper = Write("upper.dtsx", Dtsx("P", Variable("Same", "1") + Variable("Changed", "A") + Variable("Removed", "X"), string.Empty));
            // The upper-case file differs from left only in the case of the values "a" and "x", so
            // with IgnoreCase on it must compare Equal.
            Assert.Equal(ComparisonStatus.Equal, new PackageCompareEngine().ComparisonResults(Load(left), Load(upper)).Status);
        }

        [Fact]
        public void IgnoredPropertiesAndElementsNeverMakeADifference()
        {
            // Both files turn PackageFormatVersion into TimeStamp with different values, and the
            // data flows differ in lineageId; none of this may count as a difference.
            string left = Write("left.dtsx", Dtsx("P", Variable("V", "1"), DataFlow("Load", "d", "1")).Replace("PackageFormatVersion\">8", "TimeStamp\">1"));
            string right = Write("right.dtsx", Dtsx("P", Variable("V", "1") + Variable("RowCountIn", "5"), DataFlow("Load", "d", "2")).Replace("PackageFormatVersion\">8", "TimeStamp\">2"));

            VersionComparisonResult result = new PackageCompareEngine().ComparisonResults(Load(left), Load(right));

            Assert.Equal(ComparisonStatus.Equal, result.Status);
            Assert.DoesNotContain(result.PropertyComparisonResults, p => p.PropertyName == "ID" || p.PropertyName == "TimeStamp");
            // The extra RowCountIn variable on the right is ignored, so only V is compared.
            Assert.Single(result.ElementComparisonResults["Variables"]);
        }

        [Fact]
        public void AMissingPackageVersionIsReportedWithItsResourceText()
        {
            SsisPackageComparisonEngineException error = Assert.Throws<SsisPackageComparisonEngineException>(
                () => new PackageCompareEngine().ComparisonResults(null, new PackageVersion()));

            Assert.Equal("Left package version does not exist.", error.Message);
        }

        [Fact]
        public void DtsxFilesOfBothFormatsLoadWithFilterSystemVariablesAndLoadErrors()
        {
            // The 2005/2008 format keeps the names and identifiers in DTS:Property children.
            string old = Write("old.dtsx",
                "<DTS:Executable xmlns:DTS=\"www.microsoft.com/SqlServer/Dts\" DTS:ExecutableType=\"MSDTS.Package.1\">" +
                "<DTS:Property DTS:Name=\"ObjectName\">Legacy</DTS:Property><DTS:Property DTS:Name=\"DTSID\">{11111111-1111-1111-1111-111111111111}</DTS:Property>" +
                "<DTS:Variable><DTS:Property DTS:Name=\"Namespace\">System</DTS:Property><DTS:Property DTS:Name=\"ObjectName\">Propagate</DTS:Property></DTS:Variable>" +
                "<DTS:Variable><DTS:Property DTS:Name=\"Namespace\">User</DTS:Property><DTS:Property DTS:Name=\"ObjectName\">Mine</DTS:Property></DTS:Variable>" +
                "<DTS:ConnectionManager><DTS:Property DTS:Name=\"ObjectName\">Db</DTS:Property></DTS:ConnectionManager>" +
                "</DTS:Executable>");
            string broken = Write("broken.dtsx", "<DTS:Executable");

            PackageCompare compare = new PackageCompare();
            compare.Initialize(null, null, null, null, null, null, null, null);
            // The filter is set before loading, so ConnectionManager elements are never loaded at
            // all.
            compare.Filter["ConnectionManager"].FilterValue = FilterValueType.Ignore;
            compare.ConnectToFileSystem(new SsisFileSystemConnection(new[] { old, broken }));
            // Loading goes on past the broken file and stores its error on its own list item
            // instead of throwing.
            compare.ReloadPackageMetadata(true, false, null);

            // The list follows the order in which the files were passed.
            PackageVersion legacy = compare.BackgroundLoadingPackagesList[0].PackageVersion;
            Assert.Equal("Legacy", legacy.Name);
            Assert.Equal("{11111111-1111-1111-1111-111111111111}", legacy.ID);
            // Only the User-namespace variable remains; the System one is filtered out.
            Assert.Equal(new[] { "Mine" }, legacy.Elements["Variables"].Cast<NamedElement>().Select(v => v.Name));
            Assert.False(legacy.Elements.ContainsKey("ConnectionManager"));
            Assert.Null(compare.BackgroundLoadingPackagesList[0].LoadingException);
            Assert.Null(compare.BackgroundLoadingPackagesList[1].PackageVersion);
            Assert.IsType<SsisPackageComparisonEngineException>(compare.BackgroundLoadingPackagesList[1].LoadingException);
        }

        [Fact]
        public void AProjectFileListsThePackagesOfItsManifest()
        {
            string project = Write("Sales.dtproj",
                "<Project xmlns:SSIS=\"www.microsoft.com/SqlServer/SSIS\"><DeploymentModel>Project</DeploymentModel>" +
                "<DeploymentModelSpecificContent><Manifest><SSIS:Project SSIS:ProtectionLevel=\"DontSaveSensitive\">" +
                "<SSIS:Packages><SSIS:Package SSIS:Name=\"Load.dtsx\" SSIS:EntryPoint=\"1\" /><SSIS:Package SSIS:Name=\"Clean.dtsx\" SSIS:EntryPoint=\"1\" /></SSIS:Packages>" +
                "</SSIS:Project></Manifest></DeploymentModelSpecificContent></Project>");

            SsisProjectMetadataLoader loader = new SsisProjectMetadataLoader();
            loader.ConnectToFileSystem(new SsisProjectFileSystemConnection(new[] { project }));
            loader.ReloadProjectMetadata(false);

            // The manifest's package order is kept.
            Assert.Equal(new[] { "Load.dtsx", "Clean.dtsx" }, loader.ProjectMetadataList[0].DeploymentModelSpecificContent.Manifest.Project.Packages.Select(p => p.Name));

            // Connecting to a missing file succeeds; the error only comes from
            // ReloadProjectMetadata.
            loader.ConnectToFileSystem(new SsisProjectFileSystemConnection(new[] { Path.Combine(m_folder, "none.dtproj") }));
            Assert.Throws<SsisPackageComparisonEngineException>(() => loader.ReloadProjectMetadata(false));
        }

        /// <summary>
        /// Loads one package as the program's Package.Reload does, and drops its location as
        /// PackageProject.ReloadAndCompare does.
        /// </summary>
        private static PackageVersion Load(string path)
        {
            PackageCompare compare = new PackageCompare();
            compare.Initialize(null, null, null, null, null, null, null, null);
            compare.ConnectToFileSystem(new SsisFileSystemConnection(new[] { path }));
            compare.ReloadPackageMetadata(true, false, null);

            PackagesListItem item = compare.BackgroundLoadingPackagesList.Single();
            Assert.Null(item.LoadingException);
            // The files compared in these tests always have different paths.
            item.PackageVersion.Properties.Remove("PackageLocation");
            return item.PackageVersion;
        }

        private string Write(string name, string content)
        {
            string path = Path.Combine(m_folder, name);
            File.WriteAllText(path, content);
            return path;
        }

        private static string Dtsx(string name, string variables, string executables)
        {
            // This is the newer format, with names and identifiers in attributes; each call gets a
            // fresh DTSID, so compared packages never share IDs.
            return "<?xml version=\"1.0\"?>" +
                "<DTS:Executable xmlns:DTS=\"www.microsoft.com/SqlServer/Dts\" DTS:refId=\"Package\" DTS:ExecutableType=\"Microsoft.Package\" DTS:DTSID=\"" + NewId() + "\" DTS:ObjectName=\"" + name + "\">" +
                "<DTS:Property DTS:Name=\"PackageFormatVersion\">8</DTS:Property>" +
                "<DTS:Variables>" + variables + "</DTS:Variables>" +
                "<DTS:Executables>" + executables + "</DTS:Executables>" +
                "</DTS:Executable>";
        }

        private static string Variable(string name, string value)
        {
            return "<DTS:Variable DTS:DTSID=\"" + NewId() + "\" DTS:Namespace=\"User\" DTS:ObjectName=\"" + name + "\">" +
                "<DTS:VariableValue DTS:DataType=\"8\">" + value + "</DTS:VariableValue></DTS:Variable>";
        }

        private static string DataFlow(string name, string description, string lineageId)
        {
            return "<DTS:Executable DTS:refId=\"Package\\" + name + "\" DTS:DTSID=\"" + NewId() + "\" DTS:ObjectName=\"" + name + "\" DTS:Description=\"" + description + "\">" +
                "<DTS:ObjectData><pipeline version=\"1\"><components><component refId=\"Package\\" + name + "\\Source\" name=\"Source\">" +
                "<properties><property name=\"SqlCommand\" dataType=\"System.String\">SELECT OrderId FROM Orders</property></properties>" +
                "<outputs><output refId=\"Package\\" + name + "\\Source.Outputs[Output]\" name=\"Output\"><outputColumns>" +
                "<outputColumn refId=\"Package\\" + name + "\\Source.Outputs[Output].Columns[OrderId]\" name=\"OrderId\" dataType=\"i4\" lineageId=\"" + lineageId + "\" />" +
                "</outputColumns></output></outputs></component></components></pipeline></DTS:ObjectData></DTS:Executable>";
        }

        private static string NewId()
        {
            // Braced, upper-case GUIDs, the same shape as the legacy file's DTSID.
            return "{" + Guid.NewGuid().ToString().ToUpperInvariant() + "}";
        }

        private static XElement NamedElement(XElement root, string name)
        {
            // Single fails the test if the export lists a name twice or not at all.
            return root.Descendants("Element").Single(e => (string)e.Attribute("name") == name);
        }

        private static ComparisonStatus Status(XElement element)
        {
            // Enum.Parse throws on any status text that is not an exact ComparisonStatus name.
            return (ComparisonStatus)Enum.Parse(typeof(ComparisonStatus), (string)element.Attribute("status"));
        }

        private static ComparisonStatus StatusOf(ElementComparisonResult[] results, string name)
        {
            // Cast throws if any variable result is not a named element result.
            return results.Cast<NamedElementComparisonResult>().Single(r => r.ElementName == name).Status;
        }
    }
}
