using System.Collections.Generic;

namespace SelsaRen.Common.Cli
{
    /// <summary>
    /// A switch that takes one text value: <c>/name:value</c>.
    /// </summary>
    public class CliStringSwitch : CliSwitch
    {
        private readonly string m_default;
        private string m_value;

        /// <summary>
        /// Creates the switch, empty when not given.
        /// </summary>
        public CliStringSwitch(string shortName, string fullName, string description)
            : this(shortName, fullName, description, string.Empty)
        {
        }

        /// <summary>
        /// Creates the switch with its value when not given.
        /// </summary>
        public CliStringSwitch(string shortName, string fullName, string description, string defaultValue)
            : this(shortName, fullName, description, defaultValue, false)
        {
        }

        /// <summary>
        /// Creates the switch; the value of a password switch is never shown in output or telemetry.
        /// </summary>
        public CliStringSwitch(string shortName, string fullName, string description, string defaultValue, bool isPassword)
            : base(shortName, fullName, description)
        {
            m_default = defaultValue;
            IsPassword = isPassword;
        }

        /// <summary>Whether the value is secret.</summary>
        public bool IsPassword { get; }

        /// <summary>The value given, or the default when the switch was not given.</summary>
        public string StringValue
        {
            get { return IsApplied ? m_value : m_default; }
        }

        /// <summary>The value when the switch is not given.</summary>
        protected string DefaultValue
        {
            get { return m_default; }
        }

        /// <inheritdoc/>
        public override object Value
        {
            get { return StringValue; }
        }

        /// <inheritdoc/>
        protected override string ValueAsText
        {
            get { return IsPassword ? "********" : StringValue ?? string.Empty; }
        }

        /// <inheritdoc/>
        protected override void ParseValues(IList<string> values)
        {
            if (values.Count != 1)
            {
                throw WrongValueCount("one value, as /" + AppliedName + ":value");
            }
            m_value = ParseValue(values[0]);
        }

        /// <summary>
        /// Turns the text given into the value.
        /// </summary>
        protected virtual string ParseValue(string value)
        {
            return value;
        }

        /// <inheritdoc/>
        protected override string[] GetHelpForArguments()
        {
            if (string.IsNullOrEmpty(m_default) || IsPassword)
            {
                return new string[0];
            }
            return new[] { "Default: " + m_default };
        }
    }
}
