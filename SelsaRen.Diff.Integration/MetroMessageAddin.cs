/*
 * Static helpers that show message boxes with the fixed "SelsaRen Diff" caption. Each kind of box
 * comes as a pair: the form without an owner forwards to the owner form, and every owner form ends
 * in ShowInternal with the icon for that kind, passing true for checkUACNeeded in the UAC forms.
 * ShowInternal2 is the one path that goes through the settable CommonShowMessage delegate instead
 * of the base class.
 */
using System;
using System.Windows.Forms;
using SelsaRen.Common.UI.Forms;

namespace SelsaRen.Diff.Integration
{
    /// <summary>
    /// Message boxes with a fixed "SelsaRen Diff" caption. Every overload with no owner passes
    /// null, leaving the choice of parent window to the base class.
    /// </summary>
    public class MetroMessageAddin : MetroMessageInternal
    {
        /// <summary>
        /// Must be assigned before ShowInternal2 is called, because invoking it while null throws
        /// NullReferenceException; no other member here uses it.
        /// </summary>
        public static ShowInternalDelegate CommonShowMessage { get; set; }

        public static DialogResult Exception(Exception ex)
        {
            return Exception(null, ex);
        }

        public static DialogResult Exception(IWin32Window owner, Exception ex)
        {
            // Shows only ex.Message; the stack trace and inner exceptions are not shown, and a
            // null ex throws here.
            return ShowInternal(owner, ex.Message, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        public static DialogResult Info(string text)
        {
            return Info(null, text);
        }

        public static DialogResult Info(IWin32Window owner, string text)
        {
            return ShowInternal(owner, text, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        public static DialogResult Message(string text, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            return Message(null, text, buttons, icon);
        }

        public static DialogResult Message(IWin32Window owner, string text, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            return ShowInternal(owner, text, buttons, icon);
        }

        public static DialogResult MessageUAC(string text, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            return MessageUAC(null, text, buttons, icon);
        }

        public static DialogResult MessageUAC(IWin32Window owner, string text, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            // The trailing true asks the base ShowInternal to check for UAC; the plain Message
            // overloads leave it false.
            return ShowInternal(owner, text, buttons, icon, true);
        }

        public static DialogResult Question(string text, MessageBoxButtons buttons = MessageBoxButtons.YesNoCancel)
        {
            return Question(null, text, buttons);
        }

        /// <summary>
        /// With no buttons given, the box offers Yes, No and Cancel, so callers must handle
        /// DialogResult.Cancel as well.
        /// </summary>
        public static DialogResult Question(IWin32Window owner, string text, MessageBoxButtons buttons = MessageBoxButtons.YesNoCancel)
        {
            return ShowInternal(owner, text, buttons, MessageBoxIcon.Question);
        }

        public static DialogResult QuestionUAC(string text, MessageBoxButtons buttons = MessageBoxButtons.YesNoCancel)
        {
            return QuestionUAC(null, text, buttons);
        }

        public static DialogResult QuestionUAC(IWin32Window owner, string text, MessageBoxButtons buttons = MessageBoxButtons.YesNoCancel)
        {
            return ShowInternal(owner, text, buttons, MessageBoxIcon.Question, true);
        }

        public static DialogResult Warning(string text, MessageBoxButtons buttons = MessageBoxButtons.OK)
        {
            return Warning(null, text, buttons);
        }

        /// <summary>
        /// With no buttons given, only OK is shown, so the box acts as a notice.
        /// </summary>
        public static DialogResult Warning(IWin32Window owner, string text, MessageBoxButtons buttons = MessageBoxButtons.OK)
        {
            return ShowInternal(owner, text, buttons, MessageBoxIcon.Warning);
        }

        /// <summary>
        /// new hides the base ShowInternal for calls made through this class and fills in the
        /// caption that the base takes as its third argument.
        /// </summary>
        public static new DialogResult ShowInternal(IWin32Window owner, string text, MessageBoxButtons buttons, MessageBoxIcon icon, bool checkUACNeeded = false)
        {
            return MetroMessageInternal.ShowInternal(owner, text, "SelsaRen Diff", buttons, icon, checkUACNeeded);
        }

        public static DialogResult ShowInternal2(IWin32Window owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, bool checkUACNeeded)
        {
            // Goes through CommonShowMessage rather than the base class, with the same fixed
            // caption.
            return CommonShowMessage(owner, text, "SelsaRen Diff", buttons, icon, checkUACNeeded);
        }
    }
}
