/*
 * An exception that carries only a message.
 */
using System;

namespace SelsaRen.Diff.Engine.SourceControls
{
    public class ScriptFolderException : Exception
    {
        public ScriptFolderException(string message)
            : base(message)
        {
        }
    }
}
