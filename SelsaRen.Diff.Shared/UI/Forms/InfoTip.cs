using System;
using System.Windows.Forms;

namespace SelsaRen.Diff.Shared.UI.Forms
{
    /// <summary>
    /// The detailed tip of an option: its description and example in a balloon beside the
    /// option's control.
    /// </summary>
    internal class InfoTip
    {
        private readonly Control m_anchor;
        private readonly string m_description;
        private readonly string m_example;

        /// <param name="anchor">The control the tip points at; its text is the tip's title.</param>
        /// <param name="description">What the option does.</param>
        /// <param name="example">An example of its effect (a script).</param>
        public InfoTip(Control anchor, string description, string example)
        {
            m_anchor = anchor;
            m_description = description;
            m_example = example;
        }

        /// <summary>
        /// Shows the tip.
        /// </summary>
        public void Show()
        {
            string text = string.IsNullOrEmpty(m_example)
                ? m_description
                : m_description + Environment.NewLine + Environment.NewLine + m_example;
            new BalloonTooltip().Show(m_anchor, m_anchor.Text ?? string.Empty, null, text, m_anchor.Name);
        }
    }
}
