using System;

namespace SelsaRen.Common.Cli
{
    /// <summary>
    /// The short name by which a member of an enum that a <see cref="CliEnumSwitch"/> takes can be given
    /// on the command line, beside its full name.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = false)]
    public sealed class CliAliasAttribute : Attribute
    {
        /// <summary>
        /// Creates the alias.
        /// </summary>
        public CliAliasAttribute(string alias)
        {
            Alias = alias;
        }

        /// <summary>
        /// The short name.
        /// </summary>
        public string Alias { get; }
    }
}
