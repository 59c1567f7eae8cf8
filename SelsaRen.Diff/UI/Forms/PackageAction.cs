/*
 * Names the two kinds of package that can be generated: C# source code or an executable.
 */
using System.Windows.Forms;
using SharedMessages = SelsaRen.Diff.Engine.Messages.Messages;
using DevExpress.XtraEditors;
using SelsaRen.Common.Controllers;
using SelsaRen.Common.Shell;
using SelsaRen.Diff.Engine.Db.CatalogObjects;
using SelsaRen.Diff.Engine.Options;
using SelsaRen.Common.Dependency;
using SelsaRen.Diff.Engine.SourceControls;

namespace SelsaRen.Diff.UI.Forms
{
    /// <summary>
    /// The members have no explicit values, so CSharp is 0 and Executable is 1 when cast to or from
    /// an integer.
    /// </summary>
    public enum PackageAction
    {
        /// <summary>
        /// Generate C# package
        /// </summary>
        CSharp,

        /// <summary>
        /// Generate executable package
        /// </summary>
        Executable
    }
}
