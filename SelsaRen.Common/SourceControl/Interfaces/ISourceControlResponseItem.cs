namespace SelsaRen.Common.SourceControl.Interfaces
{
    /// <summary>
    /// One message of a source-control answer.
    /// </summary>
    public interface ISourceControlResponseItem
    {
        /// <summary>The message.</summary>
        string Message { get; }
        /// <summary>Whether the message tells of an error.</summary>
        bool IsError { get; }
    }
}
