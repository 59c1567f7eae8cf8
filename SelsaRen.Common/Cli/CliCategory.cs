using System.Collections;
using System.Collections.Generic;

namespace SelsaRen.Common.Cli
{
    /// <summary>
    /// A group of switches that the help lists under one heading.
    /// </summary>
    public class CliCategory : IEnumerable<CliSwitch>
    {
        private readonly CliSwitchCollection m_owner;
        private readonly List<CliSwitch> m_switches = new List<CliSwitch>();

        internal CliCategory(CliSwitchCollection owner, string name, string description)
        {
            m_owner = owner;
            Name = name;
            Description = description;
        }

        /// <summary>The name of the category.</summary>
        public string Name { get; }

        /// <summary>The heading the help shows.</summary>
        public string Description { get; }

        /// <summary>
        /// Adds a switch to the category and to the collection.
        /// </summary>
        public void Add(CliSwitch item)
        {
            item.Category = Name;
            m_switches.Add(item);
            m_owner.Add(item);
        }

        /// <summary>
        /// Adds switches to the category and to the collection.
        /// </summary>
        public void AddRange(IEnumerable<CliSwitch> items)
        {
            foreach (CliSwitch item in items)
            {
                Add(item);
            }
        }

        /// <inheritdoc/>
        public IEnumerator<CliSwitch> GetEnumerator()
        {
            return m_switches.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
