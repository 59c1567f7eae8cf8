// Stand-in for the command bars of SSMS (Microsoft.VisualStudio.CommandBars): the main menu bar, its
// popups and buttons, shown as the WinForms menu of the stand-in host's main window.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Microsoft.VisualStudio.CommandBars;
using stdole;

namespace SsmsStandIn
{
    /// <summary>
    /// All command bars: the main menu bar and the bars of its popups, found by name.
    /// </summary>
    public class CommandBarsStandIn : ComStandIn
    {
        private readonly CommandBarStandIn m_menuBar;

        /// <summary>
        /// Creates the command bars of a main menu bar.
        /// </summary>
        public CommandBarsStandIn(CommandBarStandIn menuBar) : base(typeof(CommandBars))
        {
            m_menuBar = menuBar;
        }

        /// <summary>
        /// Gets the bar of the given name (case-insensitive).
        /// </summary>
        public CommandBar this[object index]
        {
            get
            {
                var bar = Find(m_menuBar, Convert.ToString(index));
                if (bar == null)
                {
                    throw new ArgumentException(string.Format("No command bar is named '{0}'.", index));
                }
                return (CommandBar)bar.Proxy;
            }
        }

        private static CommandBarStandIn Find(CommandBarStandIn bar, string name)
        {
            if (string.Equals(bar.Name, name, StringComparison.OrdinalIgnoreCase))
            {
                return bar;
            }
            return bar.ControlList.Where(c => c.PopupBar != null).Select(c => Find(c.PopupBar, name)).FirstOrDefault(b => b != null);
        }
    }

    /// <summary>
    /// A command bar: the main menu bar or the drop-down of a popup.
    /// </summary>
    public class CommandBarStandIn : ComStandIn
    {
        private readonly CommandBarControlsStandIn m_controls;

        /// <summary>
        /// Creates a bar that shows its controls in the given menu items.
        /// </summary>
        public CommandBarStandIn(string name, ToolStripItemCollection items, object parent) : base(typeof(CommandBar))
        {
            Name = name;
            Items = items;
            Parent = parent;
            m_controls = new CommandBarControlsStandIn(this);
        }

        /// <summary>
        /// Gets or sets the bar's name.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Gets the bar's controls.
        /// </summary>
        public CommandBarControls Controls
        {
            get { return (CommandBarControls)m_controls.Proxy; }
        }

        /// <summary>
        /// Gets the popup control that owns the bar, or the application for the main menu bar.
        /// </summary>
        public object Parent { get; }

        /// <summary>
        /// Gets the bar's controls in their order.
        /// </summary>
        public List<CommandBarControlStandIn> ControlList { get; } = new List<CommandBarControlStandIn>();

        /// <summary>
        /// Gets the menu items that show the bar.
        /// </summary>
        public ToolStripItemCollection Items { get; }

        /// <summary>
        /// Adds a control before the control at the 1-based position, or at the end.
        /// </summary>
        public CommandBarControlStandIn AddControl(bool popup, string caption, object before)
        {
            var control = new CommandBarControlStandIn(this, popup, caption);
            int position = before is int index && index >= 1 && index <= ControlList.Count ? index - 1 : ControlList.Count;
            int itemIndex = position < ControlList.Count ? Items.IndexOf(ControlList[position].FirstItem) : Items.Count;
            ControlList.Insert(position, control);
            Items.Insert(itemIndex, control.MenuItem);
            return control;
        }
    }

    /// <summary>
    /// The controls of a command bar.
    /// </summary>
    public class CommandBarControlsStandIn : ComStandIn
    {
        private readonly CommandBarStandIn m_bar;

        /// <summary>
        /// Creates the controls of a bar.
        /// </summary>
        public CommandBarControlsStandIn(CommandBarStandIn bar) : base(typeof(CommandBarControls))
        {
            m_bar = bar;
        }

        /// <summary>
        /// Adds a popup (msoControlPopup) or a button before the control at the 1-based position Before.
        /// </summary>
        public CommandBarControl Add(object Type, object Id, object Parameter, object Before, object Temporary)
        {
            bool popup = Type is MsoControlType type && type == MsoControlType.msoControlPopup;
            return (CommandBarControl)m_bar.AddControl(popup, string.Empty, Before).Proxy;
        }

        /// <summary>
        /// Gets the number of controls.
        /// </summary>
        public int Count
        {
            get { return m_bar.ControlList.Count; }
        }

        /// <summary>
        /// Gets a control by its 1-based position or by its caption (without the '&amp;' marks, case-insensitive).
        /// </summary>
        public CommandBarControl this[object index]
        {
            get
            {
                CommandBarControlStandIn control = index is int position
                    ? m_bar.ControlList.ElementAtOrDefault(position - 1)
                    : m_bar.ControlList.FirstOrDefault(c => string.Equals(c.Caption.Replace("&", string.Empty), Convert.ToString(index), StringComparison.OrdinalIgnoreCase));
                if (control == null)
                {
                    throw new ArgumentException(string.Format("The bar '{0}' has no control '{1}'.", m_bar.Name, index));
                }
                return (CommandBarControl)control.Proxy;
            }
        }

        /// <summary>
        /// Enumerates the controls.
        /// </summary>
        public IEnumerator GetEnumerator()
        {
            return m_bar.ControlList.Select(c => c.Proxy).ToList().GetEnumerator();
        }

        /// <summary>
        /// Gets the bar.
        /// </summary>
        public CommandBar Parent
        {
            get { return (CommandBar)m_bar.Proxy; }
        }
    }

    /// <summary>
    /// A popup or a button of a command bar, shown as a menu item.
    /// </summary>
    public class CommandBarControlStandIn : ComStandIn
    {
        private readonly CommandBarStandIn m_owner;
        private ToolStripSeparator m_separator;

        /// <summary>
        /// Creates a control of a bar.
        /// </summary>
        public CommandBarControlStandIn(CommandBarStandIn owner, bool popup, string caption)
            : base(popup ? new[] { typeof(CommandBarPopup) } : new[] { typeof(CommandBarButton), typeof(_CommandBarButton) })
        {
            m_owner = owner;
            MenuItem = new ToolStripMenuItem(caption);
            MenuItem.Click += (sender, e) => Execute();
            if (popup)
            {
                PopupBar = new CommandBarStandIn(string.Empty, MenuItem.DropDownItems, Proxy);
            }
        }

        /// <summary>
        /// Gets the menu item that shows the control.
        /// </summary>
        public ToolStripMenuItem MenuItem { get; }

        /// <summary>
        /// Gets the separator before the control, or else its menu item.
        /// </summary>
        public ToolStripItem FirstItem
        {
            get { return (ToolStripItem)m_separator ?? MenuItem; }
        }

        /// <summary>
        /// Gets the bar of a popup; null for a button.
        /// </summary>
        public CommandBarStandIn PopupBar { get; }

        /// <summary>
        /// Gets or sets what a click on a button runs.
        /// </summary>
        public Action Clicked { get; set; }

        /// <summary>
        /// Gets or sets the caption.
        /// </summary>
        public string Caption
        {
            get { return MenuItem.Text; }
            set { MenuItem.Text = value; }
        }

        /// <summary>
        /// Gets the 1-based position in the bar.
        /// </summary>
        public int Index
        {
            get { return m_owner.ControlList.IndexOf(this) + 1; }
        }

        /// <summary>
        /// Gets or sets whether a separator stands before the control.
        /// </summary>
        public bool BeginGroup
        {
            get
            {
                return m_separator != null;
            }
            set
            {
                if (value && m_separator == null)
                {
                    m_separator = new ToolStripSeparator();
                    m_owner.Items.Insert(m_owner.Items.IndexOf(MenuItem), m_separator);
                }
                else if (!value && m_separator != null)
                {
                    m_owner.Items.Remove(m_separator);
                    m_separator = null;
                }
            }
        }

        /// <summary>
        /// Gets the bar of a popup.
        /// </summary>
        public CommandBar CommandBar
        {
            get { return (CommandBar)ProxyOf(PopupBar); }
        }

        /// <summary>
        /// Gets the bar that holds the control.
        /// </summary>
        public CommandBar Parent
        {
            get { return (CommandBar)m_owner.Proxy; }
        }

        /// <summary>
        /// Gets or sets how a button shows its picture and caption.
        /// </summary>
        public MsoButtonStyle Style { get; set; }

        /// <summary>
        /// Gets or sets the button's picture.
        /// </summary>
        public StdPicture Picture { get; set; }

        /// <summary>
        /// Gets or sets the transparency mask of the button's picture.
        /// </summary>
        public StdPicture Mask { get; set; }

        /// <summary>
        /// Runs the button's command.
        /// </summary>
        public void Execute()
        {
            Clicked?.Invoke();
        }

        /// <summary>
        /// Removes the control from its bar.
        /// </summary>
        public void Delete(object Temporary)
        {
            BeginGroup = false;
            m_owner.Items.Remove(MenuItem);
            m_owner.ControlList.Remove(this);
        }
    }
}
