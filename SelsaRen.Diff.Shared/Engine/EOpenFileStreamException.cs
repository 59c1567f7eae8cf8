/*
 * Reports a failure to open a file: the file name is formatted into a localized message using the
 * current culture, and the original exception is kept as the inner exception.
 */
using System;
using System.Globalization;
using System.Security.Permissions;
using SelsaRen.Diff.Shared.Properties;
    
namespace SelsaRen.Diff.Shared.Engine
{
    [Serializable]
    public sealed class EOpenFileStreamException : System.ApplicationException
    {
        public EOpenFileStreamException(string fileName, System.Exception innerException):base(string.Format(CultureInfo.CurrentCulture, SelsaRen.Diff.Shared.Properties.strings.ErrorDuringOpenFile, fileName), innerException) {}
    }
}
