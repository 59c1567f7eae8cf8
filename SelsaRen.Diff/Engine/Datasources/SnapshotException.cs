using System;

namespace SelsaRen.Diff.Engine.Datasources
{
    /// <summary>
    /// SnapshotException class
    /// </summary>
    public class SnapshotException : Exception 
    {
        /// <summary>
        /// SnapshotException constructor
        /// </summary>
        /// <param name="message">Exception message</param>
        public SnapshotException(string message) : base(message) {}
    }
}
