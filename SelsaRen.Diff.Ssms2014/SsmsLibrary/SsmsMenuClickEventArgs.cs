using System;

namespace SelsaRen.Diff.Ssms.SsmsLibrary
{
    /// <summary>
    /// Event data of a click on a <see cref="SsmsMenuItem"/>: the item and the context of the node
    /// whose context menu holds it.
    /// </summary>
    public class SsmsMenuClickEventArgs : EventArgs
    {
        /// <summary>
        /// Creates the event data of a click.
        /// </summary>
        /// <param name="menuItem">The item that was clicked.</param>
        /// <param name="nodeContext">The context of the item's node.</param>
        public SsmsMenuClickEventArgs(SsmsMenuItem menuItem, SsmsNodeContext nodeContext)
        {
            MenuItem = menuItem;
            NodeContext = nodeContext;
        }

        /// <summary>
        /// Gets the item that was clicked.
        /// </summary>
        public SsmsMenuItem MenuItem { get; private set; }

        /// <summary>
        /// Gets the context (server, database, login) of the item's node.
        /// </summary>
        public SsmsNodeContext NodeContext { get; private set; }
    }
}
