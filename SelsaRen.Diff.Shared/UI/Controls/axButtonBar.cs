using System;
using System.Collections.Generic;
using System.Windows.Forms;


namespace SelsaRen.Diff.Shared.UI.Controls
{
    /// <summary>
    /// Represents a bar containing buttons that are grouped in a collection of expandable sections
    /// </summary>
    public partial class axButtonBar: UserControl
    {
        /// <summary>
        /// Types of nodes
        /// </summary>
        public enum ButtonBarItemType
        {
            /// <summary>
            /// Separator between two nodes
            /// </summary>
            SEPARATOR = 0,

            /// <summary>
            /// Node
            /// </summary>
            NODE,

            /// <summary>
            /// Node which has sub-nodes
            /// </summary>
            PARENT_NODE
        }

        /// <summary>
        /// Button bar node
        /// </summary>
        public class ButtonBarItem
        {
            /// <summary>
            /// Gets or sets the key.
            /// </summary>
            /// <value>
            /// The key.
            /// </value>
            public string Key { get; set; }

            /// <summary>
            /// Gets or sets a value indicating whether the height of a control should be larger than standard one.
            /// </summary>
            /// <value>
            /// Whether larger height of a control should be applied.
            /// </value>
            public bool LargeHeight { get; set; }

            /// <summary>
            /// Nodes
            /// </summary>
            public List<ButtonBarItem> SubNodes = new List<ButtonBarItem>();

            /// <summary>
            /// Gets or sets node type
            /// </summary>
            /// <value>
            /// Node type
            /// </value>
            public ButtonBarItemType NodeType { get; set; }

            /// <summary>
            /// Creates a new instance of <see cref="ButtonBarItem"/>
            /// </summary>
            /// <param name="key">
            /// Unique id of a node
            /// </param>
            /// <param name="largeHeight">
            /// Whether extended height should be applied
            /// </param>
            public ButtonBarItem(string key, bool largeHeight = false)
            {
                // A plain node keeps SubNodes as the empty list from its initializer, so it is
                // never null here.
                Key = key;
                this.LargeHeight = largeHeight;

                NodeType = ButtonBarItemType.NODE; 
            }

            /// <summary>
            /// Creates a new instance of <see cref="ButtonBarItem"/>
            /// </summary>
            public ButtonBarItem()
            {
                // A separator leaves Key null, so code that reads Key has to allow for separators.
                NodeType = ButtonBarItemType.SEPARATOR;
                LargeHeight = false;
            }

            /// <summary>
            /// Creates a new instance of <see cref="ButtonBarItem"/>
            /// </summary>
            /// <param name="key">
            /// Unique id of a node
            /// </param>
            /// <param name="subNodes">
            /// Sub nodes of a node
            /// </param>
            public ButtonBarItem(string key, List<ButtonBarItem> subNodes)
            {
                // SubNodes holds the caller's list itself, so later changes to that list show up
                // in this node. A null argument leaves SubNodes null.
                NodeType = ButtonBarItemType.PARENT_NODE;
                Key = key;
                LargeHeight = false;
                SubNodes = subNodes;
            }
        }
        
        /// <summary>
        /// Contains Filter and Settings menu objects which need to be handled in a specific way
        /// </summary>
        private Dictionary<string, List<MetroButton>> m_filterMenuGroups = new Dictionary<string, List<MetroButton>>();

        /// <summary>
        /// Toggles visibility of the buttons in the clicked group
        /// </summary>
        /// <param name="sender">Group header button</param>
        /// <param name="e">Event arguments</param>
        private void buttonExpandBar_Click(object sender, EventArgs e)
        {
            MetroButton button = sender as MetroButton;
            // CreateGroupButton wires headers to this handler and puts the group name in Tag. A
            // sender that is not a MetroButton, or one with a null Tag, throws here.
            string groupName = button.Tag.ToString();

            // The key match is exact and case-sensitive, so the header's Tag must equal the name
            // passed to AddGroupItem. A header with no items does nothing.
            if (m_filterMenuGroups.ContainsKey(groupName))
            {
                foreach (MetroButton groupButton in m_filterMenuGroups[groupName])
                {
                    // Each button flips on its own and no group state is stored. A button hidden
                    // some other way becomes visible on the next click.
                    groupButton.Visible = !groupButton.Visible;
                }
            }
        }
    }
}
