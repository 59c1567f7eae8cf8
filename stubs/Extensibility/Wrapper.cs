// Stand-in for the base class of an add-in of the IDE wrapper host (SelsaRen.Common.Extensibility):
// the host creates the add-in ('new'), calls Initialize() and then InitializeMenuInternal(), shows
// the add-in's menus and raises its events. The host itself is WrapperHost.
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using SelsaRen.Common.Extensibility.Enums;
using SelsaRen.Common.Extensibility.Windows;
using SelsaRen.Common.Misc;

namespace SelsaRen.Common.Extensibility
{
    /// <summary>
    /// The base class of an add-in.
    /// </summary>
    public abstract class Wrapper
    {
        #region Given by the add-in

        /// <summary>
        /// Gets the GUID of the add-in's command set.
        /// </summary>
        public abstract Guid CmdSetGuid { get; }

        /// <summary>
        /// Gets the product the add-in belongs to.
        /// </summary>
        public abstract SelsaRenProductId ProductId { get; }

        /// <summary>
        /// Gets the IDEs and IDE versions the add-in supports, as bits.
        /// </summary>
        public abstract uint ProductSupportedIde { get; }

        /// <summary>
        /// Gets the add-in's unique GUID.
        /// </summary>
        public abstract Guid WrapperGuid { get; }

        /// <summary>
        /// Gets the add-in's version.
        /// </summary>
        public abstract Version ProductVersion { get; }

        /// <summary>
        /// Called by the host right after it has created the add-in, before any other member.
        /// </summary>
        public abstract void Initialize();

        /// <summary>
        /// Called by the host after <see cref="Initialize"/> to fill <see cref="Menu"/> and <see cref="NodeMenu"/>.
        /// </summary>
        protected abstract void InitializeMenuInternal();

        #endregion

        #region Given by the host

        /// <summary>
        /// Occurs when the IDE's main window shows.
        /// </summary>
        public event Action OnMainWindowShow;

        /// <summary>
        /// Occurs when Object Explorer connects to a server.
        /// </summary>
        public event Action<EFCurrentSession> OnServerConnect;

        /// <summary>
        /// Occurs when Object Explorer disconnects from a server.
        /// </summary>
        public event Action<EFCurrentSession> OnServerDisconnect;

        /// <summary>
        /// Occurs when the IDE's theme changes.
        /// </summary>
        public event Action<Theme> OnThemeChanged;

        /// <summary>
        /// Gets or sets whether the host checks the add-in's dependencies before it loads them.
        /// </summary>
        public bool NeedMvoCheck { get; set; } = true;

        /// <summary>
        /// Gets the add-in's main menu.
        /// </summary>
        public List<Item> Menu { get; } = new List<Item>();

        /// <summary>
        /// Gets the add-in's menu of Object Explorer nodes.
        /// </summary>
        public List<Item> NodeMenu { get; } = new List<Item>();

        /// <summary>
        /// Gets the IDE's main window.
        /// </summary>
        public IWin32Window MainWindow
        {
            get { return Host.MainWindow; }
        }

        /// <summary>
        /// Gets the IDE.
        /// </summary>
        public IDE IDE
        {
            get { return Host.IDE; }
        }

        /// <summary>
        /// Gets the IDE's major version.
        /// </summary>
        public int Version
        {
            get { return Host.Version; }
        }

        /// <summary>
        /// Gets the IDE's theme.
        /// </summary>
        public Theme Theme
        {
            get { return Host.Theme; }
        }

        /// <summary>
        /// Gets the IDE's Object Explorer.
        /// </summary>
        public ObjectExplorer ObjectExplorer
        {
            get { return Host.ObjectExplorer; }
        }

        /// <summary>
        /// Creates a hidden window of the IDE that shows the control; every window floats here.
        /// </summary>
        public AddinWindow NewAddinWindow(string caption, string guid, Control control, WindowDocking docking)
        {
            return Host.NewAddinWindow(caption, control);
        }

        /// <summary>
        /// Opens a query window with the given text, connected with the session.
        /// </summary>
        public void OpenNewQuery(string caption, string content, EFCurrentSession session)
        {
            Host.OpenNewQuery(caption, content, session);
        }

        #endregion

        #region Used by the host

        /// <summary>
        /// Gets or sets the host that loaded the add-in.
        /// </summary>
        internal WrapperHost Host { get; set; }

        /// <summary>
        /// Lets the add-in fill its menus.
        /// </summary>
        internal void InitializeMenu()
        {
            InitializeMenuInternal();
        }

        /// <summary>
        /// Tells the add-in that the main window shows.
        /// </summary>
        internal void RaiseMainWindowShow()
        {
            OnMainWindowShow?.Invoke();
        }

        /// <summary>
        /// Tells the add-in that a server was connected or disconnected.
        /// </summary>
        internal void RaiseServerConnection(EFCurrentSession session, bool connected)
        {
            (connected ? OnServerConnect : OnServerDisconnect)?.Invoke(session);
        }

        /// <summary>
        /// Tells the add-in that the theme changed.
        /// </summary>
        internal void RaiseThemeChanged(Theme theme)
        {
            OnThemeChanged?.Invoke(theme);
        }

        #endregion
    }
}
