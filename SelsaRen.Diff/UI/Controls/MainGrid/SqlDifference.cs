namespace SelsaRen.Diff.UI.Controls.MainGrid
{
    /// <summary>
    /// Immutable pair of a difference description and its initial checked state; both are fixed at
    /// construction.
    /// </summary>
    public class SqlDifference
    {
        /// <summary>Initializes a new instance of the SqlDifference class</summary>
        public SqlDifference(string description,
            bool ch)
        {
            m_description = description;
            m_checked = ch;
        }

        private readonly string m_description;
        private readonly bool m_checked;

        /// <summary>Gets a value containing the description</summary>
        public string Name
        {
            // Returns the description passed in, null included, unchanged.
            get { return m_description; }
        }

        /// <summary>Gets a value containing whether checkbox is checked</summary>
        public bool Checked
        {
            get { return m_checked; }
        }
    }
}
