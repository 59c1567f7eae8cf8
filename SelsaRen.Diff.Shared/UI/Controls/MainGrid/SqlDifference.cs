namespace SelsaRen.Diff.Shared.UI.Controls.MainGrid
{
    /// <summary>
    /// One read-only row of the difference types grid. The designer binds its columns by the field
    /// names Name and Checked, so renaming these properties breaks the binding.
    /// </summary>
    public class SqlDifference
    {
        /// <summary>
        /// Describe the difference in the sql object
        /// </summary>
        private readonly string m_description;

        /// <summary>
        /// Describes if the object is checked
        /// </summary>
        private readonly bool m_checked;

        #region Public properties
        /// <summary>
        /// Getting the name of the difference object
        /// </summary>
        public string Name => m_description;

        /// <summary>
        /// Getting the status of the checked state
        /// </summary>
        public bool Checked => m_checked;
        #endregion

        #region Constructor
        /// <summary>
        /// Generating the sql difference grid item
        /// </summary>
        /// <param name="description">The complete description of the difference</param>
        /// <param name="ch">The checked status</param>
        public SqlDifference(string description, bool ch)
        {
            // Both values are fixed at construction; the grid column is not editable, so the
            // marker only changes when RefreshProperties rebuilds the list.
            m_description = description;
            m_checked = ch;
        }
        #endregion
    }
}
