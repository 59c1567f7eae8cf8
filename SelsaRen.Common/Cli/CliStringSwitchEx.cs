using System;

namespace SelsaRen.Common.Cli
{
    /// <summary>
    /// A text switch that also takes the words None [n] (<see cref="IsNoneApplied"/>) and
    /// Default [dft] (the default value).
    /// </summary>
    public class CliStringSwitchEx : CliStringSwitch
    {
        /// <summary>
        /// Creates the switch with its value when not given or given as Default.
        /// </summary>
        public CliStringSwitchEx(string shortName, string fullName, string description, string defaultValue)
            : base(shortName, fullName, description, defaultValue)
        {
        }

        /// <summary>Whether the switch was given as None [n].</summary>
        public bool IsNoneApplied { get; private set; }

        /// <inheritdoc/>
        protected override string ParseValue(string value)
        {
            if (IsNone(value))
            {
                IsNoneApplied = true;
                return DefaultValue;
            }
            if (IsDefault(value))
            {
                return DefaultValue;
            }
            return value;
        }

        internal static bool IsNone(string value)
        {
            return string.Equals(value, "n", StringComparison.OrdinalIgnoreCase) ||
                   string.Equals(value, "none", StringComparison.OrdinalIgnoreCase);
        }

        internal static bool IsDefault(string value)
        {
            return string.Equals(value, "dft", StringComparison.OrdinalIgnoreCase) ||
                   string.Equals(value, "default", StringComparison.OrdinalIgnoreCase);
        }

        /// <inheritdoc/>
        protected override void OnReset()
        {
            IsNoneApplied = false;
        }

        /// <inheritdoc/>
        protected override string[] GetHelpForArguments()
        {
            return new[] { "None [n] - sets the value to none", "Default [dft] - uses the default value" };
        }
    }
}
