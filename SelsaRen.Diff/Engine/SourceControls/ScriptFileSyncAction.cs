using SelsaRen.Common.SourceControl.Interfaces;
using SelsaRen.Common.SourceControl.UI;
using Microsoft.Win32.SafeHandles;
using System.Runtime.ConstrainedExecution;
using System.Security.Permissions;

namespace SelsaRen.Diff.Engine.SourceControls
{
    /// <summary>
    /// Actions related to both the source control item which the script file maps to, and the file itself.
    /// </summary>
    internal enum ScriptFileSyncAction
    {
        /// <summary>
        /// Add the script file to the ScriptLocation source control item (both write the file in the folder
        /// or add the file to the item).
        /// </summary>
        Add = 0,

        /// <summary>
        /// Replace the file located at the ScriptLocation source control with this file (edit the file in
        /// the folder, or if there is a checkout overhead, edit and check-in the file).
        /// </summary>
        Update,

        /// <summary>
        /// Complete removal of the ScriptLocation source control item, or existing script file, depending on
        /// whether the latter is in place of the source control item or not.
        /// </summary>
        Delete
    }
}
