// Part of the stand-in for the maker's source-control driver plug-ins: the answer of an operation
// on the folder repository (ISourceControlResponse), with its messages.
using System.Collections.Generic;
using System.Linq;
using SelsaRen.Common.SourceControl.Interfaces;

namespace SelsaRen.SourceControl.Folder
{
    /// <summary>
    /// What an operation on the folder repository answered.
    /// </summary>
    public class FolderResponse : ISourceControlResponse
    {
        private readonly List<FolderResponseItem> m_items = new List<FolderResponseItem>();

        /// <summary>
        /// An answer of one message; <paramref name="isError"/> tells whether the operation failed.
        /// </summary>
        public FolderResponse(string message, bool isError)
        {
            Add(message, isError);
        }

        /// <summary>
        /// An answer with no message yet.
        /// </summary>
        public FolderResponse()
        {
        }

        /// <summary>
        /// Adds a message to the answer.
        /// </summary>
        public void Add(string message, bool isError)
        {
            m_items.Add(new FolderResponseItem(message, isError));
        }

        /// <inheritdoc/>
        public bool IsEmpty
        {
            get { return m_items.Count == 0; }
        }

        /// <inheritdoc/>
        public bool IsError
        {
            get { return m_items.Any(i => i.IsError); }
        }

        /// <inheritdoc/>
        public string ErrorMessage
        {
            get { return string.Join("\n", m_items.Where(i => i.IsError).Select(i => i.Message)); }
        }

        /// <inheritdoc/>
        public IEnumerable<ISourceControlResponseItem> Items
        {
            get { return m_items; }
        }
    }

    /// <summary>
    /// One message of an answer of the folder repository.
    /// </summary>
    public class FolderResponseItem : ISourceControlResponseItem
    {
        /// <summary>
        /// Creates a message.
        /// </summary>
        public FolderResponseItem(string message, bool isError)
        {
            Message = message;
            IsError = isError;
        }

        /// <inheritdoc/>
        public string Message { get; }

        /// <inheritdoc/>
        public bool IsError { get; }
    }
}
