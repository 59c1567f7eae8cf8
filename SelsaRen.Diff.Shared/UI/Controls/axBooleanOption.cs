/*
 * Binds one checkbox to a named bool property on an arbitrary options object through reflection.
 * LoadOptions copies the property into the checkbox and SaveOptions writes it back, and both
 * negate the value when the option is inverted. Every checkbox change raises OptionsChanged,
 * except while a load that must not mark the options dirty is running. An info icon next to the
 * checkbox carries a hover tooltip, and clicking it opens an InfoTip when an example text exists.
 */
using System;
using System.Reflection;
using System.Windows.Forms;
using SelsaRen.Diff.Shared.DiffCommon;
using SelsaRen.Diff.Shared.UI.Forms;

namespace SelsaRen.Diff.Shared.UI.Controls
{
    public class axBooleanOption : axOption
    {
        #region Ctor

        private readonly string m_description;
        private readonly string m_example;
        /// <summary>
        /// When true, the checkbox shows the negation of the stored property, so checked means
        /// false in the options object.
        /// </summary>
        private readonly bool m_invertOption;
        private readonly string m_optionName;
        private readonly object m_options;
        /// <summary>
        /// Set only while LoadOptions runs with dontChangeDirty, so the CheckedChanged handler does
        /// not raise OptionsChanged.
        /// </summary>
        private bool m_isLoading;
        private DevExpress.XtraEditors.CheckEdit chkBooleaonOption;
        private axInfoTip axInfoTip1;

        public axBooleanOption(string text, string optionName, object options, bool defaultValue, string description,
                               string example, OptionsChangedEvent optionsChangedCallback)
        {
            InitializeComponent();

            OptionText = text;
            m_optionName = optionName;
            m_options = options;
            DefaultValue = defaultValue;
            m_description = description;
            m_example = example;
            // The icon is shown if either the description or the example is non-empty.
            axInfoTip1.Visible = !string.IsNullOrEmpty(m_example) || !string.IsNullOrEmpty(m_description);
            // Ampersands and colons are stripped for the tooltip title, so "&Ignore case:" becomes
            // "Ignore case".
            axInfoTip1.CreateSuperTip(text.Replace("&", "").Replace(":", ""), description);

            if (optionsChangedCallback != null)
            {
                OptionsChanged += optionsChangedCallback;
            }
        }

        public axBooleanOption(string text, string optionName, object options, bool defaultValue, string description, string example)
            : this(text, optionName, options, defaultValue, description, example, null)
        {
        }

        /// <summary>
        /// Chains to the constructor without a callback, so no OptionsChanged subscription is made
        /// here. The inversion flag is assigned only after the chained constructors have finished.
        /// </summary>
        public axBooleanOption(string text, string optionName, object options, bool defaultValue, string description,
                               string example, bool invertOption)
            : this(text, optionName, options, defaultValue, description, example)
        {
            m_invertOption = invertOption;
        }

        #endregion //Ctor

        #region Properties

        public bool DefaultValue { get; }

        public string OptionText
        {
            get => chkBooleaonOption.Text;
            set => chkBooleaonOption.Text = value;
        }

        #endregion //Properties

        #region Methods

        #region Override

        /// <summary>
        /// Load option from options object.
        /// </summary>
        /// <param name="dontChangeDirty"></param>
        public override void LoadOptions(bool dontChangeDirty)
        {
            // The property is looked up by name on the options object's runtime type, and a
            // missing property makes the method do nothing. The value is unboxed with a bool cast,
            // so the property must be of type bool.
            var pi = m_options.GetType().GetProperty(m_optionName);
            if (pi != null)
            {
                if (dontChangeDirty)
                {
                    // These assignments bracket the checkbox update so that its CheckedChanged is
                    // ignored, and the flag is cleared again afterwards.
                    m_isLoading = true;
                }

                if (m_invertOption)
                {
                    chkBooleaonOption.Checked = !((bool)pi.GetValue(m_options, null));
                }
                else
                {
                    chkBooleaonOption.Checked = ((bool)pi.GetValue(m_options, null));
                }

                if (dontChangeDirty)
                {
                    m_isLoading = false;
                }
            }
        }

        /// <summary>
        /// Save option in options object.
        /// </summary>
        public override void SaveOptions()
        {
            // Inversion applies on save too. For example, a checked box with m_invertOption stores
            // false.
            var pi = m_options.GetType().GetProperty(m_optionName);
            if (pi != null)
            {
                if (m_invertOption)
                {
                    pi.SetValue(m_options, !chkBooleaonOption.Checked, null);
                }
                else
                {
                    pi.SetValue(m_options, chkBooleaonOption.Checked, null);
                }
            }
        }

        /// <summary>
        /// Reset option to default value.
        /// </summary>
        public override void SetDefault()
        {
            // The lookup only acts as a guard. DefaultValue goes straight into the checkbox
            // without inversion, and the options object changes only on a later SaveOptions.
            var pi = m_options.GetType().GetProperty(m_optionName);
            if (pi != null)
            {
                // This assignment is not guarded by m_isLoading, so a real change in the checked
                // state raises OptionsChanged.
                chkBooleaonOption.Checked = DefaultValue;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion //Override

        #endregion //Methods

        #region Event Handling

        #region Form Controls

        private void axInfoTip1_Click(object sender, EventArgs e)
        {
            // The example popup appears only when an example exists. For a description-only
            // option, the hover tooltip is the sole help.
            Focus();

            if (!string.IsNullOrEmpty(m_example))
            {
                var infoTip = new InfoTip(chkBooleaonOption, m_description, m_example);
                infoTip.Show();
            }
        }

        #endregion //Form Controls

        #region DiffControl Events

        /// <summary>
        /// Notify control or form that this option is in editing mode.
        /// </summary>
        private void chkBooleaonOption_CheckedChanged(object sender, EventArgs e)
        {
            // Fires for user clicks and for programmatic changes alike, the only exception being a
            // guarded load.
            if (!m_isLoading)
            {
                OptionsChanged?.Invoke();
            }
        }

        #endregion //DiffControl Events

        #endregion //Event Handling

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.chkBooleaonOption = new DevExpress.XtraEditors.CheckEdit();
            this.axInfoTip1 = new axInfoTip();
            this.SuspendLayout();
            // 
            // chkBooleaonOption
            // 
            this.chkBooleaonOption.Dock = System.Windows.Forms.DockStyle.Left;
            this.chkBooleaonOption.Location = new System.Drawing.Point(0, 0);
            this.chkBooleaonOption.Name = "chkBooleaonOption";
            this.chkBooleaonOption.Properties.AutoWidth = true;
            this.chkBooleaonOption.Properties.Caption = "Option";
            this.chkBooleaonOption.Size = new System.Drawing.Size(52, 18);
            this.chkBooleaonOption.TabIndex = 0;
            this.chkBooleaonOption.CheckedChanged += new System.EventHandler(this.chkBooleaonOption_CheckedChanged);
            // 
            // axInfoTip1
            // 
            this.axInfoTip1.Dock = System.Windows.Forms.DockStyle.Left;
            this.axInfoTip1.Location = new System.Drawing.Point(52, 0);
            this.axInfoTip1.Name = "axInfoTip1";
            this.axInfoTip1.Size = new System.Drawing.Size(18, 18);
            this.axInfoTip1.TabIndex = 1;
            this.axInfoTip1.TabStop = false;
            this.axInfoTip1.Click += new System.EventHandler(this.axInfoTip1_Click);
            // 
            // axBooleanOption
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.axInfoTip1);
            this.Controls.Add(this.chkBooleaonOption);
            this.Name = "axBooleanOption";
            this.Size = new System.Drawing.Size(950, 18);
            this.ResumeLayout(false);
        }

        #endregion //Component Designer generated code
    }
}
