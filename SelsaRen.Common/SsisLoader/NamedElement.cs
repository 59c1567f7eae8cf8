namespace SelsaRen.Common.SsisLoader
{
    /// <summary>
    /// An element identified by its "Name" property.
    /// </summary>
    public class NamedElement : Element
    {
        /// <summary>
        /// The name of the key property that holds the element's name.
        /// </summary>
        public const string NameProperty = "Name";

        /// <summary>
        /// Creates a named element of the given type in the named collection.
        /// </summary>
        public NamedElement(string elementTypeName, string collectionName)
            : base(elementTypeName, collectionName)
        {
        }

        /// <summary>
        /// The value of the "Name" property; null when the element has none.
        /// </summary>
        public string Name
        {
            get
            {
                Property name;
                if (!Properties.TryGetValue(NameProperty, out name) || name.Value == null)
                {
                    return null;
                }

                return name.Value.ToString();
            }
        }
    }
}
