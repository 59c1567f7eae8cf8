using System;

namespace SelsaRen.Common.MergeDiff.UI.Commands
{
    /// <summary>
    /// A command of the script comparison, such as going to the next difference.
    /// </summary>
    public class DiffCommand
    {
        private readonly Action m_action;

        /// <summary>Creates the command that runs an action.</summary>
        public DiffCommand(Action action)
        {
            m_action = action;
        }

        /// <summary>Runs the command.</summary>
        public void Execute()
        {
            m_action();
        }
    }
}
