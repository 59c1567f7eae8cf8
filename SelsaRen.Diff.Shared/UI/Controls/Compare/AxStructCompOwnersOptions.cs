using System;
using System.Windows.Forms;
using SelsaRen.Diff.Shared.Engine;

namespace SelsaRen.Diff.Shared.UI.Controls.Compare
{
    /// <summary>
    /// How objects of different owners (schemas) are matched in the comparison being set up: by
    /// equal owner names, ignoring owners, or through the owner map edited here.
    /// </summary>
    internal class AxStructCompOwnersOptions : AxDiffUserControl
    {
        #region Fields
        private readonly RadioButton m_equal = new RadioButton();
        private readonly RadioButton m_ignore = new RadioButton();
        private readonly RadioButton m_map = new RadioButton();
        private readonly DataGridView m_mapGrid = new DataGridView();
        #endregion

        #region Constructor
        public AxStructCompOwnersOptions()
        {
            m_equal.Text = "Match objects of owners with the same name";
            m_ignore.Text = "Match objects regardless of their owners";
            m_map.Text = "Match objects of the owners mapped below";
            foreach (RadioButton choice in new[] { m_equal, m_ignore, m_map })
            {
                choice.AutoSize = true;
                choice.CheckedChanged += (sender, e) => { m_mapGrid.Enabled = m_map.Checked; RaiseOptionsChanged(); };
            }
            FlowLayoutPanel choices = new FlowLayoutPanel { Dock = DockStyle.Top, FlowDirection = FlowDirection.TopDown, AutoSize = true };
            choices.Controls.AddRange(new Control[] { m_equal, m_ignore, m_map });
            m_mapGrid.Dock = DockStyle.Fill;
            m_mapGrid.AllowUserToAddRows = true;
            m_mapGrid.AllowUserToDeleteRows = true;
            m_mapGrid.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            Controls.Add(m_mapGrid);
            Controls.Add(choices);
        }
        #endregion

        #region Methods
        /// <summary>
        /// Shows the matching rule and the owner map of the temporary project.
        /// </summary>
        public void LoadOptions()
        {
            if (TempProject == null)
            {
                return;
            }
            m_allowRaiseOptionsChanged = false;
            MatchingOwners matching = TempProject.Options.StructureComparisonOwners.MatchingObjOwners;
            m_equal.Checked = matching == MatchingOwners.EqualOwners;
            m_ignore.Checked = matching == MatchingOwners.IgnoreOwners;
            m_map.Checked = matching == MatchingOwners.MapOwners;
            m_mapGrid.DataSource = TempProject.Structure.OwnersMap.OwnersMap;
            m_mapGrid.Enabled = m_map.Checked;
            m_allowRaiseOptionsChanged = true;
        }

        /// <summary>
        /// Shows the default rule (equal owners) and an empty map.
        /// </summary>
        public void LoadDefaultOptions()
        {
            m_equal.Checked = true;
            if (TempProject != null)
            {
                TempProject.Structure.OwnersMap.OwnersMap.Clear();
                m_mapGrid.DataSource = TempProject.Structure.OwnersMap.OwnersMap;
            }
        }

        /// <summary>
        /// Writes the rule into the temporary project's options; the map is edited in place.
        /// </summary>
        public void SaveOptions()
        {
            if (TempProject == null)
            {
                return;
            }
            m_mapGrid.EndEdit();
            TempProject.Options.StructureComparisonOwners.MatchingObjOwners =
                m_map.Checked ? MatchingOwners.MapOwners : (m_ignore.Checked ? MatchingOwners.IgnoreOwners : MatchingOwners.EqualOwners);
        }
        #endregion
    }
}
