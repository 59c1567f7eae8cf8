using System.Collections.Generic;

namespace SelsaRen.Common.SsisLoader
{
    /// <summary>
    /// The child collections of an element by collection name.
    /// </summary>
    public class ElementCollectionHashTable : Dictionary<string, ElementCollection>
    {
    }
}
