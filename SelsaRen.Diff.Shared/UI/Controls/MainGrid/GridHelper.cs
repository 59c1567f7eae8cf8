using SelsaRen.Common.UI;

namespace SelsaRen.Diff.Shared.UI.Controls.MainGrid
{
    /// <summary>
    /// The icons of the package comparison tree: packages, their elements (tasks) and properties.
    /// </summary>
    internal static class GridHelper
    {
        internal static readonly Icons.Entry PACKAGE = Icons.SsisPackage;

        internal static readonly Icons.Entry SSIS_TASK = Icons.SsisElement;

        internal static readonly Icons.Entry PROPERTY = Icons.SsisProperty;
    }
}
