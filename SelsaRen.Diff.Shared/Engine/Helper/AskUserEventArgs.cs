using System;
using System.Windows.Forms;

namespace SelsaRen.Diff.Shared.Engine.Helper
{
    /// <summary>
    /// Carries a question from the engine to the user interface; the handler shows Message with
    /// Buttons and IconType, then writes the choice back into Result and DoNotAskAgain.
    /// </summary>
    public class AskUserEventArgs : EventArgs
    {
        private readonly MessageBoxIcon iconType;
        private readonly string message;
        /// <summary>
        /// Holds the default DialogResult until a handler sets it, so a raiser with no handler
        /// reads that default.
        /// </summary>
        private DialogResult result;

        public AskUserEventArgs(string msg, MessageBoxIcon iconType, MessageBoxButtons btns)
        {
            message = msg;
            this.iconType = iconType;
            buttons = btns;
        }

        /// <summary>
        /// Gets and sets the option chosen by the user
        /// </summary>
        public DialogResult Result
        {
            get { return result; }
            set { result = value; }
        }

        /// <summary>
        /// Gets a message to display to the user
        /// </summary>
        public string Message
        {
            get { return message; }
        }

        private bool doNotAskAgain;
        /// <summary>
        /// Gets or sets a value indicating whether dialog displayed by this event 
        /// should not be shown anymore
        /// </summary>
        public bool DoNotAskAgain
        {
            get { return doNotAskAgain; }
            set { doNotAskAgain = value; }
        }

        private readonly MessageBoxButtons buttons;
        /// <summary>
        /// Gets buttons to be shown to the user on the confirmation dialog
        /// </summary>
        public MessageBoxButtons Buttons
        {
            get { return buttons; }
        }

        /// <summary>
        /// Gets type of the message icon to be shown on the confirmation dialog
        /// </summary>
        public MessageBoxIcon IconType
        {
            get { return iconType; }
        }
    }
}
