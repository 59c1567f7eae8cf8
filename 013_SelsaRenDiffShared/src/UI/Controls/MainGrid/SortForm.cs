using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;
using SelsaRen.Diff.Shared.Properties;

namespace SelsaRen.Diff.Shared.UI.Controls.MainGrid
{
    /// <summary>
    /// The "sort by" dialog of the result grids: one column and a direction; the grid is then
    /// sorted by that column alone.
    /// </summary>
    internal class SortForm : Form
    {
        private readonly ComboBox m_column = new ComboBox();
        private readonly RadioButton m_ascending = new RadioButton();
        private readonly RadioButton m_descending = new RadioButton();

        private SortForm(IEnumerable<string> captions)
        {
            Text = "Sort by";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = MaximizeBox = ShowInTaskbar = false;
            ClientSize = new Size(300, 110);

            m_column.DropDownStyle = ComboBoxStyle.DropDownList;
            foreach (string caption in captions)
            {
                m_column.Items.Add(caption);
            }
            if (m_column.Items.Count > 0)
            {
                m_column.SelectedIndex = 0;
            }
            m_column.Dock = DockStyle.Top;
            m_ascending.Text = "Ascending";
            m_descending.Text = "Descending";
            m_ascending.AutoSize = m_descending.AutoSize = true;
            m_ascending.Checked = true;
            FlowLayoutPanel direction = new FlowLayoutPanel { Dock = DockStyle.Top, Height = 28 };
            direction.Controls.Add(m_ascending);
            direction.Controls.Add(m_descending);

            FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 36 };
            Button cancel = new Button { Text = GuiStrings.Cancel, DialogResult = DialogResult.Cancel };
            Button ok = new Button { Text = GuiStrings.Ok, DialogResult = DialogResult.OK };
            buttons.Controls.Add(cancel);
            buttons.Controls.Add(ok);
            Controls.Add(direction);
            Controls.Add(m_column);
            Controls.Add(buttons);
            AcceptButton = ok;
            CancelButton = cancel;
            Padding = new Padding(8);
        }

        private ColumnSortOrder Order
        {
            get { return m_ascending.Checked ? ColumnSortOrder.Ascending : ColumnSortOrder.Descending; }
        }

        /// <summary>
        /// Sorts the grid view by the column the user picks.
        /// </summary>
        public static void Show(GridView view, Form owner)
        {
            List<GridColumn> columns = new List<GridColumn>();
            List<string> captions = new List<string>();
            foreach (GridColumn column in view.Columns)
            {
                if (column.Visible)
                {
                    columns.Add(column);
                    captions.Add(column.GetCaption());
                }
            }
            using (SortForm form = new SortForm(captions))
            {
                if (form.ShowDialog(owner) != DialogResult.OK || form.m_column.SelectedIndex < 0)
                {
                    return;
                }
                view.ClearSorting();
                columns[form.m_column.SelectedIndex].SortOrder = form.Order;
            }
        }

        /// <summary>
        /// Sorts the tree list by the column the user picks.
        /// </summary>
        public static void Show(TreeList tree, Form owner)
        {
            List<TreeListColumn> columns = new List<TreeListColumn>();
            List<string> captions = new List<string>();
            foreach (TreeListColumn column in tree.Columns)
            {
                columns.Add(column);
                captions.Add(column.Caption);
            }
            using (SortForm form = new SortForm(captions))
            {
                if (form.ShowDialog(owner) != DialogResult.OK || form.m_column.SelectedIndex < 0)
                {
                    return;
                }
                for (int i = 0; i < columns.Count; i++)
                {
                    columns[i].SortOrder = i == form.m_column.SelectedIndex ? form.Order : ColumnSortOrder.None;
                }
            }
        }
    }
}
