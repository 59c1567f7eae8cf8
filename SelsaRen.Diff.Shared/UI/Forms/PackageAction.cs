namespace SelsaRen.Diff.Shared.UI.Forms
{
    /// <summary>
    /// Available package output options
    /// </summary>
    public enum PackageAction
    {
        /// <summary>
        /// Output package in the form of C# source code
        /// </summary>
        CSharp,

        /// <summary>
        /// Output package in the form of an executable
        /// </summary>
        Executable,
    }
}
