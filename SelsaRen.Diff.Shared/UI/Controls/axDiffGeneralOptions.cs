using System;
using System.Collections.Generic;
using System.Windows.Forms;
using SelsaRen.Diff.Shared.UI.Options;

namespace SelsaRen.Diff.Shared.UI.Controls
{
    /// <summary>
    /// The general page of the options: the program-wide switches kept in GuiOptions.
    /// </summary>
    public class axDiffGeneralOptions : AxDiffUserControl
    {
        #region Fields
        /// <summary>
        /// Each switch: its caption, how it is read and written, and its default.
        /// </summary>
        private sealed class Switch
        {
            /// <summary>
            /// Each switch carries its own read and write delegates, so loading, saving and
            /// defaults walk one list and a new switch needs one Add call.
            /// </summary>
            internal CheckBox Box;
            internal Func<bool> Get;
            internal Action<bool> Set;
            internal bool Default;
        }

        private readonly List<Switch> m_switches = new List<Switch>();
        #endregion

        #region Constructor
        public axDiffGeneralOptions()
        {
            // Top-down without wrapping keeps one column; AutoScroll scrolls it when the page is
            // too short.
            FlowLayoutPanel panel = new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.TopDown, WrapContents = false, AutoScroll = true };
            // The order of these calls is the order on the page.
            Add(panel, "Show system databases", () => GuiOptions.Instance.ShowSystemDatabase, v => GuiOptions.Instance.ShowSystemDatabase = v, true);
            Add(panel, "Ask to save the project when closing the application", () => GuiOptions.Instance.AskSaveProjectOnAppClose, v => GuiOptions.Instance.AskSaveProjectOnAppClose = v, true);
            Add(panel, "Ask to save the project when closing the comparison wizard", () => GuiOptions.Instance.AskSaveProjectOnWizardClose, v => GuiOptions.Instance.AskSaveProjectOnWizardClose = v, false);
            Add(panel, "Ask to save the project before a new or opened project", () => GuiOptions.Instance.AskSaveProjectOnNewOpenProject, v => GuiOptions.Instance.AskSaveProjectOnNewOpenProject = v, true);
            Add(panel, "Ignore comparison options when viewing scripts", () => GuiOptions.Instance.IgnoreCompOptionsWhenViewDDL, v => GuiOptions.Instance.IgnoreCompOptionsWhenViewDDL = v, false);
            Add(panel, "Show the default qualification of names", () => GuiOptions.Instance.ShowDefaultQualification, v => GuiOptions.Instance.ShowDefaultQualification = v, false);
            Add(panel, "Show the warnings dialog before synchronization", () => GuiOptions.Instance.ShowWarningDialog, v => GuiOptions.Instance.ShowWarningDialog = v, true);
            Add(panel, "Check for updates at startup", () => GuiOptions.Instance.CheckForUpdatesAtStartup, v => GuiOptions.Instance.CheckForUpdatesAtStartup = v, true);
            Controls.Add(panel);
        }
        #endregion

        #region Methods
        private void Add(FlowLayoutPanel panel, string caption, Func<bool> get, Action<bool> set, bool defaultValue)
        {
            CheckBox box = new CheckBox { Text = caption, AutoSize = true };
            // Every change reports OptionsChanged, including those made by SetDefaults;
            // LoadOptions turns it off meanwhile.
            box.CheckedChanged += (sender, e) => RaiseOptionsChanged();
            panel.Controls.Add(box);
            m_switches.Add(new Switch { Box = box, Get = get, Set = set, Default = defaultValue });
        }

        /// <summary>
        /// Shows the current options.
        /// </summary>
        public void LoadOptions()
        {
            // Showing the stored values must not mark the options as changed.
            m_allowRaiseOptionsChanged = false;
            foreach (Switch option in m_switches)
            {
                option.Box.Checked = option.Get();
            }
            m_allowRaiseOptionsChanged = true;
        }

        /// <summary>
        /// Writes the shown values into the options.
        /// </summary>
        public void SaveOptions()
        {
            foreach (Switch option in m_switches)
            {
                // Every switch is written back, changed or not.
                option.Set(option.Box.Checked);
            }
        }

        /// <summary>
        /// Shows the default values (saved with SaveOptions).
        /// </summary>
        public void SetDefaults()
        {
            foreach (Switch option in m_switches)
            {
                option.Box.Checked = option.Default;
            }
        }
        #endregion
    }
}
