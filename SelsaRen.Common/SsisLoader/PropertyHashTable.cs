using System.Collections.Generic;

namespace SelsaRen.Common.SsisLoader
{
    /// <summary>
    /// The properties of an element by name.
    /// </summary>
    public class PropertyHashTable : Dictionary<string, Property>
    {
    }
}
