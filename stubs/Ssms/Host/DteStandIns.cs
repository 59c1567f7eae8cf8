// Stand-in for the automation objects of SSMS (EnvDTE/EnvDTE80): the application object, its named
// commands, the add-in object and the tool windows, as the stand-in host shows them.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using EnvDTE;
using EnvDTE80;

namespace SsmsStandIn
{
    /// <summary>
    /// The application object (DTE2) of the stand-in host.
    /// </summary>
    public class DteStandIn : ComStandIn
    {
        private readonly SsmsHost m_host;

        /// <summary>
        /// Creates the application object of a host.
        /// </summary>
        public DteStandIn(SsmsHost host) : base(typeof(DTE2))
        {
            m_host = host;
        }

        /// <summary>
        /// Gets the command bars.
        /// </summary>
        public object CommandBars
        {
            get { return m_host.CommandBars.Proxy; }
        }

        /// <summary>
        /// Gets the named commands.
        /// </summary>
        public Commands Commands
        {
            get { return (Commands)m_host.Commands.Proxy; }
        }

        /// <summary>
        /// Gets the windows.
        /// </summary>
        public Windows Windows
        {
            get { return (Windows)m_host.Windows.Proxy; }
        }

        /// <summary>
        /// Gets the studio's version, as SSMS 2014 tells it.
        /// </summary>
        public string Version
        {
            get { return "2014.0120.2000.8"; }
        }

        /// <summary>
        /// Gets the application object itself.
        /// </summary>
        public DTE DTE
        {
            get { return (DTE)Proxy; }
        }

        /// <summary>
        /// Gets the locale of the studio's user interface.
        /// </summary>
        public int LocaleID
        {
            get { return CultureInfo.CurrentUICulture.LCID; }
        }
    }

    /// <summary>
    /// The add-in object: the add-in's ProgID is the full name of the class the host created.
    /// </summary>
    public class AddInStandIn : ComStandIn
    {
        /// <summary>
        /// Creates the add-in object of a loaded add-in.
        /// </summary>
        public AddInStandIn(object addIn) : base(typeof(AddIn))
        {
            ProgID = addIn.GetType().FullName;
        }

        /// <summary>
        /// Gets the add-in's ProgID, which starts the names of its commands.
        /// </summary>
        public string ProgID { get; }
    }

    /// <summary>
    /// The named commands of the host.
    /// </summary>
    public class CommandsStandIn : ComStandIn
    {
        private readonly SsmsHost m_host;

        /// <summary>
        /// Creates the commands of a host.
        /// </summary>
        public CommandsStandIn(SsmsHost host) : base(typeof(Commands2))
        {
            m_host = host;
        }

        /// <summary>
        /// Gets the registered commands.
        /// </summary>
        public List<CommandStandIn> CommandList { get; } = new List<CommandStandIn>();

        /// <summary>
        /// Gets a command by its full name; throws when none has it.
        /// </summary>
        public Command Item(object index, int ID)
        {
            var command = CommandList.FirstOrDefault(c => string.Equals(c.Name, Convert.ToString(index), StringComparison.OrdinalIgnoreCase));
            if (command == null)
            {
                throw new ArgumentException(string.Format("No command is named '{0}'.", index));
            }
            return (Command)command.Proxy;
        }

        /// <summary>
        /// Registers a command of an add-in; its full name is the add-in's ProgID, a dot and the name.
        /// </summary>
        public Command AddNamedCommand2(AddIn AddInInstance, string Name, string ButtonText, string Tooltip, bool MSOButton,
            object Bitmap, ref object[] ContextUIGUIDs, int vsCommandStatusValue, int CommandStyleFlags, vsCommandControlType ControlType)
        {
            string fullName = AddInInstance.ProgID + "." + Name;
            if (CommandList.Any(c => string.Equals(c.Name, fullName, StringComparison.OrdinalIgnoreCase)))
            {
                throw new ArgumentException("A Command with that name already exists.");
            }
            var command = new CommandStandIn(this, fullName, ButtonText, m_host);
            CommandList.Add(command);
            return (Command)command.Proxy;
        }
    }

    /// <summary>
    /// A named command; its controls run it through the host.
    /// </summary>
    public class CommandStandIn : ComStandIn
    {
        private readonly CommandsStandIn m_commands;
        private readonly string m_buttonText;
        private readonly SsmsHost m_host;
        private readonly List<CommandBarControlStandIn> m_controls = new List<CommandBarControlStandIn>();

        /// <summary>
        /// Creates a command.
        /// </summary>
        public CommandStandIn(CommandsStandIn commands, string name, string buttonText, SsmsHost host) : base(typeof(Command))
        {
            m_commands = commands;
            Name = name;
            m_buttonText = buttonText;
            m_host = host;
        }

        /// <summary>
        /// Gets the full name.
        /// </summary>
        public string Name { get; }

        /// <summary>
        /// Gets or sets the keyboard bindings.
        /// </summary>
        public object Bindings { get; set; }

        /// <summary>
        /// Adds a button for the command to a command bar at the 1-based position.
        /// </summary>
        public object AddControl(object Owner, int Position)
        {
            var bar = StandInOf<CommandBarStandIn>(Owner);
            var control = bar.AddControl(false, m_buttonText, Position);
            control.Clicked = () => m_host.ExecCommand(Name);
            m_controls.Add(control);
            return control.Proxy;
        }

        /// <summary>
        /// Removes the command and its buttons.
        /// </summary>
        public void Delete()
        {
            foreach (var control in m_controls)
            {
                control.Delete(null);
            }
            m_controls.Clear();
            m_commands.CommandList.Remove(this);
        }
    }

    /// <summary>
    /// The windows of the host: add-ins create their tool windows here.
    /// </summary>
    public class WindowsStandIn : ComStandIn
    {
        private readonly SsmsHost m_host;

        /// <summary>
        /// Creates the windows of a host.
        /// </summary>
        public WindowsStandIn(SsmsHost host) : base(typeof(Windows2))
        {
            m_host = host;
        }

        /// <summary>
        /// Creates a tool window that hosts a new instance of the control class of the given assembly.
        /// </summary>
        public Window CreateToolWindow2(AddIn Addin, string Assembly, string Class, string Caption, string GuidPosition, ref object ControlObject)
        {
            var control = (Control)System.Reflection.Assembly.LoadFrom(Assembly).CreateInstance(Class, false, BindingFlags.Public | BindingFlags.Instance, null, null, null, null);
            if (control == null)
            {
                throw new ArgumentException(string.Format("The assembly {0} has no control class {1}.", Assembly, Class));
            }
            ControlObject = control;
            return (Window)new WindowStandIn(m_host, Caption, control).Proxy;
        }
    }

    /// <summary>
    /// A tool window: a tab of the host's tool-window area.
    /// </summary>
    public class WindowStandIn : ComStandIn
    {
        private readonly SsmsHost m_host;

        /// <summary>
        /// Creates a tool window that shows a control; it shows once made visible.
        /// </summary>
        public WindowStandIn(SsmsHost host, string caption, Control control) : base(typeof(Window))
        {
            m_host = host;
            control.Dock = DockStyle.Fill;
            Page = new TabPage(caption);
            Page.Controls.Add(control);
        }

        /// <summary>
        /// Gets the tab that shows the window.
        /// </summary>
        public TabPage Page { get; }

        /// <summary>
        /// Gets or sets the caption.
        /// </summary>
        public string Caption
        {
            get { return Page.Text; }
            set { Page.Text = value; }
        }

        /// <summary>
        /// Gets or sets whether the window shows; a shown window is the selected tab.
        /// </summary>
        public bool Visible
        {
            get { return m_host.ToolWindowArea.TabPages.Contains(Page); }
            set { m_host.ShowToolWindow(Page, value); }
        }

        /// <summary>
        /// Gets or sets whether the window is maximized, minimized or normal.
        /// </summary>
        public vsWindowState WindowState { get; set; }

        /// <summary>
        /// Makes the window a tool window or a document; both are tabs here, so nothing changes.
        /// </summary>
        public void SetKind(vsWindowType eKind)
        {
        }

        /// <summary>
        /// Gets or sets whether the window hides when it loses focus.
        /// </summary>
        public bool AutoHides { get; set; }

        /// <summary>
        /// Gets or sets whether the window floats.
        /// </summary>
        public bool IsFloating { get; set; }

        /// <summary>
        /// Gets or sets whether the window can be docked with others.
        /// </summary>
        public bool Linkable { get; set; }

        /// <summary>
        /// Sets the picture of the window's tab; the tabs here show none.
        /// </summary>
        public void SetTabPicture(object Picture)
        {
        }
    }
}
