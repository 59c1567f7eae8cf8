/*
 * Defines two serializable application exceptions with localized messages. One reports an
 * unexpected switch value. The other reports a file that could not be opened and keeps the
 * underlying exception as its inner exception.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Windows.Forms;
using SelsaRen.Diff.Properties;

namespace SelsaRen.Diff.Engine
{
    [Serializable] public sealed class ECaseException : ApplicationException
    {
        public ECaseException(object switchParameter) : base(strings.IncorrectSwitchCase + switchParameter.ToString())
        {
        }
    }

    [Serializable] public sealed class EOpenFileStreamException : ApplicationException
    {
        public EOpenFileStreamException(string fileName, Exception innerException) : base(
            String.Format(CultureInfo.CurrentCulture, strings.ErrorDuringOpenFile, fileName), innerException)
        {
        }
    }
}
