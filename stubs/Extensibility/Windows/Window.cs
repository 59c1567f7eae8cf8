// Stand-in for the windows of the IDE wrapper host (SelsaRen.Common.Extensibility.Windows): an add-in
// window shows the add-in's control in a window of the host.
using System;
using System.Windows.Forms;

namespace SelsaRen.Common.Extensibility.Windows
{
    /// <summary>
    /// A window of the IDE.
    /// </summary>
    public class Window
    {
        /// <summary>
        /// Occurs when a window of the IDE closes.
        /// </summary>
        public static event Action<Window> OnClose;

        /// <summary>
        /// Tells the handlers that a window has closed.
        /// </summary>
        internal static void RaiseClose(Window window)
        {
            OnClose?.Invoke(window);
        }
    }

    /// <summary>
    /// A window that shows an add-in's control; a floating window is a form owned by the IDE's main window.
    /// </summary>
    public class AddinWindow : Window
    {
        /// <summary>
        /// Creates the hidden window of a control.
        /// </summary>
        internal AddinWindow(string caption, Control control, IWin32Window owner)
        {
            Control = control;
            Form = new Form { Text = caption, Width = 900, Height = 600, Owner = owner as Form, ShowInTaskbar = false };
            control.Dock = DockStyle.Fill;
            Form.Controls.Add(control);
            Form.FormClosing += (sender, e) =>
            {
                if (e.CloseReason == CloseReason.UserClosing)
                {
                    e.Cancel = true;
                    Close();
                }
            };
        }

        /// <summary>
        /// Gets the add-in's control.
        /// </summary>
        public Control Control { get; }

        /// <summary>
        /// Gets the form that shows the window.
        /// </summary>
        public Form Form { get; }

        /// <summary>
        /// Shows the window, and activates it when asked.
        /// </summary>
        public void Show(bool activate)
        {
            Form.Show();
            if (activate)
            {
                Form.Activate();
            }
        }

        /// <summary>
        /// Hides the window.
        /// </summary>
        public void Hide()
        {
            Form.Hide();
        }

        /// <summary>
        /// Closes the window and tells the <see cref="Window.OnClose"/> handlers.
        /// </summary>
        public void Close()
        {
            Form.Hide();
            RaiseClose(this);
            Form.Dispose();
        }
    }
}
