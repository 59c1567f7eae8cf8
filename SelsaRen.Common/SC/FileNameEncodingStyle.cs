namespace SelsaRen.Common.SC
{
    /// <summary>
    /// How the server, database, owner and object names are written into script file names.
    /// </summary>
    public enum FileNameEncodingStyle
    {
        /// <summary>Characters a file name can't hold are replaced by '_'.</summary>
        Default = 0,
        /// <summary>
        /// Characters a file name can't hold, and those the source control reserves (% @ #), are
        /// written as %XX (their hexadecimal code).
        /// </summary>
        Escaped,
    }
}
