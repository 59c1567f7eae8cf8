using System;
using System.Collections.Generic;

namespace SelsaRen.Common.Cli
{
    /// <summary>
    /// A switch that turns something on: <c>/name</c> is true; <c>/name:false</c> (or no, off, 0) is false.
    /// </summary>
    public class CliBooleanSwitch : CliSwitch
    {
        private readonly bool m_default;
        private bool m_value;

        /// <summary>
        /// Creates the switch, false when not given.
        /// </summary>
        public CliBooleanSwitch(string shortName, string fullName, string description)
            : this(shortName, fullName, description, false)
        {
        }

        /// <summary>
        /// Creates the switch with its value when not given.
        /// </summary>
        public CliBooleanSwitch(string shortName, string fullName, string description, bool defaultValue)
            : base(shortName, fullName, description)
        {
            m_default = defaultValue;
        }

        /// <summary>The value: true when given without a value, the default when not given.</summary>
        public bool BooleanValue
        {
            get { return IsApplied ? m_value : m_default; }
        }

        /// <inheritdoc/>
        public override object Value
        {
            get { return BooleanValue; }
        }

        /// <inheritdoc/>
        public override bool HasArguments
        {
            get { return false; }
        }

        /// <inheritdoc/>
        protected override void ParseValues(IList<string> values)
        {
            if (values.Count == 0)
            {
                m_value = true;
                return;
            }
            if (values.Count > 1)
            {
                throw WrongValueCount("at most one value");
            }
            switch (values[0].Trim().ToLowerInvariant())
            {
                case "":
                case "true":
                case "yes":
                case "on":
                case "1":
                    m_value = true;
                    break;
                case "false":
                case "no":
                case "off":
                case "0":
                    m_value = false;
                    break;
                default:
                    throw InvalidValue(values[0]);
            }
        }
    }
}
