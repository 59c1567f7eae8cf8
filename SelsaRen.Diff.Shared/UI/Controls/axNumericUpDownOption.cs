using System;
using System.Windows.Forms;
using SelsaRen.Diff.Shared.DiffCommon;

namespace SelsaRen.Diff.Shared.UI.Controls
{
    /// <summary>
    /// An on/off option with a number that applies when it is on (for example "associate similar
    /// columns" with the degree of similarity); both are properties of an options object, read and
    /// written by name.
    /// </summary>
    public class axNumericUpDownOption : axOption
    {
        #region Fields
        private readonly CheckBox m_check = new CheckBox();
        private readonly Label m_numberCaption = new Label();
        private readonly NumericUpDown m_number = new NumericUpDown();
        private readonly ToolTip m_toolTip = new ToolTip();
        private readonly string m_boolOptionName;
        private readonly string m_numberOptionName;
        private readonly object m_options;
        private readonly bool m_defaultChecked;
        private readonly int m_defaultNumber;
        #endregion

        #region Constructor
        /// <param name="text">The caption of the on/off option.</param>
        /// <param name="boolOptionName">The name of the bool property in the options object.</param>
        /// <param name="numberOptionName">The name of the int property in the options object.</param>
        /// <param name="options">The options object.</param>
        /// <param name="defaultChecked">The default of the on/off option.</param>
        /// <param name="numberCaption">The caption of the number.</param>
        /// <param name="minimum">The smallest number.</param>
        /// <param name="maximum">The largest number.</param>
        /// <param name="defaultNumber">The default number.</param>
        /// <param name="description">The tooltip of the option.</param>
        /// <param name="optionsChangedCallback">Called when the user changes a value.</param>
        public axNumericUpDownOption(string text, string boolOptionName, string numberOptionName, object options, bool defaultChecked,
                                     string numberCaption, int minimum, int maximum, int defaultNumber, string description,
                                     OptionsChangedEvent optionsChangedCallback)
        {
            m_boolOptionName = boolOptionName;
            m_numberOptionName = numberOptionName;
            m_options = options;
            m_defaultChecked = defaultChecked;
            m_defaultNumber = defaultNumber;

            m_check.Text = text;
            m_check.AutoSize = true;
            m_numberCaption.Text = numberCaption;
            m_numberCaption.AutoSize = true;
            m_number.Minimum = minimum;
            m_number.Maximum = maximum;
            m_number.Width = 60;
            m_toolTip.SetToolTip(m_check, description);

            FlowLayoutPanel panel = new FlowLayoutPanel { Dock = DockStyle.Fill, WrapContents = false };
            panel.Controls.AddRange(new Control[] { m_check, m_numberCaption, m_number });
            Controls.Add(panel);
            Height = m_number.PreferredHeight + 8;

            m_check.CheckedChanged += (sender, e) => { m_number.Enabled = m_check.Checked; RaiseOptionsChanged(); };
            m_number.ValueChanged += (sender, e) => RaiseOptionsChanged();
            if (optionsChangedCallback != null)
            {
                OptionsChanged += optionsChangedCallback;
            }
        }
        #endregion

        #region axOption
        public override void LoadOptions(bool dontChangeDirty)
        {
            bool allow = m_allowRaiseOptionsChanged;
            m_allowRaiseOptionsChanged = !dontChangeDirty;
            object check = m_options.GetType().GetProperty(m_boolOptionName)?.GetValue(m_options, null);
            object number = m_options.GetType().GetProperty(m_numberOptionName)?.GetValue(m_options, null);
            if (check != null)
            {
                m_check.Checked = (bool)check;
            }
            if (number != null)
            {
                m_number.Value = Math.Max(m_number.Minimum, Math.Min(m_number.Maximum, Convert.ToDecimal(number)));
            }
            m_number.Enabled = m_check.Checked;
            m_allowRaiseOptionsChanged = allow;
        }

        public override void SaveOptions()
        {
            m_options.GetType().GetProperty(m_boolOptionName)?.SetValue(m_options, m_check.Checked, null);
            var numberProperty = m_options.GetType().GetProperty(m_numberOptionName);
            numberProperty?.SetValue(m_options, Convert.ChangeType(m_number.Value, numberProperty.PropertyType), null);
        }

        public override void SetDefault()
        {
            m_check.Checked = m_defaultChecked;
            m_number.Value = m_defaultNumber;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                m_toolTip.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion
    }
}
