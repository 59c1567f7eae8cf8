using System;
using System.IO;

namespace SelsaRen.Common.Logging
{
    /// <summary>
    /// File system work whose failures are logged rather than thrown.
    /// </summary>
    public static class IOHelper
    {
        /// <summary>
        /// Creates a folder (and its parents) when it does not exist; false when it can't be made.
        /// </summary>
        public static bool CreateDirectory(string path)
        {
            try
            {
                Directory.CreateDirectory(path);
                return true;
            }
            catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException || ex is ArgumentException || ex is NotSupportedException)
            {
                Logger.Error("Can't create the folder {0}: {1}", path, ex.Message);
                return false;
            }
        }
    }
}
