using System;
using SelsaRen.Common.SourceControl.Interfaces;

namespace SelsaRen.Common.SC
{
    /// <summary>
    /// A source-control operation failed; the item it worked on and the driver's response are kept
    /// when known.
    /// </summary>
    [Serializable]
    public class SourceControlErrorException : Exception
    {
        /// <summary>
        /// Creates the error with its message.
        /// </summary>
        public SourceControlErrorException(string message)
            : base(message)
        {
        }

        /// <summary>
        /// Creates the error with its message, the item the operation worked on and the driver's response.
        /// </summary>
        public SourceControlErrorException(string message, ISourceControlItem item, ISourceControlResponse response)
            : base(message)
        {
            SourceControlItem = item;
            SourceControlResponse = response;
        }

        [NonSerialized]
        private ISourceControlItem m_item;
        [NonSerialized]
        private ISourceControlResponse m_response;

        /// <summary>The item the failed operation worked on, if known.</summary>
        public ISourceControlItem SourceControlItem
        {
            get { return m_item; }
            private set { m_item = value; }
        }

        /// <summary>The driver's response, if any.</summary>
        public ISourceControlResponse SourceControlResponse
        {
            get { return m_response; }
            private set { m_response = value; }
        }
    }
}
