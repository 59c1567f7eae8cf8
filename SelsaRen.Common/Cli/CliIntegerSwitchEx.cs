using System.Collections.Generic;
using System.Globalization;

namespace SelsaRen.Common.Cli
{
    /// <summary>
    /// A switch that takes a whole number, or the words None [n] (<see cref="IsNoneApplied"/>) and
    /// Default [dft] (the default value).
    /// </summary>
    public class CliIntegerSwitchEx : CliSwitch
    {
        private readonly int m_default;
        private int m_value;

        /// <summary>
        /// Creates the switch, 0 when not given.
        /// </summary>
        public CliIntegerSwitchEx(string shortName, string fullName, string description)
            : this(shortName, fullName, description, 0)
        {
        }

        /// <summary>
        /// Creates the switch with its value when not given or given as Default.
        /// </summary>
        public CliIntegerSwitchEx(string shortName, string fullName, string description, int defaultValue)
            : base(shortName, fullName, description)
        {
            m_default = defaultValue;
        }

        /// <summary>Whether the switch was given as None [n].</summary>
        public bool IsNoneApplied { get; private set; }

        /// <summary>The number given, or the default.</summary>
        public int IntegerValue
        {
            get { return IsApplied ? m_value : m_default; }
        }

        /// <inheritdoc/>
        public override object Value
        {
            get { return IntegerValue; }
        }

        /// <inheritdoc/>
        protected override void ParseValues(IList<string> values)
        {
            if (values.Count != 1)
            {
                throw WrongValueCount("one value, as /" + AppliedName + ":number");
            }
            string value = values[0].Trim();
            if (CliStringSwitchEx.IsNone(value))
            {
                IsNoneApplied = true;
                m_value = m_default;
            }
            else if (CliStringSwitchEx.IsDefault(value))
            {
                m_value = m_default;
            }
            else if (!int.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out m_value))
            {
                throw InvalidValue(value);
            }
        }

        /// <inheritdoc/>
        protected override void OnReset()
        {
            IsNoneApplied = false;
        }

        /// <inheritdoc/>
        protected override string[] GetHelpForArguments()
        {
            return new[] { "None [n] - sets the value to none", "Default [dft] - " + m_default.ToString(CultureInfo.InvariantCulture) };
        }
    }
}
