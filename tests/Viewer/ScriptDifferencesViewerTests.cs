using System.IO;
using System.Linq;
using System.Windows.Forms;
using SelsaRen.Diff.ScriptDifferencesViewer;
using SelsaRen.Diff.Shared.UI.Controls.MainGrid;
using Xunit;

namespace SelsaRen.Tests.Viewer
{
    /// <summary>
    /// The script differences viewer: two script files compared side by side.
    /// </summary>
    public class ScriptDifferencesViewerTests
    {
        [Fact]
        public void MainForm_ComparesTheTwoFilesThroughMergeDiffTool()
        {
            string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(folder);
            try
            {
                string source = Path.Combine(folder, "a.sql");
                string destination = Path.Combine(folder, "b.sql");
                // The files differ only in one column type, so the comparison has a difference to
                // report.
                File.WriteAllText(source, "CREATE TABLE t (\r\n  a int\r\n)\r\nGO\r\n");
                File.WriteAllText(destination, "CREATE TABLE t (\r\n  a bigint\r\n)\r\nGO\r\n");
                // The form reads these static properties, so they must be set before it is
                // constructed; they stay set for later tests.
                MainForm.SourceScriptFileName = source;
                MainForm.DestinationScriptFileName = destination;

                using (var form = new MainForm())
                {
                    // The comparison runs when the form is shown.
                    form.Show();
                    // Pumps the pending messages so the comparison started on Shown runs before
                    // the assert.
                    Application.DoEvents();

                    var tool = form.Controls.OfType<MergeDiffTool>().Single();
                    Assert.False(tool.MergedSessionUI1.NoDifferences);
                }
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void SyntaxLanguage_TakesTheEnumNameTheProgramPasses()
        {
            // CmdLines.GetDiffViewerArguments appends the SyntaxHighlightLanguage value's name.
            MainForm.SyntaxLanguage = "XML";
            Assert.Equal("XML", MainForm.SyntaxLanguage);
            MainForm.SyntaxLanguage = "MsSql";
            // A short name is stored as the full enum name.
            Assert.Equal("MsSqlServer", MainForm.SyntaxLanguage);
        }
    }
}
