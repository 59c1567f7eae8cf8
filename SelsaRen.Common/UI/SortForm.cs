using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;

namespace SelsaRen.Common.UI
{
    /// <summary>
    /// The dialog that sorts a grid or a tree list by one of its visible columns, ascending or
    /// descending.
    /// </summary>
    public class SortForm : Form
    {
        private readonly ComboBox m_column = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 240 };
        private readonly RadioButton m_ascending = new RadioButton { Text = "Ascending", Checked = true, AutoSize = true };
        private readonly RadioButton m_descending = new RadioButton { Text = "Descending", AutoSize = true };

        /// <summary>
        /// Private. Callers go through Show, which skips the dialog when there are no columns.
        /// </summary>
        private SortForm(IEnumerable<string> columns, int selected)
        {
            Text = "Sort by";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = false;
            MaximizeBox = false;
            ShowInTaskbar = false;
            AutoSize = true;
            AutoSizeMode = AutoSizeMode.GrowAndShrink;
            m_column.Items.AddRange(columns.Cast<object>().ToArray());
            // Clamps the preselection into range. For example, -1 (nothing sorted) with 5 columns
            // selects 0. Ask never builds the form from an empty list, so Count - 1 is at least 0.
            m_column.SelectedIndex = Math.Min(Math.Max(selected, 0), m_column.Items.Count - 1);
            Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK };
            Button cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
            FlowLayoutPanel panel = new FlowLayoutPanel { FlowDirection = FlowDirection.TopDown, AutoSize = true, Padding = new Padding(8) };
            panel.Controls.AddRange(new Control[] { m_column, m_ascending, m_descending, ok, cancel });
            Controls.Add(panel);
            AcceptButton = ok;
            CancelButton = cancel;
        }

        /// <summary>
        /// Asks for the column and order, and sorts the grid by them.
        /// </summary>
        public static void Show(GridView view, Form owner)
        {
            // Only visible columns are offered. The returned index points back into this same
            // list.
            List<GridColumn> columns = view.Columns.Cast<GridColumn>().Where(c => c.Visible).ToList();
            ColumnSortOrder order;
            // This is the first visible column that is already sorted, or -1, which the form turns
            // into the first column.
            int index = Ask(columns.Select(c => c.Caption), columns.FindIndex(c => c.SortOrder != ColumnSortOrder.None), owner, out order);
            if (index >= 0)
            {
                // Replaces any existing sort, including multi-column sorts, with this single
                // column.
                view.SortInfo.ClearAndAddRange(new[] { new GridColumnSortInfo(columns[index], order) });
            }
        }

        /// <summary>
        /// Asks for the column and order, and sorts the tree list by them.
        /// </summary>
        public static void Show(TreeList treeList, Form owner)
        {
            List<TreeListColumn> columns = treeList.Columns.Where(c => c.Visible).ToList();
            ColumnSortOrder order;
            int index = Ask(columns.Select(c => c.Caption), columns.FindIndex(c => c.SortOrder != ColumnSortOrder.None), owner, out order);
            if (index >= 0)
            {
                // Clears every column, hidden ones too, so only the chosen column stays sorted.
                foreach (TreeListColumn column in treeList.Columns)
                {
                    column.SortOrder = ColumnSortOrder.None;
                }
                columns[index].SortOrder = order;
            }
        }

        /// <summary>
        /// Shows the dialog; the index of the chosen column, or -1 when the user cancels.
        /// </summary>
        private static int Ask(IEnumerable<string> captions, int selected, Form owner, out ColumnSortOrder order)
        {
            // Assigned before the early returns, because an out parameter must be set on every
            // path.
            order = ColumnSortOrder.Ascending;
            List<string> list = captions.ToList();
            // With no visible columns there is nothing to choose, so no dialog is shown.
            if (list.Count == 0)
            {
                return -1;
            }
            using (SortForm form = new SortForm(list, selected))
            {
                if (form.ShowDialog(owner) != DialogResult.OK)
                {
                    return -1;
                }
                // Read inside the using block, before the form is disposed.
                order = form.m_descending.Checked ? ColumnSortOrder.Descending : ColumnSortOrder.Ascending;
                return form.m_column.SelectedIndex;
            }
        }
    }
}
