namespace SelsaRen.Common.Cli
{
    /// <summary>
    /// Process exit levels that the program's work returns or raises through <see cref="CliException"/>.
    /// </summary>
    public enum ErrorLevel
    {
        /// <summary>The run succeeded.</summary>
        Success = CliCodes.SUCCESS,
        /// <summary>A general error.</summary>
        GeneralError = CliCodes.GENERAL_ERROR,
        /// <summary>A file could not be read or written.</summary>
        IoError = 16,
        /// <summary>A data source could not be exported to a script folder.</summary>
        ScriptFolderExportError = 18
    }
}
