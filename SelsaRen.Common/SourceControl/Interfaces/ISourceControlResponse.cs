using System.Collections.Generic;

namespace SelsaRen.Common.SourceControl.Interfaces
{
    /// <summary>
    /// What a source-control operation answered.
    /// </summary>
    public interface ISourceControlResponse
    {
        /// <summary>Whether the answer holds no message at all.</summary>
        bool IsEmpty { get; }
        /// <summary>Whether the operation failed.</summary>
        bool IsError { get; }
        /// <summary>The error messages, one per line.</summary>
        string ErrorMessage { get; }
        /// <summary>The messages of the answer.</summary>
        IEnumerable<ISourceControlResponseItem> Items { get; }
    }
}
