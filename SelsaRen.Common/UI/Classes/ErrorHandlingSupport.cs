using System;
using System.Windows.Forms;
using SelsaRen.Common.Logging;
using SelsaRen.Common.UI.Forms;

namespace SelsaRen.Common.UI.Classes
{
    /// <summary>
    /// What the GUI does with an error nothing else handled.
    /// </summary>
    public static class ErrorHandlingSupport
    {
        /// <summary>
        /// Writes the error to the log (when <paramref name="logException"/>) and shows it, with where
        /// the log is.
        /// </summary>
        public static void HandleCrash(IWin32Window owner, Exception ex, bool logException)
        {
            if (logException)
            {
                Logger.Exception(ex);
            }
            MetroMessageInternal.ShowInternal(owner,
                string.Format("An unexpected error occurred:\n\n{0}\n\nThe details are in the log: {1}", ex == null ? string.Empty : ex.Message, Logger.LogFilePath),
                Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
    }
}
