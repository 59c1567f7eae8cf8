using System.Collections.Generic;

namespace SelsaRen.Common.SourceControl.Interfaces
{
    /// <summary>
    /// The labels of a source-control item.
    /// </summary>
    public interface ISourceControlLabelCollection : IEnumerable<string>
    {
        /// <summary>
        /// The label of that name, or null when the item has none.
        /// </summary>
        string Find(string name);
    }
}
