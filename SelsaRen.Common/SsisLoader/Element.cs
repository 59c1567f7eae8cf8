namespace SelsaRen.Common.SsisLoader
{
    /// <summary>
    /// A node of the package model: its properties and its child elements grouped by collection.
    /// </summary>
    public class Element
    {
        private readonly PropertyHashTable m_properties = new PropertyHashTable();
        private readonly ElementCollectionHashTable m_elements = new ElementCollectionHashTable();

        /// <summary>
        /// Creates an element of the given type that belongs to the named collection of its parent.
        /// </summary>
        public Element(string elementTypeName, string collectionName)
        {
            ElementTypeName = elementTypeName;
            CollectionName = collectionName;
        }

        /// <summary>
        /// The kind of the element, e.g. Executable or Variable.
        /// </summary>
        public string ElementTypeName { get; private set; }

        /// <summary>
        /// The name of the parent's collection that holds this element; empty for a package.
        /// </summary>
        public string CollectionName { get; private set; }

        /// <summary>
        /// The element's properties by name.
        /// </summary>
        public PropertyHashTable Properties
        {
            get { return m_properties; }
        }

        /// <summary>
        /// The element's child collections by name.
        /// </summary>
        public ElementCollectionHashTable Elements
        {
            get { return m_elements; }
        }
    }
}
