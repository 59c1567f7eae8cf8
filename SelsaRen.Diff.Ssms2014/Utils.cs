using System;
using System.Windows.Forms;
using SelsaRen.Diff.Integration;

namespace SelsaRen.Diff.Ssms
{
    /// <summary>
    /// Helpers of the add-in.
    /// </summary>
    internal static class Utils
    {
        /// <summary>
        /// Reports an exception of the add-in: it goes to the add-in's log with the studio's version.
        /// </summary>
        /// <param name="ex">The exception to report.</param>
        internal static void DisplayExceptionReporter(Exception ex)
        {
            string userInfo = "Microsoft SQL Server Management Studio " + Application.ProductVersion;
            LogHelper.LogException(string.Format("Reported Exception in Utils.DisplayExceptionReporter() ({0});", userInfo), ex);
        }
    }
}
