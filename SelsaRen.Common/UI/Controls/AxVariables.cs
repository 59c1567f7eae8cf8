using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace SelsaRen.Common.UI.Controls
{
    /// <summary>
    /// A variable that a template may hold, such as the date or a database name.
    /// </summary>
    public class Variable
    {
        /// <summary>Creates a variable.</summary>
        public Variable(string caption, string description, string token, Image image)
        {
            Caption = caption;
            Description = description;
            Token = token;
            Image = image;
        }

        /// <summary>The caption of its button.</summary>
        public string Caption { get; private set; }

        /// <summary>What it stands for (the tooltip of its button).</summary>
        public string Description { get; private set; }

        /// <summary>The text put into the template, e.g. "%date%".</summary>
        public string Token { get; private set; }

        /// <summary>The image of its button.</summary>
        public Image Image { get; private set; }
    }

    /// <summary>
    /// Renders a template into the text it gives.
    /// </summary>
    public delegate string RenderPreviewHandler(string template);

    /// <summary>
    /// The editor of a template (such as a file name template): the template's text, a button for each
    /// variable that puts the variable at the caret, and a preview of the text the template gives.
    /// </summary>
    public class AxVariables : XtraUserControl
    {
        private readonly TextBox m_text;
        private readonly FlowLayoutPanel m_buttons;
        private readonly Label m_preview;
        private readonly ToolTip m_toolTip = new ToolTip();

        /// <summary>
        /// Creates the editor with no variables.
        /// </summary>
        public AxVariables()
        {
            m_text = new TextBox { Dock = DockStyle.Top };
            m_buttons = new FlowLayoutPanel { Dock = DockStyle.Top, AutoSize = true, WrapContents = true };
            m_preview = new Label { Dock = DockStyle.Top, AutoEllipsis = true, Height = 20 };
            Button preview = new Button { Text = "Preview", AutoSize = true };
            preview.Click += (s, e) => ShowPreview();
            m_buttons.Controls.Add(preview);
            Controls.Add(m_preview);
            Controls.Add(m_buttons);
            Controls.Add(m_text);
        }

        /// <summary>Renders the template for the preview.</summary>
        public event RenderPreviewHandler OnRenderPreview;

        /// <summary>The template.</summary>
        [Browsable(true)]
        [EditorBrowsable(EditorBrowsableState.Always)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public override string Text
        {
            get { return m_text.Text; }
            set { m_text.Text = value; }
        }

        /// <summary>
        /// Sets the variables the template may hold: each gets a button before the preview button.
        /// </summary>
        public void SetVariables(List<Variable> variables)
        {
            Button preview = (Button)m_buttons.Controls[m_buttons.Controls.Count - 1];
            m_buttons.Controls.Clear();
            foreach (Variable variable in variables)
            {
                Button button = new Button
                {
                    Text = variable.Caption,
                    Image = variable.Image,
                    TextImageRelation = TextImageRelation.ImageBeforeText,
                    AutoSize = true,
                    Tag = variable
                };
                button.Click += (s, e) => Insert(((Variable)((Button)s).Tag).Token);
                m_toolTip.SetToolTip(button, variable.Description);
                m_buttons.Controls.Add(button);
            }
            m_buttons.Controls.Add(preview);
        }

        private void Insert(string token)
        {
            int caret = m_text.SelectionStart;
            m_text.Text = m_text.Text.Remove(caret, m_text.SelectionLength).Insert(caret, token);
            m_text.SelectionStart = caret + token.Length;
            m_text.Focus();
        }

        private void ShowPreview()
        {
            m_preview.Text = OnRenderPreview == null ? string.Empty : OnRenderPreview(Text);
        }
    }
}
