using System.Collections.Generic;

namespace SelsaRen.Common.SsisLoader
{
    /// <summary>
    /// The child elements of one kind. Elements are paired with the other side's by the values of
    /// the key properties, or by position when there are no key names.
    /// </summary>
    public class ElementCollection : List<Element>
    {
        /// <summary>
        /// Creates an empty collection matched by the given key property names.
        /// </summary>
        public ElementCollection(params string[] keyNames)
        {
            KeyNames = keyNames ?? new string[0];
        }

        /// <summary>
        /// The names of the properties that identify an element of this collection.
        /// </summary>
        public string[] KeyNames { get; private set; }
    }
}
