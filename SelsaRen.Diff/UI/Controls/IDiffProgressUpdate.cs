using System;
using System.Windows.Forms;
using Microsoft.Win32;

using WinShell = SelsaRen.Common.Shell;
using IOUtility = SelsaRen.Common.IO.Utility;
using DiffUtility = SelsaRen.Common.Shared.Utility;
using SelsaRen.Common.UI.Controls;
using SelsaRen.Common.UI.Controls.Admin;
using SelsaRen.Diff.Engine;
using SelsaRen.Diff.Engine.SourceControls.SC;
using SelsaRen.Diff.Engine.Db.CatalogObjects;

namespace SelsaRen.Diff.UI.Controls
{
    /// <summary>
    /// This is an interface for update embedded progress bar in compare form
    /// </summary>
    public interface IDiffProgressUpdate : IProgressUpdate, IWin32Window
    {
        /// <summary>
        /// Sets the progress based on argument values
        /// </summary>
        /// <param name="text">Text to set</param>
        /// <param name="progress">Progress value</param>
        void SetProgress( string text, int progress = -1 );
    }
}
