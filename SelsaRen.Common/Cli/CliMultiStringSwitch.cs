using System.Collections.Generic;
using System.Linq;

namespace SelsaRen.Common.Cli
{
    /// <summary>
    /// A switch that takes one or more text values: <c>/name:a b</c> or the switch given again.
    /// </summary>
    public class CliMultiStringSwitch : CliSwitch
    {
        private string[] m_values = new string[0];

        /// <summary>
        /// Creates the switch.
        /// </summary>
        public CliMultiStringSwitch(string shortName, string fullName, string description)
            : base(shortName, fullName, description)
        {
        }

        /// <summary>The values given, in order; empty when the switch was not given.</summary>
        public string[] StringArray
        {
            get { return IsApplied ? m_values : new string[0]; }
        }

        /// <inheritdoc/>
        public override object Value
        {
            get { return StringArray; }
        }

        /// <inheritdoc/>
        protected override string ValueAsText
        {
            get { return string.Join(" ", StringArray); }
        }

        /// <inheritdoc/>
        protected override bool AllowsRepetition
        {
            get { return true; }
        }

        /// <inheritdoc/>
        protected override void ParseValues(IList<string> values)
        {
            m_values = values.Where(v => v.Length > 0).ToArray();
            if (m_values.Length == 0)
            {
                throw WrongValueCount("at least one value");
            }
        }
    }
}
