using System;
using System.Collections.Generic;

namespace SelsaRen.Diff.Ssms.SsmsLibrary
{
    /// <summary>
    /// Event data of a node selected in Object Explorer: the node's context and the add-in's menus.
    /// </summary>
    public class SsmsNodeSelectedEventArgs : EventArgs
    {
        /// <summary>
        /// Creates the event data of a selected node.
        /// </summary>
        /// <param name="nodeContext">The context of the selected node.</param>
        /// <param name="menus">The menus the add-in has put into node context menus.</param>
        public SsmsNodeSelectedEventArgs(SsmsNodeContext nodeContext, List<KeyValuePair<string, SsmsMenu>> menus)
        {
            NodeContext = nodeContext;
            Menus = menus;
        }

        /// <summary>
        /// Gets the context (server, database, login) of the selected node.
        /// </summary>
        public SsmsNodeContext NodeContext { get; private set; }

        /// <summary>
        /// Gets the menus the add-in has put into node context menus, by name.
        /// </summary>
        public List<KeyValuePair<string, SsmsMenu>> Menus { get; private set; }
    }
}
