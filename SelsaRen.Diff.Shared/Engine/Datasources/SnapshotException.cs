/*
 * Exception carrying only a message, used for snapshot errors.
 */
using System;

namespace SelsaRen.Diff.Shared.Engine.Datasources
{
    public class SnapshotException : Exception
    {
        public SnapshotException(string message) : base(message)
        {
        }
    }
}
