/*
 * Signals an unexpected switch value, appending the value's ToString text to a localized message
 * prefix.
 */
using System;
using SelsaRen.Diff.Shared.Properties;

namespace SelsaRen.Diff.Shared.Engine
{
    [Serializable()]
    public sealed class ECaseException : ApplicationException
    {
        public ECaseException(object switchParameter)
            : base(strings.IncorrectSwitchCase + switchParameter.ToString())
        { }
    }
}
